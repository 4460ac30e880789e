using System;
using System.Windows.Forms;
using normeto.libs;
using NORMETO.VSP;

namespace normeto.opti
{
    /// <summary>
    /// The VSP claim form; the tools form uses its member matching.
    /// </summary>
    public class frmVSP_Claim : Form
    {
        /// <summary>
        /// A VSP member is this patient when the birth dates are the same day and the last name
        /// and the first name (or the patient's nickname) match, ignoring case and outer spaces.
        /// </summary>
        public static bool areEqual(VSP_Membership member, Patient patient)
        {
            if (member == null || patient == null || member.name == null || patient.birthday == null)
                return false;
            DateTime dob;
            if (!DateTime.TryParse(member.dateOfBirth, out dob) || dob.Date != patient.birthday.Value.Date)
                return false;
            if (!sameName(member.name.lastName, patient.patient_last_name))
                return false;
            return sameName(member.name.firstName, patient.patient_first_name) || sameName(member.name.firstName, patient.patient_nickname);
        }

        private static bool sameName(string a, string b)
        {
            if (string.IsNullOrWhiteSpace(a) || string.IsNullOrWhiteSpace(b))
                return false;
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
