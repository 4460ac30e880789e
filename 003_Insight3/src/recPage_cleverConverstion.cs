/*
 * Runs one configured record-page command. Each command arrives as an action, a result type and a
 * result: the action picks the target field and the result type picks the operation. The target
 * comes from a blank diagnosis or billing slot, a priority lookup, or a plain number, and the
 * command ends early when that leaves the -1 sentinel. The result type then copies, sets, pulls
 * earlier values, evaluates formulas, swaps fields or jumps to a page. Under "CP" it runs one of
 * many named custom programs that read patient data, write exchange files, start processes or open
 * windows, and some branches re-enter the command runner with a built command array. Any exception
 * is caught at the bottom and logged, so a failing command ends with a log entry rather than an
 * error dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using Aga.Controls.Tree;
using DORSAREN;
using Google.Authenticator;
using Insight3;
using Kno2.ApiTestClient.Core;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using normeto.audio.himsa;
using NORMETO_Interface;
using normeto.libs;
using normeto.opti.allscript;
using normeto.opti.cooldoc;
using normeto.opti.kiosk;
using normeto.opti.medlineplus;
using normeto.opti.printing;
using normeto.opti.remidio;
using normeto.opti.utilities;
using normeto.opti.renlato;
using DicomImageViewer;
using CNIPictureBox = Insight3.CNIPictureBox;
using Patient = normeto.libs.Patient;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage

    {
        #region "Button Command"

        /// <summary>
        /// Runs one command. vals must hold at least three entries: vals[0] is the action, which
        /// selects the target field id or, under CP, carries parameters as XML elements; vals[1] is
        /// the result type; vals[2] is the result. index is reused as a scan position by the
        /// EQUATION branch and passed on by RBC. targetLink is read by FBill_Mod and targetLinkRow
        /// by FBill and FBill_Mod, and resultLink receives whatever link the FBill lookup writes
        /// back through its ref parameter.
        /// </summary>
        private void runButtonCommands(string[] vals, int index, DateTime? pMedRecDate, int? targetLink, int? targetLinkRow, ref int? resultLink)
        {
            try
            {
                // linkAL is reset at the start of every command, so anything an earlier command
                // left in it is not seen during this one.
                if (linkAL != null)
                    linkAL = null;

                // Only the action is trimmed. resultType and result are compared and parsed
                // exactly as stored, so a stray space in either makes the branches below miss
                // their match or throw. A vals array with fewer than three entries throws here,
                // and the outer catch logs it.
                string action = vals[0].Trim();
                string resultType = vals[1];
                string result = vals[2];

                // -1 marks "no target". Each action form below tries to replace it, and if it is
                // still -1 afterwards the command ends without doing anything.
                int fid = -1;
                // A diagnosis action may carry a slot number after a colon. "FDiag:2" asks for
                // slot 2, while a plain "FDiag" or an unparseable suffix such as "FDiag:x" leaves
                // number at 0.
                if (action.StartsWith("FDiag")) //FDiag:1
                {
                    int number = 0;
                    if (action.Contains(":"))
                    {
                        int.TryParse(action.Substring(action.IndexOf(':') + 1), out number);
                    }
                    fid = getFirstBlankField(Field.FieldType.diagCode, number); //get first Field in the fields chart with the target type and fid/index
                }
                else if (action.Equals("FBill"))
                {
                    // Finds the first empty billing-code field for the given link row. resultLink
                    // is passed by reference, so the caller receives whatever link value
                    // getFirstBlankField sets.
                    fid = getFirstBlankField(Field.FieldType.billCode, targetLinkRow, ref resultLink, -1);
                }
                else if (action.Equals("FBill_Mod"))
                {
                    // A billing modifier needs both the parent link and its row. If either is
                    // missing, or no blank sub-field exists under that row, fid stays -1 and the
                    // command stops.
                    if (targetLink != null && targetLinkRow != null)
                    {
                        int? resFid = getBlankSubField(Field.FieldType.billCode, targetLink.Value, targetLinkRow.Value);
                        if (resFid != null)
                            fid = resFid.Value;
                    }
                }
                else if (action.Contains("FOf-")) //FOf-0 (0 is priority)
                {
                    // The whole action text, including the priority after "FOf-", is handed to the
                    // lookup.
                    fid = getFirstBlankField(action);
                }
                else
                {
                    // Any other action is read as a field id. int.TryParse writes 0 when parsing
                    // fails, so a non-numeric action such as an XML parameter block ends with fid
                    // 0, not -1, and the result-type branches still run. The CP custom-program
                    // branches rely on this: they read action as parameters, and many of them
                    // ignore fid.
                    int.TryParse(action, out fid);
                }

                // Only the -1 sentinel stops here; fid 0 is let through.
                if (fid == -1)
                    return;

                if (resultType.Equals("LTF"))//pull value from the selected field(s) and set to a specific field
                {
                    // The value is read from the resolved field and pushed into the field named by
                    // result. Result takes the form of an optional "*" for append, a field id, and
                    // an optional 1-based row. For example "*120,2" appends into field 120 at row
                    // index 1, while "120" replaces the value at row 0.
                    string pullVal = getFieldVal(fid); //get val

                    bool isAppend = result.StartsWith("*"); //Start with *, this means append the value and not replace it
                    if (isAppend)
                    {
                        result = result.Substring(1);
                    }
                    string[] target = result.Split(','); //get fields from results

                    // int.Parse throws on a non-numeric target, and the outer catch logs it. A
                    // target of 0 is accepted here but skipped below.
                    int pushField = int.Parse(target[0]);
                    int pushRow = 0;
                    if (target.Length > 1)
                        pushRow = int.Parse(target[1]) - 1;

                    if (pushField != 0)
                    {
                        setField(pushField, pushRow, isAppend, pullVal, true, true);
                    }
                }
                else if (resultType.Equals("LTM")) //Link to Machine
                {
                    // The result is one digit for the machine number, a colon, then
                    // space-separated tokens. Numeric tokens are indexes into that machine's
                    // values, and other tokens are literal text, with "space" and "enter" standing
                    // for a blank and a line break. For example "2:3 space 4" yields machine 2's
                    // value 3, a blank, then its value 4.
                    if (result.Length >= 3 && result[1] == ':') //format <#>:<#> ... <#>
                    {
                        // Only the single character before the colon is read, so machines 0 to 9
                        // can be addressed.
                        int machineNum = int.Parse(result.Substring(0, 1));
                        string[] number = result.Substring(2).Split(' ');

                        StringBuilder formatStringB = new StringBuilder();
                        for (int i = 0; i < number.Length; i++)
                        {
                            if (Utilities.isInt(number[i]))
                            {
                                int index2 = int.Parse(number[i]);
                                formatStringB.Append(getMachineVal(machineNum, index2));
                            }
                            else
                            {
                                // "<space>" is replaced before "space" and "<enter>" before
                                // "enter", so the bracketed forms are consumed whole instead of
                                // leaving stray angle brackets behind.
                                formatStringB.Append(number[i].Replace("<space>", " ").Replace("space", " ").Replace("<enter>", "\r\n").Replace("enter", "\r\n"));
                            }
                        }
                        // The assembled text is normalised by MedComp.fixRxString and trimmed
                        // before it overwrites the target field.
                        string formatString = MedComp.fixRxString(formatStringB.ToString());
                        setFieldVal(fid, formatString.Trim());
                    }
                }
                else if (resultType.Equals("LTRX")) //Link to RX, or split values (eg.  -6.00   -2.00 x 073 = sphere / cyl x axis
                {
                    // The target field's current text is split into prescription parts. Result is
                    // upper-cased first, so "sprx..." and "SPRX..." both go to the spectacle
                    // setter, and anything else goes to the contact lens setter.
                    string val = getFieldVal(fid);
                    if (result.ToUpper().StartsWith("SPRX"))
                    {
                        setTextSP(result.ToUpper(), val);
                    }
                    else
                    {
                        setCLVal2(result.ToUpper(), val);
                    }
                }
                else if (resultType.Equals("F8"))
                {
                    // Emulates a key on the field's control. A field with default_page -1 has no
                    // control on any page and is skipped. List text boxes get the F8 handler,
                    // checkboxes are ticked, and other control types are left alone.
                    Field fie = getField(fields, fid);
                    if (fie != null)
                    {
                        int page = fie.default_page;
                        if (page != -1)
                        {
                            object floc = findControl(fid, page);
                            if (floc is NORMETOListTextBox)
                            {
                                NORMETOListTextBox fpl = (NORMETOListTextBox)floc;
                                if (fpl != null)
                                {
                                    NORMETOListTextBox.f8click(fpl);

                                }
                            }
                            else if (floc is CheckBox)
                            {
                                CheckBox checkBox = (CheckBox)floc;
                                checkBox.Checked = true;
                            }
                        }
                    }
                }
                else if (resultType.Equals("STV")) //Set To Value 
                {

                    // Set To Value. A leading "*" in result appends to the existing text instead
                    // of replacing it.
                    bool isAppend = result.StartsWith("*");
                    string curr = "";
                    Field fie = getField(fields, fid);
                    // For diagnosis fields, the text as it stood before this command is kept in
                    // currentDiagText.
                    if (fie != null && fie.type == Field.FieldType.diagCode)
                        currentDiagText = getFieldVal(fid);
                    if (fie != null)
                    {
                        if (isAppend)
                        {
                            result = result.Substring(1);

                            // In append mode the existing text gets a ", " separator unless it
                            // already ends with a comma. "A" plus "*B" becomes "A, B", while "A,"
                            // plus "*B" becomes "A,B".
                            curr = getFieldVal(fid);
                            if (!string.IsNullOrEmpty(curr.Trim()))
                            {
                                if (!curr.Trim().EndsWith(","))
                                    curr = curr.Trim() + ", ";
                            }

                            // The focused control is recognised by the naming pattern "mc_" plus
                            // the field id. Clearing it does not lose the old text, because curr
                            // already holds it and writes it back in front of result below.
                            if (NORMETOTextBox.current_focus != null && NORMETOTextBox.current_focus.Name == "mc_" + fid)
                                clearField(fid); //If current field has focus then append wont work, clear field instead
                        }
                        else
                        {
                            // Dropdown lists, numeric fields and four-line text boxes are emptied
                            // before the new value goes in. Other field types are overwritten by
                            // setFieldVal below without a prior clear.
                            if (fie != null && (fie.type == Field.FieldType.dropdownlist || fie.type == Field.FieldType.numeric || fie.type == Field.FieldType.textBox4line))
                                clearField(fid);//If it's a listtextbox, you must remove manually, 
                        }


                        #region result==UseReplace

                        // A "<useCustom>" prefix, eleven characters long, marks the rest as a
                        // custom pattern. The rest is expanded against the current patient by
                        // LinkedFields.getCustomPatString, and the expanded text is what gets set
                        // or appended.
                        if (result.StartsWith("<useCustom>"))
                        {
                            result = result.Substring(11);//Cut off based on field <useCustom>

                            AuditLog_RecordAction.AddWrapper cusWrap = null;
                            List<AuditLog_RecordAction.AddWrapper> addListCus = null;
                            result = LinkedFields.getCustomPatString(getPat(out cusWrap), result, admin, true, null, out addListCus);
                        }

                        #endregion

                        // curr is empty in replace mode, so this writes result alone. In append
                        // mode it writes the old text, the separator and result.
                        setFieldVal(fid, curr + result);

                        // Once the value is in place, the diagnosis or billing leave handler runs
                        // on the field's control. The control then processes the new code the same
                        // way as when a user leaves it after typing.
                        if (fie.type == Field.FieldType.diagCode)
                            diagLeave(getMedCompControl(fie.fid));
                        else if (fie.type == Field.FieldType.billCode) //Must call wasn't mark as modified
                            bill_leave(getMedCompControl(fie.fid));

                    }

                }
                else if (resultType.Equals("PV") || resultType.Equals("*PV") || resultType.Equals("-PV")) //if -PV then do previous fid instead
                {
                    // Previous-value pull. "PV" uses the control's F10 handler. "*PV" uses the
                    // value dated pMedRecDate when that date is given, and falls back to F10
                    // otherwise. "-PV" uses a date the user picks.
                    Field fie = getField(fields, fid);
                    DateTime? dt = pMedRecDate;

                    if (resultType.StartsWith("-"))
                    {
                        // The chosen date is cached in customDatePullFrom, so later "-PV" commands
                        // reuse it without asking again. Cancelling, or picking anything other
                        // than exactly one record, stores DateTime.MinValue. That still counts as
                        // a value, so the prompt does not come back.
                        if (!customDatePullFrom.HasValue)
                        {
                            MedRecDataPointer[] d = NORMETOSimpleSelect.showDialog(mrCmbBx.Items.OfType<MedRecDataPointer>().ToArray(), "Select Date To Pull", true);
                            if (d != null && d.Length == 1)
                                customDatePullFrom = d[0].dateTime;
                            else
                                customDatePullFrom = DateTime.MinValue;
                        }
                        dt = customDatePullFrom;
                        // Only the calendar date is used when matching records.
                        if (dt.HasValue)
                            dt = dt.Value.Date;

                    }
                    if (fie != null)
                    {
                        int page = fie.default_page;
                        if (page != -1)
                        {
                            Control floc = findControl(fid, page);
                            if (floc != null)
                            {
                                if (floc is NORMETOListTextBox)
                                {
                                    NORMETOListTextBox fpl = (NORMETOListTextBox)floc;
                                    if (!resultType.StartsWith("PV") && dt != null)
                                    {
                                        NORMETOListTextBox.setToDatePreviousVal(fpl, dt);
                                    }
                                    else
                                    {
                                        NORMETOListTextBox.f10click(fpl);
                                    }
                                    // fieldLinkData runs on the control once its earlier value has
                                    // been loaded.
                                    fieldLinkData(fpl);
                                }
                                else if (floc is NORMETONumericUpDown)
                                {
                                    NORMETONumericUpDown num = (NORMETONumericUpDown)floc;
                                    if (!resultType.StartsWith("PV") && dt != null)
                                    {
                                        NORMETONumericUpDown.setToDatePreviousVal(num, dt);
                                    }
                                    else
                                    {
                                        NORMETONumericUpDown.f10click(num);
                                    }
                                    fieldLinkData(num);
                                }
                                else if (floc is NORMETOCheckBox)
                                {
                                    NORMETOCheckBox cb = (NORMETOCheckBox)floc;

                                    // Checkboxes are filled from the loaded records in mcExpandos,
                                    // reading this field's id from each record's XML. Nothing
                                    // changes when that list is null or empty.
                                    if (ValneVo.NotNullOrEmpty(mcExpandos))
                                    {
                                        bool? v = null;

                                        if (!resultType.StartsWith("PV") && dt != null)
                                        {
                                            // With a date, the first record whose start date falls
                                            // on the same day supplies the value. Records without
                                            // a start date are skipped.
                                            foreach (MedCompExpando ec in mcExpandos)
                                            {
                                                if (ec.medComp == null || !ec.medComp.startDateTime.HasValue ||
                                                    DateTimeHelpers.CompareDate().Compare(ec.medComp.startDateTime.Value.Date, dt.Value.Date) != 0)
                                                    continue;

                                                v = CNIcomponent.getBoolFromXML(ec.medComp.xml, fie.fid.ToString());
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Without a date, records are visited in list order,
                                            // and the loop stops at the first one where the box
                                            // was checked. If none was checked, v ends up holding
                                            // the last visited record's unchecked value.
                                            DateTime? temp = null;
                                            foreach (MedCompExpando ec in mcExpandos)
                                            {
                                                if (ec.medComp == null || !ec.medComp.startDateTime.HasValue ||
                                                    (temp.HasValue && temp.Value.Date >= ec.medComp.startDateTime.Value.Date))
                                                    continue;

                                                v = CNIcomponent.getBoolFromXML(ec.medComp.xml, fie.fid.ToString());
                                                if (v.Value)//Stop at first check
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        // v stays null when no record matched, and the checkbox
                                        // keeps its current state.
                                        if (v.HasValue)
                                            cb.Checked = v.Value;
                                    }
                                }
                                else
                                {
                                    // Any other control type falls back to importLastExam, limited
                                    // to this control's own tab index within its parent. The "-PV"
                                    // form skips this fallback.
                                    if (!resultType.StartsWith("-"))//Possiblity for inifite loop, if you are viewing the first one
                                        importLastExam(floc.Parent, floc.TabIndex, floc.TabIndex);
                                }
                            }
                        }
                    }
                }
                else if (resultType.Equals("CT"))//current time
                {
                    // Twelve-hour clock with AM/PM, for example "02:05 PM".
                    setFieldVal(fid, DateTime.Now.ToString("hh:mm tt"));
                }
                else if (resultType.Equals("CD"))//current date
                {
                    // Today's date as month/day/four-digit-year text.
                    setFieldVal(fid, DateTime.Now.ToString("MM/dd/yyyy"));
                }
                else if (resultType.Equals("STM"))
                {
                    // The target gets the short medication summary; the next branch sets the short
                    // allergy summary the same way.
                    setFieldVal(fid, getMedicationShortStr());
                }
                else if (resultType.Equals("STA"))
                {
                    setFieldVal(fid, getAllergyShortStr());
                }
                else if (resultType.Equals("RemoveDiag"))
                {
                    // Blanks every parent-level diagnosis field whose text equals result exactly,
                    // case and whitespace included. The resolved fid only has to be other than -1
                    // for this branch to run; the branch itself does not use it.
                    for (int i = 0; i < fields.Length; i++)
                    {
                        if (fields[i].type == Field.FieldType.diagCode && fields[i].link_row == 0) //is diag field type and on parent
                        {
                            string val = getFieldVal(fields[i].fid);
                            if (string.Equals(val, result)) //Does value match result defined? Remove
                                setFieldVal(fields[i].fid, "");
                        }
                    }
                }
                else if (resultType.Equals("SD"))
                {
                    // Set Data from the patient record. result is a numeric item code, optionally
                    // prefixed with "*" for append. int.Parse throws on anything else, and the
                    // outer catch logs it.
                    bool isAppend = false;
                    if (result.StartsWith("*"))
                    {
                        isAppend = true;
                        result = result.Substring(1);
                    }

                    //set data to a field
                    int resultInt = int.Parse(result);
                    AuditLog_RecordAction.AddWrapper addComp2 = null;
                    Patient pat3 = getPat(out addComp2);

                    var pdefaults = admin.readPatientDefaults();
                    // Code -230 uses the provider selected in providerCmbBx, preferring its
                    // customName, unless the entry shown is "No Doctor Assigned". Every other
                    // code, including -230 without such a selection, is resolved by
                    // LinkedFields.getPatientValue. That call uses the patient, the patient's
                    // doctor from the "u" value, six insurance slots, and the referral and primary
                    // care contacts.
                    string str = "";

                    // IV-35: Replace generic provider w/ selected provider (if any).
                    if (result == "-230" && providerCmbBx.SelectedItem is Employee emp && emp.ToString() != "No Doctor Assigned")
                    {
                        if (String.IsNullOrEmpty(emp.customName))
                            str = emp.ToString();
                        else
                            str = emp.customName;
                    }
                    else
                        str = LinkedFields.getPatientValue(resultInt, pat3, admin.getEmployee(pat3.getIntValue("u")),
                            null, getInsurance(pat3.getInsuranceNameWithPlan(0)),
                            getInsurance(pat3.getInsuranceNameWithPlan(1)), getInsurance(pat3.getInsuranceNameWithPlan(2)),
                            LinkedFields.getProRefInfo(pat3.acctid, pat3.getReferral(), pdefaults, true, out addComp2), admin,
                            getInsurance(pat3.getInsuranceNameWithPlan(3)),
                            getInsurance(pat3.getInsuranceNameWithPlan(4)), getInsurance(pat3.getInsuranceNameWithPlan(5)),
                            LinkedFields.getProRefInfo(pat3.acctid, pat3.getValue(Patient.pfields.primaryCareDoc), pdefaults, false, out addComp2), true, null, out addComp2);

                    // Row 0 of the target receives the text, with append mode following the "*"
                    // prefix. The patient read is then written to the audit log as a view.
                    setField(fid, 0, isAppend, str);
                    AuditLog_RecordAction.convertAndAdd2(addComp2, NORMETOAdmin.DataActionType.View, "Displaying", (string)null);
                }
                else if (resultType.Equals("PRX") || resultType.Equals("*PRX"))
                {
                    // Builds text from comma-separated parts. A part starting with "SPRX" names a
                    // spectacle value: "SPRX 3" is side 1, row 3, while "SPRX23" is side 2, row 3.
                    // A part starting with "CL" goes to getCLVal2. Any other part is copied
                    // literally and untrimmed, so labels and separators can sit between the
                    // values.
                    string[] rxParts = result.Split(',');
                    StringBuilder val = new StringBuilder();
                    for (int i = 0; i < rxParts.Length; i++)
                    {
                        if (rxParts[i].Trim().StartsWith("SPRX"))
                        {
                            rxParts[i] = rxParts[i].Trim();
                            int side = 1;
                            int row = 0;
                            if (rxParts[i].Length > 4 && rxParts[i][4] == ' ')
                                row = int.Parse(rxParts[i].Substring(4).Trim());
                            else
                            {
                                // A bare "SPRX" has no character at position 4, so this indexing
                                // throws and the outer catch ends the command.
                                side = int.Parse(rxParts[i][4].ToString());
                                row = int.Parse(rxParts[i].Substring(5).Trim());

                            }

                            val.Append(getTextSP(side, row));
                        }
                        else if (rxParts[i].Trim().StartsWith("CL"))
                        {
                            rxParts[i] = rxParts[i].Trim();
                            val.Append(getCLVal2(rxParts[i]));
                        }
                        else
                        {
                            val.Append(rxParts[i]);
                        }
                    }
                    setFieldVal(fid, val.ToString());
                }
                else if (resultType.Equals("EQUATION"))
                {
                    // Evaluates a formula. Each "<n>" in result is replaced by the text of field
                    // n's control, then the finished expression is computed and appended to the
                    // target.
                    Field fie = getField(fields, fid);
                    if (fie != null)
                    {
                        int page = fie.default_page;
                        if (page != -1)
                        {
                            // The index parameter is reused here as the position of the next "<".
                            // The loop repeats until none is left.
                            index = result.IndexOf('<');
                            while (index != -1)
                            {
                                int index3 = result.IndexOf('>');
                                if (index3 == -1)
                                {
                                    return;
                                }
                                string number = result.Substring(index + 1, index3 - index - 1);
                                if (Utilities.isInt(number))
                                {
                                    try
                                    {
                                        Field fie2 = getField(fields, int.Parse(number));
                                        // A referenced field that does not exist or is not on any
                                        // page is logged as a bad equation and ends the command. A
                                        // missing control ends it without a log entry.
                                        if (fie2 == null || fie2.default_page == -1)
                                        {
                                            Logger.Write("Bad Equation, missing Field " + number);
                                            return;
                                        }
                                        object o = findControl(fie2.fid, fie2.default_page);
                                        if (o == null || !(o is Control))
                                        {
                                            return;
                                        }
                                        // Text without a dot that parses as a date or time is
                                        // replaced by minutes since midnight, so "2:30 PM" becomes
                                        // 870 (14 × 60 + 30). Text with a dot skips this test, so
                                        // decimals are inserted as numbers.
                                        DateTime tempDateTime = DateTime.MinValue;
                                        if (!((Control)o).Text.Contains(".") && DateTime.TryParse(((Control)o).Text, out tempDateTime))
                                        {
                                            result = result.Substring(0, index) + (tempDateTime.Hour * 60 + tempDateTime.Minute) + result.Substring(index3 + 1);
                                        }
                                        else
                                        {
                                            // A blank referenced control also ends the command,
                                            // with a log entry naming the field's text and
                                            // description.
                                            if (((Control)o).Text.Equals(""))
                                            {
                                                Logger.Write("Equation Field Cannot be blank [Field " + number + ": " + fie2.text + " " + fie2.desc + "]");
                                                return;
                                            }


                                            string text = ((Control)o).Text;
                                            // Any "<" inside the inserted text is turned into "_",
                                            // so the loop does not take it for another
                                            // placeholder.
                                            if (text.Contains("<"))
                                                text = text.Replace('<', '_');
                                            result = result.Substring(0, index) + text + result.Substring(index3 + 1);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.WriteError(ex);
                                    }
                                }
                                index = result.IndexOf('<');
                            }
                            // fixEquation returns an empty string when there is nothing to
                            // evaluate. Otherwise admin.getExpr computes the expression, and the
                            // result is appended to row 0 of the target.
                            string value = invPage_edit_frame.fixEquation(result);
                            if (!value.Equals(""))
                            {
                                setField(fid, 0, true, admin.getExpr(value));
                            }
                        }

                    }
                }
                else if (resultType.Equals("CL"))
                {
                    // Starts an external program. result is either a bare executable, or a quoted
                    // executable followed by arguments: "my tool.exe" -p 1 (the first part in
                    // quotes) runs my tool.exe with "-p 1". A leading quote without a closing one
                    // leaves the whole text, quote included, as the executable.
                    string executable = result;
                    string commandLine = "";
                    if (result.StartsWith("\""))
                    {
                        int index2 = result.IndexOf('\"', 1);
                        if (index2 != -1)
                        {
                            executable = result.Substring(1, index2 - 1);
                            commandLine = result.Substring(index2 + 1).Trim();
                        }
                    }

                    Process.Start(executable, commandLine);
                }
                else if (resultType.Equals("SPF") || resultType.Equals("*SPF"))
                {
                    // Copies the first non-empty value of field number result found in the records
                    // in comps. With the "*SPF" type the value is appended, and the first
                    // character of result is dropped before parsing. The result text therefore
                    // carries a prefix too, e.g. "*45" for field 45.
                    bool isAppend = resultType.StartsWith("*");
                    if (isAppend)
                    {
                        result = result.Substring(1);
                    }
                    int fName = int.Parse(result);
                    for (int i = 0; i < comps.Length; i++)
                    {
                        // For "*SPF" with a record date, only records that started on that same
                        // day are considered.
                        if (resultType.StartsWith("*") && pMedRecDate != null)
                        {
                            //date required
                            if (DateTime.Compare(pMedRecDate.Value.Date, comps[i].startDateTime.Value.Date) != 0)
                                continue;
                        }

                        // The first hit in comps order is written and the command ends. If no
                        // record has a value, the target is left untouched.
                        string data = comps[i].getValue(fName);
                        if (data != null && !string.Equals(data, ""))
                        {
                            setField(fid, 0, isAppend, data, true, false);
                            return;
                        }
                    }
                    //String has been set, or no sphere has been found in previous tests
                }
                else if (resultType.Equals("GOTO"))
                {
                    // Jumps to a page and focuses a field. result is a 1-based tab number, and 0
                    // or unparseable text does nothing.
                    int page = 0;
                    int.TryParse(result, out page);

                    if (page != 0)
                    {
                        if (!(page - 1 > tabControl1.TabPages.Count))
                        {
                            tabControl1.SelectTab(page - 1);
                            TabPage f = tabControl1.SelectedTab;

                            Control fl = findControl(fid, page - 1);
                            if (fl != null)
                            {
                                fl.Focus();
                                // AutoScrollPosition reads back as negative offsets but is set
                                // with positive ones, so subtracting its Y turns the control's
                                // on-screen Y into a content position. A control near the top is
                                // scrolled to sit about 100 pixels down: at Y 60 with the page
                                // scrolled 300, the new scroll is 260. A control below 250 is
                                // scrolled to sit 216 pixels down: at Y 500 unscrolled, the new
                                // scroll is 284.
                                if (fl.Location.Y < 100 && f.AutoScrollPosition.Y != 0)
                                {
                                    int cal = (-100 + fl.Location.Y) - f.AutoScrollPosition.Y;
                                    if (cal < 0)
                                    {
                                        cal = 0;
                                    }
                                    f.AutoScrollPosition = new System.Drawing.Point(f.AutoScrollPosition.X, (cal));
                                }
                                else if (fl.Location.Y > 250)
                                {
                                    f.AutoScrollPosition = new System.Drawing.Point(f.AutoScrollPosition.X, (-216 + fl.Location.Y - f.AutoScrollPosition.Y));
                                }
                            }
                        }
                    }
                }
                else if (resultType.Equals("RBC"))
                {
                    // Runs the F9 logic lines attached to a checkbox field. Any other field type
                    // ends the command.
                    Field fie = getField(fields, fid);
                    if (fie == null || fie.type != Field.FieldType.checkbox)
                        return;

                    string[][] logic = getF9s(f9s, fid);

                    // Lines not starting with "If Then :" run as commands. A condition that holds
                    // lets the next line be processed. A failing condition skips every directly
                    // following condition line plus the first command after them. With [If A, If
                    // B, X], a failing A skips If B and X, so stacked conditions act together as
                    // one guard for X; with [If A, X, Y], a failing A skips X and Y still runs.
                    for (int i = 0; i < logic.Length; i++)
                    {
                        if (!logic[i][0].StartsWith(("If Then : ").Trim()))
                        {
                            runButtonCommands(logic[i], index, pMedRecDate);
                            continue;
                        }
                        if (isTrue(logic[i])) // proceed to next statement
                            continue;
                        else
                            for (int y = i + 1; y < logic.Length; y++) // skip the statements that follow
                                if (logic[y][0].StartsWith(("If Then : ").Trim()))
                                    i++;
                                else
                                {
                                    i++;
                                    break;
                                }
                    }
                }
                else if (resultType.Equals("SF"))
                {
                    // Swaps the values of the target field and the field whose id is result. Both
                    // must exist and hold values: panels, labels, checkboxes, four-line text
                    // boxes, problem and contact lens grids and code fields end the command
                    // unchanged.
                    Field f1 = getField(fields, fid);
                    if (f1 == null || f1.type.Equals(Field.FieldType.panel) || f1.type.Equals(Field.FieldType.textBox4line)
                        || f1.type.Equals(Field.FieldType.checkbox) || f1.type.Equals(Field.FieldType.label) || f1.type.Equals(Field.FieldType.problemgridfield)
                        || f1.type.Equals(Field.FieldType.contactlensgrid) || f1.type.Equals(Field.FieldType.label) || f1.type.Equals(Field.FieldType.label)
                        || f1.type.Equals(Field.FieldType.code))
                        return;

                    Field f2 = getField(fields, int.Parse(result));
                    if (f2 == null || f2.type.Equals(Field.FieldType.panel) || f2.type.Equals(Field.FieldType.textBox4line)
                        || f2.type.Equals(Field.FieldType.checkbox) || f2.type.Equals(Field.FieldType.label) || f2.type.Equals(Field.FieldType.problemgridfield)
                        || f2.type.Equals(Field.FieldType.contactlensgrid) || f2.type.Equals(Field.FieldType.label) || f2.type.Equals(Field.FieldType.label)
                        || f2.type.Equals(Field.FieldType.code))
                        return;

                    // The target's value is saved first so it survives the first write.
                    string save = getFieldVal(f1.fid);
                    setFieldVal(f1.fid, getFieldVal(f2.fid));
                    setFieldVal(f2.fid, save);
                }
                else if (resultType.Equals("SPD"))
                {
                    // Writes the start date of comps[0]. An empty comps leaves the field
                    // unchanged.
                    if (comps.Length != 0)
                        setFieldVal(fid, NORMETOAdmin.displayDate(comps[0].startDateTime));
                }
                else if (resultType.Equals("CAX"))
                {
                    // Truncates the field's number toward zero before reformatting it: "87.6"
                    // becomes 87 and "-7.9" becomes -7. Empty or unparseable text counts as 0.
                    // MedComp.getFieldTypeData then formats the result as a decimal, honouring the
                    // Round RX menu check.
                    string cur = getFieldVal(fid);
                    decimal voIR = 0;
                    if (string.IsNullOrEmpty(cur))
                        cur = "0";
                    else
                        decimal.TryParse(cur, out voIR);

                    setFieldVal(fid, MedComp.getFieldTypeData(MedComp.textFieldType.Decimal, Decimal.ToInt32(voIR).ToString(), menuItemRoundRX.Checked));
                }
                else if (resultType.Equals("PromptDiag"))
                {
                    // Each comma-separated entry is first looked up as an exact code. When that
                    // fails, it is run as a search and all matches are offered.
                    List<DiagCode> codes = new List<DiagCode>();
                    string[] sp = result.Split(',');
                    for (int i = 0; i < sp.Length; i++)
                    {
                        DiagCode code = getDiagCode(sp[i].Trim());

                        if (code != null)
                            codes.Add(code);
                        else
                        {
                            DiagCode[] c = getDiagCodes(sp[i].Trim());
                            if (c != null && c.Length > 0)
                                codes.AddRange(c);
                        }
                    }

                    // The user's selections are fed back through the command runner as FDiag / STV
                    // commands, so each chosen code lands in the next blank diagnosis field.
                    var s = Callaren.pqrsPrompt.getResults<DiagCode>(codes.ToArray(), "Please Select The Diagnosis Code", "Diagnosis List Prompt");
                    if (s != null)
                    {
                        for (int i = 0; i < s.Length; i++)
                        {
                            string[] secretMessage = new String[] { "FDiag", "STV", s[i].code };
                            runButtonCommands(secretMessage, 0, null);
                        }
                    }
                }
                else if (resultType.Equals("CP"))
                {
                    //Custom prgms
                    if (string.Equals(result, "Export Topcon LM"))
                    {
                        // Under CP the result names the program, and action usually carries its
                        // parameters as XML elements. The names are tested in four separate if
                        // statements, not one chain: the export, RDX, recall and picture list
                        // group; "CL Search" on its own; "RDX" again; then the long chain starting
                        // at "Code Convert". A result is therefore checked against each group in
                        // turn.
                        writeTopconExport(action);
                    }
                    else if (string.Equals(result, "RDX"))
                    {
                        try
                        {
                            rdxsavefile();
                        }
                        catch (Exception er)
                        {
                            // After the first failure ignoreErrors is set, and later failures no
                            // longer show the message while it stays set.
                            if (!ignoreErrors)
                                MessageBox.Show("Network Share is down, or User Failed to Authenticate \r\n" + er.Message);
                            ignoreErrors = true;
                        }
                    }
                    else if (result.Equals("Recall"))
                    {
                        new recall_pu(admin, acctid, false);
                    }
                    else if (result.Equals("Picture List"))
                    {
                        //Picture Panel Page
                        Form startForm = new Form();
                        // The picture panel is hosted in a new window sized 40 pixels wider and 60
                        // taller than the panel, leaving room for the frame. The window is shown
                        // without blocking.
                        NORMETOPicPanel ss = new NORMETOPicPanel(0);
                        ss.Init(acctid);
                        startForm.Text = "GarteLix Picture List";
                        startForm.Icon = FindForm().Icon;
                        startForm.Font = new System.Drawing.Font("Ariel", 8, System.Drawing.FontStyle.Regular);
                        startForm.MaximizeBox = true;
                        startForm.Size = new System.Drawing.Size(ss.Size.Width + 40, ss.Size.Height + 60);
                        startForm.Controls.Add(ss);
                        ss.redraw();
                        startForm.Show();
                        startForm.Focus();
                    }

                    if (result.Equals("CL Search"))
                    {
                        // The catalog to search comes from the "catalog" element of action. When
                        // it is missing or not a ProductType name (matched case-insensitively) and
                        // the concise tag is false, the four catalog tag flags are checked in
                        // order and the last one that is true decides the type. A missing catalog
                        // keeps INV, while an unparseable one leaves the enum's default value
                        // before those flags apply.
                        string val = CNIcomponent.getStrFromXML(action, "catalog");
                        CLProduct.ProductType type = CLProduct.ProductType.INV;
                        if (string.IsNullOrEmpty(val) || !Enum.TryParse(val, true, out type))
                            if (!(bool)useABBConcise.Tag)
                            {
                                if ((bool)useOGP.Tag) type = CLProduct.ProductType.OGP;
                                if ((bool)useEdr.Tag) type = CLProduct.ProductType.EDR;
                                if ((bool)useWIS.Tag) type = CLProduct.ProductType.WIS;
                                if ((bool)useCLX.Tag) type = CLProduct.ProductType.CLX;
                            }
                        // The search opens for both eyes in easy mode, seeded with
                        // previousfoundCL, with fillContactCP as its callback. action is kept on
                        // the window's Tag.
                        Callaren.searchCL searchCL = new Callaren.searchCL(admin, fillContactCP, null, type, searchEventArgs.eyeType.BOTH, searchEventArgs.mode.EASY, previousfoundCL); searchCL.Tag = action;
                    }

                    if (string.Equals(result, "RDX"))
                    {
                        rdxsavefile();
                    }
                    if (result.Equals("Code Convert"))
                    {
                        new Callaren.diagConverter(addDiagCode);
                    }
                    else if (result.Equals("Alt-F8 Key"))
                    {
                        // These commands call existing click handlers with null sender and event
                        // arguments, so those handlers must not rely on either.
                        importLastExam_Click(null, null);
                    }
                    else if (result.Equals("Alt-F10 Key"))
                    {
                        importLastValue_Click(null, null);
                    }
                    else if (result.Equals("Alt-F11 Key"))
                    {
                        importLastRecordValue_Click(null, null);
                    }
                    else if (result.Equals("Contact RX"))
                    {
                        button22_Click(null, null);
                    }
                    else if (result.Equals("Contact Order"))
                    {
                        // Pending contact lens edits and the record are saved first, so the
                        // printed order is built from the current editCLxml and record date.
                        saveEditCLRX(false);
                        secretSave(false);
                        new printCLorder(admin, Utilities.current_acctid, editCLxml, false, false, currentCLtab, getDoctorID(), getMedRecDate(), alAddWrapMcrx);
                    }
                    else if (result.Equals("EyeCor"))
                    {
                        // Writes the exchange file into the configured directory, then starts the
                        // local executable unless the ini setting turns that off. Debug mode shows
                        // each path as it is resolved. Afterwards the working directory is set
                        // back to rootDir.
                        string eyeCorLocal = getEyeCorLocal();
                        if (NORMETOAdmin.DebugMode)
                        {
                            MessageBox.Show("EyeCorLocal=" + eyeCorLocal);
                        }
                        string eyeCorDir = getEyeCorDir();
                        if (NORMETOAdmin.DebugMode)
                        {
                            MessageBox.Show("EyeCorPath=" + eyeCorDir);
                        }
                        string eyeCorExec = getEyeCorExec();
                        writeEyeCorFile(eyeCorDir);
                        if (!normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.noEyeCorLocal, null, null))
                        {
                            if (NORMETOAdmin.DebugMode)
                            {
                                MessageBox.Show(eyeCorLocal + "\\" + eyeCorExec);
                            }
                            Process.Start(eyeCorLocal + "\\" + eyeCorExec);

                        }
                        System.IO.Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
                    }
                    else if (result.Equals("EyeCor - Import IR"))
                    {
                        bool ex = false;
                        // The results file is chosen through getIniFileExec. A null location means
                        // nothing was chosen, and the command ends.
                        string fileLoc = getIniFileExec("EyeCorIR", getEyeCorDir(), "FromEyeCorExam.ini", "EyeCor File To Import", ref ex);

                        if (fileLoc == null)
                            return;
                        if (!System.IO.File.Exists(fileLoc))
                            MessageBox.Show("File: " + fileLoc + " doesn't exist");
                        else
                        {
                            //Get Patient Demographics
                            AuditLog_RecordAction.AddWrapper addWrapPat = null;
                            Patient pat2 = getPat(out addWrapPat);
                            AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to EyeCor import file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                            // Each row of patInfo is one result set read from the file for this
                            // patient. A null result ends the command.
                            string[][] patInfo = recPage_eyeCorIR.getResults(fileLoc, pat2);

                            if (patInfo == null)
                                return;

                            System.Data.DataTable dt = Utilities.getEyeCorDataTable(); //Need to create datatable, because there may be repeat columns

                            byte[] byteArray = Encoding.ASCII.GetBytes(action);
                            System.IO.MemoryStream ms2 = new System.IO.MemoryStream(byteArray);
                            // The mapping table is read from action as XML into a DataTable. For
                            // each pattern column, a table row gives the field id where that value
                            // should go.
                            dt.ReadXml(ms2);

                            for (int j = 0; j < patInfo.Length; j++)
                            {
                                // For each result set, the first mapping row is chosen that has at
                                // least one configured field and none of them filled yet. The
                                // values just written fill that row, so the next result set moves
                                // on to the next free row. With two rows configured and two result
                                // sets, the first goes to row 0 and the second to row 1.
                                int p = -1;
                                for (int i = 0; p == -1 && i < dt.Rows.Count; i++)
                                {
                                    bool rfound = false; //Is there a place to store this Refraction?
                                    bool filled = false; // Is that place availible?
                                    for (int k = 0; k < Utilities.EyeCorIRpatterns.Length; k++)
                                    {
                                        string fi = dt.Rows[i][Utilities.EyeCorIRpatterns[k]].ToString();
                                        if (!fi.Equals(""))
                                        {
                                            int field = 0;
                                            int.TryParse(fi, out field);
                                            if (field != 0)
                                            {
                                                rfound = true;
                                                if (!getFieldVal(field).Equals(""))
                                                {
                                                    filled = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (rfound && !filled)
                                        p = i;
                                }

                                // Without a free mapping row the import stops. Result sets already
                                // written stay in place.
                                if (p == -1)
                                {
                                    MessageBox.Show("Unable to import IR, no available space is configured for import");
                                    return;
                                }

                                for (int k = 0; k < Utilities.EyeCorIRpatternCols.Length; k++)
                                {
                                    string fi = dt.Rows[p][Utilities.EyeCorIRpatterns[k]].ToString();
                                    if (!fi.Equals(""))
                                    {
                                        int field = 0;
                                        int.TryParse(fi, out field);
                                        if (field != 0)
                                            setField(field, 0, false, patInfo[j][k]);
                                    }
                                }
                            }
                        }
                    }
                    else if (result.Equals("Files"))
                    {
                        button2_Click(null, null);
                    }
                    else if (result.Equals("Frame Page"))
                    {
                        // Pending spectacle RX edits are saved before the frames window opens with
                        // editSPxml and a fresh record for this patient, date and doctor.
                        saveEditSPrx();

                        new framesPage(admin, acctid, editSPxml, currentSPtab, -1, getDoctorID(), new MedComp(acctid, getMedRecDate(), getDoctorID()), alAddWrapMcrx);
                    }
                    else if (result.Equals("Imacam"))
                    {
                        // Writes a registry value under the local machine key and reads the shared
                        // and install folders from the exchange XML. It then replaces the previous
                        // output with a new A.XML holding the patient's attributes and notifies
                        // the running program by window message.
                        RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\GarteLix");
                        rk.SetValue("Medical Records", "Crystal Medical Records");

                        string file = @"C:\ProgramData\Carolina Ophalmics\Imacam\EMRFILE.XML";
                        if (!String.IsNullOrEmpty(normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imacamEMRFILEfile, null, null)))
                            file = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imacamEMRFILEfile, null, null);
                        if (!System.IO.File.Exists(file))
                        {
                            MessageBox.Show("No File found " + file);
                            return;
                        }
                        string sharedFolder = "";
                        string imacamDir = "";
                        try
                        {
                            XmlDocument d = new XmlDocument();
                            d.Load(file);
                            sharedFolder = d.DocumentElement.SelectSingleNode("ImacamSharedFolder").Attributes["SharedFolder"].Value;
                            imacamDir = d.DocumentElement.SelectSingleNode("LocalImacamInstallFolder").Attributes["InstallationFolder"].Value;

                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Error with reading XML");
                            return;
                        }

                        try
                        {
                            // A stale B.XML is removed, and a failed delete is ignored.
                            // sharedFolder is joined by plain concatenation, so the configured
                            // folder must end with a path separator.
                            System.IO.File.Delete(sharedFolder + "B.XML");
                        }
                        catch (Exception)
                        {
                        }

                        XmlDocument doc = new XmlDocument();
                        XmlElement docElement = doc.CreateElement("document");
                        doc.AppendChild(docElement);
                        XmlElement patElement = doc.CreateElement("patient");
                        docElement.AppendChild(patElement);

                        string[] at = new string[] { "first_name", "last_name", "gender", "birthdate", "emr_id", "file_number", "ic_id" };
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat2 = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to Imacam utility input file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);
                        // Attribute values line up with the names in at by position. Sex is coded
                        // 1 for M, 2 for F and 0 otherwise, and the last two attributes are
                        // written empty.
                        string[] li = new string[] { pat2.patient_first_name, pat2.patient_last_name, pat2.patient_sex == 'M' ? "1" : pat2.patient_sex == 'F' ? "2" : "0", NORMETOAdmin.displayDate(pat2.birthday), pat2.acctid.ToString(), "", "" };
                        for (int i = 0; i < at.Length; i++)
                        {
                            XmlAttribute xa = doc.CreateAttribute(at[i]);
                            xa.Value = li[i];
                            patElement.Attributes.Append(xa);
                        }

                        doc.Save(sharedFolder + "A.XML");

                        // The receiving program is found by its window title. When it is not
                        // running, the user is told to start it and no message is sent. The
                        // message id is obtained by registering a fixed name.
                        IntPtr hWnd = NORMETOAdmin.FindWindow(null, "Imacam");
                        if (hWnd.ToInt32() == 0)
                        {
                            MessageBox.Show("Can not find the Imacam software, please start Imacam");
                            return;
                        }

                        uint wParam = NORMETOAdmin.RegisterWindowMessage("EMRTOIMACAM");
                        NORMETOAdmin.SendMessage(hWnd.ToInt32(), (int)wParam, 0,
                            51513);

                    }
                    else if (result.Equals("ImageNet Capture"))
                    {
                        // The capture and view variants differ in the .pat file written, the ini
                        // key for the program, and the mode passed to the writer: 0 for capture, 1
                        // for view, and 2 or 3 for the "2" variants. The file is passed as "@path"
                        // only when the writer reports success; otherwise the program starts with
                        // no arguments.
                        string path = NORMETOAdmin.rootDir + "\\imagenetcap.pat";
                        string programLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgView, null, null);
                        if (programLoc == null || programLoc.Equals(""))
                        {
                            programLoc = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGEnet.exe";
                        }
                        string args = null;
                        if (writeImageNetFile(path, 0))
                        {
                            args = "@" + path;
                        }

                        Process.Start(programLoc, args);
                    }
                    else if (result.Equals("ImageNet Lite Capture"))
                    {
                        string path = NORMETOAdmin.rootDir + "\\imagelitcap.pat";
                        string programLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgLitView, null, null);
                        if (programLoc == null || programLoc.Equals(""))
                        {
                            programLoc = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGElit.exe";
                        }
                        string args = null;
                        if (writeImageNetFile(path, 0))
                        {
                            args = "@" + path;
                        }

                        Process.Start(programLoc, args);
                    }
                    else if (result.Equals("ImageNet Lite Capture 2"))
                    {
                        string path = NORMETOAdmin.rootDir + "\\imagelitcap.pat";
                        string programLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgLitView, null, null);
                        if (programLoc == null || programLoc.Equals(""))
                        {
                            programLoc = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGElit.exe";
                        }
                        string args = null;
                        if (writeImageNetFile(path, 2))
                        {
                            args = "@" + path;
                        }

                        Process.Start(programLoc, args);
                    }
                    else if (result.Equals("EyeScape"))
                    {
                        // The install folder comes from a current-user registry value, with a
                        // default when the value is absent. CreateSubKey creates the key if it
                        // does not exist yet.
                        string dir = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Synemed\EyeScapeNE").GetValue("InstallationDirectory", @"C:\Program Files (x86)\Synemed\EyescapeNE").ToString(); ;

                        StringBuilder content = new StringBuilder();

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to EyeScape utility input file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                        content.Append("[PatInfo]\r\n");
                        content.Append("LastName=").Append(pat.patient_last_name).Append("\r\n");
                        content.Append("FirstName=").Append(pat.patient_first_name).Append("\r\n");
                        content.Append("ID=").Append(pat.acctid).Append("\r\n");
                        content.Append("DOB=").Append(NORMETOAdmin.displayDate(pat.birthday)).Append("\r\n");
                        content.Append("SEX=").Append(pat.patient_sex);

                        // The patient file is overwritten on each call. If RUNNING.FLG is in the
                        // folder, the program is taken as already open and its windows are
                        // maximised by title. Otherwise whichever of the two executables exists is
                        // started.
                        System.IO.File.WriteAllText(dir + @"\PATINFO.TXT", content.ToString());
                        if (!System.IO.File.Exists(dir + @"\RUNNING.FLG"))
                        {
                            if (System.IO.File.Exists(dir + @"\EyeScapeNE.exe"))
                                Process.Start(dir + @"\EyeScapeNE.exe");
                            else if (System.IO.File.Exists(dir + @"\EyeScapeAE.exe"))
                                Process.Start(dir + @"\EyeScapeAE.exe");
                            else
                                MessageBox.Show("Unable to find EyescapeNE.exe or EyescapeAE.exe in " + dir);
                        }
                        else
                        {
                            admin.windowMaximize("EyeScape");
                            admin.windowMaximize("EyeScapeNE");
                        }

                    }
                    else if (result.Equals("ImageNet View"))
                    {
                        string path = NORMETOAdmin.rootDir + "\\imagenetview.pat";
                        string programLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgView, null, null);
                        if (programLoc == null || programLoc.Equals(""))
                        {
                            programLoc = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGEnet.exe";
                        }
                        string args = null;
                        if (writeImageNetFile(path, 1))
                        {
                            args = "@" + path;
                        }

                        Process.Start(programLoc, args);
                    }
                    else if (result.Equals("ImageNet Lite View"))
                    {
                        string path = NORMETOAdmin.rootDir + "\\imagelitview.pat";
                        string programLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgLitView, null, null);
                        if (programLoc == null || programLoc.Equals(""))
                        {
                            programLoc = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGElit.exe";
                        }
                        string args = null;
                        if (writeImageNetFile(path, 1))
                        {
                            args = "@" + path;
                        }

                        Process.Start(programLoc, args);
                    }
                    else if (result.Equals("ImageNet Lite View 2"))
                    {
                        string path = NORMETOAdmin.rootDir + "\\imagelitview.pat";
                        string programLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgLitView, null, null);
                        if (programLoc == null || programLoc.Equals(""))
                        {
                            programLoc = "C:\\Program Files\\TOPCON\\IMAGEnet 2000\\IMAGElit.exe";
                        }
                        string args = null;
                        if (writeImageNetFile(path, 3))
                        {
                            args = "@" + path;
                        }

                        Process.Start(programLoc, args);
                    }
                    else if (result.Equals("ImageNet6 Capture") || result.Equals("ImageNet6 Create") || result.Equals("ImageNet6 View"))
                    {
                        //This command will not support dicom file import, only the Data and Img files
                        string programLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgView, null, null);
                        // The program, profile file and source location come from the ini, and an
                        // "a" element in action overrides the source location.
                        string path = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgProfile, null, null);
                        string imgGetLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgGetLoc, null, null);
                        string p = normeto.libs.CNIcomponent.getStrFromXML(action, "a"); //param passed in field
                        if (!string.IsNullOrEmpty(p)) imgGetLoc = p;

                        if (string.IsNullOrEmpty(path))
                            path = NORMETOAdmin.rootDir + "\\imagenetcap.pat";

                        if (string.IsNullOrEmpty(programLoc)) programLoc = "C:\\Program Files (x86)\\Topcon\\Imagenet6link\\imagenet6link.exe";


                        // Mode 4 is passed for capture, 6 for create and 5 for view.
                        writeImageNetFile(path, result.Equals("ImageNet6 Capture") ? 4 : (result.Equals("ImageNet6 Create") ? 6 : 5), imgGetLoc);

                        // Program and profile path are wrapped in quotes so paths with spaces
                        // survive as single values.
                        programLoc = "\"" + programLoc + "\"";
                        path = "\"" + path + "\"";
                        Process.Start(programLoc, path);
                    }
                    else if (result.Equals("ImageNet6 Get File"))
                    {
                        // The ini import folder is preferred, with the "a" element of action as
                        // the fallback. The newest file there is opened, then offered to
                        // add_file_pu for attaching to the patient.
                        string path = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgImportLoc, null, null);
                        if (string.IsNullOrEmpty(path))
                            path = normeto.libs.CNIcomponent.getStrFromXML(action, "a");


                        string last = normeto.libs.File.getLatestFile(path, "*");

                        Logger.Write("Running file " + last);
                        NORMETOAdmin.runThread(last, null);

                        Logger.Write("Prompt Add file " + last);
                        new Callaren.add_file_pu(admin, acctid, 0, last, "ImageNet", true, true, true, false, false, null);
                    }
                    else if (result.Equals("ImageNet5 Get PDF"))//ImageNet5
                    {
                        // Without a configured folder, the user picks a PDF once and its folder is
                        // stored in the ini for later runs. The newest PDF in that folder is what
                        // gets imported, which may differ from the file picked.
                        string path = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.imgImportLoc, null, null);
                        if (string.IsNullOrEmpty(path))
                        {
                            OpenFileDialog sfd = new OpenFileDialog();
                            sfd.Filter = "PDF (*.pdf)|*.pdf";
                            sfd.FilterIndex = 1;
                            sfd.Title = "Initializing... Select a PDF File to Import";

                            if (DialogResult.OK.Equals(sfd.ShowDialog()))
                            {

                                //This will not work, not out of the box
                                if (Directory.Exists("C:/Temp/FastMap"))
                                    sfd.InitialDirectory = "C:/Temp/FastMap";

                                if (string.IsNullOrEmpty(sfd.FileName))
                                    return;
                                path = System.IO.Directory.GetParent(sfd.FileName).FullName;

                                normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.imgImportLoc, path, null, null);
                            }
                        }


                        string last = normeto.libs.File.getLatestFile(path + "\\", "*.pdf");
                        // An empty result from getLatestFile means no PDF was found, and nothing
                        // is opened.
                        if (!string.IsNullOrWhiteSpace(last))
                        {
                            Logger.Write("Running file " + last);
                            NORMETOAdmin.runThread(last, null);

                            Logger.Write("Prompt Add file " + last);
                            new Callaren.add_file_pu(admin, acctid, 0, last, "ImageNet5 - Import", true, true, true, false, false, null);
                        }
                    }
                    else if (result.Equals("Nidek NAVIS-EX"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to Nidek utility command", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);


                        // A debug ini flag turns on message boxes at each step.
                        bool ex = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Debug_Navis, null, null);
                        if (ex)
                        {
                            MessageBox.Show("Running navis");
                        }
                        string programLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.nidekPro, null, null);
                        if (programLoc == null || programLoc.Equals(""))
                        {
                            programLoc = "C:\\NAVIS-EX\\Navigator\\Navigator.exe";
                        }

                        string args = "";
                        try
                        {
                            if (ex)
                            {
                                MessageBox.Show("command=" + programLoc);
                            }
                            string dateConf = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.nidekDateTime, null, null);
                            if (ex)
                            {
                                MessageBox.Show("NavisDate=" + dateConf);
                            }

                            // The variable sex holds the birth date text. With a configured format
                            // it comes straight from the birthday. Otherwise a displayed date that
                            // splits on backslashes into three parts is reordered third, first,
                            // second, so a\b\c becomes c\a\b.
                            string sex = NORMETOAdmin.displayDate(pat.birthday);
                            if (!(dateConf == null || string.Equals("", dateConf)))
                            {
                                if (pat.birthday.HasValue)
                                {
                                    sex = pat.birthday.Value.ToString(dateConf);
                                }
                            }
                            else
                            {
                                string[] splitsex = sex.Split('\\');
                                if (splitsex.Length == 3)
                                {
                                    sex = splitsex[2] + '\\' + splitsex[0] + '\\' + splitsex[1];
                                }
                            }
                            // Gender is coded 2 for F and 1 for any other value.
                            string isFemale = "1";
                            if (pat.patient_sex == 'F')
                            {
                                isFemale = "2";
                            }
                            // Arguments are comma-separated: account id, last name, first name,
                            // gender code, birth date. If anything above throws, args stays empty
                            // and the program still starts below without arguments.
                            args = pat.acctid + "," + pat.patient_last_name + "," + pat.patient_first_name + "," + isFemale + "," + sex;
                            if (ex)
                            {
                                MessageBox.Show("args=" + args);
                            }
                        }
                        catch (Exception f)
                        {
                            Logger.WriteError(f);
                        }

                        Process.Start(programLoc, args);
                    }
                    else if (result.Equals("Pictures"))
                    {
                        button11_Click(null, null);
                    }
                    else if (result.Equals("Post Letters"))
                    {
                        button10_Click(action, null);
                    }
                    else if (result.Equals("Routing Slip"))
                    {
                        button9_Click(null, null);
                    }
                    else if (result.Equals("Spectacle RX"))
                    {
                        button21_Click(null, null);
                    }
                    else if (result.Equals("Shift-F8 Key"))
                    {
                        allF8_Click(null, null);
                    }
                    else if (result.StartsWith("Import Machine "))
                    {
                        // "Import Machine " is fifteen characters long, so the rest is a 1-based
                        // menu number: "Import Machine 3" runs importMachsMI[2]. A number outside
                        // the list throws and is logged.
                        int num = int.Parse(result.Substring(15));
                        importMachine(importMachsMI[num - 1], null);
                    }
                    else if (result.Equals("Alerts"))
                    {
                        btnQKAlerts_Click(null, null);
                    }
                    else if (result.Equals("Allergy Add"))//Allow allergy add
                    {
                        new Callaren.repPage_AllergyAdd(admin, acctid, updateDrugAllergy, null).Show();
                    }
                    else if (result.Equals("Allergy History"))
                    {
                        new Callaren.repPage_AllergyHist(admin, acctid).Show();
                    }
                    else if (result.Equals("Chart - Growth"))
                    {
                        // The record is saved before the chart is built from the patient and
                        // comps.
                        saveAuto(null, null);
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        new Callaren.recPage_charts(admin, Callaren.recPage_charts.chartTypes.growth, pat, comps, addWrapPat);
                    }
                    else if (result.Equals("Chart - BMI"))
                    {
                        saveAuto(null, null);
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        new Callaren.recPage_charts(admin, Callaren.recPage_charts.chartTypes.bmi, pat, comps, addWrapPat);
                    }
                    else if (result.Equals("EyeQuip - View"))
                    {
                        // The install folder defaults when the ini has none and is joined by
                        // concatenation, so it must end with a backslash. The view and capture
                        // commands differ only in the flag passed to writeEyeQuipFile.
                        string loc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.merogen, null, null);
                        if (loc == null || loc.Equals(""))
                        {
                            loc = "C:\\keratron\\";
                        }
                        this.mp.Text = "GarteLix";
                        writeEyeQuipFile(false, loc + "System\\DB\\DB2Scout.ini");
                        string file = loc + "Scout.exe";
                        Process.Start(file);
                    }
                    else if (result.Equals("EyeQuip - Capture"))
                    {
                        string loc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.merogen, null, null);
                        if (loc == null || loc.Equals(""))
                        {
                            loc = "C:\\keratron\\";
                        }
                        this.mp.Text = "GarteLix";
                        writeEyeQuipFile(true, loc + "System\\DB\\DB2Scout.ini");
                        string file = loc + "Scout.exe";
                        Process.Start(file);
                    }

                    else if (result.Equals("External Data"))
                    {
                        btnSummary_Click(null, null);
                    }
                    else if (result.Equals("Procedure History"))
                    {
                        btnQKProc_Click(null, null);
                    }
                    else if (result.Equals("E Prescribe - CCD"))
                    {

                        // fs holds values read by admin. Entries 0 to 3 go to the web service
                        // constructor, and entry 4 is used as the license id.
                        string[] fs = admin.readAllScriptPaid();
                        //Get Patient if there

                        normeto.opti.allscript.ASWebServices ws = new normeto.opti.allscript.ASWebServices(NORMETOAdmin.rootDir, fs[1], fs[2], fs[0], fs[3],
                            NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[0]), NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[1]),
                            NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[2]));


                        // The patient is looked up by MRN, with the local account id as the MRN
                        // value.
                        PatientID pID = new PatientID();
                        pID.LicenseID = fs[4];
                        pID.Type = PatientIDType.MRN;
                        pID.Value = acctid.ToString();

                        normeto.opti.allscript.resultsPat pOutput = ws.getPatientObj(pID);


                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);

                        // If the patient is not found, the local patient, with weight, height and
                        // the code of field -44, is saved to the service and read back. If found,
                        // the remote record is updated and read back. A failure in either case
                        // shows the service's message and ends the command.
                        if (!pOutput.pass)
                        {
                            normeto.opti.allscript.results addPat = ws.savePatient(admin.convertNORMETOPatientToASPatient(pat, fs[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));

                            if (!addPat.pass)
                            {
                                MessageBox.Show("Unable to load Patient." + addPat.text);
                                return;
                            }
                            else
                            {
                                pOutput = ws.getPatientObj(pID);
                            }
                        }
                        else
                        {
                            normeto.opti.allscript.results addPat = ws.updatePatientResults(pOutput.p, admin.convertNORMETOPatientToASPatient(pat, fs[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                            if (addPat.pass)
                            {
                                pOutput = ws.getPatientObj(pID);
                            }
                            else
                            {
                                normeto.opti.utilities.CustomMessageBox.ShowBox("Error updating Patient", addPat.text);
                                return;
                            }
                        }

                        // A null patient at this point means the lookup could not resolve a single
                        // record. Otherwise the disclosure is audited, and the summary document is
                        // fetched and shown in the document browser.
                        if (pOutput.p == null)
                        {
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Error: on allscripts", "Error retrieving Patient. If error is due to multiple Patients, then merge within Allscripts to fix.\r\n" + pOutput.text);
                        }
                        else
                        {
                            AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to CCD for EPrescribe", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);
                            normeto.opti.allscript.results tOutput = ws.getCCD(pID);

                            if (!tOutput.pass)
                                MessageBox.Show("Error retriving CCD " + tOutput.text);
                            else
                            {
                                string ccd = tOutput.text;

                                Callaren.recPage_Doc_Browser rb = new Callaren.recPage_Doc_Browser(acctid, admin);
                                rb.loadCCD(ccd);
                                rb.Show();
                            }
                        }
                    }
                    else if (result.Equals("E Prescribe - CCR"))
                    {
                        runCCR(null, null);
                    }
                    else if (result.Equals("CCR Import"))
                    {
                        // The imported file is shown modally, so the allergy and drug lists are
                        // refreshed after the user has finished with it.
                        OpenFileDialog sfd = new OpenFileDialog();
                        if (DialogResult.OK != sfd.ShowDialog())
                            return;


                        Callaren.recPage_Doc_Browser rc = new Callaren.recPage_Doc_Browser(acctid, admin);
                        rc.loadCCR(System.IO.File.ReadAllText(sfd.FileName), null, null);
                        rc.BringToFront();
                        rc.ShowDialog(); // Wait for result

                        updateDrugAllergy(this, null);
                        updateDrugList(this, null);
                    }
                    else if (result.Equals("E Prescribe - Login"))
                    {
                        SSO();
                    }
                    else if (result.Equals("E Prescribe - Get Allery"))
                    {
                        MessageBox.Show("Please Use Buttons Under CCR on Drug RX Tab");
                    }
                    else if (result.Equals("E Prescribe - Get Medications"))
                    {
                        MessageBox.Show("Please Use Buttons Under CCR on Drug RX Tab");
                    }
                    else if (result.Equals("Print Clinical Summary"))
                    {
                        // Focus moves off the current control first, so its leave and validation
                        // handlers run before saveAuto saves the record.
                        providerCmbBx.Focus();
                        this.saveAuto(null, null);
                        printClinicalSummary();
                    }
                    else if (result.Equals("Upload Health Record"))
                    {
                        providerCmbBx.Focus();
                        this.saveAuto(null, null);
                        uploadEHR(false, true);
                    }
                    else if (result.Equals("Upload CCD and HTML"))
                    {
                        providerCmbBx.Focus();
                        saveAuto(null, null);
                        uploadCCDandHTML();
                    }
                    else if (result.Equals("Email Health Record"))
                    {
                        // Address, subject, body and password come from elements a to d of action.
                        string email = CNIcomponent.getStrFromXML(action, "a");
                        string messageSubject = CNIcomponent.getStrFromXML(action, "b");
                        string messageBody = CNIcomponent.getStrFromXML(action, "c");
                        string password = CNIcomponent.getStrFromXML(action, "d");
                        emailEHR(email, messageSubject, messageBody, password);
                    }
                    else if (result.Equals("Email Portal Info"))
                    {
                        AuditLog_RecordAction.AddWrapper auditWrap = null;
                        Patient pat = getPat(out auditWrap);

                        // A patient without an online user name gets the portal sign-up dialog
                        // first. Cancelling ends the command; otherwise the patient is reloaded so
                        // the new login is included.
                        if (String.IsNullOrEmpty(pat.getValue(Patient.pfields.onlineUserName)))
                        {
                            Callaren.WebAuthGet webAuth = new Callaren.WebAuthGet(admin, acctid);
                            if (DialogResult.Cancel == webAuth.ShowDialog())
                                return;
                            pat = admin.getPatient(acctid, out auditWrap);
                        }

                        admin.emailPortalAccess(pat, true, null, company);
                    }
                    else if (result.Equals("Check MU Measures"))
                    {
                        // A doctor id of 0 means none is selected. The review start date comes
                        // from the record's MUfrom or, when unset, from a prompt. The record is
                        // saved before the measures are computed.
                        int sp = this.getDoctorID();
                        if (sp == 0)
                            MessageBox.Show("Please select a doctor.", "No Doctor Selected");
                        else
                        {
                            DateTime? dt = getComp().MUfrom;
                            if (!dt.HasValue)
                            {
                                dt = Callaren.admin_pu_date.getDate("Please select start date for review:", "Select");
                            }
                            saveAuto(null, null);
                            string[] msgs = MeaningfulUseCalculator.CheckMU(admin, acctid, sp, dt);
                            // The returned messages are shown together, separated by blank lines.
                            MessageBox.Show(string.Join("\r\n\r\n", msgs), "Meaningful Use Review");
                        }
                    }
                    else if (result.Equals("Send To Office") || result.Equals("Send To MS Word"))
                    {
                        sendMSWord(null, null);
                    }
                    else if (result.Equals("Send To Office - Recursive"))
                    {
                        // sendMSWord picks its mode from the sender. A MenuItem with Shortcut Alt2
                        // or Alt1 selects the recursive or multi variant, the string "Labels"
                        // selects labels, and null selects the plain send.
                        MenuItem mi = new MenuItem();
                        mi.Shortcut = Shortcut.Alt2;
                        sendMSWord(mi, null);
                    }
                    else if (result.Equals("Send To Office - Multi"))
                    {
                        MenuItem mi = new MenuItem();
                        mi.Shortcut = Shortcut.Alt1;
                        sendMSWord(mi, null);
                    }
                    else if (result.Equals("Send to MS Word /w Labels") || result.Equals("Send to Office /w Labels"))
                    {
                        sendMSWord("Labels", null);
                    }
                    else if (result.Equals("RX History"))
                    {
                        btnQKRX_Click(null, null);
                    }
                    else if (result.Equals("Obs History"))
                    {
                        btnQKObs_Click(null, null);
                    }
                    else if (result.Equals("Drug History"))
                    {
                        btnQKDrug_Click(null, null);
                    }
                    else if (result.Equals("Diag History"))
                    {
                        btnQKDiag_Click(null, null);
                    }
                    else if (result.Equals("Send To Reichert"))
                    {
                        try
                        {
                            // Element 0 of action is the output path, 1 the model and 2 the source
                            // id; elements 3 onward hold field ids. An existing file is deleted
                            // first. A failed delete is reported, but writing is still attempted
                            // afterwards.
                            string loc = normeto.libs.CNIcomponent.getStrFromXML(action, "0");

                            if (System.IO.File.Exists(loc))
                            {
                                try
                                {
                                    System.IO.File.Delete(loc);
                                }
                                catch (Exception er)
                                {
                                    Logger.WriteError(er);
                                    MessageBox.Show("unable to delete.  " + loc + "\r\n" + er, "delete file error");
                                }
                            }


                            StringBuilder sb = new StringBuilder();
                            AuditLog_RecordAction.AddWrapper addWrapPat = null;
                            Patient pat = getPat(out addWrapPat);
                            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                            sb.AppendLine("<ReichertData-XML>");
                            sb.AppendLine("<SchemaVersion>1.5</SchemaVersion>");
                            sb.AppendLine("<Header>");
                            sb.AppendLine("<CompanyName>REICHERT</CompanyName>");
                            sb.AppendLine("<Model>" + normeto.libs.CNIcomponent.getStrFromXML(action, "1") + "</Model>");
                            sb.AppendLine("<SourceName>GARTELIX</SourceName>");
                            sb.AppendLine("<SourceID>" + normeto.libs.CNIcomponent.getStrFromXML(action, "2") + "</SourceID>");
                            sb.AppendLine("<SourceDate>" + NORMETOAdmin.displayDate(DateTime.Today) + "</SourceDate>");
                            sb.AppendLine("<SourceTime>" + DateTime.Now.ToString("hh:MM:ss") + "</SourceTime>");
                            sb.AppendLine("<PatientName>" + pat.getName(out addWrapPat) + "</PatientName>");
                            AuditLog_RecordAction.convertAndAdd2(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying", "to Reichert data file");
                            sb.AppendLine("<PatientID>" + acctid + "</PatientID>");
                            sb.AppendLine("</Header>");
                            sb.AppendLine("<DataSet>");
                            sb.AppendLine("<Phoropter_Data>");
                            string[] prev = null;
                            // Each input field entry from index 3 is a colon path: the last
                            // segment is the value label and the others are nested element names.
                            // Elements are opened and closed by comparing with the previous path.
                            // After "A:Sph:x", the path "A:Cyl:y" closes Sph and opens Cyl while
                            // keeping A open.
                            for (int x = 3; x < MedComp.ReichertInputFields.Length; x++)
                            {
                                string[] s = MedComp.ReichertInputFields[x].Split(':');

                                for (int y = 0; y < s.Length - 1; y++) //don't match last
                                {
                                    if (prev == null || prev.Length < y || prev[y] != s[y])
                                    {

                                        if (prev != null)
                                        {
                                            for (int sp = prev.Length - 2; sp >= y; sp--)
                                                sb.Append("</" + prev[sp] + ">").AppendLine();
                                            Array.Copy(prev, prev, y);
                                        }
                                        for (int sp = y; sp < s.Length - 1; sp++)
                                            sb.Append("<" + s[sp] + ">").AppendLine();

                                        break;
                                    }
                                }
                                //Close excess


                                if (prev != null && prev.Length > s.Length)
                                {
                                    for (int sp = prev.Length - 2; sp > s.Length - 2; sp--)
                                        sb.Append("</" + prev[sp] + ">").AppendLine();
                                }

                                //close prev


                                prev = s;
                                string lastLabel = s[s.Length - 1]; //Get Last Value
                                // The value for entry x comes from the field whose id is stored
                                // under element x of action, and validateReichert formats it with
                                // its label.
                                sb.AppendLine(validateReichert(getFieldVal(normeto.libs.CNIcomponent.getIntFromXML(action, x.ToString())), lastLabel));

                            }
                            // Whatever elements the last path left open are closed before the data
                            // set ends.
                            if (prev != null)
                            {
                                for (int sp = prev.Length - 2; sp >= 0; sp--)
                                    sb.Append("</" + prev[sp] + ">").AppendLine();
                            }
                            sb.AppendLine("</Phoropter_Data>").AppendLine();
                            sb.AppendLine("</DataSet>").AppendLine();
                            sb.AppendLine("</ReichertData-XML>").AppendLine();

                            // The output folder is created when missing. Any exception in this
                            // branch is logged without telling the user.
                            FileInfo f = new FileInfo(loc);

                            if (!Directory.Exists(f.Directory.FullName))
                                Directory.CreateDirectory(f.Directory.FullName);

                            System.IO.File.WriteAllText(loc, sb.ToString());
                        }
                        catch (Exception e)
                        {
                            Logger.WriteError(e);
                        }
                    }
                    else if (result.Equals("Send To Remidio"))
                    {
                        // Settings come from six action elements, in order: file location, server,
                        // user, password, check-in address and a comma-separated list of picture
                        // field ids.
                        string fileLoc = normeto.libs.CNIcomponent.getStrFromXML(action, Remidio.RemidioFields[0]);
                        string serverAddress = normeto.libs.CNIcomponent.getStrFromXML(action, Remidio.RemidioFields[1]);
                        string uSer = normeto.libs.CNIcomponent.getStrFromXML(action, Remidio.RemidioFields[2]);
                        string password = normeto.libs.CNIcomponent.getStrFromXML(action, Remidio.RemidioFields[3]);
                        string checkinURL = normeto.libs.CNIcomponent.getStrFromXML(action, Remidio.RemidioFields[4]);
                        string objectID = normeto.libs.CNIcomponent.getStrFromXML(action, Remidio.RemidioFields[5]); //read idb/nidek/feie

                        int[] objectIDs = Utilities.getIntsFromCSV(objectID);
                        AuditLog_RecordAction.AddWrapper auditwrap = null;
                        Patient pat = getPat(out auditwrap);

                        // Gender is sent as MALE for M, FEMALE for F and MALE otherwise, and a
                        // missing birthday is sent as 0.
                        RemidioForm rf = new RemidioForm(new string[] { serverAddress, uSer, password, checkinURL, fileLoc },
                            new Remidio.Patient()
                            {
                                firstName = pat.patient_first_name,
                                lastName = pat.patient_last_name,
                                mrn = pat.acctid.ToString(),
                                gender = (pat.patient_sex == 'M' ? "MALE" : (pat.patient_sex == 'F' ? "FEMALE" : "MALE")),
                                dateOfBirth = (pat.birthday.HasValue ? Remidio.GetUnixTimeStampMillis(pat.birthday.Value) : 0),
                                id = pat.acctid
                            });

                        if (DialogResult.OK == rf.DialogResult)
                        {
                            Image[] imgs = rf.getImages();
                            rf.Close();

                            // Returned images fill the listed picture fields in order, skipping
                            // ids with no picture control or with one that already holds an image.
                            // n carries over from one image to the next. With ids 10, 11 and 12
                            // where 11 is filled, three images go to 10, 12 and nowhere.
                            int n = 0;
                            foreach (Image i in imgs)
                            {
                                int ex = 0;
                                while (n < objectIDs.Length)
                                {
                                    ex = objectIDs[n++];
                                    CNIPictureBox cn = getPBMedCompControl(ex);
                                    if (cn == null || cn.hasImage())
                                        ex = 0;
                                    else
                                        break;
                                }

                                if (ex != 0)
                                    setImageFid(i, ex);

                            }
                        }
                    }
                    else if (result.Equals("Send To Digital Optometrics"))
                    {
                        try
                        {
                            // The export path comes from the "File Location" element. An empty one
                            // ends the command with a message.
                            string fileLoc = normeto.libs.CNIcomponent.getStrFromXML(action, "File Location"); //Export File Location in Ini

                            if (string.IsNullOrEmpty(fileLoc))
                            {
                                normeto.opti.utilities.CustomMessageBox.ShowBox("No location set", "Please set a file location.");
                                return;
                            }

                            // In the GUI version checked here, the file goes to a fixed path and
                            // is written under an impersonated user. If that user cannot sign in,
                            // the user at the screen is told and nothing is sent.
                            if (normeto.opti.utilities.CrystalGUI.currentVersion == normeto.opti.utilities.CrystalGUI.Version.VWVelmerex)
                            {
                                //Check username first
                                using (UserImpersonation ui = new UserImpersonation(vwUser, vwDomain, vwPass))
                                {

                                    fileLoc = @"C:\Applications\DigitalOptometrics\Crystal Export\DigitalOptometrics.xml";
                                    if (ui.ImpersonateValidUser())
                                    {
                                        sendDigitalOpto(fileLoc, action);
                                    }
                                    else
                                    {
                                        MessageBox.Show("Service User failed to authenticate.");
                                    }
                                }
                            }
                            else
                                sendDigitalOpto(fileLoc, action);

                        }
                        catch (Exception er)
                        {
                            Logger.WriteError(er);
                        }
                    }
                    else if (result.Equals("Send To Marco"))
                    {
                        // The first entry of the input field list names the action element holding
                        // the output path. An existing file is deleted first; a failed delete is
                        // reported, and the write is still attempted.
                        string loc = normeto.libs.CNIcomponent.getStrFromXML(action, MedComp.MarcoInputFields[0]);

                        if (System.IO.File.Exists(loc))
                        {
                            try
                            {
                                System.IO.File.Delete(loc);
                            }
                            catch (Exception er)
                            {
                                Logger.WriteError(er);
                                MessageBox.Show("unable to delete.  " + loc + "\r\n" + er, "delete file error");
                            }
                        }

                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                        sb.AppendLine("<MarcoData-XML>");
                        sb.AppendLine("<TabNumber>1</TabNumber>").AppendLine();
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient RALNEDOR internal acctid to Marco export file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);
                        sb.AppendLine("<DataSet><PatientData><PatientID>" + pat.acctid + "</PatientID> </PatientData>");
                        sb.AppendLine("<ARData>");

                        // Entries 1 to 7 go under ARData and entries 8 onward under LMData. The
                        // text after an entry's last colon names the XML element, and the whole
                        // entry is the action element that holds the field id to read.
                        for (int x = 1; x < 8; x++)
                        {
                            string lastLabel = MedComp.MarcoInputFields[x].Substring(MedComp.MarcoInputFields[x].LastIndexOf(':') + 1); //Get Last Value
                            sb.AppendLine(CNIcomponent.makexml(validateMarco(getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.MarcoInputFields[x])), lastLabel), lastLabel));
                        }

                        sb.AppendLine("</ARData>");
                        sb.AppendLine("<LMData>");

                        for (int x = 8; x < MedComp.MarcoInputFields.Length; x++)
                        {
                            string lastLabel = MedComp.MarcoInputFields[x].Substring(MedComp.MarcoInputFields[x].LastIndexOf(':') + 1); //Get Last Value
                            sb.AppendLine(CNIcomponent.makexml(validateMarco(getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.MarcoInputFields[x])), lastLabel), lastLabel));
                        }
                        sb.AppendLine("</LMData></DataSet></MarcoData-XML>");
                        System.IO.File.WriteAllText(loc, sb.ToString());
                    }
                    else if (result.Equals("Load IOP Grid"))
                    {
                        //Look for values
                        string[] fields = Enum.GetNames(typeof(CLGridField.IOPFields));

                        CLGridField gf = null;
                        // The first participant grid on a page whose control is an IOP-type
                        // CLGridField is used.
                        for (int i = 0; i < this.fields.Length; i++)
                        {
                            if (this.fields[i].type == Field.FieldType.participantGrid && this.fields[i].default_page != -1)
                            {
                                Control c = findControl(this.fields[i].fid, this.fields[i].default_page);
                                if (c != null)
                                {
                                    if (c is CLGridField && ((CLGridField)c).getGridType() == CLGridField.gridType.iop)
                                    {
                                        gf = (CLGridField)c;
                                        break;
                                    }
                                }
                            }
                        }

                        if (gf == null)
                        {
                            MessageBox.Show("No IOP Grid Field Found");
                            return;
                        }

                        DataRow nrow = null;

                        AuditLog_RecordAction.AddWrapper al = null;

                        // x counts down from comps.Length. The first pass uses the current record
                        // from getMedComp(""), and later passes take the earlier records from the
                        // end of comps back to index 0.
                        for (int x = comps.Length; x >= 0; x--)
                        {
                            MedComp comp = null;
                            if (x == comps.Length)
                                comp = getMedComp("");
                            else
                                comp = comps[x];

                            if (nrow == null)
                                nrow = gf.getNewRow();

                            nrow["Date"] = NORMETOAdmin.displayDate(comp.startDateTime);
                            bool add = false;
                            // A record whose date already appears in the grid, written as
                            // MM/dd/yyyy or with a time, is skipped, so repeated runs do not add
                            // duplicate rows.
                            for (int i = 0; i < gf.Rows.Count; i++)
                            {
                                if (gf.Rows[i].Cells["Date"].Value != null && gf.Rows[i].Cells["Date"].Value is string)
                                {
                                    DateTime? tempdt = DateTimeHelpers.Parse((string)gf.Rows[i].Cells["Date"].Value, "MM/dd/yyyy");
                                    if (!tempdt.HasValue)
                                        tempdt = DateTimeHelpers.Parse((string)gf.Rows[i].Cells["Date"].Value, "MM/dd/yyyy h:mm tt");

                                    if (tempdt == null)
                                        continue;

                                    if (Object.Equals(tempdt.Value.Date, comp.startDateTime.Value.Date))
                                    {
                                        add = true;
                                        break;
                                    }
                                }
                            }

                            if (!add)
                            {
                                // Unset cells are filled with empty strings before values are
                                // copied in.
                                for (int i = 0; i < nrow.ItemArray.Length; i++)
                                    if (nrow[i] == null || nrow[i] == DBNull.Value)
                                        nrow[i] = "";

                                // Each IOP column whose name has a non-empty element in action is
                                // filled from the record, and the element holds the key passed to
                                // comp.getValue. A row is added only if at least one value was
                                // set. Otherwise nrow is kept and reused for the next record, with
                                // its Date overwritten.
                                for (int i = 0; i < fields.Length; i++)
                                {
                                    string fie = CNIcomponent.getStrFromXML(action, fields[i]);
                                    if (fie != null && !fie.Equals(""))
                                    {
                                        AuditLog_RecordAction.AddWrapper addWrap = null;
                                        string val = comp.getValue(fie, true, null, out addWrap);
                                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref al, addWrap);

                                        if (val != null && !string.Equals("", val))
                                        {
                                            try
                                            {
                                                nrow[fields[i]] = val;

                                                add = true;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }
                                }

                                if (add)
                                {
                                    gf.addRow(nrow);
                                    nrow = null;
                                    fieldTextChanged(gf, null);
                                }
                            }
                        }
                        // The record reads collected in al are written to the audit log once, for
                        // the whole load.
                        AuditLog_RecordAction.convertAndAdd2(al, NORMETOAdmin.DataActionType.View, "Displaying", "in grid");
                    }
                    else if (result.Equals("Load Custom Grid"))
                    {
                        // cg_fid names the custom grid, and notDateUnique turns off the
                        // duplicate-date check. The command ends on a missing or non-numeric id, a
                        // field not on a page, a control that is not a GridField, or a grid
                        // without column definitions.
                        string sCgFid = normeto.libs.CNIcomponent.getStrFromXML(action, "cg_fid");
                        bool notDateUnique = normeto.libs.CNIcomponent.getBoolFromXML(action, "notDateUnique");
                        if (string.IsNullOrEmpty(sCgFid)) return;
                        int cgFid; bool cgBool = Int32.TryParse(sCgFid, out cgFid);
                        if (!cgBool) return;

                        Field cgField = getField(this.fields, cgFid);
                        if (cgField == null)
                            return;
                        if (cgField.default_page == -1)
                            return;

                        normeto.libs.GridField gf = null;

                        Control c = findControl(cgFid, cgField.default_page);
                        bool br = false;
                        if (c != null)
                        {
                            if (c is normeto.libs.GridField)
                            {
                                gf = (normeto.libs.GridField)c;
                                br = true;
                            }
                        }
                        if (!br)
                        {
                            MessageBox.Show("No Custom GridField was found with fid: " + sCgFid + ".", "Warning");
                            return;
                        }
                        else
                        {
                            if (gf.sdgv == null)
                            {
                                MessageBox.Show("Cannot load a Custom GridField with no columns.", "Warning");
                                return;
                            }
                        }
                        normeto.libs.serialDataGridViewColumn[] sdgvc = gf.sdgv;

                        string loadDateMap = "Date";
                        bool dateColThere = false;
                        // The grid must contain a calendar column named "Date", and each added row
                        // is stamped with its record's date there.
                        for (int i = 0; i < gf.Columns.Count; i++)
                        {
                            DataGridViewColumn dgvc = gf.Columns[i];
                            if (dgvc is CalendarColumn && dgvc.Name.Equals(loadDateMap))
                            {
                                dateColThere = true;
                                break;
                            }
                        }
                        if (!dateColThere)
                        {
                            MessageBox.Show("Please add a column with the name \"Date\" and type \"DATE\" to the Custom Grid associated " +
                                "with this button to load previous record values.", "Warning");
                            return;
                        }
                        DataRow nrow = null;
                        // Same walk as the IOP load: the current record first, then comps from
                        // last to first, skipping dates already present unless notDateUnique is
                        // set.
                        for (int x = comps.Length; x >= 0; x--)
                        {
                            MedComp comp = null;
                            if (x == comps.Length)
                                comp = getMedComp("");
                            else
                                comp = comps[x];

                            if (nrow == null)
                                nrow = gf.getNewRow();

                            nrow[loadDateMap] = NORMETOAdmin.displayDate(comp.startDateTime);
                            bool add = false;
                            if (!notDateUnique)
                            {
                                for (int i = 0; i < gf.Rows.Count; i++)
                                {
                                    if (gf.Rows[i].Cells[loadDateMap].Value != null)
                                    {
                                        if (gf.Rows[i].Cells[loadDateMap].Value is string)
                                        {
                                            DateTime? tempdt = DateTimeHelpers.Parse((string)gf.Rows[i].Cells[loadDateMap].Value, "MM/dd/yyyy");
                                            if (tempdt == null)
                                                tempdt = DateTimeHelpers.Parse((string)gf.Rows[i].Cells[loadDateMap].Value, "MM/dd/yyyy h:mm tt");

                                            if (tempdt == null)
                                                continue;
                                            if (Object.Equals(tempdt.Value.Date, comp.startDateTime.Value.Date))
                                            {
                                                add = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (!add)
                            {
                                bool addflag = false;
                                // Only columns whose mapping name appears as an element in action
                                // are filled, and the element holds a field id. Checkbox values
                                // become "True" for "1" and "False" for any other non-empty text;
                                // other types are copied as they are. Unknown field ids are
                                // skipped.
                                foreach (normeto.libs.serialDataGridViewColumn sdgvColumn in sdgvc)
                                {
                                    int? b = null;
                                    if (action.Contains("<" + sdgvColumn.mappingname + ">"))
                                    {
                                        b = normeto.libs.CNIcomponent.getIntFromXML(action, sdgvColumn.mappingname);
                                        if (b != null)
                                        {
                                            Field fie = getField(fields, b.Value);
                                            if (fie == null)
                                            {
                                                continue;
                                            }
                                            string val = comp.getValue(fie.fid);
                                            if (!string.IsNullOrEmpty(val))
                                            {
                                                if (fie.type == Field.FieldType.checkbox) //converting the "1"/"" -> "True"/"False"
                                                    nrow[sdgvColumn.mappingname] = string.Equals("1", val) ? "True" : "False";
                                                else
                                                    nrow[sdgvColumn.mappingname] = val;
                                                addflag = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                if (addflag)
                                {
                                    gf.addRow(nrow);
                                    nrow = null;
                                    fieldTextChanged(gf, null);
                                }
                            }
                        }
                    }
                    else if (result.Equals("Display Graph"))
                    {
                        // Graph definitions are read from action. The record array puts the
                        // current record at index 0 with the comps after it, and each graph is
                        // drawn at 300 by 300.
                        drawGraph.graphHelp[] g = drawGraph.graphHelp.deserial(action);
                        int size = comps.Length + 1;
                        MedComp[] m = new MedComp[size];
                        m[0] = getMedComp(null, false);
                        for (int i = 0; i < comps.Length; i++)
                        {
                            m[i + 1] = comps[i];
                        }

                        drawGraph.displayGraphs(g, this.mp.Icon, 300, 300, m, alAddWrapComps);
                    }
                    else if (result.Equals("Nu Squared"))
                    {
                        try
                        {
                            // The export goes to a folder under the user's Documents folder,
                            // created on demand. FileMode.Create replaces any earlier patients.xml
                            // there. Errors are logged and shown.
                            string directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/GarteLix";
                            if (!System.IO.Directory.Exists(directory))
                            {
                                System.IO.Directory.CreateDirectory(directory);
                            }
                            FileStream fileStream = new FileStream(directory + "/patients.xml", FileMode.Create);
                            XmlTextWriter xmlDoc = new XmlTextWriter(fileStream, Encoding.UTF8);
                            xmlDoc.WriteStartDocument();
                            AuditLog_RecordAction.AddWrapper addWrapPat = null;
                            Patient pat = getPat(out addWrapPat);
                            AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to Nu Squared export file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                            xmlDoc.WriteStartElement("patients");
                            xmlDoc.WriteStartElement("patient");
                            xmlDoc.WriteElementString("systemId", pat.acctid.ToString());
                            xmlDoc.WriteElementString("firstName", pat.patient_first_name);
                            xmlDoc.WriteElementString("middleName", pat.patient_middle_name);
                            xmlDoc.WriteElementString("lastName", pat.patient_last_name);
                            xmlDoc.WriteElementString("gender", pat.patient_sex.ToString());
                            xmlDoc.WriteElementString("dateOfBirth", NORMETOAdmin.displayDate(pat.birthday));
                            xmlDoc.WriteStartElement("address");
                            xmlDoc.WriteElementString("line1", pat.patient_address1);
                            xmlDoc.WriteElementString("line2", pat.patient_address2);
                            xmlDoc.WriteElementString("city", pat.patient_city);
                            xmlDoc.WriteElementString("state", pat.patient_state);
                            xmlDoc.WriteElementString("postalCode", pat.patient_zip);
                            xmlDoc.WriteEndElement();
                            xmlDoc.WriteElementString("phone", pat.patient_home_phone);
                            xmlDoc.WriteElementString("email", pat.getEmailAddress());
                            xmlDoc.WriteStartElement("caregiverInfo");
                            // The caregiver block is filled from the patient's billing name and
                            // address.
                            xmlDoc.WriteElementString("firstName", pat.getValue(Patient.pfields.billing_first_name));
                            xmlDoc.WriteElementString("middleName", pat.getValue(Patient.pfields.billing_middle_initial));
                            xmlDoc.WriteElementString("lastName", pat.getValue(Patient.pfields.billing_last_name));
                            xmlDoc.WriteStartElement("address");
                            xmlDoc.WriteElementString("line1", pat.getValue(Patient.pfields.billing_address1));
                            xmlDoc.WriteElementString("line2", pat.getValue(Patient.pfields.billing_address2));
                            xmlDoc.WriteElementString("city", pat.getValue(Patient.pfields.billing_city));
                            xmlDoc.WriteElementString("state", pat.getValue(Patient.pfields.billing_state));
                            xmlDoc.WriteElementString("postalCode", pat.getValue(Patient.pfields.billing_zipcode));
                            xmlDoc.WriteEndElement();
                            xmlDoc.Flush();
                            xmlDoc.Close();
                            fileStream.Close();
                        }
                        catch (Exception error)
                        {
                            Logger.WriteError(error);
                            MessageBox.Show("Error: Saving File. " + error);
                        }
                    }
                    else if (result.Equals("HHIE"))
                    {
                        int empId = this.admin.getCurrentEmpid();
                        Employee loggedInEmployee = this.getEmpLoggedIn();

                        // Without a logged-in employee, the command stops with a message.
                        if (loggedInEmployee == null)
                        {
                            MessageBox.Show("Users must be logged in to use this feature");
                            return;
                        }

                        string ssoUserLogin = loggedInEmployee.hieuser;
                        string ssoUserKey = loggedInEmployee.hiepass;
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to HHIE utility", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);
                        string ssoToken = string.Format("ssoMode={0}|sTime={1}|uLogin={2}|uKey={3}|fName={4}|Name={5}|pFName={6}|pLName={7}|pGender={8}|pDOB={9}|pSSN={10}|pMRN={11}", new object[]
					{
						"IA",
						DateTime.Now.ToString("MM/dd/yyyy hh:MM:ss tt"),
						ssoUserLogin,
						ssoUserKey,
						loggedInEmployee.first,
						loggedInEmployee.last,
						pat.patient_first_name,
						pat.patient_last_name,
						pat.patient_sex,
						NORMETOAdmin.displayDate(pat.birthday),
						pat.ssn.Replace("-",""),
                        pat.acctid //MRN is the acctid
					});

                        MessageBox.Show("This is currently under development");
                    }
                    else if (result.Equals("Leading Reach"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to Leading Reach web service call", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                        // Browser emulation values are written under the local machine key for
                        // three executable names before the embedded browser opens.
                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION", "Crystal_temp.exe", 8888, RegistryValueKind.DWord);
                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION", "Crystal.exe", 8888, RegistryValueKind.DWord);
                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION", "Crystal.vshost.exe", 8888, RegistryValueKind.DWord);

                        // The page address is built from action. The listed form fields are
                        // prefilled with the patient's email and names and an appointment date one
                        // year from today.
                        new crystalBrowser("RALNEDOR Leading Reach", "http://leadingreach.com/" + action, "", new string[][] 
                        { 
                            new string[]{ "field_lead_email", pat.getEmailAddress() },
                            new string[]{ "field_lead_first_name", pat.patient_first_name },
                            new string[]{ "field_lead_last_name", pat.patient_last_name },
                            new string[]{ "field_lead_appointment_date", NORMETOAdmin.displayDate(DateTime.Today.AddYears(1)) },
                        }, null, true);
                    }
                    else if (result.Equals("Zeiss Forum"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to Zeiss Forum utility", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);
                        // The integration counts as enabled only when the ini setting deserialises
                        // and its enabled flag is set.
                        bool enabled = false;
                        string setting = admin.readINIString(NORMETOAdmin.INI_FID_Types.ZeissFORUM);
                        if (!string.IsNullOrEmpty(setting))
                        {
                            ZeissForumData zfd = NORMETOAdmin.XmlDeserializeFromString<ZeissForumData>(setting);
                            if (zfd != null)
                                enabled = zfd.enabled;
                        }
                        if (enabled)
                        {
                            // The integration object zf is created once and reused by later runs.
                            // The patient is sent and then opened, asynchronously, and when the
                            // patient's XML holds a doctor id above 0, that employee is attached
                            // too.
                            if (this.zf == null)
                                zf = new ZeissForum(this.admin);

                            ZeissForumWrapper zfw = new ZeissForumWrapper();
                            zfw.enabled = true;

                            zfw.async = true;
                            zfw.actionList = new List<ZeissForumWrapper.ZeissForumAction> { ZeissForumWrapper.ZeissForumAction.SendPatient, ZeissForumWrapper.ZeissForumAction.OpenPatient };
                            zfw.pat = pat;
                            if (!string.IsNullOrEmpty(pat.xml))
                            {
                                int doctorID = CNIcomponent.getIntFromXML(pat.xml, "u");
                                if (doctorID > 0)
                                {
                                    Employee e = admin.getEmployee(doctorID);
                                    zfw.doctor = e;//patDoctor
                                }
                            }
                            zf.run(zfw);
                        }
                        else
                        {
                            // Otherwise a key=value file is saved as ASCII to the path in element
                            // b, and the command in element a is run. That command must start with
                            // a quoted executable, and <acctid> and <examDate> (as yyyy-MM-dd) are
                            // replaced first. A quoted x.exe followed by -id <acctid>, for account
                            // 42, runs x.exe with " -id 42".
                            StringBuilder sb = new StringBuilder();
                            sb.Append("last=").Append(pat.patient_last_name).AppendLine();
                            sb.Append("first=").Append(pat.patient_first_name).AppendLine();
                            if (pat.birthday.HasValue)
                                sb.Append("dob=").Append(pat.birthday.Value.ToString("yyyyMMdd")).AppendLine();
                            sb.Append("id=").Append(pat.acctid).AppendLine();
                            sb.Append("gender=").Append(pat.patient_sex).AppendLine();
                            normeto.libs.File.saveFile(normeto.libs.CNIcomponent.getStrFromXML(action, "b"), Encoding.ASCII.GetBytes(sb.ToString()));

                            string s = normeto.libs.CNIcomponent.getStrFromXML(action, "a");
                            s = s.Replace("<acctid>", pat.acctid.ToString());
                            s = s.Replace("<examDate>", this.getMedRecDate().Value.ToString("yyyy-MM-dd"));
                            NORMETOAdmin.runThread(s.Substring(1, s.IndexOf('"', 1) - 1), s.Substring(s.IndexOf('"', 1) + 1));//If input file has the label, add arguements
                        }
                    }
                    else if (result.Equals("Send Fields to Patient Instr"))
                    {
                        // Element a of action lists groups separated by "|", each a
                        // comma-separated list of field ids, optionally with a "[label]". Each
                        // group becomes one instruction line.
                        string com = CNIcomponent.getStrFromXML(action, "a");
                        string[] sp = com.Split('|');

                        List<List<int>> fields = new List<List<int>>();
                        List<List<string>> headers = new List<List<string>>();
                        for (int i = 0; i < sp.Length; i++)
                        {
                            List<int> fsp = new List<int>();
                            List<string> header = new List<string>();
                            string[] sp2 = sp[i].Split(',');
                            for (int y = 0; y < sp2.Length; y++)
                            {
                                string headTemp = null;
                                string temp = sp2[y];

                                //Read special customs
                                if (sp2[y].Contains("[") && sp2[y].Contains("]"))
                                {
                                    // "[BP]12" reads field 12 and puts "BP: " before its value.
                                    // "[Note]" alone adds the literal text "Note", and a bare "12"
                                    // gives the value without a label.
                                    int b1 = sp2[y].IndexOf('[');
                                    int b2 = sp2[y].LastIndexOf(']');

                                    if (b2 > b1)
                                    {
                                        headTemp = sp2[y].Substring(b1 + 1, b2 - (b1 + 1));
                                        temp = sp2[y].Replace("[" + headTemp + "]", "").Trim();

                                        if (string.IsNullOrEmpty(temp))
                                        {
                                            fsp.Add(0);
                                            header.Add(headTemp);
                                        }
                                    }
                                }

                                //Normal Process
                                int field = 0;
                                if (int.TryParse(temp, out field))
                                {
                                    fsp.Add(field);
                                    header.Add(headTemp);
                                }
                            }

                            fields.Add(fsp);
                            headers.Add(header);
                        }

                        // Without a care plan, the command ends before anything is added.
                        Callaren.CarePlan cp = getCarePlan();
                        if (cp == null)
                            return;

                        List<string> s = new List<string>();
                        for (int i = 0; i < fields.Count; i++)
                        {
                            List<int> fie = fields[i];
                            List<string> head = headers[i];

                            StringBuilder sb = new StringBuilder();
                            for (int x = 0; x < fie.Count; x++)
                            {
                                // A 0 entry is literal label text. Other entries contribute only
                                // when the field has a value, so empty fields leave no label
                                // behind. Parts are joined with no separator.
                                if (fie[x] == 0)
                                    sb.Append(head[x]);
                                else
                                {
                                    string temp = getFieldVal(fie[x]);
                                    if (!string.IsNullOrEmpty(temp))
                                    {
                                        if (head[x] != null)
                                            sb.Append(head[x]).Append(':').Append(" ");

                                        sb.Append(temp);
                                    }
                                }
                            }
                            s.Add(sb.ToString());
                        }

                        if (s.Count > 0)
                            cp.addPatientInstructions(s.ToArray());
                    }

                    else if (result.Equals("Appointments"))
                    {
                        btnQKAppts_Click(null, null);
                    }
                    else if (result.Equals("InfoButton"))
                    {
                        // Collects the patient's codes for the education search window. These are
                        // RxNorm codes from the current record's medications, allergies and
                        // orders, plus diagnosis codes: ICD-10 when company.use0212 is set, SNOMED
                        // otherwise. SNOMED problems, LOINC lab codes and procedure codes are
                        // added too, and record reads are written to the audit log along the way.
                        MedComp com = getMedComp("");

                        AuditLog_RecordAction.AddWrapper addWrap = null;
                        string[] rxNorms = com.getRxNorms(out addWrap);

                        AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.View, "Displaying", "RxNorm Code in list");

                        string[] snoCodes = null;
                        string[] Icd10 = null;

                        if (company.use0212)
                            Icd10 = com.getDiagCodes(fields, true, out addWrap);
                        else
                            snoCodes = com.getDiagCodes(fields, true, out addWrap);


                        AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

                        string[] allergyRx = drugallergyWrapper.getAllAllergyCodes(acctid, out addWrap);

                        AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.View, "Displaying", "RxNorm Code in list");

                        List<string> ar = new List<string>();
                        ar.AddRange(rxNorms);
                        ar.AddRange(allergyRx);

                        string[] rx = orderWrapper.getRxNorm(acctid, admin, out addWrap);
                        ar.AddRange(rx);

                        //Lets Load Snomed Problems
                        string[] snomedProbs = this.getProblemsSnomed(out addWrap);
                        AuditLog_RecordAction.convertAndAdd(addWrap, NORMETOAdmin.DataActionType.View, "Displaying SNOMED Problems in list", (List<NORMETOAdmin.SubDataType>)null, (List<NORMETOAdmin.DataType>)null);

                        LOINC_Code[] loincCodes = LabResult.GetLoincCodes(this.acctid, admin, true, true, out addWrap).ToArray();
                        AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

                        Patient pat2 = getPat(out addWrap);
                        AuditLog_RecordAction.convertAndAdd(addWrap, NORMETOAdmin.DataActionType.View, "Displaying Patient Demographics to MedLinePlus search window", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                        // The interface language comes from an ini value cast to the language
                        // enum. markEducation and saveEduResource are passed as callbacks, and the
                        // window opens modally.
                        var infoWindow = new searchWindow(snoCodes, Icd10, getStrFromLionc(loincCodes), snomedProbs,
                            (MedLinePlus.language)normeto.libs.IniSettings.GetIniValue<int>(normeto.libs.IniSettings.Settings.MedLineIVlanguage, null, null),
                            markEducation, "Save Documents", null, ar.ToArray(),
                            com.getMedRecProcedures(admin, fields, billing).Select(a => a.code.Code).ToArray(), saveEduResource
                            );

                        infoWindow.setPatient(pat2.patient_sex, getPatLanguage(), pat2.birthday);

                        infoWindow.ShowDialog();
                    }
                    else if (result.Equals("Family History"))
                    {
                        showFamilyHistory();
                    }
                    else if (result.Equals("VMax"))//Create VMAX Xml
                    {
                        // The first entry of the field list names the action element holding the
                        // output folder. An empty folder ends the command with a message.
                        string path = CNIcomponent.getStrFromXML(action, MedComp.VMaxFields[0]);
                        if (String.IsNullOrEmpty(path))
                        {
                            MessageBox.Show(this, "The folder location is empty.  No File Created");
                            return;
                        }
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                        sb.AppendLine("<VMaxMessage msg=\"Launch\" version=\"1.0\">");
                        // The timestamp uses a 12-hour clock and also appears in the file name,
                        // VMaxLaunch_<acctid>_<timestamp>.xml.
                        string it = DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss");
                        sb.AppendLine("  <CreateTime>" + it + "</CreateTime>");
                        sb.AppendLine("  <PatientID>" + acctid + "</PatientID>");
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient first and last name to VMax file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);
                        sb.AppendLine("  <PatientLastName>" + pat.patient_last_name + "</PatientLastName>");
                        sb.AppendLine("  <PatientFirstName>" + pat.patient_first_name + "</PatientFirstName>");
                        sb.AppendLine("  <PD>");
                        // Each value is read from the field whose id is stored under the named
                        // action element. In every pair the Left value is written first but comes
                        // from the higher index: entry 2 is left and 1 is right, entry 5 is left
                        // and 4 is right, and so on.
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[2]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[1]))), "Right"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[3]))), "Total"));
                        sb.AppendLine("  </PD>");
                        sb.AppendLine("  <LensR>");
                        sb.AppendLine("    <Sphere>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[5]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[4]))), "Right"));
                        sb.AppendLine("    </Sphere>");
                        sb.AppendLine("    <Cylinder>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[7]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[6]))), "Right"));
                        sb.AppendLine("    </Cylinder>");
                        sb.AppendLine("    <Axis>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[9]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[8]))), "Right"));
                        sb.AppendLine("    </Axis>");
                        sb.AppendLine("  </LensR>");
                        sb.AppendLine("  <LensRAdd>");
                        sb.AppendLine("    <Sphere>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[11]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[10]))), "Right"));
                        sb.AppendLine("    </Sphere>");
                        sb.AppendLine("  </LensRAdd>");
                        sb.AppendLine("  <AutoR>");
                        sb.AppendLine("    <Sphere>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[13]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[12]))), "Right"));
                        sb.AppendLine("    </Sphere>");
                        sb.AppendLine("    <Cylinder>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[15]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[14]))), "Right"));
                        sb.AppendLine("    </Cylinder>");
                        sb.AppendLine("    <Axis>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[17]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[16]))), "Right"));
                        sb.AppendLine("    </Axis>");
                        sb.AppendLine("  </AutoR>");
                        sb.AppendLine("  <MR>");
                        sb.AppendLine("    <Sphere>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[19]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[18]))), "Right"));
                        sb.AppendLine("    </Sphere>");
                        sb.AppendLine("    <Cylinder>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[21]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[20]))), "Right"));
                        sb.AppendLine("    </Cylinder>");
                        sb.AppendLine("    <Axis>");
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[23]))), "Left"));
                        sb.AppendLine(setXMLFlags((getFieldVal(CNIcomponent.getIntFromXML(action, MedComp.VMaxFields[22]))), "Right"));
                        sb.AppendLine("    </Axis>");
                        sb.AppendLine("  </MR>");
                        sb.AppendLine("</VMaxMessage>");
                        System.IO.File.WriteAllText(path + "\\" + "VMaxLaunch_" + acctid + "_" + it + ".xml", sb.ToString());
                    }
                    else if (result.Equals("Reset RSlip"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        // The stored routing slip is deleted if one exists, and the
                        // already_added_to_rslip markers are cleared along with it.
                        Rslip rs = admin.getRslip(this.acctid, out addWrapPat);
                        if (rs != null)
                            admin.deleteRslip(rs);

                        already_added_to_rslip_bill = "";
                        already_added_to_rslip_diag = "";
                        already_added_to_rslip_rfp = false;//RFP
                        already_added_to_rslip_notes = "";
                    }
                    else if (result.Equals("Tasks"))
                        btnQKTask_Click(null, null);
                    else if (result.Equals("Create Task"))
                    {
                        string accountId = CNIcomponent.getStrFromXML(action, "a");
                        btnQKTask_Click(accountId, null);
                    }
                    else if (result.Equals("Clear Custom Grid"))
                    {
                        // Here action is the grid's field id as a plain number, which also made it
                        // the resolved fid. A non-numeric action, an unknown field, a field not on
                        // a page, or a control that is not a GridField leaves everything
                        // unchanged.
                        int cgFid = 0;
                        if (Int32.TryParse(action, out cgFid))
                        {
                            Field cgField = getField(this.fields, cgFid);
                            if (cgField == null)
                                return;
                            if (cgField.default_page == -1)
                                return;
                            normeto.libs.GridField gf = null;

                            Control c = findControl(cgFid, cgField.default_page);
                            if (c != null)
                            {
                                if (c is normeto.libs.GridField)
                                {
                                    gf = (normeto.libs.GridField)c;
                                    gf.Clear();
                                }
                            }
                        }
                    }
                    else if (result.Equals("Import Dicom"))
                    {
                        // Without a configured folder, the user picks one DICOM file and its
                        // folder is saved to the ini for later runs. recPage_DicomImport then
                        // lists that folder; if the dialog was cancelled, loc is still empty when
                        // passed on.
                        string loc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Dicom_Picture_Directory, null, null);
                        if (String.IsNullOrEmpty(loc))
                        {
                            OpenFileDialog sfd = new OpenFileDialog();
                            sfd.Filter = "Dicom (*.dcm)|*.dcm";
                            sfd.FilterIndex = 1;
                            sfd.Title = "Initializing... Select a Dicom File to Import";

                            if (DialogResult.OK.Equals(sfd.ShowDialog()))
                            {
                                if (string.IsNullOrEmpty(sfd.FileName))
                                    return;
                                loc = System.IO.Directory.GetParent(sfd.FileName).FullName;

                                normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.Dicom_Picture_Directory, loc, null, null);
                            }
                        }

                        new recPage_DicomImport(admin, loc, acctid); //Initialize shows all the dicoms in the file, and User chooses.
                    }
                    else if (result.Equals("Import Zeiss FORUM Files"))
                    {
                        // The configured export folder must be set, and the files are read from
                        // its EMR_STORAGE subfolder.
                        string forumDir = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.forumExportDir, null, null);
                        if (String.IsNullOrEmpty(forumDir))
                        {
                            MessageBox.Show("The Zeiss FORUM EMR path has not been set for this machine (AdminPage->Integrations).", "Warning");
                            return;
                        }

                        //Folder set in integrations ini setting ends with "EMR_STORAGE"
                        string forumPath = Path.Combine(forumDir, "EMR_STORAGE");

                        new recPage_DicomImport(admin, forumPath, acctid, recPage_DicomImport.Mode.ZeissFORUM); //Initialize shows all the dicoms in the file, and User chooses.
                    }
                    else if (result.Equals("VisiOffice"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient p = getPat(out addWrapPat);
                        normeto.libs.VisiOffice.sendToVisiOffice(p);
                    }
                    else if (result.Equals("Copy Grid to Clipboard"))
                    {
                        string command = null;
                        StringBuilder sb = new StringBuilder();
                        DataObject dataObject = new DataObject();
                        // Elements f0, f1, f2 and so on each describe one grid: a is its field id,
                        // b whether all data is copied, and c a field id string. The loop stops at
                        // the first missing element, and all grids copy into the same DataObject.
                        // An unknown or unplaced grid field ends the whole command.
                        for (int i = 0; !string.IsNullOrEmpty((command = normeto.libs.CNIcomponent.getStrFromXML(action, "f" + i))); i++)
                        {
                            int gridFid = normeto.libs.CNIcomponent.getIntFromXML(command, "a");
                            bool allData = normeto.libs.CNIcomponent.getBoolFromXML(command, "b");
                            string copyFid = normeto.libs.CNIcomponent.getStrFromXML(command, "c");

                            Field fie = getField(fields, gridFid);
                            if (fie == null)
                                return;
                            if (fie.default_page == -1)
                                return;
                            normeto.libs.GridField gf = null;

                            Control c = findControl(gridFid, fie.default_page);
                            if (c != null)
                            {
                                if (c is normeto.libs.GridField)
                                {
                                    gf = (normeto.libs.GridField)c;
                                    gf.copyToClipBoard(allData, copyFid, dataObject);
                                }
                            }
                        }
                    }
                    else if (result.Equals("Load Optos"))
                    {
                        bool debug = false;
                        // The executable must be one of the two listed names and is remembered
                        // under the optoExec key by getIniFileExec. Null means none was chosen.
                        string fileLoc = getIniFileExec("optoExec", null, new string[] { "capture.exe", "scheduler.exe" }, "Initializing... Select a Optos Executable File", ref debug);

                        if (fileLoc == null) return;

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to Optos command line utility", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                        // Output goes to the DICOM picture folder from the ini, or to the
                        // compressed folder under rootDir.
                        string saveLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Dicom_Picture_Directory, null, null);
                        if (String.IsNullOrEmpty(saveLoc))
                            saveLoc = NORMETOAdmin.rootDir + "\\compressed";

                        // The argument packs account id, last, first and middle names, sex, birth
                        // date as yyyyMMdd and doctor into one caret-separated quoted value.
                        // Quotes are stripped from the names so they cannot end the quoted value
                        // early, and a blank sex becomes 'O'.
                        string comm = "-sp \"" + pat.getAcctid() + "^" + (pat.patient_last_name ?? "").Replace("\"", "") + "^" + (pat.patient_first_name ?? "").Replace("\"", "") + "^" + (pat.patient_middle_name ?? "").Replace("\"", "") + "^" + (pat.patient_sex == ' ' ? 'O' : pat.patient_sex) + "^" + (pat.birthday.HasValue ? pat.birthday.Value.ToString("yyyyMMdd") : "") + "^" + getDoctor() + "\" -spath \"" + saveLoc + "\"";

                        if (debug)
                            MessageBox.Show("Running: " + fileLoc + " " + comm);

                        // The full command line is also placed on the clipboard.
                        Clipboard.SetData(DataFormats.Text, fileLoc + " " + comm);
                        NORMETOAdmin.runThread(fileLoc, comm);


                        // A watcher on the output folder, excluding subfolders, calls
                        // watchDicomFile_Changed whenever a file there is written.
                        watchForDicom = new FileSystemWatcher(saveLoc);
                        watchForDicom.IncludeSubdirectories = false;
                        watchForDicom.NotifyFilter = NotifyFilters.LastWrite;
                        watchForDicom.Changed += watchDicomFile_Changed;
                        watchForDicom.EnableRaisingEvents = true;
                    }
                    else if (result.Equals("Load Optos (Review)"))
                    {
                        bool debug = false;
                        string fileLoc = getIniFileExec("optoExecRev", null, "review.exe", "Initializing... Select a Optos Review.exe File", ref debug);

                        if (fileLoc == null) return;

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient's RALNEDOR internal acctid to Optos (review) command line utility", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                        // The review program gets only the account id.
                        string comm = "-sp " + pat.acctid;

                        if (debug)
                            MessageBox.Show("Running: " + fileLoc + " " + comm);

                        Clipboard.SetData(DataFormats.Text, fileLoc + " " + comm);
                        NORMETOAdmin.runThread(fileLoc, comm);
                    }
                    else if (result.Equals("Load Optos (Web Name)"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        //No exporting, this is just to generate a URL

                        string urlName = CNIcomponent.getStrFromXML(action, "a");
                        // Name parts are joined with carets, and the birth date is added as
                        // yyyyMMdd only when it is known.
                        Process.Start("http://" + urlName + "/directlink.aspx?pn=" + pat.patient_last_name + "^" + pat.patient_first_name + "^" + pat.patient_middle_name + (pat.birthday != null ? "&dob=" + pat.birthday.Value.ToString("yyyyMMdd") : ""));
                    }
                    else if (result.Equals("Load Optos (Web ID)"))
                    {
                        string urlName = CNIcomponent.getStrFromXML(action, "a");
                        // Opens the link by account id instead of by name.
                        Process.Start("http://" + urlName + "/directlink.aspx?pid=" + acctid);
                    }
                    else if (result.Equals("Login Cool Doctor") || result.Equals("Login EyeCareLive") || result.Equals("EyeCareLive - Login"))
                    {
                        // All three command names open the same browser login for the current
                        // employee's account.
                        CoolDoc cd = admin.getCoolDoc(admin.getCurrentEmpid());
                        CoolDoc.loadBrowser(cd);
                    }
                    else if (result.Equals("Send Patient EyeCareLive") || result.Equals("EyeCareLive - Send Patient"))
                    {
                        CoolDoc cd = admin.getCoolDoc(admin.getCurrentEmpid());
                        // An employee without an account gets a message, and nothing is sent. The
                        // success message appears only when sendPatient reports success.
                        if (cd == null)
                        {
                            normeto.opti.utilities.CustomMessageBox.ShowBox("This Employee does not have a valid login to EyeCareLive", "Please add EyeCareLive Login info to this employee");
                            return;
                        }

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        if (CoolDoc.sendPatient(cd, pat.patient_first_name, pat.patient_last_name, pat.getEmailAddress(), pat.birthday, pat.patient_sex, pat.patient_address1, pat.patient_city, pat.patient_state, pat.patient_zip, "US", pat.getPhoneNum()))
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Patient Sent", "Patient sent to EyeCareLive");
                    }
                    else if (result.Equals("EyeCareLive - Get PDF"))
                    {
                        CoolDoc cd = admin.getCoolDoc(admin.getCurrentEmpid());
                        if (cd == null)
                        {
                            normeto.opti.utilities.CustomMessageBox.ShowBox("This Employee does not have a valid login to EyeCareLive", "Please add EyeCareLive Login info to this employee");
                            return;
                        }

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        // A missing email shows a message but does not stop the branch; the
                        // appointments window opens either way.
                        if (string.IsNullOrEmpty(pat.getEmailAddress()))
                        {
                            normeto.opti.utilities.CustomMessageBox.ShowBox("This Employee does not have a valid Email Address", "Please add an email to the the Patient's Profile to access EyeCareLive.");
                        }

                        new displayAppts(cd, pat.getEmailAddress(), loadSaveFile, pat.patient_first_name, pat.patient_last_name, pat.birthday, pat.patient_sex, pat.getAddress1Line(), pat.patient_city, pat.patient_state, pat.patient_zip, "US", pat.getPhoneNum());

                    }
                    else if (result.Equals("Create Diag"))
                    {
                        // Opens the diagnosis editor with createDiagCode as the callback for the
                        // new code.
                        new adminPage_diag_pu(admin, null, createDiagCode);
                    }
                    else if (result.Equals("Convert ICD10"))
                    {
                        // Shows a menu with one entry per diagnosis code on the record, at the
                        // top-left corner of medButton. Each entry's submenu lists its ICD-10
                        // conversions, tagged with the DiagCode for switchDiag, or "None". An
                        // empty code list shows nothing.
                        List<DiagCode> diag = getDiagCodes();
                        if (diag != null && diag.Count > 0)
                        {
                            ContextMenu c = new ContextMenu();
                            for (int i = 0; i < diag.Count; i++)
                            {
                                MenuItem m = new MenuItem(diag[i].code);
                                DiagCode[] d = admin.convertDiagCode10(diag[i]);
                                if (d.Length == 0)
                                    m.MenuItems.Add("None");
                                else
                                {
                                    for (int y = 0; y < d.Length; y++)
                                    {
                                        MenuItem t = new MenuItem(d[y].code + " : " + d[y].diag, switchDiag);
                                        t.Tag = d[y];
                                        m.MenuItems.Add(t);
                                    }
                                }
                                c.MenuItems.Add(m);
                            }
                            c.Show(medButton, new Point(0, 0));
                        }
                    }
                    else if (result.Equals("Add Order"))
                    {
                        // An order needs a doctor on the chart. It starts as a basic
                        // radiology/imaging order for this patient and doctor.
                        Employee emp = getEmp();
                        if (emp == null)
                        {
                            MessageBox.Show("You must assign a doctor to this chart before creating an order");
                            return;
                        }

                        BasicOrder b = BasicOrder.createBasic();
                        b.Type = "Radiology/Imaging";
                        b.Item = new BasicOrderRadOrder();

                        Form f = new Form();
                        f.Text = "Create Order Window";
                        f.Icon = this.ParentForm.Icon;
                        f.StartPosition = FormStartPosition.CenterParent;
                        f.AutoSize = true;
                        Callaren.OrdersWindow ow = new Callaren.OrdersWindow(new orderWrapper(b, acctid, getEmp()));
                        f.Controls.Add(ow);
                        // The window first sizes itself to the orders control, then keeps that
                        // size as its minimum and turns AutoSize off. The user can then enlarge it
                        // but not shrink it below its content.
                        f.MinimumSize = f.Size;
                        ow.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                        f.AutoSize = false;

                        f.ShowDialog();
                    }
                    else if (result.Equals("Oculus"))
                    {
                        bool debug = false;
                        // go.exe is found through getIniFileExec under oculusExec. The debug flag
                        // it returns turns on a message showing where the file is saved.
                        string fileLoc = getIniFileExec("oculusExec", null, "go.exe", "Initializing... Select a Oculus go.exe File", ref debug);

                        if (fileLoc == null) return;

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);

                        // A birth date is required because the file written below includes it.
                        if (!pat.birthday.HasValue)
                        {
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Birthday is missing", "Birthday is a required field");
                            return;
                        }

                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to Oculus file", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                        // DEFAULT.PAT, written beside the executable, holds one value per line:
                        // last name, first name, birth date as dd.MM.yyyy, account id, and the
                        // number in element a of action.
                        StringBuilder sb = new StringBuilder();
                        sb.Append(pat.patient_last_name).AppendLine();
                        sb.Append(pat.patient_first_name).AppendLine();
                        sb.Append(pat.birthday.Value.ToString("dd.MM.yyyy")).AppendLine();
                        sb.Append(pat.acctid).AppendLine();
                        sb.Append(normeto.libs.CNIcomponent.getIntFromXML(action, "a")).AppendLine();


                        FileInfo p = new FileInfo(fileLoc);
                        string fileSave = p.DirectoryName + "/DEFAULT.PAT";
                        if (debug)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("File Save Location", "File saved = " + fileSave);

                        System.IO.File.WriteAllText(fileSave, sb.ToString());

                        Process.Start(fileLoc);
                    }
                    else if (result.Equals("Eye Photo Systems"))
                    {
                        // Without a configured import folder, the user picks one, starting from a
                        // default share, and the choice is saved to the ini.
                        string fileLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.nextGenImport, null, null);

                        //Setup Date Folder Load
                        if (string.IsNullOrEmpty(fileLoc))
                        {
                            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                            folderBrowserDialog1.Description = "Eye Photo Systems Import Folder";
                            folderBrowserDialog1.SelectedPath = @"\\epsserver\EPSData\epsimport";
                            folderBrowserDialog1.ShowNewFolderButton = true;

                            if (folderBrowserDialog1.ShowDialog().Equals(DialogResult.OK))
                            {
                                fileLoc = folderBrowserDialog1.SelectedPath;
                                normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.nextGenImport, fileLoc, null, null);
                            }
                        }

                        if (fileLoc == null) return;

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to Eye Photo Systems web request", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                        // One header line and one data row. Commas in names become spaces so they
                        // cannot split the CSV columns. A missing birthday is written as
                        // 1900-01-01, sex is lower-cased, and scheduled is 1.
                        StringBuilder content = new StringBuilder();
                        content.Append("patientid,firstname,lastname,dob,gender,scheduled").AppendLine();
                        content.Append(pat.acctid).Append(',').
                            Append(pat.patient_first_name.Replace(',', ' ')).Append(',').
                            Append(pat.patient_last_name.Replace(',', ' ')).Append(',').
                            Append((pat.birthday.HasValue ? pat.birthday.Value.ToString("yyyy-MM-dd") : "1900-01-01")).Append(',').
                            Append(pat.patient_sex.ToString().ToLower()).Append(
                            ",1").AppendLine(); //<== Set Scheduled to 1

                        // The file is named after the account id, so a later run for the same
                        // patient overwrites it.
                        System.IO.File.WriteAllText(fileLoc + "\\epsimport_" + pat.acctid + ".csv", content.ToString());

                    }
                    else if (result.Equals("Eye Photo Systems - Web"))
                    {
                        bool debug = false;
                        // The POST address comes from the ini or, on first use, from a prompt with
                        // a default. debug becomes true in that first run, so the response is
                        // shown.
                        string fileLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.nextGenWeb, null, null);

                        //Setup Date Folder Load
                        if (string.IsNullOrEmpty(fileLoc))
                        {
                            admin_pu sd = admin_pu.find_admin_pu(this.admin, "URL for Eye Photo Systems POST command", "", false, null, false, true, "http://epsserver/emr-add-patient.php");

                            if (sd.DialogResult == DialogResult.OK)
                            {
                                fileLoc = sd.textBox1.Text;
                                normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.nextGenWeb, fileLoc, null, null);

                                debug = true;
                            }
                        }


                        if (fileLoc == null) return;

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying Patient Demographics to make Eye Photo Systems web request", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);


                        // The first array holds the form field names and the second the matching
                        // values, and getPostDataIn2Arrays encodes them together.
                        string[][] myPostData = new string[][] {
                            new string[]{ "patientid", "firstname", "lastname", "dob", "gender", "scheduled" },
                            new string[]{ pat.acctid.ToString(), 
                                          pat.patient_first_name, 
                                          pat.patient_last_name,
                                          (pat.birthday.HasValue ? pat.birthday.Value.ToString("yyyy-MM-dd") : "1900-01-01"),
                                          pat.patient_sex.ToString().ToLower(),
                                          "1"}
                        };

                        string encoded = Utilities.getPostDataIn2Arrays(myPostData);
                        string result2 = Utilities.getWebPageData(fileLoc, encoded);
                        // The response is shown when debug is set, and otherwise only when it
                        // contains "error".
                        if (!debug && (result2 != null && result2.Contains("error")))
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Sent to Web Service", "Response: " + result2);
                        else if (debug)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Sent to Web Service", "Response: " + result2);
                    }
                    //EPS-Load
                    else if (result.Equals("Eye Photo Systems - Web Load"))
                    {
                        bool debug = false;
                        // The camera name comes from the ini, but whenever action is non-empty it
                        // is replaced by element a of action.
                        string fileLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.nextGenWebLoad, null, null);
                        string camera = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.nextGenCamera, null, null);
                        string camField = normeto.libs.CNIcomponent.getStrFromXML(action, "a");
                        if (!string.IsNullOrEmpty(action)) camera = camField;

                        //Setup Date Folder Load
                        if (string.IsNullOrEmpty(fileLoc))
                        {
                            // On first use both the address and the camera name are prompted for.
                            // The camera answer is stored only if no camera name is known by then.
                            admin_pu sd = admin_pu.find_admin_pu(this.admin, "URL for Eye Photo Systems POST command", "", false, null, false, true, "http://epsserver/emr-examine-patient.php");

                            if (sd.DialogResult == DialogResult.OK)
                            {
                                fileLoc = sd.textBox1.Text;
                                normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.nextGenWebLoad, fileLoc, null, null);

                                debug = true;
                            }

                            sd = admin_pu.find_admin_pu(this.admin, "Computer Name of Camera for Eye Photo Systems POST command", "", false, null, false, true, Environment.MachineName);

                            if (sd.DialogResult == DialogResult.OK && string.IsNullOrEmpty(camera))
                            {
                                camera = sd.textBox1.Text;
                                normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.nextGenCamera, camera, null, null);
                            }

                        }


                        if (fileLoc == null) return;

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);

                        string[][] myPostData = new string[][] {
                            new string[]{ "patientid", "camera" },
                            new string[]{ pat.acctid.ToString(), camera}
                        };

                        string encoded = Utilities.getPostDataIn2Arrays(myPostData);
                        string result2 = Utilities.getWebPageData(fileLoc, encoded);
                        if (!debug && (result2 != null && result2.Contains("error")))
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Sent to Web Service", "Response: " + result2);
                        else if (debug)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Sent to Web Service", "Response: " + result2);
                    }
                    else if (result.Equals("Find Billing"))
                    {
                        // Each billing item chosen in the search is fed back through the command
                        // runner as FBill / STV, so it fills the next blank billing field. The
                        // search window is closed whether or not OK was chosen.
                        Callaren.routing_slip_search r = new Callaren.routing_slip_search(billing);
                        if (r.ShowDialog().Equals(DialogResult.OK))
                            for (int x = 0; x < r.selections.Count; x++)
                            {
                                Billing b = getBill(r.selections[x]);
                                if (b != null)
                                {
                                    string[] i = new String[] { "FBill", "STV", b.billid };
                                    runButtonCommands(i, 0, null);
                                }
                            }

                        r.Close();

                    }
                    else if (result.Equals("Add Billing"))
                    {
                        Callaren.BillingAdd.show(billAdd_target);
                    }
                    else if (result.Equals("Import Billing from last"))
                    {
                        // Copies the billing grid from the most recent earlier record into this
                        // one. It needs an edit date, earlier records, and a billing grid field
                        // whose control is a BillingGridControl.
                        if (editDate == null || !editDate.HasValue)//Malformed
                            return;

                        if (!NORMETOArray.NotNullOrEmpty<MedComp>(comps)) return;

                        FieldWrapper fieldWrap = null;
                        if (!MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.billCode, null, null, null, true, null, out fieldWrap))
                            return;

                        if (fieldWrap == null) return;
                        if (fieldWrap.field == null || fieldWrap.ctrl == null) return;
                        if (!(fieldWrap.ctrl is BillingGridControl)) return; //Is It Still Valid

                        BillingGridControl bill = (BillingGridControl)fieldWrap.ctrl;

                        // cdtTemp keeps editDate's time while comptemp is set to midnight, so a
                        // record from the same day counts as earlier whenever editDate has a time
                        // after midnight.
                        DateTime cdtTemp = new DateTime(editDate.Value.Year, editDate.Value.Month, editDate.Value.Day, editDate.Value.Hour, editDate.Value.Minute, editDate.Value.Second);

                        //Determine the first date prior to this date
                        MedComp medComp = null;
                        // Among records dated before the edit date, the one with the latest day is
                        // kept; on equal days the first one found in comps wins.
                        for (int i = 0; i < comps.Length; i++)
                        {
                            MedComp comp = comps[i];
                            if (!comp.startDateTime.HasValue)
                                continue;

                            DateTime comptemp = new DateTime(comp.startDateTime.Value.Year, comp.startDateTime.Value.Month, comp.startDateTime.Value.Day);
                            if (comptemp >= cdtTemp)
                                continue;

                            if (medComp != null)
                            {
                                DateTime medComptemp = new DateTime(medComp.startDateTime.Value.Year, medComp.startDateTime.Value.Month, medComp.startDateTime.Value.Day);
                                if (comptemp > medComptemp)
                                    medComp = comp;
                            }
                            else
                                medComp = comp;
                        }

                        if (medComp == null)
                            return;

                        if (string.IsNullOrEmpty(medComp.xml))
                            return;


                        //THen Get It
                        List<BillingWrapper> bw = null;
                        // The billing rows are read from the chosen record's XML. An empty XML or
                        // a failed read ends the command.
                        if (!BillingGridField.getBillWrapList(fieldWrap, medComp.xml, out bw))
                            return;
                        // When audit logging is on, the copy is recorded as an insert against the
                        // source record before the rows are added.
                        if (AuditLog_Status.auditLogIsEnabled())
                        {
                            AuditLog_RecordAction ral = new AuditLog_RecordAction(medComp.acctid, null, false, null, medComp.startDateTime, "mcs", 0, null, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert);
                            ral.description = "Copying last MedComp's Billing Grid to currently viewed MedComp";
                            AuditLog_RecordAction.add(ral);
                        }
                        bill.addBillWrapList(bw);
                        // fieldTextChanged is raised on the grid so the added rows register as a
                        // change to the record.
                        fieldTextChanged(bill.BillGF, new EventArgs());

                    }
                    else if (result.Equals("Diag DropDown"))
                    {
                        // Element a is the search text and b picks the target diagnosis list. Up
                        // to 100 matches are listed. For b other than 1, the menu Tag holds b
                        // minus 1, so 3 gives 2; for b equal to 1 the Tag stays unset.
                        string text = normeto.libs.CNIcomponent.getStrFromXML(action, "a");
                        int whichCD = normeto.libs.CNIcomponent.getIntFromXML(action, "b");
                        // extract dropdown values from predefined search
                        DiagCode[] DropdownVals = admin.getDiagCodesSearchText(text, NORMETOAdmin.diagsearchtype.both);

                        // create and populate menu
                        ContextMenuStrip cMenu = new ContextMenuStrip();
                        for (int i = 0; i < DropdownVals.Length && i < 100 /* limit of 100 = arbitrary */; i++)
                        {
                            cMenu.Items.Add(DropdownVals[i].code + " : " + DropdownVals[i].diag);
                        }
                        cMenu.ItemClicked += new ToolStripItemClickedEventHandler(cm_ItemClicked);

                        // add a tag for the target CD, if it's not CD list
                        if (whichCD != 1)
                            cMenu.Tag = (whichCD - 1);
                        cMenu.Show(medButton, new Point(0, 0));
                    }
                    else if (result.Equals("Export CSV"))
                    {
                        // Element a lists field ids separated by commas, with empty entries
                        // dropped, and an entry that is not a number becomes 0. The values form
                        // one row, written to the file named in element b. The last argument to
                        // printToFile is true only when such a file name is given.
                        string fidstr = normeto.libs.CNIcomponent.getStrFromXML(action, "a");

                        List<int> fids = new List<int>();
                        string[] fidSplits = fidstr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < fidSplits.Length; i++)
                        {
                            int fidI = 0;
                            int.TryParse(fidSplits[i].Trim(), out fidI);
                            fids.Add(fidI);
                        }

                        string fileLoc = normeto.libs.CNIcomponent.getStrFromXML(action, "b");

                        string[] data = new string[fids.Count];
                        for (int i = 0; i < fids.Count; i++)
                        {
                            data[i] = getFieldVal(fids[i]);
                        }
                        Utilities.printToFile(null, new string[][] { data }, fileLoc, !string.IsNullOrEmpty(fileLoc));
                    }
                    else if (result.Equals("Import Patient Photo"))
                    {
                        // Element a names the picture field that receives the patient photo, and 0
                        // ends the command.
                        int i = normeto.libs.CNIcomponent.getIntFromXML(action, "a");
                        if (i == 0) return;

                        List<AuditLog_RecordAction.AddWrapper> addListCus = null;

                        AuditLog_RecordAction.convertAndAdd(addListCus, NORMETOAdmin.DataActionType.Insert, "Copying Patient Photo", (List<NORMETOAdmin.SubDataType>)null);
                        AuditLog_RecordAction.convertAndAdd(addListCus, NORMETOAdmin.DataActionType.View, "Viewing Patient Photo", (List<NORMETOAdmin.SubDataType>)null);

                        Image im = admin.getPatPhoto(this.acctid, out addListCus);
                        setImageFid(im, i);
                    }
                    else if (result.Equals("Send to DigiVersal"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        AuditLog_RecordAction.convertAndAdd(addWrapPat, NORMETOAdmin.DataActionType.Insert, "Copying patient name to DigiVersal command", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None }, null);

                        string fileLoc = normeto.libs.CNIcomponent.getStrFromXML(action, "a");

                        // The argument line is the account id, "last, first" in quotes with inner
                        // quotes removed, the birth date as yyyyMMdd (19000101 when unknown), and
                        // the sex.
                        string commands = acctid + " \"" + (pat.patient_last_name ?? "").Replace("\"", "") + ", " + (pat.patient_first_name ?? "").Replace("\"", "") + "\" " + ((pat.birthday.HasValue ? pat.birthday.Value.ToString("yyyyMMdd") : "19000101") + " " + pat.patient_sex);

                        Logger.Write("Send to Digiversal " + fileLoc + " " + commands);
                        Process.Start(fileLoc, commands);
                    }
                    else if (result.Equals("Code Safe"))
                    {
                        //One Button
                        if (useCodeSafe)
                            cspanel.PopUpSearch();
                    }
                    else if (result.Equals("Optovue") || result.Equals("EyeSuite"))//Optovue
                    {
                        // The executable path is in element a. The working directory is switched
                        // to its folder while the program starts, then set back to rootDir. The
                        // second command name builds a different argument list, with its own
                        // default birth date and a female/male word.
                        string fileLoc = normeto.libs.CNIcomponent.getStrFromXML(action, "a");
                        Directory.SetCurrentDirectory(new System.IO.FileInfo(fileLoc).Directory.FullName);
                        string commands = createArgsWithQuotes(new string[] { acctid.ToString(), pat.patient_last_name, pat.patient_first_name, pat.patient_middle_name, pat.patient_sex.ToString(), !pat.birthday.HasValue ? "01/01/1900" : NORMETOAdmin.displayDate(pat.birthday), "", NORMETOAdmin.displayDate(getMedRecDate()), "1" }, "n/a");
                        if (result.Equals("EyeSuite"))
                            commands = createArgsWithQuotes(new string[] { "-f", acctid.ToString(), pat.patient_last_name, pat.patient_first_name, !pat.birthday.HasValue ? "01/01/1977" : NORMETOAdmin.displayDate(pat.birthday), (pat.patient_sex == 'F' ? "female" : "male"), "PERIMETRY_STATIC" }, "n/a");

                        Process.Start(fileLoc, commands);
                        Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
                    }
                    else if (result.Equals("View Notes"))
                    {
                        new Callaren.viewComments(admin, acctid).Show();
                    }
                    else if (result.Equals("Send To Noah"))
                    {
                        // A debug ini flag turns on step messages. The patient is sent as a
                        // serialized file in the in folder, named after the account id. Gender is
                        // 1 for M, 2 for F, and left unset otherwise.
                        bool debug = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Debug_Noah, null, null);
                        if (debug)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Debug Noah", "Sending to Noah");
                        AudioPatient spat = new AudioPatient();

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);
                        spat.Address1 = pat.patient_address1;
                        spat.BackEndSystemPatientId = "RALNEDOR" + pat.getAcctid();
                        if (pat.birthday.HasValue)
                            spat.BirthDate = pat.birthday.Value.ToString("yyyy-MM-dd");
                        spat.City = pat.patient_city;
                        spat.FirstName = pat.patient_first_name;
                        if (pat.patient_sex == 'M')
                            spat.Gender = "1";
                        else if (pat.patient_sex == 'F')
                            spat.Gender = "2";
                        spat.LastName = pat.patient_last_name;
                        spat.Zip = pat.patient_zip;

                        // The exchange folder is read once and kept in its field for later calls.
                        // An empty ini value falls back to a local default folder.
                        if (noahDir == null)
                        {
                            noahDir = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Noah_Directory, null, null);
                            if (string.IsNullOrEmpty(noahDir))
                                noahDir = "C:/RALNEDORListener";
                        }

                        try
                        {
                            if (debug)
                                normeto.opti.utilities.CustomMessageBox.ShowBox("Debug Noah", "Mapping Drive " + Path.GetDirectoryName(noahDir));
                            // The parent folder is connected as a mapped drive first. A failure
                            // only shows a message, and the write is still attempted.
                            Utilities.connectMappedDrive(Path.GetDirectoryName(noahDir));
                        }
                        catch (Exception er) { MessageBox.Show("Error with mapped drive " + noahDir.Substring(0, 2) + " " + er.Message); }
                        System.IO.File.WriteAllText(noahDir + "/in/" + pat.acctid + ".spat", Utilities.Serialize(spat));

                        if (debug)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Debug Noah", "Writing File " + noahDir + "/in/" + pat.acctid + ".spat");
                    }
                    else if (result.Equals("Import Noah"))
                    {
                        bool debug = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.Debug_Noah, null, null);
                        if (debug)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Debug Noah", "Importing From NOAH");

                        if (noahDir == null)
                        {
                            noahDir = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Noah_Directory, null, null);
                            if (string.IsNullOrEmpty(noahDir))
                                noahDir = "C:/RALNEDORListener";
                        }

                        try
                        {
                            if (debug)
                                normeto.opti.utilities.CustomMessageBox.ShowBox("Debug Noah", "Mapping Drive " + Path.GetDirectoryName(noahDir));
                            Utilities.connectMappedDrive(Path.GetDirectoryName(noahDir));
                        }
                        catch (Exception ert) { MessageBox.Show("Error with mapped drive " + noahDir.Substring(0, 2) + " " + ert.Message); }

                        string fileLoc = noahDir + "/out/" + pat.acctid + ".gpat";
                        if (debug)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Debug Noah", "Writing File " + noahDir + "/in/" + pat.acctid + ".gpat");

                        // Any earlier result file for this patient is deleted, so the watcher
                        // below reacts to a freshly written one.
                        if (System.IO.File.Exists(fileLoc))
                            System.IO.File.Delete(fileLoc);

                        // The earlier watcher stops raising events before being replaced. The new
                        // one watches just this patient's result file in the out folder for
                        // writes.
                        if (noahImportFile != null)
                            noahImportFile.EnableRaisingEvents = false;

                        noahImportFile = new FileSystemWatcher(noahDir + "/out/", pat.acctid + ".gpat");
                        noahImportFile.IncludeSubdirectories = false;
                        noahImportFile.NotifyFilter = NotifyFilters.LastWrite;
                        noahImportFile.Changed += noahImportFile_Changed;
                        noahImportFile.EnableRaisingEvents = true;
                        noahImportFile.InternalBufferSize = 16384;

                        try
                        {
                            if (debug)
                                normeto.opti.utilities.CustomMessageBox.ShowBox("Debug Noah", "Mapping Drive " + Path.GetDirectoryName(noahDir));
                            Utilities.connectMappedDrive(Path.GetDirectoryName(noahDir));
                        }
                        catch (Exception ert) { MessageBox.Show("Error with mapped drive " + noahDir.Substring(0, 2) + " " + ert.Message); }

                        if (debug)
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Debug Noah", "Waiting for File " + noahDir + "/out/" + pat.acctid + ".gpat");



                        // The field list from element a and a zero counter are stored for the code
                        // that handles the result.
                        noahFids = normeto.libs.CNIcomponent.getStrFromXML(action, "a");
                        noahcount = 0;

                        //Write the exam date
                        System.IO.File.WriteAllText(noahDir + "/in/" + pat.acctid + ".gpat", getMedRecDate().GetValueOrDefault(DateTime.Today).ToString("yyyy-MM-dd"));

                        // The exam date, or today when the record has none, has just been written
                        // to the in folder as the request. Any earlier timer is disposed. For a
                        // folder not on drive C, a one-shot timer calls noahTimerCheck after two
                        // seconds, and its zero period means it fires once.
                        if (this.noahTimer != null)
                            noahTimer.Dispose();

                        if (!noahDir.StartsWith("C:"))
                            noahTimer = new System.Threading.Timer(e => noahTimerCheck(), null, TimeSpan.FromSeconds(2), TimeSpan.Zero);
                    }
                    else if (result.Equals("EyeCarrot"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);

                        normeto.opti.eyecarrot.Patient p = new normeto.opti.eyecarrot.Patient();
                        // A missing birthday becomes DateTime's default and is formatted like any
                        // other date, with the full month name. Sex is 1 for M, 2 for F and 0
                        // otherwise.
                        p.dob = pat.birthday.GetValueOrDefault().ToString("dd-MMMM-yyyy");
                        p.email = pat.getEmailAddress();
                        p.first = pat.patient_first_name;
                        p.last = pat.patient_last_name;
                        p.sex = pat.patient_sex == 'M' ? 1 : (pat.patient_sex == 'F' ? 2 : 0);
                        p.visible = true;

                        displayEyeCarrot dec = new displayEyeCarrot(admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.eyecarrot, admin.getCurrentEmpid()), p);
                    }

                    else if (result.Equals("Import ESSILOR"))
                    {
                        // An open window from an earlier import is closed first, so one import
                        // window exists at a time.
                        if (rl != null && !rl.IsDisposed)
                            rl.Close();

                        rl = new recPage_lux(action, returnLux);
                    }
                    else if (result.Equals("Show Insurance Details"))
                    {
                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        AuditLog_RecordAction.AddWrapper addWrapIns = null;

                        // The insurance window opens with this page as its owner.
                        Callaren.insInfo i = new Callaren.insInfo(admin, acctid, getPat(out addWrapPat), getPatIns(out addWrapIns));
                        i.Show(this);
                    }
                    else if (result.Equals("Topcon Harmony"))
                    {
                        // The base address and user key come from the ini. Their defaults are the
                        // built-in address and "emp" plus the current employee id.
                        string fileLoc = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.Harmony_URL, null, null);
                        if (string.IsNullOrEmpty(fileLoc))
                            fileLoc = "https://harmony.topcon.app/CCRR0000/#/web-link/encrypted/";

                        string userKey = normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.topconharmonykey, null, null);
                        if (string.IsNullOrEmpty(userKey))
                            userKey = "emp" + admin.getCurrentEmpid();

                        AuditLog_RecordAction.AddWrapper addWrapPat = null;
                        Patient pat = getPat(out addWrapPat);

                        // The query holds the user key, a millisecond counter (Ticks / 10000
                        // counts milliseconds since year 1), the patient's names, the birth date
                        // as yyyy-MM-dd when known, and a UTC timestamp. The whole query is
                        // encrypted with Encrypt and appended to the base address before it is
                        // opened.
                        fileLoc += Encrypt("lt=1&u=" + userKey + "&n=" + (DateTime.Now.Ticks / 10000).ToString()
                            + "&ln=" + pat.patient_last_name + "&fn=" + pat.patient_first_name + (pat.birthday == null ? "" : "&dob=" + pat.birthday.Value.ToString("yyyy-MM-dd")) + "&timestamp=" + DateTime.UtcNow.ToString("yyyyMMddhhmmss"), "ENCRYPTION_KEY_PLACEHOLDER");

                        Process.Start(fileLoc);
                    }
                    else if (result.Equals("Remove Diagnosis"))
                        removeDiagCode(normeto.libs.CNIcomponent.getStrFromXML(action, "a"));
                    else if (result.Equals("Remove Billing"))
                    {
                        // Element a of action names the code to remove; the Remove Diagnosis
                        // command above reads its code the same way.
                        removeBillCode(normeto.libs.CNIcomponent.getStrFromXML(action, "a"));
                    }
                    else if (result.Equals("Import MagicMirror") || result.Equals("Import SmartMirror"))
                    {
                        // A store id in the StoreID element is required. The session window
                        // receives action and its load callback.
                        string STORE_ID = normeto.libs.CNIcomponent.getStrFromXML(action, "StoreID");

                        if (string.IsNullOrEmpty(STORE_ID))
                            normeto.opti.utilities.CustomMessageBox.ShowBox("No Store ID found", "Unable to find Store ID");
                        else
                        {
                            new normeto.opti.opticvideo.frmGetSession(STORE_ID, loadMagicMirrorData, action);
                        }
                    }
                }
            }
            catch (Exception ed)
            {
                // Any exception from any branch lands here and is logged. Changes made before the
                // failure, such as fields already set or files already written, are not undone.
                Logger.WriteError(ed);
            }
        }
        #endregion
    }
}
