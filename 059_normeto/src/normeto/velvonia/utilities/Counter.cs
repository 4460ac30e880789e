/*
 * Hands out a repeating run of ints from minCount to maxCount, guarded by a lock. The first
 * getNext call returns the starting count. Later calls increment it and wrap back to minCount once
 * it passes maxCount.
 */
namespace normeto.opti.utilities
{
    public class Counter
    {
        private readonly object lockObj = new object();
        private int count;
        private int minCount;
        private int maxCount;
        /// <summary>
        /// Lets the first getNext call return the starting count without incrementing it.
        /// </summary>
        private bool firstIteration = false;

        /// <summary>
        /// Fixes the arguments in order. For example, (5, 2, 1) keeps count at 5, moves max to 3,
        /// and then resets count to 2.
        /// </summary>
        public Counter(int count = 0, int minCount = 0, int maxCount = 1)
        {
            this.count = count;
            this.minCount = minCount;
            this.maxCount = maxCount;

            if(this.minCount > this.count)
                this.count = this.minCount;

            if (this.minCount > this.maxCount)
                this.maxCount = this.minCount + 1;

            if (this.count > this.maxCount)
                this.count = this.minCount;
        }

        public int get()
        {
            lock(lockObj)
            {
                return count;
            }
        }

        public int getNext()
        {
            lock(lockObj)
            {
                if(!firstIteration)
                {
                    firstIteration = true;
                    return count;
                }

                count++;

                // With the defaults (0, 0, 1), calls return 0, 1, 0, 1.
                if (count > maxCount)
                    count = minCount;

                return count;
            }
        }
    }
}
