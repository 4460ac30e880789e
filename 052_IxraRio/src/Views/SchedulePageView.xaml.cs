/*
 * Builds the schedule page's view layer. It sizes the collapsible side pane, keeps its date
 * calendar to one selection, opens a pending appointment once loaded, and routes printing to
 * dialogs or a printer object by calendar view. It also builds a Windows Forms "Schedule Options"
 * menu tree and hands it to the host's menu holder. Each menu click flips a check mark and writes
 * the matching flag on the shared static Scheduler.Settings. Changes to those settings flow back
 * through Settings_PropertyChanged to re-sync check marks. Handlers are attached in
 * ConnectMenuItems and detached in DisconnectMenuItems, which Dispose calls before tearing down
 * the view model's schedule.
 */
using IxraRio.ViewModels;
using normeto.libs;
using static normeto.libs.AuditLog_RecordAction;
using normeto.libs.Interface;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Xceed.Wpf.Toolkit.Primitives;
using MenuItem = System.Windows.Forms.MenuItem;
using Shortcut = System.Windows.Forms.Shortcut;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for SchedulePageView.xaml
    /// </summary>
    public partial class SchedulePageView : UserControl, IDisposable
    {
        public const int TextColorFlipThreshold = 60;

        /// <summary>
        /// View model passed to the constructor; bound as DataContext and the source of the
        /// schedule, selected view, employee, date and location used by every handler.
        /// </summary>
        private SchedulePageViewModel viewModel;
        /// <summary>
        /// Width the side pane had when last closed, so UpdateSidePane can restore that width when
        /// the pane reopens.
        /// </summary>
        private GridLength lastSidePaneWidth;


        /// <summary>
        /// Root of the options menu tree; BuildMenuItems hands it to the menu holder and Dispose
        /// empties its children.
        /// </summary>
        public MenuItem ScheduleOptionsParentMenuItem { get; private set; }

        /// <summary>
        /// Menu entries are kept as fields so ConnectMenuItems and DisconnectMenuItems attach and
        /// detach handlers on the same instances and UpdateMenuItemStateFromSettings can reset
        /// their check marks later.
        /// </summary>
        private MenuItem IsWeekendHiddenMenuItem;
        private MenuItem IsInvoiceVisibleMenuItem;
        private MenuItem IsShowHideByStatusVisibleMenuItem;
        private MenuItem IsOnlineFormModifiedStatusVisibleMenuItem;
        private MenuItem IsApptTypeViewEnabledByDefaultMenuItem;
        private MenuItem IsFullViewEnabledByDefaultMenuItem;
        private MenuItem DisplayFontSizeSmallMenuItem;
        private MenuItem DisplayFontSizeMediumMenuItem;
        private MenuItem DisplayFontSizeLargeMenuItem;
        private MenuItem ExportSendOfficeMenuItem;
        private MenuItem ExportEmailOfficeMenuItem;
        private MenuItem ExportIcsMenuItem;
        private MenuItem IsDefaultAppointmentTextUsedMenuItem;
        private MenuItem IsOnlineSchedulerMessagesHiddenMenuItem;
        private MenuItem IsMissedAppointmentsHiddenMenuItem;
        private MenuItem IsCanceledAppointmentsHiddenMenuItem;
        private MenuItem IsYearOutAppointmentsHiddenMenuItem;
        private MenuItem IsScheduleDescriptionsHiddenMenuItem;
        private MenuItem PrintScheduleMenuItem;
        private MenuItem PrintScheduleDisplayViewMenuItem;
        private MenuItem PrintFontSizeSmallestMenuItem;
        private MenuItem PrintFontSizeSmallerMenuItem;
        private MenuItem PrintFontSizeMediumMenuItem;
        private MenuItem PrintFontSizeLargerMenuItem;
        private MenuItem PrintFontSizeLargestMenuItem;
        private MenuItem WaitingListMenuItem;
        private MenuItem IsStartupAtAllLocationsEnabledMenuItem;
        private MenuItem PatientCommunicatorMenuItem;
        private MenuItem ScheduleHelpGuideMenuItem;

        /// <summary>
        /// Wires the view model's callbacks into this view, builds the options menu, subscribes to
        /// load, resize and settings changes, then binds the view model.
        /// </summary>
        public SchedulePageView(SchedulePageViewModel vm)
        {
            this.InitializeComponent();
            this.viewModel = vm;
            // Row-time focus is queued on the dispatcher at Normal priority so it runs after
            // pending layout work; requests made before the control has loaded are dropped.
            this.viewModel.SetRowTimeFocusAction = () =>
            {
                if (this.IsLoaded)
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { this.MainScheduleView.SetRowTimeFocus(); }));
            };
            // Lets the view model relayout the main schedule and force a page refresh without
            // holding a reference to the control.
            this.viewModel.RefreshScheduleLayoutAction = (() => { this.MainScheduleView.RefreshScheduleLayout(null, refreshPage: true); });
            this.BuildMenuItems(Scheduler.Settings.MenuHolder);
            this.Loaded += this.View_Loaded;
            this.SizeChanged += this.View_SizeChanged;
            // Scheduler.Settings is static, so this subscription connects the shared settings
            // object to this instance's menu check marks.
            Scheduler.Settings.PropertyChanged += this.Settings_PropertyChanged;
            // DataContext is assigned last, after the callbacks and menu exist.
            this.DataContext = this.viewModel;
        }

        /// <summary>
        /// Tears down in order. It unbinds the view model, disposes and drops its company schedule,
        /// detaches menu handlers so later clicks cannot reach the nulled schedule, and empties the
        /// menu tree. Last, it clears keyboard focus and any bindings left on this control.
        /// </summary>
        public void Dispose()
        {
            this.DataContext = null;
            this.viewModel.CompanySchedule.DisposeInstance();
            this.viewModel.CompanySchedule = null;

            this.DisconnectMenuItems();
            this.ScheduleOptionsParentMenuItem.MenuItems.Clear();

            Keyboard.ClearFocus();
            BindingOperations.ClearAllBindings(this);
        }

        /// <summary>
        /// Picks the print path. A daily view with more than one employee schedule opens
        /// PrintSelectionView with a copy of all employee schedules so the user can choose. Any
        /// other case prints directly with the company schedule's display-view flag and font size.
        /// For example, a daily view with 3 employees opens the dialog, while a daily view with 1
        /// employee, or a weekly view, prints at once.
        /// </summary>
        public void PrintScheduleActivation()
        {
            if (this.viewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Daily)
            {
                if (this.viewModel.CompanySchedule.EmployeeSchedules.Count > 1)
                {
                    var printerSelectionView = new PrintSelectionView(this.viewModel.CompanySchedule, this.viewModel.CompanySchedule.EmployeeSchedules.ToList());
                    printerSelectionView.ShowDialog();
                }
                else
                {
                    this.PrintSchedule(this.viewModel.CompanySchedule.Settings.IsPrintInDisplayViewEnabled, this.viewModel.CompanySchedule.Settings.PrintFontSize);
                }
            }
            else
            {
                this.PrintSchedule(this.viewModel.CompanySchedule.Settings.IsPrintInDisplayViewEnabled, this.viewModel.CompanySchedule.Settings.PrintFontSize);
            }
        }

        /// <summary>
        /// Reloads the company schedule with false, then prints. Monthly and search-openings views
        /// go through a WPF PrintDialog that prints the on-screen control, and nothing prints if
        /// the dialog is cancelled. All other views go to SchedulePrinter with the given flag and
        /// font size, which defaults to 12.
        /// </summary>
        private void PrintSchedule(bool printScheduleInDisplayView, int fontSize = 12)
        {
            this.viewModel.CompanySchedule.LoadCompSchedule(false);

            if (this.viewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Monthly || this.viewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.SearchOpenings)
            {
                var dlg = new PrintDialog();
                if (dlg.ShowDialog() == true)
                {
                    if (this.viewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Monthly)
                        dlg.PrintVisual(this.MainScheduleView, "Crystal - Schedule Page");
                    else
                        dlg.PrintVisual(this.SearchOpeningsView, "Crystal - Schedule Search");
                }
            }
            else
            {
                var printer = new SchedulePrinter(this.viewModel.CompanySchedule);
                printer.PrintSchedule(printScheduleInDisplayView, fontSize: fontSize);
            }
        }

        /// <summary>
        /// Applies the view model's SelectedScreenView to the grid column; ToggleSidePane only
        /// changes the view model, so this must run afterward for the pane to move.
        /// </summary>
        private void UpdateSidePane()
        {
            switch (this.viewModel.SelectedScreenView)
            {
                case SchedulePageViewModel.ScreenViewType.SidePaneOpen:
                    // Restores only when the column is currently collapsed, so an already open
                    // pane keeps its user-dragged width. MinWidth is raised to 200 before the
                    // stored width is applied.
                    if (this.SidePaneColumn.Width.Value == 0)
                    {
                        this.SidePaneColumn.MinWidth = 200;
                        this.SidePaneColumn.Width = this.lastSidePaneWidth;
                    }
                    break;
                case SchedulePageViewModel.ScreenViewType.SidePaneClosed:
                    // Saves the current width before collapsing. MinWidth must drop to 0 first or
                    // the column could not shrink to zero.
                    this.lastSidePaneWidth = this.SidePaneColumn.Width;
                    this.SidePaneColumn.MinWidth = 0;
                    this.SidePaneColumn.Width = new GridLength(0);
                    break;
            }
        }

        /// <summary>
        /// Flips SelectedScreenView between open and closed; any other value is left unchanged.
        /// </summary>
        private void ToggleSidePane()
        {
            switch (this.viewModel.SelectedScreenView)
            {
                case SchedulePageViewModel.ScreenViewType.SidePaneOpen:
                    this.viewModel.SelectedScreenView = SchedulePageViewModel.ScreenViewType.SidePaneClosed;
                    break;
                case SchedulePageViewModel.ScreenViewType.SidePaneClosed:
                    this.viewModel.SelectedScreenView = SchedulePageViewModel.ScreenViewType.SidePaneOpen;
                    break;
            }
        }

        /// <summary>
        /// Any settings change re-syncs the six check marks read from settings. A weekend
        /// visibility change also relays out the main schedule and flags the company schedule for a
        /// page refresh.
        /// </summary>
        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateMenuItemStateFromSettings();
            if (e.PropertyName == nameof(Scheduler.Settings.IsWeekendHidden))
            {
                this.MainScheduleView.RefreshScheduleLayout(null, refreshPage: true);
                this.MainScheduleView.CompanySchedule.RefreshPage = true;
            }
        }

        /// <summary>
        /// On load, refreshes the view model's derived properties and applies the side pane state.
        /// If Scheduler.LoadSchedid holds a pending appointment id, it opens that appointment.
        /// </summary>
        private void View_Loaded(object sender, EventArgs e)
        {
            this.viewModel.UpdateDependentProperties();
            this.UpdateSidePane();

            if (Scheduler.LoadSchedid != null)
            {
                AddWrapper addWrapper = null;
                // Looks for the employee schedule that already holds the appointment, so the
                // editor can reuse the loaded instance.
                EmployeeSchedule empSched = this.viewModel.CompanySchedule.EmployeeSchedules.FirstOrDefault(emp => emp.ScheduledAppointments.Any(s => s.Schedule.schedid == Scheduler.LoadSchedid));
                Appointment selAppt = null;

                if (empSched != null)
                    selAppt = empSched.ScheduledAppointments.FirstOrDefault(s => s.Schedule.schedid == Scheduler.LoadSchedid);

                // When no loaded appointment matches, the record is fetched by id. In that case
                // empSched may still be null when passed to AppointmentView.
                if (selAppt == null)
                    selAppt = new Appointment(NORMETOAdmin.Admin.getSched(Scheduler.LoadSchedid.Value, out addWrapper));

                var AppointmentView = new AppointmentView(this.viewModel.CompanySchedule, empSched, selAppt);
                // Enables keyboard input for this modeless WPF window when it runs alongside
                // Windows Forms message handling.
                ElementHost.EnableModelessKeyboardInterop(AppointmentView);
                AppointmentView.Show();

                // The pending id is cleared so the appointment opens only on this load and not on
                // later ones.
                Scheduler.LoadSchedid = null;
            }
        }

        /// <summary>
        /// Shortens the two button captions below 1100 units of width. For example, an ActualWidth
        /// of 1099 shows "R" and "W", while 1100 or more shows "Records" and "Waitlist".
        /// </summary>
        private void View_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.ActualWidth < 1100)
            {
                this.OpenRecordsButton.Content = "R";
                this.OpenWaitlistButton.Content = "W";
            }
            else
            {
                this.OpenRecordsButton.Content = "Records";
                this.OpenWaitlistButton.Content = "Waitlist";
            }
        }

        /// <summary>
        /// Opens a topmost gradient picker for the status row whose button was clicked. The row is
        /// read from the button's DataContext when a gradient is chosen, not when the window opens.
        /// </summary>
        private void GradientsButton_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button)sender;
            var gradientsView = new GradientSelectorView();

            gradientsView.GradientSelected += (s, brush) =>
            {
                if (brush != null)
                {
                    // Rows bound to anything other than an ApptStatusTypeViewModel are ignored.
                    if (!(btn.DataContext is SchedulePageViewModel.ApptStatusTypeViewModel vm)) return;

                    // The chosen brush is cloned so the row owns its own copy.
                    // ApptTypeColorChanged tells the view model that a status color was edited.
                    vm.Color = brush.Clone();
                    this.viewModel.ApptTypeColorChanged = true;
                }
            };

            gradientsView.Topmost = true;
            gradientsView.BringIntoView();
            gradientsView.Show();
            ElementHost.EnableModelessKeyboardInterop(gradientsView);
        }

        /// <summary>
        /// Turns a picked color into a solid brush on the status row bound to the picker and marks
        /// status colors as changed. A cleared selection (null color) leaves the row unchanged.
        /// </summary>
        private void ColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (!(sender is Xceed.Wpf.Toolkit.ColorPicker colorPicker)) return;

            if (colorPicker.SelectedColor != null)
            {
                if (colorPicker.DataContext is SchedulePageViewModel.ApptStatusTypeViewModel vm)
                {
                    vm.Color = new SolidColorBrush((Color)colorPicker.SelectedColor);
                    this.viewModel.ApptTypeColorChanged = true;
                }
            }
        }

        /// <summary>
        /// The toolbar button always prints in the non-display layout, so it resets the
        /// display-view flag before starting the print.
        /// </summary>
        private void PrintScheduleButton_Click(object sender, RoutedEventArgs e)
        {
            this.viewModel.CompanySchedule.Settings.IsPrintInDisplayViewEnabled = false;
            this.PrintScheduleActivation();
        }

        /// <summary>
        /// Double-clicking the splitter opens or closes the side pane; the toggle must come before
        /// UpdateSidePane, which reads the new state.
        /// </summary>
        private void GridSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.ToggleSidePane();
            this.UpdateSidePane();
        }

        /// <summary>
        /// Removes selected dates at positions after the first as it walks the list, then scrolls
        /// the calendar to the remaining SelectedDate so the shown month follows the pick.
        /// </summary>
        private void SelectedDateCalendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            var calendar = (Calendar)sender;

            if (calendar.SelectedDates.Count > 0)
            {
                for (var index = 0; index < calendar.SelectedDates.Count; ++index)
                {
                    if (index > 0)
                        calendar.SelectedDates.RemoveAt(index);
                }
            }

            if (calendar.SelectedDate != null)
                calendar.DisplayDate = (DateTime)calendar.SelectedDate;
        }

        /// <summary>
        /// A Calendar day button or calendar item can keep the mouse captured after a click, which
        /// would swallow the next click elsewhere. Releasing it here lets other controls react on
        /// the first click.
        /// </summary>
        private void SelectedDateCalendar_GotMouseCapture(object sender, MouseEventArgs e)
        {
            if (e.OriginalSource is UIElement originalSource)
            {
                if (originalSource is CalendarDayButton || originalSource is CalendarItem)
                    originalSource.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// A DisplayDate in year 1 means the calendar has no real date yet. In that case it falls
        /// back to the date picker's value, and does nothing if the picker is empty too.
        /// </summary>
        private void SelectedDateCalendar_DisplayModeChanged(object sender, CalendarModeChangedEventArgs e)
        {
            if (sender is Calendar selectedDateCalendar)
            {
                if (selectedDateCalendar.DisplayDate.Year == 1)
                {
                    if (this.SelectedDateDateTimePicker.Value != null)
                        selectedDateCalendar.DisplayDate = (DateTime)this.SelectedDateDateTimePicker.Value;
                }
            }
        }

        /// <summary>
        /// Detaches every handler ConnectMenuItems attached, so menu clicks no longer reach this
        /// instance. The all-locations item exists only in multi-location setups, hence the null
        /// check.
        /// </summary>
        public void DisconnectMenuItems()
        {
            this.IsWeekendHiddenMenuItem.Click -= this.IsWeekendHiddenMenuItem_Click;
            this.IsInvoiceVisibleMenuItem.Click -= this.IsInvoiceVisibleMenuItem_Click;
            this.IsShowHideByStatusVisibleMenuItem.Click -= this.IsShowHideByStatusVisibleMenuItem_Click;
            this.IsOnlineFormModifiedStatusVisibleMenuItem.Click -= this.IsOnlineFormModifiedStatusVisibleMenuItem_Click;
            this.IsApptTypeViewEnabledByDefaultMenuItem.Click -= this.IsApptTypeViewEnabledByDefaultMenuItem_Click;
            this.IsFullViewEnabledByDefaultMenuItem.Click -= this.IsFullViewEnabledByDefaultMenuItem_Click;
            this.DisplayFontSizeSmallMenuItem.Click -= this.DisplayFontSizeMenuItem_Click;
            this.DisplayFontSizeMediumMenuItem.Click -= this.DisplayFontSizeMenuItem_Click;
            this.DisplayFontSizeLargeMenuItem.Click -= this.DisplayFontSizeMenuItem_Click;
            this.ExportSendOfficeMenuItem.Click -= this.ExportSendOfficeMenuItem_Click;
            this.ExportEmailOfficeMenuItem.Click -= this.ExportEmailOfficeMenuItem_Click;
            this.ExportIcsMenuItem.Click -= this.ExportIcsMenuItem_Click;
            this.IsDefaultAppointmentTextUsedMenuItem.Click -= this.IsDefaultAppointmentTextUsedMenuItem_Click;
            this.IsOnlineSchedulerMessagesHiddenMenuItem.Click -= this.IsOnlineSchedulerMessagesHiddenMenuItem_Click;
            this.IsMissedAppointmentsHiddenMenuItem.Click -= this.IsMissedAppointmentsHiddenMenuItem_Click;
            this.IsCanceledAppointmentsHiddenMenuItem.Click -= this.IsCanceledAppointmentsHiddenMenuItem_Click;
            this.IsYearOutAppointmentsHiddenMenuItem.Click -= this.IsYearOutAppointmentsHiddenMenuItem_Click;
            this.IsScheduleDescriptionsHiddenMenuItem.Click -= this.IsScheduleDescriptionsHiddenMenuItem_Click;
            this.PrintScheduleMenuItem.Click -= this.PrintScheduleMenuItem_Click;
            this.PrintScheduleDisplayViewMenuItem.Click -= this.PrintScheduleDisplayViewMenuItem_Click;
            this.PrintFontSizeSmallestMenuItem.Click -= this.PrintFontSizeMenuItem_Click;
            this.PrintFontSizeSmallerMenuItem.Click -= this.PrintFontSizeMenuItem_Click;
            this.PrintFontSizeMediumMenuItem.Click -= this.PrintFontSizeMenuItem_Click;
            this.PrintFontSizeLargerMenuItem.Click -= this.PrintFontSizeMenuItem_Click;
            this.PrintFontSizeLargestMenuItem.Click -= this.PrintFontSizeMenuItem_Click;
            this.WaitingListMenuItem.Click -= this.WaitingListMenuItem_Click;
            this.ScheduleHelpGuideMenuItem.Click -= this.ScheduleHelpGuideMenuItem_Click;

            if (this.IsStartupAtAllLocationsEnabledMenuItem != null)
                this.IsStartupAtAllLocationsEnabledMenuItem.Click -= this.IsStartupAtAllLocationsEnabledMenuItem_Click;
        }

        /// <summary>
        /// Attaches the Click handlers that DisconnectMenuItems detaches.
        /// </summary>
        public void ConnectMenuItems()
        {
            // Each handler must be attached once; calling this again without DisconnectMenuItems
            // would make a click run its handler twice.
            this.IsWeekendHiddenMenuItem.Click += this.IsWeekendHiddenMenuItem_Click;
            this.IsInvoiceVisibleMenuItem.Click += this.IsInvoiceVisibleMenuItem_Click;
            this.IsShowHideByStatusVisibleMenuItem.Click += this.IsShowHideByStatusVisibleMenuItem_Click;
            this.IsOnlineFormModifiedStatusVisibleMenuItem.Click += this.IsOnlineFormModifiedStatusVisibleMenuItem_Click;
            this.IsApptTypeViewEnabledByDefaultMenuItem.Click += this.IsApptTypeViewEnabledByDefaultMenuItem_Click;
            this.IsFullViewEnabledByDefaultMenuItem.Click += this.IsFullViewEnabledByDefaultMenuItem_Click;
            this.DisplayFontSizeSmallMenuItem.Click += this.DisplayFontSizeMenuItem_Click;
            this.DisplayFontSizeMediumMenuItem.Click += this.DisplayFontSizeMenuItem_Click;
            this.DisplayFontSizeLargeMenuItem.Click += this.DisplayFontSizeMenuItem_Click;
            this.ExportSendOfficeMenuItem.Click += this.ExportSendOfficeMenuItem_Click;
            this.ExportEmailOfficeMenuItem.Click += this.ExportEmailOfficeMenuItem_Click;
            this.ExportIcsMenuItem.Click += this.ExportIcsMenuItem_Click;
            this.IsDefaultAppointmentTextUsedMenuItem.Click += this.IsDefaultAppointmentTextUsedMenuItem_Click;
            this.IsOnlineSchedulerMessagesHiddenMenuItem.Click += this.IsOnlineSchedulerMessagesHiddenMenuItem_Click;
            this.IsMissedAppointmentsHiddenMenuItem.Click += this.IsMissedAppointmentsHiddenMenuItem_Click;
            this.IsCanceledAppointmentsHiddenMenuItem.Click += this.IsCanceledAppointmentsHiddenMenuItem_Click;
            this.IsYearOutAppointmentsHiddenMenuItem.Click += this.IsYearOutAppointmentsHiddenMenuItem_Click;
            this.IsScheduleDescriptionsHiddenMenuItem.Click += this.IsScheduleDescriptionsHiddenMenuItem_Click;
            this.PrintScheduleMenuItem.Click += this.PrintScheduleMenuItem_Click;
            this.PrintScheduleDisplayViewMenuItem.Click += this.PrintScheduleDisplayViewMenuItem_Click;
            this.PrintFontSizeSmallestMenuItem.Click += this.PrintFontSizeMenuItem_Click;
            this.PrintFontSizeSmallerMenuItem.Click += this.PrintFontSizeMenuItem_Click;
            this.PrintFontSizeMediumMenuItem.Click += this.PrintFontSizeMenuItem_Click;
            this.PrintFontSizeLargerMenuItem.Click += this.PrintFontSizeMenuItem_Click;
            this.PrintFontSizeLargestMenuItem.Click += this.PrintFontSizeMenuItem_Click;
            this.WaitingListMenuItem.Click += this.WaitingListMenuItem_Click;
            this.ScheduleHelpGuideMenuItem.Click += this.ScheduleHelpGuideMenuItem_Click;

            if (this.IsStartupAtAllLocationsEnabledMenuItem != null)
                this.IsStartupAtAllLocationsEnabledMenuItem.Click += this.IsStartupAtAllLocationsEnabledMenuItem_Click;
        }


        /// <summary>
        /// Builds the option menu tree, seeding check marks from Scheduler.Settings. It then
        /// re-syncs the six settings-driven checks, attaches handlers, and registers the root with
        /// the menu holder. Any exception during the build shows a popup holding the exception
        /// message instead of propagating.
        /// </summary>
        private void BuildMenuItems(IMenuHolder mh)
        {
            try
            {
                this.ScheduleOptionsParentMenuItem = new MenuItem("Schedule Options");
                var displayOptionsMenuItem = new MenuItem("Display Options");
                var weeklyMenuItem = new MenuItem("Weekly Options");
                displayOptionsMenuItem.MenuItems.Add(weeklyMenuItem);

                // Hide Weekends sits in a nested Weekly Options submenu under Display Options.
                this.IsWeekendHiddenMenuItem = new MenuItem("Hide Weekends") { Checked = Scheduler.Settings.IsWeekendHidden };
                weeklyMenuItem.MenuItems.Add(this.IsWeekendHiddenMenuItem);

                this.IsInvoiceVisibleMenuItem = new MenuItem("Display Invoices") { Checked = Scheduler.Settings.IsInvoicesVisible };
                displayOptionsMenuItem.MenuItems.Add(this.IsInvoiceVisibleMenuItem);

                this.IsShowHideByStatusVisibleMenuItem = new MenuItem("Display Quick Option - Show / Hide") { Checked = Scheduler.Settings.IsShowHideByStatusVisible };
                displayOptionsMenuItem.MenuItems.Add(this.IsShowHideByStatusVisibleMenuItem);

                this.IsOnlineFormModifiedStatusVisibleMenuItem = new MenuItem("Display Online Forms Recently Updated (Last 30 days)") { Checked = Scheduler.Settings.IsOnlineFormModifiedStatusVisible, Shortcut = Shortcut.CtrlH, ShowShortcut = true };
                displayOptionsMenuItem.MenuItems.Add(this.IsOnlineFormModifiedStatusVisibleMenuItem);

                this.IsApptTypeViewEnabledByDefaultMenuItem = new MenuItem("Default to Appointment Type View") { Checked = Scheduler.Settings.IsApptTypeViewEnabledByDefault };
                displayOptionsMenuItem.MenuItems.Add(this.IsApptTypeViewEnabledByDefaultMenuItem);

                this.IsFullViewEnabledByDefaultMenuItem = new MenuItem("Default to Full View") { Checked = Scheduler.Settings.IsFullViewEnabledByDefault };
                displayOptionsMenuItem.MenuItems.Add(this.IsFullViewEnabledByDefaultMenuItem);

                var selectDisplayFontSizes = new MenuItem("Select Font Size");

                // Each font-size item carries its DisplayFontSize in Tag;
                // DisplayFontSizeMenuItem_Click relies on every sibling having one.
                this.DisplayFontSizeSmallMenuItem = new MenuItem("Small") { Checked = (Scheduler.Settings.DisplayFontSize == DisplayFontSize.Small), Tag = DisplayFontSize.Small };
                this.DisplayFontSizeMediumMenuItem = new MenuItem("Medium") { Checked = (Scheduler.Settings.DisplayFontSize == DisplayFontSize.Medium), Tag = DisplayFontSize.Medium };
                this.DisplayFontSizeLargeMenuItem = new MenuItem("Large") { Checked = (Scheduler.Settings.DisplayFontSize == DisplayFontSize.Large), Tag = DisplayFontSize.Large };

                selectDisplayFontSizes.MenuItems.Add(this.DisplayFontSizeSmallMenuItem);
                selectDisplayFontSizes.MenuItems.Add(this.DisplayFontSizeMediumMenuItem);
                selectDisplayFontSizes.MenuItems.Add(this.DisplayFontSizeLargeMenuItem);
                displayOptionsMenuItem.MenuItems.Add(selectDisplayFontSizes);
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(displayOptionsMenuItem);




                this.ExportSendOfficeMenuItem = new MenuItem("Send Office");
                this.ExportEmailOfficeMenuItem = new MenuItem("Email Office");
                this.ExportIcsMenuItem = new MenuItem("Export ICS (Monthly View Only)");

                var exportOptionsMenuItem = new MenuItem("Export Options");
                exportOptionsMenuItem.MenuItems.Add(this.ExportSendOfficeMenuItem);
                // A Windows Forms MenuItem with "-" as its text renders as a separator line.
                exportOptionsMenuItem.MenuItems.Add(new MenuItem("-"));
                exportOptionsMenuItem.MenuItems.Add(this.ExportEmailOfficeMenuItem);
                exportOptionsMenuItem.MenuItems.Add(new MenuItem("-"));
                exportOptionsMenuItem.MenuItems.Add(this.ExportIcsMenuItem);
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(exportOptionsMenuItem);

                // These six items get no initial check here; UpdateMenuItemStateFromSettings sets
                // them from settings before handlers are attached.
                this.IsDefaultAppointmentTextUsedMenuItem = new MenuItem("Use Default Appt Text [faster]");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.IsDefaultAppointmentTextUsedMenuItem);
                this.IsOnlineSchedulerMessagesHiddenMenuItem = new MenuItem("Do not show Online Scheduler messages");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.IsOnlineSchedulerMessagesHiddenMenuItem);
                this.IsMissedAppointmentsHiddenMenuItem = new MenuItem("Hide Missed Appointments");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.IsMissedAppointmentsHiddenMenuItem);
                this.IsCanceledAppointmentsHiddenMenuItem = new MenuItem("Hide Canceled Appointments");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.IsCanceledAppointmentsHiddenMenuItem);
                this.IsYearOutAppointmentsHiddenMenuItem = new MenuItem("Hide Year-Out Appointments");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.IsYearOutAppointmentsHiddenMenuItem);
                this.IsScheduleDescriptionsHiddenMenuItem = new MenuItem("Hide Schedule Descriptions [Allow Patient to view Screen]");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.IsScheduleDescriptionsHiddenMenuItem);

                this.PrintScheduleMenuItem = new MenuItem("Print Schedule");
                this.PrintScheduleDisplayViewMenuItem = new MenuItem("Print Schedule Display View");

                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.PrintScheduleMenuItem);
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.PrintScheduleDisplayViewMenuItem);

                var scheduleFontSizeParentMenuItem = new MenuItem("Printing Schedule Font Size");
                this.PrintFontSizeSmallestMenuItem = new MenuItem("Smallest Font");
                this.PrintFontSizeSmallerMenuItem = new MenuItem("Smaller Font");
                this.PrintFontSizeMediumMenuItem = new MenuItem("Medium Font");
                this.PrintFontSizeLargerMenuItem = new MenuItem("Larger Font");
                this.PrintFontSizeLargestMenuItem = new MenuItem("Largest Font");
                scheduleFontSizeParentMenuItem.MenuItems.Add(this.PrintFontSizeSmallestMenuItem);
                scheduleFontSizeParentMenuItem.MenuItems.Add(this.PrintFontSizeSmallerMenuItem);
                scheduleFontSizeParentMenuItem.MenuItems.Add(this.PrintFontSizeMediumMenuItem);
                scheduleFontSizeParentMenuItem.MenuItems.Add(this.PrintFontSizeLargerMenuItem);
                scheduleFontSizeParentMenuItem.MenuItems.Add(this.PrintFontSizeLargestMenuItem);

                // PrintFontSizePointsToIndex gives a 1-based index, so one is subtracted to reach
                // the menu position. For example, an index of 3 checks "Medium Font" at position
                // 2. The build only works if the index lies from 1 to 5; any other value throws
                // and lands in the catch below.
                var printIndex = SchedulerSettings.PrintFontSizePointsToIndex(Scheduler.Settings.PrintFontSize);
                scheduleFontSizeParentMenuItem.MenuItems[printIndex - 1].Checked = true;
                scheduleFontSizeParentMenuItem.MenuItems[printIndex - 1].DefaultItem = true;
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(scheduleFontSizeParentMenuItem);

                this.WaitingListMenuItem = new MenuItem("Waiting List");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.WaitingListMenuItem);

                // The all-locations startup item is created only for multi-location setups, so the
                // field stays null otherwise and the connect and disconnect methods check for
                // that.
                if (NORMETOAdmin.Admin.multiLocation)
                {
                    this.IsStartupAtAllLocationsEnabledMenuItem = new MenuItem("Startup at 0:All Locations") { Checked = Scheduler.Settings.IsStartupAtAllLocationsEnabled };
                    this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.IsStartupAtAllLocationsEnabledMenuItem);
                }
                this.PatientCommunicatorMenuItem = new MenuItem("Patient Communicator");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.PatientCommunicatorMenuItem);
                this.ScheduleHelpGuideMenuItem = new MenuItem("Schedule Page Help Guide");
                this.ScheduleOptionsParentMenuItem.MenuItems.Add(this.ScheduleHelpGuideMenuItem);

                // Checks are synced before handlers are attached.
                this.UpdateMenuItemStateFromSettings();
                this.ConnectMenuItems();

                mh.AddMenuItem(this.ScheduleOptionsParentMenuItem);
            }
            catch (Exception ex)
            {
                PopupNotifier.Popup(null, "Schedule Menu Items Exception", "The following error was received while setting the MenuItems" + ex.Message, null, null, null, 5000);
            }
        }

        /// <summary>
        /// Copies six flags from Scheduler.Settings onto their menu checks. The other items keep
        /// the state set at build time or by their own click handlers.
        /// </summary>
        private void UpdateMenuItemStateFromSettings()
        {
            this.IsDefaultAppointmentTextUsedMenuItem.Checked = Scheduler.Settings.IsDefaultAppointmentTextUsed;
            this.IsOnlineSchedulerMessagesHiddenMenuItem.Checked = Scheduler.Settings.IsOnlineSchedulerMessagesHidden;
            this.IsMissedAppointmentsHiddenMenuItem.Checked = Scheduler.Settings.IsMissedAppointmentsHidden;
            this.IsCanceledAppointmentsHiddenMenuItem.Checked = Scheduler.Settings.IsCanceledAppointmentsHidden;
            this.IsYearOutAppointmentsHiddenMenuItem.Checked = Scheduler.Settings.IsYearOutAppointmentsHidden;
            this.IsScheduleDescriptionsHiddenMenuItem.Checked = Scheduler.Settings.IsScheduleDescriptionsHidden;
        }

        /// <summary>
        /// Toggle handlers flip the clicked item's check mark, then store the new state in the
        /// matching settings flag.
        /// </summary>
        private void IsWeekendHiddenMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsWeekendHidden = menuItem.Checked;
        }

        private void IsInvoiceVisibleMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsInvoicesVisible = menuItem.Checked;
            // Besides storing the flag, asks the settings object to apply invoice visibility to
            // the current company schedule.
            Scheduler.Settings.DisplayInvoices(this.viewModel.CompanySchedule);
        }

        private void IsShowHideByStatusVisibleMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsShowHideByStatusVisible = menuItem.Checked;
        }

        private void IsOnlineFormModifiedStatusVisibleMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsOnlineFormModifiedStatusVisible = menuItem.Checked;
            // Pushes the new flag onto every scheduled appointment of every employee. ToList takes
            // a snapshot so ForEach can run over it.
            this.viewModel.CompanySchedule.EmployeeSchedules.SelectMany(sch => sch.ScheduledAppointments).ToList().ForEach(s => s.IsOnlineFormModifiedStatusVisible = Scheduler.Settings.IsOnlineFormModifiedStatusVisible);
        }

        private void IsApptTypeViewEnabledByDefaultMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsApptTypeViewEnabledByDefault = menuItem.Checked;
        }

        private void IsFullViewEnabledByDefaultMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsFullViewEnabledByDefault = menuItem.Checked;
        }

        /// <summary>
        /// Acts like a radio group. It stores the clicked item's Tag as the display font size, then
        /// checks only the sibling whose Tag matches. Every sibling under the same parent must
        /// carry a DisplayFontSize Tag or the cast throws.
        /// </summary>
        private void DisplayFontSizeMenuItem_Click(object sender, EventArgs e)
        {
            var parent = ((MenuItem)sender).Parent;
            var menuItem = (MenuItem)sender;
            Scheduler.Settings.DisplayFontSize = (DisplayFontSize)menuItem.Tag;

            foreach (MenuItem mi in parent.MenuItems)
            {
                mi.Checked = (DisplayFontSize)mi.Tag == Scheduler.Settings.DisplayFontSize;
            }
        }

        /// <summary>
        /// Both office exports build a fresh ScheduleExport over the current company schedule each
        /// time.
        /// </summary>
        private void ExportSendOfficeMenuItem_Click(object sender, EventArgs e)
        {
            var scheduleExport = new ScheduleExport(this.viewModel.CompanySchedule);
            scheduleExport.SendOffice();
        }

        private void ExportEmailOfficeMenuItem_Click(object sender, EventArgs e)
        {
            var scheduleExport = new ScheduleExport(this.viewModel.CompanySchedule);
            scheduleExport.EmailOffice();
        }

        /// <summary>
        /// Does nothing outside the monthly view or without a selected employee. It fetches that
        /// employee's month for the selected date and location and keeps entries that are neither
        /// deleted nor cancelled. Those entries go between the opening wrapper getICSwrap(true) and
        /// the closing wrapper getICSwrap(false).
        /// </summary>
        private void ExportIcsMenuItem_Click(object sender, EventArgs e)
        {
            if (this.viewModel.SelectedCalendarView == SchedulePageViewModel.CalendarViewType.Monthly)
            {
                if (this.viewModel.SelectedEmployee == null) return;
                var selEmployee = this.viewModel.SelectedEmployee.empid;
                AddWrapper addWrapper = null;
                Schedule[] es = NORMETOAdmin.Admin.getMonthlySchedule(this.viewModel.SelectedDate, selEmployee, this.viewModel.SelectedLocation, out addWrapper);
                var ics = new StringBuilder();
                ics.Append(Schedule.getICSwrap(true));

                for (var i = 0; i < es.Length; ++i)
                {
                    if (!es[i].deleted && !es[i].cancelled)
                        ics.Append(es[i].getICS());
                }

                ics.Append(Schedule.getICSwrap(false));
                // Writes the file under the root directory's temp folder, overwriting any earlier
                // export, and passes its path to NORMETOAdmin.runThread.
                var path = NORMETOAdmin.rootDir + "\\temp\\schedule.ics";
                System.IO.File.WriteAllText(path, ics.ToString());
                NORMETOAdmin.runThread(path, "");
            }
        }

        private void IsDefaultAppointmentTextUsedMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsDefaultAppointmentTextUsed = menuItem.Checked;
        }

        private void IsOnlineSchedulerMessagesHiddenMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsOnlineSchedulerMessagesHidden = menuItem.Checked;
        }

        /// <summary>
        /// Unlike the simple toggles, this flips the setting first and mirrors it onto the check.
        /// It then sets Hide on the Missed appointment status and relays out the schedule. First
        /// throws if no status of that type exists.
        /// </summary>
        private void IsMissedAppointmentsHiddenMenuItem_Click(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            Scheduler.Settings.IsMissedAppointmentsHidden = !Scheduler.Settings.IsMissedAppointmentsHidden;
            menuItem.Checked = Scheduler.Settings.IsMissedAppointmentsHidden;
            Scheduler.Settings.AppointmentStatuses.First(s => s.Type == ScheduleApptStatus.StatusType.Missed).Hide = Scheduler.Settings.IsMissedAppointmentsHidden;
            this.MainScheduleView.RefreshScheduleLayout(null, refreshPage: true);
        }

        /// <summary>
        /// Same pattern for the Cancelled status: flip setting, mirror the check, set the status's
        /// Hide flag, relayout. First requires a Cancelled status to be present.
        /// </summary>
        private void IsCanceledAppointmentsHiddenMenuItem_Click(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            Scheduler.Settings.IsCanceledAppointmentsHidden = !Scheduler.Settings.IsCanceledAppointmentsHidden;
            menuItem.Checked = Scheduler.Settings.IsCanceledAppointmentsHidden;
            Scheduler.Settings.AppointmentStatuses.First(s => s.Type == ScheduleApptStatus.StatusType.Cancelled).Hide = Scheduler.Settings.IsCanceledAppointmentsHidden;
            this.MainScheduleView.RefreshScheduleLayout(null, refreshPage: true);
        }

        /// <summary>
        /// Same pattern for the YearOut status; First requires one to be present in
        /// AppointmentStatuses.
        /// </summary>
        private void IsYearOutAppointmentsHiddenMenuItem_Click(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            Scheduler.Settings.IsYearOutAppointmentsHidden = !Scheduler.Settings.IsYearOutAppointmentsHidden;
            menuItem.Checked = Scheduler.Settings.IsYearOutAppointmentsHidden;
            Scheduler.Settings.AppointmentStatuses.First(s => s.Type == ScheduleApptStatus.StatusType.YearOut).Hide = Scheduler.Settings.IsYearOutAppointmentsHidden;
            this.MainScheduleView.RefreshScheduleLayout(null, refreshPage: true);
        }

        /// <summary>
        /// Hiding descriptions sets IsDisplayInfoVisible to false on every loaded appointment;
        /// showing them sets it back to true.
        /// </summary>
        private void IsScheduleDescriptionsHiddenMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsScheduleDescriptionsHidden = menuItem.Checked;

            if (Scheduler.Settings.IsScheduleDescriptionsHidden)
                this.viewModel.CompanySchedule.EmployeeSchedules.SelectMany(d => d.ScheduledAppointments).ToList().ForEach((s) => { s.IsDisplayInfoVisible = false; });
            else
                this.viewModel.CompanySchedule.EmployeeSchedules.SelectMany(d => d.ScheduledAppointments).ToList().ForEach((s) => { s.IsDisplayInfoVisible = true; });
        }

        /// <summary>
        /// The two print items set the display-view flag to opposite values on Scheduler.Settings
        /// before starting the shared print flow.
        /// </summary>
        private void PrintScheduleMenuItem_Click(object sender, EventArgs e)
        {
            Scheduler.Settings.IsPrintInDisplayViewEnabled = false;
            this.PrintScheduleActivation();
        }

        private void PrintScheduleDisplayViewMenuItem_Click(object sender, EventArgs e)
        {
            Scheduler.Settings.IsPrintInDisplayViewEnabled = true;
            this.PrintScheduleActivation();
        }

        /// <summary>
        /// Works as a radio group over the five print font items, using the clicked item's 0-based
        /// position. The settings converter takes a 1-based index. For example, clicking "Larger
        /// Font" at position 3 checks only that item and stores PrintFontSizeIndexToPoints(4). Any
        /// exception, such as a parent with fewer than five items, is swallowed and nothing further
        /// is stored.
        /// </summary>
        private void PrintFontSizeMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == null) return;

                if (!(sender is MenuItem menuItem)) return;

                var parentMenuItem = (MenuItem)menuItem.Parent;
                var index = menuItem.Index;

                for (var i = 0; i < 5; ++i)
                {
                    parentMenuItem.MenuItems[i].Checked = (index == i);
                    parentMenuItem.MenuItems[i].DefaultItem = (index == i);
                }

                Scheduler.Settings.PrintFontSize = SchedulerSettings.PrintFontSizeIndexToPoints(index + 1);
            }
            catch (Exception)
            {
            }
        }

        private void WaitingListMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the patient waiting list through the settings' schedule page, passing zeros
            // and null for the other arguments.
            Scheduler.Settings.SchedPage.ShowPatientWaitList(NORMETOAdmin.Admin, 0, 0, null);
        }

        private void IsStartupAtAllLocationsEnabledMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            menuItem.Checked = !menuItem.Checked;
            Scheduler.Settings.IsStartupAtAllLocationsEnabled = menuItem.Checked;
        }

        /// <summary>
        /// Returns silently when there is no internet access. Otherwise it hands the help address
        /// to Process.Start, which opens it with the system's default handler, and shows a timed
        /// popup if starting it throws.
        /// </summary>
        private void ScheduleHelpGuideMenuItem_Click(object sender, EventArgs e)
        {
            if (!NORMETOAdmin.HasInternetAccess) return;

            try
            {
                Process.Start("https://help.example/schedule-page-help-guide");
            }
            catch (Exception)
            {
                PopupNotifier.Popup(null, "Documentation Access Failure", "Failed to access online document. Please verify that you have internet access", null, null, null, 5000);
            }
        }
    }
}
