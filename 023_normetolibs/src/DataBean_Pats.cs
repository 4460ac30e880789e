/*
 * Loads the active patients sharing a family id, optionally leaving one account out, and records a
 * demographics audit entry narrowed to the accounts actually returned.
 */
namespace normeto.libs
{
    using normeto.opti.utilities;
    using System;
    using System.Collections.Generic;
    using System.Text;
    
    public partial class DataBean
    {
        /// <summary>
        /// Same as the overload below without excluding any account.
        /// </summary>
        public Pat[] getLinkedPats(int family_id, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getLinkedPats(family_id, null, out alAddWrap);
        }
        
        /// <summary>
        /// family_id 0 returns an empty array without querying. Rows are mapped by getPatInfo, so
        /// this column order must match what it reads. No rows or an exception also return an empty
        /// array. The audit wrapper is returned only when rows were read, with allPatients cleared
        /// and its account list replaced by the returned acctids.
        /// </summary>
        public Pat[] getLinkedPats(int family_id, int? ignoreAcctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if(family_id != 0)
            {
                try
                {
                    StringBuilder sb = new StringBuilder().Append("select acctid, family_id,patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn, patient_nickname, patient_home_phone,active,day=last_update,patient_address1,eppointid,balance,ins_balance,last_exam,locid from patients where active=1 and family_id=").Append(family_id);
                    // For example, ignoreAcctid 42 appends " and !(acctid = 42)".
                    if(ignoreAcctid != null)
                        sb.Append(" and !(acctid = ").Append(ignoreAcctid.Value).Append(')');
                    AuditLog_RecordAction.AddWrapper alAddWrapLinked = AuditLog_RecordAction.add2(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, sb.ToString(), NORMETOAdmin.DataActionType.Query);
                    DatabaseReader drLinked = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                    if(drLinked == null || !drLinked.Read())
                    {
                        DatabaseReader.close(drLinked);
                        goto Error;
                    }
                    List<Pat> linkedList = new List<Pat>();
                    List<int> acctidList = null;
                    do
                    {
                        Pat pinfo = getPatInfo(drLinked);
                        linkedList.Add(pinfo);
                        ValneVo.Add(ref acctidList, pinfo.acctid);
                    }
                    while(drLinked.Read());
                    drLinked.Close();
                    // Before this point the entry was recorded for account 0 with the flag
                    // argument true; these assignments narrow it to the listed accounts.
                    if(ValneVo.NotNullOrEmpty(linkedList) && alAddWrapLinked != null && alAddWrapLinked.auditLog != null && ValneVo.NotNullOrEmpty(acctidList))
                    {
                        alAddWrapLinked.auditLog.acctid = 0;
                        alAddWrapLinked.auditLog.acctidList = acctidList;
                        alAddWrapLinked.auditLog.allPatients = false;
                        alAddWrap = alAddWrapLinked;
                    }
                    return linkedList.ToArray();
                }
                catch(Exception) {}
            }
            Error:
            return new Pat[0];
        }
    }
}
