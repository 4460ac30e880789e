/*
 * Part of the medical record page that pastes copied field controls onto the selected tab, inserts
 * the current time into a text box, steps to a previous appointment, builds audit-log entries for
 * the data on screen, and prints records and prescriptions. Both paste handlers work from the
 * shared copyFieldsList and the paste point p. Each first clears the edit selection and works out
 * an offset from the topmost copied control. It then re-creates each control through addField and
 * selects the results. The public print decides from the visible tab whether to open a drug or
 * eyewear prescription popup, whose choices come back to print_drugs or printPres, or to print the
 * page itself. The page print gathers audit entries through getAuditLogsForDisplayedData before it
 * hands a page handler to the base print.
 */
using Callaren;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using normeto.libs;
using static normeto.libs.NORMETOAdmin;
using normeto.opti.kiosk;
using normeto.opti.printing;

using normeto.opti.utilities;

using TextBox = System.Windows.Forms.TextBox;

namespace Insight3
{
    /// <summary>
    /// Medical record page
    /// </summary>
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        /// <summary>
        /// Re-creates each copied control on the selected tab using its existing fid, so the same
        /// field now also appears here, and selects the new controls for editing. A field already
        /// on this tab is moved rather than doubled. The edit selection is cleared before anything
        /// is pasted, so at the end only pasted controls are selected.
        /// </summary>
        private void pasteFields(object sender, EventArgs e)
        {
            // A null or empty copy list shows a message and returns before the selection or the
            // tab is touched.
            if (!ValneVo.NotNullOrEmpty(copyFieldsList))
            {
                MessageBox.Show("No fields set to copy");
                return;
            }

            while (editRecsSelectedFields.Count != 0) removeEditRecsSelected(0);

            TabPage t = tabControl1.SelectedTab;
            //check intra page duplicates
            bool duplicate = false;
            // -1 means "not set yet", so the first control always sets top and later ones replace
            // it only if they sit higher. For example, Y values 120, 40 and 80 leave top at 40.
            int top = -1;
            int left = -1;

            //first search if any field is already on the page
            for (int j = 0; j < copyFieldsList.Count; j++)
            {
                Control o = copyFieldsList[j];
                if (top < 0 || o.Location.Y < top)
                {
                    top = o.Location.Y;
                    left = o.Location.X;
                }
                // Labels (names starting with "lb") are skipped here. For any other control, a
                // same-named control on the target tab counts as a duplicate. Only the first
                // duplicate prompts the user. Any answer other than Yes, including Cancel, ends
                // the paste with nothing added. After a Yes, the duplicate flag stops further
                // prompts.
                if (!o.Name.StartsWith("lb") && MedComp.findItem(o.Name, t) != null)
                {
                    if (!duplicate && !DialogResult.Yes.Equals(MessageBox.Show("This field is already on the page.  Do you want to move the field to the new location?", "A field can only have one instance per tab", MessageBoxButtons.YesNoCancel)))
                        return;

                    duplicate = true;
                }

                //only allow one copy of each age out in the copy list
                if (o.Name.StartsWith("lb_"))
                {
                    // For a label "lb_N", every "mc_N" entry is taken out of the list so the field
                    // is pasted once, through its label. After each removal both k and j step
                    // back, and the inner scan re-checks the slot the next entry shifted into.
                    String tempmc = "mc_" + o.Name.Substring(3);
                    for (int k = 0; k < copyFieldsList.Count; k++)
                    {
                        if (copyFieldsList[k].Name.Equals(tempmc))
                        {
                            copyFieldsList.RemoveAt(k);
                            k--;
                            j--;
                        }
                    }
                }
            }


            //calc where to start pasting on new page
            int moveDown = p.Y - top;
            //spacific addition to clinical summary if copied from a record
            if (sender == null) moveDown = t.Height + 10;

            // moveDown (set above) shifts every pasted control so the topmost one lands at p.Y.
            // For example, with p.Y at 300 and top at 40, moveDown is 260 and a control at Y 80
            // goes to 340. When sender is null, the paste instead starts 10 pixels below the tab's
            // height. addPage is the tab's position, which FieldPage takes as its page.
            int addPage = tabControl1.TabPages.IndexOf(t);
            for (int i = 0; i < copyFieldsList.Count; i++)
            {
                Control newOne = copyFieldsList[i];

                int extant_fid = 0;
                // The fid is the number after a three-character prefix such as "mc_" or "lb_".
                // Names of three characters or fewer keep fid 0, and a non-numeric suffix makes
                // int.Parse throw.
                if (newOne.Name.Length > 3) extant_fid = int.Parse(newOne.Name.Substring(3));

                // An mc_ control is swapped for its lb_ label from the same source parent when one
                // exists, so the label gives the pasted field's main position.
                if (newOne.Name.StartsWith("mc_"))
                {
                    Control o = MedComp.findItem("lb_" + extant_fid, newOne.Parent);
                    if (o != null) newOne = o;
                }
                // The mc_ control for the fid in the source parent supplies the value part. When
                // it is found, its position (Y shifted by moveDown), font, colors and size fill
                // the second set of FieldPage values. Otherwise those stay 0 or null, and the size
                // comes from newOne.
                Control oldValue = MedComp.findItem("mc_" + extant_fid, newOne.Parent);

                int x = 0;
                int y = 0;
                Font font = null;
                int backColorValue = 0;
                int foreColorValue = 0;

                // h receives the width and w the height, and both are passed to FieldPage in h, w
                // order.
                int h = newOne.Width;
                int w = newOne.Height;

                if (oldValue != null)
                {
                    x = oldValue.Location.X;
                    y = oldValue.Location.Y + moveDown;
                    font = oldValue.Font;
                    foreColorValue = oldValue.ForeColor.ToArgb();
                    backColorValue = FieldPage.getBackColor(oldValue);
                    h = oldValue.Width;
                    w = oldValue.Height;
                }

                // A control with the same name already on the target tab is removed further down,
                // and its tab index is reused so the pasted field takes its place in the tab
                // order. A label is only replaced if the tab also holds its value control; "mc" +
                // Substring(2) turns "lb_12" into "mc_12".
                Control dupFieldOnSamePage = MedComp.findItem(newOne.Name, t);
                if (newOne.Name.StartsWith("lb") && MedComp.findItem("mc" + newOne.Name.Substring(2), t) == null)
                {
                    //dont allow the paste into a second age out location
                    dupFieldOnSamePage = null;
                }

                // Without a control to replace, the tab index comes from getTabOrder for the
                // target tab.
                int tabIndex = recPage_edit.getTabOrder(t);
                if (dupFieldOnSamePage != null)
                {
                    tabIndex = dupFieldOnSamePage.TabIndex;
                    removeField(dupFieldOnSamePage);
                }

                int backColor = FieldPage.getBackColor(newOne);
                // The fid is looked up among the loaded fields. A miss only shows the message, and
                // the loop still goes on to addField for this entry.
                Field field = getField(fields, extant_fid);
                if (field == null) MessageBox.Show("You must save New Fields before using copy and paste");

                // The FieldPage carries the page index, the fid, the label position shifted by
                // moveDown, the value position, the size, both colors and both fonts. The
                // read-only argument is true only when readOnly is set and readOnlyNum is 0.
                Control ctrl = addField(admin, field, new FieldPage(addPage, extant_fid, newOne.Location.X, moveDown + newOne.Location.Y, x, y, h, w, backColor, newOne.ForeColor.ToArgb(), newOne.Font, font, backColorValue, foreColorValue), t, false, new string[0][], tabIndex, true, true, BorderStyle.Fixed3D, null, null, new string[0][], null, new string[0][], null, null, null, null, null, null, null, null, null, null, null, readOnly && (readOnlyNum == 0), ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList, null, 0, true);

                // Each created control joins the edit selection and is painted dark gray with it.
                if (ctrl != null)
                {
                    addEditRecsSelected(ctrl);
                    ctrl.BackColor = Color.DarkGray;
                }
                // When the source was a label or no control came back, the label for the fid on
                // the target tab is found (the third argument of findItem set to true) and
                // selected as well.
                if (newOne is Label || ctrl == null)
                {
                    Control lb = MedComp.findItem("lb_" + extant_fid, t, true);
                    if (lb != null)
                    {
                        addEditRecsSelected(lb);
                        lb.BackColor = Color.DarkGray;
                    }
                }
            }
        }

        /// <summary>
        /// copy paste new fields
        /// </summary>
        private void pasteFields2(object sender, EventArgs e)
        {
            // Pastes copied controls as new fields: each fid is duplicated through
            // rpe.copyNewField and the copy is placed on the tab. Because the fields are new,
            // nothing on the tab is checked for duplicates, prompted about or replaced.
            if (!ValneVo.NotNullOrEmpty(copyFieldsList))
            {
                MessageBox.Show("No fields set to copy");
                return;
            }
            while (editRecsSelectedFields.Count != 0) removeEditRecsSelected(0);

            TabPage t = tabControl1.SelectedTab;
            int top = -1;
            int left = -1;

            for (int i = 0; i < copyFieldsList.Count; i++)
            {
                Control n = copyFieldsList[i];
                if (top < 0 || n.Location.Y < top)
                {
                    top = n.Location.Y;
                    left = n.Location.X;
                }

                // tb_ controls and names shorter than four characters are dropped, and i steps
                // back so the entry that moves into slot i is still visited. top is updated before
                // the removal, so a dropped control can still set the paste offset.
                if (n.Name.StartsWith("tb_") || n.Name.Length < 4)
                {
                    copyFieldsList.RemoveAt(i);
                    i--;
                }
                else if (n.Name.StartsWith("lb_")) //only allow one copy of each age out in the copy list
                {
                    // Same rule as in pasteFields: for a label "lb_N", any "mc_N" entry is removed
                    // so the field is pasted once, through its label.
                    String tempmc = "mc_" + n.Name.Substring(3);
                    for (int k = 0; k < copyFieldsList.Count; k++)
                    {
                        if (copyFieldsList[k].Name.Equals(tempmc))
                        {
                            copyFieldsList.RemoveAt(k);
                            k--;
                            i--;
                        }
                    }
                }
            }

            //calc where to start pasting on new page
            int moveDown = p.Y - top;
            //spacific addition to clinical summary if copied from a record
            if (sender == null) moveDown = t.Height + 10;

            // moveDown and addPage are worked out as in pasteFields.
            int addPage = tabControl1.TabPages.IndexOf(t);
            for (int i = 0; i < copyFieldsList.Count; i++)
            {
                Control newOne = copyFieldsList[i];

                // Every remaining name has at least four characters, so Substring(3) always has a
                // suffix to parse.
                int extant_fid = int.Parse(newOne.Name.Substring(3));

                if (newOne.Name.StartsWith("mc_"))
                {
                    Control lb = MedComp.findItem("lb_" + extant_fid, newOne.Parent);
                    if (lb != null) newOne = lb;
                }

                Control oldValue = MedComp.findItem("mc_" + extant_fid, newOne.Parent);

                int x = 0;
                int y = 0;
                Font font = null;
                int backColorValue = 0;
                int foreColorValue = 0;

                int h = newOne.Width;
                int w = newOne.Height;

                if (oldValue != null)
                {
                    x = oldValue.Location.X;
                    y = oldValue.Location.Y + moveDown;
                    font = oldValue.Font;
                    foreColorValue = oldValue.ForeColor.ToArgb();
                    backColorValue = FieldPage.getBackColor(oldValue);
                    h = oldValue.Width;
                    w = oldValue.Height;
                }

                // Every pasted control takes its tab index from getTabOrder, since no existing
                // control is replaced here.
                int tabIndex = recPage_edit.getTabOrder(t);

                int backColor = FieldPage.getBackColor(newOne);
                // copyNewField returns a new Field built from the source fid. Its own fid, not the
                // source one, is used for the FieldPage and the label lookup, so the pasted
                // controls belong to the copy.
                Field field = rpe.copyNewField(extant_fid);

                Control ctrl = addField(admin, field, new FieldPage(addPage, field.fid, newOne.Location.X, moveDown + newOne.Location.Y, x, y, h, w, backColor, newOne.ForeColor.ToArgb(), newOne.Font, font, backColorValue, foreColorValue), t, false, new string[0][], tabIndex, true, true, BorderStyle.Fixed3D, null, null, new string[0][], null, new string[0][], null, null, null, null, null, null, null, null, null, null, null, readOnly && (readOnlyNum == 0), ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList, null, 0, true);

                if (ctrl != null)
                {
                    addEditRecsSelected(ctrl);
                    ctrl.BackColor = Color.DarkGray;
                }
                if (newOne is Label || ctrl == null)
                {
                    Control lb = MedComp.findItem("lb_" + field.fid, t, true);
                    if (lb != null)
                    {
                        addEditRecsSelected(lb);
                        lb.BackColor = Color.DarkGray;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current time in 12-hour "hh:mm tt" form into the control that last had focus,
        /// so 14:05 becomes "02:05 PM" under the current culture. Nothing happens in edit mode or
        /// when the focused control is not a TextBox. The caret is moved to the end of the text.
        /// </summary>
        private void placeTime(Object sender, EventArgs e)
        {
            Control text = NORMETOTextBox.current_focus;
            if (text != null && !Utilities.recPage_edit_mode)
            {
                if (text is TextBox)
                {
                    text.Text = DateTime.Now.ToString("hh:mm tt");
                    ((TextBox)text).SelectionStart = ((TextBox)text).TextLength;
                }
            }
        }

        /// <summary>
        /// show previous appointment
        /// </summary>
        private void PreviousAppointment_Click(Object sender, EventArgs e)
        {
            try
            {
                // Moves the combo box one entry forward only when a next entry exists. Any
                // exception is logged, and bottom_click then runs in every case.
                if (mrCmbBx.SelectedIndex + 1 < mrCmbBx.Items.Count) mrCmbBx.SelectedIndex++;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            bottom_click(null, null);
        }


        /// <summary>
        /// Builds audit entries for record data being viewed. With a null list, only the tab
        /// currently visible is logged. With a list, the entries whose names match template tab
        /// names are logged. At most two wrappers are produced, one for MedComp data and one for RX
        /// data.
        /// </summary>
        private void getAuditLogsForDisplayedData(List<RecTabPage> recTabPageList, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // The out list is set to null first, so every early return leaves the caller with
            // null.
            alAddWrapList = null;
            if (!AuditLog_Status.auditLogIsEnabled()) return;
            // A non-null empty list returns at once; a null list means "use the visible tab".
            if (recTabPageList != null && recTabPageList.Count < 1) return;

            // The template comes from the current record's templateid, or else from the current RX
            // record's. Without a template nothing is logged.
            MedRecTemplate template = null;
            if (currMc != null && !string.IsNullOrEmpty(currMc.templateid))
                template = NORMETOAdmin.Admin.getTemplate(MedRecDataType.Local, currMc.templateid);
            else if (currMcrx != null && !string.IsNullOrEmpty(currMcrx.templateid))
                template = NORMETOAdmin.Admin.getTemplate(MedRecDataType.Local, currMcrx.templateid);
            if (template == null) return;

            // 1 means a tabControl1 tab matched on name; 2 means a tabControl2 tab matched on
            // sc_name.
            int showingEither = 1;
            List<RecTabPage> pagesToLog = null;
            string pageToLog = null;

            if (recTabPageList == null)
            {
                if (tabControl2.Visible)
                {
                    showingEither = 2;
                    pageToLog = tabControl2.SelectedTab.Text;
                }
                else if (tabControl1.Visible) pageToLog = tabControl1.SelectedTab.Text;
                if (string.IsNullOrEmpty(pageToLog)) return;

                RecTabPage rtp = new RecTabPage();
                if (showingEither == 1)
                    rtp.name = pageToLog;
                else
                    rtp.sc_name = pageToLog;
            }
            else
            {
                // In list mode showingEither stays 1, so only name is compared. Each matched page
                // gets its template position in index. Because the scan runs from the end,
                // pagesToLog comes out in reverse order.
                if (ValneVo.NotNullOrEmpty(template.names))
                {
                    for (int i = recTabPageList.Count - 1; i >= 0; i--)
                    {
                        RecTabPage tmpRTP = recTabPageList[i];
                        for (int ii = 0; ii < template.names.Count; ii++)
                        {
                            RecTabPage templateRTP = template.names[ii];
                            if ((showingEither == 1 && !string.IsNullOrEmpty(templateRTP.name) && templateRTP.name.Equals(tmpRTP.name)) ||
                                (showingEither == 2 && !string.IsNullOrEmpty(templateRTP.sc_name) && templateRTP.sc_name.Equals(tmpRTP.sc_name)))
                            {
                                tmpRTP.index = ii;
                                ValneVo.Add(ref pagesToLog, tmpRTP);
                                break;
                            }
                        }
                    }
                }
            }
            // In visible-tab mode the template entry named like the visible tab is used, and its
            // index is set on the template's own object. The method returns if there is no match,
            // or if the page's kind has no current record: a non-pres page needs currMc and a pres
            // page needs currMcrx.
            if (recTabPageList == null && ValneVo.NotNullOrEmpty(template.names)) //if passed a list (recTabPageList!=null), presumes that you only want to track what is being displayed
            {
                RecTabPage tmpRTP = null;
                for (int ii = 0; ii < template.names.Count; ii++)
                {
                    RecTabPage templateRTP = template.names[ii];
                    if ((showingEither == 1 && !string.IsNullOrEmpty(templateRTP.name) && templateRTP.name.Equals(pageToLog)) ||
                        (showingEither == 2 && !string.IsNullOrEmpty(templateRTP.sc_name) && templateRTP.sc_name.Equals(pageToLog)))
                    {
                        tmpRTP = templateRTP;
                        tmpRTP.index = ii;
                        break;
                    }
                }
                if (tmpRTP == null || (!tmpRTP.pres && currMc == null) || (tmpRTP.pres && currMcrx == null)) return;

                ValneVo.Add(ref pagesToLog, tmpRTP);
            }
            if (!ValneVo.NotNullOrEmpty(pagesToLog)) return;

            List<DataType> dataTypeList = null;
            List<SubDataType> subDataTypeList = null;

            bool hadMedComp = false;
            bool hadMedCompRX = false;
            foreach (RecTabPage rtp in pagesToLog)
            {
                // Only pages that are neither drug nor pres gather field data. Pres pages just set
                // the RX flag, and drug pages add nothing.
                if (!rtp.drug && !rtp.pres)
                {
                    hadMedComp = true;
                    List<FieldPage> allInTemplateFieldPages = NORMETOArray.ToList(template.FieldPageArray, false);
                    ValneVo.Sort(ref allInTemplateFieldPages, FieldPage.ComparePage());
                    FieldPage fieldPageSearch = new FieldPage();
                    fieldPageSearch.page = rtp.index;
                    // The template's field pages are sorted by page so that every one with page
                    // equal to the tab's index can be searched out. If a tab has none, the whole
                    // method returns with no entries, dropping anything gathered so far.
                    List<FieldPage> tabsFieldPages = ValneVo.SearchList_GetAllMatching(fieldPageSearch, allInTemplateFieldPages, FieldPage.ComparePage());
                    if (!ValneVo.NotNullOrEmpty(tabsFieldPages)) return;

                    List<Field> allInTemplateFields = NORMETOArray.ToList(template.FieldArray, false);
                    ValneVo.Sort(ref allInTemplateFields, Field.CompareFid());
                    List<Field> tabsFields = null;

                    foreach (FieldPage fp in tabsFieldPages)
                    {
                        Field searchField = new Field();
                        searchField.fid = fp.fid;
                        // Each field page's fid is looked up in the fid-sorted field list, and the
                        // field is kept in a sorted list that feeds getSubDataTypeListForFids. The
                        // data and sub data types found are added to the running totals.
                        Field tabsField = ValneVo.SearchList_GetFirstMatching(searchField, allInTemplateFields, Field.CompareFid());
                        ValneVo.InsertIntoSortedList(ref tabsFields, tabsField, Field.CompareFid());
                    }
                    List<DataType> dataTypeListLookup = null;
                    List<SubDataType> subDataTypeListLookup = MedComp.getSubDataTypeListForFids(true, tabsFields, null, out dataTypeListLookup);
                    ValneVo.AddValuesFromOther(ref dataTypeList, dataTypeListLookup);
                    ValneVo.AddValuesFromOther(ref subDataTypeList, subDataTypeListLookup);
                }
                else if (rtp.pres) hadMedCompRX = true;
            }

            bool auditLogEnabled = AuditLog_Status.auditLogIsEnabled();
            // The enable status is read again. A MedComp entry is made only if a regular page was
            // logged and the current record has a start time. Its data type list, when needed,
            // starts with its own type and then takes the looked-up types.
            if (auditLogEnabled && hadMedComp && currMc != null && currMc.startDateTime.HasValue)
            {
                AuditLog_RecordAction al = new AuditLog_RecordAction(acctid, null, false, null, currMc.startDateTime, "mcs", 0, null, DataType.MedComp, DataViewType.RecordsPage, DataActionType.None, false, null, null, null);
                al.subDataTypeList = subDataTypeList;
                if (ValneVo.NotNullOrEmpty(dataTypeList))
                {
                    ValneVo.AddValue(ref al.dataTypeList, al.dataType);
                    ValneVo.AddValuesFromOther(ref al.dataTypeList, dataTypeList);
                }
                al.description = "MedComp data";
                ValneVo.Add(ref alAddWrapList, new AuditLog_RecordAction.AddWrapper(al));
            }
            if (auditLogEnabled && hadMedCompRX && currMcrx != null && currMcrx.startDateTime.HasValue)
            {
                // The RX entry carries no sub data types and uses the RX record's start time.
                AuditLog_RecordAction al = new AuditLog_RecordAction(acctid, null, false, null, currMcrx.startDateTime, "mcrx", 0, null, DataType.MedCompRx, DataViewType.RecordsPage, DataActionType.None, false, null, null, null);
                al.description = "MedComp RX->Spectacle and Contact Lens RX data";
                ValneVo.Add(ref alAddWrapList, new AuditLog_RecordAction.AddWrapper(al));
            }

        }


        /// <summary>
        /// Default print: no header and interactive.
        /// </summary>
        public override void print()
        {
            print(false, true);
        }

        /// <summary>
        /// A current employee without print rights gets a message only when interactive. In that
        /// case nothing is printed and the visibility reset at the end is skipped too.
        /// </summary>
        public void print(bool includeHeader, bool userInteractive = true, bool force = false)
        {

            if (admin.currentEmp != null && !admin.currentEmp.getPrintRxandMedRec())
            {
                if (userInteractive) MessageBox.Show("The current user does not have access to print Medical Records or Prescriptions.");
            }
            else
            {
                // onTop picks which tab control is printed: tabControl1 when true, tabControl2
                // otherwise.
                tabControl1.Visible = onTop;
                tabControl2.Visible = !onTop;
                // The selected tabControl1 tab is classified through names, at the tab's index. On
                // a drug tab with new drug RX, the popup lists the drug orders, and no popup opens
                // if the list control is missing. In legacy mode it offers four fixed slots. The
                // choices go to print_drugs.
                if (tabControl1.Visible && names[tabControl1.SelectedIndex].drug)
                {

                    if (company.useNewDrugRX)
                    {
                        int fid = -5;
                        CNIMedList cmedList = (CNIMedList)findControl(fid, 0, null, getDrugTab(), null);
                        if (cmedList != null) new recPage_pprint_pu(cmedList.getDrugsAsStringArray(), "Which Drug RX?", "Print Drug Prescription", new EventHandler<recPage_pprint_pu.PrintPopupEventArgs>(print_drugs), true);
                    }
                    else
                    { //legacy memdlist
                        new recPage_pprint_pu(new string[] { "Prescription 1", "Prescription 2", "Prescription 3", "Prescription 4" },
                        "Which Drug RX?", "Print Drug Prescription", new EventHandler<recPage_pprint_pu.PrintPopupEventArgs>(print_drugs), true);
                    }
                }
                else if (tabControl1.Visible && names[tabControl1.SelectedIndex].pres)
                {
                    string[] strings;
                    // With printNJ set, the "Both" option is left out. The choice goes to
                    // printPres.
                    if (company.printNJ)
                        strings = new string[] { "Spectacle", "Contacts" };
                    else
                        strings = new string[] { "Spectacle", "Contacts", "Both" };
                    new recPage_pprint_pu(strings, "Which Prescription?", "Print Prescription", new EventHandler<recPage_pprint_pu.PrintPopupEventArgs>(printPres));
                }
                else
                {
                    bool drug = false;
                    bool pres = false;
                    // For tabControl2 the tab's text is matched against sc_name, and the first
                    // match decides drug or pres.
                    if (tabControl2.Visible && tabControl2.SelectedTab != null)
                    {
                        string tabName = tabControl2.SelectedTab.Text;
                        for (int i = 0; i < names.Length; i++)
                        {
                            if (string.Equals(names[i].sc_name, tabName))
                            {
                                drug = names[i].drug;
                                pres = names[i].pres;
                                break;
                            }
                        }
                    }
                    if (drug)
                    {
                        if (company.useNewDrugRX)
                        {
                            int fid = -5;
                            CNIMedList cmedList = (CNIMedList)findControl(fid, 0, "lv_" + fid, tabControl2.SelectedTab, null);
                            // Unlike the tabControl1 branch, a missing list control here still
                            // opens the popup, with no entries.
                            new recPage_pprint_pu((cmedList == null ? new string[0] : cmedList.getDrugsAsStringArray()), "Which Drug RX?", "Print Drug Prescription", new EventHandler<recPage_pprint_pu.PrintPopupEventArgs>(print_drugs), true);
                        }
                        else
                        { //legacy memdlist
                            new recPage_pprint_pu(new string[] { "Prescription 1", "Prescription 2", "Prescription 3", "Prescription 4" }, "Which Drug RX?",
                        "Print Drug Prescription", new EventHandler<recPage_pprint_pu.PrintPopupEventArgs>(print_drugs), true);
                        }
                    }
                    else if (pres)
                    {
                        string[] strings;
                        if (getComp().printNJ)
                            strings = new string[] { "Spectacle", "Contacts" };
                        else
                            strings = new string[] { "Spectacle", "Contacts", "Both" };
                        new recPage_pprint_pu(strings, "Which Prescription?", "Print Prescription", new EventHandler<recPage_pprint_pu.PrintPopupEventArgs>(printPres));

                    }
                    else
                    {
                        // For a plain page print, the combo box is hidden when onTop and the tab
                        // is scrolled to its top. The combo box's earlier visibility is restored
                        // afterwards.
                        bool onTopTemp = mrCmbBx.Visible;
                        if (onTop) mrCmbBx.Visible = false;
                        if (onTop) tabControl1.SelectedTab.AutoScrollPosition = new Point(0);
                        else if (tabControl2.SelectedTab != null)
                            tabControl2.SelectedTab.AutoScrollPosition = new Point(0);
                        print(this, 0.8f, admin.getPrintPreview(), false, null, includeHeader);
                        mrCmbBx.Visible = onTopTemp;
                    }

                }
                // Whichever branch ran, tabControl1 and the date controls are shown again, and
                // tabControl2 is visible unless NewAppointment is showing.
                tabControl1.Visible = true;
                mrStartDateTimeLbl.Visible = true;
                mrStartDateTimeTB.Visible = true;
                mrEndDateTimeLbl.Visible = true;
                mrEndDateTimeCB.Visible = true;
                mrEndDateTimePicker.Visible = true;
                tabControl2.Visible = !NewAppointment.Visible;
            }
        }

        /// <summary>
        /// Prints the visible tab through recPage_print, adding audit entries for the print.
        /// recPage_displayFocusF9 is off for the whole call and is restored in finally, including
        /// on early returns and swallowed exceptions.
        /// </summary>
        private void print(mainPage_win mpw, float scale, bool preview, bool printToXps, string fileName, bool includeHeader)
        {
            bool recPage_displayFocusF9bTemp = Utilities.recPage_displayFocusF9;
            try
            {
                Utilities.recPage_displayFocusF9 = false;

                System.Drawing.Printing.PrinterSettings printerSettings;
                // If no XPS printer settings are found, a warning is shown and the method returns.
                // A non-empty fileName switches the chosen settings to print to that file.
                if (printToXps)
                {
                    printerSettings = NORMETOAdmin.getXpsPrinterSettings();
                    if (printerSettings == null)
                    {
                        MessageBox.Show("XPS printer not found. Please install the Microsoft XPS Document Writer driver.", "XPS Printer Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else printerSettings = admin.getPrinterSettings();
                if (!string.IsNullOrEmpty(fileName))
                {
                    printerSettings.PrintToFile = true;
                    printerSettings.PrintFileName = fileName;
                }

                //point to top of selected tab
                if (admin.getSelectPrint())
                {
                    // When select-print is on, the shown tab is scrolled to its top before
                    // printing.
                    if (onTop) tabControl1.SelectedTab.AutoScrollPosition = new Point(0);
                    else if (tabControl2.SelectedTab != null) tabControl2.SelectedTab.AutoScrollPosition = new Point(0);
                }

                if (printerSettings != null)
                {
                    recPage_print rp;
                    Invoice_View iv = null;
                    byte[] logo = null;
                    // The header uses the invoice view for the admin's location and the company
                    // logo for that view's location.
                    if (includeHeader)
                    {
                        iv = admin.getInvoiceView(admin.locid);
                        logo = admin.getCompLogo(iv.locid);
                    }
                    AuditLog_RecordAction.AddWrapper alarw = null;
                    // The patient name and birthday lookups each return an audit wrapper, which is
                    // turned into a Print action entry.
                    string patName = getPatName(out alarw);
                    AuditLog_RecordAction.convertAndAdd2(alarw, DataActionType.Print, "Printing", "to page");
                    if (onTop)
                    {
                        DateTime? dt = admin.getPatBday(acctid, out alarw);
                        AuditLog_RecordAction.convertAndAdd2(alarw, DataActionType.Print, "Printing", "to page");
                        rp = new recPage_print(tabControl1, tabControl1.SelectedTab.Text, patName,
                            providerCmbBx.Text, mrStartDateTimeTB.Text, 0.8f, dt, iv, logo);
                    }
                    else
                    {
                        // With no tabControl2 tab selected, nothing is printed.
                        if (tabControl2.SelectedTab == null) return; //make sure something is selected before printing
                        DateTime? dt = admin.getPatBday(acctid, out alarw);
                        AuditLog_RecordAction.convertAndAdd2(alarw, DataActionType.Print, "Printing", "to page");
                        rp = new recPage_print(tabControl2, tabControl2.SelectedTab.Text, patName,
                            providerCmbBx.Text, mrStartDateTimeTB.Text, 0.8f, dt, iv, logo);
                    }
                    List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
                    // Passing null logs only the visible tab's data.
                    getAuditLogsForDisplayedData(null, out alAddWrapList);
                    print(new PrintPageEventHandler(rp.PrintPage), IniSettings.GetIniValue<bool>(IniSettings.Settings.cloudIsField), preview, printerSettings, null, alAddWrapList);
                    // A user-log entry with the record's start date text and the account is
                    // written after the print is handed off.
                    admin.addUserLog(33, 3, mrStartDateTimeTB.Text, 2, acctid);
                }
            }
            catch (Exception) { /*ignore, logging is bad here*/}
            finally
            {
                Utilities.recPage_displayFocusF9 = recPage_displayFocusF9bTemp;
            }
        }

        /// <summary>
        /// With new drug RX, the selected options go to printDrug as order indices. In legacy mode
        /// each option i is turned into 43 + 5 * i for the int overload, so options 0 to 3 give 43,
        /// 48, 53 and 58.
        /// </summary>
        private void print_drugs(object sender, recPage_pprint_pu.PrintPopupEventArgs e)
        {
            List<int> pick = new List<int>();
            pick.AddRange(e.SelectedOptions);
            if (company != null && company.useNewDrugRX)
            {
                printDrug(pick);
            }
            else
            {
                for (int i = 0; i < pick.Count; i++)
                {
                    printDrug(43 + 5 * pick[i]);
                }
            }
        }

        /// <summary>
        /// Opens the clinical summary with markClinicalSummary as its callback, records the measure
        /// for this account, and then writes "1" through setField(-62, 0, false, ...).
        /// </summary>
        private void printClinicalSummary()
        {
            new customClinicalSummary(admin, acctid, getEmp(), markClinicalSummary);
            admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.ClinicalSummaryGenerated, new int[] { acctid });
            setField(-62, 0, false, "1");
        }

        /// <summary>
        /// Prints one drug prescription for each order index in a1, with the selected provider's
        /// license, DEA, NPI and name.
        /// </summary>
        private void printDrug(List<int> a1)
        {
            DateTime date;
            if (onTop)
            {
                date = DateTime.Today;
            }
            else
            {
                // Off the top page the old record's date is used, and .Value throws when it has no
                // date.
                date = getOldMedRecDate().Value;
            }

            string license_number = "";
            string provider_name = "";
            string drugEnforcement = "";
            string npi = "";
            int empid = -1;
            // Without an Employee selected, the prescriber name falls back to the admin's value
            // and the user is told to assign a doctor.
            if (providerCmbBx.SelectedItem is Employee)
            {
                try
                {
                    Employee e = (Employee)providerCmbBx.SelectedItem;
                    license_number = e.liscnum;
                    empid = e.empid;
                    drugEnforcement = e.dea;
                    provider_name = e.getProName() + "\r\n";
                    npi = e.npi;
                }
                catch (Exception e)
                {
                    Logger.WriteError(e);
                }
            }
            else
            {
                provider_name = admin.getDoctorPerscription();
                MessageBox.Show("Assign a Doctor to Auto-Fill the License Number and DEA Number.", "No Doctor Assigned to this Medical Record");
            }
            try
            {

                AuditLog_RecordAction.AddWrapper alarw = null;
                // One audit wrapper, tagged PlanOfCare, is built once and shared by every
                // prescription printed in the loop.
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(acctid, null,
                             false, null, editDate, "mcs", 0, null, DataType.MedComp, DataViewType.RecordsPage, DataActionType.None,
                             false, null, null, null);
                    al.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.PlanOfCare });
                    al.description = "Prescription";
                    alarw = new AuditLog_RecordAction.AddWrapper(al);
                }

                int fid = -5;
                // The drug list control has fid -5 and is found by its "lv_-5" name on the drug
                // tab. With no such control nothing prints.
                CNIMedList cmedList = (CNIMedList)findControl(fid, 0, "lv_" + fid, getDrugTab(), null);
                if (cmedList != null)
                {
                    for (int i = 0; i < a1.Count; i++)
                    {
                        // Each index picks an order whose Item is cast to MedicationOrder. An
                        // exception is logged and stops the remaining prescriptions.
                        MedicationOrder mo = (MedicationOrder)cmedList.getOrder(a1[i]).Item;
                        normeto.libs.Medication md = mo.Drug;
                        new printDrugRX(admin, acctid, cmedList.getOrder(a1[i]).Date,
                            md.ToString(Medication.DisplayText.FullInfo), mo.directionString(), mo.fillString(), drugEnforcement, license_number, provider_name, empid, npi, alarw);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
            }
        }
    }
}
