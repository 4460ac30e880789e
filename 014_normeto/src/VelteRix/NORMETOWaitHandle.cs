/*
 * Wrappers around WaitHandle that swallow exceptions and treat a closed ManualResetEvent or
 * AutoResetEvent as already finished. Reset and Set act only on those two event types, while
 * WaitOne, WaitAny and WaitAll check for closed events first so a disposed event releases a waiter
 * instead of throwing. Dispose sets the event before closing it, so threads blocked in these waits
 * wake up. Failures come back as false, -1 or a silent return rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace VelteRix
{
    public static class NORMETOWaitHandle
    {
        /// <summary>
        /// Other WaitHandle types such as a Mutex or Semaphore are ignored, closed events are
        /// skipped and any exception is discarded.
        /// </summary>
        public static void Reset(WaitHandle waitHandle)
        {
            if (waitHandle == null)
                return;

            try
            {
                if (waitHandle is ManualResetEvent)
                {
                    ManualResetEvent mre = (ManualResetEvent)waitHandle;
                    if (mre.SafeWaitHandle != null && mre.SafeWaitHandle.IsClosed)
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
            catch (Exception /*ex*/)
            { }
        }

        /// <summary>
        /// True only when one of the two event types was actually set; null, closed, other handle
        /// types and exceptions all give false.
        /// </summary>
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
            catch (Exception /*ex*/)
            { }
            return false;
        }

        public static bool WaitOne(WaitHandle waitHandle)
        {
            return WaitOne(waitHandle, null);
        }

        // attempts to WaitOne
        // returns true if done waiting
        // returns false on Timeout or Error
        public static bool WaitOne(WaitHandle waitHandle, int? millisecondsTimeout)
        {
            bool timedOut = false;
            return WaitOne(waitHandle, millisecondsTimeout, out timedOut);
        }

        // attempts to WaitOne
        // returns true if done waiting
        // returns false on Timeout or Error
        public static bool WaitOne(WaitHandle waitHandle, int? millisecondsTimeout, out bool timedOut)
        {
            // timedOut becomes true only when a timed wait expires, so false together with
            // timedOut false means a null handle or an error.
            timedOut = false;

            if (waitHandle == null)
                return false;

            try
            {
                if (waitHandle is ManualResetEvent)
                {
                    ManualResetEvent mre = (ManualResetEvent)waitHandle;
                    // A closed event counts as signalled and returns true without waiting.
                    if (mre.SafeWaitHandle != null && mre.SafeWaitHandle.IsClosed)
                        return true;
                }
                else if (waitHandle is AutoResetEvent)
                {
                    AutoResetEvent are = (AutoResetEvent)waitHandle;
                    if (are.SafeWaitHandle != null && are.SafeWaitHandle.IsClosed)
                        return true;
                }

                // A null or negative timeout waits without limit; a timeout of 0 checks once and
                // returns at once.
                if (millisecondsTimeout != null && millisecondsTimeout >= 0)
                {
                    bool value = waitHandle.WaitOne((int)millisecondsTimeout);
                    if (!value)
                        timedOut = true;
                    return value; 
                }
                return waitHandle.WaitOne();
            }
            catch (Exception /*ex*/)
            { }

            // Reached only after an exception, such as waiting on a disposed handle of another
            // type.
            return false;
        }

        /// <summary>
        /// Returns the index of a signalled or closed handle, or -1 when the list is empty, holds
        /// only nulls, or the wait fails.
        /// </summary>
        public static int WaitAny(List<WaitHandle> list)
        {
            if (list == null || list.Count < 1)
                return -1;

            List<WaitHandle> waitHandles = new List<WaitHandle>(list);

            // remove any bad wait handles
            for (int i = waitHandles.Count - 1; i >= 0; i--)
            {
                // Walking backwards lets nulls be removed without shifting handles not yet
                // visited; every removal so far sits above i, so a closed event's i is also its
                // position in the caller's list.
                if (waitHandles[i] == null)
                {
                    waitHandles.RemoveAt(i);
                }
                else
                {
                    WaitHandle waitHandle = waitHandles[i];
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
                    catch (Exception /*ex*/)
                    { }
                }
            }

            if (waitHandles.Count < 1)
                return -1;

            try
            {
                // The value is a position in the filtered array, which is smaller than the
                // caller's index when nulls were removed below that handle. WaitHandle.WaitAny
                // throws for more than 64 handles, and that ends in -1.
                return WaitHandle.WaitAny(waitHandles.ToArray());
            }
            catch (Exception /*ex*/)
            { }

            return -1;
        }

        /// <summary>
        /// Unlike WaitAny, closed events and handles whose check throws are dropped rather than
        /// ending the wait, so only the remaining live handles are waited on.
        /// </summary>
        public static void WaitAll(List<WaitHandle> list)
        {
            if (list == null || list.Count < 1)
                return;

            List<WaitHandle> waitHandles = new List<WaitHandle>(list);

            // remove any bad wait handles
            for (int i = waitHandles.Count - 1; i >= 0; i--)
            {
                if (waitHandles[i] == null)
                {
                    waitHandles.RemoveAt(i);
                }
                else
                {
                    WaitHandle waitHandle = waitHandles[i];
                    try
                    {
                        if (waitHandle is ManualResetEvent)
                        {
                            ManualResetEvent mre = (ManualResetEvent)waitHandle;
                            if (mre.SafeWaitHandle != null && mre.SafeWaitHandle.IsClosed)
                            {
                                waitHandles.RemoveAt(i);
                                continue;
                            }
                        }
                        else if (waitHandle is AutoResetEvent)
                        {
                            AutoResetEvent are = (AutoResetEvent)waitHandle;
                            if (are.SafeWaitHandle != null && are.SafeWaitHandle.IsClosed)
                            {
                                waitHandles.RemoveAt(i);
                                continue;
                            }
                        }
                    }
                    catch (Exception /*ex*/)
                    {
                        waitHandles.RemoveAt(i);
                    }
                }
            }

            if (waitHandles.Count < 1)
                return;

            try
            {
                // Exceptions, e.g. too many handles or a call from an STA thread, are swallowed,
                // so the method can return before any handle is signalled.
                WaitHandle.WaitAll(waitHandles.ToArray());
            }
            catch (Exception /*ex*/)
            { }
        }

        /// <summary>
        /// Setting first wakes threads blocked on the event before Close and Dispose; each of those
        /// runs in its own try, so a failure in one does not skip the other.
        /// </summary>
        public static void Dispose(WaitHandle waitHandle)
        {
            if (waitHandle == null)
                return;

            Set(waitHandle);

            try
            {
                waitHandle.Close();
            } catch (Exception /*ex*/) { }
            try
            {
                waitHandle.Dispose();
            } catch (Exception /*ex*/) { }
        }
    }
}
