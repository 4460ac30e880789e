/*
 * Carries out one button command for the record page, given as three parts: a target, a command
 * type and that type's parameters. The target is resolved first into a field id, from the first
 * blank diagnosis or billing slot, an FOf- lookup or a plain number, and no command runs while
 * that id is still -1. Most command types read and write field values through getFieldVal,
 * setFieldVal and setField, while CP dispatches on its parameter text to open windows, write
 * exchange files for outside programs, call web services or start processes. RBC and PromptDiag
 * feed further commands back into runButtonCommands, and an exception anywhere in the body is
 * logged instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using normeto.libs;
using normeto.opti.utilities;
using Callaren;
using File = System.IO.File;

namespace Insight3 {
    public partial class recPage : mainPage_win, I_AuditLog_Control, CNI_Interface.IRecPage {

        /// <summary>
        /// Performs the commands, ProcessButton script functions that are defined in the globally published ProcessButton link package. These methods are defined
        /// by the function to perform and what data to perform on defined within the <see cref="L_Button_cni"/>'s 
        /// <see cref="LB_Package"/>'s <see cref="LB_Package.commands"/> and <see cref="LB_Package.parameters"/> strings formatted with the special delimiters.
        /// </summary>
        /// <param name="vals">The command split with <c> ~</c> into command, type, and parameters. Should be last command</param>
        /// <param name="index">index of command in global package</param>
        /// <param name="targetLink">Specifies the targeted comp link fid to save a value into, if any</param>
        /// <param name="targetLinkRow">Specifies the targeted comp link's row_id to save a value into, if any</param>
        private void runButtonCommands(string[] vals, int index, DateTime? pMedRecDate,
            int? targetLink, int? targetLinkRow, ref int? resultLink) {
            // A single try covers the whole body, so a short vals array, a failed int.Parse in any
            // branch or a failing outside call is written to the log and the button press simply
            // ends. Nothing is rolled back, so field writes made before the failure stay in place.
            try {
                // Only the target part is trimmed; cmdtype and paramsr are compared and parsed
                // exactly as given, so a command type written with a stray space, such as "STV ",
                // matches none of the branches below and the press does nothing.
                string field = vals[0].Trim();
                string cmdtype = vals[1];
                string paramsr = vals[2];

                // -1 is the not-resolved marker tested by the gate further down; each resolution
                // path below either replaces it or leaves it in place.
                int fid = -1;

                // A target of FDiag or FDiag:n asks for the first blank diagnosis field. With
                // FDiag:3 diag_num becomes 3, and when the text after the colon is not a number
                // TryParse leaves diag_num at 0, the same value used when no colon is given.
                if (field.StartsWith("FDiag")) {
                    int diag_num = 0;
                    if (field.Contains(":")) int.TryParse(field.Substring(field.IndexOf(':') + 1), out diag_num);
                    // Whatever getFirstBlankField returns becomes the target; if that value is -1
                    // the command is skipped like any other unresolved target.
                    fid = getFirstBlankField(normeto.libs.Field.FieldType.Diag, diag_num);
                } else if (field.Equals("FBill")) fid = getFirstBlankField(normeto.libs.Field.FieldType.BillCode, targetLinkRow, ref resultLink);
                else if (field.Equals("FBill_Mod")) {
                    // FBill_Mod needs both the targeted link fid and its row id; when either is
                    // null fid stays -1 and the command does nothing.
                    if (targetLink != null && targetLinkRow != null) {
                        // getBlankSubField is asked about this billing link row; a null answer
                        // leaves fid at -1, which drops the command at the gate below.
                        int? res = getBlankSubField(normeto.libs.Field.FieldType.BillCode, targetLink.Value, targetLinkRow.Value);//diagID
                        if (res != null)//is null no blank diag found
                            fid = res.Value;
                    }
                } else if (field.Contains("FOf-")) {
                    // Any target containing FOf- is handed whole to the string overload of
                    // getFirstBlankField, so the text around the marker reaches it unchanged.
                    fid = getFirstBlankField(field);
                } else {
                    // int.TryParse writes 0 into fid when the text is not a number, so a
                    // non-numeric target, such as the link XML many CP branches read, still passes
                    // the -1 gate below and its command runs with fid 0.
                    int.TryParse(field, out fid);
                }
                // Gate for every command type: only a resolved target reaches the dispatch on
                // cmdtype, and each test there is an ordinal, case-sensitive Equals.
                if (fid != -1) {
                    // LTF copies this field's value into another field named by the parameters:
                    // "12,2" writes field 12 at index 1 because the second number is 1-based, "12"
                    // writes index 0, and a leading * appends instead of replacing.
                    if (cmdtype.Equals("LTF")) //linked text field //map other fields to this.
                    {
                        // The value is read before any parameter parsing, so the copy reflects the
                        // field as it stands when the button is pressed.
                        string val = getFieldVal(fid);
                        bool append = paramsr.StartsWith("*");
                        // The * is only a flag here and is stripped so the remaining text parses
                        // as numbers; without stripping, int.Parse would throw.
                        if (append) paramsr = paramsr.Substring(1);
                        string[] fields = paramsr.Split(',');
                        int f = int.Parse(fields[0]);
                        int i = 0;
                        // Index text 1 maps to 0 and a missing second number also means 0; text
                        // such as "12,0" reaches setField as -1.
                        if (fields.Length > 1) i = int.Parse(fields[1]) - 1;
                        // A destination of 0 is treated as no destination and nothing is written.
                        if (f != 0) {
                            setField(f, i, append, val, true);
                        }
                    } else if (cmdtype.Equals("LTM")) //linked text machine: a machine value gets entered in a text field
                    {
                        // LTM parameters start with a one-digit method, a colon and a
                        // space-separated token list, e.g. "2:5 space 7"; text shorter than three
                        // characters, or without the colon as its second character, is ignored.
                        if (paramsr.Length >= 3) {
                            if (paramsr[1] == ':') {
                                // Only the single character before the colon is read as the
                                // method, so methods above 9 cannot be expressed in this format.
                                int method = int.Parse(paramsr.Substring(0, 1));
                                // Splitting on spaces means a token can never hold a literal
                                // space, which is why spaces and line breaks are written as words
                                // in the token list.
                                string[] vals2 = paramsr.Substring(2).Split(' ');
                                StringBuilder mname = new StringBuilder();
                                for (int i = 0; i < vals2.Length; i++) {
                                    // Numeric tokens are replaced by getMachineVal(method, n) and
                                    // other tokens are kept as text, so "2:5 space 7" yields
                                    // machine value 5, a space, then machine value 7. <space> and
                                    // <enter> are replaced before the bare words so their angle
                                    // brackets do not survive as stray characters.
                                    if (Utilities.isInt(vals2[i]))
                                        mname.Append(getMachineVal(method, int.Parse(vals2[i])));
                                    else
                                        mname.Append(vals2[i].Replace("<space>", " ").Replace("space", " ").Replace("<enter>", "\r\n").Replace("enter", "\r\n"));
                                }
                                // The assembled text goes through MedComp's Rx string helper, is
                                // trimmed and then replaces the target field's value.
                                string param = MedComp.fixRxString(mname.ToString());
                                setFieldVal(fid, param.Trim());
                            }
                        }
                    }
                    else if (cmdtype.Equals("LTRX"))
                    {
                        // LTRX pushes this field's value outward: parameters beginning with SPRX
                        // in any letter case go to setTextSP, everything else to setCLVal2, and
                        // both receive the upper-cased parameter text.
                        string val = getFieldVal(fid);
                        if (paramsr.ToUpper().StartsWith("SPRX"))
                        {
                            setTextSP(paramsr.ToUpper(), val);
                        }
                        else
                        {
                            setCLVal2(paramsr.ToUpper(), val);
                        }
                    }
                    else if (cmdtype.Equals("F8")) //linked F8: if any of the data comps have a field with value, a F8 defined selected
                    {
                        // F8 acts on the target's control only when the field has a default page;
                        // -1 means it has no place on a page, so findControl is not attempted.
                        Field fld = getField(fields, fid);
                        if (fld != null) {
                            int pageNum = fld.default_page;
                            if (pageNum != -1) {
                                object ctrl = findControl(fid, pageNum, null, null, null);//not found, outside of pages selected
                                // List text boxes get the same f8click their own shortcut handling
                                // would run, while a check box is simply checked; other control
                                // types are left alone.
                                if (ctrl is NORMETOListTextBox) {
                                    NORMETOListTextBox lb = (NORMETOListTextBox)ctrl;
                                    if (lb != null) {
                                        NORMETOListTextBox.f8click(lb);
                                    }
                                } else if (ctrl is CheckBox) {
                                    ((CheckBox)ctrl).Checked = true;
                                }
                            }
                        }
                    }
                    else if (cmdtype.Equals("STV")) //set text value: Just use value, but with * append the previous val. with linked you can have a *, in a textbox you cannot
                    {
                        // STV writes a literal value; a leading * keeps the field's existing text
                        // in front of the new one.
                        bool append = paramsr.StartsWith("*");
                        string prev = "";
                        Field fld = getField(fields, fid);
                        // For diagnosis targets the current text is stored in currentDiagText
                        // before anything changes, so it still holds the old value after the write
                        // below.
                        if (fld != null && fld.type == Field.FieldType.Diag) currentDiagText = getFieldVal(fid);
                        if (fld != null) {
                            if (append) {
                                paramsr = paramsr.Substring(1);
                                // Previous text gets a ", " separator unless it already ends with
                                // a comma after trimming: "Cataract" plus "*Glaucoma" gives
                                // "Cataract, Glaucoma", while "Cataract," plus "*Glaucoma" gives
                                // "Cataract,Glaucoma".
                                prev = getFieldVal(fid);
                                if (!String.IsNullOrEmpty(prev.Trim())) {
                                    if (!prev.Trim().EndsWith(",")) prev = prev.Trim() + ", ";
                                }
                                // When the focused text box is this field's own control, named mc_
                                // plus the fid, it is cleared after its text has been captured in
                                // prev, so the combined value is written into an empty box.
                                if (NORMETOTextBox.current_focus != null && NORMETOTextBox.current_focus.Name == "mc_" + fid) clearField(fid);
                            } else {
                                // Without *, only text entry, large text and staff fields are
                                // cleared first; other field types receive the new value through
                                // setFieldVal alone.
                                if (fld != null && (fld.type == Field.FieldType.TextEntry || fld.type == Field.FieldType.TextLarge || fld.type == Field.FieldType.Staff))
                                    clearField(fid);
                            }
                            // <useCustom> is 11 characters long; what follows it is a pattern
                            // expanded against the current patient by
                            // LinkedFields.getCustomPatString before being written.
                            if (paramsr.StartsWith("<useCustom>")) {
                                paramsr = paramsr.Substring(11);
                                AuditLog_RecordAction.AddWrapper wrap = null;
                                List<AuditLog_RecordAction.AddWrapper> wraps = null;
                                paramsr = LinkedFields.getCustomPatString(getPat(out wrap), paramsr, admin, true, null, ref wraps);
                            }
                            setFieldVal(fid, prev + paramsr);
                            // After the write, diagLeave or bill_leave is called on the target's
                            // control with null arguments, so the processing tied to leaving those
                            // field types also runs for values entered by a button.
                            if (fld.type == Field.FieldType.Diag) diagLeave(getMedCompControl(fld.fid), null);
                            else if (fld.type == Field.FieldType.BillCode) bill_leave(getMedCompControl(fld.fid), null);
                        }
                    } else if (cmdtype.Equals("PV") || cmdtype.Equals("*PV")) // Prev Value. ID field. get default value if any, otherwise use previous exam;
                    {
                        // PV and *PV pull a previous value into the target; the field needs a
                        // default page so its control can be found.
                        Field fld = getField(fields, fid);
                        if (fld != null) {
                            int pageNum = fld.default_page;
                            if (pageNum != -1) {
                                Control ctrl = findControl(fid, pageNum, null, null, null);
                                // Controls other than list boxes and numeric boxes fall back to
                                // importLastExam over the control's parent, with the control's own
                                // TabIndex given as both range bounds.
                                if (ctrl != null) {
                                    if (ctrl is NORMETOListTextBox) {
                                        NORMETOListTextBox lb = (NORMETOListTextBox)ctrl;
                                        // *PV with a record date asks setToDatePreviousVal for the
                                        // value as of that date; plain PV, or *PV without a date,
                                        // uses f10click instead.
                                        if (cmdtype.Equals("*PV") && pMedRecDate.HasValue)
                                            NORMETOListTextBox.setToDatePreviousVal(lb, pMedRecDate);
                                        else NORMETOListTextBox.f10click(lb);
                                        // fieldLinkData is called on the control after the value
                                        // changes, for list boxes and numeric boxes alike; the
                                        // importLastExam fallback does not call it.
                                        fieldLinkData(lb, null);
                                    } else if (ctrl is NORMETONumericUpDown) {
                                        NORMETONumericUpDown nup = (NORMETONumericUpDown)ctrl;
                                        if (cmdtype.Equals("*PV") && pMedRecDate.HasValue)
                                            NORMETONumericUpDown.setToDatePreviousVal(nup, pMedRecDate);
                                        else NORMETONumericUpDown.f10click(nup);
                                        fieldLinkData(nup, null);
                                    } else
                                        importLastExam(ctrl.Parent, ctrl.TabIndex, ctrl.TabIndex);
                                }
                            }
                        }
                    } else if (cmdtype.Equals("CT")) //current time
                        setFieldVal(fid, DateTime.Now.ToString("hh:mm tt"));
                    else if (cmdtype.Equals("CD")) //current day
                        setFieldVal(fid, DateTime.Now.ToString("MM/dd/yyyy"));
                    else if (cmdtype.Equals("STM")) //short term meds
                        setFieldVal(fid, getMedicationShortStr());
                    else if (cmdtype.Equals("STA")) //short term allergies
                        setFieldVal(fid, getAllergyShortStr());
                    else if (cmdtype.Equals("RemoveDiag")) //removes a diag code from the grid with a specific val
                    {
                        // RemoveDiag ignores the resolved target and scans every field: each
                        // diagnosis field with link_row 0 whose value equals the parameters
                        // exactly, case and spacing included, is emptied, so all matches are
                        // cleared, not only the first.
                        for (int i = 0; i < fields.Length; i++)
                            if (fields[i].type == Field.FieldType.Diag && fields[i].link_row == 0) {
                                string val = getFieldVal(fields[i].fid);
                                if (string.Equals(val, paramsr))
                                    setFieldVal(fields[i].fid, "");
                            }
                    } else if (cmdtype.Equals("SD")) //System DEFAULT -- voids any data returned for a given SD data value, and uses the current dates time ref
                    {
                        // SD fills the target from patient data; a leading * appends to the field
                        // instead of replacing it, and the rest of the parameters must be a
                        // number.
                        bool append = false;
                        if (paramsr.StartsWith("*")) {
                            append = true;
                            paramsr = paramsr.Substring(1);
                        }
                        // The number selects which patient value LinkedFields.getPatientValue
                        // returns; non-numeric text throws here and the outer catch logs it.
                        int dataField = int.Parse(paramsr);//PatDemog
                        AuditLog_RecordAction.AddWrapper wrap = null;
                        Patient pat = getPat(out wrap);
                        // Patient defaults are read once and shared by both referral lookups in
                        // the call below.
                        string[][] defaults = admin.readPatientDefaults();
                        // The call passes the patient's employee from the patient's u value,
                        // insurance slots 0 to 5 and the two referral records, and the result is
                        // written at index 0. C# evaluates arguments left to right, so wrap is
                        // replaced by each getProRefInfo out argument and only its last value,
                        // passed by ref, reaches the audit entry below.
                        setField(fid, 0, append, LinkedFields.getPatientValue(dataField, pat, admin.getEmployee(pat.getIntValue("u")), null, getInsurance(pat.getInsuranceNameWithPlan(0)),
                            getInsurance(pat.getInsuranceNameWithPlan(1)), getInsurance(pat.getInsuranceNameWithPlan(2)),
                            LinkedFields.getProRefInfo(pat.acctid, pat.getReferral(), defaults, true, out wrap), admin,
                            getInsurance(pat.getInsuranceNameWithPlan(3)),
                            getInsurance(pat.getInsuranceNameWithPlan(4)), getInsurance(pat.getInsuranceNameWithPlan(5)),
                            LinkedFields.getProRefInfo(pat.acctid, pat.getValue(Patient.pfields.referringDoc2), defaults, false, out wrap),
                            true, null, ref wrap));
                        // One Displaying audit entry is written using whatever wrap holds after
                        // getPatientValue returns.
                        AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying", (string)null);
                    } else if (cmdtype.Equals("PRX") || cmdtype.Equals("*PRX")) {
                        // PRX builds the target's text from comma-separated pieces; the commas are
                        // consumed by the split, so literal pieces are joined with nothing between
                        // them.
                        string[] strings = paramsr.Split(',');
                        StringBuilder builder = new StringBuilder();
                        for (var i = 0; i < strings.Length; i++) {
                            if (strings[i].Trim().StartsWith("SPRX")) {
                                strings[i] = strings[i].Trim();
                                int page = 1;
                                int val = 0;
                                // SPRX tokens carry an optional one-digit page and a number: "SPRX
                                // 7" reads page 1 and value 7, while "SPRX27" and "SPRX2 7" both
                                // read page 2 and value 7. A bare "SPRX" has no fifth character,
                                // so indexing it throws and the outer catch ends the command.
                                if (strings[i].Length > 4 && strings[i][4] == ' ') val = int.Parse(strings[i].Substring(4).Trim());
                                else {
                                    page = int.Parse(strings[i][4].ToString());
                                    val = int.Parse(strings[i].Substring(5).Trim());
                                }
                                builder.Append(getTextSP(page, val));
                            } else if (strings[i].Trim().StartsWith("CL")) {
                                strings[i] = strings[i].Trim();
                                builder.Append(getCLVal2(strings[i]));
                            } else {
                                builder.Append(strings[i]);
                            }
                        }
                        // The assembled text replaces the target's value; *PRX is accepted as a
                        // type but handled exactly like PRX in this branch.
                        setFieldVal(fid, builder.ToString());
                    } else if (cmdtype.Equals("EQUATION")) {
                        // EQUATION substitutes field values into the parameter text, evaluates the
                        // result and stores it; it runs only when the target field has a default
                        // page.
                        Field fld = getField(fields, fid);
                        if (fld != null) {
                            int pageNum = fld.default_page;
                            if (pageNum != -1) {
                                // The index parameter is reused as the scan position of the next
                                // '<', so its incoming value is no longer available in this
                                // branch.
                                index = paramsr.IndexOf('<');
                                while (index != -1) {
                                    // The closing bracket is searched from the start of the text;
                                    // when none remains the whole command stops without writing
                                    // anything.
                                    int index2 = paramsr.IndexOf('>');
                                    if (index2 == -1) {
                                        return;
                                    }
                                    string fields = paramsr.Substring(index + 1, index2 - index - 1);
                                    // Only numeric tags such as <14> are treated as field
                                    // references.
                                    if (Utilities.isInt(fields)) {
                                        try {
                                            Field f = getField(this.fields, int.Parse(fields));
                                            // A tag naming an unknown field, or one without a
                                            // page, aborts the equation with a log line, so
                                            // nothing partial is evaluated.
                                            if (f == null || f.default_page == -1) {
                                                Logger.Write("Bad Equation, missing Field " + fields);
                                                return;
                                            }
                                            Control c = findControl(f.fid, f.default_page, null, null, null);
                                            if (c == null || !(c is Control))
                                                return;
                                            DateTime newTime = DateTime.MinValue;
                                            // Text without a dot that parses as a date or time is
                                            // turned into minutes since midnight, so "1:30 PM"
                                            // becomes 13 * 60 + 30 = 810. Text containing a dot,
                                            // such as "1.5", skips the date test and is
                                            // substituted as written.
                                            if (!c.Text.Contains(".") && DateTime.TryParse(c.Text, out newTime)) {
                                                paramsr = paramsr.Substring(0, index) + ((newTime.Hour * 60) + newTime.Minute) + paramsr.Substring(index2 + 1);
                                            } else {
                                                // A blank referenced field aborts the equation and
                                                // logs the field's number, text and description.
                                                if (c.Text.Equals("")) {
                                                    Logger.Write("Equation Field Cannot be blank [Field " + fields + ": " + f.text + " " + f.desc + "]");
                                                    return;
                                                }
                                                string val = c.Text;
                                                // Any '<' inside a substituted value is changed to
                                                // '_' so the next IndexOf('<') cannot land inside
                                                // inserted text and read it as another tag.
                                                if (val.Contains("<")) {
                                                    val = val.Replace('<', '_');
                                                }
                                                paramsr = paramsr.Substring(0, index) + val + paramsr.Substring(index2 + 1);
                                            }
                                        } catch (Exception ex) {
                                            // A failure on one tag is logged and scanning carries
                                            // on with the next '<' search.
                                            Logger.WriteError(ex);
                                        }
                                    }
                                    index = paramsr.IndexOf('<');
                                }
                                // Once no '<' remains, the text is passed through
                                // invPage_edit_frame's equation helper; an empty result means
                                // there is nothing to evaluate and the field is left alone,
                                // otherwise admin.getExpr evaluates it and setField stores the
                                // result with append set.
                                string eq = invPage_edit_frame.fixEquation(paramsr);
                                if (!eq.Equals("")) {
                                    //execute the equation
                                    setField(fid, 0, true, admin.getExpr(eq));
                                }
                            }
                        }
                    } else if (cmdtype.Equals("CL")) //Open external file
                    {
                        // CL starts an outside program: a leading quoted part is the file and the
                        // rest are arguments, so "\"viewer.exe\" /open" starts viewer.exe with
                        // "/open". Without quotes the whole parameter text is the file with no
                        // arguments, and an opening quote with no closing one stays in the file
                        // name.
                        string val = paramsr;
                        string arg = "";
                        if (paramsr.StartsWith("\"")) {
                            int temp = paramsr.IndexOf('"', 1);
                            if (temp != -1) {
                                val = paramsr.Substring(1, temp - 1);
                                arg = paramsr.Substring(temp + 1).Trim();
                            }
                        }
                        System.Diagnostics.Process.Start(val, arg);
                    } else if (cmdtype.Equals("SPF") || cmdtype.Equals("*SPF")) // Specific Fields
                    {
                        // SPF copies a stored value from earlier records. The * in the parameters
                        // means append, while the * in the command type (*SPF) limits the search
                        // to records dated on the record date.
                        bool append = paramsr.StartsWith("*");
                        if (append) {
                            paramsr = paramsr.Substring(1);
                        }
                        // The number parsed from the parameters is the key passed to
                        // comps[i].getValue.
                        int pageNum = int.Parse(paramsr);
                        for (int i = 0; i < comps.Length; i++) {
                            if (cmdtype.StartsWith("*") && pMedRecDate.HasValue) {
                                // Records are compared by calendar date only, so a record at any
                                // time of day on the record date matches; without a record date
                                // *SPF looks at every record like SPF.
                                DateTime medRecDate = pMedRecDate.Value.Date;
                                if (DateTime.Compare(medRecDate, comps[i].startDateTime.Value.Date) != 0)
                                    continue;
                            }
                            // comps is walked in stored order and the first non-empty value wins;
                            // null and empty both count as missing, and if no record has a value
                            // the target is left unchanged.
                            string val = comps[i].getValue(pageNum);
                            if (val != null && !string.Equals(val, "")) {
                                setField(fid, 0, append, val, true);
                                break;
                            }
                        }
                    } else if (cmdtype.Equals("GOTO")) // GOTO Tab
                    {
                        // GOTO takes a 1-based tab number; non-numeric text or 0 leaves tabNum at
                        // 0 and nothing happens.
                        int tabNum = 0;
                        int.TryParse(paramsr, out tabNum);
                        if (tabNum != 0 && tabNum - 1 <= tabControl1.TabCount) {
                            tabControl1.SelectedIndex = tabNum - 1;

                            TabPage p = tabControl1.SelectedTab;
                            // findControl is asked for the target on the selected tab's index, and
                            // focus moves only if the control is found there.
                            Control c = findControl(fid, tabNum - 1, null, null, null);
                            if (c != null)
                                c.Focus();

                            const int TAB_EMPTY_SIZE = 100;
                            // AutoScrollPosition reads back negative while the page is scrolled,
                            // and the offset treats c.Location.Y as relative to the page's visible
                            // area, so Y - AutoScrollPosition.Y is the control's position on the
                            // whole page. A control within 100 pixels of the top is scrolled to
                            // 100 pixels down: Y = 40 at scroll -300 gives 240.
                            if (c != null && c.Location.Y < TAB_EMPTY_SIZE && p.AutoScrollPosition.Y != 0) {
                                int val = -1 * TAB_EMPTY_SIZE + c.Location.Y - p.AutoScrollPosition.Y;
                                // A control near the very top of the page gives a negative offset,
                                // which is clamped to 0, the top of the page.
                                if (val < 0) {
                                    val = 0;
                                }
                                p.AutoScrollPosition = new Point(p.AutoScrollPosition.X, val);
                            } else if (c != null && c.Location.Y > 250) {
                                // A control lower than 250 pixels is brought to 216 pixels below
                                // the top: Y = 400 with no scroll gives a scroll offset of 184.
                                p.AutoScrollPosition = new Point(p.AutoScrollPosition.X, -216 + c.Location.Y - p.AutoScrollPosition.Y);
                            }
                        }
                    } else if (cmdtype.Equals("RBC")) // Radio Button Commands
                    {
                        // RBC only applies to radio button fields; for any other field type, or an
                        // unknown field, the press ends here.
                        Field fld = getField(fields, fid);
                        if (fld == null || fld.type != Field.FieldType.Radio_Button) return;

                        // Each row from getF9s is one command already split into parts, and
                        // ordinary rows are run through runButtonCommands with the same index and
                        // record date.
                        string[][] e = getF9s(f9s, fid);
                        for (int i = 0; i < e.Length; i++) {
                            if (!e[i][0].StartsWith("If Then : ".Trim()))
                                runButtonCommands(e[i], index, pMedRecDate);
                            else if (!isTrue(e[i])) {
                                for (int j = i + 1; j < e.Length; j++) {
                                    i++;
                                    if (!e[j][0].StartsWith("If Then : ".Trim()))
                                        break;
                                }
                            }
                        }
                    } else if (cmdtype.Equals("SF")) //switch field values
                    {
                        // SF swaps the values of the target and of the field whose number is in
                        // the parameters; both must exist and neither may be one of the nine field
                        // types excluded in these tests.
                        Field f = getField(fields, fid);
                        if (f != null && !f.type.Equals(Field.FieldType.MachineInput) && !f.type.Equals(Field.FieldType.SectionSeparater)
                            && !f.type.Equals(Field.FieldType.Radio_Button) && !f.type.Equals(Field.FieldType.CheckList)
                            && !f.type.Equals(Field.FieldType.Spectacles_RX) && !f.type.Equals(Field.FieldType.ContactLens_RX)
                            && !f.type.Equals(Field.FieldType.CL_Grid) && !f.type.Equals(Field.FieldType.MedRecItems) 
                            && !f.type.Equals(Field.FieldType.Signature)) {
                            Field f2 = getField(fields, int.Parse(paramsr));
                            if (f2 != null && !f2.type.Equals(Field.FieldType.MachineInput) && !f2.type.Equals(Field.FieldType.SectionSeparater)
                                && !f2.type.Equals(Field.FieldType.Radio_Button) && !f2.type.Equals(Field.FieldType.CheckList)
                                && !f2.type.Equals(Field.FieldType.Spectacles_RX) && !f2.type.Equals(Field.FieldType.ContactLens_RX)
                                && !f2.type.Equals(Field.FieldType.CL_Grid) && !f2.type.Equals(Field.FieldType.MedRecItems)
                            && !f2.type.Equals(Field.FieldType.Signature)) {
                                // The target's value is held in temp before being overwritten, so
                                // the two fields exchange values; if either check fails neither
                                // field changes.
                                string temp = getFieldVal(f.fid);
                                setFieldVal(f.fid, getFieldVal(f2.fid));
                                setFieldVal(f2.fid, temp);
                            }
                        }
                    } else if (cmdtype.Equals("SPD")) //set to the date of the first med comp
                    {
                        // With no records nothing is written; otherwise comps[0]'s start date is
                        // shown through displayDate, so the result depends on the order comps is
                        // kept in.
                        if (comps.Length > 0)
                            setFieldVal(fid, NORMETOAdmin.displayDate(comps[0].startDateTime));
                    } else if (cmdtype.Equals("PromptDiag")) {
                        // PromptDiag builds a choice list from comma-separated terms: a term that
                        // matches one code adds that code, otherwise every code getDiagCodes
                        // returns for the term is added, and a term matching nothing adds nothing.
                        List<DiagCode> opts = new List<DiagCode>();
                        string[] vals2 = paramsr.Split(',');
                        for (int i = 0; i < vals2.Length; i++) {
                            DiagCode pdc1 = getDiagCode(vals2[i].Trim());
                            if (pdc1 != null) opts.Add(pdc1);
                            else {
                                DiagCode[] pdcs = getDiagCodes(vals2[i].Trim());
                                if (pdcs != null && pdcs.Length > 0) opts.AddRange(pdcs);
                            }
                        }
                        // Each returned code is fed back as an FDiag STV command, so it lands in
                        // the next blank diagnosis field through the normal STV path, diagnosis
                        // leave handling included; a null result adds nothing.
                        DiagCode[] res = Callaren.pqrsPrompt.getResults(opts.ToArray(), "Please Select The Diagnosis Code", "Diagnosis List Prompt");
                        if (res != null) {
                            for (int i = 0; i < res.Length; i++) {
                                string[] vals3 = new string[] { "FDiag", "STV", res[i].code };
                                runButtonCommands(vals3, 0, null);
                            }
                        }
                    } else if (cmdtype.Equals("CP")) //complete command unavoidable
                    {
                        // CP dispatches on the whole parameter text, and many branches read their
                        // settings from the raw target text with CNIcomponent.getStrFromXML, using
                        // it as link XML. The dispatch is split into separate if chains (Recall
                        // and Picture List, then CL Search, then the rest), and the values are
                        // distinct, so at most one branch runs.
                        if (paramsr.Equals("Recall")) {
                            new recall_pu(admin, acctid, false, null);
                        } else if (paramsr.Equals("Picture List")) {
                            // Picture List builds a form around a NORMETOPicPanel, 40 pixels wider
                            // and 60 taller than the panel, with the panel placed at 10,10 and
                            // anchored on all sides so it resizes with the form.
                            Form panelForm = new Form();
                            NORMETOPicPanel panel = new NORMETOPicPanel();
                            panel.Init(acctid);
                            panelForm.Text = "GarteLix Picture List";
                            panelForm.Icon = FindForm().Icon;
                            panelForm.Font = new System.Drawing.Font("Ariel", 8, System.Drawing.FontStyle.Regular);
                            panelForm.MaximizeBox = true;
                            panelForm.Size = new System.Drawing.Size(panel.Size.Width + 40, panel.Size.Height + 60);
                            panelForm.Controls.Add(panel);
                            // Rotation is offered through a context menu on the panel whose items
                            // call this page's rotatePicRight and rotatePicLeft handlers.
                            ContextMenu cm = new ContextMenu();
                            cm.MenuItems.Add("Rotate Image Right", new System.EventHandler(this.rotatePicRight));
                            cm.MenuItems.Add("Rotate Image Left", new System.EventHandler(this.rotatePicLeft));
                            panel.ContextMenu = cm;
                            panel.Location = new Point(10, 10);
                            panel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                            panel.redraw();
                            // Show is modeless, so the record page stays usable while the list is
                            // open.
                            panelForm.Show();
                            panelForm.Focus();
                        }
                        if (paramsr.Equals("CL Search")) {
                            // The catalog key in the link XML is parsed case-insensitively into a
                            // product type. When it is missing or invalid and useABBConcise's Tag
                            // is false, the four flags are tested in order and the last true one
                            // wins; when that Tag is true pt keeps its default.
                            string val = CNIcomponent.getStrFromXML(field, "catalog");
                            CLProduct.ProductType pt = default(CLProduct.ProductType);
                            if (String.IsNullOrEmpty(val) || !Enum.TryParse(val, true, out pt))
                                if (!(bool)useABBConcise.Tag) {
                                    if ((bool)useOGP.Tag) pt = CLProduct.ProductType.CLASSIC;
                                    if ((bool)useEdr.Tag) pt = CLProduct.ProductType.BLENDZ_SELFVISION;
                                    if ((bool)useWIS.Tag) pt = CLProduct.ProductType.WIS;
                                    if ((bool)useCLX.Tag) pt = CLProduct.ProductType.CLX;
                                }
                            // fillContactCP is handed to the search window as its
                            // searchEventHandler, with both eyes, the medrec mode and
                            // previousfoundCL; the raw link text is kept on the window's Tag.
                            Callaren.searchCL search = new Callaren.searchCL(admin, new searchEventHandler(fillContactCP), null, pt, searchEventArgs.eyeType.Both, searchEventArgs.mode.medrec, previousfoundCL);
                            search.Tag = field;
                        }
                        // Several CP values below simply call an existing click handler of this
                        // page with null sender and arguments, running the same code as clicking
                        // that control.
                        if (paramsr.Equals("Code Convert")) new Callaren.diagConverter(new System.EventHandler(addDiagCode));
                        else if (paramsr.Equals("Alt-F8 Key")) importLastExam_Click(null, null);
                        else if (paramsr.Equals("Alt-F10 Key")) importLastValue_Click(null, null);
                        else if (paramsr.Equals("Alt-F11 Key")) importLastRecordValue_Click(null, null);
                        else if (paramsr.Equals("Contact RX")) button22_Click(null, null);
                        else if (paramsr.Equals("Contact Order")) {
                            // The contact lens RX edit is saved and secretSave runs before the
                            // order window is built, so printCLorder is given editCLxml and
                            // currentCLtab after both saves.
                            saveEditCLRX(false);
                            secretSave(false);
                            new printCLorder(admin, Utilities.current_acctid, this.editCLxml, false, false, this.currentCLtab, getDoctorID(), getMedRecDate(), alAddWrapMcrx);
                        } else if (paramsr.Equals("EyeCor")) {
                            // The local install folder, the data folder and the program name are
                            // read separately; the exchange file is written into the data folder
                            // before the program is started from the install folder, and DebugMode
                            // shows each value in a message box.
                            string eyecorlocal = getEyeCorLocal();
                            if (NORMETOAdmin.DebugMode) MessageBox.Show("EyeCorLocal=" + eyecorlocal);

                            string eyecorpath = getEyeCorDir();
                            if (NORMETOAdmin.DebugMode) MessageBox.Show("EyeCorPath=" + eyecorpath);

                            string eyecorComp = getEyeCorExec();
                            writeEyeCorFile(eyecorpath);
                            // An ini switch can suppress the launch, in which case only the
                            // exchange file is written.
                            if (!NORMETOAdmin.getBoolIniVal("EyeCorDisableStart")) {
                                if (NORMETOAdmin.DebugMode) MessageBox.Show(eyecorlocal + "\\" + eyecorComp);
                                System.Diagnostics.Process.Start(eyecorlocal + "\\" + eyecorComp);
                            }
                            // The process's current directory is reset to rootDir afterwards,
                            // whether or not the program was started.
                            Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
            } else if (paramsr.Equals("EyeCor - Import IR")) {
                bool showlocation = false;
                // getIniFileExec yields the path of the file to import; null ends the branch, and
                // a path that does not exist gets a message instead of an import.
                string f = getIniFileExec("EyeCorIR", getEyeCorDir(), "FromEyeCorExam.ini", "EyeCor File To Import", ref showlocation);
                if (f == null) return;

                if (!System.IO.File.Exists(f))
                    MessageBox.Show("File: " + f + " doesn't exist");
                else {
                    AuditLog_RecordAction.AddWrapper wrap = null;
                    Patient pat = getPat(out wrap);
                    AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to EyeCor import file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                    // The file and the patient go to recPage_eyeCorIR.getResults; each returned
                    // row is one set of values to place, and null ends the branch with nothing
                    // imported.
                    string[][] imports = recPage_eyeCorIR.getResults(f, pat);
                    if (imports == null) return;

                    DataTable dt = Utilities.getEyeCorDataTable();
                    // The link text itself is the XML for the mapping table and is read as ASCII,
                    // so any non-ASCII character in it becomes '?'. Each table row lists, in its
                    // pattern columns, the field ids that one import row fills.
                    byte[] byteArray = Encoding.ASCII.GetBytes(field);
                    MemoryStream stream = new MemoryStream(byteArray);
                    dt.ReadXml(stream);
                    for (int i = 0; i < imports.Length; i++) {
                        int row = -1;
                        // For each import row, the first table row whose referenced fields are all
                        // still blank is chosen. Filling that row's fields below makes it
                        // unavailable, so the next import row moves on to the next table row.
                        for (int j = 0; row == -1 && j < dt.Rows.Count; j++) {
                            bool found = false;
                            bool availTest = false;
                            for (int z = 0; z < Utilities.EyeCorIRpatterns.Length; z++) {
                                string val = dt.Rows[j][Utilities.EyeCorIRpatterns[z]].ToString();
                                if (!val.Equals("")) {
                                    // A blank or non-numeric cell, which TryParse turns into 0, is
                                    // not a field reference and is ignored.
                                    int e = 0; int.TryParse(val, out e);
                                    if (e != 0) {
                                        found = true;
                                        string fieldval = getFieldVal(e);
                                        if (!fieldval.Equals("")) {
                                            availTest = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            // A row needs at least one field reference (found) and no filled field
                            // (availTest) to be chosen; rows with no references at all are passed
                            // over.
                            if (found && !availTest)
                                row = j;
                        }
                        if (row == -1) {
                            // Running out of free rows stops the whole import; rows already placed
                            // stay in their fields.
                            MessageBox.Show("Unable to import IR, no available space is configured for import");
                            return;
                        }
                        for (int z = 0; z < Utilities.EyeCorIRpatternCols.Length; z++) {
                            string val = dt.Rows[row][Utilities.EyeCorIRpatterns[z]].ToString();
                            if (!val.Equals("")) {
                                int e = 0; int.TryParse(val, out e);
                                if (e != 0) {

                                    // Column z of the chosen row names the field that receives
                                    // imports[i][z], replacing any value there.
                                    setField(e, 0, false, imports[i][z]);
                                }
                            }
                        }
                    }
                }
                            
            } else if (paramsr.Equals("Files")) button2_Click(null, null);
                        else if (paramsr.Equals("Frame Page")) {
                            // The spectacle RX edit is saved first, so the frames page receives
                            // editSPxml and currentSPtab after that save, along with a new MedComp
                            // built for this patient, record date and doctor.
                            saveEditSPrx();
                            new framesPage(admin, acctid, this.editSPxml, this.currentSPtab, -1, getDoctorID(), new MedComp(acctid, getMedRecDate(), getDoctorID(), null), alAddWrapMcrx);
                        }
                        else if (paramsr.Equals("Imacam")) {
                            // This writes a value under HKEY_LOCAL_MACHINE, which needs write
                            // access to that hive; without it the call throws and the outer catch
                            // ends the command.
                            Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\GarteLix").SetValue("Medical Records", "Crystal Medical Records");

                            //Check if file exsits
                            string file = @"C:\ProgramData\Carolina Ophalmics\Imacam\EMRFILE.XML";
                            // An ini value, when set, replaces the default location of the
                            // exchange XML; a missing file stops the branch with a message.
                            if (!String.IsNullOrEmpty(NORMETOAdmin.getIniValue("Imacam"))) file = NORMETOAdmin.getIniValue("Imacam");
                            if (!File.Exists(file)) {
                                MessageBox.Show("No File found " + file);
                                return;
                            }
                            string SharedFolderName = "";
                            string InstallFolderName = "";
                            try {
                                XmlDocument xmlDoc = new XmlDocument();
                                // With XmlResolver set to null the loader resolves no external
                                // DTDs or entities while reading the file.
                                xmlDoc.XmlResolver = null;
                                xmlDoc.Load(file);
                                // Both folder names come from attributes of two child elements of
                                // the root; a missing element or attribute throws, which is
                                // reported as an XML read error and ends the branch.
                                SharedFolderName = xmlDoc.DocumentElement.SelectSingleNode("ImacamSharedFolder").Attributes["SharedFolder"].Value;
                                InstallFolderName = xmlDoc.DocumentElement.SelectSingleNode("LocalImacamInstallFolder").Attributes["InstallationFolder"].Value;

                            }
                            catch (Exception e) {
                                MessageBox.Show("Error with reading XML");
                                return;
                            }




                            //Delete file B as we don't care about it
                            try {
                                // The folder value is joined by plain concatenation, so it must
                                // end with a path separator; any error from the delete is
                                // swallowed and the export carries on.
                                File.Delete(SharedFolderName + "B.XML");
                            }
                            catch (Exception ee) {
                                //We don't care about what the deleted doesn't work... it means it doesn't exist
                            }

                            //Create a new document
                            XmlDocument newXmlDocument = new XmlDocument();
                            newXmlDocument.CreateElement("document");
                            //Create a new node
                            XmlElement NewNode = newXmlDocument.CreateElement("patient");

                            //Create all the attributes
                            string[] Attributes = new string[7] { "first_name", "last_name", "gender", "birthdate", "emr_id", "file_number", "ic_id" };
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            // Reading the patient's demographics for the outside program is
                            // recorded as a Copying action with the Identifier sub-type, as the
                            // other export branches here do.
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to Imacam utility input file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                            // Sex is coded as "1" for M, "2" for F and "0" otherwise; each value
                            // pairs with the attribute name at the same position in Attributes.
                            string[] Values = new string[6] {pat.patient_first_name, pat.patient_last_name,
                                                                    (pat.patient_sex == 'M'?"1":(pat.patient_sex == 'F'?"2":"0")),
                                                                        NORMETOAdmin.displayDate(pat.birthday),
                                                                        ""+pat.acctid,
                                                                        ""};
                            for (int i = 0; i < Attributes.Length; i++) {
                                //Add the attributes
                                XmlAttribute att = newXmlDocument.CreateAttribute(Attributes[i]);
                                att.Value = Values[i];
                                NewNode.Attributes.Append(att);
                            }
                            // The new document is saved as A.XML in the same shared folder, again
                            // joined by plain string concatenation.
                            newXmlDocument.Save(SharedFolderName + "A.XML");
                            //Use GarteLix to tell Imacam to check for a a file and load it.
                            IntPtr hwnd = NORMETOAdmin.FindWindow(null, "Imacam");
                            if (hwnd.ToInt32() == 0)
                                MessageBox.Show("Can not find the Imacam software, please start Imacam");
                            else {
                                // RegisterWindowMessage returns the same id for the same name in
                                // every process, which is how both programs agree on the message
                                // then sent with SendMessage.
                                uint IimacamID = NORMETOAdmin.RegisterWindowMessage("EMRTOIMACAM");
                                NORMETOAdmin.SendMessage(hwnd.ToInt32(), (int)IimacamID, 0, 0xc8d1);
                            }
                        } else if (paramsr.Equals("ImageNet Capture")) {
                            // The capture and view variants share one pattern: an exchange file
                            // under rootDir, the program from an ini value or a fixed default
                            // path, and writeImageNetFile with a mode number. Only when that write
                            // returns true is the file passed as an @-prefixed argument; otherwise
                            // the program starts with no arguments.
                            string fn = NORMETOAdmin.rootDir + "\\imagenetcap.pat";
                            string prog = NORMETOAdmin.getIniValue("Imagenet");
                            if (prog == null || prog.Equals("")) {
                                prog = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGEnet.exe";
                            }

                            string arg = null;//"/s"
                            if (writeImageNetFile(fn, 0))
                                arg = "@" + fn;
                            System.Diagnostics.Process.Start(prog, arg);
                        } else if (paramsr.Equals("ImageNet Lite Capture")) {
                            // Same steps as the branch above with mode 0, but reading the ImageLit
                            // ini key and using its own .pat file under rootDir.
                            string fn = NORMETOAdmin.rootDir + "\\imagelitcap.pat";
                            string prog = NORMETOAdmin.getIniValue("ImageLit");
                            if (prog == null || prog.Equals("")) {
                                prog = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGElit.exe";
                            }

                            string arg = null;//"/s"
                            if (writeImageNetFile(fn, 0))
                                arg = "@" + fn;
                            System.Diagnostics.Process.Start(prog, arg);
                        } else if (paramsr.Equals("ImageNet Lite Capture 2")) {
                            string fn = NORMETOAdmin.rootDir + "\\imagelitcap.pat";
                            string prog = NORMETOAdmin.getIniValue("ImageLit");
                            if (prog == null || prog.Equals("")) {
                                prog = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGElit.exe";
                            }

                            string arg = null;//"/s"
                            // Differs from the branch above only in the mode passed to
                            // writeImageNetFile, 2 instead of 0.
                            if (writeImageNetFile(fn, 2))
                                arg = "@" + fn;
                            System.Diagnostics.Process.Start(prog, arg);
                        } else if (paramsr.Equals("EyeScape")) // if (args[0].Equals("EyeScape"))
                        {
                            string dir = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Synemed\\EyeScapeNE").GetValue("InstallationDirectory", "C:\\Program Files (x86)\\Synemed\\EyescapeNE") + "";
                            StringBuilder filecontents = new StringBuilder();

                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to EyeScape utility input file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });

                            filecontents.Append("[PatInfo]\r\n");
                            filecontents.Append("LastName=" + pat.patient_last_name + "\r\n");
                            filecontents.Append("FirstName=" + pat.patient_first_name + "\r\n");
                            filecontents.Append("ID=" + pat.acctid + "\r\n");
                            filecontents.Append("DOB=" + NORMETOAdmin.displayDate(pat.birthday) + "\r\n");
                            filecontents.Append("SEX=" + pat.patient_sex);

                            File.WriteAllText(dir + "\\PATINFO.TXT", filecontents.ToString());
                            if (!File.Exists(dir + "\\RUNNING.FLG")) {
                                if (File.Exists(dir + "\\EyeScapeNE.exe")) System.Diagnostics.Process.Start(dir + "\\EyeScapeNE.exe");
                                else if (File.Exists(dir + "\\EyeScapeAE.exe")) System.Diagnostics.Process.Start(dir + "\\EyeScapeAE.exe");
                                else MessageBox.Show("Unable to find EyescapeNE.exe or EyescapeAE.exe in " + dir);
                            } else {
                                admin.windowMaximize("EyeScape");
                                admin.windowMaximize("EyeScapeNE");
                            }
                        } else if (paramsr.Equals("ImageNet View")) {
                            string fn = NORMETOAdmin.rootDir + "\\imagenetview.pat";
                            string prog = NORMETOAdmin.getIniValue("Imagenet");
                            if (prog == null || prog.Equals("")) {
                                prog = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGEnet.exe";
                            }

                            string arg = null;//"/s"
                            // The view variants use mode 1 and their own .pat files; everything
                            // else matches the capture branches.
                            if (writeImageNetFile(fn, 1))
                                arg = "@" + fn;
                            System.Diagnostics.Process.Start(prog, arg);
                        } else if (paramsr.Equals("ImageNet Lite View")) {
                            string fn = NORMETOAdmin.rootDir + "\\imagelitview.pat";
                            string prog = NORMETOAdmin.getIniValue("ImageLit");
                            if (prog == null || prog.Equals("")) {
                                prog = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGElit.exe";
                            }

                            string arg = null;//"/s"
                            if (writeImageNetFile(fn, 1))
                                arg = "@" + fn;
                            System.Diagnostics.Process.Start(prog, arg);
                        } else if (paramsr.Equals("ImageNet Lite View 2")) {
                            string fn = NORMETOAdmin.rootDir + "\\imagelitview.pat";
                            string prog = NORMETOAdmin.getIniValue("ImageLit");
                            if (prog == null || prog.Equals("")) {
                                prog = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGElit.exe";
                            }

                            string arg = null;//"/s"
                            // Differs from the view branch above only in the mode passed to
                            // writeImageNetFile, 3 instead of 1.
                            if (writeImageNetFile(fn, 3))
                                arg = "@" + fn;
                            System.Diagnostics.Process.Start(prog, arg);
                        } else if (paramsr.Equals("ImageNet6 Capture")) {
                            string prog = NORMETOAdmin.getIniValue("Imagenet");
                            // Here the exchange file path can also come from an ini value; the
                            // write result is not checked, and both the program and the file path
                            // are wrapped in double quotes before the start, so a file path with
                            // spaces stays one argument.
                            string fn =NORMETOAdmin.getIniValue("ImageNetCapFile");
                            if (String.IsNullOrEmpty(fn))
                                fn = NORMETOAdmin.rootDir + "\\imagenetcap.pat";
                            if (prog == null || prog.Equals("")) {
                                prog = "C:\\Program Files (x86)\\Topcon\\Imagenet6link\\imagenet6link.exe";
                            }

                            writeImageNetFile(fn, 4);
                            prog = "\"" + prog + "\"";
                            fn = "\"" + fn + "\"";
                            System.Diagnostics.Process.Start(prog, fn);
                        } else if (paramsr.Equals("ImageNet6 Get File")) {
                            // The folder comes from the ImageNetFolder ini value, falling back to
                            // the a value read from paramsr.
                            string folder = NORMETOAdmin.getIniValue("ImageNetFolder");
                            if (String.IsNullOrEmpty(folder))
                                folder = CNIcomponent.getStrFromXML(paramsr, "a");
                            // The result of getLatestFile over the folder with the * pattern is
                            // opened through runThread and then passed to add_file_pu under the
                            // ImageNet label, with each step logged.
                            string Result = normeto.libs.File.getLatestFile(folder, "*");
                            Logger.Write("Running file " + Result);
                            NORMETOAdmin.runThread(Result, null);
                            Logger.Write("Prompt Add file " + Result);
                            new Callaren.add_file_pu(admin, acctid, 0, Result, "ImageNet", true, true, true, false, true, null);

                        } else if (paramsr.Equals("Nidek NAVIS-EX")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to Nidek utility command", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });

                            // With the NavisDebug ini flag on, message boxes show each step's
                            // values; they change nothing else.
                            if (NORMETOAdmin.getBoolIniVal("NavisDebug")) {
                                MessageBox.Show("Running navis");
                            }



                            string prog = NORMETOAdmin.getIniValue("Navis");
                            if (prog == null || prog.Equals("")) {
                                prog = "C:\\NAVIS-EX\\Navigator\\Navigator.exe";
                            }
                            string stringDate = "";
                            try {
                                if (NORMETOAdmin.getBoolIniVal("NavisDebug")) {
                                    MessageBox.Show("command=" + prog);
                                }

                                string inidate = NORMETOAdmin.getIniValue("NavisDate");
                                if (NORMETOAdmin.getBoolIniVal("NavisDebug")) {
                                    MessageBox.Show("NavisDate=" + inidate);
                                }

                                string patBirthday = NORMETOAdmin.displayDate(pat.birthday);
                                // A NavisDate ini value is used as a DateTime format string for
                                // the birthday, e.g. "yyyyMMdd". Without it the displayed date is
                                // split on backslashes and, when there are three parts, reordered
                                // from a\b\c to c\a\b; with the format set but no birthday,
                                // displayDate's text is kept.
                                if (inidate != null && !"".Equals(inidate)) {
                                    if (pat.birthday != null) {
                                        patBirthday = ((DateTime)pat.birthday).ToString(inidate);
                                    }

                                } else {
                                    string[] patBirth = patBirthday.Split('\\');
                                    if (patBirth.Length == 3) {
                                        patBirthday = patBirth[2] + '\\' + patBirth[0] + '\\' + patBirth[1];
                                    }
                                }


                                // Gender is "2" for F and "1" for every other value, including
                                // unknown.
                                string gender = "1";
                                if (pat.patient_sex == 'F') {
                                    gender = "2";
                                }
                                // The argument is one comma-joined list: acctid, last name, first
                                // name, gender code and birthday.
                                stringDate = pat.acctid + "," + pat.patient_last_name + "," + pat.patient_first_name + "," + gender + "," + patBirthday;

                                if (NORMETOAdmin.getBoolIniVal("NavisDebug")) {
                                    MessageBox.Show("args=" + stringDate);
                                }



                            } catch (Exception e) {
                                // An exception while building the argument is logged, and the
                                // program below still starts, with an empty argument string when
                                // the failure came before it was built.
                                Logger.WriteError(e);
                            }
                            System.Diagnostics.Process.Start(prog, stringDate);
                        } else if (paramsr.Equals("Pictures")) button11_Click(null, null);
                        else if (paramsr.Equals("Post Letters")) button10_Click(field, null);
                        else if (paramsr.Equals("Routing Slip")) button9_Click(null, null);
                        else if (paramsr.Equals("Spectacle RX")) button21_Click(null, null);
                        else if (paramsr.Equals("Shift-F8 Key")) allF8_Click(null, null);
                        else if (paramsr.StartsWith("Import Machine ")) {
                            // The command is Import Machine followed by a 1-based number; the text
                            // before the number, trailing space included, is 15 characters, so
                            // "Import Machine 2" runs importMachine on importMachsMI[1].
                            int num = int.Parse(paramsr.Substring(15));
                            importMachine(importMachsMI[num - 1], null);
                        } else if (paramsr.Equals("Alerts")) btnQKAlerts_Click(null, null);
                        else if (paramsr.Equals("Allergy Add")) {
                            new repPage_AllergyAdd(admin, acctid, updateDrugAllergy, null).Show();
                        } else if (paramsr.Equals("Allergy History")) {
                            new repPage_AllergyHist(admin, acctid).Show();
                        } else if (paramsr.Equals("Chart - Growth")) {
                            // saveAuto runs before the records are loaded with admin.getMedComp,
                            // so the chart is built from what is stored after that save.
                            saveAuto(null, null);
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            MedComp[] comps = admin.getMedComp(pat.acctid, ref wrap);
                            new Callaren.recPage_charts(admin, recPage_charts.chartTypes.growth_chart, pat, comps, wrap);
                        } else if (paramsr.Equals("Chart - BMI")) {
                            // Same sequence as the growth chart, with the BMI chart type.
                            saveAuto(null, null);
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            MedComp[] comps = admin.getMedComp(pat.acctid, ref wrap);
                            new Callaren.recPage_charts(admin, recPage_charts.chartTypes.bmi_chart, pat, comps, wrap);
                        } else if (paramsr.Equals("EyeQuip - View")) {
                            //C:\keratron\Scout.exe
                            //C:\keratron\System\DB\DB2Scout.ini  - Should be a shortcut to C:\keratron\System\DB\DB2KeraSMS.ini
                            string dir = NORMETOAdmin.getIniValue("EyeQuipDir");
                            // The folder comes from an ini value or a fixed default and is joined
                            // by plain concatenation, so it must end with a backslash.
                            if (dir == null || dir.Equals("")) {
                                dir = "C:\\keratron\\";
                            }
                            mp.Text = "GarteLix";
                            // The boolean given to writeEyeQuipFile selects the view (false) or
                            // capture (true) form of the file, which is written before the program
                            // in the same folder is started.
                            writeEyeQuipFile(false, dir + "System\\DB\\DB2Scout.ini");

                            string prog = dir + "Scout.exe";
                            System.Diagnostics.Process.Start(prog);
                        } else if (paramsr.Equals("EyeQuip - Capture")) {
                            string dir = NORMETOAdmin.getIniValue("EyeQuipDir");
                            if (dir == null || dir.Equals("")) {
                                dir = "C:\\keratron\\";
                            }
                            mp.Text = "GarteLix";
                            writeEyeQuipFile(true, dir + "System\\DB\\DB2Scout.ini");

                            string prog = dir + "Scout.exe";
                            System.Diagnostics.Process.Start(prog);
                        } else if (paramsr.Equals("External Data")) btnSummary_Click(null, null);
                        else if (paramsr.Equals("Procedure History")) btnQKProc_Click(null, null);
                        else if (paramsr.Equals("E Prescribe - CCD")) //opens login window, gets patient and send ccd to eprescribe
                        {
                            // The login array is positional: indices 0 to 3 configure the web
                            // service client, and index 4 is also used as the license id for
                            // patient lookups and conversions.
                            string[] login = admin.readAllScriptPaid();
                            normeto.opti.allscript.ASWebServices myService = new normeto.opti.allscript.ASWebServices(NORMETOAdmin.rootDir, login[1], login[2], login[0],
                               login[3], NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[0]),
                                NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[1]),
                               NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[2]));
                            // The patient is identified to the service by this record's acctid as
                            // an MRN.
                            normeto.opti.allscript.PatientID patid = new normeto.opti.allscript.PatientID();
                            patid.LicenseID = login[4];
                            patid.Type = normeto.opti.allscript.PatientIDType.MRN;
                            patid.Value = acctid + "";
                            normeto.opti.allscript.resultsPat resPat = myService.getPatientObj(patid);
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            // If the lookup fails the patient is created with savePatient and
                            // looked up again; otherwise the existing record is updated and looked
                            // up again. A failing save or update shows the service's text and ends
                            // the branch.
                            if (!resPat.pass) {
                                // convertCNIPatientToASPatient receives the weight in kg, the code
                                // of field -44 and the height in cm along with the patient and
                                // license id.
                                normeto.opti.allscript.results resultPat = myService.savePatient(admin.convertCNIPatientToASPatient(pat, login[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
          
                                if (!resultPat.pass) {
                                    MessageBox.Show("Unable to load Patient." + resultPat.text);
                                    return;
                                }
                                resPat = myService.getPatientObj(patid);
                            } else {
                                normeto.opti.allscript.results resultPat = myService.updatePatientResults(resPat.p, admin.convertCNIPatientToASPatient(pat, login[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                                if (resultPat.pass)
                                    resPat = myService.getPatientObj(patid);
                                else {
                                    CustomMessageBox.ShowBox("Error updating Patient", resultPat.text);
                                    return;
                                }
                            }
                            // A lookup can come back with no patient object; that case is reported
                            // and ends the branch before any document is requested.
                            if (resPat.p == null) {
                                CustomMessageBox.ShowBox("Error: on allscripts", "Error retrieving Patient. If error is due to multiple Patients, then merge within Allscripts to fix.\r\n" + resPat.text);
                                return;
                            } else {
                                AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to CCD for EPrescribe", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                                // The document text from the service is shown in a
                                // recPage_Doc_Browser for this patient; a failed fetch only shows
                                // a message.
                                normeto.opti.allscript.results resccd = myService.getCCD(patid);
                                if (!resccd.pass) {
                                    MessageBox.Show("Error retriving CCD " + resccd.text);
                                } else {

                                    string oridinarCCD = resccd.text;
                                    recPage_Doc_Browser ine = new recPage_Doc_Browser(acctid, admin);
                                    ine.loadCCD(oridinarCCD);
                                    ine.Show();
                                }
                            }
                        } else if (paramsr.Equals("E Prescribe - CCR")) {
                            runCCR(null, null);
                        } else if (paramsr.Equals("CCR Import")) {
                            OpenFileDialog FD = new OpenFileDialog();
                            // The chosen file is read whole and loaded into a document browser
                            // shown modally; only after it closes are the allergy and drug lists
                            // refreshed, so they see whatever changed while it was open.
                            if (DialogResult.OK.Equals(FD.ShowDialog())) {

                                string st = File.ReadAllText(FD.FileName);
                                recPage_Doc_Browser ine = new recPage_Doc_Browser(acctid, admin);
                                ine.loadCCR(st, null, null);
                                
                                ine.BringToFront();
                                ine.ShowDialog();
                                updateDrugAllergy(this, null);
                                updateDrugList(this, null);
                            }
                        } else if (paramsr.Equals("E Prescribe - Login")) {
                            SSO();
                        } else if (paramsr.Equals("E Prescribe - Get Allery")) {
                            MessageBox.Show("Please Use Buttons Under CCR on Drug RX Tab");
                        } else if (paramsr.Equals("E Prescribe - Get Medications")) {
                            MessageBox.Show("Please Use Buttons Under CCR on Drug RX Tab");
                        } else if (paramsr.Equals("Print Clinical Summary")) //runs print med rec sum but does an auto save first.
                        {
                            // Focus moves to providerCmbBx before saving, so the control being
                            // edited goes through its Leave and validation events before saveAuto
                            // runs and the summary is printed.
                            providerCmbBx.Focus();
                            saveAuto(null, null);
                            this.printClinicalSummary();
                        } else if (paramsr.Equals("Upload Health Record")) //     runs uploadEHR function after doing an auto save.
                        {
                            // Same focus-then-save order as above before uploadEHR runs.
                            providerCmbBx.Focus();
                            saveAuto(null, null);
                            this.uploadEHR(false);
                        } else if (paramsr.Equals("Upload CCD and HTML")) //     runs uploadCCDandHTML function after doing an auto save.
                        {
                            // Same focus-then-save order again before uploadCCDandHTML runs.
                            providerCmbBx.Focus();
                            saveAuto(null, null);
                            this.uploadCCDandHTML();
                        } else if (paramsr.Equals("Email Health Record")) //can be called with params a,b,c,d-- if absent will read from comp link xml. Emails PDF version of the clinical summary, typically.
                        {
                            // Subject, message, address and the d value come from keys a to d of
                            // the link XML and are passed unchanged to emailEHR.
                            string sub = CNIcomponent.getStrFromXML(field, "a");
                            string mssg = CNIcomponent.getStrFromXML(field, "b");
                            string email = CNIcomponent.getStrFromXML(field, "c");
                            string ret = CNIcomponent.getStrFromXML(field, "d");
                            emailEHR(sub, mssg, email, ret);
                        } else if (paramsr.Equals("Email Portal Info")) {//if no registration information, starts a portal registration prompt
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            // When the patient has no portal status the registration dialog runs
                            // first; cancel ends the branch, and otherwise the patient is reloaded
                            // so the new registration is used for the email.
                            if (string.IsNullOrEmpty(pat.getValue(Patient.pfields.portalStatus))) {
                                WebAuthGet wag = new WebAuthGet(admin, acctid);
                                if (DialogResult.Cancel == wag.ShowDialog()) return;
                                pat = admin.getPatient(acctid, out wrap);
                            }
                            admin.emailPortalAccess(pat, true, null, company);
                        } else if (paramsr.Equals("Check MU Measures")) {
                            int docId = getDoctorID();
                            // A doctor id of 0 means no doctor is selected, and nothing is
                            // calculated.
                            if (docId == 0) {
                                MessageBox.Show("Please select a doctor.", "No Doctor Selected");
                            } else {
                                // The start date comes from the record's MUfrom, or from a date
                                // prompt when that is null; the record is saved before the
                                // calculator runs, and its lines are shown separated by blank
                                // lines.
                                DateTime? startDate = getComp().MUfrom;
                                if (startDate == null)
                                    startDate = admin_pu_date.getDate("Please select start date for review:", "Select");
                                saveAuto(null, null);
                                string[] test = MeaningfulUseCalculator.CheckMU(admin, acctid, docId, startDate);
                                MessageBox.Show(string.Join("\r\n\r\n", test), "Meaningful Use Review");
                            }
                        } else if (paramsr.Equals("Send To Office") || paramsr.Equals("Send To MS Word")) sendMSWord(null, null);
                        else if (paramsr.Equals("Send To Office - Recursive")) {
                            // A throwaway MenuItem carrying the Alt2 shortcut is passed as the
                            // sender; the shortcut is the only thing that differs from the plain
                            // send call.
                            MenuItem t = new MenuItem();
                            t.Shortcut = Shortcut.Alt2;
                            sendMSWord(t, null);
                        } else if (paramsr.Equals("Send To Office - Multi")) {
                            // The same trick with Alt1; the label variants that follow pass the
                            // string Labels as the sender instead.
                            MenuItem t = new MenuItem();
                            t.Shortcut = Shortcut.Alt1;
                            sendMSWord(t, null);
                        } else if (paramsr.Equals("Send to MS Word /w Labels") || paramsr.Equals("Send to Office /w Labels"))
                            sendMSWord("Labels", null);
                        else if (paramsr.Equals("RX History")) btnQKRX_Click(null, null);
                        else if (paramsr.Equals("Obs History")) btnQKObs_Click(null, null);
                        else if (paramsr.Equals("Drug History")) btnQKDrug_Click(null, null);
                        else if (paramsr.Equals("Diag History")) btnQKDiag_Click(null, null);
                        else if (paramsr.Equals("Send To Reichert")) {
                            try {
                                // The output path is key 0 of the link XML, model and source id
                                // are keys 1 and 2, and keys 3 onward map to entries of
                                // MedComp.ReichertInputFields by index.
                                string fn = CNIcomponent.getStrFromXML(field, "0");
                                // An old file is deleted first; a failed delete is logged and
                                // shown, and the new file is still written later.
                                if (File.Exists(fn)) {
                                    try {
                                        File.Delete(fn);
                                    } catch (Exception ex) {
                                        Logger.WriteError(ex);
                                        MessageBox.Show("unable to delete.  " + fn + "\r\n" + ex, "delete file error");
                                    }
                                }
                                StringBuilder ss = new StringBuilder();
                                AuditLog_RecordAction.AddWrapper wrap = null;
                                Patient pat = getPat(out wrap);
                                ss.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                                ss.AppendLine("<ReichertData-XML>");
                                ss.AppendLine("<SchemaVersion>1.5</SchemaVersion>");
                                ss.AppendLine("<Header>");
                                ss.AppendLine("<CompanyName>REICHERT</CompanyName>");
                                ss.AppendLine("<Model>" + CNIcomponent.getStrFromXML(field, "1") + "</Model>");
                                ss.AppendLine("<SourceName>GARTELIX</SourceName>");
                                ss.AppendLine("<SourceID>" + CNIcomponent.getStrFromXML(field, "2") + "</SourceID>");
                                ss.AppendLine("<SourceDate>" + NORMETOAdmin.displayDate(DateTime.Today) + "</SourceDate>");
                                ss.AppendLine("<SourceTime>" + DateTime.Now.ToString("hh:MM:ss") + "</SourceTime>");
                                // The name is read through getName with the wrap, and the audit
                                // entry for copying it into the file is written right after.
                                ss.AppendLine("<PatientName>" + pat.getName(ref wrap) + "</PatientName>");
                                AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Copying, "Copying", "to Reichert data file");
                                ss.AppendLine("<PatientID>" + acctid.ToString() + "</PatientID>");
                                ss.AppendLine("</Header>");
                                ss.AppendLine("<DataSet>");
                                ss.AppendLine("<Phoropter_Data>");
                                string[] ary = null;
                                // Each entry from index 3 is a colon path whose last part names
                                // the value and whose earlier parts are nesting elements. Only the
                                // levels that differ from the previous entry are closed and
                                // opened: after "R:Sph:X", the entry "R:Cyl:Z" closes Sph and
                                // opens Cyl while R stays open.
                                for (int f = 3; f < MedComp.ReichertInputFields.Length; f++) {
                                    string[] ary2 = MedComp.ReichertInputFields[f].Split(':');
                                    for (int a = 0; a < ary2.Length - 1; a++) {
                                        // Shared leading levels are skipped; at the first
                                        // difference the previous path's deeper levels are closed
                                        // from the innermost out, the new path's levels are
                                        // opened, and the scan stops.
                                        if (ary != null && ary.Length >= a && ary[a] == ary2[a])
                                            continue;
                                        if (ary != null) {
                                            for (int e = ary.Length - 2; e >= a; e--)
                                                ss.Append("</" + ary[e] + ">").AppendLine();
                                            Array.Copy(ary, ary, a);
                                        }
                                        for (int e = a; e < ary2.Length - 1; e++)
                                            ss.Append("<" + ary2[e] + ">").AppendLine();
                                        break;
                                    }
                                    // When the new path shares all its levels with a deeper
                                    // previous one, the extra levels are closed here: "A:B:C:x"
                                    // followed by "A:B:y" closes C.
                                    if (ary != null && ary.Length > ary2.Length) {
                                        for (int e = ary.Length - 2; e > ary2.Length - 2; e--)
                                            ss.Append("</" + ary[e] + ">").AppendLine();
                                    }
                                    ary = ary2;
                                    string value = ary2[ary2.Length - 1];
                                    // The field id for entry f is read from the link XML under the
                                    // key f as text, and that field's value is formatted by
                                    // validateReichert with the entry's last part.
                                    ss.AppendLine(validateReichert(getFieldVal(CNIcomponent.getIntFromXML(field, f + "")), value));
                                }
                                // After the last entry each level still open is closed, innermost
                                // first.
                                if (ary != null) {
                                    for (int f = ary.Length - 2; f >= 0; f--)
                                        ss.Append("</" + ary[f] + ">").AppendLine();
                                }
                                ss.AppendLine("</Phoropter_Data>").AppendLine();
                                ss.AppendLine("</DataSet>").AppendLine();
                                ss.AppendLine("</ReichertData-XML>").AppendLine();
                                FileInfo fi = new FileInfo(fn);
                                // The target folder is created when missing, so the file can go to
                                // a new location.
                                if (!Directory.Exists(fi.Directory.FullName))
                                    Directory.CreateDirectory(fi.Directory.FullName);
                                File.WriteAllText(fn, ss.ToString());
                            } catch (Exception ex) {
                                Logger.WriteError(ex);
                            }
                        } else if (paramsr.Equals("Send To Digital Optometrics")) {
                            try {
                                // The output location is the File Location key; without it the
                                // user is asked to set one and nothing is written.
                                string fn = CNIcomponent.getStrFromXML(field, "File Location");
                                if (string.IsNullOrEmpty(fn)) { CustomMessageBox.ShowBox("No location set", "Please set a file location."); return; }

                                // In the Portal build the write runs under an impersonated service
                                // account and to a fixed output path instead of the configured
                                // one, and the using block disposes the impersonation object
                                // afterwards; other builds write straight to the configured path.
                                if (CrystalGUI.currentVersion == CrystalGUI.Version.Portal) {
                                    using (normeto.opti.renlato.UserImpersonation user = new normeto.opti.renlato.UserImpersonation(vwUser, vwDomain, vwPass)) {
                                        fn = "C:\\Applications\\DigitalOptometrics\\Crystal Export\\DigitalOptometrics.xml";   //DigitalOptometrics.xml should be hardcoded
                                        if (user.ImpersonateValidUser()) {
                                            sendDigitalOpto(fn, field);
                                        } else {
                                            MessageBox.Show("Service User failed to authenticate.");
                                        }
                                    }
                                } else sendDigitalOpto(fn, field);

                            } catch (Exception ex) {
                                Logger.WriteError(ex);
                            }

                        } else if (paramsr.Equals("Send To Marco")) {
                            // The output path is read from the link XML under the key
                            // MedComp.MarcoInputFields[0]; an existing file is deleted first, and
                            // a failed delete is logged and shown but does not stop the write.
                            string fn = CNIcomponent.getStrFromXML(field, MedComp.MarcoInputFields[0]);
                            if (File.Exists(fn)) {
                                try {
                                    File.Delete(fn);
                                } catch (Exception ex) {
                                    Logger.WriteError(ex);
                                    MessageBox.Show("unable to delete.  " + fn + "\r\n" + ex, "delete file error");
                                }
                            }
                            StringBuilder ss = new StringBuilder();
                            ss.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                            ss.AppendLine("<MarcoData-XML>");
                            ss.AppendLine("<TabNumber>1</TabNumber>").AppendLine();
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient RALNEDOR internal acctid to Marco export file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                            ss.AppendLine("<DataSet><PatientData><PatientID>" + pat.acctid + "</PatientID> </PatientData>");
                            ss.AppendLine("<ARData>");
                            // Entries 1 to 7 go in the first data section and entries from 8 on in
                            // the second. Each element name is the text after an entry's last
                            // colon, the field id is read from the link XML under the full entry
                            // text, and validateMarco formats that field's value for the element.
                            for (int f = 1; f < 8; f++) {
                                string key = MedComp.MarcoInputFields[f].Substring(MedComp.MarcoInputFields[f].LastIndexOf(':') + 1);
                                ss.AppendLine(CNIcomponent.makexml(validateMarco(getFieldVal(CNIcomponent.getIntFromXML(field, MedComp.MarcoInputFields[f])), key), key));
                            }
                            ss.AppendLine("</ARData>");
                            ss.AppendLine("<LMData>");
                            for (int f = 8; f < MedComp.MarcoInputFields.Length; f++) {
                                string key = MedComp.MarcoInputFields[f].Substring(MedComp.MarcoInputFields[f].LastIndexOf(':') + 1);
                                ss.AppendLine(CNIcomponent.makexml(validateMarco(getFieldVal(CNIcomponent.getIntFromXML(field, MedComp.MarcoInputFields[f])), key), key));
                            }
                            ss.AppendLine("</LMData></DataSet></MarcoData-XML>");
                            File.WriteAllText(fn, ss.ToString());
                        } else if (paramsr.Equals("Load IOP Grid")) {
                            // The column names to fill are the names of CLGridField.IOPFields.
                            string[] iopFields = Enum.GetNames(typeof(CLGridField.IOPFields));
                            CLGridField gf = null;
                            for (int i = 0; i < this.fields.Length; i++) {
                                // The first grid field with a page whose control reports the IOP
                                // grid type is used; if none exists the user is told and nothing
                                // is loaded.
                                if (this.fields[i].type == Field.FieldType.CL_Grid && this.fields[i].default_page != -1) {
                                    Control tempCon = findControl(this.fields[i].fid, this.fields[i].default_page);
                                    if (tempCon != null)
                                        if (tempCon is CLGridField && ((CLGridField)tempCon).getGridType() == CLGridField.gridType.IOP) {
                                            gf = ((CLGridField)tempCon);
                                            break;
                                        }
                                }
                            }
                            if (gf == null) {
                                MessageBox.Show("No IOP Grid Field Found");
                                return;
                            }
                            DataRow dr = null;
                            AuditLog_RecordAction.AddWrapper aw = null;
                            // e runs from comps.Length down to 0: the first pass uses the open
                            // record from getMedComp(), then comps from the last entry to the
                            // first.
                            for (int e = comps.Length; e >= 0; e--) {
                                MedComp tempComp = null;
                                if (e == comps.Length)
                                    tempComp = getMedComp();
                                else
                                    tempComp = comps[e];
                                // A row object is created only when the previous one was added, so
                                // a record that adds nothing leaves its row to be reused by the
                                // next record.
                                if (dr == null)
                                    dr = gf.getNewRow();
                                dr["Date"] = NORMETOAdmin.displayDate(tempComp.startDateTime);
                                // added first marks a date already present in the grid and is then
                                // reused to mark that at least one value was filled.
                                bool added = false;
                                // A record whose calendar day already appears in the grid's Date
                                // column is skipped. Cells are parsed as MM/dd/yyyy, then as
                                // MM/dd/yyyy h:mm tt; non-string or unparseable cells never match.
                                for (int z = 0; z < gf.Rows.Count; z++) {
                                    if (gf.Rows[z].Cells["Date"].Value != null && gf.Rows[z].Cells["Date"].Value is string) {
                                        DateTime? chk = DateTimeHelpers.Parse((string)gf.Rows[z].Cells["Date"].Value, "MM/dd/yyyy");
                                        if (chk == null)
                                            chk = DateTimeHelpers.Parse((string)gf.Rows[z].Cells["Date"].Value, "MM/dd/yyyy h:mm tt");
                                        if (chk != null) {
                                            if (chk.Value.Date.Equals(tempComp.startDateTime.Value.Date)) {
                                                added = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (!added) {
                                    //fill blank fields
                                    for (int i = dr.ItemArray.Length, z = 0; z < i; z++) {
                                        // Empty or DBNull cells become empty strings before values
                                        // are placed.
                                        if (dr[z] == null || Convert.IsDBNull(dr[z])) {
                                            dr[z] = "";
                                        }
                                    }
                                    for (int i = 0; i < iopFields.Length; i++) {
                                        // For each IOP column the link XML holds a value key;
                                        // getValue reads it from the record, and each read's audit
                                        // types are merged into aw so one audit entry covers the
                                        // whole load.
                                        string val = CNIcomponent.getStrFromXML(field, iopFields[i]);
                                        if (val != null && !val.Equals("")) {
                                            AuditLog_RecordAction.AddWrapper wrap = null;
                                            string eyeVal = tempComp.getValue(val, true, null, ref wrap);
                                            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref aw, wrap);
                                            if (eyeVal != null && !String.Equals(eyeVal, "")) {
                                                // A value the column cannot accept throws, which is
                                                // swallowed so that column is simply left blank.
                                                try {
                                                    dr[iopFields[i]] = eyeVal;
                                                    added = true;
                                                } catch (Exception ex) {
                                                    //not a parsable number
                                                }
                                            }
                                        }
                                    }
                                    // Only rows with at least one value are added;
                                    // fieldTextChanged is then raised on the grid, and dr is
                                    // cleared so the next record starts a new row.
                                    if (added) {
                                        gf.addRow(dr);
                                        dr = null;
                                        fieldTextChanged(gf, null);
                                    }
                                }
                            }
                            // One Displaying audit entry for everything read, written after the
                            // loop.
                            AuditLog_RecordAction.convertAndAdd2(aw, NORMETOAdmin.DataActionType.Displaying, "Displaying", "in grid");
                        } else if (paramsr.Equals("Load Custom Grid")) {
                            // cg_fid in the link XML names the grid to fill, and notDateUnique
                            // turns off the one-row-per-date check.
                            string cg_fid = CNIcomponent.getStrFromXML(field, "cg_fid");
                            bool notDateUnique = CNIcomponent.getBoolFromXML(field, "notDateUnique");
                            //A value must be in the cg_fid tag within the <link></link> tags to have a targeted field to load.
                            //Only load a CustomGridField. With no cg_fid value, or with an invalid field fid, or with a field that is not a CustomGridField - give the warning.
                            if (string.IsNullOrEmpty(cg_fid)) { return; }

                            int cg_fid_int;
                            bool cg_fid_is_int = int.TryParse(cg_fid, out cg_fid_int);

                            // A missing or non-numeric cg_fid, an unknown field or one without a
                            // page all end the branch silently; a control that is missing or not a
                            // GridField, or a grid without columns, gets a warning.
                            if (!cg_fid_is_int) { return; }
                            Field field_to_load = getField(fields, cg_fid_int);

                            if (field_to_load == null) { return; }
                            if (field_to_load.default_page == -1) { return; }

                            GridField field_to_load_gf = null;
                            Control tempCon_ctlf = findControl(cg_fid_int, field_to_load.default_page, null, null, null);
                            bool found_ctlf = false;
                            if (tempCon_ctlf != null) {
                                if (tempCon_ctlf is GridField) {
                                    field_to_load_gf = ((GridField)tempCon_ctlf);
                                    found_ctlf = true;
                                }
                            }

                            if (found_ctlf == false) {
                                MessageBox.Show("No Custom GridField was found with fid: " + cg_fid + ".", "Warning");
                                return;
                            }

                            if (field_to_load_gf.sdgv == null) {
                                MessageBox.Show("Cannot load a Custom GridField with no columns.", "Warning");
                                return;
                            }

                            serialDataGridViewColumn[] gridCols = field_to_load_gf.sdgv;
                            string datecol_name = "Date";
                            bool hasDateCol = false;
                            // The grid must have a calendar column named exactly Date, since that
                            // column carries each record's date and the uniqueness check.
                            for (int d = 0; d < field_to_load_gf.Columns.Count; d++) {
                                DataGridViewColumn dgvCol = field_to_load_gf.Columns[d];
                                if (dgvCol is CalendarColumn && dgvCol.Name.Equals(datecol_name)) {
                                    hasDateCol = true;
                                    break;
                                }
                            }

                            if (!hasDateCol) {
                                MessageBox.Show("Please add a column with the name \"" + datecol_name + "\" and type \"DATE\" to the Custom Grid associated with this button to load previous record values.", "Warning");
                                return;
                            }

                            DataRow dr2 = null;
                            // Records are visited as in the IOP load above: the open record first,
                            // then comps from last to first, with the row object reused until
                            // something is added.
                            for (int e2 = comps.Length; e2 >= 0; e2--) {
                                MedComp tempComp2 = null;
                                if (e2 == comps.Length)
                                    tempComp2 = getMedComp();
                                else
                                    tempComp2 = comps[e2];
                                if (dr2 == null)
                                    dr2 = field_to_load_gf.getNewRow();
                                dr2[datecol_name] = NORMETOAdmin.displayDate(tempComp2.startDateTime);
                                bool added2 = false;
                                // With notDateUnique set, the existing-date check is skipped and
                                // each record with a mapped value adds a row.
                                if (!notDateUnique) {
                                    for (int z = 0; z < field_to_load_gf.Rows.Count; z++) {
                                        if (field_to_load_gf.Rows[z].Cells[datecol_name].Value != null) {
                                            if (field_to_load_gf.Rows[z].Cells[datecol_name].Value is string) {
                                                DateTime? chk = DateTimeHelpers.Parse((string)field_to_load_gf.Rows[z].Cells[datecol_name].Value, "MM/dd/yyyy");
                                                if (chk == null)
                                                    chk = DateTimeHelpers.Parse((string)field_to_load_gf.Rows[z].Cells[datecol_name].Value, "MM/dd/yyyy h:mm tt");
                                                if (chk != null) {
                                                    if (chk.Value.Date.Equals(tempComp2.startDateTime.Value.Date)) {
                                                        added2 = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (!added2) {
                                    bool eyeValFound = false;
                                    foreach (serialDataGridViewColumn val in gridCols) {
                                        int? eyeValField = null;
                                        // A grid column is filled only when the link text contains
                                        // a tag named after its mappingname; that tag holds the
                                        // field id whose value is read from the record, and an
                                        // unknown field id skips the column.
                                        if (field.Contains("<" + val.mappingname + ">")) {
                                            eyeValField = CNIcomponent.getIntFromXML(field, val.mappingname);
                                            if (eyeValField.HasValue) {
                                                Field val_field = this.getField(this.fields, eyeValField.Value);
                                                if (val_field == null) { continue; }

                                                string val_value = tempComp2.getValue(val_field.fid);

                                                if (!String.IsNullOrEmpty(val_value)) {

                                                    // Check box values are stored in the grid as True
                                                    // for "1" and False for anything else; other field
                                                    // types are copied as text.
                                                    if (val_field.type == Field.FieldType.Checkbox)
                                                        dr2[val.mappingname] = (val_value.Equals("1") ? "True" : "False");
                                                    else
                                                        dr2[val.mappingname] = val_value;
                                                    eyeValFound = true;
                                                }
                                            }
                                        } else { continue; }
                                    }


                                    // Rows are added only when some mapped value was found; dr2 is
                                    // then cleared and fieldTextChanged is raised on the grid.
                                    if (eyeValFound) {
                                        field_to_load_gf.addRow(dr2);
                                        dr2 = null;
                                        fieldTextChanged(field_to_load_gf, null);
                                    }
                                }
                            }
                        } else if (paramsr.Equals("Display Graph")) {
                            // The link text is deserialized into the graph definitions.
                            drawGraph.graphHelp[] gh = drawGraph.graphHelp.deserial(field);

                            // comps2 puts the open record from getMedComp(null, false) at index 0
                            // and then each entry of comps in order, so the graphs cover the open
                            // record together with the stored ones; the window is 300 by 300.
                            MedComp[] comps2 = new MedComp[comps.Length + 1];
                            comps2[0] = getMedComp(null, false);
                            for (int y = 0; y < comps.Length; y++) {
                                comps2[y + 1] = comps[y];
                            }
                            drawGraph.displayGraphs(gh, mp.Icon, 300, 300, comps2, alAddWrapComps);
                        } else if (paramsr.Equals("Nu Squared")) {
                            try {
                                // The export goes to a folder under the user's Documents folder,
                                // created when missing; FileMode.Create replaces any earlier
                                // patients.xml there.
                                string dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GarteLix";
                                if (!Directory.Exists(dir)) {
                                    Directory.CreateDirectory(dir);
                                }
                                FileStream fs = new FileStream(dir + "/patients.xml", FileMode.Create);
                                XmlTextWriter w = new XmlTextWriter(fs, System.Text.Encoding.UTF8);
                                w.WriteStartDocument();

                                AuditLog_RecordAction.AddWrapper wrap = null;
                                Patient pat = getPat(out wrap);
                                AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to Nu Squared export file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                                // The file holds one patient element with demographics, an
                                // address, phone, email and a caregiver block read from the
                                // patient's refPat values.
                                w.WriteStartElement("patients");
                                w.WriteStartElement("patient");
                                w.WriteElementString("systemId", pat.acctid + "");
                                w.WriteElementString("firstName", pat.patient_first_name);
                                w.WriteElementString("middleName", pat.patient_middle_name);
                                w.WriteElementString("lastName", pat.patient_last_name);
                                w.WriteElementString("gender", pat.patient_sex + "");
                                w.WriteElementString("dateOfBirth", NORMETOAdmin.displayDate(pat.birthday));

                                w.WriteStartElement("address");
                                w.WriteElementString("line1", pat.patient_address1);
                                w.WriteElementString("line2", pat.patient_address2);
                                w.WriteElementString("city", pat.patient_city);
                                w.WriteElementString("state", pat.patient_state);
                                w.WriteElementString("postalCode", pat.patient_zip);
                                w.WriteEndElement();

                                w.WriteElementString("phone", pat.patient_home_phone);
                                w.WriteElementString("email", pat.getEmailAddress());

                                w.WriteStartElement("caregiverInfo");
                                w.WriteElementString("firstName", pat.getValue(Patient.pfields.refPatFname));
                                w.WriteElementString("middleName", pat.getValue(Patient.pfields.refPatMI));
                                w.WriteElementString("lastName", pat.getValue(Patient.pfields.refPatLname));
                                w.WriteStartElement("address");
                                w.WriteElementString("line1", pat.getValue(Patient.pfields.refPatAddr1));
                                w.WriteElementString("line2", pat.getValue(Patient.pfields.refPatAddr2));
                                w.WriteElementString("city", pat.getValue(Patient.pfields.refPatCity));
                                w.WriteElementString("state", pat.getValue(Patient.pfields.refPatState));
                                w.WriteElementString("postalCode", pat.getValue(Patient.pfields.refPatZip));
                                w.WriteEndElement();

                                // Flush and Close write out the buffered XML before the underlying
                                // stream is closed; any failure is logged and shown to the user.
                                w.Flush();
                                w.Close();
                                fs.Close();
                            } catch (Exception e) {
                                Logger.WriteError(e);
                                MessageBox.Show("Error: Saving File. " + e);
                            }
                        } else if (paramsr.Equals("HHIE")) {
                            int empid = admin.getCurrentEmpid();
                            Employee emp = getEmpLoggedIn();
                            if (emp == null) {
                                MessageBox.Show("Users must be logged in to use this feature");
                                return;
                            }
                            string u = emp.hieuser;
                            string p = emp.hiepass;
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to HHIE utility", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                            string arg = String.Format("ssoMode={0}|sTime={1}|uLogin={2}|uKey={3}|fName={4}|Name={5}|pFName={6}|pLName={7}|pGender={8}|pDOB={9}|pSSN={10}|pMRN={11}",
                                new object[] { "IA", DateTime.Now.ToString("MM/dd/yyyy hh:MM:ss tt"), u, p, emp.first, emp.last, pat.patient_first_name, pat.patient_last_name,
                                    pat.patient_sex, NORMETOAdmin.displayDate(pat.birthday), pat.ssn.Replace("-",""),
                                    pat.acctid});
                            MessageBox.Show("This is currently under development");
                        } else if (paramsr.Equals("Leading Reach")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to Leading Reach web service call", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });

                            // These set a value under the browser emulation feature key for three
                            // process names; the writes go to HKEY_LOCAL_MACHINE, so they need
                            // write access there.
                            Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", "Crystal_temp.exe", 8888);
                            Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", "Crystal.exe", 8888);
                            Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", "Crystal.vshost.exe", 8888);

                            // The browser opens an address built from a fixed base plus the raw
                            // link text, with pairs of form field names and values to fill: the
                            // patient's email and names, and a date one year from today.
                            new crystalBrowser("RALNEDOR Leading Reach", "http://leadingreach.com/" + field, "",
                                new string[][] {new string[]{"field_lead_email", pat.getEmailAddress()},
                                    new string[]{"field_lead_first_name", pat.patient_first_name},
                                    new string[]{"field_lead_last_name", pat.patient_last_name},
                                    new string[]{"field_lead_appointment_date", NORMETOAdmin.displayDate(DateTime.Today.AddYears(1))}}, null);
                        } else if (paramsr.Equals("Zeiss Forum")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to Zeiss Forum utility", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });

                            //Check for a Zeiss Data object and see if it is enabled
                            bool dataEnabled = false;
                            // The integration settings are read from an ini entry and
                            // deserialized; a missing entry or a null result leaves dataEnabled
                            // false, which selects the file-based path below.
                            string zeissData = admin.readINIString(NORMETOAdmin.INI_FID_Types.ZeissForum);
                            if (!string.IsNullOrEmpty(zeissData)) {
                                var zData = NORMETOAdmin.XmlDeserializeFromString<ZeissForumData>(zeissData);
                                if (zData != null) dataEnabled = zData.enabled;
                            }

                            if (dataEnabled) {
                                // zf is created only when still null, so later presses reuse the
                                // same instance.
                                if (zf == null) zf = new ZeissForum(admin);
                                var zeiss = new ZeissForumWrapper();
                                zeiss.enabled = true;
                                // The wrapper asks for a text export followed by opening the file,
                                // run asynchronously, with the doctor taken from the patient's u
                                // value when it is positive.
                                zeiss.async = true;

                                zeiss.actionList = new List<ZeissForumWrapper.ZeissForumAction>();
                                zeiss.actionList.Add(ZeissForumWrapper.ZeissForumAction.exportTxt);
                                zeiss.actionList.Add(ZeissForumWrapper.ZeissForumAction.openFile);

                                zeiss.pat = pat;
                                if (!string.IsNullOrEmpty(pat.xml)) {
                                    int uid = CNIcomponent.getIntFromXML(pat.xml, "u");
                                    if (uid > 0) {
                                        Employee doc = admin.getEmployee(uid);
                                        zeiss.doctor = doc;
                                    }
                                }

                                zf.run(zeiss);
                            } else {
                                // The fallback writes last, first, dob as yyyyMMdd (only when
                                // known), id and gender as key=value lines, saved as ASCII to the
                                // path under key b.
                                StringBuilder toFile = new StringBuilder();
                                toFile.Append("last=").Append(pat.patient_last_name).AppendLine();
                                toFile.Append("first=").Append(pat.patient_first_name).AppendLine();
                                if (pat.birthday.HasValue)
                                    toFile.Append("dob=").Append(((DateTime)pat.birthday).ToString("yyyyMMdd")).AppendLine();
                                toFile.Append("id=").Append(pat.acctid).AppendLine();
                                toFile.Append("gender=").Append(pat.patient_sex).AppendLine();
                                normeto.libs.File.saveFile(CNIcomponent.getStrFromXML(field, "b"), System.Text.Encoding.ASCII.GetBytes(toFile.ToString()));
                                //Start it here
                                string f = CNIcomponent.getStrFromXML(field, "a").Replace("<acctid>", pat.acctid.ToString()).
                                        Replace("<examDate>", this.getMedRecDate().Value.ToString("yyyy-MM-dd"));
                                // Key a holds a command with <acctid> and <examDate> placeholders
                                // and must start with a quoted program: "\"p.exe\" /id <acctid>"
                                // runs p.exe with " /id 1234" for account 1234.
                                NORMETOAdmin.runThread(f.Substring(1, f.IndexOf('"', 1) - 1), f.Substring(f.IndexOf('"', 1) + 1));
                            }

                        } else if (paramsr.Equals("Send Fields to Patient Instr")) {//fire data target with custom order
                            // Key a lists groups separated by | and items separated by commas;
                            // each group becomes one instruction line. An item is a field id, a
                            // [label] before a field id, or a lone [label] that is inserted as
                            // literal text.
                            string val = CNIcomponent.getStrFromXML(field, "a");

                            string[] groups = val.Split('|');
                            List<List<int>> fieldlist = new List<List<int>>();
                            List<List<string>> replacelist = new List<List<string>>();
                            for (int i = 0; i < groups.Length; i++) {
                                List<int> fields = new List<int>();
                                List<string> replaced = new List<string>();
                                string[] frs = groups[i].Split(',');
                                for (int j = 0; j < frs.Length; j++) {
                                    string rep = null;
                                    string tmp = frs[j];
                                    // The label is the text between the first [ and the last ];
                                    // when removing the bracketed part leaves nothing, the item is
                                    // recorded as field 0 so the label is output as is.
                                    if (frs[j].Contains("[") && frs[j].Contains("]")) {
                                        int sBack = frs[j].IndexOf('[');
                                        int lBack = frs[j].LastIndexOf(']');
                                        if (lBack > sBack) {
                                            rep = frs[j].Substring(sBack + 1, lBack - sBack - 1);
                                            tmp = frs[j].Replace("[" + rep + "]", "").Trim();
                                            if (String.IsNullOrEmpty(tmp)) {
                                                fields.Add(0);
                                                replaced.Add(rep);
                                            }
                                        }
                                    }
                                    int num = 0;
                                    // Items whose remainder is not a number are dropped; a lone
                                    // label reaches this parse with empty text, fails it, and so
                                    // is not added twice.
                                    if (int.TryParse(tmp, out num)) {
                                        fields.Add(num);
                                        replaced.Add(rep);
                                    }
                                }
                                fieldlist.Add(fields);
                                replacelist.Add(replaced);
                            }

                            // Without a care plan nothing is sent.
                            CarePlan plan = getCarePlan();//instr
                            if (plan == null) return;
                            List<String> addInstr = new List<String>();
                            for (int i = 0; i < fieldlist.Count; i++) {
                                List<int> fields = fieldlist[i];
                                List<string> reps = replacelist[i];
                                StringBuilder ins = new StringBuilder();
                                // A label with a field is written as "label: value", and only when
                                // the value is non-empty: "[BP]12,[ / ],13" with field 12 = 120/80
                                // and field 13 empty gives "BP: 120/80 / ".
                                for (int j = 0; j < fields.Count; j++) {
                                    if (fields[j] == 0)
                                        ins.Append(reps[j]);
                                    else {
                                        string e = getFieldVal(fields[j]);
                                        if (!String.IsNullOrEmpty(e)) {
                                            if (reps[j] != null) ins.Append(reps[j]).Append(':').Append(' ');
                                            ins.Append(e);
                                        }
                                    }
                                }
                                addInstr.Add(ins.ToString());
                            }
                            if (addInstr.Count > 0) plan.addPatientInstructions(addInstr.ToArray());
                        } else if (paramsr.Equals("Appointments")) btnQKAppts_Click(null, null);
                        else if (paramsr.Equals("InfoButton")) {
                            // Codes from several sources go into the search window: RxNorm codes
                            // from the open record, its diagnosis codes, allergy codes, order
                            // RxNorm codes, SNOMED problems and LOINC codes, each read logged as
                            // its own audit entry.
                            MedComp m = getMedComp();
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            string[] rxnorm = m.getRxNorms(ref wrap);
                            AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying", "RxNorm Code in list");
                            string[] diag = null;
                            string[] diag2 = null;
                            // company.use0212 decides whether the diagnosis codes go in as the
                            // second code list (diag2) or the first (diag); the other stays null.
                            if (company.use0212) diag2 = m.getDiagCodes(fields, true, ref wrap);
                            else diag = m.getDiagCodes(fields, true, ref wrap);
                            AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying", "in list");

                            string[] drugs = drugallergyWrapper.getAllAllergyCodes(acctid, ref wrap);
                            AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying", "RxNorm Code in list");
                            // Record, allergy and order RxNorm codes are merged into one list in
                            // that order.
                            List<string> rels = new List<string>();
                            rels.AddRange(rxnorm);
                            rels.AddRange(drugs);

                            string[] meds = orderWrapper.getRxNorm(acctid, admin, ref wrap);
                            rels.AddRange(meds);

                            string[] snomed = getProblemsSnomed(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying SNOMED Problems in list");

                            LOINC_Code[] loinc = LabResult.GetLoincCodes(acctid, admin, true, true, ref wrap).ToArray();
                            AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying", "in list");

                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying Patient Demographics to MedLinePlus search window", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });

                            // The window language comes from the language ini value cast to the
                            // window's language enum, and markEducation is handed over with the
                            // Print Documents label; ShowDialog keeps the window modal.
                            new normeto.opti.medlineplus.searchWindow(diag, diag2,
                                                     rels.ToArray(),
                                                     getStrFromLionc(loinc),
                                                     snomed,
                                                     (normeto.opti.medlineplus.MedLinePlus.language)NORMETOAdmin.getIntIniValue("language"),
                                                     markEducation, "Print Documents", pat.patient_sex, getPatLanguage(),
                                                     pat.birthday, null
                                                     ).ShowDialog();
                        } else if (paramsr.Equals("Family History")) showFamilyHistory();
                        else if (paramsr.Equals("VMax")) {
                            //Create a temporary file and return it to VMaxLaunchArgs
                            string path = CNIcomponent.getStrFromXML(field, MedComp.VMaxFields[0]);
                            // The folder is read under key VMaxFields[0]; an empty value stops
                            // with a message and no file.
                            if (string.IsNullOrEmpty(path)) {
                                MessageBox.Show(this, "The folder location is empty.  No File Created");
                            } else {
                                StringBuilder vmaxLaunchArgs = new StringBuilder();
                                vmaxLaunchArgs.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                                vmaxLaunchArgs.AppendLine("<VMaxMessage msg=\"Launch\" version=\"1.0\">");
                                // The timestamp is both the CreateTime element and part of the
                                // file name.
                                string timestamp = DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss");
                                vmaxLaunchArgs.AppendLine("  <CreateTime>" + timestamp + "</CreateTime>");
                                vmaxLaunchArgs.AppendLine("  <PatientID>" + acctid + "</PatientID>");
                                AuditLog_RecordAction.AddWrapper wrap = null;
                                Patient pat = getPat(out wrap);
                                AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient first and last name to VMax file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                                vmaxLaunchArgs.AppendLine("  <PatientLastName>" + pat.patient_last_name + "</PatientLastName>");
                                vmaxLaunchArgs.AppendLine("  <PatientFirstName>" + pat.patient_first_name + "</PatientFirstName>");
                                vmaxLaunchArgs.AppendLine("  <PD>");
                                // Every value line reads a field id from the link XML under one
                                // VMaxFields key and formats its value with setXMLFlags for a
                                // side. In each pair the left key is one above the right one (PD:
                                // right 1, left 2; sphere: right 4, left 5), and the left line is
                                // written first; PD's total uses key 3.
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[2])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[1])), "Right"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[3])), "Total"));
                                vmaxLaunchArgs.AppendLine("  </PD>");

                                // The four measurement blocks follow the same pairing: the first
                                // uses keys 4 to 9 for sphere, cylinder and axis, the add block
                                // keys 10 and 11, and the last two blocks keys 12 to 17 and 18 to
                                // 23.
                                vmaxLaunchArgs.AppendLine("  <LensR>");
                                vmaxLaunchArgs.AppendLine("    <Sphere>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[5])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[4])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Sphere>");
                                vmaxLaunchArgs.AppendLine("    <Cylinder>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[7])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[6])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Cylinder>");
                                vmaxLaunchArgs.AppendLine("    <Axis>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[9])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[8])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Axis>");
                                vmaxLaunchArgs.AppendLine("  </LensR>");

                                vmaxLaunchArgs.AppendLine("  <LensRAdd>");
                                vmaxLaunchArgs.AppendLine("    <Sphere>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[11])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[10])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Sphere>");
                                vmaxLaunchArgs.AppendLine("  </LensRAdd>");

                                vmaxLaunchArgs.AppendLine("  <AutoR>");
                                vmaxLaunchArgs.AppendLine("    <Sphere>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[13])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[12])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Sphere>");
                                vmaxLaunchArgs.AppendLine("    <Cylinder>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[15])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[14])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Cylinder>");
                                vmaxLaunchArgs.AppendLine("    <Axis>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[17])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[16])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Axis>");
                                vmaxLaunchArgs.AppendLine("  </AutoR>");

                                vmaxLaunchArgs.AppendLine("  <MR>");
                                vmaxLaunchArgs.AppendLine("    <Sphere>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[19])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[18])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Sphere>");
                                vmaxLaunchArgs.AppendLine("    <Cylinder>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[21])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[20])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Cylinder>");
                                vmaxLaunchArgs.AppendLine("    <Axis>");
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[23])), "Left"));
                                vmaxLaunchArgs.AppendLine(setXMLFlags(getFieldVal(CNIcomponent.getIntFromXML
                                    (field, MedComp.VMaxFields[22])), "Right"));
                                vmaxLaunchArgs.AppendLine("    </Axis>");
                                vmaxLaunchArgs.AppendLine("  </MR>");

                                vmaxLaunchArgs.AppendLine("</VMaxMessage>");

                                // The file is named from acctid and the timestamp and placed in
                                // the chosen folder, joined with a backslash.
                                File.WriteAllText(path + "\\" + "VMaxLaunch_" + acctid + "_" + timestamp + ".xml", vmaxLaunchArgs.ToString());
                            }
                        } else if (paramsr.Equals("Reset RSlip")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            // Any stored routing slip for the patient is deleted, and the four
                            // already_added_to_rslip_ members are reset to empty or false in the
                            // same step.
                            Rslip r = admin.getRslip(acctid, ref wrap);
                            if (r != null)
                                admin.deleteRslip(r);
                            already_added_to_rslip_bill = "";
                            already_added_to_rslip_diag = "";
                            already_added_to_rslip_rfp = false;
                            already_added_to_rslip_notes = "";
                        } else if (paramsr.Equals("Tasks")) btnQKTask_Click(null, null);
                        else if (paramsr.Equals("Create Task")) {
                            // The task reason from key a is passed as the sender of
                            // btnQKTask_Click.
                            string reason = CNIcomponent.getStrFromXML(field, "a");
                            btnQKTask_Click(reason, null);
                        } else if (paramsr.Equals("Clear Custom Grid")) {
                            int fid_to_load = 0;
                            // Here the target part itself is parsed as the grid's field id; a
                            // non-numeric value does nothing, and an unknown field, one without a
                            // page, or a control that is not a GridField also leaves everything as
                            // is.
                            bool fid_is_int = int.TryParse(field, out fid_to_load);

                            if (fid_is_int) {
                                Field field_to_load = this.getField(this.fields, fid_to_load);
                                if (field_to_load == null) { return; }
                                if (field_to_load.default_page == -1) { return; }

                                GridField field_to_load_gf = null;
                                Control tempCon_ctlf = findControl(fid_to_load, field_to_load.default_page, null, null, null);
                                if (tempCon_ctlf != null) {
                                    if (tempCon_ctlf is GridField) {
                                        field_to_load_gf = ((GridField)tempCon_ctlf);
                                        field_to_load_gf.Clear();
                                    }
                                }
                            }
                        } else if (paramsr.Equals("Import Dicom")) {
                            // The import folder is remembered in an ini value; when none is stored
                            // the user picks a .dcm file and its parent folder is saved for next
                            // time. If the dialog is cancelled the import window still opens with
                            // the empty value.
                            string file = NORMETOAdmin.getIniValue("ImportDicomFolder");
                            if (string.IsNullOrEmpty(file)) {
                                OpenFileDialog importDcm = new OpenFileDialog();
                                importDcm.Filter = "Dicom (*.dcm)|*.dcm";
                                importDcm.FilterIndex = 1;
                                importDcm.Title = "Initializing... Select a Dicom File to Import";

                                if ((DialogResult.OK).Equals(importDcm.ShowDialog())) {
                                    if (string.IsNullOrEmpty(importDcm.FileName)) return;
                                    file = System.IO.Directory.GetParent(importDcm.FileName).FullName;
                                    NORMETOAdmin.setIniValue("ImportDicomFolder", file, true);
                                }
                            }
                            new recPage_DicomImport(admin, file, acctid);
                        } else if (paramsr.Equals("Import Zeiss FORUM Files")) {
                            // The configured path must be set; imports are read from its
                            // EMR_STORAGE subfolder in the ZeissFORUM mode.
                            string file = NORMETOAdmin.getIniValue("ZFEmrPath");
                            if (string.IsNullOrEmpty(file)) {
                                MessageBox.Show("The Zeiss FORUM EMR path has not been set for this machine (AdminPage->Integrations).", "Warning");
                                return;
                            }
                            string emrStorage = System.IO.Path.Combine(file, "EMR_STORAGE");
                            new recPage_DicomImport(admin, emrStorage, acctid, recPage_DicomImport.Mode.ZeissFORUM);
                        } else if (paramsr.Equals("VisiOffice")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            VisiOffice.sendToVisiOffice(getPat(out wrap));
                        } else if (paramsr.Equals("Copy Grid to Clipboard")) {
                            string gridParam = null;
                            StringBuilder SB = new StringBuilder();
                            DataObject copyToClipBoard = new DataObject();
                            // Grids are read from keys f0, f1, f2 and onward until one is missing
                            // or empty. Each key holds its own XML: a is the grid's field id, b
                            // removes headers and c is the delimiter, and every grid appends to
                            // the same DataObject.
                            for (int s = 0; !string.IsNullOrEmpty(gridParam = CNIcomponent.getStrFromXML(field, "f" + s)); s++) {
                                int fidCopy = CNIcomponent.getIntFromXML(gridParam, "a");
                                bool removeHeaders = CNIcomponent.getBoolFromXML(gridParam, "b");
                                string delimiter = CNIcomponent.getStrFromXML(gridParam, "c");

                                Field field_to_load = this.getField(this.fields, fidCopy);
                                // A grid field that cannot be found ends the whole branch, so
                                // later keys are not processed.
                                if (field_to_load == null) { return; }
                                if (field_to_load.default_page == -1) { return; }

                                GridField field_to_load_gf = null;
                                Control tempCon_ctlf = findControl(fidCopy, field_to_load.default_page, null, null, null);
                                if (tempCon_ctlf != null) {
                                    if (tempCon_ctlf is GridField) {
                                        field_to_load_gf = ((GridField)tempCon_ctlf);
                                        field_to_load_gf.copyToClipBoard(removeHeaders, delimiter, copyToClipBoard);
                                    }
                                }
                            }
                        } else if (paramsr.Equals("Load Optos")) {
                            bool dispLocation = false;
                            // getIniFileExec accepts either of the two program names; a null
                            // result ends the branch.
                            string exe = getIniFileExec("optoExec", null, new string[] { "capture.exe", "scheduler.exe" }, "Initializing... Select a Optos Executable File", ref dispLocation);
                            if (exe == null) return;

                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to Optos command line utility", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });

                            string savedLoc = NORMETOAdmin.getIniValue("ImportDicomFolder");
                            // The output folder handed to the program is the ImportDicomFolder ini
                            // value, or rootDir\compressed when that is unset.
                            if (string.IsNullOrEmpty(savedLoc)) savedLoc = NORMETOAdmin.rootDir + "\\compressed";
                            // Patient data goes in one quoted, caret-separated -sp value: account
                            // id, last, first, middle, sex, birthday and doctor, with a blank sex
                            // sent as O and the birthday as yyyyMMdd or empty.
                            string args =
                                "-sp \"" + pat.getAcctid() + "^" + pat.patient_last_name + "^" + pat.patient_first_name + "^" + pat.patient_middle_name + "^" + (pat.patient_sex == ' ' ? 'O' : pat.patient_sex) + "^" +
                                        (pat.birthday.HasValue ? ((DateTime)pat.birthday).ToString("yyyyMMdd") : "") + "^" + getDoctor() + "\" " +
                                "-spath \"" + savedLoc + "\"";
                            if (dispLocation)
                                MessageBox.Show("Running: " + exe + " " + args);
                            // The full command line is also put on the clipboard as text before
                            // the program starts.
                            Clipboard.SetData(DataFormats.Text, exe + " " + args);
                            NORMETOAdmin.runThread(exe, args);

                            // A watcher on that folder, not including subfolders, calls
                            // watchDicomFile_Changed on last-write changes, so files the program
                            // saves there can be picked up.
                            watchForDicom = new System.IO.FileSystemWatcher(savedLoc);
                            watchForDicom.IncludeSubdirectories = false;
                            watchForDicom.NotifyFilter = System.IO.NotifyFilters.LastWrite;
                            watchForDicom.Changed += new FileSystemEventHandler(watchDicomFile_Changed);
                            watchForDicom.EnableRaisingEvents = true;
                        } else if (paramsr.Equals("Load Optos (Review)")) {
                            bool showLocation = false;
                            string exe = getIniFileExec("optoExecRev", null, "review.exe", "Initializing... Select a Optos Review.exe File", ref showLocation);
                            if (exe == null) return;

                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient's RALNEDOR internal acctid to Optos (review) command line utility", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                            // This program receives only the account id after -sp; the command
                            // line also goes to the clipboard before it starts.
                            string args = "-sp " + pat.acctid;
                            if (showLocation)
                                MessageBox.Show("Running: " + exe + " " + args);
                            Clipboard.SetData(DataFormats.Text, exe + " " + args);
                            NORMETOAdmin.runThread(exe, args);

                        } else if (paramsr.Equals("Load Optos (Web Name)")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            string ip = CNIcomponent.getStrFromXML(field, "a");
                            // The address is built from the host in key a and the patient's name
                            // parts joined by ^, with dob=yyyyMMdd appended only when the birthday
                            // is known; Process.Start hands it to the default handler.
                            System.Diagnostics.Process.Start("http://" + ip + "/directlink.aspx?pn=" + pat.patient_last_name + "^" + pat.patient_first_name + "^" + pat.patient_middle_name + (!pat.birthday.HasValue ? "" : "&dob=" + ((DateTime)pat.birthday).ToString("yyyyMMdd")));
                        } else if (paramsr.Equals("Load Optos (Web ID)")) {
                            string ip = CNIcomponent.getStrFromXML(field, "a");
                            // This form sends only the account id to the same page on the host
                            // from key a.
                            System.Diagnostics.Process.Start("http://" + ip + "/directlink.aspx?pid=" + acctid);
                        } else if (paramsr.Equals("Login Cool Doctor") || paramsr.Equals("Login EyeCareLive") || paramsr.Equals("EyeCareLive - Login")) {
                            // Three spellings of the login command share one branch that opens the
                            // browser session for the current employee's stored login.
                            normeto.opti.cooldoc.CoolDoc cdoc = admin.getCoolDoc(admin.getCurrentEmpid());
                            normeto.opti.cooldoc.CoolDoc.loadBrowser(cdoc);
                        } else if (paramsr.Equals("Send Patient EyeCareLive") || paramsr.Equals("EyeCareLive - Send Patient")) {
                            normeto.opti.cooldoc.CoolDoc cdoc = admin.getCoolDoc(admin.getCurrentEmpid());
                            // Without a stored login for the current employee, the user is told
                            // and nothing is sent.
                            if (cdoc == null) {
                                CustomMessageBox.ShowBox("This Employee does not have a valid login to EyeCareLive", "Please add EyeCareLive Login info to this employee");
                                return;
                            }
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            // The patient is sent with a fixed country of US; only a true result
                            // is confirmed to the user.
                            if (normeto.opti.cooldoc.CoolDoc.sendPatient(cdoc, pat.patient_first_name, pat.patient_last_name, pat.getEmailAddress(), pat.birthday, pat.patient_sex, pat.patient_address1, pat.patient_city,
                                pat.patient_state, pat.patient_zip, "US", pat.getPhoneNum()))
                                CustomMessageBox.ShowBox("Patient Sent", "Patient sent to EyeCareLive");
                        } else if (paramsr.Equals("EyeCareLive - Get PDF")) {
                            normeto.opti.cooldoc.CoolDoc cdoc = admin.getCoolDoc(admin.getCurrentEmpid());
                            if (cdoc == null) {
                                CustomMessageBox.ShowBox("This Employee does not have a valid login to EyeCareLive", "Please add EyeCareLive Login info to this employee");
                                return;
                            }
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            // A missing email is reported but does not stop the branch; the
                            // appointment window still opens, with loadSaveFile passed to it as an
                            // EventHandler.
                            if (string.IsNullOrEmpty(pat.getEmailAddress())) {
                                CustomMessageBox.ShowBox("This Employee does not have a valid Email Address", "Please add an email to the the Patient's Profile to access EyeCareLive.");
                            }
                            new normeto.opti.cooldoc.displayAppts(cdoc, pat.getEmailAddress(), new System.EventHandler(loadSaveFile), pat.patient_first_name, pat.patient_last_name, pat.birthday, pat.patient_sex, pat.getAddress1Line(), pat.patient_city,
                                pat.patient_state, pat.patient_zip, "US", pat.getPhoneNum());
                        } else if (paramsr.Equals("Create Diag")) {
                            new adminPage_diag_pu(admin, null, new System.EventHandler(createDiagCode), null, null);
                        } else if (paramsr.Equals("Convert ICD10")) {
                            // Each current diagnosis code becomes a menu item listing its ICD-10
                            // conversions, each tagged with the conversion and handled by
                            // switchDiag; a code with no conversions shows a single None entry,
                            // and no menu appears when there are no codes.
                            var codes = getDiagCodes();
                            if (codes != null && codes.Count > 0) {
                                ContextMenu cm = new ContextMenu();
                                for (int i = 0; i < codes.Count; i++) {
                                    MenuItem TOP_MI = new MenuItem(codes[i].code);
                                    var conversions = admin.convertDiagCode10(codes[i]);
                                    if (conversions.Length == 0) TOP_MI.MenuItems.Add("None");
                                    else {
                                        for (int j = 0; j < conversions.Length; j++) {
                                            MenuItem newOne = new MenuItem(conversions[j].code + " : " + conversions[j].diag, new System.EventHandler(switchDiag));
                                            newOne.Tag = conversions[j];
                                            TOP_MI.MenuItems.Add(newOne);
                                        }
                                    }
                                    cm.MenuItems.Add(TOP_MI);
                                }
                                cm.Show(medButton, new Point(0, 0));
                            }
                        } else if (paramsr.Equals("Add Order")) {
                            // A doctor must be assigned before an order is created; getEmp is
                            // called again for the order wrapper.
                            Employee emp = getEmp();
                            if (emp == null) {
                                MessageBox.Show("You must assign a doctor to this chart before creating an order");
                                return;
                            }

                            // A basic order is created with the radiology and imaging type and a
                            // radiology order item.
                            normeto.libs.BasicOrder order = normeto.libs.BasicOrder.createBasic();
                            order.Type = "Radiology/Imaging";
                            order.Item = new normeto.libs.BasicOrderRadOrder();
                            Form orders = new Form();
                            orders.Text = "Create Order Window";
                            orders.Icon = ParentForm.Icon;
                            orders.StartPosition = FormStartPosition.CenterParent;
                            // With AutoSize on while the orders window is added, the form's size
                            // at that point becomes its minimum; AutoSize is then turned off and
                            // the window anchored on all sides, so the form can be enlarged, the
                            // window grows with it, and the form cannot be made smaller than that
                            // size.
                            orders.AutoSize = true;
                            OrdersWindow ow = new OrdersWindow(new orderWrapper(order, acctid, getEmp()));
                            orders.Controls.Add(ow);
                            orders.MinimumSize = orders.Size;
                            ow.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                            orders.AutoSize = false;
                            orders.ShowDialog();
                        } else if (paramsr.Equals("Oculus")) {
                            bool showLocation = false;
                            string exe = getIniFileExec("oculusExec", null, "go.exe", "Initializing... Select a Oculus go.exe File", ref showLocation);
                            if (exe == null) return;

                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            // A birthday is required because the file below writes it in
                            // dd.MM.yyyy form.
                            if (!pat.birthday.HasValue) {
                                CustomMessageBox.ShowBox("Birthday is missing", "Birthday is a required field");
                                return;
                            }
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to Oculus file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                            // The file has five lines: last name, first name, birthday, acctid and
                            // the integer from key a; it is written as DEFAULT.PAT beside the
                            // program before the program starts.
                            StringBuilder file = new StringBuilder();
                            file.Append(pat.patient_last_name).AppendLine();
                            file.Append(pat.patient_first_name).AppendLine();
                            file.Append(pat.birthday.Value.ToString("dd.MM.yyyy")).AppendLine();
                            file.Append(pat.acctid).AppendLine();
                            file.Append(CNIcomponent.getIntFromXML(field, "a")).AppendLine();

                            System.IO.FileInfo info = new System.IO.FileInfo(exe);
                            string path = info.DirectoryName + "/DEFAULT.PAT";
                            if (showLocation)
                                CustomMessageBox.ShowBox("File Save Location", "File saved = " + path);

                            File.WriteAllText(path, file.ToString());


                            System.Diagnostics.Process.Start(exe);
                        } else if (paramsr.Equals("Eye Photo Systems")) {
                            string folder = NORMETOAdmin.getIniValue("eyePhotoDir");
                            // The folder is remembered in the eyePhotoDir ini value; when unset a
                            // folder browser asks for it and the answer is saved.
                            if (string.IsNullOrEmpty(folder)) {
                                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                                folderBrowserDialog.Description = "Eye Photo Systems Import Folder";
                                folderBrowserDialog.SelectedPath = "\\\\epsserver\\EPSData\\epsimport";
                                folderBrowserDialog.ShowNewFolderButton = true;
                                if (folderBrowserDialog.ShowDialog().Equals(DialogResult.OK)) {
                                    folder = folderBrowserDialog.SelectedPath;
                                    NORMETOAdmin.setIniValue("eyePhotoDir", folder, true);
                                }
                            }
                            if (folder == null) return;

                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to Eye Photo Systems web request", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                            StringBuilder file = new StringBuilder();

                            // A one-row CSV with a header; commas in names become spaces so they
                            // cannot split the columns, a missing birthday uses a fixed
                            // placeholder date, sex is lower-cased and the last column is 1.
                            file.Append("patientid,firstname,lastname,dob,gender,scheduled").AppendLine();
                            file.Append(pat.acctid).Append(',').
                                Append(pat.patient_first_name.Replace(',', ' ')).Append(',').
                                Append(pat.patient_last_name.Replace(',', ' ')).Append(',').
                                Append(!pat.birthday.HasValue ? "1900-01-01" : ((DateTime)pat.birthday).ToString("yyyy-MM-dd")).Append(',').
                                Append(pat.patient_sex.ToString().ToLower()).Append(",1").AppendLine();
                            // The file is named from the account id, so a later export for the
                            // same patient replaces it.
                            File.WriteAllText(folder + "\\epsimport_" + pat.acctid + ".csv", file.ToString());

                        } else if (paramsr.Equals("Eye Photo Systems - Web")) {


                            bool showURL = false;
                            // The POST address is remembered in an ini value; the first time it is
                            // entered, showURL makes the service's response visible.
                            string URL = NORMETOAdmin.getIniValue("eyePhotoURL");
                            if (string.IsNullOrEmpty(URL)) {

                                admin_pu pu = admin_pu.find_admin_pu(admin, "URL for Eye Photo Systems POST command", "", false, null, false, true, "http://epsserver/emr-add-patient.php", true);
                                if (pu.DialogResult == DialogResult.OK) {
                                    URL = pu.textBox1.Text;
                                    NORMETOAdmin.setIniValue("eyePhotoURL", URL, true);
                                    showURL = true;
                                }
                            }
                            if (URL == null) return;
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying Patient Demographics to make Eye Photo Systems web request", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                            string[][] data = {new string[]{ "patientid", "firstname", "lastname", "dob", "gender", "scheduled"},
                                                new string[]{ pat.acctid + "",pat.patient_first_name + "",pat.patient_last_name + "",
                                                        !pat.birthday.HasValue ? "1900-01-01" : ((DateTime)pat.birthday).ToString("yyyy-MM-dd"),
                                                        pat.patient_sex.ToString().ToLower(),"1"} };

                            string file = Utilities.getPostData(data);
                            string two = Utilities.getWebPageData(URL, file, Utilities.WebMethod.POST);
                            // The response is shown when it contains error or when the address was
                            // just set.
                            if ((two != null && two.Contains("error")) || showURL) CustomMessageBox.ShowBox("Sent to Web Service", "Response: " + two);
                        } else if (paramsr.Equals("Eye Photo Systems - Web Load")) {
                            //Optionally read from field "a" for the Computer Name to use for camera attribute.
                            string URL = NORMETOAdmin.getIniValue("eyePhotoURL2");
                            string compName = NORMETOAdmin.getIniValue("eyePhotoURL2b");
                            // Any non-empty link text overrides the stored computer name with its
                            // key a value.
                            if (!string.IsNullOrEmpty(field))
                                compName = CNIcomponent.getStrFromXML(field, "a");

                            bool showURL = false;
                            // Both prompts appear only when the address is unset; the computer
                            // name from the second prompt is stored only when no name was found
                            // earlier.
                            if (string.IsNullOrEmpty(URL)) {
                                admin_pu pu = admin_pu.find_admin_pu(admin, "URL for Eye Photo Systems POST command", "", false, null, false, true, "http://epsserver/emr-examine-patient.php", true);
                                if (pu.DialogResult == DialogResult.OK) {
                                    URL = pu.textBox1.Text;
                                    NORMETOAdmin.setIniValue("eyePhotoURL2", URL, true);
                                    showURL = true;
                                }

                                pu = admin_pu.find_admin_pu(admin, "Computer Name of Camera for Eye Photo Systems POST command", "", false, null, false, true, System.Environment.MachineName, true);
                                if (pu.DialogResult == DialogResult.OK && string.IsNullOrEmpty(compName)) {
                                    compName = pu.textBox1.Text;
                                    NORMETOAdmin.setIniValue("eyePhotoURL2b", compName, true);
                                }
                            }
                            if (URL == null) return;
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            // Only the account id and the camera computer name are posted.
                            string[][] data = {new string[]{ "patientid", "camera"},
                                                new string[]{ pat.acctid + "", compName
                                                        } };

                            string file = Utilities.getPostData(data);
                            string two = Utilities.getWebPageData(URL, file, Utilities.WebMethod.POST);
                            if ((two != null && two.Contains("error")) || showURL) CustomMessageBox.ShowBox("Sent to Web Service", "Response: " + two);
                        } else if (paramsr.Equals("Add Billing")) {
                            Callaren.BillingAdd.show(this.billAdd_target);
                        } else if (paramsr.Equals("Import Billing from last")) {
                            // The branch needs an edit date and at least one stored record, then a
                            // billing grid field; any missing piece ends it without a message.
                            if (!editDate.HasValue || !CNIArray.NotNullOrEmpty<MedComp>(comps)) return;
                            FieldWrapper wrap = null;

                            if (!MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.BilllingGrid, null, null, null,
                                true, null, ref wrap)) return;
                            if (wrap == null) return;
                            if (wrap.field == null || wrap.ctrl == null) return;
                            if (!(wrap.ctrl is BillingGridControl)) return;
                            BillingGridControl bc = (BillingGridControl)wrap.ctrl;
                            // imp is editDate without fractions of a second, while each record is
                            // compared by its date at midnight. Records on or after imp are
                            // skipped, so a record dated the same day as editDate still qualifies
                            // unless editDate is exactly midnight: 10:15 on that day is later than
                            // its midnight.
                            DateTime imp = new DateTime(editDate.Value.Year, editDate.Value.Month, editDate.Value.Day, editDate.Value.Hour, editDate.Value.Minute, editDate.Value.Second);
                            MedComp lastMC = null;
                            for (int i = 0; i < comps.Length; i++) {
                                MedComp m = comps[i];
                                if (!m.startDateTime.HasValue) continue;
                                DateTime mTime = new DateTime(m.startDateTime.Value.Year, m.startDateTime.Value.Month, m.startDateTime.Value.Day);
                                if (mTime >= imp) continue;

                                // The latest qualifying date wins; on a tie the record found first
                                // is kept.
                                if (lastMC != null) {
                                    DateTime latest = new DateTime(lastMC.startDateTime.Value.Year, lastMC.startDateTime.Value.Month, lastMC.startDateTime.Value.Day);
                                    if (mTime > latest)
                                        lastMC = m;
                                } else lastMC = m;
                            }
                            if (lastMC == null) return;
                            if (string.IsNullOrEmpty(lastMC.xml)) return;
                            List<BillingWrapper> list = null;
                            // The chosen record's stored xml is turned into billing rows, and the
                            // copy is logged as a Copying billing code action before the rows are
                            // added to the grid and fieldTextChanged is raised on its BillGF.
                            if (!BillingGridField.getBillWrapList(wrap, lastMC.xml, ref list)) return;
                            AuditLog_RecordAction aal = new AuditLog_RecordAction(lastMC.acctid, null, false, null, lastMC.startDateTime, "mcs", 0, null, 
                                NORMETOAdmin.DataType.BillCode,
                                NORMETOAdmin.DataViewType.Other, NORMETOAdmin.DataActionType.Copying, false, null, null, null);
                            aal.description = "Copying last MedComp's Billing Grid to currently viewed MedComp";
                            AuditLog_RecordAction.add(aal);
                            bc.addBillWrapList(list);
                            fieldTextChanged(bc.BillGF, new EventArgs());
                        } else if (paramsr.Equals("Diag DropDown")) {
                            // Key a is the search text and key b the target; up to 100 matches are
                            // shown as code : description items handled by cm_ItemClicked.
                            string val = CNIcomponent.getStrFromXML(field, "a");
                            int text = CNIcomponent.getIntFromXML(field, "b");
                            DiagCode[] matches = admin.getDiagCodesSearchText(val);
                            ContextMenuStrip cm = new ContextMenuStrip();
                            for (int i = 0; i < matches.Length && i < 100; i++) {
                                cm.Items.Add(matches[i].code + " : " + matches[i].diag);
                            }
                            cm.ItemClicked += new ToolStripItemClickedEventHandler(this.cm_ItemClicked);
                            // With b = 3 the menu's Tag is 2; b = 1 leaves the Tag unset.
                            if (text != 1)//push anywhere -> used for MU tab in med rec currently.
                                cm.Tag = text - 1;
                            cm.Show(medButton, new Point(0, 0));
                        }
                        else if (paramsr.Equals("Export CSV"))
                        {
                            // Key a lists field ids separated by commas; empty entries are
                            // dropped, and a non-numeric entry becomes 0 but still takes a column.
                            string fields = CNIcomponent.getStrFromXML(field, "a");
                            List<int> fieldsList = new List<int>();
                            string[] fieldsSplit = fields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < fieldsSplit.Length; i++)
                            {
                                int num = 0;
                                int.TryParse(fieldsSplit[i].Trim(), out num);
                                fieldsList.Add(num);
                            }
                            string loc = CNIcomponent.getStrFromXML(field, "b");
                            string[] values = new string[fieldsList.Count];
                            for (int i = 0; i < fieldsList.Count; i++) values[i] = getFieldVal(fieldsList[i]);
                            // One row of values is written to the key b location, and the last
                            // argument is true only when that location is set.
                            Utilities.printToFile(null, new string[][] { values }, loc, !string.IsNullOrEmpty(loc));
                        }
                        else if (paramsr.Equals("Import Patient Photo")) {
                            int photoFid = CNIcomponent.getIntFromXML(field, "a");
                            // Key a must name the picture field; 0 ends the branch.
                            if (photoFid == 0) return;
                            DateTime? dt = (DateTime?)DateTime.Now;
                            // The media record is described by today's displayed date and is
                            // created before the target field is checked, so a missing or unplaced
                            // field still leaves the stored image behind.
                            normeto.libs.File file = new normeto.libs.File(0, 0, acctid, 0, NORMETOAdmin.displayDate(dt) + " - Imported From Photo", "", dt, string.Empty, 0, null);
                            List<AuditLog_RecordAction.AddWrapper> awimg = null;
                            Image patPicture = admin.getPatPhoto(acctid, ref awimg);
                            if (patPicture != null) {
                                AuditLog_RecordAction.convertAndAdd(awimg, NORMETOAdmin.DataActionType.Copying, "Copying Patient Photo");
                                AuditLog_RecordAction.convertAndAdd(awimg, NORMETOAdmin.DataActionType.Displaying, "Viewing Patient Photo");
                                // The photo is saved to a temp file named after the account, which
                                // becomes the file record's filename.
                                string loc = NORMETOAdmin.rootDir + "/temp/pat" + acctid + ".jpg";
                                patPicture.Save(loc);
                                file.filename = loc;
                                admin.createMedRecImage(file);
                                Field field1 = getField(fields, photoFid);
                                if (field1 == null) return;
                                int page = field1.default_page;
                                if (page == -1) return;
                                // The cast expects a CNIPictureBox at that field; any other
                                // control throws and the outer catch logs it.
                                CNIPictureBox pb = (CNIPictureBox)findControl(photoFid, page, null, null, null);
                                pb.setImg(file.fid, file.table);
                                AuditLog_RecordAction.AddWrapper wrap = null;
                                // The picture box gets the new record's fid and table, the image
                                // is loaded and resized to the box, and its Text keeps the fid.
                                pb.Image = Utilities.resizeImage(getImage(file.fid, out wrap), pb.Size);
                                AuditLog_RecordAction.convertAndAdd2(wrap, NORMETOAdmin.DataActionType.Displaying, "Displaying", (string)null);
                                pb.Text = file.fid + "";
                            }
                        } else if (paramsr.Equals("Send to DigiVersal")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copying, "Copying patient name to DigiVersal command", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Identifier });
                            string prog = CNIcomponent.getStrFromXML(field, "a");
                            // Arguments: acctid, "last, first" in quotes, birthday as yyyyMMdd
                            // with a fixed placeholder when unknown, and the sex character; the
                            // full command is logged before it starts.
                            string args = acctid + " \"" + pat.patient_last_name + ", " + pat.patient_first_name + "\" " + (!pat.birthday.HasValue ? "19000101" : ((DateTime)pat.birthday).ToString("yyyyMMdd")) + " " + pat.patient_sex;
                            Logger.Write("Send to Digiversal " + prog + " " + args);
                            System.Diagnostics.Process.Start(prog, args);
                        } else if (paramsr.Equals("Code Safe"))
                        {
                            // Does nothing unless useCodeSafe is set.
                            if (useCodeSafe) cspanel.PopUpSearch();
                        }
                        else if (paramsr.Equals("Optovue") || paramsr.Equals("EyeSuite"))
                        {
                            string exe = CNIcomponent.getStrFromXML(field, "a");
                            // The process's current directory is set to the program's folder while
                            // it starts and reset to rootDir afterwards.
                            System.IO.Directory.SetCurrentDirectory(new System.IO.FileInfo(exe).Directory.FullName);
                            // Both forms build quoted arguments through createArgsWithQuotes with
                            // n/a as its second argument; the second form replaces the first and
                            // sends female for F and male for anything else.
                            string args = createArgsWithQuotes(new string[] { acctid.ToString(), pat.patient_last_name, pat.patient_first_name, pat.patient_middle_name, pat.patient_sex.ToString(), !pat.birthday.HasValue ? "01/01/1900" : NORMETOAdmin.displayDate(pat.birthday), "", NORMETOAdmin.displayDate(getMedRecDate()), "1" }, "n/a");
                            if (paramsr.Equals("EyeSuite"))
                                args = createArgsWithQuotes(new string[] { "-f", acctid.ToString(), pat.patient_last_name, pat.patient_first_name, !pat.birthday.HasValue ? "01/01/1977" : NORMETOAdmin.displayDate(pat.birthday), pat.patient_sex == 'F' ? "female" : "male", "PERIMETRY_STATIC" }, "n/a");
                            System.Diagnostics.Process.Start(exe, args);
                            System.IO.Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
                        }
                        else if (paramsr.Equals("View Notes")) {
                            new viewComments(admin, acctid).Show();
                        } else if (paramsr.Equals("Send To Noah")) {
                            // NoahDebug turns on step-by-step message boxes; they do not change
                            // the outcome.
                            bool showMessages = NORMETOAdmin.getBoolIniVal("NoahDebug");
                            if (showMessages) CustomMessageBox.ShowBox("Debug Noah", "Sending to Noah");
                            normeto.audio.himsa.AudioPatient send = new normeto.audio.himsa.AudioPatient();
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            send.Address1 = pat.patient_address1;
                            // The patient id sent is a fixed prefix plus the account id; birthday
                            // and gender are set only when known, with 1 for M and 2 for F.
                            send.BackEndSystemPatientId = "RALNEDOR" + pat.getAcctid();
                            if (pat.birthday.HasValue)
                                send.BirthDate = ((DateTime)pat.birthday).ToString("yyyy-MM-dd");
                            send.City = pat.patient_city;
                            send.FirstName = pat.patient_first_name;
                            if (pat.patient_sex == 'M')
                                send.Gender = "1";
                            else if (pat.patient_sex == 'F')
                                send.Gender = "2";
                            send.LastName = pat.patient_last_name;
                            send.Zip = pat.patient_zip;
                            // noahDir is resolved once from the NoahDir ini value or a default and
                            // then kept for later presses.
                            if (noahDir == null) {
                                noahDir = NORMETOAdmin.getIniValue("NoahDir");
                                if (string.IsNullOrEmpty(noahDir)) noahDir = "C:/RALNEDORListener";
                            }
                            try {
                                if (showMessages) CustomMessageBox.ShowBox("Debug Noah", "Mapping Drive " + Path.GetDirectoryName(noahDir));
                                // The parent of noahDir is connected as a mapped drive first; a
                                // failure only shows a message with the first two characters of
                                // noahDir, and the write still goes ahead.
                                Utilities.connectMappedDrive(Path.GetDirectoryName(noahDir));
                            }
                            catch (Exception ex) {
                                MessageBox.Show("Error with mapped drive " + noahDir.Substring(0, 2) + " " + ex.Message);
                            }
                            // The serialized patient is written into the in folder as
                            // <acctid>.spat.
                            File.WriteAllText(noahDir + "/in/" + pat.acctid + ".spat", Utilities.Serialize(send));
                            if (showMessages) CustomMessageBox.ShowBox("Debug Noah", "Writing File " + noahDir + "/in/" + pat.acctid + ".spat");
                        } else if (paramsr.Equals("Import Noah")) {
                            bool showMessages = NORMETOAdmin.getBoolIniVal("NoahDebug");
                            if (showMessages) CustomMessageBox.ShowBox("Debug Noah", "Importing From NOAH");

                            if (noahDir == null) {
                                noahDir = NORMETOAdmin.getIniValue("NoahDir");
                                if (string.IsNullOrEmpty(noahDir)) noahDir = "C:/RALNEDORListener";
                            }
                            try {
                                if (showMessages) CustomMessageBox.ShowBox("Debug Noah", "Mapping Drive " + Path.GetDirectoryName(noahDir));
                                Utilities.connectMappedDrive(Path.GetDirectoryName(noahDir));
                            }
                            catch (Exception ex) {
                                MessageBox.Show("Error with mapped drive " + noahDir.Substring(0, 2) + " " + ex.Message);
                            }
                            // A leftover reply from an earlier request is deleted first, so the
                            // watcher below only reacts to a fresh file.
                            string delPath = noahDir + "/out/" + pat.acctid + ".gpat";
                            if (showMessages) CustomMessageBox.ShowBox("Debug Noah", "Writing File " + noahDir + "/in/" + pat.acctid + ".gpat");
                            if (File.Exists(delPath)) File.Delete(delPath);

                            // The previous watcher stops raising events before a new one watches
                            // the out folder for this patient's reply file by name.
                            if (noahImportFile != null) noahImportFile.EnableRaisingEvents = false;
                            noahImportFile = new System.IO.FileSystemWatcher(noahDir + "/out/", pat.acctid + ".gpat");
                            noahImportFile.IncludeSubdirectories = false;
                            noahImportFile.NotifyFilter = NotifyFilters.LastWrite;
                            noahImportFile.Changed += new FileSystemEventHandler(noahImportFile_Changed);
                            noahImportFile.EnableRaisingEvents = true;
                            noahImportFile.InternalBufferSize = 16384;//up to 65536

                            try {
                                if (showMessages) CustomMessageBox.ShowBox("Debug Noah", "Mapping Drive " + Path.GetDirectoryName(noahDir));
                                Utilities.connectMappedDrive(Path.GetDirectoryName(noahDir));
                            }
                            catch (Exception ex) {
                                MessageBox.Show("Error with mapped drive " + noahDir.Substring(0, 2) + " " + ex.Message);
                            }

                            if (showMessages) CustomMessageBox.ShowBox("Debug Noah", "Waiting for File " + noahDir + "/out/" + pat.acctid + ".gpat");
                            // noahFids from key a and a reset noahcount are stored on the page
                            // before the request file is written.
                            noahFids = CNIcomponent.getStrFromXML(field, "a");
                            noahcount = 0;
                            string sendFile = noahDir + "/in/" + pat.acctid + ".gpat";
                            // The request file holds the record date as yyyy-MM-dd, or today when
                            // the record has none.
                            File.WriteAllText(sendFile, this.getMedRecDate().GetValueOrDefault(DateTime.Today).ToString("yyyy-MM-dd"));
                            if (noahTimer != null) noahTimer.Dispose();
                            // Any earlier timer is disposed; for a noahDir not on drive C a timer
                            // calls noahTimerCheck after 2 seconds, and its zero period means the
                            // callback runs once.
                            if (!noahDir.StartsWith("C:"))
                                noahTimer = new System.Threading.Timer(e => noahTimerCheck(), null, TimeSpan.FromSeconds(2), TimeSpan.Zero);
                        } else if (paramsr.Equals("EyeCarrot")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            normeto.opti.eyecarrot.Patient aPat = new normeto.opti.eyecarrot.Patient();
                            // A missing birthday becomes DateTime's default value in dd-MMMM-yyyy
                            // form; sex is sent as 1 for M, 2 for F and 0 otherwise.
                            aPat.dob = pat.birthday.GetValueOrDefault().ToString("dd-MMMM-yyyy");
                            aPat.email = pat.getEmailAddress();
                            aPat.first = pat.patient_first_name;
                            aPat.last = pat.patient_last_name;
                            aPat.sex = (pat.patient_sex == 'M' ? 1 : (pat.patient_sex == 'F' ? 2 : 0));
                            aPat.visible = true;
                            // The window gets the third-party login stored for the current
                            // employee.
                            new normeto.opti.eyecarrot.displayEyeCarrot(admin.get3rdParty(NORMETOAdmin.ThirdParty.EyeCarrot, admin.getCurrentEmpid()), aPat);
                        } else if (paramsr.Equals("Import ESSILOR")) {
                            // An earlier rl that is still open is closed before a new recPage_lux
                            // takes its place, so only one is open at a time.
                            if (rl != null && !rl.IsDisposed) rl.Close();
                            rl = new recPage_lux(field, returnLux);
                        } else if (paramsr.Equals("Show Insurance Details")) {
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            AuditLog_RecordAction.AddWrapper wrap2 = null;
                            // Patient and insurance are both passed, and the window is shown owned
                            // by this page.
                            insInfo show = new insInfo(admin, acctid, getPat(out wrap), getPatIns(out wrap2));
                            show.Show(this);
                        } else if (paramsr.Equals("Topcon Harmony")) {
                            // The address base and user name come from ini values, with a fixed
                            // base and emp plus the current employee id as defaults.
                            string url = NORMETOAdmin.getIniValue("HarmonyURL");
                            if (string.IsNullOrEmpty(url)) url = "https://harmony.topcon.app/CCRR0000/#/web-link/encrypted/";
                            string user = NORMETOAdmin.getIniValue("HarmonyEMP");
                            if (string.IsNullOrEmpty(user)) user = "emp" + admin.getCurrentEmpid();
                            AuditLog_RecordAction.AddWrapper wrap = null;
                            Patient pat = getPat(out wrap);
                            // The query carries n as DateTime.Now.Ticks / 10000, a count in
                            // milliseconds since 10,000 ticks make one millisecond, plus a UTC
                            // timestamp; the whole string is encrypted with Encrypt and appended
                            // to the base before Process.Start opens it.
                            url += Encrypt("lt=1&u=" + user + 
                                "&n=" + (DateTime.Now.Ticks / 10000) +
                                "&ln=" + pat.patient_last_name + 
                                "&fn="+pat.patient_first_name +
                                (!pat.birthday.HasValue ? "" : "&dob="+((DateTime)pat.birthday).ToString("yyyy-MM-dd"))+
                                "&timestamp="+DateTime.UtcNow.ToString("yyyyMMddhhmmss"), "KEY_HERE");
                            System.Diagnostics.Process.Start(url);
                        }else if (paramsr.Equals("Remove Diagnosis")) {
                            // The code to remove comes from key a of the link XML, here and for
                            // billing below.
                            removeDiagCode(CNIcomponent.getStrFromXML(field, "a"));
                        } else if (paramsr.Equals("Remove Billing")) {
                            removeBillCode(CNIcomponent.getStrFromXML(field, "a"));
                        }
                    }
                }
            } catch (Exception ex) {
                // Logging is the only handling; the caller is not told that the command failed.
                Logger.WriteError(ex);
            }
        }
    }
}
