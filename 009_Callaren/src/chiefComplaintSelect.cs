/*
 * Shows every row of a DataTable in a list view, with one column for each table column. The row is
 * kept in each item's Tag. Double-clicking a single item sets selDr and closes the form, but only
 * if every required column in that row has a non-empty value. Otherwise the form stays open and
 * shows no message. A caller that reads selDr after the form closes gets null if nothing was
 * chosen. TempLog records the start and end of construction and of disposal.
 */
using System;
using System.Data;
using System.Windows.Forms;
using normeto.opti.utilities;
using VelteRix;
using normeto.libs;

namespace Callaren {
	public partial class chiefComplaintSelect : Form {

		DataTable dt;
		string[] requiredColumns;
		public DataRow selDr;

		/// <summary>
		/// If requiredColumns is null or empty, any row can be chosen.
		/// </summary>
		public chiefComplaintSelect(DataTable dt, string[] requiredColumns) {
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			this.dt = dt;
			this.requiredColumns = requiredColumns;
			InitializeComponent();

			this.chiefComplaintLV.DoubleClick += new EventHandler(lv_doubleClick);
			reload();
			chiefComplaintLV.resizeColumns();

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		protected override void Dispose(bool disposing) {
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		void reload() {
			chiefComplaintLV.Items.Clear();

			// Add Columns
			foreach (DataColumn dc in dt.Columns)
				chiefComplaintLV.Columns.Add(dc.ColumnName);

			// Add Rows
			foreach (DataRow dr in dt.Rows) {
				String[] subItems = new string[dt.Columns.Count];
				for (int a = 0; a < dt.Columns.Count; a++)
					subItems[a] = dr.ItemArray[a].ToString();

				ListViewItem lvi = new ListViewItem(subItems);
				lvi.Tag = dr;
				chiefComplaintLV.Items.Add(lvi);
			}
		}

		void lv_doubleClick(object sender, EventArgs e) {
			if (chiefComplaintLV.SelectedItems == null) return;
			if (chiefComplaintLV.SelectedItems.Count != 1) return;

			ListViewItem lvi = chiefComplaintLV.SelectedItems[0];
			if (lvi.Tag == null) return;
			if (lvi.Tag is DataRow == false) return;
			DataRow dr = (DataRow)lvi.Tag;

			if (NORMETOArray.NotNullOrEmpty(requiredColumns)) {
				for (int a = 0; a < requiredColumns.Length; a++) {
					bool isFound = true;
					// A database null is not a C# null, but its ToString is empty, so the next
					// check rejects it.
					if (dr[requiredColumns[a]] == null) isFound = false;
					else if (string.IsNullOrEmpty(dr[requiredColumns[a]].ToString())) isFound = false;
					if (!isFound) return;
				}
			}

			selDr = dr;
			this.Close();
		}
	}
}
