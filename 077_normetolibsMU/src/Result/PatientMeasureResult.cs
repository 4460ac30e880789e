/*
 * The measure result type for patients, whose per-program entries carry sub results.
 */
using normeto.opti.utilities;

namespace normeto.libs.MU.Result
{
    public class PatientMeasureResult : MeasureResult<PatientIncentiveProgramMeasureResult>
    {
        public PatientMeasureResult()
            : base()
        {
        }
    }
}
