/*
 * Edits a weekly appointment-slot plan as nested tabs. An outer tab control holds one tab per week
 * plus "Add Week" and "Remove Last Week" tabs that act as buttons. Each week tab holds a
 * Sunday-to-Saturday tab control, and each day page carries a One2ManyTimes box built from its own
 * copy of the slot list. Selecting a button tab runs tabControlWeek_SelectedIndexChanged, which
 * appends or drops the last week and then re-appends the button tabs after the weeks.
 * loadSavedInfo parses JSON, adjusts the week count and pushes each day's slot ids into the
 * matching box; getPlans walks the same tab tree back into week and day objects, which ToString
 * serializes.
 */
using BRIBERO;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace normeto.opti.easyappt
{
    public class WeekByWeek : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Template slot list; every box gets its own copy through copyOf, so this list itself is
        /// never handed to a box.
        /// </summary>
        List<One2Many.ManyItem> timeslots;
        /// <summary>
        /// Static, so shared by all instances: initSlots sets it to the first box ever created and
        /// it is never reassigned afterwards; its height drives this panel's height in
        /// Singlebox_SizeChanged.
        /// </summary>
        static One2Many singlebox;
        static One2Many unattachedbox;
        System.Windows.Forms.TabControl tabControlWeek;
        System.Windows.Forms.TabPage tabPageWk1;
        System.Windows.Forms.TabControl tabControlMTWThF;
        System.Windows.Forms.TabPage tabPageM;
        System.Windows.Forms.TabPage tabPageT;
        System.Windows.Forms.TabPage tabPageW;
        System.Windows.Forms.TabPage tabPageTh;
        System.Windows.Forms.TabPage tabPageF;
        System.Windows.Forms.TabPage tabPageSa;
        System.Windows.Forms.TabPage tabPageSu;
        System.Windows.Forms.TabPage tabPageAddWk;
        System.Windows.Forms.TabPage tabPageRemoveWk;

        /// <summary>
        /// Last singlebox height applied to this panel; it starts at 0, so the first
        /// Singlebox_SizeChanged call resizes unless the box has zero height.
        /// </summary>
        int slotsheight = 0;
        private System.ComponentModel.IContainer components = null;
        public WeekByWeek(List<One2Many.ManyItem> _timeslots)
        {
            InitializeComponent();
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.timeslots = _timeslots;

            // initSlots must run before Singlebox_SizeChanged, which reads the static singlebox
            // this sets on first use. In the handler call that follows, the first week is
            // selected, so neither branch runs, and with one week only the Week and Add Week tabs
            // are left.
            initSlots(tabControlMTWThF, timeslots);

            //add tabs, plus button if more than one week is loaded then also a remove button
            tabControlWeek_SelectedIndexChanged(null, null);

            unattachedbox = new One2ManyTimes(copyOf(timeslots));
            // Sizes the panel once now; later SizeChanged events repeat the same check.
            Singlebox_SizeChanged(null, null);
            this.SizeChanged += Singlebox_SizeChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControlWeek = new System.Windows.Forms.TabControl();
            this.tabPageWk1 = new System.Windows.Forms.TabPage();
            this.tabControlMTWThF = new System.Windows.Forms.TabControl();
            this.tabPageM = new System.Windows.Forms.TabPage();
            this.tabPageT = new System.Windows.Forms.TabPage();
            this.tabPageW = new System.Windows.Forms.TabPage();
            this.tabPageTh = new System.Windows.Forms.TabPage();
            this.tabPageF = new System.Windows.Forms.TabPage();
            this.tabPageSa = new System.Windows.Forms.TabPage();
            this.tabPageSu = new System.Windows.Forms.TabPage();
            this.tabPageAddWk = new System.Windows.Forms.TabPage();
            this.tabPageRemoveWk = new System.Windows.Forms.TabPage();
            this.tabControlWeek.SuspendLayout();
            this.tabPageWk1.SuspendLayout();
            this.tabControlMTWThF.SuspendLayout();
            this.tabPageM.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlWeek
            // 
            this.tabControlWeek.Controls.Add(this.tabPageWk1);
            this.tabControlWeek.Controls.Add(this.tabPageAddWk);
            this.tabControlWeek.Controls.Add(this.tabPageRemoveWk);
            this.tabControlWeek.Location = new System.Drawing.Point(0, 3);
            this.tabControlWeek.Name = "tabControlWeek";
            this.tabControlWeek.SelectedIndex = 0;
            this.tabControlWeek.Size = new System.Drawing.Size(948, 475);
            this.tabControlWeek.TabIndex = 0;
            this.tabControlWeek.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            this.tabControlWeek.SelectedIndexChanged += new System.EventHandler(this.tabControlWeek_SelectedIndexChanged);

            this.tabControlWeek.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlWeek.DrawItem += tabControlWeek_DrawItem;
            // 
            // tabPageWk1
            // 
            this.tabPageWk1.Controls.Add(this.tabControlMTWThF);
            this.tabPageWk1.Location = new System.Drawing.Point(4, 25);
            this.tabPageWk1.Name = "0";
            this.tabPageWk1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWk1.Size = new System.Drawing.Size(940, 446);
            this.tabPageWk1.TabIndex = 0;
            this.tabPageWk1.Text = "Week";
            this.tabPageWk1.UseVisualStyleBackColor = true;
            // 
            // tabControlMTWThF
            // 
            this.tabControlMTWThF.Controls.Add(this.tabPageSu);
            this.tabControlMTWThF.Controls.Add(this.tabPageM);
            this.tabControlMTWThF.Controls.Add(this.tabPageT);
            this.tabControlMTWThF.Controls.Add(this.tabPageW);
            this.tabControlMTWThF.Controls.Add(this.tabPageTh);
            this.tabControlMTWThF.Controls.Add(this.tabPageF);
            this.tabControlMTWThF.Controls.Add(this.tabPageSa);
            this.tabControlMTWThF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMTWThF.Location = new System.Drawing.Point(3, 3);
            this.tabControlMTWThF.Name = "tabControlMTWThF";
            this.tabControlMTWThF.SelectedIndex = 0;
            this.tabControlMTWThF.Size = new System.Drawing.Size(934, 440);
            this.tabControlMTWThF.TabIndex = 0;
            // 
            // tabPageM
            // 
            this.tabPageM.Location = new System.Drawing.Point(4, 25);
            this.tabPageM.Name = "Mon";
            this.tabPageM.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageM.Size = new System.Drawing.Size(926, 411);
            this.tabPageM.TabIndex = 0;
            this.tabPageM.Text = "Mon";
            this.tabPageM.UseVisualStyleBackColor = true;
            // 
            // tabPageT
            // 
            this.tabPageT.Location = new System.Drawing.Point(4, 25);
            this.tabPageT.Name = "Tue";
            this.tabPageT.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageT.Size = new System.Drawing.Size(893, 335);
            this.tabPageT.TabIndex = 1;
            this.tabPageT.Text = "Tue";
            this.tabPageT.UseVisualStyleBackColor = true;
            // 
            // tabPageW
            // 
            this.tabPageW.Location = new System.Drawing.Point(4, 25);
            this.tabPageW.Name = "Wed";
            this.tabPageW.Size = new System.Drawing.Size(893, 335);
            this.tabPageW.TabIndex = 2;
            this.tabPageW.Text = "Wed";
            this.tabPageW.UseVisualStyleBackColor = true;
            // 
            // tabPageTh
            // 
            this.tabPageTh.Location = new System.Drawing.Point(4, 25);
            this.tabPageTh.Name = "Thu";
            this.tabPageTh.Size = new System.Drawing.Size(893, 335);
            this.tabPageTh.TabIndex = 3;
            this.tabPageTh.Text = "Thu";
            this.tabPageTh.UseVisualStyleBackColor = true;
            // 
            // tabPageF
            // 
            this.tabPageF.Location = new System.Drawing.Point(4, 25);
            this.tabPageF.Name = "Fri";
            this.tabPageF.Size = new System.Drawing.Size(893, 335);
            this.tabPageF.TabIndex = 4;
            this.tabPageF.Text = "Fri";
            this.tabPageF.UseVisualStyleBackColor = true;
            // 
            // tabPageSa
            // 
            this.tabPageSa.Location = new System.Drawing.Point(4, 25);
            this.tabPageSa.Name = "Sat";
            this.tabPageSa.Size = new System.Drawing.Size(893, 335);
            this.tabPageSa.TabIndex = 5;
            this.tabPageSa.Text = "Sat";
            this.tabPageSa.UseVisualStyleBackColor = true;
            // 
            // tabPageSu
            // 
            this.tabPageSu.Location = new System.Drawing.Point(4, 25);
            this.tabPageSu.Name = "Sun";
            this.tabPageSu.Size = new System.Drawing.Size(893, 335);
            this.tabPageSu.TabIndex = 6;
            this.tabPageSu.Text = "Sun";
            this.tabPageSu.UseVisualStyleBackColor = true;
            // 
            // tabPageAddWk
            // 
            this.tabPageAddWk.Location = new System.Drawing.Point(4, 25);
            this.tabPageAddWk.Name = "tabPageAddWk";
            this.tabPageAddWk.Size = new System.Drawing.Size(907, 370);
            this.tabPageAddWk.TabIndex = 2;
            this.tabPageAddWk.Text = "Add Week";
            this.tabPageAddWk.UseVisualStyleBackColor = true;
            // 
            // tabPageRemoveWk
            // 
            this.tabPageRemoveWk.Location = new System.Drawing.Point(4, 25);
            this.tabPageRemoveWk.Name = "tabPageRemoveWk";
            this.tabPageRemoveWk.Size = new System.Drawing.Size(907, 370);
            this.tabPageRemoveWk.TabIndex = 3;
            this.tabPageRemoveWk.Text = "Remove Last Week";
            this.tabPageRemoveWk.UseVisualStyleBackColor = true;
            // 
            // WeekByWeek
            // 
            this.Controls.Add(this.tabControlWeek);
            this.Name = "WeekByWeek";
            this.Size = new System.Drawing.Size(951, 481);
            this.tabControlWeek.ResumeLayout(false);
            this.tabPageWk1.ResumeLayout(false);
            this.tabControlMTWThF.ResumeLayout(false);
            this.tabPageM.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        //https://stackoverflow.com/a/16336943
        private void tabControlWeek_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            System.Windows.Forms.TabPage page = tabControlWeek.TabPages[e.Index];
            System.Drawing.Color clrFrm = page.ForeColor;

            //https://stackoverflow.com/a/1694491/859568
            System.Drawing.Color clrBk = page.BackColor;
            // The Add and Remove tabs are drawn with fore and back colors swapped so they stand
            // out from week tabs. If the swapped text color would be Transparent, it becomes
            // WhiteSmoke so the label stays visible.
            if (page.Equals(tabPageAddWk) || page.Equals(tabPageRemoveWk))
            {
                System.Drawing.Color tmp = clrFrm;
                clrFrm = clrBk;
                clrBk = tmp;
                if (System.Drawing.Color.Transparent.Equals(clrFrm)) clrFrm = System.Drawing.Color.WhiteSmoke;
            }
            // The background is filled before the text is drawn, so the whole tab area takes the
            // chosen back color.
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(clrBk), e.Bounds);
            System.Drawing.Rectangle paddedBounds = e.Bounds;

            // Text is nudged 1 px right and, for the selected tab, 2 px up, otherwise 1 px down.
            int yOffset = (e.State == System.Windows.Forms.DrawItemState.Selected) ? -2 : 1;
            paddedBounds.Offset(1, yOffset);
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, page.Text, this.Font, paddedBounds, clrFrm);
        }
        /// <summary>
        /// Returns a new list of new ManyItem objects copying enabled, id and label, so no two
        /// boxes receive the same item objects.
        /// </summary>
        static List<One2Many.ManyItem> copyOf(List<One2Many.ManyItem> m)
        {
            List<One2Many.ManyItem> ret = new List<One2Many.ManyItem>();
            foreach (One2Many.ManyItem i in m)
            {
                One2Many.ManyItem clone = new One2Many.ManyItem();
                clone.enabled = i.enabled;
                clone.id = i.id;
                clone.label = i.label;

                ret.Add(clone);
            }
            return ret;
        }
        /// <summary>
        /// Puts one One2ManyTimes box on every page of the given day tab control. Each box is sized
        /// to the page's client area, named after the page text and tagged with the page.
        /// AutoScroll lets a box taller than its page be scrolled. Static, so the first box created
        /// anywhere becomes singlebox.
        /// </summary>
        static void initSlots(System.Windows.Forms.TabControl p,List <One2Many.ManyItem>  timeslots)
        {
            p.SuspendLayout();
            foreach (System.Windows.Forms.TabPage page in p.TabPages)
            {
                page.SuspendLayout();
                page.AutoScroll = true;
                One2Many box = new One2ManyTimes(copyOf(timeslots));
                box.Location = new System.Drawing.Point(6, 6);
                box.Name = page.Text;
                box.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                box.Size = new System.Drawing.Size(page.ClientSize.Width, page.ClientSize.Height);
                box.TabIndex = 0;
                box.Tag = page;

                page.Controls.Add(box);
                if (singlebox == null) singlebox = box;
            }
            // Pages are resumed only after every box has been added, so each page lays out once.
            foreach (System.Windows.Forms.TabPage page in p.TabPages) page.ResumeLayout(false);
            p.ResumeLayout(false);
        }
        /// <summary>
        /// Week tabs are named with their zero-based index ("0", "1", ...) while the button tabs'
        /// names start with a letter, so weeks are counted by testing the first character. Every
        /// tab needs a non-empty Name, because char.IsNumber throws on index 0 of an empty string.
        /// </summary>
        int weeksCount()
        {
            int cnt = 0;
            //don't count +, -
            foreach (System.Windows.Forms.TabPage tab in tabControlWeek.TabPages)
                if (char.IsNumber(tab.Name, 0)) cnt++;
            return cnt;
        }
        /// <summary>
        /// Builds a week tab matching the designer-made first week: same sizes, same Sun-to-Sat
        /// page order, and day page names and texts copied from the first week's pages. This gives
        /// loadSavedInfo and getPlans identical day names in every week.
        /// </summary>
        System.Windows.Forms.TabPage createAdditionalWeek()
        {
            System.Windows.Forms.TabPage tabPage1 = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabControl tabControl2 = new System.Windows.Forms.TabControl();
            System.Windows.Forms.TabPage tabPageM = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPageT = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPageW = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPageTh = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPageF = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPageSa = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabPageSu = new System.Windows.Forms.TabPage();
            tabPage1.SuspendLayout();
            tabControl2.SuspendLayout();
            tabPage1.Location = new System.Drawing.Point(4, 25);
            // Named by the week count before it is added: with weeks "0" and "1" present, the new
            // tab is "2". Names stay contiguous because only the last week is ever removed.
            tabPage1.TabIndex = weeksCount();
            tabPage1.Name = tabPage1.TabIndex.ToString();
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = tabPageWk1.Size;
            tabPage1.Text = "Week";
            tabPage1.UseVisualStyleBackColor = true;
            tabPage1.Controls.Add(tabControl2);
            tabControl2.Controls.Add(tabPageSu);
            tabControl2.Controls.Add(tabPageM);
            tabControl2.Controls.Add(tabPageT);
            tabControl2.Controls.Add(tabPageW);
            tabControl2.Controls.Add(tabPageTh);
            tabControl2.Controls.Add(tabPageF);
            tabControl2.Controls.Add(tabPageSa);
            tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl2.Location = new System.Drawing.Point(3, 3);
            tabControl2.Name = "tcMTWThF";
            tabControl2.SelectedIndex = 0;
            tabControl2.Size = tabControlMTWThF.Size;
            tabControl2.TabIndex = 0;
            tabPageM.Location = new System.Drawing.Point(4, 25);
            tabPageM.Name = this.tabPageM.Name;
            tabPageM.Padding = new System.Windows.Forms.Padding(3);
            tabPageM.Size = this.tabPageM.Size;
            tabPageM.TabIndex = 0;
            tabPageM.Text = this.tabPageM.Text;
            tabPageM.UseVisualStyleBackColor = true;
            tabPageT.Location = new System.Drawing.Point(4, 25);
            tabPageT.Name = this.tabPageT.Name;
            tabPageT.Padding = new System.Windows.Forms.Padding(3);
            tabPageT.Size = this.tabPageT.Size;
            tabPageT.TabIndex = 1;
            tabPageT.Text = this.tabPageT.Text;
            tabPageT.UseVisualStyleBackColor = true;
            tabPageW.Location = new System.Drawing.Point(4, 25);
            tabPageW.Name = this.tabPageW.Name;
            tabPageW.Size = this.tabPageW.Size;
            tabPageW.TabIndex = 2;
            tabPageW.Text = this.tabPageW.Text;
            tabPageW.UseVisualStyleBackColor = true;
            tabPageTh.Location = new System.Drawing.Point(4, 25);
            tabPageTh.Name = this.tabPageTh.Name;
            tabPageTh.Size = this.tabPageTh.Size;
            tabPageTh.TabIndex = 3;
            tabPageTh.Text = this.tabPageTh.Text;
            tabPageTh.UseVisualStyleBackColor = true;
            tabPageF.Location = new System.Drawing.Point(4, 25);
            tabPageF.Name = this.tabPageF.Name;
            tabPageF.Size = this.tabPageF.Size;
            tabPageF.TabIndex = 4;
            tabPageF.Text = this.tabPageF.Text;
            tabPageF.UseVisualStyleBackColor = true;
            tabPageSa.Location = new System.Drawing.Point(4, 25);
            tabPageSa.Name = this.tabPageSa.Name;
            tabPageSa.Size = this.tabPageSa.Size;
            tabPageSa.TabIndex = 5;
            tabPageSa.Text = this.tabPageSa.Text;
            tabPageSa.UseVisualStyleBackColor = true;
            tabPageSu.Location = new System.Drawing.Point(4, 25);
            tabPageSu.Name = this.tabPageSu.Name;
            tabPageSu.Size = this.tabPageSu.Size;
            tabPageSu.TabIndex = 6;
            tabPageSu.Text = this.tabPageSu.Text;
            tabPageSu.UseVisualStyleBackColor = true;

            // Fills the new day pages with boxes from fresh copies of the template slots, not from
            // the state of any existing week.
            initSlots(tabControl2, timeslots);


            tabControl2.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            return tabPage1;
        }
        /// <summary>
        /// Treats the Add Week and Remove Last Week tabs as buttons. Example: with tabs [Week 0,
        /// Add Week] and Add Week selected, weekCnt is 1 and a week named "1" is built. Add Week is
        /// removed, the new week is appended and selected, and weekCnt becomes 2. The steps below
        /// then re-append Add Week and Remove Last Week, giving [Week 0, Week 1, Add Week, Remove
        /// Last Week].
        /// </summary>
        private void tabControlWeek_SelectedIndexChanged(object sender, EventArgs e)
        {

            tabControlWeek.SuspendLayout();
            this.SuspendLayout();
            //first remove add/remove buttons, so that if adding or subtracting a week, the tabs are in the right order
            int weekCnt = weeksCount();
            if (tabPageAddWk.Equals(tabControlWeek.SelectedTab))
            {
                //since we're adding a semaine remove removeWk button if there
                if (tabControlWeek.TabPages.Contains(tabPageRemoveWk)) tabControlWeek.TabPages.Remove(tabPageRemoveWk);

                // add a tab for the new week
                System.Windows.Forms.TabPage tp = createAdditionalWeek();
                // Add Week is taken out before the new week is appended, so week tabs stay ahead
                // of the buttons; RemoveAt(weekCnt - 1) and the index-based names rely on that
                // order.
                tabControlWeek.TabPages.Remove(tabPageAddWk);
                tabControlWeek.TabPages.Add(tp);
                // Index weekCnt is the new week's position, since all earlier weeks come first.
                tabControlWeek.SelectedIndex = weekCnt;
                weekCnt++;
            }
            // Removes the tab at weekCnt - 1, which is the last week because weeks precede the
            // buttons. With a single week nothing is removed, so at least one week always remains.
            // Selecting index 0 afterwards moves the selection off the button tab.
            if (tabPageRemoveWk.Equals(tabControlWeek.SelectedTab))
            {
                //remove last tab if more than one exist
                if (weekCnt > 1) tabControlWeek.TabPages.RemoveAt(weekCnt - 1);

                //select 1st tab
                tabControlWeek.SelectedIndex = 0;
            }

            //if we've added or removed week then add buttons back
            if (!tabControlWeek.TabPages.Contains(tabPageAddWk))
            {
                // The Contains checks keep each button tab present at most once, including when
                // the SelectedIndex assignments above raise this handler again.
                tabControlWeek.TabPages.Add(tabPageAddWk);
            }

            // Remove Last Week is offered only while more than one week exists.
            if (weekCnt > 1)
            {
                if (!tabControlWeek.TabPages.Contains(tabPageRemoveWk))
                {
                    tabControlWeek.TabPages.Add(tabPageRemoveWk);
                }
            }
            else if (tabControlWeek.TabPages.Contains(tabPageRemoveWk)) tabControlWeek.TabPages.Remove(tabPageRemoveWk);
            tabControlWeek.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Sets this panel's height to singlebox's height plus 100 plus its bottom margin; for
        /// example, a 300 px box with a 3 px bottom margin gives 403. Setting Size raises
        /// SizeChanged again, but slotsheight then equals the box height, so the second call does
        /// nothing.
        /// </summary>
        private void Singlebox_SizeChanged(object sender, System.EventArgs e)
        {
            if (singlebox.Height != slotsheight)
            {
                slotsheight = singlebox.Height;
                this.Size = new System.Drawing.Size(this.Width, slotsheight + 100 + singlebox.Margin.Bottom);
            }
        }

        //json format: [ { "id": "0", "days":[{"day":"Mon","slots":[1,...]}]},]

        public void loadSavedInfo(string xml)
        {
            // Expects a JSON array of weeks, each with an id and days holding a day name and slot
            // ids, in the shape ToString writes.
            List<OnlineApptTypePlanWeek> simple = EasyApptManager.json2obj<List<OnlineApptTypePlanWeek>>(xml);

            // Drops surplus weeks first; for example, 3 weeks loaded and 1 saved gives two passes.
            // Each pass selects the button tab and also calls the handler directly.
            for (int d = simple.Count, loaded = weeksCount(); d < loaded; d++)
            {
                tabControlWeek.SelectedTab = tabPageRemoveWk;
                tabControlWeek_SelectedIndexChanged(null, null);
            }
            // Adds weeks until every saved week has a tab; for example, 1 loaded and 3 saved gives
            // two passes.
            for (int d = weeksCount(); d < simple.Count; d++)
            {
                tabControlWeek.SelectedTab = tabPageAddWk;
                tabControlWeek_SelectedIndexChanged(null, null);
            }
            foreach (OnlineApptTypePlanWeek onlysimple in simple)
            {
                foreach (System.Windows.Forms.TabPage week in tabControlWeek.TabPages)
                {
                    if (week.Equals(tabPageAddWk) || week.Equals(tabPageRemoveWk))
                    {
                    }
                    else
                    {
                        // Saved weeks are matched to tabs by comparing the tab Name with id, so an
                        // id with no such tab is skipped.
                        if (week.Name.Equals(onlysimple.id))
                        {
                            System.Windows.Forms.TabControl tc = null;
                            // Picks the week tab's child TabControl, which holds the day pages.
                            foreach (System.Windows.Forms.Control c in week.Controls) if (c is System.Windows.Forms.TabControl) tc = (System.Windows.Forms.TabControl)c;

                            foreach (OnlineApptTypePlanDay day in onlysimple.days)
                            {
                                foreach (System.Windows.Forms.TabPage tab in tc.TabPages)
                                {
                                    // Day pages are matched by Name, such as "Mon". Unmatched
                                    // saved day names are ignored, and the break stops the search
                                    // after the first matching page.
                                    if (tab.Name.Equals(day.day))
                                    {
                                        foreach (System.Windows.Forms.Control c in tab.Controls)
                                        {
                                            if (c is One2Many)
                                            {
                                                One2Many o2m = (One2Many)c;
                                                // loadItems receives the saved slot ids for that
                                                // day.
                                                o2m.loadItems(day.slots);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Walks week tabs, then each week's day tab control, then each day page. Returns true at
        /// the first One2Many box whose anyUnChecked is true, and false if there is no such box.
        /// </summary>
        public bool notDefaults()
        {
            foreach (System.Windows.Forms.Control week in tabControlWeek.Controls)
            {
                if (week.Equals(tabPageAddWk) || week.Equals(tabPageRemoveWk))
                {
                }
                else
                {
                    foreach (System.Windows.Forms.Control tabContainer in week.Controls)
                    {
                        foreach (System.Windows.Forms.Control tabs in tabContainer.Controls)
                            foreach (System.Windows.Forms.Control box in tabs.Controls) if (box is One2Many) if (((One2Many)box).anyUnChecked()) return true;

                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Produces one week entry per week tab in tab order, with its id taken from the tab Name.
        /// Each week gets one day entry per day page, in Sun-to-Sat order, whose slots are the ids
        /// of that page's enabled items.
        /// </summary>
        public List<OnlineApptTypePlanWeek> getPlans()
        {
            List<OnlineApptTypePlanWeek> ret = new List<OnlineApptTypePlanWeek>();

            foreach (System.Windows.Forms.Control week in tabControlWeek.Controls)
            {
                if (week.Equals(tabPageAddWk) || week.Equals(tabPageRemoveWk))
                {
                    ;
                }
                else
                {
                    OnlineApptTypePlanWeek w = new OnlineApptTypePlanWeek();
                    ret.Add(w);

                    w.id = week.Name;
                    foreach (System.Windows.Forms.Control tabContainer in week.Controls)
                    {
                        // Only TabControl children are read; any other children of a week tab are
                        // ignored.
                        if (!(tabContainer is System.Windows.Forms.TabControl))
                        {
                        }
                        else
                        {
                            foreach (System.Windows.Forms.Control tabPage in tabContainer.Controls)
                            {
                                OnlineApptTypePlanDay day = new OnlineApptTypePlanDay();
                                w.days.Add(day);
                                day.day = tabPage.Name;

                                foreach (System.Windows.Forms.Control tab2s in tabPage.Controls) if (tab2s is One2Many)
                                    {
                                        One2Many o2m = (One2Many)tab2s;
                                        foreach (One2Many.ManyItem i in o2m.Items) if (i.enabled) day.slots.Add(i.id);
                                    }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Serializes getPlans to JSON in the same shape loadSavedInfo parses.
        /// </summary>
        public override string ToString()
        {
            return EasyApptManager.obj2json(getPlans());
        }

        
    }
}
