/*
 * A dialog for editing a sigList's directions and medication form. The public constructor loads
 * the sigList into the form combo box and the directions panel, and hides the panel when the
 * sigList is null. When the panel raises SaveSig, the chosen form code and the panel's directions
 * are written back into the same sigList object. That object is then passed to the callback and
 * the dialog closes.
 */
using System;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.UI;
using VelteRix;
using normeto.opti.utilities;

namespace Callaren
{
	public partial class adminPage_MedSig : Form
	{
		normeto.libs.sigList wrap;
		/// <summary>
		/// Receives the edited sigList as its sender; when null, saving just closes the dialog.
		/// </summary>
		private EventHandler returncall;
		
		public adminPage_MedSig()
		{
			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);
			this.comboBoxForm.Items.AddRange(SelectableItem.medforms);
			CodeControl.init_ComboBox(this.comboBoxForm);
			this.comboBoxForm.DropDown += DORSAREN.NORMETOComboBox.AdjustWidthComboBox_DropDown;
		}

		/// <summary>
		/// Chaining to this() builds the controls before the callback is stored.
		/// </summary>
		private adminPage_MedSig (EventHandler returncall) : this() {
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			this.returncall = returncall;
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}
		public adminPage_MedSig(EventHandler returncall, sigList sig) : this(returncall) {
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if (sig == null)
				this.cniMedSIGPanel1.Visible = false;
			else {
				this.wrap = sig;
				// The label and combo box are shown or hidden together.
				this.formLbl.Visible = this.comboBoxForm.Visible = sig.ShowFormControl;
				this.comboBoxForm.Enabled = sig.EnableFormControl;
				SelectableItem.setCode(this.comboBoxForm, wrap.Form);
				this.cniMedSIGPanel1.setDirections(wrap.SIG);
			}
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}
		
		
		//#########################################################################
		//INPUTS
		//#########################################################################
		void buttonSave_Click(object sender, EventArgs e)
		{
			if (returncall != null) {
				this.wrap.Form = SelectableItem.getCode(this.comboBoxForm);
				// The form code is required only while the combo box is enabled. Returning keeps
				// the dialog open for correction, although wrap.Form has already been overwritten.
				if (this.comboBoxForm.Enabled && String.IsNullOrEmpty(this.wrap.Form)) {
					MessageBox.Show("You must select a Form of medication that this Direction corresponds with.");
					return;
				}
				// The sender is cast to the panel because SaveSig is the only event wired to this
				// handler.
				this.wrap.SIG = ((CNIMedSIGPanel)sender).Directions;
				returncall.Invoke(this.wrap,null);
			}
			Close();
		}
	}
}
