/*
 * Lets an outside caller book, confirm, mark as left-message and cancel appointments, change frame
 * and contact order statuses, and create patients, notes, files and tasks in the practice data
 * layer. Every operation goes through one lazily built NORMETOAdmin, which is opened with
 * arguments decrypted from embedded resources. Most entry points refuse to act until
 * validatePasscode has set the static passcodevalid flag. Results come back as bool or integer
 * codes. Among the public methods, only confirmAppointment catches data-layer exceptions. The
 * confirm and left-message paths write diagnostic lines to a best-effort text log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.libs;
using System.Windows.Forms;
using System.IO;
namespace BrivaDor
{
    /// <summary>
    /// Every member is static, so the admin instance, the passcode flag and the log file state are
    /// shared by all callers in the process.
    /// </summary>
    public sealed class RALNEDORInterface
    {



        /// <summary>
        /// Returns the new schedid, or -1 in three cases: the passcode is not validated, the
        /// patient is not found, or the update does not report Success. The type value is stored in
        /// Typec.
        /// </summary>
        public static int createScheduleWithType(int acctid, int empid, int locid, int duration, DateTime datetime, bool confirmed, bool leftmessage, String notes, int type)
        {
            if(!passcodevalid)
            {
                return -1;
            }
            // With acctid 0 no patient is looked up, the notes stay exactly as given and alerts
            // stays empty.
            String alerts = "";
            if (acctid != 0)
            {
                AuditLog_RecordAction.AddWrapper wrapper = null;
                Patient p = getAdmin().getPatient(acctid, out wrapper);
                if (p == null)
                    return -1;

                // An audit entry is recorded through the wrapper from getPatient before any
                // demographics are copied into the appointment. The wrapper variable is then
                // overwritten by getName's out parameter.
                AuditLog_RecordAction.convertAndAdd(wrapper, NORMETOAdmin.DataActionType.SchedulerPatientAccess, "Copying Patient Demographics to Appointment notes", new List<NORMETOAdmin.SubDataType>()
                {
                    NORMETOAdmin.SubDataType.EntireRecord
                }, null);

                String extra = "";
                // The "Prefer:" line is added only when that patient value is non-empty, so the
                // block never ends with an empty "Prefer:" label.
                if (!p.getValue("LL").Equals(""))
                {
                    extra = "\r\nPrefer: " + p.getValue("LL");
                }

                // Trim applies only to the contact block, and the caller's notes follow after a
                // line break. For example, notes "bring glasses" become the name line, four phone
                // lines, then "bring glasses".
                notes = (p.getName(out wrapper) + "\r\n"
                    + "Cell:" + NORMETOAdmin.displayPh(p.getValue("MM"), true) + "\r\n"
                    + "Hm:" + NORMETOAdmin.displayPh(p.patient_home_phone, true) + "\r\n"
                    + "Wk:" + NORMETOAdmin.displayPh(p.patient_work_phone, true) + "\r\n"
                    + "Other:" + NORMETOAdmin.displayPh(p.getValue("J"), true) + extra).Trim()
                    + "\r\n" + notes;
                alerts = p.getValue("N");
            }
            Schedule sched = new Schedule();
            sched.acctid = acctid;
            sched.empid = empid;
            sched.locid = locid;
            sched.duration = duration;
            // Date and time are both taken from the same DateTime value.
            sched.date = datetime;
            sched.time = datetime;
            sched.confirmed = confirmed;
            sched.leftMessage = leftmessage;
            sched.notes = notes;
            sched.Typec = type;
            sched.alerts = alerts;
            // The returned id is read from sched after updateSched has handled it.
            if (getAdmin().updateSched(sched, null, false, false) == NORMETOAdmin.UpdateStatus.Success)
                return sched.schedid;
            return -1;
        }

        /// <summary>
        /// Same as createScheduleWithType with type 0.
        /// </summary>
        public static int createSchedule(int acctid, int empid, int locid, int duration, DateTime datetime, bool confirmed, bool leftmessage, String notes)
        {
            return createScheduleWithType(acctid, empid, locid, duration, datetime, confirmed, leftmessage, notes, 0);
        }

        private static NORMETOAdmin admin;
        /// <summary>
        /// The first call builds the admin from three decrypted resource strings, and later calls
        /// reuse it. validatePasscode also goes through here, so it can be the call that creates
        /// the instance.
        /// </summary>
        private static NORMETOAdmin getAdmin()
        {
            if(admin == null)
            {
                admin = new NORMETOAdmin(decrypt(Properties.Resources.DataBase), decrypt(Properties.Resources.NewUser), decrypt(Properties.Resources.NewPassword));
            }
            return admin;
        }



        /// <summary>
        /// The log file name is fixed on the first write. It goes in a temp folder beside the
        /// executable when that folder exists, otherwise beside the executable itself. The name is
        /// stamped with a 12-hour hh_mm_ss time. Any exception sets logerror, which turns logging
        /// off for the rest of the process.
        /// </summary>
        private static void writeLog(String text) {
            try
            {
                if (logerror) return;
                if (logName == null)
                {
                    if (System.IO.Directory.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "/temp"))
                        logName = Path.GetDirectoryName(Application.ExecutablePath) + "/temp/cpmint" + DateTime.Now.ToString("hh_mm_ss") + ".txt";
                    else
                        logName = Path.GetDirectoryName(Application.ExecutablePath) + "/cpmint" + DateTime.Now.ToString("hh_mm_ss") + ".txt";
                }
                System.IO.File.AppendAllText(logName, text + "\r\n");
            }
            catch (Exception) {
                logerror = true;
            }
        }
        private static String logName;
        private static bool logerror = false;
        /// <summary>
        /// Returns false when the passcode is not validated, the appointment is missing, or the
        /// appointment belongs to a different acctid. Any exception is logged and also yields
        /// false.
        /// </summary>
        public static bool confirmAppointment(int apptid,int acctid, string name, String confirmedDate)
        {
            if (!passcodevalid)
            {
                return false;
            }
            try
            {
                NORMETOAdmin admin = getAdmin();
                // Diagnostic lines record the working directory, the ini file and the data source,
                // to help trace connection problems.
                writeLog("current dir: " + Environment.CurrentDirectory);
                writeLog("Inifile: " + NORMETOAdmin.inifile);
                writeLog("Inifile DS: " + IniSettings.GetIniValue<string>(IniSettings.Settings.databaseNameAbeoPlusDataLayer, null));
                writeLog("created Admin " + admin.DataSource);
                Schedule sched = admin.getSched(apptid);
                if (sched == null || sched.acctid != acctid)
                {
                    return false;
                }
                // Repeated calls are idempotent. If the appointment is already confirmed and its
                // notes already name this confirmer, true is returned without another update.
                if (sched.confirmed && sched.notes != null && sched.notes.Contains("Confirmed by " + name)) return true;
                // The unmodified clone is passed to updateSched alongside the changed copy, so the
                // data layer receives both old and new values.
                Schedule oldsched = sched.Clone();
                sched.confirmed = true;
                // Confirming clears the left-message flag.
                sched.leftMessage = false;
                if (sched.notes == null)
                    sched.notes = "";
                // A line break is added only when the existing notes have visible text. For
                // example, empty notes become just "Confirmed by desk on d", with no leading blank
                // line.
                if (!String.Equals(sched.notes.Trim(), ""))
                    sched.notes += "\r\n";
                sched.notes += "Confirmed by " + name + " on " + confirmedDate;
                admin.updateSched(sched, oldsched, false, false);
                writeLog("confirmed");
            }
            catch (Exception e)
            {
                writeLog("encounter error " + e.Message + " " + e.StackTrace + " " + e.InnerException + " " + e.Source);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same flow as confirmAppointment, but it has no try/catch. The leftMessage flag is set
        /// only on appointments that are not yet confirmed.
        /// </summary>
        public static bool leftMessageAppointment(int apptid, int acctid, string name, String leftDate)
        {
            if (!passcodevalid)
            {
                return false;
            }
            writeLog("left meesage appt ... apptid=" + apptid + " acctid=" + acctid + " name=" + name + " left messageDate=" + leftDate);
            NORMETOAdmin admin = getAdmin();
            Schedule sched = admin.getSched(apptid);
            if (sched == null || sched.acctid != acctid)
            {
                writeLog("Wrong acctid or bad apptid");
                return false;
            }
            // The early return applies only to confirmed appointments. For an unconfirmed
            // appointment, each call appends another "Left Message by" line.
            if (sched.confirmed && sched.notes != null && sched.notes.Contains("Left Message by " + name)) return true;
            Schedule oldsched = sched.Clone();
            if (!sched.confirmed)
                sched.leftMessage = true;
            if (sched.notes == null)
                sched.notes = "";
            if (!String.Equals(sched.notes.Trim(), ""))
                sched.notes += "\r\n";
            sched.notes += "Left Message by " + name + " on " + leftDate;
            admin.updateSched(sched, oldsched, false, false);
            writeLog("left message");
            return true;
        }

        /// <summary>
        /// Marks the appointment cancelled and appends a "Canceled by" line. The acctid must match,
        /// and a cancellation already recorded by the same name returns true with no change.
        /// </summary>
        public static bool cancelAppointment(int schedid, int acctid, string name, String cancelDate)
        {
            if (!passcodevalid)
            {
                return false;
            }
            NORMETOAdmin admin = getAdmin();
            Schedule sched = admin.getSched(schedid);
            if (sched == null || sched.acctid != acctid)
                return false;
            if (sched.cancelled && sched.notes != null && sched.notes.Contains("Canceled by " + name)) return true;
            Schedule oldsched = sched.Clone();
            sched.cancelled = true;
            if (sched.notes == null)
                sched.notes = "";
            if (!String.Equals(sched.notes.Trim(), ""))
                sched.notes += "\r\n";
            sched.notes += "Canceled by " + name + " on " + cancelDate;
            admin.updateSched(sched, oldsched, false, false);
            return true;
        }

        /// <summary>
        /// Splits a combined order number into account and page id. For example, 1230042 gives
        /// acctid 123 and fpid 42. The passcode check happens in changeStatusFrameOrder.
        /// </summary>
        public static bool changeStatusFrameOrder2(int frameorder, String status)
        {
            int f_acctid = frameorder / 10000;
            int fpid = frameorder % 10000;
            return changeStatusFrameOrder(f_acctid, fpid, status);
        }

        public static bool changeStatusFrameOrder(int acctid, int fpid, String status)
        {
            if (!passcodevalid)
            {
                return false;
            }
            NORMETOAdmin admin = getAdmin();
            AuditLog_RecordAction.AddWrapper wrapper = null;
            FramePageData fpd = admin.getFramePageData(acctid, fpid, out wrapper);
            // Returns false when the status is unchanged, so no log entry is written for a no-op.
            if (fpd == null || string.Equals(fpd.status, status))
                return false;
            string current_status = fpd.status;
            fpd.status = status;
            // A negative result from createFPD means failure, and no log entry is added in that
            // case. On success, the log text reads "old » new".
            if (admin.createFPD(fpd) < 0)
                return false;

            return admin.addFrameLog(fpid, acctid, (int)NORMETOAdmin.FrameLogType.Log, current_status + " » " + status);
        }

        /// <summary>
        /// Contact order numbers carry an offset of 5000 in the low four digits. For example,
        /// 1235042 gives acctid 123 and fpid 42. Low digits below 5000 produce a negative fpid.
        /// </summary>
        public static bool changeStatusContOrder2(int frameorder, String status)
        {
            if (!passcodevalid)
            {
                return false;
            }
            int f_acctid = frameorder / 10000;
            int fpid = (frameorder % 10000) - 5000;
            return changeStatusContOrder(f_acctid, fpid, status);
        }
        public static bool changeStatusContOrder(int acctid, int fpid, String status)
        {
            if (!passcodevalid)
            {
                return false;
            }
            NORMETOAdmin admin = getAdmin();
            AuditLog_RecordAction.AddWrapper wrapper = null;
            ContactOrder fpd = admin.getContOrder(acctid, fpid, out wrapper);
            if (fpd == null || string.Equals(fpd.status, status))
                return false;
            string current_status = fpd.status;
            fpd.status = status;
            if (!admin.updateContOrder(fpd))
                return false;

            // The log uses the ids from the loaded order rather than the arguments.
            return admin.addContactLog(fpd.fpid, fpd.acctid, (int)NORMETOAdmin.FrameLogType.Log, current_status + " » " + status);
        }

        /// <summary>
        /// Returns -1 when the passcode is not validated, -2 when the first name is empty, -3 when
        /// the last name is empty, and -4 when both home and cell phone are empty. Otherwise it
        /// returns admin.createPatient's result, and a negative value from that call is passed
        /// through unchanged.
        /// </summary>
        public static int createPatient(string title, string first, char middle_initial, string last,
            string suffix, string nickname, string address1, string address2, string city, string state,
            string zip, DateTime birthday, string email, string alerts, string homeph, string workph,
            string cellph, string otherph, char sex,int locid)
        {
            if (!passcodevalid)
            {
                return -1;
            }
            if (String.IsNullOrEmpty(first))
                return -2;
            if (String.IsNullOrEmpty(last))
                return -3;
            if (String.IsNullOrEmpty(homeph) && String.IsNullOrEmpty(cellph))
                return -4;
            NORMETOAdmin admin = getAdmin();
            // Fixed rows of the defaults table are used. Row 8, first entry, is a recall type id.
            // Row 9, first entry, is an employee id. Rows 10 to 12 are option lists.
            string[][] defects = admin.readPatientDefaults();
            Patient p = new Patient();
            p.patient_title = getStrVal(title);
            p.patient_first_name = getStrVal(first);
            p.patient_middle_name = middle_initial.ToString();
            p.patient_last_name = getStrVal(last);
            p.patient_suffix = getStrVal(suffix);
            p.patient_nickname = getStrVal(nickname);
            p.patient_address1 = getStrVal(address1);
            p.patient_address2 = getStrVal(address2);
            p.patient_city = getStrVal(city);
            p.patient_state = getStrVal(state);
            p.patient_zip = getStrVal(zip);
            p.birthday = birthday;
            p.setPatValue(Patient.pfields.alert_comments, getStrVal(alerts));
            p.setPatValue(Patient.pfields.Email_Address, getStrVal(email));
            p.patient_home_phone = getStrVal(homeph);
            p.patient_work_phone = getStrVal(workph);
            p.setPatValue(Patient.pfields.cellPhone, getStrVal(cellph));
            p.setPatValue(Patient.pfields.patient_other_phone, getStrVal(otherph));
            p.patient_sex = sex;

            // A locid of 0 falls back to location 1.
            if (locid == 0)
                locid = 1;
            p.locid = locid;
            Int32 intVal;
            if (Int32.TryParse(defects[9][0], out intVal))
            {
                p.setPatValue(Patient.pfields.empid, intVal + "");
            }

            // In each option list the default entry starts with '*'. The character right after it
            // is stored, so "*Yxyz" stores "Y". Lists with no '*' entry leave the field unset.
            string tempVal = Array.Find(defects[10], isDefault);
            if (tempVal != null)
            {
                p.setPatValue(Patient.pfields.sendStatements, tempVal.Substring(1, 1));
            }
            tempVal = Array.Find(defects[11], isDefault);
            if (tempVal != null)
            {
                p.setPatValue(Patient.pfields.news_letter, tempVal.Substring(1, 1));
            }
            tempVal = Array.Find(defects[12], isDefault);
            if (tempVal != null)
            {
                p.setPatValue(Patient.pfields.appply_finance_charges, tempVal.Substring(1, 1));
            }
            int res = admin.createPatient(p);
            if (res < 0)
                return res;
            // A recall is created only after the patient insert succeeds, using the new id in res.
            // The recall type id must parse as a positive number and resolve to an existing type,
            // and the due date is computed from today.
            if (Int32.TryParse(defects[8][0], out intVal))
            {
                if (intVal > 0)
                {
                    RecallType temprt = admin.getRecallType(intVal);
                    if (temprt != null)
                        admin.createRecall(new PatRecall(res, 0, NORMETOAdmin.convertDTtoSQL(temprt.getDateAfterFullExam(DateTime.Today)), intVal), null);
                }
            }

            return res;
        }

        private static bool isDefault(String value)
        {
            // Marks an option-list entry as the default when it starts with "*".
            return value.StartsWith("*");
        }

        private static String getStrVal(String val)
        {
            // Turns null into "" so the patient fields never receive null from the caller's
            // optional strings.
            if (String.IsNullOrEmpty(val))
                return "";
            return val;
        }

        /// <summary>
        /// Records the measure for this single account. getAdmin runs before the passcode check, so
        /// the admin may be created even when false is returned.
        /// </summary>
        public static bool writeMeaningfulUseMeasure(int acctid)
        {
            NORMETOAdmin admin = getAdmin();
            if (!passcodevalid)
            {
                return false;
            }
            return admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.CommCenterTransCareMessage, new[] { acctid });
        }

        private static string decrypt(String val)
        {
            // A new RijndaelEnhanced is built on every call from the pass phrase and init vector
            // held in resources.
            RijndaelEnhanced rijndaelEnhanced = new RijndaelEnhanced(
                Properties.Resources.PassPhrase,
                Properties.Resources.InitVector);
            return rijndaelEnhanced.Decrypt(val);
        }


        private static bool passcodevalid = false;
        /// <summary>
        /// Each call overwrites the flag, so a failed validation revokes an earlier successful one
        /// for every caller in the process.
        /// </summary>
        public static bool validatePasscode(String passcode)
        {
            NORMETOAdmin admin = getAdmin();
            passcodevalid = admin.validate3rdPartyPasscode(passcode);
            return passcodevalid;
        }

        /// <summary>
        /// Entries have the form id "text". Index 0 is "None", each real type's id is typeid + 1,
        /// inactive types get a '*' prefix, and double quotes in the text become single quotes. For
        /// example, inactive typeid 2 with text Eye "exam" gives *3 "Eye 'exam'". An empty array is
        /// returned without a validated passcode.
        /// </summary>
        public static String[] getApptTypes()
        {
            if (!passcodevalid)
            {
                return new String[0];
            }
            NORMETOAdmin admin = getAdmin();
            string xml = admin.readSchedPageDefs();
            ScheduleApptType[] types;
            types = ScheduleApptType.getScheduleApptTypes(xml);
            List<String> apptTypes = new List<String>();
            apptTypes.Add("0 \"None\"");
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i].inactive)
                    apptTypes.Add("*" + (types[i].typeid + 1) + " \"" + types[i].text.Replace('"', '\'') + "\"");
                else
                    apptTypes.Add((types[i].typeid + 1) + " \"" + types[i].text.Replace('"', '\'') + "\"");
            }
            return apptTypes.ToArray();
        }



        /// <summary>
        /// Unlike most entry points, this does not consult passcodevalid, so it can run before
        /// validatePasscode.
        /// </summary>
        public static bool refresh3rdPartyLogins()
        {
            NORMETOAdmin admin = getAdmin();
            return admin.update3rdPartyIntegration();
        }



        public static bool createCommunicationNote(int acctid, String noteText)
        {
            // The acctid must be positive. The note is stored with id 0, the current time and type
            // 'X'.
            if (acctid <= 0)
                return false;
            NORMETOAdmin admin = getAdmin();
            if (!passcodevalid)
            {
                return false;
            }
            return admin.createCom(new Comment(0, acctid, DateTime.Now, noteText, 'X'));
        }

        /// <summary>
        /// Returns -1 when the passcode is not validated, -2 for a non-positive acctid, -3 when the
        /// file is missing, -4 when the file is over 8388608 bytes (8 MiB), -5 when storing fails,
        /// and 1 on success.
        /// </summary>
        public static int createPatientFile(int acctid, DateTime? date, String fileLocation, String desc, String filetype)
        {
            if (!passcodevalid)
            {
                return -1;
            }
            if (acctid <= 0)
                return -2;
            if (!normeto.libs.File.fileExists(fileLocation))
                return -3;

            FileInfo fi = new FileInfo(fileLocation);
            if (fi.Length > 8388608)
                return -4;
            // A null date means the file is dated now.
            if (date == null)
                date = DateTime.Now;

            normeto.libs.File f = new normeto.libs.File() { fid = 0, acctid = acctid, date = date, description = desc, type = filetype, filePath = fileLocation, filename = fi.Name };
            NORMETOAdmin admin = getAdmin();
            if (admin.createOtherFile(f, false))
                return 1;
            return -5;
        }

        /// <summary>
        /// Returns -1 when the passcode is not validated, -2 for a negative acctid, -3 for an
        /// unknown signOffType, -4 when createRem fails, and 1 on success. An acctid of 0 is
        /// accepted.
        /// </summary>
        public static int createTask(string note, DateTime? date, int acctid = 0, int locid = 1, int signOffType = 0)
        {
            if (!passcodevalid)
            {
                return -1;
            }
            if (acctid < 0)
                return -2;
            if (date == null)
                date = DateTime.Now;

            NORMETOAdmin admin = getAdmin();
            // Caller codes 0, 1, 2 and 3 map to the Self, Group, Doctor and Auto reminder types.
            // For example, signOffType 2 is stored as ReminderType.Doctor.
            if (signOffType == 0)
                signOffType = (int)NORMETOAdmin.ReminderType.Self;
            else if (signOffType == 1)
                signOffType = (int)NORMETOAdmin.ReminderType.Group;
            else if (signOffType == 2)
                signOffType = (int)NORMETOAdmin.ReminderType.Doctor;
            else if (signOffType == 3)
                signOffType = (int)NORMETOAdmin.ReminderType.Auto;
            else
                return -3;

            // A null date has already been replaced with now, and both timestamp arguments are set
            // to the current time.
            if (admin.createRem(new Reminder(0, date, note, null, signOffType, null, 0, acctid, locid, 0, "", DateTime.Now, DateTime.Now, null)))
                return 1;
            return -4;
        }



    }
}
