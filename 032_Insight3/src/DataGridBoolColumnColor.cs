/*
 * A checkbox grid column that can paint with its own back and fore colors and reports each stored
 * value to a handler.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

namespace Insight3
{
    public class DataGridBoolColumnColor : DataGridBoolColumn
    {
        public Color c, f;
        public EventHandler eh;
        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {

            // A color left as Color.Empty keeps the brush the grid passed in.
            if (!c.Equals(Color.Empty))
                BackBrush = new SolidBrush(c);
            if (!f.Equals(Color.Empty))
                ForeBrush = new SolidBrush(f);

            base.Paint(g, Bounds, Source, RowNum, BackBrush, ForeBrush, AlignToRight);
        }
        public virtual void set_Color(Color _c)
        {
            c = _c;
        }
        public virtual void set_eh(EventHandler _eh)
        {
            eh = _eh;
        }
        protected override void SetColumnValueAtRow(CurrencyManager Source, int RowNum, object o)
        {
            base.SetColumnValueAtRow(Source, RowNum, o);
            if (eh != null)
                eh(new object[] { o, RowNum }, null);
        }
    }
}
