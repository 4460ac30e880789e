/*
 * Describes one call-list row. Its type code chooses which related record supplies the date: the
 * schedule, the frame data or the contact order. Static helpers convert schedule status labels to
 * and from their positions in a fixed list.
 */
namespace normeto.libs
{
	public class PhoneCallReport
	{
		public static string nochange;
		public int type;
		public Patient p;
		public Schedule s;
		public FramePageData fpd;
		public string status;
		public ContactOrder co;

		static PhoneCallReport()
		{
			try
			{
				nochange = "(No Change)";
			}
			catch (System.Exception e)
			{
			}
		}

		public PhoneCallReport(int _type, Patient _p, Schedule _s, FramePageData _fpd, ContactOrder _co)
		{
			this.type = _type;
			this.p = _p;
			this.s = _s;
			this.fpd = _fpd;
			this.co = _co;
		}

		/// <summary>
		/// Types 1 and 2 read s.date, types 3 and 4 read fpd.day, and any other value reads
		/// co.orderDt, so only the record for that type is dereferenced.
		/// </summary>
		public virtual string getDate()
		{
			if (this.type == 1 || this.type == 2)
			{
				return NORMETOAdmin.displayDate(this.s.date);
			}
			else if (this.type == 3 || this.type == 4)
			{
				return NORMETOAdmin.displayDate(this.fpd.day);
			}
			else
				return NORMETOAdmin.displayDate(this.co.orderDt);
		}

		public static string[] getSchedStatus()
		{
			int tempsize = 6;
			if (tempsize < 0)
			{
				throw new System.OverflowException();
			}
			else
			{
				string[] temparray = new string[tempsize];
				temparray[0] = nochange;
				temparray[1] = "None (Unconfirmed)";
				temparray[2] = "Confirmed";
				temparray[3] = "Missed";
				temparray[4] = "Signed-In";
				temparray[5] = "Signed-Out";
				return temparray;
			}
		}

		/// <summary>
		/// Returns the position of an exact, case-sensitive label match, so "Missed" gives 3. An
		/// unknown or null label gives 0, the "(No Change)" entry.
		/// </summary>
		public static int getSchedStatus(string status)
		{
			string[] statuses = getSchedStatus();
			for (int i = 0; i < statuses.Length; i++)
			{
				if (string.Equals(statuses[i], status))
				{
					return i;
				}
			}
			return 0;
		}

		public virtual string getTime()
		{
			// Only type 1 has a time; every other type returns "".
			if (this.type == 1)
			{
				return NORMETOAdmin.displayTime(this.s.time);
			}
			else
				return "";
		}

		public virtual string getType()
		{
			// Codes 1 through 5 each have their own label; any other value, including 0, reads
			// "Contact Fitting".
			if (this.type == 1)
			{
				return "Confirm Appt";
			}
			else if (this.type == 2)
			{
				return "Reminder Appt";
			}
			else if (this.type == 3)
			{
				return "Frame Order";
			}
			else if (this.type == 4)
			{
				return "Frame Fitting";
			}
			else if (this.type == 5)
			{
				return "Contact Order";
			}
			else
				return "Contact Fitting";
		}
	}
}
