/*
 * Colours an appointment's sync-status indicator: each listed SyncStatus value gets its own solid
 * brush, and the conversion only works one way.
 */
using IxraRio.Models;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace IxraRio.Converters
{
    public class SyncStatusToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is AppointmentSync.SyncStatus status)
            {
                switch (status)
                {
                    case AppointmentSync.SyncStatus.None:
                        // A new brush is created on every call, so bound elements do not share a
                        // brush instance.
                        return new SolidColorBrush(Colors.Transparent);
                    case AppointmentSync.SyncStatus.Enabled:
                        return new SolidColorBrush(Colors.MediumSeaGreen);
                    case AppointmentSync.SyncStatus.Waiting:
                        return new SolidColorBrush(Colors.SkyBlue);
                    case AppointmentSync.SyncStatus.WaitingOnOther:
                        return new SolidColorBrush(Colors.Yellow);
                    case AppointmentSync.SyncStatus.Disabled:
                        return new SolidColorBrush(Colors.Red);
                }
            }
            // Non-status input, including null, and any SyncStatus value not listed above fall
            // back to transparent.
            return new SolidColorBrush(Colors.Transparent);
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning UnsetValue tells the binding not to write anything back to the source.
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
