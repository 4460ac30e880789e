/*
 * An insurance record that keeps most of its attributes as tagged elements inside one XML string,
 * the inherited xml member, and a few external and HIE identifiers in separate fields. Properties
 * and the get/set helpers read and rewrite that string through CNIcomponent, and getPattern turns
 * an ifields value plus a location id into the element tag. The NORMETOObject overrides map the
 * fields to SQL columns and build the conditions for select, insert and update. ListContainer
 * loads records for a list of ids, and the comparer classes order or search lists by id, name,
 * plan or external id. Most setters raise PropertyChanged after rewriting the XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using normeto.opti.utilities;
using normeto.opti.uts;
namespace normeto.libs
{
	/// <summary>
	/// Every write through a setter replaces xml with a new string, so any state built from xml,
	/// such as the alerts array, has to be refreshed separately.
	/// </summary>
	[Serializable]
	public class Insurance: NORMETOObject, IComparable<Insurance>, INotifyPropertyChanged
	{
		#region "Events"

		/// <summary>
		/// Raised by most property setters after the XML has been rewritten; the Alerts, eppointid
		/// and IsVSPInsurance setters raise nothing.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Setters pass nameof explicitly, so the CallerMemberName default only applies to a call
		/// made without an argument.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName]string name ="")
		{
			this.PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(name));
		}

		#endregion

		#region "Public methods"

		/// <summary>
		/// Reads the inherited nullable id and returns 0 when it has no value, so an unsaved record
		/// and a record with id 0 look the same here.
		/// </summary>
		public int insid
		{
			get
			{
				if(!id.HasValue) return 0;
				return (int)id.Value;
			}
			set {id = value;}
		}

		/// <summary>
		/// Read-only view of insid.
		/// </summary>
		public int Insid
		{
			get {return this.insid;}
		}

		public string EclImwInsCompId
		{
			get {return this.eclImwInsCompId;}
			set {this.eclImwInsCompId = value;}
		}

		public string EclImwInsPlanId
		{
			get {return this.eclImwInsPlanId;}
			set {this.eclImwInsPlanId = value;}
		}

		public string Mi7InsCompId
		{
			get {return this.mi7InsCompId;}
			set {this.mi7InsCompId = value;}
		}

		public string Mi7InsPlanId
		{
			get {return this.mi7InsPlanId;}
			set {this.mi7InsPlanId = value;}
		}

		/// <summary>
		/// Passes location id 0, so getPattern appends the suffix: isVSPInsurance is 89, which
		/// gives 'a'+9 = 'j', doubled to "jj", and because 0 is not 1 and 89 is above 15 the tag
		/// becomes "jj0".
		/// </summary>
		public bool IsVSPInsurance
		{
			get {return this.getBoolValue(0, ifields.isVSPInsurance);}
			set {this.setInsValue(ifields.isVSPInsurance, 0, value);}
		}

		/// <summary>
		/// The getter returns the cached array from the constructor or the last set, not a fresh
		/// parse of xml.
		/// </summary>
		public Alert[] Alerts
		{
			get {return this.alerts;}
			set
			{
				this.alerts = value;
				// ifields.alerts is 66, which falls in the 52 to 79 range, so the tag is 'A'+14 =
				// "OO" with no suffix for location 1.
				string pattern = this.getPattern(ifields.alerts,1);
				// A null or empty array removes the element entirely instead of storing an empty
				// list.
				if(alerts != null && alerts.Length != 0)
				{
					this.xml = CNIcomponent.updateXML(xml,pattern,NORMETOAdmin.XmlSerializeToString(alerts));
				}
				else
				{
					this.xml = CNIcomponent.removeXML(xml,pattern);
				}
			}
		}

		public string Abbreviation
		{
			// Read-only here; ToString also reads this tag through getValue, which maps a stored
			// "_" to a space.
			get {return CNIcomponent.getStrFromXML(xml,"a");}
		}

		public string Name	
		{
			// Never returns null, which is why CompareTo and ToString can use it without a null
			// check.
			get {return CNIcomponent.getStrFromXML(xml,"b") ?? string.Empty;}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"b",value);
				OnPropertyChanged(nameof(Name));
			}
		}

		public string Street
		{
			get  {return CNIcomponent.getStrFromXML(xml,"c");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"c",value);
				OnPropertyChanged(nameof(Street));
			}
		}

		public string Street2
		{
			get  {return CNIcomponent.getStrFromXML(xml,"QQ");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"QQ",value);
				OnPropertyChanged(nameof(Street2));
			}
		}

		public string City
		{
			get {return CNIcomponent.getStrFromXML(xml,"d");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"d",value);
				OnPropertyChanged(nameof(City));
			}
		}

		public string State
		{
			get {return CNIcomponent.getStrFromXML(xml,"e");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"e",value);
				OnPropertyChanged(nameof(State));
			}
		}

		public string Zip
		{
			get {return CNIcomponent.getStrFromXML(xml,"f");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"f",value);
				OnPropertyChanged(nameof(Zip));
			}
		}

		public string Phone
		{
			get {return CNIcomponent.getStrFromXML(xml,"g");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"g",value);
				OnPropertyChanged(nameof(Phone));
			}
		}

		public string ContactPerson
		{
			get  {return CNIcomponent.getStrFromXML(xml,"h");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"h",value);
				OnPropertyChanged(nameof(ContactPerson));
			}
		}

		public string Percent
		{
			get {return CNIcomponent.getStrFromXML(xml,"i");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"i",value);
				OnPropertyChanged(nameof(Percent));
			}
		}

		public string Account
		{
			get {return CNIcomponent.getStrFromXML(xml,"j");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"j",value);
				OnPropertyChanged(nameof(Account));
			}
		}

		/// <summary>
		/// The number is stored as text; reads go through getIntFromXML.
		/// </summary>
		public int ParentId
		{
			get {return CNIcomponent.getIntFromXML(xml,"k");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"k",value.ToString());
				OnPropertyChanged(nameof(ParentId));
			}
		}

		public string Fax
		{
			get {return CNIcomponent.getStrFromXML(xml,"m");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"m",value);
				OnPropertyChanged(nameof(Fax));
			}
		}

		public string Email
		{
			get {return CNIcomponent.getStrFromXML(xml,"n");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"n",value);
				OnPropertyChanged(nameof(Email));
			}
		}

		public string Website
		{
			get  {return CNIcomponent.getStrFromXML(xml,"o");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"o",value);
				OnPropertyChanged(nameof(Website));
			}
		}

		public string Notes
		{
			get  {return CNIcomponent.getStrFromXML(xml,"p");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"p",value);
				OnPropertyChanged(nameof(Notes));
			}
		}

		public string Facility
		{
			// Uses getValue without blank display, so a stored "_" reads back as a single space.
			get  {return this.getValue("u", false);}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"u",value);
				OnPropertyChanged(nameof(Facility));
			}
		}

		public string PIN
		{
			get {return CNIcomponent.getStrFromXML(xml,"w");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"w",value);
				OnPropertyChanged(nameof(PIN));
			}
		}

		public string MedGroup
		{
			get {return CNIcomponent.getStrFromXML(xml,"x");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"x",value);
				OnPropertyChanged(nameof(MedGroup));
			}
		}

		public string Currency
		{
			get {return CNIcomponent.getStrFromXML(xml,"KK");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"KK",value);
				OnPropertyChanged(nameof(Currency));
			}
		}

		public string PlanId
		{
			get {return CNIcomponent.getStrFromXML(xml,"LL");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"LL",value);
				OnPropertyChanged(nameof(PlanId));
			}
		}

		public string Group
		{
			get
			{
				// Falls back to the "FF" element when "MM" is missing or empty; the setter only
				// ever writes "MM".
				string s = CNIcomponent.getStrFromXML(xml,"MM");
				if(string.IsNullOrEmpty(s))
				{
					s = CNIcomponent.getStrFromXML(xml,"FF");
				}
				return s;
			}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"MM",value);
				OnPropertyChanged(nameof(Group));
			}
		}

		public string PlanName
		{
			get
			{
				string s = CNIcomponent.getStrFromXML(xml,"NN");
				// Falls back to the "s" element and never returns null; the setter only writes
				// "NN".
				if (string.IsNullOrEmpty(s)){s = CNIcomponent.getStrFromXML(xml,"s");}
				return s ?? string.Empty;
			}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"NN",value);
				OnPropertyChanged(nameof(PlanName));
			}
		}

		public string AcceptsAssignment
		{
			get
			{
				// An explicit "HH" value wins; otherwise the answer comes from the boolean "W"
				// element, giving "A" when it is true and "C" when it is false or absent.
				if(!String.IsNullOrEmpty(CNIcomponent.getStrFromXML(xml,"HH")))
				{
					return CNIcomponent.getStrFromXML(xml,"HH");
				}
				else
				{
					if(CNIcomponent.getBoolFromXML(xml,"W")){return "A";}
					else{return "C";}
				}
			}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"HH",value);
				OnPropertyChanged(nameof(AcceptsAssignment));
			}
		}

		/// <summary>
		/// Stored as text in its own element and raises no change notification.
		/// </summary>
		public int eppointid
		{
			get {return CNIcomponent.getIntFromXML(xml,"eppointid");}
			set
			{
				this.xml = CNIcomponent.updateXML(xml,"eppointid",value.ToString());
			}
		}

		/// <summary>
		/// Delegates to the base implementation, so it does not look at the fields that Equals
		/// compares here.
		/// </summary>
		public override int GetHashCode ()
		{
			return BaseGetHashCode();
		}

		public override bool Equals(Object obj)
		{
			if(obj == null) return false;
			if(!(obj is Insurance)) return false;
			return this.Equals((Insurance)obj);
		}

		public bool Equals(Insurance other)
		{
			if(other == null)return false;
			return Equals(this,other);
		}

		/// <summary>
		/// Two nulls are equal and one null is not; otherwise insid, the HIE reference list, the
		/// HL7 payer code, the four external ids and the raw XML string must all match before the
		/// base comparison runs.
		/// </summary>
		new public static bool Equals(Insurance a, Insurance b)
		{
			if(a == null && b == null)return true;
			if(a == null && b != null || a != null && b == null) return false;

			if(!object.Equals(a.insid,b.insid)) return false;
			// The lists are compared through ValneVo.ListEquals; setHieIntReferenceList stores
			// them sorted, so lists built from the same numbers in any order compare alike.
			if(!normeto.opti.utilities.ValneVo.ListEquals<int>(a.hieIntReferenceList, b.hieIntReferenceList)) { return false; }
			if(!object.Equals(a.hl7PayerTypeCode,b.hl7PayerTypeCode)) return false;
			if(!object.Equals(a.eclImwInsCompId,b.eclImwInsCompId)) return false;
			if(!object.Equals(a.eclImwInsPlanId,b.eclImwInsPlanId)) return false;
			if(!object.Equals(a.mi7InsCompId,b.mi7InsCompId)) return false;
			if(!object.Equals(a.mi7InsPlanId,b.mi7InsPlanId)) return false;
			// Ordinal string comparison, so two XML strings with the same elements in a different
			// order count as different.
			if(!string.Equals(a.xml, b.xml)) { return false; }
			if(!NORMETOObject.Equals(a,b)) return false;

			return true;
		}

		/// <summary>
		/// Copies including the id and as a full clone.
		/// </summary>
		public override void Copy(NORMETOObject source)
		{
			if(source == null || !(source is Insurance)) return;
			Copy((Insurance)source,true,false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if(source == null || !(source is Insurance)) return;
			Copy((Insurance)source,copyId,partialClone);
		}

		/// <summary>
		/// Copies insid before BaseCopy runs and passes copyId on to it; alerts and the two lists
		/// are assigned by reference, so source and target share the same array and list instances
		/// afterwards.
		/// </summary>
		public virtual void Copy(Insurance source,bool copyId,bool partialClone)
		{
			if(source == null) return;

			this.insid = source.insid;
			this.alerts = source.alerts;
			this.insPlanList = source.insPlanList;
			this.hieIntReferenceList = source.hieIntReferenceList;
			this.hl7PayerTypeCode = source.hl7PayerTypeCode;
			this.eclImwInsCompId = source.eclImwInsCompId;
			this.eclImwInsPlanId = source.eclImwInsPlanId;
			this.mi7InsCompId = source.mi7InsCompId;
			this.mi7InsPlanId = source.mi7InsPlanId;
			this.BaseCopy(source,copyId,partialClone);
		}

		/// <summary>
		/// MemberwiseClone is shallow; only insPlanList is rebuilt, and each entry is cloned
		/// recursively, while alerts and hieIntReferenceList stay shared with the original.
		/// </summary>
		public Insurance Clone ()
		{
			Insurance clone = (Insurance)this.MemberwiseClone();
			if(this.insPlanList != null)
			{
				clone.insPlanList = new List<Insurance>();
				this.insPlanList.ForEach(i => clone.insPlanList.Add(i.Clone()));
			}
			return clone;
		}

		/// <summary>
		/// Parses a comma-separated string into a sorted list of positive integers; for example
		/// "3,x,0,1" skips "x" because it does not parse and "0" because it is below 1, leaving 1
		/// and 3.
		/// </summary>
		private void setHieIntReferenceList(string value)
		{
			// Cleared first so that an empty or null input leaves the list null rather than
			// keeping old values.
			this.hieIntReferenceList = null;
			if(string.IsNullOrEmpty(value))
			{
				return;
			}

			List<string> sList = NORMETOString.Split(value, new string[]{","}, StringSplitOptions.RemoveEmptyEntries);
			if(sList.NotNullOrEmpty())
			{
				foreach(string item in sList)
				{
					int num = 0;
					// Values below 1 are dropped, which keeps 0 out of the list; referencesHie
					// treats a search result of 0 as no match.
					if(!int.TryParse(item, out num) || num < 1)
					{
						continue;
					}
					ValneVo.InsertIntoSortedList<int>(ref this.hieIntReferenceList, num, NORMETOInt.CompareNormal());
				}
			}
		}


		#region "Get and Set methods"

		/// <summary>
		/// Maps an enum value to a tag: 0 to 25 give one lowercase letter, 26 to 51 one uppercase
		/// letter, 52 to 79 a doubled uppercase letter and 80 upward a doubled lowercase letter.
		/// For example name = 1 gives "b", the tag Name uses, and ansi_Currency = 62 gives 'A'+10
		/// doubled, "KK", the tag Currency uses.
		/// </summary>
		private string getPattern(ifields type,int locid)
		{
			string pattern = "";
			if((int)type < 26)
			{
				pattern = ((char)('a' + (int)type)).ToString();
			}
			else if((int)type <52)
			{
				pattern = ((char)('A' + (int)type - 26)).ToString();
			}
			else if((int)type < 80)
			{
				char ch = (char)('A' + (int)type - 52);
				pattern = ch.ToString() + ch.ToString();
			}
			else
			{
				char ch = (char)('a' + (int)type - 80);
				pattern = ch.ToString() + ch.ToString();
			}

			// For any location other than 1 the location number is appended to fields above 15,
			// except address2; hcfa_pin = 22 gives "w" for location 1, the tag PIN uses, and "w2"
			// for location 2. Fields 0 to 15 and address2 ("QQ") share one tag across all
			// locations.
			if(locid != 1)
			{
				if((int)type > 15 && type != ifields.address2)
				{
					pattern += locid.ToString();
				}
			}
			return pattern;
		}

		public void setInsValue(ifields type, int locid,string val)
		{
			string pattern = this.getPattern(type,locid);
			xml = CNIcomponent.updateXML(xml,pattern,val);
		}

		/// <summary>
		/// The bool overload hands the value to CNIcomponent's bool update, which is paired with
		/// getBoolFromXML on read.
		/// </summary>
		public void setInsValue(ifields type, int locid,bool val)
		{
			string pattern = this.getPattern(type,locid);
			xml = CNIcomponent.updateXML(xml,pattern,val);
		}

		/// <summary>
		/// Keeps a stored "_" as "_", whereas getInsValue turns it into a space.
		/// </summary>
		public string getInsBlankValue(int locid,ifields type){
			string pattern = this.getPattern(type,locid);
			return this.getValue(pattern,true);
		}

		public string getInsValue(int locid,ifields type){
			string pattern = this.getPattern(type,locid);
			return this.getValue(pattern,false);
		}

		public int getIntValue(int locid,ifields type){
			string pattern = this.getPattern(type,locid);
			return CNIcomponent.getIntFromXML(xml,pattern);
		}

		public bool getBoolValue(int locid,ifields type){
			string pattern = this.getPattern(type,locid);
			return CNIcomponent.getBoolFromXML(xml,pattern);
		}

		/// <summary>
		/// ignore_REFF_6R is 87, which falls in the 80-and-up range, so the tag is 'a'+7 doubled,
		/// "hh".
		/// </summary>
		public virtual bool getIgnoreREF6R(){
			return CNIcomponent.getBoolFromXML(xml, this.getPattern(ifields.ignore_REFF_6R,1));
		}

		/// <summary>
		/// Returns true if either the "X" element or the "DD" element is true; getAddToBatch checks
		/// the same "X" element first.
		/// </summary>
		public virtual bool getAutoGenCMS(){
			if(CNIcomponent.getBoolFromXML(xml,"X")){return true;}
			return CNIcomponent.getBoolFromXML(xml,"DD");
		}

		public virtual bool getPQRSPrompts(){
			return CNIcomponent.getBoolFromXML(xml,"GG");
		}

		public virtual bool getAddToBatch(){
			if(CNIcomponent.getBoolFromXML(xml,"X")){return true;}
			return CNIcomponent.getBoolFromXML(xml,"EE");
		}

		public virtual bool getInsTotalTax(){
			return CNIcomponent.getBoolFromXML(xml,"F");
		}  

		/// <summary>
		/// hcfa_type is 17, so this reads tag "r" for location 1 and keeps a stored "_" visible.
		/// </summary>
		public string getClaimType()
		{
			return this.getInsBlankValue(1,ifields.hcfa_type);
		}

		public virtual string getValue(string pattern)
		{
			return getValue(pattern,false);
		}

		/// <summary>
		/// "_" marks a value that is stored but blank; callers asking for display get "_", and all
		/// others get a single space, so the result is not empty and is not treated as missing by
		/// IsNullOrEmpty checks.
		/// </summary>
		private string getValue(string pattern,bool displayBlanks)
		{
			string value = CNIcomponent.getStrFromXML(xml,pattern);
			if(string.Equals(value, "_"))
			{
				if(displayBlanks)
				{
					return "_";
				}
				return " ";
			}
			return value;
		}

		#endregion

		/// <summary>
		/// For example Name "Acme" with PlanName "Gold" gives "Acme - Gold"; a name with no plan
		/// gives just the name.
		/// </summary>
		public override string ToString()
		{
			string s = this.Name;
			string plan = this.PlanName;
			if(!string.IsNullOrEmpty(s))
			{
				if(!string.IsNullOrEmpty(plan))
				{
					s += " - " + plan;
				}
			}
			else
			{
				// Only reached when Name is empty; a stored "_" here becomes " ", which is not
				// empty and so is returned as it is.
				s = this.getValue("a",false); //exported insurances use abbreivation
			}
			if(string.IsNullOrEmpty(s))
			{
				// The leading space is part of the fallback text.
				s = " No Name";
			}
			return s;
		}
		#endregion

		/// <summary>
		/// The numeric values decide the XML tag through getPattern, so changing or inserting a
		/// value changes which element that field reads and writes; 77 has no member.
		/// </summary>
		public enum ifields{
			abbrev =0
			,name 
			,addr 
			,city 
			,state 
			,zip 
			,phone 
			,contact 
			,account = 9
			,parent_id
			,fax = 12
			,email = 13
			,webpage
			,notes
			,hcfa_top_box
			,hcfa_type
			,hcfa_11c = 18
			,hcfa_24k = 19
			,hcfa_32 = 20
			,hcfa_33
			,hcfa_pin
			,hcfa_grp
			,hcfa_10d = 24
			,hcfa_24_blue_cross_num = 25
			,hcfa_24_medicare_num = 26
			,hcfa_24_medicaid_num
			,hcfa_17Type
			,hcfa_17text
			,hcfa_17a = 30
			,ins_pays_taxes
			,hcfa_17b = 32
			,hcfa_24i = 33
			,hcfa_32a = 34
			,hcfa_32b = 35
			,hcfa_17_text2
			,hcfa_24_state_lisc
			,hcfa_24_upin
			,hcfa_24_champus
			,hcfa_24_other
			,hcfa_24_other2
			,unknown
			,hcfa_24hb = 43
			,hcfa_24ht = 44
			,displayDatesIn4Digits = 45
			,hcfa_31_sig_on_file = 46
			,hcfa_27_accept_assignment_use_defs = 47
			,hcfa_27_accept_assignment_yes = 48
			,displayCMS1500FormWhenBilledandAddToBatch = 49
			,hcfa_4_blank = 50
			,hcfa_4_self = 51		
			,hcfa_4_patient_info = 52
			,hcfa_24j_useText = 53
			,hcfa_24j_text = 54
			,displayCMS1500FormWhenBilled = 55
			,automaticallyAddToBatch = 56
			,hcfa_11 = 57
			,promptForPQRS = 58
			,ansi_AcceptAssign = 59
			,ansi_ANSIClaimType = 60
			,ansi_PayerType = 61  
			,ansi_Currency = 62
			,ansi_PlanID = 63
			,ansi_Group = 64
			,ansi_PlanName = 65
			,alerts = 66
			,taxesPaidByIns = 67
			,address2 = 68
			,hcfa_8 = 69
			,hcfa_9b = 70
			,hcfa_9c = 71
			,hcfa_11b_id=72
			,hcfa_11b_data=73
			,hcfa_30_left = 74
			,hcfa_30_right = 75
			,hcfa_17_id=76
			,useComma = 78
			,drNameFirstLast=79	
			,hcfa_25_has_value = 80	
			,hcfa_25_id = 81	
			,hcfa_25_ein = 82	
			,hcfa_25_ssn = 83	
			,hcfa_33_person = 84
			,hcfa_19=85	
			,hcfa_19_days=86	
			,ignore_REFF_6R = 87
			,ignore_hcfa_22 = 88
			,isVSPInsurance = 89
		}

		#region "Private variables"

		/// <summary>
		/// Filled from and written to the insdeleted column.
		/// </summary>
		public bool deleted;
		private Alert[] alerts;
		/// <summary>
		/// Only Clone and Copy touch this list in the code shown; Clone deep-copies it.
		/// </summary>
		public List<Insurance> insPlanList;
		/// <summary>
		/// Kept sorted and limited to values of 1 or more by setHieIntReferenceList; stored in the
		/// database as a comma-joined string.
		/// </summary>
		public List<int> hieIntReferenceList;
		public string hl7PayerTypeCode;
		/// <summary>
		/// The four external ids live outside the XML in their own columns and are used as search
		/// conditions when no id is set.
		/// </summary>
		private string eclImwInsCompId;
		private string eclImwInsPlanId;
		private string mi7InsCompId;
		private string mi7InsPlanId;

		#endregion

		#region "Constructors"

		public Insurance ()
		{
		}

		/// <summary>
		/// Chains with no HL7 code and no reference list, so hieIntReferenceList ends up null.
		/// </summary>
		public Insurance(int _insid,string _xml):this(_insid, _xml, null, null){}

		public Insurance(int _insid,string _xml, string hl7PayerTypeCode, string hieIntReferenceListStr)
		{
			this.insid = _insid;
			// The XML has to be assigned before alerts is parsed, because the parse reads the "OO"
			// element from it.
			this.xml = _xml;

			string s = this.getInsValue(1,ifields.alerts);
			// A missing element gives an empty array, not null, so callers reading Alerts after
			// construction get a non-null value unless Deserialize returns null.
			if(string.IsNullOrEmpty(s)) this.alerts = new Alert[0];
			else this.alerts = NORMETOAdmin.Deserialize<Alert[]>(s, true); //do this last, assumes included xml

			this.hl7PayerTypeCode = hl7PayerTypeCode;
			setHieIntReferenceList(hieIntReferenceListStr);
		}


		#endregion

		#region "static methods"
		/// <summary>
		/// Returns null when either list is null or empty; otherwise it looks each id up in
		/// insIdSortedList and collects the matches into a new list sorted by id. If no id matches,
		/// the result list is never created and null comes back.
		/// </summary>
		public static List<Insurance> getListForIdList(List<int> idList, List<Insurance> insIdSortedList)
		{
			if(!ValneVo.NotNullOrEmpty(idList) || !ValneVo.NotNullOrEmpty(insIdSortedList)) return null;

			List<Insurance> list = null;
			foreach(int insId in idList)
			{
				// A probe record carrying only the id, used as the search key for CompareId.
				Insurance search = new Insurance(insId, null);
				Insurance found = ValneVo.SearchList_GetFirstMatching<Insurance>(search, insIdSortedList, CompareId());
				if(found == null)
				{
					continue;
				}
				ValneVo.InsertIntoSortedList<Insurance>(ref list, found, CompareId());
			}
			return list;
		}

		/// <summary>
		/// True when any insurance in the list has the given HIE value in its reference list; false
		/// for an empty list or HIE.None.
		/// </summary>
		public static bool referencesHie(List<Insurance> list, HIESystem.HIE hie)
		{
			if(!ValneVo.NotNullOrEmpty(list) || hie.Equals(HIESystem.HIE.None)) return false;

			foreach(Insurance ins in list)
			{
				if(!ValneVo.NotNullOrEmpty(ins.hieIntReferenceList))
				{
					continue;
				}
				// The search result is compared with 0 to decide whether there was a match.
				if(!ValneVo.SearchList_GetFirstMatching<int>((int)hie, ins.hieIntReferenceList, NORMETOInt.CompareNormal()).Equals(0))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Always returns a list, empty for a null or empty array, with one Record per insurance.
		/// </summary>
		public static List<Record> ToRecords(Insurance[] insArr)
		{
			List<Record> recList = new List<Record>();
			if(NORMETOArray.NotNullOrEmpty(insArr))
			{
				foreach (Insurance ins in insArr)
				{
					recList.Add(new Record(null, ins));
				}
			}

			return recList;
		}
		#endregion

		#region "ListContainer"

		public class ListContainer : NORMETOObjectListContainer<Insurance>
		{
			public ListContainer():base()
			{}

			/// <summary>
			/// Returns false without querying when the id list is empty; a null column collection
			/// is replaced by a fresh copy of the static column list before the insid IN (...)
			/// condition is built.
			/// </summary>
			public bool select(SqlColumnCollection colColl, List<int> insidList, ThreadWrapper bwWrap)
			{
				if(!insidList.NotNullOrEmpty()) return false;
				if(colColl == null) colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
				SqlColumn column = null;

				//where column
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn(nameof(insid)), SqlColumnListStatic, SqlColumn.CompareName());
				// The ints are converted to a list of objects for the SqlColumnValue passed to the
				// IN condition.
				List<object> objSender = ListUtil.convertListToListOfObject<object>(insidList);
				condColl.setColumn(new SqlQueryCondition((new SqlColumnValue(column, objSender)), SqlQueryCondition.Operator.In));

				return sqlSelect(null, colColl, condColl, false, bwWrap);
			}
		}
		#endregion

		#region "IComparable"

		/// <summary>
		/// A null x sorts before anything else; a non-null x against a null y returns 1 through
		/// CompareTo.
		/// </summary>
		public class InsuranceComparer : IComparer<Insurance>
		{
			public int Compare(Insurance x, Insurance y)
			{
				if(x == null && y == null) return 0;
				if(x == null) return -1;
				return x.CompareTo(y);
			}

			public static readonly InsuranceComparer Instance = new InsuranceComparer();
		}
		
		/// <summary>
		/// Case-insensitive order by Name, then by PlanName; a null other sorts before this record.
		/// </summary>
		public int CompareTo(Insurance other)
		{
			if(other == null)
			{
				return 1;
			}
			int result = string.Compare(Name, other.Name, true);
			if(result != 0) return result;
			return string.Compare(PlanName, other.PlanName, true);
		}
		/// <summary>
		/// Anything that is not an Insurance, including null, makes this record compare as greater.
		/// </summary>
		public int CompareTo(Object other)
		{
			if(other != null && other is Insurance)
			{
				return CompareTo((Insurance)other);
			}
			return 1;
		}

		#region "Comparers"

		public class ComparerClasses
		{
			public class CompareId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				/// <summary>
				/// Both arguments must be non-null; ordering is by insid, so an unsaved record with
				/// id 0 sorts before saved ones.
				/// </summary>
				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					return iA.insid.CompareTo(iB.insid);
				}
			}

			public class CompareParentId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					return iA.ParentId.CompareTo(iB.ParentId);
				}
			}

			public class ComparePlanId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					if(iA.PlanId == null)
					{
						if(iB.PlanId == null) return 0;
						return -1;
					}
					else
					{
						if(iB.PlanId == null) return 1;
						return iA.PlanId.CompareTo(iB.PlanId);
					}
				}
			}

			public class CompareName : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				/// <summary>
				/// Unlike CompareTo, this uses the culture-sensitive, case-sensitive
				/// string.CompareTo, so "acme" and "Acme" are not equal here.
				/// </summary>
				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					if(iA.Name == null)
					{
						if(iB.Name == null) return 0;
						return -1;
					}
					else
					{
						if(iB.Name == null) return 1;
						return iA.Name.CompareTo(iB.Name);
					}
				}
			}

			public class ComparePlanName : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					if(iA.PlanName == null)
					{
						if(iB.PlanName == null) return 0;
						return -1;
					}
					else
					{
						if(iB.PlanName == null) return 1;
						return iA.PlanName.CompareTo(iB.PlanName);
					}
				}
			}

			public class CompareHl7PayerTypeCode : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					return NORMETOString.CompareNormal().Compare(iA.hl7PayerTypeCode, iB.hl7PayerTypeCode);
				}
			}

			public class CompareEclImwInsCompId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					return NORMETOString.CompareNormal().Compare(iA.EclImwInsCompId, iB.EclImwInsCompId);
				}
			}

			public class CompareEclImwInsPlanId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					return NORMETOString.CompareNormal().Compare(iA.EclImwInsPlanId, iB.EclImwInsPlanId);
				}
			}

			public class CompareEclImwInsCompIdAndPlanId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				/// <summary>
				/// Orders by the ECL company id first and uses the plan id only to break ties.
				/// </summary>
				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					int result = CompareEclImwInsCompId.CompareStatic(iA, iB);
					if(result != 0) return result;
					return CompareEclImwInsPlanId.CompareStatic(iA, iB);
				}
			}

			public class CompareMi7InsCompId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					return NORMETOString.CompareNormal().Compare(iA.mi7InsCompId, iB.mi7InsCompId);
				}
			}

			public class CompareMi7InsPlanId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					return NORMETOString.CompareNormal().Compare(iA.mi7InsPlanId, iB.mi7InsPlanId);
				}
			}

			public class CompareMi7InsCompIdAndPlanId : IComparer<Insurance>
			{
				public int Compare(Insurance iA, Insurance iB)
				{
					return CompareStatic(iA, iB);
				}

				/// <summary>
				/// Orders by the MI7 company id first and uses the plan id only to break ties.
				/// </summary>
				public static int CompareStatic(Insurance iA, Insurance iB)
				{
					int result = CompareMi7InsCompId.CompareStatic(iA, iB);
					if(result != 0) return result;
					return CompareMi7InsPlanId.CompareStatic(iA, iB);
				}
			}
		}
		[NonSerialized]
		static IComparer<Insurance> IdComparer = null;
		/// <summary>
		/// Each Compare... factory creates its comparer on the first call without a lock and hands
		/// the same instance back after that.
		/// </summary>
		public static IComparer<Insurance> CompareId()
		{
			if(IdComparer == null) IdComparer = new ComparerClasses.CompareId();
			return IdComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> PlanIdComparer = null;
		public static IComparer<Insurance> ComparePlanId()
		{
			if(PlanIdComparer == null) PlanIdComparer = new ComparerClasses.ComparePlanId();
			return PlanIdComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> ParentIdComparer = null;
		public static IComparer<Insurance> CompareParentId()
		{
			if(ParentIdComparer == null) ParentIdComparer = new ComparerClasses.CompareParentId();
			return ParentIdComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> NameComparer = null;
		public static IComparer<Insurance> CompareName()
		{
			if(NameComparer == null) NameComparer = new ComparerClasses.CompareName();
			return NameComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> PlanNameComparer = null;
		public static IComparer<Insurance> ComparePlanName()
		{
			if(PlanNameComparer == null) PlanNameComparer = new ComparerClasses.ComparePlanName();
			return PlanNameComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> Hl7PayerTypeCodeComparer = null;
		public static IComparer<Insurance> CompareHl7PayerTypeCode()
		{
			if(Hl7PayerTypeCodeComparer == null) Hl7PayerTypeCodeComparer = new ComparerClasses.CompareHl7PayerTypeCode();
			return Hl7PayerTypeCodeComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> EclImwInsCompIdComparer = null;
		public static IComparer<Insurance> CompareEclImwInsCompId()
		{
			if(EclImwInsCompIdComparer == null) EclImwInsCompIdComparer = new ComparerClasses.CompareEclImwInsCompId();
			return EclImwInsCompIdComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> EclImwInsPlanIdComparer = null;
		public static IComparer<Insurance> CompareEclImwInsPlanId()
		{
			if(EclImwInsPlanIdComparer == null) EclImwInsPlanIdComparer = new ComparerClasses.CompareEclImwInsPlanId();
			return EclImwInsPlanIdComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> EclImwInsCompIdAndPlanIdComparer = null;
		public static IComparer<Insurance> CompareEclImwInsCompIdAndPlanId()
		{
			if(EclImwInsCompIdAndPlanIdComparer == null) EclImwInsCompIdAndPlanIdComparer = new ComparerClasses.CompareEclImwInsCompIdAndPlanId();
			return EclImwInsCompIdAndPlanIdComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> Mi7InsCompIdComparer = null;
		public static IComparer<Insurance> CompareMi7InsCompId()
		{
			if(Mi7InsCompIdComparer == null) Mi7InsCompIdComparer = new ComparerClasses.CompareMi7InsCompId();
			return Mi7InsCompIdComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> Mi7InsPlanIdComparer = null;
		public static IComparer<Insurance> CompareMi7InsPlanId()
		{
			if(Mi7InsPlanIdComparer == null) Mi7InsPlanIdComparer = new ComparerClasses.CompareMi7InsPlanId();
			return Mi7InsPlanIdComparer;
		}

		[NonSerialized]
		static IComparer<Insurance> Mi7InsCompIdAndPlanIdComparer = null;
		public static IComparer<Insurance> CompareMi7InsCompIdAndPlanId()
		{
			if(Mi7InsCompIdAndPlanIdComparer == null) Mi7InsCompIdAndPlanIdComparer = new ComparerClasses.CompareMi7InsCompIdAndPlanId();
			return Mi7InsCompIdAndPlanIdComparer;
		}
		#endregion

		#endregion

		#region "NORMETOObject abstracts"

		[NonSerialized]
		[XmlIgnore]
		static bool sqlColumnList_isInit = false;
		[NonSerialized]
		[XmlIgnore]
		static readonly object sqlColumnList_lockObj = new object();

		[NonSerialized]
		[XmlIgnore]
		static List<SqlColumn> sqlColumnList;

		/// <summary>
		/// The database table name used by the base persistence code.
		/// </summary>
		public override string TableName{get{return "insurance";}}
		/// <summary>
		/// Built once under a lock with a second check inside, so concurrent first readers see one
		/// fully built and sorted list.
		/// </summary>
		[XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic
		{
			get
			{
				if(!sqlColumnList_isInit)
				{
					lock(sqlColumnList_lockObj)
					{
						if(!sqlColumnList_isInit)
						{
							sqlColumnList = new List<SqlColumn>();
							// Only these five columns are listed; the ECL and MI7 id columns are
							// built on the spot in the SQL methods below.
							sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]{
								  new SqlColumn("insid", SqlColumn.DataType.Int32)
								, new SqlColumn("xml", SqlColumn.DataType.String)
							
								//encoded columns
								, new SqlColumn("insdeleted", SqlColumn.DataType.Bool)
								, new SqlColumn("hie_int_reference_list", SqlColumn.DataType.String)
								, new SqlColumn("insurance_hl7_payer_type_code", SqlColumn.DataType.String)
							}));
							// Sorted by name with the same comparer that the lookups in this class
							// pass to SearchList_GetFirstMatching.
							ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		}
		[XmlIgnore]
		public override List<SqlColumn> SqlColumnList{get{return SqlColumnListStatic;}}

		/// <summary>
		/// The single identifier is insid.
		/// </summary>
		[XmlIgnore]
		public override List<NORMETOObjectIdentifier> IdListDerived
		{
			get
			{
				List<NORMETOObjectIdentifier> list = new List<NORMETOObjectIdentifier>();
				list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, insid));
				return list;
			}
		}

		/// <summary>
		/// Casts each value straight to the field type, so a column value of a different type
		/// throws; columns not named here go to the base class.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch(col.name)
			{
			case nameof(insid)://id
				this.insid = (int)colVal.value;
				break;

			//encoded columns
			case "insdeleted":
				this.deleted = (bool)colVal.value;
				break;
			case "hie_int_reference_list":
				setHieIntReferenceList((string)colVal.value);
				break;
			case "insurance_hl7_payer_type_code":
				this.hl7PayerTypeCode = (string)colVal.value;
				break;
			case "ecl_imw_ins_comp_id":
				this.eclImwInsCompId = (string)colVal.value;
				break;
			case "ecl_imw_ins_plan_id":
				this.eclImwInsPlanId = (string)colVal.value;
				break;
			case "mi7_ins_comp_id":
				this.mi7InsCompId = (string)colVal.value;
				break;
			case "mi7_ins_plan_id":
				this.mi7InsPlanId = (string)colVal.value;
				break;

			default:
				setBaseMemberFromSqlValue(col, colVal);
				break;
			}
		}

		/// <summary>
		/// idNotIncluded stays true unless this is a select or insert with insid of 1 or more, in
		/// which case an insid condition is added and it becomes false. Update and delete never get
		/// an id condition from here.
		/// </summary>
		public override void getBaseSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
		{
			idNotIncluded = true;
			bool idConditionSet = true;
			if(insid < 1) idConditionSet = false;

			// init values
			if(queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

			// Select and insert should use that id set to search
			if((sqlActionType.Equals(SqlHandler.SqlActionType.Select) // select
					|| sqlActionType.Equals(SqlHandler.SqlActionType.Insert) // insert
				) && idConditionSet
			)
			{
				SqlColumn column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn(nameof(insid)), SqlColumnList, SqlColumn.CompareName());
				if(column != null)
				{
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, insid)));
					idNotIncluded = false;
				}
			}
		}

		/// <summary>
		/// The xml column is included for an update, an insert, or a select that has no id
		/// condition, so a select without an id matches on the full XML text.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
			SqlColumn column = null;
			// init values
			if(queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

			if(((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) // select
					|| sqlActionType.Equals(SqlHandler.SqlActionType.Insert) // insert
					) || sqlActionType.Equals(SqlHandler.SqlActionType.Update) // update
				)
			{
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn(nameof(xml)), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, xml)));
			}

			//select
			if(sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded)
			{
				if(!String.IsNullOrEmpty(eclImwInsCompId))
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("ecl_imw_ins_comp_id",SqlColumn.DataType.String),eclImwInsCompId)));
				
				if(!String.IsNullOrEmpty(eclImwInsPlanId))
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("ecl_imw_ins_plan_id",SqlColumn.DataType.String),eclImwInsPlanId)));
				
				if(!String.IsNullOrEmpty(mi7InsCompId))
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_comp_id",SqlColumn.DataType.String),mi7InsCompId)));
				
				if(!String.IsNullOrEmpty(mi7InsPlanId))
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_plan_id",SqlColumn.DataType.String),mi7InsPlanId)));
			}

			//Insert and Update
			if(sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insdeleted"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, deleted)));
				
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_int_reference_list"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, NORMETOString.getStrFromList(hieIntReferenceList, ",", true, true, null))));
				
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insurance_hl7_payer_type_code"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, hl7PayerTypeCode)));
			}
		}

		/// <summary>
		/// Sets up a query that selects insid where xml matches this record's XML.
		/// </summary>
		public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
		{
			colColl = new SqlColumnCollection();
			SqlColumn column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn(nameof(insid)), SqlColumnListStatic, SqlColumn.CompareName());
			colColl.setColumn(column);

			// init values
			condColl = new SqlQueryConditionCollection();
			column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn(nameof(xml)), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, xml)));

			// If either ECL id is set, both ECL columns are added as conditions, the empty one
			// included; the MI7 pair below works the same way.
			if(!string.IsNullOrEmpty(eclImwInsCompId)||!string.IsNullOrEmpty(eclImwInsPlanId))
			{
				condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("ecl_imw_ins_comp_id",SqlColumn.DataType.String), eclImwInsCompId)));
				condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("ecl_imw_ins_plan_id",SqlColumn.DataType.String), eclImwInsPlanId)));
			}

			if(!string.IsNullOrEmpty(mi7InsCompId)||!string.IsNullOrEmpty(mi7InsPlanId))
			{
				condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_comp_id",SqlColumn.DataType.String), mi7InsCompId)));
				condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_plan_id",SqlColumn.DataType.String), mi7InsPlanId)));
			}
		}

		/// <summary>
		/// A record counts as saved only when insid is positive.
		/// </summary>
		protected override bool primaryKeyIsSet()
		{
			return insid > 0;
		}
		#endregion

		#region "Overriden NORMETOObject abstract methods"

		/// <summary>
		/// Does nothing for this type.
		/// </summary>
		protected override void deserialize<T>(string xml)
		{
			return;//no xml requirement
		}
		#endregion
	}
}
