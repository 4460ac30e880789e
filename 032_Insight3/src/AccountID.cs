namespace Insight3
{
    /// <summary>
    /// Special account ids of schedule entries.
    /// </summary>
    public static class AccountID
    {
        /// <summary>
        /// A template slot (Schedule.getSchedStatus reads acctid 1 as a template): not a patient's
        /// appointment, and hidden when a real appointment shares its slot.
        /// </summary>
        public const int noShowApt = 1;
    }
}
