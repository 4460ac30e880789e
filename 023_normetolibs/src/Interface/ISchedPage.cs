using System;

namespace normeto.libs.Interface
{
    /// <summary>
    /// The schedule page as the scheduler views see it.
    /// </summary>
    public interface ISchedPage
    {
        /// <summary>
        /// Shows the wait list: the whole list for an acctid of 0 or less, else the entry form
        /// for that patient at locid and date.
        /// </summary>
        void ShowPatientWaitList(NORMETOAdmin admin, int acctid, int locid, DateTime? date);

        /// <summary>
        /// Adds a correspondence note for each of the patients.
        /// </summary>
        void AddCorrespondanceNotes(int[] _acctids, string text);
    }
}
