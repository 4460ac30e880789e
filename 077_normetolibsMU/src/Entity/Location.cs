/*
 * A location entity that keeps its own providers, eligible provider ids and patients alongside the
 * result tree it inherits from Entity. addPatient returns the patient with a given id, creating
 * and storing one when none exists.
 */
using normeto.opti.utilities;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU.Entity
{
    public class Location : Entity<Result.LocationResult, Result.MeasureResult<Result.IncentiveProgramMeasureResult>, Result.IncentiveProgramMeasureResult>
    {
        public List<Provider> providerList;
        public List<int> eligibleProviderIdList;
        public List<Patient> patientList;

        public Location()
            : base()
        {
        }

        public Location(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Copies only the id. result and all the lists start null, so the copy needs its own init.
        /// </summary>
        public Location clone()
        {
            Location location = new Location();
            location.id = id;
            return location;
        }

        /// <summary>
        /// The out patient is always set, either to the first entry with that id or to a new
        /// Patient whose result stays null until init runs. The lookup and the add each take the
        /// entity lock separately.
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
