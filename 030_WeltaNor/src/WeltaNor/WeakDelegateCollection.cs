/*
 * Keeps a locked list of targets and MethodInfos taken from the delegates passed to Add, and calls
 * each through reflection.
 */
using System;
using System.Collections.Generic;

namespace VelteRix
{
    public class WeakDelegateCollection: IDisposable
    {
        protected readonly object lockObj = new object();
        protected List<WeakDelegate> list = new List<WeakDelegate>();

        public WeakDelegateCollection()
        {
        }
        public void Dispose()
        {
            lock (lockObj) { list.Clear(); list = null; }
        }
        public void Add(Delegate subscriber)
        {
            if (subscriber == null) return;
            WeakDelegate weakDel = new WeakDelegate() { target = subscriber.Target, method = subscriber.Method };
            lock (lockObj) { list.Add(weakDel); }
        }
        public void Invoke(Object arg)
        {
            List<WeakDelegate> list = null;
            // Copies under the lock and invokes outside it, so Add from other threads cannot
            // change the list being walked.
            lock (lockObj) { list = new List<WeakDelegate>(this.list); }
            foreach (WeakDelegate weakDel in list)
            {
                // The argument goes in a one-element array, so each method must take one
                // parameter; a TargetException with an inner exception rethrows that and ends the
                // loop, one without is ignored.
                try { weakDel.method.Invoke(weakDel.target, new Object[] { arg }); }
                catch (System.Reflection.TargetException targetEx) { if (targetEx.InnerException != null)throw targetEx.InnerException; }
            }
        }
        public void Invoke(Object[] argArr)
        {
            List<WeakDelegate> list = null;
            lock (lockObj) { list = new List<WeakDelegate>(this.list); }
            foreach (WeakDelegate weakDel in list)
            {
                // No catch here: the first failing call ends the loop.
                weakDel.method.Invoke(weakDel.target, argArr);
            }
        }
    }
    public class WeakDelegate
    {
        public Object target;
        public System.Reflection.MethodInfo method;

        public WeakDelegate()
        {
        }
    }
}
