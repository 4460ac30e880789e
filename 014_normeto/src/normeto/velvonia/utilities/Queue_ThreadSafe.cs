using VelteRix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Bounded FIFO that drops its oldest items once maxSize is reached. Every change to the queue
    /// and to count, count_incomplete and count_dequeued is made under lockObj. TotalQueuedCount is
    /// kept with Interlocked so it can be read without the lock.
    /// </summary>
    public class Queue_ThreadSafe<T>
    {
        private readonly object lockObj = new object();

        /// <summary>
        /// Exposed so callers can group several calls under the same lock.
        /// </summary>
        public object LockObj
        {
            get
            {
                return lockObj;
            }
        }

        private long count = 0;

        public long Count
        {
            get
            {
                lock (lockObj)
                {
                    return count;
                }
            }
        }

        private long count_incomplete = 0;

        public long Count_incomplete
        {
            get
            {
                return count_incomplete;
            }
        }

        private long totalQueuedCount = 0;

        public long TotalQueuedCount
        {
            get
            {
                return Interlocked.Read(ref totalQueuedCount);
            }
        }

        private long count_dequeued;

        private Queue<T> queue;
        private int? maxSize;

        private WaitHandle maxSizeWaitHandle;
        private int? maxSizeWait;

        //constructor
        public Queue_ThreadSafe()
        {
            queue = new Queue<T>();
        }

        /// <summary>
        /// A null, zero or negative maxSize leaves the queue unbounded.
        /// </summary>
        public Queue_ThreadSafe(int? maxSize) : this()
        {
            if (maxSize != null && maxSize > 0)
                this.maxSize = maxSize;
        }

        //This function decrements the count_incomplete member to track when activities are complete or still pending
        public void decrement_count_incomplete()
        {
            lock (lockObj)
            {
                if (count_incomplete > 0)
                    count_incomplete--;
            }
        }

        //This function does NOT do what you think. Specifically, it does not Set or Reset the MaxSizeWaitHandle. 
        //When the signal does or does not exist depends on the queue_size vs. maxSizeWait
        //It seems that there is no thread safe way to do this
        //I am leaving this function here so that if I ever do settle upon the right conditions to do signal resetting in a thread safe way, I can edit this so that people don't have to edit their
        //code. There code should be written to just always call this function at this time but it won't do anything. They will then get the benefit automatically if I do use it to actually
        //reset the waitHandles.
        //The only alternative is to implement the queue myself and manage the low level thread safety myself but that is way too much work and too bug prone IMO in relation to the benefit
        public WaitHandle setMaxQueueSizeWaitHandle(int maxSizeWait)
        {
            return null;
        }

        //if maxSizeWait is negative, the handle is set immediately
        public void setMaxQueueSizeWaitHandle(int maxSizeWait, ref WaitHandle maxSizeWaitHandle)
        {
            //if the new condition is -1, set the event reset immediately
            if (maxSizeWait < 0)
            {
                // A negative limit leaves maxSizeWait as it was, so a limit from an earlier call
                // still resets the handle on later enqueues.
                lock (lockObj)
                {
                    if (this.maxSizeWaitHandle == null)
                        this.maxSizeWaitHandle = new ManualResetEvent(true);
                    else
                        NORMETOWaitHandle.Set(this.maxSizeWaitHandle);
                }
            }
            else
            {
                lock (lockObj)
                {
                    this.maxSizeWait = maxSizeWait;

                    // Reset only above the limit and set at or below it. Afterwards Enqueue resets
                    // only above the limit and Dequeue sets only below it, so at exactly the limit
                    // the handle keeps its last state. With limit 10 and 10 items it stays as it
                    // was.
                    if (queue.Count > this.maxSizeWait)
                    {
                        //allow for waiting until queue is below limit
                        if (this.maxSizeWaitHandle == null)
                            this.maxSizeWaitHandle = new ManualResetEvent(false);
                        else
                            NORMETOWaitHandle.Reset(this.maxSizeWaitHandle);
                    }
                    else
                    {
                        //if queue count is below limit, return a wait handle that will immediately fire so as not to block anything
                        if (this.maxSizeWaitHandle == null)
                            this.maxSizeWaitHandle = new ManualResetEvent(true);
                        else
                            NORMETOWaitHandle.Set(this.maxSizeWaitHandle);
                    }
                }
            }

            // The field is created once and then reused, so every caller receives the same
            // ManualResetEvent.
            maxSizeWaitHandle = this.maxSizeWaitHandle;
        }

        //try to chunk inserts in order to be more performant instead of frequent single enqueues
        public void Enqueue(T item)
        {
            //simple anti-poison control
            bool skipItem = item == null || item.Equals(default(T));
            // Checked before locking because it reads only the argument. Nulls and defaults are
            // dropped, so for long a 0 is never queued.
            if (skipItem)
                return;

            lock (lockObj)
            {
                //make sure there is enough room
                bool dequeueExcess = maxSize != null && queue.Count >= maxSize;
                // Oldest items are evicted until one slot is free. With maxSize 5 and 5 queued,
                // one is dropped first. Evicted items count as dequeued but stay in
                // count_incomplete.
                if (dequeueExcess)
                {
                    //dequeue made room for new item
                    do
                    {
                        T itemDQ = queue.Dequeue();
                        bool skipItemDQ = itemDQ == null || itemDQ.Equals(default(T));
                        if (skipItemDQ)
                            continue;

                        count--;
                        count_dequeued++;
                    }
                    while (queue.Count >= maxSize.Value);
                }

                //enqueue the new item
                count++;
                count_incomplete++;
                // Interlocked lets TotalQueuedCount read the running total without taking lockObj.
                // Clear never resets it.
                Interlocked.Increment(ref totalQueuedCount);
                queue.Enqueue(item);

                //if maxQueueSize is defined, and adding this item put the queue over the limit, reset the signal
                bool resetMaxSizeSignal = maxSizeWaitHandle != null && maxSizeWait != null && queue.Count > maxSizeWait.Value;
                if (resetMaxSizeSignal)
                {
                    NORMETOWaitHandle.Reset(maxSizeWaitHandle);
                }
            }
        }

        public void Enqueue(List<T> itemList)
        {
            bool skipList = itemList == null || itemList.Count < 1;
            if (skipList)
                return;

            lock (lockObj)
            {
                //make sure there is enough room
                bool dequeueExcess = maxSize != null && queue.Count >= maxSize;
                // Evicts until the batch fits or the queue is empty. With maxSize 5, 5 queued and
                // a batch of 3, eviction leaves 2, and the batch brings it back to 5.
                if (dequeueExcess)
                {
                    //dequeue made room for new item
                    do
                    {
                        T itemDQ = queue.Dequeue();
                        bool skipItemDQ = itemDQ == null || itemDQ.Equals(default(T));
                        if (skipItemDQ)
                            continue;

                        count--;
                        count_dequeued++;
                    }
                    while (queue.Count > 0 && queue.Count + itemList.Count - 1 >= maxSize.Value);
                }

                //enqueue items on queue
                foreach (T item in itemList)
                {
                    //just to be safe, double check for jobs added in first time
                    bool skipItem = item == null || item.Equals(default(T));
                    if (skipItem)
                        continue;

                    count++;
                    count_incomplete++;
                    Interlocked.Increment(ref totalQueuedCount);
                    queue.Enqueue(item);
                }

                //if maxQueueSize is defined, and adding this item put the queue over the limit, reset the signal
                bool resetMaxSizeSignal = maxSizeWaitHandle != null && maxSizeWait != null && queue.Count > maxSizeWait.Value;
                if (resetMaxSizeSignal)
                {
                    NORMETOWaitHandle.Reset(maxSizeWaitHandle);
                }
            }
        }

        public T Dequeue()
        {
            T item = default(T);

            //might be chance for overlap with count for peek. don't want count to go negative
            lock (lockObj)
            {
                // Returns default(T) when empty. Since defaults are never queued, that result
                // means nothing was taken.
                if (queue.Count > 0)
                {
                    item = queue.Dequeue();
                    bool skipItem = item == null || item.Equals(default(T));
                    if (!skipItem)
                    {
                        count--;
                        count_dequeued++;
                    }
                }

                //if maxQueueSize is defined, and removing this job put the queue under the limit, fire the signal
                bool fireMaxSizeSignal = maxSizeWaitHandle != null && maxSizeWait != null && queue.Count < maxSizeWait.Value;
                if (fireMaxSizeSignal)
                {
                    NORMETOWaitHandle.Set(maxSizeWaitHandle);
                }
            }

            return item;
        }

        public T Peek()
        {
            T item = default(T);
            lock (lockObj)
            {
                if (queue.Count > 0)
                {
                    item = queue.Peek();
                }
            }
            return item;
        }

        public List<T> DequeueAll()
        {
            List<T> list = new List<T>();
            lock (lockObj)
            {
                while (queue.Count > 0)
                {
                    T item = queue.Dequeue();
                    bool skipItem = item == null || item.Equals(default(T));
                    if (skipItem)
                        continue;

                    count--;
                    count_dequeued++;

                    list.Add(item);
                }

                //if maxQueueSize is defined, and removing this job put the queue under the limit, fire the signal
                bool fireMaxSizeSignal = maxSizeWaitHandle != null && maxSizeWait != null && queue.Count < maxSizeWait.Value;
                if (fireMaxSizeSignal)
                {
                    NORMETOWaitHandle.Set(maxSizeWaitHandle);
                }
            }

            return list;
        }

        public List<T> getList()
        {
            lock (lockObj)
            {
                // Empty gives null here, whereas DequeueAll gives an empty list.
                if (queue.Count < 1)
                    return null;

                return queue.ToList();
            }
        }

        public void Clear()
        {
            lock (lockObj)
            {
                queue.Clear();
                count = 0;
                count_incomplete = 0;

                //if maxQueueSize is defined, and removing this job put the queue under the limit, fire the signal
                bool fireMaxSizeSignal = maxSizeWaitHandle != null && maxSizeWait != null && queue.Count < maxSizeWait.Value;
                if (fireMaxSizeSignal)
                {
                    NORMETOWaitHandle.Set(maxSizeWaitHandle);
                }
            }
        }

        /// <summary>
        /// Works only when T is long, because the unboxing cast below throws InvalidCastException
        /// for any other type.
        /// </summary>
        public long getAverageValue_long()
        {
            if (Count < 1)
                return 0;

            T[] arr = null;

            lock (lockObj)
            {
                arr = queue.ToArray();
            }

            // Count takes the lock separately from the copy, so the snapshot may already be empty.
            // Dividing by the snapshot's length keeps the average consistent with what was copied.
            if (arr == null || arr.Length < 1)
                return 0;

            List<long> list = new List<long>();
            foreach (T item in arr)
                list.Add((long)(object)item);

            long sum = 0;
            foreach (long item in list)
                sum += item;

            // Integer division truncates: 10, 20 and 35 average to 65 / 3 = 21. A negative average
            // is reported as 0.
            long avg = sum / arr.Length;
            if (avg < 0)
                return 0;

            return avg;
        }
    }
}
