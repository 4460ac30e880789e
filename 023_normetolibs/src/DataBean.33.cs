/*
 * Reads and writes database records through SqlHandler.MainDatabaseHandler: invoices up to a date,
 * patient searches, rslip_groups rows, billing rows, mcs_log and mcrx_log entries, and inv_trans
 * inventory transactions. Most methods follow one pattern. They build SQL text from values passed
 * through validateStr, validateDate, validateBool or validateTime, and record an audit entry when
 * AuditLog_Status reports logging enabled. They then run the query, read rows with a do/while
 * after a first Read, and close the reader. Where an audit wrapper is handed out through an out
 * parameter, it is set only when at least one record came back. saveRslipGroups builds on
 * getRSlipGroups, and the inventory readers build on getInventoryItems and
 * getInventoryTransHistory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;


using static normeto.libs.NORMETOAdmin;


using normeto.opti.utilities;
using System.Data;

namespace normeto.libs
{
    public partial class DataBean
    {
        #region ugly-code

        /// <summary>
        /// Collects every non-voided, non-quote invoice dated on or before date, optionally limited
        /// to one account, and loads them in batches of 500 through getInvoices. Any exception
        /// inside the body is caught and turned into an empty array, as is a query that yields no
        /// rows.
        /// </summary>
        public Invoice[] getInsRecAsOf(int acctid, DateTime date, BackgroundWorker bw, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
            alAddWrapList = null;
            try {
                StringBuilder sb_query = new StringBuilder("select invoiceid from invoice where day<=").Append(validateDate(date));
                sb_query.Append(" and void_day is null and quote=0"); //add this after appending all of the parameters (no need for the strings to have to move in memory)
                // An acctid of 0 leaves out the account filter, so invoices of all accounts are
                // read.
                if (acctid != 0)
                    sb_query.Append(" AND acctid=").Append(acctid);
                // Newest day first, with the higher invoiceid first within a day; batches are
                // loaded in this order, so the result keeps it.
                sb_query.Append(" order by day desc, invoiceid desc");
                // A negative acctid is logged as 0, which the next line turns into an entry
                // spanning all patients.
                int acctidToLog = acctid > 0 ? acctid : 0;
                bool spanAllPatsToLog = acctidToLog == 0;

                AuditLog_RecordAction.AddWrapper auditLog_addWrap_IPResult = null;
                if (AuditLog_Status.auditLogIsEnabled())
                    auditLog_addWrap_IPResult = AuditLog_RecordAction.add(acctid, spanAllPatsToLog, null, "invoice", 0, DataType.Invoice, sb_query.ToString(), DataActionType.Query);

                DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(sb_query.ToString());
                // Returning here also keeps the later progress arithmetic away from a total of
                // zero, since it divides by total.
                if (DBR == null || !DBR.Read()) {
                    DatabaseReader.close(DBR);
                    return new Invoice[0];
                }

                // The ids are gathered and the reader closed before any batch is loaded, so
                // getInvoices runs its own queries with no reader still open on this one.
                List<int> invoiceids = new List<int>();
                do {
                    int invoiceid = DBR.getInt32(0);
                    invoiceids.Add(invoiceid);
                } while (DBR.Read());
                DBR.Close();

                List<Invoice> invoices = new List<Invoice>(); //actual results
                int total = invoiceids.Count();

                AuditLog_RecordAction.AddWrapper eyeglasses = null;
                AuditLog_RecordAction.AddWrapper contacts = null;
                AuditLog_RecordAction.AddWrapper general_goComplete = null;
                int increment_size = 500;
                // The pass count is total / 500 + 1. For 1200 ids that gives 3 passes of 500, 500
                // and 200 ids, reporting 0, 41 and 83 percent (x * 500 * 100 / 1200 in integer
                // math).
                for (int x = 0; x < total / increment_size + 1; x++) {
                    if (bw != null)
                        bw.ReportProgress((x * increment_size * 100 / total), (x * 100 * increment_size / total).ToString() + "% Invoices");
                    List<int> invoice_incrementList = new List<int>();
                    for (int y = 0; y < increment_size; y++) {
                        // Stops the inner loop at the end of the id list, which is what shortens
                        // the last batch.
                        if (total <= x * increment_size + y)
                            break;
                        invoice_incrementList.Add(invoiceids[x * increment_size + y]);
                    }
                    // The audit wrappers from getInvoices are overwritten on each pass and are not
                    // used afterwards; only the invoices are kept.
                    invoices.AddRange(getInvoices(invoice_incrementList.ToArray(), true, out eyeglasses, out contacts, out general_goComplete, date));
                }

                return invoices.ToArray();
            } catch (Exception e) { }
            return new Invoice[0];
        }

        /// <summary>
        /// Returns the patients whose acctid appears in acctids. The SQL reads the whole patients
        /// table, and rows are filtered in memory by a linear search of acctids, so the cost grows
        /// with table size times acctids.Length. Output stays in last-name, first-name order, and
        /// an acctid listed twice still yields one row.
        /// </summary>
        public Pat[] getPats(int[] acctids, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            StringBuilder query = new StringBuilder("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone, active,day=last_update,patient_address1,eppointid,balance,ins_balance,last_exam,locid from patients");
            query.Append(" order by patient_last_name asc, patient_first_name asc");
            AuditLog_RecordAction alAction_P = null;
            AuditLog_RecordAction.AddWrapper auditLog_addWrap_P = null;
            if (AuditLog_Status.auditLogIsEnabled()) {
                List<int> patientAcctids = acctids.ToList();
                // The audit entry names the requested acctids, not the ones actually found.
                alAction_P = new AuditLog_RecordAction(0, patientAcctids, false, null, null, "patients", 0, query.ToString(), DataType.Patient, DataViewType.None, DataActionType.Query, false, null, null, null);
                auditLog_addWrap_P = AuditLog_RecordAction.add(alAction_P);
            }
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (DBR == null || !DBR.Read()) {
                DatabaseReader.close(DBR);
                return new Pat[0];
            }

            List<Pat> patients = new List<Pat>();
            do {
                int acctid = DBR.GetInt32(0);
                for (int x = 0; x < acctids.Length; x++)
                    if (acctids[x] == acctid) {
                        // getPatInfo is handed the reader on the current row, so it reads this
                        // row's columns in the order of the select list above.
                        patients.Add(getPatInfo(DBR));
                        break;
                    }
            } while (DBR.Read());
            DBR.Close();

            // The audit wrapper is handed back only when at least one patient matched.
            if (AuditLog_Status.auditLogIsEnabled())
                if (ValneVo.NotNullOrEmpty<Pat>(patients))
                    alAddWrap = auditLog_addWrap_P;
            return patients.ToArray();
        }

        /// <summary>
        /// Gets a wildcard search of patients fitting the given pieces of information
        /// </summary>
        /// <param name="firstName">First name</param>
        /// <param name="lastName">Last name</param>
        /// <param name="address">Street address</param>
        /// <param name="phoneNumber">Home phone</param>
        /// <returns>An array of Patients corresponding to the search criteria, or null when no criteria are given</returns>
        public Patient[] getPatsMatching(string firstName, string lastName, string address, string phoneNumber, bool matchSelected, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            // Every criterion is wrapped as %value% for a LIKE match, so a partial name, address
            // or phone fragment matches anywhere in the column.
            alAddWrap = null;
            StringBuilder query = new StringBuilder("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone, active,day=last_update,patient_address1,eppointid,balance,ins_balance,last_exam,locid,patient_address2,patient_city,patient_state,patient_zip from patients");
            // matchSelected true joins the filters with AND, so all given fields must match; false
            // joins them with OR, so any one suffices. With first name A and last name B and
            // matchSelected false, the clause reads: where patient_first_name like %A% or
            // patient_last_name like %B%.
            string addition = " and";
            if (!matchSelected)
                addition = " or";

            // This check runs before any SQL is sent, so an all-empty search returns null rather
            // than the whole table.
            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName) && string.IsNullOrEmpty(address) && string.IsNullOrEmpty(phoneNumber))
                return null;

            // previous records whether a filter has already been written, so the joining word goes
            // only between filters and never right after where.
            bool previous = false;
            query.Append(" where");
            if (!string.IsNullOrEmpty(firstName)) {
                query.Append(" patient_first_name like ").Append(validateStr("%" + firstName + "%"));
                previous = true;
            }
            if (!string.IsNullOrEmpty(lastName)) {
                if (previous)
                    query.Append(addition);
                query.Append(" patient_last_name like ").Append(validateStr("%" + lastName + "%"));
                previous = true;
            }
            if (!string.IsNullOrEmpty(address)) {
                if (previous)
                    query.Append(addition);
                query.Append(" patient_address1 like ").Append(validateStr("%" + address + "%"));
                previous = true;
            }
            if (!string.IsNullOrEmpty(phoneNumber)) {
                if (previous)
                    query.Append(addition);
                query.Append(" patient_home_phone like ").Append(validateStr("%" + phoneNumber + "%"));
                previous = true;
            }
            query.Append(" order by patient_last_name asc, patient_first_name asc");
            AuditLog_RecordAction.AddWrapper auditLog_addWrap_P = null;
            if (AuditLog_Status.auditLogIsEnabled())
                auditLog_addWrap_P = AuditLog_RecordAction.add2(0, true, null, "patients", 0, DataType.Patient, new List<SubDataType> { SubDataType.Demographics }, query.ToString(), DataActionType.Query);
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (DBR == null || !DBR.Read()) {
                DatabaseReader.close(DBR);
                return new Patient[0];
            }

            List<Patient> patients = new List<Patient>();
            do {
                patients.Add(getPatientInfo(DBR));
            } while (DBR.Read());
            DBR.Close();
            // As in the other lookups, the wrapper is returned only when some patient was found.
            if (AuditLog_Status.auditLogIsEnabled())
                if (ValneVo.NotNullOrEmpty<Patient>(patients))
                    alAddWrap = auditLog_addWrap_P;
            return patients.ToArray();
        }

        /// <summary>
        /// Makes rslip_groups match the given groups in three steps. First it deletes stored diag
        /// groups that no new diag group with the same id and a non-empty code list matches. Next
        /// it does the same for non-diag groups. Last it inserts or updates every given group.
        /// Returns 1 when each write affected at least one row, and 0 otherwise.
        /// </summary>
        public int saveRslipGroups(RSlipGroup[] groups) {
            int[] results = new int[groups.Length];
            //Clean up the DB to only keep records we still need
            int include = 0;
            // getRSlipGroups(true, false) filters on diag=1, so this pass sees only diag groups.
            RSlipGroup[] originalGroups = getRSlipGroups(true, false);
            foreach (RSlipGroup originalGroup in originalGroups) {
                bool equal = false;
                foreach (RSlipGroup newGroup in groups) {
                    // Only new diag groups can keep a stored diag group; a new group with an empty
                    // code list never keeps one, so its stored row is deleted here.
                    if (newGroup.diag == false)
                        continue;
                    if (newGroup.id == originalGroup.id && newGroup.diag == originalGroup.diag && newGroup.codes.Count != 0)
                        equal = true;
                }
                if (equal == false) {
                    string query = "DELETE FROM rslip_groups WHERE number=" + originalGroup.id.ToString() + " AND diag=" + validateBool(originalGroup.diag);
                    // A delete that touches no row stops the method at once with 0, before any
                    // insert or update runs.
                    if (SqlHandler.MainDatabaseHandler().runUpdate(query) < 1)
                        return 0;
                }
            }
            // getRSlipGroups(false, true) filters on diag=0, so this second pass handles the
            // non-diag groups the same way.
            originalGroups = getRSlipGroups(false, true);
            foreach (RSlipGroup originalGroup in originalGroups) {
                bool equal = false;
                foreach (RSlipGroup newGroup in groups) {
                    if (newGroup.diag == true)
                        continue;
                    if (newGroup.id == originalGroup.id && newGroup.diag == originalGroup.diag && newGroup.codes.Count != 0)
                        equal = true;
                }
                if (equal == false) {
                    string query = "DELETE FROM rslip_groups WHERE number=" + originalGroup.id.ToString() + " AND diag=" + validateBool(originalGroup.diag);
                    if (SqlHandler.MainDatabaseHandler().runUpdate(query) < 1)
                        return 0;
                }
            }

            // Each group is looked up by number and diag together, so the same number may exist
            // once as a diag group and once as a non-diag group.
            foreach (RSlipGroup group in groups) {
                string query;
                string check = "SELECT * FROM rslip_groups WHERE number=" + group.id.ToString() + " AND diag=" + validateBool(group.diag);
                DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(check);
                if (DBR == null || !DBR.Read()) {
                    //Insert
                    StringBuilder sb = new StringBuilder("INSERT INTO rslip_groups (number, name, codesText, diag) VALUES (");
                    sb.Append(group.id).Append(", ").Append(validateStr(group.name)).Append(", ").Append(validateStr(group.getXML()));
                    sb.Append(", ").Append(validateBool(group.diag)).Append(')');
                    query = sb.ToString();
                }
                else {
                    //Update
                    StringBuilder sb = new StringBuilder("UPDATE rslip_groups SET ");
                    sb.Append("name=").Append(validateStr(group.name)).Append(", codesText=").Append(validateStr(group.getXML()));
                    sb.Append(", diag=").Append(validateBool(group.diag)).Append(" WHERE number=").Append(group.id);
                    sb.Append(" AND diag=").Append(validateBool(group.diag));
                    query = sb.ToString();
                }
                // The existence check's reader is closed before runUpdate sends the write.
                DatabaseReader.close(DBR);
                // include counts the groups written, so results holds one affected-row count per
                // group in groups order.
                results[include] = SqlHandler.MainDatabaseHandler().runUpdate(query);
                include++;
            }
            // Any write that affected fewer than one row makes the method return 0. An empty
            // groups array skips this loop and returns 1.
            for (include = 0; include < results.Length; include++)
                if (results[include] < 1)
                    return 0;
            return 1;
        }
        /// <summary>
        /// Empties rslip_groups and returns runUpdate's result for the TRUNCATE.
        /// </summary>
        public int deleteRslipGroups() {
            string query = "TRUNCATE TABLE rslip_groups";
            return SqlHandler.MainDatabaseHandler().runUpdate(query);
        }

        /// <summary>
        /// Returns all patients sharing familyid, ordered by last then first name. Unlike the other
        /// patient lookups, it returns null, not an empty array, when no row matches.
        /// </summary>
        public Patient[] getPatsFromFamilyId(int familyid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            // getPatientStr(null) supplies the column list, and getPatient(DBR, null) below reads
            // rows in that layout, so the two go together.
            StringBuilder query = new StringBuilder("select " + getPatientStr(null) + " from patients where family_id=" + familyid.ToString());
            query.Append(" order by patient_last_name asc, patient_first_name asc");
            AuditLog_RecordAction.AddWrapper auditLog_addWrap_Patients = null;
            if (AuditLog_Status.auditLogIsEnabled())
                auditLog_addWrap_Patients = AuditLog_RecordAction.add2(0, true, null, "patients", 0, DataType.Patient, new List<SubDataType> { SubDataType.Demographics }, query.ToString(), DataActionType.Query);
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (DBR == null || !DBR.Read()) {
                DatabaseReader.close(DBR);
                return null;
            }

            List<Patient> patients = new List<Patient>();
            do {
                int acctid = DBR.GetInt32(0);
                patients.Add(getPatient(DBR, null));
            } while (DBR.Read());
            DBR.Close();
            if (AuditLog_Status.auditLogIsEnabled())
                if (ValneVo.NotNullOrEmpty<Patient>(patients))
                    alAddWrap = auditLog_addWrap_Patients;
            return patients.ToArray();
        }

        /// <summary>
        /// The procid is passed through validateStr before being placed in the SQL text.
        /// </summary>
        public Billing[] getBillsFromProcID(string procId) {
            string query = "SELECT billid,procid,descr,t_type,t_group,time,taxable,rslip,xml,optician,full_exam,frame,place,type,misc,footer,modifiers,diags,quant,deleted,includehl7,tax2 FROM billing WHERE procid=" + validateStr(procId);
            return getBillQuery(query);
        }
        /// <summary>
        /// Runs a billing query and maps each row with getBill, so the query's columns must be laid
        /// out as getBillsFromProcID selects them. No row, or a null reader, gives an empty array.
        /// </summary>
        private Billing[] getBillQuery(string query) {
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (DBR == null || !DBR.Read()) {
                DatabaseReader.close(DBR);
                return new Billing[0];
            }

            List<Billing> bills = new List<Billing>();
            do {
                bills.Add(getBill(DBR));
            } while (DBR.Read());
            DBR.Close();
            return bills.ToArray();
        }

        /// <summary>
        /// Reads rslip_groups filtered by kind. diag true keeps rows with diag=1 and billing true
        /// keeps rows with diag=0. Both true gives no filter, so all groups are returned. Both
        /// false gives WHERE diag=0 AND diag=1, which no row meets, so the result is empty.
        /// </summary>
        public RSlipGroup[] getRSlipGroups(bool diag, bool billing) {
            // The trailing space lets the where text be appended with no separator of its own.
            string query = "SELECT number, name, codesText, diag FROM rslip_groups ";
            string where = "";
            if (!diag) {
                where = "WHERE diag=0";
            }
            if (!billing) {
                if (where == "")
                    where = "WHERE ";
                else
                    where += " AND ";
                where += "diag=1";
            }
            if (where != "")
                query += where;
            // Diag 0 groups come before diag 1 groups, each in number order.
            query += " ORDER BY diag ASC, number ASC";

            List<RSlipGroup> groups = new List<RSlipGroup>();
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (DBR == null || !DBR.Read()) {
                DatabaseReader.close(DBR);
                return groups.ToArray();
            }

            do {
                int groupid = DBR.GetInt32(0);
                string name = getString(DBR, 1);
                string codes = getString(DBR, 2);
                bool diag2 = DBR.GetBoolean(3);
                groups.Add(new RSlipGroup(groupid, name, codes, diag2));
            } while (DBR.Read());
            DBR.Close();
            return groups.ToArray();
        }

        /// <summary>
        /// Searches inactive patients. Each non-null argument adds an AND filter, so a null
        /// argument means no constraint on that field. The text is passed through validateStr with
        /// the flags shown, and phone, address and ssn use different flags from the names.
        /// </summary>
        public Pat[] getInactivePatients(string last, string first, string acctid, string address, string bday, string nickname, string phone, string ssn, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            // The literal 0 fills the slot that getPats reads as day=last_update, so the column
            // positions stay the same for the row reader.
            StringBuilder sb = new StringBuilder("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone,active,0,patient_address1,eppointid,balance,ins_balance,last_exam,locid");
            // The extra column is selected only when the integration is active, so the reader must
            // not expect it otherwise.
            if (EyecareLeadersSystem.SystemProp.IntegrationActive)
                sb.Append(",eyecare_leaders_hl7_patient_id");
            sb.Append(" from patients where active=0 ");
            if (last != null) {
                sb.Append(" and patient_last_name like ").Append(validateStr(last, true, false));
            }
            if (first != null) {
                sb.Append(" and patient_first_name like ").Append(validateStr(first, true, false));
            }

            int iAcctid = 0;
            if (acctid != null) {
                // The parsed number is used only for the audit entry; the SQL filter uses the
                // original string in a LIKE. A string that does not parse leaves iAcctid at 0, so
                // the entry spans all patients.
                bool t = Int32.TryParse(acctid, out iAcctid);
                sb.Append(" and acctid like ").Append(validateStr(acctid, true, false));
            }
            if (address != null) {
                sb.Append(" and patient_address1 like ").Append(validateStr(address, true, true));
            }
            if (bday != null) {
                // The birthday is formatted as year-month-day text before the LIKE, so bday is
                // matched against that form.
                sb.Append(" and birthday is not null and DATE_FORMAT(birthday, '%Y-%m-%d') like ").Append(validateStr(bday));
            }
            if (nickname != null) {
                // A nickname matches either the nickname column or the first name.
                sb.Append(" and (patient_nickname like ").Append(validateStr(nickname, true, false)).Append(" or patient_first_name like ").Append(validateStr(nickname, true, false)).Append(')');
            }
            if (phone != null) {
                sb.Append(" and patient_home_phone like ").Append(validateStr(phone, true, true));
            }
            if (ssn != null) {
                sb.Append(" and ssn like ").Append(validateStr(ssn, true, true));
            }
            sb.Append(" order by patient_last_name,patient_first_name");
            int acctidToLog = iAcctid > 0 ? iAcctid : 0;
            bool spanAllPatsToLog = acctidToLog == 0;
            AuditLog_RecordAction.AddWrapper auditLog_addWrap_P = null;
            if (AuditLog_Status.auditLogIsEnabled())
                auditLog_addWrap_P = AuditLog_RecordAction.add2(acctidToLog, spanAllPatsToLog, null, "patients", 0, DataType.Patient, new List<SubDataType> { SubDataType.Demographics }, sb.ToString(), DataActionType.Query);
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (DBR == null || !DBR.Read()) {
                DatabaseReader.close(DBR);
                return new Pat[0];
            }

            List<Pat> patients = new List<Pat>();

            List<int> acctidList = null;
            do {
                Pat currentPat = getPatInfo2(DBR);
                patients.Add(currentPat);
                // Patients with an acctid below 1 are returned but left out of the audit list.
                if (currentPat.acctid < 1)
                    continue;
                ValneVo.Add(ref acctidList, currentPat.acctid); //adds if not preexisting
            } while (DBR.Read());
            DBR.Close();
            // When rows were found, the audit entry is rewritten from its initial scope to name
            // exactly the distinct acctids returned. Only then is it handed back; otherwise
            // alAddWrap stays null.
            if (AuditLog_Status.auditLogIsEnabled())
                if (ValneVo.NotNullOrEmpty<Pat>(patients))
                    if (auditLog_addWrap_P != null) {
                        if (auditLog_addWrap_P.auditLog != null) {
                            if (ValneVo.NotNullOrEmpty<int>(acctidList)) {
                                auditLog_addWrap_P.auditLog.acctid = 0;
                                auditLog_addWrap_P.auditLog.acctidList = acctidList;
                                auditLog_addWrap_P.auditLog.allPatients = false;
                                alAddWrap = auditLog_addWrap_P;
                            }
                        }
                    }
            return patients.ToArray();
        }

        /// <summary>
        /// Finds the acctid of the active patient with this eppointid. The number is turned into a
        /// string and passed through validateStr before going into the SQL text. The audit entry is
        /// recorded as spanning all patients, and its wrapper is not returned.
        /// </summary>
        public int getAcctidFromEppointidPatients(int eppointid) {
            string sql = "SELECT acctid FROM patients WHERE active = 1 and eppointid=" + validateStr(eppointid.ToString());
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.add(0, true, null, "patients", 0, DataType.Patient, sql, DataActionType.Query);
            // A null result from getIntFromQuery, such as when no row is found, becomes 0.
            return getIntFromQuery(sql).GetValueOrDefault();
        }

        #region MedCompLog Methods
        /// <summary>
        /// Same as the overload below with logging on.
        /// </summary>
        public MedCompLog[] getMedCompLog(int acctid, DateTime? date, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return getMedCompLog(acctid, date, false, out alAddWrap);
        }
        
        /// <summary>
        /// Reads the log entries for one account and one mc_date from the base table mcs_log and
        /// from each numbered table mcs_log1 up to mcs_log{Mcs_log_count}. The loop bound is
        /// inclusive, so a count of 2 reads mcs_log, mcs_log1 and mcs_log2. dontLog true skips the
        /// audit entries.
        /// </summary>
        public MedCompLog[] getMedCompLog(int acctid, DateTime? date, bool dontLog, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            string query;
            List<MedCompLog> mclist = new List<MedCompLog>();
            AuditLog_RecordAction.AddWrapper auditLog_addWrap_M = null;
            for (int x = 0; x <= Mcs_log_count; x++) {
                string appendon = x.ToString();
                // Pass 0 uses the unnumbered base table name.
                if (x == 0) appendon = "";
                query = "select time, empid, acctid, mc_date, xml, mcs_log_id, host, mr_start_time from mcs_log" + appendon +
                " where acctid=" + acctid.ToString() + " and mc_date=" + validateDate(date) + " order by time DESC, mcs_log_id DESC";
                if (AuditLog_Status.auditLogIsEnabled() && !dontLog)
                    auditLog_addWrap_M = AuditLog_RecordAction.add(acctid, null, date, "mcs_log", x, DataType.MedCompLog, query.ToString(), DataActionType.Query);

                DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(query);
                if (DBR != null && DBR.Read()) {
                    do {
                        // The first column is taken with .Value, so each row's time must be
                        // non-null. The xml is read from column 4 and the host from column 6,
                        // following the select list.
                        MedCompLog mc = new MedCompLog(getDate(DBR, 0).Value, DBR.GetInt32(1), DBR.GetInt32(2), getDate(DBR, 3), DBR.GetInt32(5), getString(DBR, 4), getString(DBR, 6));
                        if (mc.med_rec_date != null) {
                            DateTime dt = mc.med_rec_date.Value;
                            // mr_start_time is stored as text. When it parses, its hour, minute
                            // and second replace the time of day on the date part of mc_date, and
                            // it is left unchanged when parsing gives null.
                            DateTime? time = getTime(getString(DBR, 7));
                            if (time != null)
                                mc.med_rec_date = new DateTime(dt.Year, dt.Month, dt.Day, time.Value.Hour, time.Value.Minute, time.Value.Second);
                        }
                        // Rows are appended table by table, so the descending time order holds
                        // within each table but not across the whole result.
                        mclist.Add(mc);

                    } while (DBR.Read());
                }
                DatabaseReader.close(DBR);

            }
            if (AuditLog_Status.auditLogIsEnabled())
                if (ValneVo.NotNullOrEmpty<MedCompLog>(mclist))
                    alAddWrap = auditLog_addWrap_M;

            return mclist.ToArray();
        }

        /// <summary>
        /// Like getMedCompLog, but with optional filters: an account (when acctid &gt; 0), a start
        /// time, a time range, and whether to read the xml. The add flag tracks whether an AND is
        /// needed before the next condition.
        /// </summary>
        public MedCompLog[] getMedCompLogs(int acctid, bool getXml, DateTime? mcDate, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            AuditLog_RecordAction.AddWrapper auditLog_addWrap_M = null;
            List<MedCompLog> mclist = new List<MedCompLog>();
            List<int> acctidList = null;
            for (int x = 0; x <= Mcs_log_count; x++) {
                string appendon = x.ToString();
                if (x == 0) appendon = "";
                StringBuilder sb = new StringBuilder("SELECT time, empid, acctid, mc_date, mcs_log_id, host, mr_start_time");
                if (getXml)
                    sb.Append(", xml");
                sb.Append(" FROM mcs_log" + appendon + " WHERE");
                bool add = false;
                if (acctid > 0) {
                    sb.Append(" acctid=" + acctid.ToString());
                    add = true;
                }
                if (mcDate != null) {
                    if (add)
                        sb.Append(" AND");
                    // A mcDate at exactly midnight also matches entries with no start time; any
                    // other time must equal mr_start_time exactly.
                    if (mcDate.Value.Hour.Equals(0) && mcDate.Value.Minute.Equals(0) && mcDate.Value.Second.Equals(0)) {
                        sb.Append(" (mr_start_time is null or mr_start_time=").Append(validateTime(mcDate)).Append(")");
                    } else {
                        sb.Append(" mr_start_time=").Append(validateTime(mcDate));
                    }
                    add = true;
                }
                if (start != null) {
                    if (add)
                        sb.Append(" AND");
                    sb.Append(" time>=" + validateDate(start));
                    add = true;
                }
                if (end != null) {
                    if (add)
                        sb.Append(" AND");
                    // end is treated as a whole day. The test is time < end + 1 day, so every
                    // entry on day D is included when end is D.
                    sb.Append(" time < " + validateDate(end.Value.AddDays(1)));
                }
                sb.Append(" ORDER BY time DESC, mcs_log_id DESC");

                int acctidToLog = acctid > 0 ? acctid : 0;
                bool spanAllPatsToLog = acctidToLog == 0;
                // Audited per table pass regardless of result, with the last pass's wrapper kept;
                // this method has no dontLog option.
                if (AuditLog_Status.auditLogIsEnabled())
                    auditLog_addWrap_M = AuditLog_RecordAction.add(acctidToLog, spanAllPatsToLog, null, "mcs_log", x, DataType.MedCompLog, sb.ToString(), DataActionType.Query);

                DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                if (DBR != null && DBR.Read()) {
                    do {
                        // The xml argument is null here because the xml column, when requested,
                        // comes last at index 7, after the seven fixed columns 0 to 6.
                        MedCompLog mc = new MedCompLog(getDate(DBR, 0).Value, DBR.GetInt32(1), DBR.GetInt32(2), getDate(DBR, 3), DBR.GetInt32(4), null, getString(DBR, 5));
                        if (mc.med_rec_date != null) {
                            DateTime dt = mc.med_rec_date.Value;
                            DateTime? time = getTime(getString(DBR, 6));
                            if (time != null)
                                mc.med_rec_date = new DateTime(dt.Year, dt.Month, dt.Day, time.Value.Hour, time.Value.Minute, time.Value.Second);
                        }
                        if (getXml)
                            mc.xml = getString(DBR, 7);
                        mclist.Add(mc);

                        // Entries with acctid 0 or less are kept in the result but not added to
                        // the audit list.
                        if (mc.acctid <= 0)
                            continue;
                        ValneVo.Add(ref acctidList, mc.acctid); //adds if not preexisting
                    } while (DBR.Read());

                }
                DatabaseReader.close(DBR);
            }
            if (AuditLog_Status.auditLogIsEnabled())
                if (auditLog_addWrap_M != null) {
                    if (auditLog_addWrap_M.auditLog != null) {
                        if (ValneVo.NotNullOrEmpty<int>(acctidList)) {
                            // A search not tied to one account has its audit entry narrowed to the
                            // accounts actually returned. For a single-account search, the entry
                            // is kept as recorded.
                            if (acctid < 1) {
                                auditLog_addWrap_M.auditLog.acctid = 0;
                                auditLog_addWrap_M.auditLog.acctidList = acctidList;
                                auditLog_addWrap_M.auditLog.allPatients = false;
                            }
                            alAddWrap = auditLog_addWrap_M;
                        }
                    }
                }
            return mclist.ToArray();
        }

        /// <summary>
        /// Same as the overload below with logging on.
        /// </summary>
        public MedCompLog[] getMedCompRxLogs(int acctid, bool getXml, DateTime? mcDate, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return getMedCompRxLogs(acctid, getXml, mcDate, start, end, false, out alAddWrap);
        }

        /// <summary>
        /// Runs the same filters as getMedCompLogs against the single table mcrx_log, whose key
        /// column is mcrx_log_id. Results are ordered newest first.
        /// </summary>
        public MedCompLog[] getMedCompRxLogs(int acctid, bool getXml, DateTime? mcDate, DateTime? start, DateTime? end, bool dontLog, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            List<MedCompLog> mclist = new List<MedCompLog>();
            StringBuilder sb = new StringBuilder("SELECT time, empid, acctid, mc_date, mcrx_log_id, host, mr_start_time");
            if (getXml)
                sb.Append(", xml");
            sb.Append(" FROM mcrx_log WHERE");
            bool add = false;
            if (acctid > 0) {
                sb.Append(" acctid=" + acctid.ToString());
                add = true;
            }
            if (mcDate != null) {
                if (add)
                    sb.Append(" AND");
                // A midnight mcDate also matches rows with a null mr_start_time, as in
                // getMedCompLogs.
                if (mcDate.Value.Hour.Equals(0) && mcDate.Value.Minute.Equals(0) && mcDate.Value.Second.Equals(0)) {
                    sb.Append(" (mr_start_time is null or mr_start_time=").Append(validateTime(mcDate)).Append(")");
                } else {
                    sb.Append(" mr_start_time=").Append(validateTime(mcDate));
                }
                add = true;
            }
            if (start != null) {
                if (add)
                    sb.Append(" AND");
                sb.Append(" time>=" + validateDate(start));
                add = true;
            }
            if (end != null) {
                if (add)
                    sb.Append(" AND");
                // The end day is inclusive: rows before the start of the following day are kept.
                sb.Append(" time < " + validateDate(end.Value.AddDays(1)));
            }
            int acctidToLog = acctid > 0 ? acctid : 0;
            bool spanAllPatsToLog = acctidToLog==0;
            sb.Append(" ORDER BY time DESC, mcrx_log_id DESC");
            AuditLog_RecordAction.AddWrapper auditLog_addWrap_F = null;
            if (AuditLog_Status.auditLogIsEnabled() && !dontLog)
                auditLog_addWrap_F = AuditLog_RecordAction.add(acctidToLog, spanAllPatsToLog, null, "mcrx_log", 0, DataType.MedCompRxLog, sb.ToString(), DataActionType.Query);
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (DBR != null && DBR.Read()) {
                do {
                    MedCompLog mc = new MedCompLog(getDate(DBR, 0).Value, DBR.GetInt32(1), DBR.GetInt32(2), getDate(DBR, 3), DBR.GetInt32(4), null, getString(DBR, 5));
                    if (mc.med_rec_date != null) {
                        DateTime dt = mc.med_rec_date.Value;
                        DateTime? time = getTime(getString(DBR, 6));
                        if (time != null)
                            mc.med_rec_date = new DateTime(dt.Year, dt.Month, dt.Day, time.Value.Hour, time.Value.Minute, time.Value.Second);
                    }
                    if (getXml)
                        mc.xml = getString(DBR, 7);
                    mclist.Add(mc);
                } while (DBR.Read());
            }
            DatabaseReader.close(DBR);
            // The wrapper is returned only when some entry was read. With dontLog true it was
            // never created, so it stays null.
            if (AuditLog_Status.auditLogIsEnabled())
                if (ValneVo.NotNullOrEmpty<MedCompLog>(mclist))
                    alAddWrap = auditLog_addWrap_F;
            return mclist.ToArray();
        }
        #endregion

        #region Inventory Trans Methods

        /// <summary>
        /// Loads one inv_trans row by id together with its items; returns null when no row has that
        /// id.
        /// </summary>
        public InventoryTrans getInventoryTrans(int invTransID)
        {
            string query = "SELECT id, type, changeDate, effective, empid, notes, invoiceid, transid, upc, cniframeid, quantity, inv_xml FROM inv_trans WHERE id=" + invTransID.ToString();
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (DBR == null || !DBR.Read())
            {
                DatabaseReader.close(DBR);
                return null;
            }

            InventoryTrans invTrans = getInventoryTrans(DBR);

            // The reader is closed before getInventoryItems runs its own query for the items.
            DBR.Close();

            invTrans.Items = getInventoryItems(invTrans.id);

            return invTrans;
        }

        /// <summary>
        /// Works out which inventory items currently belong to one invoice line. If the line has a
        /// single transaction, that transaction's items are returned. If it has more, the history
        /// is replayed from the first transaction's items.
        /// </summary>
        public List<InventoryObject> getInventoryTransItems(int invoiceid, int transid, bool isReturn)
        {
            StringBuilder sb = new StringBuilder("SELECT id FROM inv_trans WHERE invoiceid=");
            sb.Append(invoiceid).Append(" AND transid=").Append(transid).Append(" ORDER BY changeDate ASC");
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (DBR == null || !DBR.Read())
            {
                DatabaseReader.close(DBR);
                return new List<InventoryObject>();
            }
            // Only the first id is kept. The second Read tells whether more than one transaction
            // exists for this invoice and transid.
            int id = DBR.GetInt32(0);
            if (DBR.Read())
            {
                DBR.Close();
                // Relies on getInventoryTransHistory returning at least one transaction for this
                // pair, since invTrans[0] is read without a check.
                List<InventoryTrans> invTrans = getInventoryTransHistory(invoiceid, transid);
                // The list is the first transaction's own Items list, so the later adds and
                // removes change that list in place.
                List<InventoryObject> inventory = invTrans[0].Items;
                for (int x = 1; x < invTrans.Count; x++)
                {
                    // A later transaction whose quantity sign matches the direction adds its
                    // items, once each: positive for a return, negative otherwise. Any other
                    // transaction removes them, including one with quantity 0. Contains and Remove
                    // use the items' own equality.
                    if ((isReturn && invTrans[x].Quantity > 0) || (!isReturn && invTrans[x].Quantity < 0))
                    {
                        for (int y = 0; y < invTrans[x].Items.Count; y++)
                        {
                            if (!inventory.Contains(invTrans[x].Items[y]))
                                inventory.Add(invTrans[x].Items[y]);
                        }
                    }
                    else
                    {
                        for (int y = 0; y < invTrans[x].Items.Count; y++)
                        {
                            inventory.Remove(invTrans[x].Items[y]);
                        }
                    }
                }

                return inventory;
            }
            DBR.Close();

            // With a single transaction, its items are the answer.
            return getInventoryItems(id);
        }

        /// <summary>
        /// Loads the inv_trans row for an invoice line, also selecting upcType, plus its items.
        /// Only the first matching row is used, and null comes back when none exists.
        /// </summary>
        public InventoryTrans getInventoryTrans(int invoiceid, int transid)
        {
            StringBuilder sb = new StringBuilder("SELECT id, type, changeDate, effective, empid, notes, invoiceid, transid, upc, cniframeid, quantity, inv_xml, upcType FROM inv_trans WHERE invoiceid=");
            sb.Append(invoiceid).Append(" AND transid=").Append(transid);
            DatabaseReader DBR = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (DBR == null || !DBR.Read())
            {
                DatabaseReader.close(DBR);
                return null;
            }

            InventoryTrans invTrans = getInventoryTrans(DBR);

            DBR.Close();

            // Items are fetched only after the reader is closed, as in the id-based overload.
            invTrans.Items = getInventoryItems(invTrans.id);

            return invTrans;
        }
        #endregion

        #endregion
    }
}
