/*
 * Builds the CCD_SDTC objects a clinical document is assembled from: narrative tables,
 * identifiers, literals, coded values, status codes, timestamps and time intervals, plus readable
 * text for codes and person names. Where input is empty, many builders set a nullFlavor (usually
 * NI) on the element instead of leaving the value out, while a few return null outright. Dates
 * become strings through formatTime or the interval builders, which strip colons and can swap the
 * offset sign; unFormatTime2 reverses this when reading them back. Instance overloads take the
 * format, sign-swap and debug settings from the wrapper object and pass them to static versions
 * that do the work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PrineVex;
using normeto.opti.topconrdx;
using normeto.opti.utilities;

namespace normeto.libs {
	/// <summary>
	/// This class is used to simplify the object model of the XSD_CCD
	/// classes and provide access to the object that need to be populated
	/// without consuming the control of the XSD_CCD classes' structure.
	/// </summary>
	public partial class ccdWrapper : Wrapper
	{
		
		#region Utility Functions
		
		
		#region HTML/CSS/XSLT construction
		
		/// <summary>
		/// Wraps a header and body rows into a new narrative text holding one table with a single
		/// tbody. With no rows, one placeholder row is made from an array of null strings sized to
		/// the header's first row, so the header must have at least one row in that case.
		/// </summary>
		private static CCD_SDTC.StrucDocText createHtmlWithTable(CCD_SDTC.StrucDocThead header, List<CCD_SDTC.StrucDocTr> rows) {
			
			CCD_SDTC.StrucDocTable table = new CCD_SDTC.StrucDocTable();
			table.thead = header;
			
			table.tbody = new CCD_SDTC.StrucDocTbody[1]{new CCD_SDTC.StrucDocTbody()};
			if(rows.Count > 0) {
				table.tbody[0].tr = rows.ToArray();
			} else {
				// The placeholder gets one cell per item in the header's first row, e.g. a
				// three-column header yields three empty cells.
				string[] values = new string[header.tr[0].Items.Length];
				table.tbody[0].tr = new CCD_SDTC.StrucDocTr[1]{createHTMLTableRow(values, null)};
			}
			
			CCD_SDTC.StrucDocText text = new CCD_SDTC.StrucDocText();
			text.Items = new object[1]{table};
			
			return text;
			
		}
		
		
		/// <summary>
		/// Same table construction as createHtmlWithTable, but the table is appended after the
		/// items the given text already holds. A null text is ignored.
		/// </summary>
		private static void addHtmlTableToText(CCD_SDTC.StrucDocText text, CCD_SDTC.StrucDocThead header, List<CCD_SDTC.StrucDocTr> rows) {
			
			if (text == null) return;
			
			CCD_SDTC.StrucDocTable table = new CCD_SDTC.StrucDocTable();
			table.thead = header;
			
			table.tbody = new CCD_SDTC.StrucDocTbody[1]{new CCD_SDTC.StrucDocTbody()};
			if(rows.Count > 0) {
				table.tbody[0].tr = rows.ToArray();
			} else {
				string[] values = new string[header.tr[0].Items.Length];
				table.tbody[0].tr = new CCD_SDTC.StrucDocTr[1]{createHTMLTableRow(values, null)};
			}
			
			// The existing items are copied into a list so the table can be appended, then written
			// back as a new array.
			List<object> newBody = NORMETOArray.ToList(text.Items, true);
			newBody.Add(table);
			
			text.Items = newBody.ToArray();
			
		}
		
		
		#endregion
		
		#region Utility
		
		/// <summary>
		/// True when any template id's root equals root, compared ordinally and case-sensitively.
		/// Returns false for an empty root or a null or empty array.
		/// </summary>
		private static bool hasRoot(string root, CCD_SDTC.II[] templateIDs) {
			
			if(string.IsNullOrEmpty(root)) return false;
			if(templateIDs == null || templateIDs.Length < 1) return false;
			
			foreach(CCD_SDTC.II ii in templateIDs) {
				if(root.Equals(ii.root)) return true;
			}
			
			return false;
			
		}
		
		
		
		#endregion
		#region Display
		
		/// <summary>
		/// Shows the code in brackets only when the CD carries one; a null CD gives an empty
		/// string.
		/// </summary>
		private static string displayText(CCD_SDTC.CD code) {
			if(code==null) return string.Empty;
			return displayText(code, !string.IsNullOrEmpty(code.code));
		}
		
		private static string displayText(CCD_SDTC.CD code, bool showcode) {
			bool showsystem = true;
			return displayText(code, showcode, showsystem);
		}
		
		/// <summary>
		/// Produces "displayName [code (system)]", or just the display name when showcode is false
		/// or the code is empty. For example displayName "Foo" and code "123" with an unknown
		/// system named "X" give "Foo [123 (X)]".
		/// </summary>
		private static string displayText(CCD_SDTC.CD code, bool showcode, bool showsystem) {
			
			StringBuilder text = new StringBuilder();
			text.Append(code.displayName);
			if(showcode && !string.IsNullOrEmpty(code.code)){
				text.Append(" [");
				text.Append(displayCode(code, showsystem));
				text.Append("]");
			}
			
			return text.ToString();
		}
		
		/// <summary>
		/// Appends the code, then a system label in parentheses. The label is the Text of the first
		/// entry in SelectableItem.codeSystems whose Code matches either codeSystem or
		/// codeSystemName. Without a match it falls back to codeSystemName, then codeSystem, and
		/// otherwise adds nothing.
		/// </summary>
		private static string displayCode(CCD_SDTC.CD code, bool showsystem) {
			
			StringBuilder text = new StringBuilder();
			text.Append(code.code);
			
			if(showsystem) {
				
				SelectableItem system = null;
				if (!string.IsNullOrEmpty(code.codeSystem) || !string.IsNullOrEmpty(code.codeSystemName)) {
					foreach(SelectableItem item in SelectableItem.codeSystems) {
						if((!string.IsNullOrEmpty(code.codeSystem) && string.Equals(code.codeSystem, item.Code) ||
						    !string.IsNullOrEmpty(code.codeSystemName) && string.Equals(code.codeSystemName, item.Code))) {
							system = item;
							break;
						}
					}
				}
				if(system != null)
					text.Append(" (").Append(system.Text).Append(")");
				else {
					if(!string.IsNullOrEmpty(code.codeSystemName))
						text.Append(" (").Append(code.codeSystemName).Append(")");
					else if(!string.IsNullOrEmpty(code.codeSystem))
						text.Append(" (").Append(code.codeSystem).Append(")");
				}
			}
			
			return text.ToString();
		}
		
		/// <summary>
		/// Maps code to Code, displayName to Text and codeSystem to CodingSystem.
		/// </summary>
		private static SelectableItem extractCode(CCD_SDTC.CD code) {
			return new SelectableItem(code.code, code.displayName, code.codeSystem);
		}
		
		
		/// <summary>
		/// Renders each name with displayText and joins the results with ", ".
		/// </summary>
		private static string displayText(CCD_SDTC.EN[] names) {
			List<string> list = new List<string>();
			foreach(CCD_SDTC.PN name in names) list.Add(displayText(name));
			return string.Join(", ", list.ToArray());
		}
		
		/// <summary>
		/// Builds "prefix given family suffix" from the name parts. A part of a type seen more than
		/// once keeps only the last one. Prefix, given and family get a trailing space from
		/// addIdention, so with no delimiter part the values "A", "B", "C", "D" give "A B C D".
		/// Without parts, the plain Text is concatenated; with neither, the result is empty.
		/// </summary>
		private static string displayText(CCD_SDTC.EN name) {
			if(name.Items != null) {
				string delimeter = string.Empty;
				string family = string.Empty;
				string given = string.Empty;
				string prefix = string.Empty;
				string suffix = string.Empty;
				foreach(CCD_SDTC.ENXP item in name.Items) {
					if(item is CCD_SDTC.endelimiter) delimeter = string.Join(string.Empty, item.Text);
					if(item is CCD_SDTC.enfamily) family = addIdention(string.Join(string.Empty, item.Text));
					if(item is CCD_SDTC.engiven) given = addIdention(string.Join(string.Empty, item.Text));
					if(item is CCD_SDTC.enprefix) prefix = addIdention(string.Join(string.Empty, item.Text));
					if(item is CCD_SDTC.ensuffix) suffix = string.Join(string.Empty, item.Text);
				}
				return string.Join(delimeter, new string[]{prefix, given, family, suffix});
			} 
			else if(name.Text != null && name.Text.Length > 0)
			{
				return string.Join(string.Empty, name.Text);
			}
			
			return string.Empty;
		}
		
		
		/// <summary>
		/// Appends one space to non-empty text; null and empty text come back unchanged.
		/// </summary>
		public static string addIdention(string txt) {
			return !string.IsNullOrEmpty(txt) ? txt+" " : txt;
		}
		
		
		#endregion
		#region Initialization procedures
		
		
		 #region Identifiers
		/// <summary>
		/// Maps CodingSystem to root, Text to assigningAuthorityName and Code to extension. The
		/// extension is assigned directly, so the empty check of the full overload is bypassed.
		/// </summary>
		public static CCD_SDTC.II createIdentifier(SelectableItem id) {
			CCD_SDTC.II item = createIdentifier(id.CodingSystem, id.Text);
			item.extension = id.Code;
			return item;
		}
		public static CCD_SDTC.II createIdentifier(string root) {
			return createIdentifier(root, null);
		}
		public static CCD_SDTC.II createIdentifier(string root, string name) {
			return createIdentifier(root, name, null);
		}
		
		public static CCD_SDTC.II createIdentifier(string root, string name = null, string extension = null) {
			return createIdentifier(root, name, extension, false);
		}
		/// <summary>
		/// An empty root becomes an NI nullFlavor instead of a root. Name and extension are only
		/// set when non-empty. With removeSymbolsFromExtension, the extension is first passed
		/// through NORMETOString.getAlphaNumericStr.
		/// </summary>
		public static CCD_SDTC.II createIdentifier(string root, string name, string extension, bool removeSymbolsFromExtension) {
			//Root usually is an oid string
			CCD_SDTC.II id = new CCD_SDTC.II();
			if(string.IsNullOrEmpty(root))
				id.nullFlavor = "NI";
			else
				id.root = root;
			if(!string.IsNullOrEmpty(name))
				id.assigningAuthorityName = name;
			if(!string.IsNullOrEmpty(extension)){
				string extensionToSet = extension;
				if(removeSymbolsFromExtension)
					extensionToSet = NORMETOString.getAlphaNumericStr(extension, false, false);
				id.extension = extensionToSet;
			}
			return id;
		}
		
		/// <summary>
		/// Uses a fresh GUID as the root, with no extension.
		/// </summary>
		public static CCD_SDTC.II createUniqueId() {
			CCD_SDTC.II id = new CCD_SDTC.II();
			id.root = System.Guid.NewGuid().ToString();
			return id;
		}
		
		public static CCD_SDTC.II createUniqueId3(string root) {
			return createUniqueId3(root, false);
		}
		
		/// <summary>
		/// Keeps the given root and puts a fresh GUID in the extension; removing the dashes turns
		/// the 36-character GUID text into 32 characters.
		/// </summary>
		public static CCD_SDTC.II createUniqueId3(string root, bool removeGuidDashes) {
			CCD_SDTC.II id = new CCD_SDTC.II();
			id.root = root;
			string guid = System.Guid.NewGuid().ToString();
			if(removeGuidDashes) guid = guid.Replace("-", string.Empty);
			id.extension = guid;
			return id;
		}
		
		
		//Required root for custom type_id
		//http://hl7-stds.org/svn/ccda/trunk/Schema/POCD_MT000040.xsd - version attribute in item
		//http://hl7-stds.org/svn/ccda/trunk/InSpecT/sch/CDA.sch - uses templateID as part of the cda requirements; in the same file, shows an example of all Content Requirements via CMET identifiers with either fragment or extension
		//http://wiki.hl7.org/index.php?title=Project_105_CCDA
		public static CCD_SDTC.POCD_MT000040InfrastructureRoottypeId createRootTypeId() {
			return createTypeId("2.16.840.1.113883.1.3", "POCD_HD000040");
		}
		
		/// <summary>
		/// The root is assigned even when empty, in which case NI is added alongside it; the
		/// extension is always copied, null included.
		/// </summary>
		public static CCD_SDTC.POCD_MT000040InfrastructureRoottypeId createTypeId(string root, string extension) {
			CCD_SDTC.POCD_MT000040InfrastructureRoottypeId id = new CCD_SDTC.POCD_MT000040InfrastructureRoottypeId();
			id.root = root;
			if(string.IsNullOrEmpty(root))
				id.nullFlavor = "NI";
			id.extension = extension;
			return id;
		}
		
		
		 #endregion
		 #region Literals
		
		
		/// <summary>
		/// The text is stored even when empty, and in that case the NI nullFlavor is set as well.
		/// </summary>
		public static CCD_SDTC.ST createString(string text) {
			CCD_SDTC.ST literal = new CCD_SDTC.ST();
			literal.Text = new string[1]{text};
			if(string.IsNullOrEmpty(text)) literal.nullFlavor = "NI";
			return literal;
		}
		                                   
		/// <summary>
		/// Stores the text as displayName and flags an empty one with NI.
		/// </summary>
		public static CCD_SDTC.SC createStringC(string text) {
			CCD_SDTC.SC literal = new CCD_SDTC.SC();
			literal.displayName = text;
			if(string.IsNullOrEmpty(text)) literal.nullFlavor = "NI";
			return literal;
		}
		
		
		/// <summary>
		/// An empty value returns at once with only NI set, so any unit is dropped; otherwise the
		/// unit is added only when non-empty.
		/// </summary>
		public static CCD_SDTC.PQ createPQ(string value, string unit) {
			CCD_SDTC.PQ pq = new CCD_SDTC.PQ();
			if(!string.IsNullOrEmpty(value)) pq.value = value; else { pq.nullFlavor = "NI"; return pq; }
			if(!string.IsNullOrEmpty(unit)) pq.unit = unit;
			return pq;
		}
		
		/// <summary>
		/// Same rules as createPQ for the IVXB_PQ type.
		/// </summary>
		public static CCD_SDTC.IVXB_PQ createIVXB_PQ(string value, string unit) {
			CCD_SDTC.IVXB_PQ pq = new CCD_SDTC.IVXB_PQ();
			if(!string.IsNullOrEmpty(value)) pq.value = value; else { pq.nullFlavor = "NI"; return pq; }
			if(!string.IsNullOrEmpty(unit)) pq.unit = unit;
			return pq;
		}
		
		 #endregion
		 #region Codes

		//CD and CE are the same type format - ccda srd 2.0; they are two options of many regarding how to CODE data/information elements
		
		public static CCD_SDTC.CD createCode(string code, string codeSystem = null, string codeSystemName = null, string displayName = null) {
			return createCode(code, codeSystem, codeSystemName, displayName, null, null);
		}
		
		/// <summary>
		/// The code system passes through getCodingSystem before setCodeValues fills the fields, so
		/// an empty code yields the given nullflavor or NI.
		/// </summary>
		public static CCD_SDTC.CD createCode(string code, string codeSystem, string systemName, string display, string valueSet, string nullflavor) {
			CCD_SDTC.CD element = new CCD_SDTC.CD();
			setCodeValues(element, code, getCodingSystem(codeSystem), systemName, display, valueSet, nullflavor);
			return element;
		}
		
		public static CCD_SDTC.CD createCode(SelectableItem item) {
			// A null item returns null; the code system name is looked up from
			// SelectableItem.codeSystems by the item's CodingSystem.
			return item != null ? createCode(item.Code, item.CodingSystem, SelectableItem.ToString(SelectableItem.codeSystems, item.CodingSystem), item.Text) : null;
		}
		
		
		public static CCD_SDTC.CE createCodeE(SelectableItem item) {
			// Newlines are removed from the item's Text in place, so the caller's item changes
			// too.
			if(item != null && item.Text != null && item.Text.Contains("\n"))			
				item.Text=item.Text.Replace("\n","");
			return createCodeE(item, null);
		}
		
		public static CCD_SDTC.CE createCodeE(SelectableItem item, string valueSet) {
			// A null item still yields a CE, which setCodeValues marks with NI because the code is
			// empty.
			return item!= null ? createCodeE(item.Code, item.CodingSystem, SelectableItem.ToString(SelectableItem.codeSystems, item.CodingSystem), item.Text, valueSet) : createCodeE(null, null, null, null, valueSet);
		}
		
		public static CCD_SDTC.CE createCodeE(string code, string codeSystem, string codeSystemName, string displayName) {
			return createCodeE(code, codeSystem, codeSystemName, displayName, null);
		}
		
		public static CCD_SDTC.CE createCodeE(string code, string codeSystem, string systemName, string display, string valueSet) {
			CCD_SDTC.CE ce = new CCD_SDTC.CE();
			setCodeValues(ce, code, getCodingSystem(codeSystem), systemName, display, valueSet, null);
			return ce;
		}
		
		public static CCD_SDTC.CV createCodeV(string code, string codeSystem, string systemName, string display) {
			CCD_SDTC.CV cv = new CCD_SDTC.CV();
			// Unlike createCode and createCodeE, the code system is stored as given, without
			// getCodingSystem.
			setCodeValues(cv, code, codeSystem, systemName, display, null, null);
			return cv;
		}
		

		public static CCD_SDTC.CR createCodeR(CCD_SDTC.CV name, CCD_SDTC.CD value) {
			CCD_SDTC.CR cr = new CCD_SDTC.CR();
			cr.name = name;
			cr.value = value;
			return cr;
		}
		
		public static CCD_SDTC.CS createCodeS(string code) {
			CCD_SDTC.CS s = new CCD_SDTC.CS();
			setCodeValues(s, code, null, null, null, null, null);
			return s;
		}
		
		/// <summary>
		/// A null item gives a CS carrying only the NI nullFlavor.
		/// </summary>
		public static CCD_SDTC.CS createCodeS(SelectableItem item) {
			CCD_SDTC.CS s = new CCD_SDTC.CS();
			if(item != null) setCodeValues(s, item.Code, item.CodingSystem, null, item.Text, null, null);
			else setCodeValues(s, null, null, null, null, null, null);
			return s;
		}
		
		public static CCD_SDTC.CD createCodeD(Code code) {
			// Returns null when there is neither a code nor a nullFlavor, so callers can leave the
			// element out.
			if(code == null || (string.IsNullOrEmpty(code.CodeStr) && string.IsNullOrEmpty(code.nullFlavor)))
				return null;
			
			CCD_SDTC.CD codeObj = new CCD_SDTC.CD();
			codeObj.code = code.CodeStr.convertWhereEmptyIsNull();
			codeObj.displayName = code.Description.convertWhereEmptyIsNull();
			// System and system name come from the Code's getter methods, not from its fields as
			// in createCodeE(Code).
			codeObj.codeSystem = code.getCodeSystem();
			codeObj.codeSystemName = code.getCodeSystemName();
			codeObj.codeSystemVersion = code.CodeSystemVersion.convertWhereEmptyIsNull();
			codeObj.valueSet = code.ValueSet.convertWhereEmptyIsNull();
			codeObj.valueSetVersion = code.valueSetVersion.convertWhereEmptyIsNull();
			codeObj.nullFlavor = code.nullFlavor;
			return codeObj;
		}
		
		
		public static CCD_SDTC.CD createCodeD(SelectableItem code) {
			if(code == null || (string.IsNullOrEmpty(code.Code) && string.IsNullOrEmpty(code.Nullflavor))) return null;
			
			CCD_SDTC.CD codeObj = new CCD_SDTC.CD();
			codeObj.code = code.Code.convertWhereEmptyIsNull();
			codeObj.displayName = code.Text.convertWhereEmptyIsNull();
			codeObj.codeSystem = code.CodingSystem;
			// The item has only one system field, so it is copied into both codeSystem and
			// codeSystemName; the versions stay null.
			codeObj.codeSystemName = code.CodingSystem;
			codeObj.codeSystemVersion = null;
			codeObj.valueSet = code.ValueSet.convertWhereEmptyIsNull();
			codeObj.valueSetVersion = null;
			codeObj.nullFlavor = code.Nullflavor;
			return codeObj;
		}
		
		
		
		/// <summary>
		/// Unlike createCodeD, this returns an element even when code and nullFlavor are both
		/// empty.
		/// </summary>
		public static CCD_SDTC.CE createCodeE(Code code) {
			if(code == null)
				return null;
			
			CCD_SDTC.CE codeObj = new CCD_SDTC.CE();
			codeObj.code = code.CodeStr.convertWhereEmptyIsNull();
			codeObj.displayName = code.Description.convertWhereEmptyIsNull();
			codeObj.codeSystem = code.CodeSystem.convertWhereEmptyIsNull();
			codeObj.codeSystemName = code.codeSystemName.convertWhereEmptyIsNull();
			codeObj.codeSystemVersion = code.CodeSystemVersion.convertWhereEmptyIsNull();
			codeObj.valueSet = code.ValueSet.convertWhereEmptyIsNull();
			codeObj.valueSetVersion = code.valueSetVersion.convertWhereEmptyIsNull();
			codeObj.nullFlavor = code.nullFlavor;
			return codeObj;
		}
		
		 #endregion
		 #region Status
		/// <summary>
		/// Create a status code element.
		/// </summary>
		/// <param name="e">entryStatus</param>
		/// <returns>CCD_SDTC.CS</returns>
		public static CCD_SDTC.CS createStatusCode(entryStatus e) {
			// Uses the lowercased enum name, so Completed becomes "completed" and Active becomes
			// "active".
			return createCodeS(Enum.GetName(typeof(entryStatus), e).ToLower());
		}
		
		/// <summary>
		/// Returns an Active status code.
		/// </summary>
		public static CCD_SDTC.CS createStatusCode(CCD_SDTC.SXCM_TS[] times) {
			entryStatus status = entryStatus.Active;
			return createStatusCode(status);
		}
		
		/// <summary>
		/// A null interval counts as completed; otherwise any element named high marks it
		/// completed, and an interval with only a low is active.
		/// </summary>
		public static CCD_SDTC.CS createStatusCode(CCD_SDTC.IVL_TS time) {
			
			entryStatus status;
			bool complete = false;
			
			if(time == null) return createStatusCode(entryStatus.Completed);
			
			foreach(CCD_SDTC.ItemsChoiceType2 item in time.ItemsElementName) if(item.ToString().Equals("high")) complete = true;
			if(complete) {
				status = entryStatus.Completed;
			} else {
				status = entryStatus.Active;
			}
			
			return createStatusCode(status);
			
		}
		
		 #endregion
		 #region Realm
		
		//http://hl7-stds.org/svn/ccda/trunk/InSpecT/sch/CDA.sch
		public static CCD_SDTC.CS usRealmCode() {
			return createCodeS("US");
		}
		
		
		 #endregion
		 #region Language
		
		
		//http://www.cdapro.com/
		
		public static CCD_SDTC.CS englishLanguage() {
			return createCodeS("en-US");
		}
		
		public static CCD_SDTC.CS englishLanguage_sdtc() {
			return createCodeS("en");
		}
		
		
		 #endregion
		 #region Confidentiality
		
		//http://www.cdapro.com/know/31049
		//3.2.2 Confidentiality Level - HL7 ConfidentialityCode value set
		public static CCD_SDTC.CE confidentialityCode() {
			// Empty system name and display are passed, so setCodeValues leaves both unset.
			return createCodeE("N","2.16.840.1.113883.5.25", string.Empty, string.Empty);
		}
		
		
		 #endregion
		
		
		public static readonly string ni = "NI";
		
		/// <summary>
		/// Returns a CD carrying only the NA nullFlavor.
		/// </summary>
		public static CCD_SDTC.CD notApplicable() {
			CCD_SDTC.CD item = new CCD_SDTC.CD();
			item.nullFlavor = "NA";
			return item;
		}
		
		/// <summary>
		/// An empty code sets the given nullflavor, or NI when none is given; a non-empty code is
		/// stored. The other fields are only set when non-empty, so values already on the element
		/// are kept.
		/// </summary>
		private static void setCodeValues(CCD_SDTC.CD c, string code, string codeSystem, string systemName, string display, string valueSet, string nullflavor) {
			if(string.IsNullOrEmpty(code)) {
				if (string.IsNullOrEmpty(nullflavor))
					c.nullFlavor = "NI";
				else
					c.nullFlavor = nullflavor;
			} else if (string.IsNullOrEmpty(code)) {
				c.code = null;
			} else {
				c.code = code;
			}
			if(!string.IsNullOrEmpty(codeSystem)) c.codeSystem = codeSystem;
			if(!string.IsNullOrEmpty(systemName)) c.codeSystemName = systemName;
			if(!string.IsNullOrEmpty(display)) c.displayName = display;
			if(!string.IsNullOrEmpty(valueSet)) c.valueSet = valueSet;
		}
		
		public static string formatTime(DateTime? dt) {
			return formatTime(dt, null, false);
		}
		/// <summary>
		/// A null date gives an empty string, which the timestamp builders turn into NI. Colons are
		/// removed, so an offset "+05:00" becomes "+0500"; reverseOffset then swaps every '+' for
		/// '-', or, when there is no '+', every '-' for '+', giving "-0500".
		/// </summary>
		public static string formatTime(DateTime? dt, string format, bool reverseOffset) {
			if(!dt.HasValue) return string.Empty;
			string str = null;
			if(string.IsNullOrEmpty(format)) format = "yyyyMMddHHmmss.ffffzzzz";
			str = dt.Value.ToString(format);
			str = str.Replace(":", string.Empty);
			if(reverseOffset && !string.IsNullOrEmpty(str)) {
				if(str.Contains("+")) str = str.Replace("+", "-");
				else if(str.Contains("-")) str = str.Replace("-", "+");
			}
			return str;
		}
		
		/// <summary>
		/// Reads a value back using this wrapper's sign-swap setting.
		/// </summary>
		public DateTime unFormatTime(string date) {
			return unFormatTime2(date, this.DateFormatReverseOffset);
		}
		
		/// <summary>
		/// Returns default(DateTime) for empty or unparseable text. The first attempt takes the
		/// text as is against the listed formats.
		/// </summary>
		public static DateTime unFormatTime2(string date, bool reverseOffset) {
			
			if(string.IsNullOrEmpty(date)) return new DateTime();
			
			DateTime dt;
			string[] formats = new string[]{"yyyyMMdd", "yyyyMMddHHmmss", "yyyyMMddHHmmss.ffffzzzz", "yyyyMMddHHmmsszzzz", "yyyyMMddHHmmzzzz"};
			if(DateTime.TryParseExact(date, formats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
				return dt;
			
			// The retry puts a colon before the last two characters, turning "-0500" into
			// "-05:00", and undoes a sign swap when reverseOffset is set.
			string newDate = date.Insert(date.Length-2, ":");
			if(reverseOffset) {
				if(newDate.Contains("-")) newDate = newDate.Replace("-", "+");
				else if(newDate.Contains("+")) newDate = newDate.Replace("+", "-");
			}
			date = newDate;
			if(DateTime.TryParseExact(date, formats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
				return dt;
			
			return new DateTime();
		}
		
		//http://www.hl7.org/implement/standards/product_brief.cfm?product_id=292
		//“If no time zone is valued, the time zone offset
		//defaults to the context time zone as defined in HL7 Version 3 Data
		//Types Specification, Volume 1”
		public CCD_SDTC.TS createTimestamp(DateTime? time) {
			// Uses the wrapper's long date format and sign-swap setting.
			return createTimestamp(time, this.BodyEffectiveTimeLongDateFormat, this.DateFormatReverseOffset);
		}
		
		/// <summary>
		/// Uses the default format of formatTime with no sign swap.
		/// </summary>
		public static CCD_SDTC.TS createTimestamp2(DateTime? time) {
			return createTimestamp(time, null, false);
		}
		
		public static CCD_SDTC.TS createTimestamp(DateTime? time, string format, bool reverseOffset = false) {
			return createTimestamp(formatTime(time, format, reverseOffset));
		}
		
		/// <summary>
		/// An empty string gives NI, otherwise the string is stored as the value.
		/// </summary>
		public static CCD_SDTC.TS createTimestamp(string time) {
			CCD_SDTC.TS ts = new CCD_SDTC.TS();
			if(string.IsNullOrEmpty(time)) ts.nullFlavor = "NI";
			else ts.value = time;
			return ts;
		}
		
		/// <summary>
		/// Same rules as createTimestamp(string), for the interval boundary type.
		/// </summary>
		public static CCD_SDTC.IVXB_TS createTimeRange(string time) {
			CCD_SDTC.IVXB_TS ts = new CCD_SDTC.IVXB_TS();
			if(string.IsNullOrEmpty(time)) ts.nullFlavor = "NI";
			else ts.value = time;
			return ts;
		}
		
		/// <summary>
		/// The same boundary object is placed as both low and high, so the interval covers a single
		/// point; a null date makes both NI.
		/// </summary>
		public static CCD_SDTC.IVL_TS convertDateTime(DateTime? date) {
			CCD_SDTC.IVL_TS dt = new CCD_SDTC.IVL_TS();
			CCD_SDTC.IVXB_TS range = createTimeRange(formatTime(date));
			dt.Items = new CCD_SDTC.QTY[]{range, range};
			dt.ItemsElementName = new CCD_SDTC.ItemsChoiceType2[]{CCD_SDTC.ItemsChoiceType2.low, CCD_SDTC.ItemsChoiceType2.high};
			return dt;
		}
		
		
		public static CCD_SDTC.IVL_TS createTimeIntervalWithDateTime(DateTime? low, DateTime? high) {
			CCD_SDTC.IVL_TS time = createTimeIntervalWithString(formatTime(low), formatTime(high));
			return time;
		}
		
		
		/// <summary>
		/// Adds low, then high, each only when its string is non-empty, keeping element names and
		/// items paired index by index.
		/// </summary>
		public static CCD_SDTC.IVL_TS createTimeIntervalWithString(string low, string high) {
			CCD_SDTC.IVL_TS time = new CCD_SDTC.IVL_TS();
			List<CCD_SDTC.ItemsChoiceType2> lstItemsChoiceType2 = new List<CCD_SDTC.ItemsChoiceType2>();
			List<CCD_SDTC.QTY> lstQty = new List<CCD_SDTC.QTY>();
			if(!string.IsNullOrEmpty(low)) {
				lstItemsChoiceType2.Add(CCD_SDTC.ItemsChoiceType2.low);
				lstQty.Add(createTimeRange(low));
			}
			if(!string.IsNullOrEmpty(high)) {
				lstItemsChoiceType2.Add(CCD_SDTC.ItemsChoiceType2.high);
				lstQty.Add(createTimeRange(high));
			}
			
			
			// Only when the NotNullOrEmpty checks pass are the lists copied in; otherwise the
			// whole interval gets NI.
			if(lstItemsChoiceType2.NotNullOrEmpty() && lstQty.NotNullOrEmpty())
			{
				time.ItemsElementName = lstItemsChoiceType2.ToArray();
				time.Items = lstQty.ToArray();
			} else
				time.nullFlavor = "NI";
			return time;
		}
		
		
		/// <summary>
		/// Passes a null format, so the wrapper's long date format is used.
		/// </summary>
		public CCD_SDTC.IVL_TS createTimeIntervalWithLow(DateTime? startDate, bool allowNullFlavor = true, int nullFlavorLevel = 1) {
			return createTimeIntervalWithLow(startDate, allowNullFlavor, nullFlavorLevel, null);
		}
		/// <summary>
		/// Without a date, a false allowNullFlavor returns null and level 0 returns an interval
		/// whose only content is NI. Otherwise one low element is emitted; with no date, level 1
		/// marks it NI and any other level leaves it empty.
		/// </summary>
		public CCD_SDTC.IVL_TS createTimeIntervalWithLow(DateTime? startDate, bool allowNullFlavor, int nullFlavorLevel, string format) {
			if(!startDate.HasValue && !allowNullFlavor) return null;
			if(string.IsNullOrEmpty(format))format = this.BodyEffectiveTimeLongDateFormat;
			CCD_SDTC.IVL_TS time = new CCD_SDTC.IVL_TS();
			
			if(!startDate.HasValue && allowNullFlavor && nullFlavorLevel == 0) { //nullflavors is greater than 0, must have a low
				time.nullFlavor = "NI";
				return time;
			}
			
			List<CCD_SDTC.ItemsChoiceType2> lstItemsChoiceType2 = null;
			List<CCD_SDTC.IVXB_TS> lstIVXB_TS = null;
			
			CCD_SDTC.IVXB_TS item = null;
			// Reaching this point means a date is present or allowNullFlavor is true, so item is
			// never null below.
			if(startDate.HasValue || allowNullFlavor) {
				ValneVo.Add(ref lstItemsChoiceType2, CCD_SDTC.ItemsChoiceType2.low);
				item = new CCD_SDTC.IVXB_TS();
			}
			if(startDate.HasValue) {
				// In debug mode seconds and fractions are dropped, so the time is written with
				// zero seconds.
				if(debug) startDate = new DateTime(startDate.Value.Year, startDate.Value.Month, startDate.Value.Day, startDate.Value.Hour, startDate.Value.Minute, 0);
				item.value = startDate.Value.ToString(format);
				item.value = item.value.Replace(":", string.Empty);
				// The offset sign is swapped here directly, in the same way formatTime does it.
				if(this.DateFormatReverseOffset) {
					if(item.value.Contains("-")) item.value = item.value.Replace("-", "+");
					else if(item.value.Contains("+")) item.value = item.value.Replace("+", "-");
				}
			}
			else if(allowNullFlavor && nullFlavorLevel == 1) item.nullFlavor = "NI";
			ValneVo.Add(ref lstIVXB_TS, item);
			
			time.ItemsElementName = ValneVo.ToArray(lstItemsChoiceType2);
			time.Items = ValneVo.ToArray(lstIVXB_TS);
			
			return time;
		}
		
		
		/// <summary>
		/// Passes a null nullFlavor, so NI is used for missing ends.
		/// </summary>
		public CCD_SDTC.IVL_TS createTimeIntervalWithLowHigh(DateTime? startDate, DateTime? endDate, bool allowNullFlavor, int nullFlavorLevel, bool forceLow, bool forceHigh) {
			string format = this.BodyEffectiveTimeLongDateFormat;
			return createTimeIntervalWithLowHigh2(startDate, endDate, allowNullFlavor, null, nullFlavorLevel, forceLow, forceHigh, format, this.DateFormatReverseOffset, debug);
		}
		
		public CCD_SDTC.IVL_TS createTimeIntervalWithLowHigh(DateTime? startDate, DateTime? endDate, bool allowNullFlavor = true, string nullFlavor = null, int nullFlavorLevel = 1, bool forceLow = true, bool forceHigh = true) {
			string format = this.BodyEffectiveTimeLongDateFormat;
			return createTimeIntervalWithLowHigh2(startDate, endDate, allowNullFlavor, nullFlavor, nullFlavorLevel, forceLow, forceHigh, format, this.DateFormatReverseOffset, debug);
		}
		
		/// <summary>
		/// An empty format falls back to the wrapper's long date format.
		/// </summary>
		public CCD_SDTC.IVL_TS createTimeIntervalWithLowHigh(DateTime? startDate, DateTime? endDate, bool allowNullFlavor, int nullFlavorLevel, bool forceLow, bool forceHigh, string format) {
			if(string.IsNullOrEmpty(format))format = this.BodyEffectiveTimeLongDateFormat;
			return createTimeIntervalWithLowHigh2(startDate, endDate, allowNullFlavor, null, nullFlavorLevel, forceLow, forceHigh, format, this.DateFormatReverseOffset, debug);
		}
		
		/// <summary>
		/// Level 0 with both dates missing returns NI for the whole interval, whatever
		/// allowNullFlavor says. Otherwise low and high are built in turn: an end is emitted when
		/// its date is present, or when allowNullFlavor is true, the level is 1 and that end is
		/// forced, in which case it carries the nullFlavor. For example, a start with no end at
		/// level 1 with forceHigh gives a low value and a high with NI.
		/// </summary>
		public static CCD_SDTC.IVL_TS createTimeIntervalWithLowHigh2(DateTime? startDate, DateTime? endDate, bool allowNullFlavor, string nullFlavor, int nullFlavorLevel, bool forceLow, bool forceHigh, string format, bool reverseOffset, bool debug) {
			
			// An empty format or nullFlavor falls back to the defaults shown.
			if(string.IsNullOrEmpty(format))format = "yyyyMMddHHmmsszzzz";
			if(string.IsNullOrEmpty(nullFlavor))nullFlavor = "NI";
			
			CCD_SDTC.IVL_TS time = new CCD_SDTC.IVL_TS();
			
			if(!startDate.HasValue && !endDate.HasValue && nullFlavorLevel == 0) { //nullflavors is greater than 0, we might display a nullFlavor instead of low/high values
				time.nullFlavor = nullFlavor;
				return time;
			}
			
			List<CCD_SDTC.ItemsChoiceType2> lstItemsChoiceType2 = null;
			List<CCD_SDTC.IVXB_TS> lstIVXB_TS = null;
			
			CCD_SDTC.IVXB_TS item = null;
			// The && binds tighter than ||, so a missing start only adds a low when
			// allowNullFlavor, level 1 and forceLow all hold.
			if(startDate.HasValue || (allowNullFlavor && nullFlavorLevel == 1) && forceLow) {
				ValneVo.Add(ref lstItemsChoiceType2, CCD_SDTC.ItemsChoiceType2.low);
				item = new CCD_SDTC.IVXB_TS();
			}
			if(startDate.HasValue) {
				if(debug) startDate = new DateTime(startDate.Value.Year, startDate.Value.Month, startDate.Value.Day, startDate.Value.Hour, startDate.Value.Minute, 0);
				item.value = startDate.Value.ToString(format);
				item.value = item.value.Replace(":", string.Empty);
				if(reverseOffset) {
					if(item.value.Contains("-")) item.value = item.value.Replace("-", "+");
					else if(item.value.Contains("+")) item.value = item.value.Replace("+", "-");
				}
			}
			else if((allowNullFlavor && nullFlavorLevel == 1) && forceLow) item.nullFlavor = nullFlavor;
			ValneVo.Add(ref lstIVXB_TS, item);
			
			// Reset so the high element is built as a new object and the low already added is not
			// changed.
			item = null;
			
			// Same rule for the high end, using forceHigh.
			if(endDate.HasValue || (allowNullFlavor && nullFlavorLevel == 1)  && forceHigh) {
				ValneVo.Add(ref lstItemsChoiceType2, CCD_SDTC.ItemsChoiceType2.high);
				item = new CCD_SDTC.IVXB_TS();
			}
			if(endDate.HasValue) {
				if(debug) endDate = new DateTime(endDate.Value.Year, endDate.Value.Month, endDate.Value.Day, endDate.Value.Hour, endDate.Value.Minute, 0);
				item.value = endDate.Value.ToString(format);
				item.value = item.value.Replace(":", string.Empty);
				if(reverseOffset) {
					if(item.value.Contains("-")) item.value = item.value.Replace("-", "+");
					else if(item.value.Contains("+")) item.value = item.value.Replace("+", "-");
				}
			}
			else if((allowNullFlavor && nullFlavorLevel == 1) && forceHigh) item.nullFlavor = nullFlavor;
			ValneVo.Add(ref lstIVXB_TS, item);
			
			// Names and items were added in the same order, so they stay paired index by index.
			time.ItemsElementName = ValneVo.ToArray(lstItemsChoiceType2);
			time.Items = ValneVo.ToArray(lstIVXB_TS);
			
			return time;
		}
		
		
		
		
		#endregion
		
		#endregion
		
	}
}
