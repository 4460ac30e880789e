/*
 * Opens SSH sessions that forward local ports to remote MySQL servers for the patient portal,
 * online scheduler and HIE databases, and builds connection strings that point at those forwarded
 * local ports. openTunnel lets one thread at a time per tunnel reuse a connected session or open a
 * new one. SshConnectionHandler runs the open or connectivity check on a thread-pool thread and
 * waits with a timeout. getSSHClient retries and moves all three shared local port numbers up when
 * forwarding fails, and the connection string getters append the current port on every read.
 * Sessions, cached connection strings, ports, cpmid and ignoreDB are static and shared by all
 * callers; ShutDown, resetTunnel and setGarteLixID clear parts of that state.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using normeto.opti.utilities;
using MySql.Data.MySqlClient;
using Tamir.SharpSsh;
using Tamir.SharpSsh.jsch;
using System.Threading;
using System.Net.NetworkInformation;

using MySql.Data687.MySqlClient;

using System.Diagnostics;
using System.Drawing;
using normeto.opti.aims;
using normeto.opti.allscript;
using VelteRix;

namespace normeto.libs {
	public class NORMETO_SSH_DB {
        #region Variables and defaults

        /// <summary>
        /// Six fractional-second digits, so createCSVfile writes a DateTime with 196 ms as
        /// ".196000".
        /// </summary>
        public const string sqlDateFormat = "yyyy-MM-dd HH:mm:ss.ffffff";
      
		public static string patientportalSSH = "www.portal-net.example";
		public static string onlineschedulerWWWURL = "scheduler.example";
		public static string onlineschedulerSSH = "scheduler.example";
        public static string patientportalWWWURL = "www.portal-com.example";
        public static string hieUrl = "hie.portal-net.example";

        /// <summary>
        /// Each semaphore has a count of one, so only one thread at a time checks or replaces that
        /// tunnel inside openTunnel. OnlineScheduler and OnlineSchedulerDB both use the appointment
        /// semaphore and session.
        /// </summary>
        private static Semaphore webTunnel_threadBlocker = new Semaphore(1, 1);
        private static Semaphore apptTunnel_threadBlocker = new Semaphore(1, 1);
        private static Semaphore hieTunnel_threadBlocker = new Semaphore(1, 1);
		private static Session webTunnel;
		private static Session apptTunnel;
        private static Session hieTunnel;

		/// <summary>
		/// Cached connection string bodies without the port; null means the next getter read
		/// rebuilds them.
		/// </summary>
		private static string dbSettingsCrystal = null;
		private static string dbSettingsAppointment = null;
		/// <summary>
		/// An empty value or "0" makes connectionSettingsAppointment try to look the id up before
		/// building.
		/// </summary>
		public static string cpmid = String.Empty;
		/// <summary>
		/// While true, the appointment connection string is built without a Database clause.
		/// </summary>
		private static bool ignoreDB = false;
		/// <summary>
		/// These override the configured appointment user and password when non-empty, but only
		/// take effect when the cached string is next rebuilt.
		/// </summary>
		public static string myDBuser = String.Empty;
		public static string myDBpass = String.Empty;

        private static string dbSettingsHie = null;

        private static bool? _dbLog = null;
        public static bool dblog { get {
          // The ini value is read once; after that the cached nullable always has a value.
          if(!_dbLog.HasValue)  _dbLog = IniSettings.GetIniValue<bool >(IniSettings.Settings.Debug_C);
                return _dbLog.GetValueOrDefault();
            } }

        public static bool? _tunnelLog = null;
        /// <summary>
        /// Always has a value after the first read; callers compare it with true.
        /// </summary>
        public static bool? tunnellog {
            get {
                if(!_tunnelLog.HasValue)
                _tunnelLog = IniSettings.GetIniValue<bool>(IniSettings.Settings.Debug_T);
                return _tunnelLog.GetValueOrDefault();
            }
        }
		/// <summary>
		/// Gates DebugMessage. The private constructor overwrites it for every caller, and
		/// openTunnel forces it on after an error.
		/// </summary>
		public static bool debuggerOn = true;
		/// <summary>
		/// Starting local forwarding ports. The current values below are incremented together by
		/// getSSHClient when a forward fails, and are reset to these after Crystal passes 32000.
		/// </summary>
		public const int initialDatabasePortCrystal = 8082;
		public const int initialDatabasePortEasyAppt = 8083;
        public const int initialDatabasePortHie = 8084;
        public static int databasePortCrystal = initialDatabasePortCrystal;
		public static int databasePortEasyAppt = initialDatabasePortEasyAppt;
        private static int databasePortHie = initialDatabasePortHie;
        /// <summary>
        /// Used as the SSH session timeout in getSSHClient, multiplied by 1000 to give
        /// milliseconds.
        /// </summary>
        public const int timeoutSeconds = 2;   // had to increase to 2 seconds because some systems could not resolve 

        #endregion Variables and defaults


        #region cleanup

        /// <summary>
        /// Each tunnel is disconnected only if its connectivity check answers within 30 seconds,
        /// and errors are ignored. The fields are nulled regardless, so the next openTunnel builds
        /// fresh sessions. The tunnel semaphores are not taken here.
        /// </summary>
        public static void ShutDown() {
			try {
				if ((apptTunnel != null) && (CheckIsConnectedWithTimeout(apptTunnel)))
					apptTunnel.disconnect();
			} 
			catch (Exception) {}
            apptTunnel = null;

			try {
				if ((webTunnel != null) && (CheckIsConnectedWithTimeout(webTunnel)))
					webTunnel.disconnect();
			} 
			catch (Exception) {}
			webTunnel = null;

            try {
                if ((hieTunnel != null) && (CheckIsConnectedWithTimeout(hieTunnel)))
                    hieTunnel.disconnect();
            }
            catch (Exception) { }
            hieTunnel = null;
        }

        public static void resetTunnel(NORMETO_SSH_DB.ExternalDB db) {
            DebugMessage("Resetting tunnel");
            // When the session is already null, the return inside the try leaves without touching
            // anything else. LocalPortal and LocalTest match no branch, so nothing happens for
            // them.
            if (db == NORMETO_SSH_DB.ExternalDB.PatientPortal) {
                try {
                    if(webTunnel==null) return;
                    webTunnel.disconnect();
                } catch (Exception) {
                }
                webTunnel = null;
            } else if (db == NORMETO_SSH_DB.ExternalDB.OnlineScheduler || db==NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB) {
				try {
                    if (apptTunnel == null) return;
					apptTunnel.disconnect();
				} catch (Exception) {}
				apptTunnel = null;
            } else if (db == NORMETO_SSH_DB.ExternalDB.HieDB) {
                try {
                    if (hieTunnel == null) return;
                    hieTunnel.disconnect();
                } catch (Exception) { }
                hieTunnel = null;
            }
        }
	
        #endregion cleanup
        public const string EasyApptDBPrefix = "abeoappt";
        public const string EasyApptUserPrefix = "ralnedor_";

        #region Top Level handling
        public static bool openTunnel(NORMETO_SSH_DB.ExternalDB db) {

            Semaphore threadBlocker = null;
            try {
                if(tunnellog==true)
                Logger.Write("entered OpenTunnel");

                // Local targets need no tunnel, so they return before any semaphore is taken.
                if ((db == NORMETO_SSH_DB.ExternalDB.LocalPortal) || (db == NORMETO_SSH_DB.ExternalDB.LocalTest))
                    return true;

                if (db.Equals(NORMETO_SSH_DB.ExternalDB.PatientPortal))
                    threadBlocker = webTunnel_threadBlocker;
                else if (db.Equals(NORMETO_SSH_DB.ExternalDB.OnlineScheduler) || db.Equals(NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB))
                    threadBlocker = apptTunnel_threadBlocker;
                else if (db.Equals(NORMETO_SSH_DB.ExternalDB.HieDB))
                    threadBlocker = hieTunnel_threadBlocker;

                // Only reached for a value outside the named members, such as a cast integer. A
                // fresh semaphore excludes no other thread, and that value then falls through to
                // return false.
                if (threadBlocker == null) {
                    threadBlocker = new Semaphore(1, 1);
                }

                // Waits with no timeout; the finally block releases the semaphore on every path,
                // including return and throw.
                threadBlocker.WaitOne();
                if(tunnellog==true)
                Logger.Write("past the threadBlocker");

                if ((db == NORMETO_SSH_DB.ExternalDB.PatientPortal)) {
                    if (webTunnel == null || !CheckIsConnectedWithTimeout(webTunnel)) {
                        if (tunnellog==true)
                        Logger.Write("creating new tunnel to web");
                        bool success = false;
                        // The field is replaced even when creation fails; after three failed
                        // attempts getSSHClient yields null, so the next call will try again.
                        webTunnel = getSSHClientWithTimeout(ExternalDB.PatientPortal, out success);
                        return success;
                    }
                    return true;
                } else if ((db == NORMETO_SSH_DB.ExternalDB.OnlineScheduler || db == NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB)) {
                    if (apptTunnel == null || !CheckIsConnectedWithTimeout(apptTunnel)) {
                        if(tunnellog==true)
                        Logger.Write("creating new tunnel to appt");
                        bool success = false;
                        // Both scheduler members open their tunnel with OnlineSchedulerDB, so
                        // getServer returns onlineschedulerSSH for either.
                        apptTunnel = getSSHClientWithTimeout(ExternalDB.OnlineSchedulerDB, out success);
                        return success;
                    }
                    if (tunnellog == true)
                        Logger.Write("using old tunnel");
                    return true;
                }else if ((db == NORMETO_SSH_DB.ExternalDB.HieDB)) {
                    if (hieTunnel == null || !CheckIsConnectedWithTimeout(hieTunnel)) {
                        if (tunnellog==true)
                        Logger.Write("creating new tunnel to hie DB");
                        bool success = false;
                        hieTunnel = getSSHClientWithTimeout(ExternalDB.HieDB, out success);
                        return success;
                    }
                    return true;
                }
            } catch (Exception e) {
                NORMETOLog.printToLog("NORMETO_SSH_DB.openTunnel: Exception caught, thrown");
                // Runs while the semaphore is still held, because the release happens in finally;
                // the original exception is then rethrown to the caller.
                resetTunnel(db);
                Logger.WriteError(e);
                Logger.Write("Error caused a shutdown of tunnels, throw out error to reset, turning on debug msg");
                debuggerOn = true;
                throw;
            } finally {
                try {
                    if(tunnellog==true)
                    Logger.Write("releasing threadBlocker");

                    if (threadBlocker != null) {
                        threadBlocker.Release();
                    }
                    if(tunnellog==true)
                    Logger.Write("released threadBlocker");
                } catch (System.Threading.SemaphoreFullException) { } // the pooling could release it out from under us.

                if(tunnellog==true)
                Logger.Write("leaving OpenTunnel");
            }
            // Reached only when the target matched none of the tunnel branches.
            return false;
        }

        public static bool createBlankAppointmentDatabase(NORMETO_SSH_DB.ExternalDB db, bool debugmode, int cpmid) {
            // Through the private constructor, this also sets the static debuggerOn for all
            // callers.
            NORMETO_SSH_DB cnisshdb = new NORMETO_SSH_DB(debugmode, db);
            return cnisshdb.createAppointmentDB(db, cpmid);

        }
        #endregion Top Level handling
        /// <summary>
        /// Only used by servername; the public constructor leaves it at PatientPortal.
        /// </summary>
        private NORMETO_SSH_DB.ExternalDB dbtype = NORMETO_SSH_DB.ExternalDB.PatientPortal;

        public NORMETO_SSH_DB() {
        }
        private NORMETO_SSH_DB(bool debugmode, NORMETO_SSH_DB.ExternalDB dbtype) {
            debuggerOn = debugmode;
            this.dbtype = dbtype;
        }

        private bool createAppointmentDB(ExternalDB db, int cpmid) {
            try {
                // With cpmid 42 the name is "abeoappt42".
                String dbname = EasyApptDBPrefix + cpmid;
                DatabaseConnection dbc = null;
                try {
                    // Clearing the cached string while ignoreDB is set means any read of
                    // connectionSettingsAppointment during the drop and create is rebuilt without
                    // a Database clause, because the target database may not exist yet.
                    ignoreDB = true;
                    dbSettingsAppointment = null;

                    string aSQL = "DROP DATABASE `" + dbname + "`;";
                    // A MySQL error from the drop, for example when there is nothing to drop, is
                    // swallowed so the create still runs.
                    SqlHandler.getWebDatabaseHandler_MySql687(db).run5Update(aSQL, db,true, ref dbc); // remove any earlier attempt.
                } catch (MySql.Data687.MySqlClient.MySqlException) { }
            
                // Returns true only when run5Update reports 1; any other exception is logged and
                // gives false.
                return SqlHandler.getWebDatabaseHandler_MySql687(db).run5Update("CREATE DATABASE `" + dbname + "` /*!40100 DEFAULT CHARACTER SET latin1 */",  db, true, ref dbc) == 1;
            } catch (Exception e) {
                Logger.WriteError(e);
                return false;
            } finally {
                // Restores the normal state so the next read rebuilds the connection string with
                // the Database clause.
                ignoreDB = false;
                dbSettingsAppointment = null;
            }
        }
        #region properties

        public static string getServer(NORMETO_SSH_DB.ExternalDB dbtype) {
            // The two scheduler members map to different fields; local members map to localhost,
            // and anything else maps to an empty string.
            switch (dbtype) {
                case NORMETO_SSH_DB.ExternalDB.LocalTest:
                case NORMETO_SSH_DB.ExternalDB.LocalPortal:
                    return "localhost";
                case NORMETO_SSH_DB.ExternalDB.PatientPortal:
                    return patientportalSSH;
                case NORMETO_SSH_DB.ExternalDB.OnlineScheduler:
                    return onlineschedulerWWWURL;
                case NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB:
                    return onlineschedulerSSH;
                case NORMETO_SSH_DB.ExternalDB.HieDB:
                    return hieUrl;
                default:
                    return String.Empty;
            }
        }

		public string servername {
			get {
				return getServer(dbtype);
            }
		}

		/// <summary>
		/// The body is built once from the named settings keys, but the port is appended on each
		/// read, so a port moved by getSSHClient is picked up. With databasePortCrystal at 8083 the
		/// result ends in ";Port=8083".
		/// </summary>
		public static string connectionSettingsCrystal {
			get {
				if (dbSettingsCrystal == null) {
					StringBuilder connectionString = new StringBuilder();
					connectionString.Append("Data Source=").Append(NORMETOAdmin.getCrystalIPv6("mysqlname"));
					connectionString.Append(";Database=easyopti");
					connectionString.Append(";User ID=").Append(NORMETOAdmin.getCrystalIPv6("webdbuser"));
					connectionString.Append(";Password=").Append(NORMETOAdmin.getCrystalIPv6("webdbpass"));
					connectionString.Append(";Connection Timeout=5;Connection Lifetime=0;Pooling=false");

					dbSettingsCrystal = connectionString.ToString();
				}

				return dbSettingsCrystal + ";Port=" + databasePortCrystal.ToString();
			}

		}

		public static string connectionSettingsAppointment {
			get {
				// If NORMETOAdmin is not instantiated, cpmid stays empty and ignoreDB is set, so
				// the string is built without a Database clause.
				if ((string.IsNullOrEmpty(cpmid) || cpmid.Equals("0"))) {
					if (NORMETOAdmin.IsNotInstantiated())
						ignoreDB = true;
					else
						cpmid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid.ToString();

				}
				// The cached string keeps the cpmid, ignoreDB and user values it was built with
				// until the setter, setGarteLixID or createAppointmentDB clears it. With cpmid
				// "42" it holds ";Database=abeoappt42".
				if (dbSettingsAppointment == null) {
					StringBuilder connectionString = new StringBuilder();

					connectionString.Append("Data Source=").Append(NORMETOAdmin.getCrystalIPv6("EAHost"));
					if (!ignoreDB)
						connectionString.Append(";Database=").Append(EasyApptDBPrefix).Append(cpmid);

					if (!string.IsNullOrEmpty(myDBuser))
						connectionString.Append(";User ID=").Append(myDBuser);
					else
						connectionString.Append(";User ID=").Append(NORMETOAdmin.getCrystalIPv6("EAuser"));

					if (!string.IsNullOrEmpty(myDBpass))
						connectionString.Append(";Password=").Append(myDBpass);
					else
						connectionString.Append(";Password=").Append(NORMETOAdmin.getCrystalIPv6("EApass"));

					connectionString.Append(";Connection Timeout=5;Pooling=false");
					dbSettingsAppointment = connectionString.ToString();
				}
				return dbSettingsAppointment + ";Port=" + databasePortEasyAppt.ToString();
			}
			// The assigned value is ignored; any assignment only clears the cache.
			set {
				dbSettingsAppointment = null;
			}

		}

        public static string connectionSettingsHie {
            get {
                // Uses the same host and user keys as the Crystal string, but appends the HIE port
                // field and sets no Connection Lifetime.
                if (dbSettingsHie == null) {
                    StringBuilder connectionString = new StringBuilder();
                    connectionString.Append("Data Source=").Append(NORMETOAdmin.getCrystalIPv6("mysqlname"));
                    connectionString.Append(";Database=easyopti");
                    connectionString.Append(";User ID=").Append(NORMETOAdmin.getCrystalIPv6("webdbuser"));
                    connectionString.Append(";Password=").Append(NORMETOAdmin.getCrystalIPv6("webdbpass"));
                    connectionString.Append(";Connection Timeout=5;Pooling=false");

                    dbSettingsHie = connectionString.ToString();
                }

                return dbSettingsHie + ";Port=" + databasePortHie.ToString();
            }

        }
        
        #endregion properties

        #region CSH Tunnel Management

        private static Session getSSHClientWithTimeout(NORMETO_SSH_DB.ExternalDB dbtype, out bool success) {
            // Uses a 30-second default timeout.
            return getSSHClientWithTimeout(dbtype, 30000, out success);
        }

		private static Session getSSHClientWithTimeout (NORMETO_SSH_DB.ExternalDB dbtype, int timeoutInMs, out bool success) {
            success = false;

            // If the worker recorded an exception, run rethrows it and it propagates from here.
            NORMETO_SSH_DB.SshConnectionHandler sshConnectionHandler = new SshConnectionHandler(NORMETO_SSH_DB.SshConnectionHandler.Action.OpenConnection, dbtype, timeoutInMs);
			success = sshConnectionHandler.run();
			// Returned even when run reports failure; in that case run has already tried to
			// disconnect this session.
			return sshConnectionHandler.SshSession;
		}

		/// <summary>
		/// Does not use timeout - Use getSSHClientWithTimeout whenever possible.
		/// </summary>
		private static Session getSSHClient(NORMETO_SSH_DB.ExternalDB dbtype) {
			JSch jsch = new JSch();
			DebugMessage("getServer: " + getServer(dbtype));
            Session aSession = null;
            // Makes up to three attempts. Each one builds a session from the configured settings,
            // sets the forward for the target and connects; a failed attempt is cleaned up in
            // finally before the next one.
            for (int i=0;i<3;i++) {
                bool returnIt = false;
                try { 
                    aSession=jsch.getSession(NORMETOAdmin.getCrystalIPv6("sshsession"), getServer(dbtype));
			        aSession.setPassword(NORMETOAdmin.getCrystalIPv6("sshpassword"));
                    DebugMessage("Timeout starts " + timeoutSeconds.ToString() + " seconds from now -> ");
			        aSession.setTimeout(timeoutSeconds*1000);
			        aSession.setUserInfo(new DefaultUserInfo());
                    // SshTunnel telling me I need java 6 to do the port forwarding.

                    int safetyCounter=0;
                    // Allows up to 5000 forwarding tries; if all of them fail, the loop simply
                    // ends and connect is still attempted.
                    while (safetyCounter<5000) {
                       safetyCounter++;
			            try {
				            DebugMessage ("Attempting Port #" + databasePortCrystal.ToString() + " and " + databasePortEasyAppt.ToString());
                            if (dbtype == NORMETO_SSH_DB.ExternalDB.PatientPortal) {
                                aSession.setPortForwardingL(databasePortCrystal, NORMETOAdmin.getCrystalIPv6("mysqlname"), int.Parse(NORMETOAdmin.getCrystalIPv6("mysqlport")));
                            } else if (dbtype == NORMETO_SSH_DB.ExternalDB.OnlineScheduler || dbtype == NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB) {
					            DebugMessage("EAPort: " + NORMETOAdmin.getCrystalIPv6("EAPort"));
					            DebugMessage("EAHost: " + NORMETOAdmin.getCrystalIPv6("EAHost"));
					            DebugMessage("databasePortEasyAppt: " + databasePortEasyAppt.ToString());
					            aSession.setPortForwardingL(databasePortEasyAppt, NORMETOAdmin.getCrystalIPv6("EAHost"), int.Parse(NORMETOAdmin.getCrystalIPv6("EAPort")));
                            } else if (dbtype == NORMETO_SSH_DB.ExternalDB.HieDB) {
                                aSession.setPortForwardingL(databasePortHie, NORMETOAdmin.getCrystalIPv6("mysqlname"), int.Parse(NORMETOAdmin.getCrystalIPv6("mysqlport2")));      
                            }
					        break;
			            } catch (Exception e){
                            // A forwarding failure moves all three local ports up by one. For
                            // example, a failure on Crystal 8082 gives 8083, 8084 and 8085 for the
                            // next try, and the ports wrap back to the starting values past 32000.
                            if (e.Message.ToString().Contains("PortForwardingL")) {
                                databasePortCrystal++;
                                databasePortEasyAppt++;
                                databasePortHie++;
						        if (databasePortCrystal > 32000) {
							        databasePortCrystal = initialDatabasePortCrystal;
							        databasePortEasyAppt = initialDatabasePortEasyAppt;
                                    databasePortHie=initialDatabasePortHie;
						        }
					            continue; // try again with a different port.
                            }
				            LogMessage("Unexpected exception encountered creating SSH session.", e);
                            Logger.WriteError(e);
                            // Caught by the outer catch below, which logs it and goes on to the
                            // next of the three attempts.
                            throw e;
			            }
                    }
			        DebugMessage("Opened Port " + databasePortCrystal.ToString() + " and " + databasePortEasyAppt.ToString() + ", session is created.");
			        aSession.connect();
                    returnIt=true;
                    break;
                } catch (Exception e) {
                    DebugMessage(Logger.ExceptionString(e,false));
                    // on a fail the session will be null.
                } finally {
                    // A session that did not reach a successful connect is disconnected and
                    // dropped, so three failures return null.
                    if (!returnIt && aSession!=null) {
                        try {
                            aSession.disconnect();
                        } catch (Exception) { }
                        aSession = null;
                    }
                }
            }
			return aSession;
		}

        #endregion
        #region CSH Tunnel Status

        private static bool CheckIsConnectedWithTimeout(Session sshSession) {
            // Uses a 30-second default timeout.
            return CheckIsConnectedWithTimeout(sshSession, 30000);
        }

        private static bool CheckIsConnectedWithTimeout(Session sshSession, int timeoutInMs) {
            // A null session reports not connected without starting a worker.
            if (sshSession == null)
                return false;
            SshConnectionHandler sshConnectionHandler = new SshConnectionHandler(NORMETO_SSH_DB.SshConnectionHandler.Action.CheckIsConnected, sshSession, timeoutInMs);
            sshConnectionHandler.run();
            return sshConnectionHandler.IsConnected;
        }

        /// <summary>
        /// Runs one action, either opening a session or checking one, on a thread-pool thread and
        /// waits up to timeoutInMs for it to finish. The outcome is exposed through SshSession and
        /// IsConnected, and each run call creates a new completion event.
        /// </summary>
        public class SshConnectionHandler {

            public enum Action {
                OpenConnection,
                CheckIsConnected
            }

            private Action action;
            private ExternalDB dbtype;
            private int timeoutInMs;

            private Session sshSession;
            public Session SshSession {
                get {
                    return this.sshSession;
                }
            }

            private bool isConnected;
            public bool IsConnected {
                get {
                    return this.isConnected;
                }
            }

            private System.Threading.WaitHandle completeWaitHandle;
            private Exception runException;

            /// <summary>
            /// Set only by run2 for OpenConnection, and only when the new session reports
            /// connected.
            /// </summary>
            private bool opened = false;

            public SshConnectionHandler(Action action, ExternalDB dbtype, int timeoutInMs) {
                this.action = action;
                this.dbtype = dbtype;
                this.timeoutInMs = timeoutInMs;
            }

            public SshConnectionHandler(Action action, Session sshSession, int timeoutInMs) {
                this.action = action;
                this.sshSession = sshSession;
                this.timeoutInMs = timeoutInMs;
            }

            /// <summary>
            /// Returns true when the wait finished, an open produced a connected session, and no
            /// worker exception was recorded. On a timeout or failed open, run tries to disconnect
            /// the session and throws an ApplicationException, which its own catch turns into
            /// false. If the worker did record an exception, finally rethrows it instead of
            /// returning.
            /// </summary>
            public bool run() {
                try {
                    completeWaitHandle = new ManualResetEvent(false);
                    System.Threading.ThreadPool.QueueUserWorkItem(run2, null);
                    Boolean waitComplete = NORMETOWaitHandle.WaitOne(completeWaitHandle, timeoutInMs);

                    //Run2 will fail to run the wait callback immediately, but eventually after the wait is over,it will show up on the event viewer.
                    // to get around that, we will dispose of the wait, and then let it go through after getting an exception.

                    if (waitComplete==false || (action.Equals(Action.OpenConnection) && !opened) || runException != null) {
                        string errMessage = "normeto.libs.NORMETO_SSH_DB.SshConnectionHandler.Process.run():Error: attempting to disconnect SSH session";
                        NORMETOLog.printToLog(errMessage, Color.Red);

                        try {
                            // On a timeout the worker may not have assigned a session yet, so this
                            // can be skipped.
                            if (sshSession != null)
                                sshSession.disconnect();
                        } catch (Exception eDisconnect) {
                            errMessage = "normeto.libs.NORMETO_SSH_DB.SshConnectionHandler.Process.run():Error: failed to disconnect SSH session, Exception";
                            if ((eDisconnect != null) && !string.IsNullOrEmpty(eDisconnect.Message))
                                errMessage += ":" + eDisconnect.Message;
                            NORMETOLog.printToLog(errMessage, Color.Red);
                        }

                        if (runException == null) {
                            errMessage = "normeto.libs.NORMETO_SSH_DB.SshConnectionHandler.Process.run():Error: throwing exception because " + action.ToString() + " did not finish";
                            NORMETOLog.printToLog(errMessage, Color.Red);
                            throw new ApplicationException("normeto.libs.NORMETO_SSH_DB.SshConnectionHandler.Process.run():Error: SSH session never responded to " + action.ToString());
                        }
                    } else {
                        return true;
                    }
                } catch (Exception) {
                    return false;
                } finally {
                    // Disposed on every path; run2 later signals it through NORMETOWaitHandle.Set.
                    NORMETOWaitHandle.Dispose(completeWaitHandle);
                    if (runException != null)
                        throw runException;
                }
                return false;
            }

            /// <summary>
            /// Worker body. It stores any exception in runException instead of letting it escape
            /// the pool thread, and always signals completion at the end.
            /// </summary>
            private void run2(Object objState) {
                if (action.Equals(Action.OpenConnection)) {
                    try {
                        sshSession = getSSHClient(dbtype);
                        opened = sshSession != null && sshSession.isConnected();
                    } catch (Exception e) {
                        runException = e;
                        string errMessage = "normeto.libs.NORMETO_SSH_DB.SshConnectionHandler.Process.run2():Error: failed to open SSH connection, Exception";
                        if ((e!=null) && !string.IsNullOrEmpty(e.Message))
                            errMessage += ":" + e.Message;
                        NORMETOLog.printToLog(errMessage, Color.Red);
                    }

                } else if (action.Equals(Action.CheckIsConnected)) {
                    try {
                        isConnected = sshSession.isConnected();
                    } catch (Exception e) {
                        runException = e;
                        string errMessage = "normeto.libs.NORMETO_SSH_DB.SshConnectionHandler.Process.run2():Error: failed to check if SSH connection is open, Exception";
                        if ((e!=null) && !string.IsNullOrEmpty(e.Message))
                            errMessage += ":" + e.Message;
                        NORMETOLog.printToLog(errMessage, Color.Red);
                    }
                }
                NORMETOWaitHandle.Set(completeWaitHandle);
            }
        }

        /// <summary>
        /// Returns true from every prompt method, so JSch proceeds on any yes/no question it asks.
        /// Password and passphrase requests get an empty string and null, and showMessage both logs
        /// the text and shows it in a message box.
        /// </summary>
        class DefaultUserInfo : UserInfo {
			public String getPassphrase() {
				return null;
			}

			public String getPassword() {
				return String.Empty;
			}

			public bool promptPassphrase(String message) {
				return true;
			}

			public bool promptPassword(String message) {
				return true;
			}

			public bool promptYesNo(String message) {
				return true;
			}

			public void showMessage(String message) {
                DebugMessage("DefaultUserInfo.showMessage(" + message + ")");
                Logger.MessageBoxShow("GarteLix Message: " + message);
            }
		}
        #endregion


        #region NORMETO_SSH_DB Utility Code

        public static void DebugMessage(String text) {
            // Written only while debuggerOn is true, which the private constructor and
            // openTunnel's error path can change.
            if (debuggerOn == true)
                Logger.Write(LoggingLevel.DEBUG, "CrystalBean: " + text, true,false);
		}

        public static void LogMessage(String text, Exception e) {
            StringBuilder messageWithException = new StringBuilder("CrystalBean: " + text);
            if (e != null)
                messageWithException.Append("\n" + Logger.ExceptionString(e, false));
            Logger.Write(LoggingLevel.ERROR, messageWithException.ToString(),true,false);
        }

		/// <summary>
		/// Writes each row as one pipe-delimited line with no header; DBNull fields are left empty
		/// between delimiters. Pipes become "]" and Environment.NewLine becomes a lone "\r", and
		/// these edits are written back into the DataTable itself. For example, the row ("a|b",
		/// DBNull, 5) is written as "a]b||5".
		/// </summary>
		public static void createCSVfile(DataTable dtable, string strFilePath) {
			StreamWriter sw = new StreamWriter(strFilePath, false);
			int iColCount = dtable.Columns.Count;
			foreach (DataRow dr in dtable.Rows) {
				for (int i = 0; i < iColCount; i++) {
					if (!Convert.IsDBNull(dr[i])) {
                        if (dr[i].ToString().Contains("|"))
                            dr[i] = dr[i].ToString().Replace("|", "]");
                        if (dr[i].ToString().Contains(Environment.NewLine ))
                            dr[i] = dr[i].ToString().Replace(Environment.NewLine, "\r");
						// DateTime columns use sqlDateFormat so the fraction always has six
						// digits.
						if (dtable.Columns[i].DataType.Name.Equals("DateTime")) {
							// We want to check and see if we can add more zeroes after the period to test for microseconds.
							// something like 1970-01-01 02:01:03.196| would need to be 1970-01-01 02:01:03.196000
							sw.Write(((DateTime)dr[i]).ToString(sqlDateFormat));
						} else {
							sw.Write(dr[i].ToString());
						}

					}
					// The delimiter goes only between fields, so a row with three columns gets two
					// pipes.
					if (i < iColCount - 1) {
						sw.Write("|"); // MySql would read this incorrectly if it was ",".
					}
				}
				sw.Write(sw.NewLine);
			}
			sw.Close();
			sw.Dispose();
		}

        #endregion NORMETO_SSH_DB Utility Code


        /// <summary>
        /// Sets the id, clears the cached appointment string, drops the scheduler tunnel and clears
        /// ignoreDB, so the next connection read rebuilds the string with the "abeoappt" prefix
        /// plus this id.
        /// </summary>
        public static void setGarteLixID(int _cpmid) {
            cpmid=_cpmid.ToString();
            dbSettingsAppointment = null;
            resetTunnel(ExternalDB.OnlineSchedulerDB);
            ignoreDB=false;
        }

        /// <summary>
        /// LocalPortal and LocalTest need no tunnel and map to localhost; OnlineScheduler and
        /// OnlineSchedulerDB share one tunnel.
        /// </summary>
        public enum ExternalDB {
            PatientPortal,
            OnlineScheduler,
            LocalTest,
            OnlineSchedulerDB,
            HieDB,
            LocalPortal
       }
    }
}
