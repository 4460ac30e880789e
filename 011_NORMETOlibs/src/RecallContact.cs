/*
 * Parses a recall interval from xml: "a" holds the amount, "b" the unit (0 days, 1 weeks, anything
 * else months) and "c" the recid. getDate adds that interval to a date.
 */
namespace normeto.libs
{
	using NORMETO.CDate;

	public class RecallContact
	{
		public int days;
		public int months;
		public int recid;
		public int weeks;

		public RecallContact(string xml)
		{
			int amt = CNIcomponent.getIntFromXML(xml, "a");
			switch (CNIcomponent.getIntFromXML(xml, "b"))
			{
				case 0:
					this.days = amt;
					break;

				case 1:
					this.weeks = amt;
					break;

				default:
					this.months = amt;
					break;

			}
			this.recid = CNIcomponent.getIntFromXML(xml, "c");
		}

		/// <summary>
		/// Only one unit field is non-zero after construction, so only one step applies. Example:
		/// amount 3 with unit 1 sets weeks to 3, which moves the date by 21 days.
		/// </summary>
		public virtual System.DateTime? getDate(System.DateTime? d)
		{
			System.DateTime _back = CDate.valueOf(NORMETOAdmin.convertSQLtoDT(d).ToString());
			if (this.days != 0)
			{
				_back = _back.AddDays(this.days);
			}
			if (this.weeks != 0)
			{
				_back = _back.AddDays(this.weeks * 7);
			}
			if (this.months != 0)
			{
				_back = _back.AddMonths(this.months);
			}
			return NORMETOAdmin.convertDTtoSQL(_back);
		}
	}
}
