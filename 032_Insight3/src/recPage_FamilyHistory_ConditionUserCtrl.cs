/*
 * Edits one family-history condition: a disease taken from a filtered list or a SNOMED CT code
 * search, plus an age at diagnosis given either as exact years or as a range. The owner calls
 * setup first. In editable use the Load event builds the condition list box. In read-only use
 * setup builds it at once and unhooks the radio handlers. setData copies an observation into the
 * controls, and SetObservationInfo writes the controls back into an observation. The pair
 * foundonsearch and problemListcode carries a code picked by search or loaded from data, so it can
 * be written back unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.HL7v3;
using normeto.opti.utilities;
using normeto.opti.uts;
using Callaren;

namespace Insight3
{
    public class recPage_FamilyHistory_ConditionUserCtrl : UserControl, I_AuditLog_Control
    {
        private bool readOnly;
        private int readOnlyMode;
        POCG_MT000040UV01Subject condition;
        private NORMETOListTextBox problemList;

        /// <summary>
        /// When true, SetObservationInfo writes problemListcode as it stands instead of looking the
        /// code up from the typed text. The placeholder's TextChanged handler sets it back to
        /// false.
        /// </summary>
        public bool foundonsearch = false;
        public string problemListcode;

        private RadioButton rbDiagnosis2;
        private RadioButton rbDiagnosis1;
        private TextBox conditionPlaceholder;
        private Button btnUpdateCondition;
        private Label label13;
        private ComboBox cboAgeDiag;
        private TextBox txtAgeAtDiag;
        private Button btnRemoveCondition;
        private Button btnAddCondition;
        private Button button1;

        public RadioButton RbDiagnosis1 { get { return rbDiagnosis1; } }
        public TextBox TxtAgeAtDiag { get { return txtAgeAtDiag; } }
        public ComboBox CboAgeDiag { get { return cboAgeDiag; } }
        public Button BtnAddCondition { get { return btnAddCondition; } }
        public Button BtnUpdateCondition { get { return btnUpdateCondition; } }
        public Button BtnRemoveCondition { get { return btnRemoveCondition; } }

        private System.ComponentModel.IContainer components = null;

        public recPage_FamilyHistory_ConditionUserCtrl()
            : base()
        {
            // Load is hooked before InitializeComponent so that setup can detach the same handler
            // in read-only mode.
            Load += new System.EventHandler(this_load);
            InitializeComponent();
        }

        public void setup(int mode, bool readOnly, int readOnlyMode, POCG_MT000040UV01Subject condition)
        {
            this.readOnly = readOnly;
            this.readOnlyMode = readOnlyMode;
            this.condition = condition;

            // Mode 0 starts on exact years. Any other mode leaves both radio buttons as the
            // designer set them.
            if (mode == 0)
                rbDiagnosis1.Checked = true;

            if (this.readOnly)
            {
                // In read-only mode the Load handler is detached and this_load runs at once, so
                // problemList exists before setData needs it. Detaching the radio handlers also
                // stops checking a button from toggling the enabled state of the age inputs.
                Load -= new System.EventHandler(this_load);
                rbDiagnosis1.CheckedChanged -= new System.EventHandler(this.rbDiagnosis_CheckedChanged);
                rbDiagnosis2.CheckedChanged -= new System.EventHandler(this.rbDiagnosis_CheckedChanged);

                this_load(null, null);
                // Read-only mode 3 fills the controls straight away from the stored condition,
                // which is why a null list is enough here.
                if (this.readOnlyMode == 3)
                    setData(null);
            }
        }

        public void setData(NORMETOListView conditionList)
        {
            problemList.Clear();
            txtAgeAtDiag.Clear();
            cboAgeDiag.SelectedIndex = -1;

            POCG_MT000040UV01ClinicalObservation observation = null;
            // Read-only mode reads the stored condition's Item. Otherwise the first selected row
            // of conditionList is used, and a row whose Tag is not a ClinicalObservation ends as
            // null.
            if (readOnly && condition != null && condition.Item != null && condition.Item is POCG_MT000040UV01ClinicalObservation)
                observation = (POCG_MT000040UV01ClinicalObservation)condition.Item;
            else if (conditionList != null && conditionList.SelectedItems.Count > 0)
                observation = conditionList.SelectedItems[0].Tag as POCG_MT000040UV01ClinicalObservation;

            // With nothing to show, the fields stay cleared. In edit mode Update and Remove are
            // disabled, because no row is selected.
            if (observation == null)
            {
                if (!readOnly)
                {
                    btnUpdateCondition.Enabled = false;
                    btnRemoveCondition.Enabled = false;
                }

                return;
            }
            else
            {
                if (!readOnly)
                {
                    btnUpdateCondition.Enabled = true;
                    btnRemoveCondition.Enabled = true;
                }
                // The code is shown only when the observation has no null flavour. The flag is set
                // so that saving keeps this exact code.
                if (!observation.nullFlavorSpecified && observation.code != null)
                {
                    problemList.Text = observation.code.displayName;
                    problemListcode = observation.code.code;
                    foundonsearch = true;
                }

                if (observation.subject != null && observation.subject.dataEstimatedAge != null)
                {
                    POCG_MT000040UV01DataEstimatedAge age = observation.subject.dataEstimatedAge;
                    // Age null flavour NA is shown as the range option with the "unknown" item
                    // selected.
                    if (age.value.nullFlavorSpecified && age.value.nullFlavor == NullFlavor.NA)
                    {
                        rbDiagnosis2.Checked = true;
                        SelectableItem.setCode(cboAgeDiag, "unknown");
                    }
                    else if (age.value.high != null && age.value.low != null && age.value.low.value == age.value.high.value)
                    {
                        rbDiagnosis1.Checked = true;
                        txtAgeAtDiag.Text = age.value.low.value.ToString();
                    }
                    else if (age.value.low != null)
                    {
                        rbDiagnosis2.Checked = true;
                        SelectableItem.setCode(cboAgeDiag, age.value.low.value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Must run before setData or SetObservationInfo, since both use problemList, which is
        /// created only here.
        /// </summary>
        private void this_load(object sender, EventArgs e)
        {
            // load condition combobox:
            List<string> conditions = new List<string>();
            foreach (SelectableItem si in SelectableItem.problemlistoptions)
                conditions.Add(si.Text);
            // The list box takes the placeholder's width and a height of 21. Its single option
            // column holds the display texts from problemlistoptions.
            problemList = new NORMETOListTextBox(true, conditionPlaceholder.Width, 21, null, new string[][] { conditions.ToArray() }, BorderStyle.Fixed3D);
            problemList.Name = "conditionListTB";
            problemList.MultiSelect = false;

            // It is added to the placeholder's parent at the same location and brought to the
            // front, so it covers the placeholder.
            conditionPlaceholder.Parent.Controls.Add(problemList);
            problemList.Location = conditionPlaceholder.Location;
            problemList.BringToFront();
            problemList.Tag = "filter";

            // A blank first item lets the range combo show "no range" ahead of the age ranges.
            SelectableItem blankSI = new SelectableItem(String.Empty, String.Empty);
            cboAgeDiag.Items.Add(blankSI);
            cboAgeDiag.Items.AddRange(FamilyHistory.AgeRanges);
        }

        private void rbDiagnosis_CheckedChanged(object sender, EventArgs e)
        {
            // Only the input for the checked radio button is enabled, so exactly one age input can
            // be edited at a time.
            txtAgeAtDiag.Enabled = rbDiagnosis1.Checked;
            cboAgeDiag.Enabled = rbDiagnosis2.Checked;
        }

        public void SetObservationInfo(NORMETOListView relativeList, POCG_MT000040UV01ClinicalObservation observation)
        {
            // condition:
            if(foundonsearch == true)
            {
                observation.code = new CD();
                observation.code.codeSystem = "SNOMED CT";
                observation.code.code = problemListcode;
                observation.code.displayName = problemList.Text;
                observation.nullFlavorSpecified = false;

            }
            else if (problemList.Text != String.Empty)
            {
                observation.code = new CD();
                observation.code.codeSystem = "SNOMED CT";
                observation.code.code = SelectableItem.getCode(SelectableItem.problemlistoptions, problemList.Text);
                observation.code.displayName = problemList.Text;
                observation.nullFlavorSpecified = false;
            }
            else
            {
                observation.code = null;
                observation.nullFlavor = NullFlavor.NI;
                observation.nullFlavorSpecified = true;
            }

            POCG_MT000040UV01DataEstimatedAge age = new POCG_MT000040UV01DataEstimatedAge();
            // Needs at least one selected row in relativeList. A row tagged with the patient gets
            // the patient age code, and any other row gets the family-member code.
            if ((relativeList.SelectedItems[0].Tag is POCG_MT000040UV01Patient))
            {
                age.code = FamilyHistory.AgeAtDiagnosisPatientCode();
            }
            else
            {
                age.code = FamilyHistory.AgeAtDiagnosisFamilyCode();
            }

            double years = 0.0;
            // Exact years need the first radio button and text that parses: "52" gives low = high
            // = 52. Unparsable text falls back to the range combo.
            if (rbDiagnosis1.Checked && double.TryParse(txtAgeAtDiag.Text, out years))
            {
                age.value = new IVL_REAL();
                age.value.low = new REAL();
                age.value.low.value = years;
                age.value.low.valueSpecified = true;
                age.value.high = new REAL();
                age.value.high.value = years;
                age.value.high.valueSpecified = true;
            }
            else
            {
                // The selected range item, which may be the blank one or null, is turned into an
                // interval by FamilyHistory.IntervalFromAge.
                age.value = FamilyHistory.IntervalFromAge(cboAgeDiag.SelectedItem as SelectableItem);
            }

            // A new subject replaces any earlier one, so the previous age data is discarded on
            // every call.
            observation.subject = new POCG_MT000040UV01Subject4();
            observation.subject.dataEstimatedAge = age;
        }

        public void correctControlsPreProc() { }
        /// <summary>
        /// Gives each age control a readable name in its ControlTag.
        /// </summary>
        public void correctControlsPostProc() 
        {
            rbDiagnosis1.Tag = new NORMETOControl.ControlTag("Age at Diagnosis - Years Set");
            txtAgeAtDiag.Tag = new NORMETOControl.ControlTag("Age at Diagnosis - Years");
            rbDiagnosis2.Tag = new NORMETOControl.ControlTag("Age at Diagnosis - Range Set");
            cboAgeDiag.Tag = new NORMETOControl.ControlTag("Age at Diagnosis - Range");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The code finder offers only SNOMED CT and reports the user's choice through
            // codeSet_Target.
            CodeFinderPage ch = new CodeFinderPage(codeSet_Target, new List<UmlsCodeFinder.CodeSystems>() { UmlsCodeFinder.CodeSystems.SNOMED_CT });
            ch.ShowDialog();
        }

        void codeSet_Target(object sender, CodeSetEventArgs e)
        {
            // Results with no code string are ignored. Otherwise the description becomes the
            // condition text and the code is kept for saving.
            if (e.wrapper != null && e.wrapper.code != null && !string.IsNullOrEmpty(e.wrapper.code.CodeStr))
            {
                problemList.Text = e.wrapper.code.Description;
                foundonsearch = true;
                problemListcode = e.wrapper.code.CodeStr;
            }
        }

        private void conditionPlaceholder_TextChanged(object sender, EventArgs e)
        {
            foundonsearch = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Add, Update and Remove buttons get no Click handlers here; owners reach them through
        /// the public properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbDiagnosis2 = new System.Windows.Forms.RadioButton();
            this.rbDiagnosis1 = new System.Windows.Forms.RadioButton();
            this.conditionPlaceholder = new System.Windows.Forms.TextBox();
            this.btnUpdateCondition = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.cboAgeDiag = new System.Windows.Forms.ComboBox();
            this.txtAgeAtDiag = new System.Windows.Forms.TextBox();
            this.btnRemoveCondition = new System.Windows.Forms.Button();
            this.btnAddCondition = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbDiagnosis2
            // 
            this.rbDiagnosis2.AutoSize = true;
            this.rbDiagnosis2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbDiagnosis2.ForeColor = System.Drawing.Color.Navy;
            this.rbDiagnosis2.Location = new System.Drawing.Point(219, 42);
            this.rbDiagnosis2.Name = "rbDiagnosis2";
            this.rbDiagnosis2.Size = new System.Drawing.Size(95, 20);
            this.rbDiagnosis2.TabIndex = 140;
            this.rbDiagnosis2.Text = "Age Range";
            this.rbDiagnosis2.UseVisualStyleBackColor = true;
            this.rbDiagnosis2.CheckedChanged += new System.EventHandler(this.rbDiagnosis_CheckedChanged);
            // 
            // rbDiagnosis1
            // 
            this.rbDiagnosis1.AutoSize = true;
            this.rbDiagnosis1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.rbDiagnosis1.ForeColor = System.Drawing.Color.Navy;
            this.rbDiagnosis1.Location = new System.Drawing.Point(8, 42);
            this.rbDiagnosis1.Name = "rbDiagnosis1";
            this.rbDiagnosis1.Size = new System.Drawing.Size(129, 20);
            this.rbDiagnosis1.TabIndex = 139;
            this.rbDiagnosis1.Text = "Age at Diagnosis";
            this.rbDiagnosis1.UseVisualStyleBackColor = true;
            this.rbDiagnosis1.CheckedChanged += new System.EventHandler(this.rbDiagnosis_CheckedChanged);
            // 
            // conditionPlaceholder
            // 
            this.conditionPlaceholder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.conditionPlaceholder.Location = new System.Drawing.Point(168, 7);
            this.conditionPlaceholder.Margin = new System.Windows.Forms.Padding(4);
            this.conditionPlaceholder.Name = "conditionPlaceholder";
            this.conditionPlaceholder.Size = new System.Drawing.Size(463, 22);
            this.conditionPlaceholder.TabIndex = 132;
            this.conditionPlaceholder.TextChanged += new System.EventHandler(this.conditionPlaceholder_TextChanged);
            // 
            // btnUpdateCondition
            // 
            this.btnUpdateCondition.BackColor = System.Drawing.Color.Navy;
            this.btnUpdateCondition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnUpdateCondition.ForeColor = System.Drawing.Color.White;
            this.btnUpdateCondition.Location = new System.Drawing.Point(711, 42);
            this.btnUpdateCondition.Margin = new System.Windows.Forms.Padding(4);
            this.btnUpdateCondition.Name = "btnUpdateCondition";
            this.btnUpdateCondition.Size = new System.Drawing.Size(107, 28);
            this.btnUpdateCondition.TabIndex = 136;
            this.btnUpdateCondition.Text = "Update";
            this.btnUpdateCondition.UseVisualStyleBackColor = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label13.ForeColor = System.Drawing.Color.Navy;
            this.label13.Location = new System.Drawing.Point(4, 10);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(133, 16);
            this.label13.TabIndex = 138;
            this.label13.Text = "Disease or Condition";
            // 
            // cboAgeDiag
            // 
            this.cboAgeDiag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAgeDiag.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cboAgeDiag.FormattingEnabled = true;
            this.cboAgeDiag.Location = new System.Drawing.Point(336, 41);
            this.cboAgeDiag.Margin = new System.Windows.Forms.Padding(4);
            this.cboAgeDiag.Name = "cboAgeDiag";
            this.cboAgeDiag.Size = new System.Drawing.Size(147, 24);
            this.cboAgeDiag.TabIndex = 134;
            // 
            // txtAgeAtDiag
            // 
            this.txtAgeAtDiag.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtAgeAtDiag.Location = new System.Drawing.Point(168, 41);
            this.txtAgeAtDiag.Margin = new System.Windows.Forms.Padding(4);
            this.txtAgeAtDiag.Name = "txtAgeAtDiag";
            this.txtAgeAtDiag.Size = new System.Drawing.Size(44, 22);
            this.txtAgeAtDiag.TabIndex = 133;
            // 
            // btnRemoveCondition
            // 
            this.btnRemoveCondition.BackColor = System.Drawing.Color.Navy;
            this.btnRemoveCondition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnRemoveCondition.ForeColor = System.Drawing.Color.White;
            this.btnRemoveCondition.Location = new System.Drawing.Point(826, 42);
            this.btnRemoveCondition.Margin = new System.Windows.Forms.Padding(4);
            this.btnRemoveCondition.Name = "btnRemoveCondition";
            this.btnRemoveCondition.Size = new System.Drawing.Size(107, 28);
            this.btnRemoveCondition.TabIndex = 137;
            this.btnRemoveCondition.Text = "Remove";
            this.btnRemoveCondition.UseVisualStyleBackColor = false;
            // 
            // btnAddCondition
            // 
            this.btnAddCondition.BackColor = System.Drawing.Color.Navy;
            this.btnAddCondition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnAddCondition.ForeColor = System.Drawing.Color.White;
            this.btnAddCondition.Location = new System.Drawing.Point(556, 42);
            this.btnAddCondition.Margin = new System.Windows.Forms.Padding(4);
            this.btnAddCondition.Name = "btnAddCondition";
            this.btnAddCondition.Size = new System.Drawing.Size(147, 28);
            this.btnAddCondition.TabIndex = 135;
            this.btnAddCondition.Text = "Add Condition";
            this.btnAddCondition.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(639, 4);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(77, 25);
            this.button1.TabIndex = 141;
            this.button1.Text = "Search";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // recPage_FamilyHistory_ConditionUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.rbDiagnosis2);
            this.Controls.Add(this.rbDiagnosis1);
            this.Controls.Add(this.conditionPlaceholder);
            this.Controls.Add(this.btnUpdateCondition);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cboAgeDiag);
            this.Controls.Add(this.txtAgeAtDiag);
            this.Controls.Add(this.btnRemoveCondition);
            this.Controls.Add(this.btnAddCondition);
            this.Name = "recPage_FamilyHistory_ConditionUserCtrl";
            this.Size = new System.Drawing.Size(937, 74);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
