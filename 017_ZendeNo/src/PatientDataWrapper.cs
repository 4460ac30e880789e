/*
 * Patient record keyed by acctid, with an optional date of birth, a sex character, a race
 * selection and a docEmpid.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;

namespace ZendeNo
{
    public class PatientDataWrapper : DataWrapper
    {
        public DateTime? dateOfBirth;
        public Char sex;
        public SelectableItem raceSi;
        public int docEmpid;

        public PatientDataWrapper()
        {
        }

        public PatientDataWrapper(int acctid)
        {
            this.acctid = acctid;
        }
    }
}
