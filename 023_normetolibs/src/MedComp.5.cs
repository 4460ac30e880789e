/*
 * Reads and writes coded values and spectacle (SP) and contact lens (CL) prescription data kept in
 * the MedComp's XML string. It also builds a checkable context menu that puts one or many picked
 * values into a text box, and fills a ListView with prescription rows matched to frame and contact
 * orders. The rest are small value conversions. All XML access goes through CNIcomponent helpers
 * over nested elements: a section ("SP" or "CL") holds pages ("SP0", "CL1", ...), and each page
 * holds numbered or named fields. The menu methods share static state, NORMETOListTextBox.cm and
 * checkControl. showMulti sets them and addMulti/addMulti2 read them, so showMulti must run first.
 * Order matching sets usedFlag on each matched order, so that order is skipped by every later row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Windows.Forms;
using System.Drawing;
using normeto.libs;
using Microsoft.Ink;
using normeto.opti.allscript;
using static normeto.libs.IxdeLor;

namespace normeto.libs
{
    public partial class MedComp : NORMETOObject, I_ObjectReflection
    {
        /// <summary>
        /// Pairs two parallel lists by position. The value stored under fid is split on " | ", and
        /// the value stored under fid + "r" is split on ", ". Item i of each list feeds one Code.
        /// Returns null when both lists are empty, or when every position is blank on both sides.
        /// </summary>
        public List<Code> getCodeListForFid(int fid)
        {
            string codeStr = this.getValue(fid.ToString());
            List<string> vals = NORMETOString.Split(codeStr, new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
            string codeDescStr = this.getValue(fid.ToString() + "r");
            List<string> vals2 = NORMETOString.Split(codeDescStr, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(vals2) && !ValneVo.NotNullOrEmpty(vals)) return null;

            int val2Cnt = ValneVo.getCount(vals2);
            int valCnt = ValneVo.getCount(vals);
            int maxVals = 0;
            // Loops over the longer list, so the shorter side supplies whatever getValueAtIndex
            // gives past its end. For example, two pieces against three pieces gives three
            // iterations.
            if (val2Cnt > valCnt || val2Cnt == valCnt) maxVals = val2Cnt; else maxVals = valCnt;

            // Starts as null and is passed by ref to ValneVo.Add. If every position is skipped,
            // the method returns null, not an empty list.
            List<Code> codeList = null;
            for (int i = 0; i < maxVals; i++)
            {
                string codeDesc = ValneVo.getValueAtIndex(vals2, i);
                string code = ValneVo.getValueAtIndex(vals, i);
                if (string.IsNullOrEmpty(codeDesc) && string.IsNullOrEmpty(code))
                    continue;

                Code newc = new Code(codeDesc, code);
                ValneVo.Add(ref codeList, newc);
            }
            return codeList;
        }

        /// <summary>
        /// Uses the same parsing and pairing as getCodeListForFid, but returns only the first
        /// position where at least one side is non-empty, or null if there is none.
        /// </summary>
        public Code getCodeForFid(int fid)
        {
            string codeStr = this.getValue(fid.ToString());
            List<string> vals = NORMETOString.Split(codeStr, new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
            string codeDescStr = this.getValue(fid.ToString() + "r");
            List<string> vals2 = NORMETOString.Split(codeDescStr, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(vals2) && !ValneVo.NotNullOrEmpty(vals)) return null;

            int val2Cnt = ValneVo.getCount(vals2);
            int valCnt = ValneVo.getCount(vals);
            int maxVals = 0;
            if (val2Cnt > valCnt || val2Cnt == valCnt) maxVals = val2Cnt; else maxVals = valCnt;

            for (int i = 0; i < maxVals; i++)
            {
                string codeDesc = ValneVo.getValueAtIndex(vals2, i);
                string code = ValneVo.getValueAtIndex(vals, i);
                if (string.IsNullOrEmpty(codeDesc) && string.IsNullOrEmpty(code))
                    continue;

                return new Code(codeDesc, code);
            }
            return null;
        }

        /// <summary>
        /// Builds the two strings that writeCodes stores. Descriptions are joined with " | ", and
        /// code strings are joined with ", " inside square brackets. For example, (D1, C1) and (D2,
        /// C2) give "D1 | D2" and "[C1, C2]". Both outputs are null for a null or empty list.
        /// </summary>
        public static void getXmlValueFromCodeList(List<Code> codeList, out string descValue, out string codeValue)
        {
            descValue = null;
            codeValue = null;
            if (!ValneVo.NotNullOrEmpty(codeList)) return;
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            bool firstTime = true;
            for (int i = 0; i < codeList.Count; i++)
            {
                Code c = codeList[i];
                // A Code missing either its code string or its description is left out of both
                // strings, which keeps the two outputs the same length.
                if (string.IsNullOrEmpty(c.CodeStr) || string.IsNullOrEmpty(c.Description))
                    continue;

                firstTime = true;
                if (sb1.Length > 0) sb1.Append(" | ");
                sb1.Append(c.Description);
                if (sb2.Length == 0) sb2.Append("["); else sb2.Append(", ");
                sb2.Append(c.CodeStr);
            }
            if (firstTime) sb2.Append("]");

            descValue = sb1.Length > 0 ? sb1.ToString() : null;
            codeValue = sb2.Length > 0 ? sb2.ToString() : null;
        }

        /// <summary>
        /// Writes the descriptions under fid and the bracketed codes under fid + "r", the same two
        /// keys getCodeListForFid reads.
        /// </summary>
        public void writeCodes(int fid, List<Code> codeList)
        {
            string normalFid = null;
            string specialFid = null;
            getXmlValueFromCodeList(codeList, out normalFid, out specialFid);
            xml = CNIcomponent.updateXML(xml, fid.ToString(), normalFid);
            xml = CNIcomponent.updateXML(xml, fid.ToString() + "r", specialFid);
        }

        /// <summary>
        /// ItemClicked handler used while the shared menu is in multi-select mode; addMulti
        /// attaches it. Each click flips the item's check mark. Separators, items whose tag is
        /// marked Ignore, and the send item are left unchanged, so the send item never ends up in
        /// the joined result.
        /// </summary>
        public static void check(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem is ToolStripSeparator) return;
            ToolStripMenuItem tsmi = (ToolStripMenuItem)e.ClickedItem;
            if (tsmi.Tag != null && tsmi.Tag is NORMETOListTextBox.ToolStripMenuItem_Tag)
            {
                NORMETOListTextBox.ToolStripMenuItem_Tag tsmi_t = (NORMETOListTextBox.ToolStripMenuItem_Tag)tsmi.Tag;
                if (tsmi_t.Ignore) return;
            }
            if (string.Equals(tsmi.Text, MedComp.sendF9sToFieldStr)) return;

            tsmi.Checked = !tsmi.Checked;
        }

        public static bool isSelectableItem(Control c)
        {
            if (c is NORMETOListTextBox && ((NORMETOListTextBox)c).isSelectableItem()) return true;

            return false;
        }
        /// <summary>
        /// Switches the shared menu from single pick to multi-select. The sender's Tag carries the
        /// separator, and " | " is used when it is null. The "select multiple" item is renamed to
        /// the send item and rewired to addMulti2. A send item is appended at the bottom if the
        /// last item is not already one. The single-pick handler is then detached and the menu is
        /// kept open so several items can be toggled.
        /// </summary>
        public static void addMulti(object sender, EventArgs e)
        {
            ToolStripItem tsmi = (ToolStripItem)sender;
            if (tsmi.IsDisposed) return;
            string sep = (string)tsmi.Tag;
            if (sep == null) sep = " | ";

            ContextMenuStrip cm = NORMETOListTextBox.cm;
            if(cm.IsDisposed || cm.Disposing) return;
            foreach (ToolStripItem mi in cm.Items)
            {
                if (string.Equals(mi.Text, selectmultipleStr))
                {
                    mi.Text = sendF9sToFieldStr;
                    mi.Tag = sep;
                    mi.Click -= new EventHandler(addMulti);
                    mi.Click += new EventHandler(addMulti2);
                }
            }

            // When showMulti put "select multiple" last (five values or fewer), the renamed item
            // is already last, so no second send item is added. With more than five values it sat
            // at the top, so one send item ends up at each end.
            if (cm.Items.Count > 0 && !string.Equals(cm.Items[cm.Items.Count - 1].Text, sendF9sToFieldStr))
            {
                cm.Items.Add(new ToolStripSeparator());

                ToolStripMenuItem tsmi2 = new ToolStripMenuItem();
                tsmi2.Text = sendF9sToFieldStr;
                tsmi2.Tag = sep;
                tsmi2.Click += new EventHandler(addMulti2);
                cm.Items.Add(tsmi2);
            }
            cm.ItemClicked -= new ToolStripItemClickedEventHandler(NORMETOListTextBox.Cm_ItemClicked);

            // AutoClose is turned off so a click toggles a check mark instead of closing the menu;
            // addMulti2 closes it explicitly.
            cm.AutoClose = false;
            // Removing before adding keeps exactly one subscription even if addMulti runs again.
            // Two subscriptions would toggle an item twice per click and leave it unchanged.
            cm.ItemClicked -= new ToolStripItemClickedEventHandler(check);
            cm.ItemClicked += new ToolStripItemClickedEventHandler(check);
            if (cm.SourceControl != null && !cm.SourceControl.IsDisposed)
            {
                Point p = findScreenPos(cm.SourceControl);
                // Places the mouse pointer 30 and 80 pixels from the screen point findScreenPos
                // returns for the source control, then reopens the menu under that control.
                Cursor.Position = new Point(p.X + 30, p.Y + 80);
                cm.Show(cm.SourceControl, new Point(0, 20));
                // Saved so addMulti2 can find the text box after the menu's own source control is
                // no longer relied on.
                checkControl = cm.SourceControl;
            }
            cm.Focus();
        }
        /// <summary>
        /// Click handler of the send item. It joins the text of every checked menu item with the
        /// separator from the item's Tag. For example, checked "A" and "B" with " | " give "A | B |
        /// ", which is cut back by the separator's length to "A | B".
        /// </summary>
        private static void addMulti2(object sender, EventArgs e)
        {
            ToolStripItem tsmi = (ToolStripItem)sender;
            string sep = (string)tsmi.Tag;

            ContextMenuStrip cm = (ContextMenuStrip)tsmi.GetCurrentParent();
            int lineNum = 0;
            // The menu's Tag, when it is a string, names the target line of a multi-line text box.
            // int.Parse throws if that string is not a number.
            if(cm.Tag is string)
                lineNum = int.Parse((string)cm.Tag);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < cm.Items.Count; i++)
                if (cm.Items[i] is ToolStripMenuItem)
                    if (((ToolStripMenuItem)cm.Items[i]).Checked)
                        sb.Append(cm.Items[i].Text).Append(sep);
            // With nothing checked the builder is empty and an empty string is written.
            if (sb.Length > 2) sb.Length = sb.Length - sep.Length;
            // The cast throws if checkControl is a control other than a TextBox; a null
            // checkControl makes setText return without doing anything.
            TextBox t = (TextBox)checkControl;

            cm.Close();
            setText(t, sb.ToString(), lineNum);
        }
        static void setMI(object sender, EventArgs e)
        {
            ToolStripItem tsmi = (ToolStripItem)sender;
            TextBox t = (TextBox)((ContextMenuStrip)tsmi.GetCurrentParent()).SourceControl;
            string p = tsmi.Text;
            setText(t, p, 0);
        }
        /// <summary>
        /// Puts text into a text box. A single-line box has its whole text replaced and a Tab is
        /// sent so focus moves on. A multi-line box has only line num_line replaced, unless the
        /// text itself holds a newline.
        /// </summary>
        public static void setText(TextBox tb, string text, int num_line)
        {
            if (tb == null) return;
            if (!tb.Focused) tb.Focus();
            if (!tb.Multiline)
            {
                tb.Text = text;
                SendKeys.Send("\t");
            }
            else
            {
                if (text.IndexOf('\n') != -1)
                {
                    tb.Text = text;
                    SendKeys.Send("\t");
                    return;
                }

                string[] lines = tb.Lines;
                if (lines.Length == 0) lines = new string[] { "" };
                // With lines ["a", "b"]: num_line 1 is the last line and becomes "X\r\n", which
                // opens a fresh line; num_line 0 gives ["X", "b"]; num_line 5 is past the end and
                // gives "b\r\nX" as the last line.
                if (lines.Length - 1 == num_line)
                    lines[num_line] = text + "\r\n";
                else if (lines.Length > num_line)
                    lines[num_line] = text;
                else
                    lines[lines.Length - 1] += "\r\n" + text;
                tb.Lines = lines;
                // Moves the caret to the end so typing continues after the inserted value.
                tb.Select(tb.Text.Length, 0);
            }
        }
        /// <summary>
        /// Builds a fresh context menu of vals for tb and publishes it as NORMETOListTextBox.cm.
        /// Values already present in the box's text come up checked. With five or fewer values,
        /// "select multiple" goes at the bottom after a separator; with more, it goes at the top.
        /// If anything is already checked, the menu opens straight into multi-select mode.
        /// </summary>
        public static void showMulti(TextBox tb, string[] vals, string seperator, ToolStripItemClickedEventHandler eh = null)
        {
            if (vals == null || vals.Length == 0) return;
            string t = tb.Text;
            // The separator is split with its spaces trimmed and each piece is trimmed too. "A|B"
            // and "A | B" therefore both yield "A" and "B", which are matched exactly against
            // vals.
            string[] sep = t.Split(new string[] { seperator.Trim(new char[] { ' ' }) }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < sep.Length; i++) sep[i] = sep[i].Trim();
            bool show = false;
            ContextMenuStrip cm = new ContextMenuStrip();
            NORMETOListTextBox.cm = cm;
            // A new menu has no SourceControl yet, so this clears checkControl until addMulti
            // records the control the menu is shown on.
            checkControl = cm.SourceControl;
            if (eh == null) cm.ItemClicked += new ToolStripItemClickedEventHandler(NORMETOListTextBox.Cm_ItemClicked);
            else cm.ItemClicked += eh;

            cm.SuspendLayout();

            if (vals.Length > 5)
            {
                cm.Items.Add(MedComp.selectmultipleStr, null, new EventHandler(addMulti));
                cm.Items[cm.Items.Count - 1].Tag = seperator.ToString();

                cm.Items.Add(new ToolStripSeparator());
            }

            for (int i = 0; i < vals.Length; i++)
            {
                ToolStripMenuItem imp = new ToolStripMenuItem(vals[i]);
                // Every value item also carries the separator in Tag, so whichever item sits at
                // index 0 can supply it to addMulti below.
                imp.Tag = seperator;
                cm.Items.Add(imp);
                for (int j = 0; j < sep.Length; j++)
                {
                    if (sep[j].Equals(vals[i]))
                    {
                        imp.Checked = true;
                        show = true;
                    }
                }
            }
            if (!(vals.Length > 5))
            {
                cm.Items.Add(new ToolStripSeparator());
                cm.Items.Add(MedComp.selectmultipleStr, null, new EventHandler(addMulti));
                cm.Items[cm.Items.Count - 1].Tag = seperator.ToString();
            }
            cm.ResumeLayout();
            tb.ContextMenuStrip = cm;
            
            if (show)
            {
                cm.Show(tb, new Point(0, 20));
                // Enters multi-select mode immediately so the existing checks can be edited. The
                // single-pick handler is then removed; when it is Cm_ItemClicked, addMulti has
                // already detached it.
                addMulti(cm.Items[0], null);

                if (eh == null) cm.ItemClicked -= new ToolStripItemClickedEventHandler(NORMETOListTextBox.Cm_ItemClicked);
                else cm.ItemClicked -= eh;
            }
            else cm.Show(tb, new Point(0, 20));
            
        }

        /// <summary>
        /// Notes of one SP page are stored in field "20"; a missing field becomes "".
        /// </summary>
        private static string getSPNotes(string xml)
        {
            string spCL = CNIcomponent.getStrFromXML(xml, "20");
            if (spCL == null) return "";
            return spCL;
        }

        /// <summary>
        /// Notes of one CL page are stored in field "0"; a missing field becomes "".
        /// </summary>
        public static string getCLNotes(string xml)
        {
            string spCL = CNIcomponent.getStrFromXML(xml, "0");
            if (spCL == null) return "";
            return spCL;
        }

        /// <summary>
        /// Walks SP, then SP{page}, then field num. It returns "" when either section is missing or
        /// empty; the final lookup is returned as it comes.
        /// </summary>
        public string getSPVal(int page, int num)
        {
            string spCL = CNIcomponent.getStrFromXML(xml, "SP");
            if (string.IsNullOrEmpty(spCL)) return "";
            string spCL2 = CNIcomponent.getStrFromXML(spCL, "SP" + page.ToString());
            if (string.IsNullOrEmpty(spCL2)) return "";
            return CNIcomponent.getStrFromXML(spCL2, num.ToString());
        }
        /// <summary>
        /// Walks CL, then CL{page}, then the block getCLFieldXML extracts, then the field. A
        /// leading "CL_" is dropped from the field name, so "CL_OD_Sphere" is looked up as
        /// "OD_Sphere".
        /// </summary>
        public string getCLVal(int page, string field)
        {
            string clCL = CNIcomponent.getStrFromXML(xml, "CL");
            if (string.IsNullOrEmpty(clCL)) return "";
            string clCL2 = CNIcomponent.getStrFromXML(clCL, "CL" + page.ToString());
            if (string.IsNullOrEmpty(clCL2)) return "";
            string clCLField = getCLFieldXML(clCL2);
            if (field.StartsWith("CL_")) field = field.Substring(3);
            return CNIcomponent.getStrFromXML(clCLField, field);
        }
        /// <summary>
        /// Adds two ListView rows per prescription page, one for OD and one for OS. Spectacle pages
        /// SP0–SP3 are added first, then contact pages CL0–CL3. The first row of a pair holds date,
        /// tab name, employee, OD summary, order status, notes and order details. The second row
        /// holds only the OS summary. Both rows carry the order id and a type letter, "F" for frame
        /// or "C" for contact. Because orders are consumed as they match, earlier pages claim
        /// orders first.
        /// </summary>
        public static void addLVMC(MedComp mc, ListView lv, string emp, FramePageData[] fpd, ContactOrder[] cos)
        {
            if (fpd != null)
            {
                //add spectacles
                string spCL = CNIcomponent.getStrFromXML(mc.xml, "SP");
                // A spectacle page that is absent or empty adds no rows.
                if (spCL != null)
                    for (int i = 0; i < 4; i++)
                    {
                        string spCL2 = CNIcomponent.getStrFromXML(spCL, "SP" + i.ToString());
                        if (spCL2 == null || spCL2.Equals("")) continue;
                        string tabname = "SPEC RX";
                        // Default tab names are "SPEC RX" for page 0, then "SPEC RX 2" through
                        // "SPEC RX 4"; a non-empty tabName{i} replaces them.
                        if (i != 0) tabname += " " + (i + 1).ToString();
                        string temp = CNIcomponent.getStrFromXML(spCL, "tabName" + i.ToString());
                        if (temp != null && !temp.Equals("")) tabname = temp;
                        MedComp.statusClick sc_temp = findFrameOrderStatus(spCL2, mc.startDateTime, fpd);
                        lv.Items.Add(
            new ListViewItem(new string[]{
                        NORMETOAdmin.displayDate(mc.startDateTime, "MM/dd/yyyy"),
                        tabname, emp,  
                        getSPSummary(spCL2, eyeType.OD),
                        sc_temp.status, getSPNotes(spCL2),
                        sc_temp.details,
                        sc_temp.num.ToString(),
                        "F"  
                    })
            ); lv.Tag = sc_temp.o;
                        lv.Items.Add(
            new ListViewItem(new string[]{
                        "",
                        "", "",  
                        getSPSummary(spCL2, eyeType.OS) , 
                        "", "",
                        "",
                        sc_temp.num.ToString(),
                        "F" 
                    })
            ); lv.Tag = sc_temp.o;
                    }
            }
            if (cos != null)
            {
                //ADD CONTACTS
                string clCL = CNIcomponent.getStrFromXML(mc.xml, "CL");
                if (clCL != null)
                    for (int i = 0; i < 4; i++)
                    {
                        string clCL2 = CNIcomponent.getStrFromXML(clCL, "CL" + i.ToString());
                        string tabname = "CL RX";
                        if (i != 0) tabname += " " + (i + 1).ToString();
                        string temp = CNIcomponent.getStrFromXML(clCL, "tabName" + i.ToString());
                        if (temp != null && !temp.Equals("")) tabname = temp;
                        // Contact pages are skipped only when absent; an empty page still produces
                        // a pair of rows.
                        if (clCL2 != null)
                        {
                            MedComp.statusClick sc = findContactOrderStatus(clCL2, mc.startDateTime, cos);
                            lv.Items.Add(
                new ListViewItem(new string[]{
                        NORMETOAdmin.displayDate(mc.startDateTime, "MM/dd/yyyy"),
                        tabname, emp,  
                        getCLSummary(clCL2, eyeType.OD),
                        sc.status, getCLNotes(clCL2),
                        sc.details,
                        sc.num.ToString(),
                        "C"
                    })
                ); lv.Tag = sc.o;
                            lv.Items.Add(
                new ListViewItem(new string[]{
                        "",
                        "", "",  
                        getCLSummary(clCL2, eyeType.OS),
                        "", "",
                        "",
                        sc.num.ToString(),
                        "C"
                    })
                ); lv.Tag = sc.o;
                        }
                    }
            }
        }

        /// <summary>
        /// Finds the first unused contact order, dated on or after the exam's date, whose stored CL
        /// page matches this page. On a match, the order's id, object, box types and status label
        /// are filled in and the order is flagged as used. With no match, num stays -1 and status
        /// stays "".
        /// </summary>
        public static MedComp.statusClick findContactOrderStatus(string xml, DateTime? dt, ContactOrder[] cos)
        {
            MedComp.statusClick sc = new MedComp.statusClick("", -1, null, null);
            if (cos == null) return sc;

            for (int i = 0; i < cos.Length; i++)
            {
                // Only the calendar dates are compared, so an order placed later on the exam day
                // still counts.
                DateTime? d = cos[i].orderDt;
                DateTime d2 = d.Value;
                d2 = d2.Date;
                if (d2.CompareTo(dt.Value.Date) == -1)
                    continue;

                if (cos[i].usedFlag) continue;
                // The order's own "page" field picks which CL{page} element of the order is
                // compared.
                int page = CNIcomponent.getIntFromXML(cos[i].xml, "page");
                // A match on either field set is enough: the named catalog fields or the numbered
                // fields. areXMLFieldsTheSame requires every listed field to agree and at least
                // one to be non-empty.
                if (areXMLFieldsTheSame(CNIcomponent.getStrFromXML(cos[i].xml, "CL" + page.ToString()),
                    xml,
                new string[]{
                    CLRXFields.OD_Manufacturer.ToString().ToUpper(),
                    CLRXFields.OD_Series.ToString().ToUpper(),
                    CLRXFields.OD_Sphere.ToString().ToUpper(),
                    CLRXFields.OS_Manufacturer.ToString().ToUpper(),
                    CLRXFields.OS_Series.ToString().ToUpper(),
                    CLRXFields.OS_Series.ToString().ToUpper()}
                    ) ||
                    areXMLFieldsTheSame(CNIcomponent.getStrFromXML(cos[i].xml, "CL" + page.ToString()),
                    xml,
                new string[]{
                    "1", "2", "3", "4", "9", "10"}))
                {
                    sc.num = cos[i].fpid;
                    sc.o = cos[i];
                    sc.details = cos[i].getOrderBoxType(true) + ", " + cos[i].getOrderBoxType(false);

                    cos[i].usedFlag = true;
                    // Labels count down from the array's end. With three orders, index 0 is "[C3]
                    // " and index 2 is "[C1] ".
                    string type = "[C" + (cos.Length - i).ToString() + "] ";
                    string t = cos[i].status;
                    // A blank order status is shown as "Order Created".
                    if (!t.Trim().Equals("")) sc.status = type + t;
                    else sc.status = type + "Order Created";
                    return sc;
                }
            }
            return sc;
        }
        /// <summary>
        /// Frame counterpart of findContactOrderStatus. It compares full date-times rather than
        /// dates and matches on fields 1, 2, 3, 11, 12 and 13. A dispensed order (dispday set) is
        /// reported as "Dispensed" ahead of its stored status.
        /// </summary>
        public static MedComp.statusClick findFrameOrderStatus(string xml, DateTime? dt, FramePageData[] fpd)
        {
            MedComp.statusClick sc = new MedComp.statusClick("", -1, null, "");
            if (fpd == null) return sc;

            for (int i = 0; i < fpd.Length; i++)
            {
                if (fpd[i].day.Value.CompareTo(dt.Value) == -1)
                    continue;

                if (fpd[i].usedFlag) continue;
                if (areXMLFieldsTheSame(fpd[i].xml, xml, new string[]{
                    "1", "2", "3",
                    "11", "12", "13"
                }))
                {
                    sc.num = fpd[i].fpid;
                    sc.o = fpd[i];
                    // Details read as color, name and manufacturer, joined by "| ", " |".
                    sc.details = fpd[i].Color + "| " + fpd[i].Name + " |" + fpd[i].Manufacturer;
                    fpd[i].usedFlag = true;
                    // Frame labels use the zero-based array index, so the first frame order is
                    // "[F0] ", unlike the countdown used for contacts.
                    string type = "[F" + i.ToString() + "] ";
                    if (fpd[i].dispday != null)
                    {
                        sc.status = type + "Dispensed";
                    }
                    else
                    {
                        string t = fpd[i].status;
                        if (t != null && !t.Trim().Equals("")) sc.status = type + t;
                        else sc.status = type + "Order Created";
                    }
                    return sc;
                }
            }
            return sc;
        }

        /// <summary>
        /// True only when every listed field has the same value in both XML strings and at least
        /// one of them is non-empty. A missing field counts as "". For example, {1:"A", 2:""}
        /// against {1:"A"} is true, two pages blank on every field give false, and a null input
        /// gives false.
        /// </summary>
        private static bool areXMLFieldsTheSame(string xml, string xml2, string[] vals)
        {
            if (xml == null || xml2 == null) return false;
            bool atLeastOne = false;
            for (int i = 0; i < vals.Length; i++)
            {
                string r1 = CNIcomponent.getStrFromXML(xml, vals[i]);
                if (r1 == null) r1 = "";
                string r2 = CNIcomponent.getStrFromXML(xml2, vals[i]);
                if (r2 == null) r2 = "";
                if (!r1.Equals(r2)) return false;
                if (!string.IsNullOrEmpty(r1) || !string.IsNullOrEmpty(r2)) atLeastOne = true;
            }
            return atLeastOne;
        }

        /// <summary>
        /// Collects the numeric values of field fid across exams as date/value pairs in array
        /// order. Values that do not parse as decimals are left out. Any exception, such as a null
        /// startDateTime, drops that exam silently.
        /// </summary>
        public static DateVal[] getDVals(MedComp[] mcs, int fid)
        {
            List<DateVal> dvals = new List<DateVal>();
            for (int i = 0; i < mcs.Length; i++)
            {
                try
                {
                    decimal val;
                    if (decimal.TryParse(mcs[i].getValue(fid), out val))
                        dvals.Add(new DateVal(mcs[i].startDateTime.Value, val));
                }
                catch (Exception) { }

            }
            return dvals.ToArray();
        }
        /// <summary>
        /// Turns a number typed with two implied decimals into a converted value shown with two
        /// decimals. For example, "7.50" becomes 750, then 3375000 / 750 = 4500 (integer division),
        /// then rounding to 25 keeps 4500, shown as " 45.00". No digits or zero gives "0".
        /// </summary>
        public static string convertDiopter(string numSt)
        {
            int num = getNum(numSt);
            if (num == int.MinValue || num == 0) return "0";
            
            int val = 3375000 / num;
            val = getRound(val, 25);
            return displayNum(val, 2);
        }

        /// <summary>
        /// Keeps every digit and ignores everything else; a minus sign counts only as the first
        /// character. For example, "-1.25" becomes -125 and "abc" or "" becomes int.MinValue.
        /// int.Parse throws OverflowException for more digits than an int holds.
        /// </summary>
        private static int getNum(string data)
        {
            if (data.Length == 0) return int.MinValue;
            char[] cs = data.ToCharArray();
            StringBuilder sb = new StringBuilder();
            if (cs[0] == '-') sb.Append('-');
            for (int i = 0; i < cs.Length; i++)
                if (char.IsDigit(cs[i]))
                    sb.Append(cs[i]);

            if (sb.ToString().Equals("")) return int.MinValue;
            return int.Parse(sb.ToString());
        }
        /// <summary>
        /// Type 1 returns the plain integer. Other types treat the last two digits as decimals: 5
        /// becomes "+0.05", 45 becomes "+0.45" and 4500 becomes "+45.00". A negative number gets
        /// '-', and type 2 prints a space in place of either sign.
        /// </summary>
        private static string displayNum(int num, int type)
        {
            string t = num.ToString() ?? "";
            if (type == 1) return t;
            char a = '+';
            if (t.StartsWith("-"))
            {
                a = '-';
                t = t.Substring(1);
            }
            if (type == 2) a = ' ';
            if (t.Length == 1) return a + "0.0" + t;
            if (t.Length == 2) return a + "0." + t;
            return a + t.Substring(0, t.Length - 2) + "." + t.Substring(t.Length - 2);
        }

        /// <summary>
        /// Rounds to a multiple of step. A remainder under half the step rounds down; otherwise it
        /// rounds up. With step 25, 4510 has remainder 10 and gives 4500, while 4513 has remainder
        /// 13 (26 ≥ 25) and gives 4525.
        /// </summary>
        private static int getRound(int avg, int step)
        {
            int rem = avg % step;
            if (Math.Abs(rem * 2) < step) rem = 0;
            else rem = step;
            return (avg / step) * step + rem;
        }

        /// <summary>
        /// Units are appended even when the stored field is empty.
        /// </summary>
        public string getPatientWeight()
        {
            return this.getValue(FID_WEIGHT) + " lbs";
        }
        public string getPatientHeight()
        {
            return this.getValue(FID_HEIGHT) + " ft " +
                this.getValue(FID_HEIGHT2) + " in";
        }

        /// <summary>
        /// Moves catalog-based contact data into the flat numbered fields. The first catalog type
        /// whose flag field is "1" supplies MAN, SERIES and DESC from its OD{type} block into
        /// fields 1, 3 and 5, and from its OS{type} block into fields 2, 4 and 6. With no flagged
        /// type, the XML is returned unchanged.
        /// </summary>
        public static string setOldCLXML(string xml)
        {
            string[] names = Enum.GetNames(typeof(CatalogTypes));
            for (int i = 0; i < names.Length; i++)
                if (string.Equals("1", CNIcomponent.getStrFromXML(xml, names[i])))
                {
                    string od = CNIcomponent.getStrFromXML(xml, "OD" + names[i]);
                    string os = CNIcomponent.getStrFromXML(xml, "OS" + names[i]);
                    if (od == null) od = "";
                    if (os == null) os = "";
                    xml = CNIcomponent.updateXML(xml, "1", CNIcomponent.getStrFromXML(od, "MAN"));
                    xml = CNIcomponent.updateXML(xml, "3", CNIcomponent.getStrFromXML(od, "SERIES"));
                    xml = CNIcomponent.updateXML(xml, "5", CNIcomponent.getStrFromXML(od, "DESC"));

                    xml = CNIcomponent.updateXML(xml, "2", CNIcomponent.getStrFromXML(os, "MAN"));
                    xml = CNIcomponent.updateXML(xml, "4", CNIcomponent.getStrFromXML(os, "SERIES"));
                    xml = CNIcomponent.updateXML(xml, "6", CNIcomponent.getStrFromXML(os, "DESC"));
                    return xml;
                }
            return xml;
        }

        /// <summary>
        /// Creates a mouse-driven ink input box for control c. Its Tag holds c, and recognized text
        /// is moved into c by iec_TextChanged. RecoTimeout is the pause, in milliseconds, before
        /// ink is recognized.
        /// </summary>
        public static Control getInkEditControl(Control c)
        {
            InkEdit ie = new InkEdit();
            ie.RecoTimeout = 800;
            ie.Text = "";
            ie.TextChanged += new EventHandler(iec_TextChanged);
            ie.Recognition += new InkEditRecognitionEventHandler(iec_Recognition);
            ie.Tag = c;
            ie.UseMouseForInput = true;
            return ie;
        }
        /// <summary>
        /// Appends the ink box's recognized text to the target control with a space between, trims
        /// the result, and clears the ink box for the next entry.
        /// </summary>
        public static void iec_TextChanged(object sender, EventArgs e)
        {
            Control c = (Control)((InkEdit)sender).Tag;
            if (c != null) c.Text = (c.Text + " " + ((InkEdit)sender).Text).Trim();
            ((InkEdit)sender).Text = "";
        }
        private static void iec_Recognition(object sender, InkEditRecognitionEventArgs e)
        {
        }

        /// <summary>
        /// Writes one transferred value into CL{field.page} of the full exam XML. The page's i1 and
        /// i2 values select a layout from clrx. The method walks that layout's cells to find the
        /// one whose label equals field.type. The cell's position gives the numbered key: counted
        /// cells × 2, plus 1 for OS. The value is also stored under field.type itself, and the
        /// nested sections are written back.
        /// </summary>
        public static string updateCLRX(string fullxml, CLTransferField field)
        {
            if (fullxml == null) fullxml = "";
            string CL = CNIcomponent.getStrFromXML(fullxml, "CL");
            if (CL == null) CL = "";
            string CL2 = CNIcomponent.getStrFromXML(CL, "CL" + field.page);
            if (CL2 == null) CL2 = "";
            string xml = CL2;
            int index_i1 = CNIcomponent.getIntFromXML(xml, "i1");
            int index_i2 = CNIcomponent.getIntFromXML(xml, "i2");
            // i2 values 3 and 4 are shifted down to 2 and 3 before indexing clrx.
            switch (index_i2)
            {
                /*replace keratometer fix*/
                case 3:
                    index_i2 = 2;
                    break;
                case 4:
                    index_i2 = 3;
                    break;
            }

            string[][] rows = clrx[index_i1][index_i2];
            int row_counter = -1;
            bool found = false;
            int offset = 0;
            if (!field.od)
            {//dealing with od or os?
                offset = 1;
            }
            for (int ii = 0; ii < rows.Length; ii++)
            {
                for (int j = 0; j < rows[ii].Length; j++)
                {
                    // Cells starting with "^" are not counted, so they do not shift the numbering
                    // of later cells.
                    if (!rows[ii][j].StartsWith("^"))
                    {
                        row_counter++;

                        string d = rows[ii][j];
                        // One leading marker character (%, !, # or &) is removed before the label
                        // is compared.
                        if (d.StartsWith("%") || d.StartsWith("!") ||
                            d.StartsWith("#") || d.StartsWith("&"))
                        {
                            d = d.Substring(1);
                        }
                        // Labels are compared uppercased, with spaces turned into underscores, so
                        // "Base Curve" matches "BASE_CURVE".
                        string detail = d.ToUpper().Trim().Replace(' ', '_');
                        string flag = d.ToUpper().Trim().Replace(' ', '_');
                        // A cell of the form "$detail/flag" gives two separate names, taken as
                        // written without uppercasing. A detail match writes to the OD or OS key;
                        // a flag match always writes to the even key.
                        if (d.StartsWith("$"))
                        {
                            string[] tr = d.Substring(1).Split('/');
                            detail = tr[0];
                            flag = tr[1];
                        }
                        if (detail.Equals(field.type))
                        {
                            // For example, the third counted cell (row_counter 2) writes to key
                            // "4" for OD and "5" for OS.
                            CL2 = CNIcomponent.updateXML(CL2, "" + (row_counter * 2 + offset), field.text);
                            found = true;
                            break;
                        }
                        if (flag.Equals(field.type))
                        {
                            CL2 = CNIcomponent.updateXML(CL2, "" + (row_counter * 2), field.text);
                            found = true;
                            break;
                        }
                    }
                }
            }
            if (found)
                CL2 = CNIcomponent.updateXML(CL2, field.type, field.text);
            return CNIcomponent.updateXML(fullxml, "CL", CNIcomponent.updateXML(CL, "CL" + field.page, CL2));
        }

        /// <summary>
        /// setSPXML and setCLXML both delegate to setXML with the section prefix "SP" or "CL".
        /// </summary>
        public static string setSPXML(string mcxml, string desc, string val)
        {
            return setXML("SP", mcxml, desc, val);
        }
        public static string setCLXML(string mcxml, string desc, string val)
        {
            return setXML("CL", mcxml, desc, val);
        }

        /// <summary>
        /// Handles a desc shaped like "CLRX2 OD_SPHERE". Character 4 is the page digit, with a
        /// space or non-digit meaning page 0, and the text after character 5, trimmed, is the field
        /// name. When the section does not exist yet, a new section/page/field element is appended
        /// to the end of mcxml. Otherwise the field is updated in place. Any other desc leaves
        /// mcxml unchanged.
        /// </summary>
        private static string setXML(string pattern, string mcxml, string desc, string val)
        {
            if (desc != null && desc.Length >= 5 && desc.StartsWith(pattern + "RX"))
            {
                if (mcxml == null) mcxml = "";
                int page = 0;
                if (desc[4] != ' ')
                    int.TryParse("" + desc[4], out page);
                string CL = CNIcomponent.getStrFromXML(mcxml, pattern);
                if (CL == null || CL.Equals(""))
                    return
                        mcxml +
                        CNIcomponent.makexml(
                        CNIcomponent.makexml(
                        CNIcomponent.makexml(val, desc.Substring(5).Trim()),
                        pattern + page),
                        pattern);
                string cl_xml = CNIcomponent.getStrFromXML(CL, pattern + page);
                if (cl_xml == null) cl_xml = "";
                return CNIcomponent.updateXML(mcxml, pattern,
                    CNIcomponent.updateXML(CL, pattern + page, CNIcomponent.updateXML(cl_xml, desc.Substring(5).Trim(), val)));
            }
            return mcxml;
        }

        /// <summary>
        /// Copies text between two runs of controls named start_N. For example, start "SP", init 1,
        /// end 11 and length 3 copy SP_1 to SP_11, SP_2 to SP_12 and SP_3 to SP_13. A pair is
        /// skipped when findItem returns null for either name.
        /// </summary>
        public static void EqualPressed(int init, int length, int end, Control ctrl, string start)
        {
            for (int i = 0; i < length; i++)
            {
                Control c_end = findItem(start + "_" + (end + i), ctrl);
                if (c_end != null)
                {
                    Control c_init = findItem(start + "_" + (init + i), ctrl);
                    if (c_init != null)
                    {
                        c_end.Text = c_init.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Adds 90 and wraps values above 180. For example, 30 gives 120, 120 gives 210 and then
        /// 30, and 90 gives 180. Empty or non-integer input gives "".
        /// </summary>
        public static string convertPAxis(string numSt)
        {
            if (numSt.Equals("")) return "";
            int num = 0;
            if (!int.TryParse(numSt, out num)) return "";
            int val = num + 90;
            if (val > 180) val -= 180;
            return val.ToString();
        }

        public string getAddendum()
        {
            return CNIcomponent.getStrFromXML(xml, "ADD");
        }

        /// <summary>
        /// Replaces the addendum stored under "ADD" and always reports true.
        /// </summary>
        public bool addAddendum(string data)
        {
            xml = CNIcomponent.updateXML(xml, "ADD", data);
            return true;
        }

        /// <summary>
        /// The field key is the enum member's integer value, written as a string.
        /// </summary>
        public static string getSPVal(string spxml, SPFields field)
        {
            if (string.IsNullOrEmpty(spxml)) return null;
            return CNIcomponent.getStrFromXML(spxml, ((int)field).ToString());
        }

        /// <summary>
        /// Notes always come from field "0". If a catalog type is flagged "1", the value is read
        /// from its OD or OS block, chosen by the enum name's prefix, under the catalog key from
        /// convertFieldToCatalogField. Otherwise it falls back to the uppercased enum name, so
        /// OD_Sphere is looked up as "OD_SPHERE".
        /// </summary>
        public static string getCLVal(string clfieldxml, CLRXFields field)
        {
            if (string.IsNullOrEmpty(clfieldxml)) return null;

            if (field == CLRXFields.Notes)
            {
                return CNIcomponent.getStrFromXML(clfieldxml, "0");
            }
            string[] names = Enum.GetNames(typeof(CatalogTypes));
            for (int i = 0; i < names.Length; i++)
                if (string.Equals("1", CNIcomponent.getStrFromXML(clfieldxml, names[i])))
                {
                    string mc = "";
                    if (field.ToString().StartsWith("OD")) mc = CNIcomponent.getStrFromXML(clfieldxml, "OD" + names[i]);
                    else mc = CNIcomponent.getStrFromXML(clfieldxml, "OS" + names[i]);
                    return CNIcomponent.getStrFromXML(mc, convertFieldToCatalogField(field));
                }

            return CNIcomponent.getStrFromXML(clfieldxml, field.ToString().ToUpper());
        }
        /// <summary>
        /// OD and OS fields map to the same catalog key; fields with no mapping yield "".
        /// </summary>
        private static string convertFieldToCatalogField(CLRXFields field)
        {
            if ((field == CLRXFields.OD_Manufacturer) ||
                (field == CLRXFields.OS_Manufacturer))
                return "MAN";
            else if ((field == CLRXFields.OD_Series) ||
                (field == CLRXFields.OS_Series))
                return "SERIES";

            else if ((field == CLRXFields.OD_Base_Curve) ||
                (field == CLRXFields.OS_Base_Curve))
                return "BC";
            else if ((field == CLRXFields.OD_Diameter) ||
                (field == CLRXFields.OS_Diameter))
                return "DIAM";
            else if ((field == CLRXFields.OD_Axis) ||
                (field == CLRXFields.OS_Axis))
                return "AXIS";
            else if ((field == CLRXFields.OD_Add) ||
                (field == CLRXFields.OS_Add))
                return "ADD";
            else if ((field == CLRXFields.OD_Tint) ||
                (field == CLRXFields.OS_Tint))
                return "COLOR";
            else if ((field == CLRXFields.OD_Cylinder) ||
                (field == CLRXFields.OS_Cylinder))
                return "CYL";
            else if ((field == CLRXFields.OD_Sphere) ||
                (field == CLRXFields.OS_Sphere))
                return "SPH";
            return "";
        }

        public static string getPrismDirection(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            text = text.ToUpper().Replace("DOWN", "D").ToUpper().Replace("UP", "U")
                .ToUpper().Replace("IN", "I").ToUpper().Replace("OUT", "O");

            if (text.ToLower().IndexOf("u") != -1)
                return "U";
            if (text.ToLower().IndexOf("d") != -1)
                return "D";
            if (text.ToLower().IndexOf("i") != -1)
                return "I";
            if (text.ToLower().IndexOf("o") != -1)
                return "O";

            return "";
        }
    }
}
