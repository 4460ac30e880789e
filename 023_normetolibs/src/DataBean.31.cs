/*DataBean V6*/
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using MySql.Data.MySqlClient;
namespace normeto.libs
{
    /// <summary>
    /// Summary description for DataBean.
    /// </summary>
    public partial class DataBean
    {
        /*-----------------------------------update methods-----------------------------------------------------*/

        public bool updateDiagCode(DiagCode dc)
        {
            // Only the icd10 type writes to diag_code_icd10; every other type writes to diag_code.
            // The code column picks the row, and search and rslip go through getBool.
            string cmd = new StringBuilder().Append("update diag_code" + (dc.type == DiagCode.diagType.icd10 ? "_icd10" : "") + " set diag=").Append(validateStr(dc.diag))
                    .Append(",search=").Append(getBool(dc.search)).Append(" ,rslip=").Append(getBool(dc.rslip)).Append(",xml=").Append(validateStr(dc.xml))
                    .Append(" where code=").Append(validateStr(dc.code)).ToString();
            // True only when exactly one row is affected. An unknown code gives 0 and returns
            // false.
            return SqlHandler.MainDatabaseHandler().runUpdate(cmd) == 1;
        }

        /// <summary>
        /// Upsert keyed on manid: it tries the update first and inserts only if that did not affect
        /// exactly one row.
        /// </summary>
        public bool updateDvi(Dvi dvi)
        {
            try
            {
                // manid is a number and is appended as is, while xml goes through validateStr.
                var sql = new System.Text.StringBuilder().Append("update dvi set xml =").Append(validateStr(dvi.xml)).Append(" where manid=").Append(dvi.manid).ToString();
                if (SqlHandler.MainDatabaseHandler().runUpdate(sql) == 1) return true;
                else
                {
                    // Reached when the update matched no row, or more than one. A new row is
                    // created holding just manid and xml.
                    var sqlinsert = new System.Text.StringBuilder().Append("insert into dvi (manid,xml) values (").Append(dvi.manid).Append(',').Append(validateStr(dvi.xml)).Append(')').ToString();
                    return (SqlHandler.MainDatabaseHandler().runUpdate(sqlinsert) == 1);
                }
            }
            catch (Exception e)
            {
            }
            // Reached only when one of the statements threw. The exception is swallowed, so the
            // caller sees false with no log entry.
            return false;
        }

        /// <summary>
        /// Server and port are stored together in the server column, taken from getServerPort. The
        /// row is chosen by the id argument, not by any field of em.
        /// </summary>
        public bool updateEmailSettings(Email em, int id)
        {
            string scmd = new System.Text.StringBuilder().Append("update email set server=").Append(validateStr(em.getServerPort()))
                .Append(", auth=").Append(getBool(em.auth))
                .Append(", username=").Append(validateStr(em.username))
                .Append(", password=").Append(validateStr(em.password))
                .Append(",fromname=").Append(validateStr(em.fromName))
                .Append(",fromemail=").Append(validateStr(em.fromEmail))
                .Append(" where emailid=").Append(id).ToString();
            // Unlike most methods here, any positive count is success, so several rows sharing an
            // emailid still return true.
            return SqlHandler.MainDatabaseHandler().runUpdate(scmd) > 0;
        }

        public bool updateEmp(Employee emp)
        {
            DateTime now = NORMETOClock.getNow();
            // The whole employee is stored as XML from writeXML. active is written to its own
            // column, and last_updated uses the database clock.
            string scmd = new System.Text.StringBuilder().Append("update employees set xml=").Append(validateStr(emp.writeXML())).Append(",active=").Append(getBool(emp.active)).Append(",last_updated=now()")
                .Append(" where empid=").Append(emp.empid).ToString();
            // The stored employee must be read before runUpdate below, otherwise the audit's
            // before-image would already hold the new values.
            Employee originalEMP = getEmployee(emp.empid);
            // Set when any of the listed role, permission or tab fields differs between the stored
            // and new employee. The else-if chain stops at the first difference because only the
            // flag matters. String.Equals treats two nulls as equal.
            var specialConsiderations = false;
            if (!Object.Equals(originalEMP.doctor, emp.doctor)) specialConsiderations = true;
            else if(!Object.Equals(originalEMP.optician, emp.optician)) specialConsiderations = true;
            else if (!String.Equals(originalEMP.adminPages, emp.adminPages)) specialConsiderations = true;
            else if (!String.Equals(originalEMP.tabs, emp.tabs)) specialConsiderations = true;
            else if (!Object.Equals(originalEMP.allowExportOfPats, emp.allowExportOfPats)) specialConsiderations = true;
            else if (!Object.Equals(originalEMP.allowCreateInvoices, emp.allowCreateInvoices)) specialConsiderations = true;
            else if (!Object.Equals(originalEMP.allowMakePayments, emp.allowMakePayments)) specialConsiderations = true;
            else if (!String.Equals(originalEMP.reports, emp.reports)) specialConsiderations = true;
            else if (!Object.Equals(originalEMP.disableCDS, emp.disableCDS)) specialConsiderations = true;
            else if (!Object.Equals(originalEMP.schedAppts, emp.schedAppts)) specialConsiderations = true;
            else if (!Object.Equals(originalEMP.editTimeClock, emp.editTimeClock)) specialConsiderations = true;
            else if (!Object.Equals(originalEMP.master_admin, emp.master_admin)) specialConsiderations = true;
            // Runs after the comparison so the comparison still sees the old row.
            int upRes = SqlHandler.MainDatabaseHandler().runUpdate(scmd);
            // The audit entry gets the statement, the flag, and both the original and updated
            // employee. It is written only when auditing is on and exactly one row changed.
            if (AuditLog_Status.auditLogIsEnabled() && upRes == 1)
            {
                AuditLog_RecordAction al = new AuditLog_RecordAction(0, null, false, emp.empid, null, "employees", 0, scmd, NORMETOAdmin.DataType.Employee, NORMETOAdmin.DataViewType.EmployeeEdit, NORMETOAdmin.DataActionType.Update, specialConsiderations, null, originalEMP, emp);
                AuditLog_RecordAction.add(al);
            }
            return upRes == 1;
        }

        public bool updateEmpLastLoginDateTime(int empid)
        {
            // Ids of 0 or below return false without touching the database.
            if (empid < 1) return false;
            // Uses the database's now(), so the login time follows the server clock, not
            // NORMETOClock.
            string scmd = new System.Text.StringBuilder().Append("update employees set last_login_datetime=now() where empid=").Append(empid).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(scmd) == 1;
        }

        /// <summary>
        /// A three-argument call binds here, not to the optional-parameter overload, so it always
        /// uses the main database. Calling the other overload and leaving useCbean out would
        /// default it to true.
        /// </summary>
        public bool updateINIFile(int fid, int version, string data)
        {
            return updateINIFile(fid, version, data, false);
        }

        /// <summary>
        /// Upsert keyed on fid, stamping datet with now(). When useCbean is true the statement goes
        /// through getCbean to externalDb. externalDb must then have a value, because .Value on an
        /// empty nullable throws InvalidOperationException.
        /// </summary>
        public bool updateINIFile(int fid, int version, string data, bool useCbean = true, NORMETO_SSH_DB.ExternalDB? externalDb = null)
        {
            string scmd = new System.Text.StringBuilder().Append("update ini_files set version=").Append(version).Append(", datet=now(), data=").Append(validateStr(data))
                .Append(" where fid=").Append(fid).ToString();
            int res;
            // Both the update and the insert go to the same target, chosen by the same flag.
            if (!useCbean) res = SqlHandler.MainDatabaseHandler().runUpdate(scmd);
            else res = NORMETOAdmin.Admin.getCbean().runUpdate(scmd, externalDb.Value);
            // Exactly one updated row ends here. Otherwise the row is treated as missing and
            // inserted.
            if (res == 1) return true;
            scmd = new System.Text.StringBuilder().Append("insert into ini_files (fid,version,datet,data) values (").Append(fid).Append(',').Append(version)
                .Append(",now(),").Append(validateStr(data)).Append(')').ToString();
            if (!useCbean) res = SqlHandler.MainDatabaseHandler().runUpdate(scmd);
            else res = NORMETOAdmin.Admin.getCbean().runUpdate(scmd, externalDb.Value);
            // The insert result alone decides the return value.
            return res == 1;
        }

        /// <summary>
        /// Writes xml, the payer type code and the reference list every time. The four external id
        /// columns are written only when non-empty, so a null or empty id leaves the stored value
        /// as it is instead of clearing it.
        /// </summary>
        public bool updateIns(Insurance @in)
        {
            StringBuilder sb = new StringBuilder();
            // Every fragment before hie_int_reference_list ends with a comma and that column comes
            // last, so the SET list stays well formed whichever optional ids are present.
            sb.Append("update insurance set xml=").Append(validateStr(@in.xml)).Append(",");
            sb.Append(" insurance_hl7_payer_type_code=").Append(validateStr(@in.hl7PayerTypeCode)).Append(",");
            if (!String.IsNullOrEmpty(@in.EclImwInsCompId)) sb.Append(" ecl_imw_ins_comp_id=").Append(validateStr(@in.EclImwInsCompId)).Append(",");
            if (!String.IsNullOrEmpty(@in.EclImwInsPlanId)) sb.Append(" ecl_imw_ins_plan_id=").Append(validateStr(@in.EclImwInsPlanId)).Append(",");
            if (!String.IsNullOrEmpty(@in.Mi7InsCompId)) sb.Append(" mi7_ins_comp_id=").Append(validateStr(@in.Mi7InsCompId)).Append(",");
            if (!String.IsNullOrEmpty(@in.Mi7InsPlanId)) sb.Append(" mi7_ins_plan_id=").Append(validateStr(@in.Mi7InsPlanId)).Append(",");
            // The list is joined with "," by getStrFromList before being turned into a literal.
            sb.Append(" hie_int_reference_list=").Append(validateStr(normeto.opti.utilities.NORMETOString.getStrFromList(@in.hieIntReferenceList, ",", true, true)));
            sb.Append(" where insid=").Append(@in.insid);
            String scmd = sb.ToString();
            // True only when exactly one insurance row with this insid changed.
            return SqlHandler.MainDatabaseHandler().runUpdate(scmd) == 1;
        }

        // CONSOLIDATE COUNTERS (start)
        /*******************************************
         * Sets the RALNEDOR Counter
         *******************************************/
        public bool setCounter(string type, long counter)
        {
            // Updates only. A type with no row affects nothing and returns false, because
            // getCounter is the method that creates rows.
            string command = "update cpmcounter set counter = " + counter + " where type = " + validateStr(type);
            return SqlHandler.MainDatabaseHandler().runUpdate(command) == 1;
        }

        /*******************************************
         * Gets the RALNEDOR Counter
         *******************************************/
        public long getCounter(string type)
        {
            // A missing row, or a failed query that gives a null reader, leads to inserting a row
            // with only type set. The method then calls itself to read the counter that row starts
            // with.
            string command = "select counter from cpmcounter where type = " + validateStr(type);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(command);
            if(dr == null || !dr.Read()) {
                DatabaseReader.close(dr);
                string insert = "insert into cpmcounter (type) values (" + validateStr(type) + ")";
                SqlHandler.MainDatabaseHandler().runUpdate(insert);
                return getCounter(type);
            }
            else {
                // The column is read as unsigned 64-bit and cast to long, so a stored value above
                // long.MaxValue comes back negative.
                return (long) dr.GetUInt64(0);
            }
        }
        // CONSOLIDATE COUNTERS (end)

        public bool updateInsightVersion()
        {
            // Treats insightpm as a single-row table. With no row it inserts version 0 and returns
            // the insert result; otherwise it stores the read version plus one.
            string command = "select version from insightpm";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return SqlHandler.MainDatabaseHandler().runUpdate("insert into insightpm (version) values (0)") == 1;
            }
            // The reader is closed before the update is sent.
            int version = dr.GetInt32(0);
            dr.Close();
            // The update has no where clause, so every row receives the new value. Example: stored
            // 4 gives version=5.
            return SqlHandler.MainDatabaseHandler().runUpdate(new System.Text.StringBuilder().Append("update insightpm set version=").Append(version + 1).ToString()) == 1;
        }

        /// <summary>
        /// Gets the message count for HL7 messages; used for testing
        /// </summary>
        /// <returns></returns>
        public int updateMessageCountHL7()
        {
            // Read-increment-write on batch_message_count_hl7. Example: stored 7 writes 8 and
            // returns 8.
            string command = "select batch_message_count_hl7 from insightpm";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(command);
            // On an empty or failed read, the column is set to 0 on any existing rows and the
            // query is run again.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                SqlHandler.MainDatabaseHandler().runUpdate(new System.Text.StringBuilder().Append("update insightpm set batch_message_count_hl7=").Append(0).ToString());
                dr = SqlHandler.MainDatabaseHandler().runQuery(command);
            }
            // Read from whichever reader is current, the first one or the re-queried one.
            int message_count = dr.GetInt32(0);
            dr.Close();
            // The write has no where clause and its result is ignored. The returned count is the
            // local value plus one either way.
            SqlHandler.MainDatabaseHandler().runUpdate(new System.Text.StringBuilder().Append("update insightpm set batch_message_count_hl7=").Append(message_count + 1).ToString());
            return message_count + 1;
        }

        /// <summary>
        /// Gets the message count for CCD messages; used for testing
        /// </summary>
        /// <returns></returns>
        public int updateMessageCountCCD()
        {
            // Same read-increment-write pattern as the HL7 counter, on message_count_ccd. Example:
            // stored 0 writes 1 and returns 1.
            string command = "select message_count_ccd from insightpm";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // Resets the column to 0 and queries again when the first read gave no row.
                SqlHandler.MainDatabaseHandler().runUpdate(new System.Text.StringBuilder().Append("update insightpm set message_count_ccd=").Append(0).ToString());
                dr = SqlHandler.MainDatabaseHandler().runQuery(command);
            }
            int message_count = dr.GetInt32(0);
            dr.Close();
            // Written back without a where clause; the incremented value is returned whatever this
            // update reports.
            SqlHandler.MainDatabaseHandler().runUpdate(new System.Text.StringBuilder().Append("update insightpm set message_count_ccd=").Append(message_count + 1).ToString());
            return message_count + 1;
        }

        /// <summary>
        /// Inserts when invoice is 0, otherwise updates. Returns the invoice id, or -1 when the
        /// write or the id lookup fails. Oversized xml is cut down first, trying in turn: shorter
        /// notes, an emptied "m" element, an emptied "n" element, then a cut at the last tag start.
        /// </summary>
        public int updateInv(Invoice @in, Invoice oldInvoice)
        {
            // A null xml becomes empty so the length checks below cannot throw.
            if (@in.xml == null) @in.xml = "";
            if (@in.xml.Length > (65534))
            {
                string oldNotes = @in.getNotes();
                // Taken when xml without its notes is under 65500 characters. The notes keep
                // xml.Length minus 65500 characters; for example a 70000-character xml keeps the
                // first 4500 characters of notes.
                if (@in.xml.Length - oldNotes.Length < 65500)
                    @in.setNotes(oldNotes.Substring(0, @in.xml.Length - 65500)); //reduce notes
                else
                {
                    // Sets element "m" to empty through CNIcomponent.updateXML, then checks the
                    // length again.
                    @in.xml = CNIcomponent.updateXML(@in.xml, "m", ""); //trying command history
                    if (@in.xml.Length > (65500))
                    {
                        @in.xml = CNIcomponent.updateXML(@in.xml, "n", ""); //trying lenses
                        // After emptying "n", anything still over 65500 characters is cut just
                        // before its last '<'.
                        if (@in.xml.Length > (65500)) @in.xml = @in.xml.Substring(0, @in.xml.LastIndexOf('<'));
                    }
                }
            }
            string scmd;
            string validVoidDateString;
            if (@in.void_date == null) validVoidDateString = "null";
            else validVoidDateString = validateDate(@in.void_date);

            // Only the insert sets createdate (to now()). The update leaves createdate and acctid
            // as stored, so an existing invoice keeps its original account row.
            if (@in.invoice == 0)
                scmd = new StringBuilder().Append("insert into invoice (acctid, day, void_day, pat_bal, ins_bal,xml, empid,locid,quote, optid, createdate) values (").Append(@in.acctid)
                    .Append(',').Append(validateDate(@in.date))
                    .Append(',').Append(validateDate(@in.void_date)).Append(',').Append(@in.pat_balance)
                    .Append(',').Append(@in.ins_balance).Append(',').Append(validateStr(@in.xml)).Append(',').Append(@in.empid).Append(',').Append(@in.locid)
                    .Append(',').Append(getBool(@in.isQuote)).Append(',').Append(@in.optid).Append(",now())").ToString();
            else
                scmd = new StringBuilder().Append("update invoice set day=").Append(validateDate(@in.date)).Append(", void_day=").Append(validateDate(@in.void_date))
                    .Append(", pat_bal=").Append(@in.pat_balance).Append(", ins_bal=").Append(@in.ins_balance).Append(", xml=").Append(validateStr(@in.xml))
                    .Append(", empid=").Append(@in.empid).Append(", locid=").Append(@in.locid).Append(", quote=").Append(getBool(@in.isQuote))
                    .Append(", optid=").Append(@in.optid).Append(" where invoiceid=").Append(@in.invoice).ToString();
            int upRes = SqlHandler.MainDatabaseHandler().runUpdate(scmd);
            // Any count other than 1 returns -1 before the account ids are collected or any audit
            // is written.
            if (upRes != 1) return -1;
            //update CR
            List<int> reSync = null;
            // The old owner's account is listed whenever it is set, and the new account only when
            // it differs. An invoice moved between accounts therefore lists both.
            if (oldInvoice != null && oldInvoice.acctid > 0)
                normeto.opti.utilities.ValneVo.Add(ref reSync, oldInvoice.acctid);
            if (@in.acctid > 0 && (oldInvoice == null || !@in.acctid.Equals(oldInvoice.acctid)))
                normeto.opti.utilities.ValneVo.Add(ref reSync, @in.acctid);
            // An existing invoice is audited as an update with before and after images and keeps
            // its id.
            if (@in.invoice != 0)
            {
                if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(@in.acctid, @in.invoice, "invoice", 0, scmd, NORMETOAdmin.DataType.Invoice, NORMETOAdmin.DataViewType.BillPage_Invoice, NORMETOAdmin.DataActionType.Update, oldInvoice, @in);
                return @in.invoice;
            }
            // The insert returns no id, so the new id is found as the largest invoiceid matching
            // account, day, both balances and the full xml. If identical inserts exist, the newest
            // one wins.
            string cmd2 = new StringBuilder().Append("select max(invoiceid) from invoice where acctid=").Append(@in.acctid)
                .Append(" and day=").Append(validateDate(@in.date)).Append(" and pat_bal =").Append(@in.pat_balance).Append(" and ins_bal=")
                .Append(@in.ins_balance).Append(" and xml=").Append(validateStr(@in.xml)).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(cmd2);
            // A null reader or no row gives -1, even though the insert itself succeeded.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return -1;
            }
            // The id is written back onto the caller's invoice, so later calls with it take the
            // update branch.
            @in.invoice = dr.GetInt32(0);
            dr.Close();
            // New invoices are audited as Insert with no before-image.
            if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(@in.acctid, @in.invoice, "invoice", 0, scmd, NORMETOAdmin.DataType.Invoice, NORMETOAdmin.DataViewType.BillPage_Invoice, NORMETOAdmin.DataActionType.Insert, @in);
            return @in.invoice;
        }

        public bool updateInvTot(Invoice @in)
        {
            // Writes only the two balance columns for this invoiceid; everything else on the
            // invoice is left alone.
            return SqlHandler.MainDatabaseHandler().runUpdate("update invoice set pat_bal=" + @in.pat_balance + ", ins_bal=" + @in.ins_balance + " where invoiceid=" + @in.invoice) == 1;
        }

        public bool updateInvoiceView(Invoice_View iv)
        {
            // Upsert keyed on locid. Any positive update count is success; otherwise a row is
            // inserted with the same five values.
            string scmd = new System.Text.StringBuilder().Append("update invoice_view set left_box=").Append(validateStr(iv.left_box))
                .Append(",right_box=").Append(validateStr(iv.right_box)).Append(",footer=").Append(validateStr(iv.footer))
                .Append(",header=").Append(validateStr(iv.header)).Append(",xml=").Append(validateStr(iv.getXML()))
                .Append(" where locid=").Append(iv.locid).ToString();
            if (SqlHandler.MainDatabaseHandler().runUpdate(scmd) > 0) return true;
            // The column order here differs from the update (header before footer), so the values
            // are appended in that order too.
            scmd = new System.Text.StringBuilder().Append("insert into invoice_view (left_box,right_box,header,footer,xml,locid) values (")
                .Append(validateStr(iv.left_box)).Append(',').Append(validateStr(iv.right_box)).Append(',').Append(validateStr(iv.header))
                .Append(',').Append(validateStr(iv.footer)).Append(',').Append(validateStr(iv.getXML())).Append(',').Append(iv.locid).Append(')').ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(scmd) > 0;
        }

        public bool updatePat(Patient pat)
        {
            string sqlCommand = null;
            // Skips the HL7 sync and discards the generated statement.
            return updatePat(pat, true, out sqlCommand);
        }

        /// <summary>
        /// Returns true only when exactly one row changed. sqlCommand holds the statement only on
        /// success and stays null otherwise. Any exception is logged and gives false.
        /// </summary>
        public bool updatePat(Patient pat, bool ignoreHl7Sync, out string sqlCommand)
        {
            sqlCommand = null;
            try
            {
                // When the patient XML is over 30000 characters, insurance notes longer than 100
                // characters are cleared on pat itself. This happens before xml is appended below.
                if (pat.xml != null && pat.xml.Length > 30000)
                {
                    string note = pat.getValue(Patient.pfields.ins_notes);
                    if (note != null && note.Length > 100)
                        pat.setPatValue(Patient.pfields.ins_notes, "");
                }
                DateTime now = NORMETOClock.getNow();
                StringBuilder sb = new StringBuilder();
                string middlename = pat.patient_middle_name;
                // Only the stored column is cut to the first character. pat.patient_middle_name
                // stays whole and is also what the audit copy receives.
                if (middlename != null && middlename.Length > 1) middlename = middlename.Substring(0, 1);
                sb.Append("update patients set ");
                sb.Append("family_id=").Append(pat.family_id).Append(',');
                sb.Append("patient_last_name=").Append(validateStr(pat.patient_last_name)).Append(',');
                sb.Append("patient_first_name=").Append(validateStr(pat.patient_first_name)).Append(',');
                sb.Append("patient_middle_name=").Append(validateStr(middlename)).Append(',');
                sb.Append("patient_address1=").Append(validateStr(pat.patient_address1)).Append(',');
                sb.Append("patient_address2=").Append(validateStr(pat.patient_address2)).Append(',');
                sb.Append("patient_city=").Append(validateStr(pat.patient_city)).Append(',');
                sb.Append("patient_state=").Append(validateStr(pat.patient_state)).Append(',');
                sb.Append("patient_zip=").Append(validateStr(pat.patient_zip)).Append(',');
                sb.Append("patient_sex=").Append(validateStr(pat.patient_sex)).Append(',');
                sb.Append("patient_suffix=").Append(validateStr(pat.patient_suffix)).Append(',');
                sb.Append("patient_title=").Append(validateStr(pat.patient_title)).Append(',');
                sb.Append("patient_home_phone=").Append(validateStr(pat.patient_home_phone)).Append(',');
                sb.Append("patient_work_phone=").Append(validateStr(pat.patient_work_phone)).Append(',');
                sb.Append("patient_nickname=").Append(validateStr(pat.patient_nickname)).Append(',');
                sb.Append("ssn=").Append(validateStr(pat.ssn));
                sb.Append(", birthday=").Append(validateDate(pat.birthday));
                sb.Append(", xml=").Append(validateStr(pat.xml));
                sb.Append(", recall_type=").Append(pat.recall_type);
                sb.Append(", eppointid=").Append(pat.eppointid);
                sb.Append(", locid=").Append(pat.locid);
                // Uses NORMETOClock's time as a formatted literal, the same value later put into
                // the audit copy.
                sb.Append(", last_update_date_hl7=").Append('\'').Append(now.ToString("yyyy-MM-dd HH:mm:ss")).Append('\'');
				// An update type of 0, 'o' or space is rewritten to 'u' on pat itself. 'm' with a
				// non-zero mergedAcctid also records the merged account. Any other value is
				// written as it is.
				if ((pat.updateTypeHL7 == 0 || pat.updateTypeHL7 == 'o') || pat.updateTypeHL7 == ' ')
                    pat.updateTypeHL7 = 'u';
                else if (pat.mergedAcctid != 0 && pat.updateTypeHL7 == 'm')
                    sb.Append(", last_update_mergedacct_hl7=").Append(pat.mergedAcctid);
                sb.Append(", last_update_type_hl7=").Append('\'').Append(pat.updateTypeHL7).Append('\'');
                sb.Append(", update_ccd_hl7=1"); //Generate a new CCD everytime an update is made.
                sb.Append(", patient_name_type=").Append(validateStr(pat.nameType));
                sb.Append(", patient_countyparish_code=").Append(validateStr(pat.countyParishCode));
                sb.Append(", deathIndicator=").Append(validateBool(pat.deathIndicator));
                sb.Append(", deathDateTime=").Append(validateDateTime(pat.deathDateTime));
                sb.Append(", hl7OptinIndicator=").Append(validateBool(pat.hl7OptinIndicator));
                sb.Append(", hl7OptinDateTime=").Append(validateDateTime(pat.hl7OptinDateTime));
                sb.Append(", patient_birth_time=").Append(validateTime(pat.birthTime));
                sb.Append(", is_test_patient=").Append(validateBool(pat.isTestPatient));
                sb.Append(", last_modified_online_forms_history=").Append(validateDateTime(pat.LastModified_OnlineFormsHistory));
                // last_update moves only when the caller marked the patient as updated.
                if (pat.updated) sb.Append(", last_update=" + validateDateTime(now));
                sb.Append(" where acctid=").Append(pat.getAcctid());
                AuditLog_RecordAction.AddWrapper al = null;
                // The stored patient is loaded before running the statement so the audit has a
                // before-image. If no patient is found, false is returned and nothing is written.
                Patient originalPat = getPatient(pat.acctid, out al);
                if (null == originalPat)
                    return false;
                // The after-image starts as a copy of the stored patient, and the demographic
                // fields from pat are laid over it.
                Patient newPT = NORMETOObject.MakeCopy<Patient>(originalPat, true, true);
                newPT.family_id = pat.family_id;
                newPT.patient_last_name = pat.patient_last_name;
                newPT.patient_first_name = pat.patient_first_name;
                newPT.patient_middle_name = pat.patient_middle_name;
                newPT.patient_address1 = pat.patient_address1;
                newPT.patient_address2 = pat.patient_address2;
                newPT.patient_city = pat.patient_city;
                newPT.patient_state = pat.patient_state;
                newPT.patient_zip = pat.patient_zip;
                newPT.patient_sex = pat.patient_sex;
                newPT.patient_suffix = pat.patient_suffix;
                newPT.patient_title = pat.patient_title;
                newPT.patient_home_phone = pat.patient_home_phone;
                // Only the audit copy trims trailing spaces from the work phone; the SQL writes
                // the untrimmed value.
                newPT.patient_work_phone = pat.patient_work_phone?.TrimEnd();
                newPT.patient_nickname = pat.patient_nickname;
                newPT.ssn = pat.ssn;
                newPT.birthday = pat.birthday;
                newPT.xml = pat.xml;
                newPT.recall_type = pat.recall_type;
                newPT.eppointid = pat.eppointid;
                newPT.locid = pat.locid;
                newPT.updateDateHL7 = now;
                newPT.updateTypeHL7 = pat.updateTypeHL7;
                newPT.mergedAcctid = pat.mergedAcctid;
                newPT.nameType = pat.nameType;
                newPT.countyParishCode = pat.countyParishCode;
                newPT.deathIndicator = pat.deathIndicator;
                newPT.deathDateTime = pat.deathDateTime;
                newPT.hl7OptinIndicator = pat.hl7OptinIndicator;
                newPT.hl7OptinDateTime = pat.hl7OptinDateTime;
                if (pat.updated) newPT.lastModifiedDateTime = now;
                // Returns one result for the whole statement, so nothing else is rolled back or
                // written when it fails.
                int updated = SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString());
                if (updated == 1)
                {
                    sqlCommand = sb.ToString();
                    // Audited under the Demographics sub-type with the original and the overlaid
                    // copy.
                    if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(originalPat.acctid, null, "patients", 0, sb.ToString(), NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, originalPat, newPT);
                    // The HL7 sync runs only after a successful write, and only when the caller
                    // did not ask to skip it.
                    if (!ignoreHl7Sync) NORMETOAdmin.hl7SyncPatient(pat.acctid, HL7Action.ActionType.Update);
                }
                return updated == 1;
            }
            catch (Exception e)
            {
                normeto.opti.utilities.Logger.WriteError(e);
            }
            return false;
        }

        public void updatePatHL7Notifier(int acctid)
        {
        }

        /// <summary>
        /// A BackgroundWorker DoWork handler. e.Argument is expected to be a boxed account id.
        /// </summary>
        private void bw_updatePatHl7Notifier(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // The as cast gives null when the argument is missing or is not an int, which
                // leads to the log branch below.
                int? acctid = e.Argument as int?;
                if (acctid != null)
                {
                    AuditLog_RecordAction.AddWrapper al = null;
                    Patient originalPat = getPatient(acctid.Value, out al);
                    if (originalPat == null)
                        return;
                    Patient newPT = NORMETOObject.MakeCopy<Patient>(originalPat, true, true);
                    StringBuilder sb = new StringBuilder();
                    sb.Append("update patients set ");
                    // Patients whose type is already 'm', 'u' or 'n' are left untouched. Any other
                    // type becomes 'u', and a CCD is requested.
                    if (originalPat.updateTypeHL7 != 'm' && originalPat.updateTypeHL7 != 'u' && originalPat.updateTypeHL7 != 'n')
                    {
                        newPT.updateTypeHL7 = 'u';
                        sb.Append("last_update_type_hl7=").Append('\'').Append('u').Append('\'');
                        sb.Append(", update_ccd_hl7=1"); // Generate a new CCD everytime an update is made
                        sb.Append(" where acctid=").Append(acctid);
                        int result = SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString());
                        if (result == 1)
                        {
                            if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(originalPat.acctid, null, "patients", 0, sb.ToString(), NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, originalPat, newPT);
                            normeto.opti.utilities.Logger.Write(normeto.opti.utilities.LoggingLevel.DEBUG, "Successfully updated patient " + acctid + " HL7 notifier");
                        }
                        else
                        {
                            normeto.opti.utilities.Logger.Write(normeto.opti.utilities.LoggingLevel.DEBUG, "Failed to update patient " + acctid + " HL7 notifier");
                        }
                    }
                }
                else
                {
                    normeto.opti.utilities.Logger.Write(normeto.opti.utilities.LoggingLevel.DEBUG, "Could not find patient " + acctid + " for updating HL7 notifier");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged at DEBUG level; nothing is rethrown to the worker.
                normeto.opti.utilities.Logger.Write(normeto.opti.utilities.LoggingLevel.DEBUG, "MySQL ERROR: Problem updating patient, " + ex.Message.ToString() + "HL7 notifier");
            }
        }

        /// <summary>
        /// With updateOnlyifNewer the where clause also needs the stored date to be null or
        /// earlier. An equal or later stored date matches 0 rows, giving false and no audit entry.
        /// </summary>
        public bool updatePatLastPaid(int acctid, DateTime? date, bool updateOnlyifNewer)
        {
            AuditLog_RecordAction.AddWrapper al = null;
            Patient originalPat = getPatient(acctid, out al);
            if (null == originalPat)
                return false;
            // The after-image is built before the write, but it is used only when exactly one row
            // changed.
            Patient newPT = NORMETOObject.MakeCopy<Patient>(originalPat, true, true);
            newPT.last_paid = date;
            string command = "update patients set last_paid=" + validateDate(date) + " where acctid=" + acctid;
            if (updateOnlyifNewer)
                command += " and (last_paid is null or last_paid<" + validateDate(date) + ")";
            int updated = SqlHandler.MainDatabaseHandler().runUpdate(command);
            if (AuditLog_Status.auditLogIsEnabled() && updated == 1) AuditLog_RecordAction.add(originalPat.acctid, null, "patients", 0, command, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, originalPat, newPT);
            return updated == 1;
        }

        /// <summary>
        /// Same guarded pattern as last_paid, applied to last_exam.
        /// </summary>
        public bool updatePatLastFullExam(int acctid, DateTime? date, bool updateOnlyifNewer)
        {
            AuditLog_RecordAction.AddWrapper al = null;
            Patient originalPat = getPatient(acctid, out al);
            if (null == originalPat)
                return false;
            Patient newPT = NORMETOObject.MakeCopy<Patient>(originalPat, true, true);
            newPT.last_exam = date;
            string command = "update patients set last_exam=" + validateDate(date) + " where acctid=" + acctid;
            if (updateOnlyifNewer)
                command += " and (last_exam is null or last_exam<" + validateDate(date) + ")";
            int updated = SqlHandler.MainDatabaseHandler().runUpdate(command);
            if (AuditLog_Status.auditLogIsEnabled() && updated == 1) AuditLog_RecordAction.add(originalPat.acctid, null, "patients", 0, command, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, originalPat, newPT);
            return updated == 1;
        }

        /// <summary>
        /// Same guarded pattern, applied to last_frame.
        /// </summary>
        public bool updatePatLastFrame(int acctid, DateTime? date, bool updateOnlyifNewer)
        {
            AuditLog_RecordAction.AddWrapper al = null;
            Patient originalPat = getPatient(acctid, out al);
            if (null == originalPat)
                return false;
            Patient newPT = NORMETOObject.MakeCopy<Patient>(originalPat, true, true);
            newPT.last_frame = date;
            string command = "update patients set last_frame=" + validateDate(date) + " where acctid=" + acctid;
            if (updateOnlyifNewer)
                command += " and (last_frame is null or last_frame<" + validateDate(date) + ")";
            int updated = SqlHandler.MainDatabaseHandler().runUpdate(command);
            if (AuditLog_Status.auditLogIsEnabled() && updated == 1) AuditLog_RecordAction.add(originalPat.acctid, null, "patients", 0, command, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, originalPat, newPT);
            return updated == 1;
        }

        /// <summary>
        /// Same guarded pattern, applied to last_cl.
        /// </summary>
        public bool updatePatLastCL(int acctid, DateTime? date, bool updateOnlyifNewer)
        {
            AuditLog_RecordAction.AddWrapper al = null;
            Patient originalPat = getPatient(acctid, out al);
            if (null == originalPat)
                return false;
            Patient newPT = NORMETOObject.MakeCopy<Patient>(originalPat, true, true);
            newPT.last_cl = date;
            string command = "update patients set last_cl=" + validateDate(date) + " where acctid=" + acctid;
            if (updateOnlyifNewer)
                command += " and (last_cl is null or last_cl<" + validateDate(date) + ")";
            int updated = SqlHandler.MainDatabaseHandler().runUpdate(command);
            if (AuditLog_Status.auditLogIsEnabled() && updated == 1) AuditLog_RecordAction.add(originalPat.acctid, null, "patients", 0, command, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, originalPat, newPT);
            return updated == 1;
        }

        /// <summary>
        /// Always overwrites last_modified_online_forms_history; there is no newer-than check.
        /// </summary>
        public bool updatePatLastOnlineFormsHistory(int acctid, DateTime? date)
        {
            AuditLog_RecordAction.AddWrapper al = null;
            Patient originalPat = getPatient(acctid, out al);
            if (null == originalPat)
                return false;
            Patient newPT = NORMETOObject.MakeCopy<Patient>(originalPat, true, true);
            newPT.last_cl = date;
            // The date goes through validateDate, like the other last-date columns.
            string command = "update patients set last_modified_online_forms_history=" + validateDate(date) + " where acctid=" + acctid;
            int updated = SqlHandler.MainDatabaseHandler().runUpdate(command);
            if (AuditLog_Status.auditLogIsEnabled() && updated == 1) AuditLog_RecordAction.add(originalPat.acctid, null, "patients", 0, command, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, originalPat, newPT);
            return updated == 1;
        }

        /// <summary>
        /// Overwrites both balances in one statement and audits the before and after values.
        /// </summary>
        public bool updatePatBalance(int acctid, long balance, long ins_balance, bool payment)
        {
            AuditLog_RecordAction.AddWrapper al = null;
            Patient originalPat = getPatient(acctid, out al);
            if (null == originalPat)
                return false;
            Patient newPT = NORMETOObject.MakeCopy<Patient>(originalPat, true, true);
            newPT.balance = balance;
            newPT.ins_balance = ins_balance;
            // The balances are long values appended as plain numbers.
            string command = new StringBuilder().Append("update patients set balance=").Append(balance).Append(",ins_balance=").Append(ins_balance)
                .Append(" where acctid=").Append(acctid).ToString();
            int updated = SqlHandler.MainDatabaseHandler().runUpdate(command);
            if (AuditLog_Status.auditLogIsEnabled() && updated == 1) AuditLog_RecordAction.add(originalPat.acctid, null, "patients", 0, command, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, originalPat, newPT);
            return updated == 1;
        }

        public bool updateFileDesc(int fid, int table, string text, File.splitTableType type)
        {
            // The table name comes from File.getInfoTable for the split type, and the row is
            // chosen by tbl and fid.
            string infoTable = File.getInfoTable(type);
            string command = new StringBuilder().Append("update " + infoTable + " set description=").Append(validateStr(text))
                .Append(" where tbl=").Append(table).Append(" and fid=").Append(fid).ToString();
            // A missing file returns false before anything is written.
            File originalFile = getFile(fid, table, type);
            if (originalFile == null)
                return false;
            File newF = NORMETOObject.MakeCopy<File>(originalFile, true, true);
            newF.description = text;
            AuditLog_RecordAction al = null;
            // The audit record is built before the update but added only when auditing is on and
            // at least one row changed.
            if (AuditLog_Status.auditLogIsEnabled())
                al = new AuditLog_RecordAction(originalFile.acctid, null, false, originalFile.fid, null, infoTable, 0, command, File.getFileInfoDataType(type), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, originalFile, newF);
            int up = SqlHandler.MainDatabaseHandler().runUpdate(command);
            if (AuditLog_Status.auditLogIsEnabled() && up != 0)
                AuditLog_RecordAction.add(al);
            // Any non-zero count is success, so several rows matching tbl and fid also return
            // true.
            return up != 0;
        }
    }
}
