/*
 * Maps one row of the customer_analytics table onto a serializable NORMETOObject whose public
 * fields hold per-customer counts, feature flags, charge totals and three blob-backed members. A
 * lazily built static column list drives both directions of the mapping. setMemberFromSqlValue
 * routes each column read from the database into its field. getBaseSqlValues_id and
 * getDerivedSqlValues hand the key and the other values to a SqlQueryConditionCollection for
 * select, insert and update. Blob members are serialized to a string and compressed with CNIGZip
 * on write, and reversed the same way on read. getFromSystem builds a fresh snapshot from the
 * local admin layer, configuration data and the main database, and the nested ListContainer loads
 * saved snapshots by gartelixid and a cutoff time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using normeto.opti.utilities;
using normeto.opti.allscript;
using normeto.opti.uts;
using System.CodeDom;
using normeto.opti.aims;
using normeto.opti.topconrdx;
using Newtonsoft.Json;
using VelteRix;
using Google.Authenticator;

namespace normeto.libs.Analytics
{
    /// <summary>
    /// Every persisted instance field below is marked XmlIgnore, so XML serialization carries none
    /// of the row data; binary serialization, enabled by this attribute, covers instance fields
    /// only, so the static column cache is never part of it. Instances are bound to the Web
    /// database location and the PatientPortal external database by the constructor, the same pair
    /// the nested ListContainer uses.
    /// </summary>
    [Serializable()]
    public class CustomerAnalytics : NORMETOObject
    {
        /// <summary>
        /// Shared column definitions for every instance of this class. The list is filled once by
        /// SqlColumnListStatic and then handed out by reference, so a caller that edits the
        /// returned list edits it for every instance and for ListContainer queries as well.
        /// </summary>
        [NonSerialized()]
        [System.Xml.Serialization.XmlIgnore]
        static List<SqlColumn> sqlColumnList;

        /// <summary>
        /// Table the base class builds its SQL against; every name added to SqlColumnListStatic has
        /// to exist as a column of this table.
        /// </summary>
        public override string TableName { get { return "customer_analytics"; } }
        
        /// <summary>
        /// Turned true only as the last step of the build, after the columns have been added,
        /// sorted and pruned, so the check in SqlColumnListStatic treats a partly built list as not
        /// ready.
        /// </summary>
        [System.NonSerialized()]
        [System.Xml.Serialization.XmlIgnore]
        static bool sqlColumnList_isInit = false;
        /// <summary>
        /// Guards the one-time build so that two threads reaching SqlColumnListStatic together do
        /// not both fill the shared list.
        /// </summary>
        [System.NonSerialized()]
        [System.Xml.Serialization.XmlIgnore]
        static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Returns the full column set for this table: the base columns plus the derived ones,
        /// sorted by name, with any column named id removed. The first call builds it; later calls
        /// return the same list instance.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Outer check lets every call after the first skip the lock entirely.
                if (!sqlColumnList_isInit)
                {
                    // Threads that arrive during the first build wait here until the building
                    // thread leaves the lock.
                    lock (sqlColumnList_lockObj)
                    {
                        // Second check inside the lock stops a thread that waited on the lock from
                        // building the list again after another thread has already finished it.
                        if (!sqlColumnList_isInit)
                        {
                            // A fresh list is created here rather than reused, so the base columns
                            // and the derived columns are added exactly once.
                            sqlColumnList = new List<SqlColumn>();
                            // Base columns go in first; the derived columns follow and the whole
                            // list is then re-sorted, so insertion order does not survive.
                            sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);

                            // Each name here must match a case in setMemberFromSqlValue and,
                            // except gartelixid, a lookup in getDerivedSqlValues; gartelixid is
                            // written through getBaseSqlValues_id instead and is the only entry
                            // declared without a data type argument. The three LongBlob columns
                            // hold compressed serialized data for statusDT,
                            // dbTableInfoAnalyticsColl and tableStatusDT.
                            sqlColumnList.AddRange(new List<SqlColumn> { 

                                { new SqlColumn("gartelixid") },
                                { new SqlColumn("last_sync_datetime"                    , SqlColumn.DataType.DateTime) },
                                { new SqlColumn("emp_count"                             , SqlColumn.DataType.Int32) },
                                { new SqlColumn("patient_count"                         , SqlColumn.DataType.Int32) },
                                { new SqlColumn("location_count"                        , SqlColumn.DataType.Int32) },
                                { new SqlColumn("clearing_house_name"                   , SqlColumn.DataType.String) },
                                { new SqlColumn("claim_count"                           , SqlColumn.DataType.Int32) },
                                { new SqlColumn("abb_order_count"                       , SqlColumn.DataType.Int32) },
                                { new SqlColumn("ogp_order_count"                       , SqlColumn.DataType.Int32) },
                                { new SqlColumn("wis_order_count"                       , SqlColumn.DataType.Int32) },
                                { new SqlColumn("ccproc_enabled"                        , SqlColumn.DataType.Bool) },
                                { new SqlColumn("ccproc_total_charged"                  , SqlColumn.DataType.Int64) },
                                { new SqlColumn("third_party_name"                      , SqlColumn.DataType.String) },
                                { new SqlColumn("third_party_satisfied"                 , SqlColumn.DataType.Char) },
                                { new SqlColumn("third_party_enabled"                   , SqlColumn.DataType.Bool) },
                                { new SqlColumn("allscripts_dr_w_account_count"         , SqlColumn.DataType.Int32) },
                                { new SqlColumn("direct_email_enabled"                  , SqlColumn.DataType.Bool) },
                                { new SqlColumn("tab_enabled"                           , SqlColumn.DataType.Bool) },
                                { new SqlColumn("vsp_enabled"                           , SqlColumn.DataType.Bool) },
                                { new SqlColumn("dvi_enabled"                           , SqlColumn.DataType.Bool) },
                                { new SqlColumn("vw_enabled"                            , SqlColumn.DataType.Bool) },
                                { new SqlColumn("use_new_passwords"                     , SqlColumn.DataType.Bool) },
                                { new SqlColumn("frame_order_count"                     , SqlColumn.DataType.Int32) },
                                { new SqlColumn("cl_order_count"                        , SqlColumn.DataType.Int32) },
                                { new SqlColumn("status_dt_data"                        , SqlColumn.DataType.LongBlob) },
                                { new SqlColumn("instant_messaging_enabled"             , SqlColumn.DataType.Bool) },
                                { new SqlColumn("aoa_more_integration_enabled"          , SqlColumn.DataType.Bool) },
                                { new SqlColumn("ohp_integration_enabled"               , SqlColumn.DataType.Bool) },
                                { new SqlColumn("khie_integration_enabled"              , SqlColumn.DataType.Bool) },
                                { new SqlColumn("myhealth_integration_enabled"          , SqlColumn.DataType.Bool) },
                                { new SqlColumn("ccproc_tsys_enabled"                   , SqlColumn.DataType.Bool) },
                                { new SqlColumn("ccproc_tsys_total_charged"             , SqlColumn.DataType.Int64) },
                                { new SqlColumn("ccproc_usaepay_enabled"                , SqlColumn.DataType.Bool) },
                                { new SqlColumn("ccproc_usaepay_total_charged"          , SqlColumn.DataType.Int64) },
                                { new SqlColumn("ccproc_xpresslink_enabled"             , SqlColumn.DataType.Bool) },
                                { new SqlColumn("ccproc_xpresslink_total_charged"       , SqlColumn.DataType.Int64) },
                                { new SqlColumn("insurance_cc_total_charged"            , SqlColumn.DataType.Int64) },
                                { new SqlColumn("timeclock_enabled"                     , SqlColumn.DataType.Bool) },
                                { new SqlColumn("cl_ordering_abb_enabled"               , SqlColumn.DataType.Bool) },
                                { new SqlColumn("cl_ordering_edr_enabled"               , SqlColumn.DataType.Bool) },
                                { new SqlColumn("cl_ordering_oogp_enabled"              , SqlColumn.DataType.Bool) },
                                { new SqlColumn("cl_ordering_wisvis_enabled"            , SqlColumn.DataType.Bool) },
                                { new SqlColumn("eyecore_enabled"                       , SqlColumn.DataType.Bool) },
                                { new SqlColumn("billflash_enabled"                     , SqlColumn.DataType.Bool) },
                                { new SqlColumn("zeiss_forum_enabled"                   , SqlColumn.DataType.Bool) },
                                { new SqlColumn("eyecarrot_enabled"                     , SqlColumn.DataType.Bool) },
                                { new SqlColumn("lensferry_enabled"                     , SqlColumn.DataType.Bool) },
                                { new SqlColumn("codesafe_enabled"                      , SqlColumn.DataType.Bool) },
                                { new SqlColumn("eyecare_live_enabled"                  , SqlColumn.DataType.Bool) },
                                { new SqlColumn("dbtb_info_anlt_coll_data"              , SqlColumn.DataType.LongBlob) },
                                { new SqlColumn("table_status_dt_data"                  , SqlColumn.DataType.LongBlob) }
                            });

                            // Sorts by column name using the same comparer that the removal below
                            // and every later lookup by name use.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            // Probe object carrying only the name id, used to match columns by
                            // name.
                            SqlColumn SqlColumn_toremove = new SqlColumn("id");
                            // Removes every column named id; none of the names added above is id,
                            // so any match comes from the base list, and this table is keyed by
                            // gartelixid instead, as IdListDerived and getBaseSqlValues_id show.
                            ValneVo.RemoveAllMatching(SqlColumn_toremove, sqlColumnList, SqlColumn.CompareName());

                            // Set only after sorting and removal, so the list is complete before
                            // any caller can skip the lock.
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                // Same list instance on every call once built.
                return sqlColumnList;
            }
        }

        /// <summary>
        /// Identifier of this row for the base class: a single entry of type Id carrying
        /// gartelixid, which may be null when the field has not been set. A new list is built on
        /// every read, so callers can change it without touching the object.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                // Built fresh on every get; no cached identifier list is kept.
                List<NORMETOObjectIdentifier> ret = new List<NORMETOObjectIdentifier>();
                ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, gartelixid));
                return ret;
            }
        }

        //---------------------------------------------

        public CustomerAnalytics()
            : base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal)
        {
        }

        /// <summary>
        /// Default copy used through the base type: a source that is null or not a
        /// CustomerAnalytics is ignored without error, otherwise all fields are copied including
        /// the id (copyId true) and as a full clone (partialClone false).
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            // The type test makes the cast on the next line succeed for every source that gets
            // past it.
            if (source == null || !(source is CustomerAnalytics)) return;
            Copy((CustomerAnalytics)source, true, false);
        }

        /// <summary>
        /// Same type filter as above, but the caller picks whether the id is copied and whether the
        /// clone is partial.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is CustomerAnalytics)) return;
            Copy((CustomerAnalytics)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies every derived field from source, then the base fields through BaseCopy. Nullable
        /// and string fields are plain assignments. statusDT is assigned by reference, so both
        /// objects refer to the same DataTable afterwards, whereas dbTableInfoAnalyticsColl and
        /// tableStatusDT are produced by Clone and cloneDataTable. A null source leaves this object
        /// unchanged.
        /// </summary>
        public virtual void Copy(CustomerAnalytics source, bool copyId, bool partialClone)
        {
            // A null source is ignored, so this object keeps all its current values.
            if (source == null) return;

            this.gartelixid                        = source.gartelixid;
            this.last_sync_datetime                 = source.last_sync_datetime;
            this.emp_count                          = source.emp_count;
            this.patient_count                      = source.patient_count;
            this.location_count                     = source.location_count;
            this.clearing_house_name                = source.clearing_house_name;
            this.claim_count                        = source.claim_count;
            this.abb_order_count                    = source.abb_order_count;
            this.ogp_order_count                    = source.ogp_order_count;
            this.wis_order_count                    = source.wis_order_count;
            this.ccproc_enabled                     = source.ccproc_enabled;
            this.ccproc_total_charged               = source.ccproc_total_charged;
            this.third_party_name                   = source.third_party_name;
            this.third_party_satisfied              = source.third_party_satisfied;
            this.third_party_enabled                = source.third_party_enabled;
            this.allscripts_dr_w_account_count      = source.allscripts_dr_w_account_count;
            this.direct_email_enabled               = source.direct_email_enabled;
            this.tab_enabled                        = source.tab_enabled;
            this.vsp_enabled                        = source.vsp_enabled;
            this.dvi_enabled                        = source.dvi_enabled;
            this.vw_enabled                         = source.vw_enabled;
            this.use_new_passwords                  = source.use_new_passwords;
            this.frame_order_count                  = source.frame_order_count;
            this.cl_order_count                     = source.cl_order_count;
            // Reference assignment: a later change to the table through either object is seen by
            // both.
            this.statusDT                           = source.statusDT;
            this.instant_messaging_enabled          = source.instant_messaging_enabled;
            this.aoa_more_integration_enabled       = source.aoa_more_integration_enabled;
            this.ohp_integration_enabled            = source.ohp_integration_enabled;
            this.khie_integration_enabled           = source.khie_integration_enabled;
            this.myhealth_integration_enabled       = source.myhealth_integration_enabled;
            this.ccproc_tsys_enabled                = source.ccproc_tsys_enabled;
            this.ccproc_tsys_total_charged          = source.ccproc_tsys_total_charged;
            this.ccproc_usaepay_enabled             = source.ccproc_usaepay_enabled;
            this.ccproc_usaepay_total_charged       = source.ccproc_usaepay_total_charged;
            this.ccproc_xpresslink_enabled          = source.ccproc_xpresslink_enabled;
            this.ccproc_xpresslink_total_charged    = source.ccproc_xpresslink_total_charged;
            this.insurance_cc_total_charged         = source.insurance_cc_total_charged;
            this.timeclock_enabled                  = source.timeclock_enabled;
            this.cl_ordering_abb_enabled            = source.cl_ordering_abb_enabled;
            this.cl_ordering_edr_enabled            = source.cl_ordering_edr_enabled;
            this.cl_ordering_oogp_enabled           = source.cl_ordering_oogp_enabled;
            this.cl_ordering_wisvis_enabled         = source.cl_ordering_wisvis_enabled;
            this.eyecore_enabled                    = source.eyecore_enabled;
            this.billflash_enabled                  = source.billflash_enabled;
            this.zeiss_forum_enabled                = source.zeiss_forum_enabled;
            this.eyecarrot_enabled                  = source.eyecarrot_enabled;
            this.lensferry_enabled                  = source.lensferry_enabled;
            this.codesafe_enabled                   = source.codesafe_enabled;
            this.eyecare_live_enabled               = source.eyecare_live_enabled;
            // The collection's own Clone is cast back to DatabaseTableInfoAnalyticsCollection, and
            // partialClone is passed through to it unchanged.
            this.dbTableInfoAnalyticsColl           = (DatabaseTableInfoAnalyticsCollection)source.dbTableInfoAnalyticsColl.Clone(partialClone);
            // The three flags follow partialClone: with false the call receives copyData false,
            // copySchema true and preCopyColumnsAndTypesForMySql false; with true it receives
            // copyData true, copySchema false and preCopyColumnsAndTypesForMySql true.
            this.tableStatusDT                      = source.tableStatusDT.cloneDataTable(copyData: partialClone, copySchema: !partialClone, preCopyColumnsAndTypesForMySql: partialClone);

            // Base fields come last; copyId decides whether the identifier of the base object is
            // overwritten along with them.
            BaseCopy(source, copyId, partialClone);
        }
        
        /// <summary>
        /// Hash comes from base state only. Equals below also requires base equality as its final
        /// step, so derived fields can make two objects unequal but never change the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }

        /// <summary>
        /// Null and objects of other types are unequal; everything else goes to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            else if (!(obj is CustomerAnalytics)) return false;
            else return Equals((CustomerAnalytics)obj);
        }

        /// <summary>
        /// A null argument is unequal here even though the static overload treats two nulls as
        /// equal, because this instance is never null.
        /// </summary>
        public bool Equals(CustomerAnalytics other)
        {
            if (other == null) return false;
            else return Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise each field is compared in turn and
        /// the first difference returns false. Object.Equals on boxed nullables treats two nulls as
        /// equal and null against a value as unequal, so emp_count 5 against null fails at that
        /// line. The two DataTables go through EvvoNixTable.Equals, the collection through
        /// Object.Equals, and the base fields are checked last.
        /// </summary>
        public static bool Equals(CustomerAnalytics a, CustomerAnalytics b)
        {
            //Base Object
            if (a == null && b == null) return true;
            else if (a == null && b != null || a != null && b == null) return false;
            else if (!Object.Equals(a.gartelixid, b.gartelixid)) return false;
            else if (!Object.Equals(a.last_sync_datetime, b.last_sync_datetime)) return false;
            else if (!Object.Equals(a.emp_count, b.emp_count)) return false;
            else if (!Object.Equals(a.patient_count, b.patient_count)) return false;
            else if (!Object.Equals(a.location_count, b.location_count)) return false;
            else if (!Object.Equals(a.clearing_house_name, b.clearing_house_name)) return false;
            else if (!Object.Equals(a.claim_count, b.claim_count)) return false;
            else if (!Object.Equals(a.abb_order_count, b.abb_order_count)) return false;
            else if (!Object.Equals(a.ogp_order_count, b.ogp_order_count)) return false;
            else if (!Object.Equals(a.wis_order_count, b.wis_order_count)) return false;
            else if (!Object.Equals(a.ccproc_enabled, b.ccproc_enabled)) return false;
            else if (!Object.Equals(a.ccproc_total_charged, b.ccproc_total_charged)) return false;
            else if (!Object.Equals(a.third_party_name, b.third_party_name)) return false;
            else if (!Object.Equals(a.third_party_satisfied, b.third_party_satisfied)) return false;
            else if (!Object.Equals(a.third_party_enabled, b.third_party_enabled)) return false;
            else if (!Object.Equals(a.allscripts_dr_w_account_count, b.allscripts_dr_w_account_count)) return false;
            else if (!Object.Equals(a.direct_email_enabled, b.direct_email_enabled)) return false;
            else if (!Object.Equals(a.tab_enabled, b.tab_enabled)) return false;
            else if (!Object.Equals(a.vsp_enabled, b.vsp_enabled)) return false;
            else if (!Object.Equals(a.dvi_enabled, b.dvi_enabled)) return false;
            else if (!Object.Equals(a.vw_enabled, b.vw_enabled)) return false;
            else if (!Object.Equals(a.use_new_passwords, b.use_new_passwords)) return false;
            else if (!Object.Equals(a.frame_order_count, b.frame_order_count)) return false;
            else if (!Object.Equals(a.cl_order_count, b.cl_order_count)) return false;
            else if (!EvvoNixTable.Equals(a.statusDT, b.statusDT)) return false;
            else if (!Object.Equals(a.instant_messaging_enabled, b.instant_messaging_enabled)) return false;
            else if (!Object.Equals(a.aoa_more_integration_enabled, b.aoa_more_integration_enabled)) return false;
            else if (!Object.Equals(a.ohp_integration_enabled, b.ohp_integration_enabled)) return false;
            else if (!Object.Equals(a.khie_integration_enabled, b.khie_integration_enabled)) return false;
            else if (!Object.Equals(a.myhealth_integration_enabled, b.myhealth_integration_enabled)) return false;
            else if (!Object.Equals(a.ccproc_tsys_enabled, b.ccproc_tsys_enabled)) return false;
            else if (!Object.Equals(a.ccproc_tsys_total_charged, b.ccproc_tsys_total_charged)) return false;
            else if (!Object.Equals(a.ccproc_usaepay_enabled, b.ccproc_usaepay_enabled)) return false;
            else if (!Object.Equals(a.ccproc_usaepay_total_charged, b.ccproc_usaepay_total_charged)) return false;
            else if (!Object.Equals(a.ccproc_xpresslink_enabled, b.ccproc_xpresslink_enabled)) return false;
            else if (!Object.Equals(a.ccproc_xpresslink_total_charged, b.ccproc_xpresslink_total_charged)) return false;
            else if (!Object.Equals(a.insurance_cc_total_charged, b.insurance_cc_total_charged)) return false;
            else if (!Object.Equals(a.timeclock_enabled, b.timeclock_enabled)) return false;
            else if (!Object.Equals(a.cl_ordering_abb_enabled, b.cl_ordering_abb_enabled)) return false;
            else if (!Object.Equals(a.cl_ordering_edr_enabled, b.cl_ordering_edr_enabled)) return false;
            else if (!Object.Equals(a.cl_ordering_oogp_enabled, b.cl_ordering_oogp_enabled)) return false;
            else if (!Object.Equals(a.cl_ordering_wisvis_enabled, b.cl_ordering_wisvis_enabled)) return false;
            else if (!Object.Equals(a.eyecore_enabled, b.eyecore_enabled)) return false;
            else if (!Object.Equals(a.billflash_enabled, b.billflash_enabled)) return false;
            else if (!Object.Equals(a.zeiss_forum_enabled, b.zeiss_forum_enabled)) return false;
            else if (!Object.Equals(a.eyecarrot_enabled, b.eyecarrot_enabled)) return false;
            else if (!Object.Equals(a.lensferry_enabled, b.lensferry_enabled)) return false;
            else if (!Object.Equals(a.codesafe_enabled, b.codesafe_enabled)) return false;
            else if (!Object.Equals(a.eyecare_live_enabled, b.eyecare_live_enabled)) return false;
            else if (!Object.Equals(a.dbTableInfoAnalyticsColl, b.dbTableInfoAnalyticsColl)) return false;
            else if (!EvvoNixTable.Equals(a.tableStatusDT, b.tableStatusDT)) return false;
            else return NORMETOObject.Equals(a, b);
        }
        //---------------------------------------------

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // Chooses the target field by column name. Each cast is an unboxing, so the value must
            // already be null or exactly the boxed type the field declares. A boxed int unboxes to
            // Nullable<Int32>, and a null unboxes to an empty nullable, but a boxed long into an
            // Int32 field throws InvalidCastException.
            switch (col.name)
            {
                // Key column; the value arrives as a boxed Int32 or null.
                case "gartelixid":
                    {
                        this.gartelixid = (Nullable<Int32>)colVal.value;
                        break;
                    }
                // Expects a boxed DateTime; ListContainer.select compares this column against its
                // cutoff time.
                case "last_sync_datetime":
                    {
                        this.last_sync_datetime = (Nullable<DateTime>)colVal.value;
                        break;
                    }
                case "emp_count":
                    {
                        this.emp_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "patient_count":
                    {
                        this.patient_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "location_count":
                    {
                        this.location_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "clearing_house_name":
                    {
                        // String cast: a null value stays null and no conversion from other types
                        // is done.
                        this.clearing_house_name = (String)colVal.value;
                        break;
                    }
                case "claim_count":
                    {
                        this.claim_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "abb_order_count":
                    {
                        this.abb_order_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "ogp_order_count":
                    {
                        this.ogp_order_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "wis_order_count":
                    {
                        this.wis_order_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "ccproc_enabled":
                    {
                        this.ccproc_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                // Charge totals use Int64 both here and in the column list, so a boxed int from
                // the reader would not unbox into this field.
                case "ccproc_total_charged":
                    {
                        this.ccproc_total_charged = (Nullable<Int64>)colVal.value;
                        break;
                    }
                case "third_party_name":
                    {
                        this.third_party_name = (String)colVal.value;
                        break;
                    }
                // Single-character column; the value must arrive as a boxed Char or null.
                case "third_party_satisfied":
                    {
                        this.third_party_satisfied = (Nullable<Char>)colVal.value;
                        break;
                    }
                case "third_party_enabled":
                    {
                        this.third_party_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "allscripts_dr_w_account_count":
                    {
                        this.allscripts_dr_w_account_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "direct_email_enabled":
                    {
                        this.direct_email_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "tab_enabled":
                    {
                        this.tab_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "vsp_enabled":
                    {
                        this.vsp_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "dvi_enabled":
                    {
                        this.dvi_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "vw_enabled":
                    {
                        this.vw_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "use_new_passwords":
                    {
                        this.use_new_passwords = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "frame_order_count":
                    {
                        this.frame_order_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                case "cl_order_count":
                    {
                        this.cl_order_count = (Nullable<Int32>)colVal.value;
                        break;
                    }
                // First of three blob columns, each decoded in the same way. The field is cleared
                // first so that a null, non-byte or empty value leaves no table from an earlier
                // load behind.
                case "status_dt_data":
                    {
                        this.statusDT = null;
                        // All three guards must hold before anything is decoded; otherwise
                        // statusDT stays null.
                        if (colVal.value != null && colVal.value is Byte[] && NORMETOArray.NotNullOrEmpty((Byte[])colVal.value))
                        {
                            // Reverses the write path in getDerivedSqlValues: the bytes are
                            // unzipped back to the serialized string.
                            String str = CNIGZip.UnZip((Byte[])colVal.value);
                            // The string is then binary-deserialized into the DataTable that
                            // getFromSystem originally captured from the server variables query.
                            this.statusDT = NORMETOAdmin.BinaryDeserializeFromString<System.Data.DataTable>(str);
                        }
                        break;
                    }
                case "instant_messaging_enabled":
                    {
                        this.instant_messaging_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "aoa_more_integration_enabled":
                    {
                        this.aoa_more_integration_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "ohp_integration_enabled":
                    {
                        this.ohp_integration_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "khie_integration_enabled":
                    {
                        this.khie_integration_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "myhealth_integration_enabled":
                    {
                        this.myhealth_integration_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "ccproc_tsys_enabled":
                    {
                        this.ccproc_tsys_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "ccproc_tsys_total_charged":
                    {
                        this.ccproc_tsys_total_charged = (Nullable<Int64>)colVal.value;
                        break;
                    }
                case "ccproc_usaepay_enabled":
                    {
                        this.ccproc_usaepay_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "ccproc_usaepay_total_charged":
                    {
                        this.ccproc_usaepay_total_charged = (Nullable<Int64>)colVal.value;
                        break;
                    }
                case "ccproc_xpresslink_enabled":
                    {
                        this.ccproc_xpresslink_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "ccproc_xpresslink_total_charged":
                    {
                        this.ccproc_xpresslink_total_charged = (Nullable<Int64>)colVal.value;
                        break;
                    }
                case "insurance_cc_total_charged":
                    {
                        this.insurance_cc_total_charged = (Nullable<Int64>)colVal.value;
                        break;
                    }
                case "timeclock_enabled":
                    {
                        this.timeclock_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "cl_ordering_abb_enabled":
                    {
                        this.cl_ordering_abb_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "cl_ordering_edr_enabled":
                    {
                        this.cl_ordering_edr_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "cl_ordering_oogp_enabled":
                    {
                        this.cl_ordering_oogp_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "cl_ordering_wisvis_enabled":
                    {
                        this.cl_ordering_wisvis_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "eyecore_enabled":
                    {
                        this.eyecore_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "billflash_enabled":
                    {
                        this.billflash_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "zeiss_forum_enabled":
                    {
                        this.zeiss_forum_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "eyecarrot_enabled":
                    {
                        this.eyecarrot_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "lensferry_enabled":
                    {
                        this.lensferry_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "codesafe_enabled":
                    {
                        this.codesafe_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                case "eyecare_live_enabled":
                    {
                        this.eyecare_live_enabled = (Nullable<Boolean>)colVal.value;
                        break;
                    }
                // Same decode as status_dt_data, but the result type is
                // DatabaseTableInfoAnalyticsCollection.
                case "dbtb_info_anlt_coll_data":
                    {
                        this.dbTableInfoAnalyticsColl = null;
                        if (colVal.value != null && colVal.value is Byte[] && NORMETOArray.NotNullOrEmpty((Byte[])colVal.value))
                        {
                            String str = CNIGZip.UnZip((Byte[])colVal.value);
                            this.dbTableInfoAnalyticsColl = NORMETOAdmin.BinaryDeserializeFromString<DatabaseTableInfoAnalyticsCollection>(str);
                        }
                        break;
                    }
                // Same decode again; this blob holds the per-table status rows captured by
                // getFromSystem.
                case "table_status_dt_data":
                    {
                        this.tableStatusDT = null;
                        if (colVal.value != null && colVal.value is Byte[] && NORMETOArray.NotNullOrEmpty((Byte[])colVal.value))
                        {
                            String str = CNIGZip.UnZip((Byte[])colVal.value);
                            this.tableStatusDT = NORMETOAdmin.BinaryDeserializeFromString<System.Data.DataTable>(str);
                        }
                        break;
                    }
                // Any name not handled above, such as the base columns added from
                // SqlColumnBaseListStatic, is passed to the base class setter.
                default:
                    {
                        setBaseMemberFromSqlValue(col, colVal);
                        break;
                    }
            }
        }

        /// <summary>
        /// Supplies the key for select, insert and update by putting gartelixid, which may be null,
        /// into the condition collection and reporting idNotIncluded false. For any other action
        /// type the collection is left as it is and idNotIncluded stays true.
        /// </summary>
        public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
        {
            // Preset so the out parameter is assigned on every path, including action types that
            // add nothing.
            idNotIncluded = true;
            // The collection is passed by ref, so a caller that passes null receives the new
            // collection back.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                // Looks the column definition up by name in the shared static list, so the
                // condition carries the declared name and type.
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixid)));
                idNotIncluded = false;
            }
        }

        /// <summary>
        /// Adds the value of every derived field except gartelixid for insert and update only; a
        /// select gets no conditions from here, only from getBaseSqlValues_id. The order of the
        /// lookups follows the column list, and each field is added whether it holds a value or
        /// null.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // Same null handling as getBaseSqlValues_id: a null collection is replaced and handed
            // back through ref.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                // Reused for each lookup below; each pair of lines finds one column definition by
                // name and adds its current field value.
                SqlColumn col = null;

                // A misspelled name here would fail to match any column in the sorted list, so the
                // names must stay in step with SqlColumnListStatic.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_sync_datetime"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, last_sync_datetime)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("emp_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, emp_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, patient_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("location_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, location_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("clearing_house_name"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, clearing_house_name)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("claim_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, claim_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("abb_order_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, abb_order_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ogp_order_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ogp_order_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("wis_order_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, wis_order_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ccproc_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccproc_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ccproc_total_charged"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccproc_total_charged)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("third_party_name"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, third_party_name)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("third_party_satisfied"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, third_party_satisfied)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("third_party_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, third_party_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("allscripts_dr_w_account_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, allscripts_dr_w_account_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("direct_email_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, direct_email_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("tab_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, tab_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("vsp_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, vsp_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("dvi_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, dvi_enabled)));
                
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("vw_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, vw_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("use_new_passwords"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, use_new_passwords)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("frame_order_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, frame_order_count)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("cl_order_count"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, cl_order_count)));

                // Write side of the blob format: statusDT is binary-serialized to a string and
                // then compressed to bytes, the reverse of the status_dt_data case in
                // setMemberFromSqlValue.
                Byte[] status_dt_data = CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString<System.Data.DataTable>(this.statusDT));
                // The compressed bytes are stored under the LongBlob column declared for this
                // data.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("status_dt_data"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, status_dt_data)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("instant_messaging_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, instant_messaging_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("aoa_more_integration_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, aoa_more_integration_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ohp_integration_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ohp_integration_enabled)));
                
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("khie_integration_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, khie_integration_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("myhealth_integration_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, myhealth_integration_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ccproc_tsys_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccproc_tsys_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ccproc_tsys_total_charged"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccproc_tsys_total_charged)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ccproc_usaepay_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccproc_usaepay_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ccproc_usaepay_total_charged"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccproc_usaepay_total_charged)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ccproc_xpresslink_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccproc_xpresslink_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ccproc_xpresslink_total_charged"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, ccproc_xpresslink_total_charged)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insurance_cc_total_charged"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, insurance_cc_total_charged)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("timeclock_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, timeclock_enabled)));
                
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("cl_ordering_abb_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, cl_ordering_abb_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("cl_ordering_edr_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, cl_ordering_edr_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("cl_ordering_oogp_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, cl_ordering_oogp_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("cl_ordering_wisvis_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, cl_ordering_wisvis_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("eyecore_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, eyecore_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("billflash_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, billflash_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("zeiss_forum_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, zeiss_forum_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("eyecarrot_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, eyecarrot_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("lensferry_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lensferry_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("codesafe_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, codesafe_enabled)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("eyecare_live_enabled"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, eyecare_live_enabled)));

                // Same serialize-then-zip step for the table info collection; the read side
                // decodes it with the same generic type.
                Byte[] dbtb_info_anlt_coll_data = CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString<DatabaseTableInfoAnalyticsCollection>(this.dbTableInfoAnalyticsColl));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("dbtb_info_anlt_coll_data"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, dbtb_info_anlt_coll_data)));

                // Same step for the per-table status rows; changing the serializer here requires
                // the matching change in setMemberFromSqlValue.
                Byte[] table_status_dt_data = CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString<System.Data.DataTable>(this.tableStatusDT));
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("table_status_dt_data"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, table_status_dt_data)));
            }
        }

        /// <summary>
        /// Reports the key as set whatever gartelixid holds, including null.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return true;
        }

        /// <summary>
        /// Instance access to the shared static column list; every instance returns the same list.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }
        /// <summary>
        /// Row key, used by IdListDerived and getBaseSqlValues_id and as the optional filter in
        /// ListContainer.select; getFromSystem takes it from getRALNEDORUpdates.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> gartelixid;
        /// <summary>
        /// Time the snapshot was taken, set from NORMETOClock.getNow in getFromSystem and compared
        /// with LessThan in ListContainer.select.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<DateTime> last_sync_datetime;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> emp_count;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> patient_count;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> location_count;
        /// <summary>
        /// Filled from getClearingHouse; null is stored as is.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public String clearing_house_name;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> claim_count;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> abb_order_count;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> ogp_order_count;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> wis_order_count;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> ccproc_enabled;
        /// <summary>
        /// Total returned by getTotalPatientCharges when called with 1 and a null name, unlike the
        /// per-processor totals further down which pass a name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int64> ccproc_total_charged;
        [System.Xml.Serialization.XmlIgnore]
        public String third_party_name;
        /// <summary>
        /// Filled through an out parameter of getThirdParty together with third_party_enabled and
        /// third_party_name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Char> third_party_satisfied;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> third_party_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> allscripts_dr_w_account_count;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> direct_email_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> tab_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> vsp_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> dvi_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> vw_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> use_new_passwords;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> frame_order_count;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int32> cl_order_count;
        /// <summary>
        /// Copy of the rows returned by show variables;, with column types adjusted in
        /// getFromSystem; stored compressed in status_dt_data.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Data.DataTable statusDT;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> instant_messaging_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> aoa_more_integration_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> ohp_integration_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> khie_integration_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> myhealth_integration_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> ccproc_tsys_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int64> ccproc_tsys_total_charged;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> ccproc_usaepay_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int64> ccproc_usaepay_total_charged;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> ccproc_xpresslink_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int64> ccproc_xpresslink_total_charged;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Int64> insurance_cc_total_charged;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> timeclock_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> cl_ordering_abb_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> cl_ordering_edr_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> cl_ordering_oogp_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> cl_ordering_wisvis_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> eyecore_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> billflash_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> zeiss_forum_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> eyecarrot_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> lensferry_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> codesafe_enabled;
        [System.Xml.Serialization.XmlIgnore]
        public Nullable<Boolean> eyecare_live_enabled;
        /// <summary>
        /// Table entries gathered in getFromSystem from TableInfo rows and three configuration
        /// counts; stored compressed in dbtb_info_anlt_coll_data.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DatabaseTableInfoAnalyticsCollection dbTableInfoAnalyticsColl;
        /// <summary>
        /// Copy of the rows returned by show table status;, adjusted in the same way as statusDT;
        /// stored compressed in table_status_dt_data.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Data.DataTable tableStatusDT;

        /// <summary>
        /// Builds a new instance from the current system and returns it without saving it. It reads
        /// admin counts and settings, the server variables, company flags, three HL7 service
        /// lookups, the credit card configuration, per-location ordering settings, other
        /// configuration entries, two table counts and the table info data. There is no try or
        /// catch here, so an exception from any of these calls leaves the method without a result.
        /// </summary>
        public static CustomerAnalytics getFromSystem()
        {
            CustomerAnalytics ret = new CustomerAnalytics();
            // Key for the snapshot, taken from the result of getRALNEDORUpdates called with both
            // arguments false.
            ret.gartelixid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
            // Snapshot time.
            ret.last_sync_datetime = NORMETOClock.getNow();
            // The counts are cast to int to fit the Int32 fields.
            ret.emp_count = (int)NORMETOAdmin.Admin.getEmployeeCount();
            ret.patient_count = (int)NORMETOAdmin.Admin.getPatientCount();
            ret.location_count = (int)NORMETOAdmin.Admin.getLocationCount();
            ret.clearing_house_name = NORMETOAdmin.Admin.getClearingHouse();
            ret.claim_count = (int)NORMETOAdmin.Admin.getClaimCount();
            ret.abb_order_count = (int)NORMETOAdmin.Admin.getAbbOrderCount();
            ret.ogp_order_count = (int)NORMETOAdmin.Admin.getOgpOrderCount();
            ret.wis_order_count = (int)NORMETOAdmin.Admin.getWisOrderCount();
            // Overall enabled flag; the flags of the individual processors come from the credit
            // card configuration further down.
            ret.ccproc_enabled = NORMETOAdmin.Admin.getCCProcEnabled();
            // Out target of getTotalPatientCharges; each later call overwrites it and this method
            // does not read it.
            AuditLog_RecordAction.AddWrapper auditWrapper = null;
            // First argument 1 with a null name; the per-processor totals pass the same 1 with a
            // name, and the insurance total passes 22 with null.
            ret.ccproc_total_charged = NORMETOAdmin.Admin.getTotalPatientCharges(1, null, out auditWrapper);
            // Writes three fields at once through out arguments, directly into the new instance.
            NORMETOAdmin.Admin.getThirdParty(out ret.third_party_enabled, out ret.third_party_name, out ret.third_party_satisfied);
            // Unlike the counts above, this result is assigned without a cast.
            ret.allscripts_dr_w_account_count = NORMETOAdmin.Admin.getAllscriptsUniqueAccounts();
            ret.direct_email_enabled = NORMETOAdmin.Admin.getDirectEmailEnabled();
            ret.tab_enabled = NORMETOAdmin.Admin.getTabEnabled();
            ret.vsp_enabled = NORMETOAdmin.Admin.getVspActive();
            ret.dvi_enabled = NORMETOAdmin.Admin.getDviEnabled();
            ret.vw_enabled = NORMETOAdmin.Admin.getVisionWebEnabled();
            ret.use_new_passwords = NORMETOAdmin.Admin.useNewPasswords();
            ret.frame_order_count = (int)NORMETOAdmin.Admin.getFrameOrderCount();
            ret.cl_order_count = (int)NORMETOAdmin.Admin.getCLOrderCount();

            // MySQL statement listing the server variables; the result is copied into statusDT
            // below.
            DataTable dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show variables;");
            // A null or empty result leaves statusDT null, which the write path then serializes as
            // is.
            if (dt.NotNullOrEmpty())
            {
                // DataTable.Clone copies the columns but no rows, so column types can still be
                // changed before any data is added.
                ret.statusDT = dt.Clone();
                // The loop has to run before ImportRow, because ADO.NET refuses to change a
                // column's DataType once the table holds data.
                for (int iii = 0; iii < ret.statusDT.Columns.Count; ++iii)
                {
                    // String columns with a length limit get one more character; columns with no
                    // limit have MaxLength -1 and fail the >= 0 test. Example: a limit of 64
                    // becomes 65.
                    if (ret.statusDT.Columns[iii].DataType.Equals(typeof(String)) && ret.statusDT.Columns[iii].MaxLength >= 0) { ret.statusDT.Columns[iii].MaxLength += 1; }
                    // Columns whose type name contains MySqlDateTime are switched to
                    // System.DateTime, so the copy holds plain framework date values.
                    if (ret.statusDT.Columns[iii].DataType.ToString().Contains("MySqlDateTime")) { ret.statusDT.Columns[iii].DataType = typeof(System.DateTime); }
                }
                // ImportRow copies each row into the adjusted schema, converting values to the new
                // column types.
                foreach (DataRow iii_row in dt.Rows) { ret.statusDT.ImportRow(iii_row); }
            }

            // Company settings read once and used for both the messaging and the time clock flags.
            Company company = NORMETOAdmin.Admin.getComp();

            // Stored inverted: the company flag turns messaging off, so false there becomes true
            // here.
            ret.instant_messaging_enabled = !company.turnOffMessaging;

            // Probe object used as a filter for hl7ServiceSelect: a service name plus active true.
            HL7Service service = new HL7Service();
            List<HL7Service> hl7ServiceList = null;

            //OHP
            service.name = OneHealthPortMessageSystem.SystemProp.ServiceName;
            // Only services marked active count toward an enabled integration.
            service.active = true;
            hl7ServiceList = null;
            // Searches the local database across all tables, newest tables first, for at most one
            // match; the lookup only tests whether any exists.
            NORMETOAdmin.Admin.hl7ServiceSelect(
                dbLoc       : RensaFen.DatabaseLocation.Local,
                selectFromAllTbls : true,
                orderTablesDesc : true,
                limit : 1,
                hl7Service : service,
                hl7ServiceList : out hl7ServiceList
                );
            // Enabled when at least one active service with that name was found; a null or empty
            // list gives false.
            ret.ohp_integration_enabled = hl7ServiceList.NotNullOrEmpty();

            //KHIE
            service = new HL7Service();
            // A new probe is built for each service, so no field set on the previous filter
            // carries into this one.
            service.name = KhieMessageSystem.SystemProp.ServiceName;
            service.active = true;
            hl7ServiceList = null;
            NORMETOAdmin.Admin.hl7ServiceSelect(
                dbLoc       : RensaFen.DatabaseLocation.Local,
                selectFromAllTbls : true,
                orderTablesDesc : true,
                limit : 1,
                hl7Service : service,
                hl7ServiceList : out hl7ServiceList
                );
            // Same existence test as for the first service.
            ret.khie_integration_enabled = hl7ServiceList.NotNullOrEmpty();

            //MyHealth
            service = new HL7Service();
            service.name = MyHealthMessageSystem.SystemProp.ServiceName;
            service.active = true;
            hl7ServiceList = null;
            NORMETOAdmin.Admin.hl7ServiceSelect(
                dbLoc       : RensaFen.DatabaseLocation.Local,
                selectFromAllTbls : true,
                orderTablesDesc : true,
                limit : 1,
                hl7Service : service,
                hl7ServiceList : out hl7ServiceList
                );
            // Third and last HL7 existence test.
            ret.myhealth_integration_enabled = hl7ServiceList.NotNullOrEmpty();

            // Credit card configuration read once; each enabled flag below is read from it by
            // element name.
            string credit_card_config_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo);
            // getBoolFromXML returns a plain bool here, so each of these flags is always true or
            // false, never null.
            ret.ccproc_tsys_enabled = credit_card_config_ini.getBoolFromXML("Tsys_Enabled");
            // Per-processor total: the same first argument 1 as the overall total, with this
            // processor's name string.
            ret.ccproc_tsys_total_charged = NORMETOAdmin.Admin.getTotalPatientCharges(1, "TSYS", out auditWrapper);
            // Each processor has its own enabled flag in the configuration and its own charge
            // total from the database.
            ret.ccproc_usaepay_enabled = credit_card_config_ini.getBoolFromXML("USAePay_Enabled");
            ret.ccproc_usaepay_total_charged = NORMETOAdmin.Admin.getTotalPatientCharges(1, "USAePay", out auditWrapper);
            // The name string passed for this processor's total is not the same text as its flag
            // key on this line.
            ret.ccproc_xpresslink_enabled = credit_card_config_ini.getBoolFromXML("XpressLink_Enabled");
            ret.ccproc_xpresslink_total_charged = NORMETOAdmin.Admin.getTotalPatientCharges(1, "XCharge", out auditWrapper);
            // Passes 22 with no name; the result is kept separately from the processor totals.
            ret.insurance_cc_total_charged = NORMETOAdmin.Admin.getTotalPatientCharges(22, null, out auditWrapper);

            // Copied straight from the company settings read above.
            ret.timeclock_enabled = company.enableTimeClock;

            #region CL ORDER TYPES

            // Locations shared by the four ordering checks below and by the per-location check
            // further down.
            List<NORMETOLocation> locations = new List<NORMETOLocation>();
            locations.AddRange(NORMETOAdmin.Admin.getLocs(false, false));

            // Each of the four ordering flags is found the same way: the configuration for that
            // ordering type is read once, CLOrderSettings is built for each location in turn, and
            // the loop stops at the first active one. With locations 3 and 7, where only 7 is
            // active, the flag becomes true on the second pass; with no locations it stays false.
            bool cl_ordering_abb_enabled = false;
            if (locations.NotNullOrEmpty())
            {
                string ini_data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.ABBConciseSettings);
                foreach (NORMETOLocation loc in locations)
                {
                    CLOrderSettings clOrderSettings = new CLOrderSettings(ini_data, loc.locid);
                    // Inactive locations are skipped, so one active location anywhere is enough
                    // for the flag.
                    if (!clOrderSettings.active) { continue; }
                    cl_ordering_abb_enabled = true;
                    // No need to check the remaining locations once one active location is found.
                    break;
                }
            }
            ret.cl_ordering_abb_enabled = cl_ordering_abb_enabled;

            // Same per-location scan, using the EDrSettings configuration.
            bool cl_ordering_edr_enabled = false;
            if (locations.NotNullOrEmpty())
            {
                string ini_data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.EDrSettings);
                foreach (NORMETOLocation loc in locations)
                {
                    CLOrderSettings clOrderSettings = new CLOrderSettings(ini_data, loc.locid);
                    if (!clOrderSettings.active) { continue; }
                    cl_ordering_edr_enabled = true;
                    break;
                }
            }
            ret.cl_ordering_edr_enabled = cl_ordering_edr_enabled;

            // Same per-location scan, using the OGPSettings configuration.
            bool cl_ordering_oogp_enabled = false;
            if (locations.NotNullOrEmpty())
            {
                string ini_data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.OGPSettings);
                foreach (NORMETOLocation loc in locations)
                {
                    CLOrderSettings clOrderSettings = new CLOrderSettings(ini_data, loc.locid);
                    if (!clOrderSettings.active) { continue; }
                    cl_ordering_oogp_enabled = true;
                    break;
                }
            }
            ret.cl_ordering_oogp_enabled = cl_ordering_oogp_enabled;

            // Same per-location scan, using the WISSettings configuration.
            bool cl_ordering_wisvis_enabled = false;
            if (locations.NotNullOrEmpty())
            {
                string ini_data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.WISSettings);
                foreach (NORMETOLocation loc in locations)
                {
                    CLOrderSettings clOrderSettings = new CLOrderSettings(ini_data, loc.locid);
                    if (!clOrderSettings.active) { continue; }
                    cl_ordering_wisvis_enabled = true;
                    break;
                }
            }
            ret.cl_ordering_wisvis_enabled = cl_ordering_wisvis_enabled;

            #endregion

            // Flag read from a single element of this configuration.
            string eyecore_config_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.EyeCor);
            ret.eyecore_enabled = eyecore_config_ini.getBoolFromXML("a");

            string billflash_config_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.BillFlash);
            // Enabled only when both configuration entries are non-empty; a missing configuration
            // gives empty values and so false.
            ret.billflash_enabled = !String.IsNullOrEmpty(billflash_config_ini.getStrFromXML("a")) && !String.IsNullOrEmpty(billflash_config_ini.getStrFromXML("b"));

            // Stays false when the configuration is empty or does not deserialize to an object.
            Boolean zeiss_forum_enabled = false;
            string zeiss_forum_config_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.ZeissFORUM);
            if (!String.IsNullOrEmpty(zeiss_forum_config_ini))
            {
                // This configuration is stored as XML for a ZeissForumData object rather than read
                // one element at a time.
                ZeissForumData zeissForumData = NORMETOAdmin.XmlDeserializeFromString<ZeissForumData>(zeiss_forum_config_ini);
                if (zeissForumData != null) zeiss_forum_enabled = zeissForumData.enabled;
            }
            ret.zeiss_forum_enabled = zeiss_forum_enabled;

            // Enabled when the eyecarrot table has at least one row; a null or empty result keeps
            // the count at 0, so the flag is false.
            int eyecarrot_enabled_count = 0;
            DataTable eyecarrot_dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("select count(*) from eyecarrot;");
            // Reads the single count from the column named count(*), which is the default name
            // MySQL gives an unaliased count.
            if (eyecarrot_dt.NotNullOrEmpty()) { eyecarrot_enabled_count = eyecarrot_dt.Rows[0].getValueForColumn<int>("count(*)"); }
            ret.eyecarrot_enabled = (eyecarrot_enabled_count > 0);

            // Flag read from a single element of this configuration.
            string lensferry_config_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Lensferry);
            ret.lensferry_enabled = lensferry_config_ini.getBoolFromXML("a");

            // Enabled when the configuration exists and holds a true flag for at least one
            // location; the element name is t followed by the location id, so location 5 is read
            // from t5.
            bool codesafe_enabled = false;
            string code_safe_config_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
            if (!String.IsNullOrEmpty(code_safe_config_ini) && locations.NotNullOrEmpty())
            {
                foreach (NORMETOLocation loc in locations) {
                    // Locations whose flag is false or absent are skipped.
                    if (!code_safe_config_ini.getBoolFromXML("t" + loc.locid)) { continue; }
                    codesafe_enabled = true;
                    break;
                }
            }
            ret.codesafe_enabled = codesafe_enabled;

            // Same row count test as above, against the cooldoc table.
            int eyecare_live_enabled_count = 0;
            DataTable eyecare_live_dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("select count(*) from cooldoc;");
            if (eyecare_live_dt.NotNullOrEmpty()) { eyecare_live_enabled_count = eyecare_live_dt.Rows[0].getValueForColumn<int>("count(*)"); }
            ret.eyecare_live_enabled = (eyecare_live_enabled_count > 0);

            #region TABLE INFO

            // Container for the rows returned by TableInfo; select fills it with those rows.
            TableInfo.ListContainer tableInfoListContainer = new TableInfo.ListContainer();

            tableInfoListContainer.select();

            // Starts null and is passed by ref to ValneVo.Add, which receives it even before any
            // entry is added.
            List<DatabaseTableInfoAnalytics> dbTableInfoAnalyticsList = null;
            if (tableInfoListContainer.NotNullOrEmpty())
            { 
                foreach (TableInfo tableInfo in tableInfoListContainer.list)
                {
                    // One entry per TableInfo row, tagged as coming from TableInfo and carrying
                    // that table's name and current table number.
                    DatabaseTableInfoAnalytics dbTableInfoAnalytics = new DatabaseTableInfoAnalytics(DatabaseTableInfoAnalytics.InfoSourceEnum.TableInfo, tableInfo.tableName, tableInfo.currTableNumber);
                    ValneVo.Add(ref dbTableInfoAnalyticsList, dbTableInfoAnalytics);
                }
            }
            // Scratch variables shared by the three configuration counts below; each block resets
            // them first so no value leaks from the previous block.
            String str = null;
            int num = 0;
            Nullable<int> num_nullable = null;
            DatabaseTableInfoAnalytics dbTableInfoAnalytics_iniFile;

            str = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.UserLog_Count);
            num = 0;
            num_nullable = null;
            // Parses the stored count. A value such as 1200 gives 1200, while an empty or
            // non-numeric value gives a null count rather than 0.
            if (!String.IsNullOrEmpty(str) && Int32.TryParse(str, out num)) { num_nullable = num; }
            // Entries from configuration data are tagged INI_Files, which tells them apart from
            // the TableInfo entries above.
            dbTableInfoAnalytics_iniFile = new DatabaseTableInfoAnalytics(DatabaseTableInfoAnalytics.InfoSourceEnum.INI_Files, "user_log", num_nullable);
            ValneVo.Add(ref dbTableInfoAnalyticsList, dbTableInfoAnalytics_iniFile);

            // Same parse as for user_log, for the mcs_log entry.
            str = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MCS_LOG_Count);
            num = 0;
            num_nullable = null;
            if (!String.IsNullOrEmpty(str) && Int32.TryParse(str, out num)) { num_nullable = num; }
            dbTableInfoAnalytics_iniFile = new DatabaseTableInfoAnalytics(DatabaseTableInfoAnalytics.InfoSourceEnum.INI_Files, "mcs_log", num_nullable);
            ValneVo.Add(ref dbTableInfoAnalyticsList, dbTableInfoAnalytics_iniFile);

            // Same parse again, for the hl7_entity entry.
            str = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.HL7Entity_Count);
            num = 0;
            num_nullable = null;
            if (!String.IsNullOrEmpty(str) && Int32.TryParse(str, out num)) { num_nullable = num; }
            dbTableInfoAnalytics_iniFile = new DatabaseTableInfoAnalytics(DatabaseTableInfoAnalytics.InfoSourceEnum.INI_Files, "hl7_entity", num_nullable);
            ValneVo.Add(ref dbTableInfoAnalyticsList, dbTableInfoAnalytics_iniFile);

            // Wraps the list, which always contains at least the three configuration entries added
            // just above.
            ret.dbTableInfoAnalyticsColl = new DatabaseTableInfoAnalyticsCollection(dbTableInfoAnalyticsList);

            // Same capture as for statusDT: the schema is cloned, string limits are raised by one,
            // MySqlDateTime columns become DateTime, and only then are the rows imported.
            DataTable table_status_dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show table status;");
            if (table_status_dt.NotNullOrEmpty()) {
                // Clone copies no rows, so the column changes below are made while the copy is
                // still empty.
                ret.tableStatusDT = table_status_dt.Clone();
                for (int iii = 0; iii < ret.tableStatusDT.Columns.Count; ++iii) {
                    if (ret.tableStatusDT.Columns[iii].DataType.Equals(typeof(String)) && ret.tableStatusDT.Columns[iii].MaxLength >= 0) { ret.tableStatusDT.Columns[iii].MaxLength += 1; }
                    if (ret.tableStatusDT.Columns[iii].DataType.ToString().Contains("MySqlDateTime")) { ret.tableStatusDT.Columns[iii].DataType = typeof(System.DateTime); }
                }
                // Rows are imported only after all column changes are done.
                foreach (DataRow table_status_dt_row in table_status_dt.Rows) { ret.tableStatusDT.ImportRow(table_status_dt_row); }
            }

            #endregion

            // The caller decides whether and when to save the snapshot.
            return ret;
        }

        /// <summary>
        /// Loads saved CustomerAnalytics rows from the same Web location and PatientPortal database
        /// the class itself is bound to.
        /// </summary>
        public class ListContainer : 
            NORMETOObjectListContainer<CustomerAnalytics>
        {
            
			/// <summary>
			/// Binds the container to that same location and database, so queries built here run
			/// against the table the rows were saved to.
			/// </summary>
			public ListContainer()
            : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal) { }


            /// <summary>
            /// Both filters are optional. gartelixid adds a match on the key, and datetime keeps
            /// rows whose last_sync_datetime is strictly earlier. select(42, t) returns the rows
            /// for 42 saved before t, while select(null, null) adds no condition. The result is
            /// whatever the base sqlSelect reports.
            /// </summary>
            public bool select(int? gartelixid, DateTime? datetime)
            {
                // Columns come from ValneVo.getNewList over the static list rather than from the
                // shared list object itself.
                SqlColumnCollection cols = new SqlColumnCollection(ValneVo.getNewList(CustomerAnalytics.SqlColumnListStatic));

                SqlQueryConditionCollection cond = new SqlQueryConditionCollection();
                SqlColumn col = null;

                if (gartelixid.HasValue)
                {
                    // Looked up by name in the same sorted static list that the instance methods
                    // use.
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelixid"), CustomerAnalytics.SqlColumnListStatic, SqlColumn.CompareName());
                    // Added with no operator argument, unlike the datetime condition below, which
                    // names LessThan.
                    cond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixid.Value)));
                }
                if (datetime.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_sync_datetime"), CustomerAnalytics.SqlColumnListStatic, SqlColumn.CompareName());
                    // LessThan makes the cutoff exclusive, so a row saved exactly at datetime is
                    // not returned.
                    cond.setColumn(new SqlQueryCondition(new SqlColumnValue(col, datetime.Value), SqlQueryCondition.Operator.LessThan));
                }

                // Runs the select with the columns and conditions built above; null and false are
                // passed as the first and last arguments.
                return base.sqlSelect(null, cols, cond, false);
            }
        }
    }
}
