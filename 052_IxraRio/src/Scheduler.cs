/*
 * Holds process-wide scheduler state and converts between times of day and grid rows. Initialize
 * replaces the view model and settings and wires them to each other and to the page and menu
 * holder. It then loads settings for the date, builds the child view models, and raises
 * IsInitialized before loading the company schedule. The row helpers treat one row as five minutes
 * counted from the company start, and GetTimeFromRowIndex snaps a row to the employee's slot grid,
 * skipping over a lunch block.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using IxraRio.ViewModels;
using normeto.libs;
using normeto.libs.Interface;

namespace IxraRio
{
    /// <summary>
    /// Contains variables that scheduler controls and views will commonly use
    /// </summary>
    public static class Scheduler
    {
        /// <summary>
        /// Number of subdivisions for column controls
        /// </summary>
        public const int ColumnSubdivisions = 12;

        public const int MinutesPerRow = 5;

        public const int MonthlyRowsPerDay = 60;

        /// <summary>
        /// Indicates whether Scheduler is fully initialized and ready to interact with
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// SchedID to load from the URL parameters when the schedule page loads
        /// </summary>
        public static int? LoadSchedid { get; set; }

        /// <summary>
        /// Replaced with a new instance on every Initialize call, so references taken earlier no
        /// longer point at the live view model.
        /// </summary>
        public static SchedulePageViewModel MainViewModel { get; set; }

        public static SchedulerSettings Settings { get; set; }

        /// <summary>
        /// Initializes data required for Scheduler to function and loads the company schedule
        /// </summary>
        /// <param name="schedPage">Page that hosts the schedule</param>
        /// <param name="menuHolder">Holder of the menu used by the schedule page</param>
        /// <param name="date">Date to load; today when not given</param>
        public static void Initialize(ISchedPage schedPage, IMenuHolder menuHolder, DateTime? date)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            if (admin != null)
            {
                admin.outPutTime("[Scheduler] Initializing");
            }
            // Cleared first so the flag reads false while the objects below are rebuilt.
            Scheduler.IsInitialized = false;
            if (!date.HasValue)
            {
                date = new DateTime?(DateTime.Today);
            }
            Scheduler.MainViewModel = new SchedulePageViewModel();
            Scheduler.MainViewModel.CompanySchedule = new CompanySchedule();
            SchedulerSettings schedulerSetting = new SchedulerSettings();
            SchedulerSettings schedulerSetting1 = schedulerSetting;
            Scheduler.Settings = schedulerSetting;
            schedulerSetting1.MenuHolder = menuHolder;
            Scheduler.Settings.SchedPage = schedPage;
            Scheduler.Settings.Scheduler = Scheduler.MainViewModel;
            // Settings are attached to the company schedule and the view model before LoadSettings
            // runs, and LoadSettings also receives the view model.
            Scheduler.MainViewModel.CompanySchedule.Settings = Scheduler.Settings;
            Scheduler.Settings.LoadSettings(Scheduler.MainViewModel, date.Value);
            if (Scheduler.Settings.IsApptTypeViewEnabledByDefault)
            {
                Scheduler.MainViewModel.IsBackgroundApptType = true;
            }
            Scheduler.MainViewModel.FillApptStatusAndTypesLists();
            Scheduler.MainViewModel.SearchOpeningsViewModel = new SearchOpeningsViewModel(Scheduler.MainViewModel.CompanySchedule, Scheduler.MainViewModel.SelectedDate);
            Scheduler.MainViewModel.ScheduleViewModel = new ScheduleViewModel(Scheduler.MainViewModel);
            Scheduler.IsInitialized = true;
            NORMETOAdmin normeToAdmin = NORMETOAdmin.Admin;
            if (normeToAdmin != null)
            {
                normeToAdmin.outPutTime("[Scheduler] Initialization complete");
            }
            // Runs after IsInitialized is true, so code reached from the load sees a ready
            // scheduler.
            Scheduler.MainViewModel.CompanySchedule.LoadCompSchedule(false, true);
        }

        /// <summary>
        /// Returns whole rows between the two times of day, truncated toward zero: 9:37 against
        /// 8:00 gives 97 / 5 = 19, and a gap of minus 7 minutes gives -1.
        /// </summary>
        public static int GetRowIndexFromTimeDifference(DateTime time1, DateTime time2)
        {
            return (int)(time1.TimeOfDay - time2.TimeOfDay).TotalMinutes / 5;
        }

        /// <summary>
        /// Returns the row of a time measured from the adjusted company start, with the same
        /// truncation.
        /// </summary>
        public static int GetRowIndexFromTime(DateTime time, CompanySchedule companySchedule)
        {
            return (int)(time.TimeOfDay - companySchedule.GetAdjustedCompanyStartTime().TimeOfDay).TotalMinutes / 5;
        }

        /// <summary>
        /// Returns the time of a row, optionally pulled back to the start of the employee slot it
        /// falls in; the employee Interval must be nonzero or the modulo throws.
        /// </summary>
        public static DateTime GetTimeFromRowIndex(CompanySchedule companySchedule, EmployeeSchedule employeeSchedule, int rowIndex, bool snapToTimeSlots = true, bool snapToFullTimeSlots = true)
        {
            int minutesOffset = 0;
            if (snapToTimeSlots)
            {
                int num = 0;
                // num becomes the row where the employee's slots begin when they start after the
                // company; otherwise slots are aligned to row 0.
                if (employeeSchedule.StartTime.TimeOfDay > companySchedule.GetAdjustedCompanyStartTime().TimeOfDay)
                {
                    num = Scheduler.GetRowIndexFromTimeDifference(employeeSchedule.StartTime, companySchedule.CompanyStartTime);
                    if (num == 0 && employeeSchedule.Interval > companySchedule.Interval)
                    {
                        // With a buffer of 1 hour and an interval of 15 this gives 12 - 3 = 9.
                        num = companySchedule.BufferHoursBeforeAfter * 60 / 5 - employeeSchedule.Interval / 5;
                    }
                }
                int rowIndexOffset = 0;
                Template schedTemplate = null;
                // Any exception while searching leaves schedTemplate null, so no lunch shift is
                // applied.
                try
                {
                    ObservableCollection<Template> scheduledBlocks = employeeSchedule.ScheduledBlocks;
                    if (scheduledBlocks != null && scheduledBlocks.Count > 0)
                    {
                        schedTemplate = scheduledBlocks.FirstOrDefault<Template>((Template t) =>
                        {
                            ScheduleApptStatus status = t.Status;
                            return status?.Type == ScheduleApptStatus.StatusType.UnavailableLunch;
                        });
                    }
                }
                catch (Exception)
                {
                }
                if (schedTemplate != null)
                {
                    int templateCompRowIndex = Scheduler.GetRowIndexFromTime(schedTemplate.StartTime, companySchedule);
                    int templateCompEndRowIndex = Scheduler.GetRowIndexFromTime(schedTemplate.GetEndTime(), companySchedule);
                    // Rows at or after the lunch end are shifted back by the lunch length plus how
                    // far the lunch start sat from the slot grid, so slots after lunch restart
                    // from its end.
                    if (rowIndex >= templateCompEndRowIndex)
                    {
                        rowIndexOffset = templateCompEndRowIndex - templateCompRowIndex + ((templateCompRowIndex - num) % (employeeSchedule.Interval / 5));
                    }
                }
                // C# % keeps the sign of the dividend; this folds results into 0 to o-1, e.g.
                // Mod(-5, 15) = 10.
                int Mod(int m, int o)
                {
                    int o1 = m % o;
                    if (o1 >= 0)
                    {
                        return o1;
                    }
                    return o1 + o;
                }

                // Minutes past the last slot boundary: row 7, num 0 and interval 15 give 35 mod 15
                // = 5, so the result is start + 30 minutes.
                minutesOffset = Mod((rowIndex - num - rowIndexOffset) * 5, employeeSchedule.Interval);
                if (snapToFullTimeSlots)
                {
                    // Keeps the result from falling before the adjusted start: row 1, num 2 and
                    // interval 15 give an offset of 10 and -5 minutes, so the offset becomes -5
                    // and the result is start + 10.
                    while (rowIndex * 5 - minutesOffset < 0)
                    {
                        minutesOffset -= employeeSchedule.Interval;
                    }
                }
            }
            return companySchedule.GetAdjustedCompanyStartTime().AddMinutes((double)(rowIndex * 5 - minutesOffset));
        }
    }
}
