/*
 * Wraps a Queue<T> so every operation runs under one lock, letting several threads enqueue and
 * drain it safely.
 */
#region

using System.Collections.Generic;

#endregion

namespace normeto.opti.utilities
{
    public class Queue_ThreadSafe<T>
    {
        private readonly object lockObj = new object();

        private Queue<T> queue;

        public Queue_ThreadSafe()
        {
            queue = new Queue<T>();
        }

        public int Count()
        {
            var count = 0;
            lock (lockObj)
            {
                count = queue.Count;
            }
            return count;
        }

        public void Enqueue(T item)
        {
            lock (lockObj)
            {
                queue.Enqueue(item);
            }
        }

        /// <summary>
        /// A null or empty list is ignored; otherwise all items are enqueued under a single lock,
        /// so they stay contiguous in the queue.
        /// </summary>
        public void Enqueue(List<T> itemList)
        {
            if (!ValneVo.NotNullOrEmpty(itemList)) return;
            lock (lockObj)
            {
                foreach (var item in itemList) queue.Enqueue(item);
            }
        }

        /// <summary>
        /// Throws when the queue is empty, as Queue&lt;T&gt;.Dequeue does.
        /// </summary>
        public T Dequeue()
        {
            var item = default(T);
            lock (lockObj)
            {
                item = queue.Dequeue();
            }
            return item;
        }

        /// <summary>
        /// Empties the queue atomically in FIFO order; returns an empty list, never null, when
        /// there is nothing queued.
        /// </summary>
        public List<T> DequeueAll()
        {
            var list = new List<T>();
            lock (lockObj)
            {
                while (queue.Count > 0) list.Add(queue.Dequeue());
            }
            return list;
        }
    }
}
