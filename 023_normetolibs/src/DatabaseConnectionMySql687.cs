/*
 * Wraps a MySQL connection from the MySql.Data687 client behind the shared DatabaseConnection
 * base, storing it in the base's connectionObj. Local connections come from
 * getConnection_localDb_2, which loops until a connection is open or failure handling gives up.
 * Web connections come from initConnection_webDb, which opens an SSH tunnel, picks connection
 * settings by external database, opens with a timeout and retries a fixed number of times. init is
 * the one place that replaces the connection: it disposes the old one and builds a new one from
 * the connection string. State, Open, Close and Dispose all act on whatever connection init or the
 * constructors stored.
 */
#region

using static normeto.libs.NORMETO_SSH_DB;
using VelteRix;
using normeto.opti.utilities;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using GaldeRel;
using DORSAREN;
using ElteVel;
using normeto.opti.allscript;
using Microsoft.Win32;
using Tamir.SharpSsh.jsch;
using normeto.opti.aims;
using normeto.opti.topconrdx;
using BRIBERO;
using NPOI.SS.Formula.Eval;
using CYDERO;
using System.Windows.Forms;
using System.Security.Cryptography;

using MySql.Data687.MySqlClient;
using MySql.Data687;

#endregion

namespace normeto.libs {
    public class DatabaseConnectionMySql687 : DatabaseConnection {

        /// <summary>
        /// Extra attempts after the first in initConnection_webDb: with 2, the loop runs at most
        /// three times (i = 0, 1, 2).
        /// </summary>
        private static int openConnectionRetryCount = 2;

        /// <summary>
        /// Views the base's untyped connectionObj as this client's MySqlConnection; any other
        /// stored type reads as null, so every null check in this class also covers a foreign
        /// connection type.
        /// </summary>
        private MySqlConnection mysqlConnection {
            get {
                if (connectionObj == null || !(connectionObj is MySqlConnection))
                    return null;
                return (MySqlConnection)connectionObj;
            }
            set {
                if (value != null && value == null)
                    return;
                connectionObj = value;
            }
        }

        /// <summary>
        /// Public read-only view of the same connection; initConnection_webDb checks this for null
        /// before deciding whether to call init.
        /// </summary>
        public MySqlConnection MySqlConnection {
            get {
                return mysqlConnection;
            }
        }

        //Default constructor
        public DatabaseConnectionMySql687() {
        } //DatabaseConnection

        //Ref constructor with dbHand 
        public DatabaseConnectionMySql687(DatabaseHandler dbHand, RensaFen.DatabaseLocation databaseLocation, NORMETO_SSH_DB.ExternalDB? externalDb, bool uses_db_threadPool,
            int? threadPool_thread_managedThreadId, MySqlConnection mysqlConnection, string connectionString, bool init = false)
            : base(dbHand, databaseLocation, externalDb, uses_db_threadPool, threadPool_thread_managedThreadId, connectionString) {

            // A supplied connection wins; one is only built from the connection string when none
            // was passed, init is true and the string is non-empty.
            this.mysqlConnection = mysqlConnection;
            if (this.mysqlConnection == null && init && !String.IsNullOrEmpty(this.connectionString))
                this.mysqlConnection =
                    new MySqlConnection(this.connectionString);
        } //DatabaseConnection

        //Param constructor
        public DatabaseConnectionMySql687(DatabaseHandler dbHand, RensaFen.DatabaseLocation databaseLocation, NORMETO_SSH_DB.ExternalDB? externalDb, bool uses_db_threadPool,
            int? threadPool_thread_managedThreadId, string connectionString, bool init = false)
            : base(dbHand, databaseLocation, externalDb, uses_db_threadPool, threadPool_thread_managedThreadId, connectionString) {

            // Unlike the other constructor, this one sets the connector type, and it only creates
            // a connection when init is requested.
            connectorType = SqlHandler.ConnectorType.MySql;
            if (init && !String.IsNullOrEmpty(this.connectionString))
                mysqlConnection = new MySqlConnection(this.connectionString);

        } //DatabaseConnection

        /// <summary>
        /// Re-points this wrapper at a new location and connection string; the caller's prior
        /// connection is disposed first, so any reference to it held elsewhere becomes unusable.
        /// </summary>
        public override void init(RensaFen.DatabaseLocation databaseLocation, string connectionString) {
            BasicUtilities.Dispose(mysqlConnection); //if there was a prior connection released through this init, dispose of it first
            this.databaseLocation = databaseLocation;
            this.connectionString = connectionString;
            // With an empty string no new connection is built here; getConnection_localDb_2 builds
            // one on its next pass when the field is null.
            if (!String.IsNullOrEmpty(this.connectionString))
                mysqlConnection = new MySqlConnection(this.connectionString);
        } //init

        /// <summary>
        /// A missing connection reports Closed, so callers can test for Open without a null check.
        /// </summary>
        public override ConnectionState State {
            get {
                if (mysqlConnection == null)
                    return ConnectionState.Closed;
                return mysqlConnection.State;
            }
        } //State

        /// <summary>
        /// Typed wrapper over getConnection_localDb_2 that returns null when that call fails or
        /// yields another connection type.
        /// </summary>
        public MySqlConnection getConnection_localDb() {
            Object connObj = getConnection_localDb_2();
            if (connObj == null || !(connObj is MySqlConnection))
                return null;
            return (MySqlConnection)connObj;
        } //getConnection_localDb

        /// <summary>
        /// Synchronized locks on this instance, so concurrent callers on the same wrapper wait
        /// instead of building or opening the connection twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override Object getConnection_localDb_2() {
            int retryCount = 0;
            // The handler's limit, when a handler exists, overrides this instance's own limit.
            int retryCountmax = maxRetryCount_getConnection;
            //check if database manager exists
            if (DbHand != null)
                retryCountmax = DbHand.maxRetryCount_getConnection;
            do {
                Boolean retryMe = false;
                bool failed = false;
                // Recreates the connection after the catch block below has disposed it and set it
                // to null.
                if (mysqlConnection == null)
                    mysqlConnection = new MySqlConnection(connectionString);
                try {
                    // handleConnectionFailure counts attempts in retryCount and reports through
                    // failed (give up and return null) and retryMe (start the loop again).
                    handleConnectionFailure(false, false, null, retryCountmax, ref retryCount, out retryMe, out failed);

                    if (failed)
                        return null;

                    if (retryMe) //timedout so need to start while loop over
                        continue;

                    // Opens only when not already open, so a healthy connection is returned
                    // unchanged.
                    if (!State.Equals(ConnectionState.Open))
                        OpenWithTimeout();
                } //try

                catch (Exception e) {
                    // Closing can itself throw when the server side is broken; that is ignored so
                    // cleanup continues.
                    try {
                        if (mysqlConnection != null)
                            mysqlConnection.Close();
                    } //try
                    catch (Exception) {
                        //This catch block will handle any errors that may have occurred
                        //on the server that would prevent closing the connection.
                        //so nothing more to do
                    } //catch

                    BasicUtilities.Dispose(mysqlConnection);
                    // Cleared so the next pass builds a fresh connection from connectionString
                    // instead of reusing a broken one.
                    mysqlConnection = null;

                    handleConnectionFailure(true, true, e, retryCountmax, ref retryCount, out retryMe, out failed);

                    if (failed)
                        return null;

                    if (retryMe) //timedout so need to start while loop over
                        continue;

                    // Neither give up nor timed-out retry: the user is offered the connection-loss
                    // prompt, then the loop tries again.
                    attemptPromptForConnectionLoss();
                    continue;
                } //catch

                // Reached only after a successful open.
                break;
            } while (!(RensaFen.ApplicationEnding));
            // If the application is ending the loop stops early, and this can return null when the
            // last attempt failed in the catch block.
            return mysqlConnection;
        } //getConnection_localDb_2

        /// <summary>
        /// Makes ssh connection then connects to remote mysql 
        /// </summary>
        /// <returns>True: if connection opened successfully</returns>
        public override bool initConnection_webDb(NORMETO_SSH_DB.ExternalDB db) {
            Boolean retry = false;
            Exception exw = null;
            // Each pass reopens the tunnel, rebuilds the connection if it is missing or closed,
            // and opens it; a pass that fails without an exception just moves on, so all passes
            // failing that way returns false.
            for (int i = 0; i < openConnectionRetryCount + 1; i++) {
                try {
                    if (!NORMETO_SSH_DB.openTunnel(db))
                        continue;

                    // External databases not matched below get no init, so they only open if a
                    // connection already exists.
                    if (MySqlConnection == null || State == ConnectionState.Closed) {
                        if (db == NORMETO_SSH_DB.ExternalDB.OnlineScheduler || db == NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB) {
                            init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsAppointment);
                        } else if (db == NORMETO_SSH_DB.ExternalDB.PatientPortal) {
                            init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsCrystal);
                        } else if (db == NORMETO_SSH_DB.ExternalDB.LocalTest) {
                            // Assigned on the type, not on this instance, so the port change
                            // remains for every later use of that member.
                            NORMETO_SSH_DB.databasePortEasyAppt = 3307; //for the sake of testing on local environment
                            init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsAppointment);
                        } else if (db == NORMETO_SSH_DB.ExternalDB.HieDB) {
                            init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsHie);
                        } else if (db == NORMETO_SSH_DB.ExternalDB.LocalPortal) {
                            NORMETO_SSH_DB.databasePortCrystal = 3306; //for the sake of testing on local environment
                            init(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.connectionSettingsCrystal);
                        }
                    } //if

                    if (!State.Equals(ConnectionState.Open)) {
                        if (!OpenWithTimeout()) { // open connection with timeout
                            continue;
                        }
                    }
                    return true;
                } //try

                catch (MySqlException myex) {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "MySqlException caught");
                    // Connection-type exceptions always retry; for others only the listed messages
                    // do.
                    if (!isDatabaseConnectionException(myex)) {
                        if (myex.Message.Contains("Unable to connect to any of the specified MySQL hosts"))
                            retry = true;
                        if ("error connecting: The connection is already Open (state=Open).".Equals(myex.Message))
                            retry = true;
                        // An unknown-database error is not retried: the inner exception is thrown
                        // to the caller at once.
                        if (myex.InnerException != null && myex.InnerException.Message.StartsWith("Unknown database")) {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "MySqlException.InnerException thrown");
                            retry = false;
                            throw myex.InnerException;
                        }
                    }
                    else
                        retry = true;
                    exw = myex;
                } //catch

                catch (JSchException jex) {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "JSchException caught");
                    if (!isDatabaseConnectionException(jex)) {
                        // A tunnel socket timeout is turned into a firewall message naming port 22
                        // and the server, and not retried.
                        if (jex.Message.StartsWith("timeout: socket is not established")) {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "ApplicationException thrown");
                            throw new ApplicationException("Could not connect to the " + db.ToString() + ", please check that you are not blocking port 22 for " + NORMETO_SSH_DB.getServer(db) + " in a firewall or network router.", jex);
                        }
                    }
                    else
                        retry = true;
                    exw = jex;
                } //catch

                catch (Exception ex) {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception caught");
                    if (!isDatabaseConnectionException(ex)) {
                        // A host-name resolution failure is reported as a local network problem
                        // and not retried.
                        if (ex.Message.StartsWith("System.Net.Sockets.SocketException: The requested name is valid, but")) {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "ApplicationException thrown");
                            throw new ApplicationException("Could not connect to the internet or network, check your internet connection on this client.", ex);
                        }
                        else if (ex.Message.StartsWith("Session.connect: System.IO.IOException: invalid data") ||
                                 ex.Message.Contains("connection was forcibly closed by the remote host")
                            || ex.Message.Contains("failed to connect to web server database")) {
                            retry = true;
                        }
                    }
                    else
                        retry = true;
                    exw = ex;
                } //catch

                // A retry tears down the SSH side and drops the connection so the next pass starts
                // clean; on the last pass (i = 2) it instead throws with the stored exception as
                // the inner cause.
                if (retry) {
                    if (i < openConnectionRetryCount) {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "resetANDretry");
                        NORMETO_SSH_DB.DebugMessage("SSH session closed? Trying to re-establish session.");
                    }
                    NORMETO_SSH_DB.ShutDown();
                    mysqlConnection = null;
                    if (i >= openConnectionRetryCount) {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "resetANDretry: Exception caught");
                        NORMETO_SSH_DB.LogMessage("An error was encountered in OpenConnection.", exw);
                        throw new Exception(getWebDbConnectionErrorStr(db), exw);
                    }
                }
            } //for
            return false;
        } //initConnection_webDb


        /// <summary>
        /// No null check: init or a constructor must have created the connection first.
        /// </summary>
        public override void Open() {
            mysqlConnection.Open();
        } //Open

        /// <summary>
        /// Close and Dispose ignore any exception, so they can be called during cleanup without
        /// masking an earlier error.
        /// </summary>
        public override void Close() {
            try {
                if (mysqlConnection != null)
                    mysqlConnection.Close();
            } catch (Exception e) {
            }
        } //Close

        public override void Dispose() {
            try {
                if (mysqlConnection != null)
                    mysqlConnection.Dispose();
            } catch (Exception e) {
            }
        } //Dispose

        /// <summary>
        /// Each call re-inits with the appointment settings at the current location, disposing any
        /// prior connection first.
        /// </summary>
        public override Boolean openConnection_OnlineApptDb() {
            try {
                init(databaseLocation, connectionSettingsAppointment);
                if (!State.Equals(ConnectionState.Open))
                    return OpenWithTimeout();
                return true;
            } catch (Exception e) {
                // MySQL errors are logged; connection-type errors are rethrown with the online
                // scheduler message, and any other error returns false.
                if (e is MySqlException)
                    Logger.WriteError(e);
                if (isDatabaseConnectionException(e))
                    throw new Exception(getWebDbConnectionErrorStr(NORMETO_SSH_DB.ExternalDB.OnlineScheduler), e);
            } //catch
            return false;
        } //openConnection_OnlineApptDb

    } //Class DatabaseConnectionMySql687
} //Namespace
