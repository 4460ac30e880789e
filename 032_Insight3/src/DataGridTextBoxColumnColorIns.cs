/*
 * A colored text column whose empty cells are read-only and shaded with the column color, while
 * filled cells are painted on white.
 */
using System; using System.Collections.Generic; using System.Text; using System.Windows.Forms; using System.Drawing;

namespace Insight3
{
    public class DataGridTextBoxColumnColorIns : DataGridTextBoxColumnColor
    {
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string text, bool cellisVisible)
        {
            string s = this.GetColumnValueAtRow(source, rowNum).ToString();
            // An empty value makes the edit read-only, whatever the caller asked for.
            if (s == null || String.Equals(s, ""))
                readOnly = true;
            base.Edit(source, rowNum, bounds, readOnly, text, cellisVisible);
        }


        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            if (String.Equals(this.GetColumnValueAtRow(Source, RowNum).ToString(), ""))
            {
                if (!c.Equals(Color.Empty))
                    BackBrush = new SolidBrush(c);
            }
            else
                BackBrush = new SolidBrush(Color.White);
            // super_Paint skips the parent's Paint override, so the font color f is not applied
            // here.
            base.super_Paint(g, bounds, Source, RowNum, BackBrush, ForeBrush, AlignToRight);
        }
    }
}
