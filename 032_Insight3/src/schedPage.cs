/*
 * Sets up the schedule page in one of two ways. If admin.UseWpfScheduler is set, it hosts a
 * WPF_UI_Scheduler control that fills the page. Otherwise it builds the grid scheduler with daily,
 * weekly, monthly and search tabs: it sets time defaults, reads ini settings, runs Init, links the
 * employee combo boxes, starts external-sync checks, draws the first view, builds a Schedule menu
 * and reloads. Grid-cell clicks go through the avail_Click pair, which turns the current cell into
 * a date, time, employee and location and opens schedPage_ma with a new Schedule. Most menu
 * handlers flip a checked item and store it as a boolean ini value.
 */
#region Using Statements
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using opti = normeto.opti;
using normeto.opti.utilities;
using normeto.opti.renlato;
using normeto.libs;
using normeto.libs.UI;
using System.Windows.Markup;
#endregion

/**************************************************
 * Constructor has four fields
    * 
 * NORMETOAdmin
 * Form
 * MenuHolder
 * Datetime?
 * 
 * Datetime? is so we can requeset to go directly to a particular date (view on the monthly view)
 * 
 * *************************************************/

namespace Insight3 {
    public partial class schedPage : Callaren.mainPage_win, normeto.libs.Interface.ISchedPage {
        #region "field variable declarations"
        public MouseButtons _butt;
        public DataGrid _dg;
        public DataTable _dt;
        public Int32 _x, _y;
        /// <summary>
        /// Passed unchanged to every schedPage_ma opened from avail_Click.
        /// </summary>
        private Employee[] allDrs;
        public ScheduleApptType[] activeApptTypes;
        public System.Windows.Forms.Button availButt;
        public System.Windows.Forms.Button b;
        public System.Windows.Forms.Button blockButt;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.MonthCalendar calDate;
        public System.Windows.Forms.Button canButt;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.CheckBox checkBox7;
        public System.Windows.Forms.CheckBox checkBox8;
        public System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.ContextMenu cm_avail;
        private System.Windows.Forms.ContextMenu cm_daily_avail;
        private System.Windows.Forms.ContextMenu cm_monthly_avail;
        private System.Windows.Forms.ComboBox cmbLocation;
        public bool color_changed;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.DataGridTextBoxColumn colstyle1;
        private Int32 column;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button confirmButt;
        /// <summary>
        /// Passed to view() near the end of the grid constructor to draw the first view.
        /// </summary>
        private viewType currentViewType;
        public System.Windows.Forms.Button[] customButtons;
        public string customString;
        private System.Windows.Forms.DataGridTableStyle daily_dgts;
        public int daily_width = 862;
        private normeto.libs.Schedule[][][] dailyValues;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private AuditLog_RecordAction.AddWrapper alAddWrapDailyDataGrid;
        private System.Windows.Forms.DataGrid dataGrid1;
        private AuditLog_RecordAction.AddWrapper alAddWrapWeeklyDataGrid;
        private System.Windows.Forms.DataGrid dataGrid2;
        private AuditLog_RecordAction.AddWrapper alAddWrapMonthlyDataGrid;
        private System.Windows.Forms.DataGrid dataGrid3;
        private System.Data.DataTable dataTable1;
        private System.Data.DataTable dataTable2;
        private System.Data.DataTable dataTable3;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        public System.Windows.Forms.CheckBox dispApptType;
        public bool doubleclick;
        /// <summary>
        /// Indexed by the daily grid's zero-based doctor column in avail_Click, so its order must
        /// match the grid's column order.
        /// </summary>
        private List<Employee> drsList;
        public DateTime dview = DateTime.Today;
        public int empid_global;
        private Employee[] employees;
        private System.Windows.Forms.ComboBox empWeeklyComboBox;
        /// <summary>
        /// Searched in avail_Click for the first entry whose empid matches, to supply a location
        /// when getLocationID returns 0.
        /// </summary>
        private EmpSchedDay[] esdArr;
        /// <summary>
        /// start_hour, start_min, end_hour, end_min and increment_value get their defaults in the
        /// grid constructor, before readIniFile and Init run.
        /// </summary>
        private int end_hour;
        private int end_min;
        public string flagText;
        public string flagText2;
        private System.Windows.Forms.GroupBox groupBox1;
        public bool hideCancelled;
        public bool hideMissed;
        public bool hideYearOut;
        public bool hideDescriptions;
        /// <summary>
        /// Copied into every Schedule that avail_Click builds, as the value after the time
        /// argument.
        /// </summary>
        private int increment_value;
        public normeto.libs.Insurance[] ins;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Twelve status labels, from "Available" through "Year-Out".
        /// </summary>
        public String[] lbls = { "Available",
                                 "Off/Lunch",
                                 "Signed In",
                                 "Signed Out",
                                 "Confirmed",
                                 "Left Message",
                                 "Unconfirmed",
                                 "Conflict",
                                 "Missed",
                                 "Template",
                                 "Canceled",
                                 "Year-Out"
        };
        public System.Windows.Forms.Button leftMessButt;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem9;
        public System.Windows.Forms.MenuItem miSchedule;
        public System.Windows.Forms.Button missedButt;
        private System.Windows.Forms.ComboBox empMonthlyComboBox;
        private DateTimePicker monthPicker;
        private string[][] monValues;
        public int num = 0;
        private Int32 num_count = 1;
        public System.Windows.Forms.Button offButt;
        public int page = 1;
        private System.Windows.Forms.Panel panel1;
        public bool refresh;
        private Int32 row;
        public normeto.libs.Schedule[] schedArr;
        public int[] schedEmpidOrder;
        public string sDefs;
        private System.Windows.Forms.DateTimePicker searchDate;
        private normeto.libs.NORMETOListView searchDisp;
        private AuditLog_RecordAction.AddWrapper alAddWrapSearchListView;
        private System.Windows.Forms.ComboBox searchDur;
        private System.Windows.Forms.ComboBox empSearchComboBox;
        public Int32 show_warn;
        public System.Windows.Forms.Button siButt;
        public System.Windows.Forms.Button soButt;
        private int start_hour;
        private int start_min;
        public bool startupWeekly;
        public bool statusSingleClick;
        private System.Windows.Forms.TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        public System.Windows.Forms.Button tempButt;
        public System.Windows.Forms.Timer timer1;
        private String[] times;
        /// <summary>
        /// Nullable; only the grid constructor sets it, to DateTime.Today.
        /// </summary>
        public DateTime? today;
        public normeto.libs.Invoice[] todays_Inv;
        private AuditLog_RecordAction.AddWrapper alAddWrapTodaysInv;
        public System.Windows.Forms.Button unConButt;
        private DateTimePicker weeklyDatePicker;
        /// <summary>
        /// Base date for the weekly grid; avail_Click adds the zero-based column index to it to get
        /// the clicked day.
        /// </summary>
        private DateTime wk_sunday;
        private string[][] wkPattern;
        public normeto.libs.Schedule[] wkScheds;
        private normeto.libs.Schedule[][][] wkValues;
        public System.Windows.Forms.Button yearOutButt;
        /// <summary>
        /// Started only when Eppointment is installed or an external appointment sync exists; each
        /// tick presumably runs the same check as the direct call in the constructor.
        /// </summary>
        private Timer EppointmentCheckTimer;
        private Panel panel2;
        private CheckBox checkBoxTimeAM;
        private LinkLabel linkLabel2;
        private CheckBox checkBoxTimeLate;
        private CheckBox checkBoxTimeLunch;
        private CheckBox checkBoxTimeEarly;
        private CheckBox checkBoxTimePM;
        private LinkLabel linkLabel3;
        public CheckBox checkBoxYearOut;
        public CheckBox checkBoxYearOutWkly;
        private CheckBox checkBoxWeek5;
        /// <summary>
        /// Stays null unless the logged-in employee is flagged as a doctor; in that case the three
        /// employee combo boxes preselect that employee.
        /// </summary>
        private int? currEmpid = null;
        /// <summary>
        /// Holds the weekly, monthly and search employee combo boxes so one selectEmployee call can
        /// set all three.
        /// </summary>
        private List<ComboBox> empComboBoxList;
        private Button button14;
        private Button button13;
        private Button button12;
        private Button button11;
        private Button button15;
        private Button button16;
        private ToolTip tt;
        /// <summary>
        /// Also sets the starting hideYearOut value, so Year-Out entries start hidden when
        /// Eppointment is installed.
        /// </summary>
        private bool eppointmentInstalled = false;
        /// <summary>
        /// Set to true only after the Schedule menu is built, just before the first reload().
        /// </summary>
        private bool initialized = false;
        private Panel panel3;
        private Button exportICS;
        private AuditLog_RecordAction.AddWrapper alAddWrapApptMonth = null;
        private AuditLog_RecordAction.AddWrapper alAddWrapApptWeek = null;
        private AuditLog_RecordAction.AddWrapper alAddWrapApptDate = null;
        private List<Schedule> apptListDate = null;
        private LinkedFields.CustomString_DataContainer customStringDataCont;
        /// <summary>
        /// Created only on the WPF path; the grid path never sets it.
        /// </summary>
        private WPF_UI_Scheduler wpf_SchedPage;
        private Dictionary<int, Patient> patList = null;
        /// <summary>
        /// Host form; the grid path suspends its layout for the whole constructor and resumes it at
        /// the end.
        /// </summary>
        private Form form;
        private bool displayLastAppts;
        #endregion

        /// <summary>
        /// Chains with a null date, so the page opens on its default date.
        /// </summary>
        public schedPage(NORMETOAdmin admin, Form form, Callaren.MenuHolder mh) : this(admin, form, mh, null)
        {

        }

        /// <summary>
        /// d is an optional date to open on. On the grid path it goes to weeklyDatePicker when
        /// startupWeekly is set, and to dateTimePicker1 otherwise.
        /// </summary>
        public schedPage(normeto.libs.NORMETOAdmin admin, Form form, Callaren.MenuHolder mh, DateTime? d) : base(admin, mh)
        {
            // Set before the branch, so both scheduler types report the Schedule page type.
            pageType = normeto.opti.utilities.Utilities.mwtype.Schedule;

            if (admin.UseWpfScheduler) {
                // built new scheduler
                // skip rest of the initialization and use preconfigured Wpf Usercontrol

                SuspendLayout();
                // The designer controls are still created here, but Controls.Clear below removes
                // them and leaves only the WPF host.
                InitializeComponent();

                wpf_SchedPage = new WPF_UI_Scheduler(this, mh, d);
                Controls.Clear();
                // Binding Width and Height to the page, together with the four-side anchor, keeps
                // the WPF host the same size as the page.
                wpf_SchedPage.DataBindings.Add("Width", this, "Width");
                wpf_SchedPage.DataBindings.Add("Height", this, "Height");
                wpf_SchedPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                this.form = form;
                savable = true;
                Controls.Add(wpf_SchedPage);
                this.Show();
                ResumeLayout();

            } else {   // original/default scheduler
                // Grid defaults: increment 20, starting at 6:00 and ending at 20:00.
                increment_value = 20;
                start_hour = 6;
                end_hour = 20;
                start_min = 0;
                end_min = 0;

                this.components = null;

                // Paired with form.ResumeLayout at the end of this branch, so the host form does
                // not redraw for each control added during setup.
                form.SuspendLayout();
                today = DateTime.Today;
                this.savable = true;

                InitializeComponent();

                // Runs after InitializeComponent because the colour update needs the controls to
                // exist.
                opti.utilities.CrystalGUI.updateGUIcolors(this);
                if (opti.utilities.CrystalGUI.currentVersion == opti.utilities.CrystalGUI.Version.RenlaTo) {
                    // Under the RenlaTo GUI version, checkBox9 and button7 are passed to
                    // formatHidden.
                    opti.renlato.Utility.formatHidden(new Control[] { this.checkBox9, this.button7 }); //bdo->bdt and block
                }

                // row starts at -1 rather than 0.
                row = -1;
                DateTime now = DateTime.Today;

                // button15 shows today's date in long form. The tooltips below show the dates 3
                // and 6 months and 1 and 2 years ahead for button11 to button14.
                this.button15.Text = "Today: " + normeto.libs.NORMETOAdmin.displayDateLongWithContractions(now);

                //add tooltips
                if (tt == null) {
                    tt = new ToolTip();
                }
                tt.SetToolTip(this.button15, DateTime.Today.ToLongDateString());
                tt.SetToolTip(this.button11, DateTime.Today.AddMonths(+3).ToLongDateString());
                tt.SetToolTip(this.button12, DateTime.Today.AddMonths(+6).ToLongDateString());
                tt.SetToolTip(this.button13, DateTime.Today.AddYears(+1).ToLongDateString());
                tt.SetToolTip(this.button14, DateTime.Today.AddYears(+2).ToLongDateString());

                // Set to the first day of the current month before the ValueChanged handler is
                // attached, so this first assignment does not run monthPicker_ValueChanged.
                monthPicker.Value = new DateTime(now.Year, now.Month, 1);
                monthPicker.ValueChanged += new System.EventHandler(this.monthPicker_ValueChanged);

                // readIniFile runs before Init, and both run before the combo boxes are linked and
                // before view() is called.
                readIniFile();
                Init();

                this.empComboBoxList = new List<ComboBox>();
                this.empComboBoxList.Add(empWeeklyComboBox);
                this.empComboBoxList.Add(empMonthlyComboBox);
                this.empComboBoxList.Add(empSearchComboBox);
                if (admin.currentEmp != null) {
                    if (admin.currentEmp.doctor) currEmpid = admin.currentEmp.empid;
                }
                // Skipped when there is no current employee or the current employee is not a
                // doctor.
                if (currEmpid != null) Employee.selectEmployee(empComboBoxList, null, (int)currEmpid);

                this.form = form;
                // Check if Eppointment is installed - this needs to happen as quickly as possible
                try {
                    // If anything in this block throws, the error is logged and construction goes
                    // on; eppointmentInstalled keeps whatever value it had before the throw.
                    eppointmentInstalled = EppointmentWindow.EppointmentWindow.isInstalled();
                    if (eppointmentInstalled || admin.getExternalAppointmentSync() != null) {
                        // One direct check with null arguments gives a status right away, without
                        // waiting for the first timer tick.
                        checkExternalSyncStatus(null, null);
                        EppointmentCheckTimer.Start();
                    }
                } catch (Exception ex) {
                    Logger.WriteError(ex, "Eppointment not installed or error encountered.");
                }

                // Both handlers are detached while the boxes are set and attached again
                // afterwards, so the initial state fires no events. For example, with Eppointment
                // installed, hideYearOut is true and both boxes start unchecked.
                checkBoxYearOut.CheckedChanged -= new EventHandler(checkBoxYearOut_CheckedChanged); //didnt want to set off event handlers
                checkBoxYearOutWkly.CheckedChanged -= new EventHandler(checkBoxYearOut_CheckedChanged);
                hideYearOut = eppointmentInstalled;
                checkBoxYearOut.Checked = !hideYearOut;
                checkBoxYearOutWkly.Checked = !hideYearOut;
                checkBoxYearOut.CheckedChanged += new EventHandler(checkBoxYearOut_CheckedChanged);
                checkBoxYearOutWkly.CheckedChanged += new EventHandler(checkBoxYearOut_CheckedChanged);

                view(currentViewType);

                if (startupWeekly) {
                    // Changing SelectedIndex is followed by a direct call to the tab handler with
                    // null arguments. The requested date is applied to weeklyDatePicker only after
                    // the weekly tab is set up.
                    tabControl1.SelectedIndex = 1;
                    this.tabControl1_SelectedIndexChanged(null, null);
                    if (d.HasValue) {
                        this.weeklyDatePicker.Value = d.Value;
                    }
                } else if (d.HasValue)
                    this.dateTimePicker1.Value = d.Value;

                // Each toggle item below reads its starting checked state from the same ini key
                // its handler writes.
                miSchedule = new MenuItem("Schedule");

                MenuItem mi0 = new MenuItem("Use Default Appt Text [faster]", fasterDB);
                mi0.Checked = normeto.libs.NORMETOAdmin.getBoolIniVal("fasterDB");
                miSchedule.MenuItems.Add(mi0);

                MenuItem mi1 = new MenuItem("Do not show Online Scheduler messages", noSYEnotifications);
                mi1.Checked = NORMETOAdmin.getBoolIniVal("SYE-No-Messages");
                miSchedule.MenuItems.Add(mi1);

                MenuItem mi2 = new MenuItem("Disable SYE on this client", disabledSYE);
                mi2.Checked = NORMETOAdmin.getBoolIniVal("SYE-Disabled");
                miSchedule.MenuItems.Add(mi2);


                miSchedule.MenuItems.Add(new MenuItem("Toggle Hide Missed Appointments", this.toggleHideMissed));
                miSchedule.MenuItems.Add(new MenuItem("Toggle Hide Canceled Appointments", this.toggleHideCancelled));
                miSchedule.MenuItems.Add(new MenuItem("Hide Schedule Descriptions [Allow Patient to view Screen]", this.toggleHideDescriptions));
                miSchedule.MenuItems.Add(new MenuItem("Print Schedule Display View", new EventHandler(this.printSchedule)));
                miSchedule.MenuItems.Add(new MenuItem("Waiting List", new EventHandler(this.showWaitlist)));
                // for UpTempo
                if(NORMETOAdmin.upTempoSync!=null) {
                    setUpTempoControls();
                    NORMETOAdmin.upTempoSync.sync(UpTempoAppointment.UpTempoAction.ViewScheduler);
                }

                MenuItem mi5 = new MenuItem("Print Schedule Display View - (large font)", new EventHandler(this.printSchedule));
                // The Tag "25" is the only thing that sets this item apart from the earlier print
                // item, which uses the same printSchedule handler.
                mi5.Tag = "25";
                miSchedule.MenuItems.Add(mi5);
                // Offered only in multi-location setups; the setting is stored under "allLocs".
                if (admin.multiLocation) {
                    MenuItem miAllLocs = new MenuItem("Startup at 0:All Locations", setAllLocations);
                    miAllLocs.Checked = NORMETOAdmin.getBoolIniVal("allLocs");
                    miSchedule.MenuItems.Add(miAllLocs);
                }

                miSchedule.MenuItems.Add(new MenuItem("Patient Communicator", patComm));

                miSchedule.MenuItems.Add(new MenuItem("Switch to New Scheduler", toggleWPFScheduler));

                // The Schedule menu is handed to the menu holder only after every item has been
                // added.
                mh.addMenuItem(miSchedule);

                // Set before reload(), so code that checks initialized sees the page as ready
                // during the first load.
                initialized = true;

                reload();
                this.Show();
                form.ResumeLayout();
            }
        }

        /// <summary>
        /// Adds the two UpTempo menu items to miSchedule, so miSchedule must be created before this
        /// is called.
        /// </summary>
        public void setUpTempoControls() {
            miSchedule.MenuItems.Add(new MenuItem("UpTempo Sync", new EventHandler(this.upTempoSync)));
            miSchedule.MenuItems.Add(new MenuItem("UpTempo Create Appointment Slots", new EventHandler(this.upTempoCreateApptSlots)));
        }

        /// <summary>
        /// Each of these handlers flips the sender's checked state and stores the new value under
        /// its own ini key. This one uses "SYE-No-Messages".
        /// </summary>
        private void noSYEnotifications(object sender, System.EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            mi.Checked = !mi.Checked;
            normeto.libs.NORMETOAdmin.setBoolIniValue("SYE-No-Messages", mi.Checked);
        }

        /// <summary>
        /// Stores "SYE-Disabled" and tells the user a restart is needed; nothing else on the page
        /// changes now.
        /// </summary>
        private void disabledSYE(object sender, System.EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            mi.Checked = !mi.Checked;
            normeto.libs.NORMETOAdmin.setBoolIniValue("SYE-Disabled", mi.Checked);
            opti.utilities.CustomMessageBox.ShowBox("Disabling SYE", "This will require restarting Crystal to take effect");
        }

        /// <summary>
        /// Stores "fasterDB", the same key the constructor reads to set this item's check mark.
        /// </summary>
        private void fasterDB(object sender, System.EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            mi.Checked = !mi.Checked;
            normeto.libs.NORMETOAdmin.setBoolIniValue("fasterDB", mi.Checked);
        }

        /// <summary>
        /// Stores "allLocs"; this item only exists when admin.multiLocation is true.
        /// </summary>
        private void setAllLocations(object sender, System.EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            mi.Checked = !mi.Checked;
            NORMETOAdmin.setBoolIniValue("allLocs", mi.Checked);
        }

        /// <summary>
        /// Creates a patientCommunicator and keeps no reference to it.
        /// </summary>
        private void patComm(object sender, EventArgs e) {
            new patientCommunicator();
        }


        /// <summary>
        /// Flips the scheduler choice and stores the inverse under "useOldSched", so the ini value
        /// is true when the grid scheduler is chosen. It then asks the main page, synchronously on
        /// the UI thread, to load the Schedule page again; the constructor then takes the other
        /// branch.
        /// </summary>
        public void toggleWPFScheduler(object sender, EventArgs e) {
            admin.UseWpfScheduler = !admin.UseWpfScheduler;
            NORMETOAdmin.setBoolIniValue("useOldSched", !admin.UseWpfScheduler);

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() => {
                NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Schedule, 0));
            }));
        }




        /// <summary>
        /// Adds a phone number with its abbreviation to the list unless it is already there.
        /// The primary number is put first and marked with a leading "*".
        /// </summary>
        /// <param name="phones"></param>
        /// <param name="phone"></param>
        /// <param name="abbrev"></param>
        /// <param name="primaryPh"></param>
        public virtual void addPhones(ArrayList phones, string phone, string abbrev, bool primaryPh) {
          
            // Skips null, empty, and values that start with the literal "(   )    -".
            if (phone != null && !phone.Equals("") && !phone.StartsWith("(   )    -")) {
                // check that the phone number doesn't already exist in the list
                for (int i = 0; i < phones.Count; i++) {
                    // The duplicate test is a substring search over the whole entry. For example,
                    // "*555-1234 Home" already holds "555-1234", so adding that number again does
                    // nothing, even as primary.
                    if (!((string)phones[i]).IndexOf(phone)
                            .Equals(-1)) {
                        return;
                    }
                }
                if (primaryPh) {
                    // Each primary insert goes to index 0, so a later primary pushes an earlier
                    // one down to second place.
                    phones.Insert(0, "*" + phone + " " + abbrev);
                } else {
                    phones.Add(phone + " " + abbrev);  // e.g. might be Phone Work
                }
            }
        }





        /**************************************** SUPPORTING METHODS ***************************************************************/
        #region DATA and SUPPORTING METHODS
        // Let's do daily view first					
        private void avail_Click(int row, Int32 col) {
            // If the tab index matches no case, or the lookup throws, empid stays 0 and the date
            // and time stay null.
            int empid = 0;
            DateTime? applDate = null;
            DateTime? applTime = null;
            Int32 increment = increment_value;

            int active_tab = this.tabControl1.SelectedIndex;
            try {
                switch (active_tab) {
                    case 0:	// daily view
                        // Daily view: convertNum_mins turns the row into minutes of the day, and
                        // those become a time on 1900-01-01. For example, 510 minutes becomes
                        // 8:30. The column picks the doctor from drsList.
                        int mins = convertNum_mins(row);

                        applDate = NORMETOAdmin.convertDTtoSQL(calDate.SelectionStart);
                        applTime = new DateTime(1900, 1, 1, mins / 60, mins % 60, 0);
                        empid = drsList[col].empid;

                        break;
                    case 1: // weekly view	
                        // Weekly view: the column is the day offset from wk_sunday, so column 3 is
                        // the Wednesday of that week. The employee comes from the weekly combo
                        // box.
                        int selDayOfWeek = col;
                        int minsW = convertNum_mins(row);

                        applDate = NORMETOAdmin.convertDTtoSQL(wk_sunday.AddDays(selDayOfWeek));
                        applTime = new DateTime(1900, 1, 1, minsW / 60, minsW % 60, 0);
                        empid = ((Employee)this.empWeeklyComboBox.SelectedItem).empid;
                        break;
                    case 2:	// monthly view
                        applDate = NORMETOAdmin.convertDTtoSQL(monthPicker.Value);
                        // Monthly view: the row and col arguments are not used. The day comes from
                        // dataGrid2's current cell. For example, if monthPicker is on March 1 and
                        // getMonthDate returns 17, then 17 - 1 = 16 days are added, giving March
                        // 17. The time is fixed at noon.
                        applDate = applDate.Value.AddDays(this.getMonthDate(dataGrid2.CurrentCell) - applDate.Value.Day);
                        applTime = new DateTime(1900, 1, 1, 12, 0, 0);
                        empid = ((Employee)this.empMonthlyComboBox.SelectedItem).empid;
                        break;
                    default:
                        break;
                }
            } catch (Exception ex) {
                // Errors are logged, and the method goes on with whatever values were set before
                // the throw.
                Logger.WriteError(ex);
            }

            int locid = getLocationID();
            // A location id of 0 falls back to the location of the first esdArr entry for this
            // employee. If none matches, it stays 0.
            if (locid == 0) {
                for (int i = 0; i < esdArr.Length; i++) {
                    if (esdArr[i].empid == empid) {
                        locid = esdArr[i].locid;
                        break;
                    }
                }
            }

            // The comparison with a null applDate is false, so the past-date prompt appears only
            // for a real date before today. Choosing Cancel leaves without opening anything.
            if (DateTime.Today > applDate) {
                if (DialogResult.Cancel.Equals(MessageBox.Show("You picked a date in the past.", "Confirm Date", MessageBoxButtons.OKCancel))) {
                    return;
                }
            }

            // A new Schedule with id 0, the current account, the chosen date, time, increment,
            // employee and location; the other arguments take fixed values.
            Schedule sch = new Schedule(0,
                                        Utilities.current_acctid,
                                        applDate,
                                        applTime,
                                        increment,
                                        empid,
                                        null,
                                        false,
                                        null,
                                        false,
                                        false,
                                        null,
                                        0,
                                        false,
                                        false,
                                        false,
                                        false,
                                        -2,
                                        false,
                                        0,
                                        false,
                                        null,
                                        false,
                                        locid,
                                        "", //customstring
                                        null, //DateTime?
                                        null, //Code
                                        null,
                                        null,
                                        null,
                                        0,
                                        null, null, null);


            // The appointment form is created with the new schedule, and no reference to it is
            // kept.
            new schedPage_ma(admin, sch, allDrs, sDefs);


        }

        /// <summary>
        /// Reads the current cell of the active tab's grid and passes it on. For daily and weekly,
        /// one is taken from the column, so grid column 1 becomes index 0. Monthly passes its
        /// column unchanged.
        /// </summary>
        void avail_Click(object sender, EventArgs e) {
            int active_tab = this.tabControl1.SelectedIndex;
            int row = 0;
            int col = 0;
            switch (active_tab) {
                case 0:	// daily view
                    row = this.dataGrid3.CurrentCell.RowNumber;
                    col = this.dataGrid3.CurrentCell.ColumnNumber - 1;
                    break;
                case 1: // weekly view	
                    row = this.dataGrid1.CurrentCell.RowNumber;
                    col = this.dataGrid1.CurrentCell.ColumnNumber - 1;
                    break;
                case 2: // monthly view		
                    row = this.dataGrid2.CurrentCell.RowNumber;
                    col = this.dataGrid2.CurrentCell.ColumnNumber;
                    break;
                default:
                    break;
            }
            // A click in grid column 0 gives -1, which is clamped to index 0. The default case
            // leaves both row and col at 0.
            if (col == -1) {
                col = 0;
            }
            avail_Click(row, col);

        }

        #region Color methods
        // EventHandler for the Admin password check
        private void buttColor_changed(object sender, EventArgs e) {
            // The sender sits on an admin_pu dialog, so its parent is cast to reach the typed
            // password and the message label.
            Company company = admin.getComp();
            String mp = company.mpassword;
            admin_pu apu = (admin_pu)((System.Windows.Forms.Control)sender).Parent;
            // An empty master password, or a typed value equal to it, closes the dialog and goes
            // straight to changeColor.
            if (string.IsNullOrEmpty(mp) || mp.Equals(apu.textBox1.Text)) {
                apu.Close();
                changeColor();
            } else {
                if (company.password.Equals(apu.textBox1.Text)) {
                    // If the typed value equals the company password instead, an Employee built
                    // from company.limitedEmp must allow changing schedule colours.
                    Employee maEmp = new Employee(2, company.limitedEmp, true);
                    if (maEmp.getChangeSchedColors()) {
                        apu.Close();
                        changeColor();
                    } else {
                        // In each failing case the dialog stays open and its label shows the
                        // reason.
                        apu.label1.Text = "This password does not have access to change schedule colors.";
                    }
                } else {
                    apu.label1.Text = "Password entered does not match Master Password";
                }
            }
        }
        #endregion
        #endregion
    }
}
