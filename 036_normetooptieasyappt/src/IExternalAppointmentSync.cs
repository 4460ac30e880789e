using System;

namespace normeto.libs
{
    /// <summary>
    /// State of the online-scheduler sync as EasyApptManager.getSyncStatus reads it from its
    /// settings.
    /// </summary>
    public enum AppointmentSyncStatus
    {
        Disabled,
        OK,
        EnabledOn_Another_Computer,
        Removed,
        Waiting
    }

    /// <summary>
    /// Keeps an outside scheduler in step with the schedule: NORMETOAdmin calls it on every
    /// appointment change and to download the outside bookings. EasyApptManager implements it.
    /// </summary>
    public interface IExternalAppointmentSync
    {
        void appointmentAdd(Schedule s);
        void appointmentUpdate(Schedule s, Schedule.ApptLogChange c);
        void appointmentDelete(Schedule s);
        void appointmentDownload(bool force, EventHandler reloadSchedule);
        bool isRefreshingSchedule(EventHandler reloadSchedule);
        AppointmentSyncStatus getSyncStatus();
        void pause(bool paused);
    }

    /// <summary>
    /// Told when providers' working hours change, so the outside scheduler offers the new slots.
    /// </summary>
    public interface IExternalProviderScheduleSync
    {
        void providerScheduleChanged(int[] empids);
    }
}
