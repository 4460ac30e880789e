/*
 * Per-account flags and a lens quantity kept by the critical criteria date calculation while it
 * walks a period's records, so some stats count an account only once and new versus previous is
 * decided only after every record is seen.
 */
using System;
using normeto.opti.utilities;
using System.Xml.Serialization;
using normeto.opti;
using normeto.libs;

namespace normeto.libs
{
	[Serializable]
	public class CriticalCriteriaPatientBasic : PatientBasic
	{
		/// <summary>
		/// Defaults to acctid -1 and a new patient; XML serialization needs this parameterless
		/// constructor.
		/// </summary>
		public CriticalCriteriaPatientBasic()
			:
			this(-1, true)
		{
		}

		public CriticalCriteriaPatientBasic(int acctid)
			:
			this(acctid, true)
		{
		}

		public CriticalCriteriaPatientBasic(int acctid, bool newPatient)
			:
			base(acctid)
		{
			this.newPatient = newPatient;
		}


		/// <summary>
		/// Starts true and is cleared after all records when either previous-patient spec flag was
		/// set.
		/// </summary>
		public bool newPatient;
		public bool walkInAdded;
		public bool medEyeExamAdded;
		//this is to help calculate pairsOfLenses
		public int lensesCount;

		public bool prevPtSpecClAdded;
		public bool newPtSpecClAdded;
		public bool lensesOnlyPrevPtAdded;
		public bool newPtSpecAdded;
		public bool prevPtSpecAdded;
		public bool newPatientConflictFound;
		public bool medOfficeVisitAdded;
	}
}
