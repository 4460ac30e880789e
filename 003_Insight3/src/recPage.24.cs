/*
 * Keeps a records page's linked controls in step and rebuilds its history view. Most change
 * handlers read a field id from the sender's name (everything after the first three characters),
 * find that Field in the shared `fields` array, and push the new value into other fields or into
 * the contact-lens and spectacle Rx controls; the linking handlers return early while
 * `initialLoadingOfPageNoLinking` is set. Other members load F9 pick lists once and cache them as
 * one-row jagged arrays, rebuild `tabControl2` from the stored comps when the record date changes,
 * import machine output into fields, and open drug or problem editors from list views. `currMc`,
 * `currMcrx`, `loading` and the static sort state `pop_up` and `ascend` are shared with the rest
 * of the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using NORMETO_Interface;
using VelteRix;
using normeto.libs;
using normeto.opti;
using normeto.opti.utilities;
using static normeto.word.ExportToWord;
using Callaren;
using Microsoft.Win32;
using Utilities = normeto.opti.utilities.Utilities;
using NORMETOListView = normeto.libs.NORMETOListView;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, IRecPage
    {

        #region Private Method

        /// <summary>
        /// Returns true for a null or empty code, so callers treat it as already present and skip
        /// it. Otherwise it compares the code with the first element of each entry from
        /// `Rslip.getVals(xml)`, using case-sensitive `Equals`, and returns true on the first
        /// match.
        /// </summary>
        private bool isAlreadyAdded(string code, string xml)
        {
            if (Utilities.IsNullOrEmpty(code))
                return true;

            var vals = Rslip.getVals(xml);
            for (int i = 0; i < vals.Length; i++)
            {
                if (vals[i][0].Equals(code))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Evaluates one condition held as three strings: a field reference, an operator and a
        /// desired value. Checkbox fields are compared through their control on the field's default
        /// page; all other fields are compared through their current value text. Any exception is
        /// logged and read as false, such as fewer than three entries, a non-numeric id or a failed
        /// cast.
        /// </summary>
        bool isTrue(String[] vals)
        {
            try
            {
                // `"If Then : ".Trim()` is "If Then :", so the trailing space stays in `val` and
                // is removed by the `Trim()` before parsing; for example, "If Then : 12" becomes "
                // 12" and then field id 12.
                var val = vals[0].Replace("If Then : ".Trim(), String.Empty);
                var oper = vals[1];
                var desired = vals[2];

                int fid = Int32.Parse(val.Trim());
                var check = getField(fields, fid);


                // An id that matches no field makes the condition false instead of throwing.
                if (check == null)
                    return false;

                if (check.type == Field.FieldType.checkbox)
                {
                    int page = check.default_page;
                    var checkIsTrue = (CheckBox)findControl(fid, page, null, null, null);
                    return NORMETOAdmin.compare(checkIsTrue, oper, desired);
                }
                else
                {
                    string cur = getFieldVal(check);
                    // The desired value stores spaces and line breaks as the tokens "<space>" and
                    // "<enter>"; they are expanded to " " and "\r\n" before comparing, so
                    // "a<space>b" is compared as "a b".
                    return NORMETOAdmin.compare(cur, oper, desired.Replace("<space>", " ").Replace("<enter>", "\r\n"));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs when a linked checkbox changes. It pushes the checked state to the field's `link`
        /// target and, when the box becomes checked, clears the checkboxes listed in the field's
        /// "unc" data.
        /// </summary>
        void linkCheckField(object sender, EventArgs e)
        {
            var cb = ((CheckBox)sender);
            //find the link to make hide or show
            Int32 fid = Int32.Parse(cb.Name.Substring(3));

            // The id comes from the control name after its first three characters, so a name such
            // as "xxx42" maps to field 42.
            Field f = getField(fields, fid);
            // A `link` of 0 means no link. Otherwise the linked field and row get the value
            // `getTrue` derives from the checked state, and `replace` decides how it is written.
            if (f.link != 0)
                setField(f.link, f.link_row, f.replace, getTrue(cb.Checked));

            //unclick all fields listed in unc xml data
            if (cb.Checked && !String.IsNullOrEmpty(f.data))
            {
                // "unc" holds a comma-separated list of field ids that must be unchecked when this
                // box is ticked, so the boxes act as mutually exclusive.
                string uncstr = CNIcomponent.getStrFromXML(f.data, "unc");
                if (!String.IsNullOrEmpty(uncstr))
                {
                    var vals = uncstr.Split(',');
                    for (int i = 0; i < vals.Length; i++)
                    {
                        Int32 val = 0;
                        // Entries that do not parse as integers are skipped. For "5,x,7", fields 5
                        // and 7 are cleared and "x" is ignored.
                        if (Int32.TryParse(vals[i], out val))
                        {
                            Field ufield = getField(fields, val);
                            // Only checkbox fields are cleared, and each is set to an empty value
                            // on row 0. Ids of other field types, or ids that match no field, are
                            // ignored.
                            if (ufield != null && ufield.type == Field.FieldType.checkbox)
                                setField(ufield.fid, 0, true, "");
                        }
                    }
                }
            }

        }

        //link to CLRX must be separated and defined in every page since the pages could
        //be different ie, summary page and refraction page
        void linkCLRX(object sender, EventArgs e)
        {
            // Returns at once during the initial load so that filling the page from stored data
            // does not copy values back into the CL Rx controls.
            if (initialLoadingOfPageNoLinking) return;
            try
            {
                //get the text that is being added
                string s = ((Control)sender).Text.Trim();

                //get the fid associated with that text
                Int32 fid = Int32.Parse(((Control)sender).Name.Substring(3));
                // A linear search by fid that stops at the first match. It leaves `f` null when
                // nothing matches, and the null check below then skips all linking.
                Field f = null;
                for (int i = 0; i < fields.Length; i++)
                    if (fields[i].fid == fid)
                    {
                        f = fields[i];
                        break;
                    }

                //now see which eye's CL should be filled and which field (cyl, ax..)
                if (f != null)
                {
                    // `desc` can hold several comma-separated tags; every tag that starts with
                    // "CLRX" (trimmed, case-insensitive) is applied in turn.
                    String[] vals = f.desc.Split(',');
                    for (int j = 0; j < vals.Length; j++)
                    {
                        if (vals[j].Trim().ToUpper().StartsWith("CLRX"))
                        {
                            //determine which CL is being edited if on a page
                            //containing multiple CLRX tabs
                            int clNo = 0;
                            // The suffix picks the CL tab: "_2" selects tab index 1 and "_3"
                            // selects index 2, and both suffixes are cut off. Anything else,
                            // including "_1" (which is not cut off), selects tab 0.
                            if (vals[j].EndsWith("_2"))
                            {
                                vals[j] = vals[j].Substring(0, vals[j].Length - 2);
                                clNo = 1;
                            }
                            else if (vals[j].EndsWith("_3"))
                            {
                                vals[j] = vals[j].Substring(0, vals[j].Length - 2);
                                clNo = 2;
                            }
                            else if (vals[j].EndsWith("_1"))//default so do nothing
                                clNo = 0;

                            //get the type of reference ie, T, T2, etc to
                            //determine what to set
                            string what = vals[j].Substring(4).Trim();

                            //set the index to the passed in clrx
                            if (string.Equals(what, "T"))
                            {
                                // Tag "T" (for example "CLRXT_2" becomes "T" on tab 1) selects the
                                // lens-type radio button. The text can be a number or a name,
                                // matched case-insensitively, such as "2" or "Soft". Text that
                                // matches nothing leaves the radio buttons as they are.
                                tcCL.SelectedIndex = clNo;
                                if (string.Equals(s, "1") || string.Equals(s, "disp", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "disposable", StringComparison.OrdinalIgnoreCase))
                                    radioButton1.Checked = true;
                                else if (string.Equals(s, "2") || string.Equals(s, "soft", StringComparison.OrdinalIgnoreCase))
                                    radioButton2.Checked = true;
                                else if (string.Equals(s, "3") || string.Equals(s, "rigid", StringComparison.OrdinalIgnoreCase))
                                    radioButton3.Checked = true;
                                else if (string.Equals(s, "4") || string.Equals(s, "ortho-k", StringComparison.OrdinalIgnoreCase))
                                    radioButton4.Checked = true;
                            }
                            else if (string.Equals(what, "T2"))
                            {
                                // Tag "T2" selects the lens sub-type radio button, numbered 1 to 7
                                // or given by name. Any other tag must be a number, for example
                                // "CLRX5" becomes setTextCL(5, clNo, s), and a non-numeric tag
                                // throws into the catch below.
                                tcCL.SelectedIndex = clNo;
                                if (string.Equals(s, "1") || string.Equals(s, "sphere", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "sph", StringComparison.OrdinalIgnoreCase))
                                    clrxRadioSph.Checked = true;
                                else if (string.Equals(s, "2") || string.Equals(s, "toric", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "tor", StringComparison.OrdinalIgnoreCase))
                                    clrxRadioToric.Checked = true;
                                else if (string.Equals(s, "3") || string.Equals(s, "bifocal", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "bi", StringComparison.OrdinalIgnoreCase))
                                    clrxRadioBi.Checked = true;
                                else if (string.Equals(s, "4") || string.Equals(s, "multifocal", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "multi", StringComparison.OrdinalIgnoreCase))
                                    clrxRadioMulti.Checked = true;
                                else if (string.Equals(s, "5") || string.Equals(s, "multifocaltoric", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "multitoric", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "multi-toric", StringComparison.OrdinalIgnoreCase))
                                    clrxRadioMultiToric.Checked = true;
                                else if (string.Equals(s, "6") || string.Equals(s, "gasperm", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "gas-perm", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "gas perm", StringComparison.OrdinalIgnoreCase))
                                    clrxGasPerm.Checked = true;
                                else if (string.Equals(s, "7") || string.Equals(s, "sceral", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "custom scleral", StringComparison.OrdinalIgnoreCase))
                                    clrxScleral.Checked = true;
                            }
                            else
                            {
                                //must be the cyl, sph, len, ax, etc.
                                int num = Int32.Parse(what);

                                //now set the field
                                setTextCL(num, clNo, s);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a name without a numeric suffix or a non-numeric tag, is
                // logged. The remaining tags in `desc` are then not processed.
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Like linkCLRX, but for tags that start with "CL_OD_" or "CL_OS_". Each matching tag is
        /// passed whole, untrimmed, to `setCLVal2` together with the trimmed text, and `setCLVal2`
        /// decides what the text sets.
        /// </summary>
        void linkCLRX2(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;
            try
            {
                //get the text that is being added
                string s = ((Control)sender).Text.Trim();

                //get the fid associated with that text
                Int32 fid = Int32.Parse(((Control)sender).Name.ToString().Substring(3));
                Field f = getField(fields, fid);

                //now see which eye's CL should be filled and which field (cyl, ax..)
                if (f != null)
                {
                    String[] vals = f.desc.Split(',');
                    for (int j = 0; j < vals.Length; j++)
                    {
                        if (vals[j].ToUpper().Trim().StartsWith("CL_OD_") || vals[j].ToUpper().Trim().StartsWith("CL_OS_"))
                        {
                            //now need to make assumptions based on the incoming data to make the entry
                            setCLVal2(vals[j], s);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        #region clRx
        /// <summary>
        /// True when either control of the "ADD" row for the current lens type and sub-type holds
        /// any text.
        /// </summary>
        bool getCLAddVisible()
        {
            return findCLVal("ADD");
        }

        /// <summary>
        /// True when either control of the "CYLINDER" row for the current lens type and sub-type
        /// holds any text.
        /// </summary>
        bool getCLCylVisible()
        {
            return findCLVal("CYLINDER");
        }

        /// <summary>
        /// Walks the label table `MedComp.clrx[lensType][lensSubType]` in order. It counts two
        /// controls, cl_{count} and cl_{count+1} inside `gbCLrx`, for each label that is not
        /// skipped, and returns true when the label equals `title` (case-insensitive) and either of
        /// its controls is non-empty.
        /// </summary>
        bool findCLVal(string title)
        {
            int lensType = getCLRadioButton1();
            int lensSubType = getCLRadioButton2();

            title = title.ToUpper();
            int count = 1;
            // Sub-type values of 3 or more are shifted down one, so sub-types 2 and 3 share no
            // row. For example, sub-type 4 reads row 3 of the table.
            if (lensSubType >= 3)
                lensSubType--;

            for (int i = 0; i < MedComp.clrx[lensType][lensSubType].Length; i++)
            {
                for (int j = 0; j < MedComp.clrx[lensType][lensSubType][i].Length; j++)
                {
                    string curr = MedComp.clrx[lensType][lensSubType][i][j];
                    if (curr.StartsWith("^"))
                    {
                        // Labels that start with "^" own no controls, so they are skipped without
                        // moving `count`.
                        continue;
                    }

                    //strip the leading marker character
                    if (curr.StartsWith("%") || curr.StartsWith("!") ||
                        curr.StartsWith("#") || curr.StartsWith("&") || curr.StartsWith("$"))
                        curr = curr.Substring(1);

                    if (curr.ToUpper().Equals(title))
                    {
                        Control ctl = MedComp.findItem("cl_" + count.ToString(), gbCLrx);

                        if (!ctl.Text.Equals(""))
                            return true;

                        ctl = MedComp.findItem("cl_" + (count + 1).ToString(), gbCLrx);

                        if (!ctl.Text.Equals(""))
                            return true;
                    }

                    // Each counted label uses two controls, so the third counted label checks cl_5
                    // and cl_6.
                    count += 2;
                }
            }
            return false;
        }


        #endregion

        #region sepRx
        //link to SPRX must be separated and defined in every page, since the pages could be different
        // example: summary page and refraction page
        void linkSPRX(object sender, EventArgs e)
        {
            // Spectacle counterpart of linkCLRX. Unlike linkCLRX, the sender's text is not trimmed
            // here, and every tag starting with "SPRX" is passed whole to `setTextSP`, which works
            // out the eye and the field.
            if (initialLoadingOfPageNoLinking) return;
            try
            {
                //get the text that is being added
                string s = ((Control)sender).Text;

                //get the fid associated with that text
                Int32 fid = Int32.Parse(((Control)sender).Name.Substring(3));
                Field f = getField(fields, fid);

                //now see which eye's SP should be filled and which field (cyl, ax..)
                if (f != null)
                {
                    String[] vals = f.desc.Split(',');
                    for (int j = 0; j < vals.Length; j++)
                    {
                        if (vals[j].ToUpper().Trim().StartsWith("SPRX"))
                        {
                            //now need to make assumptions based on the incoming data to make the entry
                            setTextSP(vals[j], s);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        #endregion separx

        /// <summary>
        /// `pop_up` and `ascend` are static, so every list view wired to this handler shares one
        /// sort state. Clicking the same column again reverses the direction; clicking a new column
        /// keeps the current direction.
        /// </summary>
        static void listview_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            // Assigning a new comparer to `ListViewItemSorter` makes the ListView sort again at
            // once, using the chosen column and direction.
            pop_up = e.Column;
            ((NORMETOListView)sender).ListViewItemSorter = new ListViewItemComparer(pop_up, ascend);
        }

        /// <summary>
        /// Writes one line per item, with each column as "Header: value" joined by " - ". A missing
        /// sub-item gives an empty value, so columns Name and Dose with only "A" give "Name: A -
        /// Dose: ". An empty list gives "".
        /// </summary>
        string listViewToString(ListView lv)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < lv.Items.Count; i++)
            {
                for (int j = 0; j < lv.Columns.Count; j++)
                {
                    if (j != 0)
                    {
                        sb.Append(" - ");
                    }
                    string valList = "";
                    if (j < lv.Items[i].SubItems.Count)
                    {
                        valList = lv.Items[i].SubItems[j].Text;
                    }
                    sb.Append(lv.Columns[j].Text + ": " + valList);
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }
        /// <summary>
        /// Runs only while `clmans` is null, so the CL defaults are read once per page. The four
        /// pick lists are stored as one-row jagged arrays.
        /// </summary>
        void loadCLF9s()
        {
            if (clmans == null)
            {
                string[][] tmp = admin.readCLDefaults();
                //tmp[4] is what inventory to use for the CL autofill
                useInventoryForF9s = tmp[4].Length == 0 || tmp[4][0].StartsWith("*");

                List<string> manufacturers = new List<string>();

                //load these if needed, probably loaded at page load
                if (useInventoryForF9s)
                {
                    // `contacts` is loaded only when nothing else on the page has loaded it yet,
                    // and the loaded list is kept for later use.
                    if (contacts == null)
                    {
                        contacts = admin.getAllContacts();
                    }
                    // Unique manufacturer values are taken from key "a"; null and empty values are
                    // dropped and the rest sorted.
                    string[] tmpCon = NORMETOAdmin.getUnique(contacts, "a", null);
                    for (int i = 0; i < tmpCon.Length; i++)
                        if (tmpCon[i] != null && !tmpCon[i].Equals(""))
                            manufacturers.Add(tmpCon[i]);

                    manufacturers.Sort();
                }

                // A "-" separator is added only when inventory supplied names, so the list reads
                // inventory names, then "-", then the configured defaults. For example, inventory
                // B and A with default X gives A, B, -, X.
                if (manufacturers.Count > 0)
                    manufacturers.Add("-");

                for (int i = 0; i < tmp[0].Length; i++)
                    manufacturers.Add(tmp[0][i]);

                clmans = new string[1][] { manufacturers.ToArray() };
                clseries = new string[1][] { tmp[1] };
                clmats = new string[1][] { tmp[2] };
                clnotes = new string[1][] { tmp[3] };
            }
        }

        /// <summary>
        /// Reads the patient defaults once, guarded by `patPrimCare`. Entries 6, 7 and 18 become
        /// the referral and primary-care pick lists, and each entry is replaced in place by its "a"
        /// element. The guard is on the outer one-row array, which is non-null after the first pass
        /// that reaches its assignment, even when entry 18 is null.
        /// </summary>
        void loadPatF9s()
        {
            if (patPrimCare == null)
            {
                string[][] tmp = admin.readPatientDefaults();
                patProRef = new string[1][] { tmp[6] };
                patOtherRef = new string[1][] { tmp[7] };
                patPrimCare = new string[1][] { tmp[18] };
                if (patProRef[0] != null)
                {
                    for (int i = 0; i < patProRef[0].Length; i++)
                        patProRef[0][i] = CNIcomponent.getStrFromXML(patProRef[0][i], "a");

                }
                if (patOtherRef[0] != null)
                {
                    for (int i = 0; i < patOtherRef[0].Length; i++)
                        patOtherRef[0][i] = CNIcomponent.getStrFromXML(patOtherRef[0][i], "a");
                }
                if (patPrimCare[0] != null)
                {
                    for (int i = 0; i < patPrimCare[0].Length; i++)
                        patPrimCare[0][i] = CNIcomponent.getStrFromXML(patPrimCare[0][i], "a");
                }
            }
        }



        /// <summary>
        /// Opens the picture editor for a clicked `CNIPictureBox`; any other sender does nothing.
        /// The image id string is split into two numbers that are passed to `recPage_pic` together
        /// with the field's `link`.
        /// </summary>
        void loadRecPagePic(object sender, EventArgs e)
        {
            var clrxRecpic = sender as CNIPictureBox;
            if (clrxRecpic != null)
            {
                int[] idnum = CNIPictureBox.parseIdStr(clrxRecpic.getImg_id());
                Field f = getField(fields, Int32.Parse(clrxRecpic.Name.Substring(3)));
                decimal h = 0, oldh = 0, v = 0, oldv = 0;
                // The field's "a" data lists up to four field ids, separated by commas, whose
                // values become h, oldh, v and oldv in that order. With "10,11", h comes from
                // field 10, oldh from field 11, and v and oldv stay 0.
                if (f.data != null)
                {
                    string data = CNIcomponent.getStrFromXML(f.data, "a");
                    if (data != null)
                    {
                        var tmp = data.Split(',');
                        if (tmp.Length > 0)
                        {
                            Int32 p = 0;
                            // An id that does not parse leaves `p` at 0, and a value that is not a
                            // decimal leaves the number at 0.
                            Int32.TryParse(tmp[0].Trim(), out p);
                            decimal.TryParse(getFieldVal(p), out h);
                        }
                        if (tmp.Length > 1)
                        {
                            Int32 p = 0;
                            Int32.TryParse(tmp[1].Trim(), out p);
                            decimal.TryParse(getFieldVal(p), out oldh);
                        }
                        if (tmp.Length > 2)
                        {
                            Int32 p = 0;
                            Int32.TryParse(tmp[2].Trim(), out p);
                            decimal.TryParse(getFieldVal(p), out v);
                        }
                        if (tmp.Length > 3)
                        {
                            Int32 p = 0;
                            Int32.TryParse(tmp[3].Trim(), out p);
                            decimal.TryParse(getFieldVal(p), out oldv);
                        }
                    }
                }

                recPage_pic form = new recPage_pic(admin, acctid, idnum[0], idnum[1], clrxRecpic.createnew, clrxRecpic, true, h, oldh, v, oldv, f.link);

                form.Focus();
            }
        }

        /// <summary>
        /// Opens the order screen for the clicked Rx popup: the frames page for a spectacle Rx, or
        /// the CL order print form for a contact lens Rx.
        /// </summary>
        void loadRX(object sender, EventArgs e)
        {
            var rxPopup = sender as RXpopup;
            if(rxPopup != null && sender is RXpopup) {
                if (rxPopup.t.Equals(RXpopup.type.Spectacle))
                {
                    new framesPage(this.admin, this.acctid, this.editSPxml, 0, rxPopup.coid, this.getDoctorID(), new MedComp(this.acctid, this.getMedRecDate(), this.getDoctorID(), null), null);
                }
                else if (rxPopup.t.Equals(RXpopup.type.Contact))
                {
                    // Both saves run before `printCLorder` is created, so the order form is built
                    // only after the edited CL Rx and the record have been saved.
                    saveEditCLRX(false);
                    secretSave(false);

                    new printCLorder(admin, acctid, null, false, false, rxPopup.coid, getDoctorID(), null, alAddWrapMcrx);
                }
            }
        }

        /// <summary>
        /// `sender` carries the machine output as a string[] of "fid,value" entries, not the
        /// control that raised the event. A wrong payload or missing `fields` is logged and shown
        /// in a message box, and nothing is imported.
        /// </summary>
        void machine_verify(object sender, EventArgs e)
        {
            var sb = new StringBuilder();
            if (sender == null || !(sender is string[]))
                sb.Append("sender is null or not string[]").Append(Environment.NewLine);
            if (fields == null)
                sb.Append("fields is null").Append(Environment.NewLine);
            if (sb.Length > 0)
            {
                var meth = NORMETOStackTrace.getTypeAndMethodStr(true);
                NORMETOLog.printToLog(meth + sb);
                CustomMessageBox.ShowBox("Error", meth + sb, true);
                return;
            }

            var values = (string[])sender;
            for (int j = 0; j < values.Length; j++)
            {
                // Splits at the first comma only, so the value may itself contain commas:
                // "12,+1.25,x" gives fid 12 and value "+1.25,x".
                int comma = values[j].IndexOf(',');

                int fid = Int32.Parse(values[j].Substring(0, comma));

                string val = values[j].Substring(comma + 1);

                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i].fid == fid)
                    {
                        if (fields[i].type.Equals(Field.FieldType.picturelist))
                        {
                            if (val.StartsWith("file:///"))
                            {
                                val = val.Substring(8);
                            }
                            if (System.IO.File.Exists(val))
                            {
                                DateTime? dt = DateTime.Now;
                                // The new image record is titled with the current date plus " -
                                // Imported From Machine" and is registered through
                                // `createMedRecImage` before it is shown.
                                var file = new File(0, 0, acctid, 0, NORMETOAdmin.displayDate(dt) + " - Imported From Machine", "", dt, string.Empty, 0, null);
                                file.filename = val;
                                admin.createMedRecImage(file);
                                int num = fields[i].default_page;
                                // A `default_page` of -1 means the field has no control on a page,
                                // so the image is stored but not shown.
                                if (num != -1)
                                {
                                    CNIPictureBox p = (CNIPictureBox)findControl(fields[i].fid, num, null, null, null);
                                    p.setImg(file.fid, file.table);
                                    AuditLog_RecordAction.AddWrapper addw;
                                    // The stored image is reloaded, resized to the picture box,
                                    // and logged to the audit trail as a "Displaying" action.
                                    p.Image = Utilities.resizeImage(getImage(file.fid, out addw), p.Size);
                                    AuditLog_RecordAction.convertAndAdd2(addw, NORMETOAdmin.DataActionType.Print, "Displaying", null);
                                    p.Text = file.fid.ToString();
                                }
                            }
                            else
                                System.Windows.Forms.MessageBox.Show("File Does Not Exist :" + val);
                        }
                        else
                        {
                            // `linkAL` is cleared before `setField` writes the value. The `break`
                            // stops after the first matching non-picture field, while a matching
                            // picture field does not stop the scan.
                            linkAL = null;
                            setField(fields[i].fid, 0, true, val);
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the history tab control (`tabControl2`) for the date chosen in the history
        /// list. `loading` stays true while the rebuild runs and is reset at the end, even after a
        /// logged exception.
        /// </summary>
        void med_rec_date_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing) return;

            currMc = null;
            currMcrx = null;

            loading = true;
            oPrevTabIndex = 0;

            try
            {
                //initialize empid to logged in employee each time we change the date
                try
                {
                    // The provider is taken from the combo box only when this page is on top and
                    // the selected item is an Employee.
                    if (providerCmbBx.SelectedItem is Employee && onTop)
                    {
                        empid = ((Employee)providerCmbBx.SelectedItem).empid;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                }

                DateTime? dt = getOldMedRecDate();

                tabControl2.Visible = false;
                // Removes every history tab but disposes all of them except `tabPage1`, the CLRX
                // page, because that page is added back below and must survive.
                while (tabControl2.TabCount > 0)
                {
                    TabPage tp = tabControl2.TabPages[0];
                    tabControl2.TabPages.Remove(tp);
                    if (!tp.Equals(tabPage1)) // compare to whether or not tp is tabpage1 (CLRX)
                        tp.Dispose();
                }

                // With no old date, the tabs stay removed and `tabControl2` stays hidden; only the
                // bill and diagnosis lists are refreshed.
                if (dt != null)
                {
                    SuspendLayout();
                    Cursor curr = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    int count = -1;
                    // find the index of the comp with the matching date
                    for (int i = 0; i < comps.Length; i++)
                    {
                        // Matching is by calendar date only, and the first comp on that date wins.
                        // A comp at 09:00 and another at 15:00 on the same day therefore always
                        // resolve to the earlier entry in `comps`.
                        if (comps[i].startDateTime.Value.Date.Equals(dt.Value.Date))
                        {
                            count = i;
                            break;
                        }
                    }

                    //Display Refraction
                    oldRecTabPages = new List<RecTabPage>();

                    if (count != -1)
                    {
                        MedComp mc = currMc = comps[count];

                        oMcFiColl = mc.McFiColl;

                        //if the template of the comp is different and we are set to keep old templates
                        //or the flag says to only load the filled fields, only load the tabs used
                        if ((company.keepOldTemplates && !admin.getCurrentTemplateID().Equals(mc.templateid))
                            || loadonlyFilledFields)
                        {

                            // When the comp was saved with another template and old templates are
                            // kept, or when only filled fields are wanted, the tabs are built from
                            // the comp's own template.
                            MedRecTemplate mrt = admin.getTemplate(NORMETOAdmin.MedRecDataType.Local, mc.templateid);

                            addOldFields(mrt, tabControl2, mc, oldRecTabPages);
                        }
                        else
                        {
                            // Otherwise the comp's "sts" data gives the tab count "numst" and the
                            // names "st0", "st1" and so on. These are inserted into a sorted list
                            // so the lookups below can search it; `count` is reused for this.
                            string sts = CNIcomponent.getStrFromXML(mc.xml, "sts");
                            count = CNIcomponent.getIntFromXML(sts, "numst");

                            List<string> tabsInComp = null;
                            //need to sort the tabs to get better paging
                            for (int j = 0; j < count; j++)
                                ValneVo.InsertIntoSortedList<string>(ref tabsInComp, CNIcomponent.getStrFromXML(sts, "st" + j), NORMETOString.CompareNormal());

                            //now for every tab that is being stored, enable and add the fields
                            for (int j = 0; j < names.Length; j++)
                            {
                                // A tab is shown when it is a summary tab or when its name is
                                // among the tabs stored with the comp.
                                if (!names[j].summaryTab && ValneVo.SearchList_GetFirstMatching<string>(names[j].name, tabsInComp, NORMETOString.CompareNormal()) == null) continue;

                                RecTabPage rtp = new RecTabPage(false, false, false, names[j].drug, names[j].sc_name, names[j].name, names[j].backColor, false);
                                rtp.save = true;
                                oldRecTabPages.Add(rtp);
                                // Fields are added on demand only for tabs not loaded before and
                                // only when `LoadAllTabs` is off, since otherwise they already
                                // exist.
                                if (!prevTabLoaded.Contains(j) && !LoadAllTabs)
                                    addFields(
                                    fields,
                                    f9s,
                                    pages,
                                    j,
                                    null,
                                    null);

                                displayOldTabPage(tabControl1.TabPages[j], NORMETOAdmin.displayDate(mc.startDateTime, "MM/dd/yyyy"), names[j].sc_name, mc);
                            }
                        }

                        string tmp = tabControl1.SelectedTab.Text;

                        // Selects the history tab whose text starts with the current tab's text.
                        // The loop does not stop, so the last match is the one left selected.
                        for (int i = 0; i < tabControl2.TabCount; i++)
                        {
                            if (tabControl2.TabPages[i].Text.StartsWith(tmp))
                            {
                                tabControl2.SelectTab(tabControl2.TabPages[i].TabIndex);
                            }
                        }

                        setDoctor(mc.empid);
                        oempid = mc.empid;
                        ocomplete = mc.complete;

                        oEndDateTime = mc.endDateTime;
                        mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(mc.startDateTime, "MM/dd/yyyy h:mm tt");

                        // The handler is detached while the stored completion state is written, so
                        // loading history does not run the completion logic. The box is then
                        // disabled because the history view is read-only.
                        if (!getComp().hideMedRecComplete)
                        {
                            ((CheckBox)mcsCompleteCB).CheckedChanged -= mcsCompleteCB_CheckedChanged;
                            ((CheckBox)mcsCompleteCB).Checked = ocomplete;
                            colorCompleteCB();
                            ((CheckBox)mcsCompleteCB).CheckedChanged += mcsCompleteCB_CheckedChanged;
                            ((Control)mcsCompleteCB).Enabled = false;
                        }

                        mrEndDateTimeCB.Enabled = false;
                        mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
                        // The end-date box is ticked, and the picker enabled, only when the stored
                        // comp has an end time. The picker is disabled again below in every case.
                        mrEndDateTimeCB.Checked = mrEndDateTimePicker.Enabled = oEndDateTime != null;
                        mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;

                        mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
                        // With no stored end time, an editable page with an edit date shows that
                        // date plus 15 minutes, so 10:00 shows 10:15.
                        if (oEndDateTime != null)
                            mrEndDateTimePicker.Value = oEndDateTime.Value;
                        else if (!readOnly && editDate != null)
                            mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15);
                        mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;

                        //disable the end dates
                        mrEndDateTimePicker.Enabled = false;
                    }

                    //display CLRX
                    count = -1;
                    // The Rx comp is looked up separately in `compsRX`, again by calendar date
                    // only.
                    for (int i = 0; i < compsRX.Length; i++)
                    {
                        if (compsRX[i].startDateTime.Value.Date.Equals(dt.Value.Date))
                        {
                            count = i;
                            break;
                        }
                    }



                    if (count != -1)
                    {

                        // The tab flagged `pres` names the CLRX page, falling back to tab 0. It is
                        // added to `oldRecTabPages` once if it is missing.
                        int index = Array.FindIndex(names, (RecTabPage rtp) => rtp.pres);
                        if (index == -1)
                            index = 0;
                        else if (!oldRecTabPages.Contains(names[index]))
                            oldRecTabPages.Add(names[index]);

                        MedComp mcrx = currMcrx = compsRX[count];
                        oMcFiColl = mcrx.McFiColl;



                        // An audit "View" wrapper for the old Rx is created only when audit
                        // logging is enabled.
                        if (AuditLog_Status.auditLogIsEnabled())
                        {
                            var oldmcrx = new AuditLog_RecordAction(acctid, null, false, null, mcrx.startDateTime,
                                                                    "mcrx", 0, null, NORMETOAdmin.DataType.MedCompRx,
                                                                    NORMETOAdmin.DataViewType.RecordsPage,
                                                                    NORMETOAdmin.DataActionType.View, false, null, null, null);
                            alAddWrapMcrxOld = new AuditLog_RecordAction.AddWrapper(oldmcrx);
                        }

                        oldeditCLxml = CNIcomponent.getStrFromXML(mcrx.xml, "CL");
                        oldeditSPxml = CNIcomponent.getStrFromXML(mcrx.xml, "SP");

                        tabPage1.Tag = NORMETOAdmin.displayDate(mcrx.startDateTime);
                        tabPage1.Text = names[index].sc_name;

                        // Tab captions come from the stored "tabName0", "tabName1" and so on.
                        // Without a stored name, the fourth tab is "PL Sun/CL" and the others are
                        // numbered from 1, such as "Spectacle Rx 1".
                        for (int j = 0; j < oldtc_SP.TabPages.Count; j++)
                        {
                            string tabname = CNIcomponent.getStrFromXML(oldeditSPxml, "tabName" + j);
                            if (!Utilities.IsNullOrEmpty(tabname))
                                oldtc_SP.TabPages[j].Text = tabname;
                            else if (j == 3)
                                oldtc_SP.TabPages[j].Text = "PL Sun/CL";
                            else
                                oldtc_SP.TabPages[j].Text = "Spectacle Rx " + (j + 1);
                        }

                        for (int j = 0; j < oldtc_CL.TabPages.Count; j++)
                        {
                            string tabname = CNIcomponent.getStrFromXML(oldeditCLxml, "tabName" + j);
                            if (!Utilities.IsNullOrEmpty(tabname))
                                oldtc_CL.TabPages[j].Text = tabname;
                            else
                                oldtc_CL.TabPages[j].Text = "Contact Lens Rx " + (j + 1);
                        }

                        // `tabPage1` was kept undisposed above so it can be shown again here with
                        // the old Rx.
                        tabControl2.TabPages.Add(tabPage1);


                        //changing the index doesn't fire the event, so fire it
                        oldtc_SP_SelectedIndexChanged(null, null);
                        oldtc_CL_SelectedIndexChanged(null, null);

                        // When both comps exist, the Rx comp's doctor, completion state, end time
                        // and start text replace the values just taken from the exam comp.
                        setDoctor(mcrx.empid);
                        oempid = mcrx.empid;
                        ocomplete = mcrx.complete;

                        oEndDateTime = mcrx.endDateTime;
                        mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(mcrx.startDateTime, "MM/dd/yyyy h:mm tt");
                    }
                    else
                        currMcrx = null;

                    // `bottom_click` runs after the tabs are rebuilt, and the tab control is shown
                    // again only when `mp` is set.
                    bottom_click(null, null);

                    if (mp != null)
                        tabControl2.Visible = true;

                    ResumeLayout();
                    Cursor.Current = curr;
                    mrCmbBx.Focus();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            // The bill and diagnosis code lists are recomputed after every date change, including
            // one that failed inside the try.
            currentBillList = getBillCodes();
            currentDiagList = getDiagCodes();
            loading = false;
        }

        /// <summary>
        /// The sender can be a button whose Tag holds the list view, or the list view itself. Any
        /// other sender gets an empty new list view, so the editor opens with no order selected.
        /// </summary>
        void medLV_DoubleClick(object sender, EventArgs e)
        {
            NORMETOListView listview;
            if (sender is Button)
                listview = (NORMETOListView)((Button)sender).Tag;
            else if (sender is NORMETOListView)
                listview = (NORMETOListView)sender;
            else
                listview = new NORMETOListView();
            ListView.SelectedListViewItemCollection lv = listview.SelectedItems;

            orderWrapper curr = null;
            try
            {
                if (lv.Count > 0)
                {
                    curr = (orderWrapper)lv[0].Tag;
                }
            }
            catch (ArgumentOutOfRangeException)
            { }

            // The editor receives `updateDrugList` as its callback, and the selection is cleared
            // afterwards so the next double-click starts fresh.
            repPage_MedAdd.show(acctid, updateDrugList, curr);
            listview.SelectedItems.Clear();
        }

        /// <summary>
        /// Swaps the caption between "Show All" and "Show Active" and then refreshes the drug list
        /// through `updateDrugList`.
        /// </summary>
        void btnShowAllDrugList_Click(object sender, EventArgs e)
        {
            var b = sender as Button;
            if (b != null)
            {
                if (b.Text == "Show All")
                {
                    b.Text = "Show Active";
                }
                else
                {
                    b.Text = "Show All";
                }
                updateDrugList(this, null);
            }
        }

        /// <summary>
        /// Resolves the list view from the sender the same way as the drug list, reads the first
        /// selected problem if there is one, and then clears the selection.
        /// </summary>
        void problemLV_DoubleClick(object sender, EventArgs e)
        {
            NORMETOListView listview;
            if (sender is Button)
                listview = (NORMETOListView)((Button)sender).Tag;
            else if (sender is NORMETOListView)
                listview = (NORMETOListView)sender;
            else
                listview = new NORMETOListView();
            ListView.SelectedListViewItemCollection lv = listview.SelectedItems;

            problemWrapper curr = null;
            try
            {
                if (lv.Count > 0)
                    curr = (problemWrapper)lv[0].Tag;
            }
            catch (ArgumentOutOfRangeException)
            { }

            listview.SelectedItems.Clear();
        }

        /// <summary>
        /// Clicking "Show All" shows every problem and relabels the button "Show Active", and the
        /// reverse. A `ProblemGridField` in the Tag is filtered directly; any other Tag falls back
        /// to `updateProblemList`.
        /// </summary>
        void btnShowAllProblemList_Click(object sender, EventArgs e)
        {
            var b = sender as Button;
            if (b != null)
            {
                if (b.Text == "Show All")
                {
                    b.Text = "Show Active";

                    if (b.Tag is ProblemGridField)
                        ((ProblemGridField)b.Tag).showActiveOnly(false);
                    else
                        updateProblemList(this, null);
                }
                else
                {
                    b.Text = "Show All";

                    if (b.Tag is ProblemGridField)
                        ((ProblemGridField)b.Tag).showActiveOnly(true);
                    else
                        updateProblemList(this, null);
                }
            }
        }

        #endregion
    }
}
