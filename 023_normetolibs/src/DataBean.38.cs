/*
 * Reads, updates, inserts and deletes rows behind several DataBean features: batched CL requests,
 * medical records that contain drug data, payment dates, inventory items and their transactions,
 * frame inventory, patient reminders, MySQL user accounts, ODG orders and billing codes. Every
 * method builds its SQL text by concatenation and runs it through
 * SqlHandler.MainDatabaseHandler(). Most write paths first read the current row to build an
 * AuditLog_RecordAction holding before and after images, run the write, and commit the audit
 * record only if the write changed the expected number of rows. Most query paths register an audit
 * entry before querying and pass its AddWrapper back through an out parameter only when rows were
 * actually returned.
 */
using VelteRix;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.Security.Cryptography;
using ImportZenvedexUPCCD;

namespace normeto.libs
{
    public partial class DataBean
    {

        /// <summary>
        /// Converts a request from batch to not batch
        /// </summary>
        /// <param name="reqid">Id of request to change to not batch</param>
        /// <param name="cltype">Product type</param>
        /// <returns></returns>
        public bool removeFromCLBatch(int reqid, CLProduct.ProductType cltype)
        {
            // The table name comes from the lowercased product type plus "req", so every
            // CLProduct.ProductType value must have a matching table. Setting status to 1 is how a
            // request leaves the batch.
            string q = "update " + cltype.ToString().ToLower() + "req set status=1 where reqid=" + reqid;
            // Stays null when no row is found, or when audit logging is off.
            AuditLog_RecordAction alRecAct = null;
            {
                // Loads the current row so the audit record can hold the request as it is now. The
                // column order must match the CLRequest constructor arguments read below.
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select reqid,acctid,ordernum,status,day,xml,locid from " + cltype.ToString().ToLower() + "req where reqid=" + reqid);
                if ((dr != null) && dr.Read())
                {
                    CLRequest r = new CLRequest(dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2), dr.GetInt32(3), getDate(dr, 4), dr.GetString(5), dr.GetInt32(6), cltype);
                    // Deep copy of the loaded request. The copy gets batch cleared and becomes the
                    // after-image, while r stays unchanged as the before-image.
                    CLRequest rNew = (CLRequest)BasicUtilities.clone (r, true, true);
                    rNew.batch = false;
                    if (AuditLog_Status.auditLogIsEnabled())
                        alRecAct = new AuditLog_RecordAction(r.acctid, null, false, r.reqid, null, cltype.ToString().ToLower() + "req", 0, q, NORMETOAdmin.DataType.ContactLensRequest, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, r, rNew);
                }
                // Closes the reader before the update runs, whether or not a row was read.
                DatabaseReader.close(dr);
            }
            {
                // The audit record is committed only when exactly one row changed, so a missing
                // reqid gives false and leaves nothing in the log.
                int rows = SqlHandler.MainDatabaseHandler().runUpdate(q);
                if (AuditLog_Status.auditLogIsEnabled() &&  (rows == 1))
                    AuditLog_RecordAction.add(alRecAct);
                return rows == 1;
            }
        }

        /// <summary>
        /// Updates data in a batched CL record.
        /// </summary>
        /// <param name="reqid">Request ID</param>
        /// <param name="xml">XML data to update</param>
        /// <returns></returns>
        public bool updateCLBatch(int reqid, string xml, CLProduct.ProductType cltype)
        {
            // Only the xml column changes; the new text goes through validateStr before it is
            // placed into the statement.
            string q = "update " + cltype.ToString().ToLower() + "req set xml = " + validateStr(xml) + " where reqid=" + reqid;
            AuditLog_RecordAction alRecAct = null;
            {
                // Same read-before-write step as removeFromCLBatch: it captures the stored request
                // so the audit record can compare the old xml with the new one.
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select reqid,acctid,ordernum,status,day,xml,locid from " + cltype.ToString().ToLower() + "req where reqid=" + reqid);
                if ((dr != null) && dr.Read())
                {
                    CLRequest r = new CLRequest(dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2), dr.GetInt32(3), getDate(dr, 4), dr.GetString(5), dr.GetInt32(6), cltype);
                    // The copy receives the new xml so the before and after images differ only in
                    // that field.
                    CLRequest rNew = (CLRequest) BasicUtilities.clone(r, true, true);
                    rNew.xml = xml;
                    if (AuditLog_Status.auditLogIsEnabled())
                        alRecAct = new AuditLog_RecordAction(r.acctid, null, false, r.reqid, null, cltype.ToString().ToLower() + "req", 0, q, NORMETOAdmin.DataType.ContactLensRequest, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, r, rNew);
                }
                DatabaseReader.close(dr);
            }
            {
                // Success means exactly one row was updated; only then is the prepared audit
                // record added.
                int rows = SqlHandler.MainDatabaseHandler().runUpdate(q);
                if (AuditLog_Status.auditLogIsEnabled() && (rows == 1))
                    AuditLog_RecordAction.add(alRecAct);
                return rows == 1;
            }
        }

        /// <summary>
        /// Returns medical records dated between d1 and d2, inclusive, whose xml contains a
        /// drug_med_xml element, newest first by date and then by start time. Returns an empty
        /// array when nothing matches.
        /// </summary>
        public MedComp[] getMedCompWithDrugs(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Callers get a wrapper only when records come back; it stays null for an empty
            // result.
            alAddWrap = null;
            StringBuilder sb = new StringBuilder("SELECT acctid,medical_record_date,empid,xml,mr_start_time,mr_end_datetime,mc_fi_coll_xml FROM mcs ");
            sb.Append(" WHERE ");
            sb.Append("medical_record_date>=").Append(validateDate(d1)).Append(" AND medical_record_date<=");
            // The LIKE pattern keeps only rows whose xml holds an opening and a closing
            // drug_med_xml tag in that order.
            sb.Append(validateDate(d2)).Append(" AND (xml LIKE '%<drug_med_xml>%</drug_med_xml>%')");
            sb.Append(" ORDER BY medical_record_date desc, mr_start_time desc");
            AuditLog_RecordAction alRecAct = null;
            AuditLog_RecordAction.AddWrapper addWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                // The audit query entry is created before the query runs, but it reaches the
                // caller only through alAddWrap and only if results exist.
                alRecAct = new AuditLog_RecordAction(0, null, true, null, null, "mcs", 0, sb.ToString(), NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                alRecAct.subDataTypeList = MedComp.getSubDataTypeList();
                addWrap = AuditLog_RecordAction.add(alRecAct);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            // Covers both a failed query (null reader) and an empty result.
            if ((dr == null) || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new MedComp[0];
            }
            List<MedComp> rList = new List<MedComp>();
            do
            {
                // Column 6 holds serialized field info that is deserialized and passed into the
                // MedComp constructor.
                string mc_fi_coll_Xml = getString(dr, 6);
                MedComp_FieldInfo_Collection mc_fi_coll = NORMETOAdmin.Deserialize < MedComp_FieldInfo_Collection>(mc_fi_coll_Xml);
                MedComp r = new MedComp(dr.GetInt32(0), getDate(dr, 1), dr.GetInt32(2), getString(dr, 3), mc_fi_coll);
                // Relies on the constructor having set startDateTime from medical_record_date;
                // .Value throws if it did not.
                DateTime dt = r.startDateTime.Value;
                // mr_start_time is stored separately. When it parses, its time of day is merged
                // into the record's date: a record day with start time 09:30:15 becomes that day
                // at 09:30:15.
                DateTime? start = getTime(getString(dr, 4));
                if (start != null)
                    r.startDateTime = new DateTime(dt.Year, dt.Month, dt.Day, start.Value.Hour, start.Value.Minute, start.Value.Second);
                // The end moment is read whole from its own column and is not combined with the
                // record date.
                r.endDateTime = getDate(dr, 5);
                rList.Add(r);
            }
            while (dr.Read());
            dr.Close();
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty<MedComp>(rList))
                alAddWrap = addWrap;
            return rList.ToArray();
        }

        /// <summary>
        /// Returns the day of the account's most recent payment whose type is 0, 1 or 2, across all
        /// of the account's invoices, or null if there is none.
        /// </summary>
        public DateTime? getLastPaid(int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            // The join links payments to invoices. Ordering by day descending with limit 1 leaves
            // only the latest payment.
            string p = "select tp.day from trans_pay as tp, invoice as i where (tp.type=0 or tp.type=1 or tp.type=2) and tp.invoiceid=i.invoiceid and i.acctid=" + acctid + " order by tp.day desc limit 1";
            List<AuditLog_RecordAction.AddWrapper> tempAddWrapList = null;
            AuditLog_RecordAction.AddWrapper tempAddWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                // Two audit entries are made, one for each table the query touches.
                tempAddWrap = AuditLog_RecordAction.add(acctid, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, p, NORMETOAdmin.DataActionType.Query);
                ValneVo.Add(ref tempAddWrapList, tempAddWrap);
                tempAddWrap = AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, p, NORMETOAdmin.DataActionType.Query);
                ValneVo.Add(ref tempAddWrapList, tempAddWrap);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(p);
            DateTime? lastPaid=null;
            if (dr != null && dr.Read())
            {
                lastPaid = getDate(dr, 0);
            }
            DatabaseReader.close(dr);
            // The wrapper list is handed out only when a payment date was found.
            if (lastPaid != null)
                alAddWrapList = tempAddWrapList;
            return lastPaid;
        }

        /// <summary>
        /// Retrieves all inventory items that match a specified Frame or Cl obj
        /// </summary>
        /// <param name="Upc"></param>
        /// <param name="startdate"></param>
        /// <param name="enddate"></param>
        /// <param name="warrDateFrom"></param>
        /// <param name="warrDateTo"></param>
        /// <returns></returns>
        public List<InventoryObject> getInventoryItemsByUpc(InventoryClass Upc, DateTime? startDate, DateTime? endDate, DateTime? warrDateFrom, DateTime? warrDateTo)
        {
            // The frame id, UPC number and item type of the given object are all required matches.
            // The date bounds below are each optional and inclusive.
            StringBuilder q = new StringBuilder().Append("SELECT itemid, type, cniframeid, upc, rfid, status, shelfDate, warrantyDate FROM inv_items WHERE cniframeid=");
            q.Append(Upc.cniframeid).Append(" AND upc=").Append(Upc.UpcNum).Append(" AND type=").Append((int)Upc.itemType);
            // Each bound is added only when it is supplied, so passing all nulls matches every
            // item of that UPC.
            if (startDate != null) { q.Append(" AND shelfDate>=").Append(validateDate(startDate)); };
            if (endDate != null) { q.Append(" AND shelfDate<=").Append(validateDate(endDate)); };
            if (warrDateFrom != null) { q.Append(" AND warrantyDate>=").Append(validateDate(warrDateFrom)); };
            if (warrDateTo != null) { q.Append(" AND warrantyDate<=").Append(validateDate(warrDateTo)); };

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q.ToString());
            // An empty or failed query returns a new empty list, never null.
            if ((dr == null) || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryObject>();
            }
            List<InventoryObject> items = new List<InventoryObject>();
            do
            {
                // getInventoryItem reads the current row, so the column order in the select must
                // match what it expects.
                items.Add(getInventoryItem(dr));
            }
            while (dr.Read());
            dr.Close();
            // Sorting uses the ordering InventoryObject defines for itself.
            items.Sort();
            return items;
        }

        /// <summary>
        /// Gets Inventory Items by dates
        /// </summary>
        /// <param name="startDate">Start of Inventory Item Datetime span</param>
        /// <param name="endDate">End of Inventory Item Datetime span</param>
        /// <param name="upcType">CL/Frame/etc</param>
        /// <returns>Inventory Items</returns>
        public List<InventoryObject> getInventoryItems(DateTime? startDate, DateTime? endDate, DateTime? warrDateFrom, DateTime? warrDateTo, InventoryItemType upcType)
        {
            StringBuilder q = new StringBuilder().Append("SELECT itemid, type, cniframeid, upc, rfid, status, shelfDate, warrantyDate FROM inv_items");
            // A WHERE clause is added only if at least one filter is active. InventoryItemType.All
            // means no type filter.
            if ((startDate != null) || (endDate != null) || (upcType != InventoryItemType.All) || (warrDateFrom != null) || (warrDateTo != null))
            {
                // itemid=itemid is true for every row, so each optional filter below can start
                // with AND no matter which ones are present.
                q.Append(" WHERE itemid=itemid ");
                if (startDate != null) { q.Append(" AND shelfDate>=").Append(validateDate(startDate)); };
                if (endDate != null) { q.Append(" AND shelfDate<=").Append(validateDate(endDate)); };
                if (upcType != InventoryItemType.All) { q.Append(" AND type=").Append((int)upcType); };
                if (warrDateFrom != null) { q.Append(" AND warrantyDate>=").Append(validateDate(warrDateFrom)); };
                if (warrDateTo != null) { q.Append(" AND warrantyDate<=").Append(validateDate(warrDateTo)); };
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q.ToString());
            // Returns an empty list rather than null when the query fails or finds nothing.
            if ((dr == null) || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryObject>();
            }
            List<InventoryObject> items = new List<InventoryObject>();
            do
            {
                items.Add(getInventoryItem(dr));
            }
            while (dr.Read());
            dr.Close();

            // Sorted the same way as getInventoryItemsByUpc, so both give results in the same
            // order.
            items.Sort();
            return items;
        }

        /// <summary>
        /// Gets all transactions that contain inv items in the list parameter
        /// </summary>
        /// <param name="itemList"></param>
        /// <returns></returns>
        public List<InventoryTrans> getInventoryTrans(List<InventoryObject> itemList)
        {
            List<InventoryTrans> returnlist = new List<InventoryTrans>();
            // Null or empty input returns an empty list before any query is built, which also
            // avoids an empty IN list.
            if (itemList == null || itemList.Count < 1) return returnlist;

            // Builds a parenthesized id list: items with ids 4 and 7 give "(4,7)". The closing
            // parenthesis is added after the last element.
            string qList = "(";
            for (int a = 0; a < itemList.Count; a++)
            {
                qList += itemList[a].itemID.ToString();
                if (a != itemList.Count - 1)
                    qList += ",";
                else
                    qList += ")";
            }
            // GROUP BY transid yields each transaction once, even if several of the listed items
            // belong to it.
            string q = "SELECT transid FROM inv_trans_items WHERE itemid IN " + qList + " GROUP BY transid";
            AuditLog_RecordAction.AddWrapper addWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
                addWrap = AuditLog_RecordAction.add(0, true, null, "inv_trans_items", 0, NORMETOAdmin.DataType.InvoiceTransactionItem, q, NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);
            List<int> ids = new List<int>();
            if (dr != null && dr.Read())
            {
                do
                {
                    ids.Add(dr.GetInt32(0));
                }
                while (dr.Read());
            }
            DatabaseReader.close(dr);
            // No matching transactions gives a new empty list.
            if (ids.Count == 0) return new List<InventoryTrans>();

            for (int i = 0; i < ids.Count; i++)
            {
                // The int overload of getInventoryTrans loads each transaction in full, one call
                // per id.
                returnlist.Add(getInventoryTrans(ids[i]));
            }
            return returnlist;
        }

        /// <summary>
        /// Sets frame_is_deleted true for all frames
        /// </summary>
        /// <returns></returns>
        public bool deleteFramesInventory()
        {
             // Reads the frames before the update, only so each one can be written to the user
             // log.
             Frame[] frames = getAllFrames(false);
            // retBool only decides whether the logging loop runs. It is not the return value, and
            // the update below runs even when no frames were read.
            bool retBool = true;
            if (frames == null)
                retBool = false;
            else if (frames.Length < 1)
                retBool = false;

            // start logging stuff
            if (retBool) {
                for (int i=0; i < frames.Length; i++) {
                    Frame logItem = frames[i];
                    // Writes one user-log entry per frame, containing its UPC, name and
                    // getQuant(1), with the text "Mass Delete  Pre-Import".
                    NORMETOAdmin.Admin.addUserLog(
                        16, 
                        3, 
                        logItem.UpcNum + " " + logItem.name + " " + logItem.getQuant(1) + " " + "Mass Delete  Pre-Import",                        
                        2, 
                        0);
                }
            }

            // Marks every row in cniframes as deleted; there is no WHERE clause.
            string q = "update cniframes set frame_is_deleted = 1";
            // True if at least one row changed.
            return (SqlHandler.MainDatabaseHandler().runUpdate(q) != 0);
        }

        /// <summary>
        /// Returns active patients, optionally filtered by an age range measured at endDate. When
        /// both ages are given, endDate must not be null, or .Value throws.
        /// </summary>
        internal Patient[] getPatientCountReminders(DateTime? endDate, int? lowAge, int? highAge, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<Patient> rList = new List<Patient>();
            string q = "select " + getPatientStr(null) + " from patients WHERE active=1";
            if (lowAge != null && highAge != null)
            {
                // Ages become birthday cut-offs: with lowAge 5 and highAge 10, the clause compares
                // birthday with endDate minus 10 years and endDate minus 5 years.
                q += " AND birthday <= " + validateDate(endDate.Value.AddYears(-highAge.Value))
                + " OR birthday >= " + validateDate(endDate.Value.AddYears(-lowAge.Value));
            }
            AuditLog_RecordAction.AddWrapper addWrap = null;
            // The audit entry is tagged with the Demographics sub-type, because getPatientStr
            // selects patient demographic columns.
            if (AuditLog_Status.auditLogIsEnabled())
                addWrap = AuditLog_RecordAction.add2(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, q, NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);
            if ((dr != null) && dr.Read())
            {
                do
                {
                    // getPatient reads the current row using the column list produced by
                    // getPatientStr(null).
                    rList.Add(getPatient(dr));
                }
                while (dr.Read());
            }
            DatabaseReader.close(dr);
            // The wrapper reaches the caller only if at least one patient was returned.
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty<Patient>(rList))
                alAddWrap = addWrap;
            return rList.ToArray();
        }

        /// <summary>
        /// create MySql based NORMETO user
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool createUser(string username, string password ,bool readonlyuser)
        {
            string q;
            // A read-only user gets 'Y' only for Select_priv in the easyopti database. Host '%'
            // lets the account connect from any host.
            q = "INSERT INTO mysql.db (Host,Db,User,Select_priv,Insert_priv,Update_priv,Delete_priv,Create_priv,Drop_priv,Grant_priv,References_priv,Index_priv,Alter_priv,Create_tmp_table_priv,Lock_tables_priv) VALUES ('%','easyopti'," + validateStr(username) + ",'Y','N','N','N','N','N','N','N','N','N','N','N')";
            // For a full user, every 'N' literal in the statement becomes 'Y', granting every
            // privilege column listed.
            if (!readonlyuser)
                q = q.Replace("'N'", "'Y'");
            // Stops at the first insert that does not add exactly one row, and the user row is
            // never attempted.
            if (SqlHandler.MainDatabaseHandler().runUpdate(q) != 1)
                return false;
            // The password is passed to MySQL's password() function, so the server computes the
            // stored value. The same 'N'-to-'Y' swap below decides read-only or full rights.
            q = "INSERT INTO mysql.user (Host,User,password,Select_priv,Insert_priv,Update_priv,Delete_priv,Create_priv,Drop_priv,Reload_priv,Shutdown_priv,Process_priv,File_priv,Grant_priv,References_priv,Index_priv,Alter_priv,Show_db_priv,Super_priv,Create_tmp_table_priv,Lock_tables_priv,Execute_priv,Repl_slave_priv,Repl_client_priv,ssl_type,ssl_cipher,x509_issuer,x509_subject,max_questions,max_updates,max_connections) VALUES ('%'," + validateStr(username) + ",password(" + validateStr(password) + "),'Y','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','N','','','','',0,0,0)";
            if (!readonlyuser)
                q = q.Replace("'N'", "'Y'");
            if (SqlHandler.MainDatabaseHandler().runUpdate(q) != 1)
                return false;
            // Flushing makes the server reload its grant tables, so the rows inserted directly
            // become active.
            SqlHandler.MainDatabaseHandler().runUpdate("flush hosts");
            SqlHandler.MainDatabaseHandler().runUpdate("flush privileges");
            return true;
        }

        public bool deleteUser(string username)
        {
            // Removes the user's rows from both grant tables, then flushes so the removal takes
            // effect. The row counts are ignored.
            SqlHandler.MainDatabaseHandler().runUpdate("delete from mysql.db where user=" + validateStr(username));
            SqlHandler.MainDatabaseHandler().runUpdate("delete from mysql.user where user=" + validateStr(username));
            SqlHandler.MainDatabaseHandler().runUpdate("flush hosts");
            SqlHandler.MainDatabaseHandler().runUpdate("flush privileges");
            // Always returns true, even when no user by that name existed.
            return true;
        }

        /// <summary>
        /// Creates an Order through the ODG
        /// </summary>
        /// <param name="order">ODG Order to be created</param>
        /// <returns>DBID of the order</returns>
        public int createODGOrder(ODGOrder order)
        {
            // The whole order is serialized to XML and stored in the xml column, alongside the
            // indexed columns written separately.
            string data = NORMETOAdmin.XmlSerializeToString(order);
            string q;

            // DbID 0 marks an order not yet stored, so it is inserted. Any other value updates the
            // existing row.
            if (order.DbID == 0)
            {
                // The insert supplies id 0 and now() as the day; the stored id is read back below.
                q = "INSERT INTO odgorders (id,acctid,ordernum,day,status,xml,locid) VALUES (0," + order.Acctid + "," + validateStr(order.OrderID) + ",now()," + ((int)order.Status) + "," + validateStr(data) +"," + order.locid + ")";
                if (SqlHandler.MainDatabaseHandler().runUpdate(q) != 1)
                    return -1;

                // Takes the highest id for this account and order number as the row just inserted.
                // It is copied into order.DbID, so the caller's object carries it afterwards.
                string q2 = "SELECT max(id) from odgorders where acctid=" + order.Acctid + " and ordernum=" + validateStr(order.OrderID);
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q2);
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return -1;
                }
                order.DbID = dr.GetInt32(0);
                dr.Close();
                // The insert is audited only after the new id is known, with the order itself as
                // the after-image.
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add<ODGOrder>(order.Acctid, order.DbID, "odgorders", 0, q, NORMETOAdmin.DataType.OdgOrder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, order);
                // Returns the new id. Every failure path returns -1.
                return order.DbID;
            }

            //Order already exists so update it
            q = "UPDATE odgorders SET ordernum=" + validateStr(order.OrderID) + ", xml=" + validateStr(data) + ", status=" + ((int) order.Status) + " WHERE acctid=" + order.Acctid + " AND id=" + order.DbID;
            bool alEn=AuditLog_Status.auditLogIsEnabled();
            AuditLog_RecordAction alRecAct = null;
            if (alEn)
            {
                // The old row is read only when auditing is on, to rebuild the stored order as the
                // before-image.
                DatabaseReader dr2 = SqlHandler.MainDatabaseHandler().runQuery("select xml,id,acctid,ordernum,day,status,locid from odgorders where id=" + order.DbID);
                if (dr2 != null && dr2.Read())
                {
                    // Values from the table columns overwrite those deserialized from the xml, so
                    // the before-image reflects the columns.
                    ODGOrder old = NORMETOAdmin.Deserialize<ODGOrder>(dr2.GetString(0));
                    old.DbID = dr2.GetInt32(1);
                    old.Acctid = dr2.GetInt32(2);
                    old.OrderID = dr2.GetString(3);
                    old.Date = getDate(dr2, 4);
                    old.Status = (ODGOrder.OrderStatus)dr2.GetInt32(5);
                    old.locid = dr2.GetInt32(6);
                    if (alEn)
                        alRecAct = new AuditLog_RecordAction(old.Acctid, null, false, old.DbID, null, "odgorders", 0, q, NORMETOAdmin.DataType.OdgOrder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, old, order);
                }
                DatabaseReader.close(dr2);
            }
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(q);
            // Any positive row count counts as success here; the batch and delete methods below
            // require exactly one row instead.
            if (rows > 0)
            {
                if (alEn)
                    AuditLog_RecordAction.add(alRecAct);
                return order.DbID;
            }
            return -1; // failed
        }

        /// <summary>
        /// Helper method to parse an ODG order from a DatabaseReader that is already open
        /// </summary>
        /// <param name="dr">DatabaseReader containing an odg order</param>
        /// <returns></returns>
        private ODGOrder getODGOrder(DatabaseReader dr)
        {
            // Expects the columns in the order id, day, xml, status, acctid, locid, which is the
            // order of both select lists that call this helper.
            int id = dr.GetInt32(0);
            DateTime? date = getDate(dr, 1);
            // The order body comes from the xml. Status, account, id, date and location are then
            // taken from their own columns, replacing any values in the xml.
            ODGOrder order = NORMETOAdmin.Deserialize<ODGOrder>(dr.GetString(2));
            order.Status = (ODGOrder.OrderStatus)dr.GetInt32(3);
            order.Acctid = dr.GetInt32(4);
            order.DbID = id;
            order.Date = date;
            order.locid = dr.GetInt32(5);
            return order;
        }

        /// <summary>
        /// Gets a list of orders from the database for a given order number
        /// </summary>
        /// <param name="ordernum">Order number</param>
        /// <returns>Orders with the order number</returns>
        internal ODGOrder[] getODGOrder(String ordernum, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // Several rows can share one order number; they come back newest first.
            string q = "SELECT id, day, xml, status, acctid,locid FROM odgorders WHERE ordernum=" + validateStr(ordernum);
            q += " ORDER BY day DESC";
            AuditLog_RecordAction.AddWrapper addWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
                addWrap = AuditLog_RecordAction.add(0, true, null, "odgorders", 0, NORMETOAdmin.DataType.OdgOrder, q, NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);
            List<ODGOrder> rList = new List<ODGOrder>();
            // getODGOrder(dr) reads the row the reader is on, so it is called only after a
            // successful Read.
            if (dr != null && dr.Read())
            {
                do
                {
                    rList.Add(getODGOrder(dr));
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            // The wrapper is passed on only when at least one order matched.
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(rList))
                alAddWrap = addWrap;
            return rList.ToArray();
        }

        public ODGOrder[] getBatchODGOrders(int locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<ODGOrder> rList = new List<ODGOrder>();
            // Status 0 rows for the location are the batched orders; removeFromODGBatch moves a
            // row out by setting status 1.
            string q = "SELECT id, day, xml, status, acctid,locid FROM odgorders WHERE status=0 and locid=" + locid;
            AuditLog_RecordAction.AddWrapper addWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
                addWrap = AuditLog_RecordAction.add(0, true, null, "odgorders", 0, NORMETOAdmin.DataType.OdgOrder, q, NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);
            if ((dr != null) && dr.Read())
            {
                do
                {
                    rList.Add(getODGOrder(dr));
                }
                while (dr.Read());
            }
            DatabaseReader.close(dr);
            // No orders means no wrapper, matching the other query methods in this class.
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty<ODGOrder>(rList))
                alAddWrap = addWrap;
            return rList.ToArray();
        }

        /// <summary>
        /// Sets a batched order's status to not batched
        /// </summary>
        /// <param name="dbID">dbID of the batch to set not batched</param>
        /// <returns>True on success</returns>
        public bool removeFromODGBatch(int dbID)
        {
            // Writing status 1 takes the order out of the status 0 set that getBatchODGOrders
            // reads.
            string q = "UPDATE odgorders SET status=1 WHERE id=" + dbID;
            AuditLog_RecordAction alRecAct = null;
            {
                DatabaseReader dr2 = SqlHandler.MainDatabaseHandler().runQuery("select xml,id,acctid,ordernum,day,status,locid from odgorders where id=" + dbID);
                if (dr2 != null && dr2.Read())
                {
                    ODGOrder old = NORMETOAdmin.Deserialize<ODGOrder>(dr2.GetString(0));
                    old.DbID = dr2.GetInt32(1);
                    old.Acctid = dr2.GetInt32(2);
                    old.OrderID = dr2.GetString(3);
                    old.Date = getDate(dr2, 4);
                    old.Status = (ODGOrder.OrderStatus)dr2.GetInt32(5);
                    old.locid = dr2.GetInt32(6);
                    // A deep copy becomes the after-image; its status is set to Sent to mirror the
                    // value the update writes.
                    ODGOrder newOrder = (ODGOrder) BasicUtilities.clone(old, true, true);
                    newOrder.Status = ODGOrder.OrderStatus.Sent;
                    if (AuditLog_Status.auditLogIsEnabled())
                        alRecAct = new AuditLog_RecordAction(old.Acctid, null, false, old.DbID, null, "odgorders", 0, q, NORMETOAdmin.DataType.OdgOrder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, old, newOrder);
                }
                DatabaseReader.close(dr2);
            }
            // The audit record is added only when exactly one row changed.
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(q);
            if (AuditLog_Status.auditLogIsEnabled() && (rows == 1))
                AuditLog_RecordAction.add(alRecAct);
            return (rows == 1);
        }

        /// <summary>
        /// Tie an Order Seriesid to a bill record on account
        /// </summary>
        /// <param name="seriesid">Seriesid from the order response</param>
        /// <param name="billcode">The billcode on the account the item was billed under</param>
        /// <returns></returns>
        public bool updateOdgLink(string seriesid, string billcode)
        {
            // True only when exactly one odglink row had the series id; no row or several rows
            // both give false.
            string q="UPDATE odglink SET billcode=" + validateStr(billcode) + " WHERE seriesid=" + validateStr(seriesid);
            return (SqlHandler.MainDatabaseHandler().runUpdate(q) == 1);
        }

        // Added for new Billing object, provided for pre-existing implementations
        // that use these methods.
        public List<Billing> getBillsList()
        {
            // Passing null applies no filter, so every billing row is returned.
            return getBillsList(null);
        }

        // Added for new Billing object, to return filtered lists by default multi-use code.
        public List<Billing> getBillsList(int? fullExam)
        {
            DatabaseReader dr = null;
            List<Billing> result = new List<Billing>();

            try {

                // The column order is what getBill reads from each row.
                StringBuilder cs = new StringBuilder("select billid" +
                    ",procid" +
                    ",descr" +
                    ",t_type" +
                    ",t_group" +
                    ",time" +
                    ",taxable" +
                    ",rslip" +
                    ",xml" +
                    ",optician" +
                    ",full_exam" +
                    ",frame" +
                    ",place" +
                    ",type" +
                    ",misc" +
                    ",footer" +
                    ",modifiers" +
                    ",diags" +
                    ",quant" +
                    ",deleted" +
                    ",includehl7" +
                    ",tax2 from billing");

                StringBuilder rest    = new StringBuilder();
                // whereIt tracks whether a condition has already been added, so later conditions
                // would be joined with " and". Only full_exam is filtered here.
                bool          whereIt = false;

                if (fullExam != null)
                {
                    if (whereIt == true) rest.Append(" and");
                    rest.Append(" full_exam=").Append(fullExam.Value.ToString());
                    whereIt = true;
                }

                // The WHERE keyword is added only when some condition was built.
                if (rest.Length > 0)
                {
                    cs.Append(" where");
                    cs.Append(rest.ToString());
                }

                cs.Append(" order by billid asc");
                dr = SqlHandler.MainDatabaseHandler().runQuery(cs.ToString());

                if ((dr != null) && dr.Read())
                {
                    do
                    {
                        result.Add(getBill(dr));
                    }
                    while (dr.Read());
                }
            }
            catch (Exception) { }
            finally
            {
                // The reader is closed on every path, including after an exception.
                DatabaseReader.close(dr);
            }
            return result;
        }

        /// <summary>
        /// Deletes an order from the database
        /// </summary>
        /// <param name="dbID">Database ID for the order</param>
        /// <returns>True on success, false on failure or if no record is found</returns>
        public bool deleteODGOrder(int dbID)
        {
            // Removes a single order by its database id.
            string q = "DELETE FROM odgorders WHERE id=" + dbID;
            AuditLog_RecordAction alRecAct = null;
            {
                // Captures the row before deletion so the audit record keeps a full copy; the
                // after-image is null because nothing remains.
                DatabaseReader dr2 = SqlHandler.MainDatabaseHandler().runQuery("select xml,id,acctid,ordernum,day,status,locid from odgorders where id=" + dbID);
                if (dr2 != null && dr2.Read())
                {
                    ODGOrder old = NORMETOAdmin.Deserialize<ODGOrder>(dr2.GetString(0));
                    old.DbID = dr2.GetInt32(1);
                    old.Acctid = dr2.GetInt32(2);
                    old.OrderID = dr2.GetString(3);
                    old.Date = getDate(dr2, 4);
                    old.Status = (ODGOrder.OrderStatus)dr2.GetInt32(5);
                    old.locid = dr2.GetInt32(6);
                    if (AuditLog_Status.auditLogIsEnabled())
                        alRecAct = new AuditLog_RecordAction(old.Acctid, null, false, old.DbID, null, "odgorders", 0, q, NORMETOAdmin.DataType.OdgOrder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Delete, false, null, old, null);
                }
                DatabaseReader.close(dr2);
            }
            // Success means exactly one row was deleted; only then is the audit record added.
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(q);
            if (AuditLog_Status.auditLogIsEnabled() && (rows == 1))
                AuditLog_RecordAction.add(alRecAct);
            return (rows == 1);
        }

        /// <summary>
        /// Deletes the orders with an order number from the database
        /// </summary>
        /// <param name="ordernum">Order number of the orders</param>
        /// <returns>True on success, false on failure or if no record is found</returns>
        public bool deleteODGOrder(String ordernum)
        {
            // Removes every order with this order number, which may be several rows.
            string q = "DELETE FROM odgorders WHERE ordernum=" + validateStr(ordernum);
            List<AuditLog_RecordAction> alRecAct = null;

            {
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select xml,id,acctid,ordernum,day,status,locid from odgorders where ordernum=" + validateStr(ordernum));
                if (dr != null && dr.Read())
                {
                    // Builds one Delete audit record per matching row. All share the same
                    // statement text but each has its own before-image.
                    do
                    {
                        ODGOrder old = NORMETOAdmin.Deserialize<ODGOrder>(dr.GetString(0));
                        old.DbID = dr.GetInt32(1);
                        old.Acctid = dr.GetInt32(2);
                        old.OrderID = dr.GetString(3);
                        old.Date = getDate(dr, 4);
                        old.Status = (ODGOrder.OrderStatus)dr.GetInt32(5);
                        old.locid = dr.GetInt32(6);
                        AuditLog_RecordAction pAlRecAct = null;
                        if (AuditLog_Status.auditLogIsEnabled())
                        {
                            pAlRecAct = new AuditLog_RecordAction(old.Acctid, null, false, old.DbID, null, "odgorders", 0, q, NORMETOAdmin.DataType.OdgOrder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Delete, false, null, old, null);
                            ValneVo.Add(ref alRecAct, pAlRecAct);
                        }
                    }
                    while (dr.Read());
                }
                DatabaseReader.close(dr);
            }
            // The collected records are added only if the delete removed at least one row. Each
            // record is added one by one.
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(q);
            if (rows > 0 && ValneVo.NotNullOrEmpty<AuditLog_RecordAction>(alRecAct))
            {
                foreach (AuditLog_RecordAction pAlRecAct in alRecAct)
                    AuditLog_RecordAction.add(pAlRecAct);
            }
            // True when any row was deleted; false when none matched.
            return (rows > 0);
        }
    }
}
