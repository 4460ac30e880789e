using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Callaren;
using Callaren.DirectMail_Base_UI;
using Callaren.StatusBar;
using Insight3;
using normeto.libs;
using normeto.libs.DirectMail_Base;
using normeto.libs.Messaging;
using normeto.opti.utilities;

namespace Crystal
{
    /// <summary>
    /// The main window: one tab a page, in the order of the rights list (Patients, Billing,
    /// Reminders, Schedule, Inventory, Reports, Records, Admin). A page is built when its tab is
    /// first shown, for the patient chosen last. The pages switch tabs through
    /// NORMETOAdmin.loadMainPage and close the current page through NORMETOAdmin.closeMP.
    /// </summary>
    public class MainPage : MenuHolder, IMainPage
    {
        public enum UserStatus { LoggedIn, LoggedOut, Unknown }

        /// <summary>Set by the Rx print pages while they print through the PDF printer.</summary>
        public static bool ignorepdffile;

        public const int PATIENTS = 0, BILLING = 1, REMINDERS = 2, SCHEDULE = 3, INVENTORY = 4, REPORTS = 5, RECORDS = 6, ADMIN = 7;
        private static readonly string[] tabNames = { "Patients", "Billing", "Reminders", "Schedule", "Inventory", "Reports", "Records", "Admin" };

        private NORMETOAdmin admin;
        private TabControl tabControl1;
        private MainPageStatusBar statusBar;
        private mainPage_win[] pages = new mainPage_win[tabNames.Length];
        /// <summary>The top menus each page added when it was built: shown only with its tab.</summary>
        private Dictionary<mainPage_win, List<MenuItem>> pageMenus = new Dictionary<mainPage_win, List<MenuItem>>();
        /// <summary>The patient the Patients, Billing and Records pages show; 0 for none.</summary>
        private int acctid;
        private int invoiceid;
        private DateTime? date;
        private System.Windows.Forms.Timer autoLogOffTimer;
        private DateTime lastInput = DateTime.Now;
        private bool autoLogOffStopped;
        private RALNEDORMessageCheck_TaskData messageCheck;
        private long lastUnreadShown;

        public MainPage(NORMETOAdmin _admin)
        {
            admin = _admin;
            NORMETOAdmin.mainPage = this;
            NORMETOAdmin.mainPageCntrl = this;

            this.Text = "Crystal";
            this.Size = new Size(1024, 768);
            this.StartPosition = FormStartPosition.CenterScreen;

            MenuItem fileMI = new MenuItem("File");
            fileMI.MenuItems.Add(new MenuItem("Save", save_Click, Shortcut.CtrlS));
            fileMI.MenuItems.Add(new MenuItem("Print", print_Click, Shortcut.CtrlP));
            fileMI.MenuItems.Add(new MenuItem("Print Options"));
            fileMI.MenuItems.Add(new MenuItem("Log Off", logOff_Click));
            fileMI.MenuItems.Add(new MenuItem("Exit", close_mainWin));
            AddMenuItem(fileMI);
            AddMenuItem(new MenuItem("Import / Export", new MenuItem[] {
                new MenuItem("Export Patients", (s, e) => new patExport(admin, acctid)),
                new MenuItem("Import Patients", (s, e) => new patExport(admin, false)),
                new MenuItem("Direct Mail", (s, e) => DirectMail_Base_View.show(DirectMail_Base_Message.Mode.DirectMail)),
                new MenuItem("Kno2", (s, e) => DirectMail_Base_View.show(DirectMail_Base_Message.Mode.Kno2)) }));
            AddMenuItem(new MenuItem("Support", new MenuItem[] {
                new MenuItem("Messages", (s, e) => RALNEDORMessageViewer.show(RALNEDORMessageViewer.StartMode.Messages)),
                new MenuItem("Audit Log", (s, e) => AuditLog_Viewer.show()) }));

            tabControl1 = new TabControl();
            tabControl1.Dock = DockStyle.Fill;
            foreach (string name in tabNames)
                tabControl1.TabPages.Add(new TabPage(name));
            tabControl1.Selecting += tabControl1_Selecting;
            tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;

            statusBar = new MainPageStatusBar();
            statusBar.Dock = DockStyle.Bottom;
            this.Controls.Add(tabControl1);
            this.Controls.Add(statusBar);
            statusBar.init();

            admin.loadMainEH = loadMain;
            admin.mpCloseMPEH = closeCurrentPage;
            admin.startAutoLogOffeh = startAutoLogOff;
            admin.stopAutoLogOffeh = stopAutoLogOff;
            admin.mainPageUpdateFromWeb = updateFromWeb;

            autoLogOffTimer = new System.Windows.Forms.Timer();
            autoLogOffTimer.Interval = 1000;
            autoLogOffTimer.Tick += autoLogOffTimer_Tick;
            this.Disposed += (s, e) => autoLogOffTimer.Dispose();
            Application.AddMessageFilter(new InputFilter(this));

            this.Shown += (s, e) => logIn();
        }

        #region login
        /// <summary>
        /// With user-level security each employee signs in with the password stored for him,
        /// followed by his two-factor code when he must give one; otherwise the office works as the
        /// company's regular employee. Cancelling the prompt closes the program.
        /// </summary>
        public bool logIn()
        {
            Employee emp = null;
            Company comp = admin.getComp();
            if (admin.getSecurityAccess() == 1)
            {
                string text = "Please enter your password:";
                while (emp == null)
                {
                    admin_pu pu = admin_pu.find_admin_pu(null, "Log In", text, true, null, false, true, null, true);
                    if (pu.DialogResult != DialogResult.OK) { this.Close(); return false; }
                    emp = checkEmployee(pu.textBox1.Text);
                    pu.Dispose();
                    text = "That password is not valid. Please enter your password:";
                }
                admin.updateEmpLastLoginDateTime(emp.empid);
            }
            else
                emp = new Employee(0, comp.regEmp, true);

            admin.currentEmp = emp;
            statusBar.setStatusLabelText(emp.ToString());
            for (int i = 0; i < tabNames.Length; i++)
                if (!mayOpen(i))
                    tabControl1.TabPages[i].Enabled = false;
            showTimeClock(UserStatus.LoggedIn, emp);
            startAutoLogOff(null, null);
            startMessageCheck();
            tabControl1_SelectedIndexChanged(null, null);
            return true;
        }

        /// <summary>The time-clock prompt, when the office uses the time clock and the employee has not turned it off.</summary>
        private void showTimeClock(UserStatus status, Employee emp)
        {
            if (emp != null && admin.getComp().enableTimeClock && !emp.disableTimeClockNotification)
                timeClockUserNotification.show(status, emp);
        }

        /// <summary>Whether the signed-in employee's rights give him the tab.</summary>
        private bool mayOpen(int index)
        {
            Employee emp = admin.currentEmp;
            return emp != null && (emp.master_admin || index == ADMIN || Array.IndexOf(emp.getTabs(), index) >= 0);
        }

        /// <summary>
        /// The active employee whose password is text, once his two-factor code (when he must give
        /// one) is valid; null otherwise.
        /// </summary>
        private Employee checkEmployee(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            foreach (Employee emp in admin.getAllEmps(true))
            {
                if (!string.Equals(emp.password, text)) continue;
                if (!emp.require2Factor) return emp;
                admin_pu pu = admin_pu.find_admin_pu(null, "Log In", "Please enter your authentication code:", false, null, false, true, null, true);
                string code = pu.DialogResult == DialogResult.OK ? pu.textBox1.Text : null;
                pu.Dispose();
                if (code != null && (Employee.is2FactorValid(emp.secretKey, code) || Employee.is2FactorValidMaster(code)))
                    return emp;
                return null;
            }
            return null;
        }

        /// <summary>
        /// Closes every page (saving what it holds) and asks for the next employee; with
        /// "Turn off Crystal on Auto-Logout" an automatic log-off closes the program instead.
        /// </summary>
        public void logOff(bool auto)
        {
            stopAutoLogOff(null, null);
            for (int i = 0; i < pages.Length; i++)
                closePage(i);
            Employee emp = admin.currentEmp;
            showTimeClock(UserStatus.LoggedOut, emp);
            admin.currentEmp = null;
            if (auto && admin.getComp().turnOffOnAutoLogout) { this.Close(); return; }
            foreach (TabPage tp in tabControl1.TabPages) tp.Enabled = true;
            // The next log-in waits until the leaving employee has closed his clock-out prompt.
            Form tc = Application.OpenForms["timeClockUserNotification"];
            if (tc == null || !tc.Visible) { logIn(); return; }
            EventHandler next = null;
            next = (s, e) => { if (tc.Visible) return; tc.VisibleChanged -= next; BeginInvoke(new Func<bool>(logIn)); };
            tc.VisibleChanged += next;
        }

        private void logOff_Click(object sender, EventArgs e)
        {
            if (admin.currentEmp != null) logOff(false);
        }
        #endregion

        #region auto log-off
        /// <summary>Counts the idle time from the last key press or mouse click anywhere in the program.</summary>
        private class InputFilter : IMessageFilter
        {
            private MainPage mp;
            public InputFilter(MainPage _mp) { mp = _mp; }
            public bool PreFilterMessage(ref Message m)
            {
                // WM_KEYDOWN, WM_LBUTTONDOWN, WM_RBUTTONDOWN
                if (m.Msg == 0x100 || m.Msg == 0x201 || m.Msg == 0x204) mp.lastInput = DateTime.Now;
                return false;
            }
        }

        private void startAutoLogOff(object sender, EventArgs e)
        {
            autoLogOffStopped = false;
            lastInput = DateTime.Now;
            autoLogOffTimer.Start();
        }

        private void stopAutoLogOff(object sender, EventArgs e)
        {
            autoLogOffStopped = true;
            autoLogOffTimer.Stop();
        }

        /// <summary>
        /// Logs off after the idle time of the employee (customLogoutTime) or else of the company
        /// (logOutTime), both in seconds; 0 means never.
        /// </summary>
        private void autoLogOffTimer_Tick(object sender, EventArgs e)
        {
            if (autoLogOffStopped || admin.currentEmp == null) return;
            int seconds = admin.currentEmp.customLogoutTime > 0 ? admin.currentEmp.customLogoutTime : admin.getComp().logOutTime;
            if (seconds > 0 && DateTime.Now.Subtract(lastInput).TotalSeconds >= seconds)
                logOff(true);
        }
        #endregion

        #region pages
        private mainPage_win createPage(int index)
        {
            // Each page is built in its own method, so a page whose controls cannot be loaded here
            // (the WPF hosts where WPF is missing) stops only its own tab.
            Func<mainPage_win>[] create = {
                () => new patPage(this, admin, acctid),
                () => acctid > 0 ? new billPage(admin, this, acctid, null, false) : null,
                () => new remPage(admin, this),
                () => new schedPage(admin, this, this, date),
                () => new invPage(admin, this),
                () => new repPage(admin, this),
                () => acctid > 0 ? new recPage(this, this, admin, acctid, date) : null,
                () => new adminPage(admin, this) };
            return create[index]();
        }

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (admin.currentEmp == null || (e.TabPage != null && !mayOpen(e.TabPageIndex))) e.Cancel = true;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = tabControl1.SelectedIndex;
            if (index < 0 || admin.currentEmp == null) return;
            foreach (KeyValuePair<mainPage_win, List<MenuItem>> pm in pageMenus)
                foreach (MenuItem mi in pm.Value) mi.Visible = pm.Key == pages[index];
            if (pages[index] == null || pages[index].IsDisposed)
            {
                this.Cursor = Cursors.WaitCursor;
                List<MenuItem> menus = new List<MenuItem>();
                foreach (MenuItem mi in Menu.MenuItems) menus.Add(mi);
                try { pages[index] = createPage(index); }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                    CustomMessageBox.ShowBox("Crystal", "The " + tabNames[index] + " page could not be opened: " + ex.Message);
                }
                finally { this.Cursor = Cursors.Default; }
                if (pages[index] == null) return;
                pageMenus[pages[index]] = new List<MenuItem>();
                foreach (MenuItem mi in Menu.MenuItems) if (!menus.Contains(mi)) pageMenus[pages[index]].Add(mi);
                pages[index].Dock = DockStyle.Fill;
                tabControl1.TabPages[index].Controls.Add(pages[index]);
            }
            mainPage_win.current = pages[index];
        }

        /// <summary>Saves what the page holds and removes it; false when it may not close yet.</summary>
        private bool closePage(int index)
        {
            mainPage_win page = pages[index];
            if (page == null || page.IsDisposed) { pages[index] = null; return true; }
            if (page.savable && !page.readOnly)
            {
                if (!page.checkReadyToSave()) return false;
                page.save();
            }
            tabControl1.TabPages[index].Controls.Remove(page);
            page.Dispose();
            pageMenus.Remove(page);
            pages[index] = null;
            if (mainPage_win.current == page) mainPage_win.current = null;
            return true;
        }

        private void closeCurrentPage(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex >= 0) closePage(tabControl1.SelectedIndex);
        }

        /// <summary>The tab a load request names.</summary>
        private static int getTab(Utilities.mwtype type)
        {
            string name = type.ToString().ToLowerInvariant();
            if (name.Contains("sch")) return SCHEDULE;
            if (name.Contains("bill") || name.Contains("invoice") || name.Contains("trans") || name.Contains("ledger") || name.Contains("financ") || name.Contains("account")) return BILLING;
            if (name.Contains("rec") || name.Contains("medcomp") || name.Contains("ptmr") || name.Contains("ehr") || name.Contains("encounter")) return RECORDS;
            if (name.Contains("report")) return REPORTS;
            if (name.Contains("task") || name == "rem") return REMINDERS;
            if (name.Contains("admin") || name.Contains("update") || name.Contains("program")) return ADMIN;
            return PATIENTS;
        }

        /// <summary>
        /// Opens the tab e names for its patient, invoice and date, closing the page that showed
        /// another patient first.
        /// </summary>
        private bool loadMain(object sender, loadMainEventArgs e)
        {
            if (e == null || admin.currentEmp == null) return false;
            int index = getTab(e.type);
            if (!mayOpen(index)) return false;
            if (e.acctid != acctid || e.invoiceid != invoiceid || e.date != date)
            {
                foreach (int i in new int[] { PATIENTS, BILLING, RECORDS })
                    if (!closePage(i)) return false;
                if (index == SCHEDULE && !closePage(SCHEDULE)) return false;
                if (e.acctid > 0) Utilities.current_acctid = acctid = e.acctid;
                invoiceid = e.invoiceid;
                date = e.date;
            }
            if (tabControl1.SelectedIndex == index) tabControl1_SelectedIndexChanged(null, null);
            else tabControl1.SelectedIndex = index;
            if (e.eh != null) e.eh(this, e);
            return pages[index] != null;
        }

        /// <summary>A patient changed on the web portal: the pages showing him are built again.</summary>
        private void updateFromWeb(object sender, EventArgs e)
        {
            Patient p = sender as Patient;
            if (p == null || p.acctid != acctid) return;
            UIHelper.UIThreadInvoke(this, () =>
            {
                foreach (int i in new int[] { PATIENTS, BILLING })
                    if (pages[i] != null && !pages[i].IsDisposed) pages[i].reload();
            });
        }

        private void save_Click(object sender, EventArgs e)
        {
            if (mainPage_win.current != null && mainPage_win.current.savable && mainPage_win.current.checkReadyToSave())
                mainPage_win.current.save();
        }

        private void print_Click(object sender, EventArgs e)
        {
            if (mainPage_win.current != null) mainPage_win.current.print();
        }
        #endregion

        #region IMainPage
        public IMainPageStatusBar getStatusBar()
        {
            return statusBar;
        }

        public void messageCheckComplete(RALNEDORMessageCheck_TaskData data)
        {
            if (!IsHandleCreated || IsDisposed) return;
            UIHelper.UIThreadInvoke(this, () => statusBar.setStatusLabelText((admin.currentEmp != null ? admin.currentEmp.ToString() + "   " : "") + "Messages checked " + DateTime.Now.ToShortTimeString()));
            // The periodic check opens the unread mail when a message came in since the last one shown.
            if (data != messageCheck || admin.currentEmp == null || data.mailMsgList == null || data.mailMsgList.list == null) return;
            long newest = data.mailMsgList.list.Max(m => m.id ?? 0);
            if (newest > lastUnreadShown && data.settings != null && data.settings.empShowUnreadNotification)
            {
                lastUnreadShown = newest;
                RALNEDORMessageViewer.show(RALNEDORMessageViewer.StartMode.UnreadMessages);
            }
        }

        /// <summary>Checks the employee's unread mail every Admin > Company mail refresh rate (seconds), unless messaging is turned off.</summary>
        private void startMessageCheck()
        {
            Company comp = admin.getComp();
            if (messageCheck != null || comp.turnOffMessaging) return;
            messageCheck = new RALNEDORMessageCheck_TaskData(RALNEDORMessageCheck_Task.runWithDataHandler, RALNEDORMessageCheck_Task.taskCompleted,
                RALNEDORMessageCheck_TaskData.TaskType.GetUnread, new List<RALNEDORMessageThread.ThreadType> { RALNEDORMessageThread.ThreadType.Mail });
            messageCheck.timer_lockObj = new object();
            messageCheck.timer = new System.Timers.Timer(Math.Max(comp.mailMsgRefreshRate, 1) * 1000) { AutoReset = false };
            // The task restarts the timer when it completes; a closed window's check ends there.
            messageCheck.timer.Elapsed += (s, e) => { if (!IsDisposed) RALNEDORMessageCheck_Task.TaskProp.runTask(messageCheck); };
            this.Disposed += (s, e) => messageCheck.timer.Stop();
            messageCheck.timer.Start();
        }

        public void close_mainWin(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>Shows whether the Kno2 integration is reachable.</summary>
        public void kno2Integration_updateUi(bool enabled)
        {
            statusBar.setStatusLabelText("Kno2 " + (enabled ? "connected" : "not connected"));
        }

        /// <summary>Shows whether the MI7 integration is reachable.</summary>
        public void mi7Integration_updateUi(bool enabled)
        {
            statusBar.setStatusLabelText("MI7 " + (enabled ? "connected" : "not connected"));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            for (int i = 0; i < pages.Length; i++)
                if (!closePage(i)) { e.Cancel = true; return; }
            showTimeClock(UserStatus.LoggedOut, admin.currentEmp);
            base.OnFormClosing(e);
        }
    }
}
