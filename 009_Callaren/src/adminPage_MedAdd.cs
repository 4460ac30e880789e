/*
 * Lets an admin pick or edit a single medication by RxNorm code or online search, and optionally
 * mark it as representing a class with its own override text. wrap holds the medication being
 * edited; load writes a medication into wrap and into the controls in one step. Leaving the code
 * box or returning from a search both go through load. The add button copies the class flag and
 * override text into the medication, passes it to the drugAdded callback and closes.
 */
using System;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    public partial class adminPage_MedAdd : Form
    {
        private NORMETOAdmin admin;
        private medicationWrapper wrap;
        private EventHandler drugAdded;

        /// <summary>
        /// Set to 0 in both constructors and passed to every medicationWrapper created here.
        /// </summary>
        private int acctid;

        /// <summary>
        /// Starts from an empty Medication; the three-argument constructor runs this first and then
        /// may replace wrap.
        /// </summary>
        public adminPage_MedAdd(NORMETOAdmin _admin, EventHandler _drugAdded)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.admin = _admin;
            this.drugAdded = _drugAdded;
            this.acctid = 0;

            this.InitializeComponent();

            CrystalGUI.updateGUIcolors(this);
            
            if (wrap == null)
            {
                wrap = new medicationWrapper(new Medication(),acctid);
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// A null _drug falls back to a new empty wrapper; load then shows the chosen medication.
        /// </summary>
        public adminPage_MedAdd(NORMETOAdmin _admin, EventHandler _drugAdded, medicationWrapper _drug)
            : this(_admin, _drugAdded)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            acctid = 0; 
            if (_drug == null)
            {
                wrap = new medicationWrapper(new Medication(),acctid);
            }
            else
            {
                wrap = _drug; 
            }
            load(wrap.medication);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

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

        #region Load System

        /// <summary>
        /// Replaces wrap.medication with drug as well as filling the controls, so every caller of
        /// load also changes the current medication.
        /// </summary>
        private void load(Medication drug)
        {
            wrap.medication = drug;
            drugAtxtMedication.Text = drug.ToString(Medication.DisplayText.FullInfo);
            // An empty or null FreeText falls back to the full display text, so the override box
            // always starts with something to edit.
            if (drug.FreeText != null && !string.Empty.Equals(drug.FreeText))
                textBoxOverride.Text = drug.FreeText;
            else
                textBoxOverride.Text = drugAtxtMedication.Text;
            drugAtxtCode.Text = drug.RxCode;
            // Setting Checked raises CheckedChanged when the value changes, which shows or hides
            // the override box to match.
            checkBoxClass.Checked = !drug.NotAClass;
        }

        private void load()
        {
            if (wrap != null)
            {
                load(wrap.medication);
            }
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Needs a non-empty code; otherwise the user is asked whether to close without adding.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(drugAtxtCode.Text))
            {
                // Only a missing medication is looked up from the code; a failed or null lookup
                // becomes a blank Medication.
                if (wrap.medication == null)
                {
                    try
                    {
                        wrap.medication = NORMETORxNormPanel.createMed(drugAtxtCode.Text);
                        if (wrap.medication == null)
                        {
                            wrap.medication = new Medication();
                        }
                    }
                    catch (Exception)
                    {
                        wrap.medication = new Medication();
                    }
                }

                // NotAClass is the inverse of the check box, matching how load sets the box from
                // it.
                wrap.medication.NotAClass = !checkBoxClass.Checked;

                // Override text is saved only for a class representative; otherwise FreeText is
                // cleared so old override text does not remain.
                if (checkBoxClass.Checked)
                    wrap.medication.FreeText = textBoxOverride.Text;
                else
                    wrap.medication.FreeText = string.Empty;

                // The medication itself is passed as sender with null event args.
                if (drugAdded != null) drugAdded(wrap.medication, null);
                Close();
            }
            else
            {
                if (MessageBox.Show("No Drug Selected, Do you want to close this window?", "Warning",
                    MessageBoxButtons.OKCancel).Equals(DialogResult.OK))
                    Close();
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the search in SearchOnly mode with the current medication; loadDrug handles
            // the medication it returns.
            new searchRxNorm(NORMETORxNormPanel.searchType.SearchOnly, this.loadDrug,wrap.medication);
        }

        /// <summary>
        /// A null medication leaves the current one and the fields untouched.
        /// </summary>
        private void loadDrug(object sender, NORMETORxNormPanel.LoadDrugEventArgs e)
        {
            if (e.Medication == null) return;
            wrap.medication = e.Medication;
            load(wrap.medication);
        }
        /// <summary>
        /// Matching text causes no new lookup. An empty box loads a blank Medication; a code whose
        /// lookup has no RxCode shows a warning and returns focus without changing the medication.
        /// </summary>
        private void drugAtxtCode_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(drugAtxtCode.Text))
            {
                if (wrap.medication == null ||
                    !drugAtxtCode.Text.Equals(wrap.medication.RxCode))
                {
                    Medication med = NORMETORxNormPanel.createMed(drugAtxtCode.Text);
                    if (med.RxCode == null || string.Empty.Equals(med.RxCode))
                    {
                        MessageBox.Show("Invalid RxNorm Code", "Warning", MessageBoxButtons.OK);
                        drugAtxtCode.Focus();
                    }
                    else
                        load(med);
                }
            }
            else
                load(new Medication());
        }

        /// <summary>
        /// Keeps the override box visible only while the class option is ticked.
        /// </summary>
        private void checkBoxClass_CheckedChanged(object sender, EventArgs e)
        {
            textBoxOverride.Visible = checkBoxClass.Checked;
        }
        #endregion
    }
}
