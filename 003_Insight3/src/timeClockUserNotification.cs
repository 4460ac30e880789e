/*
 * Shows one shared time-clock form where an employee clocks in and out for the current day. The
 * static show, bringToFront and close methods run their work synchronously on the main page's UI
 * thread under a static lock, and show either builds the single instance or clears and refills the
 * existing one. When the user closes the form, the close is cancelled and the form is cleared and
 * hidden instead; only the static close detaches that handler and really closes it. reload loads
 * the employee's records from the start of yesterday up to now, picks the record to work on, and
 * sets the buttons, labels and list view. The click handlers change the last TimeClock entry of
 * that record, then correct it, save it, write a user log entry and reload.
 */
using System;
using System.Windows.Forms;
using normeto.libs;
using Crystal;
using normeto.opti.utilities;
using StackTraceHelper = VelteRix.NORMETOStackTrace;

namespace Insight3
{
    public partial class timeClockUserNotification : Form
    {
        /// <summary>
        /// Guards the singleton field. It is also passed to the constructor, so this_FormClosing
        /// locks the same object that the static methods lock.
        /// </summary>
        private static readonly object notification_lockObj = new object();
        /// <summary>
        /// The single shared instance. It is null until the first show, and null again after close.
        /// </summary>
        private static timeClockUserNotification notification = null;
        /// <summary>
        /// Lock taken by this_FormClosing. When the form is built through show, it is the same
        /// object as notification_lockObj.
        /// </summary>
        private readonly object lockObj;

        #region Variables

        /// <summary>
        /// Copied from NORMETOAdmin.Admin.locid in setMembers and reset to 0 by clear. It filters
        /// the query in reload and is stored on new records.
        /// </summary>
        private int locid;
        /// <summary>
        /// Holds the records loaded by reload, sorted by date. The click handlers search this list
        /// again without requerying, and new unsaved records are appended to it.
        /// </summary>
        private EmpTimeClock.ListContainer etcTodayListCont;
        private normeto.libs.EmpTimeClock.ListContainer etcListCont;
        private MainPage.UserStatus userStatus;
        private Employee currEmp;
        private CustomMessageBox customMsgBox;

        #endregion

        #region SHOW

        /// <summary>
        /// A null employee is logged and the method returns without touching the form. Otherwise
        /// the form is created or reused, so callers never hold more than the one instance.
        /// </summary>
        public static void show(MainPage.UserStatus userStatus, Employee emp)
        {
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            if (emp == null)
            {
                NORMETOLog.printToLog(StackTraceHelper.getTypeAndMethodStr(true) + "emp is null, returning");
                TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "end(1)"));
            }
            else
            {
                // Runs the delegate on the main page's UI thread and waits for it, so the form is
                // always created and changed on that thread even when show is called from a
                // worker.
                UIHelper.UIThreadInvokeSync(
                    NORMETOAdmin.mainPageCntrl,
                    (MethodInvoker)delegate
                    {
                        lock (notification_lockObj)
                        {
                            if (notification == null)
                            {
                                // First use: the constructor already loads the employee's records
                                // through setMembers before Show.
                                notification = new timeClockUserNotification(userStatus, emp, notification_lockObj);
                                notification.Show();
                            }
                            else
                            {
                                // On reuse, clear resets the labels, list, checkbox and fields
                                // before setMembers reloads them. This keeps the previous
                                // employee's entries from staying on screen.
                                notification.clear();
                                notification.setMembers(userStatus, emp);
                                // The form may have been hidden by this_FormClosing; making it
                                // visible again restores the same instance.
                                notification.Visible = true;
                                notification.BringToFront();
                            }
                        }
                    });
                TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "end(2)"));
            }
        }

        /// <summary>
        /// Does nothing when no instance exists or the form is hidden, so it never shows a hidden
        /// form.
        /// </summary>
        public static void bringToFront()
        {
            UIHelper.UIThreadInvokeSync(
                NORMETOAdmin.mainPageCntrl,
                (MethodInvoker)delegate
                {
                    lock (notification_lockObj)
                    {
                        if (notification == null) return;
                        if (!notification.Visible) return;
                        notification.BringToFront();
                    }
                });
        }

        /// <summary>
        /// The real shutdown path. After it runs, the next show builds a new form.
        /// </summary>
        public static void close()
        {
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            UIHelper.UIThreadInvokeSync(
                NORMETOAdmin.mainPageCntrl,
                (MethodInvoker)delegate
                {
                    lock (notification_lockObj)
                    {
                        if (notification == null) return;
                        notification.clear();
                        // Detaching first is required: while this_FormClosing is attached, Close
                        // is cancelled and the form is only hidden.
                        notification.FormClosing -= new FormClosingEventHandler(this_FormClosing);
                        notification.Close();
                        notification = null;
                    }
                });
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "end"));
        }

        #endregion

        /// <summary>
        /// Constructor of a timeClockUserNotification object
        /// </summary>
        /// <param name="userStatus"></param>
        /// <param name="emp"></param>
        /// <param name="lockObj"></param>
        private timeClockUserNotification(MainPage.UserStatus userStatus, Employee emp, object lockObj)
        {
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            // A null lock falls back to a private object, so this_FormClosing always has something
            // to lock.
            if (lockObj != null) this.lockObj = lockObj; else this.lockObj = new object();
            InitializeComponent();
            // Set after InitializeComponent so it overrides the designer default and gives a
            // fixed, non-resizable border.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            // Loads data before the form is shown; emp must be non-null because reload reads
            // currEmp.empid.
            setMembers(userStatus, emp);
            // The handler is static, so close() can remove it with a new delegate built from the
            // same method.
            this.FormClosing += new FormClosingEventHandler(this_FormClosing);
            this.Disposed += new EventHandler(this_Disposed);
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "end"));
        }

        #region OTHER

        /// <summary>
        /// The fields are assigned before reload because reload reads currEmp and locid.
        /// </summary>
        private void setMembers(MainPage.UserStatus userStatus, Employee emp)
        {
            this.userStatus = userStatus;
            this.currEmp = emp;
            this.locid = NORMETOAdmin.Admin.locid;
            reload();
        }

        /// <summary>
        /// Returns the form to its initial look. Call it before setMembers when the form is reused,
        /// and before hiding or closing.
        /// </summary>
        private void clear()
        {
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            this.userStatus = MainPage.UserStatus.Unknown;
            this.locid = 0;
            this.etcTodayListCont = new EmpTimeClock.ListContainer();
            this.currEmp = null;
            clockInTimeLbl.Text = "Not Set";
            clockOutTimeLbl.Text = "Not Set";
            signInOutBtn.Visible = true;
            signInOutBtn.Text = "Clock-In";
            newTimeBtn.Visible = false;
            newTimeBtn.Text = "Clock-In";
            statusLbl.Text = "Status: None";
            // TIME CLOCK LIST VIEW
            timeClockListView.Items.Clear();
            // DISABLE THIS CHECKBOX
            disableThisCB.CheckedChanged -= new EventHandler(disableThisCB_CheckedChanged);
            // The handler is unhooked around this assignment. Unchecking would otherwise fire
            // disableThisCB_CheckedChanged, which writes to currEmp, and currEmp was already set
            // to null above.
            disableThisCB.Checked = false;
            disableThisCB.CheckedChanged += new EventHandler(disableThisCB_CheckedChanged);
            // CLEAR CUSTOM MESSAGE BOX
            if (customMsgBox != null)
            {
                // Any open message box is closed along with the form's state.
                customMsgBox.Close();
                customMsgBox = null;
            }
        }

        /// <summary>
        /// Handles every close that reaches the form, including the Close button and the window's
        /// close box, and turns it into clear-and-hide under the shared lock.
        /// </summary>
        private static void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            e.Cancel = true;  // NO WE HAVE TO CLOSE LIKE THIS SO THAT WE DON'T GET AN OVERLAPPING FORM ERROR
            timeClockUserNotification form = ((timeClockUserNotification)sender);
            lock (form.lockObj)
            {
                form.clear();
                ((timeClockUserNotification)sender).Visible = false;
            }
        }

        private void this_Disposed(object sender, EventArgs e)
        {
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
        }

        #region RELOAD 

        private void reload()
        {
            // Returns early on a disposed or disposing form so no controls are touched after
            // teardown.
            if (this.IsDisposed || this.Disposing) return;
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            
            DateTime now = NORMETOClock.getNow();
            // Midnight at the start of yesterday. If now is 10:30 on the 1st of a month,
            // AddDays(-1) gives the last day of the previous month, so lowerDate is that day at
            // 00:00.
            DateTime lowerDate = new DateTime(now.AddDays(-1).Year, now.AddDays(-1).Month, now.AddDays(-1).Day, 0, 0, 0, 0);

            this.etcTodayListCont = new EmpTimeClock.ListContainer();
            // Fetches this employee's records at this location between lowerDate and now,
            // replacing the previous container.
            this.etcTodayListCont.sqlSelect(currEmp.empid, locid, lowerDate, now, null, null, false);
            this.etcTodayListCont.sort(EmpTimeClock.CompareDate(), false);
            EmpTimeClock todayEtc = null;
            EmpTimeClock etc = null;
            EmpTimeClock tempSearchEtc = new EmpTimeClock();
            if (etc == null)
            {
                tempSearchEtc.date = lowerDate;
                // First it looks for yesterday's record whose last entry has a clock-in time and
                // no clock-out time, which is a shift still open across midnight. That record
                // wins, so clocking out after midnight closes it instead of starting a new day.
                todayEtc = ValneVo.SearchList_GetFirstMatching(tempSearchEtc, this.etcTodayListCont.list, EmpTimeClock.CompareDateDay());
                if (todayEtc != null && todayEtc.TimeClockList.NotNullOrEmpty() && todayEtc.TimeClockList[todayEtc.TimeClockList.Count - 1].ClockInTime != null && todayEtc.TimeClockList[todayEtc.TimeClockList.Count - 1].ClockOutTime == null)
                    etc = todayEtc;
            }
            if (etc == null)
            {
                tempSearchEtc.date = now;
                // Otherwise it takes today's record, matched by calendar day.
                etc = ValneVo.SearchList_GetFirstMatching(tempSearchEtc, this.etcTodayListCont.list, EmpTimeClock.CompareDateDay());
            }
            if (etc == null)
            {
                // With no record for today, a new empty one is created and appended to the list so
                // the click handlers find it. It is not saved here.
                etc = new EmpTimeClock(currEmp.empid, now, "", locid);
                ValneVo.Add(ref this.etcTodayListCont.list, etc);
            }
            bool clockedInForToday = false;
            bool foundClockInTime = false;
            bool foundClockOutTime = false;
            if ((etc != null) && (etc.TimeClockList != null) && (etc.TimeClockList.Count > 0) && (etc.TimeClockList[etc.TimeClockList.Count - 1] != null))
            {
                // Only the last entry of the chosen record decides the button state.
                TimeClock lastTc = etc.TimeClockList[etc.TimeClockList.Count - 1];
                if (!lastTc.Complete)
                {
                    this.newTimeBtn.Visible = true;
                    clockedInForToday = true;
                }
                if (lastTc.ClockInTime != null) foundClockInTime = true;
                if (lastTc.ClockOutTime != null) foundClockOutTime = true;
            }
            if (!clockedInForToday) this.newTimeBtn.Visible = false;
            this.newTimeBtn.Visible = false;
            // With no times on the last entry the button reads Clock-In. With a clock-in but no
            // clock-out it reads Clock-Out and Reclock-In is shown. When both times are set the
            // text is left unchanged.
            if (!foundClockInTime && !foundClockOutTime)
            {
                this.signInOutBtn.Text = "Clock-In";
            }
            else if (foundClockInTime && !foundClockOutTime)
            {
                this.signInOutBtn.Text = "Clock-Out";
                this.newTimeBtn.Visible = true;
                this.newTimeBtn.Text = "Reclock-In";
            }
            // Fills the list view and the two time labels from the chosen record.
            EmpTimeClock.reloadTimeClockListView(etc, this.timeClockListView);
            EmpTimeClock.setTimeClockLabelText(etc, ref clockInTimeLbl, ref clockOutTimeLbl);
        }

        #endregion

        #endregion

        #region OTHER EVENTS

        #region signInOutBtn_Click
        /// <summary>
        // If there is no current entry in the list box, then the time clock is CLOCKING IN
        // If there is a current entry in the list box, however as no time clock on the current day, then the time clock is CLOCKING IN
        // If there is a current entry in the list box, and the time clock's clockInTime has a 'NULL' value, then the timeclock is CLOCKING IN
        // If there is a current entry in the list box, without any time cloks for the current day, and all timeclocks' timeClock have a value, then the time clock is CLOCKING IN
        // ANYTHING ELSE WOULD BE CLOCKING OUT!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void signInOutBtn_Click(object sender, EventArgs e)
        {
            if (this.IsDisposed || this.Disposing) return;
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));

            DateTime now = NORMETOClock.getNow();
            // The same start-of-yesterday bound as in reload. The record selection below repeats
            // reload's order against the list from the last reload, without a new query.
            DateTime lowerDate = new DateTime(now.AddDays(-1).Year, now.AddDays(-1).Month, now.AddDays(-1).Day, 0, 0, 0, 0);
            
            EmpTimeClock todayEtc = null;
            EmpTimeClock etc = null;
            EmpTimeClock tempSearchEtc = new EmpTimeClock();
            if (etc == null)
            {
                tempSearchEtc.date = lowerDate;
                todayEtc = NORMETOObjectListContainer_Base<EmpTimeClock>.search_getFirstMatching(tempSearchEtc, this.etcTodayListCont, EmpTimeClock.CompareDateDay());
                if (todayEtc != null && todayEtc.TimeClockList.NotNullOrEmpty() && todayEtc.TimeClockList[todayEtc.TimeClockList.Count - 1].ClockInTime != null && todayEtc.TimeClockList[todayEtc.TimeClockList.Count - 1].ClockOutTime == null)
                    etc = todayEtc;
            }
            if (etc == null)
            {
                tempSearchEtc.date = now;
                etc = NORMETOObjectListContainer_Base<EmpTimeClock>.search_getFirstMatching(tempSearchEtc, this.etcTodayListCont, EmpTimeClock.CompareDateDay());
            }
            if (etc == null)
            {
                etc = new EmpTimeClock(currEmp.empid, now, "", locid);
                ValneVo.Add(ref this.etcTodayListCont.list, etc);
            }
            TimeClock tc = null;
            bool foundTimeClock = false;
            if (etc == null) etc = new EmpTimeClock(currEmp.empid, now, "", NORMETOAdmin.Admin.locid);
            // A null last entry is replaced with an empty one. A complete last entry gets a new
            // empty entry after it, so the press starts a new in/out pair. Otherwise the open last
            // entry is reused.
            if ((etc.TimeClockList != null) && (etc.TimeClockList.Count > 0))
            {
                if (etc.TimeClockList[etc.TimeClockList.Count - 1] == null)
                    etc.TimeClockList[etc.TimeClockList.Count - 1] = new TimeClock();
                if (etc.TimeClockList[etc.TimeClockList.Count - 1].Complete)
                {
                    etc.TimeClockList.Add(new TimeClock());
                    clockInTimeLbl.Text = "Not Set";
                    clockOutTimeLbl.Text = "Not Set";
                }
                tc = etc.TimeClockList[etc.TimeClockList.Count - 1];
                foundTimeClock = true;
            }
            // A record with no entries gets its first one here.
            if (!foundTimeClock)
            {
                tc = new TimeClock();
                etc.TimeClockList.Add(tc);
            }
            bool clockInWasSuccessful = false;
            bool clockInAttempted = false;
            bool clockOutWasSuccessful = false;
            bool clockOutAttempted = false;
            // Clock-out is tried only when clock-in was attempted but did not succeed. The
            // outcomes of these calls choose the button text, the log entry and the status text
            // below.
            EmpTimeClock.setTimeClockLabelText2(out clockInWasSuccessful, out clockInAttempted, now, clockInTimeLbl, tc, EmpTimeClockWrapper.TimeClockType.ClockIn);
            if (!clockInWasSuccessful && clockInAttempted) EmpTimeClock.setTimeClockLabelText2(out clockOutWasSuccessful, out clockOutAttempted, now, clockOutTimeLbl, tc, EmpTimeClockWrapper.TimeClockType.ClockOut);
            if (clockInAttempted && clockOutAttempted) tc.Complete = true; // THIS SHOULD NEVER ACTUALLY HAPPEN, OTHERWISE WE'D BE OVERWRITING 'OutTime'
            if (clockInWasSuccessful)
            {
                this.newTimeBtn.Visible = true;
                this.signInOutBtn.Text = "Clock-Out";
                // The log call's arguments depend on userStatus, with separate branches for
                // LoggedIn, LoggedOut and any other status.
                if (userStatus.Equals(MainPage.UserStatus.LoggedIn))
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        3,
                        "Signing-In User Clocked-In for EmpId: " + currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);
                else if (userStatus.Equals(MainPage.UserStatus.LoggedOut))
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        1,
                        "Signing-Out User Clocked-In for EmpId: " + currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);
                else
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        6,
                        currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);

            }
            else if (clockOutWasSuccessful)
            {
                this.newTimeBtn.Visible = false;
                // After a clock-out the button returns to Clock-In and Reclock-In is hidden until
                // the next clock-in.
                this.signInOutBtn.Text = "Clock-In";
                if (userStatus.Equals(MainPage.UserStatus.LoggedIn))
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        4,
                        currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);
                else if (userStatus.Equals(MainPage.UserStatus.LoggedOut))
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        2,
                        currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);
                else
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        7,
                        currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);
            }
            // Runs only after a successful clock-in or clock-out. If correct(true) fails, the
            // method returns before save, reload and the status text, leaving the in-memory change
            // unsaved.
            if ((clockInWasSuccessful || clockOutWasSuccessful))
            {
                if (!etc.correct(true)) return;
                etc.save();
                reload();
            }
            // Set after reload because reload never changes statusLbl.
            if (clockInWasSuccessful) this.statusLbl.Text = "Status: Successfully clocked-in";
            else if (clockOutWasSuccessful) this.statusLbl.Text = "Status: Successfully clocked-out";
        }

        #endregion

        #region newTimeBtn_Click
        /// <summary>
        /// This is the only way the user can CLOCKING IN AGAIN!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newTimeBtn_Click(object sender, EventArgs e)
        {
            // Starts a new pair even while the last entry is still open. It acts on the last
            // record in the list from the latest reload, not on a record searched by day.
            if (this.IsDisposed || this.Disposing) return;
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            EmpTimeClock etc = NORMETOObjectListContainer_Base<EmpTimeClock>.getItemAtIndex(this.etcTodayListCont, this.etcTodayListCont.Count - 1);
            // Only runs when that record's last entry is incomplete. The open entry stays as it
            // is, and a new entry is appended and clocked in.
            if ((etc != null) && (etc.TimeClockList != null) && (etc.TimeClockList.Count > 0) && !etc.TimeClockList[etc.TimeClockList.Count - 1].Complete)
            {
                TimeClock tc = new TimeClock();
                etc.TimeClockList.Add(tc);
                clockInTimeLbl.Text = "Not Set";
                clockOutTimeLbl.Text = "Not Set";
                signInOutBtn.Text = "Clock-Out";
                newTimeBtn.Visible = false;
                bool clockInWasSuccessful = false;
                bool clockInAttempted = false;
                EmpTimeClock.setTimeClockLabelText2(out clockInWasSuccessful, out clockInAttempted, NORMETOClock.getNow(), clockInTimeLbl, tc, EmpTimeClockWrapper.TimeClockType.ClockIn);
                // On a failed correct the method returns before logging and reload, although the
                // entry and labels have already changed in memory.
                if (!etc.correct(true)) return;
                etc.save();
                if (userStatus.Equals(MainPage.UserStatus.LoggedIn))
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        3,
                        currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);
                else if (userStatus.Equals(MainPage.UserStatus.LoggedOut))
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        1,
                        currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);
                else
                    NORMETOAdmin.Admin.addUserLog(
                        37,
                        6,
                        currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                        1,
                        0);
                reload();
            }
        }

        #endregion

        #region closeBtn_Click

        /// <summary>
        /// Goes through FormClosing, so while the handler is attached this hides and clears the
        /// form rather than closing it.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            if (this.IsDisposed || this.Disposing) return;
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            this.Close();
        }

        #endregion

        private void disableThisCB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.IsDisposed || this.Disposing) return;
            // Each toggle is written to the employee and stored at once through updateEmp.
            this.currEmp.disableTimeClockNotification = disableThisCB.Checked;
            NORMETOAdmin.Admin.updateEmp(this.currEmp);
        }

        #region timeClockListView_MouseUp
        /// <summary>
        /// This function occurs on any 'MouseUp' event in the ListView (NOT NECESSARILY ON A LIST ITEM)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timeClockListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.IsDisposed || this.Disposing) return;
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            // Hit-testing the click point shows the context menu only for a right click on an
            // actual row, not on empty list space.
            ListViewHitTestInfo info = timeClockListView.HitTest(e.Location);
            if (info.Item != null)
            {
                if (e.Button == MouseButtons.Right) timeClockUserContextMenu.Show(timeClockListView, e.Location);
            }
        }

        #endregion

        #region removeMenuItem_Click

        /// <summary>
        /// Removes the entry tied to the selected row, or to the list view's Tag when no usable row
        /// is selected.
        /// </summary>
        private void removeMenuItem_Click(object sender, EventArgs e)
        {
            if (this.IsDisposed || this.Disposing) return;
            TempLog.addToList(new TempLog(StackTraceHelper.getTypeAndMethodStr(false), "start"));
            EmpTimeClockWrapper wrap = getTimeClockFromListView();
            removeTimeClock(wrap);
        }

        #endregion

        private void removeTimeClock(EmpTimeClockWrapper wrap)
        {
            // Nothing happens without a wrapper or without an entry index.
            if (wrap == null || !wrap.timeClockIndex.HasValue) return;
            
            // Removes the entry at the wrapper's index from its record. The record is then
            // corrected and saved, logged and reloaded; a failed correct stops the method before
            // the save.
            wrap.empTimeClock.TimeClockList.RemoveAt(wrap.timeClockIndex.Value);
            if (!wrap.empTimeClock.correct(true)) return;
            wrap.empTimeClock.save();
            NORMETOAdmin.Admin.addUserLog(
                37,
                5,
                "EmpId: " + currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + wrap.empTimeClock.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"),
                3,
                0);
            this.reload();
        }

        #region getTimeClockFromListView

        /// <summary>
        /// Lookup order: the Tag of the first selected row if it is an EmpTimeClockWrapper, then
        /// the list view's own Tag, otherwise null. Only the first selected row is considered.
        /// </summary>
        private EmpTimeClockWrapper getTimeClockFromListView()
        {
            if (this.timeClockListView.SelectedItems != null && this.timeClockListView.SelectedItems.Count > 0)
            {
                ListViewItem item = this.timeClockListView.SelectedItems[0];
                if (item != null && item.Tag != null && item.Tag is EmpTimeClockWrapper)
                    return (EmpTimeClockWrapper)item.Tag;
            }
            if (this.timeClockListView.Tag != null && this.timeClockListView.Tag is EmpTimeClockWrapper)
                return (EmpTimeClockWrapper)this.timeClockListView.Tag;
            else return null;
        }
        #endregion

        #endregion
    }
}
