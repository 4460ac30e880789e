/*
 * Binds an appointment status to a bool that is true when the status's Type name equals the string
 * parameter, and turns true back into the configured status of that Type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Linq;

namespace IxraRio.Converters
{
    public class ScheduleApptStatusConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both null counts as a match; exactly one null does not.
            if (value is null && parameter is null)
            {
                return true;
            }
            else if (value is null || parameter is null)
            {
                return false;
            }

            // Example: a status whose Type is YearOut matches only the parameter string "YearOut";
            // a non-string parameter never matches.
            return value is ScheduleApptStatus status ? status.Type.ToString().Equals(parameter) : false;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            if (value is bool check)
            {
                if (check)
                {
                    // Enum.Parse throws when the parameter is null or names no StatusType value.
                    var statusType = (ScheduleApptStatus.StatusType)Enum.Parse(typeof(ScheduleApptStatus.StatusType), parameter?.ToString());
                    return Scheduler.Settings?.AppointmentStatuses?.FirstOrDefault(s => s.Type == statusType);
                }
            }
            // False or non-bool input leaves the source unchanged.
            return Binding.DoNothing;
        }
    }
}
