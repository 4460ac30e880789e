/*
 * Part of the record page that gates actions behind passwords, checks required fields, reads
 * values out of exam XML and copies data between records. getPermission2 checks the password typed
 * into an admin_pu dialog against the company's master and limited passwords, then runs the action
 * stored in currentPermissionType. getVal, getXMLVal and getXMLValM turn colon-separated field
 * specs into paths through an XmlNode, and getVal can join several fields into one formatted
 * string. The remaining methods report required-field status per tab, build contact lens series
 * lists from inventory, handle contact lens grid clicks, and copy values from an earlier exam or
 * spectacle record into the current form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using normeto.libs;
using normeto.opti.utilities;
using NORMETO_Interface;
using Callaren;
namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// Click handler for the OK control of an admin_pu password dialog; the sender's Parent is
        /// cast to that dialog to read textBox1 and to write errors into label1, so it only works
        /// when wired to a control placed directly on that dialog.
        /// </summary>
        private void getPermission2(object sender, EventArgs e)
        {
            String text = ((normeto.libs.admin_pu)(((System.Windows.Forms.Control)sender).Parent)).textBox1.Text;
            Company companyInfo = getComp();
            bool flag = false;
            // The master password grants every action with no further check; the limited password
            // is checked against the rights of the limited employee below; any other text shows an
            // error and leaves the dialog open.
            if (String.Equals(text, companyInfo.mpassword)) flag = true; else if (String.Equals(text, companyInfo.password))
            {
                // Builds the Employee whose rights decide what the limited password may do; these
                // rights come from companyInfo.limitedEmp, not from whoever is logged in.
                Employee employee = new Employee(2, companyInfo.limitedEmp, true);
                // Each clause lets the check pass when the current action is not one it governs.
                // Deleting records and changing a record's date or account id need
                // getDeleteMedRec; editing templates needs getEditMedRecsTemplates; editing a
                // record needs getEditMedRecords; deleting an addendum needs both the template
                // right and the record right.
                if ((!currentPermissionType.Equals(recPage.getpermission.deleteMedRecs) || employee.getDeleteMedRec()) && (!currentPermissionType.Equals(recPage.getpermission.editMedRecTemplates) && !currentPermissionType.Equals(recPage.getpermission.deleteAddednum) || employee.getEditMedRecsTemplates()) && ((!currentPermissionType.Equals(recPage.getpermission.changeMedRecInfoAcctid) && !currentPermissionType.Equals(recPage.getpermission.changeMedRecInfoDate) || employee.getDeleteMedRec()) && (!currentPermissionType.Equals(recPage.getpermission.editMedRec) && !currentPermissionType.Equals(recPage.getpermission.deleteAddednum) || employee.getEditMedRecords())))
                    flag = true;
                else
                {
                    ((normeto.libs.admin_pu)(((System.Windows.Forms.Control)sender).Parent)).label1.Text = "This password does not have access to this feature.";
                    return;
                }
            }
            else
            {
                ((normeto.libs.admin_pu)(((System.Windows.Forms.Control)sender).Parent)).label1.Text = "This password does not have access to this feature";
                return;
            }
            // The dialog is closed before the chosen action runs, so any dialog that action opens
            // is not stacked on the password prompt.
            if (!flag) return;
            ((Form)((normeto.libs.admin_pu)(((System.Windows.Forms.Control)sender).Parent))).Close();
            if (currentPermissionType.Equals(recPage.getpermission.deleteMedRecs))
            {
                deleteMedRec();
            }
            else if (currentPermissionType.Equals(recPage.getpermission.editMedRecTemplates))
            {
                switchToEditMode();
            }
            else if (currentPermissionType.Equals(recPage.getpermission.changeMedRecInfoDate))
            {
                changeMedRecDate();
            }
            else if (currentPermissionType.Equals(recPage.getpermission.changeMedRecInfoAcctid))
            {
                changeMedRecAcctid();
            }
            else if (currentPermissionType.Equals(recPage.getpermission.editMedRec))
            {
                editMedRecDay();
            }
            else
            {
                // Any permission type not handled above does nothing once the dialog has closed.
                if (!currentPermissionType.Equals(recPage.getpermission.deleteAddednum)) return;
                deleteAddendum();
            }
        }

        /// <summary>
        /// Collects the RecForProc entries in comboBox2, in list order; items of any other type,
        /// such as placeholder text, are skipped.
        /// </summary>
        private List<RecForProc> getRecForProcs()
        {
            var result = new List<RecForProc>();
            for (int i = 0; i < comboBox2.Items.Count; i++)
            {
                if (comboBox2.Items[i] is RecForProc)
                {
                    result.Add((RecForProc)comboBox2.Items[i]);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the first text box placed directly on the given tab page that has status 2
        /// (required) and is empty, or null when none is. Controls inside nested containers are not
        /// searched.
        /// </summary>
        private NORMETOTextBox getRequiredField(int page)
        {
            var controls = tabControl1.TabPages[page];
            for (int i = 0; i < controls.Controls.Count; i++)
            {
                var ctrl = controls.Controls[i];
                if (ctrl is NORMETOTextBox)
                {
                    NORMETOTextBox tb = (NORMETOTextBox)ctrl;
                    if (tb.status == 2 && String.Equals(tb.Text, ""))
                    {
                        return tb;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the manufacturer typed into contact lens field cl_&lt;textBoxNum&gt; in gbCLrx
        /// and returns its series list; when that box is missing, the default clseries is returned
        /// unchanged.
        /// </summary>
        private String[][] getSeriesFromManu(int textBoxNum)
        {
            // Builds the series list for a manufacturer name. Unless inventory lookup is on and
            // finds series, the shared clseries array is returned as is.
            NORMETOTextBox tb = (NORMETOTextBox)MedComp.findItem("cl_" + textBoxNum, gbCLrx);
            if (tb != null) return getSeriesFromManu(tb.Text);
            return clseries;
        }
        private String[][] getSeriesFromManu(String manu)
        {
            var list = new List<String>();
            String[][] seriesArray = clseries;
            // contacts is loaded once from admin and kept in the field, so later calls reuse the
            // same array; null manufacturer and series values are replaced with "" on those cached
            // objects.
            if (useInventoryForF9s)
            {
                if (contacts == null) contacts = admin.getAllContacts();
                for (int i = 0; i < contacts.Length; i++)
                {
                    if (contacts[i].manufacturer == null) contacts[i].manufacturer = "";
                    // The manufacturer match ignores case. Duplicate series names are kept.
                    if (contacts[i].manufacturer.ToLower().Equals(manu.ToLower()))
                    {
                        if (contacts[i].series == null) contacts[i].series = "";
                        else
                            if (!contacts[i].series.Equals("")) list.Add(contacts[i].series);
                    }
                }
                list.Sort();
            }
            // With no inventory series the default list is returned, so callers never get an empty
            // list from this path.
            if (list.Count <= 0) return seriesArray;
            // Inventory series come first, then "-" as a divider, then the entries of row 0 of
            // clseries. For example, series "B" and "A" give ["A", "B", "-", ...defaults]. Only
            // row 0 of clseries is copied, so the result always has exactly one row.
            list.Add("-");
            for (int i = 0; i < seriesArray[0].Length; i++)
            {
                list.Add(seriesArray[0][i]);
            }
            int tempLength = 1;
            String[][] temp = new String[tempLength][];
            temp[0] = list.ToArray();
            return temp;
        }

        /// <summary>
        /// Rates a tab page's required fields: 2 if any status-2 field is empty, else 1 if any
        /// status-1 field is empty, else 0.
        /// </summary>
        private int getTabStatus(int page)
        {
            // Until a tab has been loaded, its controls exist only in controlsToAdd; once it is in
            // prevTabLoaded, the live controls on the TabPage are checked instead, so values the
            // user typed are used.
            List<Control> controlsToCheck = ValneVo.getValueAtIndex(controlsToAdd, page);
            if (prevTabLoaded.Contains(page)) controlsToCheck = tabControl1.TabPages[page].Controls.Cast<Control>().ToList();
            int returnStatus = 0;
            // calcRFP is run before the check, so any field values it sets are in place when they
            // are read.
            calcRFP();
            if (controlsToCheck.NotNullOrEmpty())
            {
                for (int i = 0; i < controlsToCheck.Count; i++)
                {
                    var currentCTRL = controlsToCheck[i];
                    if (currentCTRL is NORMETOTextBox)
                    {
                        NORMETOTextBox tb = (NORMETOTextBox)currentCTRL;
                        // A status-2 gap returns at once; a status-1 gap only sets 1 and keeps
                        // scanning in case a later control is a status-2 gap. Check boxes count as
                        // empty when unchecked, numeric boxes when their Text is "".
                        if (tb.status == 2 && String.Equals(tb.Text, "")) return 2;
                        else if (tb.status == 1 && String.Equals(tb.Text, "")) returnStatus = 1;
                    }
                    else if (currentCTRL is NORMETOCheckBox)
                    {
                        NORMETOCheckBox cb = (NORMETOCheckBox)currentCTRL;
                        if (cb.status == 2 && !cb.Checked) return 2;
                        else if (cb.status == 1 && !cb.Checked) returnStatus = 1;
                    }
                    else if (currentCTRL is NORMETONumericUpDown)
                    {
                        NORMETONumericUpDown nud = (NORMETONumericUpDown)currentCTRL;
                        if (nud.status == 2 && String.Equals(nud.Text, "")) return 2;
                        else if (nud.status == 1 && String.Equals(nud.Text, "")) returnStatus = 1;
                    }
                }
            }
            return returnStatus;
        }

        /// <summary>
        /// Reads spectacle value num for a 1-based tab of tcSP; tab 2, for example, looks for
        /// section "SP1" in the stored XML and reads it with getSPVal(1, num).
        /// </summary>
        private String getTextSP(int tab, int num)
        {
            if (tab > tcSP.TabCount) return "";
            if (compsRX.Length == 0) return "";
            MedComp comp = null;
            for (int i = 0; i < compsRX.Length; i++)
            {
                // Takes the first record whose start date does not print the same as today and
                // whose XML holds the section, so a record started today is skipped and values
                // come from an earlier record.
                if (!compsRX[i].startDateTime.ToString().Equals(DateTime.Today.ToString()) && compsRX[i].xml.IndexOf("SP" + (tab - 1)) != -1)
                {
                    comp = compsRX[i];
                    break;
                }
            }
            if (comp == null) return "";
            return comp.getSPVal(tab - 1, num);
        }

        /// <summary>
        /// Encodes a flag as "1" for true and "" for false.
        /// </summary>
        private String getTrue(bool check)
        {
            if (check) return "1";
            return "";
        }

        /// <summary>
        /// Returns "" when nobody is logged in, so callers get a string rather than null.
        /// </summary>
        private String getUserguid()
        {
            Employee e = getEmpLoggedIn();
            if (e == null) return "";
            return e.userguid;
        }

        /// <summary>
        /// data holds field specs addressed by 1-based num. Each spec is colon-separated: values[1]
        /// picks the mode and the rest give the XML path and the attribute, or an empty last part
        /// for the element text. A num past the end returns null and an empty spec returns "".
        /// </summary>
        private String getVal(String[] data, int num, XmlNode de)
        {
            if (num > data.Length) { return null; }
            String s = data[num - 1];
            if (s == null || s.Equals("")) return "";

            // Specs with fewer than two parts have no mode and produce "".
            String[] values = s.Split(':');
            List<String> values2 = new List<string>();

            if (values.Length < 2) return "";
            #region Parsing String

            for (int j = 0; j < values.Length; j++)
            {
                // A part that does not start with a quote, or that opens and closes its own quote,
                // is kept as is, so a single quoted part keeps its quotes.
                if (!values[j].StartsWith("\"") || (values[j].StartsWith("\"") && values[j].EndsWith("\"") && !values[j].EndsWith("\\\"")))
                {
                    values2.Add(values[j]);
                }
                else
                {
                    // A part that opens a quote without closing it is joined with the parts after
                    // it, putting back the colons the split removed, until a part ends in a quote
                    // not preceded by a backslash. For example, x:"a:b":c splits into x, "a, b", c
                    // and ends up as x, a:b, c.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(values[j]);
                    while (j < values.Length)
                    {
                        j++;
                        sb.Append(":").Append(values[j]);
                        if (values[j].EndsWith("\"") && !values[j].EndsWith("\\\""))
                        {
                            break;
                        }
                    }
                    // Drops the opening and closing quote from the joined text.
                    values2.Add(sb.ToString().Substring(1, sb.Length - 2));
                }
            }
            values = values2.ToArray();
            #endregion



            // Combined modes "*", "@" and "%" take three more 1-based indexes into data, resolve
            // each spec with getXMLVal, and treat a null result as "". These inner specs are split
            // on every colon without the quote handling above.
            if (String.Equals(values[1], "*"))
            {
                //Special Field for Prescription Fields. Return a combined value of the prescription.
                int typeIndex = int.Parse(values[2]);
                int eyeIndex = int.Parse(values[3]);
                int cylIndex = int.Parse(values[4]);

                String type = getXMLVal(data[typeIndex - 1].Split(':'), de);
                if (type == null) { type = ""; }
                String eye = getXMLVal(data[eyeIndex - 1].Split(':'), de);
                if (eye == null) { eye = ""; }
                // Only a null result drops the "x" prefix; a found value of "180" gives "x180", so
                // type, eye and cyl join as type + eye + "x180".
                String cyl = getXMLVal(data[cylIndex - 1].Split(':'), de);
                if (cyl == null) { cyl = ""; }
                else { cyl = 'x' + cyl; }

                return type + eye + cyl;
            }
            else if (String.Equals(values[1], "@"))
            {
                // "@" mode gives sphr(eye)@ang, for example "-2.00(1)@90"; parentheses and "@" are
                // added only around parts that are not null.
                int sphrIndex = int.Parse(values[2]);
                int eyeIndex = int.Parse(values[3]);
                int angIndex = int.Parse(values[4]);

                String sphr = getXMLVal(data[sphrIndex - 1].Split(':'), de);
                if (sphr == null) { sphr = ""; }
                String eye = getXMLVal(data[eyeIndex - 1].Split(':'), de);
                if (eye == null) { eye = ""; }
                else { eye = '(' + eye + ')'; }
                String ang = getXMLVal(data[angIndex - 1].Split(':'), de);
                if (ang == null) { ang = ""; }
                else { ang = '@' + ang; }

                return sphr + eye + ang;
            }
            else if (String.Equals(values[1], "%"))
            {



                // "%" mode gives sphr/eye@ang; the slash is always written, even when both sides
                // are empty.
                int sphrIndex = int.Parse(values[2]);
                int eyeIndex = int.Parse(values[3]);
                int angIndex = int.Parse(values[4]);

                String sphr = getXMLVal(data[sphrIndex - 1].Split(':'), de);
                if (sphr == null) { sphr = ""; }
                String eye = getXMLVal(data[eyeIndex - 1].Split(':'), de);
                if (eye == null) { eye = ""; }
                String ang = getXMLVal(data[angIndex - 1].Split(':'), de);
                if (ang == null) { ang = ""; }
                else { ang = '@' + ang; }

                return sphr + '/' + eye + ang;
            }
            else if (String.Equals(values[1], "D"))
            {
                // "D" and "T" modes join three looked-up parts with "-" or ":" as they are,
                // without padding or checks, so missing parts leave empty gaps such as "2020--".
                int yearIndex = int.Parse(values[2]);
                int monthIndex = int.Parse(values[3]);
                int dayIndex = int.Parse(values[4]);

                String year = getXMLVal(data[yearIndex - 1].Split(':'), de);
                if (year == null) { year = ""; }
                String month = getXMLVal(data[monthIndex - 1].Split(':'), de);
                if (month == null) { month = ""; }
                String day = getXMLVal(data[dayIndex - 1].Split(':'), de);
                if (day == null) { day = ""; }

                return year + "-" + month + "-" + day;
            }
            else if (String.Equals(values[1], "T"))
            {
                int hourIndex = int.Parse(values[2]);
                int minIndex = int.Parse(values[3]);
                int secIndex = int.Parse(values[4]);

                String hour = getXMLVal(data[hourIndex - 1].Split(':'), de);
                if (hour == null) { hour = ""; }
                String min = getXMLVal(data[minIndex - 1].Split(':'), de);
                if (min == null) { min = ""; }
                String sec = getXMLVal(data[secIndex - 1].Split(':'), de);
                if (sec == null) { sec = ""; }

                return hour + ":" + min + ":" + sec;
            }
            else if (String.Equals(values[1], "M"))
            {
                // "M" mode resolves the path with getXMLValM, which supports the "*" and "^"
                // filter steps.
                return getXMLValM(values, de);
            }
            else if (String.Equals(values[1], "P"))
            {
                // "P" mode writes the looked-up image text to a temp .jpg named after num and
                // returns its path; any error returns "" so the field shows nothing.
                try
                {
                    String image = getXMLValM(values, de);
                    String path = NORMETOAdmin.rootDir + "/temp/" + "test" + num + ".jpg";
                    File.saveFile(path, image);
                    return path;
                }
                catch (Exception e)
                {
                }

                return "";
            }
            else if (values[1].StartsWith("R"))
            {

                try
                {
                    // "R<n>" mode rounds a decimal value to n places; the text after "R" must be
                    // an integer, otherwise the exception falls through to the plain lookup at the
                    // end.
                    int r = int.Parse(values[1].Substring(1));
                    String r2 = getXMLValM(values, de);
                    if (r2 != null && !r2.Equals("") && r2.Contains("."))
                    {
                        int space = r2.IndexOf('.');
                        // R0 cuts off at the dot, so "2.96" gives "2", while n > 0 uses
                        // Decimal.Round, whose default rounds halves to even: R1 gives "2.5" for
                        // "2.46" and "2.4" for "2.45". Values with no dot are returned unchanged.
                        if (r == 0)
                        {
                            return r2.Substring(0, space);
                        }
                        return Decimal.Round(decimal.Parse(r2), r).ToString();
                    }

                    return r2;
                }
                catch (Exception e)
                {
                }
            }

            // Any other mode, and an R mode that threw, is a plain path lookup.
            return getXMLVal(values, de);
        }

        /// <summary>
        /// Walks from de down the path steps at xmlpattern[2] to the next-to-last entry, then
        /// returns the attribute named by the last entry, or the first child's text when that entry
        /// is empty. Returns null when a step finds nothing and "" on any exception, including a
        /// missing attribute.
        /// </summary>
        private String getXMLVal(String[] xmlpattern, XmlNode de)
        {
            try
            {
                var getnode = de;
                // Empty steps are skipped, so a::b walks the same path as a:b.
                for (int j = 2; j < xmlpattern.Length - 1; j++)
                {
                    if (!String.Equals(xmlpattern[j], ""))
                    {
                        if (getnode != null)
                        {
                            int offset = 0;
                            try
                            {
                                String offsetVal = "";
                                // A step "name+k" picks the (k+1)th match, which becomes the XPath
                                // position [k+1]; for k = 0 no predicate is added because
                                // SelectSingleNode already returns the first match. The suffix is
                                // removed from the caller's array in place.
                                if (xmlpattern[j].Contains("+"))
                                {
                                    if (int.TryParse(xmlpattern[j].Substring(xmlpattern[j].IndexOf('+') + 1), out offset))
                                    {
                                        xmlpattern[j] = xmlpattern[j].Substring(0, xmlpattern[j].IndexOf('+'));
                                        if (offset != 0) offsetVal = "[" + (offset + 1) + "]";
                                    }

                                }

                                // Steps that contain a colon are matched with name() so prefixed
                                // element names resolve without a namespace manager.
                                if (xmlpattern[j].Contains(":"))
                                    getnode = getnode.SelectSingleNode("./*[name()='" + xmlpattern[j] + "']" + offsetVal);
                                else
                                {

                                    getnode = getnode.SelectSingleNode(xmlpattern[j] + offsetVal);
                                }
                            }
                            catch (Exception e)
                            {
                                // When the XPath call throws, the step is matched against child
                                // names directly, counting past offset matches; if no child
                                // matches, the walk ends with null.
                                bool anyKnockout = false;
                                int incrementer = 0;
                                for (int xn = 0; xn < getnode.ChildNodes.Count; xn++)
                                {
                                    if (String.Equals(getnode.ChildNodes[xn].Name, xmlpattern[j]))
                                    {
                                        if (incrementer < offset) incrementer++;
                                        else { getnode = getnode.ChildNodes[xn]; anyKnockout = true; }
                                    }
                                }
                                if (!anyKnockout) { getnode = null; break; }
                            }
                        }
                    }
                }
                if (getnode == null) return null;
                else
                {
                    String s;

                    // Attribute values are trimmed; element text that Utilities.isDouble accepts
                    // is passed through removeSpace, and other text is returned as is.
                    if (!String.Equals(xmlpattern[xmlpattern.Length - 1], ""))
                    {
                        s = getnode.Attributes.GetNamedItem(xmlpattern[xmlpattern.Length - 1]).Value.Trim();
                    }
                    else
                    {
                        if (getnode.FirstChild == null || getnode.FirstChild.Value == null) return null;
                        if (Utilities.isDouble(getnode.FirstChild.Value, true)) return removeSpace(getnode.FirstChild.Value.ToString());
                        s = getnode.FirstChild.Value.ToString();
                    }
                    return s;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and turned into "", which callers treat as an empty field, not
                // as "not found".
                Logger.WriteError(e);
                return "";
            }
        }
        /// <summary>
        /// Path walk for the "M", "P" and "R" modes; path steps start at index 3 and the last entry
        /// again names an attribute or, when empty, selects the element text. Unlike getXMLVal,
        /// results are not trimmed and there is no fallback when an XPath call throws.
        /// </summary>
        private String getXMLValM(String[] xmlpattern, XmlNode de)
        {
            try
            {
                var getnode = de;
                int offset = 0;
                // Once a step finds nothing, getnode stays null and the remaining steps are
                // skipped, so the method returns null.
                for (int j = 3; j < xmlpattern.Length - 1; j++)
                {
                    if (String.Equals(xmlpattern[j], "") || getnode == null)
                    {
                        continue;
                    }
                    String offsetVal = "";
                    if (xmlpattern[j].Contains("+"))
                    {
                        if (int.TryParse(xmlpattern[j].Substring(xmlpattern[j].IndexOf('+') + 1), out offset))
                        {
                            xmlpattern[j] = xmlpattern[j].Substring(0, xmlpattern[j].IndexOf('+'));
                            if (offset != 0) offsetVal = "[" + (offset + 1) + "]";
                        }
                    }
                    // A filter step begins with its separator: "*item*type=OD" picks the first
                    // item whose type attribute is "OD"; "^item^side=R" compares the inner text of
                    // child elements named side instead of attributes.
                    if (xmlpattern[j].StartsWith("*") || xmlpattern[j].StartsWith("^")) //This is to look for a specific xml tag 
                    {
                        char[] vs = { xmlpattern[j][0] };
                        // params1[0] is the element name and each later part is a name=value
                        // condition that must all hold.
                        var params1 = xmlpattern[j].Substring(1).Split(vs);
                        XmlNodeList xnl = null;
                        if (params1[0].Contains(":"))
                            xnl = getnode.SelectNodes("./*[name()='" + params1[0] + "']");
                        else
                            xnl = getnode.SelectNodes(params1[0]);
                        XmlNode myNode = null;
                        for (int c = 0; c < xnl.Count; c++)
                        {
                            bool found = true;
                            for (int n = 1; n < params1.Length; n++)
                            {
                                try
                                {
                                    char[] vs2 = { '=' };
                                    var rep = params1[n].Split(vs2);

                                    if (vs[0] == '*')
                                    {
                                        if (!rep[1].Equals(xnl[c].Attributes.GetNamedItem(rep[0]).Value))
                                        {
                                            found = false;
                                            break;
                                        }
                                    }
                                    else if (vs[0] == '^')
                                    {
                                        // In "^" mode every child with the given name must match,
                                        // and at least one such child must exist, or the node is
                                        // rejected.
                                        bool foundSet = false;
                                        foreach (XmlNode itemNode in xnl[c].ChildNodes)
                                        {
                                            if (itemNode.Name == rep[0])
                                            {
                                                foundSet = true;
                                                if (!rep[1].Equals(itemNode.InnerText))
                                                {
                                                    found = false;
                                                    break;
                                                }
                                            }
                                        }
                                        if (!foundSet)
                                            found = false;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A missing attribute or a condition with no "=" throws here;
                                    // it is logged and only rejects this candidate node.
                                    Logger.WriteError(e);
                                    found = false;
                                }
                            }
                            if (found)
                            {
                                myNode = xnl[c];
                                break;
                            }
                        }

                        // No match leaves getnode null, which ends the walk with a null result.
                        getnode = myNode;
                    }
                    else if (xmlpattern[j].Contains(":"))
                        getnode = getnode.SelectSingleNode("./*[name()='" + xmlpattern[j] + "']" + offsetVal);
                    else
                        getnode = getnode.SelectSingleNode(xmlpattern[j] + offsetVal);

                }
                if (getnode == null) return null;
                // As in getXMLVal, a missing attribute throws, is logged and returns "".
                if (!String.Equals(xmlpattern[xmlpattern.Length - 1], ""))
                    return getnode.Attributes.GetNamedItem(xmlpattern[xmlpattern.Length - 1]).Value;
                if (getnode.FirstChild == null) return null;
                return getnode.FirstChild.Value;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);

                return "";
            }
        }

        /// <summary>
        /// Cell-click handler for contact lens grids. IOP grids hand the click to IOPButton; other
        /// grids act by column: column 0 deletes or searches, a "Finalize" column finalizes, and an
        /// "Order" cell orders.
        /// </summary>
        private void gridButtonsEH(object sender, DataGridViewCellEventArgs e)
        {
            CLGridField g = (CLGridField)sender;
            if (g.getGridType().Equals(CLGridField.gridType.iop))
            {
                g.IOPButton(mp.Icon, e);
            }
            else
            {
                // Header and row-header clicks have negative indexes and are ignored.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    try
                    {
                        // An empty cell is set to "" so the Equals calls below do not throw on
                        // null.
                        if (g.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
                            g.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                        if (e.ColumnIndex == 0)
                        {
                            // "X" in column 0 marks a removable row; only an answer of Yes deletes
                            // it, and both No and Cancel keep it.
                            if (g.Rows[e.RowIndex].Cells[0].Value.Equals("X"))
                            {
                                if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to permanently delete this row?", "Delete Row", MessageBoxButtons.YesNoCancel)))
                                {
                                    g.removeRow(e.RowIndex);
                                }
                            }
                            else
                            {
                                // Column 0's Tag holds serialized data that decides which product
                                // catalog and which eye the search is for.
                                String serialData = ((serialDataGridViewColumn)g.Columns[0].Tag).Data;
                                CLProduct.ProductType productCatalog = CLGridField.getCatalog(serialData);
                                searchEventArgs.eyeType cleye = CLGridField.getEye(serialData);
                                // The tag carries the grid and its current row so fillContactGF
                                // can write the chosen lens back into that row.
                                var tag1 = new cltag(g, g.CurrentRow);
                                new Callaren.searchCL(admin, fillContactGF, CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab), productCatalog, cleye,
                                    searchEventArgs.mode.EASY, previousfoundCL) { Tag = tag1 };
                            }
                        }
                        else if (String.Equals(g.Columns[e.ColumnIndex].HeaderText, "Finalize"))
                        {
                            // The row's UPC cell must hold a value; a null makes ToString throw,
                            // which the catch below shows in a message box.
                            setCLProductGrid(((serialDataGridViewColumn)g.Columns[0].Tag).Data,
                                g.Rows[e.RowIndex].Cells["UPC"].Value.ToString());
                            g.setFinal(e.RowIndex);
                            g.Refresh();
                        }
                        else if (g.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.Equals("Order"))
                        {
                            g.setOrder(e.RowIndex);
                            // The contact lens prescription is saved before printCLorder is
                            // created, so the order is built from the current editCLxml.
                            saveEditCLRX(false);
                            var frm = new printCLorder(admin, Utilities.current_acctid, editCLxml, true, false, currentCLtab, getDoctorID(), getMedRecDate(), alAddWrapMcrx);
                            g.Refresh();
                        }
                    }
                    catch (Exception excep)
                    {
                        MessageBox.Show("error: " + excep);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the lower tab control and the mrCmbBx combo box together.
        /// </summary>
        private void hideBottom()
        {
            tabControl2.Visible = false;
            mrCmbBx.Visible = false;
        }

        /// <summary>
        /// Copies the spectacle section for the selected tcSP tab from the first record in compsRX
        /// that has one into gbSPrx. The index here is 0-based, unlike the 1-based tab taken by
        /// getTextSP.
        /// </summary>
        private void Import_SP_Click(object sender, EventArgs e)
        {
            for (int x = 0; x < compsRX.Length; x++)
            {
                MedComp selspComp = compsRX[x];
                String medSP = CNIcomponent.getStrFromXML(compsRX[x].xml, "SP" + tcSP.SelectedIndex);
                if (medSP != null && !String.Equals(medSP, ""))
                {
                    // Removes every element named after a MedComp.ExtraInfo value so only
                    // prescription fields are shown.
                    foreach (String useless in Enum.GetNames(typeof(MedComp.ExtraInfo)))
                        medSP = medSP.removeXML(useless);
                    MedComp.displaySpecRX(gbSPrx, medSP);
                    // Marks the first names entry with pres set as needing a save, so the imported
                    // values get stored.
                    for (int i = 0; i < names.Length; i++)
                    {
                        if (names[i].pres)
                        {
                            names[i].save = true;
                            break;
                        }
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Copies field values from an earlier exam into the controls of tab page tp whose TabIndex
        /// lies from start_index to end_index; an end_index of -1 means no upper limit.
        /// </summary>
        private void importLastExam(Control tp, int start_index, int end_index)
        {
            // Nothing happens when there are no stored records, or when tp is not one of
            // tabControl1's pages.
            if (!comps.NotNullOrEmpty()) return;
            int index = -1;
            for (int i = 0; i < tabControl1.TabCount; i++)
            {
                if (tabControl1.TabPages[i].Equals(tp))
                {
                    index = i;
                    break;
                }
            }
            if (index != -1 && contM != null && (index <= contM.Length && contM[index].MenuItems.Count != 0))
            {
                // The first menu entry of the tab's context menu supplies the date: its first 10
                // characters are parsed, and the record with that start date is the source.
                var start = NORMETOAdmin.readDate(contM[index].MenuItems[0].Text.Substring(0, 10));
                String xml1 = "";
                if (start.HasValue)
                {
                    for (int i = 0; i < comps.Length; i++)
                    {
                        if (comps[i].startDateTime.HasValue && comps[i].startDateTime.Value.Date.Equals(start.Value.Date))
                        {
                            xml1 = comps[i].xml;
                            break;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(xml1))
                {
                    // The diag_rslip and bill_rslip sections are removed so diagnosis and billing
                    // slips are not copied.
                    xml1 = xml1.removeXML("diag_rslip").removeXML("bill_rslip");
                    if (tp != null)
                    {
                        Control[] controlList = findControls(index);
                        if (controlList.NotNullOrEmpty())
                        {
                            foreach (Control ctrl in controlList)
                            {

                                // Control names must have at least 3 characters; the text after
                                // the first three is read as the field number, which is also the
                                // XML key, so a control named with a three-letter prefix and 25
                                // reads key "25".
                                if (ctrl.TabIndex < start_index || (end_index != -1 && ctrl.TabIndex > end_index) || ctrl.Name.Length < 3) continue;
                                int controlNumber = -1;
                                int.TryParse(ctrl.Name.Substring(3), out controlNumber);
                                if (controlNumber == -1) continue;
                                if (ctrl is NORMETOTextBox)
                                {
                                    NORMETOTextBox tb = (NORMETOTextBox)ctrl;
                                    // Text boxes are filled only when empty, so typed text is
                                    // kept; check boxes and numeric boxes are always overwritten.
                                    if (tb.Text.Equals(""))
                                    {
                                        setFieldVal(controlNumber, CNIcomponent.getStrFromXML(xml1, "" + controlNumber));
                                    }
                                }
                                else if (ctrl is CheckBox || ctrl is NumericUpDown)
                                {
                                    setFieldVal(controlNumber, CNIcomponent.getStrFromXML(xml1, "" + controlNumber));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports the last exam for the current page, only while this page is on top.
        /// </summary>
        private void importLastExam_Click(object sender, EventArgs e)
        {

            if (onTop)
            {
                Control focus = NORMETOTextBox.current_focus;
                int controlNum = -1;
                Control next = null;

                // When clicked with a focused field, the import covers that field's container from
                // the field's TabIndex onward, so fields before it keep their values; the import
                // works only when that container is a tab page.
                if (sender != null && focus != null)
                {
                    controlNum = focus.TabIndex;
                    next = focus.Parent;
                }
                else
                {
                    // With no sender or no focused field, the whole selected tab is imported,
                    // because -1 lets every TabIndex through.
                    next = tabControl1.SelectedTab;
                }
                importLastExam(next, controlNum, -1);
            }
        }
    }
}
