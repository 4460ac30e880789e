/*
 * A queue entry that carries an untyped payload in taskData and a collection of subscribed
 * callbacks, which Dispose empties. The nested collection adds a TaskAction-typed Add that stores
 * each callback's target and method, just as the base Add does.
 */
using System;

namespace normeto.opti.utilities
{
public class TaskQueueItem : QueueItem, IDisposable
{
    public delegate void TaskAction(object arg);

    public object taskData;


    public TaskAction_WeakDelegateCollection taskAction = new TaskAction_WeakDelegateCollection();


    /// <summary>
    /// The parameterless form passes false as the stop flag to QueueItem.
    /// </summary>
    public TaskQueueItem()     : base(false) {}
    public TaskQueueItem(bool stopFlag) : base(stopFlag) {}

    public void Dispose()
    {
        taskAction.Dispose();
    }


    public class TaskAction_WeakDelegateCollection : WeakDelegateCollection, IDisposable
    {
        public TaskAction_WeakDelegateCollection() {}


        public void Add(TaskAction subscriber)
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
                list.Add(weakDelegate);
            }
        }
    }
}
}
