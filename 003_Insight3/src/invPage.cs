/*
 * Shows the stock in three tabbed lists (frames, contact lenses, misc items) and logs transactions
 * for the chosen row. reload fills each tab's ListView from admin and keeps the item in each row's
 * Tag, where selected() reads it back from the visible tab. Receive and Remove both go through
 * trans with +1 or -1, which opens the matching transaction dialog and reloads after OK. History
 * opens the transaction report for the chosen row or, with none chosen, for the shown tab's item
 * type. The tab order, the arrays in reload and types must stay aligned index for index.
 */
using System;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Frame = ImportZenvedexUPCCD.Frame;

namespace Insight3
{
    /// <summary>
    /// The Inventory tab: the frames, contact lenses and misc items in stock, each with its
    /// quantity; Receive and Remove log a transaction for the chosen item and change its stock,
    /// History lists the transactions of the chosen item (or of all items of the list shown).
    /// </summary>
    public class invPage : mainPage_win
    {
        private TabControl lists;
        /// <summary>
        /// Indexed by lists.SelectedIndex, so its order must match the tab names built in the
        /// constructor and the arrays read in reload.
        /// </summary>
        private static readonly InventoryItemType[] types = { InventoryItemType.Frame, InventoryItemType.Contact, InventoryItemType.Misc };

        public invPage(NORMETOAdmin _admin, MenuHolder _mh) : base(_admin, _mh)
        {
            lists = new TabControl();
            lists.Dock = DockStyle.Fill;
            foreach (string name in new[] { "Frames", "Contacts", "Misc Items" })
            {
                // MultiSelect is off, so selected() only ever has one row to read.
                ListView lv = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Dock = DockStyle.Fill };
                lv.Columns.Add("UPC", 140);
                lv.Columns.Add("Manufacturer", 180);
                lv.Columns.Add("Name", 240);
                // The column order must match the order of the subitem texts built in reload.
                lv.Columns.Add("Quantity", 80);
                TabPage tp = new TabPage(name);
                tp.Controls.Add(lv);
                lists.TabPages.Add(tp);
            }
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            Button receive = new Button { Text = "Receive" }, remove = new Button { Text = "Remove" }, history = new Button { Text = "History" };
            // The sign tells trans whether one unit is added or taken away.
            receive.Click += (s, e) => trans(1);
            remove.Click += (s, e) => trans(-1);
            history.Click += history_Click;
            buttons.Controls.AddRange(new Control[] { receive, remove, history });
            // The Fill list is added before the Top panel because WinForms docks the last-added
            // control first, which leaves the list the space under the buttons.
            Controls.Add(lists);
            Controls.Add(buttons);
            reload();
        }

        public override void reload()
        {
            // Element i fills tab i, so this array follows the Frames, Contacts, Misc Items order.
            InventoryClass[][] items = { admin.getAllFrames(false), admin.getAllContacts(), admin.getAllInventoryItems(InventoryItemType.Misc) };
            for (int i = 0; i < items.Length; i++)
            {
                ListView lv = (ListView)lists.TabPages[i].Controls[0];
                lv.Items.Clear();
                // A null array from admin shows as an empty tab.
                foreach (InventoryClass ic in items[i] ?? new InventoryClass[0])
                    lv.Items.Add(new ListViewItem(new[] { ic.UpcNum.ToString(), ic.manufacturer, ic.Name, ic.getQuant().ToString() }) { Tag = ic });
            }
        }

        private InventoryClass selected()
        {
            // Only the visible tab is read, so a row chosen on another tab is ignored.
            ListView lv = (ListView)lists.SelectedTab.Controls[0];
            return lv.SelectedItems.Count == 0 ? null : (InventoryClass)lv.SelectedItems[0].Tag;
        }

        /// <summary>Receive (1) or Remove (-1) the chosen item through the transaction dialog, which stores the new stock.</summary>
        private void trans(int quantity)
        {
            InventoryClass item = selected();
            if (item == null) return;
            // With no current employee, the transaction is recorded for employee 0.
            int empid = admin.currentEmp == null ? 0 : admin.currentEmp.empid;
            invPage_trans form;
            // Frames and contacts each get their own dialog factory; any other item goes to the
            // misc one.
            if (item is Frame) form = invPage_trans.frameTrans(admin, (Frame)item, quantity, empid, DateTime.Today, 0, 0, "", 0, null);
            else if (item is Contact) form = invPage_trans.contactTrans(admin, (Contact)item, quantity, empid, DateTime.Today, 0, 0, "", 0, null);
            else form = invPage_trans.miscTrans(admin, item, quantity, empid, DateTime.Today, 0, 0, "", 0, null);
            // This is set before the dialog is shown, so that saving in it updates the stock as
            // well as logging the transaction.
            form.storeQuantity = true;
            // Only OK reloads, so the list shows the new quantity; Cancel leaves the lists as they
            // were.
            if (form.ShowDialog(this) == DialogResult.OK) reload();
        }

        private void history_Click(object sender, EventArgs e)
        {
            InventoryClass item = selected();
            if (item != null) new repPage_invTrans_upc(admin, item, null).Show();
            else new repPage_invTrans_upc(admin, null, null, null, types[lists.SelectedIndex]).Show();
        }
    }
}
