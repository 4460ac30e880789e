/*
 * Implements the connection base class for MySQL, keeping a MySqlConnection in the inherited
 * connectionObj field. getConnection_localDb_2 gets a local connection in a loop that opens
 * through OpenWithTimeout and, on failure, disposes the connection and asks
 * handleConnectionFailure whether to retry, return or prompt the user. initConnection_webDb first
 * opens the SSH tunnel for the chosen external database, picks that database's connection
 * settings, and then opens the connection. On a connection-type error it shuts the tunnel down
 * and, on the last pass, throws the standard web server error. init replaces the provider
 * connection, disposing the old one first.
 */
using System;
using System.Linq;
using normeto.opti;
using normeto.opti.utilities;
using VelteRix;
using MySql.Data.MySqlClient;
using Tamir.SharpSsh.jsch;

namespace normeto.libs
{
    public class DatabaseConnectionMySql : DatabaseConnection, IDisposable
    {
        #region vars

        /// <summary>
        /// The web connect loop runs this count plus one times; while it stays 0, as nothing in
        /// this class changes it, initConnection_webDb makes a single attempt.
        /// </summary>
        private static int openConnectionRetryCount = 0;

        #region mysqlConnection & MySqlConnection

        /// <summary>
        /// Reads null whenever connectionObj is null or holds some other type, so the State, Open
        /// and Close calls below see that case as null.
        /// </summary>
        private MySqlConnection mysqlConnection
        {
            get { if (this.connectionObj == null || !(this.connectionObj is MySqlConnection)) return null;
                else return (MySqlConnection)this.connectionObj; }
            set { if (value != null && value == null) return;
                this.connectionObj = value; }
        }

        public MySqlConnection MySqlConnection
        {
            get { return this.mysqlConnection; }
        }

        #endregion mysqlConnection & MySqlConnection

        #endregion vars

        public DatabaseConnectionMySql()
            : base()
        {}

        public DatabaseConnectionMySql(DatabaseHandler dbHand, RensaFen.DatabaseLocation databaseLocation, NORMETO_SSH_DB.ExternalDB? externalDb, bool uses_db_threadPool, int? threadPool_thread_managedThreadId, MySqlConnection mysqlConnection, string connectionString, bool init = false)
            : base(dbHand, databaseLocation, externalDb, uses_db_threadPool, threadPool_thread_managedThreadId, connectionString)
        {
            this.mysqlConnection = mysqlConnection;
            // A connection is created from the string only when none was given, init is true, and
            // the string is non-empty.
            if (this.mysqlConnection == null && init && !String.IsNullOrEmpty(this.connectionString)) this.mysqlConnection = new MySqlConnection(this.connectionString);
        }

        public DatabaseConnectionMySql(DatabaseHandler dbHand, RensaFen.DatabaseLocation databaseLocation, NORMETO_SSH_DB.ExternalDB? externalDb, bool uses_db_threadPool, int? threadPool_thread_managedThreadId, string connectionString, bool init = false)
            : base(dbHand, databaseLocation, externalDb, uses_db_threadPool, threadPool_thread_managedThreadId, connectionString)
        {
            this.connectorType = SqlHandler.ConnectorType.MySql;
            if (init && !String.IsNullOrEmpty(this.connectionString)) this.mysqlConnection = new MySqlConnection(this.connectionString);
        }

        /// <summary>
        /// Disposes the current connection before replacing it; with an empty string the field
        /// keeps the disposed object, since no new connection is assigned.
        /// </summary>
        public override void init(RensaFen.DatabaseLocation databaseLocation, string connectionString)
        {
            VelteRix.BasicUtilities.Dispose(this.mysqlConnection);
            this.databaseLocation = databaseLocation;
            this.connectionString = connectionString;
            if (!String.IsNullOrEmpty(this.connectionString)) this.mysqlConnection = new MySqlConnection(this.connectionString);
        }

        /// <summary>
        /// A missing connection reports Closed, which makes the connect methods below create or
        /// open one.
        /// </summary>
        public override System.Data.ConnectionState State
        {
            get
            {
                if (this.mysqlConnection == null) return System.Data.ConnectionState.Closed;
                return this.mysqlConnection.State;
            }
        }

        /// <summary>
        /// MethodImplOptions.Synchronized locks on this instance, so two threads cannot run this
        /// loop on the same connection at the same time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public override object getConnection_localDb_2()
        {
            int retryCount = 0;
            int maxRetryCount = this.maxRetryCount_getConnection;
            if (this.DbHand != null) maxRetryCount = this.DbHand.maxRetryCount_getConnection;
            do
            {
                bool shouldRetry = false;
                bool shouldReturn = false;
                // After a failure the catch block below sets the field to null, so each new pass
                // starts from a new MySqlConnection.
                if (this.mysqlConnection == null) this.mysqlConnection = new MySqlConnection(this.connectionString);
                try
                {
                    // A check before trying: with wasJustTried false nothing is counted, but a
                    // background thread still waits here while a connection-loss prompt is open.
                    this.handleConnectionFailure(false, false, null, maxRetryCount, ref retryCount, out shouldRetry, out shouldReturn);
                    if (shouldReturn) return null;
                    if (shouldRetry)
                    {
                        continue;
                    }
                    // The bool result can be ignored because a failed or timed-out open throws
                    // from ConnectionOpener.open and is handled in the catch.
                    if (!this.State.Equals(System.Data.ConnectionState.Open)) this.OpenWithTimeout();
                }
                catch (Exception ex)
                {
                    // The failed connection is closed, disposed and dropped before the decision,
                    // so a retry never reuses it.
                    try { if (this.mysqlConnection != null) this.mysqlConnection.Close(); }
                    catch (Exception) { }
                    VelteRix.BasicUtilities.Dispose(this.mysqlConnection);
                    this.mysqlConnection = null;
                    this.handleConnectionFailure(true, true, ex, maxRetryCount, ref retryCount, out shouldRetry, out shouldReturn);
                    if (shouldReturn) return null;
                    if (shouldRetry)
                    {
                        continue;
                    }
                    // With neither retry nor return chosen, the user is prompted (or pool threads
                    // get NORMETOConnectionException), and the loop goes round again.
                    attemptPromptForConnectionLoss();
                    // In a do-while, continue jumps to the while test, so the loop ends once
                    // RensaFen.ApplicationEnding becomes true.
                    continue;
                }
                break;
            } while (!RensaFen.ApplicationEnding);

            // May be null if the application began ending right after a failed attempt.
            return this.mysqlConnection;
        }

        /// <summary>
        /// Returns null when the loop gave up, or when the object is not a MySqlConnection.
        /// </summary>
        public MySqlConnection getConnection2()
        {
            object connObj = this.getConnection_localDb_2();
            if (connObj == null || !(connObj is MySqlConnection)) return null;
            return (MySqlConnection)connObj;
        }

        /// <summary>
        /// Returns true once the tunnel is up and the connection is open, false when the tunnel or
        /// the open fails on the last pass, and throws for the error cases handled below.
        /// </summary>
        public override bool initConnection_webDb(NORMETO_SSH_DB.ExternalDB db)
        {
            bool resetAndRetry = false;
            Exception lastEx = null;
            for (int i = 0; i < DatabaseConnectionMySql.openConnectionRetryCount + 1; i++)
            {
                try
                {
                    // The SSH tunnel must be up before any settings are chosen, since the web
                    // connection settings go through it.
                    if (!NORMETO_SSH_DB.openTunnel(db))
                    {
                        if (!(i < DatabaseConnectionMySql.openConnectionRetryCount)) return false;
                        continue;
                    }
                    // Settings are chosen only when no connection exists or it is closed; an open
                    // connection is kept whatever db is asked for.
                    if (this.MySqlConnection == null || this.State == System.Data.ConnectionState.Closed)
                    {
                        if (db == NORMETO_SSH_DB.ExternalDB.OnlineScheduler || db == NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB) this.init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsAppointment);
                        else if (db == NORMETO_SSH_DB.ExternalDB.PatientPortal) this.init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsCrystal);
                        else if (db == NORMETO_SSH_DB.ExternalDB.LocalTest)
                        {
                            // The port field is set before connectionSettingsAppointment is read
                            // for this database.
                            NORMETO_SSH_DB.databasePortEasyAppt = 3307;
                            this.init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsAppointment);
                        }
                        else if (db == NORMETO_SSH_DB.ExternalDB.HieDB) this.init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsHie);
                        else if (db == NORMETO_SSH_DB.ExternalDB.LocalPortal)
                        {
                            this.init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsCrystal);
                        }
                    }
                    // Also catches a connection that exists but is broken or still connecting, not
                    // only a closed one.
                    if (!this.State.Equals(System.Data.ConnectionState.Open))
                    {
                        if (!this.OpenWithTimeout())
                        {
                            if (!(i < DatabaseConnectionMySql.openConnectionRetryCount)) return false;
                            continue;
                        }
                    }
                    return true;
                }
                catch (MySqlException ex)
                {
                    if (DatabaseConnection.isDatabaseConnectionException(ex)) resetAndRetry = true;
                    else if ("Unable to connect to any of the specified MySQL hosts".Equals(ex.Message)) resetAndRetry = true;
                    else if ("error connecting: The connection is already Open (state=Open).".Equals(ex.Message)) resetAndRetry = true;
                    else if (ex.InnerException != null && ex.InnerException.Message.StartsWith("Unknown database"))
                    {
                        // An unknown database is not a connection problem, so the inner exception
                        // is thrown straight to the caller without resetting the tunnel.
                        resetAndRetry = false;
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "MySqlException thrown");
                        throw ex.InnerException;
                    }
                    lastEx = ex;
                }
                catch (JSchException ex)
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "JshException caught");
                    if (DatabaseConnection.isDatabaseConnectionException(ex)) resetAndRetry = true;
                    else if (ex.Message.StartsWith("timeout: socket is not established"))
                    {
                        // A socket timeout from SSH is turned into a message about port 22 being
                        // blocked, with the original exception kept as the inner one.
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "JshException thrown");
                        throw new ApplicationException("Could not connect to the " + db.ToString() + ", please check that you are not blocking port 22 for " + NORMETO_SSH_DB.getServer(db) + " in a firewall or network router.", ex);
                    }
                    lastEx = ex;
                }
                catch (Exception ex)
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception caught");
                    if (DatabaseConnection.isDatabaseConnectionException(ex)) resetAndRetry = true;
                    else if (ex.Message.StartsWith("System.Net.Sockets.SocketException: The requested name is valid, but"))
                    {
                        // A name resolution failure ends the loop at once with a message about the
                        // client's internet connection.
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "ApplicationException thrown");
                        throw new ApplicationException("Could not connect to the internet or network, check your internet connection on this client.", ex);
                    }
                    else if (ex.Message.StartsWith("Session.connect: System.IO.IOException: invalid data")
                        || ex.Message.Contains("connection was forcibly closed by the remote host"))
                    {
                        resetAndRetry = true;
                    }
                    else if (ex.Message.Contains("failed to connect to web server database")) resetAndRetry = true;
                    lastEx = ex;
                }
                // Resetting shuts the whole SSH layer down and drops the connection, so the next
                // pass opens the tunnel and builds the connection from scratch.
                if (resetAndRetry)
                {
                    if (i < DatabaseConnectionMySql.openConnectionRetryCount)
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "resetANDretry");
                        NORMETO_SSH_DB.DebugMessage("SSH session closed? Trying to re-establish session.");
                    }
                    NORMETO_SSH_DB.ShutDown();
                    this.mysqlConnection = null;
                    if (!(i < DatabaseConnectionMySql.openConnectionRetryCount))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "resetANDretry: Exception caught");
                        NORMETO_SSH_DB.LogMessage("An error was encountered in OpenConnection.", lastEx);
                        // On the last pass the standard web server message is thrown with the last
                        // caught exception inside, so callers see it as a connection error.
                        throw new Exception(DatabaseConnection.getWebDbConnectionErrorStr(db), lastEx);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Opens without a time limit; callers in this code reach it through OpenWithTimeout, which
        /// runs it on a background task.
        /// </summary>
        public override void Open()
        {
            this.mysqlConnection.Open();
        }

        /// <summary>
        /// Errors from closing are ignored so cleanup paths such as ConnectionOpener.open can
        /// always go on.
        /// </summary>
        public override void Close()
        {
            if (this.mysqlConnection != null)
            {
                try { this.mysqlConnection.Close(); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Only the provider connection is disposed; the inherited close timer is left alone.
        /// </summary>
        public override void Dispose()
        {
            if (this.mysqlConnection != null)
            {
                try { this.mysqlConnection.Dispose(); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// init always builds a new connection from the appointment settings, including Port=3307,
        /// disposing any existing one.
        /// </summary>
        public override bool openConnection_OnlineApptDb()
        {
            try
            {
                this.init(this.databaseLocation, this.connectionSettingsAppointment);
                if (!this.State.Equals(System.Data.ConnectionState.Open)) return this.OpenWithTimeout();
                return true;
            }
            catch (Exception ex)
            {
                // MySqlException is written to the log first; only connection-type errors are
                // rethrown, wrapped with the OnlineScheduler message, and any other failure gives
                // false.
                if (ex is MySqlException) Logger.WriteError(ex);
                if (DatabaseConnection.isDatabaseConnectionException(ex)) throw new Exception(DatabaseConnection.getWebDbConnectionErrorStr(NORMETO_SSH_DB.ExternalDB.OnlineScheduler), ex);
            }
            return false;
        }
    }
}
