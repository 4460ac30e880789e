/*
 * Serializable record of one patient under a Member; Member.parseCollection fills the name, date
 * of birth and relation from Pnm, Pbd and Prd pairs, and each patient starts at its Pnm pair.
 */
using System;

namespace NORMETO.VSP
{
	[Serializable]
	public class VSPPatient
	{
		#region Private variable declarations
		private string _patientName;
		private string _patientRelation;
		private DateTime? _patientDob;
		private string _patientPrc;
		#endregion

		#region Properties
		public string PatientName
		{
			get { return _patientName; }
			set { _patientName = value; }
		}

		public string PatientRelation
		{
			get { return _patientRelation; }
			set { _patientRelation = value; }
		}

		public DateTime? PatientDOB
		{
			get { return _patientDob; }
			set { _patientDob = value; }
		}

		public string PatientPrc
		{
			get { return _patientPrc; }
			set { _patientPrc = value; }
		}
		#endregion
	}
}
