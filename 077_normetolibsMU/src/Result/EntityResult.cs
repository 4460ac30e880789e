/*
 * Holds the measure result collection for one entity and guards access to it with its own lock.
 * Entity calls these methods while holding the entity lock. MeasureResultCollection and
 * MeasureResult have no locks of their own, so on these paths this lock is what protects them.
 */
using normeto.opti.utilities;
using System.Collections.Generic;

namespace normeto.libs.MU.Result
{
    public abstract class EntityResult<TMeasureResult, TIncentiveProgramMeasureResult> where TMeasureResult : MeasureResult<TIncentiveProgramMeasureResult>, new() where TIncentiveProgramMeasureResult : IncentiveProgramMeasureResult, new()
    {
        public MeasureResultCollection<TMeasureResult, TIncentiveProgramMeasureResult> measureResultColl;

        protected readonly object lockObj = new object();

        public EntityResult()
        {
            // Created here so the getters can run before any init. init creates it again if it has
            // been set to null.
            measureResultColl = new MeasureResultCollection<TMeasureResult, TIncentiveProgramMeasureResult>();
        }

        public virtual void init(EnumTypes.MeasureType measureType, List<EnumTypes.IncentiveProgram> incentiveProgramList)
        {
            lock (lockObj)
            {
                init(measureType, incentiveProgramList, null);
            }
        }

        public virtual void init(EnumTypes.MeasureType measureType, List<EnumTypes.IncentiveProgram> incentiveProgramList, List<PatientMeasureSubResult> subResultList)
        {
            lock (lockObj)
            {
                if (measureResultColl == null)
                    measureResultColl = new MeasureResultCollection<TMeasureResult, TIncentiveProgramMeasureResult>();

                // Adds the measure if it is missing, or re-initialises the existing one, which
                // keeps the counts already accumulated.
                measureResultColl.init(measureType, incentiveProgramList,subResultList);
            }
        }

        public virtual TMeasureResult getMeasureResultForMeasure(EnumTypes.MeasureType measureType)
        {
            lock (lockObj)
            {
                // Returns null for a measure type that was never initialised.
                return measureResultColl.getMeasureResultForMeasure(measureType);
            }
        }

        public virtual TIncentiveProgramMeasureResult getMeasureResultForIncentiveProgram(EnumTypes.MeasureType measureType, EnumTypes.IncentiveProgram incentiveProgram)
        {
            lock (lockObj)
            {
                return measureResultColl.getMeasureResultForIncentiveProgram(measureType, incentiveProgram);
            }
        }
    }
}
