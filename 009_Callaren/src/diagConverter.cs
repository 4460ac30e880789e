/*
 * Searches diagnosis codes by text and hands a chosen code to the caller's handler. The form shows
 * itself from its constructor. A search clears the list and, for non-empty text, appends the
 * results of converting the text as a code followed by the results of a description search. When
 * both come back empty it shows one placeholder row instead. Double-click or Enter on the list
 * passes the selected row's code to the handler and closes the form. In the text box, Enter either
 * searches or picks, and Up or Down moves the list selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.libs;
using VelteRix;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;

namespace Callaren {
	public partial class diagConverter : Form {
		private EventHandler eh = null;
		private bool typing;

		/// <summary>
		/// This chains to the parameterless constructor, so the form is built and shown before the
		/// handler is stored.
		/// </summary>
		public diagConverter(EventHandler _eh):this() {
			eh = _eh;
		}

		public diagConverter() {
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			InitializeComponent();
			cniListView1.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);
			base.Show();
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		private void radioButton1_CheckedChanged(object sender, EventArgs e) {
			if(radioButton1.Checked) waterMarkTextBox1.WaterMarkText = "ICD9 Code";
			// Changing the search mode reruns the search at once; both radio buttons are hidden by
			// the designer.
			button1_Click(null, null);
		}

		private void radioButton2_CheckedChanged(object sender, EventArgs e) {
			if(radioButton2.Checked) waterMarkTextBox1.WaterMarkText = "Description";
			button1_Click(null, null);
		}

		private void waterMarkTextBox1_TextChanged(object sender, EventArgs e) {
		}

		private void button1_Click(object sender, EventArgs e) {
			cniListView1.Items.Clear();
			if(string.IsNullOrEmpty(waterMarkTextBox1.Text)) return;
			List<DiagCode> diagCodesFound = new List<DiagCode>();
			diagCodesFound.AddRange(NORMETOAdmin.Admin.convertDiagCode10(new DiagCode(waterMarkTextBox1.Text, "")));
			diagCodesFound.AddRange(NORMETOAdmin.Admin.getDiagCodesSearchText(waterMarkTextBox1.Text));
			// The placeholder row's code column is empty.
			if(diagCodesFound.Count == 0) cniListView1.Items.Add(new ListViewItem(new string[] { "", "No Codes Found" }));
			for(int i = 0; i < diagCodesFound.Count; i++) cniListView1.Items.Add(new ListViewItem(new string[] { diagCodesFound[i].code, diagCodesFound[i].diag }));
		}

		private void cniListView1_DoubleClick(object sender, EventArgs e) {
			if(cniListView1.SelectedItems.Count == 0)return;
			if(eh != null) {
				// The selected code string is sent as the sender argument, with null event data.
				// Without a handler the form stays open.
				eh(cniListView1.SelectedItems[0].SubItems[0].Text, null);
				Close();
			}
		}
		private void cniListView1_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyData == Keys.Return || e.KeyData == Keys.Return){
				cniListView1_DoubleClick(null, null);
			}
		}

		/// <summary>
		/// typing is set by any key other than Enter, Up or Down. Enter then searches if the user
		/// typed since the last Enter, and otherwise picks the selected row. For example, type E11
		/// then Enter to search, and Enter again to pick.
		/// </summary>
		private void waterMarkTextBox1_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyData == Keys.Return || e.KeyData == Keys.Return){
				if(typing)button1_Click(null, null);
				else cniListView1_DoubleClick(null, null);
				typing = false;
			} else {
				// With nothing selected the index is -1, so Down selects the first row and Up does
				// nothing; on an empty list Down also does nothing.
				int selectedIndex = -1;
				if(cniListView1.SelectedItems.Count > 0)selectedIndex = cniListView1.SelectedIndices[0];
				if(e.KeyData == Keys.Up){
					if(selectedIndex > 0) {
						cniListView1.Items[selectedIndex - 1].Selected = true;
						cniListView1.Items[selectedIndex - 1].EnsureVisible();
					}
				} else if(e.KeyData == Keys.Down) {
					if(selectedIndex < cniListView1.Items.Count - 1) {
						cniListView1.Items[selectedIndex + 1].Selected = true;
						cniListView1.Items[selectedIndex + 1].EnsureVisible();
					}
				} else typing = true;
			}
		}
	}
}
