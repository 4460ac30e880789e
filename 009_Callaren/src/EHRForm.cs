/*
 * Keeps at most one patient record window open through the static current field. show closes any
 * open window with clear, builds a new form for the account, stores the caller's handlers on it
 * and shows it without blocking. OnFormClosed resets current when that window closes by itself.
 * The constructor passes the account and provider to the orders list and applies the program
 * colours. getPatIdsWithLabResult is a separate static search over the stored lab result files
 * that returns, for each matching account, the value of a matching observation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    /// <summary>
    /// The patient's electronic health record window: the lab and imaging orders, and the
    /// documents received for the patient. One window is open at a time; clear closes it.
    /// </summary>
    public class EHRForm : Form
    {
        public enum DisplayType { All, MedRec, recOutside }

        /// <summary>
        /// The open window, or null. Only show sets it; clear and the window's own OnFormClosed
        /// reset it.
        /// </summary>
        private static EHRForm current;

        private int acctid;
        private Employee provider;
        private DisplayType displayType;
        private EventHandler<DrugAllergyUpdatedEventArgs> drugAllergyUpdated;
        private EventHandler<OrderUpdatedEventArgs> orderUpdated;
        private EventHandler runClinicalDecisionImportLab;
        private EventHandler findPat;
        private EventHandler setElectronicTransfer;

        private TabControl tabs;
        private TabPage orders_tp;
        private OrdersList ordersList;
        private Button documents_btn;

        /// <summary>
        /// Opens the window with no callbacks, so all the handler fields of the new form stay null.
        /// </summary>
        public static void show(int acctid, Employee provider, DisplayType displayType)
        {
            show(acctid, provider, displayType, null, null, null, null, null);
        }

        public static void show(int acctid, Employee provider, DisplayType displayType,
            EventHandler<DrugAllergyUpdatedEventArgs> drugAllergyUpdated, EventHandler<OrderUpdatedEventArgs> orderUpdated,
            EventHandler runClinicalDecisionImportLab, EventHandler findPat, EventHandler setElectronicTransfer)
        {
            // Because clear resets current before closing, the old form's OnFormClosed no longer
            // sees itself as current and leaves the new assignment alone.
            clear();
            current = new EHRForm(acctid, provider, displayType);
            current.drugAllergyUpdated = drugAllergyUpdated;
            current.orderUpdated = orderUpdated;
            current.runClinicalDecisionImportLab = runClinicalDecisionImportLab;
            current.findPat = findPat;
            current.setElectronicTransfer = setElectronicTransfer;
            current.Show();
        }

        /// <summary>
        /// Closes the open window, if any.
        /// </summary>
        public static void clear()
        {
            if (current == null) return;
            // current is reset before Close, so the close path finds no registered window; a form
            // already disposed is only dropped.
            EHRForm f = current;
            current = null;
            if (!f.IsDisposed) f.Close();
        }

        /// <summary>
        /// Gives a record form and its controls the program's colours.
        /// </summary>
        public static void format(Control control)
        {
            CrystalGUI.updateGUIcolors(control);
        }

        /// <summary>
        /// The patients with a lab result of the code (in the coding system standard, when
        /// given) observed between start and end, whose value is above gt and below lt (when
        /// given) and whose flag is one of flags (comma or semicolon separated, when given). The
        /// value is the patient's last matching result value.
        /// </summary>
        public static Dictionary<int, string> getPatIdsWithLabResult(NORMETOAdmin admin, string code, string standard, string gt, string lt,
            string flags, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            Dictionary<int, string> ret = new Dictionary<int, string>();
            // alAddWrap is set by getEHRFiles before any early return. A null file array or an
            // empty code gives an empty dictionary.
            File[] files = admin.getEHRFiles(Wrapper.filenumberLabResult, start, end, out alAddWrap);
            if (files == null || string.IsNullOrEmpty(code)) return ret;

            double gtVal, ltVal;
            // A bound that does not parse as an invariant-culture number, null or empty included,
            // is switched off instead of failing; gt "5.5" with lt "" keeps only values above 5.5.
            bool useGt = double.TryParse(gt, NumberStyles.Float, CultureInfo.InvariantCulture, out gtVal);
            bool useLt = double.TryParse(lt, NumberStyles.Float, CultureInfo.InvariantCulture, out ltVal);
            List<string> flagList = new List<string>();
            // Flags split on commas and semicolons, then trimmed and upper-cased, so " h; L"
            // matches stored flags "H" and "l".
            if (!string.IsNullOrEmpty(flags))
                foreach (string f in flags.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                    flagList.Add(f.Trim().ToUpperInvariant());

            foreach (File file in files)
            {
                LabResult result = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(file.data), true);
                if (result == null || result.ObservationRequests == null) continue;
                foreach (ObservationRequest request in result.ObservationRequests)
                {
                    if (request == null || request.Results == null) continue;
                    foreach (ObservationResult obs in request.Results)
                    {
                        // The code comparison ignores case and the blanks around the code
                        // argument. The coding system is only checked when standard is given.
                        if (obs == null || obs.ObsID == null || !string.Equals(obs.ObsID.Code, code.Trim(), StringComparison.OrdinalIgnoreCase)) continue;
                        if (!string.IsNullOrEmpty(standard) && !string.Equals(obs.ObsID.CodingSystem, standard, StringComparison.OrdinalIgnoreCase)) continue;
                        if (useGt || useLt)
                        {
                            double v;
                            // While a bound is in force, a value that is not a number drops the
                            // observation. Both bounds are strict, so with gt 5 a value of 5 is
                            // left out.
                            if (!double.TryParse(obs.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) continue;
                            if (useGt && !(v > gtVal)) continue;
                            if (useLt && !(v < ltVal)) continue;
                        }
                        // When flags are given, an observation with no flag never matches.
                        if (flagList.Count > 0 && (obs.Flag == null || !flagList.Contains(obs.Flag.Trim().ToUpperInvariant()))) continue;
                        // The key is the file's account, so a later match for the same patient
                        // overwrites the earlier value and each patient appears once.
                        ret[file.acctid] = obs.Value;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// InitializeComponent must run first because it creates ordersList; format runs after all
        /// controls are added.
        /// </summary>
        private EHRForm(int acctid, Employee provider, DisplayType displayType)
        {
            this.acctid = acctid;
            this.provider = provider;
            this.displayType = displayType;
            InitializeComponent();
            ordersList.Initialize(acctid, NORMETOAdmin.Admin, provider);
            format(this);
        }

        private void documents_btn_Click(object sender, EventArgs e)
        {
            new recPage_Doc_Browser(acctid, NORMETOAdmin.Admin).Show();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // current is only reset while this form is still the registered one, so a replaced
            // window that closes later leaves its successor in place.
            if (current == this) current = null;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// A single tab is filled by the orders list, with the documents button below it. The
        /// anchors let the tabs grow with the window while the button stays at the bottom left.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabs = new TabControl();
            this.orders_tp = new TabPage();
            this.ordersList = new OrdersList();
            this.documents_btn = new Button();
            this.SuspendLayout();
            this.ordersList.Dock = DockStyle.Fill;
            this.orders_tp.Text = "Orders";
            this.orders_tp.Controls.Add(this.ordersList);
            this.tabs.TabPages.Add(this.orders_tp);
            this.tabs.Location = new System.Drawing.Point(8, 8);
            this.tabs.Size = new System.Drawing.Size(760, 480);
            this.tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.documents_btn.Text = "Documents";
            this.documents_btn.Location = new System.Drawing.Point(8, 496);
            this.documents_btn.Size = new System.Drawing.Size(100, 25);
            this.documents_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.documents_btn.Click += new EventHandler(this.documents_btn_Click);
            this.ClientSize = new System.Drawing.Size(776, 529);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.documents_btn);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Electronic Health Record";
            this.ResumeLayout(false);
        }
    }
}
