/*
 * Provides a Windows Forms dialog for listing, adding, editing and removing the drug allergies of
 * one account. The list view at the top is filled from drugallergyWrapper.populateListView, and
 * selecting a row makes its wrapper the shared `wrap` and copies it into the detail controls. A
 * drug reaches `wrap` through loadDrug, from the RxNorm panel's LoadDrug event, the remote search
 * or a typed RxNorm code. Saving validates the status, severity and date order, saves the wrapper,
 * raises the caller's callback, then resets to a blank wrapper and rebuilds the list. In read-only
 * mode the constructor unhooks the Load and code-Leave handlers, so the list is never filled and
 * typed codes are never looked up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using System.Text;

namespace Callaren {
    public class repPage_AllergyAdd : Form, I_AuditLog_Control {
        private NORMETOAdmin admin;
        /// <summary>
        /// Caller's callback, raised with the affected wrapper after a successful save and after a
        /// removal; it may be null.
        /// </summary>
        private EventHandler<DrugAllergyUpdatedEventArgs> drugAllergyAdded;
        private int acctid;
        /// <summary>
        /// The allergy being edited, shared by every handler. It is replaced on list selection and
        /// on clear(), and stays null only in read-only mode when no drug was passed in.
        /// </summary>
        private drugallergyWrapper wrap;
        private bool readOnly;
        private NORMETOControl.ControlWrapper ctrlWrap;
        private System.Windows.Forms.Button button1;
        public normeto.opti.utilities.WaterMarkTextBox drugAtxtAllergen;
        public System.Windows.Forms.ComboBox drugAcmbStatus;
        private normeto.opti.utilities.WaterMarkTextBox drugAtxtCode;
        public System.Windows.Forms.ComboBox drugAcmbSeverity;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonRemove;
        private normeto.libs.NORMETORxNormPanel rxNormUserCtrl;
        private normeto.libs.NORMETOListView alrgLV;
        private System.Windows.Forms.Button button3;
        public System.Windows.Forms.ComboBox drugAcmbReaction;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label startDateLbl;
        private System.Windows.Forms.Label endDateLbl;
        private System.Windows.Forms.DateTimePicker startDTP;
        private System.Windows.Forms.DateTimePicker endDTP;
        private CodeUserCtrl snomedCodeUserCtrl;
        private normeto.libs.NORMETOCheckBox ignoreSnomedCodeCB;
        private System.Windows.Forms.Label orLbl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label bottomRightLbl;

        /// <summary>
        /// Chains to the full constructor with editing enabled and no control wrapper.
        /// </summary>
        public repPage_AllergyAdd(NORMETOAdmin _admin, int _acctid, EventHandler<DrugAllergyUpdatedEventArgs> _drugAllergyAdded, drugallergyWrapper _drug)
            : this(_admin, _acctid, _drugAllergyAdded, _drug, false, null) { }
        /// <summary>
        /// The order matters here: InitializeComponent attaches the Load and Leave handlers before
        /// the read-only branch removes them. The combo items are added before load() so that
        /// setCode has entries to match.
        /// </summary>
        public repPage_AllergyAdd(NORMETOAdmin _admin, int _acctid, EventHandler<DrugAllergyUpdatedEventArgs> _drugAllergyAdded, drugallergyWrapper _drug, bool readOnly, NORMETOControl.ControlWrapper ctrlWrap) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            admin = _admin;
            acctid = _acctid;
            drugAllergyAdded = _drugAllergyAdded;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            if (readOnly) {
                // Removing a freshly created delegate works because delegates compare equal by
                // target and method.
                Load -= new EventHandler(repPage_AllergyAdd_Load);
                drugAtxtCode.Leave -= new EventHandler(drugAtxtCode_Leave);
            } else
                rxNormUserCtrl.init();
            drugAcmbStatus.Items.AddRange(SelectableItem.medstatus);
            drugAcmbSeverity.Items.AddRange(SelectableItem.problemseverity);
            drugAcmbReaction.Items.AddRange(SelectableItem.allergyreaction);
            snomedCodeUserCtrl.TitleLblText = "SNOMED Code";
            if (_drug != null)
                wrap = _drug;
            // Editable forms always get a wrapper. A read-only form with no drug keeps `wrap`
            // null, so load() below does nothing.
            if (!readOnly && wrap == null)
                createBlankWrapper();
            load();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Starts a new, unsaved allergy for this account, with its start date set to today at
        /// midnight.
        /// </summary>
        private void createBlankWrapper() {
            wrap = new drugallergyWrapper(new DrugAllergy(), acctid);
            wrap.allergy.StartDate = NORMETOClock.getNow().Date;
        }

        /// <summary>
        /// Accepts a medication chosen elsewhere and applies it to `wrap`. A null medication or a
        /// null wrapper is ignored.
        /// </summary>
        private void loadDrug(Object sender, NORMETORxNormPanel.LoadDrugEventArgs e) {
            if (e.Medication == null || wrap == null)
                return;
            // An audit query record is written only for an editable form showing a stored record,
            // where both the account and fid are positive.
            if (!readOnly && wrap.acctid > 0 && wrap.fid > 0 && AuditLog_Status.auditLogIsEnabled()) {
                AuditLog_RecordAction arec = new AuditLog_RecordAction(wrap.acctid, null, false, wrap.fid, null, "ehr_file", 0, NORMETOAdmin.DataType.DrugAllergy, NORMETOAdmin.DataActionType.Query);
                arec.description = "Displaying Allergy";
                AuditLog_RecordAction.add(arec);
            }
            wrap.allergy.Drug = e.Medication;
            // The current combo choices are copied into the allergy first, because load() below
            // sets the combos from the allergy and would otherwise overwrite the user's picks.
            wrap.allergy.Reaction = SelectableItem.getCode(drugAcmbReaction);
            wrap.allergy.Status = SelectableItem.getCode(drugAcmbStatus);
            try {
                // An empty severity code leaves the stored severity alone. A FormatException is
                // swallowed here, whereas button1_Click reports it.
                if (!string.Equals("", SelectableItem.getCode(drugAcmbSeverity)))
                    wrap.allergy.Severity = SelectableItem.getCode(drugAcmbSeverity);
            } catch (FormatException) { }
            load(wrap.allergy);
        }

        private void load() {
            if (wrap != null)
                load(wrap.allergy);
        }

        /// <summary>
        /// Pushes one allergy into every detail control without changing `wrap`.
        /// </summary>
        private void load(DrugAllergy allergy) {
            SelectableItem.setCode(drugAcmbReaction, allergy.Reaction);
            SelectableItem.setCode(drugAcmbSeverity, allergy.Severity);
            SelectableItem.setCode(drugAcmbStatus, allergy.Status);
            if (allergy.Drug != null) {
                this.drugAtxtAllergen.Text = allergy.Drug.Generic;
                // Falls back to the brand name when the generic name is empty.
                if (String.Empty.Equals(drugAtxtAllergen.Text))
                    drugAtxtAllergen.Text = allergy.Drug.BrandName;
                this.drugAtxtCode.Text = allergy.Drug.RxCode;

                // Once a drug is shown, the status defaults to the first list entry if none is
                // selected.
                if (String.IsNullOrEmpty(drugAcmbStatus.Text) && drugAcmbStatus.Items.Count > 0)
                    this.drugAcmbStatus.SelectedIndex = 0;
            } else {
                this.drugAtxtAllergen.Text = String.Empty;
                this.drugAtxtCode.Text = String.Empty;
            }

            // The picker is checked before the value is assigned, and its value is reset to today.
            // A stored date outside the picker's range, or DateTime.MinValue, keeps today as the
            // value and leaves the picker unchecked by the next assignment.
            this.startDTP.Checked = true;
            this.startDTP.Value = DateTime.Today;
            if (!allergy.StartDate.Equals(DateTime.MinValue) && allergy.StartDate >= startDTP.MinDate && allergy.StartDate <= startDTP.MaxDate)
                this.startDTP.Value = allergy.StartDate;
            // The check box shows a stored date only when the NotSet flag is false and the date is
            // usable. For example, a StartDate of DateTime.MinValue yields an unchecked picker
            // that shows today.
            this.startDTP.Checked = (!allergy.StartDateNotSet && !allergy.StartDate.Equals(DateTime.MinValue) && allergy.StartDate >= startDTP.MinDate && allergy.StartDate <= startDTP.MaxDate);
            this.endDTP.Checked = true;
            this.endDTP.Value = DateTime.Today;
            if (!allergy.EndDate.Equals(DateTime.MinValue) && allergy.EndDate >= endDTP.MinDate && allergy.EndDate <= endDTP.MaxDate)
                this.endDTP.Value = allergy.EndDate;
            this.endDTP.Checked = (!allergy.EndDateNotSet && !allergy.EndDate.Equals(DateTime.MinValue) && allergy.EndDate >= endDTP.MinDate && allergy.EndDate <= endDTP.MaxDate);

            snomedCodeUserCtrl.setCode(allergy.SnomedCode);
            ignoreSnomedCodeCB.Checked = allergy.IgnoreSnomedCode;
        }

        /// <summary>
        /// A blank wrapper is created first so that the final load() shows empty fields. Clearing
        /// the selection raises SelectedIndexChanged, but with nothing selected that handler loads
        /// nothing.
        /// </summary>
        private void clear() {
            createBlankWrapper();
            rxNormUserCtrl.clearEverything();
            alrgLV.SelectedItems.Clear();
            load();
        }

        private void save(NORMETOAdmin.DataViewType dataViewType) {
            wrap.save(dataViewType);
        }

        private void repPage_AllergyAdd_Load(object sender, EventArgs e) {
            populateListView();
        }

        /// <summary>
        /// Rebuilds the columns and rows, then reselects the row equal to `wrap`. Row tags may be
        /// wrappers or bare DrugAllergy objects, and the latter are wrapped with this account id
        /// just for the Equals comparison.
        /// </summary>
        private void populateListView() {
            alrgLV.Items.Clear();
            alrgLV.Columns.Clear();
            drugallergyWrapper.populateListView(alrgLV, acctid);
            if (wrap != null) {
                foreach (ListViewItem lvi in alrgLV.Items) {
                    if (lvi.Tag == null || (!(lvi.Tag is drugallergyWrapper) && !(lvi.Tag is DrugAllergy)))
                        continue;
                    else if (lvi.Tag is drugallergyWrapper) {
                        drugallergyWrapper tagalrg = (drugallergyWrapper)lvi.Tag;
                        if (tagalrg.Equals(wrap))
                            lvi.Selected = true;
                    } else if (lvi.Tag is DrugAllergy) {
                        drugallergyWrapper tagalrg = new drugallergyWrapper((DrugAllergy)lvi.Tag, acctid);
                        if (tagalrg.Equals(wrap))
                            lvi.Selected = true;
                    }
                }
            }
        }


        /// <summary>
        /// Save handler. It proceeds only when an RxNorm code is typed or a SNOMED code is entered;
        /// otherwise it offers to close the form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            if (wrap != null) {
                if (wrap.allergy != null) {
                    Code code = snomedCodeUserCtrl.getCode(); 
                    if (!(drugAtxtCode.Text == null || String.Empty.Equals(drugAtxtCode.Text)) || (code != null && !string.IsNullOrEmpty(code.CodeStr))) {
                        StringBuilder errorsb = new StringBuilder();

                        // A code typed without a loaded drug is turned into a Medication here. A
                        // null result or any exception leaves an empty Medication, so Drug is
                        // never null afterwards.
                        if (wrap.allergy.Drug == null && !string.IsNullOrEmpty(drugAtxtCode.Text)) {
                            try {
                                wrap.allergy.Drug = NORMETORxNormPanel.createMed(drugAtxtCode.Text);
                                if (wrap.allergy.Drug == null)
                                    wrap.allergy.Drug = new Medication();
                            } catch (Exception) {
                                wrap.allergy.Drug = new Medication();
                            }
                        }

                        wrap.allergy.Reaction = SelectableItem.getCode(drugAcmbReaction);
                        wrap.allergy.Status = SelectableItem.getCode(drugAcmbStatus);
                        // An empty status code counts as an error. Errors are collected so that
                        // the user sees them all in one message.
                        if (String.Empty.Equals(wrap.allergy.Status))
                            errorsb.Append("Status is invalid").AppendLine();
                        try {
                            wrap.allergy.Severity = SelectableItem.getCode(drugAcmbSeverity);
                        } catch (FormatException) {
                            errorsb.Append("Severity is invalid").AppendLine();
                        }

                        // When both dates are set and start is after end, for example 03/10 to
                        // 03/01, an error is added and neither date is copied. Otherwise an
                        // unchecked picker sets its NotSet flag and leaves the stored date as it
                        // was.
                        if (startDTP.Checked && endDTP.Checked && startDTP.Value > endDTP.Value) {
                            errorsb.Append("Start Date is greater than End Date").AppendLine();
                        } else {
                            wrap.allergy.StartDateNotSet = !startDTP.Checked;
                            if (startDTP.Checked)
                                wrap.allergy.StartDate = startDTP.Value;
                            wrap.allergy.EndDateNotSet = !endDTP.Checked;
                            if (endDTP.Checked)
                                wrap.allergy.EndDate = endDTP.Value;
                        }

                        wrap.allergy.SnomedCode = code;
                        wrap.allergy.IgnoreSnomedCode = ignoreSnomedCodeCB.Checked;

                        // By this point the drug, reaction, status and SNOMED fields have already
                        // been changed in memory even when errors cause the early return.
                        if (errorsb.Length > 0) {
                            MessageBox.Show(errorsb.ToString(), "Warning", MessageBoxButtons.OK);
                            return;
                        }
                        // Saving comes first, then the callback, then the reset to a blank entry
                        // and the list rebuild that shows the new record.
                        wrap.save(NORMETOAdmin.DataViewType.Problem);
                        if (drugAllergyAdded != null)
                            drugAllergyAdded.Invoke(this, new DrugAllergyUpdatedEventArgs(wrap));
                        clear();
                        populateListView();
                    } else {
                        if (MessageBox.Show("Nothing Selected, Do you want to close this window?", "Warning", MessageBoxButtons.OKCancel).Equals(DialogResult.OK))
                            Close();
                    }
                }
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Opens the remote RxNorm search with loadDrug as its callback.
            new searchRxNorm(NORMETORxNormPanel.searchType.REMOTE, new EventHandler<NORMETORxNormPanel.LoadDrugEventArgs>(loadDrug));
        }

        /// <summary>
        /// Looks the code up only when it differs from the RxCode of the drug already loaded, so
        /// leaving an unchanged field triggers no lookup.
        /// </summary>
        private void drugAtxtCode_Leave(object sender, EventArgs e) {
            if (!String.IsNullOrEmpty(drugAtxtCode.Text)) {
                if (wrap == null || wrap.allergy == null || wrap.allergy.Drug == null || !drugAtxtCode.Text.Equals(wrap.allergy.Drug.RxCode)) {
                    Medication m = NORMETORxNormPanel.createMed(drugAtxtCode.Text);
                    // A lookup that returns nothing or an empty RxCode is rejected, and focus
                    // returns to the field.
                    if (m == null || m.RxCode == null || String.Empty.Equals(m.RxCode)) {
                        MessageBox.Show("Invalid RxNorm Code", "Warning", MessageBoxButtons.OK);
                        drugAtxtCode.Focus();
                    } else {
                        loadDrug(null, new NORMETORxNormPanel.LoadDrugEventArgs(m));
                    }
                }
            } else {
                // An emptied code field loads a blank Medication, which clears the allergen and
                // code text through load().
                loadDrug(null, new NORMETORxNormPanel.LoadDrugEventArgs(new Medication()));
            }
        }

        /// <summary>
        /// After confirmation, deletes the current wrapper, notifies the caller with the removed
        /// wrapper, and resets the form.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e) {
            if (wrap != null) {
                if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to delete?", "Confirm Delete", MessageBoxButtons.YesNo))) {
                    wrap.removeFromDatabase(NORMETOAdmin.DataViewType.Problem);
                    if (drugAllergyAdded != null)
                        drugAllergyAdded.Invoke(this, new DrugAllergyUpdatedEventArgs(wrap));
                    clear();
                    populateListView();
                }
            } else {
                if (MessageBox.Show("Nothing Selected, Do you want to close this window?", "Warning", MessageBoxButtons.OKCancel).Equals(DialogResult.OK))
                    Close();
            }
        }

        /// <summary>
        /// All rows are repainted white and then the selected ones are highlighted. Each selected
        /// row's tag becomes `wrap` in turn, so with several selected the last one processed stays
        /// loaded.
        /// </summary>
        private void cniListView1_SelectedIndexChanged(object sender, EventArgs e) {
            foreach (ListViewItem lvi in alrgLV.Items)
                lvi.BackColor = System.Drawing.Color.White;
            foreach (ListViewItem lvi in alrgLV.SelectedItems) {
                lvi.BackColor = System.Drawing.Color.Aquamarine;
                wrap = (drugallergyWrapper)lvi.Tag;
                load();
            }
        }

        private void button3_Click(object sender, EventArgs e) {
            clear();
        }

        /// <summary>
        /// Makes the allergen text editable, which the designer sets read-only.
        /// </summary>
        public void correctControlsPreProc() {
            drugAtxtAllergen.ReadOnly = false;
        }

        /// <summary>
        /// Gives the detail controls display names through ControlTag and disables the list and the
        /// RxNorm panel.
        /// </summary>
        public void correctControlsPostProc() {
            drugAtxtCode.Tag = new NORMETOControl.ControlTag("RxNorm Code");
            drugAtxtAllergen.Tag = new NORMETOControl.ControlTag("Allergy Name");
            drugAcmbReaction.Tag = new NORMETOControl.ControlTag("Reaction");
            startDTP.Tag = new NORMETOControl.ControlTag("Start Date");
            endDTP.Tag = new NORMETOControl.ControlTag("End Date");
            drugAcmbStatus.Tag = new NORMETOControl.ControlTag("Status");
            drugAcmbSeverity.Tag = new NORMETOControl.ControlTag("Severity");
            alrgLV.Enabled = false;
            rxNormUserCtrl.Enabled = false;
        }

        private void label5_Click(object sender, EventArgs e){}

        /// <summary>
        /// Every control is pinned to top-left while the form resizes, so that controls anchored to
        /// the bottom do not shift, and the original anchors are restored afterwards.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            //store values of all controls
            AnchorStyles[] ctrlAnchors = new AnchorStyles[this.Controls.Count];
            for (int i = 0; i < this.Controls.Count; i++) {
                ctrlAnchors[i] = this.Controls[i].Anchor;
                this.Controls[i].Anchor = (AnchorStyles.Left | AnchorStyles.Top);
            }

            if (checkBox1.Checked) {
                snomedCodeUserCtrl.Visible = true;
                orLbl.Visible = true;
                ignoreSnomedCodeCB.Visible = true;
                // Growing sets Height before raising MinimumSize. Shrinking lowers MinimumSize
                // before Height, because the form height cannot go below its minimum. For example,
                // the minimum height goes from 550 to 660 and back.
                this.Height += 110;
                this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, this.MinimumSize.Height + 110);
                NORMETOControl.moveControlsBelow(snomedCodeUserCtrl, true, 5, new List<Control>() { orLbl, ignoreSnomedCodeCB });
            } else {
                snomedCodeUserCtrl.Visible = false;
                orLbl.Visible = false;
                ignoreSnomedCodeCB.Visible = false;
                this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, this.MinimumSize.Height - 110);
                this.Height -= 110;
                NORMETOControl.moveControlsBelow(snomedCodeUserCtrl, false, 5, new List<Control>() { orLbl, ignoreSnomedCodeCB });
            }
            //set all controls back to their proper anchers
            for (int i = 0; i < this.Controls.Count; i++)
                this.Controls[i].Anchor = ctrlAnchors[i];
        }

        /// <summary>
        /// Designer layout. The SNOMED control, the OR label and the ignore check box start hidden
        /// until checkBox1 reveals them. The Load handler attached here may be removed again by the
        /// constructor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_AllergyAdd));
            this.button1 = new System.Windows.Forms.Button();
            this.drugAcmbStatus = new System.Windows.Forms.ComboBox();
            this.drugAcmbSeverity = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.drugAtxtCode = new normeto.opti.utilities.WaterMarkTextBox();
            this.drugAtxtAllergen = new normeto.opti.utilities.WaterMarkTextBox();
            this.drugAcmbReaction = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.startDateLbl = new System.Windows.Forms.Label();
            this.endDateLbl = new System.Windows.Forms.Label();
            this.startDTP = new System.Windows.Forms.DateTimePicker();
            this.endDTP = new System.Windows.Forms.DateTimePicker();
            this.alrgLV = new normeto.libs.NORMETOListView();
            this.rxNormUserCtrl = new normeto.libs.NORMETORxNormPanel();
            this.ignoreSnomedCodeCB = new normeto.libs.NORMETOCheckBox();
            this.orLbl = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.bottomRightLbl = new System.Windows.Forms.Label();
            this.snomedCodeUserCtrl = new CodeUserCtrl();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(2, 227);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(113, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "Save Drug Allergy";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // drugAcmbStatus
            // 
            this.drugAcmbStatus.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.drugAcmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drugAcmbStatus.FormattingEnabled = true;
            this.drugAcmbStatus.Location = new System.Drawing.Point(503, 150);
            this.drugAcmbStatus.Name = "drugAcmbStatus";
            this.drugAcmbStatus.Size = new System.Drawing.Size(233, 21);
            this.drugAcmbStatus.TabIndex = 4;
            // 
            // drugAcmbSeverity
            // 
            this.drugAcmbSeverity.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.drugAcmbSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drugAcmbSeverity.FormattingEnabled = true;
            this.drugAcmbSeverity.Location = new System.Drawing.Point(503, 176);
            this.drugAcmbSeverity.Name = "drugAcmbSeverity";
            this.drugAcmbSeverity.Size = new System.Drawing.Size(233, 21);
            this.drugAcmbSeverity.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(460, 154);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 49;
            this.label1.Text = "Status";
            // 
            // label2
            // 
            this.label2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(453, 180);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 50;
            this.label2.Text = "Severity";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.buttonRemove.BackColor = System.Drawing.Color.Navy;
            this.buttonRemove.ForeColor = System.Drawing.Color.White;
            this.buttonRemove.Location = new System.Drawing.Point(607, 230);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(129, 23);
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Text = "Remove Drug Allergy";
            this.buttonRemove.UseVisualStyleBackColor = false;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // button3
            // 
            this.button3.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(129, 227);
            this.button3.Margin = new System.Windows.Forms.Padding(2);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(113, 23);
            this.button3.TabIndex = 8;
            this.button3.Text = "Clear";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // drugAtxtCode
            // 
            this.drugAtxtCode.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.drugAtxtCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.drugAtxtCode.Location = new System.Drawing.Point(2, 150);
            this.drugAtxtCode.Name = "drugAtxtCode";
            this.drugAtxtCode.Size = new System.Drawing.Size(121, 20);
            this.drugAtxtCode.TabIndex = 2;
            this.drugAtxtCode.WaterMarkColor = System.Drawing.Color.Gray;
            this.drugAtxtCode.WaterMarkText = "RxNorm";
            this.drugAtxtCode.Leave += new System.EventHandler(this.drugAtxtCode_Leave);
            // 
            // drugAtxtAllergen
            // 
            this.drugAtxtAllergen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.drugAtxtAllergen.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.drugAtxtAllergen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.drugAtxtAllergen.Location = new System.Drawing.Point(126, 151);
            this.drugAtxtAllergen.Name = "drugAtxtAllergen";
            this.drugAtxtAllergen.ReadOnly = true;
            this.drugAtxtAllergen.Size = new System.Drawing.Size(314, 20);
            this.drugAtxtAllergen.TabIndex = 3;
            this.drugAtxtAllergen.WaterMarkColor = System.Drawing.Color.Gray;
            this.drugAtxtAllergen.WaterMarkText = "Allergen";
            // 
            // drugAcmbReaction
            // 
            this.drugAcmbReaction.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.drugAcmbReaction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drugAcmbReaction.FormattingEnabled = true;
            this.drugAcmbReaction.Location = new System.Drawing.Point(182, 177);
            this.drugAcmbReaction.Name = "drugAcmbReaction";
            this.drugAcmbReaction.Size = new System.Drawing.Size(258, 21);
            this.drugAcmbReaction.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(126, 180);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 57;
            this.label3.Text = "Reaction";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial Black", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(3, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(257, 17);
            this.label4.TabIndex = 58;
            this.label4.Text = "CURRENT ALLERGIES (MODIFY/VIEW)";
            // 
            // label5
            // 
            this.label5.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.label5.Font = new System.Drawing.Font("Arial Black", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Navy;
            this.label5.Location = new System.Drawing.Point(3, 249);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(276, 14);
            this.label5.TabIndex = 59;
            this.label5.Text = "SEARCH ONLINE FOR ALLERGIES (ADD)";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // startDateLbl
            // 
            this.startDateLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.startDateLbl.AutoSize = true;
            this.startDateLbl.Location = new System.Drawing.Point(118, 205);
            this.startDateLbl.Name = "startDateLbl";
            this.startDateLbl.Size = new System.Drawing.Size(58, 13);
            this.startDateLbl.TabIndex = 60;
            this.startDateLbl.Text = "Start Date:";
            // 
            // endDateLbl
            // 
            this.endDateLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.endDateLbl.AutoSize = true;
            this.endDateLbl.Location = new System.Drawing.Point(314, 205);
            this.endDateLbl.Name = "endDateLbl";
            this.endDateLbl.Size = new System.Drawing.Size(55, 13);
            this.endDateLbl.TabIndex = 61;
            this.endDateLbl.Text = "End Date:";
            // 
            // startDTP
            // 
            this.startDTP.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.startDTP.Checked = false;
            this.startDTP.CustomFormat = "MM/dd/yyyy";
            this.startDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDTP.Location = new System.Drawing.Point(182, 202);
            this.startDTP.Name = "startDTP";
            this.startDTP.ShowCheckBox = true;
            this.startDTP.Size = new System.Drawing.Size(115, 20);
            this.startDTP.TabIndex = 62;
            // 
            // endDTP
            // 
            this.endDTP.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.endDTP.Checked = false;
            this.endDTP.CustomFormat = "MM/dd/yyyy";
            this.endDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDTP.Location = new System.Drawing.Point(375, 202);
            this.endDTP.Name = "endDTP";
            this.endDTP.ShowCheckBox = true;
            this.endDTP.Size = new System.Drawing.Size(115, 20);
            this.endDTP.TabIndex = 63;
            // 
            // alrgLV
            // 
            this.alrgLV.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.alrgLV.HideSelection = false;
            this.alrgLV.Location = new System.Drawing.Point(2, 17);
            this.alrgLV.Margin = new System.Windows.Forms.Padding(2);
            this.alrgLV.Name = "alrgLV";
            this.alrgLV.Size = new System.Drawing.Size(739, 109);
            this.alrgLV.TabIndex = 0;
            this.alrgLV.UseCompatibleStateImageBehavior = false;
            this.alrgLV.SelectedIndexChanged += new System.EventHandler(this.cniListView1_SelectedIndexChanged);
            // 
            // rxNormUserCtrl
            // 
            this.rxNormUserCtrl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.rxNormUserCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rxNormUserCtrl.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.rxNormUserCtrl.Location = new System.Drawing.Point(2, 262);
            this.rxNormUserCtrl.medication = null;
            this.rxNormUserCtrl.Name = "rxNormUserCtrl";
            this.rxNormUserCtrl.Size = new System.Drawing.Size(743, 254);
            this.rxNormUserCtrl.TabIndex = 1;
            this.rxNormUserCtrl.Type = normeto.libs.NORMETORxNormPanel.searchType.LOCAL;
            this.rxNormUserCtrl.LoadDrug += new System.EventHandler<normeto.libs.NORMETORxNormPanel.LoadDrugEventArgs>(this.loadDrug);
            // 
            // ignoreSnomedCodeCB
            // 
            this.ignoreSnomedCodeCB.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.ignoreSnomedCodeCB.AutoSize = true;
            this.ignoreSnomedCodeCB.Location = new System.Drawing.Point(595, 269);
            this.ignoreSnomedCodeCB.Name = "ignoreSnomedCodeCB";
            this.ignoreSnomedCodeCB.Size = new System.Drawing.Size(134, 17);
            this.ignoreSnomedCodeCB.TabIndex = 65;
            this.ignoreSnomedCodeCB.Text = "Ignore SNOMED Code";
            this.ignoreSnomedCodeCB.UseVisualStyleBackColor = true;
            this.ignoreSnomedCodeCB.Visible = false;
            // 
            // orLbl
            // 
            this.orLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.orLbl.AutoSize = true;
            this.orLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orLbl.ForeColor = System.Drawing.Color.Navy;
            this.orLbl.Location = new System.Drawing.Point(554, 269);
            this.orLbl.Name = "orLbl";
            this.orLbl.Size = new System.Drawing.Size(33, 19);
            this.orLbl.TabIndex = 66;
            this.orLbl.Text = "OR";
            this.orLbl.Visible = false;
            // 
            // label6
            // 
            this.label6.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.label6.Font = new System.Drawing.Font("Arial Black", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Navy;
            this.label6.Location = new System.Drawing.Point(3, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(131, 14);
            this.label6.TabIndex = 67;
            this.label6.Text = "ALLERGY DETAILS";
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.checkBox1.AutoSize = true;
            this.checkBox1.ForeColor = System.Drawing.Color.Navy;
            this.checkBox1.Location = new System.Drawing.Point(558, 204);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(123, 17);
            this.checkBox1.TabIndex = 68;
            this.checkBox1.Text = "Add SNOMED Code";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // bottomRightLbl
            // 
            this.bottomRightLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.bottomRightLbl.AutoSize = true;
            this.bottomRightLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bottomRightLbl.ForeColor = System.Drawing.Color.Navy;
            this.bottomRightLbl.Location = new System.Drawing.Point(718, 489);
            this.bottomRightLbl.Name = "bottomRightLbl";
            this.bottomRightLbl.Size = new System.Drawing.Size(20, 19);
            this.bottomRightLbl.TabIndex = 69;
            this.bottomRightLbl.Text = "X";
            // 
            // snomedCodeUserCtrl
            // 
            this.snomedCodeUserCtrl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.snomedCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.snomedCodeUserCtrl.Location = new System.Drawing.Point(2, 228);
            this.snomedCodeUserCtrl.MinimumSize = new System.Drawing.Size(536, 103);
            this.snomedCodeUserCtrl.Name = "snomedCodeUserCtrl";
            this.snomedCodeUserCtrl.Size = new System.Drawing.Size(536, 103);
            this.snomedCodeUserCtrl.SqliteEnabled = true;
            this.snomedCodeUserCtrl.TabIndex = 64;
            this.snomedCodeUserCtrl.Visible = false;
            // 
            // repPage_AllergyAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(741, 511);
            this.Controls.Add(this.bottomRightLbl);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.orLbl);
            this.Controls.Add(this.ignoreSnomedCodeCB);
            this.Controls.Add(this.snomedCodeUserCtrl);
            this.Controls.Add(this.endDTP);
            this.Controls.Add(this.startDTP);
            this.Controls.Add(this.endDateLbl);
            this.Controls.Add(this.startDateLbl);
            this.Controls.Add(this.alrgLV);
            this.Controls.Add(this.drugAcmbReaction);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.drugAcmbSeverity);
            this.Controls.Add(this.drugAcmbStatus);
            this.Controls.Add(this.drugAtxtCode);
            this.Controls.Add(this.drugAtxtAllergen);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.rxNormUserCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(757, 550);
            this.Name = "repPage_AllergyAdd";
            this.Text = "Drug Allergy Add";
            this.Load += new System.EventHandler(this.repPage_AllergyAdd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
