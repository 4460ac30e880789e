/*
 * Contract for a disposable pool that queues a WaitCallback together with its state object.
 */
using System.Threading;
using System;

namespace GaldeRel
{
    interface IThreadPool : IDisposable
    {
        void QueueUserWorkItem(WaitCallback work, Object obj);
    }
}
