/*
 * A text grid column with optional back and font colors that notifies a handler after each value
 * is stored. Subclasses can bypass its color substitution when painting.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

namespace Insight3
{
    public class DataGridTextBoxColumnColor : DataGridTextBoxColumn
    {
        public Color c,f;
        public EventHandler eh;

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            // Either color left as Color.Empty keeps the brush the grid passed in.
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
        public virtual void set_FontColor(Color _f)
        {
            f = _f;
        }
        protected override void SetColumnValueAtRow(CurrencyManager Source, int RowNum, object o)
        {
            base.SetColumnValueAtRow(Source, RowNum, o);
            if (eh != null)
                eh(new object[] { o, RowNum, Source }, null);
        }


        /// <summary>
        /// Calls DataGridTextBoxColumn.Paint directly, so a subclass that overrides Paint can skip
        /// the c and f substitution above.
        /// </summary>
        protected virtual void super_Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            base.Paint(g, Bounds, Source, RowNum, BackBrush, ForeBrush, AlignToRight);
        }
    }
}
