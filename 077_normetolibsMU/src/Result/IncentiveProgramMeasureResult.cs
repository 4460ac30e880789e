/*
 * Counts the numerator and denominator for one incentive program within one measure and turns them
 * into a percentage. The counts change only through incrementResults, which runs under the
 * object's lock. init sets the program and does not touch the counts.
 */
using normeto.opti.utilities;
using System.Collections.Generic;

namespace normeto.libs.MU.Result
{
    public class IncentiveProgramMeasureResult
    {
        public EnumTypes.IncentiveProgram incentiveProgram;
        public int numeratorCount;
        public int denominatorCount;

        protected readonly object lockObj = new object();

        public IncentiveProgramMeasureResult()
        {
        }

        public virtual void init(EnumTypes.IncentiveProgram incentiveProgram, List<PatientMeasureSubResult> subResultList)
        {
            lock (lockObj)
            {
                this.incentiveProgram = incentiveProgram;
                init2(subResultList);
            }
        }

        /// <summary>
        /// Hook for subclasses, called inside init while the lock is held; it does nothing here.
        /// </summary>
        protected virtual void init2(List<PatientMeasureSubResult> subResultList)
        {
        }

        public static void incrementResults(IncentiveProgramMeasureResult item, int numeratorCount, int denominatorCount)
        {
            // A null item is ignored, so callers can pass a lookup result without checking it
            // first.
            if (item == null)
                return;

            item.incrementResults(numeratorCount, denominatorCount);
        }

        public virtual void incrementResults(int numeratorCount, int denominatorCount)
        {
            lock (lockObj)
            {
                this.numeratorCount += numeratorCount;
                this.denominatorCount += denominatorCount;
            }
        }

        public virtual decimal getPercentage()
        {
            // Returns a ratio, not a value multiplied by 100. It is zero when either count is zero
            // or negative, which also avoids dividing by zero.
            if (denominatorCount > 0 && numeratorCount > 0)
                return (decimal)numeratorCount / (decimal)denominatorCount;
            else
                return 0;
        }

        public virtual string getPercentageStr()
        {
            // For 3 of 4 the ratio is 0.75 and the text is 75.00%, using the number format of the
            // current culture.
            return (getPercentage() * 100) + "%";
        }
    }
}
