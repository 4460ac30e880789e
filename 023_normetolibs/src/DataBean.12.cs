/*
 * Data-access methods for HL7 service actions, the HL7 service enabled setting, per-account
 * marketing values, PQRS preset collections and appointment waitlist entries, plus a location
 * select that asks only for locid. Most methods build SQL text, run it through
 * SqlHandler.MainDatabaseHandler(), and read rows from a DatabaseReader that is closed on every
 * return path. Writes usually count as successful only when exactly one row is affected, and only
 * then do the market and waitlist methods record an audit entry. Inserts learn their new id by
 * reading the row back afterwards, so that read must follow the insert. PQRS collections and
 * waitlist entries are stored as serialized XML, and the id, name, date and flag columns override
 * the deserialized values on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs {
    public partial class DataBean {
        /// <summary>
        /// Delegates the query to hl7EntitySelect and wraps each returned base entity in an
        /// HL7ServiceAction built with true as its second argument. It returns false with a null
        /// out list when hl7EntitySelect fails; otherwise it returns what NotNullOrEmpty reports on
        /// the built list, so a successful select with no rows yields an empty list and false.
        /// </summary>
        public bool hl7ServiceActionSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, bool? orderTablesDesc, int? limit, HL7ServiceAction hl7ServiceAction, SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, bool data, out List<HL7ServiceAction> hl7ServiceActionList) {

            // Replaces a null template with a fresh instance, so hl7EntitySelect always receives
            // an object to filter on.
            if(hl7ServiceAction == null) hl7ServiceAction = new HL7ServiceAction();

            // The out parameter must be assigned before the early return on the next select
            // failure.
            hl7ServiceActionList = null;

            List<HL7BaseEntity> baseEntityList = null;
            if (!hl7EntitySelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, hl7ServiceAction, colColl, queryCondColl, data, out baseEntityList)) return false;

            hl7ServiceActionList = new List<HL7ServiceAction>();
            foreach (HL7BaseEntity baseEntity in baseEntityList)
                hl7ServiceActionList.Add(new HL7ServiceAction(baseEntity, true));

            return hl7ServiceActionList.NotNullOrEmpty();
        }

        /// <summary>
        /// Selects, from the HIE database, the newest entity_type 5 row for each gartelix_id and
        /// hie_type pair and wraps each one as an HL7ServiceAction built with false. The column
        /// collection tells hl7EntitySelect_HieDb how to read each selected column, so its order
        /// and types must match the select list. For example, if a pair has rows at times T1 &lt;
        /// T2, the subquery yields c = T2 and only the T2 row survives the join.
        /// </summary>
        public bool hl7ServiceActionSelect_getUnique_HieDb(out List<HL7ServiceAction> hl7ServiceActionList) {
            hl7ServiceActionList = null;

            SqlColumnCollection colColl = new SqlColumnCollection();
            // These five entries follow the outer select order: id, gartelix_id, entity_type,
            // hie_type, last_modified_date.
            colColl.colList.Add(new SqlColumn(HL7BaseEntity.SqlTableFields.Id.GetEnumDescription(), (int)HL7BaseEntity.SqlTableFields.Id, SqlColumn.DataType.Int64));
            colColl.colList.Add(new SqlColumn(HL7BaseEntity.SqlTableFields.GarteLixId.GetEnumDescription(), (int)HL7BaseEntity.SqlTableFields.GarteLixId, SqlColumn.DataType.Int32));
            colColl.colList.Add(new SqlColumn(HL7BaseEntity.SqlTableFields.EntityType.GetEnumDescription(), (int)HL7BaseEntity.SqlTableFields.EntityType, SqlColumn.DataType.Int32));
            colColl.colList.Add(new SqlColumn(HL7BaseEntity.SqlTableFields.HieType.GetEnumDescription(), (int)HL7BaseEntity.SqlTableFields.HieType, SqlColumn.DataType.Int32));
            colColl.colList.Add(new SqlColumn(HL7BaseEntity.SqlTableFields.LastModifiedDate.GetEnumDescription(), (int)HL7BaseEntity.SqlTableFields.LastModifiedDate, SqlColumn.DataType.DateTime));

            StringBuilder sb = new StringBuilder();
            // The [TABLE_NAME] token is written into both the outer and inner FROM clauses, and
            // the whole string is passed unchanged to hl7EntitySelect_HieDb.
            sb.Append("select a.id,a.gartelix_id,a.entity_type,a.hie_type,a.last_modified_date from [TABLE_NAME] as a inner join ");
            // The subquery groups only by gartelix_id and hie_type; entity_type is still selected,
            // but the where clause limits it to one value, so each group has a single entity_type.
            sb.Append("(select gartelix_id,hie_type,entity_type,max(last_modified_date) as c from [TABLE_NAME] ");
            sb.Append("where entity_type = 5 ");
            sb.Append("group by gartelix_id,hie_type) ");
            // Joining on the latest date keeps only outer rows whose last_modified_date equals
            // their group's maximum.
            sb.Append("as b on a.last_modified_date = c and a.gartelix_id = b.gartelix_id and a.hie_type = b.hie_type ");
            // The outer group by keeps one row per gartelix_id and hie_type pair when several
            // rows share the same latest date.
            sb.Append("and a.entity_type = b.entity_type where a.entity_type = 5 group by a.gartelix_id,a.hie_type;");

            List<HL7BaseEntity> baseEntityList = null;
            // On failure the out list stays null and false is returned.
            if (!hl7EntitySelect_HieDb(colColl, sb.ToString(), out baseEntityList)) return false;

            hl7ServiceActionList = new List<HL7ServiceAction>();
            foreach (HL7BaseEntity baseEntity in baseEntityList)
                hl7ServiceActionList.Add(new HL7ServiceAction(baseEntity, false));

            return hl7ServiceActionList.NotNullOrEmpty();
        }

        /// <summary>
        /// Keeps the Enabled flag in the XML stored under INI entry 79 in step with whether a local
        /// active HL7 service exists. It queries with an HL7Service template whose active flag is
        /// true; enabled is true when any service comes back. It writes only when the stored flag
        /// is missing or differs from that result.
        /// </summary>
        public void saveHl7ServiceSettings() {
            HL7Service hl7Service = new HL7Service();
            hl7Service.active = true;

            List<HL7Service> hl7ServiceList = null;
            NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, hl7Service, out hl7ServiceList);
            bool enabled = hl7ServiceList.NotNullOrEmpty();

            // An empty or missing INI string leaves xmlEnabled null, which forces the write below.
            string xmlStr = this.getINIdata(79);
            bool? xmlEnabled = null;
            if (!string.IsNullOrEmpty(xmlStr))
                xmlEnabled = CNIcomponent.getBoolFromXML(xmlStr, "Enabled");

            // Returns without writing when the stored flag already equals the database state, so a
            // matching value costs no INI update.
            if (xmlEnabled.HasValue)
                if (enabled.Equals(xmlEnabled.Value))
                    return;

            // The Enabled value is set on the current XML string, which may be empty when nothing
            // was stored yet.
            xmlStr = CNIcomponent.updateXML(xmlStr, "Enabled", enabled);

            NORMETO_SSH_DB.ExternalDB? externalDb = null;
            this.updateINIFile(79, 1, xmlStr, false, externalDb);
        }

        #region Marketing

        /// <summary>
        /// Upserts each market in turn; each call does its own lookup and write, so some may be
        /// saved before a later one fails.
        /// </summary>
        public void updateMarkets(int acctid, List<Market> marketList) {
            foreach (Market market in marketList)
                this.updateMarket(acctid, market);
        }

        /// <summary>
        /// Upserts one market row for the account, keyed by acctid and market id. It first sets the
        /// market's acctid, which changes the caller's object, and then looks for an existing row.
        /// With no match it inserts; otherwise it updates and uses the stored row as the audit
        /// before-state. An audit action is built only when audit logging is enabled, and it is
        /// recorded only when the statement affects exactly one row.
        /// </summary>
        public void updateMarket(int acctid, Market market) {
            market.acctid = acctid;
            List<Market> mktList = this.getMarkets(acctid, new List<long>() { market.Id });
            string sqlStr;
            AuditLog_RecordAction arAction = null;
            // An empty or null lookup result means no row exists yet for this acctid and id, so
            // the insert path is taken.
            if (!mktList.NotNullOrEmpty()) {
                sqlStr = "insert into pat_markets (acctid,id,name,controlType,value) values (" +
                    acctid + "," + market.Id + "," + validateStr(market.Name) + "," + market.getControlTypeInt() +
                    "," + validateStr(market.getValueString()) + ")";
                if (AuditLog_Status.auditLogIsEnabled())
                    arAction = new AuditLog_RecordAction(acctid, null, false, market.Id, null, "pat_markets", 0, sqlStr, NORMETOAdmin.DataType.Marketing, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, false, null, null, market);
            } else {
                // The stored row is kept so the update audit record can hold both the old and the
                // new market.
                Market matchMarket = mktList[0];
                sqlStr = "update pat_markets set name=" + validateStr(market.Name) + ",controlType=" + market.getControlTypeInt() +
                    ",value=" + validateStr(market.getValueString()) +
                    " where acctid = " + acctid + " and id = " + market.Id;
                if (AuditLog_Status.auditLogIsEnabled())
                    arAction = new AuditLog_RecordAction(acctid, null, false, market.Id, null, "pat_markets", 0, sqlStr, NORMETOAdmin.DataType.Marketing, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, matchMarket, market);
            }
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sqlStr, false);
            if (result == 1)
                AuditLog_RecordAction.add(arAction);
        }

        /// <summary>
        /// Overload that passes a null id list, which returns every market for the account.
        /// </summary>
        public List<Market> getMarkets(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return this.getMarkets(acctid, null, out alAddWrap);
        }

        /// <summary>
        /// Overload for callers that do not need the audit wrapper; it discards it.
        /// </summary>
        public List<Market> getMarkets(int acctid, List<long> idList) {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return this.getMarkets(acctid, idList, out alAddWrap);
        }

        /// <summary>
        /// Builds a select on pat_markets for one account, optionally narrowed to a set of ids. A
        /// null or empty idList adds no id filter; for example, idList {3, 8} appends " and id in
        /// (3,8)". The query is audit-logged right after it runs, whether or not rows come back.
        /// The method never returns null: no reader or no rows gives an empty list.
        /// </summary>
        public List<Market> getMarkets(int acctid, List<long> idList, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;

            List<Market> mktList = new List<Market>();
            StringBuilder sb = new StringBuilder(
                "select acctid,id,name,controlType,value" +
                " from pat_markets where acctid = " + acctid
                );
            bool hasIdConditions = true;
            if (idList == null) hasIdConditions = false;
            if (idList != null && idList.Count < 1) hasIdConditions = false;
            if (hasIdConditions) {
                sb.Append(" and id in (");
                // Writes a comma after every id except the last.
                for (int i = 0; i < idList.Count; i++) {
                    sb.Append(idList[i]);
                    if (i != idList.Count - 1) sb.Append(",");
                }
                sb.Append(")");
            }
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            // The audit wrapper is created before the rows are read, so it is handed back even
            // when the result is empty.
            alAddWrap = AuditLog_RecordAction.add(acctid, null, "pat_markets", 0, NORMETOAdmin.DataType.Marketing, sb.ToString(), NORMETOAdmin.DataActionType.Query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return mktList;
            }
            do {
                Market market = new Market();
                market.acctid = reader.GetInt32(0);
                market.Id = reader.GetInt64(1);
                market.Name = reader.GetString(2);
                int controlInt = reader.GetInt32(3);
                string controlStr = reader.GetString(4);
                // The control type and value string are applied together, mirroring
                // getControlTypeInt and getValueString used when rows are written.
                market.setControlTypeAndValue(controlInt, controlStr);
                mktList.Add(market);
            } while (reader.Read());
            reader.Close();
            return mktList;
        }

        /// <summary>
        /// Returns from acctidList. If acctidList is null, creates the list and returns the list in result.
        /// </summary>
        /// <param name="market"></param>
        /// <param name="acctidList"></param>
        public void getMatchingMarketAcctids(Market market, ref List<int> acctidList) {
            // Finds accounts whose stored market matches this one on id, control type and value
            // string, and adds each acctid to the supplied list only if it is not already there.
            // Passing the same list across several calls builds a union: a list of {4} with result
            // rows 4, 9 and 9 ends as {4, 9}. A null list is replaced with a new one that the
            // caller receives through ref.
            if (acctidList == null) acctidList = new List<int>();

            string sqlStr = "select acctid from pat_markets" +
                " where id = " + market.Id + " and controlType = " + market.getControlTypeInt() + " and value = " + validateStr(market.getValueString());

            // The audit query entry is added before the query runs, with acctid 0 because no
            // single account is involved.
            AuditLog_RecordAction.add(0, true, market.Id, "pat_markets", 0, NORMETOAdmin.DataType.Marketing, sqlStr, NORMETOAdmin.DataActionType.Query);

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return;
            }
            do {
                int resultAcctid = reader.GetInt32(0);
                // Reads column 0 a second time; it is the same value as resultAcctid.
                if (!acctidList.Contains(resultAcctid)) acctidList.Add(reader.GetInt32(0));
            } while (reader.Read());
            reader.Close();
            return;
        }
        
        /// <summary>
        /// Returns each acctid that has at least one pat_markets row; the group by gives one row
        /// per account. It returns an empty list, never null, when no rows or no reader come back.
        /// </summary>
        public List<int> getAcctidsWithMarketing() {
            List<int> result = new List<int>();
            string sqlStr = "select acctid from pat_markets group by acctid";
            AuditLog_RecordAction.add(0, true, null, "pat_markets", 0, NORMETOAdmin.DataType.Marketing, sqlStr, NORMETOAdmin.DataActionType.Query);
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return result;
            }
            do {
                result.Add(reader.GetInt32(0));
            } while (reader.Read());
            reader.Close();
            return result;
        }

        #endregion
        #region PqrsDefaults

        /// <summary>
        /// Updates static defaults with the ones from the file in resx if specific compare criteria are met
        /// </summary>
        public void checkInsertStandardPqrsDefaultCollection(bool forceUpdate, bool makeMostRecentActive, bool enablePqrs) {
            // existing pqrs defaults
            List<PqrsPresetCollection> pqrsDefaultCollList = new List<PqrsPresetCollection>();
            // Syncs the static PQRS default collection stored in pqrs_defaults with the
            // PqrsStandardXml resource. It loads the id, active flag, name and date of every
            // static row, sorts them by unique name, then reads entry "pqrs0" from the resource.
            // That entry is either deleted by name or saved when no static row of that name
            // exists, the stored date is older than the file date, or forceUpdate is set; equal
            // dates do not trigger a save. The resource needs uniqueName, a yyyyMMdd lastModDate
            // and an inner xml element, or the entry is skipped.
            string sqlStr = "select id,active,pqrs_default_name,pqrs_default_last_mod_date" +
                " from pqrs_defaults where pqrs_default_is_static = 1";
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (reader == null || !reader.Read())
                DatabaseReader.close(reader);
            else {
                do {
                    long id = reader.GetInt64(0);
                    bool active = reader.GetBoolean(1);
                    string uniqueName = reader.GetString(2);
                    DateTime lastModDateTime = reader.GetDateTime(3);
                    PqrsPresetCollection pqrsDefaultColl = new PqrsPresetCollection();
                    pqrsDefaultColl.id = id;
                    pqrsDefaultColl.active = active;
                    pqrsDefaultColl.uniqueName = uniqueName;
                    pqrsDefaultColl.lastModDate = lastModDateTime;
                    pqrsDefaultColl.isStatic = true;
                    pqrsDefaultCollList.Add(pqrsDefaultColl);
                } while (reader.Read());
                reader.Close();
            }
            // Sorting by unique name uses the same comparer as the later name search in
            // SearchList_GetFirstMatching.
            ValneVo.Sort(ref pqrsDefaultCollList, PqrsPresetCollection.CompareUniqueName());

            // Parse file defaults
            string xmlStr = Files1.Properties.Resources.PqrsStandardXml;
            bool hasXml = false;
            if (xmlStr != null)
                if (!xmlStr.Equals(string.Empty)) {
                    // Turns escaped quotes in the resource text back into plain quotes before any
                    // XML parsing.
                    xmlStr = xmlStr.Replace("\\\"", "\"");
                    hasXml = true;
                }
            if (hasXml)
                for (int i = 0; i < 1; i++) { //check only one pqrs
                    // Element names are "pqrs" followed by the index, so with this loop bound only
                    // "pqrs0" is read.
                    string pqrsXml = CNIcomponent.getStrFromXML(xmlStr, "pqrs" + i);
                    if (string.IsNullOrEmpty(pqrsXml)) continue;
                    string uniqueName = CNIcomponent.getStrFromXML(pqrsXml, "uniqueName");
                    if (string.IsNullOrEmpty(uniqueName)) continue;
                    string lastModDateStr = CNIcomponent.getStrFromXML(pqrsXml, "lastModDate");
                    if (string.IsNullOrEmpty(lastModDateStr)) continue;
                    // A date that does not parse in yyyyMMdd format makes the entry be skipped
                    // rather than saved with no date.
                    DateTime? lastModDateTime = DateTimeHelpers.Parse(lastModDateStr, "yyyyMMdd");
                    if (!lastModDateTime.HasValue) continue;
                    bool delete = CNIcomponent.getBoolFromXML(pqrsXml, "delete");
                    if (delete)
                        SqlHandler.MainDatabaseHandler().runUpdate("delete from pqrs_defaults where pqrs_default_name = " + validateStr(uniqueName), false);
                    else {
                        // Decide whether to update
                        PqrsPresetCollection matchPqrsDefaultColl = new PqrsPresetCollection();
                        matchPqrsDefaultColl.uniqueName = uniqueName;
                        // Only the name is set on the probe object, because the comparer looks
                        // only at unique name.
                        PqrsPresetCollection foundPqrsDefaultColl = ValneVo.SearchList_GetFirstMatching(matchPqrsDefaultColl, pqrsDefaultCollList, PqrsPresetCollection.CompareUniqueName());
                        // An existing row whose lastModDate has no value is saved only when
                        // forceUpdate is set.
                        bool doUpdate = foundPqrsDefaultColl == null ||
                                            (foundPqrsDefaultColl != null && foundPqrsDefaultColl.lastModDate.HasValue && foundPqrsDefaultColl.lastModDate.Value < lastModDateTime.Value) ||
                                            forceUpdate;
                        if (!doUpdate) continue;

                        string pqrsDefaultXmlStr = CNIcomponent.getStrFromXML(pqrsXml, "xml");
                        if (string.IsNullOrEmpty(pqrsDefaultXmlStr)) continue;
                        PqrsPresetCollection pqrsPresetCollection = null;
                        // A resource entry that fails to deserialize is skipped; the exception is
                        // swallowed and the null check below continues the loop.
                        try {
                            pqrsPresetCollection = NORMETOAdmin.XmlDeserializeFromString<PqrsPresetCollection>(pqrsDefaultXmlStr);
                        } catch (Exception ex) { }
                        if (pqrsPresetCollection == null) continue;

                        // Carrying over the stored id makes updatePqrsDefaultCollection update the
                        // existing row instead of inserting, because it inserts only when id is
                        // below 1.
                        bool hasExisting = false;
                        long existId = -1;
                        bool existActive = false;
                        if (foundPqrsDefaultColl != null) {
                            hasExisting = true;
                            existId = foundPqrsDefaultColl.id;
                            // Without makeMostRecentActive, the stored active flag is kept, so a
                            // refresh from the file does not change which preset is active.
                            if (!makeMostRecentActive)
                                existActive = foundPqrsDefaultColl.active;                            
                        }
                        // From here the deserialized file collection replaces the found one, and
                        // the stored metadata is copied onto it.
                        foundPqrsDefaultColl = pqrsPresetCollection;
                        if (hasExisting) {
                            foundPqrsDefaultColl.id = existId;
                            if (!makeMostRecentActive)
                                foundPqrsDefaultColl.active = existActive;
                        }
                        foundPqrsDefaultColl.uniqueName = uniqueName;
                        foundPqrsDefaultColl.lastModDate = lastModDateTime;
                        foundPqrsDefaultColl.isStatic = true;

                        bool resetActive = false;
                        // Only a collection named "Pqrs2022" is forced active, and every row is
                        // first set inactive so at most one stays active after the save. If the
                        // save then fails, no row is left active.
                        if (makeMostRecentActive && string.Equals(uniqueName, "Pqrs2022")) {
                            foundPqrsDefaultColl.active = resetActive = true;
                            StringBuilder sb = new StringBuilder();
                            sb.Append("update pqrs_defaults set active = 0");
                            NORMETOAdmin.Admin.runUpdate(sb.ToString());
                        }
                        bool updated = this.updatePqrsDefaultCollection(foundPqrsDefaultColl);
                        // PQRS is enabled only when the save succeeded, this pass made the
                        // collection active, and the caller asked for it.
                        if (updated && resetActive && enablePqrs)
                            NORMETOAdmin.Admin.enablePqrs();
                    }
                }
        }

        /// <summary>
        /// Saves a preset collection to pqrs_defaults, inserting when id is below 1 and updating by
        /// id otherwise. A null lastModDate is stored as the date 1000-01-01, which
        /// getPqrsDefaultBundle turns back into null. The whole collection is serialized into the
        /// data column. It returns false for a null argument, when the write does not affect
        /// exactly one row, or when the new id cannot be read back after an insert.
        /// </summary>
        public bool updatePqrsDefaultCollection(PqrsPresetCollection pqrsDefaultColl) {
            if (pqrsDefaultColl == null) return false;
            string sqlStr;
            DateTime lastDateTime;
            if (pqrsDefaultColl.lastModDate == null)
                lastDateTime = new DateTime(1000, 1, 1, 0, 0, 0);
            else
                lastDateTime = pqrsDefaultColl.lastModDate.Value;
            string dataXmlStr = NORMETOAdmin.XmlSerializeToString(pqrsDefaultColl);
            if (pqrsDefaultColl.id < 1) {
                // inserting new static collection
                sqlStr = "insert into pqrs_defaults (pqrs_default_name,pqrs_default_is_static,pqrs_default_last_mod_date,active,data) values (" +
                                validateStr(pqrsDefaultColl.uniqueName) + "," +
                                validateBool(pqrsDefaultColl.isStatic) + "," +
                                validateDateTime(lastDateTime) + "," +
                                getBool(pqrsDefaultColl.active) + "," +
                                validateStr(dataXmlStr) +
                                ")";
                if (SqlHandler.MainDatabaseHandler().runUpdate(sqlStr, false) != 1) return false;
                // The new id is found by matching the exact serialized XML just written; if
                // identical XML already exists, max(id) picks the newest row.
                string sqlIdStr = "select max(id) from pqrs_defaults where data=" + validateStr(dataXmlStr) + " order by id desc limit 1";
                DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sqlIdStr);
                if (reader != null && reader.Read()) {
                    // Setting the id on the object means a later save of the same object takes the
                    // update path.
                    pqrsDefaultColl.id = reader.GetInt64(0);
                    reader.Close();
                    return true;
                } else {
                    DatabaseReader.close(reader);
                    return false;
                }
            } else {
                // updating existing
                sqlStr = new StringBuilder().Append("update pqrs_defaults set").Append(
                    " pqrs_default_name=").Append(validateStr(pqrsDefaultColl.uniqueName)
                    ).Append(",pqrs_default_is_static=").Append(validateBool(pqrsDefaultColl.isStatic)
                    ).Append(",pqrs_default_last_mod_date=").Append(validateDateTime(lastDateTime)
                    ).Append(",active=").Append(getBool(pqrsDefaultColl.active)
                    ).Append(",data=").Append(validateStr(dataXmlStr)
                    ).Append(" where id = ").Append(pqrsDefaultColl.id).ToString();
                if (SqlHandler.MainDatabaseHandler().runUpdate(sqlStr, false) != 1) return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes by id alone and returns true only when exactly one row was removed.
        /// </summary>
        public bool deletePqrsDefaultCollection(PqrsPresetCollection pqrsDefaultColl) {
            string sqlStr = "delete from pqrs_defaults where id = " + pqrsDefaultColl.id;
            return SqlHandler.MainDatabaseHandler().runUpdate(sqlStr, false) == 1;
        }

        /// <summary>
        /// Loads every pqrs_defaults row, static or not, into a bundle, with the id, name, static
        /// flag, date and active columns overriding the deserialized XML. An empty table gives an
        /// empty bundle. If any row's XML does not deserialize, the whole call returns null, after
        /// showing an error box only in an interactive session.
        /// </summary>
        public PqrsPresetBundle getPqrsDefaultBundle() {
            PqrsPresetBundle pqrsPresetBundle = new PqrsPresetBundle();
            StringBuilder sb = new StringBuilder(
                "select id,pqrs_default_name,pqrs_default_is_static,pqrs_default_last_mod_date,active,data" +
                " from pqrs_defaults"
                );
            DatabaseReader reader = null;
            // The finally block closes the reader on every exit, including the empty-result and
            // failed-deserialize returns.
            try {
                reader = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                if (reader == null || !reader.Read()) {
                    DatabaseReader.close(reader);
                    return pqrsPresetBundle;
                }
                do {
                    long id = reader.GetInt64(0);
                    string uniqueName = reader.GetString(1);
                    bool isStatic = reader.GetBoolean(2);
                    DateTime? lastModDate = null;
                    // A date column that cannot be read as a DateTime leaves lastModDate null.
                    try {
                        lastModDate = reader.GetDateTime(3);
                    } catch (Exception ex) { }
                    bool active = reader.GetBoolean(4);
                    string dataXmlStr = reader.GetString(5);
                    PqrsPresetCollection pqrsPresetColl = NORMETOAdmin.XmlDeserializeFromString<PqrsPresetCollection>(dataXmlStr);
                    if (pqrsPresetColl == null) {
                        if (Environment.UserInteractive) {
                            normeto.opti.utilities.CustomMessageBox.ShowBox("Error", "Failed to pull default PQRS Preset. Please contact GarteLix Support if you continue to receive this error");
                        }
                        return null;
                    }
                    pqrsPresetColl.id = id;
                    pqrsPresetColl.uniqueName = uniqueName;
                    pqrsPresetColl.isStatic = isStatic;
                    // The 1000-01-01 value written by updatePqrsDefaultCollection for a missing
                    // date is mapped back to null here.
                    if (lastModDate != null)
                        if (lastModDate.Value.Equals(new DateTime(1000, 1, 1, 0, 0, 0)))
                            lastModDate = null;
                    pqrsPresetColl.lastModDate = lastModDate;
                    pqrsPresetColl.active = active;
                    pqrsPresetBundle.defaultCollList.Add(pqrsPresetColl);
                } while (reader.Read());
            } finally {
                DatabaseReader.close(reader);
            }
            return pqrsPresetBundle;
        }

        /// <summary>
        /// Returns the first row with active = 1 as a collection with its column metadata applied,
        /// or null when no active row or no reader comes back. With no order by, which active row
        /// comes back when several exist is up to the database.
        /// </summary>
        public PqrsPresetCollection getActivePqrsPresetColl() {
            StringBuilder sb = new StringBuilder(
                "select id,active,data,pqrs_default_name,pqrs_default_last_mod_date,pqrs_default_is_static" +
                " from pqrs_defaults where active = 1 limit 1"
                );
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return null;
            } else {
                long id = reader.GetInt64(0);
                // Active is read as a 16-bit integer and compared to 1; given the where clause it
                // is 1 for any returned row.
                int active = reader.GetInt16(1);
                bool isActive = false;
                if (active == 1) isActive = true;
                string xmlStr = reader.GetString(2);
                string uniqueName = reader.GetString(3);
                // The date is read through getDate rather than GetDateTime directly.
                DateTime? lastModDate = getDate(reader, 4);
                bool isStatic = reader.GetBoolean(5);
                PqrsPresetCollection pqrsPresetColl = NORMETOAdmin.XmlDeserializeFromString<PqrsPresetCollection>(xmlStr);
                pqrsPresetColl.id = id;
                pqrsPresetColl.active = isActive;
                pqrsPresetColl.uniqueName = uniqueName;
                pqrsPresetColl.lastModDate = lastModDate;
                pqrsPresetColl.isStatic = isStatic;
                reader.Close();
                return pqrsPresetColl;
            }
        }

        /// <summary>
        /// Makes the static "Pqrs2022" rows active, then deactivates every row that is not a static
        /// row with that name. The order matters: the second statement leaves only static
        /// "Pqrs2022" rows active, and if none exist, no row is active afterwards.
        /// </summary>
        public void setPqrsToDefaultPreset() {
            StringBuilder sb = new StringBuilder();
            sb.Append("update pqrs_defaults set active = 1 where pqrs_default_name = 'Pqrs2022' and pqrs_default_is_static = 1");
            SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false);

            sb = new StringBuilder();
            sb.Append("update pqrs_defaults set active = 0 where pqrs_default_name != 'Pqrs2022' or pqrs_default_is_static = 0");
            SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false);
        }

        #endregion
        #region Waitlist

        /// <param name="acctid">If null, and id is given, run query to determine what the acctid is</param>
        public List<WaitlistEntry> selectWaitlistEntry(long? id, int? acctid, int? locid, int? limit) {
            // Overload for callers that do not need the audit wrapper.
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return this.selectWaitlistEntry(id, acctid, locid, limit, out alAddWrap);
        }

        /// <summary>
        /// Builds a select on appt_waitlist from any mix of id, acctid and locid joined by "and",
        /// newest first by id, with an optional limit. For example, id null, acctid 12, locid 3 and
        /// limit 1 give "... where acctid=12 and locid=3 order by id desc limit 1". It returns null
        /// rather than an empty list when no rows come back. The notes and primcontact columns
        /// override the values in the stored XML.
        /// </summary>
        public List<WaitlistEntry> selectWaitlistEntry(long? id, int? acctid, int? locid, int? limit, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;

            StringBuilder sb = new StringBuilder("select id, acctid, locid, notes, primcontact, xml from appt_waitlist");
            bool whereAdded = false;
            StringBuilder conditionSb = new StringBuilder();
            if (id != null) {
                // whereAdded is false for the first condition added, so " and" goes only between
                // conditions.
                if (whereAdded)
                    conditionSb.Append(" and");
                conditionSb.Append(" id=").Append(id.Value);
                whereAdded = true;
            }
            if (acctid != null) {
                if (whereAdded)
                    conditionSb.Append(" and");
                conditionSb.Append(" acctid=").Append(acctid.Value);
                whereAdded = true;
            }
            if (locid != null) {
                if (whereAdded)
                    conditionSb.Append(" and");
                conditionSb.Append(" locid=").Append(locid.Value);
                whereAdded = true;
            }
            if (conditionSb.Length > 0) {
                sb.Append(" where");
                sb.Append(conditionSb.ToString());
            }
            sb.Append(" order by id desc");
            if (limit != null)
                sb.Append(" limit ").Append(limit.Value);
            // The account for the audit entry is the given acctid when positive; otherwise, for a
            // positive id, a separate query looks up the row's acctid, and otherwise it stays 0.
            int newAcctId = 0;
            if (acctid != null && acctid.Value > 0)
                newAcctId = acctid.Value;
            else if (id != null && id.Value > 0) {
                DatabaseReader acctReader = SqlHandler.MainDatabaseHandler().runQuery("select acctid from appt_waitlist where id=" + id.Value);
                if (acctReader != null && acctReader.Read())
                    newAcctId = acctReader.GetInt32(0);
                DatabaseReader.close(acctReader);
            }
            // The audit entry is marked top-level only when neither id nor acctid was given; an id
            // of 0 or below is logged as no entity.
            bool logIsTop = id == null && acctid == null;
            long? entityId = id == null || (id != null && id.Value <= 0) ? (long?)null : id;
            alAddWrap = AuditLog_RecordAction.add(newAcctId, logIsTop, entityId, "appt_waitlist", 0, NORMETOAdmin.DataType.Appt_Waitlist, sb.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return null;
            }
            List<WaitlistEntry> wlEntryList = new List<WaitlistEntry>();
            do {
                long foundId = reader.GetInt64(0);
                int foundAcctId = reader.GetInt32(1);
                int foundLocid = reader.GetInt32(2);
                string foundNotes = reader.GetString(3); // in case the notes have changed but not been updated in the xml
                string foundPrimaryContact = reader.GetString(4); // in case the primary contact has changed but not been updated in the xml
                string xmlStr = reader.GetString(5);
                WaitlistEntry wlEntry = null;
                // An empty xml column yields a fresh entry, so the column values below are all the
                // entry holds.
                if (string.IsNullOrEmpty(xmlStr))
                    wlEntry = new WaitlistEntry();
                else
                    wlEntry = NORMETOAdmin.XmlDeserializeFromString<WaitlistEntry>(xmlStr);
                wlEntry.id = foundId;
                wlEntry.acctid = foundAcctId;
                wlEntry.locid = foundLocid;
                wlEntry.notes = foundNotes;
                wlEntry.primaryContact = foundPrimaryContact;
                wlEntryList.Add(wlEntry);
            } while (reader.Read());
            reader.Close();
            if (wlEntryList.NotNullOrEmpty())
                return wlEntryList;
            return null;
        }

        /// <summary>
        /// Inserts a waitlist entry, then reads back the newest row for the same acctid and locid
        /// to set wlEntry.id before auditing. Empty notes are replaced with "BLANK" on the caller's
        /// object before it is written. It returns false when the insert does not affect exactly
        /// one row, and also when the inserted row cannot be read back, even though the insert
        /// already happened.
        /// </summary>
        public bool insertWaitlistEntry(WaitlistEntry wlEntry) {
            if (wlEntry == null) return false;
            if (string.IsNullOrEmpty(wlEntry.notes)) wlEntry.notes = "BLANK";
            StringBuilder sb = new StringBuilder("insert into appt_waitlist (acctid, locid, notes, primcontact, xml) values (");
            sb.Append(wlEntry.acctid).Append(",");
            sb.Append(wlEntry.locid).Append(",");
            sb.Append(validateStr(wlEntry.notes)).Append(",");
            sb.Append(validateStr(wlEntry.primaryContact)).Append(",");
            // The XML is serialized before the new id is known.
            sb.Append(validateStr(NORMETOAdmin.XmlSerializeToString(wlEntry))).Append(")");
            if (SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false) == 1) {
                // The read-back relies on selectWaitlistEntry ordering by id descending with limit
                // 1, so it finds the highest id for that account and location.
                List<WaitlistEntry> wlList = this.selectWaitlistEntry(null, wlEntry.acctid, wlEntry.locid, 1);
                if (!wlList.NotNullOrEmpty()) return false;
                wlEntry.id = wlList[0].id;
                AuditLog_RecordAction.add<WaitlistEntry>(wlEntry.acctid, wlEntry.id, "appt_waitlist", 0, sb.ToString(), NORMETOAdmin.DataType.Appt_Waitlist, NORMETOAdmin.DataViewType.AppointmentWaitlist, NORMETOAdmin.DataActionType.Insert, wlEntry);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates a waitlist entry by id after reading the stored row, which both confirms it
        /// exists and becomes the audit before-state. An entry with no id or no stored row returns
        /// false without writing. Empty notes become "BLANK", and the audit entry is recorded only
        /// when exactly one row changed.
        /// </summary>
        public bool updateWaitlistEntry(WaitlistEntry wlEntry) {
            if (wlEntry == null || !wlEntry.id.HasValue) return false;
            List<WaitlistEntry> wlList = this.selectWaitlistEntry(wlEntry.id, null, null, 1);
            if (!wlList.NotNullOrEmpty()) return false;
            WaitlistEntry matchWlEntry = wlList[0];
            if (string.IsNullOrEmpty(wlEntry.notes)) wlEntry.notes = "BLANK";
            StringBuilder sb = new StringBuilder("update appt_waitlist set")
                .Append(" acctid=").Append(wlEntry.acctid)
                .Append(",locid=").Append(wlEntry.locid)
                .Append(",notes=").Append(validateStr(wlEntry.notes))
                .Append(",primcontact=").Append(validateStr(wlEntry.primaryContact))
                .Append(",xml=").Append(validateStr(NORMETOAdmin.XmlSerializeToString(wlEntry)))
                .Append(" where id=").Append(wlEntry.id);
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false);
            if (result == 1)
                AuditLog_RecordAction.add<WaitlistEntry>(wlEntry.acctid, wlEntry.id, "appt_waitlist", 0, sb.ToString(), NORMETOAdmin.DataType.Appt_Waitlist, NORMETOAdmin.DataViewType.AppointmentWaitlist, NORMETOAdmin.DataActionType.Update, matchWlEntry, wlEntry);
            return result == 1;
        }

        /// <summary>
        /// Reads the stored entry before deleting so the audit record can hold the removed data
        /// with its stored acctid and id. It returns false when no row exists or the delete does
        /// not remove exactly one row, and in that case it records no audit entry.
        /// </summary>
        public bool deleteWaitListEntry(long id) {
            List<WaitlistEntry> wlList = this.selectWaitlistEntry(id, null, null, 1);
            if (!wlList.NotNullOrEmpty()) return false;
            WaitlistEntry matchWlEntry = wlList[0];
            StringBuilder sb = new StringBuilder().Append("delete from appt_waitlist where id = ").Append(id);
            if (SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false) != 1)
                return false;
            AuditLog_RecordAction.add<WaitlistEntry>(matchWlEntry.acctid, matchWlEntry.id, "appt_waitlist", 0, sb.ToString(), NORMETOAdmin.DataType.Appt_Waitlist, NORMETOAdmin.DataViewType.AppointmentWaitlist, NORMETOAdmin.DataActionType.Delete, matchWlEntry, null);
            return true;
        }

        #endregion

        /// <summary>
        /// Selects only locid from the DB
        /// </summary>
        /// <param name="locList"></param>
        /// <param name="threadWrap">The thread wrapper</param>
        /// <returns></returns>
        public bool locationSelectLocid(out List<NORMETOLocation> locList, ThreadWrapper threadWrap = null) {
            locList = null;
            SqlColumnCollection qColl = new SqlColumnCollection();
            // The only requested column is Locid, read as Int32 at index 0.
            qColl.setColumn(new SqlColumn(NORMETOLocation.SqlTableFields.Locid.GetEnumDescription(), 0, SqlColumn.DataType.Int32));
            // Passes null for the second argument and forwards the optional thread wrapper to
            // locationSelect, whose result is returned.
            return this.locationSelect(qColl, null, out locList, threadWrap);
        }
    }
}
