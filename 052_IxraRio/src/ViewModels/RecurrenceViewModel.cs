/*
 * Builds, updates and deletes a series of recurring appointments derived from one base
 * appointment, saving each one through the NORMETOAdmin singleton. The UI binds to the pattern
 * properties. CreateRecurrenceCommand checks the dates, calls CreateRecurrence, then invokes
 * CreateRecurrenceAction. CreateRecurrence walks candidate dates for the chosen pattern and
 * length. It saves the first appointment as the series root, constructs every later one with the
 * root id, and collects successful saves in Schedules. External appointment sync is paused for the
 * whole run and resumed in a finally block. DeleteRecurrence stores its target in deletedSchedule
 * so the admin-password popup callback can finish the deletion.
 */
namespace IxraRio.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Input;
    using normeto.libs;
    using NORMETO_WPF_UI.Method_Classes;
    using NORMETO_WPF_UI.ViewModels;

    /// <summary>
    /// Each property with a backing field is set through the inherited SetField.
    /// MonthlyDayOfWeekDate also uses SetField's boolean result to decide whether to sync
    /// MonthlyDayOfWeek.
    /// </summary>
    public class RecurrenceViewModel : ViewModelBase
    {
        /// <summary>
        /// Chooses which top-level branch of CreateRecurrence runs. The constructor sets it to
        /// Weekly.
        /// </summary>
        private PatternType _pattern;
        /// <summary>
        /// Read only inside the Daily branch. Its enum default is EveryXDays.
        /// </summary>
        private DailyOptionType _dailyOption;
        /// <summary>
        /// Read only inside the Monthly branch. Its enum default is DayOfEveryXMonths.
        /// </summary>
        private MonthlyOptionType _monthlyOption;
        /// <summary>
        /// Starts at 0. CreateRecurrence uses it as a day offset within the start month, so 0 lands
        /// on the last day of the previous month.
        /// </summary>
        private int _monthlyDayOfMonth;
        private DayOfWeek _monthlyDayOfWeek;
        /// <summary>
        /// Only the weekday of this date is used, and the property setter copies it into
        /// _monthlyDayOfWeek.
        /// </summary>
        private DateTime _monthlyDayOfWeekDate;
        private DateTime? _yearlyDate;
        private DateTime? _startDate;
        /// <summary>
        /// Its enum default is TotalCount, so a new form counts appointments unless the UI switches
        /// to EndDate.
        /// </summary>
        private RecurranceLengthType _recurrenceType;
        private DateTime? _recurrenceEndDate;
        /// <summary>
        /// The base appointment wrapper. Its Schedule supplies the fields copied into every new
        /// appointment. In most branches that Schedule is reused as the first appointment when it
        /// already has an id, and receives the new ids when it has none.
        /// </summary>
        private IEditableSchedule schedule;
        /// <summary>
        /// Hand-off between the public DeleteRecurrence and the popup callback, which only receives
        /// sender and event arguments.
        /// </summary>
        private Schedule deletedSchedule;
        /// <summary>
        /// Interval and count settings start at 1, so an untouched form steps one day, week or
        /// month and produces a single appointment.
        /// </summary>
        private int _dailyDaysX = 1;
        private int _weeklyWeeksX = 1;
        private int _monthlyDayOfMonthsX = 1;
        private int _monthlyDayOfWeekWeekX = 1;
        private int _monthlyDayOfWeekMonthsX = 1;
        private int _recurrenceCount = 1;

        /// <summary>
        /// Every date field starts from the base appointment's date. GetValueOrDefault turns a
        /// missing date into DateTime.MinValue, so StartDate is never null right after
        /// construction.
        /// </summary>
        public RecurrenceViewModel(IEditableSchedule baseSchedule)
        {
            schedule = baseSchedule;
            StartDate = baseSchedule.Schedule.date.GetValueOrDefault();
            MonthlyDayOfWeekDate = baseSchedule.Schedule.date.GetValueOrDefault();
            YearlyDate = baseSchedule.Schedule.date.GetValueOrDefault();
            // Only the pattern is set explicitly; the daily, monthly and length options keep their
            // enum defaults.
            Pattern = PatternType.Weekly;
            // A missing base time becomes DateTime.MinValue here, and that value seeds every
            // per-day time below.
            DailyDisplayTime = baseSchedule.Schedule.time.GetValueOrDefault();
            // Rebuilt as seven entries, one per DayOfWeek, each starting at the base time. The
            // CertainDays branch looks entries up by DayOfWeek and reads IsSelected and Time.
            DailyCertainDayTimes.Clear();
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>())
            {
                DailyCertainDayTimes.Add(new TimeOfDayViewModel(day, DailyDisplayTime));
            }
        }

        /// <summary>
        /// Sub-choices of the Daily pattern: a fixed step of DailyDaysX days, Monday to Friday
        /// only, or the weekdays ticked in DailyCertainDayTimes.
        /// </summary>
        public enum DailyOptionType
        {
            EveryXDays,
            EveryWeekday,
            CertainDays
        }

        /// <summary>
        /// Sub-choices of the Monthly pattern. The first is a fixed day number every
        /// MonthlyDayOfMonthsX months. The second is a weekday in a zero-based week of the month
        /// every MonthlyDayOfWeekMonthsX months.
        /// </summary>
        public enum MonthlyOptionType
        {
            DayOfEveryXMonths,
            DayOfWeekCountOfEveryXMonths
        }

        /// <summary>
        /// Selects which branch of CreateRecurrence builds the series.
        /// </summary>
        public enum PatternType
        {
            Daily,
            Weekly,
            Monthly,
            Yearly
        }

        /// <summary>
        /// How the series ends: after RecurrenceCount loop passes, or once the walking date passes
        /// the end date combined with the start time.
        /// </summary>
        public enum RecurranceLengthType
        {
            TotalCount,
            EndDate
        }

        /// <summary>
        /// Invoked by CreateRecurrenceCommand right after CreateRecurrence, even when
        /// CreateRecurrence returned early from one of its own checks.
        /// </summary>
        public Action CreateRecurrenceAction { get; set; }

        /// <summary>
        /// Cleared and refilled by CreateRecurrence with appointments whose save returned 0.
        /// Cleared and refilled by UpdateRecurrence with the loaded series.
        /// </summary>
        public List<Schedule> Schedules { get; } = new List<Schedule>();

        /// <summary>
        /// Changing this only affects the next CreateRecurrence run; nothing is recomputed when it
        /// is set.
        /// </summary>
        public PatternType Pattern
        {
            get { return _pattern; }
            set { SetField(ref _pattern, value); }
        }

        public DailyOptionType DailyOption
        {
            get { return _dailyOption; }
            set { SetField(ref _dailyOption, value); }
        }

        /// <summary>
        /// Days between appointments for EveryXDays. The date advances by this amount after each
        /// pass, so 3 gives days 1, 4, 7 and so on.
        /// </summary>
        public int DailyDaysX
        {
            get { return _dailyDaysX; }
            set { SetField(ref _dailyDaysX, value); }
        }

        /// <summary>
        /// Base appointment time, set once in the constructor and used as the starting Time of
        /// every DailyCertainDayTimes entry.
        /// </summary>
        public DateTime DailyDisplayTime { get; private set; }

        public ObservableCollection<TimeOfDayViewModel> DailyCertainDayTimes { get; } =
            new ObservableCollection<TimeOfDayViewModel>();

        /// <summary>
        /// Weeks between appointments. The Weekly branch steps by 7 * WeeklyWeeksX days, so 2 gives
        /// a 14-day step.
        /// </summary>
        public int WeeklyWeeksX
        {
            get { return _weeklyWeeksX; }
            set { SetField(ref _weeklyWeeksX, value); }
        }

        public MonthlyOptionType MonthlyOption
        {
            get { return _monthlyOption; }
            set { SetField(ref _monthlyOption, value); }
        }

        /// <summary>
        /// Target day number for DayOfEveryXMonths, applied as an offset from the start date's own
        /// day.
        /// </summary>
        public int MonthlyDayOfMonth
        {
            get { return _monthlyDayOfMonth; }
            set { SetField(ref _monthlyDayOfMonth, value); }
        }

        /// <summary>
        /// Months added after each appointment in DayOfEveryXMonths.
        /// </summary>
        public int MonthlyDayOfMonthsX
        {
            get { return _monthlyDayOfMonthsX; }
            set { SetField(ref _monthlyDayOfMonthsX, value); }
        }

        /// <summary>
        /// Zero-based week passed to IsDayOfWeekOfMonth: 0 is days 1–7, 1 is days 8–14, up to 4 for
        /// days 29–31. The default 1 therefore picks the second occurrence of the weekday.
        /// </summary>
        public int MonthlyDayOfWeekWeekX
        {
            get { return _monthlyDayOfWeekWeekX; }
            set { SetField(ref _monthlyDayOfWeekWeekX, value); }
        }

        /// <summary>
        /// Also set indirectly by MonthlyDayOfWeekDate; CreateRecurrence reads the backing field.
        /// </summary>
        public DayOfWeek MonthlyDayOfWeek
        {
            get { return _monthlyDayOfWeek; }
            set { SetField(ref _monthlyDayOfWeek, value); }
        }

        /// <summary>
        /// Lets the UI pick a date instead of a weekday. Only that date's weekday is kept, copied
        /// into MonthlyDayOfWeek when SetField reports a change.
        /// </summary>
        public DateTime MonthlyDayOfWeekDate
        {
            get { return _monthlyDayOfWeekDate; }
            set
            {
                if (SetField(ref _monthlyDayOfWeekDate, value))
                {
                    MonthlyDayOfWeek = value.DayOfWeek;
                }
            }
        }

        /// <summary>
        /// Month interval for the weekday-of-month option. CreateRecurrence adds 28 days and then
        /// this value minus one in months after each appointment.
        /// </summary>
        public int MonthlyDayOfWeekMonthsX
        {
            get { return _monthlyDayOfWeekMonthsX; }
            set { SetField(ref _monthlyDayOfWeekMonthsX, value); }
        }

        /// <summary>
        /// Only its month and day are used. The Yearly branch reads .Value, so this must be set
        /// before a Yearly run.
        /// </summary>
        public DateTime? YearlyDate
        {
            get { return _yearlyDate; }
            set { SetField(ref _yearlyDate, value); }
        }

        /// <summary>
        /// First candidate date of every pattern, and the source of the time of day added to
        /// RecurrenceEndDate.
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { SetField(ref _startDate, value); }
        }

        /// <summary>
        /// Picks between the counted loops and the date-bounded loops in every pattern branch.
        /// </summary>
        public RecurranceLengthType RecurrenceType
        {
            get { return _recurrenceType; }
            set { SetField(ref _recurrenceType, value); }
        }

        /// <summary>
        /// Number of loop passes for TotalCount. A value of 0 or less makes those loops run zero
        /// times, leaving Schedules empty.
        /// </summary>
        public int RecurrenceCount
        {
            get { return _recurrenceCount; }
            set { SetField(ref _recurrenceCount, value); }
        }

        /// <summary>
        /// Only its date part is used; CreateRecurrence adds StartDate's time of day to it to form
        /// the bound.
        /// </summary>
        public DateTime? RecurrenceEndDate
        {
            get { return _recurrenceEndDate; }
            set { SetField(ref _recurrenceEndDate, value); }
        }

        /// <summary>
        /// A new RelayCommand is built on every get. These two checks are repeated inside
        /// CreateRecurrence, so direct callers of that method get the same messages.
        /// </summary>
        public ICommand CreateRecurrenceCommand
        {
            get
            {
                return new RelayCommand(parameter =>
                {
                    // A missing start date stops before anything is saved or the sync is paused.
                    if (!StartDate.HasValue)
                    {
                        System.Windows.Forms.MessageBox.Show("Start Date is required");
                        return;
                    }

                    // Only the EndDate mode needs an end date; TotalCount ignores
                    // RecurrenceEndDate.
                    if (RecurrenceType == RecurranceLengthType.EndDate && !RecurrenceEndDate.HasValue)
                    {
                        System.Windows.Forms.MessageBox.Show("End Date is required. " +
                                                             "Please enter in an End Date and try again.");
                        return;
                    }

                    CreateRecurrence();
                    // Runs after CreateRecurrence returns, whether or not it created anything.
                    CreateRecurrenceAction?.Invoke();
                });
            }
        }

        /// <summary>
        /// Rebuilds Schedules for the current settings and saves every appointment as it goes. In
        /// each branch the first pass handles the root appointment. The root's reschedid, or
        /// failing that its own schedid, becomes rootid, and every later appointment is constructed
        /// with it. Later appointments copy the base's fields, take the current walking date, and
        /// get a createdDate of the captured time plus their pass index in seconds.
        /// </summary>
        public void CreateRecurrence()
        {
            DateTime? startDate = StartDate;
            //Endtime should take startDate + startTime. DatePicker and TimePicker don't truly express a DateTime.
            var endTime = RecurrenceEndDate == null ? (DateTime?)null : RecurrenceEndDate.Value.Date.Add(startDate.Value.TimeOfDay);
            // Copied once, so changes to RecurrenceCount during the run do not affect the loops.
            int XTotal = RecurrenceCount;
            // Stays 0 until the root is saved. The EndDate loops and the monthly weekday loops
            // test rootid == 0 to recognise their first pass.
            int rootid = 0;
            // Captured once so that the createdDate offsets below all count from the same instant.
            DateTime now = NORMETOClock.getNow();
            Schedules.Clear();
            // Every save, load and sync call in this method goes through this one admin instance.
            normeto.libs.NORMETOAdmin normetoAdmin = normeto.libs.NORMETOAdmin.Admin;

            // Same check as in the command, repeated for direct callers; it returns before the try
            // block, so no pause is made.
            if (!startDate.HasValue)
            {
                System.Windows.Forms.MessageBox.Show("Start Date is required. " +
                                                     "Please enter in a Start Date and try again.");
                return;
            }

            // endTime is null exactly when RecurrenceEndDate is null, so this mirrors the
            // command's end-date check.
            if (RecurrenceType == RecurranceLengthType.EndDate && !endTime.HasValue)
            {
                System.Windows.Forms.MessageBox.Show("End Date is required. " +
                                                     "Please enter in an End Date and try again.");
                return;
            }

            try
            {
                // External sync is paused before the first save. The matching pause(false) is in
                // the finally block.
                if(normetoAdmin.getExternalAppointmentSync() != null)
                {
                    normetoAdmin.getExternalAppointmentSync().pause(true);
                }

                if (Pattern == PatternType.Daily)
                {
                    // Fixed day step. Both length modes add daysX days after every pass, the root
                    // pass included.
                    if (DailyOption == DailyOptionType.EveryXDays)
                    {
                        int daysX = DailyDaysX;
                        if (RecurrenceType == RecurranceLengthType.TotalCount)
                        {
                            // One appointment per pass, XTotal passes. Pass 0 is the root.
                            for (int xCount = 0; xCount < XTotal; xCount++)
                            {
                                Schedule appt = null;
                                bool valid = false;
                                if (xCount == 0)
                                {
                                    // This branch always reuses the base appointment as the root.
                                    // It is saved, given its root id, then saved again so that the
                                    // reschedid set here is stored. Only the second save decides
                                    // valid.
                                    appt = schedule.Schedule; // should be same as db, so update
                                    normetoAdmin.updateSched(appt, null, true, false, false);
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                else
                                {
                                    // New appointment with id 0 on the current walking date,
                                    // carrying the base's account, time, duration, employee, notes
                                    // and other fields, and rootid as its series link.
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    // With the captured time at 10:00:00, the appointment from
                                    // pass 3 gets 10:00:03, so creation times follow series order.
                                    appt.createdDate = now.AddSeconds(xCount);
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                                }

                                // Only saves that returned 0 are listed; a failed save is skipped
                                // but the date still advances.
                                if (valid && appt != null)
                                {
                                    Schedules.Add(appt);
                                }
                                if (startDate.HasValue)
                                {
                                    // Example with DailyDaysX 3: appointments on days 1, 4, 7 and
                                    // so on, one per pass.
                                    startDate = startDate.Value.AddDays(daysX);
                                }
                            }
                        }
                        else if (RecurrenceType == RecurranceLengthType.EndDate)
                        {
                            // Runs while the walking date, including its time, is not later than
                            // endTime. xCount starts at 1 here and only feeds the createdDate
                            // offset.
                            for (int xCount = 1; DateTime.Compare(startDate.Value, endTime.Value) <= 0; xCount += 1)
                            {
                                Schedule appt = null;
                                bool valid = false;

                                // The first pass builds the root: the base appointment if it
                                // already has an id, otherwise a copy saved once so that a schedid
                                // can be read from it below.
                                if (rootid == 0)
                                {
                                    if (schedule.Schedule.schedid != 0)
                                    { appt = schedule.Schedule; }
                                    else
                                    {
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        normetoAdmin.updateSched(appt, null, true, false, false);
                                    }
                                    // An existing reschedid means the root already belongs to a
                                    // series, and later appointments join that series.
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }
                                    // When the base had no id, it is pointed at the saved root so
                                    // the caller's appointment refers to the stored record.
                                    if (schedule.Schedule.schedid == 0)
                                    {
                                        schedule.Schedule.schedid = appt.schedid;
                                        schedule.Schedule.reschedid = rootid;
                                    }
                                    // This save stores the reschedid just assigned, and its result
                                    // decides whether the root counts as valid.
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    // xCount rises by one per pass, so offsets follow the order of
                                    // the dates.
                                    appt.createdDate = now.AddSeconds(xCount);
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                                }

                                if (valid && appt != null)
                                {
                                    Schedules.Add(appt);
                                }
                                if (startDate.HasValue && startDate.HasValue)
                                {
                                    startDate = startDate.Value.AddDays(daysX);
                                }
                            }
                        }
                    }
                    else if (DailyOption == DailyOptionType.EveryWeekday)
                    {
                        if (RecurrenceType == RecurranceLengthType.TotalCount)
                        {
                            // Counted Monday-to-Friday series: weekend dates are moved forward
                            // rather than skipped, so RecurrenceCount passes still run.
                            for (int xCount = 0; xCount < XTotal; xCount++)
                            {
                                //Skips Saturday and Sunday
                                if (startDate.HasValue)
                                {
                                    // Moves a Saturday or Sunday forward to Monday before the
                                    // appointment is built. Example: a Friday start with a count
                                    // of 3 gives Friday, Monday, Tuesday.
                                    if (startDate.Value.DayOfWeek.Equals(DayOfWeek.Saturday))
                                    {
                                        startDate = startDate.Value.AddDays(2);
                                    }
                                    else if (startDate.Value.DayOfWeek.Equals(DayOfWeek.Sunday))
                                    {
                                        startDate = startDate.Value.AddDays(1);
                                    }
                                }

                                Schedule appt = null;
                                bool valid = false;
                                // When the base appointment already has an id, it is saved
                                // unchanged and keeps its own date, even if the weekend shift
                                // above moved startDate.
                                if (xCount == 0)
                                {
                                    if (schedule.Schedule.schedid != 0)
                                    { appt = schedule.Schedule; }
                                    else
                                    {
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        // Saved before reading its ids, because rootid is taken
                                        // from appt's reschedid or schedid just below.
                                        normetoAdmin.updateSched(appt, null, true, false, false);
                                    }
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }
                                    // Write the ids back only when the base had none, so an
                                    // existing base keeps its own id.
                                    if (schedule.Schedule.schedid == 0)
                                    {
                                        schedule.Schedule.schedid = appt.schedid;
                                        schedule.Schedule.reschedid = rootid;
                                    }
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    // Offsets use the pass index, one second apart.
                                    appt.createdDate = now.AddSeconds(xCount);
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;


                                }
                                if (valid && appt != null)
                                {
                                    Schedules.Add(appt);
                                }
                                // Step one day; the weekend check at the top of the next pass does
                                // any shifting.
                                if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddDays(1); }
                            }

                        }
                        else if (RecurrenceType == RecurranceLengthType.EndDate)
                        {
                            // i counts every calendar day walked, including skipped weekends, so
                            // createdDate offsets leave gaps. Example: a Monday start gives
                            // offsets 0–4 for that week, then 7 for the next Monday.
                            int i = 0;
                            if (startDate.HasValue)
                            {
                                // The loop stops once the walking date passes endTime, which
                                // carries the start time.
                                while (DateTime.Compare(startDate.Value, endTime.Value) <= 0)
                                {
                                    // Weekend days in the range get no appointment, but the date
                                    // still advances and i still increases below.
                                    if (startDate.Value.DayOfWeek.Equals(DayOfWeek.Saturday)
                                        || startDate.Value.DayOfWeek.Equals(DayOfWeek.Sunday))
                                    {
                                        // don't create the appointment for this date
                                    }
                                    else
                                    {
                                        Schedule appt = null;
                                        bool valid = false;
                                        // Root detection by rootid, so the root is the first
                                        // weekday in the range rather than the first calendar day.
                                        if (rootid == 0)
                                        {
                                            if (schedule.Schedule.schedid != 0)
                                            { appt = schedule.Schedule; }
                                            else
                                            {
                                                appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                            false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                                normetoAdmin.updateSched(appt, null, true, false, false);
                                            }
                                            if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                            else
                                            {
                                                rootid = appt.schedid;
                                                appt.reschedid = rootid; //saving only reloads rootid
                                            }
                                            if (schedule.Schedule.schedid == 0)
                                            {
                                                schedule.Schedule.schedid = appt.schedid;
                                                schedule.Schedule.reschedid = rootid;
                                            }
                                            valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                        }
                                        else
                                        {
                                            appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                        false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                            // Offset by the day counter i rather than an
                                            // appointment count.
                                            appt.createdDate = now.AddSeconds(i);
                                            valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                        }
                                        if (valid && appt != null)
                                        {
                                            Schedules.Add(appt);
                                        }
                                    }

                                    if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddDays(1); }
                                    i++;
                                }
                            }
                        }
                    }
                    else if (DailyOption == DailyOptionType.CertainDays)
                    {
                        // At least one ticked day is required, because the searches below advance
                        // until a ticked weekday comes up. Returning here still runs the finally
                        // block, which resumes sync.
                        if (DailyCertainDayTimes.Where(d => d.IsSelected).Count() == 0)
                        {
                            System.Windows.MessageBox.Show("At Least One Day Must Be Selected", "No days selected");
                            return;
                        }

                        if (RecurrenceType == RecurranceLengthType.TotalCount)
                        {
                            // Pass 0 creates the root; each later pass creates one appointment on
                            // the next ticked weekday.
                            for (int xCount = 0; xCount < XTotal; xCount++)
                            {
                                Schedule appt = null;
                                bool valid = false;
                                // The first pass creates or reuses the root on the start date with
                                // the base time, whether or not that weekday is ticked.
                                if (xCount == 0)
                                {
                                    if (schedule.Schedule.schedid != 0)
                                    { appt = schedule.Schedule; }
                                    else
                                    {
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        normetoAdmin.updateSched(appt, null, true, false, false);
                                    }
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }

                                    // Ids are copied back onto the base only when the base's own
                                    // date equals the start date.
                                    DateTime dateToCheck = schedule.Schedule.date.Value.Date;
                                    if (dateToCheck == startDate.Value.Date &&
                                    schedule.Schedule.schedid == 0)
                                    {
                                        schedule.Schedule.schedid = appt.schedid;
                                        schedule.Schedule.reschedid = rootid;
                                    }
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                                    // Step past the root's day so the next pass searches from the
                                    // following day.
                                    if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddDays(1); }

                                }
                                else
                                {
                                    if (startDate.HasValue)
                                    {
                                        // Advance to the next ticked weekday. This is at most six
                                        // days ahead, because at least one day is ticked.
                                        while (!DailyCertainDayTimes.Any(d => d.IsSelected && d.DayOfWeek == startDate.Value.DayOfWeek))
                                        {
                                            startDate = startDate.Value.AddDays(1);
                                        }

                                        // The time comes from that weekday's entry. The Any test
                                        // above guarantees a matching ticked entry exists, so
                                        // First finds one.
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, DailyCertainDayTimes.First(d => d.DayOfWeek == startDate.Value.DayOfWeek).Time,
                                        schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        // Offset by pass index, so the root is 0 and the first
                                        // ticked-day appointment is 1.
                                        appt.createdDate = now.AddSeconds(xCount);
                                        valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;


                                    }
                                    if (valid && appt != null)
                                    {
                                        Schedules.Add(appt);
                                    }

                                    if (startDate.HasValue && startDate.HasValue)
                                    {
                                        // Example with Monday and Thursday ticked, a Monday start
                                        // and a count of 4: the root falls on Monday, then
                                        // Thursday, the next Monday and the next Thursday.
                                        startDate = startDate.Value.AddDays(1);
                                    }
                                }
                            }
                        }
                        else if (RecurrenceType == RecurranceLengthType.EndDate)
                        {
                            // Pass counter for createdDate offsets; the root pass is 0.
                            int xCount = 0;
                            while (DateTime.Compare(startDate.Value, endTime.Value) <= 0)
                            {
                                Schedule appt = null;
                                bool valid = false;
                                // The root is taken on the first pass at the start date with the
                                // base time, as in the TotalCount branch.
                                if (rootid == 0)
                                {
                                    if (schedule.Schedule.schedid != 0)
                                    { appt = schedule.Schedule; }
                                    else
                                    {
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        normetoAdmin.updateSched(appt, null, true, false, false);
                                    }
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }

                                    if (schedule.Schedule.schedid == 0)
                                    {
                                        schedule.Schedule.schedid = appt.schedid;
                                        schedule.Schedule.reschedid = rootid;
                                    }
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                else
                                {
                                    if (startDate.HasValue)
                                    {
                                        // Same ticked-day search as above. Each pass then adds one
                                        // day, so consecutive ticked days each get an appointment.
                                        while (!DailyCertainDayTimes.Any(d => d.IsSelected && d.DayOfWeek == startDate.Value.DayOfWeek))
                                        {
                                            startDate = startDate.Value.AddDays(1);
                                        }

                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, DailyCertainDayTimes.First(d => d.DayOfWeek == startDate.Value.DayOfWeek).Time,
                                        schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        // Each new appointment gets its own time from the ticked
                                        // day's entry instead of the base time.
                                        appt.createdDate = now.AddSeconds(xCount);
                                        valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                    }
                                }
                                if (valid && appt != null)
                                {
                                    Schedules.Add(appt);
                                }
                                if (startDate.HasValue && startDate.HasValue)
                                {
                                    startDate = startDate.Value.AddDays(1);
                                }

                                // Counted on every pass, the root pass included.
                                xCount++;
                            }
                        }
                    }
                }
                else if (Pattern == PatternType.Weekly)
                {
                    // Step of 7 * weeksX days, so every appointment shares the start date's
                    // weekday.
                    int weeksX = _weeklyWeeksX;
                    if (RecurrenceType == RecurranceLengthType.TotalCount)
                    {
                        for (int xCount = 0; xCount < XTotal; xCount++)
                        {
                            Schedule appt = null;
                            bool valid = false;
                            // The root is reused when it already has an id; otherwise a copy dated
                            // at the start is saved to obtain one.
                            if (xCount == 0)
                            {
                                if (schedule.Schedule.schedid != 0)
                                { appt = schedule.Schedule; }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    normetoAdmin.updateSched(appt, null, true, false, false);
                                }
                                if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                else
                                {
                                    rootid = appt.schedid;
                                    appt.reschedid = rootid; //saving only reloads rootid
                                }
                                if (schedule.Schedule.schedid == 0)
                                {
                                    schedule.Schedule.schedid = appt.schedid;
                                    schedule.Schedule.reschedid = rootid;
                                }
                                // Second save stores the series link on the root and decides
                                // valid.
                                valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                            }
                            else
                            {
                                appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                // Pass-indexed offset, one second per appointment.
                                appt.createdDate = now.AddSeconds(xCount);
                                valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                            }

                            if (valid && appt != null)
                            {
                                Schedules.Add(appt);
                            }
                            // Example with weeksX 2: the start day, then 14 and 28 days later.
                            if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddDays(7 * weeksX); }
                        }
                    }
                    else if (RecurrenceType == RecurranceLengthType.EndDate)
                    {
                        int i = 0;
                        // Stops at the first weekly step that passes endTime; i feeds the
                        // createdDate offsets.
                        while (DateTime.Compare(startDate.Value, endTime.Value) <= 0)
                        {
                            Schedule appt = null;
                            bool valid = false;

                            // The first pass is recognised by rootid still being 0.
                            if (rootid == 0)
                            {
                                if (schedule.Schedule.schedid != 0)
                                { appt = schedule.Schedule; }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    normetoAdmin.updateSched(appt, null, true, false, false);
                                }
                                if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                else
                                {
                                    rootid = appt.schedid;
                                    appt.reschedid = rootid; //saving only reloads rootid
                                }

                                if (schedule.Schedule.schedid == 0)
                                {
                                    schedule.Schedule.schedid = appt.schedid;
                                    schedule.Schedule.reschedid = rootid;
                                }
                                valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                            }
                            else
                            {
                                appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                // Offset by the step counter i, so the root is 0.
                                appt.createdDate = now.AddSeconds(i);

                                valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                            }
                            if (valid && appt != null)
                            {
                                Schedules.Add(appt);
                            }
                            if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddDays(7 * weeksX); }
                            i++;
                        }
                    }
                }
                else if (Pattern == PatternType.Yearly)
                {
                    // YearlyDate.Value is read directly, so a Yearly run needs YearlyDate to be
                    // set.
                    DateTime localYearlyDate = YearlyDate.Value;
                    DateTime? tempDate = startDate;
                    // Moves the start to YearlyDate's month and day within the start year.
                    // Example: a start on day 10 of month 3 with a yearly date of day 4 of month
                    // 7. AddMonths(4) gives day 10 of month 7, then AddDays(-6) gives day 4.
                    // AddMonths clamps a day past the month's end, and AddDays then corrects it.
                    tempDate = tempDate.Value.AddMonths(localYearlyDate.Month - tempDate.Value.Month);
                    tempDate = tempDate.Value.AddDays(localYearlyDate.Day - tempDate.Value.Day);
                    // Every later appointment is stepped from this adjusted date, not from
                    // StartDate.
                    startDate = tempDate;

                    if (RecurrenceType == RecurranceLengthType.TotalCount)
                    {
                        // One appointment per pass, one year apart.
                        for (int xCount = 0; xCount < XTotal; xCount++)
                        {
                            Schedule appt = null;
                            bool valid = false;
                            if (xCount == 0)
                            {
                                if (schedule.Schedule.schedid != 0)
                                { appt = schedule.Schedule; }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    normetoAdmin.updateSched(appt, null, true, false, false);
                                }
                                if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                else
                                {
                                    rootid = appt.schedid;
                                    appt.reschedid = rootid; //saving only reloads rootid
                                }

                                if (schedule.Schedule.schedid == 0)
                                {
                                    schedule.Schedule.schedid = appt.schedid;
                                    schedule.Schedule.reschedid = rootid;
                                }
                                valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                            }
                            else
                            {
                                appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                // Pass-indexed offset.
                                appt.createdDate = now.AddSeconds(xCount);

                                valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                            }

                            if (valid && appt != null)
                            {
                                Schedules.Add(appt);
                            }
                            // AddYears keeps the month and day. A February 29 becomes February 28
                            // in a non-leap year, and later steps continue from the 28th.
                            if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddYears(1); }
                        }
                    }
                    else if (RecurrenceType == RecurranceLengthType.EndDate)
                    {
                        int i = 0;
                        // Yearly steps continue while the date, with its time, is not past
                        // endTime.
                        while (DateTime.Compare(startDate.Value, endTime.Value) <= 0)
                        {
                            Schedule appt = null;
                            bool valid = false;

                            if (rootid == 0)
                            {
                                if (schedule.Schedule.schedid != 0)
                                { appt = schedule.Schedule; }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    normetoAdmin.updateSched(appt, null, true, false, false);
                                }
                                if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                else
                                {
                                    rootid = appt.schedid;
                                    appt.reschedid = rootid; //saving only reloads rootid
                                }
                                if (schedule.Schedule.schedid == 0)
                                {
                                    schedule.Schedule.schedid = appt.schedid;
                                    schedule.Schedule.reschedid = rootid;
                                }
                                valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                            }
                            else
                            {
                                appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                // Offset by the step counter i.
                                appt.createdDate = now.AddSeconds(i);

                                valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                            }
                            if (valid && appt != null)
                            {
                                Schedules.Add(appt);
                            }

                            if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddYears(1); }

                            i++;
                        }
                    }
                }
                else if (Pattern == PatternType.Monthly)
                {
                    // Fixed day number every N months; the else branch handles the
                    // weekday-within-week option.
                    if (MonthlyOption == MonthlyOptionType.DayOfEveryXMonths)
                    {
                        int dayOfMonth = _monthlyDayOfMonth;
                        int monthsXInt = _monthlyDayOfMonthsX;
                        // Moves the start to day dayOfMonth of its month by day arithmetic.
                        // Example: a start on day 20 with dayOfMonth 5 adds -15 days, giving day
                        // 5. A dayOfMonth past the month's end rolls into the next month, and 0
                        // gives the last day of the previous month.
                        if (startDate.HasValue) { startDate = startDate.Value.AddDays(-startDate.Value.Day + dayOfMonth); }

                        if (RecurrenceType == RecurranceLengthType.TotalCount)
                        {
                            // One appointment per pass, monthsXInt months apart.
                            for (int xCount = 0; xCount < XTotal; xCount++)
                            {
                                Schedule appt = null;
                                bool valid = false;
                                if (xCount == 0)
                                {
                                    if (schedule.Schedule.schedid != 0)
                                    { appt = schedule.Schedule; }
                                    else
                                    {
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        normetoAdmin.updateSched(appt, null, true, false, false);
                                    }
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }
                                    if (schedule.Schedule.schedid == 0)
                                    {
                                        schedule.Schedule.schedid = appt.schedid;
                                        schedule.Schedule.reschedid = rootid;
                                    }
                                    // Root save that stores the series link; its result decides
                                    // valid.
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    // Pass-indexed offset.
                                    appt.createdDate = now.AddSeconds(xCount);

                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                                }

                                if (valid && appt != null)
                                {
                                    Schedules.Add(appt);
                                }
                                // AddMonths clamps to the month's length. Starting on day 31 with
                                // monthsX 1, a following 30-day month gives day 30, and later
                                // dates stay on 30 because each step starts from the clamped date.
                                if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddMonths(monthsXInt); }
                            }
                        }
                        else if (RecurrenceType == RecurranceLengthType.EndDate)
                        {
                            int i = 0;
                            // Stops at the first monthly step that passes endTime.
                            while (DateTime.Compare(startDate.Value, endTime.Value) <= 0)
                            {
                                Schedule appt = null;
                                bool valid = false;
                                if (rootid == 0)
                                {
                                    if (schedule.Schedule.schedid != 0)
                                    { appt = schedule.Schedule; }
                                    else
                                    {
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        normetoAdmin.updateSched(appt, null, true, false, false);
                                    }
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }
                                    if (schedule.Schedule.schedid == 0)
                                    {
                                        schedule.Schedule.schedid = appt.schedid;
                                        schedule.Schedule.reschedid = rootid;
                                    }
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    // Offset by the step counter i.
                                    appt.createdDate = now.AddSeconds(i);
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                                }
                                if (valid && appt != null)
                                {
                                    Schedules.Add(appt);
                                }
                                // Same clamping behaviour as in the counted loop.
                                if (startDate.HasValue && startDate.HasValue) { startDate = startDate.Value.AddMonths(monthsXInt); }
                                i++;
                            }
                        }
                    }
                    else
                    {
                        // Declared outside the loops because it feeds the createdDate offsets in
                        // both length modes.
                        int xCount = 0;
                        // Zero-based week index and weekday that IsDayOfWeekOfMonth must both
                        // match.
                        int week = _monthlyDayOfWeekWeekX;
                        DayOfWeek dayOfWeek = _monthlyDayOfWeek;
                        int monthsXInt = Convert.ToInt32(_monthlyDayOfWeekMonthsX);

                        if (RecurrenceType == RecurranceLengthType.TotalCount)
                        {
                            // xCount starts at the 0 set above and counts passes.
                            for (; xCount < XTotal; xCount++)
                            {
                                // Walks forward one day at a time until the date is the wanted
                                // weekday in the wanted week. Only weeks 0 to 4 can match, and
                                // week 4 exists only for days 29 to 31, so the search may cross
                                // into a later month.
                                while (!IsDayOfWeekOfMonth(startDate, dayOfWeek, week))
                                {
                                    startDate = startDate.Value.AddDays(1);
                                }
                                Schedule appt = null;
                                bool valid = false;
                                // The root is recognised by rootid still being 0, after the search
                                // has moved the date to the first match.
                                if (rootid == 0)
                                {
                                    if (schedule.Schedule.schedid != 0)
                                    { appt = schedule.Schedule; }
                                    else
                                    {
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        normetoAdmin.updateSched(appt, null, true, false, false);
                                    }
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }

                                    // Second save stores the reschedid assigned just above.
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    // Pass-indexed offset.
                                    appt.createdDate = now.AddSeconds(xCount);

                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;
                                }

                                if (valid && appt != null)
                                {
                                    Schedules.Add(appt);
                                }
                                // Jumps about a month ahead and lets the search at the top of the
                                // next pass find the match. Example with week 1 and monthsX 1: a
                                // match on day 10 of a 31-day month plus 28 days is day 7 of the
                                // next month, week 0, so the search moves on to days 8 to 14. With
                                // monthsX 3, AddMonths(2) first skips two more months.
                                if (startDate.HasValue && startDate.HasValue)
                                {
                                    startDate = startDate.Value.AddDays(28);
                                    startDate = startDate.Value.AddMonths(monthsXInt - 1);
                                }
                            }
                        }
                        else if (RecurrenceType == RecurranceLengthType.EndDate)
                        {
                            // The bound is tested before the weekday search, so the search starts
                            // from a date still within range.
                            while (DateTime.Compare(startDate.Value, endTime.Value) <= 0)
                            {
                                // Same forward search as in the counted loop.
                                while (!IsDayOfWeekOfMonth(startDate, dayOfWeek, week))
                                {
                                    startDate = startDate.Value.AddDays(1);
                                }
                                Schedule appt = null;
                                bool valid = false;
                                if (rootid == 0)
                                {
                                    if (schedule.Schedule.schedid != 0)
                                    { appt = schedule.Schedule; }
                                    else
                                    {
                                        appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                    false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                        normetoAdmin.updateSched(appt, null, true, false, false);
                                    }
                                    if (appt.reschedid != 0) { rootid = appt.reschedid; }
                                    else
                                    {
                                        rootid = appt.schedid;
                                        appt.reschedid = rootid; //saving only reloads rootid
                                    }
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                else
                                {
                                    appt = new Schedule(0, schedule.Schedule.acctid, startDate, schedule.Schedule.time, schedule.Schedule.duration, schedule.Schedule.empid, schedule.Schedule.notes, false, schedule.Schedule.type, false, false, schedule.Schedule.alerts, rootid,
                                false, schedule.Schedule.leftMessage, schedule.Schedule.cancelled, schedule.Schedule.yearOut, schedule.Schedule.Typec, false, 0, schedule.Schedule.flag, null, schedule.Schedule.flag2, schedule.Schedule.locid, "home", null, null, null, null, schedule.Schedule.initals, 0, schedule.Schedule.easyappt_xml, schedule.Schedule.referral, schedule.Schedule.marketing);
                                    // Offset by the shared xCount, incremented at the end of each
                                    // pass.
                                    appt.createdDate = now.AddSeconds(xCount);
                                    valid = normetoAdmin.updateSched(appt, null, true, false, false) == 0;

                                }
                                if (valid && appt != null)
                                {
                                    Schedules.Add(appt);
                                }
                                if (startDate.HasValue && startDate.HasValue)
                                {
                                    // Same 28-day jump plus extra months as in the counted loop.
                                    startDate = startDate.Value.AddDays(28);
                                    startDate = startDate.Value.AddMonths(monthsXInt - 1);
                                }
                                xCount++;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try block, including the early return for no ticked
                // days and any exception from a save, so sync is resumed whenever a sync object is
                // present.
                if (normetoAdmin.getExternalAppointmentSync() != null)
                {
                    normetoAdmin.getExternalAppointmentSync().pause(false);
                }

            }
        }

        /// <summary>
        /// Loads the series sharing the base appointment's reschedid, with the base date as the
        /// second argument, and replaces Schedules with it. It then copies the base appointment's
        /// time and employee onto each loaded appointment and saves it.
        /// </summary>
        public void UpdateRecurrence()
        {
            NORMETOAdmin normetoAdmin = NORMETOAdmin.Admin;
            AuditLog_RecordAction.AddWrapper auditWrapper = null;

            Schedules.Clear();
            // auditWrapper is filled through the out argument but not used further here.
            Schedules.AddRange(normetoAdmin.getSchedsRecurring(schedule.Schedule.reschedid, schedule.Schedule.date, out auditWrapper));
            foreach (var appt in Schedules)
            {
                // The clone is taken before the edits, so updateSched receives each edited
                // appointment together with its pre-edit copy.
                var clone = appt.Clone();
                appt.time = schedule.Schedule.time;
                appt.empid = schedule.Schedule.empid;
                // Each appointment is saved individually, and the return values are not checked.
                normetoAdmin.updateSched(appt, clone, false, false, false);
            }
        }

        /// <summary>
        /// The parameter named schedule hides the schedule field, so every use of schedule in this
        /// method refers to the appointment passed in. Returns whether that appointment's deleted
        /// flag is set when the method ends.
        /// </summary>
        public bool DeleteRecurrence(Schedule schedule)
        {
            NORMETOAdmin normetoAdmin = NORMETOAdmin.Admin;
            // Kept in a field because the popup path finishes the deletion in the private
            // DeleteRecurrence handler, which has only sender and event arguments.
            deletedSchedule = schedule;
            // Access level 0 checks the rights of the employee built from the company's regEmp.
            // Level 1 checks the signed-in employee. Other levels delete nothing here.
            if (normetoAdmin.getSecurityAccess() == 0)
            {
                Company tempComp = normetoAdmin.getComp();

                // Admin Password
                Employee tempEmp = new Employee(1, tempComp.regEmp, true);
                // A master admin or an employee with the delete-recurring right deletes at once,
                // without a password prompt.
                if (tempEmp.master_admin || tempEmp.getDeleteRecurringApts())
                {
                    normetoAdmin.deleteRecurSched(schedule);
                    deletedSchedule.deleted = true;
                }
                else
                {
                    // Opens the admin password popup with the private DeleteRecurrence as its
                    // handler. Whether deletion has happened by the time this method returns
                    // depends on when that handler runs.
                    normeto.libs.admin_pu.find_admin_pu(normetoAdmin,
                        "Deleting Recurring Appointments/Templates Requires the Admin Password",
                        "To Delete Recurring Appointments/Templates, you must have an Admin Password:", true,
                        DeleteRecurrence, false, true, "", true);
                }
            }
            else if (normetoAdmin.getSecurityAccess() == 1)
            {
                // No signed-in employee is treated like one without the right.
                if (normetoAdmin.currentEmp != null && normetoAdmin.currentEmp.getDeleteRecurringApts())
                {
                    normetoAdmin.deleteRecurSched(schedule);
                    deletedSchedule.deleted = true;
                }
                else
                {
                    // The denial only shows a message; the deleted flag stays as it was.
                    System.Windows.MessageBox.Show("This user does not have access to delete Recurring appointments/templates.",
                        "User Access Restricted");
                }
            }
            // With no deletion on this call, the result is whatever deleted flag the passed
            // appointment already carried.
            if (deletedSchedule.deleted)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handler for the popup. sender is a control whose Parent is the admin_pu form, and the
        /// typed text is read from its textBox1. A match with the company mpassword, or an
        /// mpassword that is null or empty, deletes at once. Otherwise a match with the company
        /// password deletes only if the employee built from limitedEmp has delete rights. Each
        /// refusal leaves the form open and writes the reason into label1.
        /// </summary>
        private void DeleteRecurrence(object sender, EventArgs e)
        {
            var normetoAdmin = NORMETOAdmin.Admin;
            var comp = normetoAdmin.getComp();
            string mPassword = comp.mpassword;
            // The mpassword comparison is ordinal and case-sensitive; string.Equals without a
            // comparison argument, used below, is also ordinal.
            if (string.IsNullOrEmpty(mPassword) || string.Equals(mPassword, ((admin_pu) (((Control) sender).Parent)).textBox1.Text, StringComparison.Ordinal))
            {
                var parent = (admin_pu) ((Control) sender).Parent;
                // The form is closed before the deletion, and deleted is set on the stored
                // schedule so the public DeleteRecurrence can report it.
                parent.Close();
                normetoAdmin.deleteRecurSched(deletedSchedule);
                deletedSchedule.deleted = true;
            }
            else
            {
                // Second chance: the entry is checked against the company's other password, which
                // grants deletion only through the limitedEmp employee's rights.
                if (string.Equals(comp.password, ((admin_pu) (((Control) sender).Parent)).textBox1.Text))
                {
                    // Access for this password comes from the employee record for limitedEmp, not
                    // from the signed-in user.
                    var tempEmp = new Employee(2, comp.limitedEmp, true);
                    if (tempEmp.getDeleteRecurringApts())
                    {
                        var parent = (admin_pu) ((Control) sender).Parent;
                        parent.Close();
                        normetoAdmin.deleteRecurSched(deletedSchedule);
                        deletedSchedule.deleted = true;
                    }
                    else
                    {
                        ((admin_pu) (((Control) sender).Parent)).label1.Text =
                            "This password does not have access to delete Recurring Appointments.";
                    }
                }
                else
                {
                    ((admin_pu) (((Control) sender).Parent)).label1.Text =
                        "Password Entered does not match Admin Password";
                }
            }
        }

        /// <summary>
        /// Maps the day of month to a zero-based week: Day / 7, less one when Day is a multiple of
        /// 7. Days 1–7 give 0, 8–14 give 1, 15–21 give 2, 22–28 give 3 and 29–31 give 4. Example:
        /// day 14 gives 14 / 7 = 2, less 1 for the exact multiple, so week 1.
        /// </summary>
        private static bool IsDayOfWeekOfMonth(DateTime? dateTime, DayOfWeek dayOfWeek, int weekOfMonth)
        {
            var week = dateTime.Value.Day/7;
            // Without this step, days 7, 14, 21 and 28 would count as the start of the following
            // week.
            if (dateTime.Value.Day%7 == 0)
            {
                week -= 1;
            }
            // The week must match before the weekday is checked; both must hold for a true result.
            if (week != weekOfMonth)
            {
                return false;
            }
            // A date in the right week but on another weekday is rejected, so the caller keeps
            // advancing day by day.
            if (!dayOfWeek.Equals(dateTime.Value.DayOfWeek))
            {
                return false;
            }
            return true;
        }
    }
}
