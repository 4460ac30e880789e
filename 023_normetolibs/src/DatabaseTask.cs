/*
 * Wraps a database job so it can run as an asynchronous NORMETOTask. A caller builds a TaskData
 * from a handler, a PerformAction delegate and the caller's stack trace. The base task is given
 * the static run method, which casts the data back to TaskData and invokes the stored delegates
 * with that same object. The delegate's work is written into the reader, adapter, table, data set,
 * result and error members of that TaskData, where any code holding it can read them. Dispose
 * releases the delegate collection before the base data.
 */
using System;
using normeto.opti.utilities;
using System.Windows;
using System.Data;
using System.Diagnostics;
using normeto.libs;

namespace normeto.libs
{
    public class DatabaseTask : NORMETOTask
    {
        /// <summary>
        /// Signature for the job itself; it receives the TaskData that both describes the work and
        /// collects its outputs.
        /// </summary>
        public delegate void PerformAction(TaskData dbTaskData);

        #region Run Methods
        /// <summary>
        /// data must be a TaskData; any other NORMETOTaskData fails the cast. The job's delegates
        /// receive the same object, so they write their results into it.
        /// </summary>
        private static void run(NORMETOTaskData data)
        {
            // The cast throws InvalidCastException if a different NORMETOTaskData subtype reaches
            // this method.
            TaskData taskData = (TaskData)data;
            taskData.PerformActionDel.Invoke(taskData);
        }
        #endregion

        #region TaskData Class
        /// <summary>
        /// Acts as the task's input and its output, since run hands this same instance to the job's
        /// delegates.
        /// </summary>
        public class TaskData : NORMETOTaskData
        {
            private DatabaseHandler dbHandler;
            private DatabaseReader dbReader;
            private DatabaseDataAdapter dbDataAdapter;
            private DataTable dataTable;
            private DataSet dataSetP;
            private System.Diagnostics.StackTrace callingStackTrace;
            /// <summary>
            /// The collection holds exactly the one delegate added in the constructor, and run
            /// invokes the whole collection.
            /// </summary>
            private WeakDelegateCollection performActionDel = new WeakDelegateCollection();
            private Exception ex;
            /// <summary>
            /// The error fields are public fields rather than properties, so the job writes them
            /// directly.
            /// </summary>
            public DatabaseException dbEx;
            public bool exCaught;
            public string sqlError;
            private int result;

            #region Constructor
            /// <summary>
            /// The base receives run as its action, so starting the task calls run with this
            /// object.
            /// </summary>
            public TaskData(DatabaseHandler dbHandler, PerformAction performActionDel, StackTrace callingStackTrace) :
                base(new TaskAction(run), null, null, false, true, false, null, false)
            {
                this.dbHandler = dbHandler;
                this.performActionDel.Add(performActionDel);
                this.callingStackTrace = callingStackTrace;
                // Whether the task goes to the front of the thread pool queue depends on whether
                // it is built on the main thread or on a worker.
                this.addToFrontOfThreadPoolQueue = VelteRix.BasicUtilities.IsMainThread;
                // Set after the base constructor, so it overrides whatever value the base gave
                // this flag.
                this.async = true;
            }
            #endregion

            #region Properties
            public DatabaseHandler DbHandler
            {
                get
                {
                    return dbHandler;
                }
            }
            public DatabaseReader DbReader
            {
                get
                {
                    return dbReader;
                }
                set
                {
                    this.dbReader = value;
                }
            }
            public DatabaseDataAdapter DbDataAdapter
            {
                get
                {
                    return dbDataAdapter;
                }
                set
                {
                    this.dbDataAdapter = value;
                }
            }
            public DataTable DataTable
            {
                get
                {
                    return dataTable;
                }
                set
                {
                    this.dataTable = value;
                }
            }
            public DataSet DataSetP
            {
                get
                {
                    return dataSetP;
                }
                set
                {
                    this.dataSetP = value;
                }
            }
            public WeakDelegateCollection PerformActionDel
            {
                get
                {
                    return performActionDel;
                }
            }
            public StackTrace CallingStackTrace
            {
                get
                {
                    return callingStackTrace;
                }
            }
            public Exception Ex
            {
                get
                {
                    return ex;
                }
                set
                {
                    this.ex = value;
                }
            }
            public int Result
            {
                get
                {
                    return result;
                }
                set
                {
                    this.result = value;
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Releases the delegate collection first, then lets the base release its own state.
            /// </summary>
            public void Dispose()
            {
                VelteRix.BasicUtilities.Dispose(performActionDel);
                base.Dispose();
            }
            #endregion
        }
        #endregion
    }
}
