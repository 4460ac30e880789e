/*
 * Event handlers for a scheduling page: location, date, employee and menu events on the daily,
 * weekly, monthly and search tabs, plus printing of those views. Context-menu handlers pick one
 * appointment by using the `column` and `row` fields for the slot, the parent menu's index for the
 * entry within it, and the selected tab (0 daily, 1 weekly) to choose between `dailyValues` and
 * `wkValues`. `print` dispatches on the WPF flag and the tab, and daily and weekly jobs reach
 * `printSched` through `print_PrintPage`. `printSched` runs once per page and keeps its position
 * in the `num` and `page` fields between calls, so those fields must be at their reset values (0
 * and 1) when a job starts. `empid_global` must be set before printing begins, by `printdoctor` or
 * by the weekly branch of `print`, because `printSched` filters rows and audit data by it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;
using Callaren;

namespace Insight3
{
    public partial class schedPage : Callaren.mainPage_win, normeto.libs.Interface.ISchedPage
    {
        /// <summary>
        /// Runs the weekly date-change handler first and then reload, passing both the original
        /// sender and arguments, so a location change goes through the same path as a weekly date
        /// change before reloading.
        /// </summary>
        private void CmbLocation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            weeklyDatePicker_ValueChanged(sender, e);
            reload(sender, e);
        }
        /// <summary>
        /// Builds one column style per name in `cols`, all with the same width, and attaches the
        /// table style to `dg`. When `scheds` is non-empty, column i uses `DGTableStyle` with
        /// `scheds[i]`, so `scheds` needs at least `cols.Length` entries or an
        /// IndexOutOfRangeException is thrown. A null or empty `scheds` gives `NoSelectTableStyle`
        /// columns instead.
        /// </summary>
        private void initTS(DataGridTableStyle dgts, string mapping_name, string[] cols, int width, DataGrid dg, Schedule[][][] scheds, ScheduleApptType[] stypes)
        {
            dgts.ColumnHeadersVisible = true;
            dgts.HeaderForeColor = SystemColors.ControlText;
            dgts.ReadOnly = false;
            // A DataGrid applies a table style only when its MappingName matches the name of the
            // bound list, so `mapping_name` has to match the table being shown.
            dgts.MappingName = mapping_name;
            dgts.GridLineColor = Color.Black;
            for (int i = 0; i < cols.Length; i++)
            {
                DataGridTextBoxColumn c;
                if (scheds != null && scheds.Length > 0)
                    c = new DGTableStyle(scheds[i], i, this, customString, stypes, employees, flagText, flagText2);
                else
                    c = new NoSelectTableStyle(this, true);
                // The column name is used both to bind the column to the table and as its header,
                // so the header text is always the data column's name.
                c.MappingName = cols[i];
                c.HeaderText = cols[i];
                c.Width = width;
                c.ReadOnly = false;
                dgts.GridColumnStyles.Add(c);
            }
            dgts.RowHeadersVisible = false;
            dgts.AllowSorting = false;
            // Both steps link the style to `dg`: the style is pointed at the grid and then
            // registered in the grid's TableStyles collection.
            dgts.DataGrid = dg;
            dg.TableStyles.Add(dgts);
        }
        /// <summary>
        /// Returns true only when the current view type is `schedule`; every other view type counts
        /// as not horizontal.
        /// </summary>
        public virtual bool isViewHorizontal()
        {
            return currentViewType.Equals(viewType.schedule);
        }

        /// <summary>
        /// Applies a fixed preset to the seven checkboxes: 1 and 7 are cleared and 2 through 6 are
        /// checked.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            checkBox1.Checked = false;
            checkBox2.Checked = true;
            checkBox3.Checked = true;
            checkBox4.Checked = true;
            checkBox5.Checked = true;
            checkBox6.Checked = true;
            checkBox7.Checked = false;
        }
        /// <summary>
        /// Jumps from a search result to the daily tab. The first column of the first selected row
        /// is parsed as a date. If the parse yields null, `GetValueOrDefault` gives
        /// `default(DateTime)`. The date handler is then called explicitly with null event
        /// arguments.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (searchDisp.SelectedItems.Count == 0)
                return;
            DateTime? dt = NORMETOAdmin.readDate(searchDisp.SelectedItems[0].SubItems[0].Text);
            calDate.SelectionStart = dt.GetValueOrDefault();
            calDate_DateChanged(this, null);
            tabControl1.SelectedIndex = 0;
        }
        /// <summary>
        /// Opens the clicked monthly cell in the daily tab. The day is moved within the picker's
        /// month by the difference between the cell's day and the current day. For example, if the
        /// converted value is on day 17 and `getMonthDate` returns 5, `AddDays(5 - 17)` moves back
        /// 12 days to day 5.
        /// </summary>
        private void menuItem10_Click(object sender, System.EventArgs e)
        {
            // `convertDTtoSQL` returns a nullable value, and the next line reads `.Value`
            // directly, so a null result would throw InvalidOperationException there.
            DateTime? dt = NORMETOAdmin.convertDTtoSQL(monthPicker.Value);
            dt = dt.Value.AddDays(getMonthDate(dataGrid2.CurrentCell) - dt.Value.Day);
            calDate.SelectionStart = dt.GetValueOrDefault();
            calDate_DateChanged(this, null);
            tabControl1.SelectedIndex = 0;
        }

        /// <summary>
        /// Same day calculation as the daily jump, but the result goes to the weekly picker and the
        /// weekly tab is selected. Setting a DateTimePicker's Value raises ValueChanged when the
        /// value differs, so no handler is called here by hand.
        /// </summary>
        private void menuItem9_Click(object sender, System.EventArgs e)
        {
            DateTime? dt = NORMETOAdmin.convertDTtoSQL(monthPicker.Value);
            dt = dt.Value.AddDays(getMonthDate(dataGrid2.CurrentCell) - dt.Value.Day);
            weeklyDatePicker.Value = dt.GetValueOrDefault();
            tabControl1.SelectedIndex = 1;
        }
        /// <summary>
        /// The clicked item's parent is the per-appointment submenu, and its index selects the
        /// entry within the current slot.
        /// </summary>
        private void menuSubItem_Click(object sender, System.EventArgs e)
        {
            int num = ((MenuItem)((MenuItem)sender).Parent).Index;
            Schedule s = null;
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    s = dailyValues[column][row][num];
                    break;
                case 1:
                    s = wkValues[column][row][num];
                    break;
            }
            // When the entry has no external id and `eppointmentInstalled` is set, the schedule is
            // fetched again from `admin` by `schedid` before it is handed to the dialog.
            if(s.externalid==0 && eppointmentInstalled) s = admin.getSched(s.schedid);
            schedPage_ma ma = new schedPage_ma(admin, s, allDrs, sDefs);
        }

        /// <summary>
        /// Shared worker for the open-account menu items. It reads the account id of appointment
        /// `num` in the current slot of the active tab's array. An out-of-range index is caught and
        /// leaves `acctid` at 0. Any tab other than 0 or 1 also leaves it at 0. Only a nonzero id
        /// opens the main page of the requested kind.
        /// </summary>
        private void menuSubItemPV_Click(int num, normeto.opti.utilities.Utilities.mwtype page)
        {
            int selected = tabControl1.SelectedIndex;
            int acctid = 0;
            try
            {
                switch (selected)
                {
                    case 0:
                        acctid = dailyValues[column][row][num].acctid;
                        break;
                    case 1:
                        acctid = wkValues[column][row][num].acctid;
                        break;
                }
            }
            catch (IndexOutOfRangeException) { }
            if (acctid != 0)
            {
                admin.loadMainPage(new loadMainEventArgs(page, acctid));
            }
        }

        /// <summary>
        /// The three wrappers below differ only in the page kind they request: Patient here,
        /// Invoice and PATIENT_INFO next.
        /// </summary>
        private void menuSubItemPV_Click(object sender, System.EventArgs e)
        {
            int num = ((MenuItem)((MenuItem)sender).Parent).Index;
            menuSubItemPV_Click(num, Utilities.mwtype.Patient);
        }
        private void menuSubItemPVB_Click(object sender, System.EventArgs e)
        {
            int num = ((MenuItem)((MenuItem)sender).Parent).Index;
            menuSubItemPV_Click(num, Utilities.mwtype.Invoice);
        }
        private void menuSubItemPVR_Click(object sender, System.EventArgs e)
        {
            int num = ((MenuItem)((MenuItem)sender).Parent).Index;
            menuSubItemPV_Click(num, Utilities.mwtype.PATIENT_INFO);
        }
        /// <summary>
        /// Signs the chosen appointment in when the menu text starts with "Sign In", and signs it
        /// out otherwise. A null entry is skipped. `reload` runs in every case, including for tabs
        /// other than 0 and 1.
        /// </summary>
        private void menuSubItemSI(object sender, System.EventArgs e)
        {
            bool signIn = ((MenuItem)sender).Text.StartsWith("Sign In");
            int selected = tabControl1.SelectedIndex;
            int num = ((MenuItem)((MenuItem)sender).Parent).Index;
            switch (selected)
            {
                case 0:
                    if (dailyValues[column][row][num] != null)
                    {
                        // The clone must be taken before `SignIn` or `SignOut` changes the entry,
                        // so that `updateSched` gets both the new state and the state before the
                        // change.
                        Schedule before = dailyValues[column][row][num].Clone();
                        if (signIn) dailyValues[column][row][num].SignIn();
                        else dailyValues[column][row][num].SignOut();
                        admin.updateSched(dailyValues[column][row][num], before,false,true);
                    }
                    break;
                case 1:
                    if (wkValues[column][row][num] != null)
                    {
                        Schedule before = wkValues[column][row][num].Clone();
                        if (signIn) wkValues[column][row][num].SignIn();
                        else wkValues[column][row][num].SignOut();
                        admin.updateSched(wkValues[column][row][num], before,false,true);
                    }
                    break;
            }
            reload();
        }
        /// <summary>
        /// Only handles user-committed choices. An Employee item stores its id in `currEmpid` and
        /// passes it to `Employee.selectEmployee` with `empComboBoxList`. Items of any other type
        /// leave `currEmpid` unchanged.
        /// </summary>
        private void empMonthlyComboBox_SelectionChangeComitted(object sender, System.EventArgs e)
        {
            if (empMonthlyComboBox.SelectedItem != null)
            {
                if (empMonthlyComboBox.SelectedItem is Employee)
                {
                    currEmpid = ((Employee)empMonthlyComboBox.SelectedItem).empid;
                    if (currEmpid != null) {int q=(int)currEmpid; Employee.selectEmployee(empComboBoxList, empMonthlyComboBox, q); }
                }
            }
        }
        /// <summary>
        /// SelectedIndexChanged fires for programmatic changes as well as user ones, so a selection
        /// made through `selectEmployee` also triggers `reload(2)`.
        /// </summary>
        private void empMonthlyComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            reload(2);
        }
        /// <summary>
        /// Same selection rule as the monthly combo. Because this combo's SelectedIndexChanged
        /// handler below is empty, a change here does not reload anything.
        /// </summary>
        private void empSearchComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (empSearchComboBox.SelectedItem != null)
            {
                if (empSearchComboBox.SelectedItem is Employee)
                {
                    currEmpid = ((Employee)empSearchComboBox.SelectedItem).empid;
                    if (currEmpid != null) {int q=(int)currEmpid; Employee.selectEmployee(empComboBoxList, empSearchComboBox, q); }
                }
            }
        }
        private void empSearchComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Any change of month reloads through the no-argument `reload`.
        /// </summary>
        private void monthPicker_ValueChanged(object sender, System.EventArgs e)
        {
            reload();
        }
        /// <summary>
        /// Dispatches printing. With the WPF scheduler, print-in-display-view is turned off, the
        /// scheduler prints, and the method returns before any tab logic. Tab 0 asks which provider
        /// to print and continues in `printdoctor`. Tab 1 prints every employee's weekly schedule.
        /// Tab 2 prints the monthly table. Any other tab falls back to the base class.
        /// </summary>
        public override void print()
        {
            if (admin.UseWpfScheduler)    //WPF SCHEDULER
            {
                IxraRio.Scheduler.Settings.IsPrintInDisplayViewEnabled = false;
                wpf_SchedPage.wpf_scheduler.PrintScheduleActivation();
                return;
            }
            if(tabControl1.SelectedIndex==0)
            {
                // Option 0 is "All Providers" and provider i sits at i + 1. With 3 providers the
                // array has 4 options, and `printdoctor` maps option 2 back to `allDrs[1]`.
                int num = allDrs.Length + 1;
                string[] options = new string[num];
                options[0] = "All Providers";
                for (int i = 0; i < allDrs.Length; i++)
                    options[i + 1] = allDrs[i].ToString();
                new recPage_pprint_pu(options, "Schedule for which provider?", "Print Daily View", 
                    new System.EventHandler<recPage_pprint_pu.PrintPopupEventArgs>(printdoctor));
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                // Clears any provider filter left by an earlier daily print; -1 makes `printSched`
                // include every employee.
                empid_global = -1;
                PrinterSettings ps = admin.getPrinterSettings(NORMETOAdmin.getBoolIniVal("PrintSelect"));
                if (ps != null)
                {
                    print(new System.Drawing.Printing.PrintPageEventHandler(this.print_PrintPage), false, admin.getPrintPreview(), ps);
                }
            }
            else if (tabControl1.SelectedIndex == 2)
            {
                // The saved `wrapLV` value is restored after the try block. Because both catch
                // handlers handle their exceptions without rethrowing, the restore also runs after
                // a failed print.
                bool wordwrap = normeto.libs.NORMETOAdmin.getBoolIniVal("wrapLV");
                try
                {
                    this.AutoScrollPosition = new Point(0, 0);
                    CNIPrinter cnip;
                    PrintDocument pd = new PrintDocument();
                    PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
                    cnip = new CNIPrinter(null, .9f);
                    DataGridView dgv = new DataGridView();
                    normeto.libs.NORMETOAdmin.setBoolIniValue("wrapLV", true);
                    BindingSource bsource = new BindingSource();
                    bsource.DataSource = dataTable2;
                    dgv.DataSource = bsource;
                    // One text-free column is added per DataTable column, bound by
                    // `DataPropertyName` and fixed at 125 pixels, before the grid is turned into a
                    // ListView.
                    for (int i = 0; i < dataTable2.Columns.Count; i++)
                    {
                        dgv.Columns.Add(new DataGridViewColumn());
                        dgv.Columns[i].DataPropertyName = dataTable2.Columns[i].ColumnName;
                        dgv.Columns[i].Width = 125;
                    }
                    ListView lv = normeto.libs.GridField.DataGridViewToListView(dgv);
                    // The list takes the monthly grid's on-screen location, and the month label,
                    // employee combo and month picker are passed along with it.
                    lv.Location = dataGrid2.Location;
                    cnip.ct.Add(lv);
                    cnip.ct.Add(label1);
                    cnip.ct.Add(empMonthlyComboBox);
                    cnip.ct.Add(monthPicker);
                    pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(cnip.print_PrintPage);
                    printPreviewDialog1.Document = pd;
                    printPreviewDialog1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                    printPreviewDialog1.SetBounds(20, 20, this.Width, this.Height);
                    // This path calls `getPrinterSettings` without the `PrintSelect` flag that the
                    // other print paths pass. A null result means nothing is previewed or printed.
                    PrinterSettings ps = admin.getPrinterSettings();
                    if (ps != null)
                    {
                        pd.PrinterSettings = ps;
                        pd.DefaultPageSettings = ps.DefaultPageSettings;
                        if (admin.getPrintPreview())
                        {
                            printPreviewDialog1.ShowDialog();
                        }
                        else
                        {
                            pd.Print();
                        }
                    }
                }
                catch (InvalidPrinterException)
                {
                    Utilities.showInvalidPrinterMessageBox();
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Unable to Print: " + e);
                }
                normeto.libs.NORMETOAdmin.setBoolIniValue("wrapLV", wordwrap);
            }
            else
            {
                base.print();
            }
        }
        /// <summary>
        /// PrintPage callback for the daily and weekly tabs. Daily uses the provider names and
        /// `schedArr`. Weekly uses one heading and `wkScheds` with weekly set to true. Exceptions
        /// are logged and not rethrown, so the page ends with whatever `HasMorePages` value was set
        /// so far.
        /// </summary>
        public virtual void print_PrintPage(System.Object sender,System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                if (tabControl1.SelectedIndex == 0)
                {
                    printSched(e,drsList.ToArray(), schedArr, false);
                }
                else if (tabControl1.SelectedIndex == 1)
                {
                    printSched(e, new string[] { "Sunday - Saturday" }, wkScheds, true);
                }
            }catch(Exception ex)
            {
                Logger.WriteError(ex);
            } 
        }
        /// <summary>
        /// Called back from the provider popup. Option 0 means all providers (-1), and option n
        /// means `allDrs[n - 1]`. `empid_global` is set here before the print job starts so that
        /// `printSched` can filter by it.
        /// </summary>
        private void printdoctor(object sender, recPage_pprint_pu.PrintPopupEventArgs e)
        {
            int selected = e.SelectedOptions[0];
            if (selected == 0) empid_global = -1;
            else empid_global = allDrs[selected - 1].empid;
            PrinterSettings ps = admin.getPrinterSettings(NORMETOAdmin.getBoolIniVal("PrintSelect"));
            if (ps != null)
            {
                print(new System.Drawing.Printing.PrintPageEventHandler(this.print_PrintPage), false, admin.getPrintPreview(), ps);
            }
        }
        /// <summary>
        /// Draws one page per call and keeps its place across calls in `num` (the next index in
        /// `sc`) and `page` (the page number). Rows are stacked downward from y = 120. After each
        /// printed row, y grows by at least 30 pixels. Once y passes 1000 the method records the
        /// next index, sets `HasMorePages`, and returns. Finishing all rows resets `num` to 0 and
        /// `page` to 1.
        /// </summary>
        public virtual void printSched(PrintPageEventArgs e,object[] names,Schedule[] sc, bool weekly)
        {
            if (!weekly)
            {
                // For daily printing, filters `apptListDate` to the chosen provider. For a
                // specific provider, it stores that provider's account ids (ignoring ids below 1)
                // in the date audit wrapper and marks the audit as not covering all patients. When
                // printing all providers, the wrapper is left unchanged.
                if (alAddWrapApptDate != null)
                {
                    //1--filter appointments for empid_global
                    //2--create list of acctids and create group access log
                    List<Schedule> lsList = apptListDate;
                    if (empid_global > 0)
                    {
                        lsList = ValneVo.SearchList_GetAllMatching(new Schedule() { empid = empid_global }, lsList, Schedule.CompareEmpid());
                    }
                    if (ValneVo.NotNullOrEmpty(lsList))
                    {
                        List<int> acctidList = null;
                        if (empid_global > 0)
                        {
                            foreach (Schedule ls in lsList)
                            {
                                if (ls.acctid < 1)
                                    continue;
                                ValneVo.Add(ref acctidList, ls.acctid);
                            }
                            alAddWrapApptDate.auditLog.acctid = 0;
                            alAddWrapApptDate.auditLog.acctidList = acctidList;
                            alAddWrapApptDate.auditLog.allPatients = false;
                        }
                    }
                }
            }
            // Starts at -1 so the first weekly row always gets a day heading, since DayOfWeek
            // values run from 0 to 6.
            int day = -1;
            // `num` equal to the length happens for an empty array, or once every row has been
            // printed. The counters are reset and nothing is drawn. `HasMorePages` is left as it
            // was, so the job ends.
            if (num == sc.Length)  //must be 0 length or all printed
            {
                num = 0;
                page = 1;
            }
            else
            {
                Graphics g = e.Graphics;
                Font f = new Font("Arial", 10, FontStyle.Bold);
                Brush b = Brushes.Black;
                if (!weekly)
                {
                    g.DrawString("Daily Schedule       " + calDate.SelectionStart.ToLongDateString() + "               Page " + page, f, b, 120, 60);
                }
                else
                {
                    g.DrawString("Weekly Schedule     " + wk_sunday.ToString("MM/dd/yyyy") + " - " + wk_sunday.AddDays(6).ToString("MM/dd/yyyy")
                        + "           Page " + page, f, b, 120, 60);
                }
                g.DrawLine(new Pen(Color.Black), new Point(15, 95), new Point(800, 95));
                g.DrawString("TIME   PATIENT'S NAME          PHONE1        PHONE2        PHONE3         DR.    DURATION       INSURANCE", f, b, 30, 80);
                g.DrawString("(Bold Time means unconfirmed)", new Font("Arial", 8, FontStyle.Regular), b, 20, 98);
                // The first row starts below the header line at 95 and the legend text at 98.
                int y = 120;
                f = new Font("Arial", 8, FontStyle.Regular);
                Font f2 = new Font(f.FontFamily, f.Size, FontStyle.Bold);
                List<int> acctidList = null;
                // Resumes at `num`, so each page continues from the first row the previous page
                // did not print.
                for (int i = num; i < sc.Length; i++)
                {
                    try
                    {
                        // Cancelled and deleted entries are skipped without using any vertical
                        // space.
                        if (!sc[i].cancelled && !sc[i].deleted)
                        {
                            // A heading is written whenever the day of week differs from the
                            // previous printed row's day. If entries for one day are not
                            // consecutive, that day's heading appears again. The lookup uses
                            // DayOfWeek 0 to 6 as the index into `cols`.
                            if (weekly && (int)sc[i].date.Value.DayOfWeek != day)
                            {
                                day = (int)sc[i].date.Value.DayOfWeek;
                                g.DrawString(cols[day], f2, b, 18, y);
                                y += 20;
                            }
                            // -1 prints every employee; any other value keeps only rows for that
                            // employee.
                            if (empid_global == -1 || empid_global == sc[i].empid)
                            {
                                // Entries with `acctid` 1 are skipped before the audit list and
                                // before y advances, so they take no space.
                                if (sc[i].acctid == 1) continue;
                                // The account ids collected here feed the single print audit entry
                                // written after the loop.
                                if (sc[i].acctid > 0) ValneVo.InsertIntoSortedList(ref acctidList, sc[i].acctid, NORMETOInt.CompareNormal());
                                if (sc[i] != null)
                                {
                                    // Confirmed times print in regular text. Unconfirmed times
                                    // print in bold with a trailing '*', which matches the legend
                                    // drawn under the header.
                                    if (sc[i].confirmed)
                                        g.DrawString(NORMETOAdmin.displayTime(sc[i].time), f, b, 18, y);
                                    else
                                    {
                                        g.DrawString(NORMETOAdmin.displayTime(sc[i].time) + '*', new Font(f.FontFamily, f.Size, FontStyle.Bold), b, 18, y);
                                    }
                                    g.DrawString(sc[i].duration.ToString(), f, b, 620, y, new StringFormat(StringFormatFlags.DirectionRightToLeft));

                                    StringFormat sFormat = new StringFormat();
                                    sFormat.Alignment = StringAlignment.Center;

                                    int id = sc[i].empid;
                                    // Any exception while looking up the employee or reading its
                                    // initials prints "NA" in the centered column at x 550.
                                    try
                                    {
                                        Employee emp = admin.getEmployee(id);
                                        g.DrawString(emp.initials, f, b, 550, y, sFormat);
                                    }
                                    catch (Exception)
                                    {
                                        g.DrawString("NA", f, b, 550, y, sFormat);
                                    }
                                    // An account id of 0 marks a blocked-out slot. Its notes, or
                                    // "Blocked Out" when the notes are null, are printed. Height
                                    // beyond 11 pixels is added to y, so notes measuring 33 pixels
                                    // high push the row down 22 extra pixels.
                                    if (sc[i].acctid == 0)
                                    {
                                        string bc = "Blocked Out";
                                        if (sc[i].notes != null)
                                        {
                                            bc = sc[i].notes;
                                        }
                                        g.DrawString(bc, f, b, 80, y);
                                        float l = g.MeasureString(bc, f).Height;
                                        if (l > 11)
                                            y += (int)(l - 11);
                                    }
                                    else
                                    {
                                        // Three cursors track the row's sub-blocks. `leftNameY`
                                        // tracks the insurance list at x 650. `leftInsY` tracks
                                        // the balance, birthday and alert lines. `rightInsY`
                                        // tracks the type lines. The row ends at the lowest of the
                                        // three.
                                        int leftNameY = y;
                                        int rightInsY = y;
                                        int leftInsY = y;
                                        AuditLog_RecordAction.AddWrapper g_arw = null;
                                        Patient p = getPatient(sc[i].acctid, out g_arw);
                                        g.DrawString(p.getName(out g_arw), f, b, 80, y);
                                        // `addPhones` fills the list, but only its first three
                                        // entries are drawn, at x 225, 325 and 425, each clipped
                                        // to a 15-pixel-high rectangle.
                                        ArrayList phones = new ArrayList();
                                        addPhones(phones, p.getCellPhone(), "C", p.getPrefType().Equals("Cell Phone"));
                                        addPhones(phones, p.patient_home_phone, "H", p.getPrefType().Equals("Home Phone"));
                                        addPhones(phones, p.patient_work_phone, "W", p.getPrefType().Equals("Work Phone"));
                                        addPhones(phones, p.getOtherPhone(), "O", p.getPrefType().Equals("Other Phone"));
                                        if (phones.Count > 0)
                                            g.DrawString((string)phones[0], f, b, new RectangleF(225, y, 100, 15));
                                        if (phones.Count > 1)
                                            g.DrawString((string)phones[1], f, b, new RectangleF(325, y, 100, 15));
                                        if (phones.Count > 2)
                                            g.DrawString((string)phones[2], f, b, new RectangleF(425, y, 110, 15));
                                        Insurance[] ins = admin.getPatientInsIncludingNull(sc[i].acctid);

                                        // The balance block and the type block both start one
                                        // 15-pixel line below the row's name line.
                                        leftInsY += 15;
                                        rightInsY += 15;

                                        if (ins.Length == 0)
                                            g.DrawString("None", f, b, 650, y);
                                        else
                                        {
                                            // Insurance slot j uses the key letter 'a' + j, so
                                            // slot 0 reads the keys "ab" and "ac" and slot 1 reads
                                            // "bb" and "bc". Null slots are skipped but keep their
                                            // letter. Each printed insurance takes 22 pixels: its
                                            // name, then an 11-pixel-lower detail line.
                                            for (int j = 0; j < ins.Length; j++)
                                            {
                                                if (ins[j] != null)
                                                {
                                                    g.DrawString(ins[j].Name, f, b, 650, leftNameY);
                                                    char letter = (char)('a' + j);
                                                    string insRx = "";
                                                    string memberid = p.getValue(letter + "b");
                                                    if (!string.IsNullOrEmpty(memberid))
                                                    {
                                                        insRx += "ID:" + memberid + " ";
                                                    }
                                                    string grpno = p.getValue(letter + "c");
                                                    if (!string.IsNullOrEmpty(grpno))
                                                    {
                                                        insRx += "PG:" + grpno + " ";
                                                    }
                                                    // For the primary insurance, the billing zip code is
                                                    // used, falling back to `Patient_Zip`. For other
                                                    // insurances, the insured's zip for that slot is
                                                    // used, falling back to `patient_zip`. An empty
                                                    // result adds no Zip part.
                                                    string zip = p.getIsPrimary(j) ? (p.getValue(Patient.pfields.billing_zipcode) ?? p.Patient_Zip) : (p.getInsuredZip(j) ?? p.patient_zip);
                                                    if (!string.IsNullOrEmpty(zip))
                                                        insRx += "Zip:" + zip;

                                                    g.DrawString(insRx, f, b, 650, leftNameY + 11);
                                                    leftNameY += 22;
                                                }
                                            }
                                        }
                                        g.DrawString("Balance : " + NORMETOAdmin.displayMoney(p.balance), f, b, 80, leftInsY);
                                        if (p.birthday != null)
                                        {
                                            g.DrawString("(" + NORMETOAdmin.getAge(p.birthday) + ") " + NORMETOAdmin.displayDate(p.birthday), f, b, 185, leftInsY);
                                        }
                                        leftInsY += 15;
                                        // Alerts print in bold. The cursor moves down by the
                                        // measured text height, rounded up, so multi-line alerts
                                        // push the following content down.
                                        String alertTmp = sc[i].alerts;
                                        if (alertTmp != null)
                                        {
                                            g.DrawString(alertTmp, f2, b, 80, leftInsY);
                                            SizeF alertSz_ = g.MeasureString(alertTmp, f2);
                                            leftInsY += (int) Math.Ceiling(alertSz_.Height);
                                        }
                                        // A nonzero `Typec` prints the legend text for `Typec + 1`
                                        // on the type block.
                                        if (sc[i].Typec != 0)
                                        {
                                            g.DrawString("Type: " + getLegendText(sc[i].Typec + 1, true, false), f2, b, 350, rightInsY);
                                            rightInsY += 15;
                                        }
                                        if (sc[i].type != null)
                                        {
                                            // `type` holds numbered elements, and the loop runs
                                            // while a closing tag `</j>` is found. For example, a
                                            // value containing elements 0 and 1 draws two lines,
                                            // each with part a right-aligned at 380 and part b at
                                            // 410, and `rightInsY` grows by 22.
                                            for (int j = 0; sc[i].type.IndexOf("</" + j + ">") != -1; j++)
                                            {
                                                string xml = CNIcomponent.getStrFromXML(sc[i].type, j + "");
                                                g.DrawString(CNIcomponent.getStrFromXML(xml, "a"), f, b, 380, rightInsY,
                                                    new StringFormat(StringFormatFlags.DirectionRightToLeft));
                                                g.DrawString(CNIcomponent.getStrFromXML(xml, "b"), f, b, 410, rightInsY);
                                                rightInsY += 11;
                                            }
                                        }
                                        // The row's next y is the largest of the three cursors;
                                        // when values tie, `leftNameY` wins.
                                        if (leftNameY >= leftInsY && leftNameY >= rightInsY)
                                            y = leftNameY;
                                        else if (leftInsY > rightInsY)
                                            y = leftInsY;
                                        else y = rightInsY;
                                    }
                                }
                                // Rows are 30 pixels apart beyond their content. Past 1000 the
                                // page ends. The next call starts at i + 1. If that index is
                                // already past the end, the counters reset instead and
                                // `HasMorePages` stays unset.
                                y += 30;
                                if (y > 1000)
                                {
                                    num = i + 1;
                                    page++;
                                    if (num < sc.Length)
                                        e.HasMorePages = true;
                                    else
                                    {
                                        page = 1;
                                        num = 0;
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteError(ex);
                    }
                }
                // Written only when this call runs through to the last row. It logs one Print
                // action covering the Appointment and Patient data types for the collected account
                // ids.
                if (ValneVo.NotNullOrEmpty(acctidList))
                {
                    AuditLog_RecordAction.add(new AuditLog_RecordAction(0, acctidList, false, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataActionType.Print) { 
                        dataTypeList = new List<NORMETOAdmin.DataType>() { NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataType.Patient }, 
                        subDataTypeList = new List<NORMETOAdmin.SubDataType>(){NORMETOAdmin.SubDataType.None}, description = "Printing Patient Demographics and Appointment details to page" });
                }
                // Resets the counters so that the next print job starts from the first row on page
                // 1.
                page = 1;
                num = 0;
            }
        }
        /// <summary>
        /// Prints the current tab as a list or an image through `CNIPrinter`. The font size comes
        /// from the menu item's `Tag`. `int.TryParse` sets `fontSize` to 0 when a string `Tag`
        /// isn't a number, so 18 applies only when `Tag` is not a string.
        /// </summary>
        private void printSchedule(object sender,EventArgs e)
        {
            try
            {
                PrintDocument pd = new PrintDocument();
                PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
                PrinterSettings ps = admin.getPrinterSettings(NORMETOAdmin.getBoolIniVal("PrintSelect"));

                int fontSize = 18;
                if (sender is MenuItem && ((MenuItem)sender).Tag is string)
                    int.TryParse((string)((MenuItem)sender).Tag, out fontSize);

                if (ps != null)
                {
                    PageSettings pgSettings = ps.DefaultPageSettings;
                    // Default margins are set before the tab switch; the daily case replaces them
                    // with a 30-pixel left margin and no other margins.
                    pgSettings.Margins = new Margins(80, 80, 0, 20);
                    Image gridImage = null;
                    int selected = tabControl1.SelectedIndex;
                    ListView lv = null;
                    CNIPrinter cnip = new CNIPrinter(null, .5f);
                    List<AuditLog_RecordAction.AddWrapper> awDG = null;
                    // Tab 0 converts the daily grid into a list with a date label. Tab 2 captures
                    // the monthly grid as an image. Every other tab falls to the weekly grid, with
                    // a font 2 points smaller and a label naming the employee and week. Each case
                    // adds its grid's audit wrapper to `awDG`.
                    switch (selected)
                    {
                        case 0:
                            ValneVo.Add(ref awDG, alAddWrapDailyDataGrid);
                            pgSettings.Margins = new Margins(30, 0, 0, 0);
                            List<AuditLog_RecordAction.AddWrapper> alawTmp = null;
                            lv = convertDGtoLV(dataGrid3, dailyValues, new Font("Arial", fontSize), out alawTmp);
                            lv.Location = new Point(0, 50);
                            lv.Tag = 20;
                            cnip.ct.Add(lv);
                            Label daily_label = new Label();
                            daily_label.Text = "Schedule for " + dateTimePicker1.Text;
                            daily_label.Font = new Font(FontFamily.GenericSansSerif, fontSize);
                            daily_label.Location = new Point(20, 40);
                            cnip.ct.Add(daily_label);
                            break;
                        case 2:
                            ValneVo.Add(ref awDG, alAddWrapMonthlyDataGrid);
                            gridImage = normeto.word.Capture.Control(dataGrid2, false, false);
                            break;
                        default:
                            ValneVo.Add(ref awDG, alAddWrapWeeklyDataGrid);
                            List<AuditLog_RecordAction.AddWrapper> alawTmp2 = null;
                            lv = convertDGtoLV(dataGrid1, wkValues, new Font("Arial", fontSize - 2), out alawTmp2);
                            lv.Location = new Point(0, 50);
                            lv.Tag = 20;
                            cnip.ct.Add(lv);
                            Label weekly_label = new Label();
                            weekly_label.Text = "Schedule for " + empWeeklyComboBox.Text + " for week of " + weeklyDatePicker.Text;
                            weekly_label.Font = new Font(FontFamily.GenericSansSerif, fontSize);
                            weekly_label.Location = new Point(10, 40);
                            cnip.ct.Add(weekly_label);
                            break;
                    }
                    // Only the monthly case produces an image, which is then printed as a
                    // background instead of a list.
                    if (gridImage != null)
                    {
                        cnip.background = true;
                        cnip.show_background(new int[] { 45, 42, 760, 998 });
                        cnip.image = gridImage;
                    }

                    pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(cnip.print_PrintPage);
                    pd.DefaultPageSettings = pgSettings;
                    printPreviewDialog1.Document = pd;
                    printPreviewDialog1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                    printPreviewDialog1.SetBounds(20, 20, this.Width, this.Height);
                    pd.PrinterSettings = ps;
                    CNIPrinter.FixFPU();
                    // The print audit entry is added before the preview opens, so it is recorded
                    // even if the preview is closed without printing.
                    AuditLog_RecordAction.convertAndAdd2(awDG, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    if (admin.getPrintPreview())
                    {
                        printPreviewDialog1.ShowDialog();
                    }
                    else
                    {
                        pd.Print();
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception e1)
            {
                Logger.WriteError(e1);
            }
        }
        /// <summary>
        /// Opens the waitlist as a non-modal window, so the schedule page stays usable while it is
        /// open.
        /// </summary>
        private void showWaitlist(object sender, System.EventArgs e)
        { 
            schedPage_waitlist waitlist = new schedPage_waitlist(admin);
            waitlist.Show();
        }

        /// <summary>
        /// Pulls appointments through the shared sync object only when one has been set; otherwise
        /// the click does nothing.
        /// </summary>
        private void upTempoSync(object sender, System.EventArgs e)
        {
            if (NORMETOAdmin.upTempoSync != null)
                NORMETOAdmin.upTempoSync.sync(UpTempoAppointment.UpTempoAction.Pull, null, true, true);
        }
    }
}
