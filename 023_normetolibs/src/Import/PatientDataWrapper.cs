/*
 * Holds one patient with its import data and writes changes back to storage. This data covers
 * insurances, authorized-user data, date-sorted MedComp and MedCompRx records, and contact lens
 * and spectacle Rx wrappers. The getSetToSaveBestMedComp methods find or create the record for a
 * date and put it into a "_save" list. save walks those lists and writes only records that are
 * missing from, or differ from, the existing wrapper's save list. It then adds records from the
 * new wrapper whose start time is not yet in this wrapper's save list. Each successful write
 * records a CrystalDataIdentifier in the caller's list, while the first failed write logs, adds a
 * tracker entry and returns false.
 */
namespace normeto.libs.Import
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using normeto.opti.utilities;
    using static normeto.libs.Import.Import;
    using normeto.libs.RX;

    /// <summary>
    /// The list properties create empty lists on first read, while the fields behind them may stay
    /// null; save and setMedCompRxes read the fields directly and check them with NotNullOrEmpty or
    /// a null test.
    /// </summary>
    public class PatientDataWrapper : DataWrapper
    {
        #region properties

        protected NORMETOErrorTracker errorTracker;

        /// <summary>
        /// MedComp lookups query storage only when this is above zero; Clone does not copy it.
        /// </summary>
        public int acctid;
        public bool ignoreAcctid;
        public Patient pat;
        /// <summary>
        /// Set by Save and cleared by reset. save writes the patient only while this is true, so a
        /// direct call to save skips the patient update unless it is set.
        /// </summary>
        public bool pat_save;
        public bool ignoreInsid;
        ImportType importType;
        public Employee attendingDoctor_emp;
        public InsuranceDataWrapper[] insDataWrapArr;
        public InsurancePlanDataWrapper[] insPlanDataWrapArr;
        private List<PatientInsuranceWrapper> patInsurances;
        /// <summary>
        /// Holds the previous authorized-user data string, which is passed as the old value to
        /// updateAuthUser and replaced after a successful update.
        /// </summary>
        public string authUser_data;
        public DataTable authUser_dt;
        /// <summary>
        /// When true, save rebuilds the data string from authUser_dt and writes it; reset does not
        /// clear this flag.
        /// </summary>
        public bool authUser_save;
        /// <summary>
        /// Cached MedComps kept in start-date-time order, with the "_save" lists holding those
        /// picked for writing; the Rx pair works the same way for Rx records.
        /// </summary>
        List<MedComp> medCompDateSortedList;
        List<MedComp> medCompDateSortedList_save;
        List<MedComp> medCompRxDateSortedList;
        List<MedComp> medCompRxDateSortedList_save;
        List<PatientContactLensRxWrapper> patContactLensRxes;
        List<PatientSpectacleRxWrapper> patSpectacleRxes;

        public InsuranceDataWrapperCollection insDataWrapColl;
        public AppointmentDataWrapperCollection apptDataWrapColl;
        public bool userCreateNew;
        public long? userImportMatchTableNumber;
        public long? userImportMatchAcctid;
        public long? autoImportMatchTableNumber;
        public long? autoImportMatchAcctid;
        public string matchingLogStr;
        public List<Patient> patSelected_acctidSorted_list;
        public List<Patient> patMatching_externalId_list;
        public List<Patient> patMatching_similarityScoreSorted_list;


        public Patient Pat { get { return pat; } set { pat = value; } }
        public ImportType ImportType { get { return importType; } set { importType = value; } }
        public List<PatientInsuranceWrapper> PatInsurances { get { if (patInsurances == null) patInsurances = new List<PatientInsuranceWrapper>(); return patInsurances; } set { patInsurances = value; } }
        public List<MedComp> MedCompDateSortedList { get { if (medCompDateSortedList == null) medCompDateSortedList = new List<MedComp>(); return medCompDateSortedList; } set { medCompDateSortedList = value; } }
        public List<MedComp> MedCompDateSortedList_save { get { if (medCompDateSortedList_save == null) medCompDateSortedList_save = new List<MedComp>(); return medCompDateSortedList_save; } set { medCompDateSortedList_save = value; } }
        public List<MedComp> MedCompRxDateSortedList { get { if (medCompRxDateSortedList == null) medCompRxDateSortedList = new List<MedComp>(); return medCompRxDateSortedList; } set { medCompRxDateSortedList = value; } }
        public List<MedComp> MedCompRxDateSortedList_save { get { if (medCompRxDateSortedList_save == null) medCompRxDateSortedList_save = new List<MedComp>(); return medCompRxDateSortedList_save; } set { medCompRxDateSortedList_save = value; } }
        public List<PatientContactLensRxWrapper> PatContactLensRxes { get { if (patContactLensRxes == null) patContactLensRxes = new List<PatientContactLensRxWrapper>(); return patContactLensRxes; } set { patContactLensRxes = value; } }
        public List<PatientSpectacleRxWrapper> PatSpectacleRxes { get { if (patSpectacleRxes == null) patSpectacleRxes = new List<PatientSpectacleRxWrapper>(); return patSpectacleRxes; } set { patSpectacleRxes = value; } }
        #endregion

        #region constructors

        public PatientDataWrapper() : base() { }
        /// <summary>
        /// Builds the insurance wrappers at once from the patient's insurances, tagged with this
        /// import type.
        /// </summary>
        public PatientDataWrapper(Patient patient, ImportType importType)
            : base()
        {
            this.pat = patient; 
            this.ImportType = importType;
            this.setPatientInsurances();
        }
        public PatientDataWrapper(NORMETOErrorTracker errorTracker) { this.errorTracker = errorTracker; }

        #endregion

        #region functions

        #region IDataWrapper implementation

        /// <summary>
        /// Clears the patient save flag, both save lists and the insurance wrappers. The cached
        /// date-sorted lists, auth-user flag and Rx wrappers are kept, so earlier lookups still
        /// answer from the cache.
        /// </summary>
        public void reset()
        {
            this.pat_save = false;
            medCompDateSortedList_save = null;
            medCompRxDateSortedList_save = null;
            patInsurances = null;
        }

        /// <summary>
        /// Uses table name "mcs" with the plain MedComp lists.
        /// </summary>
        public MedComp getSetToSaveBestMedComp(DateTime dateTime) { return getSetToSaveBestMedComp2("mcs", dateTime, ref medCompDateSortedList, ref medCompDateSortedList_save); }

        /// <summary>
        /// Uses table name "mcrx" with the Rx lists; in this case the attending doctor always
        /// overwrites the record's empid.
        /// </summary>
        public MedComp getSetToSaveBestMedCompRx(DateTime dateTime) { return getSetToSaveBestMedComp2("mcrx", dateTime, ref medCompRxDateSortedList, ref medCompRxDateSortedList_save); }

        /// <summary>
        /// Tries four sources in turn: an exact start-date-time match in the cache, a match on the
        /// date only, a storage query for this patient and date, and finally a new record. For
        /// example, with a cached 09:00 record and a request for 14:30 the same day, the exact
        /// search fails and the date-only search returns the 09:00 record.
        /// </summary>
        private MedComp getSetToSaveBestMedComp2(string tableName, DateTime dateTime, ref List<MedComp> medCompDateSortedList, ref List<MedComp> medCompDateSortedList_save)
        {
            MedComp medComp = new MedComp();

            // search for MedComp using specific date and time
            medComp.startDateTime = dateTime;
            MedComp matchingMedComp = ValneVo.SearchList_GetFirstMatching<MedComp>(medComp, medCompDateSortedList, MedComp.CompareStartDateTime());
            // try to search for MedComp using date only
            if (matchingMedComp == null)
                matchingMedComp = ValneVo.SearchList_GetFirstMatching<MedComp>(medComp, medCompDateSortedList, MedComp.CompareStartDate());
            // search all MedCompes for patient and that match the specific date
            if (matchingMedComp == null && this.acctid > 0)
            {
                MedComp.ListContainer listCont = new MedComp.ListContainer(true, tableName);
                listCont.select(acctid, dateTime, null);
                // Sorts the query results so the exact search below, and the last-element
                // fallback, follow the start-date-time ordering as sorted.
                listCont.sort(MedComp.CompareStartDateTime(), false);
                matchingMedComp = listCont.search_getFirstMatching(medComp, MedComp.CompareStartDateTime());
                if (matchingMedComp == null && ValneVo.NotNullOrEmpty(listCont.list))
                    matchingMedComp = ValneVo.getValueAtIndex(listCont.list, listCont.list.Count - 1);
                if (MedComp.ListContainer.NotNullOrEmpty(listCont))
                    ValneVo.InsertListIntoSortedList(ref medCompDateSortedList, listCont.list, MedComp.CompareStartDateTime());
            }
            if (matchingMedComp == null)
            {
                // A new record is created only when every search failed; it is cached so later
                // calls for this time find it.
                matchingMedComp = new MedComp(this.acctid, dateTime, 0);
                ValneVo.InsertIntoSortedList(ref medCompDateSortedList, matchingMedComp, MedComp.CompareStartDateTime());
            }
            // The doctor's empid fills only records with no employee (empid below 1), except in
            // the Rx table, where it always replaces the existing value.
            if (this.attendingDoctor_emp != null && (matchingMedComp.empid < 1 || string.Equals(tableName, "mcrx")))
                matchingMedComp.empid = this.attendingDoctor_emp.empid;
            // insert modified MedComp into save list
            ValneVo.InsertIntoSortedList(ref medCompDateSortedList_save, matchingMedComp, MedComp.CompareStartDateTime());
            return matchingMedComp;
        }

        /// <summary>
        /// Deep-copies the patient and every entry of the four MedComp lists into new MedComp
        /// objects. It rebuilds the insurance wrappers, and builds the Rx wrappers from the copied
        /// Rx save list without querying storage. Reading the list properties here also creates
        /// empty lists on this wrapper. acctid, auth-user data, the doctor and the matching fields
        /// are not copied.
        /// </summary>
        public object Clone(ImportType importType)
        {
            PatientDataWrapper clone = new PatientDataWrapper();
            clone.ImportType = importType;
            clone.Pat = new Patient();
            clone.Pat.Copy(pat, true, true);
            clone.setPatientInsurances();
            MedCompDateSortedList.ForEach(m => clone.MedCompDateSortedList.Add(new MedComp(mc => { mc.Copy(m, true, true); })));
            MedCompDateSortedList_save.ForEach(m => clone.MedCompDateSortedList_save.Add(new MedComp(mc => { mc.Copy(m, true, true); })));
            MedCompRxDateSortedList.ForEach(m => clone.MedCompRxDateSortedList.Add(new MedComp(mc => { mc.Copy(m, true, true); })));
            MedCompRxDateSortedList_save.ForEach(m => clone.MedCompRxDateSortedList_save.Add(new MedComp(mc => { mc.Copy(m, true, true); })));
            clone.setMedCompRxes(false);
            return clone;
        }

        /// <summary>
        /// Always reports inequality, whatever other is.
        /// </summary>
        public bool Equals(DataWrapper other) 
        { 
            return false; 
        }

        /// <summary>
        /// Forces the patient update, unlike a direct save call; save's bool result and
        /// importMethod are dropped, so failures show only in errorTracker.
        /// </summary>
        public void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, ImportMethod importMethod)
        {
            this.pat_save = true;
            save(newData, existing, ref crystalDataIdentList, ref errorTracker);
        }

        #endregion IDataWrapper implementation

        public bool save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> importIdentList, ref NORMETOErrorTracker errorTracker)
        {
            StringBuilder strBuilder_err = null;
            CrystalDataIdentifier crystalDataIdent = null;

            // get new patient data
            PatientDataWrapper patData_new = null;
            // Loads each side's patient insurances before the patient comparisons below.
            if (newData != null && newData is PatientDataWrapper)
            {
                patData_new = (PatientDataWrapper)newData;
                patData_new.pat.setPatientInsurances();
            }

            // get existing storage patient data
            PatientDataWrapper patData_exist = null;
            if (existing != null && existing is PatientDataWrapper)
            {
                patData_exist = (PatientDataWrapper)existing;
                patData_exist.pat.setPatientInsurances();
            }

            // PATIENT
            if (this.pat_save)
            {
                pat.setPatientInsurances();
                // A missing existing wrapper, or an unequal stored patient, triggers the write; an
                // equal one skips it.
                if ((patData_exist == null) || (!object.Equals(this.pat, patData_exist.pat)))
                {
                    if (this.pat.sqlUpdate<Patient>() == false)
                    {
                        strBuilder_err = new StringBuilder("Failed to update patient");
                        NORMETOLog.printToLog(strBuilder_err.ToString());
                        NORMETOErrorTracker.addStr(ref errorTracker, strBuilder_err.ToString(), true);
                        return false;
                    }
                }
            }

            // The Patient identifier is recorded even when pat_save is false and nothing was
            // written.
            crystalDataIdent = new CrystalDataIdentifier(CrystalDataType.Patient, null, this.pat.acctid, null, null, null);
            ValneVo.ReplaceMatching<CrystalDataIdentifier>(ref importIdentList, crystalDataIdent, CrystalDataIdentifier.CompareDataTypeAndTableNumberAndId());

            // authorization
            if (this.authUser_save)
            {
                string authUser_dataNew = Utilities.getDataTableDataString(this.authUser_dt);

                if (!NORMETOAdmin.Admin.updateAuthUser(pat.acctid, authUser_dataNew, this.authUser_data))
                {
                    strBuilder_err = new StringBuilder("Failed to update patient authorized user data");
                    NORMETOLog.printToLog(strBuilder_err.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, strBuilder_err.ToString(), true);
                    return false;
                }
                // Storing the new string makes it the old value for the next update.
                this.authUser_data = authUser_dataNew;
            }

            // MedComps
            if (ValneVo.NotNullOrEmpty(this.medCompDateSortedList_save))
            {
                // Each record is matched by start date time against the existing wrapper's save
                // list, and only unmatched or unequal records are written, each followed by its
                // identifier.
                foreach (MedComp medCompSave in this.medCompDateSortedList_save)
                {
                    MedComp medCompExist = null;
                    if (patData_exist != null)
                        medCompExist = ValneVo.SearchList_GetFirstMatching(medCompSave, patData_exist.medCompDateSortedList_save, MedComp.CompareStartDateTime());
                    if ((medCompExist == null) || (!object.Equals(medCompSave, medCompExist)))
                    {
                        if (!NORMETOAdmin.Admin.updateMC(medCompSave))
                        {
                            strBuilder_err = new StringBuilder("Failed to update existing MedComp");
                            NORMETOLog.printToLog(strBuilder_err.ToString());
                            NORMETOErrorTracker.addStr(ref errorTracker, strBuilder_err.ToString(), true);
                            return false;
                        }
                        crystalDataIdent = new CrystalDataIdentifier(CrystalDataType.MedComp, null, pat.acctid, null, medCompSave.id, medCompSave.startDateTime);
                        ValneVo.ReplaceMatching<CrystalDataIdentifier>(ref importIdentList, crystalDataIdent, CrystalDataIdentifier.CompareDataTypeAndTableNumberAndId());
                    }
                }
            }

            // MedCompRXes (new imported MedCompRXes)
            if (patData_new != null && ValneVo.NotNullOrEmpty(patData_new.medCompRxDateSortedList_save))
            {
                foreach (MedComp medCompRx in patData_new.medCompRxDateSortedList_save)
                {
                    medCompRx.setSpectacleRXes();
                    medCompRx.setContactLensRXes();
                }
            }

            // MedCompRXes (existing storage MedCompRXes)
            if (patData_exist != null && ValneVo.NotNullOrEmpty(patData_exist.medCompRxDateSortedList_save))
            {
                foreach (MedComp medCompRx in patData_exist.medCompRxDateSortedList_save)
                {
                    medCompRx.setSpectacleRXes();
                    medCompRx.setContactLensRXes();
                }
            }

            // update storage MedCompRXes
            if (ValneVo.NotNullOrEmpty(this.medCompRxDateSortedList_save))
            {
                foreach (MedComp medCompRxUpdate in this.medCompRxDateSortedList_save)
                {
                    medCompRxUpdate.setSpectacleRXes();
                    medCompRxUpdate.setContactLensRXes();
                    MedComp medCompRxExist = null;
                    if (patData_exist != null)
                        medCompRxExist = ValneVo.SearchList_GetFirstMatching(medCompRxUpdate, patData_exist.medCompRxDateSortedList_save, MedComp.CompareStartDateTime());
                    // A changed or unmatched Rx record is written with updateMCRX and recorded as
                    // a MedCompRx identifier with its id and start date time.
                    if ((medCompRxExist == null) || (!object.Equals(medCompRxUpdate, medCompRxExist)))
                    {
                        if (!NORMETOAdmin.Admin.updateMCRX(medCompRxUpdate))
                        {
                            strBuilder_err = new StringBuilder("Failed to update existing MedCompRX");
                            NORMETOLog.printToLog(strBuilder_err.ToString());
                            NORMETOErrorTracker.addStr(ref errorTracker, strBuilder_err.ToString(), true);
                            return false;
                        }
                        crystalDataIdent = new CrystalDataIdentifier(CrystalDataType.MedCompRx, null, pat.acctid, null, medCompRxUpdate.id, medCompRxUpdate.startDateTime);
                        ValneVo.ReplaceMatching<CrystalDataIdentifier>(ref importIdentList, crystalDataIdent, CrystalDataIdentifier.CompareDataTypeAndTableNumberAndId());
                    }
                }
            }

            // Adds records from the new wrapper whose start date time is not already in this
            // wrapper's save list, after moving them to this patient's acctid.
            if (newData != null)
            {
                // add new MedComps
                if (ValneVo.NotNullOrEmpty(patData_new.medCompDateSortedList_save))
                {
                    foreach (MedComp newMedComp in patData_new.medCompDateSortedList_save)
                    {
                        // The acctid is reassigned before the search and write, so imported
                        // records are stored under this patient.
                        newMedComp.acctid = pat.acctid;
                        MedComp medCompExist = ValneVo.SearchList_GetFirstMatching<MedComp>(newMedComp
                            , medCompDateSortedList_save, MedComp.CompareStartDateTime());
                        // A record whose start time is already in this wrapper's save list is
                        // skipped, because the loops above have already written it.
                        if (medCompExist == null)
                        {
                            if (!NORMETOAdmin.Admin.updateMC(newMedComp))
                            {
                                strBuilder_err = new StringBuilder("Failed to add new MedComp");
                                NORMETOLog.printToLog(strBuilder_err.ToString());
                                NORMETOErrorTracker.addStr(ref errorTracker, strBuilder_err.ToString(), true);
                                return false;
                            }
                            crystalDataIdent = new CrystalDataIdentifier(CrystalDataType.MedComp, null, pat.acctid, null, newMedComp.id, newMedComp.startDateTime);
                            ValneVo.ReplaceMatching<CrystalDataIdentifier>(ref importIdentList, crystalDataIdent, CrystalDataIdentifier.CompareDataTypeAndTableNumberAndId());
                        }
                    }
                }
                // add new MedCompRxes
                if (ValneVo.NotNullOrEmpty(patData_new.medCompRxDateSortedList_save))
                {
                    foreach (MedComp newMedCompRx in patData_new.medCompRxDateSortedList_save)
                    {
                        newMedCompRx.acctid = pat.acctid;
                        MedComp medCompRxExist = ValneVo.SearchList_GetFirstMatching<MedComp>(newMedCompRx
                            , medCompRxDateSortedList_save, MedComp.CompareStartDateTime());
                        if (medCompRxExist == null)
                        {
                            if (!NORMETOAdmin.Admin.updateMCRX(newMedCompRx))
                            {
                                strBuilder_err = new StringBuilder("Failed to add new MedCompRX");
                                NORMETOLog.printToLog(strBuilder_err.ToString());
                                NORMETOErrorTracker.addStr(ref errorTracker, strBuilder_err.ToString(), true);
                                return false;
                            }
                            crystalDataIdent = new CrystalDataIdentifier(CrystalDataType.MedCompRx, null, pat.acctid, null, newMedCompRx.id, newMedCompRx.startDateTime);
                            ValneVo.ReplaceMatching<CrystalDataIdentifier>(ref importIdentList, crystalDataIdent, CrystalDataIdentifier.CompareDataTypeAndTableNumberAndId());
                        }
                    }
                }
            }

            return true;
        }

        public void setPatientInsurances()
        {
            // Builds wrappers only while the list is empty and the patient has insurances, so
            // repeated calls add no duplicates; reset empties the list so the next call rebuilds
            // it.
            if (this.Pat != null && PatInsurances.Count == 0 && this.Pat.PatientInsurances.Count > 0)
            {
                foreach (PatientInsurance patIns in this.Pat.PatientInsurances)
                {
                    PatientInsuranceWrapper patInsWrap = new PatientInsuranceWrapper() { ImportType = this.ImportType, PatIns = patIns };
                    this.PatInsurances.Add(patInsWrap);
                }
            }
        }

        /// <summary>MAKES A QUERY</summary>
        public void setMedCompRxes(bool canRetrieveFromDb = true)
        {
            // Setting these to null lets the getters start fresh empty lists, so the wrappers are
            // rebuilt rather than appended to.
            PatContactLensRxes = null;
            PatSpectacleRxes = null;
            AuditLog_RecordAction.AddWrapper auditLogAddWrap;
            // Tests the field, not the property, because the property would create an empty list
            // and block the query. Storage is read only when no Rx save list exists and
            // canRetrieveFromDb is true.
            if (this.medCompRxDateSortedList_save == null & canRetrieveFromDb)
                this.MedCompRxDateSortedList_save = NORMETOAdmin.Admin.getMedCompRX(this.pat.acctid, out auditLogAddWrap).ToList();
            if (ValneVo.NotNullOrEmpty(this.MedCompRxDateSortedList_save))
            {
                foreach (MedComp medCompRx in this.MedCompRxDateSortedList_save)
                {
                    if (medCompRx.ContactLensRXes.Count > 0)
                    {
                        foreach (ContactLensRX clRx in medCompRx.ContactLensRXes)
                        {
                            // Empty Rx entries get no wrapper, so PatContactLensRxes and
                            // PatSpectacleRxes hold only the non-empty prescriptions of every
                            // saved Rx record.
                            if (clRx.isEmpty())
                                continue;
                            PatientContactLensRxWrapper patRxWrap = new PatientContactLensRxWrapper() { ImportType = this.ImportType, Rx = clRx };
                            this.PatContactLensRxes.Add(patRxWrap);
                        }
                    }
                    if (medCompRx.SpectacleRXes.Count > 0)
                    {
                        foreach (SpectacleRX spRx in medCompRx.SpectacleRXes)
                        {
                            if (spRx.isEmpty())
                                continue;
                            PatientSpectacleRxWrapper patRxWrap = new PatientSpectacleRxWrapper() { ImportType = this.ImportType, Rx = spRx };
                            this.PatSpectacleRxes.Add(patRxWrap);
                        }
                    }
                }
            }
        }

        #endregion functions
    }

}
