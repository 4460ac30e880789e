/*
 * Applies one-time database corrections on startup and records what has been done. attempt reads a
 * sync object from the shared INI data, claims ownership by raising a token and writing it back,
 * then re-reads the data to confirm the claim before it starts perform as an async task. perform
 * loads the stored DatabaseCorrectionData, runs performCorrection, and writes back both the data
 * and a released sync object. performCorrection compares each entry of
 * DatabaseCorrectionCollection with the stored versions and runs performCorrection_single only for
 * corrections whose stored version is behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using normeto.libs.Sync;
using normeto.opti.utilities;


namespace normeto.libs.DatabaseCorrection
{
    public class DatabaseCorrection_Task : NORMETOTask
    {
        #region types

        /// <summary>
        /// Carries the task kind and, for Perform, the sync object that attempt confirmed ownership
        /// of.
        /// </summary>
        public class TaskData : NORMETOTaskData
        {
            private TaskType task;
            private DatabaseCorrectionDataSyncObj syncObj;

            #region properties

            public TaskType TaskProp
            {
                get { return task; }
            }

            public DatabaseCorrectionDataSyncObj SyncObj
            {
                get { return syncObj; }
            }

            #endregion

            #region constructors and destructors

            /// <summary>
            /// Used when no sync object is needed. It runs synchronously.
            /// </summary>
            public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task)
                : base(taskAction, taskCompleted, null, false)
            {
                this.task = task;

                //set defaults
                async = false;
            }

            /// <summary>
            /// attempt uses this overload to start perform asynchronously, with the re-read sync
            /// object.
            /// </summary>
            public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, bool async, DatabaseCorrectionDataSyncObj syncObj)
                : base(taskAction, taskCompleted, null, false)
            {
                this.task = task;
                this.async = async;
                this.syncObj = syncObj;
            }

            #endregion
        }

        /// <summary>
        /// this XML class will be stored in folkuas and used to sync updates
        /// </summary>
        [Serializable]
        [XmlRoot("dcso")]
        [XmlType("dcso")]
        public class DatabaseCorrectionDataSyncObj : SyncObject
        {
            /// <summary>
            /// Asks the sync logic to consider this job on every application startup.
            /// </summary>
            [XmlIgnore]
            public override IntervalType PerformIntervalTypeProp
            {
                get { return IntervalType.EveryStartup; }
            }

            #region constructors and destructors

            public DatabaseCorrectionDataSyncObj()
            {

            }

            #endregion
        }

        public enum TaskType
        {
            Attempt,
            Perform
        }

        #endregion

        public DatabaseCorrection_Task()
        {

        }

        /// <summary>
        /// Throws if data is null or not a TaskData. Otherwise the only result is possibly starting
        /// perform.
        /// </summary>
        public static void attempt(NORMETOTaskData data)
        {
            // check for data
            if (data == null)
                throw new Exception();

            // check type
            if (!(data is TaskData))
                throw new Exception();


            TaskData td = (TaskData)data;

            DatabaseCorrectionDataSyncObj syncObj = null;
            string hostname = NORMETOAdmin.getHostName();
            long ownershipToken = 0;

            // get sync object from folkuas
            // check if it's complete or an update is timed out and should run

            string strSyncObj = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.DatabaseCorrectionDataSync);
            syncObj = NORMETOAdmin.XmlDeserializeFromString<DatabaseCorrectionDataSyncObj>(strSyncObj);

            bool needToCorrectDatabase = false;
            // If there is no stored sync object, or it cannot be deserialized, the correction is
            // treated as needed.
            if (syncObj == null)
            {
                syncObj = new DatabaseCorrectionDataSyncObj();
                needToCorrectDatabase = true;
            }
            else
                needToCorrectDatabase = syncObj.shouldRunUpdate(NORMETOAdmin.Admin.getWStime());

            // if so, write my host to the file. my host is the client that wants to run the update
            // give my self ownership by incrementing the ownership token, which is what the server uses to determine that I am the client running the update
            if (needToCorrectDatabase)
            {
                syncObj.hostName = hostname;
                syncObj.ownershipTaken = true;
                syncObj.lastUpdate = null;
                syncObj.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                // Example: if the stored token is 4, this client writes 5 along with its hostname.
                // It then keeps 5 in ownershipToken for the check after re-reading.
                syncObj.ownershipToken++;
                syncObj.complete = false;

                ownershipToken = syncObj.ownershipToken;

                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.DatabaseCorrectionDataSync, NORMETOAdmin.XmlSerializeToString(syncObj));


                // read the file again, check the ownership token to see if it matches how we incremented the ownership token
                // we do this because many clients may read the file at the same time, try to write to it at the same time


                // if the ownership token matches, we know i have ownership and can run the update
                strSyncObj = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.DatabaseCorrectionDataSync);
                syncObj = NORMETOAdmin.XmlDeserializeFromString<DatabaseCorrectionDataSyncObj>(strSyncObj);

                // If the re-read fails, needToCorrectDatabase keeps its true value, but the next
                // check also requires syncObj to be non-null, so nothing runs.
                if (syncObj != null)
                    needToCorrectDatabase = syncObj.shouldRunUpdate2(hostname, true, ownershipToken);

                if (needToCorrectDatabase && syncObj != null)
                {
                    DatabaseCorrection_Task task = new DatabaseCorrection_Task();
                    // The sync object passed along is the freshly re-read one, so perform updates
                    // and writes back the state that was just confirmed.
                    TaskData td2 = new TaskData(perform, null, TaskType.Perform, true, syncObj);
                    task.runTask(td2);
                }
            }
        }


        /// <summary>
        /// Throws on missing or wrong-typed data. Without a sync object it does nothing and writes
        /// nothing.
        /// </summary>
        public static void perform(NORMETOTaskData data)
        {
            // check for data
            if (data == null)
                throw new Exception();

            // check type
            if (!(data is TaskData))
                throw new Exception();


            TaskData td = (TaskData)data;

            if (td.SyncObj == null)
                return;

            // If the stored correction data is missing or cannot be read, it starts empty, so
            // every registered correction is compared against version 0.
            string strCorData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.DatabaseCorrectionData);
            DatabaseCorrectionData corData = NORMETOAdmin.XmlDeserializeFromString<DatabaseCorrectionData>(strCorData);

            if (corData == null)
                corData = new DatabaseCorrectionData();


            bool completedSuccessfully = performCorrection(ref corData);

            // On failure the completion and status times are cleared and complete is set to false,
            // which leaves the job for a later startup to decide on through shouldRunUpdate.
            if (!completedSuccessfully)
            {
                td.SyncObj.lastUpdate = null;
                td.SyncObj.lastStatusUpdate = null;
                td.SyncObj.complete = false;
            }
            else
            {
                td.SyncObj.lastUpdate = NORMETOAdmin.Admin.getWStime();
                td.SyncObj.complete = true;
            }
            
            // Ownership is released whether or not the correction succeeded.
            td.SyncObj.hostName = string.Empty;
            td.SyncObj.ownershipTaken = false;

            // The correction data is written before the sync object, so the versions reached are
            // already stored when the job is marked complete.
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.DatabaseCorrectionData, NORMETOAdmin.XmlSerializeToString(corData));
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.DatabaseCorrectionDataSync, NORMETOAdmin.XmlSerializeToString(td.SyncObj));
        }


        /// <summary>
        /// Returns true when nothing failed, including when there are no registered corrections.
        /// Returns false if any single correction failed. A failed correction keeps its old stored
        /// version and is tried again on a later run.
        /// </summary>
        public static bool performCorrection(ref DatabaseCorrectionData data)
        {
            if (data == null)
                data = new DatabaseCorrectionData();

            List<DatabaseCorrectionValue_XmlSerializable> corList = DatabaseCorrectionCollection.List();
            if (!ValneVo.NotNullOrEmpty(corList))
                return true;

            bool performedAnyCorrectionSuccessfully = false;

            foreach (DatabaseCorrectionValue_XmlSerializable corValue in corList)
            {
                // Finds the stored entry of the same type, with the version ignored by the
                // comparer. If none is found, version 0 is used.
                DatabaseCorrectionValue_XmlSerializable xmlValue = ValneVo.SearchList_GetFirstMatching(corValue, data.list, DatabaseCorrectionValue_XmlSerializable.CompareCorrectionType());
                if(xmlValue == null)
                    xmlValue = new DatabaseCorrectionValue_XmlSerializable(corValue.correctionType, 0);

                if (xmlValue.correctionVersionNumber >= corValue.correctionVersionNumber)//must use greater than or equal to, because the above default value is zero if none exists in the xml
                    continue;

                // The flag is set when a correction fails, and the method returns its negation at
                // the end.
                bool correctedSuccessfully = performCorrection_single(xmlValue);
                if (!correctedSuccessfully)
                {
                    performedAnyCorrectionSuccessfully = true;
                    continue;
                }


                // Example: registered version 1, nothing stored. 0 < 1, so the correction runs,
                // and on success 1 is stored, so the next run skips it because 1 >= 1.
                xmlValue.correctionVersionNumber = corValue.correctionVersionNumber;
                ValneVo.ReplaceMatching(ref data.list, xmlValue, DatabaseCorrectionValue_XmlSerializable.CompareCorrectionType());
                    
                DatabaseCorrectionValue value = DatabaseCorrectionValue.convertFromXmlSerializable(xmlValue);
                // Also logs the reached version as a row in database_correction_log.
                value.sqlUpdateInsert<DatabaseCorrectionValue>();
            }

            return !performedAnyCorrectionSuccessfully;
        }

        /// <summary>
        /// Runs the SQL for one correction type. It returns false only for a null value or when the
        /// reorder-date update reports errors. Any other type returns true without doing anything.
        /// </summary>
        public static bool performCorrection_single(DatabaseCorrectionValue_XmlSerializable value)
        {
            if (value == null)
                return false;

            if (value.correctionType.Equals(DatabaseCorrectionValue.CorrectionType.contorders_dispensedDate_moveXmlValueToColumn))
            {
                // Adds the dispensed_date column before the batches that fill it.
                string query = "alter table contorders add column dispensed_date datetime default null;";
                NORMETOAdmin.Admin.runUpdate(query);

                List<ContactOrder> list = null;
                // Works in batches of up to 100 rows. The loop stops when the query returns no
                // rows, or when the application is ending.
                do
                {
                    list = null;

                    query = "select acctid, orderid, xml from contorders where dispensed_date is null and xml like '%<n>%' and xml like '%<\\n>%' limit 100;";
                    DatabaseReader dbR = NORMETOAdmin.Admin.runQuery2(query);
                    if (dbR != null && dbR.Read())
                    {
                        do
                        {
                            ContactOrder co = new ContactOrder();

                            co.acctid = dbR.GetInt32(0);
                            co.fpid = dbR.GetInt32(1);
                            co.xml = dbR.GetString(2);

                            ValneVo.Add(ref list, co);
                        } while (dbR.Read());                        
                    }
                    else
                    {
                        break;
                    }
                    
                    if (!ValneVo.NotNullOrEmpty(list))
                        break;

                    foreach (ContactOrder co in list)
                    {
                        // Rows where no dispensed date can be read have their n element removed
                        // from the xml. Rows with a date get it copied into dispensed_date, which
                        // takes them out of the next batch's "dispensed_date is null" filter.
                        DateTime? dispensedDate = co.getDispensedDate();
                        if (!dispensedDate.HasValue)
                        {
                            co.xml = CNIcomponent.removeXML(co.xml, "n");
                            query = "update contorders set xml=" + DataBean.validateStr(co.xml) +
                                " where acctid=" + co.acctid.ToString() + " and orderid=" + co.fpid.ToString() + ";";
                            NORMETOAdmin.Admin.runUpdate(query);
                        }
                        else
                        {
                            query = "update contorders set dispensed_date=" + DataBean.validateDateTime(dispensedDate) + " where acctid=" + co.acctid.ToString() + " and orderid=" + co.fpid.ToString() + ";";
                            NORMETOAdmin.Admin.runUpdate(query);
                        }
                    }

                    // Checked after each batch, so a shutdown interrupts the work between batches,
                    // and the method then still returns true.
                    if (RensaFen.ApplicationEnding)
                        break;

                } while (true);

            }
            else if (value.correctionType.Equals(DatabaseCorrectionValue.CorrectionType.contorders_reorderDate_setToNullForXmlValue))
            {
                // Clears reorderdate on every row whose xml does not contain the u-element pattern
                // in the query.
                string query = "update contorders set reorderdate = null where reorderdate is not null and xml not like '%<u>1<\\u>%'";
                bool hasErrors = false;
                string differrMsg = null;
                NORMETOAdmin.Admin.runUpdate(query, null, out hasErrors, out differrMsg);

                if (hasErrors)
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Root XML document of applied-correction records, stored as INI data. The list stays null
    /// until entries are added.
    /// </summary>
    [Serializable]
    [XmlRoot("dcd")]
    [XmlType("dcd")]
    public class DatabaseCorrectionData
    {
        [XmlArray("dcvl")]
        [XmlArrayItem("dcv")]
        public List<DatabaseCorrectionValue_XmlSerializable> list = null;
    }

    /// <summary>
    /// Fixed registry of the corrections the program knows, each with its target version.
    /// </summary>
    public static class DatabaseCorrectionCollection
    {
        private static bool list_isInit = false;
        private static readonly object list_lockObj = new object();
        private static List<DatabaseCorrectionValue_XmlSerializable> list = null;


        #region functions

        public static List<DatabaseCorrectionValue_XmlSerializable> List()
        {
            // Double-checked lazy initialisation: the list is built once inside the lock and then
            // returned as one shared instance to all callers.
            if (!list_isInit || list == null)
            {
                lock (list_lockObj)
                {
                    if (list == null)
                    {
                        // Both corrections target version 1, and they are inserted in type order
                        // so that sorted lookups by type work.
                        ValneVo.InsertIntoSortedList(ref list, new DatabaseCorrectionValue_XmlSerializable(DatabaseCorrectionValue.CorrectionType.contorders_dispensedDate_moveXmlValueToColumn, 1), DatabaseCorrectionValue_XmlSerializable.CompareCorrectionType());
                        ValneVo.InsertIntoSortedList(ref list, new DatabaseCorrectionValue_XmlSerializable(DatabaseCorrectionValue.CorrectionType.contorders_reorderDate_setToNullForXmlValue, 1), DatabaseCorrectionValue_XmlSerializable.CompareCorrectionType());

                        list_isInit = true;
                    }
                }
            }

            return list;
        }

        #endregion
    }
}
