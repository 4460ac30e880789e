using System;
using System.Windows.Forms.Integration;
using IxraRio;
using IxraRio.Views;
using normeto.libs.Interface;

namespace normeto.libs.UI
{
    /// <summary>
    /// The WinForms control the schedule page shows when NORMETOAdmin.UseWpfScheduler is set: it
    /// initializes the WPF scheduler for the page and its menu holder and hosts its page view.
    /// The view adds its "Schedule Options" menu to the menu holder; the page removes it again
    /// through wpf_scheduler.ScheduleOptionsParentMenuItem.
    /// </summary>
    public class WPF_UI_Scheduler : ElementHost
    {
        /// <summary>
        /// date is the date the schedule opens on; today when null.
        /// </summary>
        public WPF_UI_Scheduler(ISchedPage schedPage, IMenuHolder menuHolder, DateTime? date)
        {
            Scheduler.Initialize(schedPage, menuHolder, date);
            wpf_scheduler = new SchedulePageView(Scheduler.MainViewModel);
            Child = wpf_scheduler;
        }

        public SchedulePageView wpf_scheduler { get; }
    }
}
