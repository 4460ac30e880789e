/*
 * Builds and reads HL7 version 2.5.1 immunization messages with the NHapi library. It keeps the
 * pipe-encoded text, its structure name and the parsed object together on one serializable record.
 * Generation starts from a caller-filled Generator.Input and goes through Generator, which builds
 * a QBP_Q11 query from patient demographics and routing identifiers. It encodes that query into
 * the record's Message and returns an audit-log wrapper for the patient data it copied. Reading
 * goes the other way: Reader parses Message, picks a handler by the structure name, and writes
 * error text into a NORMETOErrorTracker or DataTables into ReaderOutput. Both nested classes write
 * straight into the record's private fields, so each read or generate call replaces what an
 * earlier call left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using normeto.opti.utilities;

using normeto.opti.uts;


using normeto.opti.allscript;

using NORMETOAdmin = normeto.libs.NORMETOAdmin;

using System.Xml.Serialization;

using NHapi.Base.Parser;
using NHapi.Base.Log;
using NHapi.Base.Model;
using NHapi.Base.Util;
using NHapi.Base;
using NHapi.Model.V251.Message;
using NHapi.Model.V251;
using NHapi.Model.V251.Segment;
using NHapi.Model.V251.Datatype;

using normeto.opti.umls.restful;

namespace normeto.libs
{
    /// <summary>
    /// Holds one HL7 message for an account. Only the properties marked XmlElement take part in XML
    /// serialization. The parsed IMessage, the structure name and the reader results live only in
    /// memory and are filled again by read or generate.
    /// </summary>
    [Serializable]
    [XmlType("hl7_message")]
    public class hl7_message
       {
        #region fields

            //nonserializable fields
            [XmlIgnore]
            private hl7_message_type type;
            [XmlIgnore]
            private string messageControlId;
            [XmlIgnore]
            private DateTime? date;
            /// <summary>
            /// Raw pipe-encoded text of the message. read may rewrite its line endings in place
            /// before parsing, so the stored text can change just by being read.
            /// </summary>
            [XmlIgnore]
            private string message;
            [XmlIgnore]
            private int acctid;
            /// <summary>
            /// Structure name the parser found during read, such as ACK or RSP_K11. It stays null
            /// until read runs, and nothing in this class serializes it back in.
            /// </summary>
            [XmlIgnore]
            private string msgTypeStr;
            /// <summary>
            /// Parsed or generated NHapi object. It is marked NonSerialized as well as XmlIgnore,
            /// so binary serialization skips it too and a deserialized record has no parsed form
            /// until read or generate runs again.
            /// </summary>
            [NonSerialized, XmlIgnore]
            private IMessage imsg;

            /// <summary>
            /// Tables from the most recent read. Every read call replaces them with a fresh Output
            /// before doing anything else.
            /// </summary>
            [XmlIgnore]
            private Reader.Output readerOutput;

        #endregion

        #region Properties

            //nonserializable properties
            [XmlIgnore]
            public hl7_message_type Type
            {
                get { return type; }
                set { this.type = value; }
            }
            /// <summary>
            /// Serializes the enum as its numeric value under the element name type. The setter
            /// casts any int back without checking that it names a defined member, so an unknown
            /// number survives a round trip as an unnamed enum value.
            /// </summary>
            [XmlElement("type")]
            public int TypeInt
            {
                get { return (int)this.type; }
                set { this.type = (hl7_message_type)value; }
            }
            [XmlElement("mcid")]
            public string MessageControlId
            {
                get { return messageControlId; }
                set { messageControlId = value; }
            }
            [XmlElement("dt")]
            public DateTime? Date
            {
                get { return date; }
                set { date = value; }
            }
            [XmlElement("msg")]
            public string Message
            {
                get { return message; }
                set { message = value; }
            }
            [XmlElement("acctid")]
            public int Acctid
            {
                get { return acctid; }
                set { acctid = value; }
            }
            [XmlElement("mt")]
            public string MsgTypeStr
            {
                get { return msgTypeStr; }
            }
            [XmlIgnore]
            public IMessage Imsg
            {
                get { return imsg; }
            }

            [XmlIgnore]
            public Reader.Output ReaderOutput
            {
                get { return readerOutput; }
            }

        #endregion

        #region Constructors

            /// <summary>
            /// The parameterless constructor lets XmlSerializer create an instance before it fills
            /// the XmlElement properties.
            /// </summary>
            public hl7_message()
                : base()
            {
            }
            /// <summary>
            /// Stores the five persisted values exactly as given, with no validation. msgTypeStr,
            /// imsg and readerOutput stay unset until read or generate runs.
            /// </summary>
            public hl7_message(int acctid, hl7_message_type type, DateTime? date, string messageControlId, string message)
                : this()
            {
                this.acctid = acctid;
                this.type = type;
                this.date = date;
                this.messageControlId = messageControlId;
                this.message = message;
            }

        #endregion

        #region Overriden Methods

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            /// <summary>
            /// Any object that is not an hl7_message, null included, is unequal. Otherwise the call
            /// goes through the typed overload and then the static field comparison.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null || !(obj is hl7_message)) return false;
                return this.Equals((hl7_message)obj);
            }

        #endregion

        #region IEquatable Methods

            public bool Equals(hl7_message other)
            {
                if (other == null) return false;
                return hl7_message.Equals(this, other);
            }
            /// <summary>
            /// Compares field by field: type, control ID, date and message text must all match. Two
            /// records that differ only in acctid or in parse results therefore count as equal. The
            /// == null tests compare references because the class defines no operator, so they do
            /// not call back into Equals. Two null records are equal, and exactly one null is
            /// unequal.
            /// </summary>
            public static bool Equals(hl7_message a, hl7_message b)
            {
                if (a == null && b == null) return true;
                if ((a == null && b != null) || (a != null && b == null)) return false;

                //type
                if (!object.Equals(a.type, b.type)) return false;
                //messageControlId
                if (!string.Equals(a.messageControlId, b.messageControlId)) return false;
                //date
                if (!object.Equals(a.date, b.date)) return false;
                //message
                if (!string.Equals(a.message, b.message)) return false;

                //all comparisons pass
                return true;
            }

        #endregion

        #region generate

            /// <summary>
            /// Parses Message with a fresh tracker and returns that tracker's ContainsFatalError.
            /// Because it calls read, it also replaces msgTypeStr, imsg and ReaderOutput on this
            /// record, and it may rewrite Message's line endings.
            /// </summary>
            public bool containsErrors()
            {
                NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();

                this.read(errorTracker);

                return errorTracker.ContainsFatalError;
            }

            /// <summary>
            /// Runs a Generator over this record. alAddWrap stays null whenever the generator
            /// builds nothing, which covers every type other than Immunization_Query.
            /// </summary>
            public void generate(Generator.Input input, NORMETOErrorTracker errorTracker, out AuditLog_RecordAction.AddWrapper alAddWrap)
            {
                alAddWrap = null;
                Generator gen = new Generator(input, this, errorTracker);
                gen.generate(out alAddWrap);
            }

            /// <summary>
            /// Event payload that pairs a generated message with the audit wrapper for the data
            /// copied into it. Both are stored as passed in, with no checks.
            /// </summary>
            public class GeneratedEventArgs : EventArgs
            {
                private hl7_message hl7Msg;
                public AuditLog_RecordAction.AddWrapper alAddWrapHl7Msg;

                //nonserializable
                public hl7_message Hl7Msg { get { return this.hl7Msg; } }

                public GeneratedEventArgs(hl7_message hl7Msg, AuditLog_RecordAction.AddWrapper alAddWrapHl7Msg)
                {
                    this.hl7Msg = hl7Msg;
                    this.alAddWrapHl7Msg = alAddWrapHl7Msg;
                }
            }

            /// <summary>
            /// Builds an outgoing message from Input straight into the given hl7_message's fields.
            /// All three constructor arguments must be non-null, or generate returns without doing
            /// anything.
            /// </summary>
            public class Generator
            {
                private Input input;
                private hl7_message hl7Msg;
                private NORMETOErrorTracker errorTracker;

                /// <summary>
                /// Collects audit entries while the message is built. It starts null, is merged
                /// into during the build, and is handed back through generate's out parameter.
                /// </summary>
                private AuditLog_RecordAction.AddWrapper alAddWrap;
                
                
                public Generator(Input input, hl7_message hl7Msg, NORMETOErrorTracker errorTracker)
                {
                    this.input = input;
                    this.hl7Msg = hl7Msg;
                    this.errorTracker = errorTracker;
                }
                /// <summary>
                /// Stamps Input.date with the current clock time, overwriting any value the caller
                /// set, then builds the message for the record's type. Only Immunization_Query
                /// leads to a build. For any other type the record is left unchanged and alAddWrap
                /// comes back null.
                /// </summary>
                public void generate(out AuditLog_RecordAction.AddWrapper alAddWrap)
                {
                    alAddWrap = null;

                    // A null argument produces no message and a null wrapper, and nothing is
                    // written to the tracker to say so.
                    if (input == null || hl7Msg == null || errorTracker == null) return;

                    input.date = NORMETOClock.getNow();
                    
                    if(hl7Msg.type.Equals(hl7_message_type.Immunization_Query))
                        this.generate_QPB_Q11();

                    alAddWrap = this.alAddWrap;
                    
                }

                #region QBP_Q11 (Immunization History and Forecast

                    /// <summary>
                    /// Fills the MSH header, the QPD query parameters and the RCP response control
                    /// of a QBP_Q11 query, records an audit entry for the demographics it copies,
                    /// and then encodes the result. Input.patW and its pat must be non-null because
                    /// they are used without checks. Every other Input member is optional, and a
                    /// null leaves the matching fields empty.
                    /// </summary>
                    public void generate_QPB_Q11()
                    {
                        QBP_Q11 qbp = new QBP_Q11();

                        //MSH
                            qbp.MSH.EncodingCharacters.Value = new StringBuilder().Append("^~\\&").ToString();

                            // Each hierarchical designator is copied component by component only
                            // when it is present, so an absent sender or receiver leaves that
                            // whole MSH field blank.
                            if (input.sendingApplication != null)
                            {
                                qbp.MSH.SendingApplication.NamespaceID.Value = input.sendingApplication.NamespaceId;
                                qbp.MSH.SendingApplication.UniversalID.Value = input.sendingApplication.UniversalId;
                                qbp.MSH.SendingApplication.UniversalIDType.Value = input.sendingApplication.UniversalIdType;
                            }

                            if (input.sendingFacility != null)
                            {
                                qbp.MSH.SendingFacility.NamespaceID.Value = input.sendingFacility.NamespaceId;
                                qbp.MSH.SendingFacility.UniversalID.Value = input.sendingFacility.UniversalId;
                                qbp.MSH.SendingFacility.UniversalIDType.Value = input.sendingFacility.UniversalIdType;
                            }

                            if (input.receivingApplication != null)
                            {
                                qbp.MSH.ReceivingApplication.NamespaceID.Value = input.receivingApplication.NamespaceId;
                                qbp.MSH.ReceivingApplication.UniversalID.Value = input.receivingApplication.UniversalId;
                                qbp.MSH.ReceivingApplication.UniversalIDType.Value = input.receivingApplication.UniversalIdType;
                            }

                            if (input.receivingFacility != null)
                            {
                                qbp.MSH.ReceivingFacility.NamespaceID.Value = input.receivingFacility.NamespaceId;
                                qbp.MSH.ReceivingFacility.UniversalID.Value = input.receivingFacility.UniversalId;
                                qbp.MSH.ReceivingFacility.UniversalIDType.Value = input.receivingFacility.UniversalIdType;
                            }

                            // Uses the date that generate just stamped, so the header time is the
                            // build time rather than anything the caller supplied.
                            qbp.MSH.DateTimeOfMessage.Time.Value = ccdWrapper.formatTime(input.date);

                            qbp.MSH.MessageType.MessageCode.Value = "QBP";
                            qbp.MSH.MessageType.TriggerEvent.Value = "Q11";
                            qbp.MSH.MessageType.MessageStructure.Value = "QBP_Q11";

                            // A caller-supplied control ID wins. A null or empty one falls back to
                            // the number returned by NORMETOAdmin.Admin.updateMessageCountHL7,
                            // converted to text.
                            string messageControlId = null;
                            if (!string.IsNullOrEmpty(input.messageControlId))
                                messageControlId = input.messageControlId;
                            else
                                messageControlId = NORMETOAdmin.Admin.updateMessageCountHL7().ToString();                            
                            
                            qbp.MSH.MessageControlID.Value = messageControlId;
                            // Copying the ID back onto the record keeps MessageControlId equal to
                            // the ID written into the encoded header.
                            hl7Msg.messageControlId = messageControlId;

                            qbp.MSH.ProcessingID.ProcessingID.Value = "P";

                            qbp.MSH.VersionID.VersionID.Value = "2.5.1";

                            // Both acknowledgment types are optional; a null leaves its field
                            // empty.
                            if (input.acceptAckType != null)
                                qbp.MSH.AcceptAcknowledgmentType.Value = input.acceptAckType.value;
                            if (input.appAckType != null)
                                qbp.MSH.ApplicationAcknowledgmentType.Value = input.appAckType.value;

                        // Fills the first repetition of the message profile identifier with fixed
                        // values.
                        EI eiMsh21 = qbp.MSH.GetMessageProfileIdentifier(0);
                            eiMsh21.EntityIdentifier.Value = "Z44";
                            eiMsh21.NamespaceID.Value = "CDCPHINVS";

                        //Sending Responsible Organization (MSH-22), "Sending IIS HL7 related contact information".
                        Varies msh22 = null;
                        XON xon = null;
                        // MSH-22 is fetched with GetField as a Varies and given a new XON as its
                        // data, so its components can be set through the typed XON accessors. The
                        // whole field stays empty when no sending organization is given.
                        // Organization name and identifier are copied even when null, while the
                        // assigning authority and type code are copied only when present.
                        if(input.sendingResponsibleOrganization != null)
                        {
                            msh22 = (Varies)qbp.MSH.GetField(22, 0);
                                msh22.Data = new XON(qbp);
                            xon = (XON)msh22.Data;

                            xon.OrganizationName.Value = input.sendingResponsibleOrganization.organizationName;

                            if (input.sendingResponsibleOrganization.assigningAuthority != null)
                            {
                                xon.AssigningAuthority.NamespaceID.Value = input.sendingResponsibleOrganization.assigningAuthority.NamespaceId;
                                xon.AssigningAuthority.UniversalID.Value = input.sendingResponsibleOrganization.assigningAuthority.UniversalId;
                                xon.AssigningAuthority.UniversalIDType.Value = input.sendingResponsibleOrganization.assigningAuthority.UniversalIdType;
                            }

                            if (input.sendingResponsibleOrganization.identifierTypeCode != null)
                                xon.IdentifierTypeCode.Value = input.sendingResponsibleOrganization.identifierTypeCode.value; 

                            xon.OrganizationIdentifier.Value = input.sendingResponsibleOrganization.organizationIdentifier;
                        }

                        //Receiving Responsible Organization (MSH-23), "The coordinating organization for the receiving immunization information system."
                        Varies msh23 = null;
                        // Same pattern as MSH-22, for the receiving side. The xon variable is
                        // reused, so after this block it refers to MSH-23's data.
                        if (input.receivingResponsibleOrganization != null)
                        {
                            msh23 = (Varies)qbp.MSH.GetField(23, 0);
                                msh23.Data = new XON(qbp);
                            xon = (XON)msh23.Data;

                            xon.OrganizationName.Value = input.receivingResponsibleOrganization.organizationName;

                            if (input.receivingResponsibleOrganization.assigningAuthority != null)
                            {
                                xon.AssigningAuthority.NamespaceID.Value = input.receivingResponsibleOrganization.assigningAuthority.NamespaceId;
                                xon.AssigningAuthority.UniversalID.Value = input.receivingResponsibleOrganization.assigningAuthority.UniversalId;
                                xon.AssigningAuthority.UniversalIDType.Value = input.receivingResponsibleOrganization.assigningAuthority.UniversalIdType;
                            }

                            if (input.receivingResponsibleOrganization.identifierTypeCode != null)
                                xon.IdentifierTypeCode.Value = input.receivingResponsibleOrganization.identifierTypeCode.value; 

                            xon.OrganizationIdentifier.Value = input.receivingResponsibleOrganization.organizationIdentifier;
                        }

                        //submit the audit log file for everything selected in PatientWithInfo
                            AuditLog_RecordAction alPatWInfoOld = new AuditLog_RecordAction(input.patW.pat.acctid, null, false, null, null, "patients", 0, NORMETOAdmin.DataType.Patient);
                            // The audit record targets the patient's account with only the
                            // Demographics sub-type. It is converted with a Copy action, then
                            // merged into the generator's alAddWrap by reference, and generate
                            // later returns that field to the caller.
                            alPatWInfoOld.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics};
                            AuditLog_RecordAction.AddWrapper alAddWrapPatWInfoOld = new AuditLog_RecordAction.AddWrapper(alPatWInfoOld);
                            AuditLog_RecordAction.convertAndAdd2(alAddWrapPatWInfoOld, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->QPD segment");

                            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapPatWInfoOld);

                        //QPD
                            qbp.QPD.MessageQueryName.Identifier.Value = "Z44";
                            qbp.QPD.MessageQueryName.Text.Value = "Request Evaluated History and Forecast";
                            qbp.QPD.MessageQueryName.NameOfCodingSystem.Value = "CDCPHINVS";

                            qbp.QPD.QueryTag.Value = "IZ-1.1-2015";

                            //QPD-3 "The patient identifier is the requester's unique ID for the patient"    
                            Varies qpd3 = (Varies)qbp.QPD.GetField(3, 0);
                                // QPD fields from the third on are reached as Varies here, so each
                                // gets a concrete data type before its components are set. QPD-3
                                // carries the account id as the ID number, with type code MR.
                                qpd3.Data = new CX(qbp);
                            CX cx = (CX)qpd3.Data;
                            cx.IDNumber.Value = input.patW.pat.acctid.ToString();
                            
                            // The assigning authority is optional; without it QPD-3 has only the
                            // number and the type code.
                            if(input.patientIdAssigningAuthority != null)
                            {
                                cx.AssigningAuthority.NamespaceID.Value = input.patientIdAssigningAuthority.NamespaceId;
                                cx.AssigningAuthority.UniversalID.Value = input.patientIdAssigningAuthority.UniversalId;
                                cx.AssigningAuthority.UniversalIDType.Value = input.patientIdAssigningAuthority.UniversalIdType;
                            }
                            
                            cx.IdentifierTypeCode.Value = "MR";

                            //QPD-4
                            Varies qpd4 = (Varies)qbp.QPD.GetField(4, 0);
                                qpd4.Data = new XPN(qbp);
                            XPN xpn = (XPN)qpd4.Data;
                            // Last and first names are copied only when non-null. For the further
                            // given names, givenNamesOther comes first and the middle name is used
                            // only when that is empty. Example: an empty givenNamesOther with
                            // middle name Q puts Q in that component.
                            if (input.patW.pat.patient_last_name != null)
                                xpn.FamilyName.Surname.Value = input.patW.pat.patient_last_name;
                            if (input.patW.pat.patient_first_name != null)
                                xpn.GivenName.Value = input.patW.pat.patient_first_name;
                            if(!String.IsNullOrEmpty(input.patW.pat.givenNamesOther))
                                xpn.SecondAndFurtherGivenNamesOrInitialsThereof.Value = input.patW.pat.givenNamesOther;
                            else if(!String.IsNullOrEmpty(input.patW.pat.patient_middle_name))
                                xpn.SecondAndFurtherGivenNamesOrInitialsThereof.Value = input.patW.pat.patient_middle_name;
                            
                            // nameType is always written, as its ToString text.
                            xpn.NameTypeCode.Value = input.patW.pat.nameType.ToString();
                            
                            //QPD-5
                            Varies qpd5 = (Varies)qbp.QPD.GetField(5, 0);
                                qpd5.Data = new XPN(qbp);
                            xpn = (XPN)qpd5.Data;
                                // The field is created even when there is no maiden name, so QPD-5
                                // is then encoded empty. When a maiden name exists, it is written
                                // with name type M.
                                if (!string.IsNullOrEmpty(input.patW.pat.mothersMaidenName))
                                {
                                    xpn.FamilyName.Surname.Value = input.patW.pat.mothersMaidenName;
                                    xpn.NameTypeCode.Value = "M";
                                }


                            //QPD-6 "Patient's birthday"
                            Varies qpd6 = (Varies)qbp.QPD.GetField(6, 0);
                                qpd6.Data = new TS(qbp);
                            TS ts = (TS)qpd6.Data;
                            // The birthday is formatted as yyyyMMdd, so 4 March 2015 becomes
                            // 20150304. A null birthday leaves QPD-6 empty.
                            if (input.patW.pat.birthday.HasValue)
                                ts.Time.Set(input.patW.pat.birthday.Value, "yyyyMMdd");

                            //QPD-7 "The patient’s sex"
                            Varies qpd7 = (Varies)qbp.QPD.GetField(7, 0);
                                qpd7.Data = new SI(qbp);
                            SI si = (SI)qpd7.Data;
                            // Sex is written as its text form and skipped when that text is empty
                            // or a single space.
                            if (!string.IsNullOrEmpty(input.patW.pat.patient_sex.ToString()) && input.patW.pat.patient_sex != ' ')
                                si.Value = input.patW.pat.patient_sex.ToString();

                            //QPD-8 "Patient’s address"
                            Varies qpd8 = (Varies)qbp.QPD.GetField(8, 0);
                                qpd8.Data = new XAD(qbp);
                            XAD xad = (XAD)qpd8.Data;

                            // Each address part is copied only when non-null; address2 goes into
                            // the other-designation component.
                            if (input.patW.pat.patient_address1 != null)
                                xad.StreetAddress.StreetOrMailingAddress.Value = input.patW.pat.patient_address1;
                            if (input.patW.pat.patient_address2 != null)
                                xad.OtherDesignation.Value = input.patW.pat.patient_address2;
                            if (input.patW.pat.patient_zip != null)
                                xad.ZipOrPostalCode.Value = input.patW.pat.patient_zip;
                            if (input.patW.pat.patient_city != null)
                                xad.City.Value = input.patW.pat.patient_city;
                            if (input.patW.pat.patient_state != null)
                                xad.StateOrProvince.Value = input.patW.pat.patient_state;
                            if (input.patW.pat.addressType != null)
                                xad.AddressType.Value = input.patW.pat.addressType;
                            // An empty or null country is replaced by USA, so QPD-8 always carries
                            // a country.
                            if(!string.IsNullOrEmpty(input.patW.pat.country))
                                xad.Country.Value = input.patW.pat.country;
                            else
                                xad.Country.Value = "USA"; //Defaulting to USA

                            //QPD-9 "Patient’s phone number(s)"
                            Varies qpd9 = (Varies)qbp.QPD.GetField(9, 0);
                                qpd9.Data = new XTN(qbp);
                            XTN xtn = (XTN)qpd9.Data;

                            // Phone data is written only when a use code exists. For NET the value
                            // goes into the email component. For any other use code the patient's
                            // helper methods split it into area code and local number. The
                            // equipment type is optional in both cases.
                            if (!string.IsNullOrEmpty(input.patW.pat.phoneNumberType))
                            {
                                xtn.TelecommunicationUseCode.Value = input.patW.pat.phoneNumberType;

                                if(!string.IsNullOrEmpty(input.patW.pat.primaryCommDevice))
                                    xtn.TelecommunicationEquipmentType.Value = input.patW.pat.primaryCommDevice;

                                if (input.patW.pat.phoneNumberType.Equals("NET"))
                                    xtn.EmailAddress.Value = input.patW.pat.getEmailAddress();
                                    
                                else
                                {
                                    xtn.AreaCityCode.Value = input.patW.pat.getAreaCode();
                                    xtn.LocalNumber.Value = input.patW.pat.getLocalPhoneNumber();
                                }
                            }

                            //Multiple Birth
                            if (input.patW.pat.multipleBirth != null)
                            {
                                // The multiple-birth indicator is stored as an ID-typed value.
                                // Birth order is added in QPD-11 only when the indicator is
                                // exactly Y, so N or any other value leaves QPD-11 out.
                                Varies qpd10 = (Varies)qbp.QPD.GetField(10, 0);
                                    qpd10.Data = new NHapi.Model.V251.ID(qbp, 136);
                                NHapi.Model.V251.ID birthOrder = (NHapi.Model.V251.ID)qpd10.Data;
                                birthOrder.Value = input.patW.pat.multipleBirth;

                                if (input.patW.pat.multipleBirth.Equals("Y"))
                                {
                                    Varies qpd11 = (Varies)qbp.QPD.GetField(11, 0);
                                    qpd11.Data = new NM(qbp);
                                    NM nm = (NM)qpd11.Data;
                                    nm.Value = input.patW.pat.birthOrder;
                                }
                            }

                        //RCP
                            qbp.RCP.QueryPriority.Value = "I";
                            // Asks for an immediate answer limited to one record. The unit is
                            // given as code RD with text Records.
                            qbp.RCP.QuantityLimitedRequest.Quantity.Value = "1";
                            qbp.RCP.QuantityLimitedRequest.Units.Identifier.Value = "RD";
                            qbp.RCP.QuantityLimitedRequest.Units.Text.Value = "Records";
                            qbp.RCP.QuantityLimitedRequest.Units.NameOfCodingSystem.Value = "HL70126";

                        //link IMessage obj to hl7 message
                        hl7Msg.imsg = qbp;
                        // imsg is set before encoding, so the record keeps both the NHapi object
                        // and the pipe-delimited text produced from it.
                        hl7Msg.Message = new PipeParser().Encode(hl7Msg.imsg);
                    }

                #endregion

                #region Input

                    /// <summary>
                    /// Caller-filled parameters for one generation run. Every member except patW
                    /// may be null, and generate overwrites date.
                    /// </summary>
                    public class Input
                    {
                        public DateTime date;
                        public PatientWithInfo patW;
                        public string messageControlId;

                        public HierarchicalDesignator sendingApplication;
                        public HierarchicalDesignator sendingFacility;
                        public HierarchicalDesignator receivingApplication;
                        public HierarchicalDesignator receivingFacility;
                        public HL7_XON sendingResponsibleOrganization;
                        public HL7_XON receivingResponsibleOrganization;
                        
                        public HL7_ID acceptAckType;
                        public HL7_ID appAckType;

                        public HierarchicalDesignator patientIdAssigningAuthority;
                        
                    }

                #endregion
            }

        #endregion

        #region read

            /// <summary>
            /// Creates a Reader for this record and runs it. Results land in ReaderOutput,
            /// msgTypeStr and imsg, and problems go to errorTracker.
            /// </summary>
            public void read(NORMETOErrorTracker errorTracker)
            {
                Reader reader = new Reader(this, errorTracker);
                reader.read();
            }

            /// <summary>
            /// Parses the record's Message and turns supported structures into tracker text or
            /// DataTables stored on the record.
            /// </summary>
            public class Reader
            {
                private hl7_message hl7Msg;
                private NORMETOErrorTracker errorTracker;

                public Reader(hl7_message hl7Msg, NORMETOErrorTracker errorTracker)
                {
                    this.hl7Msg = hl7Msg;
                    this.errorTracker = errorTracker;
                }

                #region Read

                    /// <summary>
                    /// The order of steps matters. The structure name is read first from the raw
                    /// text, then the text is parsed into imsg, then the name selects a handler. A
                    /// failure in either of the first two steps records an error and stops, leaving
                    /// the new empty Output in place. A name that matches none of the branches also
                    /// leaves an Output whose table list is still null.
                    /// </summary>
                    public void read()
                    {
                        // Replacing Output first keeps tables from an earlier read out of this
                        // one.
                        this.hl7Msg.readerOutput = new Output();

                        PipeParser pp = new PipeParser();

                        //determine the message type
                        try { hl7Msg.msgTypeStr = pp.GetMessageStructure(hl7Msg.message); }
                        catch (Exception ex)
                        {
                            // The headline line is passed true and the detail lines false. Every
                            // parse failure below writes the same three lines.
                            NORMETOErrorTracker.addStr(errorTracker, "Error: Failed to decipher message type", true);
                            NORMETOErrorTracker.addStr(errorTracker, "\tException: " + ex.Message.ToString(), false);
                            if(ex.InnerException != null)
                                NORMETOErrorTracker.addStr(errorTracker, "\tInnerException: " + ex.InnerException.Message.ToString(), false);

                            return;
                        }

                        //parse the IMessage obj
                        try
                        {
                            //patch to convert \n to <CR>
                            if (hl7Msg.message.Contains("\n") && !hl7Msg.message.Contains("\r\n"))
                                hl7Msg.message = hl7Msg.message.Replace("\n", "\r\n");

                            // The conversion above turns bare line feeds into CR LF only when no
                            // CR LF appears anywhere, and it rewrites Message on the record
                            // itself. Text that already mixes both endings is left as it is. The
                            // structure name was read before this conversion, from the original
                            // text.
                            hl7Msg.imsg = pp.Parse(hl7Msg.message);
                        }
                        catch (Exception ex)
                        {
                            NORMETOErrorTracker.addStr(errorTracker, "Error: Failed to parse HL7 2.x message.", true);
                            NORMETOErrorTracker.addStr(errorTracker, "\tException: " + ex.Message.ToString(), false);
                            if(ex.InnerException != null)
                                NORMETOErrorTracker.addStr(errorTracker, "\tInnerException: " + ex.InnerException.Message.ToString(), false);

                            return;
                        }

                        // Names are compared exactly, and ADT_A04 and ADT_A08 share one handler.
                        if (string.Equals(hl7Msg.msgTypeStr, "ACK"))
                            read_ACK_V04();
                        else if (string.Equals(hl7Msg.msgTypeStr, "RSP_K11"))
                            read_RSP_K11();
                        else if (string.Equals(hl7Msg.msgTypeStr, "QBP_Q11"))
                            read_QBP_Q11();
                        else if (string.Equals(hl7Msg.msgTypeStr, "ADT_A04") || string.Equals(hl7Msg.msgTypeStr, "ADT_A08"))
                            read_ADT();
                        else if (string.Equals(hl7Msg.msgTypeStr, "ZMS^Z01"))
                            read_ZMS();
                    }

                #endregion

                #region read ACK (v.04)

                    /// <summary>
                    /// Reports an acknowledgement's errors. The control ID from MSA replaces the
                    /// record's MessageControlId, and each ERR repetition is written as a numbered
                    /// block. An ACK without ERR repetitions adds nothing to the tracker.
                    /// </summary>
                    private void read_ACK_V04()
                {
                    ACK ack = null;
                    try
                    {
                        // The cast throws when imsg is some other structure, and the catch turns
                        // that into an error entry.
                        ack = (ACK)(hl7Msg.imsg);
                    }
                    catch (Exception ex)
                    {
                        NORMETOErrorTracker.addStr(errorTracker, "Error: Failed to parse HL7 ACK message.", true);
                        NORMETOErrorTracker.addStr(errorTracker, "\tException: " + ex.Message.ToString(), false);
                        if (ex.InnerException != null)
                            NORMETOErrorTracker.addStr(errorTracker, "\tInnerException: " + ex.InnerException.Message.ToString(), false);

                        return;
                    }

                    hl7Msg.messageControlId = ack.MSA.MessageControlID.Value;

                    if (ack.ERRRepetitionsUsed > 0) //the acknowledgement reports errors in the sent message
                    {
                        errorTracker.addStr("Acknowledgement describes errors in the original message:", false);

                        // Only the numbered Error # line is passed true. Location, codes, severity
                        // and user message follow as detail lines, each only when it has content.
                        for (int e = 0; e < ack.ERRRepetitionsUsed; e++)
                        {
                            errorTracker.addStr("Error #" + (e + 1).ToString(), true);

                            ERR err = ack.GetERR(e);

                            if (err.ErrorLocationRepetitionsUsed > 0)
                            {
                                // Only the first error location is reported, even when several
                                // exist. Example output: Location: Segment Sequence: 1,
                                // Segment:PID, Field: 7, Field Repetition: 1, then component and
                                // sub-component only when they are non-empty.
                                ERL erl = err.GetErrorLocation(0);

                                StringBuilder ErrorLocation = new StringBuilder();
                                ErrorLocation.Append("Location: ");
                                ErrorLocation.Append("Segment Sequence: ").Append(erl.SegmentSequence.Value).Append(", ");
                                ErrorLocation.Append("Segment:").Append(erl.SegmentID.Value).Append(", ");
                                ErrorLocation.Append("Field: ").Append(erl.FieldPosition.Value).Append(", ");
                                ErrorLocation.Append("Field Repetition: ").Append(erl.FieldRepetition.Value).Append(", ");
                                if (!string.IsNullOrEmpty(erl.ComponentNumber.Value))
                                    ErrorLocation.Append("Component: ").Append(erl.ComponentNumber.Value).Append(", ");
                                if (!string.IsNullOrEmpty(erl.SubComponentNumber.Value))
                                    ErrorLocation.Append("Sub-Component: ").Append(erl.SubComponentNumber.Value);

                                errorTracker.addStr(ErrorLocation.ToString(), false);
                            }

                            // A coded element is reported only when its identifier is present.
                            // Text and coding system are appended when non-empty.
                            if (err.HL7ErrorCode != null && err.HL7ErrorCode.Identifier != null && !string.IsNullOrEmpty(err.HL7ErrorCode.Identifier.Value))
                            {
                                StringBuilder HL7ErrorCode = new StringBuilder();
                                HL7ErrorCode.Append("HL7 Error Code: ");
                                HL7ErrorCode.Append("Identifier: ").Append(err.HL7ErrorCode.Identifier.Value).Append(", ");
                                if (err.HL7ErrorCode.Text != null && !string.IsNullOrEmpty(err.HL7ErrorCode.Text.Value))
                                    HL7ErrorCode.Append("Text: ").Append(err.HL7ErrorCode.Text.Value).Append(", ");
                                if (err.HL7ErrorCode.NameOfCodingSystem != null && !string.IsNullOrEmpty(err.HL7ErrorCode.NameOfCodingSystem.Value))
                                    HL7ErrorCode.Append("Coding System: ").Append(err.HL7ErrorCode.NameOfCodingSystem.Value);

                                errorTracker.addStr(HL7ErrorCode.ToString(), false);
                            }
                            

                            if (err.Severity != null && !string.IsNullOrEmpty(err.Severity.Value))
                                errorTracker.addStr("Severity: " + err.Severity.Value, false);

                            // Uses the same format as the HL7 error code, under an Application
                            // Error Code label.
                            if (err.ApplicationErrorCode != null && err.ApplicationErrorCode.Identifier != null && !string.IsNullOrEmpty(err.ApplicationErrorCode.Identifier.Value))
                            {
                                StringBuilder ApplicationErrorCode = new StringBuilder();
                                ApplicationErrorCode.Append("Application Error Code: ");
                                ApplicationErrorCode.Append("Identifier: ").Append(err.ApplicationErrorCode.Identifier.Value).Append(", ");
                                if (err.ApplicationErrorCode.Text != null && !string.IsNullOrEmpty(err.ApplicationErrorCode.Text.Value))
                                    ApplicationErrorCode.Append("Text: ").Append(err.ApplicationErrorCode.Text.Value).Append(", ");
                                if (err.ApplicationErrorCode.NameOfCodingSystem != null && !string.IsNullOrEmpty(err.ApplicationErrorCode.NameOfCodingSystem.Value))
                                    ApplicationErrorCode.Append("Coding System: ").Append(err.ApplicationErrorCode.NameOfCodingSystem.Value);

                                errorTracker.addStr(ApplicationErrorCode.ToString(), false);
                            }

                            if (err.UserMessage != null && !string.IsNullOrEmpty(err.UserMessage.Value))
                                errorTracker.addStr(err.UserMessage.Value, false);
                        }
                    }
                }

                #endregion

                #region read RSP_K11 (Immunization History and Forecast)

                    /// <summary>
                    /// Turns an immunization history and forecast response into four DataTables:
                    /// patient information, schedule use, evaluated history and forecast. Each
                    /// table is added to ReaderOutput as soon as it is created. Because the list
                    /// keeps references, rows added later still appear there. The query status goes
                    /// to the tracker.
                    /// </summary>
                    private void read_RSP_K11()
                {
                    RSP_K11 rsp = null;
                    try
                    {
                        rsp = (RSP_K11)(hl7Msg.imsg);
                    }
                    catch (Exception ex)
                    {
                        NORMETOErrorTracker.addStr(errorTracker, "Error: Failed to parse HL7 RSP_K11 message.", true);
                        NORMETOErrorTracker.addStr(errorTracker, "\tException: " + ex.Message.ToString(), false);
                        if (ex.InnerException != null)
                            NORMETOErrorTracker.addStr(errorTracker, "\tInnerException: " + ex.InnerException.Message.ToString(), false);

                        return;
                    }

                    // The record's control ID becomes the one echoed in MSA, replacing any ID it
                    // had.
                    hl7Msg.messageControlId = rsp.MSA.MessageControlID.Value;

                    DataTable dtPat = new DataTable();
                        dtPat.TableName = "Patient Information";

                        DataColumn dc = new DataColumn("Patient Identifier", typeof(string));
                        dtPat.Columns.Add(dc);

                        dc = new DataColumn("Patient Name", typeof(string));
                        dtPat.Columns.Add(dc);

                        dc = new DataColumn("DOB", typeof(string));
                        dtPat.Columns.Add(dc);

                        dc = new DataColumn("Gender", typeof(string));
                        dtPat.Columns.Add(dc);

                        // The patient table is added first, so it is always the first entry when
                        // this handler runs; schedule use, history and forecast follow in that
                        // order.
                        ValneVo.Add<DataTable>(ref hl7Msg.readerOutput.infoDTList, dtPat);

                    Varies var = null;
                    GenericComposite gc = null;
                    StringBuilder sb = null;
                        GenericPrimitive gp = null;
                    // Reads the echoed query parameters. Each QPD field arrives as a Varies
                    // wrapping generic types, so components are taken by position: component 0 of
                    // field 3 is the identifier, and components 1, 2 and 0 of field 4 give first,
                    // further and last name.
                    if (rsp.QPD != null)
                    {
                        DataRow dr = dtPat.NewRow();

                        var = (Varies)rsp.QPD.GetField(3, 0);
                        gc = (GenericComposite)var.Data;

                        var = (Varies)NORMETOArray.getItemAtIndex<IType>(gc.Components, 0);
                        gp = (GenericPrimitive)var.Data;
                        if (!string.IsNullOrEmpty(gp.Value))
                            dr["Patient Identifier"] = gp.Value;

                        // Name parts are joined with single spaces in given, further, family
                        // order, and empty parts are skipped. For example, DOE^JOHN^Q becomes JOHN
                        // Q DOE, and DOE^JOHN becomes JOHN DOE.
                        sb = new StringBuilder();
                        var = (Varies)rsp.QPD.GetField(4, 0);
                        gc = (GenericComposite)var.Data;

                        var = (Varies)NORMETOArray.getItemAtIndex<IType>(gc.Components, 1);
                        gp = (GenericPrimitive)var.Data;
                        if (!string.IsNullOrEmpty(gp.Value))
                            sb.Append(gp.Value);

                        var = (Varies)NORMETOArray.getItemAtIndex<IType>(gc.Components, 2);
                        gp = (GenericPrimitive)var.Data;
                        if (!string.IsNullOrEmpty(gp.Value))
                        {
                            if (sb.Length > 0)
                                sb.Append(" ");
                            sb.Append(gp.Value);
                        }

                        var = (Varies)NORMETOArray.getItemAtIndex<IType>(gc.Components, 0);
                        gp = (GenericPrimitive)var.Data;
                        if (!string.IsNullOrEmpty(gp.Value))
                        {
                            if (sb.Length > 0)
                                sb.Append(" ");
                            sb.Append(gp.Value);
                        }

                        if (sb.Length > 0)
                            dr["Patient Name"] = sb.ToString();

                        // yyyyMMdd is reformatted as MM/dd/yyyy, so 20150304 becomes 03/04/2015.
                        // Text that does not parse leaves DOB empty.
                        var = (Varies)rsp.QPD.GetField(6, 0);
                        gp = (GenericPrimitive)var.Data;
                        if (!string.IsNullOrEmpty(gp.Value))
                        {
                            DateTime? dt = DateTimeHelpers.Parse(gp.Value, "yyyyMMdd");
                            if (dt.HasValue)
                                dr["DOB"] = dt.Value.ToString("MM/dd/yyyy");
                        }

                        var = (Varies)rsp.QPD.GetField(7, 0);
                        gp = (GenericPrimitive)var.Data;
                        // Only M and F are turned into words; any other sex code leaves Gender
                        // empty.
                        if (!string.IsNullOrEmpty(gp.Value))
                        {
                            string gender = null;
                            if (gp.Value.Equals("M"))   gender = "Male";
                            else if (gp.Value.Equals("F"))  gender = "Female";

                            if (gender != null)
                                dr["Gender"] = gender;
                        }

                        dtPat.Rows.Add(dr);
                    }

                    // Status text is written only when QAK carries a status. OK adds a no-errors
                    // note. TM and NF get an explanation and a fatal headline. Any other code is
                    // written as it is, with no note and no headline. Two blank lines separate
                    // this from earlier tracker text and from what follows.
                    if (rsp.QAK != null && rsp.QAK.QueryResponseStatus != null && !string.IsNullOrEmpty(rsp.QAK.QueryResponseStatus.Value))
                    {
                        sb = new StringBuilder("Query Response Status: ");
                        sb.Append(rsp.QAK.QueryResponseStatus.Value);
                        bool isFatal = false;
                        if (rsp.QAK.QueryResponseStatus.Value.Equals("OK") || rsp.QAK.QueryResponseStatus.Value.Equals(string.Empty))
                            sb.Append(" - No errors");
                        else if (rsp.QAK.QueryResponseStatus.Value.Equals("TM"))
                        {
                            sb.Append(" - To many patients that match the query critiera");
                            isFatal = true;
                        }
                        else if (rsp.QAK.QueryResponseStatus.Value.Equals("NF"))
                        {
                            sb.Append(" - No patients found that match the query criteria");
                            isFatal = true;
                        }

                        if (!errorTracker.ErrorMsg.Equals(string.Empty))
                            errorTracker.addLines(2);

                        if (isFatal)
                            errorTracker.addStr("The Query Response designates errors in the original message:", true);

                        errorTracker.addStr(sb.ToString(), false);

                        errorTracker.addLines(2);
                    }

                    //create the output datatables
                    DataTable dtSection1 = new DataTable();
                        dtSection1.TableName = "Evaluated Immunization History and Immunization Forecast";

                        dc = new DataColumn("Immunization Scheduled Use", typeof(string));
                        dtSection1.Columns.Add(dc);

                        ValneVo.Add<DataTable>(ref hl7Msg.readerOutput.infoDTList, dtSection1);


                    DataTable dtSection2 = new DataTable();
                        dtSection2.TableName = "Evaluated Immunization History";

                        dc = new DataColumn("Vaccine Group", typeof(string));
                        dtSection2.Columns.Add(dc);

                        dc = new DataColumn("Vaccine Administered", typeof(string));
                        dtSection2.Columns.Add(dc);

                        dc = new DataColumn("Date Administered", typeof(string));
                        dtSection2.Columns.Add(dc);

                        dc = new DataColumn("Valid Dose", typeof(string));
                        dtSection2.Columns.Add(dc);

                        dc = new DataColumn("Validity Reason", typeof(string));
                        dtSection2.Columns.Add(dc);

                        dc = new DataColumn("Completion Status", typeof(string));
                        dtSection2.Columns.Add(dc);

                        ValneVo.Add<DataTable>(ref hl7Msg.readerOutput.infoDTList, dtSection2);


                    DataTable dtSection3 = new DataTable();
                        dtSection3.TableName = "Immunization Forecast";

                        dc = new DataColumn("Vaccine Group", typeof(string));
                        dtSection3.Columns.Add(dc);

                        dc = new DataColumn("Due Date", typeof(string));
                        dtSection3.Columns.Add(dc);

                        dc = new DataColumn("Earliest Date to Give", typeof(string));
                        dtSection3.Columns.Add(dc);

                        dc = new DataColumn("Latest Date to Give", typeof(string));
                        dtSection3.Columns.Add(dc);

                        ValneVo.Add<DataTable>(ref hl7Msg.readerOutput.infoDTList, dtSection3);

                    //read in each segment: PID is skipped because its info is already gathered, otherwise extract dates/coded elements into rows.
                        //unknown vaccine (998) administration segments carry the forecast.
                        //write the converted values into the respective datatables for each section.     
                    DataRow drHistory = null;
                    DataRow drForecast = null;


                    List<string> imzSchedUse = null;

                    // Walks the named children of the response group in order. Only PID and names
                    // containing ORC start work here. Each ORC scans forward through the following
                    // names up to the next ORC, so RXA and OBX names are handled inside that inner
                    // scan and pass through this outer loop untouched.
                    if (NORMETOArray.NotNullOrEmpty<string>(rsp.ROW_DEFINITION.Names))
                    {
                        for (int i = 0; i < rsp.ROW_DEFINITION.Names.Length; i++)
                        {
                            string segName = rsp.ROW_DEFINITION.Names[i];

                            if(segName.Equals("PID"))
                            {
                                PID pid = (PID)rsp.ROW_DEFINITION.GetStructure(segName);
                            }
                            else if (segName.Contains("ORC"))
                            {
                                bool multVacs = false;
                                //This is a new history row, so finish up the old prior to starting a new one
                                if (drHistory != null)
                                {
                                    dtSection2.Rows.Add(drHistory);
                                    drHistory = null;
                                }

                                int repOut = 0;
                                // The text after ORC names the repetition group: ORC2 gives 2 and
                                // plain ORC gives an empty suffix. The inner scan pairs the ORC
                                // with RXA plus that same suffix, such as RXA2 or plain RXA.
                                string strRepOut = segName.Remove(0, 3);
                                if (!string.IsNullOrEmpty(strRepOut))
                                    int.TryParse(strRepOut, out repOut);

                                ORC orc = (ORC)rsp.ROW_DEFINITION.GetStructure(segName);

                                // unkVacc and multVacs are reset for each ORC group. Whether OBX
                                // values go to history or to forecast is therefore decided per
                                // group, by that group's RXA.
                                bool unkVacc = false;
                                for (int j = i + 1; j < rsp.ROW_DEFINITION.Names.Length; j++)
                                {
                                    string newSegName = rsp.ROW_DEFINITION.Names[j];

                                    if (newSegName.Contains("ORC"))
                                        break;

                                    //get the evaluated history and record ID.
                                    if (newSegName.Equals("RXA" + strRepOut))
                                    {
                                        RXA rxa = (RXA)rsp.ROW_DEFINITION.GetStructure(newSegName);

                                        // An RXA with a code other than 998 and non-empty text
                                        // starts a history row with vaccine name, date
                                        // administered as MM/dd/yyyy and, when it maps to text,
                                        // completion status. The code 998 switches the group to
                                        // forecast mode. An RXA that does neither leaves drHistory
                                        // null after the ORC flush, so that group's history OBX
                                        // values are dropped.
                                        if (!string.IsNullOrEmpty(rxa.AdministeredCode.Identifier.Value))
                                        {
                                            //Vaccine and Admin Date                                            
                                            if (!rxa.AdministeredCode.Identifier.Value.Equals("998") && !string.IsNullOrEmpty(rxa.AdministeredCode.Text.Value))
                                            {
                                                drHistory = dtSection2.NewRow();
                                                drHistory["Vaccine Administered"] = rxa.AdministeredCode.Text.Value;
                                                drHistory["Date Administered"] = rxa.DateTimeStartOfAdministration.Time.GetAsDate().ToString("MM/dd/yyyy");

                                                if (!string.IsNullOrEmpty(rxa.CompletionStatus.Value))
                                                {
                                                    // The code is looked up in the completionStatus
                                                    // selection list; a code with no text leaves the
                                                    // column empty.
                                                    string compStat = SelectableItem.getText(SelectableItem.completionStatus, rxa.CompletionStatus.Value);
                                                    if (!string.IsNullOrEmpty(compStat))
                                                        drHistory["Completion Status"] = compStat;
                                                }
                                            }
                                            else if (rxa.AdministeredCode.Identifier.Value.Equals("998"))
                                                unkVacc = true;                                            
                                        }
                                    }
                                    //iterate over observations to find what we need: reps depend on number of vaccines, 1:1 mapping with unknown vaccines.
                                    else if (newSegName.Contains("OBX" + strRepOut))
                                    {
                                        // Each OBX name can repeat, so every repetition under it
                                        // is read. The name match uses Contains, so with an empty
                                        // suffix any OBX name inside the group qualifies.
                                        for(int reps = 0; reps < rsp.ROW_DEFINITION.currentReps(newSegName) ; reps++)
                                        {
                                            OBX obx = (OBX)rsp.ROW_DEFINITION.GetStructure(newSegName, reps);

                                            // OBX segments without observation values are skipped.
                                            // The 59779-9 schedule-use value is tested before the
                                            // mode checks, so it is collected from history and
                                            // forecast groups alike.
                                            if (obx.ObservationValueRepetitionsUsed > 0)
                                            {
                                                //Values that can exist for both the history and the forecast response
                                                if (obx.ObservationIdentifier.Identifier.Value.Equals("59779-9") && obx.GetObservationValue(0) != null && obx.GetObservationValue(0).Data is CE)
                                                {
                                                    CE ce = (CE)obx.GetObservationValue(0).Data;
                                                    if (!string.IsNullOrEmpty(ce.Text.Value))
                                                        ValneVo.AddValue<string>(ref imzSchedUse, ce.Text.Value);
                                                }

                                                // evaluated history values
                                                else if (!unkVacc && drHistory != null)
                                                {
                                                    //single vaccines
                                                    if (obx.ObservationIdentifier.Identifier.Value.Equals("30956-7") && obx.GetObservationValue(0) != null && obx.GetObservationValue(0).Data is CE)
                                                    {
                                                        // multVacs marks that the current row already has a
                                                        // vaccine group. A second 30956-7 under the same RXA
                                                        // adds the current row and starts a copy with the
                                                        // same vaccine, date and completion status. Two
                                                        // vaccine groups therefore give two rows with the
                                                        // same date, and validity values after the second
                                                        // one fill only the new row.
                                                        if(multVacs)    
                                                        {
                                                            dtSection2.Rows.Add(drHistory);

                                                            DataRow oldDR = drHistory;
                                                            drHistory = dtSection2.NewRow();
                                                            drHistory["Vaccine Administered"] = oldDR["Vaccine Administered"];
                                                            drHistory["Date Administered"] = oldDR["Date Administered"];
                                                            drHistory["Completion Status"] = oldDR["Completion Status"];
                                                        }

                                                        multVacs = true;

                                                        CE ce = (CE)obx.GetObservationValue(0).Data;
                                                        if (!string.IsNullOrEmpty(ce.Text.Value))
                                                            drHistory["Vaccine Group"] = ce.Text.Value;
                                                    }
                                                    else if (obx.ObservationIdentifier.Identifier.Value.Equals("59781-5"))
                                                    {
                                                        // The 59781-5 value maps Y to Yes and N to No; any
                                                        // other value leaves Valid Dose empty.
                                                        gp = (GenericPrimitive)obx.GetObservationValue(0).Data;
                                                        if (!string.IsNullOrEmpty(gp.Value))
                                                        {
                                                            if (gp.Value.Equals("Y"))
                                                                drHistory["Valid Dose"] = "Yes";
                                                            else if (gp.Value.Equals("N"))
                                                                drHistory["Valid Dose"] = "No";
                                                        }
                                                    }
                                                    else if (obx.ObservationIdentifier.Identifier.Value.Equals("30982-3"))
                                                    {
                                                        // The 30982-3 text is stored as it is.
                                                        gp = (GenericPrimitive)obx.GetObservationValue(0).Data;
                                                        if (!string.IsNullOrEmpty(gp.Value))
                                                            drHistory["Validity Reason"] = gp.Value;
                                                    }
                                                }
                                                // forecast values
                                                else if (unkVacc)
                                                {
                                                    //recommended vaccines                                                        
                                                    if (obx.ObservationIdentifier.Identifier.Value.Equals("30956-7"))
                                                    {
                                                        // Each 30956-7 in forecast mode closes the previous
                                                        // forecast row and opens one for its vaccine group,
                                                        // and later due and earliest dates attach to that
                                                        // row. A forecast row is not closed by the next ORC,
                                                        // only by the next 30956-7 or by the end of the
                                                        // walk.
                                                        if (drForecast != null)
                                                        {
                                                            dtSection3.Rows.Add(drForecast);
                                                            drForecast = null;
                                                        }
                                                            

                                                        // When the value is not a CE, no row is started, and
                                                        // the dates that follow are ignored because
                                                        // drForecast is null.
                                                        if (obx.GetObservationValue(0) != null && obx.GetObservationValue(0).Data is CE)
                                                        {
                                                            drForecast = dtSection3.NewRow();
                                                            drForecast["Vaccine Group"] = ((CE)obx.GetObservationValue(0).Data).Text.Value;
                                                        }
                                                    }

                                                    //earliest and due dates are in YYYYMMDD format, for both below rows there should be a parent (check for null).
                                                    else if (obx.ObservationIdentifier.Identifier.Value.Equals("30980-7") && drForecast != null)
                                                    {
                                                        // Due and earliest dates are converted the same way
                                                        // as the DOB, so 20160101 becomes 01/01/2016; text
                                                        // that does not parse leaves the cell empty.
                                                        gp = (GenericPrimitive)obx.GetObservationValue(0).Data;
                                                        if (!string.IsNullOrEmpty(gp.Value))
                                                        {
                                                            DateTime? dt = DateTimeHelpers.Parse(gp.Value, "yyyyMMdd");
                                                            if (dt.HasValue)
                                                                drForecast["Due Date"] = dt.Value.ToString("MM/dd/yyyy");
                                                        }
                                                                
                                                    }
                                                    else if (obx.ObservationIdentifier.Identifier.Value.Equals("30981-5") && drForecast != null)
                                                    {
                                                        gp = (GenericPrimitive)obx.GetObservationValue(0).Data;
                                                        if (!string.IsNullOrEmpty(gp.Value))
                                                        {
                                                            DateTime? dt = DateTimeHelpers.Parse(gp.Value, "yyyyMMdd");
                                                            if (dt.HasValue)
                                                                drForecast["Earliest Date to Give"] = dt.Value.ToString("MM/dd/yyyy");
                                                        }
                                                    }  
                                                }
                                            }
                                        }                               
                                    }
                                }
                            }
                        }
                    }

                    //Finish the segment iteration, make sure what is still stored gets added.
                    if (drHistory != null)
                    {
                        dtSection2.Rows.Add(drHistory);
                        drHistory = null;
                    }

                    if (drForecast != null)
                    {
                        dtSection3.Rows.Add(drForecast);
                        drForecast = null;
                    }
                        
                    //Add any imz schedule use comments.
                    if (ValneVo.NotNullOrEmpty<string>(imzSchedUse))
                    {
                        // Each collected schedule-use text becomes one row of the first section
                        // table, in the order it was found.
                        foreach (string comment in imzSchedUse)
                        {
                            DataRow imzSchedUseDR = dtSection1.NewRow();
                            imzSchedUseDR["Immunization Scheduled Use"] = comment;
                            dtSection1.Rows.Add(imzSchedUseDR);
                        }
                    }
                }

                #endregion

                #region read QBP_Q11

                    private void read_QBP_Q11()
                {
                    QBP_Q11 qbp = null;
                    try
                    {
                        qbp = (QBP_Q11)(hl7Msg.imsg);
                    }
                    catch (Exception ex)
                    {
                        NORMETOErrorTracker.addStr(errorTracker, "Error: Failed to parse HL7 ACK message.", true);
                        NORMETOErrorTracker.addStr(errorTracker, "\tException: " + ex.Message.ToString(), false);
                        if (ex.InnerException != null)
                            NORMETOErrorTracker.addStr(errorTracker, "\tInnerException: " + ex.InnerException.Message.ToString(), false);

                        return;
                    }
                }

                #endregion

                #region read ADT

                    private void read_ADT()
                    {
                    }

                #endregion

                #region read ZMS

                    private void read_ZMS()
                    {
                    }

                #endregion

                /// <summary>
                /// Holds the tables a read produces; the list stays null when no handler added any.
                /// </summary>
                [Serializable]
                public class Output
                {
                    public List<DataTable> infoDTList;
                }
            }

        #endregion

        #region Enums

            /// <summary>
            /// The numbers are set explicitly, and TypeInt serializes them, so changing a value
            /// changes how stored records deserialize. Rx_Update is 9 and
            /// PostDetailFinancialTransaction is 8, although they are declared in the other order.
            /// </summary>
            public enum hl7_message_type
            {
                None = 0,
                Acknowledgement = 1,
                Immunization = 2,
                Immunization_Query = 3,
                Immunization_Query_Response = 4,
                Register_Patient = 5,
                Update_Patient_Data = 6,
                Rx_New = 7,
                Rx_Update = 9,
                PostDetailFinancialTransaction = 8,
                Appointment_Booking = 10,
                Appointment_Rescheduling = 11,
                Appointment_Modification = 12,
                Appointment_Cancellation = 13,
                Appointment_Deletion = 14
            }

        #endregion
    }
}
