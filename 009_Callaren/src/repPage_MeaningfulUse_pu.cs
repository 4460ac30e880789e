/*
 * A pop-up form lists the patients of a measure result's five populations in one details ListView,
 * one row each with population name, account id, patient name and any stored summary. The
 * constructor fills the list one population at a time in a fixed order. Each row is tagged with
 * its account id, and a double-click passes the selected row's tag to the action given at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The patients behind one measure result, by population (initial population, denominator,
    /// numerator, exclusions, exceptions). Double-clicking a patient hands the account id to the
    /// caller's action.
    /// </summary>
    public class repPage_MeaningfulUse_pu : Form
    {
        /// <summary>
        /// Receives the account id on double-click; if null, double-clicks do nothing.
        /// </summary>
        private Action<int> act;
        private ListView patients_lv;

        /// <summary>
        /// The result column index of the measure's results.
        /// </summary>
        public repPage_MeaningfulUse_pu(ClinicalQualityMeasure measure, int index, string title, Action<int> act)
            : this(measure.Results[index], title, act, false) { }

        /// <summary>
        /// Unless allowDuplicatePatients is set, a patient is listed once a population.
        /// </summary>
        public repPage_MeaningfulUse_pu(MeasureResult result, string title, Action<int> act, bool allowDuplicatePatients)
        {
            this.act = act;
            // Must run before addPopulation, because it creates patients_lv, which the rows are
            // added to.
            InitializeComponent();
            Text = title;
            // A null result leaves an empty list that still shows the title.
            if (result == null) return;
            addPopulation("Initial Population", result.InitialPatientPopulation, result, allowDuplicatePatients);
            addPopulation("Denominator", result.Denominator, result, allowDuplicatePatients);
            addPopulation("Numerator", result.Numerator, result, allowDuplicatePatients);
            addPopulation("Exclusions", result.Exclusions, result, allowDuplicatePatients);
            addPopulation("Exceptions", result.Exceptions, result, allowDuplicatePatients);
        }

        private void addPopulation(string name, MeasurePopulation population, MeasureResult result, bool allowDuplicatePatients)
        {
            if (population == null || population.Patients == null) return;
            // A new set is made per call, so duplicates are dropped only within one population; a
            // patient in both Denominator and Numerator still gets two rows.
            HashSet<int> listed = new HashSet<int>();
            foreach (Patient p in population.Patients)
            {
                if (p == null) continue;
                // Add returns false for an id already seen, so ids 7, 7, 9 give rows for 7 and 9.
                if (!allowDuplicatePatients && !listed.Add(p.acctid)) continue;
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                string summary;
                // A missing summaries dictionary or a missing key leaves the Summary cell empty.
                if (result.PatientSummaries == null || !result.PatientSummaries.TryGetValue(p.acctid, out summary)) summary = "";
                ListViewItem li = new ListViewItem(new string[] { name, p.acctid.ToString(), p.getName(out alAddWrap), summary });
                // The handler below unboxes this as int.
                li.Tag = p.acctid;
                patients_lv.Items.Add(li);
            }
        }

        private void patients_lv_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so the selection holds at most one item.
            if (patients_lv.SelectedItems.Count < 1 || act == null) return;
            act((int)patients_lv.SelectedItems[0].Tag);
        }

        private void InitializeComponent()
        {
            this.patients_lv = new ListView();
            this.SuspendLayout();
            this.patients_lv.View = View.Details;
            this.patients_lv.FullRowSelect = true;
            this.patients_lv.MultiSelect = false;
            this.patients_lv.Columns.Add("Population", 120);
            this.patients_lv.Columns.Add("Account", 70);
            this.patients_lv.Columns.Add("Patient", 200);
            this.patients_lv.Columns.Add("Summary", 300);
            this.patients_lv.Dock = DockStyle.Fill;
            this.patients_lv.DoubleClick += new EventHandler(this.patients_lv_DoubleClick);
            this.ClientSize = new System.Drawing.Size(720, 420);
            this.Controls.Add(this.patients_lv);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
