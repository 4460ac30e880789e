/*
 * Keeps an in-memory cache of patient records and runs a multi-filter patient report, then hands
 * most other lookups straight to the data layer. The cache is two lists sorted by acctid, one for
 * active and one for inactive patients, each guarded by its own lock object. getPatInMemory,
 * addToPatsInMemory and the incremental branch of getAllPats read and write those lists.
 * getAllPatsReport starts from one database query and narrows it with the private join helpers,
 * one optional filter at a time. getCbean and getComp refresh cached settings objects that later
 * calls read.
 */
using System;
using NORMETO.VSP.Interface;
using normeto.opti.utilities;
using System.Collections.Generic;
using System.ComponentModel;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
using System.Net.Mail;
using ImportZenvedexUPCCD;

namespace normeto.libs
{
    /// <summary>
    /// NORMETOAdmin serves as the hub of the proxy admin class. It organizes the system and starts the initial
    /// datasets from which all else can be worked out
    /// </summary>
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Looks up one patient by acctid: first in the active cache, then in the inactive cache,
        /// then in the database. If none has it, a placeholder marked invalid and inactive is
        /// returned. Whatever is returned is inserted into the cache list that matches its active
        /// flag, so the placeholder lands in the inactive list.
        /// </summary>
        public Pat getPatInMemory(int acctid)
        {
            Pat p = null;
            // The two caches are locked one after the other, never together, so this method holds
            // at most one lock at a time.
            lock (patActiveAcctidSortedList_lockObj)
            {
                if (ValneVo.NotNullOrEmpty(patActiveAcctidSortedList))
                {
                    // A throwaway Pat carrying only acctid serves as the search key, because the
                    // shared search compares with Pat.CompareAcctid.
                    Pat pat = new Pat();
                    pat.acctid = acctid;
                    p = ValneVo.SearchList_GetFirstMatching(pat, patActiveAcctidSortedList, Pat.CompareAcctid());
                }
            }
            lock (patInactiveAcctidSortedList_lockObj)
            {
                // The null check sits inside the lock, so the inactive list is searched only when
                // the active one had no match.
                if (p == null && ValneVo.NotNullOrEmpty(patInactiveAcctidSortedList))
                {
                    Pat pat = new Pat();
                    pat.acctid = acctid;
                    p = ValneVo.SearchList_GetFirstMatching(pat, patInactiveAcctidSortedList, Pat.CompareAcctid());
                }
            }
            if (p == null)
                p = data.getPat(acctid);
            if (p == null)
            {
                // The placeholder keeps the requested acctid and carries fixed names, so callers
                // can still display something for an id the database does not know.
                p = new Pat();
                p.acctid = acctid;
                p.active = false;
                p.invalid = true;
                p.patient_first_name = "Invalid Patient";
                p.patient_last_name = "Invalid Patient";
            }
            // The record goes into the list chosen by its current active flag, keeping that list
            // sorted by acctid for the binary-style searches above.
            if (p.active)
            {
                lock (patActiveAcctidSortedList_lockObj)
                {
                    ValneVo.InsertIntoSortedList(ref patActiveAcctidSortedList, p, Pat.CompareAcctid());
                }
            }
            else
            {
                lock (patInactiveAcctidSortedList_lockObj)
                {
                    ValneVo.InsertIntoSortedList(ref patInactiveAcctidSortedList, p, Pat.CompareAcctid());
                }
            }
            return p;
        }
        /// <summary>
        /// Puts a record the caller already has into the active or inactive cache, by its flag,
        /// without touching the database. A null argument is ignored.
        /// </summary>
        public void addToPatsInMemory(Pat pat)
        {
            if (pat == null)
                return;
            if (pat.active)
            {
                lock (patActiveAcctidSortedList_lockObj)
                {
                    ValneVo.InsertIntoSortedList(ref patActiveAcctidSortedList, pat, Pat.CompareAcctid());
                }
            }
            else
            {
                lock (patInactiveAcctidSortedList_lockObj)
                {
                    ValneVo.InsertIntoSortedList(ref patInactiveAcctidSortedList, pat, Pat.CompareAcctid());
                }
            }
        }
        /// <summary>
        /// returns Patient set of all Patient type classes.
        /// NOTE: Patient, NOT Player, returned from this function.
        /// </summary>
        /// <returns>Patient set</returns>
        public List<Pat> getAllPats(bool active_and_inactive, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Set before any branch so the out parameter is assigned even when the in-memory path
            // returns early.
            alAddWrap = null;
            // Asking for active and inactive patients skips the cache entirely: the full set comes
            // from the database and is sorted by last, first and middle name.
            if (active_and_inactive)
            {
                List<Pat> pats = data.getAllPats(active_and_inactive, null, out alAddWrap);
                ValneVo.Sort(ref pats, Pat.CompareLastFirstMiddleName());
                return pats;
            }
            // With in-memory mode off, only the full-database branch above can return patients;
            // the active-only request gets an empty list.
            if (!memory)
                return new List<Pat>();

            // The active-list lock is held across the whole refresh and copy, so no other caller
            // sees the list half updated.
            lock (patActiveAcctidSortedList_lockObj)
            {
                // Fetches only records changed since lastAllPatsGetTime. Each one still active
                // replaces the cached entry with the same acctid. Each one no longer active is
                // removed from the active list.
                List<Pat> invalid = data.getAllPats(true, lastAllPatsGetTime, out alAddWrap);
                if (ValneVo.NotNullOrEmpty(invalid))
                {
                    for (int i = invalid.Count - 1; i >= 0; i--)
                    {
                        Pat item = invalid[i];
                        if (item.active)
                            ValneVo.ReplaceMatching(ref patActiveAcctidSortedList, item, Pat.CompareAcctid());
                        else
                            ValneVo.RemoveAllMatching(item, patActiveAcctidSortedList, Pat.CompareAcctid());
                    }
                }
                // The timestamp comes from the data layer, not the local clock, so the next
                // incremental fetch uses the same time base as the query it follows.
                lastAllPatsGetTime = data.getCurrentTime(false);
                // A copy is sorted by name and returned, so the cached list keeps its acctid
                // order, which the searches and inserts depend on.
                List<Pat> patsCpy = ValneVo.getNewList(patActiveAcctidSortedList);
                ValneVo.Sort(ref patsCpy, Pat.CompareLastFirstMiddleName());
                return patsCpy;
            }
        }
        /// <summary>
        /// Keeps the patients in p whose acctid also appears in p2, in p's order. Each p entry is
        /// added at most once because the inner loop breaks on the first match. An empty p2 returns
        /// p2 itself, which is already an empty array.
        /// </summary>
        public Patient[] getAllPatsReportJoin(Patient[] p, Patient[] p2)
        {
            if (p2.Length == 0)
            {
                return p2;
            }
            List<Patient> jointList = new List<Patient>();
            for (int i = 0; i < p.Length; i++)
            {
                for (int j = 0; j < p2.Length; j++)
                {
                    if (p[i].getAcctid() == p2[j].getAcctid())
                    {
                        jointList.Add(p[i]);
                        break;
                    }
                }
            }

            if (jointList.Count == 0)
                return new Patient[0];

            return jointList.ToArray();
        }
        /// <summary>
        /// Id-array form of the join: walks the ids in p2 order and, for each one, adds the first
        /// patient in p with that acctid. The output follows id order. If an id appears twice in
        /// p2, the matching patient appears twice. Ids with no patient in p are skipped.
        /// </summary>
        private Patient[] getAllPatsReportJoin(Patient[] p, int[] p2)
        {
            if (p2.Length == 0)
            {
                return new Patient[0];
            }
            List<Patient> jointList = new List<Patient>();
            for (int i = 0; i < p2.Length; i++)
            {
                for (int j = 0; j < p.Length; j++)
                {
                    if (p[j].getAcctid() == p2[i])
                    {
                        jointList.Add(p[j]);
                        break;
                    }
                }
            }

            if (jointList.Count == 0)
                return new Patient[0];

            return jointList.ToArray();
        }
        /// <summary>
        /// Builds a patient list from many optional criteria. The database query applies the simple
        /// filters. Each optional step then narrows ps by joining it with another id set: recall
        /// exam, last prescription, bill ids, last appointment, future appointments, future
        /// invoices and medical-record values. A diagnosis step then merges in its own matches, and
        /// an audit record is prepared for the final set.
        /// </summary>
        public Patient[] getAllPatsReport(int age1, int age2, char sex, char clSpec, string zip, char newsletter, char statements, string[] diags, DateTime? d1, DateTime? d2, DateTime? d3, DateTime? d4, char futureAppts, char validAddress, int[] withINS, int[] withoutINS, DateTime? d5, DateTime? d6, DateTime? d7, DateTime? d8, char spec_only, char valid_email, DateTime? d9, DateTime? d10, string[] billids, int empid, string employer, string misc, string misc2, DateTime? sinvoice, DateTime? einvoice, DateTime? sadded, DateTime? eadded, DateTime? slastapptDate, DateTime? elastapptDate, bool ignoreMissedandCanceled, DateTime? drugMedRecStart, DateTime? drugMedRecEnd, string drugCriteria, Field medRecField, string medRecFieldValue, bool andBilling, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            DateTime rightNow = DateTime.Today;
            DateTime? sdob = null;
            // The age bounds become a birth-date window, and -1 disables either bound. age2 is the
            // oldest age: with age2 = 40, sdob is one day after the date 41 years ago, so someone
            // who turns 41 tomorrow is still included.
            if (age2 > -1)
            {
                sdob = NORMETOAdmin.convertDTtoSQL(rightNow.AddYears(-age2 - 1).AddDays(1));
            }
            DateTime? edob = null;
            // age1 is the youngest age: with age1 = 18, edob is exactly 18 years ago today, so
            // anyone born on or before that date qualifies.
            if (age1 > -1)
            {
                edob = NORMETOAdmin.convertDTtoSQL(rightNow.AddYears(-age1));
            }
            AuditLog_RecordAction.AddWrapper alAddWrap_rp = null;
            Patient[] ps = Data.getAllPatsReport(sdob, edob, sex, clSpec, zip, newsletter, statements, diags, d1, d2, validAddress, withINS, withoutINS, d5, d6, valid_email, empid, employer, misc, misc2, sinvoice, einvoice, sadded, eadded, out alAddWrap_rp);
            // All narrowing steps are skipped when the base query returns no one. The diagnosis
            // step below runs either way.
            if (ps.Length != 0)
            {
                // Each date-range filter applies only when both ends of its range are given. A
                // single bound is ignored.
                if (d3.HasValue && d4.HasValue)
                {
                    Patient[] ps2 = Data.getRecallPatsLastExam(d3, d4, false, out alAddWrap_rp);
                    ps = this.getAllPatsReportJoin(ps, ps2);
                }

                if (d7.HasValue && d8.HasValue)
                {
                    int[] ids = Data.getRecallPatsLastRX(d7, d8, spec_only);
                    ps = this.getAllPatsReportJoin(ps, ids);
                }
                if (d9.HasValue && d10.HasValue)
                {
                    // With andBilling, each bill id is joined on its own, so a patient must match
                    // every bill id. Without it, one query with all bill ids keeps patients who
                    // match any of them.
                    if (andBilling)
                    {
                        for (int i = 0; i < billids.Length; i++)
                        {
                            int[] ids = Data.getAcctidFromBillids(d9, d10, new string[] { billids[i] });
                            ps = this.getAllPatsReportJoin(ps, ids);
                        }
                    }
                    else
                    {
                        int[] ids = Data.getAcctidFromBillids(d9, d10, billids);
                        ps = this.getAllPatsReportJoin(ps, ids);
                    }
                }
                if (slastapptDate.HasValue && elastapptDate.HasValue)
                {
                    int[] ids = Data.getAllLastApptBetweenDates(slastapptDate, elastapptDate, ignoreMissedandCanceled);
                    ps = this.getAllPatsReportJoin(ps, ids);
                }
                // 'B' skips this filter. Otherwise patients with a future exam get their updated
                // flag set as a marker. 'Y' keeps the marked patients and 'N' keeps the unmarked
                // ones. Any other character keeps no one.
                if (futureAppts != 'B')
                {
                    int[] future = Data.getAllFutureExams();
                    for (int i = 0; i < ps.Length; i++)
                    {
                        for (int j = 0; j < future.Length; j++)
                        {
                            if (ps[i].getAcctid() == future[j])
                            {
                                ps[i].updated = true;
                                break;
                            }
                        }
                    }
                    List<Patient> list = new List<Patient>();
                    for (int i = 0; i < ps.Length; i++)
                    {
                        if ((futureAppts == 'Y' && ps[i].updated) || (futureAppts == 'N' && !ps[i].updated))
                        {
                            list.Add(ps[i]);
                        }
                    }
                    ps = list.ToArray();
                }
                // Marks patients whose acctid is among the invoice ids from getAllFutureInvoices,
                // then keeps only patients whose updated flag is still false.
                if (einvoice.HasValue)
                {
                    int[] future = Data.getAllFutureInvoices(einvoice);
                    for (int i = 0; i < ps.Length; i++)
                    {
                        for (int j = 0; j < future.Length; j++)
                        {
                            if (ps[i].getAcctid() == future[j])
                            {
                                ps[i].updated = true;
                                break;
                            }
                        }
                    }
                    List<Patient> list = new List<Patient>();
                    for (int i = 0; i < ps.Length; i++)
                    {
                        if (!ps[i].updated)
                        {
                            list.Add(ps[i]);
                        }
                    }
                    ps = list.ToArray();
                }
                // Both medical-record filters use one set of records from the date range and one
                // shared aids list. Accounts matched by the drug step therefore also pass the
                // field-value join that follows.
                if (drugMedRecStart.HasValue && drugMedRecEnd.HasValue)
                {
                    List<int> aids = new List<int>();
                    MedComp[] mcs = this.getMedComp(drugMedRecStart, drugMedRecEnd, out alAddWrap_rp);
                    if (drugCriteria != null)
                    {
                        for (int i = 0; i < mcs.Length; i++)
                        {
                            // One record per account is enough. Once an acctid is in aids, its
                            // later records are skipped.
                            if (!aids.Contains(mcs[i].acctid))
                            {
                                // A non-empty drugCriteria is compared against four fixed field
                                // ids in turn, and the first equal value adds the account.
                                if (!String.IsNullOrEmpty(drugCriteria))
                                {
                                    if (mcs[i].getValue(43) == drugCriteria)
                                    {
                                        aids.Add(mcs[i].acctid);
                                    }
                                    else if (mcs[i].getValue(48) == drugCriteria)
                                    {
                                        aids.Add(mcs[i].acctid);
                                    }
                                    else if (mcs[i].getValue(53) == drugCriteria)
                                    {
                                        aids.Add(mcs[i].acctid);
                                    }
                                    else if (mcs[i].getValue(58) == drugCriteria)
                                    {
                                        aids.Add(mcs[i].acctid);
                                    }
                                    else
                                    {//none of the drug med rec things matched so its NOT added
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {//this acctid was already checked and added (multiples will happen)
                                continue;
                            }
                        }
                        // Joining on the collected ids keeps only patients with a matching record,
                        // in the order their ids were found.
                        ps = this.getAllPatsReportJoin(ps, aids.ToArray());
                    }
                    if (medRecField != null)
                    {
                        for (int i = 0; i < mcs.Length; i++)
                        {
                            if (!aids.Contains(mcs[i].acctid))
                            {
                                // Without a field value nothing is added from this loop, so the
                                // join below keeps only accounts already collected by the drug
                                // step.
                                if (medRecField != null && !String.IsNullOrEmpty(medRecFieldValue))
                                {
                                    if (mcs[i].getValue(medRecField.fid) == medRecFieldValue)
                                        aids.Add(mcs[i].acctid);
                                }
                            }
                        }


                        ps = this.getAllPatsReportJoin(ps, aids.ToArray());
                    }
                }
            }
            // Runs even when the earlier filters left ps empty. It collects each account whose
            // diagnosis list, read from records in the d1 to d2 range, has a code equal to one of
            // the requested codes.
            if (diags.Length != 0)
            {
                List<int> aids = new List<int>();
                MedComp[] mcs = this.getMedComp(d1, d2, out alAddWrap_rp);
                for (int i = 0; i < diags.Length; i++)
                {
                    for (int j = 0; j < mcs.Length; j++)
                    {
                        // An account already matched for an earlier code is not read again, so
                        // each acctid appears once in aids.
                        if (!aids.Contains(mcs[j].acctid))
                        {
                            List<MedRecProblem> list = mcs[j].getMedRecDiags(this.readCurrentDiagFields(null), out alAddWrap_rp);
                            for (int k = 0; k < list.Count; k++)
                            {
                                if (list[k].code.Code == diags[i])
                                {
                                    aids.Add(mcs[j].acctid);
                                    break;//only need one
                                }

                            }
                        }
                    }
                }
                // Matched ids are turned into full Patient objects one by one. Ids that getPatient
                // cannot resolve are dropped.
                List<Patient> ps3 = new List<Patient>();
                for (int i = 0; i < aids.Count; i++)
                {
                    Patient p = getPatient(aids[i], out alAddWrap_rp);
                    if (p != null)
                    {
                        ps3.Add(p);
                    }
                }
                // When the earlier filters produced nothing, the result is the diagnosis matches
                // alone. Otherwise the two sets are combined in one of the two ways below.
                if (ps.Length == 0)
                    ps = ps3.ToArray();//only diag reports were given
                else
                {
                    Patient[] jps = this.getAllPatsReportJoin(ps, ps3.ToArray());
                    // No overlap between the two sets: the result is every earlier patient
                    // followed by every diagnosis match.
                    if (jps.Length == 0)
                    {
                        jps = new Patient[ps.Length + ps3.Count];
                        Array.Copy(ps, jps, ps.Length);
                        Array.Copy(ps3.ToArray(), 0, jps, ps.Length, ps3.Count);
                        ps = jps;
                    }
                    else
                    {
                        // Some overlap: the result starts with the diagnosis matches, then adds
                        // each earlier patient that ps3.Contains does not already find.
                        for (int i = 0; i < ps.Length; i++)//add the remaining from the original ps
                        {
                            if (!ps3.Contains(ps[i]))
                                ps3.Add(ps[i]);
                        }
                        ps = ps3.ToArray();
                    }
                }
            }

            //Auditing 01 : AD204
            if (AuditLog_Status.auditLogIsEnabled() && NORMETOArray.NotNullOrEmpty(ps))
            {
                // Only acctids of 1 or more go into the audit id list. ids starts null and is
                // grown by AddValue.
                List<int> ids = null;
                foreach (Patient patient in ps)
                {
                    if (patient.acctid < 1)
                    {
                        continue;
                    }

                    ValneVo.AddValue(ref ids, patient.acctid);
                }

                // The audit record describes a patient query over demographics for the collected
                // ids. It is only wrapped and returned through alAddWrap, not written here.
                AuditLog_RecordAction alReport = new AuditLog_RecordAction(0, ids, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                alReport.subDataTypeList = new List<SubDataType>(new SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                alAddWrap = new AuditLog_RecordAction.AddWrapper(alReport);
            }

            return ps;
        }
        public int[] getInvoiceidFromBillids(DateTime? d1, DateTime? d2, string[] billids)
        {
            return data.getInvoiceidFromBillids(d1, d2, billids);
        }
        /// <summary>
        /// Resolves the invoice ids for the bill ids and date range, then loads invoices for the
        /// range with that id array, returning the three audit wrappers the data layer fills.
        /// </summary>
        public Invoice[] getInvoiceidWithoutBillids(DateTime? d1, DateTime? d2, string[] billids, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapTrans, out AuditLog_RecordAction.AddWrapper alAddWrapTransP)
        {
            int[] ids = getInvoiceidFromBillids(d1, d2, billids);
            return data.getAllInvoices(d1, d2, false, bw, false, out alAddWrapInv, out alAddWrapTrans, out alAddWrapTransP, ids);
        }

        public string[][] getAllPatsTiny(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllPatsTiny(out alAddWrap);
        }
        public Pat[] getAllPatsWithInsBalance(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllPatsWithInsBalance(out alAddWrap);
        }
        public Patient[] getAllPatientsWithInsBalance(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllPatientsWithInsBalance(out alAddWrap);
        }
        public Dictionary<int, List<Invoice>> getInsPastDueDictionary(BackgroundWorker bw, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.getInsPastDueDictionary(bw, out alAddWrapList);
        }
        /// <summary>
        /// returns a list of all the reports to be run on the clinic
        /// </summary>
        /// <returns>Report[]</returns>
        public Report[] getAllReports()
        {
            return Data.getAllReports();
        }

        /// <summary>
        /// returns strings from database of AllScript type
        /// index 0="ALLSCRIPTS_ES_QUICK"
        /// index 1="ALLSCRIPTS_PASSWORD_ES_QUICK"
        /// index 2="ALLSCRIPTS_ES_HELP"
        /// </summary>
        /// <returns>String[]</returns>
        public string[] readAllScriptFree()
        {
            // The setting is a string of tagged sections. When it is missing or empty, a built-in
            // default with only a "c" section is used, so "a" and "b" come back as whatever
            // getStrFromXML returns for an absent tag.
            string val = Data.getINIdata((int)INI_FID_Types.AllScriptsFree);
            if ((val == null) || (val.Equals("")))
            {
                val = "<c>https://eprescribe.allscripts.com/logout.aspx</c>";
            }
            string[] ret =  {
				CNIcomponent.getStrFromXML(val, "a"),
				CNIcomponent.getStrFromXML(val, "b"),
				CNIcomponent.getStrFromXML(val, "c")
			};
            return ret;
        }

        /// <summary>
        /// returns strings from database of AllScript type
        /// index 0="SSOref"
        /// index 1="QADserviceIP"
        /// index 2="PSSserviceIP"
        /// index 3="MCID"
        /// index 4="PortalPassword"
        /// index 5="ProviderChangePasswordSite"
        /// </summary>
        /// <returns>String[]</returns>
        public string[] readAllScriptPaid()
        {
            // Same tagged format as readAllScriptFree, but the tags are the numbers 0, 1, 2 and so
            // on. The built-in default has no section 4.
            string val = Data.getINIdata((int)INI_FID_Types.ALLScriptsPaid);
            if ((val == null) || (val.Equals("")))
            {
                val = "<0>https://eprescribe.allscripts.com/SAML/SSO.aspx</0>"
                + "<1>https://erxnowregistration.allscripts.com/erxnowregws/eRxNowRegSrv.asmx</1>"
                + "<2>https://eprescribe.allscripts.com/partnerservices/partnersvc.asmx</2>"
                + "<3>YOUR_MCID_HERE</3>"
                + "<5>https://erxnowregistration.allscripts.com/eRxNowPartnerReg/providerprocessor.aspx</5>";
            }
            // The result has one entry per ALLSCRIPTS_VALS name, and entry i is read from tag i. A
            // missing tag becomes an empty string, so with the default string index 4 is empty.
            string[] values = Enum.GetNames(typeof(ALLSCRIPTS_VALS));
            string[] ret = new string[values.Length];

            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = CNIcomponent.getStrFromXML(val, i + "");
                if (ret[i] == null)
                    ret[i] = "";
            }
            // The parsed values are also kept in _allscriptsPaid for later use.
            _allscriptsPaid = ret;
            return ret;
        }
        public InventoryClass[] getAllInventoryItems(InventoryItemType type)
        {
            return Data.getAllInventoryItems(type);
        }
        public Frame_Log[] getApptLog(int fpid, out AuditLog_RecordAction.AddWrapper alAddWrap, int[] types = null)
        {
            return Data.getApptLog(fpid, out alAddWrap, types);
        }

        public Frame_Log[] getRemLog(int fpid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getRemLog(fpid, out alAddWrap);
        }
        /// <summary>
        /// accepts multiple remids and LogType[] to search for from remids
        /// </summary>
        /// <param name="rems"></param>
        /// <param name="ltypes"></param>
        /// <returns>returns all the frame logs corresponding to the remids</returns>
        public Frame_Log[] getRemLog(Reminder[] rems, Reminder.LogType[] ltypes, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Collects each distinct remid once before the single data-layer call, so reminders
            // that share an id do not repeat it in the query.
            List<int> remidlist = new List<int>();
            foreach (Reminder rem in rems)
                if (!remidlist.Contains(rem.remid))
                    remidlist.Add(rem.remid);
            return data.getRemLog(remidlist.ToArray(), ltypes, out alAddWrap);
        }

        /// <summary>
        /// returns the data stored in #BATCH_HCFA
        /// </summary>
        public HCFA_data[] getBatchHCFA(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getBatchHCFA(out alAddWrap);
        }
        public bool billCodeExists(Code code)
        {
            return Data.billCodeExists(code);
        }
        public Billing getBill(string billid)
        {
            return Data.getBill(billid);
        }
        public Billing addExternalBill(Code bill, out bool insertedNew)
        {
            return Data.addExternalBill(bill, out insertedNew);
        }
        /// <summary>
        /// Picks the employee to bill for an account on a day. It uses the day's medical record,
        /// falls back to the prescription record, and if neither exists uses the doctor on that
        /// day's schedule.
        /// </summary>
        public int getEmpidForBillingFromMCandSched(int acctid, DateTime today)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap;
            MedComp mc = Data.getMedComp(acctid, today, out alAddWrap);
            if (mc == null)
            {
                mc = Data.getMedCompRX(acctid, today, out alAddWrap);
            }
            if (mc != null)
            {
                return mc.empid;
            }
            else
            {
                int empid = Data.getApptDoctorOnSchedule(acctid, today);
                return empid;
            }
        }
        public Billing[] getBills() { return getBills(true); }
        /// <summary>
        /// The parameterless overload above passes true, so it asks for active and inactive bills.
        /// </summary>
        public Billing[] getBills(bool active_and_inactive) //changed for SC entity with inactive flag in DB
        {
            return Data.getBills(active_and_inactive);
        }
        /// <summary>
        /// returns the integer value of the INI database for debug
        /// </summary>
        /// <returns></returns>
        public static int getDebugVal()
        {
            // Returns -1 when the setting is missing or empty. A non-numeric value leaves 0,
            // because int.TryParse writes 0 to its out argument when parsing fails.
            int ret = -1;
            string debug = IniSettings.GetIniValue<string>(IniSettings.Settings.Debug);
            if (String.IsNullOrEmpty(debug))
                return ret;
            else
                int.TryParse(debug, out ret);
            return ret;
        }
        public CrystalBean getCbean(bool should_updateWebCompany = false)
        {
            // The bean is rebuilt on first use or once more than 5 minutes have passed since it
            // was last built, and then shared. should_updateWebCompany only has an effect when a
            // rebuild happens.
            if (cbean == null || DateTime.Compare(DateTime.Now, cbeantime.AddMinutes(5)) > 0)
            {
                cbeantime = DateTime.Now;
                cbean = new CrystalBean(Data, version, should_updateWebCompany);
            }
            return cbean;
        }
        public DateTime getCentralTime()
        {
            // DateTime.MinValue from the bean stands for no central time, and the local clock is
            // returned instead.
            DateTime t = getCbean().getCentralTime();
            if (t.Equals(DateTime.MinValue))
            {
                return System.DateTime.Now;
            }
            else
                return t;
        }

        public string[] getNormetoManufacturers()
        {
            return Data.getMans2();
        }

        public ManufacturerCollection getAllMansLabsVens(bool getManus, bool getLabs, bool getVends)
        {
            // Manufacturers, labs and vendors all go into the same manuList, in that order, so the
            // flags only choose which sources are appended.
            ManufacturerCollection ManVenCol = new ManufacturerCollection();

            if (getManus)
            {
                List<Manufacturer> mansresult = Admin.getManLabVens("cnimanufacturers");
                ManVenCol.manuList.AddRange(mansresult.ToArray());
            }

            if (getLabs)
            {
                List<Manufacturer> labresult = Admin.getManLabVens("cnilabs");
                ManVenCol.manuList.AddRange(labresult.ToArray());

            }
            if (getVends)
            {
                List<Manufacturer> vensresult = Admin.getManLabVens("cnivendors");
                ManVenCol.manuList.AddRange(vensresult.ToArray());
            }
            return ManVenCol;
        }

        public string[] getCollectionFromUPCCD(string man, bool includeALL) { return Data.getCollectionFromUPCCD(man, includeALL); }

        /// <summary>
        /// This gets incremented, and the updated back to the database EVERY time inorder to get a unique value.
        /// We need this value to be unique per each day because it is used for the Ansi 5010 claim EDI file generation
        /// </summary>
        /// <returns></returns>
        public int getNextUniqueControlID()
        {
            // Reads the ANSI claim-file counter and stores it plus one. The returned value is the
            // old counter times ten plus the last digit of the current millisecond: a counter of
            // 42 read at millisecond 317 gives 427.
            string controlStr = Enum.GetName(typeof(CounterType), CounterType.ANSI_Claim_File);
            long control = Data.getCounter(controlStr);
            Data.setCounter(controlStr, control + 1);
            int ret = ((int)control*10) + DateTime.Now.Millisecond % 10;
            return ret;
        }


        public Company getComp()
        {
            // With no data layer the previously cached company is returned as is, without
            // refreshing the flag fields below.
            if (Data == null) return company;
            company = Data.getComp();
            promptClosing = company.promptClosing;
            promptPastDueAlerts = company.promptAlerts;
            ignoreLastExam = company.ignoreLastExam;
            multiLocation = company.multiLocation;
            allSignedInChk = company.allSignedInChk;
            // The company's useICD10 setting chooses the diagnosis code type used elsewhere,
            // ICD-10 or ICD-9.
            codeType = company.useICD10 ? DiagCode.diagType.icd10 : DiagCode.diagType.icd9;
            expandMedHistory = company.expandMedHis;
            ohipEnabled = company.ohipEnabled;
            vspEnabled = company.vspEnabled;
            return company;
        }

        public byte[] getCompLogo(int locid) { return data.getCompLogo(locid); }

        public int updateMessageCountHL7() { return Data.updateMessageCountHL7(); }
        public int updateMessageCountCCD() { return Data.updateMessageCountCCD(); }

        /// <summary>
        /// Writes the logo of location 1 to the file and returns false without writing when there
        /// are no logo bytes.
        /// </summary>
        public bool saveLogo(string filename)
        {
            byte[] bytes = getCompLogo(1);
            if ((bytes == null) || (bytes.Length == 0))
                return false; //logo was null or an empty array
            File.saveFile(filename, bytes);
            return true;
        }
        public Frame_Log[] getContactLog(DateTime? sday, DateTime? eday, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContactLog(sday, eday, out alAddWrap);
        }

        public Frame_Log[] getContactLog(int fpid, int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContactLog(fpid, acctid, out alAddWrap);
        }

        public Trans[] getContactTrans(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContactTrans(d1, d2, out alAddWrap);
        }

        public ContactOrder[] getContOrders(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Each getContOrders overload fixes the unused arguments: null dates or status, and
            // the fixed account value shown, which the data layer interprets.
            return Data.getContOrders(acctid, null, null, null, out alAddWrap);
        }

        public ContactOrder getContOrder(int acctid, int coid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContOrder(acctid, coid, out alAddWrap);
        }

        public ContactOrder[] getContOrders(string status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContOrders(-1, null, null, status, out alAddWrap);
        }
        public ContactOrder[] getContOrders(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContOrders(-1, sdate, edate, null, out alAddWrap);
        }
        public ContactOrder[] getContOrders(int acctid, DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContOrders(acctid, sdate, edate, null, out alAddWrap);
        }
        public ContactOrder[] getContOrders2(int? acctid, int? locid, DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContOrders2(acctid, locid, sdate, edate, null, out alAddWrap);
        }
        public ContactOrder[] getContOrdersByReOrder(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getContOrders(-3, sdate, edate, null, out alAddWrap);
        }
        public List<int> getContOrderIDs(string status, DateTime? sdate, DateTime? edate)
        {
            return Data.getContOrderIDs(status, sdate, edate);
        }
        public Comment[] getCorComs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passing the single type 'X' limits comments to that type, while getAllComs passes
            // null to get every type.
            return Data.getComments(acctid, new char[1] { 'X' }, out alAddWrap);
        }
        public Comment[] getAllComs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getComments(acctid, null, out alAddWrap);
        }
        public RALNEDORUpdates getCPMU()
        {
            return Data.getCPMU();
        }

        public string getCPMU_cversion()
        {
            return Data.getCPMU_cversion();
        }
        /// <summary>
        /// getCurrentDate and getCurrentTime use the application clock, while getWStime asks the
        /// data layer for its current time.
        /// </summary>
        public DateTime getCurrentDate()
        {
            return NORMETOClock.getNow();
        }
        public DateTime? getCurrentTime()
        {
            return NORMETOClock.getNow();
        }
        public DateTime getWStime()
        {
            return Data.getCurrentTime(false);
        }
        public DiagCode getDiagCode(string dc)
        {
            return Data.getDiagCode(dc);
        }
        public DiagCode addExternalDiagCode(DiagCode diagCode)
        {
            return Data.addExternalDiagCode(diagCode);
        }
        /// <summary>
        /// Lists the professional name of each employee flagged as a doctor, each followed by a
        /// CRLF. It returns an empty string when there are none.
        /// </summary>
        public string getDoctorPerscription()
        {
            string presc = "";
            Employee[] emps = getAllEmps();
            for (int i = 0; i < emps.Length; i++)
            {
                if (emps[i].doctor)
                {
                    presc += emps[i].getProName() + "\r\n";
                }
            }
            return presc;
        }

        /// <summary>
        /// returns the DVI for the core manually populated in the application
        /// </summary>
        /// <returns>Dvi[]</returns>
        public Dvi[] getDVI()
        {
            return Data.getDVI();
        }

        public Dvi getDVI(int manid) { return Data.getDVI(manid); }

        public Email getEmailSettings()
        {
            return Data.getEmailSettings(0);
        }
        public Employee getEmployee(int empid)
        {
            return Data.getEmployee(empid);
        }
        public Employee[] getEmployees(int[] empids)
        {
            return Data.getEmployees(empids);
        }
        public System.Drawing.Image getEmployeeSig(int empid)
        {
            // Missing or empty signature bytes give null. Any failure while loading or decoding
            // the image is logged and also gives null.
            try
            {
                byte[] byt = Data.getEmployeeSig(empid);
                if (byt == null || byt.Length == 0)
                    return null;
                return System.Drawing.Image.FromStream(new System.IO.MemoryStream(byt));
            }
            catch (Exception ex) { Logger.WriteError(ex); }
            return null;
        }


        public string getEmpName(int empid, Employee[] emps)
        {
            // The employee list is loaded only when the caller passes none. Passing a list saves a
            // query when names are resolved in a loop.
            if (emps == null)
            {
                emps = Data.getAllEmps(false);
            }
            //find employee from list.
            if (empid == 0)
            {
                return "";
            }
            else if (empid == -1)
            {
                return "General User";
            }
            else if (empid == -2)
            {
                return "Limited Admin";
            }
            else if (empid == -3)
            {
                return "Master Admin";
            }
            else if (empid == -4)
            {
                return "External";
            }
            else if (empid == -5)
            {
                return "ScheduleYourExam.com";
            }
            else if (empid == -6)
            {
                return "Patient Online";
            }
            else
            {
                for (int j = 0; j < emps.Length; j++)
                {
                    if (empid == emps[j].empid)
                    {
                        return emps[j].ToString();
                    }
                }
            }
            return "Unknown (" + empid + ")";
        }

        /// <summary>
        /// This function checks the #DATA table and returns the two signature filenames written via IncludeSig when saving
        /// else it returns an array of empty strings
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public File[] getSIGfiles(string form) { return Data.getSIGFile(form); }
        public File[] getSIGfiles() { return Data.getSIGFile(); }

        /// <summary>
        /// Retrieve the user defined expression for the response from the DATA_EXP table.
        /// </summary>
        /// <param name="text">The label in the DATA_EXP table. For bill sheet segments, the factormapid or the lenstransposemapid can be used</param>
        public string getExpr(string text) { return Data.getExpr(text); }

        /// <summary>
        /// returns frame in database with given upc.  Creates temporary frame if the upc can not be found.
        /// </summary>
        /// <param name="upcStr"></param>
        /// <returns>Frame</returns>
        public Frame getFrame(string upcStr, bool includeDeleted = true)
        {
            // A numeric code is first looked up exactly. If that fails and its digit count reaches
            // maxInsPossible, the last digit is dropped by dividing by ten before a second lookup
            // with the other flag. For example, 1234567890123 becomes 123456789012.
            long upc = 0;
            if (long.TryParse(upcStr, out upc))
            {
                Frame f2 = data.getFrame(upc, false, includeDeleted);
                if (f2 != null)
                    return f2;
                if (upc.ToString().Length >= maxInsPossible)
                    upc = upc / 10;
                f2 = data.getFrame(upc, true, includeDeleted);
                if (f2 != null)
                    return f2;
            }
            {
                // Reached when the code is not numeric or both numeric lookups fail. An RFID match
                // gets the input string recorded as temp_item_id, and otherwise a general search
                // on the string decides the result.
                Frame ff = data.getFrameRFID(upcStr);
                if (ff != null)
                {
                    ff.temp_item_id = upcStr;
                    return ff;
                }
            }
            return data.getFrameSearch(upcStr);
        }

        public Frame getFrameFromUPCCD(long upc)
        {
            return Data.getFrameFromUPCCD(upc);
        }

        public string[] getFrameColorFromUPCCD(string man, string collect, string name) { return Data.getFrameColorFromUPCCD(man, collect, name); }

        public string[] getFrameEyeFromUPCCD(string man, string collect, string name, string color) { return Data.getFrameEyeFromUPCCD(man, collect, name, color); }
        public Frame getFrameFromUPCCD(string man, string collect, string name, string color, string eye) { return Data.getFrameFromUPCCD(man, collect, name, color, eye); }
        public Frame_Log[] getFrameLog(DateTime? sday, DateTime? eday, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFrameLog(sday, eday, out alAddWrap);
        }

        public Frame_Log[] getFrameLog(int fpid, int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFrameLog(fpid, acctid, out alAddWrap);
        }
        public string[] getFrameNameFromUPCCD(string man, string collect, bool includeALL) { return Data.getFrameNameFromUPCCD(man, collect, includeALL); }
        public FramePageData[] getFramePageData(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The account overload passes no status, and the status overload passes account 0, so
            // each asks the data layer to filter on one criterion only.
            return Data.getFramesPage(acctid, null, null, null, false, out alAddWrap);
        }

        public FramePageData[] getFramePageData(string status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFramesPage(0, null, null, status, false, out alAddWrap);
        }

        public FramePageData getFramePageData(int acctid, int fpid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFramesPage(acctid, fpid, out alAddWrap);
        }

    }
}
