/*
 * Builds and runs SQL for logical tables that may be spread over several numbered physical tables,
 * and owns the database handlers that carry those statements. Handlers are static and created on
 * first use behind double-checked locks: one main handler for the configured connector kind, and
 * web handlers per external database and connector kind, with getDbHandler choosing between them
 * through shouldUseCbean. getTables, getTableIdentifiers and getTableNumber work out which table
 * numbers exist and cache that range in the chosen handler's tableIdentList for five minutes.
 * getTableNumber also moves inserts to a new numbered table when the current one nears its size
 * limit. The create*Statement and tableWrapStatement methods turn the range into one
 * SqlTableWrapper per physical table, and runStatment executes them in table-number order,
 * collecting rows or affected counts, audit entries and filtered MySQL errors.
 */
namespace normeto.libs
{
    using static NORMETO_SSH_DB;
    using normeto.opti.utilities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;

    public class SqlHandler
    {
        /// <summary>
        /// Shared by all runStatment calls. It is reassigned from admin.getCbean(false) whenever a
        /// call is routed to a web database, and then used for that call's queries and updates, so
        /// it holds whatever the latest such call fetched.
        /// </summary>
        private static CrystalBean cbean;
        /// <summary>
        /// Each isInit flag below pairs with a lock object and a handler field. The flag is tested
        /// once without the lock and again inside it, and is set to true only after the field is
        /// assigned, so construction runs once per field even when several threads arrive together.
        /// </summary>
        private static bool mainDatabaseConnectorType_isInit = false;
        private static readonly object mainDatabaseConnectorType_lockObj = new object();
        private static bool mainDatabaseHandler_isInit = false;
        private static readonly object mainDatabaseHandler_lockObj = new object();
        private static bool webDatabaseHandler_Local_MySql_isInit = false;
        private static readonly object webDatabaseHandler_Local_MySql_LockObj = new object();
        private static bool webDatabaseHandler_Appt_MySql_isInit = false;
        private static readonly object webDatabaseHandler_Appt_MySql_LockObj = new object();
        private static bool webDatabaseHandler_Portal_MySql_isInit = false;
        private static readonly object webDatabaseHandler_Portal_MySql_LockObj = new object();
        private static bool webDatabaseHandler_LocalPortal_MySql_isInit = false;
        private static readonly object webDatabaseHandler_LocalPortal_MySql_LockObj = new object();
        private static bool webDatabaseHandler_Hie_MySql_isInit = false;
        private static readonly object webDatabaseHandler_Hie_MySql_LockObj = new object();
        private static bool webDatabaseHandler_Local_MySql687_isInit = false;
        private static readonly object webDatabaseHandler_Local_MySql687_LockObj = new object();
        private static bool webDatabaseHandler_Appt_MySql687_isInit = false;
        private static readonly object webDatabaseHandler_Appt_MySql687_LockObj = new object();
        private static bool webDatabaseHandler_Portal_MySql687_isInit = false;
        private static readonly object webDatabaseHandler_Portal_MySql687_LockObj = new object();
        private static bool webDatabaseHandler_LocalPortal_MySql687_isInit = false;
        private static readonly object webDatabaseHandler_LocalPortal_MySql687_LockObj = new object();
        private static bool webDatabaseHandler_Hie_MySql687_isInit = false;
        private static readonly object webDatabaseHandler_Hie_MySql687_LockObj = new object();

        /// <summary>
        /// Null until MainDatabaseConnectorType or forceSetMainDatabaseHandler assigns it. It is
        /// read only through MainDatabaseConnectorType, which returns its Value.
        /// </summary>
        private static ConnectorType? mainDatabaseConnectorType;
        private static DatabaseHandler mainDatabaseHandler;
        /// <summary>
        /// Web handlers exist per external database and are built with DatabaseLocation.Web and an
        /// argument of 1 where the main handler gets the INI connection count. The MySql set is
        /// reached through getWebDatabaseHandler_MySql, and the 687 set through
        /// getWebDatabaseHandler_MySql687 or the public 687 getters.
        /// </summary>
        private static DatabaseHandler webDatabaseHandler_Local_MySql;
        private static DatabaseHandler webDatabaseHandler_Appt_MySql;
        private static DatabaseHandler webDatabaseHandler_Portal_MySql;
        private static DatabaseHandler webDatabaseHandler_LocalPortal_MySql;
        private static DatabaseHandler webDatabaseHandler_Hie_MySql;
        private static DatabaseHandler webDatabaseHandler_Local_MySql687;
        private static DatabaseHandler webDatabaseHandler_Appt_MySql687;
        private static DatabaseHandler webDatabaseHandler_Portal_MySql687;
        private static DatabaseHandler webDatabaseHandler_LocalPortal_MySql687;
        private static DatabaseHandler webDatabaseHandler_Hie_MySql687;

        /// <summary>
        /// Table names whose start table number is honoured when a caller asks for an explicit
        /// table number. Both createSelectStatement overloads look the name up here with
        /// CompareNormal and drop a requested number below the stored start. Adding a name makes
        /// those paths load and cache a TableInfo for it.
        /// </summary>
        public static readonly List<string> tablesWithStartTableNumber_list = new List<string>()
        {
            "audit_log"
        };

        private static readonly object tableInfoWithStartTableNumber_list_lockObj = new object();
        /// <summary>
        /// Cache of TableInfo rows for the names in tablesWithStartTableNumber_list, kept sorted by
        /// location, external database and name, and guarded by the lock object above. Entries are
        /// loaded on first lookup and this class does not reload them, unlike the five-minute
        /// refresh of the handlers' tableIdentList.
        /// </summary>
        private static List<TableInfo> tableInfoWithStartTableNumber_list = null;

        /// <summary>
        /// Passed to printConditions to shape the clause text. In runStatment, Select reads rows
        /// while every other member goes through runUpdate, and Insert also leaves its audit
        /// entries unwritten.
        /// </summary>
        public enum SqlActionType
        {
            Select,
            Insert,
            Update,
            Delete,
            On
        }

        /// <summary>
        /// Picks which connector library backs a handler: MySql builds DatabaseHandlerMySql and
        /// MySql687 builds DatabaseHandlerMySql687. runStatment recognises exceptions from both
        /// libraries.
        /// </summary>
        public enum ConnectorType
        {
            MySql,
            MySql687
        }

        /// <summary>
        /// Reads MySQL_Connector_Version from the INI settings once and caches the result in static
        /// fields. Later INI edits are ignored unless forceSetMainDatabaseHandler overrides the
        /// cached value.
        /// </summary>
        public static ConnectorType MainDatabaseConnectorType()
        {
            if (!mainDatabaseConnectorType_isInit)
            {
                lock (mainDatabaseConnectorType_lockObj)
                {
                    if (!mainDatabaseConnectorType_isInit)
                    {
                        string connector = IniSettings.GetIniValue<string>(IniSettings.Settings.MySQL_Connector_Version);
                        // string.Equals is ordinal and accepts null, so only the exact text "687"
                        // selects MySql687. A missing value, "687 " with a trailing space, or any
                        // other text falls to MySql.
                        if (string.Equals(connector, "687"))
                        {
                            mainDatabaseConnectorType = ConnectorType.MySql687;
                        }
                        else
                        {
                            mainDatabaseConnectorType = ConnectorType.MySql;
                        }

                        mainDatabaseConnectorType_isInit = true;
                    }

                }
            }

            return mainDatabaseConnectorType.Value;
        }

        /// <summary>
        /// Builds the shared main handler on the first call, always for DatabaseLocation.Local, and
        /// returns the same instance until forceSetMainDatabaseHandler replaces it. It calls
        /// MainDatabaseConnectorType while holding its own lock. forceSetMainDatabaseHandler
        /// releases the connector lock before taking this one, so within this class the two locks
        /// are not taken in opposite orders.
        /// </summary>
        public static DatabaseHandler MainDatabaseHandler()
        {
            if (!mainDatabaseHandler_isInit)
            {
                lock (mainDatabaseHandler_lockObj)
                {
                    if (!mainDatabaseHandler_isInit)
                    {
                        // The INI count is raised to at least 2 in the constructor call below: a
                        // setting of 0 or 1 becomes 2, while 8 stays 8.
                        int connectionCount = IniSettings.GetIniValue<int>(IniSettings.Settings.DB_ConnectionCount);
                        ConnectorType connectorType = MainDatabaseConnectorType();

                        if (connectorType.Equals(ConnectorType.MySql))
                        {
                            mainDatabaseHandler = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Local, null, true, true, (connectionCount > 2 ? connectionCount : 2), true, 60000);
                        }
                        else if (connectorType.Equals(ConnectorType.MySql687))
                        {
                            mainDatabaseHandler = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Local, null, true, true, (connectionCount > 2 ? connectionCount : 2), true, 60000);
                        }
                        else
                        {
                            // Reached only by a ConnectorType member without its own branch. The
                            // plain exception leaves the flag false, so the next call tries again.
                            throw new Exception();
                        }

                        mainDatabaseHandler_isInit = true;
                    }

                }
            }

            return mainDatabaseHandler;
        }
        
        /// <summary>
        /// Creates a fresh handler on every call, sized by maxThreadCount instead of the INI count,
        /// with queue type Queue and different flag arguments from the shared handler. The handler
        /// is neither cached nor disposed here, so only the caller holds it.
        /// </summary>
        public static DatabaseHandler GetTemporaryMainDatabaseHandler(int maxThreadCount = 1)
        {
            int connectionCount = IniSettings.GetIniValue<int>(IniSettings.Settings.DB_ConnectionCount);
            ConnectorType connectorType = MainDatabaseConnectorType();
            DatabaseHandler dbHandler = null;

            if (connectorType.Equals(ConnectorType.MySql))
            {
                dbHandler = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Local, null, true, false, maxThreadCount, false, 60000, normeto.opti.utilities.ThreadWrapper.QueueType.Queue, true);
            }
            else if (connectorType.Equals(ConnectorType.MySql687))
            {
                dbHandler = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Local, null, true, false, maxThreadCount, false, 60000, normeto.opti.utilities.ThreadWrapper.QueueType.Queue, true);
            }
            else
            {
                throw new Exception();
            }

            // The temporary handler reuses the shared main handler's connection string. Calling
            // MainDatabaseHandler here also builds the shared handler if it does not exist yet.
            dbHandler.connectionString = MainDatabaseHandler().connectionString;
            return dbHandler;
        }

        /// <summary>
        /// Overrides the INI choice of connector. The cached connector type is set first; then the
        /// current main handler is passed to Dispose and replaced by one of the requested kind with
        /// a fixed count of 2. Code that kept a reference to the old handler still holds the
        /// instance that was passed to Dispose, and the web handlers are left untouched.
        /// </summary>
        public static void forceSetMainDatabaseHandler(ConnectorType connectorType)
        {
            lock (mainDatabaseConnectorType_lockObj)
            {
                mainDatabaseConnectorType = connectorType;
                mainDatabaseConnectorType_isInit = true;
            }

            lock (mainDatabaseHandler_lockObj)
            {
                VelteRix.BasicUtilities.Dispose(mainDatabaseHandler);

                if (connectorType.Equals(ConnectorType.MySql))
                {
                    mainDatabaseHandler = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Local, null, true, true, 2, true, 60000);
                }
                else if (connectorType.Equals(ConnectorType.MySql687))
                {
                    mainDatabaseHandler = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Local, null, true, true, 2, true, 60000);
                }
                else
                {
                    throw new Exception();
                }

                mainDatabaseHandler_isInit = true;
            }
        }
        
        /// <summary>
        /// Maps an external database to its lazily built MySql web handler; OnlineScheduler and
        /// OnlineSchedulerDB share one handler. getDbHandler uses this MySql set for every web
        /// route, whatever MainDatabaseConnectorType returns.
        /// </summary>
        public static DatabaseHandler getWebDatabaseHandler_MySql(ExternalDB externalDb)
        {
            if (externalDb.Equals(ExternalDB.OnlineScheduler) || externalDb.Equals(ExternalDB.OnlineSchedulerDB))
            {
                return WebDatabaseHandler_Appt_MySql();
            }
            else if (externalDb.Equals(ExternalDB.PatientPortal))
            {
                return WebDatabaseHandler_Portal_MySql();
            }
            else if (externalDb.Equals(ExternalDB.LocalTest))
            {
                return WebDatabaseHandler_Local_MySql();
            }
            else if (externalDb.Equals(ExternalDB.HieDB))
            {
                return WebDatabaseHandler_Hie_MySql();
            }
            else if (externalDb.Equals(ExternalDB.LocalPortal))
            {
                return WebDatabaseHandler_LocalPortal_MySql();
            }
            else
            {
                // Unmapped values give null. getDbHandler passes that on, and callers such as
                // getTables then fail when they read TableIdentList_lockObj from it.
                return null;
            }
        }

        /// <summary>
        /// Reports whether an external database is one of OnlineScheduler, OnlineSchedulerDB,
        /// PatientPortal or HieDB. LocalPortal, LocalTest and any other value give false.
        /// </summary>
        private static bool requiresTunnel(ExternalDB externalDb)
        {
            if (externalDb.Equals(ExternalDB.OnlineScheduler) || externalDb.Equals(ExternalDB.OnlineSchedulerDB))
            {
                return true;
            }
            else if (externalDb.Equals(ExternalDB.PatientPortal))
            {
                return true;
            }
            else if (externalDb.Equals(ExternalDB.HieDB))
            {
                return true;
            }
            else if (externalDb.Equals(ExternalDB.LocalPortal))
            {
                return false;
            }
            else if (externalDb.Equals(ExternalDB.LocalTest))
            {
                return false;
            }
            else
            {
                return false;
            }
        }
        
        private static DatabaseHandler WebDatabaseHandler_Local_MySql()
        {
            if (!webDatabaseHandler_Local_MySql_isInit)
            {
                lock (webDatabaseHandler_Local_MySql_LockObj)
                {
                    if (!webDatabaseHandler_Local_MySql_isInit)
                    {
                        webDatabaseHandler_Local_MySql = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Web, ExternalDB.LocalTest, true, false, 1);
                        webDatabaseHandler_Local_MySql_isInit = true;
                    }

                }
            }

            return webDatabaseHandler_Local_MySql;
        }

        private static DatabaseHandler WebDatabaseHandler_Appt_MySql()
        {
            if (!webDatabaseHandler_Appt_MySql_isInit)
            {
                lock (webDatabaseHandler_Appt_MySql_LockObj)
                {
                    if (!webDatabaseHandler_Appt_MySql_isInit)
                    {
                        // Built with ExternalDB.OnlineScheduler, so OnlineSchedulerDB requests
                        // routed here also run against the OnlineScheduler handler.
                        webDatabaseHandler_Appt_MySql = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Web, ExternalDB.OnlineScheduler, true, false, 1);
                        webDatabaseHandler_Appt_MySql_isInit = true;
                    }

                }
            }

            return webDatabaseHandler_Appt_MySql;
        }

        private static DatabaseHandler WebDatabaseHandler_Portal_MySql()
        {
            if (!webDatabaseHandler_Portal_MySql_isInit)
            {
                lock (webDatabaseHandler_Portal_MySql_LockObj)
                {
                    if (!webDatabaseHandler_Portal_MySql_isInit)
                    {
                        webDatabaseHandler_Portal_MySql = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal, true, false, 1);
                        webDatabaseHandler_Portal_MySql_isInit = true;
                    }

                }
            }

            return webDatabaseHandler_Portal_MySql;
        }

        private static DatabaseHandler WebDatabaseHandler_LocalPortal_MySql()
        {
            if (!webDatabaseHandler_LocalPortal_MySql_isInit)
            {
                lock (webDatabaseHandler_LocalPortal_MySql_LockObj)
                {
                    if (!webDatabaseHandler_LocalPortal_MySql_isInit)
                    {
                        webDatabaseHandler_LocalPortal_MySql = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Web, ExternalDB.LocalPortal, true, false, 1);
                        webDatabaseHandler_LocalPortal_MySql_isInit = true;
                    }

                }
            }

            return webDatabaseHandler_LocalPortal_MySql;
        }

        private static DatabaseHandler WebDatabaseHandler_Hie_MySql()
        {
            if (!webDatabaseHandler_Hie_MySql_isInit)
            {
                lock (webDatabaseHandler_Hie_MySql_LockObj)
                {
                    if (!webDatabaseHandler_Hie_MySql_isInit)
                    {
                        webDatabaseHandler_Hie_MySql = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Web, ExternalDB.HieDB, true, false, 1);
                        webDatabaseHandler_Hie_MySql_isInit = true;
                    }

                }
            }

            return webDatabaseHandler_Hie_MySql;
        }

        /// <summary>
        /// Uses the same mapping as getWebDatabaseHandler_MySql but returns DatabaseHandlerMySql687
        /// instances kept in separate fields. A MySql handler and a MySql687 handler can therefore
        /// exist side by side for one external database.
        /// </summary>
        public static DatabaseHandler getWebDatabaseHandler_MySql687(ExternalDB externalDb)
        {
            if (externalDb.Equals(ExternalDB.OnlineScheduler) || externalDb.Equals(ExternalDB.OnlineSchedulerDB))
            {
                return WebDatabaseHandler_Appt_MySql687();
            }
            else if (externalDb.Equals(ExternalDB.PatientPortal))
            {
                return WebDatabaseHandler_Portal_MySql687();
            }
            else if (externalDb.Equals(ExternalDB.LocalTest))
            {
                return WebDatabaseHandler_Local_MySql687();
            }
            else if (externalDb.Equals(ExternalDB.HieDB))
            {
                return WebDatabaseHandler_Hie_MySql687();
            }
            else if (externalDb.Equals(ExternalDB.LocalPortal))
            {
                return WebDatabaseHandler_LocalPortal_MySql687();
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Public, unlike the private MySql getters, so code outside this class can reach a 687 web
        /// handler directly without the ExternalDB mapping.
        /// </summary>
        public static DatabaseHandler WebDatabaseHandler_Local_MySql687()
        {
            if (!webDatabaseHandler_Local_MySql687_isInit)
            {
                lock (webDatabaseHandler_Local_MySql687_LockObj)
                {
                    if (!webDatabaseHandler_Local_MySql687_isInit)
                    {
                        webDatabaseHandler_Local_MySql687 = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Web, ExternalDB.LocalTest, true, false, 1);
                        webDatabaseHandler_Local_MySql687_isInit = true;
                    }
                }
            }

            return webDatabaseHandler_Local_MySql687;
        }

        public static DatabaseHandler WebDatabaseHandler_Appt_MySql687()
        {
            if (!webDatabaseHandler_Appt_MySql687_isInit)
            {
                lock (webDatabaseHandler_Appt_MySql687_LockObj)
                {
                    if (!webDatabaseHandler_Appt_MySql687_isInit)
                    {
                        webDatabaseHandler_Appt_MySql687 = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Web, ExternalDB.OnlineScheduler, true, false, 1);
                        webDatabaseHandler_Appt_MySql687_isInit = true;
                    }
                }
            }

            return webDatabaseHandler_Appt_MySql687;
        }

        public static DatabaseHandler WebDatabaseHandler_Portal_MySql687()
        {
            if (!webDatabaseHandler_Portal_MySql687_isInit)
            {
                lock (webDatabaseHandler_Portal_MySql687_LockObj)
                {
                    if (!webDatabaseHandler_Portal_MySql687_isInit)
                    {
                        webDatabaseHandler_Portal_MySql687 = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal, true, false, 1);
                        webDatabaseHandler_Portal_MySql687_isInit = true;
                    }

                }
            }

            return webDatabaseHandler_Portal_MySql687;
        }

        public static DatabaseHandler WebDatabaseHandler_LocalPortal_MySql687()
        {
            if (!webDatabaseHandler_LocalPortal_MySql687_isInit)
            {
                lock (webDatabaseHandler_LocalPortal_MySql687_LockObj)
                {
                    if (!webDatabaseHandler_LocalPortal_MySql687_isInit)
                    {
                        webDatabaseHandler_LocalPortal_MySql687 = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Web, ExternalDB.LocalPortal, true, false, 1);
                        webDatabaseHandler_LocalPortal_MySql687_isInit = true;
                    }

                }
            }

            return webDatabaseHandler_LocalPortal_MySql687;
        }

        public static DatabaseHandler WebDatabaseHandler_Hie_MySql687()
        {
            if (!webDatabaseHandler_Hie_MySql687_isInit)
            {
                lock (webDatabaseHandler_Hie_MySql687_LockObj)
                {
                    if (!webDatabaseHandler_Hie_MySql687_isInit)
                    {
                        webDatabaseHandler_Hie_MySql687 = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Web, ExternalDB.HieDB, true, false, 1);
                        webDatabaseHandler_Hie_MySql687_isInit = true;
                    }

                }
            }

            return webDatabaseHandler_Hie_MySql687;
        }
        
        /// <summary>
        /// Parses text in the form of a MySQL SHOW CREATE TABLE result into a column table
        /// (ColumnName) and a key table (KeyType, KeyName, KeyColumnList). The body between the
        /// first '(' and its matching ')' is split into parts, and each part must start with a
        /// backquoted column name, PRIMARY KEY, UNIQUE KEY or KEY. Both outputs are null when
        /// parsing fails before the body is split, and may hold partial rows when it fails later.
        /// </summary>
        public static bool parse_showCreateTable_result(string result, out DataTable columnDt, out DataTable keyDt)
        {
            columnDt = null;
            keyDt = null;

            if (string.IsNullOrEmpty(result))
            {
                return false;
            }

            // The first '(' in the text opens the column list. In "CREATE TABLE `t` (\n  `id`
            // int,\n  PRIMARY KEY (`id`)\n) ENGINE=InnoDB" it is the one after `t`.
            int indexOfOpenParen = result.IndexOf('(');

            if (indexOfOpenParen < 0)
            {
                return false;
            }

            int? indexOfClosingParen = null;
            
            if (!NORMETOString.getIndexOfClosingChar(result, '(', indexOfOpenParen, out indexOfClosingParen))
            {
                return false;
            }
            
            string sqlColStr = result.Substring(indexOfOpenParen + 1, indexOfClosingParen.Value - indexOfOpenParen - 1);
            // Only ",\n" separates parts, so the example above yields "\n  `id` int" and "
            // PRIMARY KEY (`id`)\n". Commas inside a column type, such as decimal(10,2), do not
            // split because no newline follows them.
            List<string> sqlColList = NORMETOString.Split(sqlColStr, new string[] { ",\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (!ValneVo.NotNullOrEmpty(sqlColList))
            {
                return false;
            }

            columnDt = new DataTable();
            columnDt.Columns.Add(new DataColumn("ColumnName", typeof(string)));

            keyDt = new DataTable();
            keyDt.Columns.Add(new DataColumn("KeyType", typeof(string)));
            keyDt.Columns.Add(new DataColumn("KeyName", typeof(string)));
            keyDt.Columns.Add(new DataColumn("KeyColumnList", typeof(List<string>)));
            
            for (int index = 0; index < sqlColList.Count; index++)
            {
                string s = sqlColList[index];
                
                // Cleanup runs once, at the first non-control character: every '\n' and '\t' in
                // the part is removed and leading spaces are trimmed, so "\n  `id` int" becomes
                // "`id` int". A part made only of control characters is left as is and then fails
                // every prefix test below.
                foreach (char c in s)
                {
                    if (!char.IsControl(c))
                    {
                        s = s.Replace("\n", string.Empty);
                        s = s.Replace("\t", string.Empty);

                        while (s.StartsWith(" "))
                        {
                            s = s.Remove(0, 1);
                        }

                        break;
                    }
                }

                if (s.StartsWith("`"))
                {
                    // The search for the closing backquote starts at 1, and an index below 2 means
                    // an empty name ("``"), which rejects the whole parse. For "`id` int" the
                    // closing backquote is at 3, and the name is Substring(1, 2), "id".
                    int indexOfEndBacktick = s.IndexOf('`', 1);

                    if (indexOfEndBacktick < 2)
                    {
                        return false;
                    }

                    string columnName = s.Substring(1, indexOfEndBacktick - 1);

                    if (string.IsNullOrEmpty(columnName))
                    {
                        return false;
                    }

                    DataRow columnRow = columnDt.NewRow();
                    columnRow["ColumnName"] = columnName;
                    columnDt.Rows.Add(columnRow);
                }
                else if (s.StartsWith("PRIMARY KEY"))
                {
                    // The first '(' in the part opens the key's column list and its matching ')'
                    // closes it. Backquotes are then stripped and the text is split on ','. So
                    // "PRIMARY KEY (`id`,`org`)" yields the list id, org, with KeyType "primary"
                    // and a null KeyName.
                    int indexOfOpenParen2 = s.IndexOf('(');

                    if (indexOfOpenParen2 < 0)
                    {
                        return false;
                    }

                    int? indexOfClosingParen2 = null;
                    
                    if (!NORMETOString.getIndexOfClosingChar(s, '(', indexOfOpenParen2, out indexOfClosingParen2))
                    {
                        return false;
                    }
                    
                    string primaryKeyColStr = s.Substring(indexOfOpenParen2 + 1, indexOfClosingParen2.Value - indexOfOpenParen2 - 1);

                    if (string.IsNullOrEmpty(primaryKeyColStr))
                    {
                        return false;
                    }
                                        
                    primaryKeyColStr = primaryKeyColStr.Replace("`", string.Empty);

                    if (string.IsNullOrEmpty(primaryKeyColStr))
                    {
                        return false;
                    }

                    List<string> primaryKeyColList = NORMETOString.Split(primaryKeyColStr, new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);

                    if (!ValneVo.NotNullOrEmpty(primaryKeyColList))
                    {
                        return false;
                    }

                    DataRow keyRow = keyDt.NewRow();
                    keyRow["KeyType"] = "primary";
                    keyRow["KeyName"] = null;
                    keyRow["KeyColumnList"] = primaryKeyColList;
                    keyDt.Rows.Add(keyRow);
                }
                else if (s.StartsWith("UNIQUE KEY"))
                {
                    // Unique and secondary keys take their name from the first pair of backquotes,
                    // so "UNIQUE KEY `ux_code` (`code`)" gives KeyName ux_code. A line with no
                    // backquotes fails the parse.
                    int indexOfOpenBacktick1 = s.IndexOf('`', 0);

                    if (indexOfOpenBacktick1 < 0)
                    {
                        return false;
                    }

                    int indexOfCloseBacktick1 = s.IndexOf('`', indexOfOpenBacktick1 + 1);

                    if (indexOfCloseBacktick1 < 0)
                    {
                        return false;
                    }

                    string uniqueKeyName = s.Substring(indexOfOpenBacktick1 + 1, indexOfCloseBacktick1 - indexOfOpenBacktick1 - 1);

                    int indexOfOpenParen2 = s.IndexOf('(');

                    if (indexOfOpenParen2 < 0)
                    {
                        return false;
                    }

                    int? indexOfClosingParen2 = null;
                    
                    if (!NORMETOString.getIndexOfClosingChar(s, '(', indexOfOpenParen2, out indexOfClosingParen2))
                    {
                        return false;
                    }
                    
                    string uniqueKeyColStr = s.Substring(indexOfOpenParen2 + 1, indexOfClosingParen2.Value - indexOfOpenParen2 - 1);

                    if (string.IsNullOrEmpty(uniqueKeyColStr))
                    {
                        return false;
                    }

                    uniqueKeyColStr = uniqueKeyColStr.Replace("`", string.Empty);

                    if (string.IsNullOrEmpty(uniqueKeyColStr))
                    {
                        return false;
                    }

                    List<string> uniqueKeyColList = NORMETOString.Split(uniqueKeyColStr, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    if (!ValneVo.NotNullOrEmpty(uniqueKeyColList))
                    {
                        return false;
                    }

                    DataRow keyRow2 = keyDt.NewRow();
                    keyRow2["KeyType"] = "unique";
                    keyRow2["KeyName"] = uniqueKeyName;
                    keyRow2["KeyColumnList"] = uniqueKeyColList;
                    keyDt.Rows.Add(keyRow2);
                }
                else if (s.StartsWith("KEY"))
                {
                    // StartsWith("KEY") cannot match the PRIMARY KEY or UNIQUE KEY lines. "KEY
                    // `ix_name` (`name`)" has backquotes at 4 and 12, which gives KeyName
                    // Substring(5, 7) = "ix_name" and KeyType "secondary".
                    int indexOfOpenBacktick1 = s.IndexOf('`', 0);

                    if (indexOfOpenBacktick1 < 0)
                    {
                        return false;
                    }

                    int indexOfCloseBacktick1 = s.IndexOf('`', indexOfOpenBacktick1 + 1);

                    if (indexOfCloseBacktick1 < 0)
                    {
                        return false;
                    }

                    string secondaryKeyName = s.Substring(indexOfOpenBacktick1 + 1, indexOfCloseBacktick1 - indexOfOpenBacktick1 - 1);

                    int indexOfOpenParen2 = s.IndexOf('(');

                    if (indexOfOpenParen2 < 0)
                    {
                        return false;
                    }

                    int? indexOfClosingParen2 = null;

                    if (!NORMETOString.getIndexOfClosingChar(s, '(', indexOfOpenParen2, out indexOfClosingParen2))
                    {
                        return false;
                    }

                    string secondaryKeyColStr = s.Substring(indexOfOpenParen2 + 1, indexOfClosingParen2.Value - indexOfOpenParen2 - 1);

                    if (string.IsNullOrEmpty(secondaryKeyColStr))
                    {
                        return false;
                    }

                    secondaryKeyColStr = secondaryKeyColStr.Replace("`", string.Empty);

                    if (string.IsNullOrEmpty(secondaryKeyColStr))
                    {
                        return false;
                    }

                    List<string> secondaryKeyColList = NORMETOString.Split(secondaryKeyColStr, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    if (!ValneVo.NotNullOrEmpty(secondaryKeyColList))
                    {
                        return false;
                    }

                    DataRow keyRow2 = keyDt.NewRow();
                    keyRow2["KeyType"] = "secondary";
                    keyRow2["KeyName"] = secondaryKeyName;
                    keyRow2["KeyColumnList"] = secondaryKeyColList;
                    keyDt.Rows.Add(keyRow2);
                }
                else
                {
                    // Any part with an unrecognised start, for example "CONSTRAINT", "FULLTEXT
                    // KEY" or "INDEX", ends the parse with false.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Decides whether a statement goes through the cbean web path instead of the main handler.
        /// No external database gives false. When the application runs on Local, a Web target in a
        /// Release config gives true. When it runs on Web, a Web target in Release gives true
        /// unless LocalWebDb is set and equals the external database's integer value. Every other
        /// combination gives false.
        /// </summary>
        public static bool shouldUseCbean(RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb)
        {
            if (!externalDb.HasValue)
            {
                return false;
            }

            bool useCbean = false;

            if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local))
            {
                if (dbLoc.Equals(RensaFen.DatabaseLocation.Web))
                {
                    if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.Release))
                    {
                        useCbean = true;
                    }
                }
            }
            else if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Web))
            {
                if (dbLoc.Equals(RensaFen.DatabaseLocation.Web))
                {
                    if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.Release))
                    {
                        // Example: if LocalWebDb holds 4 and externalDb casts to 4, the result
                        // stays false and the main handler serves the request. If externalDb casts
                        // to 2, or LocalWebDb is unset, the result becomes true.
                        if (!RensaFen.getAppInfo().LocalWebDb.HasValue ||
                           (RensaFen.getAppInfo().LocalWebDb.HasValue && !RensaFen.getAppInfo().LocalWebDb.Value.Equals((int)externalDb.Value)))
                        {
                            useCbean = true;
                        }
                    }
                }
            }

            return useCbean;
        }

        /// <summary>
        /// Returns the main handler unless shouldUseCbean says otherwise. shouldUseCbean is false
        /// for a null externalDb, so externalDb.Value below is read only when it has a value.
        /// </summary>
        public static DatabaseHandler getDbHandler(RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb)
        {
            bool useCbean = shouldUseCbean(dbLoc, externalDb);
            DatabaseHandler dbHandler = null;

            if (!useCbean)
            {
                dbHandler = MainDatabaseHandler();
            }
            else
            {
                dbHandler = getWebDatabaseHandler_MySql(externalDb.Value);
            }

            return dbHandler;
        }

        /// <summary>
        /// Rewrites a MySQL error message for display. In "Unknown column" messages with at least
        /// two single quotes, the text inside the first quotes loses everything up to and including
        /// its first '.'. Then 'where clause' is replaced by 'field list' in any message. Null
        /// gives an empty string.
        /// </summary>
        public static string cleanMySqlErrorMsg(string msg)
        {
            if (msg == null)
            {
                return string.Empty;
            }

            if (msg.Contains("Unknown column"))
            {
                List<int> quotationMarkIndexList = NORMETOString.AllIndexesOf(msg, "'");

                if (ValneVo.NotNullOrEmpty(quotationMarkIndexList))
                {
                    if (quotationMarkIndexList.Count > 1)
                    {
                        // Trace for "Unknown column 'p.age' in 'where clause'": the first quote is
                        // at q, the scan finds '.' at q+2, and Remove(q+1, 2) drops "p.", giving
                        // "Unknown column 'age' in 'field list'". Reaching the closing quote
                        // before any '.' leaves the name alone, and 'a.b.c' becomes 'b.c'.
                        for (int strIndex = quotationMarkIndexList[0] + 1; strIndex < msg.Length; strIndex++)
                        {
                            string currStr = msg.Substring(strIndex, 1);

                            if (currStr.Equals("'"))
                            {
                                break;
                            }
                            else if (currStr.Equals("."))
                            {
                                msg = msg.Remove(quotationMarkIndexList[0] + 1, strIndex - quotationMarkIndexList[0]);
                                break;
                            }
                        }
                    }
                }
            }

            msg = msg.Replace("'where clause'", "'field list'");
            return msg;
        }

        /// <summary>
        /// Collects table names that follow the keywords "from ", "table ", "update ", "into " and
        /// "join " (case-insensitive). Each name is parsed by SqlTableWrapper.parseFromTableName
        /// and inserted into tableWrapList, sorted by CompareTableNameRaw. A null or empty
        /// statement, or one with none of the keywords, leaves the list unchanged.
        /// </summary>
        public static void getTableNamesFromStatement(string sqlStatement, ref List<SqlTableWrapper> tableWrapList)
        {
            if (string.IsNullOrEmpty(sqlStatement))
            {
                return;
            }

            List<int> tableNameIndexList = null;
            List<int> currTableNameIndexList = null;
            // Each hit index is moved past its keyword by the keyword's length (5 for "from ", 6
            // for "table ", 7 for "update "), so it points at the first character after the space.
            currTableNameIndexList = NORMETOString.AllIndexesOf(sqlStatement, "from ", StringComparison.InvariantCultureIgnoreCase);

            if (ValneVo.NotNullOrEmpty(currTableNameIndexList))
            {
                for (int x = 0; x < currTableNameIndexList.Count; x++)
                {
                    currTableNameIndexList[x] += 5;
                }

                ValneVo.AddRange(ref tableNameIndexList, currTableNameIndexList);
            }

            currTableNameIndexList = NORMETOString.AllIndexesOf(sqlStatement, "table ", StringComparison.InvariantCultureIgnoreCase);

            if (ValneVo.NotNullOrEmpty(currTableNameIndexList))
            {
                for (int x = 0; x < currTableNameIndexList.Count; x++)
                {
                    currTableNameIndexList[x] += 6;
                }

                ValneVo.AddRange(ref tableNameIndexList, currTableNameIndexList);
            }

            currTableNameIndexList = NORMETOString.AllIndexesOf(sqlStatement, "update ", StringComparison.InvariantCultureIgnoreCase);

            if (ValneVo.NotNullOrEmpty(currTableNameIndexList))
            {
                for (int x = 0; x < currTableNameIndexList.Count; x++)
                {
                    currTableNameIndexList[x] += 7;
                }

                ValneVo.AddRange(ref tableNameIndexList, currTableNameIndexList);
            }

            currTableNameIndexList = NORMETOString.AllIndexesOf(sqlStatement, "into ", StringComparison.InvariantCultureIgnoreCase);

            if (ValneVo.NotNullOrEmpty(currTableNameIndexList))
            {
                for (int x = 0; x < currTableNameIndexList.Count; x++)
                {
                    currTableNameIndexList[x] += 5;
                }

                ValneVo.AddRange(ref tableNameIndexList, currTableNameIndexList);
            }

            currTableNameIndexList = NORMETOString.AllIndexesOf(sqlStatement, "join ", StringComparison.InvariantCultureIgnoreCase);

            if (ValneVo.NotNullOrEmpty(currTableNameIndexList))
            {
                for (int x = 0; x < currTableNameIndexList.Count; x++)
                {
                    currTableNameIndexList[x] += 5;
                }

                ValneVo.AddRange(ref tableNameIndexList, currTableNameIndexList);
            }

            if (!ValneVo.NotNullOrEmpty(tableNameIndexList))
            {
                return;
            }

            char[] sqlChars = sqlStatement.ToCharArray();

            if (ValneVo.NotNullOrEmpty(tableNameIndexList))
            {
                foreach (int index in tableNameIndexList)
                {
                    // A keyword at the very end of the statement moves its index to Length, and
                    // that index is skipped here.
                    if (index < 0 || index >= sqlStatement.Length)
                    {
                        continue;
                    }

                    StringBuilder tableNameSb = new StringBuilder();

                    for (int x = index; x < sqlChars.Length; x++)
                    {
                        char currChar = sqlChars[x];

                        // Spaces before the name are skipped while the builder is empty. After
                        // that, only a space or ';' ends the name, so "from  audit_log_tn2;"
                        // yields audit_log_tn2, while a comma, parenthesis or line break stays
                        // part of the name.
                        if (currChar.Equals(' ') ||
                            currChar.Equals(';'))
                        {
                            if (tableNameSb.Length > 0)
                            {
                                break;
                            }
                        }
                        else
                        {
                            tableNameSb.Append(currChar);
                        }
                    }

                    ValneVo.InsertIntoSortedList(ref tableWrapList, SqlTableWrapper.parseFromTableName(tableNameSb.ToString()), SqlTableWrapper.CompareTableNameRaw());
                }
            }
        }

        /// <summary>
        /// Pulls the table name out of a MySQL "Table 'db.name' doesn't exist" message and adds it
        /// to tableWrapList, in the same way as getTableNamesFromStatement. Messages of another
        /// shape leave the list unchanged, and any exception raised while parsing or inserting is
        /// swallowed.
        /// </summary>
        public static void getTableNamesFromException(Exception ex, ref List<SqlTableWrapper> tableWrapList)
        {
            if (ex == null ||
                string.IsNullOrEmpty(ex.Message))
            {
                return;
            }

            try
            {
                if (ex.Message.Contains("Table '") &&
                    ex.Message.Contains(".") &&
                    ex.Message.Contains("' doesn't exist"))
                {
                    string exMsg = ex.Message;

                    int indexOfTableStart = exMsg.IndexOf("Table '");

                    if (indexOfTableStart < 0)
                    {
                        return;
                    }

                    int indexOfDoesntExistStart = exMsg.IndexOf("' doesn't exist");

                    if (indexOfDoesntExistStart < 0 ||
                        indexOfDoesntExistStart < indexOfTableStart)
                    {
                        return;
                    }

                    // Searching from indexOfTableStart + 7 skips the seven characters of "Table
                    // '", so the period found is the first one inside the quoted name.
                    int indexOfPeriod = exMsg.IndexOf(".", indexOfTableStart + 7);
                    
                    if (indexOfPeriod < 0 ||
                        indexOfPeriod < indexOfTableStart ||
                        indexOfPeriod > indexOfDoesntExistStart)
                    {
                        return;
                    }

                    // For "Table 'mydb.audit_log_tn3' doesn't exist", the text between the period
                    // and "' doesn't exist" is audit_log_tn3.
                    string tableName = exMsg.Substring(indexOfPeriod + 1, indexOfDoesntExistStart - indexOfPeriod - 1);
                    ValneVo.InsertIntoSortedList(ref tableWrapList, SqlTableWrapper.parseFromTableName(tableName), SqlTableWrapper.CompareTableNameRaw());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns one SqlTableWrapper for each table number from the start number to the current
        /// number, inclusive. The range comes from the chosen handler's tableIdentList when its
        /// entry is younger than five minutes. Otherwise it is reloaded, from the INI file when
        /// iniFidType is given or from TableInfo, and the entry's stopwatch restarts.
        /// getTableIdentifiers repeats this logic on the same cache, so keeping the two alike means
        /// changing both.
        /// </summary>
        public static List<SqlTableWrapper> getTables(string tableName, NORMETOAdmin.INI_FID_Types? iniFidType = null, RensaFen.DatabaseLocation dbLoc = RensaFen.DatabaseLocation.Local, ExternalDB? externalDb = null)
        {
            long startIndex = 0;
            long index = 0;
            SqlTableIdentifier tableIdent = null;
            DatabaseHandler dbHandler = getDbHandler(dbLoc, externalDb);
            SqlTableIdentifier tableIdentFind = new SqlTableIdentifier(tableName);

            // The list lock is held only for the lookup. After that, the entry's own lockObj
            // guards its numbers and stopwatch.
            lock (dbHandler.TableIdentList_lockObj)
            {
                tableIdent = ValneVo.SearchList_GetFirstMatching(tableIdentFind, dbHandler.tableIdentList, SqlTableIdentifier.CompareTableName());
            }

            if (tableIdent == null || tableIdent.sw.Elapsed.TotalMinutes >= 5)
            {
                bool isNewTableIdent = false;
                bool insertedTableIdent = false;

                // A missing entry is created with number 0 and start 0 and then inserted.
                // Re-reading the list after the insert and comparing references shows whether this
                // thread's object was stored or another thread's entry was found first.
                if (tableIdent == null)
                {
                    isNewTableIdent = true;
                    SqlTableIdentifier tableIdentInserted = tableIdent = new SqlTableIdentifier(tableName);
                    tableIdent.tableNumber = 0;
                    tableIdent.startTableNumber = 0;
                    tableIdent.lockObj = new object();
                    tableIdent.sw = new Stopwatch();
                    tableIdent.sw.Start();

                    lock (dbHandler.TableIdentList_lockObj)
                    {
                        ValneVo.InsertIntoSortedList(ref dbHandler.tableIdentList, tableIdent, SqlTableIdentifier.CompareTableName(), false);
                        tableIdent = ValneVo.SearchList_GetFirstMatching(tableIdent, dbHandler.tableIdentList, SqlTableIdentifier.CompareTableName());
                        insertedTableIdent = tableIdentInserted == tableIdent;
                    }
                }

                // Only the thread whose new entry was stored, or a thread that finds the entry
                // stale, reloads the numbers. Others read the cached values under the same lock.
                lock (tableIdent.lockObj)
                {
                    if (isNewTableIdent && insertedTableIdent ||
                        tableIdent.sw.Elapsed.TotalMinutes >= 5)
                    {
                        // In the INI branch the number comes from getINIData: an empty value
                        // leaves it at 0 and an unparsable one becomes 0. startIndex stays 0 for
                        // this call, because the start number is read only in the TableInfo
                        // branch.
                        if (iniFidType.HasValue)
                        {
                            string tableNumberStr = NORMETOAdmin.Admin.getINIData(iniFidType.Value, shouldUseCbean(dbLoc, externalDb), externalDb);

                            if (!string.IsNullOrEmpty(tableNumberStr))
                            {
                                if (!long.TryParse(tableNumberStr, out index))
                                {
                                    index = 0;
                                }
                            }
                        }
                        else
                        {
                            // sqlSelect<TableInfo>(true) fills currTableNumber and
                            // startTableNumber. A null start is stored as null on the entry, so
                            // later cached reads also start from 0.
                            TableInfo tableInfo = new TableInfo(dbLoc, externalDb, tableName);
                            tableInfo.sqlSelect<TableInfo>(true);
                            index = tableInfo.currTableNumber;
                            tableIdent.startTableNumber = tableInfo.startTableNumber;

                            if (tableInfo.startTableNumber.HasValue)
                            {
                                startIndex = tableInfo.startTableNumber.Value;
                            }
                        }

                        tableIdent.tableNumber = index;
                        tableIdent.sw.Restart();
                    }
                    else
                    {
                        if (tableIdent.startTableNumber.HasValue)
                        {
                            startIndex = tableIdent.startTableNumber.Value;
                        }

                        index = tableIdent.tableNumber.Value;
                    }
                }
            }
            else
            {
                lock (tableIdent.lockObj)
                {
                    if (tableIdent.startTableNumber.HasValue)
                    {
                        startIndex = tableIdent.startTableNumber.Value;
                    }

                    index = tableIdent.tableNumber.Value;
                }
            }

            List<SqlTableWrapper> tableWrapList = new List<SqlTableWrapper>();

            // Example: start 2 and current 4 give wrappers for 2, 3 and 4. A current number below
            // the start gives an empty list.
            for (long x = startIndex; x <= index; x++)
            {
                tableWrapList.Add(new SqlTableWrapper(x, tableName));
            }

            return tableWrapList;
        }

        /// <summary>
        /// The identifiers of the local database's tables of this name, no INI file type.
        /// </summary>
        public static List<SqlTableIdentifier> getTableIdentifiers(string tableName, bool selecting = true)
        {
            // With no INI type, Local location and no external database, shouldUseCbean is false,
            // so the main handler's cache is used.
            return getTableIdentifiers(tableName, selecting, null, RensaFen.DatabaseLocation.Local, null);
        }

        /// <summary>
        /// Uses the same range lookup and five-minute refresh as getTables and shares its entries
        /// in the handler's tableIdentList. It returns SqlTableIdentifier items that carry the
        /// selecting flag, which createSelectStatement uses to separate selected tables from
        /// query-only ones.
        /// </summary>
        public static List<SqlTableIdentifier> getTableIdentifiers(string tableName, bool selecting, NORMETOAdmin.INI_FID_Types? iniFidType, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb)
        {
            long startIndex = 0;
            long index = 0;
            SqlTableIdentifier tableIdent = null;
            DatabaseHandler dbHandler = getDbHandler(dbLoc, externalDb);
            SqlTableIdentifier tableIdentFind = new SqlTableIdentifier(tableName);

            lock (dbHandler.TableIdentList_lockObj)
            {
                tableIdent = ValneVo.SearchList_GetFirstMatching(tableIdentFind, dbHandler.tableIdentList, SqlTableIdentifier.CompareTableName());
            }

            if (tableIdent == null || tableIdent.sw.Elapsed.TotalMinutes >= 5)
            {
                bool isNewTableIdent = false;
                bool insertedTableIdent = false;

                if (tableIdent == null)
                {
                    isNewTableIdent = true;
                    SqlTableIdentifier tableIdentInserted = tableIdent = new SqlTableIdentifier(tableName);
                    tableIdent.tableNumber = 0;
                    tableIdent.startTableNumber = 0;
                    tableIdent.lockObj = new object();
                    tableIdent.sw = new Stopwatch();
                    tableIdent.sw.Start();

                    lock (dbHandler.TableIdentList_lockObj)
                    {
                        ValneVo.InsertIntoSortedList(ref dbHandler.tableIdentList, tableIdent, SqlTableIdentifier.CompareTableName(), false);
                        tableIdent = ValneVo.SearchList_GetFirstMatching(tableIdent, dbHandler.tableIdentList, SqlTableIdentifier.CompareTableName());
                        insertedTableIdent = tableIdentInserted == tableIdent;
                    }
                }

                lock (tableIdent.lockObj)
                {
                    if (isNewTableIdent && insertedTableIdent ||
                        tableIdent.sw.Elapsed.TotalMinutes >= 5)
                    {
                        if (iniFidType.HasValue)
                        {
                            string tableNumberStr = NORMETOAdmin.Admin.getINIData(iniFidType.Value, shouldUseCbean(dbLoc, externalDb), externalDb);

                            if (!string.IsNullOrEmpty(tableNumberStr))
                            {
                                if (!long.TryParse(tableNumberStr, out index))
                                {
                                    index = 0;
                                }
                            }
                        }
                        else
                        {
                            TableInfo tableInfo = new TableInfo(dbLoc, externalDb, tableName);
                            tableInfo.sqlSelect<TableInfo>(true);
                            index = tableInfo.currTableNumber;
                            tableIdent.startTableNumber = tableInfo.startTableNumber;

                            if (tableInfo.startTableNumber.HasValue)
                            {
                                startIndex = tableInfo.startTableNumber.Value;
                            }
                        }

                        tableIdent.tableNumber = index;
                        tableIdent.sw.Restart();
                    }
                    else
                    {
                        if (tableIdent.startTableNumber.HasValue)
                        {
                            startIndex = tableIdent.startTableNumber.Value;
                        }

                        index = tableIdent.tableNumber.Value;
                    }
                }
            }
            else
            {
                lock (tableIdent.lockObj)
                {
                    if (tableIdent.startTableNumber.HasValue)
                    {
                        startIndex = tableIdent.startTableNumber.Value;
                    }

                    index = tableIdent.tableNumber.Value;
                }
            }

            List<SqlTableIdentifier> tableIdentList = new List<SqlTableIdentifier>();

            for (long x = startIndex; x <= index; x++)
            {
                tableIdentList.Add(new SqlTableIdentifier(tableName, x, selecting));
            }

            return tableIdentList;
        }

        /// <summary>
        /// Finds the physical table that new rows go to, returns the suffix to append to tableName,
        /// and reports the number through tableNumber. The current number comes from the INI file
        /// when iniFidType is given, or from TableInfo otherwise. When the current table's size is
        /// too close to DataBean.max_file_size, a table with the next number is created from the
        /// full table, the stored number is advanced, and the new suffix is returned. Every path
        /// that returns normally replaces the handler's cached identifier for the name.
        /// </summary>
        public static string getTableNumber(string tableName, NORMETOAdmin.INI_FID_Types? iniFidType, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, out long? tableNumber)
        {
            tableNumber = null;
            bool useCbean = shouldUseCbean(dbLoc, externalDb);
            string tableNumberStr = null;
            long startIndex = 0;
            TableInfo tableInfo = new TableInfo(dbLoc, externalDb, tableName);

            // An empty INI value is written back as "0", so later reads find a number.
            if (iniFidType.HasValue)
            {
                tableNumberStr = NORMETOAdmin.Admin.getINIData(iniFidType.Value, useCbean, externalDb);

                if (string.IsNullOrEmpty(tableNumberStr))
                {
                    NORMETOAdmin.Admin.updateINIFile((int)iniFidType.Value, 1, "0", useCbean, externalDb);
                    tableNumberStr = "0";
                }
            }
            else
            {
                // A failed TableInfo select is treated as table number 0 with start 0.
                if (tableInfo.sqlSelect<TableInfo>())
                {
                    tableNumberStr = tableInfo.currTableNumber.ToString();

                    if (tableInfo.startTableNumber.HasValue)
                    {
                        startIndex = tableInfo.startTableNumber.Value;
                    }
                }
                else
                {
                    tableNumberStr = "0";
                }
            }

            string suffix = "";

            // Number 0 means the unsuffixed base table. Otherwise, INI-tracked tables append the
            // bare number and TableInfo-tracked tables append "_tn" plus the number. So a table x
            // with number 3 becomes x3 in the first case and x_tn3 in the second.
            if (string.Equals(tableNumberStr, "0"))
            {
                suffix = "";
            }
            else
            {
                if (iniFidType.HasValue)
                {
                    suffix = tableNumberStr;
                }
                else
                {
                    suffix = "_tn" + tableNumberStr;
                }
            }

            string tableType = null;
            long? tableSize;

            // The type and size of the current physical table must be readable; if they cannot be
            // read, the call fails with a plain exception.
            if (!NORMETOAdmin.Admin.getTableTypeAndSize(tableName + suffix, useCbean, externalDb, out tableType, out tableSize))
            {
                throw new Exception();
            }

            DatabaseHandler dbHandler = getDbHandler(dbLoc, externalDb);
            SqlTableIdentifier tableIdent = null;
            // long.Parse throws a FormatException when a non-empty INI value is not a number.
            long tableNumberLong = long.Parse(tableNumberStr);

            // For a Web HieDB table of type "INNODB", the size check is skipped. The call caches
            // the number and returns an empty suffix.
            if (dbLoc.Equals(RensaFen.DatabaseLocation.Web) &&
                externalDb.HasValue &&
                externalDb.Value.Equals(ExternalDB.HieDB) &&
                string.Equals(tableType, "INNODB"))
            {
                tableNumber = tableNumberLong;
                tableIdent = new SqlTableIdentifier(tableName, tableNumber, iniFidType);
                tableIdent.startTableNumber = startIndex;
                tableIdent.lockObj = new object();
                tableIdent.sw = new Stopwatch();
                tableIdent.sw.Start();

                lock (dbHandler.TableIdentList_lockObj)
                {
                    ValneVo.ReplaceMatching(ref dbHandler.tableIdentList, tableIdent, SqlTableIdentifier.CompareTableName());
                }

                return string.Empty;
            }
            else
            {
                long maxFileSize = DataBean.max_file_size;

                // Rollover test example, with max_file_size 4,000,000,000 and a size of
                // 3,600,000,000: 4,000,000,000 − 3,600,000,000 − 500,000,000 = −100,000,000 ≤ 0.
                // So number 2 becomes 3, and in TableInfo mode the table with suffix _tn3 is
                // created. An unknown size does not roll over.
                if (tableSize.HasValue && maxFileSize - tableSize.Value - 500000000 <= 0)
                {
                    tableNumberLong++;

                    string newtableNumberStr = null;

                    if (iniFidType.HasValue)
                    {
                        newtableNumberStr = tableNumberLong.ToString();
                    }
                    else
                    {
                        newtableNumberStr = "_tn" + tableNumberLong.ToString();
                    }

                    bool isInProgress = false;
                    string errMsg = null;
                    // The new table is created from the current one (tableName plus the current
                    // suffix) under the new name.
                    int returnVal = NORMETOAdmin.Admin.createTableFromFullTable(tableName + suffix, tableName + newtableNumberStr, useCbean, externalDb, out isInProgress, out errMsg);

                    // A non-empty errMsg is handled by taking the new number into use anyway and
                    // returning its suffix at once. In INI mode the stored value is raised only
                    // when the new number is greater or the stored value is not a number, so a
                    // higher number already written is not lowered. TableInfo mode stores the new
                    // number directly.
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        tableNumber = tableNumberLong;

                        if (iniFidType.HasValue)
                        {
                            suffix = tableNumberLong.ToString();
                            string currTableNumberStr = NORMETOAdmin.Admin.getINIData(iniFidType.Value);
                            long currTableNumber = 0;
                            bool isLong = false;

                            if (!string.IsNullOrEmpty(currTableNumberStr))
                            {
                                isLong = long.TryParse(currTableNumberStr, out currTableNumber);
                            }

                            if (!isLong ||
                                (isLong && tableNumberLong > currTableNumber))
                            {
                                NORMETOAdmin.Admin.updateINIFile((int)iniFidType.Value, 1, tableNumberLong.ToString(), useCbean, externalDb);
                            }
                        }
                        else
                        {
                            suffix = "_tn" + tableNumberLong.ToString();
                            tableInfo.currTableNumber = tableNumberLong;
                            tableInfo.sqlUpdateInsert<TableInfo>(null, null, false);
                        }

                        tableIdent = new SqlTableIdentifier(tableName, tableNumber, iniFidType);
                        tableIdent.startTableNumber = startIndex;
                        tableIdent.lockObj = new object();
                        tableIdent.sw = new Stopwatch();
                        tableIdent.sw.Start();

                        lock (dbHandler.TableIdentList_lockObj)
                        {
                            ValneVo.ReplaceMatching(ref dbHandler.tableIdentList, tableIdent, SqlTableIdentifier.CompareTableName());
                        }

                        return newtableNumberStr;
                    }

                    // Without an errMsg, a returnVal of 0 or less fails the call. Otherwise the
                    // new number is stored in the INI file or TableInfo, and the suffix and
                    // tableNumber move to it.
                    if (returnVal <= 0)
                    {
                        throw new Exception();
                    }

                    if (iniFidType.HasValue)
                    {
                        suffix = tableNumberLong.ToString();
                        NORMETOAdmin.Admin.updateINIFile((int)iniFidType.Value, 1, tableNumberLong.ToString(), useCbean, externalDb);
                    }
                    else
                    {
                        suffix = "_tn" + tableNumberLong.ToString();
                        tableInfo.currTableNumber = tableNumberLong;
                        tableInfo.sqlUpdateInsert<TableInfo>(null, null, false);
                    }

                    tableNumber = tableNumberLong;
                }
            }

            // When no rollover happened, tableNumber is parsed from the current number text. The
            // earlier long.Parse already succeeded on that text, so this gives a value.
            if (!tableNumber.HasValue)
            {
                long tableNumberParsed = 0;

                if (long.TryParse(tableNumberStr, out tableNumberParsed))
                {
                    tableNumber = tableNumberParsed;
                }
            }

            // The cached entry is replaced with the number, the start and a restarted stopwatch,
            // so getTables and the insert paths see the new number for the next five minutes
            // without reloading.
            tableIdent = new SqlTableIdentifier(tableName, tableNumber, iniFidType);
            tableIdent.startTableNumber = startIndex;
            tableIdent.lockObj = new object();
            tableIdent.sw = new Stopwatch();
            tableIdent.sw.Start();

            lock (dbHandler.TableIdentList_lockObj)
            {
                ValneVo.ReplaceMatching(ref dbHandler.tableIdentList, tableIdent, SqlTableIdentifier.CompareTableName());
            }

            return suffix;
        }

        /// <summary>
        /// Builds "select &lt;columns&gt; from &lt;table&gt;&lt;suffix&gt;&lt;conditions&gt;" for
        /// each physical table of tableName and returns the results as wrappers. Without a
        /// tableNumber, and for any name but table_info, the tables come from getTables. With a
        /// tableNumber, or for table_info, a single wrapper is made. An empty name or a missing or
        /// not-ready column collection gives the default output.
        /// </summary>
        public static SqlQueryOutput createSelectStatement(string tableName, long? tableNumber, NORMETOAdmin.INI_FID_Types? tableInfoFid, bool? orderTablesDesc, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl)
        {
            SqlQueryOutput output = new SqlQueryOutput();

            if (string.IsNullOrEmpty(tableName) ||
                colColl == null ||
                !colColl.ready())
            {
                return output;
            }

            List<SqlTableWrapper> sqlWrapList = null;

            if (!tableNumber.HasValue && !tableName.Equals("table_info"))
            {
                sqlWrapList = getTables(tableName, tableInfoFid, dbLoc, externalDb);
            }
            else
            {
                if (!tableName.Equals("table_info") &&
                    ValneVo.SearchList_GetFirstMatching(tableName, tablesWithStartTableNumber_list, NORMETOString.CompareNormal()) != null)
                {
                    // The TableInfo for a listed name is loaded at most once per location,
                    // external database and name. The database read happens while this lock is
                    // held, so other threads wait for it.
                    lock (tableInfoWithStartTableNumber_list_lockObj)
                    {
                        TableInfo tableInfoFind = new TableInfo(dbLoc, externalDb, tableName);
                        TableInfo tableInfo = ValneVo.SearchList_GetFirstMatching(tableInfoFind, tableInfoWithStartTableNumber_list, TableInfo.CompareDbLocAndExternalDbAndTableName());

                        if (tableInfo == null)
                        {
                            tableInfo = tableInfoFind;
                            tableInfo.sqlSelect<TableInfo>();
                            ValneVo.InsertIntoSortedList(ref tableInfoWithStartTableNumber_list, tableInfo, TableInfo.CompareDbLocAndExternalDbAndTableName());
                        }

                        // A requested number below the stored start, for example 1 when the start
                        // is 3, returns with ignoreTables set and no statements.
                        if (tableInfo.startTableNumber.HasValue &&
                            tableNumber.Value < tableInfo.startTableNumber.Value &&
                            tableInfo.startTableNumber.HasValue)
                        {
                            output.ignoreTables = true;
                            return output;
                        }
                    }
                }

                sqlWrapList = new List<SqlTableWrapper>
                {
                    new SqlTableWrapper(tableNumber, tableName)
                };
            }

            foreach (SqlTableWrapper sqlWrap in sqlWrapList)
            {
                sqlWrap.sqlStatement = null;
                StringBuilder sb = new StringBuilder();
                sb.Append("select ");
                colColl.printSelectColumns(ref sb);
                sb.Append(" from ");
                // The suffix depends on tableInfoFid as well as on the wrapper's number.
                sb.Append(tableName + sqlWrap.getTableNumberStr(tableInfoFid));

                if (queryCondColl != null)
                {
                    queryCondColl.printConditions(ref sb, null, SqlActionType.Select);
                }

                sqlWrap.sqlStatement = sb.ToString();
            }

            // Results are sorted ascending by table number and reversed when orderTablesDesc is
            // true, so tables 0, 1 and 2 come back as 2, 1, 0.
            ValneVo.Sort(ref sqlWrapList, SqlTableWrapper.CompareTableNumber());

            if (orderTablesDesc.HasValue &&
                orderTablesDesc.Value)
            {
                ValneVo.reverse(sqlWrapList);
            }

            return new SqlQueryOutput(true, sqlWrapList);
        }

        /// <summary>
        /// Expands one query text, which names its tables without suffixes, into statements over
        /// numbered tables taken from tableIdentifierList. Identifiers flagged selecting go to the
        /// select list; the rest are query-only tables whose names are substituted as well.
        /// Unnumbered identifiers (except table_info) are expanded with getTableIdentifiers, and
        /// numbered ones are checked against start numbers. If no selecting table is left, the
        /// output has ignoreTables set.
        /// </summary>
        public static SqlQueryOutput createSelectStatement(List<SqlTableIdentifier> tableIdentifierList, bool? orderTablesDesc, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlColumnCollection colColl, string query)
        {
            SqlQueryOutput output = new SqlQueryOutput();

            if (!ValneVo.NotNullOrEmpty(tableIdentifierList) ||
                colColl == null ||
                !colColl.ready() ||
                string.IsNullOrEmpty(query))
            {
                return output;
            }

            List<SqlTableIdentifier> tableIdentListSelect = null;
            List<SqlTableIdentifier> tableIdentListQueryOnly = null;

            for (int index = 0; index < tableIdentifierList.Count; index++)
            {
                SqlTableIdentifier currIdent = tableIdentifierList[index];

                if (!currIdent.tableNumber.HasValue &&
                    !currIdent.tableName.Equals("table_info"))
                {
                    List<SqlTableIdentifier> currTableIdentList = getTableIdentifiers(currIdent.tableName, currIdent.selecting, currIdent.tableInfoFid, dbLoc, externalDb);

                    if (currIdent.selecting)
                    {
                        ValneVo.InsertListIntoSortedList(ref tableIdentListSelect, currTableIdentList, SqlTableIdentifier.CompareTableNameAndNumber(), false);
                    }
                    else
                    {
                        ValneVo.InsertListIntoSortedList(ref tableIdentListQueryOnly, currTableIdentList, SqlTableIdentifier.CompareTableNameAndNumber(), false);
                    }
                }
                else
                {
                    if (!currIdent.tableName.Equals("table_info") &&
                        ValneVo.SearchList_GetFirstMatching(currIdent.tableName, tablesWithStartTableNumber_list, NORMETOString.CompareNormal()) != null)
                    {
                        lock (tableInfoWithStartTableNumber_list_lockObj)
                        {
                            TableInfo tableInfoFind = new TableInfo(dbLoc, externalDb, currIdent.tableName);
                            TableInfo tableInfo = ValneVo.SearchList_GetFirstMatching(tableInfoFind, tableInfoWithStartTableNumber_list, TableInfo.CompareDbLocAndExternalDbAndTableName());

                            if (tableInfo == null)
                            {
                                tableInfo = tableInfoFind;
                                tableInfo.sqlSelect<TableInfo>();
                                ValneVo.InsertIntoSortedList(ref tableInfoWithStartTableNumber_list, tableInfo, TableInfo.CompareDbLocAndExternalDbAndTableName());
                            }

                            // A numbered identifier below the stored start number for its name is
                            // skipped without notice. This matches the ignoreTables case of the
                            // single-table overload.
                            if (tableInfo.startTableNumber.HasValue &&
                                currIdent.tableNumber.Value < tableInfo.startTableNumber.Value)
                            {
                                continue;
                            }
                        }
                    }

                    SqlTableIdentifier currTableIdent = new SqlTableIdentifier(currIdent.tableName, currIdent.tableNumber, currIdent.selecting);

                    if (currIdent.selecting)
                    {
                        ValneVo.InsertIntoSortedList(ref tableIdentListSelect, currTableIdent, SqlTableIdentifier.CompareTableNameAndNumber());
                    }
                    else
                    {
                        ValneVo.InsertIntoSortedList(ref tableIdentListQueryOnly, currTableIdent, SqlTableIdentifier.CompareTableNameAndNumber());
                    }
                }
            }

            if (!ValneVo.NotNullOrEmpty(tableIdentListSelect))
            {
                output.ignoreTables = true;
                return output;
            }

            // The unique name lists set the recursion levels: createSelectStatement2 handles one
            // selecting name per level, and createSelectStatement3 one query-only name per level.
            List<string> uniqueTableNameList_select = SqlTableIdentifier.getUniqueTableNameList(tableIdentListSelect);
            List<string> uniqueTableNameList_queryOnly = SqlTableIdentifier.getUniqueTableNameList(tableIdentListQueryOnly);
            List<SqlTableWrapper> tableWrapList = null;

            SqlTableWrapper tableWrap = new SqlTableWrapper();
            tableWrap.sqlStatement = query;

            createSelectStatement2(tableWrap, tableIdentListSelect, uniqueTableNameList_select, 0, tableIdentListQueryOnly, uniqueTableNameList_queryOnly, ref tableWrapList);
            ValneVo.Sort(ref tableWrapList, SqlTableWrapper.CompareTableNumber());

            if (orderTablesDesc.HasValue &&
                orderTablesDesc.Value)
            {
                ValneVo.reverse(tableWrapList);
            }

            return new SqlQueryOutput(true, tableWrapList);
        }

        /// <summary>
        /// Substitutes numbered table names into the query text recursively, one unique selecting
        /// name per level. The wrapper is cloned before each substitution so that branches do not
        /// share text, and after the last selecting name the wrapper goes to
        /// createSelectStatement3. Empty inputs, or a name without identifiers, throw a plain
        /// exception.
        /// </summary>
        private static void createSelectStatement2(SqlTableWrapper tableWrap, List<SqlTableIdentifier> tableIdentList_select, List<string> uniqueTableNameList_select, int uniqueTableNameList_select_currIndex, List<SqlTableIdentifier> tableIdentList_queryOnly, List<string> uniqueTableNameList_queryOnly, ref List<SqlTableWrapper> tableWrapList)
        {
            if (tableWrap == null ||
                !ValneVo.NotNullOrEmpty(tableIdentList_select) ||
                !ValneVo.NotNullOrEmpty(uniqueTableNameList_select))
            {
                throw new Exception();
            }

            if (uniqueTableNameList_select_currIndex >= uniqueTableNameList_select.Count)
            {
                return;
            }

            string currUniqueTableName = uniqueTableNameList_select[uniqueTableNameList_select_currIndex];
            SqlTableIdentifier findSqlTableIdent = new SqlTableIdentifier(currUniqueTableName);
            List<SqlTableIdentifier> sqlTableIdentList_select = ValneVo.SearchList_GetAllMatching(findSqlTableIdent, tableIdentList_select, SqlTableIdentifier.CompareTableName());

            if (!ValneVo.NotNullOrEmpty(sqlTableIdentList_select))
            {
                throw new Exception();
            }

            for (int currSqlTableIdentIndex = 0; currSqlTableIdentIndex < sqlTableIdentList_select.Count; currSqlTableIdentIndex++)
            {
                SqlTableIdentifier currSqlTableIdent = sqlTableIdentList_select[currSqlTableIdentIndex];
                tableWrap = tableWrap.clone();

                // string.Replace swaps every occurrence of the table name text, so the query
                // should contain the name only where the numbered name belongs. For an identifier
                // audit_log, every "audit_log" gets that identifier's suffix appended.
                tableWrap.sqlStatement = tableWrap.sqlStatement.Replace(currSqlTableIdent.tableName, currSqlTableIdent.tableName + currSqlTableIdent.getTableNumberStr());

                if (uniqueTableNameList_select_currIndex == uniqueTableNameList_select.Count - 1)
                {
                    createSelectStatement3(tableWrap, tableIdentList_queryOnly, uniqueTableNameList_queryOnly, 0, ref tableWrapList);
                    return;
                }
                
                createSelectStatement2(tableWrap, tableIdentList_select, uniqueTableNameList_select, uniqueTableNameList_select_currIndex + 1, tableIdentList_queryOnly, uniqueTableNameList_queryOnly, ref tableWrapList);
            }
        }

        /// <summary>
        /// Handles the query-only names in the same way and appends finished wrappers to
        /// tableWrapList. The identifier list and the unique name list must be both empty or both
        /// non-empty, or a plain exception is thrown. When both are empty, the wrapper is added as
        /// it is.
        /// </summary>
        private static void createSelectStatement3(SqlTableWrapper tableWrap, List<SqlTableIdentifier> tableIdentList_queryOnly, List<string> uniqueTableNameList_queryOnly, int uniqueTableNameList_queryOnly_currIndex, ref List<SqlTableWrapper> tableWrapList)
        {
            if (tableWrap == null ||
                ((ValneVo.NotNullOrEmpty(tableIdentList_queryOnly) && (!ValneVo.NotNullOrEmpty(uniqueTableNameList_queryOnly)))) ||
                ((!ValneVo.NotNullOrEmpty(tableIdentList_queryOnly)) && ValneVo.NotNullOrEmpty(uniqueTableNameList_queryOnly)))
            {
                throw new Exception();
            }

            if (!ValneVo.NotNullOrEmpty(tableIdentList_queryOnly) &&
                !ValneVo.NotNullOrEmpty(uniqueTableNameList_queryOnly))
            {
                ValneVo.Add(ref tableWrapList, tableWrap);
                return;
            }

            if (uniqueTableNameList_queryOnly_currIndex >= uniqueTableNameList_queryOnly.Count)
            {
                return;
            }

            string currUniqueTableName = uniqueTableNameList_queryOnly[uniqueTableNameList_queryOnly_currIndex];
            SqlTableIdentifier findSqlTableIdent = new SqlTableIdentifier(currUniqueTableName);
            List<SqlTableIdentifier> sqlTableIdentList_queryOnly = ValneVo.SearchList_GetAllMatching(findSqlTableIdent, tableIdentList_queryOnly, SqlTableIdentifier.CompareTableName());

            if (!ValneVo.NotNullOrEmpty(sqlTableIdentList_queryOnly))
            {
                throw new Exception();
            }

            for (int currSqlTableIdentIndex = 0; currSqlTableIdentIndex < sqlTableIdentList_queryOnly.Count; currSqlTableIdentIndex++)
            {
                SqlTableIdentifier currSqlTableIdent = sqlTableIdentList_queryOnly[currSqlTableIdentIndex];
                tableWrap = tableWrap.clone();

                tableWrap.sqlStatement = tableWrap.sqlStatement.Replace(currSqlTableIdent.tableName, currSqlTableIdent.tableName + currSqlTableIdent.getTableNumberStr());
                createSelectStatement3(tableWrap, tableIdentList_queryOnly, uniqueTableNameList_queryOnly, uniqueTableNameList_queryOnly_currIndex + 1, ref tableWrapList);

                if (uniqueTableNameList_queryOnly_currIndex == uniqueTableNameList_queryOnly.Count - 1)
                {
                    ValneVo.Add(ref tableWrapList, tableWrap);
                    return;
                }
            }
        }

        /// <summary>
        /// Fills a "[TABLE_NAME]" template for each physical table, replacing every placeholder
        /// with tableName plus the table's suffix. Wrappers supplied by the caller are reused and
        /// their sqlStatement is overwritten. Otherwise the wrappers come from getTables, or, for
        /// an explicit number or table_info, a single wrapper is made. A statement without the
        /// placeholder returns the default output.
        /// </summary>
        public static SqlQueryOutput tableWrapStatement(string tableName, long? tableNumber, NORMETOAdmin.INI_FID_Types? tableInfoFid, bool? orderTablesDesc, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, List<SqlTableWrapper> tableWrapList, string statement)
        {
            SqlQueryOutput output = new SqlQueryOutput();

            if (string.IsNullOrEmpty(tableName) ||
                string.IsNullOrEmpty(statement) ||
                !statement.Contains("[TABLE_NAME]"))
            {
                return output;
            }

            if (!ValneVo.NotNullOrEmpty(tableWrapList))
            {
                if (!tableNumber.HasValue && !tableName.Equals("table_info"))
                {
                    tableWrapList = getTables(tableName, tableInfoFid, dbLoc, externalDb);
                }
                else
                {
                    tableWrapList = new List<SqlTableWrapper>
                    {
                        new SqlTableWrapper(tableNumber, tableName)
                    };
                }
            }

            foreach (SqlTableWrapper sqlWrap in tableWrapList)
            {
                sqlWrap.sqlStatement = statement.Replace("[TABLE_NAME]", tableName + sqlWrap.getTableNumberStr(tableInfoFid));
            }

            ValneVo.Sort(ref tableWrapList, SqlTableWrapper.CompareTableNumber());

            if (orderTablesDesc.HasValue &&
                orderTablesDesc.Value)
            {
                ValneVo.reverse(tableWrapList);
            }

            return new SqlQueryOutput(true, tableWrapList);
        }

        /// <summary>
        /// Builds a single-row "insert into &lt;table&gt;&lt;suffix&gt; ..." statement. The table
        /// comes from the explicit tableNumber if one is given. Otherwise it comes from a clone of
        /// the cached identifier, unless forceRetrieveTableNumber is set or nothing is cached, in
        /// which case getTableNumber is called. Only the getTableNumber route checks the table size
        /// and can move to a new table, so cached inserts keep the cached number until the entry is
        /// replaced.
        /// </summary>
        public static SqlQueryOutput createInsertStatement(string tableName, long? tableNumber, NORMETOAdmin.INI_FID_Types? tableNumberFidType, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlQueryConditionCollection valueSetColl, bool forceRetrieveTableNumber)
        {
            SqlQueryOutput output = new SqlQueryOutput();

            if (string.IsNullOrEmpty(tableName) ||
                valueSetColl == null ||
                !valueSetColl.ready())
            {
                return output;
            }

            SqlTableIdentifier tableIdent = null;
            
            if (tableNumber.HasValue)
            {
                tableIdent = new SqlTableIdentifier(tableName, tableNumber, false);
            }
            else if (!forceRetrieveTableNumber)
            {
                DatabaseHandler dbHandler = getDbHandler(dbLoc, externalDb);
                SqlTableIdentifier tableIdentFind = new SqlTableIdentifier(tableName);
                SqlTableIdentifier tableIdentOriginal = null;

                lock (dbHandler.TableIdentList_lockObj)
                {
                    tableIdentOriginal = ValneVo.SearchList_GetFirstMatching(tableIdentFind, dbHandler.tableIdentList, SqlTableIdentifier.CompareTableName());
                }

                if (tableIdentOriginal != null)
                {
                    // The clone is taken under the entry's lock, so its number and suffix are read
                    // together while other threads may be refreshing the entry.
                    lock (tableIdentOriginal.lockObj)
                    {
                        tableIdent = (SqlTableIdentifier)tableIdentOriginal.Clone();
                    }
                }
            }

            string tableNumberStr = null;

            if (forceRetrieveTableNumber ||
                tableIdent == null)
            {
                tableNumberStr = getTableNumber(tableName, tableNumberFidType, dbLoc, externalDb, out tableNumber);
            }
            else
            {
                tableNumber = tableIdent.tableNumber;
                tableNumberStr = tableIdent.getTableNumberStr();
            }

            // A missing suffix or number ends the call with a plain exception instead of building
            // a statement against an unknown table.
            if (tableNumberStr == null ||
                !tableNumber.HasValue)
            {
                throw new Exception();
            }

            // output.tableNumber reports which physical table the statement targets.
            output.tableNumber = tableNumber;

            string tableWithNumber = tableName + tableNumberStr;
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into ").Append(tableWithNumber).Append(" ");
            valueSetColl.printConditions(ref sb, null, SqlActionType.Insert);

            output.success = true;
            output.tableWrapList = new List<SqlTableWrapper>
            {
                new SqlTableWrapper(output.tableNumber, tableName, sb.ToString())
            };

            return output;
        }

        /// <summary>
        /// Builds a multi-row insert from valueSetCollArr, starting at startIndex, and packs rows
        /// until the UTF-8 size of the text would reach the handler's maximum allowed packet size.
        /// Without onDuplicateKeyUpdateCondColl, one "insert [delayed] into" header is followed by
        /// the value rows. With it, each row becomes its own full "insert ... on duplicate key
        /// update ...;" statement. When the size test stops the loop, endIndex is set to the first
        /// index left out, so the caller can continue from there.
        /// </summary>
        public static SqlQueryOutput createInsertStatement(string tableName, long? tableNumber, NORMETOAdmin.INI_FID_Types? tableNumberFidType, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlQueryConditionCollection[] valueSetCollArr, bool forceRetrieveTableNumber, bool delayed, int startIndex, out int? endIndex, SqlQueryConditionCollection onDuplicateKeyUpdateCondColl = null)
        {
            endIndex = null;
            SqlQueryOutput output = new SqlQueryOutput();

            if (string.IsNullOrEmpty(tableName) ||
                !NORMETOArray.NotNullOrEmpty(valueSetCollArr))
            {
                return output;
            }

            // Every collection from startIndex to the end must be non-null and ready. A single bad
            // entry returns the default output before any table lookup.
            for (int index = startIndex; index < NORMETOArray.getLength(valueSetCollArr, true); index++)
            {
                if (valueSetCollArr[index] == null ||
                    !valueSetCollArr[index].ready())
                {
                    return output;
                }
            }

            SqlTableIdentifier tableIdent = null;
            DatabaseHandler dbHandler = null;

            if (tableNumber.HasValue)
            {
                tableIdent = new SqlTableIdentifier(tableName, tableNumber, false);
            }
            else if (!forceRetrieveTableNumber)
            {
                if (dbHandler == null)
                {
                    dbHandler = getDbHandler(dbLoc, externalDb);
                }

                SqlTableIdentifier tableIdentFind = new SqlTableIdentifier(tableName);
                SqlTableIdentifier tableIdentOriginal = null;

                lock (dbHandler.TableIdentList_lockObj)
                {
                    tableIdentOriginal = ValneVo.SearchList_GetFirstMatching(tableIdentFind, dbHandler.tableIdentList, SqlTableIdentifier.CompareTableName());
                }

                if (tableIdentOriginal != null)
                {
                    lock (tableIdentOriginal.lockObj)
                    {
                        tableIdent = (SqlTableIdentifier)tableIdentOriginal.Clone();
                    }
                }
            }
            
            string tableNumberStr = null;

            if (forceRetrieveTableNumber ||
                tableIdent == null)
            {
                tableNumberStr = getTableNumber(tableName, tableNumberFidType, dbLoc, externalDb, out tableNumber);
            }
            else
            {
                tableNumber = tableIdent.tableNumber;
                tableNumberStr = tableIdent.getTableNumberStr();
            }

            if (tableNumberStr == null ||
                !tableNumber.HasValue)
            {
                throw new Exception();
            }

            if (dbHandler == null)
            {
                dbHandler = getDbHandler(dbLoc, externalDb);
            }

            // The packet limit is read from the same handler that serves the table lookup for this
            // location and external database.
            long maxPacketSizeInBytes = dbHandler.getMaxAllowedPacketSizeInBytes();

            output.tableNumber = tableNumber;
            string tableWithNumber = tableName + tableNumberStr;
            StringBuilder sb = new StringBuilder();

            // In plain mode the shared header is written once here and is not counted in the
            // running size.
            if (onDuplicateKeyUpdateCondColl == null)
            {
                sb.Append("insert ");

                if (delayed)
                {
                    sb.Append("delayed ");
                }

                sb.Append("into ").Append(tableWithNumber).Append(" ");
            }
            
            int combinedStatementSizeInBytes = 0;
            int? valuesIndex = 0;

            for (int index = startIndex; index < NORMETOArray.getLength(valueSetCollArr, true); index++)
            {
                if (combinedStatementSizeInBytes >= maxPacketSizeInBytes)
                {
                    break;
                }

                SqlQueryConditionCollection valueSetColl = valueSetCollArr[index];
                StringBuilder sbByteCount = new StringBuilder();

                // Measuring works on a copy of valuesIndex in a scratch builder, so the real
                // counter advances only when the row is appended below.
                int? valuesIndexByteSafe = new int?(valuesIndex.Value);

                if(onDuplicateKeyUpdateCondColl != null)
                {
                    sbByteCount.Append("insert ");

                    if (delayed)
                    {
                        sbByteCount.Append("delayed ");
                    }

                    sbByteCount.Append("into ").Append(tableWithNumber).Append(" ");
                }

                // The header flag passed to printConditions is true only for the first row in
                // plain mode. In on-duplicate mode it is true for every row, because each row is a
                // separate statement.
                valueSetColl.printConditions(ref sbByteCount, null, SqlActionType.Insert, ref valuesIndexByteSafe, null, index == startIndex || onDuplicateKeyUpdateCondColl != null, true);

                if (onDuplicateKeyUpdateCondColl != null)
                {
                    sbByteCount.Append("on duplicate key update ");
                    onDuplicateKeyUpdateCondColl.printConditions(ref sbByteCount, null, SqlActionType.Update);
                    sbByteCount.Append(";");
                }

                int currStatementSize = Encoding.UTF8.GetByteCount(sbByteCount.ToString());

                // A row that would bring the total to the limit or beyond is left out, but this
                // test does not hold back the first row. Example with a limit of 1000 and rows of
                // 400, 400 and 300 bytes: totals 400 and 800 are kept, 1100 stops the loop, and
                // endIndex is startIndex + 2.
                if ((combinedStatementSizeInBytes + currStatementSize) >= maxPacketSizeInBytes &&
                    index > startIndex)
                {
                    endIndex = new int?(index);
                    break;
                }

                combinedStatementSizeInBytes += currStatementSize;

                if (onDuplicateKeyUpdateCondColl != null)
                {
                    sb.Append("insert ");

                    if (delayed)
                    {
                        sb.Append("delayed ");
                    }

                    sb.Append("into ").Append(tableWithNumber).Append(" ");
                }

                valueSetColl.printConditions(ref sb, null, SqlActionType.Insert, ref valuesIndex, null, index == startIndex || onDuplicateKeyUpdateCondColl != null, false);

                if (onDuplicateKeyUpdateCondColl != null)
                {
                    sb.Append(" on duplicate key update ");
                    onDuplicateKeyUpdateCondColl.printConditions(ref sb, null, SqlActionType.Update);
                    sb.Append(";");
                }
            }

            output.success = true;
            output.tableWrapList = new List<SqlTableWrapper>
            {
                new SqlTableWrapper(output.tableNumber, tableName, sb.ToString())
            };

            return output;
        }

        /// <summary>
        /// Builds one "update &lt;table&gt;&lt;suffix&gt; set &lt;values&gt; &lt;conditions&gt;"
        /// statement for a single physical table. Unlike the select builders it does no table
        /// lookup, so the caller supplies tableNumber, and the suffix also depends on
        /// tableNumberFidType. Null or not-ready collections return the default output.
        /// </summary>
        public static SqlQueryOutput createUpdateStatement(string tableName, long? tableNumber, NORMETOAdmin.INI_FID_Types? tableNumberFidType, SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection queryCondColl)
        {
            SqlQueryOutput output = new SqlQueryOutput();

            if (string.IsNullOrEmpty(tableName) ||
                valueSetColl == null ||
                queryCondColl == null)
            {
                return output;
            }

            if (!valueSetColl.ready() ||
                !queryCondColl.ready())
            {
                return output;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("update ");
            sb.Append(tableName + SqlTableWrapper.getTableNumberStr(tableNumberFidType, tableNumber));

            // The conditions are sorted on a copy, so the collection's own list keeps its order
            // for the printConditions call below.
            List<SqlQueryCondition> sqlCondWrapListCopy = ValneVo.getNewList(queryCondColl.condWrapList);
            ValneVo.Sort(ref sqlCondWrapListCopy, SqlQueryCondition.CompareType());

            SqlQueryCondition findSqlCondWrap = new SqlQueryCondition();
            findSqlCondWrap.paramType = SqlQueryCondition.ParameterType.Limit;
            List<SqlQueryCondition> limitList = ValneVo.SearchList_GetAllMatching(findSqlCondWrap, sqlCondWrapListCopy, SqlQueryCondition.CompareType());
            ValneVo.Sort(ref limitList, SqlQueryCondition.CompareIndex());

            if (ValneVo.NotNullOrEmpty(limitList))
            {
                for (int index = 0; index < limitList.Count; index++)
                {
                    SqlQueryCondition limitSqlCondWrap = limitList[index];

                    if (limitSqlCondWrap.paramType.Equals(SqlQueryCondition.ParameterType.UseIndex) ||
                        limitSqlCondWrap.paramType.Equals(SqlQueryCondition.ParameterType.ForceIndex))
                    {
                        sb.Append(" ");
                        sb.Append(MeldeVo.GetEnumDescription(limitSqlCondWrap.paramType));
                        sb.Append(" (");
                        sb.Append(limitSqlCondWrap.value.ToString());
                        sb.Append(")");
                    }
                }
            }

            sb.Append(" set ");
            valueSetColl.printConditions(ref sb, null, SqlActionType.Update);
            // The query conditions are printed for Update with Select as the second action type,
            // the same pairing createDeleteStatement uses with Delete.
            queryCondColl.printConditions(ref sb, SqlActionType.Update, SqlActionType.Select);

            output.success = true;
            output.tableWrapList = new List<SqlTableWrapper>
            {
                new SqlTableWrapper(tableNumber, tableName, sb.ToString())
            };

            return output;
        }

        /// <summary>
        /// Builds "delete from &lt;table&gt;&lt;suffix&gt; &lt;conditions&gt;" for one physical
        /// table. It uses the same input checks and table-number handling as createUpdateStatement,
        /// but has no value collection.
        /// </summary>
        public static SqlQueryOutput createDeleteStatement(string tableName, long? tableNumber, NORMETOAdmin.INI_FID_Types? tableNumberFidType, SqlQueryConditionCollection queryCondColl)
        {
            SqlQueryOutput output = new SqlQueryOutput();

            if (string.IsNullOrEmpty(tableName) ||
                queryCondColl == null)
            {
                return output;
            }

            if (!queryCondColl.ready())
            {
                return output;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("delete from ");
            sb.Append(tableName + SqlTableWrapper.getTableNumberStr(tableNumberFidType, tableNumber));
            queryCondColl.printConditions(ref sb, SqlActionType.Delete, SqlActionType.Select);

            output.success = true;
            output.tableWrapList = new List<SqlTableWrapper>
            {
                new SqlTableWrapper(tableNumber, tableName, sb.ToString())
            };

            return output;
        }

        /// <summary>
        /// The shorter overloads fill in Local, no external database, no column or condition
        /// collections, ascending table order and no limit. Where no ThreadWrapper is given, none
        /// is passed, so the run cannot be cancelled.
        /// </summary>
        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, SqlActionType sqlActionType, List<SqlTableWrapper> sqlWrapList)
        {
            return runStatment(auditLog, admin, RensaFen.DatabaseLocation.Local, null, sqlActionType, null, null, sqlWrapList, null);
        }

        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, SqlActionType sqlActionType, List<SqlTableWrapper> sqlWrapList, normeto.opti.utilities.ThreadWrapper bwWrap)
        {
            return runStatment(auditLog, admin, RensaFen.DatabaseLocation.Local, null, sqlActionType, null, null, sqlWrapList, bwWrap);
        }

        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlActionType sqlActionType, List<SqlTableWrapper> sqlWrapList)
        {
            return runStatment(auditLog, admin, dbLoc, externalDb, sqlActionType, null, null, sqlWrapList, null);
        }

        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlActionType sqlActionType, List<SqlTableWrapper> sqlWrapList, normeto.opti.utilities.ThreadWrapper bwWrap)
        {
            return runStatment(auditLog, admin, dbLoc, externalDb, sqlActionType, null, null, sqlWrapList, bwWrap);
        }

        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, SqlActionType sqlActionType, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, List<SqlTableWrapper> sqlWrapList)
        {
            return runStatment(auditLog, admin, RensaFen.DatabaseLocation.Local, null, sqlActionType, colColl, queryCondColl, sqlWrapList, null);
        }

        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, SqlActionType sqlActionType, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, List<SqlTableWrapper> sqlWrapList, normeto.opti.utilities.ThreadWrapper bwWrap)
        {
            return runStatment(auditLog, admin, RensaFen.DatabaseLocation.Local, null, sqlActionType, colColl, queryCondColl, sqlWrapList, bwWrap);
        }

        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlActionType sqlActionType, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, List<SqlTableWrapper> sqlWrapList)
        {
            return runStatment(auditLog, admin, dbLoc, externalDb, sqlActionType, colColl, queryCondColl, sqlWrapList, false, null, null);
        }

        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlActionType sqlActionType, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, List<SqlTableWrapper> sqlWrapList, normeto.opti.utilities.ThreadWrapper bwWrap)
        {
            return runStatment(auditLog, admin, dbLoc, externalDb, sqlActionType, colColl, queryCondColl, sqlWrapList, false, null, bwWrap);
        }

        /// <summary>
        /// Executes the prepared wrappers in table-number order and merges their results. Selects
        /// fill output.rowValColl; other action types sum the positive row counts from runUpdate.
        /// Success means a ready row collection or at least one affected row, so an update that
        /// matches no rows reports failure. A positive limit caps the total rows across all tables,
        /// and the ThreadWrapper is checked after each table so the run can stop early.
        /// </summary>
        public static SqlQueryOutput runStatment(AuditLog_RecordAction auditLog, NORMETOAdmin admin, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, SqlActionType sqlActionType, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, List<SqlTableWrapper> sqlWrapList, bool tablesDesc, int? limit, normeto.opti.utilities.ThreadWrapper bwWrap)
        {
            bool? auditLogIsEnabled = null;
            SqlQueryOutput output = new SqlQueryOutput();
            // The caller's list is copied before sorting, so its order does not change. The
            // wrappers themselves are shared, and a select can rewrite their sqlStatement and
            // rowValColl.
            List<SqlTableWrapper> sqlWrapListClone = ValneVo.getNewList(sqlWrapList);
            ValneVo.Sort(ref sqlWrapListClone, SqlTableWrapper.CompareTableNumber(), tablesDesc);

            try
            {
                if (admin == null ||
                    !ValneVo.NotNullOrEmpty(sqlWrapListClone))
                {
                    return output;
                }

                bool useCbean = shouldUseCbean(dbLoc, externalDb);

                // In the cbean path, every statement of this call runs through the object fetched
                // by admin.getCbean(false) against externalDb, and no audit entries are created.
                if (useCbean)
                {
                    cbean = admin.getCbean(false);
                }

                if (sqlActionType.Equals(SqlActionType.Select))
                {
                    output.rowValColl = new RowValueCollection();
                }

                int counter = 0;
                int? currLimit = null;

                if (limit.HasValue && limit.Value > 0)
                {
                    currLimit = new int?(limit.Value);
                }

                foreach (SqlTableWrapper sqlWrap in sqlWrapListClone)
                {
                    if (string.IsNullOrEmpty(sqlWrap.sqlStatement))
                    {
                        continue;
                    }

                    if (auditLog != null &&
                        !useCbean)
                    {
                        // Whether audit logging is enabled is asked at most once per call, and the
                        // answer is reused for the write-out after the loop.
                        if (!auditLogIsEnabled.HasValue)
                        {
                            auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
                        }

                        if (auditLogIsEnabled.Value)
                        {
                            AuditLog_RecordAction auditLogCopy = new AuditLog_RecordAction();
                            auditLogCopy.Copy(auditLog, false, true);
                            // The copy records the wrapper's table, with a null or negative number
                            // stored as 0 (for example, -1 becomes 0), plus the exact statement
                            // text.
                            auditLogCopy.tableNumber = (sqlWrap.tableNumber.HasValue && sqlWrap.tableNumber.Value > -1 ? sqlWrap.tableNumber.Value : 0);
                            auditLogCopy.tableName = sqlWrap.tableName;
                            auditLogCopy.sqlCommand = sqlWrap.sqlStatement;
                            ValneVo.Add(ref output.auditLogList, auditLogCopy);
                        }
                    }

                    if (sqlActionType.Equals(SqlActionType.Select))
                    {
                        // A missing or not-ready column collection ends a select early and returns
                        // the output before success is computed.
                        if (colColl == null ||
                            !colColl.ready())
                        {
                            return output;
                        }

                        // Example with a limit of 100: the first table's statement gets
                        // [LIMIT_VALUE] 100. If it returns 60 rows, the next gets 40, and after
                        // another 40 rows the loop stops. A statement without the placeholder runs
                        // as written, but its rows still count toward the limit.
                        if (currLimit.HasValue &&
                            currLimit.Value > 0 &&
                            sqlWrap.sqlStatement.Contains("[LIMIT_VALUE]"))
                        {
                            sqlWrap.sqlStatement = sqlWrap.sqlStatement.Replace("[LIMIT_VALUE]", currLimit.Value.ToString());
                        }

                        DataTable runQueryDt = null;

                        if (!useCbean)
                        {
                            runQueryDt = admin.runQuery_GetDataTable(sqlWrap.sqlStatement);
                        }
                        else
                        {
                            runQueryDt = cbean.runQuery_GetDataTable(sqlWrap.sqlStatement, externalDb.Value);
                        }

                        sqlWrap.rowValColl = DatabaseReader.getRowValueCollectionFromDataTable(runQueryDt, colColl, sqlWrap.tableNumber, output.rowValColl);
                        int currCount = 0;

                        if (sqlWrap != null &&
                            sqlWrap.rowValColl != null)
                        {
                            currCount = ValneVo.getCount(sqlWrap.rowValColl.rowValueList);
                            counter += currCount;
                        }

                        if (currLimit.HasValue &&
                            currLimit.Value > 0 &&
                            (currCount > 0))
                        {
                            currLimit = new int?(currLimit.Value - currCount);
                        }

                        if ((limit.HasValue && limit.Value > 0 && counter >= limit.Value) ||
                            (currLimit.HasValue && currLimit.Value <= 0))
                        {
                            break;
                        }
                    }
                    else
                    {
                        int currRowsAffected = 0;

                        if (!useCbean)
                        {
                            bool newIdentityVals = false;
                            string newIdentities = null;
                            currRowsAffected = admin.runUpdate(sqlWrap.sqlStatement, queryCondColl, out newIdentityVals, out newIdentities);
                        }
                        else
                        {
                            currRowsAffected = cbean.runUpdate(sqlWrap.sqlStatement, queryCondColl, externalDb.Value);
                        }

                        // Zero or negative counts from runUpdate are not added.
                        if (currRowsAffected > 0)
                        {
                            output.rowsAffected += currRowsAffected;
                        }
                    }

                    // Cancellation is checked only after each statement, so the statement in
                    // progress finishes first.
                    if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
                    {
                        break;
                    }
                }

                if (sqlActionType.Equals(SqlActionType.Select))
                {
                    output.success = output.rowValColl.ready();
                }
                else
                {
                    output.success = output.rowsAffected > 0;
                }

                // Audit entries are written through AuditLog_RecordAction.add for every action
                // type except Insert; Insert leaves them in output.auditLogList unwritten. For a
                // successful select, the add results are also returned in alAddWrapList.
                if (!sqlActionType.Equals(SqlActionType.Insert))
                {
                    if (ValneVo.NotNullOrEmpty(output.auditLogList))
                    {
                        if (!auditLogIsEnabled.HasValue)
                        {
                            auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
                        }

                        if (auditLogIsEnabled.Value)
                        {
                            foreach (AuditLog_RecordAction auditEntry in output.auditLogList)
                            {
                                AuditLog_RecordAction.AddWrapper alAddWrap = AuditLog_RecordAction.add(auditEntry);

                                if (sqlActionType.Equals(SqlActionType.Select) &&
                                    output.success)
                                {
                                    ValneVo.Add(ref output.alAddWrapList, alAddWrap);
                                }
                            }
                        }
                    }
                }

                return output;
            }
            catch (Exception ex)
            {
                // Only a MySqlException from either connector is handled here: it is wrapped in
                // the matching DatabaseException type and rethrown only if ShouldThrowException
                // says so. Otherwise the partly filled output is returned. Every other exception
                // is rethrown.
                NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr() + "Exception caught");
                DatabaseException dbEx = null;

                if (ex is MySql.Data.MySqlClient.MySqlException)
                {
                    dbEx = new DatabaseExceptionMysql((MySql.Data.MySqlClient.MySqlException)ex);
                }
                else if (ex is MySql.Data687.MySqlClient.MySqlException)
                {
                    dbEx = new DatabaseExceptionMysql687((MySql.Data687.MySqlClient.MySqlException)ex);
                }
                else
                {
                    throw ex;
                }

                if (dbEx != null)
                {
                    if (dbEx.ShouldThrowException())
                    {
                        throw ex;
                    }
                }
                else
                {
                    throw ex;
                }

                return output;
            }
        }
    }
}
