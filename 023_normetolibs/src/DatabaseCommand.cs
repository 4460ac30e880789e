/*
 * Abstract command surface that connector subclasses fill in, plus timeout wrappers that run
 * ExecuteScalar, ExecuteNonQuery or ExecuteReader through a CommandRunner. The runner queues the
 * call on a thread pool thread and waits on a ManualResetEvent for up to the given milliseconds.
 * If the wait expires, it closes the command's connection. The worker stores its result or
 * exception in runner fields and signals the event on success or failure. run then disposes the
 * event and rethrows any stored exception on the calling thread. Overloads without a timeout use
 * 60 * 1000 = 60000 ms.
 */
using System;
using System.Data;
using System.Threading;

using GaldeRel;
using VelteRix;

using normeto.opti.utilities;

namespace normeto.libs
{
    public abstract class DatabaseCommand : DatabaseUtilBase, IDisposable
    {
        /// <summary>
        /// Backing store for the virtual Connection; subclasses override the setter to also point
        /// their driver command at it.
        /// </summary>
        protected DatabaseConnection databaseConnection;
        public abstract string CommandText { get; set; }
        public abstract int CommandTimeout { get; set; }
        public virtual DatabaseConnection Connection { get { return databaseConnection; } set { this.databaseConnection = value; } }
        public abstract UpdateRowSource UpdatedRowSource { get; set; }
        public abstract bool EnableCaching { get; set; }
        public abstract void Dispose();
        public abstract void Cancel();
        public abstract object ExecuteScalar();
        public abstract int ExecuteNonQuery();
        public abstract void runQuery();
        public abstract DatabaseReader ExecuteReader();
        public abstract DatabaseReader ExecuteReader(System.Data.CommandBehavior behavior);

        //***********************
        //start timeout handlers
        //***********************
        public object ExecuteScalarWithTimeout()
        {
            return ExecuteScalarWithTimeout(60 * 1000);
        }
        
        public object ExecuteScalarWithTimeout(int timeoutInMs)
        {
            // The runner blocks this thread until the command finishes or timeoutInMs passes;
            // ResultObj then holds what ExecuteScalar returned.
            CommandRunner runner = new CommandRunner(CommandRunner.CommandType.ExecuteScalar, this, System.Data.CommandBehavior.Default, timeoutInMs);
            runner.run();
            return runner.ResultObj;
        }
        
        public int ExecuteNonQueryWithTimeOut()
        {
            return ExecuteNonQueryWithTimeout(60 * 1000);
        }
        
        public int ExecuteNonQueryWithTimeout(int timeoutInsMs)
        {
            CommandRunner runner = new CommandRunner(CommandRunner.CommandType.ExecuteNonQuery, this, System.Data.CommandBehavior.Default, timeoutInsMs);
            runner.run();
            // Result holds the int that ExecuteNonQuery returned on the worker thread.
            return runner.Result;
        }

        public DatabaseReader ExecuteReaderWithTimeout()
        {
            return ExecuteReaderWithTimeout(System.Data.CommandBehavior.Default, 60 * 1000);
        }
        public DatabaseReader ExecuteReaderWithTimeout(System.Data.CommandBehavior behavior)
        {
            return ExecuteReaderWithTimeout(behavior, 60 * 1000);
        }

        public DatabaseReader ExecuteReaderWithTimeout(int timeoutInMs)
        {
            // This overload asks for CommandBehavior.CloseConnection, while the parameterless one
            // uses Default; with CloseConnection, closing the driver's data reader also closes its
            // connection.
            return ExecuteReaderWithTimeout(System.Data.CommandBehavior.CloseConnection, timeoutInMs);
        }

        public DatabaseReader ExecuteReaderWithTimeout(System.Data.CommandBehavior behavior, int timeoutInMs)
        {
            CommandRunner runner = new CommandRunner(CommandRunner.CommandType.ExecuteReader, this, behavior, timeoutInMs);
            runner.run();
            return runner.DatabaseReaderProp;
        }

        /// <summary>
        /// Carries one command call across threads: run executes on the caller's thread and run2 on
        /// a pool thread, and they share the result fields, the wait handle and runException.
        /// </summary>
        public class CommandRunner
        {
            public enum CommandType { ExecuteReader, ExecuteNonQuery, ExecuteScalar }

            private CommandType commandType;
            private DatabaseCommand databaseCommand;
            private System.Data.CommandBehavior commandBehavior;
            private int timeoutInMs;

            private DatabaseReader databaseReader;
            public DatabaseReader DatabaseReaderProp { get { return this.databaseReader; } }

            private int result;
            public int Result { get { return result; } }

            private object resultObj;
            public object ResultObj { get { return resultObj; } }

            /// <summary>
            /// Created fresh in each run, signalled by run2 and disposed in run's finally.
            /// </summary>
            private System.Threading.WaitHandle completeWaitHandle;
            /// <summary>
            /// Set by run2 when the command throws; run rethrows it after the wait so the failure
            /// surfaces on the caller's thread.
            /// </summary>
            private Exception runException;

            public CommandRunner(CommandType commandType, DatabaseCommand databaseCommand, CommandBehavior commandBehavior, int timeoutInMs)
            {
                this.commandType = commandType;
                this.databaseCommand = databaseCommand;
                this.commandBehavior = commandBehavior;
                this.timeoutInMs = timeoutInMs;
            }

            //go through a thread so if we do timeout, we can try to close the connection (without having to wait for the execution to finish/fail)
            public void run()
            {
                string str = null;

                // With no command, no worker is queued and every result stays at its default.
                if (this.databaseCommand == null)
                    return;

                try
                {
                    // Starts unsignalled; run2 sets it when the command finishes or fails.
                    completeWaitHandle = new ManualResetEvent(false);

                    ThreadPool.QueueUserWorkItem(this.run2);
                    // Example: with the 60000 ms default, a command still running at 60 s is
                    // handled as unfinished and the connection is closed below. A command that
                    // throws after 2 s signals the handle first, so its exception is rethrown in
                    // finally.
                    bool wait = NORMETOWaitHandle.WaitOne(completeWaitHandle, timeoutInMs);

                    if (!wait)
                    {
                        //try to close the connection
                        str = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: command did not finish, attempting to close connection";
                        NORMETOLog.printToLog(str, System.Drawing.Color.Red);

                        try
                        {
                            // Only the command's wrapped connection is closed; the command object
                            // itself is left for the caller to dispose.
                            if (this.databaseCommand.Connection != null)
                                this.databaseCommand.Connection.Close();
                            str = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "closed connection";
                            NORMETOLog.printToLog(str, System.Drawing.Color.Red);
                        }
                        catch (Exception e)
                        {
                            // A failed close is logged with the exception message when there is
                            // one, and is not rethrown.
                            str = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to close databaseConnection, Exception";

                            if (e != null)
                                if (!string.IsNullOrEmpty(e.Message))
                                    str += ":" + e.Message;

                            NORMETOLog.printToLog(str, System.Drawing.Color.Red);
                        }
                    }

                    //pretty sure can't rely on exception handling of library, so throw exception so we can trap it up stream
                    if (!wait)
                    {
                        if (this.runException == null)
                        {
                            str = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: throwing exception because command did not finish";
                            NORMETOLog.printToLog(str, System.Drawing.Color.Red);
                            throw new Exception("Error: database connection never responded to command being run");
                        }
                    }
                }
                catch (Exception) { }
                finally
                {
                    // Runs on every path; any exception that run2 has recorded by this point is
                    // thrown from here, after the handle is released.
                    NORMETOWaitHandle.Dispose(completeWaitHandle);

                    if (this.runException != null)
                        throw this.runException;
                }
            }

            private void run2(object objState)
            {
                try
                {
                    // Exactly one driver call runs, chosen by commandType; ExecuteReader is passed
                    // the stored behavior, and its reader is kept for DatabaseReaderProp.
                    if (this.commandType.Equals(CommandType.ExecuteReader))
                    {
                        this.databaseReader = this.databaseCommand.ExecuteReader(commandBehavior);
                    }
                    else if (this.commandType.Equals(CommandType.ExecuteNonQuery))
                    {
                        this.result = this.databaseCommand.ExecuteNonQuery();
                    }
                    else if (this.commandType.Equals(CommandType.ExecuteScalar))
                    {
                        this.resultObj = this.databaseCommand.ExecuteScalar();
                    }
                    else
                        throw new Exception();
                }
                catch (Exception e)
                {
                    // The exception is kept for run to rethrow and is also logged in red, with its
                    // message appended when non-empty.
                    this.runException = e;
                    string errorMsg = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to run databaseCommand, Exception";
                    if (e != null)
                        if (!string.IsNullOrEmpty(e.Message))
                            errorMsg += ":" + e.Message;

                    NORMETOLog.printToLog(errorMsg, System.Drawing.Color.Red);
                }
                finally
                {
                    // Signalled on success and failure alike, so run's wait ends as soon as the
                    // call returns or throws.
                    NORMETOWaitHandle.Set(this.completeWaitHandle);
                }

                //throw exception at higher level because the catching won't catch stuff properly
            }

        }
        //***********************
        //end timeout handlers
        //***********************
    }
}
