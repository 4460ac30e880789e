/*
 * Stores and looks up records for a patient-practice system in MySQL: patients and their links,
 * logs, billing codes, alerts, orders, frames, inventory, insurers, employees, claim-form data and
 * stored files. Every method builds its SQL as text with StringBuilder and hands it to runUpdate,
 * runQuery or runSaveFile; string values pass through validateStr first. Many methods either
 * insert or update, choosing by a zero id or by an existence query. When the caller does not
 * supply an id, the new one is read back with a follow-up select that matches the values just
 * written. Failure comes back as false, -1 or 0 rather than an exception, and readers are closed
 * on every path before returning.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using MySql.Data.MySqlClient;

using NORMETO.CDate;

using Libraries1;

namespace normeto.libs {
    public partial class DataBean {
        /// <summary>
        /// Connection string in the form "Data Source=host;Database=db;User ID=user;Password=pass",
        /// assembled from the constructor arguments as given with no escaping.
        /// </summary>
        public string connectionString;
        /// <summary>
        /// Static, so one connection object is shared by every DataBean; each new instance replaces
        /// it with one built from its own arguments.
        /// </summary>
        private static MySqlConnection cons;

        /// <summary>
        /// Builds the connection string and opens nothing; the connection is only created here and
        /// stored in the shared static field.
        /// </summary>
        public DataBean(string Host, string Database, string UserID, string Password) {
            connectionString = new StringBuilder().Append("Data Source=").Append(Host).Append(";Database=")
                .Append(Database).Append(";").Append("User ID=").Append(UserID)
                .Append(";Password=").Append(Password).ToString();
            // Because cons is static, constructing a second DataBean for another database
            // redirects the connection used by all existing instances.
            cons = new MySqlConnection(connectionString);
        }

        /// <summary>
        /// Writes one appointment log row stamped with the current server time in both day and
        /// dtime; returns true only when exactly one row was affected.
        /// </summary>
        public virtual bool addApptLog(int fpid, int acctid, int type, string notes, int empid) {
            // Numeric ids are appended bare, while notes goes through validateStr and its result
            // is placed with no surrounding quotes.
            string q = new StringBuilder().Append("insert into appt_log (fpid,acctid,day,dtime,type,notes,empid) values (")
                .Append(fpid).Append(',').Append(acctid).Append(",now(),now(),").Append(type).Append(',')
                .Append(validateStr(notes)).Append(',').Append(empid).Append(')').ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Same shape as addApptLog but writes to cl_log; the four log methods differ only in their
        /// target table.
        /// </summary>
        public virtual bool addContactLog(int fpid, int acctid, int type, string notes, int empid) {
            string q = new StringBuilder()
                .Append("insert into cl_log (fpid,acctid,day,dtime,type,notes,empid) values (").Append(fpid)
                .Append(',').Append(acctid).Append(",now(),now(),").Append(type).Append(',').Append(validateStr(notes))
                .Append(',').Append(empid).Append(')').ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Frame-page log entry in fp_log, built and judged the same way as the other log inserts.
        /// </summary>
        public virtual bool addFrameLog(int fpid, int acctid, int type, string notes, int empid) {
            string q = new StringBuilder().Append("insert into fp_log (fpid,acctid,day,dtime,type,notes,empid) values (")
                .Append(fpid).Append(',').Append(acctid).Append(",now(),now(),").Append(type).Append(',')
                .Append(validateStr(notes)).Append(',').Append(empid).Append(')').ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Inventory log entry in inv_log; true only when a single row is inserted.
        /// </summary>
        public virtual bool addInvLog(int fpid, int acctid, int type, string notes, int empid) {
            string q = new StringBuilder().Append("insert into inv_log (fpid,acctid,day,dtime,type,notes,empid) values (")
                .Append(fpid).Append(',').Append(acctid).Append(",now(),now(),").Append(type).Append(',')
                .Append(validateStr(notes)).Append(',').Append(empid).Append(')').ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Appends ", " followed by label and value to sb, and only when value is non-null and
        /// non-empty; for example, label "Rx: " with value "x" adds ", Rx: x".
        /// </summary>
        private void addNotes(StringBuilder sb, string label, string value) {
            if (value != null && !string.Equals(value, "")) {
                sb.Append(new StringBuilder().Append(", ").Append(label).Append(value).ToString());
            }
        }

        /// <summary>
        /// Moves one patient into the given family group by overwriting family_id; true only when
        /// exactly one patient row changed.
        /// </summary>
        public virtual bool addPatToLink(int acctid, int family_id) {
            string q = new StringBuilder().Append("update patients set family_id=").Append(family_id).Append(" where acctid=")
                .Append(acctid).ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Records a user action with logid 0 and the server's current date and time; warn is
        /// widened to int so its number, not a type name, is written.
        /// </summary>
        public virtual bool addUserLog(int action, int subaction, int empid, string notes, string computer, int acctid,
            short warn) {
            string q = new StringBuilder().Append(
                    "insert into user_log (logid,day,time,action,subaction,empid,notes,computer,acctid, warn) values (0,now(),now(),")
                .Append(action).Append(',').Append(subaction).Append(',').Append(empid).Append(',').Append(validateStr(notes))
                .Append(',').Append(validateStr(computer)).Append(',').Append(acctid).Append(',').Append((int)warn).Append(')')
                .ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Title-cases a string: the first character is upper-cased and the rest lower-cased, then
        /// the character after each space and after each apostrophe is upper-cased. For example,
        /// "o'BRIEN SMITH" becomes "O'Brien Smith". Null and empty input are returned unchanged.
        /// </summary>
        public virtual string capFirst(string temp) {
            if (temp != null && !Equals(temp, "")) {
                // size is taken once from the original text and used as the end bound in both
                // loops below.
                int size = Libraries1.Strings.DoLength(temp);
                // A one-character string is simply upper-cased; the splicing below needs at least
                // two characters.
                if (size == 1)
                    return temp.ToUpper();

                temp = new StringBuilder().Append(char.ToUpper(Libraries1.Strings.DoCharAt(temp, 0))).Append(Strings.DoSubString(temp, 1, size).ToLower())
                    .ToString();
                int ind = -1;
                // Each pass searches from just past the previous marker, so consecutive spaces are
                // each handled in turn.
                while ((ind = temp.IndexOf(' ', ind + 1)) != -1) {
                    // When the space is at the final position there is no tail to keep, so only
                    // the prefix and one upper-cased character are written and the scan stops.
                    if (ind + 2 > size) {
                        temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, ind + 1)).Append(char.ToUpper(Strings.DoCharAt(temp, ind + 1)))
                            .ToString();
                        break;
                    }

                    // Rebuilds the string as the prefix through the space, the next character
                    // upper-cased, and the remainder unchanged.
                    temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, ind + 1)).Append(char.ToUpper(Strings.DoCharAt(temp, ind + 1)))
                        .Append(temp.Substring(ind + 2)).ToString();
                }
                ind = -1;
                // Same treatment for apostrophes, which is what turns "o'brien" into "O'Brien".
                while ((ind = temp.IndexOf('\'', ind + 1)) != -1) {
                    if (ind + 2 > size) {
                        temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, ind + 1)).Append(char.ToUpper(Strings.DoCharAt(temp, ind + 1)))
                            .ToString();
                        break;
                    }

                    temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, ind + 1)).Append(char.ToUpper(Strings.DoCharAt(temp, ind + 1)))
                        .Append(temp.Substring(ind + 2)).ToString();
                }
            }
            return temp;
        }

        /// <summary>
        /// Normalises the case of patient name and address fields in one of two ways. With flag
        /// set, the database upper-cases ten columns in bulk. Otherwise every patient is loaded,
        /// title-cased with capFirst and written back only if something changed. Either way,
        /// last_update is then stamped on every patient. Progress goes to bw, which must not be
        /// null and must allow progress reports or ReportProgress throws. The result is true in
        /// every case.
        /// </summary>
        public virtual bool capitalizePats(bool flag, BackgroundWorker bw) {
            if (flag) {
                int temp = 10;
                string[] names = new string[temp];
                names[0] = "patient_first_name";
                names[1] = "patient_last_name";
                names[2] = "patient_middle_name";
                names[3] = "patient_address1";
                names[4] = "patient_address2";
                names[5] = "patient_city";
                names[6] = "patient_state";
                names[7] = "patient_suffix";
                names[8] = "patient_title";
                names[9] = "patient_nickname";
                for (int i = 0; i < names.Length; i++) {
                    // Integer percentage of columns done, so the ten columns report 0, 10, 20 and
                    // so on up to 90.
                    bw.ReportProgress((i) * 100 / names.Length, new StringBuilder().Append("Updating... ").Append(names[i]).ToString());
                    // Column names come from the fixed array above, so only those ten columns can
                    // be touched.
                    string q = new StringBuilder().Append("update patients set ").Append(names[i]).Append("=UPPER(").Append(names[i]).Append(");")
                        .ToString();
                    runUpdate(q);
                }
            }
            else {
                bw.ReportProgress(0, "Gathering data from database... (may take several min)");
                // Both bounds are MinValue, which is passed on as the request for the full patient
                // list; this can be slow on large tables.
                Patient[] pat = getPats(DateTime.MinValue, DateTime.MinValue);
                for (int i = 0; i < pat.Length; i++) {
                    try {
                        // Percentage by integer division; with 250 patients, index 125 reports 50.
                        bw.ReportProgress(i * 100 / pat.Length, new StringBuilder().Append("Updating... ")
                            .Append(pat[i].getName()).ToString());
                        // A clone taken before editing lets the Equals check below skip the write
                        // for patients already in the right case.
                        Patient temp = pat[i].Clone();
                        pat[i].patient_first_name = capFirst(pat[i].patient_first_name);
                        pat[i].patient_last_name = capFirst(pat[i].patient_last_name);
                        pat[i].patient_middle_name = capFirst(pat[i].patient_middle_name);
                        pat[i].patient_nickname = capFirst(pat[i].patient_nickname);
                        pat[i].patient_address1 = capFirst(pat[i].patient_address1);
                        pat[i].patient_address2 = capFirst(pat[i].patient_address2);
                        pat[i].patient_city = capFirst(pat[i].patient_city);
                        pat[i].patient_state = capFirst(pat[i].patient_state);
                        pat[i].patient_suffix = capFirst(pat[i].patient_suffix);
                        pat[i].patient_title = capFirst(pat[i].patient_title);
                        pat[i].patient_nickname = capFirst(pat[i].patient_nickname);
                        // Only patients whose fields actually changed are sent to updatePat, which
                        // keeps the number of writes down.
                        if (!temp.Equals(pat[i])) {
                            updatePat(pat[i]);
                        }
                    }
                    catch (Exception e) {
                        // Any exception for a single patient is swallowed so the remaining
                        // patients are still processed.
                        System.Console.WriteLine("test");
                    }
                }
            }
            // Runs after both branches and touches every patient row, not just the ones that
            // changed.
            runUpdate("update patients set last_update=now();");
            return true;
        }

        /// <summary>
        /// True when at least one row for acctid exists in the named table; the table name is
        /// spliced in unquoted, so only the fixed names passed by callers are used.
        /// </summary>
        private bool checkForMedRec(int acctid, string table) {
            string q = new StringBuilder().Append("select acctid from ").Append(table).Append(" where acctid=").Append(acctid).Append(" limit 1")
                .ToString();
            MySqlDataReader dr = runQuery(q);
            // A null reader, meaning the query did not run, counts the same as no row found.
            if (dr == null || !dr.Read()) {
                close(dr);
                return false;
            }
            dr.Close();
            return true;
        }

        /// <summary>
        /// Checks whether the patient has any stored medical-record image.
        /// </summary>
        public virtual bool checkForMedRecImage(int acctid) {
            return checkForMedRec(acctid, "med_images");
        }

        /// <summary>
        /// Exact match on both last and first name; several patients can come back when names are
        /// shared, and the rows are turned into Patient objects by getPatients.
        /// </summary>
        public virtual Patient[] checkUser(string last, string first) {
            string q = new StringBuilder().Append(
                    "select acctid, family_id, patient_last_name,patient_first_name, patient_middle_name, patient_address1,patient_address2,patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone,patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type,active,eppointid,last_update,ws_updated,last_exam,last_paid,last_frame,last_cl from patients where patient_last_name=")
                .Append(validateStr(last)).Append(" and patient_first_name=").Append(validateStr(first)).ToString();
            return getPatients(q);
        }

        /// <summary>
        /// Deletes every user_log row; an already empty log yields false because no rows were
        /// affected.
        /// </summary>
        public virtual bool clearLog() {
            return (runUpdate("delete from user_log") != 0);
        }

        /// <summary>
        /// Closes a reader if there is one and ignores any error while doing so, which lets failure
        /// paths call it without further checks.
        /// </summary>
        private void close(MySqlDataReader dr) {
            try {
                if (dr != null)
                    dr.Close();
            }
            catch (Exception e) {
            }
        }

        /// <summary>
        /// Marks the slip closed and records the invoice it went onto; the row is matched on both
        /// acctid and the slip number held in rs.rslip.
        /// </summary>
        public virtual bool closeRslip(Rslip rs) {
            string q = new StringBuilder().Append("update rslip set open=0, invoiceid=").Append(rs.invoiceid).Append(" where acctid=")
                .Append(rs.acctid).Append(" and rslipid=").Append(rs.rslip).ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// An alertid of 0 means the alert is new and is inserted; any other value updates the
        /// existing alert matched on acctid and alertid. The four page flags pass through getBool
        /// in both paths.
        /// </summary>
        public virtual bool createAlert(Alert a) {
            if (a.alertid == 0) {
                string q = new StringBuilder().Append("insert into alerts (acctid,alertid,text,patPage,billPage,schedPage,recPage) values (")
                    .Append(a.acctid).Append(',').Append(a.alertid).Append(',').Append(validateStr(a.text)).Append(',')
                    .Append(getBool(a.patPage)).Append(',').Append(getBool(a.billPage)).Append(',').Append(getBool(a.schedPage)).Append(',')
                    .Append(getBool(a.recPage)).Append(')').ToString();
                return (runUpdate(q) == 1);
            }
            // The update rewrites the text and all four flags but never changes acctid or alertid.
            string u = new StringBuilder().Append("update alerts set text=").Append(validateStr(a.text)).Append(", patPage=")
                .Append(getBool(a.patPage)).Append(", billPage=").Append(getBool(a.billPage)).Append(",schedPage=")
                .Append(getBool(a.schedPage)).Append(",recPage=")
                .Append(getBool(a.recPage)).Append(" where acctid=").Append(a.acctid).Append(" and alertid=")
                .Append(a.alertid).ToString();
            return (runUpdate(u) == 1);
        }

        /// <summary>
        /// Inserts a billing code; each bool becomes a 0 or 1 flag. Any exception while building or
        /// running the statement yields false.
        /// </summary>
        public virtual bool createBill(Billing bill) {
            try {
                // The sbyte flags are cast to int when appended, so the SQL carries the digits 0
                // and 1.
                sbyte tax = 0;
                if (bill.tax)
                    tax = 1;
                sbyte rslip = 0;
                if (bill.rslip)
                    rslip = 1;
                sbyte opt = 0;
                if (bill.optician)
                    opt = 1;
                sbyte full = 0;
                if (bill.full_exam)
                    full = 1;
                sbyte frame = 0;
                if (bill.frame)
                    frame = 1;
                sbyte misc = 0;
                if (bill.misc)
                    misc = 1;
                sbyte mods = 0;
                if (bill.modifiers)
                    mods = 1;
                // t_type and group are cast to int so their numeric value lands in the statement;
                // the column list and the value list have 18 entries each and must stay in the
                // same order.
                string fee = new StringBuilder().Append("insert into billing (billid, procid, descr, t_type, t_group,time, taxable, rslip, xml,optician,full_exam,frame,place,type,misc,footer,modifiers,diags) values (")
                    .Append(validateStr(bill.billid)).Append(",").Append(validateStr(bill.procid)).Append(",")
                    .Append(validateStr(bill.description)).Append(",").Append((int)bill.t_type).Append(",")
                    .Append((int)bill.group).Append(",")
                    .Append(bill.time).Append(",").Append((int)tax).Append(",").Append((int)rslip).Append(",")
                    .Append(validateStr(bill.feexml)).Append(",").Append((int)opt).Append(",").Append((int)full).Append(",")
                    .Append((int)frame).Append(",").Append(validateStr(bill.place)).Append(",")
                    .Append(validateStr(bill.types)).Append(",").Append((int)misc)
                    .Append(",").Append(validateStr(bill.footer)).Append(",")
                    .Append((int)mods).Append(",")
                    .Append(validateStr(bill.diags)).Append(")")
                    .ToString();
                // Exactly one inserted row counts as success.
                return (runUpdate(fee) == 1);
            }
            catch (Exception e) {
            }
            return false;
        }

        /// <summary>
        /// Adds a comment dated today by the client clock, not the server clock.
        /// </summary>
        public virtual bool createComment(Comment c) {
            // Year, month and day are joined with '-' and no zero padding, so month 3 and day 5
            // give the pattern "-3-5" at the end.
            string day = (Convert.ToString(DateTime.Now.Year) + "-" + Convert.ToString(DateTime.Now.Month) + "-" +
                              Convert.ToString(DateTime.Now.Day));
            string q = new StringBuilder().Append("insert into comments (acctid, day, comment, type,xml) values (")
                .Append(c.acctid).Append(",'")
                .Append(day).Append("',").Append(validateStr(c.text)).Append(",")
                .Append(validateStr(c.type)).Append(",").Append(validateStr(c.xml)).Append(")").ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Inserts a contact-lens order with orderid 0 and returns the order id found for it
        /// afterwards, or -1 if the insert or the lookup fails.
        /// </summary>
        public virtual int createContOrder(ContactOrder co) {
            string q = new StringBuilder().Append("insert into contorders (acctid, orderid, orderdt, duedt, xml, createdt,status) values (")
                .Append(co.acctid).Append(",0,").Append(CDate.validateDate(co.orderDt)).Append(",").Append(CDate.validateDate(co.dueDt))
                .Append(",").Append(validateStr(co.xml)).Append(",now(),").Append(validateStr(co.status)).Append(")")
                .ToString();
            if (runUpdate(q) == 1) {
                // Finds the new id by matching every value just written plus createdt=now(), and
                // takes the highest matching orderid.
                string q2 = new StringBuilder().Append("select max(orderid) from contorders where acctid=")
                    .Append(co.acctid).Append(" and orderdt=")
                    .Append(CDate.validateDate(co.orderDt)).Append(" and duedt=").Append(CDate.validateDate(co.dueDt))
                    .Append(" and xml=").Append(validateStr(co.xml))
                    .Append(" and createdt=now()").ToString();
                MySqlDataReader dr = runQuery(q2);
                if (dr == null || !dr.Read()) {
                    close(dr);
                    return -1;
                }
                // The id comes from the first column of the single aggregate row.
                int i = dr.GetInt32(0);
                dr.Close();
                return i;
            }

            return -1;
        }

        /// <summary>
        /// Inserts a diagnosis code with its search and rslip flags converted by getBool; true when
        /// one row is inserted.
        /// </summary>
        public virtual bool createDiagCode(DiagCode dc) {
            string q = new StringBuilder().Append("insert into diag_code (code,diag,search,rslip,xml) values (")
                .Append(validateStr(dc.code))
                .Append(',').Append(validateStr(dc.diag)).Append(',').Append(getBool(dc.search)).Append(',').Append(getBool(dc.rslip))
                .Append(',').Append(validateStr(dc.xml)).Append(')').ToString();

            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Creates an employee in two steps. A placeholder row is inserted first, its id is then
        /// read back, and updateEmp writes the real data under that id. The result is updateEmp's
        /// result, or false if either earlier step fails.
        /// </summary>
        public virtual bool createEmp(Employee emp) {
            // The literal placeholder text in xml is what the lookup below searches for.
            string q = "insert into employees (xml,active,last_updated) values ('Spot Holder',1,now())";
            if (runUpdate(q) == 0)
                return false;

            // Takes the first row the query returns that still holds the placeholder, so it
            // depends on earlier placeholder rows having been replaced.
            string q2 = "select empid from employees where xml='Spot Holder'";
            MySqlDataReader dr = runQuery(q2);
            if (dr == null || !dr.Read()) {
                close(dr);
                return false;
            }

            // The id is written into the caller's Employee object before updateEmp uses it.
            emp.empid = dr.GetInt32(0);
            dr.Close();

            return updateEmp(emp);
        }

        /// <summary>
        /// Saves frame-page data. When fpid is 0, a row is inserted and the new fpid is returned,
        /// or -1 on failure. Otherwise the existing row is updated and fpd.fpid is returned whether
        /// or not the update matched a row.
        /// </summary>
        public virtual int createFPD(FramePageData fpd) {
            if (fpd.fpid == 0) {
                string i = new StringBuilder().Append("insert into framepage (acctid,day,xml,dday,status,expected) values (")
                    .Append(fpd.acctid)
                    .Append(",").Append(CDate.validateDate(fpd.day)).Append(",").Append(validateStr(fpd.xml)).Append(",")
                    .Append(CDate.validateDate(fpd.dispday)).Append(",").Append(validateStr(fpd.status)).Append(",")
                    .Append(CDate.validateDate(fpd.expectedDate))
                    .Append(")").ToString();
                if (runUpdate(i) == 1) {
                    // Finds the new id as the highest fpid with the same acctid, day and xml.
                    string q = new StringBuilder().Append("select max(fpid) from framepage where acctid=")
                        .Append(fpd.acctid)
                        .Append(" and day=").Append(CDate.validateDate(fpd.day)).Append(" and xml=").Append(validateStr(fpd.xml))
                        .ToString();
                    MySqlDataReader dr = runQuery(q);
                    if (dr == null || !dr.Read()) {
                        close(dr);
                        return -1;
                    }

                    int id = dr.GetInt32(0);
                    dr.Close();
                    return id;
                }

                return -1;
            }

            // The update is keyed on both fpid and acctid, so an fpid belonging to another account
            // changes nothing.
            string u = new StringBuilder().Append("update framepage set xml=").Append(validateStr(fpd.xml)).Append(", day=")
                .Append(CDate.validateDate(fpd.day))
                .Append(", dday=").Append(CDate.validateDate(fpd.dispday)).Append(", status=")
                .Append(validateStr(fpd.status)).Append(",expected=")
                .Append(CDate.validateDate(fpd.expectedDate))
                .Append(" where fpid=").Append(fpd.fpid).Append(" and acctid=")
                .Append(fpd.acctid).ToString();
            // The update's row count is not checked.
            runUpdate(u);
            return fpd.fpid;
        }

        /// <summary>
        /// A cniframeid of 0 inserts a new frame record; any other value updates that record. upc
        /// is appended as is, with no validateStr.
        /// </summary>
        public virtual bool createFrame(Frame f) {
            string q = null;
            if (f.cniframeid == 0) {
                q = new StringBuilder().Append("insert into cniframes (quantity,upc,xml) values (").Append(f.quantity).Append(",")
                    .Append(f.upc).Append(",").Append(validateStr(f.getXML())).Append(")").ToString();
            }
            else {
                q = new StringBuilder().Append("update cniframes set quantity=").Append(f.quantity).Append(", upc=").Append(f.upc)
                    .Append(", xml=")
                    .Append(validateStr(f.getXML())).Append(" where cniframeid=").Append(f.cniframeid).ToString();
            }

            // True only when exactly one row was inserted or changed.
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Upsert keyed on invoiceid plus insid: the existence query decides between insert and
        /// update, and both paths set day to now(). Exceptions yield false.
        /// </summary>
        public virtual bool createHCFA_data(HCFA_data hcfa) {
            try {
                string q = new StringBuilder().Append("select invoiceid from hcfa_data where invoiceid=")
                    .Append(hcfa.invoiceid)
                    .Append(" and insid=").Append(hcfa.insid).ToString();
                MySqlDataReader dr = runQuery(q);
                // No row, or a query that did not run, leads to the insert path.
                if (dr == null || !dr.Read()) {
                    close(dr);
                    string i = new StringBuilder().Append("insert into hcfa_data (invoiceid,insid,day,xml,batch) values (")
                        .Append(hcfa.invoiceid)
                        .Append(',').Append(hcfa.insid).Append(",now(),").Append(validateStr(hcfa.xml)).Append(',').Append(getBool(hcfa.batch))
                        .Append(')').ToString();
                    return (runUpdate(i) == 1);
                }
                // The reader is closed before the update runs. MySql.Data allows only one open
                // reader per connection, so an open reader here would make the next command fail
                // if both used the same connection.
                dr.Close();
                string u = new StringBuilder().Append("update hcfa_data set xml =").Append(validateStr(hcfa.xml))
                    .Append(", day=now(),batch=")
                    .Append(getBool(hcfa.batch)).Append(" where invoiceid=")
                    .Append(hcfa.invoiceid).Append(" and insid=").Append(hcfa.insid).ToString();
                return (runUpdate(u) == 1);
            }
            catch (Exception e) {
            }
            return false;
        }

        /// <summary>
        /// Logs one print of a claim form; ptype is cast to int so its number is written and day is
        /// the server's now().
        /// </summary>
        public virtual bool createHCFA_print(HCFA_print hcfap) {
            string q = new StringBuilder().Append("insert into hcfa_print (invoiceid, insid, print_num, day, ptype, batchid, notes, acctid) values (")
                .Append(hcfap.invoiceid).Append(",").Append(hcfap.insid).Append(",").Append(hcfap.print_num).Append(",now(),")
                .Append((int)hcfap.ptype).Append(",")
                .Append(hcfap.batchid).Append(",").Append(validateStr(hcfap.notes)).Append(",")
                .Append(hcfap.acctid).Append(")").ToString();
            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Inserts an insurer and returns its insid, found by matching the xml just stored; 0
        /// signals failure.
        /// </summary>
        public virtual int createIns(Insurance @in) {
            string q = new StringBuilder().Append("insert into insurance (xml) values (").Append(validateStr(@in.xml))
                .Append(")")
                .ToString();
            if (runUpdate(q) == 1) {
                // With no ORDER BY, identical xml on two insurers returns whichever row the server
                // yields first.
                string q2 = new StringBuilder().Append("select insid from insurance where xml=")
                    .Append(validateStr(@in.xml)).ToString();
                MySqlDataReader dr = runQuery(q2);
                if (dr == null || !dr.Read()) {
                    close(dr);
                    return 0;
                }

                int id = dr.GetInt32(0);
                dr.Close();
                return id;
            }

            return 0;
        }

        /// <summary>
        /// Records a lab order; exceptions yield false.
        /// </summary>
        public virtual bool createLabOrder(string vendor_code, int acctid, DateTime send_date, DateTime return_date) {
            try {
                // The two DateTime values are appended through DateTime.ToString, so their text
                // follows the current culture's format before being quoted into the SQL.
                string q = new StringBuilder()
                    .Append("insert into lab_order (vendor_code,acctid,send,return) values (")
                    .Append(validateStr(vendor_code))
                    .Append(",").Append(acctid).Append(",'").Append(send_date).Append("','")
                    .Append(return_date).Append("')").ToString();
                return (runUpdate(q) == 1);
            }
            catch (Exception e) {
            }
            return false;
        }

        /// <summary>
        /// Allocates the next letter number and inserts its five parts, with types 0 to 4 and type
        /// 4 holding the name "Letter Name". Returns a LetterMod for that number whether or not the
        /// insert succeeded.
        /// </summary>
        public virtual LetterMod createLetterMod() {
            // On an empty table MAX returns NULL.
            string q = "select max(letternum) from post_letter";
            MySqlDataReader dr = runQuery(q);
            int i = 0;
            if (dr != null && dr.Read()) {
                try {
                    // GetInt32 on that NULL throws; the exception is caught and i stays 0, so the
                    // first letter gets number 0. Otherwise the number is the highest existing one
                    // plus 1, for example 7 after 6.
                    i = dr.GetInt32(0) + 1;
                }
                catch (Exception e) {
                }
            }
            close(dr);

            // A single multi-row insert, so all five parts are written by one statement.
            string u = new StringBuilder().Append("insert into post_letter (letternum, type,xml) values (")
                .Append(i).Append(",0,''), (")
                .Append(i).Append(",1,''), (").Append(i).Append(",2,''), (").Append(i).Append(",3,''), (")
                .Append(i).Append(",4,'Letter Name')").ToString();
            runUpdate(u);

            return new LetterMod("Letter Name", i);
        }

        /// <summary>
        /// Links two patients under a new family id, one above the current highest: if the highest
        /// is 41, both get 42 and 42 is returned. Returns 0 when the patients table has no rows or
        /// no patient row was updated.
        /// </summary>
        public virtual int createLink(int acctid, int acctid2) {
            string q = "select family_id from patients order by family_id desc limit 1";
            MySqlDataReader dr = runQuery(q);
            if (dr == null || !dr.Read()) {
                close(dr);
                return 0;
            }

            int i = dr.GetInt32(0);
            dr.Close();

            // The id is incremented inside the append, so i holds the new id used in the SQL and
            // returned below.
            q = new StringBuilder().Append("update patients set family_id=")
                .Append(i = i + 1).Append(" where acctid=")
                .Append(acctid).Append(" or acctid=").Append(acctid2).ToString();
            // Only zero affected rows counts as failure, so updating one of the two patients still
            // returns the new id.
            if (runUpdate(q) == 0)
                return 0;

            return i;
        }

        /// <summary>
        /// Inserts a machine record with its binary data; the trailing ? is filled with man.data by
        /// runSaveFile rather than spliced into the text.
        /// </summary>
        public virtual bool createMachine(Machine man) {
            string q = new StringBuilder().Append("insert into machines (macid,man,name,version,status,notes,type,xml,helpfile,data) values (")
                .Append(man.macid).Append(',').Append(validateStr(man.man)).Append(',').Append(validateStr(man.name)).Append(',')
                .Append(validateStr(man.version)).Append(',').Append(validateStr(man.status)).Append(',')
                .Append(validateStr(man.notes)).Append(',').Append(man.type).Append(',').Append(validateStr(man.xml)).Append(',')
                .Append(validateStr(man.helpfile))
                .Append(",?)").ToString();
            // True only when one row was saved.
            return (runSaveFile(q, man.data) == 1);
        }

        /// <summary>
        /// Upsert of a manufacturer-style record into the table named by the caller, keyed on
        /// manid. The table name is backtick-quoted.
        /// </summary>
        public virtual bool createManVenLab(string table, Manufacturer man) {
            string q = new StringBuilder().Append("select manid from ").Append(quoteName(table)).Append(" where manid=").Append(man.manid)
                .ToString();
            MySqlDataReader dr = runQuery(q);
            string r;
            if (dr == null || !dr.Read())
                r = new StringBuilder().Append("insert into ").Append(quoteName(table)).Append(" (manid,name,xml) values (")
                    .Append(man.manid).Append(',')
                    .Append(validateStr(man.name)).Append(',').Append(validateStr(man.getXML())).Append(')').ToString();
            else
                r = new StringBuilder().Append("update ").Append(quoteName(table)).Append(" set name=").Append(validateStr(man.name))
                    .Append(", xml=")
                    .Append(validateStr(man.getXML())).Append(" where manid=").Append(man.manid).ToString();
            // The reader is closed after the statement text is chosen and before it runs, so no
            // reader stays open during the write.
            close(dr);
            return (runUpdate(r) == 1);
        }

        /// <summary>
        /// Saves a medical record into the mcs table.
        /// </summary>
        public virtual bool createMC(MedComp mc) {
            return createMC(mc, "mcs");
        }

        /// <summary>
        /// Wraps a name in backticks and doubles any embedded backtick, so my`tab becomes
        /// `my``tab`. A null name throws.
        /// </summary>
        private static string quoteName(string name) {
            return new StringBuilder().Append('`').Append(name.Replace("`", "``")).Append('`').ToString();
        }

        /// <summary>
        /// Upsert of a medical record for one patient and date, keyed on acctid plus
        /// medical_record_date, in table tname, which is spliced unquoted. The update rewrites xml
        /// and empid. Exceptions yield false.
        /// </summary>
        private bool createMC(MedComp mc, string tname) {
            try {
                // The date goes through CDate.validateDate in the lookup, insert and update alike,
                // so all three compare the same text.
                string q = new StringBuilder().Append("select acctid from ").Append(tname).Append(" where acctid=")
                    .Append(mc.acctid).Append(" and medical_record_date=").Append(CDate.validateDate(mc.date))
                    .ToString();

                MySqlDataReader dr = runQuery(q);
                if (dr == null || !dr.Read()) {
                    close(dr);
                    string i = new StringBuilder().Append("insert into ").Append(tname)
                        .Append(" (acctid,empid,medical_record_date,xml)").Append(" values (").Append(mc.acctid)
                        .Append(',')
                        .Append(mc.empid).Append(',').Append(CDate.validateDate(mc.date)).Append(',')
                        .Append(validateStr(mc.xml)).Append(')')
                        .ToString();
                    return (runUpdate(i) == 1);
                }
                dr.Close();
                string r = new StringBuilder().Append("update ").Append(tname).Append(" set xml =")
                    .Append(validateStr(mc.xml))
                    .Append(",empid=")
                    .Append(mc.empid).Append(" where acctid=").Append(mc.acctid).Append(" and medical_record_date=")
                    .Append(CDate.validateDate(mc.date))
                    .ToString();

                return (runUpdate(r) == 1);
            }
            catch (Exception e) {
            }
            return false;
        }

        /// <summary>
        /// Same save as createMC, but into the mcrx table.
        /// </summary>
        public virtual bool createMCRX(MedComp mc) {
            return createMC(mc, "mcrx");
        }

        /// <summary>
        /// Stores an image with fid 0 and its bytes bound to ?, then reads back the new fid into f.
        /// On any failure it sets f.filename to "Unable to Save" and returns false, which gives the
        /// caller a visible marker.
        /// </summary>
        public virtual bool createMedRecImage(File f) {
            string q = new StringBuilder().Append("insert into med_images (acctid,fid,title,description,date,data) values (")
                .Append(f.acctid)
                .Append(",0,").Append(validateStr(f.filename)).Append(',').Append(validateStr(f.description)).Append(',')
                .Append(CDate.validateDate(f.date)).Append(",?)").ToString();
            // The marker is only set after the insert fails, so the lookup below still uses the
            // real filename.
            if (runSaveFile(q, f.data) != 1) {
                f.filename = "Unable to Save";
                return false;
            }

            // The new id is the highest fid matching the account, title, description and date just
            // written.
            string q2 = new StringBuilder().Append("select max(fid) from med_images where acctid=").Append(f.acctid).Append(" and title=")
                .Append(validateStr(f.filename)).Append(" and description=").Append(validateStr(f.description))
                .Append(" and date=")
                .Append(CDate.validateDate(f.date)).ToString();
            MySqlDataReader dr = runQuery(q2);
            if (dr == null || !dr.Read()) {
                close(dr);
                f.filename = "Unable to Save";
                return false;
            }

            f.fid = dr.GetInt32(0);
            dr.Close();
            return true;
        }

        /// <summary>
        /// A cniframeid of 0 inserts a miscellaneous inventory item, otherwise the item is updated.
        /// type is written only on insert; the update leaves it unchanged.
        /// </summary>
        public virtual bool createMisc(UPC f) {
            string q = null;
            if (f.cniframeid == 0) {
                q = new StringBuilder().Append("insert into misc_inv (quantity,upc,type,xml) values (")
                    .Append(f.quantity).Append(",")
                    .Append(f.upc).Append(",").Append(f.type).Append(',').Append(validateStr(f.getXML())).Append(")")
                    .ToString();
            }
            else {
                q = new StringBuilder().Append("update misc_inv set quantity=").Append(f.quantity).Append(", upc=").Append(f.upc)
                    .Append(", xml=")
                    .Append(validateStr(f.getXML())).Append(" where cniframeid=").Append(f.cniframeid).ToString();
            }

            return (runUpdate(q) == 1);
        }

        /// <summary>
        /// Stores a patient file in two tables. A pat_file row holds the metadata and the number of
        /// the data table chosen by getMaxTable for the file size. The bytes go into that data
        /// table under the fid read back from pat_file. Any exception, including null bytes, yields
        /// false.
        /// </summary>
        public virtual bool createOtherPat(File file, byte[] bytes) {
            try {
                // A negative table number stops the save before anything is written.
                int i = getMaxTable(bytes.Length);
                if (i < 0)
                    return false;
                string q = new StringBuilder().Append(
                        "insert into pat_file (fid,tbl,acctid,filename,description,date) values (0,").Append(i)
                    .Append(",").Append(file.acctid).Append(",")
                    .Append(validateStr(file.filename)).Append(",").Append(validateStr(file.description)).Append(",now())")
                    .ToString();
                if (runUpdate(q) != 1)
                    return false;

                // date=now() must match the value just inserted, and tbl narrows the match to the
                // chosen table.
                string q2 = new StringBuilder().Append(
                        "select max(fid) from pat_file where acctid=").Append(file.acctid).Append(" and filename=")
                    .Append(validateStr(file.filename)).Append(" and description=")
                    .Append(validateStr(file.description)).Append(" and date=now() and tbl=").Append(i).ToString();
                MySqlDataReader dr = runQuery(q2);
                if (dr == null || !dr.Read()) {
                    close(dr);
                    return false;
                }

                int fid = dr.GetInt32(0);
                dr.Close();

                string tp2 = new StringBuilder().Append("").Append(i).ToString();
                // Table 0 is plain pat_file_data; any other number is appended to the name, so 2
                // selects pat_file_data2.
                if (i == 0)
                    tp2 = "";
                string q3 = new StringBuilder().Append(
                        "insert into pat_file_data").Append(tp2).Append(" (fid,data) values (").Append(fid).Append(",?)")
                    .ToString();

                // The bytes are bound to ? by runSaveFile rather than placed in the SQL text.
                return (runSaveFile(q3, bytes) == 1);
            }
            catch (Exception e) {
            }
            return false;
        }

        /// <summary>
        /// Inserts a patient and returns its acctid, or -1 on failure or exception. A nonzero
        /// acctid from the caller is inserted as given and returned directly. Otherwise the id is
        /// read back after the insert. balance and ins_balance start at 0; day and last_update are
        /// set to now().
        /// </summary>
        public virtual int createPat(Patient pat) {
            try {
                StringBuilder res = new StringBuilder();
                res.Append("insert into patients (");
                // The column and value lists both change only when a nonzero acctid is supplied,
                // which keeps the column and value positions aligned.
                if (pat.getAcctid() != 0)
                    res.Append("acctid,");
                res.Append(
                    "family_id,patient_last_name, patient_first_name,patient_middle_name, patient_address1, patient_address2,patient_city,patient_state, patient_zip, patient_sex, patient_suffix, patient_title,patient_home_phone,patient_work_phone,patient_nickname,ssn,birthday,balance,xml,day,ins_balance,last_update,eppointid) values (");
                if (pat.getAcctid() != 0)
                    res.Append(new StringBuilder().Append(pat.getAcctid()).Append(",").ToString());
                res.Append(new StringBuilder().Append(pat.family_id).Append(",").ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_last_name)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_first_name)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_middle_name)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_address1)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_address2)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_city)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_state)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_zip)).Append(',').ToString());
                res.Append(new StringBuilder().Append(this.validateStr(pat.patient_sex)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_suffix)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_title)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_home_phone)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_work_phone)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.patient_nickname)).Append(',').ToString());
                res.Append(new StringBuilder().Append(validateStr(pat.ssn)).Append(',').ToString());
                // The ",0," after birthday is the starting balance.
                res.Append(new StringBuilder().Append(CDate.validateDate(pat.birthday)).Append(",0,").ToString());
                // In order, these give xml, day=now(), ins_balance=0 and last_update=now(),
                // matching the column list above.
                res.Append(new StringBuilder().Append(validateStr(pat.xml)).Append(",now(),0,now(),").ToString());
                res.Append(new StringBuilder().Append(pat.eppointid).Append(")").ToString());
                if (runUpdate(res.ToString()) == 1) {
                    // A caller-supplied id needs no lookup.
                    if (pat.getAcctid() != 0)
                        return pat.getAcctid();
                    // Takes the highest acctid with the same last and first name, which is the
                    // newest such patient.
                    string qq = new StringBuilder().Append("select max(acctid) from patients where patient_last_name=")
                        .Append(validateStr(pat.patient_last_name)).Append(" and patient_first_name=")
                        .Append(validateStr(pat.patient_first_name)).ToString();
                    MySqlDataReader dr = runQuery(qq);
                    if (dr == null || !dr.Read()) {
                        close(dr);
                        return -1;
                    }
                    int i = dr.GetInt32(0);
                    dr.Close();
                    return i;
                }
            }
            catch (Exception e) {
            }
            return -1;
        }
    }
}
