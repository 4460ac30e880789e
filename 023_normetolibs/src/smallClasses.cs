/*
 * Holds small shared types: a list wrapper that is never left null, a database connection settings
 * holder that clones without its live connection, and per-service settings kept in one stored
 * settings field. ServiceSettings.Load reads that field, first as an XML list and otherwise as an
 * older pipe-separated record, and falls back to defaults. Save merges an entry into the static
 * settingslist, prunes it and writes the whole list back. Load fills settingslist before Save
 * runs, so the write-back keeps the other services' entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs {
    #region Collection<T>
    /// <summary>
    /// Wrapper whose list is never null after either constructor; a null argument gets an empty
    /// list.
    /// </summary>
    public class Collection<T> {
        public List<T> list;

        public Collection() {
            list = new List<T>();
        }
        public Collection(List<T> list) {
            if (list != null)
                this.list = list;
            else
                this.list = new List<T>();
        }
    }
    #endregion

    #region MySqlConnectionWrapper
    /// <summary>
    /// Connection parameters plus an optional live DatabaseConnection; only the parameters survive
    /// Clone.
    /// </summary>
    [Serializable]
    public class MySqlConnectionWrapper : ICloneable {
        public string host;
        public string database;
        public string userid;
        public string password;
        public string port;
        public Exception exception;
        public DatabaseConnection dbConn;

        public MySqlConnectionWrapper(
            string host,
            string database,
            string userid,
            string password,
            string port) {
            this.host = host;
            this.database = database;
            this.userid = userid;
            this.password = password;
            this.port = port;
        }

        /// <summary>
        /// Ready only when host, database, userid and password are all non-empty; port is not
        /// checked, so an empty port still counts as ready.
        /// </summary>
        public bool isReady() {
            return !(
                string.IsNullOrEmpty(this.host) || string.IsNullOrEmpty(this.database) || string.IsNullOrEmpty(this.userid) || string.IsNullOrEmpty(this.password)
                );
        }

        /// <summary>
        /// MemberwiseClone copies field values, so reference fields such as exception point to the
        /// same objects in both copies; dbConn is cleared so the copy carries no live connection.
        /// </summary>
        public object Clone() {
            MySqlConnectionWrapper meCopy = (MySqlConnectionWrapper)this.MemberwiseClone();
            meCopy.dbConn = null;
            return meCopy;
        }
    }
    #endregion

    #region ServiceSettings
    /// <summary>
    /// Settings for one named service; all services share one stored list, cached in the static
    /// settingslist.
    /// </summary>
    public class ServiceSettings {
        public static bool testingURL = true;
        public static char seperator = '|';
        public string serviceNameField, urlField, userNameField, passwordField, officeNumberField;
        public int intervalTimeField;
        public bool autoStartField, initialRunField;
        public DateTime lastUpdatedField;
        public string cleanUpField;
        static List<ServiceSettings> settingslist;

        public string servicename {
            get { return serviceNameField; }
            set { serviceNameField = value; }
        }
        public string url {
            get { return urlField; }
            set { urlField = value; }
        }
        public string userName {
            get { return userNameField; }
            set { userNameField = value; }
        }
        public string password {
            get { return passwordField; }
            set { passwordField = value; }
        }
        public string officeNumber {
            get { return officeNumberField; }
            set { officeNumberField = value; }
        }
        public int intervalTime {
            get { return intervalTimeField; }
            set { intervalTimeField = value; }
        }
        public bool autoStart {
            get { return autoStartField; }
            set { autoStartField = value; }
        }
        public bool initialRun {
            get { return initialRunField; }
            set { initialRunField = value; }
        }
        public DateTime lastUpdated {
            get { return lastUpdatedField; }
            set { lastUpdatedField = value; }
        }
        public string lastCleanUpCode {
            get { return cleanUpField; }
            set { cleanUpField = value; }
        }

        public static void DebugToLog(string msg, bool onoff) {
            if (onoff) {
                WriteToLog(msg);
            }
        }
        public static void WriteToLog(string msg) {
            Logger.Write(LoggingLevel.INFO, msg, true, false);
        }
        public static void ErrorToLog(string msg) {
            Logger.Write(LoggingLevel.ERROR, msg, true, false);
        }
        public static void ErrorToLog(Exception e) {
            Logger.WriteError(e);
        }
        /// <summary>
        /// Builds default settings: interval 10, autoStart false, initialRun true, empty
        /// credentials and lastUpdated at DateTime.MinValue. The static testingURL is true unless
        /// changed, so isLive is false and the non-live URL is chosen.
        /// </summary>
        static ServiceSettings getDefaults(string servicename) {
            ServiceSettings ss = new ServiceSettings();
            ss.userName = string.Empty;
            ss.password = string.Empty;
            ss.officeNumber = string.Empty;
            ss.lastUpdated = DateTime.MinValue;
            ss.intervalTime = 10;
            ss.autoStart = false;
            ss.initialRun = true;
            bool isLive = !testingURL;
            ss.url = PelleTix.BrarevoWS.getURL(isLive);
            ss.servicename = servicename;
            ss.cleanUpField = string.Empty;
            return ss;
        }

        /// <summary>
        /// Returns a new empty ServiceSettings when admin is null. Otherwise reads the stored
        /// settings and picks one of three paths: none stored, an XML list, or a pipe-separated
        /// record. Any exception is logged with its whole InnerException chain, and whatever ss
        /// holds at that point is returned, possibly half-filled.
        /// </summary>
        public static ServiceSettings Load(
            NORMETOAdmin admin,
            string servicename,
            bool debugFlag) {
            if(settingslist == null)
                settingslist = new List<ServiceSettings>();
            ServiceSettings ss = new ServiceSettings();
            try {
                if (admin == null) {
                    ErrorToLog("ServiceSettings Load has no reference to NORMETOAdmin");
                    return ss;
                }
                string iniXML = admin.getINIData(NORMETOAdmin.INI_FID_Types.EappointSettings);

                if (string.IsNullOrEmpty(iniXML)) {
                    DebugToLog("No settings in database, using defaults.", debugFlag);
                    ss = getDefaults(servicename);
                    ss.servicename = servicename;
                    ss.Save();
                } else {
                    DebugToLog("IniData found.", debugFlag);
                    // A null result here is treated as non-XML data and read by the pipe-separated
                    // branch below.
                    settingslist = NORMETOAdmin.Deserialize<List<ServiceSettings>>(iniXML, true);

                    if (settingslist == null && !string.IsNullOrEmpty(iniXML)) {
                        // Field order matches ToString: url, user, password, office, interval,
                        // autoStart, initialRun, lastUpdated, then an optional clean-up code. A
                        // tenth field written by ToString is ignored because servicename comes
                        // from the argument. For example, "u|n|p|o|10|True|False|2020-01-01" has 8
                        // fields and leaves the clean-up code empty.
                        string[] list = iniXML.Split(new char[] { seperator });
                        int i = 0;
                        if (list.Length < 8) {
                            DebugToLog("Error with settings in database, using defaults.", debugFlag);
                            ss = getDefaults(servicename);
                            ss.servicename = servicename;
                            ss.Save();
                            return ss;
                        }
                        ss.urlField = list[i++];
                        ss.userNameField = list[i++];
                        ss.passwordField = list[i++];
                        ss.officeNumberField = list[i++];
                        // A bad number, boolean or date here throws and goes to the catch below.
                        ss.intervalTimeField = int.Parse(list[i++]);
                        ss.autoStartField = bool.Parse(list[i++]);
                        ss.initialRunField = bool.Parse(list[i++]);
                        ss.lastUpdatedField = DateTime.Parse(list[i++]);
                        if (list.Length < 9)
                            ss.cleanUpField = string.Empty;
                        else
                            ss.cleanUpField = list[i++];
                        ss.servicename = servicename;
                        ss.Save();
                        return ss;
                    } else {
                        bool found = false;
                        foreach (ServiceSettings list in settingslist) {
                            // The name match is exact and case-sensitive, and the first matching
                            // entry wins. The returned object is the cached instance, so a later
                            // Save on it updates the list in place.
                            if (list.servicename.Equals(servicename)) {
                                ss = list;
                                found = true;
                                //since it was deserialized from the administration.INI_Data field, no need to save it again!
                                break;
                            }
                        }
                        if (!found) {
                            DebugToLog("No settings found in IniData, using defaults.", debugFlag);
                            ss = getDefaults(servicename);
                            ss.servicename = servicename;
                            ss.Save();
                        }
                    }
                }
            } catch (Exception e) {
                DebugToLog("Error encounted in Settings.Load", debugFlag);
                ErrorToLog(e.Message + '\n' + e.StackTrace);
                while (e.InnerException != null) {
                    e = e.InnerException;
                    ErrorToLog(e.Message + '\n' + e.StackTrace);
                }
            }
            return ss;
        }

        /// <summary>
        /// Reads through the static NORMETOAdmin.Admin rather than a passed instance and never
        /// returns null. It leaves the settingslist cache untouched.
        /// </summary>
        public static List<ServiceSettings> getServiceSettingsList() {
            string iniXML = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.EappointSettings);
            List<ServiceSettings> list = NORMETOAdmin.Deserialize<List<ServiceSettings>>(iniXML, true);
            if (list != null)
                return list;
            else
                return new List<ServiceSettings>();
        }

        /// <summary>
        /// Contains compares by reference, since Equals is not overridden, so an equal copy is
        /// still added. Loops run over ToArray snapshots so entries can be removed from
        /// settingslist while iterating. Errors are only logged and are not rethrown.
        /// </summary>
        public static void Save(ServiceSettings ss) {
            try {
                if (settingslist == null)
                    settingslist = new List<ServiceSettings>();
                if (!settingslist.Contains(ss))
                    settingslist.Add(ss);
                foreach (ServiceSettings tset in settingslist.ToArray()) {
                    // Entries with no name or with this exact name are dropped from what is
                    // written.
                    if (string.IsNullOrEmpty(tset.servicename) || ("CrystalEppointmentSync.old".Equals(tset.servicename))) {
                        settingslist.Remove(tset);
                        continue;
                    }
                    // Drops entries with autoStart false and initialRun true. getDefaults produces
                    // exactly this pair, so untouched defaults are removed again before writing.
                    if (tset.autoStart.Equals(false) && tset.initialRun.Equals(true)) {
                        settingslist.Remove(tset);
                        continue;
                    }
                    bool isEqual = false;
                    // The flag turns on once the inner loop reaches tset itself, so only entries
                    // after it with the same name are removed. For [A1, B, A2] with A1 and A2
                    // named alike, A2 is dropped and A1 kept. A settings object just added sits at
                    // the end and loses to an earlier entry with its name.
                    foreach (ServiceSettings tset0 in settingslist.ToArray()) {
                        if (tset.Equals(tset0)) {
                            isEqual = true;
                            continue;
                        }
                        if (!isEqual)
                            continue;
                        if (NORMETOAdmin.areEqual(tset.servicename, tset0.servicename)) {
                            settingslist.Remove(tset0);
                        }
                    }
                }
                // Writes the whole pruned list, replacing every service's stored settings at once.
                string msg = NORMETOAdmin.XmlSerializeToString(settingslist);
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.EappointSettings, msg);
            } catch (Exception e) {
                Logger.WriteError(e);
            }
        }

        /// <summary>
        /// Pipe-joined form of the first nine fields in the order Load parses them, with
        /// servicename appended as a tenth.
        /// </summary>
        public override string ToString() {
            string msg = urlField + seperator +
            userNameField + seperator +
            passwordField + seperator +
            officeNumberField + seperator +
            intervalTimeField + seperator +
            autoStartField + seperator +
            initialRunField + seperator +
            lastUpdatedField + seperator + 
            cleanUpField + seperator +
            servicename;

            return msg;
        }
        /// <summary>
        /// Runs the same merge, prune and full write-back as the static Save.
        /// </summary>
        public void Save() {
            Save(this);
        }
    }
    #endregion
}
