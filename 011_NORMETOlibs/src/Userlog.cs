/*
 * Carries one log entry's values in public fields, which the constructor sets once.
 */
using System;

namespace normeto.libs
{
	public class Userlog
	{
		public int acctid;
		public int action;
		public Nullable<DateTime> day;
		public int empid;
		public long logid;
		public string notes;
		public string station;
		public int subaction;
		public Nullable<DateTime> time;
		public short warn_level;
		/// <summary>
		/// Parameters run logid, day, time, station, empid, action, subaction, warn_level, acctid,
		/// notes, and callers must pass them in that order.
		/// </summary>
		public Userlog(long logid, Nullable<DateTime> _day, Nullable<DateTime> _time, string _station,
		               int _empid, int _action, int _subaction, short _warn_level, int _acctid, string _notes)
		{
			this.logid=logid;
			this.day=_day;
			this.time=_time;
			this.station=_station;
			this.action=_action;
			this.warn_level=_warn_level;
			this.acctid=_acctid;
			this.empid=_empid;
			this.subaction=_subaction;
			this.notes=_notes;
		}
	}
}
