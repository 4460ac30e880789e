/*
 * Holds one recall row: account, recall id, date and rtid, plus an optional tempid and Patient.
 * The four-argument constructor sets tempid to 0 and leaves the Patient null, and neither
 * constructor sets le or ne.
 */
namespace normeto.libs
{
	using System;

	public class PatRecall
	{
		public int acctid;
		public DateTime? date;
		public DateTime? le;
		public Schedule ne;
		public Patient p;
		public int recid;
		public int rtid;
		public int tempid;

		public PatRecall(int _acctid, int _recid, DateTime? _date, int _rtid) : this(_acctid, _recid, _date, _rtid, 0, null)
		{
		}

		public PatRecall(int _acctid, int _recid, DateTime? _date, int _rtid, int _tempid, Patient _p)
		{
			this.rtid = _rtid;
			this.date = _date;
			this.acctid = _acctid;
			this.recid = _recid;
			this.tempid = _tempid;
			this.p = _p;
		}
	}
}
