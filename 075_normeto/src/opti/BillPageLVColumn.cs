/*
 * Provides a DataGrid text column that, while a main bill line is edited, shows one popup ListView
 * of bill codes above or below the cell, and every instance shares that list. Rows are identified
 * by the line id in item 5: multiples of 10 are main lines, and other values are their sub-lines,
 * which are edited read-only. Typing in the cell selects the first item whose text in this column
 * starts with the typed text. A selection change rewrites the whole row from the item's subitems
 * and removes its sub-lines, and leaving the cell commits the selected value or hands a long
 * numeric entry to onUPC. The grid drives the popup through moveLVUp, moveLVDown and the static
 * moveUpOrDown flag.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using normeto.opti.utilities;
using VPop = normeto.opti.utilities;
using VColor = System.Drawing.Color;

namespace normeto.opti
{
	//-----------------------------------------------------------------
	//CUSTOM COLUMNS
	//FIND OUT IF THERE WERE ANY CHANGES IN THE BILLS
	//OPEN THE SEARCHLIST VIEW
	//MOVE BETWEEN TEXTBOXES
	//-----------------------------------------------------------------

	//*********************************************************************
	//DISPLAYS A CUSTOM LIST VIEW INHERITANCE FOR TEXTBOXES IN DATAGRIDS
	//1.     SETS VISIBILITY TO TRUE
	//2.     APPLIES A HEADERSTYLE.NONE
	//********************************************************************
	public class BillPageLVColumn : DataGridTextBoxColumn
	{
		/// <summary>
		/// Builds the shared popup on first use, or after Reset cleared started, and otherwise
		/// returns the same instance. All of its handlers are static because the list serves every
		/// column.
		/// </summary>
		public static ListView getLV()
		{
			//This if statement is a workaround for column sizes.
			if( !started || lv==null) {
				lv=new NORMETOListView();
				lv.FullRowSelect=true;
				lv.View = View.Details;
				lv.Columns.Add("Bill Code", 80, HorizontalAlignment.Left);
				lv.Columns.Add("Proc Code", 90, HorizontalAlignment.Left);
				lv.Columns.Add("Desc", 408, HorizontalAlignment.Left);
				lv.Columns.Add("Amount", 60, HorizontalAlignment.Right);
				lv.Visible = false;
				lv.GridLines = true;
				lv.MultiSelect = false;
				lv.Size = new Size(660, 90);
				lv.GotFocus += new EventHandler(lv_gf);
				lv.LostFocus += new EventHandler(lv_lf);
				lv.HideSelection = false;
				lv.HeaderStyle = ColumnHeaderStyle.None;
				lv.MouseDown+=new MouseEventHandler(lv_mc);
				lv.DoubleClick+=new EventHandler(lv_DoubleClick);
				lv.KeyDown += new KeyEventHandler(lv_KeyDown);
				lv.BackColor=Color.FromArgb(192,192,255);
				started = true;
			}
			return lv;
		}

		/// <summary>
		/// Enter or a double click in the list only hides it and writes nothing.
		/// </summary>
		public static void lv_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				lv.Visible = false;
			}
		}

		public static void lv_DoubleClick(object sender, EventArgs e)
		{
			lv.Visible = false;
		}

		/// <summary>
		/// Row index and currency manager of the cell being edited, kept for lv_changed and
		/// LeaveTB.
		/// </summary>
		protected int _rowNum;
		protected CurrencyManager _source=null;
		/// <summary>
		/// Index of the ListView subitem this column matches against and writes from, not a grid
		/// column index.
		/// </summary>
		private int column;
		private static ListView lv;
		/// <summary>
		/// True only while this column is actively editing a main line. tb_tc ignores text changes
		/// when it is false, and lv_changed clears it during its own writes.
		/// </summary>
		public bool edit = false;
		/// <summary>
		/// Column whose Edit last opened the shared list; lv_changed in any other instance detaches
		/// itself.
		/// </summary>
		private static int current_col;
		private static bool started = false;
		/// <summary>
		/// Set by list navigation, by mouse clicks in the list and when focus moves to the list.
		/// The next lv_changed consumes it and then leaves the textbox as it is instead of
		/// restoring the typed text.
		/// </summary>
		private static bool moveUpOrDown = false;
		public delegate void loadUPC(long upc);
		public loadUPC onUPC=null;

		public BillPageLVColumn(int column)
		{
			if (lv == null) lv = getLV();
			this.column = column;
			// Shows DBNull cells as empty text.
			NullText = "";
			TextBox.LostFocus += new EventHandler(LeaveTB);
			TextBox.KeyDown += new KeyEventHandler(tb_kd);
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			edit = false;
			_rowNum = rowNum;
			_source = source;
			// Read-only columns get a plain read-only editor and no popup.
			if (ReadOnly)
			{
				base.Edit(source, rowNum, bounds, true, instantText, cellIsVisible);
				return;
			}
			// Only edits the row the currency manager is positioned on.
			if (source.Position != _rowNum)
				return;
			// Item 5 holds the line id: 21 % 10 = 1 marks a sub-line, which opens read-only, while
			// 20 opens the popup.
			if (int.Parse(((System.Data.DataRowView)source.Current)[5].ToString()) % 10 != 0)
			{
				base.Edit(source, rowNum, bounds, true, instantText, cellIsVisible);
			}
			else
			{
				// The handlers are detached while the editor is set up and the initial selection
				// is made, so those changes trigger no row rewrites or searches. They are
				// reattached at the end.
				lv.SelectedIndexChanged -= new EventHandler(lv_changed);
				TextBox.TextChanged -= new EventHandler(tb_tc);
				edit = true;
				base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
				// Places the list below the cell if it fits in the parent, otherwise above it. For
				// example, with the cell at Y=200, height 20, list height 90 and parent height
				// 300, 200+20+90=310 exceeds 300, so the list goes to Y=200-90-2=108.
				if (TextBox.Parent!=null && TextBox.Location.Y + TextBox.Height + lv.Height <= TextBox.Parent.Height) lv.Location = new Point(20, TextBox.Location.Y + TextBox.Height + 1);
				else lv.Location = new Point(20, TextBox.Location.Y - lv.Height - 2);
				object o = GetColumnValueAtRow(source, rowNum);
				// An empty cell preselects the first item whose text in this column is empty.
				if (o == null || System.DBNull.Value.Equals(o) || o.ToString().Equals(""))
				{
					for (int i = 0; i < lv.Items.Count; i++)
						if (string.IsNullOrEmpty(lv.Items[i].SubItems[column].Text))
						{
							lv.Items[i].Selected = true;
							break;
						}
				}
				else
				{
					// An existing single selection is kept if it already matches the cell value or
					// the value carries a UPC: marker. Otherwise the first exact match is
					// selected.
					bool skip = true;
					if (lv.SelectedItems.Count == 1)
					{
						if (lv.SelectedItems[0].SubItems[column].Text.Equals(o))
							skip = false;
						else if(o.ToString().IndexOf("UPC:")!=-1)
							skip = false;
					}
					if (skip)
					{
						for (int i = 0; i < lv.Items.Count; i++) if (lv.Items[i].SubItems[column].Text.Equals(o.ToString()))
						{
							lv.Items[i].Selected = true;
							break;
						}
					}
				}
				if (TextBox.Parent != null)
					lv.Parent = TextBox.Parent;
				// The list is sorted with a comparer built for this column before it is shown.
				lv.ListViewItemSorter = new VPop.ListViewItemComparer(column);
				lv.Sort();
				lv.Visible = true;
				lv.SelectedIndexChanged += new EventHandler(lv_changed);
				if (lv.SelectedItems.Count > 0) lv.SelectedItems[0].EnsureVisible();
				current_col=column;
				TextBox.TextChanged += new EventHandler(tb_tc);
			}
		}
		protected static void lv_mc(object sender, MouseEventArgs e)
		{
			moveUpOrDown = true;
		}
		/// <summary>
		/// Rewrites the edited row from the selected item. The code goes into item 0, and
		/// description and amount go into items 1 and 3 unless item 1 already starts with the
		/// description and holds a UPC: marker. The procedure code is split at the first '-' into
		/// items 6 and 14, the amount fields 7 to 13 are reset, item 19 comes from subitem 6 and
		/// the rest are cleared.
		/// </summary>
		protected void lv_changed(object sender, EventArgs e)
		{
			if (lv.SelectedItems.Count == 0) return;
			if (!lv.Visible) return;
			if ( current_col!=column) { lv.SelectedIndexChanged -= new EventHandler(lv_changed);return; }
			edit = false;
			try
			{
				lv.SelectedItems[0].EnsureVisible();
				DataTable dt = (DataTable)DataGridTableStyle.DataGrid.DataSource;
				string temp = TextBox.Text;
				object[] r = dt.Rows[_rowNum].ItemArray;
				r[0] = lv.SelectedItems[0].SubItems[0].Text;
				string t = null;
				if (r[1].Equals(System.DBNull.Value)) t = "";
				else t = (string)r[1];
				if (!t.StartsWith( lv.SelectedItems[0].SubItems[2].Text) || t.IndexOf("UPC:")==-1)
				{
					r[1] = lv.SelectedItems[0].SubItems[2].Text;
					r[3] = lv.SelectedItems[0].SubItems[3].Text;
				}
				r[2] = "";
				r[4] = "";
				string lstr=lv.SelectedItems[0].SubItems[1].Text;
				int i = lstr.IndexOf('-');
				// "P100-2" gives item 6 "P100" and item 14 "2"; without a '-', the whole text goes
				// to item 6.
				if (i == -1) {
					r[6] = lstr;
					r[14] = "";
				} 
				else
				{
					r[6] = lstr.Substring(0, i);
					r[14] = lstr.Substring(i + 1);
				}
				// Zero amounts are filled in only when the grid has more than six column styles
				// and a code was chosen.
				if (DataGridTableStyle.GridColumnStyles.Count > 6 && !r[0].Equals("")) r[7] = "0.00";
				else r[7]="";
				r[8] = r[7];
				r[9] = r[7];
				r[10] = r[7];
				r[11] = r[7];
				r[12] = r[3];
				r[13] = r[7];
				r[15] = "";
				r[16] = "";
				r[17] = "";
				r[18] = "";
				r[19] = lv.SelectedItems[0].SubItems[6].Text;
				for (i = 20; i < r.Length; i++) r[i] = "";
				// Sub-lines of this line id are removed before the row is replaced.
				removeSubLines(dt,int.Parse(r[5].ToString()));
				dt.Rows[_rowNum].ItemArray = r;
				// AcceptChanges leaves the row unmodified, so the rewrite is not reported as a
				// pending change.
				dt.Rows[_rowNum].AcceptChanges();
				if (moveUpOrDown) moveUpOrDown = false;
				else
				{
					// A typed selection restores the user's text, and the Select call that follows
					// selects from the end of the typed text onward.
					TextBox.Text = temp;
				}
				TextBox.Select(temp.Length, TextBox.Text.Length);
			}
			catch(Exception ex)
			{
				Console.WriteLine("Error :"+ex);
			}
			edit = true;
			// Removing before adding avoids a second tb_tc subscription when one is already
			// attached.
			TextBox.TextChanged -= new EventHandler(tb_tc);
			TextBox.TextChanged += new EventHandler(tb_tc);
		}
		/// <summary>
		/// Deletes rows whose id lies 1 to 9 above lineid, walking backwards so RemoveAt does not
		/// shift rows not yet visited. For lineid 20, ids 21 to 29 go (21/20=1, 21%20=1) while 40
		/// stays (40/20=2); lineid 0 removes ids 1 to 9.
		/// </summary>
		void removeSubLines(DataTable dt, int lineid)
		{
			for (int i = dt.Rows.Count - 1; i >= 0; i--) 
			{
				int liid=int.Parse(dt.Rows[i].ItemArray[5].ToString());
				if (lineid==0) {if(liid <10 && liid >0)  {  dt.Rows.RemoveAt(i); } }
				else if( liid/ lineid==1  &&  liid % lineid >0 && liid % lineid<10) dt.Rows.RemoveAt(i); 
			}
		}
		protected static void lv_gf(object sender, EventArgs r)
		{
			lv.Visible = true;
		}

		protected static void lv_lf(object sender, EventArgs r)
		{
			lv.Visible = false;
		}
		protected void tb_tc(object sender, EventArgs e)
		{
			try
			{
				if (!edit) return;
				string s = TextBox.Text;
				// Stops if the selected item already equals the text or the list is hidden.
				if (( lv.SelectedItems.Count>0 && lv.SelectedItems[0].SubItems[column].Text.Equals(s) )|| !lv.Visible) return;
				// Case-insensitive prefix search. With no match the first item is selected, and an
				// empty list throws into the empty catch.
				for (int i = 0; i < lv.Items.Count; i++) if (lv.Items[i].SubItems[column].Text.ToUpper().StartsWith(s.ToUpper()))
				{
					lv.Items[i].Selected = true;
					return;
				}
				lv.Items[0].Selected = true;
			}
			catch(Exception)
			{
			}
		}
		/// <summary>
		/// Treats text as already detailed if it holds UPC:, or if it ends in ']' and the part
		/// after the first '[' splits on '-' into at least two pieces. "Nut [A-B]" gives true and
		/// "Nut [A]" gives false.
		/// </summary>
		private bool hasItemDetails(string text)
		{
			if (string.IsNullOrEmpty(text)) return false;
			if (text.IndexOf("UPC:") != -1) return true;
			if (!text.EndsWith("]")) return false;
			if (!text.Contains("[")) return false;
			string s= text.Substring(text.IndexOf('[') + 1);
			return s.Split('-').Length >=2;
		}
		protected void LeaveTB(object sender, EventArgs e)
		{
			try
			{
				TextBox.TextChanged -= new EventHandler(tb_tc);
				// Commits only while editing with a selection, and only when the cell text is not
				// already detailed.
				if (edit && lv.Visible && lv.SelectedItems.Count>0 && !hasItemDetails(TextBox.Text))
				{
					// Entries longer than ten characters go to onUPC if they parse as a nonzero
					// long, and the cell then takes the selected item's text. Non-numeric text
					// throws and writes nothing.
					if (TextBox.Text.Length > 10 && onUPC!=null)
					{
						long upc = 0;
						try
						{
							upc = long.Parse(TextBox.Text);
							if (upc != 0)
							{
								SetColumnValueAtRow(_source, _rowNum, lv.SelectedItems[0].SubItems[column].Text);
								TextBox.Text = lv.SelectedItems[0].SubItems[column].Text;
								onUPC(upc);
							}
						}
						catch (Exception) { }
					}
					else
					{
						string selectedValue = lv.SelectedItems[0].SubItems[column].Text;
						// In subitem 1 only the part before the first '-' is written, so "K7-01"
						// becomes "K7".
						if (column == 1 && lv.SelectedItems[0].SubItems[column].Text.Contains("-"))
							selectedValue = selectedValue.Substring(0,selectedValue.IndexOf('-'));
						// The cell is written only if the grid is still on the edited row; the
						// textbox shows the value either way.
						if (_source.Position == _rowNum)
							SetColumnValueAtRow(_source, _rowNum, selectedValue);
						TextBox.Text =selectedValue;
					}
				} 
			}
			catch (Exception er)
			{
				string s = er.Message;
			}
			// If focus went to the list, it stays open and the next selection change keeps the
			// textbox as set.
			if (!lv.Focused)
			{
				lv.Visible = false;
				edit = false;
			}
			else moveUpOrDown = true;
			TextBox.TextChanged += new EventHandler(tb_tc);
		}

		/// <summary>
		/// Turns Enter into a Tab so the grid moves on to the next cell.
		/// </summary>
		protected void tb_kd(object sender, KeyEventArgs e)
		{
			if (e.KeyData.Equals(Keys.Return))
			{
				e.Handled = true;
				SendKeys.Send("{TAB}");
				SendKeys.Flush();
			}
		}

		/// <summary>
		/// Selects the next item, or the first item if none is selected, and stops at the last
		/// item. The selection fires SelectedIndexChanged, and the flag keeps the typed text from
		/// being restored.
		/// </summary>
		public static void moveLVDown()
		{
			moveUpOrDown = true;
			if (lv.SelectedIndices.Count == 0)
			{
				lv.Items[0].Selected = true;
			}
			else
			{
				int index = lv.SelectedIndices[0];
				if (lv.Items.Count > index + 1) lv.Items[index + 1].Selected = true;
			}
		}

		/// <summary>
		/// Mirror of moveLVDown that stops at the first item.
		/// </summary>
		public static void moveLVUp()
		{
			moveUpOrDown = true;
			if (lv.SelectedIndices.Count == 0)
			{
				lv.Items[0].Selected = true;
			}
			else
			{
				int index = lv.SelectedIndices[0];
				if (index > 0) lv.Items[index - 1].Selected = true;
			}
		}
		/// <summary>
		/// Clears started so getLV builds and returns a new shared list.
		/// </summary>
		public static void Reset()
		{
			started = false;
			getLV();
		}
	}
}
