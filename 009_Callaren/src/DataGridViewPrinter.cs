/*
 * Draws a DataGridView onto print pages, one page per call to DrawDataGridView. The row cursor and
 * the page count live in fields across calls, so the caller keeps calling while it returns true.
 * Both fields reset once the last row is drawn, so the same printer can print again from the top.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Prints the visible columns and rows of a grid onto the pages of a print document: an
    /// optional title on the first page, the column headers on every page, then as many rows as
    /// fit. DrawDataGridView draws one page and says whether more pages follow.
    /// </summary>
    public class DataGridViewPrinter
    {
        private DataGridView grid;
        private PrintDocument doc;
        private bool centerOnPage;
        private bool withTitle;
        private string title;
        private Font titleFont;
        private Color titleColor;
        private bool withPaging;

        /// <summary>
        /// Index of the first grid row not yet printed; each page resumes from here.
        /// </summary>
        private int nextRow = 0;
        private int pageNumber = 0;

        public DataGridViewPrinter(DataGridView grid, PrintDocument doc, bool centerOnPage, bool withTitle, string title,
            Font titleFont, Color titleColor, bool withPaging)
        {
            this.grid = grid;
            this.doc = doc;
            this.centerOnPage = centerOnPage;
            this.withTitle = withTitle;
            this.title = title;
            this.titleFont = titleFont;
            this.titleColor = titleColor;
            this.withPaging = withPaging;
        }

        public bool DrawDataGridView(Graphics g)
        {
            Rectangle bounds = doc.DefaultPageSettings.Bounds;
            Margins margins = doc.DefaultPageSettings.Margins;
            float left = bounds.Left + margins.Left;
            float top = bounds.Top + margins.Top;
            float bottom = bounds.Bottom - margins.Bottom;
            float pageWidth = bounds.Width - margins.Left - margins.Right;
            pageNumber++;

            // The title is drawn only on page one, and it pushes the header down by its measured
            // height plus 5.
            if (withTitle && pageNumber == 1 && !string.IsNullOrEmpty(title))
            {
                using (Brush b = new SolidBrush(titleColor))
                    g.DrawString(title, titleFont, b, left, top);
                top += g.MeasureString(title, titleFont).Height + 5;
            }

            float totalWidth = 0;
            foreach (DataGridViewColumn c in grid.Columns)
                if (c.Visible) totalWidth += c.Width;
            // Visible columns wider than the printable width are shrunk proportionally. For
            // example, 900 against 650 gives about 0.72; a narrower grid keeps scale 1.
            float scale = totalWidth > pageWidth ? pageWidth / totalWidth : 1f;
            // A grid 500 wide on a 650-wide area moves right by 75, which centres it.
            if (centerOnPage && totalWidth * scale < pageWidth) left += (pageWidth - totalWidth * scale) / 2;

            Font font = grid.Font;
            // One fixed row height for headers and cells: the height of "Ag" in the grid font plus
            // 4.
            float rowHeight = g.MeasureString("Ag", font).Height + 4;

            // Headers
            float x = left;
            foreach (DataGridViewColumn c in grid.Columns)
            {
                if (!c.Visible) continue;
                RectangleF cell = new RectangleF(x, top, c.Width * scale, rowHeight);
                g.FillRectangle(Brushes.LightGray, cell);
                g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                g.DrawString(c.HeaderText, font, Brushes.Black, cell);
                x += cell.Width;
            }
            top += rowHeight;

            // Rows; a page takes at least one row, so printing always ends
            int drawn = 0;
            while (nextRow < grid.Rows.Count)
            {
                DataGridViewRow row = grid.Rows[nextRow];
                // New-row placeholders and hidden rows are skipped without using any page space.
                if (row.IsNewRow || !row.Visible) { nextRow++; continue; }
                // With paging on, one row height at the bottom is kept free for the page number.
                if (drawn > 0 && top + rowHeight > bottom - (withPaging ? rowHeight : 0)) break;
                x = left;
                foreach (DataGridViewColumn c in grid.Columns)
                {
                    if (!c.Visible) continue;
                    RectangleF cell = new RectangleF(x, top, c.Width * scale, rowHeight);
                    g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                    object value = row.Cells[c.Index].FormattedValue;
                    g.DrawString(value == null ? "" : value.ToString(), font, Brushes.Black, cell);
                    x += cell.Width;
                }
                top += rowHeight;
                nextRow++;
                drawn++;
            }

            // The page number goes into the row height kept free at the bottom.
            if (withPaging)
                g.DrawString("Page " + pageNumber, font, Brushes.Black, left, bottom - rowHeight);

            bool more = nextRow < grid.Rows.Count;
            // Reset so the next print run starts again at row 0 with the title on page 1.
            if (!more)
            {
                nextRow = 0;
                pageNumber = 0;
            }
            return more;
        }
    }
}
