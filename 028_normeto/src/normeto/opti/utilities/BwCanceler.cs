/*
 * Cancels a shared set of wrapped workers from a background worker of its own, then reports when
 * they have all finished. startCancel starts a NorroZo. While holding the caller's lock object,
 * its work asks every BwWrapper in the list to cancel and gathers their completion wait handles.
 * After releasing the lock it blocks until all those handles are signaled. When that work ends,
 * the completion handler raises the supplied event with the close flag given at construction.
 * UIHelper holds static helpers that run a delegate on a Windows Forms control's thread or on a
 * WPF dispatcher, either queued or waited for.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace normeto.opti.utilities
{
    public class BwCanceler
    {
        public List<BwWrapper> bwWrapList = null;
        /// <summary>
        /// Supplied by the caller, so while the list is walked for cancellation, other code that
        /// locks the same object cannot change it.
        /// </summary>
        private object lockObj;

        public EventHandler<BwCancelerEventArgs> eh;
        public bool close = false;

        /// <summary>
        /// Created by startCancel; each call replaces it with a new worker.
        /// </summary>
        public NorroZo cancelBw = null;

        public BwCanceler(List<BwWrapper> bwWrapList, object lockObj, EventHandler<BwCancelerEventArgs> eh, bool close)
        {
            this.bwWrapList = bwWrapList;
            this.lockObj = lockObj;
            this.eh = eh;
            this.close = close; //for subsequent close()
        }

        public void startCancel()
        {
            cancelBw = new NorroZo();
            cancelBw.DoWork += cancelBw_DoWork;
            cancelBw.RunWorkerCompleted += cancelBw_RunWorkerCompleted;
            // Returns at once; the cancel-and-wait runs on a thread-pool thread and the completion
            // handler fires afterwards.
            cancelBw.RunWorkerAsync();
        }

        private void cancelBw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                List<WaitHandle> whList = null;
                WaitHandle[] whArr;

                lock (lockObj)
                {
                    // A missing or empty list returns early, but RunWorkerCompleted still fires,
                    // so the event is raised even when nothing was cancelled.
                    if (!ValneVo.NotNullOrEmpty(bwWrapList)) return;
                    foreach (BwWrapper bwWrap in bwWrapList)
                    {
                        // Each wrapper's handle is gathered in the same pass that requests its
                        // cancellation.
                        ValneVo.Add(ref whList, bwWrap.CompleteWaitHandle);
                        bwWrap.cancel();
                    }
                }
                whArr = ValneVo.ToArray(whList);
                // The wait happens after the lock is released, so code that takes the same lock
                // while finishing is not held up by this thread; it blocks with no timeout until
                // every handle is signaled.
                if (NORMETOArray.NotNullOrEmpty(whArr)) WaitHandle.WaitAll(whArr);

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the work ends normally and the
                // completion handler still raises the event.
                NORMETOLog.printToLog("cancelBw_DoWork:Exception:" + ex.Message.ToString(), Color.DarkRed);
            }
        }

        private void cancelBw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // BackgroundWorker raises this on the thread that started the worker when that
                // thread has a synchronization context, such as a UI thread. The close value is
                // passed through unchanged for the listener to act on.
                if (eh != null) eh.Invoke(this, new BwCancelerEventArgs(close));
            }
            catch (Exception ex)
            {
                NORMETOLog.printToLog("cancelBw_RunWorkerCompleted:Exception:" + ex.Message.ToString(), Color.DarkRed);
            }
        }
    }

    public class BwCancelerEventArgs : EventArgs
    {
        public bool close;
        public BwCancelerEventArgs()
        { }
        public BwCancelerEventArgs(bool close) : this()
        {
            this.close = close;
        }
    }

    public static class UIHelper
    {
        public static void UIThreadInvoke(System.Windows.Forms.Control control, System.Windows.Forms.MethodInvoker code)
        {
            // BeginInvoke queues the code on the control's thread and returns without waiting,
            // even when the caller is already on that thread.
            control.BeginInvoke(code);
        }

        public static void UIThreadInvokeSync(System.Windows.Forms.Control control, System.Windows.Forms.MethodInvoker code)
        {
            // Runs the code inline when already on the control's thread; otherwise Invoke blocks
            // until the UI thread has run it.
            if (control.InvokeRequired) {
                control.Invoke(code);
            } else code.Invoke();
        }

        /// <summary>
        /// When set, this overrides the WPF application's dispatcher; when null, the getter falls
        /// back to Application.Current.
        /// </summary>
        private static System.Windows.Threading.Dispatcher mainThreadDispatcher;
        /// <summary>
        /// The WPF dispatcher of the UI thread: the one set here, else the WPF application's.
        /// </summary>
        public static System.Windows.Threading.Dispatcher MainThreadDispatcher
        {
            get
            {
                if (mainThreadDispatcher != null) return mainThreadDispatcher;
                return System.Windows.Application.Current != null ? System.Windows.Application.Current.Dispatcher : null;
            }
            set { mainThreadDispatcher = value; }
        }

        /// <summary>
        /// Queues the code on the dispatcher's thread and returns at once. Without a dispatcher
        /// the code runs here.
        /// </summary>
        public static void UIThreadInvoke_WPF(System.Windows.Threading.Dispatcher dispatcher, Action code)
        {
            if (dispatcher == null) code();
            else dispatcher.BeginInvoke(code);
        }

        /// <summary>
        /// Runs the code on the dispatcher's thread and waits for it (inline when already there).
        /// </summary>
        public static void UIThreadInvokeSync_WPF(System.Windows.Threading.Dispatcher dispatcher, Action code)
        {
            if (dispatcher == null || dispatcher.CheckAccess()) code();
            else dispatcher.Invoke(code);
        }
    }

}
