/*
 * Shows a single, reusable time-clock window where an employee records clock-in and clock-out
 * entries for the current day at the admin's current location. The static show, bringToFront and
 * close methods pass their work as delegates to UIHelper.UIThreadInvokeSync and guard the one
 * shared instance with a static lock. That lock is also handed to the instance so its closing
 * handler uses it. Closing the window with its own button or title bar only clears and hides it;
 * close() detaches that handler first so the form really closes and the instance is dropped. Each
 * click loads the day's record, changes the last TimeClock entry, saves it, logs it and then calls
 * reload to redraw the buttons, labels and list from the stored data.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Insight3
{
    /// <summary>
    /// A form with a private constructor, so the static members are the only way to create and
    /// reach the single instance.
    /// </summary>
    public class timeClockUserNotification : Form
    {
        /// <summary>
        /// Guards both the static instance reference and the instance's own reset, because the
        /// constructor receives this same object as its lockObj.
        /// </summary>
        private static readonly object notification_lockObj = new object();
        /// <summary>
        /// Null until the first show and again after close(); while hidden it keeps its last state
        /// until clear() runs.
        /// </summary>
        private static timeClockUserNotification notification = null;

        /// <summary>
        /// On the first call, creates and shows the form. Later calls reset the existing form, load
        /// the new employee and status, make it visible and raise it, so no second window is ever
        /// created.
        /// </summary>
        public static void show(MainPage.UserStatus userStatus, Employee emp)
        {
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate ()
            {
                lock (notification_lockObj)
                {
                    if (notification == null)
                    {
                        notification = new timeClockUserNotification(userStatus, emp, notification_lockObj);
                        notification.Show();
                    }
                    else
                    {
                        notification.clear();
                        notification.setMembers(userStatus, emp);
                        notification.Visible = true;
                        notification.BringToFront();
                    }
                }
            });
        }

        /// <summary>
        /// Does nothing when no instance exists or it is hidden, so it never brings back a window
        /// the user has dismissed.
        /// </summary>
        public static void bringToFront()
        {
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate ()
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
        /// The handler is removed before Close because this_FormClosing cancels every close.
        /// Without that step the form would only hide, and setting the reference to null would
        /// leave an undisposed hidden window.
        /// </summary>
        public static void close()
        {
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate ()
            {
                lock (notification_lockObj)
                {
                    if (notification == null) return;
                    notification.clear();
                    notification.FormClosing -= this_FormClosing;
                    notification.Close();
                    notification = null;
                }
            });
        }
        
        /// <summary>
        /// Set from the constructor argument, normally the static notification_lockObj, with a new
        /// private object used only when null is passed.
        /// </summary>
        private readonly object lockObj;
        
        /// <summary>
        /// Copied from NORMETOAdmin.Admin.locid in setMembers and used by reload to limit today's
        /// query to this location.
        /// </summary>
        private int locid;
        /// <summary>
        /// Holds the records loaded for warnings. Its query passes null where reload passes locid.
        /// </summary>
        private normeto.libs.EmpTimeClock.ListContainer etcListCont;
        /// <summary>
        /// Today's record for this employee and location. After reload it always holds at least one
        /// item, because an unsaved one is added when the query finds none.
        /// </summary>
        private normeto.libs.EmpTimeClock.ListContainer etcTodayListCont;
        private MainPage.UserStatus userStatus;
        private normeto.libs.Employee currEmp;

        /// <summary>
        /// Kept so clear() can close an open warning box when the form is reset or hidden.
        /// </summary>
        private normeto.opti.utilities.CustomMessageBox customMsgBox;

        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Label clockOutTimeLbl;
        private System.Windows.Forms.Label clockInTimeLbl;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button signInOutBtn;
        private System.Windows.Forms.Label statusLbl;
        private System.Windows.Forms.Button newTimeBtn;
        private System.Windows.Forms.CheckBox disableThisCB;
        private System.Windows.Forms.ListView timeClockListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ContextMenuStrip timeClockUserContextMenu;
        private System.Windows.Forms.ToolStripMenuItem removeMenuItem1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The border style is set after InitializeComponent so that it overrides the designer
        /// setting. The closing handler is attached last, after setMembers has loaded the data.
        /// </summary>
        private timeClockUserNotification(MainPage.UserStatus userStatus, Employee emp, object lockObj)
        {
            if (lockObj != null)
                this.lockObj = lockObj;
            else this.lockObj = new object();
            InitializeComponent();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            setMembers(userStatus, emp);
            this.FormClosing += this_FormClosing;
        }

        /// <summary>
        /// Needs a non-null emp, since its empid is used right away. Each call reruns both queries,
        /// so the same container objects are refilled rather than replaced.
        /// </summary>
        private void setMembers(MainPage.UserStatus userStatus, Employee emp)
        {
            this.userStatus = userStatus;
            currEmp = emp;
            locid = NORMETOAdmin.Admin.locid;
            // The same moment is passed as both start and end of the range, so the query covers
            // only the current day or instant as sqlSelect reads it.
            DateTime now = NORMETOClock.getNow();
            if (etcListCont == null)
                etcListCont = new EmpTimeClock.ListContainer();
            etcListCont.sqlSelect(currEmp.empid, null, now, now, null, null, false);            
            // The check is against NORMETOAdmin.Admin.locid directly. When the result has errors,
            // a non-blocking warning box opens, and its reference is kept for clear().
            normeto.libs.Record rec = EmpTimeClock.verify(etcListCont, NORMETOAdmin.Admin.locid);
            if (rec.ContainsErrors)
            {
                this.customMsgBox = new CustomMessageBox();
                CustomMessageBox.ShowBox(this.customMsgBox, "Time Clock Warnings", rec.ErrorMessage, false);
            }

            reload();
        }

        /// <summary>
        /// Puts the form back to its designer defaults and drops all loaded data. The containers
        /// become null, so setMembers must run again before any button handler can use them.
        /// </summary>
        private void clear()
        {
            userStatus = MainPage.UserStatus.Unknown;
            locid = 0;
            etcListCont = null;
            etcTodayListCont = null;
            currEmp = null;

            clockInTimeLbl.Text = "Not Set";
            clockOutTimeLbl.Text = "Not Set";
            signInOutBtn.Visible = true;
            signInOutBtn.Text = "Clock-In";
            newTimeBtn.Visible = false;
            newTimeBtn.Text = "Clock-In";
            statusLbl.Text = "Status: None";
            timeClockListView.Items.Clear();
            // The handler is detached while the box is unchecked. Otherwise the change would call
            // disableThisCB_CheckedChanged with currEmp already set to null and write to the
            // database.
            disableThisCB.CheckedChanged -= disableThisCB_CheckedChanged;
            disableThisCB.Checked = false;
            disableThisCB.CheckedChanged += disableThisCB_CheckedChanged;

            if (customMsgBox != null)
            {
                customMsgBox.Close();
                customMsgBox = null;
            }
        }

        /// <summary>
        /// Static, so close() can remove it with -= without needing an instance. Every user close
        /// is turned into clear-and-hide, and it locks the instance's lockObj, the same object
        /// show() locks.
        /// </summary>
        private static void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sender == null || !(sender is timeClockUserNotification)) return;
            e.Cancel = true;
            timeClockUserNotification notification = (timeClockUserNotification)sender;
            lock(notification.lockObj)
            {
                notification.clear();
                ((timeClockUserNotification)sender).Visible = false;
            }
        }

        /// <summary>
        /// Works out the button state from the last TimeClock entry only. For example, a last entry
        /// with a clock-in time and no clock-out time gives "Clock-Out" plus a visible "Reclock-In"
        /// button.
        /// </summary>
        private void reload()
        {
            DateTime now = NORMETOClock.getNow();
            if (etcTodayListCont == null)
                etcTodayListCont = new normeto.libs.EmpTimeClock.ListContainer();
            etcTodayListCont.sqlSelect(currEmp.empid, locid, now, now, null, null, false);

            // Adds an unsaved in-memory record so the click handlers always find an item. It is
            // only stored if a later click saves it.
            if (!etcTodayListCont.NotNullOrEmpty())
            {
                EmpTimeClock lEtc = new EmpTimeClock(currEmp.empid, now, "", locid);
                etcTodayListCont.list.Add(lEtc);
            }

            normeto.libs.EmpTimeClock etc = etcTodayListCont.getItemAtIndex();
            bool hasCompleteTimeClock = false;
            bool hasClockInTime = false;
            bool hasClockOutTime = false;

            if (etc != null)
            {
                if (etc.TimeClockList != null)
                {
                    if (etc.TimeClockList.Count > 0)
                    {
                        if (etc.TimeClockList[etc.TimeClockList.Count - 1] != null)
                        {
                            normeto.libs.TimeClock tc = etc.TimeClockList[etc.TimeClockList.Count - 1];
                            if (!tc.Complete)
                            {
                                newTimeBtn.Visible = true;
                                hasCompleteTimeClock = true;
                            }
                            if (tc.ClockInTime.HasValue)
                                hasClockInTime = true;
                            if (tc.ClockOutTime.HasValue)
                                hasClockOutTime = true;
                        }
                    }
                }
            }

            if (!hasCompleteTimeClock) newTimeBtn.Visible = false;
            newTimeBtn.Visible = false;

            // When both times are present, neither branch changes the signInOutBtn text, so it
            // keeps its earlier value.
            if (!hasClockInTime && !hasClockOutTime)
            {
                signInOutBtn.Text = "Clock-In";
            }
            else if (hasClockInTime && !hasClockOutTime)
            {
                signInOutBtn.Text = "Clock-Out";
                newTimeBtn.Visible = true;
                newTimeBtn.Text = "Reclock-In";
            }

            //Populate Time Clock List View with all TimeClocks
            normeto.libs.EmpTimeClock.reloadTimeClockListView(etcTodayListCont.getItemAtIndex(), timeClockListView);
            // The list and both labels are filled from the same container item that the flags
            // above were read from.
            normeto.libs.EmpTimeClock.setTimeClockLabelText(etcTodayListCont.getItemAtIndex(), ref clockInTimeLbl, ref clockOutTimeLbl);
        }

        /// <summary>
        /// Chooses the entry to work on. A complete last entry gets a fresh TimeClock appended, an
        /// empty list gets one added, and any other last entry is reused. The library call then
        /// tries clock-in, and clock-out only when it reports no new clock-in but an existing
        /// clock-in time.
        /// </summary>
        private void signInOutBtn_Click(object sender, EventArgs e)
        {
            DateTime now = NORMETOClock.getNow();

            EmpTimeClock etc = etcTodayListCont.getItemAtIndex();
            TimeClock tc = null;
            bool foundNonCompleteTimeClock = false;
            // The fallback record uses the admin's current location. It is not added to
            // etcTodayListCont.
            if (etc == null)
                etc = new EmpTimeClock(currEmp.empid, now, "", NORMETOAdmin.Admin.locid);

            if (etc.TimeClockList != null)
            {
                if (etc.TimeClockList.Count > 0)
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
                    foundNonCompleteTimeClock = true;
                }
            }

            if (!foundNonCompleteTimeClock)
            {
                tc = new TimeClock();
                etc.TimeClockList.Add(tc);
            }

            //Try and set Clock In Time for the new TimeClock

            bool hasClockedIn = false;
            bool hasClockInTime = false;
            bool hasClockedOut = false;
            bool hasClockOutTime = false;

            // Fills hasClockedIn and hasClockInTime through ref and updates clockInTimeLbl. Those
            // two flags decide every later branch in this method.
            EmpTimeClock.setTimeClockLabelText2(ref hasClockedIn, ref hasClockInTime, now, clockInTimeLbl, tc, EmpTimeClockWrapper.TimeClockType.ClockIn);

            //If was able to set only ClockInTime for the new TimeClock, then try and set the ClockOutTime
            if (!hasClockedIn && hasClockInTime)
                EmpTimeClock.setTimeClockLabelText2(ref hasClockedOut, ref hasClockOutTime, now, clockOutTimeLbl, tc, EmpTimeClockWrapper.TimeClockType.ClockOut);

            //If have both ClockInTime and ClockOutTime for the new TimeClock, then Make TimeClock complete
            if (hasClockInTime && hasClockOutTime)
                tc.Complete = true;

            //Save TimeClock Object to database
            if (hasClockedIn)
            {
                newTimeBtn.Visible = true;
                signInOutBtn.Text = "Clock-Out";

                // Only LoggedIn and LoggedOut are logged, so a form reset to Unknown saves without
                // writing a log entry. Each message includes the record date formatted as
                // yyyy:MM:dd hh:mm:ss tt.
                if (userStatus.Equals(MainPage.UserStatus.LoggedIn))
                    NORMETOAdmin.Admin.addUserLog((int)UserLog.Modules.Employee, (short)(UserLog.LogType.ClockInByUser), "Signing-In User Clocked-In for EmpId: " + currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
                else if (userStatus.Equals(MainPage.UserStatus.LoggedOut))
                    NORMETOAdmin.Admin.addUserLog((int)UserLog.Modules.EmployeeTimeClock, (short)UserLog.LogType.ClockInByUser, "Signing-Out User Clocked-In for EmpId: " + currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
            }
            else if (hasClockedOut)
            {
                newTimeBtn.Visible = false;
                signInOutBtn.Text = "Clock-In";
                
                if (userStatus.Equals(MainPage.UserStatus.LoggedIn))
                    NORMETOAdmin.Admin.addUserLog((int)UserLog.Modules.EmployeeTimeClock, (short)UserLog.LogType.ClockOutByUser, currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
                else if (userStatus.Equals(MainPage.UserStatus.LoggedOut))
                    NORMETOAdmin.Admin.addUserLog((int)UserLog.Modules.EmployeeTimeClock, (short)UserLog.LogType.ClockOutBySigningIn, currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
            }

            // Saves and reloads only when a clock-in or clock-out was actually recorded. The
            // status text is set after reload, so the redraw does not overwrite it.
            if (hasClockedIn | hasClockedOut)
            {
                etc.save();

                reload();
            }
            if (hasClockedIn) statusLbl.Text = "Status: Successfully clocked-in";
            else if (hasClockedOut) statusLbl.Text = "Status: Successfully clocked-out";
        }

        /// <summary>
        /// Acts only when the last entry is incomplete. It leaves that entry as it is, appends a
        /// new TimeClock, clocks it in at the current time, saves and logs, then redraws through
        /// reload.
        /// </summary>
        private void newTimeBtn_Click(object sender, EventArgs e)
        {
            EmpTimeClock etc = etcTodayListCont.getItemAtIndex();
            if (etc != null)
            {
                if (etc.TimeClockList != null)
                {
                    if (etc.TimeClockList.Count > 0)
                    {
                        if (etc.TimeClockList[etc.TimeClockList.Count - 1] == null) return;
                        if (!etc.TimeClockList[etc.TimeClockList.Count - 1].Complete)
                        {
                            TimeClock tc = new TimeClock();
                            etc.TimeClockList.Add(tc);

                            clockInTimeLbl.Text = "Not Set";
                            clockOutTimeLbl.Text = "Not Set";
                            signInOutBtn.Text = "Clock-Out";
                            newTimeBtn.Visible = false;

                            //Try and set Clock In Time for the new TimeClock

                            bool hasClockedIn = false;
                            bool hasClockInTime = false;

                            DateTime now = NORMETOClock.getNow();
                            EmpTimeClock.setTimeClockLabelText2(ref hasClockedIn, ref hasClockInTime, now, clockInTimeLbl, tc, EmpTimeClockWrapper.TimeClockType.ClockIn);

                            //Save TimeClock Object to database
                            etc.save();

                            if (userStatus.Equals(MainPage.UserStatus.LoggedIn))
                                NORMETOAdmin.Admin.addUserLog((int)UserLog.Modules.EmployeeTimeClock, (short)UserLog.LogType.ClockedIn, currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
                            else if (userStatus.Equals(MainPage.UserStatus.LoggedOut))
                                NORMETOAdmin.Admin.addUserLog((int)UserLog.Modules.EmployeeTimeClock, (short)(UserLog.LogType.ClockInByUser), currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
                            reload();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Goes through this_FormClosing, so the window is cleared and hidden rather than disposed.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// Saves the employee's disableTimeClockNotification flag at once on every check change
        /// made by the user.
        /// </summary>
        private void disableThisCB_CheckedChanged(object sender, EventArgs e)
        {
            currEmp.disableTimeClockNotification = disableThisCB.Checked;
            NORMETOAdmin.Admin.updateEmp(currEmp);
        }

        /// <summary>
        /// Opens the context menu only for a right-click on an actual row, so right-clicking empty
        /// space shows nothing.
        /// </summary>
        private void timeClockListView_MouseUp(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.ListViewHitTestInfo info = timeClockListView.HitTest(e.Location);
            if (info.Item != null)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                    timeClockUserContextMenu.Show(timeClockListView, e.Location);
            }
        }

        private void removeMenuItem_Click(object sender, EventArgs e)
        {
            EmpTimeClockWrapper wrap = getTimeClockFromListView();
            removeTimeClock(wrap);
        }

        /// <summary>
        /// Uses the wrapper's record and index to remove one TimeClock, then saves the whole
        /// record, writes a log entry and redraws from the saved data.
        /// </summary>
        private void removeTimeClock(EmpTimeClockWrapper wrap)
        {
            wrap.empTimeClock.TimeClockList.RemoveAt(wrap.timeClockIndex.Value);
            wrap.empTimeClock.save();
            NORMETOAdmin.Admin.addUserLog((int)UserLog.Modules.EmployeeTimeClock, (short)UserLog.LogType.ClockedIn, currEmp.empid + " (" + currEmp.last + ", " + currEmp.first + "), Day: " + wrap.empTimeClock.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
            reload();
        }

        /// <summary>
        /// Prefers the Tag of the first selected row, then falls back to the list view's own Tag.
        /// It returns null when neither holds an EmpTimeClockWrapper.
        /// </summary>
        private EmpTimeClockWrapper getTimeClockFromListView()
        {
            if (timeClockListView.SelectedItems != null)
            {
                if (timeClockListView.SelectedItems.Count > 0)
                {
                    ListViewItem lvi = timeClockListView.SelectedItems[0];
                    if (lvi != null)
                    {
                        if (lvi.Tag != null)
                        {
                            if (lvi.Tag is EmpTimeClockWrapper)
                                return (EmpTimeClockWrapper)lvi.Tag;
                        }
                    }
                }
            }
            if (timeClockListView.Tag != null)
                if (timeClockListView.Tag is EmpTimeClockWrapper)
                    return (EmpTimeClockWrapper)timeClockListView.Tag;
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a list on the right with Time In, Time Out and Total columns, and a
        /// "Remove" context menu. The "Reclock-In" button starts hidden until reload or a click
        /// shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Insight3.timeClockUserNotification));
            this.closeBtn = new System.Windows.Forms.Button();
            this.clockOutTimeLbl = new System.Windows.Forms.Label();
            this.clockInTimeLbl = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.signInOutBtn = new System.Windows.Forms.Button();
            this.statusLbl = new System.Windows.Forms.Label();
            this.newTimeBtn = new System.Windows.Forms.Button();
            this.disableThisCB = new System.Windows.Forms.CheckBox();
            this.timeClockListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.timeClockUserContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timeClockUserContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(12, 155);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(91, 27);
            this.closeBtn.TabIndex = 104;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // clockOutTimeLbl
            // 
            this.clockOutTimeLbl.AutoSize = true;
            this.clockOutTimeLbl.Location = new System.Drawing.Point(34, 64);
            this.clockOutTimeLbl.Name = "clockOutTimeLbl";
            this.clockOutTimeLbl.Size = new System.Drawing.Size(43, 13);
            this.clockOutTimeLbl.TabIndex = 102;
            this.clockOutTimeLbl.Text = "Not Set";
            // 
            // clockInTimeLbl
            // 
            this.clockInTimeLbl.AutoSize = true;
            this.clockInTimeLbl.Location = new System.Drawing.Point(34, 27);
            this.clockInTimeLbl.Name = "clockInTimeLbl";
            this.clockInTimeLbl.Size = new System.Drawing.Size(43, 13);
            this.clockInTimeLbl.TabIndex = 101;
            this.clockInTimeLbl.Text = "Not Set";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(17, 46);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 13);
            this.label15.TabIndex = 100;
            this.label15.Text = "Sign-Out Time:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 99;
            this.label1.Text = "Sign-In Time:";
            // 
            // signInOutBtn
            // 
            this.signInOutBtn.BackColor = System.Drawing.Color.Navy;
            this.signInOutBtn.ForeColor = System.Drawing.Color.White;
            this.signInOutBtn.Location = new System.Drawing.Point(12, 89);
            this.signInOutBtn.Name = "signInOutBtn";
            this.signInOutBtn.Size = new System.Drawing.Size(91, 27);
            this.signInOutBtn.TabIndex = 98;
            this.signInOutBtn.Text = "Clock-In";
            this.signInOutBtn.UseVisualStyleBackColor = false;
            this.signInOutBtn.Click += new System.EventHandler(this.signInOutBtn_Click);
            // 
            // statusLbl
            // 
            this.statusLbl.AutoSize = true;
            this.statusLbl.Location = new System.Drawing.Point(121, 158);
            this.statusLbl.Name = "statusLbl";
            this.statusLbl.Size = new System.Drawing.Size(69, 13);
            this.statusLbl.TabIndex = 105;
            this.statusLbl.Text = "Status: None";
            // 
            // newTimeBtn
            // 
            this.newTimeBtn.BackColor = System.Drawing.Color.Navy;
            this.newTimeBtn.ForeColor = System.Drawing.Color.White;
            this.newTimeBtn.Location = new System.Drawing.Point(12, 122);
            this.newTimeBtn.Name = "newTimeBtn";
            this.newTimeBtn.Size = new System.Drawing.Size(91, 27);
            this.newTimeBtn.TabIndex = 106;
            this.newTimeBtn.Text = "Clock-In";
            this.newTimeBtn.UseVisualStyleBackColor = false;
            this.newTimeBtn.Visible = false;
            this.newTimeBtn.Click += new System.EventHandler(this.newTimeBtn_Click);
            // 
            // disableThisCB
            // 
            this.disableThisCB.AutoSize = true;
            this.disableThisCB.Location = new System.Drawing.Point(124, 176);
            this.disableThisCB.Name = "disableThisCB";
            this.disableThisCB.Size = new System.Drawing.Size(153, 17);
            this.disableThisCB.TabIndex = 107;
            this.disableThisCB.Text = "Disable this on Sign In/Out";
            this.disableThisCB.UseVisualStyleBackColor = true;
            this.disableThisCB.CheckedChanged += new System.EventHandler(this.disableThisCB_CheckedChanged);
            // 
            // timeClockListView
            // 
            this.timeClockListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.timeClockListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.timeClockListView.FullRowSelect = true;
            this.timeClockListView.GridLines = true;
            this.timeClockListView.HideSelection = false;
            this.timeClockListView.Location = new System.Drawing.Point(109, 12);
            this.timeClockListView.Name = "timeClockListView";
            this.timeClockListView.Size = new System.Drawing.Size(396, 143);
            this.timeClockListView.TabIndex = 108;
            this.timeClockListView.UseCompatibleStateImageBehavior = false;
            this.timeClockListView.View = System.Windows.Forms.View.Details;
            this.timeClockListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.timeClockListView_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Time In";
            this.columnHeader1.Width = 112;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Time Out";
            this.columnHeader2.Width = 114;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Total";
            this.columnHeader3.Width = 160;
            // 
            // timeClockUserContextMenu
            // 
            this.timeClockUserContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeMenuItem1});
            this.timeClockUserContextMenu.Name = "timeClockShortContextMenu";
            this.timeClockUserContextMenu.Size = new System.Drawing.Size(118, 26);
            // 
            // removeMenuItem1
            // 
            this.removeMenuItem1.Name = "removeMenuItem1";
            this.removeMenuItem1.Size = new System.Drawing.Size(117, 22);
            this.removeMenuItem1.Text = "Remove";
            this.removeMenuItem1.Click += new System.EventHandler(this.removeMenuItem_Click);
            // 
            // timeClockUserNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 197);
            this.Controls.Add(this.timeClockListView);
            this.Controls.Add(this.disableThisCB);
            this.Controls.Add(this.newTimeBtn);
            this.Controls.Add(this.statusLbl);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.clockOutTimeLbl);
            this.Controls.Add(this.clockInTimeLbl);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.signInOutBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "timeClockUserNotification";
            this.Text = "Time Clock";
            this.timeClockUserContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
