/*
 * Event handlers for the patient record page: quick-key buttons, the vertex calculator menu,
 * clearing and importing spectacle (SP) and contact lens (CL) prescriptions, billing insertion,
 * contact lens type options, custom font and colour getters, and panel hiding. Several quick keys
 * call secretSave before opening a separate history or list window for the same admin and acctid.
 * Most other handlers read or write form controls and the editSPxml and editCLxml strings, then
 * redraw through displayCL, displaySpecRX or the tab selection handler.
 */
using normeto.libs;
using normeto.opti.utilities;
using Callaren;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Versioning;
using System.Windows.Forms;

namespace Insight3 {
    /// <summary>
    /// This class hangs on each patient.
    /// </summary>
    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, NORMETO_Interface.IRecPage {

        /// <summary>
        /// Passes (false, true) to secretSave before opening the list. diagStatusXML is passed in
        /// and also receives the out value, so the list's returned status replaces the field.
        /// </summary>
        private void btnQKDiag_Click(object sender, EventArgs e) {
            secretSave(false, true);
            repPage_diagList.show(admin, acctid, getMedRecDate(),
                                      diagStatusXML, out diagStatusXML, false, false, true);
        }

        private void btnQKDrug_Click(object sender, EventArgs e) {
            secretSave(false);
            new recPage_medHist(admin, acctid, editDate).Show();
        }

        /// <summary>
        /// The external quick key reuses the summary button handler, passing null for both sender
        /// and args.
        /// </summary>
        private void btnQKExtern_Click(object sender, EventArgs e) {
            btnSummary_Click(null, null);
        }

        /// <summary>
        /// Unlike the diagnosis, drug and RX keys, no secretSave call comes before this window or
        /// the procedure history below.
        /// </summary>
        private void btnQKObs_Click(object sender, EventArgs e) {
            repPage_obsList.show(admin, acctid);
        }

        private void btnQKProc_Click(object sender, EventArgs e) {
            new recPage_procHist(admin, acctid, tabControl1, billing).Show();
        }

        /// <summary>
        /// Each of the three loads returns its own audit wrapper through an out parameter, and all
        /// three are handed to the RX history constructor. loadRX is passed in as its callback, and
        /// the drsIncludingInactive field is refreshed with getAllEmps(false) first.
        /// </summary>
        private void btnQKRX_Click(object sender, EventArgs e) {
            secretSave(false);
            AuditLog_RecordAction.AddWrapper wrapper1 = null;
            var frPg = admin.getFramePageData(acctid, out wrapper1);
            AuditLog_RecordAction.AddWrapper wrapper2 = null;
            var rxs = admin.getMedCompRX(acctid, out wrapper2);
            AuditLog_RecordAction.AddWrapper wrapper3 = null;
            var orders = admin.getContOrders(acctid, out wrapper3);
            drsIncludingInactive = admin.getAllEmps(false);
            new recPage_rxHis(rxs, drsIncludingInactive, frPg, orders, new EventHandler(loadRX),
                                                            wrapper2, wrapper1, wrapper3);
        }

        private void btnQKTask_Click(object sender, EventArgs e) {
            string desc = null;
            // Other code can call this handler with a string as sender, which becomes the task
            // description. A normal click leaves desc null.
            if (sender is string)
                desc = (string)sender;
            new viewTasks(admin, acctid, null, new EventHandler(viewReminder), desc).Show();
        }

        private void quickKeyPanel_VisibleChanged(object sender, EventArgs e) {
            // Keeps quickPanel2 visible exactly when quickKeyPanel is visible.
            quickPanel2.Visible = quickKeyPanel.Visible;
        }

        private void chkSummaryTab_CheckedChanged(object sender, EventArgs e) {
            var chk = chkSummaryTab.Checked;
            // names is indexed by the selected tab index, so it needs an entry for every page of
            // tabControl1.
            names[tabControl1.SelectedIndex].summaryTab = chk;
        }

        /// <summary>
        /// Spherical and Toric both route to calcVertex, which reads the vertType from Tag. The
        /// submenu lists distances 10 through 33 mm, since the loop stops before 34, and ticks the
        /// current one. With vertexdistance 12 the header reads "Vertex Distance: 12 mm" and item
        /// "12" is checked.
        /// </summary>
        private void button12_Click_1(object sender, EventArgs e) {
            var v = new EventHandler(calcVertex);
            ContextMenu CM = new ContextMenu();
            MenuItem MI = new MenuItem("Spherical", v);
            MI.Tag = MedComp.vertType.spherical;
            CM.MenuItems.Add(MI);
            MI = new MenuItem("Toric", v);
            MI.Tag = MedComp.vertType.toric;
            CM.MenuItems.Add(MI);
            var tMI = new MenuItem("Vertex Distance: " + vertexdistance.ToString() + " mm");
            for (int i = 10; i < 34; i++) {
                var tVal = new MenuItem(i.ToString(), new EventHandler(setVertexDistance));
                if (vertexdistance == i) tVal.Checked = true;
                tMI.MenuItems.Add(tVal);
            }
            CM.MenuItems.Add(tMI);
            CM.Show(btnVertexCalc, new Point(0, 0));
        }

        private void setVertexDistance(object sender, EventArgs e) {
            // The submenu items carry only the numbers 10 to 33, so parsing the item text yields
            // the chosen distance.
            int.TryParse(((MenuItem)sender).Text, out vertexdistance);
        }

        /// <summary>
        /// OD values come from sp_1 to sp_3 and OS values from sp_11 to sp_13, each followed by the
        /// vertex distance as a fourth element. Index 0 of each result is the sphere, 1 the
        /// cylinder and 2 the axis.
        /// </summary>
        private void calcVertex(object sender, EventArgs e) {
            var MI = (MenuItem)sender;
            MedComp.vertType vert = (MedComp.vertType)MI.Tag;
            var od = MedComp.calcVertex(new string[]{gbSPrx.Controls["sp_1"].Text,
                gbSPrx.Controls["sp_2"].Text,
                gbSPrx.Controls["sp_3"].Text,vertexdistance.ToString()}, vert);
            var os = MedComp.calcVertex(new string[]{gbSPrx.Controls["sp_11"].Text,
                gbSPrx.Controls["sp_12"].Text,
                gbSPrx.Controls["sp_13"].Text,vertexdistance.ToString()}, vert);

            setCLVal2("CL_OD_SPHERE", od[0]);
            // The sphere is always written, but the cylinder and axis only when non-empty, so
            // existing CL cylinder and axis values stay when the calculation returns none.
            if (!string.IsNullOrEmpty(od[1])) setCLVal2("CL_OD_CYLINDER", od[1]);
            if (!string.IsNullOrEmpty(od[2])) setCLVal2("CL_OD_AXIS", od[2]);

            if (!string.IsNullOrEmpty(os[1])) setCLVal2("CL_OS_CYLINDER", os[1]);
            if (!string.IsNullOrEmpty(os[2])) setCLVal2("CL_OS_AXIS", os[2]);
            setCLVal2("CL_OS_SPHERE", os[0]);
        }

        private void clearSP_Click(object sender, EventArgs e) {
            // Continues only when ShowBox returns 1. Any other result leaves the RX untouched.
            if (CustomMessageBox.ShowBox("Are you sure?", "This will remove the currently displayed RX, are you sure?", new string[] { "Clear", "Cancel" }) != 1) return;
            // Blanks the node for the current tab, for example "SP2" when currentSPtab is 2, then
            // reruns the tab selection handler so the form shows the cleared RX.
            editSPxml = CNIcomponent.updateXML(editSPxml, "SP" + currentSPtab, "");
            tcSP_SelectedIndexChanged(null, null);
        }

        private void btnClearCL_Click(object sender, EventArgs e) {
            if (CustomMessageBox.ShowBox("Are you sure?", "This will remove the currently displayed RX, are you sure?", new string[] { "Clear", "Cancel" }) != 1) return;
            // An empty XML string redisplays the contact lens RX as blank.
            displayCL("", false);
        }

        private void billAdd_target(object sender, BillingAddEventArgs e) {
            if (e == null) return;
            if (e.billWrap == null) return;
            FieldWrapper fw1 = null;
            // The chain of guards returns quietly unless a billing grid field with a
            // BillingGridControl exists on tabControl1.
            if (!MedComp.getFieldWrap(fields, tabControl1, Field.FieldType.billingGridField,
                null, null, null, true, null, out fw1)) return;
            if (fw1 == null) return;
            if (fw1.field == null || fw1.ctrl == null) return;
            if (!(fw1.ctrl is BillingGridControl)) return;
            var entryCtrl = (BillingGridControl)fw1.ctrl;
            var ls = new List<BillingWrapper>();
            ls.Add(e.billWrap);
            // The single wrapper is appended as a one-item list, and fieldTextChanged is then
            // raised on BillGF to register the change.
            entryCtrl.addBillWrapList(ls);
            fieldTextChanged(entryCtrl.BillGF, new EventArgs());
        }

        private void useEdr_CheckedChanged(object sender, EventArgs e) {
            // Both checkboxes reuse the concise abbreviation handler, passing their own sender and
            // null args.
            useABBConcise_CheckedChanged(sender, null);
        }

        private void useDiv_CheckedChanged(object sender, EventArgs e) {
            useABBConcise_CheckedChanged(sender, null);
        }

        private void billGridCtrl_target(object sender, EventArgs e) {
        }

        private void ImportCLRX1_Click(object sender, EventArgs e) {
            // Copies the first tab's RX (CL0) into the current view. It does nothing when the
            // first tab itself is selected.
            if (tcCL.SelectedIndex != 0) {
                var xml1 = CNIcomponent.getStrFromXML(editCLxml, "CL0");
                lastclindex1 = -1;
                lastclindex2 = -1;
                displayCL(xml1, false);
            }
        }

        private void ImportSPRX1_Click(object sender, EventArgs e) {
            if (tcSP.SelectedIndex != 0) {
                var xml1 = CNIcomponent.getStrFromXML(editSPxml, "SP0");
                // Strips every element named in MedComp.ExtraInfo from the copied SP0 XML, so only
                // the prescription values are carried into the current tab.
                foreach (string s in Enum.GetNames(typeof(MedComp.ExtraInfo)))
                    xml1 = CNIcomponent.removeXML(xml1, s);
                MedComp.displaySpecRX(gbSPrx, xml1);
            }
        }

        private void button12_Click_2(object sender, EventArgs e) {
            this.print();
        }

        public Color getCustBackColorColor() {
            return this.backColor.BackColor;
        }
        public Color getCustAlphaColorColor() {
            return this.alphaColor.BackColor;
        }

        public Font getCustFont() {
            // The font is built once and cached in cuFont. A Popup FlatStyle on alphaBold or
            // alphaItalic adds that style. While cuFont stays non-null, later changes to these
            // controls are not re-read.
            if (this.cuFont == null) {
                FontStyle fs = FontStyle.Regular;
                if (this.alphaBold.FlatStyle.Equals(FlatStyle.Popup)) {
                    fs = fs | FontStyle.Bold;
                }
                if (this.alphaItalic.FlatStyle.Equals(FlatStyle.Popup)) {
                    fs = fs | FontStyle.Italic;
                }
                this.cuFont = new Font(this.fontFamily.Text, (float)this.alphaSize.Value, fs);
            }
            return this.cuFont;
        }

        private void cmReOrderAll_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void hidePanelsToolStripMenuItem_Click(object sender, EventArgs e) {
            hidePanelsToolStripMenuItem.Checked = !hidePanelsToolStripMenuItem.Checked;
            // Shows or hides each GroupBox placed directly on every tab except tp_pers and
            // tp_drug. GroupBoxes nested inside other containers are not touched.
            for (int i = 0; i < tabControl1.TabPages.Count; i++) {
                if (tabControl1.TabPages[i] == tp_pers || tabControl1.TabPages[i] == tp_drug) continue;
                for (int j = 0; j < tabControl1.TabPages[i].Controls.Count; j++) {
                    if (tabControl1.TabPages[i].Controls[j] is GroupBox) {
                        tabControl1.TabPages[i].Controls[j].Visible =
                            !hidePanelsToolStripMenuItem.Checked;
                    }
                }
            }
        }

        private void btnQKOff_Click(object sender, EventArgs e) {
            sendMSWord(null, null);
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e) {
            // Hides five lens-type options. If one of them was selected, selection moves to toric;
            // otherwise the CL display is redrawn here.
            if (radioButton4.Checked) {
                clrxRadioMulti.Visible = false;
                clrxRadioMultiToric.Visible = false;
                clrxGasPerm.Visible = false;
                clrxScleral.Visible = false;
                clrxRadioBi.Visible = false;
                if (clrxRadioMulti.Checked || clrxRadioMultiToric.Checked ||
                    clrxGasPerm.Checked || clrxScleral.Checked ||
                clrxRadioBi.Checked) {
                    clrxRadioToric.Checked = true;
                } else {
                    reDrawCL(radioButton4, e);
                }
            } else {
                // clrxScleral is not shown again here, because its visibility follows radioButton3
                // in the handler below.
                clrxRadioMulti.Visible = true;
                clrxGasPerm.Visible = true;
                clrxRadioMultiToric.Visible = true;
                clrxRadioBi.Visible = true;
            }
        }

        private void radioButton5_CheckedChanged(object sender, EventArgs e) {
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e) {
            clrxScleral.Visible = radioButton3.Checked;
            // Scleral can be chosen only while radioButton3 is checked. If it gets hidden while
            // selected, spherical is chosen instead and no redraw happens here.
            if (!clrxScleral.Visible && clrxScleral.Checked) {
                clrxRadioSph.Checked = true;
                return;
            }
            if (!radioButton3.Checked)
                return;
            reDrawCL(sender, e);
        }

        private void jumpToFieldMI_Click(object sender, EventArgs e) {
            recPage_jumpToField.show(this);
        }

    }
}
