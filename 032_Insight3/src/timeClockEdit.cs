/*
 * A dialog that adds or edits one TimeClock entry in the TimeClockList of the EmpTimeClock held by
 * a wrapper. The constructor stores the mode, callback, wrapper and createNew flag, then setLayout
 * ticks the checkboxes and, in Edit mode, loads the existing times into the pickers. The button
 * handler picks or creates the target TimeClock and joins the EmpTimeClock's date with each
 * picker's time of day. It then checks the times, saves, writes a user log entry, raises the
 * callback and closes. The checkbox handlers enable each picker only while its box is ticked.
 */
using System;
using System.Windows.Forms;
using VelteRix;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// This class is used to either Add or Edit a TimeClock entry.
    /// </summary>
    public partial class timeClockEdit : Form
    {
        #region Fields

        /// <summary>
        /// Chooses between the Add and Edit branches in both setLayout and the click handler.
        /// </summary>
        private EmpTimeClock.EditMode editMode;
        /// <summary>
        /// Raised with the wrapper only after a successful save; null means no caller is notified.
        /// </summary>
        private EventHandler<TimeClockAddEditArgs> saveArgs;
        /// <summary>
        /// Supplies the EmpTimeClock, its TimeClockList and date, and in Edit mode the
        /// timeClockIndex of the entry to change.
        /// </summary>
        private EmpTimeClockWrapper empTimeClockWrap;
        /// <summary>
        /// Only matters in Add mode: true appends a fresh TimeClock, false reuses the last entry in
        /// the list.
        /// </summary>
        private bool createNew;

        #endregion

        #region Constructors

        /// <summary>
        /// Primary constructor.
        /// </summary>
        public timeClockEdit(EmpTimeClock.EditMode editMode, EventHandler<TimeClockAddEditArgs> saveArgs, EmpTimeClockWrapper empTimeClockWrap, bool createNew) 
        {
            // Must run before setLayout, which writes to the checkboxes, pickers and button that
            // this call creates.
            InitializeComponent();

            this.editMode = editMode;
            this.saveArgs = saveArgs;
            this.empTimeClockWrap = empTimeClockWrap;
            this.createNew = createNew;

            setLayout(this.editMode);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Used to set the layout of the form.
        /// </summary>
        private void setLayout(EmpTimeClock.EditMode editMode)
        {
            // In Add mode both boxes are ticked, so both times are entered by default and the
            // pickers keep their initial values.
            if (editMode.Equals(EmpTimeClock.EditMode.Add))
            {
                this.addEditButton.Text = "Add";

                this.clockInCB.Checked = true;
                this.clockOutCB.Checked = true;
            }
            else if (editMode.Equals(EmpTimeClock.EditMode.Edit)) 
            {
                this.addEditButton.Text = "Update";

                // Edit mode relies on timeClockIndex holding the position of the entry being
                // edited.
                if (this.empTimeClockWrap.empTimeClock.TimeClockList[empTimeClockWrap.timeClockIndex.Value] != null)
                {
                    TimeClock timeClock = this.empTimeClockWrap.empTimeClock.TimeClockList[empTimeClockWrap.timeClockIndex.Value];

                    if (timeClock.ClockInTime.HasValue)
                    {
                        this.clockInCB.Checked = true;

                        // The full DateTime is loaded, but on save only its hour, minute and
                        // second are kept.
                        this.clockInTimePicker.Value = timeClock.ClockInTime.Value;
                    }

                    if (timeClock.ClockOutTime.HasValue) 
                    {
                        this.clockOutCB.Checked = true;

                        this.clockOutTimePicker.Value = timeClock.ClockOutTime.Value;
                    }
                }
            }
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Occurs when the addEditButton is clicked.
        /// </summary>
        private void addEditButton_Click(object sender, EventArgs e)
        {
            // Holds the error text for the failure branches; a new builder replaces it for the log
            // message after saving.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // A missing wrapper or EmpTimeClock is logged and shown, and the form stays open with
            // nothing saved.
            if (this.empTimeClockWrap == null)
            {
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: EmpTimeClockWrapper is null");
                NORMETOLog.printToLog(sb.ToString());

                CustomMessageBox.ShowBox("Error", sb.ToString(), true);
            }
            else if (this.empTimeClockWrap.empTimeClock == null)
            {
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: EmpTimeClockWrapper.EmpTimeClock is null");
                NORMETOLog.printToLog(sb.ToString());

                CustomMessageBox.ShowBox("Error", sb.ToString(), true);
            }
            else
            {
                TimeClock tc = null;

                // Determine if we are saving a new clock in item, or editing existing one.
                if (this.editMode.Equals(EmpTimeClock.EditMode.Add) && this.createNew)
                {
                    // This should only happen the first time this class is called.
                    tc = new TimeClock();
                    this.empTimeClockWrap.empTimeClock.TimeClockList.Add(tc);
                }
                else if (this.editMode.Equals(EmpTimeClock.EditMode.Add) && !this.createNew)
                {
                    // Reuses the last entry, at index count - 1; if that lookup yields null, a new
                    // TimeClock is appended instead.
                    tc = ValneVo.getValueAtIndex(this.empTimeClockWrap.empTimeClock.TimeClockList, this.empTimeClockWrap.empTimeClock.TimeClockList.getCount() - 1);

                    if (tc == null)
                    {
                        tc = new TimeClock();
                        this.empTimeClockWrap.empTimeClock.TimeClockList.Add(tc);
                    }
                }
                else if (this.editMode.Equals(EmpTimeClock.EditMode.Edit))
                {
                    // Looks up the entry being edited; if it yields null, a new TimeClock is
                    // appended and filled in its place.
                    tc = ValneVo.getValueAtIndex(this.empTimeClockWrap.empTimeClock.TimeClockList, this.empTimeClockWrap.timeClockIndex.Value);

                    if (tc == null)
                    {
                        tc = new TimeClock();
                        this.empTimeClockWrap.empTimeClock.TimeClockList.Add(tc);
                    }
                }

                // Every branch above leaves tc set, so this is reached only when editMode is
                // neither Add nor Edit.
                if (tc == null)
                {
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: TimeClock is null");
                    NORMETOLog.printToLog(sb.ToString());

                    CustomMessageBox.ShowBox("Error", sb.ToString(), true);
                }
                else
                {
                    // A clock-in time is required. The saved value takes year, month and day from
                    // the EmpTimeClock's date and only the time of day from the picker. If the box
                    // is unticked, the method returns before saving, and a TimeClock already
                    // appended above stays in the list.
                    if (this.clockInCB.Checked)
                    {
                        // Set the date and time from the date/timepickers to the TimeClock in list.
                        tc.ClockInTime = new DateTime(this.empTimeClockWrap.empTimeClock.date.Value.Year, this.empTimeClockWrap.empTimeClock.date.Value.Month, this.empTimeClockWrap.empTimeClock.date.Value.Day, this.clockInTimePicker.Value.Hour, this.clockInTimePicker.Value.Minute, this.clockInTimePicker.Value.Second);
                    }
                    else
                    {
                        CustomMessageBox.ShowBox("Warning", "A Clock-In time must be set to save the Time Clock.", true);
                        return;
                    }

                    // Unticking clock-out clears any clock-out time the entry had, so the entry is
                    // saved as open.
                    if (this.clockOutCB.Checked)
                        tc.ClockOutTime = new DateTime(this.empTimeClockWrap.empTimeClock.date.Value.Year, this.empTimeClockWrap.empTimeClock.date.Value.Month, this.empTimeClockWrap.empTimeClock.date.Value.Day, this.clockOutTimePicker.Value.Hour, this.clockOutTimePicker.Value.Minute, this.clockOutTimePicker.Value.Second);
                    else
                        if (tc != null)
                            tc.ClockOutTime = null;

                    // Make sure the Clock-In time is not greater than the Clock-Out time.
                    if (this.clockInCB.Checked && this.clockOutCB.Checked)
                    {
                        // Equal times are rejected too (in 09:00:00, out 09:00:00). This return
                        // comes after tc's times were changed but before save is called.
                        if (tc.ClockInTime != null && tc.ClockOutTime != null && tc.ClockInTime >= tc.ClockOutTime)
                        {
                            CustomMessageBox.ShowBox("Warning", "The Clock-Out time must be greater than the Clock-In Time.", true);
                            return;
                        }

                        // Complete is set only when both times pass the check; this handler never
                        // sets it back to false.
                        tc.Complete = true;
                    }

                    // Save the changes.
                    this.empTimeClockWrap.empTimeClock.save();

                    // Add to log entry.
                    sb = new System.Text.StringBuilder();
                    // Builds the text for the user log, naming the action, the employee id and,
                    // when found, the employee's name.
                    sb.Append("Admin ");
                    if (this.editMode.Equals(EmpTimeClock.EditMode.Add))
                        sb.Append("added ");
                    else
                        sb.Append("updated ");

                    sb.Append("TimeClock for EmpId: " + this.empTimeClockWrap.empTimeClock.empid.ToString()).Append(", ");

                    Employee emp = NORMETOAdmin.Admin.getEmployee(this.empTimeClockWrap.empTimeClock.empid);
                    if (emp != null)
                        sb.Append(" EmpName: (").Append(emp.getProName()).Append("), ");
                    
                    // The day is written in a 12-hour clock with an AM/PM marker.
                    sb.Append("), Day: " + this.empTimeClockWrap.empTimeClock.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"));
                    // The log type is 1 for Add and 2 for Edit; the other arguments are fixed.
                    int type = 1;

                    if (this.editMode.Equals(EmpTimeClock.EditMode.Edit))
                        type = 2;

                    NORMETOAdmin.Admin.addUserLog(34, type, sb.ToString(), 1, 0);

                    // Notify the caller of the saved entry.
                    if (this.saveArgs != null)
                        this.saveArgs(this, new TimeClockAddEditArgs(this.empTimeClockWrap));

                    // Close form.
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Occurs when the clockInCB CheckedChanged.
        /// </summary>
        private void clockInCB_CheckedChanged(object sender, EventArgs e) 
        {
            // Setting Checked in setLayout also fires this handler, so each picker's enabled state
            // follows its box.
            this.clockInTimePicker.Enabled = this.clockInCB.Checked;
        }

        /// <summary>
        /// Occurs when the clockOutCB CheckedChanged.
        /// </summary>
        private void clockOutCB_CheckedChanged(object sender, EventArgs e)
        {
            this.clockOutTimePicker.Enabled = this.clockOutCB.Checked;
        }

        #endregion
    }
}
