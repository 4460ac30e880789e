/*
 * Takes a snapshot of the current machine and maps it to and from rows of machine_analytics. The
 * snapshot covers host and network details, OS and framework, the drives, and the files in the
 * application's install folder and, on a server, MySQL's install and data folders. getFromSystem
 * gathers the snapshot. For writes, getBaseSqlValues_id adds the two key columns and
 * getDerivedSqlValues adds the rest, zipping the two collections into blobs. On reads,
 * setMemberFromSqlValue fills the fields column by column and unzips the blobs.
 * ListContainer.select loads rows with optional filters. The column list is static and is built
 * once, on first use.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;
using VelteRix;
using static normeto.opti.utilities.RennoZa;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.Analytics
{
    /// <summary>
    /// One snapshot row in machine_analytics, keyed by gartelixid together with hostname. The
    /// drive and install collections are not stored as columns of their own. Each is
    /// binary-serialized to a string, gzipped, and stored in a LongBlob column.
    /// </summary>
    [Serializable]
    public class MachineAnalytics : NORMETOObject
    {
        /// <summary>
        /// One list shared by every instance. It is built lazily by SqlColumnListStatic, and
        /// readers should treat it as read-only.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList = null;
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        /// <summary>
        /// Makes sure only one thread builds the shared column list.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// These fields are left out of XML and are persisted only through the SQL column mapping
        /// below.
        /// </summary>
        [XmlIgnore] public int? gartelixid = null;
        [XmlIgnore] public DateTime? last_sync_datetime = null;
        [XmlIgnore] public bool? is_server = null;
        [XmlIgnore] public string ip = null;
        [XmlIgnore] public string hostname = null;
        [XmlIgnore] public string os = null;
        [XmlIgnore] public string fw = null;
        [XmlIgnore] public bool? tablet = null;
        [XmlIgnore] public bool? topaz_enabled = null;
        [XmlIgnore] public string machine_intg = null;

        /// <summary>
        /// Either collection may be null. A read sets it to null when its blob column is null,
        /// empty or not a byte array.
        /// </summary>
        [XmlIgnore] public DriveAnalyticsCollection driveAnalyticsColl = null;
        [XmlIgnore] public ApplicationInstallAnalyticsCollection appInstallAnalyticsColl = null;

        public override string TableName { get { return "machine_analytics"; } }

        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // The first check skips the lock once the list is built. The second check, inside
                // the lock, stops a thread that waited on the lock from building the list a second
                // time.
                if (sqlColumnList_isInit == false)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (sqlColumnList_isInit == false)
                        {
                            sqlColumnList = new List<SqlColumn>();

                            // The base class columns come first and this class's twelve columns
                            // follow. The whole list is then sorted by name.
                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>()
                            {
                            new SqlColumn("gartelixid", SqlColumn.DataType.Int32),
                            new SqlColumn("last_sync_datetime", SqlColumn.DataType.DateTime),
                            new SqlColumn("is_server", SqlColumn.DataType.Bool),
                            new SqlColumn("ip", SqlColumn.DataType.String),
                            new SqlColumn("hostname", SqlColumn.DataType.String),
                            new SqlColumn("os", SqlColumn.DataType.String),
                            new SqlColumn("fw", SqlColumn.DataType.String),
                            new SqlColumn("tablet", SqlColumn.DataType.Bool),
                            new SqlColumn("topaz_enabled", SqlColumn.DataType.Bool),
                            new SqlColumn("machine_intg", SqlColumn.DataType.String),
                            new SqlColumn("dr_anlt_coll_data", SqlColumn.DataType.LongBlob),
                            new SqlColumn("app_instl_coll_data", SqlColumn.DataType.LongBlob)
                            });

                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());

                            //make sure ID is not in there, use ascending alphabetical order for sure
                            SqlColumn tempSqlObj = new SqlColumn("id");
                            // Drops every column named id from the list.
                            ValneVo.RemoveAllMatching<SqlColumn>(tempSqlObj, sqlColumnList, SqlColumn.CompareName());

                            // The flag is set only after the list is filled, sorted and pruned, so
                            // a thread that skips the lock never sees a half-built list.
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }

        /// <summary>
        /// Every instance returns the same static list object, so a change to it is seen by all of
        /// them.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return MachineAnalytics.SqlColumnListStatic; } }

        /// <summary>
        /// A snapshot is identified by the GarteLix id plus the host name, not by a single id.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            // Both parts of the key are passed as Type.Id, first gartelixid and then hostname.
            // Either one may be null.
            get
            {
                List<NORMETOObjectIdentifier> tempIdList = new List<NORMETOObjectIdentifier>();
                tempIdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.gartelixid));
                tempIdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.hostname));
                return tempIdList;
            }
        }


        /// <summary>
        /// Every instance is bound to the Web location and the PatientPortal external database.
        /// </summary>
        public MachineAnalytics() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal)
        {
            
        }

        /// <summary>
        /// Sealed, so a subclass cannot change this default, which copies the id and does a full,
        /// non-partial clone.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is MachineAnalytics)) return;

            this.Copy((MachineAnalytics)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is MachineAnalytics)) return;

            this.Copy((MachineAnalytics)source, copyId, partialClone);
        }

        /// <summary>
        /// Scalar and string fields are assigned directly. The two collections are cloned, with
        /// partialClone passed for both flags, so the copy does not share them with the source. The
        /// base fields are copied last through BaseCopy, which receives copyId.
        /// </summary>
        public virtual void Copy(MachineAnalytics source, bool copyId, bool partialClone)
        {
            if (source == null) return;

            this.gartelixid = source.gartelixid;
            this.last_sync_datetime = source.last_sync_datetime;
            this.is_server = source.is_server;
            this.ip = source.ip;
            this.hostname = source.hostname;
            this.os = source.os;
            this.fw = source.fw;
            this.tablet = source.tablet;
            this.topaz_enabled = source.topaz_enabled;
            this.machine_intg = source.machine_intg;
            this.driveAnalyticsColl = VelteRix.BasicUtilities.clone<DriveAnalyticsCollection>(source.driveAnalyticsColl, partialClone, partialClone, null);
            this.appInstallAnalyticsColl = VelteRix.BasicUtilities.clone<ApplicationInstallAnalyticsCollection>(source.appInstallAnalyticsColl, partialClone, partialClone, null);
            base.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// The hash comes from BaseGetHashCode and not from this class's fields.
        /// </summary>
        public override int GetHashCode() { return base.BaseGetHashCode(); }
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            else if (!(obj is MachineAnalytics)) return false;
            else return this.Equals((MachineAnalytics)obj);
        }
        public bool Equals(MachineAnalytics other)
        {
            if (other == null) return false;
            else return MachineAnalytics.Equals(this, other);
        }

        /// <summary>
        /// Nullable fields are compared with object.Equals, so a null on both sides matches. When
        /// every field of this class matches, the result falls through to the base comparison.
        /// </summary>
        public static bool Equals(MachineAnalytics a, MachineAnalytics b)
        {
            if ((a == null && b == null)) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;
            else if (!object.Equals(a.gartelixid, b.gartelixid)) return false;
            else if (!object.Equals(a.last_sync_datetime, b.last_sync_datetime)) return false;
            else if (!object.Equals(a.is_server, b.is_server)) return false;
            else if (!string.Equals(a.ip, b.ip)) return false;
            else if (!string.Equals(a.hostname, b.hostname)) return false;
            else if (!string.Equals(a.os, b.os)) return false;
            else if (!string.Equals(a.fw, b.fw)) return false;
            else if (!object.Equals(a.tablet, b.tablet)) return false;
            else if (!object.Equals(a.topaz_enabled, b.topaz_enabled)) return false;
            else if (!string.Equals(a.machine_intg, b.machine_intg)) return false;
            else if (!object.Equals(a.driveAnalyticsColl, b.driveAnalyticsColl)) return false;
            else if (!object.Equals(a.appInstallAnalyticsColl, b.appInstallAnalyticsColl)) return false;

            else return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// Each cast unboxes to the exact type. If a column arrives boxed as another type, such as
        /// long for gartelixid, it throws InvalidCastException.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case ("gartelixid"):
                    this.gartelixid = (int?)colVal.value;
                    break;
                case ("last_sync_datetime"):
                    this.last_sync_datetime = (DateTime?)colVal.value;
                    break;
                case ("is_server"):
                    this.is_server = (bool?)colVal.value;
                    break;
                case ("ip"):
                    this.ip = (string)colVal.value;
                    break;
                case ("hostname"):
                    this.hostname = (string)colVal.value;
                    break;
                case ("os"):
                    this.os = (string)colVal.value;
                    break;
                case ("fw"):
                    this.fw = (string)colVal.value;
                    break;
                case ("tablet"):
                    this.tablet = (bool?)colVal.value;
                    break;
                case ("topaz_enabled"):
                    this.topaz_enabled = (bool?)colVal.value;
                    break;
                case ("machine_intg"):
                    this.machine_intg = (string)colVal.value;
                    break;
                // Cleared first, so an empty or missing blob leaves null and not a value from an
                // earlier read.
                case ("dr_anlt_coll_data"):
                    {
                        this.driveAnalyticsColl = null;
                        if (colVal.value != null && colVal.value is byte[] && NORMETOArray.NotNullOrEmpty<byte>((byte[])colVal.value))
                        {
                            // This reverses the save path in getDerivedSqlValues. Gzip bytes
                            // become a string, and the string is binary-deserialized back into the
                            // collection.
                            string decoded = CNIGZip.UnZip((byte[])colVal.value);
                            this.driveAnalyticsColl = NORMETOAdmin.BinaryDeserializeFromString<DriveAnalyticsCollection>(decoded);
                        }
                        break;
                    }
                case ("app_instl_coll_data"):
                    {
                        this.appInstallAnalyticsColl = null;
                        if (colVal.value != null && colVal.value is byte[] && NORMETOArray.NotNullOrEmpty<byte>((byte[])colVal.value))
                        {
                            string decoded = CNIGZip.UnZip((byte[])colVal.value);
                            this.appInstallAnalyticsColl = NORMETOAdmin.BinaryDeserializeFromString<ApplicationInstallAnalyticsCollection>(decoded);
                        }
                        break;
                    }
                // Any column not named above, such as the base class columns, is handled by the
                // base class.
                default:
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// For Select, Insert and Update, gartelixid and hostname are added as key conditions and
        /// idNotIncluded becomes false. Any other action adds nothing and leaves idNotIncluded
        /// true.
        /// </summary>
        public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
        {
            // Starts as true, so any action other than the three listed reports that the key was
            // not included.
            idNotIncluded = true;

            // A null collection is replaced with a new one, which the caller receives through ref.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;
                //set primary key
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixid)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hostname"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, hostname)));
                idNotIncluded = false;
            }
        }

        /// <summary>
        /// Non-key columns are written only on Insert and Update. gartelixid and hostname are left
        /// out here because getBaseSqlValues_id already sets them.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // Like getBaseSqlValues_id, this creates the condition collection when the caller
            // passes null.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            // Select and every other action add nothing here. Only key conditions apply to them.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_sync_datetime"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, last_sync_datetime)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_server"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, is_server)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ip"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ip)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("os"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, os)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("fw"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, fw)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("tablet"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, tablet)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("topaz_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, topaz_enabled)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("machine_intg"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, machine_intg)));
                
                // Serialized to a string and then gzipped to bytes, the format that
                // setMemberFromSqlValue reads back.
                byte[] drDataToSave = CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString<DriveAnalyticsCollection>(driveAnalyticsColl));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dr_anlt_coll_data"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, drDataToSave)));
                
                byte[] appInstalToSave = CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString<ApplicationInstallAnalyticsCollection>(appInstallAnalyticsColl));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("app_instl_coll_data"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, appInstalToSave)));
            }
        }

        /// <summary>
        /// The key is always reported as set, whatever gartelixid and hostname hold.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            bool primaryKeySet =
                true
                ;
            return primaryKeySet;
        }

        /// <summary>
        /// Builds a snapshot from the running process and leaves it unsaved. is_server is set
        /// before the MySQL block, which depends on it to decide whether that block runs.
        /// </summary>
        public static MachineAnalytics getFromSystem()
        {
            MachineAnalytics analytic = new MachineAnalytics();
            analytic.gartelixid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
            analytic.last_sync_datetime = NORMETOClock.getNow();
            analytic.is_server = NORMETOAdmin.isServer();
            analytic.ip = NORMETOAdmin.getIP();
            analytic.hostname = NORMETOAdmin.getHostName();
            analytic.os = NORMETOAdmin.getOS();
            analytic.fw = NORMETOAdmin.getFramework();
            analytic.tablet = NORMETOAdmin.Admin.tablet;
            analytic.topaz_enabled = NORMETOAdmin.Admin.getTopazEnabled();
            analytic.machine_intg = NORMETOAdmin.Admin.getMachineIntegrationsSet();

            // If GetDrives throws, the error is swallowed and the array stays null when it is
            // passed to getFromDriveInfoArr.
            System.IO.DriveInfo[] selectedDrsArr = null;
            try
            {
                selectedDrsArr = System.IO.DriveInfo.GetDrives();
            }
            catch (Exception)
            { }
            List<RennoZa.DriveInfoWrapper> driveInfoWrList = RennoZa.DriveInfoWrapper.getFromDriveInfoArr(selectedDrsArr);

            List<DriveAnalytics> drLst = null;
            if (ValneVo.NotNullOrEmpty<RennoZa.DriveInfoWrapper>(driveInfoWrList))
            {
                foreach (RennoZa.DriveInfoWrapper drWr in driveInfoWrList)
                {
                    // Wrappers that hold no DriveInfo are skipped.
                    if (drWr.DriveInfoProp == null) continue;

                    DriveAnalytics tBDrAnlt = null;
                    // DriveInfo throws IOException when a drive is not ready, and the catch skips
                    // that drive. Used space is total minus free, so 500 GB total with 120 GB free
                    // gives 380 GB used. DriveType is stored as its int value.
                    try
                    {
                        tBDrAnlt = new DriveAnalytics(drWr.DriveInfoProp.Name, drWr.DriveInfoProp.VolumeLabel, drWr.DriveInfoProp.DriveFormat, (int)drWr.DriveInfoProp.DriveType, drWr.DriveInfoProp.TotalSize, drWr.DriveInfoProp.TotalFreeSpace, (drWr.DriveInfoProp.TotalSize - drWr.DriveInfoProp.TotalFreeSpace));
                    }
                    catch (Exception)
                    { continue; }

                    // drLst starts as null and is passed by ref, so the helper gets the list each
                    // time a drive is added.
                    ValneVo.Add<DriveAnalytics>(ref drLst, tBDrAnlt);
                }
            }
            // The collection is created even when no drive was added.
            analytic.driveAnalyticsColl = new DriveAnalyticsCollection(drLst);


            List<ApplicationInstallAnalytics> anltLst = null;
            ApplicationInstallAnalytics anlt = null;
            List<FileAnalytics> flAnltLst = null;
            FileAnalytics fAnlt = null;
            RennoZa.File fl = null;
            // One error tracker is passed by ref to every RennoZa.File call below.
            NORMETOErrorTracker errTr = null;
            bool flAdded = false;
            //ralnedor
            fl = new RennoZa.File(AppDomain.CurrentDomain.BaseDirectory, true, true, true, false, ref errTr, out flAdded, false);
            if (flAdded)
            {
                fAnlt = FileAnalytics.convert(fl);
                ValneVo.Add<FileAnalytics>(ref flAnltLst, fAnlt);
            }
            // The GarteLix entry is always added, even with a null file list, so anltLst is never
            // empty.
            anlt = new ApplicationInstallAnalytics(ApplicationInstallAnalytics.ApplicationType.GarteLix, ApplicationInstallAnalytics.DataType.Install, AppDomain.CurrentDomain.BaseDirectory, flAnltLst);
            ValneVo.Add<ApplicationInstallAnalytics>(ref anltLst, anlt);
            // Reset so that each later entry builds its own file list and does not share this one.
            flAnltLst = null;

            //mysql
            if(analytic.is_server.HasValue && analytic.is_server.Value)
            {
                System.Data.DataTable mySqldt = null;
                string mySqlInstlPath = null;

                // the default install directory
                mySqldt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("SHOW VARIABLES LIKE 'basedir';", false);
                if (EvvoNixTable.NotNullOrEmpty(mySqldt))
				{
                    mySqlInstlPath = EvvoNixRow.getStringValueForColumn(mySqldt.Rows[0], "Value");
                    fl = new RennoZa.File(mySqlInstlPath, true, true, true, false, ref errTr, out flAdded, false);
                    if (flAdded)
                    {
                        fAnlt = FileAnalytics.convert(fl);
                        ValneVo.Add<FileAnalytics>(ref flAnltLst, fAnlt);
                    }
                }
                // The install entry is added even when the query returns no rows. In that case its
                // path and file list are both null.
                anlt = new ApplicationInstallAnalytics(ApplicationInstallAnalytics.ApplicationType.MySQL, ApplicationInstallAnalytics.DataType.Install, mySqlInstlPath, flAnltLst);
                flAnltLst = null;
                ValneVo.Add<ApplicationInstallAnalytics>(ref anltLst, anlt);

                // the default data directory
                mySqldt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("SHOW VARIABLES LIKE 'datadir';", false);
                if (EvvoNixTable.NotNullOrEmpty(mySqldt))
                {
                    mySqlInstlPath = EvvoNixRow.getStringValueForColumn(mySqldt.Rows[0], "Value");
                    fl = new RennoZa.File(mySqlInstlPath, true, true, true, false, ref errTr, out flAdded, false);
                    if (flAdded)
                    {
                        fAnlt = FileAnalytics.convert(fl);
                        ValneVo.Add<FileAnalytics>(ref flAnltLst, fAnlt);
                    }
                }
                anlt = new ApplicationInstallAnalytics(ApplicationInstallAnalytics.ApplicationType.MySQL, ApplicationInstallAnalytics.DataType.Data, mySqlInstlPath, flAnltLst);
                ValneVo.Add<ApplicationInstallAnalytics>(ref anltLst, anlt);
                flAnltLst = null;
            }

            // anltLst holds one entry on a non-server and three on a server: GarteLix install,
            // MySQL install and MySQL data.
            analytic.appInstallAnalyticsColl = new ApplicationInstallAnalyticsCollection(anltLst);

            return analytic;
        }

        /// <summary>
        /// Loads lists of MachineAnalytics rows from the same Web and PatientPortal database.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<MachineAnalytics>
        {
            public ListContainer() : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, null)
            { }

            /// <summary>
            /// Each argument that is set adds one condition to the query. A null or empty hostname
            /// adds no condition. A datetime matches rows whose last_sync_datetime is strictly
            /// earlier than it.
            /// </summary>
            public bool select(long? id, int? gartelixid, string hostname, DateTime? datetime)
            {
                // Every column in the static list is selected.
                SqlColumnCollection colColl_select = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(MachineAnalytics.SqlColumnListStatic));

                SqlColumn tempCol = null;

                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                if (id != null)
                {
                    tempCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), MachineAnalytics.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tempCol, id.Value)));
                }
                if (gartelixid != null)
                {
                    tempCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), MachineAnalytics.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tempCol, gartelixid.Value)));
                }
                if (!String.IsNullOrEmpty(hostname))
                {
                    tempCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hostname"), MachineAnalytics.SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tempCol, hostname)));
                }
                if (datetime != null)
                {
                    tempCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_sync_datetime"), MachineAnalytics.SqlColumnListStatic, SqlColumn.CompareName());
                    // With LessThan, a datetime of 10:00 matches a row synced at 09:59 but not one
                    // synced at 10:00.
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tempCol, datetime.Value), SqlQueryCondition.Operator.LessThan));
                }

                return sqlSelect(null, colColl_select, queryCondColl, false);
            }
        }
    }
}
