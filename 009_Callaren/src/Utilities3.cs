/*
 * Builds the contact lens prescription grid inside a group box, reads its values back into tab
 * XML, and also adds correspondence notes, assembles patient and appointment value arrays with
 * audit-log wrappers, and prints address labels, postcards and letters. displayCLStatic turns a
 * nested table of cell specs from MedComp into numbered OD and OS text boxes (cl_1, cl_2, …, with
 * cl_0 for notes); saveEditCLRX and getCLFieldXML later map those same numbers back to XML tags.
 * All state is static: addCorrespondanceNotes and the printLabel overloads store values in fields
 * that their event handlers read later, so each setter must run before its dialog or print job
 * fires, and a newer job overwrites the values of an older one.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Callaren
{

    /// <summary>
    /// Holds only static members; the static fields below carry data from a public entry point to
    /// the dialog or print event handler that runs afterwards.
    /// </summary>
    public class Utilities3 {

        /// <summary>
        /// Account ids saved by addCorrespondanceNotes and read by addCorrNotes when the dialog's
        /// button is clicked.
        /// </summary>
        private static int[] acctids;
        /// <summary>
        /// Patients for the current label print job; printLabels reads them by position, starting
        /// from currentpage.
        /// </summary>
        private static normeto.libs.Patient[] p;
        /// <summary>
        /// Label offsets copied from the company settings when a label job starts and added to
        /// every label position in printLabels.
        /// </summary>
        private static int marginleft = 0;
        private static int margintop = 0;
        /// <summary>
        /// When true, printLabels prints each patient's billing information instead of name and
        /// home address.
        /// </summary>
        private static bool printBillAddr = false;
        /// <summary>
        /// The three label_ fields are set by printLabel(text, …) and read by its PrintPage
        /// handler; a null font there means Arial 10.
        /// </summary>
        private static bool label_landscape;
        private static String label_Text;
        private static Font label_Font;

        /// <summary>
        /// Opens the admin dialog with the given text prefilled; no note is written here, only when
        /// the dialog's button fires addCorrNotes. A null array returns without opening anything,
        /// and the array reference itself is kept in the static field.
        /// </summary>
        public static void addCorrespondanceNotes(int[] _acctids, string text)
        {
            if (_acctids == null) return;
            acctids = _acctids;

            // addCorrNotes is passed as the dialog's button handler, so the text box can only be
            // filled after the dialog has been found or made.
            normeto.libs.admin_pu command = normeto.libs.admin_pu.find_admin_pu(normeto.libs.NORMETOAdmin.Admin, "Add Correspondance Note", "Add a Correspondance Note to the Patient's Files:", false, new System.EventHandler(addCorrNotes), true);
            command.textBox1.Text = text;
        }

        /// <summary>
        /// The sender is a button whose Parent is the admin_pu dialog; its text is read before
        /// Close, and empty text writes nothing. One Comment is created per account id above zero,
        /// so ids of zero or below are skipped.
        /// </summary>
        private static void addCorrNotes(object sender, EventArgs e)
        {
            normeto.libs.admin_pu admin_pu = (normeto.libs.admin_pu)((Button)sender).Parent;
            string command = admin_pu.textBox1.Text;
            admin_pu.Close();
            if (String.IsNullOrEmpty(command)) return;

            // Taken once, so every note from a single submission carries the same timestamp.
            DateTime? datetime = DateTime.Now;
            for (int i = 0; i < acctids.Length; i++)
                if (acctids[i] > 0)
                    normeto.libs.NORMETOAdmin.Admin.createCom(new normeto.libs.Comment(0, acctids[i], datetime, command, 'X'));
        }

        /// <summary>
        /// Forwards to the full overload with no previous records, tab 0 and no manufacturer or
        /// series leave handler, so no history is added to the boxes.
        /// </summary>
        public static void displayCLStatic(string xml, int index1, int index2, normeto.libs.CLProduct clProduct, EventHandler eh, GroupBox gbCLrx,
                                           System.Collections.Generic.List<Control> origGbclrxSubCtrlListNameSorted, bool displayBorderStyle, EventHandler equalsClick,
                                           string[][] clmans, string[][] clseries, string[][] clmats, string[][] clnotes, bool disabled, normeto.libs.CLProduct.ProductType prodType)
        {
            displayCLStatic(xml, index1, index2, clProduct, eh, gbCLrx, origGbclrxSubCtrlListNameSorted, displayBorderStyle, equalsClick, clmans, clseries, clmats, clnotes, disabled, null, 0,
                            prodType, null);
        }

        /// <summary>
        /// Lays out one table of cell specs as rows of labelled OD and OS text boxes, reusing boxes
        /// found by name in the sorted list, fills them from the current XML or a CL product,
        /// attaches validation handlers, adds dated values from previous records, then places the
        /// notes box and sizes the group box. In each row the header label sits at offset 8, the OD
        /// box at 24, an optional "=" button at 48 and the OS box at 68.
        /// </summary>
        public static void displayCLStatic(string xml, int index1, int index2, normeto.libs.CLProduct clProduct, EventHandler eh, GroupBox gbCLrx,
                                           System.Collections.Generic.List<Control> origGbclrxSubCtrlListNameSorted, bool displayBorderStyle, EventHandler equalsClick,
                                           string[][] clmans, string[][] clseries, string[][] clmats, string[][] clnotes, bool disabled,
                                           normeto.libs.MedComp[] prev_xml, int displayTab,
                                           normeto.libs.CLProduct.ProductType prodType, EventHandler linkToManSeries)
        {
            // filtered_wrapper collects the audit data types of every previous record read below,
            // so a single View entry is logged at the end.
            normeto.libs.AuditLog_RecordAction.AddWrapper filtered_wrapper = null;
            normeto.libs.AuditLog_RecordAction.AddWrapper wrapper = null;
            // xloc is the vertical position despite its name and yloc the horizontal one; starting
            // at -15 and adding 95 per row puts the first row at 80 and the second at 175.
            int xloc = -15;
            int tabindx = 0;
            // Numbers the boxes in creation order, OD before OS within each cell, so the first
            // plain cell gets cl_1 and cl_2 and the next cl_3 and cl_4; label-only cells use no
            // number, and cl_0 is left for notes.
            int incrementer = 1;

            // Four levels: the first two indexes choose a table, the third a row, the fourth a
            // cell spec string.
            string[][][][] selected_clrx = normeto.libs.MedComp.clrx;
            if (clProduct != null)
            {
                // With a product, a one-table wrapper around abbvals replaces clrx and both
                // indexes are forced to 0, so any indexes passed in are ignored.
                selected_clrx = new string[][][][]{ new string[][][]{ new string[][]{ normeto.libs.MedComp.abbvals}}};
                index1 = 0; index2 = 0;
            }

            // Decided once for the whole table: read values by box number or by OD_/OS_ field
            // name.
            bool displayRxByIndex = Utilities3.displayRxByIndex(xml, selected_clrx[index1][index2]);

            for (int x = 0; x < selected_clrx[index1][index2].Length; x++)
            {
                //displays rows of text
                xloc += 95;
                int yloc = 2;
                // The "=" button sits between the OD and OS lines at x 60, and is named with the
                // row number so the shared handler can tell which row was clicked.
                if (equalsClick != null)
                {
                    Button button = new Button();
                    button.Text = "=";
                    button.Size = new System.Drawing.Size(30, 18);
                    button.Location = new System.Drawing.Point(60, xloc + 48);
                    button.Name = x + "";
                    button.TabIndex = tabindx + selected_clrx[index1][index2][x].Length;
                    button.Enabled = !disabled;
                    button.Click += equalsClick;
                    gbCLrx.Controls.Add(button);
                }
                for (int y = 0; y < selected_clrx[index1][index2][x].Length; y++)
                {
                    string str = selected_clrx[index1][index2][x][y];
                    int width = 0;
                    // A "^" spec makes a label-only cell: the text before "/" is shown on the OD
                    // line and the text after on the OS line, so "^A/B" shows A at offset 24 and B
                    // at 68; without "/" both lines show the same text.
                    if (str.StartsWith("^"))
                    {
                        str = str.Substring(1);
                        string str2 = str;
                        int index = str.IndexOf('/');
                        if (index != -1)
                        {
                            str = str.Substring(0, index);
                            str2 = str2.Substring(index + 1);
                        }
                        Label label = new Label();
                        label.Text = str;
                        label.Location = new Point(yloc, xloc + 24);
                        label.AutoSize = true;
                        width = (int)label.CreateGraphics().MeasureString(str2, label.Font).Width;
                        gbCLrx.Controls.Add(label);
                        label = new Label();
                        label.Text = str2;
                        label.Location = new Point(yloc, xloc + 68);
                        label.AutoSize = true;
                        int width2 = (int)label.CreateGraphics().MeasureString(str2, label.Font).Width;
                        // The column takes the larger of the two measured widths plus 2 pixels.
                        if (width2 > width) width = width2;
                        gbCLrx.Controls.Add(label);
                        width += 2;
                    }
                    else
                    {
                        // Width prefixes are tested in sequence: none gives 90, "%" 45, "!" 180,
                        // "#" 220, "&" 280. Each match strips one character, so stacked prefixes
                        // such as "%!Name" strip both and the later test wins, giving 180.
                        width = 90;
                        if (str.StartsWith("%"))
                        {
                            str = str.Substring(1);
                            width = 45;
                        }
                        if (str.StartsWith("!"))
                        {
                            str = str.Substring(1);
                            width = 180;
                        }
                        if (str.StartsWith("#"))
                        {
                            str = str.Substring(1);
                            width = 220;
                        }
                        if (str.StartsWith("&"))
                        {
                            str = str.Substring(1);
                            width = 280;
                        }
                        // str3 is the name used for OS tags; for a "$A/B" spec the slash is at 2,
                        // so B becomes str3 and is shown as a label at offset 50, and Substring(1,
                        // 1) leaves A as str.
                        string str3 = str;
                        if (str.StartsWith("$"))
                        {
                            str.Substring(1);
                            int index = str.IndexOf('/');
                            if (index != -1)
                            {
                                str3 = str.Substring(index + 1);
                                Label label = new Label();
                                label.Text = str3;
                                label.Location = new Point(yloc, xloc + 50);
                                label.AutoSize = true;
                                gbCLrx.Controls.Add(label);
                                str = str.Substring(1, index - 1);
                            }
                        }
                        //displays od text boxes
                        BorderStyle bstyle = BorderStyle.Fixed3D;
                        if (displayBorderStyle) bstyle = BorderStyle.None;

                        normeto.libs.NORMETOListTextBox ctb = null;
                        // The post-increment means this box is cl_N and incrementer - 1 equals N
                        // for the rest of this cell's OD code.
                        string clName1 = "cl_" + incrementer++;
                        // A throwaway control carrying only the name is the search key;
                        // CompareName matches it against the controls in the sorted list.
                        Control cc1 = new Control();
                        cc1.Name = clName1;
                        // An existing NORMETOListTextBox with the same name in the list is reused and
                        // keeps its size. Any other control found under that name is ignored, and
                        // a new box of the column width and 22 high is made.
                        Control find1 = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<Control>(cc1, origGbclrxSubCtrlListNameSorted, normeto.libs.NORMETOControl.CompareName());
                        if (find1 != null && find1 is normeto.libs.NORMETOListTextBox) ctb = (normeto.libs.NORMETOListTextBox)find1;
                        if (ctb == null)
                            ctb = new normeto.libs.NORMETOListTextBox(false, width, 22, gbCLrx, new object[0][], bstyle);

                        // Position, tab order, name and read-only state are set whether the box
                        // was reused or new; boxes are read-only when disabled or when a product
                        // is shown.
                        ctb.Location = new Point(yloc, xloc + 24);
                        ctb.TabIndex = tabindx + (y + 1);
                        ctb.Name = clName1;
                        ctb.ReadOnly = disabled || clProduct != null;
                        if (clProduct != null)
                        {
                            // CLProduct.getValue gets true for the OD box and false for the OS box
                            // further down.
                            ctb.Text = normeto.libs.CLProduct.getValue(prodType, xml, str, true);
                        }
                        else
                        {
                            // In index mode the box reads the tag named by its own number, so cl_3
                            // reads <3>, and Text is assigned even when the lookup finds nothing.
                            // In name mode, "Base Curve" becomes OD_BASE_CURVE, and only a value
                            // that is found replaces the text a reused box already holds.
                            string tempstr = null;
                            if (displayRxByIndex) ctb.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, (incrementer - 1) + "");
                            else tempstr = normeto.libs.CNIcomponent.getStrFromXML(xml, "OD_" + str.ToUpper().Trim().Replace(' ', '_'));
                            if (tempstr != null) ctb.Text = tempstr;
                            if (eh != null) ctb.TextChanged += eh;
                            // Leave handlers are chosen by the exact header text; Manufacturer and
                            // Series also get a suggestion list and linkToManSeries, while
                            // Material gets only its list.
                            if (str.Equals("Sphere")) ctb.Leave += ctb_Leave_Sphere;
                            else if (str.Equals("Cylinder")) ctb.Leave += ctb_Leave_Cylinder;
                            else if (str.Equals("Axis")) ctb.Leave += ctb_Leave_Axis;
                            else if (str.Equals("Add")) ctb.Leave += ctb_Leave_Add;
                            else if (str.Equals("Decimal")) ctb.Leave += ctb_Leave_Decimal;
                            else if (str.Equals("Manufacturer"))
                            {
                                ctb.SubCtrlsList = clmans;
                                ctb.Leave += linkToManSeries;
                            }
                            else if (str.Equals("Series"))
                            {
                                ctb.SubCtrlsList = clseries;
                                ctb.Leave += linkToManSeries;
                            }
                            else if (str.Equals("Material"))
                            {
                                ctb.SubCtrlsList = clmats;
                            }
                        }
                        gbCLrx.Controls.Add(ctb);
                        // For every previous record, the tab's XML is read from CL plus
                        // displayTab, its audit types are merged, and the field is looked up by
                        // OD_ name first, then by this box's number; a value that is found is
                        // added as "date value" history.
                        if (prev_xml != null)
                        {
                            for (int j = 0; j < prev_xml.Length; j++)
                            {
                                string tempxml = prev_xml[j].getValue("CL" + displayTab, false, null, out wrapper);
                                normeto.libs.AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref filtered_wrapper, wrapper);
                                string prev_abbreviation = normeto.libs.CNIcomponent.getStrFromXML(tempxml, "OD_" + str3.ToUpper().Trim().Replace(' ', '_'));
                                if (prev_abbreviation == null) prev_abbreviation = normeto.libs.CNIcomponent.getStrFromXML(tempxml, (incrementer - 1) + "");
                                if (prev_abbreviation != null) ctb.addOldData(normeto.libs.NORMETOAdmin.displayDate(prev_xml[j].startDateTime) + " " + prev_abbreviation);
                            }
                        }
                        // Raises the box above any label placed over the same area, such as the
                        // "$" label at offset 50.
                        ctb.BringToFront();
                        //displays label text
                        Label label8 = new Label();
                        label8.Text = str;
                        label8.Location = new Point(yloc, xloc + 8);
                        label8.AutoSize = true;
                        gbCLrx.Controls.Add(label8);

                        //displays os text box
                        normeto.libs.NORMETOListTextBox ctb2 = null;
                        // The OS box takes the next number, so the OD and OS boxes of one cell are
                        // always consecutive.
                        string clName2 = "cl_" + incrementer++;
                        Control cc2 = new Control();
                        cc2.Name = clName2;
                        Control find2 = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<Control>(cc2, origGbclrxSubCtrlListNameSorted, normeto.libs.NORMETOControl.CompareName());
                        if (find2 != null && find2 is normeto.libs.NORMETOListTextBox) ctb2 = (normeto.libs.NORMETOListTextBox)find2;
                        if (ctb2 == null)
                            ctb2 = new normeto.libs.NORMETOListTextBox(false, width, 22, gbCLrx, new object[0][], bstyle);

                        ctb2.Location = new Point(yloc, xloc + 68);
                        // OS boxes follow all OD boxes of the row in tab order: with tabindx 0 and
                        // four cells, the OD boxes get 1 to 4 and the OS boxes 5 to 8.
                        ctb2.TabIndex = tabindx + (y + 1) + selected_clrx[index1][index2][x].Length;
                        ctb2.Name = clName2;
                        ctb2.ReadOnly = disabled || clProduct != null;
                        if (clProduct != null)
                        {
                            ctb2.Text = normeto.libs.CLProduct.getValue(prodType, xml, str, false);
                        }
                        else
                        {
                            string tempstr = null;
                            if (displayRxByIndex) ctb2.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, (incrementer - 1) + "");
                            else tempstr = normeto.libs.CNIcomponent.getStrFromXML(xml, "OS_" + str3.ToUpper().Trim().Replace(' ', '_'));
                            if (tempstr != null) ctb2.Text = tempstr;
                            if (eh != null) ctb2.TextChanged += eh;
                            if (str.Equals("Sphere")) ctb2.Leave += ctb_Leave_Sphere;
                            else if (str.Equals("Cylinder")) ctb2.Leave += ctb_Leave_Cylinder;
                            else if (str.Equals("Axis")) ctb2.Leave += ctb_Leave_Axis;
                            else if (str.Equals("Add")) ctb2.Leave += ctb_Leave_Add;
                            else if (str.Equals("Decimal")) ctb2.Leave += ctb_Leave_Decimal;
                            else if (str.Equals("Manufacturer"))
                            {
                                ctb2.SubCtrlsList = clmans;
                                ctb2.Leave += linkToManSeries;
                            }
                            else if (str.Equals("Series"))
                            {
                                ctb2.SubCtrlsList = clseries;
                                ctb2.Leave += linkToManSeries;
                            }
                            else if (str.Equals("Material"))
                            {
                                ctb2.SubCtrlsList = clmats;
                            }
                        }
                        gbCLrx.Controls.Add(ctb2);
                        ctb2.BringToFront();

                        // After the header label is added its AutoSize width is known, so a header
                        // wider than the box widens the column.
                        if (width < label8.Width) width = label8.Width;
                        if (prev_xml != null)
                        {
                            for (int j = 0; j < prev_xml.Length; j++)
                            {
                                string tempxml = prev_xml[j].getValue("CL" + displayTab, false, null, out wrapper);
                                normeto.libs.AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref filtered_wrapper, wrapper);
                                // The same lookup as on the OD side, with an OS_ prefix; the
                                // numeric fallback now uses the OS box's number.
                                string prev_abbreviation = normeto.libs.CNIcomponent.getStrFromXML(tempxml, "OS_" + str3.ToUpper().Trim().Replace(' ', '_'));
                                if (prev_abbreviation == null) prev_abbreviation = normeto.libs.CNIcomponent.getStrFromXML(tempxml, (incrementer - 1) + "");
                                if (prev_abbreviation != null) ctb2.addOldData(normeto.libs.NORMETOAdmin.displayDate(prev_xml[j].startDateTime) + " " + prev_abbreviation);
                            }
                        }
                    }
                    // The next column starts one pixel past this one: widths 90 and then 45 place
                    // columns at 2, 93 and 139.
                    yloc = yloc + 1 + width;
                }
                // Reserves (cells + 1) * 2 tab indexes per row, so a four-cell row uses 10 before
                // the next row starts.
                tabindx = tabindx + (selected_clrx[index1][index2][x].Length + 1) * 2; //max number of text boxes + label for all rows * 2
            }

            // The notes box goes one row step below the last row. Its text is read from tag 0 when
            // the XML literally contains "<0>", and from CL_NOTES otherwise.
            normeto.libs.NORMETOListTextBox cnicbNotes;
            if (xml != null && xml.Contains("<0>")) cnicbNotes = Callaren.Utilities3.displayCLNotes(gbCLrx, xloc + 95, normeto.libs.CNIcomponent.getStrFromXML(xml, "0"), disabled, origGbclrxSubCtrlListNameSorted);
            else cnicbNotes = Callaren.Utilities3.displayCLNotes(gbCLrx, xloc + 95, normeto.libs.CNIcomponent.getStrFromXML(xml, "CL_NOTES"), disabled, origGbclrxSubCtrlListNameSorted);

            if (prev_xml != null)
            {
                for (int j = 0; j < prev_xml.Length; j++)
                {
                    string tempxml = prev_xml[j].getValue("CL" + displayTab, false, null, out wrapper);
                    normeto.libs.AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref filtered_wrapper, wrapper);
                    string prev_CLnotes = normeto.libs.CNIcomponent.getStrFromXML(tempxml, "0");
                    // History notes prefer tag 0 and fall back to CL_NOTES only when tag 0 is
                    // empty.
                    if (String.IsNullOrEmpty(prev_CLnotes)) prev_CLnotes = normeto.libs.CNIcomponent.getStrFromXML(tempxml, "CL_NOTES");
                    if (prev_CLnotes != null) cnicbNotes.addOldData(normeto.libs.NORMETOAdmin.displayDate(prev_xml[j].startDateTime) + " " + prev_CLnotes);
                }
            }

            if (eh != null) cnicbNotes.TextChanged += eh;
            cnicbNotes.SubCtrlsList = clnotes;
            // The notes box starts at xloc + 95 and is 56 high, so + 157 leaves room under it;
            // with two rows xloc is 175, the notes run from 270 to 326, and the height is 332.
            gbCLrx.Height = xloc + 157;
            // A CLOrderPanel named clOrderPanel1 in the group box, if one is present, is given the
            // same XML.
            if (gbCLrx.Controls["clOrderPanel1"] != null) ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).setCLOrderXML(xml);

            // One View audit entry covers all previous-record reads made above.
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(filtered_wrapper, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", null);

        }

        /// <summary>
        /// Returns true, meaning read by box number, when the XML is empty or when no field name of
        /// the table appears as an OD_ or OS_ tag, and returns false at the first name that does.
        /// Names are upper-cased and trimmed, spaces become underscores, and a leading non-letter
        /// is dropped, so "%Base Curve" is matched as OD_BASE_CURVE or OS_BASE_CURVE.
        /// </summary>
        public static bool displayRxByIndex(string xml, string[][] tempclrx)
        {
            if (String.IsNullOrEmpty(xml)) return true; //Always do first when entering a CL Page

            System.Collections.Generic.List<string> xmlTags = normeto.libs.CNIcomponent.getPatternFromXML(xml).ToList();
            foreach (string[] sa_sub_arr in tempclrx)
            {
                foreach (string s in sa_sub_arr)
                {
                    string tempstr = s.ToUpper().Trim().Replace(' ', '_');
                    // Only one leading character is removed, which strips a single prefix such as
                    // "%", "!" or "^".
                    if (!System.Text.RegularExpressions.Regex.IsMatch(tempstr.Substring(0,1), "^[a-zA-Z]+$")) tempstr = tempstr.Remove(0, 1);
                    if (xmlTags.Contains("OD_" + tempstr)|| xmlTags.Contains("OS_" + tempstr))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the shown tab's edits into editCLxml under CL plus currentCLtab, then refreshes
        /// the tabName tags. In product mode, when a cl_0 box exists, only the notes tag 0 inside
        /// the tab XML changes. Otherwise every value in the group box is collected, i1 and i2 are
        /// set to num1 and num2, and fields are mapped by getCLFieldXML.
        /// </summary>
        public static string saveEditCLRX(string editCLxml, int num1, int num2, GroupBox gbCLrx, TabControl tcCL, int currentCLtab, 
                                          int lastclindex1, int lastclindex2, bool useCLproduct, bool ignoreAbbCheckBox)
        {
            string strXML = normeto.libs.CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
            if (strXML == null) strXML = "";
            if (!ignoreAbbCheckBox & useCLproduct && normeto.libs.MedComp.findItem("cl_0", gbCLrx) != null)
            {
                string newCLxmlFieldValue = normeto.libs.CNIcomponent.updateXML(normeto.libs.CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab), "0", normeto.libs.MedComp.findItem("cl_0", gbCLrx).Text);
                editCLxml = normeto.libs.CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, newCLxmlFieldValue);
            }
            else
            {
                string[][] strArray = normeto.libs.MedComp.getMedCompVals(gbCLrx);
                strXML = normeto.libs.CNIcomponent.updateXML(normeto.libs.CNIcomponent.updateXML(strXML, "i1", num1 + ""), "i2", num2 + "");

                // In this branch the product flag is true only when no cl_0 box was found, and
                // getCLFieldXML then returns the XML with just i1 and i2 added.
                strXML = Callaren.Utilities3.getCLFieldXML(strXML, !ignoreAbbCheckBox & useCLproduct, lastclindex1, lastclindex2, false, strArray);
                // A tab holding nothing but indexes 0 and 0 is stored as empty, which also clears
                // its tab name in the loop below.
                if (strXML.Equals("<i1>0</i1><i2>0</i2>")) { strXML = ""; }
                if (gbCLrx.Controls["clOrderPanel1"] != null) strXML = ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(strXML);
                editCLxml = normeto.libs.CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, strXML);
            }
            // An empty result returns "" before any tab names are written.
            if (String.IsNullOrEmpty(editCLxml)) return "";

            // For each tab page i that has CL content, a page text other than "Contact Lens Rx
            // i+1" or blank is stored as tabName i, so a page titled "Trial" sets tabName0. A
            // default or blank title leaves any existing tabName untouched, and a tab with no
            // content has its tabName cleared.
            for (int i = 0; i < tcCL.TabPages.Count; i++)
            {
                string tabname = tcCL.TabPages[i].Text;
                if (!String.IsNullOrEmpty(normeto.libs.CNIcomponent.getStrFromXML(editCLxml, "CL" + i)))
                {
                    if (!tabname.Equals("Contact Lens Rx " + (i + 1)) && !tabname.Equals(""))
                    {
                        editCLxml = normeto.libs.CNIcomponent.updateXML(editCLxml, "tabName" + i, tabname);
                    }
                }
                else editCLxml = normeto.libs.CNIcomponent.updateXML(editCLxml, "tabName" + i, "");
            }
            return editCLxml;
        }

        /// <summary>
        /// Copies grid values into the XML. Each strArray row's first entry is matched against a
        /// box number and its second entry is the value. The k-th plain cell of the table, counting
        /// from 0 and skipping "^" cells, has its OD box at 2k+1 and its OS box at 2k+2, which is
        /// the same cl_ numbering displayCLStatic uses. With onlyFinal set, the method returns the
        /// extra info and notes built from the XML; otherwise it returns the updated XML.
        /// </summary>
        public static string getCLFieldXML(string xml, bool useCLproduct, int lastclindex1, int lastclindex2, bool onlyFinal, string[][] strArray)
        {
            try
            {
                // An empty or null value set, or product mode, returns the XML unchanged.
                if (strArray == null || strArray.Count() < 1)
                    return xml;
                if (useCLproduct)
                    return xml;				
                // An index of -1 means the table indexes are read from the i1 and i2 tags in the
                // XML.
                if (lastclindex1 == -1 || lastclindex2 == -1)
                {
                    lastclindex1 = normeto.libs.CNIcomponent.getIntFromXML(xml, "i1");
                    lastclindex2 = normeto.libs.CNIcomponent.getIntFromXML(xml, "i2");
                }
                int xmlcount = -1;
                int clrxcount = lastclindex2;
                // A second index above 2 is lowered by one before indexing clrx, so stored 3 reads
                // table 2 and 4 reads table 3, while 0 to 2 are used as they are.
                if (clrxcount > 2) clrxcount--;
                string tempstr = "";
                for (int x = 0; x < normeto.libs.MedComp.clrx[lastclindex1][clrxcount].Length; x++)
                {
                    for (int y = 0; y < normeto.libs.MedComp.clrx[lastclindex1][clrxcount][x].Length; y++)
                        if (!normeto.libs.MedComp.clrx[lastclindex1][clrxcount][x][y].StartsWith("^"))
                        {
                            xmlcount++;
                            string od = normeto.libs.MedComp.clrx[lastclindex1][clrxcount][x][y];
                            // Width prefixes are dropped from the name; a "$A/B" spec then gives A
                            // for the OD tag and B for the OS tag, upper-cased but not trimmed or
                            // underscored.
                            if (od.StartsWith("%") || od.StartsWith("!") || od.StartsWith("#") || od.StartsWith("&"))
                                od = od.Substring(1);
                            string oea = od.ToUpper().Trim().Replace(' ', '_');
                            string ocl = od.ToUpper().Trim().Replace(' ', '_');
                            if (od.StartsWith("$"))
                            {
                                string[] temparr = od.Substring(1).Split('/');
                                oea = temparr[0].ToUpper();
                                ocl = temparr[1].ToUpper();
                            }
                            if (onlyFinal)
                            {
                                if (strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 1) + "") != null)
                                    tempstr = normeto.libs.CNIcomponent.updateXML(tempstr, "OD_" + oea, strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 1) + "")[1]);
                                if (strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 2) + "") != null)
                                    tempstr = normeto.libs.CNIcomponent.updateXML(tempstr, "OS_" + ocl, strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 2) + "")[1]);
                                if (tempstr.Contains("<" + (xmlcount * 2 + 1) + ">"))
                                {
                                    if (strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 1) + "") != null)
                                        tempstr = normeto.libs.CNIcomponent.updateXML(tempstr, (xmlcount * 2 + 1) + "", strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 1) + "")[1]);
                                    if (strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 2) + "") != null)
                                        tempstr = normeto.libs.CNIcomponent.updateXML(tempstr, (xmlcount * 2 + 2) + "", strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 2) + "")[1]);
                                }
                            }
                            else
                            {
                                if (strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 1) + "") != null)
                                    xml = normeto.libs.CNIcomponent.updateXML(xml, "OD_" + oea, strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 1) + "")[1]);
                                if (strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 2) + "") != null)
                                    xml = normeto.libs.CNIcomponent.updateXML(xml, "OS_" + ocl, strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 2) + "")[1]);
                                // Numeric tags are rewritten only when the XML already holds the
                                // OD tag, so records stored by index stay in step with their named
                                // tags.
                                if (xml.Contains("<" + (xmlcount * 2 + 1) + ">"))
                                {
                                    if (strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 1) + "") != null)
                                        xml = normeto.libs.CNIcomponent.updateXML(xml, (xmlcount * 2 + 1) + "", strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 1) + "")[1]);
                                    if (strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 2) + "") != null)
                                        xml = normeto.libs.CNIcomponent.updateXML(xml, (xmlcount * 2 + 2) + "", strArray.FirstOrDefault(s => s[0] == (xmlcount * 2 + 2) + "")[1]);
                                }
                            }
                        }
                }
                // The notes box cl_0 has number 0, so its value goes to tag 0.
                if (strArray.Any(s => s[0] == "0"))
                    xml = normeto.libs.CNIcomponent.updateXML(xml, "0", strArray.FirstOrDefault(s => s[0] == "0")[1]);
                if (onlyFinal)
                {
                    tempstr = normeto.libs.MedComp.getExtraInfo(xml);
                    tempstr += normeto.libs.CNIcomponent.makexml(normeto.libs.CNIcomponent.getStrFromXML(xml, "0"), "0");
                }
                if (lastclindex1 == -1 || lastclindex2 == -1)
                {
                    lastclindex1 = normeto.libs.CNIcomponent.getIntFromXML(xml, "i1");
                    lastclindex2 = normeto.libs.CNIcomponent.getIntFromXML(xml, "i2");
                }
                if (onlyFinal) return tempstr;
            }
            catch (Exception ex) { normeto.opti.utilities.Logger.WriteError(ex); }
            return xml;
        }

        /// <summary>
        /// Builds one eye's column of lens data: numbered tags for the index layout and named tags
        /// for the refraction tab. Any eye other than "OS" is treated as column 0.
        /// </summary>
        public static string makeClXml(normeto.libs.Contact contact, string eye)
        {
            /*
             * This creates one column of text-information that describes the contact lens
             */

            //define the column index, 1st column is the first column of data.
            int col_index = (eye.Equals("OS") ? 1 : 0);

            //create a StringBuilder to build the xml
            StringBuilder sb = new StringBuilder();

            //follow the format as specified by the function.
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.manufacturer, "" + (1 + col_index)));
            // The numbers step by 2 so OD and OS interleave: OD manufacturer 1, OS manufacturer 2,
            // up to OS sphere 12, matching the 2k+1 and 2k+2 box numbers.
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.series, "" + (3 + col_index)));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.material, "" + (5 + col_index)));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.baseCurve, "" + (7 + col_index)));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.diameter, "" + (9 + col_index)));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.sphere, "" + (11 + col_index)));

            //A lot of data is repeated, but as long as the xml format returned is proper, without error, the below code is written to 
            //populate the CL Refraction tab.
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.manufacturer, eye + "_MANUFACTURER"));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.series, eye + "_SERIES"));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.material, eye + "_MATERIAL"));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.baseCurve, eye + "_BASE_CURVE"));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.diameter, eye + "_DIAMETER"));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.sphere, eye + "_SPHERE"));
            sb.Append(normeto.libs.CNIcomponent.makexml(contact.UpcNum, eye + "_UPC"));
            // The item type is stored as its integer enum value.
            sb.Append(normeto.libs.CNIcomponent.makexml((int)contact.itemType, eye + "_TYPE"));

            //finally, return the xml as a string.
            return sb.ToString();
        }

        //the below methods handle data validation for certain CL Rx columns
        //mainly things like sphere and cylinder require a certain pattern (format) to avoid human error
        private static void ctb_Leave_Sphere(object sender, EventArgs e)
        {
            // Every Leave handler skips reformatting when DONT_AUTO_CHECK_CLXML_TEXTBOXES is set;
            // otherwise the text is replaced by getFieldTypeData for the column's type, with the
            // AUTO_TOPMOST_BELOW_ZERO setting passed along.
            if (normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.DONT_AUTO_CHECK_CLXML_TEXTBOXES)) return;
            // The sender is cast only to Control, so any control can use these handlers.
            Control ctb = (Control)sender;
            ctb.Text = normeto.libs.MedComp.getFieldTypeData(normeto.libs.MedComp.textFieldType.Sphere, ctb.Text, normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.AUTO_TOPMOST_BELOW_ZERO));
        }
        private static void ctb_Leave_Cylinder(object sender, EventArgs e)
        {
            if (normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.DONT_AUTO_CHECK_CLXML_TEXTBOXES)) return;
            Control ctb = (Control)sender;
            ctb.Text = normeto.libs.MedComp.getFieldTypeData(normeto.libs.MedComp.textFieldType.Cylinder, ctb.Text, normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.AUTO_TOPMOST_BELOW_ZERO));
        }
        private static void ctb_Leave_Axis(object sender, EventArgs e)
        {
            if (normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.DONT_AUTO_CHECK_CLXML_TEXTBOXES)) return;
            Control ctb = (Control)sender;
            ctb.Text = normeto.libs.MedComp.getFieldTypeData(normeto.libs.MedComp.textFieldType.Axis, ctb.Text, normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.AUTO_TOPMOST_BELOW_ZERO));
        }
        private static void ctb_Leave_Add(object sender, EventArgs e)
        {
            if (normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.DONT_AUTO_CHECK_CLXML_TEXTBOXES)) return;
            Control ctb = (Control)sender;
            int i;
            // Add is reformatted only when the text without dots parses as an integer: "2.50" and
            // "+2.50" are reformatted, while empty or non-numeric text is left as typed.
            if (Int32.TryParse(ctb.Text.Replace(".", ""), out i))
                ctb.Text = normeto.libs.MedComp.getFieldTypeData(normeto.libs.MedComp.textFieldType.Add, ctb.Text, normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.AUTO_TOPMOST_BELOW_ZERO));
        }
        private static void ctb_Leave_Decimal(object sender, EventArgs e)
        {
            if (normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.DONT_AUTO_CHECK_CLXML_TEXTBOXES)) return;
            Control ctb = (Control)sender;
            ctb.Text = normeto.libs.MedComp.getFieldTypeData(normeto.libs.MedComp.textFieldType.Decimal, ctb.Text, normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.AUTO_TOPMOST_BELOW_ZERO));
        }

        /// <summary>
        /// Places the "Notes:" label at (8, y) and the cl_0 box at (62, y), reusing a cl_0 list box
        /// from the sorted list or making a new one 880 by 56. The text is always replaced, even in
        /// a reused box. The box is returned so the caller can add history, a TextChanged handler
        /// and suggestions.
        /// </summary>
        public static normeto.libs.NORMETOListTextBox displayCLNotes(Control c, int y, String text, bool readonly1, System.Collections.Generic.List<Control> origGbclrxSubCtrlListNameSorted)
        {
            Label labelNotes = new Label();
            labelNotes.Location = new Point(8, y);
            labelNotes.Name = "clNoteslb";
            labelNotes.Text = "Notes:";
            labelNotes.AutoSize = true;
            // Fixed tab indexes, 389 for the label and 200 for the box, are used instead of values
            // from the grid's running count.
            labelNotes.TabIndex = 389;
            c.Controls.Add(labelNotes);
            string clName = "cl_0";
            Control cc = new Control();
            cc.Name = clName;
            Control find = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<Control>(cc, origGbclrxSubCtrlListNameSorted, normeto.libs.NORMETOControl.CompareName());
            normeto.libs.NORMETOListTextBox cnictb = null;
            if (find != null && find is normeto.libs.NORMETOListTextBox) cnictb = (normeto.libs.NORMETOListTextBox)find;
            if (cnictb == null)
                cnictb = new normeto.libs.NORMETOListTextBox(false, 880, 56, c, new object[][] { }, BorderStyle.Fixed3D);
            cnictb.Name = clName;
            cnictb.Location = new Point(62, y);
            cnictb.Multiline = true;
            cnictb.ScrollBars = ScrollBars.Vertical;
            cnictb.Text = text;
            cnictb.ReadOnly = readonly1;
            cnictb.TabIndex = 200;
            c.Controls.Add(cnictb);
            return cnictb;
        }


        /// <summary>
        /// Returns 53 values in a fixed order that the consumer reads by position; its first 17
        /// entries follow the order of the first 17 headers in getPatValsCols. Null alerts and type
        /// become empty strings. The audit wrapper is built only when the audit log is enabled and
        /// is left for the caller to record.
        /// </summary>
        public static String[] getPatApptVals(normeto.libs.Patient pat, normeto.libs.Schedule s, String ins_comp1, String ins_comp2, String ins_comp3, String adoctor, String pdoctor, String type, normeto.libs.Billing[] bills, out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            String notelist = s.alerts;
            if (notelist == null) notelist = String.Empty;
            if (type == null) type = String.Empty;

            if (normeto.libs.AuditLog_Status.auditLogIsEnabled())
            {
                normeto.libs.AuditLog_RecordAction alra = new normeto.libs.AuditLog_RecordAction(0, acctids: new System.Collections.Generic.List<int>() { pat.acctid }, add2: false, dataType: normeto.libs.NORMETOAdmin.DataType.Patient, dataActionType: normeto.libs.NORMETOAdmin.DataActionType.SelectingAndOpening);
                alra.dataTypeList = new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.DataType>() { normeto.libs.NORMETOAdmin.DataType.Patient, normeto.libs.NORMETOAdmin.DataType.Appointments};
                alra.subDataTypeList = new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType>() { normeto.libs.NORMETOAdmin.SubDataType.PatDemo, normeto.libs.NORMETOAdmin.SubDataType.Details};
                alra.description = "Patient Demographics and Appointment details";
                alAddWrap = new normeto.libs.AuditLog_RecordAction.AddWrapper(alra);
            }
            return new String[]{pat.patient_title, pat.patient_first_name, pat.patient_middle_name, pat.patient_last_name,
					pat.patient_suffix, pat.patient_address1, pat.patient_address2, pat.patient_city, pat.patient_state, 
					pat.patient_zip, pat.patient_sex+"", pat.patient_home_phone, pat.patient_work_phone, pat.patient_nickname, pat.ssn, 
					normeto.libs.NORMETOAdmin.displayDate(pat.birthday), normeto.libs.NORMETOAdmin.displayMoney(pat.balance), pat.getValue("AA"), pat.getValue("BB"),
                    pat.getValue("q"), pat.getValue("GG"), pat.getValue("JJ"),
					pdoctor, normeto.libs.NORMETOAdmin.getAge(pat.birthday)+"", pat.getValue("N"), pat.getValue("CC"), ins_comp1, pat.getValue("ab"), 
					pat.getValue("ac"), pat.getValue("ad"), pat.getValue("af"), ins_comp2, pat.getValue("bb"), pat.getValue("bc"), pat.getValue("bd"), 
					pat.getValue("bf"), ins_comp3, pat.getValue("cb"), pat.getValue("cc"), pat.getValue("cd"), pat.getValue("cf"), 
					normeto.libs.NORMETOAdmin.displayTime(s.time), normeto.libs.NORMETOAdmin.displayDate(s.date), s.duration+"", type, normeto.libs.Schedule.getCPTCodesStr(s, bills),
					s.notes, notelist, adoctor, s.getSchedStatusStr(), pat.acctid+"", s.getSignedInTime(), s.getSignedOutTime()};
        }

        /// <summary>
        /// Builds the address text with Patient.getInfo and records a Printing audit entry only for
        /// account ids above zero, then prints with the default font in portrait.
        /// </summary>
        public static void printLabel(int acctid, string name, string address1, string address2, string city, string state, string zip, string printer, bool preview)
        {
            /*** FOR PRINTING OF PATIENT ADDRESS ONLY ***/
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
            string patinfo = normeto.libs.Patient.getInfo(acctid, name, address1, address2, city, state, zip, out alAddWrap);
            if (acctid > 0) normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrap, normeto.libs.NORMETOAdmin.DataActionType.Printing, "Printing", "to label");
            printLabel(patinfo, printer, preview, null, false);
        }

        /// <summary>
        /// The text, font and orientation are stored before the job is built because the PrintPage
        /// handler reads them from the static fields. A null or empty printer name only shows a
        /// message.
        /// </summary>
        public static void printLabel(string text, string printer, bool preview, Font f, bool _landscape)
        {
            label_landscape = _landscape;
            label_Text = text;
            label_Font = f;
            try
            {
                if (printer == null || printer.Equals(""))
                {
                    System.Windows.Forms.MessageBox.Show("This station is not configured for label printing.", "Label Printer Missing");
                }
                else
                {
                    PrinterSettings ps = new PrinterSettings();
                    ps.PrinterName = printer;
                    PrintDocument printDocument = new PrintDocument();
                    printDocument.PrinterSettings = ps;
                    printDocument.DefaultPageSettings = ps.DefaultPageSettings;
                    Callaren.CNIPrinter.FixFPU();

                    printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printLabel);
                    if (preview)
                    {
                        System.Windows.Forms.PrintPreviewDialog printPreview = new PrintPreviewDialog();
                        printPreview.Document = printDocument;
                        printPreview.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                        printPreview.AutoScale = true;
                        //Need explicit window margins to match pixel-size of Avery 5160 label sheet twice, or it will resize window in reaction to labels
                        printPreview.Size = new System.Drawing.Size(800, 600);
                        printPreview.TopMost = true;
                        printPreview.BringToFront();
                        // The preview is modal and topmost.
                        printPreview.ShowDialog();
                    }
                    else
                    {
                        printDocument.Print();
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox(); //must catch for printing in background
            }
            catch (Exception e)
            {
                // Any other failure is shown with the full exception text.
                System.Windows.Forms.MessageBox.Show("error..." + e);
            }
        }

        /// <summary>
        /// When no font was passed, Arial 10 is used for this job. The text is drawn at (5, 10),
        /// and landscape mode turns it vertical through DirectionVertical.
        /// </summary>
        private static void printLabel(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (label_Font == null)
            {
                label_Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point, 0);
            }
            StringFormat sf = new StringFormat();
            if (label_landscape)
            {
                sf.FormatFlags = StringFormatFlags.DirectionVertical;
            }
            e.Graphics.DrawString(label_Text, label_Font, System.Drawing.Brushes.Black, 5, 10, sf);
        }
        //prints address labels for the given patients
        public static void printLabel(normeto.libs.NORMETOAdmin admin, normeto.libs.Patient[] _p, bool _printBillAddr)
        {
            try
            {
                PrinterSettings printersettings = admin.getPrinterSettings();
                if (printersettings != null)
                {
                    if (_p.Length == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("There are no Patients to Print", "No Labels to Print");
                    }
                    else
                    {
                        normeto.libs.Company c = admin.getComp();
                        marginleft = c.labelMarginLeft;
                        margintop = c.labelMarginTop;
                        p = _p;
                        printBillAddr = _printBillAddr;
                        PrintDocument printDocument = new PrintDocument();
                        printDocument.DocumentName = "GarteLix";
                        //copy and set printer settings
                        PageSettings pagesettings = new PageSettings(printDocument.PrinterSettings);
                        pagesettings.Margins = new System.Drawing.Printing.Margins(25, 0, 100, 0);

                        printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printLabels);
                        currentpage = 0;
                        System.Windows.Forms.PrintPreviewDialog printPreview = new PrintPreviewDialog();
                        printPreview.Document = printDocument;
                        // Need explicit window margins to match pixel-size of Avery 5160 label sheet twice, or it will resize window in reaction to labels
                        printPreview.Size = new System.Drawing.Size(800, 600);
                        printDocument.PrinterSettings = printersettings;
                        Callaren.CNIPrinter.FixFPU();
                        if (admin.getPrintPreview())
                        {
                            printPreview.ShowDialog();
                        }
                        else
                        {
                            printDocument.Print();
                        }
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox(); //must catch for printing in background
            }
        }
        /// <summary>
        /// Index of the next patient to draw; it keeps its value between PrintPage calls of one job
        /// and is set back to 0 after the last page.
        /// </summary>
        static int currentpage = 0;

        /// <summary>
        /// Draws labels in three columns 280 apart, starting at left + 10, in rows 100 apart,
        /// starting at top + 40. With a top margin of 0 the rows land at 40, 140, …, and a page
        /// ends once the next row would start past 1000, which is after 30 labels. Each page
        /// records one Printing audit entry for its accounts that have ids above zero.
        /// </summary>
        public static void printLabels(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            int left = marginleft;
            int top = margintop;

            int length = p.Length;
            //reset the number of currentpage since starting a new page
            if (currentpage >= length)
            {
                currentpage = 0;
            }
            else
            {
                System.Collections.Generic.List<int> acctids2 = null;
                System.Drawing.Graphics g = e.Graphics;
                Font f = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, 0);
                Brush b = System.Drawing.Brushes.Black;

                int patloc_y = 40 + top;
                int page;
                for (page = currentpage; page < length; page++)
                {
                    string labeltext = "";
                    normeto.libs.AuditLog_RecordAction.AddWrapper alw = null;
                    if (p[page] != null)
                    {
                        if (!printBillAddr)
                            labeltext = normeto.libs.Patient.getInfo(p[page].acctid, p[page].patient_first_name + " " + p[page].patient_last_name,
                                          p[page].patient_address1, p[page].patient_address2, p[page].patient_city, p[page].patient_state, p[page].patient_zip, out alw);
                        else labeltext = p[page].getBillingInfo(out alw);
                        // A null patient leaves a blank slot, and only ids above zero are added to
                        // the audit list, which stays null when none are found.
                        if (p[page].acctid > 0) normeto.opti.utilities.ValneVo.Add<int>(ref acctids2, p[page].acctid);
                    }
                    // Columns follow the absolute index modulo 3. The row only advances at index 2
                    // mod 3, so a page always breaks after a multiple of three labels and the next
                    // page starts in column 0.
                    drawLabel(g, patloc_y, 10 + left + page % 3 * 280, labeltext, f, b);
                    if (page % 3 == 2)
                    {
                        //below: patloc_y = top of next row.
                        patloc_y += 100;
                    }
                    // Checked after every label, but patloc_y only changes at the end of a row, so
                    // pages break at row boundaries; no new page is asked for once the last
                    // patient is drawn.
                    if (patloc_y > 1000 && page + 1 < length)
                    {
                        e.HasMorePages = true;
                        currentpage = page + 1;
                        if (normeto.libs.AuditLog_Status.auditLogIsEnabled())
                        {
                            normeto.libs.AuditLog_RecordAction recAct = new normeto.libs.AuditLog_RecordAction(0, acctids: acctids2, add2: false, dataType: normeto.libs.NORMETOAdmin.DataType.Patient, dataActionType: normeto.libs.NORMETOAdmin.DataActionType.Printing);
                            recAct.subDataTypeList = new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType>() { normeto.libs.NORMETOAdmin.SubDataType.PatDemo };
                            recAct.description = "Printing Patient Demographics to label";
                            normeto.libs.AuditLog_RecordAction.add(recAct);
                        }
                        return;
                    }
                }

                currentpage = 0;
                if (normeto.libs.AuditLog_Status.auditLogIsEnabled())
                {
                    normeto.libs.AuditLog_RecordAction recAct = new normeto.libs.AuditLog_RecordAction(0, acctids: acctids2, add2: false, dataType: normeto.libs.NORMETOAdmin.DataType.Patient, dataActionType: normeto.libs.NORMETOAdmin.DataActionType.Printing);
                    recAct.subDataTypeList = new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType>() { normeto.libs.NORMETOAdmin.SubDataType.PatDemo };
                    recAct.description = "Printing Patient Demographics to label";
                    normeto.libs.AuditLog_RecordAction.add(recAct);
                }
            }
        }

        /* Prints patient labels with the given preview choice and printer settings */
        public static void printLabel(normeto.libs.NORMETOAdmin admin, normeto.libs.Patient[] _p, bool preview, PrinterSettings printersettings, bool _printBillAddr)
        {
            try
            {
                if (printersettings != null)
                {
                    if (_p.Length == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("There are no Patients to Print", "No Labels to Print");
                    }
                    else
                    {
                        normeto.libs.Company c = admin.getComp();
                        marginleft = c.labelMarginLeft;
                        margintop = c.labelMarginTop;
                        p = _p;
                        printBillAddr = _printBillAddr;
                        PrintDocument printDocument = new PrintDocument();
                        printDocument.DocumentName = "GarteLix";
                        //copy and set printer settings
                        PageSettings pagesettings = new PageSettings(printDocument.PrinterSettings);
                        pagesettings.Margins = new System.Drawing.Printing.Margins(25, 0, 100, 0);

                        printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printLabels);
                        currentpage = 0;
                        System.Windows.Forms.PrintPreviewDialog printPreview = new PrintPreviewDialog();
                        printPreview.Document = printDocument;
                        printPreview.Size = new System.Drawing.Size(800, 600);
                        printDocument.PrinterSettings = printersettings;
                        if (preview)
                        {
                            printPreview.ShowDialog();
                        }
                        else
                        {
                            printDocument.Print();
                        }
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox(); //must catch for printing in background
            }
        }

        /// <summary>
        /// Measures the text wrapped to 220 wide; if it is taller than 78, Arial 8 bold replaces
        /// the given font, and the text is drawn within the 220 by 78 box.
        /// </summary>
        private static void drawLabel(Graphics g, int loc_y, int loc_x, string text, Font f, Brush b)
        {
            if (g.MeasureString(text, f, 220).Height > 78)
                f = new Font("Arial", 8, FontStyle.Bold, GraphicsUnit.Point, 0);
            g.DrawString(text, f, b,
              new RectangleF(loc_x, loc_y, 220, 78));
        }

        /// <summary>
        /// num chooses a quarter of the page: 1 moves right by 550, 2 down by 410, 3 both, and any
        /// other value leaves the top left. text1 fills a 330 by 400 box at the quarter's corner,
        /// and text2 a 220 by 400 box 330 to the right and 190 lower. The font is the generic serif
        /// family despite the variable's name.
        /// </summary>
        public static void printPostCard(string text1, String text2, System.Drawing.Graphics g, int num)
        {
            Font arialFont = new Font(FontFamily.GenericSerif, 10);
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.FitBlackBox;
            int xloc = 0;
            int yloc = 0;
            if (num == 1)
            {
                xloc = 550;
            }
            else if (num == 2)
            {
                yloc = 410;
            }
            else if (num == 3)
            {
                xloc = 550;
                yloc = 410;
            }

            g.DrawString(text1, arialFont, System.Drawing.Brushes.Black,
             new RectangleF(new PointF(10 + xloc, 10 + yloc), new SizeF(330, 400)), sf);
            g.DrawString(text2, arialFont, System.Drawing.Brushes.Black,
             new RectangleF(new PointF(10 + xloc + 330, 200 + yloc), new SizeF(220, 400)), sf);
        }

        /// <summary>
        /// Returns 34 column headers; position 24 is set after 29, but the array index, not the
        /// order of the statements, decides where GuarantorSex appears.
        /// </summary>
        public static String[] getPatValsCols()
        {
            String[] pvals = new String[34];
            pvals[0] = "Title";
            pvals[1] = "First";
            pvals[2] = "Middle";
            pvals[3] = "Last";
            pvals[4] = "Suffix";
            pvals[5] = "Address1";
            pvals[6] = "Address2";
            pvals[7] = "City";
            pvals[8] = "State";
            pvals[9] = "Zipcode";
            pvals[10] = "Gender";
            pvals[11] = "HomePh";
            pvals[12] = "WorkPh";
            pvals[13] = "Nickname";
            pvals[14] = "SSN";
            pvals[15] = "Birthday";
            pvals[16] = "Balance";
            pvals[17] = "Email";
            pvals[18] = "Newsletter";
            pvals[19] = "Employer";
            pvals[20] = "Misc";
            pvals[21] = "Misc2";
            pvals[22] = "PrimaryDoctor";
            pvals[23] = "GuarantorName";
            pvals[25] = "GuarantorAddress1";
            pvals[26] = "GuarantorAddress2";
            pvals[27] = "GuarantorCity";
            pvals[28] = "GuarantorState";
            pvals[29] = "GuarantorZipcode";
            pvals[24] = "GuarantorSex";
            pvals[30] = "GuarantorHomePh";
            pvals[31] = "GuarantorWorkPh";
            pvals[32] = "GuarantorSSN";
            pvals[33] = "GuarantorBirthday";
            return pvals;
        }

        /// <summary>
        /// Returns 26 headers, or 25 without CellPhone, in the same positions that getPatValsSD
        /// fills.
        /// </summary>
        public static String[] getPatValsColsSD(bool ignoreCellphone = false)
        {
            string[] pvals;
            if (ignoreCellphone) pvals = new string[25]; else pvals = new string[26];
            pvals[0] = "Title";
            pvals[1] = "First";
            pvals[2] = "Middle";
            pvals[3] = "Last";
            pvals[4] = "Suffix";
            pvals[5] = "Address1";
            pvals[6] = "Address2";
            pvals[7] = "City";
            pvals[8] = "State";
            pvals[9] = "Zipcode";
            pvals[10] = "Balance";
            pvals[11] = "PrimaryDoctor";
            pvals[12] = "GuarantorName";
            pvals[13] = "GuarantorAddress1";
            pvals[14] = "GuarantorAddress2";
            pvals[15] = "GuarantorCity";
            pvals[16] = "GuarantorState";
            pvals[17] = "GuarantorZipcode";
            pvals[18] = "GuarantorHomePh";
            pvals[19] = "GuarantorWorkPh";
            pvals[20] = "AccountID";
            pvals[21] = "Location";
            pvals[22] = "Email";
            pvals[23] = "GuarantorSex";
            pvals[24] = "GuarantorBirthday";
            if (!ignoreCellphone) pvals[25] = "CellPhone";
            return pvals;
        }

        /// <summary>
        /// Draws the optional page header through CNIPrinter.printHeader, then the body in serif 12
        /// wrapped into a 600 by 800 box at (80, 200).
        /// </summary>
        public static void printLetter(normeto.libs.Company c, byte[] logo, normeto.libs.Invoice_View iv, string text1, System.Drawing.Graphics g, bool header)
        {
            Font arialFont = new Font(FontFamily.GenericSerif, 12);
            StringFormat sf = new StringFormat();
            // Smart fit the string into the amount of space given.
            sf.FormatFlags = StringFormatFlags.FitBlackBox;
            if (header)
            {
                Callaren.CNIPrinter.printHeader(g, iv, logo);
            }
            g.DrawString(text1, arialFont, System.Drawing.Brushes.Black,
             new RectangleF(new PointF(80, 200), new SizeF(600, 800)), sf);
        }




        /// <summary>
        /// Fills 26 values, or 25 without the cell phone, by position to match getPatValsColsSD.
        /// The audit wrapper is set only when the audit log is enabled and is otherwise null.
        /// </summary>
        public static String[] getPatValsSD(normeto.libs.Patient pat, String pdoctor, bool mutliloc, int locid, normeto.libs.NORMETOLocation[] locs, out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap, bool ignoreCellphone = false, long? tot_pat = null)
        {
            if (normeto.libs.AuditLog_Status.auditLogIsEnabled()){
                normeto.libs.AuditLog_RecordAction alra = new normeto.libs.AuditLog_RecordAction(pat.acctid, null,add2: false, dataType: normeto.libs.NORMETOAdmin.DataType.Patient, dataActionType: normeto.libs.NORMETOAdmin.DataActionType.SelectingAndOpening);
                alra.subDataTypeList = new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType>() { normeto.libs.NORMETOAdmin.SubDataType.PatDemo };
                alra.description = "Patient Demographics";
                alAddWrap = new normeto.libs.AuditLog_RecordAction.AddWrapper(alra);
            }else alAddWrap = null;
            int cnt = 26;
            if (ignoreCellphone) cnt = 25;
            string[] pvals = new string[cnt];
            pvals[0] = pat.patient_title;
            pvals[1] = pat.patient_first_name;
            pvals[2] = pat.patient_middle_name;
            pvals[3] = pat.patient_last_name;
            pvals[4] = pat.patient_suffix;
            pvals[5] = pat.patient_address1;
            pvals[6] = pat.patient_address2;
            pvals[7] = pat.patient_city;
            pvals[8] = pat.patient_state;
            pvals[9] = pat.patient_zip;
            pvals[10] = normeto.libs.NORMETOAdmin.displayMoney((tot_pat==null) ? pat.balance : (long)tot_pat); //attempting to save data request for patients that is showing for every row in SmartDashboard
            pvals[11] = pdoctor;
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap2 = null;
            pvals[12] = pat.getGuarantorName(out alAddWrap2);
            pvals[13] = pat.getGuarantorAddress1();
            pvals[14] = pat.getGuarantorAddress2();
            pvals[15] = pat.getGuarantorCity();
            pvals[16] = pat.getGuarantorState();
            pvals[17] = pat.getGuarantorZip();
            pvals[18] = pat.getGuarantorHomePH();
            pvals[19] = pat.getGuarantorWorkPH();
            pvals[20] = pat.acctid+"";
            // The location name comes from getLocation, using the locid and locations passed in.
            pvals[21] = getLocation(locid, locs);
            pvals[22] = pat.getEmailAddress();
            pvals[23] = pat.getGuarantorSex();
            pvals[24] = pat.getGuarantorBirthday();
            if (!ignoreCellphone) pvals[25] = pat.getValue(normeto.libs.Patient.pfields.cellPhone);
            return pvals;
        }

        /// <summary>
        /// With a null list or fewer than two locations the result is always "Location 1".
        /// Otherwise the first location with a matching id and a non-empty name gives that name,
        /// and anything else falls back to "Location " plus the id, so an unnamed id 3 gives
        /// "Location 3".
        /// </summary>
        private static String getLocation(int locid, normeto.libs.NORMETOLocation[] locs)
        {
            if (locs == null || locs.Length < 2) return "Location 1";
            for (int i = 0; i < locs.Length; i++)
                if (locid == locs[i].locid)
                    if (!String.IsNullOrEmpty(locs[i].name)) return locs[i].name;
            return "Location " + locid;
        }
	}
}
