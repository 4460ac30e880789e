/*
 * Edits one care plan goal: a coded goal, a narrative, a value and a date/time, plus two check
 * boxes that each stand for a separate fixed goal. load copies a MedRecPlanProcedure into the
 * controls, clear resets them, and save validates them and builds up to three new records. The
 * constructor must run InitializeComponent before load, because load writes into the
 * designer-created controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;

namespace Callaren {
    public class CarePlan_GoalsUserCtrl : UserControl, I_AuditLog_Control {
        private MedRecPlanProcedure inst;
        private bool readOnly;
        private NORMETOControl.ControlWrapper ctrlWrap;

        private TextBox goalValueTB;
        private Label goalValueLbl;
        private Label label2;
        private DateTimePicker goalDateTimeDTP;
        private Label goalNarrativeLbl;
        private RichTextBox goalNarrativeRTB;
        private CodeUserCtrl goalCodeUserCtrl;
        private CheckBox checkBoxOther;
        private CheckBox checkBoxWeightLoss;
        private CheckBox checkBoxSmokingCessation;

        private IContainer components = null;

        public CarePlan_GoalsUserCtrl() : this(null, false, null) {
            
        }

        public CarePlan_GoalsUserCtrl(MedRecPlanProcedure inst, bool readOnly, NORMETOControl.ControlWrapper ctrlWrap) {
            this.inst = inst;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();

            if (inst != null) load(inst);
        }

        public void clear() {
            checkBoxSmokingCessation.Checked = false;
            checkBoxWeightLoss.Checked = false;

            //controls
            this.goalCodeUserCtrl.clear();
             
            //textboxrs
            goalNarrativeRTB.Text = string.Empty;
            goalValueTB.Text = string.Empty;

            //datetimepickers
            goalDateTimeDTP.Value = DateTime.Now;
        }

        /// <summary>
        /// A record without a date/time shows the current time. A null narrative or value becomes
        /// empty text, and the code control is set only when Procedure carries a non-empty Code.
        /// </summary>
        public void load(MedRecPlanProcedure r) {
            // The check boxes are not read from the record, so loading always starts with both
            // unticked.
            checkBoxSmokingCessation.Checked = false;
            checkBoxWeightLoss.Checked = false;

            //controls
            if (r.Procedure != null && !string.IsNullOrEmpty(r.Procedure.Code)) {
                Code snomedCode = new Code(r.Procedure.Code, r.Procedure.Text, null, r.Procedure.CodingSystem);
                this.goalCodeUserCtrl.setCode(snomedCode);
            }

            //textboxrs
            goalNarrativeRTB.Text = r.narrative != null ? r.narrative : string.Empty;
            goalValueTB.Text = r.value != null ? r.value : string.Empty;

            //datetimepickers
            goalDateTimeDTP.Value = r.dateTime.HasValue ? r.dateTime.Value : DateTime.Now;
        }

        /// <summary>
        /// All three outputs start null. err is shared with the caller and may already be true on
        /// entry; in that case inst stays null even when this control is valid, while the check-box
        /// records are still built.
        /// </summary>
        public void save(out MedRecPlanProcedure inst, out MedRecPlanProcedure smokingCessation, out MedRecPlanProcedure weightLoss, ref bool err, StringBuilder errSb) {
            inst = null;
            smokingCessation = null;
            weightLoss = null;

            // Each ticked box yields its own record with the fixed code item shown here, no
            // narrative or value, and the same picker date/time as the main goal.
            if (checkBoxSmokingCessation.Checked) smokingCessation = new MedRecPlanProcedure(new SelectableItem("225323000", "Smoking Cessation", "2.16.840.1.113883.6.96"), null, null, goalDateTimeDTP.Value);
            if (checkBoxWeightLoss.Checked) weightLoss = new MedRecPlanProcedure(new SelectableItem("289169006", "Weight Loss", "2.16.840.1.113883.6.96"), null, null, goalDateTimeDTP.Value);

            // A narrative is required when a code is chosen or a value is typed. Example: a blank
            // code, an empty narrative and a value of "5" give an error. If all three are blank
            // there is no error, and an all-empty goal record is built.
            if (!(this.goalCodeUserCtrl.isBlank() && this.goalNarrativeRTB.Text.Equals(string.Empty)) || !this.goalValueTB.Text.Equals(string.Empty)) {
                if (this.goalNarrativeRTB.Text.Equals(string.Empty)) {
                    err = true;
                    errSb.Append("Goal Narrative is blank.").AppendLine();
                }
            }

            if (!err) {
                Code snomedCode = this.goalCodeUserCtrl.getCode();
                SelectableItem siCode = null;
                // If no code is chosen, the record's code item stays null.
                if (snomedCode != null) siCode = new SelectableItem(snomedCode.CodeStr, snomedCode.Description, snomedCode.CodeSystem);

                inst = new MedRecPlanProcedure(siCode, this.goalNarrativeRTB.Text, goalValueTB.Text, goalDateTimeDTP.Value);
            }
        }

        #region interface I_AuditLog_Control
        public void correctControlsPreProc() {
        }

        public void correctControlsPostProc() {
            // Gives each data control a ControlTag with a field name; the check boxes get none.
            goalCodeUserCtrl.Tag = new NORMETOControl.ControlTag("Code");
            goalNarrativeRTB.Tag = new NORMETOControl.ControlTag("Narrative");
            goalValueTB.Tag = new NORMETOControl.ControlTag("Value");
            goalDateTimeDTP.Tag = new NORMETOControl.ControlTag("DateTime");
        }
        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.goalValueTB = new TextBox();
            this.goalValueLbl = new Label();
            this.label2 = new Label();
            this.goalDateTimeDTP = new DateTimePicker();
            this.goalNarrativeLbl = new Label();
            this.goalNarrativeRTB = new RichTextBox();
            this.goalCodeUserCtrl = new CodeUserCtrl();
            this.checkBoxOther = new CheckBox();
            this.checkBoxWeightLoss = new CheckBox();
            this.checkBoxSmokingCessation = new CheckBox();
            this.SuspendLayout();
            // 
            // goalValueTB
            // 
            this.goalValueTB.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.goalValueTB.Location = new Point(90, 241);
            this.goalValueTB.Name = "goalValueTB";
            this.goalValueTB.Size = new Size(737, 20);
            this.goalValueTB.TabIndex = 23;
            // 
            // goalValueLbl
            // 
            this.goalValueLbl.AutoSize = true;
            this.goalValueLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.goalValueLbl.ForeColor = Color.Navy;
            this.goalValueLbl.Location = new Point(7, 243);
            this.goalValueLbl.Name = "goalValueLbl";
            this.goalValueLbl.Size = new Size(48, 16);
            this.goalValueLbl.TabIndex = 22;
            this.goalValueLbl.Text = "Value:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.Navy;
            this.label2.Location = new Point(7, 270);
            this.label2.Name = "label2";
            this.label2.Size = new Size(77, 16);
            this.label2.TabIndex = 21;
            this.label2.Text = "Date/Time:";
            // 
            // goalDateTimeDTP
            // 
            this.goalDateTimeDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.goalDateTimeDTP.Format = DateTimePickerFormat.Custom;
            this.goalDateTimeDTP.Location = new Point(90, 269);
            this.goalDateTimeDTP.Name = "goalDateTimeDTP";
            this.goalDateTimeDTP.ShowUpDown = true;
            this.goalDateTimeDTP.Size = new Size(150, 20);
            this.goalDateTimeDTP.TabIndex = 20;
            // 
            // goalNarrativeLbl
            // 
            this.goalNarrativeLbl.AutoSize = true;
            this.goalNarrativeLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.goalNarrativeLbl.ForeColor = Color.Navy;
            this.goalNarrativeLbl.Location = new Point(7, 114);
            this.goalNarrativeLbl.Name = "goalNarrativeLbl";
            this.goalNarrativeLbl.Size = new Size(70, 16);
            this.goalNarrativeLbl.TabIndex = 19;
            this.goalNarrativeLbl.Text = "Narrative:";
            // 
            // goalNarrativeRTB
            // 
            this.goalNarrativeRTB.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.goalNarrativeRTB.Location = new Point(6, 135);
            this.goalNarrativeRTB.MinimumSize = new Size(821, 96);
            this.goalNarrativeRTB.Name = "goalNarrativeRTB";
            this.goalNarrativeRTB.Size = new Size(821, 96);
            this.goalNarrativeRTB.TabIndex = 18;
            this.goalNarrativeRTB.Text = "";
            // 
            // goalCodeUserCtrl
            // 
            this.goalCodeUserCtrl.BorderStyle = BorderStyle.FixedSingle;
            this.goalCodeUserCtrl.Location = new Point(161, 4);
            this.goalCodeUserCtrl.MinimumSize = new Size(536, 103);
            this.goalCodeUserCtrl.Name = "goalCodeUserCtrl";
            this.goalCodeUserCtrl.Size = new Size(536, 103);
            this.goalCodeUserCtrl.TabIndex = 17;
            // 
            // checkBoxOther
            // 
            this.checkBoxOther.AutoSize = true;
            this.checkBoxOther.Location = new Point(22, 60);
            this.checkBoxOther.Name = "checkBoxOther";
            this.checkBoxOther.Size = new Size(52, 17);
            this.checkBoxOther.TabIndex = 16;
            this.checkBoxOther.Text = "Other";
            this.checkBoxOther.UseVisualStyleBackColor = true;
            // 
            // checkBoxWeightLoss
            // 
            this.checkBoxWeightLoss.AutoSize = true;
            this.checkBoxWeightLoss.Location = new Point(22, 26);
            this.checkBoxWeightLoss.Name = "checkBoxWeightLoss";
            this.checkBoxWeightLoss.Size = new Size(85, 17);
            this.checkBoxWeightLoss.TabIndex = 15;
            this.checkBoxWeightLoss.Text = "Weight Loss";
            this.checkBoxWeightLoss.UseVisualStyleBackColor = true;
            // 
            // checkBoxSmokingCessation
            // 
            this.checkBoxSmokingCessation.AutoSize = true;
            this.checkBoxSmokingCessation.Location = new Point(22, 3);
            this.checkBoxSmokingCessation.Name = "checkBoxSmokingCessation";
            this.checkBoxSmokingCessation.Size = new Size(116, 17);
            this.checkBoxSmokingCessation.TabIndex = 14;
            this.checkBoxSmokingCessation.Text = "Smoking Cessation";
            this.checkBoxSmokingCessation.UseVisualStyleBackColor = true;
            // 
            // CarePlan_GoalsUserCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.goalValueTB);
            this.Controls.Add(this.goalValueLbl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.goalDateTimeDTP);
            this.Controls.Add(this.goalNarrativeLbl);
            this.Controls.Add(this.goalNarrativeRTB);
            this.Controls.Add(this.goalCodeUserCtrl);
            this.Controls.Add(this.checkBoxOther);
            this.Controls.Add(this.checkBoxWeightLoss);
            this.Controls.Add(this.checkBoxSmokingCessation);
            this.Name = "CarePlan_GoalsUserCtrl";
            this.Size = new Size(865, 323);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
