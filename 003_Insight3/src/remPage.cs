/*
 * Shows one day's task list, built from reminders and, when the page defaults ask for them,
 * contact lens orders and frame page data, and lets the user create tasks for one employee, a
 * group, several checked employees or nobody in particular, optionally tied to a patient. The
 * constructor loads employees and groups, reads the page defaults, restores column widths and
 * location lists, adds optional columns and a Tasks menu, then calls displayDate. displayDate is
 * the routine that refills the list, and filter changes, the date picker, menu toggles, reload and
 * finished web-message imports all go back through it. getRem turns the entry controls into
 * Reminder objects for the two create buttons. A BackgroundWorker turns web messages into
 * reminders off the UI thread, and audit wrappers kept by displayDate are replayed by print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using System.Windows.Input;
using System.Windows.Media;
using VelteRix;
using normeto.opti.utilities;
using normeto.libs;
using Callaren;
using NORMETO_WPF_UI.Objects;
using CNI_Winforms_WPF_Controls;
using Settings = normeto.libs.IniSettings.Settings;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
    public partial class remPage : mainPage_win
    {
        private WPF_UI_Button btnAssignPatient;
        private WPF_UI_Button btnCreateTask;
        private WPF_UI_Button btnRecurringTask;
        /// <summary>
        /// View filter for the list's location, read by getViewLocationID; it stays hidden unless
        /// admin.multiLocation.
        /// </summary>
        private WPF_UI_ComboBox cmbLocation;
        private ColumnHeader columnHeaderDailyTasks;
        private ColumnHeader columnHeaderAssigned;
        private ColumnHeader columnHeaderSignOff;
        /// <summary>
        /// Entry combo choosing who a new task belongs to: "any" and "multiple" markers, then
        /// employees, then groups; getRem branches on the kind of item selected.
        /// </summary>
        private WPF_UI_ComboBox comboEmployee;
        /// <summary>
        /// View filter for the list: employees and groups, with "All Employees" first, or only the
        /// current employee when tasks are private.
        /// </summary>
        private WPF_UI_ComboBox comboEmployeeFilter;
        /// <summary>
        /// Entry combo for the new task's location, read by getLocationID; it is separate from the
        /// view filter cmbLocation.
        /// </summary>
        private WPF_UI_ComboBox comboLocation;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Date whose reminders are listed; displayDate substitutes DateTime.Now while it is still
        /// null.
        /// </summary>
        private DateTime? currentDate;
        private RichTextBox D;
        private DateTimePicker date;
        private DateTimePicker dateTimePicker1;
        /// <summary>
        /// Employees ordered by descending doctor, then by last and first name; used by both
        /// employee combos and for name lookups when list rows are built.
        /// </summary>
        public Employee[] emps;
        /// <summary>
        /// Groups sorted by their ToString text; feeds both employee combos, the group picker of
        /// the checklist and the group test in displayDate.
        /// </summary>
        public List<NORMETOGroupItem> empGroups;
        private Label lblTaskList;
        private Label lblEmployee;
        private Label lblType;
        private Label lblText;
        private Label lblDate;
        private Label lblDisplayTasksEmp;
        private Label lblDisplayTasksLoc;
        private Label lblLocation;
        private Label lblPatName;
        private LinkLabel linkLabelClear1;
        private LinkLabel linkLabelAssignPat;
        private LinkLabel linkLabelAssignEmp;
        private LinkLabel linkLabelClear2;
        private WPF_UI_ListView listViewMain;
        /// <summary>
        /// The three wrappers hold the audit entries that the last displayDate recorded for each
        /// kind of row; print replays them as Print actions, and displayDate resets them to null
        /// first so a kind with no rows leaves nothing to replay.
        /// </summary>
        AuditLog_RecordAction.AddWrapper alAddWrapListView1Reminder;
        AuditLog_RecordAction.AddWrapper alAddWrapListView1FramePageData;
        AuditLog_RecordAction.AddWrapper alAddWrapListView1ContactOrder;

        /// <summary>
        /// Set once linkLabelAssignPat_VisibleChanged has moved the patient row under the list, so
        /// the move happens a single time.
        /// </summary>
        public bool moved = false;
        private TextBox PatientName;
        /// <summary>
        /// Reminders fetched by the last displayDate, reordered by remid.
        /// </summary>
        private Reminder[] rems;
        /// <summary>
        /// Raised by listViewMain_ColumnWidthChanged; save writes widths only when it is true.
        /// </summary>
        public bool saveColWidths = false;
        private TextBox text;
        /// <summary>
        /// List text box that takes the place of text when the page defaults carry a word list;
        /// text.Tag points to it and the handlers below keep the two in step.
        /// </summary>
        private NORMETOListTextBox cltb;
        private WPF_UI_ComboBox type;
        private WPF_UI_Button btnCheckForWebMessages;
        private Label lblConnecting;
        /// <summary>
        /// True while the constructor fills the filter combos, so their SelectedIndexChanged
        /// handlers do not call displayDate before the columns exist.
        /// </summary>
        bool startingup = false;
        /// <summary>
        /// Checklist of employees shown when the "multiple" marker is chosen in comboEmployee;
        /// getRem makes one reminder per checked row.
        /// </summary>
        private ListView listViewEmpSelect;
        private ColumnHeader columnHeader4;
        private CheckBox chkCheckAll;
        private LinkLabel currentPatient;
        private WPF_UI_Button btnSearchTasks;
        private CheckBox chkFlagAsUrgent;
        private WPF_UI_ComboBox comboEmpGroups;
        private DateTimePicker duedate;
        private Label lblDueDate;
        private ColumnHeader columnHeaderDueDate;
        /// <summary>
        /// Hidden grid, set up in InitializeComponent and added to the page.
        /// </summary>
        private GridField dataTransfer;
        /// <summary>
        /// privatetasks limits the employee filter to the current employee; dispcl and dispfr
        /// decide whether contact lens orders and frame page data rows join the list.
        /// </summary>
        bool privatetasks,
        dispcl, dispfr;
        /// <summary>
        /// Status values passed to the contact order and frame queries, with a leading '*' stripped
        /// in the constructor.
        /// </summary>
        string statusfr = null, statuscl = null;

        /// <summary>
        /// Optional columns bound to members "4" to "7" of each row; displayDate adds or removes
        /// them according to the display settings.
        /// </summary>
        private NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn createCH, lastmodCH, acctidCH, assignByCH;

        /// <summary>
        /// Tasks menu added to the menu holder; Dispose removes it again.
        /// </summary>
        MenuItem mi;

        /// <summary>
        /// Builds the page in a fixed order: controls, data for the combos, page defaults, column
        /// widths, locations, optional columns, first fill, sort chain, menu, current patient link
        /// and an optional web-message check.
        /// </summary>
        public remPage(NORMETOAdmin admin, MenuHolder _mh)
            : base(admin, _mh)
        {
            // TempLog entries bracket the constructor and InitializeComponent with start and end
            // markers.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Cleared again only after both location combos are filled, just before the optional
            // columns are created and displayDate runs.
            startingup = true;
            pageType = Utilities.mwtype.Task;
            this.components = null;

            SuspendLayout();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "InitializeComponent() starting"));
            InitializeComponent();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "InitializeComponent() ended"));

            CrystalGUI.updateGUIcolors(this);
            savable = true;
            emps = NORMETOAdmin.Admin.AppDataCont.getEmployees(false, false).OrderByDescending(x => x.doctor).ThenBy(x => x.last).ThenBy(x => x.first).ToArray();
            empGroups = EmployeeGroup.getAllGroups().OrderBy(x => x.ToString()).ToList();

            listViewMain.DoubleClick += listView1_DoublClick;

            // Employees first, then groups appended, then two markers inserted at index 0; anyemp
            // goes in last, so it ends up at index 0 and multiemp at index 1.
            comboEmployee.ItemsSource = emps;
            comboEmployee.Sorted = false;
            comboEmployee.Sorted = true;
            empGroups.ForEach(g => comboEmployee.Items.Add(g));
            comboEmployee.Items.Insert(0, Reminder.multiemp);
            comboEmployee.Items.Insert(0, Reminder.anyemp);

            comboEmpGroups.ItemsSource = empGroups;
            // "ALL" takes index 0; comboBoxGroups_SelectedIndexChanged treats index 0 as no group
            // filter.
            comboEmpGroups.Items.Insert(0, "ALL");

            // Page defaults come back as XML keyed a to h: a is the task type index, b private
            // tasks, c and d the extra row kinds, e and f their statuses, g a serialized word list
            // and h a flag for the automatic web-message check.
            String tpdef = this.admin.readTaskPageDefs();
            int tpint = CNIcomponent.getIntFromXML(tpdef, "a");
            privatetasks = CNIcomponent.getBoolFromXML(tpdef, "b");
            // An employee who may view all tasks never gets the private view, whatever key b says.
            if (admin.currentEmp != null && admin.currentEmp.getViewAllTasks()) privatetasks = false;
            type.SelectedIndex = tpint;
            dispcl = CNIcomponent.getBoolFromXML(tpdef, "c");
            dispfr = CNIcomponent.getBoolFromXML(tpdef, "d");
            // A stored status such as "*X" becomes "X"; values without the star pass through
            // unchanged.
            statusfr = CNIcomponent.getStrFromXML(tpdef, "e"); if (statusfr != null && statusfr.StartsWith("*")) statusfr = statusfr.Substring(1, statusfr.Length - 1);
            statuscl = CNIcomponent.getStrFromXML(tpdef, "f"); if (statuscl != null && statuscl.StartsWith("*")) statuscl = statuscl.Substring(1, statuscl.Length - 1);
            String tbdef = CNIcomponent.getStrFromXML(tpdef, "g");
            bool replacetb = CNIcomponent.getBoolFromXML(tpdef, "h");
            if (!String.IsNullOrEmpty(tbdef))
            {
                // A non-empty word list swaps text for a list text box placed by
                // NORMETOListTextBox.replaceTB; text stays the control that getRem reads, because
                // cltb_TextChanged copies every edit back into it.
                String[] strarr = Utilities.Deserialize<String[]>(tbdef, true);
                if (strarr.Length > 0)
                {
                    cltb = NORMETOListTextBox.replaceTB(text, new String[][] { strarr }, BorderStyle.FixedSingle);
                    cltb.ScrollBars = ScrollBars.Vertical;
                    cltb.TextChanged += cltb_TextChanged;
                    // Font and colour changes made to text by type_SelectedIndexChanged are
                    // forwarded to cltb through these handlers, which find it through text.Tag.
                    text.ForeColorChanged += text_ForeColorChanged;
                    text.FontChanged += text_FontChanged;
                    text.Tag = cltb;
                    cltb.Font = text.Font;
                    cltb.ForeColor = text.ForeColor;
                    cltb.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
                }
            }
            // Public view lists all employees and groups under an "All Employees" entry; private
            // view lists only the current employee, and only when its empid is above zero,
            // otherwise the filter stays empty and getViewEmpID returns -1.
            if (!privatetasks)
            {
                comboEmployeeFilter.ItemsSource = emps;
                comboEmployeeFilter.Sorted = false;
                empGroups.ForEach(g => comboEmployeeFilter.Items.Add(g));
                comboEmployeeFilter.Items.Insert(0, "All Employees");
            }
            else if (admin.currentEmp != null && admin.currentEmp.empid > 0) comboEmployeeFilter.Items.Add(admin.currentEmp);
            // Preselects the current employee; the handler is taken off around the assignment so
            // that selection alone does not refill the list.
            if (admin.currentEmp != null)
            {
                for (int i = 0; i < comboEmployeeFilter.Items.Count; i++)
                {
                    if (comboEmployeeFilter.Items[i] is Employee && admin.currentEmp.empid == ((Employee)comboEmployeeFilter.Items[i]).empid)
                    {
                        NORMETO_WPF_UI.UI_ComboBox.selectedIndexChanged dc = comboEmployeeFilter_SelectedIndexChanged;
                        comboEmployeeFilter.SelectedIndexChanged -= dc;
                        comboEmployeeFilter.SelectedIndex = i;
                        comboEmployeeFilter.SelectedIndexChanged += dc;
                        break;
                    }
                }
            }
            // With no match (for example "All Employees" in a public view with an unknown
            // employee) the first entry is chosen.
            if (comboEmployeeFilter.SelectedIndex == -1 && comboEmployeeFilter.Items.Count > 0)
            {
                comboEmployeeFilter.SelectedIndex = 0;
            }

            // Detaching the width handler keeps restored widths from raising saveColWidths.
            listViewMain.ColumnWidthChanged -= listViewMain_ColumnWidthChanged;
            for (int i = 0; i < listViewMain.gridView.Columns.Count(); i++)
            {
                try
                {
                    // Widths are stored per column index under "remPageColWidth0",
                    // "remPageColWidth1" and so on; a value such as "127.5" is cut to "127" before
                    // the integer check.
                    string szColWidth = IniSettings.GetIniValue<string>(null, "remPageColWidth" + i);
                    if (!string.IsNullOrEmpty(szColWidth))
                    {
                        if (szColWidth.Contains(".")) szColWidth = szColWidth.Split('.')[0];
                        if (szColWidth.isInt())
                        {
                            // The restored text is kept in the column Tag so save can tell whether
                            // the user changed the width since.
                            listViewMain.gridView.Columns[i].Width = double.Parse(szColWidth);
                            ((NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn)listViewMain.gridView.Columns[i]).Tag = szColWidth;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            listViewMain.ColumnWidthChanged += listViewMain_ColumnWidthChanged;

            // With several locations, cmbLocation filters the view and comboLocation picks the
            // location of new tasks; each is filled through a throwaway WinForms ComboBox and
            // takes over its items and selected index.
            if (admin.multiLocation)
            {
                lblDisplayTasksLoc.Visible = true;
                cmbLocation.Visible = true;
                ComboBox cb = new ComboBox();

                // The third argument follows the Default to All Locations setting for the filter,
                // while the entry combo below always passes true.
                admin.setLocs(cb, true, IniSettings.GetIniValue<bool>(Settings.rem_All_Locations), -1, false, null, false);

                cmbLocation.ItemsSource = cb.Items;
                cmbLocation.SelectedIndex = cb.SelectedIndex;
                comboLocation.Visible = true;
                lblLocation.Visible = true;
                ComboBox cb2 = new ComboBox();
                admin.setLocs(cb2, true, true, -1, false, null, false);

                comboLocation.ItemsSource = cb2.Items;
                comboLocation.SelectedIndex = cb2.SelectedIndex;
            }
            startingup = false;
            // Each optional column gets the list's normal style and a binding to a numbered member
            // of the row item.
            createCH = new NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn();
            createCH.Header = "Created";
            listViewMain.setNewColumnStyle(createCH);
            listViewMain.setColumnMemberBinding(createCH, "4");
            lastmodCH = new NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn();
            lastmodCH.Header = "Modified";
            listViewMain.setNewColumnStyle(lastmodCH);
            listViewMain.setColumnMemberBinding(lastmodCH, "5");
            acctidCH = new NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn();
            acctidCH.Header = "Acct ID";
            listViewMain.setNewColumnStyle(acctidCH);
            listViewMain.setColumnMemberBinding(acctidCH, "6");
            assignByCH = new NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn();
            assignByCH.Header = "From";
            listViewMain.setNewColumnStyle(assignByCH);
            listViewMain.setColumnMemberBinding(assignByCH, "7");

            // First fill of the list, now that startingup is false and the optional columns exist.
            displayDate();

            // Sort chain: Sign Off ascending, then Assigned descending, then Created ascending by
            // Tag.createdt; Assigned and Sign Off each carry the other two as tie-breakers.
            ColumnSort daysignoff = new ColumnSort(System.ComponentModel.ListSortDirection.Ascending, ColumnSort.SortOrder.First, "Sign Off");
            ColumnSort assignday = new ColumnSort(System.ComponentModel.ListSortDirection.Descending, ColumnSort.SortOrder.Second, "Assigned");
            ColumnSort createddt = new ColumnSort(System.ComponentModel.ListSortDirection.Ascending, ColumnSort.SortOrder.Third, "Created", null, "Tag.createdt");
            assignday.MultiSort.Add(daysignoff);
            assignday.MultiSort.Add(createddt);

            ResumeLayout();
            // All three sorts are registered with the list; the Assigned chain is also the one
            // initDefaultSort applies after every fill.
            listViewMain.wpf_LV.MultiSorts.Add(assignday);

            daysignoff.MultiSort.Add(assignday);
            daysignoff.MultiSort.Add(createddt);
            listViewMain.wpf_LV.MultiSorts.Add(daysignoff);

            listViewMain.wpf_LV.MultiSorts.Add(createddt);

            // The Tasks menu is built only when the menu holder is a live, undisposed control.
            if (mh != null)
            {
                if (mh is System.Windows.Forms.Control && !(((System.Windows.Forms.Control)mh).IsDisposed || ((System.Windows.Forms.Control)mh).Disposing))
                {
                    // Each item stores its Settings enum in Tag and starts checked from the stored
                    // value; mi2_Click toggles, stores and reloads for all of them the same way.
                    mi = new MenuItem();
                    mi.Text = "Tasks";
                    MenuItem i1 = new MenuItem();
                    i1.Text = "Display Create Date";
                    i1.Tag = Settings.rem_Create;
                    i1.Checked = IniSettings.GetIniValue<bool>(Settings.rem_Create);
                    i1.Click += new EventHandler(mi2_Click);
                    mi.MenuItems.Add(i1);
                    MenuItem i2 = new MenuItem();
                    i2.Text = "Display Last Modified Date";
                    i2.Tag = Settings.rem_Display_Column_Modify;
                    i2.Checked = IniSettings.GetIniValue<bool>(Settings.rem_Display_Column_Modify);
                    i2.Click += new EventHandler(mi2_Click);
                    mi.MenuItems.Add(i2);
                    mh.AddMenuItem(mi);

                    MenuItem i5 = new MenuItem();
                    i5.Text = "Hide Signed Off Tasks";
                    i5.Tag = Settings.rem_Hide_Column_SignedOut;
                    i5.Checked = IniSettings.GetIniValue<bool>(Settings.rem_Hide_Column_SignedOut);
                    i5.Click += new EventHandler(mi2_Click);
                    mi.MenuItems.Add(i5);

                    MenuItem i6 = new MenuItem();
                    i6.Text = "Display Patient Acctid";
                    i6.Tag = Settings.rem_Acctid;
                    i6.Checked = IniSettings.GetIniValue<bool>(Settings.rem_Acctid);
                    i6.Click += new EventHandler(mi2_Click);
                    mi.MenuItems.Add(i6);

                    MenuItem i7 = new MenuItem();
                    i7.Text = "Ignore SignOff When Sorting";
                    i7.Tag = Settings.rem_IgnoreSorting_Column_SignOff;
                    i7.Checked = IniSettings.GetIniValue<bool>(Settings.rem_IgnoreSorting_Column_SignOff);
                    i7.Click += new EventHandler(mi2_Click);
                    mi.MenuItems.Add(i7);

                    // The all-locations default only matters with several locations, so the item
                    // is added only then.
                    if (admin.multiLocation)
                    {
                        MenuItem i4 = new MenuItem();
                        i4.Text = "Default to All Locations";
                        i4.Tag = Settings.rem_All_Locations;
                        i4.Checked = IniSettings.GetIniValue<bool>(Settings.rem_All_Locations);
                        i4.Click += new EventHandler(mi2_Click);
                        mi.MenuItems.Add(i4);

                    }
                    // A current employee with empid -1 gets no Assign link for itself.
                    if (admin.currentEmp != null && admin.currentEmp.empid == -1) linkLabelAssignEmp.Visible = false;
                    MenuItem i3 = new MenuItem();
                    i3.Text = "Display Assigned From";
                    i3.Tag = Settings.rem_Display_Column_AssignedBy;
                    i3.Checked = IniSettings.GetIniValue<bool>(Settings.rem_Display_Column_AssignedBy);
                    i3.Click += new EventHandler(mi2_Click);
                    mi.MenuItems.Add(i3);

                    MenuItem i8 = new MenuItem();
                    i8.Text = "Display Account ID instead of Patient Name";
                    i8.Tag = Settings.rem_Disable_DisplayName;
                    i8.Checked = IniSettings.GetIniValue<bool>(Settings.rem_Disable_DisplayName);
                    i8.Click += new EventHandler(mi2_Click);
                    mi.MenuItems.Add(i8);

                }
            }

            // With a current patient open, a link offers "Assign to" that patient; its Tag keeps
            // the acctid as a string, which assignPatient parses.
            if (Utilities.current_acctid != 0)
            {
                AuditLog_RecordAction.AddWrapper wr = null;
                currentPatient.Text = "Assign to " + admin.getPatientName(Utilities.current_acctid, out wr);
                AuditLog_RecordAction.convertAndAdd2(wr, NORMETOAdmin.DataActionType.View, "Displaying");
                currentPatient.Tag = Utilities.current_acctid.ToString();
                currentPatient.Visible = true;
            }

            Utilities.pop_up = -1;
            // & binds tighter than ||, so the check runs when the user is not a support user and
            // key h is set, or when gartelixid is 4 and the TaskPageDefaults INI entry holds that
            // exact marker text, and in both cases only if auto-checking is not disabled in the
            // settings.
            if (!NORMETOAdmin.supportUser & replacetb || (admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid == 4 && admin.getINIData(NORMETOAdmin.INI_FID_Types.TaskPageDefaults) == "TesterWasHere"))
                if (!IniSettings.GetIniValue<bool>(Settings.TaskTab_DisableAutoCheckOnlineMessages))
                    button3_Click(null, null);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "this.Show();"));
            Show();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Kept so Dispose can cancel a check still running.
        /// </summary>
        System.ComponentModel.BackgroundWorker checkForWebMessages_bw = null;
        /// <summary>
        /// True while the calendar of dateTimePicker1 is open, so value changes made while browsing
        /// do not refill the list.
        /// </summary>
        bool _calendarDroppedDown = false;

        /// <summary>
        /// Builds a fresh Assigned chain, with Sign Off and Created as tie-breakers, and applies
        /// it; displayDate ends with this so every fill comes back in the same order.
        /// </summary>
        private void initDefaultSort()
        {
            ColumnSort daysignoff = new ColumnSort(System.ComponentModel.ListSortDirection.Ascending, ColumnSort.SortOrder.First, "Sign Off");
            ColumnSort assignday = new ColumnSort(System.ComponentModel.ListSortDirection.Descending, ColumnSort.SortOrder.Second, "Assigned");
            ColumnSort createddt = new ColumnSort(System.ComponentModel.ListSortDirection.Ascending, ColumnSort.SortOrder.Third, "Created", null, "Tag.createdt");
            assignday.MultiSort.Add(daysignoff);
            assignday.MultiSort.Add(createddt);
            listViewMain.sortBy(assignday);
        }

        /// <summary>
        /// Subscribed only when cltb exists, so text.Tag is the list text box.
        /// </summary>
        void text_FontChanged(object sender, EventArgs e)
        {
            ((TextBox)text.Tag).Font = text.Font;
        }

        void text_ForeColorChanged(object sender, EventArgs e)
        {
            ((TextBox)text.Tag).ForeColor = text.ForeColor;
        }

        /// <summary>
        /// Keeps text.Text equal to what the user typed in the list text box, because getRem and
        /// btnCreateTask_Click work with text.
        /// </summary>
        void cltb_TextChanged(object sender, EventArgs e)
        {
            text.Text = ((NORMETOListTextBox)sender).Text;
        }

        /// <summary>
        /// Shared by every Tasks menu item: flip the check, store it under the enum in Tag, then
        /// reload, which makes displayDate read the settings again and add or drop columns.
        /// </summary>
        private void mi2_Click(object sender, EventArgs e)
        {
            ((MenuItem)sender).Checked = !((MenuItem)sender).Checked;
            if (((MenuItem)sender).Tag is Enum) IniSettings.SetIniValue((Enum)((MenuItem)sender).Tag, ((MenuItem)sender).Checked);
            reload();
        }

        /// <summary>
        /// Callback for patient selection; the sender carries an acctid as a string. "0" clears the
        /// patient to "(none)", any other id is looked up, its display is audited and the id is
        /// kept in PatientName.Tag for getRem. A non-string sender changes nothing.
        /// </summary>
        private void assignPatient(object sender, EventArgs e)
        {
            if (sender is string)
            {
                int acctid = Int32.Parse((String)sender);
                if (acctid == 0)
                {
                    PatientName.Tag = null;
                    PatientName.Text = "(none)";
                }
                else
                {
                    AuditLog_RecordAction.AddWrapper al = null;
                    string szPatientName = admin.getPatientName(acctid, true, out al);
                    AuditLog_RecordAction.convertAndAdd(al, NORMETOAdmin.DataActionType.View, "Displaying Patient name");

                    PatientName.Tag = acctid.ToString();
                    PatientName.Text = szPatientName;
                }
            }
        }

        /// <summary>
        /// Opens the patient finder with assignPatient as the callback that receives the chosen
        /// acctid.
        /// </summary>
        private void btnAssignPatient_Click(object sender, EventArgs e)
        {
            findPat.getPat(assignPatient, true);
        }

        /// <summary>
        /// Creates every reminder getRem returns, showing a message for each one that fails, then
        /// clears the text and resets the due date before refilling the list.
        /// </summary>
        private void btnCreateTask_Click(object sender, EventArgs e)
        {
            Reminder[] rs = getRem();
            if (rs != null && rs.Length > 0)
            {
                {
                    for (int i = 0; i < rs.Length; i++)
                        if (!admin.createRem(rs[i]))
                            MessageBox.Show("An error occurred while creating the task!", "Unable to Create Task");
                    text.Text = "";
                    // When a list text box replaced text, it is cleared too, since it holds the
                    // visible text.
                    if (text.Tag != null && text.Tag is Control)
                        ((Control)text.Tag).Text = "";
                    // A checked due date is reset to now and unchecked, so the next task starts
                    // without one.
                    if (duedate.Checked)
                    {
                        duedate.Checked = true;
                        duedate.Value = DateTime.Now;
                        duedate.Checked = false;
                    }
                    displayDate();
                }
            }
        }

        /// <summary>
        /// A recurring task needs exactly one reminder; several checked employees produce several
        /// and are refused.
        /// </summary>
        private void btnRecurringTask_Click(object sender, EventArgs e)
        {
            Reminder[] rs = getRem();
            if (rs != null && rs.Length == 1)
            {
                new schedPage_ma_ra(admin, rs[0]);
            }
            else MessageBox.Show("Can not create recurring appts with multiple employees");
        }

        private void cmbLocation_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (!startingup) displayDate();
        }

        private void comboEmployeeFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!startingup) displayDate();
        }

        /// <summary>
        /// While the calendar is open this returns at once; dateTimePicker1_CloseUp calls it again
        /// when the calendar closes, so one pick causes one refill.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (_calendarDroppedDown) return;

            currentDate = NORMETOAdmin.convertDTtoSQL(dateTimePicker1.Value);
            displayDate();
        }

        /// <summary>
        /// Refills the list: syncs optional columns with the settings, fetches the date's reminders
        /// for the view location, filters them by the employee view, adds contact orders and frame
        /// data when enabled, records one audit entry per row kind, adds a placeholder row if
        /// nothing is left, binds and sorts.
        /// </summary>
        public virtual void displayDate()
        {
            alAddWrapListView1Reminder = alAddWrapListView1FramePageData = alAddWrapListView1ContactOrder = null;
            // When no ItemsSource is bound, leftover raw Items are cleared before the new list is
            // bound.
            if (listViewMain.ItemsSource == null && listViewMain.wpf_LV.Items != null) listViewMain.wpf_LV.Items.Clear();
            // Settings are read on every call, so menu toggles take effect on the next refill.
            bool dispcd = IniSettings.GetIniValue<bool>(Settings.rem_Create);
            bool dispmd = IniSettings.GetIniValue<bool>(Settings.rem_Display_Column_Modify);
            bool hidesign = IniSettings.GetIniValue<bool>(Settings.rem_Hide_Column_SignedOut);
            bool dispacctid = IniSettings.GetIniValue<bool>(Settings.rem_Acctid);
            bool dispassignfrom = IniSettings.GetIniValue<bool>(Settings.rem_Display_Column_AssignedBy);
            bool dispaidpatname = IniSettings.GetIniValue<bool>(Settings.rem_Disable_DisplayName);

            // Each optional column is added only when missing and removed only when present, so
            // repeated calls leave the columns unchanged.
            if (dispcd)
            {
                if (!listViewMain.Columns.Contains(createCH)) listViewMain.Columns.Add(createCH);
            }
            else if (listViewMain.Columns.Contains(createCH)) listViewMain.Columns.Remove(createCH);
            if (dispmd)
            {
                if (!listViewMain.Columns.Contains(lastmodCH)) listViewMain.Columns.Add(lastmodCH);
            }
            else if (listViewMain.Columns.Contains(lastmodCH)) listViewMain.Columns.Remove(lastmodCH);
            if (dispacctid)
            {
                if (!listViewMain.Columns.Contains(acctidCH)) listViewMain.Columns.Add(acctidCH);
            }
            else if (listViewMain.Columns.Contains(acctidCH)) listViewMain.Columns.Remove(acctidCH);
            if (dispassignfrom)
            {
                if (!listViewMain.Columns.Contains(assignByCH)) listViewMain.Columns.Add(assignByCH);
            }
            else if (listViewMain.Columns.Contains(assignByCH)) listViewMain.Columns.Remove(assignByCH);

            List<ListViewItem> la = new List<ListViewItem>();
            if (currentDate == null)
            {
                currentDate = DateTime.Now;
            }

            AuditLog_RecordAction.AddWrapper al = null;
            // Location 0 comes from getViewLocationID when there is a single location or nothing
            // is selected.
            rems = admin.getRems(currentDate, getViewLocationID(), out al);
            List<int> lacctids = null;

            if (rems.NotNullOrEmpty())
            {
                // Sorting by remid fixes the index i passed to getLVI for each row.
                rems = rems.OrderBy(r => r.remid).ToArray();

                // Assigned-by names need a log query, so they are loaded only when that column is
                // showing.
                Dictionary<int, int> dassByDict = null;
                if (dispassignfrom)
                {
                    dassByDict = new Dictionary<int, int>();
                    loadAssignedByDictionary(dassByDict, rems);
                }

                // An employee filter gives its empid; otherwise a selected group switches empid to
                // the Reminder.empIDForGroup marker and remembers the group name; "All Employees"
                // leaves empid 0 and no group.
                string empgroup = null;
                int empid = getViewEmpID();
                if (empid <= 0)
                    empgroup = getViewEmpGroup();
                if (empgroup != null)
                    empid = Reminder.empIDForGroup;
                for (int i = 0; i < rems.Length; i++)
                {
                    // A reminder is kept if its owner_group names a known group that is the
                    // selected group or contains empid, or if it has no owner, or the filter is
                    // "All Employees", or a real employee filter matches its owner. Example:
                    // filter employee 12 who is in group G keeps reminders owned by 12, reminders
                    // owned by G and unowned reminders.
                    if ((empGroups != null && empGroups.Count > 0 && empGroups.Exists(g => g.groupName == rems[i].owner_group && (g.groupName == empgroup || g.ids.Contains(empid)))) ||
                        (rems[i].owner_empid == 0 || empid == 0 || (empid != Reminder.empIDForGroup && rems[i].owner_empid == empid)))
                    {
                        // Signed-off reminders (soempid above zero) are left out when Hide Signed
                        // Off Tasks is on.
                        if (rems[i].soempid > 0 && hidesign) continue;

                        string szPatientName = null;
                        // Rows with a patient show either the acctid as text or the patient's
                        // name, per the Display Account ID setting; rows without a patient get
                        // null.
                        if (rems[i].acctid != 0)
                        {
                            if (dispaidpatname)
                            {
                                int id = rems[i].acctid;
                                szPatientName = id.ToString();
                            }
                            else
                            {
                                szPatientName = admin.getPatientName(rems[i].acctid, out al);
                            }
                        }

                        // The Assigned From cell gets the employee found in dassByDict for this
                        // remid, or "" when that column is off or the reminder has no such log
                        // entry.
                        la.Add(Reminder.getLVI(rems[i], szPatientName, i, emps, dateTimePicker1.Value, dispcd,
                            dispmd, dispacctid, (dassByDict == null ? "" : (dassByDict.ContainsKey(rems[i].remid) ? Employee.getEmpString(emps, dassByDict[rems[i].remid]) : "")), true));
                        // Account ids of the shown rows are collected for one audit entry covering
                        // all of them.
                        if (rems[i].acctid > 0)
                            ValneVo.Add(ref lacctids, rems[i].acctid);
                    }
                }
            }

            // One audit entry covers every patient shown; with names shown it is logged as patient
            // demographics plus reminder data, otherwise as reminder data only.
            if (AuditLog_Status.auditLogIsEnabled() && lacctids.NotNullOrEmpty())
            {
                AuditLog_RecordAction alra = new AuditLog_RecordAction(lacctids);
                if (!dispaidpatname)
                {
                    alra.dataType = NORMETOAdmin.DataType.Patient;
                    alra.dataTypeList = new List<NORMETOAdmin.DataType> { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Reminder };
                    alra.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics };
                    alra.description = "Patient name and Task details";
                }
                else
                {
                    alra.dataType = NORMETOAdmin.DataType.Reminder;
                    alra.description = "Task details";
                }
                alAddWrapListView1Reminder = new AuditLog_RecordAction.AddWrapper(alra);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1Reminder, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }

            // Reset so the contact order audit lists only its own accounts.
            lacctids = null;
            if (dispcl)
            {

                ContactOrder[] cos = admin.getContOrders(statuscl, out al);
                // At most 200 contact orders are listed, in the order the query returns them.
                for (int i = 0; i < cos.Length && i < 200; i++)
                {
                    string szPatientName = null;
                    if (cos[i].acctid != 0)
                    {
                        if (dispaidpatname)
                        {
                            int id = cos[i].acctid;
                            szPatientName = id.ToString();
                        }
                        else
                        {
                            szPatientName = admin.getPatientName(cos[i].acctid, out al);
                        }
                    }

                    // Contact orders are dated by createDT and get index -1, as they are not part
                    // of rems.
                    ListViewItem lvi = Reminder.getLVI(cos[i], szPatientName, -1, emps, cos[i].createDT, dispcd,
                        dispmd, dispacctid, dispassignfrom);

                    la.Add(lvi);
                    if (cos[i].acctid > 0)
                        ValneVo.Add(ref lacctids, cos[i].acctid);
                }
            }

            if (AuditLog_Status.auditLogIsEnabled() && lacctids.NotNullOrEmpty())
            {
                AuditLog_RecordAction alra = new AuditLog_RecordAction(lacctids);
                if (!dispaidpatname)
                {
                    alra.dataType = NORMETOAdmin.DataType.Patient;
                    alra.dataTypeList = new List<NORMETOAdmin.DataType> { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.ContactLensOrder };
                    alra.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics };
                    alra.description = "Patient name and Contact Lens Order details";
                }
                else
                {
                    alra.dataType = NORMETOAdmin.DataType.ContactLensOrder;
                    alra.description = "Contact Lens Order details";
                }
                alAddWrapListView1ContactOrder = new AuditLog_RecordAction.AddWrapper(alra);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1ContactOrder, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }

            // Reset so the frame audit lists only its own accounts.
            lacctids = null;
            if (dispfr)
            {
                FramePageData[] fos = admin.getFramePageData(statusfr, out al);

                // At most 200 frame records are listed, each dated by its day.
                for (int i = 0; i < fos.Length && i < 200; i++)
                {
                    string szPatientName = null;
                    if (fos[i].acctid != 0)
                    {
                        if (dispaidpatname)
                        {
                            int id = fos[i].acctid;
                            szPatientName = id.ToString();
                        }
                        else
                        {
                            szPatientName = admin.getPatientName(fos[i].acctid, out al);
                        }
                    }

                    ListViewItem lvi = Reminder.getLVI(fos[i], szPatientName, -1, emps, fos[i].day, dispcd,
                        dispmd, dispacctid, dispassignfrom);

                    la.Add(lvi);
                    if (fos[i].acctid > 0)
                        ValneVo.Add(ref lacctids, fos[i].acctid);
                }
            }

            if (AuditLog_Status.auditLogIsEnabled() && lacctids.NotNullOrEmpty())
            {
                AuditLog_RecordAction alra = new AuditLog_RecordAction(lacctids);
                if (!dispaidpatname)
                {
                    alra.dataType = NORMETOAdmin.DataType.Patient;
                    alra.dataTypeList = new List<NORMETOAdmin.DataType> { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.FramePageData };
                    alra.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics };
                    alra.description = "Patient name and Frame Page Data details";
                }
                else
                {
                    alra.dataType = NORMETOAdmin.DataType.FramePageData;
                    alra.description = "Frame Page Data details";
                }
                alAddWrapListView1FramePageData = new AuditLog_RecordAction.AddWrapper(alra);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1FramePageData, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }

            // With nothing to show, one grey placeholder row is built with one more cell than
            // there are columns; with four columns that is five cells: "No Tasks On List", three
            // blanks and "0" in the extra cell.
            if (la == null || la.Count == 0)
            {
                int cc = 1;
                cc = listViewMain.Columns.Count;
                string[] szcols = new string[cc + 1];   //extra col for the time in the timeM type of listviewitem
                for (int i = 0; i < szcols.Length; i++) szcols[i] = "";

                szcols[0] = "No Tasks On List";
                szcols[cc] = "0";

                ListViewItem lviii = new ListViewItem(szcols, -1, System.Drawing.Color.LightGray, System.Drawing.Color.White,
                    new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
                la.Add(lviii);
            }
            // Binding the list replaces the rows from the previous fill.
            listViewMain.ItemsSource = la;

            initDefaultSort();
        }

        Control _lastParentWindow;
        /// <summary>
        /// When the page moves to another parent, the old parent is laid out again.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            Control parentWindow = this.Parent;
            if (parentWindow != _lastParentWindow)
            {
                if (_lastParentWindow != null) _lastParentWindow.PerformLayout();
                _lastParentWindow = parentWindow;
            }
        }

        /// <summary>
        /// Stores column widths only after the user resized a column, and only for columns whose
        /// width differs from the restored text in Tag or that had no restored value. Errors are
        /// swallowed and true is returned whatever happened.
        /// </summary>
        public override bool save()
        {
            try
            {
                if (this.saveColWidths)
                {
                    for (int i = 0; i < this.listViewMain.Columns.Count; i++)
                    {
                        if (((NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn)this.listViewMain.Columns[i]).Tag == null || (((NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn)this.listViewMain.Columns[i]).Tag is String && (String)((NORMETO_WPF_UI.CustomBaseControls.SubControls.UI_WPF_GridViewColumn)this.listViewMain.Columns[i]).Tag != this.listViewMain.Columns[i].Width.ToString()))
                        {
                            Enum enumval = null;
                            // Columns 0 to 5 map to their own width settings; higher indexes pass
                            // a null enum and are written under the "remPageColWidth" key alone.
                            if (i == 0)
                                enumval = Settings.rem_Column0_Width;
                            else if (i == 1)
                                enumval = Settings.rem_Column1_Width;
                            else if (i == 2)
                                enumval = Settings.rem_Column2_Width;
                            else if (i == 3)
                                enumval = Settings.rem_Column3_Width;
                            else if (i == 4)
                                enumval = Settings.rem_Column4_Width;
                            else if (i == 5)
                                enumval = Settings.rem_Column5_Width;
                            // Stored under the same "remPageColWidth" + index key the constructor
                            // reads back.
                            IniSettings.SetIniValue(enumval, this.listViewMain.Columns[i].Width.ToString(), "remPageColWidth" + i);
                        }
                    }
                }
            }
            catch (Exception) { }
            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // The worker supports cancellation, so a running check is asked to stop;
            // bw_RunWorkerCompleted then returns early if the page is already disposed.
            if (checkForWebMessages_bw != null)
            {
                try { checkForWebMessages_bw.CancelAsync(); }
                catch (Exception) { }
            }

            if (cltb != null)
            {
                try
                {
                    cltb.TextChanged -= cltb_TextChanged;
                }
                catch (System.Exception) { }
                try
                {
                    text.ForeColorChanged -= text_ForeColorChanged;
                }
                catch (System.Exception) { }
                try
                {
                    text.FontChanged -= text_FontChanged;
                }
                catch (System.Exception) { }
                EventHelper.RemoveAllEventHandlers(cltb);
                BasicUtilities.Dispose(cltb);
            }

            if (mi != null)
            {
                if (mh != null)
                {
                    try
                    {
                        // The menu item is taken off the holder only while the holder is a live
                        // control, then disposed with its sub items either way.
                        if (mh is System.Windows.Forms.Control && !(((System.Windows.Forms.Control)mh).IsDisposed || ((System.Windows.Forms.Control)mh).Disposing))
                            mh.RemoveMenuItem(mi);
                    }
                    catch (System.Exception) { }
                }
                BasicUtilities.Dispose_MenuItem_DisposeSubControls(mi);
            }

            try
            {
                listViewMain.DoubleClick -= listView1_DoublClick;
            }
            catch (Exception) { }
            try
            {
                listViewMain.ColumnWidthChanged -= listViewMain_ColumnWidthChanged;
            }
            catch (Exception) { }
            try
            {
                btnAssignPatient.Click -= btnAssignPatient_Click;
                btnCreateTask.Click -= btnCreateTask_Click;
                btnRecurringTask.Click -= btnRecurringTask_Click;
                btnCheckForWebMessages.Click -= button3_Click;
                btnSearchTasks.Click -= btnSearchTasks_Click;
                btnAssignPatient.Dispose();
                btnCreateTask.Dispose();
                btnRecurringTask.Dispose();
                btnCheckForWebMessages.Dispose();
                btnSearchTasks.Dispose();
            }
            catch (Exception) { }
            if (disposing)
            {
                if (components != null)
                {
                    BasicUtilities.Dispose(components);
                }
            }
            VelteRix.BasicUtilities.Dispose_Control_DisposeSubControls(this);
            try { base.Dispose(disposing); }
            catch (Exception) { }
            try { System.GC.Collect(); }
            catch (Exception) { }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Location for new tasks: 1 with a single location or nothing selected, otherwise the id
        /// of the chosen location.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || comboLocation.SelectedIndex == -1)
            {
                return 1;
            }
            else return ((NORMETOLocation)comboLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Turns the entry controls into reminders, or returns null after a message. The type maps
        /// as index 0 to -1, 1 to -2, 2 to 0 and 3 to -3 (Announcement, Important, Sign-Off, Keep
        /// Active Until Signed Off); any other index leaves 0.
        /// </summary>
        public virtual Reminder[] getRem()
        {
            List<Reminder> lr = new List<Reminder>();
            DateTime? rmdt = new DateTime?(this.date.Value);
            int rremtype = 0;
            if (this.type.SelectedIndex == 0)
            {
                rremtype = -1;
            }
            else if (this.type.SelectedIndex == 1)
            {
                rremtype = -2;
            }
            else if (this.type.SelectedIndex == 2)
            {
                rremtype = 0;
            }
            else if (this.type.SelectedIndex == 3)
            {
                rremtype = -3;
            }

            // Empty text is refused; text mirrors the list text box, so this also covers that box.
            if (String.Equals(text.Text, ""))
            {
                MessageBox.Show("Error: Task must have some Text", "Unable to create task");
                return null;
            }
            else
            {
                DateTime? duedate2;
                duedate2 = default(DateTime?);
                // The due date is passed only when its box is ticked; otherwise it stays null.
                if (duedate.Checked && duedate.Value >= DateTime.MinValue && duedate.Value <= DateTime.MaxValue)
                    duedate2 = new DateTime?(duedate.Value);
                // Every reminder starts with id 0, the chosen date and location, and the current
                // employee as creator.
                Reminder toadd = new Reminder(0, rmdt, text.Text, null, rremtype, duedate2, 0, 0, getLocationID(), NORMETOAdmin.Admin.getCurrentEmpid(), null, null, null, null);
                toadd.urgent = chkFlagAsUrgent.Checked;
                // A patient is attached only when assignPatient stored an acctid string in
                // PatientName.Tag.
                if (PatientName.Tag != null && PatientName.Tag is string)
                {
                    toadd.acctid = int.Parse((string)PatientName.Tag);
                }

                // A group owner sets owner_group and puts the group marker in owner_empid, the
                // same marker displayDate tests for.
                if (comboEmployee.SelectedItem != null && comboEmployee.SelectedItem is NORMETOGroupItem)
                {
                    {
                        toadd.owner_group = ((NORMETOGroupItem)comboEmployee.SelectedItem).groupName;
                        toadd.owner_empid = Reminder.empIDForGroup;
                        lr.Add(toadd);
                    }
                }
                else if (comboEmployee.SelectedItem != null && comboEmployee.SelectedItem is Employee)
                {
                    {
                        toadd.owner_empid = ((Employee)comboEmployee.SelectedItem).empid;
                        lr.Add(toadd);
                    }
                }
                else if (comboEmployee.SelectedItem != null && comboEmployee.SelectedItem is String && Object.Equals(comboEmployee.SelectedItem, Reminder.multiemp))
                    for (int i = 0; i < this.listViewEmpSelect.CheckedItems.Count; i++)
                    {
                        {
                            Reminder r2 = toadd.Clone();
                            r2.owner_empid = ((Employee)this.listViewEmpSelect.CheckedItems[i].Tag).empid;

                            lr.Add(r2);
                        }
                    }
                else
                {
                    // Any other choice, such as the "any" marker or no selection, gives one
                    // reminder with the owner left as the constructor set it.
                    lr.Add(toadd);
                }
                if (lr.Count == 0)
                {
                    MessageBox.Show("No employees selected");
                    return null;
                }
                else return lr.ToArray();
            }
        }

        /// <summary>
        /// View employee: an Employee gives its empid, an empty filter gives -1, and "All
        /// Employees" or a group gives 0, after which displayDate checks for a group.
        /// </summary>
        private int getViewEmpID()
        {
            if (comboEmployeeFilter.SelectedItem is Employee)
                return ((Employee)comboEmployeeFilter.SelectedItem).empid;
            else if (comboEmployeeFilter.Items.Count == 0)
                return -1;
            else
                return 0;
        }

        private string getViewEmpGroup()
        {
            if (comboEmployeeFilter.SelectedItem is NORMETOGroupItem)
                return ((NORMETOGroupItem)comboEmployeeFilter.SelectedItem).groupName;
            else return null;
        }

        /// <summary>
        /// View location: 0 with a single location or nothing selected, otherwise the chosen
        /// location's id.
        /// </summary>
        private int getViewLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedItem == null)
            {
                return 0;
            }
            else return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Creates, places and wires every control; the item order of type fixes the index meaning
        /// used by getRem and type_SelectedIndexChanged.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.D = new System.Windows.Forms.RichTextBox();
            this.text = new System.Windows.Forms.TextBox();
            this.type = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.lblTaskList = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.btnCreateTask = new CNI_Winforms_WPF_Controls.WPF_UI_Button();
            this.lblType = new System.Windows.Forms.Label();
            this.lblText = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.date = new System.Windows.Forms.DateTimePicker();
            this.btnRecurringTask = new CNI_Winforms_WPF_Controls.WPF_UI_Button();
            this.comboEmployee = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.lblEmployee = new System.Windows.Forms.Label();
            this.lblPatName = new System.Windows.Forms.Label();
            this.btnAssignPatient = new CNI_Winforms_WPF_Controls.WPF_UI_Button();
            this.comboEmployeeFilter = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.linkLabelClear1 = new System.Windows.Forms.LinkLabel();
            this.PatientName = new System.Windows.Forms.TextBox();
            this.linkLabelAssignPat = new System.Windows.Forms.LinkLabel();
            this.linkLabelAssignEmp = new System.Windows.Forms.LinkLabel();
            this.linkLabelClear2 = new System.Windows.Forms.LinkLabel();
            this.lblDisplayTasksEmp = new System.Windows.Forms.Label();
            this.cmbLocation = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.lblDisplayTasksLoc = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.comboLocation = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.btnCheckForWebMessages = new CNI_Winforms_WPF_Controls.WPF_UI_Button();
            this.lblConnecting = new System.Windows.Forms.Label();
            this.listViewEmpSelect = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.chkCheckAll = new System.Windows.Forms.CheckBox();
            this.currentPatient = new System.Windows.Forms.LinkLabel();
            this.btnSearchTasks = new CNI_Winforms_WPF_Controls.WPF_UI_Button();
            this.chkFlagAsUrgent = new System.Windows.Forms.CheckBox();
            this.comboEmpGroups = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.duedate = new System.Windows.Forms.DateTimePicker();
            this.lblDueDate = new System.Windows.Forms.Label();
            this.listViewMain = new CNI_Winforms_WPF_Controls.WPF_UI_ListView();
            this.columnHeaderDailyTasks = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAssigned = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSignOff = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDueDate = new System.Windows.Forms.ColumnHeader();
            this.dataTransfer = new normeto.libs.GridField();
            ((System.ComponentModel.ISupportInitialize)(this.dataTransfer)).BeginInit();
            this.SuspendLayout();
            // 
            // D
            // 
            this.D.Location = new System.Drawing.Point(16, 16);
            this.D.Name = "D";
            this.D.Size = new System.Drawing.Size(472, 216);
            this.D.TabIndex = 0;
            this.D.Text = "";
            // 
            // text
            // 
            this.text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.text.ForeColor = System.Drawing.SystemColors.WindowText;
            this.text.Location = new System.Drawing.Point(275, 475);
            this.text.Multiline = true;
            this.text.Name = "text";
            this.text.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.text.Size = new System.Drawing.Size(490, 80);
            this.text.TabIndex = 0;
            // 
            // type
            // 
            this.type.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.type.ItemsSource = new object[] { "Announcement", "Important", "Sign-Off", "Keep Active Until Signed Off" };
            this.type.Location = new System.Drawing.Point(275, 412);
            this.type.Name = "type";
            this.type.Size = new System.Drawing.Size(259, 27);
            this.type.TabIndex = 6;
            this.type.SelectedIndexChanged += type_SelectedIndexChanged;
            // 
            // lblTaskList
            // 
            this.lblTaskList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskList.AutoSize = true;
            this.lblTaskList.Location = new System.Drawing.Point(52, 22);
            this.lblTaskList.Name = "label1";
            this.lblTaskList.Size = new System.Drawing.Size(106, 19);
            this.lblTaskList.TabIndex = 8;
            this.lblTaskList.Text = "Task List for ";
            this.lblTaskList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "ddd MMM dd,  yyyy";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(164, 19);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(190, 26);
            this.dateTimePicker1.TabIndex = 14;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            this.dateTimePicker1.CloseUp += new System.EventHandler(this.dateTimePicker1_CloseUp);
            this.dateTimePicker1.DropDown += new System.EventHandler(this.dateTimePicker1_DropDown);
            // 
            // btnCreateTask
            // 
            this.btnCreateTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreateTask.ForeColor = System.Drawing.Color.White;
            this.btnCreateTask.Location = new System.Drawing.Point(275, 559);
            this.btnCreateTask.Name = "button1";
            this.btnCreateTask.Size = new System.Drawing.Size(117, 34);
            this.btnCreateTask.TabIndex = 1;
            this.btnCreateTask.Text = "Create Task";
            this.btnCreateTask.Click += new System.Windows.RoutedEventHandler(this.btnCreateTask_Click);
            // 
            // lblType
            // 
            this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(217, 415);
            this.lblType.Name = "label3";
            this.lblType.Size = new System.Drawing.Size(52, 19);
            this.lblType.TabIndex = 13;
            this.lblType.Text = "Type:";
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(222, 475);
            this.lblText.Name = "label4";
            this.lblText.Size = new System.Drawing.Size(47, 19);
            this.lblText.TabIndex = 14;
            this.lblText.Text = "Text:";
            // 
            // lblDate
            // 
            this.lblDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(219, 446);
            this.lblDate.Name = "label5";
            this.lblDate.Size = new System.Drawing.Size(50, 19);
            this.lblDate.TabIndex = 15;
            this.lblDate.Text = "Date:";
            // 
            // date
            // 
            this.date.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.date.CustomFormat = "ddd MMM dd,  yyyy";
            this.date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.date.Location = new System.Drawing.Point(275, 443);
            this.date.MinDate = new System.DateTime(2003, 6, 12, 0, 0, 0, 0);
            this.date.Name = "date";
            this.date.Size = new System.Drawing.Size(179, 26);
            this.date.TabIndex = 7;
            // 
            // btnRecurringTask
            // 
            this.btnRecurringTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRecurringTask.GradientOptions = NORMETO_WPF_UI.CustomBaseControls.UI_WPF_Button.GradientOptions.noClick;
            this.btnRecurringTask.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRecurringTask.ForeColor = System.Drawing.Color.Navy;
            this.btnRecurringTask.Location = new System.Drawing.Point(771, 531);
            this.btnRecurringTask.Name = "button2";
            this.btnRecurringTask.Size = new System.Drawing.Size(134, 24);
            this.btnRecurringTask.TabIndex = 11;
            this.btnRecurringTask.Text = "Create Recurring Task";
            this.btnRecurringTask.Click += new System.Windows.RoutedEventHandler(this.btnRecurringTask_Click);
            // 
            // comboEmployee
            // 
            this.comboEmployee.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboEmployee.Location = new System.Drawing.Point(275, 351);
            this.comboEmployee.Name = "comboEmployee";
            this.comboEmployee.Size = new System.Drawing.Size(261, 27);
            this.comboEmployee.Sorted = true;
            this.comboEmployee.TabIndex = 3;
            this.comboEmployee.SelectedIndexChanged += new NORMETO_WPF_UI.UI_ComboBox.selectedIndexChanged(this.comboEmployee_SelectedIndexChanged);
            // 
            // lblEmployee
            // 
            this.lblEmployee.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblEmployee.AutoSize = true;
            this.lblEmployee.Location = new System.Drawing.Point(178, 354);
            this.lblEmployee.Name = "label2";
            this.lblEmployee.Size = new System.Drawing.Size(91, 19);
            this.lblEmployee.TabIndex = 18;
            this.lblEmployee.Text = "Employee:";
            // 
            // lblPatName
            // 
            this.lblPatName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPatName.AutoSize = true;
            this.lblPatName.Location = new System.Drawing.Point(201, 385);
            this.lblPatName.Name = "lblPatName";
            this.lblPatName.Size = new System.Drawing.Size(68, 19);
            this.lblPatName.TabIndex = 19;
            this.lblPatName.Text = "Patient:";
            // 
            // btnAssignPatient
            // 
            this.btnAssignPatient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAssignPatient.Location = new System.Drawing.Point(538, 382);
            this.btnAssignPatient.Name = "btnAssignPatient";
            this.btnAssignPatient.Size = new System.Drawing.Size(151, 26);
            this.btnAssignPatient.TabIndex = 5;
            this.btnAssignPatient.ForeColor = System.Drawing.Color.White;
            this.btnAssignPatient.Text = "Find Patient";
            this.btnAssignPatient.Click += new System.Windows.RoutedEventHandler(this.btnAssignPatient_Click);
            // 
            // comboEmployeeFilter
            // 
            this.comboEmployeeFilter.Location = new System.Drawing.Point(763, 22);
            this.comboEmployeeFilter.Name = "comboEmployeeFilter";
            this.comboEmployeeFilter.Size = new System.Drawing.Size(192, 27);
            this.comboEmployeeFilter.Sorted = true;
            this.comboEmployeeFilter.TabIndex = 16;
            this.comboEmployeeFilter.SelectedIndexChanged += new NORMETO_WPF_UI.UI_ComboBox.selectedIndexChanged(this.comboEmployeeFilter_SelectedIndexChanged);
            // 
            // linkLabelClear1
            // 
            this.linkLabelClear1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelClear1.AutoSize = true;
            this.linkLabelClear1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelClear1.Location = new System.Drawing.Point(694, 395);
            this.linkLabelClear1.Name = "linkLabel1";
            this.linkLabelClear1.Size = new System.Drawing.Size(32, 14);
            this.linkLabelClear1.TabIndex = 22;
            this.linkLabelClear1.TabStop = true;
            this.linkLabelClear1.Text = "Clear";
            this.linkLabelClear1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClear1_LinkClicked);
            // 
            // PatientName
            // 
            this.PatientName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PatientName.Location = new System.Drawing.Point(275, 382);
            this.PatientName.Name = "PatientName";
            this.PatientName.ReadOnly = true;
            this.PatientName.Size = new System.Drawing.Size(257, 26);
            this.PatientName.TabIndex = 4;
            // 
            // linkLabelAssignPat
            // 
            this.linkLabelAssignPat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelAssignPat.AutoSize = true;
            this.linkLabelAssignPat.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelAssignPat.Location = new System.Drawing.Point(694, 419);
            this.linkLabelAssignPat.Name = "linkLabel2";
            this.linkLabelAssignPat.Size = new System.Drawing.Size(88, 14);
            this.linkLabelAssignPat.TabIndex = 24;
            this.linkLabelAssignPat.TabStop = true;
            this.linkLabelAssignPat.Text = "Assign to Patient";
            this.linkLabelAssignPat.Visible = false;
            this.linkLabelAssignPat.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAssignPat_LinkClicked);
            this.linkLabelAssignPat.VisibleChanged += new System.EventHandler(this.linkLabelAssignPat_VisibleChanged);
            // 
            // linkLabelAssignEmp
            // 
            this.linkLabelAssignEmp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelAssignEmp.AutoSize = true;
            this.linkLabelAssignEmp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelAssignEmp.Location = new System.Drawing.Point(580, 359);
            this.linkLabelAssignEmp.Name = "linkLabelAssignEmp";
            this.linkLabelAssignEmp.Size = new System.Drawing.Size(102, 14);
            this.linkLabelAssignEmp.TabIndex = 25;
            this.linkLabelAssignEmp.TabStop = true;
            this.linkLabelAssignEmp.Text = "Assign";
            this.linkLabelAssignEmp.Visible = true;
            this.linkLabelAssignEmp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAssignEmp_LinkClicked);
            // 
            // linkLabelClear2
            // 
            this.linkLabelClear2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelClear2.AutoSize = true;
            this.linkLabelClear2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelClear2.Location = new System.Drawing.Point(540, 359);
            this.linkLabelClear2.Name = "linkLabel4";
            this.linkLabelClear2.Size = new System.Drawing.Size(32, 14);
            this.linkLabelClear2.TabIndex = 26;
            this.linkLabelClear2.TabStop = true;
            this.linkLabelClear2.Text = "Clear";
            this.linkLabelClear2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClear2_LinkClicked);
            // 
            // lblDisplayTasksEmp
            // 
            this.lblDisplayTasksEmp.AutoSize = true;
            this.lblDisplayTasksEmp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayTasksEmp.Location = new System.Drawing.Point(760, 3);
            this.lblDisplayTasksEmp.Name = "label6";
            this.lblDisplayTasksEmp.Size = new System.Drawing.Size(173, 16);
            this.lblDisplayTasksEmp.TabIndex = 27;
            this.lblDisplayTasksEmp.Text = "Display Tasks for Employee:";
            this.lblDisplayTasksEmp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbLocation
            // 
            this.cmbLocation.Location = new System.Drawing.Point(540, 22);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(192, 27);
            this.cmbLocation.TabIndex = 15;
            this.cmbLocation.Visible = false;
            this.cmbLocation.SelectedIndexChanged += new NORMETO_WPF_UI.UI_ComboBox.selectedIndexChanged(this.cmbLocation_SelectedIndexChanged);
            // 
            // lblDisplayTasksLoc
            // 
            this.lblDisplayTasksLoc.AutoSize = true;
            this.lblDisplayTasksLoc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayTasksLoc.Location = new System.Drawing.Point(540, 3);
            this.lblDisplayTasksLoc.Name = "label7";
            this.lblDisplayTasksLoc.Size = new System.Drawing.Size(164, 16);
            this.lblDisplayTasksLoc.TabIndex = 29;
            this.lblDisplayTasksLoc.Text = "Display Tasks for Location:";
            this.lblDisplayTasksLoc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDisplayTasksLoc.Visible = false;
            // 
            // lblLocation
            // 
            this.lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(187, 323);
            this.lblLocation.Name = "label8";
            this.lblLocation.Size = new System.Drawing.Size(82, 19);
            this.lblLocation.TabIndex = 31;
            this.lblLocation.Text = "Location:";
            this.lblLocation.Visible = false;
            // 
            // comboLocation
            // 
            this.comboLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboLocation.Location = new System.Drawing.Point(275, 320);
            this.comboLocation.Name = "comboLocation";
            this.comboLocation.Size = new System.Drawing.Size(261, 27);
            this.comboLocation.TabIndex = 2;
            this.comboLocation.Visible = false;
            // 
            // btnCheckForWebMessages
            // 
            this.btnCheckForWebMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCheckForWebMessages.ForeColor = System.Drawing.Color.White;
            this.btnCheckForWebMessages.Location = new System.Drawing.Point(763, 380);
            this.btnCheckForWebMessages.Name = "button3";
            this.btnCheckForWebMessages.Size = new System.Drawing.Size(230, 30);
            this.btnCheckForWebMessages.TabIndex = 9;
            this.btnCheckForWebMessages.Text = "Check For Web Messages";
            this.btnCheckForWebMessages.Click += new System.Windows.RoutedEventHandler(this.button3_Click);
            // 
            // lblConnecting
            // 
            this.lblConnecting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblConnecting.AutoEllipsis = true;
            this.lblConnecting.Location = new System.Drawing.Point(759, 363);
            this.lblConnecting.Name = "label11";
            this.lblConnecting.Size = new System.Drawing.Size(234, 19);
            this.lblConnecting.TabIndex = 34;
            // 
            // listViewEmpSelect
            // 
            this.listViewEmpSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.listViewEmpSelect.CheckBoxes = true;
            this.listViewEmpSelect.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.listViewEmpSelect.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewEmpSelect.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewEmpSelect.Location = new System.Drawing.Point(6, 342);
            this.listViewEmpSelect.Name = "listView2";
            this.listViewEmpSelect.Size = new System.Drawing.Size(173, 260);
            this.listViewEmpSelect.TabIndex = 13;
            this.listViewEmpSelect.UseCompatibleStateImageBehavior = false;
            this.listViewEmpSelect.View = System.Windows.Forms.View.Details;
            this.listViewEmpSelect.Visible = false;
            this.listViewEmpSelect.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewEmpSelect_ItemCheck);
            this.listViewEmpSelect.VisibleChanged += new System.EventHandler(this.listViewEmpSelect_VisibleChanged);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Employee";
            this.columnHeader4.Width = 149;
            // 
            // chkCheckAll
            // 
            this.chkCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCheckAll.AutoSize = true;
            this.chkCheckAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCheckAll.Location = new System.Drawing.Point(6, 320);
            this.chkCheckAll.Name = "checkBox1";
            this.chkCheckAll.Size = new System.Drawing.Size(82, 20);
            this.chkCheckAll.TabIndex = 12;
            this.chkCheckAll.Text = "Check All";
            this.chkCheckAll.UseVisualStyleBackColor = true;
            this.chkCheckAll.Visible = false;
            this.chkCheckAll.CheckedChanged += new System.EventHandler(this.chkCheckAll_CheckedChanged);
            // 
            // currentPatient
            // 
            this.currentPatient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.currentPatient.AutoSize = true;
            this.currentPatient.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentPatient.Location = new System.Drawing.Point(553, 419);
            this.currentPatient.Name = "currentPatient";
            this.currentPatient.Size = new System.Drawing.Size(127, 14);
            this.currentPatient.TabIndex = 35;
            this.currentPatient.TabStop = true;
            this.currentPatient.Text = "Assign to Current Patient";
            this.currentPatient.Visible = false;
            this.currentPatient.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.currentPatient_LinkClicked);
            // 
            // btnSearchTasks
            // 
            this.btnSearchTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSearchTasks.GradientOptions = NORMETO_WPF_UI.CustomBaseControls.UI_WPF_Button.GradientOptions.noClick;
            this.btnSearchTasks.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearchTasks.ForeColor = System.Drawing.Color.Navy;
            this.btnSearchTasks.Location = new System.Drawing.Point(874, 318);
            this.btnSearchTasks.Name = "button6";
            this.btnSearchTasks.Size = new System.Drawing.Size(117, 24);
            this.btnSearchTasks.TabIndex = 36;
            this.btnSearchTasks.Text = "Search Tasks";
            this.btnSearchTasks.Click += new System.Windows.RoutedEventHandler(this.btnSearchTasks_Click);
            // 
            // chkFlagAsUrgent
            // 
            this.chkFlagAsUrgent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkFlagAsUrgent.AutoSize = true;
            this.chkFlagAsUrgent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkFlagAsUrgent.Location = new System.Drawing.Point(413, 559);
            this.chkFlagAsUrgent.Name = "checkBox2";
            this.chkFlagAsUrgent.Size = new System.Drawing.Size(112, 20);
            this.chkFlagAsUrgent.TabIndex = 10;
            this.chkFlagAsUrgent.Text = "Flag as Urgent";
            this.chkFlagAsUrgent.UseVisualStyleBackColor = true;
            // 
            // comboEmpGroups
            // 
            this.comboEmpGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboEmpGroups.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboEmpGroups.Location = new System.Drawing.Point(88, 316);
            this.comboEmpGroups.Name = "comboEmpGroups";
            this.comboEmpGroups.Size = new System.Drawing.Size(91, 24);
            this.comboEmpGroups.TabIndex = 38;
            this.comboEmpGroups.Visible = false;
            this.comboEmpGroups.SelectedIndexChanged += new NORMETO_WPF_UI.UI_ComboBox.selectedIndexChanged(this.comboBoxGroups_SelectedIndexChanged);
            // 
            // duedate
            // 
            this.duedate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.duedate.Checked = false;
            this.duedate.CustomFormat = "ddd MMM dd,  yyyy";
            this.duedate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.duedate.Location = new System.Drawing.Point(559, 443);
            this.duedate.MinDate = new System.DateTime(2003, 6, 12, 0, 0, 0, 0);
            this.duedate.Name = "duedate";
            this.duedate.ShowCheckBox = true;
            this.duedate.Size = new System.Drawing.Size(206, 26);
            this.duedate.TabIndex = 9;
            // 
            // lblDueDate
            // 
            this.lblDueDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDueDate.AutoSize = true;
            this.lblDueDate.Location = new System.Drawing.Point(470, 446);
            this.lblDueDate.Name = "label9";
            this.lblDueDate.Size = new System.Drawing.Size(85, 19);
            this.lblDueDate.TabIndex = 39;
            this.lblDueDate.Text = "Due Date:";
            // 
            // columnHeaderDailyTasks
            // 
            this.columnHeaderDailyTasks.Text = "Daily Tasks";
            this.columnHeaderDailyTasks.Width = 640;
            // 
            // columnHeaderAssigned
            // 
            this.columnHeaderAssigned.Text = "Assigned";
            this.columnHeaderAssigned.Width = 127;
            // 
            // columnHeaderSignOff
            // 
            this.columnHeaderSignOff.Text = "Sign Off";
            this.columnHeaderSignOff.Width = 127;
            // 
            // columnHeaderDueDate
            // 
            this.columnHeaderDueDate.Text = "Due Date";
            this.columnHeaderDueDate.Width = 97;
            // 
            // listViewMain
            // 
            this.listViewMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewMain.BindByIndex = true;
            this.listViewMain.BackColor = System.Drawing.Color.White;
            this.listViewMain.ColCollection = new System.Windows.Forms.ColumnHeader[] { this.columnHeaderDailyTasks, this.columnHeaderAssigned, this.columnHeaderSignOff, this.columnHeaderDueDate };
            this.listViewMain.FillBlankSpaceLVItems = true;
            this.listViewMain.Location = new System.Drawing.Point(3, 52);
            this.listViewMain.Name = "listView1";
            this.listViewMain.Size = new System.Drawing.Size(1007, 262);
            this.listViewMain.TabIndex = 15;
            this.listViewMain.ColumnWidthChanged += new NORMETO_WPF_UI.UI_ListView.columnWidthChanged(this.listViewMain_ColumnWidthChanged);
            // 
            // dataTransfer
            // 
            this.dataTransfer.AllowUserToOrderColumns = true;
            this.dataTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTransfer.AutoGenerateColumns = false;
            this.dataTransfer.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataTransfer.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataTransfer.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataTransfer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataTransfer.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataTransfer.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataTransfer.GridColor = System.Drawing.Color.Navy;
            this.dataTransfer.Location = new System.Drawing.Point(538, 332);
            this.dataTransfer.MultiSelect = false;
            this.dataTransfer.Name = "dataTransfer";
            this.dataTransfer.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataTransfer.RowHeadersVisible = false;
            this.dataTransfer.RowTemplate.Height = 24;
            this.dataTransfer.Size = new System.Drawing.Size(188, 41);
            this.dataTransfer.TabIndex = 40;
            this.dataTransfer.Visible = false;
            // 
            // remPage
            // 
            this.Controls.Add(this.dataTransfer);
            this.Controls.Add(this.lblDueDate);
            this.Controls.Add(this.duedate);
            this.Controls.Add(this.comboEmpGroups);
            this.Controls.Add(this.chkFlagAsUrgent);
            this.Controls.Add(this.btnSearchTasks);
            this.Controls.Add(this.currentPatient);
            this.Controls.Add(this.listViewEmpSelect);
            this.Controls.Add(this.btnCheckForWebMessages);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.comboLocation);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.lblDisplayTasksLoc);
            this.Controls.Add(this.linkLabelClear2);
            this.Controls.Add(this.linkLabelAssignEmp);
            this.Controls.Add(this.linkLabelAssignPat);
            this.Controls.Add(this.PatientName);
            this.Controls.Add(this.linkLabelClear1);
            this.Controls.Add(this.comboEmployeeFilter);
            this.Controls.Add(this.btnAssignPatient);
            this.Controls.Add(this.lblPatName);
            this.Controls.Add(this.lblEmployee);
            this.Controls.Add(this.comboEmployee);
            this.Controls.Add(this.btnRecurringTask);
            this.Controls.Add(this.listViewMain);
            this.Controls.Add(this.date);
            this.Controls.Add(this.btnCreateTask);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.lblTaskList);
            this.Controls.Add(this.text);
            this.Controls.Add(this.type);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblDisplayTasksEmp);
            this.Controls.Add(this.chkCheckAll);
            this.Controls.Add(this.lblConnecting);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Name = "remPage";
            this.Size = new System.Drawing.Size(1013, 614);
            this.Load += new System.EventHandler(this.remPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataTransfer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region clearLinksButton

        /// <summary>
        /// Clears the patient through assignPatient's "0" path.
        /// </summary>
        private void linkLabelClear1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            assignPatient("0", null);
        }

        /// <summary>
        /// Hiding the link raises linkLabelAssignPat_VisibleChanged, which shows the patient row,
        /// before the finder opens.
        /// </summary>
        private void linkLabelAssignPat_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelAssignPat.Visible = false;
            btnAssignPatient_Click(null, null);
        }

        /// <summary>
        /// On its first call this moves the patient row to 10 pixels below the list and aligns its
        /// controls to that row; on every call the patient controls are shown exactly when the link
        /// is hidden.
        /// </summary>
        private void linkLabelAssignPat_VisibleChanged(object sender, EventArgs e)
        {
            if (!moved)
            {
                System.Drawing.Size pos2 = listViewMain.Size;
                moved = true;
                lblPatName.Location = new System.Drawing.Point(lblPatName.Location.X, listViewMain.Location.Y + pos2.Height + 10);
                PatientName.Location = new System.Drawing.Point(PatientName.Location.X, lblPatName.Location.Y);
                btnAssignPatient.Location = new System.Drawing.Point(btnAssignPatient.Location.X, lblPatName.Location.Y);
                linkLabelClear1.Location = new System.Drawing.Point(linkLabelClear1.Location.X, lblPatName.Location.Y);

            }
            lblPatName.Visible = !linkLabelAssignPat.Visible;
            PatientName.Visible = !linkLabelAssignPat.Visible;
            btnAssignPatient.Visible = !linkLabelAssignPat.Visible;
            linkLabelClear1.Visible = !linkLabelAssignPat.Visible;

        }

        /// <summary>
        /// Selects the current employee in comboEmployee if it is listed, and hides the link.
        /// </summary>
        private void linkLabelAssignEmp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            for (int i = 0; i < comboEmployee.Items.Count; i++)
            {
                if (comboEmployee.Items[i] is Employee && admin.currentEmp != null && ((Employee)comboEmployee.Items[i]).empid == admin.currentEmp.empid) comboEmployee.SelectedIndex = i;
                linkLabelAssignEmp.Visible = false;
            }
        }

        /// <summary>
        /// Returns comboEmployee to its first entry and, for a real current employee, offers the
        /// Assign link again.
        /// </summary>
        private void linkLabelClear2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (comboEmployee.Items.Count > 0) comboEmployee.SelectedIndex = 0;
            if (admin.currentEmp != null && admin.currentEmp.empid != -1 && comboEmployee.SelectedIndex == 0) linkLabelAssignEmp.Visible = true;
        }

        #endregion

        private void listViewMain_ColumnWidthChanged(object sender, EventArgs e)
        {
            this.saveColWidths = true;
        }

        /// <summary>
        /// Opens the record behind a double-clicked row: a reminder in viewRem, frame data in
        /// framesPage, a contact order in printCLorder with button1 hidden. Errors are swallowed.
        /// </summary>
        private void listView1_DoublClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.Source is System.Windows.Controls.ListViewItem)
                {
                    System.Windows.Controls.ListViewItem selectedItem = (System.Windows.Controls.ListViewItem)e.Source;
                    if (selectedItem.Tag is Reminder)
                    {
                        Reminder r = (Reminder)selectedItem.Tag;
                        viewRem vr = new viewRem(admin, r);
                        vr.Activate();
                        vr.BringToFront();
                    }
                    else if (selectedItem.Tag is FramePageData)
                    {
                        FramePageData d = (FramePageData)selectedItem.Tag;
                        framesPage f = new framesPage(admin, d.acctid, null, 0, d.fpid, 0, null);
                        // The new form is brought to the front once TagForm_Shown runs.
                        f.Shown += new EventHandler(TagForm_Shown); f.Activate();
                    }
                    else if (selectedItem.Tag is ContactOrder)
                    {
                        ContactOrder d = (ContactOrder)selectedItem.Tag;
                        printCLorder pcl = new printCLorder(admin, d.acctid, "", false, false, d.fpid, 0, null, null); pcl.button1.Visible = false; pcl.Shown += new EventHandler(TagForm_Shown); pcl.Activate();
                    }
                }
                else if (((System.Windows.Controls.ListViewItem)e.Source).Tag is ContactOrder)
                {
                    ContactOrder d = (ContactOrder)((System.Windows.Controls.ListViewItem)e.Source).Tag;
                    printCLorder pcl = new printCLorder(admin, d.acctid, "", false, false, d.fpid, 0, null, null); pcl.button1.Visible = false; pcl.Shown += new EventHandler(TagForm_Shown); pcl.Activate();
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Brings the form that was just shown to the front.
        /// </summary>
        private void TagForm_Shown(object sender, EventArgs e)
        {
            var form = sender as Form;
            form.BringToFront();
        }

        /// <summary>
        /// Prints or previews the list with its title, date and filter values at 0.9 scale with
        /// wrapped text. Audit Print entries are added only when printer settings exist, before
        /// printing starts.
        /// </summary>
        public override void print()
        {
            base.AutoScrollPosition = new System.Drawing.Point(0, 0);
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            PrintPreviewDialog ppd = new PrintPreviewDialog();

            CNIPrinter cnip = new CNIPrinter(null, .9f);
            cnip.wrapText = true;
            cnip.ct.Add(listViewMain.PrintableLV());
            cnip.ct.Add(lblTaskList);
            cnip.ct.Add(dateTimePicker1);
            // The location filter is printed only when it is visible, that is with several
            // locations.
            if (cmbLocation.Visible)
            {
                cnip.ct.Add(cmbLocation.PrintableCB());
                cnip.ct.Add(lblDisplayTasksLoc);
            }
            cnip.ct.Add(comboEmployeeFilter.PrintableCB());
            cnip.ct.Add(lblDisplayTasksEmp);

            pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(cnip.print_PrintPage);
            ppd.Document = pd;
            ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
            ppd.SetBounds(20, 20, Width, Height);
            System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings();
            if (ps != null)
            {
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1Reminder, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1FramePageData, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1ContactOrder, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                pd.PrinterSettings = ps;
                pd.DefaultPageSettings = ps.DefaultPageSettings;
                try
                {
                    // The admin's print preview setting chooses between the preview dialog and
                    // printing directly.
                    if (admin.getPrintPreview())
                    {
                        ppd.ShowDialog();
                    }
                    else
                    {
                        pd.Print();
                    }
                }
                catch (System.Drawing.Printing.InvalidPrinterException)
                {
                    Utilities.showInvalidPrinterMessageBox();
                }
            }
        }

        /// <summary>
        /// Reload is a full refill through displayDate.
        /// </summary>
        public override void reload()
        {
            displayDate();
        }

        /// <summary>
        /// Empid 0 selects the first item; any other empid selects the matching Employee, and
        /// without a match the selection stays as it was.
        /// </summary>
        public static void setEmployee(ComboBox combo, int empid)
        {
            if (empid == 0)
            {
                if (combo.Items.Count > 0) combo.SelectedIndex = 0;
            }
            else
            {
                for (int i = 0; i < combo.Items.Count; i++)
                {
                    if (combo.Items[i] is Employee && ((Employee)combo.Items[i]).empid == empid)
                    {
                        combo.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the group whose name matches; without a match the selection stays as it was.
        /// </summary>
        public static void setEmployee(ComboBox combo, String group_name)
        {
            for (int i = 0; i < combo.Items.Count; i++)
            {
                if (combo.Items[i] is NORMETOGroupItem && ((NORMETOGroupItem)combo.Items[i]).groupName == group_name)
                {
                    combo.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Styles the task text by type: every choice resets to a regular 10 point font, Important
        /// and Keep Active switch to bold, and Sign-Off and Keep Active use the reminder colours.
        /// The font and colour handlers pass the change on to the list text box.
        /// </summary>
        private void type_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = type.SelectedIndex;
            text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            switch (index)
            {
                case 0: text.ForeColor = System.Drawing.SystemColors.WindowText; break;
                case 1: text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); text.ForeColor = System.Drawing.SystemColors.WindowText; break;
                case 2: text.ForeColor = Reminder.SignOffColor; break;
                case 3: text.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); text.ForeColor = Reminder.KeepActiveColor; break;
            }
        }

        /// <summary>
        /// Each click makes a new worker and disables the button until bw_RunWorkerCompleted
        /// enables it again; the label shows progress sent by bw_DoWork.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            btnCheckForWebMessages.Enabled = false;
            lblConnecting.Text = "Connecting to Website";
            checkForWebMessages_bw = new System.ComponentModel.BackgroundWorker();
            checkForWebMessages_bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
            checkForWebMessages_bw.WorkerReportsProgress = true;
            checkForWebMessages_bw.WorkerSupportsCancellation = true;
            checkForWebMessages_bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bw_ProgressChanged);
            checkForWebMessages_bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            checkForWebMessages_bw.RunWorkerAsync();
        }

        /// <summary>
        /// Progress text comes from bw_DoWork as UserState and is shown on the UI thread.
        /// </summary>
        private void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            lblConnecting.Text = e.UserState.ToString();
        }

        /// <summary>
        /// Returns early on a disposed page; otherwise clears the label, re-enables the button and
        /// refills the list only when at least one patient message was handled and the run was not
        /// cancelled.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (this.Disposing || this.IsDisposed) return;
            lblConnecting.Text = "";
            btnCheckForWebMessages.Enabled = true;
            bool cancelled = false;
            try
            {
                cancelled = (e != null && e.Cancelled);
            }
            catch (Exception) { }
            if (this.foundOnline > 0 && !cancelled) displayDate();
        }

        /// <summary>
        /// Counts patient messages handled by the last run; written by bw_DoWork and read in
        /// bw_RunWorkerCompleted.
        /// </summary>
        int foundOnline;
        NORMETOMessage[] mess;
        /// <summary>
        /// Runs on the worker thread: fetches web messages and makes a reminder for each one sent
        /// by a patient, reporting the count and then a percentage. Example: message 3 of 10
        /// reports "30% Creating Tasks".
        /// </summary>
        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            foundOnline = 0;
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
            mess = admin.getWebMessages(-1, true, true);
            worker.ReportProgress(0, "Found: " + mess.Length + " Messages");
            for (int i = 0; i < mess.Length; i++)
            {
                if (mess[i].frompat)
                {
                    foundOnline++;
                    worker.ReportProgress(0, (i * 100 / mess.Length) + "% Creating Tasks");
                    // Location is 1 by default; with several locations and gartelixid other than 4
                    // it is taken from the patient's account, and a negative result becomes 0.
                    int locid = 1;
                    if (admin.multiLocation && admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid != 4)
                    {
                        AuditLog_RecordAction.AddWrapper al = null;
                        locid = admin.getLocationIDFromAcctid(mess[i].acctid, out al);
                        if (locid < 0) locid = 0;
                    }
                    // Dated today, type -5 when a response was requested and -4 otherwise, owned
                    // by the message's employee.
                    Reminder r = new Reminder(0, new DateTime?(System.DateTime.Today), mess[i].getText(), null, mess[i].reqresp ? -5 : -4, null, 0, mess[i].acctid, locid, mess[i].empid, string.Empty, null, null, mess[i].dateresponded);
                    r.owner_empid = mess[i].empid;
                    // Under the same marker condition as the automatic check, the account is
                    // replaced by the one findGartelixid derives from the text.
                    if (admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid == 4 && admin.getINIData(NORMETOAdmin.INI_FID_Types.TaskPageDefaults) == "TesterWasHere") r.acctid = findGartelixid(r.text);
                    // A message is marked as viewed only after its reminder was created.
                    if (admin.createRem(r)) admin.viewedWebMessage(mess[i]);
                }
            }
        }
        /// <summary>
        /// For text starting "gartelixid: ", parses the characters from index 13 up to the first
        /// '[' as a number and looks up a patient whose nickname equals it, returning that acctid
        /// from the first data row. Otherwise it returns the parsed number, or 0 when parsing fails
        /// or any step throws.
        /// </summary>
        private int findGartelixid(string text)
        {
            int cpmid = 0;
            try
            {
                if (text.StartsWith("gartelixid: "))
                {
                    if (int.TryParse(text.Substring(13, text.IndexOf('[') - 13), out cpmid))
                    {
                        var dt = admin.runQueryWithHeaders("select acctid from patients where patient_nickname='" + cpmid + "'");
                        if (dt.Length > 1 && dt[1].Length > 0)
                        {
                            return int.Parse(dt[1][0]);
                        }
                    }
                }
            }
            catch (System.Exception) { }
            return cpmid;
        }

        /// <summary>
        /// Shows the employee checklist only while the "multiple" marker is selected and hides the
        /// recurring button meanwhile. Without groups, the checklist is filled once from the
        /// employees in comboEmployee; with groups, it is filled by
        /// comboBoxGroups_SelectedIndexChanged.
        /// </summary>
        private void comboEmployee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (empGroups.Count == 0)
            {
                if (comboEmployee.SelectedItem != null && comboEmployee.SelectedItem is String && Object.Equals(comboEmployee.SelectedItem, Reminder.multiemp))
                    if (listViewEmpSelect.Items.Count == 0)
                        for (int i = 0; i < comboEmployee.Items.Count; i++)
                            if (comboEmployee.Items[i] is Employee)
                            {
                                ListViewItem li = new ListViewItem(new String[] { comboEmployee.Items[i].ToString() });
                                li.Tag = comboEmployee.Items[i];
                                listViewEmpSelect.Items.Add(li);
                            }
            }
            listViewEmpSelect.Visible = comboEmployee.SelectedItem != null && comboEmployee.SelectedItem is String && Object.Equals(comboEmployee.SelectedItem, Reminder.multiemp);
            btnRecurringTask.Visible = !listViewEmpSelect.Visible;
        }

        /// <summary>
        /// Check All and the group picker follow the checklist's visibility; the picker appears
        /// only when groups exist and starts at "ALL".
        /// </summary>
        private void listViewEmpSelect_VisibleChanged(object sender, EventArgs e)
        {
            chkCheckAll.Visible = listViewEmpSelect.Visible;
            comboEmpGroups.Visible = listViewEmpSelect.Visible && empGroups.Count > 0;
            if (comboEmpGroups.Visible && comboEmpGroups.Items.Count > 0)
            {
                comboEmpGroups.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sets every checklist row to the state of Check All.
        /// </summary>
        private void chkCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < listViewEmpSelect.Items.Count; i++) listViewEmpSelect.Items[i].Checked = chkCheckAll.Checked;
        }

        /// <summary>
        /// Unchecking one row clears Check All with its handler detached, so the other rows keep
        /// their checks.
        /// </summary>
        private void listViewEmpSelect_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Unchecked && chkCheckAll.Checked)
            {
                chkCheckAll.CheckedChanged -= new EventHandler(chkCheckAll_CheckedChanged);
                chkCheckAll.Checked = false;
                chkCheckAll.CheckedChanged += new EventHandler(chkCheckAll_CheckedChanged);
            }
        }


        /// <summary>
        /// On load, comboEmployee starts at its first entry and the patient is cleared to "(none)".
        /// </summary>
        private void remPage_Load(object sender, EventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (comboEmployee.Items.Count > 0) comboEmployee.SelectedIndex = 0;
            assignPatient("0", null);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// The Tag stored by the constructor carries the current patient's acctid into
        /// assignPatient.
        /// </summary>
        private void currentPatient_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            assignPatient(currentPatient.Tag, null);
        }

        /// <summary>
        /// Opens the search dialog and, on OK, passes its text and patient id to searchReminders.
        /// </summary>
        private void btnSearchTasks_Click(object sender, EventArgs e)
        {
            using (remPage_searchtasks sfp = new remPage_searchtasks())
            {
                if (sfp.ShowDialog() == DialogResult.OK)
                {
                    searchReminders(sfp.SearchText, sfp.EmpidReturn);
                }
            }
        }

        /// <summary>
        /// Fills dict with the employee who assigned each of rems, keyed by remid: the last
        /// Created, OwnerChange or OwnerGroupChange entry of its log.
        /// </summary>
        private void loadAssignedByDictionary(Dictionary<int, int> dict, Reminder[] rems)
        {
            if (dict == null || rems == null || rems.Length == 0) return;
            AuditLog_RecordAction.AddWrapper alAddWrap;
            // Only Created, OwnerChange and OwnerGroupChange entries are read; the dictionary is
            // keyed by each entry's fpid.
            Frame_Log[] logs = admin.getRemLog(rems, new Reminder.LogType[] { Reminder.LogType.Created, Reminder.LogType.OwnerChange, Reminder.LogType.OwnerGroupChange }, out alAddWrap);
            if (logs == null) return;
            // The log comes ordered by day and time, so the latest entry of a reminder wins.
            foreach (Frame_Log log in logs)
                if (log != null) dict[log.fpid] = log.empid;
        }

        /// <summary>
        /// With no text and patient id -1 there is nothing to search, so no window opens.
        /// </summary>
        private void searchReminders(string searchText, int patientID)
        {
            if (!(string.IsNullOrEmpty(searchText) && patientID == -1))
            {
                new viewTasks(admin, patientID, searchText, viewReminder, null).Show();
            }
        }

        /// <summary>
        /// Callback from viewTasks: opens a reminder that was picked in the results.
        /// </summary>
        private void viewReminder(object sender, EventArgs e)
        {
            if (sender is Reminder)
            {
                new viewRem(admin, (Reminder)sender);
            }
        }

        /// <summary>
        /// Rebuilds the checklist from the employees in comboEmployee, keeping only members of the
        /// selected group unless "ALL" (index 0) is chosen. A chosen group checks every listed
        /// employee and sets Check All; "ALL" clears Check All, whose handler then unchecks the
        /// rows.
        /// </summary>
        private void comboBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            listViewEmpSelect.Items.Clear();
            for (int i = 0; i < comboEmployee.Items.Count; i++)
            {
                if (comboEmployee.Items[i] is Employee && (comboEmpGroups.SelectedIndex <= 0 || ((NORMETOGroupItem)comboEmpGroups.SelectedItem).ids.Contains(((Employee)comboEmployee.Items[i]).empid)))
                {
                    ListViewItem li = new ListViewItem(new String[] { comboEmployee.Items[i].ToString() });
                    li.Tag = comboEmployee.Items[i];
                    listViewEmpSelect.Items.Add(li);
                }
                if (comboEmpGroups.SelectedIndex > 0)
                {
                    for (int ii = 0; ii < listViewEmpSelect.Items.Count; ii++)
                    {
                        listViewEmpSelect.Items[ii].Checked = true;
                    }
                    chkCheckAll.Checked = true;
                }
                else
                {
                    chkCheckAll.Checked = false;
                }
            }
        }

        /// <summary>
        /// Closing the calendar clears the flag and runs one refresh for the date finally picked.
        /// </summary>
        private void dateTimePicker1_CloseUp(object sender, EventArgs e)
        {
            _calendarDroppedDown = false;
            dateTimePicker1_ValueChanged(null, null);
        }

        private void dateTimePicker1_DropDown(object sender, EventArgs e)
        {
            _calendarDroppedDown = true;
        }

        /// <summary>
        /// Waits two seconds on the calling thread, then loads a Patient main page for a fixed id
        /// synchronously on the UI thread.
        /// </summary>
        public static void test() {
            System.Threading.Thread.Sleep(2000);
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate() {
                NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Patient, 648459));
            })
           );
        }

        /// <summary>
        /// Shows the employee label, the combo and the Clear link only while the Assign link is
        /// hidden, and aligns the label and link with the combo's row.
        /// </summary>
        private void linkLabelAssignEmp_VisibleChanged(object sender, EventArgs e) {
            this.lblEmployee.Visible = !this.linkLabelAssignEmp.Visible;
            this.lblEmployee.Location = new Point(this.lblEmployee.Location.X, this.comboEmployee.Location.Y);
            this.comboEmployee.Visible = !this.linkLabelAssignEmp.Visible;
            this.linkLabelClear2.Visible = !this.linkLabelAssignEmp.Visible;
            this.linkLabelClear2.Location = new Point(this.linkLabelClear2.Location.X, this.comboEmployee.Location.Y);
        }
    }
}
