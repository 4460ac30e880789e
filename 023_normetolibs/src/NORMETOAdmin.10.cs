/*
 * Serves the admin interface for recalls, reminders, transactions, invoices, logs, vendors and
 * updates, mostly by handing each call straight to the shared Data object, or to getCbean(false)
 * for version and update work, and passing its audit-log wrapper back through the out parameter. A
 * few methods add their own logic: filling a time-slot availability grid, picking and saving
 * invoice template files with a fallback, filtering payment transactions by detail code, retrying
 * an inventory lookup, rewriting web links to https, choosing an update version, and merging one
 * insurance id into another across tables, patients and plans.
 */
using System;

using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;


using normeto.opti.utilities;
using Microsoft.Win32;
using ioFile = normeto.libs.File;

namespace normeto.libs {
    public partial class NORMETOAdmin : NORMETO.VSP.Interface.IAdmin {

        public PatRecall[] getPatRecalls(DateTime? d1, DateTime? d2, RecallReportType type, int index, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getPatRecalls(d1, d2, type, index, out alAddWrap);
        }

        /// <summary>
        /// Passes true for the flag that the four-argument overload lets the caller choose.
        /// </summary>
        public Recall[] getRecalls(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getRecalls(d1, d2, true, out alAddWrap);
        }

        public Recall[] getRecalls(DateTime? d1, DateTime? d2, bool b, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getRecalls(d1, d2, b, out alAddWrap);
        }

        public List<int> getNoRecalls() {
            return Data.getNoRecalls();
        }

        public List<int> getNoRecallsOfType(int num) {
            return Data.getNoRecallsOfType(num);
        }

        public List<int> getNumRecalls(int num) {
            return Data.getNumRecalls(num);
        }

        public List<int> getDuplicateRecalls() {
            return Data.getDuplicateRecalls();
        }

        public RecallTemplate[] getRecallTemplates() {
            return Data.getRecallTemplates();
        }

        public RecallType getRecallType(int rtid) {
            return Data.getRecallType(rtid);
        }

        public RecallType[] getRecallTypes() {
            return Data.getRecallTypes();
        }

        public RecForProc[] getRecForProcs() {
            return Data.getRecForProcs();
        }

        public Reminder[] getRems(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getRems(acctid, out alAddWrap);
        }

        /// <summary>
        /// Searches by date and location, passing -1 for the account and no search text to the
        /// shared Data.getRems query.
        /// </summary>
        public Reminder[] getRems(DateTime? date, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getRems(date, -1, locid, null, out alAddWrap);
        }

        /// <summary>
        /// Searches one account by text with no date, passing 0 for the location.
        /// </summary>
        public Reminder[] getRems(int acctid, string searchText, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getRems(null, acctid, 0, searchText, out alAddWrap);
        }

        public Rslip getRslip(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getRslip(acctid, out alAddWrap);
        }

        public List<Rslip> getRslips(int acctid, DateTime? startDate, DateTime? endDate, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getRslips(acctid, startDate, endDate, ignoreAuditLog, out alAddWrap);
        }

        // Get a bool array of all time slots at the given interval from midnight to 
        // midnight indicating if our office is available (true = available)
        private bool[] requestedTimeSlots(int interval, NORMETOTimeSpan[] times) {
            // Builds one slot per interval across a 1440-minute day, so an interval of 15 gives 96
            // slots; an interval of 0 throws DivideByZeroException. Each non-null span marks the
            // slots it covers as true; a slot touched by no span stays false.
            bool[] availTimes = new bool[1440 / interval];
            for (int i = 0; i < times.Length; i++) {
                if (times[i] == null) { continue; }
                if (times[i].intervalStart == null || times[i].intervalEnd == TimeSpan.Zero) { continue; }
                if (times[i].intervalEnd == null || times[i].intervalEnd == TimeSpan.Zero) { continue; }
                int sStart = convertTime_num(times[i].intervalStart, interval);
                if (sStart < 0) { sStart = 0; } // might start at 12:00 am which adjusts to a negative number - bump to 0

                // The span length is rounded up to whole slots: 9:00 to 10:10 is 70 minutes, and
                // with an interval of 15 that is 70 / 15 = 4 plus 1 for the remainder of 10, so 5
                // slots are marked.
                int applength = (int)(times[i].intervalEnd.TotalMinutes - times[i].intervalStart.TotalMinutes);
                int howmany = applength / interval;
                if (applength % interval != 0) howmany++;
                for (int j = 0; j < howmany; j++) {
                    // Slots that would run past the end of the day are dropped instead of indexing
                    // outside the array.
                    if (availTimes.Length > sStart + j)
                        availTimes[sStart + j] = true;
                }
            }
            return availTimes;
        }

        public Patient[] getSkippedPatients(out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getSkippedPatients(out alAddWrap);
        }

        public Frame_Log[] getApptChanges(int schedid) {
            // Discards the audit-log wrapper for callers that don't need it.
            AuditLog_RecordAction.AddWrapper a = null;
            return getApptChanges(schedid, out a);
        }

        // view all changes a specific appointment underwent to see if it's bogus
        public Frame_Log[] getApptChanges(int schedid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getApptChanges(schedid, out alAddWrap);
        }

        public Patient[] getWSPatientUpdates(out AuditLog_RecordAction.AddWrapper alAddWrap) {
            // A null date is passed through to Data, unlike the overload below that supplies a
            // date.
            return Data.getWSPatientUpdates(null, out alAddWrap);
        }

        public Patient[] getWSPatientUpdates(DateTime d, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getWSPatientUpdates(d, out alAddWrap);
        }

        public string[] getStations() {
            return Data.getStations();
        }

        public bool uploadCustomInvoiceTemplate(int locid, string filename) {
            int fid = 0;
            // Location 1 uses system file 8; any other location uses 10 plus its id, so location 3
            // maps to file 13.
            if (locid == 1) fid = 8; else fid = 10 + locid;
            return uploadSysFile(fid, filename);
        }

        public string saveCustomInvoiceTemplate(int locid, string filename) {
            int fid = 0;
            if (locid == 1) fid = 8; else fid = 10 + locid;
            // A null result means that location's file was empty, missing or failed to save, so
            // the default file 8 is tried next; when the location already maps to 8 there is
            // nothing left to try.
            string s = saveSysDataFile(fid, filename);
            if (s != null)
                return s;
            else {
                if (fid != 8) {
                    return saveSysDataFile(8, filename); // save over default if available
                } else return null;
            }
        }

        /// <summary>
        /// Writes the stored bytes of a system file to disk and returns what ioFile.saveFile
        /// returns, or null when the file has no bytes or the save throws, in which case the error
        /// is logged and shown in a message box.
        /// </summary>
        public string saveSysDataFile(int fid, string filename) {
            byte[] bar = Data.getSysFile(fid);
            if (bar == null || bar.Length == 0) return null;
            try {
                return ioFile.saveFile(filename, bar);
            } catch (Exception exp) {
                normeto.opti.utilities.Logger.WriteError(exp);
                normeto.opti.utilities.Logger.MessageBoxShow("Error Saving File: " + filename + "\r\n(" + exp + ")");
            }
            return null;
        }

        public Trans[] getTrans(DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getTrans(d, null, null, out alAddWrap);
        }

        public Trans[] getTrans(DateTime? d, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getTrans(d, d2, null, out alAddWrap);
        }

        public Trans[] getTrans(DateTime? d, DateTime? d2, string[] checked1, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getTrans(d, d2, checked1, out alAddWrap);
        }

        public Trans[] getTrans(int? acctid, int? empid, int? locid, DateTime? sday, DateTime? eday, string[] checked1, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getTrans(acctid, empid, locid, sday, eday, checked1, out alAddWrap);
        }

        public TransP[] getTransP(DateTime? d, DateTime? d2, string[] checked1, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            // With no codes to match, the Data result is returned as it is.
            if (checked1 == null || checked1.Length == 0) return Data.getTransP(d, d2, checked1, out alAddWrap);
            List<string> ids = new List<string>();
            foreach (string check in checked1) {
                ids.Add(check);
            }
            List<TransP> ret = new List<TransP>();
            TransP[] o = Data.getTransP(d, d2, checked1, out alAddWrap);
            // Keeps each transaction that has at least one detail whose getBC() value is among the
            // requested codes, in Data's order. For codes {"A"} and detail codes "B", "A", "A",
            // the transaction matches twice but is added only once because of the Contains check.
            for (int i = 0; i < o.Length; i++) {
                if (checked1 == null) ret.Add(o[i]);
                else {
                    TransPDetail[] detail = o[i].getTransPDetails();
                    for (int j = 0; j < detail.Length; j++) {
                        if (ids.Contains(detail[j].getBC())) {
                            if (!ret.Contains(o[i]))
                                ret.Add(o[i]);
                        }
                    }
                }
            }
            return ret.ToArray();
        }

        public TransP[] getTransP(out AuditLog_RecordAction.AddWrapper alAddWrap) {
            // The empty int[] selects the type-based overload below, not the string-code filter
            // above.
            return getTransP(null, null, new int[0], out alAddWrap);
        }

        public TransP[] getTransP(DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return getTransP(d, null, new int[0], out alAddWrap);
        }

        public TransP[] getTransP(DateTime? d, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return getTransP(d, d2, new int[0], out alAddWrap);
        }

        public TransP[] getTransP(DateTime? d, DateTime? d2, int[] types, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.getTransP(d, d2, types, out alAddWrap);
        }

        public TransP GetTransP(int invoiceid, int transid) {
            return Data.GetTransP(invoiceid, transid);
        }

        public static string displayYesNo(bool test) {
            if (test)
                return "Yes";
            return "No";
        }

        public InventoryClass getInventoryClass(long upc) {
            // When the full code finds nothing, the lookup is retried with the last decimal digit
            // dropped, so 123456789012 becomes 12345678901; that second result, possibly null, is
            // returned.
            InventoryClass cls = Data.getInventoryClass(upc);
            if (cls != null) {
                return cls;
            }
            return Data.getInventoryClass(upc / 10);
        }

        public Patient[] getUser(string last, string first, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            return Data.checkUser(last, first, out alAddWrap);
        }

        public Userlog[] getUserLog(DateTime? sdate, DateTime? edate,
            string station, int user, int security, int acctid, int[][] nums, string xml = null,
            BackgroundWorker bw = null, int maxreturn = 5000) {
            return Data.getUserLog(sdate, edate, station, user, security, acctid, nums, xml, bw, maxreturn);
        }

        public string[] getUsers() {
            return Data.getUsers();
        }

        public Manufacturer getVen(int manid) {
            // Reads from the "cnivendors" table and stamps type 3 on a found record; null is
            // returned unchanged.
            Manufacturer ret = Data.getManLabVen("cnivendors", manid);
            if (ret != null) ret.type = 3;
            return ret;
        }
        public string getVenContactNum(string name) {
            return Data.getVenContactNum(name);
        }

        public string[] getVens() {
            return Data.getLabVen("cnivendors");
        }

        public Invoice[] getVoidedInvoice(DateTime? d, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
            // A null end date is passed, unlike the two-date overload below; the same Data method
            // serves void, edit and quote searches, chosen by the search-type value.
            return Data.getVoidedOrQuoteorEditedInvoice(d, null, DataBean.invSearchTypes.Void, out alAddWrapList);
        }
        public Invoice[] getEditedInvoice(DateTime? d, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {      // gets invoices edited after a certain time //
            return Data.getVoidedOrQuoteorEditedInvoice(d, null, DataBean.invSearchTypes.Edit, out alAddWrapList);
        }

        public Invoice[] getVoidedInvoice(DateTime? d, DateTime? d2, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
            return Data.getVoidedOrQuoteorEditedInvoice(d, d2, DataBean.invSearchTypes.Void, out alAddWrapList);
        }
        public Invoice[] getEditedInvoice(DateTime? d, DateTime? d2, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
            return Data.getVoidedOrQuoteorEditedInvoice(d, d2, DataBean.invSearchTypes.Edit, out alAddWrapList);
        }

        public Invoice[] getQuoteInvoice(out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
            // Quotes are fetched with no date limits.
            return Data.getVoidedOrQuoteorEditedInvoice(null, null, DataBean.invSearchTypes.Quote, out alAddWrapList);
        }

        public string getVWURL() {
            string xml = data.getVWdata(1);

            for (int i = 0; i < 6; i++) {
                string target = CNIcomponent.getStrFromXML(xml, ((char)('a' + i)) + "");

                if (target != null && target.StartsWith("http://")) {
                    xml = CNIcomponent.updateXML(xml, ((char)('a' + i)) + "", target.Replace("http://", "https://"));
                }
            }

            return xml;
        }

        public string getVWUserXML() {
            string u = Data.getVWdata(0);
            // A missing value comes back as an empty string, so callers never get null here.
            if (u == null) u = "";
            return u;
        }

        public webLink getWebLink() {
            return Data.getWebLink();
        }

        public long getYearlyInsuranceTotals(int acctid, int insid, DateTime startdate) {
            return Data.getYearlyInsuranceTotals(acctid, insid, startdate);
        }

        public bool installUpdate(string version, BackgroundWorker bw, bool dbonly, bool compareFileMd5 = true) {
            return getCbean(false).installUpdate(version, bw, dbonly, compareFileMd5);
        }

        public bool updateWebCompany_cversion(int gartelixId, string cversion) {
            return getCbean(false).updateWebCompany_cversion(gartelixId, cversion);
        }

        // This gets the highest version that has at least one user who is to receive the version (web_user_version);
        // at least one file (web_file), and at least one dbversion (web_dbversion)
        public string getHighestVersionWithUsersAndFilesAndDbUpdates(List<string> targetVersionSortedDescList) {
            // The list must be sorted from highest version down, since the first version passing
            // all three checks is returned as the highest.
            if (!targetVersionSortedDescList.NotNullOrEmpty()) return null;

            foreach (string v in targetVersionSortedDescList) {
                // Each count is only queried when the previous one passed; a null count ends the
                // search with null at once, while a zero count just skips to the next lower
                // version.
                int? uv_c = getCbean(false).versionUserCount(v);
                if (uv_c == null) return null; // error getting versionUser_count;
                if (uv_c < 1) continue; // this version doesn't have any users

                int? f_c = getCbean(false).versionFileCount(v);
                if (f_c == null) return null; // error getting versionFile_count;
                if (f_c < 1) continue; // this version doesn't have any files

                int? db_c = getCbean(false).versionDbCommandCount(v);
                if (db_c == null) return null; // error getting versionDbCommand_count;
                if (db_c < 1) continue; // this version doesn't have any db commands

                return v; // this version matched, it is the highest version with at least 1 user, 1 file and 1 db command
            }
            // no versions to update
            return null;
        }

        // Cbeans only exist in standalone edition.
        // returns the 'version' info/notes
        public string getNotes(string version) {
            return getCbean(false).getNotes(version);
        }

        public bool isConnected() {
            // Reports only whether the Data object exists; no query is made.
            return Data != null;
        }

        public bool mergeIns(int insid1, int insid2, BackgroundWorker bw) {
            // Merging an insurance id into itself is refused with false; every other call returns
            // true once all steps have run.
            if (insid1 == insid2) return false;
            // bw must be non-null and report progress, since ReportProgress is called directly and
            // BackgroundWorker throws when WorkerReportsProgress is false.
            bw.ReportProgress(0, "Merging Transactions");
            // Transactions, payments and both HCFA tables have their insid moved from insid1 to
            // insid2 before patient and plan records are touched.
            string sql = "update trans_data set insid=" + insid2 + " where insid=" + insid1;
            int numRows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);

            bw.ReportProgress(0, "Merging Payments");
            sql = "update trans_pay set insid=" + insid2 + " where insid=" + insid1;
            numRows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);

            bw.ReportProgress(0, "Merging HCFA");
            sql = "update hcfa_print set insid=" + insid2 + " where insid=" + insid1;
            numRows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);

            sql = "update hcfa_data set insid=" + insid2 + " where insid=" + insid1;
            numRows = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);

            AuditLog_RecordAction.AddWrapper temp = null;
            // Loads every patient so each insurance slot can be checked; slot keys are a letter
            // per slot followed by "a", so slot 0 is "aa" and slot 1 is "ba", up to maxInsPossible
            // slots.
            Patient[] pats = Data.getPats(null, null, false, out temp); // get all
            for (int i = 0; i < pats.Length; i++) {
                for (int j = 0; j < maxInsPossible; j++) {
                    char c = (char)('a' + j);
                    if (pats[i].getIntValue(c + "a").Equals(insid1)) {
                        pats[i].xml = CNIcomponent.updateXML(pats[i].xml, c + "a", insid2 + "");
                        // Patients are only flagged in this pass and saved in the loop below, so
                        // each changed patient is written once even when several of its slots held
                        // insid1.
                        pats[i].updated = true;
                    }
                }
            }
            for (int i = 0; i < pats.Length; i++) {
                if (pats[i].updated) {
                    Data.updatePat(pats[i]);
                    bw.ReportProgress(0, "Updating " + pats[i]);
                }
            }

            bw.ReportProgress(0, "Re-assigning Insurance Plans");
            // Plans whose ParentId is insid1 get insid2 written to their "k" value and are saved
            // through updateIns, so they follow the merged insurance.
            Insurance[] ins = Data.getInsurances(true);
            for (int i = 0; i < ins.Length; i++) {
                if (insid1.Equals(ins[i].ParentId)) {
                    ins[i].xml = CNIcomponent.updateXML(ins[i].xml, "k", insid2 + "");
                    updateIns(ins[i]);
                }
            }

            bw.ReportProgress(0, "Finished Merger");
            return true;
        }
    }
}
