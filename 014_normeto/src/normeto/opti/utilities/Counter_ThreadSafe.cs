/*
 * Lock-protected cycling counter whose values run from minCount to maxCount and then wrap back to
 * minCount.
 */
namespace normeto.opti.utilities
{
    // simple counter method. Uses lock object and a minCount, maxCount, and count
    public class Counter_ThreadSafe
    {
        private readonly object lockObj = new object();

        private int count;
        private int minCount;
        private int maxCount;

        private bool firstIteration = false;

        public Counter_ThreadSafe(int count = 0, int minCount = 0, int maxCount = 1)
        {
            this.count = count;
            this.minCount = minCount;
            this.maxCount = maxCount;
            // Normalises the bounds: (5, 0, 3) gives count 0 because 5 exceeds the maximum, and
            // (0, 4, 2) gives count 4 and max 5.
            if (this.minCount > this.count)
                this.count = this.minCount;
            if (this.minCount > this.maxCount)
                this.maxCount = this.minCount + 1;
            if (this.count > this.maxCount)
                this.count = this.minCount;
        }

        public int get()
        {
            lock (lockObj)
            {
                return this.count;
            }
        }

        /// <summary>
        /// The first call returns the starting count unchanged and later calls advance first, so
        /// the defaults (0, 0, 1) yield 0, 1, 0, 1.
        /// </summary>
        public int getNext()
        {
            lock (lockObj)
            {
                if (firstIteration == false)
                {
                    firstIteration = true;
                    return this.count;
                }
                this.count++;

                if (this.count > this.maxCount)
                    this.count = this.minCount;
                return this.count;
            }
        }
    }
}
