/*
 * Shows a patient's prescription records, spectacle orders and contact lens orders in three list
 * views, and passes an opened order back to the caller. The constructor fills the lists from the
 * arrays it is given, writes three view entries to the audit log and then shows the window itself.
 * Only the two order lists respond to a double-click. Their rows carry an RXpopup naming the order
 * kind and id, which order_DoubleClick passes to the caller's handler as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// What the Rx history window hands to its caller when an order is opened: the kind of order
    /// and its id.
    /// </summary>
    public class RXpopup
    {
        public enum type { Spectacle, Contact }

        /// <summary>
        /// The order kind, which tells the caller which id space coid belongs to.
        /// </summary>
        public type t;
        public int coid;

        public RXpopup(type t, int coid)
        {
            this.t = t;
            this.coid = coid;
        }
    }

    /// <summary>
    /// The patient's Rx history: the records with a prescription (date, doctor), the spectacle
    /// orders and the contact lens orders. Double-clicking an order hands it to the caller's
    /// handler as an RXpopup.
    /// </summary>
    public class recPage_rxHis : Form
    {
        private EventHandler eh;
        private ListView rxLV, framesLV, contactsLV;

        public recPage_rxHis(MedComp[] rxs, Employee[] doctors, FramePageData[] frames, ContactOrder[] orders, EventHandler eh,
            AuditLog_RecordAction.AddWrapper alAddWrapRx, AuditLog_RecordAction.AddWrapper alAddWrapFrames, AuditLog_RecordAction.AddWrapper alAddWrapOrders)
        {
            this.eh = eh;
            InitializeComponent();
            if (rxs != null)
                foreach (MedComp mc in rxs)
                {
                    string doctor = string.Empty;
                    if (doctors != null)
                        foreach (Employee d in doctors)
                            if (d != null && d.empid == mc.empid) doctor = d.ToString();
                    rxLV.Items.Add(new ListViewItem(new string[] { NORMETOAdmin.displayDate(mc.startDateTime), doctor }));
                }
            if (frames != null)
                foreach (FramePageData f in frames)
                    framesLV.Items.Add(new ListViewItem(new string[] { NORMETOAdmin.displayDate(f.day), f.status, NORMETOAdmin.displayDate(f.dispday) }) { Tag = new RXpopup(RXpopup.type.Spectacle, f.fpid) });
            if (orders != null)
                foreach (ContactOrder o in orders)
                    if (!o.deleted)
                        contactsLV.Items.Add(new ListViewItem(new string[] { NORMETOAdmin.displayDate(o.orderDt), o.status, NORMETOAdmin.displayDate(o.dispensedDate) }) { Tag = new RXpopup(RXpopup.type.Contact, o.fpid) });
            // The view entries are logged after the lists are filled, whether or not any list
            // received rows.
            AuditLog_RecordAction.convertAndAdd(alAddWrapRx, NORMETOAdmin.DataActionType.View, "Displaying Rx History", null);
            AuditLog_RecordAction.convertAndAdd(alAddWrapFrames, NORMETOAdmin.DataActionType.View, "Displaying Spectacle Orders in Rx History", null);
            AuditLog_RecordAction.convertAndAdd(alAddWrapOrders, NORMETOAdmin.DataActionType.View, "Displaying Contact Lens Orders in Rx History", null);
            Show();
        }

        private void order_DoubleClick(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            // Prescription rows have no Tag, and only the two order lists are wired to this
            // handler.
            if (lv.SelectedItems.Count < 1 || !(lv.SelectedItems[0].Tag is RXpopup)) return;
            if (eh != null) eh(lv.SelectedItems[0].Tag, EventArgs.Empty);
        }

        /// <summary>
        /// Places a title label at top and a 460 by 120 list 18 pixels below it. The tops 10, 155
        /// and 300 used below end each list at 148, 293 and 438, leaving 7 pixels before the next
        /// title.
        /// </summary>
        private static ListView makeList(string title, int top, Control parent, params string[] columns)
        {
            Label l = new Label();
            l.Text = title;
            l.AutoSize = true;
            l.Location = new Point(12, top);
            ListView lv = new ListView();
            lv.View = View.Details;
            lv.FullRowSelect = true;
            lv.MultiSelect = false;
            lv.Location = new Point(12, top + 18);
            lv.Size = new Size(460, 120);
            // Every column is 150 pixels wide, so a three-column list uses 450 of its 460 pixels.
            foreach (string c in columns) lv.Columns.Add(c, 150);
            parent.Controls.Add(l);
            parent.Controls.Add(lv);
            return lv;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Rx History";
            rxLV = makeList("Prescriptions", 10, this, "Date", "Doctor");
            framesLV = makeList("Spectacle Orders", 155, this, "Ordered", "Status", "Dispensed");
            contactsLV = makeList("Contact Lens Orders", 300, this, "Ordered", "Status", "Dispensed");
            framesLV.DoubleClick += new EventHandler(order_DoubleClick);
            contactsLV.DoubleClick += new EventHandler(order_DoubleClick);
            ClientSize = new Size(484, 450);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
