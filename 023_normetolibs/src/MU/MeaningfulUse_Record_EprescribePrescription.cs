using System;
using System.Collections.Generic;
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
        public enum TransmissionMethodEnum
        {
            Sent
        }

        public DateTime? rxDate;
        public int? controlSchedule;
        public int? transmissionMethod;

        /// <summary>
        /// Null when no transmission method is stored.
        /// </summary>
        public TransmissionMethodEnum? transmissionMethodEnum
        {
            get { return transmissionMethod.HasValue ? (TransmissionMethodEnum?)transmissionMethod.Value : null; }
            set { transmissionMethod = value.HasValue ? (int?)value.Value : null; }
        }

        public MeaningfulUse_Record_EprescribePrescription() : base() { }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is MeaningfulUse_Record_EprescribePrescription)) return false;
            MeaningfulUse_Record_EprescribePrescription other = (MeaningfulUse_Record_EprescribePrescription)obj;
            if (!Nullable.Equals(rxDate, other.rxDate) || !Nullable.Equals(controlSchedule, other.controlSchedule) || !Nullable.Equals(transmissionMethod, other.transmissionMethod))
                return false;
            return NORMETOObject.Equals((NORMETOObject)this, (NORMETOObject)other);
        }

        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public override void Copy(NORMETOObject source)
        {
            Copy(source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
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
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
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

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "rx_datetime": rxDate = (DateTime?)colVal.value; break;
                case "control_schedule": controlSchedule = (int?)colVal.value; break;
                case "transmission_method": transmissionMethod = (int?)colVal.value; break;
                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }
    }
}
