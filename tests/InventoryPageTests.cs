/*
 * Creates a frame, a contact and a misc item with consecutive UPCs, opens the main window's
 * inventory tab and walks the three lists. On each list it receives 3 and removes 1 of the item
 * through the transaction dialog. It checks that the list shows 2 in stock and that History shows
 * two transactions. The dialog is filled by a timer armed just before each button click.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;
using Frame = ImportZenvedexUPCCD.Frame;

namespace Crystal.Tests
{
    // Inventory tab (MainPage's tab 4, invPage): on each of its lists (frames, contacts, misc items) an item is received
    // (3) and removed (1) through the transaction dialog its Receive/Remove buttons open; the list shows 2 in stock and
    // History (repPage_invTrans_upc) lists the item's two transactions.
    public class InventoryPageTests
    {
        /// <summary>
        /// The timer is started before the button is clicked. It checks every 100 ms until the
        /// transaction dialog is open and visible, then stops itself, sets the quantity and clicks
        /// Save, so it handles exactly one dialog.
        /// </summary>
        static void saveDialog(decimal quantity)
        {
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                invPage_trans trans = Application.OpenForms.OfType<invPage_trans>().FirstOrDefault();
                // Ticks that come before the dialog is shown do nothing and leave the timer
                // running.
                if (trans == null || !trans.Visible) return;
                t.Stop();
                ((NumericUpDown)trans.Controls.Find("numericUpDown1", true).Single()).Value = quantity;
                ((Button)trans.Controls.Find("btnSave", true).Single()).PerformClick();
            };
            t.Start();
        }

        [Fact]
        public void ItemsReceivedAndRemovedOnEachListShowTheirStockAndHistory()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            Assert.True(admin.updateComp(comp));
            // All five inventory settings are switched off before the page is built.
            admin.writeInventorySettings(new InventorySettings(false, false, false, false, false));
            // The ticks modulo 100000000000 give a UPC of at most 11 digits that differs between
            // runs; the three items take upc, upc+1 and upc+2.
            long upc = DateTime.Now.Ticks % 100000000000L;
            Assert.True(admin.createFrame(new Frame(upc) { manufacturer = "Lindberg", name = "Air Titanium" }));
            Assert.True(admin.createInventoryItem(new Contact(0, 0, upc + 1, CNIcomponent.makexml("CooperVision", "a") + CNIcomponent.makexml("Biofinity", "c"), InventoryItemType.Contact)));
            Assert.True(admin.createInventoryItem(new InventoryClass(0, 0, upc + 2, CNIcomponent.makexml("Bausch", "a") + CNIcomponent.makexml("Lens cloth", "c"), InventoryItemType.Misc)));

            MainPage mp = new MainPage(admin);
            mp.Show();
            TabControl tabs = mp.Controls.OfType<TabControl>().Single();
            tabs.SelectedIndex = 4;
            Insight3.invPage page = (Insight3.invPage)tabs.TabPages[4].Controls[0];
            // A stock transaction is logged under a signed-in employee: the office's regular employee (no row) is refused.
            Employee clerk = new Employee { first = "Stock", last = "Clerk" + upc, active = true };
            Assert.True(admin.createEmp(clerk, false));
            // Setting currentEmp to the new clerk makes it the employee under whom the dialogs'
            // transactions are saved.
            admin.currentEmp = admin.getAllEmps(true).Single(e => e.last == clerk.last);
            TabControl lists = page.Controls.OfType<TabControl>().Single();
            Func<string, Button> button = text => page.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == text);
            // The index i selects both the list tab and the item upc+i, so list 0 holds the frame,
            // list 1 the contact and list 2 the misc item.
            for (int i = 0; i < 3; i++)
            {
                lists.SelectedIndex = i;
                ListView lv = (ListView)lists.TabPages[i].Controls[0];
                // The row is found again on each call instead of being held across the clicks.
                Func<ListViewItem> row = () => lv.Items.Cast<ListViewItem>().Single(r => r.Text == (upc + i).ToString());
                row().Selected = true;
                saveDialog(3);
                button("Receive").PerformClick();
                row().Selected = true;
                saveDialog(1);
                button("Remove").PerformClick();
                // Sub-item 3 is the stock column: receiving 3 and removing 1 leaves 2.
                Assert.Equal("2", row().SubItems[3].Text);

                row().Selected = true;
                button("History").PerformClick();
                repPage_invTrans_upc history = Application.OpenForms.OfType<repPage_invTrans_upc>().Single();
                DataGridView grid = (DataGridView)history.Controls.Find("dgvTrans", true).Single();
                // The History grid is polled for up to 20 seconds, pumping messages, until both
                // transactions are listed.
                DateTime until = DateTime.Now.AddSeconds(20);
                while (grid.Rows.Count < 2 && DateTime.Now < until) Application.DoEvents();
                Assert.Equal(2, grid.Rows.Count);
                history.Dispose();
            }
            mp.Dispose();
        }
    }
}
