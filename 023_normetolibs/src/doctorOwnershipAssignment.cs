using System;

namespace normeto.libs
{
    /// <summary>
    /// Whom a record made for a patient belongs to: the location in use and the patient's
    /// primary doctor (the current employee when the patient has none).
    /// </summary>
    public static class doctorOwnershipAssignment
    {
        /// <summary>
        /// Sets locid and empid for a record of the patient dated date; date is left as given.
        /// </summary>
        public static void attempt(int acctid, out int? locid, out int? empid, ref DateTime date)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            locid = admin.locid;
            empid = null;

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Patient pat = acctid > 0 ? admin.getPatient(acctid, out alAddWrap) : null;
            if (pat != null)
            {
                int doctor = CNIcomponent.getIntFromXML(pat.xml, "u");
                if (doctor > 0) empid = doctor;
            }
            if (!empid.HasValue) empid = admin.getCurrentEmpid();
        }
    }
}
