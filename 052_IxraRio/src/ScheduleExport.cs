/*
 * Mail-merges the patients of the appointments held by a CompanySchedule into an office template,
 * either sent to Word or OpenOffice or emailed through Word. Both public entry points prompt for a
 * template path and call GetPatientAppointmentValues. That method builds one string row per kept
 * appointment, in time order. Patients and insurances are loaded on first use and cached in
 * instance fields, so later lookups on the same ScheduleExport object reuse the first fetch. Audit
 * wrappers gathered per patient are merged into one and recorded before the merge is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.libs;
using normeto.word;
using normeto.opti.utilities;

namespace IxraRio
{
    public class ScheduleExport
    {
        /// <summary>
        /// Filled on the first GetInsurance call with a non-zero id and kept for the life of the
        /// object without being reloaded.
        /// </summary>
        private normeto.libs.Insurance[] _cachedInsurances;
        /// <summary>
        /// Keyed by acctid; a null patient result is stored as well, so a failed lookup is not
        /// retried.
        /// </summary>
        private Dictionary<int, normeto.libs.Patient> _cachedPatients;
        private CompanySchedule _companySchedule;

        public ScheduleExport(CompanySchedule companySchedule)
        {
            _companySchedule = companySchedule;
        }

        public void SendOffice()
        {
            // An empty or null result means the prompt was cancelled. A leading "*" requests
            // portal values, so "*letter.odt" becomes "letter.odt" with patHasPortal set to true.
            String officeFileName = NORMETOAdmin.Admin.getOfficeFilePrompt(false);
            bool patHasPortal = false;
            if (String.IsNullOrEmpty(officeFileName))
                return;
            else if (officeFileName.StartsWith("*"))
            {
                officeFileName = officeFileName.Substring(1);
                patHasPortal = true;
            }
            try
            {
                AuditLog_RecordAction.AddWrapper alAddWrap;
                // Passing false keeps rows for every kept appointment, whether or not the patient
                // has an email address.
                String[][] v = GetPatientAppointmentValues(false, patHasPortal, out alAddWrap);
                // The extension test ignores case under the current culture. Names ending in "odt"
                // or "ott" go to OpenOffice; any other name goes to Word.
                if (officeFileName.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || officeFileName.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The audit entry is written before the merge runs, so it is recorded even if
                    // the merge then throws.
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to OpenOffice via Mail Merge");
                    ExportToOpenOffice eow = new ExportToOpenOffice();
                    eow.sendToWord_mailMerge(officeFileName, LinkedFields.getPatApptCols(), v, NORMETOAdmin.rootDir);
                }
                else
                {
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Mail Merge");
                    ExportToWord eow = new ExportToWord();
                    eow.sendToWord_mailMerge(officeFileName, LinkedFields.getPatApptCols(), v, NORMETOAdmin.rootDir);
                }
            }
            catch (Exception e)
            {
                // Any failure while building rows or merging ends up here with a generic install
                // message; the exception is logged and not rethrown.
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(e);
            }
        }

        public void EmailOffice()
        {
            // Continues only when the first button, returned as 1, is chosen; any other answer
            // returns before the file prompt.
            if (CustomMessageBox.ShowBox("Confirm Email?", "Are you sure you want to email these patients?", new string[] { "Yes, Email", "No Cancel" }, 2) != 1)
                return;

            string officeFileName = normeto.libs.NORMETOAdmin.Admin.getOfficeFilePrompt(false);
            if (String.IsNullOrEmpty(officeFileName))
                return;
            bool patHasPortal = false;
            // Uses the same "*" portal convention as SendOffice.
            if (officeFileName != null && officeFileName.StartsWith("*"))
            {
                officeFileName = officeFileName.Substring(1);
                patHasPortal = true;
            }
            
            try
            {
                AuditLog_RecordAction.AddWrapper alAddWrap;
                // Passing true drops rows for patients whose email address is empty.
                String[][] v = GetPatientAppointmentValues(true, patHasPortal, out alAddWrap);
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Email Merge");
                var eow = new ExportToWord();
                eow.sendToWord_emailMerge(officeFileName, LinkedFields.getPatApptCols(), v, NORMETOAdmin.rootDir, NORMETOAdmin.Admin.getComp().name);
                var acctids = new int[v.Length];
                // Column 65 of each row is parsed as the account id, so notes go to exactly the
                // patients in the merge. A non-numeric value throws into the catch after the
                // emails were already handed to Word.
                for (var q = 0; q < acctids.Length; q++)
                    acctids[q] = int.Parse(v[q][65]);
                _companySchedule.Settings.SchedPage.AddCorrespondanceNotes(acctids, "");
            }
            catch (Exception e)
            {
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(e);
            }
            
            // This message sits outside the try, so it is shown whether or not the merge
            // succeeded.
            Logger.MessageBoxShow("Please verify the emails are not waiting in the outbox of your mail client.");
        }

        private string[][] GetPatientAppointmentValues(bool email, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<String[]> returnVals = new List<String[]>();
            // The defaults are read once and passed into every row build.
            String[][] pro_ref_defs = NORMETOAdmin.Admin.readPatientDefaults();

            //enumerate all the appointments on the schedule
            List<normeto.libs.Schedule> cList = _companySchedule.EmployeeSchedules.SelectMany(e => e.ScheduledAppointments).Select(a => a.Schedule).OrderBy(s => s.time).ToList();
            for (int i = 0; i < cList.Count; i++)
            {
                // Appointments with acctid 10 or lower, and cancelled or deleted ones, are
                // skipped; an acctid of 10 is dropped and 11 is kept.
                if (cList[i].acctid <= 10 || cList[i].cancelled || cList[i].deleted)
                    continue;
                AuditLog_RecordAction.AddWrapper patAlAddWrap;
                normeto.libs.Patient cPat = GetPatient(cList[i].acctid, out patAlAddWrap);
                if (cPat == null)
                    continue;
                // In email mode a row is added only for a non-empty address, yet the patient's
                // audit data is still merged below.
                if (!email || !cPat.getEmailAddress().Equals(String.Empty))
                    returnVals.Add(GetPatientAppointmentVals(cPat, cList[i], pro_ref_defs, getportal, out patAlAddWrap));
                // Passing alAddWrap by ref lets it be built up from null as each patient's wrapper
                // is merged in.
                AuditLog_RecordAction.AddWrapper.addAcctidsFromOther(ref alAddWrap, patAlAddWrap);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, patAlAddWrap);
            }
            return returnVals.ToArray();
        }

        private String[] GetPatientAppointmentVals(normeto.libs.Patient pat, normeto.libs.Schedule s, String[][] pro_ref_defs, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            //We currently only support three insurances per type in the mail-merge process.  For this App, that would be insurancs and then any three more patient policies.
            normeto.libs.Insurance ins = GetInsurance(pat.getInsuranceNameWithPlan(0));
            // Indices 0 to 5 yield six insurance ids resolved through the cache; an id of 0 gives
            // null for that slot.
            normeto.libs.Insurance ins1 = GetInsurance(pat.getInsuranceNameWithPlan(1));
            normeto.libs.Insurance ins2 = GetInsurance(pat.getInsuranceNameWithPlan(2));
            normeto.libs.Insurance patIns = GetInsurance(pat.getInsuranceNameWithPlan(3));
            normeto.libs.Insurance patIns1 = GetInsurance(pat.getInsuranceNameWithPlan(4));
            normeto.libs.Insurance patIns2 = GetInsurance(pat.getInsuranceNameWithPlan(5));

            //get the providers from the pro_refs list by THEIR ID!!!  We need to find out these folks
            String[] doc = LinkedFields.getProRefInfo(pat.acctid, pat.getReferral(), pro_ref_defs, true, out alAddWrap);
            // Each of these calls and the final one assigns alAddWrap, so the caller receives the
            // wrapper written by getPatApptValues.
            String[] pcp = LinkedFields.getProRefInfo(pat.acctid, pat.getValue(normeto.libs.Patient.pfields.primaryCareDoc), pro_ref_defs, false, out alAddWrap);

            // Creates the shared display container on the global settings the first time it is
            // needed, so getPatApptValues receives a non-null one.
            if (Scheduler.Settings.CustomApptDisplayDataCont == null)
                Scheduler.Settings.CustomApptDisplayDataCont = new normeto.libs.LinkedFields.CustomString_DataContainer();

            return LinkedFields.getPatApptValues(pat, s, Scheduler.Settings.AppointmentTypes.ToArray(), Scheduler.Settings.Providers.ToArray(), null, ins, ins1, ins2, doc, NORMETOAdmin.Admin, Scheduler.Settings.Flags[1], Scheduler.Settings.Flags[2], patIns, patIns1, patIns2, pcp, getportal, Scheduler.Settings.CustomApptDisplayDataCont, out alAddWrap, Scheduler.Settings.Marketing);
        }

        /// <summary>
        /// Uses a linear scan over the cached array. An id of 0 means no insurance and returns
        /// before the list is loaded.
        /// </summary>
        private normeto.libs.Insurance GetInsurance(int insid)
        {
            if (insid == 0)
                return null;
            if (_cachedInsurances == null)
                _cachedInsurances = NORMETOAdmin.Admin.getInsurances();
            for (int i = 0; i < _cachedInsurances.Length; i++)
                if (insid == _cachedInsurances[i].insid)
                    return _cachedInsurances[i];
            return null;
        }

        /// <summary>
        /// A cache hit returns alAddWrap as null, so audit data for a patient comes only from the
        /// first fetch. For example, with two appointments for acctid 42, the second gets the
        /// cached patient and no wrapper.
        /// </summary>
        private normeto.libs.Patient GetPatient(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (this._cachedPatients == null)
                this._cachedPatients = new Dictionary<int, normeto.libs.Patient>();
            if (this._cachedPatients.ContainsKey(acctid))
                return this._cachedPatients[acctid];
            var ret = NORMETOAdmin.Admin.getPatient(acctid, out alAddWrap);
            // The ContainsKey check above ensures this Add never meets a duplicate key.
            this._cachedPatients.Add(acctid, ret);
            return ret;
        }
    }
}
