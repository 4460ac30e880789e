/*
 * Reads and writes inventory transactions and inventory items through SQL strings built by hand
 * and run on the main database handler. It also adds two patient-birthday queries that write
 * audit-log entries. Transaction lists first run a count query, whose result drives
 * BackgroundWorker progress. They then run one or two row queries and map each row through
 * getInventoryTrans(DatabaseReader), loading each transaction's linked items by id from
 * inv_trans_items. Writes insert a row, then recover its generated id with a max() query that
 * matches all the inserted values. Most methods treat a null reader, or a first Read that returns
 * false, as nothing found and close the reader before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using normeto.opti.utilities;
using normeto.opti.allscript;
using normeto.opti.topconrdx;
using normeto.opti.uts;//TermLockup
namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Maps the current reader row to an InventoryTrans without advancing the reader; callers
        /// call Read themselves. Columns 0-11 must be the inv_trans fields in the order every query
        /// in this class selects them: id, type, changeDate, effective, empid, notes, invoiceid,
        /// transid, upc, cniframeid, quantity, inv_xml.
        /// </summary>
        public InventoryTrans getInventoryTrans(DatabaseReader dr)
        {
            int id = dr.GetInt32(0);
            int type = dr.GetInt32(1);
            DateTime changeDate = dr.GetDateTime(2);
            DateTime effective = dr.GetDateTime(3);
            int empid = dr.GetInt32(4);
            string notes = getString(dr, 5);
            int invoiceid = dr.GetInt32(6);
            int transid = dr.GetInt32(7);
            long upc = dr.GetInt64(8);
            int cniframeid = dr.GetInt32(9);
            int quantity = dr.GetInt32(10);
            InventoryClass ic = null;

            // The joined queries below return 16 columns (12 upcType, 13 cniframeid, 14 quantity,
            // 15 xml from cniframes or misc_inv), so the class details are already in the row. The
            // inv_trans-only queries in this class return exactly 13 columns and fall through to
            // getInventoryClass, which costs one or two extra queries per row.
            if (dr.FieldCount > 13)
            {//use these since they are included in this query, otherwise call getInventory.. below
                int cnif_id = dr.GetInt32(13);
                int stock = dr.GetInt32(14);
                // Column 15 is the joined table's xml column, used here as the description text.
                string desc = dr.GetString(15);
                InventoryItemType iitemType;
                int upcType = dr.GetInt32(12);
                // Only Frame and Contact are kept as read; any other stored upcType number becomes
                // Misc.
                if (upcType == (int)InventoryItemType.Frame) iitemType = InventoryItemType.Frame;
                else if (upcType == (int)InventoryItemType.Contact) iitemType = InventoryItemType.Contact;
                else iitemType = InventoryItemType.Misc;
                ic = new InventoryClass(cnif_id, stock, upc, desc, iitemType);
            }
            else ic = getInventoryClass(upc, cniframeid);
            // type is cast to InventoryTransType without a range check, so a stored number outside
            // the enum yields an undefined enum value rather than an error.
            InventoryTrans it = new InventoryTrans(id, quantity, ic, (InventoryTransType)type, changeDate, effective, empid, notes, invoiceid, transid);
            // inv_xml is set through the xml field after construction instead of being passed to
            // the constructor.
            it.xml = getString(dr, 11);
            return it;
        }
        /// <summary>
        /// Returns transactions filtered by change date, effective date and item type, newest first
        /// within each table query. Frames come from a join with cniframes and everything else from
        /// a join with misc_inv. With All, both queries run and frame rows come first in the list.
        /// bw, when not null, receives percentages, and assocAcctid also fills acctid from the
        /// invoice table.
        /// </summary>
        public List<InventoryTrans> getInventoryTrans(DateTime? start, DateTime? end, DateTime? effectiveStart, DateTime? effectiveEnd, InventoryItemType upcType, BackgroundWorker bw, bool assocAcctid)
        {
            StringBuilder sb = new StringBuilder("SELECT COUNT(id) FROM inv_trans");
            // criteria is built once and reused by the count query and by both row queries.
            StringBuilder criteria = new StringBuilder();
            if (start.HasValue)
            {
                // The first clause added starts with WHERE and each later one with AND. The same
                // test repeats for every optional filter, so any subset of filters produces valid
                // joining words.
                if (string.IsNullOrEmpty(criteria.ToString())) criteria.Append(" WHERE ");
                else criteria.Append(" AND ");
                criteria.Append(" changeDate>=").Append(validateDate(start));
            }
            if (end.HasValue)
            {
                if (string.IsNullOrEmpty(criteria.ToString())) criteria.Append(" WHERE ");
                else criteria.Append(" AND ");
                // The end bound is compared against the following day, so an end of day D becomes
                // changeDate<= day D+1 and changes made later on day D still match. effectiveEnd
                // is used as given.
                criteria.Append("changeDate<=").Append(validateDate(end.Value.AddDays(1)));
            }
            if (effectiveStart.HasValue)
            {
                if (string.IsNullOrEmpty(criteria.ToString())) criteria.Append(" WHERE ");
                else criteria.Append(" AND ");
                criteria.Append(" effective>=").Append(validateDate(effectiveStart));
            }
            if (effectiveEnd.HasValue)
            {
                if (string.IsNullOrEmpty(criteria.ToString())) criteria.Append(" WHERE ");
                else criteria.Append(" AND ");
                criteria.Append(" effective<=").Append(validateDate(effectiveEnd));
            }
            // All means no type filter; any other value restricts upcType to that enum's integer.
            if (!upcType.Equals(InventoryItemType.All))
            {
                if (string.IsNullOrEmpty(criteria.ToString())) criteria.Append(" WHERE ");
                else criteria.Append(" AND ");
                criteria.Append("upcType=").Append((int)upcType);
            }
            sb.Append(criteria.ToString());

            // The count only feeds progress reporting. A failed or empty count query returns an
            // empty list without running the row queries.
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryTrans>();
            }
            // count comes from inv_trans alone while the rows below come from inner joins, so the
            // rows read may differ from count. The count > innerCount test stops progress reports
            // for rows beyond count.
            int count = dr.GetInt32(0);
            dr.Close();
            List<InventoryTrans> itList = new List<InventoryTrans>();

            // This block runs for All and for Frame, the two cases that need the cniframes join.
            if (upcType.Equals(InventoryItemType.All) || upcType.Equals(InventoryItemType.Frame))
            {
                // Selecting 16 columns sends getInventoryTrans(DatabaseReader) down its joined
                // branch, with no per-row class lookup. Only transactions whose upc exists in
                // cniframes appear.
                sb = new StringBuilder("SELECT i.id, i.type, i.changeDate, i.effective, i.empid, i.notes, i.invoiceid, i.transid, i.upc, i.cniframeid, i.quantity, i.inv_xml, i.upcType, c.cniframeid, c.quantity, c.xml FROM inv_trans as i inner join cniframes as c on i.upc=c.upc");
                sb.Append(criteria.ToString()).Append(" ORDER BY i.changeDate DESC, i.id DESC");
                dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                // No rows here is not an error: the reader is closed and the misc_inv query below
                // may still add rows.
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                }
                else
                {
                    int innerCount = 0;
                    do
                    {
                        InventoryTrans it = getInventoryTrans(dr);
                        // Each transaction costs one query for its item links plus one query per
                        // linked item.
                        it.Items = getInventoryItems(it.id);
                        itList.Add(it);
                        // Progress example: count 200 and innerCount 50 give (50*100)/200 = 25.
                        // innerCount restarts at 0 in the misc_inv block, so with All the
                        // percentage climbs twice.
                        if (bw != null && count > innerCount) bw.ReportProgress((innerCount * 100) / count);
                        innerCount++;
                    } while (dr.Read());
                    DatabaseReader.close(dr);
                }
            }

            // Runs for All and for every type other than Frame, so Contact, Misc and any other
            // value read through misc_inv.
            if (upcType.Equals(InventoryItemType.All) || !upcType.Equals(InventoryItemType.Frame))
            {
                //if we're not specifically querying for Frames, do a second query for contacts and misc products
                sb = new StringBuilder("SELECT i.id, i.type, i.changeDate, i.effective, i.empid, i.notes, i.invoiceid, i.transid, i.upc, i.cniframeid, i.quantity, i.inv_xml, i.upcType, c.cniframeid, c.quantity, c.xml FROM inv_trans as i inner join misc_inv as c on i.upc=c.upc");
                sb.Append(criteria.ToString()).Append(" ORDER BY i.changeDate DESC, i.id DESC");
                dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                }
                else
                {
                    int innerCount = 0;
                    do
                    {
                        InventoryTrans it = getInventoryTrans(dr);
                        it.Items = getInventoryItems(it.id);
                        itList.Add(it);
                        if (bw != null && count > innerCount) bw.ReportProgress((innerCount * 100) / count);
                        innerCount++;
                    } while (dr.Read());
                    DatabaseReader.close(dr);
                }
            }
            // Passing the same count keeps the account lookup's progress on the same scale as the
            // loading loops.
            if (assocAcctid) inventoryTransListAssocAcctid(itList, count, bw);
            return itList;
        }

        /// <summary>
        /// Sets acctid on each transaction from its invoice row. acctid is reset to 0 first, so
        /// transactions without an invoice (invoiceid &lt;= 0) or without a matching invoice row
        /// end with 0. Pairs of invoice id and account id that are found are cached in a sorted
        /// list, so an invoice id shared by many transactions is queried once.
        /// </summary>
        private void inventoryTransListAssocAcctid(List<InventoryTrans> trans, int count, BackgroundWorker bw)
        {
            int innerCount = 0;
            // Starts null; InsertIntoSortedList takes it by ref, so the cache list can be created
            // or replaced there.
            List<Invoice> idAcctList = null;

            foreach (InventoryTrans it in trans)
            {
                it.acctid = 0;
                if (it.invoiceid <= 0) continue;
                // A temporary Invoice holding only the invoice number serves as the search key for
                // the compare by invoice id.
                Invoice invNum = new Invoice();
                invNum.invoice = it.invoiceid;
                Invoice idAcct = ValneVo.SearchList_GetFirstMatching(invNum, idAcctList, Invoice.CompareInvoiceId());
                if (idAcct == null)
                {
                    StringBuilder sbq = new StringBuilder("select acctid from invoice where invoiceid = ").Append(it.invoiceid).Append(" limit 1");
                    DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sbq.ToString());
                    if (dr == null || !dr.Read())
                    {
                        DatabaseReader.close(dr);
                        continue;
                    }
                    else
                    {
                        idAcct = new Invoice();
                        idAcct.invoice = it.invoiceid;
                        idAcct.acctid = dr.GetInt32(0);
                        ValneVo.InsertIntoSortedList(ref idAcctList, idAcct, Invoice.CompareInvoiceId());
                    }//if invoice found
                    DatabaseReader.close(dr);
                }//if not existing already
                // Only transactions that reach this line advance innerCount; those skipped for
                // invoiceid <= 0 or a missing invoice row report no progress.
                if (bw != null && count > innerCount) bw.ReportProgress((innerCount * 100) / count);
                innerCount++;
                if (idAcct == null) continue;
                it.acctid = idAcct.acctid;
            }//foreach transaction
        }

        /// <summary>
        /// Uses the same loading pattern as the filtered list query, but for one cniframeid and upc
        /// pair and reading inv_trans alone. The row query has 13 columns, so each row's
        /// InventoryClass comes from getInventoryClass at a cost of up to two more queries per row.
        /// </summary>
        public List<InventoryTrans> getInventoryTransByUpc(int cniframeid, long upc, DateTime? start, DateTime? end, DateTime? effectiveStart, DateTime? effectiveEnd, BackgroundWorker bw, bool assocAcctid)
        {
            StringBuilder sb = new StringBuilder("SELECT COUNT(id) FROM inv_trans");
            // The cniframeid and upc filters are always present, so every optional filter can
            // start with AND.
            StringBuilder criteria = new StringBuilder(" WHERE cniframeid=");
            criteria.Append(cniframeid).Append(" AND upc=").Append(upc);
            if (start.HasValue)
                criteria.Append(" AND changeDate>=").Append(validateDate(start));
            if (end.HasValue)
                criteria.Append(" AND changeDate<=").Append(validateDate(end.Value.AddDays(1)));
            if (effectiveStart.HasValue)
                criteria.Append(" AND effective>=").Append(validateDate(effectiveStart));
            if (effectiveEnd.HasValue)
                criteria.Append(" AND effective<=").Append(validateDate(effectiveEnd));
            sb.Append(criteria.ToString());

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryTrans>();
            }
            int count = dr.GetInt32(0);
            dr.Close();

            sb = new StringBuilder("SELECT id, type, changeDate, effective, empid, notes, invoiceid, transid, upc, cniframeid, quantity, inv_xml, upcType FROM inv_trans");
            sb.Append(criteria.ToString());
            sb.Append(" ORDER BY changeDate DESC, id DESC");
            dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            // If the count was positive but no rows come back, the result is still an empty list.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryTrans>();
            }
            List<InventoryTrans> itList = new List<InventoryTrans>();
            int innerCount = 0;
            do
            {
                InventoryTrans it = getInventoryTrans(dr);
                it.Items = getInventoryItems(it.id);
                itList.Add(it);
                if (bw != null && count > innerCount) bw.ReportProgress((innerCount * 100) / count);
                innerCount++;
            } while (dr.Read());
            dr.Close();
            if (assocAcctid) inventoryTransListAssocAcctid(itList, count, bw);
            return itList;
        }

        /// <summary>
        /// Returns every transaction for one invoiceid and transid pair, oldest first, with no
        /// progress reporting or account association. Here transid is the column stored on
        /// inv_trans, not the inv_trans id.
        /// </summary>
        public List<InventoryTrans> getInventoryTransHistory(int invoiceid, int transid)
        {
            StringBuilder sb = new StringBuilder("SELECT id, type, changeDate, effective, empid, notes, invoiceid, transid, upc, cniframeid, quantity, inv_xml, upcType FROM inv_trans");
            sb.Append(" WHERE invoiceid=").Append(invoiceid).Append(" AND transid=").Append(transid);
            sb.Append(" ORDER BY changeDate ASC, id ASC");
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryTrans>();
            }
            List<InventoryTrans> itList = new List<InventoryTrans>();
            do
            {
                InventoryTrans it = getInventoryTrans(dr);
                it.Items = getInventoryItems(it.id);
                itList.Add(it);
            } while (dr.Read());
            dr.Close();
            return itList;
        }

        /// <summary>
        /// Inserts the transaction, recovers its generated id, then saves each item and links it.
        /// Returns false at the first failing step, and inserts and updates already made stay in
        /// the database. The recovered id is used only for the links and is not written back to
        /// it.id.
        /// </summary>
        public bool createInventoryTrans(InventoryTrans it)
        {
            string notes = validateStr(it.Notes);
            // notes and xml are kept as their validated SQL text because the same strings are
            // reused verbatim in the lookup query below.
            string xml = validateStr(it.getXML());

            StringBuilder sb = new StringBuilder("INSERT INTO inv_trans (id, type, changeDate, effective, empid, quantity, notes, invoiceid, transid, upc, cniframeid, upcType, inv_xml) VALUES (");
            // Values must follow the INSERT column list: id, type, changeDate, effective, empid,
            // quantity, notes, invoiceid, transid, upc, cniframeid, upcType, inv_xml. changeDate
            // goes through validateDateTime and effective through validateDate.
            sb.Append(it.id).Append(", ").Append((int)it.type).Append(", ").Append(validateDateTime(it.changeDate)).Append(", ").Append(validateDate(it.EffectiveDate));
            sb.Append(", ").Append(it.empid).Append(", ").Append(it.Quantity).Append(", ").Append(notes).Append(", ").Append(it.invoiceid).Append(", ").Append(it.transid);
            sb.Append(", ").Append(it.InventoryClassItem.UpcNum).Append(", ").Append(it.InventoryClassItem.cniframeid).Append(", ").Append((int)it.InventoryClassItem.itemType).Append(", ").Append(xml).Append(')');
            string query = sb.ToString();

            // runUpdate returns the affected row count; fewer than 1 means nothing was inserted.
            if (SqlHandler.MainDatabaseHandler().runUpdate(query, false) < 1) return false;

            // The new row is found again by matching every inserted value and taking the largest
            // id, so if an identical row already exists the one with the highest id is chosen.
            StringBuilder query2 = new StringBuilder("SELECT max(id) from inv_trans where type=" + ((int)it.type).ToString() + " and changeDate=" + validateDateTime(it.changeDate) + " and effective=" + validateDate(it.EffectiveDate) + " and empid=");
            query2.Append(it.empid.ToString() + " and quantity=" + it.Quantity.ToString() + " and ");
            // In SQL, = NULL never matches, so when validateStr produced the text null the
            // comparison switches to is null.
            query2.Append("notes").Append((notes == null || notes.Equals("null")) ? " is null" : ("=" + notes));
            query2.Append(" and invoiceid=" + it.invoiceid.ToString() + " and transid=" + it.transid.ToString() + " and upc=" + it.InventoryClassItem.UpcNum.ToString());
            query2.Append(" and cniframeid=" + it.InventoryClassItem.cniframeid.ToString() + " and upcType=" + ((int)it.InventoryClassItem.itemType).ToString() + " and ");
            query2.Append("inv_xml").Append((xml == null || xml.Equals("null")) ? " is null" : ("=" + xml));

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query2.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return false;
            }
            // This local transid is the inv_trans id, unrelated to it.transid.
            int transid = dr.GetInt32(0);
            dr.Close();

            // updateInventoryItem must run first: for a new item it inserts the row and fills
            // item.itemID, which the link row then uses.
            for (int i = 0; i < it.Items.Count; i++)
            {
                if (!updateInventoryItem(it.Items[i])) return false;
                if (!createInventoryTransItem(it.Items[i].itemID, transid)) return false;

            }
            return true;
        }

        /// <summary>
        /// Adds one row linking an inventory item to a transaction and returns true when at least
        /// one row was inserted.
        /// </summary>
        private bool createInventoryTransItem(long itemID, int invTransID)
        {
            string query = "INSERT INTO inv_trans_items (itemid, transid) VALUES (" + itemID.ToString() + ", " + invTransID.ToString() + ")";
            int num = SqlHandler.MainDatabaseHandler().runUpdate(query, false);
            return (num > 0);
        }

        /// <summary>
        /// Overwrites every column of the row whose id is it.id with the object's values. Returns
        /// false when runUpdate reports no affected rows, which includes an id that does not exist.
        /// Item links are not touched.
        /// </summary>
        public bool updateInventoryTrans(InventoryTrans it)
        {
            StringBuilder query = new StringBuilder("UPDATE inv_trans SET type=").Append((int)it.type).Append(", changeDate=");
            query.Append(validateDateTime(it.changeDate)).Append(", effective=").Append(validateDate(it.EffectiveDate));
            query.Append(", empid=").Append(it.empid).Append(", notes=").Append(validateStr(it.Notes)).Append(", invoiceid=");
            query.Append(it.invoiceid).Append(", transid=").Append(it.transid).Append(", upc=").Append(it.InventoryClassItem.UpcNum);
            query.Append(", cniframeid=").Append(it.InventoryClassItem.cniframeid).Append(", quantity=").Append(it.Quantity).Append(", upcType=").Append((int)it.InventoryClassItem.itemType).Append(", inv_xml=").Append(validateStr(it.getXML())).Append(" WHERE id=").Append(it.id);
            return SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(), false) > 0;
        }

        /// <summary>
        /// Item ids are read into a list and the reader closed before each item is fetched with its
        /// own query, so this method holds at most one reader open at a time. Ids whose item row is
        /// gone are dropped, and the result is sorted by InventoryObject's own ordering.
        /// </summary>
        public List<InventoryObject> getInventoryItems(int invTransID)
        {
            string query = "SELECT itemid FROM inv_trans_items WHERE transid=" + invTransID.ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryObject>();
            }
            List<int> itemIDList = new List<int>();
            do
            {
                itemIDList.Add(dr.GetInt32(0));
            } while (dr.Read());
            dr.Close();
            List<InventoryObject> itemList = new List<InventoryObject>();
            foreach (int id in itemIDList)
            {
                InventoryObject io = getInventoryItem((long)id);
                if (io != null) itemList.Add(io);
            }
            itemList.Sort();
            return itemList;
        }

        /// <summary>
        /// Finds an item by RFID tag. With several matching rows only the first one returned is
        /// used; no match gives null.
        /// </summary>
        public InventoryObject getInventoryItem(string rfid)
        {
            StringBuilder query = new StringBuilder("SELECT itemid, type, cniframeid, upc, rfid, status, shelfDate, warrantyDate FROM inv_items WHERE rfid=").Append(validateStr(rfid));

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            InventoryObject io = getInventoryItem(dr);
            dr.Close();
            return io;
        }

        /// <summary>
        /// Lists the items of one upc and type. A cniframeid of 0 means any cniframeid and status
        /// All means any status. type is always filtered, so passing All matches only rows stored
        /// with All's integer.
        /// </summary>
        public List<InventoryObject> getInventoryItems(int cniframeid, long upc, InventoryItemType type, InventoryItemStatus status)
        {
            StringBuilder query = new StringBuilder().Append("SELECT itemid, type, cniframeid, upc, rfid, status, shelfDate, warrantyDate FROM inv_items WHERE upc =").Append(upc);

            if (cniframeid != 0)
                query.Append(" AND cniframeid=").Append(cniframeid);

            query.Append(" AND type=").Append((int)type);

            if (status != InventoryItemStatus.All)
                query.Append(" AND status=").Append((int)status);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryObject>();
            }
            List<InventoryObject> items = new List<InventoryObject>();
            do
            {
                items.Add(getInventoryItem(dr));
            } while (dr.Read());
            dr.Close();
            items.Sort();
            return items;
        }

        /// <summary>
        /// Fetches one item by its id, or returns null when no row exists.
        /// </summary>
        public InventoryObject getInventoryItem(long itemID)
        {
            string query = "SELECT itemid, type, cniframeid, upc, rfid, status, shelfDate, warrantyDate FROM inv_items WHERE itemid=" + itemID.ToString();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }

            InventoryObject io = getInventoryItem(dr);
            dr.Close();
            return io;
        }

        /// <summary>
        /// Looks up an item that matches cniframeid, upc and rfid together; null when none does.
        /// </summary>
        public InventoryObject getInventoryItem(int cniframeid, long upc, string rfid)
        {
            StringBuilder query = new StringBuilder("SELECT itemid, type, cniframeid, upc, rfid, status, shelfDate, warrantyDate FROM inv_items WHERE cniframeid=");
            query.Append(cniframeid).Append(" AND upc=").Append(upc).Append(" AND rfid=").Append(validateStr(rfid));
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;//not found
            }
            InventoryObject item = getInventoryItem(dr);
            dr.Close();
            return item;
        }

        /// <summary>
        /// Maps the current reader row to an InventoryObject. Columns must be itemid, type,
        /// cniframeid, upc, rfid, status, shelfDate, warrantyDate, the order every inv_items query
        /// in this class uses. type and status are cast to their enums without range checks.
        /// </summary>
        public InventoryObject getInventoryItem(DatabaseReader dr)
        {
            long itemID = dr.GetInt64(0);
            int type = dr.GetInt32(1);
            int cniframeid = dr.GetInt32(2);
            long upc = dr.GetInt64(3);
            string rfid = getString(dr, 4);
            int status = dr.GetInt32(5);
            DateTime shelfDate = dr.GetDateTime(6);
            DateTime warrantyDate = dr.GetDateTime(7);

            return new InventoryObject(itemID, (InventoryItemType)type, cniframeid, upc, shelfDate, warrantyDate, rfid, (InventoryItemStatus)status);
        }

        /// <summary>
        /// Saves an item by one of three paths. It updates by itemID when that is nonzero and the
        /// row exists, otherwise updates the row that already holds the same non-empty RFID,
        /// otherwise inserts. Only the insert path changes item.itemID. For example, an item with
        /// itemID 0 whose RFID is already in inv_items updates that row and keeps itemID 0 on the
        /// object.
        /// </summary>
        public bool updateInventoryItem(InventoryObject item)
        {
            if (item.itemID != 0)
            {
                string query = "SELECT itemid FROM inv_items WHERE itemid=" + item.itemID.ToString();
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
                // An itemID with no row falls through to the RFID check and, if that also fails,
                // to an insert with a new itemid.
                if (dr != null && dr.Read())
                {
                    dr.Close();                   
                        StringBuilder sb2 = new StringBuilder("UPDATE inv_items SET type=").Append((int)item.Type);
                        sb2.Append(", cniframeid=").Append(item.NormetoFrameID).Append(", upc=").Append(item.UpcNum).Append(", rfid=").Append(validateStr(item.RFID));
                        sb2.Append(", status=").Append((int)item.Status).Append(", shelfDate=").Append(validateDate(item.ShelfDate));
                        sb2.Append(", warrantyDate=").Append(validateDate(item.WarrantyDate)).Append(" WHERE itemid=").Append(item.itemID);
                        return SqlHandler.MainDatabaseHandler().runUpdate(sb2.ToString(),false) > 0;                   
                }
                DatabaseReader.close(dr);
            }

            // A null or empty RFID skips this lookup, so an untagged item whose itemID is 0 or
            // missing from the table is inserted.
            if (!string.IsNullOrEmpty(item.RFID))
            {
                string query = "SELECT itemid FROM inv_items WHERE rfid=" + validateStr(item.RFID);
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
                if (dr != null && dr.Read())
                {
                    int itemid = dr.getInt32(0);
                    dr.Close();
                    
                    StringBuilder sb2 = new StringBuilder("UPDATE inv_items SET type=").Append((int)item.Type);
                    sb2.Append(", cniframeid=").Append(item.NormetoFrameID).Append(", upc=").Append(item.UpcNum).Append(", rfid=").Append(validateStr(item.RFID));
                    sb2.Append(", status=").Append((int)item.Status).Append(", shelfDate=").Append(validateDate(item.ShelfDate));
                    sb2.Append(", warrantyDate=").Append(validateDate(item.WarrantyDate)).Append(" WHERE itemid=").Append(itemid);
                    return SqlHandler.MainDatabaseHandler().runUpdate(sb2.ToString(),false) > 0;

                }
                DatabaseReader.close(dr);
            }

            StringBuilder sb = new StringBuilder("INSERT INTO inv_items (type, cniframeid, upc, rfid, status, shelfDate, warrantyDate) VALUES (");
            sb.Append((int)item.Type).Append(", ").Append(item.NormetoFrameID).Append(", ").Append(item.UpcNum).Append(", ").Append(validateStr(item.RFID));
            sb.Append(", ").Append((int)item.Status).Append(", ").Append(validateDate(item.ShelfDate)).Append(", ").Append(validateDate(item.WarrantyDate)).Append(')');
            if (SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false) < 1) return false;

            // As in createInventoryTrans, the new id is recovered by matching every inserted value
            // and taking the largest itemid.
            DatabaseReader dr2 = SqlHandler.MainDatabaseHandler().runQuery("SELECT max(itemid) from inv_items where type=" + ((int)item.Type).ToString() + " and cniframeid=" + item.NormetoFrameID.ToString() + " and upc=" + item.UpcNum.ToString() + " and rfid=" + validateStr(item.RFID)+ " and status=" + ((int)item.Status).ToString() + " and shelfDate=" + validateDate(item.ShelfDate) + " and warrantyDate=" + validateDate(item.WarrantyDate));
            if (dr2 == null || !dr2.Read())
            {
                DatabaseReader.close(dr2);
                return false;
            }
            // Stores the recovered id on the caller's object; createInventoryTrans uses it for the
            // link row right after this returns.
            item.itemID = dr2.GetInt32(0);
            dr2.Close();

            return true;
        }

        //this looks at 'misc_inv', and if not found, 'cniframes' for details on inventory (only returns one Class object even if dup upcs exist)
        public InventoryClass getInventoryClass(long upc, int cniframeid)
        {
            // A cniframes hit is typed Frame because that query selects no type column, while a
            // misc_inv hit takes its stored type. With no row in either table the result is null,
            // which getInventoryTrans(DatabaseReader) passes on to the InventoryTrans constructor.
            DatabaseReader dr;
            int stock;
            string desc;
            int type;
            InventoryItemType itype;

            StringBuilder query = new StringBuilder("SELECT cniframeid, quantity, upc, type, xml FROM misc_inv WHERE cniframeid=").Append(cniframeid).Append(" AND upc=").Append(upc);
            dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                //No Misc Inventory Found, so continue to check if its a Frame (which is handled differently)
                query = new StringBuilder("SELECT cniframeid, quantity, upc, xml FROM cniframes WHERE cniframeid=").Append(cniframeid).Append(" AND upc=").Append(upc);
                dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return null;
                }
                cniframeid = dr.GetInt32(0);
                stock = dr.GetInt32(1);
                upc = dr.GetInt64(2);
                // The xml column serves as the description, as in the joined transaction queries.
                desc = getString(dr, 3);
                itype = InventoryItemType.Frame;
                dr.Close();
                return new InventoryClass(cniframeid, stock, upc, desc, itype);
            }
            //if Misc Inventory Found
            cniframeid = dr.GetInt32(0);
            stock = dr.GetInt32(1);
            upc = dr.GetInt64(2);
            type = dr.GetInt32(3);
            // The stored type is cast without a check, so a misc_inv row can carry Frame or any
            // other enum value.
            itype = (InventoryItemType)type;
            desc = getString(dr, 4);
            dr.Close();
            return new InventoryClass(cniframeid, stock, upc, desc, itype);
        }

        /// <summary>
        /// Returns every inventory item, earliest shelfDate first with itemid breaking ties. Unlike
        /// the filtered lists it keeps the query's order instead of calling Sort.
        /// </summary>
        public List<InventoryObject> getInventoryItems()
        {
            string query = "SELECT itemid, type, cniframeid, upc, rfid, status, shelfDate, warrantyDate FROM inv_items ORDER BY shelfDate ASC, itemid ASC";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<InventoryObject>();
            }
            List<InventoryObject> itemList = new List<InventoryObject>();
            do
            {
                itemList.Add(getInventoryItem(dr));
            } while (dr.Read());
            dr.Close();
            return itemList;
        }
        /// <summary>
        /// Returns the account ids of patients born on or before date. When the audit log is
        /// enabled, the query is logged before it runs.
        /// </summary>
        public int[] getPatIdsBdayBefore(DateTime date)
        {
            string query = "SELECT acctid FROM patients WHERE birthday<=" + 
                validateDate(date);
            // The audit entry records the full query text with the Patient data type and the
            // Demographics subtype.
            if (AuditLog_Status.auditLogIsEnabled()) 
                AuditLog_RecordAction.add2(0, true, null, "patients", 
                    0L, NORMETOAdmin.DataType.Patient,
                    new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, 
                    query, NORMETOAdmin.DataActionType.Query);

            return getIntArrayFromQuery(query);
        }
        /// <summary>
        /// Reads the first column of each row as an int. A failed or empty query gives an empty
        /// array rather than null.
        /// </summary>
        private int[] getIntArrayFromQuery(string query)
        {
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new int[0];
            }
            List<int> intList = new List<int>();
            do intList.Add(dr.GetInt32(0)); while (dr.Read());
            dr.Close(); return intList.ToArray();
        }
        /// <summary>
        /// Returns medical records dated from start to end for patients whose birthday falls in the
        /// optional range, newest first. Each row's field-info collection is deserialized from
        /// column 6, and the record's start is rebuilt from the record date plus the stored time
        /// text.
        /// </summary>
        public MedComp[] getMedCompWherePatBday(DateTime start, DateTime end, 
            DateTime? bdayStart, DateTime? bdayEnd)
        {
            string query = "SELECT mcs.acctid, mcs.medical_record_date, mcs.xml, mcs.empid, mcs.mr_start_time, mcs.mr_end_datetime, mcs.mc_fi_coll_xml FROM mcs JOIN patients ON mcs.acctid=patients.acctid WHERE mcs.medical_record_date>=";
            // end is used as given, with no extra day added as in the inventory queries. The LIKE
            // clause drops records whose xml contains the quoted tag fragment.
            query += validateDate(start) + " AND medical_record_date<=" + validateDate(end) + " and !(mcs.xml like '%<-74>1</-74>%')";
            // A null bound leaves that side of the birthday range open; with both null, records
            // for every patient in the date range are returned.
            if (bdayStart != null) query+= " AND patients.birthday >=" + validateDate(bdayStart);
            if (bdayEnd != null) query += " AND patients.birthday <=" + validateDate(bdayEnd);
            query += " ORDER BY medical_record_date desc, mr_start_time desc";
            AuditLog_RecordAction array_entry = null;

            // Two audit entries are written for the one query, both holding the same query text:
            // one for mcs with MedComp's subdata types and one for patients with Demographics.
            if (AuditLog_Status.auditLogIsEnabled())

            {
                array_entry = new AuditLog_RecordAction(0, null, true, null, null, "mcs",
                    0L, query, NORMETOAdmin.DataType.MedComp,
                    NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                array_entry.subDataTypeList = MedComp.getSubDataTypeList(); 
                AuditLog_RecordAction.add(array_entry);
                AuditLog_RecordAction.add2(0, true, null, "patients",
                    0L, NORMETOAdmin.DataType.Patient,
                    new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics },
                    query, NORMETOAdmin.DataActionType.Query);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new MedComp[0];
            }
            List<MedComp> mcList = new List<MedComp>();
            do
            {
                string fiCollText = getString(dr, 6);
                MedComp_FieldInfo_Collection fiColl =
                        normeto.libs.NORMETOAdmin.Deserialize<MedComp_FieldInfo_Collection>(fiCollText, true);
                // Columns map as 0 acctid, 1 medical_record_date, 3 empid and 2 xml; columns 4 and
                // 5 are read below.
                MedComp mc = new MedComp(dr.GetInt32(0), getDate(dr, 1), dr.GetInt32(3), getString(dr, 2), fiColl);

                DateTime? dt = mc.startDateTime;
                // startDateTime must have a value here; .Value on an empty nullable throws
                // InvalidOperationException and ends the whole call.
                DateTime dt_ = dt.Value;
                DateTime? startTime = getTime(getString(dr, 4));
                // Keeps the date part and takes the time from column 4, so a record date of day D
                // with stored time 14:30:00 becomes day D at 14:30:00. When getTime gives no
                // value, the start stays as the constructor set it.
                if (startTime.HasValue) mc.startDateTime = new DateTime(dt_.Year, dt_.Month, dt_.Day, startTime.Value.Hour, startTime.Value.Minute, startTime.Value.Second);
                // endDateTime is taken directly from column 5, the stored end datetime, without
                // combining it with the record date.
                mc.endDateTime = getDate(dr, 5);
                mcList.Add(mc);
            } while (dr.Read());
            dr.Close(); return mcList.ToArray();
        }
    }//DataBean
}//normeto.libs
