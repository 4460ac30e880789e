/*
 * Tracks a running count. Add raises it and Signal lowers it under one lock, setting the decrement
 * event on every Signal and the done event when the count reaches zero. Wait and WaitDecrement
 * pass the done and decrement events to NORMETOWaitHandle.WaitOne.
 */
using System;
using System.Threading;

using VelteRix;

namespace normeto.opti.utilities
{
    public class CountDown : IDisposable
    {
        /// <summary>
        /// Add and Signal both lock on this object, and LockObj exposes it.
        /// </summary>
        private readonly object lockObj = new object();
        public object LockObj { get { return lockObj; } }

        private readonly ManualResetEvent decrement;
        private readonly ManualResetEvent done;

        private long current;
        public long Current { get { return Interlocked.Read(ref current); } }

        /// <summary>
        /// Both events start unset. With a start count of 0, done stays unset until an Add and then
        /// a Signal bring the count back to zero.
        /// </summary>
        public CountDown(int current)
        {
            this.current = current;
            this.decrement = new ManualResetEvent(false);
            this.done = new ManualResetEvent(false);
        }

        public void Add()
        {
            lock (lockObj)
            {
                Interlocked.Increment(ref current);
            }
        }

        public void Signal()
        {
            lock (lockObj)
            {
                NORMETOWaitHandle.Set(decrement);
                // Only the decrement that lands exactly on zero sets done. From 2, two Signal
                // calls give 1 and then 0.
                if (Interlocked.Decrement(ref current) == 0)
                    NORMETOWaitHandle.Set(done);
            }
        }

        public void Wait()
        {
            NORMETOWaitHandle.WaitOne(done);
        }

        public void WaitDecrement()
        {
            NORMETOWaitHandle.WaitOne(decrement);
        }

        public void Dispose()
        {
            NORMETOWaitHandle.Dispose(decrement);
            NORMETOWaitHandle.Dispose(done);
        }
    }
}
