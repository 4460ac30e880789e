/*
 * Event handlers and helpers for the medical record page. They swap tab positions in the procedure
 * mappings, and F8 fills default values into empty fields. They preview and apply fonts and colors
 * to selected fields. Text typed in billing and diagnosis fields is matched against code lists
 * that are loaded once and then reused. Other handlers switch between the new-record view (onTop)
 * and the view of an older record, and open related forms. Several steps detach a control's change
 * handler, set the value in code, then reattach it, so the handler does not fire for that change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Insight3
{
    public partial class recPage : Insight3.mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
    {
        /// <summary>
        /// For each field number parsed from xml, finds the list text box named chars + "_" +
        /// number under c and appends "date value" to its old_data history. For example, chars "sp"
        /// and field 5 look for "sp_5". Boxes that are not found are skipped, and a null xml adds
        /// nothing.
        /// </summary>
        void addTextValuesToRXNewPage(Control c, string xml, string date, string chars)
        {
            if (xml == null) return;
            int[] fields = normeto.libs.MedComp.getIntsFromXML(xml);
            for (int i = 0; i < fields.Length; i++)
            {
                normeto.libs.NORMETOListTextBox tb = (normeto.libs.NORMETOListTextBox)normeto.libs.MedComp.findItem(chars + "_" + fields[i], c);
                if (tb != null) tb.old_data.Add(date + " " + normeto.libs.CNIcomponent.getStrFromXML(xml, fields[i].ToString()));
            }
        }


        //--------------------------------------- events ------------------------------------

        
        private void adjustRecForProc(int index, int upOrDown)
        {
            // Only a move of exactly one position up or down is handled; any other step returns
            // with nothing changed.
            if (upOrDown != 1 && upOrDown != -1) return;

            // Swaps two neighbouring tabs in every procedure mapping. Pairs on the moved index go
            // to index + upOrDown, and pairs already there go back to index. With index 3 and
            // upOrDown 1, tab 3 becomes 4 and tab 4 becomes 3. The else-if keeps a pair that was
            // just moved from being swapped back in the same pass.
            List<normeto.libs.RecForProc> recFP = getRecForProcs();
            for (int rp = 0; rp < recFP.Count; rp++)
            {
                normeto.libs.RecForProc recForProc = recFP[rp];
                for (int c = 0; c < recForProc.cats.Length; c++)
                {
                    for (int p = 0; p < recForProc.cats[c].pairs.Length; p++)
                    {
                        if (recForProc.cats[c].pairs[p].tab == index)
                        {
                            // rfp_changed records that at least one pair was renumbered.
                            rfp_changed = true; 
                            recForProc.cats[c].pairs[p].tab = index + upOrDown;
                        }
                        else if (recForProc.cats[c].pairs[p].tab == index+upOrDown)
                        {
                            rfp_changed = true;
                            recForProc.cats[c].pairs[p].tab = index;
                        }
                    }
                }
            }

            // The same swap is applied to the page numbers in pages, so they stay in step with the
            // mapping pairs.
            for (int i = 0; i < pages.Length; i++)
            {
                if (pages[i].page == index)
                {
                    pages[i].page = index + upOrDown;
                }
                else if (pages[i].page == index + upOrDown)
                {
                    pages[i].page = index;
                }
            }
        }

        /// <summary>
        /// Opens the allergy form for the double-clicked row and passes the row's Tag as the
        /// allergy to edit. With no selection, lc[0] throws ArgumentOutOfRangeException, which is
        /// caught, so allergy stays null.
        /// </summary>
        void allergyLV_DoubleClick(object sender, EventArgs e)
        {
            normeto.opti.NORMETOListView clv = (normeto.opti.NORMETOListView)sender;
            ListView.SelectedListViewItemCollection lc = clv.SelectedItems;
            object allergy = null;
            try
            {
                if (lc[0].Tag is normeto.libs.drugallergyWrapper) allergy = (normeto.libs.drugallergyWrapper)lc[0].Tag;
                else if (lc[0].Tag is normeto.libs.DrugAllergy) allergy = (normeto.libs.DrugAllergy)lc[0].Tag;

            }
            catch (ArgumentOutOfRangeException)
            {
            }
            // updateDrugAllergy is handed to the form as the callback for the resulting allergy
            // update.
            new Callaren.repPage_AllergyAdd(admin, acctid, new EventHandler<normeto.libs.DrugAllergyUpdatedEventArgs>(updateDrugAllergy), (normeto.libs.drugallergyWrapper)allergy).Show();
            clv.SelectedItems.Clear();
        }

        /// <summary>
        /// Fills default values into empty fields, starting at the focused field and going forward
        /// in tab order. This runs only while the new-record view is on top; in the older-record
        /// view it does nothing.
        /// </summary>
        void allF8_Click(object sender, EventArgs e)
        {
            try
            {
                if (onTop == true)
                {
                    Control focus = normeto.libs.NORMETOTextBox.current_focus;
                    int index = -1;
                    // With no usable focus, the first NORMETOTextBox on the selected tab is used
                    // and index is 0, so every control on that tab is visited.
                    if (focus == null || focus.Parent == null)
                    {
                        for (int i = 0; i < tabControl1.SelectedTab.Controls.Count; i++)
                        {
                            if (tabControl1.SelectedTab.Controls[i] is normeto.libs.NORMETOTextBox)
                            {
                                focus = (normeto.libs.NORMETOTextBox)tabControl1.SelectedTab.Controls[i];
                                break;
                            }
                        }
                        index = 0;
                    }
                    else
                    {
                        // Otherwise only controls sharing the focused control's parent with a
                        // TabIndex at or above its TabIndex are filled.
                        index = focus.TabIndex;
                    }
                    if (focus != null && focus.Parent != null)
                    {
                        // field_data_enter is emptied for the pass and restored at the end, so the
                        // value it held before F8 survives the fieldLinkData calls.
                        string data = this.field_data_enter; 
                        this.field_data_enter = "";
                        for (int i = 0; i < focus.Parent.Controls.Count; i++)
                        {
                            Control c = focus.Parent.Controls[i];
                            if (c.TabIndex >= index)
                            {
                                if (c is normeto.libs.NORMETOListTextBox)
                                {
                                    normeto.libs.NORMETOListTextBox tb = (normeto.libs.NORMETOListTextBox)c;
                                    // Only empty list text boxes receive their F8 value; text the
                                    // user already entered is left alone, and fieldLinkData then
                                    // passes the new value on.
                                    if (tb.Text.Equals(""))
                                    {
                                        normeto.libs.NORMETOListTextBox.f8click(tb);
                                        fieldLinkData(tb, null);
                                    }
                                }
                                else if (c is NumericUpDown)
                                {
                                    NumericUpDown nud = (NumericUpDown)c;
                                    if (nud.Tag != null)
                                    {
                                        normeto.libs.MedCompControlHelp help = (normeto.libs.MedCompControlHelp)nud.Tag;
                                        // A NumericUpDown takes its f8val only when one is set and
                                        // the user has not edited it. fieldLinkData still runs for
                                        // every tagged NumericUpDown in range.
                                        if (help.f8val != null && help.edited == false)
                                        {
                                            nud.Text = help.f8val.ToString();
                                        }
                                        fieldLinkData(nud, null);
                                    }
                                }
                            }
                        }
                        this.field_data_enter = data;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the pass is logged and reported to the user as a missing field
                // selection.
                normeto.opti.utilities.Logger.WriteError(ex);
                MessageBox.Show("Please select a field prior to pressing the F8 key.", "No Field Selected");
            }
        }

        /// <summary>
        /// The style toggle buttons use Popup to mean on and Standard to mean off; each click flips
        /// it and rebuilds the preview font.
        /// </summary>
        void alphaBold_Click(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.Button)
            {
                System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;
                if (System.Windows.Forms.FlatStyle.Standard.Equals(btn.FlatStyle))
                {
                    btn.FlatStyle = System.Windows.Forms.FlatStyle.Popup; 
                }
                else
                {
                    btn.FlatStyle = System.Windows.Forms.FlatStyle.Standard; 
                }
            }
            alphaSize_ValueChanged(null, null);
        }

        void alphaColor_BackColorChanged(object sender, EventArgs e)
        {
            exampleColor.ForeColor = alphaColor.BackColor;
        }

        /// <summary>
        /// Rebuilds the preview font from the family text, the size value and both toggles. For
        /// example, bold and italic both in Popup give Bold | Italic; neither gives Regular.
        /// </summary>
        void alphaSize_ValueChanged(object sender, EventArgs e)
        {
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if (alphaBold.FlatStyle.Equals(System.Windows.Forms.FlatStyle.Popup))
            {
                fontStyle |= System.Drawing.FontStyle.Bold; 
            }
            if (alphaItalic.FlatStyle.Equals(System.Windows.Forms.FlatStyle.Popup))
            {
                fontStyle |= System.Drawing.FontStyle.Italic; 
            }
            exampleColor.Font = new System.Drawing.Font(this.fontFamily.Text, Decimal.ToSingle(alphaSize.Value), fontStyle);
        }

        /// <summary>
        /// Flips the menu checkmark and writes the ini setting. If the timer exists, it is then
        /// stopped or started to match the new checkmark.
        /// </summary>
        void autoSaveEveryMin(object sender, EventArgs e)
        {
            menuItem28.Checked = !menuItem28.Checked;
            normeto.libs.NORMETOAdmin.setBoolIniValue("autoSave_Recs", !menuItem28.Checked);
            if (everyMin != null)
            {
                if (menuItem28.Checked == false) everyMin.Stop();
                else everyMin.Start();
            }
        }

        void backColor_BackColorChanged(object sender, EventArgs e)
        {
            this.exampleColor.BackColor = backColor.BackColor; 
        }

        /// <summary>
        /// Maps text typed into a billing field to Billing entries and applies them through
        /// setBilling. changing_bill is set around each setBilling call, so a change raised while
        /// it runs returns at once instead of matching again. Nothing runs at all in edit mode.
        /// </summary>
        void bill_changed(object sender, EventArgs e)
        {
            if (normeto.opti.utilities.Utilities.recPage_edit_mode == true) return;

            if (!changing_bill)
            {
                normeto.libs.NORMETOTextBox tb = (normeto.libs.NORMETOTextBox)sender;
                int tabIndex = this.tabControl1.SelectedIndex;
                // Flags the currently selected tab's names entry for saving.
                names[tabIndex].save = true;
                // The field number is the control name after its first three characters, for
                // example "abc12" gives 12. A name without digits there makes Parse throw.
                int index = Int32.Parse(tb.Name.Substring(3));
                normeto.libs.Field field = getField(this.fields, index);
                string text = tb.Text;
                int comp_num = field.link;

                

                // The billing list is loaded once. A read-only page with uiSettings copies
                // billCodeList when billing is empty; an editable page asks admin only while
                // billing is null, and later calls reuse the list.
                if (readOnly && uiSettings != null && !normeto.opti.utilities.CNIArray.NotNullOrEmpty<normeto.libs.Billing>(billing))
                {
                    billing = normeto.opti.utilities.ValneVo.ToArray<normeto.libs.Billing>(uiSettings.billCodeList);
                }
                else if (!readOnly)
                {
                    if (billing == null)
                        billing = admin.getBills(false);
                }

                // Blank or whitespace-only text clears the billing for this link.
                if (string.IsNullOrEmpty(text.Trim()))
                {
                    changing_bill = true;
                    setBilling(null, comp_num); 
                    changing_bill = false;
                }
                else
                {
                    // Text with '|' holds several codes. Each part has its leading spaces trimmed,
                    // so "A1| B2" tests "A1" and "B2". Parts are matched by billid (link_row 0),
                    // non-empty procid (1) or description (2), and every matching entry is
                    // collected.
                    string[] arr = text.Split('|');
                    List<normeto.libs.Billing> bills = new List<normeto.libs.Billing>();
                    if (arr.Length > 1)
                    {
                        for (int i = 0; i < arr.Length; i++)
                        {
                            string body = arr[i];
                            body = body.TrimStart(' ');
                            for (int j = 0; j < billing.Length; j++)
                            {
                                if (((field.link_row == 0 && billing[j].billid.Equals(body)) || (field.link_row == 1 && billing[j].procid.Equals(body) && !body.Equals(""))) || (field.link_row == 2 && billing[j].description.Equals(body)))
                                {
                                    bills.Add(billing[j]);
                                }
                            }
                        }
                        // If no part matched, the existing billing is left as it is.
                        if (bills.Count > 0)
                        {
                            changing_bill = true;
                            setBillingFromList(bills, comp_num);
                            changing_bill = false;
                        }
                    }
                    else
                    {
                        // A single value applies only the first matching entry and stops.
                        for (int i = 0; i < billing.Length; i++)
                        {
                            if ((field.link_row == 0 && billing[i].billid.Equals(text)) || (field.link_row == 1 && billing[i].procid.Equals(text) && !text.Equals("")) || (field.link_row == 2 && billing[i].description.Equals(text)))
                            {
                                changing_bill = true;
                                setBilling(billing[i], comp_num);
                                changing_bill = false;
                                break;
                            }
                        }
                    }
                }
                // fieldTextChanged runs on every unguarded change, whether or not a code matched.
                fieldTextChanged(tb, null);
            }
        }

        /// <summary>
        /// Outside loading, the current diagnosis list is compared with the previous one. When
        /// ContainsOtherDiagCode reports a difference, ignorePqrsPrompts is cleared, and the list
        /// becomes the new baseline.
        /// </summary>
        void diag_leave(object sender, EventArgs e)
        {
            if (this.Disposing) return;
            if (loading == false)
            {
                List<normeto.libs.DiagCode> newlist = getDiagCodes();
                if (normeto.libs.DiagCode.ContainsOtherDiagCode(currentDiagList.ToArray(), newlist.ToArray()))
                    ignorePqrsPrompts = false;
                currentDiagList = newlist;
            }

            normeto.libs.NORMETOTextBox cntb = (normeto.libs.NORMETOTextBox)sender;
            string text = cntb.Text;
            // Empty text stops here, after the list tracking above has run.
            if (string.IsNullOrEmpty(text)) return;

            int index = Int32.Parse(cntb.Name.Substring(3));
            normeto.libs.Field field = getField(this.fields, index);
            int comp_num = field.link;

            
            // dc is filled the same way as the billing list: from uiSettings on a read-only page
            // when empty, otherwise from admin once while null.
            if (readOnly && uiSettings != null && !normeto.opti.utilities.CNIArray.NotNullOrEmpty<normeto.libs.DiagCode>(dc))
            {
                dc = normeto.opti.utilities.ValneVo.ToArray<normeto.libs.DiagCode>(uiSettings.diagCodeList);
            }
            else if (!readOnly)
            {
                if (dc == null)
                    dc = admin.getAllDiagCodes(normeto.libs.NORMETOAdmin.codeType, false, true);
            }


            // Matches by code (link_row 0) or by diagnosis text (link_row 1) and passes only the
            // first match to checkDiag.
            for (int i = 0; i < dc.Length; i++)
            {
                if (field.link_row == 0 && dc[i].code.Equals(text) || (field.link_row == 1 && dc[i].diag.Equals(text)))
                {
                    checkDiag(new normeto.libs.DiagCode[] { dc[i] });
                    break;
                }
            }
        }

        /// <summary>
        /// On leaving a billing field, clearing a box that previously held currentBillText removes
        /// that earlier bill through removeRslipBill.
        /// </summary>
        void bill_leave(object sender, EventArgs e)
        {
            if (this.Disposing) return;

            if (sender is TextBox)
            {
                string text = ((TextBox)sender).Text;
                if (currentBillText != null)
                {
                    if (text.Equals("") == true && (!text.Equals(currentBillText)))
                    {
                        removeRslipBill(currentBillText); 
                    }
                }
            }
            // Outside loading, a changed set of bill codes clears ignorePqrsPrompts, and
            // currentBillList becomes the new baseline.
            if (this.loading == false)
            {
                List<normeto.libs.Billing> newlist = getBillCodes();
                if (normeto.libs.Billing.ContainsOtherBillCode(currentBillList.ToArray(), newlist.ToArray()))
                    ignorePqrsPrompts = false;
                currentBillList = newlist;
            }

            normeto.libs.NORMETOTextBox cntb = (normeto.libs.NORMETOTextBox)sender;
            int tabIndex = this.tabControl1.SelectedIndex;

            int index = Int32.Parse(cntb.Name.Substring(3));
            normeto.libs.Field field = getField(this.fields, index);
            List<normeto.libs.Billing> billarr = new List<normeto.libs.Billing>();
            if (!string.IsNullOrEmpty(cntb.Text))
            {
                string text = cntb.Text;
                string[] arr = text.Split('|');
                // Lookup happens only for procid (1) or description (2) fields. Empty text and
                // link_row 0 leave billarr empty, and checkBill still runs with that empty array.
                if (field.link_row >= 1 && field.link_row <= 2)
                {

                    if (readOnly && uiSettings != null && !normeto.opti.utilities.CNIArray.NotNullOrEmpty<normeto.libs.Billing>(billing))
                    {
                        billing = normeto.opti.utilities.ValneVo.ToArray<normeto.libs.Billing>(uiSettings.billCodeList);
                    }
                    else if (!readOnly)
                    {
                        if (billing == null)
                            billing = admin.getBills(false);
                    }

                    // With several '|' parts, an entry is kept if any part matches. Parts are not
                    // trimmed here, so "A1| B2" compares " B2" with its leading space.
                    for (int i = 0; i < billing.Length; i++)
                    {
                        bool result = false;
                        if (arr.Length > 1)
                        {
                            foreach (string bod in arr)
                            {
                                result = bill_leave2(billing[i], field.link_row, bod);
                                if (result == true)
                                {
                                    break;
                                }
                            }
                        }
                        else result = bill_leave2(billing[i], field.link_row, text);
                        if (result == true) billarr.Add(billing[i]);
                    }
                }
            }
            checkBill(billarr.ToArray());
            if (cntb != null)
            {
                // After checkBill, active clinical decisions that have a Visit_Create criterion
                // are collected. The break adds each decision at most once. clinicalD_TextChanged
                // runs only if at least one was found.
                List<normeto.libs.ClinicalDecision> cdl = new List<normeto.libs.ClinicalDecision>();
                foreach (normeto.libs.ClinicalDecision cd in this.cds)
                {
                    if (!cd.active) continue;
                    normeto.libs.Criteria[] cr = cd.getCriteria();
                    foreach (normeto.libs.Criteria c in cr)
                        if (c.type == normeto.libs.Criteria.alertCriteria.Visit_Create)
                        {
                            cdl.Add(cd);
                            break;
                        }
                }
                if (cdl.Count() > 0)
                    clinicalD_TextChanged(cntb, null, cdl);
            }
        }

        /// <summary>
        /// Compares text exactly with the bill's billid, procid or description, chosen by link row
        /// 0, 1 or 2. A null bill, empty text, a row outside 0–2, or an empty target value gives
        /// false. While the form is disposing it returns true without comparing.
        /// </summary>
        bool bill_leave2(normeto.libs.Billing bill, int field_linkRow, string text)
        {
            if (this.Disposing) return true;

            if (bill != null && !string.IsNullOrEmpty(text) && field_linkRow >= 0 && field_linkRow <= 2)
            {
                if (field_linkRow == 0 && !string.IsNullOrEmpty(bill.billid))
                {
                    if (text.Equals(bill.billid)) return true;
                }
                else if (field_linkRow == 1 && !string.IsNullOrEmpty(bill.procid))
                {
                    if (text.Equals(bill.procid)) return true;
                }
                else if (field_linkRow == 2 && !string.IsNullOrEmpty(bill.description))
                {
                    if (text.Equals(bill.description)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Switches from the new-record view to the older-record view. It stores the doctor id in
        /// empid, hides the new-record list, brings tabControl2 forward and shows the addendum
        /// button. It then fills the date, doctor, complete flag and end time from the older
        /// record's o-prefixed fields.
        /// </summary>
        void bottom_click(object sender, EventArgs e)
        {
            if (onTop == true)
            {
                this.empid = getDoctorID();
                this.btnCreateMedRec.SendToBack();
                listView2.Visible = false;
                this.onTop = false;
                tabControl1.Refresh();
                tabControl1.SendToBack();
                tabControl2.BringToFront();
                this.btnAddAddendum.Visible = true;
                this.btnAddAddendum.BringToFront();
                this.providerCmbBx.Enabled = false;
                this.mrStartDateTimeTB.Text = normeto.libs.NORMETOAdmin.displayDate(getOldMedRecDate(), "MM/dd/yyyy h:mm tt");
                mrCmbBx.Focus();
                setDoctor(oempid);
                ((CheckBox)mcsCompleteCB).Checked = ocomplete;
                // The complete checkbox is enabled or disabled here only when the component does
                // not hide it.
                if(!getComp().hideMedRecComplete)
                    mcsCompleteCB.Enabled = !readOnly; 
                this.mrEndDateTimeCB.Enabled = false;
                this.mrEndDateTimePicker.Enabled = false;
                // Handlers are detached while the checkbox and picker are set in code, so their
                // change events do not run for these values.
                mrEndDateTimeCB.CheckedChanged -= new EventHandler(mrEndDateTimeCB_CheckedChanged);
                mrEndDateTimeCB.Checked = mrEndDateTimePicker.Enabled = (this.oEndDateTime.HasValue);
                mrEndDateTimeCB.CheckedChanged += new EventHandler(mrEndDateTimeCB_CheckedChanged);
                mrEndDateTimePicker.ValueChanged -= new EventHandler(mrEndDateTimePicker_ValueChanged);
                // The picker shows the saved end time if there is one, else editDate; with
                // neither, it keeps its current value.
                if (oEndDateTime.HasValue) mrEndDateTimePicker.Value = oEndDateTime.Value;
                else if (editDate.HasValue) mrEndDateTimePicker.Value = editDate.Value;
                mrEndDateTimePicker.ValueChanged += new EventHandler(mrEndDateTimePicker_ValueChanged);
                if (this.cspanel != null) this.cspanel.BringToFront();

            }
            // When raised by a TabControl, switching to a different tab calls
            // destroyHandlesToControlsFromPrevTab for the tab left behind. A SelectedIndex of -1
            // is ignored.
            if (sender is TabControl)
            {
                TabControl tc = (TabControl)sender;
                if (tc.SelectedIndex >= 0)
                {
                    if (tc.SelectedIndex != oPrevTabIndex)
                        destroyHandlesToControlsFromPrevTab(oPrevTabIndex, tc);
                    oPrevTabIndex = tc.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Opens an older record from a context menu item. The date comes from the item's
        /// MedRecDataPointer Tag. The position of the owning menu in contM is the index into names.
        /// The tab whose name matches names[type].sc_name is then selected in tabControl2.
        /// </summary>
        void bottomCM(object sender, EventArgs e)
        {
            try
            {
                this.SuspendLayout();
                tabControl2.SuspendLayout();
                NewAppointment_Click(null, null);
                tabControl1.Visible = false;
                tabControl2.Visible = false;
                DateTime? date = null;
                if (sender is MenuItem && ((MenuItem)sender).Tag != null && ((MenuItem)sender).Tag is MedRecDataPointer)
                {
                    MedRecDataPointer mrdp_temp = (MedRecDataPointer)((MenuItem)sender).Tag;
                    date = mrdp_temp.dateTime;
                }
                // The cast assumes sender is a MenuItem; anything else throws, and the exception
                // is logged by the catch below.
                ContextMenu cm = ((MenuItem)sender).GetContextMenu();

                int type = -1;
                for (int i = 0; i < this.contM.Length; i++)
                {
                    if (this.contM[i].Equals(cm))
                    {
                        type = i;
                        break;
                    }
                }

                // A menu not found in contM returns here without selecting a record or tab.
                if (type == -1)
                {
                  return;
                }

                // The record is selected with its handler detached, and the handler is then called
                // once directly, so it runs exactly one time.
                mrCmbBx.SelectedIndexChanged -= new EventHandler(this.med_rec_date_SelectedIndexChanged);
                setoldMedRecDate(date);
                mrCmbBx.SelectedIndexChanged += new EventHandler(this.med_rec_date_SelectedIndexChanged);

                med_rec_date_SelectedIndexChanged(null, null);
                for (int i = 0; i < this.tabControl2.TabCount; i++)
                {
                    string curName = this.tabControl2.TabPages[i].Text;
                    // A trailing asterisk is dropped before comparing, so "Exam*" matches "Exam".
                    // The type < names.Length check guards the names index.
                    if (curName.EndsWith("*"))
                    {
                        curName = curName.Substring(0, curName.Length - 1);
                    }
                    if (type < names.Length && string.Equals(names[type].sc_name, curName))
                    {
                        tabControl2.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
            }
            // Layout is resumed and both tab controls shown again after the try/catch, so a logged
            // exception still leaves them visible.
            this.ResumeLayout();
            tabControl2.ResumeLayout();
            tabControl2.Visible = true;
            tabControl1.Visible = true;
        }

        /// <summary>
        /// Selects the first combo item whose MedRecDataPointer date equals dt. A null dt or no
        /// match leaves the selection unchanged.
        /// </summary>
        void setoldMedRecDate(DateTime? dt)
        {
            if (dt == null) return;
            for (int j = 0; j < mrCmbBx.Items.Count; j++)
            {
                if (mrCmbBx.Items[j] is MedRecDataPointer)
                {
                    MedRecDataPointer mrdp = (MedRecDataPointer)mrCmbBx.Items[j];
                    if (mrdp.dateTime.HasValue && mrdp.dateTime.Value.Equals(dt.Value))
                    {
                        mrCmbBx.SelectedIndex = j;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the button's own context menu at its top-left corner.
        /// </summary>
        void bottomCM_click(object sender, EventArgs e)
        {
            ((Button)sender).ContextMenu.Show((Button)sender, new Point(0, 0));
        }

        void btnAllergyHist_Click(object sender, EventArgs e)
        {
            new Callaren.repPage_AllergyHist(admin, acctid).Show();
        }
        /// <summary>
        /// Prompts for a new name for the selected tab; updateCLname receives what the user enters.
        /// </summary>
        void btnClRename_Click(object sender, EventArgs e)
        {
            string name = tcCL.SelectedTab.Text;
            bool ok = normeto.libs.admin_pu.find_admin_pu(admin, "Change Rx Name", "Please enter a name to replace \"" + name + "\":", false, new EventHandler(updateCLname), false);
        }

        /// <summary>
        /// Prepares the page for a new record. It resets the complete checkbox (unless hidden) and
        /// clears the end-time checkbox, with their handlers detached. On an editable page it
        /// enables every control on tabControl1 and hides this button.
        /// </summary>
        void btnCreateMedRec_Click(object sender, EventArgs e)
        {
            if (!getComp().hideMedRecComplete)
            {
                mcsCompleteCB.Enabled = !readOnly;
                mcsCompleteCB.CheckedChanged -= new EventHandler(mcsCompleteCB_CheckedChanged);
                mcsCompleteCB.Checked = complete = false;
                colorCompleteCB();
                mcsCompleteCB.CheckedChanged += new EventHandler(mcsCompleteCB_CheckedChanged);
            }
            mrEndDateTimeCB.CheckedChanged -= new EventHandler(mrEndDateTimeCB_CheckedChanged);
            mrEndDateTimeCB.Checked = mrEndDateTimePicker.Enabled = false;
            mrEndDateTimeCB.CheckedChanged += new EventHandler(mrEndDateTimeCB_CheckedChanged);
            mrEndDateTimePicker.ValueChanged -= new EventHandler(mrEndDateTimePicker_ValueChanged);
            // On an editable page the end time starts 15 minutes after editDate, so 9:00 gives
            // 9:15. With no editDate it is cleared. On a read-only page with an editDate it is
            // left unchanged.
            if (!readOnly && editDate != null) this.endDateTime = mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15);
            else if (editDate == null) this.endDateTime = null;
            mrEndDateTimePicker.ValueChanged += new EventHandler(mrEndDateTimePicker_ValueChanged);


            // Field-info tracking starts with fresh collections when editable and is switched off
            // (null) when read-only.
            if (!readOnly)
            {
                initialMcFiColl = new normeto.libs.MedComp_FieldInfo_Collection();
                mcFiColl = new normeto.libs.MedComp_FieldInfo_Collection(); 
            }
            else
            {
                initialMcFiColl = null;
                mcFiColl = null;
            }
            ignorePqrsPrompts = false;
            disabled = false;

            normeto.libs.NORMETOAdmin.set_enableAll(this.tabControl1, true);
                btnCreateMedRec.Visible = false;
            
        }

        /// <summary>
        /// The first checked catalog option in this order wins; CI is returned when none is
        /// checked.
        /// </summary>
        normeto.libs.CLProduct.ProductType getCatalogType()
        {
            if (useWIS.Checked) return normeto.libs.CLProduct.ProductType.WIS; 
            else if (useOGP.Checked) return normeto.libs.CLProduct.ProductType.OPT;
            else if (useDiv.Checked) return normeto.libs.CLProduct.ProductType.DIV;
            else if (useEdr.Checked) return normeto.libs.CLProduct.ProductType.EDR;
            else if (useCLX.Checked) return normeto.libs.CLProduct.ProductType.CLX;
            else if (useABBConcise.Checked) return normeto.libs.CLProduct.ProductType.ABB;
            else return normeto.libs.CLProduct.ProductType.CI;
        }

        void btnSearchInven_Click(object sender, EventArgs e)
        {
            normeto.libs.CLProduct.ProductType type = getCatalogType();
            // The search starts from the current tab's entry in editCLxml, keyed "CL" +
            // currentCLtab, for example "CL2".
            new Callaren.searchCL(admin, new normeto.libs.searchEventHandler(fillContact), normeto.libs.CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab), type, normeto.libs.searchEventArgs.eyeType.contactLens, normeto.libs.searchEventArgs.mode.generic, previousfoundCL);
        }

        void btnSpRename_Click(object sender, EventArgs e)
        {
            string name = tcSP.SelectedTab.Text;
            bool ok = normeto.libs.admin_pu.find_admin_pu(admin, "Change Rx Name", "Please enter a name to replace \"" + name + "\":", false, new EventHandler(updateSPname), false);
        }

        void btnSummary_Click(object sender, EventArgs e)
        {
            // Moving focus first raises Leave on the field being edited, so its leave handlers run
            // before saveAuto saves.
            providerCmbBx.Focus();
            saveAuto(null, null);
            normeto.libs.AuditLog_RecordAction.AddWrapper aw;
            normeto.libs.Patient pat = getPat(out aw);
            // The EHR form gets the employee named by the patient's "u" value and callbacks for
            // allergy, order, lab import, patient search and transfer updates.
            Callaren.EHRForm.show(acctid, normeto.libs.NORMETOAdmin.Admin.getEmployee(normeto.libs.CNIcomponent.getIntFromXML(pat.xml, "u")), Callaren.EHRForm.DisplayType.recOutside, new EventHandler<normeto.libs.DrugAllergyUpdatedEventArgs>(updateDrugAllergy), new EventHandler<normeto.libs.OrderUpdatedEventArgs>(updateDrugList), new EventHandler(runClinicalDecisionImportLab), new EventHandler(findPatEH), new EventHandler(setElectronicTransfer));
        }

        void ordersAndResultsMI_Click(object sender, EventArgs e)
        {
            Callaren.OrderResultGroupForm.show(new Callaren.OrderResultGroupForm.Settings(this.acctid));
        }

        /// <summary>
        /// Callback from the EHR form; sets three fields to "1".
        /// </summary>
        void setElectronicTransfer(object sender, EventArgs e)
        {
            setFieldVal(-46, "1");//law=lab
            setFieldVal(-128, "1");//lalp
            setFieldVal(-65, "1");
        }

        /// <summary>
        /// Only an EventHandler sender is accepted; it becomes the callback for the patient finder.
        /// </summary>
        void findPatEH(object sender, EventArgs e)
        {
            if (sender is EventHandler)
            {
                Callaren.findPat.getPat((EventHandler)sender, true);
            }
        }

        void button1_Click(object sender, EventArgs e)
        {
            normeto.libs.MedComp.EqualPressed(0, 10, 10, gbSPrx, "sp");
        }

        /// <summary>
        /// Builds a letter from the current record plus all earlier ones. When sender is an xml
        /// string, "a" gives the date and a true "b" gives uv 2, otherwise uv stays 0.
        /// </summary>
        void button10_Click(object sender, EventArgs e)
        {
            string date = null;
            int uv = 0;
            if (sender is string)
            {
                date = normeto.libs.CNIcomponent.getStrFromXML((string)sender, "a");
                uv = normeto.libs.CNIcomponent.getBoolFromXML((string)sender, "b") ? 2 : 0;
            }
             

            int size = comps.Length + 1;

            normeto.libs.MedComp[] arr = new normeto.libs.MedComp[size];
            // Slot 0 holds the record being entered, so an earlier record at comps[i] sits at
            // arr[i + 1].
            arr[0] = getMedComp(null, false);
            for (int i = 0; i < comps.Length; i++)
            {
                arr[i + 1] = comps[i];
            }
            int index = 0;

            // In the older-record view, index points at the record whose start time matches the
            // selected date. A match at comps[2] gives index 3; with no match, or in the
            // new-record view, index stays 0.
            if (!onTop)
            {
                DateTime? dateT = getOldMedRecDate();
                if (dateT.HasValue)
                {
                    for (int i = 0; i < comps.Length; i++)
                    {
                        if (comps[i].startDateTime.Equals(dateT))
                        {
                            index = i + 1;
                            break;
                        }
                    }
                }
            }

            normeto.libs.AuditLog_RecordAction.AddWrapper dummy;
            normeto.libs.Patient patient = getPat(out dummy);
            new letterModule2(admin, fields, arr, patient, 0, index, date, uv, alAddWrapComps);
        }

        void button11_Click(object sender, EventArgs e)
        {
            // The picture form is shown only if it is not already disposed. Closing it recolors
            // the button.
            recPage_pic pic = new recPage_pic(admin, acctid);
            pic.FormClosed += new FormClosedEventHandler(picForm_FormClosed);
            if (!pic.IsDisposed)
            {
                pic.Show();
                pic.BringToFront();
            }
        }

        void picForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unless already green, the button turns green when checkForMedRecImage finds an image
            // for the account and navy otherwise.
            if (button11.BackColor != Color.ForestGreen)
            {
                if (this.admin.checkForMedRecImage(acctid))
                    button11.BackColor = Color.ForestGreen;
                else
                    button11.BackColor = Color.Navy;
                normeto.opti.utilities.CrystalGUI.updateGUIcolors(button1);
            }
        }

        /// <summary>
        /// No addendum is made when there are no tabs. The prescription tab (tabPage1) is refused
        /// with a message; any other tab opens the addendum dialog, with addAddendum as its
        /// callback.
        /// </summary>
        void button12_Click(object sender, EventArgs e)
        {
            if (tabControl2.TabCount != 0)
            {
                if (tabControl2.SelectedTab.Equals(tabPage1))
                {
                    MessageBox.Show("To add an addendum to the Prescription tab, go to the Patient's page and click Edit RX", "Cannot Make Addendum to a Prescription from Medical Records");
                }
                else
                {
                    new addAddendum(addAddendum);
                }
            }
        }

        void button12_VisibleChanged(object sender, EventArgs e)
        {
            // The edit button's visibility follows the addendum button's.
            editBtn.Visible = btnAddAddendum.Visible;
            if (editBtn.Visible)
            {
                editBtn.BringToFront(); 
            }
        }

        void button13_Click(object sender, EventArgs e)
        {
        }

        void button14_Click(object sender, EventArgs e)
        {
            // Runs the same F8 fill as the F8 handler.
            allF8_Click(null, null);
        }

        void button15_Click(object sender, EventArgs e)
        {
            getPermission(getpermission.editMedRec);
        }

        /// <summary>
        /// Asks admin to load the medical records view for this account at the selected older
        /// record's date; a NORMETOException is logged.
        /// </summary>
        void editMedRecDay()
        {
            try
            {
                DateTime? date = getOldMedRecDate();
                int num;

                if (normeto.opti.utilities.CrystalGUI.currentVersion.Equals(normeto.opti.utilities.CrystalGUI.Version.CC)) num = 365;
                else num = getComp().days_edit_recs; 

                admin.loadMainEH(null, new normeto.libs.loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.medRecords, acctid, 0, date));
            }
            catch (normeto.libs.NORMETOException ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Applies the preview's font, back color and fore color to each selected field.
        /// setBackColor also receives the color as an ARGB integer. A failure on one control shows
        /// its message and the loop goes on to the next.
        /// </summary>
        void button16_Click(object sender, EventArgs e)
        {
            int intValue = this.backColor.BackColor.ToArgb();
            if (editRecsSelectedFields != null)
            {
                for (int i = 0; i < editRecsSelectedFields.Count; i++)
                {
                    try
                    {
                        Control control2;
                        control2 = editRecsSelectedFields[i];
                        System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
                        if (alphaBold.FlatStyle.Equals(System.Windows.Forms.FlatStyle.Popup))
                        {
                            fontStyle |= System.Drawing.FontStyle.Bold; 
                        }
                        if (alphaItalic.FlatStyle.Equals(System.Windows.Forms.FlatStyle.Popup))
                        {
                            fontStyle |= System.Drawing.FontStyle.Italic; 
                        }
                        control2.Font = new System.Drawing.Font(fontFamily.Text, Decimal.ToSingle(alphaSize.Value), fontStyle);
                        control2.BackColor = backColor.BackColor;
                        control2.ForeColor = alphaColor.BackColor;
                        normeto.libs.FieldPage.setBackColor(control2, intValue);
                    }
                    catch (Exception ce)
                    {
                        MessageBox.Show(ce.Message);
                    }
                }
            }
        }

        private void resetTab_Click(object sender, System.EventArgs e)
        {
            // Only Yes proceeds; No and Cancel leave everything unchanged. The tab color returns
            // to the system Control color, and resetField runs on each control of the selected
            // tab.
            if (DialogResult.Yes.Equals(MessageBox.Show("This will remove all font and color changes on the page. Are you sure?", "Remove all font and color changes?", MessageBoxButtons.YesNoCancel)))
            {
                tabBackColor.BackColor = Color.FromKnownColor(KnownColor.Control); 
                for (int i = 0; i < this.tabControl1.SelectedTab.Controls.Count; i++)
                {
                    resetField(this.tabControl1.SelectedTab.Controls[i]);
                }
            }
        }

        void button17_Click(object sender, EventArgs e)
        {
            // saveEditSPrx runs before editSPxml and currentSPtab are passed to the frames page.
            saveEditSPrx();
            new framesPage(admin, acctid, editSPxml, currentSPtab, -1, getDoctorID(), new normeto.libs.MedComp(acctid, getMedRecDate(), getDoctorID(), null), alAddWrapMcrx);
        }

        void button18_Click(object sender, EventArgs e)
        {
            // saveEditCLRX(false) runs before editCLxml is passed to the order print form.
            saveEditCLRX(false);
            secretSave(false); //always do this under this case because it is printing the txs
            new printCLorder(this.admin, normeto.opti.utilities.Utilities.current_acctid, editCLxml, false, false, currentCLtab, getDoctorID(), getMedRecDate(), alAddWrapMcrx);
        }

        void menuItem15_Click(object sender, EventArgs e)
        {
            // Requests permission to edit record templates through getPermission.
            getPermission(getpermission.editMedRecTemplates);
        }

        void button2_Click(object sender, EventArgs e)
        {
            // Opens the file list for the current account.
            new Callaren.show_files(admin, acctid);
        }
    }
}
