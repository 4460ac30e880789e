/*
 * Edits one procedure entry of a care plan: a narrative, a code looked up in SNOMED CT or ICD-10,
 * and an optional date. load fills the controls from a record and save builds a new
 * MedRecPlanProcedure from them. The date is kept only while the picker's check box is ticked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using static normeto.libs.NORMETOControl;
using normeto.opti.uts;

namespace Callaren {
    public class CarePlan_ProcedureUserCtrl : System.Windows.Forms.UserControl, I_AuditLog_Control {
        MedRecPlanProcedure r;
        bool readOnly;
        ControlWrapper ctrlWrap;

        #region Auto-gen
        DateTimePicker procDTP;
        Label procDateLbl;
        Label procNarrativeLbl;
        RichTextBox procNarrativeRTB;
        CodeUserCtrl procCodeUserCtrl;
        #endregion

        public CarePlan_ProcedureUserCtrl() : this(null, false, null) { }

        private System.ComponentModel.IContainer components = null;

        public CarePlan_ProcedureUserCtrl(MedRecPlanProcedure r, bool readOnly, ControlWrapper ctrlWrap) {
            this.r = r;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;

            InitializeComponent();

            procCodeUserCtrl.TitleLblText = "Code:";
            // Limits the code lookup to these two UMLS code systems.
            procCodeUserCtrl.setUmlsCodeSystems(new List<UmlsCodeFinder.CodeSystems> { UmlsCodeFinder.CodeSystems.SNOMED_CT, UmlsCodeFinder.CodeSystems.ICD10 });

            if (r != null) load(r);
        }

        public void clear() {
            this.procNarrativeRTB.Text = string.Empty;
            this.procCodeUserCtrl.clear();
            this.procDTP.Checked = true;
            this.procDTP.Value = DateTime.Today;
        }

        /// <summary>
        /// r must not be null; the constructor only calls this with a non-null record.
        /// </summary>
        public void load(MedRecPlanProcedure r) {
            this.procNarrativeRTB.Text = (r.narrative != null ? r.narrative : string.Empty);
            // Code and coding system come from the SelectableObject view of Procedure; a blank
            // code leaves the code control as it was.
            if (r.Procedure != null && !string.IsNullOrEmpty(((SelectableObject)r.Procedure).Code)) {
                Code c = new Code(((SelectableObject)r.Procedure).Code, r.Procedure.Text, null, ((SelectableObject)r.Procedure).CodingSystem);
                this.procCodeUserCtrl.setCode(c);
            }

            // The date is used only if it lies inside the picker's MinDate to MaxDate range,
            // because assigning a Value outside it throws. Otherwise the picker is reset to today
            // and then unchecked, so a later save stores no date.
            if (r.dateTime.HasValue && r.dateTime.Value >= DateTime.MinValue && r.dateTime.Value <= DateTime.MaxValue && r.dateTime.Value >= this.procDTP.MinDate && r.dateTime.Value <= this.procDTP.MaxDate) {
                this.procDTP.Checked = true;
                this.procDTP.Value = r.dateTime.Value;
            } else {
                this.procDTP.Checked = true;
                this.procDTP.Value = DateTime.Today;
                this.procDTP.Checked = false;
            }
        }
        /// <summary>
        /// Always returns a fresh record. Procedure stays unset when no code is chosen, and
        /// dateTime stays unset when the picker is unchecked.
        /// </summary>
        public void save(out MedRecPlanProcedure inst) {
            inst = new MedRecPlanProcedure();
            inst.narrative = this.procNarrativeRTB.Text;
            Code c = procCodeUserCtrl.getCode();
            if (c != null && !string.IsNullOrEmpty(c.CodeStr)) inst.Procedure = new SelectableItem(c.CodeStr, c.Description, c.CodeSystem);
            if (this.procDTP.Checked) inst.dateTime = this.procDTP.Value;
        }

        public void correctControlsPreProc() {
        }
        public void correctControlsPostProc() {
            // Tags name each editable control's field; the labels get none.
            this.procNarrativeRTB.Tag = new ControlTag("Narrative");
            this.procCodeUserCtrl.Tag = new ControlTag("Code");
            this.procDTP.Tag = new ControlTag("Date");
        }

        #region autogen
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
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
            this.procDTP = new System.Windows.Forms.DateTimePicker();
            this.procDateLbl = new System.Windows.Forms.Label();
            this.procNarrativeLbl = new System.Windows.Forms.Label();
            this.procNarrativeRTB = new System.Windows.Forms.RichTextBox();
            this.procCodeUserCtrl = new Callaren.CodeUserCtrl();
            this.SuspendLayout();
            // 
            // procDTP
            // 
            this.procDTP.Checked = false;
            this.procDTP.CustomFormat = "MM/dd/yyyy";
            this.procDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.procDTP.Location = new System.Drawing.Point(42, 186);
            this.procDTP.Name = "procDTP";
            this.procDTP.ShowCheckBox = true;
            this.procDTP.Size = new System.Drawing.Size(114, 20);
            this.procDTP.TabIndex = 95;
            // 
            // procDateLbl
            // 
            this.procDateLbl.AutoSize = true;
            this.procDateLbl.Location = new System.Drawing.Point(3, 189);
            this.procDateLbl.Name = "procDateLbl";
            this.procDateLbl.Size = new System.Drawing.Size(33, 13);
            this.procDateLbl.TabIndex = 94;
            this.procDateLbl.Text = "Date:";
            // 
            // procNarrativeLbl
            // 
            this.procNarrativeLbl.AutoSize = true;
            this.procNarrativeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.procNarrativeLbl.ForeColor = System.Drawing.Color.Navy;
            this.procNarrativeLbl.Location = new System.Drawing.Point(3, 3);
            this.procNarrativeLbl.Name = "procNarrativeLbl";
            this.procNarrativeLbl.Size = new System.Drawing.Size(70, 16);
            this.procNarrativeLbl.TabIndex = 93;
            this.procNarrativeLbl.Text = "Narrative:";
            // 
            // procNarrativeRTB
            // 
            this.procNarrativeRTB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.procNarrativeRTB.Location = new System.Drawing.Point(6, 25);
            this.procNarrativeRTB.Name = "procNarrativeRTB";
            this.procNarrativeRTB.Size = new System.Drawing.Size(846, 44);
            this.procNarrativeRTB.TabIndex = 92;
            this.procNarrativeRTB.Text = "";
            // 
            // procCodeUserCtrl
            // 
            this.procCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.procCodeUserCtrl.Location = new System.Drawing.Point(6, 74);
            this.procCodeUserCtrl.MinimumSize = new System.Drawing.Size(536, 103);
            this.procCodeUserCtrl.Name = "procCodeUserCtrl";
            this.procCodeUserCtrl.Size = new System.Drawing.Size(536, 103);
            this.procCodeUserCtrl.TabIndex = 91;
            // 
            // CarePlan_ProcedureUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.procDTP);
            this.Controls.Add(this.procDateLbl);
            this.Controls.Add(this.procNarrativeLbl);
            this.Controls.Add(this.procNarrativeRTB);
            this.Controls.Add(this.procCodeUserCtrl);
            this.Name = "CarePlan_ProcedureUserCtrl";
            this.Size = new System.Drawing.Size(865, 323);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
