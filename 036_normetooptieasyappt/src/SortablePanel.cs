/*
 * A scrolling panel keeps a list of sortable rows and stacks them vertically. Each row's sort
 * listener points back to SortChanged, which re-sorts the list, renumbers it and restacks the
 * rows. It then scrolls toward the row, or the arrow button, that raised the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace normeto.opti.easyappt
{
    public class SortablePanel : Panel
    {
        /// <summary>
        /// Holds the rows in sorted order. Controls holds them too, but in insertion order.
        /// </summary>
        private List<ISortableControl> sortedList = new List<ISortableControl>();
        public SortablePanel() {
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds a window-style bit to the creation parameters of the panel's native window.
                cp.Style |= 0x00200000;
                return cp;
            }
        }
        public List<ISortableControl> ControlList
        {
            get { return sortedList; }
        }
        public void Add(ISortableControl s)
        {
            if (s == null) return;
            sortedList.Add(s);
            s.registerSortListener(new EventHandler(SortChanged));
            if (s is Control)
            {
                Control c = (Control)s;
                // Places the new row at Y equal to the current child count times its height plus
                // its top margin. SortChanged later restacks the rows using each row's own height.
                c.Location = new Point(0, (c.Height + c.Margin.Top ) * Controls.Count);
                Controls.Add(c);
            }
        }
        public void SortChanged(object sender, EventArgs e)
        {
            SuspendLayout();
            // The scroll position is reset first because child locations are relative to the
            // scrolled view. At offset 0, the positions set below are absolute.
            AutoScrollPosition = new Point(0,0);
            // Activated rows come before inactive ones, since true compares greater. Within each
            // group, rows sort by ascending SortOrder.
            sortedList.Sort((x, y) =>
            {
                if (y.Activated.CompareTo(x.Activated) == 0)
                    return x.SortOrder.CompareTo(y.SortOrder);
                return y.Activated.CompareTo(x.Activated);
            });
            // Renumbers 1 to n and stacks the rows. With rows 29 pixels high and a top margin of
            // 4, they land at Y 0, 33 and 66.
            for (int j = 0, i = 0; i < sortedList.Count; i++)
            {
                ISortableControl c = sortedList[i];
                c.SortOrder = i + 1;
                if (c is Control)
                {
                    Control a = (Control)c;
                    a.Location = new Point(0, j);
                    j += a.Height + a.Margin.Top;
                }
            }
            try
            {
                if (sender != null)
                {
                    //check first if sender if is one of sortables on out proper list
                    if (sender is ISortableControl)
                    {
                        // The early return still runs the finally block, so ResumeLayout is
                        // called.
                        foreach (ISortableControl i in sortedList)
                            if (sender.Equals(i))
                            {
                                ScrollControlIntoView((Control)i);
                                return;
                            }
                    }
                    if (sender is Control)
                    {
                        // When the sender is a button inside a row, the row is found by searching
                        // its children. Which row to scroll to then depends on the button's name.
                        for (int i = 0; i < sortedList.Count; i++)
                        {
                            ISortableControl c = sortedList[i];
                            Control cont = (Control)sender;
                            if (c is Control && contains((Control)c, cont))
                            {
                                if (cont.Name.Equals("buttonSortUP"))
                                    if (i == 0) ScrollControlIntoView((Control)sortedList[0]);
                                    else ScrollControlIntoView((Control)sortedList[i+1]);
                                if (cont.Name.Equals("buttonSortDown"))
                                    if (i + 1 < sortedList.Count) ScrollControlIntoView((Control)sortedList[i + 1]);
                                    else ScrollControlIntoView((Control)sortedList[sortedList.Count - 1]);
                                if (cont.Name.Equals("buttonTimes"))
                                    ScrollControlIntoView((Control)c);
                                return;
                            }
                        }
                    }
              }
                // Returns to the top when the sender matched no row.
                AutoScrollPosition = new Point(0, 0);
            }
            finally
            {
                ResumeLayout(false);
            }
        }
        /// <summary>
        /// A depth-first search that reports whether child is parent itself or any control nested
        /// under it.
        /// </summary>
        private bool contains(Control parent, Control child)
        {
            if (parent.Equals(child)) return true;
            foreach (Control c in parent.Controls)
                if (contains(c, child))
                    return true;
            return false;
        }
        /// <summary>
        /// A row needs a sort value, an active flag and a way to register the panel's SortChanged
        /// as its sort listener.
        /// </summary>
        public interface ISortableControl
        {
            int SortOrder { get; set; }
            bool Activated { get; set; }
            void registerSortListener(EventHandler eh);
        }
    }
}
