using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Threading;

using VelteRix;
using normeto.opti.utilities;

using MySql.Data.MySqlClient;


namespace normeto.libs
{
	/// <summary>
	/// The per-thread connection list, its lock object, inactivityTimeoutConnection,
	/// connectionString, databaseLocation, externalDb and both thread pools are inherited members.
	/// All the connection bookkeeping here works on that shared state, so a change to how the list
	/// is sorted or searched affects every method below.
	/// </summary>
	public class DatabaseHandlerMySql : DatabaseHandler
	{
		/// <summary>
		/// Returns the calling thread's connection, creating or reopening it if needed. The whole
		/// lookup runs under dbConn_threadIdSorted_list_lockObj because it searches, re-keys,
		/// re-sorts and inserts into the shared list, and an unlocked reader could see the list
		/// while it is half-sorted.
		/// </summary>
		public override DatabaseConnection Connection
		{
			get
			{
				DatabaseConnection dbConn = null;

				lock (dbConn_threadIdSorted_list_lockObj)
				{
					// The probe carries only a managed thread id for the comparer. A null id
					// matches an entry that no thread currently owns.
					DatabaseConnectionMySql searchConn = new DatabaseConnectionMySql() { threadPool_thread_managedThreadId = null };

					// The first search looks for an unowned connection in the sorted list, using
					// CompareManagedThreadId as the ordering.
					dbConn = ValneVo.SearchList_GetFirstMatching<DatabaseConnection>(searchConn, dbConn_threadIdSorted_list, DatabaseConnection.CompareManagedThreadId());

					if (dbConn == null) //if it is not found then if thread pool has any available connections then get that one otherwise add new one to pool (if capacity allows) 
					{
						// No free entry was found, so the probe is re-keyed to the current thread
						// to find a connection this thread already owns.
						searchConn.threadPool_thread_managedThreadId = Thread.CurrentThread.ManagedThreadId;
						// The result can still be null when the thread has never been given a
						// connection, or when its entry was removed by removeCurrentThreadsDbConn
						// after a connection failure.
						dbConn = ValneVo.SearchList_GetFirstMatching<DatabaseConnection>(searchConn, dbConn_threadIdSorted_list, DatabaseConnection.CompareManagedThreadId());
					}
					else //if conn was found in list then re-sort to maintain order of available conn to front of list
					{
						// Claims the free connection by stamping it with the current thread's id.
						// This changes its sort key, so the list must be re-sorted at once or
						// later searches that depend on the order could miss entries.
						dbConn.threadPool_thread_managedThreadId = Thread.CurrentThread.ManagedThreadId;

						// Re-sorting after the key change keeps the list ordered for the next
						// search. Entries still holding a null id stay grouped together, as the
						// else-comment above says.
						ValneVo.Sort<DatabaseConnection>(ref dbConn_threadIdSorted_list, DatabaseConnection.CompareManagedThreadId());
					}

					// Reached when no free connection exists and the thread owns none, so a new
					// one is needed.
					if (dbConn == null)
					{
						// The new connection is created already bound to the current thread id, so
						// it sorts into this thread's slot and the second search finds it on later
						// calls from the same thread.
						dbConn = new DatabaseConnectionMySql(this, databaseLocation, externalDb, false, Thread.CurrentThread.ManagedThreadId, connectionString, false);

						// Inserting in sorted position keeps the ordering invariant without a full
						// re-sort.
						ValneVo.InsertIntoSortedList<DatabaseConnection>(ref dbConn_threadIdSorted_list, dbConn, DatabaseConnection.CompareManagedThreadId());
					}

					// While a thread holds the connection, its inactivity close timer is stopped.
					// The legacy run methods restart it with resetAndStartCloseTimer in their
					// finally blocks. A null or non-positive inactivityTimeoutConnection disables
					// both the stop and the restart.
					if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.stopCloseTimer();

					// A connection is re-initialised when its MySqlConnection is null or in any
					// state other than Open, for example Closed or Broken. A connection that was
					// reused or freshly created is therefore ready to execute before it is
					// returned.
					if (!(((DatabaseConnectionMySql)dbConn).MySqlConnection != null && ((DatabaseConnectionMySql)dbConn).MySqlConnection.State.Equals(ConnectionState.Open)))
					{
						// Initialisation uses the handler's current connectionString, so a string
						// set by getNewDatabaseConnection(string) takes effect here on the next
						// reopen.
						dbConn.init(databaseLocation, connectionString);
					}
				}

				// The returned object is still listed under the current thread. Callers share it
				// across calls and do not dispose it, which is why the run methods only detach
				// their commands from it.
				return dbConn;
			}
		}

		/// <summary>
		/// Gives the MySQL-typed view of Connection that every run method uses. An entry in the
		/// list that is not a DatabaseConnectionMySql makes the cast throw InvalidCastException.
		/// </summary>
		public DatabaseConnectionMySql Connection2
		{
			get
			{
				// Each read of Connection2 runs the full locked lookup again, including the
				// open-state check and the timer stop.
				return (DatabaseConnectionMySql)Connection;
			}
		}

		/// <summary>
		/// Passes every threading option straight to the base handler. The only MySQL-specific
		/// setup is the connector type, which tells shared code which SQL dialect this handler
		/// speaks.
		/// </summary>
		public DatabaseHandlerMySql(RensaFen.DatabaseLocation databaseLocation, NORMETO_SSH_DB.ExternalDB? externalDb, bool useThreadPool = true, bool areNotBackgroundThreads = false, int maxThreadCount = 2, bool threadPool_forMainThread = false, long? timeoutInMs_getConnection = null, ThreadWrapper.QueueType threadPool_queueType = ThreadWrapper.QueueType.Queue, bool enable_threadQueueCountDown = false) : base(databaseLocation, externalDb, useThreadPool, areNotBackgroundThreads, maxThreadCount, threadPool_forMainThread, timeoutInMs_getConnection, threadPool_queueType, enable_threadQueueCountDown)
		{
			connectorType = SqlHandler.ConnectorType.MySql;
		}

		/// <summary>
		/// Builds a connection with a null thread id. It is never inserted into the per-thread
		/// list, so the caller owns it and must close it. The Connection getter never hands it out.
		/// </summary>
		public override DatabaseConnection getNewDatabaseConnection()
		{
			return new DatabaseConnectionMySql(this, databaseLocation, externalDb, false, null, connectionString, true);
		}

		/// <summary>
		/// Overwrites the handler-wide connectionString before building the connection. Any later
		/// reopen in the Connection getter, on any thread, therefore also uses this string.
		/// </summary>
		public override DatabaseConnection getNewDatabaseConnection(string connectionString)
		{
			this.connectionString = connectionString;
			return new DatabaseConnectionMySql(this, databaseLocation, externalDb, false, null, this.connectionString, true);
		}

		public override DatabaseCommand getNewDatabaseCommand()
		{
			return new DatabaseCommandMySql();
		}

		/// <summary>
		/// The adapter gets a brand-new standalone connection from getNewDatabaseConnection rather
		/// than the thread's shared one, so disposing the adapter's connection does not touch the
		/// per-thread list.
		/// </summary>
		public override DatabaseDataAdapter getNewDatabaseDataAdapter(string selectCommandText)
		{
			return new DatabaseDataAdapterMySql(selectCommandText, (DatabaseConnectionMySql)getNewDatabaseConnection());
		}

		#region Private Methods

		#region TryRunQueries

		#region Legacy

		/// <summary>
		/// Runs a non-query, optionally with positional parameters, and returns the affected-row
		/// count from ExecuteNonQueryWithTimeOut. Connection or execution failures go to
		/// handleWebDbException, which can request another attempt and fills dbException. Empty
		/// text, an ignorable connection failure, or the loop ending at shutdown all yield 0.
		/// </summary>
		public override int runUpdate(string update, SqlQueryConditionCollection valueSetColl, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con3, bool leaveConnectionOpen, Exception lastException, out DatabaseException dbException)
		{
			// dbException is an out parameter, so it must be assigned on every path, including the
			// early returns below.
			dbException = null;
			if (string.IsNullOrEmpty(update)) return 0; //if query is empty then return
			else
			{
				// Inline path. The retry loop below is driven by handleWebDbException through
				// shouldRetry and attemptCount.
				if (!shouldRunOnThreadPool())
				{
					// The query id ties together every log line written for this call across its
					// retries. attemptCount is passed by ref so the exception handler can count
					// attempts across loop iterations.
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					DatabaseConnection dbConn = null;
					do
					{
						try
						{
							// Logging records the target database, the leaveConnectionOpen flag
							// and the SQL text before each attempt.
							if (NORMETO_SSH_DB.dblog) Logger.Write(db.ToString() + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + update);
							DatabaseCommandMySql dbCmd = null;
							try
							{
								// The connection is fetched again on every attempt, so a retry
								// after the handler dropped or replaced the connection picks up a
								// fresh one.
								dbConn = Connection2;
								// When the target web database is set to be ignored, or
								// initConnection_webDb fails, the command is not run. The call
								// either returns quietly or throws into the outer catch.
								if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
								{
									// An ignorable failure returns 0 as if nothing was updated,
									// after handle_ignoreConnectionFailure_webDb has dealt with
									// it. The finally below still runs with dbCmd null.
									if (ignoreConnectionFailure_webDb(db))
									{
										handle_ignoreConnectionFailure_webDb(db);
										return 0;
									}
									// The exception thrown here reaches the outer catch, where
									// handleWebDbException decides whether to retry the
									// connection.
									throwConnectionException_webDb(db);
								}

								DatabaseConnectionMySql mySqlDbConn = null;
								if (dbConn != null && dbConn is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)dbConn;
								// The command wraps the thread's shared connection. The finally
								// below detaches it again so disposing the command leaves that
								// connection open for reuse.
								dbCmd = new DatabaseCommandMySql(update, mySqlDbConn);

								// Only conditions that carry a cmdParamIndex become parameters.
								// The rest of valueSetColl is ignored here.
								if (valueSetColl != null && valueSetColl.condWrapList.NotNullOrEmpty())
								{
									List<SqlQueryCondition> sqlqcList = null;
									foreach (SqlQueryCondition sqlqc in valueSetColl.condWrapList)
									{
										if (!sqlqc.cmdParamIndex.HasValue) continue;
										else ValneVo.Add(ref sqlqcList, sqlqc);
									}
									if (sqlqcList.NotNullOrEmpty())
									{
										// Sorting by cmdParamIndex matters because parameters are
										// added in list order and then addressed by position. With
										// indexes {2,0,1}, the sort yields 0,1,2, so ?0, ?1 and ?2
										// are added in that order and Parameters[0..2] line up
										// with them. This holds only when the indexes start at 0
										// and have no gaps.
										ValneVo.Sort(ref sqlqcList, SqlQueryCondition.CompareCmdParamIndex());
										foreach (SqlQueryCondition sqlqc in sqlqcList)
										{
											// A condition without a dataType is skipped entirely,
											// so no parameter is added for its index.
											if (!sqlqc.dataType.HasValue) continue;
											else
											{
												MySqlDbType? mySqlDataType = null;
												// The LongBlob data type maps to
												// MySqlDbType.LongBlob.
												if (sqlqc.dataType.Value.Equals(SqlColumn.DataType.LongBlob)) mySqlDataType = MySqlDbType.LongBlob;
												dbCmd.Parameters.Add("?" + sqlqc.cmdParamIndex, mySqlDataType.Value);
												// The value is set by positional index, not by the
												// "?n" name, which relies on the ordering
												// established above.
												dbCmd.Parameters[sqlqc.cmdParamIndex.Value].Value = sqlqc.value;
											}
										}
									}
								}

								// Any exception from execution passes through the finally first
								// and then reaches the catch below.
								return dbCmd.ExecuteNonQueryWithTimeOut();
							}
							finally
							{
								// This restarts the inactivity timer that the Connection getter
								// stopped, so the shared connection can close itself after sitting
								// idle.
								if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
								try
								{
									// The command is detached from the shared connection in two
									// separate try blocks, first the inner command and then the
									// wrapper, so a failure in one step does not skip the other or
									// the dispose.
									if (dbCmd != null && dbCmd.Command != null) dbCmd.Command.Connection = null;
								}
								catch (Exception) { }
								try
								{
									if (dbCmd != null) dbCmd.Connection = null;
								}
								catch (Exception) { }

								// Only the command is disposed. The thread's connection stays open
								// and stays listed for the next call.
								BasicUtilities.Dispose(dbCmd);
							}
						}
						catch (Exception ex)
						{
							// The SQL text is attached to the exception's data so that whoever
							// logs the exception later can see which statement failed.
							NORMETO_System_Exception.addData("Query", update, ex);
							bool shouldRetry = false;
							// handleWebDbException receives dbConn by ref and can replace it. It
							// sets shouldRetry, bumps attemptCount and fills dbException.
							handleWebDbException(ex, ref lastException, ref dbConn, db, update, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry, out dbException);
							// continue jumps to the while test, so a retry happens only while the
							// application is not ending.
							if (shouldRetry) continue;
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path. The same method is called again inside a DatabaseTask, and on the
					// worker thread shouldRunOnThreadPool() is evaluated anew to decide how the
					// recursive call runs.
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseConnection con2 = null;
					// The lambda stores the result and dbException in the task data. It catches
					// everything, so the exception is carried back to the caller instead of being
					// lost on the worker thread.
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { dbTaskData2.Result = runUpdate(update, valueSetColl, db, ref con2, leaveConnectionOpen, lastException, out dbTaskData2.dbEx); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					// On the main thread, a configured main-thread pool is used. Otherwise the
					// general pool is used. The last argument is true here, the same slot that the
					// latest runUpdate fills with !dontWaitForResult.
					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					// A captured exception is rethrown on the caller's thread. If the worker could
					// add the caller's stack trace, it is found in Data["CallingStackTrace"].
					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					dbException = dbFunctionData.dbEx;
					return dbFunctionData.Result;
				}
			}
			// Reached only when the retry loop ends because RensaFen.ApplicationEnding became
			// true.
			return 0;
		}

		/// <summary>
		/// Runs a parameterless non-query like runUpdate above and logs the row count on success.
		/// After retries are exhausted it turns some failures into plain return values instead of
		/// exceptions.
		/// </summary>
		public override int run5Update(string update, NORMETO_SSH_DB.ExternalDB db, bool leaveConnectionOpen, ref DatabaseConnection con3, Exception lastException)
		{
			if (string.IsNullOrEmpty(update)) return 0; //if query is empty then return
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					DatabaseConnection dbConn = null;
					do
					{
						try
						{
							if (NORMETO_SSH_DB.dblog) Logger.Write(db.ToString() + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + update);
							DatabaseCommandMySql dbCmd = null;
							try
							{
								dbConn = Connection2;
								if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
								{
									if (ignoreConnectionFailure_webDb(db))
									{
										handle_ignoreConnectionFailure_webDb(db);
										return 0;
									}
									throwConnectionException_webDb(db);
								}

								DatabaseConnectionMySql mySqlDbConn = null;
								if (dbConn != null && dbConn is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)dbConn;
								dbCmd = new DatabaseCommandMySql(update, mySqlDbConn);
								int retVal = dbCmd.ExecuteNonQueryWithTimeOut();
								// The success line logs the affected-row count next to the
								// statement, but only when dblog is on.
								if (NORMETO_SSH_DB.dblog) Logger.Write(db.ToString() + ",SUCCESS=" + retVal.ToString() + "," + update);
								return retVal;
							}
							finally
							{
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
							bool shouldRetry = false;
							// This overload of handleWebDbException reports no dbException. Only
							// shouldRetry and the ref counters come back.
							handleWebDbException(ex, ref lastException, ref dbConn, db, update, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry);
							if (shouldRetry) continue;
							// A failed CREATE USER or DROP DATABASE is swallowed and returns 0.
							// The prefix test is case-sensitive, so "create user ..." written in
							// lower case still throws.
							if (update.StartsWith("CREATE USER") || update.StartsWith("DROP DATABASE")) return 0;
							// An INSERT that fails on a duplicate key returns 1, as if one row had
							// been written. For example, "INSERT INTO t ..." with the message
							// "Duplicate entry '5' for key 'PRIMARY'" yields 1.
							if (update.StartsWith("INSERT INTO") && ex.Message.Contains("Duplicate entry")) return 1;
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path, identical in shape to runUpdate's, minus any dbException to pass
					// back.
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseConnection con2 = null;
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { dbTaskData2.Result = run5Update(update, db, leaveConnectionOpen, ref con2, lastException); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					return dbFunctionData.Result;
				}
			}
			return 0;
		}

		/// <summary>
		/// Writes a byte array through a single positional blob parameter, for example an INSERT or
		/// UPDATE with one "?" placeholder. Unlike the other legacy methods, a failure that is not
		/// retried returns 0 instead of throwing.
		/// </summary>
		public override int runSaveFile(string update, byte[] bytes, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con3, bool leaveConnectionOpen)
		{
			if (string.IsNullOrEmpty(update)) return 0; //if query is empty then return
			else
			{
				if (!shouldRunOnThreadPool())
				{
					// lastException starts null on each call because this overload does not take
					// one from the caller.
					Exception lastException = null;
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					DatabaseConnection dbConn = null;
					do
					{
						// The statement is logged on every attempt, before the connection is even
						// fetched.
						if (NORMETO_SSH_DB.dblog) Logger.Write(db.ToString() + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + update);
						DatabaseCommandMySql dbCmd = null;
						try
						{
							dbConn = Connection2;
							if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
							{
								if (ignoreConnectionFailure_webDb(db))
								{
									handle_ignoreConnectionFailure_webDb(db);
									return 0;
								}
								throwConnectionException_webDb(db);
							}

							DatabaseConnectionMySql mySqlDbConn = null;
							if (dbConn != null && dbConn is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)dbConn;
							dbCmd = new DatabaseCommandMySql(update, mySqlDbConn);
							// The statement must contain exactly one "?" placeholder, which this
							// Blob parameter fills at position 0.
							dbCmd.Parameters.Add("?", MySqlDbType.Blob);
							dbCmd.Parameters[0].Value = bytes;
							return dbCmd.ExecuteNonQueryWithTimeOut();
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", update, ex);
							bool shouldRetry = false;
							try
							{
								// handleWebDbException is wrapped in its own try so that anything
								// it throws cannot escape. Any such throw leaves shouldRetry
								// false, and the method then falls through to the error path.
								handleWebDbException(ex, ref lastException, ref dbConn, db, update, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry);
							}
							catch (Exception) { }
							if (shouldRetry) continue;
							// Only for the GarteLix application source type is the user shown the
							// failure. All callers get 0.
							if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
								CustomMessageBox.ShowBox("Error: Saving File", "Error: in save bytes:" + ex);
							return 0;
						}
						finally
						{
							// The null check guards the case where fetching Connection2 itself
							// threw before dbConn was assigned.
							if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) if (dbConn != null) dbConn.resetAndStartCloseTimer();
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
				else
				{
					// Pool path. The worker's int result or exception is carried back through the
					// task data.
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseConnection con2 = null;
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { dbTaskData2.Result = runSaveFile(update, bytes, db, ref con2, leaveConnectionOpen); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					return dbFunctionData.Result;
				}
			}
			return 0;
		}

		/// <summary>
		/// Convenience overload. It passes a fresh null connection reference and
		/// leaveConnectionOpen = false to the runQuery overload that accepts them.
		/// </summary>
		public override DatabaseReader runQuery(string query, NORMETO_SSH_DB.ExternalDB db)
		{
			// An empty query returns an empty reader rather than null, so callers can read from it
			// without a null check.
			if (string.IsNullOrEmpty(query)) return new DatabaseReaderMySql(); //if query is empty then return empty DatabaseReader
			else
			{
				DatabaseConnection dbConn = null;
				return runQuery(query, db, ref dbConn, false);
			}
		}

		/// <summary>
		/// Runs a select against a web database. Before returning, it copies every row into the
		/// reader's dt table. The finally block then closes and disposes the live data reader, so
		/// the caller receives a reader whose data lives in that in-memory table.
		/// </summary>
		public override DatabaseReader runQuery(string query, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con3, bool leaveConnectionOpen, Exception lastException)
		{
			if (string.IsNullOrEmpty(query)) return new DatabaseReaderMySql(); //if query is empty then return empty DatabaseReader
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					DatabaseConnection dbConn = null;
					do
					{
						try
						{
							if (NORMETO_SSH_DB.dblog) Logger.Write(db.ToString() + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + query);
							DatabaseReader dbReader = null;
							DatabaseCommandMySql dbCmd = null;
							try
							{
								dbConn = Connection2;
								if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
								{
									if (ignoreConnectionFailure_webDb(db))
									{
										handle_ignoreConnectionFailure_webDb(db);
										// An ignorable connection failure returns an empty reader,
										// matching the empty-query case.
										return new DatabaseReaderMySql();
									}
									throwConnectionException_webDb(db);
								}

								DatabaseConnectionMySql mySqlDbConn = null;
								if (dbConn != null && dbConn is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)dbConn;
								dbCmd = new DatabaseCommandMySql(query, mySqlDbConn);
								dbReader = dbCmd.ExecuteReaderWithTimeout(CommandBehavior.Default);
								if (dbReader != null)
								{
									DatabaseReaderMySql mySqlReader = (DatabaseReaderMySql)dbReader;
									// The rows must be copied into dt here, before the finally
									// closes the underlying MySqlDataReader and frees the
									// connection for the next command.
									mySqlReader.dt = mySqlReader.LoadIntoDataTable(mySqlReader.DataReader);
								}
								return dbReader;
							}
							finally
							{
								if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0) dbConn.resetAndStartCloseTimer();
								try
								{
									// Closing happens before Dispose, and each step is guarded, so
									// a failing Close cannot stop disposal of the reader or the
									// command.
									if (dbReader != null) dbReader.Close();
								}
								catch (Exception) { }

								BasicUtilities.Dispose(dbReader);

								try
								{
									// Only the wrapper's connection is cleared here. The inner
									// Command is not touched, unlike in the update methods.
									if (dbCmd != null) dbCmd.Connection = null;
								}
								catch (Exception) { }

								BasicUtilities.Dispose(dbCmd);
							}
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", query, ex);
							bool shouldRetry = false;
							handleWebDbException(ex, ref lastException, ref dbConn, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry);
							if (shouldRetry) continue;
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseConnection con2 = null;
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						// The worker's reader comes back through TaskData.DbReader. Its rows are
						// already in dt, so it is safe to read on the caller's thread.
						try { dbTaskData2.DbReader = runQuery(query, db, ref con2, leaveConnectionOpen, lastException); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					return dbFunctionData.DbReader;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a DataTable for a select on a web database by hand. It copies column definitions
		/// from the reader's schema table and then copies values row by row by ordinal. Unlike the
		/// other legacy methods, this one writes no dblog line.
		/// </summary>
		public override DataTable runQuery_GetDataTable(string query, NORMETO_SSH_DB.ExternalDB db, Exception lastException)
		{
			if (string.IsNullOrEmpty(query)) return new DataTable(); //if query is empty then return empty DataTable
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					DatabaseConnection dbConn = null;
					do
					{
						// table is declared inside the loop, so each attempt starts from null. A
						// retry never returns rows left over from a failed earlier attempt.
						DataTable table = null;
						DatabaseCommandMySql dbCmd = null;
						try
						{
							try
							{
								dbConn = Connection2;
								if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
								{
									if (ignoreConnectionFailure_webDb(db))
									{
										handle_ignoreConnectionFailure_webDb(db);
										// The empty table returned on an ignorable failure still
										// passes through the outer finally that restarts the timer
										// and detaches the command.
										return new DataTable();
									}
									throwConnectionException_webDb(db);
								}

								DatabaseConnectionMySql mySqlDbConn = null;
								if (dbConn != null && dbConn is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)dbConn;
								dbCmd = new DatabaseCommandMySql(query, mySqlDbConn);
								// The using block disposes the reader even when schema or row
								// copying throws.
								using (DatabaseReader dbReader = dbCmd.ExecuteReaderWithTimeout())
								{
									table = new DataTable();
									DataSet dataSet = new DataSet();
									// The table is placed in a DataSet with EnforceConstraints
									// off. The Unique flags copied from the schema then do not
									// raise ConstraintException while rows load, for example when
									// a column is marked unique but the result repeats a value.
									dataSet.EnforceConstraints = false;
									dataSet.Tables.Add(table);

									MySqlDataReader dataReader = null;
									if (dbReader.DataReader != null && dbReader.DataReader is MySqlDataReader) dataReader = (MySqlDataReader)dbReader.DataReader;

									// The schema table describes the result columns in ordinal
									// order. If there is none, the table gets no columns and the
									// loop below copies nothing from each row.
									DataTable schemaTable = dataReader.GetSchemaTable();
									List<DataColumn> columns = new List<DataColumn>();
									if (schemaTable != null)
									{
										foreach (DataRow schemaRow in schemaTable.Rows)
										{
											string columnName = Convert.ToString(schemaRow["ColumnName"]);
											// The column's CLR type comes from the schema's
											// DataType entry, so values copied below keep their
											// provider types.
											DataColumn column = new DataColumn(columnName, (Type)schemaRow["DataType"]);
											column.Unique = (bool)schemaRow["IsUnique"];
											column.AllowDBNull = (bool)schemaRow["AllowDBNull"];
											column.AutoIncrement = (bool)schemaRow["IsAutoIncrement"];
											columns.Add(column);
											table.Columns.Add(column);
										}
									}

									while (dbReader.Read())
									{
										DataRow row = table.NewRow();
										for (int i = 0; i < columns.Count; i++)
										{
											// Values are copied by ordinal position. This matches
											// the schema because columns were added in schema-row
											// order.
											row[columns[i]] = dbReader[i];
										}
										table.Rows.Add(row);
									}
									dbReader.Close();
								}
							}
							catch (Exception ex)
							{
								NORMETO_System_Exception.addData("Query", query, ex);
								bool shouldRetry = false;
								// Retry handling sits in an inner catch, so the outer finally
								// still detaches and disposes the command before a continue or a
								// throw leaves the attempt.
								handleWebDbException(ex, ref lastException, ref dbConn, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry);
								if (shouldRetry) continue;
								throw ex;
							}
						}
						finally
						{
							if (inactivityTimeoutConnection.HasValue && inactivityTimeoutConnection.Value > 0 && dbConn != null) dbConn.resetAndStartCloseTimer();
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
						// Reached after a successful attempt, once the finally has restored the
						// connection timer.
						return table;
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path. There is no connection parameter to forward here, only the query,
					// the db and lastException.
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { dbTaskData2.DataTable = runQuery_GetDataTable(query, db, lastException); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					return dbFunctionData.DataTable;
				}
				return null;
			}
		}

		/// <summary>
		/// Builds a data adapter around a command bound to the thread's connection. The connection
		/// is written into the caller's ref con, so the caller can see which connection was used.
		/// This method does not touch the inactivity close timer.
		/// </summary>
		public override DatabaseDataAdapter runQuery_DataAdapter(string query, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen, Exception lastException)
		{
			if (string.IsNullOrEmpty(query)) return null;
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					do
					{
						try
						{
							if (NORMETO_SSH_DB.dblog) Logger.Write(db.ToString() + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + query);
							DatabaseCommandMySql dbCmd = null;
							try
							{
								// con is assigned directly, which means handleWebDbException below
								// can replace the caller's connection reference on a retry.
								con = Connection2;
								if (ignoreConnection_webDb(db) || !con.initConnection_webDb(db))
								{
									if (ignoreConnectionFailure_webDb(db))
									{
										handle_ignoreConnectionFailure_webDb(db);
										return null;
									}
									throwConnectionException_webDb(db);
								}

								DatabaseConnectionMySql mySqlDbConn = null;
								if (con != null && con is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)con;
								dbCmd = new DatabaseCommandMySql(query, mySqlDbConn);
								// The adapter wraps dbCmd, and the finally below then detaches
								// that command from the connection and disposes it before the
								// adapter reaches the caller.
								return new DatabaseDataAdapterMySql(dbCmd);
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
							bool shouldRetry = false;
							handleWebDbException(ex, ref lastException, ref con, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry);
							if (shouldRetry) continue;
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					DatabaseTask dbTask = new DatabaseTask();
					// Unlike the other pool paths, the caller's current connection is passed into
					// the worker call. The worker's updated reference, however, is not copied back
					// to con.
					DatabaseConnection con2 = con;
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { dbTaskData2.DbDataAdapter = runQuery_DataAdapter(query, db, ref con2, leaveConnectionOpen, lastException); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					return dbFunctionData.DbDataAdapter;
				}
			}
			return null;
		}

		/// <summary>
		/// Same flow as the legacy runQuery, with a command timeout of 5 set on the command and an
		/// extra log line once the connection is established.
		/// </summary>
		public override DatabaseReader run5Query(string query, NORMETO_SSH_DB.ExternalDB db, bool leaveConnectionOpen, ref DatabaseConnection con3)
		{
			if (string.IsNullOrEmpty(query)) return new DatabaseReaderMySql(); //if query is empty then return empty DatabaseReader
			else
			{
				if (!shouldRunOnThreadPool())
				{
					// lastException is local here, so earlier failures seen by the caller do not
					// count toward this call's retry decisions.
					Exception lastException = null;
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					DatabaseConnection dbConn = null;
					do
					{
						try
						{
							if (NORMETO_SSH_DB.dblog) Logger.Write(db.ToString() + "," + (leaveConnectionOpen ? "Open" : "Close") + "," + query);
							DatabaseCommandMySql dbCmd = null;
							DatabaseReader dbReader = null;
							try
							{
								dbConn = Connection2;
								if (ignoreConnection_webDb(db) || !dbConn.initConnection_webDb(db))
								{
									if (ignoreConnectionFailure_webDb(db))
									{
										handle_ignoreConnectionFailure_webDb(db);
										return new DatabaseReaderMySql();
									}
									throwConnectionException_webDb(db);
								}
								if (NORMETO_SSH_DB.dblog) Logger.Write(db.ToString() + ",Connection established.");

								DatabaseConnectionMySql mySqlDbConn = null;
								if (dbConn != null && dbConn is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)dbConn;
								dbCmd = new DatabaseCommandMySql(query, mySqlDbConn);
								// This short fixed timeout applies to every statement run through
								// this method. Slow queries fail with a timeout and then go
								// through handleWebDbException.
								dbCmd.CommandTimeout = 5;
								dbReader = dbCmd.ExecuteReaderWithTimeout(CommandBehavior.Default);
								if (dbReader != null)
								{
									DatabaseReaderMySql mySqlReader = (DatabaseReaderMySql)dbReader;
									// As in runQuery, rows are copied into dt before the finally
									// closes the live reader.
									mySqlReader.dt = mySqlReader.LoadIntoDataTable(mySqlReader.DataReader);
								}
								return dbReader;
							}
							finally
							{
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
							bool shouldRetry = false;
							handleWebDbException(ex, ref lastException, ref dbConn, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry);
							if (shouldRetry) continue;
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path, mirroring runQuery's, with the ref connection replaced by a
					// local.
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseConnection con2 = null;
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { dbTaskData2.DbReader = run5Query(query, db, leaveConnectionOpen, ref con2); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					return dbFunctionData.DbReader;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs a select that is always aimed at the OnlineScheduler external database, so the
		/// target is fixed rather than passed in. Logging goes through QueryToLog, which is gated
		/// by debugFlag instead of dblog, and caching is switched off on the command.
		/// </summary>
		public override DatabaseReader runQuery_OnlineApptDb_Sye(string query, bool leaveConnectionOpen, ref DatabaseConnection con3, bool debugFlag)
		{
			if (string.IsNullOrEmpty(query)) return new DatabaseReaderMySql(); //if query is empty then return empty DatabaseReader
			else
			{
				if (!shouldRunOnThreadPool())
				{
					Exception lastException = null;
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					DatabaseConnection dbConn = null;
					do
					{
						try
						{
							// The log line records the open or close flag plus the query. Whether
							// it is written depends on debugFlag.
							QueryToLog((leaveConnectionOpen ? "Open" : "Close") + "," + query, debugFlag);
							DatabaseCommandMySql dbCmd = null;
							DatabaseReader dbReader = null;
							try
							{
								dbConn = Connection2;
								if (ignoreConnection_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler) || !dbConn.initConnection_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler))
								{
									if (ignoreConnectionFailure_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler))
									{
										handle_ignoreConnectionFailure_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
										return new DatabaseReaderMySql();
									}
									throwConnectionException_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
								}

								DatabaseConnectionMySql mySqlDbConn = null;
								if (dbConn != null && dbConn is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)dbConn;
								dbCmd = new DatabaseCommandMySql(query, mySqlDbConn);
								// Caching is disabled so that every call runs the query against
								// the server instead of reusing an earlier result.
								dbCmd.EnableCaching = false;
								dbReader = dbCmd.ExecuteReaderWithTimeout(CommandBehavior.Default);
								if (dbReader != null)
								{
									DatabaseReaderMySql mySqlReader = (DatabaseReaderMySql)dbReader;
									// Rows are copied into dt before the finally below closes the
									// live reader, just as in runQuery.
									mySqlReader.dt = mySqlReader.LoadIntoDataTable(mySqlReader.DataReader);
								}
								return dbReader;
							}
							finally
							{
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
							bool shouldRetry = false;
							handleWebDbException(ex, ref lastException, ref dbConn, NORMETO_SSH_DB.ExternalDB.OnlineScheduler, query, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry);
							if (shouldRetry) continue;
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseConnection con2 = null;
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { dbTaskData2.DbReader = runQuery_OnlineApptDb_Sye(query, leaveConnectionOpen, ref con2, debugFlag); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					return dbFunctionData.DbReader;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs a non-query on the OnlineScheduler database with no logging and no parameters. The
		/// try, catch and finally sit directly around the connection and command, so the command is
		/// cleaned up on every attempt, including failed ones.
		/// </summary>
		public override int runUpdate_OnlineApptDb_Sye(string update, bool leaveConnectionOpen, ref DatabaseConnection con3)
		{
			if (string.IsNullOrEmpty(update)) return 0; //if query is empty then return
			else
			{
				if (!shouldRunOnThreadPool())
				{
					Exception lastException = null;
					long queryId = getQueryId(NORMETO_SSH_DB.dblog);
					int attemptCount = 0;
					DatabaseConnection dbConn = null;
					do
					{
						DatabaseCommandMySql dbCmd = null;
						try
						{
							dbConn = Connection2;
							if (ignoreConnection_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler) || !dbConn.initConnection_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler))
							{
								if (ignoreConnectionFailure_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler))
								{
									handle_ignoreConnectionFailure_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
									return 0;
								}
								throwConnectionException_webDb(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
							}

							DatabaseConnectionMySql mySqlDbConn = null;
							if (dbConn != null && dbConn is DatabaseConnectionMySql) mySqlDbConn = (DatabaseConnectionMySql)dbConn;
							dbCmd = new DatabaseCommandMySql(update, mySqlDbConn);
							// The affected-row count from ExecuteNonQueryWithTimeOut is returned
							// to the caller.
							return dbCmd.ExecuteNonQueryWithTimeOut();
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", update, ex);
							bool shouldRetry = false;
							handleWebDbException(ex, ref lastException, ref dbConn, NORMETO_SSH_DB.ExternalDB.OnlineScheduler, update, NORMETOStackTrace.getTypeAndMethodStr(false), queryId, ref attemptCount, out shouldRetry);
							if (shouldRetry) continue;
							throw ex;
						}
						finally
						{
							// The inactivity timer is restarted even after a failed attempt,
							// because this finally pairs with the catch above.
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
				else
				{
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseConnection con2 = null;
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { dbTaskData2.Result = runUpdate_OnlineApptDb_Sye(update, leaveConnectionOpen, ref con2); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null) throw dbFunctionData.Ex;
					return dbFunctionData.Result;
				}
			}
			return 0;
		}

		#endregion



		#region latest methods

		/// <summary>
		/// Latest update path, working on the raw MySqlConnection of the thread's connection. It
		/// returns the row count, or 0 when a MySQL error is judged not worth throwing. In that
		/// case exceptionCaught is set and mySqlErr holds the error text. dontWaitForResult matters
		/// only on the pool path.
		/// </summary>
		public override int runUpdate(string update, SqlQueryConditionCollection valueSetColl, bool dontWaitForResult, Exception lastException, out bool exceptionCaught, out string mySqlErr)
		{
			// Both out values are assigned before any early return, so callers always get defined
			// values.
			mySqlErr = null;
			exceptionCaught = false;
			if (string.IsNullOrEmpty(update)) return 0; //if query is empty then return
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
					int attemptCount = 0;
					do
					{
						// In read-only mode, every statement except ones starting with "alter" or
						// "create" (any case) is skipped and reports 1. For example, "UPDATE t SET
						// ..." returns 1 without reaching the server, while "ALTER TABLE ..."
						// runs. The check repeats on each retry.
						if (NORMETOAdmin.readOnlyMode && !update.StartsWith("alter", StringComparison.OrdinalIgnoreCase) && !update.StartsWith("create", StringComparison.OrdinalIgnoreCase)) return 1;

						// The pre-execution line is logged on every attempt under DBLOG, tagged
						// with the query id and the attempt count.
						logQuery(NORMETOAdmin.DBLOG, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", update);
						MySqlConnection mySqlConn = null;
						try
						{
							MySqlCommand sqlComm = null;
							try
							{
								// getConnection2 exposes the provider connection under the
								// thread's connection wrapper. Closing it in the catches below
								// therefore affects that shared wrapper, which is why
								// removeCurrentThreadsDbConn is called next to it.
								mySqlConn = Connection2.getConnection2();
								sqlComm = new MySqlCommand(update, mySqlConn);

								if (valueSetColl != null && valueSetColl.condWrapList.NotNullOrEmpty())
								{
									List<SqlQueryCondition> sqlqcList = null;
									foreach (SqlQueryCondition sqlqc in valueSetColl.condWrapList)
									{
										if (!sqlqc.cmdParamIndex.HasValue) continue;
										else ValneVo.Add(ref sqlqcList, sqlqc);
									}
									if (sqlqcList.NotNullOrEmpty())
									{
										// Parameters are added in cmdParamIndex order and then set
										// by position, the same scheme as in the legacy runUpdate.
										sqlqcList.Sort(SqlQueryCondition.CompareCmdParamIndex());
										foreach (SqlQueryCondition sqlqc in sqlqcList)
										{
											if (!sqlqc.dataType.HasValue) continue;
											else
											{
												MySqlDbType? mySqlDataType = null;
												if (sqlqc.dataType.Value.Equals(SqlColumn.DataType.LongBlob)) mySqlDataType = MySqlDbType.LongBlob;
												sqlComm.Parameters.Add("?" + sqlqc.cmdParamIndex, mySqlDataType.Value);
												sqlComm.Parameters[sqlqc.cmdParamIndex.Value].Value = sqlqc.value;
											}
										}
									}
								}

								// Only the ExecuteNonQuery call is timed, and that timing is
								// logged under DBLOG_TIME.
								Stopwatch stopwatch = new Stopwatch(); stopwatch.Start();
								int retVal = sqlComm.ExecuteNonQuery();
								stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post", update, stopwatch);

								return retVal;
							}
							finally
							{
								try
								{
									if (sqlComm != null) sqlComm.Connection = null; //so the MySqlCommand does not also call mySqlConn.Close()
								}
								catch (Exception) { }

								BasicUtilities.Dispose(sqlComm);
							}
						}
						catch (MySqlException myEx)
						{
							NORMETO_System_Exception.addData("Query", update, myEx);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, update, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, false, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							exceptionCaught = true;
							DatabaseExceptionMysql dbEx = new DatabaseExceptionMysql(myEx);
							// On a connection-level MySQL error, the thread's connection is
							// dropped and closed so that the next Connection2 read builds or
							// reopens a fresh one. The first such error retries silently. A second
							// one in a row prompts about the lost connection and then retries as
							// well.
							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								removeCurrentThreadsDbConn();
								if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
								BasicUtilities.Dispose(mySqlConn);
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}

							// A non-connection error gets one repair attempt per distinct message.
							// For example, if "Unknown column 'x'" is new and both
							// ShouldRetryCommand and runDBUpdate return true, the statement is
							// retried. If the same message then comes back, it equals
							// lastException's message and falls through to logging.
							if (!DatabaseConnection.isDatabaseConnectionException(myEx) && (lastException == null || (lastException != null && !string.Equals(lastException.Message, myEx.Message))))
							{
								if (dbEx.ShouldRetryCommand() && NORMETOAdmin.Admin.runDBUpdate(dbEx, update))
								{
									lastException = myEx;
									continue;
								}
							}

							// From here on the error is final. The connection is discarded, the
							// statement and the error are logged, and mySqlErr is filled before
							// the decision to throw.
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							Logger.Write(LoggingLevel.Warning, update, includeStackTrace: true); //extraInfo should include stack trace
							Logger.WriteError(myEx);
							mySqlErr = myEx.ToString();

							// The ShouldThrowException decision is made by the exception wrapper.
							// If it says no, the caller gets 0 with exceptionCaught = true and can
							// inspect mySqlErr instead of catching.
							if (dbEx.ShouldThrowException())
							{
								Logger.Write("Error: " + update);
								NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "MySqlException thrown");
								// throw; rethrows the original MySqlException and keeps its stack
								// trace.
								throw;
							}
							return 0;
						}
						catch (InvalidOperationException myEx)
						{
							NORMETO_System_Exception.addData("Query", update, myEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, update, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							exceptionCaught = true;
							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							Logger.Write(LoggingLevel.Warning, update, includeStackTrace: true); //extraInfo should include stack trace
							Logger.WriteError(myEx);
							throw myEx;
						}
						catch (System.IO.IOException cfgEx)//this type of exception can be the result of an expired ODBC password
						{
							NORMETO_System_Exception.addData("Query", update, cfgEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, update, NORMETOStackTrace.getTypeAndMethodStr(false), cfgEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, cfgEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw cfgEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(cfgEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = cfgEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw cfgEx;
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", update, ex);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw ex;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(ex))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = ex;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							exceptionCaught = true;
							Logger.Write(LoggingLevel.Warning, update, includeStackTrace: true); //extraInfo should include stack trace
							Logger.WriteError(ex);
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path, inside its own retry loop. A connection exception from the worker
					// is retried from this side only when
					// shouldAlwaysRetryAfterConnectionException_localDb() allows it. Each pass
					// runs after a connection-loss prompt and uses a brand-new task.
					do
					{
						DatabaseTask dbTask = new DatabaseTask();
						DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
						{
							// The worker call passes false for dontWaitForResult, so the recursive
							// call never skips waiting itself. Its out values go into TaskData's
							// exCaught and sqlError fields.
							try { dbTaskData2.Result = runUpdate(update, valueSetColl, false, lastException, out dbTaskData2.exCaught, out dbTaskData2.sqlError); }
							catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception ex2) { } dbTaskData2.Ex = ex; }
						}, new System.Diagnostics.StackTrace());

						// dontWaitForResult = true passes false in the wait slot of runTask.
						// Either way, the fields read from dbFunctionData just below are whatever
						// the task data holds when runTask returns.
						dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, !dontWaitForResult);

						if (dbFunctionData.Ex != null)
						{
							if (DatabaseConnection.isDatabaseConnectionException(dbFunctionData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
							{
								attemptPromptForConnectionLoss();//db-conn should still be null unless it was getting set directly within database function, however it would most likely have been closed and disposed at that point
								continue;
							}
							throw dbFunctionData.Ex;
						}
						// The worker's out values are copied back into this call's out parameters.
						exceptionCaught = dbFunctionData.exCaught;
						mySqlErr = dbFunctionData.sqlError;
						return dbFunctionData.Result;
					} while (!RensaFen.ApplicationEnding);
					//we want to keep the main thread from running the query itself, and also prevent it from freezing by returning an empty result if it runs in the background thread and takes longer than a time limit
				}
			}
			return 0;
		}

		/// <summary>
		/// Latest select path. It executes on the thread's raw connection, copies the whole result
		/// into a DatabaseReaderMySql's dt, and closes the provider reader before returning. The
		/// catches are ordered from specific to general, and each one re-runs the connection-loss
		/// policy that runUpdate uses.
		/// </summary>
		public override DatabaseReader runQuery(string query, bool promptForErrors, Exception lastException)
		{
			if (string.IsNullOrEmpty(query)) return new DatabaseReaderMySql(); //if query is empty then return empty DatabaseReader
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
					int attemptCount = 0;
					do
					{
						logQuery(NORMETOAdmin.DBLOG, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query);
						MySqlConnection mySqlConn = null;
						try
						{
							MySqlCommand sqlComm = null;
							try
							{
								mySqlConn = Connection2.getConnection2();
								sqlComm = new MySqlCommand(query, mySqlConn);
								DatabaseReaderMySql ret = null;

								Stopwatch stopwatch = new Stopwatch(); stopwatch.Start();
								// Both timings are logged under DBLOG_TIME: the ExecuteReader call
								// and the copy into the DataTable.
								using (MySqlDataReader dataReader = sqlComm.ExecuteReader())//setting 'using' block on mysqldatareader here should be fine since we are disposing of it after loading reader into a DataTable
								{
									stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteReader", query, stopwatch);
									stopwatch.Restart();
									try
									{
										ret = new DatabaseReaderMySql();
										// The returned reader carries its rows in dt. The provider
										// reader is closed in the finally below, so the caller
										// never holds a live cursor on the shared connection.
										ret.dt = ret.LoadIntoDataTable(dataReader);
									}
									finally
									{
										try
										{
											if (dataReader != null) dataReader.Close();
										}
										catch (Exception) { }
									}
									stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post LoadIntoDataTable", query, stopwatch);
								}
								return ret;
							}
							finally
							{
								try
								{
									if (sqlComm != null) sqlComm.Connection = null; //so the MySqlCommand does not also call mySqlConn.Close()
								}
								catch (Exception) { }

								BasicUtilities.Dispose(sqlComm);
							}
						}
						catch (NullReferenceException nullEx)
						{
							NORMETO_System_Exception.addData("Query", query, nullEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), nullEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, nullEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw nullEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(nullEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = nullEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw nullEx;
						}
						catch (ThreadAbortException threadEx)
						{
							NORMETO_System_Exception.addData("Query", query, threadEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), threadEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, threadEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw threadEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(threadEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = threadEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw threadEx;
						}
						catch (MySqlException myEx)
						{
							NORMETO_System_Exception.addData("Query", query, myEx);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							// handleConnectionFailure is guarded here. If reading Connection
							// throws a NullReferenceException, the original MySqlException is
							// rethrown, after logging the query, instead of the null error.
							try
							{
								Connection.handleConnectionFailure(true, false, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							}
							catch (NullReferenceException nullEx)
							{
								Logger.WriteError(nullEx, "Error Connection is null: " + query);
								throw myEx;
							}
							if (shouldThrowException) { Logger.WriteError("Error Query: " + query); throw myEx; }
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								removeCurrentThreadsDbConn();
								if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
								BasicUtilities.Dispose(mySqlConn);
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}

							// A distinct non-connection message gives runDBUpdate one chance to
							// repair the database and retry. Unlike runUpdate, there is no
							// ShouldRetryCommand check first.
							if (!DatabaseConnection.isDatabaseConnectionException(myEx) && (lastException == null || (lastException != null && !string.Equals(lastException.Message, myEx.Message))))
							{
								DatabaseExceptionMysql dbEx = new DatabaseExceptionMysql(myEx);
								if (NORMETOAdmin.Admin.runDBUpdate(dbEx, query))
								{
									lastException = myEx;
									continue;
								}
							}

							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							// Every MySQL error that reaches this point is logged with its query
							// and rethrown. There is no quiet-return option on the select path.
							Logger.WriteError("Error Query:" + query);
							throw myEx;
						}
						catch (System.Net.Sockets.SocketException socketEx)
						{
							NORMETO_System_Exception.addData("Query", query, socketEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), socketEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, socketEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw socketEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(socketEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = socketEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw socketEx;
						}
						catch (InvalidOperationException myEx)
						{
							NORMETO_System_Exception.addData("Query", query, myEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw myEx;
						}
						catch (System.IO.IOException cfgEx)
						{
							NORMETO_System_Exception.addData("Query", query, cfgEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), cfgEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, cfgEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw cfgEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(cfgEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = cfgEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw cfgEx;
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", query, ex);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw ex;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(ex))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = ex;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path, with the same connection-exception requeue rule as the latest
					// runUpdate.
					do
					{
						DatabaseTask dbTask = new DatabaseTask();
						DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
						{
							try { dbTaskData2.DbReader = runQuery(query, promptForErrors, lastException); }
							catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception ex2) { } dbTaskData2.Ex = ex; }
						}, new System.Diagnostics.StackTrace());

						dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

						if (dbFunctionData.Ex != null)
						{
							if (DatabaseConnection.isDatabaseConnectionException(dbFunctionData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
							{
								attemptPromptForConnectionLoss();//db-conn should still be null unless it was getting set directly within database function, however it would most likely have been closed and disposed at that point
								continue;
							}
							throw dbFunctionData.Ex;
						}
						return dbFunctionData.DbReader;
					} while (!RensaFen.ApplicationEnding);
					//we want to keep the main thread from running the query itself, and also prevent it from freezing by returning an empty result if it runs in the background thread and takes longer than a time limit
				}
			}
			return null;
		}

		/// <summary>
		/// Older select variant. It returns a DatabaseReaderMySql wrapping the still-open provider
		/// reader instead of copying rows into a table. Ownership of that open reader, and of the
		/// command bound to the shared connection, passes to the caller. Its loop is while(true)
		/// and does not check ApplicationEnding.
		/// </summary>
		public override DatabaseReader runQuery_old(string query, bool promptForErrors, Exception lastException)
		{
			if (string.IsNullOrEmpty(query)) return new DatabaseReaderMySql(); //if query is empty then return empty DatabaseReader
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
					int attemptCount = 0;
					while (true)
					{
						logQuery(NORMETOAdmin.DBLOG, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query);
						MySqlConnection mySqlConn = null;
						try
						{
							MySqlCommand sqlComm = null;
							MySqlDataReader dataReader = null;
							try
							{
								mySqlConn = Connection2.getConnection2();
								sqlComm = new MySqlCommand(query, mySqlConn);
								Stopwatch stopwatch = new Stopwatch(); stopwatch.Start();
								// There is no using block and no close here, because the reader
								// must stay open for the caller to iterate.
								dataReader = sqlComm.ExecuteReader(CommandBehavior.Default);
								stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteReader", query, stopwatch);

								// Wrapping the live reader means the thread's connection stays
								// busy until the caller closes the returned reader.
								DatabaseReaderMySql ret = new DatabaseReaderMySql(dataReader);
								return ret;
							}
							finally
							{
							}
						}
						catch (NullReferenceException nullEx)
						{
							NORMETO_System_Exception.addData("Query", query, nullEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), nullEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, nullEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw nullEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(nullEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = nullEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw nullEx;
						}
						catch (ThreadAbortException threadEx)
						{
							NORMETO_System_Exception.addData("Query", query, threadEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), threadEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, threadEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw threadEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(threadEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = threadEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw threadEx;
						}
						catch (MySqlException myEx)
						{
							NORMETO_System_Exception.addData("Query", query, myEx);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, false, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								removeCurrentThreadsDbConn();
								if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
								BasicUtilities.Dispose(mySqlConn);
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}

							if (!DatabaseConnection.isDatabaseConnectionException(myEx) && (lastException == null || (lastException != null && !string.Equals(lastException.Message, myEx.Message))))
							{
								DatabaseExceptionMysql dbEx = new DatabaseExceptionMysql(myEx);
								if (NORMETOAdmin.Admin.runDBUpdate(dbEx, query))
								{
									lastException = myEx;
									continue;
								}
							}

							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							throw myEx;
						}
						catch (System.Net.Sockets.SocketException socketEx)
						{
							NORMETO_System_Exception.addData("Query", query, socketEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), socketEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, socketEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw socketEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(socketEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = socketEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							// With promptForErrors set, the GarteLix app source type, and the user
							// not already being waited on, a socket failure shows a connection
							// message box before the exception is rethrown.
							if (promptForErrors && RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix) && !WaitingOnUser)
								Logger.MessageBoxShow("Unable to Connect to DataBase. (Error in Socket)");
							throw socketEx;
						}
						catch (InvalidOperationException myEx)
						{
							NORMETO_System_Exception.addData("Query", query, myEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw myEx;
						}
						catch (System.IO.IOException cfgEx)
						{
							NORMETO_System_Exception.addData("Query", query, cfgEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), cfgEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, cfgEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw cfgEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(cfgEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = cfgEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw cfgEx;
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", query, ex);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw ex;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(ex))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = ex;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw ex;
						}
					}
				}
				else
				{
					// Pool path. The returned wrapper holds a reader that was opened on the worker
					// thread.
					do
					{
						DatabaseTask dbTask = new DatabaseTask();
						DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
						{
							try { dbTaskData2.DbReader = runQuery_old(query, promptForErrors, lastException); }
							catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception ex2) { } dbTaskData2.Ex = ex; }
						}, new System.Diagnostics.StackTrace());

						dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

						if (dbFunctionData.Ex != null)
						{
							if (DatabaseConnection.isDatabaseConnectionException(dbFunctionData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
							{
								attemptPromptForConnectionLoss();//db-conn should still be null unless it was getting set directly within database function, however it would most likely have been closed and disposed at that point
								continue;
							}
							throw dbFunctionData.Ex;
						}
						return dbFunctionData.DbReader;
					} while (!RensaFen.ApplicationEnding);
					//we want to keep the main thread from running the query itself, and also prevent it from freezing by returning an empty result if it runs in the background thread and takes longer than a time limit
				}
			}
			return null;
		}

		/// <summary>
		/// Latest DataTable path. It executes on the raw connection, loads the whole result with
		/// LoadIntoDataTable, and closes the reader before returning the table. Failure handling
		/// matches the latest runQuery, minus the null-reference and thread-abort cases.
		/// </summary>
		public override DataTable runQuery_GetDataTable(string query, bool promptForErrors, Exception lastException)
		{
			if (string.IsNullOrEmpty(query)) return new DataTable(); //if query is empty then return empty DataTable
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
					int attemptCount = 0;
					do
					{
						logQuery(NORMETOAdmin.DBLOG, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query);
						MySqlConnection mySqlConn = null;
						try
						{
							MySqlCommand sqlComm = null;
							try
							{
								mySqlConn = Connection2.getConnection2();
								sqlComm = new MySqlCommand(query, mySqlConn);
								DataTable table = null;
								Stopwatch stopwatch = new Stopwatch(); stopwatch.Start();
								using (MySqlDataReader dataReader = sqlComm.ExecuteReader(CommandBehavior.Default))
								{
									stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteReader", query, stopwatch);
									stopwatch.Restart();
									try
									{
										DatabaseReaderMySql ret = new DatabaseReaderMySql();
										// The throwaway DatabaseReaderMySql is used only for its
										// LoadIntoDataTable helper. Only the table it produces is
										// returned.
										table = ret.LoadIntoDataTable(dataReader);
									}
									finally
									{
										try
										{
											if (dataReader != null) dataReader.Close();
										}
										catch (Exception) { }
									}
									stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post LoadIntoDataTable", query, stopwatch);
								}
								return table;
							}
							finally
							{
								try
								{
									if (sqlComm != null) sqlComm.Connection = null; //so the MySqlCommand does not also call mySqlConn.Close()
								}
								catch (Exception) { }

								BasicUtilities.Dispose(sqlComm);
							}
						}
						catch (MySqlException myEx)
						{
							NORMETO_System_Exception.addData("Query", query, myEx);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, false, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								removeCurrentThreadsDbConn();
								if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
								BasicUtilities.Dispose(mySqlConn);
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}

							if (!DatabaseConnection.isDatabaseConnectionException(myEx) && (lastException == null || (lastException != null && !string.Equals(lastException.Message, myEx.Message))))
							{
								DatabaseExceptionMysql dbEx = new DatabaseExceptionMysql(myEx);
								if (NORMETOAdmin.Admin.runDBUpdate(dbEx, query))
								{
									lastException = myEx;
									continue;
								}
							}

							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							throw myEx;
						}
						catch (System.Net.Sockets.SocketException socketEx)
						{
							NORMETO_System_Exception.addData("Query", query, socketEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), socketEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, socketEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw socketEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(socketEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = socketEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							// The user sees the socket message only when promptForErrors is set,
							// the app source type is GarteLix, and WaitingOnUser is false.
							if (promptForErrors && RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix) && !WaitingOnUser)
								Logger.MessageBoxShow("Unable to Connect to DataBase. (Error in Socket)");
							throw socketEx;
						}
						catch (InvalidOperationException myEx)
						{
							NORMETO_System_Exception.addData("Query", query, myEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw myEx;
						}
						catch (System.IO.IOException cfgEx)
						{
							NORMETO_System_Exception.addData("Query", query, cfgEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), cfgEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, cfgEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw cfgEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(cfgEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = cfgEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw cfgEx;
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", query, ex);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw ex;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(ex))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = ex;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path, returning the worker's DataTable through TaskData.DataTable.
					do
					{
						DatabaseTask dbTask = new DatabaseTask();
						DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
						{
							try { dbTaskData2.DataTable = runQuery_GetDataTable(query, promptForErrors, lastException); }
							catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception ex2) { } dbTaskData2.Ex = ex; }
						}, new System.Diagnostics.StackTrace());

						dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

						if (dbFunctionData.Ex != null)
						{
							if (DatabaseConnection.isDatabaseConnectionException(dbFunctionData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
							{
								attemptPromptForConnectionLoss();//db-conn should still be null unless it was getting set directly within database function, however it would most likely have been closed and disposed at that point
								continue;
							}
							throw dbFunctionData.Ex;
						}
						return dbFunctionData.DataTable;
					} while (!RensaFen.ApplicationEnding);
					//we want to keep the main thread from running the query itself, and also prevent it from freezing by returning an empty result if it runs in the background thread and takes longer than a time limit
				}
			}
			return null;
		}

		/// <summary>
		/// Runs a multi-statement batch and loads commandCount result sets into one DataSet, one
		/// table per result. bwWrap allows cancellation. When cancellation is noticed at any
		/// checkpoint, the method returns null rather than an empty DataSet.
		/// </summary>
		public override DataSet runQuery_GetDataSet(string query, int commandCount, bool promptForErrors, Exception lastException, ThreadWrapper bwWrap)
		{
			// Example usage: "call sp_GetInterfaceIds; select * from userData where userId=101311; select `name` from faclList;"
			if (string.IsNullOrEmpty(query)) return new DataSet();
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
					int attemptCount = 0;
					do
					{
						// Cancellation is checked at the top of every attempt, so a retry does not
						// start after the user has cancelled.
						if (ThreadWrapper.cancelled(bwWrap)) return null;

						logQuery(NORMETOAdmin.DBLOG, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query);
						DataSet retDataSet = null;
						MySqlConnection mySqlConn = null;
						try
						{
							MySqlCommand sqlComm = null;
							try
							{
								// The CommandCanceler is handed the connection, the command and
								// the reader as each becomes available. Leaving the using block,
								// on success, return or error, disposes the canceler.
								using (var cmdCancelerObj = new CommandCanceler(bwWrap))//if user cancels we call a timeout an 0 and kill the load, but the killing may not happen too quickly
								{
									cmdCancelerObj.run();
									mySqlConn = Connection2.getConnection2();

									if (ThreadWrapper.cancelled(bwWrap)) return null;

									// The wrapper around mySqlConn exists only for the canceler.
									// It is built with a default database location and null
									// external db, and it is never added to the per-thread list.
									cmdCancelerObj.DbConn = new DatabaseConnectionMySql(this, default(RensaFen.DatabaseLocation), null, false, null, mySqlConn, null, false);
									sqlComm = new MySqlCommand(query, mySqlConn);

									if (ThreadWrapper.cancelled(bwWrap)) return null;

									cmdCancelerObj.DbCmd = new DatabaseCommandMySql(sqlComm);

									Stopwatch stopwatch = new Stopwatch(); stopwatch.Start();
									// The reader is opened once over the whole batch. Every result
									// set is read from this same reader.
									using (MySqlDataReader dataReader = sqlComm.ExecuteReader(CommandBehavior.Default))
									{
										stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteReader", query, stopwatch);
										stopwatch.Restart();
										try
										{
											if (ThreadWrapper.cancelled(bwWrap)) return null;

											cmdCancelerObj.DbReader = new DatabaseReaderMySql(dataReader);

											try
											{
												retDataSet = new DataSet();//always returning a dataset, even if last statement doesnt return any results, though sometimes dataset and its tables could be empty
												retDataSet.EnforceConstraints = false;
												// DataTable.Load moves the reader on to the next
												// result set after filling a table, so each pass of
												// this loop picks up the next statement's rows. For
												// the example batch, commandCount = 3 yields tables
												// 0, 1 and 2 for the call and the two selects.
												for (int i = 0; i < commandCount; i++)
												{
													if (ThreadWrapper.cancelled(bwWrap)) return null;

													DataTable dt = new DataTable();
													// The table is added to the DataSet before loading,
													// so even a result set that adds no rows keeps its
													// slot.
													retDataSet.Tables.Add(dt);
													try
													{
														// A ConstraintException from a single result set is
														// swallowed. That table keeps whatever it holds, and
														// the loop continues with the next one.
														dt.Load(dataReader);
													}
													catch (ConstraintException)
													{
													}
												}
												stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post Load", query, stopwatch);
											}
											catch (Exception ex)
											{
												bool preventCaughtException = false;
												bool shouldThrowException = false;
												Connection.handleConnectionFailure(true, false, ex, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
												if (shouldThrowException) throw ex;
												if (preventCaughtException) continue;

												throw ex;
											}
										}
										finally
										{
											try
											{
												if (dataReader != null) dataReader.Close();
											}
											catch (Exception) { }
										}
									}
								}
							}
							finally
							{
								try
								{
									if (sqlComm != null) sqlComm.Connection = null; //so the MySqlCommand does not also call mySqlConn.Close()
								}
								catch (Exception) { }

								BasicUtilities.Dispose(sqlComm);
							}
						}
						catch (MySqlException myEx)
						{
							NORMETO_System_Exception.addData("Query", query, myEx);
							// Cancellation is checked before and after each potentially slow step
							// in the error path, including handleConnectionFailure and the
							// connection-loss prompt.
							if (ThreadWrapper.cancelled(bwWrap)) return null;
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							if (ThreadWrapper.cancelled(bwWrap)) return null;
							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, false, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (ThreadWrapper.cancelled(bwWrap)) return null;
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								removeCurrentThreadsDbConn();
								if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
								BasicUtilities.Dispose(mySqlConn);
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									Connection.attemptPromptForConnectionLoss();
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									continue;
								}
							}

							// As in the other latest methods, a new non-connection message gives
							// runDBUpdate one chance to repair the database and rerun the whole
							// batch.
							if (!DatabaseConnection.isDatabaseConnectionException(myEx) && (lastException == null || (lastException != null && !string.Equals(lastException.Message, myEx.Message))))
							{
								DatabaseExceptionMysql dbEx = new DatabaseExceptionMysql(myEx);
								if (NORMETOAdmin.Admin.runDBUpdate(dbEx, query))
								{
									lastException = myEx;
									continue;
								}
							}

							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							throw myEx;
						}
						catch (System.Net.Sockets.SocketException socketEx)
						{
							NORMETO_System_Exception.addData("Query", query, socketEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), socketEx);

							if (ThreadWrapper.cancelled(bwWrap)) return null;
							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, socketEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (ThreadWrapper.cancelled(bwWrap)) return null;
							if (shouldThrowException) throw socketEx;
							if (preventCaughtException) continue;

							if (ThreadWrapper.cancelled(bwWrap)) return null;
							if (DatabaseConnection.isDatabaseConnectionException(socketEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = socketEx;
									continue;
								}
								else
								{
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									Connection.attemptPromptForConnectionLoss();
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									continue;
								}
							}
							throw socketEx;
						}
						catch (InvalidOperationException myEx)
						{
							NORMETO_System_Exception.addData("Query", query, myEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							if (ThreadWrapper.cancelled(bwWrap)) return null;
							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (ThreadWrapper.cancelled(bwWrap)) return null;
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									Connection.attemptPromptForConnectionLoss();
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									continue;
								}
							}
							throw myEx;
						}
						catch (System.IO.IOException cfgEx)
						{
							NORMETO_System_Exception.addData("Query", query, cfgEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), cfgEx);

							if (ThreadWrapper.cancelled(bwWrap)) return null;
							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, cfgEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (ThreadWrapper.cancelled(bwWrap)) return null;
							if (shouldThrowException) throw cfgEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(cfgEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = cfgEx;
									continue;
								}
								else
								{
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									Connection.attemptPromptForConnectionLoss();
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									continue;
								}
							}
							throw cfgEx;
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", query, ex);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

							if (ThreadWrapper.cancelled(bwWrap)) return null;
							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (ThreadWrapper.cancelled(bwWrap)) return null;
							if (shouldThrowException) throw ex;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(ex))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = ex;
									continue;
								}
								else
								{
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									Connection.attemptPromptForConnectionLoss();
									if (ThreadWrapper.cancelled(bwWrap)) return null;
									continue;
								}
							}
							throw ex;
						}
						// Reached after a successful load. retDataSet holds commandCount tables,
						// some of which may be empty.
						return retDataSet;
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path. bwWrap is passed through, so cancellation still applies to the
					// worker's run.
					do
					{
						DatabaseTask dbTask = new DatabaseTask();
						DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
						{
							try { dbTaskData2.DataSetP = runQuery_GetDataSet(query, commandCount, promptForErrors, lastException, bwWrap); }
							catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception ex2) { } dbTaskData2.Ex = ex; }
						}, new System.Diagnostics.StackTrace());

						dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

						if (dbFunctionData.Ex != null)
						{
							if (DatabaseConnection.isDatabaseConnectionException(dbFunctionData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
							{
								attemptPromptForConnectionLoss();//db-conn should still be null unless it was getting set directly within database function, however it would most likely have been closed and disposed at that point
								continue;
							}
							throw dbFunctionData.Ex;
						}
						return dbFunctionData.DataSetP;
					} while (!RensaFen.ApplicationEnding);
					//we want to keep the main thread from running the query itself, and also prevent it from freezing by returning an empty result if it runs in the background thread and takes longer than a time limit
				}
			}
			return null;
		}

		/// <summary>
		/// Latest blob save. It executes with a single positional Blob parameter on the raw
		/// connection and returns the affected-row count. Unlike the legacy runSaveFile, a failure
		/// that is not retried is rethrown instead of returning 0.
		/// </summary>
		public override int runSaveFile(string update, byte[] data, Exception lastException)
		{
			if (string.IsNullOrEmpty(update)) return 0; //if query is empty then return
			else
			{
				if (!shouldRunOnThreadPool())
				{
					long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
					int attemptCount = 0;
					do
					{
						logQuery(NORMETOAdmin.DBLOG, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", update);
						MySqlConnection mySqlConn = null;
						try
						{
							MySqlCommand sqlCommand = null;
							try
							{
								mySqlConn = Connection2.getConnection2();
								sqlCommand = new MySqlCommand(update, mySqlConn);
								// The statement must contain one "?" placeholder. The byte array
								// fills it at position 0.
								sqlCommand.Parameters.Add("?", MySqlDbType.Blob);//Byte, 200
								sqlCommand.Parameters[0].Value = data;

								Stopwatch stopwatch = new Stopwatch(); stopwatch.Start();
								int retVal = sqlCommand.ExecuteNonQuery();
								// The execution time of the save is logged under DBLOG_TIME.
								stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post ExecuteNonQuery", update, stopwatch);

								return retVal;
							}
							finally
							{
								try
								{
									if (sqlCommand != null) sqlCommand.Connection = null; //so the MySqlCommand does not also call mySqlConn.Close()
								}
								catch (Exception) { }

								BasicUtilities.Dispose(sqlCommand);
							}
						}
						catch (MySqlException myEx)
						{
							NORMETO_System_Exception.addData("Query", update, myEx);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, update, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, false, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								removeCurrentThreadsDbConn();
								if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
								BasicUtilities.Dispose(mySqlConn);
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}

							// A distinct non-connection MySQL message gets one repair attempt
							// through runDBUpdate before the error is considered final.
							if (!DatabaseConnection.isDatabaseConnectionException(myEx) && (lastException == null || (lastException != null && !string.Equals(lastException.Message, myEx.Message))))
							{
								DatabaseExceptionMysql dbEx = new DatabaseExceptionMysql(myEx);
								if (NORMETOAdmin.Admin.runDBUpdate(dbEx, update))
								{
									lastException = myEx;
									continue;
								}
							}

							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							throw myEx;
						}
						catch (InvalidOperationException myEx)
						{
							NORMETO_System_Exception.addData("Query", update, myEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, update, NORMETOStackTrace.getTypeAndMethodStr(false), myEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw myEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(myEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = myEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw myEx;
						}
						catch (System.IO.IOException cfgEx)
						{
							NORMETO_System_Exception.addData("Query", update, cfgEx);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, update, NORMETOStackTrace.getTypeAndMethodStr(false), cfgEx);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, cfgEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw cfgEx;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(cfgEx))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = cfgEx;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							throw cfgEx;
						}
						catch (Exception ex)
						{
							NORMETO_System_Exception.addData("Query", update, ex);
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							logQueryError(NORMETOAdmin.DBLOG, queryId, attemptCount, null, update, NORMETOStackTrace.getTypeAndMethodStr(false), ex);

							bool preventCaughtException = false;
							bool shouldThrowException = false;
							Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
							if (shouldThrowException) throw ex;
							if (preventCaughtException) continue;

							if (DatabaseConnection.isDatabaseConnectionException(ex))
							{
								if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
								{
									lastException = ex;
									continue;
								}
								else
								{
									Connection.attemptPromptForConnectionLoss();
									continue;
								}
							}
							// For the GarteLix app source type, when the user is not already being
							// waited on, a message box shows the save error before the exception
							// is rethrown.
							if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix) && !WaitingOnUser)
								Logger.MessageBoxShow("Error: in save bytes:" + ex);
							throw ex;
						}
					} while (!RensaFen.ApplicationEnding);
				}
				else
				{
					// Pool path, returning the worker's row count through TaskData.Result.
					do
					{
						DatabaseTask dbTask = new DatabaseTask();
						DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
						{
							try { dbTaskData2.Result = runSaveFile(update, data, lastException); }
							catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception ex2) { } dbTaskData2.Ex = ex; }
						}, new System.Diagnostics.StackTrace());

						dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

						if (dbFunctionData.Ex != null)
						{
							if (DatabaseConnection.isDatabaseConnectionException(dbFunctionData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
							{
								attemptPromptForConnectionLoss();//db-conn should still be null unless it was getting set directly within database function, however it would most likely have been closed and disposed at that point
								continue;
							}
							throw dbFunctionData.Ex;
						}
						return dbFunctionData.Result;
					} while (!RensaFen.ApplicationEnding);
					//we want to keep the main thread from running the query itself, and also prevent it from freezing by returning an empty result if it runs in the background thread and takes longer than a time limit
				}
			}
			return 0;
		}

		/// <summary>
		/// Builds a data adapter for the query on the thread's connection and passes it to
		/// dbAdapterAction, which can fill or update through it. Its retry and failure handling
		/// follows the latest runUpdate. A null action or empty query throws at once. In read-only
		/// mode the action is skipped silently.
		/// </summary>
		protected override void runActionsOnDatabaseAdapter(string query, DatabaseAdapterAction dbAdapterAction, Exception lastException)
		{
			if (string.IsNullOrEmpty(query)) throw new Exception("query is null or empty");
			if (dbAdapterAction == null) throw new Exception("dbAdapterAction is null");
			// Read-only mode returns before any connection is touched, so the action never runs
			// and no exception is raised.
			if (NORMETOAdmin.readOnlyMode) return;

			if (!shouldRunOnThreadPool())
			{
				long queryId = getQueryId(NORMETOAdmin.DBLOG || NORMETOAdmin.DBLOG_TIME);
				int attemptCount = 0;
				do
				{
					logQuery(NORMETOAdmin.DBLOG, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Pre", query);
					MySqlConnection mySqlConn = null;
					try
					{
						DatabaseDataAdapterMySql dbDataAdapter = null;
						try
						{
							// The raw connection is fetched only so that the catch blocks can
							// close it. The adapter itself is built from the Connection2 wrapper
							// on the next line.
							mySqlConn = Connection2.getConnection2();
							dbDataAdapter = new DatabaseDataAdapterMySql(query, Connection2);
							Stopwatch stopwatch = new Stopwatch(); stopwatch.Start();
							// The action runs synchronously on this thread. Any exception it
							// throws is handled by the catches below, just like a database error.
							dbAdapterAction(dbDataAdapter);
							stopwatch.Stop(); logQuery(NORMETOAdmin.DBLOG_TIME, queryId, attemptCount, null, NORMETOStackTrace.getTypeAndMethodStr(false) + ", DBLOG, Post Invoke", query, stopwatch);
							return;
						}
						finally
						{
							try
							{
								// The adapter's own command, its connection reference, and each of
								// its four commands (delete, insert, select, update) are detached
								// before disposal, matching the command detaching used elsewhere.
								// The adapter's disposal then leaves the thread's connection open.
								if (dbDataAdapter != null)
								{
									if (dbDataAdapter.mysqlDatabaseCommand != null) dbDataAdapter.mysqlDatabaseCommand.Connection = null;
									dbDataAdapter.mysqlDatabaseConnection = null;
									if (dbDataAdapter.dataAdapter != null)
									{
										if (dbDataAdapter.dataAdapter.DeleteCommand != null) dbDataAdapter.dataAdapter.DeleteCommand.Connection = null;
										if (dbDataAdapter.dataAdapter.InsertCommand != null) dbDataAdapter.dataAdapter.InsertCommand.Connection = null;
										if (dbDataAdapter.dataAdapter.SelectCommand != null) dbDataAdapter.dataAdapter.SelectCommand.Connection = null;
										if (dbDataAdapter.dataAdapter.UpdateCommand != null) dbDataAdapter.dataAdapter.UpdateCommand.Connection = null;
									}
								}
							}
							catch (Exception) { }
							BasicUtilities.Dispose(dbDataAdapter);
						}
					}
					catch (MySqlException myEx)
					{
						// These catch blocks do not add the query to the exception data or log a
						// query error before handling. They go straight to
						// handleConnectionFailure.
						bool preventCaughtException = false;
						bool shouldThrowException = false;
						Connection.handleConnectionFailure(true, false, myEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
						if (shouldThrowException) throw myEx;
						if (preventCaughtException) continue;

						DatabaseExceptionMysql dbEx = new DatabaseExceptionMysql(myEx);
						if (DatabaseConnection.isDatabaseConnectionException(myEx))
						{
							removeCurrentThreadsDbConn();
							if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
							BasicUtilities.Dispose(mySqlConn);
							if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
							{
								lastException = myEx;
								continue;
							}
							else
							{
								Connection.attemptPromptForConnectionLoss();
								continue;
							}
						}

						if (!DatabaseConnection.isDatabaseConnectionException(myEx) && (lastException == null || (lastException != null && !string.Equals(lastException.Message, myEx.Message))))
						{
							// A distinct non-connection message is retried only when both
							// ShouldRetryCommand and runDBUpdate agree, as in the latest
							// runUpdate.
							if (dbEx.ShouldRetryCommand() && NORMETOAdmin.Admin.runDBUpdate(dbEx, query))
							{
								lastException = myEx;
								continue;
							}
						}

						removeCurrentThreadsDbConn();
						if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
						BasicUtilities.Dispose(mySqlConn);
						Logger.WriteError(myEx);

						// If the wrapper says the error should not be thrown, it is logged and the
						// method returns as though the action had completed.
						if (dbEx.ShouldThrowException())
						{
							Logger.Write("Query: " + query);
							NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "MySqlException thrown");
							throw;
						}
						return;
					}
					catch (InvalidOperationException invOpEx)
					{
						removeCurrentThreadsDbConn();
						if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
						BasicUtilities.Dispose(mySqlConn);

						bool preventCaughtException = false;
						bool shouldThrowException = false;
						Connection.handleConnectionFailure(true, true, invOpEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
						if (shouldThrowException) throw invOpEx;
						if (preventCaughtException) continue;

						if (DatabaseConnection.isDatabaseConnectionException(invOpEx))
						{
							if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
							{
								lastException = invOpEx;
								continue;
							}
							else
							{
								Connection.attemptPromptForConnectionLoss();
								continue;
							}
						}
						Logger.WriteError(invOpEx);
						throw invOpEx;
					}
					catch (System.IO.IOException cfgEx)
					{
						removeCurrentThreadsDbConn();
						if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
						BasicUtilities.Dispose(mySqlConn);

						bool preventCaughtException = false;
						bool shouldThrowException = false;
						Connection.handleConnectionFailure(true, true, cfgEx, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
						if (shouldThrowException) throw cfgEx;
						if (preventCaughtException) continue;

						if (DatabaseConnection.isDatabaseConnectionException(cfgEx))
						{
							if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
							{
								lastException = cfgEx;
								continue;
							}
							else
							{
								Connection.attemptPromptForConnectionLoss();
								continue;
							}
						}
						throw cfgEx;
					}
					catch (Exception ex)
					{
						removeCurrentThreadsDbConn();
						if (mySqlConn != null) try { mySqlConn.Close(); } catch (Exception) { }
						BasicUtilities.Dispose(mySqlConn);

						bool preventCaughtException = false;
						bool shouldThrowException = false;
						Connection.handleConnectionFailure(true, true, ex, maxRetryCount_runCommand, ref attemptCount, out preventCaughtException, out shouldThrowException);
						if (shouldThrowException) throw ex;
						if (preventCaughtException) continue;

						if (DatabaseConnection.isDatabaseConnectionException(ex))
						{
							if (lastException == null || !(DatabaseConnection.isDatabaseConnectionException(lastException)))
							{
								lastException = ex;
								continue;
							}
							else
							{
								Connection.attemptPromptForConnectionLoss();
								continue;
							}
						}
						Logger.WriteError(ex);
						throw ex;
					}
				} while (!RensaFen.ApplicationEnding);
			}
			else
			{
				// Pool path. The method returns nothing, so only a captured exception is carried
				// back, and it goes through the same connection-exception requeue rule.
				do
				{
					DatabaseTask dbTask = new DatabaseTask();
					DatabaseTask.TaskData dbFunctionData = new DatabaseTask.TaskData(this, dbTaskData2 =>
					{
						try { runActionsOnDatabaseAdapter(query, dbAdapterAction, lastException); }
						catch (Exception ex) { try { if (dbTaskData2.CallingStackTrace != null && ex.Data != null) ex.Data.Add("CallingStackTrace", dbTaskData2.CallingStackTrace); } catch (Exception ex2) { } dbTaskData2.Ex = ex; }
					}, new System.Diagnostics.StackTrace());

					dbTask.runTask(dbFunctionData, null, false, BasicUtilities.IsMainThread && threadPool_forMainThread != null ? threadPool_forMainThread : threadPool, true);

					if (dbFunctionData.Ex != null)
					{
						if (DatabaseConnection.isDatabaseConnectionException(dbFunctionData.Ex) && shouldAlwaysRetryAfterConnectionException_localDb())
						{
							attemptPromptForConnectionLoss();//db-conn should still be null unless it was getting set directly within database function, however it would most likely have been closed and disposed at that point
							continue;
						}
						throw dbFunctionData.Ex;
					}
					return;
				} while (!RensaFen.ApplicationEnding);
				//we want to keep the main thread from running the query itself, and also prevent it from freezing by returning an empty result if it runs in the background thread and takes longer than a time limit
			}
		}

		public override int runLoadBulk(string tableName, List<Dictionary<string, string>> updates, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con)
		{
			throw new Exception();
		}

		public override int upload2MySQL(DataTable myTable, NORMETO_SSH_DB.ExternalDB db, ref DatabaseConnection con)
		{
			throw new Exception();
		}

		#endregion

		#endregion

		#endregion
	}
}
