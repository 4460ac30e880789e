using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;
using normeto.libs.CQM;
using normeto.opti.utilities;
using VelteRix;
using CYDERO;
using PrineVex;
using System.Drawing;

namespace normeto.libs
{
    /// <summary>
    /// HIESystem subclass whose overrides fix the behaviour for this exchange: it always uploads,
    /// it reports no output to send, and sendMessages has no work to do. All export work happens
    /// inside createMessages. Use SystemProp to get the shared instance; the public constructor
    /// also lets callers create separate instances.
    /// </summary>
    public class MyHealthMessageSystem : HIESystem
    {
        #region public static readonly

        /// <summary>
        /// Returned by the sealed ServiceName override, so it is the single source for this
        /// system's display name.
        /// </summary>
        public static readonly string serviceName = "MyHealth OK HIE";

        /// <summary>
        /// createMessages passes this with cqmVersion to ccdWrapper_qrdaCat1.getForStandard, so
        /// together they pick the QRDA template that the exported CCD follows.
        /// </summary>
        public static readonly EnumTypes_CQM.CqmStandard cqmStandard = EnumTypes_CQM.CqmStandard.QrdaCat1_2017;
        /// <summary>
        /// Also passed to the CqmStandardCollection built per provider, so the measure collection
        /// and the CCD template use the same version.
        /// </summary>
        public static readonly EnumTypes_CQM.CqmVersion cqmVersion = EnumTypes_CQM.CqmVersion.v8_1;
        /// <summary>
        /// Sets the measure window in createMessages: from midnight on the first day of this year
        /// to 23:59:59 on its last day. The patient data query also uses the end of that window.
        /// </summary>
        public static readonly int reportingYear_msgGen = 2020;

        #endregion


        #region public static



        /// <summary>
        /// Lazily created shared instance, filled only inside the lock in SystemProp.
        /// </summary>
        private static MyHealthMessageSystem system;

        /// <summary>
        /// Becomes true only after system is assigned, so a reader that sees true also finds a
        /// non-null instance.
        /// </summary>
        private static bool system_isInit = false;
        private static readonly object system_lockObj = new object();

        /// <summary>
        /// Double-checked lazy singleton. The check outside the lock skips locking once the
        /// instance exists. The check inside the lock keeps two threads that both saw false from
        /// each creating an instance: the second one finds the flag already set.
        /// </summary>
        public static MyHealthMessageSystem SystemProp
        {
            get
            {
                if (!system_isInit)
                {
                    lock (system_lockObj)
                    {
                        if (!system_isInit)
                        {
                            system = new MyHealthMessageSystem();
                            system_isInit = true;
                        }
                    }
                }

                return system;
            }
        }


        #endregion



        public sealed override string ServiceName
        {
            get
            {
                return serviceName;
            }
        }

        /// <summary>
        /// Called by the base class to fix which HIE value this system represents; nothing else in
        /// this class assigns hie.
        /// </summary>
        protected override void setHie()
        {
            hie = HIE.MyHealthOklahoma;
        }

        /// <summary>
        /// Returning true unconditionally means uploads are never skipped by whatever base-class
        /// check reads this flag.
        /// </summary>
        public override bool AlwaysUpload
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// false because delivery is the file writes in createMessages; sendMessages below returns
        /// true without doing anything.
        /// </summary>
        public override bool ShouldSendOutput
        {
            get
            {
                return false;
            }
        }





        public MyHealthMessageSystem() : base()
        {
        }

        /// <summary>
        /// Registers the ten fields the prompt screen asks for. The first four (first and last
        /// name, date of birth, sex) are required. The four address fields and the two
        /// medical-record fields (race, ethnicity) are marked optional and passed to addHl7Service
        /// with true. Each prompt is a new HL7Prompt, so the shared variable never aliases two
        /// registered prompts.
        /// </summary>
        public sealed override void addPrompts_main(HL7PromptCollection promptColl, HL7Service hl7Service
            , AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters)
        {
            // Both flags are set on the caller's service before any prompt is attached, so the
            // service prompts and syncs for this system no matter which prompts later pass or
            // fail.
            hl7Service.shouldPrompt = true;
            hl7Service.shouldSync = true;

            // Reassigned before each block; the initial null is never used.
            HL7Prompt hl7Prompt = null;

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.Demographic;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.Patient;
            hl7Prompt.field = HL7Prompt.Field.FirstName;
            hl7Prompt.name = "First Name";
            hl7Prompt.description = "First name of patient";
            hl7Prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.Demographic;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.Patient;
            hl7Prompt.field = HL7Prompt.Field.LastName;
            hl7Prompt.name = "Last Name";
            hl7Prompt.description = "Last name of patient";
            hl7Prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.Demographic;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.Patient;
            hl7Prompt.field = HL7Prompt.Field.DateOfBirth;
            hl7Prompt.addHl7Service(hl7Service);
            hl7Prompt.name = "Date of Birth";
            hl7Prompt.description = "Patient's date of birth";
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.Demographic;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.Patient;
            hl7Prompt.field = HL7Prompt.Field.Sex;
            hl7Prompt.name = "Gender";
            hl7Prompt.description = "Patient's sex";
            hl7Prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.Demographic;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.Patient;
            hl7Prompt.field = HL7Prompt.Field.Address1;
            hl7Prompt.name = "Address 1";
            hl7Prompt.description = "Address 1 of patient";
            // Optional prompts set optional = true and also pass true as the second argument of
            // addHl7Service. Keep the two in step when adding a field.
            hl7Prompt.optional = true;
            hl7Prompt.addHl7Service(hl7Service, true);
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.Demographic;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.Patient;
            hl7Prompt.field = HL7Prompt.Field.City;
            hl7Prompt.name = "City";
            hl7Prompt.description = "Patient's city";
            hl7Prompt.optional = true;
            hl7Prompt.addHl7Service(hl7Service, true);
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.Demographic;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.Patient;
            hl7Prompt.field = HL7Prompt.Field.State;
            hl7Prompt.name = "State";
            hl7Prompt.description = "Patient's state";
            hl7Prompt.optional = true;
            hl7Prompt.addHl7Service(hl7Service, true);
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.Demographic;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.Patient;
            hl7Prompt.field = HL7Prompt.Field.Zip;
            hl7Prompt.name = "Zip Code";
            hl7Prompt.description = "Patient's zip code";
            hl7Prompt.optional = true;
            hl7Prompt.addHl7Service(hl7Service, true);
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            // Race and ethnicity are read from the patient medical-record location (PtMr) and
            // typed MedicalRecord, unlike the demographic fields that come from Patient.
            hl7Prompt.infoType = HL7Prompt.InfoType.MedicalRecord;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.PtMr;
            hl7Prompt.field = HL7Prompt.Field.Race;
            hl7Prompt.name = "Race";
            hl7Prompt.description = "Patient's race";
            hl7Prompt.optional = true;
            hl7Prompt.addHl7Service(hl7Service, true);
            promptColl.addPrompt(hl7Prompt);

            hl7Prompt = new HL7Prompt();
            hl7Prompt.infoType = HL7Prompt.InfoType.MedicalRecord;
            hl7Prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            hl7Prompt.infoLocation = Utilities.mwtype.PtMr;
            hl7Prompt.field = HL7Prompt.Field.Ethnicity;
            hl7Prompt.name = "Ethnicity";
            hl7Prompt.description = "Patient's ethnicity";
            hl7Prompt.optional = true;
            hl7Prompt.addHl7Service(hl7Service, true);
            promptColl.addPrompt(hl7Prompt);
        }

        /// <summary>
        /// Names the data sets the prompt-time patient retrieval must load. They cover the patient,
        /// medical components (all, diagnoses, race, ethnicity) and all appointments, matching what
        /// generateHL72xMessage later reads from patW (raceSI, ethnicitySI, mcDiagListCont,
        /// apptListCont).
        /// </summary>
        public override List<string> getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting()
        {
            // Starts null and is passed by ref, so the list returned is whatever
            // InsertIntoSortedList builds. Each insert keeps it ordered by
            // NORMETOString.CompareNormal.
            List<string> retList = null;

            ValneVo.InsertIntoSortedList<string>(ref retList, "Patient", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref retList, "MedComp-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref retList, "MedComp-Diags-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref retList, "MedComp-Race", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref retList, "MedComp-Ethnicity", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref retList, "Appointment-All", NORMETOString.CompareNormal());

            return retList;
        }

        /// <summary>
        /// Runs the whole export for the first action in saWrap.saList. It returns false only on
        /// the early checks: no wrapper, an empty action list, no patient account id, a missing
        /// export directory setting, or a directory that cannot be created. Once past those it
        /// always returns true, even if a message fails to generate or a file write throws; such
        /// failures are only logged in dark red.
        /// </summary>
        public sealed override bool createMessages(HL7ServiceActionWrapper saWrap, Company comp)
        {
            StringBuilder sb = null;
            NORMETOErrorTracker errTrac = null;

            // The three guards run in order because each later one indexes saList[0], which needs
            // the wrapper and a non-empty list first.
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
            if (!saWrap.saList[0].patientAcctid.HasValue)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + saWrap.saList[0].print()
                    + " - ERROR: missing saWrap.saList[0].patientAcctid");
                return false;
            }

            // The export directory comes only from the ini settings. A null or empty value aborts
            // before any message is generated, so nothing is built that could not be written.
            string dirPath = IniSettings.GetIniValue<string>(IniSettings.Settings.MyHealth_Directory_Export, null, null);
            if (string.IsNullOrEmpty(dirPath))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "Error: MyHealthExportDirectory is missing", Color.DarkRed);
                return false;
            }

            // Passes true and 60000 through unchanged to RennoZa.createDirectory, along with the
            // wrapper's background-worker wrapper. errTrac starts null and is passed by ref for
            // the helper to fill.
            if (!RennoZa.createDirectory(dirPath, true, 60000, ref errTrac, saWrap.bwWrap))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to create MyHealth intake directory: "
                    + dirPath, Color.DarkRed);
                return false;
            }

            // action and saList[0] are the same object; the next two lines clear two of its fields
            // before generating messages, so the generator does not see values left there by an
            // earlier step.
            HL7ServiceAction action = saWrap.saList[0];
            action.dataTypeVersionNumber = null;
            saWrap.saList[0].data1Str = null;
            int patAcctid = saWrap.saList[0].patientAcctid.Value;


            // Filled through out by createHL72xMessage. A false return is only logged, and the
            // code then goes on to inspect outputData_adt.msg.
            HL7MessageGenerator.Output outputData_adt = null;
            // MessageGenerator builds a new SubHL7MessageGenerator on each access, so this call
            // gets its own generator state.
            if (!MessageGenerator.createHL72xMessage(saWrap, comp, HL72xMessageType.ADT, out outputData_adt))
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "failed to create ADT");

            // An empty message text is logged as a generation failure instead of being written, so
            // no empty ADT file is ever created.
            if (!string.IsNullOrEmpty(outputData_adt.msg))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "exporting HL7 ADT to MyHealth");

                try
                {
                    // The file name uses the msgNum that the generator took from the shared
                    // counter while writing the MSH segment. For example, with directory D:\out
                    // and msgNum 42 this creates D:\out\adt_42.txt, replacing any file already
                    // there.
                    using (StreamWriter sw = System.IO.File.CreateText(dirPath + @"\adt_" + outputData_adt.msgNum + ".txt"))
                    {
                        sw.Write(outputData_adt.msg);
                    }
                }
                catch (Exception ex)
                {
                    // A write failure is logged with the exception and inner-exception messages.
                    // The method continues, so the quality-measure export below still runs.
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to export HL7 ADT message file to MyHealthExportDirectory");
                    sb.Append("\tException: " + ex.Message.ToString());
                    if (ex.InnerException != null)
                        sb.Append("\tInnerException: " + ex.InnerException.Message.ToString());

                    NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
                }
            }
            else
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to generate HL7 ADT message", Color.DarkRed);




            // The QRDA part runs only when setMedRecComplete is present and true. A null value is
            // treated like false.
            if (action.setMedRecComplete.HasValue && action.setMedRecComplete.Value)
            {
                // The window covers the whole reporting year, from its first second to its last,
                // and is used both for the data retrieval container and for each measure reporting
                // period.
                DateTime startOfYear = new DateTime(reportingYear_msgGen, 1, 1, 0, 0, 0);
                DateTime endOfYear = new DateTime(reportingYear_msgGen, 12, 31, 23, 59, 59);
                // Loads all data for this one patient account into a data table. endOfYear is
                // passed in two argument positions. The output is shared by the retrieval
                // container and by every per-provider PatientDataContainer below.
                MassPatientDataQuery.Output massPatientDataQueryOutput = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                        MassPatientDataQuery.Input.RetrievalType.AllData, MassPatientDataQuery.Input.RetrievalMethod.FillDataTable
                        , null, endOfYear, null, endOfYear, null
                        , saWrap.saList[0].patientAcctid.Value
                        , null, null, false, saWrap.bwWrap
                        );
                // Wraps the query output for the reporting year. getDocEmpidList on it supplies
                // the providers to evaluate.
                PatientDataContainer_ValvaRel.PatientDataRetrievalContainer patDataRetCont = new PatientDataContainer_ValvaRel.PatientDataRetrievalContainer(
                        action.patientAcctid.Value, startOfYear, endOfYear, massPatientDataQueryOutput, NORMETOAdmin.Admin.AppDataCont, saWrap.bwWrap, true);

                // One QRDA document may come out of each provider id in this list. An empty or
                // null list skips the loop, and the method still returns true.
                List<int> docEmpidList = patDataRetCont.getDocEmpidList();
                if (ValneVo.NotNullOrEmpty(docEmpidList))
                {
                    for (int i = 0; i < docEmpidList.Count; i++)
                    {
                        int empid = docEmpidList[i];

                        // Builds a probe that carries only empid and finds the first matching
                        // employee in the application's employee list with CompareEmpid. Providers
                        // that are not found, or whose validNpi() is false, are skipped without
                        // logging.
                        Employee employeeWithValidNpi = new Employee();
                        employeeWithValidNpi.empid = empid;
                        List<Employee> empList = NORMETOAdmin.Admin.AppDataCont.getEmployees();
                        employeeWithValidNpi = ValneVo.SearchList_GetFirstMatching<Employee>(employeeWithValidNpi, empList, Employee.CompareEmpid());
                        if (employeeWithValidNpi == null || !employeeWithValidNpi.validNpi())
                            continue;

                        bool isValid = false;
                        // Each provider gets their own PatientDataContainer with that provider as
                        // the only primary provider, so the measure run below is scoped to them.
                        // isValid is filled by the constructor but not checked here.
                        List<int> primaryProvEmpidList = new List<int>() { empid };
                        ReportingPeriod cqmReportingPeriod = new ReportingPeriod(startOfYear, endOfYear);
                        PatientDataContainer_ValvaRel patCont = new PatientDataContainer_ValvaRel(null, patAcctid, patDataRetCont.patient
                            , primaryProvEmpidList, false, false, false, null, startOfYear, endOfYear, massPatientDataQueryOutput, patDataRetCont, NORMETOAdmin.Admin.AppDataCont
                            , cqmReportingPeriod, saWrap.bwWrap, true, out isValid);

                        // The id counter restarts at 0 for every provider. getBaseCqmStandard
                        // advances it by ref, so ids are unique within one provider's standard
                        // collection.
                        long baseCqmStandardId = 0;
                        List<CqmStandard> cqmStandardList = null;
                        // Each provider receives a standard obtained from getBaseCqmStandard, with
                        // its reporting period then set to the year window. The collection holds
                        // only that one standard as both the base and the list.
                        CqmStandard baseStandard = getBaseCqmStandard(ref baseCqmStandardId);
                        baseStandard.reportingPeriod = new ReportingPeriod(startOfYear, endOfYear);
                        ValneVo.Add<CqmStandard>(ref cqmStandardList, baseStandard);
                        CqmStandardCollection cqmStandardCollection = new CqmStandardCollection(MyHealthMessageSystem.cqmVersion, baseStandard, cqmStandardList);

                        // The calculator is keyed to the prompt collection's account id and the
                        // Custom standard type. The isValid variable is reused as its out flag and
                        // is again not checked.
                        Calculator_ValvaRel cqmCalc = new Calculator_ValvaRel(saWrap.promptColl.acctid, cqmStandardCollection, EnumTypes_CQM.CqmStandard.Custom, out isValid);
                        try
                        {
                            // An exception from the measure run is logged and the loop moves on to
                            // the next provider. Nothing is exported for this provider, and the
                            // other providers are still processed.
                            cqmCalc.run(patCont, NORMETOAdmin.Admin.AppDataCont, cqmReportingPeriod, saWrap.bwWrap);
                        }
                        catch (Exception ex)
                        {
                            sb = new StringBuilder();
                            sb.Append("\tException: " + ex.Message.ToString());
                            if (ex.InnerException != null)
                                sb.Append("\tInnerException: " + ex.InnerException.Message.ToString());

                            NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
                            continue;
                        }

                        // Providers whose calculation neither passed nor matched the CPT-coded
                        // condition (see shouldGenerateQrdaCat1) produce no document.
                        if(!shouldGenerateQrdaCat1(cqmCalc))
                            continue;

                        ccdWrapper_qrdaCat1 ccdWrap = ccdWrapper_qrdaCat1.getForStandard(cqmStandard, cqmVersion, saWrap.promptColl.acctid, employeeWithValidNpi, cqmCalc, false);
                        ccdWrap.init();
                        string ccd = NORMETOAdmin.Serialize2<CCD_SDTC.POCD_MT000040ClinicalDocument>(ccdWrap.CcdDocument);
                        
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "exporting QRDA Cat 1 CCD to MyHealth");

                        // Takes a new number from the shared HL7 message counter for this
                        // document. The XML and HTML files below share it, for example
                        // QRDA_Cat1_CCD_43.xml and QRDA_Cat1_CCD_43.html.
                        int ccdMsgNum = NORMETOAdmin.Admin.updateMessageCountHL7();
                        try
                        {
                            // A failed XML write is only logged. The HTML rendering below still
                            // runs from the in-memory ccd string.
                            using (StreamWriter sw = System.IO.File.CreateText(dirPath + @"\QRDA_Cat1_CCD_" + ccdMsgNum + ".xml"))
                            {
                                sw.Write(ccd);
                            }
                        }
                        catch (Exception ex)
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to export QRDA Cat 1 CCD message file to MyHealthExportDirectory");
                            sb.Append("\tException: " + ex.Message.ToString());
                            if (ex.InnerException != null)
                                sb.Append("\tInnerException: " + ex.InnerException.Message.ToString());

                            NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
                        }



                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "exporting QRDA Cat 1 CCD HTML file to MyHealth");

                        try
                        {
                            // The stylesheet is the string resource cda, read into an
                            // XmlTextReader. It is loaded with XsltSettings.TrustedXslt and an
                            // XmlUrlResolver, so the stylesheet's document() calls and script
                            // blocks are allowed during the transform.
                            using (XmlTextReader reader = new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda)))
                            {
                                XslCompiledTransform transform = new XslCompiledTransform();
                                transform.Load(reader, XsltSettings.TrustedXslt, new XmlUrlResolver());
                                using (StringWriter results = new StringWriter())
                                {
                                    using (StringReader ccdStr = new StringReader(ccd))
                                    {
                                        using (XmlReader ccdReader = XmlReader.Create(ccdStr))
                                        {
                                            try
                                            {
                                                // An XmlException thrown while transforming the CCD
                                                // is ignored. Whatever the transform wrote to
                                                // results before the exception is still saved as the
                                                // HTML file.
                                                transform.Transform(ccdReader, null, results);
                                            }
                                            catch(XmlException) { }

                                            results.Close();
                                            ccdStr.Close();

                                            // The transformed text is encoded as ASCII before
                                            // writing, and the file name joins the directory,
                                            // prefix, shared number and .html. Other exceptions in
                                            // this block are logged by the outer catch.
                                            string output = results.ToString();
                                            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(output);
                                            System.IO.File.WriteAllBytes(String.Concat(dirPath + @"\QRDA_Cat1_CCD_", ccdMsgNum, ".html"), bytes);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            sb = new StringBuilder();
                            sb.Append(NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to export QRDA Cat 1 CCD HTML file to MyHealthExportDirectory");
                            sb.Append("\tException: " + ex.Message.ToString());
                            if (ex.InnerException != null)
                                sb.Append("\tInnerException: " + ex.InnerException.Message.ToString());

                            NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
                        }
                    }
                }
            }

            // Reached on every path after the early guards, whatever happened during generation
            // and file writes.
            return true;
        }

        /// <summary>
        /// Performs no work and reports success. Files are delivered by being written to the export
        /// directory during createMessages.
        /// </summary>
        public sealed override bool sendMessages(SendMessage_Wrapper wrap, HL7ServiceActionWrapper saWrap)
        {
            return true;
        }

        /// <summary>
        /// A new generator on every read, so no HL7 generator state carries over from one message
        /// to the next.
        /// </summary>
        public sealed override HL7MessageGenerator MessageGenerator
        {
            get
            {
                return new SubHL7MessageGenerator();
            }
        }

        /// <summary>
        /// Generator for the HL7 2.x messages this system sends. getHL72xSegments picks the segment
        /// list for the message type. generateHL72xMessage fills fieldValueColl for each segment
        /// present in segTypeSortedList. getMsgTypeStr supplies the matching type string.
        /// </summary>
        public class SubHL7MessageGenerator : HL7MessageGenerator
        {
            /// <summary>
            /// Constructed as a Custom generator with the three optional base arguments set to
            /// null; all the segment content comes from the overrides below.
            /// </summary>
            public SubHL7MessageGenerator() : base(HL7MessageGenerator.GeneratorType.Custom, null, null, null)
            {
            }

            /// <summary>
            /// Rebuilds segTypeList on every call. ADT gets MSH, EVN, PID, PV1, IN1 and DG1, in
            /// that order. MDM gets six entries named msh through obx. Any other message type
            /// leaves the list empty.
            /// </summary>
            protected sealed override void getHL72xSegments()
            {
                this.segTypeList = new List<HL7SegmentType>();

                if (msgType.Equals(HIESystem.HL72xMessageType.ADT))
                {
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.MSH, "msh"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.EVN, "evn"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.PID, "pid"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.PV1, "pv1"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.IN1, "in1"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.DG1, "dg1"));
                }
                if (msgType.Equals(HIESystem.HL72xMessageType.MDM))
                {
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.MSH, "msh"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.EVN, "evn"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.PID, "pid"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.PV1, "pv1"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.PV1, "txa"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.PV1, "obx"));
                }
            }

            /// <summary>
            /// Fills the field-value collection for one message from the first service action and
            /// the patient wrapper patW. With no patient the method logs and returns before any
            /// segment is written. Each segment block below runs only when its segment type is
            /// found in segTypeSortedList, using CompareSegmentType, so the list from
            /// getHL72xSegments decides which blocks produce fields.
            /// </summary>
            protected sealed override void generateHL72xMessage()
            {
                // Without an action list there is nothing to base the message on, so the method
                // returns before logging anything.
                if (saWrap == null || !ValneVo.NotNullOrEmpty(saWrap.saList))
                    return;
                HL7ServiceAction action = saWrap.saList[0];

                bool suppressPersonalInfo = false;
                Patient pat = null;

                // A missing wrapper or a wrapper without a patient sets suppressPersonalInfo, and
                // the method then returns. No header or segments are added in that case.
                if (patW == null)
                {
                    NORMETOLog.printToLog("MyHealthMsgSys:generateHL72xMessage - Missing patWInfo", Color.DarkRed);
                    suppressPersonalInfo = true;
                }
                else
                {
                    pat = patW.pat;
                    if (pat == null)
                    {
                        NORMETOLog.printToLog("MyHealthMsgSys:generateHL72xMessage - No pat found in patWInfo", Color.DarkRed);
                        suppressPersonalInfo = true;
                    }
                }
                if (suppressPersonalInfo)
                    return;

                // One clock reading serves both the MSH message time and the EVN event time, so
                // the two always match.
                DateTime now = NORMETOClock.getNow();

                if (msgType.Equals(HIESystem.HL72xMessageType.ADT))
                {
                    // For ADT, a missing action type or Update gives trigger A08, and Create gives
                    // A04. Any other action type leaves subMsgType as it was. getMsgTypeStr
                    // repeats the same choice so the header and the type string agree.
                    if (saWrap.saList == null || !action.ralnedorActionType.HasValue || action.ralnedorActionType.Value.Equals(HL7Action.ActionType.Update))
                        subMsgType = HIESystem.HL72xSubMessageType.A08;
                    else if (action.ralnedorActionType.Value.Equals(HL7Action.ActionType.Create))
                        subMsgType = HIESystem.HL72xSubMessageType.A04;
                }

                //Message Header
                if (ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.MSH)
                    , segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null)
                {
                    // Writes the HL7 encoding characters; the backslash is escaped in the C#
                    // literal.
                    HL7FieldValue fv1 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Encoding Characters", "^~\\&");

                    HL7FieldValue fv2 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Sending Application");
                    fv2.addFieldValue().setValues("Namespace ID", "GarteLix");
                    HL7FieldValue fv3 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Sending Facility");
                    fv3.addFieldValue().setValues("Namespace ID", comp.name);
                    HL7FieldValue fv4 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Receiving Application");
                    fv4.addFieldValue().setValues("Namespace ID", "MyHealth");
                    // Timestamps use yyyyMMddHHmmss, fourteen digits with no separators, taken
                    // from the now value read above.
                    HL7FieldValue fv5 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Date-Time of Message", now.ToString("yyyyMMddHHmmss"));
                    HL7FieldValue fv6 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Message Type");
                    // The message code, trigger event and message structure all come from
                    // HIESystem helpers, using the msgType and the subMsgType chosen above.
                    fv6.addFieldValue().setValues("Message Code", HIESystem.getMessageType(msgType));
                    fv6.addFieldValue().setValues("Trigger Event", HIESystem.getSubMessageType(subMsgType));
                    fv6.addFieldValue().setValues("Message Structure", HIESystem.getParentMessageType(msgType, subMsgType));

                    // Advances the shared HL7 counter. createMessages later reads this same
                    // output.msgNum to name the ADT file, so the control id and the file name
                    // carry the same number.
                    output.msgNum = NORMETOAdmin.Admin.updateMessageCountHL7();

                    // For example, msgNum 17 gives the control id HL7251_17.
                    HL7FieldValue fv7 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Message Control ID", "HL7251_" + output.msgNum);
                    HL7FieldValue fv8 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Processing ID", "P");
                    HL7FieldValue fv9 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Version ID", "2.5.1");

                    // Only MDM messages get the accept-acknowledgement type and an empty
                    // message-profile identifier with four empty components.
                    if (msgType.Equals(HL72xMessageType.MDM))
                    {
                        HL7FieldValue fv10 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH
                            , "MSH Accept Acknowledgement Type", "AL");
                        HL7FieldValue fv11 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH
                            , "MSH Message Profile Identifier");
                        fv11.addFieldValue().setValues("Entity Identifier", "");
                        fv11.addFieldValue().setValues("Namespace ID", "");
                        fv11.addFieldValue().setValues("Universal ID", "");
                        fv11.addFieldValue().setValues("Universal ID Type", "");
                    }
                }

                //EVN
                if (ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.EVN)
                    , segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null)
                {
                    HL7FieldValue fv1 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.EVN, "EVN Date-Time of Event"
                        , now.ToString("yyyyMMddHHmmss"));
                }

                //PID
                if (ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.PID)
                    , segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null)
                {
                    // A missing patient records an error instead of throwing. In practice the
                    // earlier return means pat is not null here.
                    if (pat != null)
                    {
                        // All three missing-value checks run before deciding, so every missing
                        // item is reported, not just the first one.
                        if (string.IsNullOrEmpty(pat.patient_last_name))
                            msgWrap.addError("Missing Patient's last name.");

                        if (string.IsNullOrEmpty(pat.patient_first_name))
                            msgWrap.addError("Missing Patient's first name.");

                        if (!pat.birthday.HasValue)
                            msgWrap.addError("Missing Patient's date of birth.");

                        // errExists covers every error recorded on msgWrap, not only the three
                        // just checked. Any earlier error also suppresses the whole PID segment.
                        if (!msgWrap.errExists)
                        {
                            HL7FieldValue fv1 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Seg ID", 1.ToString());

                            HL7FieldValue fv2 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Internal Patient ID");
                            // The patient id written here is the prompt collection's account id,
                            // not a field of the patient record.
                            fv2.addFieldValue().setValues("Patient ID", saWrap.promptColl.acctid.ToString());

                            HL7FieldValue fv3 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Patient Name");
                            // The surname is nested one level deeper, as a sub-field of Last,
                            // while the given and middle names are direct components.
                            HL7FieldValue fv3s1 = fv3.subFieldValueColl.addFieldValue().setValues("Last");
                            fv3s1.addFieldValue().setValues("Surname", pat.patient_last_name);
                            fv3.addFieldValue().setValues("First", pat.patient_first_name);
                            if (!string.IsNullOrEmpty(pat.patient_middle_name))
                                fv3.addFieldValue().setValues("Middle", pat.patient_middle_name);
                            // A space in nameType means no name type code, so the component is
                            // left out.
                            if (!pat.nameType.Equals(' '))
                                fv3.addFieldValue().setValues("Name Type Code", pat.nameType.ToString());


                            // Always true here because a missing birthday already recorded an
                            // error and skipped the segment. The date is written with a time part,
                            // yyyyMMddHHmmss.
                            if (pat.birthday.HasValue)
                                fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Date of Birth"
                                    , pat.birthday.Value.ToString("yyyyMMddHHmmss"));

                            HL7FieldValue fv5 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Sex", pat.patient_sex.ToString());

                            // Race is written only when the prompt-time retrieval produced a race
                            // item. It uses that item's code and text with CDCREC as the
                            // coding-system name.
                            if (patW.raceSI != null)
                            {
                                HL7FieldValue fv6 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Race");
                                fv6.addFieldValue().setValues("Identifier", patW.raceSI.Code);
                                fv6.addFieldValue().setValues("Text", patW.raceSI.Text);
                                fv6.addFieldValue().setValues("Name of Coding System", "CDCREC");
                            }

                            HL7FieldValue fv7 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Patient Address");
                            fv7.addFieldValue().setValues("Address Line 1", pat.patient_address1);
                            if (!string.IsNullOrEmpty(pat.patient_address2))
                                fv7.addFieldValue().setValues("Address Line 2", pat.patient_address2);
                            fv7.addFieldValue().setValues("City", pat.patient_city);
                            fv7.addFieldValue().setValues("State", pat.patient_state);
                            fv7.addFieldValue().setValues("Zip", pat.patient_zip);
                            // The country defaults to USA when the patient record has none.
                            string country = !string.IsNullOrEmpty(pat.country) ? pat.country : "USA";
                            fv7.addFieldValue().setValues("Country", country);
                            if (!string.IsNullOrEmpty(pat.countyParishCode))
                                fv7.addFieldValue().setValues("County-Parish Code", pat.countyParishCode);

                            // The home-phone field is always added, and may end up with no
                            // components. A component is added only when there is an email
                            // address, or both an area code and a local number. An email is used
                            // only when the use code is NET. If NET is set but there is no email,
                            // the use code is cleared and the phone number is used if complete.
                            // For example, use code PRN with an email but no area code adds
                            // nothing to the field.
                            HL7FieldValue fv8 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Home Phone Number");
                            bool useAreaCodeAndLocalCode = false;
                            bool useEmailAddress = false;
                            string phoneNumberUseCode = pat.phoneNumberType;
                            string emailAddress = pat.getEmailAddress();
                            string areaCode = pat.getAreaCode();
                            string localCode = pat.getLocalPhoneNumber();
                            if (!string.IsNullOrEmpty(emailAddress) || (!string.IsNullOrEmpty(areaCode) && !string.IsNullOrEmpty(localCode)))
                            {
                                if (!string.IsNullOrEmpty(phoneNumberUseCode))
                                {
                                    if (phoneNumberUseCode.Equals("NET"))
                                    {
                                        if (!string.IsNullOrEmpty(emailAddress))
                                            useEmailAddress = true;
                                        else
                                            phoneNumberUseCode = null;
                                    }
                                }

                                // When the email is not used, the phone number needs both parts. A
                                // lone area code or lone local number is not written.
                                if (!useEmailAddress)
                                    useAreaCodeAndLocalCode = !string.IsNullOrEmpty(areaCode) && !string.IsNullOrEmpty(localCode);

                                // The use code and equipment type are written only alongside an
                                // actual email or phone value.
                                if (useEmailAddress || useAreaCodeAndLocalCode)
                                {
                                    if (!string.IsNullOrEmpty(phoneNumberUseCode))
                                        fv8.addFieldValue().setValues("Telecommunication Use Code", phoneNumberUseCode);

                                    if (!string.IsNullOrEmpty(pat.primaryCommDevice))
                                        fv8.addFieldValue().setValues("Telecommunication Equipment Type", pat.primaryCommDevice);

                                    if (useEmailAddress)
                                        fv8.addFieldValue().setValues("Email Address", emailAddress);
                                    else if (useAreaCodeAndLocalCode)
                                    {
                                        fv8.addFieldValue().setValues("Area Code", areaCode);
                                        fv8.addFieldValue().setValues("Local Number", localCode);
                                    }
                                }
                            }

                            // Ethnicity is written only when an ethnicity item was retrieved,
                            // using CDCREC as the coding-system name.
                            if (patW.ethnicitySI != null)
                            {
                                HL7FieldValue fv10 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Ethnic Group");
                                fv10.addFieldValue().setValues("Identifier", patW.ethnicitySI.Code);
                                fv10.addFieldValue().setValues("Text", patW.ethnicitySI.Text);
                                fv10.addFieldValue().setValues("Name of Coding System", "CDCREC");

                                // This block sits inside the ethnicity branch, so the death fields
                                // are added only when ethnicitySI is set. The death indicator must
                                // also be true and a death time present.
                                if (pat.deathIndicator && pat.deathDateTime.HasValue)
                                {
                                    HL7FieldValue fv11 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID
                                        , "PID Patient Death Indicator", "Y");
                                    // The death time uses yyyyMMddHHmm, to the minute, unlike the
                                    // second-level timestamps elsewhere.
                                    HL7FieldValue fv12 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID
                                        , "PID Patient Death Date and Time", pat.deathDateTime.Value.ToString("yyyyMMddHHmm"));
                                }
                            }
                        }
                    }
                    else
                        msgWrap.addError("Patient required for PID segment.");
                }


                //PV1
                if (ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.PV1)
                        , segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null)
                {
                    // The visit segment is written only when a usable appointment is found.
                    // Otherwise PV1 gets no fields at all.
                    bool desiredSchedFound = false;
                    Schedule desiredSched = null;

                    if (NORMETOObjectListContainer_Base<Schedule>.NotNullOrEmpty(patW.apptListCont))
                    {
                        // Narrows the appointments with Schedule.CompareCustom1 and then takes the
                        // item at index count-1 of that view.
                        NORMETOObjectListContainer_Sub<Schedule> apptSub = patW.apptListCont.getSubForComparer(Schedule.CompareCustom1());
                        if (NORMETOObjectListContainer_Base<Schedule>.NotNullOrEmpty(apptSub))
                        {
                            desiredSched = NORMETOObjectListContainer_Base<Schedule>.getItemAtIndex(apptSub, NORMETOObjectListContainer_Base<Schedule>.getCount(apptSub) - 1);

                            // An appointment is usable if it has a sign-in time, or both a date
                            // and a time, because the admit time below is built from one of these.
                            desiredSchedFound = desiredSched != null
                                && (desiredSched.signedinTime.HasValue || (desiredSched.date.HasValue && desiredSched.time.HasValue));
                        }
                    }

                    if (desiredSchedFound)
                    {
                        HL7FieldValue fv1 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Set ID", 1.ToString());

                        HL7FieldValue fv2 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Patient Class", "O");

                        HL7FieldValue fv3 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Hospital Service"
                            , "MED");

                        HL7FieldValue fv5 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Visit Number");
                        // The visit number is the appointment's schedid, marked with identifier
                        // type VN.
                        fv5.addFieldValue().setValues("ID Number", desiredSched.schedid.ToString());
                        fv5.addFieldValue().setValues("Identifier Type Code", "VN");

                        // 01 is the default disposition. A non-empty disposition on the
                        // appointment replaces it only when a matching code is found in the
                        // discharge-disposition code list. Unmatched values fall back to 01.
                        string dischargeDisposition = "01";
                        if (!string.IsNullOrEmpty(desiredSched.dischargeDisposition))
                        {
                            SelectableItem seItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(desiredSched.dischargeDisposition, null)
                                , SelectableItem.getDischargeDispositionCodeSortedList(), SelectableItem.CompareCode());
                            if (seItem != null)
                                dischargeDisposition = seItem.Code;
                        }
                        HL7FieldValue fv10 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Discharge Disposition", dischargeDisposition);

                        // The sign-in time wins when present. Otherwise the appointment's date
                        // parts are combined with its time-of-day parts.
                        DateTime appStart = (desiredSched.signedinTime.HasValue) ? desiredSched.signedinTime.Value : new DateTime(desiredSched.date.Value.Year, desiredSched.date.Value.Month, desiredSched.date.Value.Day, desiredSched.time.Value.Hour, desiredSched.time.Value.Minute, desiredSched.time.Value.Second);
                        // The format includes fractional seconds and the UTC offset, and every
                        // colon is then removed from the result.
                        HL7FieldValue fv13 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Admit Date-Time", appStart.ToString("yyyyMMddHHmmss.ffffzzzz").Replace(":", ""));

                        // Discharge is the admit time plus the appointment duration in minutes.
                        // For example, admit 10:15 with duration 30 gives discharge 10:45,
                        // formatted the same way as admit.
                        HL7FieldValue fv14 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Discharge Date-Time", appStart.AddMinutes(desiredSched.duration).ToString("yyyyMMddHHmmss.ffffzzzz").Replace(":", ""));
                    }
                }


                //IN1
                if (ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.IN1)
                        , segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null && patW != null
                    && patW.pat != null && ValneVo.NotNullOrEmpty(patW.pat.PatientInsurances))
                {
                    // IN1 needs the patient to have at least one insurance. Payer and plan details
                    // are looked up by id in the application's full insurance list.
                    List<Insurance> insList = NORMETOAdmin.Admin.AppDataCont.getInsurances();

                    // seg_id counts only the insurances actually written. If the second of three
                    // entries is skipped, the written ones get Set IDs 1 and 2 with no gap.
                    int seg_id = 1;
                    foreach (PatientInsurance pi in patW.pat.PatientInsurances)
                    {
                        // Ids below 1 mean no payer is linked, and such entries are skipped.
                        if (pi.Insid < 1)
                            continue;

                        Insurance insurance = new Insurance();
                        insurance.insid = pi.Insid;
                        Insurance ins = ValneVo.SearchList_GetFirstMatching<Insurance>(insurance, insList, Insurance.CompareId());
                        // A payer with no name is skipped entirely, because the company name field
                        // below needs it.
                        if (ins == null || string.IsNullOrEmpty(ins.Name))
                        {
                            //Insurance name required
                            continue;
                        }

                        // The same probe object is reused with the plan id, so the plan is looked
                        // up in the same insurance list as the payer. The plan field is written
                        // only when a match is found.
                        insurance.insid = pi.Plan_ID;
                        Insurance plan = ValneVo.SearchList_GetFirstMatching<Insurance>(insurance, insList, Insurance.CompareId());
                        HL7FieldValue fv_0 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Set ID", seg_id.ToString());
                        if (plan != null)
                        {
                            HL7FieldValue fv_1 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Insurance Plan ID");
                            fv_1.addFieldValue().setValues("Text", plan.PlanName);
                        }

                        HL7FieldValue fv_2 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Insurance Company Name");
                        fv_2.addFieldValue().setValues("Organization Name", ins.Name);

                        HL7FieldValue fv_3 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Insurance Company Address");
                        fv_3.addFieldValue().setValues("Street Address", ins.Street);
                        fv_3.addFieldValue().setValues("Other Designation", ins.Street2);
                        fv_3.addFieldValue().setValues("City", ins.City);
                        fv_3.addFieldValue().setValues("State or Province", ins.State);
                        fv_3.addFieldValue().setValues("Zip or Postal Code", ins.Zip);

                        string firstName = null;
                        string middleName = null;
                        string lastName = null;
                        // Splits the payer's single contact-person string into first, middle and
                        // last parts for the XPN-style components below.
                        NORMETOString.getNameParts(ins.ContactPerson, out firstName, out middleName, out lastName);
                        HL7FieldValue fv_4 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Insurance Company Contact Person");
                        fv_4.addFieldValue().setValues("Family Name", lastName);
                        fv_4.addFieldValue().setValues("Given Name", firstName);
                        fv_4.addFieldValue().setValues("Middle Initial or Name", middleName);

                        HL7FieldValue fv_5 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Insurance Company Phone Number");
                        fv_5.addFieldValue().setValues("Telephone Number", ins.Phone);

                        // The group number is always the literal FILLIN.
                        HL7FieldValue fv_8 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Group Number"
                            , "FILLIN");

                        HL7FieldValue fv_9 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Authorization Information");
                        fv_9.addFieldValue().setValues("Authorization Number", pi.Authorization);
                        // The authorization expiration is parsed as MM/dd/yyyy and rewritten as
                        // yyyyMMdd. For example, 03/15/2021 becomes 20210315. A value that does
                        // not parse leaves out the date component.
                        DateTime? authDt = DateTimeHelpers.Parse(pi.Authorization_Expiration, "MM/dd/yyyy");
                        if (authDt.HasValue)
                            fv_9.addFieldValue().setValues("Date", authDt.Value.ToString("yyyyMMdd"));

                        string firstName2 = null;
                        string middleName2 = null;
                        string lastName2 = null;
                        NORMETOString.getNameParts(pi.Insured_Name, out firstName2, out middleName2, out lastName2);
                        HL7FieldValue fv_10 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Name of Insured");
                        fv_10.addFieldValue().setValues("Family Name", lastName2);
                        fv_10.addFieldValue().setValues("Given Name", firstName2);
                        fv_10.addFieldValue().setValues("Middle Initial or Name", middleName2);

                        string ptInRelToInsCode = null;
                        string ptInRelText = null;

                        // Only the strings 1, 2 and 3 map to a code: 1 to SPO Spouse, 2 to CHD
                        // Child, 3 to OTH Other. Anything else, including non-numeric text, leaves
                        // both parts null, but the relationship field is still added.
                        if (!string.IsNullOrEmpty(pi.Insured_Relationship))
                        {
                            int x = -1;
                            bool isInt = Int32.TryParse(pi.Insured_Relationship, out x);

                            if (isInt && x >= 1 && x <= 3)
                            {
                                if (x == 1)
                                {
                                    ptInRelToInsCode = "SPO";
                                    ptInRelText = "Spouse";
                                }
                                else if (x == 2)
                                {
                                    ptInRelToInsCode = "CHD";
                                    ptInRelText = "Child";
                                }
                                else if (x == 3)
                                {
                                    ptInRelToInsCode = "OTH";
                                    ptInRelText = "Other";
                                }
                            }
                        }

                        HL7FieldValue fv_12 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Insured's Relationship to Patient");
                        fv_12.addFieldValue().setValues("Identifier", ptInRelToInsCode);
                        fv_12.addFieldValue().setValues("Text", ptInRelText);

                        DateTime? bDay = DateTimeHelpers.Parse(pi.Authorization_Expiration, "MM/dd/yyyy");
                        if (bDay.HasValue)
                        {
                            HL7FieldValue fv_13 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Insured's Date of Birth");
                            fv_13.addFieldValue().setValues("Time", authDt.Value.ToString("yyyyMMdd"));
                        }

                        // Copies the insured's address from the patient-insurance record, not from
                        // the payer.
                        HL7FieldValue fv_14 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.IN1, seg_id, "IN1 Insured's Address");
                        fv_14.addFieldValue().setValues("Street Address", pi.Insured_Address);
                        fv_14.addFieldValue().setValues("City", pi.Insured_City);
                        fv_14.addFieldValue().setValues("State or Province", pi.Insured_State);
                        fv_14.addFieldValue().setValues("Zip or Postal Code", pi.Insured_Zip);

                        // Incremented only after a complete IN1 entry, keeping Set IDs
                        // consecutive.
                        seg_id++;
                    }
                }


                //DG1
                if (ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.DG1)
                        , segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null
                    && patW != null && NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(patW.mcDiagListCont))
                {
                    // Diagnoses come from the medical-component list retrieved for the patient.
                    // seg_id counts only the diagnoses written.
                    int seg_id = 1;
                    foreach (problemWrapper pW in patW.mcDiagListCont.list)
                    {
                        // A diagnosis is written only when it has a non-empty code and its coding
                        // system equals one of the two identifiers compared here. Other coding
                        // systems are skipped.
                        if (pW.Problem != null && pW.Problem.code != null && !string.IsNullOrEmpty(pW.Problem.code.Code)
                            && (string.Equals(pW.Problem.code.CodingSystem, "2.16.840.1.113883.6.3") || string.Equals(pW.Problem.code.CodingSystem, "2.16.840.1.113883.6.90")))
                        {
                            HL7FieldValue fv_0 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.DG1, seg_id, "DG1 Set ID", seg_id.ToString());

                            HL7FieldValue fv_1 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.DG1, seg_id, "DG1 Diagnosis Code");
                            fv_1.addFieldValue().setValues("Identifier", pW.Problem.code.Code);
                            fv_1.addFieldValue().setValues("Text", pW.Problem.code.Text);
                            // The coding-system name is written as I10 whichever of the two
                            // accepted identifiers the code carried.
                            fv_1.addFieldValue().setValues("Name of Coding System", "I10");
                            // The diagnosis type defaults to W. A non-null-character diagnosisType
                            // on the problem replaces it.
                            string type = "W";
                            if (!pW.Problem.diagnosisType.Equals('\0'))
                                type = pW.Problem.diagnosisType.ToString();


                            HL7FieldValue fv_2 = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.DG1, seg_id, "DG1 Diagnosis Type"
                                , type);

                            seg_id++;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces the message type string. For ADT it applies the same A08/A04 choice as
            /// generateHL72xMessage. MDM gives MDM^T02, and other types, or a missing action list,
            /// leave it null.
            /// </summary>
            protected sealed override void getMsgTypeStr(out string msgTypeStr)
            {
                msgTypeStr = null;

                if (saWrap == null || !ValneVo.NotNullOrEmpty(saWrap.saList))
                    return;
                HL7ServiceAction action = saWrap.saList[0];

                if (msgType.Equals(HIESystem.HL72xMessageType.ADT))
                {
                    if (saWrap.saList == null || !action.ralnedorActionType.HasValue || action.ralnedorActionType.Value.Equals(HL7Action.ActionType.Update))
                        msgTypeStr = "ADT^A08";
                    else if (action.ralnedorActionType.Value.Equals(HL7Action.ActionType.Create))
                        msgTypeStr = "ADT^A04";
                }
                else if (msgType.Equals(HL72xMessageType.MDM))
                    msgTypeStr = "MDM^T02";
            }
        }



        /// <summary>
        /// Template measure standard built on first use and then kept for the life of the process.
        /// </summary>
        private static CqmStandard baseCqmStandard;
        /// <summary>
        /// Set only after the template is fully built, so a reader that sees true sees a complete
        /// template.
        /// </summary>
        private static bool baseCqmStandard_isInit = false;
        private static readonly object baseCqmStandard_lockObj = new object();

        /// <summary>
        /// Builds the template once, under a double-checked lock, and returns the result of
        /// TemplateClone on it, never the cached field itself. lastId is advanced by ref both
        /// during the one-time build and by TemplateClone, so the caller's counter keeps rising
        /// across calls.
        /// </summary>
        public static CqmStandard getBaseCqmStandard(ref long lastId)
        {
            if (!baseCqmStandard_isInit)
            {
                lock (baseCqmStandard_lockObj)
                {
                    if (!baseCqmStandard_isInit)
                    {
                        // A Custom standard covering proportion and continuous-variable measures,
                        // with both include-all flags set, so data can qualify through the
                        // include-all condition tree below.
                        baseCqmStandard = new CqmStandard(EnumTypes_CQM.CqmStandard.Custom, new List<EnumTypes_CQM.MeasureType>() { EnumTypes_CQM.MeasureType.Proportion, EnumTypes_CQM.MeasureType.ContinuousVariable }, null);
                        baseCqmStandard.includeAllTriggered = true;
                        baseCqmStandard.includeAll = true;
                        // The include-all root condition. The five children added below are joined
                        // by OR, so any one of them can match.
                        baseCqmStandard.includeAllDataCond = new DataCondition(baseCqmStandard, null, ref lastId);
                        // Marks the root condition itself as include-all, in addition to the
                        // standard.
                        baseCqmStandard.includeAllDataCond.includeAll = true;

                        // First child: diagnostic studies whose codes must come from CPT and match
                        // the fixed code list below. shouldGenerateQrdaCat1 looks up this child by
                        // its entry type.
                        DataCondition cdc = new DataCondition(baseCqmStandard.includeAllDataCond, EnumTypes_CQM.DataType.DiagnosticStudyPerformed, ref lastId);
                        ValneVo.Add<normeto.libs.CQM.Logic>(ref baseCqmStandard.includeAllDataCond.subColl.list, cdc);
                        cdc.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed;
                        cdc.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                        // Requires codes to carry the coding-system name CPT, while the listed
                        // codes are labelled CPT4 with their own system identifier.
                        cdc.requiredCodeSystemName = "CPT";
                        cdc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        // Every child gets the same override value-set identifier for the Custom
                        // standard.
                        cdc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.Custom, "2.16.840.1.113883.3.6167.1.4.99"));
                        // Collects twenty-one codes: four ophthalmology visit codes, ten office
                        // visit codes and seven nursing-facility care codes, each with its
                        // descriptive text.
                        List<Code> codeList = null;
                        Code code = new Code("92002", "Ophthalmological services: medical examination and evaluation with initiation of diagnostic and treatment program; intermediate, new patient", null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("92004", "Ophthalmological services: medical examination and evaluation with initiation of diagnostic and treatment program; comprehensive, new patient, 1 or more visits"
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("92012", "Ophthalmological services: medical examination and evaluation, with initiation or continuation of diagnostic and treatment program; intermediate, established patient"
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("92014", "Ophthalmological services: medical examination and evaluation, with initiation or continuation of diagnostic and treatment program; comprehensive, established patient, 1 or more visits"
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99201", "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are self limited or minor. Typically, 10 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99202", "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are of low to moderate severity. Typically, 20 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99203", "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are of moderate severity. Typically, 30 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99204", "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are of moderate to high severity. Typically, 45 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99205", "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are of moderate to high severity. Typically, 60 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99211", "Office or other outpatient visit for the evaluation and management of an established patient... Usually, the presenting problem(s) are minimal. Typically, 5 minutes are spent performing or supervising these services."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99212", "Office or other outpatient visit for the evaluation and management of an established patient... Usually, the presenting problem(s) are self limited or minor. Typically, 10 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99213", "Office or other outpatient visit for the evaluation and management of an established patient... Usually, the presenting problem(s) are of low to moderate severity. Typically, 15 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99214", "Office or other outpatient visit for the evaluation and management of an established patient… Usually, the presenting problem(s) are of moderate to high severity. Typically, 25 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99215", "Office or other outpatient visit for the evaluation and management of an established patient... Usually, the presenting problem(s) are of moderate to high severity. Typically, 40 minutes are spent face-to-face with the patient and/or family."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99304", "Initial nursing facility care, per day, for the evaluation and management of a patient... Usually, the problem(s) requiring admission are of low severity. Typically, 25 minutes are spent at the bedside and on the patient's facility floor or unit."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99305", "Initial nursing facility care, per day, for the evaluation and management of a patient... Usually, the problem(s) requiring admission are of moderate severity. Typically, 35 minutes are spent at the bedside and on the patient's facility floor or unit."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99306", "Initial nursing facility care, per day, for the evaluation and management of a patient… Usually, the problem(s) requiring admission are of high severity. Typically, 45 minutes are spent at the bedside and on the patient's facility floor or unit."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99307", "Subsequent nursing facility care, per day, for the evaluation and management of a patient... Usually, the patient is stable, recovering, or improving. Typically, 10 minutes are spent at the bedside and on the patient's facility floor or unit."
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99308", "Subsequent nursing facility care, per day, for the evaluation and management of a patient... Usually, the patient is responding inadequately to therapy or has developed a minor complication. Typically, 15 minutes are spent at the bedside and on the patien"
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99309", "Subsequent nursing facility care, per day, for the evaluation and management of a patient... Usually, the patient has developed a significant complication or a significant new problem. Typically, 25 minutes are spent at the bedside and on the patient's fa"
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        code = new Code("99310", "Subsequent nursing facility care, per day, for the evaluation and management of a patient... The patient may be unstable or may have developed a significant new problem requiring immediate physician attention. Typically, 35 minutes are spent at the bedsid"
                            , null, "2.16.840.1.113883.6.12", "CPT4");
                        ValneVo.Add<Code>(ref codeList, code);
                        // The codes are turned into code ranges and sorted by start code, which
                        // the condition's code matching uses.
                        CodeRangeCollection cdrc2 = new CodeRangeCollection();
                        cdrc2.addCodes(codeList);
                        ValneVo.Sort<CodeRange>(ref cdrc2.codeRangeList, CodeRange.CompareStartCodeCode());
                        cdc.CodeRangeColl = cdrc2;

                        // The remaining four children set no code list. Each pairs a data type
                        // with a QRDA entry type and is joined by OR.
                        cdc = new DataCondition(baseCqmStandard.includeAllDataCond, EnumTypes_CQM.DataType.DiagnosticStudyPerformed, ref lastId);
                        ValneVo.Add<normeto.libs.CQM.Logic>(ref baseCqmStandard.includeAllDataCond.subColl.list, cdc);
                        cdc.entryType = EnumTypes_CQM.QrdaCat1EntryType.DeviceOrder;
                        cdc.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                        cdc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        cdc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.Custom, "2.16.840.1.113883.3.6167.1.4.99"));

                        cdc = new DataCondition(baseCqmStandard.includeAllDataCond, EnumTypes_CQM.DataType.DispositionAct, ref lastId);
                        ValneVo.Add<normeto.libs.CQM.Logic>(ref baseCqmStandard.includeAllDataCond.subColl.list, cdc);
                        cdc.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
                        cdc.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                        cdc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        cdc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.Custom, "2.16.840.1.113883.3.6167.1.4.99"));

                        cdc = new DataCondition(baseCqmStandard.includeAllDataCond, EnumTypes_CQM.DataType.Patient, ref lastId);
                        ValneVo.Add<normeto.libs.CQM.Logic>(ref baseCqmStandard.includeAllDataCond.subColl.list, cdc);
                        cdc.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedureDevice;
                        cdc.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                        // The last two children also set boolValueTarget to true.
                        cdc.boolValueTarget = true;
                        cdc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        cdc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.Custom, "2.16.840.1.113883.3.6167.1.4.99"));

                        cdc = new DataCondition(baseCqmStandard.includeAllDataCond, EnumTypes_CQM.DataType.PatientCharacteristic, ref lastId);
                        ValneVo.Add<normeto.libs.CQM.Logic>(ref baseCqmStandard.includeAllDataCond.subColl.list, cdc);
                        cdc.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedureIntervention;
                        cdc.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
                        cdc.boolValueTarget = true;
                        cdc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        cdc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.Custom, "2.16.840.1.113883.3.6167.1.4.99"));

                        // Runs once all five children are attached, so the root's sub-collection
                        // setup sees the complete set and takes ids from lastId.
                        baseCqmStandard.includeAllDataCond.initSub(ref lastId);

                        // Set last, inside the lock, so another thread never clones a template
                        // that is still missing children.
                        baseCqmStandard_isInit = true;
                    }
                }
            }

            return baseCqmStandard.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Decides whether a provider's calculation is worth exporting. It returns false when there
        /// is no calculator, no result, or no standards. It returns true when the overall result is
        /// true. Otherwise it returns true only if the first Custom standard's child condition with
        /// entry type DiagnosticStudyPerformed has collected data, meaning at least one CPT-listed
        /// study matched.
        /// </summary>
        public static bool shouldGenerateQrdaCat1(Calculator_ValvaRel cqmCalc)
        {
            if (cqmCalc == null || !cqmCalc.result.HasValue || cqmCalc.cqmStandardColl == null
                || !ValneVo.NotNullOrEmpty(cqmCalc.cqmStandardColl.list))
                return false;

            if (cqmCalc.result.Value)
                return true;


            CqmStandard baseStandard = null;

            // Uses the first non-null standard of type Custom and ignores any later ones.
            foreach (CqmStandard cqmStandard in cqmCalc.cqmStandardColl.list)
            {
                if (cqmStandard == null || !cqmStandard.stand.Equals(EnumTypes_CQM.CqmStandard.Custom))
                    continue;

                baseStandard = cqmStandard;
                break;
            }

            DataCondition recursiveDataCondIntervention = null;
            if (baseStandard != null && baseStandard.includeAll && baseStandard.includeAllDataCond != null
                && baseStandard.includeAllDataCond.subColl != null && ValneVo.NotNullOrEmpty(baseStandard.includeAllDataCond.subColl.list))
            {
                // Stops at the first child with entry type DiagnosticStudyPerformed, which in the
                // template from getBaseCqmStandard is the CPT-coded child. Children with no entry
                // type are skipped.
                foreach(DataCondition dc in baseStandard.includeAllDataCond.subColl.list)
                {
                    if (!dc.entryType.HasValue || !dc.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed))
                        continue;

                    recursiveDataCondIntervention = dc;
                    break;
                }
            }

            // A non-empty data-wrap list on that condition means it matched data during the
            // calculation, which is enough to export even when the overall result is false.
            if (recursiveDataCondIntervention != null && ValneVo.NotNullOrEmpty(recursiveDataCondIntervention.dataWrapListDataTypeIdSorted))
                return true;

            return false;
        }
    }
}
