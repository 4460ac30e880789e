/*
 * Prints a DataTable as a grid onto a Graphics surface, taking colours, fonts and line style from
 * a WinForms DataGrid and column widths from an int array. DrawDataGrid draws the header band and
 * then calls DrawRows. DrawRows resumes at RowCount, paints each row with alternating backgrounds,
 * and stops once the rows drawn exceed the printable height for PageNumber pages. Each row's
 * bottom edge is saved in Lines, and the horizontal and vertical grid lines are drawn after the
 * rows. The order array chooses which table columns appear and in what sequence; it indexes both
 * cwidth and the table's columns.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace Callaren
{
    //CNI Datagrid class to allow the CNI printing of a Datagrid based on the needed
    //information passed to the class.  This creates a need for the programmer to know
    //information about the Datagrid in order to use the class
    public class CNIDataGrid
    {
        /// <summary>
        /// Row height everywhere is the grid font's point size plus 10, and positions are offset by
        /// the grid's on-form location plus init_x and init_y. max_width is the sum of every cwidth
        /// entry, including columns absent from order, so widths {100, 0, 50} give 150. That total
        /// sets the width of the header band, the row fills and the horizontal lines. With this
        /// constructor order is empty, so no cells or column headers are drawn.
        /// </summary>
        public CNIDataGrid(DataGrid aGrid, System.Drawing.Printing.PageSettings ps, DataTable aTable, int[] cwidths, float init_x, float init_y)
        {
            RowCount = 0;
            PageNumber = 1;
            Lines = new System.Collections.ArrayList();
            TheDataGrid = aGrid;          
            TheTable = aTable;
            this.init_loc_x = aGrid.Location.X + init_x;
            this.init_loc_y = aGrid.Location.Y + init_y;
            this.PageHeight = ps.PaperSize.Height;
            this.TopMargin = ps.Margins.Top;
            this.BottomMargin = ps.Margins.Bottom;
            this.cwidth = cwidths;
            for (int i = 0; i < cwidth.Length; i++) {
                max_width += cwidth[i];
            }
            this.order = new int[0];
        }
        /// <summary>
        /// Each entry of order is used as an index into both cwidth and TheTable.Columns, so it
        /// must be below both lengths.
        /// </summary>
        public CNIDataGrid(DataGrid aGrid, System.Drawing.Printing.PageSettings ps, DataTable aTable, int[] cwidths, float init_x, float init_y, int[] order)
            : this(aGrid, ps, aTable, cwidths, init_x, init_y)
        {
            this.order = order;
        }
        /// <summary>
        /// Returns the flag from DrawRows, which is true when rows remain for another page; any
        /// exception is shown in a message box and reported as false.
        /// </summary>
        public bool DrawDataGrid(Graphics g)
        {
            try
            {
                DrawHeader(g);
                return DrawRows(g);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }
        //The method that constructs the Grid column header
        public void DrawHeader(System.Drawing.Graphics g)
        {
            System.Drawing.SolidBrush HeaderForeBrush = new SolidBrush(TheDataGrid.HeaderForeColor);
            System.Drawing.SolidBrush HeaderBackBrush = new SolidBrush(TheDataGrid.HeaderBackColor);
            System.Drawing.Pen TheLinePen = new Pen(TheDataGrid.GridLineColor, 1);
            StringFormat format = new StringFormat();
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
            // tempRowCount equals RowCount here, so the vertical offset term is zero and the
            // header always sits at init_loc_y + TopMargin.
            int tempRowCount = RowCount;
            float x = this.init_loc_x;
            RectangleF dest = new RectangleF(0, 0, 0, 0);
            RectangleF header_bottom = new RectangleF(0, 0, 0, 0);
            header_bottom.X = x;
            header_bottom.Y = this.init_loc_y + this.TopMargin + (RowCount - tempRowCount) * (TheDataGrid.Font.SizeInPoints + 10);
            header_bottom.Height = TheDataGrid.Font.SizeInPoints + 10;
            header_bottom.Width = max_width;
            g.FillRectangle(HeaderBackBrush, header_bottom);
            // Columns with zero width are skipped entirely, so they take no horizontal space and
            // get no header text.
            for (int i = 0; i < order.Length; i++)
            {
                int width = cwidth[order[i]];
                if (width != 0)
                {
                    string Header = TheTable.Columns[order[i]].ToString();
                    RectangleF dest2 = new RectangleF(x, this.init_loc_y + this.TopMargin + (RowCount - tempRowCount) * (TheDataGrid.Font.SizeInPoints + 10), width, TheDataGrid.HeaderFont.SizeInPoints + 10);
                    dest = dest2;
                    g.DrawString(Header, TheDataGrid.HeaderFont, HeaderForeBrush, dest2, format);
                    x += width;
                }
            }
            // dest holds the last header cell drawn; if no column had a nonzero width it stays the
            // empty rectangle, and the separator is drawn at Y = 0.
            if (!TheDataGrid.GridLineStyle.Equals(System.Windows.Forms.DataGridLineStyle.None))
            {
                g.DrawLine(TheLinePen, this.init_loc_x, dest.Bottom, this.init_loc_x + max_width, dest.Bottom);
            }
        }
        //Method to draw all of the horizontal broken lines in the CNIDatagrid
        public void DrawHorizontalLines(System.Drawing.Graphics g, System.Collections.ArrayList lines)
        {
            System.Drawing.Pen TheLinePen = new Pen(TheDataGrid.GridLineColor, 1);
            if (!TheDataGrid.GridLineStyle.Equals(System.Windows.Forms.DataGridLineStyle.None))
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    float bottom = (float)lines[i];
                    g.DrawLine(TheLinePen, this.init_loc_x, bottom, this.init_loc_x + max_width, bottom);

                }
            }
        }
        //This method parses the prints the datagrid by going through the entire datagrid
        public bool DrawRows(System.Drawing.Graphics g)
        {
            // bottom starts at TopMargin and is later set from the last drawn cell, truncated to
            // int. It marks where the vertical grid lines end, so if no rows are drawn they stop
            // at TopMargin.
            int bottom = this.TopMargin;
            try
            {
                System.Drawing.SolidBrush Fore = new SolidBrush(TheDataGrid.ForeColor);
                System.Drawing.SolidBrush Back = new SolidBrush(TheDataGrid.BackColor);
                System.Drawing.SolidBrush AltBack = new SolidBrush(TheDataGrid.AlternatingBackColor);
                System.Drawing.Pen TheLinePen = new Pen(TheDataGrid.GridLineColor, 1);
                StringFormat format = new StringFormat();
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
                int tempRowCount = RowCount;
                RectangleF rowSize = new RectangleF(0, 0, 0, 0);
                // Starting at RowCount lets a later call continue from the first row not yet
                // drawn.
                for (int j = tempRowCount; j < TheTable.Rows.Count; j++)
                {
                    DataRow dr = this.TheTable.Rows[j];
                    float x = this.init_loc_x;
                    rowSize.X = init_loc_x;
                    // The +1 places the first row of this call one row height below the header.
                    rowSize.Y = init_loc_y + this.TopMargin + (RowCount - tempRowCount + 1) * (TheDataGrid.Font.SizeInPoints + 10);
                    rowSize.Height = TheDataGrid.Font.SizeInPoints + 10;
                    rowSize.Width = max_width;
                    // Lines is only appended to in this class, so it keeps row bottoms from every
                    // call on this instance, and all of them are drawn again each time.
                    Lines.Add(rowSize.Bottom);

                    // The shade follows the table row index, not the position on the page: row 0
                    // uses BackColor and row 1 uses AlternatingBackColor.
                    if (j % 2 == 0)
                    {
                        g.FillRectangle(Back, rowSize);
                    }
                    else
                    {
                        g.FillRectangle(AltBack, rowSize);
                    }
                    for (int i = 0; i < order.Length; i++)
                    {
                        int width = cwidth[order[i]];
                        if (width != 0)
                        {
                            RectangleF dest = new RectangleF(x, this.init_loc_y + this.TopMargin + (RowCount - tempRowCount + 1) * (TheDataGrid.Font.SizeInPoints + 10), width, TheDataGrid.Font.SizeInPoints + 10);
                            // Only the last entry in order is right-aligned; if that column's
                            // width is zero, no cell in the row is right-aligned.
                            if (order.Length == i + 1)
                            {
                                format.Alignment = StringAlignment.Far;
                            }
                            else
                            {
                                format.Alignment = StringAlignment.Near;
                            }
                            g.DrawString(dr[order[i]].ToString(), TheDataGrid.Font, Fore, dest, format);
                            bottom = (int)dest.Bottom;
                            x += width;
                        }
                    }


                    RowCount++;
                    // For example, a 10 pt font gives 20-unit rows. With PageHeight 1100, both
                    // margins 100 and PageNumber 1, the limit is 900. After 45 rows the total is
                    // 900, which is not greater, so drawing continues; the 46th row makes 920 and
                    // the method returns true.
                    if ((RowCount) * (TheDataGrid.Font.SizeInPoints + 10) > ((this.PageHeight) * PageNumber) - (this.BottomMargin + this.TopMargin))
                    {
                        DrawHorizontalLines(g, Lines);
                        DrawVerticalGridLines(g, TheLinePen, bottom);
                        return true;
                    }
                }
                // Reached when every remaining table row has been drawn; returning false signals
                // that no further page is needed.
                DrawHorizontalLines(g, Lines);
                DrawVerticalGridLines(g, TheLinePen, bottom);
                return false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                return false;
            }
        }
        //This method draws all of the needed vertical lines for each of the CNIDataGrid
        public void DrawVerticalGridLines(System.Drawing.Graphics g, System.Drawing.Pen TheLinePen, int bottom)
        {
            if (!this.TheDataGrid.GridLineStyle.Equals(System.Windows.Forms.DataGridLineStyle.None))
            {
                // The left border is drawn first, then one line at the cumulative right edge of
                // each ordered column; a zero-width column adds a line on top of the previous one.
                g.DrawLine(TheLinePen, init_loc_x, init_loc_y + TopMargin, this.init_loc_x, bottom);
                int total = 0;
                for (int i = 0; i < this.order.Length; i++)
                {
                    g.DrawLine(TheLinePen, this.init_loc_x + total + cwidth[order[i]], init_loc_y + TopMargin, this.init_loc_x + total + cwidth[order[i]], bottom);
                    total += cwidth[order[i]];
                }
            }
        }
        /// <summary>
        /// PrintPage handler that draws on the page's Graphics; the flag returned by DrawDataGrid
        /// is not used here.
        /// </summary>
        public void print_DataGrid(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            this.DrawDataGrid(g);
        }

        //graph fields
        public int[] cwidth;
        private System.Windows.Forms.DataGrid TheDataGrid;
        private System.Data.DataTable TheTable;
        /// <summary>
        /// RowCount is the index of the next table row to draw; DrawRows advances it and uses it as
        /// the resume point.
        /// </summary>
        public int RowCount;
        public float init_loc_x, init_loc_y;
        public int PageHeight;
        public int BottomMargin;
        public int TopMargin;
        public int PageNumber;
        public System.Collections.ArrayList Lines;
        public int max_width = 0;
        public int[] order;
    }

}
