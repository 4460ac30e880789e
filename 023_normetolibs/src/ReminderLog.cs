/*
 * Serializable record of one reminder log entry; its fields are public, so it can be built empty
 * and filled field by field, or built by the eight-argument constructor, which copies each
 * argument unchanged.
 */
using System;

namespace normeto.libs
{
    [Serializable]
    public class ReminderLog
    {
        public int remid;

        public int acctid;

        public int logid;

        /// <summary>
        /// Both dates are nullable, so an entry can hold a day without a time, a time without a
        /// day, or neither.
        /// </summary>
        public DateTime? day;

        public DateTime? dtime;

        public int type;

        public string notes;

        public int empid;

		public ReminderLog() { }
		public ReminderLog(int remid, int acctid, int logid, DateTime? day, DateTime? dtime, int type, string notes, int empid)
            : this()
        {
            this.remid = remid;
            this.acctid = acctid;
            this.logid = logid;
            this.day = day;
            this.dtime = dtime;
            this.type = type;
            this.notes = notes;
            this.empid = empid;
        }
    }
}
