/*
 * Wrappers over ManualResetEvent and AutoResetEvent that tolerate null and already-closed handles.
 * Each one checks SafeWaitHandle.IsClosed before touching the event and swallows any exception.
 * Reset and Set do nothing to other WaitHandle types, and Set returns false for them. WaitOne and
 * WaitAny treat a closed event as already signalled, so a waiter returns instead of blocking on a
 * handle that another thread has closed.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace VelteRix
{
    public static class NORMETOWaitHandle
    {
        public static void Reset(WaitHandle waitHandle)
        {
            if (waitHandle == null)
                return;
            try
            {
                if (waitHandle is ManualResetEvent)
                {
                    ManualResetEvent mre = (ManualResetEvent)waitHandle;
                    // A closed handle is left alone, because Reset on it would throw
                    // ObjectDisposedException.
                    if(mre.SafeWaitHandle != null && mre.SafeWaitHandle.IsClosed)
                        return;
                    mre.Reset();
                }
                else if (waitHandle is AutoResetEvent)
                {
                    AutoResetEvent are = (AutoResetEvent)waitHandle;
                    if (are.SafeWaitHandle != null && are.SafeWaitHandle.IsClosed)
                        return;
                    are.Reset();
                }
            }
            catch (Exception) { }
        }
        public static bool Set(WaitHandle waitHandle)
        {
            if (waitHandle == null)
                return false;
            try
            {
                if (waitHandle is ManualResetEvent)
                {
                    ManualResetEvent mre = (ManualResetEvent)waitHandle;
                    if (mre.SafeWaitHandle != null && mre.SafeWaitHandle.IsClosed)
                        return false;
                    // true is returned only after Set has been called; false means null, a closed
                    // handle, another handle type or an exception.
                    mre.Set();
                    return true;
                }
                else if (waitHandle is AutoResetEvent)
                {
                    AutoResetEvent are = (AutoResetEvent)waitHandle;
                    if (are.SafeWaitHandle != null && are.SafeWaitHandle.IsClosed)
                        return false;
                    are.Set();
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }
        public static bool WaitOne(WaitHandle waitHandle, int? millisecondsTimeout=null)
        {
            if (waitHandle == null)
                return false;
            try
            {
                if (waitHandle is ManualResetEvent)
                {
                    ManualResetEvent mre = (ManualResetEvent)waitHandle;
                    if (mre.SafeWaitHandle!=null && mre.SafeWaitHandle.IsClosed)
                        return true;
                }
                else if (waitHandle is AutoResetEvent)
                {
                    AutoResetEvent are = (AutoResetEvent)waitHandle;
                    if (are.SafeWaitHandle != null && are.SafeWaitHandle.IsClosed)
                        return true;
                }
                // A null or negative timeout waits with no limit, while 0 only tests the state and
                // returns at once.
                if (millisecondsTimeout != null && ((int)millisecondsTimeout) >= 0)
                    return waitHandle.WaitOne((int)millisecondsTimeout);
                else return waitHandle.WaitOne();
            }
            catch (Exception) { return false; }
        }
        public static int WaitAny(System.Collections.Generic.List<WaitHandle> list)
        {
            if (list == null || list.Count < 1)
                return -1;
            // Works on a copy so that removing null entries leaves the caller's list unchanged.
            var temp = new System.Collections.Generic.List<WaitHandle>(list);
            // Walking backwards means only later entries have been removed when entry i is
            // checked, so an i returned for a closed event is also its index in the caller's list.
            for (int i = temp.Count - 1; i >= 0; i--)
            {
                if (temp[i] == null)
                {
                    temp.RemoveAt(i);
                    continue;
                }
                else
                {
                    WaitHandle waitHandle = temp[i];
                    try
                    {
                        if (waitHandle is ManualResetEvent)
                        {
                            ManualResetEvent mre = (ManualResetEvent)waitHandle;
                            if (mre.SafeWaitHandle != null && mre.SafeWaitHandle.IsClosed)
                                return i;
                        }
                        else if (waitHandle is AutoResetEvent)
                        {
                            AutoResetEvent are = (AutoResetEvent)waitHandle;
                            if (are.SafeWaitHandle != null && are.SafeWaitHandle.IsClosed)
                                return i;
                        }
                    }
                    catch (Exception) { }
                }
            }
            // When every entry was null, nothing is waited on and -1 is returned.
            if (temp.Count < 1) return -1;
            try
            {
                int num = WaitHandle.WaitAny(temp.ToArray());
            }
            catch(Exception) { }
            return -1;
        }
    }
}
