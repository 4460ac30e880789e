/*
 * Shows a date's task reminders in a list, lets the user create tasks for employees, groups or
 * patients, and turns web messages from patients into tasks. The constructor reads the saved
 * task-page defaults and fills the combo boxes. It restores column widths, builds the optional
 * columns, the sorts and the "Reminders" menu, then calls displayDate. displayDate rebuilds the
 * list each time a filter, the date or a menu setting changes. It merges reminders with optional
 * contact lens orders and frame page data, and records audit entries that print reuses. The
 * startingup flag stops selection handlers from reloading during setup. Column resizes set
 * saveColWidths, and Dispose writes the widths back to the ini file.
 */
#define TRACE
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using normeto.libs;
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;
using NORMETO_WPF_UI;
using NORMETO_WPF_UI.Objects;
using NORMETO_WPF_UI.CustomBaseControls.SubControls;
using System.Drawing.Drawing2D;
using VelteRix;


namespace Insight3
{
	/// <summary>
	/// Summary description for remPage.
	/// </summary>
	public class remPage : mainPage_win {
        #region Private properties

        private CNI_Winforms_WPF_Controls.WPF_UI_Button btnAssignPatient;
        private CNI_Winforms_WPF_Controls.WPF_UI_Button btnCreateTask;
        private CNI_Winforms_WPF_Controls.WPF_UI_Button btnRecurringTask;
        private CNI_Winforms_WPF_Controls.WPF_UI_ComboBox cmbLocation;
        private ColumnHeader columnHeaderDailyTasks;
        private ColumnHeader columnHeaderAssigned;
        private ColumnHeader columnHeaderSignOff;
        private CNI_Winforms_WPF_Controls.WPF_UI_ComboBox comboEmployee;
        private CNI_Winforms_WPF_Controls.WPF_UI_ComboBox comboEmployeeFilter;
        private CNI_Winforms_WPF_Controls.WPF_UI_ComboBox comboLocation;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Null until the date picker changes; displayDate fills it with the current time when it
        /// is still null.
        /// </summary>
        private DateTime? currentDate;
        private System.Windows.Forms.RichTextBox D;
        private System.Windows.Forms.DateTimePicker date;
        private DateTimePicker dateTimePicker1;
        /// <summary>
        /// All employees to chose from
        /// </summary>
        public Employee[] emps;

        /// <summary>
        /// All employee groups
        /// </summary> 
        public List<EmployeeGroup> empGroups;

        private System.Windows.Forms.Label lblTaskList;
        private System.Windows.Forms.Label lblEmployee;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblDisplayTasksEmp;
        private System.Windows.Forms.Label lblDisplayTasksLoc;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Label lblPatName;
        private LinkLabel linkLabelClear1;
        private LinkLabel linkLabelAssignPat;
        private LinkLabel linkLabelAssignEmp;
        private LinkLabel linkLabelClear2;
        private CNI_Winforms_WPF_Controls.WPF_UI_ListView listViewMain;
        /// <summary>
        /// Audit wrappers built by displayDate for each source that listed patient accounts; print
        /// logs against the same wrappers. displayDate resets them to null before each rebuild.
        /// </summary>
        AuditLog_RecordAction.AddWrapper alAddWrapListView1Reminder = null;
        AuditLog_RecordAction.AddWrapper alAddWrapListView1FramePageData = null;
        AuditLog_RecordAction.AddWrapper alAddWrapListView1ContactOrder = null;
        /// <summary>
        /// Set the first time the patient row is revealed, so the row is moved under the list only
        /// once.
        /// </summary>
        public bool moved;
        private System.Windows.Forms.TextBox PatientName;

        /// <summary>
        /// All reminders pertaining to the date on this page.
        /// </summary>
        private Reminder[] rems;
        /// <summary>
        /// *this is true when list view needs to be saved to the database. For instance, if the user moves or reszies a column of the list view.
        /// </summary>
        public bool saveColWidths;
        private TextBox text;
        private CNI_Winforms_WPF_Controls.WPF_UI_ComboBox type;
        /// <summary>
        /// Replacement text box used when the saved defaults hold text options; its text is copied
        /// into text, and text.Tag points to it.
        /// </summary>
        NORMETOListTextBox cltb;
        private CNI_Winforms_WPF_Controls.WPF_UI_Button btnCheckForWebMessages;
        private System.Windows.Forms.Label lblConnecting;
        /// <summary>
        /// True while the constructor runs; the location and employee filter handlers skip
        /// displayDate while it is set.
        /// </summary>
        private bool startingup;
        private System.Windows.Forms.ListView listViewEmpSelect;
        private ColumnHeader columnHeader4;
        private CheckBox chkCheckAll;
        private LinkLabel currentPatient;
        private CNI_Winforms_WPF_Controls.WPF_UI_Button btnSearchTasks;
        private CheckBox chkFlagAsUrgent;
        private CNI_Winforms_WPF_Controls.WPF_UI_ComboBox comboEmpGroups;
        private DateTimePicker duedate;
        private System.Windows.Forms.Label lblDueDate;
        private ColumnHeader columnHeaderDueDate;
        private GridField dataTransfer;
        /// <summary>
        /// When true, the employee filter offers only the current employee instead of everyone.
        /// </summary>
        private bool privatetasks;
        /// <summary>
        /// dispcl and dispfr decide whether displayDate adds contact lens orders and frame page
        /// data; statuscl and statusfr are the status strings passed when fetching them.
        /// </summary>
        private bool dispcl;
        private bool dispfr;
        private string statusfr;
        private string statuscl;
        /// <summary>
        /// Optional list columns; displayDate adds or removes each one to match its ini flag.
        /// </summary>
        private UI_WPF_GridViewColumn createCH;
        private UI_WPF_GridViewColumn lastmodCH;
        private UI_WPF_GridViewColumn acctidCH;
        private UI_WPF_GridViewColumn assignByCH;
        /// <summary>
        /// "Reminders" menu attached to the menu holder; Dispose removes it again.
        /// </summary>
        private MenuItem mi;
        #endregion

        /// <summary>
        /// Work is done in this order: defaults, then filters, then widths, then columns, then the
        /// first display, then sorts and menu. startingup stays true until just before the optional
        /// columns are built, so filter changes made here do not reload the list.
        /// </summary>
        public remPage(NORMETOAdmin admin, MenuHolder _mh)
            : base(admin, _mh)
        {
            // No worker runs yet; Dispose only cancels the worker when this is non-null.
            checkForWebMessages_bw = null;

            startingup = true;
            pageType = Utilities.mwtype.REM;

            // Required for Windows Form Designer support

            this.SuspendLayout();
            components = null;
            
            //needed for form designer
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            
            // My additions
            this.emps = NORMETOAdmin.Admin.AppDataCont.getEmployees(false, false).OrderByDescending(x => x.doctor).ThenBy(x => x.last).ThenBy(x => x.first).ToArray();
            // The employees above are ordered with doctors first, then by last and first name;
            // groups are ordered by their display text.
            this.empGroups = EmployeeGroup.getAllGroups().OrderBy(x => x.ToString()).ToList();
            
            // ******* THIS LINE CONTROLS THE DBL CLICK ON A TASK ITEM!! *********
            listViewMain.DoubleClick += new UI_ListView.mouseDoubleClickItem(listView1_DoublClick);
            #region sets up comboEmployee (Bottom combo box on REM page)
            // The task-owner combo holds the employees, then the groups, then the two special
            // entries.
            comboEmployee.ItemsSource = this.emps;

            //adds the groups
            this.comboEmployee.Sorted = false;
            this.comboEmployee.Sorted = true;
            empGroups.ForEach(g => this.comboEmployee.Items.Add(g));
            // Both inserts go to index 0, so Reminder.anyemp ends up ahead of Reminder.multiemp.
            // remPage_Load and linkLabelClear2 select index 0 to reset the owner.
            this.comboEmployee.Items.Insert(0, Reminder.multiemp);
            this.comboEmployee.Items.Insert(0, Reminder.anyemp);
            #endregion

            #region sets up comboEmpGroups (box next to the list of employees when "MULTIEMP" is selected)
            // "ALL" at index 0 means no group; comboBoxGroups_SelectedIndexChanged treats index 0
            // or below as unfiltered.
            this.comboEmpGroups.ItemsSource = this.empGroups;
            this.comboEmpGroups.Items.Insert(0, "ALL");
            #endregion

            

            // Saved defaults come back as one XML string read by key: a is the type index, b is
            // private tasks, c and d turn on the extra lists, e and f are their statuses, g holds
            // text options and h starts the web check.
            String test=admin.readTaskPageDefs();

            int a=cni.libs.CNIcomponent.getIntFromXML(test, "a");
            privatetasks=cni.libs.CNIcomponent.getBoolFromXML(test, "b");
            // An employee allowed to view all tasks never gets the private filter, whatever the
            // saved default says.
            if(privatetasks && admin.currentEmp != null && admin.currentEmp.getViewAllTasks())
                privatetasks=false;
            type.SelectedIndex=a;
            dispcl=cni.libs.CNIcomponent.getBoolFromXML(test, "c");
            dispfr=cni.libs.CNIcomponent.getBoolFromXML(test, "d");
            statusfr=cni.libs.CNIcomponent.getStrFromXML(test, "e");
            // A leading "*" is stripped from the status, so "*OPEN" is passed on as "OPEN".
            if(statusfr!=null && statusfr.StartsWith("*"))
                statusfr=statusfr.Substring(1, statusfr.Length-1);
            statuscl=cni.libs.CNIcomponent.getStrFromXML(test, "f");
            if(statuscl!=null && statuscl.StartsWith("*"))
                statuscl=statuscl.Substring(1,statuscl.Length-1);
            String cmbline=cni.libs.CNIcomponent.getStrFromXML(test, "g");
            bool checkWebButton=cni.libs.CNIcomponent.getBoolFromXML(test, "h");

            // Option g is a serialized string array. When it holds any entries, the plain text box
            // is swapped for a list text box that offers those lines.
            if(!string.IsNullOrEmpty(cmbline)) {
                string[] textOptions=Utilities.Deserialize<string[]>(cmbline);
                if(textOptions.Length!=0) {
                    cltb=NORMETOListTextBox.replaceTB(text, new string[][] { textOptions }, BorderStyle.FixedSingle);
                    // getRem reads text.Text, so the replacement's text is copied back. Font and
                    // color changes on text, such as those from type_SelectedIndexChanged, are
                    // pushed to the replacement through text.Tag.
                    cltb.TextChanged+=new EventHandler(cltb_TextChanged);
                    text.ForeColorChanged+=new EventHandler(text_ForeColorChanged);
                    text.FontChanged+=new EventHandler(text_FontChanged);
                    text.Tag=cltb;
                    cltb.Font=text.Font;
                    cltb.ForeColor=text.ForeColor;
                    cltb.Anchor=AnchorStyles.Bottom | AnchorStyles.Left;
                }
            }

            // With private tasks off, the filter lists all employees, then the groups, with "All
            // Employees" at index 0. getViewEmpID maps that string to 0, meaning no employee
            // filter. With private tasks on, the filter holds only the current employee, and only
            // when that employee's empid is positive.
            if(!privatetasks) {
                comboEmployeeFilter.ItemsSource=this.emps;
                comboEmployeeFilter.Sorted=false;
                empGroups.ForEach(g => this.comboEmployeeFilter.Items.Add(g));
                comboEmployeeFilter.Items.Insert(0, "All Employees");
            }
            else if(admin.currentEmp!=null && admin.currentEmp.empid>0)
                comboEmployeeFilter.Items.Add(admin.currentEmp);

            // Preselects the logged-in employee in the filter. The handler is detached around the
            // assignment so this selection does not trigger a display.
            if(admin.currentEmp!=null) {
                for(int i=0; i<comboEmployeeFilter.Items.Count; i++) {
                    if(comboEmployeeFilter.Items[i] is Employee && admin.currentEmp.empid==((Employee) comboEmployeeFilter.Items[i]).empid) {
                        NORMETO_WPF_UI.UI_ComboBox.selectedIndexChanged filterHandler=new NORMETO_WPF_UI.UI_ComboBox.selectedIndexChanged(comboEmployeeFilter_SelectedIndexChanged);
                        comboEmployeeFilter.SelectedIndexChanged-=filterHandler;
                        comboEmployeeFilter.SelectedIndex=i;
                        comboEmployeeFilter.SelectedIndexChanged+=filterHandler;
                        break;
                    }
                }
            }
            // Falls back to the first entry when the current employee was not found; startingup
            // keeps this from displaying.
            if(comboEmployeeFilter.SelectedIndex==-1 && comboEmployeeFilter.Items.Count>0)
                comboEmployeeFilter.SelectedIndex=0;

            //load the saved column widths
            listViewMain.ColumnWidthChanged -= new UI_ListView.columnWidthChanged(listViewMain_ColumnWidthChanged);
            // Width changes are not hooked during this loop, so loading widths does not set
            // saveColWidths. A stored "120.5" is cut to "120" before parsing. The width string is
            // kept in Tag so Dispose can tell whether it changed. Bad values are skipped silently.
            for(int i=0; i<listViewMain.gridView.Columns.Count; i++) {
                try {
                    string width=NORMETOAdmin.getIniValue("remPageColWidth" + i);
                    if(!string.IsNullOrEmpty(width)) {
                        if(width.Contains("."))
                            width=width.Split('.')[0];
                        if(Utilities.isInt(width)) {
                            listViewMain.gridView.Columns[i].Width=double.Parse(width);
                            ((UI_WPF_GridViewColumn) listViewMain.gridView.Columns[i]).Tag=width;
                        }
                    }
                }
                catch(Exception) {
                }
            }
            // From here on, any user resize marks the widths for saving on Dispose.
            listViewMain.ColumnWidthChanged += new UI_ListView.columnWidthChanged(listViewMain_ColumnWidthChanged);

            // Multi-location only. Each location combo is filled from a temporary ComboBox that
            // admin.setLocs populates. The view combo's third argument comes from the "remAllLoc"
            // setting, while the create combo always passes true.
            if(admin.multiLocation) {
                lblDisplayTasksLoc.Visible=true;
                cmbLocation.Visible=true;
                ComboBox viewLocations=new ComboBox();
                admin.setLocs(viewLocations, true, NORMETOAdmin.getBoolIniVal("remAllLoc"));
                cmbLocation.ItemsSource=viewLocations.Items;
                cmbLocation.SelectedIndex=viewLocations.SelectedIndex;
                comboLocation.Visible=true;
                lblLocation.Visible=true;
                ComboBox createLocations=new ComboBox();
                admin.setLocs(createLocations, true, true);
                comboLocation.ItemsSource=createLocations.Items;
                comboLocation.SelectedIndex=createLocations.SelectedIndex;
            }

            // Cleared before the first display so later filter changes reload the list.
            startingup=false;

            // The optional columns bind to item content indexes 4 to 7, which match the extra
            // values Reminder.getLVI writes when the matching flags are on.
            createCH=new UI_WPF_GridViewColumn();
            createCH.Header="Created";
            listViewMain.setNewColumnStyle(createCH);
            listViewMain.setColumnMemberBinding(createCH, "4", null);
            lastmodCH=new UI_WPF_GridViewColumn();
            lastmodCH.Header="Modified";
            listViewMain.setNewColumnStyle(lastmodCH);
            listViewMain.setColumnMemberBinding(lastmodCH, "5", null);
            acctidCH=new UI_WPF_GridViewColumn();
            acctidCH.Header="Acct ID";
            listViewMain.setNewColumnStyle(acctidCH);
            listViewMain.setColumnMemberBinding(acctidCH, "6", null);
            assignByCH=new UI_WPF_GridViewColumn();
            assignByCH.Header="From";
            listViewMain.setNewColumnStyle(assignByCH);
            listViewMain.setColumnMemberBinding(assignByCH, "7", null);

            // First fill of the list, using the defaults and filters set above.
            this.displayDate();

            #region load list view sort
            // Assigned is sorted descending first, then Sign Off, then Created, which is read from
            // content index 8. A second sort leads with Sign Off, and Created can be sorted on its
            // own. All three are registered with the list view.
            ColumnSort signOffSort = new ColumnSort(System.ComponentModel.ListSortDirection.Ascending, ColumnSort.SortOrder.MIDDLE, "Sign Off");
            ColumnSort crtDateSort = new ColumnSort(System.ComponentModel.ListSortDirection.Descending, ColumnSort.SortOrder.FIRST, "Assigned");
            ColumnSort modDateSort = new ColumnSort(System.ComponentModel.ListSortDirection.Ascending, ColumnSort.SortOrder.LAST, "Created", null, "Content.[8]");

            crtDateSort.MultiSort.Add(signOffSort);
            crtDateSort.MultiSort.Add(modDateSort);
            this.ResumeLayout();
            listViewMain.wpf_LV.MultiSorts.Add(crtDateSort);

            signOffSort.MultiSort.Add(crtDateSort);
            signOffSort.MultiSort.Add(modDateSort);

            listViewMain.wpf_LV.MultiSorts.Add(signOffSort);
            listViewMain.wpf_LV.MultiSorts.Add(modDateSort);


            #endregion

            // Each menu item stores its ini key in Tag, starts checked from that key and shares
            // mi2_Click.
            mi=new MenuItem();
            mi.Text="Reminders";
            MenuItem mi2=new MenuItem();
            mi2.Text="Display Create Date";
            mi2.Tag="remCreate";
            mi2.Checked=NORMETOAdmin.getBoolIniVal((String) mi2.Tag);
            mi2.Click+=new EventHandler(mi2_Click);
            mi.MenuItems.Add(mi2);

            MenuItem mi3=new MenuItem();
            mi3.Text="Display Last Modified Date";
            mi3.Tag="remModify";
            mi3.Checked=NORMETOAdmin.getBoolIniVal((String) mi3.Tag);
            mi3.Click+=new EventHandler(mi2_Click);
            mi.MenuItems.Add(mi3);

            // The menu is attached before the remaining items are added; they go into the same
            // MenuItem, so they still appear under it.
            mh.addMenuItem(mi, null);

            MenuItem mi4=new MenuItem();
            mi4.Text="Hide Signed Off Tasks";
            mi4.Tag="remHideSO";
            mi4.Checked=NORMETOAdmin.getBoolIniVal((String) mi4.Tag);
            mi4.Click+=new EventHandler(mi2_Click);
            mi.MenuItems.Add(mi4);

            MenuItem mi5=new MenuItem();
            mi5.Text="Display Patient Acctid";
            mi5.Tag="remAcctid";
            mi5.Checked=NORMETOAdmin.getBoolIniVal((String) mi5.Tag);
            mi5.Click+=new EventHandler(mi2_Click);
            mi.MenuItems.Add(mi5);

            MenuItem mi6=new MenuItem();
            mi6.Text="Ignore SignOff When Sorting";
            mi6.Tag="remSort";
            mi6.Checked=NORMETOAdmin.getBoolIniVal((String) mi6.Tag);
            mi6.Click+=new EventHandler(mi2_Click);
            mi.MenuItems.Add(mi6);

            // "Default to All Locations" is offered only on multi-location installs, where the
            // view location combo exists.
            if(admin.multiLocation)
            {
                MenuItem mi7=new MenuItem();
                mi7.Text="Default to All Locations";
                mi7.Tag="remAllLoc";
                mi7.Checked=NORMETOAdmin.getBoolIniVal((String) mi7.Tag);
                mi7.Click+=new EventHandler(mi2_Click);
                mi.MenuItems.Add(mi7);
            }

            MenuItem mi8=new MenuItem();
            mi8.Text="Display Assigned From";
            mi8.Tag="remAssignedby";
            mi8.Checked=NORMETOAdmin.getBoolIniVal((String) mi8.Tag);
            mi8.Click+=new EventHandler(mi2_Click);
            mi.MenuItems.Add(mi8);

            MenuItem mi9=new MenuItem();
            mi9.Text="Display Account ID instead of Patient Name";
            mi9.Tag="remDoNotDisplayName";
            mi9.Checked=NORMETOAdmin.getBoolIniVal((String) mi9.Tag);
            mi9.Click+=new EventHandler(mi2_Click);
            mi.MenuItems.Add(mi9);

            // When a patient is current, the link shows "Assign to" and the name, logs the name
            // display, and keeps the account id as a string in Tag for assignPatient.
            if(Utilities.current_acctid!=0) {
                AuditLog_RecordAction.AddWrapper alaw=null;
                currentPatient.Text="Assign to "+admin.getPatientName(Utilities.current_acctid, ref alaw);
                AuditLog_RecordAction.convertAndAdd2(alaw, NORMETOAdmin.DataActionType.DISPLAY, "Displaying", null);
                currentPatient.Tag=Utilities.current_acctid.ToString();
                currentPatient.Visible=true;
            }

            Utilities.pop_up=-1;

            // Starts the web message check at startup when the saved h flag is set for a
            // non-support user, or under the matched id and INI value. The "faster" setting
            // suppresses it either way.
            if((!NORMETOAdmin.supportUser && checkWebButton)||(admin.getGarteLixID()==4 && admin.getINIData(NORMETOAdmin.INI_FID_Types.INIT_CHROMIUM_VALUE)=="RobinWasHere")) {
                // Hardcoded //
                if(!NORMETOAdmin.getBoolIniVal("faster"))
                    this.button3_Click(null, null);
            }

            this.Show();

        }
        /// <summary>
        /// A new worker is created on each check; Dispose cancels the last one if it exists.
        /// </summary>
        BackgroundWorker checkForWebMessages_bw;
        
        /// <summary>
        /// Waits two seconds on the calling thread, then loads a patient main page for a fixed
        /// account by running synchronously on the UI thread.
        /// </summary>
        public static void test() {
            System.Threading.Thread.Sleep(2000);
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate() {
                NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.PATIENT, 648459));
            })
           );
        }

        /// <summary>
        /// Rebuilds the Assigned-first sort and applies it. displayDate calls this after replacing
        /// ItemsSource so each new list comes out in that order.
        /// </summary>
        private void initDefaultSort()
        {
            //Default task list sorter, sorts by Assigned Date > Created Date
            ColumnSort signOffSort = new ColumnSort(System.ComponentModel.ListSortDirection.Ascending, ColumnSort.SortOrder.MIDDLE, "Sign Off");
            ColumnSort crtDateSort = new ColumnSort(System.ComponentModel.ListSortDirection.Descending, ColumnSort.SortOrder.FIRST, "Assigned");
            ColumnSort modDateSort = new ColumnSort(System.ComponentModel.ListSortDirection.Ascending, ColumnSort.SortOrder.LAST, "Created", null, "Content.[8]");

            crtDateSort.MultiSort.Add(signOffSort);
            crtDateSort.MultiSort.Add(modDateSort);
            listViewMain.sortBy(crtDateSort);
        }

        /// <summary>
        /// Only hooked when the replacement box exists, so text.Tag is that box here.
        /// </summary>
        void text_FontChanged(object sender, EventArgs e) {
            ((TextBox) text.Tag).Font = text.Font;
        }

        void text_ForeColorChanged(object sender, EventArgs e) {
            ((TextBox) text.Tag).ForeColor = text.ForeColor;
        }

        /// <summary>
        /// Keeps text.Text current, because getRem and btnCreateTask_Click work with text rather
        /// than the replacement.
        /// </summary>
        void cltb_TextChanged(object sender, EventArgs e) {
            text.Text= ((NORMETOListTextBox)sender).Text;
        }

        /// <summary>
        /// Flips the check, stores it under the item's Tag key, and reloads; displayDate reads
        /// these keys on every pass.
        /// </summary>
        void mi2_Click(object sender, EventArgs e) {
            ((MenuItem) sender).Checked=!((MenuItem) sender).Checked;
            NORMETOAdmin.setBoolIniValue((String)((MenuItem) sender).Tag, ((MenuItem) sender).Checked);
            this.reload();
        }

        /// <summary>
        /// The sender carries an account id as a string. It comes from the patient finder callback,
        /// "0" from Clear and Load, or currentPatient.Tag. "0" clears the patient to "(none)". Any
        /// other id looks up and logs the name and stores the id in PatientName.Tag, which getRem
        /// parses. Non-string senders are ignored.
        /// </summary>
        private void assignPatient(object sender, EventArgs e) {
            if(sender is String) {
                int acctid=int.Parse((String)sender);
                
                if(acctid==0) {
                    PatientName.Tag=null;
                    PatientName.Text="(none)";
                }
                else {
                    AuditLog_RecordAction.AddWrapper alaw=null;
                    String patientname=admin.getPatientName(acctid, true, ref alaw);
                    AuditLog_RecordAction.convertAndAdd(alaw, NORMETOAdmin.DataActionType.DISPLAY, "Displaying Patient name");
                    PatientName.Tag=acctid.ToString();
                    PatientName.Text=patientname;
                }
            }
        }

        /// <summary>
        /// Opens the patient finder with assignPatient as the callback that receives the chosen id.
        /// </summary>
        private void btnAssignPatient_Click(object sender, EventArgs e) {
            Callaren.findPat.getPat(this.assignPatient, true);
        }

        /// <summary>
        /// getRem returns null after showing its own message when input is invalid. Each reminder
        /// is created separately, so a group of employees gets one task each, and each failure
        /// shows its own error box.
        /// </summary>
        private void btnCreateTask_Click(object sender, EventArgs e) {
            Reminder[] tmpRems=this.getRem();
            if(tmpRems!=null && tmpRems.Length>0) {
                for(int i=0; i<tmpRems.Length; i++)
                    if(!admin.createRem(tmpRems[i]))
                        MessageBox.Show("An error occurred while creating the task!", "Unable to Create Task");

                this.text.Text="";
                // Also clears the replacement list text box when one is in use.
                if(this.text.Tag!=null && this.text.Tag is Control)
                    ((Control) text.Tag).Text="";

                // The picker is checked so the value can be reset to now, then unchecked again,
                // leaving no due date selected for the next task.
                if(duedate.Checked) {
                    duedate.Checked=true;
                    duedate.Value=DateTime.Now;
                    duedate.Checked=false;
                }

                // Refreshes the list so the new tasks appear.
                this.displayDate();
            }
        }

        private void btnRecurringTask_Click(object sender, EventArgs e) {
            Reminder[] tmpRems=this.getRem();
            // A recurring schedule is opened only for exactly one reminder; picking several
            // employees through multiemp gives several.
            if(tmpRems!=null && tmpRems.Length==1) {
                new schedPage_ma_ra(admin, tmpRems[0]);
            }
            else
                MessageBox.Show("Can not create recurring appts with multiple employees");
        }

        private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e) {
            if(!startingup)
                this.displayDate();
        }

        private void comboEmployeeFilter_SelectedIndexChanged(object sender, EventArgs e) {
            if(!startingup)
                this.displayDate();
        }

        /// <summary>
        /// The list date is stored converted for SQL and the list is rebuilt for it.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e) {
            this.currentDate=NORMETOAdmin.convertDTtoSQL(dateTimePicker1.Value);
            this.displayDate();
        }

        /// <summary>
        /// Rebuilds the list from scratch. It fetches reminders for currentDate and the view
        /// location, keeps those that match the employee or group filter and the hide-signed-off
        /// setting, then appends contact orders and frame page data when enabled. Each source logs
        /// one audit entry for the accounts it listed. An empty result gets a placeholder row, and
        /// the default sort is applied last.
        /// </summary>
        public virtual void displayDate() {
            alAddWrapListView1Reminder = null;
            alAddWrapListView1FramePageData = null;
            alAddWrapListView1ContactOrder = null;
            
            // Items are cleared directly only when no ItemsSource is bound; a bound WPF list does
            // not allow that.
            if (!(listViewMain.ItemsSource != null) && listViewMain.wpf_LV.Items != null) listViewMain.wpf_LV.Items.Clear();

            // The settings are read on every pass, so menu toggles take effect when mi2_Click
            // reloads.
            bool tmpcreate=NORMETOAdmin.getBoolIniVal("remCreate");
            bool tmpmodify=NORMETOAdmin.getBoolIniVal("remModify");
            bool tmphidesigned=NORMETOAdmin.getBoolIniVal("remhideSO");
            bool tmpacctid=NORMETOAdmin.getBoolIniVal("remAcctid");
            bool tmpassignedby=NORMETOAdmin.getBoolIniVal("remAssignedby");
            bool donotdisplayname=NORMETOAdmin.getBoolIniVal("remDoNotDisplayName");

            /* Adds or removes The Create Date to the list view */
            if(tmpcreate)
                {if(!listViewMain.Columns.Contains(createCH)) listViewMain.Columns.Add(createCH);}
            else
                {if(listViewMain.Columns.Contains(createCH)) listViewMain.Columns.Remove(createCH);}
            
            /* Adds or removes The Date of Last Modified to the list view */
            if(tmpmodify)
                {if(!listViewMain.Columns.Contains(lastmodCH)) listViewMain.Columns.Add(lastmodCH);}
            else
                {if(listViewMain.Columns.Contains(lastmodCH)) listViewMain.Columns.Remove(lastmodCH);}
            
            /* Adds or removes The Account ID to the list view */
            if(tmpacctid)
                {if(!listViewMain.Columns.Contains(acctidCH)) listViewMain.Columns.Add(acctidCH);}
            else
                {if(listViewMain.Columns.Contains(acctidCH)) listViewMain.Columns.Remove(acctidCH);}

            /* Adds or removes The Tech/Emp who made the reminder to the list view */
            if(tmpassignedby)
                {if(!listViewMain.Columns.Contains(assignByCH)) listViewMain.Columns.Add(assignByCH);}
            else
                {if(listViewMain.Columns.Contains(assignByCH)) listViewMain.Columns.Remove(assignByCH);}


            List<System.Windows.Forms.ListViewItem> lvis=new List<System.Windows.Forms.ListViewItem>();


            // A null date means the date picker has not changed yet, so the list shows today.
            if(currentDate==null)
                currentDate=DateTime.Now;

            AuditLog_RecordAction.AddWrapper tempAlaw=null;
            // getViewLocationID returns 0 on single-location installs or when no view location is
            // selected.
            rems=admin.getRems(currentDate, this.getViewLocationID(), ref tempAlaw);

            List<int> tmpAcctidList = null;

            if (CNIArray.NotNullOrEmpty(rems))
            {
                // Ordering by remid makes the row index passed to getLVI follow reminder id order.
                rems=rems.OrderBy(r => r.remid).ToArray();

                Dictionary<int, int> tmpAssignedByDic = null;
                // The assigned-by map is built only when its column is shown. It maps a reminder
                // id to the employee id passed to Employee.getEmpString below.
                if (tmpassignedby)
                {
                    tmpAssignedByDic = new Dictionary<int, int>();
                    loadAssignedByDictionary(tmpAssignedByDic, rems);
                }

                // The filter gives an employee's empid, 0 for "All Employees" or a group, or -1
                // when the combo is empty. For 0 or below a selected group is looked up, and if
                // found empid becomes the group sentinel so no single owner can match it.
                string empgroup = null;
                int empid = getViewEmpID();
                if (empid <= 0) empgroup = getViewEmpGroup();
                if (empgroup != null) empid = Reminder.empIDForGroup;

                // A reminder is kept when its owner_group names a known group that is the selected
                // group or contains the selected employee. It is also kept when it has no owner
                // (owner_empid 0), when no employee is filtered (empid 0), or when it belongs to
                // the selected employee. Example: filtering on employee 12 in group "Front" shows
                // tasks owned by "Front" and by 12, but not a task owned by employee 7.
                for (int i = 0; i < rems.Length; i++)
                {
                    //filter out tasks for other people
                    if (empGroups != null && empGroups.Count > 0 && empGroups.Exists(g => g.groupName == rems[i].owner_group && (g.groupName == empgroup || g.ids.Contains(empid))) ||
                        (rems[i].owner_empid == 0 || empid == 0 || (empid != Reminder.empIDForGroup && rems[i].owner_empid == empid)))
                    {

                        //check if you should hide the signed off tasks
                        if (rems[i].soempid <= 0 ||  !tmphidesigned)
                        {

                            // Reaching here means the task is not signed off (soempid 0 or less)
                            // or hiding is turned off.
                            string tmpString = null;
                            if (rems[i].acctid != 0)
                            {
                                // With "remDoNotDisplayName" set, the patient column shows the
                                // account id instead of the name looked up from it.
                                if (donotdisplayname)
                                {
                                    tmpString = rems[i].acctid.ToString();
                                }
                                else
                                {
                                    tmpString = admin.getPatientName(rems[i].acctid, ref tempAlaw);
                                }
                            }
                            // The row gets the reminder, its patient text, its index, the list
                            // date and the column flags. The assigned-by text is "" when that
                            // column is off or the map has no entry.
                            lvis.Add(Reminder.getLVI(rems[i], tmpString, i, emps, dateTimePicker1.Value, tmpcreate, tmpmodify, tmpacctid, tmpAssignedByDic == null ? "" : tmpAssignedByDic.ContainsKey(rems[i].remid) ? Employee.getEmpString(emps, tmpAssignedByDic[rems[i].remid]) : "", true));
                            
                            // Collects every patient account that was shown, for the audit entry
                            // below.
                            if(rems[i].acctid>0)
                                ValneVo.Add<int>(ref tmpAcctidList, rems[i].acctid);
                        }

                        
                    }
                } 
            }

            // One audit record covers all reminder accounts shown. It is logged as patient names
            // plus reminders when names are displayed, or as reminders alone otherwise. The
            // wrapper is kept for print.
            if(ValneVo.NotNullOrEmpty(tmpAcctidList)) {
                AuditLog_RecordAction alra=new AuditLog_RecordAction(tmpAcctidList);
                if(!donotdisplayname) {
                    alra.dataType=NORMETOAdmin.DataType.PATIENTS;
                    alra.dataTypeList=new List<NORMETOAdmin.DataType>(){NORMETOAdmin.DataType.PATIENTS, NORMETOAdmin.DataType.REMINDERS};
                    alra.subDataTypeList=new List<NORMETOAdmin.SubDataType>(){NORMETOAdmin.SubDataType.NAMES};
                    alra.description="Patient name and Reminder details";
                }
                else {
                    alra.dataType=NORMETOAdmin.DataType.REMINDERS;
                    alra.description="Reminder details";
                }
                alAddWrapListView1Reminder=new AuditLog_RecordAction.AddWrapper(alra);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1Reminder, NORMETOAdmin.DataActionType.DISPLAY, "Displaying", "in list");
            }

            // Cleared so the next audit entry covers only contact order accounts.
            tmpAcctidList=null;
            if(dispcl)//get cl orders
            {
                ContactOrder[] oc=admin.getContOrders(statuscl, ref tempAlaw);
                // At most 200 contact orders are listed. Index -1 and the order's creation time
                // are passed in place of a reminder index and date.
                for(int i=0; i<oc.Length && i<200; i++)
                {
                    String acctname=null;
                    if(oc[i].acctid!=0) {
                        if(donotdisplayname)
                            acctname=oc[i].acctid.ToString();
                        else {
                            acctname=admin.getPatientName(oc[i].acctid, ref tempAlaw);
                        }
                    }
                    System.Windows.Forms.ListViewItem item =Reminder.getLVI(oc[i], acctname, -1, emps, oc[i].createDT, tmpcreate, tmpmodify, tmpacctid, tmpassignedby);
                    lvis.Add(item);
                    if(oc[i].acctid>0)
                        ValneVo.Add<int>(ref tmpAcctidList, oc[i].acctid);
                }
            }

            // Same audit pattern as for reminders, recorded under contact orders.
            if(ValneVo.NotNullOrEmpty(tmpAcctidList)) {
                AuditLog_RecordAction alra=new AuditLog_RecordAction(tmpAcctidList);
                if(!donotdisplayname) {
                    alra.dataType=NORMETOAdmin.DataType.PATIENTS;
                    alra.dataTypeList=new List<NORMETOAdmin.DataType>(){NORMETOAdmin.DataType.PATIENTS, NORMETOAdmin.DataType.CONTACT_ORDERS};
                    alra.subDataTypeList=new List<NORMETOAdmin.SubDataType>(){NORMETOAdmin.SubDataType.NAMES};
                    alra.description="Patient name and Contact Lens Order details";
                }
                else {
                    alra.dataType=NORMETOAdmin.DataType.CONTACT_ORDERS;
                    alra.description="Contact Lens Order details";
                }
                alAddWrapListView1ContactOrder=new AuditLog_RecordAction.AddWrapper(alra);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1ContactOrder, NORMETOAdmin.DataActionType.DISPLAY, "Displaying", "in list");
            }

            tmpAcctidList=null;
            if(dispfr)//get framepagedata
            {
                FramePageData[] fd=admin.getFramePageData(statusfr, ref tempAlaw);
                // At most 200 frame page entries are listed, each dated by its own day.
                for(int i=0; i<fd.Length && i<200; i++)
                {
                    String acctname=null;
                    if(fd[i].acctid!=0) {
                        if(donotdisplayname)
                            acctname=fd[i].acctid.ToString();
                        else {
                            acctname=admin.getPatientName(fd[i].acctid, ref tempAlaw);
                        }
                    }
                    System.Windows.Forms.ListViewItem item=Reminder.getLVI(fd[i], acctname, -1, emps, fd[i].day, tmpcreate, tmpmodify, tmpacctid, tmpassignedby);	
                    lvis.Add(item);
                    if(fd[i].acctid>0)
                        ValneVo.Add<int>(ref tmpAcctidList, fd[i].acctid);
                }
            }

            // Same audit pattern, recorded under frame page data.
            if(ValneVo.NotNullOrEmpty(tmpAcctidList)) {
                AuditLog_RecordAction alra=new AuditLog_RecordAction(tmpAcctidList);
                if(!donotdisplayname) {
                    alra.dataType=NORMETOAdmin.DataType.PATIENTS;
                    alra.dataTypeList=new List<NORMETOAdmin.DataType>(){NORMETOAdmin.DataType.PATIENTS, NORMETOAdmin.DataType.FRAME_PAGE_DATA};
                    alra.subDataTypeList=new List<NORMETOAdmin.SubDataType>(){NORMETOAdmin.SubDataType.NAMES};
                    alra.description="Patient name and Frame Page Data details";
                }
                else {
                    alra.dataType=NORMETOAdmin.DataType.FRAME_PAGE_DATA;
                    alra.description="Frame Page Data details";
                }
                alAddWrapListView1FramePageData=new AuditLog_RecordAction.AddWrapper(alra);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1FramePageData, NORMETOAdmin.DataActionType.DISPLAY, "Displaying", "in list");
            }

            // The placeholder has one more value than there are columns. With 4 columns that is 5
            // strings: "No Tasks On List" first, "0" last and blanks between.
            if(lvis==null || lvis.Count==0)
            {
                int ii=listViewMain.Columns.Count;
                String[] texts =new String[ii+1];
                for(int j=0; j<texts.Length; j++)texts[j]="";
                texts[0]="No Tasks On List";
                texts[ii]="0";
                var item = new System.Windows.Forms.ListViewItem(texts, -1, System.Drawing.Color.LightGray, System.Drawing.Color.White, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));



                lvis.Add(item);
            }
            // The whole list is bound at once, then the default sort is applied to it.
            listViewMain.ItemsSource = lvis;
            this.initDefaultSort();
        }

        /// <summary>
        /// Parent seen last; OnParentChanged compares against it.
        /// </summary>
        Control _lastParentWindow;

        /// <summary>
        /// When the page moves to a different parent, the old parent lays itself out again to fill
        /// the space the page left.
        /// </summary>
        protected override void OnParentChanged(EventArgs e) {
            base.OnParentChanged(e);
            var window = this.Parent;
            if(window!= _lastParentWindow) {
                if(_lastParentWindow != null) {
                    _lastParentWindow.PerformLayout();
                }
                _lastParentWindow = window;
            }
        }

        /// <summary>
        /// Teardown order: cancel the worker, remove and dispose the replacement box, detach the
        /// menu, save changed widths while the columns still exist, unhook list events, then
        /// dispose children and the base.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if(checkForWebMessages_bw!= null) {
                try {
                    checkForWebMessages_bw.CancelAsync();
                }
                catch(Exception) {
                }
            }
            if(cltb!=null) {
                EventHelper.RemoveAllEventHandlers(cltb);
                cltb.Dispose();
            }
            if(mi!=null) {
                if(mh!=null)
                    mh.removeMenuItem(mi);
                BasicUtilities.Dispose_MenuItem_DisposeSubControls(mi);
            }

            if(this.saveColWidths) {
                //save the list view widths
                for(int i=0; i<this.listViewMain.Columns.Count; i++) {
                    // A width is saved when it was never loaded (Tag null) or differs from the
                    // loaded string. Example: Tag "120" and a width now 150 writes "150" to
                    // remPageColWidth0 for the first column.
                    if(((UI_WPF_GridViewColumn) listViewMain.Columns[i]).Tag==null
                        || ((UI_WPF_GridViewColumn) listViewMain.Columns[i]).Tag is String && (String)((UI_WPF_GridViewColumn) listViewMain.Columns[i]).Tag!=listViewMain.Columns[i].Width.ToString())
                        NORMETOAdmin.setIniValue("remPageColWidth" + i, listViewMain.Columns[i].Width.ToString(),true);
                }
            }
            listViewMain.DoubleClick -= new UI_ListView.mouseDoubleClickItem(listView1_DoublClick);
            listViewMain.ColumnWidthChanged -= new UI_ListView.columnWidthChanged(listViewMain_ColumnWidthChanged);
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            BasicUtilities.Dispose_Control_DisposeSubControls(this);
            base.Dispose( disposing );
        }

        /// <summary>
        /// Location for new tasks; 1 on single-location installs or when none is selected.
        /// </summary>
        private int getLocationID() {
            if(!admin.multiLocation || (comboLocation.SelectedIndex==-1))
            {
                return 1;
            }
            else
                return ((NORMETOLocation)comboLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Builds the reminders the create buttons save from the form fields. Returns null after a
        /// message box when the text is empty or multiemp has no checked employees. Otherwise
        /// returns one reminder for a group, an employee or anyone, or one clone per checked
        /// employee.
        /// </summary>
        public virtual Reminder[] getRem() {
            List<Reminder> ret=new List<Reminder>();

            DateTime? dt=new DateTime?(date.Value);

            // Generate time/date //
            
            int typ=0;
            // Type order from InitializeComponent: Announcement gives -1, Important gives -2,
            // Sign-Off gives 0 and Keep Active Until Signed Off gives -3. With no selection it
            // stays 0.
            if(type.SelectedIndex==0) {
                typ=-1;
            }else if(type.SelectedIndex==1) {
                typ=-2;
            }else if(type.SelectedIndex==2) {
                typ=0;
            }
            else if(type.SelectedIndex==3) {
                typ=-3;
            }
            
            // Only an exactly empty string is rejected; text made of spaces passes.
            if(text.Text.Equals("")) {
                MessageBox.Show("Error: Task must have some Text", "Unable to create task");
                return null;
            }
            // The due date is set only when its picker is checked; otherwise the reminder has
            // none.
            DateTime? duedate=null;
            if(this.duedate.Checked && this.duedate.Value>=DateTime.MinValue && this.duedate.Value<=DateTime.MaxValue)
                duedate=this.duedate.Value;
            // The date, text, type, due date, create location and current employee are fixed here;
            // owner and patient are filled in below.
            Reminder rem=new Reminder(0, dt, text.Text, null, typ, duedate, 0, 0, getLocationID(), NORMETOAdmin.Admin.getCurrentEmpid(), null, null, null, null);

            rem.urgent=chkFlagAsUrgent.Checked;

            // PatientName.Tag holds the account id string set by assignPatient; null means no
            // patient.
            if (this.PatientName.Tag != null && this.PatientName.Tag is String) rem.acctid = int.Parse((String)PatientName.Tag);

            // A group owner gets the group name plus the sentinel empid that displayDate matches
            // through its group clause.
            if (this.comboEmployee.SelectedItem != null && this.comboEmployee.SelectedItem is EmployeeGroup)
            {
                rem.owner_group = ((EmployeeGroup)comboEmployee.SelectedItem).groupName;
                rem.owner_empid = Reminder.empIDForGroup;
                ret.Add(rem);
            }
            else if (this.comboEmployee.SelectedItem != null && this.comboEmployee.SelectedItem is Employee)
            {
                rem.owner_empid = ((Employee)(comboEmployee.SelectedItem)).empid;
                ret.Add(rem);
            }
            else if (this.comboEmployee.SelectedItem != null && this.comboEmployee.SelectedItem is string && ((string)this.comboEmployee.SelectedItem).Equals((string)Reminder.multiemp))
                for (int i = 0; i < this.listViewEmpSelect.CheckedItems.Count; i++)
                {

                    Reminder remTmp = (Reminder)rem.Clone();
                    remTmp.owner_empid = ((Employee)(listViewEmpSelect.CheckedItems[i].Tag)).empid;
                    ret.Add(remTmp);
                }
            else
                ret.Add(rem);

            if(ret.Count==0) {
                MessageBox.Show("No employees selected");
                return null;
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Employee filter value: its empid for an employee, -1 when the combo has no items, and 0
        /// for anything else, such as "All Employees" or a group.
        /// </summary>
        private int getViewEmpID() {
            if(this.comboEmployeeFilter.SelectedItem is Employee)
                return ((Employee) comboEmployeeFilter.SelectedItem).empid;
            else if(comboEmployeeFilter.Items.Count==0)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Name of the selected filter group, or null when the selection is not a group.
        /// </summary>
        private string getViewEmpGroup() {
            if (this.comboEmployeeFilter.SelectedItem is EmployeeGroup)
                return ((EmployeeGroup)comboEmployeeFilter.SelectedItem).groupName;
            else
                return null;
        }

        /// <summary>
        /// View location for getRems; 0 on single-location installs or when nothing is selected.
        /// </summary>
        private int getViewLocationID() {
            if(!admin.multiLocation || (cmbLocation.SelectedItem==null))
            {
                return 0;
            }
            else
                return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Creates and places every control and hooks their events. The type items here fix the
        /// index order that getRem and type_SelectedIndexChanged rely on. listViewMain takes its
        /// four base columns from ColCollection, and the location combos, multi-employee list and
        /// reveal links start hidden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            this.D = new RichTextBox();
            this.text = new TextBox();
            this.type = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.lblTaskList = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new DateTimePicker();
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
            this.linkLabelClear1 = new LinkLabel();
            this.PatientName = new TextBox();
            this.linkLabelAssignPat = new LinkLabel();
            this.linkLabelAssignEmp = new LinkLabel();
            this.linkLabelClear2 = new LinkLabel();
            this.lblDisplayTasksEmp = new System.Windows.Forms.Label();
            this.cmbLocation = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.lblDisplayTasksLoc = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.comboLocation = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.btnCheckForWebMessages = new CNI_Winforms_WPF_Controls.WPF_UI_Button();
            this.lblConnecting = new Label();
            this.listViewEmpSelect = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.chkCheckAll = new System.Windows.Forms.CheckBox();
            this.currentPatient = new System.Windows.Forms.LinkLabel();
            this.btnSearchTasks = new CNI_Winforms_WPF_Controls.WPF_UI_Button();
            this.chkFlagAsUrgent = new CheckBox();
            this.comboEmpGroups = new CNI_Winforms_WPF_Controls.WPF_UI_ComboBox();
            this.duedate = new DateTimePicker();
            this.lblDueDate = new Label();
            this.listViewMain = new CNI_Winforms_WPF_Controls.WPF_UI_ListView();
            this.columnHeaderDailyTasks = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAssigned = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSignOff = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDueDate = new System.Windows.Forms.ColumnHeader();
            this.dataTransfer = new GridField();
            ((System.ComponentModel.ISupportInitialize)(this.dataTransfer)).BeginInit();
            this.SuspendLayout();
            // 
            // richTextBox1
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
            this.text.ScrollBars = ScrollBars.Vertical;
            this.text.Size = new System.Drawing.Size(490, 80);
            this.text.TabIndex = 0;
            // 
            // type
            // 
            this.type.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.type.ItemsSource = new object[] {
            "Announcement",
            "Important",
            "Sign-Off",
            "Keep Active Until Signed Off"};
            this.type.Location = new System.Drawing.Point(275, 412);
            this.type.Name = "type";
            this.type.Size = new System.Drawing.Size(259, 27);
            this.type.TabIndex = 6;
            this.type.SelectedIndexChanged += new NORMETO_WPF_UI.UI_ComboBox.selectedIndexChanged(this.type_SelectedIndexChanged);
            // 
            // lblTaskList
            // 
            this.lblTaskList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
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
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(164, 19);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(190, 26);
            this.dateTimePicker1.TabIndex = 14;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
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
            this.date.Format = DateTimePickerFormat.Custom;
            this.date.Location = new System.Drawing.Point(275, 443);
            this.date.MinDate = new System.DateTime(2003,6,12,0,0,0,0);
            this.date.Name = "date";
            this.date.Size = new System.Drawing.Size(179, 26);
            this.date.TabIndex = 7;
            // 
            // btnRecurringTask
            // 
            this.btnRecurringTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRecurringTask.GradientOptions = NORMETO_WPF_UI.CustomBaseControls.UI_WPF_Button.GradientOptions.Normal;
            this.btnRecurringTask.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.lblPatName.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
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
            this.linkLabelClear1.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.linkLabelClear1.Location = new System.Drawing.Point(694, 395);
            this.linkLabelClear1.Name = "linkLabel1";
            this.linkLabelClear1.Size = new System.Drawing.Size(32, 14);
            this.linkLabelClear1.TabIndex = 22;
            this.linkLabelClear1.TabStop = true;
            this.linkLabelClear1.Text = "Clear";
            this.linkLabelClear1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelClear1_LinkClicked);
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
            this.linkLabelAssignPat.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.linkLabelAssignPat.Location = new System.Drawing.Point(694, 419);
            this.linkLabelAssignPat.Name = "linkLabel2";
            this.linkLabelAssignPat.Size = new System.Drawing.Size(88, 14);
            this.linkLabelAssignPat.TabIndex = 24;
            this.linkLabelAssignPat.TabStop = true;
            this.linkLabelAssignPat.Text = "Assign to Patient";
            this.linkLabelAssignPat.Visible = false;
            this.linkLabelAssignPat.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelAssignPat_LinkClicked);
            this.linkLabelAssignPat.VisibleChanged += new System.EventHandler(this.linkLabelAssignPat_VisibleChanged);
            // 
            // linkLabelAssignEmp
            // 
            this.linkLabelAssignEmp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelAssignEmp.AutoSize = true;
            this.linkLabelAssignEmp.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.linkLabelAssignEmp.Location = new System.Drawing.Point(795, 419);
            this.linkLabelAssignEmp.Name = "linkLabel3";
            this.linkLabelAssignEmp.Size = new System.Drawing.Size(102, 14);
            this.linkLabelAssignEmp.TabIndex = 25;
            this.linkLabelAssignEmp.TabStop = true;
            this.linkLabelAssignEmp.Text = "Assign to Employee";
            this.linkLabelAssignEmp.Visible = false;
            this.linkLabelAssignEmp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelAssignEmp_LinkClicked);
            this.linkLabelAssignEmp.VisibleChanged += new System.EventHandler(this.linkLabelAssignEmp_VisibleChanged);
            // 
            // linkLabelClear2
            // 
            this.linkLabelClear2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelClear2.AutoSize = true;
            this.linkLabelClear2.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.linkLabelClear2.Location = new System.Drawing.Point(540, 359);
            this.linkLabelClear2.Name = "linkLabel4";
            this.linkLabelClear2.Size = new System.Drawing.Size(32, 14);
            this.linkLabelClear2.TabIndex = 26;
            this.linkLabelClear2.TabStop = true;
            this.linkLabelClear2.Text = "Clear";
            this.linkLabelClear2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelClear2_LinkClicked);
            // 
            // lblDisplayTasksEmp
            // 
            this.lblDisplayTasksEmp.AutoSize = true;
            this.lblDisplayTasksEmp.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.lblDisplayTasksLoc.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.listViewEmpSelect.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.listViewEmpSelect.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewEmpSelect.Location = new System.Drawing.Point(6, 342);
            this.listViewEmpSelect.Name = "listView2";
            this.listViewEmpSelect.Size = new System.Drawing.Size(173, 260);
            this.listViewEmpSelect.TabIndex = 13;
            this.listViewEmpSelect.UseCompatibleStateImageBehavior = false;
            this.listViewEmpSelect.View = System.Windows.Forms.View.Details;
            this.listViewEmpSelect.Visible = false;
            this.listViewEmpSelect.ItemCheck += new ItemCheckEventHandler(this.listViewEmpSelect_ItemCheck);
            this.listViewEmpSelect.VisibleChanged += new System.EventHandler(this.listViewEmpSelect_VisibleChanged);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Employee";
            this.columnHeader4.Width = 149;
            // 
            // checkBox1
            // 
            this.chkCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCheckAll.AutoSize = true;
            this.chkCheckAll.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.currentPatient.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.currentPatient.Location = new System.Drawing.Point(553, 419);
            this.currentPatient.Name = "currentPatient";
            this.currentPatient.Size = new System.Drawing.Size(127, 14);
            this.currentPatient.TabIndex = 35;
            this.currentPatient.TabStop = true;
            this.currentPatient.Text = "Assign to Current Patient";
            this.currentPatient.Visible = false;
            this.currentPatient.LinkClicked += new LinkLabelLinkClickedEventHandler(this.currentPatient_LinkClicked);
            // 
            // btnSearchTasks
            // 
            this.btnSearchTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSearchTasks.GradientOptions = NORMETO_WPF_UI.CustomBaseControls.UI_WPF_Button.GradientOptions.Normal;
            this.btnSearchTasks.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.chkFlagAsUrgent.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.comboEmpGroups.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.duedate.Format = DateTimePickerFormat.Custom;
            this.duedate.Location = new System.Drawing.Point(559, 443);
            this.duedate.MinDate = new DateTime(2003, 6, 12, 0, 0, 0, 0);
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
            // listViewMain
            // 
            this.listViewMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
            this.listViewMain.BindByIndex = true;
            this.listViewMain.BackColor = System.Drawing.Color.White;
            this.listViewMain.ColCollection = new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDailyTasks,
            this.columnHeaderAssigned,
            this.columnHeaderSignOff,
            this.columnHeaderDueDate};
            this.listViewMain.FillBlankSpaceLVItems = true;
            this.listViewMain.Location = new System.Drawing.Point(3, 52);
            this.listViewMain.Name = "listView1";
            this.listViewMain.Size = new System.Drawing.Size(1007, 262);
            this.listViewMain.TabIndex = 15;
            this.listViewMain.ColumnWidthChanged += new UI_ListView.columnWidthChanged(this.listViewMain_ColumnWidthChanged);
            // 
            // dataTransfer
            // 
            this.dataTransfer.AllowUserToOrderColumns = true;
            this.dataTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
            this.dataTransfer.AutoGenerateColumns = false;
            this.dataTransfer.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataTransfer.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.True;
            this.dataTransfer.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dataTransfer.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            this.dataTransfer.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataTransfer.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataTransfer.GridColor = System.Drawing.Color.Navy;
            this.dataTransfer.Location = new System.Drawing.Point(538, 332);
            this.dataTransfer.MultiSelect = false;
            this.dataTransfer.Name = "dataTransfer";
            this.dataTransfer.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dataTransfer.RowHeadersVisible = false;
            this.dataTransfer.RowTemplate.Height = 24;
            this.dataTransfer.Size = new System.Drawing.Size(188, 41);
            this.dataTransfer.TabIndex = 40;
            this.dataTransfer.Visible = false;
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
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Name = "remPage";
            this.Size = new System.Drawing.Size(1013, 614);
            this.Load += new System.EventHandler(this.remPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataTransfer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        /// <summary>
        /// Clears the attached patient through assignPatient's "0" path.
        /// </summary>
        private void linkLabelClear1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            assignPatient("0", null);
        }

        /// <summary>
        /// Hiding the link raises its VisibleChanged, which reveals the patient row before the
        /// finder opens.
        /// </summary>
        private void linkLabelAssignPat_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            this.linkLabelAssignPat.Visible = false;
            btnAssignPatient_Click(null, null);
        }

        /// <summary>
        /// The first time only, it moves the patient row to 10 pixels under the list; with the list
        /// at Y 52 and height 262 the row lands at Y 324. After that, the row is shown whenever the
        /// link is hidden.
        /// </summary>
        private void linkLabelAssignPat_VisibleChanged(object sender, EventArgs e) {
            if(!moved) {
                Size size = listViewMain.Size;
                this.moved = true;
                lblPatName.Location = new Point(lblPatName.Location.X, listViewMain.Location.Y + size.Height + 10);
                PatientName.Location = new Point(PatientName.Location.X, lblPatName.Location.Y);
                btnAssignPatient.Location = new Point(btnAssignPatient.Location.X, lblPatName.Location.Y);
                linkLabelClear1.Location = new Point(linkLabelClear1.Location.X, lblPatName.Location.Y);
            }
            lblPatName.Visible = !this.linkLabelAssignPat.Visible;
            PatientName.Visible = !this.linkLabelAssignPat.Visible;
            btnAssignPatient.Visible = !this.linkLabelAssignPat.Visible;
            linkLabelClear1.Visible = !this.linkLabelAssignPat.Visible;
        }

        /// <summary>
        /// Moves the owner combo to 38 pixels under the list (52 + 262 + 38 = 352) and resets it to
        /// the first entry. Hiding the link then reveals the employee row through VisibleChanged.
        /// </summary>
        private void linkLabelAssignEmp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Size size = this.listViewMain.Size;

            this.comboEmployee.Location = new Point(this.comboEmployee.Location.X, this.listViewMain.Location.Y + size.Height + 38);
            if(this.comboEmployee.Items.Count>0)
                this.comboEmployee.SelectedIndex=0;
            this.linkLabelAssignEmp.Visible = false;
        }
        /// <summary>
        /// Shows the label and Clear link opposite the link's visibility and lines them up with the
        /// combo's current Y.
        /// </summary>
        private void linkLabelAssignEmp_VisibleChanged(object sender, EventArgs e) {
            this.lblEmployee.Visible = !this.linkLabelAssignEmp.Visible;
            this.lblEmployee.Location = new Point(this.lblEmployee.Location.X, this.comboEmployee.Location.Y);
            this.comboEmployee.Visible = !this.linkLabelAssignEmp.Visible;
            this.linkLabelClear2.Visible = !this.linkLabelAssignEmp.Visible;
            this.linkLabelClear2.Location = new Point(this.linkLabelClear2.Location.X, this.comboEmployee.Location.Y);
        }

        /// <summary>
        /// Resets the owner to the first entry, which the constructor made Reminder.anyemp.
        /// </summary>
        private void linkLabelClear2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if(this.comboEmployee.Items.Count>0)
                this.comboEmployee.SelectedIndex=0;
        }

        /// <summary>
        /// Marks the widths to be written by Dispose.
        /// </summary>
        private void listViewMain_ColumnWidthChanged(object sender, EventArgs e) {
            this.saveColWidths=true;
        }
        
        /// <summary>
        /// Opens the item under the double click according to its Tag: a Reminder opens the
        /// reminder view, frame page data opens the frames page for its account and id, and a
        /// contact order opens the print form with its first button hidden. Any exception is
        /// swallowed.
        /// </summary>
        private void listView1_DoublClick(Object sender, System.Windows.Input.MouseButtonEventArgs e) {
            try { //getting an error on the off-chance you attempt to use this event before it initializes(?)

                if ((e.Source is System.Windows.Controls.ListViewItem))
                {
                System.Windows.Controls.ListViewItem i = (System.Windows.Controls.ListViewItem)e.Source;
               
                    if (i.Tag is Reminder)
                    {
                        new viewRem(this.admin, (Reminder)i.Tag);
                    }
                    else if (i.Tag is FramePageData)
                    {
                        FramePageData fpd = (FramePageData)i.Tag;
                        new framesPage(admin, fpd.acctid, null, 0, fpd.fpid, 0, null);
                    }
                    else if (i.Tag is ContactOrder)
                    {
                        ContactOrder oc = (ContactOrder)i.Tag;
                        new printCLorder(admin, oc.acctid, "", false, false, oc.fpid, 0, null, null).button1.Visible = false;
                    }

                }

                else if (((System.Windows.Controls.ListViewItem)e.Source).Tag is ContactOrder)
                {
                    ContactOrder oc = (ContactOrder)((System.Windows.Controls.ListViewItem)e.Source).Tag;
                    new printCLorder(admin, oc.acctid, "", false, false, oc.fpid, 0, null, null).button1.Visible = false;
                }
            }
            catch(Exception) {}
        }

        /// <summary>
        /// Scrolls to the top so controls print from their real positions. It then gathers
        /// printable copies of the list, the title, the date and the filters, adding the location
        /// filter only when it is visible. Audit entries are logged and printing or preview happens
        /// only when printer settings exist.
        /// </summary>
        public override void	print() {
            this.AutoScrollPosition = new Point(0, 0);

            System.Drawing.Printing.PrintDocument pd=new System.Drawing.Printing.PrintDocument();
            PrintPreviewDialog ppd=new PrintPreviewDialog();
            Callaren.CNIPrinter cni=new Callaren.CNIPrinter(null, 0.9f);
            cni.wrapText=true;
            cni.ct.Add(listViewMain.PrintableLV());
            cni.ct.Add(lblTaskList);
            cni.ct.Add(dateTimePicker1);
            if(this.cmbLocation.Visible) {
                cni.ct.Add(cmbLocation.PrintableCB());
                cni.ct.Add(lblDisplayTasksLoc);
            }
            cni.ct.Add(comboEmployeeFilter.PrintableCB());
            cni.ct.Add(lblDisplayTasksEmp);
            pd.PrintPage+=new System.Drawing.Printing.PrintPageEventHandler(cni.print_PrintPage);
            ppd.Document=pd;
            ppd.FormBorderStyle=System.Windows.Forms.FormBorderStyle.Fixed3D;
            ppd.SetBounds(20, 20, Width, Height);

            System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings();
            if(ps!=null) {
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1Reminder, NORMETOAdmin.DataActionType.PRINT, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1FramePageData, NORMETOAdmin.DataActionType.PRINT, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1ContactOrder, NORMETOAdmin.DataActionType.PRINT, "Printing", "to page");
                pd.PrinterSettings=ps;
                pd.DefaultPageSettings=ps.DefaultPageSettings;
                try {
                    if(admin.getPrintPreview()) {
                        ppd.ShowDialog();
                    }
                    else {
                        pd.Print();
                    }
                }
                catch(System.Drawing.Printing.InvalidPrinterException) {
                    Utilities.showInvalidPrinterMessageBox();
                }
            }
        }

		/// <summary>
		/// Reloading this page is the same as rebuilding the list for the current date.
		/// </summary>
		public override void	reload() {
            this.displayDate();
		}

        /// <summary>
        /// empid 0 picks the first entry; otherwise it picks the first Employee with that empid.
        /// With no match, the selection is left unchanged.
        /// </summary>
        public static void setEmployee(ComboBox combo, Int32 empid) {
            if(empid==0) {
                if(combo.Items.Count>0)
                    combo.SelectedIndex=0;
            }
            else
            for(int i=0; i<combo.Items.Count; i++) {
                if(combo.Items[i] is Employee && ((Employee)combo.Items[i]).empid==empid) {
                    combo.SelectedIndex=i;
                    break;
                }
            }
        }

        /// <summary>
        /// Selects the first group whose name matches; with no match, the selection is left
        /// unchanged.
        /// </summary>
        public static void setEmployee(ComboBox combo, string group_name) {
            for (int i = 0; i < combo.Items.Count; i++)
            {
                if (combo.Items[i] is EmployeeGroup && ((EmployeeGroup)combo.Items[i]).groupName == group_name)
                {
                    combo.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// The font is reset to regular 10 point each time, then made bold for Important and Keep
        /// Active. The color marks the type, and the change reaches the replacement text box
        /// through the text_* handlers.
        /// </summary>
        private void type_SelectedIndexChanged(object sender, EventArgs e) {
            int index=type.SelectedIndex;
            text.Font=new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            switch(index) {
                case 0:
                    text.ForeColor=SystemColors.WindowText;
                    break;
                case 1:
                    text.Font=new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                    text.ForeColor=SystemColors.WindowText;
                    break;
                case 2:
                    text.ForeColor=Reminder.SignOffColor;
                    break;
                case 3:
                    text.Font=new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                    text.ForeColor=Reminder.KeepActiveColor;
                    break;

            }
        }

        /// <summary>
        /// Disables the button until the worker completes, so only one check runs from it at a
        /// time. Progress text is shown in lblConnecting.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) {
            this.btnCheckForWebMessages.Enabled=false;
            this.lblConnecting.Text="Connecting to Website";

            this.checkForWebMessages_bw=new BackgroundWorker();
            this.checkForWebMessages_bw.DoWork+=new DoWorkEventHandler(bw_DoWork);
            this.checkForWebMessages_bw.WorkerReportsProgress=true;
            this.checkForWebMessages_bw.WorkerSupportsCancellation=true;
            this.checkForWebMessages_bw.ProgressChanged+=new ProgressChangedEventHandler(bw_ProgressChanged);
            this.checkForWebMessages_bw.RunWorkerCompleted+=new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            this.checkForWebMessages_bw.RunWorkerAsync();
        }

        /// <summary>
        /// The worker passes status text as UserState, such as "Found: 5 Messages".
        /// </summary>
        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            this.lblConnecting.Text=e.UserState.ToString();
        }

        /// <summary>
        /// Does nothing once the page is being disposed. The list is rebuilt only when at least one
        /// patient message was turned into a task and the run was not cancelled.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if(this.Disposing || this.IsDisposed)
                return;
            this.lblConnecting.Text="";
            this.btnCheckForWebMessages.Enabled=true;
            bool cancelled=false;
            try {
                cancelled=e!=null && e.Cancelled;
                    
            } catch(Exception) { }
            if(this.foundOnline>0 && !cancelled)
                this.displayDate();
        }

        /// <summary>
        /// Counts patient messages handled by the worker; the completed handler reads it to decide
        /// whether to refresh.
        /// </summary>
        int foundOnline;
        NORMETOMessage[] mess;

        /// <summary>
        /// Runs off the UI thread. Each message from a patient becomes a task dated today, of type
        /// -5 when a response is requested or -4 otherwise, owned by the message's employee. The
        /// message is marked viewed only when the task was created. Progress is i*100/length, so
        /// the fourth of 10 messages reports "30% Creating Tasks".
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e) {
            this.foundOnline=0;
            BackgroundWorker bw=(BackgroundWorker)sender;
            mess=admin.getWebMessages(-1, true, true);
            bw.ReportProgress(0, "Found: "+mess.Length.ToString()+" Messages");
            for(int i=0; i<mess.Length; i++) {
                if(mess[i].frompat) {
                    foundOnline++;
                    bw.ReportProgress(0, ((i*100)/mess.Length).ToString()+"% Creating Tasks");
                    Reminder tmprem=new Reminder(0, DateTime.Today, mess[i].getText(), null, mess[i].reqresp?-5:-4, null, 0, mess[i].acctid, mess[i].locid, mess[i].empid, String.Empty, null, null, mess[i].dateresponded);
                    tmprem.owner_empid=mess[i].empid;
                    // Under the matched id and INI value, the account id is taken from the message
                    // text instead.
                    if(admin.getGarteLixID()==4 && admin.getINIData(NORMETOAdmin.INI_FID_Types.INIT_CHROMIUM_VALUE)== "RobinWasHere") tmprem.acctid= findGartelixid(tmprem.Text);
                    if(admin.createRem(tmprem)) {
                        admin.viewedWebMessage(mess[i]);
                    }
                }
            }
        }

        /// <summary>
        /// For text starting "gartelixid: ", it parses the number between index 13 and the first
        /// '['. It then looks up the patient whose nickname equals it; row 0 of the result holds
        /// headers, so row 1 gives the acctid. Without a match it returns the parsed number, and it
        /// returns 0 when parsing fails or the prefix is absent.
        /// </summary>
        int findGartelixid(string text) {
            int id=0;
            try {
                if(text.StartsWith("gartelixid: ")) {
                    if(int.TryParse(text.Substring(13, text.IndexOf('[')-13), out id)) {
                        var dat=admin.runQueryWithHeaders("select acctid from patients where patient_nickname='"+id.ToString()+"'");
                        if(dat.Length>1 && dat[1].Length>0) {
                            return int.Parse(dat[1][0]);
                        }
                    }
                }
            }
            catch(Exception) { }
            return id;
        }

        private void comboEmployee_SelectedIndexChanged(object sender, EventArgs e) {

            // With no groups, the multi-employee list is filled once from the Employee entries.
            // With groups, comboBoxGroups_SelectedIndexChanged fills it when the list becomes
            // visible and the group combo is reset.
            if (empGroups.Count == 0)
            {
                if (this.comboEmployee.SelectedItem != null && this.comboEmployee.SelectedItem is string && ((string)this.comboEmployee.SelectedItem).Equals((string)Reminder.multiemp))
                {
                    if (this.listViewEmpSelect.Items.Count == 0)
                        for (int i = 0; i < this.comboEmployee.Items.Count; i++)
                            if (this.comboEmployee.Items[i] is Employee)
                            {
                                ListViewItem lvi = new ListViewItem(new string[] { this.comboEmployee.Items[i].ToString() });
                                lvi.Tag = this.comboEmployee.Items[i];
                                this.listViewEmpSelect.Items.Add(lvi);
                            }
                }
            }


            // The checklist shows only for Reminder.multiemp, and recurring tasks are hidden then
            // because they need a single owner.
            this.listViewEmpSelect.Visible = this.comboEmployee.SelectedItem != null && this.comboEmployee.SelectedItem is string && ((string)this.comboEmployee.SelectedItem).Equals((string)Reminder.multiemp);
            this.btnRecurringTask.Visible=!this.listViewEmpSelect.Visible;
        }

        /// <summary>
        /// Check All follows the checklist. The group combo appears only when groups exist, and is
        /// reset to "ALL" or the first entry, which refills the checklist.
        /// </summary>
        private void listViewEmpSelect_VisibleChanged(object sender, EventArgs e) {
            this.chkCheckAll.Visible=this.listViewEmpSelect.Visible;

            this.comboEmpGroups.Visible = this.listViewEmpSelect.Visible && empGroups.Count > 0;
            if (this.comboEmpGroups.Visible && comboEmpGroups.Items.Count > 0)
            {
                comboEmpGroups.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sets every checklist item to match Check All.
        /// </summary>
        private void chkCheckAll_CheckedChanged(object sender, EventArgs e) {
            for(int i=0; i<listViewEmpSelect.Items.Count; i++)
                listViewEmpSelect.Items[i].Checked=chkCheckAll.Checked;
        }

        /// <summary>
        /// Unchecking one employee clears Check All with its handler detached; otherwise the
        /// handler would uncheck every item.
        /// </summary>
        private void listViewEmpSelect_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
            if(e.NewValue==System.Windows.Forms.CheckState.Unchecked && chkCheckAll.Checked)
            {
                chkCheckAll.CheckedChanged-=new EventHandler(this.chkCheckAll_CheckedChanged);
                chkCheckAll.Checked=false;
                chkCheckAll.CheckedChanged+=new EventHandler(this.chkCheckAll_CheckedChanged);
            }
        }

        /// <summary>
        /// On load the owner is reset to the first entry and the patient to "(none)".
        /// </summary>
        private void remPage_Load(object sender, EventArgs e) {
            if(comboEmployee.Items.Count>0)
                comboEmployee.SelectedIndex=0;
            assignPatient("0", null);
        }

        /// <summary>
        /// The Tag holds the current patient's account id as a string, set in the constructor.
        /// </summary>
        private void currentPatient_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            assignPatient(currentPatient.Tag, null);
        }

        /// <summary>
        /// The search dialog is disposed after use; the search runs only when it returns OK.
        /// </summary>
        private void btnSearchTasks_Click(object sender, EventArgs e)
        {
            using (remPage_searchtasks rpst = new remPage_searchtasks())
            {
                if (rpst.ShowDialog() == DialogResult.OK)
                {
                    searchReminders(rpst.SearchText, rpst.EmpidReturn);
                }
            }
        }

        /// <summary>
        /// Opens the task search when there is text or a patient id other than -1; chosen results
        /// come back through viewReminder.
        /// </summary>
        private void searchReminders(string searchText, int patientID)
        {
            
            if (!string.IsNullOrEmpty(searchText) || patientID != -1)
            {
                (new viewTasks(this.admin, patientID, searchText, viewReminder, null)).Show();
            }
        }

        /// <summary>
        /// Opens a reminder chosen in the search window; other senders are ignored.
        /// </summary>
        private void viewReminder(object sender, EventArgs e)
        {
            if (sender is Reminder)
            {
                new viewRem(admin, (Reminder)sender);
            }
        }

        /// <summary>
        /// Rebuilds the checklist from the owner combo's Employee entries, keeping only members
        /// when a real group is chosen (index above 0). After each entry, a chosen group checks
        /// every item and sets Check All, while "ALL" clears Check All.
        /// </summary>
        private void comboBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            listViewEmpSelect.Items.Clear();
            for (int i = 0; i < comboEmployee.Items.Count; i++)
            {
                if (comboEmployee.Items[i] is Employee && (comboEmpGroups.SelectedIndex <= 0 || ((EmployeeGroup)comboEmpGroups.SelectedItem).ids.Contains(((Employee)comboEmployee.Items[i]).empid)))
                {
                    ListViewItem lvi = new ListViewItem(new string[] { comboEmployee.Items[i].ToString() });
                    lvi.Tag = comboEmployee.Items[i];
                    listViewEmpSelect.Items.Add(lvi);
                }
                if (comboEmpGroups.SelectedIndex > 0)
                {
                    for (int j = 0; j < listViewEmpSelect.Items.Count; j++)
                    {
                        listViewEmpSelect.Items[j].Checked = true;
                    }
                    chkCheckAll.Checked = true;
                }
                else
                {
                    chkCheckAll.Checked = false;
                }
            }
        }
	}
}
