/*
 * Builds one schedule column in WPF: row definitions for five-minute slots, timeline borders
 * colored by appointment status and location, and a labelled block for each template, all driven
 * by dependency properties. Every property shares OnPropertyChanged, which acts only on
 * ColumnCount, RowCount, RowHeight, StarColumns and StarRows. Changes to the other properties take
 * effect on the next RowCount change, which reads Schedule, ChildSchedule and BlockTemplates, so
 * those need values first. Outside the monthly view the rebuild subscribes a handler to
 * BlockTemplates and keeps it in TemplatesEvent, so later additions and removals redraw single
 * blocks. A static rowHeight is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using IxraRio.ViewModels;

namespace IxraRio.Controls
{
    /// <summary>
    /// Works in two modes, chosen by IsItemsHost. As an items host, ContentPresenter children are
    /// sized per column by visibility. Otherwise RowCount draws timelines and template blocks.
    /// </summary>
    public class ScheduleGrid : Grid
    {
        /// <summary>
        /// Changing this collection alone redraws nothing, since OnPropertyChanged ignores it; its
        /// templates are read when RowCount next changes.
        /// </summary>
        public static readonly DependencyProperty BlockTemplatesProperty =
            DependencyProperty.Register("BlockTemplates", typeof(ObservableCollection<Template>), typeof(ScheduleGrid), new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Supplies the interval that sets rows per timeline border, the start and end times that
        /// shift the available range, and the EmpSchedDay data used for location colors.
        /// </summary>
        public static readonly DependencyProperty ChildScheduleProperty =
            DependencyProperty.Register("ChildSchedule", typeof(EmployeeSchedule), typeof(ScheduleGrid), new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// The default of -1 is ignored by ColumnCountChanged; CoerceColumnCount runs on each set,
        /// even when the value stays the same.
        /// </summary>
        public static readonly DependencyProperty ColumnCountProperty =
            DependencyProperty.Register("ColumnCount", typeof(int), typeof(ScheduleGrid), new PropertyMetadata(-1, OnPropertyChanged, CoerceColumnCount));

        /// <summary>
        /// Each change rebuilds the row definitions and, unless the grid is an items host, the
        /// timelines and template blocks; -1 and other negatives are ignored.
        /// </summary>
        public static readonly DependencyProperty RowCountProperty =
            DependencyProperty.Register("RowCount", typeof(int), typeof(ScheduleGrid), new PropertyMetadata(-1, OnPropertyChanged));

        /// <summary>
        /// OnPropertyChanged copies this into the static rowHeight, so the last instance to set it
        /// decides the height for all.
        /// </summary>
        public static readonly DependencyProperty RowHeightProperty =
            DependencyProperty.Register("RowHeight", typeof(double), typeof(ScheduleGrid), new PropertyMetadata(0.0, OnPropertyChanged));

        public static readonly DependencyProperty ScheduleProperty =
            DependencyProperty.Register("Schedule", typeof(CompanySchedule), typeof(ScheduleGrid), new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Column indices to give a 1* width, e.g. "0,2"; entries are compared as exact strings, so
        /// "0, 2" matches only column 0.
        /// </summary>
        public static readonly DependencyProperty StarColumnsProperty =
            DependencyProperty.Register("StarColumns", typeof(string), typeof(ScheduleGrid), new PropertyMetadata(string.Empty, OnPropertyChanged));

        /// <summary>
        /// Applies only to row definitions present when it changes; RowCountChanged clears and
        /// recreates all rows with fixed heights, so this must change after RowCount to last.
        /// </summary>
        public static readonly DependencyProperty StarRowsProperty =
            DependencyProperty.Register("StarRows", typeof(string), typeof(ScheduleGrid), new PropertyMetadata(string.Empty, OnPropertyChanged));

        /// <summary>
        /// Holds the handler attached to BlockTemplates.CollectionChanged so the next rebuild, or a
        /// RowCount of 0, can detach it.
        /// </summary>
        public static readonly DependencyProperty TemplatesEventProperty =
            DependencyProperty.Register("TemplatesEvent", typeof(NotifyCollectionChangedEventHandler), typeof(ScheduleGrid), new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Top border line of monthly blocks.
        /// </summary>
        private static readonly Color DarkSteelGrayColor = Color.FromArgb(255, 67, 70, 75);

        /// <summary>
        /// Height used for new rows, plus 4; written by RowHeight, overridden to 15 or 5 in
        /// RowCountChanged, and shared across instances.
        /// </summary>
        private static double rowHeight;

        /// <summary>
        /// Draws non-monthly template blocks. Each template becomes a Grid whose DataContext is the
        /// template, holding a border bound to the template's Background and a DockPanel with title
        /// and time text bound to its Foreground. RemoveBlockSchedule later finds blocks by that
        /// DataContext. Called with all templates on a rebuild and with newly added ones from the
        /// collection handler; blocks get no column, so they sit in column 0.
        /// </summary>
        static void GenerateBlockSchedule(ScheduleGrid grid, List<Template> templates)
        {
            CompanySchedule schedule = grid.Schedule;

            // Sanity check for schedule and templates
            if (schedule != null && templates != null)
            {
                // Generate block times
                foreach (Template template in templates)
                {
                    // Find row index of Template
                    int rowIndex = Scheduler.GetRowIndexFromTime(template.StartTime, schedule);

                    // Calculate row span    
                    int rowSpan = (Scheduler.GetRowIndexFromTime(template.GetEndTime(), schedule)) - rowIndex;

                    // The span is computed before the index is clamped. A template whose end row
                    // is not after its start row gets 2 rows: rows 10 to 10 give 0, which becomes
                    // 2. One starting at -3 and ending at 6 keeps span 9 and so covers rows 0 to
                    // 8.
                    if (rowSpan < 1) { rowSpan = 2; }
                    if (rowIndex < 0) { rowIndex = 0; }

                    Border border = new Border()
                    {
                        Name = "TemplateBorder",
                        BorderBrush = Brushes.Transparent,
                    };
                    // Bound rather than copied, so later changes to the template's Background
                    // recolor the block.
                    border.SetBinding(Border.BackgroundProperty, new Binding
                    {
                        Path = new PropertyPath("Background"),
                        Source = template
                    });

                    // One binding instance is applied to both text blocks.
                    Binding foreground = new Binding
                    {
                        Path = new PropertyPath("Foreground"),
                        Source = template
                    };

                    // A null DisplayInfo yields an empty title.
                    TextBlock titleText = new TextBlock()
                    {
                        Text = (template.DisplayInfo ?? "").Replace(' ', Convert.ToChar(160)), // Allow white space
                        TextTrimming = TextTrimming.CharacterEllipsis,
                        TextWrapping = TextWrapping.NoWrap,
                        FontFamily = new FontFamily("Segoe UI"),
                        FontWeight = FontWeights.SemiBold,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        Margin = new Thickness(2, 0, 0, 0),
                        Background = Brushes.Transparent
                    };
                    DockPanel.SetDock(titleText, Dock.Top);
                    titleText.SetBinding(TextBlock.ForegroundProperty, foreground);

                    // Created and added even when times are hidden, so the dock always has two
                    // children and the second simply shows nothing.
                    TextBlock timeText = new TextBlock();
                    if (!Scheduler.Settings.IsTemplateTimeHidden)
                    {
                        // With hh:mm tt under an English culture, a 9:30 to 10:15 block reads
                        // "09:30 AM - 10:15 AM".
                        timeText.Text = $"{template.StartTime.ToString("hh:mm tt")} - {template.GetEndTime().ToString("hh:mm tt")}";
                        timeText.TextTrimming = TextTrimming.CharacterEllipsis;
                        timeText.TextWrapping = TextWrapping.NoWrap;
                        timeText.FontSize = 10;
                        timeText.FontWeight = FontWeights.Normal;
                        timeText.HorizontalAlignment = HorizontalAlignment.Stretch;
                        timeText.Margin = new Thickness(2, 0, 0, 0);
                        timeText.Background = Brushes.Transparent;
                        DockPanel.SetDock(timeText, Dock.Top);
                        timeText.SetBinding(TextBlock.ForegroundProperty, foreground);
                    }

                    // With LastChildFill, timeText, the last child, fills the remaining height
                    // instead of docking to the top.
                    DockPanel dock = new DockPanel()
                    {
                        LastChildFill = true,
                    };
                    dock.Children.Add(titleText);
                    dock.Children.Add(timeText);

                    // Create a grid to hold labels
                    Grid labelGrid = new Grid() {
                        DataContext = template,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        HorizontalAlignment = HorizontalAlignment.Stretch
                    };
                    // When the template's IsVisible is false the whole block collapses without
                    // being removed.
                    labelGrid.SetBinding(VisibilityProperty, new Binding
                    {
                        Path = new PropertyPath("IsVisible"),
                        Converter = new BooleanToVisibilityConverter(),
                        Source = template
                    });
                    // Added before the dock so the colored border is drawn behind the text.
                    labelGrid.Children.Add(border);
                    labelGrid.Children.Add(dock);

                    Grid.SetRow(labelGrid, rowIndex);
                    Grid.SetRowSpan(labelGrid, rowSpan);
                    grid.Children.Add(labelGrid);
                }
            }
        }

        /// <summary>
        /// Removes blocks for templates taken out of BlockTemplates. Matching uses reference
        /// equality on DataContext, and only Grid children are searched, so timeline borders are
        /// never touched. For each template entry only the first matching block is removed.
        /// </summary>
        static void RemoveBlockSchedule(ScheduleGrid grid, List<Template> templates)
        {
            // Snapshot the grids first, so removing children does not alter the collection being
            // searched.
            List<Grid> templateGrids = grid.Children.Cast<UIElement>().Where(u => u is Grid).Cast<Grid>().ToList();

            foreach (var template in templates)
            {
                if (templateGrids.Any(c => c.DataContext == template))
                {
                    Grid child = templateGrids.First(c => c.DataContext == template);
                    grid.Children.Remove(child);
                }
            }
        }

        /// <summary>
        /// Draws template blocks for the monthly view. Unlike the daily version it clamps neither
        /// row index nor span and binds no visibility. Each block is colored from appointment
        /// statuses rather than the template, with a thin dark top border. No collection handler is
        /// attached, so later template changes are not redrawn. The status lookups use First and
        /// throw InvalidOperationException when no Available or UnavailableLunch status exists.
        /// </summary>
        static void GenerateBlockScheduleMonthly(ScheduleGrid grid, List<Template> templates)
        {
            CompanySchedule schedule = grid.Schedule;
            ScheduleApptStatus availableStatus = schedule.Settings.AppointmentStatuses.First(s => s.Type == ScheduleApptStatus.StatusType.Available);
            ScheduleApptStatus lunchStatus = schedule.Settings.AppointmentStatuses.First(s => s.Type == ScheduleApptStatus.StatusType.UnavailableLunch);

            if (schedule != null && templates != null)
            {
                // Generate block times
                foreach (Template template in templates)
                {
                    // Find row index of Template
                    int rowIndex = Scheduler.GetRowIndexFromTime(template.StartTime, schedule);

                    // Calculate row span    
                    int rowSpan = (Scheduler.GetRowIndexFromTime(template.GetEndTime(), schedule)) - rowIndex;

                    // Create a grid to hold labels
                    Grid labelGrid = new Grid()
                    {
                        DataContext = template,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        HorizontalAlignment = HorizontalAlignment.Stretch
                    };
                    Border border = new Border()
                    {
                        BorderBrush = new SolidColorBrush(DarkSteelGrayColor),
                        BorderThickness = new Thickness(0, 1, 0, 0),
                    };
                    Binding background = new Binding
                    {
                        Path = new PropertyPath("Color")
                    };
                    // A DisplayInfo that mentions AM or PM, such as "9:00 AM - 5:00 PM", counts as
                    // working time and gets the Available color; anything else, including null,
                    // gets the lunch color.
                    if (template.DisplayInfo != null && (template.DisplayInfo.Contains("AM") || template.DisplayInfo.Contains("PM")))
                    {
                        background.Source = availableStatus;
                    }
                    else
                    {
                        background.Source = lunchStatus;
                    }
                    border.SetBinding(Border.BackgroundProperty, background);

                    // DisplayFontSize.Medium is 12, so monthly labels use size 12 and wrap rather
                    // than trim as the daily title does.
                    TextBlock text = new TextBlock()
                    {
                        Text = (template.DisplayInfo ?? "").Replace(' ', Convert.ToChar(160)), // Allow white space
                        FontSize = (double)DisplayFontSize.Medium,
                        FontFamily = new FontFamily("Segoe UI"),
                        FontWeight = FontWeights.SemiBold,
                        TextWrapping = TextWrapping.Wrap,
                        Margin = new Thickness(3, 0, 0, 0),
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        Background = Brushes.Transparent
                    };
                    DockPanel.SetDock(text, Dock.Top);
                    DockPanel dock = new DockPanel()
                    {
                        LastChildFill = true
                    };
                    dock.Children.Add(text);

                    labelGrid.Children.Add(border);
                    labelGrid.Children.Add(dock);

                    Grid.SetRow(labelGrid, rowIndex);
                    Grid.SetRowSpan(labelGrid, rowSpan);
                    grid.Children.Add(labelGrid);
                }
            }
        }

        /// <summary>
        /// Sizes columns by the visibility of their ContentPresenter children, assuming the child
        /// at index i sits in column i, so a column definition must exist for each such index.
        /// Hidden columns get Auto width, which shrinks to their content, and visible ones share
        /// the space equally as 1*.
        /// </summary>
        private static void SetGridColumnWidths(Grid grid)
        {
            for (int i = 0; i < grid.Children.Count; i++)
            {
                // Check if the row is a schedule
                ContentPresenter container = grid.Children[i] as ContentPresenter;
                if (container != null)
                {
                    ColumnDefinition definition = grid.ColumnDefinitions[i];

                    // Only get visible, non-collapsed schedules
                    if (container.Visibility == Visibility.Collapsed || (container.Content as EmployeeSchedule)?.IsVisible == false)
                    {
                        // Reached for collapsed presenters or an EmployeeSchedule whose IsVisible
                        // is false; other content makes the null-conditional test null, which
                        // counts as visible.
                        definition.Width = new GridLength(1, GridUnitType.Auto);
                    }
                    else
                    {
                        definition.Width = new GridLength(1, GridUnitType.Star);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the star width on columns
        /// </summary>
        /// <param name="grid"></param>
        private static void SetStarColumns(ScheduleGrid grid)
        {
            // A null StarColumns gives no indices, and an empty string splits into one empty entry
            // that matches no column. Columns not listed keep their current width rather than
            // being reset.
            string[] starColumns = grid.StarColumns?.Split(',') ?? new string[] { };

            for (int i = 0; i < grid.ColumnDefinitions.Count; i++)
            {
                if (starColumns.Contains(i.ToString()))
                {
                    grid.ColumnDefinitions[i].Width = new GridLength(1, GridUnitType.Star);
                }
            }
        }

        /// <summary>
        /// Same parsing as SetStarColumns, applied to row heights.
        /// </summary>
        private static void SetStarRows(ScheduleGrid grid)
        {
            string[] starRows = grid.StarRows?.Split(',') ?? new string[] { };

            for (int i = 0; i < grid.RowDefinitions.Count; i++)
            {
                if (starRows.Contains(i.ToString()))
                {
                    grid.RowDefinitions[i].Height = new GridLength(1, GridUnitType.Star);
                }
            }
        }

        /// <summary>
        /// Dispatches by the registered name, which equals each CLR property name, so nameof
        /// matches; BlockTemplates, ChildSchedule, Schedule and TemplatesEvent fall through to
        /// default.
        /// </summary>
        static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            string prop = e.Property.Name;

            switch (prop)
            {
                case nameof(ColumnCount):
                    ColumnCountChanged(obj, e);
                    break;
                case nameof(RowCount):
                    RowCountChanged(obj, e);
                    break;
                case nameof(RowHeight):
                    // Stored statically, so it affects rows created by any instance on its next
                    // RowCount change.
                    rowHeight = (double)e.NewValue;
                    break;
                case nameof(StarColumns):
                    SetStarColumns(obj as ScheduleGrid);
                    break;
                case nameof(StarRows):
                    SetStarRows(obj as ScheduleGrid);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Grows or trims the column definitions to the new count, then resizes by visibility.
        /// Surplus columns are set to zero width instead of being removed: with 5 definitions and a
        /// count of 3, columns 3 and 4 go to width 0; with 2 and a count of 5, three 1* columns are
        /// added. The following SetGridColumnWidths call can give a zeroed column its width back if
        /// a ContentPresenter sits at that index.
        /// </summary>
        static void ColumnCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ScheduleGrid grid = obj as ScheduleGrid;

            // Sanity check
            if (grid == null || e.NewValue == null || (int)e.NewValue < 0) { return; }

            // Remove additional column definitions
            if (grid.ColumnDefinitions.Count > (int)e.NewValue)
            {
                foreach (ColumnDefinition definition in grid.ColumnDefinitions)
                {
                    if (grid.ColumnDefinitions.IndexOf(definition) > (int)e.NewValue - 1)
                    {
                        definition.Width = new GridLength(0);
                    }
                }
            }

            // Add any missing column definitions
            if (grid.ColumnDefinitions.Count < (int)e.NewValue)
            {
                int missingColumns = (int)e.NewValue - grid.ColumnDefinitions.Count;
                for (int i = 0; i < missingColumns; i++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }
            }

            SetGridColumnWidths(grid);
        }

        /// <summary>
        /// Returns the value unchanged and is used only for its side effect. When the value equals
        /// the number of existing column definitions, widths are refreshed here, which also covers
        /// a set that repeats the current value and so raises no change callback.
        /// </summary>
        static object CoerceColumnCount(DependencyObject obj, object value)
        {
            ScheduleGrid grid = obj as ScheduleGrid;

            if (value is int)
            {
                int columnCount = (int)value;

                // Sanity check
                if (columnCount == grid.ColumnDefinitions.Count && grid.ColumnDefinitions.Count > 0)
                {
                    SetGridColumnWidths(grid);
                }
            }

            return value;
        }

        /// <summary>
        /// Rebuilds rows and, outside items-host mode, the timelines and template blocks. Each row
        /// is 5 minutes, as the buffer conversion and the i * 5 time lookups show. Requires
        /// Schedule; outside items-host mode it also reads ChildSchedule and BlockTemplates.
        /// </summary>
        static void RowCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ScheduleGrid grid = obj as ScheduleGrid;

            // Sanity check
            if (grid == null || e.NewValue == null || (int)e.NewValue < 0) { return; }

            // If there are no rows in the grid, remove template event if it exists, then cancel operation
            if ((int)e.NewValue == 0 && !grid.IsItemsHost)
            {
                // Reached for a count of 0 outside items-host mode; BlockTemplates must be set
                // here, and the rows and children are left as they were.
                grid.BlockTemplates.CollectionChanged -= grid.TemplatesEvent;
                return;
            }

            // Sanity check for settings
            CompanySchedule settings = grid.Schedule;

            // Returns before the row definitions are cleared, so a missing Schedule keeps the old
            // rows.
            if (settings == null) { return; }

            // Daily views on a 5-minute interval use 15, monthly uses 5, and otherwise the last
            // RowHeight value stands; rows are that plus 4, so 15 gives 19-unit rows.
            if (Scheduler.MainViewModel.SelectedCalendarView != SchedulePageViewModel.CalendarViewType.Monthly
                && settings.Interval == 5)
            {
                rowHeight = 15;
            }
            if (Scheduler.MainViewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Monthly)
            {
                rowHeight = 5;
            }

            // Create missing row definitions
            grid.RowDefinitions.Clear();
            for (int i = 0; i < (int)e.NewValue; i++)
            {
                // Fixed heights replace any star rows set earlier by StarRows.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(rowHeight + 4) });
            }

            // Render times
            if (!grid.IsItemsHost)
            {
                EmployeeSchedule child = grid.ChildSchedule;

                ObservableCollection<Template> templates = grid.BlockTemplates;

                // Rows per timeline border: a 15-minute child interval gives 3, and no child gives
                // 1; an interval under 5 gives 0, which turns off the periodic borders in the loop
                // below.
                int number = 1;

                if (child != null)
                {
                    number = child.Interval / 5;
                }
                ScheduleApptStatus lunchStatus = null;
                ScheduleApptStatus availableStatus = null;
                // When several statuses share a type the last one wins; a missing type leaves its
                // variable null.
                foreach(ScheduleApptStatus stat in settings.Settings.AppointmentStatuses)
                {
                    if(stat.Type == ScheduleApptStatus.StatusType.UnavailableLunch)
                    {
                        lunchStatus = stat;
                    }
                    else if(stat.Type == ScheduleApptStatus.StatusType.Available)
                    {
                        availableStatus = stat;
                    }
                }
                // Buffer hours become 5-minute rows, so 1 hour is 12 rows; with 120 rows the
                // available range first ends at row 108.
                int buffer = settings.BufferHoursBeforeAfter * 60 / 5;
                int availableStopRow = (int)e.NewValue - buffer;
                // Both indices shift the available range by the row offset Scheduler reports
                // between the child's times and the company's; an offset of 6 with a 12-row buffer
                // moves the start of availability to row 18.
                int startTimeIndex = Scheduler.GetRowIndexFromTimeDifference(child.StartTime, settings.CompanyStartTime);
                int endTimeIndex = Scheduler.GetRowIndexFromTimeDifference(child.EndTime, settings.CompanyEndTime);

                buffer = buffer + startTimeIndex;
                availableStopRow = availableStopRow + endTimeIndex;

                // Realigns the border phase with the buffer edge when the child's interval is
                // coarser than the company's. With a 12-row buffer and a 45-minute child (number
                // 9), startTimeIndex becomes 3, so borders fall on rows 3, 12 and 21 and one
                // starts exactly at row 12; left at 0 they would fall on 0, 9 and 18. Row 0 then
                // gets the lead-in block spanning 3 rows.
                if (startTimeIndex == 0 && buffer > 0 && child.Interval > settings.Interval)
                {
                    startTimeIndex = buffer - (child.Interval / 5);
                }

                int lunchStartRow = 0;
                int lunchEndRow = 0;
                int lunchProtectedRows = 0;

                // Only the first lunch template is used; without one the three lunch values stay 0
                // and the lunch branch below is skipped.
                Template lunchTemplate = templates.FirstOrDefault(t => t.Status != null && t.Status.Type == ScheduleApptStatus.StatusType.UnavailableLunch);
                if(lunchTemplate != null)
                {
                    lunchStartRow = Scheduler.GetRowIndexFromTime(lunchTemplate.StartTime, settings);
                    lunchEndRow = Scheduler.GetRowIndexFromTime(lunchTemplate.GetEndTime(), settings);
                }

                // Generate timelines
                for (int i = 0; i < (int)e.NewValue; i++)
                {
                    Border border = null;

                    // C# remainder keeps the dividend's sign, so rows before the phase start match
                    // only on exact negative multiples; lunchProtectedRows shifts the phase once
                    // lunch is reached.
                    if (number != 0 && ((i - startTimeIndex - lunchProtectedRows) % number == 0))
                    {
                        border = new Border();

                        border.BorderThickness = new Thickness(0.5);
                        border.BorderBrush = Brushes.Black;

                        int diffNumber = number;
                        // Trace with number 3, phase 0 and lunch rows 10 to 16: at i = 9 the
                        // border would reach row 10, so diffNumber is 1 and lunchProtectedRows
                        // becomes 16 - 10 + 1 = 7. From then on borders fall where (i - 7) % 3 ==
                        // 0: row 10 gets one, row 13 is skipped as inside lunch, and row 16 starts
                        // again at lunch end. diffNumber feeds only lunchProtectedRows; the span
                        // below stays number.
                        if (lunchTemplate != null)
                        {
                            if (i <= lunchStartRow && i + number > lunchStartRow)
                            {
                                if (lunchStartRow != i)
                                {
                                    diffNumber = lunchStartRow - i;
                                }

                                if (lunchProtectedRows == 0)
                                {
                                    lunchProtectedRows = lunchEndRow - lunchStartRow + diffNumber;
                                }
                            }
                            else if (i > lunchStartRow && i < lunchEndRow)
                            {
                                // Skips the row entirely; the border created for it is never
                                // added.
                                continue;
                            }
                        }

                        Grid.SetRowSpan(border, number);

                        Binding background = new Binding
                        {
                            Path = new PropertyPath("Color"),
                        };

                        // Rows from the shifted buffer up to, but not including, availableStopRow
                        // take the Available color, e.g. 12 through 107; the rest use the lunch
                        // status color as unavailable time.
                        if (i >= buffer && i < availableStopRow)
                        {
                            background.Source = availableStatus;
                        }
                        else
                        {
                            background.Source = lunchStatus;
                        }

                        //Overriden binding to check if location color setting will be used.
                        bool setBinding = true;
                        // With multiple locations and location colors enabled, an available row
                        // can take the color of the location whose shift covers that row's time:
                        // the adjusted company start plus i * 5 minutes, so row 6 is 30 minutes
                        // in. Merged days are searched in order and the first covering one wins;
                        // otherwise the single EmpSchedDay is checked. Both ends of each range are
                        // inclusive.
                        if (normeto.libs.NORMETOAdmin.Admin.multiLocation && settings.Settings.IsLocationColorUsedForAvailabileTimes && background.Source == availableStatus)
                        {
                            int locid = 0;
                            if (child.EmpSchedDay.mergedSchedDays != null && child.EmpSchedDay.mergedSchedDays.Count > 0)
                            {
                                foreach (normeto.libs.EmpSchedDay curDay in child.EmpSchedDay.mergedSchedDays)
                                {
                                    if (curDay.getsTime() != null && curDay.geteTime() != null
                                    && curDay.getsTime().Value.TimeOfDay <= settings.GetAdjustedCompanyStartTime().AddMinutes(i * 5).TimeOfDay
                                    && curDay.geteTime().Value.TimeOfDay >= settings.GetAdjustedCompanyStartTime().AddMinutes(i * 5).TimeOfDay)
                                    {
                                        locid = curDay.locid;
                                        break;
                                    }
                                }
                            }
                            else if (child.EmpSchedDay.getsTime() != null && child.EmpSchedDay.geteTime() != null
                                && child.EmpSchedDay.getsTime().Value.TimeOfDay <= settings.GetAdjustedCompanyStartTime().AddMinutes(i * 5).TimeOfDay
                                && child.EmpSchedDay.geteTime().Value.TimeOfDay >= settings.GetAdjustedCompanyStartTime().AddMinutes(i * 5).TimeOfDay)
                            {
                                locid = child.EmpSchedDay.locid;
                            }

                            // A locid of 0 means no shift covered the row; that, or an unset
                            // location color, falls back to the status binding.
                            if (locid > 0) //Did locid get set?
                            {
                                normeto.libs.NORMETOLocation lUsed = settings.Settings.Locations.FirstOrDefault(l => l.locid == locid);
                                if (lUsed != null && lUsed.Settings.Color != System.Drawing.Color.Empty)//Is the location color set?
                                {
                                    System.Drawing.Color customLocationColor = lUsed.Settings.Color;
                                    // A fixed brush, so later changes to the location color do not
                                    // reach this border.
                                    border.Background = new SolidColorBrush(Color.FromArgb(customLocationColor.A, customLocationColor.R, customLocationColor.G, customLocationColor.B));
                                    setBinding = false;
                                }
                            }
                        }
                        if (setBinding)
                        {
                            border.SetBinding(Border.BackgroundProperty, background);
                        }
                    }
                    else if (i == 0)
                    {
                        // Row 0 when it is not a border row gets a lead-in block in the lunch
                        // color, covering the rows before the first timeline. It spans the
                        // absolute value of startTimeIndex, so -4 gives 4 rows.
                        border = new Border
                        {
                        };

                        Binding lunchColor = new Binding
                        {
                            Path = new PropertyPath("Color"),
                            Source = lunchStatus
                        };
                        border.SetBinding(Border.BackgroundProperty, lunchColor);

                        if (startTimeIndex < 0)
                        {
                            Grid.SetRowSpan(border, -startTimeIndex);
                        }
                        else
                        {
                            Grid.SetRowSpan(border, startTimeIndex);
                        }
                    }

                    if (border != null)
                    {
                        // No column is set, so every border lands in column 0.
                        Grid.SetRow(border, i);

                        grid.Children.Add(border);
                    }
                }

                // Generate block time borders
                if (Scheduler.MainViewModel.SelectedCalendarView ==
                    SchedulePageViewModel.CalendarViewType.Monthly)
                {
                    // Monthly blocks are drawn once from a copy of the list, with no handler
                    // attached.
                    GenerateBlockScheduleMonthly(grid, templates.ToList());
                }
                else
                {
                    // Remove TemplatesEvent
                    if (grid.TemplatesEvent != null)
                    {
                        // Detaches from the current BlockTemplates collection before the new
                        // handler is attached, so repeated rebuilds do not stack handlers on it.
                        templates.CollectionChanged -= grid.TemplatesEvent;
                    }

                    // Generate Template events
                    NotifyCollectionChangedEventHandler templatesEvent = new NotifyCollectionChangedEventHandler((o, i) => BlockSchedule_CollectionChanged(o, i, grid));
                    // The new handler captures this grid. Storing it here triggers nothing else,
                    // since OnPropertyChanged ignores TemplatesEvent.
                    grid.TemplatesEvent = templatesEvent;
                    templates.CollectionChanged += templatesEvent;

                    // Draws all current templates; later additions and removals arrive through the
                    // handler.
                    GenerateBlockSchedule(grid, templates.ToList());
                }
            }
        }

        /// <summary>
        /// Redraws only the affected templates. A change carrying new items, including a Replace,
        /// only draws the new ones. A Reset carries neither list and changes nothing. grid is
        /// supplied by the closure in RowCountChanged.
        /// </summary>
        static void BlockSchedule_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e, ScheduleGrid grid = null)
        {
            if (e.NewItems != null)
            {
                GenerateBlockSchedule(grid, e.NewItems.Cast<Template>().ToList());
            }
            else if (e.OldItems != null)
            {
                RemoveBlockSchedule(grid, e.OldItems.Cast<Template>().ToList());
            }
        }

        /// <summary>
        /// Templates data
        /// </summary>
        public ObservableCollection<Template> BlockTemplates
        {
            get { return (ObservableCollection<Template>)GetValue(BlockTemplatesProperty); }
            set { SetValue(BlockTemplatesProperty, value); }
        }

        /// <summary>
        /// Employee-specific schedule
        /// </summary>
        public EmployeeSchedule ChildSchedule
        {
            get { return (EmployeeSchedule)GetValue(ChildScheduleProperty); }
            set { SetValue(ChildScheduleProperty, value); }
        }

        /// <summary>
        /// Defines how many columns there are in the grid
        /// </summary>
        public int ColumnCount
        {
            // Values pass through CoerceColumnCount before ColumnCountChanged runs.
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }

        /// <summary>
        /// Defines how many rows there are in the grid
        /// </summary>
        public int RowCount
        {
            get { return (int)GetValue(RowCountProperty); }
            set { SetValue(RowCountProperty, value); }
        }

        /// <summary>
        /// Defines how high in pixels each row is
        /// </summary>
        public double RowHeight
        {
            // Returns this instance's value, while row sizing uses the static rowHeight, which
            // RowCountChanged may have overridden.
            get { return (double)GetValue(RowHeightProperty); }
            set { SetValue(RowHeightProperty, value); }
        }

        /// <summary>
        /// Schedule information
        /// </summary>
        public CompanySchedule Schedule
        {
            get { return (CompanySchedule)GetValue(ScheduleProperty); }
            set { SetValue(ScheduleProperty, value); }
        }

        /// <summary>
        /// A comma-delimited string WITHOUT spaces
        /// </summary>
        public string StarColumns
        {
            get { return (string)GetValue(StarColumnsProperty); }
            set { SetValue(StarColumnsProperty, value); }
        }

        /// <summary>
        /// A comma-delimited string WITHOUT spaces
        /// </summary>
        public string StarRows
        {
            get { return (string)GetValue(StarRowsProperty); }
            set { SetValue(StarRowsProperty, value); }
        }

        /// <summary>
        /// Event for templates collection changes
        /// </summary>
        public NotifyCollectionChangedEventHandler TemplatesEvent
        {
            // Setting this only records a handler; it does not subscribe it to BlockTemplates.
            get { return (NotifyCollectionChangedEventHandler)GetValue(TemplatesEventProperty); }
            set { SetValue(TemplatesEventProperty, value); }
        }
    }
}
