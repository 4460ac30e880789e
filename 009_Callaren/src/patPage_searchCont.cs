/*
 * Loads every contact-lens inventory item once when the form opens, then filters that array in
 * memory on each keystroke. Both filter boxes feed redraw, which rebuilds the list with each row's
 * Tag holding its InventoryClass. Select passes the chosen item and the caller's tag back through
 * eh and then closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Contact lens look-up in the inventory, filtered by manufacturer and name. The chosen item
    /// goes to the caller's handler as sender.
    /// </summary>
    public class patPage_searchCont : Form
    {
        private NORMETOAdmin admin;
        private searchEventHandler eh;
        /// <summary>
        /// Passed back untouched in the searchEventArgs so the caller can tell which request the
        /// selection answers.
        /// </summary>
        private object tag;
        private InventoryClass[] contacts;

        private TextBox manu_tb;
        private TextBox name_tb;
        private ListView contacts_lv;
        private Button select_btn;
        private Button cancel_btn;

        /// <summary>
        /// Null filters match everything, so this overload lists all contacts.
        /// </summary>
        public patPage_searchCont(NORMETOAdmin admin, searchEventHandler eh)
            : this(admin, eh, null, null, null) { }

        public patPage_searchCont(NORMETOAdmin admin, searchEventHandler eh, string manufacturer, string name, object tag)
        {
            this.admin = admin;
            this.eh = eh;
            this.tag = tag;
            InitializeComponent();
            // Loaded before the filter text is set, because setting that text fires TextChanged,
            // which redraws from this array.
            contacts = admin.getAllInventoryItems(InventoryItemType.Contact);
            manu_tb.Text = manufacturer;
            name_tb.Text = name;
            redraw();
        }

        private void redraw()
        {
            contacts_lv.Items.Clear();
            // A null result leaves the list empty instead of failing.
            if (contacts == null) return;
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (InventoryClass c in contacts)
            {
                // Both filters must match; an item whose manufacturer matches but whose name does
                // not is hidden.
                if (!matches(c.manufacturer, manu_tb.Text) || !matches(c.name, name_tb.Text)) continue;
                ListViewItem li = new ListViewItem(new string[] { c.manufacturer, c.name, c.UpcNum.ToString(), c.getQuant(0).ToString() });
                li.Tag = c;
                items.Add(li);
            }
            // One AddRange instead of many single adds keeps the redraw from repainting per row.
            contacts_lv.Items.AddRange(items.ToArray());
        }

        private static bool matches(string value, string filter)
        {
            // Case-insensitive substring test: filter "abc" matches "XABCY". An empty filter
            // matches anything, while a null value fails any non-empty filter.
            return string.IsNullOrEmpty(filter) || (value != null && value.IndexOf(filter, StringComparison.OrdinalIgnoreCase) > -1);
        }

        private void filter_TextChanged(object sender, EventArgs e) { redraw(); }

        private void select_btn_Click(object sender, EventArgs e)
        {
            if (contacts_lv.SelectedItems.Count < 1) return;
            InventoryClass c = (InventoryClass)contacts_lv.SelectedItems[0].Tag;
            // DialogResult is set before the handler runs, so a modal caller still sees OK after
            // Close.
            DialogResult = DialogResult.OK;
            // The item goes as sender; eye type is always BOTH and the product type is its default
            // value.
            if (eh != null) eh(c, new searchEventArgs(searchEventArgs.eyeType.BOTH, default(CLProduct.ProductType), tag));
            Close();
        }

        private void InitializeComponent()
        {
            this.manu_tb = new TextBox();
            this.name_tb = new TextBox();
            this.contacts_lv = new ListView();
            this.select_btn = new Button();
            this.cancel_btn = new Button();
            Label filter_lbl = new Label();
            this.SuspendLayout();
            filter_lbl.Text = "Manufacturer / Name";
            filter_lbl.Location = new System.Drawing.Point(12, 12);
            filter_lbl.AutoSize = true;
            this.manu_tb.Location = new System.Drawing.Point(12, 31);
            this.manu_tb.Size = new System.Drawing.Size(200, 20);
            this.name_tb.Location = new System.Drawing.Point(218, 31);
            this.name_tb.Size = new System.Drawing.Size(200, 20);
            this.manu_tb.TextChanged += new EventHandler(this.filter_TextChanged);
            this.name_tb.TextChanged += new EventHandler(this.filter_TextChanged);
            this.contacts_lv.View = View.Details;
            this.contacts_lv.FullRowSelect = true;
            this.contacts_lv.MultiSelect = false;
            this.contacts_lv.Columns.Add("Manufacturer", 160);
            this.contacts_lv.Columns.Add("Name", 180);
            this.contacts_lv.Columns.Add("UPC", 100);
            this.contacts_lv.Columns.Add("Qty", 40);
            this.contacts_lv.Location = new System.Drawing.Point(12, 58);
            this.contacts_lv.Size = new System.Drawing.Size(500, 260);
            this.contacts_lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.contacts_lv.DoubleClick += new EventHandler(this.select_btn_Click);
            this.select_btn.Text = "Select";
            this.select_btn.Location = new System.Drawing.Point(356, 328);
            this.select_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.select_btn.Click += new EventHandler(this.select_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(437, 328);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(524, 363);
            this.Controls.AddRange(new Control[] { filter_lbl, this.manu_tb, this.name_tb, this.contacts_lv, this.select_btn, this.cancel_btn });
            this.CancelButton = this.cancel_btn;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Find Contact Lens";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
