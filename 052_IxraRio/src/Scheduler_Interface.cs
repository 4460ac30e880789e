#region

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

#endregion

namespace IxraRio
{
    /// <summary>
    /// Interface for working with editable Schedule objects
    /// </summary>
    public interface IEditableSchedule : IEditableObject
    {
        /// <summary>
        /// Provides access to inner schedule
        /// </summary>
        normeto.libs.Schedule Schedule { get; }

        /// <summary>
        /// Returns log entries
        /// </summary>
        /// <returns>log entries</returns>
        IList<LogEntry> ScheduleLogs();

        /// <summary>
        /// "new" hides the IEditableObject members. One public BeginEdit, CancelEdit and EndEdit on
        /// a class satisfies both interfaces.
        /// </summary>
        new void BeginEdit();

        new void CancelEdit();

        new void EndEdit();
    }

    /// <summary>
    /// A type of referral
    /// </summary>
    public enum ReferralType
    {
        None = 0,
        Patient = 1,
        Professional = 2,
        Other = 3
    }

    /// <summary>
    /// Values are used directly as font sizes through a double cast.
    /// </summary>
    public enum DisplayFontSize
    {
        Small = 8,
        Medium = 12,
        Large = 16,
    }
}
