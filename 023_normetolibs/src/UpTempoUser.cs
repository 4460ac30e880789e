using System;

namespace normeto.libs
{
    /// <summary>
    /// A provider's slot-creation state for the UpTempo sync (table uptempo_user). token counts
    /// the resets, so a slot-creation run started before a reset can tell that it is stale.
    /// </summary>
    public class UpTempoUser
    {
        public int id;
        public int empid;
        public bool slotsCreate_in_progress;
        public int token;
        public DateTime? lastSlotsCreate_startDate;
        public DateTime? lastSlotsCreate_stopDate;
        public int? lastSlotsCreate_empid;
        public bool lastSlotsCreate_complete;
        public DateTime? nextSlotsCreate_date;
    }
}
