/*
 * Maps one row of prescription_record_mu through a lazily built column list and per-column
 * setters, and its nested Task builds per-doctor e-prescribing counts for a period. Those counts
 * come only from imported provider reports: addImported appends their rows to a static list shared
 * by every Task run in the process. calculate must be given a TaskData; it filters that list under
 * importedLock and fills the TaskData with the matching records, an empid-sorted copy and a stats
 * table. taskCompleted then passes the same TaskData to the caller's delegate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.MU
{
    /// <summary>
    /// One e-prescribed prescription as the e-Prescribing measure counts it, read from
    /// prescription_record_mu. controlSchedule above 0 marks a controlled substance.
    /// </summary>
    public class MeaningfulUse_Record_EprescribePrescription : NORMETOObject
    {
        /// <summary>
        /// Sent is the only member and has the value 0, so a stored transmission_method of 0 reads
        /// back as Sent.
        /// </summary>
        public enum TransmissionMethodEnum
        {
            Sent
        }

        public DateTime? rxDate;
        public int? controlSchedule;
        public int? transmissionMethod;

        /// <summary>
        /// The provider-report row (normeto.opti.allscript.Import.Prescription) this record was
        /// imported from; null for a record read from the database.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public object prescription;

        /// <summary>
        /// Null when no transmission method is stored.
        /// </summary>
        public TransmissionMethodEnum? transmissionMethodEnum
        {
            // The cast does not check the number, so a stored 3 becomes (TransmissionMethodEnum)3;
            // it does not equal Sent and is not counted as sent.
            get { return transmissionMethod.HasValue ? (TransmissionMethodEnum?)transmissionMethod.Value : null; }
            set { transmissionMethod = value.HasValue ? (int?)value.Value : null; }
        }

        public MeaningfulUse_Record_EprescribePrescription() : base() { }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is MeaningfulUse_Record_EprescribePrescription)) return false;
            MeaningfulUse_Record_EprescribePrescription other = (MeaningfulUse_Record_EprescribePrescription)obj;
            // Nullable.Equals treats two nulls as equal and null against a value as different;
            // only when all three own fields match is the base comparison reached.
            if (!Nullable.Equals(rxDate, other.rxDate) || !Nullable.Equals(controlSchedule, other.controlSchedule) || !Nullable.Equals(transmissionMethod, other.transmissionMethod))
                return false;
            return NORMETOObject.Equals((NORMETOObject)this, (NORMETOObject)other);
        }

        public override int GetHashCode()
        {
            // Only the base members feed the hash, so records that differ in rxDate,
            // controlSchedule or transmissionMethod may share a hash code; equal records still
            // always get equal hashes.
            return BaseGetHashCode();
        }

        public override void Copy(NORMETOObject source)
        {
            // The one-argument form copies the id as well and does a full copy, not a partial one.
            Copy(source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            // A null source or one of another type leaves this object unchanged. The prescription
            // reference is not copied, so a copy of an imported record has a null prescription.
            if (source == null || !(source is MeaningfulUse_Record_EprescribePrescription)) return;
            MeaningfulUse_Record_EprescribePrescription src = (MeaningfulUse_Record_EprescribePrescription)source;
            rxDate = src.rxDate;
            controlSchedule = src.controlSchedule;
            transmissionMethod = src.transmissionMethod;
            BaseCopy(source, copyId, partialClone);
        }

        public override string TableName { get { return "prescription_record_mu"; } }

        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        static List<SqlColumn> sqlColumnList;
        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        static bool sqlColumnList_isInit = false;
        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        static readonly object sqlColumnList_lockObj = new object();
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked initialisation. The flag is set only after the list is filled and
                // sorted, and the second check inside the lock stops two first callers from both
                // building it.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            // id, created_datetime, locid, empid and acctid have no case of their
                            // own in setMemberFromSqlValue; they are handled by
                            // setBaseMemberFromSqlValue.
                            sqlColumnList = new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn("id",                  SqlColumn.DataType.Int64),
                                new SqlColumn("created_datetime",    SqlColumn.DataType.DateTime),
                                new SqlColumn("rx_datetime",         SqlColumn.DataType.DateTime),
                                new SqlColumn("locid",               SqlColumn.DataType.Int32),
                                new SqlColumn("empid",               SqlColumn.DataType.Int32),
                                new SqlColumn("acctid",              SqlColumn.DataType.Int32),
                                new SqlColumn("control_schedule",    SqlColumn.DataType.Int32),
                                new SqlColumn("transmission_method", SqlColumn.DataType.Int32)
                            });
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

        /// <summary>
        /// Collects the prescriptions of the imported provider reports for a set of doctors and
        /// a period, with each doctor's counts.
        /// </summary>
        public class Task : NORMETOTask
        {
            public enum TaskType { Multiple }

            static readonly object importedLock = new object();
            static List<MeaningfulUse_Record_EprescribePrescription> importedList;

            /// <summary>
            /// Keeps the rows of an imported provider report, as records of the given doctor, for
            /// the runs that follow in this session.
            /// </summary>
            public static int addImported(int empid, List<normeto.opti.allscript.Import.Prescription> prescList)
            {
                // Returns how many records were added; null entries are skipped and not counted,
                // so a list of five with one null returns 4. Each call appends, so importing the
                // same report twice adds its rows twice.
                int cnt = 0;
                if (prescList == null) return cnt;
                lock (importedLock)
                {
                    foreach (normeto.opti.allscript.Import.Prescription rx in prescList)
                    {
                        if (rx == null) continue;
                        MeaningfulUse_Record_EprescribePrescription rec = new MeaningfulUse_Record_EprescribePrescription();
                        rec.empid = empid;
                        rec.rxDate = rx.RxDateTime;
                        rec.controlSchedule = rx.RxScheduleUsedInt;
                        // Any character other than 'E' leaves transmissionMethod null, and the
                        // record then never counts as sent.
                        if (rx.transmissionMethodChar == 'E') rec.transmissionMethodEnum = TransmissionMethodEnum.Sent;
                        rec.prescription = rx;
                        ValneVo.Add(ref importedList, rec);
                        cnt++;
                    }
                }
                return cnt;
            }

            public static void calculate(NORMETOTaskData data)
            {
                // Any other data type, or null, throws a plain Exception.
                if (data == null || !(data is TaskData)) throw new Exception();
                TaskData wrap = (TaskData)data;

                List<MeaningfulUse_Record_EprescribePrescription> list = null;
                lock (importedLock)
                {
                    // The date range includes both ends and is compared with the full time. A
                    // record without rxDate is dropped, and a null or empty DocEmpidList selects
                    // nothing. The selected records are the same objects held in importedList, not
                    // copies.
                    if (importedList != null)
                        foreach (MeaningfulUse_Record_EprescribePrescription rec in importedList)
                            if (rec.rxDate.HasValue && rec.rxDate.Value >= wrap.StartDate && rec.rxDate.Value <= wrap.EndDate
                                && wrap.DocEmpidList != null && wrap.DocEmpidList.Contains(rec.empid))
                                ValneVo.Add(ref list, rec);
                }

                // When nothing matched, list stays null, so both result lists on the TaskData are
                // null rather than empty.
                List<MeaningfulUse_Record_EprescribePrescription> empidSortedList = null;
                if (list != null)
                {
                    empidSortedList = new List<MeaningfulUse_Record_EprescribePrescription>(list);
                    empidSortedList.Sort(NORMETOObject.CompareEmpid());
                }

                DataTable dt = new DataTable("StatsTable");
                dt.Columns.Add("Empid", typeof(int));
                dt.Columns.Add("Stats", typeof(string));
                // The Empid 0 row totals every matched record; one row per listed doctor follows
                // in DocEmpidList order, and a doctor listed twice gets two rows. With doctors {5,
                // 7}, three matches for 5 and one for 7, the rows are (0, 4 prescriptions), (5, 3)
                // and (7, 1).
                dt.Rows.Add(0, getStatsStr(list, 0));
                if (wrap.DocEmpidList != null)
                    foreach (int empid in wrap.DocEmpidList)
                        dt.Rows.Add(empid, getStatsStr(list, empid));

                wrap.PrescriptionRecMuList = list;
                wrap.PrescriptionRecMuEmpidSortedList = empidSortedList;
                wrap.StatsDt = dt;
                wrap.Success = true;
            }

            /// <summary>
            /// The counts of one doctor's records, or of all of them for empid 0.
            /// </summary>
            static string getStatsStr(List<MeaningfulUse_Record_EprescribePrescription> list, int empid)
            {
                int total = 0, sent = 0, controlled = 0;
                if (list != null)
                    foreach (MeaningfulUse_Record_EprescribePrescription rec in list)
                    {
                        // An empid of 0 or less counts every record; a positive one counts only
                        // that doctor's records.
                        if (empid > 0 && rec.empid != empid) continue;
                        total++;
                        if (rec.transmissionMethodEnum == TransmissionMethodEnum.Sent) sent++;
                        // A null or 0 schedule is not counted as controlled; only a schedule above
                        // 0 is.
                        if (rec.controlSchedule.HasValue && rec.controlSchedule.Value > 0) controlled++;
                    }
                return "Prescriptions: " + total + Environment.NewLine
                    + "Sent electronically: " + sent + Environment.NewLine
                    + "Controlled substances: " + controlled;
            }

            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData)) throw new Exception();
                TaskData wrap = (TaskData)data;
                // With no delegate set, the results stay on the TaskData and nobody is told.
                if (wrap.TaskCompleteDel != null) wrap.TaskCompleteDel(wrap);
            }

            public class TaskData : NORMETOTaskData_ValvaRel
            {
                public delegate void TaskComplete(TaskData wrap);
                private TaskComplete taskCompleteDel; public TaskComplete TaskCompleteDel { get { return taskCompleteDel; } }
                private TaskType task; public TaskType TaskProp { get { return task; } }
                private DateTime startDate; public DateTime StartDate { get { return startDate; } }
                private DateTime endDate; public DateTime EndDate { get { return endDate; } }
                private List<int> docEmpidList; public List<int> DocEmpidList { get { return docEmpidList; } }

                public List<MeaningfulUse_Record_EprescribePrescription> PrescriptionRecMuList;
                public List<MeaningfulUse_Record_EprescribePrescription> PrescriptionRecMuEmpidSortedList;
                public DataTable StatsDt;

                /// <summary>
                /// The base receives fixed values for its other settings; async is not passed to it
                /// and is set on the inherited field only after the base constructor has run.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, bool async, TaskType task,
                    DateTime startDate, DateTime endDate, List<int> docEmpidList, TaskComplete taskCompleteDel, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, true, false, ctrlList)
                {
                    this.async = async; this.task = task; this.startDate = startDate; this.endDate = endDate;
                    this.docEmpidList = docEmpidList; this.taskCompleteDel = taskCompleteDel;
                }
            }
        }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                // The casts unbox the column value directly, so a boxed value of any other type,
                // such as a long for an Int32 column, throws InvalidCastException. Columns without
                // their own case go to the base setter.
                case "rx_datetime": rxDate = (DateTime?)colVal.value; break;
                case "control_schedule": controlSchedule = (int?)colVal.value; break;
                case "transmission_method": transmissionMethod = (int?)colVal.value; break;
                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }
    }
}
