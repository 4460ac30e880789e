/*
 * Keeps a lock-guarded list of callbacks, each stored as a target object and a MethodInfo, and
 * calls them through reflection. Both Invoke overloads copy the list under the lock and make the
 * calls outside it, so a subscriber added during a round is only called in later rounds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace normeto.opti.utilities
{
public class WeakDelegateCollection : IDisposable
{
    protected readonly object lockObj = new object();
    protected List<WeakDelegate> list = new List<WeakDelegate>();


    public WeakDelegateCollection() { }

    public void Dispose()
    {
        lock (lockObj)
        {
            list.Clear();
            list = null;
        }
    }


    public void Add(Delegate subscriber)
    {
        if (subscriber == null)
            return;

        WeakDelegate weakDelegate = new WeakDelegate
        {
            target = subscriber.Target,
            method = subscriber.Method
        };

        lock (lockObj)
        {
            list.Add (weakDelegate);
        }
    }

    /// <summary>
    /// A TargetException with an inner exception rethrows that inner exception and ends the round.
    /// One without an inner exception is ignored and the loop moves on. Other exceptions propagate.
    /// </summary>
    public void Invoke(object arg)
    {
        List<WeakDelegate> toInvoke = null;

        // Collect the valid delegates
        lock (lockObj)
        {
            toInvoke = new List<WeakDelegate>(list);
        }


        // Invoke the list of valid delegates
        foreach (WeakDelegate weakDelegate in toInvoke)
        {
            try
            {
                weakDelegate.method.Invoke(weakDelegate.target, new object[] { arg });
            }
            catch (TargetException exc)
            {
                if (exc.InnerException != null)
                    throw exc.InnerException;
            }
        }
    }

    /// <summary>
    /// Passes argArr as the method's full parameter list, with no exception handling, so the first
    /// failing callback stops the rest.
    /// </summary>
    public void Invoke(params object[] argArr)
    {
        List<WeakDelegate> toInvoke = null;

        // Collect the valid delegates
        lock (lockObj)
        {
            toInvoke = new List<WeakDelegate>(list);
        }
            

        // Invoke the list of valid delegates
        foreach (WeakDelegate weakDelegate in toInvoke)
        {
            weakDelegate.method.Invoke(weakDelegate.target, argArr);
        }
    }
}
// A simple helper class that keeps the target and the method of a delegate
public class WeakDelegate
{
    /// <summary>
    /// Null when the delegate wrapped a static method, and MethodInfo.Invoke accepts a null target
    /// in that case.
    /// </summary>
    public object target;
    public MethodInfo method;
}
}
