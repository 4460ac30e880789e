/*
 * Supplies a DataGrid subclass that forwards the wheel and arrow keys to whichever bill popup list
 * is open, draws a dotted frame around the current row, and moves row to row on Enter and Tab
 * while skipping sub-lines. It also supplies a text column that reports edits of main lines
 * through a callback. Both rely on the line id in item 5 of each row, where multiples of 10 mark
 * main lines. The grid checks BillPageLVColumn's list before BillPageInsColumn.lv, so the first is
 * served when both are visible.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace normeto.opti
{
	//-----------------------------------------------------------------
	//MASTER CLASS HANDLES
	//SPECIAL KEYS LIKE ENTER & IDENTIFIES IF THE DATA GRID IS IN DESIGN MODE
	//-----------------------------------------------------------------
	public class DataGridNORMETO : DataGrid
	{
		/// <summary>
		/// When set, it skips one copy-back in the Enter handling and is cleared after that single
		/// use.
		/// </summary>
		public bool ignoreUPC = false;

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			try
			{
				if (BillPageLVColumn.getLV().Visible)
				{
					// Int32's hash code is its own value, so a positive Delta moves the selection
					// up.
					if (e.Delta.GetHashCode() > 0) BillPageLVColumn.moveLVUp();
					else BillPageLVColumn.moveLVDown();
					return;
				}
				if ( BillPageInsColumn.lv!=null && BillPageInsColumn.lv.Visible)
				{
					if (e.Delta.GetHashCode() > 0) BillPageInsColumn.moveLVUp();
					else BillPageInsColumn.moveLVDown();
					return;
				}
				base.OnMouseWheel(e);
			}
			catch (Exception ex)
			{
				// Scrolling errors are logged and shown as a five-second popup instead of
				// propagating.
				normeto.opti.utilities.Logger.WriteShortError(ex);
				utilities.PopupNotifier.Popup(null, "DatagridNORMETO", "An error occurred while scrolling.", null, null, null, 5000, true);
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if (DesignMode)
				base.OnPaint(pe);
			else {
				Rectangle r;
				int row = CurrentRowIndex;
				if (row >= 0)
				{
					// The frame spans from the first visible column to the last visible one, and
					// its width is one less so the outline stays within the row's cells.
					Rectangle r1 = GetCellBounds(row, FirstVisibleColumn);
					r = GetCellBounds(row, FirstVisibleColumn + VisibleColumnCount - 1);
					r = new Rectangle(r1.Left, r1.Top, r.Right - r1.Left - 1, r.Bottom - r1.Top);
					// Base painting runs first so the frame is drawn on top.
					base.OnPaint(pe);
					Pen pen = new Pen(ForeColor);
					pen.DashStyle = DashStyle.Dot;
					pe.Graphics.DrawRectangle(pen, r);
					pen.Dispose();
				}
				else
					base.OnPaint(pe);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Enter is detected from the message's WParam rather than from keyData.
			if (msg.WParam.ToInt32() == (int)Keys.Enter)
			{
				try
				{
					object lastvalue = null;
					int row = CurrentCell.RowNumber;
					// With the list open, the current cell value is saved before the move.
					if (BillPageLVColumn.getLV().Visible) lastvalue = this[CurrentCell];
					int index = CurrentRowIndex + 1;
					System.Data.DataTable dt = (System.Data.DataTable)DataSource;
					if (index < dt.Rows.Count)
					{
						// Moves down a row, keeping the column if it is one of the first four and
						// otherwise going to the first visible column.
						CurrentCell = new DataGridCell(index, CurrentCell.ColumnNumber < 4 ? CurrentCell.ColumnNumber : FirstVisibleColumn);
						// The saved value is written back into the old row's cell unless that cell
						// holds a UPC: marker or ignoreUPC was set. On the last row the method
						// falls through to the other key checks.
						if (lastvalue != null && this[row, CurrentCell.ColumnNumber] != null && !this[row, CurrentCell.ColumnNumber].ToString().Contains("UPC:"))
						{
							if (ignoreUPC) ignoreUPC = false;
							else this[row, CurrentCell.ColumnNumber] = lastvalue;
						}
						CurrentCell = new DataGridCell(index, CurrentCell.ColumnNumber < 4 ? CurrentCell.ColumnNumber : FirstVisibleColumn);
						return true;
					}
				}
				catch (Exception) { }
			}
			// Arrow keys move the open list's selection instead of the grid's current cell.
			if (keyData.Equals(Keys.Down))
			{
				if (BillPageLVColumn.getLV().Visible)
				{
					BillPageLVColumn.moveLVDown();
					return true;
				}
				if ( BillPageInsColumn.lv!=null && BillPageInsColumn.lv.Visible)
				{
					BillPageInsColumn.moveLVDown();
					return true;
				}
			}
			if (keyData.Equals(Keys.Up))
			{
				if (BillPageLVColumn.getLV().Visible)
				{
					BillPageLVColumn.moveLVUp();
					return true;
				}
				if ( BillPageInsColumn.lv!=null && BillPageInsColumn.lv.Visible)
				{
					BillPageInsColumn.moveLVUp();
					return true;
				}
			}
			// Escape closes the bill list and returns focus to the grid. Other keys return false
			// and continue through normal processing.
			if (keyData.Equals(Keys.Escape) && BillPageLVColumn.getLV().Visible)
			{
				BillPageLVColumn.getLV().Visible = false;
				this.Focus();
				return true;
			}
			else
				return false;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Acts only on a live grid bound to a DataTable.
			if( (this.IsDisposed|| this.Disposing ||  DataSource==null)|| !(DataSource is DataTable))return false;
			if (keyData.Equals(Keys.Return) || keyData.Equals(Keys.Tab))
				if (CurrentCell.ColumnNumber == TableStyles[0].GridColumnStyles.Count - 1)
				{
					// From the last column, Return or Tab jumps past sub-lines to the next main
					// line. From row 2, with row 3 id 21 and row 4 id 30, 21%10=1 skips row 3 and
					// row 4 is chosen. The loop stops short of the final row.
					int row = CurrentRowIndex + 1;
					System.Data.DataTable dt = (System.Data.DataTable)DataSource;
					while( dt.Rows.Count>row+1 && int.Parse(dt.Rows[row].ItemArray[5]. ToString())%10!=0) row++;
					CurrentCell = new DataGridCell(row, FirstVisibleColumn);
					return true;
				}
			return base.ProcessDialogKey(keyData);
		}
	} 

	//********************************************************************
	//CUSTOM COLUMN
	//1. THIS CLASS DEFINES A MOUSE CLICK EVENT FOR BILLS.
	//********************************************************************
	public class BillPageTextBoxColumn : DataGridTextBoxColumn
	{
		public delegate void mouseclickEV(Control c, Point p);
		/// <summary>
		/// Change callback; passing null makes the column read-only instead.
		/// </summary>
		EventHandler eh;
		mouseclickEV mcev;
		/// <summary>
		/// Cell text at the start of editing a main line. It is null while a sub-line is shown or
		/// before any edit.
		/// </summary>
		string text = null;

		public BillPageTextBoxColumn(EventHandler eh) : this(eh, null) { }
		
		public BillPageTextBoxColumn(EventHandler eh, mouseclickEV mcev)
		{
			if (eh == null) ReadOnly = true;  else this.eh = eh;
			TextBox.KeyDown += new KeyEventHandler(tb_kpe);
			TextBox.GotFocus += new EventHandler(tb_gf);
			TextBox.LostFocus += new EventHandler(tb_lf);
			if (mcev != null) { this.mcev = mcev; TextBox.MouseDown += new MouseEventHandler(TextBox_MouseDown); }
		}

		void TextBox_MouseDown(object sender, MouseEventArgs e)
		{
			// Reports the TextBox with a fixed (0,0) point, not the click position.
			if (mcev != null)
				mcev(TextBox, new Point(0, 0));
		}
		
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			text = null;
			// Sub-lines open read-only and leave text null, which silences tb_kpu.
			if (int.Parse(((System.Data.DataRowView)source.Current)[5].ToString()) % 10 != 0)
			{
				base.Edit(source, rowNum, bounds, true, instantText, cellIsVisible);
			}
			else
			{
				base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
				text = TextBox.Text;
				TextBox.Focus();
			}
		}

		protected void tb_kpe(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyData.Equals(Keys.Return))
				{
					e.Handled = true;
					SendKeys.Send("{TAB}");
					SendKeys.Flush();
				}
			}
			catch (Exception) { }
		}

		protected void tb_gf(object o, EventArgs e)
		{
			// tb_kpu is attached on focus and detached on focus loss, so only edits made while the
			// box has focus are reported.
			TextBox.TextChanged += new EventHandler(tb_kpu);
		}
		protected void tb_lf(object o, EventArgs e)
		{
			TextBox.TextChanged -= new EventHandler(tb_kpu);
		}

		protected void tb_kpu(object o, EventArgs e)
		{
			// Each change that leaves the text different from the starting text calls eh through
			// BeginInvoke with a null sender and null args, so it runs asynchronously on every
			// such change.
			if (text != null && !text.Equals(TextBox.Text)) if (eh != null) eh.BeginInvoke(null, null, null, null);
		}
	}
}
