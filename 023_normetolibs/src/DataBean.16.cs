/*
 * Builds SQL insert, update and delete statements as strings and runs each through
 * SqlHandler.MainDatabaseHandler(). It covers patients, recalls, recall files, recall templates
 * and types, reminders, routing slips and transactions, plus a set of hard and soft deletes. Most
 * create methods run an insert, require exactly one affected row, then recover the new key with a
 * select max(...) filtered on the values just written, and then record an AuditLog_RecordAction
 * entry. Audited updates and deletes first read or clone the current record so the log can hold
 * the before and after states. Methods with try blocks catch any exception and report false or -1.
 */
using System;
using MySql.Data.MySqlClient;
using VelteRix;
using normeto.opti.utilities;
using System.Timers;
using System.Collections.Generic;
using static normeto.libs.NORMETOAdmin;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Text;

namespace normeto.libs
{
    public partial class DataBean
    {
    #region create

        /// <summary>
        /// Inserts a patient row and returns its acctid, or -1 when the insert does not affect
        /// exactly one row, the id lookup finds nothing, or an exception is caught.
        /// </summary>
        public int createPatWS( Patient pat )
        {
            try
            {
                StringBuilder sqlIN = new StringBuilder();
                sqlIN.Append("insert into patients (");

                // The acctid column is added only for a positive id; otherwise it is left out of
                // the column list.
                if ( pat.acctid > 0 )
                {
                    sqlIN.Append("acctid,");
                }

                sqlIN.Append("family_id,patient_last_name, patient_first_name,patient_middle_name, patient_address1, patient_address2," );
                sqlIN.Append("patient_city,patient_state, patient_zip, patient_sex, patient_suffix, patient_title,");
                sqlIN.Append("patient_home_phone,patient_work_phone,patient_nickname,ssn,birthday,balance,xml,day,ins_balance," );
                sqlIN.Append("last_update,eppointid,ws_updated,locid,last_update_date_hl7,last_update_type_hl7,update_ccd_hl7) values (");

                // Must use the same test as the column list above so the column and value counts
                // stay aligned.
                if ( pat.acctid > 0 )
                {
                    sqlIN.Append( pat.acctid.ToString()+"," );
                }

                sqlIN.Append( pat.family_id.ToString() + "," );
                sqlIN.Append( validateStr(pat.patient_last_name) + "," );
                sqlIN.Append( validateStr(pat.patient_first_name) + "," );
                sqlIN.Append( validateStr(pat.patient_middle_name) + "," );
                sqlIN.Append( validateStr(pat.patient_address1) + "," );
                sqlIN.Append( validateStr(pat.patient_address2) + "," );
                sqlIN.Append( validateStr(pat.patient_city) + "," );
                sqlIN.Append( validateStr(pat.patient_state) + "," );
                sqlIN.Append( validateStr(pat.patient_zip) + "," );
                sqlIN.Append( validateStr(pat.patient_sex) + "," );
                sqlIN.Append( validateStr(pat.patient_suffix) + "," );
                sqlIN.Append( validateStr(pat.patient_title) + "," );
                sqlIN.Append( validateStr(pat.patient_home_phone) + "," );
                sqlIN.Append( validateStr(pat.patient_work_phone) + "," );
                sqlIN.Append( validateStr(pat.patient_nickname) + "," );
                sqlIN.Append( validateStr(pat.ssn) + "," );
                // After birthday the fixed values map in order: balance=0, xml, day=now(),
                // ins_balance=0, last_update=now(), eppointid, ws_updated=now(), locid,
                // last_update_date_hl7, last_update_type_hl7='n', update_ccd_hl7=1.
                sqlIN.Append( validateDate(pat.birthday) + ",0," );
                sqlIN.Append( validateStr(pat.xml) + ",now()," );
                sqlIN.Append( "0," );
                sqlIN.Append( "now()," );
                sqlIN.Append( pat.eppointid ).Append(",now()").Append( ',' ).Append( pat.locid );
                // DateTime.Today carries a midnight time, so the formatted value always ends in
                // 00:00:00.
                sqlIN.Append(",").Append('\'').Append( DateTime.Today.ToString("yyyy-MM-dd HH:mm:ss" ) ).Append( '\'' );
                sqlIN.Append(",").Append('\'').Append("n").Append( '\'' );
                sqlIN.Append(",").Append("1");
                sqlIN.Append(')');

                // Anything other than exactly one affected row falls through to the final return
                // of -1.
                if ( SqlHandler.MainDatabaseHandler().runUpdate(sqlIN.ToString(), false) == 1 )
                {
                    // A caller-supplied id is already known, so it is returned directly; this path
                    // writes no audit entry.
                    if (pat.acctid > 0) 
                        return pat.acctid;

                    // Recovers the generated key as the highest acctid among patients with the
                    // same last and first name; if rows 40 and 57 both match, 57 is returned.
                    string sqlQuery =
                        new StringBuilder().Append("select max(acctid) from patients").Append(
                            " where patient_last_name=").Append(validateStr(pat.patient_last_name)).Append(
                                " and patient_first_name=").Append(validateStr(pat.patient_first_name)).ToString();
                    DatabaseReader dr =
                        SqlHandler.MainDatabaseHandler().runQuery(sqlQuery);
                    // A null reader or an empty result is treated as failure; the reader is closed
                    // either way.
                    if (dr == null || !dr.Read())
                    {
                        DatabaseReader.close(dr);
                        return -1;
                    }

                    int result = dr.GetInt32(0, null);
                    dr.Close();

                    // The audit entry is tagged with the Demographics subtype and keeps the full
                    // insert text and the Patient object.
                    AuditLog_RecordAction.add(result, null, Patient.tableName, 0,
                        sqlIN.ToString(), DataType.Patient,
                        new List<SubDataType> { SubDataType.Demographics }, DataViewType.PatientAdd, DataActionType.Insert,
                        null, pat);

                    return result;
                }
            }
            catch ( Exception ex ) {
            }
            // Reached when the row count was not 1 or an exception was caught.
            return -1;
        }
        /// <summary>
        /// Inserts a recall when recid is 0 and otherwise updates the existing row, logging an
        /// audit entry on success; on insert the generated recid is written back into recall.
        /// </summary>
        public bool createRecall( PatRecall recall, PatRecall oldRecall )
        {
            // A recid of 0 marks a new recall; the insert sends 0 as the recid value.
            if ( recall.recid == 0 )
            {
                string sqlIN = new StringBuilder().Append( "insert into recall (acctid, recid, day, rtid) values (" ).Append( recall.acctid ).Append( ',' )
                    .Append( recall.recid ).Append( ',' ).Append( validateDate( recall.date ) ).Append( ',' ).Append( recall.rtid ).Append( ')' ).ToString();

                if ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIN, false ) != 1 )
                {
                    return false;
                }

                // Finds the new key as the highest recid for the same account, day and recall
                // type.
                string sqlQ =
                    new StringBuilder().Append( "select max(recid) from recall where acctid=" ).Append( recall.acctid ).Append( " and day=" ).Append
                        ( validateDate( recall.date ) ).Append( " and rtid=" ).Append( recall.rtid ).ToString();
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery( sqlQ );
                if ( dr == null || !dr.Read() )
                {
                    DatabaseReader.close( dr );
                    return false;
                }
                // The caller's object receives the new key, so later calls with the same object
                // take the update path.
                recall.recid = dr.GetInt32( 0, null );
                dr.Close();

                AuditLog_RecordAction.add(
                        recall.acctid, recall.recid,
                        "recall", 0,
                        sqlIN, DataType.PatRecall, DataViewType.Recall, DataActionType.Insert,
                        recall);
                return true;

            }

            // The update path changes only day and rtid, matched on both acctid and recid.
            string sql = new StringBuilder().Append( "update recall set day=" ).Append( validateDate( recall.date ) ).Append( ", rtid=" ).Append( recall.rtid )
                .Append( " where acctid=" ).Append( recall.acctid ).Append( " and recid=" ).Append( recall.recid ).ToString();
            int inserted = SqlHandler.MainDatabaseHandler().runUpdate( sql, false );

            if ( inserted == 1 )
            {
                // oldRecall is logged as the prior state and recall as the new one; the entry is
                // written only when one row changed.
                AuditLog_RecordAction.add(
                      recall.acctid, recall.recid,
                      "recall", 0,
                      sql, DataType.PatRecall, DataViewType.Recall, DataActionType.Update,
                      oldRecall, recall);
            }

            return ( inserted == 1 );
        }

        /// <summary>
        /// Stores a recall file in two tables: a description row in recall_file, then the raw bytes
        /// in recall_file_data under the same fid.
        /// </summary>
        public bool createRecallFile( File file, byte[] bytes )
        {
            try
            {
                String sqlIN = new StringBuilder().Append( "insert into recall_file (fid,filename,description,date) values (0,"
                    ).Append( validateStr( file.filename ) ).Append( ',' ).Append( validateStr( file.description ) ).Append( ",now())" ).ToString();
                if ( ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIN, false ) ) != 1 )
                {
                    return false;
                }
                // Matches on filename, description and the current date, the day now() stamped on
                // the insert, taking the highest fid.
                String sqlQuery =
                    new StringBuilder().Append( "select max(fid) from recall_file where filename=" ).Append( validateStr( file.filename ) ).Append
                        ( " and description=" ).Append
                        ( validateStr( file.description ) ).Append( " and date=CURRENT_DATE" ).ToString();
                DatabaseReader dr =
                    SqlHandler.MainDatabaseHandler().runQuery( sqlQuery );
                if ( dr == null || !dr.Read() )
                {
                    DatabaseReader.close( dr );
                    return false;
                }
                int fid = dr.GetInt32( 0, null );
                dr.Close();

                // The statement keeps a ? for the data, and the bytes are passed separately to
                // runSaveFile; success requires exactly one row.
                sqlIN = new StringBuilder().Append( "insert into recall_file_data (fid,data) values (" ).Append( fid ).Append( ",?)" ).ToString();
                return ( SqlHandler.MainDatabaseHandler().runSaveFile( sqlIN, bytes ) == 1 );

            }
            catch ( Exception ex )
            {
                // Any exception, including from the lookup or the data insert, is reported as
                // false.
                return false;
            }
        }

        /// <summary>
        /// Inserts a recall template when tempid is 0, otherwise updates it; tempid is stored in
        /// the rcid column.
        /// </summary>
        public bool createRecallTemplate( RecallTemplate rt )
        {
            if ( rt.tempid == 0 )
            {
                String sqlIN = new StringBuilder().Append( "insert into recalltemplates (rcid, type, xml) values (0," ).Append( ( ( int ) rt.type ) ).Append( ',' ).Append
                    ( validateStr( rt.xml ) )
                    .Append( ')' ).ToString();
                // The row count from this insert is not checked; the result depends only on
                // whether the lookup below finds a row.
                SqlHandler.MainDatabaseHandler().runUpdate( sqlIN, false );
                // The new key is the highest rcid whose type and xml equal the values just
                // inserted.
                String sqlQuery =
                    new StringBuilder().Append( "select max(rcid) from recalltemplates where type=" ).Append( ( ( int ) rt.type ) ).Append( " and xml=" ).Append
                        ( validateStr( rt.xml ) ).ToString();
                DatabaseReader dr =
                    SqlHandler.MainDatabaseHandler().runQuery( sqlQuery );
                if ( dr == null || !dr.Read() )
                {
                    DatabaseReader.close( dr );
                    return false;
                }
                rt.tempid = dr.GetInt32( 0, null );
                dr.Close();
                return true;
            }
            // The type enum is written as its integer value, the same form the insert uses.
            String sql = new StringBuilder().Append( "update recalltemplates set type=" ).Append( ( ( int ) rt.type ) ).Append( ", xml=" ).Append
                ( validateStr( rt.xml ) )
                .Append( " where rcid=" ).Append( rt.tempid ).ToString();
            return ( SqlHandler.MainDatabaseHandler().runUpdate( sql, false ) == 1 );
        }

        /// <summary>
        /// Inserts a recall type when rtid is 0, otherwise updates all its fields; the new rtid is
        /// written back into rt.
        /// </summary>
        public bool createRecallType( RecallType rt )
        {
            if ( rt.rtid == 0 )
            {
                String sqlIN = new StringBuilder().Append( "insert into recalltypes (rtid,name,days,weeks,months,years,xml) values (0," )
                    .Append( validateStr( rt.name ) ).Append( ',' ).Append( rt.days ).Append( ',' ).Append( rt.weeks ).Append( ',' ).Append( rt.months ).Append
                    ( ',' ).Append( rt.years )
                    .Append( ',' ).Append( validateStr( rt.xml ) ).Append( ')' ).ToString();
                // As with templates, the insert's row count is not checked and success rests on
                // the lookup.
                SqlHandler.MainDatabaseHandler().runUpdate( sqlIN, false );
                // The lookup matches only name and xml, not the day, week, month or year counts.
                String sqlQuery =
                    new StringBuilder().Append( "select max(rtid) from recalltypes where name=" ).Append( validateStr( rt.name ) ).Append( " and xml=" ).Append
                        ( validateStr( rt.xml ) ).ToString();
                DatabaseReader dr =
                    SqlHandler.MainDatabaseHandler().runQuery( sqlQuery );
                if ( dr == null || !dr.Read() )
                {
                    DatabaseReader.close( dr );
                    return false;
                }
                rt.rtid = dr.GetInt32( 0, null );
                dr.Close();
                return true;
            }
            // The update rewrites every column from rt, matched on rtid.
            String sql = new StringBuilder().Append( "update recalltypes set name=" ).Append( validateStr( rt.name ) ).Append( ", days=" ).Append
                ( rt.days ).Append( ", weeks=" ).Append( rt.weeks ).Append( ", months=" ).Append( rt.months ).Append( ", years=" ).Append
                ( rt.years ).Append( ", xml=" )
                .Append( validateStr( rt.xml ) ).Append( " where rtid=" ).Append( rt.rtid ).ToString();
            return ( SqlHandler.MainDatabaseHandler().runUpdate( sql, false ) == 1 );
        }

        /// <summary>
        /// Inserts a reminder stamped with the current clock time and, when remid is 0, fills remid
        /// with the new key and logs the insert.
        /// </summary>
        public bool createRem( Reminder rem )
        {
            try
            {
                DateTime now = NORMETOClock.getNow();

                // A negative employee id is stored as 0.
                if ( rem.empid < 0 )
                    rem.empid = 0;

                // One timestamp fills createdt, last_modified and the lookup filter, so the lookup
                // can match createdt exactly.
                rem.createdt = rem.last_modified = now;
                string sqlIn =
                    new StringBuilder().Append( "insert into reminders (remid,day,text,signoff,soempid,recid, rem_xml," ).Append
                        ( "acctid,locid,createdt,last_modified,reminders_due_date,empid,msg_datetime) values (" ).Append( rem.remid ).Append( ',' ).Append
                        ( validateDate( rem.day ) ).Append( ',' ).Append( validateStr( rem.text ) ).Append( ',' ).Append
                        ( validateDate( rem.signoff ) ).Append
                        ( ',' )
                        .Append( rem.soempid ).Append( ',' ).Append( rem.recid ).Append( ',' ).Append( validateStr( rem.writeXML() ) ).Append
                        ( ',' ).Append( rem.acctid ).Append
                        ( ',' )
                        .Append( rem.locid ).Append( ',' ).Append( validateDateTime( now ) ).Append( ',' ).Append( validateDateTime( now ) ).Append
                        ( "," ).
                        Append( validateDateTime( rem.duedate ) ).Append( "," ).Append( rem.empid ).Append( "," ).Append( validateDateTime( rem.msgDateTime ) ).Append( ')' ).ToString();
                if ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) != 1 )
                {
                    return false;
                }

                // When the caller supplied a nonzero remid, the method returns false at this
                // point, with the row already written.
                if ( rem.remid != 0 ) return false;

                // The new remid is found by matching almost every inserted value, including the
                // exact creation time.
                StringBuilder sqlQuery = new StringBuilder().Append( "select max(remid) from reminders where day=" )
                    .Append( validateDate( rem.day ) )
                    .Append( " and text=" ).Append( validateStr( rem.text ) ).Append( " and createdt=" ).Append( validateDateTime( now ) );

                // SQL "= NULL" never matches, so an absent signoff needs the "is NULL" form.
                if ( rem.signoff != null )
                    sqlQuery.Append( " and signoff=" ).Append( validateTime( rem.signoff ) );
                else
                    sqlQuery.Append( " and signoff is NULL" );

                sqlQuery.Append( " and soempid=" ).Append( rem.soempid ).Append( " and recid=" ).Append( rem.recid ).Append( " and acctid="
                    ).Append( rem.acctid ).Append( " and locid=" ).Append( rem.locid );
                // writeXML is called again here; the filter matches only if it returns the same
                // text it produced for the insert.
                sqlQuery.Append( " and rem_xml=" + validateStr( rem.writeXML() ) );

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery( sqlQuery.ToString() );

                if ( dr == null || !dr.Read() )
                {
                    DatabaseReader.close( dr );
                    return false;
                }
                // The found key is stored back on the reminder before it is audited.
                rem.remid = dr.GetInt32( 0, null );
                dr.Close();

                //add to the audit log
                AuditLog_RecordAction.add( rem.acctid, rem.remid, "reminders", 0, sqlIn,
                    DataType.Reminder, DataViewType.None, DataActionType.Insert, rem );

                return true;

            }
            catch ( Exception ex )
            {
            }
            return false;
        }
        /// <summary>
        /// Inserts a routing slip for the account, reads back its rslip id, and logs the insert
        /// with billing and diagnosis code subtypes.
        /// </summary>
        public bool createRslip( Rslip rs )
        {
            // Day.Value throws InvalidOperationException when Day is null; otherwise the time part
            // is dropped so only the date is stored.
            rs.Day = rs.Day.Value.Date;

            // notes on the caller's object is replaced with the result of the two-argument
            // validateStr before the statement is built.
            rs.notes = validateStr( rs.notes, true );
            string sqlIn = new StringBuilder().Append( "insert into rslip (acctid,day,open,bill_codes,diag_codes,notes,empid,optiid) values (" ).Append
                ( rs.acctid ).Append( ',' ).Append( validateDate( rs.Day ) ).Append( ',' ).Append
                ( getBool( rs.active ) ).Append( ',' ).Append( validateStr( rs.bill_codes ) ).Append( ',' )
                    .Append( validateStr( rs.diag_codes ) ).Append( ',' ).Append( validateStr( rs.notes ) ).Append( ',' ).Append
                ( rs.empid ).Append( ',' ).Append( rs.optiid ).Append( ')' ).ToString();
            int inserted = SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false );

            if ( inserted != 1 )
            {
                return false;
            }

            AuditLog_RecordAction.AddWrapper ad;
            // The rslip id is taken from the record getRslip returns for the account; the audit
            // wrapper from that call is not used.
            rs.rslip = getRslip(rs.acctid, out ad).rslip;

            AuditLog_RecordAction aLog = new AuditLog_RecordAction(rs.acctid, null, false, rs.rslip, null, "rslip", 0, sqlIn, DataType.RoutingSlip, DataViewType.RoutingSlip, DataActionType.Insert, false, null, null, rs);
            // The subtype list is set on the entry before it is passed to add.
            aLog.subDataTypeList =  new List<SubDataType> { SubDataType.BillingCodes, SubDataType.DiagnosisCodes };
            AuditLog_RecordAction.add(aLog);

            return true;
        }

        /// <summary>
        /// Inserts a trans_data row; when transid is 0 it finds the new key and, if auditing is
        /// enabled, logs the insert against the invoice's patient.
        /// </summary>
        public bool createTrans( Trans t )
        {
            string sqlIn = new StringBuilder().Append( "insert into trans_data (transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml,type) values ("
                ).Append( t.transid ).Append( ',' ).Append( t.invoiceid ).Append( ',' ).Append( t.pat_bal ).Append( ',' ).Append( t.ins_bal ).Append( ',' )
                    .Append( t.insid ).Append( ',' )
                    .Append( validateStr( t.bc ) ).Append( ',' ).Append( t.optiid ).Append( ',' ).Append( validateStr( t.xml ) ).Append( ',' ).Append
                    ( t.type ).Append( ')' )
                .ToString();
            if ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) != 1 )
            {
                return false;
            }
            // A preset transid returns true at once, with no lookup and no audit entry.
            if ( t.transid != 0 )
                return true;
            // Identifies the new row by invoice, xml, type, insurance id and both balances, taking
            // the highest transid.
            StringBuilder sqlQuery =
                new StringBuilder().Append( "select max(transid) from trans_data where" );
            sqlQuery.Append( " invoiceid=" ).Append( t.invoiceid ).Append( " and xml=" ).Append( validateStr( t.xml ) ).Append( " and type="
                ).Append( t.type );
            sqlQuery.Append( " and insid=" ).Append( t.insid ).Append( " and pat_bal=" ).Append( t.pat_bal );
            sqlQuery.Append( " and ins_bal=" ).Append( t.ins_bal );
            DatabaseReader dr =
                SqlHandler.MainDatabaseHandler().runQuery( sqlQuery.ToString() );
            if ( dr == null || !dr.Read() )
            {
                DatabaseReader.close( dr );
                return false;
            }
            t.transid = dr.GetInt32( 0, null );
            dr.Close();

            // The extra invoice query is skipped entirely when the audit log is disabled.
            if ( AuditLog_Status.auditLogIsEnabled() )
            {
                // Stays 0 when the invoice has no row or the query returns no reader.
                int patientId = 0;

                dr =
                    SqlHandler.MainDatabaseHandler().runQuery( "select acctid from invoice where invoiceid=" + t.invoiceid.ToString() );
                if ( dr != null && dr.Read() )
                    patientId = dr.GetInt32( 0, null );

                DatabaseReader.close( dr );

                // NOTE dataid2, to be used for locating the proper child invoice, though this record may not be associated with a child invoice OR a parent invoice OR ANY invoice
                AuditLog_RecordAction aLog = new AuditLog_RecordAction(patientId, null, false, t.transid, null, "trans_data", 0, sqlIn, DataType.TransactionData, DataViewType.None, DataActionType.Insert, false, null, null, t);
                // dataId2 holds the invoice id alongside the transaction id in dataId.
                aLog.dataId2 = t.invoiceid;

                AuditLog_RecordAction.add(aLog);
            }

            return true;
        }

        /// <summary>
        /// Inserts a trans_pay row and returns its transid, or -1 when the insert or the lookup
        /// fails.
        /// </summary>
        public int createTransP( TransP t )
        {
            // A negative cashier id is stored as 1.
            if ( t.cashierid < 0 ) t.cashierid = 1;

            string sqlIn =
                new StringBuilder().Append( "insert into trans_pay (transid, day, invoiceid, pat_bal, ins_bal, insid, type, xml,locid,cashierid) values (" ).
                    Append( t.transid ).Append( ',' ).Append( validateDate( t.day ) ).Append( ',' ).Append( t.invoiceid ).Append( ',' ).Append
                    ( t.pat_bal ).Append( ',' ).Append
                    ( t.ins_bal ).Append( ',' ).Append( t.insid ).Append( ',' ).Append( t.type ).Append( ',' ).Append( validateStr( t.xml ) ).Append( ','
                    ).Append( t.locid ).Append( ',' ).Append( t.cashierid ).Append( ')' ).ToString();
            if ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) != 1 )
            {
                return -1;
            }

            // Unlike createTrans, the lookup runs even when the caller set transid, and the
            // returned value always comes from this query.
            string sqlQuery =
                new StringBuilder().Append("select max(transid) from trans_pay where invoiceid=").Append(t.invoiceid).Append(" and xml=").Append(
                    validateStr(t.xml)).Append(" and type=").Append(t.type).Append(" and insid=").Append(t.insid).Append(" and pat_bal=").Append(
                    t.pat_bal).Append(" and ins_bal=").Append(t.ins_bal).ToString();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery( sqlQuery );

            // A missing reader or empty result gives -1; the reader is closed in both cases.
            if ( dr == null || !dr.Read() ) {
                DatabaseReader.close( dr );
                return -1;
            }
            
            t.transid = dr.GetInt32( 0, null );
            dr.Close();

            if ( AuditLog_Status.auditLogIsEnabled() )
            {
                int patientId = 0;

                // The invoice's acctid is used as the patient id for the audit entry; it stays 0
                // when nothing is found.
                dr = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + t.invoiceid.ToString());
                if ( dr != null && dr.Read() )
                    patientId = dr.GetInt32( 0, null );

                DatabaseReader.close( dr );

                // NOTE dataid2, to be used for locating the proper child invoice, though this record may not be associated with a child invoice OR a parent invoice OR ANY invoice
                AuditLog_RecordAction aLog = new AuditLog_RecordAction(patientId, null, false, t.transid, null, "trans_pay", 0, sqlIn, DataType.TransactionPayment, DataViewType.None, DataActionType.Insert, false, null, null, t);
                aLog.dataId2 = t.invoiceid;

                AuditLog_RecordAction.add(aLog);
            }

            // Returns the key found by the lookup, which the object now also holds.
            return t.transid;
        }
        #endregion

    #region delete
        /// <summary>
        /// Hard-deletes one alert matched on account and alert id and logs the deleted Alert only
        /// when exactly one row was removed.
        /// </summary>
        public bool deleteAlert( Alert a ) {
            string sql =
                new StringBuilder().Append( "delete from alerts where acctid=" ).Append( a.acctid ).Append( " and alertid=" ).Append( a.alertid ).ToString();

            int success = SqlHandler.MainDatabaseHandler().runUpdate( sql, false );

            if ( success == 1 )
            {
                AuditLog_RecordAction.add(a.acctid, a.alertid, "alerts", 0, sql,
                    DataType.Alert, DataViewType.Alert, DataActionType.Delete, a);
            }

            return ( success == 1 );
        }
        /// <summary>
        /// A soft delete: the billing row is flagged deleted=1 rather than removed, and no audit
        /// entry is written.
        /// </summary>
        public bool deleteBill( string billid )
        {
            string sql = new StringBuilder().Append( "update billing set deleted=1 where billid=" ).Append( validateStr(billid) ).ToString();

            return ( SqlHandler.MainDatabaseHandler().runUpdate( sql, false ) == 1 );
        }
        /// <summary>
        /// Soft-deletes a contact lens order by setting cldeleted and last_updated, logging it as
        /// an update.
        /// </summary>
        public bool deleteContactOrder( ContactOrder co )
        {
            DateTime now = NORMETOClock.getNow();

            string sql = new StringBuilder().Append( "update contorders set cldeleted=1, last_updated=" ).Append( validateDateTime( now ) ).Append(" where acctid=" ).Append( co.acctid ).Append( " and orderid=" ).Append( co.fpid ).ToString();

            // The clone gets the deleted flag and timestamp the update writes; it is passed after
            // co, the position createRecall uses for its new record.
            ContactOrder old = BasicUtilities.clone<ContactOrder>( co );
            old.deleted = true;
            old.lastUpdatedDate = now;

            int deleted = SqlHandler.MainDatabaseHandler().runUpdate( sql, false );

            if ( deleted == 1 )
            {
                AuditLog_RecordAction.add( co.acctid, co.fpid, "contorders", 0, sql, DataType.ContactLensOrder, DataViewType.None, DataActionType.Update, co, old );
            }

            return ( deleted == 1 );

        }
        /// <summary>
        /// The icd10 type targets diag_code_icd10; every other type targets diag_code.
        /// </summary>
        public bool deleteDiagCode( DiagCode dc )
        {
            StringBuilder sql = new StringBuilder().Append( "delete from diag_code" );
            if ( dc.type == DiagCode.diagType.icd10 )
                sql.Append( "_icd10" );
            sql.Append( " where code=" ).Append( validateStr( dc.code ) );

            return ( SqlHandler.MainDatabaseHandler().runUpdate( sql.ToString(), false ) == 1 );
        }
        /// <summary>
        /// Deletes every row of the chosen diagnosis table, using the same table choice as
        /// deleteDiagCode.
        /// </summary>
        public bool deleteDiagCodes( DiagCode.diagType codeType )
        {
            string sql = "delete from diag_code";
            if ( codeType == DiagCode.diagType.icd10 )
                sql += "_icd10";

            return ( SqlHandler.MainDatabaseHandler().runUpdate( sql, false ) == 1 );
        }

        /// <summary>
        /// Sets an employee's active flag and last_updated, auditing the change with before and
        /// after Employee records.
        /// </summary>
        public bool setEmpActive( int empid, bool activeStatus ) {
            try {
                string sqlIn = new StringBuilder().Append( "update employees set active=" + getBool(activeStatus) + ",last_updated=now() where empid=" ).Append( empid ).ToString();
                // The current employee is read before the update so the audit can hold the prior
                // state; the clone differs only in active.
                Employee oldEmp = getEmployee(empid);
                Employee newEmp = BasicUtilities.clone<Employee>(oldEmp);
                newEmp.active = activeStatus;

                int inserted = SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false );

                // The entry uses 0 as its patient id, since the record is an employee.
                if ( inserted == 1 ) {
                    //add to the audit log
                    AuditLog_RecordAction aLog = new AuditLog_RecordAction(0, null, false, empid, null, "employees", 0, sqlIn,
                        DataType.Employee, DataViewType.None, DataActionType.Update, true, null, oldEmp, newEmp);
                    AuditLog_RecordAction.add( aLog );
                }

                return inserted == 1;
            } catch ( Exception ex ) {
            }

            return false;
        }
        public bool deleteFrame( int frameid, bool isDeleted )
        {
            // Writes the negation of isDeleted as a number: isDeleted true stores 0, false stores
            // 1.
            String sqlIn = new StringBuilder().Append( "update cniframes set frame_is_deleted = " + Convert.ToInt16( !isDeleted ).ToString() + " where cniframeid=" ).Append( frameid ).ToString();
            return ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) == 1 );
        }
        /// <summary>
        /// Flags the frame page row as deleted, audits that as an update, then hard-deletes the
        /// matching frame_for_vsp row and audits that too.
        /// </summary>
        public bool deleteFramePageData( FramePageData fpd )
        {
            string sqlIn = new StringBuilder().Append( "update framepage set fpdeleted=1 where acctid=" ).Append
                ( fpd.acctid ).Append( " and fpid=" ).Append( fpd.fpid ).ToString();

            // The clone carries the deleted flag and is passed after fpd, the same ordering
            // deleteContactOrder uses.
            FramePageData oldFp = BasicUtilities.clone<FramePageData>(fpd);
            oldFp.deleted = true;

            if ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) != 1 )
            {
                return false;
            }

            AuditLog_RecordAction.add( fpd.acctid, fpd.fpid, "framepage", 0, sqlIn, DataType.FramePageData, DataViewType.None, 
                DataActionType.Update, fpd, oldFp );

            sqlIn = new StringBuilder().Append("DELETE FROM frame_for_vsp WHERE acctid=").Append(fpd.acctid).Append(" AND fpid=").Append(
                fpd.fpid).ToString();

            AuditLog_RecordAction.AddWrapper wrap = null;

            // The frame_for_vsp record is read before its delete so the audit can hold its
            // contents.
            frameForVSP ffv = getFrameForVSP(fpd.acctid, fpd.fpid, out wrap);

            // False here means no frame_for_vsp record was found, while the framepage row has
            // already been flagged and audited.
            if ( ffv == null ) 
                return false;
            
            int success = SqlHandler.MainDatabaseHandler().runUpdate(sqlIn, false);
            
            if (success == 1) 
                AuditLog_RecordAction.add(fpd.acctid, fpd.fpid, "frame_for_vsp", 0, sqlIn, DataType.FrameForVsp, DataViewType.None, DataActionType.Delete, ffv);

            // The final result reflects only the frame_for_vsp delete.
            return success == 1;
        }
        /// <summary>
        /// Sets insdeleted to 1 or 0 from the flag; no audit entry is written.
        /// </summary>
        public bool changeInsuranceStatus(int insid, bool deleted)
        {
            string sql = new StringBuilder().Append("update insurance set insdeleted=").Append(deleted ? '1' : '0').Append(" where insid=").Append(
                insid).ToString();

            return SqlHandler.MainDatabaseHandler().runUpdate(sql, false) == 1;
        }
        public bool deleteLab( int manid )
        {
            string sqlIn =
                new StringBuilder().Append( "delete from cnilabs where manid=" ).Append( manid ).ToString();
            return ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) == 1 );
        }
        /// <summary>
        /// Removes every row in machines, so success means at least one row was deleted.
        /// </summary>
        public bool deleteMachines()
        {
            string sqlIn = "delete from machines";
            return SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) > 0;
        }
        public bool deleteMan( int manid )
        {
            string sqlIn =
                new StringBuilder().Append( "delete from cnimanufacturers where manid=" ).Append( manid ).ToString();
            return ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) == 1 );
        }
        /// <summary>
        /// type 0 targets manufacturers, 1 labs and 2 vendors; any other value returns false
        /// without running a query.
        /// </summary>
        public bool deleteMan( int type, int manid )
        {
            string sqlIn = "";
            if (type == 0)
                sqlIn = new StringBuilder().Append("delete from cnimanufacturers where manid=").Append(manid).ToString();
            else if (type == 1)
                sqlIn = new StringBuilder().Append("delete from cnilabs where manid=").Append(manid).ToString();
            else if (type == 2)
                sqlIn = new StringBuilder().Append("delete from cnivendors where manid=").Append(manid).ToString();

            if (!sqlIn.Equals(""))
                return (SqlHandler.MainDatabaseHandler().runUpdate(sqlIn, false) == 1);
            else
                return false;
        }
        /// <summary>
        /// Deletes a patient's photo only if one exists, logging the removed bytes.
        /// </summary>
        public bool deletePatPhoto( int acctid )
        {
            string sql = new StringBuilder().Append( "delete from pat_photos where acctid=" ).Append( acctid ).ToString();

            AuditLog_RecordAction.AddWrapper ad;
            // The photo is fetched first; an empty or missing photo ends the call with false
            // before anything is deleted.
            byte[] photo = getPatPhoto(acctid, out ad);

            if ( !photo.NotNullOrEmpty() ) return false;

            // require that the photo and the patient are in the database!
            int inserted = SqlHandler.MainDatabaseHandler().runUpdate( sql, false );

            if ( inserted == 1 )
            {
                // The audit record is built from the bytes read before the delete.
                PatPhoto pp = new PatPhoto(acctid, photo);

                AuditLog_RecordAction.add( acctid, null, "pat_photos", 0, sql, DataType.PatientPhoto, DataViewType.None, DataActionType.Delete, pp );
            }

            return ( inserted == 1 );
        }
        /// <summary>
        /// Deletes a file's info row, then its data row, using tables chosen by type; table picks a
        /// numbered data table.
        /// </summary>
        public bool deleteFile( int fid, int table, File.splitTableType type )
        {
            List<FileWrapper> fw;
            List<AuditLog_RecordAction.AddWrapper> ad;
            // Get the file based on type and fid to make sure we really get just 1 file.
            if ( !patFileSelect( type, fid, null, null, null, null, false, false, out fw, out ad ) )
                return false;

            // patFileSelect must succeed for the fid before this point, and its first result
            // supplies the audit details.
            String SPLIT = File.getInfoTable( type );
            String sqlIn = new StringBuilder().Append( "delete from " ).Append(  SPLIT ).Append(" where fid=" ).Append( fid ).ToString();
            if ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) != 1 )
            {
                return false;
            }


            // The copy has its data cleared so the audit entry holds only the file's metadata.
            File file = fw[0].file.MakeCopy<File>(true, true);
            file.data = null;

            AuditLog_RecordAction.add(fw[0].file.acctid, fw[0].file.fid, SPLIT, 0, sqlIn,
                File.getFileInfoDataType( type ), DataViewType.None, DataActionType.Delete, file
                );

            SPLIT = File.getDataTable( type );
            
            // The number is appended to the data table name: table 3 gives the name plus "3", and
            // table 0 uses the plain name.
            String SPLIT2 = table.ToString();
            if ( table == 0 )
                SPLIT2 = string.Empty;
            sqlIn = new StringBuilder().Append( "delete from " ).Append( SPLIT + SPLIT2 ).Append( " where fid=" ).Append( fid ).ToString();
            int d = SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false );
            
            // The result reflects only the data delete; the info row is already gone when this
            // runs.
            return d == 1;
        }
        /// <summary>
        /// An index of 0 drops the where clause and deletes every post letter; any other value
        /// deletes that letternum.
        /// </summary>
        public bool deletePostLetter( int index )
        {
            string sqlIn = new StringBuilder().Append( "delete from post_letter" ).Append( index != 0 ? new StringBuilder().Append( " where letternum=" ).Append( index ).ToString() : "" ).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) > 0;
        }
        /// <summary>
        /// Deletes recall rows for an account and recall id, logging one delete entry for each
        /// recall read beforehand.
        /// </summary>
        public bool deleteRecall( int acctid, int recid )
        {
            string sqlIn = new StringBuilder().Append( "delete from recall where acctid=" ).Append( acctid ).Append( " and recid=" ).Append( recid ).ToString();

            AuditLog_RecordAction.AddWrapper ad;
            // The recalls are read before the delete because the audit entries need their
            // contents.
            PatRecall[] recalls = getRecalls(acctid, recid, out ad);
            // Ends with false when nothing was found or the first element is null.
            if ( !recalls.NotNullOrEmpty() || recalls[0] == null )
                return false;

            // Starts as null and is passed by ref to ValneVo.Add for each recall.
            List<AuditLog_RecordAction> aLogList = null;

            foreach (PatRecall r in recalls)
            {
                AuditLog_RecordAction aLog = new AuditLog_RecordAction(acctid, null, false, r.recid, null, "recall", 0, sqlIn, DataType.PatRecall, DataViewType.None, DataActionType.Delete, false, null, r, null);
                ValneVo.Add( ref aLogList, aLog );
            }

            int deleted = SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false );

            // Entries are written only when at least one row was deleted.
            if ( deleted > 0 && aLogList.NotNullOrEmpty() )
            {
                foreach ( AuditLog_RecordAction aLog in aLogList )
                    AuditLog_RecordAction.add( aLog );
            }

            return deleted > 0;
        }
        public bool deleteRecallTemplate( RecallTemplate rt )
        {
            String sqlIn = new StringBuilder().Append( "delete from recalltemplates where rcid=" ).Append( rt.tempid ).ToString();

            return ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) == 1 );

        }
        public bool deleteRecallType( RecallType rt )
        {
            String sqlIn = new StringBuilder().Append( "delete from recalltypes where rtid=" ).Append( rt.rtid ).ToString();
            return ( SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) == 1 );
        }
        /// <summary>
        /// The rfid field supplies the id column value.
        /// </summary>
        public bool deleteRecForProc( RecForProc rfp )
        {
            string sqlIn = new StringBuilder().Append( "delete from recbyproc where id=" ).Append( rfp.rfid ).ToString();

            return SqlHandler.MainDatabaseHandler().runUpdate( sqlIn, false ) == 1;
        }

    #endregion
    }
}
