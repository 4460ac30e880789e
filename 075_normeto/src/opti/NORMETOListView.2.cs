/*
 * Provides two grid columns that share one editability rule: a row is editable only when its field
 * at index 5 parses to a multiple of ten. BillPageInsColumn swaps its edit cell for a shared
 * pop-up list. Edit places and wires the list, typing moves the list selection by prefix through
 * tb_tc, and choosing an item or leaving the text box writes the item's text into the row.
 * BillPageCheckBoxColumn paints a blank white cell, or forces read-only editing, for rows that
 * fail the rule.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti
{
    public class BillPageInsColumn : DataGridTextBoxColumn
    {
        protected int _rowNum;

        protected CurrencyManager _source = null;

        private EventHandler ins_changed;

        /// <summary>
        /// Static, so every instance of this column shares one list. Each constructor call replaces
        /// it, and the static handlers and moveLVUp/moveLVDown act on whichever list was built
        /// last.
        /// </summary>
        public static ListView lv;

        /// <summary>
        /// True only while an editable cell is open. lv_changed and tb_tc return at once while it
        /// is false, so neither writes into a row during setup, for a locked cell, or after LeaveTB
        /// has closed the edit.
        /// </summary>
        private bool edit = false;

        /// <summary>
        /// Stores the callback raised after a list pick is written to the row. Builds a hidden 200
        /// by 90 list with one headerless column, which Edit later parents and positions next to
        /// the cell.
        /// </summary>
        public BillPageInsColumn(EventHandler eh)
        {
            NullText = "";
            TextBox.LostFocus += LeaveTB;
            ins_changed = eh;
            lv = new NORMETOListView();


            lv.FullRowSelect = true;
            lv.View = View.Details;
            lv.Columns.Add("Insurance", 200, HorizontalAlignment.Right);
            lv.Visible = false;
            lv.GridLines = true;
            lv.MultiSelect = false;
            lv.Size = new System.Drawing.Size(200, 90);
            lv.GotFocus += new System.EventHandler(lv_gf);
            lv.LostFocus += new System.EventHandler(lv_lf);
            lv.HideSelection = false;
            lv.HeaderStyle = ColumnHeaderStyle.None;
            lv.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            lv.MouseDown += new MouseEventHandler(lv_mc);
            lv.DoubleClick += new EventHandler(lv_dc);
        }

        protected static void lv_dc(object sender, EventArgs r)
        {
            lv.Visible = false;
        }

        protected static void lv_gf(object sender, EventArgs r)
        {
            lv.Visible = true;
        }

        /// <summary>
        /// Decides editability before anything is shown. A locked cell gets a plain read-only edit
        /// with no list.
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum,
            System.Drawing.Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            if (lv == null || lv.IsDisposed || lv.Disposing) return;
            edit = false;
            _rowNum = rowNum;
            _source = source;
            // Reads field 0 of the row from the grid's DataSource, so that source must be a
            // DataTable indexed like the grid rows.
            Object o = ((System.Data.DataTable)this.DataGridTableStyle.DataGrid.DataSource).Rows[rowNum].ItemArray[0];
            // The cell is locked when the list holds exactly one item, when field 5 is not a
            // multiple of ten (25 gives remainder 5 and locks, 30 does not), or when field 0 is
            // DBNull or empty.
            if (lv.Items.Count == 1 || int.Parse(((System.Data.DataRowView)source.Current)[5].ToString()) % 10 != 0)
                this.ReadOnly = true;
            else if (DBNull.Value.Equals(o) || o.Equals(""))
                this.ReadOnly = true;
            else
                this.ReadOnly = false;
            if (this.ReadOnly)
            {
                base.Edit(source, rowNum, bounds, true, instantText, cellIsVisible);
                return;
            }
            // Both handlers are detached before base.Edit so that filling the text box does not
            // fire them. They are reattached below, and detaching first keeps repeated Edit calls
            // from stacking duplicates.
            lv.SelectedIndexChanged -= lv_changed;
            TextBox.TextChanged -= tb_tc;
            edit = true;
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
            // The list goes on the text box's parent, or on the grid when the text box has no
            // parent yet.
            Control c = null;
            if (TextBox.Parent != null)
                c = TextBox.Parent;
            else if (this.DataGridTableStyle != null && this.DataGridTableStyle.DataGrid != null)
                c = this.DataGridTableStyle.DataGrid;
            // Puts the list 1 pixel under the cell when it fits in the parent, otherwise 2 pixels
            // above it. For example, a 20-high box at Y 100 in a 200-high parent needs
            // 100+20+90=210, which is too much, so the list goes to Y 8.
            if (c != null && TextBox.Location.Y + TextBox.Height + lv.Height <= c.Height)
                lv.Location = new System.Drawing.Point(TextBox.Location.X, TextBox.Location.Y + TextBox.Height + 1);
            else
                lv.Location = new System.Drawing.Point(TextBox.Location.X, TextBox.Location.Y - lv.Height - 2);
            if (c != null)
                lv.Parent = c;
            lv.Visible = true;
            lv.SelectedIndexChanged += lv_changed;
            if (lv.SelectedItems.Count > 0)
                lv.SelectedItems[0].EnsureVisible();
            TextBox.TextChanged += tb_tc;
            // Runs the prefix match once so the list follows the text already in the cell. The
            // resulting selection can raise lv_changed, which writes to the row.
            tb_tc(null, null);
        }

        /// <summary>
        /// Writes the chosen item's text to the row, then calls ins_changed. It shows that text in
        /// the box, selecting from the end of what was typed onward so typing carries on. tb_tc is
        /// detached meanwhile so the new text does not trigger another match, and exceptions are
        /// swallowed.
        /// </summary>
        protected void lv_changed(object sender, EventArgs e)
        {
            if (!edit)
                return;
            if (lv.SelectedItems.Count == 0)
                return;
            TextBox.TextChanged -= tb_tc;
            try
            {
                string s = TextBox.Text;
                Console.WriteLine(TextBox.Text);
                this.SetColumnValueAtRow(_source, _rowNum, lv.SelectedItems[0].Text);
                ins_changed.Invoke(this, null);
                TextBox.Text = lv.SelectedItems[0].Text;
                TextBox.Select(s.Length, TextBox.Text.Length);
            }
            catch (Exception) { }
            TextBox.TextChanged += tb_tc;
        }

        protected static void lv_lf(object sender, System.EventArgs r)
        {
            lv.Visible = false;
        }

        /// <summary>
        /// Selects the first item whose text starts with the typed text, ignoring case: typing "al"
        /// picks "ALPHA". The search is skipped when the selected item already equals the text
        /// exactly. With no match it falls back to item 0, and on an empty list that throws into
        /// the catch.
        /// </summary>
        protected void tb_tc(object sender, EventArgs e)
        {
            if (!edit) return;
            try
            {
                string s = TextBox.Text;
                if (lv.SelectedItems.Count != 0 && lv.SelectedItems[0].Text.Equals(s)) return;
                for (int i = 0; i < lv.Items.Count; i++)
                    if (lv.Items[i].Text.ToUpper().StartsWith(s.ToUpper()))
                    {
                        lv.Items[i].Selected = true;
                        return;
                    }
                lv.Items[0].Selected = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// When focus leaves the text box for something other than the list, this hides the list
        /// and ends editing. It then commits the selected item, or item 0 if none is selected, to
        /// both the row and the text box. lv_changed is detached first so that selecting the
        /// fallback item does not write twice.
        /// </summary>
        protected void LeaveTB(object sender, EventArgs e)
        {
            TextBox.TextChanged -= tb_tc;
            if (lv.Visible && !lv.Focused)
            {
                try
                {
                    lv.Visible = false;
                    edit = false;
                    lv.SelectedIndexChanged -= lv_changed;
                    if (lv.SelectedItems.Count == 0)
                        lv.Items[0].Selected = true;
                    try
                    {
                        this.SetColumnValueAtRow(_source, _rowNum, lv.SelectedItems[0].Text);
                    }
                    catch (Exception) { }
                    TextBox.Text = lv.SelectedItems[0].Text;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Moves the shared list's selection down one step. With nothing selected it selects item
        /// 0, and on the last item it does nothing.
        /// </summary>
        public static void moveLVDown()
        {
            if (lv == null) return;
            if (lv.SelectedIndices.Count == 0)
            {
                lv.Items[0].Selected = true;
                return;
            }
            int c = lv.SelectedIndices[0];
            if (lv.Items.Count > c + 1)
                lv.Items[c + 1].Selected = true;
        }

        /// <summary>
        /// Moves the selection up one step. With nothing selected it selects item 0, and on item 0
        /// it stays put.
        /// </summary>
        public static void moveLVUp()
        {
            if (lv == null) return;
            if (lv.SelectedIndices.Count == 0)
            {
                lv.Items[0].Selected = true;
                return;
            }
            int c = lv.SelectedIndices[0];
            if (c > 0)
                lv.Items[c - 1].Selected = true;
        }

        /// <summary>
        /// Mouse down gives the list focus; LeaveTB skips its commit and keeps the list open while
        /// the list is focused.
        /// </summary>
        protected static void lv_mc(object sender, MouseEventArgs e)
        {
            lv.Focus();
        }
    }
    // ########################################
    public class BillPageCheckBoxColumn : DataGridBoolColumn
    {
        private EventHandler eh;
        /// <summary>
        /// Without a handler the column is read-only. A checked box is stored as "1", while
        /// unchecked and null are both stored as an empty string.
        /// </summary>
        public BillPageCheckBoxColumn(EventHandler eh)
        {
            if (eh == null) ReadOnly = true;
            else this.eh = eh;
            AllowNull = false;
            FalseValue = "";
            TrueValue = "1";
            NullText = "";
            NullValue = "";
        }

        /// <summary>
        /// Draws the box only when the row found through EvvoNixTable has field 5 as a multiple of
        /// ten, a non-DBNull cell value and a nonempty field 0; otherwise it fills the cell white.
        /// A missing or unparsable field 5 counts as 0. If the lookup throws or finds no row, the
        /// box is drawn normally.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle r, CurrencyManager source,
            int row, Brush b, Brush f, bool al)
        {
            System.Data.DataTable gridDataTable = (System.Data.DataTable)this.DataGridTableStyle.DataGrid.DataSource;

            System.Data.DataRow dr = null;
            try
            {
                dr = normeto.opti.utilities.EvvoNixTable.getRowAtIndex(gridDataTable, row);
            }
            catch (Exception) { }

            if (dr != null)
            {
                object o = normeto.opti.utilities.EvvoNixRow.getValueForColumn(dr, 0);
                object otm = normeto.opti.utilities.EvvoNixRow.getValueForColumn(dr, 5);
                int tm = 0;
                if (otm != null) int.TryParse(otm.ToString(), out tm);
                if (tm % 10 == 0 && !DBNull.Value.Equals(GetColumnValueAtRow(source, row))
                    && o != null && !DBNull.Value.Equals(o) && !o.ToString().Equals(String.Empty))
                    base.Paint(g, r, source, row, b, f, al);
                else
                    g.FillRectangle(Brushes.White, r);
                return;
            }

            base.Paint(g, r, source, row, b, f, al);
        }

        /// <summary>
        /// Forces a read-only edit when field 5 of the current row is not a multiple of ten, the
        /// same rule Paint uses. int.Parse requires that field to hold an integer.
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum, System.Drawing.Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            if (int.Parse(((System.Data.DataRowView)source.Current)[5].ToString()) % 10 != 0)
                base.Edit(source, rowNum, bounds, true, instantText, cellIsVisible);
            else
                base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
        }
    }
}
