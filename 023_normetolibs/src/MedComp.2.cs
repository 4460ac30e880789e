/*
 * Reads and writes the values of one medical record and turns them into summaries, lists and audit
 * entries. Each record keeps its values in an XML-like string, `xml`, read through CNIcomponent
 * helpers keyed by field id, often with a suffix. Two nested sections, diag_rslip and bill_rslip,
 * are cut out before reads and moved to the end on writes. The field definitions from
 * MedRecSettings, or the Field arrays passed in, decide which keys are read and how row-0 and
 * row-1 fields pair by `link`. The getters that return audit wrappers build one only when
 * something was read, so callers can merge them into their own audit records.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using normeto.opti.utilities;
using static normeto.libs.IxdeLor;
using static normeto.libs.DataBean;

namespace normeto.libs
{
    public partial class MedComp : NORMETOObject, I_ObjectReflection
    {
        /// <summary>
        /// Builds a one-line contact-lens summary for one eye, prefixed "OD: " or "OS: ". Any eye
        /// value other than those two gives an empty string.
        /// </summary>
        public static string getCLSummary(string xml, eyeType et, bool showRALNEDOR)
        {
            // The CatalogTypes names double as XML flag keys and, with the eye prefix, as the keys
            // of the chosen product block.
            string[] eNames = Enum.GetNames(typeof(CatalogTypes));
            if (et == eyeType.OD)
            {
                // Unless showRALNEDOR is set, the first catalog type whose flag is true wins. For
                // example, a true flag for a type named X gives "OD: X:" followed by the product
                // summary stored under "ODX".
                if (!showRALNEDOR)
                {
                    for (int x = 0; x < eNames.Length; x++)
                    {
                        if (xml != null && CNIcomponent.getBoolFromXML(xml, eNames[x]))
                            return "OD: " + eNames[x].ToUpper() + ":" + getProductSummary(CNIcomponent.getStrFromXML(xml, "OD" + eNames[x]));
                    }
                }
                // Without a catalog product, the summary comes from the prescription fields of the
                // record's own layout (see getCLFields).
                string ret = getMCSum(xml, getCLFields(xml, true), false);
                // If that gives nothing, a fixed list of numeric keys is tried instead: odd
                // numbers for OD, even numbers for OS.
                if (String.IsNullOrEmpty(ret))
                    ret = getMCSum(xml, new string[] {"1", "3", "5", "7", "9", "11", "13", "15", "17", "19", "21", "23", "25", "27", "29", 
                          "31", "33", "35", "37", "39", "41", "43", "45", "47", "49", "51", "53"}, false);
                return "OD: " + ret;
            }
            else if (et == eyeType.OS)
            {
                if (!showRALNEDOR)
                {
                    for (int x = 0; x < eNames.Length; x++)
                    {
                        if (xml != null && CNIcomponent.getBoolFromXML(xml, eNames[x]))
                            return "OS: " + eNames[x].ToUpper() + ":" + getProductSummary(CNIcomponent.getStrFromXML(xml, "OS" + eNames[x]));
                    }
                }
                string ret = getMCSum(xml, getCLFields(xml, false), false);
                if (String.IsNullOrEmpty(ret))
                    ret = getMCSum(xml, new string[] {"2", "4", "6", "8", "10", "12", "14", "16", "18", "20", "22", "24", "26", "28", "30",
                         "32", "34", "36", "38", "40", "42", "44", "46", "48", "50", "52", "54"}, false);
                return "OS: " + ret;
            }
            return "";
        }
        /// <summary>
        /// Lists the OD_ or OS_ XML keys for the prescription entries of the layout that the
        /// record's own "i1" and "i2" values pick out of the clrx table.
        /// </summary>
        static string[] getCLFields(string xml, bool od)
        {
            List<string> ret = new List<string>();
            int i1 = CNIcomponent.getIntFromXML(xml, "i1");
            int i2 = CNIcomponent.getIntFromXML(xml, "i2");
            int i = -1;
            // Indexes above 2 move down by one (3 becomes 2, 4 becomes 3), while 1 and 2 stay as
            // they are.
            int eye = i2;
            if (eye > 2)
                eye--;
            // Any exception, such as an index outside clrx, is swallowed, and the keys collected
            // so far are returned.
            try
            {
                for (int p = 0; p < clrx[i1][eye].Length; p++)
                {
                    for (int j = 0; j < clrx[i1][eye][p].Length; j++)
                    {
                        // Entries starting with "^" produce no key.
                        if (!clrx[i1][eye][p][j].StartsWith("^"))
                        {
                            i++;
                            string rx = clrx[i1][eye][p][j];
                            // Only one leading marker character is stripped. A "$" entry keeps its
                            // marker here so the next check can see it.
                            if (rx.StartsWith("%") || rx.StartsWith("!") || rx.StartsWith("#") || rx.StartsWith("&"))
                                rx = rx.Substring(1);
                            // Plain entries are uppercased, trimmed, and their spaces turned into
                            // underscores, so "Add Power" becomes OD_ADD_POWER or OS_ADD_POWER.
                            string rxFieldODName = rx.ToUpper().Trim().Replace(' ', '_');
                            string rxFieldOSName = rx.ToUpper().Trim().Replace(' ', '_');
                            // A "$" entry holds separate eye names split on '/'. "$AB/CD" gives
                            // OD_AB for OD and OS_CD for OS. Those parts are only uppercased and
                            // need a '/' to be present.
                            if (rx.StartsWith("$"))
                            {
                                string[] split = rx.Substring(1).Split('/');
                                rxFieldODName = split[0].ToUpper();
                                rxFieldOSName = split[1].ToUpper();
                            }
                            if (od) ret.Add("OD_" + rxFieldODName);
                            else ret.Add("OS_" + rxFieldOSName);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Formats a product block as "MAN:SERIES:DESC". Missing parts become empty, so a block
        /// with only MAN and DESC gives "Acme::Daily". Null or empty input gives "".
        /// </summary>
        public static string getProductSummary(string xml)
        {
            if (xml == null || xml.Equals(""))
                return "";
            string manufacturer = CNIcomponent.getStrFromXML(xml, "MAN");
            if (manufacturer == null)
                manufacturer = "";
            string series = CNIcomponent.getStrFromXML(xml, "SERIES");
            if (series == null)
                series = "";
            string desc = CNIcomponent.getStrFromXML(xml, "DESC");
            if (desc == null)
                desc = "";
            return manufacturer + ":" + series + ":" + desc;
        }

        /// <summary>
        /// Reads the record's tab list from its "sts" block: a "numst" count followed by entries
        /// "st0" to "st{numst-1}", kept in that order.
        /// </summary>
        public virtual string[] getTabs()
        {
            string st = CNIcomponent.getStrFromXML(this.xml, "sts");
            int num = CNIcomponent.getIntFromXML(st, "numst");
            // A missing block or a zero count gives an empty array, never null.
            if (num == 0)
                return new string[0];
            List<string> retList = new List<string>();
            for (int x = 0; x < num; x++)
            {
                string tmpS = CNIcomponent.getStrFromXML(st, "st" + x);
                retList.Add(tmpS);
            }
            return retList.ToArray();
        }

        /// <summary>
        /// Looks up a key in the record text after removing the diag_rslip and bill_rslip sections,
        /// so only the remaining text is searched. Null or empty xml gives null.
        /// </summary>
        public static string getValue(string xml, string pattern)
        {
            if (String.IsNullOrEmpty(xml))
                return null;
            string temp = xml;
            temp = CNIcomponent.removeXML(temp, "diag_rslip");
            temp = CNIcomponent.removeXML(temp, "bill_rslip");
            return CNIcomponent.getStrFromXML(temp, pattern);
        }
        /// <summary>
        /// Same as the string overload, with the numeric field id as the key.
        /// </summary>
        public static string getValue(string xml, int loc)
        {
            if (String.IsNullOrEmpty(xml))
                return null;
            string temp = xml;
            temp = CNIcomponent.removeXML(temp, "diag_rslip");
            temp = CNIcomponent.removeXML(temp, "bill_rslip");
            return CNIcomponent.getStrFromXML(temp, loc.ToString());
        }
        /// <summary>
        /// Reads the companion value stored under the field id plus "r"; location 12 reads key
        /// "12r". The same section stripping applies.
        /// </summary>
        public static string getCodeValue(string xml, int loc)
        {
            if (String.IsNullOrEmpty(xml))
                return null;
            string temp = xml;
            temp = CNIcomponent.removeXML(temp, "diag_rslip");
            temp = CNIcomponent.removeXML(temp, "bill_rslip");
            return CNIcomponent.getStrFromXML(temp, loc.ToString() + "r");
        }
        public string getCodeValue(int loc)
        {
            return getCodeValue(this.xml,loc);
        }
        public virtual string getValue(string pattern)
        {
            return getValue(xml, pattern);
        }
        public virtual string getValue(int loc)
        {
            return getValue(xml, loc);
        }
        /// <summary>
        /// Reads the key directly from the unstripped record text. The extra arguments do not
        /// change the returned value.
        /// </summary>
        public virtual string getValue(string loc, bool? mcs, int? fid)
        {
            string ret = CNIcomponent.getStrFromXML(xml, loc);
            if (mcs != null && String.IsNullOrEmpty(ret))
            {
                if (mcs.Value)
                {
                    if (fid == null && !String.IsNullOrEmpty(loc))
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int x = 0; x < loc.Length; x++)
                        {
                            // Collects leading digits, accepting '-' only until one has been
                            // taken. "45abc" gives 45, "-5x" gives -5, and "12-3" fails to parse,
                            // which leaves fid as it was.
                            if ((loc[x] == '-' && sb.ToString().Contains("-")) || (loc[x] != '-' && !Char.IsDigit(loc[x])))
                                break;
                            sb.Append(loc[x]);
                        }
                        int loci = 0;
                        if (Int32.TryParse(sb.ToString(), out loci))
                            fid = loci;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Collects the values of the requested fields across several records, sorted by field id
        /// and date. Fields are chosen by type (typeList) and by id (fidList). Returns null when
        /// mcList is empty, when no sorted field list is configured, or when no value is found.
        /// </summary>
        public static List<FieldWrapper> getValues(AppDataContainer_ValvaRel appDataCont, List<MedComp> mcList, AuditLog_RecordAction.AddWrapper mcListAlAddWrap, List<int> fidList, string fidAppend, List<int> typeList, bool allData, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (!ValneVo.NotNullOrEmpty(mcList))
                return null;

            MedRecSettings mrs = null;
            // Settings come from the given container, or from the global admin container when none
            // is passed.
            if (appDataCont != null)
                mrs = appDataCont.getMedRecSettings();
            else mrs = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings();
            if (mrs == null || !ValneVo.NotNullOrEmpty(mrs.fieldListTypeSorted))
                return null;

            AuditLog_RecordAction.AddWrapper mcAlAddWrap = null;
            // Audit entries go into a clone of the caller's wrapper, so the caller's own wrapper
            // is never modified.
            if (AuditLog_Status.auditLogIsEnabled() && !ignoreAuditLog && mcListAlAddWrap != null && mcListAlAddWrap.auditLog != null)
                mcAlAddWrap = VelteRix.BasicUtilities.clone(mcListAlAddWrap);

            List<FieldWrapper> ret = null;
            List<Field> valueFields = null;
            List<Field> valueFieldsSorted = null;
            foreach (MedComp mc in mcList)
            {
                // The requested field set is rebuilt for every record. A record with no matching
                // fields is skipped.
                List<Field> typeFields = null;
                List<Field> typeFieldsSortedByType = null;
                if (ValneVo.NotNullOrEmpty(typeList))
                {
                    foreach (int type in typeList)
                    {
                        Field t = new Field();
                        t.type = (Field.FieldType)type;
                        // Adds every configured field of each requested type, matched by type
                        // against the type-sorted list.
                        List<Field> tFieldList = ValneVo.SearchList_GetAllMatching<Field>(t, mrs.fieldListTypeSorted, Field.CompareType());
                        if (!ValneVo.NotNullOrEmpty(tFieldList))
                            continue;
                        ValneVo.AddRange<Field>(ref typeFields, tFieldList);
                        ValneVo.InsertListIntoSortedList<Field>(ref typeFieldsSortedByType, tFieldList, Field.CompareType(), true);
                    }
                }
                if (ValneVo.NotNullOrEmpty(fidList))
                {
                    foreach (int fid in fidList)
                    {
                        Field f = new Field();
                        f.fid = fid;
                        // Only the first configured field with each requested id is added. Unknown
                        // ids are skipped.
                        Field fieldFromFid = ValneVo.SearchList_GetFirstMatching<Field>(f, mrs.fieldListFidSorted, Field.CompareFid());
                        if (fieldFromFid == null)
                            continue;
                        ValneVo.Add<Field>(ref typeFields, fieldFromFid);
                        ValneVo.InsertIntoSortedList<Field>(ref typeFieldsSortedByType, fieldFromFid, Field.CompareType());
                    }
                }
                if (!ValneVo.NotNullOrEmpty(typeFields))
                    continue;

                // The audit clone collects the sub-data types of every field asked for, whether or
                // not a value turns up.
                if (AuditLog_Status.auditLogIsEnabled() && mcAlAddWrap != null && mcAlAddWrap.auditLog != null)
                {
                    List<NORMETOAdmin.DataType> dataTypeList = null;
                    ValneVo.AddValuesFromOther<NORMETOAdmin.SubDataType>(ref mcAlAddWrap.auditLog.subDataTypeList, 
                        getSubDataTypeListForFids(false, typeFields, typeFieldsSortedByType, out dataTypeList));
                }

                // When not collecting all data, the loop over records stops as soon as every
                // requested field already has a value in the result. The earlier records in mcList
                // therefore take priority.
                if (!allData)
                {
                    bool foundAll = true;
                    foreach (Field tf in typeFields)
                    {
                        FieldWrapper tfw = new FieldWrapper();
                        tfw.field = tf;
                        FieldWrapper typeWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(tfw, ret, FieldWrapper.GetFidComparer());
                        if (typeWrap == null)
                        {
                            foundAll = false;
                            break;
                        }
                    }
                    if (foundAll)
                        break;
                }

                foreach (Field vf in typeFields)
                {
                    // In that mode, fields that already have a value are skipped, so each field
                    // keeps the value from the first record that had one.
                    if (!allData)
                    {
                        FieldWrapper fw = new FieldWrapper();
                        fw.field = vf;
                        FieldWrapper tw = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fw, ret, FieldWrapper.GetFidComparer());
                        if (tw != null)
                            continue;
                    }
                    // The key is the field id followed by fidAppend: field 120 with suffix "d"
                    // reads key "120d".
                    StringBuilder fid = new StringBuilder(vf.fid.ToString());
                    if (!string.IsNullOrEmpty(fidAppend))
                        fid.Append(fidAppend);
                    string value = getValue(mc.xml, fid.ToString());
                    // Empty values and the literal "[]" count as absent.
                    if (string.IsNullOrEmpty(value) || string.Equals(value, "[]"))
                        continue;
                    FieldWrapper foundWrap = new FieldWrapper();
                    foundWrap.field = vf;
                    foundWrap.date = mc.startDateTime;
                    foundWrap.value = value;
                    ValneVo.InsertIntoSortedList<FieldWrapper>(ref ret, foundWrap, FieldWrapper.GetFidAndDateComparer());
                    ValneVo.InsertIntoSortedList<Field>(ref valueFields, vf, Field.CompareFidAndType());
                    ValneVo.InsertIntoSortedList<Field>(ref valueFieldsSorted, vf, Field.CompareType());
                }
            }
            // The returned wrapper lists the sub-data types only of the fields that actually gave
            // values. It stays null when the audit log is ignored, nothing was found, or no clone
            // was made.
            if (!ignoreAuditLog && ValneVo.NotNullOrEmpty(ret))
            {
                List<NORMETOAdmin.DataType> dataTypeList = null;
                List<NORMETOAdmin.SubDataType> subDataTypeList = getSubDataTypeListForFids(false, valueFields, valueFieldsSorted, out dataTypeList);
                AuditLog_RecordAction.AddWrapper.set(mcAlAddWrap, null, subDataTypeList);
                alAddWrap = mcAlAddWrap;
            }
            return ret;
        }

        /// <summary>
        /// Writes a ListView as plain text: a header line of the column titles joined by " - ",
        /// then one line per row. Only checked rows are written when check boxes are shown.
        /// </summary>
        public static string listViewToString(ListView lv)
        {
            StringBuilder sb = new StringBuilder();
            Int32 counter = lv.Columns.Count;
            for (int x = 0; x < counter; x++)
            {
                if (x != 0)
                {
                    sb.Append(" - ");
                }
                sb.Append(lv.Columns[x].Text);
            }
            sb.AppendLine();
            if (lv.CheckBoxes)
            {
                for (int x = 0; x < lv.CheckedIndices.Count; x++)
                {
                    for (int y = 0; y < counter; y++)
                    {
                        if (y != 0)
                            sb.Append(" - ");
                        // A row with fewer subitems than columns still gets every separator. Three
                        // columns with two subitems give "a - b - ".
                        if (y < lv.CheckedItems[x].SubItems.Count)
                            sb.Append(lv.CheckedItems[x].SubItems[y].Text);
                    }
                    sb.AppendLine();
                }
            }
            else
            {
                for (int x = 0; x < lv.Items.Count; x++)
                {
                    for (int y = 0; y < counter; y++)
                    {
                        if (y != 0)
                        {
                            sb.Append(" - ");
                        }
                        if (y < lv.Items[x].SubItems.Count)
                            sb.Append(lv.Items[x].SubItems[y].Text);
                    }
                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sets a numbered field while keeping the diag_rslip and bill_rslip sections out of the
        /// update. The sections are read first and added back at the end, so after any call they
        /// sit after the main body.
        /// </summary>
        public static string setValue(string xml, int loc, string val)
        {
            string diag_rslip = CNIcomponent.getStrFromXML(xml, "diag_rslip");
            string bill_rslip = CNIcomponent.getStrFromXML(xml, "bill_rslip");
            xml = CNIcomponent.removeXML(xml, "diag_rslip");
            xml = CNIcomponent.removeXML(xml, "bill_rslip");
            xml = CNIcomponent.updateXML(xml, loc.ToString(), val);
            xml = xml + CNIcomponent.makexml(diag_rslip, "diag_rslip") + CNIcomponent.makexml(bill_rslip, "bill_rslip");
            return xml;
        }

        /// <summary>
        /// Reads the key like the three-argument overload and builds an audit wrapper for the
        /// lookup. A wrapper is made only when the value is empty, mcs has a value and the audit
        /// log is on.
        /// </summary>
        public virtual string getValue(string loc, bool? mcs, int? fid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string ret = CNIcomponent.getStrFromXML(xml, loc);
            if (mcs != null && String.IsNullOrEmpty(ret))
            {
                if (mcs.Value)
                {
                    // Without an explicit fid, the field id is taken from the leading number of
                    // loc, as in the other overload ("45abc" gives 45).
                    if (fid == null && !String.IsNullOrEmpty(loc))
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int x = 0; x < loc.Length; x++)
                        {
                            if ((loc[x] == '-' && sb.ToString().Contains("-")) || (loc[x] != '-' && !Char.IsDigit(loc[x])))
                                break;
                            sb.Append(loc[x]);
                        }
                        int loci = 0;
                        if (Int32.TryParse(sb.ToString(), out loci))
                            fid = loci;
                    }

                    if (fid != null)
                    {
                        if (AuditLog_Status.auditLogIsEnabled())
                        {
                            MedRecSettings mrs = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings();
                            Field f = new Field(fid.Value);

                            // Audit data is recorded only for a field id that exists in the global
                            // settings. The entry carries that field's sub-data types under "mcs".
                            Field foundField = ValneVo.SearchList_GetFirstMatching<Field>(f, mrs.fieldListFidSorted, Field.CompareFid());
                            if (foundField != null)
                            {
                                AuditLog_RecordAction alra = new AuditLog_RecordAction(acctid, null, false, null, startDateTime,
                                    "mcs", 0, NORMETOAdmin.DataType.MedComp);
                                alra.subDataTypeList = (getSubDataTypeListForFids(false, new List<Field> { foundField }, null, out alra.dataTypeList));
                                alAddWrap = new AuditLog_RecordAction.AddWrapper(alra);
                            }
                        }
                    }
                }
                else
                {
                    // When mcs is false, a prescription-type ("mcrx") entry is recorded without
                    // checking any field.
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction alra = new AuditLog_RecordAction(acctid, null, false, null, startDateTime,
                            "mcrx", 0, NORMETOAdmin.DataType.MedCompRx);
                        alAddWrap = new AuditLog_RecordAction.AddWrapper(alra);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Offers one selectable item per eye for every distinct prescription name in the whole
        /// clrx table, in first-seen order.
        /// </summary>
        public static SelectableItem[] getCLRXSelectableItems()
        {
            List<string> rxList = new List<string>();
            for (int i1 = 0; i1 < clrx.Length; i1++)
                for (int i2 = 0; i2 < clrx[i1].Length; i2++)
                    for (int p = 0; p < clrx[i1][i2].Length; p++)
                        for (int j = 0; j < clrx[i1][i2][p].Length; j++)
                        {
                            string code = clrx[i1][i2][p][j];
                            // Entries starting with "^" are skipped, and one leading marker,
                            // including "$", is removed.
                            if (code.StartsWith("^"))
                                continue;
                            if (code.StartsWith("!") || code.StartsWith("%") || code.StartsWith("#") || code.StartsWith("$") || code.StartsWith("&"))
                            {
                                code = code.Substring(1);
                            }
                            // Names are compared and stored uppercased, so "Sphere" and "SPHERE"
                            // give a single entry.
                            bool found = rxList.Contains(code.ToUpper());
                            if (!found)
                                rxList.Add(code.ToUpper());
                        }
            List<SelectableItem> retList = new List<SelectableItem>();
            for (int x = 0; x < rxList.Count; x++)
            {
                string rx = rxList[x];
                int indx = rx.IndexOf('/');
                // A name with '/' carries different eye names. "AB/CD" gives CL_OD_AB and
                // CL_OS_CD, while a plain name is used for both eyes. Ids have spaces turned into
                // underscores, but the display text keeps the spaces.
                if (indx != -1)
                {
                    string rx1 = rx.Substring(0, indx);
                    string rx2 = rx.Substring(indx + 1);
                    retList.Add(new SelectableItem("CL_OD_" + rx1.Replace(' ', '_'), "Contact RX OD " + rx1));
                    retList.Add(new SelectableItem("CL_OS_" + rx2.Replace(' ', '_'), "Contact RX OS " + rx2));
                }
                else
                {
                    retList.Add(new SelectableItem("CL_OD_" + rx.Replace(' ', '_'), "Contact RX OD " + rx));
                    retList.Add(new SelectableItem("CL_OS_" + rx.Replace(' ', '_'), "Contact RX OS " + rx));
                }
            }
            return retList.ToArray();
        }

        /// <summary>
        /// Sets the text of the control labelled "cl_" plus the number, searched under ctrl.
        /// Returns false when no such control is found.
        /// </summary>
        public static bool setCLValue(int num, string text, Control ctrl)
        {
            return setVal("cl_" + num, text, ctrl);
        }
        public static bool setOSPValue(int num, string text, Control ctrl)
        {
            return setVal("op_" + num, text, ctrl);
        }
        public static bool setSPValue(int num, string text, Control ctrl)
        {
            return setVal("sp_" + num, text, ctrl);
        }
        /// <summary>
        /// Shared by the setters. Each one passes a prefix such as "mc_", "cl_", "op_" or "sp_"
        /// with the number appended, so number 3 with "cl_" looks up "cl_3".
        /// </summary>
        static bool setVal(string label, string text, Control ctrl)
        {
            string l = label;
            Control ctrlfound = findItem(l, ctrl);
            if (ctrlfound == null)
            {
                return false;
            }
            ctrlfound.Text = text;
            return true;
        }

        public static bool setValue(int num, string text, Control ctrl)
        {
            return setVal("mc_" + num, text, ctrl);
        }

        /// <summary>
        /// Shows the record as its start date in MM/dd/yyyy form, formatted through displayDate.
        /// </summary>
        public override string ToString()
        {
            return NORMETOAdmin.displayDate(this.startDateTime, "MM/dd/yyyy");
        }

        /// <summary>
        /// Returns at most one diagnosis code per link slot, in slot order. Slots 0 to 99 are read,
        /// or 0 to 299 when allcodes is set. Fields linked outside that range are never read.
        /// </summary>
        public string[] getDiagCodes(Field[] fields, bool allcodes, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<string> retList = new List<string>();
            int countLimit = 100;
            if (allcodes)
                countLimit = 300;
            if (fields != null)
            {
                for (int x = 0; x < countLimit; x++)
                {
                    for (int y = 0; y < fields.Length; y++)
                    {
                        // For each slot, the first row-0 diagnosis field with a non-empty value
                        // supplies the code. Empty fields let later fields in the same slot be
                        // tried.
                        if (fields[y].type == Field.FieldType.diagCode && fields[y].link_row == 0 && fields[y].link == x)
                        {
                            int pg = fields[y].default_page;
                            string tmp = CNIcomponent.getStrFromXML(this.xml, fields[y].fid.ToString());
                            if (tmp == null || tmp == "")
                                continue;
                            retList.Add(tmp);
                            break;
                        }
                    }
                }
            }
            // An audit wrapper tagged with the diagnosis-code sub-data type is made only when at
            // least one code was found.
            if (ValneVo.NotNullOrEmpty<string>(retList))
            {
                AuditLog_RecordAction alra = new AuditLog_RecordAction(acctid, null, false, null, startDateTime,
                    "mcs", 0, NORMETOAdmin.DataType.MedComp);
                alra.subDataTypeList = new List<NORMETOAdmin.SubDataType> {NORMETOAdmin.SubDataType.DiagnosisCodes};
                alra.description = "MedComp Diag Codes";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(alra);
            }
            return retList.ToArray();
        }

        /// <summary>
        /// Merges the procedures of all records in array order. A procedure equal to one already
        /// kept is dropped, so the first occurrence wins.
        /// </summary>
        public static List<MedRecProcedure> getMedRecProcedures(NORMETOAdmin admin, Field[] billFields, MedComp[] medcomps, Billing[] billing)
        {
            List<MedRecProcedure> retRpList = new List<MedRecProcedure>();
            for (int x = 0; x < medcomps.Length; x++)
            {
                List<MedRecProcedure> rpList = medcomps[x].getMedRecProcedures(admin, billFields, billing);
                for (int y = 0; y < rpList.Count; y++)
                {
                    MedRecProcedure foundRP = null;
                    for (int z = 0; z < retRpList.Count; z++)
                    {
                        if (retRpList[z].Equals(rpList[y]))
                        {
                            foundRP = retRpList[z];
                            break;
                        }
                    }
                    if (foundRP == null)
                        retRpList.Add(rpList[y]);
                }
            }
            return retRpList;
        }

        /// <summary>
        /// Lists billed procedures from two sources: row-0 bill-code fields in link slots 0 to 99,
        /// and the billing grid field. Entries equal to one already listed are skipped. The
        /// record's startDateTime must have a value whenever a procedure is built, because .Value
        /// is read.
        /// </summary>
        public List<MedRecProcedure> getMedRecProcedures(NORMETOAdmin admin, Field[] fields, Billing[] billing)
        {
            List<MedRecProcedure> ret = new List<MedRecProcedure>();
            
            for (int x = 0; x < 100; x++)
            {
                for (int y = 0; y < fields.Length; y++)
                {
                    if (fields[y].type == Field.FieldType.billCode && fields[y].link_row == 0 && fields[y].link == x)
                    {
                        string tmp = CNIcomponent.getStrFromXML(this.xml, fields[y].fid.ToString());
                        if (string.IsNullOrEmpty(tmp))
                            continue;
                        // The stored value is a bill id. Values that match no bill add nothing.
                        Billing bi = getBillingFromBillId(tmp, admin, billing);
                        if (bi != null)
                        {
                            MedRecProcedure mrCpt = new MedRecProcedure(fields[y].fid, bi.billid, new SelectableItem(bi.procid, bi.description, "CPT"), 
                                this.startDateTime.Value, MedRecProcedure.ProcedureType.RALNEDORMedComp);
                            if (!ret.Contains(mrCpt))
                                ret.Add(mrCpt);
                        }
                    }
                }
            }

            FieldWrapper fw = null;
            // Grid entries are added only when both the grid field is found and its bill list can
            // be read from this record.
            if (getFieldWrap(fields, null, true, Field.FieldType.billingGridField, null, null, null, true, null, out fw))
            {
                List<BillingWrapper> billWrapList = null;
                if (BillingGridControl.getBillWrapList(fw, xml, out billWrapList))
                {
                    foreach (BillingWrapper bw in billWrapList)
                    {
                        MedRecProcedure mrCpt = new MedRecProcedure(fw.field.fid, bw.bill.billid, new SelectableItem(bw.bill.procid, bw.bill.description, "CPT"), 
                            this.startDateTime.Value, MedRecProcedure.ProcedureType.RALNEDORMedComp);
                        if (!ret.Contains(mrCpt))
                            ret.Add(mrCpt);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Finds the first bill whose billid exactly equals the code. When the given array is null,
        /// the full bill list is loaded from admin on every call.
        /// </summary>
        private static Billing getBillingFromBillId(string code, NORMETOAdmin admin, Billing[] billing)
        {
            if (billing == null)
                billing = admin.getBills();
            for (int x = 0; x < billing.Length; x++)
            {
                if (billing[x].billid.Equals(code))
                    return billing[x];
            }
            return null;
        }

        public static List<MedRecProblem> getMedRecDiags(Field[] diagFields, MedComp[] medcomps, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecDiags(diagFields, medcomps, false, out alAddWrap);
        }

        /// <summary>
        /// Merges diagnoses across records in array order. A problem equal (by Equals3) to a kept
        /// entry that is still open is merged into it instead of being added. If the later one is
        /// not ongoing, the kept entry is closed at the later record's start date; for example,
        /// active in record A and resolved in record B ends A's entry on B's date.
        /// </summary>
        public static List<MedRecProblem> getMedRecDiags(Field[] diagFields, MedComp[] medcomps, bool ignoreAuditLog, 
            out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<MedRecProblem> retList = new List<MedRecProblem>();
            if (NORMETOArray.NotNullOrEmpty<MedComp>(medcomps))
            {
                for (int x = 0; x < medcomps.Length; x++)
                {
                    AuditLog_RecordAction.AddWrapper arecAlAddWrap = null;
                    List<MedRecProblem> problems = medcomps[x].getMedRecDiags(diagFields, ignoreAuditLog, out arecAlAddWrap);
                    // Each record's audit wrapper is folded into the combined one unless auditing
                    // is ignored.
                    if (!ignoreAuditLog)
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, arecAlAddWrap);
                    for (int y = 0; y < problems.Count; y++)
                    {
                        MedRecProblem mrp = null;
                        for (int z = 0; z < retList.Count; z++)
                        {
                            if (MedRecProblem.Equals3(retList[z], problems[y]) && retList[z].endDate == null)
                            {
                                mrp = retList[z];
                                break;
                            }
                        }
                        if (mrp == null)
                            retList.Add(problems[y]);
                        else
                        {
                            if (!problems[y].isOnGoing())
                                mrp.endDate = problems[y].startDate;
                        }
                    }
                }
            }
            return retList;
        }

        public List<MedRecProblem> getMedRecDiags(Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.getMedRecDiags(fields, false, out alAddWrap);
        }

        /// <summary>
        /// Builds problems by pairing each visible row-0 diagnosis field (the code) with visible
        /// row-1 fields of the same link (the description). Both values must be non-empty. Further
        /// per-field keys are read from the row-1 field id plus a suffix: "s", "DiagType",
        /// "snomedCode", "snomedDesc", "ignoreSnomedCode" and "d".
        /// </summary>
        public List<MedRecProblem> getMedRecDiags(Field[] fields, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap, bool checkValid=true)
        {
            alAddWrap = null;
            List<MedRecProblem> retList = new List<MedRecProblem>();
            List<int> retWhere = new List<int>();
            for (int x = 0; x < NORMETOArray.getLength(fields); x++)
            {
                if (fields[x].type == Field.FieldType.diagCode && fields[x].link_row == 0 && fields[x].visible)
                {
                    //get the code value
                    string codeValue = CNIcomponent.getStrFromXML(this.xml, fields[x].fid.ToString());
                    if (String.IsNullOrEmpty(codeValue))
                        continue;
                    for (int y = 0; y < fields.Length; y++)
                    {
                        if (fields[y].visible && fields[y].type == Field.FieldType.diagCode && fields[x].link == fields[y].link &&
                            fields[x].link_row == 0 && fields[y].link_row == 1)
                        {
                            int fid = fields[y].fid;
                            string snNeeded = CNIcomponent.getStrFromXML(this.xml, fields[y].fid.ToString());
                            if (String.IsNullOrEmpty(snNeeded))
                                continue;
                            // The code system string depends on whether the record's start date
                            // falls before or after a fixed cutoff.
                            string codeSystem = "2.16.840.1.113883.6.2";
                            if (this.startDateTime >= new DateTime(2015, 10, 1))
                                codeSystem = "2.16.840.1.113883.6.3";
                            // With checkValid set, pairs that DiagCode.isValidCode rejects are
                            // skipped.
                            if (checkValid && !DiagCode.isValidCode(new Code(codeValue, snNeeded)))
                                continue;
                            SelectableItem code = new SelectableItem(codeValue, snNeeded, codeSystem);
                            string flagNew = CNIcomponent.getStrFromXML(this.xml, fields[y].fid.ToString() + "s");
                            string diagType = CNIcomponent.getStrFromXML(this.xml, fields[y].fid.ToString() + "DiagType");
                            string snomedCode = CNIcomponent.getStrFromXML(this.xml, fields[y].fid.ToString() + "snomedCode");
                            string snomedDesc = CNIcomponent.getStrFromXML(this.xml, fields[y].fid.ToString() + "snomedDesc");
                            bool ignoreSnomedCode = CNIcomponent.getBoolFromXML(this.xml, fields[y].fid.ToString() + "ignoreSnomedCode");
                            // The stored status flag is mapped to a problemStatus entry. An
                            // unknown or missing flag falls back to "Active".
                            int indxFlag = SelectableObject.getIndex(SelectableItem.problemStatus, SelectableItem.getCode(SelectableItem.problemStatus, flagNew));
                            if (indxFlag < 0)
                                indxFlag = SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active");
                            SelectableItem status = SelectableItem.problemStatus[indxFlag];
                            MedRecProblem importDiag = null;
                            char diagTypeC = ' ';
                            // Convert.ToChar accepts only a one-character string, so a longer or
                            // empty value, like a missing one, falls back to 'W'.
                            try
                            {
                                if (diagType == null)
                                    diagTypeC = 'W';
                                else diagTypeC = Convert.ToChar(diagType);
                            }
                            catch (Exception)
                            {
                                diagTypeC = 'W';
                            }
                            importDiag = new MedRecProblem(this.StartDateTime, fields[y].fid, code, status, 
                                MedRecProblem.importDiagType.RALNEDOR, diagTypeC);
                            importDiag.medRecDate = this.startDateTime;
                            importDiag.fid = fields[y].fid;
                            // The import type ends up as RALNEDORMedComp, replacing the value
                            // passed to the constructor.
                            importDiag.importType = MedRecProblem.importDiagType.RALNEDORMedComp;
                            importDiag.type = SelectableItem.problemType[SelectableObject.getIndexFromData(SelectableItem.problemType, "Diagnosis")];
                            if (!String.IsNullOrEmpty(snomedCode))
                                importDiag.snomedCode = new Code(snomedCode, snomedDesc);
                            importDiag.ignoreSnomedCode = ignoreSnomedCode;
                            // Only problems that are not ongoing get an end date, read from the
                            // "d" key.
                            if (!importDiag.isOnGoing())
                            {
                                DateTime? de = CNIcomponent.getDateFromXML(this.xml, fields[y].fid.ToString() + "d");
                                importDiag.endDate = de;
                            }
                            // Duplicates within this record, by Equals3, keep only the first pair
                            // found.
                            bool found = false;
                            foreach (MedRecProblem mrp in retList)
                            {
                                if (!MedRecProblem.Equals3(mrp, importDiag))
                                    continue;
                                found = true;
                                break;
                            }
                            if (!found)
                            {
                                retList.Add(importDiag);
                                retWhere.Add(fields[x].link);
                            }
                        }
                    }
                }
            }
            // An audit wrapper for diagnosis codes is made only when problems were found and
            // auditing is not ignored.
            if (ValneVo.NotNullOrEmpty<MedRecProblem>(retList) && !ignoreAuditLog)
            {
                AuditLog_RecordAction alra = new AuditLog_RecordAction(acctid, null, false, null, startDateTime,
                    "mcs", 0, NORMETOAdmin.DataType.MedComp);
                alra.subDataTypeList = new List<NORMETOAdmin.SubDataType>{NORMETOAdmin.SubDataType.DiagnosisCodes};
                alAddWrap = new AuditLog_RecordAction.AddWrapper(alra);
            }
            return retList;
        }

        /// <summary>
        /// Collects the non-empty RxCode of every medication order among the record's drugs, in
        /// order. The drugs' audit wrapper is passed out only when at least one code was collected.
        /// </summary>
        public string[] getRxNorms(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            AuditLog_RecordAction.AddWrapper rxAlAddWrap = null;
            List<BasicOrder> drugs = getMedRecDrugs(out rxAlAddWrap);
            List<string> rxs = new List<string>();
            for (int x = 0; x < drugs.Count; x++)
                if (drugs[x].Item is MedicationOrder)
                {
                    if (!String.IsNullOrEmpty(((MedicationOrder)drugs[x].Item).Drug.RxCode))
                        rxs.Add(((MedicationOrder)drugs[x].Item).Drug.RxCode);
                }
            if (ValneVo.NotNullOrEmpty<string>(rxs))
                alAddWrap = rxAlAddWrap;
            return rxs.ToArray();
        }
    }
}
