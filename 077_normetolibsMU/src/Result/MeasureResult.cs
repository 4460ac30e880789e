/*
 * Holds one measure type and the per-program results under it, one entry per incentive program. It
 * has no lock of its own; calls that come from EntityResult reach it while that object's lock is
 * held.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU.Result
{
    public class MeasureResult<TIncentiveProgramMeasureResult> where TIncentiveProgramMeasureResult : IncentiveProgramMeasureResult, new()
    {
        public EnumTypes.MeasureType measureType;
        public List<TIncentiveProgramMeasureResult> incentiveProgramMeasureResultList;

        public MeasureResult()
        {
            incentiveProgramMeasureResultList = new List<TIncentiveProgramMeasureResult>();
        }

        public virtual void init(EnumTypes.MeasureType measureType, List<EnumTypes.IncentiveProgram> incentiveProgramList)
        {
            {
                init(measureType, incentiveProgramList, null);
            }
        }

        /// <summary>
        /// Throws a plain Exception when NotNullOrEmpty is false for the program list. Repeated
        /// calls reuse the existing entry for each program, so counts are kept. For example, init
        /// with ACI and then with ACI and Stage3 leaves two entries and the ACI counts unchanged.
        /// </summary>
        public virtual void init(EnumTypes.MeasureType measureType, List<EnumTypes.IncentiveProgram> incentiveProgramList, List<PatientMeasureSubResult> subResultList)
        {
            if (!incentiveProgramList.NotNullOrEmpty())
                throw new Exception();

            {
                if (incentiveProgramMeasureResultList == null)
                    incentiveProgramMeasureResultList = new List<TIncentiveProgramMeasureResult>();

                // Set again on every call. MeasureResultCollection calls this only on an entry
                // that already matches the type or on a newly created one.
                this.measureType = measureType;

                foreach (EnumTypes.IncentiveProgram incentiveProgram in incentiveProgramList)
                {
                    TIncentiveProgramMeasureResult result = incentiveProgramMeasureResultList.Where(i => i.incentiveProgram.Equals(incentiveProgram)).FirstOrDefault();
                    if (result == null)
                    {
                        result = new TIncentiveProgramMeasureResult();
                        incentiveProgramMeasureResultList.Add(result);
                    }

                    result.init(incentiveProgram, subResultList);
                }
            }
        }

        /// <summary>
        /// When the program has no entry, a fresh instance is returned that is not stored in the
        /// list. It reads as zero counts, and increments made on it are not kept.
        /// </summary>
        public virtual TIncentiveProgramMeasureResult getMeasureResultForIncentiveProgram(EnumTypes.IncentiveProgram incentiveProgram)
        {
            {
                TIncentiveProgramMeasureResult result = incentiveProgramMeasureResultList.Where(i => i.incentiveProgram.Equals(incentiveProgram)).FirstOrDefault();
                if (result == null)
                    return new TIncentiveProgramMeasureResult();

                return result;
            }
        }
    }
}
