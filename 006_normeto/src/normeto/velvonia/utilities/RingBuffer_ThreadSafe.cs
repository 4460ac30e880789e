using System;

namespace normeto.opti.utilities
{
    /// <summary>
    /// A fixed-size first-in first-out buffer. Enqueue on a full buffer drops the oldest item,
    /// so at most the newest capacity items are kept. Dequeue on an empty buffer gives default(T).
    /// </summary>
    public class RingBuffer_ThreadSafe<T>
    {
        private readonly object lockObj = new object();
        private readonly T[] buffer;
        private int head;
        private int count;

        public RingBuffer_ThreadSafe(uint capacity)
        {
            if (capacity < 1) capacity = 1;
            buffer = new T[capacity];
        }

        public void Enqueue(T item)
        {
            lock (lockObj)
            {
                int tail = (head + count) % buffer.Length;
                buffer[tail] = item;
                if (count < buffer.Length)
                    count++;
                else
                    head = (head + 1) % buffer.Length;
            }
        }

        public T Dequeue()
        {
            lock (lockObj)
            {
                if (count == 0) return default(T);
                T item = buffer[head];
                buffer[head] = default(T);
                head = (head + 1) % buffer.Length;
                count--;
                return item;
            }
        }

        public int GetLength()
        {
            lock (lockObj) return count;
        }

        public void Clear()
        {
            lock (lockObj)
            {
                Array.Clear(buffer, 0, buffer.Length);
                head = 0;
                count = 0;
            }
        }
    }
}
