/*
 * Parses one recall contact step from tagged XML and shifts a base date forward by that step.
 */
using System;

namespace normeto.libs
{
	public class RecallContact
	{
		public int days;
		public int months;
		public int recid;
		public int weeks;

		public RecallContact(string xml)
		{
			int a = CNIcomponent.getIntFromXML(xml, "a");
			
			// Tag "b" picks the unit for the amount in "a": 0 means days, 1 means weeks and any
			// other value means months. Only one unit field is ever set.
			switch (CNIcomponent.getIntFromXML(xml, "b"))
			{
				case 0:
					this.days = a;
					break;
				case 1:
					this.weeks = a;
					break;
				default:
					this.months = a;
					break;
			}
			this.recid = CNIcomponent.getIntFromXML(xml, "c");
		}

		public virtual DateTime? getDate(DateTime? d)
		{
			// A null input becomes DateTime.MinValue, so the result always has a value.
			DateTime a = d.GetValueOrDefault();
			
			if (this.days != 0)
			{
				a = a.AddDays(this.days);
			}
			if (this.weeks != 0)
			{
				a = a.AddDays(this.weeks * 7);
			}
			if (this.months != 0)
			{
				a = a.AddMonths(this.months);
			}
			return a;
		}
	}
}
