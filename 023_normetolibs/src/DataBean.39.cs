/*
 * Reads and writes MySQL tables through SqlHandler.MainDatabaseHandler(), building each statement
 * as a string with text and dates passed through validateStr and validateDate. Most read methods
 * share one pattern: build the SQL, create an audit wrapper with AuditLog_RecordAction.add when
 * AuditLog_Status reports the log enabled, run the query, then hand the wrapper back through an
 * out parameter only when data came back. Write methods call runUpdate and count exactly one
 * affected row as success, adding an audit entry only then. The tables covered are reminder logs,
 * locations, tablet info, prescription notes, patient and payment queries, updater files and HIPAA
 * disclosures.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using static normeto.libs.NORMETOAdmin;
using System.IO;
using System.Xml.Serialization;

using System.Windows.Forms;
using MySql.Data.MySqlClient;
using normeto.opti.utilities;
using Google.Authenticator;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Inserts one reminder log row stamped with the database's now() for both day and time,
        /// then, if auditing is on, reads the row back to build the ReminderLog that the audit
        /// entry records as the inserted value.
        /// </summary>
        public bool addRemLog(int remid, int acctid, int type, string notes, int empid)
        {
            string sql = new StringBuilder().Append("insert into rem_log (remid,acctid,day,dtime,type,notes,empid) values (")
                .Append(remid).Append(',')
                .Append(acctid).Append(",now(),now(),")
                .Append(type).Append(',')
                .Append(validateStr(notes)).Append(',')
                .Append(empid)
                .Append(')').ToString();

            // The follow-up read and the audit entry depend on this count being exactly 1; any
            // other count skips auditing and the method returns false.
            int rowsUpdated = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (AuditLog_Status.auditLogIsEnabled() && rowsUpdated == 1)
            {
                ReminderLog curLog = null;

                // The highest logid for this account and reminder is taken as the id of the row
                // just inserted, because the insert returns no key.
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(
                    "select max(logid),day,dtime from rem_log where acctid=" + acctid.ToString()
                    + " and remid=" + remid.ToString()
                    + " group by acctid,remid");
                if (dr != null && dr.Read())
                {
                    curLog = new ReminderLog(remid, acctid, dr.GetInt32(0), getDate(dr, 1), dr.getTime(2), type, notes, empid);
                    DatabaseReader.close(dr);
                }
                else
                {
                    DatabaseReader.close(dr);
                    // Returns false here even though the insert itself succeeded, because the
                    // audit entry cannot be built without the new row's id.
                    return false;
                }

                AuditLog_RecordAction.add<ReminderLog>(curLog.acctid, curLog.logid, "rem_log", 0, sql, DataType.ReminderLog, DataViewType.None, DataActionType.Insert, null, curLog);
            }
            return rowsUpdated == 1;
        }

        /// <summary>
        /// Returns the log entries for one reminder, oldest first by day then time; row mapping is
        /// left to getFrameLog.
        /// </summary>
        public Frame_Log[] getRemLog(int fpid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Stays null unless auditing is on and at least one non-null entry came back, so
            // callers record the access only when data was actually read.
            alAddWrap = null;

            string sql = new StringBuilder("select remid,acctid,day,dtime,type,notes,empid,logid from rem_log where remid=")
                .Append(fpid).Append(" order by day,dtime").ToString();

            AuditLog_RecordAction.AddWrapper alAdd = null;
            if (AuditLog_Status.auditLogIsEnabled())
                alAdd = AuditLog_RecordAction.add(0, true, null, "rem_log", 0, DataType.ReminderLog, sql, DataActionType.Query);

            Frame_Log[] toReturn = getFrameLog(sql);
            if (AuditLog_Status.auditLogIsEnabled() && NORMETOArray.NotNullOrEmpty(toReturn) && toReturn[0] != null)
                alAddWrap = alAdd;

            return toReturn;
        }

        /// <summary>
        /// Same query as the single-id overload, widened to several reminders and limited to the
        /// given log types.
        /// </summary>
        public Frame_Log[] getRemLog(int[] fpids, Reminder.LogType[] ltypes, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            StringBuilder sql = new StringBuilder(
                "select remid,acctid,day,dtime,type,notes,empid,logid from rem_log where");

            // Builds a comma-separated IN list; for fpids {3,7} this appends " remid in (3,7)". An
            // empty array would give "()".
            sql.Append(" remid in (");
            for (int pItr = 0; pItr < fpids.Length; pItr++)
            {
                if (pItr != 0)
                    sql.Append(',');
                sql.Append(fpids[pItr]);
            }
            sql.Append(')');

            sql.Append(" and type in (");
            for (int lItr = 0; lItr < ltypes.Length; lItr++)
            {
                if (lItr != 0)
                    sql.Append(',');
                // Log types are written as their integer enum values, which is what the type
                // column holds.
                sql.Append((int)ltypes[lItr]);
            }
            sql.Append(')');

            sql.Append(" order by day,dtime");

            AuditLog_RecordAction.AddWrapper alAdd = null;
            if (AuditLog_Status.auditLogIsEnabled())
                alAdd = AuditLog_RecordAction.add(0, true, null, "rem_log", 0, DataType.ReminderLog, sql.ToString(), DataActionType.Query);

            Frame_Log[] toReturn = getFrameLog(sql.ToString());
            // As in the single-id overload, the audit wrapper is handed back only when the first
            // returned entry is non-null.
            if (AuditLog_Status.auditLogIsEnabled() && NORMETOArray.NotNullOrEmpty(toReturn) && toReturn[0] != null)
                alAddWrap = alAdd;

            return toReturn;
        }

        public bool createLocation(string name)
        {
            // Success means exactly one row inserted; no audit entry is made for location changes.
            string sql = "insert into locations (name) values (" + validateStr(name) + ")";
            return SqlHandler.MainDatabaseHandler().runUpdate(sql, false) == 1;
        }

        /// <summary>
        /// Overwrites every stored column of the location whose locid matches; Settings is stored
        /// as JSON produced by Utilities.obj2json.
        /// </summary>
        public bool updateLocation(NORMETOLocation loc)
        {
            string sql = "update locations set name=" + validateStr(loc.name) +
                ", settings =" + validateStr(Utilities.obj2json(loc.Settings)) +
                ", company_name=" + validateStr(loc.CompanyName) +
                ", phone_number=" + validateStr(loc.PhoneNumber) +
                ", address=" + validateStr(loc.Address) +
                ", email=" + validateStr(loc.Email);

            sql += " where locid=" + loc.locid.ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(sql, false) == 1;
        }

        /// <summary>
        /// Returns every location ordered by locid, reading the settings column only on request so
        /// the shared row mapper can detect it by column count.
        /// </summary>
        public NORMETOLocation[] getLocs(bool includeSettings = false)
        {
            string sql = "SELECT locid, name, company_name, phone_number, address, email";
            if (includeSettings)
                sql += ", settings";
            sql += " FROM locations ORDER BY locid";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            // With no rows at all, a location named "Primary Location" is inserted and returned
            // with id 1 without reading the table again, so callers always get at least one
            // location.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                createLocation("Primary Location");
                return new NORMETOLocation[] { new NORMETOLocation(1, "Primary Location") };
            }
            else
            {
                List<NORMETOLocation> list = new List<NORMETOLocation>();
                // The first row was already consumed by the Read in the if test, so a do-while
                // maps it before reading further.
                do
                {
                    list.Add(createLocation(dr));
                } while (dr.Read());
                dr.Close();
                return list.ToArray();
            }
        }

        /// <summary>
        /// Maps the current reader row to a location; columns 0 to 5 are fixed, and column 6 exists
        /// only when getLocs asked for settings.
        /// </summary>
        private NORMETOLocation createLocation(DatabaseReader dr)
        {
            NORMETOLocation loc = new NORMETOLocation();
            loc.locid = dr.GetInt32(0);
            loc.name = dr.GetString(1);
            loc.CompanyName = dr.GetString(2);
            loc.PhoneNumber = dr.GetString(3);
            loc.Address = dr.GetString(4);
            loc.Email = dr.GetString(5);
            // FieldCount above 6 means the settings column was selected; a settings value that
            // fails to parse as JSON is ignored and Settings keeps its default.
            if (dr.FieldCount > 6)
            {
                try
                {
                    loc.Settings = Utilities.json2obj<Location_Settings>(dr.GetString(6));
                }
                catch (Exception)
                {

                }
            }

            return loc;
        }

        public bool removeLocation(int locid)
        {
            string sql = "delete from locations where locid=" + locid.ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(sql, false) == 1;
        }

        /// <summary>
        /// Returns the location id stored on an invoice, or 1 when the invoice is not found; the
        /// account id is looked up first only so the audit entry can name the patient.
        /// </summary>
        public int getLocationIDFromInv(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            int acctid = 0;
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + invoiceid.ToString());
            // If the invoice row is missing, acctid stays 0 and the audit wrapper is created with
            // account 0.
            if (dr != null && dr.Read())
                acctid = dr.GetInt32(0);
            DatabaseReader.close(dr);

            string sql = "select locid from invoice where invoiceid=" + invoiceid.ToString();

            AuditLog_RecordAction.AddWrapper alAdd = null;
            if (AuditLog_Status.auditLogIsEnabled())
                alAdd = AuditLog_RecordAction.add(acctid, invoiceid, "invoice", 0, DataType.Invoice, sql, DataActionType.Query);

            dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // A missing invoice yields location 1 and no audit wrapper.
                return 1;
            }
            else
            {
                int locid = dr.GetInt32(0);
                dr.Close();

                if (AuditLog_Status.auditLogIsEnabled())
                    alAddWrap = alAdd;

                return locid;
            }
        }

        /// <summary>
        /// Returns the patient's location id, or 0 when the account has no row; the audit wrapper
        /// is returned whenever a row was read.
        /// </summary>
        public int getLocationIDFromAcctid(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            string sql = "select locid from patients where acctid=" + acctid.ToString();

            AuditLog_RecordAction.AddWrapper alAdd = null;
            if (AuditLog_Status.auditLogIsEnabled())
                alAdd = AuditLog_RecordAction.add(acctid, null, "patients", 0, DataType.Patient, sql, DataActionType.Query);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return 0;
            }
            else
            {
                int locid = dr.GetInt32(0);
                dr.Close();

                alAddWrap = alAdd;

                return locid;
            }
        }

        /// <summary>
        /// Reads every locid and compares each in the loop rather than filtering in SQL; stops at
        /// the first match.
        /// </summary>
        public bool checkLocationExists(int locid)
        {
            string sql = "select locid from locations";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return false;
            }
            else
            {
                bool doesExist = false;
                do
                {
                    if (dr.GetInt32(0) == locid)
                        doesExist = true;
                } while (dr.Read() && !doesExist);
                DatabaseReader.close(dr);
                return doesExist;
            }
        }

        /// <summary>
        /// Template ids are grouped so each appears once, ordered by datet; the column reading is
        /// done by getXMLsfromRset.
        /// </summary>
        public string[] getAllTemplateNames()
        {
            string sql = "select templateid from templates group by templateid order by datet";
            return getXMLsfromRset(sql);
        }

        /// <summary>
        /// Makes each medical component point at the template that was current on its start date,
        /// walking components and dated templates together and saving only those whose template id
        /// changes.
        /// </summary>
        public void fixMedCompTemplateIds()
        {
            Cursor.Current = Cursors.WaitCursor;

            MedRecTemplateDate[] recTemps = getTemplatesDates();

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            MedComp[] mcs = getMedComps(out alAddWrap);

            /* for each medcomp check if correct template id */
            int tempIndex = 0;
            foreach (MedComp mc in mcs)
            {
                while (tempIndex < recTemps.Length)
                {
                    // Skips templates dated after the component's start. Example: templates dated
                    // Mar and Jan, component dated Feb: Mar is later so the index moves on, Jan is
                    // not, so Jan's template is chosen. A null start date becomes
                    // DateTime.MinValue, so every template is later.
                    if (recTemps[tempIndex].datet.Date > mc.startDateTime.GetValueOrDefault().Date)
                    {
                        tempIndex++;
                    }
                    else
                    {
                        break;
                    }
                }
                // When every remaining template is later than the start date, the index ran off
                // the end and is pulled back to the last, oldest template.
                if (tempIndex == recTemps.Length) tempIndex--;

                /* if not correct, update the template to the correct one */
                if (!mc.templateid.Equals(recTemps[tempIndex].templateid))
                {
                    mc.templateid = recTemps[tempIndex].templateid;
                    // Saved through Admin.updateMC only when the template id actually changed.
                    Admin.updateMC(mc);
                }
                if (tempIndex == recTemps.Length && mc.templateid.Equals("BASE"))
                {
                    Cursor.Current = Cursors.Arrow;
                    return;
                }
            }

            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Returns every tablet info row, each rebuilt from its stored XML and id; an empty table
        /// gives an empty array rather than null.
        /// </summary>
        public TabletInfo[] getTabletInfo()
        {
            string sql = "select id,xml from tabletinfo";

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            List<TabletInfo> tempList = new List<TabletInfo>();

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new TabletInfo[0];
            }
            else
            {
                do
                {
                    int id = dr.GetInt32(0);
                    string xml = dr.GetString(1);

                    tempList.Add(new TabletInfo(xml, id));

                } while (dr.Read());
                dr.Close();
                return tempList.ToArray();
            }
        }

        /// <summary>
        /// Stores the tablet's serialized XML under its id; success means one row inserted.
        /// </summary>
        public bool createTabletInfo(TabletInfo info)
        {
            string sql = "insert into tabletinfo (id,xml) values (" + info.id.ToString() + "," + validateStr(info.getXML()) + ")";
            return SqlHandler.MainDatabaseHandler().runUpdate(sql, false) == 1;
        }

        public bool updateTabletInfo(TabletInfo info)
        {
            // Replaces the stored XML for the tablet whose id matches; no row with that id means a
            // false result.
            string sql = "update tabletinfo set xml = " + validateStr(info.getXML()) + " where id=" + info.id.ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(sql, false) == 1;
        }

        public bool deleteTabletInfo(int id)
        {
            string sql = "delete from tabletinfo where id=" + id.ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(sql, false) == 1;
        }

        /// <summary>
        /// Builds a template from up to three stored ini_files blobs fetched by id, assigning each
        /// to the field, F9s or page XML by which id it matched.
        /// </summary>
        public MedRecTemplate getARRATemplate(int arraFieldsId, int arraF9sId, int arraFieldPagesId)
        {
            MedRecTemplate toReturn = new MedRecTemplate();

            StringBuilder sql = new StringBuilder();
            sql.Append("select fid, data from ini_files where fid in ");
            sql.Append("(")
                .Append(arraFieldsId).Append(",")
                .Append(arraF9sId).Append(",")
                .Append(arraFieldPagesId).Append(')');

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // With no rows, the template still gets its single ARRA tab page so callers
                // receive a usable page list; the XML properties are left unset.
                toReturn.RecTabPageArray = new RecTabPage[]{
                    new RecTabPage(false, true, false, false, "ARRA", "ARRA", 0, true)
                };
                return toReturn;
            }
            else
            {
                do
                {
                    string data = getString(dr, 1);
                    int fid = dr.GetInt32(0);
                    // Any fid that matches neither of the first two ids is taken as the page XML;
                    // if two ids are equal, the earlier branch wins.
                    if (fid == arraFieldsId)
                        toReturn.FieldXML = data;
                    else if (fid == arraF9sId)
                        toReturn.F9sXML = data;
                    else
                        toReturn.PageXML = data;
                } while (dr.Read());
                // The same single ARRA tab page is attached whether or not rows were found.
                toReturn.RecTabPageArray = new RecTabPage[]{
                    new RecTabPage(false, true, false, false, "ARRA", "ARRA", 0, true)
                };
                dr.Close();
                return toReturn;
            }
        }

        /// <summary>
        /// Returns the spectacle prescription notes XML for an account and record date; the audit
        /// wrapper is returned only when the result is non-empty.
        /// </summary>
        public string getSPNotes(int acctid, DateTime? dt, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            string sql = "select xml from sprx_notes where acctid=" + acctid.ToString() + " and medical_record_date=" + validateDate(dt);

            AuditLog_RecordAction.AddWrapper alAdd = null;
            if (AuditLog_Status.auditLogIsEnabled())
                alAdd = AuditLog_RecordAction.add(acctid, null, "sprx_notes", 0, DataType.SpectacleRxNotes, sql, DataActionType.Query);

            string toReturn = getXMLfromRset(sql);
            if (AuditLog_Status.auditLogIsEnabled() && !string.IsNullOrEmpty(toReturn))
                alAddWrap = alAdd;

            return toReturn;
        }

        /// <summary>
        /// Contact lens counterpart of getSPNotes, reading clrx_notes with no audit entry.
        /// </summary>
        public string getCLNotes(int acctid, DateTime? dt)
        {
            string sql = "select xml from clrx_notes where acctid=" + acctid.ToString() + " and medical_record_date=" + validateDate(dt);
            return getXMLfromRset(sql);
        }

        /// <summary>
        /// Saves spectacle notes by updating the row for this account and date if one exists and
        /// inserting it otherwise, recording old and new versions in the audit log.
        /// </summary>
        public bool updateSPNotes(int acctid, DateTime? dt, string data)
        {
            // The audit copy uses the current time when dt is null, while the SQL below passes dt
            // itself through validateDate.
            SprxNotes newVersion = new SprxNotes(acctid, dt.HasValue ? dt.Value : DateTime.Now, data);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(
                "select acctid, medical_record_date, xml from sprx_notes where acctid=" + acctid.ToString() +
                " and medical_record_date=" + validateDate(dt));

            SprxNotes oldVersion = null;
            int rows = 0;
            string sqlcstr = null;

            bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
            AuditLog_RecordAction alRecord = null;
            // An existing row both selects the update path and supplies the old version that the
            // audit entry records.
            if (dr != null && dr.Read())
            {
                oldVersion = new SprxNotes(dr.GetInt32(0), dr.GetDateTime(1), dr.GetString(2));
                sqlcstr = "update sprx_notes set xml=" + validateStr(data) + " where acctid=" + acctid.ToString()
                    + " and medical_record_date=" + validateDate(dt);

                if (auditLogIsEnabled)
                    alRecord = new AuditLog_RecordAction(acctid, null, false, null, dt, "sprx_notes", 0,
                        sqlcstr, DataType.SpectacleRxNotes, DataViewType.None, DataActionType.Update, false, null, oldVersion, newVersion);
            }
            else
            {
                sqlcstr = "insert into sprx_notes (acctid,medical_record_date,xml) values (" + acctid.ToString() + "," + validateDate(dt)
                        + "," + validateStr(data) + ")";

                if (auditLogIsEnabled)
                    alRecord = new AuditLog_RecordAction(acctid, null, false, null, dt, "sprx_notes", 0, sqlcstr,
                        DataType.SpectacleRxNotes, DataViewType.None, DataActionType.Insert, false, null, null, newVersion);
            }
            // The lookup reader is closed before the write runs.
            DatabaseReader.close(dr);

            rows = SqlHandler.MainDatabaseHandler().runUpdate(sqlcstr, false);
            // The prepared audit record is stored only when exactly one row changed.
            if (auditLogIsEnabled && rows == 1)
                AuditLog_RecordAction.add(alRecord);
            return rows == 1;
        }

        /// <summary>
        /// Same update-or-insert flow as updateSPNotes, against clrx_notes and recorded as contact
        /// lens notes data.
        /// </summary>
        public bool updateCLNotes(int acctid, DateTime? dt, string data)
        {
            SprxNotes newVersion = new SprxNotes(acctid, dt.HasValue ? dt.Value : DateTime.Now, data);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(
                "select acctid, medical_record_date, xml from clrx_notes where acctid=" + acctid.ToString() +
                " and medical_record_date=" + validateDate(dt));

            SprxNotes oldVersion = null;
            int rows = 0;
            string sqlcstr = null;

            bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
            AuditLog_RecordAction alRecord = null;
            if (dr != null && dr.Read())
            {
                // The previous contents are captured with the same SprxNotes type that the
                // spectacle version uses.
                oldVersion = new SprxNotes(dr.GetInt32(0), dr.GetDateTime(1), dr.GetString(2));
                sqlcstr = "update clrx_notes set xml=" + validateStr(data) + " where acctid=" + acctid.ToString()
                    + " and medical_record_date=" + validateDate(dt);

                if (auditLogIsEnabled)
                    alRecord = new AuditLog_RecordAction(acctid, null, false, null, dt, "sprx_notes", 0, sqlcstr,
                        DataType.ContactLensRxNotes, DataViewType.None, DataActionType.Update, false, null, oldVersion, newVersion);
            }
            else
            {
                sqlcstr = "insert into clrx_notes (acctid,medical_record_date,xml) values (" + acctid.ToString() + "," + validateDate(dt)
                        + "," + validateStr(data) + ")";

                if (auditLogIsEnabled)
                    alRecord = new AuditLog_RecordAction(acctid, null, false, null, dt, "sprx_notes", 0, sqlcstr,
                        DataType.ContactLensRxNotes, DataViewType.None, DataActionType.Insert, false, null, null, newVersion);
            }
            DatabaseReader.close(dr);

            rows = SqlHandler.MainDatabaseHandler().runUpdate(sqlcstr, false);
            if (auditLogIsEnabled && rows == 1)
                AuditLog_RecordAction.add(alRecord);
            return rows == 1;
        }

        /// <summary>
        /// True when at least one templates row has this id.
        /// </summary>
        public bool checkTemplateIDExists(string templateid)
        {
            string sql = "select templateid from templates where templateid=" + validateStr(templateid);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return false;
            }
            else
            {
                dr.Close();
                return true;
            }
        }

        /// <summary>
        /// Sums patient and insurance balances per active patient over charge-type transactions on
        /// invoices dated in the range that are neither voided nor quotes, one Patient per account.
        /// </summary>
        public List<Patient> getPatientProfit(DateTime? sdate, DateTime? edate, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;

            StringBuilder sql = new StringBuilder(
                "select " + getPatientStr("p") + ", sum(t.pat_bal),sum(t.ins_bal) " +
                "from trans_pay as t, invoice as i, patients as p where i.void_day is null and i.quote=0 and (t.type in (")
                .Append(string.Join(",", new int[] { TransP.TYPE_CHARGE, TransP.TYPE_IMAGE, TransP.TYPE_LENS, TransP.TYPE_RETAIL, TransP.TYPE_SOLUTION, TransP.TYPE_SPARE, TransP.TYPE_VISION_REHAB, TransP.TYPE_CUSTOM_SERVICE }))
                .Append(")) and t.invoiceid=i.invoiceid and i.day>=")
                .Append(validateDate(sdate)).Append(" and i.day<=").Append(validateDate(edate))
                .Append(" and p.active=1 and p.acctid=i.acctid")
                .Append(" group by p.acctid;");

            List<AuditLog_RecordAction.AddWrapper> alAdd = null;

            AuditLog_RecordAction.AddWrapper curAdd = null;
            // One audit wrapper per table read (transactions, invoices, patients), gathered into
            // alAdd, which is passed by ref so it can start null.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                curAdd = AuditLog_RecordAction.add(0, true, null, TransP.tableName, 0, DataType.TransactionPayment, sql.ToString(), DataActionType.Query);
                ValneVo.Add(ref alAdd, curAdd);
                curAdd = AuditLog_RecordAction.add(0, true, null, Invoice.tableName, 0, DataType.Invoice, sql.ToString(), DataActionType.Query);
                ValneVo.Add(ref alAdd, curAdd);
                curAdd = AuditLog_RecordAction.add2(0, true, null, Patient.tableName, 0, DataType.Patient,
                    new List<SubDataType>(new SubDataType[] { SubDataType.Demographics }), sql.ToString(), DataActionType.Query);
                ValneVo.Add(ref alAdd, curAdd);
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            List<Patient> toReturn = new List<Patient>();
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return toReturn;
            }
            else
            {
                // all accessible patients returned by query
                List<int> accIdsList = null;

                do
                {
                    Patient p = getPatient(dr);
                    // The two sums follow the patient columns, so their indexes start at
                    // getPatientStrNum(); both are read as 64-bit values.
                    p.balance = dr.GetInt64(getPatientStrNum());
                    p.ins_balance = dr.GetInt64(getPatientStrNum() + 1);
                    toReturn.Add(p);

                    // Collects every returned account id so the audit entries can name exactly the
                    // patients read.
                    ValneVo.Add(ref accIdsList, p.acctid);

                } while (dr.Read());
                dr.Close();

                // update all recorded entries, so that all relevant info recorded
                if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(alAdd) && ValneVo.NotNullOrEmpty(accIdsList))
                {
                    foreach (AuditLog_RecordAction.AddWrapper wrap in alAdd)
                    {
                        if (wrap.auditLog != null)
                        {
                            // Each wrapper was created for all patients with account 0; this
                            // narrows it to the collected account list before it is handed back.
                            wrap.auditLog.acctid = 0;
                            wrap.auditLog.acctidList = accIdsList;
                            wrap.auditLog.allPatients = false;
                        }
                    }
                    alAddWrapList = alAdd;
                }

                return toReturn;
            }
        }

        /// <summary>
        /// Returns active patients whose XML contains any of the given insurance ids in any of
        /// twelve tags; an empty or null list returns an empty list without a query.
        /// </summary>
        public List<Patient> getPatientsByIns(int[] insids, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            if (insids == null || insids.Length == 0)
                return new List<Patient>();

            StringBuilder inssb = new StringBuilder();
            for (int iitr = 0; iitr < insids.Length; iitr++)
            {
                for (int itr = 0; itr < 12; itr++)
                {
                    // Tag names run from "aa" for itr 0 to "la" for itr 11: the letter 'a' plus
                    // itr, followed by 'a'.
                    char c = (char)('a' + itr);
                    string str = c.ToString() + 'a';
                    // For insid 5 and itr 0 this appends " or xml like '%<aa>5</aa>%'", giving
                    // twelve conditions for each id.
                    inssb.Append(" or xml like '%").Append("<" + str + ">").Append(insids[iitr]).Append("</" + str + ">").Append("%'");
                }
            }

            StringBuilder sql = new StringBuilder("select " + getPatientStr("p") + " from patients as p " +
                "where p.active=1 and (" + inssb.ToString().Substring(4) + ");");

            AuditLog_RecordAction.AddWrapper alAdd = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                alAdd = AuditLog_RecordAction.add2(0, true, null, "patients", 0, DataType.Patient,
                    new List<SubDataType>(new SubDataType[] { SubDataType.Demographics }), sql.ToString(), DataActionType.Query);
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            List<Patient> toReturn = new List<Patient>();
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return toReturn;
            }
            else
            {
                do
                {
                    Patient p = getPatient(dr);
                    toReturn.Add(p);
                } while (dr.Read());
                dr.Close();
                // The audit wrapper is returned only when at least one patient was found.
                alAddWrap = alAdd;
                return toReturn;
            }
        }

        /*
         * type == 1 if credit card
         * include all transactions if paymentProcessor is null
         */
        public long getTotalPatientCharges(int type, string paymentProcessor, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The sum is the patient balance over all transactions of the given type; for type 1,
            // only entries with accepted credit card info from the matching processor are counted.
            alAddWrap = null;

            StringBuilder sql = new StringBuilder("select transid,invoiceid,day,pat_bal,ins_bal,insid,type,xml,locid,cashierid from trans_pay where type=")
                .Append(type).Append(";");

            AuditLog_RecordAction.AddWrapper alAdd = null;
            if (AuditLog_Status.auditLogIsEnabled())
                alAdd = AuditLog_RecordAction.add(0, true, null, "trans_pay", 0, DataType.TransactionPayment, sql.ToString(), DataActionType.Query);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            List<TransP> tpList = new List<TransP>();
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return 0L;
            }
            else
            {
                do
                {
                    tpList.Add(getTransP(dr));
                } while (dr.Read());
                dr.Close();

                // After the do-while the list holds at least one entry, so the sum below always
                // runs on data.
                if (tpList.Count < 1) return 0L;

                long toReturn = 0L;
                foreach (TransP tp in tpList)
                {
                    if (type == 1)
                    {
                        // Transactions lacking the CreditCardInfo element, or whose content does
                        // not deserialize, are left out of the credit card total.
                        string ccStr = CNIcomponent.getStrFromXML(tp.xml, "CreditCardInfo");
                        if (string.IsNullOrEmpty(ccStr))
                        {
                            continue;
                        }
                        PaymentInfo paymentInfo = NORMETOAdmin.Deserialize<PaymentInfo>(ccStr, true);
                        if (paymentInfo == null)
                        {
                            continue;
                        }
                        // Skips the entry unless the processor filter is empty or matches, and
                        // also skips it unless the payment status is Accepted.
                        if (!(string.IsNullOrEmpty(paymentProcessor) || paymentInfo.PaymentProcesser.Equals(paymentProcessor)) || !paymentInfo.Status.Equals(PaymentInfo.StatusType.Accepted))
                        {
                            continue;
                        }
                    }
                    toReturn += tp.pat_bal;
                }

                // The audit wrapper is returned whenever rows were read, even if filtering left
                // the total at 0.
                alAddWrap = alAdd;

                return toReturn;
            }
        }

        /// <summary>
        /// Reads the updater_version column from the first row of insightpm, or returns 0 when the
        /// table is empty.
        /// </summary>
        public int getUpdaterVersion()
        {
            string sql = "select updater_version from insightpm";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return 0;
            }
            else
            {
                int version = dr.GetInt32(0);
                dr.Close();
                return version;
            }
        }

        /// <summary>
        /// Writes every stored updater file into NORMETOAdmin.rootDir under its stored name,
        /// replacing any existing copy.
        /// </summary>
        public void refreshUpdater()
        {
            string sql = "select name,data from updater_files";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr != null && dr.Read())
            {
                do
                {
                    string name = dr.GetString(0);
                    byte[] data = getBlob(dr, 1);

                    try
                    {
                        // The delete comes first because File.OpenWrite writes from the start of
                        // an existing file without truncating it; a failed delete is ignored and
                        // the write is still tried.
                        if (System.IO.File.Exists(NORMETOAdmin.rootDir + "\\" + name))
                            System.IO.File.Delete(NORMETOAdmin.rootDir + "\\" + name);
                    }
                    catch (Exception)
                    {
                    }

                    // An exception while opening or writing propagates out, leaving the remaining
                    // files unwritten.
                    FileStream fs = System.IO.File.OpenWrite(NORMETOAdmin.rootDir + "\\" + name);
                    fs.Write(data, 0, data.Length);
                    fs.Close();
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
        }

        /// <summary>
        /// Returns the authorized users XML for an account; ignoreAuditLog suppresses creating the
        /// audit wrapper, so the out value then stays null.
        /// </summary>
        public string getAuthUsers(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            string sql = "select authusers from patients where acctid=" + acctid.ToString();

            AuditLog_RecordAction.AddWrapper toReturn = null;

            if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
            {
                toReturn = AuditLog_RecordAction.add2(acctid, null, "patients", 0,
                    DataType.Patient, new List<SubDataType>(new SubDataType[] { SubDataType.AuthorizedUsers, SubDataType.Demographics }),
                    sql, DataActionType.Query);
                // Labels the audit entry so the recorded access names what was viewed.
                AuditLog_RecordAction.AddWrapper.set(toReturn, "Authorized Users/Next of Kin");
            }

            string str = getXMLfromRset(sql);
            // The wrapper is handed back only when a non-empty value was read.
            if (AuditLog_Status.auditLogIsEnabled() && !string.IsNullOrEmpty(str))
                alAddWrap = toReturn;

            return str;
        }

        /// <summary>
        /// Replaces the authorized users value and last_update in one statement; the audit entry
        /// records the old and new values exactly as the caller passed them.
        /// </summary>
        public bool updateAuthUser(int acctid, string oldAuth, string newAuth)
        {
            DateTime curTime = NORMETOClock.getNow();

            // last_update is stamped from NORMETOClock rather than the database clock.
            string sql = "update patients set authusers=" + validateStr(newAuth) + ", last_update=" + validateDateTime(curTime) + " where acctid=" + acctid.ToString();
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);

            // Only a single updated row is logged.
            if (AuditLog_Status.auditLogIsEnabled() && rows == 1)
                AuditLog_RecordAction.add(acctid, null, Patient.tableName, 0, sql, DataType.Patient_AuthorizedUsers, DataViewType.Patient_AuthorizedUsers_GridField, DataActionType.Update, oldAuth, newAuth);

            return rows == 1;
        }

        /// <summary>
        /// Returns every HIPAA disclosure for an account, each carrying its counter; an empty
        /// result is an empty array.
        /// </summary>
        internal HipaaDisclosure[] getHipaaDisclosure(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql = "select datetime,purpose,what,towhom,empid,counter from hippadisc where acctid = " + acctid.ToString();

            AuditLog_RecordAction.AddWrapper alAdd = null;
            if (AuditLog_Status.auditLogIsEnabled())
                alAdd = AuditLog_RecordAction.add(acctid, null, "hippadisc", 0, DataType.HippaDisclosure, sql, DataActionType.Query);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            List<HipaaDisclosure> tempList = new List<HipaaDisclosure>();

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return tempList.ToArray();
            }
            else
            {
                do
                {
                    tempList.Add(new HipaaDisclosure(acctid, getDate(dr, 0), getString(dr, 1),
                        getString(dr, 2), getString(dr, 3), dr.GetInt32(4), dr.GetInt32(5)));
                } while (dr.Read());

                dr.Close();
                alAddWrap = alAdd;
                return tempList.ToArray();
            }
        }

        /// <summary>
        /// Inserts a disclosure, then looks up its counter so the passed object is updated with the
        /// new row's value before the insert is audited.
        /// </summary>
        internal bool saveHipaaDisclosure(HipaaDisclosure hipaaDisclosure, DataViewType dataViewType)
        {
            string sql = "insert into hippadisc (acctid,datetime,purpose,what,towhom,empid) values (" +
                hipaaDisclosure.acctid.ToString() + "," +
                validateDateTime(hipaaDisclosure.date) + "," +
                validateStr(hipaaDisclosure.purpose) + "," +
                validateStr(hipaaDisclosure.what) + "," +
                validateStr(hipaaDisclosure.toWhom) + "," +
                hipaaDisclosure.empidByWhom.ToString() + ")";

            if (SqlHandler.MainDatabaseHandler().runUpdate(sql, false) != 1)
                return false;
            else
            {
                // The highest counter for this account and timestamp is taken as the new row's
                // counter, since the insert returns no key.
                string maxSql = new StringBuilder().Append("select max(counter) from hippadisc where acctid=")
                    .Append(hipaaDisclosure.acctid)
                    .Append(" and datetime=")
                    .Append(validateDateTime(hipaaDisclosure.date)).ToString();
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(hipaaDisclosure.acctid, null, "hippadisc", 0, DataType.HippaDisclosure, maxSql, DataActionType.Query);

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(maxSql);
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    // Returns false when the counter cannot be read back, even though the insert
                    // succeeded and no insert audit entry is written.
                    return false;
                }

                hipaaDisclosure.counter = dr.GetInt32(0);
                dr.Close();

                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add<HipaaDisclosure>(hipaaDisclosure.acctid, hipaaDisclosure.counter, "hippadisc", 0, sql, DataType.HippaDisclosure, dataViewType, DataActionType.Insert, hipaaDisclosure);

                return true;
            }
        }
    }
}
