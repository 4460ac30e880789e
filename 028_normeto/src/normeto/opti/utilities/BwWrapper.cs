/*
 * Holds the state of one unit of background work so it can be cancelled and waited on. A wrapper
 * records its kind, an optional parent wrapper, and the NorroZo or Thread doing the work. It also
 * keeps that work's event arguments, an id and a completion wait handle supplied at construction.
 * cancelled walks up the parent chain, so cancelling an ancestor makes every descendant report
 * cancelled. Property access goes through a private per-instance lock.
 */
using System;
using System.Threading;
using System.ComponentModel;

namespace normeto.opti.utilities
{
    public class BwWrapper
    {
        private readonly object lockObj = new object();
        public Type type;
        public enum Type { Synchronous, Thread, BackgroundWorker }
        private BwWrapper parentThreadBwWrap;
        public string name;
        private long id;

        private bool canceled;
        private bool started;

        /// <summary>
        /// Fixed at construction and never reassigned, so its getter takes no lock.
        /// </summary>
        private WaitHandle completeWaitHandle;

        private Thread thread;
        
        private NorroZo bw;
        private DoWorkEventArgs doWorkEventArgs;
        private RunWorkerCompletedEventArgs runWorkerCompletedEventArgs;

        public WaitHandle CompleteWaitHandle
        {
            get { return completeWaitHandle; }
        }

        public bool Started
        {
            get { lock (lockObj) { return started; } }
            set { lock (lockObj) { started = value; } }
        }
            
        public BwWrapper ParentThreadBwWrap
        {
            get { lock (lockObj) { return parentThreadBwWrap; } }
            set { lock (lockObj) { parentThreadBwWrap = value; } }
        }
        public Thread ThreadProp
        {
            get { lock (lockObj) { return thread; } }
            set { lock (lockObj) { thread = value; } }
        }
        public NorroZo Bw 
        {
            get { lock (lockObj) { return bw; } }
            set { lock (lockObj) { bw = value; } }
        }

        public DoWorkEventArgs DoWorkEventArgsProp
        {
            get { lock (lockObj) { return doWorkEventArgs; } }
            set { lock (lockObj) { doWorkEventArgs = value; } }
        }

        public RunWorkerCompletedEventArgs RunWorkerCompletedEventArgs
        {
            get { lock (lockObj) { return runWorkerCompletedEventArgs; } }
            set { lock (lockObj) { runWorkerCompletedEventArgs = value; } }
        }

        public long Id
        {
            get { lock (lockObj) { return id; } }
            set { lock (lockObj) { id = value; } }
        }

        public BwWrapper(Type type, WaitHandle completeWaitHandle)
        {
            this.type = type;
            this.completeWaitHandle = completeWaitHandle;
        }

        /// <summary>
        /// Constructor for a worker nested under another wrapper; the parent link is what lets
        /// cancelled see an ancestor's cancellation.
        /// </summary>
        public BwWrapper(BwWrapper parentThreadBwWrap, NorroZo bw, WaitHandle completeWaitHandle)
        {
            type = Type.BackgroundWorker;
            this.parentThreadBwWrap = parentThreadBwWrap;
            this.bw = bw;
            this.completeWaitHandle = completeWaitHandle;
        }

        /// <summary>
        /// True only once a worker is attached, either here in the constructor or later through Bw.
        /// </summary>
        public static bool ready(BwWrapper bwWrap)
        {
            return bwWrap != null && bwWrap.Bw != null;
        }

        public static bool cancelled(BwWrapper bwWrap)
        {
            if (bwWrap == null) return false;

            // Recurses up the parent chain first, and a null parent ends the recursion with false.
            // Example: child C has parent P and P is cancelled, so cancelled(C) is true even
            // though C's own flag and worker are untouched.
            bool val =cancelled(bwWrap.parentThreadBwWrap);
            if (val) return true;

            // && binds tighter than ||, so this reads as "the worker exists and has a pending
            // cancel" or "the local flag is set". The flag covers wrappers with no worker, such as
            // Thread or Synchronous ones.
            val = bwWrap.Bw != null && bwWrap.Bw.CancellationPending || bwWrap.canceled;
            return val;
        }

        public static void cancel(BwWrapper bwWrap)
        {
            if (bwWrap == null) return;
            bwWrap.cancel();
        }

        public void cancel()
        {
            // The flag is set before the worker is touched, so cancelled reports true even for
            // wrappers that have no worker.
            canceled = true;
            if (Bw != null) Bw.CancelAsync();
        }
    }
}
