/*
 * Adapts the shared HIESystem workflow to one HIE service. It registers the patient prompts that
 * service needs and builds an HL7 2.5.1 ADT message through a fresh SubHL7MessageGenerator.
 * createMessages stores that message in the service action's XML under a Msg element holding
 * MsgType, AdtMsg and Npi. sendMessages and saveMessage later read those same tags back, so the
 * tag names act as a contract across the three methods. The trigger-event choice in
 * generateHL72xMessage and getMsgTypeStr share one mapping from ralnedorActionType, and the two
 * must stay in step.
 */
using VelteRix;
using normeto.opti.utilities;
using CYDERO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace normeto.libs
{
    /// <summary>
    /// A shared instance is reached through SystemProp. ServiceName, setHie and MessageGenerator
    /// fix this subclass's identity and generator. The remaining overrides supply prompts, message
    /// creation, sending and saving to the base HIESystem flow.
    /// </summary>
    public class KhieMessageSystem : HIESystem
    {
        /// <summary>
        /// Checked before the lock and again inside it by SystemProp. It flips to true right after
        /// the instance is assigned and is never set back to false.
        /// </summary>
        private static bool system_isInit = false;
        /// <summary>
        /// Used only by SystemProp to serialize the first creation; readonly, so every thread locks
        /// the same object.
        /// </summary>
        private static readonly object system_lockObj = new object();
        /// <summary>
        /// Stays null until SystemProp is first read.
        /// </summary>
        private static KhieMessageSystem system;

        /// <summary>
        /// Double-checked creation: the outer test skips the lock once the instance exists, and the
        /// inner test stops a thread that waited on the lock from building a second instance. The
        /// constructor is public, so other instances can still be made directly; this property only
        /// hands out the one it created.
        /// </summary>
        public static KhieMessageSystem SystemProp
        {
            get
            {
                if (!system_isInit)
                {
                    lock (system_lockObj)
                    {
                        if (!system_isInit)
                        {
                            system = new KhieMessageSystem();

                            system_isInit = true;
                        }
                    }
                }
                return system;
            }
        }

        /// <summary>
        /// Static, so the name can be read without an instance. ServiceName returns this same
        /// value, so changing it here changes what every instance reports.
        /// </summary>
        public static readonly string serviceName = "Kentucky HIE";
        public sealed override string ServiceName
        {
            get
            {
                return serviceName;
            }
        }
        /// <summary>
        /// Assigns the inherited hie field, which is how any code reading hie learns which HIE this
        /// subclass stands for.
        /// </summary>
        protected override void setHie()
        {
            hie = HIE.KentuckyHIE;
        }

        /// <summary>
        /// Does no work of its own; all setup is left to the HIESystem constructor.
        /// </summary>
        public KhieMessageSystem()
            : base()
        {

        }

        /// <summary>
        /// Reduces the collection's date list to just its last entry. It reads under
        /// promptColl.lockObj so the count and the indexed read agree with any writer using the
        /// same lock. It returns null when the list is null or empty, and throws a bare Exception
        /// when promptColl itself is null. Example: dateSortedList holding d1, d2, d3 gives a
        /// one-item list holding d3. Whether that is the latest date depends on how the list is
        /// sorted, which is not decided here.
        /// </summary>
        public sealed override List<DateTime> addPrompts_getCorrectedPromptCollDateList(HL7PromptCollection promptColl)
        {
            if (promptColl == null) throw new Exception();
            lock (promptColl.lockObj)
            {
                if (!ValneVo.NotNullOrEmpty(promptColl.dateSortedList)) return null;
                return new List<DateTime>(new DateTime[] { ValneVo.getValueAtIndex(promptColl.dateSortedList, ValneVo.getCount(promptColl.dateSortedList) - 1) });
            }
        }

        
        /// <summary>
        /// Adds the date-independent prompts; none sets date or timePeriod. shouldSync becomes true
        /// only when patWInfo exists and its diagnosis list is non-empty, and shouldPrompt is
        /// always set true. Eleven prompts are added: nine Demographic fields looked up through
        /// eMedLook, then Race and Ethnicity as MedicalRecord fields through eDocLink. Each prompt
        /// is attached to hl7Service before it goes into promptColl. Changing this list changes
        /// what the user is asked for, not what generateHL72xMessage checks.
        /// </summary>
        public sealed override void addPrompts_main(HL7PromptCollection promptColl, HL7Service hl7Service, AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters)
        {
            //THIS HAS TO DO WITH SYNCING ADT
            hl7Service.shouldSync = promptColl.patWInfo != null && promptColl.patWInfo.mcDiagListCont.NotNullOrEmpty();
            hl7Service.shouldPrompt = true;

            //If you have a date-independent prompt, that is not bound to prompting within a time frame
            //Format and Data Filtering stuff for Date-Independent Info Types
            HL7Prompt prompt = null;
            // A new HL7Prompt starts each block, so reusing the variable does not alter prompts
            // already handed to promptColl.
            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            prompt.field = HL7Prompt.Field.FirstName;
            prompt.name = "First Name";
            prompt.description = "First name of patient";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            prompt.field = HL7Prompt.Field.LastName;
            prompt.name = "Last Name";
            prompt.description = "Last name of patient";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            // generateHL72xMessage and getObservations each add an error when p.birthday has no
            // value, so this field matters to both PID and the age observation.
            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            prompt.field = HL7Prompt.Field.DateOfBirth;
            // addHl7Service comes before name and description here, unlike in the other blocks;
            // every block still finishes setting the prompt before addPrompt.
            prompt.addHl7Service(hl7Service);
            prompt.name = "Date of Birth";
            prompt.description = "Patient's date of birth";
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            prompt.field = HL7Prompt.Field.Address1;
            prompt.name = "Address 1";
            prompt.description = "Address 1 of patient";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            prompt.field = HL7Prompt.Field.City;
            prompt.name = "City";
            prompt.description = "Patient's city";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            prompt.field = HL7Prompt.Field.State;
            prompt.name = "State";
            prompt.description = "Patient's state";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            prompt.field = HL7Prompt.Field.Zip;
            prompt.name = "Zip Code";
            prompt.description = "Patient's zip code";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            // The county-parish code is prompted for, but PID does not require it: it is written
            // into the address only when p.countyParishCode is non-empty.
            prompt.field = HL7Prompt.Field.CountyParishCode;
            prompt.name = "County-parish Code";
            prompt.description = "Patient's county-parish code";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.Demographic;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eMedLook;
            // PID generation treats a p.patient_sex of a space character as missing and records an
            // error for it.
            prompt.field = HL7Prompt.Field.Sex;
            prompt.name = "Gender";
            prompt.description = "Patient's gender";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);
            
            // In the message, race and ethnicity come from patW.raceSI and patW.ethnicitySI. When
            // those are null the PID fields are simply left out, without an error.
            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.MedicalRecord;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eDocLink;
            prompt.field = HL7Prompt.Field.Race;
            prompt.name = "Race";
            prompt.description = "Patient's race";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);

            prompt = new HL7Prompt();
            prompt.infoType = HL7Prompt.InfoType.MedicalRecord;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eDocLink;
            prompt.field = HL7Prompt.Field.Ethnicity;
            prompt.name = "Ethnicity";
            prompt.description = "Patient's ethnicity";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);
        }
        /// <summary>
        /// Adds the two per-visit prompts for one date. The patient must have both diagnoses and
        /// MedComp records. At least one MedComp in the CompareCustom1 subset must also match a
        /// probe whose startDateTime is date, using NORMETOObject.CompareDateDay(). If any
        /// condition fails, the method returns without adding anything and without reporting why.
        /// Both prompts carry date, which ties them to that visit.
        /// </summary>
        public override void addPrompts_singleDate(HL7PromptCollection promptColl, HL7Service hl7Service, AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters, DateTime date)
        {
            if (!(promptColl.patWInfo != null && promptColl.patWInfo.mcDiagListCont.NotNullOrEmpty() && promptColl.patWInfo.medCompListCont.NotNullOrEmpty())) return;

            NORMETOObjectListContainer_Sub<MedComp> medCompListContTempSub = promptColl.patWInfo.medCompListCont.getSubForComparer(MedComp.CompareCustom1());
            if (!NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(medCompListContTempSub)) return;

            // Probe object for search_getFirstMatching; only startDateTime is set, and the
            // comparer decides which fields take part.
            MedComp compareMedComp = new MedComp();
            compareMedComp.startDateTime = date;
            if (NORMETOObjectListContainer_Base<MedComp>.search_getFirstMatching(compareMedComp, medCompListContTempSub, NORMETOObject.CompareDateDay()) == null) return;

            HL7Prompt prompt = null;
            // getObservations reports an error and returns null when patW.chiefComplaintList has
            // no usable last entry, and then no OBX segments are written.
            prompt = new HL7Prompt();
            prompt.date = date;
            prompt.infoType = HL7Prompt.InfoType.MedicalRecord;
            prompt.subInfoType = HL7Prompt.SubInfoType.Field;
            prompt.infoLocation = Utilities.mwtype.eDocLink;
            prompt.field = HL7Prompt.Field.ChiefComplaint;
            prompt.timePeriod = HL7Prompt.TimePeriod.Today;
            prompt.addHl7Service(hl7Service);
            prompt.name = "Chief Complaint";
            prompt.description = "Patient Chief Complaint is required for Chief Complaint Observation";
            promptColl.addPrompt(prompt);

            // Uses the Appointments info type through eCrystal. PV1 generation ends the whole
            // message build when no appointment with a start time is found.
            prompt = new HL7Prompt();
            prompt.date = date;
            prompt.infoType = HL7Prompt.InfoType.Appointments;
            prompt.subInfoType = HL7Prompt.SubInfoType.Appointment;
            prompt.infoLocation = Utilities.mwtype.eCrystal;
            prompt.field = HL7Prompt.Field.ApptToday;
            prompt.name = "Encounter Date & Time";
            prompt.description = "Date and time the patient's encounter began";
            prompt.addHl7Service(hl7Service);
            promptColl.addPrompt(prompt);
        }
        /// <summary>
        /// nameSLCont starts null and is passed by ref, so InsertIntoSortedList supplies the list
        /// that is returned. The result is ordered by NORMETOString.CompareNormal, not by the order
        /// of these calls, so callers should not depend on positions. Seven names are inserted.
        /// </summary>
        public override List<string> getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting()
        {
            List<string> nameSLCont = null;

            ValneVo.InsertIntoSortedList(ref nameSLCont, "Patient", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref nameSLCont, "MedComp-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref nameSLCont, "MedComp-Diags-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref nameSLCont, "MedComp-Race", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref nameSLCont, "MedComp-Ethnicity", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref nameSLCont, "MedComp-ChiefComplaint", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref nameSLCont, "Appointment-All", NORMETOString.CompareNormal());
            return nameSLCont;
        }

        /// <summary>
        /// Only the first action in saWrap.saList receives the message. The generated msg,
        /// msgTypeStr and npi must all be non-empty; otherwise the method logs and returns false
        /// with sa.xml unchanged. On success the three values are nested under Msg in sa.xml, the
        /// layout that sendMessages and saveMessage read back.
        /// </summary>
        public sealed override bool createMessages(HL7ServiceActionWrapper saWrap, Company comp)
        {
            if ((saWrap == null || !ValneVo.NotNullOrEmpty(saWrap.saList))) return false;
            HL7ServiceAction sa = saWrap.saList[0];

            HL7MessageGenerator.Output hl7V2Out = null;

            // MessageGenerator returns a new SubHL7MessageGenerator on each read, so no generator
            // state carries over from earlier calls.
            if (!MessageGenerator.createHL72xMessage(saWrap, comp, HL72xMessageType.ADT, out hl7V2Out))
            {
                NORMETOLog.printToLog("KhieMsgSys:createMessages - failed to create ADT");
                return false;
            }

            if (string.IsNullOrEmpty(hl7V2Out.msg) || string.IsNullOrEmpty(hl7V2Out.msgTypeStr) || string.IsNullOrEmpty(hl7V2Out.npi))
            {
                NORMETOLog.printToLog("KhieMsgSys:createMessages - ADT message, message type, or NPI is missing", Color.DarkRed);
                return false;
            }

            // msgXml starts null and each updateXML call returns the updated string, so the
            // assignments must chain; a call whose result is not assigned would drop its tag.
            // These tag names must match the getStrFromXML calls in sendMessages and saveMessage.
            string msgXml = null;
            msgXml = CNIcomponent.updateXML(msgXml, "MsgType", hl7V2Out.msgTypeStr);
            msgXml = CNIcomponent.updateXML(msgXml, "AdtMsg", hl7V2Out.msg);
            msgXml = CNIcomponent.updateXML(msgXml, "Npi", hl7V2Out.npi);
            sa.xml = CNIcomponent.updateXML(sa.xml, "Msg", msgXml);
            // Reading acctid here requires saWrap.promptColl to be non-null on the success path.
            NORMETOLog.printToLog("KhieMsgSys:createMessages - P->acctid:" + saWrap.promptColl.acctid);
            return true;
        }

        /// <summary>
        /// Uses saWrap.sa when set and otherwise the first item of saList. It gathers every missing
        /// input before deciding, so the log lists all problems from one call. Any such problem
        /// marks sa.dataInvalid and returns false without sending. When Hl7SyncDebug is on, nothing
        /// is sent and false is returned. After a send, the outcome depends on the exception text
        /// tested below.
        /// </summary>
        public sealed override bool sendMessages(SendMessage_Wrapper wrap, HL7ServiceActionWrapper saWrap)
        {
            if ((saWrap == null || (saWrap.sa == null && !ValneVo.NotNullOrEmpty(saWrap.saList)))) return false;
            HL7ServiceAction sa = null;
            if (saWrap.sa != null) sa = saWrap.sa;
            else sa = saWrap.saList[0];

            bool error = false;

            // Each check sets error instead of returning, so the later lookups still run when Msg
            // is missing; their results are used only after the error test.
            string msgXml = CNIcomponent.getStrFromXML(sa.xml, "Msg");
            if (string.IsNullOrEmpty(msgXml))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: Msg Xml is missing");
                error = true;
            }
            string msgType = CNIcomponent.getStrFromXML(msgXml, "MsgType");
            string aditMsg = CNIcomponent.getStrFromXML(msgXml, "AdtMsg");
            string npi = CNIcomponent.getStrFromXML(msgXml, "Npi");
            if (string.IsNullOrEmpty(msgType) || string.IsNullOrEmpty(aditMsg) || string.IsNullOrEmpty(npi))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: MsgType, AdtMsg, or NPI Xml is missing", Color.DarkRed);
                error = true;
            }

            // BusinessName and PartnerLocationID come from the Settings element of saWrap.s.xml,
            // not from sa.xml. The generator reads the same two keys for the MSH, EVN and PID
            // fields.
            string serviceSettings = CNIcomponent.getStrFromXML(saWrap.s.xml, "Settings");
            if (string.IsNullOrEmpty(serviceSettings))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: Service Settings Xml missing", Color.DarkRed);
                error = true;
            }
            string businessName = CNIcomponent.getStrFromXML(serviceSettings, "BusinessName");
            string partnerLocationId = CNIcomponent.getStrFromXML(serviceSettings, "PartnerLocationID");
            if (string.IsNullOrEmpty(businessName) || string.IsNullOrEmpty(partnerLocationId))
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: BusinessName and/or PartnerLocationID", Color.DarkRed);
                error = true;
            }

            // dataInvalid is set only for these input problems. Send failures below return false
            // without touching it, so the flag separates bad data from a failed delivery.
            if (error)
            {
                sa.dataInvalid = true;
                return false;
            }

            MessageSystem.Output msgSysOut = null;            
            // In debug mode the method returns false before sendMessage is called, so nothing is
            // sent.
            if (!RensaFen.getAppInfo().Hl7SyncDebug) msgSysOut = MessageSystem.sendMessage(aditMsg, businessName, partnerLocationId, npi, msgType);
            else return false;

            // Every exception is logged once here, before it is classified, so each one leaves a
            // log line whatever the method returns.
            if (msgSysOut.exception != null) NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: testnewPHIException:" + msgSysOut.exception.Message.ToString());
            if (msgSysOut.exception!=null)
            {
                string excStr = msgSysOut.exception.Message.ToString();
                // Contains is case-sensitive, which is why each word is listed in several casings.
                // Text holding any of these words, or "fault", triggers an attempt to install the
                // certificate and key. If that install throws, the failure is only logged and the
                // next test still runs. The message is not resent after the install. Every word
                // here also appears in the next test, so this path always ends in a false return.
                if (excStr.Contains("keystore") || excStr.Contains("key") || excStr.Contains("Keystore") || excStr.Contains("Key") ||
                    excStr.Contains("certificate") || excStr.Contains("Certificate") || excStr.Contains("Cert") || excStr.Contains("cert") || excStr.Contains("fault"))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: Cert and/or key missing, installing cert and key");
                    try
                    {
                        MessageSystem.installCertAndKey();
                    }
                    catch (Exception e)
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: Failed to install cert and/or key:" + e.Message.ToString());
                    }
                }

                // Only exceptions whose message contains one of these words make the method return
                // false. Example: "Read timeout" matches "timeout" and returns false without any
                // install. "key not found" matches both tests, so the install is tried and then
                // false is returned.
                if (excStr.Contains("keystore") || excStr.Contains("key") || excStr.Contains("Keystore") || excStr.Contains("Key") ||
                    excStr.Contains("certificate") || excStr.Contains("Certificate") || excStr.Contains("Cert") || excStr.Contains("cert") ||                    
                    excStr.Contains("timeout") || excStr.Contains("Timeout") || excStr.Contains("timeOut") || excStr.Contains("TimeOut") ||
                    excStr.Contains("endpoint") || excStr.Contains("fault"))
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: KhieException:" + excStr);
                                        
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks every input and records each problem in errorTracker, then adds one summary line.
        /// It then writes the AdtMsg text from sa.xml to a file in outputPath. It returns false
        /// without writing when id, garteLixId, patientAcctid, hieType, xml, the output path or its
        /// directory is missing. It does the same when Msg or AdtMsg is missing. errorTracker goes
        /// by ref into each addStr call.
        /// </summary>
        public override bool saveMessage(HL7ServiceAction sa, string outputPath, ref NORMETOErrorTracker errorTracker)
        {
            StringBuilder strBuilder = null;

            bool error = false;
            // sa is tested first, so the field checks in the else branch never run against null.
            if (sa == null) { NORMETOErrorTracker.addStr(ref errorTracker, NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: sa is null", true); error = true; }
            else
            {
                if (!sa.id.HasValue) { NORMETOErrorTracker.addStr(ref errorTracker, NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: sa.id is null", true); error = true; }
                if (!sa.garteLixId.HasValue) { NORMETOErrorTracker.addStr(ref errorTracker, NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: sa.garteLixId is null", true); error = true; }
                if (!sa.patientAcctid.HasValue) { NORMETOErrorTracker.addStr(ref errorTracker, NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: sa.patientAcctid is null", true); error = true; }
                if (!sa.hieType.HasValue) { NORMETOErrorTracker.addStr(ref errorTracker, NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: sa.hieType is null", true); error = true; }
                if (string.IsNullOrEmpty(sa.xml)) { NORMETOErrorTracker.addStr(ref errorTracker, NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: sa.xml is null or empty", true); error = true; }
            }

            // outputPath must be non-empty and name an existing directory; this method does not
            // create it.
            if (string.IsNullOrEmpty(outputPath)) { NORMETOErrorTracker.addStr(ref errorTracker, NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: sa is null", true); error = true; }
            else if (!Directory.Exists(outputPath)) { NORMETOErrorTracker.addStr(ref errorTracker, NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: sa is null", true); error = true; }

            if (error)
            {
                // The summary adds sa.ToString() when sa exists, so the tracker shows which action
                // failed alongside the individual reasons.
                strBuilder = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: parameter missing or invalid");
                if (sa != null) strBuilder.Append(", ").Append(sa.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, strBuilder.ToString(), true);
                return false;
            }

            // Reads the same Msg/AdtMsg layout that createMessages writes; MsgType and Npi are not
            // needed for the file.
            string msgXml = CNIcomponent.getStrFromXML(sa.xml, "Msg");
            if (string.IsNullOrEmpty(msgXml))
            {
                strBuilder = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: Msg Xml is missing");
                if (sa != null) strBuilder.Append(", ").Append(sa.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, strBuilder.ToString(), true);
                return false;
            }

            string aditMsg = CNIcomponent.getStrFromXML(msgXml, "AdtMsg");
            if (string.IsNullOrEmpty(aditMsg))
            {
                strBuilder = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr() + "ERROR: AdtMsg is missing");
                if (sa != null) strBuilder.Append(", ").Append(sa.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, strBuilder.ToString(), true);
                return false;
            }

            StringBuilder fileName_AdtMsg_StrBuilder = new StringBuilder();
            fileName_AdtMsg_StrBuilder.Append("khieAdt_");
            if (sa.garteLixId.HasValue) fileName_AdtMsg_StrBuilder.Append("cpmid").Append(sa.garteLixId.Value).Append("_");
            if (sa.patientAcctid.HasValue) fileName_AdtMsg_StrBuilder.Append("acctid").Append(sa.patientAcctid.Value).Append("_");
            // For example, garteLixId 7, patientAcctid 1203 and id 55 give
            // "khieAdt_cpmid7_acctid1203_id55.xml". File.CreateText replaces any file with the
            // same name.
            fileName_AdtMsg_StrBuilder.Append("id").Append(sa.id.Value);
            
            // The file name ends in .xml, but the file holds only the AdtMsg string, not the
            // surrounding Msg XML.
            string fileName_AdtMsg_Txt = ".xml";
            string fileName_AdtMsg = fileName_AdtMsg_StrBuilder + fileName_AdtMsg_Txt;
            
            string filePath_AdtMsg = Path.Combine(outputPath, fileName_AdtMsg);
            
            // File.CreateText writes UTF-8 and the using block closes the file; WriteLine adds a
            // line terminator after the message. An I/O exception here is not caught and reaches
            // the caller.
            using (StreamWriter sw = System.IO.File.CreateText(filePath_AdtMsg))
            {
                sw.WriteLine(aditMsg);
            }

            return true;
        }

        /// <summary>
        /// Each read builds a new generator, so any state it keeps lives only for the call that
        /// fetched it; reading the property twice gives two separate generators.
        /// </summary>
        public sealed override HIESystem.HL7MessageGenerator MessageGenerator
        {
            get
            {
                return new SubHL7MessageGenerator();
            }
        }

        /// <summary>
        /// Fills the inherited fieldValueColl with HL7 v2 field values for the segments it lists.
        /// It works from inherited state such as saWrap, patW, comp, msgType, msgWrap and
        /// segTypeSortedList. In this file it assigns only subMsgType, output.npi and segTypeList.
        /// </summary>
        public class SubHL7MessageGenerator : HIESystem.HL7MessageGenerator
        {
            /// <summary>
            /// Passes GeneratorType.Custom and three nulls to the base; everything specific to the
            /// message comes from the overrides below.
            /// </summary>
            public SubHL7MessageGenerator() : base(HL7MessageGenerator.GeneratorType.Custom, null, null, null) { }

            /// <summary>
            /// Each segment block runs only when its type is found in segTypeSortedList. Missing
            /// settings, patW or patient stop the build before any field is added. Later problems
            /// mostly go to msgWrap, and those errors pile up across segments. The PV1 checks
            /// return early, which skips every block after PV1.
            /// </summary>
            protected sealed override void generateHL72xMessage()
            {
                if ((saWrap == null || !ValneVo.NotNullOrEmpty(saWrap.saList))) return;
                HL7ServiceAction sa = saWrap.saList[0];

                bool error = false;
                // When Settings is empty, the two keys are never looked up, so both stay null. The
                // next test then logs as well, giving two log lines for one cause.
                string serviceSettings = CNIcomponent.getStrFromXML(saWrap.s.xml, "Settings");

                string businessName = null;
                string partnerLocationId = null;
                if (string.IsNullOrEmpty(serviceSettings))
                {
                    NORMETOLog.printToLog("KhieMsgSys:generateHL72xMessage - failed to retrieve Settings from Service");
                    error = true;
                }
                else
                {
                    businessName = CNIcomponent.getStrFromXML(serviceSettings, "BusinessName");
                    partnerLocationId = CNIcomponent.getStrFromXML(serviceSettings, "PartnerLocationID");
                }
                if (string.IsNullOrEmpty(businessName) || string.IsNullOrEmpty(partnerLocationId))
                {
                    NORMETOLog.printToLog("KhieMsgSys:generateHL72xMessage - BusinessName, PartnerLocationID, and/or NPI missing", Color.DarkRed);
                    error = true;
                }

                // PID reads p directly, so patW and its pat are checked here first.
                Patient p = null;
                if (patW == null)
                {
                    NORMETOLog.printToLog("KhieMsgSys:generateHL72xMessage - Missing patWInfo", Color.DarkRed);
                    error = true;
                }
                else
                {
                    p = patW.pat;
                    if (p == null)
                    {
                        NORMETOLog.printToLog("KhieMsgSys:generateHL72xMessage - No pat found in patWInfo", Color.DarkRed);
                        error = true;
                    }
                }
                // These early failures are only logged, not added to msgWrap.
                if (error) return;

                // One timestamp is reused for MSH, EVN, TXA and QRD, so those segments agree with
                // each other.
                DateTime msgTimeStamp = NORMETOClock.getNow();

                // The trigger event comes from ralnedorActionType: no value or 2 gives A08, and 1 gives
                // A04. Any other value leaves subMsgType as it was. getMsgTypeStr applies the same
                // mapping; keep both in step or the stored type string and the MSH trigger event
                // disagree.
                if (saWrap.saList == null || !sa.ralnedorActionType.HasValue || sa.ralnedorActionType.Value.Equals(2))
                {
                    subMsgType = HL72xSubMessageType.A08;
                }
                else if (sa.ralnedorActionType.Value.Equals(1))
                {
                    subMsgType = HL72xSubMessageType.A04;
                }

                //UPDATE FOR EXAM LOCATION
                int locid = 0;
                // Takes the first MedComp in the CompareCustom2 subset whose locid is not
                // negative. Example: locids -1, 4, 7 in list order give 4. An empty subset, or one
                // with only negative locids, leaves locid at 0, and getGroupNPI(0) is called.
                if (saWrap.promptColl.patWInfo.medCompListCont.NotNullOrEmpty())
                {
                    NORMETOObjectListContainer_Sub<MedComp> medCompListContSub = saWrap.promptColl.patWInfo.medCompListCont.getSubForComparer(MedComp.CompareCustom2());
                    if (medCompListContSub.NotNullOrEmpty())
                    {
                        foreach (MedComp item in medCompListContSub.list)
                        {
                            if (item.locid < 0) continue;
                            locid = item.locid;
                            break;
                        }
                    }
                }
                
                // output.npi is set even when it is empty; createMessages rejects output whose npi
                // is empty.
                string npi = comp.getGroupNPI(locid);
                output.npi = npi;
                if (string.IsNullOrEmpty(npi))
                {
                    NORMETOLog.printToLog("KhieMsgSys:generateHL72xMessage - missing NPI", Color.DarkRed);
                    error = true;
                }

                
                // MSH is fixed apart from businessName, npi, the timestamp, the message type parts
                // and the control ID. The trigger event and message structure come from subMsgType
                // chosen above, so they follow ralnedorActionType.
                if (ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.MSH), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null)
                {
                    //MSH Message Header Segment                    
                    HL7FieldValue msh_EncodingCharacters = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Encoding Characters", "^~\\&");
                    HL7FieldValue msh_SendingApplication = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Sending Application");
                    msh_SendingApplication.addFieldValue().setValues("Namespace ID", "GarteLix");//no change
                    HL7FieldValue msh_SendingFacility = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Sending Facility");
                    msh_SendingFacility.addFieldValue().setValues("Namespace ID", businessName);//no change
                    msh_SendingFacility.addFieldValue().setValues("Universal ID", npi);//UPDATE FOR GROUP NPI
                    msh_SendingFacility.addFieldValue().setValues("Universal ID Type", "DNS");//no change
                    HL7FieldValue msh_ReceivingApplication = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Receiving Application", "KHIE");
                    HL7FieldValue msh_ReceivingFacility = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Receiving Facility");
                    msh_ReceivingFacility.addFieldValue().setValues("Namespace ID", "KHIE");//no change
                    // yyyyMMddHHmmss gives 14 digits on a 24-hour clock, with no fraction or
                    // offset, unlike the PV1 times.
                    HL7FieldValue msh_DateTimeOfMessage = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Date-Time of Message", msgTimeStamp.ToString("yyyyMMddHHmmss"));
                    HL7FieldValue msh_MessageType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Message Type");
                    msh_MessageType.addFieldValue().setValues("Message Code", getMessageType(msgType));//no change
                    msh_MessageType.addFieldValue().setValues("Trigger Event", getSubMessageType(subMsgType));//UPDATE FOR CPMACTIONTYPE
                    msh_MessageType.addFieldValue().setValues("Message Structure", getParentMessageType(msgType, subMsgType));//UPDATE FOR CPMACTIONTYPE
                    // The control ID joins npi, "_HL7251_" and the value returned by
                    // NORMETOAdmin.Admin.updateMessageCountHL7(). For an npi of N and a returned
                    // value of 42, the ID is N_HL7251_42.
                    HL7FieldValue msh_MessageControlId = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Message Control ID", npi+"_HL7251_" + NORMETOAdmin.Admin.updateMessageCountHL7());
                    HL7FieldValue msh_ProcessingId = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Processing ID", "P");//no change
                    HL7FieldValue msh_VersionId = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.MSH, "MSH Version ID", "2.5.1");//no change
                }
                // EVN repeats the MSH timestamp and uses the same businessName and npi for the
                // event facility.
                if (ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.EVN), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null)
                {
                    //EVN Event Type Segment
                    HL7FieldValue evn_DateTimeOfEvent = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.EVN, "EVN Date-Time of Event", msgTimeStamp.ToString("yyyyMMddHHmmss"));
                    HL7FieldValue evn_EventFacility = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.EVN, "EVN Event Facility");
                    evn_EventFacility.addFieldValue().setValues("Namespace ID", businessName);//no change
                    evn_EventFacility.addFieldValue().setValues("Universal ID", npi);//UPDATE FOR GROUP NPI
                    evn_EventFacility.addFieldValue().setValues("Universal ID Type", "NPI");//no change
                }
                // All required patient fields are checked before anything is added, so every
                // missing one is reported together. If msgWrap holds any error at all, including
                // ones recorded before this segment, the whole PID segment is left out.
                if ((ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.PID), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null))
                {
                    //PID Patient Identification Segment
                    if (string.IsNullOrEmpty(p.patient_last_name)) msgWrap.addError("Missing Patient's last name.");
                    if (string.IsNullOrEmpty(p.patient_first_name)) msgWrap.addError("Missing Patient's first name.");
                    if (!p.birthday.HasValue) msgWrap.addError("Missing Patient's date of birth.");
                    if (string.IsNullOrEmpty(p.patient_address1)) msgWrap.addError("Missing Patient's address line 1.");
                    if (string.IsNullOrEmpty(p.patient_city)) msgWrap.addError("Missing Patient's city.");
                    if (string.IsNullOrEmpty(p.patient_state)) msgWrap.addError("Missing Patient's state.");
                    if (string.IsNullOrEmpty(p.patient_zip)) msgWrap.addError("Missing Patient's zip code.");
                    if (p.patient_sex == ' ') msgWrap.addError("Missing Patient's gender.");

                    if (!msgWrap.errExists)
                    {
                        // The set ID is always 1 because one PID is built per message.
                        HL7FieldValue pid_SetID = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Seg ID", 1.ToString());
                        HL7FieldValue pid_InternalPatientID = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Internal Patient ID");
                        // The patient ID is read from saWrap.promptColl.patWInfo.acctid, not from
                        // patW.
                        pid_InternalPatientID.addFieldValue().setValues("Patient ID", this.saWrap.promptColl.patWInfo.acctid.ToString());//USE PATIENTS ACCTID
                        HL7FieldValue pid_InternalPatientIDSub1 = pid_InternalPatientID.subFieldValueColl.addFieldValue().setValues("Assigning Authority");
                        pid_InternalPatientIDSub1.addFieldValue().setValues("Namespace ID", businessName);//no change
                        pid_InternalPatientID.addFieldValue().setValues("Identifier Type Code", "MR");//no change
                        HL7FieldValue pid_PatientName = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Patient Name");
                        HL7FieldValue pid_PatientNameSub1 = pid_PatientName.subFieldValueColl.addFieldValue().setValues("Last");
                        pid_PatientNameSub1.addFieldValue().setValues("Surname", p.patient_last_name);//USE PATIENTS LAST NAME
                        pid_PatientName.addFieldValue().setValues("First", p.patient_first_name);//USE PATIENTS FIRST NAME
                        // Optional name parts are added only when present: the middle name when
                        // non-empty, and the name type code unless nameType is a space.
                        if (!string.IsNullOrEmpty(p.patient_middle_name)) pid_PatientName.addFieldValue().setValues("Middle", p.patient_middle_name);//USE PATIENTS MIDDLE NAME FIRST
                        if (!p.nameType.Equals(' ')) pid_PatientName.addFieldValue().setValues("Name Type Code", p.nameType.ToString());//USE PATIENTS NAME TYPE CODE FIRST
                        // The birth date uses the full yyyyMMddHHmmss pattern, so a birthday
                        // stored at midnight ends in 000000.
                        HL7FieldValue pid_DateOfBirth = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Date of Birth", p.birthday.Value.ToString("yyyyMMddHHmmss"));//USE PATIENTS DATE OF BIRTH
                        HL7FieldValue pid_Sex = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Sex", p.patient_sex.ToString());//USE PATIENTS GENDER
                        if (patW.raceSI != null)
                        {
                            HL7FieldValue pid_Race = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Race");
                            pid_Race.addFieldValue().setValues("Identifier", patW.raceSI.Code);
                            pid_Race.addFieldValue().setValues("Text", patW.raceSI.Text);
                            pid_Race.addFieldValue().setValues("Name of Coding System", "CDCREC");//no change
                        }
                        HL7FieldValue pid_PatientAddress = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Patient Address");
                        pid_PatientAddress.addFieldValue().setValues("Address Line 1", p.patient_address1);//USE PATIENTS ADDRESS 1
                        if (!string.IsNullOrEmpty(p.patient_address2)) pid_PatientAddress.addFieldValue().setValues("Address Line 2", p.patient_address2);//USE PATIENTS ADDRESS 2
                        pid_PatientAddress.addFieldValue().setValues("City", p.patient_city);//USE PATIENTS CITY
                        pid_PatientAddress.addFieldValue().setValues("State", p.patient_state);//USE PATIENTS STATE
                        pid_PatientAddress.addFieldValue().setValues("Zip", p.patient_zip);//USE PATIENTS ZIP
                        // Country defaults to "USA" when p.country is empty. The county-parish
                        // code is appended only when present.
                        string country = !string.IsNullOrEmpty(p.country) ? p.country : "USA";
                        pid_PatientAddress.addFieldValue().setValues("Country", country);//USE PATIENTS COUNTRY
                        if (!string.IsNullOrEmpty(p.countyParishCode) ) pid_PatientAddress.addFieldValue().setValues("County-Parish Code", p.countyParishCode);//USE PATIENTS COUNTY PARISH CODE
                        // The Home Phone field is added even when no sub-values follow, so it can
                        // appear empty. With phoneNumberType "NET" and an email, the email goes
                        // out with use code NET. With "NET" but no email, the type is cleared and
                        // the phone is used without a use code. Any other type ignores the email
                        // and uses the phone with that type. Example: type PRN with only an email
                        // fits neither case, so the field stays empty.
                        HL7FieldValue pid_HomePhoneNumber = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Home Phone Number");
                        bool areaCodeAndPhoneNumberExist = false;
                        bool emailAndEmailTypeExist = false;
                        string emailTypeStr = p.phoneNumberType;
                        string emailAddress = p.getEmailAddress();
                        string areaCode = p.getAreaCode();
                        string phoneNumber = p.getLocalPhoneNumber();
                        if ((!string.IsNullOrEmpty(emailAddress)) || (!string.IsNullOrEmpty(areaCode) && !string.IsNullOrEmpty(phoneNumber)))//if contact data exists
                        {                            
                            
                            if (!string.IsNullOrEmpty(emailTypeStr))
                            {
                                if (emailTypeStr.Equals("NET"))
                                {
                                    if (!string.IsNullOrEmpty(emailAddress)) emailAndEmailTypeExist = true;
                                    else emailTypeStr = null;
                                }
                            }
                            if (!emailAndEmailTypeExist) areaCodeAndPhoneNumberExist = !string.IsNullOrEmpty(areaCode) && !string.IsNullOrEmpty(phoneNumber);
                            if (emailAndEmailTypeExist || areaCodeAndPhoneNumberExist)
                            {
                                if (!string.IsNullOrEmpty(emailTypeStr)) pid_HomePhoneNumber.addFieldValue().setValues("Telecommunication Use Code", emailTypeStr);//USE PATIENTS EMAIL TYPE STR
                                // The equipment type is written whenever primaryCommDevice is set,
                                // for either the email or the phone choice.
                                if (!string.IsNullOrEmpty(p.primaryCommDevice)) pid_HomePhoneNumber.addFieldValue().setValues("Telecommunication Equipment Type", p.primaryCommDevice);//USE PATIENTS PRIMARY COMM DEVICE

                                if (emailAndEmailTypeExist) pid_HomePhoneNumber.addFieldValue().setValues("Email Address", emailAddress);//USE PATIENTS EMAIL ADDRESS
                                else if (areaCodeAndPhoneNumberExist)
                                {
                                    pid_HomePhoneNumber.addFieldValue().setValues("Area Code", areaCode);//USE PATIENTS AREA CODE
                                    pid_HomePhoneNumber.addFieldValue().setValues("Local Number", phoneNumber);//USE PATIENTS LOCAL PHONE NUMBER
                                }
                            }
                        }

                        if (patW.ethnicitySI != null)
                        {
                            HL7FieldValue pid_Ethnicity = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Ethnic Group");
                            pid_Ethnicity.addFieldValue().setValues("Identifier", patW.ethnicitySI.Code);
                            pid_Ethnicity.addFieldValue().setValues("Text", patW.ethnicitySI.Text);
                            pid_Ethnicity.addFieldValue().setValues("Name of Coding System", "CDCREC");//no change
                            // The death fields need deathIndicator true and a deathDateTime. The
                            // date uses yyyyMMddHHmm, to the minute, while the birth date carries
                            // seconds.
                            if (p.deathIndicator && p.deathDateTime.HasValue)
                            {
                                HL7FieldValue pid_PatientDeathIndicator = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Patient Death Indicator", "Y");//USE PATIENTS DEATH INDICATOR
                                HL7FieldValue pid_PatientDeathDateTime = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PID, "PID Patient Death Date and Time", p.deathDateTime.Value.ToString("yyyyMMddHHmm"));
                            }
                        }
                    }
                }
                // PV1 needs a usable appointment. Each failure below adds an error and returns
                // from the whole method, so DG1, TXA, OBX, QRD and QRF are not built for that
                // message.
                if ((ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.PV1), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null))
                {
                    if (!patW.apptListCont.NotNullOrEmpty())
                    {
                        msgWrap.addError("KhieMsgSystem.SubHl7MsgGen.generateHL72xMessage(): patient appointments missing");
                        return;
                    }
                    NORMETOObjectListContainer_Sub<Schedule> apptListContSub = patW.apptListCont.getSubForComparer(Schedule.CompareCustom1());
                    if (!apptListContSub.NotNullOrEmpty())
                    {
                        msgWrap.addError("KhieMsgSystem.SubHl7MsgGen.generateHL72xMessage(): patient appointments missing (2)");
                        return;
                    }
                    // Takes the last entry of the CompareCustom1 subset; which appointment that is
                    // depends on that comparer's ordering.
                    Schedule sch = apptListContSub.getItemAtIndex(apptListContSub.getCount() - 1);
                    if (sch == null)
                    {
                        msgWrap.addError("KhieMsgSystem.SubHl7MsgGen.generateHL72xMessage(): patient's last appointment missing");
                        return;
                    }
                    // A start time exists when signedinTime is set, or when both date and time are
                    // set; date or time alone is not enough.
                    if (!sch.signedinTime.HasValue && (!sch.date.HasValue || !sch.time.HasValue))
                    {
                        msgWrap.addError("KhieMsgSystem.SubHl7MsgGen.generateHL72xMessage(): patient's last appointment missing start date");
                        return;
                    }

                    //PV1 Patient Visit Segment
                    HL7FieldValue pv1_SetID = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Set ID", 1.ToString());
                    HL7FieldValue pv1_PatientClass = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Patient Class", "O");//no change
                    HL7FieldValue pv1_HospitalService = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Hospital Service", "MED");//no change
                    HL7FieldValue pv1_PatientType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Patient Type", "O");//no change                    
                    HL7FieldValue pv1_VisitNumber = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Visit Number");
                    pv1_VisitNumber.addFieldValue().setValues("ID Number", sch.schedid.ToString());
                    pv1_VisitNumber.addFieldValue().setValues("Identifier Type Code", "VN");
                    // The discharge disposition is replaced only when sch.dischargeDisposition
                    // matches a code in the discharge code list; an unknown code falls back to
                    // "01" without an error.
                    string dischargeDisp = "01";//home
                    if (!string.IsNullOrEmpty(sch.dischargeDisposition))
                    {
                        SelectableItem dischargeDispSI = ValneVo.SearchList_GetFirstMatching(new SelectableItem(sch.dischargeDisposition), SelectableItem.getDischargeDispositionCodeSortedList(), SelectableItem.CompareCode());
                        if (dischargeDispSI != null) dischargeDisp = dischargeDispSI.Code;
                    }
                    HL7FieldValue pv1_DischargeDisposition = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Discharge Disposition", dischargeDisp);
                    // The sign-in time takes precedence over the scheduled slot. The fallback
                    // takes year, month and day from date, and hour, minute and second from time,
                    // so any date part of time is dropped.
                    DateTime visitStartTime;
                    if (sch.signedinTime.HasValue) visitStartTime = sch.signedinTime.Value;
                    else visitStartTime = new DateTime(sch.date.Value.Year, sch.date.Value.Month, sch.date.Value.Day, sch.time.Value.Hour, sch.time.Value.Minute, sch.time.Value.Second);
                    // Discharge time is the start plus sch.duration minutes; for example, a start
                    // of 14:30:05 and a duration of 20 give 14:50:05. Replace removes every colon
                    // after formatting, including any colon the offset specifier produces.
                    HL7FieldValue pv1_AdmitDateTime = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Admit Date-Time", visitStartTime.ToString("yyyyMMddHHmmss.ffffzzzz").Replace(":", ""));
                    HL7FieldValue pv1_DischargeDateTime = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.PV1, "PV1 Discharge Date-Time", (visitStartTime.AddMinutes(sch.duration)).ToString("yyyyMMddHHmmss.ffffzzzz").Replace(":", ""));
                }
                // DG1 requires a non-empty diagnosis list. A problem is skipped unless it has a
                // code and its CodingSystem equals one of the two listed identifiers. setId
                // advances only for written diagnoses, so three problems with the middle one
                // skipped get set IDs 1 and 2. The coding system name written is always I10, and
                // the type defaults to W when diagnosisType is '\0'.
                if ((ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.DG1), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null) 
                    && patW != null && patW.mcDiagListCont.NotNullOrEmpty())
                {
                    //DG1 Diagnosis Segment              
                    int setId = 1;      
                    foreach (problemWrapper item in patW.mcDiagListCont.list)
                    {
                        if (item.Problem == null || item.Problem.code == null || string.IsNullOrEmpty(item.Problem.code.Code)) continue;
                        if (!string.Equals(item.Problem.code.CodingSystem, "2.16.840.1.113883.6.3") && !string.Equals(item.Problem.code.CodingSystem, "2.16.840.1.113883.6.90")) continue;//ICD9 - ICD10

                        HL7FieldValue dg1_SetID = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.DG1, setId, "DG1 Set ID", setId.ToString());
                        HL7FieldValue dg1_DiagnosisCode = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.DG1, setId, "DG1 Diagnosis Code");
                        dg1_DiagnosisCode.addFieldValue().setValues("Identifier", item.Problem.code.Code);//USE PMH CODE
                        dg1_DiagnosisCode.addFieldValue().setValues("Text", item.Problem.code.Text);//USE PMH TEXT
                        dg1_DiagnosisCode.addFieldValue().setValues("Name of Coding System", "I10");//no change
                        string diagTypeStr = "W";
                        if (!item.Problem.diagnosisType.Equals('\0')) diagTypeStr = item.Problem.diagnosisType.ToString();
                        HL7FieldValue dg1_DiagnosisType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.DG1, setId, "DG1 Diagnosis Type", diagTypeStr);//USE PMH DIAGNOSIS TYPE, IF NOTHING "W"

                        setId++;
                    }
                }
                // TXA uses fixed values, and its unique document number components are empty
                // strings. getHL72xSegments in this class adds no TXA, QRD or QRF entry.
                if ((ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.TXA), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null))
                {
                    //TXA Transcription Document Header
                    HL7FieldValue txa_SetID = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.TXA, "TXA Set ID", 1.ToString());
                    HL7FieldValue txa_DocumentType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.TXA, "TXA Document Type", "OTH");
                    HL7FieldValue txa_DocumentContentPresentation = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.TXA, "TXA Document Content Presentation", "multipart");
                    HL7FieldValue txa_OriginationDateTime = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.TXA, "TXA Origination Date-Time");
                    txa_OriginationDateTime.addFieldValue().setValues("Time", msgTimeStamp.ToString("yyyyMMddHHmmss"));
                    HL7FieldValue txa_UniqueDocumentNumber = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.TXA, "TXA Unique Document Number");
                    txa_UniqueDocumentNumber.addFieldValue().setValues("Entity Identifier", "");
                    txa_UniqueDocumentNumber.addFieldValue().setValues("Namespace ID", "");
                    txa_UniqueDocumentNumber.addFieldValue().setValues("Universal ID", "");
                    txa_UniqueDocumentNumber.addFieldValue().setValues("Universal ID Type", "");
                    HL7FieldValue txa_DocumentCompletionStatus = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.TXA, "TXA Document Completion Status", "DO");
                }
                // OBX is built only for ADT. getObservations returns null when msgWrap already
                // holds an error, such as a missing PID field, and then no OBX is written.
                if ((ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.OBX), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null))
                {
                    if (msgType.Equals(HL72xMessageType.ADT))
                    {
                        //OBX Observation/Result Segment
                        List<Observation> observationList = getObservations();
                        if (ValneVo.NotNullOrEmpty(observationList))
                        {
                            //CLEAN UP OBSERVATIONS WITHOUT APPROPRIATE INFO
                            int OBX_setId = 1;
                            // Each observation is validated and skipped with a warning when
                            // unusable. OBX_setId advances only for written ones, so skipped
                            // entries leave no gaps in the numbering.
                            for (int i = 0; i < observationList.Count; i++)
                            {
                                Observation obs = observationList[i];//get it this way to get i
                                bool obsOkToAdd = true;

                                // The identifier must exist and have both a code and a
                                // coding-system name; each missing piece adds its own warning.
                                if (obs.Identifier == null)
                                {
                                    msgWrap.addError("Observation(" + i + ") missing identifier.", HL7MessageWrapper.ErrorType.Warning);
                                    obsOkToAdd = false;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(obs.Identifier.Identifier))
                                    {
                                        msgWrap.addError("Observation(" + i + ") missing identifier's code.", HL7MessageWrapper.ErrorType.Warning);
                                        obsOkToAdd = false;
                                    }
                                    if (string.IsNullOrEmpty(obs.Identifier.NameOfCodingSystem))
                                    {
                                        msgWrap.addError("Observation(" + i + ") missing identifier's coding system name.", HL7MessageWrapper.ErrorType.Warning);
                                        obsOkToAdd = false;
                                    }
                                }
                                // For CWE and HD values, the code and coding-system name must be
                                // both present or both absent; one without the other gives a
                                // warning and a skip. The CWE alternate pair follows the same
                                // rule. A null Cwe or Hd passes.
                                if (obs.ValueType.Equals(Observation.Type.CWE))
                                {
                                    if (obs.ObservationValue.Cwe != null)
                                    {
                                        if (!string.IsNullOrEmpty(obs.ObservationValue.Cwe.Identifier) && string.IsNullOrEmpty(obs.ObservationValue.Cwe.NameOfCodingSystem))
                                        {
                                            obsOkToAdd = false;
                                            msgWrap.addError("Observation(" + i + ") missing value's coding system name.", HL7MessageWrapper.ErrorType.Warning);
                                        }
                                        else if (string.IsNullOrEmpty(obs.ObservationValue.Cwe.Identifier) && !string.IsNullOrEmpty(obs.ObservationValue.Cwe.NameOfCodingSystem))
                                        {
                                            msgWrap.addError("Observation(" + i + ") missing value's code.", HL7MessageWrapper.ErrorType.Warning);
                                            obsOkToAdd = false;
                                        }
                                        if (!string.IsNullOrEmpty(obs.ObservationValue.Cwe.AlternateIdentifier) && string.IsNullOrEmpty(obs.ObservationValue.Cwe.NameOfAlternateCodingSystem))
                                        {
                                            msgWrap.addError("Observation(" + i + ") missing value's alternate coding system name.", HL7MessageWrapper.ErrorType.Warning);
                                            obsOkToAdd = false;
                                        }
                                        else if (string.IsNullOrEmpty(obs.ObservationValue.Cwe.AlternateIdentifier) && !string.IsNullOrEmpty(obs.ObservationValue.Cwe.NameOfAlternateCodingSystem))
                                        {
                                            msgWrap.addError("Observation(" + i + ") missing value's alternate code.", HL7MessageWrapper.ErrorType.Warning);
                                            obsOkToAdd = false;
                                        }
                                    }
                                }
                                else if (obs.ValueType.Equals(Observation.Type.HD))
                                {
                                    if (obs.ObservationValue.Hd != null)
                                    {
                                        if (!string.IsNullOrEmpty(obs.ObservationValue.Hd.Identifier) && string.IsNullOrEmpty(obs.ObservationValue.Hd.NameOfCodingSystem))
                                        {
                                            obsOkToAdd = false;
                                            msgWrap.addError("Observation(" + i + ") missing value's coding system name.", HL7MessageWrapper.ErrorType.Warning);
                                        }
                                        else if (string.IsNullOrEmpty(obs.ObservationValue.Hd.Identifier) && !string.IsNullOrEmpty(obs.ObservationValue.Hd.NameOfCodingSystem))
                                        {
                                            msgWrap.addError("Observation(" + i + ") missing value's code.", HL7MessageWrapper.ErrorType.Warning);
                                            obsOkToAdd = false;
                                        }
                                    }
                                }
                                else if (obs.ValueType.Equals(Observation.Type.NM))
                                {
                                    // A numeric value needs a Units object, and a unit with a
                                    // coding-system name but no code is rejected. Because of this
                                    // check, Units is non-null where units are written below.
                                    if (obs.Units == null)
                                    {
                                        msgWrap.addError("Observation(" + i + ") missing units for its numeric value type.", HL7MessageWrapper.ErrorType.Warning);
                                        obsOkToAdd = false;
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(obs.Units.Identifier) && !string.IsNullOrEmpty(obs.Units.NameOfCodingSystem))
                                        {
                                            msgWrap.addError("Observation(" + i + ") missing unit's code.", HL7MessageWrapper.ErrorType.Warning);
                                            obsOkToAdd = false;
                                        }
                                    }
                                }

                                if (!obsOkToAdd) continue;

                                HL7FieldValue obx_SetID = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Set ID", OBX_setId.ToString());

                                //OBX Value Type
                                HL7FieldValue obx_ValueType = null;
                                // Value types other than CWE, NM, TS, TX and HD are written as CE,
                                // and such an observation gets no Observation Value field below.
                                if (obs.ValueType.Equals(Observation.Type.CWE)) obx_ValueType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Value Type", "CWE");
                                else if (obs.ValueType.Equals(Observation.Type.NM)) obx_ValueType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Value Type", "NM");
                                else if (obs.ValueType.Equals(Observation.Type.TS)) obx_ValueType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Value Type", "TS");
                                else if (obs.ValueType.Equals(Observation.Type.TX)) obx_ValueType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Value Type", "TX");
                                else if (obs.ValueType.Equals(Observation.Type.HD)) obx_ValueType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Value Type", "HD");
                                else obx_ValueType = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Value Type", "CE");

                                HL7FieldValue obx_ObservationIdentifier = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Observation Identifier");
                                obx_ObservationIdentifier.addFieldValue().setValues("Identifier", obs.Identifier.Identifier);
                                obx_ObservationIdentifier.addFieldValue().setValues("Text", obs.Identifier.Text);
                                // Coding-system names pass through
                                // HL7MessageCreator.convertNameOfCodingSystem before they are
                                // written, for identifiers and for CWE and HD values alike.
                                obx_ObservationIdentifier.addFieldValue().setValues("Name of Coding System", HL7MessageCreator.convertNameOfCodingSystem(obs.Identifier.NameOfCodingSystem));
                                HL7FieldValue obx_ObservationSubId = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Observation Sub-ID", obs.SubId.ToString());

                                HL7FieldValue obx_ObservationValue = null;
                                //OBX Observation Value
                                if (obs.ValueType.Equals(Observation.Type.CWE))
                                {
                                    // The value field is created with a field dictionary for its
                                    // data type. For CWE, code, text and system are written only
                                    // when both code and system exist, and the alternate trio
                                    // follows the same rule. Original Text is always added when
                                    // Cwe is non-null.
                                    obx_ObservationValue = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Observation Value", HL7FieldDictionary.obxValueDataTypeCweFieldDict);
                                    if (obs.ObservationValue.Cwe != null)
                                    {
                                        if (!string.IsNullOrEmpty(obs.ObservationValue.Cwe.Identifier) && !string.IsNullOrEmpty(obs.ObservationValue.Cwe.NameOfCodingSystem))
                                        {
                                            obx_ObservationValue.addFieldValue().setValues("Identifier", obs.ObservationValue.Cwe.Identifier);
                                            obx_ObservationValue.addFieldValue().setValues("Text", obs.ObservationValue.Cwe.Text);
                                            obx_ObservationValue.addFieldValue().setValues("Name of Coding System", HL7MessageCreator.convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfCodingSystem));
                                        }
                                        if (!string.IsNullOrEmpty(obs.ObservationValue.Cwe.AlternateIdentifier) && !string.IsNullOrEmpty(obs.ObservationValue.Cwe.NameOfAlternateCodingSystem))
                                        {
                                            obx_ObservationValue.addFieldValue().setValues("Alternate Identifier", obs.ObservationValue.Cwe.AlternateIdentifier);
                                            obx_ObservationValue.addFieldValue().setValues("Alternate Text", obs.ObservationValue.Cwe.AlternateText);
                                            obx_ObservationValue.addFieldValue().setValues("Name of Alternate Coding System", HL7MessageCreator.convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfAlternateCodingSystem));
                                        }
                                        obx_ObservationValue.addFieldValue().setValues("Original Text", obs.ObservationValue.Cwe.OriginalText);
                                    }
                                }
                                else if (obs.ValueType.Equals(Observation.Type.HD))
                                {
                                    obx_ObservationValue = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Observation Value", HL7FieldDictionary.obxValueDataTypeHdFieldDict);
                                    if (obs.ObservationValue.Hd != null)
                                    {
                                        if (!string.IsNullOrEmpty(obs.ObservationValue.Hd.Identifier) && !string.IsNullOrEmpty(obs.ObservationValue.Hd.NameOfCodingSystem))
                                        {
                                            // For HD values, the Identifier, Text and coding
                                            // system fill Namespace ID, Universal ID and Universal
                                            // ID Type.
                                            obx_ObservationValue.addFieldValue().setValues("Namespace ID", obs.ObservationValue.Hd.Identifier);
                                            obx_ObservationValue.addFieldValue().setValues("Universal ID", obs.ObservationValue.Hd.Text);
                                            obx_ObservationValue.addFieldValue().setValues("Universal ID Type", HL7MessageCreator.convertNameOfCodingSystem(obs.ObservationValue.Hd.NameOfCodingSystem));
                                        }
                                    }
                                }
                                else if (obs.ValueType.Equals(Observation.Type.NM))
                                {
                                    obx_ObservationValue = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Observation Value", HL7FieldDictionary.obxValueDataTypeNmFieldDict);
                                    // NumericValue is formatted with decimal.ToString(), which
                                    // follows the current culture's decimal separator; the age
                                    // from getObservations passes through here.
                                    if (obs.ObservationValue.Nm != null) obx_ObservationValue.addFieldValue().setValues("Numeric Value", obs.ObservationValue.Nm.NumericValue.ToString());
                                }
                                else if (obs.ValueType.Equals(Observation.Type.TS))
                                {
                                    obx_ObservationValue = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Observation Value", HL7FieldDictionary.obxValueDataTypeTsFieldDict);
                                    if (obs.ObservationValue.Ts != null)
                                    {
                                        // TS values keep only the date in yyyyMMdd form and drop
                                        // the time.
                                        obx_ObservationValue.addFieldValue().setValues("Time", obs.ObservationValue.Ts.dateValue.ToString("yyyyMMdd"));
                                    }
                                }
                                else if (obs.ValueType.Equals(Observation.Type.TX))
                                {
                                    obx_ObservationValue = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Observation Value", HL7FieldDictionary.obxValueDataTypeTxFieldDict);
                                    if (obs.ObservationValue.Tx != null) obx_ObservationValue.addFieldValue().setValues("Text Data", obs.ObservationValue.Tx.Narrative);
                                }

                                // Units identifier "UNK" writes only the identifier, with NULLFL
                                // as the system and no text; any other identifier writes text and
                                // UCUM.
                                if (obs.ValueType.Equals(Observation.Type.NM))
                                {
                                    HL7FieldValue obx_Units = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Units");
                                    bool hasUnitsUnknown = false;
                                    hasUnitsUnknown = obs.Units.Identifier.Equals("UNK");
                                    //set UNK units with no units
                                    obx_Units.addFieldValue().setValues("Identifier", obs.Units.Identifier);
                                    if (!hasUnitsUnknown)
                                    {
                                        obx_Units.addFieldValue().setValues("Text", obs.Units.Text);
                                        obx_Units.addFieldValue().setValues("Name of Coding System", "UCUM");
                                    }
                                    else obx_Units.addFieldValue().setValues("Name of Coding System", "NULLFL");
                                }
                                
                                //OBX Observation Result Status - F = FinalResult
                                HL7FieldValue obx_ObservationResultStatus = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Observation Result Status", obs.ResultStatus.ToString());

                                // The observation date is optional and date-only; getObservations
                                // never assigns DateTime.
                                if (obs.DateTime.HasValue)
                                {
                                    HL7FieldValue obx_DateTimeOfObservation = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.OBX, OBX_setId, "OBX Date-Time of the Observation", obs.DateTime.Value.ToString("yyyyMMdd"));
                                }
                                OBX_setId++;
                            }                            
                        }
                    }
                }
                // QRD looks for a user-defined Who Subject Filter already in fieldValueColl. When
                // it is missing, an error is added; when it is present, another Who Subject Filter
                // field with no values is added. The other QRD fields are fixed.
                if ((ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.QRD), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null))
                {
                    List<HL7FieldValue> whoSubjectFilterFieldValueList = null;
                    if (!fieldValueColl.searchForFieldValue(new string[] { "QRD Who Subject Filter" }, null, null, ref whoSubjectFilterFieldValueList)) msgWrap.addError("Missing user defined QRD->WhoSubjectFilter");
                    
                    //QRD
                    HL7FieldValue qrd_QueryDateTime = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD Query Date-Time");
                    qrd_QueryDateTime.addFieldValue().setValues("Time", msgTimeStamp.ToString("yyyyMMddHHmmss"));
                    HL7FieldValue qrd_QueryFormatCode = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD Query Format Code", "D");
                    HL7FieldValue qrd_QueryPriority = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD Query Priority", "I");
                    HL7FieldValue qrd_QueryId = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD Query ID", 1.ToString());
                    HL7FieldValue qrd_QuantityLimitedRequest = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD Quantity Limited Request");
                    qrd_QuantityLimitedRequest.addFieldValue().setValues("Quantity", "1");
                    qrd_QuantityLimitedRequest.addFieldValue().setValues("Units", "ZO");
                    if (ValneVo.NotNullOrEmpty(whoSubjectFilterFieldValueList))
                    {
                        HL7FieldValue qrd_WhoSubjectFilter = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD Who Subject Filter");
                    }
                    HL7FieldValue qrd_WhatSubjectFilter = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD What Subject Filter");
                    qrd_WhatSubjectFilter.addFieldValue().setValues("Identifier", "OTH");
                    HL7FieldValue qrd_WhatDepartmentDataCode = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD What Department Data Code");
                    qrd_WhatDepartmentDataCode.addFieldValue().setValues("Identifier", "48769-4");
                    qrd_WhatDepartmentDataCode.addFieldValue().setValues("Text", "Continuity of Care Document");
                    qrd_WhatDepartmentDataCode.addFieldValue().setValues("Name of Coding System", "LN");
                    qrd_WhatDepartmentDataCode.addFieldValue().setValues("Alternate Identifier", "CCD");
                    HL7FieldValue qrd_QueryResultsLevel = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRD, "QRD Query Results Level", "T");
                }
                // QRF checks for three user-defined fields and adds an error for each missing one.
                // Each one found is matched by a new field with an empty value. Where Subject
                // Filter is always added.
                if ((ValneVo.SearchList_GetFirstMatching(new HL7SegmentType(HL7SegmentType.SegmentType.QRF), segTypeSortedList, HL7SegmentType.CompareSegmentType()) != null))
                {
                    List<HL7FieldValue> whenDataStartFieldValueList = null,  whenDataEndFieldValueList = null,  otherSubFilterFieldValueList = null;
                    if (!fieldValueColl.searchForFieldValue(new string[] { "QRF When Data Start Date-Time" }, null, null, ref whenDataStartFieldValueList)) msgWrap.addError("Missing user defined QRF->WhenDataStart");
                    if (!fieldValueColl.searchForFieldValue(new string[] { "QRF When Data End Date-Time" }, null, null, ref whenDataEndFieldValueList)) msgWrap.addError("Missing user defined QRF->WhenDataEnd");
                    if (!fieldValueColl.searchForFieldValue(new string[] { "QRF Other QRY Subject Filter" }, null, null, ref otherSubFilterFieldValueList)) msgWrap.addError("Missing user defined QRF->OtherSubjectFilter");
                    //QRF
                    HL7FieldValue qrf_WhereSubjectFilter = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRF, "QRF Where Subject Filter", "KHIE");
                    if (ValneVo.NotNullOrEmpty(whenDataStartFieldValueList))
                    {
                        HL7FieldValue qrf_WhenDataStart = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRF, "QRF When Data Start Date-Time");
                        qrf_WhenDataStart.addFieldValue().setValues("Time", "");
                    }
                    if (ValneVo.NotNullOrEmpty(whenDataEndFieldValueList))
                    {
                        HL7FieldValue qrf_WhenDataEnd = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRF, "QRF When Data End Date-Time");
                        qrf_WhenDataEnd.addFieldValue().setValues("Time", "");
                    }
                    if (ValneVo.NotNullOrEmpty(otherSubFilterFieldValueList))
                    {
                        HL7FieldValue qrf_OtherQRYSubjectFilter = fieldValueColl.addFieldValue().setValues(HL7SegmentType.SegmentType.QRF, "QRF Other QRY Subject Filter", "");
                    }
                }
            }
            /// <summary>
            /// Builds three observations in order: facility type, age and chief complaint. It first
            /// checks the birthday and chief complaint, adding an error for each problem. It
            /// returns null whenever msgWrap holds any error, even one added before this call. Each
            /// identifier comes from a SelectableItem lookup, taking Code and CodingSystem, with
            /// the text from si.Data.
            /// </summary>
            protected List<Observation> getObservations()
            {
                if (!patW.pat.birthday.HasValue) msgWrap.addError("KhieMsgSystem.SubHl7MsgGen.getObservations(...): patient DOB missing");
                if (!ValneVo.NotNullOrEmpty(patW.chiefComplaintList)) msgWrap.addError("KhieMsgSystem.SubHl7MsgGen.getObservations(...): patient chief complaint missing");
                Record record = ValneVo.getValueAtIndex(patW.chiefComplaintList, ValneVo.getCount(patW.chiefComplaintList) - 1);                
                if (record == null || record.obj == null || !(record.obj is string) || string.IsNullOrEmpty((string)record.obj)) msgWrap.addError("KhieMsgSystem.SubHl7MsgGen.getObservations(...): patient chief complaint missing (2)");

                string chiefComplaintStr = (string)record.obj;
                chiefComplaintStr = BRIBERO.Utilities.cleanValue(chiefComplaintStr, true);//if cleaned the string is empty, no proper chief complaint text was in the string, error
                if (string.IsNullOrEmpty(chiefComplaintStr)) msgWrap.addError("KhieMsgSystem.SubHl7MsgGen.getObservations(...): patient chief complaint invalid");
                if (msgWrap.errExists) return null;

                List<Observation> observationList = null;
                Observation observation = null;
                SelectableItem si = null;
                string facilityTypeStr = null;
                // The facility type falls back to a fixed code when comp.hl7FacilityTypeCode is
                // empty. Either way, it is looked up in the facility type list, whose Code, Text
                // and CodingSystem fill the CWE value.
                if (string.IsNullOrEmpty(comp.hl7FacilityTypeCode))
                    facilityTypeStr = "261QM2500X";//https://www.hl7.org/fhir/v3/ServiceDeliveryLocationRoleType/vs.html#V3ServiceDeliveryLocationRoleType-_ServiceDeliveryLocationRoleType.ClinicalCategoryPhysicianPractices
                else facilityTypeStr = comp.hl7FacilityTypeCode;
                 
                //FACILITY TYPE                
                observation = new Observation();
                observation.ValueType = Observation.Type.CWE;
                si = ValneVo.SearchList_GetFirstMatching(new SelectableItem("SS003"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                observation.Identifier = new HL7DataType();
                observation.Identifier.Identifier = si.Code;
                observation.Identifier.Text = si.Data.ToString();
                observation.Identifier.NameOfCodingSystem = si.CodingSystem;
                
                si = ValneVo.SearchList_GetFirstMatching(new SelectableItem(facilityTypeStr), SelectableItem.getFacilityTypeCodeSortedList(), SelectableItem.CompareCode());
                observation.ObservationValue = new ObservationValue();
                observation.ObservationValue.Cwe = new HL7DataType();
                observation.ObservationValue.Cwe.Identifier = si.Code;
                observation.ObservationValue.Cwe.Text = si.Text;//Only the Text in obsIdentCodeSortedList is for HL7, obsCodeSortedList is for SS
                observation.ObservationValue.Cwe.NameOfCodingSystem = si.CodingSystem;
                
                // All three observations get result status 'F', which the OBX block writes as-is.
                observation.ResultStatus = 'F';
                ValneVo.Add(ref observationList, observation);

                //AGE
                observation = new Observation();
                observation.ValueType = Observation.Type.NM;
                observation.Identifier = new HL7DataType();
                si = ValneVo.SearchList_GetFirstMatching(new SelectableItem("21612-7"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                observation.Identifier.Identifier = si.Code;
                observation.Identifier.Text = si.Data.ToString();
                observation.Identifier.NameOfCodingSystem = si.CodingSystem;
                
                // Units come from the UCUM list entry with code "a". No coding-system name is set
                // on Units, which the NM check accepts because it rejects only a system without a
                // code. The identifier is not "UNK", so the generator writes its text and UCUM.
                si = ValneVo.SearchList_GetFirstMatching(new SelectableItem("a"), SelectableItem.getUcumListCodeSorted(), SelectableItem.CompareCode());
                observation.Units = new HL7DataType();
                observation.Units.Identifier = si.Code;
                observation.Units.Text = si.Data.ToString();
                observation.ResultStatus = 'F';
                // Age is measured against DateTime.Now, not the NORMETOClock.getNow value used for the
                // message timestamp.
                DateTime now = DateTime.Now;
                observation.ObservationValue = new ObservationValue();
                observation.ObservationValue.Nm = new HL7DataType();
                // The age is whatever DateTimeHelpers.GetDifferenceInYears returns between the
                // birthday and now, converted to decimal.
                observation.ObservationValue.Nm.NumericValue = (decimal)DateTimeHelpers.GetDifferenceInYears(patW.pat.birthday.Value, now);
                ValneVo.Add(ref observationList, observation);

                //CHIEF COMPLAINT
                observation = new Observation();
                observation.ValueType = Observation.Type.CWE;
                observation.Identifier = new HL7DataType();
                si = ValneVo.SearchList_GetFirstMatching(new SelectableItem("8661-1"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                observation.Identifier.Identifier = si.Code;
                observation.Identifier.Text = si.Data.ToString();
                observation.Identifier.NameOfCodingSystem = si.CodingSystem;
                
                observation.ResultStatus = 'F';
                // Only OriginalText is set on this value. The CWE check lets it through because
                // code and system are both empty, so only Original Text is written for the chief
                // complaint.
                observation.ObservationValue = new ObservationValue();
                observation.ObservationValue.Cwe = new HL7DataType();
                observation.ObservationValue.Cwe.OriginalText = chiefComplaintStr;
                ValneVo.Add(ref observationList, observation);
                return observationList;
            }

            /// <summary>
            /// msgTypeStr is set to null first, so every early exit, and any message type other
            /// than ADT, leaves it null.
            /// </summary>
            protected sealed override void getMsgTypeStr(out string msgTypeStr)
            {
                msgTypeStr = null;
                if ((saWrap == null || !ValneVo.NotNullOrEmpty(saWrap.saList))) return; HL7ServiceAction sa = saWrap.saList[0];
                
                if (msgType.Equals(HL72xMessageType.ADT))
                {
                    // This is the same ralnedorActionType mapping as the trigger-event choice in
                    // generateHL72xMessage: missing or 2 gives "ADT^A08", and 1 gives "ADT^A04".
                    // Anything else leaves msgTypeStr null.
                    if (saWrap.saList == null || !sa.ralnedorActionType.HasValue || sa.ralnedorActionType.Value.Equals(2))
                    {
                        msgTypeStr = "ADT^A08";
                    }
                    else if (sa.ralnedorActionType.Value.Equals(1))
                    {
                        msgTypeStr = "ADT^A04";
                    }
                }
            }

            /// <summary>
            /// Rebuilds segTypeList from scratch on each call. For ADT it lists six segment types,
            /// each with a lowercase key; for any other message type the list stays empty.
            /// </summary>
            protected sealed override void getHL72xSegments()
            {
                
                segTypeList = new List<HL7SegmentType>();
                if (msgType.Equals(HL72xMessageType.ADT))
                {
                    //===ADT MSH EVN PID PV1 
                    //DG1 
                    //OBX
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.MSH, "msh"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.EVN, "evn"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.PID, "pid"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.PV1, "pv1"));
                    
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.DG1, "dg1"));
                    segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.OBX, "obx"));
                }
            }
        }
    }
}
