/*
 * Holds one provider's appointments and template blocks for a time span, and shows them to WPF
 * through a sorted, filtered collection view. The view's filter lets items through only while
 * Refresh has its flag set, so the view's contents change only when Refresh is called. Refresh
 * also asks SchedulerPosition to lay out positions against the company schedule and recomputes
 * IsVisible from the calendar view and the weekend setting. DisposeInstance disposes every held
 * appointment and block and detaches the view, while Dispose and the finalizer only empty the two
 * collections.
 */
using System.Windows.Data;

namespace IxraRio
{
	using normeto.libs;
	using IxraRio.Models;
	using IxraRio.ViewModels;
	using NORMETO_WPF_UI;
	using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel;

	public class EmployeeSchedule : ObservableObject, IDisposable
	{
        #region Private Fields

        private EmpSchedDay _empSchedDay;

		private DateTime _endTime;

		private int _interval;

		private bool _isVisible = true;

		private ProviderModel _provider;
        private ListCollectionView _scheduledCollectionView;
        private DateTime _startTime;
        #endregion Private Fields

        public ObservableCollection<Appointment> ScheduledAppointments { get; } = new ObservableCollection<Appointment>();

		public ObservableCollection<Template> ScheduledBlocks { get; } = new ObservableCollection<Template>();

        #region Constructors

        public EmployeeSchedule()
        {
            ScheduledBlocks = new ObservableCollection<Template>();
            // The view wraps ScheduledAppointments, so appointments reach the view only through
            // that collection.
            ScheduledCollectionView = new ListCollectionView(ScheduledAppointments);
            // Longer appointments sort ahead of shorter ones.
            ScheduledCollectionView.SortDescriptions.Add(new SortDescription("Duration", ListSortDirection.Descending));
            ScheduledCollectionView.IsLiveSorting = true;
            // Items added while the flag is false fail this test, so they stay out of the view
            // until the next Refresh re-runs the filter with the flag set.
            ScheduledCollectionView.Filter = (schedule) =>
                        {
                            var appointment = (Appointment)schedule;
                            if (isRefreshCollectionActive) return true;
                            return false;
                        };               
            
        }
        ~EmployeeSchedule()
        {
            Dispose();
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Set only for the span of Refresh, and read by the view's filter.
        /// </summary>
        private bool isRefreshCollectionActive = false;
        public EmpSchedDay EmpSchedDay
		{
			get => _empSchedDay;
			set => SetField(ref _empSchedDay, value);
		}

		public DateTime EndTime
		{
			get => _endTime;
			set => SetField(ref _endTime, value);
		}

		public int Interval
		{
			get => _interval;
			set => SetField(ref _interval, value);
		}

		public bool IsVisible
		{
			get => _isVisible;
			set => SetField(ref _isVisible, value);
		}

		public ProviderModel Provider
		{
			get => _provider;
			set => SetField(ref _provider, value);
		}

        public ListCollectionView ScheduledCollectionView
        {
            get => _scheduledCollectionView;
            private set => SetField(ref _scheduledCollectionView, value);
        }

		public DateTime StartTime
		{
			get => _startTime;
			set => SetField(ref _startTime, value);
		}
        #endregion Public Properties

        public override string ToString()
        {
            return Provider?.Name ?? "";
        }

        #region Public Methods

        public void Refresh()
        {
            // Order matters here: the flag must be true before the view refreshes so every
            // appointment passes the filter, and it is cleared last so later additions are held
            // back again.
            isRefreshCollectionActive = true;            
            // The null check lets Refresh run after DisposeInstance has set the view to null.
            ScheduledCollectionView?.Refresh();
            SchedulerPosition.UpdatePositions(Scheduler.MainViewModel.CompanySchedule, this);
            IsVisible = CalcIsVisible();
            isRefreshCollectionActive = false;
        }
        #endregion Public Methods
        #region Dispose
        public void DisposeInstance()
        {
            if (ScheduledAppointments != null)
            {
                foreach (var apt in ScheduledAppointments)
                {
                    apt.Dispose();
                }
            }
            if (ScheduledBlocks != null)
            {
                foreach (var blk in ScheduledBlocks)
                {
                    blk.Dispose();
                }
            }
            // Detaching stops the view from listening to ScheduledAppointments before the
            // reference is dropped.
            ScheduledCollectionView?.DetachFromSourceCollection();
            ScheduledCollectionView = null;
        }
        public void Dispose()
        {
            ScheduledAppointments?.Clear();
            ScheduledBlocks?.Clear();
        }
        #endregion Dispose
        #region Private Methods

        /// <summary>
        /// Example: in the weekly view with weekends hidden, a StartTime on Saturday gives false,
        /// while any other view or any weekday gives true.
        /// </summary>
        private bool CalcIsVisible()
		{
			if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Weekly)
			{
				if (Scheduler.Settings.IsWeekendHidden)
				{
					if (StartTime.DayOfWeek == DayOfWeek.Saturday || StartTime.DayOfWeek == DayOfWeek.Sunday)
					{
						return false;
					}
				}
			}
			return true;
		}

        #endregion Private Methods
    }
}
