/*
 * Popup form that turns one reminder (a task) or one appointment into a recurring series. The
 * Reminder constructor relabels the form for tasks and hides appointment-only controls. The
 * Schedule constructor fills in the patient name, the duration and the per-day time pickers from a
 * template, and keeps the calling form. Both constructors show the form themselves. On the create
 * button, the chosen pattern (daily, weekly, monthly or yearly) and length (a count or an end
 * date) drive a date walk. The first occurrence is the passed-in record (or, for an unsaved
 * appointment template, a saved copy) linked to its own id, and each later occurrence is a new
 * record carrying that id; afterwards both forms close, the admin reloads, and saved appointments
 * can be checked for conflicts.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.opti.utilities;

using normeto.libs;

namespace Insight3 {
    /// <summary>
    /// Create Appts popup for making recurring appointments
    /// </summary>
    public class schedPage_ma_ra : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts createApptsBtn_Click. The reminder constructor renames it to "Create Tasks".
        /// </summary>
        private System.Windows.Forms.Button createApptsBtn;
        private System.Windows.Forms.CheckBox dSundayCB;
        private System.Windows.Forms.CheckBox dMondayCB;
        private System.Windows.Forms.CheckBox dTuesdayCB;
        private System.Windows.Forms.CheckBox dFridayCB;
        private System.Windows.Forms.CheckBox dThursdayCB;
        private System.Windows.Forms.CheckBox dWednesdayCB;
        private System.Windows.Forms.CheckBox dSaturdayCB;
        /// <summary>
        /// Offers 1st to 4th. SelectedIndex (0 to 3) is passed straight to isDOWOM as the
        /// zero-based week of the month, and both constructors set it to 0 so an index is always
        /// selected.
        /// </summary>
        private System.Windows.Forms.ComboBox mNumDayOfWeekCmbBx;
        private System.Windows.Forms.ComboBox yEveryNumDayOfWeekCmbBx;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// A DateTimePicker formatted to show only the weekday name. Only its DayOfWeek is read, by
        /// the monthly "nth weekday" branches.
        /// </summary>
        private System.Windows.Forms.DateTimePicker mDayOfWeekCmbBx;
        private System.Windows.Forms.DateTimePicker dWednesdayTimePicker;
        private System.Windows.Forms.DateTimePicker dThursdayTimePicker;
        private System.Windows.Forms.DateTimePicker dFridayTimePicker;
        private System.Windows.Forms.DateTimePicker dSaturdayTimePicker;
        private System.Windows.Forms.DateTimePicker yWeekDayDTPicker;
        private System.Windows.Forms.DateTimePicker yMonthCmbBx;
        /// <summary>
        /// Only the Day and Month of this picker are used by the yearly branches. Its year is
        /// ignored.
        /// </summary>
        private System.Windows.Forms.DateTimePicker yEveryDateOfYearDTPicker;
        /// <summary>
        /// Seeded with the record's own date. This is where the date walk in createApptsBtn_Click
        /// begins.
        /// </summary>
        private System.Windows.Forms.DateTimePicker startRecurrenceDatePicker;
        /// <summary>
        /// Read only when createTotal is 0. The end-date loops treat it as an inclusive bound,
        /// compared with DateTime.Compare, time of day included.
        /// </summary>
        private System.Windows.Forms.DateTimePicker repeatUntilEndDateTimePicker;
        private System.Windows.Forms.DateTimePicker dSundayTimePicker;
        private System.Windows.Forms.DateTimePicker dMondayTimePicker;
        private System.Windows.Forms.DateTimePicker dTuesdayTimePicker;
        /// <summary>
        /// The form that opened this popup. It is closed after a save, Dispose re-enables its
        /// controls when nothing was saved, and it stays null in reminder mode.
        /// </summary>
        public Form f;
        public GroupBox patternGB;
        private GroupBox dailyGB;
        private GroupBox weeklyGB;
        private GroupBox monthlyGB;
        private GroupBox yearlyGB;
        private GroupBox lengthGB;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        /// <summary>
        /// Every save, the patient lookup and the final reload go through this object.
        /// </summary>
        public normeto.libs.NORMETOAdmin admin;
        private NumericUpDown dEveryNumDaysNUD;
        private NumericUpDown wEveryNumWeeksNUD;
        private NumericUpDown mDayOfEveryMonthsNUD;
        private NumericUpDown mMonthsForDayNUD;
        private NumericUpDown mMonthsForNumDayOfWeekNUD;
        /// <summary>
        /// Minimum 1 and maximum 1000, so createTotal can only be 0 when the end-date option is
        /// chosen. That is how the handler tells the two length modes apart.
        /// </summary>
        private NumericUpDown createTotalNUD;
        private RadioButton dailyRadBtn;
        private RadioButton yEveryDateRadBtn;
        private RadioButton createTotalRadBtn;
        private RadioButton repeatUntilEndDateRadBtn;
        private RadioButton dCertainDaysRadBtn;
        private RadioButton weeklyRadBtn;
        private RadioButton monthlyRadBtn;
        private RadioButton yearlyRadBtn;
        private RadioButton dEveryNumDaysRadBtn;
        private RadioButton dEveryWeekdayRadBtn;
        private RadioButton mDayOfMonthsRadBtn;
        private RadioButton mDayOfWeekOfMonthsRadBtn;
        private RadioButton yEveryNumDayOfWeekRadBtn;
        /// <summary>
        /// Set only by the reminder constructor. Whether it is null picks the task or appointment
        /// branches in the click handler, and decides whether checking a day shows its time picker.
        /// </summary>
        public Reminder rem;
        /// <summary>
        /// Set at the start of createApptsBtn_Click. Dispose reads it to decide whether to
        /// re-enable the calling form.
        /// </summary>
        public bool saving;
        /// <summary>
        /// Source appointment. In the click handler its fields are copied into every new Schedule,
        /// and it is reused as the first occurrence when it already has a schedid.
        /// </summary>
        public Schedule template;
        private TextBox patientTB;
        /// <summary>
        /// When checked, the appointments saved by the click handler are passed to the conflict
        /// check at the end.
        /// </summary>
        private CheckBox promptConflictsCB;
        private TextBox durationTB;


        /// <summary>
        /// Reminder mode: there is no calling form, so f stays null. The form shows itself before
        /// the constructor returns.
        /// </summary>
        public schedPage_ma_ra(NORMETOAdmin _admin, Reminder _rem) {
            // Required for Windows Form Designer support
            components = null;
            admin = _admin;
            rem = _rem;
            InitializeComponent();
            // Called after InitializeComponent, once the controls have been created.
            CrystalGUI.updateGUIcolors((Control)this);


            this.Text = "Create Recurring Task...";
            label3.Text = "Task:"; //label
            patientTB.Text = rem.text;
            // Duration has no meaning for a task, so the box and its label are hidden.
            durationTB.Visible = false;
            label4.Visible = false;
            // A reminder without a day yields DateTime.MinValue here.
            startRecurrenceDatePicker.Value = rem.day.GetValueOrDefault();

            // Gives the nth-weekday combo a valid index, so the monthly branch never reads -1.
            mNumDayOfWeekCmbBx.SelectedIndex = 0;

            this.BringToFront();
            // Keeps the popup above other windows while it is open.
            this.TopMost = true;

            // All seven time pickers start hidden. The day checkbox handlers never show them while
            // rem is set, so certain-days tasks carry no per-day time.
            dSundayTimePicker.Visible = false;
            dMondayTimePicker.Visible = false;
            dTuesdayTimePicker.Visible = false;
            dWednesdayTimePicker.Visible = false;
            dThursdayTimePicker.Visible = false;
            dFridayTimePicker.Visible = false;
            dSaturdayTimePicker.Visible = false;
            createApptsBtn.Text = "Create Tasks";

            // Shown modeless. Callers get a visible form from the constructor alone.
            base.Show();
        }

        /// <summary>
        /// Appointment mode: _f is the form that opened the popup, and it is closed after a
        /// successful run.
        /// </summary>
        public schedPage_ma_ra(NORMETOAdmin _admin, Schedule _template, System.Windows.Forms.Form _f) {
            // Required for Windows Form Designer support
            components = null;
            admin = _admin;
            template = _template;
            f = _f;//a reference to the form from which this one was called
            InitializeComponent();
            CrystalGUI.updateGUIcolors((Control)this);

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // A patient is looked up only for a positive acctid. Otherwise pat stays null and the
            // text box falls back to the first line of the notes.
            Patient pat = template.acctid > 0 ? admin.getPatient(template.acctid, out alAddWrap) : null;
            patientTB.Text = pat != null ? pat.getName(out alAddWrap) : getFirstLine(template.notes);
            // Shown read-only. New appointments take their duration from template.duration, not
            // from this box.
            durationTB.Text = template.duration.ToString();
            startRecurrenceDatePicker.Value = template.date.GetValueOrDefault();

            mNumDayOfWeekCmbBx.SelectedIndex = 0;
            this.BringToFront();
            this.TopMost = true;

            // Every weekday picker starts at the template's time. For certain-days appointments,
            // getDayTime then returns that time unless the user changes a day's picker.
            DateTime initialDate = template.time.GetValueOrDefault();
            //Time time pickers
            dSundayTimePicker.Value = initialDate;
            dMondayTimePicker.Value = initialDate;
            dTuesdayTimePicker.Value = initialDate;
            dWednesdayTimePicker.Value = initialDate;
            dThursdayTimePicker.Value = initialDate;
            dFridayTimePicker.Value = initialDate;
            dSaturdayTimePicker.Value = initialDate;
            //yearly time date picker
            yEveryDateOfYearDTPicker.Value = template.date.GetValueOrDefault();
            base.Show();
        }

        /// <summary>
        /// Adds the due-date offset to an instance date, or returns null when either part is
        /// missing. For example, a day at 09:00 plus an offset of 2 days 8 hours gives a due time 2
        /// days later at 17:00.
        /// </summary>
        DateTime? getDueDate(DateTime? day,TimeSpan? ts) {
            if (ts == null || day == null) return null;
            return day.Value.Add(ts.Value);

        }

        /// <summary>
        /// One branch runs for each combination of record kind (task or appointment), pattern,
        /// sub-option and length mode. Every branch follows the same plan: save the first record
        /// and take its series id into tkidFirst, then create one new record per further date. In
        /// count mode the loop makes createTotal passes. In end-date mode it runs while startDate
        /// is not after endDate. Only records whose save succeeded are collected.
        /// </summary>
        private void createApptsBtn_Click(object sender, System.EventArgs e) {

            // Set before any save. Dispose, reached through Close below, then leaves the calling
            // form's controls alone.
            saving = true;
            DateTime? startDate = this.startRecurrenceDatePicker.Value;
            // Always read. It is used only when createTotal stays 0.
            DateTime? endDate = this.repeatUntilEndDateTimePicker.Value;

            // Stays 0 in end-date mode. Each branch tests it to choose between its for loop and
            // its while loop.
            int createTotal = 0;
            // Series id taken from the first saved record. The end-date loops use the value 0 to
            // mean the first record has not been handled yet.
            int tkidFirst = 0;
            // Reminders that saved successfully. The list is filled but only appts is used later.
            List<Reminder> reminders = new List<Reminder>();
            // Appointments that saved successfully. This list is what the conflict check receives
            // at the end.
            List<Schedule> appts = new List<Schedule>();
            //find number desired to make
            if (createTotalRadBtn.Checked) {
                createTotal = Decimal.ToInt32(this.createTotalNUD.Value);
            }

            // Read once, so every createdDate offset below is measured from the same instant.
            DateTime now = NORMETOClock.getNow();

            if (rem != null) {
                //if duedate was present calculate differential for deadline stays consistent after instances created
                TimeSpan? dueDateDif = null;
                // The gap between the reminder's day and its due date, kept for every copy. For
                // example, day 09:00 and due 17:00 two days later give 2 d 8 h. This needs rem.day
                // to have a value whenever duedate does.
                if (rem.duedate != null) dueDateDif = rem.duedate.Value.Subtract(rem.day.Value);

                //check the radio button selected for daily
                if (dailyRadBtn.Checked) {
                    //check the radio button selected for every
                    if (dEveryNumDaysRadBtn.Checked) {
                        //get number of days
                        int daysPer = Decimal.ToInt32(this.dEveryNumDaysNUD.Value);
                        // Count mode for "every N days". The first pass saves rem itself at its
                        // own date, and each later pass creates a copy at startDate.
                        if (createTotal != 0) {
                            for (int i = 0; i < createTotal; i++) {
                                Reminder rIt = null;
                                bool r = false;
                                if (i == 0) {
                                    rIt = rem;
                                    // The result of createRem is not kept. Success of this pass is
                                    // judged by updateRem below.
                                    admin.createRem(rem);
                                    // A reminder that already has a recid keeps it as the series
                                    // id. Otherwise its own remid becomes the series id and is
                                    // written into recid.
                                    if (rem.recid != 0) tkidFirst = rem.recid;
                                    else {
                                        tkidFirst = rem.remid;
                                        rem.recid = tkidFirst;
                                    }
                                    // Second save, which stores the recid assigned just above.
                                    r = admin.updateRem(rem);
                                } else {
                                    // A new reminder at startDate. It copies the text, soempid,
                                    // acctid, locid and writeXML() output of rem, takes the
                                    // current employee id, and passes tkidFirst so the copy refers
                                    // to the first record's series id. Its due date is startDate
                                    // plus dueDateDif.
                                    rIt = new Reminder(0,startDate,rem.text,null,rem.soempid,getDueDate(startDate,dueDateDif),tkidFirst,rem.acctid,rem.locid,NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);
                                }
                                // A failed save is skipped but still uses up one of the
                                // createTotal passes.
                                if(r)reminders.Add(rIt);
                                // daysPer is at least 1 because of the NUD minimum. For example,
                                // start day 1, daysPer 3 and total 3 give rem on its own day, then
                                // days 4 and 7.
                                startDate = startDate.Value.AddDays(daysPer);//move ahead x amount of days
                            }
                        } else {
                            //while start date is not after end date
                            while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                                bool r = false;
                                Reminder rIt = null;
                                if (tkidFirst == 0) {
                                    rIt = rem;
                                    admin.createRem(rIt);
                                    if (rIt.recid != 0) tkidFirst = rIt.recid;
                                    else {
                                        tkidFirst = rIt.remid;
                                        rIt.recid = tkidFirst;
                                    }
                                    r = admin.updateRem(rIt);
                                } else {
                                    rIt = new Reminder(0, startDate, rem.text, null, rem.soempid, getDueDate(startDate, dueDateDif),tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);
                                }
                                if (r) reminders.Add(rIt);
                                startDate = startDate.Value.AddDays(daysPer);//move ahead x amount of days
                            }
                        }
                        //^^
                        #region every # days
                    } else if (dEveryWeekdayRadBtn.Checked) {
                        #region every weekday
                        // Count mode for "every weekday". Every pass creates a record, so the
                        // total counts weekdays only.
                        if (createTotal != 0) {
                            // Each pass first moves a Saturday forward 2 days and a Sunday forward
                            // 1 day, both landing on Monday. The first pass still saves rem at its
                            // own date, even if startDate has moved.
                            for (int i = 0; i < createTotal; i++) {
                                //check for stupid weekends
                                if (startDate.Value.DayOfWeek.Equals(DayOfWeek.Saturday))
                                    startDate = startDate.Value.AddDays(2);
                                else if (startDate.Value.DayOfWeek.Equals(DayOfWeek.Sunday))
                                    startDate = startDate.Value.AddDays(1);

                                Reminder rIt = null;
                                bool r = false;
                                // The first pass reuses rem exactly as in the every-N-days branch
                                // above.
                                if (i == 0) {
                                    rIt = rem;
                                    admin.createRem(rem);
                                    if (rem.recid != 0) tkidFirst = rem.recid;
                                    else {
                                        tkidFirst = rem.remid;
                                        rem.recid = tkidFirst;
                                    }
                                    r = admin.updateRem(rem);
                                } else {
                                    rIt = new Reminder(0,startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);
                                }
                                if (r) reminders.Add(rIt);
                                // Steps one day. A Saturday or Sunday reached here is pushed to
                                // Monday at the top of the next pass.
                                startDate = startDate.Value.AddDays(1);//move ahead a day
                            }
                        } else {
                            //while start date is not after end date
                            while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                                //check for stupid weekends
                                if (!(startDate.Value.DayOfWeek.Equals(DayOfWeek.Saturday) ||
                                    startDate.Value.DayOfWeek.Equals(DayOfWeek.Sunday))) {
                                    
                                    // End-date mode reaches this block only on weekdays. Weekend
                                    // days create nothing but still advance startDate below.
                                    bool r = false;
                                    Reminder rIt = null;
                                    if (tkidFirst == 0) {
                                        rIt = rem;
                                        admin.createRem(rIt);
                                        if (rIt.recid != 0) tkidFirst = rIt.recid;
                                        else {
                                            tkidFirst = rIt.remid;
                                            rIt.recid = tkidFirst;
                                        }
                                        r = admin.updateRem(rIt);
                                    } else {
                                        rIt = new Reminder(0, startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                        r = admin.createRem(rIt);
                                    }
                                    if (r) reminders.Add(rIt);
                                }
                                // Advances on every day, weekend or not, so the end-date test sees
                                // each calendar day.
                                startDate = startDate.Value.AddDays(1);//move ahead a day
                            }
                        }
                        #endregion
                        //^^
                    } else {
                        #region certain days
                        //make sure days were selected.
                        if (!makeSureDaysChecked()) {
                            // With no day checked, the searches for a checked day below would
                            // never end. So the handler stops here, before saving anything, and
                            // leaves the form open.
                            MessageBox.Show("At Least One Day Must Be Selected", "No days selected");
                            return;
                        }

                        // Count mode for certain days. The first pass saves rem at its own date
                        // whether or not that weekday is checked. Later passes each land on the
                        // next checked day.
                        if (createTotal != 0) {
                            for (int i = 0; i < createTotal; i++) {

                                Reminder rIt = null;
                                bool r = false;
                                if (i == 0) {
                                    rIt = rem;
                                    admin.createRem(rem);
                                    if (rem.recid != 0) tkidFirst = rem.recid;
                                    else {
                                        tkidFirst = rem.remid;
                                        rem.recid = tkidFirst;
                                    }
                                    r = admin.updateRem(rem);
                                } else {
                                    // Stops within seven days, because makeSureDaysChecked has
                                    // confirmed at least one day is checked.
                                    while (!getDayChecked(startDate))
                                        startDate = startDate.Value.AddDays(1);
                                    rIt = new Reminder(0,startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);
                                }
                                if(r)reminders.Add(rIt);
                                // The next search starts the day after the record just made. For
                                // example, with Monday and Thursday checked and a Monday start:
                                // rem, then Thursday, then the following Monday.
                                startDate = startDate.Value.AddDays(1);//move ahead a day
                            }
                        } else {
                            //while start date is not after end date
                            while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                                Reminder rIt = null;
                                bool r = false;
                                if (tkidFirst == 0) {
                                    rIt = rem;
                                    admin.createRem(rIt);
                                    if (rIt.recid != 0) tkidFirst = rIt.recid;
                                    else {
                                        tkidFirst = rIt.remid;
                                        rIt.recid = tkidFirst;
                                    }
                                    r = admin.updateRem(rIt);
                                } else {
                                    while (!getDayChecked(startDate))
                                        startDate = startDate.Value.AddDays(1);
                                    rIt = new Reminder(0, startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);
                                }
                                if (r) reminders.Add(rIt);
                                startDate = startDate.Value.AddDays(1);//move ahead a day
                            }
                        }
                        #endregion
                        //^^
                    }
                } else if (weeklyRadBtn.Checked) {
                    #region weekly
                    //get the number of weeks between each
                    int wNumWeeks = Decimal.ToInt32(this.wEveryNumWeeksNUD.Value);
                    // Count mode for "every N weeks". startDate keeps its weekday, so every copy
                    // falls on the start's weekday.
                    if (createTotal != 0) {
                        for (int i = 0; i < createTotal; i++) {
                            Reminder rIt = null;
                            bool r = false;
                            if (i == 0) {
                                rIt = rem;
                                admin.createRem(rem);
                                if (rem.recid != 0) tkidFirst = rem.recid;
                                else {
                                    tkidFirst = rem.remid;
                                    rem.recid = tkidFirst;
                                }
                                r = admin.updateRem(rem);
                            } else {
                                rIt = new Reminder(0,startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                r = admin.createRem(rIt);
                            }
                            if (r) reminders.Add(rIt);
                            // For example, wNumWeeks 2 steps 14 days per pass.
                            startDate = startDate.Value.AddDays(7 * wNumWeeks);//move ahead x amount of days
                        }
                    } else {
                        //while start date is not after end date
                        while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                            bool r = false;
                            Reminder rIt = null;
                            if (tkidFirst == 0) {
                                rIt = rem;
                                admin.createRem(rIt);
                                if (rIt.recid != 0) tkidFirst = rIt.recid;
                                else {
                                    tkidFirst = rIt.remid;
                                    rIt.recid = tkidFirst;
                                }
                                r = admin.updateRem(rIt);
                            } else {
                                rIt = new Reminder(0,startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                r = admin.createRem(rIt);
                            }
                            if (r) reminders.Add(rIt);
                            //move ahead x amount of days
                            startDate = startDate.Value.AddDays(7 * wNumWeeks);
                        }
                    }
                    #endregion
                    //^^
                } else if (monthlyRadBtn.Checked) {
                    #region monthly
                    // "The Nth of every M months". startDate is first moved to day dayNum of its
                    // own month.
                    if (mDayOfMonthsRadBtn.Checked) {
                        #region the xx of yy mons
                        //get DayNum amount 
                        int dayNum = Decimal.ToInt32(this.mDayOfEveryMonthsNUD.Value);
                        //get numMonths amount
                        int numMonths = Decimal.ToInt32(this.mMonthsForDayNUD.Value);
                        //change the date to dayNum
                        startDate = startDate.Value.AddDays(-startDate.Value.Day + dayNum);


                        // Day 17 with dayNum 5 moves back 12 days to the 5th. A dayNum past the
                        // month's length spills into the next month, so dayNum 31 in a 30-day
                        // month gives the 1st of the following month. The first pass still uses
                        // rem's own date.
                        if (createTotal != 0) {
                            for (int i = 0; i < createTotal; i++) {
                                Reminder rIt = null;
                                bool r = false;
                                if (i == 0) {
                                    rIt = rem;
                                    admin.createRem(rIt);
                                    if (rIt.recid != 0) tkidFirst = rIt.recid;
                                    else {
                                        tkidFirst = rIt.remid;
                                        rIt.recid = tkidFirst;
                                    }
                                    r = admin.updateRem(rIt);
                                } else {
                                    rIt = new Reminder(0, startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);
                                }
                                if (r) reminders.Add(rIt);
                                //move ahead x amount of months
                                startDate = startDate.Value.AddMonths(numMonths);
                            }
                        } else {
                            //while start date is not after end date
                            while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                                Reminder rIt = null;
                                bool r = false;
                                if (tkidFirst == 0) {
                                    rIt = rem;
                                    admin.createRem(rIt);
                                    if (rIt.recid != 0) tkidFirst = rIt.recid;
                                    else {
                                        tkidFirst = rIt.remid;
                                        rIt.recid = tkidFirst;
                                    }
                                    r = admin.updateRem(rIt);
                                } else {
                                    rIt = new Reminder(0, startDate, rem.text, null, rem.soempid, getDueDate(startDate, dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(), rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);
                                }
                                if (r) reminders.Add(rIt);

                                //move ahead x amount of months
                                startDate = startDate.Value.AddMonths(numMonths);
                            }
                        }
                        #endregion
                        //^^
                    } else {
                        #region the xx of yy wwwws

                        //get zero based selected number of weeks.
                        //selections values are 1-5 ,wwwws is 0-6
                        //sat is lastest day of week w/ systime
                        int numWeek = this.mNumDayOfWeekCmbBx.SelectedIndex;

                        //get the day selected.
                        DayOfWeek dayOfWeek = mDayOfWeekCmbBx.Value.DayOfWeek;

                        //get the number of months
                        int numMonths = Decimal.ToInt32(this.mMonthsForNumDayOfWeekNUD.Value);

                        // True in end-date mode, where the loop runs while startDate is not after
                        // endDate. Otherwise it runs until it has made createTotal passes.
                        bool infinite = createTotal == 0;
                        // Counts passes, failed saves included, so count mode makes exactly
                        // createTotal attempts.
                        int it = 0;
                        //until the end date when no total is given, otherwise until the total is made
                        while (infinite ? !(DateTime.Compare(startDate.Value, endDate.Value) > 0) : it < createTotal) {
                            //move into mm/yyyy
                            //loop through every day until we find a match
                            while (!isDOWOM(startDate, dayOfWeek, numWeek))
                                startDate = startDate.Value.AddDays(1);//move to next day
                            // The day-by-day search above stops on the wom-th dow of some month.
                            // isDOWOM accepts only days 1 to 28 for indexes 0 to 3, and each 7-day
                            // block holds every weekday once, so every month contains a match.
                            Reminder rIt = null;
                            bool r = false;
                            //we have matched condition
                            if (tkidFirst == 0) {
                                // The first record is still rem at its own date, not the date just
                                // found.
                                rIt = rem;
                                admin.createRem(rIt);
                                if (rIt.recid != 0) tkidFirst = rIt.recid;
                                else {
                                    tkidFirst = rIt.remid;
                                    rIt.recid = tkidFirst;
                                }
                                r = admin.updateRem(rIt);
                            } else {
                                rIt = new Reminder(0,startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                r = admin.createRem(rIt);
                            }
                            if (r) reminders.Add(rIt);
                            //move ahead a month
                            startDate = startDate.Value.AddDays(28);
                            // The 28 days added above move startDate into the next occurrence's
                            // week, and numMonths - 1 more months skip ahead before the search
                            // resumes. For example, with numMonths 1, a 2nd-Tuesday match on day
                            // 11 of a 31-day month lands on day 8 of the next month, also a 2nd
                            // Tuesday, so it matches at once.
                            startDate = startDate.Value.AddMonths(numMonths - 1);
                            it++;
                        }
                        #endregion
                        //wwwws
                    }
                    #endregion
                    //^^
                } else if (yearlyRadBtn.Checked) {
                    #region yearly
                    // "Every year on a date". Only the day and month of the picker are used.
                    if (this.yEveryDateRadBtn.Checked) {
                        //fix first day of first month
                        DateTime intialDate = this.yEveryDateOfYearDTPicker.Value;

                        // Moves startDate to the picked day, then to the picked month. For
                        // example, start day 17 of month 3 with picker day 18 of month 2: one day
                        // forward, then one month back, giving the 18th of month 2 in the start's
                        // year. The result can fall before the original start.
                        startDate = startDate.Value.AddDays(intialDate.Day - startDate.Value.Day);
                        startDate = startDate.Value.AddMonths(intialDate.Month - startDate.Value.Month);

                        if (createTotal != 0) {
                            for (int i = 0; i < createTotal; i++) {
                                Reminder rIt = null;
                                bool r = false;
                                if (i == 0) {
                                    rIt = rem;
                                    admin.createRem(rIt);
                                    if (rIt.recid != 0) tkidFirst = rIt.recid;
                                    else {
                                        tkidFirst = rIt.remid;
                                        rIt.recid = tkidFirst;
                                    }
                                    r = admin.updateRem(rIt);


                                } else {
                                    rIt = new Reminder(0, startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);

                                }
                                if (r) reminders.Add(rIt);
                                // AddYears turns a leap day into 28 February in a common year, and
                                // later years keep the 28th.
                                startDate = startDate.Value.AddYears(1);//move ahead a year

                            }
                        } else {
                            //while start date is not after end date
                            while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                                bool r = false;
                                Reminder rIt = null;
                                if (tkidFirst == 0) {
                                    rIt = rem;
                                    admin.createRem(rIt);
                                    if (rIt.recid != 0) tkidFirst = rIt.recid;
                                    else {
                                        tkidFirst = rIt.remid;
                                        rIt.recid = tkidFirst;
                                    }
                                    r = admin.updateRem(rIt);


                                } else {
                                    rIt = new Reminder(0, startDate, rem.text, null, rem.soempid,getDueDate(startDate,dueDateDif), tkidFirst, rem.acctid, rem.locid, NORMETOAdmin.Admin.getCurrentEmpid(),rem.writeXML(), null, null, null);
                                    r = admin.createRem(rIt);

                                }
                                if (r) reminders.Add(rIt);
                                //move ahead a year
                                startDate = startDate.Value.AddYears(1);
                            }
                        }
                    } else {
                        MessageBox.Show("Haven't finished this one");
                    }
                    #endregion
                    //^^
                }
                //template..........[vvvvvvvvvvvvv]
            } else if (dailyRadBtn.Checked) {
                #region daily
                //check the radio button selected for every
                if (dEveryNumDaysRadBtn.Checked) {
                    #region every # days

                    //get number of days
                    int daysPer = Decimal.ToInt32(this.dEveryNumDaysNUD.Value);
                    // Appointment count mode for "every N days". The first pass reuses
                    // this.template as it is, saving it before its ids are read.
                    if (createTotal != 0) {
                        for (int i = 0; i < createTotal; i++) {
                            // This local shadows the template field. this.template stays the
                            // source, and the local holds the record saved on this pass.
                            Schedule template = null;
                            bool s = false;
                            if (i == 0) {
                                template = this.template;
                                admin.updateSched(template,null,true,false);
                                // An appointment that already has a reschedid keeps it as the
                                // series id. Otherwise its own schedid, read after the save above,
                                // becomes the series id.
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                // Second save, storing the reschedid. s reflects only this save.
                                s = admin.updateSched(template,null,true,false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                //move location of template to startdate to create new appt
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                template.createdDate = now.AddSeconds(i);
                                // Just before saving, createdDate was set to now plus i seconds.
                                // This gives copies distinct, increasing creation times in series
                                // order: the copy made on pass 3 gets now + 3 s.
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            // Only appointments that saved are passed to the conflict check.
                            if (s) appts.Add(template);
                            startDate = startDate.Value.AddDays(daysPer);//move ahead x amount of days
                        }
                    } else {
                        //while start date is not after end date
                        int num = 0;
                        // num is incremented before use, so the first copy after the reused record
                        // gets now + 2 s.
                        while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                            Schedule template = null;
                            bool s = false;
                            num++;
                            if (tkidFirst == 0) {
                                // A template without a schedid has not been saved yet. In that
                                // case a copy at startDate is built and saved, and it becomes the
                                // first record of the series.
                                if (this.template.schedid != 0)
                                    template = this.template;
                                else {
                                    template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                    //failed to call add appt
                                    admin.updateSched(template, null, true, false);
                                }
                                
                                // Reads the ids of whichever record was chosen above. For a new
                                // copy, they are read after its first save.
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                // The createdDate offset follows the same idea as in count mode,
                                // with num in place of i.
                                template.createdDate = now.AddSeconds(num);
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            if (s) appts.Add(template);
                            startDate = startDate.Value.AddDays(daysPer);//move ahead x amount of days
                        }
                    }

                    #endregion
                    //^^
                } else if (dEveryWeekdayRadBtn.Checked) {
                    #region every weekday

                    // Appointment count mode for "every weekday". The same weekend shift as the
                    // task branch runs at the top of each pass.
                    if (createTotal != 0) {
                        for (int i = 0; i < createTotal; i++) {
                            //check for stupid weekends
                            if (startDate.Value.DayOfWeek.Equals(DayOfWeek.Saturday))
                                startDate = startDate.Value.AddDays(2);
                            else if (startDate.Value.DayOfWeek.Equals(DayOfWeek.Sunday))
                                startDate = startDate.Value.AddDays(1);

                            Schedule template = null;
                            bool s = false;
                            if (i == 0) {
                                // Unlike the task branch, an unsaved template is copied at the
                                // weekend-adjusted startDate, so the first appointment also falls
                                // on a weekday.
                                if (this.template.schedid != 0)
                                    template = this.template;
                                else {
                                    template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                    //failed to call add appt
                                    admin.updateSched(template, null, true, false);
                                }
                                
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                template.createdDate = now.AddSeconds(i);
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            if (s) appts.Add(template);
                            startDate = startDate.Value.AddDays(1);//move ahead a day
                        }
                    } else {
                        //while start date is not after end date
                        int num = 0;
                        // num goes up on weekend days too, so createdDate offsets skip numbers
                        // across weekends.
                        while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                            //check for stupid weekends
                            if (!(startDate.Value.DayOfWeek.Equals(DayOfWeek.Saturday) ||
                                startDate.Value.DayOfWeek.Equals(DayOfWeek.Sunday))) {
                                Schedule template = null;
                                bool s = false;
                                if (tkidFirst == 0) {
                                    if (this.template.schedid != 0)
                                        template = this.template;
                                    else {
                                        template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                        //failed to call add appt
                                        admin.updateSched(template, null, true, false);
                                    }
                                    
                                    if (template.reschedid != 0) tkidFirst = template.reschedid;
                                    else {
                                        tkidFirst = template.schedid;
                                        template.reschedid = tkidFirst;
                                    }
                                    s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                                } else {
                                    template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                    //failed to call add appt
                                    template.createdDate = now.AddSeconds(num);
                                    s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                                }
                                if (s) appts.Add(template);
                            }
                            startDate = startDate.Value.AddDays(1);//move ahead a day
                            num++;
                        }
                    }
                    #endregion
                    //^^
                } else {
                    #region certain days
                    //make sure days were selected.
                    if (!makeSureDaysChecked()) {
                        // The same no-day guard as in the task branch. It returns before any save
                        // and without closing the form.
                        MessageBox.Show("At Least One Day Must Be Selected", "No days selected");
                        return;
                    }


                    // Appointment count mode for certain days. The first pass reuses this.template
                    // directly, keeping its own date and time.
                    if (createTotal != 0) {
                        for (int i = 0; i < createTotal; i++) {
                            Schedule template = null;
                            bool s = false;
                            if (i == 0) {
                                template = this.template;
                                admin.updateSched(template,null,true,false);
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                // The search is guaranteed to stop, as in the task branch, because
                                // at least one day is checked.
                                while (!getDayChecked(startDate))
                                    startDate = startDate.Value.AddDays(1);
                                // Unlike the other branches, each copy takes its time from that
                                // weekday's picker through getDayTime, not from template.time.
                                template = new Schedule(0, this.template.acctid, startDate, getDayTime(startDate), this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                template.createdDate = now.AddSeconds(i);
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            if (s) appts.Add(template);
                            startDate = startDate.Value.AddDays(1);//move ahead a day
                        }
                    } else {
                        //while start date is not after end date
                        int num = 0;
                        // End-date mode for certain days. An unsaved template is copied at
                        // startDate before any checked-day search, so this first record may fall
                        // on an unchecked day.
                        while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                            Schedule template = null;
                            bool s = false;
                            if (tkidFirst == 0) {
                                if (this.template.schedid != 0)
                                    template = this.template;
                                else {
                                    template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                    //failed to call add appt
                                    admin.updateSched(template, null, true, false);
                                }
                                
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                while (!getDayChecked(startDate))
                                    startDate = startDate.Value.AddDays(1);
                                // A copy at the next checked day, using that day's picker time.
                                template = new Schedule(0, this.template.acctid, startDate, getDayTime(startDate), this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                template.createdDate = now.AddSeconds(num);
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            if (s) appts.Add(template);
                            startDate = startDate.Value.AddDays(1);//move ahead a day
                            num++;
                        }
                    }
                    #endregion
                    //^^
                }
                #endregion
                //^^
            } else if (weeklyRadBtn.Checked) {
                #region weekly
                //get the number of weeks between each
                int wNumWeeks = Decimal.ToInt32(this.wEveryNumWeeksNUD.Value);
                // Appointment count mode for "every N weeks", reusing the template when it already
                // has a schedid.
                if (createTotal != 0) {
                    for (int i = 0; i < createTotal; i++) {
                        Schedule template = null;
                        bool s = false;
                        if (i == 0) {
                            if (this.template.schedid != 0)
                                template = this.template;
                            else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                admin.updateSched(template, null, true, false);
                            }
                            
                            if (template.reschedid != 0) tkidFirst = template.reschedid;
                            else {
                                tkidFirst = template.schedid;
                                template.reschedid = tkidFirst;
                            }
                            s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                        } else {
                            template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                            //failed to call add appt
                            template.createdDate = now.AddSeconds(i);
                            s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                        }
                        if (s) appts.Add(template);
                        // For example, a 3-week interval steps 21 days per pass.
                        startDate = startDate.Value.AddDays(7 * wNumWeeks);//move ahead x amount of days
                    }
                } else {
                    //while start date is not after end date
                    int num = 0;
                    // End-date version of the weekly appointment walk.
                    while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                        Schedule template = null;
                        bool s = false;
                        if (tkidFirst == 0) {
                            if (this.template.schedid != 0)
                                template = this.template;
                            else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                admin.updateSched(template, null, true, false);
                            }
                            
                            if (template.reschedid != 0) tkidFirst = template.reschedid;
                            else {
                                tkidFirst = template.schedid;
                                template.reschedid = tkidFirst;
                            }
                            s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                        } else {
                            template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                            template.createdDate = now.AddSeconds(num);
                            //failed to call add appt
                            s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                        }
                        if (s) appts.Add(template);
                        startDate = startDate.Value.AddDays(7 * wNumWeeks);//move ahead x amount of days
                        num++;
                    }
                }
                #endregion
                //^^
            } else if (monthlyRadBtn.Checked) {
                #region monthly
                // Appointment form of "the Nth of every M months". startDate is moved to day
                // dayNum of its month, with the same spill-over into the next month as in the task
                // branch.
                if (mDayOfMonthsRadBtn.Checked) {
                    #region the xx of yy mons
                    //get DayNum amount 
                    int dayNum = Decimal.ToInt32(this.mDayOfEveryMonthsNUD.Value);
                    //get numMonths amount
                    int numMonths = Decimal.ToInt32(this.mMonthsForDayNUD.Value);
                    //change the date to dayNum
                    startDate = startDate.Value.AddDays(-startDate.Value.Day + dayNum);


                    // For an unsaved template, the first record is a copy at the adjusted
                    // startDate. A saved template keeps its own date.
                    if (createTotal != 0) {
                        for (int i = 0; i < createTotal; i++) {
                            Schedule template = null;
                            bool s = false;
                            if (i == 0) {
                                if (this.template.schedid != 0)
                                    template = this.template;
                                else {
                                    template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                    //failed to call add appt
                                    admin.updateSched(template, null, true, false);
                                }
                                
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                template.createdDate = now.AddSeconds(i);
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            if (s) appts.Add(template);
                            //move ahead x amount of months
                            startDate = startDate.Value.AddMonths(numMonths);
                        }
                    } else {
                        //while start date is not after end date
                        int num = 0;
                        // End-date version of the day-of-month appointment walk.
                        while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                            Schedule template = null;
                            bool s = false;
                            if (tkidFirst == 0) {
                                if (this.template.schedid != 0)
                                    template = this.template;
                                else {
                                    template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                    //failed to call add appt
                                    admin.updateSched(template, null, true, false);
                                }
                                
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                template.createdDate = now.AddSeconds(num);
                                //failed to call add appt
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            if (s) appts.Add(template);

                            //move ahead x amount of months
                            startDate = startDate.Value.AddMonths(numMonths);
                            num++;
                        }
                    }
                    #endregion
                    //^^
                } else {
                    #region the xx of yy wwwws

                    //get zero based selected number of weeks.
                    //selections values are 1-5 ,wwwws is 0-6
                    //sat is lastest day of week w/ systime
                    int numWeek = this.mNumDayOfWeekCmbBx.SelectedIndex;

                    //get the day selected.
                    DayOfWeek dayOfWeek = mDayOfWeekCmbBx.Value.DayOfWeek;

                    //get the number of months
                    int numMonths = Decimal.ToInt32(this.mMonthsForNumDayOfWeekNUD.Value);

                    // Same loop control as the task version: the end date when no total is given,
                    // otherwise the count.
                    bool infinite = createTotal == 0;
                    int num = 0;
                    //until the end date when no total is given, otherwise until the total is made
                    while (infinite ? !(DateTime.Compare(startDate.Value, endDate.Value) > 0) : num < createTotal) {
                        //move into mm/yyyy
                        //loop through every day until we find a match
                        while (!isDOWOM(startDate, dayOfWeek, numWeek))
                            startDate = startDate.Value.AddDays(1);//move to next day
                        // startDate now sits on the matched nth weekday. For an unsaved template,
                        // the first record is a copy on that date.
                        Schedule template = null;
                        bool s = false;
                        //we have matched condition
                        if (tkidFirst == 0) {
                            if (this.template.schedid != 0)
                                template = this.template;
                            else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                admin.updateSched(template, null, true, false);
                            }
                            
                            if (template.reschedid != 0) tkidFirst = template.reschedid;
                            else {
                                tkidFirst = template.schedid;
                                template.reschedid = tkidFirst;
                            }
                            s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                        } else {
                            template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                            template.createdDate = now.AddSeconds(num);
                            //failed to call add appt
                            s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                        }
                        if (s) appts.Add(template);

                        //move ahead a month
                        startDate = startDate.Value.AddDays(28);
                        // Same 28-days-then-(numMonths - 1)-months step as the task version.
                        startDate = startDate.Value.AddMonths(numMonths - 1);
                        num++;
                    }
                    #endregion
                    //wwwws
                }
                #endregion
                //^^
            } else if (yearlyRadBtn.Checked) {
                #region yearly
                // Yearly appointments, aligned to the picked day and month as in the task branch.
                if (this.yEveryDateRadBtn.Checked) {
                    //fix first day of first month
                    DateTime intialDate = this.yEveryDateOfYearDTPicker.Value;

                    // Sets the day first, then the month. This makes the first occurrence for an
                    // unsaved template land on the picked day and month.
                    startDate = startDate.Value.AddDays(intialDate.Day - startDate.Value.Day);
                    startDate = startDate.Value.AddMonths(intialDate.Month - startDate.Value.Month);

                    if (createTotal != 0) {
                        for (int i = 0; i < createTotal; i++) {
                            Schedule template = null;
                            bool s = false;
                            if (i == 0) {
                                if (this.template.schedid != 0)
                                    template = this.template;
                                else {
                                    template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                    //failed to call add appt
                                    admin.updateSched(template, null, true, false);
                                }
                                
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                //failed to call add appt
                                template.createdDate = now.AddSeconds(i);
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            if (s) appts.Add(template);
                            startDate = startDate.Value.AddYears(1);//move ahead a year
                        }
                    } else {
                        //while start date is not after end date
                        int num = 0;
                        // End-date version of the yearly appointment walk.
                        while (!(DateTime.Compare(startDate.Value, endDate.Value) > 0)) {
                            Schedule template = null;
                            bool s = false;
                            if (tkidFirst == 0) {
                                if (this.template.schedid != 0)
                                    template = this.template;
                                else {
                                    template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                    //failed to call add appt
                                    admin.updateSched(template, null, true, false);
                                }
                                
                                if (template.reschedid != 0) tkidFirst = template.reschedid;
                                else {
                                    tkidFirst = template.schedid;
                                    template.reschedid = tkidFirst;
                                }
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            } else {
                                template = new Schedule(0, this.template.acctid, startDate, this.template.time, this.template.duration, this.template.empid, this.template.notes, false, this.template.type, false, false, this.template.alerts, tkidFirst, false, this.template.leftMessage, this.template.cancelled, this.template.yearOut, this.template.Typec, false, 0, this.template.flag, null, this.template.flag2, this.template.locid, "home", null, null, null, null, this.template.initals, 0, this.template.easyappt_xml, this.template.referral, this.template.marketing);
                                template.createdDate = now.AddSeconds(num);
                                //failed to call add appt
                                s = admin.updateSched(template, null, true, false) == NORMETOAdmin.UpdateStatus.Success;
                            }
                            if (s) appts.Add(template);
                            //move ahead a year
                            startDate = startDate.Value.AddYears(1);
                            num++;
                        }
                    }
                } else {
                    MessageBox.Show("Haven't finished this one");
                }
                #endregion
                //^^
            }
            #endregion
                //^^^
            if (f != null) {
                // Closes the calling appointment form. Reminder mode has no calling form.
                f.Close();
            }
            // Closing runs Dispose while saving is true.
            Close();

            // Runs after all saves, so the reload sees the new records.
            admin.reloadMP();
            
            // In task mode appts is empty, because only appointment branches add to it.
            if(promptConflictsCB.Checked)SchedConfCorr_Task.checkAndShow(admin,SchedConf_TaskData.Mode.SingleAppts,appts);
        }

        /// <summary>
        /// This handler and the six below show a day's time picker only in appointment mode, and
        /// hide it again when the day is unchecked.
        /// </summary>
        private void dSundayCB_CheckedChanged(object sender, System.EventArgs e) {
            if (this.rem == null)
                this.dSundayTimePicker.Visible = this.dSundayCB.Checked;
        }

        private void dMondayCB_CheckedChanged(object sender, System.EventArgs e) {
            if (this.rem == null)
                this.dMondayTimePicker.Visible = this.dMondayCB.Checked;
        }

        private void dTuesdayCB_CheckedChanged(object sender, System.EventArgs e) {
            if (this.rem == null)
                this.dTuesdayTimePicker.Visible = this.dTuesdayCB.Checked;
        }

        private void dFridayCB_CheckedChanged(object sender, System.EventArgs e) {
            if (this.rem == null)
                this.dFridayTimePicker.Visible = this.dFridayCB.Checked;
        }

        private void dThursdayCB_CheckedChanged(object sender, System.EventArgs e) {
            if (this.rem == null)
                this.dThursdayTimePicker.Visible = this.dThursdayCB.Checked;
        }

        private void dWednesdayCB_CheckedChanged(object sender, System.EventArgs e) {
            if (this.rem == null)
                this.dWednesdayTimePicker.Visible = this.dWednesdayCB.Checked;
        }

        private void dSaturdayCB_CheckedChanged(object sender, System.EventArgs e) {
            if (this.rem == null)
                this.dSaturdayTimePicker.Visible = this.dSaturdayCB.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// Also Re-enable all form controls in the calling form
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                // saving is true once the create button has been pressed, so calling-form controls
                // are re-enabled only when the popup closes without a run.
                if (!saving && f != null) {
                    //re-enable all controls
                    NORMETOAdmin.set_enableAll((Control)f, true,true);
                }
               
                if (disposing && components != null) {
                    components.Dispose();
                }

                base.Dispose(disposing);
            } catch (Exception e) {
                // Errors while disposing are shown in a message box rather than thrown to the
                // caller.
                MessageBox.Show("scheduleMP2" + e.Message);
            }
        }
        #region helper funcs

        /// <summary>
        /// Maps a date's weekday to its checkbox. The default case covers Saturday, the only
        /// DayOfWeek value not listed.
        /// </summary>
        private bool getDayChecked(DateTime? date) {
            switch (date.Value.DayOfWeek) {
                case DayOfWeek.Sunday:
                    return dSundayCB.Checked;
                case DayOfWeek.Monday:
                    return dMondayCB.Checked;
                case DayOfWeek.Tuesday:
                    return dTuesdayCB.Checked;
                case DayOfWeek.Wednesday:
                    return dWednesdayCB.Checked;
                case DayOfWeek.Thursday:
                    return dThursdayCB.Checked;
                case DayOfWeek.Friday:
                    return dFridayCB.Checked;
                default://aka saturday
                    return dSaturdayCB.Checked;
            }
        }

        /// <summary>
        /// Returns the whole picker Value for the date's weekday. The appointment constructor
        /// seeded every picker with template.time.
        /// </summary>
        private DateTime? getDayTime(DateTime? date) {
            switch (date.Value.DayOfWeek) {
                case DayOfWeek.Sunday:
                    return dSundayTimePicker.Value;
                case DayOfWeek.Monday:
                    return dMondayTimePicker.Value;
                case DayOfWeek.Tuesday:
                    return dTuesdayTimePicker.Value;
                case DayOfWeek.Wednesday:
                    return dWednesdayTimePicker.Value;
                case DayOfWeek.Thursday:
                    return dThursdayTimePicker.Value;
                case DayOfWeek.Friday:
                    return dFridayTimePicker.Value;
                default://aka saturday
                    return dSaturdayTimePicker.Value;
            }
        }
        #endregion

        /// <summary>
        /// Returns the text up to the first carriage return. For example, "Call back" followed by
        /// "\r\n" and a second line gives "Call back". Text with no '\r', including text broken
        /// only by "\n", is returned whole.
        /// </summary>
        public virtual string getFirstLine(string temp) {
            int newLine = temp.IndexOf('\r');
            if (newLine == -1) return temp;
            return temp.Substring(0, newLine);
        }

        #region Designer
        /// <summary>
        /// Wired to dailyGB.Enter in the designer code. It does nothing.
        /// </summary>
        private void dailyGB_Enter(object sender, System.EventArgs e) {
        }        
        /// <summary>
        /// Builds the controls and sets the NUD ranges that the click handler relies on: counts,
        /// day and week intervals at least 1, day of month 1 to 31, and months 1 to 24. The four
        /// pattern group boxes share one location inside patternGB. weeklyGB is added first, which
        /// puts it on top to match the default Weekly choice.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(schedPage_ma_ra));
            this.lengthGB = new System.Windows.Forms.GroupBox();
            this.repeatUntilEndDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.repeatUntilEndDateRadBtn = new System.Windows.Forms.RadioButton();
            this.startRecurrenceDatePicker = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.createTotalNUD = new System.Windows.Forms.NumericUpDown();
            this.createTotalRadBtn = new System.Windows.Forms.RadioButton();
            this.yearlyRadBtn = new System.Windows.Forms.RadioButton();
            this.monthlyRadBtn = new System.Windows.Forms.RadioButton();
            this.weeklyRadBtn = new System.Windows.Forms.RadioButton();
            this.dailyRadBtn = new System.Windows.Forms.RadioButton();
            this.weeklyGB = new System.Windows.Forms.GroupBox();
            this.wEveryNumWeeksNUD = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.yearlyGB = new System.Windows.Forms.GroupBox();
            this.yEveryDateOfYearDTPicker = new System.Windows.Forms.DateTimePicker();
            this.yMonthCmbBx = new System.Windows.Forms.DateTimePicker();
            this.yWeekDayDTPicker = new System.Windows.Forms.DateTimePicker();
            this.yEveryNumDayOfWeekCmbBx = new System.Windows.Forms.ComboBox();
            this.yEveryNumDayOfWeekRadBtn = new System.Windows.Forms.RadioButton();
            this.yEveryDateRadBtn = new System.Windows.Forms.RadioButton();
            this.monthlyGB = new System.Windows.Forms.GroupBox();
            this.mMonthsForNumDayOfWeekNUD = new System.Windows.Forms.NumericUpDown();
            this.mDayOfWeekCmbBx = new System.Windows.Forms.DateTimePicker();
            this.mNumDayOfWeekCmbBx = new System.Windows.Forms.ComboBox();
            this.mMonthsForDayNUD = new System.Windows.Forms.NumericUpDown();
            this.mDayOfEveryMonthsNUD = new System.Windows.Forms.NumericUpDown();
            this.mDayOfMonthsRadBtn = new System.Windows.Forms.RadioButton();
            this.mDayOfWeekOfMonthsRadBtn = new System.Windows.Forms.RadioButton();
            this.dailyGB = new System.Windows.Forms.GroupBox();
            this.dSaturdayTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dFridayTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dThursdayTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dWednesdayTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dTuesdayTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dMondayTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dSundayTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dSaturdayCB = new System.Windows.Forms.CheckBox();
            this.dFridayCB = new System.Windows.Forms.CheckBox();
            this.dThursdayCB = new System.Windows.Forms.CheckBox();
            this.dWednesdayCB = new System.Windows.Forms.CheckBox();
            this.dTuesdayCB = new System.Windows.Forms.CheckBox();
            this.dMondayCB = new System.Windows.Forms.CheckBox();
            this.dSundayCB = new System.Windows.Forms.CheckBox();
            this.dCertainDaysRadBtn = new System.Windows.Forms.RadioButton();
            this.dEveryWeekdayRadBtn = new System.Windows.Forms.RadioButton();
            this.dEveryNumDaysNUD = new System.Windows.Forms.NumericUpDown();
            this.dEveryNumDaysRadBtn = new System.Windows.Forms.RadioButton();
            this.patternGB = new System.Windows.Forms.GroupBox();
            this.createApptsBtn = new System.Windows.Forms.Button();
            this.patientTB = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.durationTB = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.promptConflictsCB = new System.Windows.Forms.CheckBox();
            this.lengthGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.createTotalNUD)).BeginInit();
            this.weeklyGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wEveryNumWeeksNUD)).BeginInit();
            this.yearlyGB.SuspendLayout();
            this.monthlyGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mMonthsForNumDayOfWeekNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMonthsForDayNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDayOfEveryMonthsNUD)).BeginInit();
            this.dailyGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dEveryNumDaysNUD)).BeginInit();
            this.patternGB.SuspendLayout();
            this.SuspendLayout();
            this.lengthGB.Controls.Add(this.repeatUntilEndDateTimePicker);
            this.lengthGB.Controls.Add(this.repeatUntilEndDateRadBtn);
            this.lengthGB.Controls.Add(this.startRecurrenceDatePicker);
            this.lengthGB.Controls.Add(this.label2);
            this.lengthGB.Controls.Add(this.createTotalNUD);
            this.lengthGB.Controls.Add(this.createTotalRadBtn);
            this.lengthGB.Location = new System.Drawing.Point(16, 256);
            this.lengthGB.Name = "lengthGB";
            this.lengthGB.Size = new System.Drawing.Size(424, 120);
            this.lengthGB.TabIndex = 1;
            this.lengthGB.TabStop = false;
            this.lengthGB.Text = "Length";
            this.repeatUntilEndDateTimePicker.Location = new System.Drawing.Point(168, 88);
            this.repeatUntilEndDateTimePicker.Name = "repeatUntilEndDateTimePicker";
            this.repeatUntilEndDateTimePicker.Size = new System.Drawing.Size(224, 22);
            this.repeatUntilEndDateTimePicker.TabIndex = 4;
            this.repeatUntilEndDateRadBtn.Location = new System.Drawing.Point(16, 88);
            this.repeatUntilEndDateRadBtn.Name = "repeatUntilEndDateRadBtn";
            this.repeatUntilEndDateRadBtn.Size = new System.Drawing.Size(400, 24);
            this.repeatUntilEndDateRadBtn.TabIndex = 3;
            this.repeatUntilEndDateRadBtn.Text = "Repeat Until End Date";
            this.startRecurrenceDatePicker.Location = new System.Drawing.Point(120, 24);
            this.startRecurrenceDatePicker.Name = "startRecurrenceDatePicker";
            this.startRecurrenceDatePicker.Size = new System.Drawing.Size(224, 22);
            this.startRecurrenceDatePicker.TabIndex = 1;
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "Start Recurrence";
            this.createTotalNUD.Location = new System.Drawing.Point(136, 56);
            this.createTotalNUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.createTotalNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.createTotalNUD.Name = "createTotalNUD";
            this.createTotalNUD.Size = new System.Drawing.Size(64, 22);
            this.createTotalNUD.TabIndex = 2;
            this.createTotalNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.createTotalNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.createTotalRadBtn.Checked = true;
            this.createTotalRadBtn.Location = new System.Drawing.Point(16, 56);
            this.createTotalRadBtn.Name = "createTotalRadBtn";
            this.createTotalRadBtn.Size = new System.Drawing.Size(400, 24);
            this.createTotalRadBtn.TabIndex = 2;
            this.createTotalRadBtn.TabStop = true;
            this.createTotalRadBtn.Text = "Create a Total of";
            this.yearlyRadBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.yearlyRadBtn.Location = new System.Drawing.Point(8, 96);
            this.yearlyRadBtn.Name = "yearlyRadBtn";
            this.yearlyRadBtn.Size = new System.Drawing.Size(80, 24);
            this.yearlyRadBtn.TabIndex = 3;
            this.yearlyRadBtn.Text = "Yearly";
            this.yearlyRadBtn.Click += new System.EventHandler(this.yearlyRadBtn_CheckedChanged);
            this.monthlyRadBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monthlyRadBtn.Location = new System.Drawing.Point(8, 72);
            this.monthlyRadBtn.Name = "monthlyRadBtn";
            this.monthlyRadBtn.Size = new System.Drawing.Size(80, 24);
            this.monthlyRadBtn.TabIndex = 2;
            this.monthlyRadBtn.Text = "Monthly";
            this.monthlyRadBtn.Click += new System.EventHandler(this.monthlyRadBtn_CheckedChanged);
            this.weeklyRadBtn.Checked = true;
            this.weeklyRadBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.weeklyRadBtn.Location = new System.Drawing.Point(8, 48);
            this.weeklyRadBtn.Name = "weeklyRadBtn";
            this.weeklyRadBtn.Size = new System.Drawing.Size(80, 24);
            this.weeklyRadBtn.TabIndex = 1;
            this.weeklyRadBtn.TabStop = true;
            this.weeklyRadBtn.Text = "Weekly";
            this.weeklyRadBtn.Click += new System.EventHandler(this.weeklyRadBtn_CheckedChanged);
            this.dailyRadBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dailyRadBtn.Location = new System.Drawing.Point(8, 24);
            this.dailyRadBtn.Name = "dailyRadBtn";
            this.dailyRadBtn.Size = new System.Drawing.Size(80, 24);
            this.dailyRadBtn.TabIndex = 0;
            this.dailyRadBtn.Text = "Daily";
            this.dailyRadBtn.Click += new System.EventHandler(this.dailyRadBtn_CheckedChanged);
            this.weeklyGB.Controls.Add(this.wEveryNumWeeksNUD);
            this.weeklyGB.Controls.Add(this.label1);
            this.weeklyGB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.weeklyGB.Location = new System.Drawing.Point(104, 0);
            this.weeklyGB.Name = "weeklyGB";
            this.weeklyGB.Size = new System.Drawing.Size(320, 176);
            this.weeklyGB.TabIndex = 5;
            this.weeklyGB.TabStop = false;
            this.wEveryNumWeeksNUD.Location = new System.Drawing.Point(168, 44);
            this.wEveryNumWeeksNUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.wEveryNumWeeksNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wEveryNumWeeksNUD.Name = "wEveryNumWeeksNUD";
            this.wEveryNumWeeksNUD.Size = new System.Drawing.Size(64, 22);
            this.wEveryNumWeeksNUD.TabIndex = 1;
            this.wEveryNumWeeksNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.wEveryNumWeeksNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Repeat Appointment every                   week(s)";
            this.yearlyGB.Controls.Add(this.yEveryDateOfYearDTPicker);
            this.yearlyGB.Controls.Add(this.yMonthCmbBx);
            this.yearlyGB.Controls.Add(this.yWeekDayDTPicker);
            this.yearlyGB.Controls.Add(this.yEveryNumDayOfWeekCmbBx);
            this.yearlyGB.Controls.Add(this.yEveryNumDayOfWeekRadBtn);
            this.yearlyGB.Controls.Add(this.yEveryDateRadBtn);
            this.yearlyGB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.yearlyGB.Location = new System.Drawing.Point(104, 0);
            this.yearlyGB.Name = "yearlyGB";
            this.yearlyGB.Size = new System.Drawing.Size(320, 184);
            this.yearlyGB.TabIndex = 7;
            this.yearlyGB.TabStop = false;
            this.yEveryDateOfYearDTPicker.CustomFormat = "dd, MMMM";
            this.yEveryDateOfYearDTPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.yEveryDateOfYearDTPicker.Location = new System.Drawing.Point(72, 24);
            this.yEveryDateOfYearDTPicker.Name = "yEveryDateOfYearDTPicker";
            this.yEveryDateOfYearDTPicker.Size = new System.Drawing.Size(185, 22);
            this.yEveryDateOfYearDTPicker.TabIndex = 7;
            this.yEveryDateOfYearDTPicker.Value = new System.DateTime(2010, 2, 18, 0, 0, 0, 0);
            this.yMonthCmbBx.CustomFormat = "MMMM";
            this.yMonthCmbBx.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.yMonthCmbBx.Location = new System.Drawing.Point(96, 96);
            this.yMonthCmbBx.Name = "yMonthCmbBx";
            this.yMonthCmbBx.Size = new System.Drawing.Size(96, 22);
            this.yMonthCmbBx.TabIndex = 6;
            this.yMonthCmbBx.Value = new System.DateTime(2004, 7, 18, 14, 42, 12, 484);
            this.yMonthCmbBx.Visible = false;
            this.yWeekDayDTPicker.CustomFormat = "dddd";
            this.yWeekDayDTPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.yWeekDayDTPicker.Location = new System.Drawing.Point(142, 65);
            this.yWeekDayDTPicker.Name = "yWeekDayDTPicker";
            this.yWeekDayDTPicker.Size = new System.Drawing.Size(96, 22);
            this.yWeekDayDTPicker.TabIndex = 5;
            this.yWeekDayDTPicker.Value = new System.DateTime(2004, 7, 18, 14, 42, 12, 546);
            this.yWeekDayDTPicker.Visible = false;
            this.yEveryNumDayOfWeekCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.yEveryNumDayOfWeekCmbBx.ItemHeight = 16;
            this.yEveryNumDayOfWeekCmbBx.Items.AddRange(new object[] {
            "1st",
            "2nd",
            "3rd",
            "4th",
            "Last"});
            this.yEveryNumDayOfWeekCmbBx.Location = new System.Drawing.Point(64, 64);
            this.yEveryNumDayOfWeekCmbBx.Name = "yEveryNumDayOfWeekCmbBx";
            this.yEveryNumDayOfWeekCmbBx.Size = new System.Drawing.Size(72, 24);
            this.yEveryNumDayOfWeekCmbBx.TabIndex = 4;
            this.yEveryNumDayOfWeekCmbBx.Visible = false;
            this.yEveryNumDayOfWeekRadBtn.Location = new System.Drawing.Point(8, 64);
            this.yEveryNumDayOfWeekRadBtn.Name = "yEveryNumDayOfWeekRadBtn";
            this.yEveryNumDayOfWeekRadBtn.Size = new System.Drawing.Size(304, 24);
            this.yEveryNumDayOfWeekRadBtn.TabIndex = 3;
            this.yEveryNumDayOfWeekRadBtn.Text = "Every                                               of";
            this.yEveryNumDayOfWeekRadBtn.Visible = false;
            this.yEveryDateRadBtn.Checked = true;
            this.yEveryDateRadBtn.Location = new System.Drawing.Point(8, 24);
            this.yEveryDateRadBtn.Name = "yEveryDateRadBtn";
            this.yEveryDateRadBtn.Size = new System.Drawing.Size(64, 24);
            this.yEveryDateRadBtn.TabIndex = 0;
            this.yEveryDateRadBtn.TabStop = true;
            this.yEveryDateRadBtn.Text = "Every";
            this.monthlyGB.Controls.Add(this.mMonthsForNumDayOfWeekNUD);
            this.monthlyGB.Controls.Add(this.mDayOfWeekCmbBx);
            this.monthlyGB.Controls.Add(this.mNumDayOfWeekCmbBx);
            this.monthlyGB.Controls.Add(this.mMonthsForDayNUD);
            this.monthlyGB.Controls.Add(this.mDayOfEveryMonthsNUD);
            this.monthlyGB.Controls.Add(this.mDayOfMonthsRadBtn);
            this.monthlyGB.Controls.Add(this.mDayOfWeekOfMonthsRadBtn);
            this.monthlyGB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monthlyGB.Location = new System.Drawing.Point(104, 0);
            this.monthlyGB.Name = "monthlyGB";
            this.monthlyGB.Size = new System.Drawing.Size(320, 176);
            this.monthlyGB.TabIndex = 6;
            this.monthlyGB.TabStop = false;
            this.mMonthsForNumDayOfWeekNUD.Location = new System.Drawing.Point(96, 82);
            this.mMonthsForNumDayOfWeekNUD.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.mMonthsForNumDayOfWeekNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mMonthsForNumDayOfWeekNUD.Name = "mMonthsForNumDayOfWeekNUD";
            this.mMonthsForNumDayOfWeekNUD.Size = new System.Drawing.Size(40, 22);
            this.mMonthsForNumDayOfWeekNUD.TabIndex = 6;
            this.mMonthsForNumDayOfWeekNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mMonthsForNumDayOfWeekNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mDayOfWeekCmbBx.CustomFormat = "dddd";
            this.mDayOfWeekCmbBx.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.mDayOfWeekCmbBx.Location = new System.Drawing.Point(136, 58);
            this.mDayOfWeekCmbBx.Name = "mDayOfWeekCmbBx";
            this.mDayOfWeekCmbBx.Size = new System.Drawing.Size(96, 22);
            this.mDayOfWeekCmbBx.TabIndex = 5;
            this.mDayOfWeekCmbBx.Value = new System.DateTime(2004, 7, 18, 14, 42, 12, 796);
            this.mNumDayOfWeekCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mNumDayOfWeekCmbBx.ItemHeight = 16;
            this.mNumDayOfWeekCmbBx.Items.AddRange(new object[] {
            "1st",
            "2nd",
            "3rd",
            "4th"});
            this.mNumDayOfWeekCmbBx.Location = new System.Drawing.Point(56, 56);
            this.mNumDayOfWeekCmbBx.Name = "mNumDayOfWeekCmbBx";
            this.mNumDayOfWeekCmbBx.Size = new System.Drawing.Size(72, 24);
            this.mNumDayOfWeekCmbBx.TabIndex = 4;
            this.mMonthsForDayNUD.Location = new System.Drawing.Point(152, 24);
            this.mMonthsForDayNUD.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.mMonthsForDayNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mMonthsForDayNUD.Name = "mMonthsForDayNUD";
            this.mMonthsForDayNUD.Size = new System.Drawing.Size(40, 22);
            this.mMonthsForDayNUD.TabIndex = 2;
            this.mMonthsForDayNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mMonthsForDayNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mDayOfEveryMonthsNUD.Location = new System.Drawing.Point(56, 24);
            this.mDayOfEveryMonthsNUD.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.mDayOfEveryMonthsNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mDayOfEveryMonthsNUD.Name = "mDayOfEveryMonthsNUD";
            this.mDayOfEveryMonthsNUD.Size = new System.Drawing.Size(40, 22);
            this.mDayOfEveryMonthsNUD.TabIndex = 1;
            this.mDayOfEveryMonthsNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mDayOfEveryMonthsNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.mDayOfMonthsRadBtn.Checked = true;
            this.mDayOfMonthsRadBtn.Location = new System.Drawing.Point(8, 24);
            this.mDayOfMonthsRadBtn.Name = "mDayOfMonthsRadBtn";
            this.mDayOfMonthsRadBtn.Size = new System.Drawing.Size(304, 24);
            this.mDayOfMonthsRadBtn.TabIndex = 0;
            this.mDayOfMonthsRadBtn.TabStop = true;
            this.mDayOfMonthsRadBtn.Text = "The              of every            Month(s)";
            this.mDayOfWeekOfMonthsRadBtn.Location = new System.Drawing.Point(11, 60);
            this.mDayOfWeekOfMonthsRadBtn.Name = "mDayOfWeekOfMonthsRadBtn";
            this.mDayOfWeekOfMonthsRadBtn.Size = new System.Drawing.Size(304, 44);
            this.mDayOfWeekOfMonthsRadBtn.TabIndex = 3;
            this.mDayOfWeekOfMonthsRadBtn.Text = "The                                                                      of every      " +
                "              Month(s) ";
            this.dailyGB.Controls.Add(this.dSaturdayTimePicker);
            this.dailyGB.Controls.Add(this.dFridayTimePicker);
            this.dailyGB.Controls.Add(this.dThursdayTimePicker);
            this.dailyGB.Controls.Add(this.dWednesdayTimePicker);
            this.dailyGB.Controls.Add(this.dTuesdayTimePicker);
            this.dailyGB.Controls.Add(this.dMondayTimePicker);
            this.dailyGB.Controls.Add(this.dSundayTimePicker);
            this.dailyGB.Controls.Add(this.dSaturdayCB);
            this.dailyGB.Controls.Add(this.dFridayCB);
            this.dailyGB.Controls.Add(this.dThursdayCB);
            this.dailyGB.Controls.Add(this.dWednesdayCB);
            this.dailyGB.Controls.Add(this.dTuesdayCB);
            this.dailyGB.Controls.Add(this.dMondayCB);
            this.dailyGB.Controls.Add(this.dSundayCB);
            this.dailyGB.Controls.Add(this.dCertainDaysRadBtn);
            this.dailyGB.Controls.Add(this.dEveryWeekdayRadBtn);
            this.dailyGB.Controls.Add(this.dEveryNumDaysNUD);
            this.dailyGB.Controls.Add(this.dEveryNumDaysRadBtn);
            this.dailyGB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dailyGB.Location = new System.Drawing.Point(104, 0);
            this.dailyGB.Name = "dailyGB";
            this.dailyGB.Size = new System.Drawing.Size(320, 176);
            this.dailyGB.TabIndex = 4;
            this.dailyGB.TabStop = false;
            this.dailyGB.Enter += new System.EventHandler(this.dailyGB_Enter);
            this.dSaturdayTimePicker.CustomFormat = "hh:mm tt";
            this.dSaturdayTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dSaturdayTimePicker.Location = new System.Drawing.Point(232, 152);
            this.dSaturdayTimePicker.Name = "dSaturdayTimePicker";
            this.dSaturdayTimePicker.ShowUpDown = true;
            this.dSaturdayTimePicker.Size = new System.Drawing.Size(80, 22);
            this.dSaturdayTimePicker.TabIndex = 17;
            this.dSaturdayTimePicker.Visible = false;
            this.dFridayTimePicker.CustomFormat = "hh:mm tt";
            this.dFridayTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dFridayTimePicker.Location = new System.Drawing.Point(232, 128);
            this.dFridayTimePicker.Name = "dFridayTimePicker";
            this.dFridayTimePicker.ShowUpDown = true;
            this.dFridayTimePicker.Size = new System.Drawing.Size(80, 22);
            this.dFridayTimePicker.TabIndex = 16;
            this.dFridayTimePicker.Visible = false;
            this.dThursdayTimePicker.CustomFormat = "hh:mm tt";
            this.dThursdayTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dThursdayTimePicker.Location = new System.Drawing.Point(232, 104);
            this.dThursdayTimePicker.Name = "dThursdayTimePicker";
            this.dThursdayTimePicker.ShowUpDown = true;
            this.dThursdayTimePicker.Size = new System.Drawing.Size(80, 22);
            this.dThursdayTimePicker.TabIndex = 15;
            this.dThursdayTimePicker.Visible = false;
            this.dWednesdayTimePicker.CustomFormat = "hh:mm tt";
            this.dWednesdayTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dWednesdayTimePicker.Location = new System.Drawing.Point(232, 80);
            this.dWednesdayTimePicker.Name = "dWednesdayTimePicker";
            this.dWednesdayTimePicker.ShowUpDown = true;
            this.dWednesdayTimePicker.Size = new System.Drawing.Size(80, 22);
            this.dWednesdayTimePicker.TabIndex = 14;
            this.dWednesdayTimePicker.Visible = false;
            this.dTuesdayTimePicker.CustomFormat = "hh:mm tt";
            this.dTuesdayTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dTuesdayTimePicker.Location = new System.Drawing.Point(232, 56);
            this.dTuesdayTimePicker.Name = "dTuesdayTimePicker";
            this.dTuesdayTimePicker.ShowUpDown = true;
            this.dTuesdayTimePicker.Size = new System.Drawing.Size(80, 22);
            this.dTuesdayTimePicker.TabIndex = 13;
            this.dTuesdayTimePicker.Visible = false;
            this.dMondayTimePicker.CustomFormat = "hh:mm tt";
            this.dMondayTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dMondayTimePicker.Location = new System.Drawing.Point(232, 32);
            this.dMondayTimePicker.Name = "dMondayTimePicker";
            this.dMondayTimePicker.ShowUpDown = true;
            this.dMondayTimePicker.Size = new System.Drawing.Size(80, 22);
            this.dMondayTimePicker.TabIndex = 12;
            this.dMondayTimePicker.Visible = false;
            this.dSundayTimePicker.CustomFormat = "hh:mm tt";
            this.dSundayTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dSundayTimePicker.Location = new System.Drawing.Point(232, 8);
            this.dSundayTimePicker.Name = "dSundayTimePicker";
            this.dSundayTimePicker.ShowUpDown = true;
            this.dSundayTimePicker.Size = new System.Drawing.Size(80, 22);
            this.dSundayTimePicker.TabIndex = 11;
            this.dSundayTimePicker.Visible = false;
            this.dSaturdayCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dSaturdayCB.Enabled = false;
            this.dSaturdayCB.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.dSaturdayCB.Location = new System.Drawing.Point(192, 152);
            this.dSaturdayCB.Name = "dSaturdayCB";
            this.dSaturdayCB.Size = new System.Drawing.Size(32, 18);
            this.dSaturdayCB.TabIndex = 10;
            this.dSaturdayCB.Text = "S";
            this.dSaturdayCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dSaturdayCB.CheckedChanged += new System.EventHandler(this.dSaturdayCB_CheckedChanged);
            this.dFridayCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dFridayCB.Enabled = false;
            this.dFridayCB.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.dFridayCB.Location = new System.Drawing.Point(192, 128);
            this.dFridayCB.Name = "dFridayCB";
            this.dFridayCB.Size = new System.Drawing.Size(32, 24);
            this.dFridayCB.TabIndex = 9;
            this.dFridayCB.Text = "F";
            this.dFridayCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dFridayCB.CheckedChanged += new System.EventHandler(this.dFridayCB_CheckedChanged);
            this.dThursdayCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dThursdayCB.Enabled = false;
            this.dThursdayCB.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.dThursdayCB.Location = new System.Drawing.Point(192, 104);
            this.dThursdayCB.Name = "dThursdayCB";
            this.dThursdayCB.Size = new System.Drawing.Size(40, 24);
            this.dThursdayCB.TabIndex = 8;
            this.dThursdayCB.Text = "Th";
            this.dThursdayCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dThursdayCB.CheckedChanged += new System.EventHandler(this.dThursdayCB_CheckedChanged);
            this.dWednesdayCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dWednesdayCB.Enabled = false;
            this.dWednesdayCB.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.dWednesdayCB.Location = new System.Drawing.Point(192, 80);
            this.dWednesdayCB.Name = "dWednesdayCB";
            this.dWednesdayCB.Size = new System.Drawing.Size(40, 24);
            this.dWednesdayCB.TabIndex = 7;
            this.dWednesdayCB.Text = "W";
            this.dWednesdayCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dWednesdayCB.CheckedChanged += new System.EventHandler(this.dWednesdayCB_CheckedChanged);
            this.dTuesdayCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dTuesdayCB.Enabled = false;
            this.dTuesdayCB.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.dTuesdayCB.Location = new System.Drawing.Point(192, 56);
            this.dTuesdayCB.Name = "dTuesdayCB";
            this.dTuesdayCB.Size = new System.Drawing.Size(32, 24);
            this.dTuesdayCB.TabIndex = 6;
            this.dTuesdayCB.Text = "T";
            this.dTuesdayCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dTuesdayCB.CheckedChanged += new System.EventHandler(this.dTuesdayCB_CheckedChanged);
            this.dMondayCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dMondayCB.Enabled = false;
            this.dMondayCB.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.dMondayCB.Location = new System.Drawing.Point(192, 32);
            this.dMondayCB.Name = "dMondayCB";
            this.dMondayCB.Size = new System.Drawing.Size(32, 24);
            this.dMondayCB.TabIndex = 5;
            this.dMondayCB.Text = "M";
            this.dMondayCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dMondayCB.CheckedChanged += new System.EventHandler(this.dMondayCB_CheckedChanged);
            this.dSundayCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dSundayCB.Enabled = false;
            this.dSundayCB.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.dSundayCB.Location = new System.Drawing.Point(192, 8);
            this.dSundayCB.Name = "dSundayCB";
            this.dSundayCB.Size = new System.Drawing.Size(40, 24);
            this.dSundayCB.TabIndex = 4;
            this.dSundayCB.Text = "Su";
            this.dSundayCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.dSundayCB.CheckedChanged += new System.EventHandler(this.dSundayCB_CheckedChanged);
            this.dCertainDaysRadBtn.Location = new System.Drawing.Point(24, 72);
            this.dCertainDaysRadBtn.Name = "dCertainDaysRadBtn";
            this.dCertainDaysRadBtn.Size = new System.Drawing.Size(160, 24);
            this.dCertainDaysRadBtn.TabIndex = 3;
            this.dCertainDaysRadBtn.Text = "On certain days";
            this.dCertainDaysRadBtn.CheckedChanged += new System.EventHandler(this.dCertainDaysRadBtn_CheckedChanged);
            this.dEveryWeekdayRadBtn.Location = new System.Drawing.Point(24, 48);
            this.dEveryWeekdayRadBtn.Name = "dEveryWeekdayRadBtn";
            this.dEveryWeekdayRadBtn.Size = new System.Drawing.Size(160, 24);
            this.dEveryWeekdayRadBtn.TabIndex = 2;
            this.dEveryWeekdayRadBtn.Text = "Every Weekday";
            this.dEveryNumDaysNUD.Location = new System.Drawing.Point(80, 24);
            this.dEveryNumDaysNUD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.dEveryNumDaysNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dEveryNumDaysNUD.Name = "dEveryNumDaysNUD";
            this.dEveryNumDaysNUD.Size = new System.Drawing.Size(48, 22);
            this.dEveryNumDaysNUD.TabIndex = 1;
            this.dEveryNumDaysNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dEveryNumDaysNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dEveryNumDaysRadBtn.Checked = true;
            this.dEveryNumDaysRadBtn.Location = new System.Drawing.Point(24, 24);
            this.dEveryNumDaysRadBtn.Name = "dEveryNumDaysRadBtn";
            this.dEveryNumDaysRadBtn.Size = new System.Drawing.Size(160, 24);
            this.dEveryNumDaysRadBtn.TabIndex = 0;
            this.dEveryNumDaysRadBtn.TabStop = true;
            this.dEveryNumDaysRadBtn.Text = "Every                day(s)";
            this.patternGB.Controls.Add(this.yearlyRadBtn);
            this.patternGB.Controls.Add(this.monthlyRadBtn);
            this.patternGB.Controls.Add(this.weeklyRadBtn);
            this.patternGB.Controls.Add(this.dailyRadBtn);
            this.patternGB.Controls.Add(this.weeklyGB);
            this.patternGB.Controls.Add(this.dailyGB);
            this.patternGB.Controls.Add(this.yearlyGB);
            this.patternGB.Controls.Add(this.monthlyGB);
            this.patternGB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.patternGB.Location = new System.Drawing.Point(16, 80);
            this.patternGB.Name = "patternGB";
            this.patternGB.Size = new System.Drawing.Size(424, 176);
            this.patternGB.TabIndex = 0;
            this.patternGB.TabStop = false;
            this.patternGB.Text = "Pattern";
            this.createApptsBtn.BackColor = System.Drawing.Color.Navy;
            this.createApptsBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.createApptsBtn.ForeColor = System.Drawing.Color.White;
            this.createApptsBtn.Location = new System.Drawing.Point(136, 382);
            this.createApptsBtn.Name = "createApptsBtn";
            this.createApptsBtn.Size = new System.Drawing.Size(144, 23);
            this.createApptsBtn.TabIndex = 2;
            this.createApptsBtn.Text = "Create Appointments";
            this.createApptsBtn.UseVisualStyleBackColor = false;
            this.createApptsBtn.Click += new System.EventHandler(this.createApptsBtn_Click);
            this.patientTB.Location = new System.Drawing.Point(88, 16);
            this.patientTB.Name = "patientTB";
            this.patientTB.ReadOnly = true;
            this.patientTB.Size = new System.Drawing.Size(184, 22);
            this.patientTB.TabIndex = 3;
            this.label3.Location = new System.Drawing.Point(8, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Patient";
            this.durationTB.Location = new System.Drawing.Point(88, 48);
            this.durationTB.Name = "durationTB";
            this.durationTB.ReadOnly = true;
            this.durationTB.Size = new System.Drawing.Size(72, 22);
            this.durationTB.TabIndex = 5;
            this.label4.Location = new System.Drawing.Point(8, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 23);
            this.label4.TabIndex = 6;
            this.label4.Text = "Duration";
            this.promptConflictsCB.AutoSize = true;
            this.promptConflictsCB.Location = new System.Drawing.Point(301, 384);
            this.promptConflictsCB.Name = "promptConflictsCB";
            this.promptConflictsCB.Size = new System.Drawing.Size(141, 20);
            this.promptConflictsCB.TabIndex = 7;
            this.promptConflictsCB.Text = "Prompt for Conflicts";
            this.promptConflictsCB.UseVisualStyleBackColor = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(454, 412);
            this.Controls.Add(this.promptConflictsCB);
            this.Controls.Add(this.patternGB);
            this.Controls.Add(this.durationTB);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.patientTB);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.createApptsBtn);
            this.Controls.Add(this.lengthGB);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "schedPage_ma_ra";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Recurring Appointment:";
            this.lengthGB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.createTotalNUD)).EndInit();
            this.weeklyGB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wEveryNumWeeksNUD)).EndInit();
            this.yearlyGB.ResumeLayout(false);
            this.monthlyGB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mMonthsForNumDayOfWeekNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMonthsForDayNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDayOfEveryMonthsNUD)).EndInit();
            this.dailyGB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dEveryNumDaysNUD)).EndInit();
            this.patternGB.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region more helper funcs

        /// <summary>
        /// determines if the date's corresponding day matches that of the index in the combo box
        /// and is in the correct week of the month
        /// </summary>
        private bool isDOWOM(DateTime? dt, DayOfWeek dow, int wom) {
            // The week index equals (Day - 1) / 7. Days 1 to 7 give 0, 8 to 14 give 1, 15 to 21
            // give 2, 22 to 28 give 3, and 29 to 31 give 4, which no combo index reaches.
            int week = dt.Value.Day / 7;//zero based
            // Corrects the multiples of 7. Day 14 gives 14 / 7 = 2, reduced here to 1, so the 14th
            // counts as part of the second week.
            if (dt.Value.Day % 7 == 0) week--;
            //is correct week?
            if (week != wom) return false;
            //is correct day of week?
            if (!dow.Equals(dt.Value.DayOfWeek)) return false;
            // Both the week index and the weekday match. For example, day 10 on a Wednesday
            // matches dow Wednesday with wom 1, the 2nd Wednesday.
            return true;
        }

        /// <summary>
        /// makes sure at least one day checkbox is selected
        /// </summary>
        private bool makeSureDaysChecked() {
            // True when any of the seven day boxes is checked. This guards the certain-days
            // searches against looping forever.
            if (this.dSundayCB.Checked || this.dMondayCB.Checked ||
                this.dTuesdayCB.Checked || this.dFridayCB.Checked)
                return true;
            return this.dThursdayCB.Checked || this.dWednesdayCB.Checked || this.dSaturdayCB.Checked;
        }

        #endregion

        #region boring event handling

        /// <summary>
        /// This handler and the three like it are attached to Click. They raise the chosen
        /// pattern's group box above the other three, which are stacked at the same spot.
        /// </summary>
        private void dailyRadBtn_CheckedChanged(object sender, System.EventArgs e) {
            if (dailyRadBtn.Checked) {
                dailyGB.BringToFront();

            }
        }

        /// <summary>
        /// The day boxes are enabled only while "On certain days" is selected. Leaving that option
        /// unchecks all seven, and their handlers then hide the appointment time pickers too.
        /// </summary>
        private void dCertainDaysRadBtn_CheckedChanged(object sender, System.EventArgs e) {
            bool _checked = dCertainDaysRadBtn.Checked;
            dSundayCB.Enabled = _checked;
            dMondayCB.Enabled = _checked;
            dTuesdayCB.Enabled = _checked;
            dFridayCB.Enabled = _checked;
            dThursdayCB.Enabled = _checked;
            dWednesdayCB.Enabled = _checked;
            dSaturdayCB.Enabled = _checked;
            //TIMES PICKERS
            if (!_checked) {
                dSundayCB.Checked = _checked;
                dMondayCB.Checked = _checked;
                dTuesdayCB.Checked = _checked;
                dFridayCB.Checked = _checked;
                dThursdayCB.Checked = _checked;
                dWednesdayCB.Checked = _checked;
                dSaturdayCB.Checked = _checked;
            }
        }

        private void weeklyRadBtn_CheckedChanged(object sender, System.EventArgs e) {
            if (weeklyRadBtn.Checked) {
                weeklyGB.BringToFront();

            }
        }

        private void monthlyRadBtn_CheckedChanged(object sender, System.EventArgs e) {
            if (monthlyRadBtn.Checked) {
                monthlyGB.BringToFront();

            }
        }

        private void yearlyRadBtn_CheckedChanged(object sender, System.EventArgs e) {
            if (yearlyRadBtn.Checked) {
                yearlyGB.BringToFront();

            }
        }


        #endregion
    }
}
