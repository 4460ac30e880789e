/*
 * Serializable patient record reduced to its account id, with an IComparer that orders patients by
 * acctid. The comparer is created on the first CompareAcctid call and the same instance is
 * returned afterwards.
 */
using normeto.opti.uts;
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;

namespace normeto.libs
{
	[Serializable]
	public class PatientBasic
	{
		#region "Structors"
		#region Sub Classes
		public class ComparerClasses
		{
			#region Sub Classes
			public class CompareAcctid : IComparer<PatientBasic>
			{
				/// <summary>
				/// Returns -1, 0 or 1 by plain numeric order of acctid, so equal ids compare as
				/// equal regardless of other fields.
				/// </summary>
				public int Compare(PatientBasic pbA, PatientBasic pbB)
				{
					if (pbA.acctid < pbB.acctid) return -1;
					else if (pbA.acctid > pbB.acctid) return 1;
					else return 0;
				}
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// A default-constructed patient gets acctid -1.
		/// </summary>
		public PatientBasic()
			: this(-1) { }

		public PatientBasic(int acctid)
		{
			this.acctid = acctid;
		}
		#endregion

		#region "Member Variables"
		#region Sub Classes
		#endregion

		#region Members
		[NonSerialized]
		private static IComparer<PatientBasic> AcctidComparer = null;
		#endregion

		#region General Info
		public int acctid;
		#endregion
		#endregion

		#region "Actionners"
		#region "Getters"
		/// <summary>
		/// Created on first use and then reused for every later call.
		/// </summary>
		public static IComparer<PatientBasic> CompareAcctid()
		{
			if (AcctidComparer == null) AcctidComparer = new PatientBasic.ComparerClasses.CompareAcctid();
			return AcctidComparer;
		}
		#endregion
		#endregion
	}
}
