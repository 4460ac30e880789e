/*
 * Holds an id and a result object for one entity, and passes measure setup and lookups to that
 * result under the entity's own lock. The generic constraints tie the result type to its
 * per-measure and per-program types, so Location, Provider and Patient each get a result tree
 * whose types match. init must run before either getter, because result stays null until the first
 * init creates it.
 */
using normeto.libs.MU.Result;
using normeto.opti.utilities;
using System.Collections.Generic;

namespace normeto.libs.MU.Entity
{
    public abstract class Entity<TEntityResult, TMeasureResult, TIncentiveProgramMeasureResult> where TEntityResult : EntityResult<TMeasureResult, TIncentiveProgramMeasureResult>, new() where TMeasureResult : MeasureResult<TIncentiveProgramMeasureResult>, new() where TIncentiveProgramMeasureResult : IncentiveProgramMeasureResult, new()
    {
        public int id;
        public TEntityResult result;

        /// <summary>
        /// Exposed through LockObj so callers can synchronise with the entity's own methods. C#
        /// locks are reentrant, so the overloads below that call each other take this lock again on
        /// the same thread without blocking.
        /// </summary>
        protected readonly object lockObj = new object();
        public object LockObj { get { return lockObj; } }

        public Entity()
        {
        }

        public Entity(int id)
            : this()
        {
            this.id = id;
        }

        /// <summary>
        /// Sets up every measure type in the list for the same programs. A measure type that
        /// appears twice reuses the measure result created the first time.
        /// </summary>
        public virtual void init(List<EnumTypes.MeasureType> measureTypeList, List<EnumTypes.IncentiveProgram> incentiveProgramList)
        {
            lock (lockObj)
            {
                foreach (EnumTypes.MeasureType measureType in measureTypeList)
                    init(measureType, incentiveProgramList, null);
            }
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
                // Created on first use only, so later init calls add to the same result instead of
                // replacing it.
                if (result == null)
                    result = new TEntityResult();

                result.init(measureType, incentiveProgramList, subResultList);
            }
        }
        
        public virtual TMeasureResult getMeasureResultForMeasure(EnumTypes.MeasureType measureType)
        {
            lock (lockObj)
            {
                // Throws NullReferenceException if no init has run, because result is still null.
                return result.getMeasureResultForMeasure(measureType);
            }
        }

        public virtual TIncentiveProgramMeasureResult getMeasureResultForIncentiveProgram(EnumTypes.MeasureType measureType, EnumTypes.IncentiveProgram incentiveProgram)
        {
            lock (lockObj)
            {
                return result.getMeasureResultForIncentiveProgram(measureType, incentiveProgram);
            }
        }
    }
}
