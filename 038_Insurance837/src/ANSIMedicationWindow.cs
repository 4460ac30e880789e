using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insurance837
{
	/// <summary>
	/// Asks for the drug of a service line (NDC, quantity, unit and name) and opens at once. OK
	/// hands the new InsMedication to the handler as the sender; Cancel or closing hands null.
	/// </summary>
	public class ANSIMedicationWindow : Form
	{
		/// <summary>The units of a drug quantity (CTP05).</summary>
		private static readonly SelectableItem[] unitItems = new SelectableItem[] {
			new SelectableItem("F2", "F2 - International Unit"),
			new SelectableItem("GR", "GR - Gram"),
			new SelectableItem("ME", "ME - Milligram"),
			new SelectableItem("ML", "ML - Milliliter"),
			new SelectableItem("UN", "UN - Unit"), };

		private readonly EventHandler done;
		private bool answered = false;
		private TextBox textNDC;
		private TextBox textQuantity;
		private ComboBox comboUnits;
		private TextBox textName;

		public ANSIMedicationWindow(EventHandler done, InsMedication medication)
		{
			this.done = done;
			this.Text = "Medication";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ClientSize = new Size(300, 140);
			this.textNDC = new TextBox() { Location = new Point(90, 8), Width = 200, MaxLength = 11 };
			this.textQuantity = new TextBox() { Location = new Point(90, 34), Width = 200 };
			this.comboUnits = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 60), Width = 200 };
			this.comboUnits.Items.AddRange(unitItems);
			this.textName = new TextBox() { Location = new Point(90, 86), Width = 200 };
			Button btnOK = new Button() { Text = "OK", Location = new Point(134, 112), Size = new Size(75, 23) };
			Button btnCancel = new Button() { Text = "Cancel", Location = new Point(215, 112), Size = new Size(75, 23) };
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Click += new EventHandler(btnCancel_Click);
			this.Controls.AddRange(new Control[] {
				new Label() { Text = "NDC", Location = new Point(8, 11), AutoSize = true }, textNDC,
				new Label() { Text = "Quantity", Location = new Point(8, 37), AutoSize = true }, textQuantity,
				new Label() { Text = "Unit", Location = new Point(8, 63), AutoSize = true }, comboUnits,
				new Label() { Text = "Name", Location = new Point(8, 89), AutoSize = true }, textName,
				btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			if (medication != null)
			{
				textNDC.Text = medication.NDC;
				textQuantity.Text = medication.quant;
				comboUnits.SelectedIndex = SelectableObject.getIndex(unitItems, medication.units);
				textName.Text = medication.medName;
			}
			this.FormClosed += new FormClosedEventHandler(ANSIMedicationWindow_FormClosed);
			this.Show();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			InsMedication med = new InsMedication();
			med.NDC = textNDC.Text.Trim();
			med.quant = textQuantity.Text.Trim();
			SelectableObject unit = comboUnits.SelectedItem as SelectableObject;
			med.units = unit == null ? string.Empty : unit.Code;
			med.medName = textName.Text.Trim();
			if (!med.isValid())
			{
				MessageBox.Show(this, "The NDC, a quantity other than 0 and the unit are required.", "Medication");
				return;
			}
			answer(med);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			answer(null);
		}

		private void ANSIMedicationWindow_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (!answered && done != null) { answered = true; done(null, EventArgs.Empty); }
		}

		private void answer(InsMedication med)
		{
			answered = true;
			if (done != null) done(med, EventArgs.Empty);
			this.Close();
		}
	}
}
