/*
 * Runs local and remote database work for one handler through a MySQL connector: statements,
 * queries returning readers, tables or data sets, binary saves, data-adapter actions and CSV bulk
 * loads. Every execution method except the two-argument runQuery first asks shouldRunOnThreadPool.
 * When that says yes, the same method is queued on a worker pool through DatabaseTask, and its
 * result or exception is copied back to the caller; otherwise the work runs inline. Inline work
 * borrows the calling thread's connection from the Connection getter, which keeps a list sorted by
 * managed thread id under a lock, and on success only detaches that connection from the command
 * rather than closing it. Local failures are sorted by exception type into retry, prompt for
 * connection loss, one schema-update retry, or rethrow, while remote failures go through
 * handleWebDbException; each loop runs until success, a throw, or RensaFen.ApplicationEnding.
 */
using MySql.Data687.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Threading;


using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs
{
    /// <summary>
    /// Each inline path follows the same ownership rule. The per-thread connection belongs to
    /// dbConn_threadIdSorted_list, and commands, readers, adapters and bulk loaders built on it are
    /// unhooked from it before disposal. The connection is only closed, after
    /// removeCurrentThreadsDbConn, when an error handler gives up on it. Remote methods also
    /// restart its close timer in their finally blocks, while the Connection getter stops that
    /// timer when it hands the connection out.
    /// </summary>
    public class DatabaseHandlerMySql687 : DatabaseHandler
    {
        /// <summary>
        /// Gets or sets a connect to the local/secondary database.
        /// </summary>
        public override DatabaseConnection Connection
        {
            // Hands each calling thread its own connection. The lookup order is: first an entry
            // whose thread id is null, which is then claimed for this thread; otherwise an entry
            // already tagged with this thread's id; otherwise a brand new connection. The
            // connection returned has its close timer stopped when an inactivity timeout is set.
            // If it has no MySqlConnection, or that connection's state isn't Open, it is
            // reinitialised through init with the handler's current databaseLocation and
            // connectionString.
            get
            {
                DatabaseConnection dbConn = null;
                // The whole search, claim and insert sequence runs under
                // dbConn_threadIdSorted_list_lockObj. Without the lock, two threads could claim
                // the same unclaimed entry, or insert into the list while it is being re-sorted.
                lock (dbConn_threadIdSorted_list_lockObj)
                {
                    // Check if Sorted List has the Thread Id
                    DatabaseConnectionMySql687 dbConn2 = new DatabaseConnectionMySql687();
                    // The probe is a throwaway object used only as a search key for
                    // CompareManagedThreadId. Its null thread id makes the first search look for
                    // an entry that no thread has claimed yet.
                    dbConn2.threadPool_thread_managedThreadId = null;

                    // if the Thread's Id is NOT in the List, try it WITH the Thread's Id
                    dbConn = ValneVo.SearchList_GetFirstMatching<DatabaseConnection>(dbConn2, dbConn_threadIdSorted_list, DatabaseConnection.CompareManagedThreadId());
                    // Nothing unclaimed was found, so the search is repeated keyed on the current
                    // thread's id. That finds the connection this thread was given on an earlier
                    // call, if it is still in the list.
                    if (dbConn == null)
                    {
                        dbConn2.threadPool_thread_managedThreadId = Thread.CurrentThread.ManagedThreadId;
                        dbConn = ValneVo.SearchList_GetFirstMatching<DatabaseConnection>(dbConn2, dbConn_threadIdSorted_list, DatabaseConnection.CompareManagedThreadId());
                    }
                    // if the Thread's Id IS in the List, re-sort the List (in case it was added previously)
                    else
                    {
                        // An unclaimed entry was found, and tagging it with this thread's id
                        // claims it. The thread id is the key the list is ordered by, so the list
                        // is sorted again straight away. This keeps later searches with
                        // CompareManagedThreadId consistent with the new key.
                        dbConn.threadPool_thread_managedThreadId = Thread.CurrentThread.ManagedThreadId;
                        ValneVo.Sort<DatabaseConnection>(ref dbConn_threadIdSorted_list, DatabaseConnection.CompareManagedThreadId());
                    }


                    // if a DatabaseConnection for the Thread's Id is not in the List, add one
                    if (dbConn == null)
                    {
                        // Neither search matched, so a connection tagged with this thread's id is
                        // created from the handler's current connectionString. It is inserted at
                        // its sorted position so a later call from this thread can find it.
                        dbConn = new DatabaseConnectionMySql687(this, databaseLocation, externalDb, false, Thread.CurrentThread.ManagedThreadId, connectionString, false);
                        ValneVo.InsertIntoSortedList<DatabaseConnection>(ref dbConn_threadIdSorted_list, dbConn, DatabaseConnection.CompareManagedThreadId());
                    }

                    // Stop the Close timer
                    if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.stopCloseTimer();

                    // initialize connection if needed
                    if ((dbConn as DatabaseConnectionMySql687).MySqlConnection == null || !(dbConn as DatabaseConnectionMySql687).MySqlConnection.State.Equals(ConnectionState.Open))
                        dbConn.init(databaseLocation, connectionString);
                }
                // Returned after the lock is released. The entry stays tagged with this thread's
                // id, so another thread's searches, which look for null or for their own id, don't
                // hand it out.
                return dbConn;
            }
        }

        /// <summary>
        /// Typed view of Connection for code that needs the MySqlConnection or other MySQL-specific
        /// members. It goes through the same lookup and claim as Connection on every access.
        /// </summary>
        public DatabaseConnectionMySql687 Connection2
        {
            get
            {
                // The cast throws InvalidCastException if the entry found for this thread is a
                // different DatabaseConnection subtype.
                return (DatabaseConnectionMySql687)Connection;
            }
        }


        /// <summary>
        /// Initializes a new instance of the DatabaseHandlerMySql687 class.
        /// The constructor initializes or	sets the various strings
        /// used to communicate with the database. The constructor must be
        /// called BEFORE any other methods are called.
        /// </summary>
        public DatabaseHandlerMySql687(RensaFen.DatabaseLocation databaseLocation, NORMETO_SSH_DB.ExternalDB? externalDb, bool useThreadPool = true, bool areNotBackgroundThreads = false, int maxThreadCount = 2, bool threadPool_forMainThread = false, long? timeoutInMs_getConnection = null, ThreadWrapper.QueueType threadPool_queueType = ThreadWrapper.QueueType.Queue, bool enable_threadQueueCountDown = false)
            : base(databaseLocation, externalDb, useThreadPool, areNotBackgroundThreads, maxThreadCount, threadPool_forMainThread, timeoutInMs_getConnection, threadPool_queueType, enable_threadQueueCountDown)
        {
            // Marks this handler as the MySql687 connector type. All other constructor arguments
            // are passed to the base constructor unchanged.
            connectorType = SqlHandler.ConnectorType.MySql687;
        }


        /// <summary>
        /// Builds a connection from the stored connectionString that is not put into the per-thread
        /// list. Nothing in this class reuses it, claims it or closes it.
        /// </summary>
        public override DatabaseConnection getNewDatabaseConnection()
        {
            return new DatabaseConnectionMySql687(this, databaseLocation, externalDb, false, null, connectionString, true);
        }

        /// <summary>
        /// Also overwrites the handler's stored connectionString. The Connection getter passes that
        /// string to every per-thread connection it creates afterward, and to init whenever it
        /// reopens one, so the new string affects later calls on all threads.
        /// </summary>
        public override DatabaseConnection getNewDatabaseConnection(string connectionString)
        {
            this.connectionString = connectionString;
            return new DatabaseConnectionMySql687(this, databaseLocation, externalDb, false, null, this.connectionString, true);
        }

        /// <summary>
        /// Creates an empty MySQL command wrapper. The caller supplies its text and connection.
        /// </summary>
        public override DatabaseCommand getNewDatabaseCommand()
        {
            return new DatabaseCommandMySql687();
        }

        /// <summary>
        /// The adapter is given its own new connection from getNewDatabaseConnection, not the
        /// calling thread's shared entry from the Connection getter.
        /// </summary>
        public override DatabaseDataAdapter getNewDatabaseDataAdapter(string selectCommandText)
        {
            // The as-cast yields null for any connection type other than
            // DatabaseConnectionMySql687. getNewDatabaseConnection here always builds that type,
            // so the adapter receives a connection.
            return new DatabaseDataAdapterMySql687(selectCommandText, getNewDatabaseConnection() as DatabaseConnectionMySql687);
        }


        /// <summary>
        /// Runs a non-query statement on the local database and returns the affected-row count.
        /// mySqlErr carries the text of a MySqlException that ended the call, and exceptionCaught
        /// is set by the MySqlException, InvalidOperationException and catch-all handlers when they
        /// stop retrying. lastException is a local copy: what it records steers only the retries
        /// inside this call, never the caller's variable.
        /// </summary>
        public override int runUpdate(string update, SqlQueryConditionCollection valueSetColl, bool dontWaitForResult, Exception lastException, out bool exceptionCaught, out string mySqlErr)
        {
            mySqlErr = null;
            exceptionCaught = false;

            // Empty or null text returns 0 before any connection is taken. Both out values have
            // already been set, so the caller sees false and null.
            if (String.IsNullOrEmpty(update)) return 0;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
                // commandCount is passed by reference to handleConnectionFailure in every catch
                // below, so the attempt count carries across loop iterations and is compared there
                // with maxRetryCount_runCommand. Each logQuery and logQueryError entry also
                // records it, which tells attempts of the same queryId apart.
                int commandCount = 0;		// Number of times the Query has been Executed
                // One pass is one attempt. A pass either returns, throws, or uses continue to try
                // again. The loop also stops once RensaFen.ApplicationEnding is set, and then the
                // method falls through to its final return 0.
                do
                {
                    // If ReadOnly mode, only allow Queries that start with Alter or Create
                    if (NORMETOAdmin.readOnlyMode && !update.StartsWith("alter", StringComparison.OrdinalIgnoreCase) && !update.StartsWith("create", StringComparison.OrdinalIgnoreCase))
                    {
                        // In read-only mode, any statement whose text doesn't begin with alter or
                        // create (compared case-insensitively) is reported as 1 affected row and
                        // never reaches the database. For example, "update t set a=1" returns 1,
                        // while "Create table x (...)" runs normally. Leading whitespace counts as
                        // text, so " alter ..." is skipped too.
                        return 1;
                    }

                    // Pre Execution Logging
                    logQuery(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", update, /* dbExecutionElapsedTime */ null);

                    // Execute Query on Local System Database
                    MySqlConnection con = null;
                    try
                    {
                        MySqlCommand cmd = null;
                        try
                        {
                            // Borrows this thread's connection through Connection2. It is not
                            // closed on success; the finally below only detaches it from the
                            // command.
                            con = Connection2.getConnection_localDb();
                            cmd = new MySqlCommand(update, con);
                            // Only conditions carrying a cmdParamIndex become parameters. They are
                            // collected into a second list, sorted by that index, and those
                            // without a dataType are then skipped. Parameters are therefore added
                            // in index order: conditions with indexes 2, 0 and 1 are bound as ?0,
                            // ?1 and ?2. A null collection or an empty condition list adds no
                            // parameters.
                            if (valueSetColl != null && ValneVo.NotNullOrEmpty(valueSetColl.condWrapList))
                            {
                                List<SqlQueryCondition> valueSetColl2 = null;
                                foreach (SqlQueryCondition condWrap in valueSetColl.condWrapList)
                                {
                                    if (condWrap.cmdParamIndex == null) continue;
                                    // Add it to the valueSetColl2
                                    ValneVo.Add(ref valueSetColl2, condWrap);
                                }
                                // ValneVo.Add starts valueSetColl2 from null, so this check covers
                                // the case where no condition had an index and the list was never
                                // created.
                                if (ValneVo.NotNullOrEmpty(valueSetColl2))
                                {
                                    // Sort it by Index
                                    ValneVo.Sort(ref valueSetColl2, SqlQueryCondition.CompareCmdParamIndex());
                                    foreach (SqlQueryCondition condWrap in valueSetColl2)
                                    {
                                        if (condWrap.dataType == null) continue;
                                        // The name is ? followed by the index, so the statement
                                        // text has to use the same names (?0, ?1 and so on) for
                                        // the values to bind.
                                        cmd.Parameters.AddWithValue("?" + condWrap.cmdParamIndex, condWrap.value);
                                    }
                                }
                            }

                            // The stopwatch covers only ExecuteNonQuery. Its time is logged under
                            // DBLOG_TIME, while the entry before execution was written under
                            // DBLOG.
                            Stopwatch sw = new Stopwatch();
                            sw.Start();
                            int resultCount = cmd.ExecuteNonQuery();
                            sw.Stop();
                            // Post Execution Logging
                            logQuery(NORMETOAdmin.DBLOG_TIME, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post", update, sw);

                            // The return is inside the inner try, so the finally still detaches
                            // and disposes the command before the count reaches the caller.
                            return resultCount;
                        }
                        finally
                        {
                            try
                            {
                                // The connection belongs to the per-thread list, not to the
                                // command. It is unhooked before disposal so the next call can
                                // reuse it, and any error from that setter is swallowed so the
                                // Dispose below still runs.
                                if (cmd != null) cmd.Connection = null;
                            }
                            catch (Exception) { }
                            // Disposal happens on both success and failure. An exception then
                            // continues to the handlers below, which still have con.
                            BasicUtilities.Dispose(cmd);
                        }
                    }
                    catch (MySqlException ex)
                    {
                        // In the MySqlException handler, the connection is kept until the error is
                        // known to be a lost connection or final. handleConnectionFailure gets
                        // false as its second argument here. The other handlers first drop and
                        // close the connection and pass true.
                        NORMETO_System_Exception.addData("Query", update, ex);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        // handleConnectionFailure updates commandCount and sets two outcomes.
                        // isHarsh rethrows at once; shouldNotFail retries the statement. When
                        // neither is set, control falls through to the classification below.
                        Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        exceptionCaught = true;
                        // Wrapping the error lets ShouldRetryCommand and ShouldThrowException
                        // classify the server error further down.
                        DatabaseExceptionMysql687 dbException = new DatabaseExceptionMysql687(ex);
                        // IF it Failed b/c the Connection was Lost...
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // Close the connection and dispose of it
                            removeCurrentThreadsDbConn();
                            // The thread's entry is removed from the list first, and only then is
                            // this attempt's MySqlConnection closed and disposed. Errors from
                            // closing are ignored, so disposal always runs.
                            if (con != null) { try { con.Close(); } catch (Exception) { } }
                            BasicUtilities.Dispose(con);
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                // The first connection loss in this call retries silently and
                                // records the error. This applies unless the lastException passed
                                // in, or recorded by an earlier attempt, is already a connection
                                // error; each further loss then goes through
                                // attemptPromptForConnectionLoss before retrying. For example,
                                // loss, loss, success gives one silent retry, one prompt, then the
                                // row count.
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                            
                            
                        // IF the last Exception is NOT The same, attempt to run the DBUpdate Manager
                        else if (lastException == null || (lastException != null && !String.Equals(lastException.Message, ex.Message)))
                        {
                            // An error whose message differs from the last one recorded gets one
                            // chance at the schema-update path. If ShouldRetryCommand allows it
                            // and runDBUpdate returns true, the statement runs again with this
                            // error remembered. The same message arriving next time therefore
                            // skips this branch and fails.
                            if (dbException.ShouldRetryCommand() && NORMETOAdmin.Admin.runDBUpdate(dbException, update))
                            {
                                lastException = ex;
                                continue;
                            }
                        }

                        // ELSE, close it
                        removeCurrentThreadsDbConn();
                        // This is a final failure. The connection is dropped and closed just as
                        // for a connection loss, but no retry follows.
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        // Write out the Error
                        Logger.Write(LoggingLevel.Error, update, true, false);
                        // The statement text and the exception are both written to Logger. The
                        // exception text is also handed back through mySqlErr, whether the
                        // exception is rethrown or not.
                        Logger.WriteError(ex);
                        mySqlErr = ex.ToString();
                        // ShouldThrowException chooses between two endings. One rethrows the
                        // caught MySqlException; the other returns 0 with exceptionCaught true and
                        // mySqlErr filled.
                        if (dbException.ShouldThrowException())
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "MySqlException thrown");
                            throw;
                        }
                        else
                            return 0;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // The InvalidOperationException handler drops the thread's entry and
                        // closes the connection before handleConnectionFailure runs, so any retry
                        // starts from a fresh Connection lookup.
                        NORMETO_System_Exception.addData("Query", update, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        // The second argument is true here because the connection has already been
                        // dropped. The MySqlException handler passes false because it still holds
                        // the connection at this point.
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        exceptionCaught = true;
                        // A connection-type error follows the silent-retry-then-prompt rule. Any
                        // other InvalidOperationException is logged to Logger and rethrown, with
                        // exceptionCaught already set to true.
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        Logger.Write(LoggingLevel.Error, update, true, false);
                        Logger.WriteError(ex);
                        throw ex;
                    }
                    catch (System.IO.IOException ex)
                    {
                        // The IOException handler uses the same drop, close, log and consult
                        // order. It rethrows without setting exceptionCaught and without writing
                        // to Logger.
                        NORMETO_System_Exception.addData("Query", update, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        // A retry requested by handleConnectionFailure takes priority over the
                        // connection-loss check. The prompt below is reached only when no retry
                        // was granted.
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        // The catch-all takes any other exception type, including one raised while
                        // getting the connection or binding parameters. It is handled like
                        // InvalidOperationException: drop and close the connection, consult
                        // handleConnectionFailure, apply the connection-loss rule, otherwise log
                        // and rethrow with exceptionCaught true.
                        NORMETO_System_Exception.addData("Query", update, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        // As in the handlers above, isHarsh wins over shouldNotFail, because the
                        // throw comes first.
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        // Write out the Error
                        exceptionCaught = true;
                        Logger.Write(LoggingLevel.Error, update, true, false);
                        Logger.WriteError(ex);
                        throw ex;
                    }
                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // On the pool path, each pass queues one re-entry of runUpdate on a worker and
                // copies its outcome back. The nested call gets dontWaitForResult false, the same
                // statement, conditions and lastException. Which branch it takes on the worker is
                // again decided by shouldRunOnThreadPool.
                do
                {
                    DatabaseTask dbTask = new DatabaseTask();
                    // The delegate runs on the worker. Its outs are written straight into
                    // dbTaskData2's exCaught and sqlError fields, and any exception is caught and
                    // stored in Ex so it can be rethrown on the calling thread below.
                    DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                    {
                        try
                        {
                            dbTaskData2.Result = runUpdate(update, valueSetColl, false, lastException, out dbTaskData2.exCaught, out dbTaskData2.sqlError);
                        }
                        catch (Exception ex)
                        {
                            // calling backtrace is lost.
                            try
                            {
                                // The StackTrace passed to TaskData is built on the calling
                                // thread. It is attached to the exception's Data under
                                // CallingStackTrace because the exception's own trace only covers
                                // the worker. Data.Add throws if that key is already present, and
                                // the empty catch absorbs that.
                                if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                            }
                            catch (Exception) { }

                            dbTaskData2.Ex = ex;
                        }
                    }, new StackTrace());


                    // Run the DbTask
                    NORMETOThreadPool thePool = threadPool;
                    // Calls made from the main thread go to threadPool_forMainThread when one was
                    // set up; all other calls use threadPool.
                    if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                    // The last argument is !dontWaitForResult. This is the only runTask call in
                    // the class where that argument isn't fixed to true.
                    dbTask.runTask(dbTaskData, null, false, thePool, !dontWaitForResult);

                    // Check if there is an Exception
                    if (dbTaskData.Ex != null)
                    {
                        // IF the Failure was due to a database error & connection loss && shouldAlwaysRetry (due to Connection loss), check for Connection Loss
                        if (DatabaseConnection.isDatabaseConnectionException(dbTaskData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
                        {
                            // A worker failure is retried only when isDatabaseConnectionException
                            // recognises it and shouldAlwaysRetryAfterConnectionException_localDb
                            // allows it. In that case the user is prompted and a new task is
                            // queued. Any other failure is rethrown below with its
                            // CallingStackTrace attached.
                            attemptPromptForConnectionLoss();
                            continue;
                        }
                        // Else, throw the Exception since we don't know what to do
                        else throw dbTaskData.Ex;
                    }
                    else
                    {
                        // retrieve calculated data
                        exceptionCaught = dbTaskData.exCaught;
                        // The nested call's out values come back through the task data fields
                        // exCaught and sqlError.
                        mySqlErr = dbTaskData.sqlError;

                        // Result holds the nested runUpdate's count, which may be the 1 of a
                        // read-only skip or the 0 of an unthrown MySqlException.
                        return dbTaskData.Result;
                    }
                } while (!RensaFen.ApplicationEnding);
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return 0;
        }

        /// <summary>
        /// Runs a query on the local database and returns a DatabaseReaderMySql687 whose dt already
        /// holds every row. The MySqlDataReader is closed before the method returns, so callers
        /// work from dt rather than a live cursor. promptForErrors only matters as an argument
        /// passed to the nested call on the pool path.
        /// </summary>
        public override DatabaseReader runQuery(string query, bool promptForErrors, Exception lastException)
        {
            // Empty or null text gives a new empty reader, not null, and takes no connection.
            if (String.IsNullOrEmpty(query)) return new DatabaseReaderMySql687();

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
                int commandCount = 0;		// Number of times the Query has been Executed
                // This loop has no ApplicationEnding check. It ends only by returning or throwing,
                // and retries come from the continue statements in the handlers.
                while (true)
                {
                    // Pre Execution Logging
                    logQuery(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query, /* dbExecutionElapsedTime */ null);

                    // Execute Query on Local System Database
                    MySqlConnection con = null;
                    try
                    {
                        MySqlCommand cmd = null;
                        try
                        {
                            // Borrows this thread's connection. It is left open on success and
                            // only detached from the command in the outer finally.
                            con = Connection2.getConnection_localDb();
                            cmd = new MySqlCommand(query, con);
                            DatabaseReaderMySql687 reader = null;

                            Stopwatch sw = new Stopwatch();
                            sw.Start();

                            // The reader runs with default behaviour, so closing it leaves the
                            // connection open for the thread's next call.
                            using (MySqlDataReader dataReader = cmd.ExecuteReader(CommandBehavior.Default))
                            {
                                sw.Stop();
                                // Post Execution Logging
                                logQuery(NORMETOAdmin.DBLOG_TIME, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteReader", query, sw);
                                // The stopwatch is restarted after the ExecuteReader time has been
                                // logged, so the Post LoadIntoDataTable entry measures only the
                                // copy into the table.
                                sw.Restart();

                                try
                                {
                                    reader = new DatabaseReaderMySql687();
                                    // LoadIntoDataTable reads the whole result set into memory.
                                    // That is what allows the data reader to be closed here while
                                    // the returned object remains usable.
                                    reader.dt = reader.LoadIntoDataTable(dataReader);
                                }
                                finally
                                {
                                    // Closing is wrapped so that a close error can't replace an
                                    // exception thrown by LoadIntoDataTable. The using block then
                                    // disposes the reader as well.
                                    try { if (dataReader != null) dataReader.Close(); }
                                    catch (Exception) { }
                                }

                                sw.Stop();
                                // Post Execution Logging
                                logQuery(NORMETOAdmin.DBLOG_TIME, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post LoadIntoDataTable", query, sw);
                            } // DataReader is auto disposed by being in a using block

                            // The reader is returned from inside two finally blocks. The data
                            // reader is closed, and the command detached and disposed, before the
                            // caller receives reader.
                            return reader;
                        }
                        finally
                        {
                            try
                            {
                                // The connection is unhooked from the command so that disposing
                                // the command leaves the thread's connection in the list for later
                                // calls.
                                if (cmd != null) cmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(cmd);
                        }
                    }
                    catch (NullReferenceException ex)
                    {
                        // The NullReferenceException handler drops and closes the connection, logs
                        // the error, then lets handleConnectionFailure and the connection-loss
                        // rule choose between a retry and a rethrow.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        // Connection-type errors retry silently once per run of losses, then
                        // prompt before each further retry. Any other error is rethrown.
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (System.Threading.ThreadAbortException ex)
                    {
                        // ThreadAbortException gets the same drop, close, log and consult handling
                        // as the other non-MySQL types.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        throw ex;
                    }
                    catch (MySqlException ex)
                    {
                        // This MySqlException handler differs from runUpdate's in two ways. A
                        // differing message goes to runDBUpdate without asking ShouldRetryCommand
                        // first. A final failure is always rethrown rather than returned as an
                        // empty result.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        // The connection is still held here, so false is passed. The connection is
                        // dropped below only for a connection loss or a final failure.
                        Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        // IF it Failed b/c the Connection was Lost...
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // Close the connection and dispose of it
                            removeCurrentThreadsDbConn();
                            if (con != null) { try { con.Close(); } catch (Exception) { } }
                            BasicUtilities.Dispose(con);
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        // IF the last Exception is NOT The same, attempt to run the DBUpdate Manager
                        else if (lastException == null || (lastException != null && !String.Equals(lastException.Message, ex.Message)))
                        {
                            DatabaseExceptionMysql687 dbException = new DatabaseExceptionMysql687(ex);
                            // runDBUpdate receives the wrapped error and the query text. A true
                            // result runs the query again, with this error recorded so that the
                            // same message fails next time.
                            if (NORMETOAdmin.Admin.runDBUpdate(dbException, query))
                            {
                                lastException = ex;
                                continue;
                            }
                        }

                        // ELSE, close it
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        throw ex;
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        // In this method, SocketException is treated like the other transport
                        // errors. No message box is shown here, unlike runQuery_old and
                        // runQuery_GetDataTable.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // An InvalidOperationException is handled like the other non-MySQL types,
                        // and the connection is dropped before any decision is made.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (System.IO.IOException ex)
                    {
                        // An IOException follows the same pattern: drop, close, log, consult
                        // handleConnectionFailure, apply the connection-loss rule, otherwise
                        // rethrow.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        // The catch-all covers any other exception type, including an exception
                        // thrown by LoadIntoDataTable while the result is being copied.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                }
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // On the pool path, runQuery is re-entered on a worker with the same arguments,
                // and its reader comes back through DbReader.
                do
                {
                    DatabaseTask dbTask = new DatabaseTask();
                    DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                    {
                        try
                        {
                            // The nested call's reader is stored on the task data. A thrown
                            // exception goes to Ex instead.
                            dbTaskData2.DbReader = runQuery(query, promptForErrors, lastException);
                        }
                        catch (Exception ex)
                        {
                            // calling backtrace is lost.
                            try
                            {
                                if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                            }
                            catch (Exception) { }

                            dbTaskData2.Ex = ex;
                        }
                    }, new StackTrace());

                    // Run the DbTask
                    NORMETOThreadPool thePool = threadPool;
                    if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                    // The call waits for the worker, because the last argument is true, so
                    // DbReader or Ex is set by the time the next line reads them.
                    dbTask.runTask(dbTaskData, null, false, thePool, true);

                    // Check if there is an Exception
                    if (dbTaskData.Ex != null)
                    {
                        // IF the Failure was due to a database error & connection loss && shouldAlwaysRetry (due to Connection loss), check for Connection Loss
                        if (DatabaseConnection.isDatabaseConnectionException(dbTaskData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
                        {
                            // A connection failure that
                            // shouldAlwaysRetryAfterConnectionException_localDb allows to be
                            // retried prompts the user and queues the query again. Any other
                            // failure is rethrown on this thread.
                            attemptPromptForConnectionLoss();
                            continue;
                        }
                        // Else, throw the Exception since we don't know what to do
                        else throw dbTaskData.Ex;
                    }
                    else
                    {
                        // retrieve result
                        return dbTaskData.DbReader;
                    }
                } while (!RensaFen.ApplicationEnding);
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }

        /// <summary>
        /// An older query path that returns a reader wrapping the live MySqlDataReader instead of a
        /// filled table. Rows are read later by the caller, over this thread's connection. MySQL
        /// connections allow only one open reader at a time, so the returned reader has to be
        /// closed before that thread's connection runs another command.
        /// </summary>
        public override DatabaseReader runQuery_old(string query, bool promptForErrors, Exception lastException)
        {
            // Empty or null text returns an empty reader without taking a connection.
            if (String.IsNullOrEmpty(query)) return new DatabaseReaderMySql687();

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // One query id and one attempt counter per call. The counter is shared with
                // handleConnectionFailure by reference.
                long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
                int commandCount = 0;		// Number of times the Query has been Executed
                do
                {
                    // Pre Execution Logging
                    logQuery(NORMETOAdmin.DBLOG, queryId, commandCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query, null);

                    // Execute Query on Local System Database
                    MySqlConnection con = null;
                    try
                    {
                        MySqlCommand cmd = null;
                        MySqlDataReader dataReader = null;

                        // Borrows this thread's connection. Nothing on the success path detaches
                        // or closes it, because the returned reader still reads through it.
                        con = Connection2.getConnection_localDb();
                        // This path calls Open on the connection it receives. The other local
                        // paths don't call Open themselves.
                        con.Open();
                        cmd = new MySqlCommand(query, con);

                        Stopwatch sw = new Stopwatch();
                        sw.Start();
                        // Only the ExecuteReader call is timed, since rows are not read here.
                        dataReader = cmd.ExecuteReader(CommandBehavior.Default);
                        sw.Stop();
                        logQuery(NORMETOAdmin.DBLOG_TIME, queryId, commandCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteReader", query, sw);

                        // The wrapper takes the open MySqlDataReader itself, so the command,
                        // reader and connection all stay in use after this method returns.
                        DatabaseReaderMySql687 reader = new DatabaseReaderMySql687(dataReader);
                        return reader;
                    }
                    catch (NullReferenceException ex)
                    {
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        // Non-MySQL handlers pass true after dropping the connection; the
                        // MySqlException handler below passes false while it still holds it.
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (System.Threading.ThreadAbortException ex)
                    {
                        // ThreadAbortException goes through the same drop, log and consult
                        // sequence as the other transport errors.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        throw ex;
                    }
                    catch (MySqlException ex)
                    {
                        // The MySqlException handler keeps the connection until the error is known
                        // to be a lost connection or final, and allows one runDBUpdate retry for
                        // each new message.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        // IF it Failed b/c the Connection was Lost...
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // Close the connection and dispose of it
                            removeCurrentThreadsDbConn();
                            if (con != null) { try { con.Close(); } catch (Exception) { } }
                            BasicUtilities.Dispose(con);
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        // IF the last Exception is NOT The same, attempt to run the DBUpdate Manager
                        else if (lastException == null || (lastException != null && !String.Equals(lastException.Message, ex.Message)))
                        {
                            // No ShouldRetryCommand check is made here. Any new message goes
                            // straight to runDBUpdate with the query text.
                            DatabaseExceptionMysql687 dbException = new DatabaseExceptionMysql687(ex);
                            if (NORMETOAdmin.Admin.runDBUpdate(dbException, query))
                            {
                                lastException = ex;
                                continue;
                            }
                        }

                        // ELSE, close it
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        throw ex;
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        // The SocketException handler drops and closes the connection, then
                        // applies the usual retry and connection-loss rules.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        // When promptForErrors is set, the app source type is GarteLix and nothing
                        // is already waiting on the user, a socket failure that isn't retried also
                        // shows a message box. The exception is rethrown afterward either way.
                        if (promptForErrors && RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix) && !WaitingOnUser)
                            Logger.MessageBoxShow("Unable to Connect to DataBase. (Error in Socket)");
                        throw ex;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // InvalidOperationException is handled like the other transport errors,
                        // with no message box.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (System.IO.IOException ex)
                    {
                        // IOException uses the same sequence and rethrows when no retry applies.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        // The catch-all drops the connection, consults handleConnectionFailure and
                        // the connection-loss rule, then rethrows.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runQuery_old on a worker and returns its reader. That
                // reader's MySqlDataReader was opened on the worker thread's connection.
                do
                {
                    DatabaseTask dbTask = new DatabaseTask();
                    DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                    {
                        try
                        {
                            dbTaskData2.DbReader = runQuery_old(query, promptForErrors, lastException);
                        }
                        catch (Exception ex)
                        {
                            // calling backtrace is lost.
                            try
                            {
                                if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                            }
                            catch (Exception) { }

                            dbTaskData2.Ex = ex;
                        }
                    }, new StackTrace());

                    // Run the DbTask
                    NORMETOThreadPool thePool = threadPool;
                    if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                    // The call waits for the worker, because the last argument is true, before
                    // DbReader or Ex is read.
                    dbTask.runTask(dbTaskData, null, false, thePool, true);

                    // Check if there is an Exception
                    if (dbTaskData.Ex != null)
                    {
                        // IF the Failure was due to a database error & connection loss && shouldAlwaysRetry (due to Connection loss), check for Connection Loss
                        if (DatabaseConnection.isDatabaseConnectionException(dbTaskData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
                        {
                            attemptPromptForConnectionLoss();
                            continue;
                        }
                        // Else, throw the Exception since we don't know what to do
                        else throw dbTaskData.Ex;
                    }
                    else
                    {
                        // retrieve result
                        return dbTaskData.DbReader;
                    }
                } while (!RensaFen.ApplicationEnding);
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }

        /// <summary>
        /// Runs a query on the local database and returns the rows as a DataTable, with the
        /// command's timeout raised far above its default. promptForErrors affects only the
        /// socket-failure message box.
        /// </summary>
        public override DataTable runQuery_GetDataTable(string query, bool promptForErrors, Exception lastException)
        {

            // Empty or null text gives a new empty DataTable, not null.
            if (String.IsNullOrEmpty(query)) return new DataTable();

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // The id is requested with DBLOG || DBLOG_TIME as its flag and shared by every log
                // entry of this call. commandCount tells the attempts apart within those entries.
                long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);		// Get Query Id, for logging purposes
                int commandCount = 0;		// Number of times the Query has been Executed
                do
                {
                    // Pre Execution Logging
                    logQuery(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query, /* dbExecutionElapsedTime */ null);
                    // Execute Query on Local System Database
                    MySqlConnection con = null;
                    try
                    {
                        MySqlCommand cmd = null;
                        try
                        {
                            con = Connection2.getConnection_localDb();
                            // CommandTimeout counts seconds, so 2147483 is about 24.9 days. Its
                            // value in milliseconds, 2147483000, still fits under Int32.MaxValue
                            // (2147483647).
                            cmd = new MySqlCommand(query, con);

                            //The 2147483647ms timeout is more than 24 days -- seems like it should be enough.
                            cmd.CommandTimeout = 2147483; //Int32.MaxValue (Default = 30s)

                            DataTable table = null;

                            Stopwatch sw = new Stopwatch();
                            sw.Start();

                            // Default behaviour leaves the connection open after the reader
                            // closes, so the thread's connection stays usable for later calls.
                            using (MySqlDataReader reader = cmd.ExecuteReader(CommandBehavior.Default))
                            {
                                sw.Stop();
                                // Post Execution Logging
                                logQuery(NORMETOAdmin.DBLOG_TIME, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteReader", query, sw);
                                sw.Restart();

                                try
                                {
                                    DatabaseReaderMySql687 dbReader = new DatabaseReaderMySql687();
                                    // A new wrapper is used only for its LoadIntoDataTable helper.
                                    // The wrapper itself is not returned.
                                    table = dbReader.LoadIntoDataTable(reader);
                                }

                                // Close the database for both Success & Failure
                                finally
                                {
                                    // The reader is closed whether loading succeeded or threw.
                                    // Errors from closing are ignored so that they can't hide a
                                    // loading error.
                                    if (reader != null) { try { reader.Close(); } catch (Exception) { } }
                                }

                                sw.Stop();
                                // Post Execution Logging
                                logQuery(NORMETOAdmin.DBLOG_TIME, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post LoadIntoDataTable", query, sw);
                            } // reader is auto disposed by being in a using block
                            // The table is returned after the finally has unhooked the command
                            // from the connection and disposed it.
                            return table;
                        }
                        finally
                        {
                            try
                            {
                                if (cmd != null) cmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(cmd);
                        }
                    }
                    catch (MySqlException ex)
                    {
                        // The MySqlException handler follows the same order as in runQuery: log,
                        // consult handleConnectionFailure, connection-loss rule, one runDBUpdate
                        // retry per new message, otherwise drop and rethrow.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        // IF it Failed b/c the Connection was Lost...
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // Close the connection and dispose of it
                            removeCurrentThreadsDbConn();
                            if (con != null) { try { con.Close(); } catch (Exception) { } }
                            BasicUtilities.Dispose(con);
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        // IF the last Exception is NOT The same, attempt to run the DBUpdate Manager
                        else if (lastException == null || (lastException != null && !String.Equals(lastException.Message, ex.Message)))
                        {
                            // The error is wrapped only to pass it to runDBUpdate. A true result
                            // reruns the query.
                            DatabaseExceptionMysql687 dbException = new DatabaseExceptionMysql687(ex);
                            if (NORMETOAdmin.Admin.runDBUpdate(dbException, query))
                            {
                                lastException = ex;
                                continue;
                            }
                        }

                        // ELSE, close it
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        throw ex;
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        // The SocketException handler drops and closes the connection before
                        // deciding anything.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        // If no retry applies, the socket failure is shown to the user under the
                        // same conditions as in runQuery_old: promptForErrors, GarteLix, and
                        // nothing already waiting on the user.
                        if (promptForErrors && RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix) && !WaitingOnUser)
                            Logger.MessageBoxShow("Unable to Connect to DataBase. (Error in Socket)");
                        throw ex;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // InvalidOperationException is handled like the other transport errors.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (System.IO.IOException ex)
                    {
                        // IOException follows the same sequence.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        // The catch-all covers anything else, including errors from
                        // LoadIntoDataTable.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runQuery_GetDataTable on a worker and returns the table
                // stored in the DataTable field.
                do
                {
                    DatabaseTask dbTask = new DatabaseTask();
                    DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                    {
                        try
                        {
                            dbTaskData2.DataTable = runQuery_GetDataTable(query, promptForErrors, lastException);
                        }
                        catch (Exception ex)
                        {
                            // calling backtrace is lost.
                            try
                            {
                                if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                            }
                            catch (Exception) { }

                            dbTaskData2.Ex = ex;
                        }
                    }, new StackTrace());

                    // Run the DbTask
                    NORMETOThreadPool thePool = threadPool;
                    if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                    // The call waits for the worker, because the last argument is true.
                    dbTask.runTask(dbTaskData, null, false, thePool, true);

                    // Check if there is an Exception
                    if (dbTaskData.Ex != null)
                    {
                        // IF the Failure was due to a database error & connection loss && shouldAlwaysRetry (due to Connection loss), check for Connection Loss
                        if (DatabaseConnection.isDatabaseConnectionException(dbTaskData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
                        {
                            attemptPromptForConnectionLoss();
                            continue;
                        }
                        // Else, throw the Exception since we don't know what to do
                        else throw dbTaskData.Ex;
                    }
                    else
                    {
                        // retrieve result
                        return dbTaskData.DataTable;
                    }
                } while (!RensaFen.ApplicationEnding);
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }

        /// <summary>
        /// Loads several result sets of one query text into a DataSet, one DataTable per result
        /// set, and can be cancelled through bwWrap. commandCount here is the number of result sets
        /// to read. Retries are counted separately in connCommandCount. Cancellation is checked
        /// before most steps and returns null, and the inline loop also returns null if it ends
        /// because the application is ending.
        /// </summary>
        public override DataSet runQuery_GetDataSet(string query, int commandCount, bool promptForErrors, Exception lastException, ThreadWrapper bwWrap)
        {

            // Empty or null text gives an empty DataSet rather than null, so a null from the
            // inline path means cancellation or shutdown.
            if (String.IsNullOrEmpty(query)) return new DataSet();

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);		// Get Query Id, for logging purposes
                // This is the retry counter for handleConnectionFailure. It is kept apart from
                // commandCount, which sets how many tables are read.
                int connCommandCount = 0;		// Number of times the Query has been Executed
                do
                {
                    // Check for Cancellation Requested
                    if (ThreadWrapper.cancelled(bwWrap)) return null;

                    // Pre Execution Logging
                    logQuery(NORMETOAdmin.DBLOG, queryId, connCommandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query, /* dbExecutionElapsedTime */ null);

                    // Execute Query on Local System Database
                    DataSet dataSet = null;
                    // dataSet is reset on every attempt, so a retry after a partial load starts
                    // from an empty set.
                    MySqlConnection con = null;
                    try
                    {
                        MySqlCommand cmd = null;
                        try
                        {
                            // The canceler is started before the connection is taken. Leaving the
                            // using block disposes it on success, return, retry or exception.
                            using (CommandCanceler canceler = new CommandCanceler(bwWrap))
                            {
                                // run is called once per attempt, before any of the DbConn, DbCmd
                                // or DbReader properties are set.
                                canceler.run();

                                // Borrows this thread's connection. A cancellation noticed right
                                // after returns null before any command exists.
                                con = Connection2.getConnection_localDb();
                                if (ThreadWrapper.cancelled(bwWrap))
                                {
                                    return null;
                                }
                                // A separate DatabaseConnectionMySql687 is built around the same
                                // MySqlConnection, only to hand to the canceler. The per-thread
                                // entry itself isn't given to it.
                                canceler.DbConn = new DatabaseConnectionMySql687(this, RensaFen.DatabaseLocation.Local, null, false, null, con, null, false);

                                cmd = new MySqlCommand(query, con);
                                if (ThreadWrapper.cancelled(bwWrap))
                                {
                                    return null;
                                }
                                // The canceler receives a wrapper around this attempt's command
                                // before it executes.
                                canceler.DbCmd = new DatabaseCommandMySql687(cmd);

                                //The 2147483647ms timeout is more than 24 days -- seems like it should be enough.
                                cmd.CommandTimeout = 2147483; //Int32.MaxValue (Default = 30s)


                                Stopwatch sw = new Stopwatch();
                                sw.Start();
                                // The reader runs with default behaviour and lives until the end
                                // of this attempt. Its time to first result is logged before any
                                // rows are loaded.
                                using (MySqlDataReader reader = cmd.ExecuteReader(CommandBehavior.Default))
                                {
                                    sw.Stop();
                                    // Post Execution Logging
                                    logQuery(NORMETOAdmin.DBLOG_TIME, queryId, connCommandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteReader", query, sw);
                                    // The stopwatch is restarted so that the Post Load entry
                                    // measures only the table loading.
                                    sw.Restart();

                                    try
                                    {
                                        if (ThreadWrapper.cancelled(bwWrap))
                                        {
                                            return null;
                                        }
                                        // The canceler receives the reader before rows are pulled
                                        // from it.
                                        canceler.DbReader = new DatabaseReaderMySql687(reader);

                                        try
                                        {
                                            dataSet = new DataSet();
                                            // Constraints are switched off for the whole set, so
                                            // keys reported in the schema don't reject rows while
                                            // they are loaded.
                                            dataSet.EnforceConstraints = false;
                                            // Each pass adds a table and loads the current result
                                            // set into it. DataTable.Load moves the reader on to
                                            // the next result set when it finishes, so pass i
                                            // reads result set i. For example, "SELECT * FROM a;
                                            // SELECT * FROM b" with commandCount 2 gives Tables[0]
                                            // from a and Tables[1] from b.
                                            for (int i = 0; i < commandCount; i++)
                                            {
                                                if (ThreadWrapper.cancelled(bwWrap))
                                                {
                                                    return null;
                                                }
                                                DataTable table = new DataTable();
                                                // The table is added to the set before Load runs, so
                                                // it loads with the set's constraints switched off.
                                                dataSet.Tables.Add(table);
                                                try
                                                {
                                                    table.Load(reader);
                                                }
                                                catch (ConstraintException)
                                                {
                                                    // Do nothing
                                                    // Seems that the DB sends back a Primary Key & then a non-Primary Key for the same Column
                                                    // don't know why, but this exception is caught
                                                }
                                            }

                                            sw.Stop();
                                            // Post Execution Logging
                                            logQuery(NORMETOAdmin.DBLOG_TIME, queryId, connCommandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post Load", query, sw);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Loading errors are logged and passed to
                                            // handleConnectionFailure with the retry counter.
                                            // shouldNotFail restarts the whole query once the
                                            // finally blocks have closed the reader and disposed
                                            // the command. Otherwise the error moves on to the
                                            // outer handlers, which log it and consult
                                            // handleConnectionFailure a second time with the same
                                            // counter.
                                            logQueryError(NORMETOAdmin.DBLOG, queryId, connCommandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                                            // See if we need to handle the failure
                                            bool shouldNotFail = false;
                                            bool isHarsh = false;
                                            if (ThreadWrapper.cancelled(bwWrap))
                                            {
                                                return null;
                                            }
                                            // The load error is treated like a MySqlException
                                            // here, with false as the second argument, because the
                                            // connection hasn't been dropped.
                                            Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref connCommandCount, out shouldNotFail, out isHarsh);
                                            if (ThreadWrapper.cancelled(bwWrap))
                                            {
                                                return null;
                                            }
                                            if (isHarsh) throw ex;
                                            if (shouldNotFail) continue;

                                            // Errors that are neither harsh nor retried are
                                            // rethrown to the outer handlers below, which classify
                                            // them by type.
                                            throw ex;
                                        }
                                    }

                                    // Close the database for both Success & Failure
                                    finally
                                    {
                                        // The reader is closed on every exit from this attempt,
                                        // including cancellation returns and retries.
                                        if (reader != null) { try { reader.Close(); } catch (Exception) { } }
                                    }
                                } // reader is auto disposed by being in a using block
                            } // canceler is auto disposed by being in a using block
                        }
                        finally
                        {
                            // Dispose of the Command for both Success & Failure
                            try
                            {
                                // The command is unhooked from the thread's connection and
                                // disposed on every exit, so a retry builds a new command.
                                if (cmd != null) cmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(cmd);
                        }
                    }
                    catch (MySqlException ex)
                    {
                        // This MySqlException handler matches the one in runQuery_GetDataTable,
                        // with cancellation checks added.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, connCommandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);
                        // Cancellation is checked after logging and again after
                        // handleConnectionFailure, so a cancelled job returns null instead of
                        // retrying or rethrowing.
                        if (ThreadWrapper.cancelled(bwWrap)) return null;

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref connCommandCount, out shouldNotFail, out isHarsh);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        // IF it Failed b/c the Connection was Lost...
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // Close the connection and dispose of it
                            removeCurrentThreadsDbConn();
                            if (con != null) { try { con.Close(); } catch (Exception) { } }
                            BasicUtilities.Dispose(con);
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            // Cancellation is also checked before and after the connection-loss
                            // prompt, so a cancel made while the prompt was showing still returns
                            // null.
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            Connection.attemptPromptForConnectionLoss();
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            continue;
                        }

                        // IF the last Exception is NOT The same, attempt to run the DBUpdate Manager
                        else if (lastException == null || (lastException != null && !String.Equals(lastException.Message, ex.Message)))
                        {
                            // A new message gets one runDBUpdate attempt. A true result reruns the
                            // whole multi-result query.
                            DatabaseExceptionMysql687 dbException = new DatabaseExceptionMysql687(ex);
                            if (NORMETOAdmin.Admin.runDBUpdate(dbException, query))
                            {
                                lastException = ex;
                                continue;
                            }
                        }

                        // ELSE, close it
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        throw ex;
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        // The SocketException handler drops and closes the connection first, then
                        // checks cancellation before consulting handleConnectionFailure.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, connCommandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref connCommandCount, out shouldNotFail, out isHarsh);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            Connection.attemptPromptForConnectionLoss();
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            continue;
                        }
                        // Under the same conditions as the other query methods, a socket failure
                        // that isn't retried shows a message box before it is rethrown.
                        if (promptForErrors && RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix) && !WaitingOnUser)
                            Logger.MessageBoxShow("Unable to Connect to DataBase. (Error in Socket)");
                        throw ex;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // InvalidOperationException gets the transport-error handling with
                        // cancellation checks between the steps.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, connCommandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref connCommandCount, out shouldNotFail, out isHarsh);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            Connection.attemptPromptForConnectionLoss();
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            continue;
                        }
                        throw ex;
                    }
                    catch (System.IO.IOException ex)
                    {
                        // IOException is handled the same way.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, connCommandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref connCommandCount, out shouldNotFail, out isHarsh);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            Connection.attemptPromptForConnectionLoss();
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            continue;
                        }
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        // The catch-all also receives any errors rethrown by the load handler
                        // above, once they have passed through the finally blocks.
                        NORMETO_System_Exception.addData("Query", query, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, connCommandCount, /* database */ null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref connCommandCount, out shouldNotFail, out isHarsh);
                        if (ThreadWrapper.cancelled(bwWrap)) return null;
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            Connection.attemptPromptForConnectionLoss();
                            if (ThreadWrapper.cancelled(bwWrap)) return null;
                            continue;
                        }
                        throw ex;
                    }
                    // Reached only when the load loop finished without a return or continue, so
                    // dataSet holds one table for each result set read.
                    return dataSet;
                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The worker receives the same bwWrap, so a cancellation reaches the inline run
                // there and comes back as a null DataSetP.
                do
                {
                    DatabaseTask dbTask = new DatabaseTask();
                    DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                    {
                        try
                        {
                            // commandCount is passed through as the table count. The worker's
                            // retries start from a fresh connCommandCount.
                            dbTaskData2.DataSetP = runQuery_GetDataSet(query, commandCount, promptForErrors, lastException, bwWrap);
                        }
                        catch (Exception ex)
                        {
                            // calling backtrace is lost.
                            try
                            {
                                if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                            }
                            catch (Exception) { }

                            dbTaskData2.Ex = ex;
                        }
                    }, new StackTrace());

                    // Run the DbTask
                    NORMETOThreadPool thePool = threadPool;
                    if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                    // The call waits for the worker, because the last argument is true.
                    dbTask.runTask(dbTaskData, null, false, thePool, true);

                    // Check if there is an Exception
                    if (dbTaskData.Ex != null)
                    {
                        // IF the Failure was due to a database error & connection loss && shouldAlwaysRetry (due to Connection loss), check for Connection Loss
                        if (DatabaseConnection.isDatabaseConnectionException(dbTaskData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
                        {
                            attemptPromptForConnectionLoss();
                            continue;
                        }
                        // Else, throw the Exception since we don't know what to do
                        else throw dbTaskData.Ex;
                    }
                    else
                    {
                        // retrieve result
                        return dbTaskData.DataSetP;
                    }
                } while (!RensaFen.ApplicationEnding);
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }

        /// <summary>
        /// Runs a statement carrying one binary value on the local database and returns the
        /// affected-row count. Its error handling matches runQuery's MySqlException rules, plus a
        /// message box on catch-all failures in GarteLix builds.
        /// </summary>
        public override int runSaveFile(string update, byte[] data, Exception lastException)
        {
            // Empty or null text returns 0 without connecting. A null data array isn't checked
            // here.
            if (String.IsNullOrEmpty(update)) return 0;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
                int commandCount = 0;		// Number of times the Query has been Executed
                do
                {
                    // Pre Execution Logging
                    logQuery(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", update, /* dbExecutionElapsedTime */ null);

                    // Execute Query on Local System Database
                    MySqlConnection con = null;
                    try
                    {
                        MySqlCommand cmd = null;
                        try
                        {
                            // Borrows this thread's connection, which is detached from the command
                            // in the finally and left open.
                            con = Connection2.getConnection_localDb();
                            cmd = new MySqlCommand(update, con);

                            // data is bound under the bare name ? with no index, unlike the
                            // numbered ?0, ?1 names that runUpdate uses.
                            cmd.Parameters.AddWithValue("?", data);

                            Stopwatch sw = new Stopwatch();
                            sw.Start();
                            // Only ExecuteNonQuery is timed, and it is logged as Post
                            // ExecuteNonQuery.
                            int resultCount = cmd.ExecuteNonQuery();
                            sw.Stop();
                            // Post Execution Logging
                            logQuery(NORMETOAdmin.DBLOG_TIME, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteNonQuery", update, sw);
                            return resultCount;
                        }
                        finally
                        {
                            try
                            {
                                if (cmd != null) cmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(cmd);
                        }
                    }
                    catch (MySqlException ex)
                    {
                        // The MySqlException handler logs the error, consults
                        // handleConnectionFailure, applies the connection-loss rule and allows one
                        // runDBUpdate retry per new message; otherwise it drops the connection and
                        // rethrows.
                        NORMETO_System_Exception.addData("Query", update, ex);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        // IF it Failed b/c the Connection was Lost...
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // Close the connection and dispose of it
                            removeCurrentThreadsDbConn();
                            if (con != null) { try { con.Close(); } catch (Exception) { } }
                            BasicUtilities.Dispose(con);
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        // IF the last Exception is NOT The same, attempt to run the DBUpdate Manager
                        else if (lastException == null || (lastException != null && !String.Equals(lastException.Message, ex.Message)))
                        {
                            // No ShouldRetryCommand check is made before runDBUpdate in this
                            // method.
                            DatabaseExceptionMysql687 dbException = new DatabaseExceptionMysql687(ex);
                            if (NORMETOAdmin.Admin.runDBUpdate(dbException, update))
                            {
                                lastException = ex;
                                continue;
                            }
                        }

                        // ELSE, close it
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        throw ex;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // InvalidOperationException drops and closes the connection, then retries
                        // or rethrows under the usual rules.
                        NORMETO_System_Exception.addData("Query", update, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (System.IO.IOException ex)
                    {
                        // IOException is handled the same way.
                        NORMETO_System_Exception.addData("Query", update, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        // The catch-all uses the same sequence, but adds a message box before
                        // rethrowing.
                        NORMETO_System_Exception.addData("Query", update, ex);
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);
                        logQueryError(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        // In GarteLix builds, when nothing is already waiting on the user, the
                        // full exception text is shown before the rethrow.
                        if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix) && !WaitingOnUser)
                            Logger.MessageBoxShow("Error: in save bytes:" + ex);
                        throw ex;
                    }
                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runSaveFile on a worker with the same bytes and returns
                // its count.
                do
                {
                    DatabaseTask dbTask = new DatabaseTask();
                    DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                    {
                        try
                        {
                            dbTaskData2.Result = runSaveFile(update, data, lastException);
                        }
                        catch (Exception ex)
                        {
                            // calling backtrace is lost.
                            try
                            {
                                if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                            }
                            catch (Exception) { }

                            dbTaskData2.Ex = ex;
                        }
                    }, new StackTrace());

                    // Run the DbTask
                    NORMETOThreadPool thePool = threadPool;
                    if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                    // The call waits for the worker, because the last argument is true.
                    dbTask.runTask(dbTaskData, null, false, thePool, true);

                    // Check if there is an Exception
                    if (dbTaskData.Ex != null)
                    {
                        // IF the Failure was due to a database error & connection loss && shouldAlwaysRetry (due to Connection loss), check for Connection Loss
                        if (DatabaseConnection.isDatabaseConnectionException(dbTaskData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
                        {
                            attemptPromptForConnectionLoss();
                            continue;
                        }
                        // Else, throw the Exception since we don't know what to do
                        else throw dbTaskData.Ex;
                    }
                    else
                    {
                        // retrieve result
                        return dbTaskData.Result;
                    }
                } while (!RensaFen.ApplicationEnding);
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return 0;
        }

        /// <summary>
        /// Invokes dbAdapterAction on a data adapter built from query over this thread's
        /// connection, and logs how long the action took. The action does the actual fill or
        /// update. Errors from the database and from the action itself are handled together below.
        /// </summary>
        protected override void runActionsOnDatabaseAdapter(string query, DatabaseAdapterAction dbAdapterAction, Exception lastException)
        {
            // A missing query or action throws a plain Exception at once, before any read-only
            // check, retry or pool hop.
            if (String.IsNullOrEmpty(query)) throw new Exception("query is null or empty");
            if (dbAdapterAction == null) throw new Exception("dbAdapterAction is null");

            // Read-only mode skips every adapter action silently, unlike runUpdate, which still
            // lets ALTER and CREATE through.
            if (NORMETOAdmin.readOnlyMode) return;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
                int commandCount = 0;		// Number of times the Query has been Executed
                do
                {
                    // Pre Execution Logging
                    logQuery(NORMETOAdmin.DBLOG, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query, /* dbExecutionElapsedTime */ null);

                    // Execute Query on Local System Database
                    MySqlConnection con = null;
                    try
                    {
                        DatabaseDataAdapterMySql687 dbAdapter = null;
                        try
                        {
                            // con is fetched so the handlers below can close it. The adapter
                            // itself is given Connection2, this thread's connection wrapper.
                            con = Connection2.getConnection_localDb();
                            // Connection2 runs the per-thread lookup again. Under the lock, it
                            // finds the entry the previous line just used for this thread.
                            dbAdapter = new DatabaseDataAdapterMySql687(query, Connection2);

                            Stopwatch sw = new Stopwatch();
                            sw.Start();

                            // Exceptions thrown by the action surface here and reach the same
                            // typed handlers as database errors.
                            dbAdapterAction(dbAdapter);

                            sw.Stop();
                            // Post Execution Logging
                            logQuery(NORMETOAdmin.DBLOG_TIME, queryId, commandCount, /* database */ null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post Invoke", query, sw);

                            return;
                        }
                        finally
                        {
                            // Detach the Connection from the Adapter's Commands before disposing
                            try
                            {
                                if (dbAdapter != null)
                                {
                                    // The adapter's own command, its delete, insert, select and
                                    // update commands, and its connection field are all cleared
                                    // before disposal. As a result, nothing that is disposed still
                                    // references the thread's connection.
                                    if (dbAdapter.mysqlDatabaseCommand != null) dbAdapter.mysqlDatabaseCommand.Connection = null;
                                    dbAdapter.mysqlDatabaseConnection = null;
                                    if (dbAdapter.dataAdapter != null)
                                    {
                                        if (dbAdapter.dataAdapter.DeleteCommand != null) dbAdapter.dataAdapter.DeleteCommand.Connection = null;
                                        if (dbAdapter.dataAdapter.InsertCommand != null) dbAdapter.dataAdapter.InsertCommand.Connection = null;
                                        if (dbAdapter.dataAdapter.SelectCommand != null) dbAdapter.dataAdapter.SelectCommand.Connection = null;
                                        if (dbAdapter.dataAdapter.UpdateCommand != null) dbAdapter.dataAdapter.UpdateCommand.Connection = null;
                                    }
                                }
                            }
                            catch (Exception) { }
                            // Disposal happens on success and on failure, after the unhooking
                            // above. Errors from unhooking are ignored so disposal still runs.
                            BasicUtilities.Dispose(dbAdapter);
                        }
                    }
                    catch (MySqlException ex)
                    {
                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        // This MySqlException handler writes neither logQueryError nor addData. It
                        // consults handleConnectionFailure with false, because the connection is
                        // still held.
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        // Wrapping the error lets ShouldRetryCommand and ShouldThrowException
                        // classify it below, as in runUpdate.
                        DatabaseExceptionMysql687 dbException = new DatabaseExceptionMysql687(ex);
                        // IF it Failed b/c the Connection was Lost...
                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // Close the connection and dispose of it
                            removeCurrentThreadsDbConn();
                            if (con != null) { try { con.Close(); } catch (Exception) { } }
                            BasicUtilities.Dispose(con);
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        // IF the last Exception is NOT The same, attempt to run the DBUpdate Manager
                        else if (lastException == null || (lastException != null && !String.Equals(lastException.Message, ex.Message)))
                        {
                            // A new message gets one schema-update retry, but only when
                            // ShouldRetryCommand allows it and runDBUpdate returns true.
                            if (dbException.ShouldRetryCommand() && NORMETOAdmin.Admin.runDBUpdate(dbException, query))
                            {
                                lastException = ex;
                                continue;
                            }
                        }

                        // ELSE, close it
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        // Write out the Error
                        Logger.WriteError(ex);
                        // Depending on ShouldThrowException, the caught MySqlException is either
                        // rethrown or the method returns without running the action.
                        if (dbException.ShouldThrowException())
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "MySqlException thrown");
                            throw;
                        }
                        else
                            return;
                    }
                    catch (InvalidOperationException ex)
                    {
                        // InvalidOperationException drops and closes the connection first.
                        // Non-connection errors are written to Logger and rethrown.
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        // Write out the Error
                        Logger.WriteError(ex);
                        throw ex;
                    }
                    catch (System.IO.IOException ex)
                    {
                        // IOException is handled the same way, but is rethrown without writing to
                        // Logger.
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        // The catch-all, for errors from the action and anything else, is logged
                        // and rethrown unless a retry applies.
                        removeCurrentThreadsDbConn();
                        if (con != null) { try { con.Close(); } catch (Exception) { } }
                        BasicUtilities.Dispose(con);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        bool isHarsh = false;
                        Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref commandCount, out shouldNotFail, out isHarsh);
                        if (isHarsh) throw ex;
                        if (shouldNotFail) continue;

                        if (DatabaseConnection.isDatabaseConnectionException(ex))
                        {
                            // IF the last Exception is NOT the same, then Try Again. Otherwise, Prompt the User for Each Attempt
                            if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
                            {
                                lastException = ex;
                                continue;
                            }
                            else Connection.attemptPromptForConnectionLoss();
                            continue;
                        }

                        // Write out the Error
                        Logger.WriteError(ex);
                        throw ex;
                    }
                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path for a void action. Success breaks out of the loop, a retryable
                // connection loss prompts and queues the action again, and anything else is
                // rethrown.
                do
                {
                    DatabaseTask dbTask = new DatabaseTask();
                    DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                    {
                        try
                        {
                            // The action delegate runs on the worker thread. Whatever state it
                            // touches has to tolerate being run there.
                            runActionsOnDatabaseAdapter(query, dbAdapterAction, lastException);
                        }
                        catch (Exception ex)
                        {
                            // calling backtrace is lost.
                            try
                            {
                                if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                            }
                            catch (Exception) { }

                            dbTaskData2.Ex = ex;
                        }
                    }, new StackTrace());

                    // Run the DbTask
                    NORMETOThreadPool thePool = threadPool;
                    if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                    // The call waits for the worker, because the last argument is true, so Ex is
                    // final when it is checked.
                    dbTask.runTask(dbTaskData, null, false, thePool, true);

                    // Check if there is an Exception
                    if (dbTaskData.Ex != null)
                    {
                        // IF the Failure was due to a database error & connection loss && shouldAlwaysRetry (due to Connection loss), check for Connection Loss
                        if (DatabaseConnection.isDatabaseConnectionException(dbTaskData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
                        {
                            // Retries here re-queue the whole action, so dbAdapterAction can run
                            // more than once for a single call.
                            attemptPromptForConnectionLoss();
                            continue;
                        }
                        // Else, throw the Exception since we don't know what to do
                        else throw dbTaskData.Ex;
                    }
                    else
                    {
                        // no result returned.
                        break;
                    }
                } while (!RensaFen.ApplicationEnding);
            } // end of else !shouldRunOnThreadPool
        }



        /// <summary>
        /// Turns a list of column-to-text maps into rows shaped like tableName on the remote
        /// database db, and bulk-loads them through upload2MySQL. It returns upload2MySQL's count.
        /// con3 isn't read or assigned on either path.
        /// </summary>
        public override int runLoadBulk(string tableName, List<Dictionary<string, string>> updates, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con3)
        {
            // A null or empty list returns 0 without connecting.
            if (!ValneVo.NotNullOrEmpty(updates)) return 0;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // ix is the exception slot passed by reference to handleWebDbException, so
                // whatever it records carries into later attempts of this call.
                System.Exception ix = null;
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                // Each attempt draws a new query id inside the loop, unlike the local methods,
                // which draw one per call.
                do
                {
                    // Pre Execution Logging
                    long queryId = getQueryId(NORMETO_SSH_DB.dblog);

                    try
                    {
                        DataTable dt = null;
                        DatabaseCommandMySql687 dbCmd = null;
                        DatabaseDataAdapterMySql687 dbDataAdapter = null;

                        try
                        {
                            // Make the Connection to the Database
                            dbConn = Connection2;
                            // The connection is checked first: either db is marked to be ignored,
                            // or initConnection_webDb fails to connect this thread's connection to
                            // db. Either case returns 0 when failures for db are to be ignored,
                            // and otherwise raises through throwConnectionException_webDb.
                            if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
                            {
                                // Check to see whether we should 'ignore' the connection failure
                                if (ignoreConnectionFailure_webDb(db))
                                {
                                    // An ignored failure ends the whole call with 0. No rows are
                                    // built.
                                    handle_ignoreConnectionFailure_webDb(db);
                                    return 0;
                                }
                                // Else, throw the Exception
                                else
                                {
                                    // The exception thrown here reaches the catch below, where
                                    // handleWebDbException can still ask for a retry.
                                    throwConnectionException_webDb(db);
                                }
                            }

                            dt = new DataTable(tableName);
                            // SELECT * is used only so that FillSchema can give dt the table's
                            // columns and types. With SchemaType.Source, no rows are fetched.
                            dbCmd = new DatabaseCommandMySql687(new MySql.Data687.MySqlClient.MySqlCommand("SELECT * FROM " + tableName));
                            dbCmd.Connection = dbConn;
                            dbDataAdapter = new DatabaseDataAdapterMySql687(dbCmd);
                            // After this call, dt has the remote table's column names and data
                            // types, which the row loop below relies on.
                            dbDataAdapter.FillSchema(dt, SchemaType.Source);
                        }
                        finally
                        {
                            // Restarts the idle-close timer that the Connection getter stopped,
                            // whether or not the schema read succeeded.
                            if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                            BasicUtilities.Dispose(dbDataAdapter);
                            try
                            {
                                if (dbCmd != null) dbCmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbCmd);
                        }


                        // Each dictionary becomes one DataRow. Keys must be column names of the
                        // table: dt.Columns[colName] is null for any other key, and the resulting
                        // exception goes to the catch below.
                        foreach (Dictionary<string, string> dictionary in updates)
                        {
                            DataRow row = dt.NewRow();
                            foreach (string colName in dictionary.Keys)
                            {
                                string cellValue = string.Empty;
                                // The key comes from the same dictionary, so the lookup finds it,
                                // and cellValue takes the stored text.
                                if (!dictionary.TryGetValue(colName, out cellValue)) continue;
                                // if its type of UINT, then check the inbound value to make sure it is NOT negative
                                if (dt.Columns[colName].DataType.Name.Contains("UInt") && cellValue.StartsWith("-")) cellValue = "0";
                                // Negative text for unsigned columns (type names containing UInt,
                                // such as UInt32) is replaced by "0"; for example, "-3" for a
                                // UInt32 column stores 0. Each value passes through
                                // NORMETOAdmin.notNull before the DataRow converts it to the
                                // column's type.
                                row[colName] = NORMETOAdmin.notNull(cellValue);
                            }
                            dt.Rows.Add(row);
                        }

                        // upload2MySQL returns the number of rows in dt, so the result is the
                        // number of dictionaries, not a count from the server.
                        int result = upload2MySQL(dt, db, ref dbConn);
                        return result;
                    }
                    catch (Exception ex)
                    {
                        // Log the Error
                        logQueryError(NORMETO_SSH_DB.dblog, queryId, 0, db, /* query */ null, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        // handleWebDbException decides whether to retry through shouldNotFail.
                        // Otherwise the error is wrapped in an ApplicationException, with the
                        // caught exception as its inner exception.
                        handleWebDbException(ex, ref ix, ref dbConn, db, null, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        if (shouldNotFail) continue;

                        // Every unretried failure reaches the caller with this same message,
                        // whatever table was being loaded.
                        throw new ApplicationException("Error found in uploading Appointments", ex);

                    } // end of catch

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // There is no retry loop on this path, so a worker exception is rethrown as it is.
                // The worker uses its own local con2.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        // The nested call does the schema read, row building and upload on the
                        // worker thread.
                        dbTaskData2.Result = runLoadBulk(tableName, updates, db, ref con2);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                // The call waits for the worker, because the last argument is true.
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.Result;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return 0;
        }

        /// <summary>
        /// Writes myTable to a temporary CSV file under NORMETOAdmin.rootDir and bulk-loads it into
        /// the table named myTable.TableName on db. A null table returns 0.
        /// </summary>
        public override int upload2MySQL(DataTable myTable, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con3)
        {
            if (myTable == null) return 0;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // The temp file goes under NORMETOAdmin.rootDir and is named from the current tick
                // count. For example, ticks 638400000000000000 give rootDir +
                // "/temp/MySQL638400000000000000.csv", so calls made at different ticks use
                // different files.
                string myCSVFile = "/temp/MySQL" + DateTime.Now.Ticks.ToString() + ".csv";
                // create the file in the local server that we are going to UPLOAD
                try
                {
                    // The file is created empty first. An existing file with that name is left as
                    // it is. Any failure in this block is rethrown wrapped as an
                    // ApplicationException.
                    if (!System.IO.File.Exists(NORMETOAdmin.rootDir + myCSVFile))
                    {
                        System.IO.FileStream fs = null;
                        try
                        {
                            try
                            {
                                fs = new System.IO.FileStream(NORMETOAdmin.rootDir + myCSVFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                            }
                            catch (System.IO.DirectoryNotFoundException)
                            {
                                // If the temp directory doesn't exist, it is created and the open
                                // is tried once more. A second failure goes to the outer catch.
                                System.IO.Directory.CreateDirectory(NORMETOAdmin.rootDir + "/temp");
                                fs = new System.IO.FileStream(NORMETOAdmin.rootDir + myCSVFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                            }
                        }
                        finally
                        {
                            if (fs != null)
                            {
                                // clear the buffer and close
                                fs.Close();
                                fs.Dispose();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("Error creating temp file on local machine.", ex);
                }

                // createCSVfile writes the table's rows to that path. The loader below reads the
                // file expecting | between fields and CRLF between lines.
                NORMETO_SSH_DB.createCSVfile(myTable, NORMETOAdmin.rootDir + myCSVFile);

                // Upload the CSV file and load it
                DatabaseConnection dbConn = null;
                DatabaseBulkLoaderMysql687 bulkLoader = null;
                try
                {
                    // Make the Connection to the Database
                    dbConn = Connection2;
                    // If the connection is ignored or can't be made for db, the call returns 0
                    // when such failures are to be ignored, otherwise it throws. The CSV file
                    // written above stays on disk in both cases.
                    if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
                    {
                        // Check to see whether we should 'ignore' the connection failure
                        if (ignoreConnectionFailure_webDb(db))
                        {
                            handle_ignoreConnectionFailure_webDb(db);
                            return 0;
                        }
                        // Else, throw the Exception
                        else
                        {
                            throwConnectionException_webDb(db);
                        }
                    }

                    DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                    if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                        mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;
                    // MySqlBulkLoader works on the raw MySqlConnection of this thread's connection
                    // entry.
                    bulkLoader = new DatabaseBulkLoaderMysql687(new MySqlBulkLoader(mysqlDbConnection3.MySqlConnection));
                    bulkLoader.TableName = myTable.TableName;
                    // The terminators describe the CSV written above, and NumberOfLinesToSkip 0
                    // means the file has no header line to drop.
                    bulkLoader.FieldTerminator = "|";
                    bulkLoader.LineTerminator = "\r\n";
                    bulkLoader.FileName = NORMETOAdmin.rootDir + myCSVFile;
                    bulkLoader.NumberOfLinesToSkip = 0;

                    // Load sends the file to the server and loads it into the table named by
                    // myTable.TableName. Its own row count isn't kept.
                    bulkLoader.Load();
                }
                finally
                {
                    // The idle-close timer is restarted whether the load succeeded or threw.
                    if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                    try
                    {
                        // The bulk loader is unhooked from the connection before it is disposed,
                        // leaving the thread's connection open for later calls.
                        if (bulkLoader != null && bulkLoader.bulkLoader != null && bulkLoader.bulkLoader.Connection != null)
                            bulkLoader.bulkLoader.Connection = null;
                    }
                    catch (Exception) { }
                    BasicUtilities.Dispose(bulkLoader);
                }

                // Delete the Temp File
                try
                {
                    // The temp file is deleted after a successful load. Errors from the delete are
                    // ignored.
                    System.IO.File.Delete(NORMETOAdmin.rootDir + myCSVFile);
                }
                catch (Exception ex)
                {
                    string exceptionStr = ex.Message;
                }

                // The count returned is the number of rows in myTable, not a figure reported by
                // the server.
                return myTable.Rows.Count;
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters upload2MySQL on a worker without a retry loop, and
                // rethrows any failure as it is.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        dbTaskData2.Result = upload2MySQL(myTable, db, ref con2);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                // The call waits for the worker, because the last argument is true.
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.Result;
            } // end of else !shouldRunOnThreadPool
        }

        /// <summary>
        /// Runs a parameterised non-query on the remote database db and returns the affected-row
        /// count. When handleWebDbException handles a failure, it writes its classification to
        /// dbException. Empty text returns 0, and so does a connection failure that is to be
        /// ignored, without running anything.
        /// </summary>
        public override int runUpdate(string update, SqlQueryConditionCollection valueSetColl, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con3, bool leaveConnectionOpen,
            Exception lastException, out DatabaseException dbException)
        {
            // dbException is set to null up front, so early returns and successes report no error.
            dbException = null;

            // Empty or null text returns 0 with dbException null.
            if (String.IsNullOrEmpty(update)) return 0;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                // The attempt counter and dbConn last across retries, and dbConn is passed by
                // reference to handleWebDbException on each failure.
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                do
                {
                    // Execute Query on Remote Web Server Database
                    try
                    {
                        // Logged before connecting, once per attempt when NORMETO_SSH_DB.dblog is
                        // on.
                        if (NORMETO_SSH_DB.dblog) Logger.Write(db + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + update);

                        DatabaseCommandMySql687 dbCmd = null;
                        try
                        {
                            // Make the Connection to the Database
                            dbConn = Connection2;
                            // The connection is checked first: either db is marked to be ignored,
                            // or initConnection_webDb fails to connect this thread's connection to
                            // db. Either case returns 0 when such failures are ignored, and
                            // otherwise throws into the catch below.
                            if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
                            {
                                // Check to see whether we should 'ignore' the connection failure
                                if (ignoreConnectionFailure_webDb(db))
                                {
                                    handle_ignoreConnectionFailure_webDb(db);
                                    return 0;
                                }
                                // Else, throw the Exception
                                else
                                {
                                    throwConnectionException_webDb(db);
                                }
                            }

                            DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                            if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                                mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;
                            // The wrapper is built over this thread's connection, cast to the
                            // MySQL type when it is one.
                            dbCmd = new DatabaseCommandMySql687(update, mysqlDbConnection3);
                            // Parameters bind the same way as in the local runUpdate, as ?index in
                            // index order. The one difference is that conditions without a
                            // dataType are not skipped here.
                            if (valueSetColl != null && ValneVo.NotNullOrEmpty(valueSetColl.condWrapList))
                            {
                                List<SqlQueryCondition> valueSetColl2 = null;
                                foreach (SqlQueryCondition condWrap in valueSetColl.condWrapList)
                                {
                                    if (condWrap.cmdParamIndex == null) continue;
                                    // Add it to the valueSetColl2
                                    ValneVo.Add(ref valueSetColl2, condWrap);
                                }
                                if (ValneVo.NotNullOrEmpty(valueSetColl2))
                                {
                                    // Sort it by Index
                                    ValneVo.Sort(ref valueSetColl2, SqlQueryCondition.CompareCmdParamIndex());
                                    // After the sort, parameters are added in ascending
                                    // cmdParamIndex order, so indexes 1 and 0 are added as ?0,
                                    // then ?1.
                                    foreach (SqlQueryCondition condWrap in valueSetColl2)
                                    {
                                        dbCmd.Parameters.AddWithValue("?" + condWrap.cmdParamIndex, condWrap.value);
                                    }
                                }
                            }

                            // The statement runs through the wrapper's ExecuteNonQueryWithTimeOut,
                            // and its count is returned through the finally below.
                            int resultCount = dbCmd.ExecuteNonQueryWithTimeOut();
                            return resultCount;
                        }
                        finally
                        {
                            // Runs on every exit from the attempt. It restarts the idle-close
                            // timer, unhooks both the wrapped MySqlCommand and the wrapper from
                            // the connection, and disposes the command. Each unhook is guarded so
                            // a failure can't stop the disposal.
                            if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                            try
                            {
                                if (dbCmd.Command != null) dbCmd.Command.Connection = null;
                            }
                            catch (Exception) { }
                            try
                            {
                                if (dbCmd != null) dbCmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbCmd);
                        }
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", update, ex);
                        bool shouldNotFail = false;
                        // lastException is passed by reference, so handleWebDbException can record
                        // this failure for the next attempt. dbException is assigned on every
                        // failure that reaches it.
                        handleWebDbException(ex, ref lastException, ref dbConn, db, update, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail, out dbException);
                        if (shouldNotFail) continue;

                        // With no retry granted, the exception is rethrown. dbException, already
                        // set by handleWebDbException, is lost to the caller along with the return
                        // value.
                        throw ex;
                    }

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runUpdate on a worker without a retry loop. The nested
                // call's dbException comes back through dbEx.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        // The worker's out value is written straight into dbTaskData2.dbEx, which
                        // the caller copies back after the task completes.
                        dbTaskData2.Result = runUpdate(update, valueSetColl, db, ref con2, leaveConnectionOpen, lastException, out dbTaskData2.dbEx);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else
                {
                    // retrieve calculated data
                    dbException = dbTaskData.dbEx;

                    // Result and dbEx are read after the worker has finished, because the runTask
                    // call above waits.
                    return dbTaskData.Result;
                }
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return 0;
        }

        /// <summary>
        /// Runs a plain non-query on db with no parameters and returns the affected-row count.
        /// After handleWebDbException declines to retry, some failures are turned into results
        /// instead of exceptions.
        /// </summary>
        public override int run5Update(string update, NORMETO_SSH_DB.ExternalDB db, bool leaveConnectionOpen, ref DatabaseConnection con3, Exception lastException)
        {
            if (String.IsNullOrEmpty(update)) return 0;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                do
                {
                    // Execute Query on Remote Web Server Database
                    try
                    {
                        // The database, the Open/Close flag and the statement are logged before
                        // every attempt when dblog is on.
                        if (NORMETO_SSH_DB.dblog) Logger.Write(db + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + update);

                        DatabaseCommandMySql687 dbCmd = null;
                        try
                        {
                            // Make the Connection to the Database
                            dbConn = Connection2;
                            if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
                            {
                                // Check to see whether we should 'ignore' the connection failure
                                if (ignoreConnectionFailure_webDb(db))
                                {
                                    handle_ignoreConnectionFailure_webDb(db);
                                    return 0;
                                }
                                // Else, throw the Exception
                                else
                                {
                                    throwConnectionException_webDb(db);
                                }
                            }

                            DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                            if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                                mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;
                            dbCmd = new DatabaseCommandMySql687(update, mysqlDbConnection3);
                            // The statement runs through the wrapper's timeout-aware call. Its
                            // count is logged on success when dblog is on.
                            int resultCount = dbCmd.ExecuteNonQueryWithTimeOut();

                            // A success entry looks like db,SUCCESS=1,statement, with the count
                            // taken from resultCount.
                            if (NORMETO_SSH_DB.dblog) Logger.Write(db + ",SUCCESS=" + resultCount + "," + update);
                            return resultCount;
                        }
                        finally
                        {
                            if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                            try
                            {
                                if (dbCmd != null && dbCmd.Command != null) dbCmd.Command.Connection = null;
                            }
                            catch (Exception) { }
                            try
                            {
                                if (dbCmd != null) dbCmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbCmd);
                        }
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", update, ex);
                        bool shouldNotFail = false;
                        handleWebDbException(ex, ref lastException, ref dbConn, db, update, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        if (shouldNotFail) continue;

                        // For failures that are not retried, a statement beginning CREATE USER or
                        // DROP DATABASE returns 0. An INSERT INTO whose error message contains
                        // "Duplicate entry" returns 1. The prefixes match only with the case as
                        // written, so "insert into" in lower case is rethrown.
                        if (update.StartsWith("CREATE USER") || update.StartsWith("DROP DATABASE"))
                            return 0;
                        else if (update.StartsWith("INSERT INTO") && ex.Message.Contains("Duplicate entry"))
                            return 1;

                        // Any other unretried failure is rethrown to the caller.
                        throw ex;
                    }

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters run5Update on a worker and returns its count. A worker
                // failure is rethrown without a retry loop.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        dbTaskData2.Result = run5Update(update, db, leaveConnectionOpen, ref con2, lastException);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.Result;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return 0;
        }

        /// <summary>
        /// Saves bytes through a statement with one Blob parameter on db and returns the
        /// affected-row count. A failure that isn't retried returns 0 instead of throwing, after
        /// showing an error box in GarteLix builds.
        /// </summary>
        public override int runSaveFile(string update, byte[] bytes, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con3, bool leaveConnectionOpen)
        {
            if (String.IsNullOrEmpty(update)) return 0;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                Exception ix = null;
                // The query id, retry counter and ix belong to this call, and ix carries the last
                // exception between attempts.
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                do
                {
                    // Logged at the start of every attempt, retries included, when dblog is on.
                    if (NORMETO_SSH_DB.dblog) Logger.Write(db + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + update);


                    // Execute Query on Remote Web Server Database
                    DatabaseCommandMySql687 dbCmd = null;
                    try
                    {
                        // Make the Connection to the Database
                        dbConn = Connection2;
                        // If the connection is ignored or can't be made for db, the call returns 0
                        // when such failures are to be ignored; otherwise the exception raised
                        // goes to the catch below.
                        if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
                        {
                            // Check to see whether we should 'ignore' the connection failure
                            if (ignoreConnectionFailure_webDb(db))
                            {
                                handle_ignoreConnectionFailure_webDb(db);
                                return 0;
                            }
                            // Else, throw the Exception
                            else
                            {
                                throwConnectionException_webDb(db);
                            }
                        }

                        DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                        if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                            mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;

                        // The command wraps this thread's connection. Its text is expected to
                        // contain the single parameter bound below.
                        dbCmd = new DatabaseCommandMySql687(update, mysqlDbConnection3);
                        // AddWithValue is given the Blob type constant as its value. The next line
                        // replaces that value with bytes, leaving one parameter named ?.
                        dbCmd.Parameters.AddWithValue("?", MySql.Data687.MySqlClient.MySqlDbType.Blob);
                        dbCmd.Parameters[0].Value = bytes;

                        // perform the query 
                        int resultCount = dbCmd.ExecuteNonQueryWithTimeOut();
                        return resultCount;
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", update, ex);
                        bool shouldNotFail = false;
                        try
                        {
                            // Errors thrown by handleWebDbException itself are swallowed.
                            // shouldNotFail then stays false, so the method ends with 0.
                            handleWebDbException(ex, ref ix, ref dbConn, db, update, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        }
                        catch (Exception) { }
                        if (shouldNotFail) continue;

                        // In GarteLix builds, a failure that isn't retried shows the full
                        // exception text in a box. Other builds return 0 silently.
                        if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                            CustomMessageBox.ShowBox("Error: Saving File", "Error: in save bytes:" + ex);
                        return 0;
                    }
                    finally
                    {
                        // This finally belongs to the attempt's try, so it also runs before each
                        // retry. It restarts the close timer and disposes that attempt's command.
                        if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                        try
                        {
                            if (dbCmd.Command != null) dbCmd.Command.Connection = null;
                        }
                        catch (Exception) { }
                        try
                        {
                            if (dbCmd != null) dbCmd.Connection = null;
                        }
                        catch (Exception) { }
                        BasicUtilities.Dispose(dbCmd);
                    }

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runSaveFile on a worker and returns its count. The
                // worker's own handling already turns most failures into 0.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        dbTaskData2.Result = runSaveFile(update, bytes, db, ref con2, leaveConnectionOpen);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.Result;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return 0;
        }

        /// <summary>
        /// Convenience form. Empty text returns an empty reader; otherwise it calls the runQuery
        /// overload that takes a connection reference, passing a null reference and false.
        /// </summary>
        public override DatabaseReader runQuery(string query, NORMETO_SSH_DB.ExternalDB db)
        {
            if (String.IsNullOrEmpty(query)) return new DatabaseReaderMySql687();
            DatabaseConnection con = null;
            // con starts as null and is passed by reference. Whatever the overload leaves in it is
            // not returned from here.
            return runQuery(query, db, ref con, false);
        }


        /// <summary>
        /// Runs query on db and returns a DatabaseReaderMySql687 whose dt holds the rows. The
        /// reader itself is closed and disposed in the finally before the caller receives it, so
        /// callers work from dt. An ignored connection failure gives an empty reader.
        /// </summary>
        public override DatabaseReader runQuery(string query, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con3, bool leaveConnectionOpen, Exception lastException)
        {
            if (String.IsNullOrEmpty(query)) return new DatabaseReaderMySql687();

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                do
                {
                    try
                    {
                        // Logged on every attempt when dblog is on, with db and the Open/Close
                        // flag before the query text.
                        if (NORMETO_SSH_DB.dblog) Logger.Write(db + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + query);

                        DatabaseReader dbReader = null;
                        DatabaseReaderMySql687 reader = null;
                        DatabaseCommandMySql687 dbCmd = null;

                        try
                        {
                            // Make the Connection to the Database
                            dbConn = Connection2;
                            // If the connection is ignored or can't be made for db, the call
                            // returns an empty reader when such failures are to be ignored;
                            // otherwise the exception goes to the catch below.
                            if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
                            {
                                // Check to see whether we should 'ignore' the connection failure
                                if (ignoreConnectionFailure_webDb(db))
                                {
                                    handle_ignoreConnectionFailure_webDb(db);
                                    return new DatabaseReaderMySql687();
                                }
                                // Else, throw the Exception
                                else
                                {
                                    throwConnectionException_webDb(db);
                                }
                            }

                            DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                            if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                                mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;
                            dbCmd = new DatabaseCommandMySql687(query, mysqlDbConnection3);

                            // ExecuteReaderWithTimeout returns the wrapper's reader. The cast
                            // below expects a DatabaseReaderMySql687.
                            dbReader = dbCmd.ExecuteReaderWithTimeout(CommandBehavior.Default);
                            if (dbReader != null)
                            {
                                reader = (DatabaseReaderMySql687)dbReader;
                                // The rows are copied into dt while the reader is still open.
                                // Closing it in the finally is what makes dt the only usable
                                // content afterward.
                                reader.dt = reader.LoadIntoDataTable(reader.DataReader);
                            }
                            return dbReader;
                        }
                        finally
                        {
                            // Restarts the close timer, then closes and disposes the reader, and
                            // unhooks and disposes the command. This runs on return, on retry and
                            // on throw.
                            if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                            try
                            {
                                if (dbReader != null) dbReader.Close();
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbReader);
                            try
                            {
                                if (dbCmd.Command != null) dbCmd.Command.Connection = null;
                            }
                            catch (Exception) { }
                            try
                            {
                                if (dbCmd != null) dbCmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbCmd);
                        }
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", query, ex);
                        bool shouldNotFail = false;
                        // lastException is passed by reference, so a failure recorded here affects
                        // how handleWebDbException treats the next attempt.
                        handleWebDbException(ex, ref lastException, ref dbConn, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        if (shouldNotFail) continue;

                        throw ex;
                    }

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runQuery on a worker and returns its reader. Any failure
                // is rethrown without a retry loop.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        dbTaskData2.DbReader = runQuery(query, db, ref con2, leaveConnectionOpen, lastException);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.DbReader;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }

        /// <summary>
        /// Reads query on db into a DataTable built column by column from the reader's schema, then
        /// filled row by row by position. Empty text, or a connection failure that is to be
        /// ignored, gives an empty table.
        /// </summary>
        public override DataTable runQuery_GetDataTable(string query, NORMETO_SSH_DB.ExternalDB db, Exception lastException)
        {
            // Empty or null text returns a new empty table without connecting.
            if (String.IsNullOrEmpty(query)) return new DataTable();

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                do
                {
                    // Execute Query on Remote Web Server Database
                    DataTable table = null;
                    DatabaseCommandMySql687 dbCmd = null;
                    try
                    {
                        // Make the Connection to the Database
                        dbConn = Connection2;
                        // If the connection is ignored or can't be made for db, the call returns
                        // an empty table when such failures are ignored, and otherwise throws to
                        // the catch below.
                        if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
                        {
                            // Check to see whether we should 'ignore' the connection failure
                            if (ignoreConnectionFailure_webDb(db))
                            {
                                handle_ignoreConnectionFailure_webDb(db);
                                return new DataTable();
                            }
                            // Else, throw the Exception
                            else
                            {
                                throwConnectionException_webDb(db);
                            }
                        }

                        DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                        if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                            mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;
                        // The command wraps this thread's connection, and ExecuteReader below uses
                        // the wrapper's default behaviour.
                        dbCmd = new DatabaseCommandMySql687(query, mysqlDbConnection3);

                        // The reader is disposed at the end of the block, after the explicit Close
                        // at its end.
                        using (var reader = dbCmd.ExecuteReader())
                        {
                            table = new DataTable();
                            DataSet dataSetP = new DataSet();
                            // The table sits in a DataSet with constraints switched off, so the
                            // Unique flags copied from the schema don't reject duplicate rows
                            // while the table is filled.
                            dataSetP.EnforceConstraints = false;
                            dataSetP.Tables.Add(table);

                            MySqlDataReader mysqlReader = null;
                            if (reader.DataReader != null && reader.DataReader is MySqlDataReader)
                                mysqlReader = (MySqlDataReader)reader.DataReader;

                            // GetSchemaTable has one row per result column. ColumnName, DataType,
                            // IsUnique, AllowDBNull and IsAutoIncrement of each row become a
                            // DataColumn. For example, a result of id INT AUTO_INCREMENT and name
                            // VARCHAR gives an Int32 column flagged auto-increment and a String
                            // column.
                            var schemaTable = mysqlReader.GetSchemaTable();
                            List<DataColumn> columns = new List<DataColumn>();

                            if (schemaTable != null)
                            {
                                foreach (DataRow row in schemaTable.Rows)
                                {
                                    string columnName = Convert.ToString(row["ColumnName"]);
                                    // The DataType cell holds the column's .NET type, which the
                                    // DataColumn takes as its own.
                                    DataColumn column = new DataColumn(columnName, (Type)row["DataType"]);
                                    column.Unique = (bool)row["IsUnique"];
                                    column.AllowDBNull = (bool)row["AllowDBNull"];
                                    column.AutoIncrement = (bool)row["IsAutoIncrement"];
                                    columns.Add(column);
                                    table.Columns.Add(column);
                                }
                            }
                            // Each reader row becomes one DataRow, with values copied by position:
                            // column i takes reader[i].
                            while (reader.Read())
                            {
                                var dataRow = table.NewRow();
                                for (int i = 0; i < columns.Count; i++)
                                {
                                    // The columns list keeps the schema's order, so position i in
                                    // the reader and columns[i] refer to the same result column.
                                    dataRow[columns[i]] = reader[i];
                                }
                                table.Rows.Add(dataRow);
                            }
                            // The reader is closed before the using block disposes it. A retry
                            // opens a new one.
                            reader.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", query, ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        // lastException is passed by reference, so handleWebDbException sees the
                        // previous attempt's failure.
                        handleWebDbException(ex, ref lastException, ref dbConn, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        if (shouldNotFail) continue;

                        throw ex;
                    }
                    finally
                    {
                        // Dispose for both Success & Failure
                        if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                        // The finally runs before each retry as well as before the return below.
                        // It restarts the close timer and disposes that attempt's command.
                        try
                        {
                            if (dbCmd.Command != null) dbCmd.Command.Connection = null;
                        }
                        catch (Exception) { }
                        try
                        {
                            if (dbCmd != null) dbCmd.Connection = null;
                        }
                        catch (Exception) { }
                        BasicUtilities.Dispose(dbCmd);
                    }
                    // table is being returned, so we can't dispose of it now
                    return table;
                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runQuery_GetDataTable on a worker and returns the table
                // stored in DataTable.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        dbTaskData2.DataTable = runQuery_GetDataTable(query, db, lastException);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.DataTable;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }

        /// <summary>
        /// Builds a data adapter for query on db over this thread's connection and returns it. con
        /// is set through ref to the connection that was used. Empty text, or a connection failure
        /// that is to be ignored, returns null.
        /// </summary>
        public override DatabaseDataAdapter runQuery_DataAdapter(string query, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen, Exception lastException)
        {
            // Empty or null text returns null rather than an empty adapter.
            if (String.IsNullOrEmpty(query)) return null;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                int commandCount = 0;		// Number of times the Query has been Executed
                do
                {
                    // Execute Query on Remote Web Server Database
                    try
                    {
                        if (NORMETO_SSH_DB.dblog) Logger.Write(db + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + query);

                        DatabaseCommandMySql687 dbCmd = null;
                        try
                        {
                            // Make the Connection to the Database
                            con = Connection2;
                            // con is set through ref before the connection check, so the caller
                            // sees this thread's connection even when null is returned for an
                            // ignored failure.
                            if (ignoreConnection_webDb(db) || !con.initConnection_webDb(db))
                            {
                                // Check to see whether we should 'ignore' the connection failure
                                if (ignoreConnectionFailure_webDb(db))
                                {
                                    handle_ignoreConnectionFailure_webDb(db);
                                    return null;
                                }
                                // Else, throw the Exception
                                else
                                {
                                    throwConnectionException_webDb(db);
                                }
                            }

                            DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                            if (con != null && con is DatabaseConnectionMySql687)
                                mysqlDbConnection3 = (DatabaseConnectionMySql687)con;

                            // As in the local query methods, the wrapped command's timeout is set
                            // to 2147483 seconds.
                            dbCmd = new DatabaseCommandMySql687(query, mysqlDbConnection3);

                            //The 2147483647ms timeout is more than 24 days -- seems like it should be enough.
                            dbCmd.Command.CommandTimeout = 2147483;

                            // The adapter is built around the wrapper command, which carries the
                            // query text and the thread's connection.
                            return new DatabaseDataAdapterMySql687(dbCmd);
                        }
                        finally
                        {
                            try
                            {
                                if (dbCmd.Command != null) dbCmd.Command.Connection = null;
                            }
                            catch (Exception) { }
                            try
                            {
                                if (dbCmd != null) dbCmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbCmd);
                        }
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", query, ex);
                        bool shouldNotFail = false;
                        // con itself is passed to handleWebDbException by reference, so whatever
                        // it leaves there is what the caller sees.
                        handleWebDbException(ex, ref lastException, ref con, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        if (shouldNotFail) continue;

                        throw ex;
                    }

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The worker uses its own con2, so the caller's con isn't updated on this path.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        // The nested call's adapter comes back through DbDataAdapter. A failure
                        // goes to Ex and is rethrown below.
                        dbTaskData2.DbDataAdapter = runQuery_DataAdapter(query, db, ref con2, leaveConnectionOpen, lastException);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.DbDataAdapter;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }

        /// <summary>
        /// Like the remote runQuery, but with the wrapper's CommandTimeout set to 5 and an extra
        /// log entry once the connection is up. Retries share a local ix rather than a last
        /// exception supplied by the caller.
        /// </summary>
        public override DatabaseReader run5Query(string query, NORMETO_SSH_DB.ExternalDB db, bool leaveConnectionOpen, ref DatabaseConnection con3)
        {
            if (String.IsNullOrEmpty(query)) return new DatabaseReaderMySql687();

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                Exception ix = null;
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                do
                {
                    try
                    {
                        // Logged on every attempt when dblog is on.
                        if (NORMETO_SSH_DB.dblog) Logger.Write(db + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + query);

                        // Execute Query on Remote Web Server Database
                        DatabaseCommandMySql687 dbCmd = null;
                        DatabaseReader dbReader = null;
                        try
                        {
                            // Make the Connection to the Database
                            dbConn = Connection2;
                            if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
                            {
                                // Check to see whether we should 'ignore' the connection failure
                                if (ignoreConnectionFailure_webDb(db))
                                {
                                    handle_ignoreConnectionFailure_webDb(db);
                                    return new DatabaseReaderMySql687();
                                }
                                // Else, throw the Exception
                                else
                                {
                                    throwConnectionException_webDb(db);
                                }
                            }

                            // Written only after the connection check succeeded, which separates
                            // connection failures from query failures in the dblog output.
                            if (NORMETO_SSH_DB.dblog) Logger.Write(db + ",Connection established.");

                            DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                            if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                                mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;

                            dbCmd = new DatabaseCommandMySql687(query, mysqlDbConnection3);
                            // 5 here, compared with 2147483 in the long-running local and adapter
                            // paths.
                            dbCmd.CommandTimeout = 5;
                            // The reader comes from the wrapper's timeout-aware execute and is
                            // cast to the MySQL wrapper when not null.
                            dbReader = dbCmd.ExecuteReaderWithTimeout(CommandBehavior.Default);

                            if (dbReader != null)
                            {
                                DatabaseReaderMySql687 reader = (DatabaseReaderMySql687)dbReader;
                                // dt is filled before the finally closes and disposes the reader,
                                // so the returned object carries only the copied rows.
                                reader.dt = reader.LoadIntoDataTable(reader.DataReader);
                            }

                            // Transform the Command to a Reader and return
                            return dbReader;
                        }
                        finally
                        {
                            // Restarts the close timer and releases the reader and command on
                            // every exit, retries included.
                            if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                            try
                            {
                                if (dbReader != null) dbReader.Close();
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbReader);
                            try
                            {
                                if (dbCmd != null && dbCmd.Command != null) dbCmd.Command.Connection = null;
                            }
                            catch (Exception) { }
                            try
                            {
                                if (dbCmd != null) dbCmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbCmd);
                        }
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", query, ex);
                        bool shouldNotFail = false;
                        // ix carries this attempt's failure into the next one through
                        // handleWebDbException.
                        handleWebDbException(ex, ref ix, ref dbConn, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        if (shouldNotFail) continue;

                        throw ex;
                    }

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters run5Query on a worker and returns its reader, rethrowing
                // any failure as it is.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        dbTaskData2.DbReader = run5Query(query, db, leaveConnectionOpen, ref con2);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.DbReader;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }


        /// <summary>
        /// Query online database
        /// </summary>
        public override DatabaseReader runQuery_OnlineApptDb_Sye(string query, bool leaveConnectionOpen, ref DatabaseConnection con3, bool debugFlag)
        {
            // The database is always NORMETO_SSH_DB.ExternalDB.OnlineScheduler. Empty text, or a
            // connection failure that is to be ignored, gives an empty reader. The finally closes
            // and disposes the reader after its rows are copied into dt.
            if (String.IsNullOrEmpty(query)) return new DatabaseReaderMySql687();

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                Exception ix = null;
                // The query id and retry counter belong to this call. ix holds the last exception
                // for handleWebDbException across attempts.
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                do
                {
                    try
                    {
                        // QueryToLog is called on every attempt with the Open/Close flag, the
                        // query text and debugFlag.
                        DatabaseHandler.QueryToLog((leaveConnectionOpen ? "Open" : "Close") + "," + query, debugFlag);

                        DatabaseReader dbReader = null;
                        DatabaseCommandMySql687 dbCmd = null;
                        try
                        {
                            // Make the Connection to the Database
                            dbConn = Connection2;
                            // The target database is fixed to OnlineScheduler for the connection
                            // check, the ignore handling, the exception and the failure handling.
                            if (ignoreConnection_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler) || !dbConn.initConnection_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler))
                            {
                                // Check to see whether we should 'ignore' the connection failure
                                if (ignoreConnectionFailure_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler))
                                {
                                    handle_ignoreConnectionFailure_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
                                    return new DatabaseReaderMySql687();
                                }
                                // Else, throw the Exception
                                else
                                {
                                    throwConnectionException_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
                                }
                            }

                            DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                            if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                                mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;
                            dbCmd = new DatabaseCommandMySql687(query, mysqlDbConnection3);
                            // Caching is switched off for this command only.
                            dbCmd.EnableCaching = false;

                            // The wrapper's timeout-aware execute returns the reader, whose rows
                            // are copied into dt below.
                            dbReader = dbCmd.ExecuteReaderWithTimeout(CommandBehavior.Default);

                            // Convert IDataReader to DatabaseReaderMySql687
                            if (dbReader != null)
                            {
                                DatabaseReaderMySql687 reader = (DatabaseReaderMySql687)dbReader;
                                // load the table.
                                reader.dt = reader.LoadIntoDataTable(reader.DataReader);
                            }
                            return dbReader;
                        }
                        finally
                        {
                            // Restarts the close timer, closes and disposes the reader, and
                            // unhooks and disposes the command, on every exit.
                            if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                            try
                            {
                                if (dbReader != null) dbReader.Close();
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbReader);
                            try
                            {
                                if (dbCmd.Command != null) dbCmd.Command.Connection = null;
                            }
                            catch (Exception) { }
                            try
                            {
                                if (dbCmd != null) dbCmd.Connection = null;
                            }
                            catch (Exception) { }
                            BasicUtilities.Dispose(dbCmd);
                        }
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", query, ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        // handleWebDbException gets the fixed database along with ix, so retries
                        // use the same target.
                        handleWebDbException(ex, ref ix, ref dbConn, NORMETO_SSH_DB.ExternalDB.OnlineScheduler, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        if (shouldNotFail) continue;

                        throw ex;
                    }

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runQuery_OnlineApptDb_Sye on a worker with the same
                // debugFlag and returns its reader.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        dbTaskData2.DbReader = runQuery_OnlineApptDb_Sye(query, leaveConnectionOpen, ref con2, debugFlag);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.DbReader;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return null;
        }

        /// <summary>
        /// Update online database
        /// </summary>
        public override int runUpdate_OnlineApptDb_Sye(string update, bool leaveConnectionOpen, ref DatabaseConnection con3)
        {
            // Empty or null text returns 0. The target is always
            // NORMETO_SSH_DB.ExternalDB.OnlineScheduler, no parameters are bound, and nothing is
            // logged before the statement runs.
            if (String.IsNullOrEmpty(update)) return 0;

            // If should not run on threadPool, then run and return on the same thread
            if (!shouldRunOnThreadPool())
            {
                // Get Query Id, for logging purposes
                Exception ix = null;
                long queryId = getQueryId(NORMETO_SSH_DB.dblog);
                int commandCount = 0;		// Number of times the Query has been Executed
                DatabaseConnection dbConn = null;
                do
                {
                    DatabaseCommandMySql687 dbCmd = null;
                    try
                    {
                        // Make the Connection to the Database
                        dbConn = Connection2;
                        // If OnlineScheduler is marked to be ignored, or can't be connected, the
                        // call returns 0 when such failures are ignored; otherwise it throws into
                        // the catch below.
                        if (ignoreConnection_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler) || !dbConn.initConnection_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler))
                        {
                            // Check to see whether we should 'ignore' the connection failure
                            if (ignoreConnectionFailure_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler))
                            {
                                handle_ignoreConnectionFailure_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
                                return 0;
                            }
                            // Else, throw the Exception
                            else
                            {
                                throwConnectionException_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
                            }
                        }

                        DatabaseConnectionMySql687 mysqlDbConnection3 = null;
                        if (dbConn != null && dbConn is DatabaseConnectionMySql687)
                            mysqlDbConnection3 = (DatabaseConnectionMySql687)dbConn;
                        dbCmd = new DatabaseCommandMySql687(update, mysqlDbConnection3);
                        // The affected-row count from the wrapper's timeout-aware call is returned
                        // through the finally.
                        int resultCount = dbCmd.ExecuteNonQueryWithTimeOut();
                        return resultCount;
                    }
                    catch (Exception ex)
                    {
                        NORMETO_System_Exception.addData("Query", update, ex);

                        // See if we need to handle the failure
                        bool shouldNotFail = false;
                        // On failure, handleWebDbException decides between a retry and a rethrow,
                        // with ix carrying the last failure.
                        handleWebDbException(ex, ref ix, ref dbConn, NORMETO_SSH_DB.ExternalDB.OnlineScheduler, update, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref commandCount, out shouldNotFail);
                        if (shouldNotFail) continue;

                        throw ex;
                    }
                    finally
                    {
                        // This finally belongs to the attempt's try, so it runs before each retry
                        // too. It restarts the close timer and disposes that attempt's command.
                        if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
                        try
                        {
                            if (dbCmd.Command != null) dbCmd.Command.Connection = null;
                        }
                        catch (Exception) { }
                        try
                        {
                            if (dbCmd != null) dbCmd.Connection = null;
                        }
                        catch (Exception) { }
                        BasicUtilities.Dispose(dbCmd);
                    }

                } while (!RensaFen.ApplicationEnding);
            }

            // Else, get a ThreadPool thread to run the Code and return
            else
            {
                // The pool path re-enters runUpdate_OnlineApptDb_Sye on a worker, waits for it,
                // and returns its count or rethrows its failure.
                DatabaseTask dbTask = new DatabaseTask();
                DatabaseConnection con2 = null;
                DatabaseTask.TaskData dbTaskData = new DatabaseTask.TaskData(this, delegate (DatabaseTask.TaskData dbTaskData2)
                {
                    try
                    {
                        dbTaskData2.Result = runUpdate_OnlineApptDb_Sye(update, leaveConnectionOpen, ref con2);
                    }
                    catch (Exception ex)
                    {
                        // calling backtrace is lost.
                        try
                        {
                            if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace);
                        }
                        catch (Exception) { }

                        dbTaskData2.Ex = ex;
                    }
                }, new StackTrace());

                // Run the DbTask
                NORMETOThreadPool thePool = threadPool;
                if (BasicUtilities.IsMainThread && threadPool_forMainThread != null) thePool = threadPool_forMainThread;
                dbTask.runTask(dbTaskData, null, false, thePool, true);

                // Check if there is an Exception
                if (dbTaskData.Ex != null) throw dbTaskData.Ex;
                else return dbTaskData.Result;
            } // end of else !shouldRunOnThreadPool

            // should not reach here
            return 0;
        }
    }
}
