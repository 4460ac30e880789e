/*
 * Edits one care-plan reason, made of a code limited to the ICD-10-CM and ICD-9-CM code systems, a
 * narrative, and an optional effective start and end time. The constructor builds the controls
 * and, if it is given a reason, fills them through load. save reads the controls back, checks
 * them, and builds a new MedRecPlanReason only when no error has been flagged. The date pickers
 * have check boxes, and a cleared check box stands for a missing date both on load and on save.
 * correctControlsPostProc gives each input a ControlTag with a display name.
 */
using VelteRix;
using normeto.libs;
using static normeto.libs.NORMETOControl;
using normeto.opti.utilities;
using normeto.opti.uts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Callaren {
	/// <summary>
	/// Represents a user control for editing a Reason in a Care Plan.
	/// </summary>
	public class CarePlan_ReasonUserCtrl : UserControl, I_AuditLog_Control {

		// VARIABLE INITIALIZATION
		#region
		// Local
		MedRecPlanReason r;
		bool readOnly;
		ControlWrapper ctrlWrap;
		#endregion

		// CONSTRUCTOR
		#region
		/// <summary>
		/// Required by the System.Windows.Forms.UserControl class.
		/// </summary>
		public CarePlan_ReasonUserCtrl() : this(null, false, null) { }

		/// <summary>
		/// Represents a user control for editing a Reason in a Care Plan.
		/// </summary>
		/// <param name="r">MedRecPlanReason to Load into controls. (Nullable)</param> 
		/// <param name="readOnly">Whether the controls are readOnly.</param>
		/// <param name="ctrlWrap">ControlWrapper that contains controls. (Nullable)</param>
		public CarePlan_ReasonUserCtrl(MedRecPlanReason r, bool readOnly, ControlWrapper ctrlWrap) {
			// Local Initialization
			this.r = r;
			this.readOnly = readOnly;
			this.ctrlWrap = ctrlWrap;

			// reasonCodeUserCtrl is created inside InitializeComponent, so the setup that follows
			// must come after this call.
			InitializeComponent();
			reasonCodeUserCtrl.TitleLblText = "Code:";
			reasonCodeUserCtrl.setUmlsCodeSystems(new List<UmlsCodeFinder.CodeSystems> { UmlsCodeFinder.CodeSystems.ICD10CM, UmlsCodeFinder.CodeSystems.ICD9CM });
			reasonCodeUserCtrl.ReadOnly = false;
			reasonCodeUserCtrl.allowEdit(true);
			reasonCodeUserCtrl.editMode = false;

			// Load MedRecPlanReason Info into Controls
			if (this.r != null)
				load(this.r);
		}
		#endregion

		// METHODS
		#region
		public void clear() {
			reasonCodeUserCtrl.clear();
			reasonNarrativeRTB.Text = string.Empty;
			// The start picker is left checked at the current time, and the end picker is left
			// unchecked, so a save straight after clear gives a start of now and no end.
			reasonEffectiveDateTimeStartDTP.Checked = true;
			reasonEffectiveDateTimeStartDTP.Value = DateTime.Now;
			reasonEffectiveDateTimeEndDTP.Checked = true;
			reasonEffectiveDateTimeEndDTP.Value = DateTime.Now;
			reasonEffectiveDateTimeEndDTP.Checked = false;
		}

		/// <summary>
		/// Load a MedRecPlanReason Object into the Controls.
		/// </summary>
		/// <param name="r">MedRecPlanReason to load.</param>
		public void load(MedRecPlanReason r) {
			reasonCodeUserCtrl.setCode(r.code);
			// A null narrative is shown as empty text, and save will then report it as blank.
			reasonNarrativeRTB.Text = r.narrative == null ? string.Empty : r.narrative;
			reasonEffectiveDateTimeStartDTP.Checked = true;
			// A missing start is shown as the current time but left unchecked. Example: if
			// effectiveStartDT is null, the picker shows now with Checked false, and save gives
			// back a null start.
			reasonEffectiveDateTimeStartDTP.Value = r.effectiveStartDT.HasValue ? r.effectiveStartDT.Value : DateTime.Now;
			reasonEffectiveDateTimeStartDTP.Checked = r.effectiveStartDT.HasValue;
			reasonEffectiveDateTimeEndDTP.Checked = true;
			reasonEffectiveDateTimeEndDTP.Value = r.effectiveEndDT.HasValue ? r.effectiveEndDT.Value : DateTime.Now;
			reasonEffectiveDateTimeEndDTP.Checked = r.effectiveEndDT.HasValue;
		}

		/// <summary>
		/// Save the Controls into a MedRecPlanReason.
		/// </summary>
		/// <param name="mrpReason">MedRecPlanReason that gets saved.</param>
		/// <param name="err">Boolean that tells if there was errors in the field parsing.</param>
		/// <param name="errSb">Error Message to display.</param>
		public void save(out MedRecPlanReason mrpReason, ref bool err, StringBuilder errSb) {
			// Default Value
			mrpReason = null;

			// Check for Blank Fields.
			if (reasonCodeUserCtrl.isBlank()) {
				err = true;
				errSb.Append("Reason Code is blank.").AppendLine();
			}

			// Check for Blank Fields.
			if (reasonNarrativeRTB.Text.Equals(string.Empty)) {
				err = true;
				errSb.Append("Reason Narrative is blank.").AppendLine();
			}

			// Error Check on Date/Time Range Check
			if (reasonEffectiveDateTimeStartDTP.Checked && reasonEffectiveDateTimeEndDTP.Checked)
				if (reasonEffectiveDateTimeStartDTP.Value > reasonEffectiveDateTimeEndDTP.Value) {
					err = true;
					errSb.Append("Reason Effective Start Date/Time is greater than End Date/Time.").AppendLine();
				}

			// If we have no error, then make the object.
			if (!err) {
				// Organize Start/Stop Times
				DateTime? startDT = null;
				// An unchecked picker becomes a null date in the saved reason.
				if (reasonEffectiveDateTimeStartDTP.Checked)
					startDT = reasonEffectiveDateTimeStartDTP.Value;
				DateTime? endDT = null;
				if (reasonEffectiveDateTimeEndDTP.Checked)
					endDT = reasonEffectiveDateTimeEndDTP.Value;

				// A new object is built from the controls, and the reason that was loaded is not
				// changed.
				mrpReason = new MedRecPlanReason(reasonCodeUserCtrl.getCode(), reasonNarrativeRTB.Text, startDT, endDT);
			}
		}
		#endregion

		#region
		public void correctControlsPreProc() { }

		public void correctControlsPostProc() {
			// Each tag carries the display name for its input.
			reasonCodeUserCtrl.Tag						= new ControlTag("Code");
			reasonNarrativeRTB.Tag						= new ControlTag("Narrative");
			reasonEffectiveDateTimeStartDTP.Tag			= new ControlTag("Effective Start DateTime");
			reasonEffectiveDateTimeEndDTP.Tag			= new ControlTag("Effective End DateTime");
		}
		#endregion

		// DESIGNER
		#region
		private IContainer components = null;
		private Label reasonEffectiveDateTimeLbl;
		private DateTimePicker reasonEffectiveDateTimeEndDTP;
		private DateTimePicker reasonEffectiveDateTimeStartDTP;
		private Label reasonEffectiveDateTimeEndLbl;
		private Label reasonEffectiveDateTimeStartLbl;
		private CodeUserCtrl reasonCodeUserCtrl;
		private Label reasonNarrativeLbl;
		private RichTextBox reasonNarrativeRTB;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.reasonEffectiveDateTimeLbl = new Label();
			this.reasonEffectiveDateTimeEndDTP = new DateTimePicker();
			this.reasonEffectiveDateTimeStartDTP = new DateTimePicker();
			this.reasonEffectiveDateTimeEndLbl = new Label();
			this.reasonEffectiveDateTimeStartLbl = new Label();
			this.reasonCodeUserCtrl = new CodeUserCtrl();
			this.reasonNarrativeLbl = new Label();
			this.reasonNarrativeRTB = new RichTextBox();
			this.SuspendLayout();
			// reasonEffectiveDateTimeLbl
			this.reasonEffectiveDateTimeLbl.AutoSize = true;
			this.reasonEffectiveDateTimeLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.reasonEffectiveDateTimeLbl.ForeColor = Color.Navy;
			this.reasonEffectiveDateTimeLbl.Location = new Point(4, 242);
			this.reasonEffectiveDateTimeLbl.Name = "reasonEffectiveDateTimeLbl";
			this.reasonEffectiveDateTimeLbl.Size = new Size(135, 16);
			this.reasonEffectiveDateTimeLbl.TabIndex = 15;
			this.reasonEffectiveDateTimeLbl.Text = "Effective Date/Time:";
			// reasonEffectiveDateTimeEndDTP
			this.reasonEffectiveDateTimeEndDTP.Checked = false;
			this.reasonEffectiveDateTimeEndDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
			this.reasonEffectiveDateTimeEndDTP.Format = DateTimePickerFormat.Custom;
			this.reasonEffectiveDateTimeEndDTP.Location = new Point(67, 293);
			this.reasonEffectiveDateTimeEndDTP.Name = "reasonEffectiveDateTimeEndDTP";
			this.reasonEffectiveDateTimeEndDTP.ShowCheckBox = true;
			this.reasonEffectiveDateTimeEndDTP.ShowUpDown = true;
			this.reasonEffectiveDateTimeEndDTP.Size = new Size(150, 20);
			this.reasonEffectiveDateTimeEndDTP.TabIndex = 14;
			// reasonEffectiveDateTimeStartDTP
			this.reasonEffectiveDateTimeStartDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
			this.reasonEffectiveDateTimeStartDTP.Format = DateTimePickerFormat.Custom;
			this.reasonEffectiveDateTimeStartDTP.Location = new Point(67, 265);
			this.reasonEffectiveDateTimeStartDTP.Name = "reasonEffectiveDateTimeStartDTP";
			this.reasonEffectiveDateTimeStartDTP.ShowCheckBox = true;
			this.reasonEffectiveDateTimeStartDTP.ShowUpDown = true;
			this.reasonEffectiveDateTimeStartDTP.Size = new Size(150, 20);
			this.reasonEffectiveDateTimeStartDTP.TabIndex = 13;
			// reasonEffectiveDateTimeEndLbl
			this.reasonEffectiveDateTimeEndLbl.AutoSize = true;
			this.reasonEffectiveDateTimeEndLbl.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.reasonEffectiveDateTimeEndLbl.ForeColor = Color.Navy;
			this.reasonEffectiveDateTimeEndLbl.Location = new Point(23, 295);
			this.reasonEffectiveDateTimeEndLbl.Name = "reasonEffectiveDateTimeEndLbl";
			this.reasonEffectiveDateTimeEndLbl.Size = new Size(31, 15);
			this.reasonEffectiveDateTimeEndLbl.TabIndex = 12;
			this.reasonEffectiveDateTimeEndLbl.Text = "End:";
			// reasonEffectiveDateTimeStartLbl
			this.reasonEffectiveDateTimeStartLbl.AutoSize = true;
			this.reasonEffectiveDateTimeStartLbl.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.reasonEffectiveDateTimeStartLbl.ForeColor = Color.Navy;
			this.reasonEffectiveDateTimeStartLbl.Location = new Point(23, 267);
			this.reasonEffectiveDateTimeStartLbl.Name = "reasonEffectiveDateTimeStartLbl";
			this.reasonEffectiveDateTimeStartLbl.Size = new Size(38, 15);
			this.reasonEffectiveDateTimeStartLbl.TabIndex = 11;
			this.reasonEffectiveDateTimeStartLbl.Text = "Start:";
			// reasonCodeUserCtrl
			this.reasonCodeUserCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.reasonCodeUserCtrl.BorderStyle = BorderStyle.FixedSingle;
			this.reasonCodeUserCtrl.Location = new Point(3, 3);
			this.reasonCodeUserCtrl.MinimumSize = new Size(536, 103);
			this.reasonCodeUserCtrl.Name = "reasonCodeUserCtrl";
			this.reasonCodeUserCtrl.Size = new Size(846, 103);
			this.reasonCodeUserCtrl.TabIndex = 10;
			// reasonNarrativeLbl
			this.reasonNarrativeLbl.AutoSize = true;
			this.reasonNarrativeLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.reasonNarrativeLbl.ForeColor = Color.Navy;
			this.reasonNarrativeLbl.Location = new Point(4, 114);
			this.reasonNarrativeLbl.Name = "reasonNarrativeLbl";
			this.reasonNarrativeLbl.Size = new Size(70, 16);
			this.reasonNarrativeLbl.TabIndex = 9;
			this.reasonNarrativeLbl.Text = "Narrative:";
			// reasonNarrativeRTB
			this.reasonNarrativeRTB.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.reasonNarrativeRTB.Location = new Point(3, 136);
			this.reasonNarrativeRTB.Name = "reasonNarrativeRTB";
			this.reasonNarrativeRTB.Size = new Size(846, 96);
			this.reasonNarrativeRTB.TabIndex = 8;
			this.reasonNarrativeRTB.Text = "";
			// CarePlan_ReasonUserCtrl
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.reasonEffectiveDateTimeLbl);
			this.Controls.Add(this.reasonEffectiveDateTimeEndDTP);
			this.Controls.Add(this.reasonEffectiveDateTimeStartDTP);
			this.Controls.Add(this.reasonEffectiveDateTimeEndLbl);
			this.Controls.Add(this.reasonEffectiveDateTimeStartLbl);
			this.Controls.Add(this.reasonCodeUserCtrl);
			this.Controls.Add(this.reasonNarrativeLbl);
			this.Controls.Add(this.reasonNarrativeRTB);
			this.Name = "CarePlan_ReasonUserCtrl";
			this.Size = new Size(865, 323);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
