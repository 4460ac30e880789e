/*
 * Returns the NTP snapshot time when requested and available, otherwise the workstation time from
 * NORMETOAdmin; also forwards clock sync and asynchronous NTP updates.
 */
using System;

namespace normeto.libs
{
	public class NORMETOClock
	{
		public enum DataFrom
		{
            DB,
			NTP
		}

        public static DateTime getNow()
        {
            return getNow(DataFrom.DB);
        }

		public static DateTime getNow(DataFrom df)
		{
			if (df == DataFrom.NTP)
			{
				DateTime? dt = NORMETOClockNTP.getNTPDateTime();
				if (dt.HasValue)
					return dt.Value;
			}
			return NORMETOAdmin.Admin.getWStime();
		}
        public static void syncTimeFromDB()
        {
            NORMETOAdmin.Admin.syncSystemClock();
        }

		public static void sendNTPTimeTo(EventHandler eh)
		{
			NORMETOClockNTP.updateTime(eh);
		}
	}
}
