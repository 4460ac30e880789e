/*
 * Gives every concrete database handler a shared base for pooled worker threads, per-thread
 * connection bookkeeping, query logging, classification of MySQL error text and a desktop prompt
 * when the connection is lost. Subclasses implement the abstract connection and command members;
 * the public overloads here only fill in default arguments such as a null lastException and
 * forward to them. When a command fails on a web database, handleWebDbException decides whether
 * the caller should retry and may drop the cached connection or reset the tunnel. Connections are
 * held in a list sorted by managed thread id and guarded by dbConn_threadIdSorted_list_lockObj.
 * Web database trackers live in one static list shared by every handler in the process.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;
using VelteRix;

namespace normeto.libs
{

  /// <summary>
  /// Abstract base: a subclass supplies the Connection property and the run* command
  /// implementations, and this class adds the defaults, logging, retry decisions and cleanup around
  /// them.
  /// </summary>
  public abstract class DatabaseHandler : DatabaseUtilBase, IDisposable
  {
    /// <summary>
    /// Process-wide counter behind getQueryId, shared by every handler instance and changed only
    /// through Interlocked.Increment.
    /// </summary>
    public static long lastQueryId = 0;

    //for static operations only
    private static readonly object webDbTrackerList_lockObj = new object();
    /// <summary>
    /// Static, so every handler in the process shares it: it holds one WebDbConnectionTracker per
    /// ExternalDB and is kept sorted by CompareDb so lookups can use that order.
    /// </summary>
    private static List<WebDbConnectionTracker> webDbTrackerList = new List<WebDbConnectionTracker>();

    /// <summary>
    /// Handed out through ConnOpenLockObj so callers outside this class can lock on the same
    /// object.
    /// </summary>
    readonly object connOpenLockObj = new object();
    public object ConnOpenLockObj
    {
      get { return connOpenLockObj; }
    }

    public System.Nullable<Int64> last_timeToComplete_getConnection;
    public Int32 maxRetryCount_getConnection = 2;
    public Int64 timeoutInMs_getConnection = 60000;

    /// <summary>
    /// Stays null for a local handler; the constructor sets it to 3000 whenever an ExternalDB is
    /// supplied.
    /// </summary>
    public System.Nullable<Int32> inactivityTimeoutConnection;
    /// <summary>
    /// Retry limit passed to Connection.handleConnectionFailure_noUserInteraction by
    /// handleWebDbException.
    /// </summary>
    public Int32 maxRetryCount_runCommand = 2;



    /// <summary>
    /// Stays null unless the constructor is called with useThreadPool true, and
    /// shouldRunOnThreadPool and stopAndWait both allow for that.
    /// </summary>
    protected NORMETOThreadPool threadPool;
    public NORMETOThreadPool ThreadPool_prop
    {
      get { return threadPool; }
    }

    /// <summary>
    /// Optional one-thread pool, created only when both useThreadPool and threadPool_forMainThread
    /// are passed as true.
    /// </summary>
    protected NORMETOThreadPool threadPool_forMainThread;
    public NORMETOThreadPool ThreadPool_forMainThread_prop
    {
      get { return threadPool_forMainThread; }
    }

    readonly object tableIdentList_lockObj = new object();
    public object TableIdentList_lockObj
    {
      get { return tableIdentList_lockObj; }
    }

    public List<SqlTableIdentifier> tableIdentList;

    //begin This is also a connection lock. It needs to lock around all connections everywhere. When an object locks around an instance field, it is actually locking using the under-referenced instance pointed to by the pointer
    public readonly object dbConn_threadIdSorted_list_lockObj = new object();
    /// <summary>
    /// Starts as null; removeCurrentThreadsDbConn finds entries by managed thread id or by their
    /// underlying MySqlConnection, and Dispose disposes every entry.
    /// </summary>
    public List<DatabaseConnection> dbConn_threadIdSorted_list = null;
    readonly object connection_lockObj = new object();
    public object Connection_lockObj
    {
      get { return connection_lockObj; }
    }
    //end

    public string connectionString;

    /// <summary>
    /// Throttles the connection-loss dialog: attemptPromptForConnectionLoss_2 restarts it once a
    /// dialog closes, and no new dialog opens until 3000 ms have passed.
    /// </summary>
    private System.Diagnostics.Stopwatch connectionLossPromptSw = new System.Diagnostics.Stopwatch();
    public System.Diagnostics.Stopwatch ConnectionLossPromptSw
    {
      get { return connectionLossPromptSw; }
    }

    protected RensaFen.DatabaseLocation databaseLocation;
    protected System.Nullable<ExternalDB> externalDb;

    /// <summary>
    /// Int32 rather than bool so it can be read and written through Interlocked; 1 means true.
    /// </summary>
    private Int32 waitingOnUser = 0;
    public bool WaitingOnUser
    {
      // CompareExchange with the same value for comparand and replacement never changes the field,
      // so this works as an atomic read that returns the current value.
      get { return System.Threading.Interlocked.CompareExchange(ref this.waitingOnUser, 1, 1) == 1; }
      set
      {
        // Each branch flips the field only from the opposite state (0 to 1 or 1 to 0), so setting
        // the value it already holds changes nothing.
        if (value)
          System.Threading.Interlocked.CompareExchange(ref this.waitingOnUser, 1, 0);
        else
          System.Threading.Interlocked.CompareExchange(ref this.waitingOnUser, 0, 1);
      }
    }
    /// <summary>
    /// Created unsignaled; attemptPromptForConnectionLoss resets it before the dialog and sets it
    /// after, so other threads can wait on it until the user answers.
    /// </summary>
    private System.Threading.WaitHandle waitingOnUserWaitHandle = new System.Threading.ManualResetEvent(false);
    public System.Threading.WaitHandle WaitingOnUserWaitHandle
    {
      get { return waitingOnUserWaitHandle; }
    }
    /// <summary>
    /// Starts at 1, so UserRetry reads true before any prompt has run.
    /// </summary>
    private Int32 userRetry = 1;
    public bool UserRetry
    {
      get { return System.Threading.Interlocked.CompareExchange(ref this.userRetry, 1, 1) == 1; }
      set
      {
        if (value)
          System.Threading.Interlocked.CompareExchange(ref this.userRetry, 1, 0);
        else
          System.Threading.Interlocked.CompareExchange(ref this.userRetry, 0, 1);
      }
    }

    public DatabaseHandler()
    {
    }

    /// <summary>
    /// Only the first two arguments are stored as given; timeoutInMs_getConnection overrides the
    /// 60000 ms default only when it has a value, and no thread pool is built unless useThreadPool
    /// is true.
    /// </summary>
    public DatabaseHandler(RensaFen.DatabaseLocation databaseLocation, System.Nullable<ExternalDB> externalDb, bool useThreadPool = false, bool areNotBackgroundThreads = false, int maxThreadCount = 2, bool threadPool_forMainThread = false, System.Nullable<long> timeoutInMs_getConnection = null, ThreadWrapper.QueueType threadPool_queueType = ThreadWrapper.QueueType.Queue, bool enable_threadQueueCountDown = false) : this()
    {
      this.databaseLocation = databaseLocation;
      this.externalDb = externalDb;
      if (this.externalDb.HasValue)
        inactivityTimeoutConnection = 3000;
      if (timeoutInMs_getConnection.HasValue)
        this.timeoutInMs_getConnection = timeoutInMs_getConnection.Value;
      if (useThreadPool)//only create thread pool once
      {
        // A zero or negative count becomes 2; any positive value, including 1, is passed through
        // unchanged.
        if (maxThreadCount < 1)
          maxThreadCount = 2;//2 required to prevent locking on RecordViews
        // The pool name is built from the location's enum description, followed by an underscore
        // and the ExternalDB description when one is set; the main-thread pool below adds
        // "_ForMainThread" to that name.
        threadPool = new NORMETOThreadPool(areNotBackgroundThreads, maxThreadCount, true, threadPool_queueType, enable_threadQueueCountDown, ("DBHandler_ThreadPool_" + MeldeVo.GetEnumDescription(databaseLocation)) + (this.externalDb.HasValue ? "_" + MeldeVo.GetEnumDescription(this.externalDb.Value) : string.Empty));//1 for Queries/Updates, 1 for UploadFile
        if (threadPool_forMainThread)
          this.threadPool_forMainThread = new NORMETOThreadPool(areNotBackgroundThreads, 1, true, threadPool_queueType, enable_threadQueueCountDown, ("DBHandler_ThreadPool_" + MeldeVo.GetEnumDescription(databaseLocation)) + (this.externalDb.HasValue ? "_" + MeldeVo.GetEnumDescription(this.externalDb.Value) : string.Empty) + "_ForMainThread");
      }
    }

    /// <summary>
    /// Disposes every tracked connection under the list lock but leaves them in the list, then
    /// disposes the main-thread pool before the general pool; null pools and a null or empty list
    /// are passed over.
    /// </summary>
    public void Dispose()
    {
      lock (dbConn_threadIdSorted_list_lockObj)
      {
        if (ValneVo.NotNullOrEmpty(dbConn_threadIdSorted_list))
        {
          foreach (DatabaseConnection dbCon in dbConn_threadIdSorted_list)
          {
            BasicUtilities.Dispose(dbCon);
          }
        }
      }
      BasicUtilities.Dispose(threadPool_forMainThread);
      BasicUtilities.Dispose(threadPool);
    }

    /// <summary>
    /// True only when the running application's source type is GarteLix; subclasses may override
    /// it.
    /// </summary>
    public virtual bool shouldAlwaysRetryAfterConnectionException_localDb()
    {
      return RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix);
    }

    /// <summary>
    /// Reports the shared tracker's ignore flag for this database, or false when no tracker comes
    /// back.
    /// </summary>
    public virtual bool ignoreConnection_webDb(ExternalDB db)
    {
      WebDbConnectionTracker tracker = getWebDbConnectionTracker(db);
      if (tracker == null)
        return false;
      return tracker.ignore;
    }

    /// <summary>
    /// Same rule as shouldAlwaysRetryAfterConnectionException_localDb: true only for the GarteLix
    /// source type.
    /// </summary>
    public virtual bool ignoreConnectionFailure_webDb(ExternalDB db)
    {
      return RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix);
    }

    /// <summary>
    /// Shows one of three popups and always writes the same log line: a plain error when no tracker
    /// exists, an error whose click runs the tracker's ignore handler while it is not ignoring, or
    /// a notice whose click runs its re-enable handler while it is.
    /// </summary>
    public virtual void handle_ignoreConnectionFailure_webDb(ExternalDB db)
    {
      WebDbConnectionTracker tracker = getWebDbConnectionTracker(db);
      if (tracker == null)
      {
        PopupNotifier.Popup(null, "Error", "Failed to connect to web server database (" + MeldeVo.GetEnumDescription(db) + ").", null);
        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Failed to connect to web server database (" + MeldeVo.GetEnumDescription(db) + ").");
      }
      else if(!tracker.ignore)
      {
        PopupNotifier.Popup(null, "Error", "Failed to connect to web server database (" + MeldeVo.GetEnumDescription(db) + "). Click here to immediately ignore web database commands.", tracker.handle_ignoreConnectionFailure_ignore_Click_webDb);
        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Failed to connect to web server database (" + MeldeVo.GetEnumDescription(db) + ").");
      }
      else
      {
        PopupNotifier.Popup(null, "Error", "Commands to web server database (" + MeldeVo.GetEnumDescription(db) + ") are being ignored. Click here to re-enable.", tracker.handle_ignoreConnectionFailure_reenable_Click_webDb);
        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Failed to connect to web server database (" + MeldeVo.GetEnumDescription(db) + ").");
      }
    }

    /// <summary>
    /// Find-or-create under the static lock: a probe tracker is matched by CompareDb, and if
    /// nothing matches a new tracker is inserted in sorted position, so each ExternalDB gets only
    /// one tracker and this method never returns null.
    /// </summary>
    public virtual WebDbConnectionTracker getWebDbConnectionTracker(ExternalDB db)
    {
      lock (webDbTrackerList_lockObj)
      {
        WebDbConnectionTracker query = new WebDbConnectionTracker(db);
        WebDbConnectionTracker tracker = ValneVo.SearchList_GetFirstMatching(query, webDbTrackerList, WebDbConnectionTracker.CompareDb());
        if (tracker == null)
        {
          tracker = new WebDbConnectionTracker(db);
          ValneVo.InsertIntoSortedList(ref webDbTrackerList, tracker, WebDbConnectionTracker.CompareDb(), false);
        }
        return tracker;
      }
    }

    public virtual void throwConnectionException_webDb(ExternalDB db)
    {
      throw new Exception("Could not connect to the web server (" + MeldeVo.GetEnumDescription(db) + ").");
    }

    abstract public DatabaseConnection Connection
    {
      get;
    }
    /// <summary>
    /// The abstract members below do the real work; the non-abstract overloads further down only
    /// fill in default arguments and forward to them.
    /// </summary>
    abstract public DatabaseConnection getNewDatabaseConnection();
    abstract public DatabaseConnection getNewDatabaseConnection(string connectionString);
    abstract public DatabaseCommand getNewDatabaseCommand();
    abstract public DatabaseDataAdapter getNewDatabaseDataAdapter(string selectCommandText);
    abstract public int runUpdate(string update, SqlQueryConditionCollection valueSetColl, bool dontWaitForResult, Exception lastException, out bool exceptionCaught, out string mySqlErr);
    abstract public DatabaseReader runQuery(string query, bool promptForErrors, Exception lastException);
    abstract public DatabaseReader runQuery_old(string query, bool promptForErrors, Exception lastException);
    abstract public System.Data.DataTable runQuery_GetDataTable(string query, bool promptForErrors, Exception lastException);
    abstract public System.Data.DataSet runQuery_GetDataSet(string query, int commandCount, bool promptForErrors, Exception lastException, ThreadWrapper bwWrap);
    abstract public int runSaveFile(string update, byte[] data, Exception lastException);
    /// <summary>
    /// Callback that runActionsOnDatabaseAdapter hands a prepared DatabaseDataAdapter to.
    /// </summary>
    public delegate void DatabaseAdapterAction(DatabaseDataAdapter dbDataAdapter);
    abstract protected void runActionsOnDatabaseAdapter(string query, DatabaseAdapterAction dbAdapterAction, Exception lastException);
    abstract public int runLoadBulk(string tableName, List<Dictionary<string, string>> updates, ExternalDB db, ref DatabaseConnection con);
    abstract public int upload2MySQL(DataTable myTable, ExternalDB db, ref DatabaseConnection con);
    abstract public int runUpdate(string update, SqlQueryConditionCollection valueSetColl, ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen, Exception lastException, out DatabaseException dbException);
    abstract public int run5Update(string update, ExternalDB db, bool leaveConnectionOpen, ref DatabaseConnection con, Exception lastException);
    abstract public int runSaveFile(string update, byte[] bytes, ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen);
    abstract public DatabaseReader runQuery(string query, ExternalDB db);
    abstract public DatabaseReader runQuery(string query, ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen, Exception lastException);
    abstract public System.Data.DataTable runQuery_GetDataTable(string query, ExternalDB db, Exception lastException);
    abstract public DatabaseDataAdapter runQuery_DataAdapter(string query, ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen, Exception lastException);
    abstract public DatabaseReader run5Query(string query, ExternalDB db, bool leaveConnectionOpen, ref DatabaseConnection con);
    abstract public DatabaseReader runQuery_OnlineApptDb_Sye(string query, bool leaveConnectionOpen, ref DatabaseConnection con, bool debugFlag);
    abstract public int runUpdate_OnlineApptDb_Sye(string update, bool leaveConnectionOpen, ref DatabaseConnection con);
    /// <summary>
    /// Stops both pools with false as the first argument of stop, collecting their wait handles
    /// into one list that starts as null and is passed by ref, then blocks until all of them are
    /// signaled.
    /// </summary>
    public void stopAndWait()
    {
      List<System.Threading.WaitHandle> waitHandleList = null;
      if(threadPool != null)
        threadPool.stop(false, ref waitHandleList);
      if(threadPool_forMainThread != null)
        threadPool_forMainThread.stop(false, ref waitHandleList);
      NORMETOWaitHandle.WaitAll(waitHandleList);
    }

    /// <summary>
    /// Returns 0 when logging is off and otherwise a new, unique, increasing id; logQuery and
    /// logQueryError only print ids above 0.
    /// </summary>
    public static long getQueryId(bool loggingEnabled)
    {
      if (!loggingEnabled)
        return 0;
      return System.Threading.Interlocked.Increment(ref lastQueryId);
    }

    /// <summary>
    /// Builds an optional prefix from the admin log flags and writes "prefix: query"; with
    /// DBLOG_MORE set, id 7, try 1 and preString "X", the line reads "QueryID: 7, TryCount: 1, X:
    /// SELECT ...". The externalDb parameter is not used here.
    /// </summary>
    public static void logQuery(bool loggingEnabled, long queryId, int tryCount, System.Nullable<ExternalDB> externalDb, string preString, string query, System.Diagnostics.Stopwatch queryTime_sw = null)
    {
      // Nothing is logged when logging is disabled or the query text is null or empty.
      if (!loggingEnabled || string.IsNullOrEmpty(query))
        return;
      string preStr = string.Empty;
      if ((NORMETOAdmin.DBLOG_MORE || NORMETOAdmin.DBLOG_TIME) && queryId > 0)
      {
        if (preStr.Length > 0)
          preStr += ", ";
        preStr += "QueryID: " + queryId;
      }
      if (NORMETOAdmin.DBLOG_MORE)
      {
        if (preStr.Length > 0)
          preStr += ", ";
        preStr += "TryCount: " + tryCount;
      }
      if ((NORMETOAdmin.DBLOG_MORE || NORMETOAdmin.DBLOG_TIME) && !string.IsNullOrEmpty(preString))
      {
        if (preStr.Length > 0)
          preStr += ", ";
        // Removes the literal type prefix from the caller's method string so the log line keeps
        // only the remaining text.
        preString = NORMETOString.replace(preString, new List<string>() { "normeto.libs.SqlHandler+DatabaseHandler" }, string.Empty);
        preStr += preString;
      }
      if (NORMETOAdmin.DBLOG_TIME && queryTime_sw != null)
      {
        if (preStr.Length > 0)
          preStr += ", ";
        // The ms value is ElapsedTicks divided by 10000 as a decimal, so 25000 ticks prints as
        // 2.5.
        preStr += "(QueryTime: ticks: " + queryTime_sw.ElapsedTicks + ", ms: " + decimal.Divide(queryTime_sw.ElapsedTicks, 10000).ToString() + ")";
      }
      // The ": " separator is added only when a prefix was built, so with every flag off the line
      // is just the query text.
      if (preStr.Length > 0)
        preStr += ": ";
      preStr += query;
      Logger.Write(preStr);
    }

    /// <summary>
    /// Writes a framed block (try count always, query id only when above 0, then database, method,
    /// query and exception where present) to both the on-screen log in dark red and the error log.
    /// </summary>
    public static void logQueryError(bool loggingEnabled, long queryId, int tryCount, System.Nullable<ExternalDB> externalDb, string query, string method, Exception ex)
    {
      // Skipped when logging is off, or when there is no database, query, method or exception at
      // all to report.
      if (!loggingEnabled || (!externalDb.HasValue && string.IsNullOrEmpty(query) && string.IsNullOrEmpty(method) && ex == null))
        return;
      StringBuilder sb = new StringBuilder();
      sb.Append("-------------------------------").Append(Environment.NewLine);
      sb.Append("QUERY FAILURE (START)").Append(Environment.NewLine);
      sb.Append("-------------------------------").Append(Environment.NewLine);
      if (queryId > 0)
      {
        sb.Append("QUERY_ID:").Append(Environment.NewLine);
        sb.Append("\t").Append(queryId).Append(Environment.NewLine);
      }
      sb.Append("TRY_COUNT:").Append(Environment.NewLine);
      sb.Append("\t").Append(tryCount).Append(Environment.NewLine);
      if (externalDb.HasValue)
      {
        sb.Append("EXTERNALDB:").Append(Environment.NewLine);
        sb.Append("\t").Append(MeldeVo.GetEnumDescription(externalDb.Value)).Append(Environment.NewLine);
      }
      if (!string.IsNullOrEmpty(method))
      {
        sb.Append("METHOD:").Append(Environment.NewLine);
        sb.Append("\t").Append(method).Append(Environment.NewLine);
      }
      if (!string.IsNullOrEmpty(query))
      {
        sb.Append("QUERY:").Append(Environment.NewLine);
        sb.Append("\t").Append(query).Append(Environment.NewLine);
      }
      if (ex != null)
      {
        sb.Append("EXCEPTION:").Append(Environment.NewLine);
        sb.Append("\t").Append(VelteRix.NORMETO_System_Exception.printMessage(ex, false)).Append(Environment.NewLine);
      }
      sb.Append("-------------------------------").Append(Environment.NewLine);
      sb.Append("QUERY FAILURE (END)").Append(Environment.NewLine);
      sb.Append("-------------------------------").Append(Environment.NewLine);
      NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
      Logger.WriteError(sb.ToString());
    }

    /// <summary>
    /// A probe connection carrying only the current thread's managed id is matched with
    /// CompareManagedThreadId, so every list entry owned by this thread is removed; any exception
    /// from the removal is swallowed.
    /// </summary>
    public void removeCurrentThreadsDbConn()
    {
      lock (dbConn_threadIdSorted_list_lockObj)
      {
        DatabaseConnectionMySql query = new DatabaseConnectionMySql();
        query.threadPool_thread_managedThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        try
        {
          ValneVo.RemoveAllMatching<DatabaseConnection>(query, dbConn_threadIdSorted_list, DatabaseConnection.CompareManagedThreadId());
        }
        catch (Exception) { }//do nothing
      }
    }

    /// <summary>
    /// Removes entries that are the same wrapper object as dbCon or that wrap the same underlying
    /// MySqlConnection instance, for both wrapper types; a null dbCon, or one of neither type,
    /// returns without touching the list.
    /// </summary>
    public void removeCurrentThreadsDbConn(DatabaseConnection dbCon)
    {
      if (dbCon == null)
        return;
      object sqlDbCon = null;
      try
      {
        if (dbCon is DatabaseConnectionMySql)
          sqlDbCon = ((DatabaseConnectionMySql)dbCon).MySqlConnection;
        else if (dbCon is DatabaseConnectionMySql687)
          sqlDbCon = ((DatabaseConnectionMySql687)dbCon).MySqlConnection;
      }
      catch (Exception) { }//do nothing
      // With no underlying connection to compare against there is no way to find a match, so the
      // list is left as it is.
      if (sqlDbCon == null)
        return;
      try
      {
        lock (dbConn_threadIdSorted_list_lockObj)
        {
          if (ValneVo.NotNullOrEmpty(dbConn_threadIdSorted_list))
          {
            // Walks from the end so that RemoveAt never shifts an entry that has not been checked
            // yet, which lets more than one match be removed in one pass.
            for (int i = dbConn_threadIdSorted_list.Count - 1; i >= 0 ; i--)
            {
              DatabaseConnection dbCon_inList = dbConn_threadIdSorted_list[i];
              object sqlDbCon_inList = null;
              try
              {
                if (dbCon_inList is DatabaseConnectionMySql)
                  sqlDbCon_inList = ((DatabaseConnectionMySql)dbCon_inList).MySqlConnection;
                else if (dbCon_inList is DatabaseConnectionMySql687)
                  sqlDbCon_inList = ((DatabaseConnectionMySql687)dbCon_inList).MySqlConnection;
              }
              catch (Exception) { }//do nothing
              // Both sides are typed object, so == compares references: entries match only when
              // they share the same wrapper or the same underlying connection instance, not when
              // they merely hold equal settings.
              if ((object)dbCon == (object)dbCon_inList || sqlDbCon == sqlDbCon_inList)
              {
                try
                {
                  ValneVo.RemoveAt(dbConn_threadIdSorted_list, i);
                }
                catch (Exception) { }
              }
            }
          }
        }
      }
      catch (Exception) { }//do nothing
    }

    /// <summary>
    /// True only when a pool exists and the current thread belongs to neither pool, so work that is
    /// already running on a pool thread is not queued onto a pool again.
    /// </summary>
    protected bool shouldRunOnThreadPool()
    {
      //Let the child thread run in its own context if it is already running in our thread pool
      if (threadPool == null)
        return false;
      else if (threadPool_forMainThread == null)
        return !threadPool.threadIsInThisPool();
      else
        return !threadPool.threadIsInThisPool() && !threadPool_forMainThread.threadIsInThisPool();
    }
    
    /// <summary>
    /// Only the desktop program (GarteLix) prompts. The dialog runs on its own STA thread because
    /// Windows Forms dialogs need a single-threaded apartment; the caller joins it while holding
    /// connection_lockObj, so other threads entering that lock wait until the user answers.
    /// </summary>
    public void attemptPromptForConnectionLoss()
    {
      if (!RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
        return;
      // All of the checks and the blocking Join run under connection_lockObj, so only one thread
      // can start a dialog at a time.
      lock (connection_lockObj)
      {
        // Opens a dialog only when none is pending and either none has closed yet or the last one
        // closed at least 3000 ms ago; for example, a failure 2 s after the user clicks Retry
        // opens no dialog, but one 3.5 s after it does.
        if (!WaitingOnUser && (!ConnectionLossPromptSw.IsRunning || ConnectionLossPromptSw.ElapsedMilliseconds >= 3000))
        {
          NORMETOWaitHandle.Reset(WaitingOnUserWaitHandle);
          WaitingOnUser = true;
          // The thread is given the highest priority and marked as a background thread before it
          // starts.
          System.Threading.Thread thread = new System.Threading.Thread(attemptPromptForConnectionLoss_2);
          thread.Priority = System.Threading.ThreadPriority.Highest;
          thread.SetApartmentState(System.Threading.ApartmentState.STA);
          thread.IsBackground = true;
          thread.Start();
          // Join blocks this thread until the dialog thread returns; the lines after it then clear
          // WaitingOnUser, set UserRetry and signal the handle that waiting threads block on.
          thread.Join();
          WaitingOnUser = false;
          UserRetry = true;
          NORMETOWaitHandle.Set(WaitingOnUserWaitHandle);
        }
      }
    }
    /// <summary>
    /// Runs on the STA thread that attemptPromptForConnectionLoss starts.
    /// </summary>
    public void attemptPromptForConnectionLoss_2()
    {
      // A return value of 2 clears the waiting state, sets UserRetry to false and signals waiters
      // before ending the process with exit code 0, killing the process as a further step.
      if (CustomMessageBox.ShowBox("Unable to Access Database...", "Verify Internet Connection and DataBase are active", new string[] { "Retry", "Cancel" }, 2) == 2)
      {
        WaitingOnUser = false;
        UserRetry = false;
        NORMETOWaitHandle.Set(WaitingOnUserWaitHandle);
        Environment.Exit(0);
        System.Diagnostics.Process.GetCurrentProcess().Kill();
      }
      // Reached only when the process did not exit; restarting here starts the 3000 ms window that
      // suppresses the next dialog.
      ConnectionLossPromptSw.Restart();
    }

    /// <summary>
    /// These overloads pass defaults down to the abstract members: a null value-set collection, a
    /// null lastException, throwaway out values and, for runQuery and runQuery_GetDataTable,
    /// promptForErrors set to true.
    /// </summary>
    public int runUpdate(string update, bool dontWaitForResult = false)
    {
      bool exceptionCaught = false;
      return this.runUpdate(update, dontWaitForResult, out exceptionCaught);
    }
    public int runUpdate(string update, bool dontWaitForResult, out bool exceptionCaught)
    {
      string sqlErr = null;
      return this.runUpdate(update, dontWaitForResult, out exceptionCaught, out sqlErr);
    }
    public int runUpdate(string update, bool dontWaitForResult, out bool exceptionCaught, out string mySqlErr)
    {
      return this.runUpdate(update, null, dontWaitForResult, out exceptionCaught, out mySqlErr);
    }
    public int runUpdate(string update, SqlQueryConditionCollection valueSetColl, bool dontWaitForResult, out bool exceptionCaught, out string mySqlErr)
    {
      return runUpdate(update, valueSetColl, dontWaitForResult, null, out exceptionCaught, out mySqlErr);
    }
    public DatabaseReader runQuery(string query)
    {
      return runQuery(query, true);
    }
    public DatabaseReader runQuery(string query, bool promptForErrors)
    {
      return runQuery(query, promptForErrors, null);
    }
    public System.Data.DataTable runQuery_GetDataTable(string query)
    {
      return runQuery_GetDataTable(query, true);
    }
    public System.Data.DataTable runQuery_GetDataTable(string query, bool promptForErrors)
    {
      return runQuery_GetDataTable(query, promptForErrors, null);
    }
    public System.Data.DataSet runQuery_GetDataSet(string query, int commandCount, bool promptForErrors, ThreadWrapper bwWrap)
    {
      return runQuery_GetDataSet(query, commandCount, promptForErrors, null, bwWrap);
    }
    public int runSaveFile(string update, byte[] data)
    {
      return runSaveFile(update, data, null);
    }
    public void runActionsOnDatabaseAdapter(string query, DatabaseAdapterAction dbAdapterAction)
    {
      runActionsOnDatabaseAdapter(query, dbAdapterAction, null);
    }
    /// <summary>
    /// External-database forms: each passes a null lastException, and the first also discards the
    /// DatabaseException out value.
    /// </summary>
    public int runUpdate(string update, SqlQueryConditionCollection valueSetColl, ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen)
    {
      DatabaseException dbException = null;
      return runUpdate(update, valueSetColl, db, ref con, leaveConnectionOpen, out dbException);
    }
    public int runUpdate(string update, SqlQueryConditionCollection valueSetColl, ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen, out DatabaseException dbException)
    {
      return runUpdate(update, valueSetColl, db, ref con, leaveConnectionOpen, null, out dbException);
    }
    public int run5Update(string update, ExternalDB db, bool leaveConnectionOpen, ref DatabaseConnection con)
    {
      return run5Update(update, db, leaveConnectionOpen, ref con, null);
    }
    public DatabaseReader runQuery(string query, ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen)
    {
      return runQuery(query, db, ref con, leaveConnectionOpen, null);
    }
    public System.Data.DataTable runQuery_GetDataTable(string query, ExternalDB db)
    {
      return runQuery_GetDataTable(query, db, null);
    }
    public DatabaseDataAdapter runQuery_DataAdapter(string query, ExternalDB db, ref DatabaseConnection con, bool leaveConnectionOpen)
    {
      return runQuery_DataAdapter(query, db, ref con, leaveConnectionOpen, null);
    }

    /// <summary>
    /// Writes msg only when onoff is true; WriteToLog sends it to the Logger at the QUERY level.
    /// </summary>
    public static void QueryToLog(string msg, Boolean onoff)
    {
      if (onoff)
      {
        WriteToLog(msg);
      }
    }

    public static void WriteToLog(string msg)
    {
      Logger.Write(LoggingLevel.QUERY, msg);
    }

    /// <summary>
    /// Matches the MySQL error text for a missing column, both as a bare name and table-qualified;
    /// for example "Unknown column 't.name' in 'field list'" matches columnName "name" through the
    /// ".name'" form. A null or empty argument gives false.
    /// </summary>
    public static bool isColumnMissingError(string errorMessage, string columnName)
    {
      if (string.IsNullOrEmpty(errorMessage) || string.IsNullOrEmpty(columnName))
        return false;
      return errorMessage.Contains("column '" + columnName + "' doesn't exist") || errorMessage.Contains("Unknown column '" + columnName + "'") ||
              (errorMessage.Contains("column '") && errorMessage.Contains("." + columnName + "' doesn't exist")) || (errorMessage.Contains("Unknown column '") && errorMessage.Contains("." + columnName + "'"));
    }
    /// <summary>
    /// Plain substring checks on MySQL error text; any null or empty argument gives false.
    /// </summary>
    public static bool isDataTooLongForColumnError(string errorMessage, string columnName)
    {
      if (string.IsNullOrEmpty(errorMessage) || string.IsNullOrEmpty(columnName))
        return false;
      return errorMessage.Contains("Data too long for column '" + columnName + "'");
    }
    /// <summary>
    /// Both phrases must appear, the generic "Incorrect string value" and the column-specific "for
    /// column 'name'" part.
    /// </summary>
    public static bool isIncorrectStringValueForColumnError(string errorMessage, string columnName)
    {
      if (string.IsNullOrEmpty(errorMessage) || string.IsNullOrEmpty(columnName))
        return false;
      return errorMessage.Contains("Incorrect string value") && errorMessage.Contains("for column '" + columnName + "'");
    }
    public static bool isCannotBeNullColumnError(string errorMessage, string columnName)
    {
      if (string.IsNullOrEmpty(errorMessage) || string.IsNullOrEmpty(columnName))
        return false;
      return errorMessage.Contains("Column '" + columnName + "' cannot be null");
    }

    /// <summary>
    /// Same as the full overload below, with the DatabaseException out value thrown away.
    /// </summary>
    public void handleWebDbException(Exception ex, ref Exception lastException, ref DatabaseConnection con, ExternalDB db, string query, String methodStr, Int64 queryId, ref int retryCount, out bool shouldRetry)
    {
      DatabaseException dbException = null;
      handleWebDbException(ex, ref lastException, ref con, db, query, methodStr, queryId, ref retryCount, out shouldRetry, out dbException);
    }
    /// <summary>
    /// Called from a catch block: it either sets shouldRetry so the caller runs the command again,
    /// returns with shouldRetry false, or throws. In every path, finally stores ex in lastException
    /// for the next call.
    /// </summary>
    public void handleWebDbException(Exception ex, ref Exception lastException, ref DatabaseConnection con, ExternalDB db, string query, String methodStr, Int64 queryId, ref int retryCount, out bool shouldRetry, out DatabaseException dbException)
    {
      try
      {
        shouldRetry = false;
        dbException = null;
        logQueryError(dblog, queryId, retryCount, db, query, NORMETOStackTrace.getTypeAndMethodStr(false), ex);
        // An error caused by an open DataReader only drops the caller's connection reference and
        // asks for a retry; that connection is not closed or disposed here.
        if (ex.Message.StartsWith("There is already an open DataReader"))
        {
          con = null;
          shouldRetry = true;
          return;
        }
        bool isDbConnectionError = DatabaseConnection.isDatabaseConnectionException(ex);
        // Because isTunnelError already includes isDbConnectionError, the OR on the next line
        // gives both flags the same value, so every connection error also leads to the tunnel
        // reset further down.
        bool isTunnelError = isDbConnectionError || DatabaseConnection.isTunnelException(ex);
        isDbConnectionError |= isTunnelError;
        if (!isTunnelError)
        {
          // Only MySQL exceptions from either client library that are not connection or tunnel
          // errors are wrapped in a DatabaseException.
          if ((ex is MySql.Data.MySqlClient.MySqlException) || (ex is MySql.Data687.MySqlClient.MySqlException))
          {
            DatabaseException dbEx = new DatabaseException(ex);
            // The admin update is tried only when this message differs from the previous
            // failure's, so an identical error on the retry falls through to the
            // ShouldThrowException check instead of repeating the same update.
            if (lastException == null || (lastException != null && !string.Equals(lastException.Message, ex.Message)))
            {
              // A retry is requested only if an admin exists, the exception says the command
              // should be retried, and runDBUpdate reports success.
              if ((NORMETOAdmin.Admin != null) && dbEx.ShouldRetryCommand())
                if (NORMETOAdmin.Admin.runDBUpdate(dbEx, query, true, db))
                {
                  shouldRetry = true;
                  return;
                }
            }
            // Handed back to the caller even when nothing is thrown, so the caller can inspect the
            // MySQL error.
            dbException = dbEx;
            if (dbEx.ShouldThrowException())
              throw ex;
          }
        }
        Logger.Write(db + "," + (((isTunnelError | isDbConnectionError) ? ", Resetting" + (isTunnelError ? " Tunnel and" : string.Empty) + " DB Connection" : string.Empty)));

        // Removes this thread's list entries, then closes, disposes and clears the connection, so
        // the next attempt starts with a new one.
        if (isDbConnectionError)
        {
          removeCurrentThreadsDbConn();
          if (con != null)
          {
            try
            {
              con.Close();
            }
            catch (Exception) { }
          }
          VelteRix.BasicUtilities.Dispose(con);
          con = null;
        }
        if (isTunnelError)
          NORMETO_SSH_DB.resetTunnel(db);
        bool isTimedOut;
        // The connection object decides the retry, without asking the user, from retryCount and
        // maxRetryCount_runCommand, and may update retryCount.
        Connection.handleConnectionFailure_noUserInteraction(true, isDbConnectionError, ex, maxRetryCount_runCommand, ref retryCount, out shouldRetry, out isTimedOut);
        // Once timed out, a connection error is rethrown wrapped in the web database error message
        // and any other error is rethrown as it is.
        if (isTimedOut)
        {
          if(isDbConnectionError)
            throw new Exception(DatabaseConnection.getWebDbConnectionErrorStr(db), ex);
          throw ex;
        }
        if (shouldRetry)
          return;

        // A connection error that is neither retried nor timed out is still thrown; any other
        // error returns here with shouldRetry false.
        if (isDbConnectionError)
          throw new Exception(DatabaseConnection.getWebDbConnectionErrorStr(db), ex);
      }
      finally
      {
        lastException = ex;
      }
    }

    /// <summary>
    /// Cached value of the server's max_allowed_packet; it stays null until
    /// getMaxAllowedPacketSizeInBytes has read it.
    /// </summary>
    private long? maxAllowedPacketSizeInBytes;
    readonly object getMaxAllowedPacketSizeInBytes_lockObj = new object();
    /// <summary>
    /// Lets later calls skip the lock once a lookup has finished; if the query throws, this stays
    /// false and the next call tries again.
    /// </summary>
    bool getMaxAllowedPacketSizeInBytes_isInit = false;
    public long getMaxAllowedPacketSizeInBytes()
    {
      // Checked first without the lock and again under it, so two threads arriving together run
      // the query only once.
      if (!getMaxAllowedPacketSizeInBytes_isInit)
      {
        lock (getMaxAllowedPacketSizeInBytes_lockObj)
        {
          if (!maxAllowedPacketSizeInBytes.HasValue)
          {
            string query2;
            // A local handler uses runQuery(query2), which prompts for errors; a web handler needs
            // an ExternalDB; any other case runs no query but is still marked initialized.
            if (databaseLocation.Equals(RensaFen.DatabaseLocation.Local))
            {
              query2 = "SHOW VARIABLES LIKE 'max_allowed_packet';";
              using (DatabaseReader dbRead = runQuery(query2))
              {
                // The second column (index 1) of SHOW VARIABLES is the value, read as a byte
                // count.
                if (dbRead.Read())
                  maxAllowedPacketSizeInBytes = dbRead.GetInt64(1);
              }
            }
            else if (databaseLocation.Equals(RensaFen.DatabaseLocation.Web) && externalDb.HasValue)
            {
              query2 = "SHOW VARIABLES LIKE 'max_allowed_packet';";
              using (DatabaseReader dbRead = runQuery(query2, externalDb.Value))
              {
                if (dbRead.Read())
                  maxAllowedPacketSizeInBytes = dbRead.GetInt64(1);
              }
            }
            getMaxAllowedPacketSizeInBytes_isInit = true;
          }
        }
      }
      // A missing value or one below 1 falls back to 8388608 bytes, which is 8 × 1024 × 1024.
      if (!maxAllowedPacketSizeInBytes.HasValue || maxAllowedPacketSizeInBytes.Value < 1)
        return 8388608;// 8MB
      return maxAllowedPacketSizeInBytes.Value;
    }
  }

}
