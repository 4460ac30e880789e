/*
 * Holds one patient's identity, contact and status data in public fields, filled by the
 * constructor with no validation or parsing, so callers read and write the fields directly.
 */
using System;

namespace normeto.libs
{

	/// <summary>
	/// Patient data structure
	/// </summary>
	public class Pat
	{
        public int acctid, familyid, eppointid;
        public bool active, updated;

        public string patient_first_name, patient_last_name, patient_middle_name, patient_nickname, patient_suffix, patient_title, patient_address1, ssn, phone;

        /// <summary>
        /// Nullable so a patient with no recorded birth date keeps null rather than a default date.
        /// </summary>
        public System.Nullable<System.DateTime> birthday;



		/// <summary>
		/// full-arg constructor
		/// </summary>
		public Pat(int acctid, int familyid, string patient_title, string patient_last_name, string patient_first_name, string patient_middle_name, string patient_suffix, System.Nullable<System.DateTime> birthday, string ssn, string patient_nickname, string phone, bool active, bool updated, string patient_address1, int _eppointid)
		{
			// Arguments are copied as given; parameter order differs from field order, so callers
			// must follow the signature, with acctid first and _eppointid last.
			this.familyid = familyid;
			this.patient_title = patient_title;
			this.patient_last_name = patient_last_name;
			this.patient_first_name = patient_first_name;
			this.patient_middle_name = patient_middle_name;
			this.patient_suffix = patient_suffix;
			this.birthday = birthday;
			this.ssn = ssn;
			this.acctid = acctid;
			this.patient_nickname = patient_nickname;
			this.phone = phone;
			this.active = active;
			this.updated = updated;
			this.patient_address1 = patient_address1;
			this.eppointid = _eppointid;
		}//end Pat

	}//end Pat

}//end namespace normeto.libs
