/*
 * Describes one job for NORMETOTask: the callbacks to run, flags that steer how it is run, an
 * argument, an error tracker, and the queue state that NORMETOTask fills in on queue worker
 * clones. Every constructor chains to the private one, so each instance gets its own
 * NORMETOErrorTracker. The queue-based constructors set queueBased, which makes NORMETOTask.run go
 * to runFromQueue instead of invoking taskAction. clone_derived makes the shallow copy used as the
 * template for each worker.
 */
using normeto.opti.utilities;
using ElteVel;
using System;
using System.Collections.Generic;

namespace VelteRix
{
	public class NORMETOTaskData : IDisposable
	{
		#region Delegates
		public delegate void TaskAction(NORMETOTaskData wrap);
		public TaskAction_WeakDelegateCollection taskAction = new TaskAction_WeakDelegateCollection();
		public class TaskAction_WeakDelegateCollection : WeakDelegateCollection
		{
			public TaskAction_WeakDelegateCollection() { }

			/// <summary>
			/// Null subscribers are ignored; the delegate is stored as its Target and Method pair
			/// rather than as the delegate itself, and Target is null for a static method. The list
			/// is changed only under the base class lock.
			/// </summary>
			public void Add(TaskAction subscriber)
			{
				if (subscriber == null)
					return;
				WeakDelegate wd = new WeakDelegate(); wd.target = subscriber.Target; wd.method = subscriber.Method;
				lock(lockObj)
                {
					list.Add(wd);
                }
			}
		}

		public delegate void TaskAction_QueueBased(NORMETOTaskData wrap, QueueItem queueItem);
		public TaskAction_QueueBased_WeakDelegateCollection taskAction_queueBased = new TaskAction_QueueBased_WeakDelegateCollection();
		public class TaskAction_QueueBased_WeakDelegateCollection : WeakDelegateCollection
		{
			public TaskAction_QueueBased_WeakDelegateCollection() { }

			public void Add(TaskAction_QueueBased subscriber)
			{
				if (subscriber == null)
					return;
				WeakDelegate wd = new WeakDelegate(); wd.target = subscriber.Target; wd.method = subscriber.Method;
				lock (lockObj)
                {
					list.Add(wd);
                }
			}
		}

		public delegate void TaskCompleted(NORMETOTaskData wrap);
		public TaskCompleted_WeakDelegateCollection taskCompleted = new TaskCompleted_WeakDelegateCollection();
		public class TaskCompleted_WeakDelegateCollection : WeakDelegateCollection
		{
			public TaskCompleted_WeakDelegateCollection() { }

			public void Add(TaskCompleted subscriber)
			{
				if (subscriber == null)
					return;
				WeakDelegate wd = new WeakDelegate(); wd.target = subscriber.Target; wd.method = subscriber.Method;
				lock (lockObj)
                {
					list.Add(wd);
				}
			}
		}
		#endregion

		public ThreadWrapper parentThreadWrap;
        private ThreadWrapper _threadWrap;
        /// <summary>
        /// NORMETOTask assigns this when it starts the job; cancellation and completion handles
        /// live on it.
        /// </summary>
        public ThreadWrapper threadWrap { get { return _threadWrap; } set { _threadWrap = value; } }
		/// <summary>
		/// When false, runTask runs the job inline on the calling thread.
		/// </summary>
		public bool @async;
		public bool useThread;
		public bool preventCancelling;
        public bool notBackground;
		public bool addToFrontOfThreadPoolQueue;
		public object argument;

		public bool err;
	
        /// <summary>
        /// One tracker per instance, but shallow clones share it, so queue workers and their
        /// template record errors in the same tracker.
        /// </summary>
        public normeto.opti.utilities.NORMETOErrorTracker errorTracker;

		public List<object> ctrlList;

		private bool success;
		public bool Success { get { return success; } set { success = value; } }

        #region queueBased fields
        /// <summary>
        /// These are set only on the worker clones made by runTask_queueBased; queueBasedLock
        /// guards queue and ringBuffer and is also the Monitor object for Wait and Pulse.
        /// </summary>
        public bool queueBased = false;
        public ThreadWrapper.QueueType? queueType;
        public Queue_Custom<QueueItem> queue;
        public RingBuffer_ThreadSafe<QueueItem> ringBuffer;
        public object queueBasedLock;
        #endregion


        private NORMETOTaskData()
		{
			errorTracker = new normeto.opti.utilities.NORMETOErrorTracker();
		}
        public NORMETOTaskData(
			TaskAction taskAction,
			TaskCompleted taskCompleted
		)
			: this()
		{
			this.taskAction.Add(taskAction);
			this.taskCompleted.Add(taskCompleted);
		}
        /// <summary>
        /// Setting queueBased is what routes this job to the queue worker loop.
        /// </summary>
        public NORMETOTaskData(
            TaskAction_QueueBased taskAction_queueBased
        )
            : this()
        {
            this.taskAction_queueBased.Add(taskAction_queueBased);
			queueBased = true;
        }

        /// <summary>
        /// Chains with no parent, preventCancelling false, useThread true and no ctrlList, then
        /// applies async.
        /// </summary>
        public NORMETOTaskData(
			TaskAction taskAction,
			TaskCompleted taskCompleted,
			bool @async,
            bool notBackground = false
		)
			: this(taskAction, taskCompleted, null, false, true, notBackground, null)
		{
			this.@async = @async;
		}
		public NORMETOTaskData(
			TaskAction taskAction,
			TaskCompleted taskCompleted,
			ThreadWrapper parentThreadWrap,
			bool preventCancelling,
			bool useThread,
			bool notBackground,
			List<object> ctrlList,
			bool @async = false
		)
			: this(taskAction, taskCompleted)
		{
			this.parentThreadWrap = parentThreadWrap;
			this.preventCancelling = preventCancelling;
			this.useThread = useThread;
            this.notBackground = notBackground;
			this.ctrlList = ctrlList;
			this.@async = @async;
		}
        public NORMETOTaskData(
			TaskAction_QueueBased taskAction_queueBased,
			ThreadWrapper parentThreadWrap,
			bool preventCancelling,
			bool useThread,
			bool notBackground,
			List<object> ctrlList,
			bool @async = false
		)
			: this(taskAction_queueBased)
		{
			this.parentThreadWrap = parentThreadWrap;
			this.preventCancelling = preventCancelling;
			this.useThread = useThread;
            this.notBackground = notBackground;
			this.ctrlList = ctrlList;
			this.@async = @async;
		}

		/// <summary>
		/// Disposes only the taskAction collection; the other two delegate collections are left as
		/// they are.
		/// </summary>
		public void Dispose()
		{
			BasicUtilities.Dispose(taskAction);
		}

		/// <summary>
		/// MemberwiseClone keeps the runtime type of a derived instance but copies only references,
		/// so the clone shares the delegate collections, errorTracker, ctrlList and argument with
		/// the source.
		/// </summary>
		public virtual NORMETOTaskData clone_derived()
		{
			return (NORMETOTaskData)MemberwiseClone();
		}
		private void clone_base(NORMETOTaskData clone)
        {
        }
    }
}
