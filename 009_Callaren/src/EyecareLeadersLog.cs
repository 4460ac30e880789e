/*
 * Shows one reusable message-log window that lists HL7 import/export records from one of two
 * backends, chosen by Mode. The window has a checkbox filter, a date range, a search box and
 * 100-row paging. show creates or re-shows the single instance under mainFormLockObj, sets its
 * mode and calls init, which rebuilds the filter list and then either displays a list handed in by
 * the caller or calls load. load reads the filter state on the UI thread, disables the controls
 * behind a LoadingProgressCtrl overlay and starts an asynchronous backend task. The matching
 * load_complete_* callback removes the overlay and calls msg_lv_reload, which renders the current
 * page of hl7RecListCont. Closing the window only hides it, so containers and paging indices
 * survive until clear closes it for real.
 */
using VelteRix;
using normeto.libs;
using static normeto.libs.EyecareLeadersSystem;
using normeto.libs.Import;
using static normeto.libs.MI7System;
using DORSAREN;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Media.Effects;

namespace Callaren {
    public partial class EyecareLeadersLog : Form {
        /// <summary>
        /// Mode chooses the window title, whether the Not Imported filter exists, which backend
        /// task load runs, and which patient ID field getHl7RecLvi matches on.
        /// </summary>
        public enum Mode {
            EyecareLeadersXiMedicalWare,
            EClinicalWorksXMI7,
        }

        /// <summary>
        /// Page size for msg_lv; forwardBtn_Click and backwardBtn_Click move the displayed index
        /// window by this many records.
        /// </summary>
        private static int maxMsgDisplayCount = 100;
        /// <summary>
        /// Shared by show and clear, and passed to the single instance as its lockObj, so
        /// this_FormClosing hides the form under the same lock.
        /// </summary>
        private static readonly object mainFormLockObj = new object();
        /// <summary>
        /// The single instance that show reuses; only clear sets it back to null.
        /// </summary>
        private static EyecareLeadersLog mainForm = null;
        /// <summary>
        /// Control types that NORMETOControl.enable switches off while a backend task runs and back
        /// on when the task completes.
        /// </summary>
        private static List<Type> ctrlTypeList = new List<Type>() { typeof(TabControl), typeof(ComboBox), typeof(ListView), typeof(TextBox), typeof(Button), typeof(CheckBox), typeof(RadioButton), typeof(DateTimePicker) };

        //
        // Static Methods

        public static void show(Mode mode, List<hl7_record> hl7RecList = null, List<Patient> patIdSortedList = null) {
            // Opens the log in the given mode, creating the form on the first call and re-showing
            // it afterwards. Both paths run init, so a caller list replaces what is displayed and
            // a null list triggers a fresh backend load. The whole sequence runs under
            // mainFormLockObj, so concurrent calls and clear cannot interleave.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            lock (mainFormLockObj) {
                if (mainForm == null) {
                    // The form is built and shown synchronously on the main page's UI thread, so
                    // mainForm is assigned before the next line reads it.
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                        mainForm = new EyecareLeadersLog(mainFormLockObj);
                        mainForm.Show();
                    });
                    // mode is set after construction because the private constructor does not call
                    // init; init then uses mode for the title and the filter items.
                    mainForm.mode = mode;
                    mainForm.init(hl7RecList, patIdSortedList);
                }
                else {
                    normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                        // The form may have been hidden by this_FormClosing or minimized; both are
                        // undone before it is raised.
                        mainForm.Visible = true;
                        if (mainForm.WindowState.Equals(FormWindowState.Minimized)) mainForm.WindowState = FormWindowState.Normal;
                        mainForm.BringToFront();
                    });
                    mainForm.mode = mode;
                    mainForm.init(hl7RecList, patIdSortedList);
                }
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        public static void clear() {
            // Closes the shared window for real and drops the reference, so the next show builds a
            // new form.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            normeto.opti.utilities.UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, () => {
                lock (mainFormLockObj) {
                    if (mainForm == null) return;
                    // Without unhooking this_FormClosing first, Close would be cancelled and the
                    // form merely hidden.
                    mainForm.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this_FormClosing);
                    mainForm.Close();
                    mainForm = null;
                }
            });
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        //
        // Constructors

        private object lockObj;
        /// <summary>
        /// Set when init displays a caller-supplied list. The next backend load then starts from
        /// fresh containers instead of the external data.
        /// </summary>
        private bool lastLoadWasExternal = false;
        private Mode mode;
        /// <summary>
        /// Records for the current filter; a backend task fills it and msg_lv_reload pages through
        /// its list.
        /// </summary>
        public hl7_record.ListContainer hl7RecListCont;
        public List<string> uniquePatientIdList;
        /// <summary>
        /// Patients searched in getHl7RecLvi to fill the local-patient column; replaced by the
        /// caller's list when one is passed to init.
        /// </summary>
        public List<Patient> patIdSortedList;
        /// <summary>
        /// Overlay shown over the form while a task runs; each completion callback removes and
        /// disposes the current one.
        /// </summary>
        private LoadingProgressCtrl loadingProgressCtrl;

        /// <summary>
        /// Creates a private lock object and calls init at once. mode still holds its default, the
        /// first member EyecareLeadersXiMedicalWare, so this path loads in that mode.
        /// </summary>
        public EyecareLeadersLog() {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            lockObj = new object();
            InitializeComponent();
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this_FormClosing);
            hl7RecListCont = new hl7_record.ListContainer();
            uniquePatientIdList = new List<string>();
            patIdSortedList = new List<Patient>();

            // Gives the detail control a back-reference to this form.
            adtImportUserCtrl.parentForm = this;

            // The default date range is the last seven days up to now; whether each bound is used
            // depends on startDateCb and endDateCb.
            DateTime now = NORMETOClock.getNow();
            startDateDtp.Value = now.AddDays(-7);
            endDateDtp.Value = now;

            this.init();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Used by show. It shares the caller's lock, or makes a new one when given null, and
        /// leaves init to show, which sets mode first.
        /// </summary>
        private EyecareLeadersLog(object lockObj) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (lockObj != null) this.lockObj = lockObj;
            else this.lockObj = new object();
            InitializeComponent();
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this_FormClosing);
            hl7RecListCont = new hl7_record.ListContainer();
            uniquePatientIdList = new List<string>();
            patIdSortedList = new List<Patient>();
            adtImportUserCtrl.parentForm = this;

            DateTime now = NORMETOClock.getNow();
            startDateDtp.Value = now.AddDays(-7);
            endDateDtp.Value = now;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Static so that clear can unhook the same delegate; it ignores senders that are not this
        /// form type.
        /// </summary>
        private static void this_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if ((sender == null) || !(sender is EyecareLeadersLog)) {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end(1)"));
                return;
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "e.Cancel = true;"));
            // Cancelling the close and hiding the form instead keeps the single instance and its
            // loaded data for the next show.
            e.Cancel = true;
            EyecareLeadersLog evpLogForm = (EyecareLeadersLog)sender;
            lock (evpLogForm.lockObj) {
                ((EyecareLeadersLog)sender).Visible = false;
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end(2)"));
        }

        //
        // Methods

        public enum FilterOptions {
            /// <summary>
            /// Each filter item's text comes from these Description attributes through
            /// MeldeVo.GetEnumDescription, and its Tag holds the value. load maps every option
            /// except Not_Imported to an hl7_record_type; Not_Imported drives the imported flag
            /// instead.
            /// </summary>
            [Description("Not Imported")]
            Not_Imported,
            [Description("ADT A04 Import - Register Patient")]
            ADT_A04_Import_Register_Patient,
            [Description("ADT A08 Import - Update Patient")]
            ADT_A08_Import_Update_Patient,
            [Description("SIU S12 Import - Appointment Booking")]
            SIU_S12_Import_Appointment_Booking,
            [Description("SIU S13 Import - Appointment Rescheduling")]
            SIU_S13_Import_Appointment_Rescheduling,
            [Description("SIU S14 Import - Appointment Modification")]
            SIU_S14_Import_Appointment_Modification,
            [Description("SIU S15 Import - Appointment Cancellation")]
            SIU_S15_Import_Appointment_Cancellation,
            [Description("SIU S17 Import - Appointment Deletion")]
            SIU_S17_Import_Appointment_Deletion,
            [Description("ZMS Z01 Import - New Spec/CL Rx")]
            ZMS_Z01_Import_New_Spec_ClRx,
            [Description("ZMS Z02 Import - Update Spec/CL Rx")]
            ZMS_Z02_Import_Update_Spec_ClRx,
            [Description("DFT P03 Export - Invoice")]
            DFT_P03_Export_Invoice,
        };

        /// <summary>
        /// Direct references to the filter items, rebuilt by every filter_lv_load, so load and
        /// filter_lv_ItemChecked can read and set checks without searching filter_lv.
        /// Not_Imported_lvi is assigned only in EClinicalWorksXMI7 mode.
        /// </summary>
        ListViewItem Not_Imported_lvi;
        ListViewItem ADT_A04_Import_Register_Patient_lvi;
        ListViewItem ADT_A08_Import_Update_Patient_lvi;
        ListViewItem SIU_S12_Import_Appointment_Booking_lvi;
        ListViewItem SIU_S13_Import_Appointment_Rescheduling_lvi;
        ListViewItem SIU_S14_Import_Appointment_Modification_lvi;
        ListViewItem SIU_S15_Import_Appointment_Cancellation_lvi;
        ListViewItem SIU_S17_Import_Appointment_Deletion_lvi;
        ListViewItem ZMS_Z01_Import_New_Spec_ClRx_lvi;
        ListViewItem ZMS_Z02_Import_Update_Spec_ClRx_lvi;
        ListViewItem DFT_P03_Export_Invoice_lvi;

        /// <summary>
        /// Rebuilds the filter checklist with every item checked. The handler is detached first, so
        /// clearing and adding items does not run filter_lv_ItemChecked partway through.
        /// </summary>
        private void filter_lv_load() {
            filter_lv.ItemChecked -= filter_lv_ItemChecked;
            filter_lv.Items.Clear();

            ListViewItem lvi = null;
            List<ListViewItem> lviList = new List<ListViewItem>();

            // Only the Mi7 task takes an imported flag, so only that mode offers Not Imported.
            if (mode.Equals(Mode.EClinicalWorksXMI7)) {
                lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.Not_Imported) });
                lvi.Tag = FilterOptions.Not_Imported;
                Not_Imported_lvi = lvi;
                lvi.Checked = true;
                lviList.Add(lvi);
            }

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.ADT_A04_Import_Register_Patient) });
            lvi.Tag = FilterOptions.ADT_A04_Import_Register_Patient;
            ADT_A04_Import_Register_Patient_lvi = lvi;
            lvi.Checked = true;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.ADT_A08_Import_Update_Patient) });
            lvi.Tag = FilterOptions.ADT_A08_Import_Update_Patient;
            ADT_A08_Import_Update_Patient_lvi = lvi;
            lvi.Checked = true;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.SIU_S12_Import_Appointment_Booking) });
            lvi.Tag = FilterOptions.SIU_S12_Import_Appointment_Booking;
            SIU_S12_Import_Appointment_Booking_lvi = lvi;
            lvi.Checked = true;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.SIU_S13_Import_Appointment_Rescheduling) });
            lvi.Tag = FilterOptions.SIU_S13_Import_Appointment_Rescheduling;
            SIU_S13_Import_Appointment_Rescheduling_lvi = lvi;
            lvi.Checked = true;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.SIU_S14_Import_Appointment_Modification) });
            lvi.Tag = FilterOptions.SIU_S14_Import_Appointment_Modification;
            SIU_S14_Import_Appointment_Modification_lvi = lvi;
            lvi.Checked = true;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.SIU_S15_Import_Appointment_Cancellation) });
            lvi.Tag = FilterOptions.SIU_S15_Import_Appointment_Cancellation;
            SIU_S15_Import_Appointment_Cancellation_lvi = lvi;
            lvi.Checked = true;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.SIU_S17_Import_Appointment_Deletion) });
            lvi.Tag = FilterOptions.SIU_S17_Import_Appointment_Deletion;
            lvi.Checked = true;
            SIU_S17_Import_Appointment_Deletion_lvi = lvi;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.ZMS_Z01_Import_New_Spec_ClRx) });
            lvi.Tag = FilterOptions.ZMS_Z01_Import_New_Spec_ClRx;
            lvi.Checked = true;
            ZMS_Z01_Import_New_Spec_ClRx_lvi = lvi;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.ZMS_Z02_Import_Update_Spec_ClRx) });
            lvi.Tag = FilterOptions.ZMS_Z02_Import_Update_Spec_ClRx;
            ZMS_Z02_Import_Update_Spec_ClRx_lvi = lvi;
            lvi.Checked = true;
            lviList.Add(lvi);

            lvi = new ListViewItem(new string[] { MeldeVo.GetEnumDescription(FilterOptions.DFT_P03_Export_Invoice) });
            lvi.Tag = FilterOptions.DFT_P03_Export_Invoice;
            DFT_P03_Export_Invoice_lvi = lvi;
            lvi.Checked = true;
            lviList.Add(lvi);

            // In Mi7 mode the invoice item starts unchecked. Traced with init's follow-up call to
            // filter_lv_ItemChecked: Not Imported is checked, so startDateCb and endDateCb are
            // cleared too. The first load then asks for unimported messages with no date bounds
            // and no invoices.
            if (mode.Equals(Mode.EClinicalWorksXMI7)) {
                Not_Imported_lvi.Checked =
                ADT_A04_Import_Register_Patient_lvi.Checked =
                ADT_A08_Import_Update_Patient_lvi.Checked =
                SIU_S12_Import_Appointment_Booking_lvi.Checked =
                SIU_S13_Import_Appointment_Rescheduling_lvi.Checked =
                SIU_S14_Import_Appointment_Modification_lvi.Checked =
                SIU_S15_Import_Appointment_Cancellation_lvi.Checked =
                SIU_S17_Import_Appointment_Deletion_lvi.Checked =
                    ZMS_Z01_Import_New_Spec_ClRx_lvi.Checked =
                    ZMS_Z02_Import_Update_Spec_ClRx_lvi.Checked =
                true;
                DFT_P03_Export_Invoice_lvi.Checked = false;
            }

            // The items are added as one range after all checks are set, and the handler is
            // reattached afterwards, so setup raises no ItemChecked handling.
            filter_lv.Items.AddRange(lviList.ToArray());
            filter_lv.ItemChecked += filter_lv_ItemChecked;
        }

        /// <summary>
        /// Resets the filter for the current mode, then either shows the caller's records directly
        /// or queries the backend. show calls it each time the window is opened.
        /// </summary>
        private void init(List<hl7_record> hl7RecList = null, List<Patient> patIdSortedList = null) {
            string formTitle = "Eyecare Leaders / iMedicWare - Import/Export Log";
            if (mode.Equals(Mode.EClinicalWorksXMI7)) formTitle = "eClinicalWorks / Mi7 - Import/Export Log";
            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
            () => {
                this.Text = formTitle;
                filter_lv_load();
                // Applies the Not Imported linkage rules to the freshly built items. Null
                // arguments are fine because the handler reads only this form's fields.
                filter_lv_ItemChecked(null, null);
            });
            // A caller-supplied list is displayed as is, without a backend query;
            // uniquePatientIdList is set to null on this path.
            if (hl7RecList != null) {
                hl7RecListCont = new hl7_record.ListContainer();
                hl7RecListCont.list = hl7RecList;
                this.patIdSortedList = patIdSortedList;
                uniquePatientIdList = null;
                msg_lv_reload(true);
                lastLoadWasExternal = true;
            }
            else {
                // After external data was shown, new empty containers are made, so the backend
                // task neither starts from nor adds to that data.
                if (lastLoadWasExternal) {
                    hl7RecListCont = new hl7_record.ListContainer();
                    uniquePatientIdList = new List<string>();
                    this.patIdSortedList = new List<Patient>();
                    lastLoadWasExternal = false;
                }

                load();
            }
        }

        /// <summary>
        /// Collects the filter on the UI thread, blocks the form behind a progress overlay and
        /// starts an asynchronous retrieve task for the current mode. The task reports back through
        /// load_complete_ecl or load_complete_mi7.
        /// </summary>
        private void load() {
            // hl7RecordTypeList starts null and is passed by ref to ValneVo.Add for each checked
            // type. Each date bound stays null when its checkbox is unchecked.
            List<hl7_record.hl7_record_type> hl7RecordTypeList = null;
            DateTime? startDate = null;
            DateTime? endDate = null;
            bool imported = false;
            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                // Not_Imported is not part of this test. If every message type is unchecked, all
                // are checked again, so an empty type selection queries every type rather than
                // none.
                if (!ADT_A04_Import_Register_Patient_lvi.Checked & !ADT_A08_Import_Update_Patient_lvi.Checked &
                    !SIU_S12_Import_Appointment_Booking_lvi.Checked & !SIU_S13_Import_Appointment_Rescheduling_lvi.Checked &
                    !SIU_S14_Import_Appointment_Modification_lvi.Checked & !SIU_S15_Import_Appointment_Cancellation_lvi.Checked &
                    !SIU_S17_Import_Appointment_Deletion_lvi.Checked &
                    !ZMS_Z01_Import_New_Spec_ClRx_lvi.Checked & !ZMS_Z02_Import_Update_Spec_ClRx_lvi.Checked &
                    !DFT_P03_Export_Invoice_lvi.Checked) {
                    ADT_A04_Import_Register_Patient_lvi.Checked =
                    ADT_A08_Import_Update_Patient_lvi.Checked =
                    SIU_S12_Import_Appointment_Booking_lvi.Checked =
                    SIU_S13_Import_Appointment_Rescheduling_lvi.Checked =
                    SIU_S14_Import_Appointment_Modification_lvi.Checked =
                    SIU_S15_Import_Appointment_Cancellation_lvi.Checked =
                    SIU_S17_Import_Appointment_Deletion_lvi.Checked =
                        ZMS_Z01_Import_New_Spec_ClRx_lvi.Checked =
                        ZMS_Z02_Import_Update_Spec_ClRx_lvi.Checked =
                        DFT_P03_Export_Invoice_lvi.Checked = true;
                }
                // Controls stay disabled until a completion callback calls enable(true, ...).
                NORMETOControl.enable(false, null, ctrlTypeList, this);
                loadingProgressCtrl = new LoadingProgressCtrl();
                loadingProgressCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                Controls.Add(loadingProgressCtrl);
                loadingProgressCtrl.BringToFront();
                if (ADT_A04_Import_Register_Patient_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Register_Patient);
                if (ADT_A08_Import_Update_Patient_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Update_Patient_Data);
                if (SIU_S12_Import_Appointment_Booking_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Appointment_Booking);
                if (SIU_S13_Import_Appointment_Rescheduling_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Appointment_Rescheduling);
                if (SIU_S14_Import_Appointment_Modification_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Appointment_Modification);
                if (SIU_S15_Import_Appointment_Cancellation_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Appointment_Cancellation);
                if (SIU_S17_Import_Appointment_Deletion_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Appointment_Deletion);
                if (ZMS_Z01_Import_New_Spec_ClRx_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Rx_New);
                if (ZMS_Z02_Import_Update_Spec_ClRx_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.Rx_Update);
                if (DFT_P03_Export_Invoice_lvi.Checked) ValneVo.Add(ref hl7RecordTypeList, hl7_record.hl7_record_type.PostDetailFinancialTransaction);
                if (startDateCb.Checked) startDate = startDateDtp.Value;
                if (endDateCb.Checked) endDate = endDateDtp.Value;
                // imported is used only by the Mi7 task; with Not Imported checked it is false.
                if (mode.Equals(Mode.EClinicalWorksXMI7)) imported = !Not_Imported_lvi.Checked;
            });

            // The containers and filter values are handed to the task. msg_lv_reload reads
            // hl7RecListCont once the completion callback runs.
            if (mode.Equals(Mode.EyecareLeadersXiMedicalWare)) {
                normeto.libs.EyecareLeadersSystem.Task ecl = new normeto.libs.EyecareLeadersSystem.Task(true);
                normeto.libs.EyecareLeadersSystem.Task.TaskData taskData = new normeto.libs.EyecareLeadersSystem.Task.TaskData(normeto.libs.EyecareLeadersSystem.Task.retrieveHl7Records, normeto.libs.EyecareLeadersSystem.Task.taskCompleted, normeto.libs.EyecareLeadersSystem.Task.TaskType.RetrieveHl7Records, hl7RecListCont, uniquePatientIdList, patIdSortedList, hl7RecordTypeList, startDate, endDate, search_tb.Text, load_complete_ecl, new List<object>() { loadingProgressCtrl });
                taskData.async = true;
                ecl.runTask(taskData);
            }
            else if (mode.Equals(Mode.EClinicalWorksXMI7)) {
                normeto.libs.MI7System.Task mi7 = new normeto.libs.MI7System.Task(true);
                normeto.libs.MI7System.Task.TaskData taskData = new normeto.libs.MI7System.Task.TaskData(normeto.libs.MI7System.Task.retrieveHl7Records, normeto.libs.MI7System.Task.taskCompleted, normeto.libs.MI7System.Task.TaskType.RetrieveHl7Records, hl7RecListCont, uniquePatientIdList, patIdSortedList, hl7RecordTypeList, startDate, endDate, imported, search_tb.Text, load_complete_mi7, new List<object>() { loadingProgressCtrl });
                taskData.async = true;
                mi7.runTask(taskData);
            }
        }

        /// <summary>
        /// Completion callback for the Eyecare Leaders retrieve task; a null argument throws. On a
        /// fatal error it re-enables the form, removes the overlay and shows the error text,
        /// leaving the list untouched. Otherwise it removes the overlay and shows the first page of
        /// the new results.
        /// </summary>
        private void load_complete_ecl(normeto.libs.EyecareLeadersSystem.Task.TaskData procWrap) {
            if (procWrap == null) throw new Exception();

            if ((procWrap.errorTracker != null) && procWrap.errorTracker.ContainsFatalError) {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);

                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
                });
            }
            else {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                });

                // resetDisplayRange is true so paging restarts at the first record, since the
                // result set was replaced.
                msg_lv_reload(true);
            }
        }

        /// <summary>
        /// Same flow as load_complete_ecl, for the Mi7 retrieve task.
        /// </summary>
        private void load_complete_mi7(normeto.libs.MI7System.Task.TaskData procWrap) {
            if (procWrap == null) throw new Exception();

            if ((procWrap.errorTracker != null) && procWrap.errorTracker.ContainsFatalError) {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
                });
            }
            else {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                });

                msg_lv_reload(true);
            }
        }

        /// <summary>
        /// Zero-based, inclusive bounds into hl7RecListCont for the rows currently in msg_lv; with
        /// no records the end index is -1.
        /// </summary>
        private int hl7RecListCont_displayedStartIndex;
        private int hl7RecListCont_displayedEndIndex;

        /// <summary>
        /// Replaces msg_lv's rows with the records between the displayed indices and refreshes the
        /// range text and paging buttons. When resetDisplayRange is true, the indices are first
        /// recomputed from the start.
        /// </summary>
        private void msg_lv_reload(bool resetDisplayRange) {

            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                adtImportUserCtrl.Visible = false;
                // SelectedIndexChanged is detached while rows are cleared and added, so it does
                // not fire for each change. The detail panel is hidden because its record is no
                // longer selected.
                msg_lv.SelectedIndexChanged -= msg_lv_SelectedIndexChanged;
                msg_lv.Items.Clear();
            });

            if (resetDisplayRange) {
                hl7RecListCont_displayedStartIndex = 0;
                int hl7RecListCont_count = hl7RecListCont.getCount();
                // Example with maxMsgDisplayCount 100: 250 records give indices 0..99, 40 records
                // give 0..39, and 0 records give 0..-1.
                if (hl7RecListCont_count < maxMsgDisplayCount) hl7RecListCont_displayedEndIndex = hl7RecListCont_count - 1;
                else hl7RecListCont_displayedEndIndex = maxMsgDisplayCount - 1;
            }

            List<hl7_record> hl7RecToDisplayList = null;
            // The count is end - start + 1, so 0..99 takes 100 records and 0..-1 takes none.
            if (hl7RecListCont != null)
                hl7RecToDisplayList = ValneVo.GetRange(hl7RecListCont.list, hl7RecListCont_displayedStartIndex, hl7RecListCont_displayedEndIndex - hl7RecListCont_displayedStartIndex + 1);
            List<ListViewItem> lviList = null;
            if (ValneVo.NotNullOrEmpty(hl7RecToDisplayList)) {
                foreach (var hl7Rec in hl7RecToDisplayList)
                    ValneVo.Add(ref lviList, getHl7RecLvi(hl7Rec));
            }
            // Rows are built before the single marshalled AddRange, so the list fills in one step.
            refreshMsgDisplayRangeUi();

            if (ValneVo.NotNullOrEmpty(lviList)) {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                    msg_lv.Items.AddRange(ValneVo.ToArray(lviList));
                });
            }

            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                msg_lv.SelectedIndexChanged += msg_lv_SelectedIndexChanged;
            });
        }

        /// <summary>
        /// Builds one row in msg_lv's column order: message patient ID, message type text, patient
        /// as given in the message, matched local patient, date and status. The record goes in Tag
        /// for the selection and double-click handlers. A null record returns null.
        /// </summary>
        private ListViewItem getHl7RecLvi(hl7_record hl7Rec) {
            if (hl7Rec == null) return null;
            string[] hl7RecLviStrArr = new string[6];
            Patient patIdPatient = new Patient();
            // The probe Patient carries only the message's patient ID, in the field the current
            // mode uses. That field's comparer finds the first matching patient in
            // patIdSortedList, or null.
            Patient isbPatient = null;
            if (mode.Equals(Mode.EyecareLeadersXiMedicalWare)) {
                patIdPatient.EyecareLeadersHl7PatientId = hl7Rec.patientId;
                isbPatient = ValneVo.SearchList_GetFirstMatching(patIdPatient, patIdSortedList, Patient.CompareEyecareLeadersHl7PatientId());
            }
            else if (mode.Equals(Mode.EClinicalWorksXMI7)) {
                patIdPatient.Mi7Hl7PatientId = hl7Rec.patientId;
                isbPatient = ValneVo.SearchList_GetFirstMatching(patIdPatient, patIdSortedList, Patient.CompareMi7Hl7PatientId());
            }
            hl7RecLviStrArr[0] = hl7Rec.patientId;

            StringBuilder msgPatSb = new StringBuilder();
            // The type text mirrors the FilterOptions descriptions; any other type shows "Unknown
            // Message Type".
            if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Register_Patient)) msgPatSb.Append("ADT A04 Import - Register Patient");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Update_Patient_Data)) msgPatSb.Append("ADT A08 Import - Update Patient");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Appointment_Booking)) msgPatSb.Append("SIU S12 Import - Appointment Booking");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Appointment_Rescheduling)) msgPatSb.Append("SIU S13 Import - Appointment Rescheduling");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Appointment_Modification)) msgPatSb.Append("SIU S14 Import - Appointment Modification");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Appointment_Cancellation)) msgPatSb.Append("SIU S15 Import - Appointment Cancellation");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Appointment_Deletion)) msgPatSb.Append("SIU S17 Import - Appointment Deletion");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Rx_New)) msgPatSb.Append("ZMS Z01 Import - New Spec/CL RX");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.Rx_Update)) msgPatSb.Append("ZMS Z02 Import - Update Spec/CL RX");
            else if (hl7Rec.type.Equals(hl7_record.hl7_record_type.PostDetailFinancialTransaction)) msgPatSb.Append("DFT P03 Export - Invoice");
            else msgPatSb.Append("Unknown Message Type");
            hl7RecLviStrArr[1] = msgPatSb.ToString();

            // Example: last "Lastname", first "First", middle "M", sex "F" and a birthdate give
            // "Lastname, First M (F) (01/02/1990)". The middle name is added only after a first
            // name, and each part gets a leading comma or space only when text precedes it.
            msgPatSb = new StringBuilder();
            if (!String.IsNullOrEmpty(hl7Rec.patientLastName)) msgPatSb.Append(hl7Rec.patientLastName);
            if (!String.IsNullOrEmpty(hl7Rec.patientFirstName)) {
                if (msgPatSb.Length > 0) msgPatSb.Append(", ");
                msgPatSb.Append(hl7Rec.patientFirstName);
                if (!String.IsNullOrEmpty(hl7Rec.patientMiddleName)) msgPatSb.Append(" ").Append(hl7Rec.patientMiddleName);
            }
            if (!String.IsNullOrEmpty(hl7Rec.patientSex)) {
                if (msgPatSb.Length > 0) msgPatSb.Append(" ");
                msgPatSb.Append("(").Append(hl7Rec.patientSex).Append(")");
            }
            if (hl7Rec.patientBirthdate != null) {
                if (msgPatSb.Length > 0) msgPatSb.Append(" ");
                msgPatSb.Append("(")
                    .Append(hl7Rec.patientBirthdate.Value.ToString("MM/dd/yyyy"))
                    .Append(")");
            }
            hl7RecLviStrArr[2] = msgPatSb.ToString();

            // This column uses the matched patient's name, or the message's account ID when no
            // name is found and the ID is positive. Sex and birthday come only from the matched
            // patient, and a blank sex char ' ' is left out.
            msgPatSb = new StringBuilder();
            AuditLog_RecordAction.AddWrapper ecpAlraaw = null;
            string ecpName = null;
            if (isbPatient != null) ecpName = isbPatient.getName(out ecpAlraaw);
            if (!String.IsNullOrEmpty(ecpName)) msgPatSb.Append(ecpName);
            else if (hl7Rec.acctid > 0) msgPatSb.Append(hl7Rec.acctid);
            if (isbPatient != null) {
                if (isbPatient.patient_sex != ' ') {
                    if (msgPatSb.Length > 0) msgPatSb.Append(" ");
                    msgPatSb.Append("(").Append(isbPatient.patient_sex).Append(")");
                }
                if (isbPatient.birthday != null) {
                    if (msgPatSb.Length > 0) msgPatSb.Append(" ");
                    msgPatSb.Append("(")
                        .Append(isbPatient.birthday.Value.ToString("MM/dd/yyyy"))
                        .Append(")");
                }
            }
            hl7RecLviStrArr[3] = msgPatSb.ToString();

            // date is read through .Value, so records reaching here need a date.
            hl7RecLviStrArr[4] = hl7Rec.date.Value.ToString("MM/dd/yyyy h:mm tt");

            // Status priority: processed gives "Imported". Otherwise a processing error gives
            // "Error", plus " - " and the message when one exists. Anything else is "Not
            // Imported".
            hl7RecLviStrArr[5] = (hl7Rec.processed ? "Imported" : hl7Rec.processingError ? "Error" + (!String.IsNullOrEmpty(hl7Rec.processingErrorMsg) ? " - " + hl7Rec.processingErrorMsg : String.Empty) : "Not Imported");

            ListViewItem hl7RecLvi = new ListViewItem(hl7RecLviStrArr);
            hl7RecLvi.Tag = hl7Rec;
            return hl7RecLvi;
        }

        /// <summary>
        /// Shows the 1-based range and total: start 100 and end 199 of 250 give "101-200, 250". An
        /// empty result shows "No messages matching filter". Back is enabled only past the first
        /// record and forward only before the last, so with 0 records (end -1) both are disabled.
        /// </summary>
        private void refreshMsgDisplayRangeUi() {
            StringBuilder sb = new StringBuilder();
            int hl7RecListCont_count = hl7RecListCont.getCount();
            if (hl7RecListCont_count == 0) sb.Append("No messages matching filter");
            else sb.Append((hl7RecListCont_displayedStartIndex + 1).ToString() + "-" + (hl7RecListCont_displayedEndIndex + 1).ToString() + ", " + hl7RecListCont_count.ToString());

            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                backwardBtn.Enabled = hl7RecListCont_displayedStartIndex > 0;
                forwardBtn.Enabled = hl7RecListCont_displayedEndIndex < hl7RecListCont_count - 1;
                viewRangeTb.Text = sb.ToString();
            });
        }

        /// <summary>
        /// Shows the detail control for the selected record, or hides it when nothing, or an item
        /// without a record, is selected.
        /// </summary>
        private void msg_lv_SelectedIndexChanged(object sender, EventArgs e) {
            if ((msg_lv.SelectedItems == null) || (msg_lv.SelectedItems.Count < 1) || (msg_lv.SelectedItems[0].Tag == null) || !(msg_lv.SelectedItems[0].Tag is hl7_record)) {
                adtImportUserCtrl.Visible = false;
            }
            else {
                hl7_record hl7Rec = (hl7_record)msg_lv.SelectedItems[0].Tag;
                adtImportUserCtrl.Visible = true;
                adtImportUserCtrl.load(hl7Rec);
                adtImportUserCtrl.BringToFront();
            }
        }

        /// <summary>
        /// Mi7 mode only: double-clicking a record shows the overlay and runs an asynchronous
        /// import of that record, which reports to msg_lv_MouseDoubleClick_Mi7_complete.
        /// </summary>
        private void msg_lv_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (!mode.Equals(Mode.EClinicalWorksXMI7) || (msg_lv.SelectedItems == null) || (msg_lv.SelectedItems.Count < 1) || (msg_lv.SelectedItems[0].Tag == null) || !(msg_lv.SelectedItems[0].Tag is hl7_record)) return;
            normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                loadingProgressCtrl = new LoadingProgressCtrl();
                loadingProgressCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
                Controls.Add(loadingProgressCtrl);
                loadingProgressCtrl.BringToFront();
            });
            hl7_record hl7Rec = (hl7_record)msg_lv.SelectedItems[0].Tag;
            normeto.libs.MI7System.Task.TaskData taskData = new normeto.libs.MI7System.Task.TaskData(normeto.libs.MI7System.Task.import, msg_lv_MouseDoubleClick_Mi7_complete, normeto.libs.MI7System.Task.TaskType.Import, hl7Rec, new List<object>() { loadingProgressCtrl });
            taskData.async = true;
            normeto.libs.MI7System.Task mi7 = new normeto.libs.MI7System.Task(true);
            mi7.runTask(taskData);
        }

        /// <summary>
        /// On a fatal error it re-enables the form, removes the overlay and shows the message.
        /// Otherwise it closes the main page window, ignoring any exception there, and removes the
        /// overlay. It then opens a DataImportMatching for the message's data that preselects an
        /// existing match, allows forced import and calls message_imported.
        /// </summary>
        private void msg_lv_MouseDoubleClick_Mi7_complete(NORMETOTaskData data) {
            normeto.libs.MI7System.Task.TaskData data2 = (normeto.libs.MI7System.Task.TaskData)data;
            if (data2.errorTracker != null && data2.errorTracker.ContainsFatalError) {
                normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error", data2.errorTracker.ErrorMsg);
                });

            }
            else normeto.opti.utilities.UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () => {
                if (NORMETOAdmin.mainPage != null) {
                    try {
                        NORMETOAdmin.mainPage.close_mainWin(null, null);
                    }
                    catch (Exception) { /* do nothing */ }
                }

                NORMETOControl.enable(true, null, ctrlTypeList, this);
                Controls.Remove(loadingProgressCtrl);
                BasicUtilities.Dispose(loadingProgressCtrl);

                List<AppointmentDataWrapper> apptAppointmentDataWrapperList = null;
                // Appointment wrappers are passed only when both the patient wrapper and its
                // appointment collection exist; otherwise null is passed.
                if (data2.patDataWrap != null && data2.patDataWrap.apptDataWrapColl != null) apptAppointmentDataWrapperList = data2.patDataWrap.apptDataWrapColl.apptDataWrapList;
                Import.DataImportMatching dataImportMatching = new Import.DataImportMatching(normeto.libs.Import.Import.ImportMethod.UserImportFromMessage, data2.Hl7Rec, data2.locDataWrap, data2.docDataWrap, data2.patDataWrap, data2.insDataWrapList, apptAppointmentDataWrapperList, message_imported, preselectExistingMatch: true, userForceImportIfNoExactMatch: true);
            });
        }

        /// <summary>
        /// Runs after a user import, so the list reloads with the current filter and shows updated
        /// statuses.
        /// </summary>
        private void message_imported(object sender, EventArgs e) {
            this.load();
        }

        /// <summary>
        /// Keeps the Mi7 filters consistent: Not Imported and invoice exports exclude each other,
        /// and the date bounds turn off while unimported messages are shown. The handler detaches
        /// itself because setting the invoice item's Checked raises ItemChecked again.
        /// </summary>
        private void filter_lv_ItemChecked(object sender, ItemCheckedEventArgs e) {
            filter_lv.ItemChecked -= filter_lv_ItemChecked;

            if (mode.Equals(Mode.EClinicalWorksXMI7) && (Not_Imported_lvi != null)) {
                DFT_P03_Export_Invoice_lvi.Checked =
                startDateCb.Checked = !Not_Imported_lvi.Checked;
                // Unchecking Not Imported turns the invoice item and start date back on but leaves
                // the end date as it is.
                if (Not_Imported_lvi.Checked) endDateCb.Checked = false;
            }

            filter_lv.ItemChecked += filter_lv_ItemChecked;
        }

        /// <summary>
        /// Re-queries the backend with the current filter, dates and search text.
        /// </summary>
        private void refreshBtn_Click(object sender, EventArgs e) {
            this.load();
        }

        /// <summary>
        /// Moves one page back. Example with 250 records showing 200..249: start becomes 100 and
        /// end 199. A start below 100 clamps to 0.
        /// </summary>
        private void backwardBtn_Click(object sender, EventArgs e) {
            if (hl7RecListCont_displayedStartIndex == 0) return;

            int hl7RecListCont_count = hl7RecListCont.getCount();

            if (hl7RecListCont_displayedStartIndex - maxMsgDisplayCount < 0) hl7RecListCont_displayedStartIndex = 0;
            else hl7RecListCont_displayedStartIndex -= maxMsgDisplayCount;

            // End is start + page size - 1, clamped to the last index.
            if (hl7RecListCont_displayedStartIndex + maxMsgDisplayCount - 1 > hl7RecListCont_count - 1) hl7RecListCont_displayedEndIndex = hl7RecListCont_count - 1;
            else hl7RecListCont_displayedEndIndex = hl7RecListCont_displayedStartIndex + maxMsgDisplayCount - 1;

            msg_lv_reload(false);
        }

        /// <summary>
        /// Moves one page forward unless the last record is already shown. Example with 250
        /// records: 0..99 becomes 100..199, then 200..249, because 299 is clamped to 249.
        /// </summary>
        private void forwardBtn_Click(object sender, EventArgs e) {
            int hl7RecListCont_count = hl7RecListCont.getCount();

            if (hl7RecListCont_displayedEndIndex >= hl7RecListCont_count - 1) return;

            hl7RecListCont_displayedStartIndex += maxMsgDisplayCount;

            if (hl7RecListCont_displayedEndIndex + maxMsgDisplayCount > hl7RecListCont_count - 1)
                hl7RecListCont_displayedEndIndex = hl7RecListCont_count - 1;
            else hl7RecListCont_displayedEndIndex += maxMsgDisplayCount;

            msg_lv_reload(false);
        }

        private void dftP03InvoiceCb_CheckedChanged(object sender, EventArgs e) {

        }
    }
}
