/*
 * Manages one database connection together with its inactivity close timer, opening with a time
 * limit, and the sorting of failures into connection errors and retry decisions. A derived class
 * supplies the provider connection through connectionObj and implements Open, Close, init and the
 * connect routines; this base class supplies the shared policy around them. OpenWithTimeout hands
 * the blocking Open call to a background task through ConnectionOpener and waits on a
 * ManualResetEvent for it. The handleConnectionFailure methods turn a failure into retry or return
 * flags, using the optional DatabaseHandler's prompt state. closeTimer_Elapsed unregisters and
 * disposes the connection once the handler's inactivity timeout passes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using normeto.opti;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs
{
    public abstract class DatabaseConnection : DatabaseUtilBase, IDisposable 
    {
        /// <summary>
        /// Holds the provider connection as a plain object that derived classes cast back;
        /// closeTimer_Elapsed disposes whatever it holds, so a derived class must not keep another
        /// reference it relies on after that.
        /// </summary>
        public object connectionObj = null;
        public System.Timers.Timer closeTimer = null;

        /// <summary>
        /// Guards creating, replacing and disposing closeTimer. closeTimer_Elapsed calls
        /// stopCloseTimer while it already holds this lock, which works because C# lock (Monitor)
        /// is re-entrant on the same thread.
        /// </summary>
        public readonly object closeTimer_lockObj = new object();

        private DatabaseHandler dbHand;
        /// <summary>
        /// These two values are fallbacks used only when there is no handler; with a handler, its
        /// own maxRetryCount_getConnection and timeoutInMs_getConnection are read instead.
        /// </summary>
        public int maxRetryCount_getConnection = 2;
        public long timeoutInMs_getConnection = 60000;

        public bool uses_db_threadPool = false;
        /// <summary>
        /// Only used as the sort key of CompareManagedThreadId; null is allowed and is ordered by
        /// NORMETOInt.CompareNullable.
        /// </summary>
        public int? threadPool_thread_managedThreadId = null;
        protected RensaFen.DatabaseLocation databaseLocation;
        protected NORMETO_SSH_DB.ExternalDB? externalDb;
        protected string connectionString = null;

        public DatabaseConnection()
            : base()
        {}

        /// <summary>
        /// Only stores its arguments; nothing is opened and no timer starts until init, Open or
        /// resetAndStartCloseTimer is called.
        /// </summary>
        public DatabaseConnection(DatabaseHandler dbHand, RensaFen.DatabaseLocation databaseLocation, NORMETO_SSH_DB.ExternalDB? externalDb, bool uses_db_threadPool, int? threadPool_thread_managedThreadId, string connectionString)
            : this()
        {
            this.dbHand = dbHand;
            this.databaseLocation = databaseLocation;
            this.externalDb = externalDb;
            this.uses_db_threadPool = uses_db_threadPool;
            this.threadPool_thread_managedThreadId = threadPool_thread_managedThreadId;
            this.connectionString = connectionString;
        }

        public abstract void init(RensaFen.DatabaseLocation databaseLocation, string connectionString);

        public abstract System.Data.ConnectionState State { get; }

        public DatabaseHandler DbHand
        {
            get { return dbHand; }
        }

        public string ConnectionString
        {
            get { return this.connectionString; }
        }

        /// <summary>
        /// Each call throws away the old timer and makes a new one, so every use restarts the full
        /// countdown; e.g. a 300000 timeout restarts five minutes of inactivity. No timer is made
        /// without a handler or when the timeout is missing or below 1.
        /// </summary>
        public void resetAndStartCloseTimer()
        {
            if (this.dbHand == null || !this.dbHand.inactivityTimeoutConnection.HasValue || this.dbHand.inactivityTimeoutConnection.Value < 1) return;

            lock (this.closeTimer_lockObj)
            {
                this.stopCloseTimer();
                this.closeTimer = new System.Timers.Timer(this.dbHand.inactivityTimeoutConnection.Value);
                this.closeTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.closeTimer_Elapsed);
                this.closeTimer.Start();
            }
        }

        /// <summary>
        /// Detaching, stopping and disposing each run separately, so an exception in one step still
        /// lets the field be cleared to null and a later resetAndStartCloseTimer start from a clean
        /// state.
        /// </summary>
        public void stopCloseTimer()
        {
            if (this.dbHand == null) return;

            lock (this.closeTimer_lockObj)
            {
                if (this.closeTimer != null)
                {
                    try { this.closeTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.closeTimer_Elapsed); }
                    catch (Exception) { }

                    try { this.closeTimer.Stop(); }
                    catch (Exception) { }

                    BasicUtilities.Dispose(this.closeTimer);
                    this.closeTimer = null;
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread when the inactivity period ends: the timer is removed first so it
        /// cannot restart, then the handler forgets this connection, the provider connection is
        /// disposed, and an external database's SSH tunnel is reset, ignoring any error from the
        /// reset.
        /// </summary>
        private void closeTimer_Elapsed(object sender, EventArgs e)
        {
            if (this.dbHand == null) return;

            lock (this.closeTimer_lockObj)
            {
                this.stopCloseTimer();
                this.dbHand.removeCurrentThreadsDbConn(this);
                BasicUtilities.Dispose(this.connectionObj);
                try { if (this.externalDb.HasValue) { NORMETO_SSH_DB.resetTunnel(this.externalDb.Value); } }
                catch (Exception) { }
            }
        }

        public abstract object getConnection_localDb_2();

        public abstract bool initConnection_webDb(NORMETO_SSH_DB.ExternalDB db);
        
        /// <summary>
        /// The text begins with "Could not connect to the web server", one of the phrases
        /// isDatabaseConnectionException looks for, so an exception carrying this message is later
        /// classed as a connection error again.
        /// </summary>
        public static string getWebDbConnectionErrorStr(NORMETO_SSH_DB.ExternalDB externalDb)
        {
            return new StringBuilder("Could not connect to the web server (").Append(externalDb.GetEnumDescription()).Append(").").Append(Environment.NewLine)
                .Append("The web server could be down, your firewall could be blocking the connection, you don't have an internet connection, ")
                .Append("or your internet connection is down. [NOTIFY]").Append(Environment.NewLine).ToString();
        }

        /// <summary>
        /// Returns true if this exception or any exception down its InnerException chain is a
        /// NullReferenceException, InvalidOperationException or SocketException; null gives false.
        /// </summary>
        public static bool isTunnelException(Exception ex)
        {
            if (ex == null) return false;
            if (ex is NullReferenceException || ex is InvalidOperationException || ex is System.Net.Sockets.SocketException)
            {
                return true;
            }

            if (ex.InnerException != null) return DatabaseConnection.isTunnelException(ex.InnerException);

            return false;
        }

        /// <summary>
        /// Matches by exception type or by case-sensitive substrings of the message, then recurses
        /// into InnerException, so a wrapper with an unrelated message still counts when a nested
        /// exception matches.
        /// </summary>
        public static bool isDatabaseConnectionException(Exception ex)
        {
            if (ex == null) return false;
            if (ex is NORMETOConnectionException || (
                !string.IsNullOrEmpty(ex.Message) && (ex.Message.Contains("Could not connect to the web server") || ex.Message.Contains("database connection never responded to command being run")
                || ex.Message.Contains("Connection unexpectedly terminated") || ex.Message.Contains("Unable to connect to any of the specified MySQL hosts")
                || ex.Message.Contains("Server shutdown in progress") || ex.Message.Contains("The connection is already Open") 
                || ex.Message.Contains("Fatal error encountered during command execution") || ex.Message.Contains("Reading from the stream has failed") 
                || ex.Message.Contains("An existing connection was forcibly closed by the remote host")
                || ex.Message.Contains("The requested name is valid, but") || ex.Message.Contains("Connection must be valid and open")
                || ex.Message.Contains("Session.connect: System.IO.IOException: invalid data") || ex.Message.Contains("connection was forcibly closed by the remote host")
                || ex.Message.Contains("failed to connect to web server database") || ex.Message.Contains("failed to connect to database")
                || ex.Message.Contains("Unable to write data to the transport connection") || ex.Message.Contains("established connection was aborted")
                || ex.Message.Contains("Unable to read data from the transport connection") || ex.Message.Contains("A connection attempt failed")
                || ex.Message.Contains("connected host has failed to respond")
                || ex.Message.Contains("Attempted to read past the end of the stream") || ex.Message.Contains("already an open DataReader"))))
            {
                return true;
            }

            if (ex.InnerException != null) return DatabaseConnection.isDatabaseConnectionException(ex.InnerException);

            return false;
        }

        /// <summary>
        /// Same decision as handleConnectionFailure but without waiting on a user prompt.
        /// retryCount only grows when wasJustTried is set and the failure is a connection error.
        /// Example with maxRetryCount 2 off the main thread: the first and second errors bring
        /// retryCount to 1 and 2 and keep shouldRetry; the third brings it to 3, 3-1&lt;2 fails,
        /// and shouldRetry is cleared.
        /// </summary>
        public void handleConnectionFailure_noUserInteraction(bool wasJustTried, bool isConnectionError, Exception ex, int maxRetryCount, ref int retryCount, out bool shouldRetry, out bool shouldReturn)
        {
            bool isConnError = wasJustTried && (isConnectionError || DatabaseConnection.isDatabaseConnectionException(ex));
            if (isConnError) retryCount++;
            shouldRetry = false;
            shouldReturn = false;

            // Without a handler both flags stay false, although retryCount has already been
            // increased above.
            if (this.DbHand == null) return;
            // On the main thread a connection error ends the attempt at once instead of retrying,
            // so the UI thread is not held in a retry loop.
            if (BasicUtilities.IsMainThread && isConnError)
            {
                shouldReturn = true;
            }
            else
            {
                shouldRetry = wasJustTried && isConnError;
                if (!shouldRetry && isConnError) shouldReturn = true;
                else if (wasJustTried && !(retryCount - 1 < maxRetryCount)) shouldRetry = false;
            }
        }

        /// <summary>
        /// Decides retry or return after an attempt, following the handler's prompt state:
        /// WaitingOnUser means a connection-loss prompt is open and UserRetry holds the user's
        /// choice. A call with wasJustTried false counts nothing, but on a background thread it can
        /// still block until the prompt ends.
        /// </summary>
        public void handleConnectionFailure(bool wasJustTried, bool isConnectionError, Exception ex, int maxRetryCount, ref int retryCount, out bool userRetry, out bool shouldReturn)
        {
            bool isConnError = wasJustTried && (isConnectionError || DatabaseConnection.isDatabaseConnectionException(ex));
            if (isConnError) retryCount++;
            userRetry = false;
            shouldReturn = false;

            if (this.DbHand == null) return;
            // While a prompt is open, the main thread must not block on it, so a connection error
            // there simply returns.
            if (this.DbHand.WaitingOnUser && BasicUtilities.IsMainThread && isConnError)
            {
                shouldReturn = true;
            }
            else if (!this.DbHand.WaitingOnUser || BasicUtilities.IsMainThread)
            {
                userRetry = this.DbHand.UserRetry && wasJustTried && isConnError;
                if (!userRetry && isConnError) shouldReturn = true;
                else if (wasJustTried && !(retryCount - 1 < maxRetryCount)) userRetry = false;
            }
            else
            {
                // A background thread waits here until the open prompt is answered and then
                // applies the user's choice with the same rules as above.
                NORMETOWaitHandle.WaitOne(this.DbHand.WaitingOnUserWaitHandle);

                userRetry = this.DbHand.UserRetry && wasJustTried && isConnError;
                if (!userRetry && isConnError) shouldReturn = true;
                else if (wasJustTried && !(retryCount - 1 < maxRetryCount)) userRetry = false;
            }
        }

        /// <summary>
        /// Only applications whose source type is GarteLix get a prompt; for others this returns
        /// without doing anything.
        /// </summary>
        public void attemptPromptForConnectionLoss()
        {
            if (this.DbHand == null || !RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix)) return;
            // Threads belonging to either of the handler's pools get an NORMETOConnectionException
            // instead of a prompt.
            if ((this.DbHand.ThreadPool_prop != null && this.DbHand.ThreadPool_prop.threadIsInThisPool())
                || (this.DbHand.ThreadPool_forMainThread_prop != null && this.DbHand.ThreadPool_forMainThread_prop.threadIsInThisPool())) throw new NORMETOConnectionException();
            
            // Passes the prompt to the handler, which owns WaitingOnUser, UserRetry and the wait
            // handle the other methods read.
            this.DbHand.attemptPromptForConnectionLoss();
        }

        /// <summary>
        /// The handler's timeout, when a handler exists, replaces this instance's default of 60000
        /// ms.
        /// </summary>
        public bool OpenWithTimeout()
        {
            long timeoutInMs = this.timeoutInMs_getConnection;
            if (this.DbHand != null) timeoutInMs = this.DbHand.timeoutInMs_getConnection;
            return this.OpenWithTimeout(timeoutInMs);
        }
        
        /// <summary>
        /// Returns true only after a successful open; a timeout or an Open failure comes back from
        /// ConnectionOpener.open as an exception, not as false.
        /// </summary>
        public bool OpenWithTimeout(long timeoutInMs)
        {
            ConnectionOpener conOpen = new ConnectionOpener(this, timeoutInMs);
            return conOpen.open();
        }

        public abstract void Open();
        public abstract void Close();
        public abstract void Dispose();

        public abstract bool openConnection_OnlineApptDb();

        /// <summary>
        /// Cached text of the appointment connection settings without the port; null means it is
        /// built again on the next read.
        /// </summary>
        private string dbSettingsAppointment = null;

        /// <summary>
        /// Builds the settings once from NORMETOAdmin values, using myDBuser and myDBpass only when
        /// they are non-empty, and caches them; Port=3307 is added on every read, not stored in the
        /// cache.
        /// </summary>
        public string connectionSettingsAppointment
        {
            get
            {
                if (this.dbSettingsAppointment == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Data Source=").Append(NORMETOAdmin.getCrystalIPv6("EAHost"));
                    if (!String.IsNullOrEmpty(this.myDBuser)) sb.Append(";User ID=").Append(this.myDBuser);
                    else sb.Append(";User ID=").Append(NORMETOAdmin.getCrystalIPv6("EAuser"));
                    if (!String.IsNullOrEmpty(this.myDBpass)) sb.Append(";Password=").Append(this.myDBpass);
                    else sb.Append(";Password=").Append(NORMETOAdmin.getCrystalIPv6("EApass"));
                    sb.Append(";Connection Timeout=5;Pooling=false");
                    this.dbSettingsAppointment = sb.ToString();
                }
                return this.dbSettingsAppointment + ";Port=" + 3307.ToString();
            }
            // The assigned value is ignored: any assignment only clears the cache so the next read
            // builds the text again.
            set { this.dbSettingsAppointment = null; }
        }

        private String myDBuser = String.Empty;
        private String myDBpass = String.Empty;


        [NonSerialized]
        [XmlIgnore]
        private static IComparer<DatabaseConnection> ManagedThreadIdComparer;
        /// <summary>
        /// Creates the shared comparer on first use and hands back the same instance afterwards.
        /// </summary>
        public static IComparer<DatabaseConnection> CompareManagedThreadId()
        {
            if (ManagedThreadIdComparer == null)
            {
                ManagedThreadIdComparer = new ComparerClasses.CompareManagedThreadId();
            }
            return ManagedThreadIdComparer;
        }

        /// <summary>
        /// Runs one Open call on a background task and waits for it with a time limit; each
        /// instance serves one open() call, since opened and openException are never reset.
        /// </summary>
        public class ConnectionOpener
        {
            public ConnectionOpener(DatabaseConnection databaseConnection, long timeoutInMs)
            {
                this.databaseConnection = databaseConnection;
                this.timeoutInMs = timeoutInMs;
                // Connections of the same handler share the handler's ConnOpenLockObj, so their
                // opens run one at a time; without a handler each opener locks only its own
                // object.
                if (this.databaseConnection != null && this.databaseConnection.DbHand != null && this.databaseConnection.DbHand.ConnOpenLockObj != null)
                    lockObj = this.databaseConnection.DbHand.ConnOpenLockObj;
            }

            private DatabaseConnection databaseConnection;
            private long timeoutInMs;

            private WaitHandle openWaitHandle;
            private Exception openException;
            private object lockObj = new object();
            private bool opened = false;

            /// <summary>
            /// Starts open2 as an async task, waits on openWaitHandle, then either records the
            /// connect time and returns true or clears it and closes the connection. Failures leave
            /// through the finally block: an exception from Open is rethrown, and a timeout throws
            /// "failed to connect to database", which isDatabaseConnectionException recognises.
            /// </summary>
            public bool open()
            {
                if (this.databaseConnection == null) return false;

                try
                {
                    lock (this.lockObj)
                    {
                        this.openWaitHandle = new ManualResetEvent(false);

                        NORMETOTask task = new NORMETOTask(true);
                        NORMETOTaskData taskData = new NORMETOTaskData(open2, null, null, false, true, true, null); taskData.async = true;

                        long timeoutInMs_open = this.timeoutInMs;
                        // A connect time measured on an earlier success replaces the given
                        // timeout; e.g. if the last open took 1200 ms, this wait is cut to 1700
                        // ms.
                        if (this.databaseConnection.DbHand != null && this.databaseConnection.DbHand.last_timeToComplete_getConnection.HasValue)
                            timeoutInMs_open = this.databaseConnection.DbHand.last_timeToComplete_getConnection.Value + 500;
                        Stopwatch clock = new Stopwatch();
                        clock.Start();
                        task.runTask(taskData);

                        // Returns when open2 sets the handle or the time limit passes; the flags
                        // checked below tell the two cases apart.
                        NORMETOWaitHandle.WaitOne(this.openWaitHandle, Convert.ToInt32(timeoutInMs_open));

                        task.Dispose();
                        taskData.Dispose();

                        if (!this.opened || this.openException != null)
                        {
                            // Clearing the measured time makes the next attempt wait for the full
                            // configured timeout again instead of the shorter learned one.
                            if (this.databaseConnection.DbHand != null) this.databaseConnection.DbHand.last_timeToComplete_getConnection = null;
                            try { this.databaseConnection.Close(); }
                            catch (Exception ex)
                            {
                                string text = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to close databaseConnection, Exception";
                                if (ex != null && !String.IsNullOrEmpty(ex.Message)) text += ":" + ex.Message;
                                NORMETOLog.printToLog(text, System.Drawing.Color.Red);
                            }
                        }
                        else
                        {
                            // The measured time covers task start-up, Open and the wait's wake-up,
                            // and becomes the base for the next open's time limit.
                            if (this.databaseConnection.DbHand != null) this.databaseConnection.DbHand.last_timeToComplete_getConnection = clock.ElapsedMilliseconds;
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                    // Returning false here does not reach the caller whenever the open did not
                    // succeed, because the finally block throws in that case.
                    return false;
                }
                finally
                {
                    // Runs after both the success and the failure paths; with opened set and no
                    // stored exception it throws nothing and the result stands.
                    NORMETOWaitHandle.Dispose(this.openWaitHandle);
                    if (this.openException != null) throw this.openException;
                    if (!this.opened) throw new ApplicationException("failed to connect to database");
                }
                return false;
            }

            /// <summary>
            /// Runs on the task thread. opened is set only after Open returns, and any exception is
            /// stored for open() to rethrow on the waiting thread.
            /// </summary>
            private void open2(NORMETOTaskData objState)
            {
                try
                {
                    Stopwatch clock = new Stopwatch();
                    clock.Start();
                    this.databaseConnection.Open();
                    this.opened = true;
                    clock.Stop();
                    StringBuilder sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true));
                    sb.Append("Database Location: " + this.databaseConnection.databaseLocation.GetEnumDescription());
                    if (this.databaseConnection.externalDb.HasValue)
                        sb.Append(", ExternalDb: " + this.databaseConnection.externalDb.Value.GetEnumDescription());
                    sb.Append(", connectTime: " + clock.ElapsedMilliseconds.ToString());
                    System.Diagnostics.Debug.WriteLine(sb.ToString());
                }
                catch (Exception ex)
                {
                    this.openException = ex;
                    string text = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to open databaseConnection, Exception";
                    if (ex != null && !String.IsNullOrEmpty(ex.Message))
                    {
                        text += ":" + ex.Message;
                        if (ex.InnerException != null && !String.IsNullOrEmpty(ex.InnerException.Message))
                            text += ":" + ex.InnerException.Message;
                    }
                    NORMETOLog.printToLog(text, System.Drawing.Color.Red);
                }
                // Set after both success and failure so the waiting thread wakes at once instead
                // of waiting out the whole timeout.
                NORMETOWaitHandle.Set(this.openWaitHandle);
            }
        }

        public class ComparerClasses{
            public class CompareManagedThreadId : IComparer<DatabaseConnection>
            {
                public int Compare(DatabaseConnection a, DatabaseConnection b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders connections by their thread-pool thread id, with null ids ordered by
                /// NORMETOInt.CompareNullable.
                /// </summary>
                public static int CompareStatic(DatabaseConnection a, DatabaseConnection b)
                {
                    return NORMETOInt.CompareNullable().Compare(a.threadPool_thread_managedThreadId, b.threadPool_thread_managedThreadId);
                }
            }
        }
    }
}
