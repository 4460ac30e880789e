/*
 * Wraps a Queue<T> behind one private lock: null and default items are skipped, the oldest entries
 * are dropped once an optional maxSize is reached, and counts of held, incomplete and total queued
 * items are kept. An optional ManualResetEvent from setMaxQueueSizeWaitHandle is passed to
 * NORMETOWaitHandle.Reset when an enqueue leaves more than maxSizeWait items, and to
 * NORMETOWaitHandle.Set when a dequeue or clear leaves fewer, so producers can wait for room.
 * Every queue access happens inside lock (lockObj).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteRix
{
    public class Queue_ThreadSafe<T>
    {
        Queue<T> queue;
        int? maxSize;
        System.Threading.WaitHandle maxSizeWaitHandle;
        int? maxSizeWait;
        long count_dequeued;
        private readonly object lockObj = new object();
        /// <summary>
        /// Lets callers hold the same lock across several calls, such as Peek then Dequeue; the
        /// lock is reentrant, so the methods still work inside it.
        /// </summary>
        public object LockObj { get { return lockObj; } }
        public long Count { get { lock (lockObj) { return count; }; } }
        public long Count_incomplete { get { return count_incomplete; } }
        public long TotalQueuedCount { get { return System.Threading.Interlocked.Read(ref totalQueuedCount); } }
        private long count = 0;
        /// <summary>
        /// Raised by each accepted enqueue, lowered only by decrement_count_incomplete (never below
        /// 0) and zeroed by Clear; dequeues leave it unchanged.
        /// </summary>
        private long count_incomplete = 0;
        private long totalQueuedCount = 0;

        public Queue_ThreadSafe()
            : base()
        {
            queue = new Queue<T>();
        }
        public Queue_ThreadSafe(int? maxSize)
            : this()
        {
            if (maxSize != null && maxSize.Value > 0) this.maxSize = maxSize;
        }
        public void decrement_count_incomplete()
        {
            lock (lockObj)
            {
                if (count_incomplete > 0) count_incomplete--;
            }
        }
        public System.Threading.WaitHandle setMaxQueueSizeWaitHandle(int maxSizeWait)
        {
            return null;
        }
        /// <summary>
        /// A negative maxSizeWait creates or sets the handle and keeps the stored threshold;
        /// otherwise the threshold is stored and the handle starts unsignaled if more items are
        /// already held.
        /// </summary>
        public void setMaxQueueSizeWaitHandle(int maxSizeWait, ref System.Threading.WaitHandle maxSizeWaitHandle)
        {
            if (maxSizeWait < 0)
            {
                lock (lockObj)
                {
                    if (this.maxSizeWaitHandle == null) this.maxSizeWaitHandle = new System.Threading.ManualResetEvent(true);
                    else NORMETOWaitHandle.Set(this.maxSizeWaitHandle);
                }
            }
            else
            {
                lock (lockObj)
                {
                    this.maxSizeWait = maxSizeWait;
                    if (queue.Count > maxSizeWait)
                    {
                        if (this.maxSizeWaitHandle == null) this.maxSizeWaitHandle = new System.Threading.ManualResetEvent(false);
                        else NORMETOWaitHandle.Reset(this.maxSizeWaitHandle);
                    }
                    else
                    {
                        if (this.maxSizeWaitHandle == null) this.maxSizeWaitHandle = new System.Threading.ManualResetEvent(true);
                        else NORMETOWaitHandle.Set(this.maxSizeWaitHandle);
                    }
                }
            }
            // Copied to the ref parameter after the lock is released, handing the caller the
            // handle to wait on.
            maxSizeWaitHandle = this.maxSizeWaitHandle;
        }

        public void Enqueue(T item)
        {
            // Checked before locking since it needs no shared state; for value types default
            // counts as empty, so 0 is dropped for long.
            if (item == null || item.Equals(default(T))) return;
            lock (lockObj)
            {
                // With maxSize 3 and three items held, one is dequeued, the count falls to 2, the
                // loop stops, and the new item restores 3.
                if (maxSize != null && queue.Count >= maxSize.Value)
                {
                    T overflowItem;
                    do
                    {
                        overflowItem = queue.Dequeue();
                        if (overflowItem == null || overflowItem.Equals(default(T))) continue;
                        count--;
                        count_dequeued++;
                    } while (queue.Count >= maxSize.Value);
                }
                count++;
                count_incomplete++;
                System.Threading.Interlocked.Increment(ref totalQueuedCount);
                queue.Enqueue(item);
                // Strictly greater: with maxSizeWait 10 the handle is reset only once an 11th item
                // is held.
                if (maxSizeWaitHandle != null && maxSizeWait != null && queue.Count > maxSizeWait.Value)
                {
                    NORMETOWaitHandle.Reset(maxSizeWaitHandle);
                }
            }
        }
        public void Enqueue(List<T> itemList)
        {
            if (itemList == null || itemList.Count < 1) return;
            lock (lockObj)
            {
                if (maxSize != null && queue.Count >= maxSize.Value)
                {
                    T overflowItem;
                    do
                    {
                        overflowItem = queue.Dequeue();
                        if (overflowItem == null || overflowItem.Equals(default(T))) continue;
                        count--;
                        count_dequeued++;
                    } while (queue.Count > 0 && queue.Count + itemList.Count - 1 >= maxSize.Value);
                }
                foreach (T item in itemList)
                {
                    if (item == null || item.Equals(default(T))) continue;
                    count++;
                    count_incomplete++;
                    System.Threading.Interlocked.Increment(ref totalQueuedCount);
                    queue.Enqueue(item);
                }
                if (maxSizeWaitHandle != null && maxSizeWait != null && queue.Count > maxSizeWait.Value)
                {
                    NORMETOWaitHandle.Reset(maxSizeWaitHandle);
                }
            }
        }
        public T Dequeue()
        {
            // An empty queue returns default(T); since Enqueue rejects default items, that result
            // always means empty.
            T item = default(T);
            lock (lockObj)
            {
                if (queue.Count > 0)
                {
                    item = queue.Dequeue();
                    if (item != null && !item.Equals(default(T)))
                    {
                        count--;
                        count_dequeued++;
                    }
                }
                // Strictly less, so at exactly maxSizeWait items the handle keeps its state; with
                // 10, it is set once 9 or fewer remain.
                if (maxSizeWaitHandle != null && maxSizeWait != null && queue.Count < maxSizeWait.Value)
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
                    if (item == null || item.Equals(default(T))) continue;
                    count--;
                    count_dequeued++;
                    list.Add(item);
                }
                if (maxSizeWaitHandle != null && maxSizeWait != null && queue.Count < maxSizeWait.Value)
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
                // Null rather than an empty list; otherwise a copy taken under the lock.
                if (queue.Count < 1) return null;
                return queue.ToList<T>();
            }
        }
        public void Clear()
        {
            lock (lockObj)
            {
                queue.Clear();
                count = 0;
                count_incomplete = 0;
                // queue.Count is 0 here, so the handle is set whenever maxSizeWait is positive;
                // count_dequeued and totalQueuedCount are kept.
                if (maxSizeWaitHandle != null && maxSizeWait != null && queue.Count < maxSizeWait.Value) NORMETOWaitHandle.Set(maxSizeWaitHandle);
            }
        }
        public long getAverageValue_long()
        {
            // Count takes its own lock before the snapshot, so the queue may empty in between; the
            // arr length check below covers that.
            if (Count < 1) return 0;
            T[] arr = null;
            lock (lockObj)
            {
                arr = queue.ToArray();
            }
            if (arr == null || arr.Length < 1) return 0;
            List<long> list = new List<long>();
            // The unboxing cast succeeds only when T is long; any other T throws
            // InvalidCastException.
            foreach (T item in arr) list.Add((long)(object)item);
            long total = 0;
            foreach (long num in list)
                total += num;
            // Integer division truncates: items 1 and 2 give 1. A negative mean is returned as 0.
            long val = total / arr.Length;
            if (val < 0) return 0;
            return val;
        }
    }
}
