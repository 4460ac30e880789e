/*
 * Polls a worker wrapper every 100 ms with a System.Timers timer. Each tick stops the timer and
 * hands the check to the thread pool. The pool thread restarts the timer only while
 * ThreadWrapper.cancelled returns false, so checks never overlap and polling ends after the first
 * cancellation. The three database references are read under the same lock the owning code uses to
 * swap them. Callers set those properties, call run, and call Dispose to end polling.
 */
using normeto.opti.utilities;
using System;
using System.Threading;
using System.Windows.Forms;

using VelteRix;

namespace normeto.libs
{
    //this class allows us to cancel a database command that is currently running
    //bwWrap is the wrapper around the background worker - if it's cancelled, we try to cancel the database command
    //you can set what the dbConn, dbCmd, and dbReader are set to
    public class CommandCanceler : IDisposable
    {
        /// <summary>
        /// Guards the three database references and the timer, which are touched from the caller's
        /// thread, timer threads and pool threads.
        /// </summary>
        private readonly object lockObj = new object();

        private ThreadWrapper bwWrap;
        private System.Timers.Timer timer;
        /// <summary>
        /// Set first in Dispose and checked by run, the tick handler and run2, so no new check
        /// starts after disposal.
        /// </summary>
        private bool disposing;

        private DatabaseConnection dbConn;
        public DatabaseConnection DbConn
        {
            get
            {
                lock(lockObj)
                {
                    return this.dbConn;
                }
            }
            set
            {
                lock(lockObj)
                {
                    this.dbConn = value;
                }
            }
        }

        private DatabaseCommand dbCmd;
        public DatabaseCommand DbCmd
        {
            get
            {
                lock (lockObj)
                {
                    return this.dbCmd;
                }
            }
            set
            {
                lock (lockObj)
                {
                    dbCmd = value;
                }
            }
        }

        private DatabaseReader dbReader;
        public DatabaseReader DbReader
        {
            get
            {
                lock (lockObj)
                {
                    return this.dbReader;
                }
            }
            set
            {
                lock (lockObj)
                {
                    dbReader = value;
                }
            }
        }


        public CommandCanceler(ThreadWrapper bwWrap)
        {
            this.bwWrap = bwWrap;
        }

        public void Dispose()
        {
            this.disposing = true;

            // References are cleared before the timer is torn down, so a check already on a pool
            // thread sees null and skips those calls.
            this.DbCmd = null;
            this.DbReader = null;
            this.DbConn = null;

            lock (lockObj)
            {
                if (timer != null)
                {
                    // Each teardown step has its own try, so a failure in one does not skip the
                    // others.
                    try
                    {
                        timer.Elapsed -= timer_Elapsed;
                    }
                    catch (Exception) { }

                    try
                    {
                        timer.Stop();
                    }
                    catch (Exception) { }

                    try
                    {
                        timer.Dispose();
                    }
                    catch (Exception) { }
                }
            }
        }

        public void run()
        {
            // Without a wrapper there is nothing to poll, and after Dispose no timer is created.
            if (this.bwWrap == null || this.disposing)
                return;

            lock (lockObj)
            {
                this.timer = new System.Timers.Timer(100);
                this.timer.AutoReset = true;
                this.timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
                this.timer.Start();
            }
        }

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.disposing)
                return;

            lock (lockObj)
            {
                // Stopping before queuing run2 keeps ticks from piling up while a check is
                // pending.
                timer.Stop();
            }

            ThreadPool.QueueUserWorkItem(this.run2);
        }

        private void run2(object objState)
        {
            if (this.disposing)
                return;

            lock (lockObj)
            {
                timer.Stop();
            }

            // On cancellation the timer is left stopped, so this branch runs at most once per run
            // call; otherwise the else branch restarts it for another 100 ms wait.
            if (ThreadWrapper.cancelled(this.bwWrap))
            {
                if (DbCmd != null)
                {
                    // The command is cancelled before the reader and connection are closed; each
                    // call's exceptions are ignored so the later steps still run.
                    try { DbCmd.Cancel(); }
                    catch (Exception) { }
                }
                if (DbReader != null)
                {
                    try { DbReader.Close(); }
                    catch (Exception) { }
                }

                if (DbConn != null)
                {
                    try { DbConn.Close(); }
                    catch (Exception) { }
                }
            }
            else
            {
                lock (lockObj)
                {
                    this.timer.Start();
                }
            }
        }
    }
}
