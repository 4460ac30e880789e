/*
 * Imports one patient's parsed source data, held as a list of DataWrapper items, into the patient
 * database, and records on each item whether it was Imported, a duplicate (IsDuplicate) or failed
 * with an error. Task.import drives a batch: it clones every PatientDataImport, resets the status
 * of each clone's items, then calls import on each clone in turn. import clears the per-run
 * caches, runs import2, and then recomputes the selected, imported, duplicate and error counts
 * from the item flags. import2 first resolves the destination through matchtoExistingPatient,
 * either an existing account or a new Patient, then saves demographics, and then brings in race,
 * ethnicity, language, procedures, problems, medications, interventions, devices, insurance and
 * dated MedComp fields. Stored records of each kind are fetched lazily, once per run, into sorted
 * lists that also receive each new save, so later items are checked against both; MedComp edits
 * collect in mcDwColl and are all saved at the end.
 */
using System;

using System.Collections;
using System.Collections.Generic;


using System.Data;
using System.Drawing;

using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using normeto.libs;
using normeto.opti.utilities;
namespace normeto.libs.CQM
{
    public class PatientDataImport
    {
        private static readonly object lastIdLockObj = new object();
        /// <summary>
        /// Starts at -1 because getNextId increments before it returns, so the first id handed out
        /// is 0. The field is static, so ids keep increasing across every instance for the life of
        /// the process.
        /// </summary>
        private static long lastId = -1;

        /// <summary>
        /// Cached comparer, built on the first call to CompareId and reused after that; the
        /// NonSerialized attribute keeps it out of serialization.
        /// </summary>
        [NonSerialized]
        private static IComparer<PatientDataImport> IdComparer = null;

        /// <summary>
        /// Cached comparer, built on the first call to CompareDestPatientAcctid and reused by all
        /// later callers.
        /// </summary>
        [NonSerialized]
        private static IComparer<PatientDataImport> DestPatientAcctidComparer = null;

        /// <summary>
        /// The file constructor sets this from getNextId. The parameterless constructor leaves it
        /// null until clone copies a value in. ComparerClasses.CompareId sorts a null id before any
        /// number.
        /// </summary>
        private long? id;

        private bool selected;
        /// <summary>
        /// Fixed once the instance is built. FilePath and FileName turn a missing file, or a
        /// missing path or name on it, into an empty string.
        /// </summary>
        private normeto.opti.utilities.RennoZa.File sourceFile;

        /// <summary>
        /// Filled by matchtoExistingPatient as "Last, First" from the name items. The
        /// SourcePatientName getter turns null into an empty string.
        /// </summary>
        private String sourcePatientName;
        private string sourcePatientGenderCode;
        private DateTime? sourcePatientDateOfBirth;

        /// <summary>
        /// When true, matchtoExistingPatient clears any destination and returns false, so import2
        /// always builds and creates a new Patient.
        /// </summary>
        private bool createNewPatient;
        /// <summary>
        /// When true, only the exact lookup on name, gender and birth date is tried; the
        /// patientSelectNameMisspellMatchingAcctid fallback is skipped.
        /// </summary>
        private bool onlyMatchOnExactMatchingPatients;
        /// <summary>
        /// When true and destPatientAcctid is already positive, matchtoExistingPatient keeps that
        /// account and does no search at all.
        /// </summary>
        private bool onlyMatchWithSelectedPatient;
        /// <summary>
        /// Null means there is no destination, so import2 creates a new patient. A value is either
        /// set by the caller or filled by a successful match, and after a successful save it is set
        /// to the saved account's id.
        /// </summary>
        private int? destPatientAcctid;
        private Patient destPatient;

        /// <summary>
        /// Working patient record for the current run: either loaded fresh for the destination
        /// account or newly built. resetImportTempValues clears it before each run.
        /// </summary>
        private Patient patient;

        /// <summary>
        /// True when import2 is creating the patient. While it is true, every fetch of stored
        /// records is skipped, because a new account has nothing to duplicate.
        /// </summary>
        private bool newPatient;

        /// <summary>
        /// Collects the MedComp records touched during one run, so items that share a date reuse
        /// one record and every changed record is saved once at the end of import2.
        /// </summary>
        private MedComp_DataWrap_Collection mcDwColl;

        /// <summary>
        /// Lazy-load flag. importProcedures fetches the patient's stored procedures at most once
        /// per run, and after that it adds each newly saved procedure to both lists below.
        /// </summary>
        private bool pulledAllEhrFileProcedures;
        private List<procedureWrapper> procedureWrapList;
        /// <summary>
        /// Sorted with procedureWrapper.CompareEffectiveStartDateAndCode, so all stored procedures
        /// with the same start date and code can be found in one search before Equals2 confirms a
        /// duplicate.
        /// </summary>
        private List<procedureWrapper> procedureWrapStartDateAndCodeSortedList;

        /// <summary>
        /// Lazy-load flag for the stored devices. It is set by import2 or by importProcedures,
        /// whichever needs the devices first, and the two sorted copies below are then kept up to
        /// date as devices are saved.
        /// </summary>
        private bool pulledAllEhrFileDevices;
        private List<deviceWrapper> deviceWrapList;
        /// <summary>
        /// Sorted by applied date and code to find duplicate candidates. deviceWrapFidSortedList
        /// holds the same devices sorted by fid, which is how a stored procedure's deviceFid is
        /// turned back into its device.
        /// </summary>
        private List<deviceWrapper> deviceWrapAppliedDateAndCodeSortedList;
        private List<deviceWrapper> deviceWrapFidSortedList;

        /// <summary>
        /// Set only when createPatient returns an account id of 1 or more. clone resets it to
        /// false.
        /// </summary>
        private bool createdNewPatient;
        /// <summary>
        /// These four counts are not kept up to date as items are processed. import sets them all
        /// at once through DataWrapper.getImportStatusFromList, based on the item flags.
        /// </summary>
        private long itemsSelectedCount;
        private long itemsImportedCount;
        private long itemsDuplicateCount;
        private long itemsErrorCount;
        /// <summary>
        /// The parsed items for this patient. Each item has a dataType plus Selected, Imported and
        /// IsDuplicate flags and its own error tracker. A clone shares this same list object with
        /// its source.
        /// </summary>
        private List<DataWrapper> dataWrapList;
        /// <summary>
        /// Null until the first error. NORMETOErrorTracker.addStr receives it by ref and fills it
        /// in on first use.
        /// </summary>
        private NORMETOErrorTracker errorTracker;

        /// <summary>
        /// Interlocked.Increment makes concurrent callers on different threads still receive
        /// distinct ids.
        /// </summary>
        public static long getNextId()
        {
            return Interlocked.Increment(ref lastId);
        }

        public long? Id { get { return id; } set { id = value; } }
        public bool Selected { get { return selected; } set { selected = value; } }
        public normeto.opti.utilities.RennoZa.File SourceFile { get { return sourceFile; } }
        /// <summary>
        /// Never returns null, so callers can display or concatenate the result without a null
        /// check.
        /// </summary>
        public string FilePath
        {
            get
            {
                if(SourceFile == null || SourceFile.path == null) return string.Empty;
                else return SourceFile.path;
            }
        }
        public String FileName
        {
            get
            {
                if(SourceFile == null || SourceFile.name == null) return string.Empty;
                else return SourceFile.name;
            }
        }
        /// <summary>
        /// The getter returns an empty string instead of null, while the setter stores whatever it
        /// is given, null included.
        /// </summary>
        public String SourcePatientName { get { if(sourcePatientName == null) return String.Empty; else return sourcePatientName; } set { sourcePatientName = value; } }
        public string SourcePatientGenderCode { get { return sourcePatientGenderCode; } set { sourcePatientGenderCode = value; } }
        /// <summary>
        /// Maps only the exact strings "M" and "F". The comparison is case-sensitive, so "m",
        /// "Male" or any other value shows as Unknown.
        /// </summary>
        public string SourcePatientGenderStr
        {
            get
            {
                if(string.IsNullOrEmpty(sourcePatientGenderCode)) return "Unknown";
                else if(sourcePatientGenderCode.Equals("M")) return "Male";
                else if(sourcePatientGenderCode.Equals("F")) return "Female";
                else return "Unknown";
            }
        }
        public DateTime? SourcePatientDateOfBirth { get { return sourcePatientDateOfBirth; } set { sourcePatientDateOfBirth = value; } }
        /// <summary>
        /// The time part is dropped. In a .NET custom format the "/" is the current culture's date
        /// separator, so the separator shown may vary by culture.
        /// </summary>
        public String SourcePatientDateOfBirthStr
        { 
            get 
            {
                if(!sourcePatientDateOfBirth.HasValue) return "Unknown";
                else return sourcePatientDateOfBirth.Value.ToString("yyyy/MM/dd"); 
            } 
        }

        public bool CreateNewPatient { get { return createNewPatient; } set { createNewPatient = value; } }
        public bool OnlyMatchOnExactMatchingPatients { get { return onlyMatchOnExactMatchingPatients; } set { onlyMatchOnExactMatchingPatients = value; } }
        public bool OnlyMatchWithSelectedPatient { get { return onlyMatchWithSelectedPatient; } set { onlyMatchWithSelectedPatient = value; } }
        public int? DestPatientAcctid { get { return destPatientAcctid; } set { destPatientAcctid = value; } }
        public Patient DestPatient { get { return destPatient; } set { destPatient = value; } }
        /// <summary>
        /// Builds "name (acctid)". For example, name N and acctid 1234 give "N (1234)". Either part
        /// is left out when it is missing, so the result can be an empty string. The audit wrapper
        /// returned by the name lookup is not used here.
        /// </summary>
        public String DestinationPatientNameAndAcctid
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                string patientNameStr = getDestPatientName(out alAddWrap);

                if(patientNameStr != null) sb.Append(patientNameStr);

                if(DestPatientAcctid.HasValue) sb.Append(" (").Append(DestPatientAcctid.Value).Append(")");

                return sb.ToString();
            }
        }
        /// <summary>
        /// A missing destination gives an empty string. A stored blank, or any character other than
        /// 'M' or 'F', gives Unknown.
        /// </summary>
        public string DestinationPatientGenderStr
        {
            get
            {
                if(destPatient == null) return string.Empty;
                else if(destPatient.patient_sex.Equals(' ')) return "Unknown";
                else if(destPatient.patient_sex.Equals('M')) return "Male";
                else if(destPatient.patient_sex.Equals('F')) return "Female";
                else return "Unknown";
            }
        }
        /// <summary>
        /// Like SourcePatientDateOfBirthStr, but based on the destination patient's stored
        /// birthday. A missing destination gives an empty string rather than Unknown.
        /// </summary>
        public String DestinationPatientDateOfBirthStr
        {
            get
            {
                if(destPatient == null) return string.Empty;
                else if(!destPatient.birthday.HasValue) return "Unknown";
                else return destPatient.birthday.Value.ToString("yyyy/MM/dd");
            }
        }
        /// <summary>
        /// Counted live from dataWrapList, unlike the four Items*Count properties below, which
        /// change only when import finishes.
        /// </summary>
        public long ItemsCount { get { return ValneVo.getCount(dataWrapList); } }
        public bool CreatedNewPatient { get { return createdNewPatient; } set { createdNewPatient = value; } }
        public long ItemsSelectedCount { get { return itemsSelectedCount; } }
        public long ItemsImportedCount { get { return itemsImportedCount; } }
        public long ItemsDuplicateCount { get { return itemsDuplicateCount; } }
        public long ItemsErrorCount { get { return itemsErrorCount; } }
        public List<DataWrapper> DataWrapList { get { return dataWrapList; } set { dataWrapList = value; } }
        public NORMETOErrorTracker ErrorTracker { get { return errorTracker; } }

        /// <summary>
        /// Leaves id null. clone uses this constructor and then copies the fields in itself.
        /// </summary>
        public PatientDataImport() { }

        /// <summary>
        /// Every file-based instance takes a fresh id from getNextId, so instances can be sorted
        /// and looked up by id, and getDataTableForList can use the id as its primary key.
        /// </summary>
        public PatientDataImport(normeto.opti.utilities.RennoZa.File sourceFile)
        {
            id = getNextId();
            this.sourceFile = sourceFile;
            sourcePatientName = null;
            createdNewPatient = false;
            itemsImportedCount = 0;
            itemsDuplicateCount = 0;
        }

        /// <summary>
        /// Returns null, not an empty string, when no destination is set. alAddWrap is always
        /// assigned because it is an out parameter.
        /// </summary>
        public string getDestPatientName(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if(destPatient == null) return null;
            return destPatient.getName(out alAddWrap);
        }

        /// <summary>
        /// Sets the acctid and the cached Patient together, so the two always describe the same
        /// record.
        /// </summary>
        public void setDestinationPatient(int acctid, Patient patient)
        {
            destPatientAcctid = acctid;
            destPatient = patient;
        }

        /// <summary>
        /// A null or empty list does nothing.
        /// </summary>
        public static void setSelected(List<PatientDataImport> list, bool value)
        {
            if(!ValneVo.NotNullOrEmpty(list)) return;

            foreach(PatientDataImport pdi in list) pdi.Selected = value;
        }

        /// <summary>
        /// Clears the per-run caches so a repeated import call starts with no working patient, no
        /// MedComp collection and no cached procedures.
        /// </summary>
        private void resetImportTempValues()
        {
            patient = null;
            newPatient = false;
            mcDwColl = null;
            pulledAllEhrFileProcedures = false;
            procedureWrapList = null;
            procedureWrapStartDateAndCodeSortedList = null;
        }

        /// <summary>
        /// Clears every item's status flags through DataWrapper; Task.import calls this on each
        /// clone before importing.
        /// </summary>
        public void resetImportStatus()
        {
            DataWrapper.resetImportStatusForList(dataWrapList);
        }

        /// <summary>
        /// Makes a copy for a new run. Settings, source data and destination are copied, while the
        /// created flag and the imported, duplicate and error counts start at zero. dataWrapList is
        /// the same list object, so status written on items during the clone's import is also
        /// visible through the original. itemsSelectedCount is copied, and errorTracker is not, so
        /// the clone starts with no errors.
        /// </summary>
        public PatientDataImport clone()
        {
            PatientDataImport clone = new PatientDataImport();

            clone.id = id;
            clone.selected = selected;
            clone.sourceFile = sourceFile;

            clone.sourcePatientName = sourcePatientName;
            clone.sourcePatientGenderCode = sourcePatientGenderCode;
            clone.sourcePatientDateOfBirth = sourcePatientDateOfBirth;

            clone.createNewPatient = createNewPatient;
            clone.onlyMatchOnExactMatchingPatients = onlyMatchOnExactMatchingPatients;
            clone.onlyMatchWithSelectedPatient = onlyMatchWithSelectedPatient;
            clone.destPatientAcctid = destPatientAcctid;
            clone.destPatient = destPatient;

            clone.createdNewPatient = false;
            clone.itemsSelectedCount = itemsSelectedCount;
            clone.itemsImportedCount = 0;
            clone.itemsDuplicateCount = 0;
            clone.itemsErrorCount = 0;
            clone.dataWrapList = dataWrapList;

            return clone;
        }

        /// <summary>
        /// Tries to link the source data to an existing account and returns true when
        /// destPatientAcctid and destPatient now point to one. Along the way it fills the Source*
        /// display fields from the items. It may also rewrite the first or last name item to the
        /// spelling stored on the matched patient, which import2 later copies onto the patient.
        /// </summary>
        public bool matchtoExistingPatient()
        {
            // Forcing a new patient, or having no items at all, wipes any earlier destination, so
            // import2 takes the create path.
            if(createNewPatient || !ValneVo.NotNullOrEmpty(dataWrapList))
            {
                destPatientAcctid = null;
                destPatient = null;
                return false;
            }

            // A positive account chosen by the caller is kept as it is. This return happens before
            // the Source* display fields are filled from the items.
            if(destPatientAcctid != null && destPatientAcctid > 0 && onlyMatchWithSelectedPatient) return true;

            #region Get dataWraps

            DataWrapper searchDw = null;
            DataWrapper dw = null;

            StringBuilder patientNameSb = new StringBuilder();
            DataWrapper lastNameDw = null;
            string lastName = null;
            DataWrapper firstNameDw = null;
            string firstName = null;
            string gender = null;
            DateTime? birthday = null;
            string address = null;

            #region Get Patient Name from dataWraps

            // A new search key is built for each lookup. CompareDataType compares only dataType,
            // so the lookup returns the one item that SearchList_GetFirstMatching finds for that
            // type, and other items of the same type are not considered here.
            searchDw = new DataWrapper_ValvaRel();
            searchDw.dataType = EnumTypes_CQM.DataType.LastName;

            // lastNameDw is kept so that, after a match, a better-attested stored spelling can be
            // written back into this same item.
            dw = lastNameDw = ValneVo.SearchList_GetFirstMatching(searchDw, dataWrapList, DataWrapper.CompareDataType());

            // Only a non-empty string is accepted, so an item whose data is some other type is
            // treated as if it were missing.
            if(dw != null && dw.data != null && dw.data is String && !string.Equals((string)dw.data, String.Empty))
            {
                lastName = (string)dw.data;
                patientNameSb.Append((string)dw.data);
            }


            searchDw = new DataWrapper_ValvaRel();
            searchDw.dataType = EnumTypes_CQM.DataType.FirstName;

            dw = firstNameDw = ValneVo.SearchList_GetFirstMatching(searchDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.data != null && dw.data is String && !string.Equals((string)dw.data, String.Empty))
            {
                firstName = (string)dw.data;
                // Builds "Last, First". With only one of the two names present, the result is that
                // name alone, with no comma.
                if(patientNameSb.Length > 0) patientNameSb.Append(", ");
                patientNameSb.Append((string)dw.data);
            }


            // SourcePatientName is overwritten only when at least one name part was found, so an
            // item list without names leaves any earlier value in place.
            if(patientNameSb.Length > 0) SourcePatientName = patientNameSb.ToString();

            #endregion
            #region Get Patient Gender from dataWraps

            searchDw = new DataWrapper_ValvaRel();
            searchDw.dataType = EnumTypes_CQM.DataType.Gender;

            dw = ValneVo.SearchList_GetFirstMatching(searchDw, dataWrapList, DataWrapper.CompareDataType());

            // The gender code is stored exactly as found. SourcePatientGenderStr recognizes only
            // "M" and "F", but the lookup below receives whatever string the item holds.
            if(dw != null && dw.data != null && dw.data is String && !string.Equals((string)dw.data, String.Empty))
            {
                gender = (string)dw.data;
                SourcePatientGenderCode = (string)dw.data;
            }

            #endregion
            #region Get Patient DateOfBirth from dataWraps

            searchDw = new DataWrapper_ValvaRel();
            searchDw.dataType = EnumTypes_CQM.DataType.BirthDateTime;

            dw = ValneVo.SearchList_GetFirstMatching(searchDw, dataWrapList, DataWrapper.CompareDataType());

            // The birth date must already be a DateTime in the item; string values are not parsed,
            // so they count as missing.
            if(dw != null && dw.data != null && dw.data is DateTime)
            {
                birthday = (DateTime)dw.data;
                SourcePatientDateOfBirth = (DateTime)dw.data;
            }

            #endregion
            #region Get Patient Address from dataWraps

            searchDw = new DataWrapper_ValvaRel();
            searchDw.dataType = EnumTypes_CQM.DataType.StreetAddress;

            dw = ValneVo.SearchList_GetFirstMatching(searchDw, dataWrapList, DataWrapper.CompareDataType());

            // The address is read only to pass to the patientSelectNameMisspellMatchingAcctid
            // fallback below.
            if(dw != null && dw.data != null && dw.data is String && !string.Equals((string)dw.data, String.Empty))
                address = (string)dw.data;

            #endregion
            #endregion

            int? matchingAcctid = null;

            // First name, last name, gender and birth date are all required. If any one is
            // missing, this returns false without clearing a destination that was set earlier.
            if(string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) || string.IsNullOrEmpty(gender) || !birthday.HasValue) return false;

            List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;

            // Exact lookup first. On success, matchingAcctid holds the account found.
            bool matchSuccess = NORMETOAdmin.Admin.patientSelectMatchingAcctid(firstName, lastName, null, gender, birthday, out matchingAcctid, out alAddWrapList);

            // The fallback takes the address in place of gender. It runs only when the exact
            // lookup failed and exact matching is not required.
            if(!onlyMatchOnExactMatchingPatients && !matchSuccess)
                matchSuccess = NORMETOAdmin.Admin.patientSelectNameMisspellMatchingAcctid(firstName, lastName, birthday, address, out matchingAcctid, out alAddWrapList);

            Patient pt = null;
            // Loads the matched patient's stored name, gender and birth date. If this load fails,
            // the whole match counts as failed and no destination is set.
            if(matchSuccess) matchSuccess = NORMETOAdmin.Admin.patientSelectNameGenderDateOfBirth(out pt, matchingAcctid.Value, out alAddWrapList);

            if(matchSuccess)
            {
                LocalSQLCommander lsc = null;

                // When the stored last name differs from the source spelling, one of the two is
                // chosen using the counts that LocalSQLCommander.SelectCountFromFirstAndLastName
                // returns for each value.
                if(!string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(pt.patient_last_name) && !string.Equals(lastName, pt.patient_last_name))
                {
                    StringBuilder wherePart = new StringBuilder();
                    // Single quotes are doubled so that a name such as O'Neil becomes where value
                    // = 'O''Neil' and remains a valid SQL string literal.
                    wherePart.Append("where value = '").Append(lastName.Replace("'", "''")).Append("'");

                    lsc = new LocalSQLCommander();

                    long lastNameCount = lsc.SelectCountFromFirstAndLastName(wherePart.ToString());

                    wherePart = new StringBuilder();
                    wherePart.Append("where value = '").Append(pt.patient_last_name.Replace("'", "''")).Append("'");

                    long pt_last_nameCount = lsc.SelectCountFromFirstAndLastName(wherePart.ToString());


                    // The stored spelling wins if its count is higher, or if both counts are
                    // equal, at least 1, and the stored spelling is longer. For example, counts of
                    // 3 for the source and 5 for the stored name choose the stored one; 4 and 4
                    // with "Smyth" against "Smythe" choose "Smythe"; 0 and 0 keep the source
                    // spelling.
                    if(pt_last_nameCount > lastNameCount ||
                        ((lastNameCount >= 1 && pt_last_nameCount >= 1 && lastNameCount == pt_last_nameCount) && pt.patient_last_name.Length > lastName.Length))
                    {
                        lastName = pt.patient_last_name;

                        // The chosen spelling is written back into the source item, so import2
                        // copies this spelling onto the patient record and does not record a name
                        // change.
                        lastNameDw.data = pt.patient_last_name;
                    }
                }

                // Same choice for the first name, using the same counts and the same tie rule as
                // for the last name above.
                if(!string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(pt.patient_first_name) && !string.Equals(firstName, pt.patient_first_name))
                {
                    StringBuilder wherePart = new StringBuilder();
                    wherePart.Append("where value = '").Append(firstName.Replace("'", "''")).Append("'");

                    lsc = new LocalSQLCommander();

                    long firstNameCount = lsc.SelectCountFromFirstAndLastName(wherePart.ToString());

                    wherePart = new StringBuilder();
                    wherePart.Append("where value = '").Append(pt.patient_first_name.Replace("'", "''")).Append("'");

                    long pt_first_nameCount = lsc.SelectCountFromFirstAndLastName(wherePart.ToString());


                    if(pt_first_nameCount > firstNameCount ||
                        ((firstNameCount >= 1 && pt_first_nameCount >= 1 && firstNameCount == pt_first_nameCount) && pt.patient_first_name.Length > firstName.Length))
                    {
                        firstName = pt.patient_first_name;

                        firstNameDw.data = pt.patient_first_name;
                    }
                }

                // Only a fully successful match sets the destination. Any failure leaves the
                // previous destination, if there was one, as it was.
                setDestinationPatient(matchingAcctid.Value, pt);
            }

            return matchSuccess;
        }

        /// <summary>
        /// Entry point for one patient. It clears the per-run caches, runs import2, then recomputes
        /// the four counts. The outcome of each item stays on its DataWrapper; failures are also
        /// added to errorTracker and to procWrap.errorTracker.
        /// </summary>
        public void import(DataContainer dataCont, ProgressTracker progressTracker, Task.TaskData procWrap)
        {
            resetImportTempValues();

            import2(dataCont, progressTracker, procWrap);

            // This runs even when import2 returned early, so the counts always reflect the current
            // item flags.
            DataWrapper.getImportStatusFromList(dataWrapList, out itemsSelectedCount, out itemsImportedCount,
                out itemsErrorCount, out itemsDuplicateCount);
        }


        /// <summary>
        /// Works in a fixed order. It resolves the destination, applies the demographics and
        /// creates or updates the patient; if that did not fail, it imports race, ethnicity,
        /// language, procedures and encounters, problems, medications, MedComp fields,
        /// interventions, devices, provider communications, tobacco use and insurance, then saves
        /// the patient's insurance and every changed MedComp. Only the demographic, race, ethnicity
        /// and language blocks check an item's Selected flag.
        /// </summary>
        private void import2(DataContainer dataCont, ProgressTracker progressTracker, Task.TaskData procWrap)
        {
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
            StringBuilder sb = null;

            // Runs on every import. After it returns, destPatientAcctid is either the matched
            // account, a value set earlier, or null, and null here means a new patient will be
            // created.
            matchtoExistingPatient();


            if(destPatientAcctid != null)
            {
                // The destination account is loaded fresh; the Patient object from matching is not
                // reused, so all edits below go onto this copy.
                patient = normeto.libs.NORMETOAdmin.Admin.getPatient(destPatientAcctid.Value, out alAddWrap);

                // An account id that no longer resolves stops the whole import for this patient,
                // leaving the item flags as they were and the error in the trackers.
                if(patient == null)
                {
                    sb = new StringBuilder();
                    sb.Append("Patient with acctid(").Append(destPatientAcctid.Value).Append(") does not exist");

                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                    sb.Append(", skipping this patient import");

                    if(procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                    if(progressTracker != null) progressTracker.addLog(sb.ToString());

                    return;
                }
            }
            else
            {
                // Without a destination, a new empty Patient is used, so every valid selected
                // demographic item differs from its empty field and gets marked Imported.
                newPatient = true;
                patient = new Patient();
            }


            // Set by any demographic change. For an existing patient it decides below whether
            // updatePatient is called at all.
            bool modified = false;

            // Reused as a search key; only its dataType changes between lookups.
            DataWrapper tmpDw = new DataWrapper();

            DataWrapper dw = null;
            List<DataWrapper> matchingDataWrapList = null;
            string dwValue = null;
            char dwValueChar;
            DateTime dwValueDateTime;

            // Collects every demographic item marked Imported, so that if saving the patient fails
            // they can be un-marked and given the error message.
            List<DataWrapper> matchingImportedDataWrapList = null;

            SelectableItem si = null;


            #region Patient names

            // First Name
            tmpDw.dataType = EnumTypes_CQM.DataType.FirstName;
            // Each demographic field follows one pattern: take the first item of that type,
            // require it to be selected with non-empty string data, copy it onto the patient only
            // when it differs and mark it Imported, otherwise mark it IsDuplicate.
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());
            
            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;

                // The comparison is case-sensitive, so "ann" against a stored "Ann" counts as a
                // change and overwrites the stored value.
                if(!string.Equals(patient.patient_first_name, dwValue))
                {
                    patient.patient_first_name = (string)dw.data;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }



            // Last Name
            tmpDw.dataType = EnumTypes_CQM.DataType.LastName;
            // Last name follows the same pattern. After a match, this item may already hold the
            // stored spelling written back by matchtoExistingPatient.
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;

                if(!string.Equals(patient.patient_last_name, dwValue))
                {
                    patient.patient_last_name = (string)dw.data;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }



            #endregion
            #region Patient demographics

            // Gender
            tmpDw.dataType = EnumTypes_CQM.DataType.Gender;
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                // Only the first character is used, so "Male" and "M" both give 'M'. A character
                // other than 'M' or 'F' gets an item error and is not stored.
                dwValueChar = ((string)dw.data)[0];

                // The static object.Equals boxes both chars, so two equal characters compare
                // equal. An invalid character equal to the stored one is marked a duplicate rather
                // than reported as an error.
                if(!Equals(patient.patient_sex, dwValueChar))
                {
                    if(dwValueChar.Equals('M') || dwValueChar.Equals('F'))
                    {
                        patient.patient_sex = dwValueChar;

                        dw.Imported = true;
                        modified = true;

                        ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                    }
                    else NORMETOErrorTracker.addStr(ref dw.errorTracker, "Invalid patient gender code", true);
                }
                else dw.IsDuplicate = true;
            }



            // DoB and Time
            tmpDw.dataType = EnumTypes_CQM.DataType.BirthDateTime;
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.Selected && dw.data != null && dw.data is DateTime)
            {
                // One source DateTime is split into two patient fields: birthday gets only the
                // date, at midnight, and birthTime gets only the time of day.
                dwValueDateTime = (DateTime)dw.data;

                // Date
                DateTime dwDate_AtZero = new DateTime(dwValueDateTime.Year, dwValueDateTime.Month, dwValueDateTime.Day, 0, 0, 0, 0);
                DateTime? patientBirthday_AtZero = null;
                if(patient.birthday.HasValue)
                    patientBirthday_AtZero = new DateTime(patient.birthday.Value.Year, patient.birthday.Value.Month, patient.birthday.Value.Day, 0, 0, 0, 0);

                // Only the date parts are compared, so a stored birthday that carries a time of
                // day still matches a source value from the same calendar day.
                if(!patientBirthday_AtZero.HasValue || !Equals(patientBirthday_AtZero, dwDate_AtZero))
                {
                    patient.birthday = dwDate_AtZero;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;



                // Time
                DateTime dwTime_At2000 = new DateTime(2000, 1, 1, dwValueDateTime.Hour, dwValueDateTime.Minute, dwValueDateTime.Second, 0);
                // The time is placed on a fixed day so that only hour, minute and second are
                // compared; milliseconds are dropped. For example, a source time of 14:30:15.250
                // gives a birthTime of 14:30:15. A source value at midnight still writes 00:00:00
                // when no birthTime is stored.
                DateTime? patientBirthTime_At2000 = null;
                if(patient.birthTime.HasValue)
                    patientBirthTime_At2000 = new DateTime(2000, 1, 1, patient.birthTime.Value.Hour, patient.birthTime.Value.Minute, patient.birthTime.Value.Second, 0);

                // The date check and the time check both set flags on the same item, so after this
                // block the item can be IsDuplicate from one check and Imported from the other.
                if(!patientBirthTime_At2000.HasValue || !Equals(patientBirthTime_At2000, dwTime_At2000))
                {
                    patient.birthTime = dwTime_At2000;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }



            // Address
            tmpDw.dataType = EnumTypes_CQM.DataType.StreetAddress;
            // All street-address items are collected, because the address lines are joined into
            // one patient field instead of taking only the first.
            matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());


            StringBuilder addressSb = new StringBuilder();

            if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
            {
                // Walks the list backwards so that RemoveAt does not shift items not yet visited.
                // Items that are unselected, not a string, or empty are removed from
                // matchingDataWrapList.
                int i = matchingDataWrapList.Count - 1;
                while(i >= 0)
                {
                    DataWrapper aDw = matchingDataWrapList[i];
                    if(!aDw.Selected || aDw.data == null || !(aDw.data is string) || string.IsNullOrEmpty((string)aDw.data))
                        matchingDataWrapList.RemoveAt(i);

                    i--;
                }

                addressSb = new StringBuilder();

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    String singleAddress = null;
                    // Joins the remaining lines with ", ". For example, "12 Main St" and "Apt 4"
                    // become "12 Main St, Apt 4", and that whole text goes into patient_address1.
                    foreach(DataWrapper aDw in matchingDataWrapList)
                    {
                        singleAddress = (string)aDw.data;

                        if(addressSb.Length > 0) addressSb.Append(", ");

                        addressSb.Append(singleAddress);
                    }
                }
            }

            

            if(addressSb.Length > 0)
            {
                // If the joined text differs from the stored address, every contributing line is
                // marked Imported; if it is equal, every line is marked a duplicate.
                if(!String.Equals(patient.patient_address1, addressSb.ToString()))
                {
                    patient.patient_address1 = addressSb.ToString();

                    if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                    {
                        foreach(DataWrapper aDw in matchingDataWrapList)
                        {
                            aDw.Imported = true;
                            modified = true;

                            ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, aDw, DataWrapper.CompareDataTypeAndId());
                        }
                    }
                }
                else
                {
                    if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                    {
                        foreach(DataWrapper aDw in matchingDataWrapList)
                        {
                            aDw.IsDuplicate = true;
                        }
                    }
                }
            }


            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;
            }


            // City, state and zip code each follow the same compare-and-copy pattern as the names,
            // and each uses the first item of its type.
            tmpDw.dataType = EnumTypes_CQM.DataType.City;
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;

                if(!string.Equals(patient.patient_city, dwValue))
                {
                    patient.patient_city = dwValue;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }


            tmpDw.dataType = EnumTypes_CQM.DataType.State;
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;

                if(!string.Equals(patient.patient_state, dwValue))
                {
                    patient.patient_state = dwValue;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }


            tmpDw.dataType = EnumTypes_CQM.DataType.ZipCode;
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;

                if(!string.Equals(patient.patient_zip, dwValue))
                {
                    patient.patient_zip = dwValue;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }


            tmpDw.dataType = EnumTypes_CQM.DataType.Country;
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;


                // An existing patient with no stored country is treated as "US", so a source value
                // of "US" counts as a duplicate instead of a change. For a new patient the stored
                // country is null, so any source value counts as a change.
                string patientCountryStr = patient.country == null && !this.newPatient ? "US" : patient.country;

                if(!string.Equals(patientCountryStr, dwValue))
                {
                    patient.country = dwValue;
                    // The country is written both to the property and into the patient's xml under
                    // the key "country".
                    patient.xml = CNIcomponent.updateXML(patient.xml, "country", dwValue);

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }

            #endregion
            #region Patient contact info

            // Home Phone
            tmpDw.dataType = EnumTypes_CQM.DataType.HomePhone;
            // The home phone is normalized before the comparison. Every "+1" is removed from the
            // source text, and both the source and the stored numbers are passed through
            // NORMETOString.getNumericStr. The normalized form, not the original text, is what
            // gets stored.
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());
            
            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;
                dwValue = dwValue.Replace("+1", string.Empty);
                dwValue = NORMETOString.getNumericStr(dwValue);

                string patientPhone = NORMETOString.getNumericStr(patient.patient_home_phone);

                if(!string.Equals(patientPhone, dwValue))
                {
                    patient.patient_home_phone = dwValue;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }


            // Work Phone
            tmpDw.dataType = EnumTypes_CQM.DataType.WorkPhone;
            // The work phone follows the same normalization and comparison as the home phone.
            dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

            if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
            {
                dwValue = (string)dw.data;
                dwValue = dwValue.Replace("+1", string.Empty);
                dwValue = NORMETOString.getNumericStr(dwValue);

                string patientPhone = NORMETOString.getNumericStr(patient.patient_work_phone);

                if(!string.Equals(patientPhone, dwValue))
                {
                    patient.patient_work_phone = dwValue;

                    dw.Imported = true;
                    modified = true;

                    ValneVo.InsertIntoSortedList(ref matchingImportedDataWrapList, dw, DataWrapper.CompareDataTypeAndId());
                }
                else dw.IsDuplicate = true;
            }

            #endregion
            #region Create or update patient record

            bool patientCreateUpdateSuccess = false;
            bool patientCreateUpdateFail = false;

            string patientCreateUpdateErrMessage = null;

            int lastInsertId;

            // An existing patient is saved only if some demographic value changed, while a new
            // patient is always created, even when no demographic item applied.
            if(modified || newPatient)
            {
                if(newPatient)
                {
                    // For a new patient, the importing provider id is written into the xml under
                    // the key "u" when it is positive.
                    if(procWrap.ImportDocEmpid != null && procWrap.ImportDocEmpid > 0)
                        patient.xml = CNIcomponent.updateXML(patient.xml, "u", procWrap.ImportDocEmpid.Value.ToString());

                    // createPatient returns the new account id; any value below 1 is treated as a
                    // failure.
                    lastInsertId = NORMETOAdmin.Admin.createPatient(patient, true);


                    if(lastInsertId < 1)
                    {
                        patientCreateUpdateFail = true;

                        sb = new StringBuilder();
                        sb.Append("Failed to create new patient");

                        patientCreateUpdateErrMessage = sb.ToString();

                        NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                        sb.Append(", skipping this patient import");

                        if(procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                        if(progressTracker != null) progressTracker.addLog(sb.ToString());
                    }
                    else
                    {
                        // The new id is stored on the patient, because every later section
                        // attaches records to patient.acctid.
                        patient.acctid = lastInsertId;
                        patientCreateUpdateSuccess = true;
                        createdNewPatient = true;
                    }
                }
                else
                {
                    // The stored record is loaded again and passed to updatePatient as the old
                    // version, next to the edited copy.
                    Patient oldPatient = NORMETOAdmin.Admin.getPatient(destPatientAcctid.Value, out alAddWrap);
                    if(oldPatient == null)
                    {
                        patientCreateUpdateFail = true;

                        sb = new StringBuilder();
                        sb.Append("Failed to retrieve existing patient");

                        patientCreateUpdateErrMessage = sb.ToString();

                        NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                        sb.Append(", skipping this patient import");

                        if(procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                        if(progressTracker != null) progressTracker.addLog(sb.ToString());
                    }

                    // The provider id is written only when the stored patient has no primary
                    // provider, that is, when getPrimaryDrEmpid returns a value below 1.
                    if(procWrap.ImportDocEmpid != null && procWrap.ImportDocEmpid > 0 && oldPatient.getPrimaryDrEmpid() < 1)
                        patient.xml = CNIcomponent.updateXML(patient.xml, "u", procWrap.ImportDocEmpid.Value.ToString());

                    bool sss = NORMETOAdmin.Admin.updatePatient(patient, oldPatient, true);


                    if(!sss)
                    {
                        patientCreateUpdateFail = true;

                        sb = new StringBuilder();
                        sb.Append("Failed to update existing patient");

                        patientCreateUpdateErrMessage = sb.ToString();

                        NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                        sb.Append(", skipping this patient import");

                        if(procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                        if(progressTracker != null) progressTracker.addLog(sb.ToString());
                    }
                    else patientCreateUpdateSuccess = true;
                }
            }

            #endregion

            // When the patient save fails, the demographic items lose their Imported mark and each
            // receives the error message. The clinical sections below are skipped for this
            // patient.
            if(patientCreateUpdateFail)
            {
                if(ValneVo.NotNullOrEmpty(matchingImportedDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel importedDw in matchingImportedDataWrapList)
                    {
                        importedDw.Imported = false;

                        NORMETOErrorTracker.addStr(ref importedDw.errorTracker, patientCreateUpdateErrMessage, true);
                    }
                }
            }
            else
            {
                // If an existing patient had no demographic changes, neither flag is set, and the
                // clinical sections below still run.
                if(patientCreateUpdateSuccess)
                {
                    // The destination is pointed at the saved record, so the display properties
                    // show the created or updated account.
                    destPatient = patient;
                    destPatientAcctid = patient.acctid;
                }

                #region Create Patient_DataWrap

                // Wraps the patient so the insurance section can record changes and the items
                // behind them. It is saved near the end only if something marked it Modified.
                Patient_DataWrap patientDw = new Patient_DataWrap(patient);

                // Always today. It serves as the end of the date range when reading the stored
                // race, ethnicity and language values.
                DateTime? dateRangeEnd = null;
                if(!dateRangeEnd.HasValue) dateRangeEnd = DateTime.Today;

                #endregion

                #region race and ethnicity
            
                // Race, ethnicity and language items that pass validation and are not already
                // stored are collected here, then written to the single MedComp chosen for today's
                // date.
                List<DataWrapper> dwListForAdd = null;
                tmpDw.dataType = EnumTypes_CQM.DataType.Race;
                dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());
                if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
                {
                    dwValue = (string)dw.data;

                    // A race code is accepted only if it appears in
                    // SelectableItem.getRaceCodeSortedList; otherwise the item gets an error and
                    // is skipped.
                    si = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SelectableItem(dwValue), SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());

                    if(si != null)
                    {
                        if(!newPatient)
                        {
                            // For an existing patient, this reads the stored codes of field -29 up
                            // to dateRangeEnd. Only the first FieldWrapper returned is examined.
                            List<FieldWrapper> raceMedComp_fwList = NORMETOAdmin.Admin.getMedCompValues(destPatientAcctid.Value, "mcs", null, dateRangeEnd, 0, null, new List<int>(new int[] { -29 }), "r", null, false, true, null, out alAddWrap);

                            if(ValneVo.NotNullOrEmpty(raceMedComp_fwList))
                            {
                                FieldWrapper raceMedComp_fw = raceMedComp_fwList[0];
                                List<Code> raceMedComp_CodeList = raceMedComp_fw.getCodeList();

                                // The code list is sorted in place so SearchList_GetFirstMatching
                                // can search it with the same comparer.
                                normeto.opti.utilities.ValneVo.Sort(ref raceMedComp_CodeList, Code.CompareCode());

                                Code raceMedComp_code = new Code(dwValue);
                                // A code that is already stored makes the item a duplicate;
                                // otherwise the item is queued. When there are no stored values,
                                // or the patient is new, the item is always queued.
                                if(normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(raceMedComp_code, raceMedComp_CodeList, Code.CompareCode()) == null)
                                    ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                                else dw.IsDuplicate = true;
                            }
                            else ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                        }
                        else ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                    }
                    else NORMETOErrorTracker.addStr(ref dw.errorTracker, "invalid patient race code", true);
                }

                tmpDw.dataType = EnumTypes_CQM.DataType.Ethnicity;
                dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());
                if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
                {
                    dwValue = (string)dw.data;

                    SelectableItem ethnicitySi = new SelectableItem(dwValue);

                    // Same flow as race, using the ethnicity list and stored field -30.
                    si = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(ethnicitySi, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());

                    if(si != null)
                    {
                        if(!newPatient)
                        {
                            List<FieldWrapper> ethMedComp_fwList = NORMETOAdmin.Admin.getMedCompValues(destPatientAcctid.Value, "mcs", null, dateRangeEnd, 0, null, new List<int>(new int[] { -30 }), "r", null, false, true, null, out alAddWrap);

                            if(ValneVo.NotNullOrEmpty(ethMedComp_fwList))
                            {
                                FieldWrapper ethMedComp_fw = ethMedComp_fwList[0];
                                List<Code> ethMedComp_CodeList = ethMedComp_fw.getCodeList();

                                normeto.opti.utilities.ValneVo.Sort(ref ethMedComp_CodeList, Code.CompareCode());

                                Code ethMedComp_code = new Code(dwValue);
                                if(normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(ethMedComp_code, ethMedComp_CodeList, Code.CompareCode()) == null)
                                    ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                                else dw.IsDuplicate = true;
                            }
                            else ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                        }
                        else ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                    }
                    else NORMETOErrorTracker.addStr(ref dw.errorTracker, "invalid patient ethnicity code", true);
                }

                tmpDw.dataType = EnumTypes_CQM.DataType.Language;
                dw = ValneVo.SearchList_GetFirstMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());
                if(dw != null && dw.Selected && dw.data != null && dw.data is string && !string.IsNullOrEmpty((string)dw.data))
                {
                    dwValue = (string)dw.data;

                    string langValue = null;

                    // A three-letter value must appear in the language list. A two-letter value is
                    // converted to a three-letter code. Any other length leaves langValue null and
                    // produces an item error.
                    if(dwValue.Length == 3)
                    {
                        SelectableItem langSi = new SelectableItem(dwValue);

                        si = ValneVo.SearchList_GetFirstMatching(langSi, SelectableItem.getLanguageCodeSortedList(), SelectableItem.CompareCode());

                        if(si != null) langValue = si.Code;
                    }
                    else if(dwValue.Length == 2)
                    {
                        langValue = SelectableItem.convert2LetterTo3LetterLanguageCode(dwValue);
                    }

                    if(!string.IsNullOrEmpty(langValue))
                    {
                        if(!newPatient)
                        {
                            // Reads stored field -44 and compares it against the resolved
                            // three-letter code, not the raw source value.
                            List<FieldWrapper> langMedComp_fwList = NORMETOAdmin.Admin.getMedCompValues(destPatientAcctid.Value, "mcs", null, dateRangeEnd, 0, null, new List<int>(new int[] { -44 }), "r", null, false, true, null, out alAddWrap);

                            if(ValneVo.NotNullOrEmpty(langMedComp_fwList))
                            {
                                FieldWrapper langMedComp_fw = langMedComp_fwList[0];
                                List<Code> langMedComp_CodeList = langMedComp_fw.getCodeList();

                                normeto.opti.utilities.ValneVo.Sort(ref langMedComp_CodeList, Code.CompareCode());

                                Code langMedComp_code = new Code(langValue);
                                if(normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(langMedComp_code, langMedComp_CodeList, Code.CompareCode()) == null)
                                    ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                                else dw.IsDuplicate = true;
                            }
                            else ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                        }
                        else ValneVo.InsertIntoSortedList(ref dwListForAdd, dw, DataWrapper.CompareDataTypeAndId());
                    }
                    else NORMETOErrorTracker.addStr(ref dw.errorTracker, "invalid patient language code", true);
                }

                // A new collection is created here, replacing any earlier one. Every MedComp
                // lookup in the rest of import2 and in importProcedures shares it.
                mcDwColl = new MedComp_DataWrap_Collection();
                if(ValneVo.NotNullOrEmpty(dwListForAdd))
                {
                    // Race, ethnicity and language all go onto the MedComp chosen for today's
                    // date. getBestMedCompForStartDate reuses one already stored for that day or
                    // creates a new one.
                    MedComp_DataWrap mcDw = getBestMedCompForStartDate(patient.acctid, newPatient, procWrap.ImportDocEmpid, dateRangeEnd.Value, ref mcDwColl);
                    MedComp bestMc = mcDw.Mc;

                    foreach(DataWrapper aDw in dwListForAdd)
                    {
                        bool bestMcChanged = false;

                        // Each queued item's code is looked up again, and the matching code is
                        // appended to that field's code list, which is then written back to the
                        // MedComp. The three branches differ only in which list and which field id
                        // they use.
                        if(aDw.dataType.Value.Equals(EnumTypes_CQM.DataType.Race))
                        {
                            // Items without a code string are skipped and keep Imported false.
                            if(aDw == null || string.IsNullOrEmpty(aDw.Code.CodeStr)) continue;

                            si = ValneVo.SearchList_GetFirstMatching(new SelectableItem(aDw.Code.CodeStr), SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                            if(si == null) continue;


                            // The code written is the one built from the matched list entry, not
                            // the raw code on the item.
                            Code maxiCode = SelectableItem.getFromSelectableItem(si);
                            if(maxiCode == null) continue;

                            List<Code> mcCodeList = bestMc.getCodeListForFid(-29);
                            normeto.opti.utilities.ValneVo.Add(ref mcCodeList, maxiCode);
                            bestMc.writeCodes(-29, mcCodeList);

                            bestMcChanged = true;
                            mcDw.Modified = true;
                        }
                        else if(aDw.dataType.Value.Equals(EnumTypes_CQM.DataType.Ethnicity))
                        {
                            if(aDw == null || string.IsNullOrEmpty(aDw.Code.CodeStr)) continue;

                            SelectableItem ethnicitySi = new SelectableItem(aDw.Code.CodeStr);

                            si = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(ethnicitySi, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                            if(si == null) continue;


                            Code maxiCode = SelectableItem.getFromSelectableItem(si);
                            if(maxiCode == null) continue;

                            List<Code> mcCodeList = bestMc.getCodeListForFid(-30);
                            normeto.opti.utilities.ValneVo.Add(ref mcCodeList, maxiCode);
                            bestMc.writeCodes(-30, mcCodeList);

                            bestMcChanged = true;
                            mcDw.Modified = true;
                        }
                        else if(aDw.dataType.Value.Equals(EnumTypes_CQM.DataType.Language))
                        {
                            if(aDw == null || string.IsNullOrEmpty(aDw.Code.CodeStr)) continue;

                            string langCodeStr = null;
                            if(dwValue.Length == 2) langCodeStr = SelectableItem.convert2LetterTo3LetterLanguageCode(dwValue);
                            else langCodeStr = aDw.Code.CodeStr;

                            if(string.IsNullOrEmpty(langCodeStr)) continue;

                            SelectableItem langSi = new SelectableItem(langCodeStr);

                            si = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(langSi, SelectableItem.getLanguageCodeSortedList(), SelectableItem.CompareCode());
                            if(si == null) continue;


                            Code maxiCode = SelectableItem.getFromSelectableItem(si);
                            if(maxiCode == null) continue;

                            List<Code> mcCodeList = bestMc.getCodeListForFid(-44);
                            normeto.opti.utilities.ValneVo.Add(ref mcCodeList, maxiCode);
                            bestMc.writeCodes(-44, mcCodeList);

                            bestMcChanged = true;
                            mcDw.Modified = true;
                        }

                        // Imported records only whether the code reached the MedComp. Items added
                        // to mcDw are un-marked again if that MedComp later fails to save.
                        aDw.Imported = bestMcChanged;

                        if(bestMcChanged) mcDw.addDataWrap(aDw);
                    }
                }
                #endregion

                #region Procedure
            
                // Procedure and Encounter items are merged into one list, ordered by data type and
                // id, and handed to importProcedures.
                matchingDataWrapList = null;
                List<DataWrapper> matchingDataWrapList2 = null;
                tmpDw = new DataWrapper_ValvaRel();
                tmpDw.dataType = EnumTypes_CQM.DataType.Procedure;
                matchingDataWrapList2 = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());
                ValneVo.InsertListIntoSortedList(ref matchingDataWrapList, matchingDataWrapList2, DataWrapper.CompareDataTypeAndId(), false);

                tmpDw = new DataWrapper_ValvaRel();
                tmpDw.dataType = EnumTypes_CQM.DataType.Encounter;

                matchingDataWrapList2 = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());
                ValneVo.InsertListIntoSortedList(ref matchingDataWrapList, matchingDataWrapList2, DataWrapper.CompareDataTypeAndId(), false);

                importProcedures(dataCont, procWrap.ImportDocEmpid, matchingDataWrapList);

                #endregion

                #region Problems / Diagnoses

                // Diagnosis and Symptom items become problem records. The stored problems are
                // fetched once, on the first item that needs them.
                matchingDataWrapList = null;
                bool pulledAllProblemData = false;
                List<problemWrapper> prob_Wrap_list = null;
                List<problemWrapper> prob_Wrap_startDateSortedList = null;

                tmpDw.dataType = EnumTypes_CQM.DataType.Diagnosis;

                ValneVo.AddRange(ref matchingDataWrapList, ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType()));

                tmpDw.dataType = EnumTypes_CQM.DataType.Symptom;

                ValneVo.AddRange(ref matchingDataWrapList, ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType()));

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        // Items without a code string or a start date are skipped and keep their
                        // current flags.
                        if(matchingDw.Code == null || string.IsNullOrEmpty(matchingDw.Code.CodeStr) || !matchingDw.startDate.HasValue) continue;

                        if(!newPatient)
                        {
                            if(!pulledAllProblemData)
                            {
                                prob_Wrap_list = getProblemList(patient.acctid);
                                pulledAllProblemData = true;

                                prob_Wrap_startDateSortedList = ValneVo.getNewList(prob_Wrap_list);
                                ValneVo.Sort(ref prob_Wrap_startDateSortedList, problemWrapper.CompareEffectiveStartDateAndCode());
                            }
                        }


                        #region Create and save problemWrapper

                        // The new problem is built from the item's code, its translation codes,
                        // the type chosen below, and the item's start and end dates.
                        SelectableItem maxiCodeSi = SelectableItem.getFromCode(matchingDw.Code);

                        // Every imported problem gets the status entry found for code "55561003"
                        // in the problem-status list.
                        SelectableItem statusSi = ValneVo.SearchList_GetFirstMatching(new SelectableItem("55561003"), SelectableItem.getProblemStatusCodeSortedList(), SelectableItem.CompareCode());

                        SelectableItem dxTypeSi = null;

                        // The problem type is picked by the item's data type. The code, label and
                        // code-system id for each type are fixed here.
                        if(matchingDw.dataType.Equals(EnumTypes_CQM.DataType.Diagnosis))
                            dxTypeSi = new SelectableItem("282291009", "Diagnosis", "2.16.840.1.113883.6.96");
                        else if(matchingDw.dataType.Equals(EnumTypes_CQM.DataType.Symptom))
                            dxTypeSi = new SelectableItem("418799008", "Symptom", "2.16.840.1.113883.6.96");


                        MedRecProblem mrProblem = new MedRecProblem(0, maxiCodeSi, matchingDw.translationCodeList, dxTypeSi, statusSi, MedRecProblem.importDiagType.RALNEDOR, 'F', matchingDw.startDate.Value, matchingDw.endDate);

                        problemWrapper prob_Wrap_new = new problemWrapper(mrProblem, patient.acctid);

                        problemWrapper prob_Wrap_match = null;

                        bool addTranslationOnly = false;

                        // The candidates are the stored problems with the same effective start
                        // date. The first candidate that Equals2 considers equal is taken as the
                        // duplicate.
                        if(ValneVo.NotNullOrEmpty(prob_Wrap_startDateSortedList))
                        {
                            List<problemWrapper> dateProbList = ValneVo.SearchList_GetAllMatching(prob_Wrap_new, prob_Wrap_startDateSortedList, problemWrapper.CompareEffectiveStartDate());
                            if(ValneVo.NotNullOrEmpty(dateProbList))
                            {
                                foreach(problemWrapper dateProb_Wrap in dateProbList)
                                {
                                    if(dateProb_Wrap.Problem == null) continue;
                                    if(dateProb_Wrap.Problem.Equals2(prob_Wrap_new.Problem, true, true))
                                    {
                                        prob_Wrap_match = dateProb_Wrap;

                                        // If the new problem carries translation codes that the
                                        // stored one lacks, they are merged into a copy of the
                                        // stored list, the stored problem takes the new main code,
                                        // and it is marked to be saved again.
                                        if(ValneVo.OtherListContainsItemMainListNotContains(prob_Wrap_match.Problem.TranslationCodeList, prob_Wrap_new.Problem.TranslationCodeList))
                                        {
                                            prob_Wrap_match.Problem.code = prob_Wrap_new.Problem.code;
                                            List<Code> tempCodeList = ValneVo.getNewList(prob_Wrap_match.Problem.TranslationCodeList);
                                            ValneVo.AddValuesFromOther(ref tempCodeList, prob_Wrap_new.Problem.TranslationCodeList);
                                            prob_Wrap_match.Problem.TranslationCodeList = tempCodeList;

                                            addTranslationOnly = true;
                                        }

                                        break;
                                    }
                                }
                            }
                        }

                        // A matched problem makes the item a duplicate, even when translation
                        // codes were merged into the stored problem.
                        if(prob_Wrap_match != null)
                        {
                            matchingDw.IsDuplicate = true;

                            if(addTranslationOnly) prob_Wrap_match.save(true);
                        }
                        else
                        {
                            // New problems are added to both the list and its sorted copy, so
                            // later items in this run are checked against them as well.
                            prob_Wrap_new.save(true);
                            ValneVo.Add(ref prob_Wrap_list, prob_Wrap_new);
                            ValneVo.InsertIntoSortedList(ref prob_Wrap_startDateSortedList, prob_Wrap_new, problemWrapper.CompareEffectiveStartDateAndCode());

                            matchingDw.Imported = true;
                        }

                        #endregion
                    }
                }

                #endregion

                #region Medications

                // MedicationActive items become medication orders saved through orderWrapper. The
                // MedicationOrder items handled further down are written into MedComp drug lists
                // instead.
                bool pullAllMedData = false;
                List<orderWrapper> orderWrap_list = null;
                List<orderWrapper> orderWrap_RxCodeStartDateSortedList = null;

                tmpDw = new DataWrapper_ValvaRel();
                tmpDw.dataType = EnumTypes_CQM.DataType.MedicationActive;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        // A code is accepted if it has either a code string or a nullFlavor; a
                        // start date is always required.
                        if(matchingDw.Code == null || (string.IsNullOrEmpty(matchingDw.Code.CodeStr) && string.IsNullOrEmpty(matchingDw.Code.nullFlavor)) || !matchingDw.startDate.HasValue) continue;


                        #region Check for Duplicate

                        if(!newPatient)
                        {
                            if(!pullAllMedData)
                            {
                                orderWrap_list = getMedicationList(patient.acctid);
                                pullAllMedData = true;

                                orderWrap_RxCodeStartDateSortedList = ValneVo.getNewList(orderWrap_list);
                                ValneVo.Sort(ref orderWrap_RxCodeStartDateSortedList, orderWrapper.CompareStartDateAndRxCode());
                            }
                        }

                        #endregion


                        #region Create and save orderWrapper

                        Medication med = new Medication();

                        med.RxCode = matchingDw.Code.CodeStr;
                        med.RxCodeValueSetCodeField = matchingDw.Code.ValueSet;

                        MedicationOrder mo = new MedicationOrder();
                        mo.Drug = med;

                        // The directions list starts with a single SIG, and both period and dose
                        // values fill that first entry.
                        List<MedOrderSIG> directionList = new List<MedOrderSIG>();
                        MedOrderSIG directions = new MedOrderSIG();
                        ValneVo.Add(ref directionList, directions);

                        if(ValneVo.NotNullOrEmpty(matchingDw.numericValueList))
                        {
                            foreach(NumericValue nv in matchingDw.numericValueList)
                            {
                                if(string.IsNullOrEmpty(nv.Type) || string.IsNullOrEmpty(nv.Value)) continue;

                                // A "period" value sets the rate: its integer value becomes the
                                // occurrence count and its unit the period. For example, value "2"
                                // with unit "d" gives Occurances 2 and Period "d". A value that
                                // does not parse as an int is skipped.
                                if(nv.Type.Equals("period"))
                                {
                                    int occurances = 0;
                                    if(!int.TryParse(nv.Value, out occurances)) continue;

                                    directions.Rate = new normeto.libs.TimePeriod();
                                    directions.Rate.Period = nv.Unit;
                                    directions.Rate.Occurances = occurances;
                                }
                                else if(nv.Type.Equals("doseQuantity"))
                                {
                                    decimal dose = default(decimal);
                                    if(!decimal.TryParse(nv.Value, out dose)) continue;

                                    directions.PeriodicAmount = new Amount();
                                    directions.PeriodicAmount.Units = nv.Unit;
                                    directions.PeriodicAmount.Value = dose;

                                    ValneVo.Add(ref directionList, null);
                                }
                            }
                        }

                        mo.Directions = directionList;


                        List<DataWrapper> medRecInterventionCodeList = null;

                        // Each Reason sub-item is checked against the reason-done list first and
                        // then against the reason-not-done list. A later match of the same kind
                        // overwrites an earlier one, and every matched reason item is kept so its
                        // flag can follow the medication's outcome.
                        if(ValneVo.NotNullOrEmpty(matchingDw.dataWrapListDataTypeIdSorted))
                        {
                            DataWrapper reasonCodeDw = new DataWrapper();
                            reasonCodeDw.dataType = EnumTypes_CQM.DataType.Reason;

                            List<DataWrapper> searchList = ValneVo.SearchList_GetAllMatching(reasonCodeDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());

                            if(ValneVo.NotNullOrEmpty(searchList))
                            {
                                foreach(DataWrapper searchDw in searchList)
                                {
                                    if(searchDw.Code == null || string.IsNullOrEmpty(searchDw.Code.CodeStr)) continue;

                                    Code resultCode = null;

                                    if(resultCode == null)
                                    {
                                        resultCode = ValneVo.SearchList_GetFirstMatching(searchDw.Code, ValueSet.getInterventionReasonDoneCodeSortedList(), Code.CompareCode());
                                        if(resultCode != null) mo.ReasonDoneCode = resultCode.CodeStr;
                                    }

                                    if(resultCode == null)
                                    {
                                        resultCode = ValneVo.SearchList_GetFirstMatching(searchDw.Code, ValueSet.getMedicalOrOtherReasonNotDoneCodeSortedList(), Code.CompareCode());
                                        if(resultCode != null) mo.ReasonNotDoneCode = resultCode.CodeStr;
                                    }

                                    if(resultCode != null) ValneVo.InsertIntoSortedList(ref medRecInterventionCodeList, searchDw, DataWrapper.CompareDataTypeAndId());
                                }
                            }
                        }


                        BasicOrder bo = new BasicOrder();
                        bo.Item = mo;

                        // The start date becomes the order date; a missing end date is stored as
                        // DateTime.MinValue.
                        bo.Date = matchingDw.startDate.Value;
                        if(matchingDw.endDate.HasValue)
                            bo.EndDate = matchingDw.endDate.Value;
                        else
                            bo.EndDate = DateTime.MinValue;

                        // The status comes from the med-status entry with code "55561003". The
                        // lookup result is used directly, so that entry must be present in the
                        // list.
                        bo.Status = ValneVo.SearchList_GetFirstMatching(new SelectableItem("55561003"), SelectableItem.getMedstatusCodeSortedList(), SelectableItem.CompareCode()).Code;


                        orderWrapper orderWrap_new = new orderWrapper(7, bo, patient.acctid, null);

                        orderWrapper orderWrap_match = null;

                        // For a new patient the sorted list was never filled, so no duplicate
                        // search takes place and every medication is saved.
                        if(ValneVo.NotNullOrEmpty(orderWrap_RxCodeStartDateSortedList))
                        {
                            List<orderWrapper> dateOrderList = ValneVo.SearchList_GetAllMatching(orderWrap_new, orderWrap_RxCodeStartDateSortedList, orderWrapper.CompareStartDateAndRxCode());
                            if(ValneVo.NotNullOrEmpty(dateOrderList))
                            {
                                foreach(orderWrapper dateOrder_Wrap in dateOrderList)
                                {
                                    if(dateOrder_Wrap.Order == null || dateOrder_Wrap.Order.Item == null || !(dateOrder_Wrap.Order.Item is MedicationOrder)) continue;

                                    MedicationOrder mOrder = (MedicationOrder)dateOrder_Wrap.Order.Item;

                                    // Among orders with the same start date and RxCode,
                                    // MedicationOrder.Equals2 makes the final duplicate decision.
                                    if(mOrder.Equals2(mo))
                                    {
                                        orderWrap_match = dateOrder_Wrap;

                                        break;
                                    }
                                }
                            }
                        }

                        // Reason items share the medication's outcome: they become duplicates
                        // along with a duplicate medication and Imported along with a saved one.
                        if(orderWrap_match != null)
                        {
                            matchingDw.IsDuplicate = true;

                            if(ValneVo.NotNullOrEmpty(medRecInterventionCodeList))
                            {
                                foreach(DataWrapper medRecInterventionCodeDw in medRecInterventionCodeList)
                                    medRecInterventionCodeDw.IsDuplicate = true;
                            }
                        }
                        else
                        {
                            orderWrap_new.save(normeto.libs.NORMETOAdmin.DataViewType.None, true);

                            matchingDw.Imported = true;

                            if(ValneVo.NotNullOrEmpty(medRecInterventionCodeList))
                            {
                                foreach(DataWrapper medRecInterventionCodeDw in medRecInterventionCodeList)
                                    medRecInterventionCodeDw.Imported = true;
                            }
                        }

                        #endregion
                    }
                }


                tmpDw = new DataWrapper_ValvaRel();
                tmpDw.dataType = EnumTypes_CQM.DataType.MedicationOrder;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                // MedicationOrder items are stored in the drug list of the MedComp chosen by the
                // item's start date, and they are saved along with that MedComp at the end.
                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || (string.IsNullOrEmpty(matchingDw.Code.CodeStr) && string.IsNullOrEmpty(matchingDw.Code.nullFlavor)) || !matchingDw.startDate.HasValue) continue;


                        #region Create and save medication on MedComp

                        Medication med = new Medication();

                        med.RxCode = matchingDw.Code.CodeStr;
                        med.RxCodeValueSetCodeField = matchingDw.Code.ValueSet;

                        MedicationOrder mo = new MedicationOrder();
                        mo.Drug = med;

                        List<MedOrderSIG> directionList = new List<MedOrderSIG>();
                        MedOrderSIG directions = new MedOrderSIG();
                        ValneVo.Add(ref directionList, directions);

                        if(ValneVo.NotNullOrEmpty(matchingDw.numericValueList))
                        {
                            foreach(NumericValue nv in matchingDw.numericValueList)
                            {
                                if(string.IsNullOrEmpty(nv.Type) || string.IsNullOrEmpty(nv.Value)) continue;

                                if(nv.Type.Equals("period"))
                                {
                                    int occurances = 0;
                                    if(!int.TryParse(nv.Value, out occurances)) continue;

                                    directions.Rate = new normeto.libs.TimePeriod();
                                    directions.Rate.Period = nv.Unit;
                                    directions.Rate.Occurances = occurances;
                                }
                                else if(nv.Type.Equals("doseQuantity"))
                                {
                                    decimal dose = default(decimal);
                                    if(!decimal.TryParse(nv.Value, out dose)) continue;

                                    directions.PeriodicAmount = new Amount();
                                    directions.PeriodicAmount.Units = nv.Unit;
                                    directions.PeriodicAmount.Value = dose;

                                    ValneVo.Add(ref directionList, null);
                                }
                            }
                        }

                        mo.Directions = directionList;


                        List<DataWrapper> medRecInterventionCodeList = null;

                        if(ValneVo.NotNullOrEmpty(matchingDw.dataWrapListDataTypeIdSorted))
                        {
                            DataWrapper reasonCodeDw = new DataWrapper();
                            reasonCodeDw.dataType = EnumTypes_CQM.DataType.Reason;

                            List<DataWrapper> searchList = ValneVo.SearchList_GetAllMatching(reasonCodeDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());

                            if(ValneVo.NotNullOrEmpty(searchList))
                            {
                                foreach(DataWrapper searchDw in searchList)
                                {
                                    if(searchDw.Code == null || string.IsNullOrEmpty(searchDw.Code.CodeStr)) continue;

                                    Code resultCode = null;

                                    if(resultCode == null)
                                    {
                                        resultCode = ValneVo.SearchList_GetFirstMatching(searchDw.Code, ValueSet.getInterventionReasonDoneCodeSortedList(), Code.CompareCode());
                                        if(resultCode != null) mo.ReasonDoneCode = resultCode.CodeStr;
                                    }

                                    if(resultCode == null)
                                    {
                                        resultCode = ValneVo.SearchList_GetFirstMatching(searchDw.Code, ValueSet.getMedicalOrOtherReasonNotDoneCodeSortedList(), Code.CompareCode());
                                        if(resultCode != null) mo.ReasonNotDoneCode = resultCode.CodeStr;
                                    }

                                    if(resultCode != null) ValneVo.InsertIntoSortedList(ref medRecInterventionCodeList, searchDw, DataWrapper.CompareDataTypeAndId());
                                }
                            }
                        }


                        BasicOrder bo = new BasicOrder();
                        bo.Item = mo;

                        bo.Date = matchingDw.startDate.Value;
                        if(matchingDw.endDate.HasValue)
                            bo.EndDate = matchingDw.endDate.Value;
                        else
                            bo.EndDate = DateTime.MinValue;

                        bo.Status = ValneVo.SearchList_GetFirstMatching(new SelectableItem("55561003"), SelectableItem.getMedstatusCodeSortedList(), SelectableItem.CompareCode()).Code;


                        // Items that share a day share a MedComp, so several orders from one visit
                        // end up in the same drug list.
                        MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);
                        MedComp mc = mcDw.Mc;

                        mc.drugs = null;

                        List<BasicOrder> mrDrugList = mc.getMedRecDrugs(out alAddWrap);

                        BasicOrder match_bo = null;

                        if(ValneVo.NotNullOrEmpty(mrDrugList))
                        {
                            // The duplicate search runs over drugs already on this MedComp that
                            // have the same start date and RxCode, and MedicationOrder.Equals2
                            // then confirms the match.
                            List<BasicOrder> dateOrderList = ValneVo.SearchList_GetAllMatching(bo, mrDrugList, BasicOrder.CompareStartDateAndRxCode());
                            if(ValneVo.NotNullOrEmpty(dateOrderList))
                            {
                                foreach(BasicOrder dateOrder_Wrap in dateOrderList)
                                {
                                    if(dateOrder_Wrap.Item == null || !(dateOrder_Wrap.Item is MedicationOrder)) continue;

                                    MedicationOrder mOrder = (MedicationOrder)dateOrder_Wrap.Item;

                                    if(mOrder.Equals2(mo))
                                    {
                                        match_bo = dateOrder_Wrap;

                                        break;
                                    }
                                }
                            }
                        }

                        if(match_bo != null)
                        {
                            matchingDw.IsDuplicate = true;

                            if(ValneVo.NotNullOrEmpty(medRecInterventionCodeList))
                            {
                                foreach(DataWrapper medRecInterventionCodeDw in medRecInterventionCodeList)
                                    medRecInterventionCodeDw.IsDuplicate = true;
                            }
                        }
                        else
                        {
                            matchingDw.Imported = true;

                            mcDw.addDataWrap(matchingDw);

                            // The new order is appended, the list is assigned back to mc.drugs,
                            // and it is serialized into the MedComp xml under "drug_med_xml", so
                            // the saved MedComp carries the order.
                            ValneVo.Add(ref mrDrugList, bo);
                            mc.drugs = mrDrugList;
                            mc.xml = CNIcomponent.updateXML(mc.xml, "drug_med_xml", NORMETOAdmin.Serialize(mc.drugs));

                            mcDw.Modified = true;

                            if(ValneVo.NotNullOrEmpty(medRecInterventionCodeList))
                            {
                                foreach(DataWrapper medRecInterventionCodeDw in medRecInterventionCodeList)
                                    medRecInterventionCodeDw.Imported = true;
                            }
                        }

                        #endregion
                    }
                }

                #endregion


                #region MedComp

                // Treatment

                tmpDw = new DataWrapper_ValvaRel();
                // Each PhysicalExamPerformed item picks a MedComp by its start date and then a
                // field: by value-set id if it has one, otherwise by code range or by a fixed
                // code. An item that matches no branch is left unmarked.
                tmpDw.dataType = EnumTypes_CQM.DataType.PhysicalExamPerformed;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;


                        MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);


                        MedComp mc = mcDw.Mc;


                        // When the item has a value set, it is matched by that id. When it has
                        // none, it is matched against the code range collection in dataCont.
                        if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.115.12.1088") // Retinal Or Dilated Eye Exam Performed
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.RetinalOrDilatedEyeExamCodeRangeColl, matchingDw.Code)))
                        {
                            // The exam code goes to field -55, the item's value code goes to -174
                            // when it appears in the negative-finding list, and the dates go to
                            // -55.
                            setMedCompFieldCode(mcDw, -55, SelectableItem.getRetinalOrDilatedEyeExamCodeSortedList(), matchingDw);
                            setMedCompFieldValueCode(mcDw, -174, SelectableItem.getNegativeFindingCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -55, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.121.12.1014")  // Mean Blood Pressure
                            || (matchingDw.Code.CodeStr != null && (matchingDw.Code.CodeStr.Equals("8302-2") || matchingDw.Code.CodeStr.Equals("3137-7"))))
                        {
                            // Each measurement branch writes the item's PQ numeric value and its
                            // dates to one field id. The fixed codes in each condition act as a
                            // fallback for items whose value set does not match.
                            setMedCompFieldNumericValue(mcDw, -14, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -14, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.121.12.1012")  // Hemoglobin A1c/Hemoglobin.total
                            || (matchingDw.Code.CodeStr != null && matchingDw.Code.CodeStr.Equals("59574-4")))
                        {
                            setMedCompFieldNumericValue(mcDw, -178, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -178, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.121.12.1015")  // LDL-C
                            || (matchingDw.Code.CodeStr != null && (matchingDw.Code.CodeStr.Equals("29463-7") || matchingDw.Code.CodeStr.Equals("18833-4"))))
                        {
                            setMedCompFieldNumericValue(mcDw, -16, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -16, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1033")  // Systolic Blood Pressure
                            || (matchingDw.Code.CodeStr != null && matchingDw.Code.CodeStr.Equals("8462-4")))
                        {
                            setMedCompFieldNumericValue(mcDw, -20, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -20, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1032")  // Diastolic Blood Pressure
                            || (matchingDw.Code.CodeStr != null && matchingDw.Code.CodeStr.Equals("8480-6")))
                        {
                            setMedCompFieldNumericValue(mcDw, -19, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -19, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.681")  // BMI
                            || (matchingDw.Code.CodeStr != null && matchingDw.Code.CodeStr.Equals("39156-5")))
                        {
                            // Besides the value, a Reason sub-item is looked up in the
                            // patient-reason-refused list and stored in field -177.
                            setMedCompFieldNumericValue(mcDw, -18, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -18, matchingDw);

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                            DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                setMedCompFieldCode(mcDw, -177, SelectableItem.getPatientReasonRefusedCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -177, reasonDw);
                            }
                        }
                    }
                }


                // Screening

                tmpDw.dataType = EnumTypes_CQM.DataType.Screening;

                // At this point tmpDw may be the DataWrapper created in the branch above; only its
                // dataType matters for the search.
                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;


                        MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);


                        MedComp mc = mcDw.Mc;


                        // The two contact-lens codes map to different field pairs: a yes/no field
                        // and a text field. An item carrying only a nullFlavor records it on both
                        // text fields.
                        if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1334") // Contact Lens Worn
                            || matchingDw.Code.CodeStr != null && (Code.Equals(matchingDw.Code.CodeStr, "71487-3") || Code.Equals(matchingDw.Code.CodeStr, "71486-5")))
                        {
                            if(!string.IsNullOrEmpty(matchingDw.Code.CodeStr))
                            {
                                if(Code.Equals(matchingDw.Code.CodeStr, "71487-3"))
                                {
                                    setMedCompFieldYesNoFromCode(mcDw, -93, matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -93, matchingDw);

                                    setMedCompFieldStringValue(mcDw, -170, matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -170, matchingDw);
                                }
                                else if(Code.Equals(matchingDw.Code.CodeStr, "71486-5"))
                                {
                                    setMedCompFieldYesNoFromCode(mcDw, -92, matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -92, matchingDw);

                                    setMedCompFieldStringValue(mcDw, -169, matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -169, matchingDw);
                                }
                            }
                            else if(!string.IsNullOrEmpty(matchingDw.Code.nullFlavor))
                            {
                                setMedCompFieldCode(mcDw, -170, null, matchingDw);
                                setMedCompFieldStartAndEndDate(mcDw, -170, matchingDw);

                                setMedCompFieldCode(mcDw, -169, null, matchingDw);
                                setMedCompFieldStartAndEndDate(mcDw, -169, matchingDw);
                            }


                            if(ValneVo.NotNullOrEmpty(matchingDw.dataWrapListDataTypeIdSorted))
                            {
                                tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                                DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw != null)
                                {
                                    setMedCompFieldCode(mcDw, -176, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -176, reasonDw);
                                }
                            }
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1333") // Corneal Astigmatism Diopter
                            || matchingDw.Code.CodeStr != null && (Code.Equals(matchingDw.Code.CodeStr, "71485-7") || Code.Equals(matchingDw.Code.CodeStr, "71484-0")))
                        {
                            // The two astigmatism codes write a numeric value to field -43 or -50.
                            // A nullFlavor alone is recorded on both fields.
                            if(!string.IsNullOrEmpty(matchingDw.Code.CodeStr))
                            {
                                if(Code.Equals(matchingDw.Code.CodeStr, "71485-7"))
                                {
                                    setMedCompFieldNumericValue(mcDw, -43, matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -43, matchingDw);
                                }
                                else if(Code.Equals(matchingDw.Code.CodeStr, "71484-0"))
                                {
                                    setMedCompFieldNumericValue(mcDw, -50, matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -50, matchingDw);
                                }
                            }
                            else if(!string.IsNullOrEmpty(matchingDw.Code.nullFlavor))
                            {
                                setMedCompFieldCode(mcDw, -43, null, matchingDw);
                                setMedCompFieldStartAndEndDate(mcDw, -43, matchingDw);

                                setMedCompFieldCode(mcDw, -50, null, matchingDw);
                                setMedCompFieldStartAndEndDate(mcDw, -50, matchingDw);
                            }


                            if(ValneVo.NotNullOrEmpty(matchingDw.dataWrapListDataTypeIdSorted))
                            {
                                tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                                DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw != null)
                                {
                                    setMedCompFieldCode(mcDw, -175, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -175, reasonDw);
                                }
                            }
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1251") // Diabetic Retinopathy - Communicated to Patient
                            || (matchingDw.Code.CodeStr != null && matchingDw.Code.CodeStr.Equals("32451-7")))
                        {
                            // Records a yes/no in field -34. The item's value code is then placed
                            // in the first of three lists it belongs to: findings present (-171),
                            // findings absent (-179) or severity (-35).
                            setMedCompFieldYesNoFromCode(mcDw, -34, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -34, matchingDw);

                            if(matchingDw.ValueCode != null && !string.IsNullOrEmpty(matchingDw.ValueCode.CodeStr))
                            {
                                SelectableItem valueSi = new SelectableItem(matchingDw.ValueCode.CodeStr);

                                if(ValneVo.SearchList_GetFirstMatching(valueSi, SelectableItem.getMacularEdemaFindingsPresentCodeSortedList(), SelectableItem.CompareCode()) != null)
                                {
                                    setMedCompFieldValueCode(mcDw, -171, SelectableItem.getMacularEdemaFindingsPresentCodeSortedList(), matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -171, matchingDw);
                                }
                                else if(ValneVo.SearchList_GetFirstMatching(valueSi, SelectableItem.getMacularEdemaFindingsAbsentCodeSortedList(), SelectableItem.CompareCode()) != null)
                                {
                                    setMedCompFieldValueCode(mcDw, -179, SelectableItem.getMacularEdemaFindingsAbsentCodeSortedList(), matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -179, matchingDw);
                                }
                                else if(ValneVo.SearchList_GetFirstMatching(valueSi, SelectableItem.getSeverityOfRetinopathyCodeSortedList(), SelectableItem.CompareCode()) != null)
                                {
                                    setMedCompFieldValueCode(mcDw, -35, SelectableItem.getSeverityOfRetinopathyCodeSortedList(), matchingDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -35, matchingDw);
                                }
                            }

                            // Sub-items can add a reason (-148) and can write the same three
                            // findings fields again. A sub-item's value code replaces the one the
                            // main item set if the two differ.
                            if(ValneVo.NotNullOrEmpty(matchingDw.dataWrapListDataTypeIdSorted))
                            {
                                DataWrapper reasonDw = null;

                                tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                                reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw != null)
                                {
                                    setMedCompFieldCode(mcDw, -148, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -148, reasonDw);
                                }

                                tmpDw.dataType = EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType;
                                reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw != null)
                                {
                                    setMedCompFieldValueCode(mcDw, -171, SelectableItem.getMacularEdemaFindingsPresentCodeSortedList(), reasonDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -171, reasonDw);
                                }

                                tmpDw.dataType = EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType;
                                reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw != null)
                                {
                                    setMedCompFieldValueCode(mcDw, -179, SelectableItem.getMacularEdemaFindingsAbsentCodeSortedList(), reasonDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -179, reasonDw);
                                }

                                tmpDw.dataType = EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType;
                                reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw != null)
                                {
                                    setMedCompFieldValueCode(mcDw, -35, SelectableItem.getSeverityOfRetinopathyCodeSortedList(), reasonDw);
                                    setMedCompFieldStartAndEndDate(mcDw, -35, reasonDw);
                                }
                            }
                        }
                    }
                }


                // Tobacco use screening

                tmpDw = new DataWrapper_ValvaRel();
                // TobaccoUseScreening items write the screening code to field -138 and a Reason
                // sub-item to -146.
                tmpDw.dataType = EnumTypes_CQM.DataType.TobaccoUseScreening;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;


                        MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);


                        MedComp mc = mcDw.Mc;


                        if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1278") // Tobacco User
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.TobaccoUseScreeningCodeRangeColl, matchingDw.Code)))
                        {
                            setMedCompFieldCode(mcDw, -138, SelectableItem.getTobaccoUseScreeningCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -138, matchingDw);

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                            DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                setMedCompFieldCode(mcDw, -146, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -146, reasonDw);
                            }
                        }
                    }
                }


                tmpDw = new DataWrapper_ValvaRel();
                tmpDw.dataType = EnumTypes_CQM.DataType.AssessmentPerformed;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;


                        MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);


                        MedComp mc = mcDw.Mc;


                        // AssessmentPerformed items in the tobacco set write -138, plus user
                        // (-147), non-user (-145) and medical reason (-146) sub-items when
                        // present.
                        if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1278") // Tobacco User
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.TobaccoUseScreeningCodeRangeColl, matchingDw.Code)))
                        {
                            setMedCompFieldCode(mcDw, -138, SelectableItem.getTobaccoUseScreeningCodeSortedList(), matchingDw); 
                            setMedCompFieldStartAndEndDate(mcDw, -138, matchingDw);

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.TobaccoUse;
                            DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                setMedCompFieldCode(mcDw, -147, SelectableItem.getTobaccoUserCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -147, reasonDw);
                            }

                            tmpDw.dataType = EnumTypes_CQM.DataType.TobaccoNonUser;
                            reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                setMedCompFieldCode(mcDw, -145, SelectableItem.getTobaccoNonUserCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -145, reasonDw);
                            }

                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                            reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                setMedCompFieldCode(mcDw, -146, SelectableItem.getMedicalReasonCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -146, reasonDw);
                            }
                        }
                    }
                }


                #region Evaluation and Plan of Treatment

                // Stored interventions are fetched once, on first need, into a list sorted by
                // start date, code and nullFlavor. New saves are inserted into it, so the later
                // ReasonTobaccoUseCessationCounselingNotDone loop also matches against them.
                bool pullAllEADone = false;
                List<interventionWrapper> intv_Wrap_list = null;
                List<interventionWrapper> intv_Wrap_startDateSortedList = null;


                tmpDw = new DataWrapper_ValvaRel();
                tmpDw.dataType = EnumTypes_CQM.DataType.InterventionPerformed;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;


                        // Referral items are stored as a code in MedComp field -142 instead of as
                        // intervention records.
                        if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.101.12.1046") // Referral
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.ReferralCodeRangeColl, matchingDw.Code)))
                        {
                            MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);
                            setMedCompFieldCode(mcDw, -142, SelectableItem.getReferralTypeCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -142, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && (matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.1525")
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.1527") // Primary-Care Physician (PCP) Visit
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.1528") // Encounter to Obtain Weight
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.1579") // Telephone Follow-up
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.195.12.1003") // Preventive Care and Screening: Medical Reason for Omission
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.118.12.1035")) // Follow-Up to Outreach
                            || (matchingDw.Code.ValueSet == null && (CodeRangeCollection.codeInRange(dataCont.AboveNormalFollowUpCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.ReferralsWhereWeightAssessmentMayOccurCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.BelowNormalFollowUpCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.PalliativeCareCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.CounselingForNutritionCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.CounselingForPhysicalActivityCodeRangeColl, matchingDw.Code)))
                            || (!string.IsNullOrEmpty(matchingDw.Code.CodeStr)
                                && ValneVo.SearchList_GetFirstMatching(matchingDw.Code, ValueSet.getInterventionCodeSortedList(), Code.CompareCode()) != null))
                        {
                            if(!newPatient && !pullAllEADone)
                            {
                                intv_Wrap_list = getInterventionList(patient.acctid);
                                pullAllEADone = true;

                                intv_Wrap_startDateSortedList = ValneVo.getNewList(intv_Wrap_list);
                                ValneVo.Sort(ref intv_Wrap_startDateSortedList, interventionWrapper.CompareEffectiveStartDateAndCodeAndNullflavor());
                            }


                            #region Create and save interventionWrapper

                            MedRecIntervention mrIntervention = new MedRecIntervention(null, matchingDw.Code, matchingDw.translationCodeList, matchingDw.startDate, matchingDw.startDate, matchingDw.endDate, null, null, null, null);

                            interventionWrapper intv_Wrap_new = new interventionWrapper(mrIntervention, patient.acctid, null);

                            #region look for reason

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;

                            List<DataWrapper> matchingSubDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());

                            List<DataWrapper> interventionCodeList = null;

                            DataWrapper reasonDoneCodeIntvDw = null;
                            DataWrapper reasonNotDoneCodeIntvDw = null;

                            // For each Reason sub-item, a match in the reason-done list sets
                            // reasonDoneCode; otherwise the item's boolValue becomes false and the
                            // reason-not-done list is tried. A later reason of the same kind
                            // overwrites an earlier one.
                            if(ValneVo.NotNullOrEmpty(matchingSubDataWrapList))
                            {
                                foreach(DataWrapper searchDw in matchingSubDataWrapList)
                                {
                                    if(searchDw.Code == null || string.IsNullOrEmpty(searchDw.Code.CodeStr)) continue;

                                    Code resultCode = null;

                                    if(resultCode == null)
                                    {
                                        resultCode = ValneVo.SearchList_GetFirstMatching(searchDw.Code, ValueSet.getInterventionReasonDoneCodeSortedList(), Code.CompareCode());
                                        if(resultCode != null)
                                        {
                                            mrIntervention.reasonDoneCode = resultCode.CodeStr;
                                            reasonDoneCodeIntvDw = searchDw;
                                        }
                                    }

                                    if(resultCode == null)
                                    {
                                        // boolValue becomes false for any reason code that is not
                                        // in the reason-done list, even when the code turns out to
                                        // be in neither list.
                                        matchingDw.boolValue = false;

                                        resultCode = ValneVo.SearchList_GetFirstMatching(searchDw.Code, ValueSet.getMedicalOrOtherReasonNotDoneCodeSortedList(), Code.CompareCode());
                                        if(resultCode != null)
                                        {
                                            mrIntervention.reasonNotDoneCode = resultCode.CodeStr;
                                            reasonNotDoneCodeIntvDw = searchDw;
                                        }
                                    }

                                    if(resultCode != null) ValneVo.InsertIntoSortedList(ref interventionCodeList, searchDw, DataWrapper.CompareDataTypeAndId());
                                }
                            }

                            #endregion

                            interventionWrapper foundIntv_Wrap = null;

                            bool isUpdated = false;
                            bool addReasonDone = false;
                            bool addReasonNotDone = false;

                            if(ValneVo.NotNullOrEmpty(intv_Wrap_startDateSortedList))
                            {
                                List<interventionWrapper> dateIntvList = ValneVo.SearchList_GetAllMatching(intv_Wrap_new, intv_Wrap_startDateSortedList, interventionWrapper.CompareEffectiveStartDateAndCodeAndNullflavor());
                                if(ValneVo.NotNullOrEmpty(dateIntvList))
                                {
                                    foreach(interventionWrapper dateIntv_Wrap in dateIntvList)
                                    {
                                        if(dateIntv_Wrap.Intervention == null) continue;
                                        // Among stored interventions with the same start date,
                                        // code and nullFlavor, Equals with both flags set decides
                                        // the match.
                                        if(dateIntv_Wrap.Intervention.Equals(intv_Wrap_new.Intervention, true, true))
                                        {
                                            // A candidate whose reason codes conflict, meaning
                                            // both sides have a code of the same kind and the
                                            // codes differ, is not treated as a duplicate, and the
                                            // search moves on to the next candidate.
                                            if(!string.Equals(intv_Wrap_new.Intervention.reasonDoneCode, dateIntv_Wrap.Intervention.reasonDoneCode)
                                                && !string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonDoneCode)
                                                && !string.IsNullOrEmpty(dateIntv_Wrap.Intervention.reasonDoneCode)
                                                || (!string.Equals(intv_Wrap_new.Intervention.reasonNotDoneCode, dateIntv_Wrap.Intervention.reasonNotDoneCode)
                                                && !string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonNotDoneCode)
                                                && !string.IsNullOrEmpty(dateIntv_Wrap.Intervention.reasonNotDoneCode))
                                                ) continue;


                                            foundIntv_Wrap = dateIntv_Wrap;

                                            // When only one side has a reason code of a kind, the
                                            // new code fills the stored record's empty slot; a
                                            // missing new code never clears a stored one. For
                                            // example, stored empty and new "X" copies "X" and
                                            // sets isUpdated, while stored "X" and new empty
                                            // changes nothing.
                                            if(!string.Equals(intv_Wrap_new.Intervention.reasonDoneCode, foundIntv_Wrap.Intervention.reasonDoneCode)
                                                && ((!string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonDoneCode) && string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonDoneCode))
                                                || (string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonDoneCode) && !string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonDoneCode)))
                                                || (!string.Equals(intv_Wrap_new.Intervention.reasonNotDoneCode, foundIntv_Wrap.Intervention.reasonNotDoneCode)
                                                && ((string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonNotDoneCode) && !string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonNotDoneCode))
                                                || (!string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonNotDoneCode) && string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonNotDoneCode))
                                                )
                                                )
                                                )
                                            {
                                                if(!string.Equals(intv_Wrap_new.Intervention.reasonDoneCode, foundIntv_Wrap.Intervention.reasonDoneCode)
                                                    && !string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonDoneCode) && string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonDoneCode))
                                                {
                                                    foundIntv_Wrap.Intervention.reasonDoneCode = intv_Wrap_new.Intervention.reasonDoneCode;
                                                    isUpdated = true;
                                                    addReasonDone = true;
                                                }

                                                if(!string.Equals(intv_Wrap_new.Intervention.reasonNotDoneCode, foundIntv_Wrap.Intervention.reasonNotDoneCode)
                                                    && !string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonNotDoneCode) && string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonNotDoneCode))
                                                {
                                                    foundIntv_Wrap.Intervention.reasonNotDoneCode = intv_Wrap_new.Intervention.reasonNotDoneCode;
                                                    isUpdated = true;
                                                    addReasonNotDone = true;
                                                }
                                            }

                                            // Translation codes found only on the new record are
                                            // added to the stored list, and that also requires the
                                            // stored record to be saved again.
                                            if(ValneVo.OtherListContainsItemMainListNotContains(foundIntv_Wrap.Intervention.TranslationCodeList, intv_Wrap_new.Intervention.TranslationCodeList))
                                            {
                                                List<Code> tempCodeList = foundIntv_Wrap.Intervention.TranslationCodeList;
                                                ValneVo.AddValuesFromOther(ref tempCodeList, intv_Wrap_new.Intervention.TranslationCodeList);
                                                foundIntv_Wrap.Intervention.TranslationCodeList = tempCodeList;

                                                isUpdated = true;
                                            }

                                            break;
                                        }
                                    }
                                }
                            }

                            // A matched intervention is a duplicate. Only the reason items that
                            // actually filled a gap are switched back to Imported, and the stored
                            // record is saved only if something was added to it.
                            if(foundIntv_Wrap != null)
                            {
                                matchingDw.IsDuplicate = true;

                                if(ValneVo.NotNullOrEmpty(interventionCodeList))
                                {
                                    foreach(DataWrapper intvCodeDw in interventionCodeList)
                                    {
                                        intvCodeDw.IsDuplicate = true;
                                    }
                                }

                                if(isUpdated)
                                {
                                    if(reasonDoneCodeIntvDw != null && addReasonDone)
                                    {
                                        reasonDoneCodeIntvDw.IsDuplicate = false;
                                        reasonDoneCodeIntvDw.Imported = true;
                                    }

                                    if(reasonNotDoneCodeIntvDw != null && addReasonNotDone)
                                    {
                                        reasonNotDoneCodeIntvDw.IsDuplicate = false;
                                        reasonNotDoneCodeIntvDw.Imported = true;
                                    }

                                    foundIntv_Wrap.save(true);
                                }
                            }
                            else
                            {
                                // A new intervention is saved and added to both lists, so a repeat
                                // later in this file is seen as a duplicate.
                                intv_Wrap_new.save(true);
                                ValneVo.Add(ref intv_Wrap_list, intv_Wrap_new);
                                ValneVo.InsertIntoSortedList(ref intv_Wrap_startDateSortedList, intv_Wrap_new, interventionWrapper.CompareEffectiveStartDateAndCodeAndNullflavor());

                                matchingDw.Imported = true;

                                if(ValneVo.NotNullOrEmpty(interventionCodeList))
                                {
                                    foreach(DataWrapper intvCodeDw in interventionCodeList)
                                    {
                                        intvCodeDw.Imported = true;
                                    }
                                }
                            }

                            #endregion
                        }
                    }
                }


                tmpDw = new DataWrapper_ValvaRel();
                // ReasonTobaccoUseCessationCounselingNotDone items are sorted into three cases,
                // checked in this order: cessation counseling (field -144, plus a medical reason
                // in -191), referral (-142), or an intervention record.
                tmpDw.dataType = EnumTypes_CQM.DataType.ReasonTobaccoUseCessationCounselingNotDone;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;


                        if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.509") // Provision of Tobacco Cessation Intervention
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.TobaccoUseCessationCounselingCodeRangeColl, matchingDw.Code)))
                        {
                            MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);
                            setMedCompFieldCode(mcDw, -144, SelectableItem.getTobaccoUseCessationCounselingCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -144, matchingDw);

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                            DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                // Asks again for the same start date; this returns the MedComp
                                // that is already in mcDwColl.
                                mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);
                                setMedCompFieldCode(mcDw, -191, SelectableItem.getMedicalReasonCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -191, reasonDw);
                            }
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.101.12.1046") // Referral
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.ReferralCodeRangeColl, matchingDw.Code)))
                        {
                            MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);
                            setMedCompFieldCode(mcDw, -142, SelectableItem.getReferralTypeCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -142, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && (matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.1525")
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.1527") // Primary-Care Physician (PCP) Visit
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.1528") // Encounter to Obtain Weight
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.1579") // Telephone Follow-up
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.195.12.1003") // Preventive Care and Screening: Medical Reason for Omission
                                                                  || matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.118.12.1035")) // Follow-Up to Outreach
                            || (matchingDw.Code.ValueSet == null && (CodeRangeCollection.codeInRange(dataCont.AboveNormalFollowUpCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.ReferralsWhereWeightAssessmentMayOccurCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.BelowNormalFollowUpCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.PalliativeCareCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.CounselingForNutritionCodeRangeColl, matchingDw.Code)
                            || CodeRangeCollection.codeInRange(dataCont.CounselingForPhysicalActivityCodeRangeColl, matchingDw.Code)))
                            || (!string.IsNullOrEmpty(matchingDw.Code.CodeStr)
                                && ValneVo.SearchList_GetFirstMatching(matchingDw.Code, ValueSet.getInterventionCodeSortedList(), Code.CompareCode()) != null))
                        {
                            if(!newPatient && !pullAllEADone)
                            {
                                intv_Wrap_list = getInterventionList(patient.acctid);
                                pullAllEADone = true;

                                intv_Wrap_startDateSortedList = ValneVo.getNewList(intv_Wrap_list);
                                ValneVo.Sort(ref intv_Wrap_startDateSortedList, interventionWrapper.CompareEffectiveStartDateAndCodeAndNullflavor());
                            }


                            #region Create and save interventionWrapper

                            // Matching and reason handling are the same as in the
                            // InterventionPerformed loop, although the start and end dates go to
                            // different constructor positions here.
                            MedRecIntervention mrIntervention = new MedRecIntervention(null, matchingDw.Code, matchingDw.translationCodeList, matchingDw.startDate, null, null, matchingDw.startDate, matchingDw.endDate, null, null);

                            interventionWrapper intv_Wrap_new = new interventionWrapper(mrIntervention, patient.acctid, null);

                            #region look for reason

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;

                            List<DataWrapper> matchingSubDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());

                            List<DataWrapper> interventionCodeList = null;

                            DataWrapper reasonDoneCodeIntvDw = null;
                            DataWrapper reasonNotDoneCodeIntvDw = null;

                            if(ValneVo.NotNullOrEmpty(matchingSubDataWrapList))
                            {
                                foreach(DataWrapper searchDw in matchingSubDataWrapList)
                                {
                                    if(searchDw.Code == null || string.IsNullOrEmpty(searchDw.Code.CodeStr)) continue;

                                    Code resultCode = null;

                                    if(resultCode == null)
                                    {
                                        resultCode = ValneVo.SearchList_GetFirstMatching(searchDw.Code, ValueSet.getInterventionReasonDoneCodeSortedList(), Code.CompareCode());
                                        if(resultCode != null)
                                        {
                                            mrIntervention.reasonDoneCode = resultCode.CodeStr;
                                            reasonDoneCodeIntvDw = searchDw;
                                        }
                                    }

                                    if(resultCode == null)
                                    {
                                        matchingDw.boolValue = false;

                                        resultCode = ValneVo.SearchList_GetFirstMatching(searchDw.Code, ValueSet.getMedicalOrOtherReasonNotDoneCodeSortedList(), Code.CompareCode());
                                        if(resultCode != null)
                                        {
                                            mrIntervention.reasonNotDoneCode = resultCode.CodeStr;
                                            reasonNotDoneCodeIntvDw = searchDw;
                                        }
                                    }

                                    if(resultCode != null) ValneVo.InsertIntoSortedList(ref interventionCodeList, searchDw, DataWrapper.CompareDataTypeAndId());
                                }
                            }

                            #endregion

                            interventionWrapper foundIntv_Wrap = null;

                            bool isUpdated = false;
                            bool addReasonDone = false;
                            bool addReasonNotDone = false;

                            if(ValneVo.NotNullOrEmpty(intv_Wrap_startDateSortedList))
                            {
                                List<interventionWrapper> dateIntvList = ValneVo.SearchList_GetAllMatching(intv_Wrap_new, intv_Wrap_startDateSortedList, interventionWrapper.CompareEffectiveStartDateAndCodeAndNullflavor());
                                if(ValneVo.NotNullOrEmpty(dateIntvList))
                                {
                                    foreach(interventionWrapper dateIntv_Wrap in dateIntvList)
                                    {
                                        if(dateIntv_Wrap.Intervention == null) continue;
                                        if(dateIntv_Wrap.Intervention.Equals(intv_Wrap_new.Intervention, true, true))
                                        {
                                            if(!string.Equals(intv_Wrap_new.Intervention.reasonDoneCode, dateIntv_Wrap.Intervention.reasonDoneCode)
                                                && !string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonDoneCode)
                                                && !string.IsNullOrEmpty(dateIntv_Wrap.Intervention.reasonDoneCode)
                                                || (!string.Equals(intv_Wrap_new.Intervention.reasonNotDoneCode, dateIntv_Wrap.Intervention.reasonNotDoneCode)
                                                && !string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonNotDoneCode)
                                                && !string.IsNullOrEmpty(dateIntv_Wrap.Intervention.reasonNotDoneCode))
                                                ) continue;


                                            foundIntv_Wrap = dateIntv_Wrap;

                                            if(!string.Equals(intv_Wrap_new.Intervention.reasonDoneCode, foundIntv_Wrap.Intervention.reasonDoneCode)
                                                && ((!string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonDoneCode) && string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonDoneCode))
                                                || (string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonDoneCode) && !string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonDoneCode)))
                                                || (!string.Equals(intv_Wrap_new.Intervention.reasonNotDoneCode, foundIntv_Wrap.Intervention.reasonNotDoneCode)
                                                && ((string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonNotDoneCode) && !string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonNotDoneCode))
                                                || (!string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonNotDoneCode) && string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonNotDoneCode))
                                                )
                                                )
                                                )
                                            {
                                                if(!string.Equals(intv_Wrap_new.Intervention.reasonDoneCode, foundIntv_Wrap.Intervention.reasonDoneCode)
                                                    && !string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonDoneCode) && string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonDoneCode))
                                                {
                                                    foundIntv_Wrap.Intervention.reasonDoneCode = intv_Wrap_new.Intervention.reasonDoneCode;
                                                    isUpdated = true;
                                                    addReasonDone = true;
                                                }

                                                if(!string.Equals(intv_Wrap_new.Intervention.reasonNotDoneCode, foundIntv_Wrap.Intervention.reasonNotDoneCode)
                                                    && !string.IsNullOrEmpty(intv_Wrap_new.Intervention.reasonNotDoneCode) && string.IsNullOrEmpty(foundIntv_Wrap.Intervention.reasonNotDoneCode))
                                                {
                                                    foundIntv_Wrap.Intervention.reasonNotDoneCode = intv_Wrap_new.Intervention.reasonNotDoneCode;
                                                    isUpdated = true;
                                                    addReasonNotDone = true;
                                                }
                                            }

                                            if(ValneVo.OtherListContainsItemMainListNotContains(foundIntv_Wrap.Intervention.TranslationCodeList, intv_Wrap_new.Intervention.TranslationCodeList))
                                            {
                                                List<Code> tempCodeList = foundIntv_Wrap.Intervention.TranslationCodeList;
                                                ValneVo.AddValuesFromOther(ref tempCodeList, intv_Wrap_new.Intervention.TranslationCodeList);
                                                foundIntv_Wrap.Intervention.TranslationCodeList = tempCodeList;

                                                isUpdated = true;
                                            }

                                            break;
                                        }
                                    }
                                }
                            }

                            if(foundIntv_Wrap != null)
                            {
                                matchingDw.IsDuplicate = true;

                                if(ValneVo.NotNullOrEmpty(interventionCodeList))
                                {
                                    foreach(DataWrapper intvCodeDw in interventionCodeList)
                                    {
                                        intvCodeDw.IsDuplicate = true;
                                    }
                                }

                                if(isUpdated)
                                {
                                    if(reasonDoneCodeIntvDw != null && addReasonDone)
                                    {
                                        reasonDoneCodeIntvDw.IsDuplicate = false;
                                        reasonDoneCodeIntvDw.Imported = true;
                                    }

                                    if(reasonNotDoneCodeIntvDw != null && addReasonNotDone)
                                    {
                                        reasonNotDoneCodeIntvDw.IsDuplicate = false;
                                        reasonNotDoneCodeIntvDw.Imported = true;
                                    }

                                    foundIntv_Wrap.save(true);
                                }
                            }
                            else
                            {
                                intv_Wrap_new.save(true);
                                ValneVo.Add(ref intv_Wrap_list, intv_Wrap_new);
                                ValneVo.InsertIntoSortedList(ref intv_Wrap_startDateSortedList, intv_Wrap_new, interventionWrapper.CompareEffectiveStartDateAndCodeAndNullflavor());

                                matchingDw.Imported = true;

                                if(ValneVo.NotNullOrEmpty(interventionCodeList))
                                {
                                    foreach(DataWrapper intvCodeDw in interventionCodeList)
                                    {
                                        intvCodeDw.Imported = true;
                                    }
                                }
                            }

                            #endregion
                        }
                    }
                }

                #endregion


                #region Devices

                // tmpDw may be a plain DataWrapper left from an earlier branch; only its dataType
                // is used in this search.
                tmpDw.dataType = EnumTypes_CQM.DataType.DeviceApplied;

                List<DataWrapper> device_dwList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(device_dwList))
                {
                    // Stored devices are fetched only if importProcedures has not already loaded
                    // them. After that, both sorted copies are kept updated with every save.
                    if(!newPatient && !pulledAllEhrFileDevices)
                    {
                        deviceWrapList = getDeviceList(patient.acctid);
                        pulledAllEhrFileDevices = true;

                        deviceWrapAppliedDateAndCodeSortedList = ValneVo.getNewList(deviceWrapList);
                        ValneVo.Sort(ref deviceWrapAppliedDateAndCodeSortedList, deviceWrapper.CompareAppliedDateAndCode());

                        deviceWrapFidSortedList = ValneVo.getNewList(deviceWrapList);
                        ValneVo.Sort(ref deviceWrapFidSortedList, deviceWrapper.CompareFid());
                    }

                    foreach(DataWrapper aDw in device_dwList)
                    {
                        MedRecDevice mrDevice = new MedRecDevice(null, aDw.Code, aDw.translationCodeList, aDw.startDate, aDw.startDate, null);

                        deviceWrapper deviceWrap_new = new deviceWrapper(mrDevice, patient.acctid, null);

                        List<deviceWrapper> dateDeviceWrapList = ValneVo.SearchList_GetAllMatching(deviceWrap_new, deviceWrapAppliedDateAndCodeSortedList, deviceWrapper.CompareAppliedDateAndCode());

                        deviceWrapper deviceWrap_match = null;
                        bool deviceWrap_UpdateTranslationCodeS = false;

                        if(ValneVo.NotNullOrEmpty(dateDeviceWrapList))
                        {
                            foreach(deviceWrapper dateDwId_DeviceWrap in dateDeviceWrapList)
                            {
                                if(dateDwId_DeviceWrap.MrDevice == null) continue;
                                // Among devices with the same applied date and code, Equals2
                                // confirms the match. Translation codes are merged into the stored
                                // device the same way as for problems.
                                if(dateDwId_DeviceWrap.MrDevice.Equals2(deviceWrap_new.MrDevice, true))
                                {
                                    deviceWrap_match = dateDwId_DeviceWrap;

                                    if(ValneVo.OtherListContainsItemMainListNotContains(deviceWrap_match.MrDevice.TranslationCodeList, deviceWrap_new.MrDevice.TranslationCodeList))
                                    {
                                        List<Code> tempCodeList = deviceWrap_match.MrDevice.TranslationCodeList;
                                        ValneVo.AddValuesFromOther(ref tempCodeList, deviceWrap_new.MrDevice.TranslationCodeList);
                                        deviceWrap_match.MrDevice.TranslationCodeList = tempCodeList;

                                        deviceWrap_UpdateTranslationCodeS = true;
                                    }

                                    break;
                                }
                            }
                        }

                        // A matched device marks the item a duplicate, and the stored device is
                        // saved again only if translation codes were added to it.
                        if(deviceWrap_match != null)
                        {
                            aDw.IsDuplicate = true;

                            if(deviceWrap_UpdateTranslationCodeS) deviceWrap_match.save();
                        }
                        else
                        {
                            deviceWrap_new.save();
                            ValneVo.Add(ref deviceWrapList, deviceWrap_new);
                            ValneVo.InsertIntoSortedList(ref deviceWrapAppliedDateAndCodeSortedList, deviceWrap_new, deviceWrapper.CompareAppliedDateAndCode());
                            ValneVo.InsertIntoSortedList(ref deviceWrapFidSortedList, deviceWrap_new, deviceWrapper.CompareFid());

                            aDw.Imported = true;
                        }
                    }
                }

                #endregion

                #region Macular Edema
    
                tmpDw = new DataWrapper_ValvaRel();
                // CommunicationFromProviderToProvider items carry eye-exam findings. The item's
                // own code picks a set of fields, and then finding-type and report-type sub-items
                // may write the same fields again.
                tmpDw.dataType = EnumTypes_CQM.DataType.CommunicationFromProviderToProvider;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;


                        MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);

                        MedComp mc = mcDw.Mc;

                        if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1284") // Macular Edema Findings Absent
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.MacularEdemaFindingsAbsentCodeRangeColl, matchingDw.Code)))
                        {
                            // Field -38 gets a yes/no, -190 gets the findings-absent code, and a
                            // Reason sub-item goes to -186.
                            setMedCompFieldYesNoFromCode(mcDw, -38, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -38, matchingDw);

                            setMedCompFieldCode(mcDw, -190, SelectableItem.getMacularEdemaFindingsAbsentCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -190, matchingDw);

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                            DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                setMedCompFieldCode(mcDw, -186, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -186, reasonDw);
                            }
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1320") // Macular Edema Findings Present
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.MacularEdemaFindingsPresentCodeRangeColl, matchingDw.Code)))
                        {
                            setMedCompFieldYesNoFromCode(mcDw, -38, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -38, matchingDw);

                            setMedCompFieldCode(mcDw, -189, SelectableItem.getMacularEdemaFindingsPresentCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -189, matchingDw);

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                            DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                setMedCompFieldCode(mcDw, -182, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -182, reasonDw);
                            }
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1283") // Level of Severity of Retinopathy
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.LevelOfSeverityOfRetinopathyFindingsCodeRangeColl, matchingDw.Code)))
                        {
                            // Severity findings use field -39 for the yes/no, -188 for the code
                            // and -183 for the reason.
                            setMedCompFieldYesNoFromCode(mcDw, -39, matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -39, matchingDw);

                            setMedCompFieldCode(mcDw, -188, SelectableItem.getSeverityOfRetinopathyCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -188, matchingDw);

                            tmpDw = new DataWrapper();
                            tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                            DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null)
                            {
                                setMedCompFieldCode(mcDw, -183, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -183, reasonDw);
                            }
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.464.1003.121.12.1006") // Ophthalmologist or Optometrist Note
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.ConsultantReportCodeRangeColl, matchingDw.Code)))
                        {
                            setMedCompFieldCode(mcDw, -143, SelectableItem.getConsultationReportTypeCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -143, matchingDw);
                        }


                        if(ValneVo.NotNullOrEmpty(matchingDw.dataWrapListDataTypeIdSorted))
                        {
                            DataWrapper reasonDw = null;
                            tmpDw = new DataWrapper();

                            tmpDw.dataType = EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType;
                            reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null && reasonDw.Code != null)
                            {
                                tmpDw = new DataWrapper();
                                tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                                DataWrapper reasonDw2 = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw2 != null)
                                {
                                    setMedCompFieldCode(mcDw, -186, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw2);
                                    setMedCompFieldStartAndEndDate(mcDw, -186, reasonDw2);
                                }

                                // When a reason sub-item exists, forceNegation makes the yes/no
                                // field "No" even though the finding has a code.
                                setMedCompFieldYesNoFromCode(mcDw, -38, reasonDw, reasonDw2 != null);
                                setMedCompFieldStartAndEndDate(mcDw, -38, reasonDw);

                                setMedCompFieldCode(mcDw, -190, SelectableItem.getMacularEdemaFindingsAbsentCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -190, reasonDw);

                                // The parent item copies the flags of the finding sub-item. A
                                // later sub-item block in this same pass overwrites what an
                                // earlier one copied.
                                matchingDw.IsDuplicate = reasonDw.IsDuplicate;
                                matchingDw.Imported = reasonDw.Imported;
                            }


                            tmpDw.dataType = EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType;
                            reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null && reasonDw.Code != null)
                            { 
                                tmpDw = new DataWrapper();
                                tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                                DataWrapper reasonDw2 = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw2 != null)
                                {
                                    setMedCompFieldCode(mcDw, -182, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw2);
                                    setMedCompFieldStartAndEndDate(mcDw, -182, reasonDw2);
                                }

                                setMedCompFieldYesNoFromCode(mcDw, -38, reasonDw, reasonDw2 != null);
                                setMedCompFieldStartAndEndDate(mcDw, -38, reasonDw);

                                setMedCompFieldCode(mcDw, -189, SelectableItem.getMacularEdemaFindingsPresentCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -189, reasonDw);

                                matchingDw.IsDuplicate = reasonDw.IsDuplicate;
                                matchingDw.Imported = reasonDw.Imported;
                            }


                            tmpDw.dataType = EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType;
                            reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            if(reasonDw != null && reasonDw.Code != null)
                            {
                                tmpDw = new DataWrapper();
                                tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                                DataWrapper reasonDw2 = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                                if(reasonDw2 != null)
                                {
                                    setMedCompFieldCode(mcDw, -183, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw2);
                                    setMedCompFieldStartAndEndDate(mcDw, -183, reasonDw2);
                                }

                                setMedCompFieldYesNoFromCode(mcDw, -39, reasonDw, reasonDw2 != null);
                                setMedCompFieldStartAndEndDate(mcDw, -39, reasonDw);

                                setMedCompFieldCode(mcDw, -188, SelectableItem.getSeverityOfRetinopathyCodeSortedList(), reasonDw);
                                setMedCompFieldStartAndEndDate(mcDw, -188, reasonDw);

                                matchingDw.IsDuplicate = reasonDw.IsDuplicate;
                                matchingDw.Imported = reasonDw.Imported;
                            }


                            tmpDw.dataType = EnumTypes_CQM.DataType.ConsultationReport;
                            reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                            // A consultation report sub-item needs a code string. It writes field
                            // -143 and passes its flags to the parent item.
                            if(reasonDw != null && reasonDw.Code != null && !string.IsNullOrEmpty(reasonDw.Code.CodeStr))
                            {
                                setMedCompFieldCode(mcDw, -143, SelectableItem.getConsultationReportTypeCodeSortedList(), reasonDw); 
                                setMedCompFieldStartAndEndDate(mcDw, -143, reasonDw);

                                matchingDw.IsDuplicate = reasonDw.IsDuplicate;
                                matchingDw.Imported = reasonDw.Imported;
                            }
                        }
                    }
                }

                #endregion

                #region Tobacco use

                tmpDw = new DataWrapper_ValvaRel();
                tmpDw.dataType = EnumTypes_CQM.DataType.TobaccoUse;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;


                        MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, procWrap.ImportDocEmpid, matchingDw, ref mcDwColl);

                        MedComp mc = mcDw.Mc;

                        // Tobacco user codes go to field -147 and non-user codes to -145. An item
                        // matching neither is left unmarked.
                        if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1170") // Tobacco User
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.TobaccoUserCodeRangeColl, matchingDw.Code)))
                        {
                            setMedCompFieldCode(mcDw, -147, SelectableItem.getTobaccoUserCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -147, matchingDw);
                        }
                        else if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.526.3.1189") // Tobacco Non-User
                            || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.TobaccoNonUserCodeRangeColl, matchingDw.Code)))
                        {
                            setMedCompFieldCode(mcDw, -145, SelectableItem.getTobaccoNonUserCodeSortedList(), matchingDw);
                            setMedCompFieldStartAndEndDate(mcDw, -145, matchingDw);
                        }
                    }
                }

                #endregion

                #region Insurance

                // PatientCharacteristicPayer items set the payer on the patient's first insurance
                // slot, together with the coverage start date.
                tmpDw = new DataWrapper_ValvaRel();
                tmpDw.dataType = EnumTypes_CQM.DataType.PatientCharacteristicPayer;

                matchingDataWrapList = ValneVo.SearchList_GetAllMatching(tmpDw, dataWrapList, DataWrapper.CompareDataType());

                if(ValneVo.NotNullOrEmpty(matchingDataWrapList))
                {
                    foreach(DataWrapper_ValvaRel matchingDw in matchingDataWrapList)
                    {
                        if(matchingDw.ValueCode == null || string.IsNullOrEmpty(matchingDw.ValueCode.CodeStr)) continue;

                        // Only the first insurance slot, index 0, is read and written.
                        int insId = patientDw.PatientProp.getInsuranceId(0);
                        int insPlanId = patientDw.PatientProp.getInsurancePlanId(0);

                        Insurance ins = null;
                        Insurance insKey = null;

                        // The plan id, when present, is used in preference to the insurer id as
                        // the key into procWrap.insuranceIdSortedList.
                        if(insPlanId > 0) insKey = new Insurance(insPlanId, null);
                        else if(insId > 0) insKey = new Insurance(insId, null);

                        if(insKey != null) ins = ValneVo.SearchList_GetFirstMatching(insKey, procWrap.insuranceIdSortedList, Insurance.CompareId());

                        bool updateIns = true;
                        // An update happens when no current insurance is found, or when the
                        // current one has a different payer type code.
                        if(ins != null) updateIns = !string.Equals(ins.hl7PayerTypeCode, matchingDw.ValueCode.CodeStr);

                        if(updateIns)
                        {
                            // The first stored insurance with this payer type is used. A plan that
                            // has a parent is stored as the parent insurer plus the plan id.
                            ins = NORMETOAdmin.Admin.getFirstInsuranceWithPayerTypeCode(matchingDw.ValueCode.CodeStr);

                            if(ins != null)
                            {
                                if(ins.ParentId > 0)
                                {
                                    patientDw.PatientProp.setPatientInsValue(Patient.ifields.insid, 0, ins.ParentId.ToString());
                                    patientDw.PatientProp.setPatientInsValue(Patient.ifields.insplanid, 0, ins.insid.ToString());
                                }
                                else patientDw.PatientProp.setPatientInsValue(Patient.ifields.insid, 0, ins.insid.ToString());

                                matchingDw.Imported = true;
                                patientDw.Modified = true;
                                patientDw.addDataWrap(matchingDw);
                            }
                            else
                            {
                                // When no insurance has this payer type, a placeholder named "Temp
                                // Insurance" is created and added to the shared sorted list, so
                                // later patients in the same task find it.
                                ins = new Insurance(0, null);
                                ins.Name = "Temp Insurance";
                                ins.hl7PayerTypeCode = matchingDw.ValueCode.CodeStr;

                                if(NORMETOAdmin.Admin.createIns(ins) > 0)
                                {
                                    ValneVo.InsertIntoSortedList(ref procWrap.insuranceIdSortedList, ins, Insurance.CompareId());

                                    patientDw.PatientProp.setPatientInsValue(Patient.ifields.insid, 0, ins.insid.ToString());

                                    matchingDw.Imported = true;
                                    patientDw.Modified = true;
                                    patientDw.addDataWrap(matchingDw);
                                }
                                else
                                {
                                    sb = new StringBuilder();
                                    sb.Append("Failed to create new Insurance");

                                    NORMETOErrorTracker.addStr(ref matchingDw.errorTracker, sb.ToString(), true);
                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                                    sb.Append(", skipping this DataWrap");

                                    if(procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                                    if(progressTracker != null) progressTracker.addLog(sb.ToString());

                                    // A failed insurance creation also skips the start-date step
                                    // for this item.
                                    continue;
                                }
                            }
                        }
                        else matchingDw.IsDuplicate = true;

                        string startDateStr = null;
                        // The start date is compared as a yyyyMMddHHmmss string, so a time of
                        // 14:05:09 gives a string ending in "140509". A missing start date removes
                        // the stored value.
                        if(matchingDw.startDate.HasValue) startDateStr = matchingDw.startDate.Value.ToString("yyyyMMddHHmmss");

                        string patientStartDateStr = patientDw.PatientProp.getPatientInsValue(Patient.ifields.p_startDateTime, 0);

                        if(!string.Equals(startDateStr, patientStartDateStr))
                        {
                            if(!string.IsNullOrEmpty(startDateStr)) patientDw.PatientProp.setPatientInsValue(Patient.ifields.p_startDateTime, 0, startDateStr);
                            else patientDw.PatientProp.removePatientInsValue(Patient.ifields.p_startDateTime, 0);

                            matchingDw.Imported = true;
                            patientDw.Modified = true;
                            patientDw.addDataWrap(matchingDw);
                        }
                        else matchingDw.IsDuplicate = true;
                    }
                }

                #endregion

                // The patient is saved only when an insurance item changed it. On failure, every
                // item attached to it is un-marked and receives the error.
                if(patientDw.Modified && ValneVo.NotNullOrEmpty(patientDw.DataWrapIdSortedList))
                {
                    Patient currentPatient = NORMETOAdmin.Admin.getPatient(patientDw.PatientProp.acctid, out alAddWrap);

                    if(!NORMETOAdmin.Admin.updatePatient(patientDw.PatientProp, currentPatient, true))
                    {
                        sb = new StringBuilder();
                        sb.Append("Failed to update Patient");

                        foreach(DataWrapper aDw in patientDw.DataWrapIdSortedList)
                        {
                            aDw.Imported = false;

                            NORMETOErrorTracker.addStr(ref aDw.errorTracker, sb.ToString(), true);
                        }

                        NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                        if(procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                        if(progressTracker != null) progressTracker.addLog(sb.ToString());
                    }
                }

                // Done creating and saving MedComp wrappers, now save them
                if(ValneVo.NotNullOrEmpty(mcDwColl.McDataWrapStarDateTimeSortedList))
                {
                    // Each MedComp is saved if it was modified and has items attached, or if
                    // ForceSave is set. When a save fails, all of that MedComp's items lose
                    // Imported and receive the error.
                    foreach(MedComp_DataWrap mcDw in mcDwColl.McDataWrapStarDateTimeSortedList)
                    {
                        if(!mcDw.ForceSave && (!mcDw.Modified || !ValneVo.NotNullOrEmpty(mcDw.DataWrapIdSortedList))) continue;

                        if(!NORMETOAdmin.Admin.updateMC(mcDw.Mc, true, true, false))
                        {
                            sb = new StringBuilder();
                            sb.Append("Failed to update MedComp");

                            foreach(DataWrapper aDw in mcDw.DataWrapIdSortedList)
                            {
                                if(aDw != null)
                                {
                                    aDw.Imported = false;

                                    NORMETOErrorTracker.addStr(ref aDw.errorTracker, sb.ToString(), true);
                                }
                            }

                            NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                            if(procWrap != null) NORMETOErrorTracker.addStr(ref procWrap.errorTracker, sb.ToString(), true);

                            if(progressTracker != null) progressTracker.addLog(sb.ToString());
                        }
                    }
                }

                #endregion
            }
        }


        /// <summary>
        /// Handles Procedure and Encounter items. Items in the current-medications-documented set
        /// become yes/no field -187, with an optional reason in -172. All other items become
        /// procedure records, with a DeviceApplied sub-item linked by fid and Reason and
        /// DischargeDisposition codes stored on the procedure.
        /// </summary>
        private void importProcedures(DataContainer dataCont, int? importDocEmpid, List<DataWrapper> matchingDataWrapList)
        {
            if(!ValneVo.NotNullOrEmpty(matchingDataWrapList)) return;

            DataWrapper tmpDw = null;

            foreach(DataWrapper matchingDw in matchingDataWrapList)
            {
                // Items without a code or a start date are skipped, because both the
                // classification and the MedComp date depend on them.
                if(matchingDw.Code == null || !matchingDw.startDate.HasValue) continue;

                if(matchingDw.Code.ValueSet != null && matchingDw.Code.ValueSet.Equals("2.16.840.1.113883.3.600.1.462") // Current Medications Documented
                    || (matchingDw.Code.ValueSet == null && CodeRangeCollection.codeInRange(dataCont.CurrentMedicationsDocumentedSnmdCodeRangeColl, matchingDw.Code)))
                {
                    MedComp_DataWrap mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, importDocEmpid, matchingDw, ref mcDwColl);
                    setMedCompFieldYesNoFromCode(mcDw, -187, matchingDw);
                    setMedCompFieldStartAndEndDate(mcDw, -187, matchingDw);

                    tmpDw = new DataWrapper();
                    tmpDw.dataType = EnumTypes_CQM.DataType.Reason;
                    DataWrapper reasonDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                    if(reasonDw != null)
                    {
                        mcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, importDocEmpid, matchingDw, ref mcDwColl);
                        setMedCompFieldCode(mcDw, -172, SelectableItem.getMedicalAndPatientReasonCodeSortedList(), reasonDw);
                        setMedCompFieldStartAndEndDate(mcDw, -172, reasonDw);
                    }
                }
                else
                {
                    #region Procedure

                    // Stored procedures are loaded once per run; procedureWrapList and its sorted
                    // copy then also receive every procedure saved below.
                    if(!newPatient)
                    {
                        if(!pulledAllEhrFileProcedures)
                        {
                            procedureWrapList = getProcedureList(patient.acctid);
                            pulledAllEhrFileProcedures = true;

                            procedureWrapStartDateAndCodeSortedList = ValneVo.getNewList(procedureWrapList);
                            ValneVo.Sort(ref procedureWrapStartDateAndCodeSortedList, procedureWrapper.CompareEffectiveStartDateAndCode());
                        }
                    }


                    // Looks for a device sub-item. If one exists, it is imported first so the
                    // procedure can reference its fid.
                    tmpDw = new DataWrapper();
                    tmpDw.dataType = EnumTypes_CQM.DataType.DeviceApplied;

                    DataWrapper devDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());

                    deviceWrapper foundDeviceWrap = null;

                    if(devDw != null)
                    {
                        if(!newPatient && !pulledAllEhrFileDevices)
                        {
                            deviceWrapList = getDeviceList(patient.acctid);
                            pulledAllEhrFileDevices = true;

                            deviceWrapAppliedDateAndCodeSortedList = ValneVo.getNewList(deviceWrapList);
                            ValneVo.Sort(ref deviceWrapAppliedDateAndCodeSortedList, deviceWrapper.CompareAppliedDateAndCode());

                            deviceWrapFidSortedList = ValneVo.getNewList(deviceWrapList);
                            ValneVo.Sort(ref deviceWrapFidSortedList, deviceWrapper.CompareFid());
                        }


                        // A device under a procedure is built with its start date in the second
                        // and last date positions.
                        MedRecDevice mrDevice = new MedRecDevice(null, devDw.Code, devDw.translationCodeList, devDw.startDate, null, devDw.startDate);

                        deviceWrapper deviceWrap_new = new deviceWrapper(mrDevice, patient.acctid, null);

                        List<deviceWrapper> dateDeviceWrapList = ValneVo.SearchList_GetAllMatching(deviceWrap_new, deviceWrapAppliedDateAndCodeSortedList, deviceWrapper.CompareAppliedDateAndCode());

                        bool deviceWrap_UpdateTranslationCodeS = false;

                        if(ValneVo.NotNullOrEmpty(dateDeviceWrapList))
                        {
                            foreach(deviceWrapper dateDwId_DeviceWrap in dateDeviceWrapList)
                            {
                                if(dateDwId_DeviceWrap.MrDevice == null) continue;
                                if(dateDwId_DeviceWrap.MrDevice.Equals2(deviceWrap_new.MrDevice, true))
                                {
                                    foundDeviceWrap = dateDwId_DeviceWrap;

                                    if(ValneVo.OtherListContainsItemMainListNotContains(foundDeviceWrap.MrDevice.TranslationCodeList, deviceWrap_new.MrDevice.TranslationCodeList))
                                    {
                                        List<Code> tempCodeList = foundDeviceWrap.MrDevice.TranslationCodeList;
                                        ValneVo.AddValuesFromOther(ref tempCodeList, deviceWrap_new.MrDevice.TranslationCodeList);
                                        foundDeviceWrap.MrDevice.TranslationCodeList = tempCodeList;

                                        deviceWrap_UpdateTranslationCodeS = true;
                                    }

                                    break;
                                }
                            }
                        }

                        if(foundDeviceWrap != null)
                        {
                            devDw.IsDuplicate = true;

                            if(deviceWrap_UpdateTranslationCodeS) foundDeviceWrap.save();
                        }
                        else
                        {
                            deviceWrap_new.save();
                            ValneVo.Add(ref deviceWrapList, deviceWrap_new);
                            ValneVo.InsertIntoSortedList(ref deviceWrapAppliedDateAndCodeSortedList, deviceWrap_new, deviceWrapper.CompareAppliedDateAndCode());
                            ValneVo.InsertIntoSortedList(ref deviceWrapFidSortedList, deviceWrap_new, deviceWrapper.CompareFid());

                            devDw.Imported = true;

                            // The newly saved device becomes the device this procedure links to.
                            foundDeviceWrap = deviceWrap_new;
                        }
                    }


                    SelectableItem maxiCodeSi = SelectableItem.getFromCode(matchingDw.Code);

                    int? dummyFid = null;
                    MedRecProcedure medRecProc = new MedRecProcedure(dummyFid, null, maxiCodeSi, matchingDw.translationCodeList, matchingDw.startDate, MedRecProcedure.ProcedureType.RALNEDORMedComp,
                        null, matchingDw.startDate, matchingDw.endDate);

                    procedureWrapper procWrap_new = new procedureWrapper(medRecProc, patient.acctid, null);


                    tmpDw.dataType = EnumTypes_CQM.DataType.Reason;

                    DataWrapper resDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                    // Any Reason sub-item code is stored as reasonNotDoneCode, without checking it
                    // against a code list.
                    if(resDw != null && resDw.Code != null && !string.IsNullOrEmpty(resDw.Code.CodeStr))
                        medRecProc.reasonNotDoneCode = resDw.Code.CodeStr;


                    tmpDw.dataType = EnumTypes_CQM.DataType.DischargeDisposition;

                    DataWrapper disDwDw = ValneVo.SearchList_GetFirstMatching(tmpDw, matchingDw.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());
                    if(disDwDw != null && disDwDw.Code != null && !string.IsNullOrEmpty(disDwDw.Code.CodeStr))
                        medRecProc.dischargeDispositionCode = disDwDw.Code.CodeStr;


                    procedureWrapper procWrap_match = null;

                    bool addTranslationOnly = false;

                    if(ValneVo.NotNullOrEmpty(procedureWrapStartDateAndCodeSortedList))
                    {
                        List<procedureWrapper> dateProcedureList = ValneVo.SearchList_GetAllMatching(procWrap_new, procedureWrapStartDateAndCodeSortedList, procedureWrapper.CompareEffectiveStartDateAndCode());
                        if(ValneVo.NotNullOrEmpty(dateProcedureList))
                        {
                            foreach(procedureWrapper dateProcWrap in dateProcedureList)
                            {
                                if(dateProcWrap.Procedure == null) continue;
                                if(dateProcWrap.Procedure.Equals2(procWrap_new.Procedure, true))
                                {
                                    deviceWrapper deviceVar = null;
                                    // If the stored procedure links a device, that device is found
                                    // by fid, loading the stored devices first if needed.
                                    if(dateProcWrap.Procedure.deviceFid != null && dateProcWrap.Procedure.deviceFid.Value > 0)
                                    {
                                        if(!newPatient && !pulledAllEhrFileDevices)
                                        {
                                            deviceWrapList = getDeviceList(patient.acctid);
                                            pulledAllEhrFileDevices = true;

                                            deviceWrapAppliedDateAndCodeSortedList = ValneVo.getNewList(deviceWrapList);
                                            ValneVo.Sort(ref deviceWrapAppliedDateAndCodeSortedList, deviceWrapper.CompareAppliedDateAndCode());

                                            deviceWrapFidSortedList = ValneVo.getNewList(deviceWrapList);
                                            ValneVo.Sort(ref deviceWrapFidSortedList, deviceWrapper.CompareFid());
                                        }

                                        deviceWrapper devWrapSearch = new deviceWrapper();
                                        devWrapSearch.fid = dateProcWrap.Procedure.deviceFid.Value;
                                        deviceVar = ValneVo.SearchList_GetFirstMatching(devWrapSearch, deviceWrapFidSortedList, deviceWrapper.CompareFid());
                                    }

                                    // A procedure with a device matches only a stored procedure
                                    // linked to the same device fid. A procedure without a device
                                    // matches regardless of any link the stored one has.
                                    if((foundDeviceWrap != null && deviceVar == null) || (foundDeviceWrap != null && deviceVar != null && !object.Equals(foundDeviceWrap.fid, deviceVar.fid))) continue;

                                    procWrap_match = dateProcWrap;

                                    if(ValneVo.OtherListContainsItemMainListNotContains(procWrap_match.Procedure.TranslationCodeList, procWrap_new.Procedure.TranslationCodeList))
                                    {
                                        List<Code> tempCodeList = procWrap_match.Procedure.TranslationCodeList;
                                        ValneVo.AddValuesFromOther(ref tempCodeList, procWrap_new.Procedure.TranslationCodeList);
                                        procWrap_match.Procedure.TranslationCodeList = tempCodeList;

                                        addTranslationOnly = true;
                                    }

                                    break;
                                }
                            }
                        }
                    }


                    MedComp_DataWrap procMcDw = getBestMedCompForDataWrap(patient.acctid, newPatient, importDocEmpid, matchingDw, ref mcDwColl);
                    // Every procedure picks the MedComp for its date. A newly created MedComp is
                    // forced to save, so it is written at the end of import2 even when no fields
                    // were set on it.
                    if(procMcDw.IsNew) procMcDw.ForceSave = true;

                    if(procWrap_match != null)
                    {
                        matchingDw.IsDuplicate = true;

                        if(resDw != null) resDw.IsDuplicate = true;
                        if(disDwDw != null) disDwDw.IsDuplicate = true;

                        if(addTranslationOnly) procWrap_match.save(true);
                    }
                    else
                    {
                        // The procedure stores the fid of the device it was imported with, whether
                        // that device was found or newly saved.
                        if(foundDeviceWrap != null) procWrap_new.Procedure.deviceFid = foundDeviceWrap.fid;

                        procWrap_new.save(true);
                        ValneVo.Add(ref procedureWrapList, procWrap_new);
                        ValneVo.InsertIntoSortedList(ref procedureWrapStartDateAndCodeSortedList, procWrap_new, procedureWrapper.CompareEffectiveStartDateAndCode());

                        matchingDw.Imported = true;

                        if(resDw != null) resDw.Imported = true;
                        if(disDwDw != null) disDwDw.Imported = true;
                    }

                    #endregion
                }
            }
        }


        /// <summary>
        /// Returns null for an account below 1 or an item without a start date; otherwise it picks
        /// by the item's start date.
        /// </summary>
        private static MedComp_DataWrap getBestMedCompForDataWrap(int acctid, bool newPatient, int? importDocEmpid, DataWrapper dataWrap, ref MedComp_DataWrap_Collection mcDwColl)
        {
            if(acctid < 1 || dataWrap == null || dataWrap.startDate == null) return null;
            else return getBestMedCompForStartDate(acctid, newPatient, importDocEmpid, dataWrap.startDate.Value, ref mcDwColl);
        }


        /// <summary>
        /// Finds or creates the MedComp that should hold data for a given moment. For an existing
        /// patient it first tries one already collected for the same day and then one loaded from
        /// storage. Failing those, it uses MedComp.getBestMedCompForItemStartDate over the
        /// collection, and otherwise it creates a new MedComp at midnight of that day. Anything
        /// loaded or created is added to mcDwColl so later items reuse it.
        /// </summary>
        private static MedComp_DataWrap getBestMedCompForStartDate(int acctid, bool newPatient, int? importDocEmpid, DateTime startDateTime, ref MedComp_DataWrap_Collection mcDwColl)
        {
            if(acctid < 1) return null;


            // A missing or non-positive provider id becomes 0.
            int tempDocEmpid = importDocEmpid != null && importDocEmpid.Value > 0 ? importDocEmpid.Value : 0;

            if(mcDwColl == null) mcDwColl = new MedComp_DataWrap_Collection();

            MedComp_DataWrap foundMcDw = null;
            MedComp tMc = null;

            if(!newPatient)
            {
                // The search key is dated at midnight and compared with CompareStartDate, which is
                // used here to find a collected MedComp for that calendar day.
                DateTime startDateTimeAt0 = new DateTime(startDateTime.Year, startDateTime.Month, startDateTime.Day, 0, 0, 0, 0);

                MedComp tMcKey = new MedComp(acctid, startDateTimeAt0, 0, null);
                MedComp_DataWrap tMcDwKey = new MedComp_DataWrap(tMcKey);

                foundMcDw = ValneVo.SearchList_GetFirstMatching(tMcDwKey, mcDwColl.McDataWrapStarDateTimeSortedList, MedComp_DataWrap.CompareStartDate());
                if(foundMcDw == null)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;

                    tMc = NORMETOAdmin.Admin.getMedComp(acctid, startDateTime, out alAddWrap);
                    if(tMc != null)
                    {
                        // A loaded MedComp with no provider takes the importing provider's id.
                        if(tMc.empid < 1) tMc.empid = tempDocEmpid;

                        // Marked as not new, so importProcedures does not set ForceSave on it.
                        foundMcDw = new MedComp_DataWrap(tMc, false);

                        mcDwColl.addMedCompDataWrap(foundMcDw);

                        return foundMcDw;
                    }
                }
            }


            // Reached for new patients, and for existing patients when nothing was stored for that
            // day. For new patients, the collection is the only source of candidates.
            tMc = MedComp.getBestMedCompForItemStartDate(startDateTime, mcDwColl.McStartDateTimeSortedList);

            if(tMc != null)
            {
                MedComp_DataWrap tMcDwKey = new MedComp_DataWrap(tMc);
                foundMcDw = ValneVo.SearchList_GetFirstMatching(tMcDwKey, mcDwColl.McDataWrapStarDateTimeSortedList, MedComp_DataWrap.CompareStartDateTime());
            }

            if(foundMcDw == null)
            {
                DateTime startDateTimeAt0 = new DateTime(startDateTime.Year, startDateTime.Month, startDateTime.Day, 0, 0, 0, 0);

                // New MedComps are dated at midnight; for example, an item at 15:40 creates one at
                // 00:00 on the same day. A later item from that day finds it through the lookups
                // above.
                tMc = new MedComp(acctid, startDateTimeAt0, tempDocEmpid, null);

                foundMcDw = new MedComp_DataWrap(tMc, true);

                mcDwColl.addMedCompDataWrap(foundMcDw);
            }

            return foundMcDw;
        }


        /// <summary>
        /// Writes "1" when the item has a code string and "0" when it has only a nullFlavor;
        /// otherwise it does nothing. An unchanged value marks the item a duplicate.
        /// </summary>
        private static void setMedCompFieldCheckedFromCode(MedComp_DataWrap mcDw, int fid, DataWrapper dataWrap)
        {
            if(mcDw == null || mcDw.Mc == null || dataWrap == null || dataWrap.Code == null) return;

            string mcValue = null;
            if(!string.IsNullOrEmpty(dataWrap.Code.CodeStr)) mcValue = "1";
            else if(!string.IsNullOrEmpty(dataWrap.Code.nullFlavor)) mcValue = "0";

            if(string.IsNullOrEmpty(mcValue)) return;


            MedComp mc = mcDw.Mc;

            string oldValue = mc.getValue(fid);

            if(!String.Equals(mcValue, oldValue))
            {
                mc.xml = CNIcomponent.updateXML(mc.xml, fid.ToString(), mcValue);

                mcDw.addDataWrap(dataWrap);
                mcDw.Modified = true;

                dataWrap.Imported = true;
            }
            else dataWrap.IsDuplicate = true;
        }

        /// <summary>
        /// Writes "Yes" for a code string and "No" for a nullFlavor; forceNegation writes "No" even
        /// when a code string is present. An unchanged value marks the item a duplicate.
        /// </summary>
        private static void setMedCompFieldYesNoFromCode(MedComp_DataWrap mcDw, int fid, DataWrapper dataWrap, bool forceNegation=false)
        {
            if(mcDw == null || mcDw.Mc == null || dataWrap == null || dataWrap.Code == null) return;

            string mcValue = null;
            if(!string.IsNullOrEmpty(dataWrap.Code.CodeStr) && !forceNegation) mcValue = "Yes";
            else if(!string.IsNullOrEmpty(dataWrap.Code.nullFlavor) || forceNegation) mcValue = "No";

            if(string.IsNullOrEmpty(mcValue)) return;


            MedComp mc = mcDw.Mc;

            string oldValue = mc.getValue(fid);

            if(!String.Equals(mcValue, oldValue))
            {
                mc.xml = CNIcomponent.updateXML(mc.xml, fid.ToString(), mcValue);

                mcDw.addDataWrap(dataWrap);
                mcDw.Modified = true;

                dataWrap.Imported = true;
            }
            else dataWrap.IsDuplicate = true;

            // A nullFlavor is also checked against the nullFlavor list and stored in the field
            // info for fid. That field info is saved immediately, separately from the MedComp save
            // at the end of import2.
            if(!string.IsNullOrEmpty(dataWrap.Code.nullFlavor))
            {
                SelectableItem nullflavorSi = new SelectableItem(dataWrap.Code.nullFlavor);

                SelectableItem newNullflavorSi = ValneVo.SearchList_GetFirstMatching(nullflavorSi, SelectableItem.getNullflavorCodeSortedList(), SelectableItem.CompareCode());
                if(newNullflavorSi == null) return;


                MedComp_FieldInfo mcFi = MedComp_FieldInfo_Collection.getMcFiForFid(mc.McFiColl, fid);


                SelectableItem mcFiNullflavorSi = null;

                if(!string.IsNullOrEmpty(mcFi.NullflavorCode))
                {
                    nullflavorSi = new SelectableItem(mcFi.NullflavorCode);

                    mcFiNullflavorSi = ValneVo.SearchList_GetFirstMatching(nullflavorSi, SelectableItem.getNullflavorCodeSortedList(), SelectableItem.CompareCode());
                }

                // The field info is updated when no valid nullFlavor is stored or the stored one
                // differs; an identical one marks the item a duplicate.
                if( mcFiNullflavorSi == null || !string.Equals(newNullflavorSi.Code, mcFiNullflavorSi.Code))
                {
                    mcFi.NullflavorCode = newNullflavorSi.Code;
                    mcFi.save();

                    mcDw.addDataWrap(dataWrap);
                    mcDw.Modified = true;

                    dataWrap.Imported = true;
                }
                else dataWrap.IsDuplicate = true;
            }
        }


        /// <summary>
        /// Stores a coded value as two xml entries: key fid holds the display text and key fid+"r"
        /// holds the code, so fid -142 writes "-142" and "-142r". The code must appear in
        /// siCodeSortedList, otherwise nothing is written. A nullFlavor goes to the field info
        /// instead, and translation codes the field info lacks are merged into it and saved.
        /// </summary>
        private static void setMedCompFieldCode(MedComp_DataWrap mcDw, int fid, List<SelectableItem> siCodeSortedList, DataWrapper dataWrap)
        {
            if(mcDw == null || mcDw.Mc == null || dataWrap == null || dataWrap.Code == null || (string.IsNullOrEmpty(dataWrap.Code.CodeStr) && string.IsNullOrEmpty(dataWrap.Code.nullFlavor))) return;


            MedComp mc = mcDw.Mc;


            if(!string.IsNullOrEmpty(dataWrap.Code.CodeStr))
            {
                SelectableItem aSi = new SelectableItem(dataWrap.Code.CodeStr);

                SelectableItem newSi = ValneVo.SearchList_GetFirstMatching(aSi, siCodeSortedList, SelectableItem.CompareCode());
                if(newSi == null) return;


                // The stored code is looked up in the same list, so a stored code that is not in
                // the list counts as different and gets overwritten.
                string mcCode = mc.getValue(fid + "r");

                SelectableItem mcSi = null;
                if(!string.IsNullOrEmpty(mcCode))
                {
                    aSi = new SelectableItem(mcCode);

                    mcSi = ValneVo.SearchList_GetFirstMatching(aSi, siCodeSortedList, SelectableItem.CompareCode());
                }

                if(mcSi == null || !String.Equals(newSi.Code, mcSi.Code))
                {
                    mc.xml = CNIcomponent.updateXML(mc.xml, fid.ToString(), newSi.Text);
                    mc.xml = CNIcomponent.updateXML(mc.xml, fid + "r", newSi.Code);

                    mcDw.addDataWrap(dataWrap);
                    mcDw.Modified = true;

                    dataWrap.Imported = true;
                }
                else dataWrap.IsDuplicate = true;
            }
            else if(!string.IsNullOrEmpty(dataWrap.Code.nullFlavor))
            {
                SelectableItem nullflavorSi = new SelectableItem(dataWrap.Code.nullFlavor);

                SelectableItem newNullflavorSi = ValneVo.SearchList_GetFirstMatching(nullflavorSi, SelectableItem.getNullflavorCodeSortedList(), SelectableItem.CompareCode());
                if(newNullflavorSi == null) return;


                MedComp_FieldInfo mcFi = MedComp_FieldInfo_Collection.getMcFiForFid(mc.McFiColl, fid);


                SelectableItem mcFiNullflavorSi = null;

                if(!string.IsNullOrEmpty(mcFi.NullflavorCode))
                {
                    nullflavorSi = new SelectableItem(mcFi.NullflavorCode);

                    mcFiNullflavorSi = ValneVo.SearchList_GetFirstMatching(nullflavorSi, SelectableItem.getNullflavorCodeSortedList(), SelectableItem.CompareCode());
                }

                if( mcFiNullflavorSi == null || !string.Equals(newNullflavorSi.Code, mcFiNullflavorSi.Code))
                {
                    mcFi.NullflavorCode = newNullflavorSi.Code;
                    mcFi.save();

                    mcDw.addDataWrap(dataWrap);
                    mcDw.Modified = true;

                    dataWrap.Imported = true;
                }
                else dataWrap.IsDuplicate = true;
            }


            // The translation step sets flags on the same item after the code step has, so the
            // item can end up both Imported and IsDuplicate.
            if(ValneVo.NotNullOrEmpty(dataWrap.translationCodeList))
            {
                MedComp_FieldInfo mcFi = MedComp_FieldInfo_Collection.getMcFiForFid(mc.McFiColl, fid);

                if(ValneVo.OtherListContainsItemMainListNotContains(mcFi.TranslationCodeList, dataWrap.translationCodeList))
                {
                    List<Code> tempCodeList = mcFi.TranslationCodeList;
                    ValneVo.AddValuesFromOther(ref tempCodeList, dataWrap.translationCodeList);
                    mcFi.TranslationCodeList = tempCodeList;

                    mcFi.save();

                    mcDw.addDataWrap(dataWrap);
                    mcDw.Modified = true;

                    dataWrap.Imported = true;
                }
                else dataWrap.IsDuplicate = true;
            }
        }


        /// <summary>
        /// Same as setMedCompFieldCode, but reads the item's ValueCode instead of its Code and does
        /// not merge translation codes.
        /// </summary>
        private static void setMedCompFieldValueCode(MedComp_DataWrap mcDw, int fid, List<SelectableItem> siCodeSortedList, DataWrapper dataWrap)
        {
            if(mcDw == null || mcDw.Mc == null || dataWrap == null || dataWrap.ValueCode == null || (string.IsNullOrEmpty(dataWrap.ValueCode.CodeStr) && string.IsNullOrEmpty(dataWrap.ValueCode.nullFlavor))) return;


            MedComp mc = mcDw.Mc;


            if(!string.IsNullOrEmpty(dataWrap.ValueCode.CodeStr))
            {
                SelectableItem aSi = new SelectableItem(dataWrap.ValueCode.CodeStr);

                SelectableItem newSi = ValneVo.SearchList_GetFirstMatching(aSi, siCodeSortedList, SelectableItem.CompareCode());
                if(newSi == null) return;


                string mcValueCode = mc.getValue(fid + "r");

                SelectableItem mcValueCodeSi = null;
                if(!string.IsNullOrEmpty(mcValueCode))
                {
                    aSi = new SelectableItem(mcValueCode);

                    mcValueCodeSi = ValneVo.SearchList_GetFirstMatching(aSi, siCodeSortedList, SelectableItem.CompareCode());
                }

                if(mcValueCodeSi == null || !String.Equals(newSi.Code, mcValueCodeSi.Code))
                {
                    mc.xml = CNIcomponent.updateXML(mc.xml, fid.ToString(), newSi.Text);
                    mc.xml = CNIcomponent.updateXML(mc.xml, fid + "r", newSi.Code);

                    mcDw.addDataWrap(dataWrap);
                    mcDw.Modified = true;

                    dataWrap.Imported = true;
                }
                else dataWrap.IsDuplicate = true;
            }
            else if(!string.IsNullOrEmpty(dataWrap.ValueCode.nullFlavor))
            {
                SelectableItem nullflavorSi = new SelectableItem(dataWrap.ValueCode.nullFlavor);

                SelectableItem newNullflavorSi = ValneVo.SearchList_GetFirstMatching(nullflavorSi, SelectableItem.getNullflavorCodeSortedList(), SelectableItem.CompareCode());
                if(newNullflavorSi == null) return;


                MedComp_FieldInfo mcFi = MedComp_FieldInfo_Collection.getMcFiForFid(mc.McFiColl, fid);


                SelectableItem mcFiNullflavorSi = null;

                if(!string.IsNullOrEmpty(mcFi.NullflavorCode))
                {
                    nullflavorSi = new SelectableItem(mcFi.NullflavorCode);

                    mcFiNullflavorSi = ValneVo.SearchList_GetFirstMatching(nullflavorSi, SelectableItem.getNullflavorCodeSortedList(), SelectableItem.CompareCode());
                }

                if( mcFiNullflavorSi == null || !string.Equals(newNullflavorSi.Code, mcFiNullflavorSi.Code))
                {
                    mcFi.NullflavorCode = newNullflavorSi.Code;
                    mcFi.save();

                    mcDw.addDataWrap(dataWrap);
                    mcDw.Modified = true;

                    dataWrap.Imported = true;
                }
                else dataWrap.IsDuplicate = true;
            }
        }


        /// <summary>
        /// Only "PQ" values are used. Each is parsed as a decimal and compared numerically with the
        /// stored value, so "7.0" and a stored "7" are equal and count as a duplicate. The original
        /// text is what gets written.
        /// </summary>
        private static void setMedCompFieldNumericValue(MedComp_DataWrap mcDw, int fid, DataWrapper dataWrap)
        {
            if(mcDw == null || mcDw.Mc == null || dataWrap == null) return;


            MedComp mc = mcDw.Mc;


            if(ValneVo.NotNullOrEmpty(dataWrap.numericValueList))
            {
                foreach(NumericValue nv in dataWrap.numericValueList)
                {
                    if(string.IsNullOrEmpty(nv.Type) || string.IsNullOrEmpty(nv.Value)) continue;


                    if(nv.Type == "PQ")
                    {
                        decimal? newValue = null;
                        decimal dValue = default(decimal);
                        if(decimal.TryParse(nv.Value, out dValue))
                            newValue = dValue;
                        else continue;


                        decimal? mcValue = null;
                        string tempValue = mc.getValue(fid.ToString());
                        if(!string.IsNullOrEmpty(tempValue))
                        {
                            dValue = default(decimal);
                            if(decimal.TryParse(tempValue, out dValue))
                                mcValue = dValue;
                        }


                        // A stored value that does not parse counts as missing and is overwritten.
                        if(mcValue == null || !newValue.Value.Equals(mcValue.Value))
                        {
                            mc.xml = CNIcomponent.updateXML(mc.xml, fid.ToString(), nv.Value);

                            mcDw.addDataWrap(dataWrap);
                            mcDw.Modified = true;

                            dataWrap.Imported = true;
                        }
                        else if(newValue.Value.Equals(mcValue.Value)) dataWrap.IsDuplicate = true;


                        // A unit that differs from the field info's UnitUcumCode replaces it, and
                        // the field info is saved immediately.
                        if(!string.IsNullOrEmpty(nv.Unit))
                        {
                            MedComp_FieldInfo mcFi = MedComp_FieldInfo_Collection.getMcFiForFid(mc.McFiColl, fid);


                            if(!string.Equals(nv.Unit, mcFi.UnitUcumCode))
                            {
                                mcFi.UnitUcumCode = nv.Unit;
                                mcFi.save();

                                mcDw.addDataWrap(dataWrap);
                                mcDw.Modified = true;

                                dataWrap.Imported = true;
                            }
                            else dataWrap.IsDuplicate = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each non-empty string value is compared with the same field and written over it, so when
        /// there are several values the last differing one is what remains stored.
        /// </summary>
        private static void setMedCompFieldStringValue(MedComp_DataWrap mcDw, int fid, DataWrapper dataWrap)
        {
            if(mcDw == null || mcDw.Mc == null || dataWrap == null) return;


            MedComp mc = mcDw.Mc;


            if(ValneVo.NotNullOrEmpty(dataWrap.stringValueList))
            {
                foreach(StringValue sv in dataWrap.stringValueList)
                {
                    if(string.IsNullOrEmpty(sv.Value)) continue;


                    string mcValue = mc.getValue(fid.ToString());

                    if(!string.Equals(sv.Value, mcValue))
                    {
                        mc.xml = CNIcomponent.updateXML(mc.xml, fid.ToString(), sv.Value);

                        mcDw.addDataWrap(dataWrap);
                        mcDw.Modified = true;

                        dataWrap.Imported = true;
                    }
                    else dataWrap.IsDuplicate = true;
                }
            }
        }

        
        /// <summary>
        /// The start date is compared exactly, time included, and is replaced and saved when it
        /// differs or is missing. An end date is written only when the item has one, so a missing
        /// end date never clears a stored one.
        /// </summary>
        private static void setMedCompFieldStartAndEndDate(MedComp_DataWrap mcDw, int fid, DataWrapper dataWrap)
        {
            if(mcDw == null || mcDw.Mc == null || dataWrap == null || dataWrap.startDate == null) return;

            MedComp mc = mcDw.Mc;

            MedComp_FieldInfo mcFi = MedComp_FieldInfo_Collection.getMcFiForFid(mc.McFiColl, fid);

            if(mcFi.StartDate == null || !DateTime.Equals(dataWrap.startDate.Value, mcFi.StartDate.Value))
            {
                mcFi.StartDate = dataWrap.startDate;
                mcFi.save();

                mcDw.addDataWrap(dataWrap);
                mcDw.Modified = true;

                dataWrap.Imported = true;
            }
            else dataWrap.IsDuplicate = true;

            if(dataWrap.endDate != null && (mcFi.EndDate == null || !object.Equals(dataWrap.endDate, mcFi.EndDate)))
            {
                mcFi.EndDate = dataWrap.endDate;
                mcFi.save();

                mcDw.addDataWrap(dataWrap);
                mcDw.Modified = true;

                dataWrap.Imported = true;
            }
            else if(dataWrap.endDate != null && mcFi.EndDate != null && object.Equals(dataWrap.endDate, mcFi.EndDate)) dataWrap.IsDuplicate = true;
        }

        
        /// <summary>
        /// This and the four fetch helpers below return null for an acctid below 1. import2 and
        /// importProcedures treat a null or empty result as no stored records.
        /// </summary>
        private static List<procedureWrapper> getProcedureList(int acctid)
        {
            if(acctid < 1) return null;

            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            return procedureWrapper.DataHandler.DataHandlerProp.getProcedureList(acctid, true, out alAddWrap);
        }

        
        private static List<problemWrapper> getProblemList(int acctid)
        {
            if(acctid < 1) return null;


            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            return problemWrapper.retrieveProblemsFromDatabase(acctid, out alAddWrap);
        }

        
        private static List<orderWrapper> getMedicationList(int acctid)
        {
            if(acctid < 1) return null;

            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            return orderWrapper.retrieveMedicationsFromDatabase(acctid, out alAddWrap);
        }

        private static List<interventionWrapper> getInterventionList(int acctid)
        {
            if(acctid < 1) return null;

            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            return interventionWrapper.retrieveInterventionsFromDatabase(acctid, out alAddWrap);
        }

        private static List<deviceWrapper> getDeviceList(int acctid)
        {
            if(acctid < 1) return null;

            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            return deviceWrapper.retrieveDevicesFromDatabase(acctid, out alAddWrap);
        }

        /// <summary>
        /// Builds a table for list controls. Id is the primary key; the label is "source name -
        /// Dest: destination", falling back to the id when both are empty; and the object itself
        /// goes in a third column. addNone inserts a first row with Id -1 and the given name, or
        /// "None".
        /// </summary>
        public static DataTable getDataTableForList(List<PatientDataImport> list, bool addNone, string noneName)
        {
            DataTable dt = new DataTable("PatientDataImportTable");

            DataColumn idCol = new DataColumn("Id", typeof(long));
            DataColumn sourceNamePatientNameAcctidCol = new DataColumn("SourceNamePatientNameAcctid", typeof(String));
            DataColumn pdiCol = new DataColumn("PatientDataImport", typeof(PatientDataImport));

            dt.Columns.Add(idCol);
            dt.Columns.Add(sourceNamePatientNameAcctidCol);
            dt.Columns.Add(pdiCol);
            dt.PrimaryKey = new DataColumn[] { idCol };

            if(normeto.opti.utilities.ValneVo.NotNullOrEmpty(list))
            {
                foreach(PatientDataImport pdi in list)
                {
                    DataRow dr = dt.NewRow();
                    dr["Id"] = pdi.Id;

                    StringBuilder sb = new StringBuilder();
                    if(!string.IsNullOrEmpty(pdi.SourcePatientName)) sb.Append(pdi.SourcePatientName);
                    if(!string.IsNullOrEmpty(pdi.DestinationPatientNameAndAcctid))
                    {
                        if(sb.Length > 0) sb.Append(" - ");
                        sb.Append("Dest: ").Append(pdi.DestinationPatientNameAndAcctid);
                    }
                    // With no names, the label is just the id, for example "5".
                    if(sb.Length < 1) sb.Append(pdi.Id);

                    dr["SourceNamePatientNameAcctid"] = sb.ToString();
                    dr["PatientDataImport"] = pdi;

                    dt.Rows.Add(dr);
                }
            }

            if(addNone)
            {
                DataRow dr = dt.NewRow();
                dr["Id"] = -1;
                dr["SourceNamePatientNameAcctid"] = !string.IsNullOrEmpty(noneName) ? noneName : "None";

                dt.Rows.InsertAt(dr, 0);
            }

            return dt;
        }


        /// <summary>
        /// Creates one comparer on first use and returns that same instance on later calls.
        /// </summary>
        public static IComparer<PatientDataImport> CompareId()
        {
            if(IdComparer == null) IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }

        public static IComparer<PatientDataImport> CompareDestPatientAcctid()
        {
            if(DestPatientAcctidComparer == null) DestPatientAcctidComparer = new ComparerClasses.CompareDestPatientAcctid();
            return DestPatientAcctidComparer;
        }

        /// <summary>
        /// Pairs a patient with the items that changed it, kept sorted by id, so a failed save can
        /// un-mark exactly those items.
        /// </summary>
        public class Patient_DataWrap
        {
            private bool modified;
            private Patient patient;
            private List<DataWrapper> dataWrapIdSortedList;

            public bool Modified { get { return modified; } set { modified = value; } }
            public Patient PatientProp { get { return patient; } }
            public List<DataWrapper> DataWrapIdSortedList { get { return dataWrapIdSortedList; } }


            public Patient_DataWrap() { }

            public Patient_DataWrap(Patient patient)
            {
                this.patient = patient;
            }

            /// <summary>
            /// Null items are ignored; the others are inserted in id order with
            /// DataWrapper.CompareId.
            /// </summary>
            public void addDataWrap(DataWrapper dataWrap)
            {
                if(dataWrap == null) return;

                ValneVo.InsertIntoSortedList(ref dataWrapIdSortedList, dataWrap, DataWrapper.CompareId());
            }
        }

        /// <summary>
        /// Holds the MedComp wrappers and their MedComps in two lists, each sorted by start date
        /// and time. addMedCompDataWrap inserts into both so they stay in step, and both lists are
        /// null until the first add.
        /// </summary>
        public class MedComp_DataWrap_Collection
        {
            private List<MedComp_DataWrap> mcDataWrapStarDateTimeSortedList;
            private List<MedComp> mcStartDateTimeSortedList;

            public List<MedComp_DataWrap> McDataWrapStarDateTimeSortedList { get { return mcDataWrapStarDateTimeSortedList; } }
            public List<MedComp> McStartDateTimeSortedList { get { return mcStartDateTimeSortedList; } }


            public MedComp_DataWrap_Collection() { }

            public void addMedCompDataWrap(MedComp_DataWrap mcDw)
            {
                // A wrapper without a MedComp is not added, because the second list could not hold
                // it.
                if(mcDw == null || mcDw.Mc == null) return;

                ValneVo.InsertIntoSortedList(ref mcDataWrapStarDateTimeSortedList, mcDw, MedComp_DataWrap.CompareStartDateTime());
                ValneVo.InsertIntoSortedList(ref mcStartDateTimeSortedList, mcDw.Mc, MedComp.CompareStartDateTime());
            }
        }


        /// <summary>
        /// isNew marks a MedComp created during this run. Modified and the attached items decide
        /// whether it is saved at the end of import2, and ForceSave makes it save regardless.
        /// </summary>
        public class MedComp_DataWrap
        {
            private bool isNew;
            private bool modified;
            private bool forceSave;
            private MedComp mc;
            private List<DataWrapper> dataWrapIdSortedList;


            public bool IsNew { get { return isNew; } }
            public bool Modified { get { return modified; } set { modified = value; } }
            public bool ForceSave { get { return forceSave; } set { forceSave = value; } }
            public MedComp Mc { get { return mc; } }
            public List<DataWrapper> DataWrapIdSortedList { get { return dataWrapIdSortedList; } }

            [NonSerialized, XmlIgnore]
            private static IComparer<MedComp_DataWrap> StartDateTimeComparer = null;

            [NonSerialized, XmlIgnore]
            private static IComparer<MedComp_DataWrap> StartDateComparer = null;


            public MedComp_DataWrap(MedComp mc)
            {
                this.mc = mc;
            }

            public MedComp_DataWrap(MedComp mc, bool isNew) : this(mc)
            {
                this.isNew = isNew;
            }

            public void addDataWrap(DataWrapper dataWrap)
            {
                if(dataWrap == null) return;

                ValneVo.InsertIntoSortedList(ref dataWrapIdSortedList, dataWrap, DataWrapper.CompareId());
            }

            public static IComparer<MedComp_DataWrap> CompareStartDateTime()
            {
                if(StartDateTimeComparer == null) StartDateTimeComparer = new ComparerClasses.CompareStartDateTime();
                return StartDateTimeComparer;
            }

            public static IComparer<MedComp_DataWrap> CompareStartDate()
            {
                if(StartDateComparer == null) StartDateComparer = new ComparerClasses.CompareStartDate();
                return StartDateComparer;
            }


            public class ComparerClasses
            {
                public ComparerClasses() { }

                public class CompareStartDateTime : IComparer<MedComp_DataWrap>
                {
                    public int Compare(MedComp_DataWrap a, MedComp_DataWrap b)
                    {
                        return CompareStatic(a, b);
                    }

                    /// <summary>
                    /// Wrappers without a MedComp sort first; otherwise the order is that of
                    /// MedComp.CompareStartDateTime.
                    /// </summary>
                    public static int CompareStatic(MedComp_DataWrap a, MedComp_DataWrap b)
                    {
                        if(a.mc == null)
                        {
                            if(b.mc == null) return 0;

                            return -1;
                        }
                        else
                        {
                            if(b.mc == null) return 1;

                            return MedComp.CompareStartDateTime().Compare(a.mc, b.mc);
                        }
                    }
                }

                public class CompareStartDate : IComparer<MedComp_DataWrap>
                {
                    public int Compare(MedComp_DataWrap a, MedComp_DataWrap b)
                    {
                        return CompareStatic(a, b);
                    }

                    /// <summary>
                    /// Uses the same null ordering but delegates to MedComp.CompareStartDate.
                    /// getBestMedCompForStartDate uses it for its midnight-keyed lookup of the day.
                    /// </summary>
                    public static int CompareStatic(MedComp_DataWrap a, MedComp_DataWrap b)
                    {
                        if(a.mc == null)
                        {
                            if(b.mc == null) return 0;

                            return -1;
                        }
                        else
                        {
                            if(b.mc == null) return 1;

                            return MedComp.CompareStartDate().Compare(a.mc, b.mc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs a batch import as a task. It validates the data, clones every PatientDataImport,
        /// resets the item status, and then imports each patient in order with one shared
        /// DataContainer, checking for cancellation before every step.
        /// </summary>
        public class Task : normeto.opti.utilities.NORMETOTask
        {
            public Task() { }

            public static void import(normeto.opti.utilities.NORMETOTaskData data)
            {
                // Data that is null or not a TaskData makes this throw.
                if(data == null || !(data is TaskData)) throw new System.Exception();

                TaskData procWrap = (TaskData)data;

                string logStr = "normeto.libs.CQM.PatientDataImport.Process.import(): started";
                normeto.opti.utilities.NORMETOLog.printToLog(logStr);

                if(normeto.opti.utilities.ThreadWrapper.cancelled(procWrap.threadWrap)) return;


                normeto.opti.utilities.LoadingProgressCtrl loadingProgressCtrl = null;

                // The first LoadingProgressCtrl among the task's controls, if there is one, shows
                // the progress and the log.
                if(ValneVo.NotNullOrEmpty((List<object>)procWrap.ctrlList))
                {
                    foreach(object obj in (List<object>)procWrap.ctrlList)
                    {
                        if(!(obj is LoadingProgressCtrl)) continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)obj;
                        break;
                    }
                }

                ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl);

                if(loadingProgressCtrl != null)
                    loadingProgressCtrl.initFromProgressTracker(progressTracker, procWrap.threadWrap);


                progressTracker.addLog(logStr);


                bool hasError = false;

                // An empty or missing import list is recorded as an error, and the task stops
                // before any cloning.
                if(!ValneVo.NotNullOrEmpty(procWrap.PatientDataImportList))
                {
                    hasError = true;

                    logStr = "normeto.libs.CQM.PatientDataImport.Process.import():Error: No patient data included to import";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }

                if(hasError)
                {
                    logStr = "normeto.libs.CQM.PatientDataImport.Process.import():Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    return;
                }


                if(normeto.opti.utilities.ThreadWrapper.cancelled(procWrap.threadWrap)) return;


                // Each of the three passes sets TotalActions to the list size and calls
                // incrementAction once per patient.
                progressTracker.TotalActions = procWrap.PatientDataImportList.Count;

                logStr = "normeto.libs.CQM.PatientDataImport.Process.import(): cloning PatientDataImport list";
                NORMETOLog.printToLog(logStr);
                progressTracker.addLog(logStr);

                List<PatientDataImport> patientDataImportList = null;

                for(int i = 0; i < procWrap.PatientDataImportList.Count; i++)
                {
                    if(normeto.opti.utilities.ThreadWrapper.cancelled(procWrap.threadWrap)) return;

                    logStr = "normeto.libs.CQM.PatientDataImport.Process.import(): cloning PatientDataImport list (" + (i + 1) + " of " + procWrap.PatientDataImportList.Count + ")";
                    progressTracker.addLog(logStr);

                    PatientDataImport pdi = procWrap.PatientDataImportList[i];
                    // The clones get zeroed counts and a cleared created flag, while still sharing
                    // their item lists with the originals.
                    ValneVo.Add(ref patientDataImportList, pdi.clone());


                    progressTracker.incrementAction();
                }

                // From here on the task works on the clones; the caller's original instances are
                // not the ones that get imported.
                procWrap.PatientDataImportList = patientDataImportList;


                progressTracker.TotalActions = procWrap.PatientDataImportList.Count;

                logStr = "normeto.libs.CQM.PatientDataImport.Process.import(): resetting import status of PatientDataImport list";
                NORMETOLog.printToLog(logStr);

                for(int i = 0; i < procWrap.PatientDataImportList.Count; i++)
                {
                    if(normeto.opti.utilities.ThreadWrapper.cancelled(procWrap.threadWrap)) return;

                    logStr = "normeto.libs.CQM.PatientDataImport.Process.import(): resetting import status of PatientDataImport list (" + (i + 1) + " of " + procWrap.PatientDataImportList.Count + ")";
                    progressTracker.addLog(logStr);

                    PatientDataImport pdi = procWrap.PatientDataImportList[i];
                    pdi.resetImportStatus();


                    progressTracker.incrementAction();
                }


                progressTracker.TotalActions = procWrap.PatientDataImportList.Count;

                logStr = "normeto.libs.CQM.PatientDataImport.Process.import(): importing patient data from PatientDataImport list";
                NORMETOLog.printToLog(logStr);

                // One DataContainer serves every patient and supplies the code range collections
                // used to classify items that have no value set.
                DataContainer dataCont = new DataContainer();
                for(int i = 0; i < procWrap.PatientDataImportList.Count; i++)
                {
                    if(normeto.opti.utilities.ThreadWrapper.cancelled(procWrap.threadWrap)) return;

                    logStr = "normeto.libs.CQM.PatientDataImport.Process.import(): importing patient data from PatientDataImport list (" + (i + 1) + " of " + procWrap.PatientDataImportList.Count + ")";
                    progressTracker.addLog(logStr);

                    PatientDataImport pdi = procWrap.PatientDataImportList[i];
                    // Failures during one patient's import are recorded in the trackers, and the
                    // loop continues with the next patient.
                    pdi.import(dataCont, progressTracker, procWrap);


                    progressTracker.incrementAction();
                }
            }

            /// <summary>
            /// Once the task has finished, calls the optional callback with the task data; nothing
            /// happens when no callback is set.
            /// </summary>
            public static void completed(normeto.opti.utilities.NORMETOTaskData data)
            {
                if(data == null || !(data is TaskData)) throw new System.Exception();

                TaskData procWrap = (TaskData)data;

                if(procWrap.ImportQrdaCat1Load1 != null) procWrap.ImportQrdaCat1Load1(procWrap);
            }

            public enum TaskType
            {
                Import
            }

            /// <summary>
            /// Carries the task's inputs and shared state: the importing provider id, the list of
            /// imports, the insurances sorted by id, and the completion callback. The insurance
            /// list is loaded from appDataCont for Import tasks and grows when placeholder
            /// insurances are created.
            /// </summary>
            public class TaskData : normeto.opti.utilities.NORMETOTaskData
            {
                private TaskType taskType;
                private AppDataContainer_ValvaRel appDataCont;

                /// <summary>
                /// Public and passed by ref from import2, so new insurances created for one patient
                /// are visible to the patients after it.
                /// </summary>
                public List<Insurance> insuranceIdSortedList;
                private int? importDocEmpid;

                private importQrdaCat1_load importQrdaCat1Load1;

                private List<PatientDataImport> patientDataImportList;
                private List<Patient> patientList;

                public TaskType TaskProp { get { return taskType; } }
                public AppDataContainer_ValvaRel AppDataCont { get { return appDataCont; } }
                public int? ImportDocEmpid { get { return importDocEmpid; } }

                public importQrdaCat1_load ImportQrdaCat1Load1 { get { return importQrdaCat1Load1; } set { importQrdaCat1Load1 = value; } }

                public List<PatientDataImport> PatientDataImportList
                {
                    get { return patientDataImportList; }
                    set { patientDataImportList = value; }
                }
                public List<Patient> PatientList { get { return patientList; } }

                public TaskData(normeto.opti.utilities.NORMETOTaskData.TaskAction taskAction, normeto.opti.utilities.NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async, TaskType taskType, AppDataContainer_ValvaRel appDataCont,
                    int? importDocEmpid,
                    List<PatientDataImport> patientDataImportList, List<object> ctrlList) : base(taskAction, taskCompleted, null, false, async, false, ctrlList, false)
                {
                    this.async = async;
                    this.taskType = taskType;
                    this.appDataCont = appDataCont;
                    this.importDocEmpid = importDocEmpid;

                    this.patientDataImportList = patientDataImportList;
                    patientList = null;

                    // insuranceIdSortedList stays null when appDataCont is null or the task is not
                    // an Import.
                    if(this.taskType.Equals(TaskType.Import) && this.appDataCont != null)
                        insuranceIdSortedList = this.appDataCont.getInsurances(false, true);
                }

                public delegate void importQrdaCat1_load(TaskData procWrap);
            }
        }

        public class ComparerClasses
        {
            public ComparerClasses() { }

            /// <summary>
            /// A null id sorts before any value; two null ids compare as equal.
            /// </summary>
            public class CompareId : IComparer<PatientDataImport>
            {
                public int Compare(PatientDataImport a, PatientDataImport b)
                {
                    if(a.id == null)
                    {
                        if(b.id == null) return 0;

                        return -1;
                    }
                    else
                    {
                        if(b.id == null) return 1;

                        return a.id.Value.CompareTo(b.id.Value);
                    }
                }
            }

            /// <summary>
            /// A null destination acctid sorts before any account; otherwise accounts are compared
            /// numerically.
            /// </summary>
            public class CompareDestPatientAcctid : IComparer<PatientDataImport>
            {
                public int Compare(PatientDataImport a, PatientDataImport b)
                {
                    if(a.destPatientAcctid == null)
                    {
                        if(b.destPatientAcctid == null) return 0;

                        return -1;
                    }
                    else
                    {
                        if(b.destPatientAcctid == null) return 1;

                        return a.destPatientAcctid.Value.CompareTo(b.destPatientAcctid.Value);
                    }
                }
            }
        }
    }
}
