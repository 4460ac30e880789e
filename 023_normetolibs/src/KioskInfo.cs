/*
 * Keeps a visitor's kiosk entry as JSON text in the wrapper's data field, which setKioskInfo
 * writes and getKioskInfo parses and caches.
 */
using System;
using normeto.opti.utilities;
using System.Text;
using System.Collections.Generic;

namespace normeto.libs
{
	public class KioskInfoWrapper
	{
		public int id;
		public bool active;
		public DateTime? createdt;
		public DateTime? lastmodified;
		public int acctid;
		public string data;
		public int empid;

		/// <summary>
		/// On a serialization exception this returns false, and data keeps its previous value
		/// because the assignment never runs.
		/// </summary>
		public bool setKioskInfo(KioskInfo ki)
		{
			try
			{
				data = Utilities.obj2json(ki);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		private KioskInfo ki;
		/// <summary>
		/// Parses data only on the first call and caches the result; a null parse result becomes an
		/// empty KioskInfo.
		/// </summary>
		public KioskInfo getKioskInfo() {
			if (ki == null)
				ki = Utilities.json2obj<KioskInfo>(data);
			if (ki == null)
				ki = new KioskInfo();
			return ki;
		}


		/// <summary>
		/// Matches wrappers by id alone, so two nulls count as equal.
		/// </summary>
		public class kioskInfoWrapperComparer : EqualityComparer<KioskInfoWrapper>
		{
			public override bool Equals(KioskInfoWrapper x, KioskInfoWrapper y)
			{
				if (x == null && y == null)
					return true;
				else if (x == null || y == null)
					return false;
				else
					return x.id == y.id;
			}

			public override int GetHashCode(KioskInfoWrapper kiw)
			{
				return kiw.id.GetHashCode();
			}
		}
	}

	public class KioskInfo
	{
		public string first;
		public string last;
		public string phone;
		public DateTime? dob;
		public string[] list;
		public string xml;
		/// <summary>
		/// Joins entries with ", ", e.g. {"a","b"} gives "a, b"; a null list gives an empty string.
		/// </summary>
		public string getNotes()
		{
			if (list == null)
				return String.Empty;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < list.Length; i++) {
				if (i != 0)
					sb.Append(", ");
				sb.Append(list[i]);
			}
			return sb.ToString();
		}
	}
}
