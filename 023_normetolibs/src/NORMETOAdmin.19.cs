/*
 * Reads and writes a patient account's clinical records, plus the web, email, disclosure and
 * authorization data tied to it. Clinical items are stored as numbered EHR files. A getter fetches
 * the account's files of one number through Admin.getEHRFiles, turns each file's bytes back into
 * an object from XML, tags it with its file id and number, and returns the list. Each save method
 * serializes an object to XML bytes and hands it to saveEhrFile under its number. Medcomp-based
 * getters walk the account's medcomps and collect their diagnoses, problems or drugs instead.
 * Audit-log wrappers go out through out parameters and are labelled or merged only while the audit
 * log is enabled; web users, messages and logs are forwarded to getCbean(), and authorization,
 * disclosure, decision and email records to Data.
 */
using NORMETO.VSP.Interface;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Net.Mail;

namespace normeto.libs
{
    public partial class NORMETOAdmin: IAdmin
    {
        /// <summary>
        /// Get Observations from RALNEDOR with minimal parameter requirements
        /// </summary>
        public List<Observation> getObservations(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passes null for both dates and false for ignoreAuditLog, so the audit wrapper is
            // labelled whenever the audit log is enabled.
            return getObservations(acctid, null, null, out alAddWrap);
        }

        public List<Observation> getObservations(int acctid, DateTime? startDate, DateTime? endDate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getObservations(acctid, startDate, endDate, false, out alAddWrap);
        }

        public List<Observation> getObservations(int acctid, DateTime? startDate, DateTime? endDate, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<Observation> observations = new List<Observation>();

            // File number 16 is the number saveObservation writes to, so observations saved there
            // are read back here. startDate and endDate go to the fetch unchanged.
            File[] files = Admin.getEHRFiles(acctid, 16, startDate, endDate, ignoreAuditLog, out alAddWrap);

            // The wrapper is labelled "Observations" only when audit logging is on and the caller
            // did not ask to ignore it. Otherwise it goes out exactly as getEHRFiles set it.
            if (AuditLog_Status.auditLogIsEnabled() && !ignoreAuditLog)
            {
                AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Observations");
            }

            for (int i = 0; i < files.Length; i++)
            {
                // Each file's byte data is converted back to a string and deserialized as an
                // Observation. The object then carries its source file id and the number 16 back
                // to the caller, and removeEHRFile takes such an fid.
                Observation obs = NORMETOAdmin.Deserialize<Observation>(ByteArrayToStr(files[i].data), true);
                obs.fid = files[i].fid;
                obs.fileNumber = 16;

                observations.Add(obs);
            }
            return observations;
        }

        /// <summary>
        /// Get the Problem Diagnosis from RALNEDOR eHRFiles with minimal parameter requirements
        /// </summary>
        public List<problemWrapper> getEHRFileDiags(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getEHRFileDiags(acctid, false, out alAddWrap);
        }

        public List<problemWrapper> getEHRFileDiags(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<problemWrapper> problems = new List<problemWrapper>();

            // File number 17 is the number saveDiagInternal writes to. This overload takes no date
            // range.
            File[] files = Admin.getEHRFiles(acctid, 17, ignoreAuditLog, out alAddWrap);

            if (AuditLog_Status.auditLogIsEnabled() && !ignoreAuditLog)
            {
                AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Problem");
            }

            for (int i = 0; i < files.Length; i++)
            {
                MedRecProblem medProb = NORMETOAdmin.Deserialize<MedRecProblem>(
                    ByteArrayToStr(files[i].data), true);

                // A problem with no medRecDate of its own takes the date of the file it was read
                // from.
                if (!medProb.medRecDate.HasValue)
                    medProb.medRecDate = files[i].date;
                // Tagged RALNEDOR, with source RALNEDOR, so these problems can be told apart from medcomp
                // and external ones.
                medProb.importType = MedRecProblem.importDiagType.RALNEDOR;
                medProb.source = problemWrapper.SourceType.RALNEDOR.ToString();
                // Each problem is wrapped with the account id. The wrapper's fid and filenumber
                // point back to the source file.
                problemWrapper prob = new problemWrapper(medProb, acctid);

                prob.fid = files[i].fid;
                prob.filenumber = 17;
                problems.Add(prob);
            }

            return problems;
        }

        /// <summary>
        /// Get the Problem Diagnosis from RALNEDOR med recs with minimal parameter requirements
        /// </summary>
        public List<problemWrapper> getMedRecDiagsExternal(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecDiagsExternal(acctid, false, out alAddWrap);
        }

        public List<problemWrapper> getMedRecDiagsExternal(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecDiagsExternal(acctid, null, null, ignoreAuditLog, out alAddWrap);
        }

        public List<problemWrapper> getMedRecDiagsExternal(int acctid, DateTime? startDate, DateTime? endDate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedRecDiagsExternal(acctid, startDate, endDate, false, out alAddWrap);
        }

        public List<problemWrapper> getMedRecDiagsExternal(int acctid, DateTime? startDate, DateTime? endDate, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<problemWrapper> problems = new List<problemWrapper>();

            // File number 13 is the number saveDiagExternal writes to. The date range is passed to
            // the fetch as given.
            File[] files = Admin.getEHRFiles(acctid, 13, startDate, endDate, ignoreAuditLog, out alAddWrap);

            if (AuditLog_Status.auditLogIsEnabled() && !ignoreAuditLog)
            {
                AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Problem (External)");
            }

            for (int i = 0; i < files.Length; i++)
            {
                MedRecProblem medProb = NORMETOAdmin.Deserialize<MedRecProblem>(
                    ByteArrayToStr(files[i].data), true);

                // A file whose deserialization yields null is skipped, so the returned list can be
                // shorter than the number of files fetched.
                if (medProb == null)
                {
                    continue;
                }

                // Tagged Imported, with source External, so these problems stay distinct from
                // internal RALNEDOR diagnoses.
                medProb.importType = MedRecProblem.importDiagType.Imported;
                medProb.source = problemWrapper.SourceType.External.ToString();
                problemWrapper prob = new problemWrapper(medProb, acctid);

                prob.fid = files[i].fid;
                prob.filenumber = 13;
                problems.Add(prob);
            }

            return problems;
        }

        /// <summary>
        /// Saves the Immunization to RALNEDOR eHRFile
        /// </summary>
        public void saveImmunization(int acctid, Immunization i)
        {
            // Serialize to XML, convert to bytes, and store under file number 2 with
            // DataViewType.Immunization; every save method below follows this same three-step
            // pattern.
            string xml = XmlSerializeToString(i);
            byte[] convertedXml = Wrapper.StrToByteArray(xml);
            saveEhrFile(acctid, 2, convertedXml, DataViewType.Immunization);
        }

        /// <summary>
        /// Saves the External Medication to RALNEDOR EHRFile
        /// </summary>
        /// <param name="ignoreHl7Sync">ignores hl7???</param>
        public void saveMedicationExternal(int acctid, orderWrapper i, bool ignoreHl7Sync, int empid = 0)
        {
            // LastModifiedDate is stamped with the local time before serializing, so the stored
            // XML carries the save time. The wrapper's Order is changed in place for the caller
            // too. External medications go to file 14, with ignoreHl7Sync and empid passed
            // through; empid defaults to 0.
            i.Order.LastModifiedDate = DateTime.Now;
            string xml = XmlSerializeToString(i.Order);
            byte[] convertedXml = Wrapper.StrToByteArray(xml);
            saveEhrFile(acctid, 14, convertedXml, DataViewType.None, ignoreHl7Sync, empid);
        }

        /// <summary>
        /// Saves the Internal Medication to RALNEDOR EHRFile
        /// </summary>
        public void saveMedicationInternal(int acctid, orderWrapper i)
        {
            // Internal medications are stamped the same way but stored under file 7. They use the
            // saveEhrFile overload without the HL7 flag or employee id.
            i.Order.LastModifiedDate = DateTime.Now;
            string xml = XmlSerializeToString(i.Order);
            byte[] convertedXml = Wrapper.StrToByteArray(xml);
            saveEhrFile(acctid, 7, convertedXml, DataViewType.None);
        }

        /// <summary>
        /// Saves the External Allergy to RALNEDOR EHRFile
        /// </summary>
        public void saveAllergyExternal(int acctid, drugallergyWrapper i)
        {
            i.allergy.LastModifiedDate = DateTime.Now;

            // A start date left at DateTime.MinValue is filled in. It takes the end date when that
            // is set, otherwise the current time. For example, an allergy with only an end date
            // gets a start equal to that end date.
            if (i.allergy.StartDate == DateTime.MinValue)
            {
                if (i.allergy.EndDate != DateTime.MinValue)
                {
                    i.allergy.StartDate = i.allergy.EndDate;
                }
                else
                {
                    i.allergy.StartDate = DateTime.Now;
                }
            }
            
            // A null or empty ID, Reaction, Severity or Status becomes string.Empty. The four
            // fields are therefore never null when the allergy is serialized.
            if (string.IsNullOrEmpty(i.allergy.ID)) i.allergy.ID = string.Empty;
            if (string.IsNullOrEmpty(i.allergy.Reaction)) i.allergy.Reaction = string.Empty;
            if (string.IsNullOrEmpty(i.allergy.Severity)) i.allergy.Severity = string.Empty;
            if (string.IsNullOrEmpty(i.allergy.Status)) i.allergy.Status = string.Empty;

            string xml = XmlSerializeToString(i.allergy);
            byte[] convertedXml = Wrapper.StrToByteArray(xml);
            // External allergies are stored under file number 15.
            saveEhrFile(acctid, 15, convertedXml, DataViewType.None);
        }

        /// <summary>
        /// Saves the Internal Allergy to RALNEDOR EHRFile
        /// </summary>
        public void saveAllergyInternal(int acctid, drugallergyWrapper i)
        {
            // Same preparation as saveAllergyExternal: stamp, default the start date, empty the
            // null strings. Only the file number, 8, differs.
            i.allergy.LastModifiedDate = DateTime.Now;

            if (i.allergy.StartDate == DateTime.MinValue)
            {
                if (i.allergy.EndDate != DateTime.MinValue)
                {
                    i.allergy.StartDate = i.allergy.EndDate;
                }
                else
                {
                    i.allergy.StartDate = DateTime.Now;
                }
            }

            if (string.IsNullOrEmpty(i.allergy.ID)) i.allergy.ID = string.Empty;
            if (string.IsNullOrEmpty(i.allergy.Reaction)) i.allergy.Reaction = string.Empty;
            if (string.IsNullOrEmpty(i.allergy.Severity)) i.allergy.Severity = string.Empty;
            if (string.IsNullOrEmpty(i.allergy.Status)) i.allergy.Status = string.Empty;

            string xml = XmlSerializeToString(i.allergy);
            byte[] convertedXml = Wrapper.StrToByteArray(xml);
            saveEhrFile(acctid, 8, convertedXml, DataViewType.None);
        }

        /// <summary>
        /// Saves the External Diagnosis to RALNEDOR EHRFile with an option to ignore hl7
        /// </summary>
        /// <param name="ignoreHl7Sync">Ignores HL7 during the save</param>
        public void saveDiagExternal(int acctid, problemWrapper i, bool ignoreHl7Sync)
        {
            // The problem is stored under file 13, the number getMedRecDiagsExternal reads.
            // ignoreHl7Sync is passed through with an employee id of 0.
            string xml = XmlSerializeToString(i.Problem);
            byte[] convertedXml = Wrapper.StrToByteArray(xml);
            saveEhrFile(acctid, 13, convertedXml, DataViewType.None, ignoreHl7Sync, 0);
        }

        /// <summary>
        /// Saves the Internal Diagnosis to RALNEDOR EHRFile
        /// </summary>
        public void saveDiagInternal(int acctid, problemWrapper i)
        {
            // The problem is stored under file 17, the number getEHRFileDiags reads, without the
            // HL7 flag.
            string xml = XmlSerializeToString(i.Problem);
            byte[] convertedXml = Wrapper.StrToByteArray(xml);
            saveEhrFile(acctid, 17, convertedXml, DataViewType.None);
        }

        /// <summary>
        /// Get the Problem Diagnosis header from Medcomps with minimal parameter requirements
        /// </summary>
        public List<MedRecProblem> getMedCompDiags(int acctid, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // alAddWrap starts null and is built only by merging each medcomp's wrappers while
            // audit logging is on, so it stays null when logging is off.
            alAddWrap = null;

            List<MedRecProblem> problems = new List<MedRecProblem>();

            AuditLog_RecordAction.AddWrapper alAddWrapMedComp = null;
            MedComp[] medcomps = getMedComp(acctid, out alAddWrapMedComp);

            // The diagnosis-code fields are read once and shared by every medcomp. They tell
            // getMedRecDiags which fields of the medcomp to read.
            Field[] visibleDiagFields = ValneVo.ToArray(DataBean.getFieldsOfType(Field.FieldType.diagCode, true, appDataCont));

            for (int i = 0; i < medcomps.Length; i++)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                // Each medcomp contributes two sources: diagnoses read from its diagnosis fields,
                // and its problem list.
                problems.AddRange(medcomps[i].getMedRecDiags(visibleDiagFields, out alAddWrapTemp));

                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                }

                List<MedRecProblem> probsTemp = medcomps[i].getMedRecProblems(out alAddWrapTemp);

                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                }

                // From the problem list only entries whose type text is exactly "Diagnosis" are
                // kept. Every result from the diagnosis fields is kept.
                foreach (MedRecProblem prob in probsTemp)
                    if ("Diagnosis".Equals(prob.type.Text)) problems.Add(prob);
            }

            // Tagging every result RALNEDORMedComp lets updateMedCompDiags write a problem back to its
            // medcomp.
            foreach (MedRecProblem prob in problems)
                prob.importType = MedRecProblem.importDiagType.RALNEDORMedComp;

            return problems;
        }


        /// <summary>
        /// Gets the Problem Diagnosis header from Medcomps with minimal parameters requirements
        /// </summary>
        public List<MedRecProblem> getMedCompProblems(int acctid, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passes no dates and a null medcomp array, so the final overload fetches the medcomps
            // itself.
            return getMedCompProblems(acctid, null, null, (MedComp[])null, appDataCont, out alAddWrap);
        }

        /// <summary>
        /// Gets the Problem Diagnosis header from Medcomps with minimal parameters requirements
        /// </summary>
        public List<MedRecProblem> getMedCompProblems(int acctid, DateTime? startDate, DateTime? endDate, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedCompProblems(acctid, startDate, endDate, (MedComp[])null, appDataCont, out alAddWrap);
        }

        /// <summary>
        /// Gets the Problem Diagnosis header from Medcomps with minimal parameters requirements
        /// </summary>
        public List<MedRecProblem> getMedCompProblems(int acctid, DateTime? startDate, DateTime? endDate, MedComp[] medComps, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Fills in false for dontRetrieveMedComps and for ignoreAuditLog.
            return getMedCompProblems(acctid, startDate, endDate, false, medComps, false, appDataCont, out alAddWrap);
        }

        /// <summary>
        /// Gets the Problem Diagnosis header from Medcomps
        /// </summary>
        public List<MedRecProblem> getMedCompProblems(int acctid, DateTime? startDate, DateTime? endDate, bool dontRetrieveMedComps, MedComp[] medComps, bool ignoreAuditLog, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            List<MedRecProblem> medRecProblems = new List<MedRecProblem>();

            // Medcomps are fetched only when none were given and dontRetrieveMedComps is false.
            // With a null array and the flag set, nothing is read and an empty list is returned.
            if (medComps == null && !dontRetrieveMedComps)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                medComps = getMedComp(acctid, startDate, endDate, ignoreAuditLog, out alAddWrapTemp);
            }

            Field[] diagFields = null;
            diagFields = ValneVo.ToArray(DataBean.getFieldsOfType(Field.FieldType.diagCode, true, appDataCont));

            // Unlike getMedCompDiags, every entry from getMedRecProblems is kept regardless of
            // type. Both the account ids and the data types of each step's wrapper are merged into
            // alAddWrap.
            if (NORMETOArray.NotNullOrEmpty(medComps))
            {
                for (int i = 0; i < medComps.Length; i++)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                    medRecProblems.AddRange(medComps[i].getMedRecDiags(diagFields, out alAddWrapTemp));

                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction.AddWrapper.addAcctidsFromOther(ref alAddWrap, alAddWrapTemp);
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                    }

                    List<MedRecProblem> probsTemp = medComps[i].getMedRecProblems(out alAddWrapTemp);

                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction.AddWrapper.addAcctidsFromOther(ref alAddWrap, alAddWrapTemp);
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                    }

                    foreach (MedRecProblem prob in probsTemp)
                        medRecProblems.Add(prob);
                }
            }

            // Every returned problem is tagged RALNEDORMedComp. updateMedCompDiags checks for this
            // tag before writing a change back to a medcomp.
            if (ValneVo.NotNullOrEmpty(medRecProblems))
            {
                foreach (MedRecProblem prob in medRecProblems)
                    prob.importType = MedRecProblem.importDiagType.RALNEDORMedComp;
            }
            return medRecProblems;
        }

        /// <summary>
        /// Get Diaganoses Info from RALNEDOR
        /// </summary>
        public List<DiagInfo> getDiagInfo(int acctid, DateTime? startDate, DateTime? endDate, MedComp[] medComps, AppDataContainer_ValvaRel appDataCont)
        {
            List<DiagInfo> diagInfo = new List<DiagInfo>();

            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            // A null array is replaced by the account's medcomps for the date range. medComps must
            // be non-null afterwards for the loop below.
            if (medComps == null)
                medComps = getMedComp(acctid, startDate, endDate, out alAddWrap);

            Field[] diagFields = null;
            diagFields = ValneVo.ToArray(DataBean.getFieldsOfType(Field.FieldType.diagCode, true, appDataCont));

            // For each medcomp, its field diagnoses and its problem list are gathered into one
            // list. Each entry becomes a DiagInfo carrying that medcomp's startDateTime, with the
            // last two DiagInfo arguments null.
            for (int i = 0; i < medComps.Length; i++)
            {
                List<MedRecProblem> docProblems = null;

                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                ValneVo.AddRange(ref docProblems, medComps[i].getMedRecDiags(diagFields, out alAddWrapTemp));

                alAddWrapTemp = null;
                ValneVo.AddRange(ref docProblems, medComps[i].getMedRecProblems(out alAddWrapTemp));

                if (ValneVo.NotNullOrEmpty(docProblems))
                    foreach (MedRecProblem prob in docProblems)
                        ValneVo.Add(ref diagInfo, new DiagInfo(prob, medComps[i].startDateTime, null, null));
            }

            // Each DiagInfo's problem is tagged RALNEDORMedComp, as in getMedCompProblems.
            if (ValneVo.NotNullOrEmpty(diagInfo))
                foreach (DiagInfo info in diagInfo)
                    info.diag.importType = MedRecProblem.importDiagType.RALNEDORMedComp;

            return diagInfo;
        }

        /// <summary>
        /// Get Diaganoses Info from RALNEDOR
        /// </summary>
        public List<DiagInfo> getDiagInfo(int acctid, DateTime? startDate, DateTime? endDate, MedComp[] medComps, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            List<DiagInfo> diagInfo = new List<DiagInfo>();

            if (medComps == null)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                medComps = getMedComp(acctid, startDate, endDate, out alAddWrapTemp);
            }

            // This overload reads the diagnosis fields through readCurrentDiagFields(null) rather
            // than from a data container.
            Field[] diagFields = readCurrentDiagFields(null);

            List<MedRecProblem> docProblems = null;

            for (int i = 0; i < medComps.Length; i++)
            {
                // docProblems is reset for each medcomp, so each DiagInfo gets the start time of
                // the medcomp its problem came from.
                docProblems = null;

                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                ValneVo.AddRange(ref docProblems, medComps[i].getMedRecDiags(diagFields, out alAddWrapTemp));

                // Each step's data types are merged into alAddWrap only while the audit log is on.
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                }

                alAddWrapTemp = null;
                ValneVo.AddRange(ref docProblems, medComps[i].getMedRecProblems(out alAddWrapTemp));

                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp);
                }

                if (ValneVo.NotNullOrEmpty(docProblems))
                    foreach (MedRecProblem prob in docProblems)
                        ValneVo.Add(ref diagInfo, new DiagInfo(prob, medComps[i].startDateTime, null, null));
            }

            if (ValneVo.NotNullOrEmpty(diagInfo))
                foreach (DiagInfo info in diagInfo)
                    info.diag.importType = MedRecProblem.importDiagType.RALNEDORMedComp;

            return diagInfo;
        }

        public List<orderWrapper> getMedCompMeds(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Drugs from every medcomp are gathered as BasicOrder objects first. Each one is then
            // wrapped in an orderWrapper with the account id.
            alAddWrap = null;

            List<BasicOrder> orders = new List<BasicOrder>();

            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
            MedComp[] medcomps = getMedComp(acctid, out alAddWrapTemp);

            for (int i = 0; i < medcomps.Length; i++)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp2 = null;
                orders.AddRange(medcomps[i].getMedRecDrugs(out alAddWrapTemp2));

                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapTemp2);
                }
            }

            List<orderWrapper> wrappedMeds = new List<orderWrapper>();
            foreach (BasicOrder basOrder in orders)
            {
                wrappedMeds.Add(new orderWrapper(basOrder, acctid));
            }
            return wrappedMeds;
        }

        /// <summary>
        /// Save/Update Medication Diagnosis to RALNEDOR
        /// </summary>
        public void updateMedCompDiags(MedRecProblem prob, int acctid)
        {
            // A problem without a code object, a code or a code text is ignored and nothing is
            // written.
            if (prob.code == null || string.IsNullOrEmpty(prob.code.Code) || string.IsNullOrEmpty(prob.code.Text))
            {
                return;
            }
            else
            {
                List<MedRecProblem> probs = new List<MedRecProblem>();
                Field[] diagFields = readCurrentDiagFields(null);

                // if it is from medcomp
                if (prob.importType.Equals(MedRecProblem.importDiagType.RALNEDORMedComp) && prob.fid != 0)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    MedComp[] medcomps = getMedComp(acctid, out alAddWrap);

                    // Each medcomp's XML is scanned field by field. A visible diagnosis-code field
                    // on link row 0 holds a code, and a visible diagnosis-code field with the same
                    // link on link row 1 holds its description.
                    for (int i = 0; i < medcomps.Length; i++)
                    {
                        string fromXml = medcomps[i].xml;
                        List<int> diagnosesToKeepActive = new List<int>();
                        for (int j = 0; j < diagFields.Length; j++)
                        {
                            if (diagFields[j].type == Field.FieldType.diagCode &&
                                diagFields[j].link_row == 0 &&
                                diagFields[j].visible)
                            {
                                // Values are looked up in the medcomp XML with the field id as the
                                // key. A missing or empty code or description skips that field
                                // pair.
                                string diagCode = CNIcomponent.getStrFromXML(fromXml, diagFields[j].fid.ToString());
                                if (diagCode == null || diagCode == "") continue;

                                for (int k = 0; k < diagFields.Length; k++)
                                {
                                    if (diagFields[k].visible && diagFields[k].type == Field.FieldType.diagCode
                                        && diagFields[j].link == diagFields[k].link
                                        && diagFields[j].link_row == 0 && diagFields[k].link_row == 1)
                                    {
                                        string diagDesc = CNIcomponent.getStrFromXML(fromXml, diagFields[k].fid.ToString());
                                        if (diagDesc == null || diagDesc == "")
                                            continue;
                                        SelectableItem diag = new SelectableItem(diagCode, diagDesc, "2.16.840.1.113883.6.2");

                                        // Status and diagnosis type are stored beside the
                                        // description, under the description field id with "s" and
                                        // "DiagType" appended; "d" is used for the end date.
                                        string diagStatus = CNIcomponent.getStrFromXML(
                                            fromXml, diagFields[k].fid.ToString() + "s");
                                        string diagTypeStr = CNIcomponent.getStrFromXML(
                                            fromXml, diagFields[k].fid.ToString() + "DiagType");
                                        // A status not found in problemStatus, signalled by a
                                        // negative index, falls back to the "Active" entry.
                                        int diagStatusInd = SelectableObject.getIndex(SelectableItem.problemStatus, diagStatus);
                                        if (diagStatusInd < 0) diagStatusInd = SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active");
                                        SelectableItem status =
                                            SelectableItem.problemStatus[diagStatusInd];

                                        MedRecProblem medProb = null;
                                        char diagType = ' ';
                                        // Convert.ToChar needs a string of exactly one character.
                                        // A missing value, or a string of any other length such as
                                        // "" or "WW", ends up as 'W'.
                                        try
                                        {
                                            if (diagTypeStr == null)
                                                diagType = 'W';
                                            else
                                                diagType = Convert.ToChar(diagTypeStr);
                                        }
                                        catch (Exception e)
                                        {
                                            diagType = 'W';
                                        }
                                        // The stored diagnosis is rebuilt as a problem dated by
                                        // the medcomp's startDateTime, which must have a value
                                        // here.
                                        medProb = new MedRecProblem(medcomps[i].startDateTime.Value,
                                            diagFields[k].fid,
                                            diag,
                                            status,
                                            MedRecProblem.importDiagType.RALNEDOR,
                                            diagType);
                                        medProb.fid = diagFields[k].fid;
                                        medProb.importType = MedRecProblem.importDiagType.RALNEDORMedComp;
                                        medProb.type = SelectableItem.problemType[SelectableObject.getIndexFromData(SelectableItem.problemType, "Diagnosis")];
                                        // An end date is read from the XML only when the rebuilt
                                        // problem is not ongoing.
                                        if(!medProb.isOnGoing()){
                                            medProb.endDate = CNIcomponent.getDateFromXML(fromXml, diagFields[k].fid.ToString() + "d");
                                        }
                                        if (!probs.Contains(medProb))
                                        {
                                            probs.Add(medProb);
                                            diagnosesToKeepActive.Add(diagFields[j].link);
                                        }
                                        // At the first rebuilt problem not equal to prob, prob's
                                        // values overwrite that field pair in the XML: code,
                                        // description and diagnosis type, plus status when prob
                                        // has a status code. The medcomp is saved through updateMC
                                        // and the method returns, so one call changes at most one
                                        // field pair in one medcomp.
                                        if (!medProb.Equals(prob))
                                        {
                                            string newXml = CNIcomponent.updateXML(fromXml,
                                                                            diagFields[j].fid.ToString(),
                                                                            prob.code.Code);
                                            newXml = CNIcomponent.updateXML(newXml,
                                                                            diagFields[k].fid.ToString(),
                                                                            prob.code.Text);
                                            if (prob.status != null)
                                                if (!string.IsNullOrEmpty(prob.status.Code))
                                                    newXml = CNIcomponent.updateXML(newXml,
                                                                                    diagFields[k].fid.ToString() + "s",
                                                                                    prob.status.Code);
                                            newXml = CNIcomponent.updateXML(newXml,
                                                                            diagFields[k].fid.ToString() + "DiagType",
                                                                            prob.diagnosisType.ToString());
                                            medcomps[i].xml = newXml;
                                            updateMC(medcomps[i]);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Authorized which are in WebProgram OR Authorize on SolvatorConnect OR set up as an HL7 user
        /// </summary>
        public AuthorizedUser[] getAuthorizedUsers(int acctid)
        {
            // These web-account calls forward directly to the object from getCbean() and return
            // its result unchanged.
            return getCbean().getAuthorizedUsers(acctid);
        }

        /// <summary>
        /// Gets Web Info for the Patient from the Patient WebProgram
        /// </summary>
        public AuthorizedUser getWebInfo(int acctid)
        {
            return getCbean().getWebInfo(acctid);
        }

        /// <summary>
        /// Create Authorized User
        /// </summary>
        public NORMETOWebResponse createAuthUser(BackgroundWorker bw, int acctid, string username, string password, string notes, string email)
        {
            // The BackgroundWorker is handed on to createAuthorizedUser with the account and
            // credentials.
            return getCbean().createAuthorizedUser(bw, acctid, username, password, notes, email);
        }

        /// <summary>
        /// Delete Authorized User
        /// </summary>
        public NORMETOWebResponse deleteAuthUser(int acctid, int refid)
        {
            return getCbean().deleteAuthUser(acctid, refid);
        }

        /// <summary>
        /// Get Web Messages for the Patient
        /// </summary>
        public NORMETOMessage[] getWebMessages(int acctid, bool unviewedOnly, bool fromPatOnly)
        {
            return getCbean().getWebMessages(acctid, unviewedOnly, fromPatOnly);
        }

        /// <summary>
        /// The Patient viewed the Web Message on SolvatorConnect
        /// </summary>
        public NORMETOWebResponse viewedWebMessage(NORMETOMessage mess)
        {
            NORMETOWebResponse cwr = getCbean().viewedMessage(mess);
            // A user-log entry is added only when the web call passed. The message id is logged as
            // text with the message's account id.
            if (cwr.passed) admin.addUserLog(
               46,
               2,
               mess.id.ToString(),
               2,
               mess.acctid);
            return cwr;
        }

        /// <summary>
        /// The Patient responded to the Web Message on SolvatorConnect
        /// </summary>
        public NORMETOWebResponse respondedWebMessage(NORMETOMessage mess)
        {
            NORMETOWebResponse cwr = getCbean().respondedMessage(mess);
            // Logged like viewedWebMessage but with a different action code, again only when the
            // call passed.
            if (cwr.passed) admin.addUserLog(
               46,
               3,
               mess.id.ToString(),
               2,
               mess.acctid);
            return cwr;
        }

        /// <summary>
        /// Create a Message on RALNEDOR 
        /// </summary>
        public NORMETOWebResponse createWebMessage(NORMETOMessage mess)
        {
            NORMETOWebResponse cwr = getCbean().createMessage(mess);
            // A new message logs an empty string where the other message actions log the message
            // id.
            if (cwr.passed) admin.addUserLog(
               46,
               1,
               "",
               1,
               mess.acctid);
            return cwr;
        }

        /// <summary>
        /// Deletes the Web Message on RALNEDOR
        /// </summary>
        public NORMETOWebResponse deleteWebMessage(NORMETOMessage mess)
        {
            NORMETOWebResponse cwr = getCbean().deleteMessage(mess);
            // The deletion is logged only when the web call passed.
            if (cwr.passed) admin.addUserLog(
               46,
               4,
               mess.id.ToString(),
               3,
               mess.acctid);
            return cwr;
        }

        /// <summary>
        /// Gets the Patient Log to match the Message Log from the Patient Web Program
        /// </summary>
        public PatientLog[] getPatientLog(int acctid, DateTime? startDate, DateTime? endDate)
        {
            return getCbean().getPatientLog(acctid, startDate, endDate);
        }

        /// <summary>
        /// Gets the Patient Log to match the Message Log from RALNEDOR
        /// </summary>
        public List<int> getPatIdsFromMessages(DateTime? startDate, DateTime? endDate)
        {
            return getCbean().getPatientIdsFromMessages(startDate, endDate);
        }

        /// <summary>
        /// Gets the list of Patient Ids from the Patient Log
        /// </summary>
        public List<int> getPatIdsFromLog(DateTime? startDate, DateTime? endDate)
        {
            return getCbean().getPatientIdsFromLog(startDate, endDate);
        }

        /// <summary>
        /// Sends the Email from RALNEDOR to the email address provided
        /// </summary>
        public bool sendEmail(string toAddress, string subject,
            string message, NameValueCollection headerNvc,
            string[] attachments, bool requestReceipt, bool prompt, NORMETOErrorTracker errorTracker = null)
        {
            // Uses the general email settings and passes false where sendDirectEmail passes true.
            // errorTracker is forwarded and may be null.
            Email email = getEmailSettings();
            return email.sendEmail(subject, message, toAddress, headerNvc, attachments, requestReceipt, false, prompt, errorTracker);
        }

        /// <summary>
        /// Sends the Patient Email from RALNEDOR straight to addresses provided
        /// </summary>
        public bool sendDirectEmail(string toAddress, string subject,
           string message, NameValueCollection headerNvc,
           string[] attachmentsFileLoc, bool requestReceipt, bool prompt)
        {
            Email email = getEmailSettingsDirect();
            Attachment[] attachments = null;
            // Each file path becomes an Attachment, in the same order. A null path array sends
            // null on to sendEmail.
            if (attachmentsFileLoc != null)
            {
                attachments = new Attachment[attachmentsFileLoc.Length];
                for (int i = 0; i < attachmentsFileLoc.Length; i++)
                    attachments[i] = new Attachment(attachmentsFileLoc[i]);
            }
            return email.sendEmail(subject, message, toAddress, headerNvc, attachments, requestReceipt, true, prompt);
        }

        public bool sendDirectEmail(string toAddress, string subject,
            string message, NameValueCollection headerNvc,
            Attachment[] attachments, bool requestReceipt, bool prompt)
        {
            // Takes ready-made attachments instead of file paths, with the same direct settings
            // and true flag. No errorTracker is passed.
            Email email = getEmailSettingsDirect();
            return email.sendEmail(subject, message, toAddress, headerNvc, attachments, requestReceipt, true, prompt);
        }

        /// <summary>
        /// Save the Observation to RALNEDOR EHRFile
        /// </summary>
        public void saveObservation(int acctid, Observation obs, DateTime? date)
        {
            string xml = XmlSerializeToString(obs);
            byte[] convertedXml = Wrapper.StrToByteArray(xml);
            // Observations go to file 16, the number getObservations reads. The given date is
            // passed to saveEhrFile with DataViewType.Observation.
            saveEhrFile(acctid, 16, date, convertedXml, DataViewType.Observation);
        }

        /// <summary>
        /// Get Authorized User List
        /// </summary>
        public string getAuthUsers(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getAuthUsers(acctid, false, out alAddWrap);
        }

        /// <summary>
        /// Get Authorized User List
        /// </summary>
        public string getAuthUsers(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The authorized-user list comes back from Data as a single string, which getKinInfo
            // parses.
            return Data.getAuthUsers(acctid, ignoreAuditLog, out alAddWrap);
        }

        /// <summary>
        /// Remove EHRFiles
        /// </summary>
        public void removeEHRFile(int fid, DataViewType dataViewType)
        {
            removeEhrFile(fid, dataViewType);
        }

        /// <summary>
        /// Update Authorized User
        /// </summary>
        public bool updateAuthUser(int acctid, string newAuth, string oldAuth)
        {
            // Data.updateAuthUser receives oldAuth before newAuth. Auth log entries are written
            // only after the update succeeds, with one createAuthLog call per change generated
            // from the old and new strings.
            if (!Data.updateAuthUser(acctid, oldAuth, newAuth))
            {
                return false;
            }
            else
            {
                AuthLog[] authLogChanges = AuthLog.generateAuthLogChanges(acctid, newAuth, oldAuth);

                for (int i = 0; i < authLogChanges.Length; i++)
                {
                    Data.createAuthLog(authLogChanges[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Get Authorized User Log
        /// </summary>
        public AuthLog[] getAuthLog(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAuthLog(acctid, out alAddWrap);
        }

        /// <summary>
        /// Get Disclosures
        /// </summary>
        public HipaaDisclosure[] getHipaaDisclosure(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getHipaaDisclosure(acctid, out alAddWrap);
        }

        /// <summary>
        /// Save Disclosure
        /// </summary>
        public bool saveHipaaDisclosure(HipaaDisclosure hipaaDisclosure, DataViewType dataViewType)
        {
            return Data.saveHipaaDisclosure(hipaaDisclosure, dataViewType);
        }

        /// <summary>
        /// Delete Disclosure
        /// </summary>
        public bool deleteHipaaDisclosure(HipaaDisclosure hipaaDisclosure)
        {
            return Data.deleteHipaaDisclosure(hipaaDisclosure);
        }

        /// <summary>
        /// Get Next of Kin Information from Authorized User List
        /// </summary>
        public NextOfKin[] getKinInfo(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getKinInfo(acctid, false, out alAddWrap);
        }

        /// <summary>
        /// Get Next of Kin Information from Authorized User List
        /// </summary>
        public NextOfKin[] getKinInfo(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Next-of-kin entries are parsed from the same string getAuthUsers returns, so audit
            // handling follows that call.
            string kinString = getAuthUsers(acctid, ignoreAuditLog, out alAddWrap);
            return NextOfKin.getNextOfKin(kinString);
        }

        /// <summary>
        /// Get Clinical Decision
        /// </summary>
        public ClinicalDecision[] getClinicalDecisions()
        {
            return Data.getClinicalDecisions();
        }

        /// <summary>
        /// Update Clinical Decision
        /// </summary>
        public bool updateClinicalDecision(ClinicalDecision cd)
        {
            return Data.updateClinicalDecision(cd);
        }

        /// <summary>
        /// Delete Clinical Decision
        /// </summary>
        public bool deleteClinicalDecision(int id)
        {
            return Data.deleteClinicalDecision(id);
        }

        /// <summary>
        /// Create an Email
        /// </summary>
        public bool createEmail(NORMETOEmail email)
        {
            return Data.createEmail(email);
        }

        /// <summary>
        /// Update an Email Account for the RALNEDOR
        /// </summary>
        public bool updateEmail_acctid(int? directId, int? acctid)
        {
            return Data.updateEmail_acctid(directId, acctid);
        }

        /// <summary>
        /// Update an Email Account on RALNEDOR
        /// </summary>
        public bool updateEmail_portedToVersion(int directId, int portedToVersion)
        {
            return Data.updateEmail_portedToVersion(directId, portedToVersion);
        }

        /// <summary>
        /// Get all Email from an Account
        /// </summary>
        public NORMETOEmail[] getAllEmails(int locid, int? portedToVersion = default(int?), int? limit = default(int?))
        {
            return Data.getAllEmails(locid, portedToVersion, limit);
        }

        /// <summary>
        /// Delete an Email from an Account
        /// </summary>
        public bool deleteEmail(NORMETOEmail email)
        {
            return Data.deleteEmail(email);
        }

        /// <summary>
        /// Serializes an object to an XML string to send to RALNEDOR server
        /// </summary>
        /// <param name="objectInstance"></param>
        /// <returns></returns>
        public static string XmlSerializeToString(object objectInstance)
        {
            // clean defaults to true for callers such as the save methods above.
            return XmlSerializeToString(objectInstance, true);
        }

        /// <summary>
        /// Serializes an object to an XML string to send to RALNEDOR server
        /// </summary>
        /// <param name="objectInstance"></param>
        /// <param name="clean"></param>
        /// <returns></returns>
        public static string XmlSerializeToString(object objectInstance, bool clean)
        {
            return XmlSerializeToString(objectInstance, clean, null);
        }

        /// <summary>
        /// Serializes an object to an XML string to send to RALNEDOR server
        /// </summary>
        /// <param name="objectInstance"></param>
        /// <param name="clean"></param>
        /// <param name="overridingSerializer"></param>
        /// <returns></returns>
        public static string XmlSerializeToString(object objectInstance, bool clean, XmlSerializer overridingSerializer)
        {
            // All three overloads end here and hand the work to Utilities.XmlSerializeToString.
            return Utilities.XmlSerializeToString(objectInstance, clean, null);
        }

        /// <summary>
        /// Deserializes given XML into an object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectData">The object to deserialize</param>
        /// <returns></returns>
        public static T XmlDeserializeFromString<T>(string objectData)
        {
            // Uses the same true flag the EHR-file getters pass when deserializing file data.
            return Utilities.Deserialize<T>(objectData, true);
        }

        /// <summary>
        /// Binary serializes an object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">The object to binary serialize</param>
        /// <returns></returns>
        public static byte[] BinarySerializeToByteArr<T>(T obj)
        {
            // A null object yields null without creating a formatter.
            if (obj == null)
            {
                return null;
            }
            try
            {
                // The using block disposes the MemoryStream after its byte array has been taken.
                using (var ms = new MemoryStream())
                {
                    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Serialize(ms, obj);
                    ms.Position = 0;
                    return ms.GetBuffer();
                }
            }
            catch (Exception ex)
            {
                // Any serialization error is logged with the type name and message, and the method
                // returns null. A null result therefore means either null input or a failure.
                Logger.Write("Failed to serialize to string of type " + typeof(T).ToString() + ": " + ex.Message);
            }
            return null;
        }
    }
}
