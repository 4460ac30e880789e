/*
 * Refreshes a company schedule in the background: a one-shot timer fires after Interval
 * milliseconds, a background task loads schedules for the current view's date range, and the merge
 * plus timer restart run on the UI thread. Since the timer is only rearmed after a merge,
 * refreshes do not overlap. The owner must call Start; a null schedule creates no timer, so Start
 * and Stop then do nothing.
 */
using normeto.libs;
using normeto.opti.utilities;
using IxraRio.ViewModels;
using System;
using System.Timers;
using System.Windows;

namespace IxraRio.Models
{
    public class SchedulerRefresh : System.IDisposable
    {
        CompanySchedule companySchedule;
        private Timer timer;
        private int _interval = 10000;
        public SchedulerRefresh(CompanySchedule schedule)
        {
            companySchedule = schedule;

            Initialize();
        }

        public int Interval { get => _interval; }

        public void Start()
        {
            if (timer != null)
                timer.Start();
        }

        public void Stop()
        {
            if (timer != null)
                timer.Stop();
        }

        public void Dispose()
        {
            Stop();
            if (timer != null)
            {
                timer.Elapsed -= Timer_Elapsed;
                timer.Dispose();
                timer = null;
            }
        }

        private void Initialize()
        {
            if (companySchedule != null && timer == null)
            {
                timer = new Timer(_interval);
                timer.AutoReset = false;

                timer.Elapsed += Timer_Elapsed;
            }
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Stop();
            new NORMETOTask().runTask(new NORMETOTaskData((NORMETOTaskData data) => 
            {
                // Views other than daily and weekly leave both dates null and the employee id 0
                // for getAllScheds.
                DateTime? startDate = null, endDate = null;
                int validEmpid = 0;
                switch (Scheduler.MainViewModel.SelectedCalendarView)
                {
                    case SchedulePageViewModel.CalendarViewType.Daily:
                        {
                            startDate = Scheduler.MainViewModel.SelectedDate.Date;
                            endDate = Scheduler.MainViewModel.SelectedDate.Date;
                            break;
                        }
                    case SchedulePageViewModel.CalendarViewType.Weekly:
                        {
                            // Backs up to the Sunday of the selected week: a Wednesday (DayOfWeek
                            // 3) moves back three days, and the range ends seven days later.
                            startDate = Scheduler.MainViewModel.SelectedDate.AddDays(-(int)Scheduler.MainViewModel.SelectedDate.DayOfWeek);
                            endDate = startDate.Value.AddDays(7);
                            validEmpid = Scheduler.MainViewModel.SelectedEmployee?.empid ?? 0;
                            break;
                        }
                }

                Schedule[] schedules = NORMETOAdmin.Admin.getAllScheds(startDate, endDate, validEmpid, Scheduler.MainViewModel.SelectedLocation, out _);
                // Elapsed runs on a thread-pool thread, so the merge into the bound schedule is
                // sent to the UI dispatcher; Start there rearms the timer, and does nothing if
                // Dispose has already cleared it.
                _ = Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    companySchedule.MergeInUpdatedSchedules(schedules);
                    Start();
                });

            }, null, true, false));
        }
    }
}
