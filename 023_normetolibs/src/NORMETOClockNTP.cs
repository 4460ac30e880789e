/*
 * Queries an NTP server through SNTPClient and keeps the result as a static snapshot, which
 * getNTPDateTime advances by elapsed tick counts. Settings come from stored XML through
 * getSettings; they are cached in a static field under a lock, with built-in defaults when the XML
 * does not deserialize. updateTime builds an instance from those settings and starts
 * getNTPDateTimeAsync. That method moves itself to a background task, retries until a time
 * arrives, publishes the snapshot and then calls the optional handler. Until the first success,
 * getNTPDateTime returns null.
 */
#region using
using System;
using System.Net.Sockets;


using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using DaveyM69.Components;
using System.Collections.Generic;
using normeto.opti.utilities;
#endregion

namespace normeto.libs
{
	public class NORMETOClockNTP
	{
        /// <summary>
        /// Set by the first getClock call and not replaced afterward.
        /// </summary>
        private static NORMETOClockNTP mainClock = null;
		#region static
		static private NTPSettings mainSettings = null;
		static private readonly object mainLockObj = new object();
		static private readonly object defaultServerListLockObj = new object();
        static private readonly object defaultNTPPortListLockObj = new object();
		/// <summary>
		/// Written by getNTPDateTimeAsync on a background thread and read by getNTPDateTime; null
		/// until the first successful query.
		/// </summary>
		static private NTPSyncTime ntpTime = null;
		private const int fiveMinutes = 300000;

		#region public class

		/// <summary>
		/// Pairs an NTP time with the Environment.TickCount value taken when it arrived, so the
		/// current time can be derived without another query.
		/// </summary>
		public class NTPSyncTime
		{
            private int systemTicks = 0;
            private DateTime ntpTimestamp = DateTime.MinValue;

			public NTPSyncTime(int ticks, DateTime then)
			{
				this.systemTicks = ticks;
				this.ntpTimestamp = then;
			}

			/// <summary>
			/// Adds the milliseconds elapsed since the snapshot. Taken at tick 1,000,000 and read
			/// at tick 1,090,000, it returns the NTP time plus 90 seconds.
			/// </summary>
			public DateTime getNow()
			{
				return this.ntpTimestamp.AddMilliseconds(Environment.TickCount - this.systemTicks);
			} 
		}
		#endregion

		static public void updateTime(EventHandler eh)
		{
			updateTime(NORMETOClockNTP.getSettings(false), eh);
		}

        /// <summary>
        /// The query runs asynchronously, so this returns before the time is known; the handler, if
        /// given, is called once it arrives.
        /// </summary>
        static public void updateTime(NTPSettings settings, EventHandler eh)
        {
            NORMETOClockNTP client = new NORMETOClockNTP(settings);
            client.getNTPDateTimeAsync(eh);
        }
	    /// <summary>
        /// Using this method overrides the run-time settings and reads the serialized data 
        /// from the file and applies them to the settings.
    	/// </summary>
    	/// <returns></returns>
        static private NTPSettings forceGetSettings()
        {
            lock (mainLockObj)
            {
				string xml = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.TimeSyncSettings);
				// The stored XML uses a Settings root. Renaming it to NTPSettings matches the
				// XmlRoot on NTPSettings so it can be deserialized.
				xml = NORMETOString.replace(xml, new List<string>(new string[] { "<Settings>" }), "<NTPSettings>");
				xml = NORMETOString.replace(xml, new List<string>(new string[] { "</Settings>" }), "</NTPSettings>");
				mainSettings = NORMETOAdmin.XmlDeserializeFromString<NTPSettings>(xml);

				// When deserialization yields null, the defaults are used: enabled, a 3600-second
				// interval, version 4, a 1000 ms timeout, the built-in server on port 123, and
				// local clock updates on.
				if (mainSettings == null)
					mainSettings = new NTPSettings(true, 3600, (DaveyM69.Components.SNTP.VersionNumber)4, 1000, "time.nist.gov", 123, true);
                return mainSettings;
            }
        }
		/// <summary>
		/// Retrieves the stored settings. If none are stored,
		/// default values are returned.
		/// </summary>
		/// <returns></returns>
		static public NTPSettings getSettings(bool forceRefresh)
		{
			// getSettings and forceGetSettings take the same lock. C# locks are reentrant, so the
			// nested call from here does not deadlock.
			lock (mainLockObj)
			{
				if(mainSettings == null || forceRefresh)
					return forceGetSettings();
                return mainSettings;
			}
		}

        /// <summary>
        /// Always returns a new instance; only the first one is kept in mainClock.
        /// </summary>
        static public NORMETOClockNTP getClock(NTPSettings s)
        {
            NORMETOClockNTP cc = new NORMETOClockNTP(s);
            if(mainClock == null)
                mainClock = cc;
            return cc;
        }
        #endregion

        [XmlType("NTPSettings"), XmlRoot("NTPSettings")]
        public class NTPSettings
        {
			[XmlElement("enabled")]
			public bool enabled;
			[XmlElement("updateIntervalInSeconds")]
			public int updateIntervalInSeconds;

			
			[XmlElement("versionNumber")]
			public DaveyM69.Components.SNTP.VersionNumber versionNumber;

			[XmlElement("timeOutInMs")]
			public int timeOutInMs;

			[XmlElement("server")]
			public string server;

			[XmlElement("port")]
			public int port;

			[XmlElement("updateLocalDateTime")]
			public bool updateLocalDateTime;

            public NTPSettings()
            { }

            public NTPSettings(bool enabled, int updateIntervalInSeconds, DaveyM69.Components.SNTP.VersionNumber versionNumber, int timeOutInMs, string server, int port, bool updateLocalDateTime)
            {
                this.enabled = enabled;
                this.updateIntervalInSeconds = updateIntervalInSeconds;
                this.versionNumber = versionNumber;
                this.timeOutInMs = timeOutInMs;
                this.server = server;
                this.port = port;
                this.updateLocalDateTime = updateLocalDateTime;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                if (obj == null || !(obj is NTPSettings))
                    return false;

                return this.Equals((NTPSettings)obj);
            }

            public bool Equals(NTPSettings settings)
            {
                if(settings == null)
                    return false;

                return Equals(this, settings);
            }

            /// <summary>
            /// Two nulls are equal. Otherwise all seven fields must match, with server compared as
            /// an ordinal string.
            /// </summary>
            public static bool Equals(NTPSettings a, NTPSettings b)
            {
                if(a == null && b == null)
                    return true;

                if(a == null && b != null)
                    return false;

                if(a != null && b == null)
                    return false;

                if (!object.Equals(a.enabled, b.enabled))
                    return false;

                if (!object.Equals(a.updateIntervalInSeconds, b.updateIntervalInSeconds))
                    return false;

                if (!object.Equals(a.versionNumber, b.versionNumber))
                    return false;

                if (!object.Equals(a.timeOutInMs, b.timeOutInMs))
                    return false;

                if (!object.Equals(a.server, b.server))
                    return false;

                if (!object.Equals(a.port, b.port))
                    return false;

                if (!object.Equals(a.updateLocalDateTime, b.updateLocalDateTime))
                    return false;

                return true;
            }
        }
        #region instance
        private NTPSettings settings;

        private DaveyM69.Components.SNTPClient sntpClient;
        
        /// <summary>
        /// Milliseconds to wait after a failed query before retrying: five minutes.
        /// </summary>
        private int errorRecheckThreshold = 300000;

        private readonly object lockObj = new object();


        /// <summary>
        /// Private, so instances come from updateTime or getClock.
        /// </summary>
        private NORMETOClockNTP(NTPSettings settings)
		{
            this.sntpClient = new DaveyM69.Components.SNTPClient();
            this.loadNTPSettings(settings);
		}

        public void loadNTPSettings(NTPSettings settings)
        {
			// A null settings object, or one without a server, falls back to the stored settings.
			if (settings == null || String.IsNullOrEmpty(settings.server))
				settings = getSettings(false);
            
            // The lock keeps the settings field and the client configuration updated together.
            lock (lockObj)
            {
                this.settings = settings;

                this.sntpClient.VersionNumber = settings.versionNumber;
                this.sntpClient.Timeout = settings.timeOutInMs;
                this.sntpClient.RemoteSNTPServer = new DaveyM69.Components.SNTP.RemoteSNTPServer(settings.server, settings.port);
                this.sntpClient.UpdateLocalDateTime = settings.updateLocalDateTime;
            }

        }

    	/// <summary>
        /// Returns an NTP date time of the current time. Until a
        /// synchronization has completed, the return value is null.
        /// </summary>
        /// <returns></returns>
        static public DateTime? getNTPDateTime()
        {
            if(ntpTime != null)
                return ntpTime.getNow();
            else
                return null;

        }
		public void getNTPDateTimeAsync()
		{
			getNTPDateTimeAsync(null);
		}
		public void getNTPDateTimeAsync(EventHandler eh = null)
		{
			// On a foreground thread, the method starts itself again as a background task through
			// NORMETOTask and returns at once. The blocking loop below therefore runs only on a
			// background thread.
			if (Thread.CurrentThread.IsBackground == false)
			{
                //setup a task
			    new NORMETOTask().runTask(new NORMETOTaskData(delegate(NORMETOTaskData data)
			    {
			        getNTPDateTimeAsync(eh);
			    }, (NORMETOTaskData.TaskCompleted)null, true, false));
			    return;
			}
			DateTime t = DateTime.MinValue;
            
            // A fresh client is configured from the current settings for each run.
            SNTPClient sc = new SNTPClient();
            sc.VersionNumber = settings.versionNumber;
            sc.Timeout = settings.timeOutInMs;
            sc.RemoteSNTPServer = new DaveyM69.Components.SNTP.RemoteSNTPServer(settings.server, settings.port);
            sc.UpdateLocalDateTime = settings.updateLocalDateTime;
			int? lastErrorTicks = null;

			// Repeats until a time other than DateTime.MinValue comes back. Each failure is logged
			// and followed by a five-minute sleep, so with an unreachable server the loop keeps
			// the background thread busy indefinitely.
			do
			{
				Exception _ex = null;
			    try
			    {
			        t = SNTPClient.GetNow(sc.RemoteSNTPServer, sc.Timeout);

			    }
			    catch (Exception ex)
			    {
					_ex = ex;
			    }
			    if (t == DateTime.MinValue || _ex != null)
			    {
                    lock (this.lockObj)
                    {
                        lastErrorTicks = Environment.TickCount;
                    }
				    
				    Logger.WriteError(_ex);
					Thread.Sleep(this.errorRecheckThreshold);
			    }
			    else
			    {
					lock (this.lockObj)
					{
						lastErrorTicks = null;
					}
			    }
			} while (t.Equals(DateTime.MinValue));

            // Replaces the shared snapshot with the new time and the current tick count, after
            // which getNTPDateTime returns values.
            ntpTime = new NTPSyncTime(Environment.TickCount, t);

            // The handler receives the snapshot as sender and null event args.
            if(eh != null)
                eh((object)ntpTime, null);

		}

        #endregion

		#region NTP Server / Port lists
		/// <summary>
		/// Created on the first call, with the same list instance returned afterward, so a change
		/// by one caller is seen by all.
		/// </summary>
		static public List<string> GetDefaultNTPServerList()
		{
			lock (defaultServerListLockObj)
			{
				if (defaultNTPServerList == null)
				{
					defaultNTPServerList = new List<string>(new string[] {"time.nist.gov", "time-nw.nist.gov"});
				}
				return defaultNTPServerList;
			}
		}
        /// <summary>
        /// Same lazy pattern for ports, holding only 123.
        /// </summary>
        static public List<int> GetDefaultNTPPortList()
        {
            lock (defaultNTPPortListLockObj)
            {
                if (defaultNTPPortList == null)
                {
                    defaultNTPPortList = new List<int> { 123 };
                }
                return defaultNTPPortList;
            }
        }
        static List<string> defaultNTPServerList = null;
        static List<int> defaultNTPPortList = null;
		#endregion
	}
}
