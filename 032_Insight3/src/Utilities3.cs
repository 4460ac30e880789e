/*
 * Static helpers for contact lens prescription screens, correspondence notes, patient value
 * arrays, and label, postcard and letter printing. The contact lens part lays out a grid of paired
 * text boxes in a group box from the MedComp.clrx field tables. It names them cl_1, cl_2, … and
 * reserves cl_0 for the notes box. saveEditCLRX and getCLFieldXML read the same numbering back
 * into OD_/OS_ and numbered XML tags, so display and save must walk the same table entry. Several
 * features pass data to WinForms callbacks through static fields, and each public entry point must
 * set those fields before its callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using normeto.libs;
using System.Drawing;
using System.Drawing.Printing;
using Callaren;
using normeto.opti.utilities;

namespace Callaren
{
    /// <summary>
    /// All members are static, and the static fields below are shared by every caller of the popup
    /// and printing entry points.
    /// </summary>
    public class Utilities3
    {
        #region Correspondance Notes
        /// <summary>
        /// Account ids captured by addCorrespondanceNotes and read when the popup's button fires
        /// addCorrNotes; a second call before the click replaces the first set.
        /// </summary>
        private static int[] acctids;
        /// <summary>
        /// Opens the admin popup with its text box prefilled with text and wires addCorrNotes to
        /// its button. A null id array returns before any popup is shown, so acctids keeps its
        /// previous value.
        /// </summary>
        public static void addCorrespondanceNotes(int[] _acctids, String text)
        {
            if (_acctids == null) return;

            acctids = _acctids;
            admin_pu.find_admin_pu(NORMETOAdmin.Admin, "Add Correspondance Note", "Add a Correspondance Note to the Patient's Files:",
                false, new EventHandler(addCorrNotes), true).textBox1.Text = text;
        }
        private static void addCorrNotes(Object sender, EventArgs e)
        {
            // The clicked button's parent is cast to admin_pu, so the button must sit directly on
            // that popup.
            admin_pu adminPU = (admin_pu)((Button)sender).Parent;
            String note = adminPU.textBox1.Text;
            // The popup is closed before the empty check, so confirming with no text dismisses it
            // without saving anything.
            adminPU.Close();

            if (String.IsNullOrEmpty(note)) return;
            
            // One timestamp is taken for the whole batch, so every note from this click carries
            // the same time. Ids of zero or below are skipped: ids {12, 0, 40} create notes for 12
            // and 40 only.
            DateTime? time = DateTime.Now;
            for (int i = 0; i < acctids.Length; i++)
                if (acctids[i] > 0)
                    NORMETOAdmin.Admin.createCom(new Comment(0, acctids[i], time, note, 'X'));
        }
        #endregion
        #region Generic CL Rx/CL Order Displaying
        /// <summary>
        /// Overload for screens without previous records: no history list, tab 0 and no
        /// manufacturer/series link handler.
        /// </summary>
        public static void displayCLStatic(String xml, int index1, int index2, CLProduct clProduct, EventHandler eh, GroupBox gbCLrx,
            List<Control> origGbclrxSubCtrlListNameSorted, bool displayBorderStyle, EventHandler equalsClick,
            String[][] clmans, string[][] clseries, string[][] clmats, string[][] clnotes, bool disabled, CLProduct.ProductType prodType)
        {
            displayCLStatic(xml, index1, index2, clProduct, eh, gbCLrx, origGbclrxSubCtrlListNameSorted, displayBorderStyle, equalsClick,
                clmans, clseries, clmats, clnotes, disabled, null, 0, prodType, null);
        }

        /// <summary>
        /// Builds the contact lens grid inside gbCLrx. For each field in each row of the selected
        /// table it adds an upper box (OD_ tags), a lower box (OS_ tags) and a caption, placing
        /// columns left to right. It then adds a notes box, history lines from prev_xml and the
        /// optional order panel. Controls already in origGbclrxSubCtrlListNameSorted are reused by
        /// name instead of being created. With clProduct set, the boxes are read-only and filled
        /// from CLProduct.getValue rather than from the XML tags.
        /// </summary>
        public static void displayCLStatic(String xml, int index1, int index2, CLProduct clProduct, EventHandler eh, GroupBox gbCLrx,
            List<Control> origGbclrxSubCtrlListNameSorted, bool displayBorderStyle, EventHandler equalsClick,
            String[][] clmans, string[][] clseries, string[][] clmats, string[][] clnotes, bool disabled,
            MedComp[] prev_xml, int displayTab, CLProduct.ProductType prodType, EventHandler linkToManSeries)
        {
            // adder collects the audit data types of every previous record read below, so that one
            // View entry is written at the end; adder2 receives each single record's wrapper.
            AuditLog_RecordAction.AddWrapper adder = null;
            AuditLog_RecordAction.AddWrapper adder2 = null;
            // The row origin starts at -15, so after the first += 95 the first row sits at y 80;
            // each further row is 95 pixels lower.
            int ycoor = -15;
            int tabindex = 0;
            // Numbering starts at 1 and every text field takes two numbers, upper then lower: the
            // first field gets cl_1 and cl_2, the second cl_3 and cl_4. cl_0 belongs to the notes
            // box, and getCLFieldXML uses the same 2n+1/2n+2 scheme when saving.
            int controlCount = 1;

            // Four-level table indexed [index1][index2][row][field]. Each field string may carry a
            // one-character prefix that chooses its width or layout.
            String[][][][] tempclrx = MedComp.clrx;

            if (clProduct != null) //this means its the new CL Rx design
            {
                // Wraps MedComp.abbvals as a single row, so the loops below need no special case;
                // the caller's indexes are overridden to point at it.
                tempclrx = new String[][][][] { new String[][][] { new String[][] { MedComp.abbvals } } };
                index1 = 0;
                index2 = 0;
            }

            // True when the XML holds no named OD_/OS_ tag for any field of this table, so any
            // values sit under numbered tags. Only disabled displays use it below.
            bool condition = displayRxByIndex(xml, tempclrx[index1][index2]);

            for (int j = 0; j < tempclrx[index1][index2].Length; j++)
            {
                ycoor += 95;

                int xcoor = 2;
                // The '=' button exists only when a handler is given. Its Name carries the row
                // number j, and its tab index follows the row's upper boxes.
                if (equalsClick != null)
                {
                    Button copyDataV1 = new Button();
                    copyDataV1.Text = "=";
                    copyDataV1.Size = new Size(30, 18);
                    copyDataV1.Location = new Point(60, ycoor + 48);
                    copyDataV1.Name = j.ToString();
                    copyDataV1.TabIndex = tabindex + tempclrx[index1][index2][j].Length;
                    copyDataV1.Enabled = !disabled;
                    copyDataV1.Click += equalsClick;
                    gbCLrx.Controls.Add(copyDataV1);
                }

                for (int k = 0; k < tempclrx[index1][index2][j].Length; k++)
                {
                    String xmlval = tempclrx[index1][index2][j][k];
                    int maxwidth = 0;
                    // A '^' entry is a caption-only column: text before '/' is the upper caption
                    // and text after it the lower one, with no boxes created. Without '/', both
                    // captions show the same text. The column width is the measured width of the
                    // lower text plus 2 pixels.
                    if (xmlval.StartsWith("^"))
                    {
                        xmlval = xmlval.Substring(1);
                        String extra = xmlval;
                        int pos = xmlval.IndexOf('/');
                        if (pos != -1)
                        {
                            xmlval = xmlval.Substring(0, pos);
                            extra = extra.Substring(pos + 1);
                        }
                        //create upper label
                        Label rxLabel = new Label();
                        rxLabel.Text = xmlval;
                        rxLabel.Location = new Point(xcoor, ycoor + 24);
                        rxLabel.AutoSize = true;
                        maxwidth = (int)rxLabel.CreateGraphics().MeasureString(extra, rxLabel.Font).Width;
                        gbCLrx.Controls.Add(rxLabel);
                        //create lower
                        rxLabel = new Label();
                        rxLabel.Text = extra;
                        rxLabel.Location = new Point(xcoor, ycoor + 68);
                        rxLabel.AutoSize = true;
                        int width = (int)rxLabel.CreateGraphics().MeasureString(extra, rxLabel.Font).Width;
                        if (width > maxwidth) maxwidth = width;
                        gbCLrx.Controls.Add(rxLabel);
                        maxwidth += 2;
                    }
                    else
                    {

                        // Width prefixes: none 90, '%' 45, '!' 180, '#' 220, '&' 280. The checks
                        // run in sequence, so a later matching prefix overrides an earlier one,
                        // and each matched prefix is stripped from the name.
                        maxwidth = 90;
                        if (xmlval.StartsWith("%"))
                        {
                            xmlval = xmlval.Substring(1);
                            maxwidth = 45;
                        }
                        if (xmlval.StartsWith("!"))
                        {
                            xmlval = xmlval.Substring(1);
                            maxwidth = 180;
                        }
                        if (xmlval.StartsWith("#"))
                        {
                            xmlval = xmlval.Substring(1);
                            maxwidth = 220;
                        }
                        if (xmlval.StartsWith("&"))
                        {
                            xmlval = xmlval.Substring(1);
                            maxwidth = 280;
                        }

                        // A '$upper/lower' entry names the rows differently. xmlval keeps the
                        // upper part and keys the OD_ tag. xmlval2 keeps the lower part, keys the
                        // OS_ tag and is shown as an extra caption between the rows at ycoor+50.
                        // Without '/', both names stay the whole text, including the '$'.
                        String xmlval2 = xmlval;
                        if (xmlval.StartsWith("$"))
                        {
                            String xmlvalhold = xmlval.Substring(1);
                            int pos = xmlvalhold.IndexOf('/');
                            if (pos != -1)
                            {
                                xmlval2 = xmlvalhold.Substring(pos + 1);
                                Label rxLabel = new Label();
                                rxLabel.Text = xmlval2;
                                rxLabel.Location = new Point(xcoor, ycoor + 50);
                                rxLabel.AutoSize = true;
                                gbCLrx.Controls.Add(rxLabel);
                                xmlval = xmlvalhold.Substring(0, pos);
                            }
                        }
                        // displayBorderStyle set means borderless boxes; otherwise boxes get the
                        // sunken 3D border. The style only reaches newly created boxes.
                        BorderStyle borderStyle = BorderStyle.Fixed3D;
                        if (displayBorderStyle) borderStyle = BorderStyle.None;

                        NORMETOListTextBox tb2 = null;
                        // Post-increment: this box takes the current number and controlCount moves
                        // on, so controlCount - 1 below is this box's own number.
                        String name = "cl_" + (controlCount++);
                        Control temp = new Control();
                        temp.Name = name;
                        // The lookup uses a throwaway Control that carries only the name, so
                        // matching rests on the name comparer alone. A found NORMETOListTextBox is
                        // reused, and its location, tab index, name and read-only flag are reset
                        // below.
                        Control temp2 = ValneVo.SearchList_GetFirstMatching(temp, origGbclrxSubCtrlListNameSorted, NORMETOControl.CompareName());
                        if (temp2 != null && temp2 is NORMETOListTextBox)
                            tb2 = (NORMETOListTextBox)temp2;
                        if (tb2 == null)
                        {
                            tb2 = new NORMETOListTextBox(false, maxwidth, 22, gbCLrx, new string[][] { }, borderStyle);
                        }
                        tb2.Location = new Point(xcoor, ycoor + 24);
                        // Upper box tab index is the row base plus field position plus one, and
                        // the lower box adds the row's field count. With 5 fields and base 0, the
                        // upper boxes get 1 to 5 and the lower ones 6 to 10.
                        tb2.TabIndex = tabindex + k + 1;
                        tb2.Name = name;
                        // Product rows are always read-only; other rows follow disabled.
                        tb2.ReadOnly = disabled | (clProduct != null);
                        if (clProduct != null)
                        {
                            // true asks CLProduct for the upper-row value; the lower box below
                            // asks with false.
                            tb2.Text = CLProduct.getValue(prodType, xml, xmlval, true);
                        }
                        else
                        {
                            String val = null;
                            // A disabled display of numbered-tag data reads the tag named by this
                            // box's own number, such as '1' for cl_1. Otherwise the named tag,
                            // such as OD_BASE_CURVE, is read from the field name upper-cased with
                            // spaces as underscores. When the named tag is missing, the box text
                            // is left as it was.
                            if (disabled && condition)
                                tb2.Text = CNIcomponent.getStrFromXML(xml, "" + (controlCount - 1));
                            else
                                val = CNIcomponent.getStrFromXML(xml, "OD_" + xmlval.ToUpper().Trim().Replace(' ', '_'));
                            if (val != null) tb2.Text = val;
                            if (eh != null) tb2.TextChanged += eh;
                            // Format-on-leave handlers and pick lists are chosen by the exact,
                            // case-sensitive field name after prefixes are stripped. Manufacturer
                            // and Series also fire linkToManSeries when the box is left.
                            if (xmlval.Equals("Sphere")) tb2.Leave += new EventHandler(ctb_Leave_Sphere);
                            else if (xmlval.Equals("Cylinder")) tb2.Leave += new EventHandler(ctb_Leave_Cylinder);
                            else if (xmlval.Equals("Axis")) tb2.Leave += new EventHandler(ctb_Leave_Axis);
                            else if (xmlval.Equals("Add")) tb2.Leave += new EventHandler(ctb_Leave_Add);
                            else if (xmlval.Equals("Decimal")) tb2.Leave += new EventHandler(ctb_Leave_Decimal);
                            else if (xmlval.Equals("Manufacturer")) { tb2.f9s = clmans; tb2.Leave += linkToManSeries; }
                            else if (xmlval.Equals("Series")) { tb2.f9s = clseries; tb2.Leave += linkToManSeries; }
                            else if (xmlval.Equals("Material")) tb2.f9s = clmats;
                        }
                        gbCLrx.Controls.Add(tb2);

                        // Each previous record gives at most one history line, "date value", from
                        // its CL section for displayTab. The named tag is tried first and the
                        // numbered tag as fallback; a record with neither adds nothing.
                        if (prev_xml != null)
                            for (int l = 0; l < prev_xml.Length; l++)
                            {
                                String prescrip = prev_xml[l].getValue("CL" + displayTab, false, null, out adder2);
                                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref adder, adder2);
                                String prcrip = CNIcomponent.getStrFromXML(prescrip, "OD_" + xmlval2.ToUpper().Trim().Replace(' ', '_'));
                                if (prcrip == null) prcrip = CNIcomponent.getStrFromXML(prescrip, "" + (controlCount - 1));
                                if (prcrip != null) tb2.addOldData(NORMETOAdmin.displayDate(prev_xml[l].startDateTime) + " " + prcrip);
                            }
                        // Keeps the box above any overlapping label in z-order.
                        tb2.BringToFront();
                        // The field caption sits 16 pixels above the upper box.
                        Label rxLabel2 = new Label();
                        rxLabel2.Text = xmlval;
                        rxLabel2.Location = new Point(xcoor, ycoor + 8);
                        rxLabel2.AutoSize = true;
                        gbCLrx.Controls.Add(rxLabel2);

                        //this is for the lower label.
                        tb2 = null;
                        // Same lookup and reuse as above for the lower box, which takes the next,
                        // even number.
                        name = "cl_" + (controlCount++);
                        temp = new Control();
                        temp.Name = name;
                        temp2 = ValneVo.SearchList_GetFirstMatching(temp, origGbclrxSubCtrlListNameSorted, NORMETOControl.CompareName());
                        if (temp2 != null && temp2 is NORMETOListTextBox)
                            tb2 = (NORMETOListTextBox)temp2;
                        if (tb2 == null)
                        {
                            tb2 = new NORMETOListTextBox(false, maxwidth, 22, gbCLrx, new string[][] { }, borderStyle);
                        }
                        // The lower box sits 44 pixels below the upper one.
                        tb2.Location = new Point(xcoor, ycoor + 68);
                        tb2.TabIndex = tabindex + k + 1 + tempclrx[index1][index2][j].Length;
                        tb2.Name = name;
                        tb2.ReadOnly = disabled | (clProduct != null);
                        if (clProduct != null)
                        {
                            tb2.Text = CLProduct.getValue(prodType, xml, xmlval, false);
                        }
                        else
                        {
                            String val = null;
                            if (disabled && condition)
                                tb2.Text = CNIcomponent.getStrFromXML(xml, "" + (controlCount - 1));
                            else
                                val = CNIcomponent.getStrFromXML(xml, "OS_" + xmlval2.ToUpper().Trim().Replace(' ', '_'));
                            if (val != null) tb2.Text = val;
                            if (eh != null) tb2.TextChanged += eh;
                            if (xmlval.Equals("Sphere")) tb2.Leave += new EventHandler(ctb_Leave_Sphere);
                            else if (xmlval.Equals("Cylinder")) tb2.Leave += new EventHandler(ctb_Leave_Cylinder);
                            else if (xmlval.Equals("Axis")) tb2.Leave += new EventHandler(ctb_Leave_Axis);
                            else if (xmlval.Equals("Add")) tb2.Leave += new EventHandler(ctb_Leave_Add);
                            else if (xmlval.Equals("Decimal")) tb2.Leave += new EventHandler(ctb_Leave_Decimal);
                            else if (xmlval.Equals("Manufacturer")) { tb2.f9s = clmans; tb2.Leave += linkToManSeries; }
                            else if (xmlval.Equals("Series")) { tb2.f9s = clseries; tb2.Leave += linkToManSeries; }
                            else if (xmlval.Equals("Material")) tb2.f9s = clmats;
                        }
                        gbCLrx.Controls.Add(tb2);
                        tb2.BringToFront();
                        // The column widens to the caption's width so a long caption does not run
                        // into the next column.
                        if (maxwidth < rxLabel2.Width) maxwidth = rxLabel2.Width;
                        if (prev_xml != null)
                            for (int l = 0; l < prev_xml.Length; l++)
                            {
                                String prescrip = prev_xml[l].getValue("CL" + displayTab, false, null, out adder2);
                                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref adder, adder2);
                                String prcrip = CNIcomponent.getStrFromXML(prescrip, "OS_" + xmlval2.ToUpper().Trim().Replace(' ', '_'));
                                if (prcrip == null) prcrip = CNIcomponent.getStrFromXML(prescrip, "" + (controlCount - 1));
                                if (prcrip != null) tb2.addOldData(NORMETOAdmin.displayDate(prev_xml[l].startDateTime) + " " + prcrip);
                            }
                    }
                    // The next column starts one pixel after this one's width.
                    xcoor += 1 + maxwidth;
                }
                // The row base advances by twice the field count plus two, so with 5 fields the
                // next row starts at 12.
                tabindex += (tempclrx[index1][index2][j].Length + 1) * 2;
            }
            NORMETOListTextBox notes;
            // Notes come from tag 0 when the XML has one, otherwise from CL_NOTES; a null xml
            // skips the Contains check and takes the CL_NOTES branch.
            if (xml != null && xml.Contains("<0>"))
                notes = displayCLNotes(gbCLrx, ycoor + 95, CNIcomponent.getStrFromXML(xml, "0"), disabled, origGbclrxSubCtrlListNameSorted);
            else
                notes = displayCLNotes(gbCLrx, ycoor + 95, CNIcomponent.getStrFromXML(xml, "CL_NOTES"), disabled, origGbclrxSubCtrlListNameSorted);

            // History for the notes box reads tag 0 first, then CL_NOTES when tag 0 is null or
            // empty.
            if (prev_xml != null)
                for (int l = 0; l < prev_xml.Length; l++)
                {
                    String prescrip = prev_xml[l].getValue("CL" + displayTab, false, null, out adder2);
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref adder, adder2);
                    String prcrip = CNIcomponent.getStrFromXML(prescrip, "0");
                    if (String.IsNullOrEmpty(prcrip)) prcrip = CNIcomponent.getStrFromXML(prescrip, "CL_NOTES");
                    if (prcrip != null) notes.addOldData(NORMETOAdmin.displayDate(prev_xml[l].startDateTime) + " " + prcrip);
                }
            if (eh != null) notes.TextChanged += eh;
            notes.f9s = clnotes;
            // The notes box starts 95 below the last row origin and is 56 tall, so 157 leaves 6
            // pixels under it. One row gives ycoor 80 and a height of 237.
            gbCLrx.Height = ycoor + 157;
            // An order panel named clOrderPanel1 inside the group box is handed the same XML.
            if (gbCLrx.Controls["clOrderPanel1"] != null)
                ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).setCLOrderXML(xml);

            // One audit entry covers every previous record read; adder stays null when prev_xml is
            // null.
            AuditLog_RecordAction.convertAndAdd2(adder, NORMETOAdmin.DataActionType.View, "Displaying", null);
        }

        /// <summary>
        /// Upper-cases each field name, turns spaces into underscores and drops its first character
        /// when that is not a letter. Returns false as soon as any such name appears as an OD_ or
        /// OS_ tag, and true otherwise. Empty XML, or XML yielding two or fewer tags, returns true
        /// without checking. Example: '%Axis' becomes AXIS and matches a tag OD_AXIS.
        /// </summary>
        public static bool displayRxByIndex(String xml, String[][] tempclrx)
        {
            if (String.IsNullOrEmpty(xml)) return true;

            List<String> tags = CNIcomponent.getPatternFromXML(xml).ToList<String>();
            if (tags.Count > 2)
            {
                foreach (String[] arr in tempclrx)
                {
                    foreach (String a in arr)
                    {
                        String tag = a.ToUpper().Trim().Replace(' ', '_');
                        if (!Regex.IsMatch(tag.Substring(0, 1), @"^[a-zA-Z]+$"))
                            tag = tag.Remove(0, 1);
                        if (tags.Contains(("OD_" + tag)) || tags.Contains("OS_" + tag))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the current tab's grid back into the CL&lt;tab&gt; section of editCLxml and
        /// returns the whole updated XML. Values are read back by their cl_ numbers against
        /// MedComp.clrx at lastclindex1/lastclindex2, so the grid must have been laid out from that
        /// same table.
        /// </summary>
        public static String saveEditCLRX(String editCLxml, int num1, int num2, GroupBox gbCLrx, TabControl tcCL, int currentCLtab,
            int lastclindex1, int lastclindex2, bool useCLproduct, bool ignoreAbbCheckBox)
        {
            // A missing section is treated as empty so the index tags can be added to it.
            String existinginfo = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
            if (existinginfo == null) existinginfo = "";

            //check to see if the gbCL[currentCLtab] is 0
            if ((!ignoreAbbCheckBox && useCLproduct) && MedComp.findItem("cl_0", gbCLrx) != null)
            {
                // Product mode with a cl_0 box present: only tag 0 inside the section is rewritten
                // from cl_0's text, and the field tags stay as they were.
                String newinfo = CNIcomponent.updateXML(CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab), "0",
                    MedComp.findItem("cl_0", gbCLrx).Text);
                editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, newinfo);
            }
            else
            {
                // All values of the grid, passed to getCLFieldXML as number/value pairs.
                String[][] vals = MedComp.getMedCompVals(gbCLrx);

                // The table indexes are stored as i1 and i2; getCLFieldXML falls back to these
                // tags when given -1 indexes.
                existinginfo = CNIcomponent.updateXML(CNIcomponent.updateXML(existinginfo, "i1", "" + num1), "i2", "" + num2);

                // Here the product flag can still be true when no cl_0 box exists, and
                // getCLFieldXML then returns the section unchanged.
                existinginfo = getCLFieldXML(existinginfo, !ignoreAbbCheckBox && useCLproduct, lastclindex1, lastclindex2, false, vals);

                // A section holding nothing but zero indexes becomes an empty string, so an
                // untouched first-table tab stores nothing.
                if (existinginfo.Equals("<i1>0</i1><i2>0</i2>"))
                {
                    existinginfo = "";
                }

                // The order panel, when present, adds its own data to the section before it is
                // stored.
                if (gbCLrx.Controls["clOrderPanel1"] != null)
                    existinginfo = ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(existinginfo);
                editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, existinginfo);
            }

            //save all the tab names (allow it to overwrite)
            for (int i = 0; i < tcCL.TabPages.Count; i++)
            {
                // Tab titles other than the default "Contact Lens Rx n" (n counted from 1) and
                // other than empty are saved as tabName0, tabName1, … by zero-based position. A
                // second tab renamed "Trial" stores tabName1 = Trial. A title set back to the
                // default leaves any stored name in place.
                String tabName = tcCL.TabPages[i].Text;
                if (!tabName.Equals("Contact Lens Rx " + (i + 1)) && !tabName.Equals(""))
                {
                    editCLxml = CNIcomponent.updateXML(editCLxml, "tabName" + i, tabName);
                }
            }
            return editCLxml;
        }

        /// <summary>
        /// Merges grid values into xml under OD_/OS_ tags named from the fields of MedComp.clrx at
        /// the given indexes. Each strArray entry holds a control number as text, then its value.
        /// Returns xml unchanged when strArray is null or empty, or in product mode. Any exception
        /// is logged, and the XML as updated so far is returned.
        /// </summary>
        public static String getCLFieldXML(String xml, bool useCLproduct, int lastclindex1, int lastclindex2, bool onlyFinal, String[][] strArray)
        {
            try
            {
                if (strArray == null || strArray.Count() < 1) return xml;
                if (useCLproduct) return xml;

                // -1 in either index means both are taken from the i1/i2 tags already in xml.
                if (lastclindex1 == -1 || lastclindex2 == -1)
                {
                    lastclindex1 = CNIcomponent.getIntFromXML(xml, "i1");
                    lastclindex2 = CNIcomponent.getIntFromXML(xml, "i2");
                }

                int controlNum = -1;
                // Second-index values above 2 map one position lower in clrx: 3 reads column 2 and
                // 4 reads column 3, while 0 to 2 are used as they are.
                int temp = lastclindex2;
                if (temp > 2) temp--;
                String finalXML = "";
                for (int j = 0; j < MedComp.clrx[lastclindex1][temp].Length; j++)//for .Text boxes
                {
                    for (int k = 0; k < MedComp.clrx[lastclindex1][temp][j].Length; k++)
                    {
                        // Caption-only '^' fields own no boxes, so they take no control number,
                        // matching how displayCLStatic numbers its boxes.
                        if (!MedComp.clrx[lastclindex1][temp][j][k].StartsWith("^"))
                        {
                            //required for the rows(OD,OS)
                            controlNum++;
                            // One width prefix is stripped, using the characters displayCLStatic
                            // treats as width prefixes.
                            String label = MedComp.clrx[lastclindex1][temp][j][k];
                            if (label.StartsWith("%") || label.StartsWith("!") || label.StartsWith("#") || label.StartsWith("&"))
                                label = label.Substring(1);
                            String lb1 = label.ToUpper().Trim().Replace(' ', '_');
                            String lb2 = label.ToUpper().Trim().Replace(' ', '_');
                            // '$upper/lower' labels give different OD_ and OS_ tag names; these
                            // parts are only upper-cased, and their spaces are not replaced.
                            if (label.StartsWith("$"))
                            {
                                String[] splitlab = label.Substring(1).Split('/');
                                lb1 = splitlab[0].ToUpper();
                                lb2 = splitlab[1].ToUpper();
                            }
                            // Field n reads entries 2n+1 and 2n+2, the same numbers as the cl_
                            // names from displayCLStatic. The third field (n = 2) uses entry '5'
                            // for OD_ and '6' for OS_.
                            if (onlyFinal)
                            {
                                if (strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 1).ToString()) != null)
                                    finalXML = CNIcomponent.updateXML(finalXML, "OD_" + lb1, strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 1).ToString())[1]);
                                if (strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 2).ToString()) != null)
                                    finalXML = CNIcomponent.updateXML(finalXML, "OS_" + lb2, strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 2).ToString())[1]);

                                // When the XML also holds the numbered tag for this field, that
                                // tag gets the same value, so both forms stay equal.
                                if (finalXML.Contains("<" + (controlNum * 2 + 1) + ">"))
                                {
                                    if (strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 1).ToString()) != null)
                                        finalXML = CNIcomponent.updateXML(finalXML, "" + (controlNum * 2 + 1),
                                            strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 1).ToString())[1]);
                                    if (strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 2).ToString()) != null)
                                        finalXML = CNIcomponent.updateXML(finalXML, "" + (controlNum * 2 + 2),
                                            strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 2).ToString())[1]);
                                }
                            }
                            else
                            {
                                // Non-final mode writes into xml itself; numbers with no entry
                                // leave the existing tags untouched.
                                if (strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 1).ToString()) != null)
                                    xml = CNIcomponent.updateXML(xml, "OD_" + lb1,
                                        strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 1).ToString())[1]);
                                if (strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 2).ToString()) != null)
                                    xml = CNIcomponent.updateXML(xml, "OS_" + lb2,
                                        strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 2).ToString())[1]);

                                if (xml.Contains("<" + (controlNum * 2 + 1) + ">"))
                                {
                                    if (strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 1).ToString()) != null)
                                        xml = CNIcomponent.updateXML(xml, "" + (controlNum * 2 + 1),
                                            strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 1).ToString())[1]);
                                    if (strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 2).ToString()) != null)
                                        xml = CNIcomponent.updateXML(xml, "" + (controlNum * 2 + 2),
                                            strArray.FirstOrDefault(s => s[0] == (controlNum * 2 + 2).ToString())[1]);
                                }
                            }
                        }
                    }
                }
                // The notes entry '0' goes to tag 0 whatever the field table is.
                if (strArray.Any(s => s[0] == "0")) xml = CNIcomponent.updateXML(xml, "0", strArray.FirstOrDefault(s => s[0] == "0")[1]);

                // With onlyFinal, the returned string is MedComp.getExtraInfo of xml followed by
                // tag 0 taken from xml.
                if (onlyFinal)
                {
                    finalXML = MedComp.getExtraInfo(xml);
                    finalXML += CNIcomponent.makexml(CNIcomponent.getStrFromXML(xml, "0"), "0");
                }

                if (lastclindex1 == -1 || lastclindex2 == -1)
                {
                    lastclindex1 = CNIcomponent.getIntFromXML(xml, "i1");
                    lastclindex2 = CNIcomponent.getIntFromXML(xml, "i2");
                }

                if (onlyFinal) return finalXML;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            return xml;
        }

        #endregion

        #region CLs
        /// <summary>
        /// Builds CL XML for one eye from a Contact: "OS" selects offset 1 and any other text
        /// offset 0. Numbered tags follow the two-box numbering: manufacturer goes to 1 or 2,
        /// series to 3 or 4, and so on up to sphere at 11 or 12. The same values are also written
        /// under named tags prefixed with eye as given, plus UPC and the numeric item type.
        /// </summary>
        public static String makeClXml(Contact contact, String eye)
        {
            int eyeInt = eye.Equals("OS") ? 1 : 0;
            StringBuilder xml = new StringBuilder();
            xml.Append(CNIcomponent.makexml((contact.manufacturer), (1 + eyeInt).ToString()));
            xml.Append(CNIcomponent.makexml((contact.series), (3 + eyeInt).ToString()));
            xml.Append(CNIcomponent.makexml((contact.material), (5 + eyeInt).ToString()));
            xml.Append(CNIcomponent.makexml((contact.baseCurve), (7 + eyeInt).ToString()));
            xml.Append(CNIcomponent.makexml((contact.diameter), (9 + eyeInt).ToString()));
            xml.Append(CNIcomponent.makexml((contact.sphere), (11 + eyeInt).ToString()));
            xml.Append(CNIcomponent.makexml((contact.manufacturer), eye + "_MANUFACTURER"));
            xml.Append(CNIcomponent.makexml((contact.series), eye + "_SERIES"));
            xml.Append(CNIcomponent.makexml((contact.material), eye + "_MATERIAL"));
            xml.Append(CNIcomponent.makexml((contact.baseCurve), eye + "_BASE_CURVE"));
            xml.Append(CNIcomponent.makexml((contact.diameter), eye + "_DIAMETER"));
            xml.Append(CNIcomponent.makexml((contact.sphere), eye + "_SPHERE"));
            xml.Append(CNIcomponent.makexml((contact.UpcNum), eye + "_UPC"));
            xml.Append(CNIcomponent.makexml((int)contact.itemType, eye + "_TYPE"));
            return xml.ToString();
        }
        #endregion

        #region auto correct textboxes
        /// <summary>
        /// These leave handlers reformat the box text through MedComp.getFieldTypeData for their
        /// field type. Each returns without change when the ini setting FixRXFormat reads true.
        /// </summary>
        private static void ctb_Leave_Sphere(Object sender, EventArgs e)
        {
            if (NORMETOAdmin.getBoolIniVal("FixRXFormat")) return;
            Control formatTB = (Control)sender;
            formatTB.Text = MedComp.getFieldTypeData(MedComp.textFieldType.Sphere, formatTB.Text, false);
        }

        private static void ctb_Leave_Cylinder(Object sender, EventArgs e)
        {
            if (NORMETOAdmin.getBoolIniVal("FixRXFormat")) return;
            Control formatTB = (Control)sender;
            formatTB.Text = MedComp.getFieldTypeData(MedComp.textFieldType.Cylinder, formatTB.Text, false);
        }

        private static void ctb_Leave_Axis(Object sender, EventArgs e)
        {
            if (NORMETOAdmin.getBoolIniVal("FixRXFormat")) return;
            Control formatTB = (Control)sender;
            formatTB.Text = MedComp.getFieldTypeData(MedComp.textFieldType.Axis, formatTB.Text, false);
        }

        /// <summary>
        /// Add is reformatted only when its text, with every '.' removed, parses as an int. "2.50"
        /// gives 250 and is formatted, while empty text or letters are left as typed.
        /// </summary>
        private static void ctb_Leave_Add(Object sender, EventArgs e)
        {
            if (NORMETOAdmin.getBoolIniVal("FixRXFormat")) return;
            Control formatTB = (Control)sender;
            int test = 0;
            if (int.TryParse(formatTB.Text.Replace(".", ""), out test))
                formatTB.Text = MedComp.getFieldTypeData(MedComp.textFieldType.Add, formatTB.Text, false);
        }

        private static void ctb_Leave_Decimal(Object sender, EventArgs e)
        {
            if (NORMETOAdmin.getBoolIniVal("FixRXFormat")) return;
            Control formatTB = (Control)sender;
            formatTB.Text = MedComp.getFieldTypeData(MedComp.textFieldType.Decimal, formatTB.Text, false);
        }
        #endregion
        #region Displays

        /// <summary>
        /// Places the "Notes:" caption at (8, y) and the cl_0 notes box at (62, y), reusing a cl_0
        /// box from the list when one is found. A newly created box is 880 by 56. The box text is
        /// always replaced with text. Returns the box so the caller can add history, handlers and
        /// pick lists.
        /// </summary>
        public static NORMETOListTextBox displayCLNotes(Control c, int y, String text, bool readonly1,
            List<Control> origGbclrxSubCtrlListNameSorted)
        {
            Label tbNote = new Label();
            tbNote.Location = new Point(8, y);
            tbNote.Name = "clNoteslb";
            tbNote.Text = "Notes:";
            tbNote.AutoSize = true;
            tbNote.TabIndex = 389;
            c.Controls.Add(tbNote);
            String name = "cl_0";
            Control temp = new Control();
            temp.Name = name;
            Control temp2 = ValneVo.SearchList_GetFirstMatching(temp, origGbclrxSubCtrlListNameSorted, NORMETOControl.CompareName());
            NORMETOListTextBox notes = null;
            if (temp2 != null && temp2 is NORMETOListTextBox)
                notes = (NORMETOListTextBox)temp2;
            if (notes == null)
            {
                notes = new NORMETOListTextBox(false, 880, 56, c, new string[][] { }, BorderStyle.Fixed3D);
            }
            notes.Name = name;
            notes.Location = new Point(62, y);
            notes.Multiline = true;
            notes.ScrollBars = ScrollBars.Vertical;
            notes.Text = text;
            notes.ReadOnly = readonly1;
            notes.TabIndex = 200;
            c.Controls.Add(notes);
            return notes;
        }
        #endregion

        #region Patient/Schedule Vals
        /// <summary>
        /// Returns patient and appointment values in the order of the inline index comments, with
        /// signed-in and signed-out times at 51 and 52. Also hands back an audit wrapper covering
        /// demographics and appointment for the caller to log. Null alerts and type become empty
        /// strings; other null inputs pass through as null.
        /// </summary>
        public static string[] getPatApptVals(Patient pat, Schedule s, string ins_comp1, string ins_comp2,
            string ins_comp3, string adoctor, string pdoctor, string type, Billing[] bills, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            String alerts = s.alerts;
            if (alerts == null) alerts = String.Empty;
            if (type == null) type = String.Empty;

            AuditLog_RecordAction al = new AuditLog_RecordAction(0, new List<int> { pat.acctid }, false,
                NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.View);
            al.dataTypeList = new List<NORMETOAdmin.DataType> { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Appointment };
            al.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics, NORMETOAdmin.SubDataType.Appointment };
            al.description = "Patient Demographics and Appointment details";

            alAddWrap = new AuditLog_RecordAction.AddWrapper(al);
            return new String[]{  pat.patient_title,// = info[0];
            pat.patient_first_name,// = info[1];
            pat.patient_middle_name,// = info[2];
            pat.patient_last_name,// = info[3];
            pat.patient_suffix,// = info[4];
            pat.patient_address1,// = info[5];
            pat.patient_address2,// = info[6];
            pat.patient_city,// = info[7];
            pat.patient_state,// = info[8];
            pat.patient_zip,// = info[9];
            pat.patient_sex.ToString() ?? "",// = info[10];
            pat.patient_home_phone,// = info[11];
            pat.patient_work_phone,// = info[12];
            pat.patient_nickname,// = info[13];
            pat.ssn,// = info[14];
            NORMETOAdmin.displayDate(pat.birthday),// = info[15];
            NORMETOAdmin.displayMoney(pat.balance),// = info[16];
            pat.getValue("AA"),// = info[17];
            pat.getValue("BB"),// = info[18];
            pat.getValue("q"),// = info[19];
            pat.getValue("GG"),// = info[20];
            pat.getValue("JJ"),// = info[21];
            pdoctor,// = info[22];
            NORMETOAdmin.getAge(pat.birthday).ToString() ?? "",// = info[23];
            pat.getValue("N"),// = info[24];
            pat.getValue("CC"),// = info[25];
            ins_comp1,// = info[26];
            pat.getValue("ab"),// = info[27];
            pat.getValue("ac"),// = info[28];
            pat.getValue("ad"),// = info[29];
            pat.getValue("af"),// = info[30];
            ins_comp2,// = info[31];
            pat.getValue("bb"),// = info[32];
            pat.getValue("bc"),// = info[33];
            pat.getValue("bd"),// = info[34];
            pat.getValue("bf"),// = info[35];
            ins_comp3,// = info[36];
            pat.getValue("cb"),// = info[37];
            pat.getValue("cc"),// = info[38];
            pat.getValue("cd"),// = info[39];
            pat.getValue("cf"),// = info[40];
            NORMETOAdmin.displayTime(s.time),// = info[41];
            NORMETOAdmin.displayDate(s.date),// = info[42];
            s.duration.ToString() ?? "",// = info[43];
            type,// = info[44];
            normeto.libs.Schedule.getCPTCodesStr(s, bills),// = info[45];
            s.notes,// = info[46];
            alerts,// = info[47];
            adoctor,// = info[48];
            s.getSchedStatusStr(),// = info[49];
            pat.acctid.ToString() ?? "",// =  info[50];
            s.getSignedInTime(),
                s.getSignedOutTime()};
        }
        #endregion

        #region Labels
        /// <summary>
        /// Builds the label text through Patient.getInfo and prints it portrait with the default
        /// font. An audit Print entry is written only for a positive account id, so an address with
        /// id 0 prints without one.
        /// </summary>
        public static void printLabel(int acctid, String name, String address1, String address2, String city, String state, String zip, String printer, bool preview)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            String text = Patient.getInfo(acctid, name, address1, address2, city, state, zip, out alAddWrap);
            if (acctid > 0)
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Print, "Printing", "to label");
            printLabel(text, printer, preview, null, false);
        }

        /// <summary>
        /// Text, font and orientation are kept in static fields because the PrintPage handler reads
        /// them; each call overwrites them before printing starts.
        /// </summary>
        static String label_Text = null;
        static Font label_Font = null;
        public static void printLabel(String text, String printer, bool preview, Font f, bool _landscape)
        {
            label_landscape = _landscape;
            label_Text = text;
            label_Font = f;
            try
            {
                // With no printer name configured, the user is told and nothing prints.
                if (printer == null || String.Equals(printer, ""))
                {
                    MessageBox.Show("This station is not configured for label printing.", "Label Printer Missing");
                }
                else
                {
                    // Settings are built for the named printer, and the document takes that
                    // printer's default page settings.
                    PrinterSettings ps = new PrinterSettings();
                    ps.PrinterName = printer;
                    PrintDocument pd = new PrintDocument();
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;
                    CNIPrinter.FixFPU();
                    pd.PrintPage += new PrintPageEventHandler(printLabel);
                    // Preview shows a modal, top-most dialog, and the page handler runs when the
                    // preview renders.
                    if (preview)
                    {
                        PrintPreviewDialog pp = new PrintPreviewDialog();
                        pp.Document = pd;
                        pp.FormBorderStyle = FormBorderStyle.Fixed3D;
                        pp.AutoScale = true;
                        pp.Size = new Size(800, 600);
                        pp.TopMost = true;
                        pp.BringToFront();
                        pp.ShowDialog();
                    }
                    else
                    {
                        pd.Print();
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                // Invalid printer names get the shared message; any other exception is shown with
                // its details.
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception e)
            {
                MessageBox.Show("error..." + e);
            }
        }
        static bool label_landscape = false;
        /// <summary>
        /// Draws the whole label once at (5, 10) and requests no further pages. A missing font
        /// defaults to Arial 10 and is stored back in label_Font; landscape switches the text to
        /// vertical direction.
        /// </summary>
        private static void printLabel(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (label_Font == null)
            {
                label_Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            }
            StringFormat the_Format = new StringFormat();
            if (label_landscape)
            {
                the_Format.FormatFlags = StringFormatFlags.DirectionVertical;
            }
            e.Graphics.DrawString(label_Text, label_Font, System.Drawing.Brushes.Black, 5, 10, the_Format);
        }
        /// <summary>
        /// Patients, address choice and margins for the batch handler printLabels, set by the batch
        /// printLabel overloads before printing.
        /// </summary>
        static Patient[] p;
        static bool printBillAddr;
        static int marginleft;
        static int margintop;
        /// <summary>
        /// Batch label print using the admin's printer settings; null settings do nothing, and an
        /// empty list shows a message. Margins come from the company setup, and num is reset so
        /// printing starts at the first patient. admin.getPrintPreview chooses between preview and
        /// direct print.
        /// </summary>
        public static void printLabel(NORMETOAdmin admin, Patient[] _p, bool _printBillAddr)
        {
            try
            {
                PrinterSettings pconfig = admin.getPrinterSettings();
                if (pconfig != null)
                {
                    if (_p.Length == 0)
                    {
                        MessageBox.Show("There are no Patients to Print", "No Labels to Print");
                    }
                    else
                    {
                        Company comp = admin.getComp();
                        marginleft = comp.labelMarginLeft;
                        margintop = comp.labelMarginTop;
                        p = _p;
                        printBillAddr = _printBillAddr;
                        PrintDocument pd = new PrintDocument();
                        pd.DocumentName = "GarteLix";
                        PageSettings setting = new PageSettings(pd.PrinterSettings);
                        setting.Margins = new Margins(25, 0, 100, 0);
                        pd.PrintPage += new PrintPageEventHandler(printLabels);
                        num = 0;
                        PrintPreviewDialog printpreview = new PrintPreviewDialog();
                        printpreview.Document = pd;
                        printpreview.Size = new Size(800, 600);
                        pd.PrinterSettings = pconfig;
                        CNIPrinter.FixFPU();
                        if (admin.getPrintPreview())
                        {
                            printpreview.ShowDialog();
                        }
                        else
                        {
                            pd.Print();
                        }
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
        }
        /// <summary>
        /// Index of the next patient to draw; printLabels moves it forward across pages and resets
        /// it to 0 when done.
        /// </summary>
        static int num = 0;
        /// <summary>
        /// Draws labels in three columns 280 pixels apart and rows 100 apart, starting at x 10 +
        /// left margin and y 40 + top margin. The column comes from the absolute index i % 3, and a
        /// new row starts after each third label.
        /// </summary>
        public static void printLabels(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            int temp = marginleft;
            int temp2 = margintop;
            int count = p.Length;
            // Nothing is left to draw, so the cursor resets and the page stays empty.
            if (count <= num)
            {
                num = 0;
            }
            else
            {
                List<int> cts = null;
                System.Drawing.Graphics g = e.Graphics;
                // Each page starts with Arial 10 bold; drawLabel may shrink it for a single label.
                Font drawFont = new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                Brush drawBrush = System.Drawing.Brushes.Black;
                int y = 40 + temp2;

                for (int i = num; i < count; i++)
                {
                    String g_text = "";
                    AuditLog_RecordAction.AddWrapper al = null;
                    // Uses either the name and home address through Patient.getInfo or the billing
                    // text from getBillingInfo.
                    if (!printBillAddr)
                    {
                        if (p[i] != null)
                            g_text = Patient.getInfo(p[i].acctid, p[i].patient_first_name + " " + p[i].patient_last_name,
                                p[i].patient_address1, p[i].patient_address2, p[i].patient_city, p[i].patient_state, p[i].patient_zip, out al);
                    }
                    else
                    {
                        g_text = p[i].getBillingInfo(out al);
                    }
                    // Accounts with positive ids are collected for this page's audit entry. cts is
                    // local, so each entry lists only the patients drawn on that page.
                    if (p[i].acctid > 0)
                        ValneVo.Add(ref cts, p[i].acctid);
                    drawLabel(g, y, 10 + temp + i % 3 * 280, g_text, drawFont, drawBrush);
                    if (i % 3 == 2)
                    {
                        y += 100;
                    }
                    // A page breaks once y passes 1000 while patients remain. With a top margin of
                    // 0, y reaches 1040 after the tenth row, so a page holds 30 labels. The labels
                    // drawn so far are audited, and the next page resumes at num.
                    if (y > 1000 && i + 1 < count)
                    {
                        e.HasMorePages = true;
                        num = i + 1;
                        AuditLog_RecordAction a = new AuditLog_RecordAction(0, cts, false, null, null,
                            "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None,
                            NORMETOAdmin.DataActionType.Print, false, null, null, null);
                        a.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                        a.description = "Printing Patient Demographics to label";
                        AuditLog_RecordAction.add(a);
                        return;
                    }
                }
                // On the last page the cursor resets, so a second pass over the document, such as
                // printing from the preview, starts again at the first patient.
                num = 0;
                AuditLog_RecordAction a2 = new AuditLog_RecordAction(0, cts, false, null, null,
                            "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None,
                            NORMETOAdmin.DataActionType.Print, false, null, null, null);
                a2.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                a2.description = "Printing Patient Demographics to label";
                AuditLog_RecordAction.add(a2);
            }
        }
        /// <summary>
        /// Same batch printing as the admin-settings overload, but the printer settings and preview
        /// choice come from the caller; null settings do nothing.
        /// </summary>
        public static void printLabel(NORMETOAdmin admin, Patient[] _p, bool preview, PrinterSettings printersettings, bool _printBillAddr)
        {
            try
            {
                if (printersettings != null)
                {
                    if (_p.Length == 0)
                    {
                        MessageBox.Show("There are no Patients to Print", "No Labels to Print");
                    }
                    else
                    {
                        Company comp = admin.getComp();
                        marginleft = comp.labelMarginLeft;
                        margintop = comp.labelMarginTop;
                        p = _p;
                        printBillAddr = _printBillAddr;
                        PrintDocument pd = new PrintDocument();
                        pd.DocumentName = "GarteLix";
                        PageSettings setting = new PageSettings(pd.PrinterSettings);
                        setting.Margins = new Margins(25, 0, 100, 0);
                        pd.PrintPage += new PrintPageEventHandler(printLabels);
                        num = 0;
                        PrintPreviewDialog printpreview = new PrintPreviewDialog();
                        printpreview.Document = pd;
                        printpreview.Size = new Size(800, 600);
                        pd.PrinterSettings = printersettings;
                        if (preview)
                        {
                            printpreview.ShowDialog();
                        }
                        else
                        {
                            pd.Print();
                        }
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
        }       
        /// <summary>
        /// Draws one label inside a 220 by 78 box. Text whose wrapped height at width 220 exceeds
        /// 78 switches to Arial 8 bold and stays in the same box.
        /// </summary>
        private static void drawLabel(Graphics g, int loc_y, int loc_x, String text, Font f, Brush b)
        {
            if (g.MeasureString(text, f, 220).Height > 78)
            {
                f = new Font("Arial", 8, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            }
            g.DrawString(text, f, b, new RectangleF(loc_x, loc_y, 220, 78));
        }

        #endregion

        #region Post Card
        /// <summary>
        /// Draws one of four postcard positions on a page: num 1 shifts right by 550, 2 down by
        /// 410, 3 both, and any other value stays top left. text1 fills a 330-wide block at that
        /// position's top left, and text2 a 220-wide block to its right that starts 190 pixels
        /// lower.
        /// </summary>
        public static void printPostCard(String text1, String text2, System.Drawing.Graphics g, int num)
        {
            Font font1 = new Font(FontFamily.GenericSerif, 10);
            StringFormat format1 = new StringFormat();
            format1.FormatFlags = StringFormatFlags.FitBlackBox;
            int x = 0;
            int y = 0;
            if (num == 1)
            {
                x = 550;
            }
            else if (num == 2)
            {
                y = 410;
            }
            else if (num == 3)
            {
                x = 550;
                y = 410;
            }

            g.DrawString(text1, font1, Brushes.Black, new RectangleF(new PointF((10 + x), 10 + y), new SizeF(330, 400)), format1);
            g.DrawString(text2, font1, Brushes.Black, new RectangleF(new PointF(10 + x + 330, 200 + y), new SizeF(220, 400)), format1);
        }
        #endregion        
        /// <summary>
        /// This is used for the report and correspondance previewer, the labels are "title", "first", ... 34 in all
        /// </summary>
        public static String[] getPatValsCols()
        {
            // All 34 slots are filled, though index 24 is set after 29.
            String[] labels = new String[34];
            labels[0] = "Title";
            labels[1] = "First";
            labels[2] = "Middle";
            labels[3] = "Last";
            labels[4] = "Suffix";
            labels[5] = "Address1";
            labels[6] = "Address2";
            labels[7] = "City";
            labels[8] = "State";
            labels[9] = "Zipcode";
            labels[10] = "Gender";
            labels[11] = "HomePh";
            labels[12] = "WorkPh";
            labels[13] = "Nickname";
            labels[14] = "SSN";
            labels[15] = "Birthday";
            labels[16] = "Balance";
            labels[17] = "Email";
            labels[18] = "Newsletter";
            labels[19] = "Employer";
            labels[20] = "Misc";
            labels[21] = "Misc2";
            labels[22] = "PrimaryDoctor";
            labels[23] = "GuarantorName";
            labels[25] = "GuarantorAddress1";
            labels[26] = "GuarantorAddress2";
            labels[27] = "GuarantorCity";
            labels[28] = "GuarantorState";
            labels[29] = "GuarantorZipcode";
            labels[24] = "GuarantorSex";
            labels[30] = "GuarantorHomePh";
            labels[31] = "GuarantorWorkPh";
            labels[32] = "GuarantorSSN";
            labels[33] = "GuarantorBirthday";
            return labels;
        }

        /// <summary>
        /// 25 names in the same order as the values from getPatValsSD: index 20 AccountID matches
        /// the account id and 21 Location the result of getLocation.
        /// </summary>
        public static String[] getPatValsColsSD()
        {
            String[] labels = null;
            labels = new String[25];
            labels[0] = "Title";
            labels[1] = "First";
            labels[2] = "Middle";
            labels[3] = "Last";
            labels[4] = "Suffix";
            labels[5] = "Address1";
            labels[6] = "Address2";
            labels[7] = "City";
            labels[8] = "State";
            labels[9] = "Zipcode";
            labels[10] = "Balance";
            labels[11] = "PrimaryDoctor";
            labels[12] = "GuarantorName";
            labels[13] = "GuarantorAddress1";
            labels[14] = "GuarantorAddress2";
            labels[15] = "GuarantorCity";
            labels[16] = "GuarantorState";
            labels[17] = "GuarantorZipcode";
            labels[18] = "GuarantorHomePh";
            labels[19] = "GuarantorWorkPh";
            labels[20] = "AccountID";
            labels[21] = "Location";
            labels[22] = "Email";
            labels[23] = "GuarantorSex";
            labels[24] = "GuarantorBirthday";
            return labels;
        }

        /// <summary>
        /// Draws an optional header from CNIPrinter.printHeader, then the letter body in a 600 by
        /// 800 box at (80, 200) in 12-point serif.
        /// </summary>
        public static void printLetter(Company c, Byte[] logo, Invoice_View iv, String text1, System.Drawing.Graphics g, bool header)
        {
            Font font1 = new Font(FontFamily.GenericSerif, 12);
            StringFormat format1 = new StringFormat();
            format1.FormatFlags = StringFormatFlags.FitBlackBox;

            if (header)
            {
                CNIPrinter.printHeader(g, iv, logo);
            }
            g.DrawString(text1, font1, Brushes.Black, new RectangleF(new PointF(80, 200), new SizeF(600, 800)), format1);
        }

        /// <summary>
        /// Returns 25 demographic and guarantor values in the order named by getPatValsColsSD. Also
        /// hands back an audit wrapper for a demographics View of this account for the caller to
        /// log.
        /// </summary>
        public static string[] getPatValsSD(Patient pat, String pdoctor, bool mutliloc, int locid, normeto.libs.NORMETOLocation[] locs,
            out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            AuditLog_RecordAction al = new AuditLog_RecordAction(pat.acctid, null, false, null, null,
                "patients", 0, 	null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None,
                NORMETOAdmin.DataActionType.View, false, null, null, null);
            al.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
            al.description = "Patient Demographics";

            alAddWrap = new AuditLog_RecordAction.AddWrapper(al);

            int num = 25;
            String[] labels = new String[num];
            labels[0] = pat.patient_title;
            labels[1] = pat.patient_first_name;
            labels[2] = pat.patient_middle_name;
            labels[3] = pat.patient_last_name;
            labels[4] = pat.patient_suffix;
            labels[5] = pat.patient_address1;
            labels[6] = pat.patient_address2;
            labels[7] = pat.patient_city;
            labels[8] = pat.patient_state;
            labels[9] = pat.patient_zip;
            labels[10] = NORMETOAdmin.displayMoney(pat.balance);
            labels[11] = pdoctor;
            AuditLog_RecordAction.AddWrapper adder = null;
            labels[12] = pat.getGuarantorName(out adder);
            labels[13] = pat.getGuarantorAddress1();
            labels[14] = pat.getGuarantorAddress2();
            labels[15] = pat.getGuarantorCity();
            labels[16] = pat.getGuarantorState();
            labels[17] = pat.getGuarantorZip();
            labels[18] = pat.getGuarantorHomePH();
            labels[19] = pat.getGuarantorWorkPH();
            labels[20] = pat.acctid.ToString();
            // Location name by id, with the fallbacks in getLocation.
            labels[21] = getLocation(locid, locs);
            labels[22] = pat.getEmailAddress();
            labels[23] = pat.getGuarantorSex();
            labels[24] = pat.getGuarantorBirthday();
            return labels;
        }

        /// <summary>
        /// The same values; tot_pat, when given, is shown as the balance instead of the stored
        /// one, and unless ignoreCellphone the cell phone is added as a 26th value.
        /// </summary>
        public static string[] getPatValsSD(Patient pat, String pdoctor, bool mutliloc, int locid, normeto.libs.NORMETOLocation[] locs,
            out AuditLog_RecordAction.AddWrapper alAddWrap, bool ignoreCellphone, long? tot_pat)
        {
            String[] labels = getPatValsSD(pat, pdoctor, mutliloc, locid, locs, out alAddWrap);
            if (tot_pat.HasValue) labels[10] = NORMETOAdmin.displayMoney(tot_pat.Value);
            if (ignoreCellphone) return labels;
            // The cell phone goes after the 25 values, at index 25 of a new array of 26.
            String[] withCell = new String[labels.Length + 1];
            labels.CopyTo(withCell, 0);
            withCell[labels.Length] = pat.getValue(Patient.pfields.cellPhone);
            return withCell;
        }

        /// <summary>
        /// With no list or fewer than two locations, the answer is always "Location 1". Otherwise
        /// the first entry with this id and a non-empty name wins; when none does, id 3 gives
        /// "Location 3".
        /// </summary>
        private static String getLocation(int locid, normeto.libs.NORMETOLocation[] locs)
        {
            if (locs == null || locs.Length < 2) return "Location 1";
            for (int i = 0; i < locs.Length; i++)
                if (locid == locs[i].locid)
                    if (!String.IsNullOrEmpty(locs[i].name))
                        return locs[i].name;
            return "Location " + locid;
        }
    }
}
