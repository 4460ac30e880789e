/*
 * Adds a list of patient sub results to the per-program counts. Each time init runs, the incoming
 * sub results are merged into the stored list by resultType.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU.Result
{
    public class PatientIncentiveProgramMeasureResult : IncentiveProgramMeasureResult
    {
        protected List<PatientMeasureSubResult> subResultList;
        public List<PatientMeasureSubResult> SubResultList { get { return subResultList; } }

        public PatientIncentiveProgramMeasureResult()
        {
            // Stays null until init receives a list for which NotNullOrEmpty is true.
            subResultList = null;
        }

        /// <summary>
        /// Runs under the lock already taken by the base init. An incoming sub result is skipped
        /// when the stored list already has one with the same resultType, so the first stored value
        /// for each type wins. Any other sub result is added through ValneVo.Add, which receives
        /// the field by ref.
        /// </summary>
        protected override void init2(List<PatientMeasureSubResult> subResultList)
        {
            lock (lockObj)
            {
                if (subResultList.NotNullOrEmpty())
                {
                    foreach (PatientMeasureSubResult subResult in subResultList)
                    {
                        PatientMeasureSubResult result = null;
                        if (this.subResultList.NotNullOrEmpty())
                            result = this.subResultList.Where(s => s.resultType.Equals(subResult.resultType)).FirstOrDefault();

                        if (result == null)
                            ValneVo.Add(ref this.subResultList, subResult);
                    }
                }
            }
        }

        /// <summary>
        /// Despite the name, this matches on resultType. It returns null when no list is stored or
        /// when no entry matches.
        /// </summary>
        public virtual PatientMeasureSubResult getSubResultForDataType(int resultType)
        {
            if (!subResultList.NotNullOrEmpty())
                return null;

            PatientMeasureSubResult subResult = subResultList.Where(s => s.resultType.Equals(resultType)).FirstOrDefault();
            return subResult;
        }
    }
}
