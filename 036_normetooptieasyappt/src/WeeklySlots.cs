/*
 * A reusable control for choosing which time slots are offered on each day of the week, with one
 * tab per day holding its own checkbox list built from a shared slot template. Plans come in as
 * JSON text or objects through loadSavedInfo and are pushed into the matching day tabs by their
 * tab text. getPlan turns the checked items back into a plan, and ToString gives its JSON form.
 * The usingGUI flag picks whether plans are read from the controls or from the stored
 * internalWeek. A right-click menu copies the week to the clipboard as JSON, or pastes it back in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using normeto.opti.utilities;   //CustomMessageBox
using normeto.opti.easyappt;

namespace normeto.opti.easyappt
{
    public class WeeklySlots : UserControl
    {
        /// <summary>
        /// The slot template handed to the constructor; every day tab gets its own copy of it
        /// rather than these item objects.
        /// </summary>
        private List<One2Many.ManyItem> timeslots;
        /// <summary>
        /// Static, so it is shared by every instance of this class; it is assigned only while null,
        /// so it keeps the first day control ever created.
        /// </summary>
        static One2Many singlebox;
        /// <summary>
        /// When true, getPlan and notDefaults read the per-day controls; when false, they read
        /// internalWeek.
        /// </summary>
        bool usingGUI = false;
        private System.Windows.Forms.TabControl tabControlMTWThF;
        private System.Windows.Forms.TabPage tabPageM;
        private System.Windows.Forms.TabPage tabPageT;
        private System.Windows.Forms.TabPage tabPageW;
        private System.Windows.Forms.TabPage tabPageTh;
        private System.Windows.Forms.TabPage tabPageF;
        private System.Windows.Forms.TabPage tabPageSa;
        private System.Windows.Forms.TabPage tabPageSu;
        private System.Windows.Forms.Panel panelStart;
        private System.Windows.Forms.Button buttonUseGUI;
        /// <summary>
        /// The last plan given to loadSavedInfo, kept so it can be applied whenever the day
        /// controls are built.
        /// </summary>
        private OnlineApptTypePlanWeek internalWeek = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyWeekToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteWeekToolStripMenuItem;

        private IContainer components = null;
        /// <summary>
        /// Builds the day controls at once and sets usingGUI, so the control starts in the per-day
        /// checkbox mode.
        /// </summary>
        public WeeklySlots(List<One2Many.ManyItem> _timeslots)
        {
            InitializeComponent();
            timeslots = _timeslots;

            tabControlMTWThF.SuspendLayout();
            this.SuspendLayout();

            usingGUI = true;
            initSlots(tabControlMTWThF, timeslots);
            if (internalWeek != null)
                loadSlotData(internalWeek);

            tabControlMTWThF.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Copies enabled, id and label into new items so that checking a slot on one day cannot
        /// change the same item on another day.
        /// </summary>
        static List<One2Many.ManyItem> copyOf(List<One2Many.ManyItem> m)
        {
            List<One2Many.ManyItem> r = new List<One2Many.ManyItem>();
            foreach (One2Many.ManyItem item in m)
            {
                One2Many.ManyItem item2 = new One2Many.ManyItem();
                item2.enabled = item.enabled;
                item2.id = item.id;
                item2.label = item.label;
                r.Add(item2);
            }
            return r;
        }
        /// <summary>
        /// Adds one One2ManyTimes per tab page, named after the tab text and tagged with its page,
        /// with layout suspended until all pages are filled.
        /// </summary>
        static void initSlots(TabControl p, List<One2Many.ManyItem> timeslots)
        {
            p.SuspendLayout();
            foreach (TabPage day in p.TabPages)
            {
                day.SuspendLayout();
                day.AutoScroll = true;

                // options for this day
                One2Many cs = new One2ManyTimes(copyOf(timeslots));
                cs.Location = new System.Drawing.Point(day.Margin.Left, day.Margin.Top);
                cs.Name = day.Text;
                // Fills the page inside its margins; with a margin of 3 on each side, a 943 by 452
                // page gives a 937 by 446 control, and the anchors keep it sized with the page.
                cs.Size = new System.Drawing.Size(day.ClientSize.Width - day.Margin.Left - day.Margin.Right, day.ClientSize.Height - day.Margin.Top - day.Margin.Bottom);
                cs.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                cs.TabIndex = 0;
                cs.Tag = day;
                day.Controls.Add(cs);

                if (singlebox == null)
                    singlebox = cs;
            }

            foreach (TabPage day in p.TabPages)
                day.ResumeLayout(false);


            p.ResumeLayout(false);
        }

        /// <summary>
        /// Null or empty text is ignored, as is text that json2obj turns into null, so the current
        /// plan stays in place.
        /// </summary>
        public void loadSavedInfo(string xml)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                OnlineApptTypePlanWeek week = EasyApptManager.json2obj<OnlineApptTypePlanWeek>(xml);
                if (week != null)
                    loadSavedInfo(week);
            }
        }
        public void loadSavedInfo(OnlineApptTypePlanWeek week)
        {
            internalWeek = week;
            // With the start panel detached, the day controls are showing, so the plan is applied
            // now; otherwise it waits in internalWeek.
            if (panelStart.Parent == null)
                loadSlotData(week);
        }

        /// <summary>
        /// Builds the day controls, applies any stored plan, then swaps the start panel for the tab
        /// control.
        /// </summary>
        private void buttonUseGUI_Click(object sender, EventArgs e)
        {
            tabControlMTWThF.SuspendLayout();
            this.SuspendLayout();

            usingGUI = true;
            initSlots(tabControlMTWThF, timeslots);
            if (internalWeek != null)
                loadSlotData(internalWeek);

            this.Controls.Remove(panelStart);
            this.Controls.Add(tabControlMTWThF);


            tabControlMTWThF.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        void loadSlotData(OnlineApptTypePlanWeek week)
        {
            TabControl p = tabControlMTWThF;
            // Matches each saved day to a tab by exact text such as "Mon"; a day that matches no
            // tab is skipped, and tabs with no saved day keep their current state.
            foreach (var day in week.days)
            {
                foreach (TabPage tab in p.TabPages)
                {
                    if (!tab.Text.Equals(day.day)) continue;

                    foreach (Control cr in tab.Controls)
                    {
                        if (!(cr is One2Many)) continue;
                        One2Many cs = (One2Many)cr;

                        cs.loadItems(day.slots);
                    }

                    // Tab texts are distinct, so the search stops at the first match.
                    break;
                }
            }
        }

        /// <summary>
        /// Reports whether anything is restricted: in GUI mode, any unchecked item on any day
        /// returns true.
        /// </summary>
        public bool notDefaults()
        {
            if (usingGUI)
            {
                foreach (Control o in this.tabControlMTWThF.Controls)
                {
                    foreach (Control n in o.Controls)
                    {
                        if (n is One2Many)
                            if (((One2Many)n).anyUnChecked())
                                return true;
                    }
                }
            }
            else
            {
                foreach (One2Many.ManyItem item in timeslots)
                {
                    // Without the GUI, a template label missing from any saved day's slots counts
                    // as a restriction.
                    foreach (var day in internalWeek.days)
                    {
                        if (!day.slots.Contains(item.label)) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a fresh plan with one day per tab, even a day with nothing checked; without the
        /// GUI, it returns the stored plan, which may be null.
        /// </summary>
        public OnlineApptTypePlanWeek getPlan()
        {
            if (usingGUI)
            {
                OnlineApptTypePlanWeek week = new OnlineApptTypePlanWeek();
                // Tabs are read in the order they were added, so days come out as Sun, Mon through
                // Sat.
                foreach (Control n in this.tabControlMTWThF.Controls)
                {
                    OnlineApptTypePlanDay day = new OnlineApptTypePlanDay();
                    week.days.Add(day);
                    day.day = n.Text;
                    foreach (Control k in n.Controls)
                    {
                        if (k is One2Many)
                        {
                            One2Many cs = (One2Many)k;
                            foreach (One2Many.ManyItem item in cs.Items)
                            {
                                if (item.enabled)
                                {
                                    // Stores the item id, not its label, for each checked slot.
                                    day.slots.Add(item.id);
                                }
                            }
                        }
                    }
                }
                return week;
            }
            else
            {
                return internalWeek;
            }
        }

        public override string ToString()
        {
            return EasyApptManager.obj2json(getPlan());
        }

        private void copyWeekToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The clipboard can be held by another process, which raises ExternalException;
                // that case shows a message instead of failing.
                Clipboard.SetText(this.ToString());
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                CustomMessageBox.ShowBox("Error", "Failed to copy text to Clipboard. Please ensure no other programs are restricting use of the Clipboard, then try again.", true);
            }
        }

        private void pasteWeekToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clipboard text goes through the same JSON loader, so empty or unparsable text leaves
            // the plan unchanged.
            loadSavedInfo(Clipboard.GetText());
        }

        private void tabControlMTWThF_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Right:
                    // The click point is relative to the tab control, which sits at 0,0 in this
                    // control, so it also serves as a point in this control.
                    contextMenuStrip1.Show(this, new System.Drawing.Point(e.X, e.Y));
                    break;
            }
        }


        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab texts set here ("Sun" to "Sat") are the keys loadSlotData matches against saved
        /// day names. The start panel is created but not added to this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControlMTWThF = new System.Windows.Forms.TabControl();
            this.tabPageSu = new System.Windows.Forms.TabPage();
            this.tabPageM = new System.Windows.Forms.TabPage();
            this.tabPageT = new System.Windows.Forms.TabPage();
            this.tabPageW = new System.Windows.Forms.TabPage();
            this.tabPageTh = new System.Windows.Forms.TabPage();
            this.tabPageF = new System.Windows.Forms.TabPage();
            this.tabPageSa = new System.Windows.Forms.TabPage();
            this.panelStart = new System.Windows.Forms.Panel();
            this.buttonUseGUI = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlMTWThF.SuspendLayout();
            this.panelStart.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMTWThF
            // 
            this.tabControlMTWThF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMTWThF.Controls.Add(this.tabPageSu);
            this.tabControlMTWThF.Controls.Add(this.tabPageM);
            this.tabControlMTWThF.Controls.Add(this.tabPageT);
            this.tabControlMTWThF.Controls.Add(this.tabPageW);
            this.tabControlMTWThF.Controls.Add(this.tabPageTh);
            this.tabControlMTWThF.Controls.Add(this.tabPageF);
            this.tabControlMTWThF.Controls.Add(this.tabPageSa);
            this.tabControlMTWThF.Location = new System.Drawing.Point(0, 0);
            this.tabControlMTWThF.Name = "tabControlMTWThF";
            this.tabControlMTWThF.SelectedIndex = 0;
            this.tabControlMTWThF.Size = new System.Drawing.Size(951, 481);
            this.tabControlMTWThF.TabIndex = 0;
            this.tabControlMTWThF.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabControlMTWThF_MouseClick);
            // 
            // tabPageSu
            // 
            this.tabPageSu.Location = new System.Drawing.Point(4, 25);
            this.tabPageSu.Name = "tabPageSu";
            this.tabPageSu.Size = new System.Drawing.Size(943, 452);
            this.tabPageSu.TabIndex = 6;
            this.tabPageSu.Text = "Sun";
            this.tabPageSu.UseVisualStyleBackColor = true;
            // 
            // tabPageM
            // 
            this.tabPageM.Location = new System.Drawing.Point(4, 25);
            this.tabPageM.Name = "tabPageM";
            this.tabPageM.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageM.Size = new System.Drawing.Size(943, 452);
            this.tabPageM.TabIndex = 0;
            this.tabPageM.Text = "Mon";
            this.tabPageM.UseVisualStyleBackColor = true;
            // 
            // tabPageT
            // 
            this.tabPageT.Location = new System.Drawing.Point(4, 25);
            this.tabPageT.Name = "tabPageT";
            this.tabPageT.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageT.Size = new System.Drawing.Size(943, 452);
            this.tabPageT.TabIndex = 1;
            this.tabPageT.Text = "Tue";
            this.tabPageT.UseVisualStyleBackColor = true;
            // 
            // tabPageW
            // 
            this.tabPageW.Location = new System.Drawing.Point(4, 25);
            this.tabPageW.Name = "tabPageW";
            this.tabPageW.Size = new System.Drawing.Size(943, 452);
            this.tabPageW.TabIndex = 2;
            this.tabPageW.Text = "Wed";
            this.tabPageW.UseVisualStyleBackColor = true;
            // 
            // tabPageTh
            // 
            this.tabPageTh.Location = new System.Drawing.Point(4, 25);
            this.tabPageTh.Name = "tabPageTh";
            this.tabPageTh.Size = new System.Drawing.Size(943, 452);
            this.tabPageTh.TabIndex = 3;
            this.tabPageTh.Text = "Thu";
            this.tabPageTh.UseVisualStyleBackColor = true;
            // 
            // tabPageF
            // 
            this.tabPageF.Location = new System.Drawing.Point(4, 25);
            this.tabPageF.Name = "tabPageF";
            this.tabPageF.Size = new System.Drawing.Size(943, 452);
            this.tabPageF.TabIndex = 4;
            this.tabPageF.Text = "Fri";
            this.tabPageF.UseVisualStyleBackColor = true;
            // 
            // tabPageSa
            // 
            this.tabPageSa.Location = new System.Drawing.Point(4, 25);
            this.tabPageSa.Name = "tabPageSa";
            this.tabPageSa.Size = new System.Drawing.Size(943, 452);
            this.tabPageSa.TabIndex = 5;
            this.tabPageSa.Text = "Sat";
            this.tabPageSa.UseVisualStyleBackColor = true;
            // 
            // panelStart
            // 
            this.panelStart.Controls.Add(this.buttonUseGUI);
            this.panelStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStart.Location = new System.Drawing.Point(0, 0);
            this.panelStart.Name = "panelStart";
            this.panelStart.Size = new System.Drawing.Size(951, 481);
            this.panelStart.TabIndex = 0;
            // 
            // buttonUseGUI
            // 
            this.buttonUseGUI.Location = new System.Drawing.Point(3, 3);
            this.buttonUseGUI.Name = "buttonUseGUI";
            this.buttonUseGUI.Size = new System.Drawing.Size(300, 23);
            this.buttonUseGUI.TabIndex = 1;
            this.buttonUseGUI.Text = "Only allow this Appt Type on certain times";
            this.buttonUseGUI.UseVisualStyleBackColor = true;
            this.buttonUseGUI.Click += new System.EventHandler(this.buttonUseGUI_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyWeekToolStripMenuItem,
            this.pasteWeekToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 52);
            // 
            // copyWeekToolStripMenuItem
            // 
            this.copyWeekToolStripMenuItem.Name = "copyWeekToolStripMenuItem";
            this.copyWeekToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            this.copyWeekToolStripMenuItem.Text = "Copy Week";
            this.copyWeekToolStripMenuItem.Click += new System.EventHandler(this.copyWeekToolStripMenuItem_Click);
            // 
            // pasteWeekToolStripMenuItem
            // 
            this.pasteWeekToolStripMenuItem.Name = "pasteWeekToolStripMenuItem";
            this.pasteWeekToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            this.pasteWeekToolStripMenuItem.Text = "Paste Week";
            this.pasteWeekToolStripMenuItem.Click += new System.EventHandler(this.pasteWeekToolStripMenuItem_Click);
            // 
            // WeeklySlots
            // 
            this.Controls.Add(this.tabControlMTWThF);
            this.Name = "WeeklySlots";
            this.Size = new System.Drawing.Size(951, 481);
            this.tabControlMTWThF.ResumeLayout(false);
            this.panelStart.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
