/*
 * Wraps a code and display text pair for WinForms lists, and converts between controls, lookup
 * arrays, library Code objects, CQM value sets and DataTables. The Text property reads and writes
 * the inherited Data field, so ToString, the text lookups and combo box display all show that same
 * value. Static helpers read and write a control's code by matching its text against a
 * SelectableItem[] kept in the control's Tag, or against combo box items, and fall back to the raw
 * text when nothing matches. getMatching and the list helpers search lists together with the
 * comparer that orders them, such as the facility type list that is built once under a lock. The
 * code and text comparers are created on first use and then shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto_opti_utilities = normeto.opti.utilities ;
using velterix = VelteRix;
using System.Data;
using normeto_libs = normeto.libs;
using cqmvs = normeto.libs.CQM;

namespace normeto.opti.utilities
{
    [Serializable]
    public partial class SelectableItem : SelectableObject, ICloneable
    {
        private static List<SelectableItem> moreGranularRaceCodeSortedList;
        private static List<SelectableItem> moreGranularRaceDescSortedList;
        private static SelectableItem[] moreGranularRaceDescSortedArr;

        public SelectableItem(string code, string text)
            : base(code, text)
        {
        }

        /// <summary>
        /// The Data field stores the text.
        /// </summary>
        public string Text
        {
            get
            {
                // A null Data yields an empty string, so the lookups below can call Equals on Text
                // without a null check.
                if (Data == null)
                    return "";
                return Data.ToString();
            }
            set
            {
                // Reading back goes through Data.ToString, so assigning null makes Text return an
                // empty string rather than null.
                Data = value;
            }
        }

        public SelectableItem(string code, string text, string codingSystem)
            : base(code, text)
        {
            this.CodingSystem = codingSystem;
        }

        public SelectableItem(string code, string text, string codingSystem, string valueSet, string nullflavor)
            : base(code, text)
        {
            this.CodingSystem = codingSystem;
            this.ValueSet = valueSet;
            this.Nullflavor = nullflavor;

        }
        public SelectableItem()
        {
        }

        public SelectableItem(string code, string text, string codingSystem, int val )
            : base(code, text)
        {
            this.CodingSystem = codingSystem;
            this.EnumCat = val;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares Data and every other
        /// reference-type field with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            // Returns Text, never null, so a ComboBox holding these items without a DisplayMember
            // shows the text, not the code.
            return this.Text;
        }

        /// <summary>
        /// The checks run in order: no box gives empty, no selection gives whatever was typed, a
        /// foreign item gives its ToString, and only a SelectableItem gives its Code. For example,
        /// typed text "ABC" with nothing selected returns "ABC".
        /// </summary>
        public static string getCode(ComboBox cb)
        {
            if (cb == null)
                return string.Empty;
		    if (cb.SelectedItem == null)
		        return cb.Text;
		    if (!(cb.SelectedItem is SelectableItem)) {
		        return cb.SelectedItem.ToString();
            }
			return ((SelectableItem) cb.SelectedItem).Code ;
        }

        /// <summary>
        /// A null or empty code leaves the box unchanged. Items are scanned in order, and the first
        /// item that is not a SelectableItem stops the scan and puts the code into the text, so
        /// only items before it can be matched. With no match, the code itself becomes the text.
        /// </summary>
        public static void setCode(ComboBox cb, string code)
        {
            if (String.IsNullOrEmpty(code))
                return;
            foreach (Object o in cb.Items) {
		        if (!(o is SelectableItem)) {
		            cb.Text = code ;
		            return;
		        }
		        SelectableItem si = (SelectableItem) o ;
		        if (code.Equals(si.Code)) {
		            cb.SelectedItem = o ;
		            return;
		        }
            }
	        cb.Text = code ;
        }

        /// <summary>
        /// The Tag serves as the lookup table. When it holds a SelectableItem[], the displayed text
        /// is mapped back to its code, and unmatched text gives an empty string rather than the
        /// text. Without such a Tag, the text itself is returned.
        /// </summary>
        public static string getCode(TextBox box)
        {
            if (box == null || string.IsNullOrEmpty(box.Text))
                return string.Empty;
		    if ( box.Tag == null)
		        return box.Text ;
		    if (!( box.Tag is SelectableItem[] ))
		        return box.Text ;
	        return getCode( (SelectableItem[]) box.Tag, box.Text );
        }

	    /// <summary>
	    /// Inverse of getCode(TextBox): shows the Text of the first Tag item whose Code equals
	    /// code. Unlike getCode, a box without a SelectableItem[] Tag is left untouched. An
	    /// unmatched code is shown as is, which getCode would later map to an empty string.
	    /// </summary>
	    public static void setCode(TextBox box, string code) {
        if (String.IsNullOrEmpty(code))
            return;
	        if (box.Tag == null || !(box.Tag is SelectableItem[]))
	            return ;
	        SelectableItem[] siArr = (SelectableItem[]) box.Tag ;
	        foreach (SelectableItem si in siArr) {
	            if (code.Equals ( si.Code )) {
	                box.Text = si.Text ;
	                return ;
	            }
	        }
	        box.Text = code ;
	    }

        /// <summary>
        /// A box with text but no lookup Tag yields a one-element array holding its whole text.
        /// Otherwise the text is split into pieces, and the pieces plus the Tag items are handed to
        /// the SelectableObject-level getCodeArray overload, which decides what each piece maps to.
        /// </summary>
        public static string[] getCodeArray(TextBox box)
        {
            if (box == null || string.IsNullOrEmpty(box.Text))
                return new string[0];

            if ((box.Tag == null) || !(box.Tag is SelectableItem[]))
            {
                List<string> strList = new List<string>();
                strList.Add(box.Text);
                return strList.ToArray();
            }
            // Splits on both listDelimiter and " | ", and StringSplitOptions.None keeps empty
            // pieces, so adjacent separators produce empty entries in the array.
            string[] strArr = box.Text.Split(new string[] { listDelimiter, " | " }, StringSplitOptions.None);
            SelectableItem[] itemArr = (SelectableItem[])box.Tag;
            // Array covariance makes this a reference conversion of the same array, not a copy, so
            // no element is converted.
            SelectableObject[] convertIn = (SelectableObject[])itemArr;
            SelectableObject[] convertOut = convertIn;
            object[] objArr = strArr;
            return SelectableItem.getCodeArray(convertOut, objArr);  // convert
        }

        /// <summary>
        /// Same flow as getCodeArray(TextBox), but it accepts any Control and passes the pieces to
        /// the getCodeArrayText overload instead.
        /// </summary>
        public static string[] getCodeArrayText(Control box)
        {
            if (box == null || string.IsNullOrEmpty(box.Text))
                return new string[0];
            if ((box.Tag == null) || !(box.Tag is SelectableItem[]))
            {
                List<string> strList = new List<string>();
                strList.Add(box.Text );
                return strList.ToArray();
            }
            string[] strArr = box.Text.Split(new string[] { listDelimiter, " | " }, StringSplitOptions.None);
            SelectableItem[] itemArr = (SelectableItem[])box.Tag;
            SelectableObject[] convertIn = (SelectableObject[])itemArr;
            SelectableObject[] convertOut = convertIn;
            object[] objArr = strArr;
            return getCodeArrayText(convertOut, objArr);  // convert
        }

	    /// <summary>
	    /// Linear search by exact, case-sensitive text. The first match wins, so duplicate texts
	    /// resolve to the earliest item. A null list or no match gives an empty string, never null.
	    /// </summary>
	    public static string getCode(SelectableItem[] list, string text) {
		    if (list != null)
		        foreach (SelectableItem si in list) {
		            if (si.Text.Equals ( text ))
		                return si.Code ;
		        }
		    return string.Empty;
	    }

	    /// <summary>
	    /// Counterpart of getCode: the first item whose Code equals code gives its Text. A null
	    /// list or a miss gives an empty string.
	    /// </summary>
	    public static string getText(SelectableItem[] list, string code) {
		    if (list != null)
		        foreach (SelectableItem si in list) {
		            if (si.Code.Equals ( code ))
		                return si.Text ;
		        }
		    return string.Empty;
	    }

	    /// <summary>
	    /// Same search by Code as getText but returns the item's CodingSystem. Empty string is
	    /// returned on a null list or a miss.
	    /// </summary>
	    public static string getCodeSystem(SelectableItem[] list, string code) {
		    if (list != null)
		        foreach (SelectableItem si in list) {
		            if (si.Code.Equals ( code ))
		                return si.CodingSystem ;
		        }
		    return string.Empty;
	    }

	    /// <summary>
	    /// Folds alternative spellings and OIDs of three coding systems into one display name. An
	    /// empty name is treated as SNOMED CT, and any other value, including null, passes through
	    /// unchanged.
	    /// </summary>
	    public static string convertNameOfCodingSystemForDisplay(string nameOfCodingSystem) {
		    switch ( nameOfCodingSystem ) {
			    case "SNOMEDCT":
			    case "SNOMED-CT":
			    case "":
			    case "2.16.840.1.113883.6.96":
				    return "SNOMED CT";
			    case "LN":
			    case "LNC":
			    case "2.16.840.1.113883.6.1":
				    return "LOINC";
			    case "I9CDX":
			    case "ICD9":
			    case "2.16.840.1.113883.6.2":
				    return "ICD9CM";
			    default:
				    return nameOfCodingSystem;
		    }
	    }

	    /**** comboBox ***/

	    public static SelectableItem getSelectable(ComboBox comboBox) {
		    // Returns null instead of throwing when the box, its selection or the selection's type
		    // doesn't fit, so callers must check the result.
		    if (comboBox == null || comboBox.SelectedItem == null || !(comboBox.SelectedItem is SelectableItem))
		        return null;
		    return (SelectableItem) comboBox.SelectedItem ;
	    }

	    public static SelectableItem getMatching(SelectableItem criteriaSi, List<SelectableItem> siCodeSortedList, List<SelectableItem> siTextSortedList ) {
		    // Searches the current lists only, passing null for both fallback lists.
		    return getMatching(criteriaSi, siCodeSortedList, siTextSortedList, null, null ) ;
	    }

	    /// <summary>
	    /// Lookup order is current code list, current text list, old code list, old text list. Each
	    /// list is tried only when the earlier ones found nothing and the criteria has the field
	    /// that list is searched by.
	    /// </summary>
	    public static SelectableItem getMatching(SelectableItem criteriaSi, List<SelectableItem> siCodeSortedList, List<SelectableItem> siTextSortedList, List<SelectableItem> siOldCodeSortedList, List<SelectableItem> siOldTextSortedList) {
		    if (criteriaSi == null ||
				    ( string.IsNullOrEmpty ( criteriaSi.Code ) &&
				      string.IsNullOrEmpty ( criteriaSi.Text )))
			    return null;
		    // A code with no text is returned as is, without searching, so it is never filled in
		    // with text from the lists.
		    if (!string.IsNullOrEmpty ( criteriaSi.Code )  &&
                string.IsNullOrEmpty ( criteriaSi.Text ))
			    return criteriaSi;
		    SelectableItem searchSi = null;
		    if (! string.IsNullOrEmpty ( criteriaSi.Code ))
			    searchSi = (SelectableItem) ValneVo.SearchList_GetFirstMatching<SelectableItem> ( criteriaSi, siCodeSortedList, SelectableItem.CompareCode ());
		    if (!string.IsNullOrEmpty(criteriaSi.Text) && searchSi == null)
			    searchSi = (SelectableItem) ValneVo.SearchList_GetFirstMatching<SelectableItem> ( criteriaSi, siTextSortedList, SelectableItem.CompareText ());
		    if (!string.IsNullOrEmpty(criteriaSi.Code) && searchSi == null)
			    searchSi = (SelectableItem) ValneVo.SearchList_GetFirstMatching<SelectableItem> ( criteriaSi, siOldCodeSortedList, SelectableItem.CompareCode ());
		    if (!string.IsNullOrEmpty(criteriaSi.Text) && searchSi == null)
			    searchSi = (SelectableItem) ValneVo.SearchList_GetFirstMatching<SelectableItem> ( criteriaSi, siOldTextSortedList, SelectableItem.CompareText ());
		    // A found item goes through BasicUtilities.clone rather than being returned directly.
		    // When nothing matches, the criteria object itself comes back.
		    if (searchSi != null)
			    return (SelectableItem) velterix.BasicUtilities.clone ( searchSi );
		    return criteriaSi;
	    }

	    /// <summary>
	    /// Builds a probe item holding only the code for each requested code and keeps the hits in
	    /// request order. Unknown codes are dropped, so the result can be shorter than codes.
	    /// Missing input gives an empty list, not null.
	    /// </summary>
	    public static List<SelectableItem> getItemArray(List<SelectableItem> codeSortedList, string[] codes) {
		    List<SelectableItem> siList = new List<SelectableItem>();
		    if ( ! NORMETOArray.NotNullOrEmpty<string> (  codes ) ||  ! ValneVo.NotNullOrEmpty<SelectableItem> ( codeSortedList ))
			    return siList ;
		    foreach (string code in codes) {
			    SelectableItem si = (SelectableItem) ValneVo.SearchList_GetFirstMatching<SelectableItem> ( new SelectableItem (code, null), codeSortedList, SelectableItem.CompareCode ());
			    if (si != null)
				    siList.Add ( si ) ;
		    }
		    return siList ;
	    }

	    /**** SelectableItem ***/

	    public static SelectableItem[] getSelectableItemsFromEnum(Type t) {
		    // Names and values are walked by the same index. Each item's Code is the value's
		    // ToString, and its Text is the Description attribute or that name. For a member Red
		    // marked [Description("Bright red")], the item is ("Red", "Bright red").
		    String[] names = System.Enum.GetNames(t) ;
		    Array vals = System.Enum.GetValues(t) ;
		    SelectableItem[] siArr = new SelectableItem[ names.Length ] ;
		    for (int i = 0 ; i < names.Length ; i++)
			    siArr [ i ] = new SelectableItem ( vals.GetValue ( i ) .ToString (), SelectableItem.DescriptionAttr<object> ( vals.GetValue ( i )) ) ;
		    return siArr ;
	    }

	    /// <summary>
	    /// Looks up the field named by source.ToString(), which for an enum member is the member
	    /// name. Without a DescriptionAttribute, the name itself is returned.
	    /// </summary>
	    public static String DescriptionAttr<T>(T source) {
            System.Reflection.FieldInfo fi = source.GetType().GetField(source.ToString());
            System.ComponentModel.DescriptionAttribute[] attributes = ( System.ComponentModel.DescriptionAttribute[]) fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description ;
            return source.ToString() ;
        }

	    /**** code ***/

	    public static normeto_libs.Code getFromSelectableItem(SelectableItem si) {
		    // Items without a code are not converted. The coding system string is resolved twice
		    // through the library, once to a name and once to a system identifier.
		    if (si == null || string.IsNullOrEmpty(si.Code))
		        return null;
		    normeto_libs.Code code = new normeto_libs.Code();
		    code.CodeStr = si.Code;
		    code.Description = si.Text;
            bool isError = false;
		    code.codeSystemName = normeto_libs.Code. getCodeSystemNameForCodeSystem ( si.CodingSystem, out isError);
		    code.CodeSystem = normeto_libs.Code.getCodeSystemForCodeSystemName(si.CodingSystem, out isError) ;
		    return code ;
	    }

	    /// <summary>
	    /// Null or empty input returns null, not an empty list. codeList starts null and is passed
	    /// by reference to ValneVo.Add for each converted item.
	    /// </summary>
	    public static List<normeto_libs.Code> getFromSelectableItem(List<SelectableItem> siList) {
		    if (! ValneVo.NotNullOrEmpty<SelectableItem> ( siList))
		        return null;
		    List<normeto_libs.Code> codeList = null ;
		    foreach (SelectableItem si in siList) {
			    normeto_libs.Code code = getFromSelectableItem(si);
			    ValneVo.Add < normeto_libs.Code > ( ref codeList, code ) ;
		    }
		    return codeList ;
	    }

	    /// <summary>
	    /// Reverse of getFromSelectableItem: CodeStr and Description become code and text, and
	    /// CodeSystem, not codeSystemName, becomes the coding system.
	    /// </summary>
	    public static SelectableItem getFromCode(normeto_libs.Code code) {
		    // A Code without CodeStr gives null, which is passed to ValneVo.Add.
		    if ( code == null ||  string.IsNullOrEmpty ( code.CodeStr ))
			    return null ;
		    return new SelectableItem( code.CodeStr,  code.Description, code.CodeSystem);
	    }

	    /// <summary>
	    /// Mirrors the list overload of getFromSelectableItem: empty input gives null, and siList
	    /// is passed by reference to ValneVo.Add.
	    /// </summary>
	    public static List<SelectableItem> getFromCodes(List<normeto_libs.Code> codeList) {
		    if (! ValneVo.NotNullOrEmpty<normeto_libs.Code>(codeList))
		        return null;
		    List<SelectableItem> siList = null ;
		    foreach (normeto_libs.Code code in codeList)
			    ValneVo.Add<SelectableItem >( ref siList, getFromCode(code)) ;
		    return siList ;
	    }

	    /**** CompareCode ***/

	    public static IComparer<SelectableItem> CompareCode ( ) {
		    // Created on the first call and then reused by every later caller.
		    if (CodeComparer == null)
			    CodeComparer = new ComparerClasses.CompareCode() ;
		    return CodeComparer ;
	    }

	    /**** CompareText ***/

	    public static IComparer<SelectableItem> CompareText ( ) {
		    if (TextComparer == null)
			    TextComparer = new ComparerClasses.CompareText () ;
		    return TextComparer ;
	    }

	    /**** CQM ValueSet Codes ***/

        public static List<SelectableItem> getCqmValueSetCodeList(string valueSet)
        {
            // Null is returned for an empty name and also when the library gives no codes, so
            // callers see null rather than an empty list.
            if (string.IsNullOrEmpty(valueSet))
                return null;
            List<normeto_libs.Code> codeList = cqmvs.ValueSet.getCqmValueSetCodeList(valueSet);
            if (!ValneVo.NotNullOrEmpty<normeto_libs.Code> ( codeList))
                return null;
            return getFromCodes(codeList);
        }

        public static SelectableItem[] getCqmValueSetCodeArr(string valueSet)
        {
            if (string.IsNullOrEmpty(valueSet))
                return null;
            return ValneVo.ToArray<SelectableItem>(getCqmValueSetCodeList(valueSet));
        }

        /// <summary>
        /// Same conversion as getCqmValueSetCodeList, but the codes come from parsing a CSV string
        /// through the library instead of a named value set.
        /// </summary>
        public static List<SelectableItem> getAoaCqmValueSetList(string csvStr)
        {
            if (string.IsNullOrEmpty(csvStr))
                return null;
            List<normeto_libs.Code> codeList = cqmvs.ValueSet.getCodeListFromCsv(csvStr);
            if (!ValneVo.NotNullOrEmpty<normeto_libs.Code>(codeList))
                return null;
            return getFromCodes(codeList);
        }

        public static SelectableItem[] getAoaCqmValueSetArr(string csvStr)
        {
            // Has no empty-string check of its own and relies on the list method returning null
            // for one.
            return ValneVo.ToArray<SelectableItem>(getAoaCqmValueSetList(csvStr));
        }

        public static DataTable getDT(SelectableItem[] siArr, bool addNone, string noneName)
        {
            return getDT(NORMETOArray.ToList<SelectableItem>(siArr, false), addNone, noneName);
        }

        /// <summary>
        /// Builds a five-column table with Code as primary key. CaseSensitive makes "a" and "A"
        /// distinct keys, and adding a kept item whose code is already present throws
        /// ConstraintException.
        /// </summary>
        public static DataTable getDT(List<SelectableItem> siList, bool addNone, string noneName)
        {
            if (!ValneVo.NotNullOrEmpty<SelectableItem>(siList))
                return null;
            DataTable dt = new DataTable("SelectableItemTable");
            dt.CaseSensitive = true;
            DataColumn column = new DataColumn("Code", typeof(string));
            DataColumn column2 = new DataColumn("Text", typeof(string));
            DataColumn column3 = new DataColumn("CodeAndText", typeof(string));
            DataColumn column4 = new DataColumn("CodeSystem", typeof(string));
            DataColumn column5 = new DataColumn("SelectableItem", typeof(SelectableItem));

            dt.Columns.Add(column);
            dt.Columns.Add(column2);
            dt.Columns.Add(column3);
            dt.Columns.Add(column4);
            dt.Columns.Add(column5);
            dt.PrimaryKey = new DataColumn[] { column };

            for (int i = 0; i < siList.Count; i++) {
                SelectableItem si = siList[i];
                // Items missing a code or text are skipped, so both checks below always pass and
                // CodeAndText is always "code : text". For example, ("N", "None") gives "N :
                // None".
                if (string.IsNullOrEmpty(si.Code) || string.IsNullOrEmpty(si.Text))
                    continue;
                DataRow row = dt.NewRow();
                row["Code"] = si.Code;
                row["Text"] = si.Text;
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(si.Code))
                    sb.Append(si.Code);
                if (!string.IsNullOrEmpty(si.Text))
                {
                    if (sb.Length > 0)
                        sb.Append(" : ");
                    sb.Append(si.Text);
                }
                row["CodeAndText"] = sb.ToString();
                row["CodeSystem"] = si.CodingSystem;
                // Stores a reference to the item itself, not a copy.
                row["SelectableItem"] = si;
                dt.Rows.Add(row);
            }

            // The optional none row has code "-1" and leaves CodeAndText, CodeSystem and the item
            // column unset. It is inserted at index 0 so it comes first.
            if (addNone)
            {
                DataRow row = dt.NewRow();
                row["Code"] = "-1";
                if (!string.IsNullOrEmpty(noneName))
                    row["Text"] = noneName;
                else
                    row["Text"] = "None";
                dt.Rows.InsertAt(row, 0);
            }
            return dt;
        }

        /// <summary>
        /// Each of these getters builds a new array on every call, so a caller may modify or sort
        /// its copy without affecting others.
        /// </summary>
        public static SelectableItem[] natureOfAbnormalTesting
        {
            get { 
                return new SelectableItem[] {   
	                    new SelectableItem ( "A", "Age-based population" ),
	                    new SelectableItem ( "B", "Breed" ),
	                    new SelectableItem ( "N", "None" ),
	                    new SelectableItem ( "R", "Race-based population" ),
	                    new SelectableItem ( "S", "Sex-based population" ),
	                    new SelectableItem ( "SP", "Species" ),
	                    new SelectableItem ( "ST", "Strain" ) } ;
            }
        }

        public static SelectableItem[] providerIdType
        {
            get { 
		        return new SelectableItem[] {   
			            new SelectableItem ( "N", "NPI Number" ),
			            new SelectableItem ( "L", "Local" ),
			            new SelectableItem ( "Obvovik", "Obvovik" ) } ;
            }
        }

        /// <summary>
        /// Unlike the other fixed lists, these items carry a coding system, which getDT copies into
        /// its CodeSystem column.
        /// </summary>
        public static SelectableItem [] facilityType 
        { 
            get	{
		        return new SelectableItem[] {   
			            new SelectableItem ( "261QE0002X", "Emergency Care [Ambulatory Health Care Facilities\\Clinic/Center]", "NUCC" ),
			            new SelectableItem ( "1021-5", "Inpatient practice setting", "NUCC" ),
			            new SelectableItem ( "261QM2500X", "Medical Specialty [Ambulatory Health Care Facilities\\Clinic/Center]", "NUCC" ),
			            new SelectableItem ( "261QP2300X", "Primary Care [Ambulatory Health Care Facilities\\Clinic/Center]", "NUCC" ),
			            new SelectableItem ( "261QU0200X", "Urgent Care [Ambulatory Health Care Facilities\\Clinic/Center]", "NUCC")} ;
	            }
        }

        /// <summary>
        /// Double-checked initialization: the flag is tested outside the lock to skip locking once
        /// built, and again inside so only one thread builds and sorts the list. The flag is set
        /// only after sorting. The same list instance is then returned to every caller, so callers
        /// must not modify it.
        /// </summary>
        public static List<SelectableItem> getFacilityTypeCodeSortedList()
        {
            if (!facilityTypeCodeSortedList_isInit)
                lock (facilityTypeCodeSortedList_lockObj)
                {
                    if (!facilityTypeCodeSortedList_isInit)
                    {
                        facilityTypeCodeSortedList = NORMETOArray.ToList<SelectableItem>(facilityType, false);
                        ValneVo.Sort<SelectableItem>(ref facilityTypeCodeSortedList,  CompareCode() );
                        facilityTypeCodeSortedList_isInit = true;
                    }
                }
            return facilityTypeCodeSortedList;
        }

    }
}
