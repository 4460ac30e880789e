/*
 * Runs a tabbed wizard that picks the patient scope, locations and doctors, then a reporting
 * period, incentive programs and measures, calculates measure results and shows them in a grouped
 * list. Each tab keeps its picks in list fields, and its Next button checks them before moving to
 * the next tab. Calculate checks every tab again, disables the form, lays a loading control over
 * it and hands a TaskData to the shared Calculator_Task; calculate_complete then copies the
 * current picks into the "set" lists, stores the EntityColl and rebuilds the results. Because
 * completion callbacks may run off the UI thread, every control change inside them goes through
 * UIHelper.UIThreadInvokeSync. Double-clicking a result row starts a second task that fetches the
 * matching patients and opens repPage_MU_2018_patList, and Print Report sends the result labels
 * and list to a CNIPrinter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using normeto.libs;
using normeto.libs.MU;
using normeto.libs.MU.Entity;
using normeto.libs.MU.Result;
using normeto.opti.utilities;
using normeto.libs.Analytics;
using IncentiveProgram = normeto.libs.MU.EnumTypes.IncentiveProgram;
using MeasurePortion = normeto.libs.MU.EnumTypes.MeasurePortion;
using Patient = normeto.libs.Patient;
using Provider = normeto.libs.MU.Entity.Provider;

namespace Callaren
{
    public partial class repPage_MU_2018 : System.Windows.Forms.Form
    {
        #region Properties

        /// <summary>
        /// Company object read once in the constructor; getPlainTaxId on it fills the TIN column of
        /// the location list and the "TIN:" text of location rows in the results.
        /// </summary>
        private Company comp = null;

        /// <summary>
        /// Manually picked patients, kept ordered with Patient.CompareAcctid so duplicate checks
        /// can search by acctid; null until the first add and again after Clear. It is passed to
        /// the calculation even when "All Patients" is checked.
        /// </summary>
        private List<Patient> patientAcctidSortedList = null;

        #region LOCATIONS

        /// <summary>
        /// Every location returned by Admin.getLocs; the source for Add All, for turning a combo
        /// value into a full location object, and for naming locations in the results.
        /// </summary>
        private List<normeto.libs.NORMETOLocation> allLocIdSortedList = null;
        /// <summary>
        /// Table bound to the location combo, which shows "LocName" and returns "Locid" as
        /// SelectedValue.
        /// </summary>
        private DataTable allLocDT = null;

        /// <summary>
        /// Chosen locations ordered with CompareLocid; starts with every location so the Locations
        /// tab passes with no action, and becomes null after Remove All.
        /// </summary>
        private List<normeto.libs.NORMETOLocation> selLocIdSortedList = null;

        #endregion

        #region DOCTORS

        /// <summary>
        /// Doctors ordered by last name; this order feeds the combo's DataTable so the drop-down
        /// reads alphabetically.
        /// </summary>
        private List<Employee> allDocEmpNameSortedList = null;
        /// <summary>
        /// The same doctors ordered with CompareEmpid; used to resolve an empid from the combo and
        /// to find the Employee behind each provider in the results.
        /// </summary>
        private List<Employee> allDocEmpIdSortedList = null;
        /// <summary>
        /// Table bound to the doctor combo with "EmpName" shown and "Empid" as the value; built
        /// from the name-ordered list.
        /// </summary>
        private DataTable allDocEmpDT = null;

        /// <summary>
        /// Chosen doctors ordered by empid; unlike locations it starts null, so at least one doctor
        /// must be added before the Doctors tab or Calculate passes.
        /// </summary>
        private List<Employee> selDocEmpIdSortedList = null;

        #endregion

        #region CRITERIA
        
        #region Incentive programs
        /// <summary>
        /// Every incentive program from EnumTypes.getIncentiveProgramList, one row each in the
        /// programs list.
        /// </summary>
        private List<IncentiveProgram> allIncentiveProgramList = null;
        /// <summary>
        /// Programs currently checked; rebuilt from scratch by criteriaTp_programsLv_ItemChecked on
        /// every check change and null when none is checked.
        /// </summary>
        private List<IncentiveProgram> selIncentiveProgramList = null;
        /// <summary>
        /// Programs as they stood when the last calculation finished; the results list is drawn
        /// from this, so later check changes do not alter shown results until the next run.
        /// </summary>
        private List<IncentiveProgram> setIncentiveProgramList = null;
        #endregion

        #region Criteria
        /// <summary>
        /// Every measure spec from MeaningfulUseMeasureSpec.getAllMeasureSpecList; specs without a
        /// MeasureTypeProp get no row.
        /// </summary>
        private List<normeto.libs.MU.MeaningfulUseMeasureSpec> allMeasureSpecList = null;
        /// <summary>
        /// Measure specs currently checked; rebuilt by selectedMeasuresLV_ItemChecked and null when
        /// none is checked. This list, not the one built in Calculate, is what the task receives.
        /// </summary>
        private List<normeto.libs.MU.MeaningfulUseMeasureSpec> selMeasureSpecList = null;
        /// <summary>
        /// Measure specs as they stood when the last calculation finished; sets the order of
        /// measure groups in the results.
        /// </summary>
        private List<normeto.libs.MU.MeaningfulUseMeasureSpec> setMeasureSpecList = null;
        #endregion
        
        #endregion

        #region RESULTS
        /// <summary>
        /// Result of the last successful calculation; its locationList and providerList carry
        /// per-measure results, and it is handed back to the task when a result row is
        /// double-clicked.
        /// </summary>
        private normeto.libs.MU.Entity.EntityCollection entityColl = null;
        #endregion

        #region PROCESSING
        /// <summary>
        /// Backing field for Proc; stays null until the first access.
        /// </summary>
        private Calculator_Task proc = null;
        /// <summary>
        /// Created on first use and then shared by the calculation, the patient lookup and the stop
        /// call in this_FormClosing.
        /// </summary>
        private Calculator_Task Proc
        {
            get
            {
                if (proc == null)
                {
                    proc = new Calculator_Task(false);
                }
                return proc;
            }
        }
        #region LoadingProgressCtrl
        /// <summary>
        /// Overlay built anew for each task run, docked over the whole form, and removed and
        /// disposed in the matching completion callback on both the success and the error path.
        /// </summary>
        private normeto.opti.utilities.LoadingProgressCtrl loadingProgressCtrl = null;
        #endregion
        #endregion

        /// <summary>
        /// Control types that NORMETOControl.enable turns off while a task runs and back on when it
        /// completes; static, so every instance of the form shares the same list.
        /// </summary>
        private static List<Type> ctrlTypeList = new List<Type>(new Type[] { typeof(TabControl), typeof(ComboBox), typeof(ListView), typeof(TextBox), typeof(Button), typeof(CheckBox), typeof(RadioButton), typeof(DateTimePicker) });

        #endregion

        /// <summary>
        /// InitializeComponent must run first because every later step fills or selects controls it
        /// creates. After it, the constructor loads locations, doctors, programs and measures, then
        /// sets default dates and ticks.
        /// </summary>
        public repPage_MU_2018()
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            InitializeComponent();
            this.FormClosing += this_FormClosing;
            this.comp = NORMETOAdmin.Admin.getComp();

            // The designer sets allPatientsRadBtn.Checked before it wires CheckedChanged, so the
            // handler never fired for that default; calling it here gives the controls the
            // matching enabled state.
            allPatientsRadBtn_CheckedChanged(null, null);

            #region LOCATIONS
            allLocIdSortedList = new List<NORMETOLocation>();
            allLocIdSortedList.AddRange(NORMETOAdmin.Admin.getLocs(false, false));
            allLocDT = NORMETOLocation.getDT(allLocIdSortedList, false);
            // DataSource is set before DisplayMember and ValueMember; SelectedValue is read as an
            // int by the Add handler, so ValueMember must stay bound to "Locid".
            locationTp_locationCmbBx.DataSource = allLocDT;
            locationTp_locationCmbBx.DisplayMember = "LocName";
            locationTp_locationCmbBx.ValueMember = "Locid";
            // Selects the first location when any exist; with none the combo stays empty and Add
            // reports "No location selected."
            if (locationTp_locationCmbBx.Items.Count > 0) locationTp_locationCmbBx.SelectedIndex = 0;

            // Every location starts selected, and the list view is filled right away so the tab
            // shows them on first display.
            selLocIdSortedList = ValneVo.getNewList<NORMETOLocation>(allLocIdSortedList);
            locationTp_locationLv_reload();
            #endregion

            #region DOCTORS
            allDocEmpNameSortedList = NORMETOArray.ToList<Employee>(NORMETOAdmin.Admin.getAllEmps(true, false), false);
            // Sort takes the list by ref and orders it with CompareLastName for the combo.
            ValneVo.Sort<Employee>(ref allDocEmpNameSortedList, Employee.CompareLastName());
            // A second list of the same employees is ordered with CompareEmpid so lookups by empid
            // use a list in that order.
            allDocEmpIdSortedList = ValneVo.getNewList<Employee>(allDocEmpNameSortedList);
            ValneVo.Sort<Employee>(ref allDocEmpIdSortedList, Employee.CompareEmpid());
            allDocEmpDT = Employee.getDT(allDocEmpNameSortedList, true, "None");
            doctorTpDoctorCmbBx.DataSource = allDocEmpDT;
            doctorTpDoctorCmbBx.DisplayMember = "EmpName";
            doctorTpDoctorCmbBx.ValueMember = "Empid";
            // Same first-item default as the location combo; an empty combo makes Add report "No
            // doctor selected."
            if (doctorTpDoctorCmbBx.Items.Count > 0) doctorTpDoctorCmbBx.SelectedIndex = 0;
            #endregion

            #region CRITERIA
            #region INCENTIVE PROGRAMS
            allIncentiveProgramList = ValneVo.getNewList<IncentiveProgram>(EnumTypes.getIncentiveProgramList());
            // All programs start selected; criteriaTp_programsLv_reloadChecked later ticks a row
            // for each entry here.
            selIncentiveProgramList = ValneVo.getNewList<IncentiveProgram>(allIncentiveProgramList);
            #endregion

            #region MEASURES
            allMeasureSpecList = ValneVo.getNewList<normeto.libs.MU.MeaningfulUseMeasureSpec>(MeaningfulUseMeasureSpec.getAllMeasureSpecList());
            // All measures start selected, which selectedMeasuresLV_reloadChecked turns into
            // ticked rows.
            selMeasureSpecList = ValneVo.getNewList<normeto.libs.MU.MeaningfulUseMeasureSpec>(allMeasureSpecList);
            #endregion

            #region Criteria Tp
            // Default period is the whole current calendar year by NORMETOClock: a year Y gives
            // 01/01/Y 00:00:00.000 through 12/31/Y 23:59:59.999, matching the pickers' "MM/dd/yyyy
            // h:mm tt" format as 12:00 AM to 11:59 PM.
            DateTime now = NORMETOClock.getNow();
            int year = now.Year;
            DateTime defStartDateTime = new DateTime(year, 1, 1, 0, 0, 0, 0);
            DateTime defEndDateTime = new DateTime(year, 12, 31, 23, 59, 59, 999);
            criteriaTpStartDateDTP.Value = defStartDateTime;
            criteriaTpEndDateDTP.Value = defEndDateTime;

            // Rows must exist before reloadChecked can tick them, so each reload runs before its
            // reloadChecked.
            criteriaTp_programsLv_reload();
            criteriaTp_programsLv_reloadChecked();

            selectedMeasuresLV_reload();
            selectedMeasuresLV_reloadChecked();
            #endregion
            #endregion

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Stops the shared Calculator_Task when the form closes; because Proc creates one lazily,
        /// a form that never calculated creates a task here only to stop it.
        /// </summary>
        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            Proc.stop();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Form Events

        /// <summary>
        /// Standard designer disposal of the components container, wrapped in start/end TempLog
        /// entries like the other lifecycle methods.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region tc
        /// <summary>
        /// Opens the file at get_cqmDocFilePath with Process.Start, so the program the shell
        /// associates with that file shows it.
        /// </summary>
        private void aoaMipsDocMI_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(NORMETOAdmin.get_cqmDocFilePath());
        }

        private void tc_Selected(object sender, TabControlEventArgs e)
        {

        }
        #endregion

        #region helpToolStripMenuItem
        /// <summary>
        /// Help menu entry; opens the file at get_muMeasuresDocFilePath with Process.Start and the
        /// shell's associated program.
        /// </summary>
        private void muMeasuresDocMI_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(NORMETOAdmin.get_muMeasuresDocFilePath());
        }
        #endregion
        
        #region patientTP

        /// <summary>
        /// All-patients mode: the manual list and Add button are disabled and the test-patient
        /// option is offered. The manual list itself is kept, so switching back shows the same
        /// patients.
        /// </summary>
        private void allPatientsRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            includeTestPatientsCB.Enabled = true;
            addPatientBtn.Enabled = false;
            selectedPatientsLV.Enabled = false;
        }

        /// <summary>
        /// Selected-patients mode clears and disables the test-patient box, because its Checked
        /// value is passed to both tasks whatever the mode, and this keeps it false in this mode.
        /// </summary>
        private void selectedPatientsRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            includeTestPatientsCB.Checked = false;
            includeTestPatientsCB.Enabled = false;
            addPatientBtn.Enabled = true;
            selectedPatientsLV.Enabled = true;
        }

        #region patient_selector

        /// <summary>
        /// Opens the patient finder with addPatientBtn_PatientSelected as its callback; the finder
        /// reports the chosen patient through that callback.
        /// </summary>
        private void addPatientBtn_Click(object sender, EventArgs e)
        {
            findPat.getPat(addPatientBtn_PatientSelected, true, false);
        }

        /// <summary>
        /// The finder passes the chosen acctid as a string in sender. The patient is loaded with
        /// name, gender and birth date, refused if its acctid is already in the list, and otherwise
        /// inserted in acctid order.
        /// </summary>
        private void addPatientBtn_PatientSelected(object sender, EventArgs e)
        {
            int acctid = 0;
            // Only a string that parses to a positive int is accepted: "1234" continues, while
            // "0", "-5", "abc" or a non-string sender show "Could not get patient acctid".
            if (sender != null && sender is string && int.TryParse((string)sender, out acctid) && acctid > 0)
            {
                Patient patient = null;
                List<normeto.libs.AuditLog_RecordAction.AddWrapper> addWrapperList = null;
                // A false return means the patient could not be loaded; the list is left unchanged
                // and an error box is shown.
                if (!NORMETOAdmin.Admin.patientSelectNameGenderDateOfBirth(out patient, acctid, out addWrapperList))
                {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error", "Could not find patient");
                }
                else
                {
                    // Duplicate check by acctid only, so the same patient picked twice shows a
                    // warning instead of a second row.
                    Patient alreadyExistsPat = ValneVo.SearchList_GetFirstMatching<Patient>(patient, patientAcctidSortedList, Patient.CompareAcctid());
                    if (alreadyExistsPat != null)
                    {
                        normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "This patient has already been selected.");
                    }
                    else
                    {
                        // The list is passed by ref so the helper can assign the field, which is
                        // null before the first insert.
                        ValneVo.InsertIntoSortedList<Patient>(ref patientAcctidSortedList, patient, Patient.CompareAcctid());
                        selectedPatientsLV_reload();
                    }
                }
            }
            else
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Error", "Could not get patient acctid");
            }
        }

        #endregion

        private void clearPatientsBtn_Click(object sender, EventArgs e)
        {
            // Setting null rather than emptying a list works because the reload and both
            // validations test the list with NotNullOrEmpty.
            patientAcctidSortedList = null;
            selectedPatientsLV_reload();
        }

        /// <summary>
        /// Rebuilds every row from patientAcctidSortedList in acctid order with the columns ID,
        /// Name, Gender and Date of Birth; each row's Tag holds its Patient.
        /// </summary>
        private void selectedPatientsLV_reload()
        {
            selectedPatientsLV.Items.Clear();
            if (ValneVo.NotNullOrEmpty<Patient>(patientAcctidSortedList))
            {
                List<ListViewItem> lviList = null;
                foreach (Patient pat in patientAcctidSortedList)
                {
                    string[] subItemStrAry = new string[4];
                    subItemStrAry[0] = pat.acctid.ToString();
                    AuditLog_RecordAction.AddWrapper addWrapper = null;
                    subItemStrAry[1] = pat.getName(out addWrapper);
                    string gender = string.Empty;
                    // patient_sex 'M' shows "Male", 'F' shows "Female", and any other value leaves
                    // the cell blank.
                    if (pat.patient_sex.Equals('M')) gender = "Male"; else if (pat.patient_sex.Equals('F')) gender = "Female";
                    subItemStrAry[2] = gender;
                    // A missing birthday leaves the cell blank; otherwise it is shown as
                    // MM/dd/yyyy, e.g. 03/07/1980.
                    subItemStrAry[3] = pat.birthday.HasValue ? pat.birthday.Value.ToString("MM/dd/yyyy") : string.Empty;
                    ListViewItem lvi = new ListViewItem(subItemStrAry);
                    lvi.Tag = pat;
                    ValneVo.Add<ListViewItem>(ref lviList, lvi);
                }
                // All rows are added in one AddRange call after the loop, and only when at least
                // one row was built.
                if (ValneVo.NotNullOrEmpty<ListViewItem>(lviList)) selectedPatientsLV.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
            }
        }

        /// <summary>
        /// Only selected-patients mode needs a non-empty list; all-patients mode always moves on.
        /// Errors added with the fatal flag set ContainsFatalError, which blocks the move to the
        /// Locations tab.
        /// </summary>
        private void patTpNextBtn_Click(object sender, EventArgs e)
        {
            NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();
            if (selectedPatientsRadBtn.Checked)
            {
                if (!ValneVo.NotNullOrEmpty<Patient>(patientAcctidSortedList))
                    errorTracker.addStr("No patients selected.", true);
            }
            if (errorTracker.ContainsFatalError)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", errorTracker.ErrorMsg);
            }
            else
            {
                tc.SelectedTab = locationTP;
            }
        }
        #endregion

        #region locationTP
        /// <summary>
        /// The combo's SelectedValue must be an int above zero. A bare location holding only that
        /// locid serves as the search key for CompareLocid, first against the chosen list and then
        /// against the full list.
        /// </summary>
        private void locationTp_addLocationBtn_Click(object sender, EventArgs e)
        {
            if (locationTp_locationCmbBx.SelectedValue != null && locationTp_locationCmbBx.SelectedValue is int && (int)locationTp_locationCmbBx.SelectedValue > 0)
            {
                int locid = (int)locationTp_locationCmbBx.SelectedValue;
                normeto.libs.NORMETOLocation freeLoc = new normeto.libs.NORMETOLocation();
                freeLoc.locid = locid;
                normeto.libs.NORMETOLocation alreadyExistsLoc = ValneVo.SearchList_GetFirstMatching<normeto.libs.NORMETOLocation>(freeLoc, selLocIdSortedList, normeto.libs.NORMETOLocation.CompareLocid());
                // A locid already chosen shows a warning and nothing is added.
                if (alreadyExistsLoc != null)
                {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "Location has already been selected.", true);
                }
                else
                {
                    // The object found in allLocIdSortedList is what gets stored, so the chosen
                    // row carries the full location, including its name; no match shows the
                    // "Error." box.
                    normeto.libs.NORMETOLocation loc = ValneVo.SearchList_GetFirstMatching<normeto.libs.NORMETOLocation>(freeLoc, allLocIdSortedList, normeto.libs.NORMETOLocation.CompareLocid());
                    if (loc == null)
                    {
                        normeto.opti.utilities.CustomMessageBox.ShowBox("Error", "Error.", true);
                    }
                    else
                    {
                        ValneVo.InsertIntoSortedList<normeto.libs.NORMETOLocation>(ref selLocIdSortedList, loc, normeto.libs.NORMETOLocation.CompareLocid());
                        locationTp_locationLv_reload();
                    }
                }
            }
            else
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "No location selected.", true);
            }
        }

        /// <summary>
        /// Each selected row's Tag location is removed from selLocIdSortedList by locid, and rows
        /// without a location Tag are skipped. The list view is rebuilt only after the loop, so
        /// SelectedItems does not change while it is enumerated.
        /// </summary>
        private void locationTp_removeLocationBtn_Click(object sender, EventArgs e)
        {
            if (locationTp_locationLv.SelectedItems == null || locationTp_locationLv.SelectedItems.Count < 1)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "No location selected to remove.", true);
            }
            else
            {
                foreach (ListViewItem lvi in locationTp_locationLv.SelectedItems)
                {
                    if (lvi.Tag == null ||
                        !(lvi.Tag is normeto.libs.NORMETOLocation))
                        continue;
                    normeto.libs.NORMETOLocation loc = (normeto.libs.NORMETOLocation)lvi.Tag;
                    ValneVo.RemoveAllMatching<normeto.libs.NORMETOLocation>(loc, selLocIdSortedList, normeto.libs.NORMETOLocation.CompareLocid());
                }
                locationTp_locationLv_reload();
            }
        }

        /// <summary>
        /// Adds every location not yet chosen; the empty branch is the already-present case, which
        /// keeps Add All from creating duplicate rows.
        /// </summary>
        private void locationTp_addAllLocationsBtn_Click(object sender, EventArgs e)
        {
            if (!ValneVo.NotNullOrEmpty<normeto.libs.NORMETOLocation>(allLocIdSortedList)) return;
            foreach (normeto.libs.NORMETOLocation loc in allLocIdSortedList)
            {
                normeto.libs.NORMETOLocation alreadyExistsLoc = ValneVo.SearchList_GetFirstMatching<normeto.libs.NORMETOLocation>(loc, selLocIdSortedList, normeto.libs.NORMETOLocation.CompareLocid());
                if (alreadyExistsLoc != null)
                {
                }
                else ValneVo.InsertIntoSortedList<normeto.libs.NORMETOLocation>(ref selLocIdSortedList, loc, normeto.libs.NORMETOLocation.CompareLocid());
            }
            locationTp_locationLv_reload();
        }

        /// <summary>
        /// Null, like Clear on the patient tab; the Next and Calculate checks then report "No
        /// locations selected."
        /// </summary>
        private void locationTp_removeAllLocationsBtn_Click(object sender, EventArgs e)
        {
            selLocIdSortedList = null;
            locationTp_locationLv_reload();
        }

        /// <summary>
        /// Rebuilds the location rows in locid order. An empty name is shown as "Location #" plus
        /// the id, e.g. locid 7 gives "Location #7", and the TIN column comes from
        /// comp.getPlainTaxId.
        /// </summary>
        private void locationTp_locationLv_reload()
        {
            locationTp_locationLv.Items.Clear();
            if (!ValneVo.NotNullOrEmpty<normeto.libs.NORMETOLocation>(selLocIdSortedList)) return;
            List<ListViewItem> lviList = null;
            foreach (normeto.libs.NORMETOLocation loc in selLocIdSortedList)
            {
                string[] subItemStrAry = new string[3];
                subItemStrAry[0] = loc.locid.ToString();
                string locName = loc.name;
                if (string.IsNullOrEmpty(loc.name)) locName = string.Concat("Location #", loc.locid.ToString());
                subItemStrAry[1] = locName;
                subItemStrAry[2] = comp.getPlainTaxId(loc.locid);
                ListViewItem lvi = new ListViewItem(subItemStrAry);
                lvi.Tag = loc;
                ValneVo.Add<ListViewItem>(ref lviList, lvi);
            }
            // lviList is not null here: the early return leaves only a non-empty
            // selLocIdSortedList, so the loop added at least one row.
            locationTp_locationLv.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
        }

        /// <summary>
        /// At least one location is needed before the Doctors tab opens.
        /// </summary>
        private void locationTp_nextBtn_Click(object sender, EventArgs e)
        {
            NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();
            if (!ValneVo.NotNullOrEmpty<normeto.libs.NORMETOLocation>(selLocIdSortedList))
                errorTracker.addStr("No locations selected.", true);
            if (errorTracker.ContainsFatalError)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", errorTracker.ErrorMsg);
            }
            else
            {
                tc.SelectedTab = doctorTP;
            }
        }
        #endregion

        #region doctorTP

        /// <summary>
        /// Same flow as adding a location: SelectedValue must be an int above zero, a bare Employee
        /// holding that empid is the search key, and duplicates are refused.
        /// </summary>
        private void doctorTpAddDocBtn_Click(object sender, EventArgs e)
        {
            if (doctorTpDoctorCmbBx.SelectedValue != null && doctorTpDoctorCmbBx.SelectedValue is int && (int)doctorTpDoctorCmbBx.SelectedValue > 0)
            {
                int empid = (int)doctorTpDoctorCmbBx.SelectedValue;
                Employee freeEmp = new Employee();
                freeEmp.empid = empid;
                Employee alreadyExistsEmp = ValneVo.SearchList_GetFirstMatching<Employee>(freeEmp, selDocEmpIdSortedList, Employee.CompareEmpid());
                if (alreadyExistsEmp != null)
                {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "Doctor has already been selected.", true);
                }
                else
                {
                    // The Employee taken from the empid-ordered full list is stored, so the row
                    // can show getProName and npi.
                    Employee emp = ValneVo.SearchList_GetFirstMatching<Employee>(freeEmp, allDocEmpIdSortedList, Employee.CompareEmpid());
                    if (emp == null)
                    {
                        normeto.opti.utilities.CustomMessageBox.ShowBox("Error", "Error.", true);
                    }
                    else
                    {
                        ValneVo.InsertIntoSortedList<Employee>(ref selDocEmpIdSortedList, emp, Employee.CompareEmpid());
                        doctorTpDoctorLV_reload();
                    }
                }
            }
            else
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "No doctor selected.", true);
            }
        }

        /// <summary>
        /// Removes each selected row's Employee from selDocEmpIdSortedList by empid, skipping rows
        /// without one, and rebuilds the list once afterwards.
        /// </summary>
        private void doctorTpRemoveDocBtn_Click(object sender, EventArgs e)
        {
            if (doctorTpDoctorLV.SelectedItems == null || doctorTpDoctorLV.SelectedItems.Count < 1)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", "No doctor selected to remove.", true);
            }
            else
            {
                foreach (ListViewItem lvi in doctorTpDoctorLV.SelectedItems)
                {
                    if (lvi.Tag == null ||
                        !(lvi.Tag is Employee))
                        continue;
                    Employee emp = (Employee)lvi.Tag;
                    ValneVo.RemoveAllMatching<Employee>(emp, selDocEmpIdSortedList, Employee.CompareEmpid());
                }
                doctorTpDoctorLV_reload();
            }
        }

        /// <summary>
        /// Adds every doctor not yet chosen, keeping selDocEmpIdSortedList in empid order and free
        /// of duplicates.
        /// </summary>
        private void doctorTpAddAllDocsBtn_Click(object sender, EventArgs e)
        {
            if (!ValneVo.NotNullOrEmpty<Employee>(allDocEmpIdSortedList)) return;
            foreach (normeto.libs.Employee emp in allDocEmpIdSortedList)
            {
                normeto.libs.Employee alreadyExistsEmp = ValneVo.SearchList_GetFirstMatching<Employee>(emp, selDocEmpIdSortedList, Employee.CompareEmpid());
                if (alreadyExistsEmp != null)
                {
                }
                else ValneVo.InsertIntoSortedList<Employee>(ref selDocEmpIdSortedList, emp, Employee.CompareEmpid());
            }
            doctorTpDoctorLV_reload();
        }

        /// <summary>
        /// Null, so the Doctors tab and Calculate both report "No doctors selected." until a doctor
        /// is added again.
        /// </summary>
        private void doctorTpRemoveAllDocsBtn_Click(object sender, EventArgs e)
        {
            selDocEmpIdSortedList = null;
            doctorTpDoctorLV_reload();
        }

        /// <summary>
        /// Rows are shown by last name using a separate sorted list, so selDocEmpIdSortedList
        /// itself stays in empid order for the duplicate checks. Columns are ID, getProName and
        /// NPI.
        /// </summary>
        private void doctorTpDoctorLV_reload()
        {
            doctorTpDoctorLV.Items.Clear();
            if (!ValneVo.NotNullOrEmpty<Employee>(selDocEmpIdSortedList)) return;
            List<Employee> tempEmpList = ValneVo.getNewList<Employee>(selDocEmpIdSortedList);
            ValneVo.Sort<Employee>(ref tempEmpList, Employee.CompareLastName());
            List<ListViewItem> lviList = null;
            foreach (Employee emp in tempEmpList)
            {
                string[] subItemStrAry = new string[3];
                subItemStrAry[0] = emp.empid.ToString();
                subItemStrAry[1] = emp.getProName();
                subItemStrAry[2] = emp.npi;
                ListViewItem lvi = new ListViewItem(subItemStrAry);
                lvi.Tag = emp;
                ValneVo.Add<ListViewItem>(ref lviList, lvi);
            }
            doctorTpDoctorLV.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
        }

        /// <summary>
        /// At least one doctor is needed before the Criteria tab opens.
        /// </summary>
        private void doctorTpNextBtn_Click(object sender, EventArgs e)
        {
            NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();
            if (!ValneVo.NotNullOrEmpty<Employee>(selDocEmpIdSortedList))
                errorTracker.addStr("No doctors selected.", true);
            if (errorTracker.ContainsFatalError)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", errorTracker.ErrorMsg);
            }
            else
            {
                tc.SelectedTab = criteriaTP;
            }
        }

        #endregion

        #region criteriaTp

        #region IncentiveProgramsLv
        /// <summary>
        /// Does nothing when the list is empty or every row is already checked; otherwise ticks
        /// every row. Each tick fires ItemChecked, which rebuilds selIncentiveProgramList, so it
        /// ends holding every program.
        /// </summary>
        private void criteriaTp_selectAllIncentiveProgramsBtn_Click(object sender, EventArgs e)
        {
            if (criteriaTp_programsLv.Items == null || criteriaTp_programsLv.Items.Count < 1 ||
                (criteriaTp_programsLv.Items.Count > 0 &&
                    criteriaTp_programsLv.CheckedItems != null &&
                    criteriaTp_programsLv.CheckedItems.Count.Equals(criteriaTp_programsLv.Items.Count))) return;
            foreach (ListViewItem lvi in criteriaTp_programsLv.Items) lvi.Checked = true;
        }

        /// <summary>
        /// Does nothing when nothing is checked; otherwise unticks every row, and the last
        /// ItemChecked leaves selIncentiveProgramList null.
        /// </summary>
        private void criteriaTp_deselectAllIncentiveProgramsBtn_Click(object sender, EventArgs e)
        {
            if (criteriaTp_programsLv.Items == null || criteriaTp_programsLv.Items.Count < 1 ||
                    criteriaTp_programsLv.CheckedItems == null ||
                    criteriaTp_programsLv.CheckedItems.Count < 1) return;
            foreach (ListViewItem lvi in criteriaTp_programsLv.Items) lvi.Checked = false;
        }

        /// <summary>
        /// One row per program, labelled with GetEnumDescription and tagged with the enum value.
        /// Rows are built only when allMeasureSpecList is non-empty; otherwise the programs list
        /// stays empty.
        /// </summary>
        private void criteriaTp_programsLv_reload()
        {
            criteriaTp_programsLv.Items.Clear();
            List<ListViewItem> lviList = null;
            if (ValneVo.NotNullOrEmpty<normeto.libs.MU.MeaningfulUseMeasureSpec>(allMeasureSpecList))
            {
                foreach (IncentiveProgram incentiveProgram in allIncentiveProgramList)
                {
                    string[] subItemStrAry = new string[1];
                    subItemStrAry[0] = incentiveProgram.GetEnumDescription();
                    ListViewItem lvi = new ListViewItem(subItemStrAry);
                    lvi.Tag = incentiveProgram;
                    ValneVo.Add<ListViewItem>(ref lviList, lvi);
                }
            }
            if (ValneVo.NotNullOrEmpty<ListViewItem>(lviList)) criteriaTp_programsLv.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
        }

        /// <summary>
        /// ItemChecked is detached while ticks are set from code. Otherwise clearing the old ticks
        /// would make the handler rebuild selIncentiveProgramList, and the rebuild would discard
        /// the picks this method is about to read. The handler is reattached at the end.
        /// </summary>
        private void criteriaTp_programsLv_reloadChecked()
        {
            criteriaTp_programsLv.ItemChecked -= criteriaTp_programsLv_ItemChecked;
            if (criteriaTp_programsLv.CheckedItems != null && criteriaTp_programsLv.CheckedItems.Count > 0)
            {
                foreach (ListViewItem lvi in criteriaTp_programsLv.CheckedItems) lvi.Checked = false;
            }
            if (criteriaTp_programsLv.Items != null && criteriaTp_programsLv.Items.Count > 0 && ValneVo.NotNullOrEmpty<IncentiveProgram>(selIncentiveProgramList))
            {
                foreach (ListViewItem lvi in criteriaTp_programsLv.Items)
                {
                    // Every row built by criteriaTp_programsLv_reload carries an IncentiveProgram
                    // Tag; any other Tag throws.
                    if (lvi.Tag == null ||
                        !(lvi.Tag is IncentiveProgram))
                        throw new Exception();
                    IncentiveProgram incentiveProgram = (IncentiveProgram)lvi.Tag;
                    // A row is ticked exactly when its program is in selIncentiveProgramList.
                    lvi.Checked = selIncentiveProgramList.Where(i => i.Equals(incentiveProgram)).Any();
                }
            }
            criteriaTp_programsLv.ItemChecked += criteriaTp_programsLv_ItemChecked;
        }

        /// <summary>
        /// Ignores which row changed and rebuilds selIncentiveProgramList from all ticked rows in
        /// list order, so the field always matches the ticks; with no ticks it stays null.
        /// </summary>
        private void criteriaTp_programsLv_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            selIncentiveProgramList = null;
            if (criteriaTp_programsLv.CheckedItems == null || criteriaTp_programsLv.CheckedItems.Count < 1) return;
            foreach (ListViewItem lvi in criteriaTp_programsLv.CheckedItems)
            {
                if (lvi.Tag == null ||
                    !(lvi.Tag is IncentiveProgram))
                    throw new Exception();
                IncentiveProgram incentiveProgram = (IncentiveProgram)lvi.Tag;
                ValneVo.Add<IncentiveProgram>(ref selIncentiveProgramList, incentiveProgram);
            }
        }
        #endregion

        #region MeasuresLv

        /// <summary>
        /// Same rule as the program Select All: skipped when empty or fully ticked, and each tick
        /// rebuilds selMeasureSpecList through ItemChecked.
        /// </summary>
        private void criteriaTpSelectAllBtn_Click(object sender, EventArgs e)
        {
            if (selectedMeasuresLV.Items == null || selectedMeasuresLV.Items.Count < 1 ||
                (selectedMeasuresLV.Items.Count > 0 &&
                    selectedMeasuresLV.CheckedItems != null &&
                    selectedMeasuresLV.CheckedItems.Count.Equals(selectedMeasuresLV.Items.Count))) return;
            foreach (ListViewItem lvi in selectedMeasuresLV.Items) lvi.Checked = true;
        }

        /// <summary>
        /// Skipped when nothing is ticked; afterwards selMeasureSpecList is null and Calculate
        /// reports that no measure is selected.
        /// </summary>
        private void criteriaTpDeselectAllBtn_Click(object sender, EventArgs e)
        {
            if (selectedMeasuresLV.Items == null || selectedMeasuresLV.Items.Count < 1 ||
                    selectedMeasuresLV.CheckedItems == null ||
                    selectedMeasuresLV.CheckedItems.Count < 1) return;
            foreach (ListViewItem lvi in selectedMeasuresLV.Items) lvi.Checked = false;
        }

        /// <summary>
        /// One row per spec that has a MeasureTypeProp. The first column is the measure description
        /// and the second lists the descriptions of its supported programs joined with ", ", e.g.
        /// two programs A and B give "A, B". Each row's Tag holds its spec.
        /// </summary>
        private void selectedMeasuresLV_reload()
        {
            selectedMeasuresLV.Items.Clear();
            List<ListViewItem> lviList = null;
            if (ValneVo.NotNullOrEmpty<normeto.libs.MU.MeaningfulUseMeasureSpec>(allMeasureSpecList))
            {
                foreach (normeto.libs.MU.MeaningfulUseMeasureSpec measureSpec in allMeasureSpecList)
                {
                    if (!measureSpec.MeasureTypeProp.HasValue) continue;
                    string[] subItemStrAry = new string[2];
                    subItemStrAry[0] = measureSpec.MeasureTypeProp.Value.GetEnumDescription();
                    List<string> incentiveProgramsAsStrList = null;
                    List<IncentiveProgram> supportedIncentiveProgramList = measureSpec.getSupportedIncentiveProgramList();
                    foreach (IncentiveProgram incentiveProgram in supportedIncentiveProgramList)
                        ValneVo.Add<string>(ref incentiveProgramsAsStrList, incentiveProgram.GetEnumDescription());
                    subItemStrAry[1] = NORMETOString.getStrFromList<string>(incentiveProgramsAsStrList, ", ", true, false);
                    ListViewItem lvi = new ListViewItem(subItemStrAry);
                    lvi.Tag = measureSpec;
                    ValneVo.Add<ListViewItem>(ref lviList, lvi);
                }
            }
            if (ValneVo.NotNullOrEmpty<ListViewItem>(lviList)) selectedMeasuresLV.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
        }

        /// <summary>
        /// Same detach-and-reattach pattern as the program ticks. Ticks are set only when
        /// selIncentiveProgramList is non-empty, and a row is ticked when selMeasureSpecList holds
        /// a spec with the same MeasureTypeProp value.
        /// </summary>
        private void selectedMeasuresLV_reloadChecked()
        {
            selectedMeasuresLV.ItemChecked -= selectedMeasuresLV_ItemChecked;
            if (selectedMeasuresLV.CheckedItems != null && selectedMeasuresLV.CheckedItems.Count > 0)
            {
                foreach (ListViewItem lvi in selectedMeasuresLV.CheckedItems) lvi.Checked = false;
            }
            if (selectedMeasuresLV.Items != null && selectedMeasuresLV.Items.Count > 0 && ValneVo.NotNullOrEmpty<IncentiveProgram>(selIncentiveProgramList))
            {
                foreach (ListViewItem lvi in selectedMeasuresLV.Items)
                {
                    if (lvi.Tag == null ||
                        !(lvi.Tag is normeto.libs.MU.MeaningfulUseMeasureSpec))
                        throw new Exception();
                    normeto.libs.MU.MeaningfulUseMeasureSpec measureSpec = (normeto.libs.MU.MeaningfulUseMeasureSpec)lvi.Tag;
                    lvi.Checked = selMeasureSpecList.Where(m => (m.MeasureTypeProp.Value).Equals(measureSpec.MeasureTypeProp.Value)).Any();
                }
            }
            selectedMeasuresLV.ItemChecked += selectedMeasuresLV_ItemChecked;
        }

        /// <summary>
        /// Rebuilds selMeasureSpecList from every ticked row each time any tick changes; with
        /// nothing ticked the field stays null.
        /// </summary>
        private void selectedMeasuresLV_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            selMeasureSpecList = null;
            if (selectedMeasuresLV.CheckedItems == null || selectedMeasuresLV.CheckedItems.Count < 1) return;
            foreach (ListViewItem lvi in selectedMeasuresLV.CheckedItems)
            {
                if (lvi.Tag == null ||
                    !(lvi.Tag is normeto.libs.MU.MeaningfulUseMeasureSpec))
                    throw new Exception();
                normeto.libs.MU.MeaningfulUseMeasureSpec measureSpec = (normeto.libs.MU.MeaningfulUseMeasureSpec)lvi.Tag;
                ValneVo.Add<normeto.libs.MU.MeaningfulUseMeasureSpec>(ref selMeasureSpecList, measureSpec);
            }
        }
        #endregion

        /// <summary>
        /// Checks every tab again, because the tabs can be reached without their Next buttons. All
        /// problems are collected in one tracker and shown together in a single message, and only a
        /// clean check starts the task.
        /// </summary>
        private void measureTpCalculateBtn_Click(object sender, EventArgs e)
        {
            NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();
            if (selectedPatientsRadBtn.Checked)
            {
                if (!ValneVo.NotNullOrEmpty<Patient>(patientAcctidSortedList))
                    errorTracker.addStr("No patients selected.", true);
            }
            if (!ValneVo.NotNullOrEmpty<Employee>(selDocEmpIdSortedList))
                errorTracker.addStr("No doctors selected.", true);
            if (!ValneVo.NotNullOrEmpty<normeto.libs.NORMETOLocation>(selLocIdSortedList))
                errorTracker.addStr("No locations selected.", true);
            // Only a start later than the end is refused; equal values pass.
            if (criteriaTpStartDateDTP.Value > criteriaTpEndDateDTP.Value)
                errorTracker.addStr("Start Date is greater than the End Date.", true);
            // Built in CompareMeasure order only to confirm that at least one ticked row carries a
            // spec; the task itself receives selMeasureSpecList.
            List<normeto.libs.MU.MeaningfulUseMeasureSpec> checkedMeasureSpecList = null;
            if (selectedMeasuresLV.CheckedItems == null || selectedMeasuresLV.CheckedItems.Count < 1)
                errorTracker.addStr("No measure(s) selected.", true);
            else
            {
                foreach (ListViewItem lvi in selectedMeasuresLV.CheckedItems)
                {
                    if (lvi.Tag == null ||
                        !(lvi.Tag is normeto.libs.MU.MeaningfulUseMeasureSpec))
                        continue;
                    normeto.libs.MU.MeaningfulUseMeasureSpec measureSpec = (normeto.libs.MU.MeaningfulUseMeasureSpec)lvi.Tag;
                    ValneVo.InsertIntoSortedList<normeto.libs.MU.MeaningfulUseMeasureSpec>(ref checkedMeasureSpecList, measureSpec, normeto.libs.MU.MeaningfulUseMeasureSpec.CompareMeasure());
                }
                if (!ValneVo.NotNullOrEmpty<normeto.libs.MU.MeaningfulUseMeasureSpec>(checkedMeasureSpecList))
                    errorTracker.addStr("No measure(s) selected.", true);
            }
            if (errorTracker.ContainsFatalError)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", errorTracker.ErrorMsg);
            }
            else
            {
                // Turns off the listed control types across the form so nothing can change during
                // the run; calculate_complete turns them back on.
                NORMETOControl.enable(false, null, ctrlTypeList, this);

                #region DECLARE AND SHOW LOADING CONTROL
                // A fresh overlay per run, docked to fill the form and brought above the tabs. It
                // is also passed to the task in the object list.
                loadingProgressCtrl = new normeto.opti.utilities.LoadingProgressCtrl();
                loadingProgressCtrl.Dock = DockStyle.Fill;
                this.Controls.Add(loadingProgressCtrl);
                loadingProgressCtrl.BringToFront();
                #endregion

                #region calculate
                // The period is taken from the pickers at click time; the results label later
                // reads it back from the task, not from the pickers.
                ReportingPeriod reportingPeriod = new ReportingPeriod(criteriaTpStartDateDTP.Value, criteriaTpEndDateDTP.Value);
                // Bundles everything the calculation needs: the test-patient and ignore-MU flags,
                // the all-patients flag with the manual list, the chosen locations and doctors,
                // the retrieval increment (1 to 1000, default 100, cast from decimal), the checked
                // programs and measures, the period and the CCD ownership flag. calculate_complete
                // is the callback. Programs are not checked above, so selIncentiveProgramList may
                // be null here.
                Calculator_Task.TaskData taskData = new Calculator_Task.TaskData(Calculator_Task.calculate_patients, Calculator_Task.taskCompleted, Calculator_Task.Task.Calculate_Patients, includeTestPatientsCB.Checked, allPatientsRadBtn.Checked, patientAcctidSortedList, selLocIdSortedList, selDocEmpIdSortedList, includeMedicalRecordsWithIgnoreMuCb.Checked, (int)criteriaTp_numberOfPatientsToPullNud.Value, selIncentiveProgramList, selMeasureSpecList, reportingPeriod, ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.Checked, true, new List<object>() { loadingProgressCtrl }, calculate_complete);
                // Hands the bundle to the shared task; the result comes back through
                // calculate_complete.
                Proc.runTask(taskData);
                #endregion

                #region Customer Analytics
                // Records the action with the current employee's empid and Admin.getWStime; the
                // insert runs inside the lambda given to a separate NORMETOTask, not inline in the
                // click handler.
                CustomerAnalytics_Action_Local analyticsAction = new CustomerAnalytics_Action_Local(NORMETOAdmin.Admin.currentEmp.empid, 1, 0, NORMETOAdmin.Admin.getWStime(), null);
                new normeto.opti.utilities.NORMETOTask().runTask(new normeto.opti.utilities.NORMETOTaskData((data) => { analyticsAction.sqlInsert<CustomerAnalytics_Action_Local>(true); }, null, true, true));
                #endregion
            }
        }

        /// <summary>
        /// A null procWrap throws. On a fatal error the form is re-enabled, the overlay removed and
        /// disposed and the message shown, while earlier results stay as they were. On success the
        /// same cleanup runs, the Results tab opens, the current picks are stored as the "set"
        /// lists with the new EntityColl, and the results list is rebuilt.
        /// </summary>
        private void calculate_complete(Calculator_Task.TaskData procWrap)
        {
            if (procWrap == null) throw new Exception();
            if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
            {
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    this.Controls.Remove(loadingProgressCtrl);
                    VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);

                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
                });
            }
            else
            {
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    this.Controls.Remove(loadingProgressCtrl);
                    VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);
                    tc.SelectedTab = resultTP;
                    resultTC.SelectedTab = allPatientsTP;

                    #region Criteria Used
                    #region Criteria Tp 2
                    // Uses the period stored on the task, so the label shows the range that was
                    // calculated, e.g. "Reporting Period: 01/01/Y 12:00 AM - 12/31/Y 11:59 PM".
                    criteriaTpReportingPeriod_2_lbl.Text = string.Concat("Reporting Period: ", procWrap.ReportingPeriodProp.startDate.Value.ToString("MM/dd/yyyy h:mm tt"), " - ", procWrap.ReportingPeriodProp.endDate.Value.ToString("MM/dd/yyyy h:mm tt"));
                    #endregion
                    #endregion
                });

                #region records criteria
                // The "set" lists are taken from the "sel" lists when the task finishes and drive
                // every later results rebuild.
                setIncentiveProgramList = ValneVo.getNewList<IncentiveProgram>(selIncentiveProgramList);
                setMeasureSpecList = ValneVo.getNewList<normeto.libs.MU.MeaningfulUseMeasureSpec>(selMeasureSpecList);
                this.entityColl = procWrap.EntityColl;
                #endregion

                // Called outside the UI-thread block; the rebuild marshals its own control access.
                resultTP_reload();
            }
        }

        /// <summary>
        /// Rebuilds the results tab; the tab currently has only the all-patients list.
        /// </summary>
        private void resultTP_reload()
        {
            resultTpAllPatientsTpStandardResultLV_reload();
        }

        #region resultTpAllPatientsTpStandardResultLV
        /// <summary>
        /// Builds an indented outline with four spaces per level: measure, then program, then
        /// entity rows each followed by Numerator, Denominator and Percentage. Attestation programs
        /// nest locations (level 2) with their providers (level 4); the two exclusion programs list
        /// providers directly (level 2). For example, one measure, one attestation program and two
        /// locations with one provider each give 1 + 1 + 2 × (4 + 4) = 18 rows.
        /// </summary>
        private void resultTpAllPatientsTpStandardResultLV_reload()
        {
            // The list is cleared first, so an early return below leaves it empty rather than
            // showing stale rows.
            UIHelper.UIThreadInvokeSync(this, delegate { resultTpAllPatientsTpStandardResultLV.Items.Clear(); });
            // Nothing is drawn before a calculation has finished or when no program was ticked at
            // that time.
            if (this.entityColl == null || !ValneVo.NotNullOrEmpty<IncentiveProgram>(setIncentiveProgramList)) return;
            List<ListViewItem> lviList = null;
            ListViewItem lvi = null;
            ListViewItem.ListViewSubItem lvsi = null;
            string[] subItemStrAry = null;

            // Measure groups follow the order of setMeasureSpecList, which is the order of the
            // ticked rows.
            foreach (normeto.libs.MU.MeaningfulUseMeasureSpec measureSpec in setMeasureSpecList)
            {
                #region measure
                subItemStrAry = new string[2];
                subItemStrAry[0] = measureSpec.MeasureTypeProp.Value.GetEnumDescription();
                lvi = new ListViewItem(subItemStrAry);
                // UseItemStyleForSubItems is turned off so the bold font set on the first cell
                // takes effect; the same is done for every row below.
                lvi.UseItemStyleForSubItems = false;
                lvsi = lvi.SubItems[0];
                lvsi.Font = new Font("Arial", 10.0F, FontStyle.Bold);
                ValneVo.Add<ListViewItem>(ref lviList, lvi);
                #endregion
                foreach (IncentiveProgram incentiveProgram in setIncentiveProgramList)
                {
                    #region program
                    // Programs the measure does not support get no header and no rows under this
                    // measure.
                    if (!measureSpec.getSupportedIncentiveProgramList().Where((i) => i.Equals(incentiveProgram)).Any()) continue;
                    subItemStrAry = new string[2];
                    subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 1), incentiveProgram.GetEnumDescription());
                    lvi = new ListViewItem(subItemStrAry);
                    lvi.UseItemStyleForSubItems = false;
                    lvsi = lvi.SubItems[0];
                    lvsi.Font = new Font("Arial", 10.0F, FontStyle.Bold);
                    ValneVo.Add<ListViewItem>(ref lviList, lvi);
                    #region ATESTATION PROGRAMS
                    // Only the two attestation programs get the per-location breakdown with
                    // providers nested under each location.
                    if (incentiveProgram.Equals(IncentiveProgram.Eh_Ep_AttestationProgram) ||
                        incentiveProgram.Equals(IncentiveProgram.Eh_AttestationProgram))
                    {
                        foreach (Location location in this.entityColl.locationList)
                        {
                            #region location
                            #region location name
                            // The location's display name and id come from allLocIdSortedList,
                            // matched on the result entity's id.
                            NORMETOLocation loc = allLocIdSortedList.Where(l => l.locid == location.id).FirstOrDefault();
                            #endregion
                            #region results
                            // First takes the result for this measure type, then within it the
                            // result for this program; its counts fill the rows below.
                            MeasureResult<IncentiveProgramMeasureResult> measureResult = location.result.measureResultColl.list.Where(m => m.measureType.Equals(measureSpec.MeasureTypeProp.Value)).FirstOrDefault();
                            IncentiveProgramMeasureResult incentiveProgramMeasureResult = measureResult.incentiveProgramMeasureResultList.Where(m => m.incentiveProgram.Equals(incentiveProgram)).FirstOrDefault();
                            #endregion
                            #region name
                            subItemStrAry = new string[2];
                            StringBuilder sb = new StringBuilder(NORMETOString.repeat("    ", 2));
                            // Header text is "(locid) name - TIN: value", with the "Location #"
                            // fallback for an empty name and "NOT SET" for an empty TIN.
                            sb.Append("(").Append(loc.locid).Append(") ");
                            string locName = loc.name;
                            if (string.IsNullOrEmpty(locName)) locName = string.Concat("Location #", loc.locid.ToString());
                            sb.Append(locName);
                            sb.Append(" - TIN: ");
                            string plainTaxId = comp.getPlainTaxId(loc.locid);
                            if (!string.IsNullOrEmpty(plainTaxId)) sb.Append(plainTaxId); else sb.Append("NOT SET");
                            subItemStrAry[0] = sb.ToString();
                            lvi = new ListViewItem(subItemStrAry);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Bold);
                            // Entity header rows carry {entity, measure result, program result} as
                            // Tag, and numerator and denominator rows add their MeasurePortion.
                            // Percentage rows have no Tag, so double-clicking them does nothing.
                            lvi.Tag = new object[] { location, measureResult, incentiveProgramMeasureResult };
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                            #endregion
                            #region numerator
                            subItemStrAry = new string[2];
                            subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 3), MeasurePortion.Numerator.GetEnumDescription());
                            subItemStrAry[1] = incentiveProgramMeasureResult.numeratorCount.ToString();
                            lvi = new ListViewItem(subItemStrAry);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvi.Tag = new object[] { location, measureResult, incentiveProgramMeasureResult, MeasurePortion.Numerator };
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                            #endregion
                            #region denominator
                            subItemStrAry = new string[2];
                            subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 3), MeasurePortion.Denominator.GetEnumDescription());
                            subItemStrAry[1] = incentiveProgramMeasureResult.denominatorCount.ToString();
                            lvi = new ListViewItem(subItemStrAry);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvi.Tag = new object[] { location, measureResult, incentiveProgramMeasureResult, MeasurePortion.Denominator };
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                            #endregion
                            #region percentage
                            subItemStrAry = new string[2];
                            subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 3), "Percentage");
                            // The percentage text comes from getPercentageStr on the program
                            // result, not from the two counts above.
                            subItemStrAry[1] = incentiveProgramMeasureResult.getPercentageStr();
                            lvi = new ListViewItem(subItemStrAry);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                            #endregion
                            #endregion

                            // Providers listed under a location come from that location's own
                            // providerList, so a provider appears under each location that holds
                            // it.
                            foreach (Provider provider in location.providerList)
                            {
                                #region doctor name
                                // Provider rows show the Employee found by empid in
                                // allDocEmpIdSortedList.
                                Employee emp = allDocEmpIdSortedList.Where(e => e.empid == provider.id).FirstOrDefault();
                                #endregion
                                #region results
                                MeasureResult<IncentiveProgramMeasureResult> measureResult_2 = provider.result.measureResultColl.list.Where(m => m.measureType.Equals(measureSpec.MeasureTypeProp.Value)).FirstOrDefault();
                                IncentiveProgramMeasureResult incentiveProgramMeasureResult_2 = measureResult_2.incentiveProgramMeasureResultList.Where(m => m.incentiveProgram.Equals(incentiveProgram)).FirstOrDefault();
                                #endregion
                                #region name
                                subItemStrAry = new string[2];
                                StringBuilder sb_2 = new StringBuilder(NORMETOString.repeat("    ", 4));
                                // Header text is "(empid) name - NPI: value", with "NOT SET" when
                                // the NPI is empty.
                                sb_2.Append("(").Append(emp.empid).Append(") ").Append(emp.getProName()).Append(" - NPI: ");
                                string npi = emp.npi;
                                if (!string.IsNullOrEmpty(npi)) sb_2.Append(npi); else sb_2.Append("NOT SET");
                                subItemStrAry[0] = sb_2.ToString(); ;
                                lvi = new ListViewItem(subItemStrAry);
                                lvi.UseItemStyleForSubItems = false;
                                lvsi = lvi.SubItems[0];
                                lvsi.Font = new Font("Arial", 10.0F, FontStyle.Bold);
                                lvi.Tag = new object[] { provider, measureResult_2, incentiveProgramMeasureResult_2 };
                                ValneVo.Add<ListViewItem>(ref lviList, lvi);
                                #endregion
                                #region numerator
                                subItemStrAry = new string[2];
                                subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 5), MeasurePortion.Numerator.GetEnumDescription());
                                subItemStrAry[1] = incentiveProgramMeasureResult_2.numeratorCount.ToString();
                                lvi = new ListViewItem(subItemStrAry);
                                lvi.UseItemStyleForSubItems = false;
                                lvsi = lvi.SubItems[0];
                                lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                                lvsi = lvi.SubItems[1];
                                lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                                lvi.Tag = new object[] { provider, measureResult_2, incentiveProgramMeasureResult_2, MeasurePortion.Numerator };
                                ValneVo.Add<ListViewItem>(ref lviList, lvi);
                                #endregion
                                #region denominator
                                subItemStrAry = new string[2];
                                subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 5), MeasurePortion.Denominator.GetEnumDescription());
                                subItemStrAry[1] = incentiveProgramMeasureResult_2.denominatorCount.ToString();
                                lvi = new ListViewItem(subItemStrAry);
                                lvi.UseItemStyleForSubItems = false;
                                lvsi = lvi.SubItems[0];
                                lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                                lvsi = lvi.SubItems[1];
                                lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                                lvi.Tag = new object[] { provider, measureResult_2, incentiveProgramMeasureResult_2, MeasurePortion.Denominator };
                                ValneVo.Add<ListViewItem>(ref lviList, lvi);
                                #endregion
                                #region percentage
                                subItemStrAry = new string[2];
                                subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 5), "Percentage");
                                subItemStrAry[1] = incentiveProgramMeasureResult_2.getPercentageStr();
                                lvi = new ListViewItem(subItemStrAry);
                                lvi.UseItemStyleForSubItems = false;
                                lvsi = lvi.SubItems[0];
                                lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                                lvsi = lvi.SubItems[1];
                                lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                                ValneVo.Add<ListViewItem>(ref lviList, lvi); 
                                #endregion
                            }
                        }
                    }
                    #endregion
                    #region MEDAPPSUCCESS PROGRAMS
                    // The two exclusion programs list every provider in entityColl.providerList
                    // directly under the program, two indent levels in, with no location rows.
                    if (incentiveProgram.Equals(IncentiveProgram.Ep_AccountableCareCommunityExclusion) ||
                        incentiveProgram.Equals(IncentiveProgram.Ep_MedicaidOfficePracticeExclusion))
                    {
                        foreach (Provider provider in this.entityColl.providerList)
                        {
                            #region doctor name
                            Employee emp = allDocEmpIdSortedList.Where(e => e.empid == provider.id).FirstOrDefault();
                            #endregion
                            #region results
                            MeasureResult<IncentiveProgramMeasureResult> measureResult = provider.result.measureResultColl.list.Where(m => m.measureType.Equals(measureSpec.MeasureTypeProp.Value)).FirstOrDefault();
                            IncentiveProgramMeasureResult incentiveProgramMeasureResult = measureResult.incentiveProgramMeasureResultList.Where(m => m.incentiveProgram.Equals(incentiveProgram)).FirstOrDefault();
                            #endregion
                            #region name
                            subItemStrAry = new string[2];
                            StringBuilder sb = new StringBuilder(NORMETOString.repeat("    ", 2));
                            sb.Append("(").Append(emp.empid).Append(") ").Append(emp.getProName()).Append(" - NPI: ");
                            string npi = emp.npi;
                            if (!string.IsNullOrEmpty(npi)) sb.Append(npi); else sb.Append("NOT SET");
                            subItemStrAry[0] = sb.ToString();
                            lvi = new ListViewItem(subItemStrAry);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Bold);
                            lvi.Tag = new object[] { provider, measureResult, incentiveProgramMeasureResult };
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                            #endregion
                            #region numerator
                            subItemStrAry = new string[2];
                            subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 3), MeasurePortion.Numerator.GetEnumDescription());
                            subItemStrAry[1] = incentiveProgramMeasureResult.numeratorCount.ToString();
                            lvi = new ListViewItem(subItemStrAry);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvi.Tag = new object[] { provider, measureResult, incentiveProgramMeasureResult, MeasurePortion.Numerator };
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                            #endregion
                            #region denominator
                            subItemStrAry = new string[2];
                            subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 3), MeasurePortion.Denominator.GetEnumDescription());
                            subItemStrAry[1] = incentiveProgramMeasureResult.denominatorCount.ToString();
                            lvi = new ListViewItem(subItemStrAry);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvi.Tag = new object[] { provider, measureResult, incentiveProgramMeasureResult, MeasurePortion.Denominator };
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                            #endregion
                            #region percentage
                            subItemStrAry = new string[2];
                            subItemStrAry[0] = string.Concat(NORMETOString.repeat("    ", 3), "Percentage");
                            subItemStrAry[1] = incentiveProgramMeasureResult.getPercentageStr();
                            lvi = new ListViewItem(subItemStrAry);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new Font("Arial", 10.0F, FontStyle.Regular);
                            ValneVo.Add<ListViewItem>(ref lviList, lvi);
                            #endregion
                        }
                    }
                    #endregion
                    #endregion
                }
            }
            // All rows are added in one AddRange on the UI thread and the columns are then resized
            // to fit them.
            if (ValneVo.NotNullOrEmpty<ListViewItem>(lviList))
            {
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    resultTpAllPatientsTpStandardResultLV.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
                    NORMETOListView.resizeColumns(resultTpAllPatientsTpStandardResultLV);
                });
            }
        }
        /// <summary>
        /// Uses the first selected row; rows without a Tag are ignored and a Tag that is not an
        /// object array throws. The array goes to the Get_Patient_Results task with the stored
        /// entityColl, while the test-patient flag and increment are read again from the current
        /// controls.
        /// </summary>
        private void resultTpAllPatientsTpStandardResultLV_MouseDoubleClick(object sender, EventArgs e)
        {
            if (resultTpAllPatientsTpStandardResultLV.SelectedItems == null || resultTpAllPatientsTpStandardResultLV.SelectedItems.Count < 1) return;
            ListViewItem lvi = resultTpAllPatientsTpStandardResultLV.SelectedItems[0];
            if (lvi.Tag == null) return;
            if (!(lvi.Tag is object[])) throw new Exception();
            object[] objAry = (object[])lvi.Tag;
            NORMETOControl.enable(false, null, ctrlTypeList, this);

            #region DECLARE AND SHOW LOADING CONTROL
            loadingProgressCtrl = new normeto.opti.utilities.LoadingProgressCtrl();
            loadingProgressCtrl.Dock = DockStyle.Fill;
            this.Controls.Add(loadingProgressCtrl);
            loadingProgressCtrl.BringToFront();
            #endregion
            #region GET PAT LIST
            Calculator_Task.TaskData taskData = new Calculator_Task.TaskData(Calculator_Task.getPatientResults, Calculator_Task.taskCompleted, Calculator_Task.Task.Get_Patient_Results, includeTestPatientsCB.Checked, entityColl, objAry, (int)criteriaTp_numberOfPatientsToPullNud.Value, true, new List<object>() { loadingProgressCtrl }, resultTpAllPatientsTpStandardResultLV_MouseDoubleClick_complete);
            Proc.runTask(taskData);
            #endregion
        }

        /// <summary>
        /// Same cleanup as calculate_complete on both paths. On success a new
        /// repPage_MU_2018_patList opens with the task's patient list, program and measure spec;
        /// the program is read with .Value from the task's IncentiveProgram.
        /// </summary>
        private void resultTpAllPatientsTpStandardResultLV_MouseDoubleClick_complete(Calculator_Task.TaskData procWrap)
        {
            if (procWrap == null) throw new Exception();
            if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
            {
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    this.Controls.Remove(loadingProgressCtrl);
                    VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);

                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
                });
            }
            else UIHelper.UIThreadInvokeSync(this, delegate
            {
                NORMETOControl.enable(true, null, ctrlTypeList, this);
                this.Controls.Remove(loadingProgressCtrl);
                VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);

                repPage_MU_2018_patList repPage = new repPage_MU_2018_patList(procWrap.patientIdentList, procWrap.IncentiveProgram.Value, procWrap.MeasureSpec);
                repPage.Show();
            });
        }

        /// <summary>
        /// Prints the title label, the period label and the results list through CNIPrinter, using
        /// the current location's logo and invoice view at a 0.85 scale. Output happens only when
        /// Admin.getPrinterSettings returns settings: getPrintPreview chooses between the preview
        /// dialog and printing directly. An InvalidPrinterException shows the printer message box.
        /// </summary>
        private void resultTp_allPatientsTp_printReportBtn_Click(object sender, EventArgs e)
        {
            try
            {
                #region Export Contents To Printer
                this.AutoScrollPosition = new System.Drawing.Point(0, 0);
                CNIPrinter cniPrinter = null;
                PrintDocument printDocument = new PrintDocument();
                printDocument.DocumentName = "GarteLix - Meaningful Use Report";
                cniPrinter = new CNIPrinter(null, NORMETOAdmin.Admin.getCompLogo(NORMETOAdmin.Admin.locid), 0.85f, NORMETOAdmin.Admin.getInvoiceView(NORMETOAdmin.Admin.locid), false);
                cniPrinter.ct.Add(muReport_lbl);
                cniPrinter.ct.Add(criteriaTpReportingPeriod_2_lbl);
                cniPrinter.ct.Add(resultTpAllPatientsTpStandardResultLV);
                printDocument.PrintPage += new PrintPageEventHandler(cniPrinter.print_PrintPage);
                PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
                printPreviewDialog.Document = printDocument;
                printPreviewDialog.FormBorderStyle = FormBorderStyle.Fixed3D;
                // The preview dialog opens at (20, 20) with the form's current width and height.
                printPreviewDialog.SetBounds(20, 20, Width, Height);
                PrinterSettings thePrinterSettings = NORMETOAdmin.Admin.getPrinterSettings();
                if (thePrinterSettings != null)
                {
                    printDocument.PrinterSettings = thePrinterSettings;
                    printDocument.DefaultPageSettings = thePrinterSettings.DefaultPageSettings;
                    if (NORMETOAdmin.Admin.getPrintPreview())
                    {
                        printPreviewDialog.ShowDialog();
                    }
                    else
                    {
                        printDocument.Print();
                    }
                }
                #endregion
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
