using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace HL7_Messages
{
    /// <summary>
    /// Summary description for MessageCreator.
    /// </summary>
    public class MessageCreator
    {
        /// <summary>
        /// Selects the message family. ADT builds MSH_PHIN, EVN, PID_PHIN, PV1, PV2, OBX and DG1.
        /// VXU builds MSH, PID, PD1, NK1, and then ORC, RXA, RXR and OBX for each immunization.
        /// </summary>
        public enum MessageType
        {
            ADT,
            VXU
        };

        /// <summary>
        /// Takes the message arguments and begins processing the message, constructing each message segment along the way and appending them all to the final output
        /// </summary>
        /// <param name="msgType"></param>
        /// <param name="messageDateTime"></param>
        /// <returns></returns>
        public static Wrapper createMessage(DateTime messageDateTime, string subMessageType, string receivingFacilityName,string acceptAckType, string appAckType, 
                                            int acctid, MessageType msgType)
        {
            Wrapper wrap = new Wrapper();

            // NORMETOAdmin admin used to access static methods and variables.
            // Every method should begin with retrieving the admin variable.
            NORMETOAdmin admin = NORMETOAdmin.admin;

            // Setup the static hashtables in the Field Dict and Segment Dict classes if they haven't been already

            if (FieldDictionary.fieldDict == null)
                FieldDictionary.SetupFieldDictionary();

            // The dictionaries are static and are filled on first use only; later calls in the
            // same process reuse them.
            if (SegmentDictionary.sDict == null)
                SegmentDictionary.SetupSegmentDictionary();

            // Retrieves the company information in order to send to the following create methods
            Company comp = admin.getComp();

            // Retrieves a combination of two objects that contains all essential patient info
            PatientWithInfo patW = new PatientWithInfo(acctid, false);

            // Checks for errors
            if (patW.pat == null)
            {
                // Nothing else is built when the patient cannot be loaded; the wrapper carries
                // only this error.
                wrap.addError("Could not retrieve the current patient.");
                return wrap;
            }

            // Only ADT needs an appointment, because PV1 and PV2 are built from it. VXU can go out
            // without one; its PID then carries no death fields, which depend on the last
            // appointment.
            if (patW.lastAppt == null && msgType.Equals(MessageType.ADT))
            {
                wrap.addError("A patient must have a previous appointment.");
                return wrap;
            }

            if (msgType.Equals(MessageType.ADT))
            {
                // Each segment builder records its error and returns, and building carries on with
                // the next segment. One call can therefore report several missing items at once.
                wrap = createAdtMessage(wrap, subMessageType, messageDateTime, receivingFacilityName, acceptAckType, appAckType,
                                                patW, comp, admin);
            } else if (msgType.Equals(MessageType.VXU))
            {
                wrap = createVxuMessage(wrap, messageDateTime, receivingFacilityName, acceptAckType, appAckType,
                                                patW, comp, admin);
            }

            // if there are any errors, return the wrapper
            return wrap;
        }

        /// <summary>
        /// This is the specific VXU create message for CCHIT 2014
        /// </summary>
        /// <param name="patW">The PatientWithInfo compoiste object</param>
        /// <param name="comp">The Company containing office info</param>
        /// <param name="admin">The NORMETOAdmin containing frequently used methods/variables</param>
        /// <returns>A wrapper containing the VXU message and any errors if found</returns>
        private static Wrapper createVxuMessage(Wrapper wrap, DateTime messageDateTime, string receivingFacilityName, string acceptAckType, 
                                                string appAckType, PatientWithInfo patW, Company comp, NORMETOAdmin admin)
        {
            // event type
            string subMessageType = "V04";

            // message structure
            string parentMessageType = "VXU_V04";

            // Object which holds each HL7 segment and then combines them all into one string
            VXU_Message vMessage = new VXU_Message();

            // Create the MSH segment
            wrap = createMSH(wrap, MessageType.VXU, "VXU", subMessageType, parentMessageType, receivingFacilityName, 
                             acceptAckType, appAckType, comp, admin);

            // Create the PID segment using non-PHIN fields (can only send VXU to private productor per CCHIT guidelines)
            wrap = createPID(wrap, patW);

            // Create the PD1 Segment
            wrap = createPD1(wrap, patW.pat);

            // Create the next of kin segments (NK1)
            for (int i = 0; i < patW.nextOfKinList.Length; i++)
            {
                // NK1 Set IDs run 1, 2, 3 in array order. An empty nextOfKinList gives no NK1 and
                // no error.
                wrap = createNK1(wrap, i + 1, patW.nextOfKinList[i]);
            }

            // Sorts immzList according to OrderingProvider (those without orderingProviders are sorted to the front)
            // so that all immmunizations from the same ordering provider are together.
            Immunization.bubble_sort(patW.immzList);

            // Create the Immunization Clinical Information Segments
            // This loops through each patient immunization and then parses through that immunization completely.
            // At the end of each loop, it adds the appropriate segments to the segment list.
            for (int readyCount = 0; readyCount < patW.immzList.Count; readyCount++)
            {
                // only use immunizations that contain no errors
                if (!patW.immzList[readyCount].ContainsErrors)
                {
                    // Create the ORC Segment
                    wrap = createORC(wrap, patW.immzList[readyCount], comp);

                    // Create the RXA Segment
                    wrap = createRXA(wrap, patW.immzList[readyCount], comp);

                    // Create the RXR Segment
                    wrap = createRXR(wrap, patW.immzList[readyCount]);
                }
                
                // if current immunization is missing data or has an incorrect observation, then show warning messages
                if (!String.IsNullOrEmpty(patW.immzList[readyCount].CompletionStatus) && patW.immzList[readyCount].NotesCode != null)
                {
                    // if immunization has a completion/partially administered status and is new (no evidence from other state registry)
                    if (patW.immzList[readyCount].CompletionStatus.Equals("CP") || patW.immzList[readyCount].CompletionStatus.Equals("PA"))
                    {
                        // This is the same notes code for which createRXA makes the lot number and
                        // manufacturer mandatory.
                        if (patW.immzList[readyCount].NotesCode.Code.Equals("00"))
                        {
                            // check for VFC observation
                            bool vfcObsExists = false;

                            foreach (Observation obs in patW.immzList[readyCount].RelatedObs)
                            {
                                if (obs.Identifier != null && obs.Identifier.Identifier.Equals("64994-7"))
                                {
                                    vfcObsExists = true;
                                }
                            }

                            // if the objservation link for VFC doesn't exist, warn user.
                            if (!vfcObsExists)
                            {
                                // The box is modal, so building pauses until the user closes it.
                                // The continue that follows goes to the next immunization before
                                // the OBX loop below, so this immunization gets no OBX segments.
                                MessageBox.Show("If an Immunization's status is \"complete\" or \"partially administered\", while the notes code is for a \"new immunization\"," + 
                                    "then you need to include an Observation with the primary being for \"Vaccine funding program eligibility category (LOINC code 64994-7).\"" + Environment.NewLine +
                                    "Therefore, this Immunization will not be apart of the message.");

                                // skip this immunization
                                continue;
                            }
                        }
                    }
                }
                    
                // creates appropriate observations beneath the immunization
                if (patW.immzList[readyCount].RelatedObs != null)
                {
                    // OBX Set IDs restart at 1 for every immunization, so each group of
                    // observations under an RXA is numbered on its own. The counter moves on only
                    // while wrap.errExists is false, and errExists reflects every error added to
                    // the wrapper so far, not only one raised by this observation.
                    int obsCount = 1;

                    // Only observations attached to this immunization are sent here; the
                    // patient-level obsList is used by ADT only.
                    foreach (Observation obs in patW.immzList[readyCount].RelatedObs)
                    {

                        wrap = createOBX(wrap, obsCount, MessageType.VXU, obs);

                        if (!wrap.errExists)
                            obsCount++;
                    }

                }
            }

            // Once all segments are in the segList, then append them to the message stringbuilder
            foreach (Segment seg in wrap.segList)
            {
                // Segments enter the message in the order they were added to wrap.segList. The
                // order of the create calls above is therefore the order of segments in the
                // message. A builder that failed added an error instead of a segment, so that
                // segment is simply absent.
                vMessage.addSegment(seg);
            }

            // once all segments are appended to the string, then set the wrapper's message with the message
            wrap.msg.Append(vMessage.messageBuilder());

            // if there are any errors, return the wrapper
            return wrap;
        }

        /// <summary>
        /// This is the specific CCHIT create message for ADT messages.
        /// </summary>
        /// <param name="patW">The PatientWithInfo compoiste object</param>
        /// <param name="comp">The Company containing office info</param>
        /// <param name="admin">The NORMETOAdmin containing frequently used methods/variables</param>
        /// <returns>A wrapper containing the ADT message and any errors if found</returns>
        private static Wrapper createAdtMessage(Wrapper wrap, string messageType, DateTime messageDateTime,
                                             string receivingFacilityName, string acceptAckType, string appAckType, 
                                             PatientWithInfo patW, Company comp, NORMETOAdmin admin)
        {
            // use "A08" (message update) as default
            string subMessageType = "A08";
            // Every trigger event except discharge uses the ADT_A01 structure. "admit" gives
            // A01/ADT_A01, "discharge" gives A03/ADT_A03, and "register" gives A04/ADT_A01.
            // "update", or any other text, gives A08/ADT_A01. The comparisons are case-sensitive,
            // so "Admit" is sent as A08. A null messageType throws on the first Equals.
            string parentMessageType = "ADT_A01";

            // messagetype is passed in from the user
            if (messageType.Equals("admit"))
            {
                subMessageType = "A01";
            } else if (messageType.Equals("discharge"))
            {
                subMessageType = "A03";
                parentMessageType = "ADT_A03";
            } else if (messageType.Equals("register")) // not used atm
            {
                subMessageType = "A04";
            } else if (messageType.Equals("update"))
            {
                subMessageType = "A08";
            }

            // Object which holds each HL7 segment and then combines them all into one big string
            ADT_Message adtMessage = new ADT_Message();

            // Create the MSH segment
            wrap = createMSH_PHIN(wrap, MessageType.ADT, "ADT", subMessageType, parentMessageType, receivingFacilityName, acceptAckType, 
                             appAckType, comp, admin);

            // Create the EVN segment
            wrap = createEVN_PHIN(wrap, comp);

            // Create the PID segment
            wrap = createPID_PHIN(wrap, patW);

            // Create the PV1 segment
            wrap = createPV1_PHIN(wrap, patW.lastAppt, comp);

            // Create the PV2 segment
            wrap = createPV2_PHIN(wrap, patW.lastAppt);

            // Create DG1 and OBX segments only if discharge message
            if (messageType.Equals("discharge"))
            {
                // Discharge messages list diagnoses before observations; every other event lists
                // observations first.
                wrap = createDG1Segments(wrap, patW.diagList);
                wrap = createOBXSegments(wrap, MessageType.ADT, patW.obsList);
            }
            else // create OBX segments before DG1 segments
            {
                wrap = createOBXSegments(wrap, MessageType.ADT, patW.obsList);
                wrap = createDG1Segments(wrap, patW.diagList);
            }

            // Once all segments are created, all of the segments are passed across to 
            // the string builder so that they are all compiled in one single string.
            foreach (Segment seg in wrap.segList)
            {
                adtMessage.addSegment(seg);
            }

            // once all segments are appended to the string, then set the wrapper's message with the message
            wrap.msg.Append(adtMessage.messageBuilder());

            // if there are any errors, return the wrapper
            return wrap;
        }

        /// <summary>
        /// Creates all of the DG1 Segments for each diagnosis passed in.
        /// </summary>
        /// <param name="wrap">The wrapper from the createMSH method which contains the segments built thus far</param>
        /// <param name="diagList">The List of all patient diagnoses</param>
        /// <returns>A Wrapper containing a list of segments as well as containing any error messages built thus far</returns>
        private static Wrapper createDG1Segments(Wrapper wrap, List<problemWrapper> diagList)
        {
            int segCount = 1; // set segment # (DG1s start with 1)

            // cycle through diagnoses
            foreach (object diagObj in diagList)
            {
                // skip over if diag is not instance of problemWrapper object
                if (!(diagObj is problemWrapper))
                    continue;
                else // diag is a problemWrapper object
                {
                    problemWrapper diag = (problemWrapper)diagObj;

                    wrap = createDG1_PHIN(wrap, segCount, diag.Problem);

                    // The number advances for every diagnosis handed to createDG1_PHIN, including
                    // one it rejects for a missing type. Three diagnoses with the second rejected
                    // are sent as DG1 1 and DG1 3.
                    segCount++;
                }
            }

            return wrap;
        }
        

        /// <summary>
        /// Creates all of the OBX Segments for each observation passed in.
        /// </summary>
        /// <param name="wrap">The wrapper from the createMSH method which contains the segments built thus far</param>
        /// <param name="msgType">ADT or VXU</param>
        /// <param name="obsList">The List of all patient observations</param>
        /// <returns>A Wrapper containing a list of segments as well as containing any error messages built thus far</returns>
        private static Wrapper createOBXSegments(Wrapper wrap, MessageType msgType, List<Observation> obsList)
        {
            // Create an error if patient has no observations while creating an ADT message.
            if (obsList.Count == 0)
            {
                // An empty list produces this error and no OBX at all; a null list throws on
                // Count.
                wrap.addError("You must include at least one Observation with the current patient.");

                return wrap;
            }

            // Using PHIN notation, create OBX segment with custom function - createOBX_PHIN
            for (int obsCount = 1; obsCount <= obsList.Count; obsCount++)
            {
                // Set IDs follow list position, from 1 to Count, so three observations give 1, 2,
                // 3. A rejected observation still uses up its number.
                wrap = createOBX_PHIN(wrap, obsCount, MessageType.ADT, obsList[obsCount - 1]);
            }

            return wrap;
        }


        /*
         * 
         * START CREATE SEGMENT METHODS
         * 
         * */

        private static Wrapper createMSH(Wrapper wrap, MessageType msgType, string messageType, string subMessageType, string parentMessageType, 
                                        string receivingFacilityName, string acceptAckType, string appAckType, Company comp, NORMETOAdmin admin)
        {
            
            // Name of the segment to be passed into Segment's field dictionary
            Segment msh_seg = new Segment("msh");

            // Caret Delimiters
            msh_seg.addField("msh", "MSH Encoding Characters", null, null, "^~\\&");

            // Application sending the HL7 (Sending Application)
            msh_seg.addField("msh", "MSH Sending Application", "Namespace ID", null, "GarteLix");

            // Name of the clinical site where the patient was encountered (required only for PHIN formatted messages)
            msh_seg.addField("msh", "MSH Sending Facility", "Namespace ID", null, comp.name);

            // Only ADT requires the office NPI here. On failure the method returns before
            // addSegment, so the message then has no MSH at all.
            if (msgType.Equals(MessageType.ADT)) {
                // NPI is required when sending to PHIN
                if (!String.IsNullOrEmpty(comp.npi))
                {
                    msh_seg.addField("msh", "MSH Sending Facility", "Universal ID", null, comp.npi);

                    msh_seg.addField("msh", "MSH Sending Facility", "Universal ID Type", null, "NPI");
                } 
                else // if NPI doesn't exist, then stop and send me back the wrapper.
                {
                    wrap.addError("The office NPI number has not been recorded.");

                    return wrap;
                }
            }

            // Application receiving the HL7
            msh_seg.addField("msh", "MSH Receiving Facility", "Namespace ID", null, receivingFacilityName);

            // Date/Time order was sent
            msh_seg.addField("msh", "MSH Date-Time of Message", null, null, DateTime.Now.ToString("yyyyMMddHHmm"));

            // ADT (or VXU, etc...)
            msh_seg.addField("msh", "MSH Message Type", "Message Code", null, messageType);

            // A04 (or V04, A08, A01, etc...)
            msh_seg.addField("msh", "MSH Message Type", "Trigger Event", null, subMessageType);

            // (ADT_A01 or VXU_V04)
            msh_seg.addField("msh", "MSH Message Type", "Message Structure", null, parentMessageType);

            // Unique message ID (NPI_ADT_version_number or NPI_HL7261_version_number)
            string msgID = comp.npi + "_HL7251_" + admin.updateMessageCountHL7();
            // The control ID is the NPI, then the literal _HL7251_, then the counter from
            // updateMessageCountHL7. NPI 1234567890 with count 57 gives 1234567890_HL7251_57. For
            // VXU the NPI is not checked, and a null NPI adds nothing to the concatenation, so the
            // ID then starts with _HL7251_.
            msh_seg.addField("msh", "MSH Message Control ID", null, null, msgID);

            // P = "Production" processing
            msh_seg.addField("msh", "MSH Processing ID", null, null, "P");

            // Version number of HL7
            msh_seg.addField("msh", "MSH Version ID", null, null, "2.5.1");

            // Never = Never
            msh_seg.addField("msh", "MSH Accept Acknowledgement Type", null, null, acceptAckType);

            // Never or ER = Error
            msh_seg.addField("msh", "MSH Application Acknowledgement Type", null, null, appAckType);

            // Identifies the message profile (doesn't need to be unique across a segment)
            msh_seg.addField("msh", "MSH Message Profile Identifier", "Entity Identifier", null, "PH_SS-NoAck");
            // The profile identifier components are the same fixed values for every message this
            // builder produces.
            msh_seg.addField("msh", "MSH Message Profile Identifier", "Namespace ID", null, "SS Sender");
            msh_seg.addField("msh", "MSH Message Profile Identifier", "Universal ID", null, "2.16.840.1.114222.4.10.3");
            msh_seg.addField("msh", "MSH Message Profile Identifier", "Universal ID Type", null, "ISO");

            wrap.addSegment(msh_seg);

            return wrap;
        }

        /// <summary>
        /// ADT header. It has the same layout as createMSH but uses the msh_phin field names, and
        /// it requires the NPI for both the sending facility and the control ID. A missing NPI
        /// drops the whole MSH.
        /// </summary>
        private static Wrapper createMSH_PHIN(Wrapper wrap, MessageType msgType, string messageType, string subMessageType, string parentMessageType,
                                        string receivingFacilityName, string acceptAckType, string appAckType, Company comp, NORMETOAdmin admin)
        {

            // Name of the segment to be passed into Segment's field dictionary
            Segment msh_seg = new Segment("msh_phin");

            // Caret Delimiters
            msh_seg.addField("msh_phin", "MSH_PHIN Encoding Characters", null, null, "^~\\&");

            // Application sending the HL7 (Sending Application)
            msh_seg.addField("msh_phin", "MSH_PHIN Sending Application", "Namespace ID", null, "GarteLix");

            // Name of the clinical site where the patient was encountered (required only for PHIN formatted messages)
            msh_seg.addField("msh_phin", "MSH_PHIN Sending Facility", "Namespace ID", null, comp.name);

            if (msgType.Equals(MessageType.ADT))
            {
                // NPI is required when sending to PHIN
                if (!String.IsNullOrEmpty(comp.npi))
                {
                    msh_seg.addField("msh_phin", "MSH_PHIN Sending Facility", "Universal ID", null, comp.npi);

                    msh_seg.addField("msh_phin", "MSH_PHIN Sending Facility", "Universal ID Type", null, "NPI");
                }
                else // if NPI doesn't exist, then stop and send me back the wrapper.
                {
                    wrap.addError("The office NPI number has not been recorded.");

                    return wrap;
                }
            }

            // Application receiving the HL7
            msh_seg.addField("msh_phin", "MSH_PHIN Receiving Facility", "Namespace ID", null, receivingFacilityName);

            // Date/Time order was sent
            msh_seg.addField("msh_phin", "MSH_PHIN Date-Time of Message", null, null, DateTime.Now.ToString("yyyyMMddHHmm"));

            // ADT (or VXU, etc...)
            msh_seg.addField("msh_phin", "MSH_PHIN Message Type", "Message Code", null, messageType);

            // A04 (or V04, A08, A01, etc...)
            msh_seg.addField("msh_phin", "MSH_PHIN Message Type", "Trigger Event", null, subMessageType);

            // (ADT_A01 or VXU_V04)
            msh_seg.addField("msh_phin", "MSH_PHIN Message Type", "Message Structure", null, parentMessageType);

            // Unique message ID (NPI_ADT_version_number or NPI_HL7261_version_number)
            if (!String.IsNullOrEmpty(comp.npi))
            {
                // The message counter is requested only after the NPI is known to exist.
                string msgID = comp.npi + "_HL7251_" + admin.updateMessageCountHL7();
                msh_seg.addField("msh_phin", "MSH_PHIN Message Control ID", null, null, msgID);
            }
            else // if NPI doesn't exist, then stop and send me back the wrapper.
            {
                wrap.addError("The office NPI number has not been recorded.");

                return wrap;
            }
            

            // P = "Production" processing
            msh_seg.addField("msh_phin", "MSH_PHIN Processing ID", null, null, "P");

            // Version number of HL7
            msh_seg.addField("msh_phin", "MSH_PHIN Version ID", null, null, "2.5.1");

            // Identifies the message profile (doesn't need to be unique across a segment)
            msh_seg.addField("msh_phin", "MSH_PHIN Message Profile Identifier", "Entity Identifier", null, "PH_SS-NoAck");
            msh_seg.addField("msh_phin", "MSH_PHIN Message Profile Identifier", "Namespace ID", null, "SS Sender");
            msh_seg.addField("msh_phin", "MSH_PHIN Message Profile Identifier", "Universal ID", null, "2.16.840.1.114222.4.10.3");
            msh_seg.addField("msh_phin", "MSH_PHIN Message Profile Identifier", "Universal ID Type", null, "ISO");

            wrap.addSegment(msh_seg);

            return wrap;
        }

        /// <summary>
        /// The event time is taken from the clock when the segment is built, to the second. The
        /// name is checked before the NPI, so only the first missing one is reported. Either
        /// failure leaves out the whole EVN.
        /// </summary>
        private static Wrapper createEVN(Wrapper wrap, Company comp)
        {
            Segment evn_seg = new Segment("evn");

            // timestamp of the observations made from the patient exam
            evn_seg.addField("evn", "EVN Date-Time of Event", null, null, DateTime.Now.ToString("yyyyMMddHHmmss"));

            if (String.IsNullOrEmpty(comp.name))
            {
                wrap.addError("The name of this office has not been recorded.");

                return wrap;
            }

            if (String.IsNullOrEmpty(comp.npi))
            {
                wrap.addError("The office NPI number has not been recorded.");

                return wrap;
            }

            evn_seg.addField("evn", "EVN Event Facility", "Namespace ID", null, comp.name);

            // NPI is required when sending to PHIN
            evn_seg.addField("evn", "EVN Event Facility", "Universal ID", null, comp.npi);

            evn_seg.addField("evn", "EVN Event Facility", "Universal ID Type", null, "NPI");

            wrap.addSegment(evn_seg);

            return wrap;
        }

        /// <summary>
        /// ADT event segment. It applies the same name-then-NPI checks as createEVN, and either
        /// failure leaves out the whole segment.
        /// </summary>
        private static Wrapper createEVN_PHIN(Wrapper wrap, Company comp)
        {
            Segment evn_seg = new Segment("evn_phin");

            // timestamp of the observations made from the patient exam
            evn_seg.addField("evn_phin", "EVN_PHIN Date-Time of Event", null, null, DateTime.Now.ToString("yyyyMMddHHmmss"));

            if (String.IsNullOrEmpty(comp.name))
            {
                wrap.addError("The name of this office has not been recorded.");

                return wrap;
            }

            if (String.IsNullOrEmpty(comp.npi))
            {
                wrap.addError("The office NPI number has not been recorded.");

                return wrap;
            }

            evn_seg.addField("evn", "EVN Event Facility", "Namespace ID", null, comp.name);

            // NPI is required when sending to PHIN
            evn_seg.addField("evn", "EVN Event Facility", "Universal ID", null, comp.npi);

            evn_seg.addField("evn", "EVN Event Facility", "Universal ID Type", null, "NPI");

            wrap.addSegment(evn_seg);

            return wrap;
        }

        /// <summary>
        /// VXU patient segment. SSN and date of birth are required. A missing one adds an error and
        /// returns before addSegment, so the message has no PID, and the fields already written are
        /// discarded with it.
        /// </summary>
        private static Wrapper createPID(Wrapper wrap, PatientWithInfo patW)
        {
            Segment pid_seg = new Segment("pid");

            // PID sequence number = 1
            pid_seg.addField("pid", "PID Seg ID", null, null, "1");

            // SSN is now a required field in the patient window. patient will not be listed if is missing.
            if (!patW.pat.ssn.Equals("-  -"))
            {
                // An SSN equal to the literal "-  -" counts as not recorded.
                pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Patient ID", null, patW.pat.ssn);

                pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Assigning Authority", "Entity Identifier", "SSN");

                pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Identifier Type Code", null, "MR");

            } else
            {
                wrap.addError("The current patient is missing a recorded social security number.");

                return wrap;
            }

            // Internal Patient ID.  Match with your ordering charge file
            if (patW.pat.identList != null && patW.pat.identList.Count > 0)
            {
                // Each further identifier goes in its own repetition, numbered from 1 in list
                // order.
                int idCount = 1;

                foreach (Identification ident in patW.pat.identList)
                {
                    pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Patient ID", null, ident.IdNumber, idCount);

                    // not required
                    if (ident.AssigningAuthority != null)
                        pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Assigning Authority", "Entity Identifier", ident.AssigningAuthority.NamespaceId, idCount);

                    pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Identifier Type Code", null, ident.IdTypeCode, idCount);

                    idCount++;
                }
            }

            // Recorded patient's name
            // Last name
            pid_seg.addField("pid", "PID Patient Name", "Last", "Surname", patW.pat.patient_last_name.ToString());

            // First name
            pid_seg.addField("pid", "PID Patient Name", "First", null, patW.pat.patient_first_name.ToString());

            // Middle Name
            if (!String.IsNullOrEmpty(patW.pat.givenNamesOther))
                pid_seg.addField("pid", "PID Patient Name", "Middle", null, patW.pat.givenNamesOther);

            // Name prefix (if they have one)
            pid_seg.addField("pid", "PID Patient Name", "Prefix", null, patW.pat.patient_title.ToString());

            // Name suffix (if they have one)
            pid_seg.addField("pid", "PID Patient Name", "Suffix", null, patW.pat.patient_suffix.ToString());

            // Name Type Code
            pid_seg.addField("pid", "PID Patient Name", "Name Type Code", null, patW.pat.nameType.ToString());

            // Mother's maiden name
            pid_seg.addField("pid", "PID Mother's Maiden Name", "Last", "Surname", patW.pat.mothersMaidenName);

            pid_seg.addField("pid", "PID Mother's Maiden Name", "First", null, patW.pat.mothersFirstName);

            // Date of birth
            if (patW.pat.birthday != null)
            {
                pid_seg.addField("pid", "PID Date of Birth", null, null, (patW.pat.birthday != null) ? patW.pat.birthday.Value.ToString("yyyyMMdd") : "");
            } else // required
            {
                wrap.addError("The current patient is missing a recorded date of birth.");

                return wrap;
            }

            // Sex
            pid_seg.addField("pid", "PID Sex", null, null, patW.pat.patient_sex.ToString());

            // address
            if (!String.IsNullOrEmpty(patW.pat.addressType))
            {
                pid_seg.addField("pid", "PID Patient Address", "Address Line 1", null, patW.pat.patient_address1.ToString());

                pid_seg.addField("pid", "PID Patient Address", "Address Line 2", null, patW.pat.patient_address2.ToString());

                pid_seg.addField("pid", "PID Patient Address", "City", null, patW.pat.patient_city.ToString());

                // The state is sent as its FIPS numeric code from Utilities, not as the stored
                // abbreviation.
                pid_seg.addField("pid", "PID Patient Address", "State", null, Utilities.getFIPSNumericFromStateCode(patW.pat.patient_state));

                pid_seg.addField("pid", "PID Patient Address", "Zip", null, patW.pat.patient_zip.ToString());

                pid_seg.addField("pid", "PID Patient Address", "County-Parish Code", null, patW.pat.countyParishCode);

                // Default USA
                if (!String.IsNullOrEmpty(patW.pat.country))
                {
                    pid_seg.addField("pid", "PID Patient Address", "Country", null, patW.pat.country);
                } else
                {
                    // Address fields are written only when an address type is set; a blank country
                    // within them is sent as USA.
                    pid_seg.addField("pid", "PID Patient Address", "Country", null, "USA");
                }

                // Default C (Current or legal address)
                pid_seg.addField("pid", "PID Patient Address", "Type", null, patW.pat.addressType);
            }

            // Patient Phone Number
            if (!String.IsNullOrEmpty(patW.pat.phoneNumberType))
            {
                pid_seg.addField("pid", "PID Home Phone Number", "Telecommunication Use Code", null, patW.pat.phoneNumberType);

                if (!String.IsNullOrEmpty(patW.pat.primaryCommDevice))
                {
                    pid_seg.addField("pid", "PID Home Phone Number", "Telecommunication Equipment Type", null, patW.pat.primaryCommDevice);
                }

                if (!String.IsNullOrEmpty(patW.pat.phoneNumberType))
                {
                    // Type NET carries an email address. Any other type carries an area code and a
                    // local number instead, never both.
                    if (patW.pat.phoneNumberType.Equals("NET"))
                    {
                        pid_seg.addField("pid", "PID Home Phone Number", "Email Address", null, patW.pat.getEmailAddress());
                    }

                    if (!patW.pat.phoneNumberType.Equals("NET")) {
                        pid_seg.addField("pid", "PID Home Phone Number", "Area Code", null, patW.pat.getAreaCode());
                        pid_seg.addField("pid", "PID Home Phone Number", "Local Number", null, patW.pat.getLocalPhoneNumber());
                    }
                }
            }

            if (patW.pat.contactInfoList != null && patW.pat.contactInfoList.Count > 0)
            {
                int contactCount = 1;

                foreach (ContactInfo ci in patW.pat.contactInfoList)
                {
                    if (!String.IsNullOrEmpty(ci.PhoneNumberType))
                    {
                        pid_seg.addField("pid", "PID Home Phone Number", "Telecommunication Use Code", null, ci.PhoneNumberType, contactCount);

                        if (!String.IsNullOrEmpty(ci.PrimCommDevice))
                        {
                            pid_seg.addField("pid", "PID Home Phone Number", "Telecommunication Equipment Type", null, ci.PrimCommDevice, contactCount);
                        }

                        if (!String.IsNullOrEmpty(ci.PhoneNumberType))
                        {
                            if (ci.PhoneNumberType.Equals("NET"))
                            {
                                pid_seg.addField("pid", "PID Home Phone Number", "Email Address", null, ci.Email, contactCount);
                            }

                            if (!ci.PhoneNumberType.Equals("NET"))
                            {
                                pid_seg.addField("pid", "PID Home Phone Number", "Area Code", null, ci.AreaCode, contactCount);
                                pid_seg.addField("pid", "PID Home Phone Number", "Local Number", null, ci.LocalPhoneNumber, contactCount);
                            }
                        }
                    }

                    // contactCount advances for every entry, including one skipped for having no
                    // phone type. Repetition numbers therefore follow list position: if only
                    // entries 1 and 3 have a type, they are written as repetitions 1 and 3.
                    contactCount++;
                }
            }

            // Race
            if (patW.medComp != null && patW.medComp.Length > 0 && patW.medComp[0] != null)
            {
                string race = string.Empty;
                // A null result leaves the race fields out; the ethnicity lookup below still runs.
                race = patW.medComp[0].getValue(-29);
                if (race != null)
                {
                    // PID names the race coding system HL70005, while the ADT variant uses CDCREC
                    // for the same codes.
                    pid_seg.addField("pid", "PID Race", "Identifier", null, SelectableItem.getCode(SelectableItem.racecodes, race));
                    pid_seg.addField("pid", "PID Race", "Text", null, race);
                    pid_seg.addField("pid", "PID Race", "Name of Coding System", null, "HL70005");
                }

                // Ethnicity
                string ethnicity = string.Empty;
                ethnicity = patW.medComp[0].getValue(-30);
                if (ethnicity != null)
                {
                    string ethnicityCode = SelectableItem.getCode(SelectableItem.ethnicitycodes, ethnicity);
                    // Only the codes H and N are sent, mapped to 2135-2 and 2186-5. Any other
                    // ethnicity code leaves the ethnic group fields out.
                    if (ethnicityCode.Equals("H") || ethnicityCode.Equals("N"))
                    {
                        string ethnicityOIDCode = "";
                        if (ethnicityCode.Equals("H"))
                            ethnicityOIDCode = "2135-2";
                        else if (ethnicityCode.Equals("N"))
                            ethnicityOIDCode = "2186-5";

                        pid_seg.addField("pid", "PID Ethnic Group", "Identifier", null, ethnicityOIDCode);
                        pid_seg.addField("pid", "PID Ethnic Group", "Text", null, ethnicity);
                        pid_seg.addField("pid", "PID Ethnic Group", "Name of Coding System", null, "CDCREC");
                    }
                }
            }

            // Multiple Birth Indicator is Y or N
            if (patW.pat.multipleBirth != null)
            {
                pid_seg.addField("pid", "PID Multiple Birth Indicator", null, null, patW.pat.multipleBirth);

                // If a multiple birth then record birth order
                if (patW.pat.multipleBirth.Equals("Y"))
                {
                    // Birth order is written only for a multiple birth marked Y; with N the
                    // indicator is sent alone.
                    pid_seg.addField("pid", "PID Birth Order", "Numeric", null, patW.pat.birthOrder);
                }
            }

            // Death Indicator
            if (patW.lastAppt != null && patW.lastAppt.dischargeDisposition != null && patW.lastAppt.dischargeDisposition.Equals("exp"))
            {
                // Death fields are written only when the last appointment's discharge disposition
                // is "exp". For any other disposition, or no appointment, the segment has none of
                // them.
                if (patW.pat.deathIndicator)
                {
                    pid_seg.addField("pid", "PID Patient Death Date and Time", null, null, "Y");

                    if (patW.pat.deathDateTime != null)
                        pid_seg.addField("pid", "PID Patient Death Indicator", null, null, patW.pat.deathDateTime.Value.ToString("yyyyMMdd"));

                } else
                {
                    pid_seg.addField("pid", "PID Patient Death Date and Time", null, null, "N");
                }
            }

            wrap.addSegment(pid_seg);

            return wrap;
        }

        /// <summary>
        /// ADT patient segment. Unlike createPID, a missing SSN or birthday is not an error, and a
        /// null birthday is sent as an empty date. Only a blank name type stops the segment.
        /// </summary>
        private static Wrapper createPID_PHIN(Wrapper wrap, PatientWithInfo patW)
        {
            Segment pid_seg = new Segment("pid_phin");

            // PID sequence number = 1
            pid_seg.addField("pid_phin", "PID_PHIN Seg ID", null, null, "1");

            // SSN is now a required field in the patient window. patient will not be listed if is missing.
            if (!patW.pat.ssn.Equals("-  -"))
            {
                pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Patient ID", null, patW.pat.ssn);

                pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Assigning Authority", "Entity Identifier", "SSN");
            }
            else // not required for PHIN reporting
            {
                // With no SSN recorded, the account id is sent as the patient ID. The MR type code
                // below is written in both cases.
                pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Patient ID", null, patW.pat.acctid.ToString());
            }

            pid_seg.addField("pid_phin", "PID_PHIN Internal Patient ID", "Identifier Type Code", null, "MR");

            // Recorded patient's name
            // Last name
            pid_seg.addField("pid_phin", "PID_PHIN Patient Name", "Last", "Surname", patW.pat.patient_last_name.ToString());

            // First name
            pid_seg.addField("pid_phin", "PID_PHIN Patient Name", "First", null, patW.pat.patient_first_name.ToString());

            // Middle Name
            pid_seg.addField("pid_phin", "PID_PHIN Patient Name", "Middle", null, patW.pat.patient_middle_name.ToString());

            // Name prefix (if they have one)
            pid_seg.addField("pid_phin", "PID_PHIN Patient Name", "Prefix", null, patW.pat.patient_title.ToString());

            // Name suffix (if they have one)
            pid_seg.addField("pid_phin", "PID_PHIN Patient Name", "Suffix", null, patW.pat.patient_suffix.ToString());

            // Name Type Code
            if (String.IsNullOrEmpty(patW.pat.nameType.ToString()))
            {
                // Returning here drops the whole PID, including the identifier and name fields
                // already added.
                wrap.addError("The current patient's name type is missing (i.e. Legal).");

                return wrap;
            }

            pid_seg.addField("pid_phin", "PID_PHIN Patient Name", "Name Type Code", null, patW.pat.nameType.ToString());

            // Mother's maiden name
            pid_seg.addField("pid_phin", "PID_PHIN Mother's Maiden Name", "Last", "Surname", patW.pat.mothersMaidenName);

            pid_seg.addField("pid_phin", "PID_PHIN Mother's Maiden Name", "First", null, patW.pat.mothersFirstName);

            // Date of birth
            pid_seg.addField("pid_phin", "PID_PHIN Date of Birth", null, null, (patW.pat.birthday != null) ? patW.pat.birthday.Value.ToString("yyyyMMdd") : "");

            // Sex
            pid_seg.addField("pid_phin", "PID_PHIN Sex", null, null, patW.pat.patient_sex.ToString());

            // address
            if (!String.IsNullOrEmpty(patW.pat.addressType))
            {
                pid_seg.addField("pid_phin", "PID_PHIN Patient Address", "Address Line 1", null, patW.pat.patient_address1.ToString());

                pid_seg.addField("pid_phin", "PID_PHIN Patient Address", "Address Line 2", null, patW.pat.patient_address2.ToString());

                pid_seg.addField("pid_phin", "PID_PHIN Patient Address", "City", null, patW.pat.patient_city.ToString());

                // As in createPID, the state is sent as its FIPS numeric code.
                pid_seg.addField("pid_phin", "PID_PHIN Patient Address", "State", null, Utilities.getFIPSNumericFromStateCode(patW.pat.patient_state));

                pid_seg.addField("pid_phin", "PID_PHIN Patient Address", "Zip", null, patW.pat.patient_zip.ToString());

                pid_seg.addField("pid_phin", "PID_PHIN Patient Address", "County-Parish Code", null, patW.pat.countyParishCode);

                pid_seg.addField("pid_phin", "PID_PHIN Patient Address", "Type", null, patW.pat.addressType);
            }

            // Race
            if (patW.medComp != null && patW.medComp.Length > 0 && patW.medComp[0] != null)
            {
                string race = string.Empty;
                race = patW.medComp[0].getValue(-29);
                if (race != null)
                {
                    pid_seg.addField("pid_phin", "PID_PHIN Race", "Identifier", null, SelectableItem.getCode(SelectableItem.racecodes, race));
                    pid_seg.addField("pid_phin", "PID_PHIN Race", "Text", null, race);
                    // ADT labels the race coding system CDCREC, whereas createPID labels it
                    // HL70005.
                    pid_seg.addField("pid_phin", "PID_PHIN Race", "Name of Coding System", null, "CDCREC");
                }

                // Ethnicity
                string ethnicity = string.Empty;
                ethnicity = patW.medComp[0].getValue(-30);
                if (ethnicity != null)
                {
                    string ethnicityCode = SelectableItem.getCode(SelectableItem.ethnicitycodes, ethnicity);
                    if (ethnicityCode.Equals("H") || ethnicityCode.Equals("N"))
                    {
                        string ethnicityOIDCode = "";
                        if (ethnicityCode.Equals("H"))
                            ethnicityOIDCode = "2135-2";
                        else if (ethnicityCode.Equals("N"))
                            ethnicityOIDCode = "2186-5";

                        pid_seg.addField("pid_phin", "PID_PHIN Ethnic Group", "Identifier", null, ethnicityOIDCode);
                        pid_seg.addField("pid_phin", "PID_PHIN Ethnic Group", "Text", null, ethnicity);
                        pid_seg.addField("pid_phin", "PID_PHIN Ethnic Group", "Name of Coding System", null, "CDCREC");
                    }
                }
            }

            // Death Indicator
            if (patW.lastAppt != null && patW.lastAppt.dischargeDisposition != null && patW.lastAppt.dischargeDisposition.Equals("exp"))
            {
                if (patW.pat.deathIndicator)
                {
                    pid_seg.addField("pid_phin", "PID_PHIN Patient Death Date and Time", null, null, "Y");

                    if (patW.pat.deathDateTime != null)
                        pid_seg.addField("pid_phin", "PID_PHIN Patient Death Indicator", null, null, patW.pat.deathDateTime.Value.ToString("yyyyMMdd"));
                }
                else
                {
                    pid_seg.addField("pid_phin", "PID_PHIN Patient Death Date and Time", null, null, "N");
                }
            }

            wrap.addSegment(pid_seg);

            return wrap;
        }

        /// <summary>
        /// The patient class is always O. In ADT messages appt is never null here, because
        /// createMessage rejects ADT without a last appointment. With a null appt only the set ID
        /// and class would be written.
        /// </summary>
        private static Wrapper createPV1_PHIN(Wrapper wrap, Schedule appt, Company comp)
        {
            Segment pv1_seg = new Segment("pv1_phin");

            // SEQ = set ID
            pv1_seg.addField("pv1_phin", "PV1_PHIN Set ID", null, null, "1");

            // O = outpatient visit
            pv1_seg.addField("pv1_phin", "PV1_PHIN Patient Class", null, null, "O");

            if (appt != null)
            {
                // Encounter ID
                pv1_seg.addField("pv1_phin", "PV1_PHIN Visit Number", "ID Number", null, appt.schedid.ToString());

                // VN = visit number
                pv1_seg.addField("pv1_phin", "PV1_PHIN Visit Number", "Identifier Type Code", null, "VN");

                // admitted date
                if (appt.signedinTime != null)
                {
                    // The zzzz specifier gives the UTC offset as hh:mm, and Replace removes its
                    // colon. A sign-in at 14:05:09.1234 with offset -05:00 ends in
                    // 140509.1234-0500. The format has no other colons, so nothing else is
                    // affected.
                    pv1_seg.addField("pv1_phin", "PV1_PHIN Admit Date-Time", null, null, appt.signedinTime.Value.ToString("yyyyMMddHHmmss.ffffzzzz").Replace(":", ""));
                } else
                {
                    // A missing sign-in time drops the whole PV1, including the visit number
                    // already written.
                    wrap.addError("The current patient's last appointment is missing a signed-in (admit) time.");

                    return wrap;
                }
                
                // Dismissal type
                if (!String.IsNullOrEmpty(appt.dischargeDisposition))
                {
                    pv1_seg.addField("pv1_phin", "PV1_PHIN Discharge Disposition", null, null, appt.dischargeDisposition);
                }
            }

            wrap.addSegment(pv1_seg);

            return wrap;
        }

        /// <summary>
        /// PV2 is added even when no admit reason is recorded, just with none of these fields
        /// filled.
        /// </summary>
        private static Wrapper createPV2_PHIN(Wrapper wrap, Schedule appt)
        {
            Segment pv2_seg = new Segment("pv2_phin");

            if (appt != null && appt.admitReasonCode != null && !String.IsNullOrEmpty(appt.admitReasonCode.code))
            {
                pv2_seg.addField("pv2_phin", "PV2_PHIN Admit Reason", "Identifier", null, appt.admitReasonCode.code);

                pv2_seg.addField("pv2_phin", "PV2_PHIN Admit Reason", "Text", null, appt.admitReasonCode.description);

                // Unlike the code and text, the admit reason coding system is normalised through
                // convertNameOfCodingSystem.
                pv2_seg.addField("pv2_phin", "PV2_PHIN Admit Reason", "Name of Coding System", null, convertNameOfCodingSystem(appt.admitReasonCode.codeSystem));
            }

            wrap.addSegment(pv2_seg);

            return wrap;
        }

        /// <summary>
        /// VXU observation segment. A failed check adds an error and returns before addSegment, so
        /// that observation's OBX is left out while the rest of the message carries on. The checks
        /// are: no value, no identifier, failure while writing the value, or a numeric value
        /// without units.
        /// </summary>
        private static Wrapper createOBX(Wrapper wrap, int segCount, MessageType msgType, Observation obs)
        {
            Segment obx_seg = new Segment("obx");

            if (msgType.Equals(MessageType.VXU) && obs.ObservationValue == null)
            {
                // Checked first, so an observation with no value never produces a partial OBX.
                wrap.addError("Each Observation under an Immunization must have an Observation Value (i.e. Timestamp, Numeric value, etc...)");
                return wrap;
            }

            // element 1 (OBX Seq ID)
            obx_seg.addField("obx", "OBX Set ID", null, null, segCount.ToString());

            // ADT-specific segment do not accept HD type. CWE is CE + more attributes
            if (msgType.Equals(MessageType.ADT))
            {
                // the user needs to know that the report connector only allows CWE and NM datatypes.
                if (obs.ValueType.Equals(Observation.Type.CWE))
                {
                    obx_seg.addField("obx", "OBX Value Type", null, null, "CWE");
                }
                else if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    obx_seg.addField("obx", "OBX Value Type", null, null, "NM");
                }
                else if (obs.ValueType.Equals(Observation.Type.TS))
                {
                    obx_seg.addField("obx", "OBX Value Type", null, null, "TS");
                }
                else if (obs.ValueType.Equals(Observation.Type.TX))
                {
                    obx_seg.addField("obx", "OBX Value Type", null, null, "TX");
                }
                else if (obs.ValueType.Equals(Observation.Type.HD))
                {
                    wrap.addError("Unusable Observation value (\"HD\" - Facility Info)");

                    return wrap;
                }
            }
            else if (msgType.Equals(MessageType.VXU))
            {
                // VXU sends CWE values as CE, and any unlisted type is sent as CE as well.
                if (obs.ValueType.Equals(Observation.Type.CWE))
                {
                    // CE and CWE possibilities
                    obx_seg.addField("obx", "OBX Value Type", null, null, "CE");
                }
                else if (obs.ValueType.Equals(Observation.Type.HD))
                {
                    obx_seg.addField("obx", "OBX Value Type", null, null, "HD");
                }
                else if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    // NM
                    obx_seg.addField("obx", "OBX Value Type", null, null, "NM");
                }
                else if (obs.ValueType.Equals(Observation.Type.TS))
                {
                    // TS
                    obx_seg.addField("obx", "OBX Value Type", null, null, "TS");
                }
                else if (obs.ValueType.Equals(Observation.Type.TX))
                {
                    // TX
                    obx_seg.addField("obx", "OBX Value Type", null, null, "TX");
                } else
                {
                    // default to CE
                    obx_seg.addField("obx", "OBX Value Type", null, null, "CE");
                }
            }

            // Observation Identifier
            if (obs.Identifier != null)
            {
                obx_seg.addField("obx", "OBX Observation Identifier", "Identifier", null, obs.Identifier.Identifier);
                obx_seg.addField("obx", "OBX Observation Identifier", "Text", null, obs.Identifier.Text);
                obx_seg.addField("obx", "OBX Observation Identifier", "Name of Coding System", null, convertNameOfCodingSystem(obs.Identifier.NameOfCodingSystem));

            } else
            {
                // A missing identifier drops the OBX; the value type written above is discarded
                // with it.
                wrap.addError("An Observation is missing a primary identifier.");

                return wrap;
            }

            // element 4 (OBX Sub ID)
            obx_seg.addField("obx", "OBX Observation Sub-ID", null, null, obs.SubId.ToString());
           

            // OBX-5 (Would normally be an ObservationValue object)
            try
            {
                // A null Cwe, Hd, Nm, Ts or Tx part makes these lines throw. The catch turns that
                // into an error and a skipped observation for VXU. For any other message type the
                // exception is swallowed and the segment is built without OBX-5.
                if (obs.ValueType.Equals(Observation.Type.CWE))
                {
                    obx_seg.setFieldValueType("obx", "OBX Observation Value", FieldDictionary.obxValueDataTypeCweFieldDict);
                    obx_seg.addField("obx", "OBX Observation Value", "Identifier", null, obs.ObservationValue.Cwe.Identifier);
                    obx_seg.addField("obx", "OBX Observation Value", "Text", null, obs.ObservationValue.Cwe.Text);
                    obx_seg.addField("obx", "OBX Observation Value", "Name of Coding System", null, convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfCodingSystem));

                    if (!String.IsNullOrEmpty(obs.ObservationValue.Cwe.AlternateIdentifier))
                    {
                        obx_seg.addField("obx", "OBX Observation Value", "Alternate Identifier", null, obs.ObservationValue.Cwe.AlternateIdentifier);
                        obx_seg.addField("obx", "OBX Observation Value", "Alternate Text", null, obs.ObservationValue.Cwe.AlternateText);
                        obx_seg.addField("obx", "OBX Observation Value", "Name of Alternate Coding System", null, convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfAlternateCodingSystem));
                    }

                    obx_seg.addField("obx", "OBX Observation Value", "Original Text", null, obs.ObservationValue.Cwe.OriginalText);
                }
                else if (obs.ValueType.Equals(Observation.Type.HD))
                {
                    obx_seg.setFieldValueType("obx", "OBX Observation Value", FieldDictionary.obxValueDataTypeHdFieldDict);
                    obx_seg.addField("obx", "OBX Observation Value", "Namespace ID", null, obs.ObservationValue.Hd.Identifier);
                    obx_seg.addField("obx", "OBX Observation Value", "Universal ID", null, obs.ObservationValue.Hd.Text);
                    obx_seg.addField("obx", "OBX Observation Value", "Universal ID Type", null, convertNameOfCodingSystem(obs.ObservationValue.Hd.NameOfCodingSystem));
                }
                else if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    obx_seg.setFieldValueType("obx", "OBX Observation Value", FieldDictionary.obxValueDataTypeNmFieldDict);
                    obx_seg.addField("obx", "OBX Observation Value", "Numeric Value", null, obs.ObservationValue.Nm.NumericValue.ToString());
                }
                else if (obs.ValueType.Equals(Observation.Type.TS))
                {
                    obx_seg.setFieldValueType("obx", "OBX Observation Value", FieldDictionary.obxValueDataTypeTsFieldDict);
                    obx_seg.addField("obx", "OBX Observation Value", "Time", null, obs.ObservationValue.Ts.dateValue.ToString("yyyyMMdd"));
                }
                else if (obs.ValueType.Equals(Observation.Type.TX))
                {
                    obx_seg.setFieldValueType("obx", "OBX Observation Value", FieldDictionary.obxValueDataTypeTxFieldDict);
                    obx_seg.addField("obx", "OBX Observation Value", "Text Data", null, obs.ObservationValue.Tx.Narrative);
                }
            }
            catch(Exception)
            {
                if(msgType.Equals(MessageType.VXU))
                {
                    wrap.addError("An Observation Value is missing from an Immunization Observation. Skipping this Observation.");

                    return wrap;
                }
            }

            // element 6 (OBX Units)
            if (obs.ValueType.Equals(Observation.Type.NM))
            {
                if (obs.Units != null)
                {
                    obx_seg.addField("obx", "OBX Units", "Identifier", null, obs.Units.Identifier);
                    obx_seg.addField("obx", "OBX Units", "Text", null, obs.Units.Text);
                    // Units always name UCUM as their coding system, whatever the stored units
                    // say.
                    obx_seg.addField("obx", "OBX Units", "Name of Coding System", null, "UCUM");
                } else
                {
                    wrap.addError("If an Observation's Value type is numerical, it must have a Unit identifier associated with it (i.e. inch, year, etc...). Skipping this Observation");

                    return wrap;
                }
            }

            // element 11 (OBX Observation Result Status) - Hard codes final for only final results
            obx_seg.addField("obx", "OBX Observation Result Status", null, null, "F");


            // element 14 (OBX Date-Time of the Observation)
            if (obs.DateTime != null)
            {
                // Only the date is sent, to the day; the time of the observation is not.
                obx_seg.addField("obx", "OBX Date-Time of the Observation", null, null, obs.DateTime.Value.ToString("yyyyMMdd"));
            }

            /** OBS METHOD **/
            // Only for new vaccinations
            // element 17 (OBX Observation Method)
            if (obs.ObsMethodIdentifier != null)
            {
                // The method's coding system is sent as stored, without convertNameOfCodingSystem.
                obx_seg.addField("obx", "OBX Observation Method", "Identifier", null, obs.ObsMethodIdentifier.Identifier);
                obx_seg.addField("obx", "OBX Observation Method", "Text", null, obs.ObsMethodIdentifier.Text);
                obx_seg.addField("obx", "OBX Observation Method", "Name of Coding System", null, obs.ObsMethodIdentifier.NameOfCodingSystem);
            }

            wrap.addSegment(obx_seg);

            return wrap;
        }

        /// <summary>
        /// ADT observation segment. HD values are rejected, unlisted types are sent as CWE, and the
        /// Sub-ID is always 0. A rejected observation adds an error and no segment.
        /// </summary>
        private static Wrapper createOBX_PHIN(Wrapper wrap, int segCount, MessageType msgType, Observation obs)
        {
            Segment obx_seg = new Segment("obx_phin");

            // is null if obs passed through is a related observation (i.e. VFC)
            if (msgType.Equals(MessageType.VXU) && obs.ObservationValue == null)
            {
                wrap.addError("Each Observation under an Immunization must have an Observation Value (i.e. Timestamp, Numeric value, etc...)");
                return wrap;
            }

            // element 1 (OBX Seq ID)
            obx_seg.addField("obx_phin", "OBX_PHIN Set ID", null, null, segCount.ToString());

            // ADT-specific segment do not accept HD type. CWE is CE + more attributes
            if (msgType.Equals(MessageType.ADT))
            {
                // the user needs to know that the report connector only allows CWE and NM datatypes.
                if (obs.ValueType.Equals(Observation.Type.CWE))
                {
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "CWE");
                }
                else if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "NM");
                }
                else if (obs.ValueType.Equals(Observation.Type.TS))
                {
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "TS");
                }
                else if (obs.ValueType.Equals(Observation.Type.TX))
                {
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "TX");
                }
                else if (obs.ValueType.Equals(Observation.Type.HD))
                {
                    // For ADT an HD value is an error, whereas the VXU branch below accepts it.
                    wrap.addError("Unusable Observation value (\"HD\" - Facility Info)");

                    return wrap;
                } else
                {
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "CWE");
                }
            }
            else if (msgType.Equals(MessageType.VXU))
            {
                // CE and CWE possibilities
                if (obs.ValueType.Equals(Observation.Type.CWE))
                {
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "CE");
                }
                else if (obs.ValueType.Equals(Observation.Type.HD))
                {
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "HD");
                }
                else if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    // NM
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "NM");
                }
                else if (obs.ValueType.Equals(Observation.Type.TS))
                {
                    // TS
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "TS");
                }
                else if (obs.ValueType.Equals(Observation.Type.TX))
                {
                    // TX
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "TX");
                } else
                {
                    // default to CE
                    obx_seg.addField("obx_phin", "OBX_PHIN Value Type", null, null, "CE");
                }
            }

            // Observation Identifier
            if (obs.Identifier != null)
            {
                obx_seg.addField("obx_phin", "OBX_PHIN Observation Identifier", "Identifier", null, obs.Identifier.Identifier);
                obx_seg.addField("obx_phin", "OBX_PHIN Observation Identifier", "Text", null, obs.Identifier.Text);
                obx_seg.addField("obx_phin", "OBX_PHIN Observation Identifier", "Name of Coding System", null, convertNameOfCodingSystem(obs.Identifier.NameOfCodingSystem));
            } else
            {
                // The error names the Set ID, so the user can tell which observation in the list
                // is missing its identifier.
                wrap.addError("An Observation " + segCount + " is missing a primary identifier.");

                return wrap;
            }

            // element 4 (OBX Sub ID) - Shuld be set to zero when PHIN reporting
            obx_seg.addField("obx_phin", "OBX_PHIN Observation Sub-ID", null, null,  "0");


            // OBX-5 (Would normally be an ObservationValue object)
            try
            {
                if (obs.ValueType.Equals(Observation.Type.CWE))
                {
                    // The coded value is written only when it has an identifier. An alternate code
                    // and the original text are still sent without it.
                    if (!String.IsNullOrEmpty(obs.ObservationValue.Cwe.Identifier))
                    {
                        obx_seg.setFieldValueType("obx_phin", "OBX_PHIN Observation Value", FieldDictionary.obxValueDataTypeCweFieldDict);
                        obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Identifier", null, obs.ObservationValue.Cwe.Identifier);
                        obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Text", null, obs.ObservationValue.Cwe.Text);
                        obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Name of Coding System", null, convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfCodingSystem));
                    }

                    if (!String.IsNullOrEmpty(obs.ObservationValue.Cwe.AlternateIdentifier))
                    {
                        obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Alternate Identifier", null, obs.ObservationValue.Cwe.AlternateIdentifier);
                        obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Alternate Text", null, obs.ObservationValue.Cwe.AlternateText);
                        obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Name of Alternate Coding System", null, convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfAlternateCodingSystem));
                    }

                    obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Original Text", null, obs.ObservationValue.Cwe.OriginalText);
                }
                else if (obs.ValueType.Equals(Observation.Type.HD))
                {
                    obx_seg.setFieldValueType("obx_phin", "OBX_PHIN Observation Value", FieldDictionary.obxValueDataTypeHdFieldDict);
                    obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Namespace ID", null, obs.ObservationValue.Hd.Identifier);
                    obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Universal ID", null, obs.ObservationValue.Hd.Text);
                    obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Universal ID Type", null, convertNameOfCodingSystem(obs.ObservationValue.Hd.NameOfCodingSystem));
                }
                else if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    obx_seg.setFieldValueType("obx_phin", "OBX_PHIN Observation Value", FieldDictionary.obxValueDataTypeNmFieldDict);
                    obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Numeric Value", null, obs.ObservationValue.Nm.NumericValue.ToString());
                }
                else if (obs.ValueType.Equals(Observation.Type.TS))
                {
                    obx_seg.setFieldValueType("obx_phin", "OBX_PHIN Observation Value", FieldDictionary.obxValueDataTypeTsFieldDict);
                    obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Time", null, obs.ObservationValue.Ts.dateValue.ToString("yyyyMMdd"));
                }
                else if (obs.ValueType.Equals(Observation.Type.TX))
                {
                    obx_seg.setFieldValueType("obx_phin", "OBX_PHIN Observation Value", FieldDictionary.obxValueDataTypeTxFieldDict);
                    obx_seg.addField("obx_phin", "OBX_PHIN Observation Value", "Text Data", null, obs.ObservationValue.Tx.Narrative);
                }
            }
            catch (Exception)// IndexOutOfRange
            {
                // For ADT a failure while writing OBX-5 is swallowed. The segment is still added,
                // with whatever value components were written before the exception.
                if(msgType.Equals(MessageType.VXU))
                {
                    wrap.addError("An Observation Value is missing from an Immunization Observation. Skipping this Observation.");

                    return wrap;
                }
            }
            

            // element 6 (OBX Units)
            if (obs.ValueType.Equals(Observation.Type.NM))
            {
                if (obs.Units != null)
                {
                    obx_seg.addField("obx_phin", "OBX_PHIN Units", "Identifier", null, obs.Units.Identifier);
                    obx_seg.addField("obx_phin", "OBX_PHIN Units", "Text", null, obs.Units.Text);
                    obx_seg.addField("obx_phin", "OBX_PHIN Units", "Name of Coding System", null, "UCUM");
                } else
                {
                    // A numeric value without units is refused for both message types, after OBX-5
                    // has been written.
                    wrap.addError("If an Observation's Value type is numerical, it must have a Unit identifier associated with it (i.e. inch, year, etc...). Skipping this Observation");

                    return wrap;
                }
            }

            // element 11 (OBX Observation Result Status) - Hard codes final for only final results
            obx_seg.addField("obx_phin", "OBX_PHIN Observation Result Status", null, null, "F");


            // element 14 (OBX Date-Time of the Observation)
            if (obs.DateTime != null)
            {
                obx_seg.addField("obx_phin", "OBX_PHIN Date-Time of the Observation", null, null, obs.DateTime.Value.ToString("yyyyMMdd"));
            }

            wrap.addSegment(obx_seg);

            return wrap;
        }

        /// <summary>
        /// One DG1 per diagnosis. The code's coding system goes through convertNameOfCodingSystem,
        /// so an ICD9 or ICD9CM name comes out as I9CDX. A blank diagnosis type adds an error and
        /// leaves the DG1 out.
        /// </summary>
        private static Wrapper createDG1_PHIN(Wrapper wrap, int segCount, MedRecProblem diag)
        {
            Segment dg1_seg = new Segment("dg1_phin");

            // Sequence
            dg1_seg.addField("dg1_phin", "DG1_PHIN Set ID", null, null, segCount.ToString());

            // Diagnosis (ICD-9 or ICD-9 CM coded data?)
            dg1_seg.addField("dg1_phin", "DG1_PHIN Diagnosis Code", "Identifier", null, diag.code.Code);
            dg1_seg.addField("dg1_phin", "DG1_PHIN Diagnosis Code", "Text", null, diag.code.Text);
            dg1_seg.addField("dg1_phin", "DG1_PHIN Diagnosis Code", "Name of Coding System", null, convertNameOfCodingSystem(diag.code.CodingSystem));

            // Diagnosis type is required in PHIN reporting
            if (!String.IsNullOrEmpty(diag.diagnosisType.ToString()))
            {
                dg1_seg.addField("dg1_phin", "DG1_PHIN Diagnosis Type", null, null, diag.diagnosisType.ToString());
            } else
            {
                wrap.addError("A patient diagnosis is missing a type (i.e. Admitting, Working, or Final). Skipping this diagnosis.");

                return wrap;
            }

            wrap.addSegment(dg1_seg);

            return wrap;
        }

        /// <summary>
        /// Registry details for VXU. The protection indicator is always written, as Y or N, while
        /// every other field is optional. Each effective date is sent only together with the value
        /// it qualifies.
        /// </summary>
        private static Wrapper createPD1(Wrapper wrap, Patient pat)
        {
            Segment pd1_seg = new Segment("pd1");

            if (!String.IsNullOrEmpty(pat.publicityType))
            {
                pd1_seg.addField("pd1", "PD1 Publicity Code", "Identifier", null, pat.publicityType);

                // The text is looked up from the stored publicity code in
                // SelectableItem.publicity, so the code and text always match.
                pd1_seg.addField("pd1", "PD1 Publicity Code", "Text", null, SelectableItem.getText(SelectableItem.publicity, pat.publicityType));

                pd1_seg.addField("pd1", "PD1 Publicity Code", "Name of Coding System", null, "HL70215");
            }

            if (pat.protectionIndicator)
            {
                // Y or N
                pd1_seg.addField("pd1", "PD1 Protection Indicator", null, null, "Y");
            } 
            
            if (!pat.protectionIndicator)
            {
                pd1_seg.addField("pd1", "PD1 Protection Indicator", null, null, "N");
            }

            if (pat.protectionEffectiveDate != null)
            {
                pd1_seg.addField("pd1", "PD1 Protection Indicator Effective Date", null, null, pat.protectionEffectiveDate.Value.ToString("yyyyMMdd"));
            }

            if (!String.IsNullOrEmpty(pat.immzRegistryStatusType))
            {
                // A, I, or U
                pd1_seg.addField("pd1", "PD1 Immunization Registry Status", null, null, pat.immzRegistryStatusType);

                if (pat.immzRegistryStatusEffectiveDate != null)
                {
                    pd1_seg.addField("pd1", "PD1 Immunization Registry Status Effective Date", null, null, pat.immzRegistryStatusEffectiveDate.Value.ToString("yyyyMMdd"));
                }
            }

            // A publicity date without a publicity type is not sent.
            if (!String.IsNullOrEmpty(pat.publicityType) && pat.publicityEffectiveDate != null)
            {
                pd1_seg.addField("pd1", "PD1 Publicity Code Effective Date", null, null, pat.publicityEffectiveDate.Value.ToString("yyyyMMdd"));
            }

            wrap.addSegment(pd1_seg);

            return wrap;
        }

        /// <summary>
        /// One NK1 per next of kin. Last name, first name and a relationship code with known text
        /// are required. The checks stop at the first gap, so only one error is reported per person
        /// and that person's NK1 is left out.
        /// </summary>
        private static Wrapper createNK1(Wrapper wrap, int segCount, NextOfKin nextOfKin)
        {

            Segment nk1_seg = new Segment("nk1");

            // Sequence
            nk1_seg.addField("nk1", "NK1 Set ID", null, null, Convert.ToString(segCount));

            /** NK1 NEXT OF KIN FOR PATIENT **/
            //NK required to have first and last name
            // Name of the person who is a next of kin
            if (!String.IsNullOrEmpty(nextOfKin.p.patient_last_name))
            {
                nk1_seg.addField("nk1", "NK1 Name", "Last", "Surname", nextOfKin.p.patient_last_name);
            } else
            {
                wrap.addError("A next of kin is missing a last name.");

                return wrap;
            }

            if (!String.IsNullOrEmpty(nextOfKin.p.patient_first_name))
            {
                nk1_seg.addField("nk1", "NK1 Name", "First", null, nextOfKin.p.patient_first_name);
            }
            else
            {
                wrap.addError("A next of kin is missing a first name.");

                return wrap;
            }

            nk1_seg.addField("nk1", "NK1 Name", "Middle", null, nextOfKin.p.patient_middle_name);

            nk1_seg.addField("nk1", "NK1 Name", "Name Type Code", null, nextOfKin.p.getNameType().ToString());


            // Relationship (if not given, use patient's relationship to the person.
            if (!String.IsNullOrEmpty(nextOfKin.relationshipCode) && !String.IsNullOrEmpty(SelectableItem.getText(SelectableItem.relationship, nextOfKin.relationshipCode)))
            {
                // A relationship code with no text in SelectableItem.relationship is treated like
                // a missing code.
                nk1_seg.addField("nk1", "NK1 Relationship", "Identifier", null, nextOfKin.relationshipCode);

                // These values are (should be) auto-filled
                nk1_seg.addField("nk1", "NK1 Relationship", "Text", null, SelectableItem.getText(SelectableItem.relationship, nextOfKin.relationshipCode));

                nk1_seg.addField("nk1", "NK1 Relationship", "Name of Coding System", null, SelectableItem.relationshipSystem);
            } else
            {
                wrap.addError("A next of kin is missing a relationship to the current patient.");

                return wrap;
            }

            // NEXT OF KIN ADDRESS
            if (!String.IsNullOrEmpty(nextOfKin.p.addressType))
            {
                // address of the next of kin
                // If you want to send the patient's address, use the information contained in PatientWithInfo object
                nk1_seg.addField("nk1", "NK1 Address", "Street Address", null, nextOfKin.p.patient_address1);
                nk1_seg.addField("nk1", "NK1 Address", "Other Designation", null, nextOfKin.p.patient_address2);
                nk1_seg.addField("nk1", "NK1 Address", "City", null, nextOfKin.p.patient_city);
                // The next of kin's state is sent as stored, whereas PID converts the patient's
                // state to FIPS numeric.
                nk1_seg.addField("nk1", "NK1 Address", "State or Province", null, nextOfKin.p.patient_state);
                nk1_seg.addField("nk1", "NK1 Address", "Zip or Postal Code", null, nextOfKin.p.patient_zip);

                // Default USA
                if (!String.IsNullOrEmpty(nextOfKin.p.country))
                {
                    nk1_seg.addField("nk1", "NK1 Address", "Country", null, nextOfKin.p.country);
                }
                else
                {
                    nk1_seg.addField("nk1", "NK1 Address", "Country", null, "USA");
                }

                // Default C (Current or legal address)
                nk1_seg.addField("nk1", "NK1 Address", "Address Type", null, nextOfKin.p.addressType);
            }

            // Phone fields are written only when primaryCommDevice is set; with it blank, none are
            // sent even if a phone type exists.
            if (!String.IsNullOrEmpty(nextOfKin.p.primaryCommDevice))
            {
                // Next of kin phone number
                nk1_seg.addField("nk1", "NK1 Phone Number", "Telecommunication Use Code", null, nextOfKin.p.primaryCommDevice);

                if (!String.IsNullOrEmpty(nextOfKin.p.phoneNumberType))
                {
                    nk1_seg.addField("nk1", "NK1 Phone Number", "Telecommunication Equipment Type", null, nextOfKin.p.phoneNumberType);
                }

                if (!String.IsNullOrEmpty(nextOfKin.p.phoneNumberType))
                {
                    if (nextOfKin.p.phoneNumberType.Equals("NET"))
                    {
                        nk1_seg.addField("nk1", "NK1 Phone Number", "Email Address", null, nextOfKin.p.getEmailAddress());
                    }

                    if (!nextOfKin.p.phoneNumberType.Equals("NET")) {
                        nk1_seg.addField("nk1", "NK1 Phone Number", "Area Code", null, nextOfKin.p.getAreaCode());
                        nk1_seg.addField("nk1", "NK1 Phone Number", "Local Number", null, nextOfKin.p.getLocalPhoneNumber());
                    }
                }
            }

            wrap.addSegment(nk1_seg);

            return wrap;
        }

        /// <summary>
        /// One ORC per immunization, always with order control RE. The filler order number is
        /// required. Without it the ORC is left out with an error, but RXA and RXR for the same
        /// immunization are still built.
        /// </summary>
        private static Wrapper createORC(Wrapper wrap, Immunization immunz, Company comp)
        {
            Segment orc_seg = new Segment("orc");

            // Used to signify that the following order is a new order
            orc_seg.addField("orc", "ORC Order Control", null, null, "RE");

            // Placer order number
            if (immunz.PlaceOrderNumber != null)
            {
                orc_seg.addField("orc", "ORC Placer Order Number", "Entity Identifier", null, immunz.PlaceOrderNumber.Code);
                // Both order numbers use the fixed namespace NDA.
                orc_seg.addField("orc", "ORC Placer Order Number", "Namespace ID", null, "NDA");
            }

            // Filler order number
            if (immunz.FillerOrderNumber != null)
            {
                orc_seg.addField("orc", "ORC Filler Order Number", "Entity Identifier", null, immunz.FillerOrderNumber.Code);
                orc_seg.addField("orc", "ORC Filler Order Number", "Namespace ID", null, "NDA");
            } else
            {
                wrap.addError("An Immunization is missing the Filler Order Number.");

                return wrap;
            }

            // Entered By (arbitrary entry from given immunization list)
            if (immunz.EnteredBy != null && immunz.EnteredBy.Person != null)
            {
                // Entered By is written only when a surname exists; otherwise it is left empty
                // without an error.
                ExtendedCompositePerson enteredBy = immunz.EnteredBy.Person;

                // only alter the xml doc if last names exists (the minimum requirement)
                if (enteredBy.LastName != null && !String.IsNullOrEmpty(enteredBy.LastName.Surname))
                {
                    orc_seg.addField("orc", "ORC Entered By", "ID Number", null, enteredBy.IdNumber);
                    orc_seg.addField("orc", "ORC Entered By", "Family Name", "Surname", enteredBy.LastName.Surname);
                    orc_seg.addField("orc", "ORC Entered By", "Given Name", null, enteredBy.FirstName);

                    // Only add if valid
                    if (!String.IsNullOrEmpty(enteredBy.GivenNamesOther))
                    {
                        orc_seg.addField("orc", "ORC Entered By", "Second and Further Given Names or Intitials", null, enteredBy.GivenNamesOther);
                    }

                    // HIERARCHIC DESIGNATOR of accession id
                    if (enteredBy.AssigningAuthority != null)
                    {
                        HierarchicalDesignator hierDesignator = enteredBy.AssigningAuthority;

                        orc_seg.addField("orc", "ORC Entered By", "Assigning Authority", "Namespace ID", hierDesignator.NamespaceId);

                        orc_seg.addField("orc", "ORC Entered By", "Assigning Authority", "Universal ID", hierDesignator.UniversalId);

                        orc_seg.addField("orc", "ORC Entered By", "Assigning Authority", "Universal ID Type", hierDesignator.UniversalIdType);
                    }
                }
            }

            // Ordering Provider (doctor or goverment organization which gave the order for the treatment or test)
            // Required for PHIN
            if (immunz.OrderingProvider != null && immunz.OrderingProvider.Person != null)
            {
                // The ordering provider follows the same rule: without a surname the component is
                // empty and no error is added.
                ExtendedCompositePerson orderingProvider = immunz.OrderingProvider.Person;

                // only alter the xml doc if last names exists (the minimum requirement)
                if (orderingProvider.LastName != null && !String.IsNullOrEmpty(orderingProvider.LastName.Surname))
                {
                    orc_seg.addField("orc", "ORC Ordering Provider", "ID Number", null, orderingProvider.IdNumber);

                    if (orderingProvider.LastName != null && !String.IsNullOrEmpty(orderingProvider.LastName.Surname))
                    {
                        orc_seg.addField("orc", "ORC Ordering Provider", "Family Name", "Surname", orderingProvider.LastName.Surname);
                    }

                    // Not required if an organization
                    orc_seg.addField("orc", "ORC Ordering Provider", "Given Name", null, orderingProvider.FirstName);

                    // Only add if valid
                    if (!String.IsNullOrEmpty(orderingProvider.GivenNamesOther))
                    {
                        orc_seg.addField("orc", "ORC Ordering Provider", "Second and Further Given Names or Intitials", null, orderingProvider.GivenNamesOther);
                    }

                    // HIERARCHIC DESIGNATOR of accession id
                    if (orderingProvider.AssigningAuthority != null)
                    {
                        HierarchicalDesignator hierDesignator = orderingProvider.AssigningAuthority;

                        orc_seg.addField("orc", "ORC Ordering Provider", "Assigning Authority", "Namespace ID", hierDesignator.NamespaceId);

                        orc_seg.addField("orc", "ORC Ordering Provider", "Assigning Authority", "Universal ID", hierDesignator.UniversalId);

                        orc_seg.addField("orc", "ORC Ordering Provider", "Assigning Authority", "Universal ID Type", hierDesignator.UniversalIdType);
                    }

                    orc_seg.addField("orc", "ORC Ordering Provider", "Name Type Code", null, orderingProvider.NameType);
                }
            }

            wrap.addSegment(orc_seg);

            return wrap;
        }

        /// <summary>
        /// Administration details for one immunization. StartTime must have a value, because .Value
        /// throws on null. The administered code and amount are always required. The lot number and
        /// manufacturer become required when the notes code is "00". Any failed check adds an error
        /// and leaves the RXA out.
        /// </summary>
        private static Wrapper createRXA(Wrapper wrap, Immunization immunz, Company comp)
        {
            Segment rxa_seg = new Segment("rxa");

            // billable administration events only. Default is 0.
            rxa_seg.addField("rxa", "RXA Give Sub-ID Counter", null, null, "0");

            // Default is 1
            rxa_seg.addField("rxa", "RXA Administration Sub-ID Counter", null, null, "1");

            // MUST MATCH OBX ONE
            rxa_seg.addField("rxa", "RXA DateTime Start of Administration", "Time", null, immunz.StartTime.Value.ToString("yyyyMMdd"));

            // MUST MATCH TIME AND DATE IN OBR-8 AND OBX-14
            if (immunz.EndTime != null)
            {
                rxa_seg.addField("rxa", "RXA DateTime End of Administration", "Time", null, immunz.StartTime.Value.ToString("yyyyMMdd"));
            }

            // CVX code sent to registry
            if (immunz.ID != null)
            {
                rxa_seg.addField("rxa", "RXA Administered Code", "Identifier", null, immunz.ID.Code);

                rxa_seg.addField("rxa", "RXA Administered Code", "Text", null, immunz.ID.Name);

                // The coding system comes from the CVX selectable list entry for this code, not
                // from immunz.ID.
                SelectableObject so = SelectableObject.getSelectable(SelectableItem.cvx, immunz.ID.Code);
                rxa_seg.addField("rxa", "RXA Administered Code", "Name of Coding System", null, convertNameOfCodingSystem(so.CodingSystem));
            } else
            {
                wrap.addError("An Immunization's Administration Code is missing.");

                return wrap;
            }

            // ADMINISTERED amount = given DOSAGE
            if (!String.IsNullOrEmpty(immunz.Amount))
            {
                rxa_seg.addField("rxa", "RXA Administered Amount", null, null, immunz.Amount.ToString());
            } else
            {
                wrap.addError("An Immunization's Administered Amount.");

                return wrap;
            }

            // Unit code ==>645720 mL
            bool mustBeNewVaxIfUnitsIsMissing = true;

            // if unit exists and amount is valid, record units
            if (immunz.Units != null && !String.IsNullOrEmpty(immunz.Amount))
            {
                // An amount of "999" sends no units, even when units are recorded. Amount cannot
                // be empty here, because the check above has already returned on a blank amount.
                if (!immunz.Amount.Equals("999"))
                {
                    rxa_seg.addField("rxa", "RXA Administered Units", "Identifier", null, immunz.Units.Code);
                    rxa_seg.addField("rxa", "RXA Administered Units", "Text", null, immunz.Units.Name);
                    rxa_seg.addField("rxa", "RXA Administered Units", "Name of Coding System", null, convertNameOfCodingSystem(immunz.Units.CodingSystem));
                }
            } else if (immunz.Units == null && !String.IsNullOrEmpty(immunz.Amount))
            {
                if (!immunz.Amount.Equals("999"))
                {
                    mustBeNewVaxIfUnitsIsMissing = true;
                }
                else
                    mustBeNewVaxIfUnitsIsMissing = false;
            } else // amount or unit is missing
            {
                if (!mustBeNewVaxIfUnitsIsMissing)
                {
                    wrap.addError("An Immunization's Administered Unit code.");

                    return wrap;
                }
            }

            // set if notes code exists
            if (immunz.NotesCode != null)
            {
                rxa_seg.addField("rxa", "RXA Administered Notes", "Identifier", null, immunz.NotesCode.Code);
                rxa_seg.addField("rxa", "RXA Administered Notes", "Text", null, immunz.NotesCode.Name);
                // Notes are written whenever a notes code exists, whatever its value.
                rxa_seg.addField("rxa", "RXA Administered Notes", "Name of Coding System", null, convertNameOfCodingSystem(immunz.NotesCode.CodingSystem));
            }
            
            /** ADMINISTERING PROVIDER **/
            if (immunz.AdministeringProvider != null && immunz.AdministeringProvider.Person != null)
            {
                ExtendedCompositePerson adminstProvPerson = immunz.AdministeringProvider.Person;

                // only alter the xml doc if last names exists (the minimum requirement)
                if (adminstProvPerson.LastName != null && !String.IsNullOrEmpty(adminstProvPerson.LastName.Surname))
                {
                    rxa_seg.addField("rxa", "RXA Administering Provider", "ID Number", null, adminstProvPerson.IdNumber);
                    rxa_seg.addField("rxa", "RXA Administering Provider", "Family Name", "Surname", adminstProvPerson.LastName.Surname);
                    rxa_seg.addField("rxa", "RXA Administering Provider", "Given Name", null, adminstProvPerson.FirstName);

                    // Only add if valid
                    if (!String.IsNullOrEmpty(adminstProvPerson.GivenNamesOther))
                    {
                        rxa_seg.addField("rxa", "RXA Administering Provider", "Second and Further Given Names or Intitials", null, adminstProvPerson.GivenNamesOther);
                    }

                    // HIERARCHIC DESIGNATOR of accession id
                    if (adminstProvPerson.AssigningAuthority != null)
                    {
                        HierarchicalDesignator hierDesignator = adminstProvPerson.AssigningAuthority;

                        rxa_seg.addField("rxa", "RXA Administering Provider", "Assigning Authority", "Namespace ID", hierDesignator.NamespaceId);

                        rxa_seg.addField("rxa", "RXA Administering Provider", "Assigning Authority", "Universal ID", hierDesignator.UniversalId);

                        rxa_seg.addField("rxa", "RXA Administering Provider", "Assigning Authority", "Universal ID Type", hierDesignator.UniversalIdType);
                    }

                    rxa_seg.addField("rxa", "RXA Administering Provider", "Name Type Code", null, adminstProvPerson.NameType);
                }
            }

            /** ADMINISTERING LOCATION **/
            // Mandatory for CCHIT
            // "Expected in immunization bank ONLY if patient protection indicator set to 'Y'. Do not transmit name of facility if protection indicator set to 'Y'."
            // "Expected in immunization bank if confidential flag 'N'."
            if (!String.IsNullOrEmpty(comp.name))
            {
                // The administered-at location is the office name; a blank name leaves it out
                // without an error.
                rxa_seg.addField("rxa", "RXA Administered-at Location", "Facility", "Namespace ID", comp.name);
            }

            // Lot number and manufacturer are enforced only for notes code "00". This is the same
            // code that triggers the VFC observation check in createVxuMessage.
            bool mustBeNewVaxIfLotOrManufacturerIsMissing = false;
            // if the notes code contains a code == 00
            if (immunz.NotesCode != null && !String.IsNullOrEmpty(immunz.NotesCode.Code) && immunz.NotesCode.Code.Equals("00"))
            {
                mustBeNewVaxIfLotOrManufacturerIsMissing = true;
            }

            // State health department Lot Number
            if (!String.IsNullOrEmpty(immunz.Lot))
            {
                rxa_seg.addField("rxa", "RXA Substance Lot Number", null, null, immunz.Lot);
            } else if (String.IsNullOrEmpty(immunz.Lot))
            {
                if (mustBeNewVaxIfLotOrManufacturerIsMissing)
                {
                    wrap.addError("A new Immunization is missing a Substance Lot Number.");

                    return wrap;
                }
            }

            if (immunz.SubstanceExpirationDate != null)
            {
                rxa_seg.addField("rxa", "RXA Substance Expiration Date", "Time", null, immunz.SubstanceExpirationDate.Value.ToString("yyyyMMdd"));
            } 
            
            // Can't be sent if acithe assessment data  in in Pre-hep b code OR NOTES CODE = 032, 035, 036 adult
            if (immunz.Manufacturer != null)
            {
                rxa_seg.addField("rxa", "RXA Substance Manufacturer Name", "Identifier", null, immunz.Manufacturer.Code);

                rxa_seg.addField("rxa", "RXA Substance Manufacturer Name", "Text", null, immunz.Manufacturer.Name);

                // The manufacturer coding system is always MVX, regardless of what is stored.
                rxa_seg.addField("rxa", "RXA Substance Manufacturer Name", "Name of Coding System", null, "MVX");
            } else if (immunz.Manufacturer == null)
            {
                if (mustBeNewVaxIfLotOrManufacturerIsMissing)
                {
                    wrap.addError("A new Immunization is missing a Substance Manufacturer Name.");

                    return wrap;
                }
            }

            // Refusal Reason
            if (immunz.RefusalCode != null && !String.IsNullOrEmpty(immunz.RefusalCode.Code))
            {
                rxa_seg.addField("rxa", "RXA Substance Refusal Reason", "Identifier", null, immunz.RefusalCode.Code);
                rxa_seg.addField("rxa", "RXA Substance Refusal Reason", "Text", null, immunz.RefusalCode.Name);
                // The refusal coding system comes from SelectableItem.refusalSystem, not from the
                // stored code.
                rxa_seg.addField("rxa", "RXA Substance Refusal Reason", "Name of Coding System", null, SelectableItem.refusalSystem);

            }

            // Status
            // CP = complete, PA = partially administered, NA = not administered
            rxa_seg.addField("rxa", "RXA Completion Status", null, null, immunz.CompletionStatus);

            // Action code ==> Add, Delete, or Update this next line
            rxa_seg.addField("rxa", "RXA Action Code", null, null, immunz.ActionCode);


            wrap.addSegment(rxa_seg);

            return wrap;
        }

        /// <summary>
        /// The route is what makes the segment: with no route code the method returns without an
        /// error and without an RXR. The site is written as stored, without
        /// convertNameOfCodingSystem.
        /// </summary>
        private static Wrapper createRXR(Wrapper wrap, Immunization immunz)
        {
            Segment rxr_seg = new Segment("rxr");

            // ROUTE
            if (immunz.RouteCode != null)
            {
                rxr_seg.addField("rxr", "RXR Route", "Identifier", null, immunz.RouteCode.Code);

                rxr_seg.addField("rxr", "RXR Route", "Text", null, immunz.RouteCode.Name);

                rxr_seg.addField("rxr", "RXR Route", "Name of Coding System", null, convertNameOfCodingSystem(immunz.RouteCode.CodingSystem));
            } else
            {
                // not fatal error - continue
                return wrap;
            }

            // ADMINISTRATION SITE
            if (immunz.SiteCode != null && immunz.SiteCode != null)
            {
                rxr_seg.addField("rxr", "RXR Administration Site", "Identifier", null, immunz.SiteCode.Code);

                rxr_seg.addField("rxr", "RXR Administration Site", "Text", null, immunz.SiteCode.Name);

                rxr_seg.addField("rxr", "RXR Administration Site", "Name of Coding System", null, immunz.SiteCode.CodingSystem);
            }

            wrap.addSegment(rxr_seg);

            return wrap;
        }

        /// <summary>
        /// This method aims to fix the incorrect naming convention used to store the code systems
        /// into the database. The original string is passed through and is altered label the way the
        /// HL-7 system accepts them. The altered name is returned. If a case that has not been coded
        /// before appears, the original name of the nameOfCodingSystem is used.
        /// </summary>
        /// <param name="nameOfCodingSystem">The improper name of the coding system</param>
        /// <returns>The corrected name of the coding system</returns>
        private static string convertNameOfCodingSystem(string nameOfCodingSystem)
        {
            // Matching is exact and case-sensitive. "LOINC" and "LNC" give "LN", and "SNOMEDCT" or
            // the SNOMED CT OID give "SCT". Any unlisted spelling, such as "loinc", comes back
            // unchanged. A null name matches no case and is returned as null.
            string altName = nameOfCodingSystem;

            switch (altName)
            {
                // For SNOMED items, where the code system name is incorrect
                case "SNOMED CT":
                case "SNOMEDCT":
                case "2.16.840.1.113883.6.96":
                    {
                        return "SCT";
                    }
                case "2.16.840.1.113883.12.292":
                    {
                        return "CVX";
                    }
                case "2.16.840.1.113883.12.162":
                    {
                        return "HL70162";
                    }
                case "LNC":
                case "LOINC":
                    {
                        return "LN";
                    }
                case "":
                case "ICD9":
                case "ICD9CM":
                case "2.16.840.1.113883.6.2":
                    {
                        return "I9CDX";
                    }
                default:
                    {
                        return nameOfCodingSystem;
                    }
            }
        }
    }
}
