/*
 * Implements a broad slice of the admin interface: patient lookups (name, age, phone, location,
 * insurance, photos and attached files), patient search, letter templates and printer setup. Most
 * methods forward to this.Data and pass its audit wrappers back through out parameters. When
 * this.memory is set, several patient lookups read a cached Pat from getPatInMemory instead, and
 * build their own audit record only when AuditLog_Status reports logging as enabled. The printer
 * helpers combine a PrintDialog, INI settings and a WMI printer query to produce PrinterSettings.
 */
using NORMETO.VSP.Interface;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Turns a decimal string into a long scaled by 1000, so three fractional digits become
        /// whole units. For example "12" becomes "12000", "12." also becomes "12000", "12.5"
        /// becomes "12500", "12.345" becomes "12345", and "12.3456" is cut to "12345". Null or
        /// empty input returns 0. Anything long.Parse rejects, such as letters or a value beyond
        /// the range of long, is logged and also returns 0.
        /// </summary>
        public static long getNumberValue(string temp)
        {
            int index;
            try
            {
                //EXIT
                if (temp == null) { return 0; }
                if (string.Equals(temp, "")) { return 0; }
                // Only the first '.' is looked at. A second dot stays in the string, long.Parse
                // then fails, and the method returns 0.
                index = temp.IndexOf('.');
                if (index == -1)
                {
                    temp = temp + "000";
                }
                else if (index == temp.Length - 1)
                {
                    temp = temp.Substring(0, index) + "000";
                }
                else if (index == temp.Length - 2)
                {
                    temp = temp.Substring(0, index) + temp.Substring(index + 1) + "00";
                }
                else if (index == temp.Length - 3)
                {
                    temp = temp.Substring(0, index) + temp.Substring(index + 1);
                }
                else if (index == temp.Length - 4)
                {
                    temp = temp.Substring(0, index) + temp.Substring(index + 1);
                }
                else if (index < temp.Length - 4)
                {
                    // With more than three fractional digits, only the first three are kept and
                    // the rest are dropped without rounding.
                    temp = temp.Substring(0, index) + temp.Substring(index + 1, 3);
                }
                return long.Parse(temp);
            }
            catch (Exception ex) { Logger.WriteError(ex); }
            return 0;
        }

        //=======================================================================================================
        //Methods
        //=======================================================================================================

        /// <summary>
        /// Returns number of visits for acctid given startdate
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <param name="startdate">start date</param>
        /// <returns>visits since startdate for account</returns>
        public int getNumVisits(int acctid, DateTime startdate)
        {
            return this.Data.getNumVisits(acctid, startdate);
        }

        /// <summary>
        /// Returns an Rslip array of open rslip
        /// </summary>
        /// <returns>Rslip array</returns>
        public Rslip[] getOpenRslip(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getOpenRslip(out alAddWrap);
        }

        /// <summary>
        /// Returns the patient's age and date of birth based on selected account
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>A string with the patient's age and date of birth, or empty if the age is unknown.</returns>
        public string getPatAge(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Goes through getPatBday, so the cache or database choice and the audit wrapper both
            // come from there.
            DateTime? dob = this.getPatBday(acctid, out alAddWrap);
            String age = NORMETOAdmin.getAgeStr(dob, false);
            // An empty age string means the age is unknown. In that case the whole result is empty
            // and no date of birth is shown.
            return String.IsNullOrEmpty(age) ? "" : "(" + age + ") dob:" + NORMETOAdmin.displayDate(dob);
        }

        /// <summary>
        /// Same formatting as the account overload, but it takes a known date of birth, so it makes
        /// no lookup and produces no audit record.
        /// </summary>
        public string getPatAge(DateTime? dob)
        {
            String age = NORMETOAdmin.getAgeStr(dob, false);
            return String.IsNullOrEmpty(age) ? "" : "(" + age + ") dob:" + NORMETOAdmin.displayDate(dob);
        }

        /// <summary>
        /// Return patient's balance based on the selected account
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>The patient of account's balance</returns>
        public Int64 getPatBalance(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatBalance(acctid, out alAddWrap);

        }

        /// <summary>
        /// Return patient's birthday based on account
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>The account's owner birthday</returns>
        public Nullable<DateTime> getPatBday(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // Still null when the check in the database branch runs, so that branch always queries
            // the data layer.
            Nullable<DateTime> retval = null;
            // In memory mode, a missing or invalid cached patient returns null, and alAddWrap
            // stays null because nothing was read.
            if (this.memory)
            {
                Pat pat = this.getPatInMemory(acctid);
                if (pat == null || pat.invalid) return null;
                else
                {
                    // The audit record is built only when logging is on. Otherwise alAddWrap stays
                    // null and the caller has nothing to record.
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction alrLocal = new AuditLog_RecordAction(acctid: acctid, acctidList: null, allPatients: false, dataId: null, dataDate: null, tableName: null, tableNumber: 0, sqlCommand: null, dataType: NORMETOAdmin.DataType.Patient, viewType: NORMETOAdmin.DataViewType.None, actionType: NORMETOAdmin.DataActionType.Query);
                        alrLocal.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                        alrLocal.description = "Patient date of birth";
                        alAddWrap = new AuditLog_RecordAction.AddWrapper(alrLocal);
                    }
                    return pat.birthday;
                }
            }
            else
            {
                if (retval == null) retval = this.Data.getPatBday(acctid, out alAddWrap);
                return retval;
            }

        }

        /// <summary>
        /// Returns a patient's file from the database
        /// </summary>
        /// <param name="f">the file to query</param>
        /// <returns>the file associated with the File object</returns>
        public byte[] getPatFile(File f, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Writes a user-log entry with the file id and account before the file bytes are read,
            // so the entry is written even if the read then fails.
            this.addUserLog(10, 2, f.fid.ToString(), 1, f.acctid);
            return this.Data.getFileData(f, File.splitTableType.patFile, out alAddWrap);
        }

        /// <summary>
        /// Returns a set of pat Files for a selected account
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>An array of files associated with the given account id</returns>
        public File[] getPatFiles(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getFiles(acctid, File.splitTableType.patFile, out alAddWrap);
        }

        /// <summary>
        /// Returns whether or not a patient has attached files
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>true if they do, false if they don't</returns>
        public bool hasPatFiles(int acctid)
        {
            return this.Data.hasPatFiles(acctid);
        }

        /// <summary>
        /// Thin pass-through that fixes the split table type to patFile. Results and per-row audit
        /// wrappers come back through the out lists.
        /// </summary>
        public bool patFileSelect(int? fid, int? acctid, int? misc, string filename, string fileType, 
            bool getAll, bool getPatFileData, out List<FileWrapper> fileWrapList,
            out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return this.Data.patFileSelect(File.splitTableType.patFile, fid, acctid, misc, filename, fileType,
                getAll, getPatFileData, out fileWrapList, out alAddWrapList);
        }

        public bool patFileInsert(normeto.libs.FileWrapper fileWrap, bool insertPatFileData)
        {
            return this.Data.patFileInsert(fileWrap, insertPatFileData);
        }

        public bool patFileUpdate(normeto.libs.FileWrapper fileWrap, bool updatePatFileData)
        {
            return this.Data.patFileUpdate(fileWrap, updatePatFileData);
        }

        public bool patFileDelete(int fid, bool deletePatFileData)
        {
            // Delete applies only to the patFile table type. The flag controls whether the stored
            // file data is removed as well.
            return this.Data.patFileDelete(File.splitTableType.patFile, fid, deletePatFileData);
        }

        public bool patFileDataSelect(File.splitTableType type, int tableNumber, int acctid, int? fid, bool getData,
            bool getAll, out List<byte[]> dataList, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.patFileDataSelect(type, tableNumber, acctid, fid, getData, getAll, out dataList, out alAddWrap);
        }

        public bool patFileDataInsert(FileWrapper fileWrap)
        {
            return this.Data.patFileDataInsert(fileWrap);
        }

        public bool patFileDataUpdate(FileWrapper fileWrap)
        {
            return this.Data.patFileDataUpdate(fileWrap);
        }

        public bool patFileDataDelete(File file, File.splitTableType type, int tableNumber, int fid, int acctid)
        {
            return this.Data.patFileDataDelete(file, type, tableNumber, fid, acctid);
        }

        /// <summary>
        /// Returns the paitent based on the account id
        /// </summary>
        /// <param name="acctid">id of account</param>
        /// <returns>Pat of account</returns>
        public Patient getPatient(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Defaults ignoreAuditLog to false, so the data layer is allowed to fill alAddWrap.
            return getPatient(acctid, false, out alAddWrap);
        }

        public Patient getPatient(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatient(acctid, ignoreAuditLog, out alAddWrap);
        }

        public Patient getPatientFromInvoice(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Makes two data calls: first the invoice is mapped to an account, then that account's
            // patient is loaded. Only the second call returns an audit wrapper.
            int acctid = this.Data.getAcctidFromInvoice(invoiceid);
            return this.Data.getPatient(acctid, out alAddWrap);
        }

        /// <summary>
        /// Walks the patient's insurance slots from 0 to maxInsPossible - 1 and returns a compact
        /// array in slot order. A slot's plan id wins over its insurance id. Slots with neither,
        /// and lookups that find nothing, are left out. The optional insurances array serves only
        /// the insurance-id path: it is searched in memory by insid instead of querying. Plan ids
        /// are always fetched from the data layer. A null patient gives an empty array.
        /// </summary>
        public Insurance[] getPatientIns(Patient pat, Insurance[] insurances = null)
        {
            List<Insurance> inslist = new List<Insurance>();
            if (pat != null)
            {
                for (int i = 0; i < maxInsPossible; i++)
                {
                    int insplanid = pat.getInsurancePlanId(i);
                    if (insplanid != 0)
                    {
                        Insurance iins = this.Data.getIns(insplanid);
                        if (iins != null) inslist.Add(iins);
                    }
                    else
                    {
                        int insid = pat.getInsuranceId(i);
                        if (insid != 0)
                        {
                            Insurance iins;
                            if (insurances == null) iins = this.Data.getIns(insid);
                            else iins = insurances.FirstOrDefault(x => x.insid == insid);
                            if (iins != null) inslist.Add(iins);
                        }
                    }
                }
            }
            return inslist.ToArray();
        }

        /// <summary>
        /// Unlike getPatientIns, keeps exactly one entry per slot, so for a non-null patient the
        /// array length is maxInsPossible and an index still maps to a slot. An empty slot, or a
        /// lookup that returns null, becomes a null entry. A null patient gives an empty array.
        /// </summary>
        public Insurance[] getPatientInsIncludingNull(Patient pat)
        {
            List<Insurance> inslist = new List<Insurance>();
            if (pat != null)
            {
                for (int i = 0; i < maxInsPossible; i++)
                {
                    int insplanid = pat.getInsurancePlanId(i);
                    if (insplanid != 0)
                    {
                        inslist.Add(this.Data.getIns(insplanid));
                    }
                    else
                    {
                        int insid = pat.getInsuranceId(i);
                        if (insid != 0)
                        {
                            inslist.Add(this.Data.getIns(insid));
                        }
                        else
                        {
                            inslist.Add(null);
                        }
                    }
                }
            }
            return inslist.ToArray();
        }

        /// <summary>
        /// Returns all patient insurance based on account
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>patient's insurance, given in an Insurance array</returns>
        public Insurance[] getPatientIns(int acctid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The audit wrapper from this lookup is kept in a local and is not handed to the
            // caller.
            Patient pat = this.Data.getPatient(acctid, out alAddWrap);
            return getPatientIns(pat);
        }

        /// <summary>
        /// Returns all patient insurance based on account, also includes null's if insurance is not attached
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>patient's insurance, given in an Insurance array</returns>
        public Insurance[] getPatientInsIncludingNull(int acctid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // As in getPatientIns(int), the wrapper from loading the patient stays local.
            Patient pat = this.Data.getPatient(acctid, out alAddWrap);
            return getPatientInsIncludingNull(pat);
        }

        /// <summary>
        /// This method returns a string of the patients Last name, First name, and Middle name given the selected account
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>A string of the patients Last name, First name, and Middle name</returns>
        public string getPatientName(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Defaults to showing the nickname and to last-name-first order.
            return this.getPatientName(acctid, false, true, out alAddWrap);
        }

        public string getPatientName(int acctid, bool hidenickname, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.getPatientName(acctid, hidenickname, true, out alAddWrap);
        }

        public string getPatientName(int acctid, bool hidenickname, bool lastFirst, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // A non-positive acctid, and a missing or invalid cached patient below, return fixed
            // placeholder text instead of a name. Callers that compare the result must allow for
            // these strings.
            if (acctid <= 0) return "No Patient Selected";
            else if (this.memory)
            {
                Pat pat = this.getPatInMemory(acctid);
                if (pat == null || pat.invalid) return "Invalid Patient Selected";
                else return Patient.getName(pat, lastFirst, hidenickname, out alAddWrap);
            }
            else return this.Data.getPatNameNumber(acctid, false, lastFirst, hidenickname, out alAddWrap);
        }

        /// <summary>
        /// This method returns the patient's selected location id given the selected account
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>A locid integer</returns>
        public int getPatientLoc(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // Location 1 is the fallback for a non-positive acctid and for a missing or invalid
            // cached patient, so callers always get a usable locid.
            if (acctid <= 0) return 1;
            else if (this.memory)
            {
                Pat pat = this.getPatInMemory(acctid);
                if (pat == null || pat.invalid) return 1;
                else
                {
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        // Built like the date-of-birth audit record, but without a description.
                        AuditLog_RecordAction alrLocal = new AuditLog_RecordAction(acctid: acctid, acctidList: null, allPatients: false, dataId: null, dataDate: null, tableName: null, tableNumber: 0, sqlCommand: null, dataType: NORMETOAdmin.DataType.Patient, viewType: NORMETOAdmin.DataViewType.None, actionType: NORMETOAdmin.DataActionType.Query);
                        alrLocal.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                        alAddWrap = new AuditLog_RecordAction.AddWrapper(alrLocal);
                    }
                    return pat.locid;
                }
            }
            else return this.Data.getPatientLoc(acctid, out alAddWrap);
        }

        /// <summary>
        /// The credit flag is passed to the data layer unchanged. The method itself adds nothing.
        /// </summary>
        public int[] getPatientPastDue(Boolean credit)
        {
            return this.Data.getPatientPastDue(credit);


        }

        public int getStatementsSent(int acctid, DateTime? date, out DateTime? lastsent)
        {
            return this.Data.getStatementsSent(acctid, date, out lastsent);
        }
        /// <summary>
        /// This method returns the patient's phone number given the selected account
        /// </summary>
        /// <param name="acctid">id of account to search for</param>
        /// <returns>A string of the patient's phone number</returns>
        public string getPatientPhoneNum(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // Returns the text "Patient Not Found" instead of a number when there is no usable
            // patient, so the result is not always a phone number.
            if (acctid <= 0) return "Patient Not Found";
            else if (this.memory) //load from memory
            {
                Pat pat = this.getPatInMemory(acctid);
                if (pat == null || pat.invalid) return "Patient Not Found";
                else
                {
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction alrLocal = new AuditLog_RecordAction(acctid: acctid, acctidList: null, allPatients: false, dataId: null, dataDate: null, tableName: null, tableNumber: 0, sqlCommand: null, dataType: NORMETOAdmin.DataType.Patient, viewType: NORMETOAdmin.DataViewType.None, actionType: NORMETOAdmin.DataActionType.Query);
                        alrLocal.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                        alrLocal.description = "Patient phone number";
                        alAddWrap = new AuditLog_RecordAction.AddWrapper(alrLocal);
                    }
                    // The cached phone value is split into area code and number by Patient helpers
                    // and shown as "(area) number".
                    return "(" + Patient.getAreaCode(pat.phone) + ") " + Patient.getPhoneNum(pat.phone);
                }
            }
            else return this.Data.getPatNameNumber(acctid, true, true, false, out alAddWrap);
        }

        /// <summary>
        /// Returns an array of patients based on certain details (and is an OR statement)
        /// </summary>
        /// <param name="text">text to search for using type</param>
        /// <param name="type">Search by type (0 last name, 1 first name, 2 logid, 3 phone, 4 dob, 5 gname, 6 ghphone, 7 patid, 8 ssn, 9 l, 10 invoice, 13 wildcard, 14 dob with full year)</param>
        /// <returns>an array of pats </returns>
        public Pat[] getPatients(string text, int type, Boolean active, Boolean inactive, out AuditLog_RecordAction.AddWrapper alAddAWrapPatArr)
        {
            // Only the invoice path (type 10) fills this out parameter. Every other path returns
            // an array and leaves it null, and sends the data layer's wrapper to the local
            // alAddWrap.
            alAddAWrapPatArr = null;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Every criterion starts as null. Each search type fills one or two of them, and the
            // combined data call below treats the rest as unset.
            String last = null, first = null, logid = null, phone = null, birthday = null, gname = null, ghphone = null, patid = null, ssn = null, l = null;
            if (type == 0)
            {
                // A comma turns the text into a two-part search: the part before it is a last name
                // and the part after it is a first name. Without a comma the whole text is the
                // last name.
                int i = text.IndexOf(',');
                if (i == -1) last = text;
                else
                {
                    last = text.Substring(0, i - 1);
                    first = text.Substring(i + 1);
                }
            }
            else if (type == 1)
            {
                // Mirror of type 0: the part before the comma is the first name and the part after
                // it is the last name.
                int i = text.IndexOf(',');
                if (i == -1) first = text;
                else
                {
                    first = text.Substring(0, i - 1);
                    last = text.Substring(i + 1);
                }
            }
            else if (type == 2) logid = text;
            else if (type == 3) phone = text;
            else if (type == 4)
            {
                // Date input is month/day/year. With three parts, every part must parse as an
                // integer or the search returns an empty array. For example "3/15/1980" becomes
                // "1980-3-15".
                char[] charArray = { '/' };
                string[] dob = text.Split(charArray);
                if (dob.Length == 3)
                {
                    int tryInt;
                    foreach (String str in dob) if (!Int32.TryParse(str, out tryInt)) return new Pat[0];
                    birthday = dob[2] + '-' + dob[0] + '-' + dob[1];
                }
                else if (dob.Length == 2)
                {
                    // Two parts are read as month and day, with % in place of the year. For
                    // example "3/15" becomes "%-3-15".
                    birthday = "%-" + dob[0] + '-' + dob[1];
                }
                else
                {
                    // One part, or four or more, uses only the first part, with % for both year
                    // and month. For example "15" becomes "%-%-15".
                    birthday = "%-%-" + dob[0];
                }
            }
            else if (type == 14) //before
            {
                char[] charArray = { '/' };
                string[] dob = text.Split(charArray);
                if (dob.Length == 3)
                {
                    int tryInt;
                    // Stricter than type 4: exactly three numeric parts are required, and the year
                    // must parse to at least four digits. So "3/15/80" and "3/15/0080" both return
                    // an empty array.
                    for (int i = 0; i < dob.Length; i++) if (!Int32.TryParse(dob[i], out tryInt) || (i == 2 && tryInt.ToString().Length < 4)) return new Pat[0];
                    birthday = dob[2] + '-' + dob[0] + '-' + dob[1];
                }
                else return new Pat[0];
            }
            else if (type == 5)
            {
                // Like the name searches, a comma splits the text. The first part is the guarantor
                // name and the second part adds a last-name criterion.
                int i = text.IndexOf(',');
                if (i == -1) gname = text;
                else
                {
                    gname = text.Substring(0, i - 1);
                    last = text.Substring(i + 1);
                }
            }
            else if (type == 6) ghphone = text;
            else if (type == 7) patid = text;
            else if (type == 8) ssn = text;
            else if (type == 9) l = text;
            else if (type == 10) //invoice id
            {
                int invoiceid = 0;
                // Text that does not parse leaves invoiceid at 0, and that gives an empty array
                // without any data call.
                Int32.TryParse(text, out invoiceid);
                if (invoiceid != 0)
                {
                    // The invoice lookup's wrapper goes to the local alAddWrap. Only the patient
                    // load below writes to the out parameter.
                    Invoice inv = this.Data.getInvoice(invoiceid, out alAddWrap);
                    if (inv != null)
                    {
                        Pat pat = Pat.fromPatient(this.getPatient(inv.acctid, out alAddAWrapPatArr));
                        if (pat != null)
                        {
                            return new Pat[] { pat };
                        }
                    }
                }
                return new Pat[0];
            }
            else if (type == 13)
            {
                // Type 13 skips the criteria fields and hands the raw text to a separate wildcard
                // query.
                return this.Data.getGatientsWildcard(text, active, inactive, out alAddWrap);
            }

            // Types 11 and 12, and any other number not handled above, reach this call with every
            // criterion null.
            return this.Data.getPatients(last, first, logid, phone, birthday, gname, ghphone,
                patid, ssn, l, active, inactive, out alAddWrap);
        }

        public Pat[] getPatients(string last, string first, bool active, bool inactive, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatients(last, first, null, null, null, null, null, null, null, null, active, inactive, out alAddWrap);
        }

        public Pat[] getPatients(string last, string first, bool active, bool inactive, DateTime? dob, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Dates are sent in yyyy-MM-dd form with zero padding, so 1980-03-15 stays
            // "1980-03-15". A null dob sends no date criterion.
            return this.Data.getPatients(last, first, null, null, dob.HasValue ? dob.Value.ToString("yyyy-MM-dd") : null, null, null, null, null, null, active, inactive, out alAddWrap);
        }

        public bool getPatientAcctids(bool active, bool inactive, out List<int> acctids)
        {
            return this.Data.getPatientAcctids(active, inactive, out acctids);
        }

        public bool getPatMemory()
        {
            string data = this.Data.getINIdata(16);
            // Memory mode is on unless INI entry 16 is exactly "1". A missing or null value
            // therefore turns it on.
            return !("1").Equals(data);
        }

        public bool getPatNickname()
        {
            string data = this.Data.getINIdata(26);
            // The reverse default of getPatMemory: nicknames are on only when INI entry 26 is
            // exactly "1".
            return ("1").Equals(data);
        }

        public string readINIString(INI_FID_Types type)
        {
            return this.Data.getINIdata((int)type);
        }

        public Image getPatPhoto(int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // Only the most recent photo file is loaded, with no picture-type filter.
            File file = this.getPatPhotoFile(acctid, null, out alAddWrapList);
            if (file == null || file.data == null || file.data.Length == 0) { return null; }
            // The MemoryStream is left open on purpose, because an Image made by Image.FromStream
            // needs its stream for as long as the image exists. Bytes that do not decode as an
            // image throw here and are not caught.
            Image img = Image.FromStream(new MemoryStream(file.data));
            // Tag carries the source File, so a caller holding only the Image can still reach its
            // id and account.
            img.Tag = file;
            return img;
        }

        public List<Image> getPatPhotos(int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            File[] files = this.getPatPhotoFiles(acctid, out alAddWrapList);
            List<Image> retval = new List<Image>();
            foreach (File file in files)
            {
                // Files with no bytes are skipped. Bytes that fail to decode are skipped too, in
                // the catch below, so the list can be shorter than the file set.
                if (file == null || file.data == null || file.data.Length == 0) { continue; }
                try
                {
                    Image img = Image.FromStream(new MemoryStream(file.data));
                    img.Tag = file;
                    retval.Add(img);
                }
                catch (Exception) { }
            }
            return retval;
        }

        private File[] getPatPhotoFiles(int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The listing's audit wrapper is collected first. The per-file data loads then reuse
            // the local alAddWrap, and their wrappers are not added to the list.
            File[] files = this.Data.getFiles(acctid, File.splitTableType.patPhoto, out alAddWrap);
            ValneVo.Add(ref alAddWrapList, alAddWrap);
            // A table of -1 marks a photo that is read through getPatPhoto by account. Any other
            // table is read as split file data for that File.
            foreach (File f in files) if (f.table == -1) f.data = this.Data.getPatPhoto(f.acctid, out alAddWrap); else f.data = this.Data.getFileData(f, File.splitTableType.patPhoto, out alAddWrap);
            return files;
        }

        private File getPatPhotoFile(int acctid, NORMETOAdmin.picType? type, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Gets the newest photo entry for the account. The optional type narrows it, and null
            // means any type.
            File file = this.Data.getLastFile(acctid, File.splitTableType.patPhoto, type, out alAddWrap);
            ValneVo.Add(ref alAddWrapList, alAddWrap);
            if (file == null) return null;
            // Same table -1 rule as getPatPhotoFiles. Here the wrapper from the data load is also
            // added to the list.
            if (file.table == -1) file.data = this.Data.getPatPhoto(file.acctid, out alAddWrap); else file.data = this.Data.getFileData(file, File.splitTableType.patPhoto, out alAddWrap);
            ValneVo.Add(ref alAddWrapList, alAddWrap);
            return file;
        }

        public Patient[] getPatReferral(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatReferral(sdate, edate, out alAddWrap);
        }

        public Patient[] getPats(DateTime? day, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // A single-day query: no end date, and the third flag is false, the value that
            // getPatsOrderByAcctid sets to true.
            return this.Data.getPats(day, null, false, out alAddWrap);
        }

        public Patient[] getPats(DateTime? day, DateTime? eday, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPats(day, eday, false, out alAddWrap);
        }

        public long getPatsNum()
        {
            // Passes an empty where string to the same count query as the filtered overload.
            return this.Data.getPatsNum(string.Empty);
        }
        public long getPatsNum(string where)
        {
            return this.Data.getPatsNum(where);
        }

        /// <summary>
        /// Pages through patients: chunksize and chunkIndex go to the data layer unchanged,
        /// together with the optional where text.
        /// </summary>
        public Patient[] getPatsChunk(int chunksize, int chunkIndex, string where, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatsChunk(chunksize, chunkIndex, where, out alAddWrap);
        }
        public Patient[] getPatsChunk(int chunksize, int chunkIndex, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatsChunk(chunksize, chunkIndex, string.Empty, out alAddWrap);
        }

        public Patient[] getPatsOrderByAcctid(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Uses no date bounds and sets the ordering flag to true.
            return this.Data.getPats(null, null, true, out alAddWrap);
        }

        public Patient[] getPatsWhere(string firstName, string lastName, DateTime? birthday, string phone, out AuditLog_RecordAction.AddWrapper alAddWrap, Boolean onlyActive = false)
        {
            return this.Data.getPatsWhere(firstName, lastName, birthday, phone, onlyActive, out alAddWrap);
        }

        public Patient[] getPatsWhere(char firstName, string lastName, DateTime? birthday, string phone, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatsWhere(firstName, lastName, birthday, phone, out alAddWrap);
        }

        public Patient[] getPatsWhere(string firstName, string lastName, int age, string phone, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatsWhere(firstName, lastName, age, phone, out alAddWrap);
        }

        public Patient[] getPatsWhere(char firstInitial, string lastName, int age, string phone, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Turns an initial into a prefix pattern. For example 'J' becomes "J%" and is passed
            // as the first name.
            String firstName = firstInitial + "%";
            return this.Data.getPatsWhere(firstName, lastName, age, phone, out alAddWrap);
        }

        public long getPatTotals(int acctid, DateTime startdate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPatTotals(acctid, startdate, out alAddWrap);
        }

        public Comment[] getPerComs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Loads only comments of types 'C' and 'N' for the account.
            char[] typeArray = { 'C', 'N' };
            return this.Data.getComments(acctid, typeArray, out alAddWrap);
        }

        public MedComp[] getPersDates(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getPersDates(acctid, out alAddWrap);
        }

        public String getPostLetter(int num, int num2)
        {
            return this.Data.getPostLetter(num, num2);
        }

        public WizControl[] getPostLetterWC(int letter)
        {
            List<WizControl> retval = new List<WizControl>();
            try
            {
                // If the data layer returns null, the StringReader constructor throws
                // ArgumentNullException. The catch logs it and returns an empty array.
                StringReader reader = new StringReader(this.Data.getPostLetter(letter, 0));
                string text;
                while ((text = reader.ReadLine()) != null)
                {
                    // The first blank line ends the control list, and any lines after it are
                    // ignored.
                    if (text == null || ("").Equals(text)) { break; }
                    // Each non-empty line is parsed by the WizControl constructor. A line that
                    // throws stops the loop, and the controls read so far are still returned.
                    retval.Add(new WizControl(text));
                }
                reader.Close();
            }
            catch (Exception e) { Logger.WriteError(e); }
            return retval.ToArray();

        }

        public WizField[] getPostLetterWF(int letter)
        {
            List<WizField> retval = new List<WizField>();
            try
            {
                // Same line-by-line parsing as getPostLetterWC, but part 2 of the letter gives
                // WizField entries.
                StringReader reader = new StringReader(this.Data.getPostLetter(letter, 2));
                string text;
                while ((text = reader.ReadLine()) != null)
                {
                    if (text == null || ("").Equals(text)) { break; }
                    retval.Add(new WizField(text));
                }
                reader.Close();
            }
            catch (Exception e) { Logger.WriteError(e); }
            return retval.ToArray();

        }

        public String getPostLetterXML(int num)
        {
            return this.Data.getPostLetter(num, 1);
        }
        /// <summary>
        /// Creates a printer selection every time
        /// </summary>
        /// <returns>PrinterSettings</returns>
        public PrinterSettings getPrinter(String printerd, short copies = 1)
        {
            // Shows a PrintDialog on every call. It returns the settings only when the user
            // presses OK, and returns null on cancel.
            try
            {
                PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
                PrinterSettings printerSettings = new PrinterSettings();
                if (!Object.ReferenceEquals(printerd, null) && !("").Equals(printerd)) { printerSettings.PrinterName = printerd; }
                // Margins are in hundredths of an inch, so this sets 0.1 inch on the left and 0.2
                // inch on the top.
                printerSettings.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(10, 0, 20, 0);

                ////ini - landscape setting default
                printerSettings.DefaultPageSettings.Landscape = IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Landscape_View, null, null);
                printerSettings.Copies = copies;
                // Collate is turned off, so each page is printed Copies times before the next
                // page.
                printerSettings.Collate = false;

                printDialog.PrinterSettings = printerSettings;
                printDialog.AllowSomePages = false;
                printDialog.AllowSelection = false;
                printDialog.ShowHelp = false;
                // The dialog edits printerSettings in place, so on OK the user's choices come back
                // in the same object.
                if (DialogResult.OK.Equals(printDialog.ShowDialog())) { return printerSettings; }
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                Logger.MessageBoxShow("Error: Unable to select printer");
                // Fallback if the first attempt throws: a plain dialog without the preset printer
                // name, margins, landscape or copies, so that a bad stored printer name does not
                // block printing. Null is returned if this also fails or is cancelled.
                try
                {
                    PrintDialog printDialog = new PrintDialog();
                    PrinterSettings printerSettings = new PrinterSettings();
                    printerSettings.Collate = false;
                    printDialog.PrinterSettings = printerSettings;
                    printDialog.AllowSomePages = false;
                    printDialog.AllowSelection = false;
                    printDialog.ShowHelp = false;
                    if (DialogResult.OK.Equals(printDialog.ShowDialog())) { return printerSettings; }
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                    Logger.MessageBoxShow("Error: Unable to select printer");
                }
            }
            return null;
        }

        public PrinterSettings getPrinterSettings()
        {
            // getSelectPrint decides whether the dialog is shown or the settings are built
            // silently.
            return getPrinterSettings(this.getSelectPrint());
        }
        /// <summary>
        /// Creates a printer settings object
        /// </summary>
        /// <returns>PrinterSettings Object</returns>
        public PrinterSettings getPrinterSettings(bool select, string defprinter = null, short copies = 1)
        {
            // Runs a registration step before any printer is chosen.
            registerNovaPDF();
            String printer = defprinter;
            // An empty defprinter falls back to the INI default printer. If that is empty too, the
            // system default printer is used.
            if (string.IsNullOrEmpty(printer)) printer = IniSettings.GetIniValue<string>(IniSettings.Settings.Printer_DefaultTo, null, null);
            if (select) return this.getPrinter(printer, copies);
            else
            {
                // The silent path applies the same margins, landscape and copies as the dialog
                // path, but leaves Collate at its default.
                PrinterSettings printerSettings = new PrinterSettings();
                if (!Object.ReferenceEquals(printer, null) && !String.Equals(printer, String.Empty)) printerSettings.PrinterName = printer;
                printerSettings.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(10, 0, 20, 0);
                printerSettings.DefaultPageSettings.Landscape = IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Landscape_View, null, null);
                printerSettings.Copies = copies;

                return printerSettings;
            }
        }

        public static PrinterSettings getXpsPrinterSettings()
        {
            // WMI query for installed printers whose driver name starts with "Microsoft XPS", so
            // renamed XPS printers are still found.
            string query = "SELECT * FROM Win32_Printer WHERE DriverName LIKE 'Microsoft XPS%'";
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    ManagementObjectCollection printers = searcher.Get();
                    foreach (ManagementObject printer in printers)
                    {
                        try
                        {
                            PrinterSettings ps = new PrinterSettings();
                            ps.PrinterName = (string)printer.GetPropertyValue("Name");
                            // Returns the first printer whose settings are valid.
                            // InvalidPrinterException skips to the next one, and a
                            // ManagementException, such as WMI being unavailable, goes to the
                            // fallback below.
                            if (ps.IsValid) { return ps; }
                        }
                        catch (InvalidPrinterException)
                        {
                        }
                    }
                }
            }
            catch (ManagementException)
            { }
            try
            {
                PrinterSettings ps = new PrinterSettings();
                // Fallback by the writer's standard name. Null is returned if no XPS printer can
                // be found either way.
                ps.PrinterName = "Microsoft XPS Document Writer";
                if (ps.IsValid) { return ps; }
            }
            catch (InvalidPrinterException)
            {
            }
            return null;
        }

        public static Duplex? getPrintingDuplex()
        {
            int value = getPrintingDuplexValue();
            // The case values match the numeric values of System.Drawing.Printing.Duplex. Null
            // means the duplex setting should be left as it is, which includes the 0 returned for
            // a missing or unparseable entry.
            switch (value)
            {
                case -1:
                    return Duplex.Default;
                case 1:
                    return Duplex.Simplex;
                case 2:
                    return Duplex.Vertical;
                case 3:
                    return Duplex.Horizontal;
                default:
                    return null;
            }
        }

        private static int getPrintingDuplexValue()
        {
            string settings = IniSettings.GetIniValue<string>(IniSettings.Settings.Printer_Duplex_Settings, null, null);
            // A missing or non-numeric INI value maps to 0, which getPrintingDuplex turns into
            // null.
            if (string.IsNullOrEmpty(settings)) return 0;

            int value = 0;
            if (!int.TryParse(settings, out value)) return 0;
            return value;
        }

        public static int getPrintingPagesPerSheet()
        {
            string settings = IniSettings.GetIniValue<string>(IniSettings.Settings.Printer_Pages_Per_Sheet, null, null);
            if (string.IsNullOrEmpty(settings)) return 1;

            int value = 0;
            if (!int.TryParse(settings, out value)) return 1;
            // Only 1, 2 or 4 pages per sheet are allowed. Any other value, such as 3, falls back
            // to 1.
            if (value != 1 && value != 2 && value != 4) return 1;
            return value;
        }

        public static int getPrintingCopiesPerSheet()
        {
            string settings = IniSettings.GetIniValue<string>(IniSettings.Settings.Printer_Copies_Per_Sheet, null, null);
            if (string.IsNullOrEmpty(settings)) return 1;

            int value = 0;
            if (!int.TryParse(settings, out value)) return 1;
            // Only 1 or 2 copies per sheet are allowed. Anything else, or a missing or unparseable
            // entry, gives 1.
            if (value != 1 && value != 2) return 1;
            return value;
        }

        public RecallReport[] getRecallAppts(DateTime? sdate, DateTime? edate, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // Returns a list of audit wrappers, one per query, instead of a single wrapper.
            return this.Data.getRecallAppts(sdate, edate, out alAddWrapList);
        }

        public Patient[] getRecallPatsLastExam(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passes true as the third argument, which callers of this method cannot change.
            return this.Data.getRecallPatsLastExam(d1, d2, true, out alAddWrap);
        }

        public PatRecall[] getRecalls(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.Data.getRecalls(acctid, out alAddWrap);
        }

        /// <summary>Every patient's recalls.</summary>
        public PatRecall[] getRecalls()
        {
            return this.Data.getRecalls();
        }
    }
}
