/*
 * Shows a One2Many selection as a ListView with check boxes, one row per ManyItem, and keeps the
 * two in step in both directions. Ticking a row writes its state into the item stored in the row's
 * Tag; bulk changes to the model (loadItems, All, None, minute buttons) are followed by
 * refreshCheckboxes to copy the flags back to the rows. One2ManyTimes adds a button for each of
 * eight minute values that enables every time label ending in that minute.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIBERO;
using System.Drawing;

namespace normeto.opti.easyappt
{
    public class One2ManyListView : One2Many
    {
        /// <summary>
        /// Created in the constructor after the base has filled items, so that one row can be added
        /// per item.
        /// </summary>
        protected ListView lv = null;

        public override void loadItems(List<String> ids)
        {
            base.loadItems(ids);
            refreshCheckboxes();
        }

        public override void loadItems(string xml)
        {
            base.loadItems(xml);
            refreshCheckboxes();
        }

        /// <summary>
        /// Rows are matched to items by reference through Tag. Setting Checked raises ItemChecked,
        /// which writes back the same value, so the model is not changed.
        /// </summary>
        protected void refreshCheckboxes()
        {
            foreach (ListViewItem lvi in lv.Items)
            {
                if (lvi.Tag == null) { continue; }

                foreach (One2Many.ManyItem mi in items)
                    if (mi.Equals(lvi.Tag))
                    {
                        lvi.Checked = mi.enabled;
                        break;
                    }
            }
        }

        public One2ManyListView(List<ManyItem> _items)
            : base(_items)
        {
            this.SuspendLayout();

            this.AutoSize = false;

            lv = new ListView();
            lv.CheckBoxes = true;
            lv.View = View.SmallIcon;
            // The list starts just below the All/None buttons: a 23-pixel button with a 3-pixel
            // bottom margin puts it at Y 26. In a 225x75 panel with 3-pixel margins that gives a
            // 219x46 list, which the anchors then stretch.
            lv.Location = new Point(3, buttonAll.Height + buttonAll.Margin.Bottom);
            lv.Size = new Size(this.Width - this.Margin.Left - this.Margin.Right, this.Height - lv.Location.Y - this.Margin.Bottom);
            lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));

            // Must be attached for user ticks to reach the model; without it, only
            // refreshCheckboxes would keep the rows and items in line.
            lv.ItemChecked += Lv_ItemChecked;

            lv.SuspendLayout();

            this.Controls.Add(lv);

            foreach (ManyItem mi in items)
            {
                ListViewItem lvi = new ListViewItem(mi.label);
                lvi.Name = mi.label;
                lvi.Checked = mi.enabled;

                // The Tag holds the ManyItem itself; Lv_ItemChecked casts it back, and
                // refreshCheckboxes compares it by reference.
                lvi.Tag = mi;
                lv.Items.Add(lvi);
            }

            lv.ResumeLayout(false);

            this.ResumeLayout(false);
        }

        protected void One2ManyListView_SizeChanged(object sender, EventArgs e)
        {
            adjustListViewHeight(lv, 6, true);
        }
        
        //http://stackoverflow.com/questions/1279118/c-sharp-how-can-i-get-the-height-of-a-listview-containing-a-specified-number-o
        protected void adjustListViewHeight(ListView lv, int maxItemsToShow, bool adjustForHorizontalScrollBar)
        {
            // An empty list returns before any resizing, which also keeps the Items[...] lookups
            // below from running.
            int lastItemPos = 0;
            int lastItemPosPrev = 0;

            if (lv.Items.Count == 0)
                return;

            // The request is capped at the number of rows: asking for 6 with 4 items measures
            // against the item at index 3.
            if (maxItemsToShow > lv.Items.Count)
                maxItemsToShow = lv.Items.Count;

            //start the height at 50
            lv.Height = 50;

            // Each pass adds one pixel and compares the target item's Y position after scrolling
            // the first item into view with its position after scrolling itself into view. The
            // loop continues while the two differ and MaximumSize allows it, where a height of 0
            // means no limit.
            while (lastItemPosPrev != lastItemPos && (lv.MaximumSize.Height == 0 || lv.Height < lv.MaximumSize.Height))
            {
                lv.Height += 1;
                lv.Items[0].EnsureVisible();
                lastItemPos = lv.Items[maxItemsToShow - 1].Position.Y;

                lv.Items[maxItemsToShow - 1].EnsureVisible();
                lastItemPosPrev = lv.Items[maxItemsToShow - 1].Position.Y;
            }

            if (adjustForHorizontalScrollBar)
            {
                // Room for a horizontal scroll bar is added after measuring, so the counted rows
                // stay fully visible.
                lv.Height += SystemInformation.HorizontalScrollBarHeight;
            }
        }
        
        /// <summary>
        /// Every row has a ManyItem in its Tag, so the cast here relies on rows being added only by
        /// the constructor.
        /// </summary>
        protected void Lv_ItemChecked(Object sender, ItemCheckedEventArgs e)
        {
            ListViewItem lvi = e.Item;
            ManyItem item = (ManyItem)lvi.Tag;
            item.enabled = lvi.Checked;
        }

        protected override void buttonAll_Click(Object sender, EventArgs e)
        {
            base.buttonAll_Click(sender, e);
            refreshCheckboxes();
        }

        protected override void buttonNone_Click(Object sender, EventArgs e)
        {
            base.buttonNone_Click(sender, e);
            refreshCheckboxes();
        }
    }

    /// <summary>
    /// The minute buttons continue the All/None row: X = 118 + 59*i gives 118, 177, ... 531, spaced
    /// like the two buttons at 3 and 59. The buttons take tab indexes 2..9 and the list 11.
    /// </summary>
    public class One2ManyTimes : One2ManyListView
    {
        public One2ManyTimes(List<ManyItem> _items) : base(_items)
        {
            this.SuspendLayout();

            string[] times = {
              "00",
              "10",
              "15",
              "20",
              "30",
              "40",
              "45",
              "50"
          };

            for (int i = 0; i < times.Length; i++)
            {
                string min = times[i];

                System.Windows.Forms.Button button = new System.Windows.Forms.Button();
                button.Tag = min;
                button.Location = new System.Drawing.Point(118 + (59 * i), 3);
                button.Name = "button" + min;
                button.Size = new System.Drawing.Size(50, 23);
                button.TabIndex = 2 + i;
                button.Text = min;
                button.UseVisualStyleBackColor = true;
                button.Click += buttonHour_Click;
                this.Controls.Add(button);
            }

            lv.TabIndex = 3 + times.Length;

            this.ResumeLayout(false);
        }

        /// <summary>
        /// The label must end in the minutes, a space and an upper-case "AM" or "PM", so "9:30 AM"
        /// matches "30" but "9:30am" does not.
        /// </summary>
        protected bool doesEndIn(string label, string minutes)
        {
            return label.EndsWith(minutes + " AM")
                           || label.EndsWith(minutes + " PM");
        }

        protected bool isHour(string label)
        {
            return doesEndIn(label, "00");
        }

        protected bool isHalfHour(string label)
        {
            return isHour(label) || doesEndIn(label, "30");
        }

        protected bool isQuarterHour(string label)
        {
            // The checks nest: on the hour implies half hour, which implies quarter hour, so this
            // accepts 00, 15, 30 and 45.
            return isHalfHour(label) || doesEndIn(label, "15") || doesEndIn(label, "45");
        }

        /// <summary>
        /// Only enables, never disables: clicking "15" adds every ":15 AM/PM" label and leaves
        /// other selections as they were.
        /// </summary>
        protected void buttonHour_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;

            foreach (One2Many.ManyItem item in items)
                if (doesEndIn(item.label, (string)button.Tag))
                    item.enabled = true;

            refreshCheckboxes();
        }
    }
}
