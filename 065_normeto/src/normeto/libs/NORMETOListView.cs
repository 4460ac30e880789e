/*
 * A ListView subclass that adds opt-in column-click sorting, Delete-key row removal and
 * drag-to-reorder rows, plus helpers for column autosizing, loading a DataTable and exporting to a
 * workbook. A reorder starts in OnItemDrag, which drags the REORDER string. OnDragEnter and
 * OnDragOver decide the drop effect, and OnDragOver also paints an insertion marker straight onto
 * the control. OnDragDrop then inserts clones of the selection at the target row and removes the
 * selected items. The Allow* flags gate each feature, and StandardDragDrop hands drag-over and
 * drop back to the base ListView. Static getChanges pairs the items of two list views into
 * ControlComponentChange records, and translateChanges rebinds such records to the items now at
 * the same indexes.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using Export;
using normeto.opti.utilities;
using static normeto.libs.NORMETOControl;

namespace normeto.libs
{
    public class NORMETOListView : ListView
    {
        private const int WM_HSCROLL = 276; // Horizontal scroll 
        /// <summary>
        /// Compared with Message.Msg in WndProc to force a full refresh while scrolling vertically
        /// on older systems.
        /// </summary>
        private const int WM_VSCROLL = 277; // Vertical scroll

        /// <summary>
        /// Payload handed to DoDragDrop when a row drag starts. OnDragEnter and OnDragOver allow a
        /// move only when the dragged text equals this value, so other text dropped onto the list
        /// is refused.
        /// </summary>
        private const string REORDER = "REORDER";

        /// <summary>
        /// Each feature flag starts off and is toggled through the matching public property below.
        /// </summary>
        private bool allowRowReorder = false;
        private bool allowRowDelete = false;
        private bool allowSortByColumn = false;
        /// <summary>
        /// When true, OnDragOver and OnDragDrop pass straight to the base ListView, with no marker
        /// drawing and no reordering. OnItemDrag and OnDragEnter do not consult it.
        /// </summary>
        private bool standardDragDrop = false;

        /// <summary>
        /// Item under the cursor at the previous OnDragOver. Moving to a different item, or back
        /// onto items after empty space, triggers Invalidate so the old marker is painted over. It
        /// is reset to null when the cursor is over no item.
        /// </summary>
        private ListViewItem m_previousItem;
        /// <summary>
        /// Colour used for both the pen and the brushes of the drag insertion marker.
        /// </summary>
        private Color m_lineColor = Color.Black;
        /// <summary>
        /// Index of the column currently sorted. Because it starts at 0, the first click on column
        /// 0 reverses the direction instead of only selecting that column.
        /// </summary>
        private int sortColumn = 0;
        /// <summary>
        /// Passed to ListViewItemComparer on every column-click sort.
        /// </summary>
        public bool ignoreFont;

        /// <summary>
        /// Win32 SendMessage import, used by EnsureVisible to scroll the list view horizontally
        /// through its window handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Equivalent to constructing with ignoreFont false.
        /// </summary>
        public NORMETOListView() : this(false) { }

        /// <summary>
        /// Turns on double buffering both through the DoubleBuffered property and through SetStyle,
        /// to reduce flicker while scrolling and while drag markers are redrawn.
        /// </summary>
        public NORMETOListView(bool ignoreFont)
        {
            this.DoubleBuffered = true;

            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.ignoreFont = ignoreFont;
        }
        /// <summary>
        /// The designer-default attribute matches the Color.Black initial value of m_lineColor, so
        /// the default colour is not serialized.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        public Color DragLineColor
        {
            get { return m_lineColor; }
            set { m_lineColor = value; }
        }

        /// <summary>
        /// Read by OnItemDrag, OnDragEnter, OnDragOver and OnDragDrop; reorder needs this set.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowRowReorder
        {
            get { return allowRowReorder; }
            set { allowRowReorder = value; }
        }

        /// <summary>
        /// Read by OnKeyUp to decide whether the Delete key removes selected rows.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowRowDelete
        {
            get { return allowRowDelete; }
            set { allowRowDelete = value; }
        }

        /// <summary>
        /// Read by OnColumnClick to decide whether a header click installs a new sorter.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowSortByColumn
        {
            get { return allowSortByColumn; }
            set { allowSortByColumn = value; }
        }

        [DefaultValue(false)]
        public bool StandardDragDrop
        {
            get { return standardDragDrop; }
            set { standardDragDrop = value; }
        }

        /// <summary>
        /// Runs the static overload on this instance.
        /// </summary>
        public void resizeColumns()
        {
            resizeColumns(this);
        }
        /// <summary>
        /// For each column, picks header-size autoresize unless some item's text in that column has
        /// more characters than the header text, in which case it resizes to content. Example:
        /// header "Id" with cells "7" and "12" stays header-sized, while a cell "123" switches it
        /// to content. It returns at once for null, no columns, or a disposed view.
        /// </summary>
        public static void resizeColumns(ListView lv)
        {
            if (!(lv != null && lv.Columns != null && lv.Columns.Count >= 1) || lv.IsDisposed) return;
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                bool longestByHeader = true;
                ColumnHeader col = lv.Columns[i];
                for (int j = 0; j < lv.Items.Count; j++)
                {
                    // Rows with fewer subitems than the column index, and empty cells, never
                    // change the choice.
                    if (i > lv.Items[j].SubItems.Count - 1
                        || string.IsNullOrEmpty(lv.Items[j].SubItems[i].Text))
                    { }
                    else if (lv.Items[j].SubItems[i].Text.Length > col.Text.Length)
                    {
                        // One longer cell is enough, so the scan for this column stops here.
                        // Lengths are character counts, not rendered widths.
                        longestByHeader = false;
                        break;
                    }
                }
                lv.AutoResizeColumn(i, longestByHeader ? ColumnHeaderAutoResizeStyle.HeaderSize : ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        /// <summary>
        /// DebuggerStepThrough keeps the debugger from stepping into this method, which runs for
        /// every window message.
        /// </summary>
        [DebuggerStepThrough]
        protected override void WndProc(ref Message m)
        {
            // Listen for operating system messages.
            // OS Version Checking - Vertical Scrollbars don't render properly.
            // Must repaint the control and verify that the OS is anything less than Windows Vista.
            if (Environment.OSVersion.Version.Major < 6 && m.Msg == WM_VSCROLL)
            {
                // Repaints synchronously before the base control handles the scroll message.
                this.Refresh();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// With sorting allowed, clicking the current sort column flips Sorting, while clicking
        /// another column keeps the current direction and moves the sort to that column. A new
        /// comparer is then assigned with that column and direction. Example: ascending on column
        /// 0, click column 2 gives ascending on 2, and clicking 2 again gives descending.
        /// </summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            if (allowSortByColumn)
            {
                // Determine if clicked column is already the column that is being 
                // sorted.
                if (e.Column == sortColumn)
                {
                    // Reverse the current sort direction for this column.
                    this.Sorting = (this.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
                }

                sortColumn = e.Column;
                // Any Sorting value other than Ascending, including None, is passed to the
                // comparer as descending.
                bool ascending = this.Sorting == SortOrder.Ascending ? true : false;
                this.ListViewItemSorter = new opti.utilities.ListViewItemComparer(sortColumn, ascending, ignoreFont);
            }

            base.OnColumnClick(e);
        }

        /// <summary>
        /// Delete removes every selected row, then selects the row that now occupies the last
        /// removed position, or the final row if that position is past the end.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (AllowRowDelete
                && e.KeyCode == Keys.Delete
                && SelectedItems.Count > 0)
            {
                int index = 0;
                // The count is captured first because SelectedItems shrinks with each removal.
                int selectedCount = SelectedItems.Count;
                for (int i = 0; i < selectedCount; i++)
                {
                    // Each pass takes the first remaining selected index, since removals shift the
                    // collection. Example: with five rows and rows 1 and 3 selected, row 1 is
                    // removed, old row 3 becomes index 2 and is removed, and index 2 (old row 4)
                    // is selected afterwards.
                    index = SelectedIndices[0];
                    Items.RemoveAt(index);
                }
                SelectedIndices.Clear();
                // If the list is now empty, nothing is selected.
                if (index < Items.Count) SelectedIndices.Add(index);
                else if (Items.Count > 0) SelectedIndices.Add(Items.Count - 1);
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// When reordering is allowed, starts a move drag whose data is the REORDER string.
        /// DoDragDrop returns only after the drag ends, and the base handler runs in both branches.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (!AllowRowReorder)
            {
                base.OnItemDrag(e);
            }
            else
            {
                DoDragDrop(REORDER, DragDropEffects.Move);
                base.OnItemDrag(e);
            }
        }

        /// <summary>
        /// Allows a move only when reordering is allowed, the data offers text, and that text
        /// equals REORDER. In the branch without text data, the base handler is not called.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            if (!AllowRowReorder)
            {
                e.Effect = DragDropEffects.None;
                base.OnDragEnter(e);
            }
            else if (!e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                // REORDER.GetType() is typeof(string), so the dragged data is read back as a
                // string.
                string s = (string)e.Data.GetData(REORDER.GetType());
                if (s.CompareTo(REORDER) == 0)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
                base.OnDragEnter(e);
            }
        }

        /// <summary>
        /// In standard mode the base handler runs unchanged. Otherwise the drag is refused without
        /// reordering or text data. Anything else draws a marker: after the last item when over
        /// empty space, or before the item under the cursor.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (StandardDragDrop)
            {
                base.OnDragOver(e);
            }
            else if(!AllowRowReorder)
            {
                e.Effect = DragDropEffects.None;
            }
            else if (!e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                // DragEventArgs coordinates are in screen space, so they are converted to client
                // space for GetItemAt.
                Point position = this.PointToClient(new Point(e.X, e.Y));
                ListViewItem dest = this.GetItemAt(position.X, position.Y);
                // The marker is drawn directly on a Graphics for the control and is not part of
                // normal painting, so a later repaint from Invalidate removes it.
                Graphics g = this.CreateGraphics();

                // Over no item the effect stays Move and the marker goes after the last item. This
                // branch indexes the last item, so it expects at least one item in the list.
                if (dest == null)
                {
                    e.Effect = DragDropEffects.Move;
                    // The invalidate runs once when the cursor leaves an item, not on every
                    // drag-over event spent over empty space.
                    if (m_previousItem != null)
                    {
                        this.m_previousItem = null;
                        this.Invalidate();
                    }

                    dest = this.Items[this.Items.Count - 1];

                    // In Details and List views a 2-pixel horizontal line runs along the bottom of
                    // the last item across the control width. Two 5-pixel arrowheads point inward:
                    // one spans X..X+5 at the left, the other spans Width-9..Width-4 at the right.
                    if (this.View == View.Details || this.View == View.List)
                    {
                        g.DrawLine(
                            new Pen(this.m_lineColor, 2),
                            new Point(dest.Bounds.X, dest.Bounds.Y + dest.Bounds.Height),
                            new Point(dest.Bounds.X + this.Bounds.Width, dest.Bounds.Y + dest.Bounds.Height)
                        );
                        g.FillPolygon(new SolidBrush(m_lineColor), new Point[] {
                            new Point(dest.Bounds.X, dest.Bounds.Y + dest.Bounds.Height - 5),
                            new Point(dest.Bounds.X + 5, dest.Bounds.Y + dest.Bounds.Height),
                            new Point(dest.Bounds.X, dest.Bounds.Y + dest.Bounds.Height + 5)
                        });
                        g.FillPolygon(new SolidBrush(m_lineColor), new Point[] {
                            new Point(this.Bounds.Width-4, dest.Bounds.Y + dest.Bounds.Height - 5),
                            new Point(this.Bounds.Width-9, dest.Bounds.Y + dest.Bounds.Height),
                            new Point(this.Bounds.Width-4, dest.Bounds.Y + dest.Bounds.Height + 5)
                        });
                    }
                    else
                    {
                        // In the icon views the marker is a vertical line on the right edge of the
                        // last item. Triangles at its top and bottom point toward the line's
                        // interior.
                        g.DrawLine(
                            new Pen(this.m_lineColor, 2),
                            new Point(dest.Bounds.X + dest.Bounds.Width, dest.Bounds.Y),
                            new Point(dest.Bounds.X + dest.Bounds.Width, dest.Bounds.Y + dest.Bounds.Height)
                        );
                        g.FillPolygon(new SolidBrush(m_lineColor), new Point[] {
                            new Point(dest.Bounds.X + dest.Bounds.Width-5, dest.Bounds.Y),
                            new Point(dest.Bounds.X + dest.Bounds.Width+5, dest.Bounds.Y),
                            new Point(dest.Bounds.X + dest.Bounds.Width, dest.Bounds.Y + 5)
                        });
                        g.FillPolygon(new SolidBrush(m_lineColor), new Point[] {
                            new Point(dest.Bounds.X + dest.Bounds.Width-5, dest.Bounds.Y + dest.Bounds.Height),
                            new Point(dest.Bounds.X + dest.Bounds.Width+5, dest.Bounds.Y + dest.Bounds.Height),
                            new Point(dest.Bounds.X + dest.Bounds.Width, dest.Bounds.Y + dest.Bounds.Height - 5)
                        });
                    }
                    base.OnDragOver(e);
                }
                else
                {
                    // The condition reduces to the target having changed. Requesting a repaint
                    // only then avoids invalidating on every drag-over event while the cursor
                    // stays over the same item.
                    if ((this.m_previousItem != null && this.m_previousItem != dest) || this.m_previousItem == null)
                    {
                        this.Invalidate();
                    }

                    this.m_previousItem = dest;

                    // The line sits on the top edge of the target, which matches OnDragDrop
                    // inserting at the target's index, before that item.
                    if (this.View == View.Details || this.View == View.List)
                    {
                        g.DrawLine(
                            new Pen(this.m_lineColor, 2),
                            new Point(dest.Bounds.X, dest.Bounds.Y),
                            new Point(dest.Bounds.X + this.Bounds.Width, dest.Bounds.Y)
                        );
                        g.FillPolygon(new SolidBrush(m_lineColor), new Point[] {
                            new Point(dest.Bounds.X, dest.Bounds.Y - 5),
                            new Point(dest.Bounds.X + 5, dest.Bounds.Y),
                            new Point(dest.Bounds.X, dest.Bounds.Y + 5)
                        });
                        g.FillPolygon(new SolidBrush(m_lineColor), new Point[] {
                            new Point(this.Bounds.Width-4, dest.Bounds.Y - 5),
                            new Point(this.Bounds.Width-9, dest.Bounds.Y),
                            new Point(this.Bounds.Width-4, dest.Bounds.Y + 5)
                        });
                    }
                    else
                    {
                        // In the icon views the marker is a vertical line on the left edge of the
                        // target with inward-pointing triangles at both ends.
                        g.DrawLine(
                            new Pen(this.m_lineColor, 2),
                            new Point(dest.Bounds.X, dest.Bounds.Y),
                            new Point(dest.Bounds.X, dest.Bounds.Y + dest.Bounds.Height)
                        );
                        g.FillPolygon(new SolidBrush(m_lineColor), new Point[] {
                            new Point(dest.Bounds.X - 5, dest.Bounds.Y),
                            new Point(dest.Bounds.X + 5, dest.Bounds.Y),
                            new Point(dest.Bounds.X, dest.Bounds.Y + 5)
                        });
                        g.FillPolygon(new SolidBrush(m_lineColor), new Point[] {
                            new Point(dest.Bounds.X - 5, dest.Bounds.Y + dest.Bounds.Height),
                            new Point(dest.Bounds.X + 5, dest.Bounds.Y + dest.Bounds.Height),
                            new Point(dest.Bounds.X, dest.Bounds.Y + dest.Bounds.Height - 5)
                        });
                    }
                    // Hovering over one of the selected items refuses the drop. The marker has
                    // already been drawn, and on this path the base handler is skipped.
                    foreach (ListViewItem items in SelectedItems)
                    {
                        if (items.Index == dest.Index)
                        {
                            e.Effect = DragDropEffects.None;
                            dest.EnsureVisible();
                            return;
                        }
                    }

                    // Repeats the payload check from OnDragEnter. EnsureVisible scrolls so the
                    // hovered row stays in view, letting the list scroll while the cursor nears
                    // its edges.
                    string s = (string)e.Data.GetData(REORDER.GetType());
                    if (s.CompareTo(REORDER) == 0)
                    {
                        e.Effect = DragDropEffects.Move;
                        dest.EnsureVisible();
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }

                    base.OnDragOver(e);
                }
            }
        }

        /// <summary>
        /// Standard mode defers to the base handler. Otherwise nothing happens unless reordering is
        /// allowed, something is selected and the drop lands on an item; a drop over empty space
        /// changes nothing.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            if (StandardDragDrop)
            {
                base.OnDragDrop(e);
            }
            else
            {
                if (!AllowRowReorder)
                {
                    return;
                }
                if (SelectedItems.Count == 0)
                {
                    return;
                }
                Point position = this.PointToClient(new Point(e.X, e.Y));
                ListViewItem dest = this.GetItemAt(position.X, position.Y);
                if (dest == null)
                {
                    return;
                }

                // Clones are inserted at the target's index, which places them before the target
                // item.
                int index = dest.Index;

                // Clones are made because a ListViewItem cannot be inserted into a list while it
                // is still in one.
                List<ListViewItem> sel = new List<ListViewItem>(this.SelectedItems.Count);
                foreach (ListViewItem lvi in this.SelectedItems)
                {
                    sel.Add((ListViewItem)lvi.Clone());
                }

                // Inserting in reverse at a fixed index keeps the selection's relative order.
                // Example: with A,B,C,D,E and B,C selected, dropping on E (index 4) inserts C'
                // then B', giving A B C D B' C' E.
                for (int i = sel.Count - 1; i >= 0; i--)
                {
                    ListViewItem itm = sel[i];
                    Items.Insert(index, itm);
                }

                // Then every item in SelectedItems is removed from Items.
                foreach (ListViewItem lvi in this.SelectedItems)
                {
                    Items.Remove(lvi);
                }

                base.OnDragDrop(e);
            }
        }

        /// <summary>
        /// Same export with the saved flag discarded.
        /// </summary>
        public virtual bool exportToExcel(string fileName, string sheetName)
        {
            bool fileSaved = false;
            return exportToExcel(fileName, sheetName, out fileSaved);
        }
        /// <summary>
        /// Builds a workbook with one sheet made from this control, writes it to fileName, and
        /// reports through fileSaved whether the file was saved. Every path that does not throw
        /// returns true.
        /// </summary>
        public virtual bool exportToExcel(string fileName, string sheetName, out bool fileSaved)
        {
            Export.ExcelWorkbook workbook = new Export.ExcelWorkbook();
            workbook.addSheet(this, sheetName);
            workbook.outputFile(fileName, out fileSaved);
            return true;
        }

        /// <summary>
        /// Appends one header per DataTable column, named after it, and one item per row. Existing
        /// columns and items are kept, not cleared. It returns without change for a null table or
        /// one with no columns, while a table with columns but no rows still adds the headers.
        /// </summary>
        public void loadFromDataTable(DataTable dt)
        {
            if (dt == null || dt.Columns.Count < 1) return;
            //cols
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                DataColumn tmpDataColumn = dt.Columns[i];
                ColumnHeader tmpColumnHeader = new ColumnHeader();
                tmpColumnHeader.Text = tmpDataColumn.ColumnName;
                this.Columns.Add(tmpColumnHeader);
            }

            //rows
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow tmpDataRow = dt.Rows[i];
                string[] tmpRow = new string[dt.Columns.Count];
                // The row is prefilled so that any cell skipped below keeps that fill.
                NORMETOArray.FillStrArrWithEmpty(tmpRow);
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // For a DBNull cell, ToString gives an empty string.
                    if (tmpDataRow[j] == null)
                    { }
                    else tmpRow[j] = tmpDataRow[j].ToString();
                }
                ListViewItem tmpListViewItem = new ListViewItem(tmpRow);
                this.Items.Add(tmpListViewItem);
            }
        }

        /// <summary>
        /// Adds the top offset of the first item, the first item's height, and then every item's
        /// height, the first included again. Example: first item top 20 and three items 17 high
        /// gives 20 + 17 + 3×17 = 88. An empty list gives 0.
        /// </summary>
        public int getRelativeHeight()
        {
            int retVal = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                if (i == 0)
                {
                    retVal += Items[0].GetBounds(ItemBoundsPortion.Entire).Top;
                    retVal += Items[0].GetBounds(ItemBoundsPortion.Entire).Size.Height;
                }
                retVal += Items[i].GetBounds(ItemBoundsPortion.Entire).Size.Height;
            }
            return retVal;
        }

        /// <summary>
        /// Returns true for null, for no subitems, or when every subitem text is null or empty. The
        /// first non-empty text returns false.
        /// </summary>
        public static bool listViewItemIsEmpty(ListViewItem lvi)
        {
            if (!(lvi != null && lvi.SubItems != null) || lvi.SubItems.Count < 1) return true;
            else
            {
                for (int i = 0; i < lvi.SubItems.Count; i++)
                {
                    if (string.IsNullOrEmpty(lvi.SubItems[i].Text))
                    {
                        continue;
                    }
                    else return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pairs each non-empty item of lvB with an unused non-empty item of lvA that shares the
        /// most equal subitem texts, and appends a record per pair with differing cells as child
        /// records. Unpaired B items are appended with a null a, and unpaired A items with a null
        /// b. A null lvB throws, and a cancelled bwWrap returns early with whatever was already
        /// appended.
        /// </summary>
        public static void getChanges(
                ListView lvA, ListView lvB, 
                    ControlWrapperChange parentCtrlWrapChange, 
                        ref List<ControlComponentChange> ctrlCompChangeList, ThreadWrapper bwWrap) {
            if (lvB == null)
                throw new Exception();

            // ctrlcompchangeParent is the template that every record below is cloned from. Its a
            // side exists only when lvA has columns and items, which is also the only case in
            // which a fields of clones are written.
            ControlComponent ctrlcompA = null;
            if (lvA != null && lvA.Columns != null && lvA.Columns.Count > 0 && lvA.Items != null && lvA.Items.Count > 0)
                ctrlcompA = new ControlComponent(null, ControlComponent.ComponentType.None, null, 0);
            ControlComponent ctrlcompB = new ControlComponent(null, ControlComponent.ComponentType.None, null, 0);
            ControlComponentChange ctrlcompchangeParent =
                new ControlComponentChange(ctrlcompA, ctrlcompB, parentCtrlWrapChange, null, false);

            // Indexes of A items already paired, so each A item pairs with at most one B item. It
            // stays null until the first ValneVo.Add.
            List<int> indexesUsedFromA = null;

            if (lvB.Columns != null && lvB.Columns.Count > 0 && lvB.Items != null && lvB.Items.Count > 0)
            {
                for (int i = 0; i < lvB.Items.Count; i++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    ListViewItem tmpLviB = lvB.Items[i];
                    bool indexFromA = false;
                    // Empty B rows produce no record at all.
                    if (listViewItemIsEmpty(tmpLviB)) continue;
                    if (lvA != null && lvA.Columns != null && lvA.Columns.Count > 0 
                            && lvA.Items != null && lvA.Items.Count > 0)
                    {
                        List<int> indexes = null;
                        int? mostMatchingSubItems = null;
                        for (int j = 0; j < lvA.Items.Count; j++)
                        {
                            ListViewItem tmpLviA = lvA.Items[j];
                            // Cells are compared across lvA's column count. A missing subitem
                            // counts as an empty string on either side.
                            if (ValneVo.Contains(indexesUsedFromA, j) || listViewItemIsEmpty(tmpLviA)) continue;
                            int currentMatchingSubItems = 0;
                            for (int k = 0; k < lvA.Columns.Count; k++)
                            {
                                string SubItemA = string.Empty;
                                if (k < tmpLviA.SubItems.Count) SubItemA = tmpLviA.SubItems[k].Text;
                                string SubItemB = string.Empty;
                                if (k < tmpLviB.SubItems.Count) SubItemB = tmpLviB.SubItems[k].Text;
                                if (SubItemA.Equals(SubItemB))
                                    currentMatchingSubItems++;
                            }
                            // Rows with zero equal cells are never candidates. indexes holds every
                            // A row tied for the best count so far, and a higher count clears it.
                            // Example: counts 2,3,1,3 for A rows 0..3 give [0], then [1] with best
                            // 3, row 2 is skipped, and row 3 makes [1,3].
                            if (currentMatchingSubItems > 0)
                            {
                                if(ValneVo.NotNullOrEmpty(indexes)
                                    && (mostMatchingSubItems != null && currentMatchingSubItems >= mostMatchingSubItems))
                                {
                                    if(currentMatchingSubItems > mostMatchingSubItems)
                                    {
                                        ValneVo.Clear(indexes);
                                        mostMatchingSubItems = currentMatchingSubItems;
                                    }
                                    ValneVo.Add(ref indexes, j);
                                }
                                else if(!ValneVo.NotNullOrEmpty(indexes) && mostMatchingSubItems == null)
                                {
                                    mostMatchingSubItems = currentMatchingSubItems;
                                    ValneVo.Add(ref indexes, j);
                                }
                            }
                        }
                        // create component (add as child to parent)
                        if(ValneVo.NotNullOrEmpty(indexes) && mostMatchingSubItems != null)
                        {
                            indexFromA = true;
                            int? indexA = null;
                            int? indexADelta = null;
                            ControlComponentChange tmpCtrlCompChange;
                            // Among tied candidates, an A row at B's own index wins immediately.
                            // Otherwise the first candidate is taken, and the scan stops at the
                            // first later candidate past B's index. Example: candidates [1,3] with
                            // B at index 3 give 3, and with B at index 2 give 1.
                            if(ValneVo.getCount(indexes) > 1)
                            {
                                foreach (int n in indexes)
                                {
                                    if (ThreadWrapper.cancelled(bwWrap)) return;
                                    if (indexA != null && indexADelta != null && n > tmpLviB.Index)
                                    {
                                        break;
                                    }
                                    if (n == tmpLviB.Index)
                                    {
                                        indexA = n;
                                        break;
                                    }

                                    int delta = 0;
                                    if (tmpLviB.Index > n) delta = tmpLviB.Index - n;
                                    else if (n > tmpLviB.Index) delta = n - tmpLviB.Index;

                                    if (indexA == null && indexADelta == null)
                                    {
                                        indexA = n;
                                        indexADelta = delta;
                                    }
                                    else
                                    {
                                        if (n < indexA && delta < indexADelta)
                                        {
                                            indexA = n;
                                            break;
                                        }
                                    }
                                }
                            }
                            else indexA = indexes[0];
                            // Marks the chosen A row so later B rows cannot pair with it.
                            ValneVo.Add(ref indexesUsedFromA, (int)indexA);
                            // clone parent
                            tmpCtrlCompChange = ctrlcompchangeParent.clone();
                            // assign parent values (array and current index)
                            tmpCtrlCompChange.a.parentCtrlWrap = parentCtrlWrapChange.a;
                            tmpCtrlCompChange.a.component = lvA.Items[(int)indexA];
                            tmpCtrlCompChange.a.componentType = ControlComponent.ComponentType.ListViewItem;
                            tmpCtrlCompChange.a.index = i;
                            tmpCtrlCompChange.b.parentCtrlWrap = parentCtrlWrapChange.b;
                            tmpCtrlCompChange.b.component = tmpLviB;
                            tmpCtrlCompChange.b.componentType = ControlComponent.ComponentType.ListViewItem;
                            tmpCtrlCompChange.b.index = i;
                            // hidden is true when both rows have the same checked state. The pair
                            // is kept if the checked states differ or any cell differs.
                            tmpCtrlCompChange.hidden = lvA.Items[(int)indexA].Checked.Equals(tmpLviB.Checked);

                            // check subitems
                            for (int j = 0; j < lvA.Columns.Count; j++)
                            {
                                if (ThreadWrapper.cancelled(bwWrap)) return;

                                string itemA = null;
                                if (lvA.Items[(int)indexA].SubItems.Count > j)
                                    itemA = lvA.Items[(int)indexA].SubItems[j].Text;

                                string itemB = null;
                                if (tmpLviB.SubItems.Count > j)
                                    itemB = tmpLviB.SubItems[j].Text;

                                // none, add
                                ControlComponentChange tmpCtrlCompChangeSubItem = ctrlcompchangeParent.clone();
                                tmpCtrlCompChangeSubItem.parentCtrlCompChange = tmpCtrlCompChange;
                                string operand1 = itemA;
                                // Empty text and a missing subitem (null) are made equal here, so
                                // "" against a missing cell does not count as a change.
                                if (string.Equals(operand1, string.Empty)) operand1 = null;
                                string operand2 = itemB;
                                if (string.Equals(operand2, string.Empty)) operand2 = null;
                                if (!object.Equals(operand1, operand2))
                                {
                                    tmpCtrlCompChangeSubItem = tmpCtrlCompChangeSubItem.clone();
                                    tmpCtrlCompChangeSubItem.hidden = false;
                                    tmpCtrlCompChangeSubItem.a.parentCtrlWrap = parentCtrlWrapChange.a;
                                    // A subitem is identified by a Point of (column, row). The A
                                    // side uses the paired A row, and the B side uses B's row i.
                                    tmpCtrlCompChangeSubItem.a.component = new Point(j, (int)indexA);
                                    tmpCtrlCompChangeSubItem.a.componentType = ControlComponent.ComponentType.ListViewSubItem;
                                    tmpCtrlCompChangeSubItem.a.index = j;
                                    tmpCtrlCompChangeSubItem.b.parentCtrlWrap = parentCtrlWrapChange.b;
                                    tmpCtrlCompChangeSubItem.b.component = new Point(j, i);
                                    tmpCtrlCompChangeSubItem.b.componentType = ControlComponent.ComponentType.ListViewSubItem;
                                    tmpCtrlCompChangeSubItem.b.index = j;
                                    ValneVo.Add(ref tmpCtrlCompChange.subCtrlCompChangeList, tmpCtrlCompChangeSubItem);
                                }
                            }
                            if (!tmpCtrlCompChange.hidden
                                || ValneVo.NotNullOrEmpty(tmpCtrlCompChange.subCtrlCompChangeList)) ValneVo.Add(ref ctrlCompChangeList, tmpCtrlCompChange);
                        }
                    }
                    // B rows with no candidate, because they share no cell text or lvA has no
                    // items, become additions whose a side is null.
                    if (!indexFromA)
                    {
                        // create component (add as child to parent)
                        // clone parent
                        ControlComponentChange tmpCtrlCompChange = ctrlcompchangeParent.clone();
                        // assign parent values (array and current index)
                        tmpCtrlCompChange.hidden = false;
                        tmpCtrlCompChange.b.parentCtrlWrap = parentCtrlWrapChange.b;
                        tmpCtrlCompChange.b.component = tmpLviB;
                        tmpCtrlCompChange.b.componentType = ControlComponent.ComponentType.ListViewItem;
                        tmpCtrlCompChange.b.index = i;
                        tmpCtrlCompChange.a = null;
                        ValneVo.Add(ref ctrlCompChangeList, tmpCtrlCompChange);
                    }
                }
            }

            // A final pass turns each non-empty A row never paired into a removal whose b side is
            // null.
            if (lvA != null && lvA.Columns != null && lvA.Columns.Count > 0
                            && lvA.Items != null && lvA.Items.Count > 0)
            {
                for (int j = 0; j < lvA.Items.Count; j++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    ListViewItem tmpLviA = lvA.Items[j];
                    if (ValneVo.Contains(indexesUsedFromA, j) || listViewItemIsEmpty(tmpLviA)) continue;
                    // create component (add as child to parent)
                    // clone parent
                    ControlComponentChange tmpCtrlCompChange = ctrlcompchangeParent.clone();
                    // assign parent values (array and current index)
                    tmpCtrlCompChange.hidden = false;
                    tmpCtrlCompChange.a.parentCtrlWrap = parentCtrlWrapChange.a;
                    tmpCtrlCompChange.a.component = tmpLviA;
                    tmpCtrlCompChange.a.componentType = ControlComponent.ComponentType.ListViewItem;
                    tmpCtrlCompChange.a.index = j;
                    tmpCtrlCompChange.b = null;
                    ValneVo.Add(ref ctrlCompChangeList, tmpCtrlCompChange);
                }
            }
        }

        /// <summary>
        /// Clones every record and rebinds it to parentCtrlWrapChange and to the items now at the
        /// recorded positions in lvA and lvB, recursing into child records. The output stays null
        /// if cancelled on entry, lvB is null, or the source list is empty. A record with neither
        /// side throws.
        /// </summary>
        public static void translateChanges(
                ListView lvA, ListView lvB,
                    ControlWrapperChange parentCtrlWrapChange,
                        List<ControlComponentChange> sourceCtrlCompChangeList,
                            out List<ControlComponentChange> ctrlCompChangeList, ThreadWrapper bwWrap)
        {
            // The out list starts null, and ValneVo.Add creates it on the first record.
            ctrlCompChangeList = null;
            if (ThreadWrapper.cancelled(bwWrap)) return;
            if (lvB == null || !ValneVo.NotNullOrEmpty(sourceCtrlCompChangeList)) return;
            foreach (ControlComponentChange ctrlCompChange in sourceCtrlCompChangeList)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                // identify component
                ControlComponentChange tmpCtrlCompChange = ctrlCompChange.clone();
                ControlComponent.ComponentType? ctrlCompType = null;
                // cant/would've affected synchronization
                if (tmpCtrlCompChange.a != null)
                {
                    // Both sides are cleared first, so a side whose source had no component ends
                    // with null rather than a reference carried over from the source list.
                    tmpCtrlCompChange.a.parentCtrlWrap = null;
                    tmpCtrlCompChange.a.component = null;
                    ctrlCompType = tmpCtrlCompChange.a.componentType;
                }
                // cant/would've affected synchronization
                if (tmpCtrlCompChange.b != null)
                {
                    tmpCtrlCompChange.b.parentCtrlWrap = null;
                    tmpCtrlCompChange.b.component = null;
                    // The type comes from the a side when present, otherwise from the b side.
                    if (ctrlCompType == null) ctrlCompType = tmpCtrlCompChange.b.componentType;
                }

                tmpCtrlCompChange.parentCtrlWrapChange = parentCtrlWrapChange;

                if (ctrlCompType == null) throw new Exception();

                // listviewitem
                if (ctrlCompType.Equals(ControlComponent.ComponentType.ListViewItem))
                {
                    // Components are read from the original record, because the clone's components
                    // were cleared above.
                    ListViewItem lviA = null;
                    if (ctrlCompChange.a != null && ctrlCompChange.a.component != null)
                        lviA = (ListViewItem)ctrlCompChange.a.component;

                    ListViewItem lviB = null;
                    if (ctrlCompChange.b != null && ctrlCompChange.b.component != null)
                        lviB = (ListViewItem)ctrlCompChange.b.component;

                    if (lviA != null)
                    {
                        tmpCtrlCompChange.a.parentCtrlWrap = parentCtrlWrapChange.a;
                        int index = lviA.Index; // cant access index reference from below anonymous func
                        // The lookup runs through UIHelper.UIThreadInvokeSync on the owning list,
                        // and the new reference is whatever item now sits at the source item's
                        // index.
                        UIHelper.UIThreadInvokeSync(lvA, new MethodInvoker(() =>
                        {
                            tmpCtrlCompChange.a.component = lvA.Items[index];
                        }));
                    }
                    if (lviB != null)
                    {
                        tmpCtrlCompChange.b.parentCtrlWrap = parentCtrlWrapChange.b;
                        int index = lviB.Index; // cant access index reference from below anonymous func
                        UIHelper.UIThreadInvokeSync(lvB, new MethodInvoker(() =>
                        {
                            tmpCtrlCompChange.b.component = lvB.Items[index];
                        }));
                    }
                }
                // listviewsubitem
                else if (ctrlCompType.Equals(ControlComponent.ComponentType.ListViewSubItem))
                {
                    // Subitem positions are Point values and are copied unchanged.
                    Point? lvsiA = null;
                    if (ctrlCompChange.a != null && ctrlCompChange.a.component != null)
                        lvsiA = (Point)ctrlCompChange.a.component;

                    Point? lvsiB = null;
                    if (ctrlCompChange.b != null && ctrlCompChange.b.component != null)
                        lvsiB = (Point)ctrlCompChange.b.component;

                    if (lvsiA != null)
                    {
                        tmpCtrlCompChange.a.parentCtrlWrap = parentCtrlWrapChange.a;
                        tmpCtrlCompChange.a.component = (Point)lvsiA;
                    }
                    if (lvsiB != null)
                    {
                        tmpCtrlCompChange.b.parentCtrlWrap = parentCtrlWrapChange.b;
                        tmpCtrlCompChange.b.component = (Point)lvsiB;
                    }
                }

                // recursively translate (update current index, but NOT reference objects)
                translateChanges(
                            lvA, lvB, parentCtrlWrapChange,
                                ctrlCompChange.subCtrlCompChangeList,
                                    out tmpCtrlCompChange.subCtrlCompChangeList,
                                        bwWrap);
                // Child lists were translated just above, so each appended clone carries its own
                // translated children.
                ValneVo.Add(ref ctrlCompChangeList, tmpCtrlCompChange);
            }
        }

        /// <summary>
        /// Selects lvi and scrolls it into view vertically. When subColumn is between 1 and the
        /// item's subitem count, it also scrolls horizontally by the summed widths of columns 1
        /// through subColumn, minus the control width, divided by
        /// Screen.PrimaryScreen.BitsPerPixel. Example: widths 150 and 200 with a 300-pixel control
        /// give 50, which becomes 1 at 32 bits per pixel.
        /// </summary>
        public static void EnsureVisible(ListView lv, ListViewItem lvi, long subColumn)
        {
            long i;
            // Set selected item
            long retVal = 0;
            lvi.Selected = true;
            lvi.EnsureVisible();

            if (subColumn > 0 && subColumn <= lvi.SubItems.Count)
            {
                // Determine Column Width
                for (i = 1; i < (subColumn + 1); i++)
                {
                    // Column 0's width is never added, and lv.Columns is indexed up to subColumn,
                    // so subColumn must be a valid column index.
                    retVal = retVal + lv.Columns[(int)i].Width;
                }
                // Calculate Scroll Amount
                retVal = (retVal - lv.Width) / Screen.PrimaryScreen.BitsPerPixel;
                // Scroll to the far left
                SendMessage(lv.Handle, 0x1014, (IntPtr)(-10000), (IntPtr)0);
                // Scroll the requested amount
                if (retVal > 0) SendMessage(lv.Handle, 0x1014, (IntPtr)retVal, (IntPtr)0);
            }
        }
    }
}
