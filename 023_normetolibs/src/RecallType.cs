/*
 * Defines a recall interval in days, weeks, months and years, plus an XML list of contacts. It
 * computes the recall date that follows an exam and picks which contact's template falls inside a
 * date window. The contact count is stored under "nc" and each contact under "n0", "n1" and so on;
 * RecallContact parses each one.
 */
using System;
using System.Text;

namespace normeto.libs
{
	public class RecallType : CNIcomponent
	{
		public int days;
		public int months;
		public string name;
		public int rtid;
		public int weeks;
		public string xml;
		public int years;

		public RecallType(int _rtid, string _name, int _days, int _weeks, int _months, int _years, string _xml)
		{
			this.name = _name;
			this.rtid = _rtid;
			this.days = _days;
			this.weeks = _weeks;
			this.months = _months;
			this.years = _years;
			this.xml = _xml;
		}

		public virtual string getContXML(int contid)
		{
			return CNIcomponent.getStrFromXML(this.xml, new StringBuilder().Append("n").Append(contid).ToString());
		}

		public virtual DateTime getDateAfterFullExam(DateTime dt)
		{
			// Days and weeks are added first, then months, then years. Because AddMonths clamps to
			// the month's length, January 31 plus one month lands on the last day of February.
			dt = dt.AddDays(this.days + (this.weeks * 7));
			dt = dt.AddMonths(this.months);
			return dt.AddYears(this.years);
		}

		public bool getNoRecallDateIncr()
		{
			// True only when all four interval parts are zero.
			return ((((this.days == 0) && (this.weeks == 0)) && (this.months == 0)) && (this.years == 0));
		}

		public virtual int getNumRecallConts()
		{
			return CNIcomponent.getIntFromXML(this.xml, "nc");
		}

		public virtual RecallContact[] getRecallContacts()
		{
			int length = this.getNumRecallConts();
			int num = length;
			if (num < 0)
			{
				// A negative stored count throws before the array is created.
				throw new OverflowException();
			}
			RecallContact[] contactArray = new RecallContact[num];
			for (int i = 0; i < length; i++)
			{
				contactArray[i] = new RecallContact(this.getContXML(i));
			}
			return contactArray;
		}

		/// <summary>
		/// Returns the recid of the first contact, in array order, whose shifted date falls inside
		/// the inclusive range d1 to d2, or -1 if none does. If d1 or d2 is null, the lifted
		/// comparisons are false, so only an exact match with the other bound can succeed.
		/// </summary>
		public static int getRecallTemplate(RecallContact[] cc, DateTime? recall_date, DateTime? d1, DateTime? d2)
		{
			for (int i = 0; i < cc.Length; i++)
			{
				DateTime? date = cc[i].getDate(recall_date);
				bool matches;
				if (date.Equals(d1) || date.Equals(d2))
				{
					matches = true;
				}
				else
				{
					matches = date > d1 && date < d2;
				}
				if (matches)
				{
					return cc[i].recid;
				}
			}
			return -1;
		}

		public override string ToString()
		{
			return this.name;
		}
	}
}
