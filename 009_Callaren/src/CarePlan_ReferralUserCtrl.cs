using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.NORMETOControl;

namespace Callaren {
	/// <summary>
	/// Represents a user control for editing a Referral in a Care Plan.
	/// </summary>
	public class CarePlan_ReferralUserCtrl : UserControl, I_AuditLog_Control {

		// VARIABLE INITIALIZATION
		#region
		// Local
		MedRecPlanReferral _r;
		bool readOnly;
		ControlWrapper ctrlWrap;

		// Data
		MedRecPlanReferral r { get { if (_r == null) _r = new MedRecPlanReferral(); return _r; } set { _r = value; } }
		#endregion

		// CONSTRUCTOR
		#region
		/// <summary>
		/// Required by the System.Windows.Forms.UserControl class.
		/// </summary>
		public CarePlan_ReferralUserCtrl() : this(null, false, null) { }

		/// <summary>
		/// Represents a user control for editing a Referral in a Care Plan.
		/// </summary>
		/// <param name="r">MedRecPlanReferral to Load into controls. (Nullable)</param> 
		/// <param name="readOnly">Whether the controls are readOnly.</param>
		/// <param name="ctrlWrap">ControlWrapper that contains controls. (Nullable)</param>
		public CarePlan_ReferralUserCtrl(MedRecPlanReferral r, bool readOnly, ControlWrapper ctrlWrap) {
			// Local Initialization
			this.r = r;
			this.readOnly = readOnly;
			this.ctrlWrap = ctrlWrap;

			InitializeComponent();

			// Add last option
			comboProfRefs.Items.Add("New Referral");

			// Add Default Profesional Referrals
			if (!RensaFen.DesignMode()) {
				// Skipped in design mode, so only the "New Referral" entry shows there.
				comboProfRefs.Items.AddRange(Admin.getReferringProviders().ToArray());
			}

			// Load MedRecPlanReferral Info into Controls
			if (this.r != null)
				load(this.r);
		}
		#endregion

		// METHODS
		#region
		public void clear() {
			comboProfRefs.SelectedIndex = -1;
			textBoxName.Text = string.Empty;
			textBoxReason.Text = string.Empty;
			textBoxAddress.Text = string.Empty;
		}

		public void load(MedRecPlanReferral r) {
			// Set ProfRef Box to Value
			comboProfRefs.SelectedIndex = getProfSelIndx(r.Provider);

			// Load Object to Controls
			this.r = r;
			textBoxName.Text = r.Provider.Name.First + " " + r.Provider.Name.Last;
			textBoxReason.Text = r.Reason;
			textBoxAddress.Text = r.Provider.Address.Street1 + ", " +
					r.Provider.Address.City + ", " +
					r.Provider.Address.State + " " +
					r.Provider.Address.Zip;
		}

		/// <summary>
		/// Finds the index of an InsProvider in the comboProfRefs box based on a selProv.
		/// </summary>
		/// <param name="selProv">InsProvider to find in comboProfRefs box.</param>
		/// <returns>Index in comboProfRefs box that corresponds to an InsProvider.</returns>
		private int getProfSelIndx(InsProvider selProv) {
			// Find selProf Element
			for (int a = 0; a < comboProfRefs.Items.Count; a++)
				if (comboProfRefs.Items[a] is InsProvider) {
					InsProvider prof = (InsProvider)comboProfRefs.Items[a];
					// Matches on name and address equality, not on reference, and the first match
					// wins. The "New Referral" string at index 0 is skipped by the type check.
					if (prof.Name.Equals(selProv.Name) && prof.Address.Equals(selProv.Address))
						return a;
				}

			// Not Found: Nothing is Selected
			return -1;
		}

		public void save(out MedRecPlanReferral refer) {
			// Default Vals
			refer = new MedRecPlanReferral();

			// Selected "New Referral?"
			if (comboProfRefs.SelectedIndex == 0) {
				refer.Provider.Address.Street1 = textBoxAddress.Text;
				refer.Provider.Name.Last = textBoxName.Text;
			} else
				refer.Provider = (InsProvider)comboProfRefs.SelectedItem;

			// Save Generic Values
			refer.Reason = textBoxReason.Text;
		}
		#endregion

		#region
		// CONTROLS CODE
		public void correctControlsPreProc() { }

		public void correctControlsPostProc() {
			textBoxName.Tag = new ControlTag("Physician");
			textBoxAddress.Tag = new ControlTag("Address");
			textBoxReason.Tag = new ControlTag("Reason");
			comboProfRefs.Tag = new ControlTag("ProfessionalReferral");
		}

		// CONTROLS SELECT
		private void comboProfRefs_SelectionChanged(object sender, EventArgs e) {
			// If "New Referral" is Selected, then Enable Name and Address, set them to Editable.
			// if not, then disable Name and Address.
			textBoxName.ReadOnly = textBoxAddress.ReadOnly = comboProfRefs.SelectedIndex == 0 ? false : true;
			textBoxName.BackColor = textBoxAddress.BackColor = comboProfRefs.SelectedIndex == 0 ? Color.FromKnownColor(KnownColor.White) : Color.FromKnownColor(KnownColor.Control);

			// If an Insurance Perosn was selected, then fill in the Name and Address.
			if (comboProfRefs.SelectedIndex > 0 && comboProfRefs.SelectedItem != null && comboProfRefs.SelectedItem is InsProvider) {
				r.Provider = (InsProvider)comboProfRefs.SelectedItem;
				StringBuilder nameSb = new StringBuilder();
				if (r.Provider.Name != null) {
					if (r.Provider.Name.First != null)
						nameSb.Append(r.Provider.Name.First);
					if (r.Provider.Name.Last != null)
						nameSb.Append(" ").Append(r.Provider.Name.Last);
				}
				textBoxName.Text = nameSb.ToString();
				nameSb = new StringBuilder();
				if (r.Provider.Address != null) {
					if (r.Provider.Address.Street1 != null)
						nameSb.Append(r.Provider.Address.Street1);
					// Separators are written even when a part is null. City "Springfield", State
					// "IL" and nothing else gives ", Springfield, IL ".
					nameSb.Append(", ");
					if (r.Provider.Address.City != null)
						nameSb.Append(r.Provider.Address.City);
					nameSb.Append(", ");
					if (r.Provider.Address.State != null)
						nameSb.Append(r.Provider.Address.State);
					nameSb.Append(" ");
					if (r.Provider.Address.Zip != null)
						nameSb.Append(r.Provider.Address.Zip);
				}

				textBoxAddress.Text = nameSb.ToString();
			}
			// Clear if "New Referral" is selected.
			else if (comboProfRefs.SelectedIndex == 0) {
				// Switching to a new referral empties the fields so the user types into blank, now
				// editable boxes.
				textBoxName.Text = textBoxAddress.Text = "";
			}
		}
		#endregion

		// DESIGNER
		#region
		private IContainer components = null;
		private Label label4;
		private Label label3;
		private Label label1;
		private TextBox textBoxReason;
		private TextBox textBoxAddress;
		private TextBox textBoxName;
		private ComboBox comboProfRefs;
		private Label lblProfRef;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label4 = new Label();
			this.label3 = new Label();
			this.label1 = new Label();
			this.textBoxReason = new TextBox();
			this.textBoxAddress = new TextBox();
			this.textBoxName = new TextBox();
			this.comboProfRefs = new ComboBox();
			this.lblProfRef = new Label();
			this.SuspendLayout();
			// label4
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 87);
			this.label4.Name = "label4";
			this.label4.Size = new Size(44, 13);
			this.label4.TabIndex = 13;
			this.label4.Text = "Reason";
			// label3
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 61);
			this.label3.Name = "label3";
			this.label3.Size = new Size(45, 13);
			this.label3.TabIndex = 12;
			this.label3.Text = "Address";
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 35);
			this.label1.Name = "label1";
			this.label1.Size = new Size(52, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Physician";
			// textBoxReason
			this.textBoxReason.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxReason.Location = new Point(90, 84);
			this.textBoxReason.Name = "textBoxReason";
			this.textBoxReason.Size = new Size(755, 20);
			this.textBoxReason.TabIndex = 10;
			// textBoxAddress
			this.textBoxAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxAddress.Location = new Point(90, 58);
			this.textBoxAddress.Name = "textBoxAddress";
			this.textBoxAddress.ReadOnly = true;
			this.textBoxAddress.Size = new Size(755, 20);
			this.textBoxAddress.TabIndex = 9;
			// textBoxName
			this.textBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxName.Location = new Point(90, 32);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.ReadOnly = true;
			this.textBoxName.Size = new Size(755, 20);
			this.textBoxName.TabIndex = 8;
			// comboProfRefs
			this.comboProfRefs.FormattingEnabled = true;
			this.comboProfRefs.Location = new Point(137, 3);
			this.comboProfRefs.Name = "comboProfRefs";
			this.comboProfRefs.Size = new Size(708, 21);
			this.comboProfRefs.TabIndex = 14;
			this.comboProfRefs.SelectionChangeCommitted += new EventHandler(this.comboProfRefs_SelectionChanged);
			// lblProfRef
			this.lblProfRef.AutoSize = true;
			this.lblProfRef.Location = new Point(12, 6);
			this.lblProfRef.Name = "lblProfRef";
			this.lblProfRef.Size = new Size(104, 13);
			this.lblProfRef.TabIndex = 15;
			this.lblProfRef.Text = "Professional Referral";
			// CarePlan_ReferralUserCtrl
			this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.lblProfRef);
			this.Controls.Add(this.comboProfRefs);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxReason);
			this.Controls.Add(this.textBoxAddress);
			this.Controls.Add(this.textBoxName);
			this.Name = "CarePlan_ReferralUserCtrl";
			this.Size = new Size(865, 323);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
