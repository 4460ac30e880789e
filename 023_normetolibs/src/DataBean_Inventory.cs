/*
 * Loads the inventory log entries for one item and account, ordered by day and time, and records
 * an audit entry only when the first returned entry is non-null.
 */
namespace normeto.libs
{
    using normeto.opti.utilities;
    using System.Linq;
    using System.Text;

    public partial class DataBean
    {
        /// <summary>
        /// The out wrapper stays null when no entry comes back, so callers can tell whether an
        /// audit record was made. The same SQL text is both run by getFrameLog and stored in the
        /// audit entry.
        /// </summary>
        public Frame_Log[] getInventoryLog(int fpid, int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql = new StringBuilder().Append("select fpid,acctid,day,dtime,type,notes,empid,logid from inv_log" +
                                                    " where fpid=").Append(fpid).Append(" and acctid=").Append(acctid).Append(" order by day,dtime").ToString();
            Frame_Log[] logArr = getFrameLog(sql);
            if(NORMETOArray.NotNullOrEmpty(logArr) && logArr[0] != null)
            {
                alAddWrap = AuditLog_RecordAction.add(acctid, null, "inv_log", 0, NORMETOAdmin.DataType.InventoryLog, sql, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Inventory Log");
            }
            return logArr;
        }
    }
}
