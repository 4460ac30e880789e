/*
 * Event handlers for a record-page form cover several areas. They open the allergy editor from a
 * list, copy values forward into empty fields with F8, and preview and apply font and color edits.
 * They match typed billing and diagnosis text against cached code lists, switch between the
 * editing tab set (tabControl1, while onTop is true) and the history tab set (tabControl2), start
 * a new record, and open related dialogs. The handlers share form state: loading and
 * Utilities.recPage_edit_mode suppress work during setup, changing_bill guards re-entry while
 * billing is written back, and the billing array is loaded once and then reused. currentDiagList
 * and currentBillList hold the codes seen at the last leave so that a change can reset
 * ignorePqrsPrompts. Wherever a checkbox, picker or combo is set in code, its change handler is
 * detached first and reattached afterwards, so the programmatic value does not run that handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;
using System.Linq;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
    /// <summary>
    /// Reads the Tag of the first selected item as the current allergy. A double-click with no
    /// selection makes the index throw, which is caught, so the dialog is opened with a null
    /// allergy instead.
    /// </summary>
    private void allergyLV_DoubleClick(Object sender, EventArgs e)
    {
    normeto.libs.NORMETOListView allergyLV = (normeto.libs.NORMETOListView)sender;
    ListView.SelectedListViewItemCollection allergies =
    allergyLV.SelectedItems;
    Object currentAllergy = null;
    try
    {
    if (allergies[0].Tag is drugallergyWrapper)
    currentAllergy = (drugallergyWrapper)allergies[0].Tag;
    else if (allergies[0].Tag is DrugAllergy)
    currentAllergy = (DrugAllergy)allergies[0].Tag;
    }
    catch (ArgumentOutOfRangeException) { } // THIS IS THROWN WHEN USER DBLCLICKS ON BLANK PART OF LISTVIEW
    new Callaren.repPage_AllergyAdd(admin, acctid, updateDrugAllergy,
                    (drugallergyWrapper)currentAllergy).Show();
    allergies.Clear(); // "un-selects", just like fieldMouseDown, but that doesn't run when listview item is DblClick
    return;
    }
        /// <summary>
        /// Runs the F8 copy-forward on the editing tab set, and only while onTop is true. With a
        /// focused field it starts at that field's TabIndex; without one it starts at the first
        /// text box on the selected tab with index 0. It then walks every sibling in the same
        /// container whose TabIndex is at least that index. For example, a focus at TabIndex 12
        /// touches controls 12 and up but none below. Any exception is logged and shown as a prompt
        /// to select a field.
        /// </summary>
        private void allF8_Click(Object sender, System.EventArgs e)
        {
            try
            {

                if (onTop)
                {

                    Control currentF8 = NORMETOTextBox.current_focus;
                    int index = -1;

                    // With no focused field, index 0 makes the later TabIndex filter accept every
                    // control in the container.
                    if (currentF8 == null || currentF8.Parent == null)
                    {
                        // Without a focused field, start from the first text box on the selected tab.
                        for (int i = 0; i < tabControl1.SelectedTab.Controls.Count; i++)
                        {
                            if (tabControl1.SelectedTab.Controls[i] is NORMETOTextBox)
                            {
                                currentF8 = (NORMETOTextBox)tabControl1.SelectedTab.Controls[i];
                                break;
                            }
                        }
                        index = 0;
                    }
                    else
                    {
                        index = currentF8.TabIndex;
                    }
                    if (currentF8 != null && currentF8.Parent != null)
                    {

                        //Copy forward text within the ListView.
                        string prev_field_data_enter = field_data_enter;
                        // field_data_enter is blanked for the whole copy and restored at the end,
                        // so the value it held before F8 survives the loop.
                        field_data_enter = "";
                        for (int i = 0; i < currentF8.Parent.Controls.Count; i++)
                        {
                            var control = currentF8.Parent.Controls[i];
                            // Controls before the starting field in tab order are left untouched.
                            if (control.TabIndex >= index)
                            {
                                if (control is NORMETOListTextBox F8box)
                                {

                                    // Only empty list text boxes are filled; text already present
                                    // is never replaced.
                                    if (F8box.Text.Equals(""))
                                    {
                                        NORMETOListTextBox.f8click(F8box);
                                        fieldLinkData(F8box, null);
                                    }
                                }
                                else if (control is NumericUpDown)
                                {
                                    NumericUpDown special = (NumericUpDown)control;
                                    if (special.Tag != null)
                                    {
                                        MedCompControlHelp help =
                                                (MedCompControlHelp)special.Tag;
                                        // A MedCompControlHelp tag supplies the F8 value. Numbers
                                        // the user has already edited keep their value, but
                                        // fieldLinkData runs for every tagged spinner either way.
                                        if (help.f8val != null && !help.edited)
                                            special.Text = help.f8val.ToString();
                                        fieldLinkData(special, null);
                                    }

                                }
                            }

                        }
                        field_data_enter = prev_field_data_enter;
                        return;
                    }
                }

            }
            catch (Exception exc)
            {
                // Any failure, including a missing selected tab, lands here and shows the "select
                // a field" message.
                Logger.WriteError(exc);
                MessageBox.Show("Please select a field prior to pressing the F8 key.",
                        "No Field Selected");
            }

        }

    /// <summary>
    /// The button's Popup flat style means the option is on and Standard means off. Each click
    /// flips the style, then rebuilds the preview font.
    /// </summary>
    private void alphaBold_Click(Object sender, EventArgs e)
    {
    if (sender is Button)
    {
    Button btn = (Button)sender;
    if (FlatStyle.Standard.Equals(btn.FlatStyle))
    btn.FlatStyle = FlatStyle.Popup;
    else
    btn.FlatStyle = FlatStyle.Standard;
    }
    alphaSize_ValueChanged(null, null);
    }
        private void alphaColor_BackColorChanged(Object sender, EventArgs e)
        {
            exampleColor.ForeColor = alphaColor.BackColor;
        }
    /// <summary>
    /// Builds the preview font from the toggles. Bold and italic are OR-ed into Regular, so both
    /// buttons in Popup give Bold|Italic. The family comes from fontFamily.Text, and the decimal
    /// size is converted to a float. button16_Click repeats the same style logic for the fields it
    /// changes.
    /// </summary>
    private void alphaSize_ValueChanged(Object sender, EventArgs e)
    {
    FontStyle style = FontStyle.Regular;
    if (alphaBold.FlatStyle.Equals(FlatStyle.Popup))
    style |= FontStyle.Bold;

    if (alphaItalic.FlatStyle.Equals(FlatStyle.Popup))
    style |= FontStyle.Italic;

    exampleColor.Font =
    new Font(fontFamily.Text, Decimal.ToSingle(alphaSize.Value), style);
    }

    /// <summary>
    /// Flips the menu check, stores the inverse of the new check state in the ini setting, and
    /// starts the timer when the check ends up on or stops it when off.
    /// </summary>
    private void autoSaveEveryMin(Object sender, EventArgs e)
    {
    if (menuItem28 != null)
    {
    menuItem28.Checked = !menuItem28.Checked;
    IniSettings.SetIniValue(IniSettings.Settings.AutoSaveEveryMinToggle, !menuItem28.Checked, null, null, true);
    if (everyMin != null)
    {
    if (!menuItem28.Checked)
    everyMin.Stop();
    else
    everyMin.Start();
    }
    }
    }
        private void backColor_BackColorChanged(Object sender, EventArgs e)
        {
            exampleColor.BackColor = backColor.BackColor;
        }
        /// <summary>
        /// Text-change handler for billing fields. It does nothing while loading or in edit mode,
        /// or while changing_bill is set. setBilling and setBillingFromList run with that flag on,
        /// so any change event they raise returns here at once. The field number is the control
        /// name after its first three characters, so a name like "abc27" gives field 27.
        /// </summary>
        private void bill_changed(object sender, EventArgs e)
        {
            if (Utilities.recPage_edit_mode || loading)
                return;
            if (!changing_bill)
            {
                NORMETOTextBox thisControl = (NORMETOTextBox)sender;
                int selectedTab = tabControl1.SelectedIndex;
                names[selectedTab].save = true;
                int fieldnumber = int.Parse(thisControl.Name.Substring(3));
                Field field = getField(fields, fieldnumber);
                string text = thisControl.Text;
                int linkNum = field.link;

                // The billing array is filled once. Read-only pages take it from uiSettings when
                // it is still empty. Writable pages, or read-only pages with a nonzero
                // readOnlyNum, load it from admin when it is null. Later calls reuse it.
                if (readOnly && uiSettings != null                      //If ReadOnly and uiSettings.billList is available ...
                    && (!billing.NotNullOrEmpty())                //... and the billing collection isn't initialized yet ...
                )
                    billing = uiSettings.billCodeList.ToArray();     // ... then take the bills from the settings
                else if ((!readOnly || (readOnly && readOnlyNum != 0)) && billing == null)
                    billing = admin.getBills(false);

                // Whitespace-only text clears the billing linked to this field.
                if (string.IsNullOrEmpty(text.Trim())) //If empty bill text ...
                {
                    changing_bill = true;

                    setBilling(null, linkNum);

                    changing_bill = false;
                }
                else
                {
                    // A '|' in the text means several codes. Each piece loses only its leading
                    // spaces, so "1100| 1200" gives "1100" and "1200". Every bill that matches any
                    // piece is collected. link_row picks the compared column: 0 billid, 1 procid
                    // (non-empty only), 2 description.
                    string[] text_split = text.Split('|');
                    List<Billing> billList = new List<Billing>();
                    //several bill codes separated by '|'
                    if (text_split.Length > 1)
                    {
                        for (int bCodes = 0; bCodes < text_split.Length; bCodes++)
                        {
                            string billCode = text_split[bCodes];
                            billCode = billCode.TrimStart(' ');

                            for (int i = 0; i < billing.Length; i++)
                            {
                                if ((((field.link_row == 0) &&
                                        billing[i].billid.Equals(billCode)) ||     //Link by Billing.BillID (i.e. "1100")
                                      ((field.link_row == 1) &&
                                        (billing[i].procid.Equals(billCode)) &&      //or
                                        (!billCode.Equals(""))) ||                    //or 
                                      ((field.link_row == 2) &&
                                        billing[i].description.Equals(billCode))))   //or by billing.Description (i.e. "EXAM NEW PATIENT"
                                {
                                    billList.Add(billing[i]);      //Add the desired billing codes to a billList
                                }
                            }
                        }

                        // When nothing matches, the existing billing is left as it was rather than
                        // cleared.
                        if (billList.Count > 0)
                        {
                            changing_bill = true;

                            setBillingFromList(billList, linkNum);

                            changing_bill = false;
                        }
                    }
                    //a single bill code or text
                    else
                    {
                        // With a single code only the first matching bill is applied; if none
                        // matches, nothing changes.
                        for (int i = 0; i < billing.Length; i++)
                        {
                            if ((((field.link_row == 0) &&
                                  billing[i].billid.Equals(text)) ||     //Link by Billing.BillID (i.e. "1100")
                                  ((field.link_row == 1) &&
                                  (billing[i].procid.Equals(text)) &&      //or
                                  (!text.Equals(""))) ||                    //or 
                                  ((field.link_row == 2) &&
                                  billing[i].description.Equals(text))))   //or by billing.Description (i.e. "EXAM NEW PATIENT"
                            {
                                changing_bill = true;
                                setBilling(billing[i], linkNum);
                                changing_bill = false;
                                break;
                            }
                        }
                    }
                }
                // Runs for every non-guarded change, whether or not a bill matched.
                fieldTextChanged(thisControl, null);
            }
        }
        /// <summary>
        /// Leave handler for diagnosis fields. Unless loading, it compares the saved list with the
        /// current codes. When DiagCode.ContainsOtherDiagCode returns true it clears
        /// ignorePqrsPrompts, and it then saves the current codes. A null sender only refreshes
        /// this list.
        /// </summary>
        private void diag_leave(object sender, EventArgs e)
        {
            if (this.Disposing || this.IsDisposed)
                return;

            if (!this.loading)
            {
                var previousCodes = this.getDiagCodes();
                if (DiagCode.ContainsOtherDiagCode(this.currentDiagList.ToArray(), previousCodes.ToArray()))
                    this.ignorePqrsPrompts = false;
                this.currentDiagList = previousCodes;
            }

            if (sender == null)
                return;

            var normetoBox = (NORMETOTextBox)sender;
            var txt = normetoBox.Text;

            // Names shorter than four characters have no digits after the three-character prefix,
            // so parsing would fail.
            if (string.IsNullOrEmpty(txt) || normetoBox.Name.Length < 4)
                return;

            var fieldnumber = int.Parse(normetoBox.Name.Substring(3));
            var field = getField(fields, fieldnumber);
            DiagCode foundCode = null;
            int linkNum = field.link;


            // Looks the text up in dc by code (link_row 0) or by diag (link_row 1). The first hit
            // is checked, and it is also passed to the code-safe handler when useCodeSafe is on.
            for (int i = 0; i < dc.Length; i++)
            {
                if ((field.link_row == 0
                    && dc[i].code.Equals(txt)) ||
                    (field.link_row == 1
                    && dc[i].diag.Equals(txt)))
                {
                    foundCode = dc[i];
                    checkDiag(new DiagCode[] { dc[i] });
                    break;
                }
            }

            if (foundCode != null && useCodeSafe)
            {
                this.clinicalD_TextChanged(foundCode, e, null);
            }
        }
        private void bill_leave(Object sender, System.EventArgs e = null)
        {
            // Recursion guard
            if (this.Disposing)
                return;

            // A cleared field does not raise bill_changed, so the removed bill is dropped here.
            if (sender is TextBox)
            {
                var text = ((TextBox)sender).Text;
                // currentBillText holds the field's previous text; only a change to an empty field
                // removes that old bill here.
                if (currentBillText != null && !text.Equals(currentBillText))
                {
                    if (text.Equals(""))
                    {
                        removeRslipBill(currentBillText);
                    }
                }
            }


            // Same prompt-reset bookkeeping as diag_leave, applied to bill codes.
            if (!this.loading)
            {
                var previousCodes = this.getBillCodes();
                if (Billing.ContainsOtherBillCode(this.currentBillList.ToArray(), previousCodes.ToArray()))
                    this.ignorePqrsPrompts = false;
                this.currentBillList = previousCodes;
            }

            var normetoBox = (NORMETOTextBox)sender;
            int idx = this.tabControl1.SelectedIndex;

            int fieldnumber = int.Parse(normetoBox.Name.Substring(3));
            Field field = getField(fields, fieldnumber);
            List<Billing> billing = new List<Billing>();
            if (!string.IsNullOrEmpty(normetoBox.Text))
            {
                string txt = normetoBox.Text;
                string[] bill_codes = txt.Split('|');
                // Matching is only attempted for link_row 1 or 2, so a link_row 0 field always
                // passes an empty list to checkBill.
                if ((field.link_row >= 1) && (field.link_row <= 2))
                {
                    if (readOnly && uiSettings != null
                    && (!this.billing.NotNullOrEmpty()))                //... and the billing collection isn't initialized yet ...
                        this.billing = this.uiSettings.billCodeList.ToArray();         // ... then take the bills from the settings
                    else if ((!readOnly || (readOnly && readOnlyNum != 0))    //If RW ...
                    && this.billing == null)
                        this.billing = this.admin.getBills(false);

                    // The loop stops at the first bill that matches any '|' piece, so at most one
                    // bill is collected here. Unlike bill_changed, the pieces are not trimmed.
                    for (int i = 0; i < this.billing.Length; i++)
                    {
                        bool billMatch = false;

                        if (bill_codes.Length > 1) // Multiple Bill Codes ...
                        {
                            foreach (string bill_code in bill_codes)
                            {
                                billMatch = bill_leave2(this.billing[i], field.link_row, bill_code);
                                if (billMatch)
                                {
                                    break;
                                }
                            }
                        }
                        else
                            billMatch = bill_leave2(this.billing[i], field.link_row, txt);

                        if (billMatch)
                        {
                            billing.Add(this.billing[i]);
                            break;
                        }
                    }
                }
            }

            // Runs even when nothing matched, receiving an empty array.
            checkBill(billing.ToArray());
            if (normetoBox != null)
            {
                // Collects the active clinical decisions that have at least one Billing_Code
                // criterion. If there are any, they go to clinicalD_TextChanged; otherwise, with
                // useCodeSafe on, the first matched bill (or the text box when none matched) is
                // sent instead.
                List<ClinicalDecision> cdAlerts = new List<ClinicalDecision>();
                if (cds.NotNullOrEmpty())
                {
                    foreach (ClinicalDecision cliDec in cds)
                    {
                        if (!cliDec.active)
                            continue;

                        Criteria[] ceqs = cliDec.getCriteria();
                        foreach (Criteria ceq in ceqs)
                        {
                            if (ceq != null && ceq.type == Criteria.alertCriteria.Billing_Code)
                            {
                                cdAlerts.Add(cliDec);
                                break;
                            }
                        }
                    }
                }
                if (cdAlerts.Count() > 0)
                    clinicalD_TextChanged(normetoBox, null, cdAlerts);
                else if (useCodeSafe)
                {
                    clinicalD_TextChanged(billing.Count > 0 ? (object)billing[0] : (object)normetoBox,
                                           e,
                                                  null);
                }
            }

            }

            /// <summary>
            /// Exact-match test of one bill against one code, using the column chosen by
            /// field_linkRow. A null bill, empty text, an empty target column or a row outside 0..2
            /// gives false. During disposal it returns true, which makes the caller stop its loop
            /// at once.
            /// </summary>
            private bool bill_leave2(Billing bill, int field_linkRow, string text)
        {
            if (this.Disposing)
                return true;

            if (bill != null
                && !string.IsNullOrEmpty(text)
                && field_linkRow >= 0 && field_linkRow <= 2)
            {
                if (field_linkRow == 0 && !string.IsNullOrEmpty(bill.billid))
                {
                    if (text.Equals(bill.billid))
                    {
                        return true;
                    }
                }
                else if (field_linkRow == 1 && !string.IsNullOrEmpty(bill.procid))
                {
                    if (text.Equals(bill.procid))
                    {
                        return true;
                    }
                }
                else if (field_linkRow == 2 && !string.IsNullOrEmpty(bill.description))
                {
                    if (text.Equals(bill.description))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Switches from the editing tabs to the history tabs when onTop is true. It records the
        /// current doctor, brings tabControl2 forward, shows the addendum button, locks the
        /// provider and fills the start date. It restores the stored doctor, completion flag and
        /// end date (o* fields) with their handlers detached, then disables those controls.
        /// </summary>
        private void bottom_click(Object sender, EventArgs e)
        {
            if(onTop)
            {
                empid = getDoctorID();

                btnCreateMedRec.SendToBack();
                listView2.Visible = false;
                onTop = false;

                tabControl1.Refresh();
                tabControl1.SendToBack();
                tabControl2.BringToFront();

                btnAddAddendum.Visible = true;
                btnAddAddendum.BringToFront();

                providerCmbBx.Enabled = false;

                //start date field
                mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(getOldMedRecDate(), "MM/dd/yyyy h:mm tt");
                //goto editing
                mrCmbBx.Focus();

                setDoctor(oempid);

                if (!getComp().hideMedRecComplete)
                {
                    mcsCompleteCB.CheckedChanged -= mcsCompleteCB_CheckedChanged;
                    mcsCompleteCB.Checked = ocomplete;
                    colorCompleteCB();
                    mcsCompleteCB.CheckedChanged += mcsCompleteCB_CheckedChanged;
                    mcsCompleteCB.Enabled = false;
                }
                mrEndDateTimeCB.Enabled = false;
                mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
                mrEndDateTimeCB.Checked = oEndDateTime != null;
                mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;
                mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
                // The end date shows the stored value when there is one, otherwise editDate on
                // writable pages; failing both, the picker keeps its current value.
                if (oEndDateTime != null)
                    mrEndDateTimePicker.Value = (DateTime)oEndDateTime;
                else if (!readOnly && editDate != null)
                    mrEndDateTimePicker.Value = (DateTime)editDate;
                mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;
                mrEndDateTimePicker.Enabled = false;

                if (cspanel != null)
                    cspanel.BringToFront();
            }

            // When called as a TabControl event, it releases handles of the controls on the tab
            // just left, but only when the selection really changed; -1 (no selection) is skipped.
            if (sender is System.Windows.Forms.TabControl) {
                System.Windows.Forms.TabControl tb = (System.Windows.Forms.TabControl)sender;
                if (tb.SelectedIndex >= 0) {
                        if (tb.SelectedIndex != oPrevTabIndex) {
                        destroyHandlesToControlsFromPrevTab(oPrevTabIndex, tb);
                    }
                    oPrevTabIndex = tb.SelectedIndex;
                }
            }
        }

    /// <summary>
    /// Context-menu action for opening a page from a past record. It suspends layout and hides both
    /// tab sets during the switch. The record date comes from the menu item's MedRecDataPointer
    /// tag, and the page index is the position of the owning menu in contM. If no contM entry owns
    /// the menu, it returns.
    /// </summary>
    private void bottomCM(Object sender, EventArgs e)
    {
    try
    {
    SuspendLayout();
    tabControl2.SuspendLayout();
    NewAppointment_Click(null, null);
    tabControl1.Visible = false;
    tabControl2.Visible = false;
    DateTime? item = null;
    if (sender is MenuItem && ((MenuItem)sender).Tag != null &&
    ((MenuItem)sender).Tag is MedRecDataPointer)
    {
    MedRecDataPointer mdp = (MedRecDataPointer)((MenuItem)sender).Tag;
    item = mdp.dateTime;
    }
    ContextMenu cm = ((MenuItem)sender).GetContextMenu();
    int copyThisPage = -1;
    for (int i = 0; i < contM.Length; i++)
    {
    if (contM[i].Equals(cm))
    {
    copyThisPage = i;
    break;
    }
    }

    if (copyThisPage == -1)
    {
    return;
    }
    // The selection handler is detached while the date is selected, then called once explicitly,
    // so it runs exactly one time.
    mrCmbBx.SelectedIndexChanged -= med_rec_date_SelectedIndexChanged;
    setoldMedRecDate(item);
    mrCmbBx.SelectedIndexChanged += med_rec_date_SelectedIndexChanged;
    med_rec_date_SelectedIndexChanged(null, null);

    // History tab captions may carry a trailing '*', which is stripped before comparing, so
    // "Exam*" matches a page named "Exam".
    for (int i = 0; i < tabControl2.TabCount; i++)
    {
    string tabName = tabControl2.TabPages[i].Text;
    if (tabName.EndsWith("*"))
    {
    tabName = tabName.Substring(0, tabName.Length - 1);
    }
    if (copyThisPage < names.Length &&
    string.Equals(names[copyThisPage].sc_name, tabName))
    {
    tabControl2.SelectedIndex = i;
    break;
    }
    }
    }
    catch (Exception ex)
    {
    Logger.WriteError(ex);
    }

    ResumeLayout();
    tabControl2.ResumeLayout();
    tabControl2.Visible = true;
    tabControl1.Visible = true;
    }
    /// <summary>
    /// Selects the first combo item whose MedRecDataPointer date equals dt exactly. A null dt or no
    /// match leaves the selection unchanged.
    /// </summary>
    private void setoldMedRecDate(DateTime? dt) {
        if (!dt.HasValue) return;
        for (int i = 0; i < mrCmbBx.Items.Count; i++){
            if (mrCmbBx.Items[i] is MedRecDataPointer) {
                MedRecDataPointer cBoxApt = (MedRecDataPointer)mrCmbBx.Items[i];
                if (cBoxApt.dateTime.HasValue && cBoxApt.dateTime.Value.Equals(dt.Value)) {
                    mrCmbBx.SelectedIndex = i;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Opens the button's own context menu at the button's top-left corner.
    /// </summary>
    private void bottomCM_click(Object sender, EventArgs e)
    {
    ((Button)sender).ContextMenu.Show((Button)sender, new Point(0, 0));
    }
    private void btnAllergyHist_Click(Object sender, EventArgs e)
    {
    new Callaren.repPage_AllergyHist(admin, acctid).Show();
    }

    /// <summary>
    /// Asks for a new name for the selected tab, showing the current one; updateCLname receives the
    /// answer.
    /// </summary>
    private void btnClRename_Click(Object sender, EventArgs e)
    {
    String orig = tcCL.SelectedTab.Text;
    admin_pu.find_admin_pu(admin, "Change Rx Name",
    "Please enter a name to replace \"" + orig + "\":",
    false, updateCLname, false);
    }
    /// <summary>
    /// Starts a new record on the editing tabs. Completion is unchecked, and its box is enabled
    /// only on writable pages. The end date is unchecked and disabled.
    /// </summary>
    private void btnCreateMedRec_Click(object sender, EventArgs e)
    {
    if (!getComp().hideMedRecComplete)
    {
    mcsCompleteCB.Enabled = (!readOnly);
    mcsCompleteCB.CheckedChanged -= mcsCompleteCB_CheckedChanged;
    complete = mcsCompleteCB.Checked = false;
    colorCompleteCB();
    mcsCompleteCB.CheckedChanged += mcsCompleteCB_CheckedChanged;
    }

    mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
    mrEndDateTimePicker.Enabled = mrEndDateTimeCB.Checked = false;
    mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;
    mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
    // On writable pages the end time defaults to editDate plus 15 minutes, so 9:00 gives 9:15.
    // Without editDate, endDateTime is cleared. A read-only page with editDate keeps the existing
    // value.
    if (!readOnly && editDate != null)
        mrEndDateTimePicker.Value = (endDateTime = ((DateTime)editDate).AddMinutes(15)).Value;
    else if (editDate == null)
        endDateTime = null;
    mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;

    //initial collection
    if (!readOnly)
    {
    initialMcFiColl = new MedComp_FieldInfo_Collection();
    mcFiColl = new MedComp_FieldInfo_Collection();
    }
    else
    {
    initialMcFiColl = null;
    mcFiColl = null;
    }

    ignorePqrsPrompts = false;
    disabled = false;
    NORMETOAdmin.set_enableAll(tabControl1, true);
    btnCreateMedRec.Visible = false;
    enableFields();
    // A nonzero company default is applied as the procedure.
    if (company.defaultRFP != 0)
        setProcedure(company.defaultRFP);
    }

    /// <summary>
    /// Returns the first checked option in this fixed order. When none is checked it falls back to
    /// OGP, the same result as useOGP.
    /// </summary>
    private CLProduct.ProductType getCatalogType()
    {
    if (useWIS.Checked)
    return CLProduct.ProductType.WIS;
    else if (useOGP.Checked)
    return CLProduct.ProductType.OGP;
    else if (useDiv.Checked)
    return CLProduct.ProductType.DIV;
    else if (useEdr.Checked)
    return CLProduct.ProductType.ODG;
    else if (useCLX.Checked)
    return CLProduct.ProductType.CLX;
    else if (useABBConcise.Checked)
    return CLProduct.ProductType.ABB;
    else return CLProduct.ProductType.OGP;
    }
   
       /// <summary>
       /// Among the group's text boxes it keeps the ones at the smallest Left offset, then orders
       /// them so pcntCtrl is the upper one. When the lower box is empty and the upper has text,
       /// the search is limited to OD; otherwise BOTH is used. The active tab's slice of editCLxml
       /// is passed along.
       /// </summary>
       private void btnSearchInven_Click(System.Object sender, System.EventArgs e)
{
    CLProduct.ProductType catType = getCatalogType();
    searchEventArgs.eyeType edit_Rt = searchEventArgs.eyeType.BOTH;
    Control pcntCtrl = gbCLrx.Controls[0];
    Control rtCtrl = gbCLrx.Controls[0];
    for (int i = 1; i < gbCLrx.Controls.Count; i++)
    {
        if (gbCLrx.Controls[i].Left < pcntCtrl.Left && gbCLrx.Controls[i] is TextBox) pcntCtrl = gbCLrx.Controls[i];
            if (gbCLrx.Controls[i].Left == pcntCtrl.Left && gbCLrx.Controls[i] is TextBox) rtCtrl = gbCLrx.Controls[i];
    }
    if (pcntCtrl.Top > rtCtrl.Top)
    {
       Control tempControl = pcntCtrl;
       pcntCtrl = rtCtrl;
       rtCtrl = tempControl;
    }
    if (String.IsNullOrEmpty(rtCtrl.Text) && !String.IsNullOrEmpty(pcntCtrl.Text)) edit_Rt = searchEventArgs.eyeType.OD;
    new Callaren.searchCL(admin, fillContact, CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab),
                                    catType, edit_Rt, searchEventArgs.mode.ADVANCED, previousfoundCL); 
    return;
} 

    private void btnSpRename_Click(Object sender, EventArgs e)
    {
    String orig = tcSP.SelectedTab.Text;
    admin_pu.find_admin_pu(admin, "Change Rx Name",
    "Please enter a name to replace \"" + orig + "\":",
    false, updateSPname, false);
    }

    /// <summary>
    /// Moving focus first lets the edited field's Leave handler run before the autosave. The
    /// employee is read from field "u" of the patient XML.
    /// </summary>
    private void btnSummary_Click(object sender, EventArgs e)
    {
    this.providerCmbBx.Focus();
        saveAuto(null, null);

        AuditLog_RecordAction.AddWrapper wrapper = null;
        Patient pat = getPat(out wrapper);

        Callaren.EHRForm.show(acctid, NORMETOAdmin.Admin.getEmployee(CNIcomponent.getIntFromXML(((NORMETOObject)pat).xml, "u")),
            Callaren.EHRForm.DisplayType.MedRec, updateDrugAllergy, updateDrugList, runClinicalDecisionImportLab, findPatEH, this.setElectronicTransfer);
    }

    private void clinicalNotesMi_Click(object sender, EventArgs e)
    {
        Callaren.recPage_clinicalNotes.show(this.acctid);
    }
   
    private void ordersAndResultsMI_Click(object sender, EventArgs e)
    {
        Callaren.OrderResultGroupForm.show(new Callaren.OrderResultGroupForm.Settings(acctid));
    }

    private void setElectronicTransfer(object sender, EventArgs e)
    {
        setFieldVal(-46, "1"); 
        setFieldVal(-128, "1");
        setFieldVal(-65, "1");
    }
    /// <summary>
    /// The sender is expected to be the callback itself; any other sender is ignored.
    /// </summary>
    private void findPatEH(object sender, EventArgs e)
    {
        if (sender is EventHandler)
        {
            Callaren.findPat.getPat((EventHandler)sender, true);
        }

    }

    private void button1_Click(object sender, EventArgs e)
    {
    MedComp.EqualPressed(0, 10, 10, gbSPrx, "sp");
    }

    #region report

    
    /// <summary>
    /// The sender may be an XML string carrying text ("a") and a flag ("b") that requests 2 extra
    /// new lines. The letter receives the current record at position 0 and the saved records
    /// shifted up by one. On the history view, the index points at the saved record whose start
    /// time matches, so a match at comps[1] gives 2. Otherwise it stays 0, the current record.
    /// </summary>
    private void button10_Click(Object sender, EventArgs e)
    {
    String textadd = null;
    int addNewLine = 0;
    if (sender is String)
    {
    textadd = CNIcomponent.getStrFromXML((String)sender, "a");
    addNewLine = CNIcomponent.getBoolFromXML((String)sender, "b") ? 2 : 0;
    }
    int compLen = comps.Length + 1;
    MedComp[] compsTemp = new MedComp[compLen];
    compsTemp[0] = getMedComp(null, false);
    for (int i = 0; i < comps.Length; i++)
    {
    compsTemp[i + 1] = comps[i];
    }

    int oldMedRecDateIndex = 0;
    if (!onTop)
    {
    if (getOldMedRecDate() != null)
    {
    for (int i = 0; i < comps.Length; i++)
    {
    if (comps[i].startDateTime.Equals(getOldMedRecDate()))
    {
    oldMedRecDateIndex = (i + 1);
    break;
    }
    }
    }
    }
    AuditLog_RecordAction.AddWrapper wrapper = null;
    Patient pat = getPat(out wrapper);
    letterModule2 let = new letterModule2(admin, fields, compsTemp, pat, 0,
    oldMedRecDateIndex, textadd, addNewLine, alAddWrapComps);
    }
    #endregion

    /// <summary>
    /// When the picture form closes, the button colour is refreshed from whether an image exists;
    /// once green, it is not checked again.
    /// </summary>
    private void button11_Click(object sender, EventArgs e)
    {
    recPage_pic pic = new recPage_pic(admin, acctid);
    pic.FormClosed += new FormClosedEventHandler(picForm_FormClosed);
    if (!pic.IsDisposed)
    {
    pic.Show();
    pic.BringToFront();
    }
    }

    private void picForm_FormClosed(Object sender, FormClosedEventArgs e)
    {
    if (button11.BackColor != System.Drawing.Color.ForestGreen)
    {
    if (admin.checkForMedRecImage(acctid))
    button11.BackColor = System.Drawing.Color.ForestGreen;
    else
    button11.BackColor = System.Drawing.Color.Navy;
    CrystalGUI.updateGUIcolors(button1);
    }
    }

    /// <summary>
    /// Addenda are refused for the prescription tab, and nothing happens when the history set has
    /// no tabs.
    /// </summary>
    private void button12_Click(Object sender, EventArgs e)
    {
    if (tabControl2.TabCount != 0)
    if (tabControl2.SelectedTab.Equals(tabPage1))
    MessageBox.Show("To add an addendum to the Prescription tab, go to the Patient's page and click Edit RX", "Cannot Make Addendum to a Prescription from Medical Records");
    else
    new addAddendum(addAddendum);
    }
    /// <summary>
    /// The edit button is shown and hidden together with the addendum button.
    /// </summary>
    private void button12_VisibleChanged(object sender, EventArgs e)
    {
    editBtn.Visible = btnAddAddendum.Visible;
    if (editBtn.Visible)
    editBtn.BringToFront();
    }

    private void button13_Click(Object sender, EventArgs e)
    {
    }

    private void button14_Click(Object sender, EventArgs e)
    {
    allF8_Click(null, null);
    }

    private void button15_Click(Object sender, EventArgs e)
    {
    getPermission(getpermission.editMedRec);
    }

    /// <summary>
    /// Opens the record for editing if it is recent enough. The limit is 365 days for the Optometry
    /// build and the company's days_edit_recs otherwise. The record counts as too old once now
    /// passes midnight of its day plus limit+1 days; with a limit of 30 and a record on day D, that
    /// is after the start of day D+31. A missing date always counts as too old. Only
    /// NORMETOException is caught, and it is just logged.
    /// </summary>
    private void editMedRecDay()
        {
            try
            {
            DateTime? medRecDate = getOldMedRecDate();
            int editAllowedTime = 0;
            if (CrystalGUI.currentVersion == CrystalGUI.Version.Optometry)
                editAllowedTime = 365;
            else
                editAllowedTime = getComp().days_edit_recs;
            bool medRecDateIsTooOld;
            if (medRecDate != null)
            {
                var forDate = (DateTime)medRecDate;
                forDate = forDate.Date;
                medRecDateIsTooOld = DateTime.Compare(forDate.AddDays(editAllowedTime + 1), DateTime.Now) < 0;
            }
            else
            {
                medRecDateIsTooOld = true;
            }
            if (medRecDateIsTooOld)
                normeto.opti.utilities.CustomMessageBox.ShowBox("Too Old to Edit", "Editing is only allowed for up to " + editAllowedTime + " days", true);
            else
            {
                admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PtMr, acctid, 0, medRecDate));
            }
        }
        catch (NORMETOException ex)
        {
            Logger.WriteError(ex);
        }
    }

    /// <summary>
    /// Applies the chosen font, background and text colours to each selected field. A failure on
    /// one field is shown, and the remaining fields are still processed.
    /// </summary>
    private void button16_Click(Object sender, EventArgs e)
    {
    int backcolor = backColor.BackColor.ToArgb();
    if (editRecsSelectedFields != null)
    for (int i = 0; i < editRecsSelectedFields.Count; i++)
    {
    try
    {
    Control newControl = editRecsSelectedFields[i];
    FontStyle style = FontStyle.Regular;
    if (alphaBold.FlatStyle.Equals(FlatStyle.Popup))
    style |= FontStyle.Bold;

    if (alphaItalic.FlatStyle.Equals(FlatStyle.Popup))
    style |= FontStyle.Italic;

    newControl.Font =
    new Font(fontFamily.Text, Decimal.ToSingle(alphaSize.Value), style);

    newControl.BackColor = backColor.BackColor;
    newControl.ForeColor = alphaColor.BackColor;
    FieldPage.setBackColor(newControl, backcolor);
    }
    catch (Exception ex)
    {
    MessageBox.Show(ex.Message);
    }
    }
    }
    /// <summary>
    /// Only a Yes answer resets; No and Cancel do nothing. The tab background returns to the system
    /// Control colour, and each control on the selected tab is reset.
    /// </summary>
    private void resetTab_Click(Object sender, EventArgs e)
    {
    if (DialogResult.Yes.Equals(MessageBox.Show("This will remove all font and color changes on the page. Are you sure?",
    "Remove all font and color changes?", MessageBoxButtons.YesNoCancel)))
    {
    tabBackColor.BackColor =
    Color.FromKnownColor(KnownColor.Control);
    for (int i = 0; i < tabControl1.SelectedTab.Controls.Count; i++)
    {
    resetField(tabControl1.SelectedTab.Controls[i]);
    }
    }
    }

    /// <summary>
    /// Pending prescription edits are saved before the frames page is opened with them.
    /// </summary>
    private void button17_Click(object sender, EventArgs e)
    {
    saveEditSPrx();
    MedComp editcompSP = new MedComp(acctid, getMedRecDate(), getDoctorID(), null);

    new framesPage(admin, acctid, editSPxml, currentSPtab, -1, getDoctorID(), editcompSP, alAddWrapMcrx);
    }

    /// <summary>
    /// Contact lens edits are saved, plus a background save, before the order is printed. The order
    /// uses Utilities.current_acctid rather than this page's acctid.
    /// </summary>
    private void button18_Click(Object sender, EventArgs e)
    {
    saveEditCLRX(false);
    secretSave(false);
    printCLorder orderCL = new printCLorder(admin, Utilities.current_acctid, editCLxml, false, false, currentCLtab, getDoctorID(), getMedRecDate(), alAddWrapMcrx);
    }
    }
}
