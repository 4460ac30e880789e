/*
 * Binds a bool to whether an appointment status is YearOut; checking it selects the configured
 * YearOut status, and unchecking or non-bool input yields null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace IxraRio.Converters
{
    public class YearOutConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ScheduleApptStatus status && status.Type == ScheduleApptStatus.StatusType.YearOut;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            if (value is bool check)
            {
                if (check)
                {
                    // Null when no settings are loaded or none has Type YearOut.
                    return Scheduler.Settings?.AppointmentStatuses?.FirstOrDefault(s => s.Type == ScheduleApptStatus.StatusType.YearOut);
                }
            }
            return null;
        }
    }
}
