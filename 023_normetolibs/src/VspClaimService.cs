/*
 * Serializable claim service line with a code, a nullable date range, charges text, four char dg
 * fields, two flags, text fields for pos, units and mods, and an int claimId. The constructor
 * copies each argument unchanged.
 */
using System;

namespace normeto.libs
{
	[Serializable]
	public class VspClaimService
	{
		public int id;

		public int claimId;

		public string code;

		public DateTime? fromDate;

		public DateTime? toDate;

		public string charges;

		/// <summary>
		/// The dg fields are chars, so an object built empty holds '\0' in each of them, not a
		/// blank or null.
		/// </summary>
		public char dg1;

		public char dg2;

		public char dg3;

		public char dg4;

		public bool emg;

		public bool epsdt;

		public string pos;

		public string units;

		public string mods;

		public VspClaimService() { }
		public VspClaimService(int id, int claimId, string code, DateTime? fromDate, DateTime? toDate, string charges,
			char dg1, char dg2, char dg3, char dg4, bool emg, bool epsdt, string pos,
			string units, string mods) : this()
		{
			this.id = id;
			this.claimId = claimId;
			this.code = code;
			this.fromDate = fromDate;
			this.toDate = toDate;
			this.charges = charges;
			this.dg1 = dg1;
			this.dg2 = dg2;
			this.dg3 = dg3;
			this.dg4 = dg4;
			this.emg = emg;
			this.epsdt = epsdt;
			this.pos = pos;
			this.units = units;
			this.mods = mods;
		}
	}
}
