/*
 * Replaces a null appointment type with a shared placeholder named "None" on the way to the view,
 * and turns that placeholder back into null on the way to the source.
 */
using IxraRio.Converters;
using normeto.libs;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace IxraRio.Converters
{
    public class ScheduleApptTypeConverter : IValueConverter
    {
        public static readonly ScheduleApptType EmptyApptType = new ScheduleApptType("None", -1, "", -1, false, true, new SolidColorBrush(Colors.Red), false, "", "");
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return EmptyApptType;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            // This is a reference comparison, so only the EmptyApptType instance itself maps back
            // to null, not another type with the same field values.
            if (value == ScheduleApptTypeConverter.EmptyApptType)
            {
                return null;
            }
            return value;
        }
    }
}
