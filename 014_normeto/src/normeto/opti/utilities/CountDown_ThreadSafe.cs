/*
 * Count-down latch: Add raises and Signal lowers a counter under one lock, with decrement set on
 * every Signal and done set once the count drops below 1. Wait and WaitDecrement block on these
 * events, and Dispose sets both before disposing them. A closed event counts as signalled in
 * NORMETOWaitHandle.WaitOne, so waiters are released.
 */
using System;
using System.Threading;
using VelteRix;

namespace normeto.opti.utilities
{
    // count down latch
    public class CountDown_ThreadSafe : IDisposable
    {
        private readonly ManualResetEvent decrement;
        public readonly ManualResetEvent done;
        private long current;
        public object LockObj { get { return lockObj; } }
        public long Current { get { return Interlocked.Read(ref current); } }

        private readonly object lockObj = new object();

        public CountDown_ThreadSafe(int current)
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

                // Example: starting at 2, the second Signal brings the count to 0 and sets done;
                // starting at 0, done waits for the first Signal.
                if (Interlocked.Decrement(ref current) < 1)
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
            lock (lockObj)
            {
                NORMETOWaitHandle.Set(decrement);
                NORMETOWaitHandle.Dispose(decrement);
                NORMETOWaitHandle.Set(done);
                NORMETOWaitHandle.Dispose(done);
            }
        }
    }
}
