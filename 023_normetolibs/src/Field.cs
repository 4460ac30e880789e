/*
 * Defines the Field record, a numbered form field with a FieldType, link and link_row coordinates,
 * label text, description, replace and visible flags and a free-form data string, plus its
 * conversions to and from other forms. Fields are parsed from a comma-separated INI line or an XML
 * element and written back in the same layouts, so readINI/writeINI and parseXML/writeXML must
 * keep their column order and attribute keys paired. Lazily built static lists and cached comparer
 * instances serve callers that search or sort fields. Display helpers build names from fid, text
 * and desc for string lists, selectable items and a DataTable keyed on the field id, and Dispose
 * tears down the WinForms controls held in ctrlList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using VelteRix;
using System.Xml;
using System.ComponentModel;
using normeto.opti.utilities;
using IDisposable = System.IDisposable;
using Control = System.Windows.Forms.Control;
namespace normeto.libs
{
	public class Field: IDisposable
	{
		/// <summary>
		/// Set to -1 by the full constructor; the parameterless and fid-only constructors leave it
		/// at 0.
		/// </summary>
		public int default_page;
		public int fid;
		public Field.FieldType type;
		public int link, link_row;
		public string text, desc;
		public bool replace;
		public bool visible;
		/// <summary>
		/// Packed key/value text read through CNIcomponent; keys "b", "c", "d" and "e" feed the
		/// F9-default and text-field-type getters below.
		/// </summary>
		public string data;
		[System.Xml.Serialization.XmlIgnore]
		public List<Control> ctrlList;
		[System.Xml.Serialization.XmlIgnore]
		public string bestDesc; 

		private static bool fieldTypeTextBoxList_isInit = false;
		private static readonly object fieldTypeTextBoxList_lockObj = new object();
		private static List<Field.FieldType> fieldTypeTextBoxList = null;
		/// <summary>
		///  Contains the following FieldTypes:
		///   1. textBox1line
		///   2. textBox2line
		///   3. textBox4line
		///  Thread-safe
		/// </summary>
		/// <returns></returns>
		public static List<Field.FieldType> getFieldTypeTextBoxList()
		{
			// Fast path without the lock once the list has been built; the flag is only set after
			// all entries are added inside the lock.
			if (fieldTypeTextBoxList_isInit)
				return ValneVo.getNewList(fieldTypeTextBoxList);
			lock (fieldTypeTextBoxList_lockObj) {
				// Checked again under the lock so two threads racing past the first check build
				// the list only once.
				if (fieldTypeTextBoxList_isInit == false) {
					// The list starts as null and is passed by ref, so the helper may replace the
					// reference as it adds.
					ValneVo.Add(ref fieldTypeTextBoxList, Field.FieldType.textBox1line);
					ValneVo.Add(ref fieldTypeTextBoxList, Field.FieldType.textBox2line);
					ValneVo.Add(ref fieldTypeTextBoxList, Field.FieldType.textBox4line);
					fieldTypeTextBoxList_isInit = true;
				}
				// Callers receive the result of getNewList rather than the static list itself.
				return ValneVo.getNewList(fieldTypeTextBoxList);
			}
		}

		private static bool fieldTypeChiefComplaintList_isInit = false;
		private static readonly object fieldTypeChiefComplaintList_lockObj = new object();
		private static List<Field.FieldType> fieldTypeChiefComplaintList = null;
		/// <summary>
		///  Contains the following FieldTypes:
		///   1. chiefcomplaint
		///  Thread-safe
		/// </summary>
		/// <returns></returns>
		public static List<Field.FieldType> getFieldTypeChiefComplaintList()
		{
			// Same lazy, lock-guarded build as the text box list, holding a single entry.
			if (fieldTypeChiefComplaintList_isInit)
				return ValneVo.getNewList(fieldTypeChiefComplaintList);
			lock (fieldTypeChiefComplaintList_lockObj) {
				if (fieldTypeChiefComplaintList_isInit == false) {
					ValneVo.Add(ref fieldTypeChiefComplaintList, Field.FieldType.chiefcomplaint);
					fieldTypeChiefComplaintList_isInit = true;
				}
				return ValneVo.getNewList(fieldTypeChiefComplaintList);
			}
		}

		private static bool chiefComplaintSearchTextList_isInit = false;
		private static readonly object chiefComplaintSearchTextList_lockObj = new object();
		private static List<string> chiefComplaintSearchTextList = null;
		/// <summary>
		///  Contains the following Texts:
		///   1. "CHIEF COMPLAINT"
		///    Chief complaint fields might have a "Text" as follows:
		///     "Ai: Raw Data | CHIEF COMPLAINT"
		///     This is how those chief complaint fields are found
		///  Thread-safe
		/// </summary>
		/// <returns></returns>
		public static List<string> getChiefComplaintSearchTextList()
		{
			if (chiefComplaintSearchTextList_isInit)
				return ValneVo.getNewList(chiefComplaintSearchTextList);
			lock (chiefComplaintSearchTextList_lockObj) {
				if (chiefComplaintSearchTextList_isInit == false) {
					// Both the upper-case and mixed-case spellings are listed, so a match is found
					// for either form of the text.
					ValneVo.Add(ref chiefComplaintSearchTextList, "CHIEF COMPLAINT");
					ValneVo.Add(ref chiefComplaintSearchTextList, "Chief Complaint");
					chiefComplaintSearchTextList_isInit = true;
				}
				return ValneVo.getNewList(chiefComplaintSearchTextList);
			}
		}

		public int FieldID
		{
			get { return fid; }
			set { fid = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}


		/// <summary>
		/// Numbering starts at 1 and runs in declaration order, so textBox4line is 2 and
		/// textBox2line is 4. The integer value is what writeINI and writeXML store and what the
		/// constructors cast back, so inserting or reordering members changes the meaning of saved
		/// fields; add new members only at the end.
		/// </summary>
		public enum FieldType{ 
			[Description("TextBox (1 line)")]	//	1 line		//  type 1
			textBox1line = 1, 
			[Description("TextBox (4 lines)")]	//	4 line		//  type 2
			textBox4line,
			[Description("Label")]					//				//  type 3
			label,

			[Description("TextBox (2 lines)")]	//	2 line		//  type 4
			textBox2line,
			[Description("CheckBox")]				//				//  type 5
			checkbox,
			[Description("Picture")]				//				//  type 6
			picture,

			[Description("Button")]					//				//  type 7
			button,
			[Description("Diagnosis Code")]		//				//  type 8
			diagCode,
			[Description("Billing Code")]			//				//  type 9
			billCode,

			[Description("Numeric Value")]		//				//  type 10
			numeric,
			[Description("Drug RX")]				//				//  type 11
			drugrx,
			[Description("Drug Allergy")]		//				//  type 12
			drugallergy,

			[Description("Drug History List")]	//				//  type 13
			drughistlist,
			[Description("Script List")]			//				//  type 14
			scriptlist,
			[Description("TextBox Custom")]		//				//  type 15
			textBoxCustom,

			[Description("Panel")]					//				//  type 16
			panel,
			[Description("Contact Lens Grid")]	//				//  type 17
			contactlensgrid,
			[Description("Drop Down List")]		//				//  type 18
			dropdownlist,

			[Description("Problem Grid")]					//			//  type 19
			problemgridfield,
			[Description("Family History")]				//			//  type 20
			familyHistory,
			[Description("Chief Complaint")]				//			//  type 21
			chiefcomplaint,

			[Description("Plan of Care")]					//			//  type 22
			planOfCare,
			[Description("Problem List")]					//			//  type 23
			problemlist,
			[Description("Billing Grid")]					//			//  type 24
			billingGridField,

			[Description("Picture List")]					//			//  type 25
			picturelist,
			[Description("Code")]							//			//  type 26
			code,
			[Description("Participant Grid")]			//			//  type 27
			participantGrid,

			[Description("Care Team Grid")]				//			//  type 28
			careTeamGrid,
			[Description("Procedure Grid")]				//			//  type 29
			procedureGrid,
			[Description("Vital Sign Grid")]				//			//  type 30
			vitalSignGrid,

			[Description("Smoking Status Grid")]		//			//  type 31
			smokingStatusGrid,
			[Description("Implantable Device Grid")]	//			//  type 32
			implantableDeviceGrid,
			[Description("Intervention Grid")]			//			//  type 33
			interventionGrid,

			[Description("Diagnostic Study Grid")]		//			//  type 34
			diagnosticStudy,
			[Description("Device Grid")]					//			//  type 35
			deviceGrid,
		}


		#region Field Comparers
		/// <summary>
		/// Each comparer is created on the first call of its getter below and the same instance is
		/// returned afterwards.
		/// </summary>
		private static IComparer<Field> FidComparer = null;
		private static IComparer<Field> TextComparer = null;
		private static IComparer<Field> TypeComparer = null;
		private static IComparer<Field> DescComparer = null;
		private static IComparer<Field> LinkComparer = null;
		private static IComparer<Field> LinkRowComparer = null;
		private static IComparer<Field> FidAndTypeComparer = null;
		private static IComparer<Field> TypeAndLinkComparer = null;
		private static IComparer<Field> TypeAndLinkAndLinkRowComparer = null;

		public static IComparer<Field> CompareFid()
		{ if(FidComparer == null) FidComparer = new Comparers.CompareFid(); return FidComparer; }
		public static IComparer<Field> CompareText()
		{ if(TextComparer == null) TextComparer = new Comparers.CompareText(); return TextComparer; }
		public static IComparer<Field> CompareType()
		{ if(TypeComparer == null) TypeComparer = new Comparers.CompareType(); return TypeComparer; }
		public static IComparer<Field> CompareDesc()
		{ if(DescComparer == null) DescComparer = new Comparers.CompareDesc(); return DescComparer; }
		public static IComparer<Field> CompareLink()
		{ if(LinkComparer == null) LinkComparer = new Comparers.CompareLink(); return LinkComparer; }
		public static IComparer<Field> CompareLinkRow()
		{ if(LinkRowComparer == null) LinkRowComparer = new Comparers.CompareLinkRow(); return LinkRowComparer; }
		public static IComparer<Field> CompareFidAndType()
		{ if(FidAndTypeComparer == null) FidAndTypeComparer = new Comparers.CompareFidAndType(); return FidAndTypeComparer; }
		public static IComparer<Field> CompareTypeAndLink()
		{ if(TypeAndLinkComparer == null) TypeAndLinkComparer = new Comparers.CompareTypeAndLink(); return TypeAndLinkComparer; }
		public static IComparer<Field> CompareTypeAndLinkAndLinkRow()
		{ if(TypeAndLinkAndLinkRowComparer == null) TypeAndLinkAndLinkRowComparer = new Comparers.CompareTypeAndLinkAndLinkRow(); return TypeAndLinkAndLinkRowComparer; }

		public class Comparers
		{
			public class CompareFid: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){ return CompareStatic(ctrlA, ctrlB); }
				/// <summary>
				/// Null sorts before any Field and two nulls compare equal; otherwise fields order
				/// by ascending fid.
				/// </summary>
				public static int CompareStatic(Field ctrlA, Field ctrlB)
				{
					if(ctrlA == null) 
						return ctrlB == null ? 0 : -1;
					if(ctrlB == null) 
						return 1;
					return ctrlA.fid.CompareTo(ctrlB.fid);
				}
			}
			public class CompareText: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){ return CompareStatic(ctrlA, ctrlB); }
				public static int CompareStatic(Field ctrlA, Field ctrlB)
				{
					if(ctrlA == null) 
						return ctrlB == null ? 0 : -1;
					if(ctrlB == null) 
						return 1;
					// Compares through the Text property, that is the raw text field, with
					// string.CompareTo.
					return ctrlA.Text.CompareTo(ctrlB.Text);
				}
			}
			public class CompareType: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){ return CompareStatic(ctrlA, ctrlB); }
			  public static int CompareStatic(Field ctrlA, Field ctrlB)
				{
					if(ctrlA == null) 
						return ctrlB == null ? 0 : -1;
					if(ctrlB == null) 
						return 1;
					// Compares the enum members, so the order follows their numeric values, not
					// their names.
					return ctrlA.type.CompareTo(ctrlB.type);
				}
			}
			/// <summary>
			/// Unlike its siblings this comparer has no static CompareStatic, so the combined
			/// comparers cannot reuse it.
			/// </summary>
			public class CompareDesc: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){
					if(ctrlA == null) 
						return ctrlB == null ? 0 : -1;
					if(ctrlB == null) 
						return 1;
					return ctrlA.desc.CompareTo(ctrlB.desc);
				}
			}
			public class CompareLink: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){ return CompareStatic(ctrlA, ctrlB);  }
				public static int CompareStatic(Field ctrlA, Field ctrlB)
				{ return NORMETOInt.CompareNormal().Compare(ctrlA.link, ctrlB.link); }
			}
			public class CompareLinkRow: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){ return CompareStatic(ctrlA, ctrlB); }
			  public static int CompareStatic(Field ctrlA, Field ctrlB)
				{ return NORMETOInt.CompareNormal().Compare(ctrlA.link_row, ctrlB.link_row); }
			}
			public class CompareFidAndType: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){ return CompareStatic(ctrlA, ctrlB); }
			  public static int CompareStatic(Field ctrlA, Field ctrlB)
				{
					// Orders by fid first and uses type only to break ties between equal fids.
					int result = Field.CompareFid().Compare(ctrlA, ctrlB);
					if(result != 0) return result;
					return Field.CompareType().Compare(ctrlA, ctrlB);
				}
			}
			public class CompareTypeAndLink: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){ return CompareStatic(ctrlA, ctrlB);  }
				public static int CompareStatic(Field ctrlA, Field ctrlB)
				{
					// Orders by type, then link, then (in the class below) link_row, so for equal
					// types the field with link 2 sorts before one with link 5 regardless of fid.
					int result = Comparers.CompareType.CompareStatic(ctrlA, ctrlB);
					if(result != 0) return result;
					return Comparers.CompareLink.CompareStatic(ctrlA, ctrlB);
				}
			}
			
			public class CompareTypeAndLinkAndLinkRow: IComparer<Field>
			{ public int Compare(Field ctrlA, Field ctrlB){ return CompareStatic(ctrlA, ctrlB); }
			  public static int CompareStatic(Field ctrlA, Field ctrlB)
				{
					int result = Comparers.CompareType.CompareStatic(ctrlA, ctrlB);
					if(result != 0) return result;
					result = Comparers.CompareLink.CompareStatic(ctrlA, ctrlB);
					if(result != 0) return result;
					return Comparers.CompareLinkRow.CompareStatic(ctrlA, ctrlB);
				}
			}
		}
		#endregion //Field Comparers


		public Field()
		{
		}
	
		/// <summary>
		/// Only fid is set; type defaults to 0, which is not a declared FieldType member, and text,
		/// desc and data stay null.
		/// </summary>
		public Field(int fid)
		{	this.fid = fid;}
		public Field(int fid, bool visible, int type, int link, int link_row, string text, string desc, bool replace)
			:
				this(fid, visible, type, link, link_row, text, desc, replace, "")
		{}
		/// <summary>
		/// Variant without a description; desc becomes an empty string rather than null.
		/// </summary>
		public Field(int fid, bool visible, int type, int link, int link_row, string text, bool replace)
			:
				this(fid, visible, type, link, link_row, text, "", replace, "")
		{}

		public Field(int fid, bool visible, int type, int link, int link_row, string text, string desc, bool replace,
			string data)
		{
			default_page = -1;
			this.fid = fid;
			this.visible = visible;
			// The integer is cast without range checking, so any stored number is accepted as a
			// FieldType.
			this.type = (FieldType)type;
			this.text = text;
			this.link = link;
			this.link_row = link_row;
			this.desc = desc;
			this.replace = replace;
			this.data = data;
		}

		//  Only cleanup/dispose when Field is about to 
		//    go out of scope, since it leaves behind items in the WM
		///<summary>
		/// Close all active form controls associated with this field
		///</summary>
		public void Dispose(){
			if (ValneVo.NotNullOrEmpty(ctrlList))
			{
				// Each control first has its child controls disposed, then is disposed itself; the
				// list is not cleared afterwards.
				foreach (Control c in ctrlList)
				{
					BasicUtilities.Dispose_Control_DisposeSubControls(c);
					BasicUtilities.Dispose(c);
				}
			}
		}
		///<summary>
		/// Creates Field object and copies references to fields of original object. (Does not copy data inside of objects that have references.) 
		///</summary>
		public Field ShallowCopy(){ return (Field)MemberwiseClone(); }

		///<summary>
		/// Returns best description for field, using desc field if available then name and if still not, uses FID callname
        ///The first character of the return string will never be ':' since: 
		/// - If a field has a desc, it will be returned
		/// - If not, context name (usually starts with +name:text:field:+desc:OTHER) 
		/// - If not, FID callname (usually a prefix of context name)
		///Since ':' only seems to be separator in database, all ':' are removed
		///</summary>
		public string getBestDesc()
		{
			// A null result is never cached, so a field with no name keeps retrying the lookup on
			// each call.
			if (bestDesc != null)
				return bestDesc;
			StringBuilder text = new StringBuilder();
			// Priority is desc, then text, then the description MedComp returns for the fid; only
			// the first non-empty source is used.
			if (!String.IsNullOrEmpty(this.desc))
				text.Append(this.desc);
			else if (!String.IsNullOrEmpty(this.text))
				text.Append(this.text);
			else //Try to get a description using FID
			{
				string fidDesc = MedComp.getFidDesc(this.fid);
				if (fidDesc !=null)
					text.Append(fidDesc);
			}
			
			if (text.Length > 0)
			{
				// Every colon is stripped, so text "Eye: Left" with no desc yields "Eye Left".
				text.Replace(":", string.Empty);
				
				bestDesc = text.ToString();
				return bestDesc;
			}
			else
				return null;
		}

		/// <summary>
		/// Encodes a flag as '1' or '0' for writeINI, matching readINI and parseXML, which treat
		/// only "1" as true.
		/// </summary>
		private char convert(bool val)
		{
			if(val)
				return '1';
			else
				return '0';
		}

		///<summary>
		/// Parse a single field line from an INI file and create the associated Field object.
		///</summary>
		///<param name="line">A single line from an INI file.</param>
		///<example>73,1,10,-106,0,Chart Tabs,0
		/// Creates a visible, numeric field with fid=73, link=-106, link_row=0,and title "Chart Tabs".
		///</example>
		public static Field readINI(string line)
		{
			try
			{
				// Columns are fid, visible, type, link, link_row and then text; any commas after
				// the sixth column are rejoined so the text may itself contain commas.
				string[] items = line.Split(',');
				string text = items[5];
				for (int i = 6; i < items.Length; i++)
				{
					text += "," + items[i];
				}
				
				// The text column may carry "text|desc|replace"; for "Chart Tabs|Eye|1" text
				// becomes "Chart Tabs", desc "Eye" and replace true.
				int posBar = text.IndexOf('|');
				string desc = "";
				bool
					replace = false;
				if(posBar!=-1)
				{
					desc = text.Substring(posBar+1);
					text = text.Substring(0, posBar);
					posBar = desc.IndexOf('|');
					if(posBar!=-1)
					{
                        // replace is read only if a character follows the second bar, so "Chart
                        // Tabs|Eye|" leaves replace false.
                        if (desc.Length > posBar + 1)
						replace = desc[posBar+1]=='1';
                        desc = desc.Substring(0, posBar);
					}
				}
				// The eight-argument constructor is used, so data is always an empty string for
				// INI-read fields.
				return new Field(int.Parse(items[0]), items[1].Equals("1"), int.Parse(items[2]), int.Parse(items[3]), int.Parse(items[4]), text, desc, replace);
			}catch(Exception)
			{
				// Any parse failure, such as fewer than six columns or a non-numeric id, yields
				// null instead of throwing.
				return null;
			}
		}

		public string ArraString{
			// Unary minus binds to fid before concatenation, so fid 73 with text "Chart Tabs"
			// gives "-73. Chart Tabs".
			get{ return -fid + ". " + text; }
		}

		public override string ToString()
		{
			return fid + ". " + text;
		}

		public virtual string writeINI()
		{
			// Always writes both bars and the replace digit, which is the layout readINI splits
			// apart; data is not written.
			return fid + "," + convert(visible) + ',' + (int)type + ',' + link + ',' + link_row + ',' + text + '|' + desc + '|' + convert(replace);
		}

		/// <summary>
		/// A missing or empty attribute reads as 0, matching setAttribInt, which omits zero values.
		/// </summary>
		public static int getAttribInt(XmlElement element, string pattern) {
			string s = element.GetAttribute(pattern);
			if (s == null || s.Equals(""))
				return 0;
			else
				return Int32.Parse(s);
		}
		public static void setAttribInt(XmlElement element, string pattern, int val) {
			if (val == 0)
				return;
			element.SetAttribute(pattern, val + "");
		}
		/// <summary>
		/// Name, size and style are packed into one attribute under the keys "fn", "fs" and "fb",
		/// read back by getAttribFont.
		/// </summary>
		public static void setAttrib(XmlElement element, string pattern, Font val) {
			if (val == null)
				return;
			Font f = val;
			string s = CNIcomponent.makexml(f.Name, "fn") ;
			s+= CNIcomponent.makexml(f.Size, "fs");
			s+= CNIcomponent.makexml((long)f.Style, "fb");

			element.SetAttribute(pattern, s);
		}
		public static Font getAttribFont(XmlElement element, string pattern) {
			string s = element.GetAttribute(pattern);
			if (s == null || s.Equals(""))
				return null;
			else {
				string n = CNIcomponent.getStrFromXML(s, "fn");
				float f = CNIcomponent.getFloatFromXML(s, "fs");
				int b = CNIcomponent.getIntFromXML(s, "fb");
				// The stored style integer is cast straight back to FontStyle.
				return new Font(n, f, (FontStyle)b);
			}
		}
		public static Field parseXML(XmlElement element) {
			int fid = getAttribInt(element, "f");
			int type = getAttribInt(element, "t");
			bool replace = string.Equals(element.GetAttribute("r"), "1");
			// Any non-empty "v" value makes the field visible, while "r" must be exactly "1" for
			// replace.
			bool visible = !string.Equals("", element.GetAttribute("v"));
			string text = element.GetAttribute("tx");
			int link = getAttribInt(element, "l");
			int link_row = getAttribInt(element, "lr");

			string desc = element.GetAttribute("d");
			string data = element.GetAttribute("data");

			return new Field(fid, visible, type, link, link_row, text, desc, replace, data);
		}
		/// <summary>
		/// Appends to the document's root element, so doc must already have a DocumentElement.
		/// </summary>
		public static void writeXML(XmlDocument doc, Field f) {
			XmlElement element = doc.CreateElement("field");
			// fid, type, link and link_row equal to 0 are left out, and parseXML reads the missing
			// attributes back as 0.
			setAttribInt(element, "f", f.fid);
			setAttribInt(element, "t", (int)f.type);
			if (f.replace)
				element.SetAttribute("r", "1");
			if (f.visible)
				element.SetAttribute("v", "1");

			element.SetAttribute("tx", f.text);
			setAttribInt(element, "l", f.link);
			setAttribInt(element, "lr", f.link_row);
			
			element.SetAttribute("d", f.desc);
			element.SetAttribute("data", f.data);
			doc.DocumentElement.AppendChild(element);
		}

		public bool hasDefaultsF9() {
			// Only single-line text boxes and drop-down lists can report F9 defaults; every other
			// type returns false without reading data.
			if(type!=Field.FieldType.textBox1line && type!=Field.FieldType.dropdownlist) {
				return false;
			}
			return CNIcomponent.getBoolFromXML(data, "b");
		}
		/// <summary>
		/// Reads key "c" from data without checking the field type, unlike hasDefaultsF9.
		/// </summary>
		public MedComp.defaultF9sLinking getDefaultF9Type() {
			return (MedComp.defaultF9sLinking)CNIcomponent.getIntFromXML(data, "c");
		}

		public static SelectableItem[] getSelectableItemsFromField(Field[] fs ) {
			SelectableItem[] b = new SelectableItem[fs.Length];
			// The key is the fid as a string and the label is "fid. text", plus " - desc" when
			// desc is non-empty, as in "73. Chart Tabs - Eye".
			for (int i = 0; i < fs.Length; i++)
				b[i] =  new SelectableItem(fs[i].fid+"",fs[i].fid+". "+fs[i].text+(string.IsNullOrEmpty(fs[i].desc)?"":" - "+fs[i].desc) );
			return b;
		}

		/// <summary>
		/// Same type gate as hasDefaultsF9, but reads key "d" from data; getTextFieldType reads key
		/// "e".
		/// </summary>
		public bool hasTextFieldType() {
			if(type!=Field.FieldType.textBox1line && type!=Field.FieldType.dropdownlist) {
				return false;
			}
			return CNIcomponent.getBoolFromXML(data, "d");
		}
		public MedComp.textFieldType getTextFieldType() {
			return (MedComp.textFieldType)CNIcomponent.getIntFromXML(data, "e");
		}

		public bool getNameAndDescription(out string name)
		{    return getNameAndDescription(out name, false);     }
		/// <summary>
		/// Joins the non-empty parts fid (when requested), text and desc with " | "; with fidInName
		/// true, empty text and desc "Eye" the name is "73 | Eye".
		/// </summary>
		public bool getNameAndDescription(out string name, bool fidInName) 
		{
			bool success;
			name = null;
			StringBuilder sb = new StringBuilder();
			bool needsDivider = false;
			if (fidInName)
			{
				sb.Append(fid);
				needsDivider = true;
			}
			if (!String.IsNullOrEmpty(this.text))
			{
				if(needsDivider)
				{    sb.Append(" | ");    needsDivider = false;    }
				sb.Append(text);
				needsDivider = true;
			}
			if(!String.IsNullOrEmpty(this.desc)) 
			{
				if (needsDivider)
				{    sb.Append(" | ");    needsDivider = false;    }
				sb.Append(desc);
			}
			// Without any part the name is set to an empty string, not null, and false is
			// returned. With fidInName true the fid is always present, so this branch is not
			// reached.
			if (sb.Length < 1)
			{
				name = "";
				success = false;
			}
			else
			{
				name = sb.ToString();
				success = true;
			}

			return success;
		}


		public static List<string> convertToStringList(Field[] fieldArr) 
		{	//Returns null if fields is null/empty
			if (fieldArr == null)
				return null;
			if (fieldArr.Length < 1)
				return null;
			List<string> list = new List<string>();
			foreach (Field f in fieldArr)
			{
				string name;
				// Fields with neither text nor desc are skipped, so the list may be shorter than
				// the array or empty.
				bool valid = f.getNameAndDescription(out name);
				if (valid)
					list.Add(name);
			}
			return list;
		}

		public static DataTable convertToDT(Field[] fieldArr) 
		{	return convertToDT(fieldArr, false);	  }
		public static DataTable convertToDT(Field[] fieldArr, bool fidInName) 
		{	//Returns null if fields is null/empty
			if (fieldArr == null)
				return null;
			if (fieldArr.Length < 1)
				return null;
			DataTable dt = new DataTable("Fields");

			DataColumn dc_fieldId = new DataColumn("FieldID");
			dc_fieldId.DataType = typeof(string);
			DataColumn dc_fieldObj = new DataColumn("FieldObj");
			dc_fieldObj.DataType = typeof(Field);
			DataColumn dc_fieldName = new DataColumn("FieldName");
			dc_fieldName.DataType = typeof(string);

			dt.Columns.Add(dc_fieldId);
			dt.Columns.Add(dc_fieldObj);
			dt.Columns.Add(dc_fieldName);

			DataColumn[] dcArr = { dc_fieldId };
			// FieldID is the primary key, so a second field with the same fid makes Rows.Add throw
			// a ConstraintException.
			dt.PrimaryKey = dcArr;

			foreach (Field f in fieldArr)
			{
				DataRow dr = dt.NewRow();
				dr["FieldID"] = f.fid.ToString();
				dr["FieldObj"] = f;
				string fname;
				bool valid = f.getNameAndDescription(out fname, fidInName);
				dr["FieldName"] = fname;
				// Rows are added only for fields that produced a name; the full Field object is
				// kept in FieldObj for callers to retrieve.
				if (valid)
					dt.Rows.Add(dr);
			}
			return dt;
		}

		public delegate string gridExportTextDelegate(string serializableDate, string table);
	}
}
