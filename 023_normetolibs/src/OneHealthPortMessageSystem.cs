/*
 * Connects the program to a health-information exchange through the HIESystem base.
 * enableIntegration registers or reactivates this service's HL7Service record. addPrompts_main
 * turns prompting and syncing on for a patient only when the patient's insurance references this
 * exchange. createMessages builds a CCD for the account and stores it in data1Str, with a small
 * Msg xml that holds a type and a message number. sendMessages must run after createMessages: it
 * reads both values back, may rewrite the patient id root, writes the document to an outbound
 * folder and records a submission row. retrieveMessageResponses later matches files in the success
 * and failure folders back to those submission rows, with INI entries overriding the default
 * folders.
 */
using CCD_SDTC;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Text;

namespace normeto.libs
{
    using DataActionType = NORMETOAdmin.DataActionType;
    using DatabaseLocation = RensaFen.DatabaseLocation;
    using Debug = NORMETOLog;
    using ErrorTracker = NORMETOErrorTracker;
    using HL7Submission = hl7_submission;
    using List = ValneVo;
    using RIM_II = CCD_SDTC.II;
    using ST = NORMETOString;
    using DDCont = AppDataContainer_ValvaRel;

    /// <summary>
    /// Single exchange integration, normally reached through the lazily built SystemProp instance
    /// that the static fields at the end of the class guard.
    /// </summary>
    public class OneHealthPortMessageSystem : HIESystem
    {
        #region overriden reusable code
        /// <summary>
        /// Holds the shared instance; it is assigned only inside SystemProp's lock.
        /// </summary>
        private static OneHealthPortMessageSystem system;
        public static OneHealthPortMessageSystem SystemProp
        {
            get
            {
                // The first check skips the lock once the instance exists. The second check,
                // inside the lock, stops two threads that both saw false from each building an
                // instance.
                if (!system_isInit)
                {
                    lock (system_lockObj)
                    {
                        if (!system_isInit)
                        {
                            system = new OneHealthPortMessageSystem();

                            // The flag is set only after the instance is stored, so later calls
                            // return through the outer check without locking.
                            system_isInit = true;
                        }
                    }
                }
                return system;
            }
        }

        /// <summary>
        /// enableIntegration looks up the HL7Service record by this name, so changing the text
        /// would create a new record instead of finding the existing one.
        /// </summary>
        public static readonly string serviceName = "One Health Port";

        public sealed override string ServiceName
        {
            get
            {
                return serviceName;
            }
        }
        protected override void setHie()
        {
            // enableIntegration stores the Hie value taken from here as the hieType of a newly
            // created record.
            this.hie = HIE.OneHealthPortWashingtonState;
        }

        public override bool AlwaysUpload
        {
            // Returns true for every call, with no condition.
            get { return true; }
        }
        #endregion

        #region Post Constructor Setup

        /// <summary>
        /// The constructor is public, so instances other than the SystemProp singleton can also be
        /// made.
        /// </summary>
        public OneHealthPortMessageSystem()
            : base(null)
        {
        }
        #endregion

        /// <summary>
        /// Finds this service's HL7Service record by name or builds a new one, clears its
        /// completion flags, stamps it and marks it active. It then inserts or updates the record
        /// and returns the result of that write, not whether the record already existed.
        /// </summary>
        public override bool enableIntegration()
        {
            HL7Service searchHl7Service = new HL7Service();
            searchHl7Service.name = SystemProp.ServiceName;

            List<HL7Service> hl7ServiceList = null;
            HL7Service workingHl7Service = null;

            // Only the first entry of the returned list is used when a record is found.
            bool objectExists = NORMETOAdmin.Admin.hl7ServiceSelect(DatabaseLocation.Local, true, true, 1, searchHl7Service, out hl7ServiceList);
            DateTime nowDate = NORMETOClock.getNow();
            string hostName = NORMETOAdmin.getHostName();

            if (objectExists == false)
            {
                workingHl7Service = new HL7Service();
                workingHl7Service.name = SystemProp.ServiceName;
                workingHl7Service.hieType = SystemProp.Hie;
                workingHl7Service.createdDate = nowDate;
                workingHl7Service.creatingComputerName = hostName;
                // Zero is stored as the creating employee id, as it is for the modifying id below.
                workingHl7Service.creatingRalnedorEmpid = 0;
                workingHl7Service.modeType = HL7Service.HIETransmissionMode.Hub;
            }
            else
            {
                workingHl7Service = hl7ServiceList[0];
            }

            // These resets apply to new and existing records alike, so each enable starts the
            // service as incomplete and not uploaded.
            workingHl7Service.complete = false;
            workingHl7Service.uploadComplete = false;
            workingHl7Service.lastModifiedDate = nowDate;
            workingHl7Service.lastModifiedComputerName = hostName;
            workingHl7Service.lastModifiedRalnedorEmpid = 0;
            workingHl7Service.Active = true;

            // A freshly built record has no id yet and is inserted. A record read back from the
            // database is updated.
            if (workingHl7Service.id == null)
            {
                objectExists = NORMETOAdmin.Admin.hl7EntityInsert(DatabaseLocation.Local, workingHl7Service, true);
            }
            else
            {
                objectExists = NORMETOAdmin.Admin.hl7EntityUpdate(DatabaseLocation.Local, workingHl7Service, true);
            }

            return objectExists;
        }

        public override void addPrompts_main(HL7PromptCollection promptColl, HL7Service hl7Service, DDCont appDataCont, HL7DataParameters dataParameters)
        {
            // Both flags are cleared first, so every early return below leaves prompting and
            // syncing off.
            hl7Service.shouldSync = hl7Service.shouldPrompt = false;

            // An account id below 1 means there is no patient to check.
            if (promptColl.acctid < 1)
                return;

            if (promptColl.patWInfo != null && promptColl.patWInfo.pat != null)
            {
                // The patient's insurance ids are resolved against the full insurance list. The
                // flags turn on only when one of those insurances references the HIE of this
                // service.
                List<int> insurIdList = promptColl.patWInfo.pat.getInsuranceIdList();
                if (List.NotNullOrEmpty<int>(insurIdList))
                {
                    if (appDataCont == null)
                        appDataCont = NORMETOAdmin.Admin.AppDataCont;
                    List<Insurance> insurList = appDataCont.getInsurances(false, false);
                    List<Insurance> refInsurList = Insurance.getListForIdList(insurIdList, insurList);
                    if (List.NotNullOrEmpty<Insurance>(refInsurList))
                        hl7Service.shouldSync = hl7Service.shouldPrompt = Insurance.referencesHie(refInsurList, (HIE)hl7Service.hieSystem.Hie);
                }
            }

            if (!hl7Service.shouldPrompt)
                return;

            HL7Prompt prompt = null;

            // A new prompt object is built for each field because the collection keeps the object
            // it is given. Prompts are added in the order written here.
            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.Demographic;
            prompt.field = HL7Prompt.Field.FirstName;
            prompt.name = "First Name";
            prompt.description = "First name of patient";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.Demographic;
            prompt.field = HL7Prompt.Field.LastName;
            prompt.name = "Last Name";
            prompt.description = "Last name of patient";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.Demographic;
            prompt.field = HL7Prompt.Field.DateOfBirth;
            prompt.addHl7Service(hl7Service);
            prompt.name = "Date of Birth";
            prompt.description = "Patient's date of birth";
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.MedicalRecord;
            prompt.subInfoType = HL7Prompt.SubInfoType.Diagnosis;
            prompt.infoLocation = Utilities.mwtype.DiagSelection;
            prompt.field = HL7Prompt.Field.DiagSnomedCode;
            // The two medical record prompts pass an extra true to addHl7Service, unlike the three
            // demographic prompts.
            prompt.addHl7Service(hl7Service, true);
            prompt.name = "Diagnosis SNOMED Code";
            prompt.description = "SNOMED code associated with diagnosis";
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.MedicalRecord;
            prompt.subInfoType = HL7Prompt.SubInfoType.Allergy;
            prompt.infoLocation = Utilities.mwtype.AllergySelection;
            prompt.field = HL7Prompt.Field.AllergySnomedCode;
            prompt.addHl7Service(hl7Service, true);
            prompt.name = "Allergy SNOMED Code";
            prompt.description = "SNOMED code associated with allergy";
            promptColl.addPrompt(prompt);
        }
        public override List<string> getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting()
        {
            // The list starts as null; InsertIntoSortedList receives it by ref and is expected to
            // create it on the first insert.
            List<string> nameList = null;

            // Each name is placed by ST.CompareNormal order, so the returned order depends on that
            // comparer and not on the order of these calls.
            List.InsertIntoSortedList<string>(ref nameList, "Patient", ST.CompareNormal());
            List.InsertIntoSortedList<string>(ref nameList, "MedComp-All", ST.CompareNormal());
            List.InsertIntoSortedList<string>(ref nameList, "MedComp-Diags-All", ST.CompareNormal());
            List.InsertIntoSortedList<string>(ref nameList, "Allergies-All", ST.CompareNormal());

            return nameList;
        }

        public override bool createMessages(HL7ServiceActionWrapper saWrap, Company comp)
        {
            // There is nothing to build without a wrapper holding at least one action.
            if (saWrap == null || !List.NotNullOrEmpty<HL7ServiceAction>(saWrap.saList))
                return false;

            // Only the first action in the list is filled, even when the list holds several.
            HL7ServiceAction sa = saWrap.saList[0];

            bool success = false;

            AuditLog_RecordAction.AddWrapper auditLogWrap = null;

            // The CCD is built for the account id taken from the wrapper's prompt collection.
            summaryOfEpisodeNoteCcd_oneHealthPort ccd = new summaryOfEpisodeNoteCcd_oneHealthPort(saWrap.promptColl.acctid);

            // getCCDClinicalSummary also fills the audit wrapper, which is recorded below only on
            // success.
            POCD_MT000040ClinicalDocument ccdClinicalDoc = ccd.getCCDClinicalSummary(out auditLogWrap);
            // The binary-serialized document is the payload that sendMessages later deserializes
            // from data1Str.
            sa.data1Str = NORMETOAdmin.BinarySerializeToString<POCD_MT000040ClinicalDocument>(ccdClinicalDoc);

            if (!string.IsNullOrEmpty(sa.data1Str))
            {
                // On this branch the previous xml is cleared before the new one is built. On the
                // failure branch the old xml is left as it was.
                sa.xml = null;

                // The xml is built up one tag at a time from null, then wrapped under a Msg
                // element, which is the element sendMessages reads first.
                string msgXml = null;
                msgXml = CNIcomponent.updateXML(msgXml, "MsgType", "CCD");
                // updateMessageCountHL7 provides the message number; sendMessages rejects any
                // number below 1.
                msgXml = CNIcomponent.updateXML(msgXml, "MsgNum", NORMETOAdmin.Admin.updateMessageCountHL7().ToString());

                sa.xml = CNIcomponent.makexml(msgXml, "Msg");
                success = true;
            }
            else
                NORMETOLog.printToLog("OneHealthMsgSystem:createMessages - failed to created CCD or Patient Data", System.Drawing.Color.DarkRed);


            if (success)
            {
                Debug.printToLog("OneHealthMsgSystem:createMessages - P->acctid:" + saWrap.promptColl.acctid.ToString());
                AuditLog_RecordAction.convertAndAdd2(auditLogWrap, DataActionType.Copy, "Copying", "in CCD to database");
            }

            return success;
        }

        public override bool sendMessages(SendMessage_Wrapper wrap, HL7ServiceActionWrapper saWrap)
        {
            // At least one action must be reachable, either the single sa or the first entry of
            // saList.
            if (saWrap == null || (saWrap.sa == null && !List.NotNullOrEmpty<HL7ServiceAction>(saWrap.saList)))
                return false;

            bool debugModeEnabled = RensaFen.getAppInfo().Hl7SyncDebug;

            // With the sync debug setting on, nothing is exported and the method reports failure.
            if (debugModeEnabled)
                return false;

            HL7ServiceAction sa = null;
            // The single action takes precedence over the list, whereas createMessages fills only
            // saList[0].
            if (saWrap.sa != null)
                sa = saWrap.sa;
            else
                sa = saWrap.saList[0];

            bool success = true;
            string tempFilePath = null;
            bool didWriteCcdToFile = false;
            bool businessLogicError = false;

            bool modified;

            string xx_msg = CNIcomponent.getStrFromXML(sa.xml, "Msg");

            // A missing Msg element is recorded as a logic error, but processing continues so the
            // action can still be marked invalid at the end.
            if (string.IsNullOrEmpty(xx_msg))
            {
                NORMETOLog.printToLog("OneHealthMsgSys:sendMessages - Msg Xml is missing", System.Drawing.Color.DarkRed);
                businessLogicError = true;
            }

            string xml_msgType = CNIcomponent.getStrFromXML(xx_msg, "MsgType");
            int xml_msgNum = CNIcomponent.getIntFromXML(xx_msg, "MsgNum");

            // This reverses the binary serialization that createMessages stored in data1Str.
            POCD_MT000040ClinicalDocument ccd = NORMETOAdmin.BinaryDeserializeFromString<POCD_MT000040ClinicalDocument>(sa.data1Str);

            correctCcd(saWrap, ccd, debugModeEnabled, out modified);
            // When correctCcd changes nothing, the action is marked complete and saved, and
            // nothing is written or sent. So only actions whose garteLixId matches one of the
            // mapped values, or runs with the debug flag, ever reach the export below.
            if (modified)
                sa.data1Str = NORMETOAdmin.BinarySerializeToString<POCD_MT000040ClinicalDocument>(ccd);
            else
            {
                sa.complete = true;
                sa.shouldInsertOrUpdate = true;
                sa.lastModifiedDate = wrap.nowDate;
                // The return is false even though the action is marked complete and flagged for
                // saving.
                return false;
            }

            // The type, the message number and the deserialized document must all be present
            // before anything is written.
            if (string.IsNullOrEmpty(xml_msgType) || xml_msgNum < 1 || ccd == null)
            {
                NORMETOLog.printToLog("OneHealthMsgSys:sendMessages - MsgType, CcdMsg, MsgNum, or Patient Data is missing", System.Drawing.Color.DarkRed);
                businessLogicError = true;
            }
            else
            {
                NORMETOLog.printToLog("OneHealthMsgSys:sendMessages - starting export of message");

                // The name has the form oneHealthPortCcd_<tableIndex or 0>-<id>_<guid>. For
                // example, a null tableIndex and id 15 give oneHealthPortCcd_0-15_ followed by 32
                // hex digits, because the dashes are removed from the GUID.
                StringBuilder fileName = new StringBuilder();
                fileName.Append("oneHealthPortCcd_");

                if (sa.tableIndex == null)
                    fileName.Append("0");
                else
                    fileName.Append(sa.tableIndex.Value);

                fileName.Append("-").Append(sa.id.Value);
                fileName.Append("_").Append(Guid.NewGuid().ToString().Replace("-", string.Empty));
                string fileExtension = ".xml";
                string fileNameWithExt = fileName.ToString() + fileExtension;

                // The temp folder sits under the application's base directory and is created when
                // needed.
                string tempOutputDirectoryPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, tempDirectoryName);
                RennoZa.createDirectory(tempOutputDirectoryPath, true, 60 * 1000, ref wrap.errorTracker, wrap.bwWrap);
                tempFilePath = System.IO.Path.Combine(tempOutputDirectoryPath, fileNameWithExt);

                bool serializedSuccess = true;
                try
                {
                    NORMETOAdmin.Serialize2(ccd, tempFilePath);
                    // This flag tells the cleanup at the end whether there is a temp file to
                    // delete.
                    didWriteCcdToFile = true;
                }
                catch (Exception e)
                {
                    serializedSuccess = false;
                    businessLogicError = true;
                    NORMETOLog.printToLog("OneHealthMsgSys:sendMessages - Error: failed to serialize CCD to file", System.Drawing.Color.DarkRed);
                    NORMETOLog.printToLog("\tException: " + e.Message.ToString(), System.Drawing.Color.DarkRed);
                    if (e.InnerException != null)
                        NORMETOLog.printToLog("\tInnerException: " + e.InnerException.Message.ToString(), System.Drawing.Color.DarkRed);
                }

                if (serializedSuccess)
                {
                    // The Release configuration uses the Local database and every other
                    // configuration uses Web. retrieveMessageResponses uses the same rule to find
                    // the submission later.
                    DatabaseLocation dbLoc = DatabaseLocation.Web;
                    if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.Release))
                        dbLoc = DatabaseLocation.Local;

                    DateTime timestamp = NORMETOClock.getNow(); // autogenerate the timestamp
                    // The submission records the file name without its extension, and ".xml"
                    // separately. It starts with no error and the status "submission sent".
                    HL7Submission mySubmission = new HL7Submission(dbLoc, DataBean.getHieExternalDb(dbLoc), saWrap.s, sa, HIESystem.HIE.OneHealthPortWashingtonState, fileName.ToString(), fileExtension, timestamp, false, "submission sent");

                    // serializedSuccess is reused here as the result of reading the temp file
                    // back.
                    RennoZa.File preExportFile = new RennoZa.File(tempFilePath, true, true, true, true, ref wrap.errorTracker, out serializedSuccess);
                    if (serializedSuccess)
                    {
                        bool zipSuccess;
                        StringBuilder zipFilePath = new StringBuilder();
                        // The zip goes next to the temp file under the file's name plus ".zip".
                        // Its bytes become the submission data, and the zip is deleted whenever
                        // zipping succeeded, even if reading it back failed.
                        zipFilePath.Append(System.IO.Path.Combine(preExportFile.path, preExportFile.name + ".zip"));
                        zipSuccess = Zip.zip(preExportFile.fullPath, zipFilePath.ToString(), ref wrap.errorTracker);
                        if (zipSuccess)
                        {
                            RennoZa.File zipFile = new RennoZa.File(zipFilePath.ToString(), true, true, true, true, ref wrap.errorTracker, out zipSuccess);
                            if (zipSuccess)
                                mySubmission.setSubmissionData(zipFile.data);
                            zipFile.delete(ref wrap.errorTracker, wrap.bwWrap);
                        }
                    }

                    // A non-empty INI entry overrides the default outbound folder. The output file
                    // keeps the same name as the temp file.
                    string outputFolderPath = IniSettings.GetIniValue<string>(null, iniFile_outPath_entryName, null);
                    if (string.IsNullOrEmpty(outputFolderPath))
                        outputFolderPath = outPath;

                    string outputFilePath = System.IO.Path.Combine(outputFolderPath, fileNameWithExt);
                    if (!debugModeEnabled)
                    {
                        try
                        {
                            // The copy result becomes the method result. ERROR#01 marks a copy
                            // that returned false and ERROR#02 marks one that threw.
                            success = RennoZa.copyFile(tempFilePath, outputFilePath, true, 60 * 1000, ref wrap.errorTracker, wrap.bwWrap);
                            if (!success)
                            {
                                mySubmission.submissionError = true;
                                mySubmission.submissionStatusStr = "internal error when submitting on GarteLix's web server (ERROR#01)";
                            }
                        }
                        catch (Exception e)
                        {
                            NORMETOLog.printToLog("OneHealthMsgSys:sendMessages - Error: failed to send message through Web Service", System.Drawing.Color.DarkRed);
                            NORMETOLog.printToLog("\tException: " + e.Message.ToString(), System.Drawing.Color.DarkRed);
                            if (e.InnerException != null)
                                NORMETOLog.printToLog("\tInnerException: " + e.InnerException.Message.ToString(), System.Drawing.Color.DarkRed);
                            success = false;
                            mySubmission.submissionError = true;
                            mySubmission.submissionStatusStr = "internal error when submitting on GarteLix's web server (ERROR#02)";
                        }
                    }

                    // The submission is attached whether or not the copy worked, carrying its
                    // error flag and status with it.
                    sa.submission = mySubmission;
                }
            }

            // Any logic error marks the action's data invalid and forces a false result.
            if (businessLogicError)
            {
                sa.dataInvalid = true;
                success = false;
            }

            // Only a temp file that was actually written is removed. The local null tracker keeps
            // delete errors out of wrap.errorTracker, and the empty catch keeps cleanup from
            // changing the result.
            if (!debugModeEnabled && didWriteCcdToFile && !string.IsNullOrEmpty(tempFilePath))
            {
                try
                {
                    Debug.printToLog("OneHealthPortMessageSystem.sendMessages(...): deleting tempory message file (path: " + tempFilePath + ")");
                    ErrorTracker errorTracker = null;
                    RennoZa.delete(tempFilePath, false, 0, ref errorTracker, wrap.bwWrap);
                }
                catch (Exception)
                {
                }
            }

            return success;
        }
        /// <summary>
        /// Rewrites the root of the first patient id in the CCD for the garteLixId values listed
        /// below. It sets modified only when it makes that change, or when hl7SyncDebug is true. It
        /// returns with modified false if the action has no positive garteLixId, or if the first
        /// record target has no patient role, no ids, or an empty extension on its first id.
        /// </summary>
        private void correctCcd(HL7ServiceActionWrapper saWrap, POCD_MT000040ClinicalDocument ccd, bool hl7SyncDebug, out bool modified)
        {
            // The flag stays false unless a root is rewritten or the debug flag is set.
            modified = false;

            if (saWrap == null || (saWrap.sa == null && !List.NotNullOrEmpty<HL7ServiceAction>(saWrap.saList)))
                return;

            // The action is chosen by the same rule sendMessages uses, so both methods work on the
            // same action.
            HL7ServiceAction sa = null;
            if (saWrap.sa != null)
                sa = saWrap.sa;
            else
                sa = saWrap.saList[0];

            if (sa.garteLixId == null || sa.garteLixId < 1 || (ccd == null || !NORMETOArray.NotNullOrEmpty<POCD_MT000040RecordTarget>(ccd.recordTarget) || ccd.recordTarget[0].patientRole == null || !NORMETOArray.NotNullOrEmpty<RIM_II>(ccd.recordTarget[0].patientRole.id) || string.IsNullOrEmpty(ccd.recordTarget[0].patientRole.id[0].extension)))
                return;

            // id refers to the element inside ccd, so the edits below change the caller's document
            // in place, and sendMessages re-serializes it.
            RIM_II id = ccd.recordTarget[0].patientRole.id[0];
            string correctId = null;

            // Each mapped garteLixId gets its own fixed root. An id not in this list leaves
            // correctId null, so the document is left as it is.
            int emrId = sa.garteLixId.Value;
            if (emrId.Equals(2279))
                correctId = "1.3.6.1.4.1.38630.2.1.1.227";
            else if (emrId.Equals(38))
                correctId = "1.3.6.1.4.1.38630.2.1.1.242";
            else if (emrId.Equals(3696))
                correctId = "1.3.6.1.4.1.38630.2.1.1.165";
            else if (emrId.Equals(3427))
                correctId = "1.3.6.1.4.1.38630.2.1.1.193";
            else if (emrId.Equals(1602))
                correctId = "1.3.6.1.4.1.38630.2.1.1.319";
            else if (emrId.Equals(1470))
                correctId = "1.3.6.1.4.1.38630.2.1.1.338";

            if (!string.IsNullOrEmpty(correctId))
            {
                // Only the root is replaced; the extension stays as it is. assigningAuthorityName
                // and nullFlavor are cleared.
                id.root = correctId;
                id.assigningAuthorityName = null;
                id.nullFlavor = null;
                modified = true;
            }

            // The debug flag forces modified, so sendMessages goes on even for unmapped ids.
            if (hl7SyncDebug)
                modified = true;
        }


        public static void test()
        {
        }

        public static int acctid = 126119;
        public static string testOutputFileName = "test.xml";

        /// <summary>
        /// INI keys and default folders. Each default applies only when its INI entry is missing or
        /// empty.
        /// </summary>
        private static string iniFile_outPath_entryName = "OneHealthPort_OutPath";
        private static string outPath = @"C:\axway\15EC4015E12\common\data\Uat_out";
        private static string iniFile_inPath_success_entryName = "OneHealthPort_InPath_CCD_Success";
        private static string successfulResponsePath = @"C:\axway\15EC4015E12\common\data\Uat_in\CDR_Res_S";
        private static string iniFile_inPath_failure_entryName = "OneHealthPort_InPath_CCD_Failure";
        private static string failureResponsePath = @"C:\axway\15EC4015E12\common\data\Uat_in\CDR_Res_F";
        /// <summary>
        /// The temp folder name is combined with the application base directory in sendMessages.
        /// </summary>
        private static string tempDirectoryName = "temp_oneHealthPort";
        /// <summary>
        /// Scans the success folder and then the failure folder, matching each non-directory file
        /// to a submission through readResponse. It zips the file, stores the zip bytes as the
        /// submission's response and updates the row. Files are deleted only after that update
        /// succeeds, so unmatched or failed files stay in place for a later run. The method returns
        /// false only when cancelled and otherwise returns true, even if some files failed.
        /// </summary>
        public override bool retrieveMessageResponses(ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            DatabaseLocation dbLoc = DatabaseLocation.Web;
            if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.Release))
                dbLoc = DatabaseLocation.Local;

            List<RennoZa.File> successFileList = null;
            string wsCDRSfolder = IniSettings.GetIniValue<string>(null, iniFile_inPath_success_entryName, null);
            if (string.IsNullOrEmpty(wsCDRSfolder))
                wsCDRSfolder = successfulResponsePath;

            RennoZa.File.getListForPath(wsCDRSfolder, null, false, false, false, ref successFileList, ref errorTracker, bwWrap);
            if (List.NotNullOrEmpty<RennoZa.File>(successFileList))
            {
                // Iterating from the end lets RemoveAt drop the current entry without shifting
                // entries not yet visited.
                for (int i = List.getCount<RennoZa.File>(successFileList) - 1; i >= 0; i--)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return false;

                    RennoZa.File file = successFileList[i];
                    if (file.isDirectory.Value)
                        continue;

                    HL7Submission sub = null;
                    if (readResponse(file, dbLoc, ref errorTracker, out sub))
                    {
                        StringBuilder zipFilePath = new StringBuilder();
                        zipFilePath.Append(System.IO.Path.Combine(file.path, file.name + ".zip"));
                        bool zipSuccess = Zip.zip(file.fullPath, zipFilePath.ToString(), ref errorTracker);
                        if (zipSuccess)
                        {
                            bool zipFileReadSuccess = false;
                            RennoZa.File zipFile = new RennoZa.File(zipFilePath.ToString(), true, true, true, true, ref errorTracker, out zipFileReadSuccess);
                            if (zipFileReadSuccess)
                            {
                                // The fourth argument is false here and true in the failure loop;
                                // that is the only difference between the two loops, apart from
                                // the status text.
                                sub.setResponse(file.name, file.extension, NORMETOAdmin.Admin.getWStime(), false, "retrieved submission success response", zipFile.data);
                                zipSuccess = sub.sqlUpdate<HL7Submission>(false);
                                if (zipSuccess)
                                {
                                    zipFile.delete(ref errorTracker, bwWrap);
                                    file.delete(ref errorTracker, bwWrap);

                                    // The entry is removed only after the row update and both
                                    // deletes have been attempted.
                                    List.RemoveAt(successFileList, i);
                                }
                            }
                        }
                    }
                }
            }

            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            // This loop repeats the success-folder steps for the failure folder.
            List<RennoZa.File> faliureFileList = null;
            string wsCdrFfolder = IniSettings.GetIniValue<string>(null, iniFile_inPath_failure_entryName, null);
            if (string.IsNullOrEmpty(wsCdrFfolder))
                wsCdrFfolder = failureResponsePath;

            RennoZa.File.getListForPath(wsCdrFfolder, null, false, false, false, ref faliureFileList, ref errorTracker, bwWrap);
            if (List.NotNullOrEmpty<RennoZa.File>(faliureFileList))
            {
                for (int i = List.getCount<RennoZa.File>(faliureFileList) - 1; i >= 0; i--)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return false;

                    RennoZa.File file = faliureFileList[i];
                    if (file.isDirectory.Value)
                        continue;

                    HL7Submission sub = null;
                    if (readResponse(file, dbLoc, ref errorTracker, out sub))
                    {
                        StringBuilder zipFilePath = new StringBuilder();
                        zipFilePath.Append(System.IO.Path.Combine(file.path, file.name + ".zip"));
                        bool zipSuccess = Zip.zip(file.fullPath, zipFilePath.ToString(), ref errorTracker);
                        if (zipSuccess)
                        {
                            bool zipFileReadSuccess = false;
                            RennoZa.File zipFile = new RennoZa.File(zipFilePath.ToString(), true, true, true, true, ref errorTracker, out zipFileReadSuccess);
                            if (zipFileReadSuccess)
                            {
                                // Passing true here records the response as a failure.
                                sub.setResponse(file.name, file.extension, NORMETOAdmin.Admin.getWStime(), true, "retrieved submission failure response", zipFile.data);
                                zipSuccess = sub.sqlUpdate<HL7Submission>(false);
                                if (zipSuccess)
                                {
                                    zipFile.delete(ref errorTracker, bwWrap);
                                    file.delete(ref errorTracker, bwWrap);

                                    List.RemoveAt(faliureFileList, i);
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the text after the last "@" of the file name and looks up submissions with it and
        /// ".xml". For example, the name "resp@123" gives delimiter index 4, start 5 and length 8 -
        /// 5 = 3, so "123" is used.
        /// </summary>
        private bool readResponse(RennoZa.File file, DatabaseLocation dbLoc, ref ErrorTracker errorTracker, out HL7Submission matchingSubmission)
        {
            matchingSubmission = null;

            int nameDelimiterIdx = file.name.LastIndexOf("@");

            // The file is rejected when there is no "@" or when "@" is the last character, because
            // either case leaves no text to match.
            if (nameDelimiterIdx < 0 || nameDelimiterIdx.Equals(file.name.Length - 1))
                return false;

            int timestampIndx = nameDelimiterIdx + 1;
            int timestampLen = file.name.Length - timestampIndx;

            string timestampStr = file.name.Substring(timestampIndx, timestampLen);

            HL7Submission.ListContainer subListCont = new HL7Submission.ListContainer(dbLoc, DataBean.getHieExternalDb(dbLoc));
            bool sqlSelectSuccess = subListCont.sqlSelect(timestampStr, ".xml");

            // The file is rejected when the select fails or finds no submission, and
            // matchingSubmission stays null.
            if (!sqlSelectSuccess || !NORMETOObjectListContainer_Base<HL7Submission>.NotNullOrEmpty(subListCont))
                return false;

            bool readSuccess = false;
            // The file is reloaded before use; a failed read rejects it.
            file.refresh(true, true, true, true, ref errorTracker, out readSuccess);
            if (!readSuccess)
                return false;

            // When several submissions match, only the first one is used.
            matchingSubmission = subListCont.list[0];
            return true;
        }
        #region Data
        /// <summary>
        /// The init flag and lock object that SystemProp uses for its double-checked creation of
        /// the shared instance.
        /// </summary>
        private static bool system_isInit = false;
        private static readonly object system_lockObj = new object();
        #endregion Data
    }
}
