/*
 * Plain record of one frame log entry, holding its fpid and account, day and time, type, notes,
 * employee and log id.
 */
using System;

namespace normeto.libs
{

	public class Frame_Log
	{

		public int acctid;
		public DateTime? day;
		public DateTime? dtime;
		public int empid;
		public int fpid;
		public int logid;
		public string notes;
		public short type;

		public Frame_Log(int _fpid, int _acctid, DateTime? _day, DateTime? _dtime, short _type, string _notes, int _empid, int _logid)
		{
			fpid = _fpid;
			acctid = _acctid;
			day = _day;
			dtime = _dtime;
			type = _type;
			notes = _notes;
			empid = _empid;
			logid = _logid;
		}
	}

}
