/*
 * Handles events and helper work for a record page. Billing codes are checked against the
 * diagnoses already in the medical records, and the user is prompted to add any that are missing.
 * Measure-code and billing additions arrive as events and become rows in the billing grid control.
 * A warning pops up for high blood pressure values, and quick-key buttons open history, task and
 * summary windows, several of them calling secretSave first so pending edits are stored. A vertex
 * distance chosen from a context menu is kept in vertexdistance, which calcVertex uses to rewrite
 * the contact-lens fields from the spectacle prescription fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using normeto;
using normeto.libs;
using normeto.opti;
using normeto.opti.utilities;
using NORMETO_Interface;

namespace Insight3 {
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage {
        /// <summary>
        /// Returns true on every path; its work is the prompting. Each bill not yet in
        /// billingPrompts contributes the diagnoses from getDiags that are neither in the
        /// medical-record diagnoses nor already queued. Each of those is resolved through
        /// getDiagCode, and codes that resolve to null are dropped.
        /// </summary>
        private bool checkBill(Billing[] bcodes) {
            // No prompting while the page is first loading.
            if (initialLoadingOfPageNoLinking) return true;
            if (!checkInsWithPQRS()) return true;

            // Only element [0] of each returned row is compared, as the diagnosis code.
            string[][] mrDgs = Rslip.getVals(getDiagCodesFromMedRecs(true));

            List<DiagCode> addDgs = new List<DiagCode>();
            string msg = "";
            for (int i = 0; i < bcodes.Length; i++) {
                Billing bill = bcodes[i];
                // A bill is recorded before its diagnoses are examined, so it is considered only
                // once per page even if the user declines the prompt.
                if (billingPrompts.Contains(bill)) continue;
                else billingPrompts.Add(bill);
                string[] pqrsDgs = bill.getDiags();
                for (int j = 0; j < pqrsDgs.Length; j++) {
                    bool exists = false;
                    for (int k = 0; k < mrDgs.Length; k++)
                        if (mrDgs[k][0].Equals(pqrsDgs[j])) exists = true;
                    if (!exists) {
                        exists = false;
                        // Removes duplicates across bills. If bills A and B both need diagnosis X,
                        // X is queued once and the message names only A.
                        for (int k = 0; k < addDgs.Count; k++)
                            if (addDgs[k].code.Equals(pqrsDgs[j])) {
                                exists = true;
                                break;
                            }
                        if (!exists) {
                            DiagCode dx = getDiagCode(pqrsDgs[j]);
                            if (dx != null) {
                                // Each message line holds the code, its description in brackets
                                // and the requiring bill's description.
                                msg += "\r\n" + dx.code + " [" + dx.diag + "] required by " + bill.description + "\r\n";
                                addDgs.Add(dx);
                            }
                        }
                    }
                }
            }
            List<Billing> billMed = getBillCodes();
            List<DiagCode> dgMed = getDiagCodes();
            // While insidePqrs is set, a further call skips this block. The loop above still
            // records bills in billingPrompts during such a call.
            if (!insidePqrs) {
                    insidePqrs = true;
                // The measure prompt needs at least one billing code and one diagnosis, and the
                // user must not have opted out. Its results come back through
                // pqrsMeasureCodesAdded_target; the audit wrapper from getPatient is not used.
                if (billMed.Count > 0 && dgMed.Count > 0 && !ignorePqrsPrompts) {
                    AuditLog_RecordAction.AddWrapper rlw = null;
                    Callaren.pqrsPrompt.getResults(admin, pqrsMeasureCodesAdded_target, admin.getPatient(acctid, out rlw), billMed.ToArray(), dgMed.ToArray());
                }
                // The add-diagnosis prompt needs a non-empty message and company.promptPQRS.
                if (!msg.Equals(string.Empty) && company.promptPQRS) {
                    DiagCode[] addedDxs = Callaren.pqrsPrompt.getResults(addDgs.ToArray(), "Some Billing codes recommend diagnosis codes which are not present. " + msg,
                        "Would you like to add them now?");
                    if (addedDxs != null) {
                        // Each diagnosis the user picks is added by running the button command
                        // sequence FDiag, STV, code.
                        for (int i = 0; i < addedDxs.Length; i++)
                            runButtonCommands(new[] { "FDiag", "STV", addedDxs[i].code });
                    }
                }
                // Clearing the flag lets later calls prompt again.
                insidePqrs = false;
            }

            return true;
        }

        /// <summary>
        /// Stores the text at focus time in the context menu's Tag, creating an empty menu when
        /// none exists, so LostFocus can tell whether the value changed.
        /// </summary>
        private void vitalSigns_GotFocus(object sender, EventArgs e) {
            if (sender is NumericUpDown) {
                NORMETONumericUpDown CnUpDn = (NORMETONumericUpDown)sender;
                if (CnUpDn.ContextMenu == null) CnUpDn.ContextMenu = new ContextMenu();
                CnUpDn.ContextMenu.Tag = CnUpDn.Text;
            }
        }

        private void vitalSigns_LostFocus(object sender, EventArgs e) {
            if (sender is NumericUpDown) {
                NORMETONumericUpDown CnUpDn = (NORMETONumericUpDown)sender;
                // The check runs only on a real change. Going from "120" to "185" triggers it;
                // tabbing through an unchanged box does not.
                if (CnUpDn.ContextMenu.Tag != null && !CnUpDn.Text.Equals(CnUpDn.ContextMenu.Tag.ToString())) {
                    checkVitalSigns();
                }
            }
        }

        /// <summary>
        /// Does nothing for an employee with disableCDS. Otherwise it warns only when both controls
        /// exceed their limits: 181 and 111 warns, while 181 and 110 does not.
        /// </summary>
        private void checkVitalSigns() {
            Boolean cds = admin.getEmployee(empid).disableCDS;
            if (cds) return;
            NORMETONumericUpDown BPL_1 = (NORMETONumericUpDown)findControl(-19);
            NORMETONumericUpDown BPL_2 = (NORMETONumericUpDown)findControl(-20);
            if (BPL_1.Value > 180 && BPL_2.Value > 110) MessageBox.Show("This is a critically high blood pressure, notify provider immediately!");
        }

        private void miConsolidate_Click(object sender, EventArgs e) {
            // Opens a modal dialog, passing markMedRecConcil as its event handler.
            new Callaren.recPage_clinicalRecon(admin, acctid, null, new EventHandler(markMedRecConcil)).ShowDialog();
        }

        /// <summary>
        /// Refreshes the drug list, allergies and problem list, in that order, then runs the
        /// clinical decision import.
        /// </summary>
        public void refreshMedAllergyProblems(object sender, System.EventArgs e) {
            updateDrugList(null, null);
            updateDrugAllergy(null, null);
            updateProblemList(null, null);
            runClinicalDecisionImportCCD();
        }

        /// <summary>
        /// Appends one billing wrapper to the billing grid. It returns silently if the args, the
        /// wrapper, the billing field or a BillingGridControl is missing. fieldTextChanged is then
        /// raised on BillGF.
        /// </summary>
        private void billAdd_target(object sender, Callaren.BillingAddEventArgs e) {
            if (e == null) return;
            if (e.billWrap == null) return;
            FieldWrapper fw = null;
            if (!MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.billing, out fw)) return;
            if (fw == null) return;
            if (fw.field == null || fw.ctrl == null) return;
            if (!(fw.ctrl is BillingGridControl)) return;
            BillingGridControl gridCtrl = (BillingGridControl)fw.ctrl;
            List<BillingWrapper> billWrapList = new List<BillingWrapper>();
            billWrapList.Add(e.billWrap);
            gridCtrl.addBillWrapList(billWrapList);
            fieldTextChanged(gridCtrl.BillGF, new EventArgs());
        }

        /// <summary>
        /// Works in two modes. Opting out sets ignorePqrsPrompts and saves it in todayDisplayMR's
        /// XML, which makes checkBill skip the measure prompt. Otherwise the chosen measure codes
        /// become billing grid rows.
        /// </summary>
        private void pqrsMeasureCodesAdded_target(object sender, CodeRangeCollection.MeasureCodesAddedEventArgs e) {
            if (e == null) return;
            if (e.ignoreFurtherPrompts) {
                ignorePqrsPrompts = true;
                todayDisplayMR = todayDisplayMR.updateXML("ignorePqrsPrompts", e.ignoreFurtherPrompts);
            }
            else {
                if (e.measureCodeRangeColl == null) return;
                if (e.measureCodeRangeColl.codeRangeList == null) return;
                if (e.measureCodeRangeColl.codeRangeList.Count < 1) return;
                FieldWrapper fw = null;
                if (!MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.billing, out fw)) return;
                if (fw.ctrl == null) return;
                if (!(fw.ctrl is BillingGridControl)) return;
                BillingGridControl gridCtrl = (BillingGridControl)fw.ctrl;
                List<BillingWrapper> billWrapList = new List<BillingWrapper>();
                // Each range whose startCode has a non-empty CodeStr and a Billing originalCode
                // becomes one wrapper; all others are skipped.
                foreach (CodeRange cr in e.measureCodeRangeColl.codeRangeList) {
                    if (cr.startCode == null) continue;
                    if (string.IsNullOrEmpty(cr.startCode.CodeStr)) continue;
                    if (cr.startCode.originalCode == null) continue;
                    if (!(cr.startCode.originalCode is Billing)) continue;
                    BillingWrapper bw = new BillingWrapper();
                    bw.bill = (Billing)cr.startCode.originalCode;
                    billWrapList.Add(bw);
                    // Modifiers come from nested CodeRange items, skipping empty codes and "None".
                    // Each accepted item replaces bw.mod, so the last valid one wins: [25, None,
                    // 59] gives 59.
                    if (cr.miscObjList.NotNullOrEmpty()) {
                        foreach (Object o in cr.miscObjList) {
                            if (!(o is CodeRange)) continue;
                            CodeRange modCR = (CodeRange)o;
                            if (modCR.startCode == null || string.IsNullOrEmpty(modCR.startCode.CodeStr) || string.Equals(modCR.startCode.CodeStr, "None")) continue;
                            bw.mod = new Billing_Mod();
                            bw.mod.modifier = modCR.startCode.CodeStr;
                        }
                    }
                }
                // Returns when no range produced a wrapper, leaving the grid untouched.
                if (!billWrapList.NotNullOrEmpty()) return;
                gridCtrl.addBillWrapList(billWrapList);
                // Here fieldTextChanged receives the grid control itself, whereas billAdd_target
                // passes BillGF.
                fieldTextChanged(gridCtrl, new EventArgs());
            }
        }
       
        #region Medication Reconciliation
        public void mcsCompleteCB_CheckedChanged(object sender, EventArgs e) {
            // complete is written only while the page is on top; the colour updates in either
            // case.
            if (onTop) complete = mcsCompleteCB.Checked;
            colorCompleteCB();
        }

        private void colorCompleteCB() {
            // Green when checked, pink when not.
            if (mcsCompleteCB.Checked) mcsCompleteCB.BackColor = Color.LightGreen;
            else mcsCompleteCB.BackColor = Color.LightPink;
        }

        //for Testing purposes only.
        private void mrStartDateTimeTB_DoubleClick(object sender, EventArgs e) {
            // Returns silently when the file is missing. "Invalid CCR" appears only when the file
            // exists but is empty.
            if (!File.Exists("C:\\Users\\tester\\Desktop\\22PatientCCR.ccr")) return;
            string ccr = File.ReadAllText("C:\\Users\\tester\\Desktop\\22PatientCCR.ccr");
            if (ccr != null && !string.Empty.Equals(ccr)) {
                Callaren.recPage_Doc_Browser rpb = new Callaren.recPage_Doc_Browser(acctid, admin);
                rpb.loadCCR(ccr, null, null);
                rpb.BringToFront();
                rpb.ShowDialog();
                // Once the dialog closes, the allergy and drug lists are reloaded.
                updateDrugAllergy(this, null);
                updateDrugList(this, null);
            }
            else MessageBox.Show("Invalid CCR");
        }

        private void mrEndDateTimeCB_CheckedChanged(object sender, EventArgs e) {
            // Ignored while read-only or not on top. Unchecking clears endDateTime to null, and
            // the picker is enabled only while checked.
            if (readOnly || !onTop) return;
            mrEndDateTimePicker.Enabled = (!readOnly && mrEndDateTimeCB.Checked);
            if (mrEndDateTimeCB.Checked) endDateTime = mrEndDateTimePicker.Value;
            else endDateTime = null;
        }

        private void mrEndDateTimePicker_ValueChanged(object sender, EventArgs e) {
            // Picker changes reach endDateTime only while the checkbox is checked.
            if (readOnly || !mrEndDateTimeCB.Checked) return;
            endDateTime = mrEndDateTimePicker.Value;
        }

        private void providerCmbBx_DropDownClosed(object sender, EventArgs e) {
            // Returns focus to the selected tab once the dropdown closes.
            if (tabControl1.SelectedTab != null) tabControl1.SelectedTab.Focus();
        }

        private void providerCmbBx_SelectedIndexChanged(object sender, EventArgs e) {
            // This local empid shadows the page's empid field. It stays 0 when no Employee is
            // selected, and that value is passed to ErrorCheckAndCorrect.
            int empid = 0;
            if (providerCmbBx.SelectedItem != null && providerCmbBx.SelectedItem is Employee) empid = ((Employee)providerCmbBx.SelectedItem).empid;
            FieldWrapper fw = null;
            MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.careTeam, out fw);
            if (fw != null && fw.ctrl != null && fw.ctrl is Callaren.CareTeamCtrl) {
                Callaren.CareTeamCtrl ctrl = (Callaren.CareTeamCtrl)fw.ctrl;
                ctrl.CareTeamGF.ErrorCheckAndCorrect(empid);
            }
        }

        #endregion
        private void btnQKAlerts_Click(object sender, EventArgs e) {
            new show_Alerts(admin, acctid);
        }
        private void btnQKAppts_Click(object sender, EventArgs e) {
            new recPage_appts(admin, acctid);
        }
        private void btnQKDiag_Click(object sender, EventArgs e) {
            // Saves before opening the list. diagStatusXML goes in and is replaced by the out
            // value.
            secretSave(false, true);
            Callaren.repPage_diagList.show(admin, acctid, getMedRecDate(), diagStatusXML, out diagStatusXML);
        }
        private void btnQKDrug_Click(object sender, EventArgs e) {
            secretSave(false);
            Form f = new Callaren.recPage_medHist(admin, acctid, editDate);
            f.Show();
        }
        private void btnQKExtern_Click(object sender, EventArgs e) {
            // The external quick key reuses the summary button's handler.
            btnSummary_Click(null, null);
        }
        private void btnQKObs_Click(object sender, EventArgs e) {
            Callaren.repPage_obsList.show(admin, acctid);
        }
        private void btnQKProc_Click(object sender, EventArgs e) {
            Form f = new Callaren.recPage_procHist(admin, acctid, tabControl1, billing);
            f.Show();
        }
        private void btnQKRX_Click(object sender, EventArgs e) {
            secretSave(false);
            AuditLog_RecordAction.AddWrapper rlw_fp = null;
            // Three fetches each produce their own audit-log wrapper. All three wrappers go to the
            // history window along with the loadRX callback.
            FramePageData[] mcRx = admin.getFramePageData(acctid, out rlw_fp);
            AuditLog_RecordAction.AddWrapper rlw_medcomp = null;
            MedComp[] rx = admin.getMedCompRX(acctid, out rlw_medcomp);
            AuditLog_RecordAction.AddWrapper rlw_contord = null;
            ContactOrder[] con = admin.getContOrders(acctid, out rlw_contord);
            Form f = new Callaren.recPage_rxHis(rx, drs, mcRx, con, loadRX, rlw_medcomp, rlw_fp, rlw_contord);
            f.Show();
        }

        private void btnQKTask_Click(object sender, EventArgs e) {
            String type = null;
            // A caller may pass a string as sender to pick the task type. A normal click leaves
            // type null.
            if (sender is String) type = (String)sender;
            new viewTasks(admin, acctid,null, new EventHandler(viewReminder), type).Show();
        }
        #region QuickKeyButtons

        private void quickKeyPanel_VisibleChanged(object sender, EventArgs e) {
            // Keeps the second quick panel's visibility in step with the first.
            quickPanel2.Visible = quickKeyPanel.Visible;
        }

        private void chkSummaryTab_CheckedChanged(object sender, EventArgs e) {
            bool summ = chkSummaryTab.Checked;
            // names is indexed by the same position as the tab pages.
            names[tabControl1.SelectedIndex].summaryTab = summ;
        }

        //Misc

        private void button12_Click_1(object sender, EventArgs e) {
            // Spherical and Toric items share calcVertex, with the type carried in Tag. A submenu
            // lists distances, with the current one checked.
            EventHandler eventHandler = new EventHandler(calcVertex);
            ContextMenu insertMenu = new ContextMenu();
            MenuItem FnRx = new MenuItem("Spherical", eventHandler);
            FnRx.Tag = MedComp.vertType.Spherical;
            insertMenu.MenuItems.Add(FnRx);
            MenuItem cLRx = new MenuItem("Toric", eventHandler);
            cLRx.Tag = MedComp.vertType.Toric;
            insertMenu.MenuItems.Add(cLRx);

            MenuItem distance = new MenuItem("Vertex Distance: " + vertexdistance.ToString() + " mm");
            // Offers 10 through 33 mm inclusive.
            for (int i = 10; i < 34; i++) {
                MenuItem mi = new MenuItem(i.ToString(), new EventHandler(setVertexDistance));
                if (vertexdistance == i) mi.Checked = true;
                distance.MenuItems.Add(mi);
            }
            insertMenu.MenuItems.Add(distance);

            insertMenu.Show(btnVertexCalc, new Point(0, 0));
        }

        private void setVertexDistance(object sender, EventArgs e) {
            // Parses the clicked item's text back into vertexdistance. The texts come from the
            // loop above, so they are always integers.
            int.TryParse(((MenuItem)sender).Text, out vertexdistance);
        }

        private void calcVertex(object sender, EventArgs e) {
            MenuItem me = (MenuItem)sender;
            MedComp.vertType vType = (MedComp.vertType)me.Tag;
            // sp_1 to sp_3 feed the OD lens fields and sp_11 to sp_13 feed the OS lens fields,
            // each with the distance appended. Sphere is always written; cylinder and axis only
            // when non-empty, so existing values otherwise stay.
            string[] dst = MedComp.calcVertex(new string[] { gbSPrx.Controls["sp_1"].Text, gbSPrx.Controls["sp_2"].Text, gbSPrx.Controls["sp_3"].Text, vertexdistance.ToString() }, vType);
            string[] nvdst = MedComp.calcVertex(new string[] { gbSPrx.Controls["sp_11"].Text, gbSPrx.Controls["sp_12"].Text, gbSPrx.Controls["sp_13"].Text, vertexdistance.ToString() }, vType);
            setCLVal2("CL_OD_SPHERE", dst[0]);
            if (!string.IsNullOrEmpty(dst[1])) setCLVal2("CL_OD_CYLINDER", dst[1]);
            if (!string.IsNullOrEmpty(dst[2])) setCLVal2("CL_OD_AXIS", dst[2]);
            setCLVal2("CL_OS_SPHERE", nvdst[0]);
            if (!string.IsNullOrEmpty(nvdst[1])) setCLVal2("CL_OS_CYLINDER", nvdst[1]);
            if (!string.IsNullOrEmpty(nvdst[2])) setCLVal2("CL_OS_AXIS", nvdst[2]);
        }

        private void clearSP_Click(object sender, EventArgs e) {
            if (CustomMessageBox.ShowBox("Are you sure?", "This will remove the currently displayed RX, are you sure?", new string[] { "Clear", "Cancel" }, 2) == 1) {
                // Empties only the current tab's SP entry, then re-runs the tab change handler to
                // refresh the display.
                editSPxml = editSPxml.updateXML("SP" + currentSPtab, "");
                tcSP_SelectedIndexChanged(null, null);
            }
        }

        private void btnClearCL_Click(object sender, EventArgs e) {
            if (CustomMessageBox.ShowBox("Are you sure?", "This will remove the currently displayed RX, are you sure?", new string[] { "Clear", "Cancel" }, 2) == 1) {
                // Displaying an empty string clears the lens prescription.
                displayCL("", false);
            }
        }
        #endregion QuickKeyButtons

        private void useEdr_CheckedChanged(object sender, EventArgs e) {
            // Both checkboxes reuse useABBConcise_CheckedChanged.
            useABBConcise_CheckedChanged(sender, null);
        }

        private void useDiv_CheckedChanged(object sender, EventArgs e) {
            useABBConcise_CheckedChanged(sender, null);
        }

        private void ImportCLRX1_Click(object sender, EventArgs e) {
            // Copies the first lens tab's prescription into the current tab, and does nothing on
            // tab 0. lastclindex1 and lastclindex2 are reset to -1 before the display.
            if (tcCL.SelectedIndex != 0) {
                string rx = editCLxml.getStrFromXML("CL0");
                lastclindex1 = -1;
                lastclindex2 = -1;
                displayCL(rx, false);
            }
        }

        private void ImportSPRX1_Click(object sender, EventArgs e) {
            if (tcSP.SelectedIndex != 0) {
                string rx = editSPxml.getStrFromXML("SP0");
                // Strips every ExtraInfo element name from the copied XML, so only prescription
                // values are carried over.
                foreach (string s in Enum.GetNames(typeof(MedComp.ExtraInfo)))
                    rx = rx.removeXML(s);
                MedComp.displaySpecRX(gbSPrx, rx);
            }
        }

        private void button12_Click_2(object sender, EventArgs e) {
            print();
        }

        private void billGridCtrl_target(object sender, EventArgs e) {
            
        }
        public System.Drawing.Color getCustBackColorColor() {
            return backColor.BackColor;
        }

        public System.Drawing.Color getCustAlphaColorColor() {
            return alphaColor.BackColor;
        }

        public System.Drawing.Font getCustFont() {
            // Built on first call from the style controls, where Popup flat style means a toggle
            // is on. While cuFont is non-null, the cached instance is returned.
            if (cuFont == null) {
                FontStyle fs = FontStyle.Regular;
                if (alphaBold.FlatStyle.Equals(FlatStyle.Popup)) {
                    fs |= FontStyle.Bold;
                }
                if (alphaItalic.FlatStyle.Equals(FlatStyle.Popup)) {
                    fs |= FontStyle.Italic;
                }
                cuFont = new Font(this.fontFamily.Text, Decimal.ToSingle(alphaSize.Value), fs);
            }
            return cuFont;
        }

        private void cmReOrderAll_Opening(object sender, System.ComponentModel.CancelEventArgs e) {

        }

        private void hidePanelsToolStripMenuItem_Click(object sender, EventArgs e) {
            // Toggles the item, then shows or hides every GroupBox on each tab except tp_pers and
            // tp_drug.
            hidePanelsToolStripMenuItem.Checked = !hidePanelsToolStripMenuItem.Checked;
            for (int i = 0; i < tabControl1.TabPages.Count; i++) {
                if (tabControl1.TabPages[i] == tp_pers || tabControl1.TabPages[i] == tp_drug) continue;
                for (int j = 0; j < tabControl1.TabPages[i].Controls.Count; j++)
                    if (tabControl1.TabPages[i].Controls[j] is GroupBox)
                        tabControl1.TabPages[i].Controls[j].Visible = !hidePanelsToolStripMenuItem.Checked;
            }
        }

        private void btnQKOff_Click(object sender, EventArgs e) {
            // Forwards to sendMSWord.
            sendMSWord(null, null);
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e) {
            // Checking this hides five lens options. If a hidden one was selected, selection moves
            // to clrxRadioToric; otherwise the lens display is redrawn directly. Unchecking
            // re-shows four options, since clrxScleral is governed by radioButton3.
            if (radioButton4.Checked) {
                clrxRadioMulti.Visible = false;
                clrxRadioMultiToric.Visible = false;
                clrxGasPerm.Visible = false;
                clrxScleral.Visible = false;
                clrxRadioBi.Visible = false;
                if (clrxRadioMulti.Checked || clrxRadioMultiToric.Checked || clrxGasPerm.Checked || clrxScleral.Checked || clrxRadioBi.Checked) clrxRadioToric.Checked = true;
                else reDrawCL(radioButton4, e);
            }
            else {
                clrxRadioMulti.Visible = true;
                clrxGasPerm.Visible = true;
                clrxRadioMultiToric.Visible = true;
                clrxRadioBi.Visible = true;
            }
        }

        private void radioButton5_CheckedChanged(object sender, EventArgs e) {

        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e) {
            // Scleral is visible only with radioButton3. If it is hidden while selected, selection
            // falls back to spherical; otherwise checking radioButton3 redraws.
            clrxScleral.Visible = radioButton3.Checked;
            if (!clrxScleral.Visible && clrxScleral.Checked)
                clrxRadioSph.Checked = true;
            else if (radioButton3.Checked) {
                reDrawCL(sender, e);
            }
        }

        private void jumpToFieldMI_Click(object sender, EventArgs e) {
            // Opens the jump-to-field dialog for this page.
            Callaren.recPage_jumpToField.show(this);
        }
    }
}
