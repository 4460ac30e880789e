/*
 * Builds SQL text for the main database, runs it through SqlHandler, and turns the returned rows
 * into dictionaries, arrays and lists of patients, medication-record matches, medication-record
 * log entries, meaningful-use measures and patient reminders. Most readers follow one pattern: run
 * the query, return an empty result when the reader is null or has no first row, otherwise loop
 * with do/while over Read and then close the reader. When AuditLog_Status reports auditing
 * enabled, most methods build an AuditLog_RecordAction entry for the query, often handing it back
 * through an out parameter instead of keeping it. The meaningful-use methods share the mu_measures
 * table, where each row stores its account ids as one comma-joined string.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Threading.Tasks;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Returns one entry per account id whose mcs XML passes every filter given; each filter is
        /// optional and the filters are ANDed. The value is the medRecField value read from that
        /// row's XML when medRecField is nonzero, otherwise an empty string.
        /// </summary>
        public Dictionary<int, string> getAllPatsDrugMedRec(DateTime? drugMedRecStart, DateTime? drugMedRecEnd, Object drugCriteria, int medRecField, string medRecFieldValue)
        {
            Dictionary<int, string> results = new Dictionary<int, string>();
            string query = "SELECT acctid,xml FROM mcs WHERE xml<>''";
            // drug portion
            if (drugCriteria != null)
            {
                // A Medication with a non-empty RxCode is matched by that code; any other
                // non-string object is matched by its ToString text. For example, a Medication
                // with RxCode "123" searches for "123".
                if (drugCriteria is Medication && !String.IsNullOrEmpty(((Medication)drugCriteria).RxCode))
                    drugCriteria = ((Medication)drugCriteria).RxCode;
                else if (!(drugCriteria is string))
                    drugCriteria = drugCriteria.ToString();
                // Each pattern, such as '%<43>%abc%</43>%', only needs the text somewhere between
                // an opening and a later closing tag, because LIKE wildcards span any characters.
                // So the text can also match across several elements of the same tag.
                query += " AND (xml LIKE " + validateStr("%<43>%" + drugCriteria + "%</43>%") +
                    " OR xml LIKE " +validateStr("%<48>%" +  drugCriteria + "%</48>%") +
                    " OR xml LIKE " + validateStr("%<53>%" + drugCriteria + "%</53>%") +
                    " OR xml LIKE "+ validateStr("%<58>%" + drugCriteria + "%</58>%") +      
                    " or  xml like " +validateStr("%<drug_med_xml>%" + drugCriteria + "%</drug_med_xml>%") + ")";
            }
            // date of service criteria
            if (drugMedRecStart != null)
                query += " AND medical_record_date>=" + validateDate(drugMedRecStart);
            // Both date bounds are inclusive, and either may be null to leave that side of the
            // range open.
            if (drugMedRecEnd != null)
                query += " AND medical_record_date<=" + validateDate(drugMedRecEnd);
            // specific field value
            if (medRecField != 0)
            {
                // A null or empty value selects records whose XML has no opening tag for the field
                // at all. Otherwise the value must appear inside the field's tags: field 12 with
                // value "yes" adds LIKE '%<12>%yes%</12>%'.
                if (String.IsNullOrEmpty(medRecFieldValue))
                    query += " AND xml NOT LIKE " + validateStr("%<"+medRecField+">%");
                else
                    query += " AND xml LIKE " + validateStr("%<"+medRecField+">%" + medRecFieldValue + "%</"+medRecField+">%");
            }

            // The audit entry is written once, before the query runs, whether or not any rows come
            // back.
            AuditLog_RecordAction aLog = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                aLog = new AuditLog_RecordAction(0, null, true, null, null, "mcs", 0, query, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                aLog.subDataTypeList = MedComp.getSubDataTypeList();
                AuditLog_RecordAction.add(aLog);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr != null && dr.Read())
            {
                do
                {
                    // A patient can have several mcs rows. Only the first row returned for each
                    // acctid is kept, and the query has no ORDER BY, so the extracted value comes
                    // from whichever row the database returns first.
                    int acctid = dr.GetInt32(0, null);
                    if (!results.ContainsKey(acctid))
                    {
                        string value = String.Empty;
                        if (medRecField != 0)
                            value = MedComp.getValue(dr.GetString(1, null), medRecField);
                        results.Add(acctid, value);
                    }
                } while (dr.Read());
            }
            // The reader is closed after the loop on both the empty and the non-empty path.
            DatabaseReader.close(dr);
            return results;
        }

        /// <summary>
        /// Collects the log entries for one account and one medical-record date from mcs_log and
        /// from each numbered mcs_log table, keeping only rows whose XML has one of the opening
        /// tags -1 through -12. alAddWrapList gets an audit wrapper for each table that returned
        /// rows and is left null when none did.
        /// </summary>
        internal MedCompLog[] getMedCompLogsAllergy(int acctid, DateTime? date, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            List<MedCompLog> mcLogList = new List<MedCompLog>();

            // The condition !(i > Mcs_log_count) runs i from 0 through Mcs_log_count inclusive.
            // With a count of 2 it queries mcs_log, mcs_log1 and mcs_log2.
            for (int i = 0; !(i > Mcs_log_count); i++)
            {
                string count = i.ToString();
                // Index 0 maps to the table name without a numeric suffix.
                if (i == 0)
                    count = "";

                // build query
                string query = "SELECT time, empid, acctid, mc_date, xml, mcs_log_id, host, mr_start_time FROM mcs_log" + count + " WHERE acctid=" + acctid + " and mc_date=" + validateDate(date);

                query += " AND (";
                query += "xml LIKE '%<-1>%' OR xml LIKE '%<-2>%' OR xml LIKE '%<-3>%' OR xml LIKE '%<-4>%' OR ";
                query += "xml LIKE '%<-5>%' OR xml LIKE '%<-6>%' OR xml LIKE '%<-7>%' OR xml LIKE '%<-8>%' OR ";
                query += "xml LIKE '%<-9>%' OR xml LIKE '%<-10>%' OR xml LIKE '%<-11>%' OR xml LIKE '%<-12>%') ";
                // Rows are newest first within each table only. The returned array is concatenated
                // table by table, so it is not sorted as a whole.
                query += "ORDER BY time DESC, mcs_log_id DESC";
                
                // The wrapper for table i is built before the query runs, but it is only added to
                // alAddWrapList when that table produced at least one row.
                AuditLog_RecordAction.AddWrapper alw = null;
                if (AuditLog_Status.auditLogIsEnabled())
                    alw = AuditLog_RecordAction.add(acctid, null, "mcs_log", i, NORMETOAdmin.DataType.MedCompLog, query, NORMETOAdmin.DataActionType.Query);

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
                bool createdDistList = false;

                if (dr != null && dr.Read())
                {
                    createdDistList = true;
                    do
                    {
                        // Columns are not passed in select order: column 5 (mcs_log_id) goes
                        // before column 4 (xml), and column 6 (host) comes last.
                        MedCompLog mc = new MedCompLog(
                            (DateTime)getDate(dr, 0, null),
                            dr.GetInt32(1, null),
                            dr.GetInt32(2, null),
                            getDate(dr, 3, null),
                            dr.GetInt32(5, null),
                            getString(dr, 4, null),
                            getString(dr, 6, null));
                        // The stored record date supplies the day, and mr_start_time supplies the
                        // time of day when it parses. A start time of 14:30:05 gives that same day
                        // at 14:30:05; if it does not parse, the date stays as read.
                        DateTime date1 = (DateTime)mc.med_rec_date;
                        DateTime? date2 = getTime(getString(dr, 7, null));
                        if (date2 != null)
                            mc.med_rec_date = new DateTime(date1.Year, date1.Month, date1.Day, ((DateTime)date2).Hour, ((DateTime)date2).Minute, ((DateTime)date2).Second);
                        mcLogList.Add(mc);

                    } while (dr.Read());
                }
                DatabaseReader.close(dr);
                if (AuditLog_Status.auditLogIsEnabled() && createdDistList)
                    ValneVo.Add(ref alAddWrapList, alw);
            }
            return mcLogList.ToArray();
        }

        /// <summary>
        /// Flattens the drug orders from every MedComp record of the account into one list, in
        /// record order. The out wrapper accumulates the data types reported by each record's own
        /// wrapper through addDataTypesFromOther.
        /// </summary>
        public List<BasicOrder> getMedRecDrugs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            AuditLog_RecordAction.AddWrapper alw = null;
            MedComp[] mcs = getMedComp(acctid, out alw);
            List<BasicOrder> basicOrders = new List<BasicOrder>();
            for (int i = 0; i < mcs.Length; i++)
            {
                AuditLog_RecordAction.AddWrapper actualAlw = null;
                List<BasicOrder> bos = mcs[i].getMedRecDrugs(out actualAlw);
                for (int j = 0; j < bos.Count; j++)
                    basicOrders.Add(bos[j]);

                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, actualAlw);
            }
            return basicOrders;
        }

        /// <summary>
        /// Uses one of two strategies. Fewer than 5000 ids are sent to the database as an IN list
        /// and handled by the string-query overload. A null array or a larger one loads the whole
        /// patients table, filters it in memory in parallel, and sorts by last, first and middle
        /// name.
        /// </summary>
        public Patient[] getPatients(int[] acctids, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            StringBuilder sb = new StringBuilder();

            // For example, 4999 ids take the IN-list branch, while 5000 ids, or a null array, read
            // every patient row.
            if (acctids != null && acctids.Length < 5000)
            {
                sb.Append("select " + getPatientStr() + " from patients where acctid in (");
                for (int i = 0; i < acctids.Length; i++)
                {
                    if (i != 0)
                        sb.Append(',');
                    sb.Append(acctids[i]);
                }
                sb.Append(')');
                return getPatients(sb.ToString(), null, out alAddWrap);
            }
            else
            {
                sb.Append("select " + getPatientStr() + " from patients");

                AuditLog_RecordAction.AddWrapper alw = null;
                if (AuditLog_Status.auditLogIsEnabled())
                    alw = AuditLog_RecordAction.add(0, NORMETOArray.ToList(acctids), false, null, null, "patients", 0, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, sb.ToString(), NORMETOAdmin.DataActionType.Query);

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());

                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return new Patient[0];
                }
                else
                {
                    // A null setting leaves ParallelOptions at its default, which places no limit
                    // on concurrency.
                    int? maxDegreeOfParallelism = NORMETOAdmin.Admin.MaxDegreeOfParallelism;
                    // ConcurrentBag is used because rows are added from several threads at once.
                    // The bag's order is arbitrary, which is why the list is sorted afterwards.
                    ConcurrentBag<Patient> patBag = new ConcurrentBag<Patient>();
                    if (EvvoNixTable.NotNullOrEmpty(dr.dt))
                    {
                        ParallelOptions po = new ParallelOptions();
                        if (maxDegreeOfParallelism != null)
                            po.MaxDegreeOfParallelism = (int)maxDegreeOfParallelism;
                        // Each iteration reads its row by index from dr.dt instead of advancing
                        // the reader. Each row's acctid is looked up with a linear Contains over
                        // acctids.
                        Parallel.For(0, dr.dt.Rows.Count, po, (row) =>
                        {
                            int acctid = dr.GetInt32(0, row);
                            if (acctids == null)
                                patBag.Add(getPatient(dr, row));
                            else if (acctids.Contains(acctid))
                                patBag.Add(getPatient(dr, row));
                        });
                    }
                    List<Patient> patients = patBag.ToList();
                    ValneVo.Parallel<Patient> pl = new ValneVo.Parallel<Patient>();
                    patients = pl.Sort(patients, Patient.CompareLastFirstMiddleName(), null, maxDegreeOfParallelism);
                    dr.Close();

                    // The audit wrapper is handed out only when at least one patient matched.
                    if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(patients))
                        alAddWrap = alw;

                    return patients.ToArray();
                }
            }
        }

        /// <summary>
        /// Has the same contract as getPatients, with a threshold of 100 ids and sequential
        /// reading. The full-table query is ordered by last name, then first name in SQL, and
        /// matching rows are appended in reader order, so no sort happens in memory. It reads
        /// through runQuery_old.
        /// </summary>
        public Patient[] getPatients_old(int[] acctids, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            StringBuilder sb = new StringBuilder();

            if (acctids != null && acctids.Length < 100)
            {
                sb.Append("select " + getPatientStr() + " from patients where acctid in (");
                for (int i = 0; i < acctids.Length; i++)
                {
                    if (i != 0)
                        sb.Append(',');
                    sb.Append(acctids[i]);
                }
                sb.Append(')');
                return getPatients(sb.ToString(), null, out alAddWrap);
            }
            else
            {
                sb.Append("select " + getPatientStr() + " from patients");
                sb.Append(" order by patient_last_name asc, patient_first_name asc");

                AuditLog_RecordAction.AddWrapper alw = null;
                if (AuditLog_Status.auditLogIsEnabled())
                    alw = AuditLog_RecordAction.add(0, NORMETOArray.ToList(acctids), false, null, null, "patients", 0, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>{ NORMETOAdmin.SubDataType.Demographics }, sb.ToString(), NORMETOAdmin.DataActionType.Query);

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery_old(sb.ToString(), true, null);

                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return new Patient[0];
                }
                else
                {
                    List<Patient> patients = new List<Patient>();

                    do
                    {
                        int acctid = dr.GetInt32(0, null);
                        if (acctids == null)
                            patients.Add(getPatient(dr, null));
                        else
                        {
                            // This is a linear scan. The break stops at the first match, so
                            // duplicate ids in acctids do not add a patient twice.
                            for (int i = 0; i < acctids.Length; i++)
                            {
                                if (acctids[i] == acctid)
                                {
                                    patients.Add(getPatient(dr, null));
                                    break;
                                }
                            }
                        }
                    } while (dr.Read());
                    dr.Close();

                    if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(patients))
                        alAddWrap = alw;

                    return patients.ToArray();
                }
            }
        }

        /// <summary>
        /// Groups the records from getMedComp by acctid. Groups appear in the order each acctid is
        /// first seen, and records keep their order within a group; nothing is sorted. Account ids
        /// 7, 3, 7 give [[7, 7], [3]].
        /// </summary>
        public List<MedComp[]> getMedCompsSortById(DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<List<MedComp>> mclists = new List<List<MedComp>>();
            MedComp[] mcslist = getMedComp(start, end, out alAddWrap);

            for (int i = 0; i < mcslist.Length; i++)
            {
                bool addedToList = false;

                // Each group is compared by its first element; every group holds at least one
                // record because it is created with one.
                for (int j = 0; j < mclists.Count; j++)
                {
                    if (mcslist[i].acctid == mclists[j][0].acctid)
                    {
                        mclists[j].Add(mcslist[i]);
                        addedToList = true;
                        break;
                    }
                }

                if (!addedToList)
                {
                    List<MedComp> mcs = new List<MedComp>();
                    mcs.Add(mcslist[i]);
                    mclists.Add(mcs);
                }
            }

            List<MedComp[]> medcomps = new List<MedComp[]>();
            for (int i = 0; i < mclists.Count; i++)
            {
                medcomps.Add(mclists[i].ToArray());
            }

            return medcomps;
        }

        /// <summary>
        /// Inserts one mu_measures row holding the type, the database's NOW(), the employee, and
        /// the account ids as one comma-joined string. It returns result &lt; 1, and returns false
        /// when auditing is on but the inserted row's id cannot be read back.
        /// </summary>
        public bool writeMeaningfulUseMeasure(MeaningfulUseFieldType type, int empid, int[] acctids)
        {
            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO mu_measures (type, time, empid, acctids) VALUES (");
            query.Append((int)type).Append(", NOW(), ").Append(empid).Append(", ");
            string values = "";
            // Each id is followed by a comma, and the trailing comma is removed afterwards, so {4,
            // 9, 12} becomes "4,9,12".
            for (int i = 0; i < acctids.Length; i++)
            {
                values += acctids[i] + ",";
            }
            if (values != "")
                values = values.Remove(values.Length - 1);
            query.Append(validateStr(values)).Append(')');
            int result = SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(), false);

            if (AuditLog_Status.auditLogIsEnabled() && result == 1)
            {
                MU_Measure mum = null;
                // The new row is found as the highest id with the same type, employee and acctids
                // string. The MU_Measure is built with the local DateTime.Now, not the stored
                // NOW() value, and passes 0 as its fourth argument.
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select max(id) from mu_measures where type=" + ((int)type).ToString() + " and empid=" + empid.ToString() + " and acctids=" + validateStr(values));
                if (dr != null && dr.Read())
                {
                    mum = new MU_Measure(dr.GetInt32(0, null), type, empid, 0, DateTime.Now, NORMETOArray.ToList(acctids));
                    DatabaseReader.close(dr);
                }
                else
                {
                    DatabaseReader.close(dr);
                    return false;
                }

                AuditLog_RecordAction aLog = new AuditLog_RecordAction(0, NORMETOArray.ToList(acctids), false, mum.id, null, "mu_measures", 0, query.ToString(), NORMETOAdmin.DataType.MeaningfulUseMeasure, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, false, null, null, mum);
                AuditLog_RecordAction.add(aLog);
            }

            return result < 1;
        }

        /// <summary>
        /// Makes the end date inclusive by querying time &lt; end plus one day: an end at midnight
        /// of a day covers rows up to the following midnight. Returns distinct account ids in
        /// first-seen order.
        /// </summary>
        public int[] readMeaningfulUseMeasure(MeaningfulUseFieldType type, DateTime start, DateTime end)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT acctids FROM mu_measures WHERE type=").Append((int)type);
            query.Append(" AND time>=").Append(validateDateTime(start)).Append(" AND time<").Append(validateDateTime(end.AddDays(1)));
            AuditLog_RecordAction.add(0, true, null, "mu_measures", 0, NORMETOAdmin.DataType.MeaningfulUseMeasure, query.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new int[0];
            }
            else
            {
                List<int> acctids = new List<int>();

                do
                {
                    string acctidLine = dr.GetString(0, null);
                    // RemoveEmptyEntries drops empty pieces, so "4,,9" yields 4 and 9. Pieces that
                    // fail int.Parse are skipped by the empty catch.
                    string[] acctidArr = acctidLine.Split(new string[] { ","}, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < acctidArr.Length; i++)
                    {
                        try
                        {
                            int acctid = int.Parse(acctidArr[i]);
                            if (!acctids.Contains(acctid))
                                acctids.Add(acctid);
                        }
                        catch (Exception)
                        { }
                    }
                } while (dr.Read());
                dr.Close();
                return acctids.ToArray();
            }
        }

        /// <summary>
        /// Produces one MU_Measure per account id in each row, so a row listing three ids gives
        /// three measures. Duplicates are dropped with List.Contains, which depends on how
        /// MU_Measure defines equality. The range bounds are formatted with validateDate, with end
        /// plus one day as the exclusive upper bound.
        /// </summary>
        public MU_Measure[] readMeaningfulUseMeasures(DateTime start, DateTime end)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT type, empid, time, acctids FROM mu_measures WHERE time>=").Append(validateDate(start)).Append(" AND time<").Append(validateDate(end.AddDays(1)));
            AuditLog_RecordAction.add(0, true, null, "mu_measures", 0, NORMETOAdmin.DataType.MeaningfulUseMeasure, query.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new MU_Measure[0];
            }
            else
            {
                List<MU_Measure> mums = new List<MU_Measure>();

                do
                {
                    MeaningfulUseFieldType type = (MeaningfulUseFieldType)dr.GetInt32(0, null);
                    int empid = dr.GetInt32(1, null);
                    DateTime time = (DateTime)getDate(dr, 2, null);
                    string acctidLine = dr.GetString(3, null);
                    string[] acctidArr = acctidLine.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < acctidArr.Length; i++)
                    {
                        try
                        {
                            int acctid = int.Parse(acctidArr[i]);
                            MU_Measure mum = new MU_Measure(type, empid, acctid, time);
                            if (!mums.Contains(mum))
                                mums.Add(mum);
                        }
                        catch (Exception)
                        { }
                    }
                } while (dr.Read());
                dr.Close();
                return mums.ToArray();
            }
        }

        /// <summary>
        /// Reads every reminder row and resolves its medRecFieldId against fields by fid. If no
        /// field matches, medRecField is null. fields must be non-null whenever at least one row
        /// exists.
        /// </summary>
        internal PatReminder[] getPatReminders(Field[] fields)
        {
            string query = "SELECT name, ageFrom, ageTo, drug, medRecFieldId, medRecValue, labCodes, labStandard, labValuesGt, labValuesLt, diagCodes FROM pat_reminders";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new PatReminder[0];
            }
            else
            {
                List<PatReminder> pats = new List<PatReminder>();

                do
                {
                    int medRecFieldId = dr.GetInt32(4, null);
                    Field medRecField = null;

                    for (int i = 0; i < fields.Length; i++)
                    {
                        if (fields[i].fid == medRecFieldId)
                        {
                            medRecField = fields[i];
                            break;
                        }
                    }

                    // The constructor receives the stored text columns as read, including the age
                    // bounds and lab values; only column 4 is replaced by the resolved Field.
                    pats.Add(new PatReminder(
                        getString(dr, 0, null),
                        getString(dr, 1, null),
                        getString(dr, 2, null),
                        getString(dr, 3, null),
                        medRecField,
                        getString(dr, 5, null),
                        getString(dr, 6, null),
                        getString(dr, 7, null),
                        getString(dr, 8, null),
                        getString(dr, 9, null),
                        getString(dr, 10, null)));
                } while (dr.Read());
                dr.Close();

                return pats.ToArray();
            }
        }

        /// <summary>
        /// Looks up a reminder by name, then inserts a new row when none exists, or updates the
        /// found row by its id. It returns true only when exactly one row was affected, and a null
        /// medRecField is stored as 0.
        /// </summary>
        public bool savePatReminder(PatReminder reminder)
        {
            StringBuilder query = new StringBuilder();
            int medRecFieldId = 0;
            if (reminder.medRecField != null)
                medRecFieldId = reminder.medRecField.fid;
            string findQuery = "SELECT id FROM pat_reminders WHERE name=" + validateStr(reminder.name);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(findQuery);
            
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                query.Append("INSERT INTO pat_reminders (name, ageFrom, ageTo, drug, medRecFieldId, medRecValue, labCodes, labStandard, labValuesGt, labValuesLt, diagCodes) VALUES (");
                query.Append(validateStr(reminder.name)).Append(',').Append(validateStr(reminder.ageFrom)).Append(',').Append(validateStr(reminder.ageTo));
                query.Append(',').Append(validateStr(reminder.drug)).Append(',').Append(medRecFieldId).Append(',').Append(validateStr(reminder.medRecValue)).Append(',').Append(validateStr(reminder.labCodes));
                query.Append(',').Append(validateStr(reminder.labStandard)).Append(',').Append(validateStr(reminder.labValuesGt)).Append(',').Append(validateStr(reminder.labValuesLt)).Append(',').Append(validateStr(reminder.diagCodes));
                query.Append(");");
                return SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(), false) == 1;
            }
            else
            {
                // If several rows share the name, only the first id returned is updated. Updating
                // by primary key leaves any other rows with that name untouched.
                int primaryKey = dr.GetInt32(0, null);
                dr.Close();
                query.Append("UPDATE pat_reminders SET name=").Append(validateStr(reminder.name)).Append(", ageFrom=").Append(validateStr(reminder.ageFrom)).Append(", ageTo=").Append(validateStr(reminder.ageTo));
                query.Append(", drug=").Append(validateStr(reminder.drug)).Append(", medRecFieldId=").Append(medRecFieldId).Append(", medRecValue=").Append(validateStr(reminder.medRecValue)).Append(", labCodes=").Append(validateStr(reminder.labCodes));
                query.Append(", labStandard=").Append(validateStr(reminder.labStandard)).Append(", labValuesGt=").Append(validateStr(reminder.labValuesGt)).Append(", labValuesLt=").Append(validateStr(reminder.labValuesLt)).Append(", diagCodes=").Append(validateStr(reminder.diagCodes));
                query.Append(" WHERE id=").Append(primaryKey);
                return SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(), false) == 1;
            }
        }
    }
}
