/*
 * Feeds the schedule grid's multi-bindings: the string parameter picks a helper that derives row
 * and column counts, grid positions, time labels, the time column's visibility or appointment
 * context-menu items from the bound values. Any exception inside a case, such as a failed cast,
 * comes back as DependencyProperty.UnsetValue, and a non-string or unlisted parameter yields null.
 * The interval helpers treat one row as five minutes, dividing Interval by 5 and labelling row i
 * at start plus i * 5 minutes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using normeto.libs;
using IxraRio.Controls;
using IxraRio.ViewModels;
using IxraRio.Views;
using System.Windows.Controls;

namespace IxraRio.Converters
{
    public class ScheduleViewConverter: IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the first two values are checked; a binding still resolving either of them gets
            // UnsetValue, so the target falls back to its default or FallbackValue instead of a
            // partial result.
            if (values[0] == DependencyProperty.UnsetValue || (values.Length > 1 && values[1] == DependencyProperty.UnsetValue))
            {
                return DependencyProperty.UnsetValue;
            }

            if (parameter is string param)
            {
                try
                {
                    parameter.ToString();
                    switch (parameter?.ToString())
                    {
                        case "RowsByInterval":
                            {
                                // The optional second value is an unloading flag; when present and
                                // true the grid gets zero rows.
                                if (values.Length > 1)
                                {
                                    return GetRowsByInterval((CompanySchedule)(values[0]), (bool)(values[1]));
                                }
                                else
                                {
                                    return GetRowsByInterval((CompanySchedule)(values[0]), false);
                                }
                            }
                        case "TimeIntervalList":
                            {
                                return GetTimeIntervalList((CompanySchedule)values[0]);
                            }
                        case "TimeIntervalRow":
                            {
                                return GetTimeIntervalRow((CompanySchedule)(values[0]), (DateTime)(values[1]));
                            }
                        case "TimeIntervalRowSpan":
                            {
                                return GetTimeIntervalRowSpan((CompanySchedule)(values[0]));
                            }
                        case "ColumnsByEmps":
                            {
                                return GetColumnsByEmps((CompanySchedule)(values[0]));
                            }
                        case "ScheduleGridColumnIndex":
                            {
                                return GetScheduleGridColumnIndex((EmployeeSchedule)(values[0]), (CompanySchedule)(values[1]));
                            }
                        case "TimeIntervalListVisible":
                            {
                                return GetTimeIntervalListVisibility((SchedulePageViewModel.CalendarViewType)(values[0]));
                            }
                        case "AppointmentDetails":
                            {
                                return GetAppointmentDetails((Appointment)(values[0]), (ScheduleView)(values[1]));
                            }
                        case "PreviousAppointments":
                            {
                                // Values arrive as appointment, view, menu; the menu is filled as
                                // a side effect and the binding itself receives null.
                                return GetPreviousAppointments((MenuItem)(values[2]), (ScheduleView)(values[1]), (Appointment)(values[0]));
                            }

                    }
                }
                catch (Exception)
                {
                    return DependencyProperty.UnsetValue;
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private object GetRowsByInterval(CompanySchedule schedule, bool unloading)
        {
            if (schedule == null || unloading)
                return 0;
            
            // The monthly view reserves 60 minutes of rows per calendar week instead of the
            // working day. The week count is the number of Sunday-first weeks the month of
            // CompanyStartTime touches: a 31-day month starting Wednesday (DayOfWeek 3) gives (31
            // + 3 - 1) / 7 = 4, plus one is 5, so the grid ends at the row of the adjusted start
            // plus 300 minutes.
            if(Scheduler.MainViewModel.SelectedCalendarView == IxraRio.ViewModels.SchedulePageViewModel.CalendarViewType.Monthly)
            {
                DateTime firstDayOfMonth = schedule.CompanyStartTime;
                firstDayOfMonth = new DateTime(firstDayOfMonth.Year, firstDayOfMonth.Month, 1);
                int daysInMonth = DateTime.DaysInMonth(firstDayOfMonth.Year, firstDayOfMonth.Month);
                int firstDayOfWeek = (int)firstDayOfMonth.DayOfWeek;
                int weeks = (daysInMonth + firstDayOfWeek - 1) / 7;
                weeks++;
                return Scheduler.GetRowIndexFromTime(schedule.GetAdjustedCompanyStartTime().AddMinutes(weeks * 60), schedule);
            }
            // Other views size the grid to the row of the adjusted company end time.
            return Scheduler.GetRowIndexFromTime(schedule.GetAdjustedCompanyEndTime(), schedule);
        }

        private object GetTimeIntervalList(CompanySchedule schedule)
        {
            // Example: a 15-minute Interval gives rowSpan 3, so labels land on rows 0, 3, 6 at
            // start, +15 and +30 minutes. An Interval below 5 makes rowSpan 0 and the modulo
            // throws from row 1 on, which Convert returns as UnsetValue.
            var rowSpan = schedule.Interval / 5;
            var list = new List<DateTime>();

            // The row count comes from GetRowsByInterval, so in the monthly view the labels follow
            // the week rows rather than the working day.
            for (int i = 0; i < (int)GetRowsByInterval(schedule,false); i++)
            {
                if (i == 0 || i % rowSpan == 0)
                {
                    list.Add(schedule.GetAdjustedCompanyStartTime().AddMinutes(i * 5));
                }
            }

            return list;
        }

        private object GetTimeIntervalRow(CompanySchedule schedule, DateTime time)
        {
            if(schedule != null)
                return Scheduler.GetRowIndexFromTime(time, schedule);

            return DependencyProperty.UnsetValue;
        }

        private object GetTimeIntervalRowSpan(CompanySchedule schedule)
        {
            if(schedule != null)
                return schedule.Interval / 5;

            return DependencyProperty.UnsetValue;
        }

        private object GetColumnsByEmps(CompanySchedule schedule)
        {
            if(schedule != null)
                return schedule.EmployeeSchedules.Count;
            return 0;
        }

        private object GetScheduleGridColumnIndex(EmployeeSchedule employeeSchedule, CompanySchedule schedule)
        {
            if(schedule != null)
                return schedule.EmployeeSchedules.IndexOf(employeeSchedule);

            return DependencyProperty.UnsetValue;
        }

        private object GetTimeIntervalListVisibility(SchedulePageViewModel.CalendarViewType view)
        {
            // The time label column is hidden in the monthly view, where the grid rows are sized
            // by weeks.
            if (view == SchedulePageViewModel.CalendarViewType.Monthly)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        private Object GetAppointmentDetails(Appointment appt, ScheduleView scheduler)
        {
            if (scheduler != null)
            {
                List<MenuItem> AppointmentDetails = new List<MenuItem>();

                var notes = appt.Notes?.Trim();
                var alerts = appt.Alerts?.Trim();

                // The notes item is added even when the notes are empty; alerts get a second item
                // only when they have text. Both items route clicks to the view's
                // ListBoxItemRightClick_ContextMenu_Edit handler.
                MenuItem item = new MenuItem();
                item.Click += scheduler.ListBoxItemRightClick_ContextMenu_Edit;
                item.Header = notes;
                AppointmentDetails.Add(item);

                if (!string.IsNullOrEmpty(alerts))
                {
                    MenuItem item2 = new MenuItem();
                    item2.Click += scheduler.ListBoxItemRightClick_ContextMenu_Edit;
                    item2.Header = alerts;
                    AppointmentDetails.Add(item2);
                }

                return AppointmentDetails;
            }

            return null;
        }

        private Object GetPreviousAppointments(MenuItem menu, ScheduleView scheduler, Appointment appt)
        {
            if (scheduler != null && Scheduler.Settings.IsPrevAppointmentsVisible)
            {
                // Clearing first keeps repeated conversions from stacking duplicate items; when
                // the setting is off the menu is left as it was.
                menu.Items.Clear();
                if (appt.PreviousAppointments != null && appt.PreviousAppointments.Count > 0)
                {
                    
                    // At most the first five previous appointments are listed, in collection
                    // order.
                    for (int i = 0; i < 5 && i < appt.PreviousAppointments.Count; i++)
                    {
                        // Declared inside the loop so each click handler captures its own
                        // appointment rather than the last one.
                        AppointmentRefViewModel prevAppt = appt.PreviousAppointments[i];
                        MenuItem item = new MenuItem()
                        {
                            Header = prevAppt.ToString()
                        };
                        item.Click += (o, e) =>
                        {
                            scheduler.ListBoxItemRightClick_ContextMenu_PreviousAppt(o, e, prevAppt);
                        };
                        menu.Items.Add(item);
                    }
                }
            }

            // Always null; the menu's Items are the real output.
            return null;
        }
    }
}
