/*
 * Runs queries against the online appointment database through an EasyApptBean subclass that
 * recovers from failures. On a connection failure it closes the SSH database port and retries
 * while the caller's attempt counter allows, then marks the office disconnected. A missing
 * database is logged as removed once, and the external syncs are unregistered. It also builds the
 * MySQL connection string from NORMETO_SSH_DB and NORMETOAdmin lookups, caching all but the port
 * in a static field shared by every instance.
 */
using normeto.libs;
using normeto.opti.utilities;
using MySql.Data.MySqlClient;
using System;
using System.Text;


namespace normeto.opti.easyappt {
	class BeanTester : EasyApptBean {
		/// <summary>
		/// Cached connection string without the port; null means it is rebuilt on the next read.
		/// </summary>
		private static string dbSettingsAppointment;
		private static Boolean ignoreDB = false; //Ignore database when opening connection for removal

		public BeanTester ( Int32 cpmid ) : base ( cpmid ) {
		}

		/// <summary>
		/// Each retry decrements attempts, so a call starting with attempts = 1 tries twice. The
		/// first failure drops it to 0 and recurses; the second sees 0 &lt; 1 and returns null. A
		/// null result therefore signals a disconnected, unavailable or removed database rather
		/// than an empty result set.
		/// </summary>
		protected override DatabaseReader runQuery( string query, ref int attempts ) {
			if ( NORMETOAdmin.DBLOG )
				Logger.Write( query );
			try {
				DatabaseConnection connection = null;
				DatabaseReader results = SqlHandler.getWebDatabaseHandler_MySql687( this.DBServer ).run5Query( query, this.DBServer, true, ref connection );
				if ( IniSettings.GetIniValue<Boolean> ( IniSettings.Settings.DebugLogging ) )
					Logger.Write( "Returned:" + query );
				return results;
			}
			catch ( NullReferenceException ) {
				// A null reference from the handler is treated as the client being unavailable:
				// the client is turned off and no results are returned.
				Logger.Write( LoggingLevel.Info, "Turn Off Client", true, false );
				EasyApptManager.turnOffClient();
				return null;
			}
			// Reconnect if there is a connection error
			catch ( InvalidOperationException ex ) {
				// Only the "Connection must be valid" message triggers the port reset and retry;
				// any other InvalidOperationException is logged with its query and rethrown
				// wrapped. An ApplicationException thrown from this block is not caught by the
				// catch clauses below, since sibling catches only see exceptions from the try
				// block.
				Logger.WriteError( ex, " Attempt number " + attempts );
				if ( ex.Message.StartsWith( "Connection must be valid" ) ) {
					// Close port connection if open
					NORMETO_SSH_DB.ShutDown();

					// Disconnected after 1 failed restablish attempt
					if ( attempts < 1 ) {
						// Disconnect Office and return error message
						if ( NORMETOAdmin.Admin != null )
							if ( !EasyApptManager.isDisconnectedOffice( NORMETOAdmin.Admin ) ) {
								triggerDisconnectedProtocol();
							}
						return null;
					}

					attempts--;
					return runQuery( query, ref attempts );
				}

				logError( query, ex );
				throw new ApplicationException( "Error: Unable to connect to remote scheduling system", ex );
			}
			catch ( ApplicationException ex ) {
				// Same retry-then-disconnect path as above, keyed on a "Could not connect"
				// message.
				Logger.WriteError( ex, " Attempt number " + attempts );
				// Use Timeout method to close port and retry
				if ( ex.Message.StartsWith( "Could not connect" ) ) {
					// Close port connection if open
					NORMETO_SSH_DB.ShutDown();
					// Disconnected after 1 failed restablish attempt
					if ( attempts < 1 ) {
						if ( NORMETOAdmin.Admin != null )
							if ( !EasyApptManager.isDisconnectedOffice( NORMETOAdmin.Admin ) ) {
								triggerDisconnectedProtocol();
							}
						return null;
					}

					attempts--;
					return runQuery( query, ref attempts );
				}

				throw new ApplicationException( "Error: Unable to connect to remote scheduling system", ex );
			}
			// Removal check
			catch ( Exception ex ) {
				Logger.WriteError( ex, " Attempt number " + attempts );
				if ( ex.Message.StartsWith( "Unknown database" ) ) {
					// The Removed flag in the saved status info limits the logging and the thrown
					// DBRemovedMsg to the first occurrence. Later calls only clear the sync
					// registrations again and return null.
					var Removed = CNIcomponent.getBoolFromXML( EasyApptManager.readStatusInfo(), "Removed" );

					if ( !Removed ) {
						NORMETOAdmin.Admin.addUserLog( 40, 3, "", 3, 0 );
						NORMETOAdmin.Admin.addScheduleYourExamLog( NORMETOAdmin.ScheduleYourExamLogType.BeanError, "Online DB was Removed" );
						NORMETOAdmin.Admin.registerExternalAppointmentSync( null );
						NORMETOAdmin.Admin.registerExternalProviderScheduleSync( null );
						EasyApptManager.saveStatusInfo( "Removed", true );
						throw new ApplicationException( DBRemovedMsg );
					}
					else {
						NORMETOAdmin.Admin.registerExternalAppointmentSync( null );
						NORMETOAdmin.Admin.registerExternalProviderScheduleSync( null );
						return null;
					}
				}
				else
					throw new ApplicationException( "Error: Unable to connect to remote scheduling system", ex );
			}
		}

		/// <summary>
		/// Declared with new, so code reading it through the EasyApptBean type gets the base
		/// member, not this one.
		/// </summary>
		public new static String connectionSettingsAppointment {
			get {
				// When cpmid is unset or "0" it is filled from the admin. If no admin exists yet,
				// ignoreDB is set and the string is built without a Database part; nothing in this
				// class sets ignoreDB back to false.
				if ( String.IsNullOrEmpty( NORMETO_SSH_DB.cpmid ) || NORMETO_SSH_DB.cpmid.Equals( "0" ) )
					if ( NORMETOAdmin.IsNotInstantiated() )
						ignoreDB = true;
					else NORMETO_SSH_DB.cpmid = NORMETOAdmin.Admin.getGarteLixID().ToString();

				if ( dbSettingsAppointment == null ) {
					var prop = new StringBuilder();
					prop.Append( "Data Source=" ).Append( NORMETOAdmin.getCrystalIPv6( "EAHost" ) );
					if ( !ignoreDB )
						prop.Append( ";Database=" ).Append( "abeoappt" + NORMETO_SSH_DB.cpmid );
					// Values in NORMETO_SSH_DB take precedence over the getCrystalIPv6 lookups.
					if ( !String.IsNullOrEmpty( NORMETO_SSH_DB.myDBuser ) )
						prop.Append( ";User ID=" ).Append( NORMETO_SSH_DB.myDBuser );
					else prop.Append( ";User ID=" ).Append( NORMETOAdmin.getCrystalIPv6( "EAuser" ) );
					if ( !String.IsNullOrEmpty( NORMETO_SSH_DB.myDBpass ) )
						prop.Append( ";Password=" ).Append( NORMETO_SSH_DB.myDBpass );
					else prop.Append( ";Password=" ).Append( NORMETOAdmin.getCrystalIPv6( "EApass" ) );
					prop.Append( ";Connection Timeout=5;Pooling=false" );
					dbSettingsAppointment = prop.ToString();
				}
				// The port is appended on each read rather than cached, so a changed
				// databasePortEasyAppt takes effect without clearing the cache.
				return dbSettingsAppointment + ";Port=" + NORMETO_SSH_DB.databasePortEasyAppt.ToString();
			}
			// The assigned value is ignored; any assignment only clears the cache, so the next
			// read rebuilds from current values.
			set {
				dbSettingsAppointment = null;
			}
		}
	}
}
