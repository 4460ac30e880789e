namespace normeto.libs
{
    /// <summary>
    /// An appointment as the UpTempo online-scheduling sync passes it.
    /// </summary>
    public class UpTempoAppointment
    {
        /// <summary>What a sync run does: the schedule page was opened, pull the online bookings,
        /// or create the open appointment slots.</summary>
        public enum UpTempoAction
        {
            ViewScheduler,
            Pull,
            slotsCreate
        }
    }

    /// <summary>
    /// The UpTempo sync as NORMETOAdmin.upTempoSync holds it; null there when no sync is set up.
    /// </summary>
    public interface IUpTempoSync
    {
        void sync(UpTempoAppointment.UpTempoAction action, UpTempoAppointment appt = null, bool flag1 = false, bool flag2 = false);
    }
}
