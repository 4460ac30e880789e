/*
 * The result type for providers, built on the plain measure and per-program result types.
 */
using normeto.opti.utilities;

namespace normeto.libs.MU.Result
{
    public class ProviderResult : EntityResult<MeasureResult<IncentiveProgramMeasureResult>,IncentiveProgramMeasureResult>
    {
        public ProviderResult()
            : base()
        {
        }
    }
}
