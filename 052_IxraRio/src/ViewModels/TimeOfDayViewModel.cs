/*
 * Holds one selectable time-of-day option tied to a weekday, exposing DayOfWeek, Time and an
 * IsSelected flag that a view can bind to; all three are writable and stored through SetField.
 */
using System;
using NORMETO_WPF_UI.ViewModels;

namespace IxraRio.ViewModels
{
    /// <summary>
    /// View a time of the day option
    /// </summary>
    public class TimeOfDayViewModel : ViewModelBase
    {
        public TimeOfDayViewModel(DayOfWeek dayOfWeek, DateTime time)
        {
            this.DayOfWeek = dayOfWeek;
            this.Time = time;
        }

        #region Properties

        public DayOfWeek DayOfWeek
        {
            get { return this._dayOfWeek; }
            set { SetField(ref this._dayOfWeek, value); }
        }
        DayOfWeek _dayOfWeek;

        /// <summary>
        /// Starts false after construction; only this setter changes it.
        /// </summary>
        public bool IsSelected
        {
            get { return this._isSelected; }
            set { SetField(ref this._isSelected, value); }
        }
        bool _isSelected;

        public DateTime Time
        {
            get { return this._time; }
            set { SetField(ref this._time, value); }
        }
        DateTime _time;

        #endregion
    }
}
