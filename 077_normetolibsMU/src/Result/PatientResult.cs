/*
 * The result type for patients, built on the patient measure and per-program result types.
 */
using normeto.opti.utilities;

namespace normeto.libs.MU.Result
{
    public class PatientResult : EntityResult<PatientMeasureResult, PatientIncentiveProgramMeasureResult>
    {
        public PatientResult()
            : base()
        {
        }
    }
}
