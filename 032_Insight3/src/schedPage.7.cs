/*
 * Handles the scheduler page's UI events and paints its day grids. The schedPage handlers snap the
 * weekly picker to Sunday and relabel the seven day columns, recolour the sync status panel from
 * the external appointment sync state, keep the two year-out checkboxes in step, jump either date
 * picker to preset dates, and write a month of appointments to an ICS file. DGTableStyle paints
 * one day column of a DataGrid. calcLast first turns the per-row appointment arrays in obj into a
 * two-lane layout in old. Paint then draws each row either full width or as two half-width lanes,
 * stretching each block upward over the earlier rows of the same appointment. NoSelectTableStyle,
 * its base, blocks cell editing and paints plain text cells, highlighting values that contain a
 * dash and the current row.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using normeto.libs;
using normeto.libs.Interface;
using normeto.opti.utilities;
using DataGrid = System.Windows.Forms.DataGrid;
using Point = System.Drawing.Point;
using File = System.IO.File;

namespace Insight3
{
    /// <summary>
    /// Summary description for schedPage.
    /// </summary>
    public partial class schedPage : Callaren.mainPage_win, ISchedPage
    {
        /// <summary>
        /// Day names in DayOfWeek order, so index 0 is Sunday.
        /// </summary>
        private static string[] cols = new string[]
            {"Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday"};

        public enum viewType
        {
            calendar,
            schedule
        }

        #region Scheduler Event Handlers

        /// <summary>
        /// Moves the weekly view to the week that holds the picked date. The date is pulled back to
        /// that week's Sunday and stored in wk_sunday, and the headers of grid columns 1 through 7
        /// are rewritten for the seven days from that Sunday; column 0 keeps its header.
        /// </summary>
        private void weeklyDatePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTime curday = weeklyDatePicker.Value;

            int dayOfWeek = (int) curday.DayOfWeek;

            // Sunday is 0 in DayOfWeek, so the value is the number of days since Sunday; a
            // Thursday (4) goes back four days, and a Sunday is left as it is.
            if (dayOfWeek != 0)
            {
                curday = curday.AddDays(-dayOfWeek); // subtract days so the date is Sunday.
            }

            wk_sunday = curday;

            DataGridTableStyle ts = (DataGridTableStyle) dataGrid1.TableStyles[0];
            for (int i = 1; i < 8; i++)
            {
                // The header is the short day name followed by month/day, for example "Sun
                // (3/8)"; curday then advances one day per column.
                ts.GridColumnStyles[i].HeaderText = curday.ToString("ddd    (M/d)");
                curday = curday.AddDays(1);
            }

            // Re-runs the weekly employee selection handler directly, with null event args, only
            // after wk_sunday and the headers are already updated.
            empWeeklyComboBox_SelectedIndexChanged(this, null);
        }


        /// <summary>
        /// Picks the panel colours. Navy on green means in sync, and white-smoke on red means not
        /// in sync or no external sync object. Sky blue and yellow mark the Waiting and
        /// EnabledOn_Another_Computer states. With Eppointment installed, only its isSynchronizing
        /// result counts; otherwise the external appointment sync object decides.
        /// </summary>
        private void checkExternalSyncStatus(object sender, EventArgs e)
        {
            //default
            bool synced = true;
            //check for EppointmentWindow
            if (eppointmentInstalled)
                synced = EppointmentWindow.EppointmentWindow.isSynchronizing();

            Color redAlert = Color.Red;
            Color blackAlert = Color.WhiteSmoke;
            Color greenOK = Color.MediumSeaGreen;
            Color navyOK = Color.Navy;

            // These colours come from synced before it is reassigned below. Without Eppointment
            // they therefore start as navy on green and change only when the sync object is
            // missing or the switch matches a status.
            Color panelforeColor = synced ? navyOK : blackAlert;
            Color panelbackColor = synced ? greenOK : redAlert;


            if (!eppointmentInstalled)
            {
                if (admin.getExternalAppointmentSync() != null)
                    synced = admin.getExternalAppointmentSync().isRefreshingSchedule(null);
                else
                {
                    //external sync not enabled
                    panelforeColor = blackAlert;
                    panelbackColor = redAlert;
                }

                // When isRefreshingSchedule returns false, a status the switch does not list
                // leaves the navy-on-green colours in place.
                if (!synced)
                {
                    //happens when there is a conflict!
                    Color attentionAlertbg = Color.Yellow;
                    Color attentionAlertfg = Color.Navy;
                    Color warningAlertbg = Color.SkyBlue;
                    Color warningAlertfg = Color.WhiteSmoke;

                    // This switch only runs when external sync reports it is not refreshing.
                    // Disabled and Removed show red, Waiting shows sky blue, and EnabledOn_Another_Computer
                    // shows yellow.
                    if (admin.getExternalAppointmentSync() != null)
                        switch (admin.getExternalAppointmentSync().getSyncStatus())
                        {
                            case AppointmentSyncStatus.Disabled:
                                panelforeColor = blackAlert;
                                panelbackColor = redAlert;
                                break;
                            case AppointmentSyncStatus.Removed:
                                panelforeColor = blackAlert;
                                panelbackColor = redAlert;
                                break;
                            case AppointmentSyncStatus.Waiting:
                                panelforeColor = warningAlertfg;
                                panelbackColor = warningAlertbg;
                                break;
                            case AppointmentSyncStatus.EnabledOn_Another_Computer:
                                panelforeColor = attentionAlertfg;
                                panelbackColor = attentionAlertbg;
                                break;
                        }
                }
            }

            // Checking the back colour alone is enough, because each back colour used here is
            // paired with exactly one fore colour: red with white-smoke, green with navy, sky blue
            // with white-smoke and yellow with navy.
            if (panel1.BackColor.Equals(panelbackColor) == false)
            {
                panel1.BackColor = panelbackColor;
                panel1.ForeColor = panelforeColor;

                // Only Label children are recoloured; other controls in the panel keep their own
                // colours.
                foreach (var Control in panel1.Controls)
                {
                    if (Control is Label)
                    {
                        ((Label) Control).ForeColor = panelforeColor;
                        ((Label) Control).BackColor = panelbackColor;
                    }
                }
            }

            // Runs on every call, including when the colours did not change.
            CrystalGUI.updateGUIcolors(panel1);
        }

        /// <summary>
        /// Checks all five time checkboxes at once.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            checkBoxTimeAM.Checked = true;
            checkBoxTimeEarly.Checked = true;
            checkBoxTimeLate.Checked = true;
            checkBoxTimeLunch.Checked = true;
            checkBoxTimePM.Checked = true;
        }

        /// <summary>
        /// Clears the same five time checkboxes.
        /// </summary>
        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            checkBoxTimeAM.Checked = false;
            checkBoxTimeEarly.Checked = false;
            checkBoxTimeLate.Checked = false;
            checkBoxTimeLunch.Checked = false;
            checkBoxTimePM.Checked = false;
        }

        /// <summary>
        /// Shared handler for checkBoxYearOut and checkBoxYearOutWkly. Whichever box was clicked
        /// sets hideYearOut, the other box is set to match, and the schedule is reloaded.
        /// </summary>
        private void checkBoxYearOut_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox) sender;

            hideYearOut = !cb.Checked;

            //make sure to disconnect events when changing values so they don't call each other
            checkBoxYearOut.CheckedChanged -= checkBoxYearOut_CheckedChanged;
            checkBoxYearOutWkly.CheckedChanged -= checkBoxYearOut_CheckedChanged;

            checkBoxYearOut.Checked = !hideYearOut;
            checkBoxYearOutWkly.Checked = !hideYearOut;

            checkBoxYearOut.CheckedChanged += checkBoxYearOut_CheckedChanged;
            checkBoxYearOutWkly.CheckedChanged += checkBoxYearOut_CheckedChanged;


            // Runs once per click, after both boxes already agree.
            reload();
        }


        /// <summary>
        /// Re-runs the grid's size handler so the layout is recomputed for the new weekend setting,
        /// then stores the setting under SchedHideWeekend as Yes or No.
        /// </summary>
        private void checkBoxWeek5_CheckedChanged(object sender, EventArgs e)
        {
            dataGrid1_SizeChanged(sender, e);

            NORMETOAdmin.setIniValue("SchedHideWeekend", checkBoxWeek5.Checked ? "Yes" : "No", true);
        }

        private void tabPage2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Jumps three months past today. Tab 0 sets dateTimePicker1, and any other tab sets
        /// weeklyDatePicker; buttons 12 to 15 follow the same rule.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
                dateTimePicker1.Value = DateTime.Today.AddMonths(3);
            else
                weeklyDatePicker.Value = DateTime.Today.AddMonths(3);
        }

        /// <summary>
        /// Six months past today, on the picker of the selected tab.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
                dateTimePicker1.Value = DateTime.Today.AddMonths(6);
            else
                weeklyDatePicker.Value = DateTime.Today.AddMonths(6);
        }

        /// <summary>
        /// One year past today, on the picker of the selected tab.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
                dateTimePicker1.Value = DateTime.Today.AddYears(1);
            else
                weeklyDatePicker.Value = DateTime.Today.AddYears(1);
        }

        /// <summary>
        /// Two years past today, on the picker of the selected tab.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
                dateTimePicker1.Value = DateTime.Today.AddYears(2);
            else
                weeklyDatePicker.Value = DateTime.Today.AddYears(2);
        }

        /// <summary>
        /// Returns the selected tab's picker to today.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
                dateTimePicker1.Value = DateTime.Today;
            else
                weeklyDatePicker.Value = DateTime.Today;
        }

        /// <summary>
        /// Opens the waitlist through showWaitlist with null sender and args.
        /// </summary>
        private void button16_Click(object sender, EventArgs e)
        {
            showWaitlist(null, null);
        }

        private void schedPage_Load(object sender, EventArgs e)
        {
            // When the WPF scheduler is in use, the two DataGrids are not refocused.
            if (!admin.UseWpfScheduler)
            {
                reFocusCursor(dataGrid3);
                reFocusCursor(dataGrid1);
            }
        }

        private void label1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking label1 is the only code shown here that reveals the export button.
            exportICS.Visible = true;
        }

        /// <summary>
        /// Exports one employee's month as iCalendar text. The employee comes from
        /// empMonthlyComboBox, the month from monthPicker and the location from getLocationID. The
        /// entries sit between getICSwrap(true) and getICSwrap(false), are written to
        /// temp\schedule.ics under rootDir, and the path is then handed to runThread.
        /// </summary>
        private void exportICS_Click(object sender, EventArgs e)
        {
            // With nothing selected the cast yields null, and reading empid throws a
            // NullReferenceException.
            int empid = ((Employee) empMonthlyComboBox.SelectedItem).empid;
            AuditLog_RecordAction.AddWrapper da = null;
            Schedule[] myLog = admin.getMonthlySchedule(monthPicker.Value, empid, getLocationID(), out da);

            StringBuilder sb = new StringBuilder();
            sb.Append(Schedule.getICSwrap(true));

            for (int i = 0; i < myLog.Length; i++)
            {
                // Deleted and cancelled appointments are left out of the export.
                if (myLog[i].deleted || myLog[i].cancelled)
                {
                    continue;
                }
                sb.Append(myLog[i].getICS());
            }
            sb.Append(Schedule.getICSwrap(false));

            const string fileLoc = "\\temp\\schedule.ics";

            // WriteAllText replaces any earlier export at the same path.
            File.WriteAllText(NORMETOAdmin.rootDir + fileLoc, sb.ToString());
            NORMETOAdmin.runThread(NORMETOAdmin.rootDir + fileLoc, null);
        }

        #endregion Scheduler Event Handlers

        #region ISchedPage Functions

        /// <summary>
        /// Shows the waitlist.
        /// </summary>
        /// <param name="admin">AbeSQL backend to pull lists from</param>
        /// <param name="acctid">ACCTID for patient; -1 for everyone</param>
        /// <param name="locid">LocationID of schedule</param>
        /// <param name="date">Current date (for new waitlist screen)</param>
        public void ShowPatientWaitList(NORMETOAdmin admin, int acctid, int locid, DateTime? date)
        {
            // Any acctid of zero or below, not only -1, opens the list for everyone, and locid and
            // date are then ignored.
            var wait = acctid > 0
                ? new schedPage_waitlist(admin, acctid, locid, date)
                : new schedPage_waitlist(admin);

            wait.Show();
        }

        public void PatComm(object sender, EventArgs e)
        {
            new patientCommunicator();
        }

        public void AddCorrespondanceNotes(int[] _acctids, string text)
        {
            Callaren.Utilities3.addCorrespondanceNotes(_acctids, "");
        }

        #endregion ISchedPage Functions
    }

    /// <summary>
    /// Paints one day column of the schedule grid. obj holds the appointments for each grid row,
    /// and calcLast turns it into old, a layout of two lanes per row, which Paint uses to draw
    /// merged blocks.
    /// </summary>
    public class DGTableStyle : NoSelectTableStyle
    {
        /// <summary>
        /// One NoWrap format is shared by every column, so names are clipped to their rectangle
        /// instead of wrapping onto more lines.
        /// </summary>
        public static StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);

        public int col;
        /// <summary>
        /// Incremented on each call of the full Paint overload.
        /// </summary>
        public int count;

        public string customString;

        public Employee[] emps;

        public string flagText1;
        public string flagText2;
        /// <summary>
        /// Pixel height of the grid header; a block whose top would rise above it gets clipping
        /// applied so the header stays visible.
        /// </summary>
        public int header_height = 21;
        /// <summary>
        /// Row-indexed appointment arrays. A null or empty entry means no appointment, and more
        /// than two means the row is shown as a count.
        /// </summary>
        public Schedule[][] obj;


        /// <summary>
        /// Per row, a two-element array holding the left and right lanes. The same appointment in
        /// both lanes means full width, and null means an empty lane.
        /// </summary>
        public Schedule[][] old;

        public schedPage sp;
        public ScheduleApptType[] stypes;

        /// <summary>
        /// old is left null here, so the first Paint runs calcLast.
        /// </summary>
        public DGTableStyle(Schedule[][] obj, int column, schedPage sp, string _customString,
                            ScheduleApptType[] _stypes,
                            Employee[] _emps, string _flagText1, string _flagText2) : base(sp, false)
        {
            count = 0;
            this.obj = obj;
            col = column;
            this.sp = sp;
            customString = _customString;
            stypes = _stypes;
            emps = _emps;
            flagText1 = _flagText1;
            flagText2 = _flagText2;
        }

        /// <summary>
        /// Builds old row by row from obj, each row looking only at the previous row's lanes, so a
        /// continuing appointment keeps the lane it already had. Rows with two or more entries
        /// first drop acctid 1 entries, changing obj in place, until one entry is left.
        /// </summary>
        public virtual void calcLast()
        {
            old = new Schedule[obj.Length][];

            for (int i = 0; i < obj.Length; i++)
            {
                if (obj[i] != null && obj[i].Length > 1)
                {
                    for (int j = 0; j < obj[i].Length; j++)
                    {
                        if (obj[i].Length == 1)
                        {
                            break;
                        }
                        // Decrementing j after a removal re-examines the entry that shifted into
                        // index j. The break at length 1 means a row made only of acctid 1 entries
                        // keeps its last one: [X, Y] becomes [Y].
                        if (obj[i][j].acctid == 1)
                        {
                            obj[i] = removeItem(obj[i], j--);
                        }
                    }
                }

                // No appointments or more than two leave both lanes empty; Paint draws those rows
                // from the count, not the lanes.
                if (obj[i] == null || obj[i].Length == 0 || obj[i].Length > 2)
                {
                    var tmp = new Schedule[2];
                    tmp[0] = null;
                    tmp[1] = null;
                    old[i] = tmp;
                }
                else if (obj[i].Length == 1)
                {
                    // A single appointment takes full width when it starts the column or follows a
                    // row with both lanes empty.
                    if (i == 0 || (old[i - 1][0] == null && old[i - 1][1] == null))
                    {
                        var tmp = new Schedule[2];
                        tmp[0] = obj[i][0];
                        tmp[1] = obj[i][0];
                        old[i] = tmp;
                    }
                    else if (old[i - 1][0] != null && old[i - 1][0].Equals(obj[i][0]))
                    {
                        // The appointment was in the previous row's left lane: it stays left with
                        // the right lane empty, unless it filled both lanes, in which case it
                        // stays full width.
                        if (old[i - 1][1] == null || !old[i - 1][1].Equals(obj[i][0]))
                        {
                            var tmp = new Schedule[2];
                            tmp[0] = obj[i][0];
                            tmp[1] = null;
                            old[i] = tmp;
                        }
                        else if (old[i - 1][1].Equals(obj[i][0]))
                        {
                            var tmp = new Schedule[2];
                            tmp[0] = obj[i][0];
                            tmp[1] = obj[i][0];
                            old[i] = tmp;
                        }
                    }
                    else if (old[i - 1][1] != null && old[i - 1][1].Equals(obj[i][0]))
                    {
                        // Mirror case for the right lane: it stays right with the left lane empty,
                        // or stays full width if the previous row had it in both lanes.
                        if (old[i - 1][0] == null || !old[i - 1][0].Equals(obj[i][0]))
                        {
                            var tmp = new Schedule[2];
                            tmp[0] = null;
                            tmp[1] = obj[i][0];
                            old[i] = tmp;
                        }
                        else
                        {
                            var tmp = new Schedule[2];
                            tmp[0] = obj[i][0];
                            tmp[1] = obj[i][0];
                            old[i] = tmp;
                        }
                    }
                    else
                    {
                        // An appointment not in either of the previous row's lanes starts full
                        // width.
                        var tmp = new Schedule[2];
                        tmp[0] = obj[i][0];
                        tmp[1] = obj[i][0];
                        old[i] = tmp;
                    }
                }
                else
                {
                    // Two appointments are swapped when the first was in the previous right lane
                    // or the second in the previous left lane, so each keeps its lane. For
                    // example, a previous row [A, A] and this row [A, B] give [B, A], and fixOld
                    // then moves the earlier A rows to the right lane.
                    bool revert = false;
                    if (i == 0 || (old[i - 1][0] == null && old[i - 1][1] == null))
                    {
                        var tmp = new Schedule[2];
                        tmp[0] = obj[i][0];
                        tmp[1] = obj[i][1];
                        old[i] = tmp;
                    }
                    else if ((old[i - 1][1] != null && old[i - 1][1].Equals(obj[i][0])) ||
                             (old[i - 1][0] != null && old[i - 1][0].Equals(obj[i][1])))
                    {
                        revert = true;
                    }

                    if (revert)
                    {
                        var tmp = new Schedule[2];
                        tmp[0] = obj[i][1];
                        tmp[1] = obj[i][0];
                        old[i] = tmp;
                    }
                    else
                    {
                        var tmp = new Schedule[2];
                        tmp[0] = obj[i][0];
                        tmp[1] = obj[i][1];
                        old[i] = tmp;
                    }

                    fixOld(i);
                }
            }
        }

        private static int findHeight(Schedule[][] obj, int row, int index)
        {
            int height = 1;
            try
            {
                Schedule st = obj[row][index];
                while (st.Equals(obj[row - height][0]))
                {
                    if (obj[row - 1].Length != 1)
                    {
                        return height;
                    }
                    height++;
                }
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
            }
            return height;
        }

        /// <summary>
        /// Walks back from row num while earlier rows show one of this row's appointments full
        /// width, nulling their other lane so the whole run sits in the lane it has in row num. It
        /// stops at the first row that does not match. For example, with rows 0 and 1 at [A, A] and
        /// row 2 at [B, A], both earlier rows become [null, A].
        /// </summary>
        private void fixOld(int num)
        {
            for (int i = num; i > 0; i--)
            {
                if (old[num][0].Equals(old[i - 1][0]) && old[num][0].Equals(old[i - 1][1]))
                {
                    old[i - 1][1] = null;
                }
                else if (old[num][1].Equals(old[i - 1][0]) && old[num][1].Equals(old[i - 1][1]))
                {
                    old[i - 1][0] = null;
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// With dispApptType unchecked, the status colour is the first match in a fixed order:
        /// null, acctid 1, signed out, signed in, showed, cancelled, left message, confirmed, year
        /// out, and otherwise unconfirmed. A signed-out and confirmed appointment therefore gets
        /// the soButt colour. When checked, the colour comes from the appointment type.
        /// </summary>
        private Brush getColor(Schedule s)
        {
            if (!sp.dispApptType.Checked)
            {
                if (s == null)
                {
                    // Pink marks a missing appointment.
                    return new SolidBrush(Color.Pink);
                }
                if (s.acctid == 1)
                {
                    return new SolidBrush(sp.tempButt.BackColor); //BLOCK
                }
                if (s.signedout)
                {
                    return new SolidBrush(sp.soButt.BackColor); //SIGNEDOUT
                }
                if (s.signedin)
                {
                    return new SolidBrush(sp.siButt.BackColor); //SIGNEDIN
                }
                if (s.showed)
                {
                    return new SolidBrush(sp.missedButt.BackColor); //MISSED
                }
                if (s.cancelled)
                {
                    return new SolidBrush(sp.canButt.BackColor); //CANCELED
                }
                if (s.leftMessage)
                {
                    return new SolidBrush(sp.leftMessButt.BackColor); //LEFT MESSAGE
                }
                if (s.confirmed)
                {
                    return new SolidBrush(sp.confirmButt.BackColor); //CONFIRMED
                }
                if (s.yearOut)
                {
                    return new SolidBrush(sp.yearOutButt.BackColor); //YEARLY CHECKUP
                }
                return new SolidBrush(sp.unConButt.BackColor); //UNCONFIRMED
            }
            return getColor(s.Typec);
        }

        /// <summary>
        /// Looks up typec - 1 in stypes. Indexes 1 to 10 map to the built-in status buttons, and
        /// indexes above 10 map to customButtons[i - 11], so 13 gives customButtons[2]. An index
        /// past the last custom button, and 0 or any other value, gives white.
        /// </summary>
        private Brush getColor(int typec)
        {
            int i = ScheduleApptType.getIndex(stypes, typec - 1);
            //return array index value
            if (i > 10)
            {
                i = i - 11;
                //user defined
                if (i < sp.customButtons.Length)
                {
                    return new SolidBrush(sp.customButtons[i].BackColor);
                }
                return new SolidBrush(Color.White);
            }
            switch (i)
            {
                case 1:
                    return new SolidBrush(sp.siButt.BackColor); //SIGNEDIN
                case 2:
                    return new SolidBrush(sp.soButt.BackColor); //SIGNEDOUT
                case 3:
                    return new SolidBrush(sp.confirmButt.BackColor); //CONFIRMED
                case 4:
                    return new SolidBrush(sp.leftMessButt.BackColor); //LEFT MESSAGE
                case 5:
                    return new SolidBrush(sp.unConButt.BackColor); //UNCONFIRMED
                case 6:
                    return new SolidBrush(sp.blockButt.BackColor); //BLOCK
                case 7:
                    return new SolidBrush(sp.missedButt.BackColor); //MISSED
                case 8:
                    return new SolidBrush(sp.tempButt.BackColor); //TEMP
                case 9:
                    return new SolidBrush(sp.canButt.BackColor); //CANCELED
                case 10:
                    return new SolidBrush(sp.yearOutButt.BackColor); //YEARLY CHECKUP
                default:
                    return new SolidBrush(Color.White);
            }
        }

        /// <summary>
        /// Forwards to the page's getName, which builds the cell text for an appointment from this
        /// column's settings.
        /// </summary>
        private string getName(Schedule sched, string customString, ScheduleApptType[] stypes, Employee[] emps,
                               string flagText1,
                               string flagText2, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return sp.getName(sched, customString, stypes, emps, flagText1, flagText2, out alAddWrapList);
        }

        /// <summary>
        /// Both short overloads forward to the full Paint with a white background, a coral
        /// foreground and right alignment.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            Paint(g, Bounds, Source, RowNum, Brushes.White, Brushes.Coral, true);
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum,
                                      bool AlignToRight)
        {
            Paint(g, Bounds, Source, RowNum, Brushes.White, Brushes.Coral, true);
        }

        /// <summary>
        /// A row with no appointments shows its cell text on the off or available colour. A row
        /// with more than two shows a count. One or two are drawn from the lanes in old, each block
        /// redrawn from its first row down to this one so a multi-row appointment looks like a
        /// single block with its name at the top.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum,
                                      Brush BackBrush, Brush ForeBrush,
                                      bool AlignToRight)
        {
            count++;
            try
            {
                // The layout is built lazily on the first paint and is not rebuilt while old stays
                // set.
                if (old == null || old[0] == null)
                {
                    calcLast();
                }
                int apptCount = 0;
                if (obj[RowNum] != null)
                {
                    apptCount = obj[RowNum].Length;
                }
                Font f = new Font(FontFamily.GenericSansSerif, 8.25f);
                string s = null;
                try
                {
                    object o = GetColumnValueAtRow(Source, RowNum);
                    if (o is string)
                        s = (string) o;
                }
                catch (Exception e)
                {
                    Logger.WriteError(e);
                }

                try
                {
                    if (apptCount == 0)
                    {
                        // off
                        if (s == null || "Off".Equals(s) || "Lunch".Equals(s))
                        {
                            BackBrush = new SolidBrush(sp.offButt.BackColor);
                            if (s == null || "Off".Equals(s))
                            {
                                s = "";
                            }
                        }
                        else if ("Available".Equals(s))
                        {
                            BackBrush = new SolidBrush(sp.availButt.BackColor);
                            s = "";
                        }
                    }
                    else if (apptCount > 2)
                    {
                        // For example, 3 entries give "3 appointments" on the block colour.
                        s = new StringBuilder().Append(apptCount).Append(" appointments").ToString();
                        BackBrush = new SolidBrush(sp.blockButt.BackColor);
                    }
                    else
                    {
                        // Same appointment in both lanes: draw one full-width block.
                        if (old[RowNum][0] != null && old[RowNum][1] != null && old[RowNum][0].Equals(old[RowNum][1]))
                        {
                            BackBrush = getColor(old[RowNum][0]);
                            int h = 0;
                            // h counts the consecutive earlier rows whose left lane holds the same
                            // appointment, so the third row of a block has h = 2.
                            for (int t = 1; (RowNum - t) > -1; t++)
                            {
                                if (!old[RowNum][0].Equals(old[RowNum - t][0]))
                                {
                                    break;
                                }
                                h++;
                            }
                            List<AuditLog_RecordAction.AddWrapper> tasks;
                            s = getName(old[RowNum][0], customString, stypes, emps, flagText1, flagText2, out tasks);
                            // The block reaches up h rows, with one extra pixel per row for the
                            // grid line; with 20-pixel rows and h = 2, its top is 42 px above this
                            // row and its height is 62.
                            int y = (Bounds.Y - (h * (Bounds.Height + 1)));
                            int height = Bounds.Height + (h * (Bounds.Height + 1));
                            // When the block's top reaches into the header, everything above this
                            // row is excluded from the clip so the header is not painted over.
                            if (y < header_height)
                            {
                                g.ExcludeClip(new Rectangle(Bounds.X, 0, Bounds.Width, (Bounds.Y - 1)));
                            }
                            g.FillRectangle(BackBrush, Bounds.X, y, Bounds.Width, height);
                            if (!sp.hideDescriptions)
                            {
                                g.DrawString(s, f, Brushes.Black, new RectangleF(Bounds.X, y, Bounds.Width, height),
                                             sf);
                                //has alforsig tasks
                                if (!string.IsNullOrEmpty(s) && s.StartsWith("*"))
                                {
                                    g.DrawString("*", f, Brushes.Red,
                                                 new RectangleF(Bounds.X, y - 1, g.MeasureString("*", f).Width,
                                                                Bounds.Height),
                                                 sf);
                                }
                            }
                            // Returning skips the single-cell fill at the end.
                            return;
                        }
                        // Split row: each lane is half the width, and the right lane starts one
                        // pixel past the middle.
                        int r = (Bounds.Width/2);
                        for (int i = 0; i < 2; i++)
                        {
                            int x = Bounds.X;
                            if (i == 1)
                            {
                                x += r + 1;
                            }
                            // An empty lane is filled with the off colour over this row only.
                            if (old[RowNum][i] == null)
                            {
                                int h = 0;
                                g.FillRectangle((Brush) new SolidBrush(sp.offButt.BackColor), x, Bounds.Y - h, r,
                                                Bounds.Height + h);
                            }
                            else
                            {
                                BackBrush = getColor(old[RowNum][i]);
                                int h = 0;
                                for (int t = 1; (RowNum - t) > -1; t++)
                                {
                                    if (!old[RowNum][i].Equals(old[RowNum - t][i]))
                                    {
                                        break;
                                    }
                                    h++;
                                }
                                List<AuditLog_RecordAction.AddWrapper> tasks;
                                s = getName(old[RowNum][i], customString, stypes, emps, flagText1, flagText2,
                                            out tasks);
                                // Lane blocks reach up h * Height without the extra pixel per row;
                                // with 20-pixel rows and h = 2, the top is 40 px up and the height
                                // is 60.
                                int y = (Bounds.Y - (h*Bounds.Height));
                                int height = Bounds.Height + (h*Bounds.Height);
                                if (y < header_height)
                                {
                                    // Only the header strip, from 0 to header_height, is excluded
                                    // here.
                                    g.ExcludeClip(new Rectangle(Bounds.X, 0, Bounds.Width, header_height));
                                }
                                g.FillRectangle(BackBrush, x, y, r, height);
                                if (!sp.hideDescriptions)
                                {
                                    g.DrawString(s, f, Brushes.Black, new RectangleF(x, y, r, height), sf);
                                    //has alforsig tasks
                                    if (!string.IsNullOrEmpty(s) && s.StartsWith("*"))
                                    {
                                        g.DrawString("*", f, Brushes.Red,
                                                     new RectangleF(x, y, g.MeasureString("*", f).Width, Bounds.Height),
                                                     sf);
                                    }
                                }
                            }
                            // The divider is drawn after each lane, so it is drawn twice at the
                            // same x.
                            g.DrawLine(Pens.Black, Bounds.X + r, Bounds.Y - 1, Bounds.X + r, Bounds.Y + Bounds.Height + 1);
                        }
                        return;
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteError(e);
                    // After a layout failure the whole cell is painted pink with whatever text s
                    // held.
                    BackBrush = Brushes.Pink;
                }
                // Reached for rows with no appointments, rows with more than two, and after a
                // caught layout failure.
                RectangleF rect = new RectangleF(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                g.FillRectangle(BackBrush, rect);
                g.DrawString(s, f, Brushes.Black, rect, sf);
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                // Any other failure is logged and also shown in a message box, once for each
                // failing paint.
                Logger.MessageBoxShow(e.Message);
            }
        }

        /// <summary>
        /// Returns a copy of o that is one element shorter and leaves out index num, so [A, B, C]
        /// with num 1 gives [A, C]. Entries before num keep their index, and later ones shift down
        /// by one. An empty o makes the new length negative and throws.
        /// </summary>
        private Schedule[] removeItem(Schedule[] o, int num)
        {
            var sa = new Schedule[o.Length - 1];
            for (int i = 0; i < o.Length; i++)
            {
                if (num == i)
                {
                    continue;
                }
                if (num > i)
                {
                    sa[i] = o[i];
                }
                else
                {
                    sa[i - 1] = o[i];
                }
            }
            return sa;
        }
    }

    /// <summary>
    /// Text column whose cells cannot be edited, and whose paint marks the current row and values
    /// containing a dash.
    /// </summary>
    public class NoSelectTableStyle : DataGridTextBoxColumn
    {
        public bool nocolor;
        public Color off;
        public Color on;

        /// <summary>
        /// With a null sp the colours are white for off and green for on; otherwise they come from
        /// the page's off and available buttons.
        /// </summary>
        public NoSelectTableStyle(schedPage sp, bool nocolor)
        {
            if (sp == null)
            {
                off = Color.White;
                on = Color.Green;
            }
            else
            {
                off = sp.offButt.BackColor;
                on = sp.availButt.BackColor;
            }
            this.nocolor = nocolor;
        }

        /// <summary>
        /// Empty override, so clicking a cell opens no text box editor.
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly,
                                     string instantText, bool cellIsVisible)
        {
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum,
                                      Brush BackBrush, Brush ForeBrush,
                                      bool AlignToRight)
        {
            string s = "";
            try
            {
                // A failed cast leaves s as the empty string.
                s = (string) GetColumnValueAtRow(Source, RowNum);
            }
            catch (Exception)
            {
                BackBrush = new SolidBrush(off);
            }

            // A value containing a dash is filled with the on colour. Otherwise the current row
            // (Source.Position) is IndianRed unless nocolor is set, and all other rows are light
            // gray.
            if (s.Contains("-"))
                g.FillRectangle(new SolidBrush(on), Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            else if (RowNum != Source.Position || nocolor)
            {
                g.FillRectangle(Brushes.LightGray, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            }
            else
            {
                g.FillRectangle(Brushes.IndianRed, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            }

            // Splitting on both CR and LF with empty entries removed treats "\r\n" as one break,
            // and each line is drawn 15 px below the one before. For example, "Mon\r\n9-5" draws
            // "Mon" at Bounds.Y in 10 pt black and "9-5" 15 px lower in 8 pt dark blue.
            string[] lines = s.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                Font f = new Font(FontFamily.GenericSansSerif, 10);
                if (lines[i].Contains("-"))
                {
                    f = new Font(FontFamily.GenericSansSerif, 8);
                    g.DrawString(lines[i], f, Brushes.DarkBlue, Bounds.X, Bounds.Y + (i*15));
                }
                else
                    g.DrawString(lines[i], f, Brushes.Black, Bounds.X, Bounds.Y + (i*15));
            }
        }
    }
}
