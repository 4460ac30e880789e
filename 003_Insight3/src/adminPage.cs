/*
 * Hosts the admin pages: a list of page names docked left, a Save/Reload bar at the bottom and a
 * panel that shows one page at a time. Choosing a name builds that page through createPage the
 * first time and keeps it in pages at the same index, and later choices reuse the built control.
 * Save and Reload go through the built pages only. Dispose releases them itself, since pages not
 * on show are not children of the form.
 */
using System;
using System.Windows.Forms;
using Callaren;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The Admin tab: the list of admin pages on the left and the chosen page on the right. A page
    /// is built when it is first chosen; Save stores the pages that hold changes, Reload shows
    /// the stored values again.
    /// </summary>
    public class adminPage : mainPage_win
    {
        private ListBox pageList;
        private Panel pagePanel;
        private Button saveButton;
        private Button reloadButton;
        /// <summary>
        /// Indexed like pageNames; an entry stays null until its name is first chosen.
        /// </summary>
        private AdminUserControl[] pages;

        /// <summary>
        /// Each index here needs a matching case in createPage, because the selection handler docks
        /// the result without checking for null.
        /// </summary>
        private static readonly string[] pageNames = { "Company", "Defaults", "Bill Codes", "Electronic Claims", "Integrations", "Export", "PQRS", "Time Clock", "Credit Cards", "Inventory", "Routing Slips", "Updates", "Employees" };

        public adminPage(NORMETOAdmin _admin, MenuHolder _mh) : base(_admin, _mh)
        {
            pageType = normeto.opti.utilities.Utilities.mwtype.ADMIN;
            savable = true;
            pages = new AdminUserControl[pageNames.Length];

            pageList = new ListBox();
            pageList.Dock = DockStyle.Left;
            pageList.Width = 160;
            pageList.Items.AddRange(pageNames);
            pageList.SelectedIndexChanged += pageList_SelectedIndexChanged;

            saveButton = new Button();
            saveButton.Text = "Save";
            saveButton.Click += (s, e) => save();
            reloadButton = new Button();
            reloadButton.Text = "Reload";
            reloadButton.Click += (s, e) => reload();
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            buttons.Controls.Add(saveButton);
            buttons.Controls.Add(reloadButton);

            pagePanel = new Panel();
            pagePanel.Dock = DockStyle.Fill;
            pagePanel.AutoScroll = true;

            // Docked controls are laid out from the last added to the first, so the list takes the
            // left edge, the buttons the bottom, and the panel added first fills what is left.
            this.Controls.Add(pagePanel);
            this.Controls.Add(buttons);
            this.Controls.Add(pageList);
        }

        private AdminUserControl createPage(int index)
        {
            switch (index)
            {
                case 0: return new adminPage_comp(admin);
                case 1: return new adminPage_def(admin);
                case 2: return new adminPage_bill(admin);
                case 3: return new adminPage_ec(admin);
                case 4: return new adminPage_integrations(admin);
                case 5: return new adminPage_export(admin);
                case 6: return new adminPage_pqrs(admin);
                case 7: return new adminPage_timeClock(admin);
                case 8: return new adminPage_creditcard(admin);
                case 9: return new adminPage_inventory(admin);
                case 10: return new adminPage_rslip(admin);
                case 11: return new adminPage_uc(admin);
                case 12: return new adminPage_emp(admin);
            }
            return null;
        }

        private void pageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = pageList.SelectedIndex;
            if (index < 0) return;
            // A page disposed since it was built is built again, just like one never chosen.
            bool created = pages[index] == null || pages[index].IsDisposed;
            if (created)
            {
                this.Cursor = Cursors.WaitCursor;
                // The finally puts the cursor back even when a page's constructor throws.
                try { pages[index] = createPage(index); }
                finally { this.Cursor = Cursors.Default; }
            }
            // Clear only takes the previous page off the panel; it stays alive in pages with its
            // edits, so Save still reaches it.
            pagePanel.Controls.Clear();
            pages[index].Dock = DockStyle.Fill;
            pagePanel.Controls.Add(pages[index]);
            // Defaults lays its controls out on its own size when first drawn: drawn again on the panel's.
            if (created && pages[index] is adminPage_def def) def.redraw(false);
        }

        public override bool save()
        {
            bool ok = true;
            // The &= goes on saving the other pages after one fails and returns false if any did;
            // pages never opened or not savable are passed over.
            foreach (AdminUserControl page in pages)
                if (page != null && !page.IsDisposed && page.savable)
                    ok &= page.save();
            return ok;
        }

        public override void reload()
        {
            foreach (AdminUserControl page in pages)
                if (page != null && !page.IsDisposed)
                    page.reload();
        }

        protected override void Dispose(bool disposing)
        {
            // Pages taken off the panel are no longer child controls, so base.Dispose would not
            // reach them.
            if (disposing)
                foreach (AdminUserControl page in pages)
                    if (page != null && !page.IsDisposed) page.Dispose();
            base.Dispose(disposing);
        }
    }
}
