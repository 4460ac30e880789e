/*
 * Shows a modal checklist of an inventory product's items and returns the checked ones.
 * selectItems loads the items, builds the form, and reads selected only when the dialog ends with
 * OK. The OK handler is the only place selected is filled, so a cancel leaves it null. quantity is
 * clamped to the number of items, and with exact set the OK check demands exactly that many.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Picks the individual stock items of an inventory product that a transaction takes.
    /// </summary>
    public class invPage_edit_items : Form
    {
        private int quantity;
        private bool exact;
        /// <summary>
        /// Stays null until OK passes its check.
        /// </summary>
        private List<InventoryObject> selected;

        private Label info_lbl;
        private ListView items_lv;
        private Button ok_btn;
        private Button cancel_btn;

        /// <summary>
        /// Lists the product's items of the given status for the user to check. With exact set,
        /// OK needs quantity items checked (or all there are, when fewer). Returns the checked
        /// items, or null when the user cancels.
        /// </summary>
        public static List<InventoryObject> selectItems(NORMETOAdmin admin, InventoryClass item, int quantity, InventoryItemStatus status, bool exact)
        {
            // A null product gives an empty list, so the dialog still opens with no rows.
            List<InventoryObject> items = item == null ? null : admin.getInventoryItems(item, status);
            // The using block disposes the form after its result has been read.
            using (invPage_edit_items f = new invPage_edit_items(items ?? new List<InventoryObject>(), quantity, exact))
            {
                if (f.ShowDialog() != DialogResult.OK) return null;
                return f.selected;
            }
        }

        private invPage_edit_items(List<InventoryObject> items, int quantity, bool exact)
        {
            // Clamped so exact mode can always be met: asking for 5 when 3 items exist requires
            // all 3 to be checked.
            this.quantity = Math.Min(quantity, items.Count);
            this.exact = exact;
            InitializeComponent();
            info_lbl.Text = "Select " + quantity + " item(s):";
            foreach (InventoryObject o in items)
            {
                ListViewItem li = new ListViewItem(new string[] { o.ItemID.ToString(), o.RFID, o.ShelfDate.ToString("d"), o.WarrantyDate.ToString("d"), o.Status.ToString() });
                li.Tag = o;
                items_lv.Items.Add(li);
            }
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            // Without exact, any count is accepted, including none, which returns an empty list
            // rather than null.
            if (exact && items_lv.CheckedItems.Count != quantity)
            {
                MessageBox.Show("Please select " + quantity + " item(s).");
                return;
            }
            selected = new List<InventoryObject>();
            foreach (ListViewItem li in items_lv.CheckedItems)
                selected.Add((InventoryObject)li.Tag);
            // Setting DialogResult on a modal form closes it and lets ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.info_lbl = new Label();
            this.items_lv = new ListView();
            this.ok_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.info_lbl.Location = new System.Drawing.Point(12, 9);
            this.info_lbl.AutoSize = true;
            this.items_lv.View = View.Details;
            this.items_lv.CheckBoxes = true;
            this.items_lv.FullRowSelect = true;
            this.items_lv.Columns.Add("Item", 80);
            this.items_lv.Columns.Add("RFID", 140);
            this.items_lv.Columns.Add("Shelf Date", 90);
            this.items_lv.Columns.Add("Warranty Date", 90);
            this.items_lv.Columns.Add("Status", 90);
            this.items_lv.Location = new System.Drawing.Point(12, 30);
            this.items_lv.Size = new System.Drawing.Size(500, 280);
            this.items_lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ok_btn.Text = "OK";
            this.ok_btn.Location = new System.Drawing.Point(356, 320);
            this.ok_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(437, 320);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(524, 355);
            this.Controls.AddRange(new Control[] { this.info_lbl, this.items_lv, this.ok_btn, this.cancel_btn });
            this.CancelButton = this.cancel_btn;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Items";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
