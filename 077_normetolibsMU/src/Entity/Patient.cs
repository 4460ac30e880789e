/*
 * A patient entity whose result tree uses the patient result types, which can carry sub results.
 */
using normeto.opti.utilities;

namespace normeto.libs.MU.Entity
{
    public class Patient : Entity<Result.PatientResult, Result.PatientMeasureResult, Result.PatientIncentiveProgramMeasureResult>
    {
        public Patient(int id)
            : base(id)
        {
        }
    }
}
