/*
 * Reads, writes and summarizes a MedComp record whose content lives in one XML string of tags:
 * most are named by numbers, alongside "CL" and "SP" prescription blocks and an "sts" tab list.
 * Contact lens and spectacle prescriptions are parsed by reflection into three slot objects each,
 * cached lazily in the list properties, and written back slot by slot through the generate
 * methods. WinForms helpers walk control trees to turn TextBox and ComboBox text into tags and to
 * find controls by name or focus. Other methods list numeric tags, merge another record into this
 * one and build display summaries from fixed tag layouts.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

using static normeto.opti.utilities.MeldeVo;
using static normeto.opti.utilities.ValneVo;
using DORSAREN;
using ElteVel;
using VelteRix;
using BRIBERO;

using normeto.opti.utilities;
using normeto.opti.uts;

using static normeto.libs.IxdeLor;

using normeto.opti.allscript;
using normeto.opti.aims;
using ICSharpCode.SharpZipLib.Zip;
using normeto.opti.topconrdx;

namespace normeto.libs
{
    public partial class MedComp : NORMETOObject, I_ObjectReflection
    {

        #region Static/Abstract/Interface properies/methods

        /// <summary>
        /// Replaces both collections with new ones: the selected column is "id", and the conditions
        /// match "insert_guid" and "created_datetime" to this object's sqlInsertGuid and
        /// createdDateTime. Each column is found by name in SqlColumnListStatic with the
        /// CompareName comparer.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = new SqlColumnCollection();
            SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(col);

            condColl = new SqlQueryConditionCollection();
            col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
            // Each condition pairs the looked-up column with this record's own value, so the id is
            // found by the insert guid together with the creation time.
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));
            col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, createdDateTime)));
        }

        /// <summary>
        /// Always reports the MedComp item type and succeeds.
        /// </summary>
        public override bool getDeletedRowInfo_ItemType(out DeletedRowInfo.ItemType? itemType)
        {
            itemType = DeletedRowInfo.ItemType.MedComp;
            return true;
        }
        /// <summary>
        /// An acctid of zero or below counts as "no patient": the method returns false and leaves
        /// the output null.
        /// </summary>
        public override bool getDeletedRowInfo_PatientAcctid(out long? patientAcctid)
        {
            patientAcctid = null;
            if (acctid <= 0) return false;
            patientAcctid = acctid;
            return true;
        }

        // MedComp.deserialize
        protected override void deserialize<T>(string xml)
        {
        }

        #endregion // Static/Abstract/Interface properies/methods

        // MedComp.getFromRowValPost
        public override void getFromRowValPost(List<SqlColumnValue> colValNameSortedList)
        {
            // A null or empty row list ends the method before any lookup.
            if (!colValNameSortedList.NotNullOrEmpty()) return;

            // The XML members are rebuilt only when the loaded row actually contained the "xml"
            // column, so partial selects do not overwrite them.
            if (normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<SqlColumnValue>(new SqlColumnValue("xml"), colValNameSortedList, SqlColumn.CompareName()) != null)
                setMembersFromXml();
        }

        /// <summary>
        /// Lazy cache: the first read parses the list from xml and date, and later reads return the
        /// stored list. Nothing in this getter parses again once the field is set.
        /// </summary>
        public List<RX.ContactLensRX> ContactLensRXes
        {
            get
            {
                if (contactLensRXes == null)
                    getContactLensRXes();
                return contactLensRXes;
            }
        }
        /// <summary>
        /// Parses again on every call and overwrites the cached list, so it can be used to refresh
        /// the property.
        /// </summary>
        public List<RX.ContactLensRX> getContactLensRXes()
        {
            contactLensRXes = getContactLensRxList(xml, date);

            return contactLensRXes;
        }
        /// <summary>
        /// The result is empty only for null or empty xml; otherwise it always holds three items
        /// with indexInt 0, 1 and 2, including placeholders for slots that are absent.
        /// </summary>
        public static List<RX.ContactLensRX> getContactLensRxList(string xml, DateTime? date)
        {
            List<RX.ContactLensRX> data = new List<RX.ContactLensRX>();
            if (string.IsNullOrEmpty(xml)) return data;

            // A wrapping "CL" block is used when present; otherwise the given xml is treated as
            // the CL block itself.
            string cxml = getValue(xml, "CL");
            if (string.IsNullOrEmpty(cxml)) cxml = xml;
            if (string.IsNullOrEmpty(cxml)) return data;

            for (int i = 0; i < 3; i++)
            {
                RX.ContactLensRX item = new RX.ContactLensRX();
                item.indexInt = i;
                data.Add(item);
                // Slot tags are "CL0", "CL1" and "CL2", one for each loop index.
                string rcl = CNIcomponent.getStrFromXML(cxml, "CL" + i);
                // An absent slot keeps its placeholder item with only indexInt set; Date and
                // RxGroup stay unset.
                if (string.IsNullOrEmpty(rcl)) { continue; }
                item.Date = date;
                // For example, slot 1 gets the group name "CL RX1".
                item.RxGroup = "CL RX" + i;
                // Each public property is filled by its type or its attribute. The enum properties
                // come from integer tags, and the properties marked with FieldTypeAttribute get
                // strings through getCLVal.
                PropertyInfo[] properties_Items = item.GetType().GetProperties();
                foreach (PropertyInfo p in properties_Items)
                {
                    if (p.PropertyType == typeof(RX.ContactLensRX.CLType1))
                    {
                        // The integer stored under "i1" is cast straight to the enum, so any
                        // stored number becomes a CLType1 value whether or not it names a member;
                        // "i2" is handled the same way for CLType2.
                        RX.ContactLensRX.CLType1 val = (RX.ContactLensRX.CLType1)CNIcomponent.getIntFromXML(rcl, "i1");
                        p.SetValue(item, val);
                    }
                    else if (p.PropertyType == typeof(RX.ContactLensRX.CLType2))
                    {
                        RX.ContactLensRX.CLType2 val = (RX.ContactLensRX.CLType2)CNIcomponent.getIntFromXML(rcl, "i2");
                        p.SetValue(item, val);
                    }

                    // This check is separate from the enum branches above. Any property carrying
                    // the attribute gets a string value, so such properties must accept a string,
                    // or reflection throws on SetValue.
                    if (Attribute.IsDefined(p, typeof(FieldTypeAttribute)))
                    {
                        CLRXFields cLRXFields = (CLRXFields)((FieldTypeAttribute)p.GetCustomAttribute(typeof(FieldTypeAttribute))).FieldType;
                        string val = getCLVal(rcl, cLRXFields);
                        p.SetValue(item, val);
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// Works only when clxml has an OD or OS manufacturer. For each eye, OD then OS, it builds
        /// a CLProduct from that eye's tags and asks getProduct for catalog matches. A match is
        /// applied through setCLProduct only when exactly one is found.
        /// </summary>
        public static void checkForAutoFill(string clxml, CLProduct.ProductType cat, searchEventHandler setCLProduct, getCLProduct getProduct)
        {
            if (!string.IsNullOrEmpty(clxml) &&
                 (!string.IsNullOrEmpty(CNIcomponent.getStrFromXML(clxml, "OD_MANUFACTURER"))
                  || !string.IsNullOrEmpty(CNIcomponent.getStrFromXML(clxml, "OS_MANUFACTURER"))))
            {

                for (int i = 0; i < 2; i++)
                {
                    CLProduct product = new CLProduct();
                    searchEventArgs.eyeType EyeType = searchEventArgs.eyeType.OD;
                    if (i == 1) EyeType = searchEventArgs.eyeType.OS;

                    string UPC = "";
                    // The earlier item for this eye sits under the eye name followed by the
                    // category name in lower case; its UPC is used below to detect a catalog
                    // mismatch.
                    string OldCL = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + cat.ToString().ToLower());
                    if (!string.IsNullOrEmpty(OldCL))
                    {
                        UPC = CNIcomponent.getStrFromXML(OldCL, "UPC");
                        // A missing UPC is stored as "", so the later mismatch test sees it as
                        // empty.
                        if (UPC == null) UPC = "";
                    }
                    bool prodEmpty = true;
                    // Every listvals member is visited. Members not named in the chain below keep
                    // "" and are skipped, so only the listed eye tags such as "OD_SPHERE" or
                    // "OS_TINT" feed the product.
                    foreach (CLProduct.listvals vals in Enum.GetValues(typeof(CLProduct.listvals)))
                    {
                        string val = "";
                        if (vals == CLProduct.listvals.MAN) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_MANUFACTURER");
                        else if (vals == CLProduct.listvals.SERIES) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_SERIES");
                        else if (vals == CLProduct.listvals.SPH) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_SPHERE");
                        else if (vals == CLProduct.listvals.CYL) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_CYLINDER");
                        else if (vals == CLProduct.listvals.AXIS) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_AXIS");
                        else if (vals == CLProduct.listvals.ADD) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_ADD");
                        else if (vals == CLProduct.listvals.BC) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_BASE_CURVE");
                        else if (vals == CLProduct.listvals.DIAM) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_DIAMETER");
                        else if (vals == CLProduct.listvals.COLOR) val = CNIcomponent.getStrFromXML(clxml, EyeType.ToString() + "_TINT");
                        // prodEmpty stays true when the eye has no data at all, which skips the
                        // catalog lookup for that eye.
                        if (!string.IsNullOrEmpty(val))
                        {
                            product.setVal(vals, val);
                            prodEmpty = false;
                        }
                    }

                    if (!prodEmpty)
                    {
                        CLProduct[] clProds = getProduct(cat, product);
                        if (clProds != null && clProds.Length > 0)
                        {
                            // Zero matches or more than one match leave that eye unchanged.
                            if (clProds.Length == 1)
                            {   // if UPC's do not match then Ask the user.
                                // clDif stays 0 when no prompt is needed. A message box result of
                                // 2 is taken as declining the switch; any other result, including
                                // the unprompted 0, applies the single catalog product.
                                int clDif = 0;
                                if (!string.IsNullOrEmpty(UPC) && !clProds[0].upc.Equals(UPC))
                                {
                                    clDif = CustomMessageBox.ShowBox("Default RX " + EyeType.ToString() + " does not match catalog", EyeType.ToString() + " Item within Catalog does not match catalog.  Would you like to change the item?", new string[] { "Switch To New", "Cancel" }, 2);
                                }
                                if (clDif != 2)
                                    setCLProduct(clProds[0], new searchEventArgs(EyeType, cat, null));
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Writes the list back through the Xml property. Reading ContactLensRXes first means an
        /// unloaded list is parsed from the current xml before being written back.
        /// </summary>
        public void setContactLensRXes()
        {
            Xml = generateContactLensRxXml(ContactLensRXes, Xml);
        }

        /// <summary>
        /// Returns xml unchanged for a null or empty list. Otherwise, for each item it takes its
        /// current slot block from xml, updates it property by property and writes it back. Slot
        /// tags are looked up and written directly in the xml passed in.
        /// </summary>
        public static string generateContactLensRxXml(List<RX.ContactLensRX> clRxList, string xml)
        {
            if (!clRxList.NotNullOrEmpty()) return xml;
            for (int contactIndex = 0; contactIndex < clRxList.Count; contactIndex++)
            {
                RX.ContactLensRX rx = clRxList[contactIndex];
                PropertyInfo[] properties_Items = rx.GetType().GetProperties();
                // The slot number is indexInt when set, otherwise the item's position in the list;
                // for example, an item at position 1 without indexInt goes to "CL1".
                string rxHld = CNIcomponent.getStrFromXML(xml, "CL" + (rx.indexInt.HasValue ? rx.indexInt.Value.ToString() : contactIndex.ToString()));
                foreach (PropertyInfo p in properties_Items)
                {
                    Object val = p.GetValue(rx);
                    // Null property values become "" so that ToString below works and the tag is
                    // written empty.
                    if (val == null) val = string.Empty;

                    if (p.PropertyType == typeof(RX.ContactLensRX.CLType1))
                    {
                        string valStr = string.Empty;
                        // Only positive enum values are stored as their number: a CLType1 whose
                        // integer value is 3 writes "3" under "i1", while 0 writes "". This is the
                        // same "i1" and "i2" tag pair the reader casts back.
                        if (val is RX.ContactLensRX.CLType1 && (int)val > 0)
                            valStr = ((int)(RX.ContactLensRX.CLType1)val).ToString();
                        rxHld = CNIcomponent.updateXML(rxHld, "i1", valStr);
                    }
                    else if (p.PropertyType == typeof(RX.ContactLensRX.CLType2))
                    {
                        string valStr = string.Empty;
                        if (val is RX.ContactLensRX.CLType2 && (int)val > 0)
                            valStr = ((int)(RX.ContactLensRX.CLType2)val).ToString();
                        rxHld = CNIcomponent.updateXML(rxHld, "i2", valStr);
                    }

                    else if (p.Name == nameof(RX.ContactLensRX.Notes))
                    {
                        // Notes are stored under tag "0" of the slot block.
                        rxHld = CNIcomponent.updateXML(rxHld, "0", val.ToString());
                    }

                    // Attribute fields are written under the upper-cased CLRXFields member name,
                    // independently of the branches above.
                    if (Attribute.IsDefined(p, typeof(FieldTypeAttribute)))
                    {
                        CLRXFields cLRXFields = (CLRXFields)((FieldTypeAttribute)p.GetCustomAttribute(typeof(FieldTypeAttribute))).FieldType;
                        rxHld = CNIcomponent.updateXML(rxHld, cLRXFields.ToString().ToUpper(), val.ToString());
                    }
                }

                xml = CNIcomponent.updateXML(xml, "CL" + (rx.indexInt.HasValue ? rx.indexInt.Value.ToString() : contactIndex.ToString()), rxHld);
            }
            return xml;
        }

        /// <summary>
        /// Same lazy cache as ContactLensRXes, filled from the "SP" value of this record.
        /// </summary>
        public List<RX.SpectacleRX> SpectacleRXes
        {
            get
            {
                if (spectacleRXes == null)
                    getSpectacleRXes();
                return spectacleRXes;
            }
        }
        public List<RX.SpectacleRX> getSpectacleRXes()
        {
            // Only the "SP" value is passed; the static parser then looks for another "SP" inside
            // it and falls back to the block itself.
            spectacleRXes = getSpectacleRxListFromXml(this.getValue("SP"), date);
            return spectacleRXes;
        }
        /// <summary>
        /// As with contact lenses, the list is empty only for empty xml and otherwise has three
        /// slots, "SP0" to "SP2". Here Date and RxGroup (for example "Spec Rx2") are set even on
        /// slots that are absent.
        /// </summary>
        public static List<RX.SpectacleRX> getSpectacleRxListFromXml(string xml, DateTime? date)
        {
            List<RX.SpectacleRX> data = new List<RX.SpectacleRX>();
            if (string.IsNullOrEmpty(xml)) return data;

            string sxml = getValue(xml, "SP");
            if (string.IsNullOrEmpty(sxml)) sxml = xml;
            if (string.IsNullOrEmpty(sxml)) return data;

            for (int i = 0; i < 3; i++)
            {
                RX.SpectacleRX item = new RX.SpectacleRX();
                item.indexInt = i;
                item.Date = date;
                item.RxGroup = "Spec Rx" + i;
                data.Add(item);
                string rsp = CNIcomponent.getStrFromXML(sxml, "SP" + i);
                if (string.IsNullOrEmpty(rsp)) { continue; }
                PropertyInfo[] properties_Items = item.GetType().GetProperties();
                foreach (PropertyInfo p in properties_Items)
                {
                    if (Attribute.IsDefined(p, typeof(FieldTypeAttribute)))
                    {
                        SPFields sPFields = (SPFields)((FieldTypeAttribute)p.GetCustomAttribute(typeof(FieldTypeAttribute))).FieldType;
                        // The attribute's FieldType is cast to SPFields, and getSPVal reads that
                        // field from the slot block.
                        string val = getSPVal(rsp, sPFields);
                        p.SetValue(item, val);
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Loads the list if needed, then writes it back into Xml.
        /// </summary>
        public void setSpectacleRXes()
        {
            Xml = generateSpectacleRxXml(SpectacleRXes, Xml);
        }
        /// <summary>
        /// Mirrors generateContactLensRxXml, but each field tag is the numeric value of its
        /// SPFields member. For example, a member with value 3 is written under tag "3", and null
        /// values are written as "".
        /// </summary>
        public static string generateSpectacleRxXml(List<RX.SpectacleRX> specRxList, string xml)
        {
            if (!specRxList.NotNullOrEmpty()) return xml;
            for (int i = 0; i < specRxList.Count; i++)
            {
                RX.SpectacleRX rx = specRxList[i];
                PropertyInfo[] properties_Items = rx.GetType().GetProperties();
                string rsxHld = CNIcomponent.getStrFromXML(xml, "SP" + (rx.indexInt.HasValue ? rx.indexInt.Value.ToString() : i.ToString()));
                foreach (PropertyInfo p in properties_Items)
                {
                    if (Attribute.IsDefined(p, typeof(FieldTypeAttribute)))
                    {
                        SPFields sPFields = (SPFields)((FieldTypeAttribute)p.GetCustomAttribute(typeof(FieldTypeAttribute))).FieldType;
                        Object val = p.GetValue(rx);
                        if (val == null) val = "";
                        rsxHld = CNIcomponent.updateXML(rsxHld, ((int)sPFields).ToString(), val.ToString());
                    }
                }

                xml = CNIcomponent.updateXML(xml, "SP" + (rx.indexInt.HasValue ? rx.indexInt.Value.ToString() : i.ToString()), rsxHld);
            }
            return xml;
        }

        #region Static

        /// <summary>
        /// TextBox and ComboBox are checked before children, so they always count as leaves. Other
        /// controls with children are walked recursively and their XML is concatenated, and any
        /// other control adds "".
        /// </summary>
        private static string addValues(Control it)
        {
            bool values = false;
            if (it is TextBox) values = true;
            else if (it is ComboBox) values = true;
            else if (it.Controls.Count > 0)
            {
                StringBuilder returnVal = new StringBuilder();
                for (int itCount = 0; itCount < it.Controls.Count; itCount++)
                    returnVal.Append(addValues(it.Controls[itCount]));
                return returnVal.ToString();
            }
            if (values)
            {
                // The tag is the name after the first underscore, so "tb_12" gives tag "12". A
                // name without an underscore gives IndexOf -1 and uses the whole name.
                int start = it.Name.IndexOf('_');
                return CNIcomponent.makexml(it.Text, it.Name.Substring(start + 1));
            }
            else
                return "";
        }
        /// <summary>
        /// Same walk as addValues, but it yields {tag, text} pairs. Non-input leaves return null,
        /// while containers return an array that may be empty.
        /// </summary>
        private static string[][] addValuesVal(Control it)
        {
            bool values = false;
            if (it is TextBox) values = true;
            else if (it is ComboBox) values = true;
            else if (it.Controls.Count > 0)
            {
                List<string[]> returnVal = new List<string[]>();
                for (int itCount = 0; itCount < it.Controls.Count; itCount++)
                {
                    string[][] val = addValuesVal(it.Controls[itCount]);
                    if (val != null)
                    {
                        for (int i = 0; i < val.Length; i++)
                            returnVal.Add(val[i]);
                    }
                }

                return returnVal.ToArray();
            }
            if (values)
            {
                int start = it.Name.IndexOf('_');
                return new string[][] { new string[] { it.Name.Substring(start + 1), it.Text } };
            }
            else
                return null;
        }
        /// <summary>
        /// Searches the children from first to last.
        /// </summary>
        public static Control findItem(string label, Control ctrl)
        {
            return findItem(label, ctrl, false);
        }
        /// <summary>
        /// With a null label, only the direct children are checked, and the first focused one is
        /// returned. With a label, the search looks depth-first for an exact Name match. The last
        /// flag reverses only the top level, because the recursion calls the forward-searching
        /// overload.
        /// </summary>
        public static Control findItem(string label, Control ctrl, bool last)
        {
            if (ctrl != null && ctrl.Controls.Count > 0)
            {
                Control.ControlCollection colItems = ctrl.Controls;
                int count = colItems.Count;
                for (int i = 0; i < count; i++)
                {
                    int indexLoc = i;
                    if (last)
                        indexLoc = count - i - 1;
                    if (label == null)
                    {
                        if (colItems[indexLoc].Focused)
                        {
                            return colItems[indexLoc];
                        }
                    }
                    else
                    {
                        if (colItems[indexLoc].Name.Equals(label))
                        {
                            return colItems[indexLoc];
                        }
                        else if (colItems[indexLoc].Controls.Count > 0)
                        {
                            Control c = findItem(label, colItems[indexLoc]);
                            if (c != null)
                            {
                                return c;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// num 1 maps to the eyeType member with value 0, and any other num maps to value 1. A
        /// non-null date is appended in parentheses after the summary.
        /// </summary>
        public static string findcl(string xml, int num, string date)
        {
            string t = getCLSummary(xml, (MedComp.eyeType)((num == 1) ? 0 : 1));
            if (date != null)
                t += " (" + date + ")";
            return t;
        }

        /// <summary>
        /// Returns a code as a string. Empty input gives "1". Otherwise the first CatalogTypes name
        /// whose tag equals "1" picks the eye block ("OD" plus the name for num 1, "OS" plus the
        /// name for other nums), and its STYPE "S" gives "1", "T" gives "2" and anything else gives
        /// "3".
        /// </summary>
        public static string getCLLensTypeName(string cltab, int num)
        {
            if (string.IsNullOrEmpty(cltab)) return "1";
            string[] names = Enum.GetNames(typeof(MedComp.CatalogTypes));
            for (int i = 0; i < names.Length; i++)
                if (string.Equals("1", CNIcomponent.getStrFromXML(cltab, names[i])))
                {
                    string rData = "";
                    if (num == 1)
                        rData = CNIcomponent.getStrFromXML(cltab, "OD" + names[i]);
                    else
                        rData = CNIcomponent.getStrFromXML(cltab, "OS" + names[i]);
                    string sType = CNIcomponent.getStrFromXML(rData, "STYPE");
                    if (string.Equals(sType, "S")) return "1";
                    if (string.Equals(sType, "T")) return "2";
                    return "3";
                }

            // Without a catalog flag, the "i2" number (the CLType2 value that
            // generateContactLensRxXml writes) is shifted by one; for example, i2 = 1 returns "2".
            return (CNIcomponent.getIntFromXML(cltab, "i2") + 1).ToString();
        }

        /// <summary>
        /// Same selection as getCLLensTypeName but returns 2 or 3. Empty input gives 2, STYPE "B"
        /// gives 3, and any other STYPE gives 2.
        /// </summary>
        public static short getCLExamTypeName(string cltab, int num)
        {
            if (string.IsNullOrEmpty(cltab)) return 2;
            string[] names = Enum.GetNames(typeof(MedComp.CatalogTypes));
            for (int i = 0; i < names.Length; i++)
                if (string.Equals("1", CNIcomponent.getStrFromXML(cltab, names[i])))
                {
                    string rData = "";
                    if (num == 1)
                        rData = CNIcomponent.getStrFromXML(cltab, "OD" + names[i]);
                    else
                        rData = CNIcomponent.getStrFromXML(cltab, "OS" + names[i]);
                    string sType = CNIcomponent.getStrFromXML(rData, "STYPE");
                    if (string.Equals(sType, "S")) return 2;
                    if (string.Equals(sType, "B")) return 3;
                    return 2;
                }

            // The fallback uses "i1", the CLType1 number: 2 maps to 3, and any other value maps to
            // 2.
            return (short)(CNIcomponent.getIntFromXML(cltab, "i1") == 2 ? 3 : 2);
        }

        /// <summary>
        /// Direct children match when their Name contains "_" followed by the id, so id "12"
        /// matches "tb_12" but also "tb_123". Deeper levels go through findItem, which compares
        /// whole names with the id instead.
        /// </summary>
        public static Control findItemWithId(string id, Control ctrl)
        {
            if (ctrl != null && ctrl.Controls.Count > 0)
            {
                Control.ControlCollection colItems = ctrl.Controls;
                int count = colItems.Count;
                for (int i = 0; i < count; i++)
                {

                    if (id == null)
                    {
                        if (colItems[i].Focused)
                        {
                            return colItems[i];
                        }
                    }
                    else
                    {
                        if (colItems[i].Name.Contains("_" + id))
                        {
                            return colItems[i];
                        }
                        else if (colItems[i].Controls.Count > 0)
                        {
                            Control c = findItem(id, colItems[i]);
                            if (c != null)
                            {
                                return c;
                            }
                        }
                    }
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Empty input gives "". For example, {"A","B"} gives
        /// "&lt;sts&gt;&lt;numst&gt;2&lt;/numst&gt;&lt;st0&gt;A&lt;/st0&gt;&lt;st1&gt;B&lt;/st1&gt;&lt;/sts&gt;",
        /// with the tab text inserted as given.
        /// </summary>
        public static string generateSTS(string[] tabs)
        {
            if (tabs.Length == 0) return "";
            string xml = "<sts>";
            xml = (new StringBuilder().Append(xml).Append("<numst>").Append(tabs.Length).Append("</numst>").ToString());
            for (int i = 0; i < tabs.Length; i++)
            {
                xml = (new StringBuilder().Append(xml).Append("<st").Append(i).Append(">").Append(tabs[i]).Append("</st").Append(i).Append(">").ToString());
            }
            return (new StringBuilder().Append(xml).Append("</sts>").ToString());
        }

        #region Class Virtual Functions

        /// <summary>
        /// The location number is used as the tag name, so loc 5 reads tag "5".
        /// </summary>
        public virtual bool getBoolValue(int loc)
        {
            return CNIcomponent.getBoolFromXML(xml, loc.ToString());
        }
        /// <summary>
        /// Collects, in order and with duplicates, every closing tag name that parses as an int.
        /// The "diag_rslip" and "bill_rslip" sections are removed first. For example,
        /// "&lt;1&gt;a&lt;/1&gt;&lt;x&gt;b&lt;/x&gt;&lt;12&gt;c&lt;/12&gt;" gives [1, 12].
        /// </summary>
        public static int[] getIntsFromXML(string xml)
        {
            if (xml == null) return new int[0];
            xml = CNIcomponent.removeXML(xml, "diag_rslip");
            xml = CNIcomponent.removeXML(xml, "bill_rslip");
            List<int> retVals = new List<int>();

            int indS = xml.IndexOf("</");
            if (indS == -1)
            {
                return new int[0];
            }
            // indE marks the '>' ending the closing tag, and the name lies between "</" and it.
            int indE = xml.IndexOf('>', indS);
            while (indS != -1)
            {
                try
                {
                    try
                    {
                        string valStr = xml.Substring(indS + 2, indE - indS - 2);
                        // An empty closing tag "</>" is skipped by moving to the next one.
                        if (valStr.Length == 0)
                        {
                            indS = xml.IndexOf("</", indE);
                            if (indS == -1)
                            {
                                continue;
                            }
                            indE = xml.IndexOf('>', indS);
                            continue;
                        }

                        int val;
                        // TryParse rejects names that are not numbers and values outside the int
                        // range, and such names are dropped.
                        if (int.TryParse(valStr, out val))
                            retVals.Add(val);
                    }
                    catch (System.OverflowException)
                    {
                        Logger.Write("error: " + StringExtensions.DoSubString(xml, indS + 2, indE));
                    }
                    indS = xml.IndexOf("</", indE);
                    if (indS == -1)
                    {
                        continue;
                    }
                    indE = xml.IndexOf('>', indS);
                }
                catch (Exception)
                {
                }
            }
            return retVals.ToArray();
        }
        /// <summary>
        /// Appends a tab name to the "sts" list unless it is already there. With null xml, a new
        /// list holding just this tab is created.
        /// </summary>
        public void addPage(string name)
        {
            if (xml == null)
            {
                xml = "<sts><st0>" + name + "</st0><numst>1</numst></sts>";
                return;
            }
            string sts = CNIcomponent.getStrFromXML(xml, "sts");
            if (sts == null) sts = "";

            // The duplicate test looks for the name as the full content of any tag inside sts.
            if (sts.IndexOf(">" + name + "</") != -1) return;
            int numVal = CNIcomponent.getIntFromXML(sts, "numst");

            // New tabs take the next index. With numst 2, the name goes into "st2" and numst
            // becomes 3.
            sts += CNIcomponent.makexml(name, "st" + numVal);
            sts = CNIcomponent.updateXML(sts, "numst", Convert.ToString(numVal + 1));

            xml = CNIcomponent.updateXML(xml, "sts", sts);
        }
        #endregion

        /// <summary>
        /// Returns null for a null control. Otherwise it concatenates the input XML of every child,
        /// then appends the Tag. displaySpecRX stores the extra-info XML in Tag, so that
        /// information is carried into the result.
        /// </summary>
        public static string getMedComp(Control tp)
        {
            StringBuilder returnVal = new StringBuilder();
            if (tp == null)
            {
                return null;
            }
            for (int i = 0; i < tp.Controls.Count; i++)
                returnVal.Append(addValues(tp.Controls[i]));
            if (tp.Tag != null) returnVal.Append(tp.Tag);
            return returnVal.ToString();
        }

        /// <summary>
        /// Copies each non-empty ExtraInfo tag into a new fragment, in enum order. The result is
        /// null rather than "" when none is found.
        /// </summary>
        public static string getExtraInfo(string xml)
        {
            StringBuilder sb = new StringBuilder();
            string[] names = Enum.GetNames(typeof(MedComp.ExtraInfo));
            for (int i = 0; i < names.Length; i++)
            {
                string val = CNIcomponent.getStrFromXML(xml, names[i]);
                if (!string.IsNullOrEmpty(val))
                    sb.Append(CNIcomponent.makexml(val, names[i]));
            }
            if (sb.Length > 0) return sb.ToString(); else return null;

        }
        /// <summary>
        /// Clears the group box and keeps the extra-info fragment in Tag for getMedComp to append
        /// later. It then hands every numeric tag's number and value to setSPValue.
        /// </summary>
        public static void displaySpecRX(Control gbSPrx, string xml)
        {
            NORMETOAdmin.clear(gbSPrx, true);
            int[] numVal = getIntsFromXML(xml);
            string eInfo = getExtraInfo(xml);

            gbSPrx.Tag = eInfo;
            for (int i = 0; i < numVal.Length; i++)
            {
                setSPValue(numVal[i], CNIcomponent.getStrFromXML(xml, numVal[i].ToString()), gbSPrx);
            }
        }

        /// <summary>
        /// Like getMedComp but returns {tag, text} pairs. A direct child named "clOrderPanel1" is
        /// skipped, and Tag is not included.
        /// </summary>
        public static string[][] getMedCompVals(Control tp)
        {
            if (tp == null) return null;

            List<string[]> returnVal = new List<string[]>();
            Control.ControlCollection colItems = tp.Controls;
            int count = colItems.Count;
            for (int i = 0; i < count; i++)
            {
                if (colItems[i].Name == "clOrderPanel1")
                    continue;
                string[][] val = addValuesVal(colItems[i]);
                if (val == null) continue;
                for (int j = 0; j < val.Length; j++)
                    returnVal.Add(val[j]);
            }
            return returnVal.ToArray();
        }

        #region Summaries

        /// <summary>
        /// Collects every closing tag name in order except "repType". For example,
        /// "&lt;a&gt;1&lt;/a&gt;&lt;repType&gt;x&lt;/repType&gt;" gives ["a"], and null gives an
        /// empty array.
        /// </summary>
        public static string[] getStrsFromXML(string xml)
        {
            if (xml == null)
            {
                return new string[0];
            }
            List<string> retVals = new List<string>();

            int indS = xml.IndexOf("</");
            while (indS != -1)
            {
                int indE = xml.IndexOf('>', indS);
                try
                {
                    string valStr = StringExtensions.DoSubString(xml, indS + 2, indE);
                    if (!valStr.Equals("repType"))
                        retVals.Add(valStr);
                    indS = xml.IndexOf("</", indE);
                    if (indS == -1)
                    {
                        continue;
                    }
                    indE = xml.IndexOf('>', indS);
                }
                catch (Exception) { }
            }
            return retVals.ToArray();
        }
        /// <summary>
        /// Without an "sts" block, lists the prescription slots present as 1-based labels, such as
        /// "SP 1,CL 2". It checks SP0 to SP3 and CL0 to CL2. With a tab list, it joins the names
        /// stored in the st tags.
        /// </summary>
        public virtual string getSummary()
        {
            string sts = CNIcomponent.getStrFromXML(xml, "sts");
            StringBuilder returnVal = new StringBuilder();
            if (sts == null)
            {
                string sp = CNIcomponent.getStrFromXML(xml, "SP");
                if (sp != null)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (CNIcomponent.getStrFromXML(sp, "SP" + i) != null)
                        {
                            returnVal.Append("SP ").Append(i + 1).Append(",");
                        }
                    }
                }
                string cl = CNIcomponent.getStrFromXML(xml, "CL");
                if (cl != null)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (CNIcomponent.getStrFromXML(cl, "CL" + i) != null)
                        {
                            returnVal.Append("CL ").Append(i + 1).Append(",");
                        }
                    }
                }
            }
            else
            {
                int numOfTabs = CNIcomponent.getIntFromXML(sts, "numst");
                for (int i = 0; i < numOfTabs; i++)
                {
                    // Tab names are read from the whole xml rather than from the sts block. For
                    // example, numst 2 with st0 "A" and st1 "B" gives "A,B".
                    returnVal.Append(CNIcomponent.getStrFromXML(xml, "st" + i)).Append(",");
                }
            }

            if (returnVal.Length > 0)
            {
                // Drops the trailing comma left by the loops.
                returnVal.Length--;
            }

            return returnVal.ToString();
        }
        #endregion

        /// <summary>
        /// First adds any tab from temp_mc that this record lacks, then merges temp_mc's numeric
        /// tags into this xml. Code values live in a tag of the same number with an "r" suffix.
        /// </summary>
        public void mergeMC(MedComp temp_mc)
        {
            string[] tabsRes = getTabs();
            string[] tempTabsR = temp_mc.getTabs();
            if (tempTabsR != null)
            {
                for (int i = 0; i < tempTabsR.Length; i++)
                {
                    bool add = false;
                    for (int j = 0; j < tabsRes.Length; j++)
                        if (tempTabsR[i].Equals(tabsRes[j]))
                        {
                            // add becomes true when the tab already exists here, so only missing
                            // tabs reach addPage.
                            add = true;
                            break;
                        }
                    if (!add)
                    {
                        addPage(tempTabsR[i]);
                    }
                }
            }
            int[] nums = getIntsFromXML(temp_mc.xml);

            for (int i = 0; i < nums.Length; i++)
            {
                string val = this.getValue(nums[i]);
                string codeVal = this.getCodeValue(nums[i]);
                // An empty local value is replaced by the other record's value and code. Equal
                // values are left alone.
                if (string.IsNullOrEmpty(val))
                {
                    xml = CNIcomponent.updateXML(xml, nums[i].ToString(), temp_mc.getValue(nums[i]));
                    xml = CNIcomponent.updateXML(xml, nums[i].ToString() + "r", temp_mc.getCodeValue(nums[i]));
                }
                else if (!val.Equals(temp_mc.getValue(nums[i])))
                {
                    if (!string.IsNullOrEmpty(codeVal))
                    {
                        // When this record has a code, differing values are joined with " | ", and
                        // the codes are merged only if the other record also has one. Without a
                        // code, the values are joined with ", "; for example, "a" and "b" give "a,
                        // b".
                        xml = CNIcomponent.updateXML(xml, nums[i].ToString(), val + " | " + temp_mc.getValue(nums[i]));
                        if (!string.IsNullOrEmpty(temp_mc.getCodeValue(nums[i])))
                            xml = CNIcomponent.updateXML(xml, nums[i].ToString() + "r", addCodes(codeVal, temp_mc.getCodeValue(nums[i])));
                    }
                    else
                        xml = CNIcomponent.updateXML(xml, nums[i].ToString(), val + ", " + temp_mc.getValue(nums[i]));
                }
            }
        }
        /// <summary>
        /// Removes one outer bracket pair from each code and joins them. For example, "[A, B]" and
        /// "C" give "[A, B, C]".
        /// </summary>
        private static string addCodes(string code1, string code2)
        {
            if (code1.StartsWith("[") && code1.EndsWith("]"))
                code1 = code1.Substring(1, code1.Length - 2);
            if (code2.StartsWith("[") && code2.EndsWith("]"))
                code2 = code2.Substring(1, code2.Length - 2);
            return "[" + code1 + ", " + code2 + "]";
        }

        #region MedComp Summary

        /// <summary>
        /// Each vals entry is either a literal ("*" prefix, appended as is), a tag joined without a
        /// space ("-" prefix) or a tag preceded by a space. Only when zenvedex is set do missing tags
        /// get placeholders.
        /// </summary>
        private static string getMCSum(string xml, string[] vals, bool zenvedex)
        {
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < vals.Length; i++)
            {
                if (vals[i].StartsWith("*"))
                {
                    str.Append(vals[i].Substring(1));
                    continue;
                }
                string prep = " ";
                if (vals[i].StartsWith("-"))
                {
                    prep = "";
                    // The prefix is stripped inside the caller's array, so the array is changed in
                    // place.
                    vals[i] = vals[i].Substring(1);
                }
                string val;
                if ((val = CNIcomponent.getStrFromXML(xml, vals[i])) != null)
                    str.Append(prep + val);
                else if (zenvedex)
                {
                    // The placeholders depend on fixed positions in the vals layout. Positions 1
                    // and 12 get "+0.00", 2 and 13 get "-0.00", 4 and 15 get "000" with no leading
                    // space, and every other position gets "-".
                    if (i == 2 || i == 13) str.Append(prep + "-0.00");
                    else if (i == 4 || i == 15) str.Append("000");
                    else if (i == 1 || i == 12) str.Append(prep + "+0.00");
                    else str.Append(prep + "-");
                }
            }
            string retVal = str.ToString();
            // For example, an OD slot with no tags builds "OD: +0.00-0.00x000 - - - - - -", which
            // becomes "OD: DS - - - - - -".
            retVal = retVal.Replace("+0.00-0.00x000", "DS");
            return retVal;
        }
        /// <summary>
        /// Each eye has its own layout: OD uses tags 1 to 9 and OS uses tags 11 to 19. Any other
        /// eyeType returns "".
        /// </summary>
        public static string getSPSummary(string xml, MedComp.eyeType et)
        {
            if (et == MedComp.eyeType.OD)
                return getMCSum(xml, new string[] { "*OD: ", "-1", "-2", "*x", "-3", "4", "5", "6", "7", "8", "9" }, true);
            else if (et == MedComp.eyeType.OS)
                return getMCSum(xml, new string[] { "*OS: ", "-11", "-12", "*x", "-13", "14", "15", "16", "17", "18", "19" }, true);

            return "";
        }
        /// <summary>
        /// Returns "None" when the SP block or the slot is missing. For OS, every tag number is
        /// shifted by 10, so tag 1 becomes 11. Tag 8 is not part of this layout.
        /// </summary>
        public static string getSPRX(string xml, int num, bool od)
        {
            string sp = CNIcomponent.getStrFromXML(xml, "SP");
            if (sp == null) return "None";
            string xml2 = CNIcomponent.getStrFromXML(sp, "SP" + num);
            if (xml2 == null) return "None";
            int val = 0;

            if (!od) val += 10;
            // For example, OD tags 1 = "-1.00", 3 = "90" and 9 = "62", with the rest missing, give
            // "-1.00-0.00x90 PD:62".
            return getSPSum(xml2, new string[][]{new string[]{(val+1).ToString(), "+0.00"}, 
                                        new string[]{(val+2).ToString(), "-0.00"}, 
                                        new string[]{(val+3).ToString(), "000", "x"},
                                        new string[]{(val+6).ToString(), "", " Add:"},
                                        new string[]{(val+4).ToString(), "", " VP:"}, 
                                        new string[]{(val+5).ToString(), "", " HP:"}, 
                                        new string[]{(val+7).ToString(), "", " SH:"}, 
                                        new string[]{(val+9).ToString(), "", " PD:"}});
        }
        /// <summary>
        /// Each row is {tag, default, optional prefix}. A missing or empty value falls back to the
        /// default, and the prefix is added only when the default is non-empty. A present value
        /// always gets its prefix.
        /// </summary>
        public static string getSPSum(string xml, string[][] data)
        {
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                string pre = "";
                if (data[i].Length > 2) pre = data[i][2];
                string val = CNIcomponent.getStrFromXML(xml, data[i][0]);
                if (val == null || val.Equals(""))
                {
                    if (!string.Equals(string.Empty, data[i][1]))
                        str.Append(pre + data[i][1]);
                }
                else
                    str.Append(pre + val);
            }
            return str.ToString();
        }
        /// <summary>
        /// Lists the slot's tags in the order getPatternFromXML returns them. Only tags starting
        /// with "O" are kept, and those of the other eye are dropped; for od, tags starting with
        /// "OS" are skipped.
        /// </summary>
        public static string getCLRX(string xml, int num, bool od)
        {
            string cl = CNIcomponent.getStrFromXML(xml, "CL");
            if (cl == null) return "None";
            string xml2 = CNIcomponent.getStrFromXML(cl, "CL" + num);
            if (xml2 == null) return "None";
            int val = 0;
            if (!od) val++;
            StringBuilder str = new StringBuilder();
            string[] toks = CNIcomponent.getPatternFromXML(xml2);
            foreach (string tok in toks)
            {
                if ((!od && tok.StartsWith("OD")) ||
                    (od && tok.StartsWith("OS")) ||
                    !tok.StartsWith("O"))
                    continue;

                string cval = CNIcomponent.getStrFromXML(xml2, tok);
                if (cval != null && !string.Equals(string.Empty, cval))
                    str.Append(cval + " / ");
            }
            if (str.Length == 0) return "None";
            // Removes the final " / ". For example, "OD_SPHERE" = "-2.00" and "OD_AXIS" = "180"
            // give "-2.00 / 180".
            str.Length -= 3;
            return str.ToString();
        }
        /// <summary>
        /// Calls the three-argument overload with false.
        /// </summary>
        public static string getCLSummary(string xml, MedComp.eyeType et)
        {
            return getCLSummary(xml, et, false);
        }
        #endregion

        #region TabFunctions
        #endregion

    }

}
