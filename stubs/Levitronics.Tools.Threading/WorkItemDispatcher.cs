// Stand-in for Levitronics.Tools.Threading.WorkItemDispatcher: runs queued work items on the
// .NET thread pool; WaitOne blocks until every item queued so far has finished.
using System.Threading;

namespace Levitronics.Tools.Threading
{
    public class WorkItemDispatcher
    {
        private readonly object lockObj = new object();
        private int pending;

        public bool QueueUserWorkItem(WaitCallback callback, object state)
        {
            lock (lockObj) pending++;
            return ThreadPool.QueueUserWorkItem(s =>
            {
                try { callback(s); }
                finally
                {
                    lock (lockObj)
                    {
                        pending--;
                        if (pending == 0) Monitor.PulseAll(lockObj);
                    }
                }
            }, state);
        }

        public bool WaitOne()
        {
            lock (lockObj)
            {
                while (pending > 0) Monitor.Wait(lockObj);
            }
            return true;
        }
    }
}
