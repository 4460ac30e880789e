/*
 * Holds the state for one unit of work: how it runs, its thread, argument, task queue and a pair
 * of cancellation flags. Wrappers can link to a parent, and cancellation checks walk up that
 * chain, so cancelling an ancestor counts as cancelling each wrapper below it.
 */
using System;
using System.Threading;

namespace normeto.opti.utilities
{
public class ThreadWrapper : IDisposable
{
    public enum Type
    {
        Synchronous,
        Asynchronous,
        bw,
        threadObj,
        pool
    }
    public enum QueueType
    {
        Queue,
        RingBuffer,
        ListThreadSafe,
        /// <summary>
        /// Shares the value of ListThreadSafe, so the two names compare equal and cannot be
        /// separate cases in one switch.
        /// </summary>
        Queue_ThreadSafe = ListThreadSafe,
        CALLING_THREAD
    }

    public Type type;

    public ThreadWrapper parentThreadBwWrap;

    public long id;

    public bool started;
    bool     canceled;
    bool     canceledByUser;

    public WaitHandle cancelWaitHandle;
    public WaitHandle waitForResult_waitHandle;
    public CountDown_ThreadSafe countDown;

    public Thread thread;

    public object argument;

    public QueueType queueType;
    public Queue_Custom<TaskQueueItem> taskQueue;
    public List_ThreadSafe<TaskQueueItem> taskListThreadSafe;

    public object signalEnqueue_lockObj;

    public object parent;


    // ----------------------------------

    public ThreadWrapper(Type type)
    {
        this.type = type;
    }

    public ThreadWrapper(Type type, CountDown_ThreadSafe countDown)
    {
        this.type = type;
        this.countDown = countDown;
    }

    public static bool cancelled(ThreadWrapper bwWrap)
    {
        bool byUser = false;
        return cancelled(bwWrap, out byUser);
    }

    /// <summary>
    /// Recurses through parentThreadBwWrap before reading this wrapper's own flags, and a null
    /// wrapper ends the recursion as not cancelled. Example: parent cancelled by the user, child
    /// not cancelled, gives true with byUser true.
    /// </summary>
    public static bool cancelled(ThreadWrapper bwWrap, out bool byUser)
    {
        byUser = false;

        if (bwWrap == null)
            return false;


        bool parentCancelledByUser = false;
        if (cancelled(bwWrap.parentThreadBwWrap, out parentCancelledByUser) == true)
        {
            byUser = parentCancelledByUser;
            return true;
        }


        byUser = bwWrap.canceled && bwWrap.canceledByUser;
        return bwWrap.canceled;
    }

    public bool cancelled()
    {
        return cancelled(this);
    }

    public bool cancelledByUser()
    {
        return cancelledByUser(this);
    }

    /// <summary>
    /// Any cancelled ancestor makes this return true without reading that ancestor's by-user flag.
    /// Otherwise both of this wrapper's own flags must be set.
    /// </summary>
    public static bool cancelledByUser(ThreadWrapper bwWrap)
    {
        bool parentCancelledByUser = false;

        if (bwWrap == null)
            return false;


        bool cancelled = ThreadWrapper.cancelled(bwWrap.parentThreadBwWrap, out parentCancelledByUser);
        if (cancelled == true)
        {
            return true;
        }
        else
        {
            return bwWrap.canceled && bwWrap.canceledByUser;
        }
    }

    public static void cancel(ThreadWrapper bwWrap, bool byUser = false)
    {
        if (bwWrap == null)
            return;

        bwWrap.cancel(byUser);
    }

    /// <summary>
    /// The wait handle is signalled before the flags are written. canceledByUser is overwritten on
    /// each call, so cancel(false) after cancel(true) leaves the wrapper cancelled but not by the
    /// user.
    /// </summary>
    public void cancel(bool byUser = false)
    {
        VelteRix.NORMETOWaitHandle.Set(cancelWaitHandle);

        canceled       = true;
        canceledByUser =             byUser;
    }

    /// <summary>
    /// Only drops references: the handle is not set or closed, and the thread is not stopped.
    /// </summary>
    public void Dispose()
    {
        parentThreadBwWrap = null;

        cancelWaitHandle = null;

        countDown = null;

        thread = null;
    }
}
}
