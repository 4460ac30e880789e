/*
 * Gathers environment and configuration indicators for the administration object and passes
 * schedule reads and edits through to the Data layer. The small probes read the registry, the
 * current process, INI values and XML fragments from getINIData, and turn them into counts, flags
 * or strings. Schedule deletions write a user log entry first, then delete, and notify an external
 * sync object only when the delete succeeded. getSearchSched builds an array of time slots for
 * each day, marks breaks, appointments and unrequested hours as busy, and returns runs of free
 * slots long enough for the requested duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Net.Mail;
using System.Windows.Forms;
using System.Resources;
using normeto.opti.utilities;
using MySql.Data.MySqlClient;
using MySql.Data687;
using System.Web;
using System.Net.NetworkInformation;
using System.Management;
using Newtonsoft.Json;
using System.Globalization;
using VelteRix;
using System.Windows;

namespace normeto.libs
{
    /// <summary>
    /// the NORMETOAdmin class is the base to all databased OPTI applications. It contains static methods and properties
    /// that allow users and developers to interact with various OPTI INI values and properies, authorization info,
    /// and outside resources such as email and Windows API's
    /// </summary>
    public partial class NORMETOAdmin : NORMETO.VSP.Interface.IAdmin
    {
        #region Static Methods (10) 
        /// <summary>
        /// Returns a version string by reading the registry. It starts from the last subkey name
        /// under the setup key with its first character removed, so "v4" becomes 4 and "v3.5"
        /// becomes 3.5. It then prefers a label mapped from the Release value when a "v4" subkey
        /// exists. Any exception, such as a missing key (null) or a non-numeric Release, is caught,
        /// and whatever version was parsed by then is returned, which is 0 if parsing had not
        /// finished.
        /// </summary>
        public static string getFramework()
        {
            // Kept outside the try so that the catch block can still return the value parsed
            // before the failure.
            double version = 0;

            try
            {
                Microsoft.Win32.RegistryKey installed_versions = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");
                // The order of this array decides which entry is treated as the last one, and so
                // which name is parsed as the base version.
                string[] version_names = installed_versions.GetSubKeyNames();
                //version
                version = (Convert.ToDouble(version_names[version_names.Length - 1].Remove(0, 1), System.Globalization.CultureInfo.InvariantCulture));
                //service pack
                int SP = Convert.ToInt32(installed_versions.OpenSubKey(version_names[version_names.Length - 1]).GetValue("SP", 0));

                //section for .NET Framework 4.5 and up
                bool foundV4 = false;
                for (int i = 0; i < version_names.Length; i++)
                {
                    if (version_names[i].Equals("v4"))
                    {
                        foundV4 = true;
                        break;
                    }
                }
                // The Release lookup only runs when a subkey named exactly "v4" exists. Otherwise
                // the parsed base version is the result.
                if (foundV4)
                {
                    Microsoft.Win32.RegistryKey v45Full = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\");
                    string[] value_names = v45Full.GetValueNames();

                    bool foundRelease = false;
                    for (int i = 0; i < value_names.Length; i++)
                    {
                        if (value_names[i].Equals("Release"))
                        {
                            foundRelease = true;
                            break;
                        }
                    }

                    if (foundRelease)
                    {
                        object readObj = v45Full.GetValue("Release", null, Microsoft.Win32.RegistryValueOptions.None);
                        if (readObj != null)
                        {
                            string data = readObj.ToString();
                            if (!string.IsNullOrEmpty(data))
                            {
                                // Exact matches map to fixed labels. Any other numeric value above
                                // the last listed one gives "4.6 or greater". A lower unmatched
                                // value breaks out and falls through to the base version.
                                switch (data)
                                {
                                    case "378389":
                                        return "4.5";
                                    case "378675":
                                    case "378758":
                                        return "4.5.1";
                                    case "379893":
                                        return "4.5.2";
                                    case "393273":
                                        return "4.6 RC";
                                    default:
                                        // Int64.Parse throws on non-numeric data. The catch below
                                        // turns that into a return of the base version.
                                        Int64 dataInt = Int64.Parse(data);
                                        if (dataInt > 393273)
                                            return "4.6 or greater";
                                        break;
                                }
                            }
                        }
                    }
                }

                return version.ToString();
            }
            catch (Exception e)
            {
                return version.ToString();
            }
        }
        /// <summary>
        /// Passes 0 as the selector to GetGuiResources for the current process, while
        /// getResourcesUserObjectCount passes 1. The using block disposes the Process object once
        /// the count is read.
        /// </summary>
        public static int getResourcesGDICount()
        {
            using (Process proc = Process.GetCurrentProcess())
                return GetGuiResources(proc.Handle, 0);
        }
        public static int getResourcesUserObjectCount()
        {
            using (Process proc = Process.GetCurrentProcess())
                return GetGuiResources(proc.Handle, 1);
        }
        public static long getMemorySize()
        {
            using (Process proc = Process.GetCurrentProcess())
            {
                // Refresh discards the Process object's cached values so that the memory figure is
                // current.
                proc.Refresh();
                // Integer division truncates to whole mebibytes. For example, 157,286,400 bytes /
                // 1024 / 1024 gives 150, and anything below 1 MiB gives 0.
                long memorysize = proc.PrivateMemorySize64 / 1024 / 1024;

                return memorysize;
            }
        }
        /// <summary>
        /// Looks up the INI keys "Mach 0" through "Mach 7" and appends the first comma-separated
        /// field of each non-empty value, followed by a comma. For example, values "A,B" and "C"
        /// produce "A,C," with a trailing comma. The result is an empty string when no key is set.
        /// </summary>
        public string getMachineIntegrationsSet()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < 8; i++)
            {
                string val = IniSettings.GetIniValue<string>(null, "Mach " + i, null);
                if (string.IsNullOrEmpty(val)) continue;
                string[] showvals = val.Split(',');
                if (showvals == null || showvals.Length < 1) continue;
                sb.Append(showvals[0]).Append(',');
            }
            return sb.ToString();
        }
        public bool getTopazEnabled()
        {
            // Only the exact string "1" enables the setting. A null, "0", " 1" or "true" all give
            // false. getIPadEnabled follows the same rule for its own setting.
            string t = (IniSettings.GetIniValue<string>(IniSettings.Settings.Use_Signature_Pad));
            if (t == null) return false;
            return t.Equals("1");
        }
        public bool getIPadEnabled()
        {
            string t = (IniSettings.GetIniValue<string>(IniSettings.Settings.Use_iPad));
            if (t == null) return false;
            return t.Equals("1");
        }
        /// <summary>
        /// Total employes that are active (inactive employees are not included)
        /// </summary>
        /// <returns></returns>
        public long getEmployeeCount()
        {
            // Only this count passes a filter clause. The other row counts count every row of
            // their table.
            return Data.getTableRowCount("employees", "where active = 1");
        }
        public long getAbbOrderCount()
        {
            return Data.getTableRowCount("abbreq");
        }
        public long getOgpOrderCount()
        {
            return Data.getTableRowCount("ogpreq");
        }
        public long getWisOrderCount()
        {
            return Data.getTableRowCount("wisreq");
        }
        /// <summary>
        /// Reads the EClaims INI XML and returns its clearinghousename element. An empty element
        /// and missing data both come back as null rather than as an empty string.
        /// </summary>
        public string getClearingHouse()
        {
            string eClaims_ini = getINIData(INI_FID_Types.EClaims);
            if (string.IsNullOrEmpty(eClaims_ini)) return null;
            string chname = CNIcomponent.getStrFromXML(eClaims_ini, "clearinghousename");
            if (string.IsNullOrEmpty(chname)) return null;
            return chname;
        }
        public long getClaimCount()
        {
            return Data.getTableRowCount("hcfa_data");
        }
        public long getPatientCount()
        {
            return Data.getTableRowCount("patients");
        }
        public long getLocationCount()
        {
            return Data.getTableRowCount("locations");
        }

        #endregion Static Methods 
        #region indicators (sign in sheet, cl, ccproc)

        /// <summary>
        /// Returns true if any of the three processor flags in the credit-card INI XML is set. The
        /// checks are ORed, so their order does not change the result. Each single-processor method
        /// below reads the INI data again rather than sharing this read.
        /// </summary>
        public bool getCCProcEnabled()
        {
            
            string ccinfo = Admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo);

            if (CNIcomponent.getBoolFromXML(ccinfo, "Tsys_Enabled"))
                return true;

            if (CNIcomponent.getBoolFromXML(ccinfo, "USAePay_Enabled"))
                return true;

            if (CNIcomponent.getBoolFromXML(ccinfo, "XpressLink_Enabled"))
                return true;

            return false;
        }
        public bool getCCProc_Tsys_Enabled()
        {
            string ccinfo = Admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo);

            if (CNIcomponent.getBoolFromXML(ccinfo, "Tsys_Enabled"))
                return true;

            return false;
        }
        public bool getCCProc_UsaEPay_Enabled()
        {
            string ccinfo = Admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo);

            if (CNIcomponent.getBoolFromXML(ccinfo, "USAePay_Enabled"))
                return true;

            return false;
        }
        public bool getCCProc_XpressLink_Enabled()
        {

            string ccinfo = Admin.getINIData(NORMETOAdmin.INI_FID_Types.CreditCardInfo);

            if (CNIcomponent.getBoolFromXML(ccinfo, "XpressLink_Enabled"))
                return true;

            return false;
        }
        public long getTotalPatientCharges(int type, string paymentProcessor, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getTotalPatientCharges(type, paymentProcessor, out alAddWrap);
        }
        /// <summary>
        /// Reads the patient-care XML once and fills the three out values from the elements "a",
        /// "thirdparty" and "satisfied".
        /// </summary>
        public void getThirdParty(out bool? enabled, out string thirdParty, out char? satisfied)
        {
            
            string patcarefile = read4PatientCare();

            enabled = CNIcomponent.getBoolFromXML(patcarefile, "a");
            thirdParty = CNIcomponent.getStrFromXML(patcarefile, "thirdparty");
            satisfied = CNIcomponent.getCharFromXML(patcarefile, "satisfied");
        }
        #endregion indicators (sign in sheet, cl, ccproc) 

        #region Allscripts (1)

        /// <summary>
        /// counts all employees stored in OPTI that are marked as providers and have an Allscripts Unique Account Guid populated.
        /// </summary>
        /// <returns></returns>
        public int getAllscriptsUniqueAccounts()
        {
            // Counts distinct provider login names. An employee is counted only if it is a doctor
            // with user, password and userguid all non-empty, and no earlier doctor in the array
            // has the same user name. The backward scan for an earlier doctor does not require a
            // userguid. For example, doctors A (user "x", with guid), B (user "x", no guid) and C
            // (user "x", with guid) give a count of 1: A is counted, B fails the guid check, and C
            // matches B.
            Employee[] emps = Admin.getAllEmps();

            if (emps == null) return 0;
            if (emps.Length < 1) return 0;

            int counter = 0;
            for (int i = 0 ; i < emps.Length; i++)
            {
                Employee emp = emps[i];
                if (!emp.doctor) continue;
                if (string.IsNullOrEmpty(emp.as_user)) continue;
                if (string.IsNullOrEmpty(emp.as_passwd)) continue;
                if (string.IsNullOrEmpty(emp.userguid)) continue;

                if (i > 0)
                {
                    bool foundEmp = false;
                    // Scans every earlier entry, so the cost grows with the square of the employee
                    // count. The Equals comparison is case-sensitive.
                    for (int ii = (i - 1) ; ii >= 0 ; ii-- )
                    {
                        Employee emp2 = emps[ii];
                        if (!emp2.doctor) continue;
                        if (string.IsNullOrEmpty(emp2.as_user)) continue;
                        if (string.IsNullOrEmpty(emp2.as_passwd)) continue;
                        
                        if (emp2.as_user.Equals(emp.as_user))
                        {
                            foundEmp = true; break;
                        }
                    }
                    if (foundEmp) continue;
                }

                counter++;
            }
            return counter;
        }

        #endregion Allscripts 

        #region Email Settings (3) 
        /// <summary>
        /// Enabled when either the SMTP or the IMAP direct settings object is non-null. The
        /// contents of those objects are not checked.
        /// </summary>
        public bool getDirectEmailEnabled()
        {
            Email directSMTP = getEmailSettingsDirect();
            Email directIMAP = getEmailSettingsDirectIMAP();

            return (directSMTP != null || directIMAP != null);
        }
        /// <summary>
        /// Deserializes the eappointment settings into a list of services and returns true when any
        /// service has exactly the expected name, with case-sensitive matching. Empty settings, a
        /// null list and entries with no name all count as not enabled.
        /// </summary>
        public bool getTabEnabled()
        {
            string eappointsettings = getINIData(INI_FID_Types.EappointSettings);

            if (string.IsNullOrEmpty(eappointsettings)) return false;

            List<ServiceSettings> services = Deserialize<List<ServiceSettings>>(eappointsettings, true);
            if (services == null) return false;

            bool foundTab = false;
            foreach (ServiceSettings sett in services)
            {
                if (string.IsNullOrEmpty(sett.servicename)) continue;
                if (sett.servicename.Equals("CrystalEppointmentSync"))
                {
                    foundTab = true;
                    break;
                }
            }
            return foundTab;
        }
        #endregion Email Settings 

        #region visionweb (1 indicator)
        /// <summary>
        /// In single mode, both the "u" and "p" elements must be non-empty. In multi mode, the
        /// method tries every location against every employee and returns true on the first pair
        /// that has both a user name and a password. If either list is null or empty, the result is
        /// false.
        /// </summary>
        public bool getVisionWebEnabled()
        {
            string vwuserxml = getVWUserXML();
            if (string.IsNullOrEmpty(vwuserxml)) return false;

            bool multi = CNIcomponent.getBoolFromXML(vwuserxml, "multi");
            if (!multi)
            {
                string username = CNIcomponent.getStrFromXML(vwuserxml, "u");
                string password = CNIcomponent.getStrFromXML(vwuserxml, "p");
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password)) return true;
            }
            else // multi
            {
                Employee[] emps = Admin.getAllEmps();
                NORMETOLocation[] locs = Admin.getLocs(true);
                if (!NORMETOArray.NotNullOrEmpty(emps) || !NORMETOArray.NotNullOrEmpty(locs)) return false;

                foreach (NORMETOLocation loc in locs)
                    foreach (Employee gen in emps)
                    {
                        string username = VisionWeb.getMultiUserNameFromXML(vwuserxml, gen.empid, loc.locid);
                        string password = VisionWeb.getMultiUserPasswordFromXML(vwuserxml, gen.empid, loc.locid);

                        if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password)) 
                            return true;
                    }
            }

            return false;
        }
        #endregion visionweb 

        #region PatientVision

        public bool getDviEnabled()
        {
            // Enabled only when getDVI returns at least one entry. Null and empty arrays both give
            // false.
            Dvi[] dvi = getDVI();
            if (dvi == null) return false;
            if (dvi.Length < 1) return false;

            return true;
        }
        #endregion PatientVision 

        #region userConWrap password
        
        /// <summary>
        /// True only when the connection wrapper holds a non-empty password that differs from
        /// OldPassword. The comparison is ordinal and case-sensitive, and a null OldPassword never
        /// equals a non-empty password.
        /// </summary>
        public bool useNewPasswords()
        {
            if (userConWrap == null) return false;
            if (string.IsNullOrEmpty(userConWrap.password)) return false;

            return (!userConWrap.password.Equals(OldPassword));
        }

        #endregion
        #region Frame/CL stuff

        public long getFrameOrderCount()
        {
            return Data.getTableRowCount("framepage");
        }
        public long getCLOrderCount()
        {
            return Data.getTableRowCount("contorders");
        }

        #endregion Frame/CL stuff 

        #region schedule only stuff 

        #region delegate/eventhandler (allscheds)
        public void reloadScheduleMP(Schedule[] s)
        {
            // Raises reloadSchedule with the array as the sender and null event arguments. Without
            // subscribers this does nothing.
            if (reloadSchedule != null) reloadSchedule(s, null);
        }
        #endregion

        #region Schedule Logging (scheduling world)
        /// <summary>
        /// The log entry is attributed to the current employee, or to employee id 0 when no one is
        /// signed in.
        /// </summary>
        public bool addApptLog(int apptid, int acctid, Schedule.ApptLogChange type, string xml)
        {
            int empid = 0;
            if (currentEmp != null) { empid = currentEmp.empid; }
            return Data.addApptLog(apptid, acctid, (int)type, xml, empid);
        }
        #endregion Schedule Logging (scheduling world) 

        #region deletescheds, default scheds, containingscheds functions
        /// <summary>
        /// Logs the delete, removes the recurring entries for reschedid from sched.date, and then,
        /// only on success and when an external sync object exists, tells that object to delete
        /// each entry returned by getSchedsRecurring. That query runs after the delete, so the sync
        /// only sees entries still returned at that point. The audit wrapper from the query is
        /// discarded.
        /// </summary>
        public bool deleteRecurSched(Schedule sched)
        {
            int acctid = 0;
            // A zero or negative account id is logged as 0.
            if (sched.acctid > 0) { acctid = sched.acctid; }
            addUserLog((int)Log_Enums.Log_Modules.SchedWorld, (int)Schedule_Log_Enums.Action.Delete_Recurring_Entry, sched.reschedid.ToString(), (int)Log_Enums.Log_Category.Report_Character, acctid);
            bool successful = Data.deleteRecurSched(sched.reschedid, sched.date);

            if (successful && Admin.getExternalAppointmentSync() != null)
            {
                AuditLog_RecordAction.AddWrapper wrap = null;
                foreach (Schedule s in getSchedsRecurring(sched.reschedid, sched.date, out wrap))
                    getExternalAppointmentSync().appointmentDelete(s);
            }

            return successful;
        }
        public bool deleteSched(Schedule s)
        {
            // The log entry is written before the delete and stays even if the delete fails.
            // Unlike deleteRecurSched, the sync notification goes through the schedsync field and
            // covers only this single entry.
            addUserLog((int)Log_Enums.Log_Modules.SchedWorld, (int)Schedule_Log_Enums.Action.Delete_Entry, "id:" + s.schedid + " " + displayDate(s.date) + " " + displayTime(s.time), (int)Log_Enums.Log_Category.Report_Numeric, s.acctid);
            if (Data.deleteSched(s.schedid))
            {
                    if (schedsync != null) schedsync.appointmentDelete(s);

                    return true;
            }
            return false;
        }


        /// <summary>
        /// These overloads fill the long positional argument list of Data.getAllScheds with fixed
        /// defaults. This one passes no account filter, no lastUpdated, false for booking date and
        /// true for the tenth flag.
        /// </summary>
        public Schedule[] getAllScheds(DateTime? d, DateTime? d2, int empid, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllScheds(d, d2, null, empid, locid, null, null, false, false, true, out alAddWrap);
        }
        public Schedule[] getAllScheds(DateTime? d, DateTime? d2, int empid, int locid, bool useBookingDate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllScheds(d, d2, null, empid, locid, null, null, false, useBookingDate, true, out alAddWrap);
        }
        /// <summary>
        /// Same as the first overload except that lastUpdated and ignoreDeleted are passed through
        /// instead of the defaults.
        /// </summary>
        public Schedule[] getAllScheds(DateTime? d, DateTime? d2, int empid, int locid, DateTime? lastUpdated, bool ignoreDeleted, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllScheds(d, d2, null, empid, locid, lastUpdated, null, false, false, ignoreDeleted, out alAddWrap);
        }
        /// <summary>
        /// Get schedules even if sign-in is not allowed for that schedule entry in the following span.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public Schedule[] getScheds4Online(DateTime? d, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Differs from the other overloads by passing true in the eighth position and an extra
            // trailing true, which selects a different Data.getAllScheds overload.
            return Data.getAllScheds(d, d2, null, null, null, null, null, true, false, true, true, out alAddWrap);
        }

        public Schedule[] getAllScheds(DateTime? sday, DateTime? eday, int? acctid, int? empid, int? locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllScheds(sday, eday, acctid, empid, locid, out alAddWrap);
        }
        public Schedule[] getAllScheds(DateTime? sday, DateTime? eday, int? acctid, int? empid, int? locid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllScheds(sday, eday, acctid, empid, locid, ignoreAuditLog, out alAddWrap);
        }
        public Schedule[] getAllScheds(DateTime? sday, DateTime? eday, int? acctid, int? empid, int? locid, DateTime? lastUpdated, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllScheds(sday, eday, acctid, empid, locid, lastUpdated, out alAddWrap);
        }
        /// <summary>
        /// The only overload that passes a conflict span, which goes into the seventh slot where
        /// the others pass null.
        /// </summary>
        public Schedule[] getAllScheds(DateTime? sday, DateTime? eday, int? acctid, int? empid, int? locid, DateTime? lastUpdated, DateTimeStartEnd conflictDtse, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllScheds(sday, eday, acctid, empid, locid, lastUpdated, conflictDtse, false, false, true, out alAddWrap);
        }
        
        /// <summary>
        /// The overloads without getDeleted default it to false. The two-argument bool overload
        /// calls Data directly and discards the audit wrapper.
        /// </summary>
        public Schedule getApptToday(int acctid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getApptToday(acctid, out alAddWrap);
        }
        public Schedule getApptToday(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getApptToday(acctid, false, out alAddWrap);
        }
        public Schedule getApptToday(int acctid, bool getDeleted)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return Data.getApptToday(acctid, getDeleted, out alAddWrap);
        }
        public Schedule getApptToday(int acctid, bool getDeleted, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getApptToday(acctid, getDeleted, out alAddWrap);
        }
        public Schedule getApptToday(int acctid, bool getDeleted, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getApptToday(acctid, getDeleted, ignoreAuditLog, out alAddWrap);
        }
        
        public Schedule[] getExams(int acctid)
        {
            return Data.getExams(acctid);
        }
        /// <summary>
        /// The chain ends in the three-argument overload with ignoreAuditLog false by default.
        /// Because the methods are virtual, overriding the last one changes all three.
        /// </summary>
        public virtual Schedule getLastAppt(int acctid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getLastAppt(acctid, out alAddWrap);
        }
        public virtual Schedule getLastAppt(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getLastAppt(acctid, false, out alAddWrap);
        }
        public virtual Schedule getLastAppt(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLastAppt(acctid, ignoreAuditLog, out alAddWrap);
        }
        public Schedule getLastExam(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLastExam(acctid, out alAddWrap);
        }
        /// <summary>
        /// Account ids below 10 return an empty array and a null wrapper without querying. For
        /// example, acctid 9 gives an empty result. Otherwise a limit of 0 is passed.
        /// </summary>
        public Schedule[] getLastExams(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            if (acctid < 10)
            {
                alAddWrap = null;
                return new Schedule[0];
            }

            return Data.getLastExams(acctid, 0, out alAddWrap);
        }
        public Schedule[] getLastExams(int acctid, int limit, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            if (acctid < 10)
            {
                alAddWrap = null;
                return new Schedule[0];
            }

            return Data.getLastExams(acctid, limit, out alAddWrap);
        }
        /// <summary>
        /// The range runs from dt to one month later minus a day. For example, 1 Jan gives 1–31 Jan
        /// and 15 Jan gives 15 Jan–14 Feb. A null dt throws InvalidOperationException at .Value.
        /// </summary>
        public Schedule[] getMonthlySchedule(DateTime? dt, int empid, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllScheds(dt, dt.Value.AddMonths(1).AddDays(-1), empid, locid, out alAddWrap);
        }
        

        public Schedule getNextExamSched(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getNextExamSched(acctid, out alAddWrap);
        }
        public Schedule[] getNextExams(int acctid, DateTime? date, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getNextExams(acctid, date, out alAddWrap);
        }
        /// <summary>
        /// The three getSchedd variants differ only in employee id and the third argument, which is
        /// 0 here and in getScheddEmp and 1 in getScheddTemplates.
        /// </summary>
        public Schedule[] getSchedd(DateTime? dt, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getScheds(dt,0,0, locid, out alAddWrap);
        }
        public Schedule[] getScheddEmp(DateTime? dt, int locid, int empid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getScheds(dt, empid, 0, locid, out alAddWrap);
        }
        public Schedule[] getScheddTemplates(DateTime? dt, int locid, int empid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getScheds(dt, empid, 1, locid, out alAddWrap);
        }
        /// <summary>
        /// Uses the instance fields locid and allSignedInChk, so the result depends on what those
        /// fields hold when it is called.
        /// </summary>
        public Schedule[] getSchedSignedIn(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getSchedSignedIn(locid, allSignedInChk, out alAddWrap);
        }
        #endregion

        #region search for available times in schedule 
        /// <summary>
        /// The shorter overloads default to a single requested span from Morning to Evening and to
        /// EmpSched.Mode.Schedule.
        /// </summary>
        public Schedule[] getSearchSched(Employee emp, DateTime? date, int duration, bool[] days, int interval, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getSearchSched (emp, date, duration, days, interval, locid, new NORMETOTimeSpan[] { new NORMETOTimeSpan(NORMETOTimeSpan.Morning, NORMETOTimeSpan.Evening) }, EmpSched.Mode.Schedule, out alAddWrap);
        }
        public Schedule[] getSearchSched(Employee emp, DateTime? date, int duration, bool[] days, int interval, int locid, EmpSched.Mode type, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getSearchSched(emp, date, duration, days, interval, locid, new NORMETOTimeSpan[] { new NORMETOTimeSpan(NORMETOTimeSpan.Morning, NORMETOTimeSpan.Evening) }, type, out alAddWrap);
        }
        public Schedule[] getSearchSched(Employee emp, DateTime? date, int duration, bool[] days, int interval, int locid, NORMETOTimeSpan[] times, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getSearchSched(emp, date, duration, days, interval, locid, times, EmpSched.Mode.Schedule, out alAddWrap);
        }
        
        /// <summary>
        /// Scans up to 31 consecutive days starting at date and returns free runs of slots that are
        /// at least duration long. Each returned Schedule covers an entire free run, not just the
        /// requested length. The search stops after the first day that brings the total above 15,
        /// and blocks from that day are all kept. alAddWrap ends up holding the wrapper from the
        /// last day that queried appointments. A zero interval throws DivideByZeroException.
        /// </summary>
        public Schedule[] getSearchSched(Employee emp, DateTime? date, int duration, bool[] days, int interval, int locid, NORMETOTimeSpan[] times, EmpSched.Mode type, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            addUserLog((int)Log_Enums.Log_Modules.SchedSearch, (int)Schedule_Log_Enums.Action.Clicked_Next, date + " " + duration, (int)Log_Enums.Log_Category.Info_Kind, 0);

            // The number of slots is the duration divided by the interval, rounded up. For
            // example, 45/15 gives 3, and 50/15 gives 3 with remainder 5, so 4.
            int blocks_needed = duration / interval;

            if (duration % interval != 0)
                blocks_needed++;

            List<Schedule> foundblocks = new List<Schedule>(10);

            // Starts one day early because the loop adds a day before each check, so the first day
            // examined is date itself.
            DateTime current = date.Value.AddDays(-1);
            for (int l = 0; l < 31; l++)
            {
                current = current.AddDays(1);

                int dayofweek = (int)current.DayOfWeek;
                // days is indexed by DayOfWeek, with Sunday at 0, so it needs at least seven
                // entries.
                if (!days[dayofweek]) continue;

                int stime = 0, etime = 0;
                bool[] schedule = new bool[0];
                int ltime = 0; int lmin = 0, lmins_blocks = 0;

                if (emp.schedAppts)
                {

                    #region schedule + breaks

                    // A date-specific schedule takes priority. Without one, the weekly schedule is
                    // used, and a weekday with no XML is skipped.
                    EmpSchedDay day = Data.getDayEmpSchedSearch(emp.empid, current, locid, type);
                    if (day == null) //not scheduled special day
                    {
                        EmpSched normaldays = Data.getEmpSched(current, emp.empid, locid, type);
                        if (normaldays.dayxmls[dayofweek] == null || normaldays.dayxmls[dayofweek].Length == 0) continue;
                        
                        day = normaldays.getDay(current);
                    }

                    // Start and end are treated as slot numbers, since block start times are later
                    // rebuilt by multiplying by interval. With start 36 and end 68, schedule has
                    // 32 slots, and index 0 is the start slot.
                    stime = convertTime_num(day.getsTime(), interval);
                    etime = convertTime_num(day.geteTime(), interval);
                    if (etime < stime) continue;

                    // If either bound exceeds 1440, the array stays empty and every later step for
                    // this day is skipped by the NotNullOrEmpty guards.
                    if (etime <= 1440 && stime <= 1440)
                        schedule = new bool[etime - stime];

                    // The break offset is relative to the start slot. Its length is rounded up to
                    // whole slots in the same way as blocks_needed. Only offsets above 0 and
                    // inside the array are marked busy.
                    ltime = convertTime_num(day.getlTime(), interval) - stime;
                    lmin = day.getlmin();

                    lmins_blocks = lmin / interval;
                    if (lmin % interval != 0)
                        lmins_blocks++;

                    if (NORMETOArray.NotNullOrEmpty(schedule))
                        for (int b = 0; b < lmins_blocks; b++)
                            if (schedule.Length > ltime + b && ltime + b > 0)
                                schedule[ltime + b] = true;

                    #endregion
                }
                else
                {
                    // Employees who do not schedule appointments get the whole day from slot 0 to
                    // the slot of 23:59:59, with no breaks or appointments marked.
                    stime = 0; etime = convertTime_num(new DateTime(1000, 1,1,23,59,59), interval);
                    schedule = new bool[etime - stime];
                }

                #region appts

                if (emp.schedAppts)
                {
                    // Appointments with account id 1, cancelled ones and deleted ones leave their
                    // slots free.
                    Schedule[] apptsOnCurrentDay = Data.getScheds(current, emp.empid, 0, locid, out alAddWrap); //include deleted only
                    for (int x = 0; x < apptsOnCurrentDay.Length; x++)
                    {
                        if (apptsOnCurrentDay[x].acctid == 1) continue; //break entry
                        if (apptsOnCurrentDay[x].cancelled	//APPT CANCELLED: don't add	
                            || apptsOnCurrentDay[x].deleted)//DELETED CANCELLED: don't add	
                            continue;

                        // Example with interval 15 and start slot 36: an appointment at slot 40
                        // lasting 20 minutes gives offset 4 and 2 blocks, so slots 4 and 5 are
                        // marked busy. Marks outside the array are dropped.
                        int appt_time = convertTime_num(apptsOnCurrentDay[x].time, interval) - stime;
                        lmins_blocks = apptsOnCurrentDay[x].duration / interval;

                        if (apptsOnCurrentDay[x].duration % interval != 0)
                            lmins_blocks++;

                        if (NORMETOArray.NotNullOrEmpty(schedule))
                            for (int l2 = 0; l2 < lmins_blocks; l2++)
                                if (appt_time + l2 >= 0 && appt_time + l2 < schedule.Length)
                                    schedule[appt_time + l2] = true;
                    }
                }
                #endregion
                #region info time
                // infotime is indexed by absolute slot number, so it has to cover every slot up to
                // etime. Slots outside the requested spans are marked busy.
                bool[] infotime = requestedTimeSlots(interval, times);
                if (NORMETOArray.NotNullOrEmpty(schedule))
                    for (int i = stime; i < etime; i++)
                        if (!infotime[i])
                            schedule[i - stime] = true;
                #endregion
                #region find blocks
                // counter is the length of the current free run. When a busy slot ends a run long
                // enough, one Schedule is recorded for the whole run. Example: start slot 36,
                // interval 15, and slots 0–5 free before a busy slot 6 give startblock (36+6−6)×15
                // = 540 and a duration of 90.
                int counter = 0;
                if (NORMETOArray.NotNullOrEmpty(schedule))
                    for (int slot = 0; slot < schedule.Length; slot++)
                    {
                        if (!schedule[slot])
                            counter++;
                        else if (counter >= blocks_needed)
                        {
                            int startblock = (stime + slot - counter) * interval;
                            DateTime block_time = convertNum_Time(startblock);

                            int blockduration = counter * interval;
                            Schedule s = new Schedule(0, 0, current, block_time, blockduration, emp.empid);
                            foundblocks.Add(s);
                            counter = 0;
                        }
                        else
                            counter = 0;
                    }

                // Handles a free run that reaches the end of the day, which the loop never closes.
                // The start is computed from the array length instead of the current slot.
                if (counter >= blocks_needed)
                {
                    int startblock = (stime + schedule.Length - counter) * interval;
                    DateTime block_time = convertNum_Time(startblock);

                    int blockduration = counter * interval;
                    Schedule s = new Schedule(0, 0, current, block_time, blockduration, emp.empid);
                    foundblocks.Add(s);
                }
                #endregion find blocks

                // Checked once per day, after that day's blocks are added, so the result can hold
                // more than 16 entries.
                if (foundblocks.Count > 15) break;
            }

            return foundblocks.ToArray();
        }
        #endregion search for available times in schedule 

        #endregion 

    }
}
