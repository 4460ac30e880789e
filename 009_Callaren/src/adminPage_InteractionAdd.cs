/*
 * Lets an admin build or edit a drug-to-drug interaction made of two medications, each chosen by
 * RxNorm code or through an online search window, plus a severity from a drop-down. Every edit
 * goes into the DrugInteraction held by wrap, and load copies that object back into the text boxes
 * and combo after each change. A code typed into the first code box is looked up when focus leaves
 * it, and search results arrive through loadDrugA or loadDrugB. The add button fills any drug
 * still missing, reads the severity, hands wrap to the caller's callback and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    public partial class adminPage_InteractionAdd : Form
    {
        private NORMETOAdmin admin;
        private drugInteractionWrapper wrap;
        /// <summary>
        /// Called with wrap as sender and null event args once the interaction is accepted; may be
        /// null, in which case the form just closes.
        /// </summary>
        private EventHandler callbackFunction;

        /// <summary>
        /// Builds an empty interaction; the other constructor runs this one first and then swaps in
        /// the caller's wrapper.
        /// </summary>
        public adminPage_InteractionAdd(NORMETOAdmin _admin, EventHandler _callbackFunction)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.admin = _admin;
            this.callbackFunction = _callbackFunction;
            
            // Must come before the color update and the severity items, since the controls do not
            // exist until InitializeComponent creates them.
            this.InitializeComponent();

            CrystalGUI.updateGUIcolors(this);
            // The items have to be in the combo before any load, because load selects the entry
            // matching the interaction's Severity code.
            drugAcmbSeverity.Items.AddRange(SelectableItem.problemseverity);
            
            if (wrap == null)
            {
                wrap = new drugInteractionWrapper(new DrugInteraction());
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// A null _drug falls back to a fresh interaction, so wrap is never null after
        /// construction.
        /// </summary>
        public adminPage_InteractionAdd(NORMETOAdmin _admin, EventHandler _callbackFunction, drugInteractionWrapper _drug)
            : this(_admin, _callbackFunction)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (_drug == null)
            {
                wrap = new drugInteractionWrapper(new DrugInteraction());
            }
            else wrap = _drug;
            // Fills the fields from the given interaction; by now the base constructor has already
            // loaded the severity items.
            load(wrap.interaction);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Releases the designer components only on an explicit dispose, then lets Form clean up;
        /// start and end are logged around it.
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

        #region Load System

        /// <summary>
        /// A drug that is null leaves its two boxes as they are. Severity null is passed as an
        /// empty code, so setCode never receives null.
        /// </summary>
        private void load(DrugInteraction interaction)
        {
            if (interaction.DrugA != null)
            {
                drugAtxt.Text = interaction.DrugA.ToString();
                drugAtxtCode.Text = interaction.DrugA.RxCode;
            }
            SelectableItem.setCode(drugAcmbSeverity, interaction.Severity ?? "");
            if (interaction.DrugB != null)
            {
                drugBtxt.Text = interaction.DrugB.ToString();
                drugBtxtCode.Text = interaction.DrugB.RxCode;
            }
        }

        /// <summary>
        /// Reloads the fields from wrap, doing nothing when wrap is null.
        /// </summary>
        private void load()
        {
            if (wrap != null)
            {
                load(wrap.interaction);
            }
        }

        /// <summary>
        /// Persists the wrapped interaction with DataViewType.None.
        /// </summary>
        private void save()
        {
            wrap.save(NORMETOAdmin.DataViewType.None);
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Both code boxes must hold text; otherwise the user is asked whether to close without
        /// adding anything.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(drugAtxtCode.Text) &&
                     !string.IsNullOrEmpty(drugBtxtCode.Text))
            {
                // A drug already set on the interaction is kept; only a missing one is built from
                // its code, and a failed or null lookup leaves a blank Medication so the
                // interaction never holds null here.
                if (wrap.interaction.DrugA == null)
                {
                    try
                    {
                        wrap.interaction.DrugA = NORMETORxNormPanel.createMed(drugAtxtCode.Text);
                        if (wrap.interaction.DrugA == null)
                        {
                            wrap.interaction.DrugA = new Medication();
                        }
                    }
                    catch (Exception)
                    {
                        wrap.interaction.DrugA = new Medication();
                    }
                }
                if (wrap.interaction.DrugB == null)
                {
                    try
                    {
                        wrap.interaction.DrugB = NORMETORxNormPanel.createMed(drugBtxtCode.Text);
                        if (wrap.interaction.DrugB == null)
                        {
                            wrap.interaction.DrugB = new Medication();
                        }
                    }
                    catch (Exception)
                    {
                        wrap.interaction.DrugB = new Medication();
                    }
                }
                // A FormatException from getCode stops the add and keeps the form open with focus
                // on the combo, so no partial result reaches the callback.
                try
                {
                    wrap.interaction.Severity = SelectableItem.getCode(drugAcmbSeverity);
                }
                catch (FormatException)
                {
                    MessageBox.Show("Severity is invalid","Warning",MessageBoxButtons.OK);
                    drugAcmbSeverity.Focus();
                    return;
                }

                if (callbackFunction != null)
                    callbackFunction(wrap, null);

                Close();
            }
            else
            {
                // OK closes without calling the callback; Cancel leaves the form open for editing.
                if (MessageBox.Show("Two medications are needed, Do you want to close this window?", "Warning",
                    MessageBoxButtons.OKCancel).Equals(DialogResult.OK))
                    Close();
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The search object is not kept here; loadDrugA, which takes a LoadDrugEventArgs, is
            // its handler for a chosen medication.
            new searchRxNorm(NORMETORxNormPanel.searchType.Search, this.loadDrugA);
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new searchRxNorm(NORMETORxNormPanel.searchType.Search, loadDrugB);
        }

        /// <summary>
        /// Ignores events with no medication, so a cancelled search or lookup leaves DrugA
        /// unchanged.
        /// </summary>
        private void loadDrugA(object sender, NORMETORxNormPanel.LoadDrugEventArgs e)
        {
            if (e.Medication == null) return;
            wrap.interaction.DrugA = e.Medication;
            // The current combo choice is copied into Severity before load, because load
            // re-selects the combo from Severity; without this, a severity picked before the drug
            // would be reset to the old value. An unreadable choice keeps the previous Severity.
            try
            {
                wrap.interaction.Severity = SelectableItem.getCode(drugAcmbSeverity);
            }
            catch (FormatException) { }
            load(wrap.interaction);
        }
        private void loadDrugB(object sender, NORMETORxNormPanel.LoadDrugEventArgs e)
        {
            if (e.Medication == null) return;
            wrap.interaction.DrugB = e.Medication;
            try
            {
                wrap.interaction.Severity = SelectableItem.getCode(drugAcmbSeverity);
            }
            catch (FormatException) { }
            load(wrap.interaction);
        }
        /// <summary>
        /// Runs when focus leaves the first code box. Text equal to DrugA's current RxCode causes
        /// no new lookup; clearing the box replaces DrugA with a blank Medication rather than null.
        /// </summary>
        private void drugAtxtCode_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(drugAtxtCode.Text))
            {
                if (wrap.interaction.DrugA == null ||
                    !drugAtxtCode.Text.Equals(wrap.interaction.DrugA.RxCode))
                {
                    Medication med = NORMETORxNormPanel.createMed(drugAtxtCode.Text);
                    // A lookup result without an RxCode counts as an invalid code; focus goes back
                    // to the box and DrugA is left unchanged.
                    if (med.RxCode == null || string.Empty.Equals(med.RxCode))
                    {
                        MessageBox.Show("Invalid RxNorm Code", "Warning", MessageBoxButtons.OK);
                        drugAtxtCode.Focus();
                    }
                    else
                        loadDrugA(null, new NORMETORxNormPanel.LoadDrugEventArgs(med));
                }
            }
            else
                loadDrugA(null, new NORMETORxNormPanel.LoadDrugEventArgs(new Medication()));
        }
        /// <summary>
        /// Same steps as drugAtxtCode_Leave, applied to the second code box and DrugB.
        /// </summary>
        private void drugBtxtCode_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(drugBtxtCode.Text))
            {
                if (wrap.interaction.DrugB == null ||
                    !drugBtxtCode.Text.Equals(wrap.interaction.DrugB.RxCode))
                {
                    Medication med = NORMETORxNormPanel.createMed(drugBtxtCode.Text);
                    if (med.RxCode == null || string.Empty.Equals(med.RxCode))
                    {
                        MessageBox.Show("Invalid RxNorm Code", "Warning", MessageBoxButtons.OK);
                        drugBtxtCode.Focus();
                    }
                    else
                        loadDrugB(null, new NORMETORxNormPanel.LoadDrugEventArgs(med));
                }
            }
            else
                loadDrugB(null, new NORMETORxNormPanel.LoadDrugEventArgs(new Medication()));
        }

        #endregion
    }
}
