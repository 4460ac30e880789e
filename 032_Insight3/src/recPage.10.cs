/*
 * Hosts a patient-record page whose partial class here covers teardown, tab painting,
 * e-prescribing, emailing the record as a PDF, contact-lens value copying and linked-field
 * propagation. Dispose releases per-instance data, clears static members and shared pop-up
 * controls that outlive one page, and removes menu items the page added to the host menu, sending
 * UI work to the main page's thread with UIThreadInvokeSync. The eprescribe path runs the external
 * scripts and then eprescribeReturn, which compares the saved CCR with the current one and copies
 * new medication orders into the drug fields. fieldLinkData and fieldLinkDataEnter work as a pair:
 * the enter handler records a control's text so the link handler can tell whether it changed.
 */
using System.Windows.Forms;

namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        /// <summary>
        /// Items are cast to recPage.MedCompExpando and disposed one by one in Dispose.
        /// </summary>
        private System.Collections.Generic.List<dynamic> mcExpandos;
        private dynamic mcExpando;
        /// <summary>
        /// Static, so it is shared by every recPage instance; Dispose clears it rather than
        /// dropping it.
        /// </summary>
        private static System.Collections.Generic.List<Control> editRecsSelectedFields;
        private System.Windows.Forms.RadioButton useEdr;
        private System.Windows.Forms.RadioButton useDiv;
        /// <summary>
        /// Passed as the local patient ID when the e-prescribe web service is queried, and given to
        /// the medication list before orders are added.
        /// </summary>
        private int acctid = 0;
        private System.Windows.Forms.RadioButton useCLX;
        normeto.libs.Billing[] billing = null;
        /// <summary>
        /// These jagged string arrays are only released in this part of the class, by being set to
        /// null in Dispose.
        /// </summary>
        private string[][] clmans = null;
        private string[][] clmats = null;
        private string[][] clnotes = null;
        private string[][] patProRef = null;
        private string[][] patOtherRef = null;
        private string[][] patPrimCare = null;
        private string[][] clseries = null;
        ContextMenu cm = new ContextMenu();
        normeto.libs.Company company;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Picks which "CL" section of editCLxml the equals button updates; with a value of 2 the
        /// section is "CL2".
        /// </summary>
        private int currentCLtab = 0;
        /// <summary>
        /// Filled once by readAllScriptFree in eprescribe and kept for later calls; its first two
        /// entries are overwritten with the employee's login each time.
        /// </summary>
        private string[] dat;
        normeto.libs.DiagCode[] dc = null;
        normeto.libs.Employee[] drs = null;
        /// <summary>
        /// Set to the index of the blank drug box just before updateMedication is invoked for an
        /// order.
        /// </summary>
        int drugnum = -1;
        public string editCLxml;
        public string editSPxml;
        private System.Windows.Forms.MenuItem EHR_SettingsMI;
        private string EmailAttachment;
        private string EmailBody;
        private string EmailFromAddr;
        private string EmailFromName;
        /// <summary>
        /// Reset to false whenever a new email is prepared in emailEHR.
        /// </summary>
        private bool emailsent;
        private string EmailSubject;
        private System.Windows.Forms.Timer everyMin;
        normeto.libs.F9s[] f9s = null;
        /// <summary>
        /// Text a control held when it was entered, set by fieldLinkDataEnter and compared by
        /// fieldLinkData to skip links when nothing changed.
        /// </summary>
        private string field_data_enter;
        normeto.libs.Field[] fields = null;
        /// <summary>
        /// Static like focusItem and p, so Dispose sets it to null to avoid keeping a closed page's
        /// controls reachable.
        /// </summary>
        private static System.Windows.Forms.GroupBox gb;
        private System.Collections.Generic.List<MenuItem> importMachsMI = null;
        /// <summary>
        /// Controls already visited in the current chain of linked-field updates; see
        /// fieldLinkData.
        /// </summary>
        private System.Collections.ArrayList linkAL = null;
        private System.Windows.Forms.MenuItem menuItem14;
        normeto.libs.RecTabPage[] names = null;
        /// <summary>
        /// True when the top tab strip is active; it decides which strip's selected tab is painted
        /// yellow and which way F5 switches.
        /// </summary>
        bool onTop = false;
        /// <summary>
        /// The CCR captured before e-prescribing; eprescribeReturn only syncs changes when it is
        /// not null.
        /// </summary>
        private string original_ccr;
        private static System.Drawing.Point p;
        normeto.libs.FieldPage[] pages = null;
        normeto.libs.Patient pat;
        private recPage_edit rpe;
        private recPage_pres_view rppv;
        private Callaren.recPage_savedTabs rst;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabControl tabControl2;
        public System.Windows.Forms.TabControl tcSP;
        private System.Windows.Forms.Label top_name;
        private System.Windows.Forms.TabPage tp_arra;
        private System.Windows.Forms.TabPage tp_drug;
        private System.Windows.Forms.RadioButton useABBConcise;
        private string userguiid;
        private System.Windows.Forms.RadioButton useWIS;
        private System.Windows.Forms.RadioButton useOGP;

        System.Collections.Generic.List<normeto.libs.FieldWrapper> fieldWrapFidSortedList;

        System.Windows.Forms.Form mp; //mainpage
        normeto.libs.ClinicalDecision[] cds;
        private System.Windows.Forms.MenuItem ppsMI;
        protected override System.Windows.Forms.MenuItem PpsMI { get; set; }

        private System.Windows.Forms.MenuItem jumpToFieldMI;
        private System.Windows.Forms.MenuItem uploadSocCcdMI;
        private System.Windows.Forms.ToolTip toti;
        private normeto.libs.Billing_Mod[] billmods;

        static Control focusItem;

        private System.Threading.Timer noahTimer;
        private System.IO.FileSystemWatcher noahImportFile;
        private System.IO.FileSystemWatcher watchForDicom;

        private System.Data.OleDb.OleDbConnection _selectConnection;
        private clinicalDecisionSupport cdsupport;
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<normeto.libs.ClinicalDecision>> ClinicalHelpMC;
        private System.Windows.Forms.ToolTip promptDiagList_tt;

        /// <summary>
        /// Tears down the page in a fixed order: instance data and shared static state first, then
        /// pop-ups and menu items, then components, child controls and the base class. Every touch
        /// of a shared control or form goes through UIThreadInvokeSync on the main page control, so
        /// this can run from a non-UI thread. Layout on mp is suspended before the teardown and
        /// resumed only after base.Dispose, so the host does not relayout for each removed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ClinicalHelpMC != null)
            {
                ClinicalHelpMC.Clear();
            }

            if (toti != null)
                toti.Dispose();

            if (promptDiagList_tt != null)
                promptDiagList_tt.Dispose();

            if (top_name != null)
                top_name.Focus();  // this is to push the focus off of the recpage_fingerprint that is an active control (MUST BE A LABEL THAT CAN HAVE FOCUS)

            // Disposing the timer is wrapped in a try so a failure here does not stop the rest of
            // the teardown.
            if (noahTimer != null)
            {
                try
                {
                    noahTimer.Dispose();
                    noahTimer = null;
                }
                catch (System.Exception) { }
            }

            // The list is static, so it is cleared in place for the next page rather than set to
            // null.
            if (editRecsSelectedFields != null)
                editRecsSelectedFields.Clear();

            editCLxml = null;
            editSPxml = null;
            gb = null;
            focusItem = null;

            // Static focus tracking would otherwise keep a reference into this page after it
            // closes.
            normeto.libs.NORMETOTextBox.current_focus = null;

            // The list text box's context menu, list box and the handwriting control are static
            // and shared, so they are emptied and detached from this page's controls instead of
            // being disposed with it.
            if (normeto.libs.NORMETOListTextBox.cm != null)
            {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    normeto.libs.NORMETOListTextBox.cm.Items.Clear();

                    if (normeto.libs.NORMETOListTextBox.cm.Parent != null)
                        normeto.libs.NORMETOListTextBox.cm.Parent.Controls.Remove(normeto.libs.NORMETOListTextBox.cm);
                }));
            }

            if (normeto.libs.NORMETOListTextBox.lb != null)
            {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    normeto.libs.NORMETOListTextBox.lb.Items.Clear();

                    if (normeto.libs.NORMETOListTextBox.lb.Parent != null)
                        normeto.libs.NORMETOListTextBox.lb.Parent.Controls.Remove(normeto.libs.NORMETOListTextBox.lb);
                }));
            }

            if (NORMETOTabletTextBox.handWriting != null)
            {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    if (NORMETOTabletTextBox.handWriting.Parent != null)
                        NORMETOTabletTextBox.handWriting.Parent.Controls.Remove(NORMETOTabletTextBox.handWriting);
                }));
            }

            pat = null;
            company = null;
            patProRef = null;
            patOtherRef = null;
            patPrimCare = null;
            cds = null;
            // Menu items, fields and pages are each disposed before their collection reference is
            // dropped.
            if (importMachsMI != null)
            {
                foreach (MenuItem mi in importMachsMI)
                    VelteRix.BasicUtilities.Dispose(mi);
            }
            importMachsMI = null;
            clmans = null;
            clseries = null;
            clmats = null;
            clnotes = null;
            drs = null;
            if (fields != null)
            {
                foreach (var field in fields)
                    VelteRix.BasicUtilities.Dispose(field);
            }
            fields = null;
            if (pages != null)
            {
                foreach (var page in pages)
                    VelteRix.BasicUtilities.Dispose(page);
            }
            pages = null;
            f9s = null;
            names = null;
            billing = null;
            billmods = null;
            dc = null;
            // Each wrapper keeps both a Field and its control; both are disposed and unlinked so
            // the wrapper no longer holds them.
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(fieldWrapFidSortedList))
            {
                foreach (var fieldWrapper in fieldWrapFidSortedList)
                {
                    VelteRix.BasicUtilities.Dispose(fieldWrapper.field);
                    fieldWrapper.field = null;
                    VelteRix.BasicUtilities.Dispose(fieldWrapper.ctrl);
                    fieldWrapper.ctrl = null;
                }
            }
            fieldWrapFidSortedList = null;

            //important - we need to turn this off so that we aren't processing potentially lots of events when
            //            this case frees up some Cpu resources to do so
            if (noahImportFile != null)
                noahImportFile.EnableRaisingEvents = false;

            // Closing the decision-support window runs on the UI thread; any exception is
            // swallowed so teardown continues.
            if (cdsupport != null) 
            {
                try
                {
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                    {
                        cdsupport.Close();
                    }));
                }
                catch (System.Exception) { }
            }

            // These Callaren forms keep static state, which is reset here so the next page starts
            // clean.
            Callaren.EHRForm.clear();
            Callaren.repPage_MedAdd.clear();
            Callaren.OrderResultGroupForm.clear();
            Callaren.recPage_jumpToField.clear();

            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(mcExpandos))
            {
                for (int counter = 0; counter < mcExpandos.Count; counter++)
                {
                    ((recPage.MedCompExpando)mcExpandos[counter]).Dispose();
                    mcExpandos[counter] = null;
                }
                mcExpandos.Clear();
            }
            VelteRix.BasicUtilities.Dispose(mcExpando);
            mcExpando = null;

            // Each host menu is looked up on the UI thread into a local variable, and the page's
            // own item is removed from it only when both the menu and the item exist.
            if (mh != null)
            {
                MenuItem printOptionsMI = null;
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    printOptionsMI = ((normeto.libs.Interface.IMenuHolder)mh).getMenuItem(new System.Collections.Generic.List<string> { "File", "Print Options" });
                }));
                if (printOptionsMI != null && ppsMI != null)
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                    {
                        printOptionsMI.MenuItems.Remove(PpsMI);
                    }));

                MenuItem supportMI = null;
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    supportMI = ((normeto.libs.Interface.IMenuHolder)mh).getMenuItem(new System.Collections.Generic.List<string> { "Support" });
                }));
                if (supportMI != null && jumpToFieldMI != null)
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                    {
                        supportMI.MenuItems.Remove(jumpToFieldMI);
                    }));

                MenuItem importExportMI = null;
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    importExportMI = ((normeto.libs.Interface.IMenuHolder)mh).getMenuItem(new System.Collections.Generic.List<string> { "Import / Export" });
                }));
                if (importExportMI != null && uploadSocCcdMI != null)
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                    {
                        importExportMI.MenuItems.Remove(uploadSocCcdMI);
                    }));
            }

            // Disposing the watcher stops it raising file events after the page is gone.
            if (watchForDicom != null)
            {
                watchForDicom.Dispose();
                watchForDicom = null;
            }

            // The connection is closed inside a try, and on failure the field keeps its reference.
            if (_selectConnection != null)
            {
                try
                {
                    _selectConnection.Close();
                    _selectConnection = null;
                }
                catch (System.Exception) { }
            }

            focusItem = null;

            if (mp != null)
            {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    mp.SuspendLayout();
                }));
            }

            // The minute timer is stopped before disposal so no further tick reaches this page.
            if (everyMin != null)
            {
                everyMin.Stop();
                everyMin.Dispose();
            }

            // With a menu holder present, automatic log-off is restarted and the EHR settings item
            // is taken out of the host menu.
            if (mh != null)
            {
                admin.startAutoLogOff();
                ((normeto.libs.Interface.IMenuHolder)mh).removeMenuItem(EHR_SettingsMI);
            }

            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
            {
                Callaren.findAndReplace.CloseForm();
            }));

            // Cleared a second time because the window closings above can move focus back into a
            // text box.
            normeto.libs.NORMETOTextBox.current_focus = null;

            // The handwriting control is detached again, as it may have been re-parented since the
            // earlier check.
            if (NORMETOTabletTextBox.handWriting != null)
            {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    if (NORMETOTabletTextBox.handWriting.Parent != null)
                        NORMETOTabletTextBox.handWriting.Parent.Controls.Remove(NORMETOTabletTextBox.handWriting);
                }));
            }

            try
            {
                // The F9 button is shared and static; it is only detached when it still has a
                // parent, and a failure is logged rather than thrown.
                if (normeto.libs.NORMETOTextBox.f9Butt != null && normeto.libs.NORMETOTextBox.f9Butt.Parent != null)
                {
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                    {
                        normeto.libs.NORMETOTextBox.f9Butt.Parent.Controls.Remove(normeto.libs.NORMETOTextBox.f9Butt);
                    }));
                }
            }
            catch (System.Exception e_f9)
            {
                normeto.opti.utilities.Logger.WriteError(e_f9);
            }

            //important - making sure that we dispose of these pop-up object so that they are
            //            removed from the memory footprint
            try
            {
                if (rst != null)
                {
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                    {
                        rst.Close();
                    }));
                }

                if (rppv != null)
                {
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                    {
                        rppv.Close();
                    }));
                }

                // The edit form is first removed from the main page's owned forms and then closed;
                // errors in this step are ignored so the outer cleanup still runs.
                if (rpe != null)
                {
                    try
                    {
                        if (mp != null)
                        {
                            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                            {
                                mp.RemoveOwnedForm(rpe);
                            }));
                        }
                        normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                        {
                            rpe.Close();
                        }));
                    }
                    catch (System.Exception) { }
                }
            }
            catch (System.Exception e) 
            {
                normeto.opti.utilities.Logger.WriteError(e);
            }

            normeto.opti.utilities.Utilities.closeRslip();

            // The designer components are disposed only on an explicit Dispose call, not from a
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            VelteRix.BasicUtilities.Dispose_Control_DisposeSubControls(this);
            
            base.Dispose(disposing);

            // Matches the SuspendLayout earlier in this method, after all children have been
            // removed.
            if (mp != null)
            {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(normeto.libs.NORMETOAdmin.mainPageCntrl, (System.Windows.Forms.MethodInvoker)(() =>
                {
                    mp.ResumeLayout();
                }));
            }
        }

        /// <summary>
        /// Owner-draws a tab of the bottom strip: a bold 8pt header from the tab's Text with a 7pt
        /// line from its Tag 10 pixels below. When the bottom strip is active (onTop false) the
        /// selected tab gets a yellow fill and its text starts at the top edge; other tabs are
        /// drawn 3 pixels higher, so a header at Y=20 is drawn at Y=17 and its description at Y=27.
        /// A null Tag prints an empty description.
        /// </summary>
        private void DrawBottomTabBox(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            int fix = -3;
            if (e.Index == this.tabControl2.SelectedIndex && !onTop)
            {
                fix = 0;
                e.Graphics.FillRectangle(System.Drawing.Brushes.Yellow, e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
            }

            System.Windows.Forms.TabPage tp = this.tabControl2.TabPages[e.Index];
            System.Drawing.Color ptc = System.Drawing.Color.Black;
            string headerText = tp.Text;
            object desc = tp.Tag;
            if (desc == null)
            {
                desc = "";
            }

            e.Graphics.DrawString(headerText, new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8f, System.Drawing.FontStyle.Bold),
                new System.Drawing.SolidBrush(ptc),
                e.Bounds.X, e.Bounds.Y + fix);
            e.Graphics.DrawString(desc.ToString(), new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 7f, System.Drawing.FontStyle.Regular),
                new System.Drawing.SolidBrush(ptc),
                e.Bounds.X, e.Bounds.Y + 10 + fix);
        }


        /// <summary>
        /// Owner-draws a tab of the top strip from the RecTabPage at the same index in names. The
        /// fill colour is chosen in order: the suggested or required colour from getTabStatus (1 or
        /// 2) when the page's status is not 0, then yellow for the selected tab while the top strip
        /// is active, then dark gray for pages marked save. If none apply, the fill is Color.Empty,
        /// which has zero alpha and paints nothing visible. The name is centred 4 pixels from the
        /// top, and a blue "today" line is added when show_old is false.
        /// </summary>
        private void DrawTopTabBox(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e == null || e.Graphics == null || e.Bounds == null)
                return;

            System.Drawing.Color c = System.Drawing.Color.Empty;
            normeto.libs.RecTabPage rtp = normeto.opti.utilities.NORMETOArray.getItemAtIndex(names, e.Index);
            if (rtp != null)
            {
                if (rtp.status != 0)
                {
                    switch (getTabStatus(e.Index))
                    {
                        case 1: c = normeto.libs.RecForProc.suggestedColor; break; // Suggested
                        case 2: c = normeto.libs.RecForProc.requiredColor; break; // Required
                    }
                }
            }

            if (c.Equals(System.Drawing.Color.Empty))
            {
                if (tabControl1 != null && e.Index == tabControl1.SelectedIndex && onTop)
                {
                    c = System.Drawing.Color.Yellow;
                }
                else if (rtp != null && rtp.save)
                    c = System.Drawing.Color.DarkGray;
            }
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(c), e.Bounds);

            string name = string.Empty;
            if (rtp != null && rtp.name != null)
                name = rtp.name;
            System.Drawing.StringFormat centeredFormat = new System.Drawing.StringFormat();
            centeredFormat.Alignment = System.Drawing.StringAlignment.Center;

            e.Graphics.DrawString(name, new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                new System.Drawing.SolidBrush(System.Drawing.Color.Black),
                e.Bounds.X + (e.Bounds.Width / 2), e.Bounds.Y + 4, centeredFormat);
            if (rtp != null && !rtp.show_old)
            {
                e.Graphics.DrawString(
                    "today",
                    new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                    new System.Drawing.SolidBrush(System.Drawing.Color.Blue),
                    e.Bounds.X + (e.Bounds.Width / 2), e.Bounds.Y + 15, centeredFormat);
            }
        }

        /// <summary>
        /// Paints one tcSP tab, with a yellow fill when background is true and the control's own
        /// back colour otherwise, then draws the text centred 2 pixels below the top in tcSP's
        /// font.
        /// </summary>
        private void drawTPItem(bool background, System.Windows.Forms.DrawItemEventArgs e, string text)
        {
            if (background)
            {
                e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Yellow), e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(new System.Drawing.SolidBrush(this.tcSP.BackColor), e.Bounds);
            }
            System.Drawing.StringFormat cf = new System.Drawing.StringFormat();
            cf.Alignment = System.Drawing.StringAlignment.Center;
            e.Graphics.DrawString(text,
                this.tcSP.Font,
                new System.Drawing.SolidBrush(System.Drawing.Color.Black),
                e.Bounds.X + (e.Bounds.Width / 2), e.Bounds.Y + 2, cf);
        }

        /// <summary>
        /// Shows a fixed help message listing the steps for adding a field in edit mode and the
        /// keys for resizing and aligning selected fields.
        /// </summary>
        private void editRecsHelp_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("To add a new Field to the Template." +
                "\r\n 1)Select Field in 'Edit Records' Window\r\n 2)Right click location to add field and select 'Add Field To Tab'.\r\n\r\n" +
                "Field Options: " +
                "\r\n + = Increase Width" +
                "\r\n - = Decrease Width" +
                "\r\nShift-+ = Increase Height" +
                "\r\nShift-- = Decrease Height" +
                "\r\n\r\n To select multiple fields either Right-Click or drag a box around fields." +
                "\r\nMultiple Field Options:" +
                "\r\nDrag field with Right-Click and all selected fields move" +
                "\r\nAlt-T = Align Tops" +
                "\r\nAlt-G = Align Middles (horizontal)" +
                "\r\nAlt-B = Align Bottoms" +
                "\r\nAlt-L = Align Left" +
                "\r\nAlt-M = Align Middles (vertical)" +
                "\r\nAlt-R = Align Right" +
                "\r\nAlt-W = Same Width" +
                "\r\nAlt-P = Same Height" +
                "\r\nAlt-Q = Same Width and Height"
                , "Edit Records Help");
        }

        /***************************************************************************/
        private void editRFBC(object sender, System.EventArgs e)
        {
            // The rfbc window is built from this page's fields, pages, tab names and current
            // RecForProc list, with reloadRecForProc passed as its callback; the created object is
            // not kept here.
            new recPage_rfbc(this.admin, this.fields, this.pages, this.names, false, this.getRecForProcs().ToArray(), new System.EventHandler(this.reloadRecForProc));
        }

        /// <summary>
        /// Builds the record PDF, then asks which address to send it to, offering the patient's
        /// email as the default. The fields set here are the only way the values reach sendEmail,
        /// which is passed to the prompt as its handler.
        /// </summary>
        private void emailEHR(string _EmailFromName, string _EmailFromAddr, string _EmailSubject, string _EmailBody)
        {
            string pdfPath = createEHRPDF();

            normeto.libs.AuditLog_RecordAction.AddWrapper pat_aa;
            normeto.libs.Patient patient = this.getPat(out pat_aa);

            // The patient's contact information is copied into the prompt, so the view-copy action
            // is written to the audit log before the prompt opens.
            normeto.libs.AuditLog_RecordAction.convertAndAdd(pat_aa, normeto.libs.NORMETOAdmin.DataActionType.VIEW_COPY, "Copying Patient email address to email", new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] {
                normeto.libs.NORMETOAdmin.SubDataType.PHI_CONTACTINFO
            }));

            this.EmailAttachment = pdfPath;
            this.EmailFromName = _EmailFromName;
            this.EmailFromAddr = _EmailFromAddr;
            this.EmailSubject = _EmailSubject;
            this.EmailBody = _EmailBody;
            this.emailsent = false;

            normeto.libs.admin_pu.find_admin_pu(this.admin, "Send e-mail to what address?", "Send E-mail",
                false, new System.EventHandler(this.sendEmail), false, true, patient.getEmailAddress(), true);
        }

        /// <summary>
        /// Refuses at security level 0 and shows how to raise it. Employees with a userguid go
        /// through SSO(); all others have their stored credentials written into the cached config
        /// and the external scripts run directly.
        /// </summary>
        private void eprescribe(object sender, System.EventArgs e)
        {
            if (admin.getSecurityAccess() == 0)
            {
                System.Windows.Forms.MessageBox.Show("You must set security to Level 1 [User / Password Login] to ePrescribe.  [Modify under Admin->Company->Security tab]");
            }
            else
            {
                normeto.libs.Employee emp = getEmpLoggedIn();

                if (!string.IsNullOrEmpty(emp.userguid))
                {
                    SSO();
                }
                else
                {

                    // The free config is read only on the first call and then reused; the two
                    // credential slots are refreshed on every call.
                    if (dat == null)
                    {
                        dat = admin.readAllScriptFree();
                    }

                    string as_user = "";
                    string as_passwd = "";

                    if (emp != null)
                    {
                        as_user = emp.as_user;
                        as_passwd = emp.as_passwd;
                    }

                    // Null credentials become empty strings so the array never passes a null to
                    // the scripts.
                    if (as_user == null)
                        as_user = "";
                    if (as_passwd == null)
                        as_passwd = "";

                    dat[0] = as_user;
                    dat[1] = as_passwd;

                    normeto.libs.AuditLog_RecordAction.AddWrapper pat_aa;
                    normeto.libs.Patient pat = getPat(out pat_aa);

                    printDrugRX.runAllScripts(dat, pat, getDrugNotes(), new System.Windows.Forms.FormClosedEventHandler(promptMeaningfulUse));
                    // Called right after runAllScripts with no sender, so any CCR changes are
                    // synced as soon as the script run returns.
                    eprescribeReturn(null, null);
                }
            }
        }

        /// <summary>
        /// Connects to the paid e-prescribe service and, when a CCR was saved beforehand, fetches
        /// the patient's current CCR by local ID acctid. If EPrescribeChangedBetween reports a
        /// change, the pharmacy is written into field -137 and each new medication order is added
        /// to the page. Nothing is written when original_ccr is null or the CCRs match.
        /// </summary>
        private void eprescribeReturn(object sender, System.EventArgs e)
        {
            string[] dat = admin.readAllScriptPaid();

            // The paid config supplies the arguments in the order 1, 2, 0, 3, and entry 4 is used
            // below as the license ID; the three service addresses pass through IPv6String.
            normeto.opti.allscript.ASWebServices asws = new normeto.opti.allscript.ASWebServices(
                normeto.libs.NORMETOAdmin.rootDir,
                dat[1], dat[2], dat[0], dat[3],
                normeto.libs.NORMETOAdmin.IPv6String(normeto.libs.NORMETOAdmin.allscriptsInfoHelp[0]),
                normeto.libs.NORMETOAdmin.IPv6String(normeto.libs.NORMETOAdmin.allscriptsInfoHelp[1]),
                normeto.libs.NORMETOAdmin.IPv6String(normeto.libs.NORMETOAdmin.allscriptsInfoHelp[2]));

            if ((original_ccr != null))
            {
                normeto.opti.allscript.PatientID patID = new normeto.opti.allscript.PatientID();

                patID.LicenseID = dat[4];
                patID.Type = normeto.opti.allscript.PatientIDType.LocalPatient;
                patID.Value = acctid.ToString();
                normeto.opti.allscript.Patient patwp = asws.getPatientObj(patID);
                string current_ccr = patwp.p.CCR;

                if (normeto.libs.ccrWrapper.EPrescribeChangedBetween(original_ccr, current_ccr))
                {
                    normeto.libs.ccrWrapper after_ccrWrapper = new normeto.libs.ccrWrapper(current_ccr, acctid, admin);
                    setField(-137, 0, true, after_ccrWrapper.getPharmacy());

                    normeto.libs.ccrWrapper before_ccrWrapper = new normeto.libs.ccrWrapper(original_ccr, acctid, admin);
                    // New orders are those present in the current CCR but not in the saved one,
                    // compared through two wrappers built from the two strings.
                    normeto.libs.BasicOrder[] newMedOrders = normeto.libs.ccrWrapper.getNewMedOrders(before_ccrWrapper, after_ccrWrapper, userguiid);

                    if (newMedOrders.Length > 0)
                    {
                        // If any new order exists, checkbox field -59 on the arra tab is ticked.
                        System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)findControl(-59, 0, null, tp_arra, null);
                        if (cb != null)
                        {
                            cb.Checked = true;
                        }
                    }

                    for (int count = 0; count < newMedOrders.Length; count++)
                    {
                        // The company setting decides the target: the newer medication list
                        // control (field -5), or the first empty box among the four older drug
                        // text boxes.
                        if (getComp().useNewDrugRX)
                        {
                            int medListId = -5; // meds list field id.
                            Callaren.NORMETOMedList medList = (Callaren.NORMETOMedList)findControl(medListId, 0, null, this.tp_drug, null);
                            medList.AcctID = acctid;
                            medList.addOrder(newMedOrders[count]);
                        }
                        else //old
                        {
                            //find blank drug
                            for (int drugIndex = 0; drugIndex < 4; drugIndex++)
                            {
                                // The older drug boxes have field IDs 43, 48, 53 and 58 (43 + 5 ×
                                // index). A box counts as empty only when it has no data object
                                // and no text; when all four are taken, that order is not placed
                                // in any box.
                                normeto.libs.NORMETOListTextBox drugBox = (normeto.libs.NORMETOListTextBox)findControl(43 + (5 * drugIndex), 0, null, this.tp_drug, null);
                                //if data object is null just check text
                                if (drugBox.getDataObject() == null &&
                                    drugBox.Text.Equals(""))
                                {
                                    drugnum = drugIndex;
                                    //should only run once
                                    System.EventHandler eh = new System.EventHandler(this.updateMedication);
                                    eh.Invoke(newMedOrders[count], null);

                                    break;  //this drug was added - do not add to another drug box
                                }
                            }
                        }
                    }
                }
            }
        }

        /***************************************************************************/
        private void equalsClick(object sender, System.EventArgs e)
        {
            int cl = int.Parse(((Button)sender).Name);
            int clrb1 = getCLRadioButton1();
            int clrb2 = getCLRadioButton2();
            int cnt = 0;
            // Second radio values above 2 are reduced by one before indexing clrx, so values 2 and
            // 3 read the same slice.
            if (clrb2 > 2)
                clrb2--;
            for (int pos1 = 0; pos1 < cl; pos1++)
            {
                for (int pos2 = 0; pos2 < normeto.libs.MedComp.clrx[clrb1][clrb2][pos1].Length; pos2++)
                {
                    if (!normeto.libs.MedComp.clrx[clrb1][clrb2][pos1][pos2].StartsWith("^"))
                    {
                        cnt++;
                    }
                }
            }
            cnt *= 2;
            int ecnt = 0;
            for (int pos2 = 0; pos2 < normeto.libs.MedComp.clrx[clrb1][clrb2][cl].Length; pos2++)
            {
                if (!normeto.libs.MedComp.clrx[clrb1][clrb2][cl][pos2].StartsWith("^"))
                {
                    ecnt++;
                }
            }
            ecnt = (ecnt * 2) + cnt;
            for (int i = cnt; i < ecnt; i += 2)
            {
                System.Windows.Forms.Control lb = normeto.libs.MedComp.findItem("cl_" + (i + 2).ToString(), ((Button)sender).Parent);
                if (lb != null)
                {
                    System.Windows.Forms.Control pb = normeto.libs.MedComp.findItem("cl_" + (i + 1).ToString(), ((Button)sender).Parent);
                    if (pb != null)
                    {
                        lb.Text = pb.Text;
                    }
                }
            }
            // When any integration option is selected, the stored XML for the current tab is also
            // updated.
            if (useABBConcise.Checked || useOGP.Checked || useWIS.Checked
                || useDiv.Checked || useEdr.Checked || useCLX.Checked)
                this.equalsClickForIntegration();
        }
        /// <summary>
        /// Inside the "CL" section of editCLxml for the current tab, copies the value stored under
        /// "OD" plus the chosen option's suffix to "OS" plus the same suffix, then writes the
        /// section back. With the "div" option on tab 1, for example, CL1's ODdiv value becomes its
        /// OSdiv value. The suffix stays "error" only when no option is checked, and equalsClick
        /// calls this only when one is.
        /// </summary>
        private void equalsClickForIntegration()
        {
            string curxml = normeto.libs.CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab.ToString());
            string ci = "error";
            string os = "";
            if (useABBConcise.Checked)
                ci = "abb";
            else if (useDiv.Checked)
                ci = "div";
            else if (useEdr.Checked)
                ci = "edr";
            else if (useOGP.Checked)
                ci = "ogp";
            else if (useWIS.Checked)
                ci = "wis";
            else if (this.useCLX.Checked)
                ci = "clx";
            os = normeto.libs.CNIcomponent.getStrFromXML(curxml, "OD" + ci);
            curxml = normeto.libs.CNIcomponent.updateXML(curxml, "OS" + ci, os);
            this.editCLxml = normeto.libs.CNIcomponent.updateXML(this.editCLxml, "CL" + this.currentCLtab.ToString(), curxml);
        }
        /// <summary>
        /// Toggles menuItem14. Outside edit mode, hide_old_data receives the state from before the
        /// toggle, and the ini value hideAH is saved as the negation of the new state, which is
        /// that same earlier state; so a checked item gives hide_old_data(true), becomes unchecked,
        /// and stores hideAH = true.
        /// </summary>
        private void f12_click(object sender, System.EventArgs e)
        {
            if (!normeto.opti.utilities.Utilities.recPage_edit_mode)
            {
                normeto.libs.NORMETOListTextBox.hide_old_data(menuItem14.Checked);
            }
            menuItem14.Checked = !menuItem14.Checked; //toggles the checkmark
            normeto.libs.NORMETOAdmin.setBoolIniValue("hideAH", !this.menuItem14.Checked);
        }
        /// <summary>
        /// F5 does nothing in edit mode. Otherwise it starts a new appointment when the bottom
        /// strip is hidden, and when it is shown it switches to the strip that is not active.
        /// </summary>
        private void f5_click(object sender, System.EventArgs e)
        {
            if (!normeto.opti.utilities.Utilities.recPage_edit_mode)
            {
                if (!tabControl2.Visible)
                {
                    this.NewAppointment_Click(null, null);
                }
                else if (onTop)
                {
                    this.bottom_click(null, null);
                }
                else
                {
                    this.top_click(null, null);
                }
            }
        }
        /***************************************************************************/
        public void fieldLinkData(object o, System.EventArgs e)
        {
            // The handler can still fire while the page is being disposed, when fields and
            // controls are being released.
            if (this.Disposing)
                return;

            if (e == null)
            {
                if (linkAL == null)
                {
                    linkAL = new System.Collections.ArrayList();
                }
                else
                {
                    for (int pos = 0; pos < linkAL.Count; pos++)
                    {
                        if (linkAL[pos] == o)
                        {
                            return;
                        }
                    }
                }
                linkAL.Add(o);
            }
            else
            {
                if (linkAL == null)
                {
                    linkAL = new System.Collections.ArrayList();
                }
                linkAL.Clear();
                linkAL.Add(o);
            }
            string data = ((System.Windows.Forms.Control)o).Text;
            int id = int.Parse(((System.Windows.Forms.Control)o).Name.Substring(3)); //removes the "fld" at the beginning of the Name (e.g. changes "fld3" to "3")
            // The field is looked up by the numeric ID taken from the control's name; an unknown
            // ID ends the call with no change.
            normeto.libs.Field fi = getField(fields, id);
            if(fi != null)
            {
                if (!fi.type.Equals(normeto.libs.Field.Check)
                    && !fi.type.Equals(normeto.libs.Field.Radio)
                    && !fi.type.Equals(normeto.libs.Field.Data)
                    && !data.Equals(field_data_enter))
                {
                    int link = fi.link;
                    int link_row = fi.link_row;
                    bool replace = fi.replace;
                    if (link != 0)
                    {
                        // setField uses the target row and the field's replace flag; the chain is
                        // cleared afterwards so the next edit starts a fresh one.
                        setField(link, link_row, replace, data);
                        linkAL.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Records the control's text on entry as the baseline fieldLinkData compares against.
        /// </summary>
        private void fieldLinkDataEnter(object o, System.EventArgs e)
        {
            field_data_enter = ((System.Windows.Forms.Control)o).Text;
        }
    }
}
