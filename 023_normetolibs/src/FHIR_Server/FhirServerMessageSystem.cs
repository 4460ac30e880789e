/*
 * Connects the program to a remote FHIR server as one kind of HIE system. It is exposed through a
 * lazily created singleton. enableIntegration reads the company's FHIR settings and creates or
 * updates the matching HL7Service record. createMessages picks a provider for the patient, makes
 * sure provider and patient exist on the server through FhirServer_Task runs, fills the
 * HL7ServiceActionWrapper_Argument_Fhir in saWrap.argument, and stores a Base64 CCDA in
 * sa.data1Str. sendMessages must run after createMessages, because it decodes that same data1Str
 * and reads that same argument object to upload the document.
 */
using System;
using System.Collections.Generic;
using System.Text;

using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs.FHIR_Server
{
    /// <summary>
    /// FhirServer message system.
    /// </summary>
    public class FhirServerMessageSystem : HIESystem
    {
        /// <summary>
        /// Becomes true only after the singleton has been assigned; SystemProp checks it both
        /// outside and inside the lock.
        /// </summary>
        private static bool system_isInit = false;
        /// <summary>
        /// Lock used only around the one-time construction of the singleton.
        /// </summary>
        private static readonly Object system_lockObj = new Object();


        /*****Singleton*****/
        private static FhirServerMessageSystem system;
        /// <summary>
        /// Gets the system property.
        /// </summary>
        /// <value>
        ///   <see cref="FhirServerMessageSystem"/>
        /// </value>
        public static FhirServerMessageSystem SystemProp
        {
            get
            {
                // Once the flag is set, later reads skip the lock and return the existing instance
                // directly.
                if (!system_isInit)
                {
                    lock (system_lockObj)
                    {
                        // Checked again under the lock because another thread may have finished
                        // construction while this one waited; without it a second instance could
                        // replace the first.
                        if (!system_isInit)
                        {
                            system = new FhirServerMessageSystem();
                            // Set after the assignment, so the flag only turns true once system
                            // already holds an instance.
                            system_isInit = true;
                        }
                    }
                }
                return system;
            }
        }


        /// <summary>
        /// The service name.
        /// </summary>
        public readonly static string serviceName = "FHIR Server";
        /// <summary>
        /// Gets the name of the service.
        /// </summary>
        /// <value>
        ///   <see cref="string"/>
        /// </value>
        public sealed override string ServiceName
        {
            get
            {
                // This same name is the lookup key enableIntegration uses to find or create the
                // HL7Service record.
                return serviceName;
            }
        }
        /// <summary>
        /// Sets the hie from <see cref="HIESystem"/>.
        /// </summary>
        protected override void setHie()
        {
            // enableIntegration copies SystemProp.Hie into a newly created service record, so this
            // value ends up as that record's hieType.
            hie = HIE.FHIR_Server;
        }


        /// <summary>
        /// Ignore.
        /// </summary>
        public FhirServerMessageSystem() : base(null)
        {
        }
        /// <summary>
        /// Initializes the integration data.
        /// </summary>
        /// <returns>
        /// Returns whether or not the initialization was successful.
        /// </returns>
        public bool initIntegrationData()
        {
            // Returns false unconditionally, so callers always see this initialization as not
            // successful.
            return false;
        }
        /// <summary>
        /// Enables the integration.
        /// </summary>
        /// <returns>
        /// Returns whether or not the integration was enabled.
        /// </returns>
        public override bool enableIntegration()
        {
            // This id keys both the company settings select below and the final update of the
            // local enabled flag.
            int cpmid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(true).gartelixid;


            // Builds a column set holding just the five FHIR settings columns, each found by name
            // in Company_Web.SqlColumnListStatic, so the select reads only these fields.
            var sqlColumns = new SqlColumnCollection();
            sqlColumns.setColumn(
                ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                new SqlColumn("fhir_server_enabled_remote"),
                Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));

            sqlColumns.setColumn(
                ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                new SqlColumn("fhir_server_organization_id"),
                Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));

            sqlColumns.setColumn(
                ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                new SqlColumn("fhir_server_tenant_id"),
                Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));

            sqlColumns.setColumn(
                ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                new SqlColumn("fhir_server_api_user_username"),
                Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));

            sqlColumns.setColumn(
                ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                new SqlColumn("fhir_server_api_user_password"),
                Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));


            var container = new Company_Web.ListContainer();

            // If the select fails, the method returns before any HL7Service record or company flag
            // is written.
            if (!container.select(sqlColumns, cpmid, null))
                return false;

            // Only the first returned row is used.
            Company_Web comp = container.list[0];

            // All five settings must be usable: remote enabled, an organization id of at least 1,
            // and non-empty tenant id, username and password. For example, an organization id of 0
            // returns false here without touching the service record.
            if (!comp.fhirServerEnabledRemote ||
                comp.fhirServerOrganizationId < 1 ||
                String.IsNullOrEmpty(comp.fhirServerTenantId) ||
                String.IsNullOrEmpty(comp.fhirServerApiUserUsername) ||
                String.IsNullOrEmpty(comp.fhirServerApiUserPassword))
                return false;


            // Serves only as a query template: just the name is set, so the select matches on the
            // service name.
            var hl7Service = new HL7Service();
            hl7Service.name = FhirServerMessageSystem.SystemProp.ServiceName;

            List<HL7Service> hl7ServiceList = null;
            HL7Service s = null;
            // success reports whether an existing service record was found; when it was, the
            // record is the first entry of hl7ServiceList.
            bool success = NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Web, true,true, 1, hl7Service ,out hl7ServiceList);

            // Captured once so the created and last-modified stamps on a new record carry the same
            // time and host.
            var now = NORMETOClock.getNow();
            var name = NORMETOAdmin.getHostName();

            // An existing record is reused as found. Otherwise a new one is built with the service
            // name, this system's HIE type, creation stamps, a zero creator id and Local
            // transmission mode.
            if (success)
                s = hl7ServiceList[0];
            else
            {
                s = new HL7Service();
                s.name = FhirServerMessageSystem.SystemProp.ServiceName;
                s.hieType = FhirServerMessageSystem.SystemProp.Hie;
                s.createdDate = now;
                s.creatingComputerName = name;
                s.creatingRalnedorEmpid = 0;
                s.modeType = HL7BaseEntity.HIETransmissionMode.Local;
            }

            // Both the reused and the new record are reset to incomplete, stamped as modified, and
            // made active before saving.
            s.complete = false;
            s.uploadComplete = false;
            s.lastModifiedDate = now;
            s.lastModifiedComputerName = name;
            s.lastModifiedRalnedorEmpid = 0;
            s.Active = true;

            // The record's id, not the earlier select result, decides between insert and update: a
            // record without an id is inserted.
            if (!s.id.HasValue)
                success = NORMETOAdmin.Admin.hl7EntityInsert(RensaFen.DatabaseLocation.Web, s, false);
            else
                success = NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Web, s);

            // The company's local enabled flag is set only after the service record was saved; if
            // the save fails, the flag is left unchanged and false is returned.
            if (success)
            {
                var tmp_comp = new Company_Web.ObjSqlHandler();
                tmp_comp.update_fhir_server_enabled_local(cpmid, true);
            }

            return success;
        }

        /// <summary>
        /// Add additional <see cref="HL7Prompt"/> items to the input prompts property <see cref="HL7PromptCollection"/> just before performing a HIE sync operation.
        /// </summary>
        /// <param name="promptColl">
        /// <see cref="HL7PromptCollection"/> of prompts.
        /// </param>
        /// <param name="hl7Service">
        /// The <see cref="HL7Service"/>.
        /// </param>
        /// <param name="appDataCont">
        /// <see cref="AppDataContainer_ValvaRel"/>
        /// </param>
        /// <param name="dataParameters">
        /// <see cref="HL7DataParameters"/>
        /// </param>
        public override void addPrompts_main(HL7PromptCollection promptColl, HL7Service hl7Service, AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters)
        {
            // Marks the service both to sync and to prompt before its prompts are added.
            hl7Service.shouldSync = true;
            hl7Service.shouldPrompt = true;


            // One variable is reused, but each prompt is a new instance, so the collection
            // receives three distinct objects.
            HL7Prompt prompt = null;

            // Each prompt is a demographic field prompt located in the practice module and linked
            // to the given service; this one requests the first name.
            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.PRACTICE_MOD;
            prompt.field = HL7Prompt.Field.FirstName;
            prompt.name = "First Name";
            prompt.description = "First name of patient";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            // The same setup follows for the last name.
            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.PRACTICE_MOD;
            prompt.field = HL7Prompt.Field.LastName;
            prompt.name = "Last Name";
            prompt.description = "Last name of patient";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            // The same setup follows for the date of birth; here the service is linked before the
            // name and description are set.
            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.PRACTICE_MOD;
            prompt.field = HL7Prompt.Field.DateOfBirth;
            prompt.addHl7Service(hl7Service);
            prompt.name = "Date of Birth";
            prompt.description = "Patient's date of birth";
            promptColl.addPrompt(prompt);
        }
        /// <summary>
        /// Gets a list of <see cref="HL7DataDescriptorRetrievalMapObject.name"/> values that are exclusively prompting but in the context of <see cref="PatientWithInfo"/> instead of <see cref="StandardResult"/>.
        /// </summary>
        /// <returns>
        /// <see cref="List{T}"/> of <see cref="string"/>
        /// </returns>
        public override List<string> getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting()
        {
            // The list starts null and is passed by reference, so the insert call supplies the
            // list that is returned with the single entry "Patient".
            List<String> tmpNameList = null;
            ValneVo.InsertIntoSortedList(ref tmpNameList, "Patient", NORMETOString.CompareNormal());
            return tmpNameList;
        }
        /// <summary>
        /// Enqueues the integration messages (<see cref="HL7ServiceAction"/>)
        /// </summary>
        /// <param name="saWrap">
        ///   <see cref="HL7ServiceActionWrapper"/>
        /// </param>
        /// <param name="comp">
        /// 	<see cref="Company"/>
        /// </param>
        /// <returns>
        /// Returns whether or not the operation was successful.
        /// </returns>
        public override bool createMessages(HL7ServiceActionWrapper saWrap, Company comp)
        {
            StringBuilder builder = null;
            string exceptionMsg = null;

            // Each guard below logs the problem with the type and method prefix and returns false
            // before any data is read.
            if (saWrap == null)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "saWrap missing");
                return false;
            }

            if (!ValneVo.NotNullOrEmpty(saWrap.saList))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "saWrap.saList is empty");
                return false;
            }

            // Only the first action's account id is checked, because only saList[0] is processed
            // below.
            if (!saWrap.saList[0].patientAcctid.HasValue)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + saWrap.saList[0].print() + " - ERROR: missing saWrap.saList[0].patientAcctid");
                return false;
            }

            // Integration must be enabled; otherwise no provider or patient work happens.
            if (!FHIR_Server.FhirServer_DataHandler.MainDataHandler.IntegrationEnabled(false, false))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + saWrap.saList[0].print() + " - ERROR: FHIR Server Integration not enabled");
                return false;
            }





            // Every later step works on this first action; any other entries in saList are left
            // untouched.
            HL7ServiceAction sa = saWrap.saList[0];

            // Marked as failed up front and cleared only after the message XML is built at the
            // end, so every early return leaves the action flagged as failed.
            sa.failedMessageGeneration = true;

            
            // The provider is chosen in up to three tiers: the newest record's active doctor, then
            // the patient's primary doctor, then any active doctor with a valid NPI.
            Employee provider = null;

            MedComp comp2 = null;
            // The locid, empid, acctid and mr_start_time columns requested here also feed the
            // encounter id and date built later from comp2.
            MedComp.ListContainer medCompContainer = new MedComp.ListContainer(true);
            {
                SqlColumn sqlColumn = null;
                SqlColumnCollection sqlColumns = null;

                sqlColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("locid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
                sqlColumns = new SqlColumnCollection();
                sqlColumns.setColumn(sqlColumn);

                sqlColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("empid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
                sqlColumns.setColumn(sqlColumn);

                sqlColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("acctid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
                sqlColumns.setColumn(sqlColumn);

                sqlColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("medical_record_date"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
                sqlColumns.setColumn(sqlColumn);

                sqlColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
                    new SqlColumn("mr_start_time"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
                sqlColumns.setColumn(sqlColumn);
                

                Employee tmpEmp = new Employee();
                // Fetched once and searched by all three provider tiers.
                var empList = NORMETOAdmin.Admin.AppDataCont.getEmployeesAll(false);
                

                // Selects the patient's records ordered by medical_record_date descending, so
                // list[0] is the newest one and the loop walks from newest to oldest.
                if (medCompContainer.select(
                    sa.patientAcctid.Value,
                    null, null, null,
                    false,
                    saWrap.bwWrap,
                    sqlColumns, "medical_record_date", "desc",
                    true, null))
                {
                    // The newest record supplies the encounter id and date later, even when the
                    // provider comes from an older record.
                    comp2 = medCompContainer.list[0];

                    // The first record whose empid maps to an active doctor in empList decides the
                    // provider; records with empid below 1 are skipped.
                    foreach (MedComp mc in medCompContainer.list)
                    {
                        if (mc.empid < 1)
                            continue;

                        tmpEmp.empid = mc.empid;
                        // tmpEmp serves only as a search key carrying the empid being looked up.
                        var emp = ValneVo.SearchList_GetFirstMatching<Employee>(tmpEmp, empList, NORMETOObject.CompareEmpid());

                        if (emp == null ||
                            !emp.active ||
                            !emp.doctor)
                            continue;


                        provider = emp;

                        break;
                    }
                }

                // Second tier: reads the patient's primary doctor from the Patient row, for which
                // only the empid and xml columns are selected.
                if (provider == null)
                {
                    Patient.ListContainer patCont = new Patient.ListContainer(true);

                    sqlColumns = new SqlColumnCollection();
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                    sqlColumns.setColumn(sqlColumn);
                    sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("xml"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                    sqlColumns.setColumn(sqlColumn);

                    if (patCont.select(sqlColumns, sa.patientAcctid.Value, null, false, null))
                    {
                        tmpEmp.empid = patCont.list[0].getPrimaryDrEmpid();

                        if (tmpEmp.empid > 0)
                        {
                            var emp = ValneVo.SearchList_GetFirstMatching<Employee>(tmpEmp, empList, NORMETOObject.CompareEmpid());

                            if (emp != null &&
                                emp.active &&
                                emp.doctor)
                                provider = emp;
                        }
                    }
                }

                // Third tier, also used when the chosen doctor lacks a valid NPI. The loop has no
                // break, so the last active doctor with a valid NPI in empList order wins.
                if (provider == null ||
                    !provider.validNpi())
                {
                    if (ValneVo.NotNullOrEmpty(empList))
                    {
                        foreach (Employee emp in empList)
                        {
                            if (!emp.active ||
                                !emp.doctor ||
                                !emp.validNpi())
                                continue;

                            provider = emp;
                        }
                    }
                }

                // With no doctor at all the method logs and returns false, and the action stays
                // marked as failed.
                if (provider == null)
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " - ERROR: can't match doctor to patient");
                    return false;
                }
            }


            /**********Check provider's credentials on FHIR Server. If they dont exist, make them.**********/
            {
                // Its outcome is read from task_data after runTask returns: Success and the error
                // tracker.
                var task = new FhirServer_Task();
                var task_data = new FhirServer_Task.TaskData(
                    FhirServer_Task.checkProvider, FhirServer_Task.TaskType.CheckProvider, false);

                task_data.empid = provider.empid;
                // The organization id comes from the remote integration settings, and the same
                // value is sent later as organizationId.
                task_data.organizationId = FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).organizationId.Value;

                task.runTask(task_data);

                // Fails on either an unsuccessful task or a fatal error. The tracker's message is
                // appended to the log only in the fatal case.
                if (!task_data.Success ||
                    NORMETOErrorTracker.containsFatalError(task_data.errorTracker))
                {
                    builder = new StringBuilder();
                    builder.Append(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " - ERROR: Failed to check for and possibly add provider's credentials on FHIR Server");

                    if (NORMETOErrorTracker.containsFatalError(task_data.errorTracker))
                        builder.Append(Environment.NewLine).Append(task_data.errorTracker.ErrorMsg);

                    NORMETOLog.printToLog(builder.ToString());
                    return false;
                }
            }



            /**********Check patient's credentials on FHIR Server. If they dont exist, make them.**********/
            {
                // Same pattern as the provider check but keyed by the patient's account id.
                var task = new FhirServer_Task();
                var task_data = new FhirServer_Task.TaskData(
                    FhirServer_Task.checkPatient, FhirServer_Task.TaskType.CheckPatient, false);

                task_data.acctid = sa.patientAcctid.Value;
                task_data.organizationId = FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).organizationId.Value;
                // Cleared for the patient check only; the provider check leaves this field at its
                // default.
                task_data.emailFailureIsError = false;

                task.runTask(task_data);

                if (!task_data.Success ||
                    NORMETOErrorTracker.containsFatalError(task_data.errorTracker))
                {
                    builder = new StringBuilder();
                    builder.Append(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " - ERROR: Failed to check for and possibly add patient's credentials on FHIR Server");

                    if (NORMETOErrorTracker.containsFatalError(task_data.errorTracker))
                        builder.Append(Environment.NewLine).Append(task_data.errorTracker.ErrorMsg);

                    NORMETOLog.printToLog(builder.ToString());
                    return false;
                }


                /**********Patient patient**********/
                Patient patient = null;

                // When the task returns no patient, the name, birthday, sex and xml fields are
                // loaded directly by acctid; otherwise the task's patient is used as is.
                if (task_data.patient == null)
                {
                    patient = new Patient();
                    patient.acctid = sa.patientAcctid.Value;
                    
                    var columns = new SqlColumnCollection();
                    columns.disableAutoColumn = true;
                    columns.setColumn(new SqlColumn("patient_last_name", SqlColumn.DataType.String));
                    columns.setColumn(new SqlColumn("patient_first_name", SqlColumn.DataType.String));
                    columns.setColumn(new SqlColumn("birthday", SqlColumn.DataType.Date));
                    columns.setColumn(new SqlColumn("patient_sex", SqlColumn.DataType.Char));
                    columns.setColumn(new SqlColumn("xml", SqlColumn.DataType.String));

                    var conditions = new SqlQueryConditionCollection();
                    conditions.disableAutoColumn = true;
                    conditions.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("acctid", SqlColumn.DataType.Int32), sa.patientAcctid.Value.ToString())));
                    
                    // A failed select logs the acctid and returns false, so no argument fields are
                    // filled.
                    var success = patient.sqlSelect<Patient>(columns, conditions);

                    if (!success)
                    {
                        builder = new StringBuilder();
                        builder.Append(NORMETOStackTrace.getTypeAndMethodStr() + "Error: Failed to retrieve patient (acctid: " + sa.patientAcctid.Value.ToString() + ").");
                        NORMETOLog.printToLog(builder.ToString());
                        return false;
                    }
                }
                else
                    patient = task_data.patient;

                // saWrap.argument must already hold an HL7ServiceActionWrapper_Argument_Fhir; this
                // method fills its fields but never creates it.
                HL7ServiceActionWrapper_Argument_Fhir hl7ServiceActionWrapper_Argument_Fhir = (HL7ServiceActionWrapper_Argument_Fhir)saWrap.argument;
                // The + of locid, empid and acctid is evaluated before ToString, so with integer
                // fields it is a numeric sum; for example 2, 15 and 300 give "317". The record's
                // start time is then appended as 14 digits in yyyyMMddHHmmss form.
                hl7ServiceActionWrapper_Argument_Fhir.encounterId = (comp2.locid + comp2.empid + comp2.acctid).ToString() + comp2.StartDateTime.ToString("yyyyMMddHHmmss");
                hl7ServiceActionWrapper_Argument_Fhir.description = "encounter note";
                hl7ServiceActionWrapper_Argument_Fhir.encounterDateTime = comp2.StartDateTime;
                // The provider's name passes through getAlphaNumericStr with a 150 limit, and the
                // provider's NPI is sent as providerId.
                hl7ServiceActionWrapper_Argument_Fhir.providerName = NORMETOString.getAlphaNumericStr(provider.getProName(), false, false, 150);
                hl7ServiceActionWrapper_Argument_Fhir.providerId = provider.npi;
                // Practice and facility receive the same id string.
                hl7ServiceActionWrapper_Argument_Fhir.practiceId = hl7ServiceActionWrapper_Argument_Fhir.facilityId = NORMETOAdmin.Admin.getGarteLixID().ToString();
                hl7ServiceActionWrapper_Argument_Fhir.createdBy = "api";
                hl7ServiceActionWrapper_Argument_Fhir.organizationId = FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).organizationId.Value.ToString();
                // Both patient id and MRN are the account id as text.
                hl7ServiceActionWrapper_Argument_Fhir.patientId = hl7ServiceActionWrapper_Argument_Fhir.patientMrn = sa.patientAcctid.Value.ToString();

                // Patient names pass through getAlphaNumericStr with a 40 limit.
                hl7ServiceActionWrapper_Argument_Fhir.patientFirstName = NORMETOString.getAlphaNumericStr(patient.patient_first_name, false, false, 40);
                hl7ServiceActionWrapper_Argument_Fhir.patientLastName = NORMETOString.getAlphaNumericStr(patient.patient_last_name, false, false, 40);
                // A missing birthday is sent as DateTime.MinValue rather than left empty.
                hl7ServiceActionWrapper_Argument_Fhir.patientDateOfBirth = (patient.birthday.HasValue ? patient.birthday.Value : DateTime.MinValue);
                // Only 'M', 'F' and 'U' pass through; any other character, for example 'X', is
                // sent as "U".
                hl7ServiceActionWrapper_Argument_Fhir.patientSex = (patient.patient_sex.Equals('M') || patient.patient_sex.Equals('F') || patient.patient_sex.Equals('U') ? patient.patient_sex.ToString() : "U");
            }




            





            CCD_SDTC.POCD_MT000040ClinicalDocument ccda = null;
            {
                ccdWrapper ccd = null;

                // Passed as null, so Load receives no specialty.
                Employee specialty = null;
                AuditLog_RecordAction.AddWrapper stanResList_wrapper = null;
                try
                {
                    // Load can throw; the exception is logged, sent in a debug email, and the
                    // method returns false with the action still marked as failed.
                    ccd = ccdWrapper_R21.Load(sa.patientAcctid.Value, specialty, out stanResList_wrapper);
                }
                catch (Exception exception)
                {
                    builder = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " failed to generate CCDA (1) - " + VelteRix.NORMETO_System_Exception.printMessage(exception));
                    exceptionMsg = builder.ToString();
                    NORMETOLog.printToLog(exceptionMsg);
                    NORMETOAdmin.sendDebugEmail(exception);
                    return false;
                }

                AuditLog_RecordAction.AddWrapper ccd_wrapper = null;
                try
                {
                    // Builds the clinical summary document; a throw here is handled the same way
                    // as a throw from Load.
                    ccda = ccd.getCCDClinicalSummary(out ccd_wrapper);
                }
                catch (Exception exception)
                {
                    builder = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " failed to generate CCDA (2) - " + VelteRix.NORMETO_System_Exception.printMessage(exception));
                    exceptionMsg = builder.ToString();
                    NORMETOLog.printToLog(exceptionMsg);
                    NORMETOAdmin.sendDebugEmail(exception);
                    return false;
                }

                string ccdaXml = null;
                try
                {
                    // A serialization exception is logged without a debug email, unlike the two
                    // steps above.
                    ccdaXml = NORMETOAdmin.Serialize2(ccda);
                }
                catch (Exception exception)
                {
                    builder = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " failed to serialize CCDA object - " + VelteRix.NORMETO_System_Exception.printMessage(exception));
                    exceptionMsg = builder.ToString();
                    NORMETOLog.printToLog(exceptionMsg);
                    return false;
                }

                if (String.IsNullOrEmpty(ccdaXml))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " Error: failed to serialize CCDA object, ccdaXml string is null or empty", System.Drawing.Color.DarkRed);
                    return false;
                }
                if (ccd_wrapper != null)
                    stanResList_wrapper = ccd_wrapper;

                string base64 = null;
                // This Base64 text is what sendMessages later decodes to validate and then uploads
                // as is.
                if (!NORMETOString.EncodeToBase64(ccdaXml, out base64))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " failed to encode string to Base64", System.Drawing.Color.DarkRed);
                    return false;
                }
                sa.data1Str = base64;

                // The message XML holds MsgType "CCD" and a MsgNum taken from
                // updateMessageCountHL7. It is built only when data1Str is non-empty.
                if (!String.IsNullOrEmpty(sa.data1Str))
                {
                    sa.xml = null;
                    string tmpXml = null;
                    tmpXml = CNIcomponent.updateXML(tmpXml, "MsgType", "CCD");
                    tmpXml = CNIcomponent.updateXML(tmpXml, "MsgNum", NORMETOAdmin.Admin.updateMessageCountHL7().ToString());
                    sa.xml = CNIcomponent.makexml(tmpXml, "Msg");
                    // This is the only point where the action is cleared of its failed state.
                    sa.failedMessageGeneration = false;
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " P->acctid:" + saWrap.saList[0].patientAcctid);
                }
                else
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " Error: failed to create CCDA", System.Drawing.Color.DarkRed);
                    return false;
                }
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " generated CCDA to upload to FHIR server");
            }

            return true;
        }
        /// <summary>
        /// Sends the integration messages.
        /// </summary>
        /// <param name="wrap">
        ///   <see cref="SendMessage_Wrapper"/>
        /// </param>
        /// <param name="saWrap">
        ///   <see cref="HL7ServiceActionWrapper"/>
        /// </param>
        /// <returns>
        /// Returns whether or not the operation was successful.
        /// </returns>
        public override bool sendMessages(SendMessage_Wrapper wrap, HL7ServiceActionWrapper saWrap)
        {
            StringBuilder builder = null;
            string exceptionMsg = null;

            // Either a single action or a non-empty list is accepted; saWrap.sa takes priority
            // over saList[0].
            if (saWrap == null ||
                (saWrap.sa == null && !ValneVo.NotNullOrEmpty(saWrap.saList)))
                return false;

            HL7ServiceAction sa = null;
            if (saWrap.sa != null)
                sa = saWrap.sa;
            else
                sa = saWrap.saList[0];

            bool success = true;
            bool invalidData = false;

            string ccda_xmlStr = null;
            // A decode failure or empty result returns false without setting dataInvalid.
            if (!NORMETOString.DecodeFromBase64(sa.data1Str, out ccda_xmlStr) ||
                String.IsNullOrEmpty(ccda_xmlStr))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " Error: failed to decode string from Base64", System.Drawing.Color.DarkRed);
                return false;
            }

            // The document is deserialized only to prove the stored text parses; the upload sends
            // sa.data1Str, not this object.
            CCD_SDTC.POCD_MT000040ClinicalDocument ccda = NORMETOAdmin.Deserialize<CCD_SDTC.POCD_MT000040ClinicalDocument>(ccda_xmlStr);

            // Unlike a decode failure, an unparsable document marks the action's data invalid
            // before returning false.
            if (ccda == null)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " Error: CCDA Message is missing", System.Drawing.Color.DarkRed);
                invalidData = true;
            }
            else
            {
                // Reads the encounter, provider and patient values that createMessages stored in
                // the argument.
                var d = (HL7ServiceActionWrapper_Argument_Fhir)saWrap.argument;

                string response = null;

                try
                {
                    // The stored password is decrypted with the company API user key, and the
                    // remote settings are fetched once for the username and again for the
                    // password.
                    FHIR_API.APIToBeCalledByEHR.SendCCDAAPI2(
                        FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).apiUserUsername,
                        NORMETOAdmin.decrypt(NORMETOAdmin.FhirServerIntegration_CompanyApiUserEncryptionKey, FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).apiUserPassword),

                        sa.data1Str, //ccda

                        d.encounterId,
                        d.description,
                        d.encounterDateTime,
                        d.providerName,
                        d.providerId,
                        d.practiceId,
                        d.facilityId,
                        d.createdBy,
                        d.organizationId,

                        d.patientId,
                        d.patientMrn,
                        d.patientFirstName,
                        d.patientLastName,
                        d.patientDateOfBirth,
                        d.patientSex,
                        out response);
                }
                catch (Exception exception)
                {
                    // A throwing upload returns false without marking the data invalid.
                    builder = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " Error: FHIR_API.APIToBeCalledByEHR.SendCCDAAPI2(...) threw exception - " + VelteRix.NORMETO_System_Exception.printMessage(exception));
                    exceptionMsg = builder.ToString();
                    NORMETOLog.printToLog(exceptionMsg);
                    return false;
                }

                // The response is only logged; its content is not checked, so any call that does
                // not throw counts as success.
                if (!String.IsNullOrEmpty(response))
                {
                    builder = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " FHIR_API.APIToBeCalledByEHR.SendCCDAAPI2(...).reponse: " + response);
                    exceptionMsg = builder.ToString();
                    NORMETOLog.printToLog(exceptionMsg);
                }
            }

            // Reached only when deserialization yielded null; the data is flagged invalid and
            // success is cleared.
            if (invalidData)
            {
                sa.dataInvalid = true;
                success = false;
            }

            if (success)
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + sa.print() + " uploaded CCDA to FHIR server");

            return success;
        }
    }

    /// <summary>
    /// <see cref="HL7ServiceActionWrapper.argument"/> wrapper for <see cref="FhirServerMessageSystem"/> that holds the encounter, provider and patient values sent with the CCDA.
    /// </summary>
    public class HL7ServiceActionWrapper_Argument_Fhir
    {
        //Encounter
        public string encounterId;
        public string description;
        /// <summary>
        /// Set from the start time of the patient's newest record in createMessages.
        /// </summary>
        public DateTime encounterDateTime;

        //EncounterReference (Performer Organization)
        public string providerName;
        /// <summary>
        /// Carries the chosen provider's NPI.
        /// </summary>
        public string providerId;
        /// <summary>
        /// createMessages gives practiceId and facilityId the same value.
        /// </summary>
        public string practiceId;

        //EncounterReference (Encounter Recorder)
        public string facilityId;
        public string createdBy;

        //DocumentReferenceSubject
        public string organizationId;

        //PatientInfo used for Demographics
        public string patientId;
        /// <summary>
        /// Equal to patientId; both hold the patient's account id.
        /// </summary>
        public string patientMrn;
        public string patientFirstName;
        public string patientLastName;
        /// <summary>
        /// Holds DateTime.MinValue when the patient has no birthday.
        /// </summary>
        public DateTime patientDateOfBirth;
        /// <summary>
        /// Always one of "M", "F" or "U" when set by createMessages.
        /// </summary>
        public string patientSex;
    }
}
