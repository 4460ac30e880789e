/*
 * Writes single records for files, patients, reminders, reports, routing slips, appointments,
 * transactions, payments, web-link settings and uploaded files, building each SQL statement as
 * text and running it through SqlHandler.MainDatabaseHandler(). Most update methods follow one
 * order: build the query, read the current row, copy it and apply the new values, build an audit
 * record if the audit log is on, run the update, and add the record only if the update reported
 * changed rows. The static validate helpers at the end turn C# values into SQL literals (quoted
 * text or the word null), and every query here depends on them. Results come back as a bool from
 * the row count, or as the saved object for reports.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Schema;
using MySql.Data.MySqlClient;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Sets the filename column of one file-info row, found by table number and fid, and audits
        /// the change as an old/new File pair.
        /// </summary>
        public bool updateFileFilename(int fid, int table, string text, File.splitTableType type)
        {
            // The split type picks which info table holds the row; the same table name is written
            // into the audit record so the log points at the table that was changed.
            string infoTable = File.getInfoTable(type);
            // The query text is built before anything runs so the exact statement can be stored in
            // the audit record.
            StringBuilder query = new StringBuilder("update " + infoTable + " set filename=").Append(validateStr(text)).Append(" where tbl=").Append(table).Append(" and fid=").Append(fid);
            // The row is read before the update so the audit snapshot holds the values from before
            // the change. A missing row returns false without sending any update.
            File oldFile = getFile(fid, table, type);
            if (oldFile == null)
                return false;
            // The copy starts as the old state and gets only the changed field, so the audit pair
            // differs in just the filename.
            File newFile = NORMETOObject.MakeCopy<File>(oldFile, true, true);
            newFile.filename = text;
            AuditLog_RecordAction record = null;
            // The audit record is prepared before the update but added only when the update
            // changed at least one row, so failed updates leave no log entry.
            if (AuditLog_Status.auditLogIsEnabled())
                record = new AuditLog_RecordAction(oldFile.acctid, null, false, oldFile.fid, null, infoTable, 0, query.ToString(), File.getFileInfoDataType(type), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldFile, newFile);
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query.ToString());
            if (AuditLog_Status.auditLogIsEnabled() && i != 0)
                AuditLog_RecordAction.add(record);
            return i != 0;
        }

        /// <summary>
        /// Same flow as the filename update, for the date column. A null date, DateTime.MinValue,
        /// DateTime.MaxValue or a year above 9000 is written as SQL null by validateDate, while the
        /// audit copy keeps the date exactly as passed.
        /// </summary>
        public bool updateFileDate(int fid, int table, DateTime? date, File.splitTableType type)
        {
            string infoTable = File.getInfoTable(type);
            StringBuilder query = new StringBuilder("update " + infoTable + " set date=").Append(validateDate(date)).Append(" where tbl=").Append(table).Append(" and fid=").Append(fid);
            File oldFile = getFile(fid, table, type);
            if (oldFile == null)
                return false;
            File newFile = NORMETOObject.MakeCopy<File>(oldFile, true, true);
            newFile.date = date;
            AuditLog_RecordAction record = null;
            if (AuditLog_Status.auditLogIsEnabled())
                record = new AuditLog_RecordAction(oldFile.acctid, null, false, oldFile.fid, null, infoTable, 0, query.ToString(), File.getFileInfoDataType(type), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldFile, newFile);
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query.ToString());
            if (AuditLog_Status.auditLogIsEnabled() && i != 0)
                AuditLog_RecordAction.add(record);
            return i != 0;
        }

        /// <summary>
        /// Same flow, for the storelocation column. The integer is appended as it is, without
        /// quoting, and the audit copy stores it in storeLocationOnly.
        /// </summary>
        public bool updateFileStoreLoc(int fid, int table, int storeloc, File.splitTableType type)
        {
            string infoTable = File.getInfoTable(type);
            StringBuilder query = new StringBuilder("update " + infoTable + " set storelocation=").Append(storeloc).Append(" where tbl=").Append(table).Append(" and fid=").Append(fid);
            File oldFile = getFile(fid, table, type);
            if (oldFile == null)
                return false;
            File newFile = NORMETOObject.MakeCopy<File>(oldFile, true, true);
            newFile.storeLocationOnly = storeloc;
            AuditLog_RecordAction record = null;
            if (AuditLog_Status.auditLogIsEnabled())
                record = new AuditLog_RecordAction(oldFile.acctid, null, false, oldFile.fid, null, infoTable, 0, query.ToString(), File.getFileInfoDataType(type), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldFile, newFile);
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query.ToString());
            if (AuditLog_Status.auditLogIsEnabled() && i != 0)
                AuditLog_RecordAction.add(record);
            return i != 0;
        }

        /// <summary>
        /// Same flow, for the file_type column, which maps to the File.type property in the audit
        /// copy.
        /// </summary>
        public bool updateFileType(int fid, int table, string text, File.splitTableType type)
        {
            string infoTable = File.getInfoTable(type);
            StringBuilder query = new StringBuilder("update " + infoTable + " set file_type=").Append(validateStr(text)).Append(" where tbl=").Append(table).Append(" and fid=").Append(fid);
            File oldFile = getFile(fid, table, type);
            if (oldFile == null)
                return false;
            File newFile = NORMETOObject.MakeCopy<File>(oldFile, true, true);
            newFile.type = text;
            AuditLog_RecordAction record = null;
            if (AuditLog_Status.auditLogIsEnabled())
                record = new AuditLog_RecordAction(oldFile.acctid, null, false, oldFile.fid, null, infoTable, 0, query.ToString(), File.getFileInfoDataType(type), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldFile, newFile);
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query.ToString());
            if (AuditLog_Status.auditLogIsEnabled() && i != 0)
                AuditLog_RecordAction.add(record);
            return i != 0;
        }

        /// <summary>
        /// Replaces the binary content of one file in its data table and audits that an update
        /// happened, without logging the bytes themselves.
        /// </summary>
        public bool updateFileData(File f, File.splitTableType type)
        {
            string infoTable = File.getDataTable(type);
            // The data table name gets the table number appended only when it is positive. For
            // example, table 3 targets the data table name followed by "3", and table 0 targets
            // the bare name.
            string tbl = string.Empty;
            if (f.table > 0)
                tbl = f.table.ToString();
            // The data is not written into the SQL text; the ? placeholder is filled with f.data
            // by runSaveFile.
            StringBuilder fileSaveQuery = new StringBuilder("update ").Append(infoTable + tbl).Append(" set data=? where fid=").Append(f.fid);
            File newFile = f.MakeCopy<File>();
            // The blob is cleared on the copy so the audit FileData does not carry the file bytes.
            // The same FileData object is passed as both old and new value.
            newFile.data = null;
            FileData fileData = new FileData(newFile, newFile.fid);
            AuditLog_RecordAction record = null;
            if (AuditLog_Status.auditLogIsEnabled())
                record = new AuditLog_RecordAction(newFile.acctid, null, false, newFile.fid, null, infoTable, newFile.table, fileSaveQuery.ToString(), File.getFileDataDataType(type), NORMETOAdmin.DataViewType.File, NORMETOAdmin.DataActionType.Update, false, null, fileData, fileData);
            // Success here means exactly one row changed, which is stricter than the info-column
            // updates that accept any nonzero count.
            int i = SqlHandler.MainDatabaseHandler().runSaveFile(fileSaveQuery.ToString(), f.data);
            if (AuditLog_Status.auditLogIsEnabled() && i == 1)
                AuditLog_RecordAction.add(record);
            return i == 1;
        }

        /// <summary>
        /// Loads one file-info row by fid and table number, or returns null when no row matches or
        /// the query gives no reader. The data blob is not read.
        /// </summary>
        public File getFile(int fid, int table, File.splitTableType type)
        {
            File file = null;
            string infoTable = File.getInfoTable(type);
            DatabaseReader temp = SqlHandler.MainDatabaseHandler().runQuery("select fid, tbl, acctid, misc, filename, description, date, file_type, storelocation, location from " + infoTable + " where fid=" + fid + " and tbl=" + table);
            if (temp != null && temp.Read())
            {
                file = new File();
                file.fid = temp.GetInt32(0, null);
                file.table = temp.GetInt32(1, null);
                file.acctid = temp.GetInt32(2, null);
                // The misc column is read as a 32-bit integer for patient files and as a 16-bit
                // integer for every other split type.
                if (type.Equals(File.splitTableType.patFile))
                    file.misc = temp.GetInt32(3, null);
                else
                    file.misc = temp.GetInt16(3, null);
                file.filename = temp.GetString(4, null);
                file.description = temp.GetString(5, null);
                // getDate reads column 6 through this class's own helper rather than a reader
                // method.
                file.date = getDate(temp, 6, null);
                file.type = temp.GetString(7, null);
                file.storeLocationOnly = temp.GetInt16(8, null);
                file.filePath = temp.GetString(9, null);
            }
            // The reader is closed whether or not a row was found.
            DatabaseReader.close(temp);
            return file;
        }

        /// <summary>
        /// Writes a patient's demographic fields from the passed object and audits the change under
        /// the Demographics sub-type. Any exception is swallowed and reported as false.
        /// </summary>
        public bool updatePatWS(Patient pat)
        {
            // One timestamp is taken up front so the database columns and the audit copy record
            // the same time.
            DateTime updateTime = NORMETOClock.getNow();
            try
            {
                StringBuilder update = new StringBuilder();
                update.Append("update patients set ");
                update.Append("family_id=" + pat.family_id + ",");
                update.Append("patient_last_name=" + validateStr(pat.patient_last_name) + ",");
                update.Append("patient_first_name=" + validateStr(pat.patient_first_name) + ",");
                update.Append("patient_middle_name=" + validateStr(pat.patient_middle_name) + ",");
                update.Append("patient_address1=" + validateStr(pat.patient_address1) + ",");
                update.Append("patient_address2=" + validateStr(pat.patient_address2) + ",");
                update.Append("patient_city=" + validateStr(pat.patient_city) + ",");
                update.Append("patient_state=" + validateStr(pat.patient_state) + ",");
                update.Append("patient_zip=" + validateStr(pat.patient_zip) + ",");
                update.Append("patient_sex=" + validateStr(pat.patient_sex) + ",");
                update.Append("patient_suffix=" + validateStr(pat.patient_suffix) + ",");
                update.Append("patient_title=" + validateStr(pat.patient_title) + ",");
                update.Append("patient_home_phone=" + validateStr(pat.patient_home_phone) + ",");
                update.Append("patient_work_phone=" + validateStr(pat.patient_work_phone) + ",");
                update.Append("patient_nickname=" + validateStr(pat.patient_nickname) + ",");
                update.Append("ssn=" + validateStr(pat.ssn) + ",");
                update.Append("birthday=" + validateDate(pat.birthday) + ",");
                update.Append("xml=" + validateStr(pat.xml) + ",");
                update.Append("recall_type=" + pat.recall_type + ",");
                update.Append("eppointid=" + pat.eppointid + ",");
                // When pat.updated is set, the two timestamp columns follow the last comma.
                // Otherwise the trailing comma left by eppointid is removed so the SET list stays
                // valid.
                if (pat.updated)
                    update.Append("last_update=" + validateDateTime(updateTime) + ", ws_updated=" + validateDateTime(updateTime));
                else
                    update.Remove(update.Length - 1, 1);
                // The WHERE clause uses getAcctid(), while the old-patient lookup and the audit
                // entry use the acctid field.
                update.Append(" where acctid=" + pat.getAcctid());
                AuditLog_RecordAction.AddWrapper recordAdd = null;
                // The stored patient is read before the update so the audit pair compares the
                // previous values with the submitted ones.
                Patient oldPat = NORMETOAdmin.Admin.getPatient(pat.acctid, out recordAdd);
                // Only the fields written by the query are copied onto newPat, so the audit
                // difference matches the SQL.
                Patient newPat = NORMETOObject.MakeCopy<Patient>(oldPat, true, true);
                newPat.family_id = pat.family_id;
                newPat.patient_last_name = pat.patient_last_name;
                newPat.patient_first_name = pat.patient_first_name;
                newPat.patient_middle_name = pat.patient_middle_name;
                newPat.patient_address1 = pat.patient_address1;
                newPat.patient_address2 = pat.patient_address2;
                newPat.patient_city = pat.patient_city;
                newPat.patient_state = pat.patient_state;
                newPat.patient_zip = pat.patient_zip;
                newPat.patient_sex = pat.patient_sex;
                newPat.patient_suffix = pat.patient_suffix;
                newPat.patient_title = pat.patient_title;
                newPat.patient_home_phone = pat.patient_home_phone;
                newPat.patient_work_phone = pat.patient_work_phone;
                newPat.patient_nickname = pat.patient_nickname;
                newPat.ssn = pat.ssn;
                newPat.birthday = pat.birthday;
                newPat.xml = pat.xml;
                newPat.recall_type = pat.recall_type;
                newPat.eppointid = pat.eppointid;
                if (pat.updated)
                {
                    newPat.lastModifiedDateTime = updateTime;
                    newPat.wsLastUpdateDateTime = updateTime;
                }
                int i = SqlHandler.MainDatabaseHandler().runUpdate(update.ToString());
                if (AuditLog_Status.auditLogIsEnabled() && i == 1)
                    AuditLog_RecordAction.add<Patient>(pat.acctid, null, "patients", 0, update.ToString(), NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }), NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, oldPat, newPat);
                // True only when exactly one row changed. An exception from the lookup, the update
                // or the audit call lands in the catch and returns false.
                return i == 1;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Rewrites a reminder by remid and, when auditing is on, logs the row as it was before the
        /// update against the passed Reminder.
        /// </summary>
        public bool updateRem(Reminder rem)
        {
            try
            {
                // last_modified is set by the database with now(), so the passed Reminder object
                // does not receive that time.
                string query = new StringBuilder("update reminders set day=").Append(validateDate(rem.day)).Append(", text=").Append(validateStr(rem.text)).Append(", ").
                    Append("signoff =").Append(validateTime(rem.signoff)).Append(", soempid=").Append(rem.soempid).Append(", reminders_due_date=").Append(validateDateTime(rem.duedate)).Append(",recid=").Append(rem.recid).Append(",rem_xml=").Append(validateStr(rem.writeXML())).Append(",acctid=").Append(rem.acctid).Append(",locid=").Append(rem.locid).Append(",last_modified=now() where remid=").Append(rem.remid).ToString();
                AuditLog_RecordAction record = null;
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    // The old row is read only when auditing is on, which saves a query when
                    // logging is off.
                    DatabaseReader r = SqlHandler.MainDatabaseHandler().runQuery("select remid, day, text, signoff, soempid, reminders_due_date, recid, acctid, locid, rem_xml, createdt, last_modified, empid, msg_datetime from reminders where remid=" + rem.remid);
                    if (r != null && r.Read())
                    {
                        // The constructor takes empid (column 12) before rem_xml (column 9), so
                        // the argument order does not follow the SELECT order. Change both
                        // together.
                        Reminder oldRem = new Reminder(r.GetInt32(0, null), getDate(r, 1, null), getString(r, 2, null), r.getTime(3, null), r.GetInt32(4, null), getDate(r, 5, null), r.GetInt32(6, null), r.GetInt32(7, null), r.GetInt32(8, null), r.GetInt32(12, null), getString(r, 9, null), getDate(r, 10, null), getDate(r, 11, null), getDate(r, 13, null));
                        record = new AuditLog_RecordAction(rem.acctid, null, false, rem.remid, null, "reminders", 0, query.ToString(), NORMETOAdmin.DataType.Reminder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldRem, rem);
                    }
                    DatabaseReader.close(r);
                }
                int i = SqlHandler.MainDatabaseHandler().runUpdate(query);
                // If the old row was not found, record stays null and nothing is logged even
                // though the update may succeed.
                if (AuditLog_Status.auditLogIsEnabled() && i == 1 && record != null)
                    AuditLog_RecordAction.add(record);
                return i == 1;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Saves a report. A repid of 0 means the report is new and is inserted; any other value
        /// updates that report's name and xml.
        /// </summary>
        public Report updateReport(Report r)
        {
            if (r.repid == 0)
            {
                // Returns null if the insert does not add exactly one row.
                string query = new StringBuilder("insert into reports (name,xml) values (").Append(validateStr(r.Name)).Append(',').
                    Append(validateStr(r.xml)).Append(')').ToString();
                if (SqlHandler.MainDatabaseHandler().runUpdate(query) != 1)
                    return null;
                else
                {
                    // The new id is recovered by matching name and xml and taking the highest
                    // repid. If identical reports exist, the most recently numbered one is taken.
                    string q2 = new StringBuilder("select max(repid) from reports where name=").Append(validateStr(r.Name)).
                        Append(" and xml=").Append(validateStr(r.xml)).ToString();
                    DatabaseReader r1 = SqlHandler.MainDatabaseHandler().runQuery(q2);
                    if (r1 == null || !r1.Read())
                    {
                        DatabaseReader.close(r1);
                        return null;
                    }
                    // The recovered id is written onto the passed object, which is returned, so
                    // the caller's Report now carries its new repid.
                    r.repid = r1.GetInt32(0, null);
                    r1.Close();
                    return r;
                }
            }
            else
            {
                // In the update branch the row count is not checked; r is returned even if no row
                // matched.
                string query = new StringBuilder("update reports set xml=").Append(validateStr(r.xml)).Append(",name=").Append(validateStr(r.Name)).Append(" where repid=").Append(r.repid).ToString();
                SqlHandler.MainDatabaseHandler().runUpdate(query);
                return r;
            }
        }

        /// <summary>
        /// Saves a routing slip by account and slip id and audits it with the billing and diagnosis
        /// code sub-types.
        /// </summary>
        public bool updateRslip(Rslip rs)
        {
            // The time part of Day is dropped before saving. Day must hold a value, because .Value
            // on an empty nullable throws.
            rs.Day = rs.Day.Value.Date;
            // The escaped, trimmed notes without quotes are stored back onto the passed object, so
            // the caller's Rslip is changed by this call.
            rs.notes = validateStr(rs.notes, true);
            string query = new StringBuilder("update rslip set bill_codes=").Append(validateStr(rs.bill_codes)).Append(",diag_codes=").Append(validateStr(rs.diag_codes)).Append(",notes=").Append(validateStr(rs.notes)).Append(",open=").Append(getBool(rs.active)).Append(",invoiceid=").Append(rs.invoiceid).Append(",day=").Append(validateDate(rs.Day)).Append(",empid=").Append(rs.empid).Append(",optiid=").Append(rs.optiid).Append(" where acctid=").Append(rs.acctid).Append(" and rslipid=").Append(rs.rslip).ToString();
            AuditLog_RecordAction record = null;
            // The old row is read whatever the audit state is; the record is built only when
            // auditing is on.
            DatabaseReader rd = SqlHandler.MainDatabaseHandler().runQuery("select acctid, rslipid, day, open, bill_codes, diag_codes, notes, invoiceid, empid, optiid from rslip where acctid=" + rs.acctid + " and rslipid=" + rs.rslip);
            if (rd != null && rd.Read())
            {
                // The open column is read as a 16-bit integer and counts as active only when it
                // equals 1.
                Rslip oldRslip = new Rslip(rd.GetInt32(0, null), rd.GetInt32(1, null), getDate(rd, 2, null), rd.GetInt16(3, null) == 1, getString(rd, 4, null), getString(rd, 5, null), getString(rd, 6, null), rd.GetInt32(7, null), rd.GetInt32(8, null), rd.GetInt32(9, null));
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    record = new AuditLog_RecordAction(rs.acctid, null, false, rs.rslip, null, "rslip", 0, query.ToString(), NORMETOAdmin.DataType.RoutingSlip, NORMETOAdmin.DataViewType.RoutingSlip, NORMETOAdmin.DataActionType.Update, false, null, oldRslip, rs);
                    // Marks the audit entry as covering both code lists, matching the bill_codes
                    // and diag_codes columns in the query.
                    record.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.BillingCodes, NORMETOAdmin.SubDataType.DiagnosisCodes });
                }
            }
            DatabaseReader.close(rd);
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query);
            if (i == 1)
            {
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(record);
            }
            return i == 1;
        }

        /// <summary>
        /// Sets an appointment's eppointid and ws_updated time and audits the externalid change.
        /// </summary>
        public bool updateScheduleExternalID(int schedid, int eppointid, DateTime n)
        {
            string query = new StringBuilder("update appts set eppointid=").Append(eppointid).Append(", ws_updated=").Append(validateDateTime(n)).Append(" where schedid=").Append(schedid).ToString();
            // The appointment is loaded before the update so the audit holds its earlier
            // externalid.
            Schedule oldSched = NORMETOAdmin.Admin.getSched(schedid);
            Schedule sched = NORMETOObject.MakeCopy<Schedule>(oldSched, true, true);
            sched.externalid = eppointid;
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query);
            if (AuditLog_Status.auditLogIsEnabled() && i == 1)
            {
                int acctid = 0;
                // The account id is looked up only after a successful update with auditing on, and
                // stays 0 if the appointment row is not found.
                DatabaseReader rd = SqlHandler.MainDatabaseHandler().runQuery("select acctid from appts where schedid=" + schedid);
                if (rd != null && rd.Read())
                    acctid = rd.GetInt32(0, null);
                DatabaseReader.close(rd);
                AuditLog_RecordAction.add<Schedule>(acctid, schedid, "appts", 0, query, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, oldSched, sched);
            }
            return i == 1;
        }

        /// <summary>
        /// Sets a patient's eppointid and stamps ws_updated with the current time. The patient is
        /// read and copied for the audit only after exactly one row changed and auditing is on.
        /// </summary>
        public bool updatePatientEppointId(int acctid, int eppointid)
        {
            DateTime updateTime = NORMETOClock.getNow();
            AuditLog_RecordAction.AddWrapper recordAdd = null;
            string query = new StringBuilder("update patients set eppointid=").Append(eppointid).Append(", ws_updated=").
                Append(validateDateTime(updateTime)).Append(" where acctid=").Append(acctid).ToString();
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query);
            if (AuditLog_Status.auditLogIsEnabled() && i == 1)
            {
                Patient oldPat = NORMETOAdmin.Admin.getPatient(acctid, out recordAdd);
                Patient newPat = NORMETOObject.MakeCopy<Patient>(oldPat, true, true);
                newPat.eppointid = eppointid;
                // The audit copy records the update time as lastModifiedDateTime, with the new
                // eppointid.
                newPat.lastModifiedDateTime = updateTime;
                AuditLog_RecordAction.add<Patient>(acctid, null, "patients", 0, query, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, oldPat, newPat);
            }
            return i == 1;
        }

        /// <summary>
        /// Rewrites one transaction line, keyed by both transid and invoiceid, and audits it
        /// against the stored row.
        /// </summary>
        public bool updateTrans(Trans t)
        {
            string query = new StringBuilder("update trans_data set type=").Append(t.type).Append(",pat_bal=").Append(t.pat_bal).
                Append(",ins_bal=").Append(t.ins_bal).Append(",insid=").Append(t.insid).Append(",optiid=").Append(t.optiid).
                Append(",xml=").Append(validateStr(t.xml)).Append(",bc=").Append(validateStr(t.bc)).Append(" where transid=").Append(t.transid).Append(" and invoiceid=").Append(t.invoiceid).ToString();
            AuditLog_RecordAction record = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                int acctid = 0;
                // Transactions carry no account id, so it is taken from the owning invoice and
                // stays 0 if the invoice is not found.
                DatabaseReader acctidReader = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + t.invoiceid);
                if (acctidReader != null && acctidReader.Read())
                    acctid = acctidReader.GetInt32(0, null);
                DatabaseReader.close(acctidReader);
                DatabaseReader oldIDReader = SqlHandler.MainDatabaseHandler().runQuery("select transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml, type from trans_data where transid=" + t.transid + " and invoiceid=" + t.invoiceid);
                if (oldIDReader != null && oldIDReader.Read())
                {
                    // The balances are read as 64-bit integers, while the ids and type are read as
                    // 32-bit integers.
                    Trans oldTrans = new Trans(oldIDReader.GetInt32(0, null), oldIDReader.GetInt32(1, null), oldIDReader.GetInt64(2, null), oldIDReader.GetInt64(3, null), oldIDReader.GetInt32(4, null), oldIDReader.GetString(5, null), oldIDReader.GetInt32(6, null), oldIDReader.GetString(7, null), oldIDReader.GetInt32(8, null));
                    record = new AuditLog_RecordAction(acctid, null, false, oldTrans.transid, null, "trans_data", 0, query.ToString(), NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldTrans, t);
                    // The row key has two parts, so the invoice id goes into dataId2 next to
                    // transid.
                    record.dataId2 = t.invoiceid;
                }
                DatabaseReader.close(oldIDReader);
            }
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query);
            if (AuditLog_Status.auditLogIsEnabled() && i == 1 && record != null)
                AuditLog_RecordAction.add(record);
            return i == 1;
        }

        /// <summary>
        /// Same flow as updateTrans, for a payment row in trans_pay, adding day, locid and
        /// cashierid.
        /// </summary>
        public bool updateTransP(TransP p)
        {
            string query = new StringBuilder("update trans_pay set insid=").Append(p.insid).Append(", day=").Append(validateDate(p.day)).Append(", pat_bal=").Append(p.pat_bal).
                Append(", ins_bal=").Append(p.ins_bal).Append(", type=").Append(p.type).Append(", xml=").Append(validateStr(p.xml)).Append(", locid=").Append(p.locid).Append(", cashierid=").Append(p.cashierid).
                Append(" where transid=").Append(p.transid).Append(" and invoiceid=").Append(p.invoiceid).ToString();
            AuditLog_RecordAction record = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                int acctid = 0;
                DatabaseReader acctidReader = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + p.invoiceid);
                if (acctidReader != null && acctidReader.Read())
                    acctid = acctidReader.GetInt32(0, null);
                DatabaseReader.close(acctidReader);
                DatabaseReader oldIDReader = SqlHandler.MainDatabaseHandler().runQuery("select transid, day, invoiceid, pat_bal, ins_bal, insid, type, xml, locid, cashierid from trans_pay where transid=" + p.transid + " and invoiceid=" + p.invoiceid);
                if (oldIDReader != null && oldIDReader.Read())
                {
                    // The day is read through getDate, and the balances as 64-bit integers, in
                    // SELECT order.
                    TransP oldTransP = new TransP(oldIDReader.GetInt32(0, null), getDate(oldIDReader, 1, null), oldIDReader.GetInt32(2, null), oldIDReader.GetInt64(3, null), oldIDReader.GetInt64(4, null), oldIDReader.GetInt32(5, null), oldIDReader.GetInt32(6, null), oldIDReader.GetString(7, null), oldIDReader.GetInt32(8, null), oldIDReader.GetInt32(9, null));
                    record = new AuditLog_RecordAction(acctid, null, false, oldTransP.transid, null, "trans_pay", 0, query.ToString(), NORMETOAdmin.DataType.TransactionPayment, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldTransP, p);
                    record.dataId2 = p.invoiceid;
                }
                DatabaseReader.close(oldIDReader);
            }
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query);
            if (AuditLog_Status.auditLogIsEnabled() && i == 1 && record != null)
                AuditLog_RecordAction.add(record);
            return i == 1;
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so every row of eppointment gets the same xml. It
        /// returns true if any row changed.
        /// </summary>
        public bool updateWebLink(webLink wl)
        {
            string query = new StringBuilder("update eppointment set xml=").Append(validateStr(wl.getXML())).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(query) > 0;
        }

        /// <summary>
        /// Sets last_updated on every row of eppointment, also without a WHERE clause.
        /// </summary>
        public bool updateWebLinkLU(DateTime time)
        {
            string query = new StringBuilder("update eppointment set last_updated=").Append(validateDateTime(time)).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(query) > 0;
        }

        /// <summary>
        /// Inserts a named file with its bytes bound to the ? placeholder. True only when one row
        /// is added.
        /// </summary>
        public bool uploadInsightFile(String filename, byte[] bytes)
        {
            return SqlHandler.MainDatabaseHandler().runSaveFile(new StringBuilder("insert into insight_files (name,data) values (").Append(validateStr(filename)).Append(",?)").ToString(), bytes) == 1;
        }

        /// <summary>
        /// Writes system file bytes as an update first; if that does not change exactly one row, it
        /// tries an insert with the same fid.
        /// </summary>
        public bool uploadSysFile(int fid, byte[] bytes)
        {
            if (SqlHandler.MainDatabaseHandler().runSaveFile("update sys_files set data=? where fid=" + fid, bytes) == 1)
                return true;
            return SqlHandler.MainDatabaseHandler().runSaveFile("insert into sys_files (fid,data) values (" + fid + ",?)", bytes) == 1;
        }

        //different Functions
        public static String validateBool(bool value)
        {
            // Booleans become the unquoted literals 1 and 0.
            return (value ? "1" : "0");
        }
        /// <summary>
        /// Writes a date as a quoted yyyy-MM-dd literal with the time dropped. DateTime.MinValue,
        /// DateTime.MaxValue and any year above 9000 become the unquoted word null.
        /// </summary>
        public static String validateDate(DateTime date)
        {
            if (date.Equals(DateTime.MinValue) || date.Equals(DateTime.MaxValue) || date.Year > 9000)
                return "null";
            return new StringBuilder().Append('\'').Append(date.ToString("yyyy-MM-dd")).Append('\'').ToString();
        }
        /// <summary>
        /// Nullable form of validateDate, with the same rules and null also mapped to null.
        /// </summary>
        public static String validateDate(DateTime? date)
        {
            if (date == null)
                return "null";
            if (date.Equals(DateTime.MinValue) || date.Equals(DateTime.MaxValue) || date.Value.Year > 9000)
                return "null";
            return new StringBuilder().Append('\'').Append(date.Value.ToString("yyyy-MM-dd")).Append('\'').ToString();
        }

        /// <summary>
        /// Writes only the time of day as a quoted HH:mm:ss literal. Only null maps to null here;
        /// DateTime.MinValue is formatted as midnight.
        /// </summary>
        public static String validateTime(DateTime? date)
        {
            if (date == null)
                return "null";
            return new StringBuilder().Append('\'').Append(((DateTime)date).ToString("HH:mm:ss")).Append('\'').ToString();
        }
        /// <summary>
        /// Writes date and time as a quoted yyyy-MM-dd HH:mm:ss literal. Only DateTime.MinValue
        /// maps to null; DateTime.MaxValue and far-future years are written out, unlike
        /// validateDate.
        /// </summary>
        public static String validateDateTime(DateTime date)
        {
            if (date.Equals(DateTime.MinValue))
                return "null";
            return new StringBuilder().Append('\'').Append(date.ToString("yyyy-MM-dd HH:mm:ss")).Append('\'').ToString();
        }
        /// <summary>
        /// Only null maps to null here; any present value, DateTime.MinValue included, is
        /// formatted.
        /// </summary>
        public static String validateDateTime(DateTime? date)
        {
            if (date == null)
                return "null";
            return new StringBuilder().Append('\'').Append(date.Value.ToString("yyyy-MM-dd HH:mm:ss")).Append('\'').ToString();
        }
        /// <summary>
        /// Quotes a single character. A single quote, backslash or forward slash gets a backslash
        /// in front, so a single quote becomes a backslash and quote inside quotes, and the null
        /// character becomes a quoted space.
        /// </summary>
        public String validateStr(char test)
        {
            if (test == '\'' || test == '\\' || test == '/')
                return new StringBuilder().Append('\'').Append('\\').Append(test).Append('\'').ToString();
            else if ('\0'.Equals(test))
                return "' '";
            return new StringBuilder().Append('\'').Append(test).Append('\'').ToString();
        }
        /// <summary>
        /// Default form: escaped, trimmed, quoted, with no wildcards.
        /// </summary>
        public static String validateStr(String test) { return validateStr(test, false, false); }
        /// <summary>
        /// Used by Route Slip. Escapes the string and optionally leaves out the surrounding quotes.
        /// </summary>
        public static string validateStr(String test, bool dontAddQuotes)
        {
            // Escapes and trims but returns the text without surrounding quotes when dontAddQuotes
            // is true.
            return validateStr(test, false, false, true, dontAddQuotes);
        }
        /// <summary>
        /// The percentage flags add % at the front or back for LIKE patterns, with trimming left
        /// on.
        /// </summary>
        public static string validateStr(String test, bool addPercentageBack, bool addPercentageFront)
        {
            return validateStr(test, addPercentageBack, addPercentageFront, true);
        }
        public static String validateStr(String test, bool addPercentageBack, bool addPercentageFront, bool trim)
        {
            return validateStr(test, addPercentageBack, addPercentageFront, trim, false);
        }
        /// <summary>
        /// Core text-to-literal conversion that every other validateStr overload calls. A null
        /// string becomes the unquoted word null.
        /// </summary>
        public static String validateStr(String test, bool addPercentageBack, bool addPercentageFront, bool trim, bool dontAddQuotes)
        {
            if (test == null) return "null";
            // Backslash, straight single quote and both curly single quotes each get a backslash
            // in front.
            char[] chars = new char[] { '\\', '\'', '’', '‘' };
            // The backslash is handled first, so the backslashes added for quotes afterwards are
            // not doubled again. For example, O'Brien becomes O\'Brien, and a\ becomes a\\.
            for (int i = 0; i < chars.Length; i++)
            {
                if (test.IndexOf(chars[i]) != -1)
                {
                    test = test.Replace(chars[i].ToString(), "\\" + chars[i]);
                }
            }
            // Trimming happens after escaping, so surrounding spaces are removed but escaped
            // characters stay.
            if (trim)
                test = test.Trim();
            StringBuilder sb = new StringBuilder(test);
            // Wildcards are added inside the quotes. For example, "ab" with both flags gives
            // '%ab%'.
            if (addPercentageFront)
                sb.Insert(0, '%');
            if (addPercentageBack)
                sb.Append('%');
            if (!dontAddQuotes)
                sb.Insert(0, '\'').Append('\'');
            return sb.ToString();
        }
        /// <summary>
        /// Non-nullable form of validateTime. DateTime.MinValue and DateTime.MaxValue become null;
        /// any other value becomes a quoted HH:mm:ss literal.
        /// </summary>
        public static String validateTime(DateTime time)
        {
            if (time == DateTime.MinValue || time == DateTime.MaxValue)
                return "null";
            return new StringBuilder().Append('\'').Append(time.ToString("HH:mm:ss")).Append('\'').ToString();
        }
        /// <summary>
        /// Replaces the xml stored for one fid in visionweb. True only when exactly one row
        /// changed.
        /// </summary>
        public bool writeVWData(int fid, String data)
        {
            string query = new StringBuilder("update visionweb set xml=").Append(validateStr(data)).Append(" where fid=").Append(fid).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(query) == 1;
        }
    }
}
