/*
 * A provider entity with its own patient list. Its clone keeps only the id, and addPatient finds
 * or creates a patient in the same way as on Location.
 */
using normeto.opti.utilities;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU.Entity
{
    public class Provider : Entity<Result.ProviderResult, Result.MeasureResult<Result.IncentiveProgramMeasureResult>, Result.IncentiveProgramMeasureResult>
    {
        public List<Patient> patientList;

        public Provider()
            : base()
        {
        }

        public Provider(int id)
            : base(id)
        {
        }

        /// <summary>
        /// EntityCollection uses this to give each location its own provider copies. result and
        /// patientList start null on the copy.
        /// </summary>
        public Provider clone()
        {
            Provider provider = new Provider();
            provider.id = id;
            return provider;
        }

        /// <summary>
        /// Returns the first patient with this id, or adds a new uninitialised one. Two calls with
        /// the same id return the same object.
        /// </summary>
        public void addPatient(int patientAcctid, out Patient patient)
        {
            patient = null;
            lock (lockObj)
            {
                if (patientList.NotNullOrEmpty())
                {
                    patient = patientList.Where(p => p.id == patientAcctid).FirstOrDefault();
                }
            }

            if (patient == null)
            {
                patient = new Patient(patientAcctid);

                lock (lockObj)
                {
                    ValneVo.Add(ref patientList, patient);
                }
            }
        }
    }
}
