/*
 * Lists the office's employees and shows the chosen one's settings in fields built by add, each
 * placed under the last and wired to mark the shown employee as changed when edited. Choosing
 * another employee first copies edits back through applyEmp. It then fills the fields with loading
 * set, so the filling marks nothing. Save copies the shown employee's edits, creates or updates
 * every employee in changed and reloads the list, which drops all pending tracking.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using Callaren;

namespace Insight3
{
    /// <summary>
    /// Admin > Employees: the office's employees on the left; the chosen one's name, log-in
    /// (password, two-factor code), rights (tabs, master admin), time clock and auto log-off on
    /// the right. New adds an employee; Save stores the employees changed (createEmp/updateEmp).
    /// </summary>
    public class adminPage_emp : AdminUserControl
    {
        public NORMETOAdmin admin;
        private ListBox empList;
        private Panel fields;
        private TextBox first, last, password, secretKey;
        private CheckBox active, masterAdmin, require2Factor, timeClockUser, disableTimeClockNotification;
        private CheckedListBox tabs;
        private NumericUpDown customLogoutTime;
        /// <summary>
        /// The employee whose values the fields hold; null while they are being filled or when none
        /// is chosen.
        /// </summary>
        private Employee shown;
        private bool loading;
        /// <summary>
        /// Employees edited since the last reload, new and existing, each listed once.
        /// </summary>
        private List<Employee> changed = new List<Employee>();
        /// <summary>
        /// Top of the next field add places; each call moves it down 28 pixels.
        /// </summary>
        private int y = 8;

        // The main window's tabs, numbered as the rights list numbers them (0-7).
        private static readonly string[] tabNames = { "Patients", "Billing", "Reminders", "Schedule", "Inventory", "Reports", "Records", "Admin" };

        public adminPage_emp(NORMETOAdmin _admin)
        {
            admin = _admin;
            empList = new ListBox();
            empList.Dock = DockStyle.Left;
            empList.Width = 200;
            empList.SelectedIndexChanged += (s, e) => showEmp(empList.SelectedItem as Employee);
            fields = new Panel();
            fields.Dock = DockStyle.Fill;
            fields.AutoScroll = true;
            Button newButton = add(new Button(), null);
            newButton.Text = "New";
            // Selecting the new entry runs showEmp, which sets shown; checking Active afterwards
            // goes through the edit handler, so the new employee lands in changed when the box was
            // unchecked.
            newButton.Click += (s, e) => { empList.Items.Add(new Employee()); empList.SelectedIndex = empList.Items.Count - 1; active.Checked = true; };
            first = add(new TextBox(), "First name");
            last = add(new TextBox(), "Last name");
            active = add(new CheckBox(), "Active");
            password = add(new TextBox(), "Password");
            password.UseSystemPasswordChar = true;
            require2Factor = add(new CheckBox(), "Require two-factor code");
            secretKey = add(new TextBox(), "Two-factor secret");
            masterAdmin = add(new CheckBox(), "Master Admin");
            tabs = add(new CheckedListBox(), "Tabs");
            tabs.Items.AddRange(tabNames);
            tabs.CheckOnClick = true;
            tabs.Height = 130;
            // The tab list is 130 high but add moved y by only 28; the extra 110 puts the next
            // field below it.
            y += 110;
            timeClockUser = add(new CheckBox(), "TimeClock user");
            disableTimeClockNotification = add(new CheckBox(), "Disable TimeClock on Sign In/Out");
            customLogoutTime = add(new NumericUpDown(), "Auto log-off (seconds, 0: the office's)");
            // 86400 seconds is one day.
            customLogoutTime.Maximum = 86400;
            this.Controls.Add(fields);
            this.Controls.Add(empList);
            reload();
            savable = true;
        }

        /// <summary>Places c under the last field, with its label on the left, and marks the shown employee changed when it is edited.</summary>
        private T add<T>(T c, string label) where T : Control
        {
            if (label != null)
            {
                Label l = new Label();
                l.Text = label;
                l.SetBounds(10, y + 3, 220, 20);
                fields.Controls.Add(l);
            }
            c.SetBounds(240, y, 200, 22);
            y += 28;
            // Edits made while loading or with nobody shown are ignored, and Contains keeps each
            // employee in changed only once.
            EventHandler edited = (s, e) => { if (!loading && shown != null && !changed.Contains(shown)) changed.Add(shown); };
            c.TextChanged += edited;
            if (c is CheckBox box) box.CheckedChanged += edited;
            if (c is CheckedListBox list) list.ItemCheck += (s, e) => edited(s, e);
            if (c is NumericUpDown number) number.ValueChanged += edited;
            fields.Controls.Add(c);
            return c;
        }

        private void showEmp(Employee emp)
        {
            // Copies edits of the employee shown so far before its fields are overwritten.
            applyEmp();
            shown = null;
            if (emp == null) return;
            loading = true;
            first.Text = emp.first;
            last.Text = emp.last;
            active.Checked = emp.active;
            password.Text = emp.password;
            require2Factor.Checked = emp.require2Factor;
            secretKey.Text = emp.secretKey;
            masterAdmin.Checked = emp.master_admin;
            for (int i = 0; i < tabs.Items.Count; i++)
                tabs.SetItemChecked(i, Array.IndexOf(emp.getTabs(), i) >= 0);
            timeClockUser.Checked = emp.enableUserTimeClock;
            disableTimeClockNotification.Checked = emp.disableTimeClockNotification;
            // Clamps the stored value into 0 to 86400, since NumericUpDown throws when Value is
            // set outside its range.
            customLogoutTime.Value = Math.Max(0, Math.Min(86400, emp.customLogoutTime));
            loading = false;
            shown = emp;
        }

        /// <summary>Copies the fields into the shown employee when they were edited.</summary>
        private void applyEmp()
        {
            Employee emp = shown;
            // Employees not edited keep their stored values untouched.
            if (emp == null || !changed.Contains(emp)) return;
            emp.first = first.Text;
            emp.last = last.Text;
            emp.active = active.Checked;
            emp.password = password.Text;
            emp.require2Factor = require2Factor.Checked;
            emp.secretKey = secretKey.Text;
            emp.master_admin = masterAdmin.Checked;
            List<string> t = new List<string>();
            foreach (int i in tabs.CheckedIndices) t.Add(i.ToString());
            // Rights numbered past the tabs (set elsewhere) stay as they were.
            foreach (int i in emp.getTabs()) if (i >= tabs.Items.Count) t.Add(i.ToString());
            emp.tabs = string.Join(",", t);
            emp.enableUserTimeClock = timeClockUser.Checked;
            emp.disableTimeClockNotification = disableTimeClockNotification.Checked;
            emp.customLogoutTime = (int)customLogoutTime.Value;
        }

        public override bool save()
        {
            applyEmp();
            bool ok = true;
            foreach (Employee emp in changed)
                ok &= emp.empid == 0 ? admin.createEmp(emp) : admin.updateEmp(emp);
            reload();
            return ok;
        }

        public override void reload()
        {
            // Clearing shown first means the selection change raised by clearing the list does not
            // copy the fields into the previous employee.
            shown = null;
            changed.Clear();
            empList.Items.Clear();
            empList.Items.AddRange(admin.getAllEmps(false));
            if (empList.Items.Count > 0) empList.SelectedIndex = 0;
        }
    }
}
