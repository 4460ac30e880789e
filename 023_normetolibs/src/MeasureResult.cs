using System.Collections.Generic;

namespace normeto.libs
{
	/// <summary>
	/// The counts of one measure (or one of its age groups). The denominator starts as the same
	/// population as the initial patient population; a measure with a denominator of its own sets
	/// a new one. Percent is the numerator over the denominator less exclusions and exceptions, in hundredths of
	/// a percent (3 of 8 gives 3750), 0 when nothing is left to divide by.
	/// </summary>
	public class MeasureResult
	{
		public string Description;
		public MeasurePopulation InitialPatientPopulation;
		public MeasurePopulation Denominator;
		public MeasurePopulation Numerator;
		public MeasurePopulation Exclusions;
		public MeasurePopulation Exceptions;
		/// <summary>
		/// The patient's QRDA document, by acctid.
		/// </summary>
		public Dictionary<int, string> PatientSummaries = new Dictionary<int, string>();

		public MeasureResult() : this(null) { }

		public MeasureResult(string description) : this(description, null) { }

		/// <summary>
		/// Each population counts the given strata, all starting at 0.
		/// </summary>
		public MeasureResult(string description, string[] strata)
		{
			Description = description;
			InitialPatientPopulation = new MeasurePopulation(strata);
			Denominator = InitialPatientPopulation;
			Numerator = new MeasurePopulation(strata);
			Exclusions = new MeasurePopulation(strata);
			Exceptions = new MeasurePopulation(strata);
		}

		public long Percent
		{
			get
			{
				long denominator = Denominator.Value - Exclusions.Value - Exceptions.Value;
				if (denominator <= 0) return 0;
				return (Numerator.Value * 10000L) / denominator;
			}
		}
	}

	/// <summary>
	/// The patients counted in one population. Value is the count: each Add raises it by one, even
	/// for a patient already in the list, and callers may also set it. The demographic counts are
	/// kept by the code given to AddWithDemographics.
	/// </summary>
	public class MeasurePopulation
	{
		public int Value;
		public List<Patient> Patients = new List<Patient>();
		public Dictionary<string, int> Strata = new Dictionary<string, int>();
		public Dictionary<string, int> Genders = new Dictionary<string, int>();
		public Dictionary<string, int> Ethnicities = new Dictionary<string, int>();
		public Dictionary<string, int> Races = new Dictionary<string, int>();
		public Dictionary<string, int> Payers = new Dictionary<string, int>();

		public MeasurePopulation() : this(null) { }

		public MeasurePopulation(string[] strata)
		{
			if (strata != null)
				foreach (string stratum in strata)
					Strata[stratum] = 0;
		}

		public void Add(Patient patient)
		{
			Patients.Add(patient);
			Value++;
		}

		/// <summary>
		/// The codes come in the order ResolveDemographicIds gives them.
		/// </summary>
		public void AddWithDemographics(Patient patient, string gender, string race, string ethnicity, string payer)
		{
			Add(patient);
			count(Genders, gender);
			count(Races, race);
			count(Ethnicities, ethnicity);
			count(Payers, payer);
		}

		private static void count(Dictionary<string, int> counts, string code)
		{
			if (string.IsNullOrEmpty(code)) return;
			int n;
			counts.TryGetValue(code, out n);
			counts[code] = n + 1;
		}

		/// <summary>
		/// Matches by acctid.
		/// </summary>
		public bool Contains(Patient patient)
		{
			return patient != null && Patients.Exists(p => p != null && p.acctid == patient.acctid);
		}

		/// <summary>
		/// Takes out one entry of the patient and lowers the count by one.
		/// </summary>
		public bool Remove(Patient patient)
		{
			if (patient == null) return false;
			int index = Patients.FindIndex(p => p != null && p.acctid == patient.acctid);
			if (index < 0) return false;
			Patients.RemoveAt(index);
			Value--;
			return true;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public static explicit operator int(MeasurePopulation population)
		{
			return population.Value;
		}
	}
}
