/*
 * Polls for appointment changes on a BackgroundWorker and merges them into a CompanySchedule.
 * Start runs a worker pass that waits 60 seconds, fetches schedules for the range shown by
 * Scheduler.MainViewModel and returns them as its result. The completed handler then updates the
 * schedule's sync status, merges the result and restarts the worker while IsEnabled is true, which
 * makes a repeating poll. Stop clears IsEnabled and requests cancellation, which ends the wait
 * within about a second. The worker exists only when a schedule was supplied.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using normeto.libs;
using normeto.opti.utilities;

#endregion

namespace IxraRio.Models
{
    public class AppointmentSync : IDisposable
    {
        /// <summary>
        /// Computed once per process by IsAvailable and reused after that; null means not yet
        /// checked.
        /// </summary>
        private static bool? _isAvailable = null;
        private static object _isAvailableMutex = new object();

        private AuditLog_RecordAction.AddWrapper alAddWrapAppts;
        private CompanySchedule companySchedule;
        private bool isEppointmentTabInstalled;
        /// <summary>
        /// Passed to getAllScheds on each poll and replaced with the clock's current time after
        /// each fetch; callers can preset it with SetLastDatabaseCheckTime.
        /// </summary>
        private DateTime lastDatabaseCheckDT;
        private BackgroundWorker worker;

        public AppointmentSync(CompanySchedule schedule)
        {
            companySchedule = schedule;

            // Read once here; CheckExternalSyncStatus uses this cached value rather than checking
            // again.
            isEppointmentTabInstalled = EppointmentWindow.EppointmentWindow.isInstalled();

            Initialize();
        }

        public bool IsEnabled { get; set; }

        public static bool IsAvailable
        {
            get
            {
                lock (_isAvailableMutex)
                {
                    // The lock lets only the first caller run the installation and external-sync
                    // checks; later reads get the cached answer even if those conditions change.
                    if (_isAvailable == null)
                    {
                        _isAvailable = EppointmentWindow.EppointmentWindow.isInstalled() || NORMETOAdmin.Admin.getExternalAppointmentSync() != null;
                    }
                }

                return (bool)_isAvailable;
            }
        }

        public void Start()
        {
            IsEnabled = true;

            // The worker is null when no schedule was given, so Start then only sets IsEnabled.
            // While a pass is still running nothing is queued here; the completed handler restarts
            // it because IsEnabled is now true.
            if (worker != null)
            {
                if (worker.IsBusy == false)
                {
                    worker.RunWorkerAsync();
                }
            }
        }

        public void Stop()
        {
            IsEnabled = false;

            if ((worker != null) && worker.WorkerSupportsCancellation)
            {
                worker.CancelAsync();
            }
        }

        public void Dispose()
        {
            // Stop first clears IsEnabled and cancels any running pass; the handlers are then
            // detached so no completion callback reaches this object after disposal.
            Stop();

            if (worker != null)
            {
                worker.DoWork -= Worker_DoWork;
                worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;

                worker.Dispose();
                worker = null;
            }
        }

        private void Initialize()
        {
            if (companySchedule != null && worker == null)
            {
                worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += Worker_DoWork;
                worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            }
        }

        public void SetLastDatabaseCheckTime(DateTime dateTime)
        {
            lastDatabaseCheckDT = dateTime;
        }

        public SyncStatus CheckExternalSyncStatus()
        {
            SyncStatus syncStatus;
            // Starts true so the status defaults to Enabled when the tab is not installed; a
            // failing isSynchronizing call counts as not syncing.
            bool isSyncing = true;

            if (!IsAvailable)
            {
                return SyncStatus.None;
            }

            try
            {
                if (isEppointmentTabInstalled)
                {
                    isSyncing = EppointmentWindow.EppointmentWindow.isSynchronizing();
                }
            }
            catch (Exception)
            {
                isSyncing = false;
            }

            syncStatus = isSyncing ? SyncStatus.Enabled : SyncStatus.Disabled;

            IExternalAppointmentSync externalApptSync = NORMETOAdmin.Admin.getExternalAppointmentSync();

            if (externalApptSync != null)
            {
                // While the external sync is refreshing, the status from the tab check above is
                // kept; otherwise its own status replaces it, and a value not matched below also
                // leaves it unchanged.
                isSyncing = externalApptSync.isRefreshingSchedule(null);

                if (isSyncing == false)
                {
                    switch(externalApptSync.getSyncStatus())
                    {
                        case AppointmentSyncStatus.OK:
                            {
                                syncStatus = SyncStatus.Enabled;
                            }
                            break;

                        case AppointmentSyncStatus.Disabled:
                            {
                                syncStatus = SyncStatus.Disabled;
                            }
                            break;

                        case AppointmentSyncStatus.Waiting:
                            {
                                syncStatus = SyncStatus.Waiting;
                            }
                            break;

                        case AppointmentSyncStatus.EnabledOn_Another_Computer:
                            {
                                syncStatus = SyncStatus.WaitingOnOther;
                            }
                            break;
                    }
                }
            }

            return syncStatus;
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;

            while (worker.CancellationPending == false)
            {
                Stopwatch timer = new Stopwatch();
                timer.Start();

                // Waits 60 seconds in one-second sleeps so a cancel request is noticed within
                // about a second instead of after the full minute.
                while (timer.Elapsed.TotalSeconds < 60 && worker.CancellationPending == false)
                {
                    Thread.Sleep(1000);
                }

                if (worker.CancellationPending)
                {
                    timer.Stop();
                    e.Cancel = true;
                    return;
                }

                timer.Reset();

                DateTime? fromDateTime = null;
                DateTime? toDateTime = null;
                int empID = 0;

                // Picks the fetch range from the visible calendar. Example: a Wednesday
                // SelectedDate has DayOfWeek 3, so the weekly range starts three days earlier on
                // Sunday and ends seven days later; only the weekly case filters by the selected
                // employee, with 0 meaning none. Other views leave both dates null.
                switch (Scheduler.MainViewModel.SelectedCalendarView)
                {
                    case ViewModels.SchedulePageViewModel.CalendarViewType.Daily:
                        {
                            fromDateTime = Scheduler.MainViewModel.SelectedDate.Date;
                            toDateTime = Scheduler.MainViewModel.SelectedDate.Date;
                        }
                        break;

                    case ViewModels.SchedulePageViewModel.CalendarViewType.Weekly:
                        {
                            fromDateTime = Scheduler.MainViewModel.SelectedDate.AddDays(-((int)Scheduler.MainViewModel.SelectedDate.DayOfWeek));
                            toDateTime = fromDateTime.Value.AddDays(7);

                            empID = Scheduler.MainViewModel.SelectedEmployee?.empid ?? 0;
                        }
                        break;
                }

                Schedule[] schedules =
                    NORMETOAdmin.Admin.getAllScheds(
                        fromDateTime,
                        toDateTime,
                        empID,
                        Scheduler.MainViewModel.SelectedLocation,
                        lastDatabaseCheckDT,
                        false,
                        out alAddWrapAppts);

                // Taken after the fetch, so the next poll passes this time to getAllScheds.
                lastDatabaseCheckDT = NORMETOClock.getNow();

                e.Result = schedules;

                // Each pass fetches once and returns; the polling repeats because
                // Worker_RunWorkerCompleted restarts the worker.
                return;
            }

            // Reached only when cancellation was already pending before the first wait.
            e.Cancel = true;
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled pass still restarts if Start was called again before it finished,
            // because Start does nothing while the worker is busy.
            if (e.Cancelled == true)
            {
                if (IsEnabled)
                {
                    worker.RunWorkerAsync();
                }

                return;
            }

            try
            {
                // Reading e.Result throws if DoWork failed, and the catch logs that; the worker is
                // still restarted below.
                companySchedule.SyncStatus = CheckExternalSyncStatus();

                Schedule[] schedules = (Schedule[])e.Result;

                companySchedule.MergeInUpdatedSchedules(schedules);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

            if (IsEnabled)
            {
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// None is returned when IsAvailable is false.
        /// </summary>
        public enum SyncStatus
        {
            None = 0,
            Enabled,
            Waiting,
            WaitingOnOther,
            Disabled
        };
    }
}
