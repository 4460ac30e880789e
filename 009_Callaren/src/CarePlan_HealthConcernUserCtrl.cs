/*
 * Edits one care plan health concern: its type, status, narrative, date/time and a code whose
 * source depends on the type. The constructor fills the three combo boxes before load runs,
 * because load selects existing items. Choosing Observation shows a health-status list and hides
 * the code picker, and Concern does the reverse; save reads the code from whichever source fits.
 * err and errSb are shared with other editors, so a failure reported elsewhere also stops this
 * record from being built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.opti.uts;
using normeto.opti.utilities;
using normeto.libs;

namespace Callaren {
    public class CarePlan_HealthConcernUserCtrl : UserControl, I_AuditLog_Control {
        private MedRecPlanHealthConcern r;
        private bool readOnly;
        private NORMETOControl.ControlWrapper ctrlWrap;

        private ComboBox healthConcernTypeCmbBx;
        private Label healthConcernTypeLbl;
        private ComboBox healthConcernStatusCmbBx;
        private Label healthConcernStatusLbl;
        private Label healthConcernDateTimeLbl;
        private DateTimePicker healthConcernDateTimeDTP;
        private Label healthConcernNarrativeLbl;
        private RichTextBox healthConcernNarrativeRTB;
        private CodeUserCtrl procCodeUserCtrl;
        private ComboBox healthConcernHealthStatusCodeCmbBox;
        private Label healthConcernHealthStatusCodeLbl;

        private IContainer components = null;

        public CarePlan_HealthConcernUserCtrl() : this(null, false, null) {
            
        }

        public CarePlan_HealthConcernUserCtrl(MedRecPlanHealthConcern r, bool readOnly, NORMETOControl.ControlWrapper ctrlWrap) {
            this.r = r;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();
            // Item order matters: clear selects index 0, which is Observation, and the selection
            // change sets which code input is visible.
            healthConcernTypeCmbBx.Items.AddRange(new object[] { MedRecPlanHealthConcern.Type.Observation, MedRecPlanHealthConcern.Type.Concern });
            healthConcernStatusCmbBx.Items.AddRange(SelectableItem.problemStatus);
            healthConcernHealthStatusCodeCmbBox.Items.AddRange(SelectableItem.healthStatus);

            procCodeUserCtrl.TitleLblText = "Code:";
            procCodeUserCtrl.setUmlsCodeSystems(new List<UmlsCodeFinder.CodeSystems>(new UmlsCodeFinder.CodeSystems[] { UmlsCodeFinder.CodeSystems.SNOMED_CT, UmlsCodeFinder.CodeSystems.SNOMED_CT }));

            if (this.r != null) load(this.r);
        }

        public void clear() {
            //cmbBx
            healthConcernTypeCmbBx.SelectedIndex = 0;
            healthConcernStatusCmbBx.SelectedIndex = 0;
            // Index -1 leaves no health status chosen, so save falls back to the code picker.
            healthConcernHealthStatusCodeCmbBox.SelectedIndex = -1;

            //textboxrs
            healthConcernNarrativeRTB.Text = string.Empty;

            //datetimepickers
            healthConcernDateTimeDTP.Value = DateTime.Now;

            //controls
            procCodeUserCtrl.clear();
        }

        public void load(MedRecPlanHealthConcern r) {
            //cmbBx
            healthConcernTypeCmbBx.SelectedItem = r.TypeEnum;
            // A stored status code is matched through SelectableItem.setCode; when there is none,
            // the first status is selected.
            if (!string.IsNullOrEmpty(r.statusCode)) SelectableItem.setCode(healthConcernStatusCmbBx, r.statusCode);
            else healthConcernStatusCmbBx.SelectedIndex = 0;

            //textboxrs
            healthConcernNarrativeRTB.Text = r.narrative != null ? r.narrative : string.Empty;

            //datetimepickers
            healthConcernDateTimeDTP.Value = r.dateTime;

            //controls 
            if (r.snowCode != null && !string.IsNullOrEmpty(r.snowCode.Code)) {
                // For Observation, the code is selected in the health-status list, which matches
                // it against its existing items. Any other type rebuilds a Code for the picker.
                if (r.TypeEnum == MedRecPlanHealthConcern.Type.Observation) {
                    healthConcernHealthStatusCodeCmbBox.SelectedItem = r.snowCode;
                }
                else {
                    Code snomedCode = new Code(r.snowCode.Code, r.snowCode.Text, null, r.snowCode.CodingSystem);
                    this.procCodeUserCtrl.setCode(snomedCode); 
                }
            }
        }

        /// <summary>
        /// mrpHealthConcern starts null, so callers see null whenever validation fails here or err
        /// arrives true.
        /// </summary>
        public void save(out MedRecPlanHealthConcern mrpHealthConcern, ref bool err, StringBuilder errSb) {
            mrpHealthConcern = null;

            // The narrative is the only field checked here.
            if (this.healthConcernNarrativeRTB.Text.Equals(string.Empty)) {
                err = true;
                errSb.Append("Health Concern Narrative is blank.").AppendLine();
            }

            if (!err) {
                mrpHealthConcern = new MedRecPlanHealthConcern((MedRecPlanHealthConcern.Type)healthConcernTypeCmbBx.SelectedItem, SelectableItem.getCode(healthConcernStatusCmbBx), healthConcernNarrativeRTB.Text, healthConcernDateTimeDTP.Value);
            }

            // The else belongs to the inner if, so it runs only when a record was built. Concern,
            // or Observation with no health status chosen, takes the picker code when its CodeStr
            // is non-empty, even though the picker is hidden for Observation.
            if (mrpHealthConcern != null) if (healthConcernHealthStatusCodeCmbBox.SelectedIndex >= 0 && (MedRecPlanHealthConcern.Type)healthConcernTypeCmbBx.SelectedItem == MedRecPlanHealthConcern.Type.Observation) {
                mrpHealthConcern.snowCode = (SelectableItem)healthConcernHealthStatusCodeCmbBox.SelectedItem;
            }
            else {
                Code snomedCode = procCodeUserCtrl.getCode();
                if (snomedCode != null && !string.IsNullOrEmpty(snomedCode.CodeStr)) mrpHealthConcern.snowCode = new SelectableItem(snomedCode.CodeStr, snomedCode.Description, snomedCode.CodeSystem);
            }
        }

        #region interface I_AuditLog_Control
        public void correctControlsPreProc() {
        }

        /// <summary>
        /// Gives each input a ControlTag with a field name.
        /// </summary>
        public void correctControlsPostProc() {
            healthConcernTypeCmbBx.Tag = new NORMETOControl.ControlTag("Type");
            healthConcernStatusCmbBx.Tag = new NORMETOControl.ControlTag("Status");
            healthConcernNarrativeRTB.Tag = new NORMETOControl.ControlTag("Narrative");
            healthConcernDateTimeDTP.Tag = new NORMETOControl.ControlTag("DateTime");
            healthConcernHealthStatusCodeCmbBox.Tag = new NORMETOControl.ControlTag("HealthStatusCode");
            procCodeUserCtrl.Tag = new NORMETOControl.ControlTag("SnowMedCode");
        }
        #endregion

        /// <summary>
        /// b starts false, so any type other than Observation shows the code picker and hides the
        /// health-status list and its label.
        /// </summary>
        private void healthConcernTypeCmbBx_SelectedIndexChanged(object sender, EventArgs e) {
            bool b = false;

            if ((MedRecPlanHealthConcern.Type)healthConcernTypeCmbBx.SelectedItem == MedRecPlanHealthConcern.Type.Observation) {
                b = true;
            }
            if ((MedRecPlanHealthConcern.Type)healthConcernTypeCmbBx.SelectedItem == MedRecPlanHealthConcern.Type.Concern) {
                b = false;
            }

            this.procCodeUserCtrl.Visible = !b;
            this.healthConcernHealthStatusCodeCmbBox.Visible = this.healthConcernHealthStatusCodeLbl.Visible = b;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The code picker and the health-status list with its label share overlapping space and
        /// are shown alternately. The picker starts hidden until a type selection runs the change
        /// handler.
        /// </summary>
        private void InitializeComponent() {
            this.healthConcernTypeCmbBx = new ComboBox();
            this.healthConcernTypeLbl = new Label();
            this.healthConcernStatusCmbBx = new ComboBox();
            this.healthConcernStatusLbl = new Label();
            this.healthConcernDateTimeLbl = new Label();
            this.healthConcernDateTimeDTP = new DateTimePicker();
            this.healthConcernNarrativeLbl = new Label();
            this.healthConcernNarrativeRTB = new RichTextBox();
            this.procCodeUserCtrl = new CodeUserCtrl();
            this.healthConcernHealthStatusCodeCmbBox = new ComboBox();
            this.healthConcernHealthStatusCodeLbl = new Label();
            this.SuspendLayout();
            // 
            // healthConcernTypeCmbBx
            // 
            this.healthConcernTypeCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
            this.healthConcernTypeCmbBx.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.healthConcernTypeCmbBx.FormattingEnabled = true;
            this.healthConcernTypeCmbBx.Location = new Point(62, 5);
            this.healthConcernTypeCmbBx.Name = "healthConcernTypeCmbBx";
            this.healthConcernTypeCmbBx.Size = new Size(271, 22);
            this.healthConcernTypeCmbBx.TabIndex = 19;
            this.healthConcernTypeCmbBx.SelectedIndexChanged += new EventHandler(this.healthConcernTypeCmbBx_SelectedIndexChanged);
            // 
            // healthConcernTypeLbl
            // 
            this.healthConcernTypeLbl.AutoSize = true;
            this.healthConcernTypeLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.healthConcernTypeLbl.ForeColor = Color.Navy;
            this.healthConcernTypeLbl.Location = new Point(7, 7);
            this.healthConcernTypeLbl.Name = "healthConcernTypeLbl";
            this.healthConcernTypeLbl.Size = new Size(42, 16);
            this.healthConcernTypeLbl.TabIndex = 18;
            this.healthConcernTypeLbl.Text = "Type:";
            // 
            // healthConcernStatusCmbBx
            // 
            this.healthConcernStatusCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
            this.healthConcernStatusCmbBx.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.healthConcernStatusCmbBx.FormattingEnabled = true;
            this.healthConcernStatusCmbBx.Location = new Point(62, 37);
            this.healthConcernStatusCmbBx.Name = "healthConcernStatusCmbBx";
            this.healthConcernStatusCmbBx.Size = new Size(271, 22);
            this.healthConcernStatusCmbBx.TabIndex = 17;
            // 
            // healthConcernStatusLbl
            // 
            this.healthConcernStatusLbl.AutoSize = true;
            this.healthConcernStatusLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.healthConcernStatusLbl.ForeColor = Color.Navy;
            this.healthConcernStatusLbl.Location = new Point(7, 39);
            this.healthConcernStatusLbl.Name = "healthConcernStatusLbl";
            this.healthConcernStatusLbl.Size = new Size(51, 16);
            this.healthConcernStatusLbl.TabIndex = 16;
            this.healthConcernStatusLbl.Text = "Status:";
            // 
            // healthConcernDateTimeLbl
            // 
            this.healthConcernDateTimeLbl.AutoSize = true;
            this.healthConcernDateTimeLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.healthConcernDateTimeLbl.ForeColor = Color.Navy;
            this.healthConcernDateTimeLbl.Location = new Point(7, 202);
            this.healthConcernDateTimeLbl.Name = "healthConcernDateTimeLbl";
            this.healthConcernDateTimeLbl.Size = new Size(77, 16);
            this.healthConcernDateTimeLbl.TabIndex = 15;
            this.healthConcernDateTimeLbl.Text = "Date/Time:";
            // 
            // healthConcernDateTimeDTP
            // 
            this.healthConcernDateTimeDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.healthConcernDateTimeDTP.Format = DateTimePickerFormat.Custom;
            this.healthConcernDateTimeDTP.Location = new Point(90, 201);
            this.healthConcernDateTimeDTP.Name = "healthConcernDateTimeDTP";
            this.healthConcernDateTimeDTP.ShowUpDown = true;
            this.healthConcernDateTimeDTP.Size = new Size(150, 20);
            this.healthConcernDateTimeDTP.TabIndex = 14;
            // 
            // healthConcernNarrativeLbl
            // 
            this.healthConcernNarrativeLbl.AutoSize = true;
            this.healthConcernNarrativeLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.healthConcernNarrativeLbl.ForeColor = Color.Navy;
            this.healthConcernNarrativeLbl.Location = new Point(7, 70);
            this.healthConcernNarrativeLbl.Name = "healthConcernNarrativeLbl";
            this.healthConcernNarrativeLbl.Size = new Size(70, 16);
            this.healthConcernNarrativeLbl.TabIndex = 13;
            this.healthConcernNarrativeLbl.Text = "Narrative:";
            // 
            // healthConcernNarrativeRTB
            // 
            this.healthConcernNarrativeRTB.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.healthConcernNarrativeRTB.Location = new Point(6, 92);
            this.healthConcernNarrativeRTB.Name = "healthConcernNarrativeRTB";
            this.healthConcernNarrativeRTB.Size = new Size(846, 96);
            this.healthConcernNarrativeRTB.TabIndex = 12;
            this.healthConcernNarrativeRTB.Text = "";
            // 
            // procCodeUserCtrl
            // 
            this.procCodeUserCtrl.BorderStyle = BorderStyle.FixedSingle;
            this.procCodeUserCtrl.Location = new Point(316, 194);
            this.procCodeUserCtrl.MinimumSize = new Size(536, 103);
            this.procCodeUserCtrl.Name = "procCodeUserCtrl";
            this.procCodeUserCtrl.Size = new Size(536, 103);
            this.procCodeUserCtrl.SqliteEnabled = true;
            this.procCodeUserCtrl.TabIndex = 92;
            this.procCodeUserCtrl.Visible = false;
            // 
            // healthConcernHealthStatusCodeCmbBox
            // 
            this.healthConcernHealthStatusCodeCmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.healthConcernHealthStatusCodeCmbBox.FormattingEnabled = true;
            this.healthConcernHealthStatusCodeCmbBox.Location = new Point(502, 239);
            this.healthConcernHealthStatusCodeCmbBox.Name = "healthConcernHealthStatusCodeCmbBox";
            this.healthConcernHealthStatusCodeCmbBox.Size = new Size(263, 21);
            this.healthConcernHealthStatusCodeCmbBox.TabIndex = 93;
            // 
            // healthConcernHealthStatusCodeLbl
            // 
            this.healthConcernHealthStatusCodeLbl.AutoSize = true;
            this.healthConcernHealthStatusCodeLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            this.healthConcernHealthStatusCodeLbl.ForeColor = Color.Navy;
            this.healthConcernHealthStatusCodeLbl.Location = new Point(400, 240);
            this.healthConcernHealthStatusCodeLbl.Name = "healthConcernHealthStatusCodeLbl";
            this.healthConcernHealthStatusCodeLbl.Size = new Size(96, 16);
            this.healthConcernHealthStatusCodeLbl.TabIndex = 94;
            this.healthConcernHealthStatusCodeLbl.Text = "Health Status:";
            // 
            // CarePlan_HealthConcernUserCtrl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.healthConcernHealthStatusCodeLbl);
            this.Controls.Add(this.healthConcernHealthStatusCodeCmbBox);
            this.Controls.Add(this.procCodeUserCtrl);
            this.Controls.Add(this.healthConcernTypeCmbBx);
            this.Controls.Add(this.healthConcernTypeLbl);
            this.Controls.Add(this.healthConcernStatusCmbBx);
            this.Controls.Add(this.healthConcernStatusLbl);
            this.Controls.Add(this.healthConcernDateTimeLbl);
            this.Controls.Add(this.healthConcernDateTimeDTP);
            this.Controls.Add(this.healthConcernNarrativeLbl);
            this.Controls.Add(this.healthConcernNarrativeRTB);
            this.Name = "CarePlan_HealthConcernUserCtrl";
            this.Size = new Size(865, 323);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
