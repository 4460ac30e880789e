/*
 * The result type for locations, built on the plain measure and per-program result types.
 */
using normeto.opti.utilities;

namespace normeto.libs.MU.Result
{
    public class LocationResult : EntityResult<MeasureResult<IncentiveProgramMeasureResult>,IncentiveProgramMeasureResult>
    {
        public LocationResult()
            : base()
        {
        }
    }
}
