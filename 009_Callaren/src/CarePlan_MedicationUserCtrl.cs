/*
 * Edits one medication entry of a care plan. The constructor fills the pick lists from
 * SelectableItem and, when given a record, passes it to load. load copies the instructions, the
 * order's status and date, the first direction (dose, frequency, route, duration) and the RxNorm
 * drug code into the controls. save reads the controls back into a brand-new MedRecPlanMedication
 * and leaves the record passed in untouched. correctControlsPostProc labels each editable control
 * with a ControlTag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using static normeto.libs.NORMETOControl;

namespace Callaren {
    public class CarePlan_MedicationUserCtrl : System.Windows.Forms.UserControl, I_AuditLog_Control {
        /// <summary>
        /// Record handed to the constructor; it is loaded once there and otherwise only replaced by
        /// the caller through load or save.
        /// </summary>
        MedRecPlanMedication m;
        bool readOnly;
        ControlWrapper ctrlWrap;

        CodeUserCtrl medCodeUserCtrl;
        public ComboBox medStatusCmbBx;
        Label medStatusLbl;
        Label medRouteLbl;
        ComboBox medRouteCmbBx;
        DateTimePicker medStartDTP;
        Label medStartDateLbl;
        private ComboBox medDurationCmbBx;
        private ComboBox medDoseUnitCmbBx;
        private NumericUpDown medDurationNUD;
        private NumericUpDown medDoseAmountNUD;
        private Label medDoseAmountLbl;
        private Label medDurationLbl;
        private ComboBox medFrequencyCmbBx;
        private Label medFrequencyLbl;
        private NumericUpDown medFrequencyNUD;
        private Label medInstructionsLbl;
        private RichTextBox medInstructionsRTB;

        /// <summary>
        /// Chains to the main constructor with no record, so only the pick lists are filled and
        /// load is skipped.
        /// </summary>
        public CarePlan_MedicationUserCtrl() : this(null, false, null) { }

        private System.ComponentModel.IContainer components = null;

        public CarePlan_MedicationUserCtrl(MedRecPlanMedication m, bool readOnly, ControlWrapper ctrlWrap) {
            this.m = m;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;

            // Must run first: it creates every control that the lines below fill or load into.
            InitializeComponent();

            medCodeUserCtrl.TitleLblText = "Medication:";
            medCodeUserCtrl.searchType = CodeUserCtrl.SearchType.RxNormCodeFinder;

            // Lists are filled before load runs, so load always works on populated boxes;
            // frequency and duration share the same times list.
            this.medStatusCmbBx.Items.AddRange(SelectableItem.medstatus);
            this.medDurationCmbBx.Items.AddRange(SelectableItem.times);
            this.medFrequencyCmbBx.Items.AddRange(SelectableItem.times);
            this.medDoseUnitCmbBx.Items.AddRange(SelectableItem.unitsRxNorm);

            this.medRouteCmbBx.Items.AddRange(SelectableItem.routeOfAdministrationNcit);

            if (m != null) load(m);
        }

        /// <summary>
        /// The dose-unit, frequency and duration boxes are editable (not DropDownList), so their
        /// Text is blanked; the status and route boxes only need their selection cleared. The start
        /// date becomes today and checked, not unchecked.
        /// </summary>
        public void clear() {
            this.medInstructionsRTB.Text = string.Empty;
            this.medCodeUserCtrl.clear();
            this.medStatusCmbBx.SelectedIndex = -1;
            this.medDoseAmountNUD.Value = 0;
            this.medDoseUnitCmbBx.Text = string.Empty;
            this.medFrequencyNUD.Value = 0;
            this.medFrequencyCmbBx.Text = string.Empty;
            this.medStartDTP.Checked = true;
            this.medStartDTP.Value = DateTime.Today;
            this.medRouteCmbBx.SelectedIndex = -1;
            this.medDurationNUD.Value = 0;
            this.medDurationCmbBx.Text = string.Empty;
        }

        /// <summary>
        /// A null record returns at once. Nothing is cleared first, so any field the record lacks
        /// keeps whatever the control already showed; call clear before loading into a reused
        /// control.
        /// </summary>
        public void load(MedRecPlanMedication m) {
            if (m == null) return;
            this.medInstructionsRTB.Text = (m.instructions != null ? m.instructions : string.Empty);
            if (m.basicOrder != null) {
                if (!string.IsNullOrEmpty(m.basicOrder.Status)) SelectableItem.setCode(this.medStatusCmbBx, m.basicOrder.Status);
                // DateTime.MinValue is treated as no date, leaving the picker as it was.
                if (m.basicOrder.Date > DateTime.MinValue) {
                    medStartDTP.Checked = true;
                    medStartDTP.Value = m.basicOrder.Date;
                }
                // Only a MedicationOrder item is read; any other item type leaves dose, route and
                // drug untouched, and only Directions[0] is used.
                if (m.basicOrder.Item != null && m.basicOrder.Item is MedicationOrder) {
                    MedicationOrder meds = (MedicationOrder)m.basicOrder.Item;
                    if (ValneVo.NotNullOrEmpty<MedOrderSIG>(meds.Directions)) {
                        // Dose Amount
                        if (meds.Directions[0].PeriodicAmount != null) {
                            // The NumericUpDown range is 0 to 1000 (designer Maximum, default
                            // Minimum), and setting Value outside it throws
                            // ArgumentOutOfRangeException.
                            this.medDoseAmountNUD.Value = meds.Directions[0].PeriodicAmount.Value;
                            SelectableItem.setCode(this.medDoseUnitCmbBx, meds.Directions[0].PeriodicAmount.Units);
                        }

                        // Frequency
                        if (meds.Directions[0].Rate != null) {
                            this.medFrequencyNUD.Value = meds.Directions[0].Rate.Occurances;
                            SelectableItem.setCode(this.medFrequencyCmbBx, meds.Directions[0].Rate.Period);
                        }

                        // Route
                        if (!string.IsNullOrEmpty(meds.Directions[0].Route2)) SelectableItem.setCode(this.medRouteCmbBx, meds.Directions[0].Route2);

                        // Duration
                        if (meds.Directions[0].Duration != null) {
                            this.medDurationNUD.Value = meds.Directions[0].Duration.Occurances;
                            SelectableItem.setCode(this.medDurationCmbBx, meds.Directions[0].Duration.Period);
                        }
                    }

                    if (meds.Drug != null) {
                        if (!string.IsNullOrEmpty(meds.Drug.RxCode)) {
                            Code rxNormCode = new Code();
                            rxNormCode.CodeStr = meds.Drug.RxCode;
                            // Brand name wins over generic name; when both are empty the code
                            // keeps no description.
                            if (!string.IsNullOrEmpty(meds.Drug.BrandName)) rxNormCode.Description = meds.Drug.BrandName;
                            else if (!string.IsNullOrEmpty(meds.Drug.Generic)) rxNormCode.Description = meds.Drug.Generic;
                            rxNormCode.CodeSystem = "RxNorm";
                            this.medCodeUserCtrl.setCode(rxNormCode);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Always builds a new order holding exactly one MedicationOrder with one MedOrderSIG,
        /// mirroring what load reads back from Directions[0].
        /// </summary>
        public void save(out MedRecPlanMedication inst) {
            BasicOrder bo = BasicOrder.createBasic();

            MedicationOrder mo = new MedicationOrder();
            bo.Item = mo;

            mo.Directions = new List<MedOrderSIG>();
            MedOrderSIG sig = new MedOrderSIG();
            mo.Directions.Add(sig);

            Medication drug = new Medication();
            mo.Drug = drug;
            Code c = medCodeUserCtrl.getCode();
            if (c != null && !string.IsNullOrEmpty(c.CodeStr)) {
                drug.RxCode = c.CodeStr;
                // Both names get the same description, so load's brand-first choice returns it
                // unchanged.
                drug.BrandName = drug.Generic = c.Description;
            }

            bo.Status = SelectableItem.getCode(this.medStatusCmbBx);
            // The picker's Value is stored even when its check box is unchecked.
            bo.Date = this.medStartDTP.Value;
            // The Amount is always created, but only filled when a number or unit was entered. For
            // example, dose 0 with a blank unit keeps the default Amount. Dose 5 with a blank unit
            // stores Value 5 and whatever getCode returns for the empty box. Decimal.ToInt32
            // truncates, but the pickers show no decimal places.
            sig.PeriodicAmount = new Amount();
            if (this.medDoseAmountNUD.Value != 0 || !this.medDoseUnitCmbBx.Text.Equals(string.Empty)) {
                sig.PeriodicAmount.Value = Decimal.ToInt32(this.medDoseAmountNUD.Value);
                sig.PeriodicAmount.Units = SelectableItem.getCode(this.medDoseUnitCmbBx);
            }
            sig.Rate = new TimePeriod();
            if (this.medFrequencyNUD.Value != 0 || !this.medFrequencyCmbBx.Text.Equals(string.Empty)) {
                sig.Rate.Occurances = Decimal.ToInt32(this.medFrequencyNUD.Value);
                sig.Rate.Period = SelectableItem.getCode(this.medFrequencyCmbBx);
            }
            // Route is written unconditionally, even with nothing selected.
            sig.Route2 = SelectableItem.getCode(this.medRouteCmbBx);
            sig.Duration = new TimePeriod();
            if (this.medDurationNUD.Value != 0 || !this.medDurationCmbBx.Text.Equals(string.Empty)) {
                sig.Duration.Occurances = Decimal.ToInt32(this.medDurationNUD.Value);
                sig.Duration.Period = SelectableItem.getCode(this.medDurationCmbBx);
            }

            inst = new MedRecPlanMedication(this.medInstructionsRTB.Text, bo);
        }

        public void correctControlsPreProc() {
        }

        /// <summary>
        /// Every editable control gets a field-name tag; labels stay untagged.
        /// </summary>
        public void correctControlsPostProc() {
            this.medInstructionsRTB.Tag = new ControlTag("Instructions");
            this.medCodeUserCtrl.Tag = new ControlTag("Code");
            this.medStatusCmbBx.Tag = new ControlTag("Status");
            this.medDoseAmountNUD.Tag = new ControlTag("Dose Amount Value");
            this.medDoseUnitCmbBx.Tag = new ControlTag("Dose Amount Type");
            this.medFrequencyNUD.Tag = new ControlTag("Frequency Value");
            this.medFrequencyCmbBx.Tag = new ControlTag("Frequency Type");
            this.medStartDTP.Tag = new ControlTag("Start Date");
            this.medRouteCmbBx.Tag = new ControlTag("Route");
            this.medDurationNUD.Tag = new ControlTag("Duration Value");
            this.medDurationCmbBx.Tag = new ControlTag("Duration Type");
        }

        #region Autogen
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components is only ever null here, so in practice just the base disposal runs.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.medCodeUserCtrl = new Callaren.CodeUserCtrl();
            this.medStatusCmbBx = new System.Windows.Forms.ComboBox();
            this.medStatusLbl = new System.Windows.Forms.Label();
            this.medRouteLbl = new System.Windows.Forms.Label();
            this.medRouteCmbBx = new System.Windows.Forms.ComboBox();
            this.medStartDTP = new System.Windows.Forms.DateTimePicker();
            this.medStartDateLbl = new System.Windows.Forms.Label();
            this.medDurationCmbBx = new System.Windows.Forms.ComboBox();
            this.medDoseUnitCmbBx = new System.Windows.Forms.ComboBox();
            this.medDurationNUD = new System.Windows.Forms.NumericUpDown();
            this.medDoseAmountNUD = new System.Windows.Forms.NumericUpDown();
            this.medDoseAmountLbl = new System.Windows.Forms.Label();
            this.medDurationLbl = new System.Windows.Forms.Label();
            this.medFrequencyCmbBx = new System.Windows.Forms.ComboBox();
            this.medFrequencyLbl = new System.Windows.Forms.Label();
            this.medFrequencyNUD = new System.Windows.Forms.NumericUpDown();
            this.medInstructionsLbl = new System.Windows.Forms.Label();
            this.medInstructionsRTB = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.medDurationNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDoseAmountNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medFrequencyNUD)).BeginInit();
            this.SuspendLayout();
            // 
            // medCodeUserCtrl
            // 
            this.medCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.medCodeUserCtrl.Location = new System.Drawing.Point(3, 119);
            this.medCodeUserCtrl.MinimumSize = new System.Drawing.Size(536, 103);
            this.medCodeUserCtrl.Name = "medCodeUserCtrl";
            this.medCodeUserCtrl.Size = new System.Drawing.Size(536, 103);
            this.medCodeUserCtrl.TabIndex = 101;
            // 
            // medStatusCmbBx
            // 
            this.medStatusCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.medStatusCmbBx.FormattingEnabled = true;
            this.medStatusCmbBx.Location = new System.Drawing.Point(85, 230);
            this.medStatusCmbBx.Name = "medStatusCmbBx";
            this.medStatusCmbBx.Size = new System.Drawing.Size(221, 21);
            this.medStatusCmbBx.TabIndex = 99;
            // 
            // medStatusLbl
            // 
            this.medStatusLbl.AutoSize = true;
            this.medStatusLbl.Location = new System.Drawing.Point(39, 234);
            this.medStatusLbl.Name = "medStatusLbl";
            this.medStatusLbl.Size = new System.Drawing.Size(37, 13);
            this.medStatusLbl.TabIndex = 100;
            this.medStatusLbl.Text = "Status";
            // 
            // medRouteLbl
            // 
            this.medRouteLbl.AutoSize = true;
            this.medRouteLbl.Location = new System.Drawing.Point(30, 341);
            this.medRouteLbl.Name = "medRouteLbl";
            this.medRouteLbl.Size = new System.Drawing.Size(36, 13);
            this.medRouteLbl.TabIndex = 98;
            this.medRouteLbl.Text = "Route";
            // 
            // medRouteCmbBx
            // 
            this.medRouteCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.medRouteCmbBx.FormattingEnabled = true;
            this.medRouteCmbBx.Location = new System.Drawing.Point(84, 338);
            this.medRouteCmbBx.Name = "medRouteCmbBx";
            this.medRouteCmbBx.Size = new System.Drawing.Size(182, 21);
            this.medRouteCmbBx.TabIndex = 97;
            // 
            // medStartDTP
            // 
            this.medStartDTP.Checked = false;
            this.medStartDTP.CustomFormat = "MM/dd/yyyy";
            this.medStartDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.medStartDTP.Location = new System.Drawing.Point(84, 311);
            this.medStartDTP.Name = "medStartDTP";
            this.medStartDTP.ShowCheckBox = true;
            this.medStartDTP.Size = new System.Drawing.Size(114, 20);
            this.medStartDTP.TabIndex = 96;
            // 
            // medStartDateLbl
            // 
            this.medStartDateLbl.AutoSize = true;
            this.medStartDateLbl.Location = new System.Drawing.Point(20, 314);
            this.medStartDateLbl.Name = "medStartDateLbl";
            this.medStartDateLbl.Size = new System.Drawing.Size(58, 13);
            this.medStartDateLbl.TabIndex = 95;
            this.medStartDateLbl.Text = "Start Date:";
            // 
            // medDurationCmbBx
            // 
            this.medDurationCmbBx.FormattingEnabled = true;
            this.medDurationCmbBx.Location = new System.Drawing.Point(128, 365);
            this.medDurationCmbBx.Name = "medDurationCmbBx";
            this.medDurationCmbBx.Size = new System.Drawing.Size(138, 21);
            this.medDurationCmbBx.TabIndex = 91;
            // 
            // medDoseUnitCmbBx
            // 
            this.medDoseUnitCmbBx.FormattingEnabled = true;
            this.medDoseUnitCmbBx.Location = new System.Drawing.Point(128, 257);
            this.medDoseUnitCmbBx.Name = "medDoseUnitCmbBx";
            this.medDoseUnitCmbBx.Size = new System.Drawing.Size(100, 21);
            this.medDoseUnitCmbBx.TabIndex = 87;
            // 
            // medDurationNUD
            // 
            this.medDurationNUD.Location = new System.Drawing.Point(84, 365);
            this.medDurationNUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.medDurationNUD.Name = "medDurationNUD";
            this.medDurationNUD.Size = new System.Drawing.Size(38, 20);
            this.medDurationNUD.TabIndex = 90;
            // 
            // medDoseAmountNUD
            // 
            this.medDoseAmountNUD.Location = new System.Drawing.Point(84, 258);
            this.medDoseAmountNUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.medDoseAmountNUD.Name = "medDoseAmountNUD";
            this.medDoseAmountNUD.Size = new System.Drawing.Size(38, 20);
            this.medDoseAmountNUD.TabIndex = 86;
            // 
            // medDoseAmountLbl
            // 
            this.medDoseAmountLbl.AutoSize = true;
            this.medDoseAmountLbl.Location = new System.Drawing.Point(7, 260);
            this.medDoseAmountLbl.Name = "medDoseAmountLbl";
            this.medDoseAmountLbl.Size = new System.Drawing.Size(71, 13);
            this.medDoseAmountLbl.TabIndex = 93;
            this.medDoseAmountLbl.Text = "Dose Amount";
            // 
            // medDurationLbl
            // 
            this.medDurationLbl.AutoSize = true;
            this.medDurationLbl.Location = new System.Drawing.Point(29, 368);
            this.medDurationLbl.Name = "medDurationLbl";
            this.medDurationLbl.Size = new System.Drawing.Size(47, 13);
            this.medDurationLbl.TabIndex = 94;
            this.medDurationLbl.Text = "Duration";
            // 
            // medFrequencyCmbBx
            // 
            this.medFrequencyCmbBx.FormattingEnabled = true;
            this.medFrequencyCmbBx.Location = new System.Drawing.Point(128, 284);
            this.medFrequencyCmbBx.Name = "medFrequencyCmbBx";
            this.medFrequencyCmbBx.Size = new System.Drawing.Size(100, 21);
            this.medFrequencyCmbBx.TabIndex = 89;
            // 
            // medFrequencyLbl
            // 
            this.medFrequencyLbl.AutoSize = true;
            this.medFrequencyLbl.Location = new System.Drawing.Point(21, 287);
            this.medFrequencyLbl.Name = "medFrequencyLbl";
            this.medFrequencyLbl.Size = new System.Drawing.Size(57, 13);
            this.medFrequencyLbl.TabIndex = 92;
            this.medFrequencyLbl.Text = "Frequency";
            // 
            // medFrequencyNUD
            // 
            this.medFrequencyNUD.Location = new System.Drawing.Point(84, 285);
            this.medFrequencyNUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.medFrequencyNUD.Name = "medFrequencyNUD";
            this.medFrequencyNUD.Size = new System.Drawing.Size(38, 20);
            this.medFrequencyNUD.TabIndex = 88;
            // 
            // medInstructionsLbl
            // 
            this.medInstructionsLbl.AutoSize = true;
            this.medInstructionsLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.medInstructionsLbl.ForeColor = System.Drawing.Color.Navy;
            this.medInstructionsLbl.Location = new System.Drawing.Point(4, 3);
            this.medInstructionsLbl.Name = "medInstructionsLbl";
            this.medInstructionsLbl.Size = new System.Drawing.Size(84, 16);
            this.medInstructionsLbl.TabIndex = 85;
            this.medInstructionsLbl.Text = "Instructions:";
            // 
            // medInstructionsRTB
            // 
            this.medInstructionsRTB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.medInstructionsRTB.Location = new System.Drawing.Point(3, 25);
            this.medInstructionsRTB.Name = "medInstructionsRTB";
            this.medInstructionsRTB.Size = new System.Drawing.Size(744, 88);
            this.medInstructionsRTB.TabIndex = 84;
            this.medInstructionsRTB.Text = "";
            // 
            // CarePlan_MedicationUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.medCodeUserCtrl);
            this.Controls.Add(this.medStatusCmbBx);
            this.Controls.Add(this.medStatusLbl);
            this.Controls.Add(this.medRouteLbl);
            this.Controls.Add(this.medRouteCmbBx);
            this.Controls.Add(this.medStartDTP);
            this.Controls.Add(this.medStartDateLbl);
            this.Controls.Add(this.medDurationCmbBx);
            this.Controls.Add(this.medDoseUnitCmbBx);
            this.Controls.Add(this.medDurationNUD);
            this.Controls.Add(this.medDoseAmountNUD);
            this.Controls.Add(this.medDoseAmountLbl);
            this.Controls.Add(this.medDurationLbl);
            this.Controls.Add(this.medFrequencyCmbBx);
            this.Controls.Add(this.medFrequencyLbl);
            this.Controls.Add(this.medFrequencyNUD);
            this.Controls.Add(this.medInstructionsLbl);
            this.Controls.Add(this.medInstructionsRTB);
            this.Name = "CarePlan_MedicationUserCtrl";
            this.Size = new System.Drawing.Size(814, 314);
            ((System.ComponentModel.ISupportInitialize)(this.medDurationNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDoseAmountNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medFrequencyNUD)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
