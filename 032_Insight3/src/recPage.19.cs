/*
 * Handles field copying, time entry and record navigation for the record page, and all of its
 * printing. pasteFields2 re-creates copied fields on the selected tab, shifted vertically and
 * selected for further editing. print(bool) sends work by tab type: drug tabs open a popup that
 * calls print_drugs and then one of the printDrug overloads, prescription tabs open a popup that
 * calls printPres, and other tabs go to the private print, which builds a recPage_print. The
 * private print also asks getAuditLogsForDisplayedData for the audit wrappers that go with the
 * output. onTop selects between tabControl1 (the current record) and tabControl2 (a past record),
 * and the printing paths save Utilities.recPage_displayFocusF9, clear it while they work and
 * restore it in a finally block.
 */
namespace Insight3
{
    #region usings
    using System;
    using normeto.libs;
    using System.Drawing;
    using normeto.opti.utilities;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.ComponentModel;
    using static normeto.libs.NORMETOAdmin;
    using System.Linq;
    using Callaren;
    using Colors = System.Windows.Media.Colors;
    #endregion

    /// <summary>
    /// A mainPage_win subclass serving as the medical record page for an account.
    /// </summary>
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
    {
        #region callaren

        /// <summary>
        /// Copies system existing selected fields to other places in medical record, keeping
        /// location offsets the same
        /// </summary>
        private void pasteFields2(Object sender, EventArgs e)
        {
            // With nothing copied, the user gets a message and the existing edit selection is left
            // as it is.
            if (!copyFieldsList.NotNullOrEmpty())
            {
                MessageBox.Show("No fields set to copy");
                return;
            }
            // The current edit selection is emptied first, so that only the pasted controls are
            // selected afterwards; the loop ends only because removeEditRecsSelected(0) shrinks
            // editRecsSelectedFields.
            while (editRecsSelectedFields.Count != 0)
            {
                removeEditRecsSelected(0);
            }
            TabPage currentPage = tabControl1.SelectedTab;
            // minY and minX track the topmost copied control, with -1 meaning none seen yet; only
            // minY feeds the offset later.
            int minY = -1;
            int minX = -1;
            for (int i = 0; i < copyFieldsList.Count; i++)
            {
                Control tempCopy = copyFieldsList[i];
                // The topmost check runs before any removal below, so a tb_ control that is then
                // dropped can still set minY. Example: copies at Y 120 and 80 leave minY at 80.
                if (minY < 0 || tempCopy.Location.Y < minY)
                {
                    minY = tempCopy.Location.Y;
                    minX = tempCopy.Location.X;
                }
                // tb_ entries are removed from the copy list, and i is stepped back so the entry
                // that slides into position i is not skipped.
                if (tempCopy.Name.StartsWith("tb_"))
                {
                    copyFieldsList.RemoveAt(i);
                    i--;
                    continue;
                }
                // For a label lb_N, any mc_N entry in the list is removed, because the label's
                // pass re-creates the field from the pair; each removal steps both j and i back by
                // one.
                if (tempCopy.Name.StartsWith("lb_"))
                {
                    String matchMCName = "mc_" + tempCopy.Name.Substring(3);
                    for (int j = 0; j < copyFieldsList.Count; j++)
                    {
                        if (copyFieldsList[j].Name.Equals(matchMCName))
                        {
                            copyFieldsList.RemoveAt(j);
                            j += -1;
                            i += -1;
                        }
                    }
                }
            }
            // The offset moves the topmost copied control to p.Y: p.Y 300 with minY 80 gives
            // changeY 220, and every pasted control lands 220 pixels lower than its source.
            int changeY = p.Y - minY;
            // A null sender ignores p and places the copies one page height plus 10 below their
            // originals.
            if (sender == null)
            {
                changeY = currentPage.Height + 10;
            }
            int index = tabControl1.TabPages.IndexOf(currentPage);
            for (int i = 0; i < copyFieldsList.Count; i++)
            {
                Control lb = copyFieldsList[i];
                // Names are a three-character prefix followed by the field id, so "mc_42" gives
                // 42; a remainder that is not an integer throws FormatException, which this method
                // does not catch.
                int fid = int.Parse(lb.Name.Substring(3));
                // An mc_ control is swapped for its lb_ partner on the same parent when one
                // exists, so the label's position and look are read from the pair.
                if (lb.Name.StartsWith("mc_"))
                {
                    Control tempLB = MedComp.findItem("lb_" + fid, lb.Parent);
                    if (tempLB != null)
                    {
                        lb = tempLB;
                    }
                }
                // Without an mc_ partner, the control keeps location 0,0, a null font and colors
                // of 0, and its size falls back to the label's size.
                Control tb = MedComp.findItem("mc_" + fid, (Control)lb.Parent);
                int tbX = 0;
                int tbY = 0;
                Font tbFont = null;
                int tbForeColor = 0;
                int tbBackColor = 0;
                int tbWidth = lb.Width;
                int tbHeight = lb.Height;
                if (tb != null)
                {
                    tbX = tb.Location.X;
                    // Only Y is shifted by changeY, so horizontal positions and the spacing
                    // between label and control match the source.
                    tbY = tb.Location.Y + changeY;
                    tbFont = tb.Font;
                    tbForeColor = tb.ForeColor.ToArgb();
                    tbBackColor = FieldPage.getBackColor(tb);
                    tbWidth = tb.Width;
                    tbHeight = tb.Height;
                }
                // The tab order is read again on every pass, after the fields pasted so far have
                // been added to the page.
                int maxTabI = recPage_edit.getTabOrder(currentPage);
                int backColor = FieldPage.getBackColor(lb);
                // copyNewField builds a new Field from the source fid; from here on the new
                // field's fid, not the source fid, is used for layout and lookup.
                Field tempField = rpe.copyNewField(fid);
                // addField creates the controls on the current page at the shifted label and
                // control positions, with the source colors and fonts; the many optional arguments
                // are passed empty or null.
                Control c = addField(admin, tempField, new FieldPage(index, tempField.fid, lb.Location.X, changeY + lb.Location.Y,
                                                                                tbX, tbY, tbWidth, tbHeight, backColor, lb.ForeColor.ToArgb(), lb.Font, tbFont, tbBackColor, tbForeColor),
                                                                        currentPage, false, new string[0][], maxTabI, true, true, BorderStyle.Fixed3D, null, null, new string[0][], null, new string[0][],
                                                                        null, null, null, null, null, null, null, null, null, null, null, readOnly, ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList, null, 0, true);
                // Each control that was created joins the edit selection and is shaded DarkGray.
                if (c != null)
                {
                    addEditRecsSelected(c);
                    c.BackColor = Color.DarkGray;
                }
                // When the source was a Label, or addField returned null, the new field's lb_
                // label is searched for on the current page and also selected and shaded.
                if (lb is Label || c == null)
                {
                    Control found = MedComp.findItem("lb_" + (tempField.fid), currentPage, true);
                    if (found != null)
                    {
                        addEditRecsSelected(found);
                        found.BackColor = Color.DarkGray;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the current time in the selected TextBox.
        /// </summary>
        private void placeTime(Object sender, System.EventArgs e)
        {
            // This acts on the box held in NORMETOTextBox.current_focus and does nothing in record
            // edit mode, when nothing is held, or when that control is not a TextBox.
            Control focus = NORMETOTextBox.current_focus;
            if (focus != null && !Utilities.recPage_edit_mode)
            {
                if (focus is TextBox)
                {
                    // "hh:mm tt" gives a 12-hour time with the culture's AM/PM designator, so
                    // 14:05 becomes "02:05 PM"; the whole text is replaced and the caret is then
                    // moved to its end.
                    focus.Text = DateTime.Now.ToString("hh:mm tt");
                    ((TextBox)focus).SelectionStart = ((TextBox)focus).TextLength;
                }
            }
        }

        /// <summary>
        /// mrCmbBx moves one entry forward and stays put at the last entry. A failure while
        /// changing the selection is logged, and bottom_click runs with null arguments in every
        /// case.
        /// </summary>
        private void PreviousAppointment_Click(object sender, EventArgs e)
        {
            try
            {
                if (mrCmbBx.SelectedIndex + 1 < mrCmbBx.Items.Count)
                {
                    mrCmbBx.SelectedIndex++;
                }
            }
            catch (Exception err)
            {
                Logger.WriteError(err);
            }
            bottom_click(null, null);
        }

        /// <summary>
        /// Gets the AuditLogs for selected data in displayed record (e.g. alWrap Objects)
        /// </summary>
        /// <param name="recTabPageList">Can pass in a list of RecTabPages to get alAddWraps that match those <see cref="RecTabPage"/>s.</param>
        /// <param name="alAddWrapList">Returns the AddWrappers(Record Action AddWrappers, to be specific) that have been used in the displayed record by the user, while the user had an active account.</param>
        private void getAuditLogsForDisplayedData(List<RecTabPage> recTabPageList, out List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // alAddWrapList is null on every early return and whenever no wrapper qualifies, so
            // callers must accept a null list.
            alAddWrapList = null;
            // A non-null empty list means there is nothing to audit; a null list means the
            // currently displayed tab is used instead.
            if (recTabPageList != null && recTabPageList.Count < 1)
                return;
            MedRecTemplate medrecTemp = null;
            // The template is found through currMc's templateid, or else through currMcrx's, both
            // as MeasurementSet; without a template nothing is produced.
            if (currMc != null && !string.IsNullOrEmpty(currMc.templateid))
                medrecTemp = NORMETOAdmin.Admin.getTemplate(MedRecDataType.MeasurementSet, currMc.templateid);
            else if (currMcrx != null && !string.IsNullOrEmpty(currMcrx.templateid))
                medrecTemp = NORMETOAdmin.Admin.getTemplate(MedRecDataType.MeasurementSet, currMcrx.templateid);
            // get it from the admin
            if (medrecTemp == null)
                return;

            // A page value of 1 means tab titles are matched against RecTabPage.name
            // (tabControl1), and 2 against sc_name (tabControl2).
            int page = 1;
            List<RecTabPage> notMeasuredRecTabPages = null;

            #region fills notMeasuredRecTabPages and page

            string saveTitle = null;
            if (recTabPageList == null)
            {
                // When tabControl2 is visible it takes priority over tabControl1; a missing or
                // empty title ends the method.
                if (tabControl2.Visible)
                {
                    page = 2;
                    saveTitle = tabControl2.SelectedTab.Text;
                }
                else if (tabControl1.Visible)
                    saveTitle = tabControl1.SelectedTab.Text;
                if (string.IsNullOrEmpty(saveTitle))
                    return;
                RecTabPage newRecTabPage = new RecTabPage();
                if (page == 1)
                    newRecTabPage.name = saveTitle;
                else
                    newRecTabPage.sc_name = saveTitle;
            }
            else
            {
                // page is still 1 in this branch, so each given entry is matched by name only; a
                // matched entry gets its template position as index and is kept, and unmatched
                // entries are dropped.
                for (int i = recTabPageList.Count - 1; i >= 0; i--)
                {
                    RecTabPage oldRecTabPage = recTabPageList[i];
                    for (int j = 0; j < medrecTemp.names.Count; j++)
                    {
                        RecTabPage recTabPage = medrecTemp.names[j];
                        if ((page == 1 && recTabPage.name.Equals(oldRecTabPage.name)) || (page == 2 && recTabPage.sc_name.Equals(oldRecTabPage.sc_name)))
                        {
                            oldRecTabPage.index = j;
                            ValneVo.Add(ref notMeasuredRecTabPages, oldRecTabPage);
                            break;
                        }
                    }
                }
            }
            // does not have a oldRecTabPage, need to look at all fields, so get it from the current medrecTemp
            if (recTabPageList == null)
            {
                // The displayed title is looked up among the template's pages, and the matching
                // entry's index is set to its position so its FieldPages can be found below.
                RecTabPage tempRecTabPage = null;
                for (int i = 0; i < medrecTemp.names.Count; i++)
                {
                    RecTabPage recTabPage = medrecTemp.names[i];
                    if ((page == 1 && recTabPage.name.Equals(saveTitle)) || (page == 2 && recTabPage.sc_name.Equals(saveTitle)))
                    {
                        tempRecTabPage = recTabPage;
                        tempRecTabPage.index = i;
                        break;
                    }
                }
                // The method gives up when no template page matches, when a non-prescription page
                // has no currMc, or when a prescription page has no currMcrx.
                if ((tempRecTabPage == null || (!tempRecTabPage.pres && currMc == null)) ||
                    (tempRecTabPage.pres && currMcrx == null))
                    return;
                ValneVo.Add(ref notMeasuredRecTabPages, tempRecTabPage);
            }
            #endregion
            if (!notMeasuredRecTabPages.NotNullOrEmpty())
                return;

            List<DataType> dataTypeList = null;
            List<SubDataType> subDataTypeList = null;
            bool showMCS = false;
            bool showMCRX = false;
            // Plain pages (neither drug nor pres) gather data types from their fields,
            // prescription pages only set showMCRX, and drug pages add nothing.
            foreach (RecTabPage recTabPage in notMeasuredRecTabPages)
            {
                Nullable<DateTime> _date = (recTabPage.pres || currMc == null) ? currMcrx.startDateTime : currMc.startDateTime;
                if (!recTabPage.drug && !recTabPage.pres)
                {
                    showMCS = true;
                    //// get Field Pages for specific page
                    List<FieldPage> medrecFieldPages = CNIArray.ToList(medrecTemp.FieldPageArray, false);
                    ValneVo.Sort(ref medrecFieldPages, FieldPage.ComparePage());
                    FieldPage searchMedrecFieldPage = new FieldPage();
                    searchMedrecFieldPage.page = recTabPage.index;
                    List<FieldPage> fieldPages = ValneVo.SearchList_GetAllMatching(searchMedrecFieldPage, medrecFieldPages, FieldPage.ComparePage());
                    // A plain page with no FieldPages ends the whole method, and any types
                    // gathered from earlier pages are discarded.
                    if (!fieldPages.NotNullOrEmpty())
                        return;
                    List<Field> medrecFields = CNIArray.ToList(medrecTemp.FieldArray, false);
                    ValneVo.Sort(ref medrecFields, Field.CompareFid());
                    List<Field> fields = null;
                    // Each FieldPage's fid is looked up in the fid-sorted template fields and
                    // inserted into fields, which is kept sorted by fid.
                    foreach (FieldPage fieldPage in fieldPages)
                    {
                        Field searchMedrecField = new Field();
                        searchMedrecField.fid = fieldPage.fid;
                        Field medrecField = ValneVo.SearchList_GetFirstMatching(searchMedrecField, medrecFields, Field.CompareFid());
                        ValneVo.InsertIntoSortedList(ref fields, medrecField, Field.CompareFid());
                    }
                    List<DataType> tempDataTypeList = null;
                    // getSubDataTypeListForFids returns the sub types and fills tempDataTypeList
                    // by ref; both are merged into the running lists across pages.
                    List<SubDataType> tempSubDataTypeList = MedComp.getSubDataTypeListForFids(true, fields, null, ref tempDataTypeList);
                    ValneVo.AddValuesFromOther(ref dataTypeList, tempDataTypeList);
                    ValneVo.AddValuesFromOther(ref subDataTypeList, tempSubDataTypeList);
                }
                else if (recTabPage.pres)
                    showMCRX = true;
            }
            // One "mcs" wrapper covers the MedComp data when a plain page was seen and currMc has
            // a start time, which becomes measured_at.
            if (showMCS && currMc != null && currMc.startDateTime != null)
            {
                AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(acctid, measured_at: currMc.startDateTime, level: "mcs", dataType: DataType.PerMedRecClincAll);
                alRecAction.subDataTypeList = subDataTypeList;
                // The wrapper's dataTypeList gets its own dataType first and then the collected
                // types, but only when some were collected.
                if (dataTypeList.NotNullOrEmpty())
                {
                    ValneVo.AddValue(ref alRecAction.dataTypeList, alRecAction.dataType);
                    ValneVo.AddValuesFromOther(ref alRecAction.dataTypeList, dataTypeList);
                }
                alRecAction.description = "MedComp data";
                ValneVo.Add(ref alAddWrapList, new AuditLog_RecordAction.AddWrapper(alRecAction));
            }
            // A separate "mcrx" wrapper of type PerMedRecClincCl is added when a prescription page
            // was seen and currMcrx has a start time.
            if (showMCRX && currMcrx != null && currMcrx.startDateTime != null)
            {
                AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(acctid, measured_at: currMcrx.startDateTime, level: "mcrx", dataType: DataType.PerMedRecClincCl);
                alRecAction.description = "MedComp RX->Spectacle and Contact Lens RX data";
                ValneVo.Add(ref alAddWrapList, new AuditLog_RecordAction.AddWrapper(alRecAction));
            }
        }
        #endregion
        #region past medical records printing

        /// <summary>
        /// Prints the selected tab.
        /// </summary>
        public override void print()
        {
            // The parameterless override prints without the page header.
            print(false);
        }

        /// <summary>
        /// Prints the selected tab of the currently viewed medical record. Prints a pop-up menu if the displayed medical record is a per medrec (e.g. per-day record).
        /// It also has different behavior for print if it's displaying a Drug Rx or Prescription (spectacle or contacts).
        /// </summary>
        /// <param name="includeHeader">When true, indicates whether the page header should be included.</param>
        public void print(bool includeHeader)
        {
            // A user without print rights gets a message and nothing prints; with no currentEmp
            // the check is skipped.
            if (admin.currentEmp != null && !admin.currentEmp.getPrintRxandMedRec())
            {
                MessageBox.Show("The current user does not have access to print Medical Records or Prescriptions.");
                return;
            }
            // onTop decides which tab control stays visible while printing; the end of the method
            // sets visibility again.
            tabControl1.Visible = onTop;
            tabControl2.Visible = !onTop;
            // names is indexed by tabControl1.SelectedIndex, so it must line up with tabControl1's
            // pages.
            if (tabControl1.Visible && names[tabControl1.SelectedIndex].drug)
            {
                if (company.useNewDrugRX)
                {
                    int currDrugIndex = -5;
                    // With the new drug RX, the drug names come from the med list on the drug tab;
                    // when that list is not found, no popup opens.
                    CNIMedList medList = (CNIMedList)findControl(currDrugIndex, 0, null, getDrugTab());
                    if (medList != null)
                        new recPage_pprint_pu(medList.getDrugsAsStringArray(), "Which Drug RX?", "Print Drug Prescription", print_drugs, true);
                }
                else
                    new recPage_pprint_pu(new String[] { "Prescription 1", "Prescription 2", "Prescription 3", "Prescription 4" }, "Which Drug RX?",
                        "Print Drug Prescription", print_drugs, true);
            }
            else if (tabControl1.Visible && names[tabControl1.SelectedIndex].pres)
            {
                string[] options;
                // With printNJ the "Both" option is left out, so printPres only gets 0 or 1 from
                // this popup.
                if (company.printNJ)
                {
                    options = new String[] { "Spectacle", "Contacts" };
                }
                else
                {
                    options = new String[] { "Spectacle", "Contacts", "Both" };
                }
                new recPage_pprint_pu(options, "Which Prescription?", "Print Prescription", printPres);
            }
            else if (tabControl2.Visible == true)
            {
                // For a past record, the drug and pres flags come from the names entry whose
                // sc_name equals the selected tab's text; with no match the tab prints as an
                // ordinary page.
                bool drugs = false;
                bool pres = false;
                if (tabControl2.SelectedTab != null)
                {
                    string selectedName = tabControl2.SelectedTab.Text;
                    for (int i = 0; i < names.Length; i++)
                    {
                        if (string.Equals(names[i].sc_name, selectedName))
                        {
                            drugs = names[i].drug;
                            pres = names[i].pres;
                            break;
                        }
                    }
                }
                bool drug = drugs;
                if (drug)
                {
                    if (company.useNewDrugRX)
                    {
                        int currDrugIndex = -5;
                        CNIMedList medList = (CNIMedList)findControl(currDrugIndex, 0, null, tabControl2.SelectedTab);
                        // Unlike the tabControl1 branch, a missing med list still opens the popup,
                        // with an empty list of choices.
                        new recPage_pprint_pu(medList != null ? medList.getDrugsAsStringArray() : new string[] { }, "Which Drug RX?", "Print Drug Prescription", print_drugs, true);
                    }
                    else
                        new recPage_pprint_pu(new String[] { "Prescription 1", "Prescription 2", "Prescription 3", "Prescription 4" }, "Which Drug RX?",
                        "Print Drug Prescription", print_drugs, true);
                }
                else if (pres)
                {
                    string[] options;
                    if (company.printNJ)
                    {
                        options = new String[] { "Spectacle", "Contacts" };
                    }
                    else
                    {
                        options = new String[] { "Spectacle", "Contacts", "Both" };
                    }
                    new recPage_pprint_pu(options, "Which Prescription?", "Print Prescription", printPres);
                }
                else
                {
                    // mrCmbBx's visibility is saved and hidden when onTop, the selected tab is
                    // scrolled back to its top-left, and the visibility is restored after
                    // printing.
                    bool mrCmbBxVisible = mrCmbBx.Visible;
                    if (onTop)
                    {
                        mrCmbBx.Visible = false;
                    }
                    if (onTop)
                    {
                        tabControl1.SelectedTab.AutoScrollPosition = new Point(0);
                    }
                    else if (tabControl2.SelectedTab != null)
                    {
                        tabControl2.SelectedTab.AutoScrollPosition = new Point(0);
                    }
                    // The page prints at scale 0.8 with the admin preview setting, not to XPS and
                    // not to a file.
                    print(this, 0.8f, admin.getPrintPreview(), false, null, includeHeader);
                    mrCmbBx.Visible = mrCmbBxVisible;
                }
            }
            else
            {
                bool mrCmbBxVisible = mrCmbBx.Visible;
                if (onTop)
                {
                    mrCmbBx.Visible = false;
                }
                if (onTop)
                {
                    tabControl1.SelectedTab.AutoScrollPosition = new Point(0);
                }
                else if (tabControl2.SelectedTab != null)
                {
                    tabControl2.SelectedTab.AutoScrollPosition = new Point(0);
                }
                print(this, 0.8f, admin.getPrintPreview(), false, null, includeHeader);
                mrCmbBx.Visible = mrCmbBxVisible;
            }
            // Afterwards tabControl1 and the date controls are shown, and tabControl2's visibility
            // follows NewAppointment rather than its earlier state.
            tabControl1.Visible = true;
            mrStartDateTimeLbl.Visible = true;
            mrStartDateTimeTB.Visible = true;
            mrEndDateTimeLbl.Visible = true;
            mrEndDateTimeCB.Visible = true;
            mrEndDateTimePicker.Visible = true;
            tabControl2.Visible = !NewAppointment.Visible;
        }

        /// <summary>
        /// Printing helper method that creates a PrintDocument based on given parameters. Sets the account, Patient number,
        /// and Dispensed Date and Time on recPage_print, a PrintDocument. Then prints.
        /// </summary>
        /// <param name="mpw">The mainPage_win to print.</param>
        /// <param name="scale">The Scale Factor. (0.8f seems to be default)</param>
        /// <param name="preview">If True, then it displays the print preview. Else, it displays a standard printing dialog.</param>
        /// <param name="printToXps">If True, prints with the XPS printer.</param>
        /// <param name="fileName">The file location to print to. When null, prints to User-Selected Printer.</param>
        /// <param name="includeHeader">Indicates whether the page header should be included.</param>
        private void print(mainPage_win mpw, float scale, bool preview, bool printToXps, string fileName, bool includeHeader)
        {
            // The F9 focus display flag is cleared for the whole print; the finally block restores
            // it on early returns and on exceptions too.
            bool tempDisplayFocusF9 = Utilities.recPage_displayFocusF9;
            try
            {
                Utilities.recPage_displayFocusF9 = false;
                PrinterSettings ps = null;
                // XPS output needs the XPS printer settings; without them the user is warned and
                // nothing prints.
                if (printToXps)
                {
                    ps = NORMETOAdmin.getXpsPrinterSettings();
                    if (ps == null)
                    {
                        MessageBox.Show(@"XPS printer not found. Please install the Microsoft XPS Document Writer driver.", "XPS Printer Missing",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    ps = admin.getPrinterSettings();
                }
                // A file name sends the output to that file instead of to the printer.
                if (!string.IsNullOrEmpty(fileName))
                {
                    ps.PrintToFile = true;
                    ps.PrintFileName = fileName;
                }
                // When admin.getSelectPrint is on, the visible tab is scrolled back to its
                // top-left before the page is captured.
                if (admin.getSelectPrint())
                {
                    if (onTop)
                    {
                        tabControl1.SelectedTab.AutoScrollPosition = new Point(0);
                    }
                    else if (tabControl2.SelectedTab != null)
                    {
                        tabControl2.SelectedTab.AutoScrollPosition = new Point(0);
                    }
                }
                if (ps != null)
                {
                    recPage_print recp;
                    Invoice_View iv = null;
                    byte[] compLogo = null;
                    // The header uses the invoice view for the admin's current location and the
                    // company logo for that view's location.
                    if (includeHeader)
                    {
                        iv = admin.getInvoiceView(admin.locid);
                        compLogo = admin.getCompLogo(iv.locid);
                    }
                    AuditLog_RecordAction.AddWrapper alAddWrapPatName = null;
                    // Reading the patient name yields an audit wrapper that is recorded as
                    // uploaded for printing; the birthday read reuses it by ref and records it
                    // again.
                    string pat_name = getPatName(out alAddWrapPatName);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapPatName, DataActionType.Uploaded, "Printing", "to page");
                    if (onTop)
                    {
                        Nullable<System.DateTime> pat_bday = admin.getPatBday(acctid, ref alAddWrapPatName);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapPatName, DataActionType.Uploaded, "Printing", "to page");
                        recp = new Callaren.recPage_print(tabControl1, tabControl1.SelectedTab.Text, pat_name, providerCmbBx.Text, mrStartDateTimeTB.Text,
                                                                            0.8f, pat_bday, iv, compLogo);
                    }
                    else
                    {
                        // A past record with no selected tab ends without printing; the finally
                        // block still restores the flag.
                        if (tabControl2.SelectedTab == null)
                        {
                            return;
                        }
                        Nullable<System.DateTime> pat_bday = admin.getPatBday(acctid, ref alAddWrapPatName);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrapPatName, DataActionType.Uploaded, "Printing", "to page");
                        recp = new Callaren.recPage_print(tabControl2, tabControl2.SelectedTab.Text, pat_name, providerCmbBx.Text, mrStartDateTimeTB.Text,
                                                                            0.8f, pat_bday, iv, compLogo);
                    }
                    List<AuditLog_RecordAction.AddWrapper> alAddWrapList;
                    // Audit wrappers for the displayed tab go to mainPage_win.print together with
                    // the page renderer, and the INI key "printLandscape" sets the orientation.
                    getAuditLogsForDisplayedData(null, out alAddWrapList);
                    mainPage_win.print(recp.PrintPage, NORMETOAdmin.getBoolIniVal("printLandscape"), preview, ps, alAddWrapList);
                    // A user log entry is written after the print call returns.
                    admin.addUserLog(33, 3, mrStartDateTimeTB.Text, 2, acctid);
                }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                Utilities.recPage_displayFocusF9 = tempDisplayFocusF9;
            }
        }

        /// <summary>
        /// Callback for printing Drug Rx(es) from a past medical record. Prints the selected Drug Rx(es) for the past medical record. If company.UseNewDrugRx is false,
        /// prints older style Drug Rx prescriptions.
        /// </summary>
        private void print_drugs(object sender, recPage_pprint_pu.PrintPopupEventArgs e)
        {
            // The popup's chosen indexes are copied into a List<int> so they can be passed to
            // printDrug.
            List<int> selected_options = new List<int>();
            selected_options.AddRange(e.SelectedOptions);
            //prints all / the required prescriptions
            if (company.useNewDrugRX)
            {
                printDrug(selected_options);
            }
            else // if the company is using the old RXs
            {
                // Old-style choices map to field numbers spaced five apart: index 1 ("Prescription
                // 2") gives 43 + 5 × 1 = 48, and printDrug(int) reads fields 48 to 51.
                for (int i = 0; i < selected_options.Count; i++)
                {
                    printDrug(43 + 5 * selected_options[i]);
                }
            }
        }

        /// <summary>
        /// Prints the clinical summary page from a past medical record. Calls markClinicalSummary in the Callback.
        /// </summary>
        private void printClinicalSummary()
        {
            // The clinical summary opens with markClinicalSummary as its callback; a
            // meaningful-use measure is then recorded for the account and field -62 is set to "1".
            new customClinicalSummary(admin, acctid, getEmp(), markClinicalSummary, true, false);
            admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.PatientElectronicAccessToHealthInformation, new int[] { acctid });
            setField(-62, 0, false, "1");
        }

        /// <summary>
        /// Prints the selected Drug Rx orders of the Med List.
        /// </summary>
        /// <param name="a1">The indexes of the selected orders in the Med List.</param>
        private void printDrug(System.Collections.Generic.List<int> a1)
        {
            DateTime date;
            // The current record prints with today's date and a past record with its own date; a
            // null past date makes the cast throw before the try block below.
            if (onTop)
            {
                date = DateTime.Today;
            }
            else
            {
                date = (DateTime)getOldMedRecDate();
            }

            #region provider info
            string license = "";
            string name = "";
            string deanum = "";
            string npinum = "";
            int empid = -1;
            //v6 adding: prescribing doctor, corresponding lisnce number and dea number
            if (providerCmbBx.SelectedItem is Employee)
            {
                try
                {
                    Employee preEmp = (Employee)providerCmbBx.SelectedItem;
                    license = preEmp.liscnum;
                    empid = preEmp.empid;
                    deanum = preEmp.dea;
                    name = preEmp.getProName() + "\r\n";
                    npinum = preEmp.npi;
                }
                catch (Exception err)
                {
                    Logger.WriteError(err);
                }
            }
            else
            {
                name = admin.getDoctorPerscription();
                MessageBox.Show("Assign a Doctor to Auto-Fill the License Number and DEA Number.", "No Doctor Assigned to this Medical Record");
            }
            #endregion

            try
            {
                // One audit wrapper, with measured_at set to editDate, is built and shared by
                // every order printed in this call.
                AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(acctid, measured_at: editDate, level: "mcs", dataType: DataType.PrecriptionForPastDrugRx);
                alRecAction.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.PrintedAPastDrugRX });
                alRecAction.description = "Prescription";
                AuditLog_RecordAction.AddWrapper alAddWrap = new AuditLog_RecordAction.AddWrapper(alRecAction);
                int currDrugIndex = -5;
                CNIMedList medList = (CNIMedList)findControl(currDrugIndex, 0, null, getDrugTab());
                if (medList != null)
                {
                    // Each chosen index picks an order from the med list, and each order gets its
                    // own printDrugRX; an exception is logged and stops the remaining orders.
                    for (int i = 0; i < a1.Count; ++i)
                    {
                        MedicationOrder drugOrder = (MedicationOrder)medList.getOrder(a1[i]).Item;
                        Medication drug = drugOrder.Drug;
                        var drugString = drug.ToString(normeto.libs.Medication.DisplayText.Interpreted);
                        new printDrugRX(admin, acctid, date, drugString, drugOrder.directionString(), drugOrder.fillString(),
                            deanum, license, name, empid, npinum, alAddWrap);
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.WriteError(e);
            }
        }

        /// <summary>
        /// Prints a Drug Rx at the given index (of the given medical record) in the Med List. Used for the older style of drugs.
        /// </summary>
        /// <param name="num">The index starting point of the Drug Rx. Presumably the index of the Drug Rx field.</param>
        private void printDrug(int num)
        {
            DateTime date;
            if (onTop)
            {
                date = DateTime.Today;
            }
            else
            {
                date = (DateTime)getOldMedRecDate();
            }

            // The four old-style fields are looked up on the drug tab found here.
            TabPage drugPg = getDrugTab();

            #region provider info
            string license = "";
            string name = "";
            string npinum = "";
            int empid = -1;
            //v6 adding: prescribing doctor, corresponding lisnce number and dea number
            if (providerCmbBx.SelectedItem is Employee)
            {
                try
                {
                    Employee preEmp = (Employee)providerCmbBx.SelectedItem;
                    license = preEmp.liscnum;
                    empid = preEmp.empid;
                    name = preEmp.getProName() + "\r\n";
                    npinum = preEmp.npi;
                }
                catch (Exception err)
                {
                    Logger.WriteError(err);
                }
            }
            else
            {
                name = admin.getDoctorPerscription();
                MessageBox.Show("Assign a Doctor to Auto-Fill the License Number and DEA Number.", "No Doctor Assigned to this Medical Record");
            }
            #endregion

            try
            {
                AuditLog_RecordAction alRecAction = new AuditLog_RecordAction(acctid, measured_at: editDate, level: "mcs", dataType: DataType.PrecriptionForPastDrugRx);
                alRecAction.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.PrintedAPastDrugRX });
                alRecAction.description = "Prescription";
                AuditLog_RecordAction.AddWrapper alAddWrap = new AuditLog_RecordAction.AddWrapper(alRecAction);
                // Fields num to num+3 fill the slots that the list overload fills with drug text,
                // directions, fill text and DEA number. A missing field throws, which is logged,
                // and nothing prints.
                new printDrugRX(admin, acctid, date, findControl(num, 0, null, drugPg).Text,
                    findControl(num + 1, 0, null, drugPg).Text,
                    findControl(num + 2, 0, null, drugPg).Text,
                    findControl(num + 3, 0, null, drugPg).Text,
                    license, name, empid, npinum, alAddWrap);
            }
            catch (System.Exception e)
            {
                Logger.WriteError(e);
            }
        }

        /// <summary>
        /// Callback for printing a Spectacle or Contacts Prescription from a past medical record. 
        /// </summary>
        /// <param name="e">A list of integers corresponding to the printing pop-up menu. All lists however appears to have one Item in the list, set to 0 for Specticles, 1 for Contact Lens, 2 for Both.</param>
        private void printPres(object sender, recPage_pprint_pu.PrintPopupEventArgs e)
        {
            // Only the first chosen option is used: 0 for spectacles, 1 for contacts, 2 for both.
            int selected_opt = e.SelectedOptions[0];

            // date starts as the default DateTime and is replaced inside the try block unless an
            // exception comes first.
            Nullable<DateTime> date = new DateTime();
            string license = "";
            string name = null;
            int empid = -1;

            #region provider info
            try
            {
                // Unlike printDrug, no message appears when no Employee is selected; the name
                // stays null and the license stays empty.
                if (providerCmbBx.SelectedItem is Employee)
                {
                    Employee preEmp = (Employee)providerCmbBx.SelectedItem;
                    license = preEmp.liscnum;
                    empid = preEmp.empid;
                    name = preEmp.getProName() + "\r\n";
                }
                if (onTop)
                {
                    date = DateTime.Today;
                }
                else
                {
                    date = getOldMedRecDate();
                }
            }
            catch (Exception err)
            {
                Logger.WriteError(err);
            }
            #endregion

            // For the current record, pending spectacle and contact edits are saved first, so that
            // editSPxml and editCLxml hold them when the printout is built.
            if (onTop)
            {
                switch (selected_opt)
                {
                    case 0:
                        saveEditSPrx();
                        new printPersPage(admin, acctid, editSPxml, date, tcSP.SelectedIndex, license, name, empid, alAddWrapMcrx);
                        break;
                    case 1:
                        saveEditCLRX(null, null);
                        new printPersPageCL(admin, acctid, gbCLrx, date, license, name, empid, editCLxml, alAddWrapMcrx);
                        break;
                    case 2:
                        saveEditSPrx();
                        saveEditCLRX(null, null);
                        new printPersPageBoth(admin, acctid, editSPxml, tcSP.SelectedIndex, editCLxml, gbCLrx, date, date, license, name, empid, alAddWrapMcrx);
                        break;
                }
            }
            else
            {
                // A past record prints from the old copies with alAddWrapMcrxOld and saves nothing
                // first; "Both" passes the same date for both prescriptions.
                switch (selected_opt)
                {
                    case 0:
                        new printPersPage(admin, acctid, oldeditSPxml, date, oldtc_SP.SelectedIndex, license, name, empid, alAddWrapMcrxOld);
                        break;
                    case 1:
                        new printPersPageCL(admin, acctid, oldgbCL, date, license, name, empid, oldeditCLxml, alAddWrapMcrxOld);
                        break;
                    case 2:
                        new printPersPageBoth(admin, acctid, oldeditSPxml, oldtc_SP.SelectedIndex, oldeditCLxml, oldgbCL, date, date, license, name, empid, alAddWrapMcrxOld);
                        break;
                }
            }
        }

        /// <summary>
        /// Callback for printing a past medical record, with the header.
        /// </summary>
        private void printHeader(Object sender, System.EventArgs e)
        {
            // This is the menu callback that prints the selected tab with its header.
            print(true);
        }

        /// <summary>
        /// Callback for printing a medical record to PDF.
        /// </summary>
        private void printToPDF(Object sender, System.EventArgs e)
        {
            bool tempDisplayFocusF9 = Utilities.recPage_displayFocusF9;
            // Which menu item raised the event decides whether blank fields are hidden in the PDF.
            bool printHideBlanks = sender == printToPDFHideBlanksMI;
            try
            {
                Utilities.recPage_displayFocusF9 = false;
                // The shared NORMETOListTextBox list is emptied and hidden before the tab is
                // rendered.
                if (NORMETOListTextBox.lb != null)
                {
                    NORMETOListTextBox.lb.Items.Clear();
                    NORMETOListTextBox.lb.Visible = false;
                }
                if (onTop)
                {
                    // The current record prints with names and a past record with oldRecTabPages,
                    // or an empty array when that is null; with no past tab selected nothing
                    // prints.
                    printToPDF(tabControl1, names, null, true, printHideBlanks);
                }
                else if (tabControl2.SelectedTab != null)
                {
                    printToPDF(tabControl2, oldRecTabPages == null ? new RecTabPage[0] : oldRecTabPages.ToArray(), null, true, printHideBlanks, true);
                }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                Utilities.recPage_displayFocusF9 = tempDisplayFocusF9;
            }
        }

        /// <summary>
        /// Callback for printing all medical records to PDF. Seems to always print MCS (Medical Record) types even if the Medical Record is using a custom template.
        /// </summary>
        private void printAllToPDF(Object sender, System.EventArgs e)
        {
            // Choosing a folder comes first; cancelling the dialog returns before any flag is
            // changed.
            var folderDialog = new FolderBrowserDialog();
            folderDialog.Description = "Save " + top_name.Text + " Medical Records to a folder";
            folderDialog.ShowNewFolderButton = true;
            if (DialogResult.OK != folderDialog.ShowDialog())
            {
                return;
            }
            var basePath = folderDialog.SelectedPath;

            bool tempDisplayFocusF9 = Utilities.recPage_displayFocusF9;
            bool printHideBlanks = sender == printToPDFHideBlanksMI;
            try
            {
                Utilities.recPage_displayFocusF9 = false;
                bool saveMR = false;
                // The current record's PDF is written only when at least one of its pages has save
                // set.
                for (int i = 0; i < names.Length; i++)
                    if (names[i].save)
                    {
                        saveMR = true;
                        break;
                    }
                if (saveMR)
                    printToPDF(tabControl1, names, basePath + "//medrec"
                        + NORMETOAdmin.displayDate(DateTime.Today).Replace("/", "_").Replace(":", "_") + @".pdf", false, printHideBlanks);
                // The past records are then written into the same folder by printAllMedRecsToPDF.
                printAllMedRecsToPDF(basePath, false);
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                Utilities.recPage_displayFocusF9 = tempDisplayFocusF9;
            }
        }
        #endregion
    }
}
