/*
 * Lets the user pick a frame by UPC, either typed or taken from a list of frames filtered by
 * manufacturer, collection and name. The constructor loads the frames, builds the controls, fills
 * the list and then shows the form. When the form is modal, the constructor returns only after the
 * dialog closes. Each change to a filter box rebuilds the list. Double-clicking a row copies its
 * UPC into textBox1 and runs the OK path, which calls the caller's handler only when textBox1 is
 * not empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Frame look-up by UPC, or picked from the frame list filtered by manufacturer, collection
    /// and name. OK hands button1 (whose parent is this form) to the caller's handler, which
    /// reads the UPC from textBox1.
    /// </summary>
    public class findFrame : Form
    {
        private NORMETOAdmin admin;
        /// <summary>
        /// The caller's handler; OK calls it with button1 as sender.
        /// </summary>
        private EventHandler eh;
        /// <summary>
        /// The full set that redraw filters on each call; if it is null, the list stays empty.
        /// </summary>
        private InventoryClass[] frames;
        /// <summary>
        /// Set only by lookInInventory and never cleared, so once set it hides out-of-stock rows
        /// for the rest of the form's life.
        /// </summary>
        private bool inventoryOnly = false;

        public TextBox textBox1;
        public Button button1;
        public Button button2;
        private TextBox manu_tb;
        private TextBox coll_tb;
        private TextBox name_tb;
        private ListView frames_lv;

        /// <summary>
        /// Searches all inventory frames and shows the form modeless with no owner.
        /// </summary>
        public findFrame(NORMETOAdmin admin, EventHandler eh)
            : this(admin, eh, null, false, null) { }

        /// <summary>
        /// frames null searches all frames of the inventory; shown at once, as a dialog of owner
        /// when modal is set.
        /// </summary>
        public findFrame(NORMETOAdmin admin, EventHandler eh, InventoryClass[] frames, bool modal, IWin32Window owner)
        {
            this.admin = admin;
            this.eh = eh;
            this.frames = frames ?? admin.getAllInventoryItems(InventoryItemType.Frame);
            // Must run before redraw, which reads frames_lv and the three filter boxes.
            InitializeComponent();
            redraw();
            if (modal) ShowDialog(owner); else Show(owner);
        }

        /// <summary>
        /// Setting Text raises TextChanged, which is wired to filter_TextChanged, so each of these
        /// setters rebuilds the list.
        /// </summary>
        public void setManu(string manufacturer) { manu_tb.Text = manufacturer; }
        public void setCollection(string collection) { coll_tb.Text = collection; }
        public void setName(string name) { name_tb.Text = name; }

        /// <summary>
        /// Lists only the frames in stock.
        /// </summary>
        public void lookInInventory()
        {
            inventoryOnly = true;
            redraw();
        }

        private void redraw()
        {
            // Clearing comes first, so a null frames array leaves an empty list.
            frames_lv.Items.Clear();
            if (frames == null) return;
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (InventoryClass f in frames)
            {
                // A frame is shown only if all three filters match. Example: with only the name
                // filter "abc" set, a frame named "XABCY" passes and one named "XAB" does not.
                if (!matches(f.manufacturer, manu_tb.Text) || !matches(f.collection, coll_tb.Text) || !matches(f.name, name_tb.Text)) continue;
                // The same getQuant(0) value fills the Qty column; zero or below counts as out of
                // stock.
                if (inventoryOnly && f.getQuant(0) <= 0) continue;
                // The cells follow the column order set in InitializeComponent.
                ListViewItem li = new ListViewItem(new string[] { f.manufacturer, f.collection, f.name, f.UpcNum.ToString(), f.getQuant(0).ToString() });
                // The Tag holds the frame so that a double-click can read its UPC.
                li.Tag = f;
                items.Add(li);
            }
            frames_lv.Items.AddRange(items.ToArray());
        }

        private static bool matches(string value, string filter)
        {
            // A null or empty filter matches anything; a null value fails any other filter. The
            // test is a case-insensitive substring search, so "abc" in "XABCY" is found at index 1
            // and matches.
            return string.IsNullOrEmpty(filter) || (value != null && value.IndexOf(filter, StringComparison.OrdinalIgnoreCase) > -1);
        }

        private void filter_TextChanged(object sender, EventArgs e) { redraw(); }

        private void frames_lv_DoubleClick(object sender, EventArgs e)
        {
            if (frames_lv.SelectedItems.Count < 1) return;
            textBox1.Text = ((InventoryClass)frames_lv.SelectedItems[0].Tag).UpcNum.ToString();
            // Goes through button1_Click, so a double-click gets the same empty check and handler
            // call as OK.
            button1_Click(button1, e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBox1.Text)) return;
            // The form is not closed here; it stays open until the handler or Cancel closes it.
            if (eh != null) eh(button1, e);
        }

        private void button2_Click(object sender, EventArgs e) { Close(); }

        /// <summary>
        /// AcceptButton makes Enter run OK, and CancelButton makes Esc run Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.manu_tb = new TextBox();
            this.coll_tb = new TextBox();
            this.name_tb = new TextBox();
            this.frames_lv = new ListView();
            Label upc_lbl = new Label();
            Label filter_lbl = new Label();
            this.SuspendLayout();
            upc_lbl.Text = "UPC";
            upc_lbl.Location = new System.Drawing.Point(12, 15);
            upc_lbl.AutoSize = true;
            this.textBox1.Location = new System.Drawing.Point(80, 12);
            this.textBox1.Size = new System.Drawing.Size(200, 20);
            filter_lbl.Text = "Manufacturer / Collection / Name";
            filter_lbl.Location = new System.Drawing.Point(12, 45);
            filter_lbl.AutoSize = true;
            this.manu_tb.Location = new System.Drawing.Point(12, 64);
            this.manu_tb.Size = new System.Drawing.Size(170, 20);
            this.coll_tb.Location = new System.Drawing.Point(188, 64);
            this.coll_tb.Size = new System.Drawing.Size(170, 20);
            this.name_tb.Location = new System.Drawing.Point(364, 64);
            this.name_tb.Size = new System.Drawing.Size(170, 20);
            this.manu_tb.TextChanged += new EventHandler(this.filter_TextChanged);
            this.coll_tb.TextChanged += new EventHandler(this.filter_TextChanged);
            this.name_tb.TextChanged += new EventHandler(this.filter_TextChanged);
            this.frames_lv.View = View.Details;
            this.frames_lv.FullRowSelect = true;
            this.frames_lv.MultiSelect = false;
            this.frames_lv.Columns.Add("Manufacturer", 150);
            this.frames_lv.Columns.Add("Collection", 120);
            this.frames_lv.Columns.Add("Name", 120);
            this.frames_lv.Columns.Add("UPC", 100);
            this.frames_lv.Columns.Add("Qty", 40);
            this.frames_lv.Location = new System.Drawing.Point(12, 92);
            this.frames_lv.Size = new System.Drawing.Size(540, 260);
            this.frames_lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.frames_lv.DoubleClick += new EventHandler(this.frames_lv_DoubleClick);
            this.button1.Text = "OK";
            this.button1.Location = new System.Drawing.Point(396, 362);
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Text = "Cancel";
            this.button2.Location = new System.Drawing.Point(477, 362);
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.ClientSize = new System.Drawing.Size(564, 397);
            this.Controls.AddRange(new Control[] { upc_lbl, this.textBox1, filter_lbl, this.manu_tb, this.coll_tb, this.name_tb, this.frames_lv, this.button1, this.button2 });
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Find Frame";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
