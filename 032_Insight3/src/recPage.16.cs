/*
	DESC: Main Medical History Page.
*/
namespace Insight3 {
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage {

        /**<summary>Shows a popup menu listing the codes of the focused text box. ICD-10 codes are listed with their converted text.</summary>
         */
        private void displayCodeEH(object sender, System.EventArgs e) {
            // current_focus is shared across all NORMETO text boxes, so the Focused check makes
            // sure the menu only opens for the box that still has focus when the command runs.
            if(normeto.libs.NORMETOTextBox.current_focus != null && normeto.libs.NORMETOTextBox.current_focus.Focused) {
                // By default the menu lists the code text the selectable-item utilities return for
                // the focused box.
                string[] codes = normeto.opti.utilities.SelectableItem.getCodeArrayText(normeto.libs.NORMETOTextBox.current_focus);
                // The one box named "mc_" followed by -44 replaces that list with the raw codes,
                // and each code gets its converted text in brackets, so a code X is shown as "X
                // [converted text]".
                if(normeto.libs.NORMETOTextBox.current_focus.Name == "mc_" + (-44).ToString()) {
                    codes = normeto.opti.utilities.SelectableItem.getCodeArray(normeto.libs.NORMETOTextBox.current_focus);
                    if(codes == null || codes.Length == 0) return;
                    // The array is changed in place, and the null or empty check just above makes
                    // this loop safe.
                    for(uint i = 0; i < codes.Length; i++) codes[i] += " [" + normeto.opti.utilities.SelectableItem.convertLang(codes[i]) + "]";
                }
                // This second check covers the default path, where no codes means no menu is
                // shown.
                if(codes == null || codes.Length == 0) return;
                // Items are added as plain text and no click handler is attached here, so choosing
                // one does nothing.
                System.Windows.Forms.ContextMenu cm = new System.Windows.Forms.ContextMenu();
                for(uint i = 0; i < codes.Length; i++) cm.MenuItems.Add(codes[i]);
                // The menu opens at the text box's left edge, just below it, because the y offset
                // equals the box height.
                cm.Show(normeto.libs.NORMETOTextBox.current_focus, new System.Drawing.Point(0, normeto.libs.NORMETOTextBox.current_focus.Height));
            }
        }

        /**<summary>Toggles the highlighting of abnormal values when called from the menu, and colors the controls on the record tabs:
         * values that differ from their default are shown in red, all others in black.
         * </summary>*/
        private void highliteAbnormal_Click(object sender, System.EventArgs e) {
            // A null sender recolors the controls with the current highlitepast value, without
            // toggling the setting or saving it.
            if (sender != null) {
                System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)sender;
                mi.Checked = !mi.Checked;
                highlitepast = mi.Checked; //Apply the new selection to what we use in future.
                // The new choice is saved under "HighliteMedRec" so it is kept for later sessions.
                normeto.libs.NORMETOAdmin.setBoolIniValue("HighliteMedRec", highlitepast);
            }

            // Only direct children of each tab page are checked, so controls nested inside panels
            // or group boxes keep their color.
            for (int i = 0; i < tabControl1.TabPages.Count; i++) {
                for (int j = 0; j < tabControl1.TabPages[i].Controls.Count; j++) {
                    if (tabControl1.TabPages[i].Controls[j] is normeto.libs.NORMETOListTextBox) {
                        normeto.libs.NORMETOListTextBox cntb = (normeto.libs.NORMETOListTextBox)tabControl1.TabPages[i].Controls[j];
                        // Red needs single-line, non-empty text that differs from the string of
                        // f9s[0][0]. If f9s[0][0] is "Normal" and the text is "Abnormal", the box
                        // turns red. Multiline boxes, and boxes without an f9s default, are always
                        // black.
                        if (highlitepast
                            && !string.IsNullOrEmpty(cntb.Text) && !cntb.Multiline && cntb.f9s != null && cntb.f9s.Length > 0 && cntb.f9s[0].Length > 0
                            && cntb.f9s[0][0] != null && cntb.f9s[0][0].ToString() != cntb.Text) cntb.ForeColor = System.Drawing.Color.Red;
                        else cntb.ForeColor = System.Drawing.Color.Black;

                    } else if (tabControl1.TabPages[i].Controls[j] is normeto.libs.NORMETOCheckBox) {
                        // A checked check box counts as abnormal and turns red, with no default to
                        // compare against.
                        if (highlitepast && ((System.Windows.Forms.CheckBox)tabControl1.TabPages[i].Controls[j]).Checked) 
                            tabControl1.TabPages[i].Controls[j].ForeColor = System.Drawing.Color.Red;
                        else
                            tabControl1.TabPages[i].Controls[j].ForeColor = System.Drawing.Color.Black;

                    } else if (tabControl1.TabPages[i].Controls[j] is normeto.libs.NORMETONumericUpDown) {
                        // Red needs a MedCompControlHelp Tag with a non-null f8val whose string
                        // differs from the shown text. For example, an f8val of 0 with the text
                        // "5" turns red.
                        if (highlitepast && tabControl1.TabPages[i].Controls[j].Tag is normeto.libs.MedCompControlHelp && ((normeto.libs.MedCompControlHelp)tabControl1.TabPages[i].Controls[j].Tag).f8val != null
                            && !string.Equals(((normeto.libs.MedCompControlHelp)tabControl1.TabPages[i].Controls[j].Tag).f8val.ToString(), tabControl1.TabPages[i].Controls[j].Text))
                            tabControl1.TabPages[i].Controls[j].ForeColor = System.Drawing.Color.Red;
                        else
                            tabControl1.TabPages[i].Controls[j].ForeColor = System.Drawing.Color.Black;
                    }
                }
            }
        }

        /**<summary>Prints the active tab in large landscape. When the menu item mentions a header, the location's invoice view and company logo are printed too.</summary>
         * <param name="sender">Usually the menu item that asks for the landscape print.</param>
         * <param name="e">The event arguments.</param>
         */
        private void printLandscapeLarge_Click(object sender, System.EventArgs e) {
            normeto.libs.Invoice_View invvw = null;
            byte[] comp_logo = null;
            // The menu text is lowercased first, so "Header" or "HEADER" also adds the header.
            if (sender is System.Windows.Forms.MenuItem && ((System.Windows.Forms.MenuItem)sender).Text.ToLower().Contains("header")) {
                invvw = admin.getInvoiceView(admin.locid);
                // The logo is looked up by the invoice view's location, not directly by
                // admin.locid.
                comp_logo = admin.getCompLogo(invvw.locid);
            }
            normeto.libs.AuditLog_RecordAction.AddWrapper log = null;
            string patName = this.getPatName(out log);
            // An audit entry is added before either branch runs, so it is recorded even if nothing
            // gets printed.
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(log, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
            // onTop decides whether the page prints from tabControl1 or from tabControl2.
            if (this.onTop) {
                // Scrolling back to the top makes printing start at the tab's origin instead of
                // the scrolled view.
                this.tabControl1.SelectedTab.AutoScrollPosition = new System.Drawing.Point(0, 0);
                // The birthday lookup takes log by ref, and a print audit entry is added again
                // right after it.
                System.Nullable<System.DateTime> dob = this.admin.getPatBday(this.acctid, ref log);
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(log, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                Callaren.recPage_print printPage = new Callaren.recPage_print(this.tabControl1, this.tabControl1.SelectedTab.Text, patName, this.providerCmbBx.Text, this.mrStartDateTimeTB.Text, 1f, dob, invvw, comp_logo);
                System.Collections.Generic.List<normeto.libs.AuditLog_RecordAction.AddWrapper> auditLogs;
                this.getAuditLogsForDisplayedData(null, out auditLogs);
                mainPage_win.print(new System.Drawing.Printing.PrintPageEventHandler(printPage.PrintPage), true, true, this.admin.getPrinterSettings(), auditLogs);
            } else {
                // If tabControl2 has no selected tab, the method returns without printing.
                if (this.tabControl2.SelectedTab == null)
                    return;
                this.tabControl2.SelectedTab.AutoScrollPosition = new System.Drawing.Point(0, 0);
                System.Nullable<System.DateTime> dob = this.admin.getPatBday(this.acctid, ref log);
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(log, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                Callaren.recPage_print printPage = new Callaren.recPage_print(this.tabControl2, this.tabControl2.SelectedTab.Text, patName, this.providerCmbBx.Text, this.mrStartDateTimeTB.Text, 1f, dob, invvw, comp_logo);
                System.Collections.Generic.List<normeto.libs.AuditLog_RecordAction.AddWrapper> auditLogs;
                this.getAuditLogsForDisplayedData(null, out auditLogs);
                mainPage_win.print(new System.Drawing.Printing.PrintPageEventHandler(printPage.PrintPage), true, true, this.admin.getPrinterSettings(), auditLogs);
            }
        }

        /// <summary>
        /// The key is taken from the item's Tag. The inverse of the new Checked state is saved, so
        /// checking the item saves false. If the Tag is not a string, the item only toggles and
        /// nothing is saved.
        /// </summary>
        private void menuItemSetInINI(object sender, System.EventArgs e) {
            System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)sender;
            mi.Checked = !mi.Checked;
            if (mi.Tag is string)
                normeto.libs.NORMETOAdmin.setBoolIniValue((string)mi.Tag, !mi.Checked);
        }

        private void menuItemLoadAllTabs_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)sender;
            mi.Checked = !mi.Checked;
            // Unlike menuItemSetInINI, this saves the Checked state as it is.
            normeto.libs.NORMETOAdmin.setBoolIniValue("Records_PageOption_LoadAllTabs", mi.Checked);
        }
        private void printToPDFHideBlanksMI_Click(object sender, System.EventArgs e) {
            // Passes the same sender and arguments on to printToPDF.
            this.printToPDF(sender, e);
        }
	}
}
