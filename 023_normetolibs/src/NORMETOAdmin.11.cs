/*
 * Merges one patient account (acctid) into another (newacctid) by filling the target's empty
 * demographics from the source and moving or copying the source's related records, then returns a
 * line-per-step text summary. Demographics and balances are settled first. Comments, alerts,
 * appointments, reminders, contact-lens and frame orders, invoices, medical and prescription
 * records, images, photos and insurance card pictures follow in that fixed order. When audit
 * logging is enabled, most steps record audit actions, and the update-based steps add them only
 * after the SQL update reports changed rows. Any exception ends the merge with a logged error, a
 * message box and an empty result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Linq;
using System.Text;



using WelneVex;
using NORMETO_Interface;
using VelteRix;
using normeto.opti.utilities;
using NORMETO.VSP.Interface;


namespace normeto.libs
{
	public partial class NORMETOAdmin:IAdmin {
        /// <summary>
        /// Returns the summary lines joined by CRLF, or an empty string when either id is below 2
        /// or any step throws. Each step writes to the database as it runs, and the catch block
        /// only logs and reports, so an exception partway leaves the steps already run in place.
        /// </summary>
        public String mergePatient(int acctid,int newacctid)
		{
            string sRet = string.Empty;
            // Both ids must be 2 or more; for example acctid 1 skips the user logs and the merge
            // alike and returns an empty string.
            if (acctid >= 2 && newacctid >= 2)
            {
                // Two user-log entries share the text "old>new" (for example "15>42"): the first
                // is filed against the source account, the second, under numeric type 12, against
                // the target.
                this.addUserLog((int)NORMETOAdmin.DataActionType.Update, (int)NORMETOAdmin.DataType.Patient, acctid.ToString() + ">" + newacctid.ToString(), 3, acctid);
                this.addUserLog((int)NORMETOAdmin.DataActionType.Update, 12, acctid.ToString() + ">" + newacctid.ToString(), 3, newacctid);
                StringBuilder sb = new StringBuilder();
                try
                {
                    // This wrapper is reused as the out target of many loads below, so its value
                    // at any point is whatever the most recent load left in it.
                    AuditLog_RecordAction.AddWrapper refAudWrapp = null;
                    // p is the source and pm the target; both are loaded before anything changes,
                    // so every later comparison sees the target's original values.
                    Patient p = Data.getPatient(acctid, out refAudWrapp);
                    Patient pm = Data.getPatient(newacctid, out refAudWrapp);
                    // The demographics audit entry is added before any field is copied, and it is
                    // keyed to the source account.
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction arAct = new AuditLog_RecordAction(p.acctid, null, false, null, null, "patients", 0, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.Copy);
                        arAct.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                        arAct.description = "Copying Patient Demographics to merged Patient";
                        AuditLog_RecordAction.add(arAct);
                    }

                    // The target always wins where it already has a value; the source only fills
                    // gaps. For example, a target with no zip and a source zip of 12345 ends up
                    // with 12345, while a target zip that is already set is kept.
                    if (!pm.birthday.HasValue)
                    {
                        pm.birthday = p.birthday;
                    }
                    if (String.IsNullOrEmpty((pm.patient_address1)))
                    {
                        pm.patient_address1 = p.patient_address1;
                    }
                    if (String.IsNullOrEmpty((pm.patient_address2)))
                    {
                        pm.patient_address2 = p.patient_address2;
                    }
                    if (String.IsNullOrEmpty((pm.patient_home_phone)))
                    {
                        pm.patient_home_phone = p.patient_home_phone;
                    }
                    if (String.IsNullOrEmpty((pm.patient_middle_name)))
                    {
                        pm.patient_middle_name = p.patient_middle_name;
                    }
                    if (String.IsNullOrEmpty((pm.patient_nickname)))
                    {
                        pm.patient_nickname = p.patient_nickname;
                    }
                    // Sex uses a space character, not null or empty, as its unset marker, so only
                    // a target holding ' ' takes the source's value.
                    if ((pm.patient_sex == ' '))
                    {
                        pm.patient_sex = p.patient_sex;
                    }
                    if (String.IsNullOrEmpty((pm.patient_state)))
                    {
                        pm.patient_state = p.patient_state;
                    }
                    if (String.IsNullOrEmpty((pm.patient_suffix)))
                    {
                        pm.patient_suffix = p.patient_suffix;
                    }
                    if (String.IsNullOrEmpty((pm.patient_title)))
                    {
                        pm.patient_title = p.patient_title;
                    }
                    if (String.IsNullOrEmpty((pm.patient_work_phone)))
                    {
                        pm.patient_work_phone = p.patient_work_phone;
                    }
                    if (String.IsNullOrEmpty((pm.patient_zip)))
                    {
                        pm.patient_zip = p.patient_zip;
                    }
                    // An eppointid of 0 counts as unset here.
                    if ((pm.eppointid == 0))
                        pm.eppointid = p.eppointid;
                    // These three fields are set unconditionally: the target is stamped with the
                    // current time, update type 'm' and the source's acctid as mergedAcctid.
                    pm.updateDateHL7 = new Nullable<DateTime>(DateTime.Now);
                    pm.updateTypeHL7 = 'm';
                    pm.mergedAcctid = p.acctid;
                    // Single lowercase keys "a" through "z" in the target's XML are filled from
                    // the source where the target value is null or empty.
                    for (char c = 'a'; (c <= 'z'); c = (char)(c + 1))
                    {
                        string v = pm.getValue(c.ToString());
                        if ((string.IsNullOrEmpty(v)))
                        {
                            pm.xml = CNIcomponent.updateXML(pm.xml, c.ToString(), p.getValue(c.ToString()));
                        }
                    }
                    // Two-letter keys cover maxInsPossible groups: the first letter starts at 'a'
                    // (97) for d=0, so d=1 gives "ba" to "bz". Because && binds tighter than ||, a
                    // key is filled when it is empty, or when it ends in 'a' and holds "0". The
                    // short-circuit keeps v.Equals from running on a null v.
                    for (int d = 0; (d < maxInsPossible); d++)
                    {
                        char c = (char)(97 + d);
                        for (char cc = 'a'; (cc <= 'z'); cc = (char)(cc + 1))
                        {
                            string g = c.ToString() + cc.ToString();
                            string v = pm.getValue(g);
                            if ((string.IsNullOrEmpty(v) || (cc == 'a') && v.Equals("0")))
                                pm.xml = CNIcomponent.updateXML(pm.xml, g, p.getValue(g));
                        }
                    }
                    // Uppercase single keys "A" to "Z" are filled first. The doubled keys "AA" to
                    // "ZZ" are filled next, except "OO" and "PP", which the continue skips after
                    // their single "O" and "P" have already been handled.
                    for (char c = 'A'; (c <= 'Z'); c = (char)(c + 1))
                    {
                        string v = pm.getValue(c.ToString());
                        if ((string.IsNullOrEmpty(v)))
                        {
                            pm.xml = CNIcomponent.updateXML(pm.xml, c.ToString(), p.getValue(c.ToString()));
                        }
                        if (c == 'O' || c == 'P')
                            continue;
                        // char + string concatenates, so for c = 'B' the key is "BB".
                        v = pm.getValue(c + c.ToString());
                        if ((string.IsNullOrEmpty(v)))
                        {
                            pm.xml = CNIcomponent.updateXML(pm.xml, "" + c + c, p.getValue("" + c + c));
                        }
                    }
                    // The target record is saved before the balances change. The target then
                    // receives the sum of both accounts and the source is set to zero; for
                    // example, balances of 10 and 25 become 35 and 0, and the insurance balances
                    // are handled the same way.
                    Data.updatePat(pm);
                    Data.updatePatBalance(pm.acctid, pm.balance + p.balance, pm.ins_balance + p.ins_balance, false);
                    Data.updatePatBalance(p.acctid, 0, 0, false);
                    sb.Append("Merged Patient Demographics\r\n");

                    #region Comments

                    // Comments are copied, not moved: each fetched comment is re-pointed to the
                    // target with comid reset to 0 and passed to createComment, and nothing here
                    // deletes the source's rows.
                    int count = 0;
                    refAudWrapp = null;
                    Comment[] cs = getMedPerCorComs(acctid, out refAudWrapp);
                    if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(refAudWrapp, NORMETOAdmin.DataActionType.Copy, "Copying", "from Patient to merged Patient");
                    for (int i = 0; (i < cs.Length); i++)
                    {
                        cs[i].acctid = newacctid;
                        cs[i].comid = 0;
                        Data.createComment(cs[i]);
                        count++;
                    }
                    sb.Append("Merged " + count + " Comments\r\n");

                    #endregion

                    #region Alerts

                    // Each alert is cloned before its acctid and alertid are changed, so the
                    // fetched source objects stay as loaded; alertid 0 goes to createAlert with no
                    // second argument.
                    Alert[] ass = getAlerts(acctid, out refAudWrapp);
                    if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd(refAudWrapp, NORMETOAdmin.DataActionType.Copy, "Copying Alerts to merged Patient");
                    for (int i = 0; (i < ass.Length); i++)
                    {
                        Alert aOrig = ass[i];
                        Alert a = (Alert)BasicUtilities.clone(aOrig);
                        a.acctid = newacctid;
                        a.alertid = 0;
                        this.createAlert(a, null);
                    }
                    sb.Append("Merged " + ass.Length + " Alerts\r\n");

                    #endregion

                    #region Scheduling

                    // One UPDATE re-points every appointment row of the source account. The audit
                    // entries are built per schedule beforehand, with the original schedule as the
                    // before state and its copy as the after state.
                    string update = "update appts set acctid=" + newacctid + " where acctid=" + acctid;
                    List<AuditLog_RecordAction> acts = null;
                    Schedule[] scheds = getScheds(acctid, out refAudWrapp);
                    foreach(Schedule s in scheds)
                    {
                        Schedule ssWork = NORMETOObject.MakeCopy<Schedule>(s, true, true);
                        if (AuditLog_Status.auditLogIsEnabled())
                        {
                            AuditLog_RecordAction ar = new AuditLog_RecordAction(newacctid, new List<int> { acctid, newacctid }, false, s.schedid, null, "appts", 0, update, NORMETOAdmin.DataType.Appointment,
                                                    NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, s, ssWork);
                            ValneVo.Add<AuditLog_RecordAction>(ref acts, ar);
                        }
                    }
                    // The queued audit entries are added only if the update changed at least one
                    // row, so a failed or empty update records nothing.
                    int i2 = SqlHandler.MainDatabaseHandler().runUpdate(update, false);
                    if (AuditLog_Status.auditLogIsEnabled() && i2 > 0 && ValneVo.NotNullOrEmpty<AuditLog_RecordAction>(acts))
                    {
                        foreach (AuditLog_RecordAction ar in acts) AuditLog_RecordAction.add(ar);
                    }
                    sb.Append("Merged All Appointments\r\n");

                    #endregion

                    #region Reminders

                    // Reminders follow the same pattern as appointments, except that here the
                    // after-state copy has its acctid set to the target; the summary line for this
                    // step reads "Tasks".
                    update = "update reminders set acctid=" + newacctid + " where acctid=" + acctid;
                    acts = null;
                    Reminder[] reminds = getRems(acctid, out refAudWrapp);
                    // A null or empty reminder array skips only the audit entries; the UPDATE
                    // below runs either way.
                    if (NORMETOArray.NotNullOrEmpty<Reminder>(reminds))
                    {
                        foreach (Reminder r in reminds)
                        {
                            Reminder rWork = NORMETOObject.MakeCopy<Reminder>(r, true, true);
                            rWork.acctid = newacctid;
                            if (AuditLog_Status.auditLogIsEnabled())
                            { 
                                AuditLog_RecordAction ar = new AuditLog_RecordAction(newacctid, new List<int> { acctid, newacctid }, false, r.remid, null, "reminders", 0, update, NORMETOAdmin.DataType.Reminder,
                                                    NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, r, rWork);
                                ValneVo.Add<AuditLog_RecordAction>(ref acts, ar);
                            }
                        }
                    }
                    i2 = SqlHandler.MainDatabaseHandler().runUpdate(update, false);
                    if (AuditLog_Status.auditLogIsEnabled() && i2 > 0 && ValneVo.NotNullOrEmpty<AuditLog_RecordAction>(acts))
                    {
                        foreach (AuditLog_RecordAction ar in acts) AuditLog_RecordAction.add(ar);
                    }
                    sb.Append("Merged All Tasks\r\n");

                    #endregion

                    #region Workflow

                    // Arrays that are empty or whose first element is null skip the whole
                    // contact-order block.
                    ContactOrder[] contords = getContOrders(acctid, out refAudWrapp);
                    if (NORMETOArray.NotNullOrEmpty<ContactOrder>(contords) && contords[0] != null)
                    {
                        for (int i = 0; (i < contords.Length); i++)
                        {
                            ContactOrder ord = contords[i];
                            // Each order is cloned, re-pointed to the target with fpid 0 and
                            // created; the update string is built only after createContOrder, so
                            // it uses whatever fpid that call left on co.
                            ContactOrder co = (ContactOrder)BasicUtilities.clone(ord);
                            co.acctid = newacctid;
                            co.fpid = 0;
                            this.createContOrder(co);

                            // Only the log rows of this one order are moved, matched by the source
                            // account and the old fpid, and they are given the new account and the
                            // new fpid.
                            update = "update cl_log set acctid=" + newacctid + ",fpid=" + co.fpid + " where acctid=" + acctid + " and fpid=" + ord.fpid;
                            acts = null;
                            // Each log row is cloned and given the new account and fpid to serve
                            // as the after state of its audit entry; the entries are queued in
                            // acts, which is reset per order.
                            Frame_Log[] fls = getContactLog(ord.fpid, acctid, out refAudWrapp);
                            if (NORMETOArray.NotNullOrEmpty<Frame_Log>(fls) && fls[0] != null)
                            {
                                foreach (Frame_Log fl in fls)
                                {
                                    Frame_Log flWork = (Frame_Log)BasicUtilities.clone(fl);
                                    flWork.acctid = co.acctid;
                                    flWork.fpid = co.fpid;
                                    if (AuditLog_Status.auditLogIsEnabled())
                                    {
                                        AuditLog_RecordAction ar = new AuditLog_RecordAction(newacctid, new List<int> { acctid, newacctid }, false, null, null, "cl_log", 0, update, NORMETOAdmin.DataType.ContactLensLog,
                                                                NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, fl, flWork);
                                        ValneVo.Add<AuditLog_RecordAction>(ref acts, ar);
                                    }
                                }
                            }
                            i2 = SqlHandler.MainDatabaseHandler().runUpdate(update, false);
                            if (AuditLog_Status.auditLogIsEnabled() && i2 > 0 && ValneVo.NotNullOrEmpty<AuditLog_RecordAction>(acts))
                            {
                                foreach (AuditLog_RecordAction ar in acts) AuditLog_RecordAction.add(ar);
                            }
                            // The source order is deleted only after its log rows have been
                            // re-pointed, so the logs are not left pointing at a removed order.
                            this.deleteContactOrder(ord);
                        }
                    }
                    sb.Append("Merged " + contords.Length + " Contact Orders\r\n");

                    #endregion

                    #region Finances

                    // A single UPDATE moves every invoice of the source account to the target;
                    // per-invoice audit entries pair each loaded invoice with a copy carrying the
                    // new acctid.
                    update = "update invoice set acctid=" + newacctid + " where acctid=" + acctid;
                    acts = null;

                    AuditLog_RecordAction.AddWrapper refAudWrapp1 = null;
                    AuditLog_RecordAction.AddWrapper refAudWrapp2 = null;
                    AuditLog_RecordAction.AddWrapper refAudWrapp3 = null;

                    Invoice[] invs = this.getInvoices(acctid, null, false, out refAudWrapp1, out refAudWrapp2, out refAudWrapp3);
                    // An empty array or a null first element skips only the audit entries; the
                    // invoice UPDATE below still runs.
                    if (NORMETOArray.NotNullOrEmpty<Invoice>(invs) && invs[0] != null)
                    {
                        foreach (Invoice ninv in invs)
                        {
                            Invoice ninv2 = NORMETOObject.MakeCopy<Invoice>(ninv, true, true);
                            ninv2.acctid = newacctid;
                            if (AuditLog_Status.auditLogIsEnabled())
                            {
                                AuditLog_RecordAction ar = new AuditLog_RecordAction(newacctid, new List<int> { acctid, newacctid }, false, ninv.invoice, null, "invoice", 0, update, NORMETOAdmin.DataType.Invoice,
                                                        NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, ninv, ninv2);
                                ValneVo.Add<AuditLog_RecordAction>(ref acts, ar);
                            }
                        }
                    }
                    i2 = SqlHandler.MainDatabaseHandler().runUpdate(update, false);
                    if (AuditLog_Status.auditLogIsEnabled() && i2 > 0 && ValneVo.NotNullOrEmpty<AuditLog_RecordAction>(acts))
                    {
                        foreach (AuditLog_RecordAction ar in acts) AuditLog_RecordAction.add(ar);
                    }
                    sb.Append("Merged All Invoices\r\n");

                    #endregion

                    #region MedCompData

                    // Medical records of both accounts are loaded so that each source record can
                    // be matched to a target record with an equal startDateTime.
                    MedComp[] mcs = Data.getMedComp(acctid, out refAudWrapp);
                    MedComp[] mcsM = Data.getMedComp(newacctid, out refAudWrapp);

                    // For each source record, the first target record with the same start time is
                    // taken as its match, and at most one match is used.
                    for (int i3 = 0; (i3 < mcs.Length); i3++)
                    {
                        MedComp mcm = null;
                        for (int i4 = 0; (i4 < mcsM.Length); i4++)
                        {
                            if (mcs[i3].startDateTime.Equals(mcsM[i4].startDateTime))
                            {
                                mcm = mcsM[i4];
                                break;
                            }
                        }
                        // With no match, the source row itself is moved: the UPDATE keys on the
                        // source account and that record's date, formatted by
                        // DataBean.validateDate. Audit is added only when exactly one row changed.
                        if (mcm == null)
                        {
                            MedComp mc = NORMETOObject.MakeCopy<MedComp>(mcs[i3], true, true);
                            // mc is the before state and mcWork the after state of the audit
                            // entry; only mcWork gets the new acctid.
                            MedComp mcWork = NORMETOObject.MakeCopy<MedComp>(mc, true, true);
                            mcWork.acctid = newacctid;
                            StringBuilder s = new StringBuilder("update mcs set acctid=" + newacctid + " where acctid=" + acctid + " and medical_record_date=" + DataBean.validateDate(mcs[i3].startDateTime));
                            i2 = SqlHandler.MainDatabaseHandler().runUpdate(s.ToString(), false);
                            if (AuditLog_Status.auditLogIsEnabled() && i2 == 1)
                            {
                                AuditLog_RecordAction ar = new AuditLog_RecordAction(newacctid, new List<int> { acctid, newacctid }, false, null, mcs[i3].startDateTime, "mcs", 0, s.ToString(), NORMETOAdmin.DataType.MedComp,
                                                        NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, mc, mcWork);
                                ar.description = "Updated MedComp to merged Patient";
                                AuditLog_RecordAction.add(ar);
                            }
                        }
                        else
                        {
                            // With a match, every integer key present in the source XML is copied
                            // into the matched target record only where the target's value is null
                            // or empty; modd notes whether anything was filled.
                            int[] ar = MedComp.getIntsFromXML(mcs[i3].xml);
                            bool modd = false;
                            for (int j = 0; (j < ar.Length); j++)
                            {
                                string vm = mcm.getValue(ar[j]);
                                if (((vm) == null) || ((vm.Equals(""))))
                                {
                                    mcm.xml = CNIcomponent.updateXML(mcm.xml, ar[j].ToString(), mcs[i3].getValue(ar[j]));
                                    modd = true;
                                }
                            }
                            // The Copy audit entry is written only when at least one value was
                            // filled.
                            if (AuditLog_Status.auditLogIsEnabled() && modd)
                            {
                                AuditLog_RecordAction ar2 = new AuditLog_RecordAction(acctid, null, false, null, mcs[i3].startDateTime, "mcs", 0, null, NORMETOAdmin.DataType.MedComp,
                                                        NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Copy, false, null, null, null);
                                ar2.description = "Copied values from MedComp to new MedComp for Patient merge";
                                AuditLog_RecordAction.add(ar2);
                            }
                            // createMC runs for every matched record, even when modd is false; the
                            // source record is left as it is in this branch.
                            Data.createMC(mcm, this.locid);
                        }
                    }
                    sb.Append("Merged " + mcs.Length + " Health Records\r\n");

                    #endregion

                    #region MedCompRSData

                    // Prescription records are matched the same way, by equal startDateTime
                    // against the target's list.
                    mcs = Data.getMedCompRX(acctid, out refAudWrapp);
                    mcsM = Data.getMedCompRX(newacctid, out refAudWrapp);

                    for (int i1 = 0; (i1 < mcs.Length); i1++)
                    {
                        MedComp mcm = null;
                        for (int i0 = 0; (i0 < mcsM.Length); i0++)
                        {
                            if (mcs[i1].startDateTime.Equals(mcsM[i0].startDateTime))
                            {
                                mcm = mcsM[i0];
                                break;
                            }
                        }
                        // An unmatched prescription is moved with an UPDATE on its date, and its
                        // audit is added only when exactly one row changed, as for medical
                        // records.
                        if (mcm == null)
                        {
                            MedComp mc = NORMETOObject.MakeCopy<MedComp>(mcs[i1], true, true);
                            MedComp mcWork = NORMETOObject.MakeCopy<MedComp>(mc, true, true);
                            mcWork.acctid = newacctid;
                            StringBuilder ss = new StringBuilder("update mcrx set acctid=" + newacctid + " where acctid=" + acctid + " and medical_record_date=" + DataBean.validateDate(mcs[i1].startDateTime));
                            i2 = SqlHandler.MainDatabaseHandler().runUpdate(ss.ToString(), false);
                            if (AuditLog_Status.auditLogIsEnabled() && i2 == 1)
                            {
                                AuditLog_RecordAction ar = new AuditLog_RecordAction(newacctid, new List<int> { acctid, newacctid }, false, null, mcs[i1].startDateTime, "mcrx", 0, ss.ToString(), NORMETOAdmin.DataType.MedCompRx,
                                                        NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, mc, mcWork);
                                ar.description = "Updated MedCompRX to merged Patient";
                                AuditLog_RecordAction.add(ar);
                            }
                        }
                        else
                        {
                            // A matched prescription merges section "SP" through subsections "SP0"
                            // to "SP3". An integer key that is empty in the target takes the
                            // source value. Differing values are joined as "target, source", so
                            // "1.00" and "1.25" give "1.00, 1.25". Equal values stay as they are.
                            string pmmm = CNIcomponent.getStrFromXML(mcs[i1].xml, "SP");
                            string mcmm = CNIcomponent.getStrFromXML(mcm.xml, "SP");
                            for (int i = 0; i < 4; i++)
                            {
                                string mcm2 = CNIcomponent.getStrFromXML(pmmm, "SP" + i);
                                string mcmm2 = CNIcomponent.getStrFromXML(mcmm, "SP" + i);
                                int[] ii = MedComp.getIntsFromXML(mcm2);
                                for (int j = 0; j < ii.Length; j++)
                                {
                                    string mmc = CNIcomponent.getStrFromXML(mcmm2, ii[j].ToString());
                                    if ((mmc == null || mmc.Equals("")))
                                    {
                                        mcmm2 = CNIcomponent.updateXML(mcmm2, ii[j].ToString(), CNIcomponent.getStrFromXML(mcm2, ii[j].ToString()));
                                    }
                                    else
                                    {
                                        string mc2 = CNIcomponent.getStrFromXML(mcm2, ii[j].ToString());
                                        if (!mc2.Equals(mmc))
                                        {
                                            mcmm2 = CNIcomponent.updateXML(mcmm2, ii[j].ToString(), mmc + ", " + mc2);
                                        }
                                    }
                                }
                                // Each merged subsection is written back into the section string,
                                // and the section is written into the record XML only after all
                                // four subsections are done.
                                mcmm = CNIcomponent.updateXML(mcmm, "SP" + i, mcmm2);
                            }
                            mcm.xml = CNIcomponent.updateXML(mcm.xml, "SP", mcmm);

                            // Section "CL" is merged the same way over three subsections, "CL0" to
                            // "CL2", starting from the record XML that already holds the merged SP
                            // section.
                            pmmm = CNIcomponent.getStrFromXML(mcs[i1].xml, "CL");
                            mcmm = CNIcomponent.getStrFromXML(mcm.xml, "CL");
                            for (int i = 0; i < 3; i++)
                            {
                                string mcm2 = CNIcomponent.getStrFromXML(pmmm, "CL" + i);
                                string mcmm2 = CNIcomponent.getStrFromXML(mcmm, "CL" + i);
                                int[] ii = MedComp.getIntsFromXML(mcm2);
                                for (int j = 0; j < ii.Length; j++)
                                {
                                    string mmc = CNIcomponent.getStrFromXML(mcmm2, ii[j].ToString());
                                    if ((mmc == null || mmc.Equals("")))
                                    {
                                        mcmm2 = CNIcomponent.updateXML(mcmm2, ii[j].ToString(), CNIcomponent.getStrFromXML(mcm2, ii[j].ToString()));
                                    }
                                    else
                                    {
                                        string mc2 = CNIcomponent.getStrFromXML(mcm2, ii[j].ToString());
                                        if (!mc2.Equals(mmc))
                                        {
                                            mcmm2 = CNIcomponent.updateXML(mcmm2, ii[j].ToString(), mmc + ", " + mc2);
                                        }
                                    }
                                }
                                mcmm = CNIcomponent.updateXML(mcmm, "CL" + i, mcmm2);
                            }
                            mcm.xml = CNIcomponent.updateXML(mcm.xml, "CL", mcmm);

                            // Unlike the medical-record branch, this Copy audit entry is written
                            // for every matched prescription, whether or not any value changed.
                            if (AuditLog_Status.auditLogIsEnabled())
                            {
                                AuditLog_RecordAction ar = new AuditLog_RecordAction(acctid, null, false, null, mcs[i1].startDateTime, "mcs", 0, null, NORMETOAdmin.DataType.MedCompRx,
                                                        NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Copy, false, null, null, null);
                                ar.description = "Copied values from MedCompRX to new MedCompRX for Patient merge";
                                AuditLog_RecordAction.add(ar);
                            }
                            // The matched target prescription is saved through createMCRX with the
                            // current location id.
                            Data.createMCRX(mcm, this.locid);
                        }
                    }
                    sb.Append("Merged " + mcs.Length + " Prescriptions\r\n");

                    #endregion

                    #region FrameOrders

                    // Frame orders mirror contact orders: each is cloned with fpid 0, created for
                    // the target, its fp_log rows are re-pointed to the new fpid, and the source
                    // order is then deleted.
                    FramePageData[] fpds = getFramePageData(acctid, out refAudWrapp);
                    if (NORMETOArray.NotNullOrEmpty<FramePageData>(fpds) && fpds[0] != null)
                    {
                        for (int i = 0; (i < fpds.Length); i++)
                        {
                            FramePageData fpd = fpds[i];
                            FramePageData nfpd = (FramePageData)BasicUtilities.clone(fpd);
                            nfpd.fpid = 0;
                            nfpd.acctid = newacctid;
                            this.createFPD(nfpd);
                            update = "update fp_log set acctid=" + newacctid + ",fpid=" + nfpd.fpid + " where acctid=" + acctid + " and fpid=" + fpd.fpid;
                            acts = null;
                            Frame_Log[] fls = getFrameLog(fpd.fpid, acctid, out refAudWrapp);
                            if (NORMETOArray.NotNullOrEmpty<Frame_Log>(fls) && fls[0] != null)
                            {
                                foreach (Frame_Log fl in fls)
                                {
                                    Frame_Log flWork = (Frame_Log)BasicUtilities.clone(fl);
                                    flWork.acctid = nfpd.acctid;
                                    flWork.fpid = nfpd.fpid;
                                    if (AuditLog_Status.auditLogIsEnabled())
                                    {
                                        // The audit entry carries the old fpid as its id and the
                                        // log row's logid as dataId2, so each moved log line can
                                        // be told apart.
                                        AuditLog_RecordAction ar = new AuditLog_RecordAction(newacctid, new List<int> { acctid, newacctid }, false, fl.fpid, null, "fp_log", 0, update, NORMETOAdmin.DataType.FramePageLog,
                                                                NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, fl, flWork);
                                        ar.dataId2 = fl.logid;
                                        ValneVo.Add<AuditLog_RecordAction>(ref acts, ar);
                                    }
                                }
                            }
                            i2 = SqlHandler.MainDatabaseHandler().runUpdate(update, false);
                            if (AuditLog_Status.auditLogIsEnabled() && i2 > 0 && ValneVo.NotNullOrEmpty<AuditLog_RecordAction>(acts))
                            {
                                foreach (AuditLog_RecordAction ar in acts) AuditLog_RecordAction.add(ar);
                            }
                            this.deleteFramePageData(fpd);
                        }
                    }
                    sb.Append("Merged " + fpds.Length + " Frame Orders\r\n");

                    #endregion

                    #region MedicalAlerts

                    // Alerts are fetched again here; each is recreated under the target, with a
                    // clone of the original passed as the second argument to createAlert.
                    Alert[] eass = getAlerts(acctid, out refAudWrapp);
                    int aid = 0;
                    if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(refAudWrapp, NORMETOAdmin.DataActionType.Copy, "Copying", "to merged Patient");
                    for (int i = 0; (i < eass.Length); i++)
                    {
                        Alert a = BasicUtilities.clone(eass[i]);
                        // The fetched object is changed in place for the create; restoring its
                        // alertid and acctid afterwards means deleteAlert receives the source's
                        // own id and account.
                        eass[i].acctid = newacctid;
                        aid = eass[i].alertid;
                        eass[i].alertid = 0;
                        this.createAlert(eass[i], a);
                        eass[i].alertid = aid;
                        eass[i].acctid = acctid;
                        this.deleteAlert(eass[i]);
                    }

                    #endregion

                    #region Images

                    // Medical record images are copied, not moved: each gets the target acctid and
                    // fid 0 before createMedRecImage.
                    List<AuditLog_RecordAction.AddWrapper> refAudWrapp4 = null;
                    File[] images = this.getMedRecImage(acctid, out refAudWrapp4);
                    if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(refAudWrapp4, NORMETOAdmin.DataActionType.Copy, "Copying", "to merged Patient");
                    for (int i02 = 0; (i02 < images.Length); i02++)
                    {
                        images[i02].acctid = newacctid;
                        images[i02].fid = 0;
                        this.createMedRecImage(images[i02]);
                    }
                    sb.Append("Merged " + images.Length + " Medical Images\r\n");

                    // pat_file rows are selected before the UPDATE so their pre-move state can
                    // serve as the before image; audit entries are written per file only if the
                    // update changed rows.
                    update = "update pat_file set acctid=" + newacctid + " where acctid=" + acctid;
                    List<FileWrapper> fws;
                    Data.patFileSelect(File.splitTableType.patFile, null, acctid, null, null, null, true, false, out fws, out refAudWrapp4);
                    i2 = SqlHandler.MainDatabaseHandler().runUpdate(update,false);
                    if (i2 > 0 && ValneVo.NotNullOrEmpty<FileWrapper>(fws))
                    {
                        foreach (FileWrapper fw in fws)
                        {
                            File f = fw.file;
                            File fWork = NORMETOObject.MakeCopy<File>(f, true, true);
                            fWork.acctid = newacctid;
                            if (AuditLog_Status.auditLogIsEnabled())
                            {
                                AuditLog_RecordAction av = new AuditLog_RecordAction(newacctid, new List<int> { acctid, newacctid }, false, f.fid, null, "pat_file", 0, update, NORMETOAdmin.DataType.PatientFileInfo,
                                                                NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, f, fWork);
                                AuditLog_RecordAction.add(av);
                            }
                        }
                    }

                    #region PatPhoto

                    // A source photo is copied only if no target photo has identical bytes. Photos
                    // with null or empty data on either side are ignored, and the cheap length
                    // check runs before SequenceEqual. For example, 3 source photos with one
                    // duplicate insert 2.
                    File[] ps = getPatPhotoFiles(acctid, out refAudWrapp4);
                    if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd(refAudWrapp, NORMETOAdmin.DataActionType.Copy, "Copying Patient Photo files to merged Patient");
                    File[] pfs = getPatPhotoFiles(newacctid, out refAudWrapp4);
                    int i6 = 0;
                    foreach (File p1 in ps)
                    {
                        bool has = false;
                        if (p1.data == null || p1.data.Length == 0)
                            continue;
                        // The target list is loaded once before the loop, so photos inserted in
                        // this loop are not compared against each other.
                        foreach (File p0 in pfs)
                        {
                            if (p0.data == null || p0.data.Length == 0)
                                continue;
                            if (p0.data.Length == p1.data.Length && p0.data.SequenceEqual(p1.data))
                            {
                                has = true;
                                break;
                            }
                        }
                        if (!has)
                        {
                            p1.acctid = newacctid;
                            Data.insertFile(p1, File.splitTableType.patPhoto);
                            i6++;
                        }
                    }
                    sb.Append("Merged " + i6 + " Patient Photos\r\n");

                    #endregion

                    #region InsCard

                    // Insurance cards are checked in ten slots, 0 to 9. Index 0 of each slot is
                    // saved with side 1 and index 1 with side 2, and only where the target's same
                    // position is missing. For example, a target slot with only a front and a
                    // source with both sides copies just the back, adding 1.
                    int i7=0;
                    for (int i03 = 0; i03 < 10; i03++)
                    {
                        Image[] pic3 = this.getInsCard(acctid, i03, out refAudWrapp4);
                        if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(refAudWrapp4, NORMETOAdmin.DataActionType.Copy, "Copying", "to merged Patient");
                        List<AuditLog_RecordAction.AddWrapper> refAudWrapp12 = null;
                        Image[] pic4 = this.getInsCard(newacctid, i03, out refAudWrapp12); 
                        if (pic4 == null || pic4.Length == 0 || pic4[0] == null)
                        {
                            if (pic3 != null && pic3.Length > 0 && pic3[0] != null)
                            {
                                this.savePatInsCard(newacctid, pic3[0], 1, i03);
                                i7++;
                            }
                        }
                        // The <= 1 test also covers a target that has only a front image, so a
                        // source back image can still be copied.
                        if (pic4 == null || pic4.Length <= 1 || pic4[1] == null)
                        {
                            if (pic3 != null && pic3.Length > 1 && pic3[1] != null)
                            {
                                this.savePatInsCard(newacctid, pic3[1], 2, i03);
                                i7++;
                            }
                        }
                    }
                    sb.Append("Merged " + i7 + " Insurace Card Photos\r\n");

                    #endregion

                    #endregion

                    // The summary is assigned only after every step has finished; any earlier
                    // exception skips this line.
                    sRet = sb.ToString();
                }
                catch (Exception e)
                {
                    // After logging the error and showing the message, the method returns an empty
                    // string, the same result as for rejected ids, so callers cannot tell the two
                    // cases apart from the return value alone.
                    normeto.opti.utilities.Logger.WriteError(e);
                    normeto.opti.utilities.Logger.MessageBoxShow("Problem occurred with merging of patients. " + e.Message, "Unable to Merge");
                    sRet = "";
                }
            }
            return sRet;
		}
	}
}
