/*
 * DiagCode holds one diagnosis entry: its code, its description, two flags, an ICD type and an XML
 * string that stores bill codes and alerts. Instances are compared, copied and cloned field by
 * field, and they are turned into list-view rows, selectable items, plain strings and generic Code
 * objects. The static helpers decide whether a code is ICD10 or ICD9 by testing it against two
 * range collections. Each collection is built once on first use and then shared by every caller.
 * The static helpers also build code DataTables for billing, diagnosis or cancellation lookups
 * through a NORMETOAdmin instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;
using System.Xml;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// Equality covers type, code, diag, rslip, search and xml, in that order. acctid is not
    /// compared and is not copied by copy, but Clone does carry it over.
    /// </summary>
    [Serializable]
    public class DiagCode : normeto.libs.IUserListItem, ICloneable
    {
        /// <summary>
        /// Edit control for diagnosis list items. Its dialog override has an empty body, so
        /// showDialogEditForm does no work for this subclass.
        /// </summary>
        public class SubUserListItemEdit : normeto.libs.UserListItemEdit
        {
            public SubUserListItemEdit(normeto.libs.UserListCtrl.Settings listCtrlSettings) : base(listCtrlSettings)
            {

            }

            protected override void showDialogEditForm()
            {

            }
        }

        #region Enum
        /// <summary>
        /// The explicit values keep icd9 at 0 and icd10 at 1 even if the members are reordered.
        /// </summary>
        public enum diagType
        {
            icd9 = 0,
            icd10 = 1
        }
        #endregion

        #region Variables
        public diagType type;
        public string code;
        public string diag;
        public bool rslip;
        public bool search;
        /// <summary>
        /// Serialized fragment that getBillCodes reads through elements named "0", "1" and so on,
        /// and that getAlerts reads through an "alerts" element. getAlertsStr produces the alerts
        /// part of this format.
        /// </summary>
        public string xml;
        public int acctid;

        public static string[] status = { "Active", "Resolved", "Inactive", "Chronic" };

        /// <summary>
        /// Lazily built range collections, one per ICD type. Each has an init flag and its own lock
        /// object, used by getIcd9CodeRangeColl and getIcd10CodeRangeColl.
        /// </summary>
        private static bool icd9CodeRangeColl_isInit = false;
        private static readonly object icd9CodeRangeColl_lockObj = new object();
        private static CodeRangeCollection icd9CodeRangeColl = null;
        private static bool icd10CodeRangeColl_isInit = false;
        private static readonly object icd10CodeRangeColl_lockObj = new object();
        private static CodeRangeCollection icd10CodeRangeColl = null;      

        /// <summary>
        /// Shared comparer instances, created on the first call to CompareCode or CompareDesc and
        /// reused on later calls.
        /// </summary>
        [NonSerialized(), System.Xml.Serialization.XmlIgnore()]
        private static IComparer<DiagCode> CodeComparer = null;

        [NonSerialized(), System.Xml.Serialization.XmlIgnore()]
        private static IComparer<DiagCode> DescComparer = null;
        #endregion

        #region PROPERTIES
        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public string Diag
        {
            get { return this.diag; }
            set { this.diag = value; }
        }
        #endregion

        #region CONSTRUCTOR
        public DiagCode() { }
        public DiagCode(string code, string diag)
            : this()
        {
            this.code = code;
            this.diag = diag;
        }
        public DiagCode(string code, string diag, bool search, bool rslip, string xml, diagType _diagType)
            : this(code, diag)
        {
            this.search = search;
            this.rslip = rslip;
            this.xml = xml;
            this.type = _diagType;
        }
        #endregion

        #region Function
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Returns false for null or for any object that is not a DiagCode, and otherwise defers to
        /// the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is DiagCode)) return false;
            return this.Equals((DiagCode)obj);
        }
        public bool Equals(DiagCode other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal, and exactly one null is unequal. After that, fields are checked one
        /// by one and the first mismatch returns false. string.Equals is ordinal and
        /// case-sensitive, so code "a01" does not equal "A01".
        /// </summary>
        public static bool Equals(DiagCode a, DiagCode b)
        {
            if (a == null && b == null) return true;
            if ((a == null && b != null) || (a != null && b == null)) return false;
            if (!a.type.Equals(b.type)) return false;
            if (!string.Equals(a.code, b.code)) return false;
            if (!string.Equals(a.diag, b.diag)) return false;
            if (!object.Equals(a.rslip, b.rslip)) return false;
            if (!object.Equals(a.search, b.search)) return false;
            if (!string.Equals(a.xml, b.xml)) return false;

            return true;
        }
        /// <summary>
        /// Null or non-DiagCode sources are ignored silently, and this instance is left unchanged.
        /// </summary>
        public void copy(object source)
        {
            if (source == null) return;
            if (!(source is DiagCode)) return;
            this.copy((DiagCode)source);
        }
        /// <summary>
        /// Passes this as the destination. Because it is never null, the static copy writes
        /// straight into this instance and does not allocate a new one.
        /// </summary>
        public void copy(DiagCode source)
        {
            DiagCode dest = this;
            DiagCode.copy(ref dest, source);
        }
        /// <summary>
        /// A null source leaves dest untouched. A null dest is replaced by a new DiagCode, and the
        /// caller sees it through ref. acctid is not transferred.
        /// </summary>
        public static void copy(ref DiagCode dest, DiagCode source)
        {
            if (source == null) return;
            if (dest == null) dest = new DiagCode();
            dest.type = source.type;
            dest.code = source.code;
            dest.diag = source.diag;
            dest.rslip = source.rslip;
            dest.search = source.search;
            dest.xml = source.xml;
        }
        /// <summary>
        /// MemberwiseClone makes a shallow copy of every instance field, acctid included. The
        /// string fields are shared references.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// columns is only checked for being non-empty. The row always has two texts, Code then
        /// Diag. Tag is set to this instance so a selected row leads back to its DiagCode.
        /// </summary>
        public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList)
        {
            if (!ValneVo.NotNullOrEmpty(columns)) return null;
            List<string> strList = new List<string>();
            strList.Add(Code);
            strList.Add(Diag);

            ListViewItem item = new ListViewItem(strList.ToArray());
            item.Tag = this;

            return item;
        }

        /// <summary>
        /// Each numbered element yields a pair: child "a" is the code and child "b" is the
        /// description.
        /// </summary>
        public virtual string[][] getBillCodes()
        {
            int i = 0;
            string xmlstr;
            List<string[]> paramlist = new List<string[]>();
            // Indexes are read in order from 0, and the loop stops at the first missing one. If
            // xml holds elements "0" and "2", only the pair from "0" is returned.
            while ((xmlstr = CNIcomponent.getStrFromXML(this.xml, i.ToString())) != null)
            {
                string code = CNIcomponent.getStrFromXML(xmlstr, "a");
                string description = CNIcomponent.getStrFromXML(xmlstr, "b");
                paramlist.Add(new string[] { code, description });
                i++;
            }
            return paramlist.ToArray();
        }

        /// <summary>
        /// Each alert becomes {code, text, check}. A missing "alerts" element, or none of its
        /// children, gives an empty array.
        /// </summary>
        public virtual string[][] getAlerts()
        {
            string xmlstr;
            xmlstr = CNIcomponent.getStrFromXML(this.xml, "alerts");
            List<string[]> alertlist = new List<string[]>();
            if (xmlstr != null)
            {
                int i = 0;
                while (true)
                {
                    
                    // Alert children are named "a0", "a1" and so on. The first missing index ends
                    // the scan, just as in getBillCodes.
                    string a1 = CNIcomponent.getStrFromXML(xmlstr, "a" + i.ToString());
                    if (a1 == null) break;
                    string code = CNIcomponent.getStrFromXML(a1, "code");
                    string text = CNIcomponent.getStrFromXML(a1, "text");
                    string check = "False";
                    // check is turned into the string "True" or "False", which matches the text
                    // getAlertsStr expects in the third column.
                    if(CNIcomponent.getBoolFromXML(a1, "check")) check = "True";

                    alertlist.Add(new string[] { code, text, check });
                    i++;
                }
            }
            return alertlist.ToArray();
        }
        /// <summary>
        /// Builds the reverse of getAlerts. Row i becomes element "a"+i with code, text and check
        /// children, and all rows are wrapped in "alerts".
        /// </summary>
        public static string getAlertsStr(ListView alertLV)
        {
            StringBuilder str1 = new StringBuilder();
            for (int i = 0; i < alertLV.Items.Count; i++)
            {
                ListViewItem.ListViewSubItemCollection elem = alertLV.Items[i].SubItems;
                // Each row needs at least three subitems. The third one counts as checked only
                // when its text equals "True" exactly and case-sensitively.
                str1.Append(CNIcomponent.makexml(CNIcomponent.makexml(elem[0].Text, "code") + CNIcomponent.makexml(elem[1].Text, "text") + CNIcomponent.makexml(String.Equals("True", elem[2].Text), "check"), "a" + i.ToString()));
            }
            return CNIcomponent.makexml(str1.ToString(), "alerts");
        }

        /// <summary>
        /// A null array gives an empty array. Each item gets the code as its first argument and
        /// "code:diag" as its display text; for example, code "A01" with diag "Fever" gives
        /// "A01:Fever".
        /// </summary>
        public static opti.utilities.SelectableItem[] getSelectableItem(DiagCode[] dcs)
        {
            if (dcs == null) return new opti.utilities.SelectableItem[] { };
            List<opti.utilities.SelectableItem> items = new List<opti.utilities.SelectableItem>();
            for (int i = 0; i < dcs.Length; i++)
            {
                items.Add(new opti.utilities.SelectableItem(
                    dcs[i].code, dcs[i].Code + ":" + dcs[i].Diag
                    ));
            }

            return items.ToArray();
        }
        /// <summary>
        /// Uses a colon and a space ("A01: Fever"), unlike the colon alone used by
        /// getSelectableItem.
        /// </summary>
        public override string ToString()
        {
            return this.code + ": " + this.diag;
        }

        /// <summary>
        /// Returns true when at least one new entry has a code string that no original entry has. A
        /// null or empty new array gives false. A null or empty original with a non-empty new array
        /// gives true. Example: original {A01, B02} and new {B02, C03} returns true at C03, while
        /// new {A01} returns false.
        /// </summary>
        public static bool ContainsOtherDiagCode(DiagCode[] originalDiagCodeArr, DiagCode[] newDiagCodeArr)
        {
            if (newDiagCodeArr == null) return false;
            if (newDiagCodeArr.Length < 1) return false;
            if (originalDiagCodeArr == null) return true;
            if (originalDiagCodeArr.Length < 1) return true;

            foreach (DiagCode newDiagCode in newDiagCodeArr)
            {
                bool sameCodeFound = false;
                foreach (DiagCode originalDiagCode in originalDiagCodeArr)
                {
                    if (newDiagCode.code.Equals(originalDiagCode.code))
                    {
                        sameCodeFound = true;
                        break;
                    }
                }
                if (!sameCodeFound) return true;
            }
            return false;
        }     
        /// <summary>
        /// Both output lists always start with one empty-string entry, even when diagArr is null or
        /// empty. Null or empty codes and descriptions are skipped one by one, so the lists can
        /// differ in length. Example: {code "A01", diag ""} gives codes ["", "A01"] and
        /// descriptions [""].
        /// </summary>
        public static void getStrings(DiagCode[] diagArr, out List<string> diagCodeStrList , out List<string> diagDescStrList)
        {
            diagCodeStrList = new List<string>();
            diagCodeStrList.Add(string.Empty);
            diagDescStrList = new List<string>();
            diagDescStrList.Add(string.Empty);

            if (!NORMETOArray.NotNullOrEmpty<DiagCode>(diagArr))
            {
                return;
            }
          

            for (int i = 0; i < diagArr.Length; i++)
            {
                DiagCode diag = diagArr[i];
                if (!string.IsNullOrEmpty(diag.code)) diagCodeStrList.Add(diag.code);
                if (!string.IsNullOrEmpty(diag.diag)) diagDescStrList.Add(diag.diag);
            }
        }
        /// <summary>
        /// The diagnosis code fills both of the first two Code arguments, and diag fills the third.
        /// A null or empty input gives an empty list.
        /// </summary>
        public static List<Code> convertDiagCodes(DiagCode[] diagCodes)
        {
            List<Code> codeList = new List<Code>();
            if (ValneVo.NotNullOrEmpty(diagCodes))
            {
                foreach (DiagCode diagCode in diagCodes) codeList.Add(new Code(diagCode.code, diagCode.code, diagCode.diag));
            }
            return codeList;
        }

        /// <summary>
        /// A CodeType with no type value returns null, and codeColl is left as it was.
        /// </summary>
        public static DataTable getCodeDT(NORMETOAdmin admin, CodeType codeType, ref CodeCollection codeColl)
        {
            if (codeType.type.HasValue) return getCodeDT(admin, codeType.type.Value, ref codeColl);
            else return null;
        }
        /// <summary>
        /// codeColl is always replaced with a new collection, so anything the caller passed in is
        /// discarded, whatever the type.
        /// </summary>
        public static DataTable getCodeDT(NORMETOAdmin admin, CodeType.Type codeType, ref CodeCollection codeColl)
        {
            codeColl = new CodeCollection();

            if (codeType.Equals(CodeType.Type.Billing))
            {
                Billing[] bills = admin.getBills(true);
                foreach (Billing bill in bills)
                {
                    Code code = new Code(bill.billid, bill.procid, bill.description);
                    codeColl.codeList.Add(code);
                }
            }
            else if (codeType.Equals(CodeType.Type.Diagnosis))
            {

                // The diagnosis lookup always asks for ICD10 codes with the search_rslip filter,
                // whatever NORMETOAdmin.codeType is.
                DiagCode[] diags = admin.getAllDiagCodes(DiagCode.diagType.icd10, NORMETOAdmin.diagsearch.search_rslip, true, null);
                foreach (DiagCode diag in diags)
                {
                    Code code = new Code(diag.code, diag.code, diag.diag); // make code object for diagnostics            
                    codeColl.codeList.Add(code);
                }
            }
            else if (codeType.Equals(CodeType.Type.Cancellation))
            {
                // Cancellation codes are a fixed set of three entries and are not loaded through
                // admin.
                List<Code> codeList = new List<Code>();
                Code code1 = new Code("0", "1P", "Medical reason");
                Code code2 = new Code("1", "2P", "Patient reason");
                Code code3 = new Code("2", "8P", "Reason not specified");
                codeList.Add(code1);
                codeList.Add(code2);
                codeList.Add(code3);
                codeColl.codeList.AddRange(codeList.ToArray());
            }
            // Types other than the three handled here leave the collection empty, which gives a
            // table built from an empty list.
            return normeto.libs.Code.ConvertCodesToDataTable(codeColl.codeList);
        }

       

        /// <summary>
        /// Returns false when the description is null or empty. Otherwise validity depends only on
        /// the code string checked by the Code overload.
        /// </summary>
        public static bool isValidCode(DiagCode diagCode)
        {
            if (diagCode == null || string.IsNullOrEmpty(diagCode.diag))
            {
                return false;
            }
            return isValidCode(new Code(diagCode.code, diagCode.diag));
        }
        /// <summary>
        /// ICD10 is tested before ICD9. A code that matches either one is valid.
        /// </summary>
        public static bool isValidCode(Code code)
        {
            if (code == null || string.IsNullOrEmpty(code.CodeStr)) return false;
            else if (isIcd10Code(code)) return true;
            else if (isIcd9Code(code)) return true;
            else return false;
        }
        /// <summary>
        /// The first call also builds the shared ICD10 range collection. The three flags passed to
        /// codeInRange are used here as they stand.
        /// </summary>
        public static bool isIcd10Code(Code code)
        {
            if (code == null || string.IsNullOrEmpty(code.CodeStr)) return false;
            CodeRangeCollection icd10CodeRangerColl = getIcd10CodeRangeColl();
            return CodeRangeCollection.codeInRange(icd10CodeRangerColl, code, true, false, false);
        }
        public static bool isIcd9Code(Code code)
        {
            if (code == null || string.IsNullOrEmpty(code.CodeStr)) return false;
            CodeRangeCollection icd9CodeRangerColl = getIcd9CodeRangeColl();
            return CodeRangeCollection.codeInRange(icd9CodeRangerColl, code, true, false, false);
        }
        /// <summary>
        /// Returns null when the code is empty. Both checks run, and ICD9 is tested second, so if
        /// both match, the ICD9 system values are the ones kept. If neither matches, this method
        /// sets no code system.
        /// </summary>
        public static Code getValidCode(DiagCode diagCode)
        {
            if (diagCode == null || string.IsNullOrEmpty(diagCode.code)) return null;
            Code code = new Code(diagCode.code, diagCode.diag);

            if(isIcd10Code(code))
            {
                code.CodeSystem = "2.16.840.1.113883.6.3";
                code.codeSystemName = "ICD10";
            }
            if (isIcd9Code(code))
            {
                code.CodeSystem = "2.16.840.1.113883.6.42";
                code.codeSystemName = "ICD9";
            }
            return code;
        }
       
        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock after the first build. The
        /// second test inside the lock stops two threads from both building. The flag is set only
        /// after the collection is assigned.
        /// </summary>
        public static CodeRangeCollection getIcd9CodeRangeColl()
        {
            if (!icd9CodeRangeColl_isInit)
            {
                lock (icd9CodeRangeColl_lockObj)
                {
                    if (!icd9CodeRangeColl_isInit)
                    {
                        List<CodeRange> codeRangeList = null;

                        string codeSystem = "2.16.840.1.113883.6.42";
                        string codeSystemName = "ICD9";

                        CodeRange codeRange = null;

                        // A single inclusive range from "001" through "999", tagged with the ICD9
                        // system identifier and name.
                        codeRange = new CodeRange(new Code("001", null, null, codeSystem, codeSystemName), new Code("999", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);
                        icd9CodeRangeColl = new CodeRangeCollection(codeRangeList);
                        icd9CodeRangeColl_isInit = true;
                    }
                }
            }
            return icd9CodeRangeColl;
        }
        /// <summary>
        /// Built the same way as the ICD9 collection, but with one inclusive range per letter from
        /// "X00" through "X99". The letters are A to T, V (starting at V01), X, Y, Z and U.
        /// </summary>
        public static CodeRangeCollection getIcd10CodeRangeColl()
        {
            if (!icd10CodeRangeColl_isInit)
            {
                lock (icd10CodeRangeColl_lockObj)
                {
                    if (!icd10CodeRangeColl_isInit)
                    {
                        List<CodeRange> codeRangeList = null;

                        string codeSystem = "2.16.840.1.113883.6.3";
                        string codeSystemName = "ICD10";

                        CodeRange codeRange = null;

                        codeRange = new CodeRange(new Code("A00", null, null, codeSystem, codeSystemName), new Code("A99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("B00", null, null, codeSystem, codeSystemName), new Code("B99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("C00", null, null, codeSystem, codeSystemName), new Code("C99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("D00", null, null, codeSystem, codeSystemName), new Code("D99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("E00", null, null, codeSystem, codeSystemName), new Code("E99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("F00", null, null, codeSystem, codeSystemName), new Code("F99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("G00", null, null, codeSystem, codeSystemName), new Code("G99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("H00", null, null, codeSystem, codeSystemName), new Code("H99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("I00", null, null, codeSystem, codeSystemName), new Code("I99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("J00", null, null, codeSystem, codeSystemName), new Code("J99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("K00", null, null, codeSystem, codeSystemName), new Code("K99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("L00", null, null, codeSystem, codeSystemName), new Code("L99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("M00", null, null, codeSystem, codeSystemName), new Code("M99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("N00", null, null, codeSystem, codeSystemName), new Code("N99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("O00", null, null, codeSystem, codeSystemName), new Code("O99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("P00", null, null, codeSystem, codeSystemName), new Code("P99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("Q00", null, null, codeSystem, codeSystemName), new Code("Q99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("R00", null, null, codeSystem, codeSystemName), new Code("R99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("S00", null, null, codeSystem, codeSystemName), new Code("S99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("T00", null, null, codeSystem, codeSystemName), new Code("T99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("V01", null, null, codeSystem, codeSystemName), new Code("V99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        codeRange = new CodeRange(new Code("X00", null, null, codeSystem, codeSystemName), new Code("X99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);
                        codeRange = new CodeRange(new Code("Y00", null, null, codeSystem, codeSystemName), new Code("Y99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);
                        codeRange = new CodeRange(new Code("Z00", null, null, codeSystem, codeSystemName), new Code("Z99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);
                        codeRange = new CodeRange(new Code("U00", null, null, codeSystem, codeSystemName), new Code("U99", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add<CodeRange>(ref codeRangeList, codeRange);

                        icd10CodeRangeColl = new CodeRangeCollection(codeRangeList);
                        icd10CodeRangeColl_isInit = true;
                    }
                }
            }
            return icd10CodeRangeColl;
        }

        /// <summary>
        /// Returns the shared code comparer, creating it on the first call.
        /// </summary>
        public static IComparer<DiagCode> CompareCode()
        {
            if (CodeComparer == null)
                CodeComparer = new ComparerClasses.CompareCode();

            return CodeComparer;
        }
        public static IComparer<DiagCode> CompareDesc()
        {
            if (DescComparer == null)
                DescComparer = new ComparerClasses.CompareDesc();

            return DescComparer;
        }
        #endregion

        #region Class ComparerClasses
        public class ComparerClasses
        {
            public class CompareCode : IComparer<DiagCode>
            {
                /// <summary>
                /// string.Compare is culture-sensitive and ranks null below any string, so entries
                /// with a null code sort first.
                /// </summary>
                public int Compare(DiagCode a, DiagCode b)
                {
                    return string.Compare(a.code, b.code);
                }
            }

            public class CompareDesc : IComparer<DiagCode>
            {
                /// <summary>
                /// Orders by description, with the same culture-sensitive and null-first rules as
                /// CompareCode.
                /// </summary>
                public int Compare(DiagCode a, DiagCode b)
                {
                    return string.Compare(a.diag, b.diag);
                }
            }
        }
        #endregion
    }
}
