/*
 * Builds a list of reminders when it is constructed. It fetches them through admin.getRems using
 * acctid and searchText, adds one row per reminder tagged with the Reminder itself, and then
 * records a view in the audit log. Double-clicking a row forwards that Reminder to the callback
 * passed in. Unlike viewRem, the constructor does not show the form, so the caller must.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Lists the tasks of a patient (acctid, or every patient for -1) whose text holds searchText
    /// (all of them for null). Double-clicking a row hands its Reminder to viewReminder as sender.
    /// </summary>
    public class viewTasks : Form
    {
        private NORMETOAdmin admin;
        private EventHandler viewReminder;
        private ListView listView1;

        public viewTasks(NORMETOAdmin _admin, int acctid, string searchText, EventHandler _viewReminder, string type)
        {
            admin = _admin;
            viewReminder = _viewReminder;
            // A null or empty type gives the title "Tasks".
            this.Text = string.IsNullOrEmpty(type) ? "Tasks" : type;
            this.Size = new Size(640, 400);
            this.StartPosition = FormStartPosition.CenterParent;

            listView1 = new ListView();
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.Dock = DockStyle.Fill;
            listView1.Columns.Add("Date", 90);
            listView1.Columns.Add("Due", 90);
            listView1.Columns.Add("Signed Off", 90);
            listView1.Columns.Add("Task", 340);
            listView1.DoubleClick += listView1_DoubleClick;
            this.Controls.Add(listView1);

            // getRems fills this wrapper, which is later passed to convertAndAdd2 to describe the
            // audited view.
            AuditLog_RecordAction.AddWrapper alAddWrap;
            Reminder[] rems = admin.getRems(acctid, searchText, out alAddWrap);
            if (rems != null)
            {
                foreach (Reminder r in rems)
                {
                    ListViewItem lvi = new ListViewItem(new string[] { NORMETOAdmin.displayDate(r.day), NORMETOAdmin.displayDate(r.duedate), NORMETOAdmin.displayDate(r.signoff), r.text });
                    // The row keeps the Reminder object so the double-click can pass it on
                    // directly.
                    lvi.Tag = r;
                    listView1.Items.Add(lvi);
                }
                // The audit entry is written only when getRems returned an array, after all rows
                // are added. An empty array still records it.
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected or no callback was given. The original event
            // args are passed through unchanged.
            if (listView1.SelectedItems.Count > 0 && viewReminder != null)
                viewReminder(listView1.SelectedItems[0].Tag, e);
        }
    }
}
