/*
 * Runs background tasks that build a patient's summary-of-care clinical document (HL7 CDA) and
 * deliver it either to the patient portal or to a FHIR server. Callers pack the account ID and
 * related context into the nested TaskData, and each static task body casts the base task data to
 * that type. The portal path resolves a provider, runs the patient-check task and reads back its
 * error trackers, then serializes the document and renders an HTML copy through an embedded XSL
 * stylesheet. It uploads both files and records audit and meaningful-use entries. Both task bodies
 * catch every exception, log it and show it on the main page's UI thread instead of rethrowing.
 */
using normeto.opti.utilities;
using static normeto.opti.utilities.RensaFen;
using DORSAREN;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace normeto.libs
{
    /// <summary>
    /// Both task bodies take the base NORMETOTaskData and cast it to TaskData inside their try
    /// block, so a wrong type shows up as a logged and displayed error rather than escaping.
    /// </summary>
    public class Ccd_Task : NORMETOTask
    {
        public Ccd_Task(bool willWaitOn)
            : base(willWaitOn)
        {
        }

        #region TaskType

        /// <summary>
        /// Names the two upload destinations; the values are 0 and 1 in declaration order.
        /// </summary>
        public enum TaskTypeEnum
        {
            UploadSummaryOfCareCcdToPatientPortal = 0,
            UploadSummaryOfCareCcdToFhirServer,
        }

        #endregion

        #region TaskData

        /// <summary>
        /// Read-only snapshot of the inputs for one run; only the constructor sets the fields.
        /// </summary>
        public class TaskData : NORMETOTaskData_ValvaRel
        {
            private TaskTypeEnum task;
            private int locid;
            private int empid;
            private Employee emp;
            private int doctorEmpid;
            private int acctid;
            private Invoice_View invoiceView;
            private Company comp;

            public TaskTypeEnum TaskProp
            {
                get
                {
                    return task;
                }
            }
            public int Locid
            {
                get
                {
                    return locid;
                }
            }
            public int Empid
            {
                get
                {
                    return empid;
                }
            }
            public Employee Emp
            {
                get
                {
                    return emp;
                }
            }
            public int DoctorEmpid
            {
                get
                {
                    return doctorEmpid;
                }
            }
            public int Acctid
            {
                get
                {
                    return acctid;
                }
            }
            public Invoice_View InvoiceView
            {
                get
                {
                    return invoiceView;
                }
            }
            public Company Comp
            {
                get
                {
                    return comp;
                }
            }
            /// <summary>
            /// invoiceView and comp default to null and are passed unchanged to the patient-check
            /// task. async is assigned to the inherited field after the base constructor runs, and
            /// ctrlList is handed to the base.
            /// </summary>
            public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskTypeEnum task, bool async, List<Object> ctrlList, int locid, int empid, Employee emp, int doctorEmpid,
                int acctid, Invoice_View invoiceView = null, Company comp = null)
                : base(taskAction, taskCompleted, null, false, true, false, ctrlList)
            {
                this.task = task;
                this.async = async;
                this.locid = locid;
                this.empid = empid;
                this.emp = emp;
                this.doctorEmpid = doctorEmpid;
                this.acctid = acctid;
                this.invoiceView = invoiceView;
                this.comp = comp;
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Generate and upload Summary of Care CCD to Patient Portal for patient to access (VDT).
        /// </summary>
        /// <param name="data"></param>
        public static void uploadSummaryOfCareCcdToPatientPortal(NORMETOTaskData data)
        {
            StringBuilder logSb = null;
            // Declared outside the try so the catch block can still append fatal errors from the
            // FHIR side of the patient check.
            var fhirServerTask_errorTracker = (NORMETOErrorTracker)null;
            try
            {
                #region Variables

                TaskData batch_data = (TaskData)data;

                AuditLog_RecordAction.AddWrapper addWrapper = null;
                Patient pat = null;
                int? locid;
                int? provEmpid;
                DateTime modDate = NORMETOClock.getNow();
                // Fills the nullable location and provider IDs for the account and receives
                // modDate by reference. modDate later stamps both uploads and the meaningful-use
                // record.
                doctorOwnershipAssignment.attempt(batch_data.Acctid, out locid, out provEmpid, ref modDate);

                #region PrimaryDrDetails

                Employee primaryDr = null;
                // Only a provider ID that has a value is looked up; otherwise the fallback below
                // runs.
                if (provEmpid != null && provEmpid.HasValue)
                    primaryDr = NORMETOAdmin.Admin.getEmployee(provEmpid.Value);

                // Fallback: load the patient and use their primary doctor. The patient loaded here
                // is reused later for names, which skips the name-only queries.
                if (primaryDr == null) //Couldn't find owner, try primary doctor
                {
                    pat = NORMETOAdmin.Admin.getPatient(batch_data.Acctid, out addWrapper);

                    if (pat == null)
                    {
                        #region Log
                        logSb = new StringBuilder();
                        logSb.Append("Error: Failed to retrieve patient (").Append(batch_data.Acctid).Append(").");
                        NORMETOLog.printToLog(logSb.ToString());
                        #endregion

                        // The message box is marshalled to the main page control's thread because
                        // this body runs as a task.
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
                        {
                            CustomMessageBox.ShowBox("Failed to upload Summary of Care CCD", logSb.ToString(), true);
                        }));

                        // Returning here leaves data.Success unset.
                        return;
                    }
                    primaryDr = NORMETOAdmin.Admin.getEmployee(pat.getPrimaryDrEmpid());
                    // provEmpid is replaced with the fallback doctor's ID, so the later
                    // provEmpid.Value has a value on this path. locid is not changed here and
                    // still needs a value from the ownership lookup. A null employee from
                    // getEmployee throws on this line and ends in the catch block.
                    provEmpid = primaryDr.empid;
                }

                #endregion

                #region CheckPatient

                FileUsers_Local.Task ccdTask = new FileUsers_Local.Task();
                // batch_data.errorTracker is passed by reference, so fatal errors recorded during
                // the check are visible through it below. The FHIR tracker is a separate field,
                // read back after the run.
                FileUsers_Local.Task.TaskData uploadSummaryOfCareCcdTaskData = new FileUsers_Local.Task.TaskData(FileUsers_Local.Task.checkPatient, null, false,
                    FileUsers_Local.Task.TaskType.CheckPatient, batch_data.Acctid, batch_data.InvoiceView, batch_data.Comp,
                    batch_data.ctrlList, batch_data.threadWrap, ref batch_data.errorTracker);
                ccdTask.runTask(uploadSummaryOfCareCcdTaskData);
                fhirServerTask_errorTracker = uploadSummaryOfCareCcdTaskData.fhirServerTask_errorTracker;

                #endregion

                #region Check

                // A fatal error from the check stops the upload. The message names the patient
                // when one can be found, adds the check's error text and any fatal FHIR error,
                // then is logged and shown.
                if (NORMETOErrorTracker.containsFatalError(batch_data.errorTracker))
                {
                    if (pat == null)
                    {
                        Patient.ListContainer patList = new Patient.ListContainer(true);
                        #region Setup SqlColumnCollection

                        // Only the last, first and middle name columns are requested, which is
                        // enough for getName in the message.
                        SqlColumnCollection cols = new SqlColumnCollection();
                        SqlColumn currSqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_last_name"), Patient.SqlColumnListStatic,
                            SqlColumn.CompareName());
                        cols.setColumn(currSqlCol); //Last Name

                        currSqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_first_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                        cols.setColumn(currSqlCol); //First Name

                        currSqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_middle_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                        cols.setColumn(currSqlCol); //Middle Name

                        #endregion
                        // If select succeeds, the first row is taken; otherwise pat stays null and
                        // the message carries only the account ID.
                        if (patList.select(cols, new List<int> { batch_data.Acctid }, batch_data.threadWrap))
                            pat = NORMETOObjectListContainer_Base<Patient>.getItemAtIndex(patList, 0);
                    }
                    #region Log
                    logSb = new StringBuilder();
                    logSb.Append("Error: Failed to check and possibly set up patient's access to Patient Portal");
                    if (pat != null)
                        logSb.Append(": " + pat.getName(out addWrapper));
                    logSb.Append(" (" + batch_data.Acctid + ")");
                    if (!string.IsNullOrEmpty(batch_data.errorTracker.ErrorMsg))
                        logSb.Append(Environment.NewLine).Append(batch_data.errorTracker.ErrorMsg);
                    if (uploadSummaryOfCareCcdTaskData.fhirServerTask_errorTracker != null && uploadSummaryOfCareCcdTaskData.fhirServerTask_errorTracker.ContainsFatalError)
                        logSb.Append(Environment.NewLine).Append(Environment.NewLine).Append(uploadSummaryOfCareCcdTaskData.fhirServerTask_errorTracker.ErrorMsg);
                    NORMETOLog.printToLog(logSb.ToString());

                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
                    {
                        CustomMessageBox.ShowBox("Error", logSb.ToString(), true);
                    }));

                    #endregion

                    return;
                }

                #endregion

                #endregion

                #region Ccd

                #region Init

                // Loads the document data for the account with the resolved doctor and sets
                // addWrapper. The clinical summary's wrapper may replace it below.
                ccdWrapper ccdWrapper = ccdWrapper_R21.Load(batch_data.Acctid, primaryDr, out addWrapper);

                #endregion

                #region Ccd Clinical Summary

                AuditLog_RecordAction.AddWrapper AW = null;
                CCD_SDTC.POCD_MT000040ClinicalDocument ccdClinicalSummary = ccdWrapper.getCCDClinicalSummary(out AW);

                #endregion

                // The same document is serialized twice: to bytes here for the XML file upload,
                // and to a string below as input to the stylesheet.
                byte[] ccdByteArray = null;
                using (var ms = new System.IO.MemoryStream())
                {
                    NORMETOAdmin.Serialize(ccdClinicalSummary, ms);
                    ccdByteArray = ms.ToArray();
                }

                #region Generate & Compare Summary of Care CCD Xml (http://www.hl7.org/implement/standards/product_brief.cfm?product_id=377) using Xsl Page

                string ccd = NORMETOAdmin.Serialize2(ccdClinicalSummary);
                string htmlCcd = null;
                using (XmlTextReader reader = new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda)))//To view source xsl "http://www.hl7.org/permalink/?CDA_ClinicalDocumentationArchitecture_StylesheetLevel1&cda.xsl"
                {
                    // create an XslTransform and load the stylesheet
                    var xsl = new XslCompiledTransform();
                    // The stylesheet is read from an embedded resource. XsltSettings.TrustedXslt
                    // enables the document() function and embedded script, and the XmlUrlResolver
                    // resolves any external references the stylesheet makes.
                    xsl.Load(reader, XsltSettings.TrustedXslt, new XmlUrlResolver());

                    using (var xmlWriter = new StringWriter())
                    {
                        using (var ccdReader = new StringReader(ccd))
                        {
                            var xmlCcdReader = XmlReader.Create(ccdReader);

                            // execute the stylesheet (and catch any errors)
                            try
                            {
                                // An XmlException from the transform is swallowed, so htmlCcd
                                // keeps whatever was written before the failure, possibly nothing,
                                // and the HTML upload still goes ahead.
                                xsl.Transform(xmlCcdReader, null, xmlWriter);
                            }
                            catch (XmlException)
                            {
                            }
                        }
                        htmlCcd = xmlWriter.ToString();
                    }
                }

                #endregion

                #endregion

                // The audit entry uses the clinical summary's wrapper when it produced one,
                // otherwise the one from loading the data.
                if (AW != null)
                    addWrapper = AW;

                AuditLog_RecordAction.convertAndAdd2(addWrapper, NORMETOAdmin.DataActionType.Copy, "Uploading", "upload CCD to portal");

                // Both file names embed the current time as month, day, four-digit year, then
                // 12-hour hour (hh, no AM/PM) and minute. provEmpid.Value and locid.Value throw
                // InvalidOperationException if either is still null, which ends in the catch
                // block.
                int returnCcdFileId = NORMETOAdmin.Admin.uploadWebFiles(null, batch_data.Acctid, ccdByteArray, "ContinuityOfCare" + DateTime.Now.ToString("MMddyyyyhhmm") + ".xml", "CCD Document", modDate, provEmpid.Value, locid.Value);
                int returnHtmlCcdFileId = NORMETOAdmin.Admin.uploadWebFiles(null, batch_data.Acctid, NORMETOAdmin.StrToByteArray(htmlCcd), "ContinuityOfCare" + DateTime.Now.ToString("MMddyyyyhhmm") + ".html", "CCD Document (HTML Version)", modDate, provEmpid.Value, locid.Value);

                // Success depends only on the XML upload's returned ID being positive. The HTML
                // upload's ID is not checked, and a non-positive ID leaves data.Success unset with
                // no message.
                if (returnCcdFileId > 0)
                {
                    // Records that the patient was given access to data, pointing at the uploaded
                    // XML file's ID in the portal file table.
                    MU.MeaningfulUse_Record_File muRecordFile = new MU.MeaningfulUse_Record_File(locid.Value, provEmpid.Value,
                        batch_data.Acctid, modDate, MU.MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData, MU.MeaningfulUse_Record_File.DestFileTableType.FileDataInfo_PatientPortal,
                        returnCcdFileId, 0, true, false);
                    muRecordFile.sqlInsert<MU.MeaningfulUse_Record>(true);

                    NORMETOAdmin.Admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.ElectronicAccess, new int[] { batch_data.Acctid });
                    NORMETOAdmin.Admin.addUserLog(47, 1, null, 1, batch_data.Acctid);

                    // Name for the notification comes from the patient already loaded, then the
                    // document wrapper's patient, then a name-only query.
                    if (pat == null)
                    {
                        if (ccdWrapper.Pat != null)
                            pat = ccdWrapper.Pat;
                        else
                        {
                            Patient.ListContainer patList = new Patient.ListContainer(true);
                            #region Setup SqlColumnCollection

                            SqlColumnCollection cols = new SqlColumnCollection();
                            SqlColumn currSqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_last_name"), Patient.SqlColumnListStatic,
                                SqlColumn.CompareName());
                            cols.setColumn(currSqlCol); //Last Name

                            currSqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_first_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                            cols.setColumn(currSqlCol); //First Name

                            currSqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_middle_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                            cols.setColumn(currSqlCol); //Middle Name

                            #endregion
                            if (patList.select(cols, new List<int> { batch_data.Acctid }, batch_data.threadWrap))
                                pat = NORMETOObjectListContainer_Base<Patient>.getItemAtIndex(patList, 0);
                        }
                    }
                    #region Log
                    StringBuilder sb2 = new StringBuilder();
                    sb2.Append("Successfully uploaded Summary of Care CCD for patient");
                    if (pat != null)
                        sb2.Append(": " + pat.getName(out addWrapper));
                    sb2.Append(" (" + batch_data.Acctid + ")");

                    PopupNotifier.Popup(null, "SoC CCD Upload", sb2.ToString(), null, null, null, 5000, true);
                    #endregion

                    // The only place this task marks itself successful.
                    data.Success = true;
                }

                // A fatal FHIR error from the check is shown even after a successful portal
                // upload, in a separate box.
                if (fhirServerTask_errorTracker != null && fhirServerTask_errorTracker.ContainsFatalError)
                {
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
                    {
                        CustomMessageBox.ShowBox("FHIR Server - Error", fhirServerTask_errorTracker.ErrorMsg, false);
                    }));
                }
            }
            catch (Exception ex3)
            {
                #region Error

                // Any exception above ends here, including a failed cast, a null ID or a null
                // lookup result. Fatal FHIR check errors are appended after a blank line.
                logSb = new StringBuilder();
                logSb.Append("Error: Failed to upload Summary of Care CCD to Patient Portal for patient to access (VDT).")
                    .Append(VelteRix.NORMETO_System_Exception.printMessage(ex3, false));
                if (fhirServerTask_errorTracker != null && fhirServerTask_errorTracker.ContainsFatalError)
                    logSb.Append(Environment.NewLine).Append(Environment.NewLine).Append(fhirServerTask_errorTracker.ErrorMsg);

                NORMETOLog.printToLog(logSb.ToString());
                #endregion

                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
                {
                    CustomMessageBox.ShowBox("Failed to upload Summary of Care CCD", logSb.ToString(), true);
                }));
            }
        }

        /// <summary>
        /// Sends the same clinical document to the FHIR server without the patient check or
        /// provider lookup; the document data is loaded with no doctor.
        /// </summary>
        public static void uploadSummaryOfCareCcdToFhirServer(NORMETOTaskData data)
        {
            StringBuilder logSb = null;
            try
            {
                #region Variables

                TaskData batch_data = (TaskData)data;

                AuditLog_RecordAction.AddWrapper addWrapper = null;
                DateTime modDate = NORMETOClock.getNow();

                ccdWrapper ccdWrapper = ccdWrapper_R21.Load(batch_data.Acctid, null, out addWrapper);

                AuditLog_RecordAction.AddWrapper AW = null;
                CCD_SDTC.POCD_MT000040ClinicalDocument ccdClinicalSummary = ccdWrapper.getCCDClinicalSummary(out AW);

                byte[] ccdByteArray = null;
                using (var ms = new System.IO.MemoryStream())
                {
                    NORMETOAdmin.Serialize(ccdClinicalSummary, ms);
                    ccdByteArray = ms.ToArray();
                }

                string ccd = NORMETOAdmin.Serialize2(ccdClinicalSummary);
                if (AW != null)
                    addWrapper = AW;

                #endregion

                #region Encode Ccda using Base64

                string ccdStr = null;
                // If Base64 encoding fails, the task returns with no log entry or message.
                if (!NORMETOString.EncodeToBase64(ccd, out ccdStr))
                {
                    return;
                }

                #endregion

                var selectedAccountData = NORMETOAdmin.Admin.getPatient(batch_data.Acctid, true, out addWrapper);

                MedComp lastMedComp = NORMETOAdmin.Admin.getLastMedComp(selectedAccountData.acctid, null, out addWrapper);
                // The order number joins the latest MedComp's id with its start time as
                // yyyyMMddHHmmss, e.g. id 42 gives 42 followed by 14 digits. A null result or a
                // null start time throws and is caught below.
                string lastOrderNum = lastMedComp.id.ToString() + lastMedComp.startDateTime.Value.ToString("yyyyMMddHHmmss");

                // Remote integration settings are fetched twice, once for the API user name and
                // once for the encrypted password, which is decrypted with the company API key
                // before sending. birthday.Value throws if the birthday is null.
                FHIR_API.APIToBeCalledByEHR.SendCCDAAPI2(normeto.libs.FHIR_Server.FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false, false).apiUserUsername,
                    NORMETOAdmin.decrypt(NORMETOAdmin.FhirServerIntegration_CompanyApiUserEncryptionKey, normeto.libs.FHIR_Server.FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false, false).apiUserPassword),
                    ccdStr,
                    lastOrderNum,
                    "CCDA",
                    DateTime.Now, "Provider", "1", "1", "1", "Provider", "0",
                    batch_data.Acctid.ToString(), "1",
                    selectedAccountData.patient_first_name, selectedAccountData.patient_last_name, selectedAccountData.birthday.Value, selectedAccountData.patient_sex.ToString());
            }
            catch (Exception ex)
            {
                #region Error

                // Errors here go to the log and a message box; unlike the portal path, there is no
                // tracker text to append.
                logSb = new StringBuilder();
                logSb.Append("Error: Failed to upload CCDA to FHIR Server.").Append(VelteRix.NORMETO_System_Exception.printMessage(ex, false));
                NORMETOLog.printToLog(logSb.ToString());
                #endregion

                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
                {
                    CustomMessageBox.ShowBox("Failed to upload CCDA to FHIR Server", logSb.ToString(), true);
                }));
            }
        }

        #endregion
    }
}
