/*
 * Admin-facade methods, most of which forward to the shared Data layer, to the CrystalBean from
 * getCbean(false), or to numbered INI slots, logging several settings writes to the user log
 * first. The rest do work here: they save medical-record page layouts as XML or as a versioned
 * text block, deduplicate and filter patient and inventory lists, and widen combo-box drop-downs
 * to fit their widest entry. Others read a worksheet into a DataTable, parse code lists from
 * stored system files, and encrypt or decrypt with keys looked up by name. The search-criteria
 * list and DebugMode are cached in fields on first read, so the first read decides what later
 * reads return, unless DebugMode is assigned directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Drawing;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using NORMETO.VSP;
using NORMETO.VSP.Interface;
using System.Linq;
using Export;
using normeto.opti.utilities;
using System.ComponentModel;
using normeto.opti.allscript;

namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Builds one XML document with root "fps" holding every RecTabPage (skipped when rtp is
        /// null) and then every FieldPage, and stores it according to mrdt. fp must not be null,
        /// since its length is read unconditionally. For any type other than Local or Arra the
        /// document is built but nothing is stored.
        /// </summary>
        public void writePageFiles(RecTabPage[] rtp, FieldPage[] fp, MedRecDataType mrdt)
        {
            XmlDocument md = new XmlDocument();
            XmlElement fgroups = md.CreateElement("fps");
            md.AppendChild(fgroups);
            if (rtp != null)
                for (int j = 0; j < rtp.Length; j++)
                    RecTabPage.writeXML(md, rtp[j]);
            for (int i = 0; i < fp.Length; i++)
            {
                FieldPage.writeXML(md, fp[i]);
            }

            if (mrdt == MedRecDataType.Local)
            {
                if (storeMedRecsinXML)
                    Data.updateINIFile(3, 1, md.InnerXml);
                else
                {
                    // Any failure while building or writing the text form is logged and swallowed,
                    // so the caller gets no sign that the layout was not saved.
                    try
                    {
                        StringBuilder sb = new StringBuilder();

                        // The new version is one above the stored one. The header is
                        // "version,recTabCount,fieldPageCount,date", followed by one
                        // CRLF-terminated line per RecTabPage and then per FieldPage, in array
                        // order. Example: stored version 4 with 2 tab pages and 5 field pages
                        // writes version 5, a header starting "5,2,5," and seven page lines.
                        int version = Data.getINIversion(3) + 1;
                        sb.Append(version).Append(",").Append(rtp.Length).Append(',').Append(fp.Length).Append(',').Append(getCurrentDate()).Append("\r\n");

                        for (int i = 0; i < rtp.Length; i++)
                        {
                            sb.Append(rtp[i].writeINI()).Append("\r\n");
                        }
                        for (int i = 0; i < fp.Length; i++)
                        {
                            sb.Append(fp[i].writeINI()).Append("\r\n");
                        }

                        string medStr = sb.ToString();

                        Data.updateINIFile(3, version, medStr);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteError(e);
                    }
                }
            }
            else if (mrdt == MedRecDataType.Arra)
            {
                // Arra layouts go to slot 56 when a company is loaded with newArra set, and to
                // slot 35 otherwise, including when company is null. Both branches write version
                // 1.
                if (company != null && company.newArra)
                {
                    Data.updateINIFile(56, 1, md.InnerXml);
                }
                else
                {
                    Data.updateINIFile(35, 1, md.InnerXml);
                }
            }
        }

        public void writePatientDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.PatientDefaults);
        }

        /// <summary>
        /// Logs the requested value but stores its inverse, so slot 16 holds the opposite of val.
        /// </summary>
        public bool writePatMemory(bool val)
        {
            addUserLog(LogAction.Modify, LogModify.PatMatchMemory, val.ToString(), 2, 0);
            return Data.updateINIFile(16, 0, DataBean.getBool(!val).ToString());
        }

        /// <summary>
        /// Used to set the "Patient First/Last always show nicknames" checkbox state
        /// </summary>
        /// <param name="val">The value to set the checkbox to, where true = checked</param>
        /// <returns></returns>
        public bool writePatNickname(bool val)
        {
            // Unlike writePatMemory, the value is stored as given and no user-log entry is
            // written.
            return Data.updateINIFile(26, 0, DataBean.getBool(val).ToString());
        }

        public void writePaymentReportCustom(string[][] data)
        {
            writeIniFile(data, INI_FID_Types.PaymentReportCustom);
        }

        public bool writeSchedColors(string temp)
        {
            addUserLog(LogAction.Modify, LogModify.SchedulerColor, null, 2, 0);

            return data.updateINIFile(7, 0, temp);
        }

        public bool writeSchedPageDefs(string temp)
        {
            addUserLog(LogAction.Modify, LogModify.SchedulerPageDefs, null, 3, 0);
            return Data.updateINIFile(14, 0, temp);
        }

        public void writeSPDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.SPDefaults);
        }

        public bool writeTaskPageDefs(string temp)
        {
            return Data.updateINIFile(22, 0, temp);
        }

        public bool writeVWURL(string xml)
        {
            // The URL change is logged without a detail value and goes to writeVWData slot 1,
            // while writeVWXML logs the XML itself and uses slot 0.
            addUserLog(LogAction.Modify, LogModify.VWURL, null, 3, 0);
            return Data.writeVWData(1, xml);
        }

        public bool writeVWXML(string xml)
        {
            addUserLog(LogAction.Modify, LogModify.VWXML, xml, 3, 0);
            return Data.writeVWData(0, xml);
        }

        public string read4PatientCare()
        {
            // A missing or empty slot 24 falls back to "<a>0</a>", so callers always get an XML
            // fragment and never null.
            string temp = Data.getINIdata(24);
            if (temp == null || temp.Equals(""))
                return "<a>0</a>";
            return temp;
        }

        /// <summary>
        /// Reads and writes of each setting share one slot number, for example 24 here and in
        /// read4PatientCare, so both sides must use the same number.
        /// </summary>
        public bool write4PatientCare(string vals)
        {
            return Data.updateINIFile(24, 1, vals);
        }

        public bool writeEyeCor(string vals)
        {
            return Data.updateINIFile(25, 1, vals);
        }

        public string readEyeCor()
        {
            // Same fallback pattern for slot 25: a fixed default fragment is returned when nothing
            // is stored.
            string temp = Data.getINIdata(25);
            if (temp == null || temp.Equals(""))
                return "<a>0</a><b>Z:\\Nteon\\Contacts-Resource</b>";
            return temp;
        }

        public string[][] readPaymentReportCustom()
        {
            return readIniFile(INI_FID_Types.PaymentReportCustom, 6);//6 specifies 6 fields for each payment report custom field
        }

        /// <summary>
        /// Null becomes the empty string. Otherwise only the date part is kept, as zero-padded
        /// year-month-day, dropping the time.
        /// </summary>
        public static string storeDate(DateTime? dt)
        {
            if (dt == null)
                return "";
            return dt.Value.ToString("yyyy-MM-dd");
        }

        public Invoice[] getInsRecAsOf(DateTime date, System.ComponentModel.BackgroundWorker bw,
            out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return getInsRecAsOf(0, date, bw, out alAddWrapList);
        }

        public Invoice[] getInsRecAsOf(int acctid, DateTime date, System.ComponentModel.BackgroundWorker bw,
            out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.getInsRecAsOf(acctid, date, bw, out alAddWrapList);
        }

        public Pat[] getPats(int[] acctids, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getPats(acctids, out alAddWrap);
        }

        public Patient[] getPatsFromFamilyId(int familyid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getPatsFromFamilyId(familyid, out alAddWrap);
        }

        public List<Patient> getPatsMatching(string firstName, string lastName, string address, string phoneNumber, 
            bool matchSelected, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Copies the array into a new list. A null result from the data layer yields an empty
            // list rather than null, so callers can iterate without a check.
            Patient[] pats = Data.getPatsMatching(firstName, lastName, address, phoneNumber, matchSelected, out alAddWrap);

            List<Patient> newPatList = new List<Patient>();

            if (pats != null)
            {
                foreach (Patient pat in pats)
                    newPatList.Add(pat);
            }

            return newPatList;
        }

        /// <summary>
        /// SearchByPatient names returns a list with duplicate acctids, this function removes those duplicates. 
        /// We created this because the duplicates caused the insurance search on payments screen to query 
        /// for the same patient information multiple times and crash if there were enough same patients. 
        /// </summary>
        public List<Patient> removeDuplicatePats(List<Patient> pats)
        {
            // Keeps the first occurrence of each acctid and removes later ones in place, returning
            // the same list instance with the kept items in their original order. After a
            // RemoveAt, the index past the removed slot is stepped back so the item that shifted
            // into it is not skipped. Example: acctids [5,7,5,5]. At i=0 the match at x=2 is
            // removed and x drops to 1; the next 5, now at x=2, is removed too, leaving [5,7].
            // pats must not be null, and the time grows with the square of the count.
            for (int i = 0; i < pats.Count; i++)
            {
                Patient pat = pats[i];
                for (int x = 0; x < pats.Count; x++)
                {   
                    if (i == x)
                    {//Same Object in list An object with itself. 
                        continue;
                    }
                    Patient compare = pats[x];
                    if (pat.acctid == compare.acctid)
                    {
                        pats.RemoveAt(x);
                        if (x < i)
                            i--;
                        else if (i < x)
                            x--;
                    }
                }
            }
            return pats;
        }

        public Billing[] getBillsFromProcID(string procId)
        {
            return Data.getBillsFromProcID(procId);
        }

        public int saveRSlipGroups(RSlipGroup[] groups)
        {
            return Data.saveRslipGroups(groups);
        }

        public int deleteRslipGroups()
        {
            return Data.deleteRslipGroups();
        }


        public RSlipGroup[] getRSlipGroups()
        {
            return getRSlipGroups(true, true);
        }

        public RSlipGroup[] getRSlipGroups(bool diag, bool billing)
        {
            return Data.getRSlipGroups(diag, billing);
        }

        public Contact[] getAllContacts()
        {
            // Fetches every inventory item of type Contact and lets Contact.getContacts turn them
            // into contacts.
            return Contact.getContacts(Data.getAllInventoryItems(InventoryItemType.Contact));
        }

        public string[] SearchCriteria
        {
            get
            {
                // Built once and cached in _SearchCriteria. The array order is the index space
                // returned by getOriginalSearchCriteriaIndex, so inserting or reordering entries
                // shifts the index of a criterion.
                if (_SearchCriteria == null)
                {
                    _SearchCriteria = new string[] {"Last, First", "First Last", "Account ID", "Address", "Birthday", 
                        "Nickname Last", "Phone Number", "SSN", "Email", "Insurance ID", "Invoice ID", "*EMR ID", "*POS ID", 
                        "Wild card", "Birthday - Full"};

                    // Entry 7 becomes "*SSN" only when patient-defaults row 23 has a second value
                    // that begins with "*". Each length and null check guards against a short or
                    // partial defaults table. This runs once, so a later change to that default is
                    // not picked up by this getter once the array exists.
                    string[][] vals = Admin.readPatientDefaults();
                    if (vals.Length > 23 && vals[23] != null && vals[23].Length > 1 && vals[23][1] != null
                        && vals[23][1].StartsWith("*"))
                        _SearchCriteria[7] = "*SSN";//display ssn with privacy indication in patient search screen
                }
                return _SearchCriteria;
            }
        }

        public int getOriginalSearchCriteriaIndex(string criteria)
        {
            // A linear, exact, case-sensitive match. An unknown criterion returns 0, the same
            // index as "Last, First", so a miss cannot be told apart from the first entry.
            for (int i = 0; i < SearchCriteria.Length; i++)
                if (SearchCriteria[i].Equals(criteria))
                    return i;

            return 0;
        }

        public int getAcctidFromEppointidPatients(int eppointid)
        {
            // Ids of 1 or less are not looked up and give 0.
            if (eppointid > 1)
                return Data.getAcctidFromEppointidPatients(eppointid);

            return 0;
        }

        #region AdjustComboWidthToText

        /// <summary>
        /// A maxWidth of -1 means no upper limit.
        /// </summary>
        public static void AdjustComboWidthToText(ComboBox target)
        {
            AdjustComboWidthToText(target, -1);
        }

        public static void AdjustComboWidthToText(ComboBox target, int maxWidth)
        {
            if (target != null && !target.IsDisposed)
            {
                // Starting from the current DropDownWidth means this only widens the list and
                // never narrows it. Each item's text is measured with the control's font. The
                // scroll bar width is added when there are more items than MaxDropDownItems,
                // because the bar then takes space from the text.
                int newWidth = target.DropDownWidth;
                Graphics graphics = target.CreateGraphics();
                Font font = target.Font;

                int verticalScrollBarWidth = ((target.Items.Count > target.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0);
                int newWidthTemp = 0;
                foreach (var item in target.Items)
                {
                    if (item is DownloadItem)
                    {
                        DownloadItem di = (DownloadItem)item;
                        newWidthTemp = (int)graphics.MeasureString(di.Name, font).Width + verticalScrollBarWidth;
                    }
                    else
                    {
                        string toStr = item.ToString();

                        // When DisplayMember is set, the text comes from a public property of that
                        // name, or else from a public field; if neither exists, ToString() is
                        // kept. A failure such as a null member value is logged, and the
                        // ToString() text is used.
                        if (target.DisplayMember != "" && target.DisplayMember != null)
                        {
                            try
                            {
                                Type objType = item.GetType();

                                System.Reflection.PropertyInfo pi = objType.GetProperty(target.DisplayMember);
                                if (pi != null)
                                    toStr = pi.GetValue(item, null).ToString();
                                else
                                {
                                    System.Reflection.FieldInfo fi = objType.GetField(target.DisplayMember);
                                    if (fi != null)
                                        toStr = fi.GetValue(item).ToString();
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.WriteError(e);
                            }
                        }

                        newWidthTemp = (int)graphics.MeasureString(toStr, font).Width + verticalScrollBarWidth;
                    }

                    if (newWidth < newWidthTemp)
                    {
                        newWidth = newWidthTemp;
                    }
                    // The cap is applied inside the loop, so it takes effect only when there is at
                    // least one item. Example: width 120 and an item measuring 150 with a 17-pixel
                    // scroll bar gives 167; a maxWidth of 160 clamps that to 160.
                    if ((maxWidth != -1) && (newWidth > maxWidth))
                    {
                        newWidth = maxWidth;
                    }
                }
                target.DropDownWidth = newWidth;
            }
        }

        public static void AdjustComboWidthToText(DataGridViewComboBoxColumn target, int maxWidth)
        {
            List<string> itemsCollection = null;

            // A DataTable source with DisplayMember set is read from that column of each row,
            // skipping empty values. Otherwise the column's Items are used: strings as is,
            // DownloadItem by its Name, and other objects by their DisplayMember value or
            // ToString().
            if (!string.IsNullOrEmpty(target.DisplayMember) && (target.DataSource != null) &&
                (target.DataSource is DataTable) && ((DataTable)target.DataSource).NotNullOrEmpty())
            {
                DataTable dt = (DataTable)target.DataSource;

                foreach (DataRow dataRow in dt.Rows)
                {
                    string val = dataRow.getStringValueForColumn(target.DisplayMember);
                    if (string.IsNullOrEmpty(val))
                        continue;

                    ValneVo.Add<string>(ref itemsCollection, val);
                }
            }
            else if ((target.Items != null) && (target.Items.Count > 0))
            {
                foreach (object item in target.Items)
                {
                    if (item is string)
                        ValneVo.Add<string>(ref itemsCollection, (string)item);
                    else if (item is DownloadItem)
                    {
                        DownloadItem dl = (DownloadItem)item;
                        if (string.IsNullOrEmpty(dl.Name))
                            continue;

                        ValneVo.Add<string>(ref itemsCollection, dl.Name);
                    }
                    else if (!string.IsNullOrEmpty(target.DisplayMember))
                    {
                        object obj = IxdeLor.GetPropValue(item, target.DisplayMember);
                        if (obj == null)
                            continue;

                        ValneVo.Add<string>(ref itemsCollection, obj.ToString());
                    }
                    else
                        ValneVo.Add<string>(ref itemsCollection, item.ToString());
                }
            }

            int newWidth = target.DropDownWidth;

            // When no text was collected, including an empty table or item list, the width is left
            // as it was.
            if (itemsCollection.NotNullOrEmpty())
            {
                // Measures with the grid's graphics and font, since the column itself has no
                // drawing surface.
                Graphics graphics = target.DataGridView.CreateGraphics();
                Font font = target.DataGridView.Font;

                int verticalScrollBarWidth = ((itemsCollection.Count > target.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0);
                int newWidthTemp = 0;

                foreach (string str in itemsCollection)
                {
                    newWidthTemp = (int)graphics.MeasureString(str, font).Width + verticalScrollBarWidth;

                    if (newWidth < newWidthTemp)
                        newWidth = newWidthTemp;

                    // Unlike the ComboBox overload, the loop stops at the first item that reaches
                    // the cap, because no later item can change the result. As there, the width
                    // never shrinks below its starting value.
                    if ((maxWidth != -1) && (newWidth > maxWidth))
                    {
                        newWidth = maxWidth;
                        break;
                    }
                }
            }

            target.DropDownWidth = newWidth;
        }

        #endregion

        /// <summary>
        /// Keeps each item that matches every filter pair in old_vals, where [0] is the key passed
        /// to getValue and [1] the required value. Values are compared case-insensitively, and
        /// "&lt;ALL&gt;" matches anything; a null old_vals keeps every item. From the kept items it
        /// collects the distinct values of field new_pat, also case-insensitively, preserving the
        /// first-seen spelling and order. Example: kept items whose new_pat values are "Red", "red"
        /// and "Blue" give ["Red","Blue"].
        /// </summary>
        public static string[] getUnique(InventoryClass[] items, string new_pat, string[][] old_vals)
        {
            List<string> new_vals = new List<string>();
            for (int i = 0; i < items.Length; i++)
            {
                bool add = true;
                if (old_vals != null)
                {
                    for (int x = 0; x < old_vals.Length; x++)
                    {
                        if (old_vals[x][1] != "<ALL>" && old_vals[x][1].ToLower() != items[i].getValue(old_vals[x][0]).ToLower())
                        {
                            add = false;
                            break;
                        }
                    }
                }
                if (add)
                {
                    string temp = items[i].getValue(new_pat);
                    bool found = false;
                    for (int q = 0; q < new_vals.Count; q++)
                    {
                        if (new_vals[q].ToLower() == temp.ToLower())
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found) new_vals.Add(temp);
                }
            }
            return new_vals.ToArray();
        }

        public MedCompLog[] getMedCompLog(int acctid, DateTime? date, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedCompLog(acctid,date, out alAddWrap);
        }

        public InventoryObject getInventoryItem(string rfid)
        {
            return Data.getInventoryItem(rfid);
        }

        public InventoryObject getInventoryItem(int cniframeid, long upc, string rfid)
        {
            return Data.getInventoryItem(cniframeid, upc, rfid);
        }

        public InventoryObject getInventoryItem(long itemID)
        {
            return Data.getInventoryItem(itemID);
        }

        public bool createInvTrans(InventoryTrans it)
        {
            // Works as an upsert. An id of 0, or an id with no stored transaction, creates a new
            // record; any other id updates the existing one.
            if (it.id == 0 || Data.getInventoryTrans(it.id) == null)
                return Data.createInventoryTrans(it);
            else return Data.updateInventoryTrans(it);
        }

        public List<InventoryObject> getInventoryItems(int invTransID)
        {
            return Data.getInventoryItems(invTransID);
        }

        public List<InventoryObject> getInventoryItems(int cniframeid, long upc, InventoryItemType type, InventoryItemStatus status)
        {
            return Data.getInventoryItems(cniframeid, upc, type, status);
        }

        public List<InventoryObject> getInventoryItems(InventoryClass item, InventoryItemStatus status)
        {
            // Expands the item into its frame id, UPC number and item type before the lookup.
            return getInventoryItems(item.cniframeid, item.UpcNum, item.itemType, status);
        }

        public bool updateInventoryItem(InventoryObject item)
        {
            return Data.updateInventoryItem(item);
        }

        public List<InventoryObject> getInventoryTransItems(int invoiceid, int transid, bool isReturn)
        {
            return Data.getInventoryTransItems(invoiceid, transid, isReturn);
        }

        public List<InventoryTrans> getInventoryTransByUpc(int cniframeid, long upc)
        {
            // Shorthand with no date ranges, no worker and assocAcctid false.
            return getInventoryTransByUpc(cniframeid, upc, null, null, null, null, null, false);
        }

        public List<InventoryTrans> getInventoryTransByUpc(int cniframeid, long upc, DateTime? start, DateTime? end, DateTime? effectiveStart, DateTime? effectiveEnd,
            BackgroundWorker bw, bool assocAcctid)
        {
            return Data.getInventoryTransByUpc(cniframeid, upc, start, end, effectiveStart, effectiveEnd, bw, assocAcctid);
        }

        public List<InventoryTrans> getInventoryTrans(DateTime? start, DateTime? end, BackgroundWorker bw)
        {
            // Shorthand with no effective-date range, all item types and assocAcctid false.
            return getInventoryTrans(start, end, null, null, InventoryItemType.All, bw, false);
        }
        
        public List<InventoryTrans> getInventoryTrans(DateTime? start, DateTime? end, DateTime? effectiveStart, DateTime? effectiveEnd,
            InventoryItemType type, BackgroundWorker bw, bool assocAcctid)
        {
            return Data.getInventoryTrans(start, end, effectiveStart, effectiveEnd, type, bw, assocAcctid);
        }

        public InventoryTrans getInventoryTrans(int invoiceid, int transid)
        {
            return Data.getInventoryTrans(invoiceid, transid);
        }

        public List<InventoryObject> getInventoryItems()
        {
            return Data.getInventoryItems();
        }

        public InventorySettings readInventorySettings()
        {
            // Five fields per row are read for inventory settings. writeInventorySettings writes
            // getValues() back under the same INI type, so the row layouts of the two must agree.
            return new InventorySettings(readIniFile(INI_FID_Types.InventorySettings, 5));
        }

        public void writeInventorySettings(InventorySettings settings)
        {
            writeIniFile(settings.getValues(), INI_FID_Types.InventorySettings);
        }

        public void writePatientFolder(string rtb)
        {
            // Writes slot 29, the same slot readPatientFolder reads through Data.getINIdata.
            writeINIData(29, rtb);
        }

        public string readPatientFolder()
        {
           return Data.getINIdata(29);
        }

        public int getEmpidFromNPI(string npi)
        {
            Employee[] emps = getAllEmps(false, true);
            if (emps.Length == 0)
                return 1; //default to 1 if there are no employees in the system (should never happen)

            // Matching is exact and case-sensitive and skips employees with no NPI. Because both
            // fallbacks return a real id, a caller cannot tell an unknown NPI from a match.
            for (int i = 0; i < emps.Length; i++)
                if (emps[i].npi != null && emps[i].npi.Equals(npi))
                    return emps[i].empid;

            return emps[0].empid; //default to the first employee if the NPI wasn't found.
        }

        public bool getSelectPrint()
        {
            // Both print flags are read from the INI setting store, typed as bool.
            return IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Always_Select, null, null);
        }

        public bool getPrintPreview()
        {
            return IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Preview, null, null);
        }

        public static void outputSpreadsheet(ListView lv, string name)
        {
            outputSpreadsheet(lv, name, null);
        }

        public static void outputSpreadsheet(ListView lv, string name, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The copy is recorded in the audit log before the workbook is written, and only when
            // audit logging is on; alAddWrap is null when the short overload is used. name serves
            // as both the sheet name and the output name.
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, DataActionType.Copy, "Copying", "to Excel file");

            ExcelWorkbook book = new ExcelWorkbook();
            book.addSheet(lv, name);
            book.outputFile(name);
        }

        public DataTable readXcel(String filename, String tablename, String orderColumn, bool firstLineColNames)
        {
            try
            {
                // Opens the workbook through OLE DB. IMEX=1 reads mixed-type columns as text, and
                // HDR decides whether the first row supplies column names or counts as data.
                string connectionString;
                connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source="
                                 + filename
                                 + ";Extended Properties=\"Excel 8.0;IMEX=1;";
                if (firstLineColNames)
                    connectionString += "HDR=YES\"";
                else
                    connectionString += "HDR=NO\"";
                System.Data.OleDb.OleDbConnection cn = new
                    System.Data.OleDb.OleDbConnection(connectionString);
                cn.Open();

                //query the table:
                string sheet = tablename == null ? null : tablename.Replace("[", "").Replace("]", "");

                // connectionString is reused to hold the query text. Square brackets are stripped
                // from the sheet and column names so the names fit inside the bracketed
                // identifiers, and the "$" suffix addresses a whole worksheet.
                connectionString = "Select * From [" + sheet + "$]";
                if (orderColumn != null) connectionString += " order by [" + sheet + "$].[" + orderColumn.Replace("[", "").Replace("]", "") + "]";

                System.Data.OleDb.OleDbDataAdapter cmd =
                   new System.Data.OleDb.OleDbDataAdapter(connectionString, cn);
                DataTable dt = new DataTable();
                cmd.Fill(dt);
                cn.Close();
                return dt;
            }
            catch (Exception e)
            {
                // Any failure, such as a missing file or sheet, shows a message box and returns an
                // empty DataTable instead of throwing.
                MessageBox.Show("Error:" + e.Message + ":" + filename);
            }
            return new DataTable();
        }       

        public int[] getPatIdsBdayBefore(DateTime date)
        {
            return Data.getPatIdsBdayBefore(date);
        }

        public MedCompLog[] getMedCompLogs(DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Short overload: account 0, XML included and no specific date.
            return getMedCompLogs(0, true, null, start, end, out alAddWrap);
        }

        public MedCompLog[] getMedCompLogs(int acctid, bool getXml, DateTime? mcDate, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedCompLogs(acctid, getXml, mcDate, start, end, out alAddWrap);
        }

        public MedCompLog[] getMedCompRxLogs(int acctid, bool getXml, DateTime? mcDate, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedCompRxLogs(acctid, getXml, mcDate, start, end, out alAddWrap);
        }

        public MedComp[] getMedCompWherePatBday(DateTime start, DateTime end, DateTime? bdayStart, DateTime? bdayEnd)
        {
            return Data.getMedCompWherePatBday(start, end, bdayStart, bdayEnd);
        }

        public string[] readCurrentF9sFileField(int fid)
        {
            // Scans the F9s of the combined template for the first entry with the given fid and
            // returns its first value row. An unknown fid yields an empty array.
            MedRecTemplate mrt = getTemplate(MedRecDataType.All);
            F9s[] f9s = mrt.F9sArray;

            for (int i = 0; i < f9s.Length; i++)
            {
                if (f9s[i].fid == fid)
                    return f9s[i].vals[0];
            }

            return new string[0];
        }

        public MedCompLog[] getMedCompLogsAllergy(int acctid, DateTime? date, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.getMedCompLogsAllergy(acctid, date, out alAddWrapList);
        }

        public List<BasicOrder> getMedRecDrugs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedRecDrugs(acctid, out alAddWrap);
        }

        public Patient[] getPatients(int[] acctids, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getPatients(acctids, out alAddWrap);
        }

        public Patient[] getPatients_old(int[] acctids, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getPatients_old(acctids, out alAddWrap);
        }

        public Patient[] getPatients2(int[] acctids, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getPatients2(acctids, bw, out alAddWrap);
        }

        public List<MedComp[]> getMedCompsSortById(DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedCompsSortById(start, end, out alAddWrap);
        }

        public bool writeMeaningfulUseMeasure(MeaningfulUseFieldType type, int[] acctids)
        {
            // The current employee id is recorded with the measure, or 0 when no employee is set.
            return Data.writeMeaningfulUseMeasure(type, currentEmp != null ? currentEmp.empid : 0, acctids);
        }

        public int[] readMeaningfulUseMeasure(MeaningfulUseFieldType type, DateTime start, DateTime end)
        {
            return Data.readMeaningfulUseMeasure(type, start, end);
        }

        public MU_Measure[] readMeaningfulUseMeasures(DateTime start, DateTime end)
        {
           return Data.readMeaningfulUseMeasures(start, end);
        }

        public WebFile[] getWebFiles(int acctid)
        {
            // Each web-file operation gets a CrystalBean from getCbean(false) and delegates to it;
            // this file keeps nothing between calls.
            CrystalBean cbean = getCbean(false);
            return cbean.getWebFiles(acctid);
        }

        public WebFile[] getWebFiles(DateTime? start, DateTime? end)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.getWebFiles(start, end);
        }

        public byte[] getWebFileData(int fileid)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.getWebFileData(fileid);
        } 

        public bool deleteWebFile(int fileid)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.deleteWebFile(fileid);
        }

        public static bool DebugMode
        {
            set { _debugMode = value; }
            get
            {
                // Computed on first read from whether getDebugVal() is positive, then cached.
                // Assigning the property replaces the cached value.
                if (_debugMode == null)
                    _debugMode = getDebugVal() > 0;

                return (bool)_debugMode;
            }
        }

        public bool uploadWebFiles(BackgroundWorker bw, int acctid, string fileloc, string desc, DateTime date, int empid, int locid, out int fileId)
        {
            // fileId stays -1 when the file cannot be read or no upload is attempted.
            fileId = -1;

            byte[] newFile = File.getBytesFromFile(fileloc, true);
            // If the file cannot be read, the message box appears only for one application source
            // type, but every caller gets false.
            if (newFile == null)
            {
                if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                    MessageBox.Show("Unable to open file: " + fileloc);// IMPORTANT stop running test scripts
                return false;
            }
            else
            {
                if (DebugMode)
                {
                    if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                        Logger.MessageBoxShow("recv bytes:" + newFile.Length);
                }

                // Only the file name, without its folder, is sent as the stored name.
                System.IO.FileInfo fi = new System.IO.FileInfo(fileloc);

                string name = fi.Name;
                if (DebugMode)
                    Logger.MessageBoxShow("name:" + name);

                fileId = uploadWebFiles(bw, acctid, newFile, name, desc, date, empid, locid);
                // A positive id counts as success and records an ElectronicAccess measure for the
                // account. Zero or a negative id returns false without recording.
                if (fileId > 0)
                {
                    writeMeaningfulUseMeasure(MeaningfulUseFieldType.ElectronicAccess, new int[] { acctid });
                    return true;
                }
                else
                    return false;
            }
        }

        public int uploadWebFiles(BackgroundWorker bw, int acctid, byte[] bytes, string filename, string desc, DateTime date, int empid, int locid)
        {
            CrystalBean cbean = getCbean(false);
            if (DebugMode)
                Logger.MessageBoxShow("created crystal bean");

            return cbean.uploadWebFiles(bw, acctid, filename, desc, date, bytes, empid, locid);
        }

        public bool setWebFileLink(int acctid, int fileid)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.setWebFileLink(acctid, fileid);
        }

        public bool deleteWebFileLink(int acctid, int fileid)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.deleteWebFileLink(acctid, fileid);
        }

        public bool updateOnlinePatientInfo(Patient pat)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.updateOnlinePatientInfo(pat);
        }

        public bool unlockAuthUser(int acctid, string username)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.unlockAuthUser(acctid, username);
        }

        public bool updateOnlinePatientUserPassword(Patient p, string username, string password, NORMETOErrorTracker errorTracker)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.updateOnlinePatientUserPass(p, username, password, errorTracker);
        }

        public bool checkWebFilePatientExists(int acctid, string onlineUserName)
        {
            CrystalBean cbean = getCbean(false);
            return cbean.checkWebFilePatientExists(acctid, onlineUserName, true);
        }

        public bool removeWebFilePatient(int acctid)
        {
            return getCbean(false).removeWebFilePatient(acctid);
        }

        public int getCurrentEmpid()
        {
            // 0 stands for no current employee, the same convention writeMeaningfulUseMeasure
            // uses.
            if (currentEmp == null)
                return 0;
            else
                return currentEmp.empid;
        }

        public List<LOINC_Code> readLoincCodes()
        {
            byte[] ba = Data.getSysFile(11);
            string ot = System.Text.Encoding.UTF8.GetString(ba);
            string[] lines = ot.Split('\n');
            List<LOINC_Code> toReturn = new List<LOINC_Code>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] line = GARMEMEX.CSV.readCSV(lines[i]);
                if (line.Length > 1)
                    toReturn.Add(new LOINC_Code(line[0], line[1]));
            }
            return toReturn;
        }

        public List<LOINC_Code> readLoincCodesOpto()
        {
            // Same parsing as readLoincCodes, but reads system file 100.
            byte[] ba = Data.getSysFile(100);
            string ot = System.Text.Encoding.UTF8.GetString(ba);
            string[] lines = ot.Split('\n');
            List<LOINC_Code> toReturn = new List<LOINC_Code>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] line = GARMEMEX.CSV.readCSV(lines[i]);
                if (line.Length > 1)
                    toReturn.Add(new LOINC_Code(line[0], line[1]));
            }
            return toReturn;
        }

        public static byte[] encrypt(byte[] ba)
        {
            // Turns the bytes into a string, one char per byte, so the string-based cipher can be
            // used, then turns the result back into bytes. Null or empty input becomes null before
            // encryption.
            RijndaelEnhanced rijndael = new RijndaelEnhanced(PassPhrase, InitVector);
            return StrToByteArray(rijndael.Encrypt(ByteArrayToStr(ba)));
        }

        public static string encrypt(string s)
        {
            // Uses the shared PassPhrase with the shared InitVector. The overload below takes
            // another pass phrase but still uses the shared vector.
            return encrypt(PassPhrase, s);
        }

        public static string encrypt(string passPhrase, string s)
        {
            RijndaelEnhanced rijndael = new RijndaelEnhanced(passPhrase, InitVector);
            return rijndael.Encrypt(s);
        }

        public static string ByteArrayToStr(byte[] bytes)
        {
            // Each byte becomes a char with the same code from 0 to 255, so the string is as long
            // as the array. Null or empty input gives null, not "".
            if (!NORMETOArray.NotNullOrEmpty<byte>(bytes))
                return null;
            char[] chars = new char[bytes.Length];
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)bytes[i];
            return new string(chars);
        }

        public static byte[] StrToByteArray(string text)
        {
            // The reverse of ByteArrayToStr. Each char is cast to byte, which keeps only its low 8
            // bits, so U+0141 becomes 0x41. Null or empty input gives null.
            if (String.IsNullOrEmpty(text))
            { return null; }
            char[] chars = text.ToCharArray();
            byte[] ba = new byte[chars.Length];
            for (int i = 0; i < chars.Length; i++)
                ba[i] = (byte)chars[i];
            return ba;
        }

        public static string PassPhrase
        {
            // This and each key property below look up a named value through getCrystalIPv6 on
            // every access; nothing is cached here.
            get
            {
                return getCrystalIPv6("PassPhrase");
            }
        }

        public static string InitVector
        {
            get
            {
                return getCrystalIPv6("InitVector");
            }
        }

        public static string Database
        {
            get
            {
                return getCrystalIPv6("Database");
            }
        }

        public static string RALNEDORUserID
        {
            get
            {
                return getCrystalIPv6("RALNEDORUserID");
            }
        }

        public static string RALNEDORPassword
        {
            get
            {
                return getCrystalIPv6("RALNEDORPassword");
            }
        }

        public static string SolvatorUserID
        {
            get
            {
                return getCrystalIPv6("SolvatorUserID");
            }
        }

        public static string SolvatorPassword
        {
            get
            {
                return getCrystalIPv6("SolvatorPassword");
            }
        }

        public static string RootPassword
        {
            get
            {
                return getCrystalIPv6("RootPassword");
            }
        }

        public static string OldUserID
        {
            get
            {
                return getCrystalIPv6("UserID");
            }
        }

        public static string OldPassword
        {
            get
            {
                return getCrystalIPv6("Password");
            }
        }

        public static string AuditLogPassPhrase
        {
            get
            {
                return getCrystalIPv6("AuditLog");
            }
        }

        public static string ApiPassPhrase
        {
            get { return getCrystalIPv6("Api"); }
        }
        public static string FhirServerIntegration_CompanyApiUserEncryptionKey
        {
            get { return getCrystalIPv6("FhirServerIntegration_CompanyApiUserEncryptionKey"); }
        }

        public static byte[] decrypt(byte[] ba)
        {
            // Mirrors encrypt(byte[]): the bytes become a one-char-per-byte string, are decrypted
            // with PassPhrase and InitVector, and are converted back to bytes.
            RijndaelEnhanced rijndael = new RijndaelEnhanced(PassPhrase, InitVector);
            return StrToByteArray(rijndael.Decrypt(ByteArrayToStr(ba)));
        }

        public static string decrypt(string str)
        {
            RijndaelEnhanced rijndael = new RijndaelEnhanced(PassPhrase, InitVector);
            return rijndael.Decrypt(str);
        }

        public static string decrypt(string passPhrase, string str)
        {
            // A custom pass phrase is combined with the shared InitVector, matching
            // encrypt(passPhrase, s), so text encrypted one way decrypts the other.
            RijndaelEnhanced rijndael = new RijndaelEnhanced(passPhrase, InitVector);
            return rijndael.Decrypt(str);
        }

        public PatReminder[] getPatReminders()
        {
            // Reminders are read against the current field definitions for all record types.
            return Data.getPatReminders(readCurrentFieldsFile(MedRecDataType.All));
        }

        public bool savePatReminder(PatReminder reminder)
        {
            return Data.savePatReminder(reminder);
        }
    }
}
