/*
 * Saves changes to patients, medical and prescription records, reminders, file metadata,
 * transactions and invoices, and writes settings into ini_files rows. Most public methods follow
 * the same order: record the user action with addUserLog, persist through Data, then, for patient
 * and record changes, mark the patient with updatePatientHL7Notifier and call hl7SyncPatient once
 * the save has returned true. Settings are turned into line-oriented text or an XML string and
 * stored with Data.updateINIFile under a numeric fid. For some fids a raw insert into ini_files
 * follows when that update returns false. Several methods open modal message boxes, so callers are
 * expected to be on a UI thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net.Mail;
using normeto.opti.utilities;

using Newtonsoft.Json;
using Logger = normeto.opti.utilities.Logger;

namespace normeto.libs
{
    public partial class NORMETOAdmin : NORMETO.VSP.Interface.IAdmin
    {
        #region update
        /// <summary>
        /// Short form that passes true for both ignoreHl7Sync and dontHl7Prompt, so a save through
        /// this overload never calls updatePatientHL7Notifier or hl7SyncPatient.
        /// </summary>
        public bool updateMC(MedComp mc)
        {
            return updateMC(mc, true, true);
        }
        /// <summary>
        /// Refuses to save when the running application is not MedRec, no employee is logged in and
        /// security_access is 1. It overwrites mc.locid with this instance's locid, saves through
        /// Data.createMC, and starts the HL7 steps only if ignoreHl7Sync is false and the save
        /// returned true. setMedRecComplete defaults to false and is passed unchanged to
        /// hl7SyncPatient.
        /// </summary>
        public bool updateMC(MedComp mc, bool ignoreHl7Sync, bool dontHl7Prompt, bool setMedRecComplete = false)
        {
            // The log text is the record's start time formatted as month/day/year with a 12-hour
            // clock and AM/PM.
            addUserLog(11, 1, normeto.opti.utilities.Utilities.displayDate(mc.startDateTime, "MM/dd/yyyy h:mm tt"), 2, mc.acctid);
            // empid stays 0 when nobody is logged in, and that 0 is what both the security check
            // and Data.createMC receive.
            int empid = 0;
            if (currentEmp != null) { empid = currentEmp.empid; }
            Logger.Write("Update Medrec " + empid.ToString() + " " + security_access.ToString());
            // The MedRec application skips the employee check entirely and may save with empid 0.
            if (!normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.MedRec))
            {
                if (empid == 0 && security_access == 1) return false;
            }
            List<HIESystem> systemList;
            // The record is stamped with this instance's location before saving, whatever locid it
            // arrived with.
            mc.locid = locid;
            bool ok = Data.createMC(mc, empid, hostname, locid, out systemList);
            if (!ignoreHl7Sync & ok)
            {
                updatePatientHL7Notifier(mc.acctid);
                // Passing startDateTime lets the sync target this particular record's date;
                // dontHl7Prompt is forwarded unchanged.
                hl7SyncPatient(mc.acctid, HL7Action.ActionType.Update, mc.startDateTime, dontHl7Prompt, false, setMedRecComplete);
            }
            return ok;
        }

        /// <summary>
        /// Variant that also saves diagnosis fields. Unlike the overload above, the employee check
        /// applies in every application, the HL7 steps run whenever the save succeeds, and the
        /// logged date uses DateTime's default ToString format.
        /// </summary>
        public bool updateMC(MedComp mc, Field[] diagFields)
        {
            addUserLog(11, 1, mc.startDateTime.ToString(), 2, mc.acctid);
            int empid = 0;
            if (currentEmp != null)
            {
                empid = currentEmp.empid;
            }
            if (empid == 0 && security_access == 1) return false;
            bool ok = Data.createMC(mc, empid, hostname, diagFields, locid);
            if (ok)
            {
                updatePatientHL7Notifier(mc.acctid);
                hl7SyncPatient(mc.acctid, HL7Action.ActionType.Update);
            }
            return ok;
        }

        /// <summary>
        /// Moves a record to another account or changes its date. new_acctid of -1 means "same
        /// account, new date", and then new_date is required, otherwise false is returned before
        /// anything is saved. Any other new_acctid means a move, and new_date is discarded. After
        /// success the sync goes to the positive new account or else the old one, using new_date
        /// when set or else old_date.
        /// </summary>
        public bool updateMCInfo(int old_acctid, DateTime? old_date, int new_acctid, DateTime? new_date, DateTime? new_endDate)
        {
            // a is the account shown in the log: for old 100 and new -1, a becomes 100; for new
            // 200, a is 200.
            int a = new_acctid;
            if (a < 0) a = old_acctid;

            addUserLog(11, 5, old_acctid + "->" + a + "  " + displayDate(old_date) + " -> " + displayDate(new_date), 3, a);
            if (a != old_acctid) addUserLog(11, 5, old_acctid + "->" + a + "  " + displayDate(old_date) + " -> " + displayDate(new_date), 3, a);

            // Example: old 100, new 200 with a date → date is nulled and only the account changes;
            // old 100, new -1, no date → returns false.
            if (new_acctid != -1) new_date = null;
            else if (new_date == null) return false;
            bool ok = Data.updateMCInfo(old_acctid, old_date, new_acctid, new_date, new_endDate, locid);
            if (ok)
            {
                // A new_acctid of 0 or -1 falls back to old_acctid as the sync target.
                int ac = 0;
                if (new_acctid > 0) ac = new_acctid;
                else ac = old_acctid;

                // When new_date was nulled above (an account move), the sync uses the record's old
                // date.
                DateTime? _newDate = null;
                if (new_date != null) _newDate = new_date;
                else _newDate = old_date;

                updatePatientHL7Notifier(ac);
                hl7SyncPatient(ac, HL7Action.ActionType.Update, _newDate);
            }
            return ok;
        }
        /// <summary>
        /// Prescription counterpart of updateMCInfo. It logs against the old account and, when
        /// new_acctid is positive, a second entry against the new account. It saves through
        /// Data.updateMCRXInfo and then notifies and syncs new_acctid.
        /// </summary>
        public bool updateMCRXInfo(int old_acctid, DateTime? old_date, int new_acctid, DateTime? new_date, DateTime? new_endDate)
        {
            addUserLog(12, 3, old_acctid + "->" + new_acctid + "  " +
                                displayDate(old_date) + " -> " + displayDate(new_date), 3, old_acctid);
            if (new_acctid > 0)
                addUserLog(12, 3, old_acctid + "->" + new_acctid + "  " +
                                    displayDate(old_date) + " -> " + displayDate(new_date), (short)3, new_acctid > 0 ? new_acctid : old_acctid);
            bool ok = Data.updateMCRXInfo(old_acctid, old_date, new_acctid, new_date, new_endDate, locid);
            if (ok)
            {
                updatePatientHL7Notifier(new_acctid);
                hl7SyncPatient(new_acctid, HL7Action.ActionType.Update);
            }
            return ok;
        }
        /// <summary>
        /// Short form that skips HL7 sync and prompting.
        /// </summary>
        public bool updateMCRX(MedComp mc)
        {
            return updateMCRX(mc, true, true);
        }
        /// <summary>
        /// Saves the prescription record. Then, if an external prescription handler is configured,
        /// it pushes the change there whether or not the save returned true. A failed push is only
        /// logged and shown to the user; it does not change the returned value. HL7 steps run only
        /// on a successful save with ignoreHl7Sync false.
        /// </summary>
        public bool updateMCRX(MedComp mc, bool ignoreHl7Sync, bool dontHl7Prompt)
        {
            addUserLog(12, 1, mc.startDateTime.ToString(), 2, mc.acctid);
            bool ok = Data.createMCRX(mc, locid);
            if (getExternalRXHandler() != null)
            {
                try
                {
                    // The handler gets the record, the employee looked up from mc.empid (not the
                    // logged-in user), and the id Data.getEppointIDFromAcctid returns for the
                    // account.
                    getExternalRXHandler().updatePatientRX(mc, getEmployee(mc.empid), Data.getEppointIDFromAcctid(mc.acctid));
                }
                catch (ApplicationException ae)
                {
                    // An ApplicationException carries a message meant for the user, so it is
                    // appended to the warning. The general catch below shows only the system name.
                    Logger.WriteError(ae);
                    Logger.MessageBoxShow("Prescription changes were not transferred to " + getExternalRXHandler().getExternalSystemName() + "\n" + ae.Message);
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                    Logger.MessageBoxShow("Prescription changes were not transferred to " + getExternalRXHandler().getExternalSystemName());
                }
            }
            if (!ignoreHl7Sync & ok)
            {
                updatePatientHL7Notifier(mc.acctid);
                // setMedRecComplete is always false for prescription updates.
                hl7SyncPatient(mc.acctid, HL7Action.ActionType.Update, mc.startDateTime, dontHl7Prompt, false, false);
            }

            return ok;
        }
        /// <summary>
        /// Logs both balances formatted by displayMoney, then stores them unchanged; the payment
        /// flag goes only to Data.updatePatBalance.
        /// </summary>
        public bool updatePatBalance(int acctid, long pat_bal, long ins_bal, bool payment)
        {
            addUserLog(15, 9, "pat:" + displayMoney(pat_bal, false) + " ins:" + displayMoney(ins_bal, false), 2, acctid);
            return Data.updatePatBalance(acctid, pat_bal, ins_bal, payment);
        }

        /// <summary>
        /// tbl selects which split patient-file table holds fid; the log stores only the file id.
        /// </summary>
        public bool updatePatFileDesc(int fid, int acctid, int tbl, string text)
        {
            addUserLog(10, 7, fid.ToString(), 2, acctid);
            return Data.updateFileDesc(fid, tbl, text, File.splitTableType.patFile);
        }

        /// <summary>
        /// Renames a patient file and logs only when the rename succeeded. The log reads, for fid
        /// 12 renamed from a.pdf to b.pdf, "12;renamed file (a.pdf to b.pdf)". An empty old name
        /// gives "12;renamed file ( to b.pdf)".
        /// </summary>
        public bool updatePatFileFilename(int fid, int acctid, int tbl, string newFileName, string oldFileName)
        {
            bool ok = Data.updateFileFilename(fid, tbl, newFileName, File.splitTableType.patFile);
            if (ok)
            {
                StringBuilder sub = new StringBuilder();
                sub.Append(";renamed file (");
                if (!string.IsNullOrEmpty(oldFileName)) sub.Append(oldFileName);
                if (!string.IsNullOrEmpty(newFileName)) sub.Append(" to " + newFileName);
                sub.Append(")");
                addUserLog(10, 5, fid.ToString() + sub.ToString(), 2, acctid);
            }
            return ok;
        }

        /// <summary>
        /// A null date is passed through to Data.updateFileDate unchanged.
        /// </summary>
        public bool updatePatFileDate(int fid, int acctid, int tbl, DateTime? date)
        {
            addUserLog(10, 6, fid.ToString(), 2, acctid);
            return Data.updateFileDate(fid, tbl, date, File.splitTableType.patFile);
        }

        public bool updatePatFileType(int fid, int acctid, int tbl, string text)
        {
            addUserLog(10, 4, fid.ToString(), 2, acctid);
            return Data.updateFileType(fid, tbl, text, File.splitTableType.patFile);
        }

        #region Patient
        /// <summary>
        /// Saves with HL7 notification enabled.
        /// </summary>
        public bool updatePatient(Patient pat, Patient patOriginal)
        {
            return updatePatient(pat, patOriginal, false);
        }
        /// <summary>
        /// Merges partial patient data into the stored patient. Only non-empty strings, letter
        /// values for sex and nameType, and a non-null birthday overwrite the stored values.
        /// Medical records sent along are matched to stored ones by date. When no stored patient
        /// exists, the incoming patient is saved as-is with a null original.
        /// </summary>
        public bool updatePatientInfo(PatientWithInfo pat, int acctid)
        {
            AuditLog_RecordAction.AddWrapper afterWrapper;
            Patient original = admin.getPatient(acctid, out afterWrapper);
            Patient pt = null;

            if (original != null)
            {
                // Working on a clone keeps original unchanged, so updatePatient can diff and audit
                // the before and after versions.
                pt = original.Clone();
                if (!string.IsNullOrEmpty(pat.pat.patient_first_name))
                    pt.patient_first_name = pat.pat.patient_first_name;
                if (!string.IsNullOrEmpty(pat.pat.patient_address1))
                    pt.patient_address1 = pat.pat.patient_address1;
                if (!string.IsNullOrEmpty(pat.pat.patient_city))
                    pt.patient_city = pat.pat.patient_city;
                if (!string.IsNullOrEmpty(pat.pat.patient_address2))
                    pt.patient_address2 = pat.pat.patient_address2;
                if (!string.IsNullOrEmpty(pat.pat.patient_home_phone))
                    pt.patient_home_phone = pat.pat.patient_home_phone;
                if (!string.IsNullOrEmpty(pat.pat.patient_last_name))
                    pt.patient_last_name = pat.pat.patient_last_name;
                if (!string.IsNullOrEmpty(pat.pat.patient_middle_name))
                    pt.patient_middle_name = pat.pat.patient_middle_name;
                if (!string.IsNullOrEmpty(pat.pat.patient_nickname))
                    pt.patient_nickname = pat.pat.patient_nickname;
                // char.IsLetter filters out unset char values such as '\0' or a space, which would
                // otherwise wipe the stored sex.
                if (char.IsLetter(pat.pat.patient_sex))
                    pt.patient_sex = pat.pat.patient_sex;
                if (char.IsLetter(pat.pat.nameType))
                    pt.nameType = pat.pat.nameType;
                if (!string.IsNullOrEmpty(pat.pat.patient_state))
                    pt.patient_state = pat.pat.patient_state;
                if (!string.IsNullOrEmpty(pat.pat.patient_suffix))
                    pt.patient_suffix = pat.pat.patient_suffix;
                if (!string.IsNullOrEmpty(pat.pat.patient_title))
                    pt.patient_title = pat.pat.patient_title;
                if (!string.IsNullOrEmpty(pat.pat.patient_work_phone))
                    pt.patient_work_phone = pat.pat.patient_work_phone;
                if (!string.IsNullOrEmpty(pat.pat.patient_zip))
                    pt.patient_zip = pat.pat.patient_zip;
                if (!string.IsNullOrEmpty(pat.pat.ssn))
                    pt.ssn = pat.pat.ssn;
                if (pat.pat.birthday != null)
                    pt.birthday = pat.pat.birthday;
                // The presence check reads givenNamesOther through getValue, while the write goes
                // into the clone's xml through CNIcomponent.updateXML.
                if (!string.IsNullOrEmpty(pat.pat.getValue("givenNamesOther")))
                    pt.xml = CNIcomponent.updateXML(pt.xml, "givenNamesOther", pat.pat.givenNamesOther);

                if (!string.IsNullOrEmpty(pat.pat.getValue(Patient.pfields.cellPhone)))
                    pt.setPatValue(Patient.pfields.cellPhone, pat.pat.getValue(Patient.pfields.cellPhone));
                if (!string.IsNullOrEmpty(pat.pat.getValue(Patient.pfields.marital_status)))
                    pt.setPatValue(Patient.pfields.marital_status, pat.pat.getValue(Patient.pfields.marital_status));


                // Stored records are loaded once; afterWrapper is reused as the out target.
                MedComp[] medComps = getMedComp(acctid, out afterWrapper);
                if (pat.medCompListCont != null &&
                    pat.medCompListCont.list != null &&
                    pat.medCompListCont.list.Count > 0)
                {
                    // Every stored record whose date equals the item's date is updated, so two
                    // stored records with one date both receive the item's values. An item that
                    // matches none is saved as a new record.
                    foreach (var item in pat.medCompListCont.list)
                    {
                        bool update = false;
                        if (medComps != null)
                        {
                            foreach (var mc in medComps)
                            {
                                // Stored records with no date never match and are left alone.
                                if (mc.date != null)
                                {
                                    if (mc.date.Value.Equals(item.date))
                                    {
                                        update = true;
                                        // Each of the four keys is copied as a pair, the plain key
                                        // and its "r" key, and only when the item's "r" value is
                                        // non-empty. The plain value is copied even if it is
                                        // empty.
                                        if (!String.IsNullOrEmpty(CNIcomponent.getStrFromXML(item.xml, (-44).ToString() + "r")))
                                        {
                                            mc.xml = CNIcomponent.updateXML(mc.xml, (-44).ToString(), CNIcomponent.getStrFromXML(item.xml, (-44).ToString()));
                                            mc.xml = CNIcomponent.updateXML(mc.xml, (-44).ToString() + "r", CNIcomponent.getStrFromXML(item.xml, (-44).ToString() + "r"));
                                        }
                                        if (!String.IsNullOrEmpty(CNIcomponent.getStrFromXML(item.xml, (-29).ToString() + "r")))
                                        {
                                            mc.xml = CNIcomponent.updateXML(mc.xml, (-29).ToString(), CNIcomponent.getStrFromXML(item.xml, (-29).ToString()));
                                            mc.xml = CNIcomponent.updateXML(mc.xml, (-29).ToString() + "r", CNIcomponent.getStrFromXML(item.xml, (-29).ToString() + "r"));
                                        }
                                        if (!String.IsNullOrEmpty(CNIcomponent.getStrFromXML(item.xml, (-153).ToString() + "r")))
                                        {
                                            mc.xml = CNIcomponent.updateXML(mc.xml, (-153).ToString(), CNIcomponent.getStrFromXML(item.xml, (-153).ToString()));
                                            mc.xml = CNIcomponent.updateXML(mc.xml, (-153).ToString() + "r", CNIcomponent.getStrFromXML(item.xml, (-153).ToString() + "r"));
                                        }
                                        if (!String.IsNullOrEmpty(CNIcomponent.getStrFromXML(item.xml, (-30).ToString() + "r")))
                                        {
                                            mc.xml = CNIcomponent.updateXML(mc.xml, (-30).ToString(), CNIcomponent.getStrFromXML(item.xml, (-30).ToString()));
                                            mc.xml = CNIcomponent.updateXML(mc.xml, (-30).ToString() + "r", CNIcomponent.getStrFromXML(item.xml, (-30).ToString() + "r"));
                                        }
                                        // Called with the one-argument updateMC form.
                                        Admin.updateMC(mc);
                                    }
                                }
                            }
                        }
                        if (!update)
                        {
                            // The unmatched item takes this patient's acctid so the new record
                            // lands on the right account.
                            item.acctid = acctid;
                            Admin.updateMC(item);
                        }
                    }
                }
            }
            else
                pt = pat.pat;
            // HL7 notification is enabled for the final patient save.
            return updatePatient(pt, original, false);
        }

        /// <summary>
        /// Any automatic external send runs before the database update and regardless of its
        /// outcome. After a successful save it logs a field diff, writes an audit record when audit
        /// logging is on, and marks the patient for HL7 unless ignoreHl7Sync is set. ignoreHl7Sync
        /// is also handed to Data.updatePat.
        /// </summary>
        public bool updatePatient(Patient pat, Patient patOriginal, bool ignoreHl7Sync)
        {
            if (autoSyncAllscripts) sendPatientToAllscripts(pat);

            string changeInfo = null;
            // changeInfo is filled by Data.updatePat and becomes the audit record's change text.
            bool ok = Data.updatePat(pat, ignoreHl7Sync, out changeInfo);
            if (ok)
            {
                StringBuilder diff = new StringBuilder();
                // The Equals result is discarded; the call is used only to fill diff with the
                // differences against the original.
                pat.Equals(patOriginal, ref diff);
                addUserLog(4, 2, diff.ToString(), 2, pat.getAcctid());

                // Both the original and updated objects go into the audit record so the change can
                // be compared later.
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(pat.acctid,
                                              null,
                                              Patient.tableName,
                                              0,
                                              changeInfo,
                                              DataType.Patient,
                                              new List<SubDataType>() { SubDataType.Demographics },
                                              DataViewType.PatientPage,
                                              DataActionType.Update,
                                              patOriginal,
                                              pat);

                if (!ignoreHl7Sync) updatePatientHL7Notifier(pat.acctid);
            }

            return ok;
        }

        public void updatePatientHL7Notifier(int acctid)
        {
            Data.updatePatHL7Notifier(acctid);
        }
        #endregion
        public bool updateRem(Reminder rem)
        {
            return updateRem(rem, null);
        }
        /// <summary>
        /// Runs only when the application source type is CodeRED; otherwise it returns false
        /// without saving. The stored reminder is re-read to catch changes made by someone else
        /// since old was loaded. The user must confirm with Yes to overwrite a sign-off or
        /// assignment, and any other answer aborts. Change entries are logged per field only when
        /// old is given.
        /// </summary>
        public bool updateRem(Reminder rem, Reminder old)
        {
            if (!RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.CodeRED)) return false;

            AuditLog_RecordAction.AddWrapper beforeWrapper;
            Reminder rem2 = Data.getRem(rem.remid, out beforeWrapper);

            // Applies when this edit signs the task off (soempid from below 1 to above 0) while
            // the stored copy already carries a sign-off.
            if (rem.soempid > 0 && old != null && old.soempid < 1)
            {
                if (rem2 != null && rem2.soempid > 0)
                {
                    if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show("This task was already signed off by " + getEmployee(rem2.soempid).ToString() + ".  Are you sure you want to overwrite this information?", "Overwrite Signoff", MessageBoxButtons.YesNoCancel))
                    {
                        return false;
                    }
                }
            }
            // Applies when the stored owner differs from the owner the caller started from,
            // meaning it was reassigned in the meantime.
            if (rem2 != null && old != null && rem2.owner_empid != old.owner_empid)
            {
                string who = "";
                if (rem2.owner_group != null)
                {
                    who = " to " + rem2.owner_group;
                }
                // An employee owner replaces the group text: with group "Front" and owner_empid 5,
                // the prompt names employee 5.
                if (rem2.owner_empid >= 0)
                {
                    who = " to " + getEmployee(rem2.owner_empid).ToString();
                }

                // No, Cancel and closing the box all abort without saving.
                if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show("This task was already assigned" + who + ".  Are you sure you want to overwrite this information?", "Overwrite Assigned Employee", MessageBoxButtons.YesNoCancel)) { return false; }
            }


            addUserLog(14, 2, rem.day + " : " + rem.text, 2, 0);

            // Each differing field writes its own reminder log entry with its own type code, so
            // one save can add several entries.
            if (old != null)
            {
                string changes = "";
                if (rem.recid != old.recid)
                {
                    changes = "Recid changed from " + old.recid + " to " + rem.recid;
                    addRemLog(rem.remid, rem.acctid, 9, changes);
                }
                if (rem.soempid != old.soempid)
                {
                    changes = "Sign off empid change from " + old.soempid + " to " + rem.soempid;
                    addRemLog(rem.remid, rem.acctid, 5, changes);
                }
                if (rem.text != old.text)
                {
                    // CompareTo returns -1 only when the stored day is in the future; a null day
                    // compares as greater, so this branch is skipped. A date prefix in the text
                    // (month, two-digit day, space) is stripped and the day is kept at its old
                    // value.
                    if (DateTime.Now.CompareTo(old.day) == -1)
                    {
                        if (rem.text.StartsWith(old.day.Value.ToString("M/dd ")))
                            rem.text = rem.text.Substring(old.day.Value.ToString("M/dd ").Length);
                        rem.day = old.day;
                    }
                    // Replace removes every occurrence of the old text, so appending " done" to
                    // "call" logs "Added:  done". A change in the middle leaves the whole new text
                    // in the log.
                    string changedText = rem.text.Replace(old.text, "");
                    changes = "Added: " + changedText;
                    addRemLog(rem.remid, rem.acctid, 2, changes);
                }
                if (rem.owner_empid != old.owner_empid)
                {
                    changes = "Owner empid changed from " + old.owner_empid + " to " + rem.owner_empid;
                    addRemLog(rem.remid, rem.acctid, 6, changes);
                }
                if (rem.owner_group != old.owner_group)
                {
                    changes = "Owner group changed from " + old.owner_group + " to " + rem.owner_group;
                    addRemLog(rem.remid, rem.acctid, 11, changes);
                }
                if (rem.acctid != old.acctid)
                {
                    changes = "Acctid change from " + old.acctid + " to " + rem.acctid;
                    addRemLog(rem.remid, rem.acctid, 7, changes);
                }
            }
            return Data.updateRem(rem);
        }

        /// <summary>
        /// Logs under empid 0 when no employee is logged in.
        /// </summary>
        private bool addRemLog(int remid, int acctid, int type, string notes)
        {
            int empid = 0;
            if (currentEmp != null)
            {
                empid = currentEmp.empid;
            }
            return Data.addRemLog(remid, acctid, type, notes, empid);
        }

        /// <summary>
        /// repid 0 marks a new report (action 1); any other value is logged as an edit (action 2).
        /// The Report returned by Data is passed back to the caller.
        /// </summary>
        public Report updateReport(Report r)
        {
            if (r.repid == 0) addUserLog(27, 1, r.Name, 2, 0);
            else addUserLog(27, 2, r.Name, 2, 0);
            return Data.updateReport(r);
        }

        /// <summary>
        /// The log line is the XML "a" value and the summed patient and insurance balances,
        /// prefixed with "VOID " for voided transactions.
        /// </summary>
        public bool updateTrans(Trans t)
        {
            StringBuilder sub = new StringBuilder(CNIcomponent.getStrFromXML(t.xml, "a") + " " + displayMoney(t.pat_bal + t.ins_bal, false));
            if (t.isVoid())
            {
                sub = new StringBuilder("VOID " + sub);
            }
            addUserLog(15, 7, sub.ToString(), 2, t.acctid);
            return Data.updateTrans(t);
        }

        /// <summary>
        /// Same log shape as updateTrans, with action 6 and the voided check from isVoided; the
        /// logged account is read from p.acctid.
        /// </summary>
        public bool updateTransP(TransP p, int acctid)
        {
            StringBuilder sub = new StringBuilder(CNIcomponent.getStrFromXML(p.xml, "a") + " " + displayMoney(p.pat_bal + p.ins_bal, false));
            if (p.isVoided())
            {
                sub = new StringBuilder("VOID " + sub);
            }
            addUserLog(15, 6, sub.ToString(), 2, p.acctid);
            return Data.updateTransP(p);
        }

        public bool updateWebLink(webLink wl)
        {
            return Data.updateWebLink(wl);
        }

        public bool updateWebLinkLU(DateTime time)
        {
            return Data.updateWebLinkLU(time);
        }

        /// <summary>
        /// Passes true to getCbean and forwards the page data and number to its updateWebPage.
        /// </summary>
        public bool updateWebPage(string data, int page)
        {
            return getCbean(true).updateWebPage(data, page);
        }

        /// <summary>
        /// Logged at level 3 with account 0, before the upload itself.
        /// </summary>
        public void uploadInsightFile(string filename, byte[] bytes)
        {
            addUserLog(13, 9, filename, 3, 0);
            Data.uploadInsightFile(filename, bytes);
        }
        /// <summary>
        /// Reads the file from path f. Any failure, including a missing file or a failed read, is
        /// logged and turned into false instead of an exception.
        /// </summary>
        public bool uploadSysFile(int fid, string f)
        {
            try
            {
                return uploadSysFile(fid, File.getBytesFromFile(f, true));
            }
            catch (Exception ee)
            {
                Logger.WriteError(ee);
                return false;
            }
        }

        public bool uploadSysFile(int fid, byte[] u)
        {
            return Data.uploadSysFile(fid, u);
        }
        #endregion

        #region void
        /// <summary>
        /// Voiding an already voided invoice returns true without changes. Otherwise a copy is
        /// taken before void_date is set, so updateInv receives both states. After a non-negative
        /// result, the web invoices are removed and every batched HCFA row for the invoice has its
        /// batch flag cleared and is taken out of the batch. A negative result returns false.
        /// </summary>
        public bool voidInvoice(int invid, int acctid)
        {
            addUserLog(15, 3, invid.ToString(), 3, acctid);
            AuditLog_RecordAction.AddWrapper wrap = null;
            Invoice inv = Data.getInvoice(invid, out wrap);
            Invoice copyInv = inv.MakeCopy<Invoice>(true, true);
            if (inv.void_date != null) return true;

            inv.void_date = getCurrentDate();
            if (Data.updateInv(inv, copyInv) >= 0)
            {
                removePatWebInvoices(acctid, invid);
                HCFA_data[] hcfa = Data.getHCFA_data(inv.invoice, null, null, out wrap);

                for (int i = 0; i < hcfa.Length; i++)
                {
                    if (hcfa[i].batch)
                    {
                        hcfa[i].batch = false;
                        Data.removeFromBatch(hcfa[i]);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true without saving when the invoice is not voided. Otherwise it clears
        /// void_date and saves with a copy of the voided state; web invoices and batch membership
        /// are not restored here.
        /// </summary>
        public bool unvoidInvoice(int invid, int acctid)
        {
            addUserLog(15, 11, invid.ToString(), 3, acctid);
            AuditLog_RecordAction.AddWrapper wrap = null;
            Invoice inv = data.getInvoice(invid, out wrap);
            if (inv.void_date == null)
            {
                return true;
            }
            Invoice copyInv = inv.MakeCopy<Invoice>(true, true);
            inv.void_date = null;
            if (data.updateInv(inv, copyInv) >= 0) return true;
            return false;
        }
        #endregion

        #region write
        /// <summary>
        /// Needs at least three values in dat, stored as XML keys a, b and c. It updates fid 23 at
        /// version 0; if that reports false, a row is inserted at version 1. The result is true
        /// only when the update succeeded or the insert affected exactly one row.
        /// </summary>
        public bool writeAllScriptFree(string[] dat)
        {
            string data = CNIcomponent.makexml(dat[0], "a") + CNIcomponent.makexml(dat[1], "b") + CNIcomponent.makexml(dat[2], "c");
            if (!Data.updateINIFile(23, 0, data))
            {
                return SqlHandler.MainDatabaseHandler().runUpdate("insert into ini_files values (23,1,now()," + DataBean.validateStr(data) + ')', false) == 1;
            }
            return true;
        }

        /// <summary>
        /// Stores the XML as given under fid 41, version 0, with no insert fallback.
        /// </summary>
        public bool writeAllScriptPaid(string xml)
        {
            return Data.updateINIFile(41, 0, xml);
        }

        /// <summary>
        /// Wraps the single row as row 0, so every value is written as "0,value".
        /// </summary>
        public void writeBillGroupDefaults(string[] vals)
        {
            string[][] newVals = new string[1][];
            newVals[0] = vals;
            this.writeIniFile(newVals, INI_FID_Types.BillGroupDefaults);
        }
        public void writeBillingDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.BillingDefaults);
        }

        public void writeCLDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.CLDefaults);
        }

        public void writeCLOrderDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.CLOrderDefaults);
        }

        public void writeCLPresDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.CLRXDefaults);
        }

        public void writeDrugRXDefaults(string[][] data)
        {
            writeIniFile(data, INI_FID_Types.DrugRxDefaults);
        }
        /// <summary>
        /// Builds a document with root "f9s", lets F9s.writeXML add each entry, and returns the
        /// document's InnerXml string without saving it.
        /// </summary>
        public static string convert2XML(F9s[] f9s)
        {
            System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
            System.Xml.XmlElement elem = dom.CreateElement("f9s");
            dom.AppendChild(elem);
            for (int i = 0; i < f9s.Length; i++) F9s.writeXML(dom, f9s[i]);
            return dom.InnerXml;
        }
        /// <summary>
        /// Arra data goes to fid 55 when company.newArra is set and to 34 otherwise. Other data
        /// goes to fid 2, as XML at version 1 when storeMedRecsinXML is set. Without it, the text
        /// is written under the next version number.
        /// </summary>
        public void writeF9sFile(F9s[] f9s, MedRecDataType mrdt)
        {
            System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
            System.Xml.XmlElement elem = dom.CreateElement("f9s");
            dom.AppendChild(elem);
            for (int i = 0; i < f9s.Length; i++) F9s.writeXML(dom, f9s[i]);

            if (mrdt == MedRecDataType.Arra)
            {
                if (company != null && company.newArra)
                {
                    Data.updateINIFile(55, 1, dom.InnerXml);
                }
                else
                {
                    Data.updateINIFile(34, 1, dom.InnerXml);
                }
            }
            else
            {
                if (storeMedRecsinXML)
                    Data.updateINIFile(2, 1, dom.InnerXml);
                else
                {
                    StringBuilder string2write = new StringBuilder();
                    int newVersion = Data.getINIversion(2) + 1;
                    // Header line: new version, entry count plus one, current date.
                    string2write.Append(newVersion).Append(',').Append(f9s.Length + 1).Append(',').Append(getCurrentDate()).Append("\r\n");
                    // One line per value as "fid,rowIndex,value": an entry with fid 7 and vals
                    // [["x","y"],["z"]] produces "7,0,x", "7,0,y" and "7,1,z".
                    for (int r = 0; r < f9s.Length; r++)
                    {
                        for (int i = 0; i < f9s[r].vals.Length; i++)
                        {
                            for (int j = 0; j < f9s[r].vals[i].Length; j++)
                                string2write.Append(f9s[r].fid).Append(',').Append(i).Append(',').Append(f9s[r].vals[i][j]).Append("\r\n");
                        }
                    }
                    string newF9data = string2write.ToString();
                    Data.updateINIFile(2, newVersion, newF9data);
                }
            }
        }
        /// <summary>
        /// Same as the F9s version, with root "fields" and Field.writeXML.
        /// </summary>
        public static string convert2XML(Field[] f)
        {
            System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
            System.Xml.XmlElement elem = dom.CreateElement("fields");
            dom.AppendChild(elem);
            for (int i = 0; i < f.Length; i++) Field.writeXML(dom, f[i]);
            return dom.InnerXml;
        }

        /// <summary>
        /// Local data goes to fid 1, as a versioned text file or as XML at version 1 when
        /// storeMedRecsinXML is set. Arra data goes to fid 54 or 33 depending on company.newArra.
        /// Any other MedRecDataType builds the XML but stores nothing.
        /// </summary>
        public void writeFieldsFile(Field[] f, MedRecDataType mrdt)
        {
            System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
            System.Xml.XmlElement elem = dom.CreateElement("fields");
            dom.AppendChild(elem);
            for (int i = 0; i < f.Length; i++) Field.writeXML(dom, f[i]);
            if (mrdt == MedRecDataType.Local)
            {
                if (!storeMedRecsinXML)
                {
                    try
                    {
                        StringBuilder string2write = new StringBuilder();
                        int newVersion = Data.getINIversion(1) + 1;
                        // Header is "version,field count,date", followed by one writeINI line per
                        // field; any error is only logged.
                        string2write.Append("" + newVersion + "," + f.Length + ',' + getCurrentDate() + "\r\n");
                        for (int i = 0; i < f.Length; i++)
                        {
                            string2write.Append(f[i].writeINI() + "\r\n");
                        }
                        string newFieldData = string2write.ToString();
                        Data.updateINIFile(1, newVersion, newFieldData);
                    }
                    catch (Exception ee)
                    {
                        Logger.WriteError(ee);
                    }
                }
                else Data.updateINIFile(1, 1, dom.InnerXml);
            }
            else if (mrdt == MedRecDataType.Arra)
            {
                if (company != null && company.newArra)
                {
                    Data.updateINIFile(54, 1, dom.InnerXml);
                }
                else
                {
                    Data.updateINIFile(33, 1, dom.InnerXml);
                }
            }
        }

        public void writeFramesPageDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.FramesPageDefaults);
        }

        public void writeHCFADefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.HCFADefaults);
        }

        /// <summary>
        /// Converts the enum to its fid and stores at version 1.
        /// </summary>
        public bool writeINIData(INI_FID_Types fid, string xml)
        {
            return writeINIData((int)fid, xml);
        }
        /// <param name="fid">FID of ini_files table (INI_FID)</param>
        public bool writeINIData(int fid, string xml)
        {
            return Data.updateINIFile(fid, 1, xml);
        }

        public void writeDVISettings(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.DVISetting);
        }

        /// <summary>
        /// Writes a jagged array as lines of "rowIndex,value". The column index is not written, so
        /// a row's values follow one another under the same prefix: [["a","b"],[null,"c"]] becomes
        /// "0,a", "0,b", "1,c". Null cells are skipped, and values of 870000 or more characters are
        /// dropped with a message naming their position. A false update falls back to an insert at
        /// version 1. Exceptions are logged and shown but never rethrown, so callers cannot detect
        /// a failed save.
        /// </summary>
        private void writeIniFile(string[][] vals, INI_FID_Types fid)
        {
            try
            {
                // A null array writes nothing, leaving the stored settings unchanged.
                if (vals == null) return;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < vals.Length; i++)
                {
                    for (int j = 0; j < vals[i].Length; j++)
                    {
                        if (null != vals[i][j])
                        {
                            string val = vals[i][j];
                            if (val.Length < 870000)
                            {
                                sb.Append(i + "," + vals[i][j] + "\r\n");
                            }
                            else
                            {
                                Logger.MessageBoxShow("Corrupted information was ignored while saving to the database. ["
                                    + i + "][" + j + "]", "Error saving INI information");
                            }
                        }
                    }
                }
                string data = sb.ToString();
                if (!Data.updateINIFile((int)fid, 1, data))
                {
                    SqlHandler.MainDatabaseHandler().runUpdate("insert into ini_files (fid,version,datet,data) values (" + (int)fid + ",1,now()," + DataBean.validateStr(data) + ')', false);
                }
            }
            catch (Exception ee)
            {
                Logger.WriteError(ee);
                Logger.MessageBoxShow("Crystal encountered an error while saving.\n" + ee.Message + "\n" + ee.StackTrace);
            }
        }

        public void writeFilesDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.File_Types);
        }

        public void writeInventoryDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.InventoryDefaults);
        }

        /// <summary>
        /// The fid is 17 plus type, so type 0 writes fid 17; stored at version 1 with no insert
        /// fallback.
        /// </summary>
        public void writeInvLabelDefaults(int type, string vals)
        {
            Data.updateINIFile(17 + type, 1, vals);
        }


        /// <summary>
        /// Serializes the collection with XmlSerializeToString and stores it at version 1 through
        /// writeINIData.
        /// </summary>
        public void writeMarketingDefaults(MarketCollection marketColl)
        {
            string strXML = XmlSerializeToString(marketColl);
            writeINIData(INI_FID_Types.MarketingDefaults, strXML);
        }

        public void writeMarketingPresets(MarketPresetBundle marketPresetBundle)
        {
            string strXML = XmlSerializeToString(marketPresetBundle);
            writeINIData(INI_FID_Types.MarketingPresets, strXML);
        }

        public void writeExamDefaults(string[][] vals)
        {
            writeIniFile(vals, INI_FID_Types.ExamDefaults);
        }

        /// <summary>
        /// Stores a PqrsDefault built with true through writePqrsDefault; disablePqrs below does
        /// the same with false.
        /// </summary>
        public void enablePqrs()
        {
            writePqrsDefault(new PqrsDefault(true));
        }

        public void disablePqrs()
        {
            writePqrsDefault(new PqrsDefault(false));
        }

        public void writePqrsDefault(PqrsDefault pqrsDef)
        {
            string strXML = XmlSerializeToString(pqrsDef);
            writeINIData(INI_FID_Types.PQRS, strXML);
        }
        #endregion

        #region convert2xml
        /// <summary>
        /// rtp may be null and is then skipped; fp must not be null. Tab pages are written before
        /// field pages under the root "fps", and the XML string is returned.
        /// </summary>
        public static string convert2XML(RecTabPage[] rtp, FieldPage[] fp)
        {
            System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
            System.Xml.XmlElement elem = dom.CreateElement("fps");
            dom.AppendChild(elem);

            if (rtp != null)
            {
                for (int i = 0; i < rtp.Length; i++) RecTabPage.writeXML(dom, rtp[i]);
            }

            for (int i = 0; i < fp.Length; i++)
            {
                FieldPage.writeXML(dom, fp[i]);
            }
            return dom.InnerXml;
        }
        #endregion
    }
}
