using System.Data;
using System.Windows.Forms;

using normeto.libs;

using normeto.opti.utilities;
using normeto.libs;

namespace Callaren
{
	public partial class InsuranceMapping_GridField : GridField
	{
		private System.ComponentModel.IContainer components = null;

		private DataGridViewTextBoxColumn schedidTBCol;
		private CalendarColumn dateTBCol;
        private DataGridViewTextBoxColumn startTimeTBCol;
        private DataGridViewTextBoxColumn endTimeTBCol;
		private DataGridViewComboBoxColumn locCmbBxCol;
		private DataGridViewTextBoxColumn patTBCol;
		private DataGridViewComboBoxColumn empCmbBxCol;
		private DataGridViewTextBoxColumn empSchedTBCol;
        private DataGridViewTextBoxColumn apptNotesTBCol;
        private DataGridViewTextBoxColumn typeTBCol;
        private DataGridViewTextBoxColumn statusTBCol;
        private DataGridViewTextBoxColumn modifiedTBCol;
        private DataGridViewTextBoxColumn outsideSaveTBCol;

		private DataColumn schedidDC;
		private DataColumn dateDC;
		private DataColumn startTimeDC;
        private DataColumn endTimeDC;
		private DataColumn locDC;
		private DataColumn patDC;
		private DataColumn empDC;
		private DataColumn empSchedDC;
        private DataColumn apptNotesDC;
        private DataColumn statusDC;
        private DataColumn typeDC;
        private DataColumn modifiedDC;
        private DataColumn outsideSaveDC;
        // hidden
        private DataColumn dateTimeDC;
        private DataColumn empNameDC;
        private DataColumn locNameDC;
        private DataColumn schedConfWrapNvDc;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
