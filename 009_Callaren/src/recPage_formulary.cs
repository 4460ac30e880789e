/*
 * Opens a modal drug formulary dialog built around a MedWindow, either empty, from an existing
 * BasicOrder or from a MedicationOrder wrapped into a new BasicOrder. Each constructor stores the
 * callback, sets up the MedWindow and then calls ShowDialog, so construction does not return until
 * the dialog closes. The "Send Back Updated Data" button, which is also the accept button, reads
 * the edited order from the MedWindow, passes it to the callback as the sender and closes the
 * dialog.
 */
using System;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;


namespace Callaren
{
	public partial class recPage_formulary : Form
	{
		/// <summary>
		/// Callback that receives the edited BasicOrder; when it is null the button does nothing
		/// and the dialog stays open.
		/// </summary>
		EventHandler eh;
		int numMed;

		// Constructor //
		public recPage_formulary(DateTime? _date, EventHandler _eh, int _numMed)
		{
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));


			InitializeComponent();
			// Recolors only after InitializeComponent has created the controls.
			CrystalGUI.updateGUIcolors(this);

			eh = _eh;
			numMed = _numMed;

			// An empty order starts as Active, with its start date and status hidden from the
			// user.
			medWindow1.medStatus.Text = "Active";
			medWindow1.medStartDt.Visible = false;
			medWindow1.medStatus.Visible = false;


			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "ShowDialog();"));
			
			ShowDialog();
			
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));

		}

		public recPage_formulary(BasicOrder bo, EventHandler _eh, int _numMed)
		{
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));


			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);

			eh = _eh;
			numMed = _numMed;

			medWindow1.loadBasicOrder(bo);


			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "ShowDialog();"));
			
			ShowDialog();
			
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		public recPage_formulary(MedicationOrder mo, EventHandler _eh, int _numMed)
		{
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));


			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);

			eh = _eh;
			numMed = _numMed;

			// A bare medication order gets today's date and Active status so the MedWindow can
			// load it as a full order.
			BasicOrder bo = BasicOrder.create();
			bo.Item = mo;
			bo.Date = DateTime.Today;
			bo.Status = "Active";

			medWindow1.medStartDt.Visible = false;
			medWindow1.medStatus.Visible = false;

			medWindow1.loadBasicOrder(bo);


			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "ShowDialog();"));
			
			ShowDialog();
			
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		// Destructor //
		protected override void Dispose(bool disposing)
		{
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));


			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			
			// Logger
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		// Control Events Methods	--------------------
		private void button1_Click(object sender, EventArgs e)
		{
			if (eh != null)
			{
				BasicOrder bo = medWindow1.getBasicOrder();
				// The order travels as the sender argument, with null event args.
				eh(bo, null);
				
				Close();
			}
		}
	}
}
