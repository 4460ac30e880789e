#region Module Description
/** 
 * @file
 * @brief This file is the data layer of our front-end library.  It is
 * what we use to read/write from the database.
 **/
#endregion

using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

using normeto.opti.allscript;
using normeto.opti.aims;
using normeto.opti.utilities;
using normeto.opti.uts;

using MySql.Data.MySqlClient;

namespace normeto.libs {
    public partial class DataBean {

        #region --- CL ---
        /**
         * Create a new CL product
         *
         * @param type The type of product
         * @param pro The product that we are adding to the database.
         *
         * @return true if the product is created successfully, false otherwise.
         */
        public bool createCLProduct(CLProduct.ProductType type, CLProduct pro) {
            // Starts empty so that a type matching none of the branches below leaves the statement
            // blank. Each branch writes one row into its own catalogue table, and the tables take
            // different column sets: ABB takes prd_id, units and unit_id; OGP takes prd_id and
            // units; EDR and CLX take prd_id, rd and seriesid; ODG, WIS and DIV take rd and
            // seriesid but no prd_id. The column list and the value list must stay in the same
            // order.
            string sql = string.Empty;

            if (type == CLProduct.ProductType.ABB) {
                // ABB is the only catalogue table written with unit_id. getCLProduct reads unit_id
                // back for ABB and OGP, in column slot 6.
                sql = "insert into abbcat (prd_id, upc,man,series,stype,units,unit_id,bc,diam,addi,axis,color,cyl,sph,descr) values (" +
                    validateStr(pro.prodid) + "," +
                    validateStr(pro.upc) + "," + validateStr(pro.man) + "," + validateStr(pro.series) + "," + validateStr(pro.stype) +
                    "," + validateStr(pro.units) + "," + validateStr(pro.unitID) + "," + validateStr(pro.bc) +
                    "," + validateStr(pro.diam) + "," + validateStr(pro.addi) + "," + validateStr(pro.axis) +
                    "," + validateStr(pro.color) + "," + validateStr(pro.cyl) + "," + validateStr(pro.sph) +
                    "," + validateStr(pro.descr) + ")";
            } else if (type == CLProduct.ProductType.ODG) {
                // ODG has no prd_id column here. getCLProduct fills that slot with an empty
                // literal for these types, so products read back carry an empty product id.
                sql = "insert into odgcat (upc,man,series,stype,bc,diam,addi,axis,color,cyl,sph,descr,rd,seriesid) values (" +
                    validateStr(pro.upc) + "," +
                    validateStr(pro.man) + "," + validateStr(pro.series) + "," + validateStr(pro.stype) +
                    "," + validateStr(pro.bc) +
                    "," + validateStr(pro.diam) + "," + validateStr(pro.addi) + "," + validateStr(pro.axis) +
                    "," + validateStr(pro.color) + "," + validateStr(pro.cyl) + "," + validateStr(pro.sph) +
                    "," + validateStr(pro.descr) + "," + validateStr(pro.rd) + "," +
                    validateStr(pro.seriesid) + ")";
            } else if (type == CLProduct.ProductType.WIS) {
                sql = "insert into wiscat (upc,man,series,stype,bc,diam,addi,axis,color,cyl,sph,descr,rd,seriesid) values (" +
                    validateStr(pro.upc) + "," +
                    validateStr(pro.man) + "," + validateStr(pro.series) + "," + validateStr(pro.stype) +
                    "," + validateStr(pro.bc) +
                    "," + validateStr(pro.diam) + "," + validateStr(pro.addi) + "," + validateStr(pro.axis) +
                    "," + validateStr(pro.color) + "," + validateStr(pro.cyl) + "," + validateStr(pro.sph) +
                    "," + validateStr(pro.descr) + "," + validateStr(pro.rd) + "," +
                    validateStr(pro.seriesid) + ")";
            } else if (type == CLProduct.ProductType.OGP) {
                sql = "insert into ogpcat (prd_id, upc,man,series,stype,units,bc,diam,addi,axis,color,cyl,sph,descr) values (" +
                    validateStr(pro.prodid) + "," +
                    validateStr(pro.upc) + "," + validateStr(pro.man) + "," + validateStr(pro.series) + "," + validateStr(pro.stype) +
                    "," + validateStr(pro.units) + "," + validateStr(pro.bc) +
                    "," + validateStr(pro.diam) + "," + validateStr(pro.addi) + "," + validateStr(pro.axis) +
                    "," + validateStr(pro.color) + "," + validateStr(pro.cyl) + "," + validateStr(pro.sph) +
                    "," + validateStr(pro.descr) + ")";
            } else if (type == CLProduct.ProductType.EDR) {
                sql = "insert into edrcat (prd_id,upc,man,series,stype,bc,diam,addi,axis,color,cyl,sph,descr,rd,seriesid) values (" +
                    validateStr(pro.prodid) + "," +
                    validateStr(pro.upc) + "," + validateStr(pro.man) + "," + validateStr(pro.series) + "," + validateStr(pro.stype) +
                    "," + validateStr(pro.bc) +
                    "," + validateStr(pro.diam) + "," + validateStr(pro.addi) + "," + validateStr(pro.axis) +
                    "," + validateStr(pro.color) + "," + validateStr(pro.cyl) + "," + validateStr(pro.sph) +
                    "," + validateStr(pro.descr) + "," + validateStr(pro.rd) +
                    "," + validateStr(pro.seriesid) + ")";
            } else if (type == CLProduct.ProductType.DIV) {
                sql = "insert into divcat (upc,man,series,stype,bc,diam,addi,axis,color,cyl,sph,descr,rd,seriesid) values (" +
                    validateStr(pro.upc) + "," +
                    validateStr(pro.man) + "," + validateStr(pro.series) + "," + validateStr(pro.stype) +
                    "," + validateStr(pro.bc) +
                    "," + validateStr(pro.diam) + "," + validateStr(pro.addi) + "," + validateStr(pro.axis) +
                    "," + validateStr(pro.color) + "," + validateStr(pro.cyl) + "," + validateStr(pro.sph) +
                    "," + validateStr(pro.descr) + "," + validateStr(pro.rd) +
                    "," + validateStr(pro.seriesid) + ")";
            } else if (type == CLProduct.ProductType.CLX) {
                sql = "insert into clxcat (prd_id,upc,man,series,stype,bc,diam,addi,axis,color,cyl,sph,descr,rd,seriesid) values (" +
                    validateStr(pro.prodid) + "," +
                    validateStr(pro.upc) + "," + validateStr(pro.man) + "," + validateStr(pro.series) + "," + validateStr(pro.stype) +
                    "," + validateStr(pro.bc) +
                    "," + validateStr(pro.diam) + "," + validateStr(pro.addi) + "," + validateStr(pro.axis) +
                    "," + validateStr(pro.color) + "," + validateStr(pro.cyl) + "," + validateStr(pro.sph) +
                    "," + validateStr(pro.descr) + "," + validateStr(pro.rd) +
                    "," + validateStr(pro.seriesid) + ")";
            }

            // The insert is reported as successful only when exactly one row is affected. Any
            // other count gives false, and so does a null or failed statement reported as zero
            // rows.
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            return rows == 1;
        }
   
        /**
         * Get the distinct values of one column of the product catalogue.
         * The query makes the strings match specifically.
         *
         * @return An array of the column values, loaded from the local database
         */
        public string[] getCLDropDown(CLProduct.ProductType type, CLProduct abb, CLProduct.listvals column) {
            // The catalogue table is chosen by product type. The selected column comes from
            // CLProduct.dbname, indexed by the listvals enum value, so dbname must stay in the
            // same order as listvals.
            string tn = CLProduct.getTableNameCat(type);
            StringBuilder sql = new StringBuilder("select ").Append(CLProduct.dbname[(int)column]).Append(" from ").Append(tn);

            // A null abb returns the distinct values of the column over the whole table. Otherwise
            // every non-empty field of abb becomes an equality filter, which narrows the drop-down
            // to values consistent with what is already chosen.
            if (abb != null) {
                sql.Append(" where ");
                // The loop walks every listvals member, so a field added to the enum is picked up
                // as a filter without changing this method, as long as getVal and dbname handle
                // it.
                CLProduct.listvals[] vals = (CLProduct.listvals[])Enum.GetValues(typeof(CLProduct.listvals));
                for (int i = 0; i < vals.Length; i++) {
                    string str = abb.getVal(vals[i]);
                    if (str != null && str != "") {
                        sql.Append(CLProduct.dbname[(int)vals[i]]).Append('=').Append(validateStr(str)).Append(" and ");
                    }
                }
                // Cuts the trailing " and " (five characters) left after the last filter. For
                // example, "where man=X and series=Y and " becomes "where man=X and series=Y".
                sql.Length = sql.Length - 5;

            }
            // Grouping on the selected column makes each value appear once, which gives the
            // distinct list a drop-down needs.
            sql.Append(" group by " + CLProduct.dbname[(int)column]);


            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());

            // A missing reader or an empty result both give an empty array, never null. The reader
            // is closed through the static helper, which is handed the reader even when it may be
            // null.
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                return new string[0];
            }
            List<string> prods = new List<string>();
            do {
                // Null cells are turned into empty strings, so the array has one entry per group,
                // including the group of nulls.
                if (dr[0] != null) prods.Add(dr[0].ToString());
                else prods.Add("");
            } while (dr.Read());

            dr.Close();

            // The values are sorted in memory with ListViewItemComparer rather than by the query,
            // so the order shown depends on that comparer.
            prods.Sort(new ListViewItemComparer());

            return prods.ToArray();

        }


        /**
         * Get the product from the database by making a sql query.
         * The query makes the strings match specifically.
         *
         * @return An array of CLProduct objects, loaded from the local database
         */
        public CLProduct[] getCLProduct(CLProduct.ProductType type, CLProduct abb) {
            // Unlike getCLDropDown, abb is dereferenced below without a null check, so a search
            // template is required.
            string tn = CLProduct.getTableNameCat(type);
            StringBuilder sql = new StringBuilder("select ");

            // Every branch selects exactly 17 columns in the same positions, padding absent
            // columns with '' literals. This lets one constructor call below read slots 0–16 for
            // any type. ABB and OGP fill units and unit_id and pad rd and seriesid. CLX and EDR do
            // the reverse. The remaining types also pad prd_id.
            if (type == CLProduct.ProductType.ABB || CLProduct.ProductType.OGP == type)
                sql.Append("prd_id, upc,man,series,stype,units,unit_id,bc,diam,addi,axis,color,cyl,sph,descr,'','' from ");
            else if (type == CLProduct.ProductType.CLX)
                sql.Append("prd_id, upc,man,series,stype,'','',bc,diam,addi,axis,color,cyl,sph,descr,rd,seriesid from ");
            else if (type == CLProduct.ProductType.EDR)
                sql.Append("prd_id, upc,man,series,stype,'','',bc,diam,addi,axis,color,cyl,sph,descr,rd,seriesid from ");
            else
                sql.Append("'', upc,man,series,stype,'','',bc,diam,addi,axis,color,cyl,sph,descr,rd,seriesid from ");

            sql.Append(tn);
            sql.Append(" where ");
            // Builds the same equality filters as getCLDropDown from every non-empty field of abb.
            CLProduct.listvals[] vals = (CLProduct.listvals[])Enum.GetValues(typeof(CLProduct.listvals));
            for (int i = 0; i < vals.Length; i++) {
                string str = abb.getVal(vals[i]);
                if (str != null && str != "") {
                    sql.Append(CLProduct.dbname[(int)vals[i]]).Append('=').Append(validateStr(str)).Append(" and ");
                }
            }
            // Removes the final " and " added by the loop.
            sql.Length = sql.Length - 5;

            // At most 200 products are returned, so a broad search template silently truncates the
            // result.
            sql.Append(" limit 200");


            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                return new CLProduct[0];
            }

            List<CLProduct> prods = new List<CLProduct>();
            do {
                // Column positions map one-to-one onto the CLProduct constructor arguments.
                // Reordering the select lists above requires reordering these arguments too.
                prods.Add(new CLProduct(getString(dr,0,null), getString(dr,1,null), getString(dr,2,null), getString(dr,3,null), getString(dr,4,null), getString(dr,5,null), getString(dr,6,null), getString(dr,7,null), getString(dr,8,null), getString(dr,9,null), getString(dr,10,null), getString(dr,11,null), getString(dr,12,null), getString(dr,13,null), getString(dr,14,null), getString(dr,15,null), getString(dr,16,null)));
            } while (dr.Read());

            dr.Close();

            return prods.ToArray();
        }

        #endregion

        /// <summary>
        /// Looks up the type-3 entry in fp_log for this account and frame whose notes end with the
        /// given status. It returns the first match as "day time", and when auditing is on it
        /// passes the audit entry back through alAddWrap.
        /// </summary>
        public string getFrameStatusChange(int acctid, int fpid, string status, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            // The LIKE pattern has a leading % wildcard, so it matches any note that ends with the
            // given marker and status text.
            string sql = "select day,dtime,logid from fp_log where acctid=" + acctid + " and fpid=" + fpid + " and type=3 and notes like " + validateStr("%Â» " + status);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            // When nothing is found, the query is still audited, with a null data id, and the
            // method returns null. In that case alAddWrap stays null because the add result is not
            // kept.
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(acctid, null, "fp_log", 0, NORMETOAdmin.DataType.FramePageLog, sql, NORMETOAdmin.DataActionType.Query);
                return null;
            }
            string day = dr.GetString(0);
            // Keeps five characters starting at index 2 of dtime. For example, "ab12:34cd" gives
            // "12:34". A dtime shorter than seven characters makes Substring throw.
            string time = dr.GetString(1).Substring(2, 5);
            long logId = dr.GetInt32(2);
            DatabaseReader.close(dr);
            AuditLog_RecordAction ala = null;
            if (AuditLog_Status.auditLogIsEnabled()) {
                // The audit entry records fpid as its main id and the log row's logid in dataId2,
                // tying the query to the specific log row read.
                ala = new AuditLog_RecordAction(acctid, null, false, fpid, null, "fp_log");
                ala.dataId2 = logId;
                ala.sqlCommand = sql;
                ala.dataType = NORMETOAdmin.DataType.FramePageLog;
                ala.actionType = NORMETOAdmin.DataActionType.Query;
                alAddWrap = AuditLog_RecordAction.add(ala);
            }
            return day + " " + time;
        }

        /// <summary>
        /// Works like getFrameStatusChange but reads cl_log. It keeps dtime whole instead of
        /// cutting a substring, and it records logId through the add overload instead of a
        /// hand-built entry.
        /// </summary>
        public string getContStatusChange(int acctid, int fpid, string status, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            // This pattern has a space before the marker, which the fp_log lookup does not, so the
            // two lookups match note text differently.
            string sql = "select day,dtime,logid from cl_log where acctid=" + acctid + " and fpid=" + fpid + " and type=3 and notes like " + validateStr("% Â» " + status);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(acctid, null, "cl_log", 0, NORMETOAdmin.DataType.ContactLensLog, sql, NORMETOAdmin.DataActionType.Query);
                return null;
            }
            string day = dr.GetString(0);
            string time = dr.GetString(1);
            long logId = dr.GetInt32(2);
            dr.Close();
            if (AuditLog_Status.auditLogIsEnabled())
                alAddWrap = AuditLog_RecordAction.add(acctid, logId, "cl_log", 0, NORMETOAdmin.DataType.ContactLensLog, sql, NORMETOAdmin.DataActionType.Query);
            return day + " " + time;
        }

        /// <summary>
        /// Reads the expiry date stored in encoded form in cpmupdates. It decodes the value in SQL
        /// with the same key updateExpireDate encodes with, then parses the text with
        /// NORMETOAdmin.readDate. Only the first row is used.
        /// </summary>
        public DateTime? getExpireDate() {
            string query = "select decode(expire_date,'ENCODE_KEY_PLACEHOLDER') from cpmupdates";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            // A missing table, no row, or a null decoded value all give null, which callers cannot
            // tell apart.
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                return null;
            }

            string date = dr.GetString(0);

            dr.Close();

            if (date == null) return null;
            return NORMETOAdmin.readDate(date);
        }

        /// <summary>
        /// A value is formatted with NORMETOAdmin.displayDate and stored encoded. A null clears the
        /// column. The two paths decide success by different row counts.
        /// </summary>
        public bool updateExpireDate(DateTime? expire_date) {
            if (expire_date.HasValue) {
                String query = "update cpmupdates set expire_date=encode('" + NORMETOAdmin.displayDate(expire_date) + "','ENCODE_KEY_PLACEHOLDER')";
                int rows = SqlHandler.MainDatabaseHandler().runUpdate(query, false);
                // When the first update changes no rows, the column is altered to blob and the
                // same update is run again. The second update runs in both cases, and its row
                // count alone decides the return value.
                if (rows == 0) {
                   SqlHandler.MainDatabaseHandler().runUpdate("alter table cpmupdates modify column expire_date blob", false);
                }
                rows = SqlHandler.MainDatabaseHandler().runUpdate(query, false);
                return rows == 0;
            } else {
                 // Clearing the date succeeds only if exactly one row was changed.
                 int rows = SqlHandler.MainDatabaseHandler().runUpdate("update cpmupdates set expire_date=null", false);
                 return rows == 1;
           }
        }

        /// <summary>
        /// Resolves an invoice id to its account and then loads that patient. alAddWrap comes only
        /// from getPatient, so it stays null when no account is found.
        /// </summary>
        public Patient getPatientFromInvoiceId(string invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            long invoiceIdLong = 0;
            // Used only for the audit record. If invoiceid is not a number, TryParse leaves
            // invoiceIdLong at 0, and the query still runs with the original string.
            bool canBeParsed = Int64.TryParse(invoiceid, out invoiceIdLong);
            string sql = "SELECT acctid FROM invoice WHERE invoiceid=" + validateStr(invoiceid);
            Patient p = null;
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            // Stays 0 when the invoice is missing, which is also the value audited and the signal
            // that skips the patient lookup.
            int acctid = 0;
            if (dr != null && dr.Read())
                acctid = dr.GetInt32(0);
            DatabaseReader.close(dr);
            // The invoice query is audited whether or not a row was found.
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.add(acctid, invoiceIdLong, "invoice", 0, NORMETOAdmin.DataType.Invoice, sql, NORMETOAdmin.DataActionType.Query);
            if (acctid > 0)
                p = getPatient(acctid, out alAddWrap);
            return p;
        }

        /// <summary>
        /// Returns the billing code of the first abblink row matching manufacturer and series, or
        /// null when there is none.
        /// </summary>
        public string getABBLink(string man, string series) {
            string sql = "select billcode from abblink where man=" + validateStr(man) + " and series=" + validateStr(series);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                return null;
            }
            string bc = dr.GetString(0);

            dr.Close();

            return bc;
        }

        /// <summary>
        /// The link table is chosen by product type. Only the first matching row is turned into a
        /// CLLink, and no match gives null.
        /// </summary>
        public CLLink getCLLink(CLProduct.ProductType type, string man, string series) {
            string tn = CLProduct.getTableNameLink(type);

            string sql = "select man,series,stype, billcode from " + tn + " where man=" + validateStr(man) + " and series=" + validateStr(series);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                return null;
            }

            CLLink link = new CLLink(dr.GetString(0), dr.GetString(1),dr.GetString(2),dr.GetString(3));


            dr.Close();

            return link;
        }

        /// <summary>
        /// A null stype returns every link in the table. Otherwise only links of that stype are
        /// returned. No rows gives an empty array, not null.
        /// </summary>
        public CLLink[] getCLLink(CLProduct.ProductType type, string stype) {
            string tn = CLProduct.getTableNameLink(type);

            string sql = "select man,series,stype,billcode from " + tn;

            if (stype != null)
                sql += " where stype=" + validateStr(stype);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            List<CLLink> links = new List<CLLink>();
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                return links.ToArray();
            }


            do {
                links.Add(new CLLink(dr.GetString(0), dr.GetString(1), dr.GetString(2), dr.GetString(3)));

            } while (dr.Read());

            dr.Close();

            return links.ToArray();
        }

        /// <summary>
        /// Changes only the billing code, keyed on man and series. It returns true only if exactly
        /// one row was affected.
        /// </summary>
        public bool updateCLLinkBC(CLProduct.ProductType type, CLLink link) {
            string tn = CLProduct.getTableNameLink(type);

            string sql = "update " + tn + " set billcode=" + validateStr(link.bc) + " where man=" + validateStr(link.man) + " and series=" + validateStr(link.series);

            int rows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            return rows == 1;
            
        }

        /// <summary>
        /// Inserts a link with all four fields and returns true when exactly one row was inserted.
        /// </summary>
        public bool createCLLink(CLProduct.ProductType type, CLLink link) {
            string tn = CLProduct.getTableNameLink(type);

            string sql = "insert into " + tn + " (man, series, stype, billcode) values (" +
                validateStr(link.man) + ", " + validateStr(link.series) + ", " + validateStr(link.stype) + ", " + validateStr(link.bc) + ")";

            int rows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            return rows == 1;
        }

        /**
         * Create a new cl request.
         *
         * @param reqid The id of the request. If this is 0, then create a
         * new request, otherwise update the old one.
         * @param acctid The account id associated with this request.
         * @param ordernum The order number associated with this request.
         * @param status The status of the request.
         * @param xml The XML that will be used to create the request.
         * @param locid The location the request is made from.
         * @param cltype The contact lens product type.
         *
         * @return the id of the request if successful, -1 otherwise.
         */
        public int createCLreq(int reqid, int acctid, string ordernum, int status, string xml, int locid, CLProduct.ProductType cltype) {
            // Table names come from the product type. For example, ProductType.ABB gives "abbreq",
            // and the response methods below use "abbresp" the same way.
            CLRequest req = null;
            // A reqid of 0 selects the insert path. Any other value updates the request with that
            // id under the given acctid.
            if (reqid == 0) {
                // The row is inserted with reqid 0 and the server's now() as its day. The id
                // actually stored is read back by the query below.
                string sql = "insert into " + cltype.ToString().ToLower() + "req (reqid,acctid,ordernum,day,status,xml,locid) values (0," + acctid.ToString() + "," + validateStr(ordernum) + ",now()," + status.ToString() + "," + validateStr(xml) + "," + locid.ToString() + ")";
                int rows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
                if (rows != 1)
                    return -1;
                // The object is built before its id and day are known. Both are filled from the
                // read-back query so that the audited object matches the stored row.
                req = new CLRequest(0, acctid, ordernum, status, null, xml, locid, cltype);

                // Takes the highest reqid for this account and order number, plus its day, as the
                // request just inserted.
                string query = "SELECT max(reqid),day from " + cltype.ToString().ToLower() + "req where acctid=" + acctid.ToString() + " and ordernum=" + validateStr(ordernum) + " group by acctid, ordernum";

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

                // The insert has already succeeded at this point. If the read-back fails, the
                // method still returns -1 and nothing is audited.
                if (dr == null || !dr.Read()) {
                    DatabaseReader.close(dr);
                    return -1;
                }
                req.reqid = dr.GetInt32(0);
                req.day = getDate(dr,1,null);
                dr.Close();
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add<CLRequest>(req.acctid, req.reqid, cltype.ToString().ToLower() + "req", 0, sql, NORMETOAdmin.DataType.ContactLensRequest, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, req);
                return req.reqid;
            }

            // The update keeps the original day. reqid and acctid are only used in the where
            // clause, so a reqid that belongs to another account changes no rows.
            string query1 = "update " + cltype.ToString().ToLower() + "req set ordernum=" + validateStr(ordernum) + ", status=" + status.ToString() + ", xml=" + validateStr(xml) + ",locid=" + locid.ToString() + " where acctid=" + acctid.ToString() + " and reqid=" + reqid.ToString();
            req = new CLRequest(reqid, acctid, ordernum, status, null, xml, locid, cltype);

            bool logEnabled = AuditLog_Status.auditLogIsEnabled();
            AuditLog_RecordAction ala = null;
            // When auditing is on, the current row is read before the update so the audit entry
            // holds both the old and the new values. The old day is copied into req because the
            // update does not change it.
            if (logEnabled) {
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select reqid,acctid,ordernum,status,day,xml,locid from " + cltype.ToString().ToLower() + "req where reqid=" + reqid.ToString());
                if (dr != null && dr.Read()) {
                    // This select lists status before day, so status is read at index 3 and day at
                    // index 4. That differs from the private getCLreq reader, which expects the
                    // order from its own select.
                    CLRequest orig = new CLRequest(dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2), dr.GetInt32(3), getDate(dr, 4, null), dr.GetString(5), dr.GetInt32(6), cltype);
                    req.day = orig.day;
                    ala = new AuditLog_RecordAction(orig.acctid, null, false, orig.reqid, null, cltype.ToString().ToLower() + "req");
                    ala.dataId = orig.reqid;
                    ala.sqlCommand = query1;
                    ala.dataType = NORMETOAdmin.DataType.ContactLensRequest;
                    ala.actionType = NORMETOAdmin.DataActionType.Update;
                    ala.preDataObj = orig;
                    ala.postDataObj = req;
                }
                DatabaseReader.close(dr);
            }
            // A zero count, meaning no matching row, returns -1 and records no audit entry, even
            // if a pre-image was captured.
            int rows2 = SqlHandler.MainDatabaseHandler().runUpdate(query1, false);
            if (rows2 <= 0)
                return -1;
            if (logEnabled)
                AuditLog_RecordAction.add(ala);
            return reqid;
        }

        /// <summary>
        /// Reads the row before deleting it so the audit entry can carry the deleted values. The
        /// read happens whether or not auditing is on.
        /// </summary>
        public bool deleteCLreq(int reqid, CLProduct.ProductType cltype) {
            string sql = "delete from " + cltype.ToString().ToLower() + "req where reqid=" + reqid.ToString();
            AuditLog_RecordAction ala = null;
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select reqid,acctid,ordernum,status,day,xml,locid from " + cltype.ToString().ToLower() + "req where reqid=" + reqid.ToString());
            if (dr != null && dr.Read()) {
                CLRequest orig = new CLRequest(dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2), dr.GetInt32(3), getDate(dr, 4, null), dr.GetString(5), dr.GetInt32(6), cltype);
                if (AuditLog_Status.auditLogIsEnabled()) {
                    ala = new AuditLog_RecordAction(orig.acctid, null, false, orig.reqid, null, cltype.ToString().ToLower() + "req");
                    ala.dataId = orig.reqid;
                    ala.sqlCommand = sql;
                    ala.dataType = NORMETOAdmin.DataType.ContactLensRequest;
                    ala.actionType = NORMETOAdmin.DataActionType.Delete;
                    ala.preDataObj = orig;
                }
            }
            DatabaseReader.close(dr);
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            // The audit entry is added only when exactly one row was deleted, which is also the
            // only case that returns true.
            if (AuditLog_Status.auditLogIsEnabled() && rows == 1)
                AuditLog_RecordAction.add(ala);
            return rows == 1;
        }

        /// <summary>
        /// Deletes every request with this order number. One audit entry is prepared for each
        /// matching row before the delete runs.
        /// </summary>
        public bool deleteCLreq(string ordernum, CLProduct.ProductType cltype) {
            string sql = "DELETE FROM " + cltype.ToString().ToLower() + "req WHERE ordernum=" + validateStr(ordernum);
            List<AuditLog_RecordAction> alas = null;
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select reqid,acctid,ordernum,status,day,xml,locid from " + cltype.ToString().ToLower() + "req where ordernum=" + validateStr(ordernum));
            if (dr != null && dr.Read()) {
                do {
                    CLRequest orig = new CLRequest(dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2), dr.GetInt32(3), getDate(dr, 4, null), dr.GetString(5), dr.GetInt32(6), cltype);
                    if (AuditLog_Status.auditLogIsEnabled()) {
                        var ala = new AuditLog_RecordAction(orig.acctid, null, false, orig.reqid, null, cltype.ToString().ToLower() + "req");
                        ala.dataId = orig.reqid;
                        ala.sqlCommand = sql;
                        ala.dataType = NORMETOAdmin.DataType.ContactLensRequest;
                        ala.actionType = NORMETOAdmin.DataActionType.Delete;
                        ala.preDataObj = orig;
                        // Appends to alas, which starts as null, so the check below covers the
                        // case where no entry was ever added.
                        ValneVo.Add(ref alas, ala);
                    }
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            // The entries are recorded only if the delete removed at least one row. Success here
            // means one or more rows, unlike the single-row rule of the reqid overload.
            if (AuditLog_Status.auditLogIsEnabled() && rows > 0 && ValneVo.NotNullOrEmpty(alas)) {
                foreach (var ala in alas)
                    AuditLog_RecordAction.add(ala);
            }
            return rows > 0;
        }

        /// <summary>
        /// A non-null ordernum takes precedence and reqid is then ignored. Only the first matching
        /// row is returned.
        /// </summary>
        public CLRequest getCLreq(string ordernum, int reqid, CLProduct.ProductType cltype, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            string sql = "SELECT reqid,acctid,ordernum,day,status,xml,locid from " + cltype.ToString().ToLower() + "req";
            if (ordernum != null) {
                sql = sql + " where ordernum=" + validateStr(ordernum);
            } else {
                sql = sql + " where reqid=" + reqid.ToString();
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                // A miss is audited with account 0 and the reqid argument, even when the search
                // was by order number.
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(0, reqid, cltype.ToString().ToLower() + "req", 0, NORMETOAdmin.DataType.ContactLensRequest, sql, NORMETOAdmin.DataActionType.Query);
            return null;
            }

            // The select's column order (reqid, acctid, ordernum, day, status, xml, locid) is the
            // order the private getCLreq reader expects.
            CLRequest clr = getCLreq(dr, cltype);
            dr.Close();
            if (AuditLog_Status.auditLogIsEnabled())
                alAddWrap = AuditLog_RecordAction.add(clr.acctid, clr.reqid, cltype.ToString().ToLower() + "req", 0, NORMETOAdmin.DataType.ContactLensRequest, sql, NORMETOAdmin.DataActionType.Query);
            return clr;
        }

        /// <summary>
        /// Returns only the first response row for the request, or null when there is none.
        /// getCLresps returns all of them.
        /// </summary>
        public CLResponse getCLresp(int reqid, CLProduct.ProductType cltype) {
            string sql = "SELECT reqid, ordernum, invoiceid, status, xml from " + cltype.ToString().ToLower() + "resp where reqid=" + reqid.ToString();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                return null;
            }

            CLResponse resp = getCLresp(dr, cltype);
            dr.Close();
            return resp;
        }

        /// <summary>
        /// Returns every response stored for reqid, in the order the database yields them, or an
        /// empty array.
        /// </summary>
        public CLResponse[] getCLresps(int reqid, CLProduct.ProductType cltype) {
            StringBuilder sql = new StringBuilder("SELECT reqid, ordernum, invoiceid, status, xml from " + cltype.ToString().ToLower() + "resp where reqid=" + reqid.ToString());

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                return new CLResponse[0];
            }
            List<CLResponse> resps = new List<CLResponse>();
            do {
                CLResponse r = getCLresp(dr, cltype);
                resps.Add(r);
            } while (dr.Read());

            dr.Close();
            return resps.ToArray();
        }

        /// <summary>
        /// Reads the current row positionally as reqid, ordernum, invoiceid, status and xml.
        /// Callers' selects must list the columns in that order. Response status is read as a
        /// string, while request status is an int.
        /// </summary>
        private CLResponse getCLresp(DatabaseReader dr, CLProduct.ProductType cltype) {
            int reqid = dr.GetInt32(0);
            string ordernum = dr.GetString(1);
            string invoiceid = dr.GetString(2);
            string status = dr.GetString(3);
            string xml = dr.GetString(4);

            return new CLResponse(reqid, ordernum, invoiceid, status, xml, cltype);
        }

        /// <summary>
        /// Reads the current row positionally, with day at index 3 and status at index 4. It must
        /// only be used with selects in that order, as in getCLreq and getBatchCLOrders.
        /// </summary>
        private CLRequest getCLreq(DatabaseReader dr, CLProduct.ProductType cltype) {
            int reqid = dr.GetInt32(0);
            int acctid = dr.GetInt32(1);
            string ordernum = dr.GetString(2);
            DateTime? day = getDate(dr,3,null);
            int status = dr.GetInt32(4);
            string xml = dr.GetString(5);
            int locid = dr.GetInt32(6);

            return new CLRequest(reqid, acctid, ordernum, status,  day, xml, locid, cltype);
        }

        /// <summary>
        /// Collects the requests for one location whose status is 0. When auditing is on, the entry
        /// is created before the query runs. Its wrapper is handed to the caller only when at least
        /// one request was found.
        /// </summary>
        public CLRequest[] getBatchCLOrders(int locid, CLProduct.ProductType cltype, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            string sql = "SELECT reqid,acctid,ordernum,day,status,xml,locid from " + cltype.ToString().ToLower() + "req where status=0 and locid=" + locid.ToString();
            AuditLog_RecordAction.AddWrapper addWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
                addWrap = AuditLog_RecordAction.add(0, true, null, cltype.ToString().ToLower() + "req", 0, NORMETOAdmin.DataType.ContactLensRequest, sql, NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
				return new CLRequest[0];
			}

            List<CLRequest> reqs = new List<CLRequest>();
            do {
                reqs.Add(getCLreq(dr, cltype));
            } while (dr.Read());

            dr.Close();
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(reqs))
                alAddWrap = addWrap;
            return reqs.ToArray();
        }

        /// <summary>
        /// Stores a response for reqid with respid 0 and the server time as its day. It returns
        /// true only when exactly one row was inserted.
        /// </summary>
        public bool createCLresp(int reqid, string ordernum, string invoiceid, string status, string xml, CLProduct.ProductType cltype) {
            string sql = "insert into " + cltype.ToString().ToLower() + "resp (reqid,respid,ordernum,invoiceid,day,status,xml) values (" + reqid.ToString() + ",0," + validateStr(ordernum) + "," + validateStr(invoiceid) + ",now()," + validateStr(status) + "," + validateStr(xml) + ")";

            int rows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            return rows == 1;
        }   
    }
}
