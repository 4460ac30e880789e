/*
 * Keeps one measure result per measure type and passes lookups by measure type and incentive
 * program down to the per-program result. init creates the entry for a new measure type and
 * re-initialises an existing one. Like MeasureResult, it has no lock of its own.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU.Result
{
    public class MeasureResultCollection<TMeasureResult, TIncentiveProgramMeasureResult> where TMeasureResult : MeasureResult<TIncentiveProgramMeasureResult>, new() where TIncentiveProgramMeasureResult : IncentiveProgramMeasureResult, new()
    {
        public List<TMeasureResult> list;

        public MeasureResultCollection()
        {
            list = new List<TMeasureResult>();
        }

        public virtual void init(EnumTypes.MeasureType measureType, List<EnumTypes.IncentiveProgram> incentiveProgramList)
        {
            {
                init(measureType, incentiveProgramList, null);
            }
        }

        public virtual void init(EnumTypes.MeasureType measureType, List<EnumTypes.IncentiveProgram> incentiveProgramList, List<PatientMeasureSubResult> subResultList)
        {
            {
                if (list == null)
                    list = new List<TMeasureResult>();

                // The lookup matches on measure type, so each type has at most one entry as long
                // as entries are added only through this method.
                TMeasureResult result = list.Where(m => m.measureType.Equals(measureType)).FirstOrDefault();
                if (result == null)
                {
                    result = new TMeasureResult();
                    list.Add(result);
                }

                result.init(measureType, incentiveProgramList, subResultList);
            }
        }

        public virtual TMeasureResult getMeasureResultForMeasure(EnumTypes.MeasureType measureType)
        {
            {
                // Returns null when the measure was never initialised. The method below returns an
                // empty result in that case instead.
                TMeasureResult result = list.Where(m => m.measureType.Equals(measureType)).FirstOrDefault();
                return result;
            }
        }

        public virtual TIncentiveProgramMeasureResult getMeasureResultForIncentiveProgram(EnumTypes.MeasureType measureType, EnumTypes.IncentiveProgram incentiveProgram)
        {
            {
                TMeasureResult result = list.Where(m => m.measureType.Equals(measureType)).FirstOrDefault();
                // A missing measure gives a fresh per-program result with zero counts that is not
                // stored anywhere, so callers never get null from this method.
                if (result == null)
                    return new TIncentiveProgramMeasureResult();

                TIncentiveProgramMeasureResult incentiveProgramResult = result.getMeasureResultForIncentiveProgram(incentiveProgram);
                return incentiveProgramResult;
            }
        }
    }
}
