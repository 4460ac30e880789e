/*
 * Converts between the application's patient, provider and lab-result records and HL7 v2.5.1
 * messages, mostly through the NHapi object model and PipeParser, and also by hand-built
 * pipe-delimited strings for public-health notifications. createORU_R01 drives the outbound lab
 * path: createMSH_ORU_R01 wraps createMSH for the header, an optional SFT is added, createPID
 * loads the patient and fills its audit wrapper, and each observation request gets ORC, OBR, OBX
 * and SPM data. createLabResult runs the inbound path, parsing text and mapping it back through
 * the private convert* helpers and convDate. The static fields admin, locid and acctid must be set
 * before createADT_A04 or createADT_A05, which read them instead of taking parameters. The last
 * methods unpack Base64 attachments, including a zipped CCD carried inside an OBX segment.
 */
using normeto.opti.utilities;
using NHapi.Base.Model;
using NHapi.Model.V251.Group;
using NHapi.Model.V251.Message;
using NHapi.Model.V251.Segment;
using System;
using System.Collections.Generic;
using System.Text;

namespace normeto.libs
{
    /// <summary>
    /// Every member is static, so the three mutable fields below are shared by all callers in the
    /// process.
    /// </summary>
    public static class HL7_251
    {
        /// <summary>
        /// Read only by createADT_A04 and createADT_A05; methods that take their own admin
        /// parameter use that parameter, which hides this field.
        /// </summary>
        public static NORMETOAdmin admin = null;
        /// <summary>
        /// Location passed to createMSH by the ADT builders; createMSH uses it to look up the
        /// company tax ID for the sending facility.
        /// </summary>
        public static int locid = 0;
        /// <summary>
        /// Patient account the ADT builders load through createPID.
        /// </summary>
        public static int acctid = 0;
        /// <summary>
        /// Marker that decodeCcdFromContainerMsg looks for after the "Content-ID:" header inside an
        /// OBX value; the Base64 attachment is taken to begin right after it, so its Length is used
        /// as the skip distance.
        /// </summary>
        public static string newLineStr = "\\x000d\\\\x000A\\";

        // HL7 delimiters
        public const char bar = '|';
        /// <summary>
        /// Component separator; createOBX_PH puts it between code parts and uses it as the prefix
        /// that shifts an SN value into its number component.
        /// </summary>
        public const char separator1 = '^';
        /// <summary>
        /// Repetition, escape and subcomponent characters; in this class they appear only in the
        /// encoding-characters string that createMSH_PH builds.
        /// </summary>
        public const char separator2 = '~';
        public const char separator3 = '\\';
        public const char separator4 = '&';
        /// <summary>
        /// Segment terminator character for HL7 v2 text.
        /// </summary>
        public const char seg_divider = '\r';

        /// <summary>
        /// Builds a ProviderType from an Employee and creates every nested object first, so later
        /// code can write provider fields without null checks. AssigningAuthority stays empty. The
        /// name prefix is set only for doctors, and the address type is fixed to "M". e.workph must
        /// not be null, because the phone helpers call Split on it. For example, "(555)123-4567"
        /// gives area "555" and number "1234567".
        /// </summary>
        static public ProviderType createProvider(Employee e) 
        {
            ProviderType prov = new ProviderType();
            prov.AssigningAuthority = new AssigningAuthority();
            prov.Provider = new PersonType();
            prov.Provider.Address = new AddressType();
            prov.Provider.PhoneNumber = new PhoneType();
            prov.Provider.Name = new NameType();

            if (e.doctor) prov.Provider.Name.Prefix = "Dr.";

            prov.Provider.Name.FamilyName = e.last;
            prov.Provider.Name.GivenName = e.first;
            prov.Provider.ID = e.upin;
            prov.Provider.PhoneNumber.AreaCode = getPhoneArea(e.workph);
            prov.Provider.PhoneNumber.Number = getPhoneNumber(e.workph);
            prov.Provider.Address.Street = e.address;
            prov.Provider.Address.City = e.city;
            prov.Provider.Address.State = e.state;
            prov.Provider.Address.Zip = e.zip;
            prov.Provider.Address.Type = "M";

            return prov;
        }

        /// <summary>
        /// Always returns a facility with Address, AssigningAuthority and Phone allocated. A null
        /// company yields an empty skeleton; createLabResult depends on this and fills the skeleton
        /// from a parsed ORC. When a company is given, its single address string is split into
        /// parts by NORMETOAdmin.parseAddress, and TypeCode is set to "D".
        /// </summary>
        static public OrganizationType createFacility(Company c) 
        {
            OrganizationType facility = new OrganizationType();
            facility.Address = new AddressType();
            facility.AssigningAuthority = new AssigningAuthority();
            facility.Phone = new PhoneType();

            if (null != c)
            {
                InsAddress addr = NORMETOAdmin.parseAddress(c.address);
                facility.Address.Street = addr.Street1;
                facility.Address.City = addr.City;
                facility.Address.State = addr.State;
                facility.Address.Zip = addr.Zip;
                facility.Address.Type = "M";
                facility.Name = c.name;
                facility.TypeCode = "D";
                facility.Phone.AreaCode = getPhoneArea(c.phone);
                facility.Phone.Number = getPhoneNumber(c.phone);
            }

            return facility;
        }

        // Create MSH segment
        static public void createMSH_ORU_R01(ORU_R01 oru, NORMETOAdmin admin, int locid)
        {
            Company c = admin.getComp();

            // createMSH fills the shared header fields. This method adds only the three message
            // profile identifiers.
            createMSH(oru, "ORU", "R01", "ORU_R01", admin, locid);

            // Message Profile Identifier
            NHapi.Model.V251.Datatype.EI mpi = oru.MSH.GetMessageProfileIdentifier(0); // Identifies the specific message to be used and its conformance to a particular release
            // GetMessageProfileIdentifier(n) creates repetition n as needed, so the indexes 0, 1
            // and 2 fix the order in which the profiles are encoded.
            mpi.EntityIdentifier.Value = "LRI_Common_Component";
            mpi.UniversalID.Value = "2.16.840.1.113883.9.16";
            mpi.UniversalIDType.Value = "ISO";

            mpi = oru.MSH.GetMessageProfileIdentifier(1);
            mpi.EntityIdentifier.Value = "LRI_NG_COMPONENT";
            mpi.UniversalID.Value = "2.16.840.1.113883.9.13";
            mpi.UniversalIDType.Value = "ISO";

            mpi = oru.MSH.GetMessageProfileIdentifier(2);
            mpi.EntityIdentifier.Value = "LRI_RU_Component";
            mpi.UniversalID.Value = "2.16.840.1.113883.9.14";
            mpi.UniversalIDType.Value = "ISO";
        }

        // Create MSH segment
        static public StringBuilder createMSH_PH(NORMETOAdmin admin)
        {
            // Create message
            ORU_R01 oru = new ORU_R01(); 

            // Create segment
            oru.MSH.EncodingCharacters.Value = separator1 + "" + separator2 + separator3 + separator4; // Defines special characters used by the HL7 parser
            oru.MSH.SendingApplication.UniversalID.Value = "OIDTBD"; // Maintains uniqueness of the identification number. Required for CDC PHIN
            oru.MSH.SendingApplication.UniversalIDType.Value = "ISO"; // Following maintenance of globally assigned OIDs. Required for CDC PHIN
            oru.MSH.SendingFacility.UniversalID.Value = "OIDTBD";  // Maintains uniqueness of the identification number. Required for CDC PHIN
            oru.MSH.SendingFacility.UniversalIDType.Value = "ISO";  // Following maintenance of globally assigned OIDs. Required for CDC PHIN
            oru.MSH.ReceivingFacility.NamespaceID.Value = "PHIN"; // use PHIN in Unique Universal ID below
            oru.MSH.ReceivingFacility.UniversalID.Value = "2.16.840.1.114222"; // HL7 specified for PHIN
            oru.MSH.ReceivingFacility.UniversalIDType.Value = "ISO"; // Identifies this as ISO-OID as the ID type.
            // The message timestamp is taken from local time with seconds at the moment of
            // encoding.
            oru.MSH.DateTimeOfMessage.Time.SetLongDateWithSecond(DateTime.Now);
            oru.MSH.MessageType.MessageCode.Value = "ORU";
            oru.MSH.MessageType.TriggerEvent.Value = "R01";
            oru.MSH.MessageType.MessageStructure.Value = "ORU_R01";
            oru.MSH.MessageControlID.Value = Guid.NewGuid().ToString(); // Unique for ever message
            oru.MSH.ProcessingID.ProcessingID.Value = "T"; // Other possible options 'P', 'D', 'T', meaning 'Production', 'Debugging', 'Training' respectively


            // Message Profile Identifier
            NHapi.Model.V251.Datatype.EI mpi = oru.MSH.GetMessageProfileIdentifier(0); // Identifies the specific message to be used and its conformance to a particular release
            // A single profile identifier, in repetition 0, is all this header carries.
            mpi.EntityIdentifier.Value = "NND_ORU_v2.0";
            mpi.NamespaceID.Value = "PHINProfileID";
            mpi.UniversalID.Value = "2.16.840.1.114222.4.10.3";
            mpi.UniversalIDType.Value = "ISO";

            // Only the MSH segment of this ORU_R01 was populated before it is encoded here.
            StringBuilder sb = new StringBuilder();
            sb.Append(new NHapi.Base.Parser.PipeParser().Encode(oru));
            // Remove the trailing \r 
            sb.Length -= 1;

            return sb;
        }

        /// <summary>
        /// Fills the MSH of any NHapi message that exposes a structure named "MSH"; the cast fails
        /// for messages without one. The sending facility is the company tax ID for locid. The
        /// receiving facility, processing ID "T", version "2.5.1" and acknowledgment types AL/NE
        /// are fixed. Each call makes a new GUID, so two messages built by this method never share
        /// a control ID.
        /// </summary>
        static public void createMSH(NHapi.Base.Model.IMessage message, string message_code, string trigger, string seg_type, NORMETOAdmin admin, int locid) 
        {
            Company c = admin.getComp();
            MSH msh = (MSH)message.GetStructure("MSH");
            msh.EncodingCharacters.Value = "^~\\&";
            msh.SendingApplication.UniversalID.Value = "www.pmvendor.example";  // Vendor's domain URL
            msh.SendingApplication.UniversalIDType.Value = "DNS"; //Value should conform to universal identifier type
            msh.SendingFacility.UniversalID.Value = c.getTaxID(locid); //Physician's Office's IC No
            msh.SendingFacility.UniversalIDType.Value = "L";
            msh.ReceivingFacility.UniversalID.Value = "NIST Lab, Inc.";
            msh.ReceivingFacility.UniversalIDType.Value = "NIST";
            msh.DateTimeOfMessage.Time.SetLongDateWithSecond(DateTime.Now);
            msh.MessageType.MessageCode.Value = message_code;
            msh.MessageType.TriggerEvent.Value = trigger;
            msh.MessageType.MessageStructure.Value = seg_type;
            msh.MessageControlID.Value = Guid.NewGuid().ToString(); //Should be a unique ID for every message
            msh.ProcessingID.ProcessingID.Value = "T";
            msh.VersionID.VersionID.Value = "2.5.1";
            msh.AcceptAcknowledgmentType.Value = "AL";
            msh.ApplicationAcknowledgmentType.Value = "NE";
        }

        // Create PID segment for the public health exchange
        static public StringBuilder createPID_PH(Patient p, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Writes the PID segment as literal pipe text instead of through NHapi. The account ID
            // is the only identifier value, and a fixed ethnicity entry closes the text. A missing
            // birthday falls back to the DateTime default, which this format renders as
            // "000101010000".
            StringBuilder sb = new StringBuilder("PID|1||")
            .Append(p.acctid) // MRN
            .Append("^^^~OIDTBD~ISO||~^^^^^^S||"); // Identifier Type Code
            sb.Append(p.birthday.GetValueOrDefault().ToString("yyyyMMddHHmm"));
            // getGender turns the stored sex character into the HL7 code, with "U" when nothing
            // matches.
            sb.Append("|" + getGender(p.patient_sex) + "||^||||||||||||N^Nonhispanic|||||||||||||||||");

            // Audit entry for patient demographics, created with no action; the Copy action is
            // added on the next lines through the wrapper returned in alAddWrap.
            AuditLog_RecordAction al = new AuditLog_RecordAction(p.acctid, null, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.None);
            al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
            al.description = "Patient Demographics";

            alAddWrap = new AuditLog_RecordAction.AddWrapper(al);
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 Message->PID segment");

            return sb;
        }

        // Create PID segment
        static public void createPID(IGroup group, string acctid, string namelast, string namefirst,
            string namemid, DateTime dob, string gender, string raceid, string racename,
            string street, string city, string state, string zip, string country, string addresstype,
            string areacode, string phonenum, string ethnicityid, string ethnicityname)
        {
            // Writes the first repetition of each repeating PID field: name, race, ethnic group,
            // address and home phone. Set ID is always "1" and the identifier type is "MR". The
            // birth date is set with SetShortDate, so only the date part is kept. Race and
            // ethnicity are tagged with the HL70005 and HL70189 table names. The group must hold a
            // "PID" structure, or the cast fails.
            PID pid = (PID)group.GetStructure("PID");
            pid.SetIDPID.Value = "1";
            pid.PatientID.IDNumber.Value = acctid;
            pid.PatientID.IdentifierTypeCode.Value = "MR";

            NHapi.Model.V251.Datatype.XPN name = pid.GetPatientName(0);
            name.FamilyName.Surname.Value = namelast;
            name.GivenName.Value = namefirst;
            name.SecondAndFurtherGivenNamesOrInitialsThereof.Value = namemid;

            pid.DateTimeOfBirth.Time.SetShortDate(dob);
            pid.AdministrativeSex.Value = gender;

            NHapi.Model.V251.Datatype.CE race = pid.GetRace(0);
            race.Identifier.Value = raceid;
            race.Text.Value = racename;
            race.NameOfCodingSystem.Value = "HL70005";

            NHapi.Model.V251.Datatype.CE ethnicity = pid.GetEthnicGroup(0);
            ethnicity.Identifier.Value = ethnicityid;
            ethnicity.Text.Value = ethnicityname;
            ethnicity.NameOfCodingSystem.Value = "HL70189";

            NHapi.Model.V251.Datatype.XAD address = pid.GetPatientAddress(0);
            address.StreetAddress.StreetOrMailingAddress.Value = street;
            address.City.Value = city;
            address.StateOrProvince.Value = state;
            address.ZipOrPostalCode.Value = zip;
            address.Country.Value = country;
            address.AddressType.Value = addresstype;

            NHapi.Model.V251.Datatype.XTN phone = pid.GetPhoneNumberHome(0);
            phone.AreaCityCode.Value = areacode;
            phone.TelephoneNumber.Value = phonenum;
        }

        /// <summary>
        /// Records a View action on the caller's audit wrapper, then flattens the Patient into the
        /// field-level overload. Country is passed empty and the address type as "M". Both phone
        /// parts come from the home phone through getPhoneArea and getPhoneNumber.
        /// </summary>
        static public void createPID(IGroup group, Patient p, string racecode, string race, string ethniccode, string ethnicity, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Copying", "to HL7 Message->PID");
            createPID(group,
                p.acctid.ToString(),
                p.patient_last_name, p.patient_first_name, p.patient_middle_name,
                p.birthday.GetValueOrDefault(),
                getGender(p.patient_sex),
                racecode, race,
                p.patient_address1, p.patient_city, p.patient_state, p.patient_zip, "", "M",
                getPhoneArea(p.patient_home_phone), getPhoneNumber(p.patient_home_phone),
                ethniccode, ethnicity);
        }

        /// <summary>
        /// Loads the patient and starts the audit wrapper through admin.getPatient, then reads race
        /// and ethnicity from the first MedComp record only. A second audit entry for the MedComp
        /// data is merged into alAddWrap only when at least one of those values is non-empty and
        /// audit logging is enabled. Without MedComp records both values stay empty, and the PID
        /// race and ethnicity get the code lookup result for an empty string and an empty display
        /// text.
        /// </summary>
        static public void createPID(IGroup group, int acctid, NORMETOAdmin admin, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            Patient p = admin.getPatient(acctid, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Patient Demographics", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }));

            AuditLog_RecordAction.AddWrapper alWrap_mcs = null;
            MedComp[] mc = admin.getMedComp(acctid, out alWrap_mcs);
            string race = string.Empty, ethnicity = string.Empty;
            // tmpList records which of race and ethnicity were found, so the audit description
            // names only the fields actually copied.
            if (ValneVo.NotNullOrEmpty(mc))
            {
                race = mc[0].getValue(MedComp.FID_RACE);
                ethnicity = mc[0].getValue(MedComp.FID_ETHNICITY);
                List<string> tmpList = null; // keep track of the fields that we're changing, if any
                if (!string.IsNullOrEmpty(race))
                    ValneVo.Add(ref tmpList, "race");
                if (!string.IsNullOrEmpty(ethnicity))
                    ValneVo.Add(ref tmpList, "ethnicity");
                if (ValneVo.NotNullOrEmpty(tmpList) && AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction al = new AuditLog_RecordAction(mc[0].acctid, null, false, null, mc[0].startDateTime, "mcs", 0, null, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Copy);
                    al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    al.description = "Patient " + NORMETOString.getConjunctiveStrFromList(tmpList);

                    AuditLog_RecordAction.AddWrapper alAddWrap2 = new AuditLog_RecordAction.AddWrapper(al);
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrap2);
                }
            }
            // The stored value is passed to SelectableItem.getCode for the code, while
            // getRaceDisplay and getEthnicityDisplay return it only if it matches a known item's
            // text.
            createPID(group, p, SelectableItem.getCode(SelectableItem.getRaceArr(), race), getRaceDisplay(race),
                SelectableItem.getCode(SelectableItem.getEthnicityArr(), ethnicity), getEthnicityDisplay(ethnicity),
                alAddWrap);
        }

        /// <summary>
        /// Writes the first SFT segment of the message. The install date is stored as a date only.
        /// </summary>
        static public void createSFT(IMessage message, string name, string release, string product, string id, DateTime dt) 
        {
            SFT sft = (SFT)message.GetStructure("SFT");
            sft.SoftwareProductName.Value = name;
            sft.SoftwareCertifiedVersionOrReleaseNumber.Value = release;
            sft.SoftwareProductInformation.Value = product;
            sft.SoftwareBinaryID.Value = id;
            sft.SoftwareInstallDate.Time.SetShortDate(dt);
        }

        static public void createSFT(IMessage message, LabResultSoftwareVendor r) 
        {
            // Passes the vendor record straight to the field-level overload.
            createSFT(message, r.OrgName, r.ReleaseNumber, r.ProductName, r.ID, r.InstallDate);
        }

        static public void createSPM(IGroup group, int rep, LabResultSpecimen r)
        {
            // r.ID must be non-null, because every specimen type field is read from it.
            createSPM(group, rep, r.ID.Code, r.ID.Name, r.ID.CodingSystem, r.ID.CodingSystemVersion, r.ID.AlternateCode, r.ID.AlternateName, r.ID.AlternateCodingSystem, r.ID.AlternateCodingSystemVersion);
        }

        static public void createSPM(IGroup group, int rep, string code, string name, string system, string version, string altcode, string altname, string altsystem, string altversion)
        {
            SPM spm = (SPM)group.GetStructure("SPM");
            // The set ID is 1-based, so rep 0 becomes "1" and rep 2 becomes "3".
            spm.SetIDSPM.Value = Convert.ToString(rep+1);
            spm.SpecimenType.Identifier.Value = code;
            spm.SpecimenType.Text.Value = name;
            spm.SpecimenType.NameOfCodingSystem.Value = system;
            spm.SpecimenType.CodingSystemVersionID.Value = version;
            spm.SpecimenType.AlternateIdentifier.Value = altcode;
            spm.SpecimenType.AlternateText.Value = altname;
            spm.SpecimenType.NameOfAlternateCodingSystem.Value = altsystem;
            spm.SpecimenType.AlternateCodingSystemVersionID.Value = altversion;
        }

        /// <summary>
        /// Builds a case-notification OBR as literal text. The placer number is always 1, and obs
        /// fills both timestamp positions in yyyyMMddHHmmss form. Each entry in reasons needs at
        /// least three elements, code, text and coding system, and entries that are null or have an
        /// empty code are skipped.
        /// </summary>
        static public StringBuilder createOBR_PH(DateTime obs, string[][] reasons)
        {
            int reportingCaseNumber = 1;
            StringBuilder sb = new StringBuilder("OBR|1||")
                .Append(reportingCaseNumber)
                .Append("^^OIDTBD^ISO|")
                .Append("NOTF^CASE NOTIFICATION^2.16.840.1.114222.4.5.274|")
                .Append("||")
                .Append(obs.ToString("yyyyMMddHHmmss"))
                .Append("|||||||||||||||")
                .Append(obs.ToString("yyyyMMddHHmmss"))
                .Append("|||F||||||");

            if (reasons != null)
            {
                foreach (string[] s in reasons)
                {
                    if ((s != null) && (!string.IsNullOrEmpty(s[0])))
                   {
                        // Each reason is written as code^text^system followed by '~'. For example
                        // {{"A","B","C"},{"D","E","F"}} appends "A^B^C~D^E^F~".
                        sb.Append(s[0]).Append('^');
                        sb.Append(s[1]).Append('^');
                        sb.Append(s[2]).Append('~');
                    }
                }

                // Removes the '~' after the last reason, so the example above ends in
                // "A^B^C~D^E^F".
                sb.Length = sb.Length - 1;
            }

            return sb;
        }

        static public void createOBR(IGroup group, int rep, string entityID, string namespaceID, string uid, string uidtype, string servicecode, string servicename, string servicesystem, string altcode, string altname, string alttype, Nullable<DateTime> obstime, string clininfo, string provid, string provnamelast, string provnamefirst, string provnamespaceid, string provuid, string provuidtype, Nullable<DateTime> reporttime, string status, List<HL7CodeType> reasons)
        {
            OBR obr = (OBR)group.GetStructure("OBR");
            // The set ID is rep+1, so the first observation request is "1".
            obr.SetIDOBR.Value = Convert.ToString(rep+1);
            obr.PlacerOrderNumber.EntityIdentifier.Value = entityID;
            obr.PlacerOrderNumber.NamespaceID.Value = namespaceID;
            obr.PlacerOrderNumber.UniversalID.Value = uid;
            obr.PlacerOrderNumber.UniversalIDType.Value = uidtype;
            obr.UniversalServiceIdentifier.Identifier.Value = servicecode;
            obr.UniversalServiceIdentifier.Text.Value = servicename;
            obr.UniversalServiceIdentifier.NameOfCodingSystem.Value = servicesystem;
            obr.UniversalServiceIdentifier.AlternateIdentifier.Value = altcode;
            obr.UniversalServiceIdentifier.AlternateText.Value = altname;
            obr.UniversalServiceIdentifier.NameOfAlternateCodingSystem.Value = alttype;
            if (obstime.HasValue) 
            {
                obr.ObservationDateTime.Time.SetLongDateWithSecond(obstime.Value);
            }
            else 
            {
                // Without an observation time, the fixed value "0000" is written so the field is
                // not left empty.
                obr.ObservationDateTime.Time.Value = "0000"; // not sure why v2.5.1 requires us to put something here...
            }
            obr.RelevantClinicalInformation.Value = clininfo;

            // Only the first ordering-provider repetition is written.
            NHapi.Model.V251.Datatype.XCN prov = obr.GetOrderingProvider(0);
            prov.IDNumber.Value = provid;
            prov.FamilyName.Surname.Value = provnamelast;
            prov.GivenName.Value = provnamefirst;
            prov.AssigningAuthority.NamespaceID.Value = provnamespaceid;
            prov.AssigningAuthority.UniversalID.Value = provuid;
            prov.AssigningAuthority.UniversalIDType.Value = provuidtype;
            if (reporttime.HasValue)
            {
                // Written only when a report time is given. SetLongDate is used here, not the
                // seconds variant used for the observation time.
                obr.ResultsRptStatusChngDateTime.Time.SetLongDate(reporttime.Value);
            }
            obr.ResultStatus.Value = status;
            
            if (reasons != null) 
            {
                // Reason i goes to repetition i, so the list order becomes the encoded order.
                for (int i = 0; i < reasons.Count; i++) 
                {
                    HL7CodeType reason = reasons[i];
                    NHapi.Model.V251.Datatype.CE rs = obr.GetReasonForStudy(i);
                    rs.Identifier.Value = reason.Code;
                    rs.Text.Value = reason.Name;
                    rs.NameOfCodingSystem.Value = reason.CodingSystem;
                    rs.AlternateIdentifier.Value = reason.AlternateCode;
                    rs.AlternateText.Value = reason.AlternateName;
                    rs.NameOfAlternateCodingSystem.Value = reason.AlternateCodingSystem;
                }
            }
        }

        /// <summary>
        /// Adds default objects directly on the caller's ObservationRequest, so r is changed: a
        /// missing Provider is built from the employee, and empty code objects stand in for
        /// ServiceID and ClinicalInfo. r.OrderNumber is not defaulted and must be set. r.ObsTime is
        /// passed as both observation time and report time, and only the ClinicalInfo Name goes
        /// into the segment.
        /// </summary>
        static public void createOBR(IGroup group, int rep, ObservationRequest r, Employee provider) 
        {
            if (r.Provider == null) r.Provider = createProvider(provider);
            if (r.ServiceID == null) r.ServiceID = new HL7CodeType();
            if (r.ClinicalInfo == null) r.ClinicalInfo = new HL7CodeType();
            if (r.Provider.Provider.AssigningAuthority == null) r.Provider.Provider.AssigningAuthority = new AssigningAuthority();

            createOBR(group, rep,
                r.OrderNumber.EntityID, r.OrderNumber.NamespaceID, r.OrderNumber.UID, r.OrderNumber.UIDType, 
                r.ServiceID.Code, r.ServiceID.Name, r.ServiceID.CodingSystem,
                r.ServiceID.AlternateCode, r.ServiceID.AlternateName, r.ServiceID.AlternateCodingSystem, 
                r.ObsTime, r.ClinicalInfo.Name, 
                r.Provider.Provider.ID, r.Provider.Provider.Name.FamilyName, r.Provider.Provider.Name.GivenName,
                r.Provider.Provider.AssigningAuthority.NamespaceID, r.Provider.Provider.AssigningAuthority.UID, r.Provider.Provider.AssigningAuthority.UIDType, r.ObsTime, r.Status, r.reasonsForStudy);
        }

        // RE is the order control code for unsolicited observation results.
        static public void createORC_Full(IGroup group,
            string provid, string provnamelast, string provnamefirst, string provnamespaceid, string provuid, string provuidtype,
            string facilityname, string facilitynamecode, string facilitynamespaceid, string facilityuid, string facilityuidtype, string facilitysystem, string facilityorgid,
            string facilitystreet, string facilitycity, string facilitystate, string facilityzip, string facilityaddresstype, string facilityphoneareacode, string facilityphonenumber,
            string provstreet, string provcity, string provstate, string provzip, string provaddresstype)
        {
            // ORC
            ORC orc = (ORC)group.GetStructure("ORC");
            orc.OrderControl.Value = "RE";

            // Provider identity, provider address, facility name, facility address and facility
            // phone each go into repetition 0 of their ORC fields.
            NHapi.Model.V251.Datatype.XCN prov = orc.GetOrderingProvider(0);
            prov.IDNumber.Value = provid;
            prov.FamilyName.Surname.Value = provnamelast;
            prov.GivenName.Value = provnamefirst;
            prov.AssigningAuthority.NamespaceID.Value = provnamespaceid;
            prov.AssigningAuthority.UniversalID.Value = provuid;
            prov.AssigningAuthority.UniversalIDType.Value = provuidtype;

            // Ordering provider address.
            NHapi.Model.V251.Datatype.XAD provaddy = orc.GetOrderingProviderAddress(0);
            provaddy.StreetAddress.StreetOrMailingAddress.Value = provstreet;
            provaddy.City.Value = provcity;
            provaddy.StateOrProvince.Value = provstate;
            provaddy.ZipOrPostalCode.Value = provzip;
            provaddy.AddressType.Value = provaddresstype;

            // Ordering facility name, with its assigning authority and organization identifier.
            NHapi.Model.V251.Datatype.XON provinst = orc.GetOrderingFacilityName(0);
            provinst.OrganizationName.Value = facilityname;
            provinst.AssigningAuthority.NamespaceID.Value = facilitynamespaceid;
            provinst.AssigningAuthority.UniversalID.Value = facilityuid;
            provinst.AssigningAuthority.UniversalIDType.Value = facilityuidtype;
            provinst.OrganizationNameTypeCode.Value = facilitynamecode;
            provinst.OrganizationIdentifier.Value = facilityorgid;

            // Reusing the variable is harmless: GetOrderingFacilityAddress returns a different
            // field, so the provider address written above stays in place.
            provaddy = orc.GetOrderingFacilityAddress(0);
            provaddy.StreetAddress.StreetOrMailingAddress.Value = facilitystreet;
            provaddy.City.Value = facilitycity;
            provaddy.StateOrProvince.Value = facilitystate;
            provaddy.ZipOrPostalCode.Value = facilityzip;
            provaddy.AddressType.Value = facilityaddresstype;

            // The facility phone keeps area code and number in separate components.
            NHapi.Model.V251.Datatype.XTN provinstph = orc.GetOrderingFacilityPhoneNumber(0);
            provinstph.AreaCityCode.Value = facilityphoneareacode;
            provinstph.TelephoneNumber.Value = facilityphonenumber;
        }

        /// <summary>
        /// Builds provider and facility objects from the employee and the current company, then
        /// fills the ORC. The boolean result of the inner call is not used.
        /// </summary>
        static public void createORC_Full(IGroup group, Employee provider, NORMETOAdmin admin, ref StringBuilder errMsgSb)
        {
            createORC_Full(group,
                createProvider(provider), createFacility(admin.getComp()), ref errMsgSb);
        }

        /// <summary>
        /// Supplies a missing provider AssigningAuthority on the caller's object. The facility's
        /// Address, Phone and AssigningAuthority must exist; createFacility always creates them.
        /// Returns true on every path, so errors reach the caller only as exceptions.
        /// </summary>
        static public bool createORC_Full(IGroup group, ProviderType p, OrganizationType f, ref StringBuilder errMsgSb)
        {
            if (p.Provider.AssigningAuthority == null) p.Provider.AssigningAuthority = new AssigningAuthority();
            // ORC
            createORC_Full(group, p.Provider.ID, p.Provider.Name.FamilyName, p.Provider.Name.GivenName, p.Provider.AssigningAuthority.NamespaceID, p.Provider.AssigningAuthority.UID, p.Provider.AssigningAuthority.UIDType,
                f.Name, f.TypeCode, f.AssigningAuthority.NamespaceID, f.AssigningAuthority.UID, f.AssigningAuthority.UIDType, f.IDType, f.ID,
                f.Address.Street, f.Address.City, f.Address.State, f.Address.Zip, f.Address.Type, f.Phone.AreaCode, f.Phone.Number,
                p.Provider.Address.Street, p.Provider.Address.City, p.Provider.Address.State, p.Provider.Address.Zip, p.Provider.Address.Type);
            return true;
        }

        /// <summary>
        /// Builds an OBX line as literal text. With count 1, valtype "SN", obsid "C", obsname "N",
        /// obssystem "S", obssubid "1", obsvalue "5" and units "U","UN","US", the result is
        /// "OBX|1|SN|C^N^S|1|^5|U^UN^US|||||F|||||||".
        /// </summary>
        static public StringBuilder createOBX_PH(int count, string valtype, string obsid, string obsname, string obssystem, string obssubid, string obsvalue, string unitid, string unitname, string unitsystem)
        {
            // A leading '^' leaves the SN comparator component empty, so the number lands in the
            // following component.
            if ("SN" == valtype) obsvalue = separator1 + obsvalue;
            StringBuilder sb = new StringBuilder("OBX");
            sb.Append(bar).Append(count).Append(bar);
            sb.Append(valtype).Append(bar);
            sb.Append(obsid).Append(separator1);
            sb.Append(obsname).Append(separator1);
            sb.Append(obssystem).Append(bar);
            sb.Append(obssubid).Append(bar);
            sb.Append(obsvalue).Append(bar);
            sb.Append(unitid).Append(separator1);
            sb.Append(unitname).Append(separator1);
            sb.Append(unitsystem).Append(bar);
            sb.Append("||||F|||||||");
            return sb;
        }

        /// <summary>
        /// Fills the first OBX of the group. The observation value is always stored as an ST,
        /// whatever valtype says. obstime and analysistime must both have values, because .Value is
        /// read on each one. The group must contain an "OBX" structure, or the cast fails.
        /// </summary>
        static public void createOBX(IGroup group, int rep, string valtype, string obsid, string obsname, string obssystem, string obssubid, string obsvalue, string unitid, string unitname, string unitsystem, string normal, List<HL7_ID> abnormalFlagList, string status, Nullable<DateTime> obstime, string method, string id, Nullable<DateTime> analysistime, string facilityname, string facilitynamecode, string facilitynamespaceid, string facilityuid, string facilityuidtype, string facilitysystem, string facilityorgid, string facilitystreet, string facilitycity, string facilitystate, string facilityzip, string facilityaddresstype)
        {
            OBX obx = (OBX)group.GetStructure("OBX");

            obx.SetIDOBX.Value = Convert.ToString(rep+1);
            obx.ValueType.Value = valtype;
            obx.ObservationIdentifier.Identifier.Value = obsid;
            obx.ObservationIdentifier.Text.Value = obsname;
            obx.ObservationIdentifier.NameOfCodingSystem.Value = obssystem;
            obx.ObservationSubID.Value = obssubid;
            // The ST is created against the group's message and placed as the data of
            // ObservationValue repetition 0.
            NHapi.Model.V251.ST st = new NHapi.Model.V251.ST(group.Message);
            st.Value = obsvalue;
            obx.GetObservationValue(0).Data = st;
            obx.Units.Identifier.Value = unitid;
            obx.Units.Text.Value = unitname;
            obx.Units.NameOfCodingSystem.Value = unitsystem;
            obx.ReferencesRange.Value = normal;
            if (ValneVo.NotNullOrEmpty(abnormalFlagList))
            {
                // Empty flags are skipped and the rest are packed into consecutive repetitions.
                // For example, ["H", "", "L"] writes "H" at 0 and "L" at 1.
                int tmpCount = 0;
                foreach (HL7_ID i in abnormalFlagList)
                {
                    if (string.IsNullOrEmpty(i.value))
                        continue;
                    obx.GetAbnormalFlags(tmpCount).Value = i.value;
                    ++tmpCount;
                }
            }
            obx.ObservationResultStatus.Value = status;
            obx.DateTimeOfTheObservation.Time.SetLongDate(obstime.Value);
            // Only the text of the first observation-method repetition is set.
            obx.GetObservationMethod(0).Text.Value = method;
            obx.DateTimeOfTheAnalysis.Time.SetLongDate(analysistime.Value);

            // Performing organization name and identifiers; facilitysystem becomes the identifier
            // type code.
            NHapi.Model.V251.Datatype.XON performer = obx.PerformingOrganizationName;
            performer.OrganizationName.Value = facilityname;
            performer.AssigningAuthority.NamespaceID.Value = facilitynamespaceid;
            performer.AssigningAuthority.UniversalID.Value = facilityuid;
            performer.AssigningAuthority.UniversalIDType.Value = facilityuidtype;
            performer.OrganizationIdentifier.Value = facilityorgid;
            performer.IdentifierTypeCode.Value = facilitysystem;

            NHapi.Model.V251.Datatype.XAD perfaddy = obx.PerformingOrganizationAddress;
            perfaddy.StreetAddress.StreetOrMailingAddress.Value = facilitystreet;
            perfaddy.City.Value = facilitycity;
            perfaddy.StateOrProvince.Value = facilitystate;
            perfaddy.ZipOrPostalCode.Value = facilityzip;
            perfaddy.AddressType.Value = facilityaddresstype;
        }

        /// <summary>
        /// Does nothing for a null result. Otherwise it allocates missing sub-objects on the
        /// caller's ObservationResult and flattens it, passing empty method and ID values and
        /// taking the flags from r.AllAbnormalFlags.
        /// </summary>
        static public void createOBX(IGroup group, int rep, ObservationResult r)
        {
            if (r != null) 
            {
                if (r.ObsID == null) r.ObsID = new HL7CodeType();
                if (r.Units == null) r.Units = new HL7CodeType();
                if (r.PerformingOrg == null) r.PerformingOrg = new OrganizationType();
                if (r.PerformingOrg.Address == null) r.PerformingOrg.Address = new AddressType();
                if (r.PerformingOrg.AssigningAuthority == null) r.PerformingOrg.AssigningAuthority = new AssigningAuthority();

                createOBX(group, rep, r.ValueType,
                    r.ObsID.Code, r.ObsID.Name, r.ObsID.CodingSystem, r.ObsSubID, r.Value,
                    r.Units.Code, r.Units.Name, r.Units.CodingSystem, r.ReferenceRange, 
                    r.AllAbnormalFlags, r.Status, r.ObsTime, string.Empty, string.Empty, r.AnalysisTime,
                    r.PerformingOrg.Name, r.PerformingOrg.TypeCode, r.PerformingOrg.AssigningAuthority.NamespaceID, r.PerformingOrg.AssigningAuthority.UID, r.PerformingOrg.AssigningAuthority.UIDType, r.PerformingOrg.IDType, r.PerformingOrg.ID,
                    r.PerformingOrg.Address.Street, r.PerformingOrg.Address.City, r.PerformingOrg.Address.State, r.PerformingOrg.Address.Zip, r.PerformingOrg.Address.Type);
            }
        }

        /// <summary>
        /// Splits on '(', ')' and '-' and drops empty parts, then returns the first part.
        /// "(555)123-4567" gives "555", an empty string gives "", and an unformatted "5551234567"
        /// is returned whole. p must not be null.
        /// </summary>
        static public string getPhoneArea(string p)
        {
            string[] tmp = p.Split(new char[] { '(', ')', '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (tmp.Length == 0) return string.Empty;
            return tmp[0];
        }

        /// <summary>
        /// Joins only the second and third parts from the same split. "(555)123-4567" gives
        /// "1234567", while "5551234567" has one part and gives "". Parts after the third are not
        /// used, so "1-555-123-4567" gives "555123".
        /// </summary>
        static public string getPhoneNumber(string p)
        {
            string phoneNum = string.Empty;
            string[] tmp = p.Split(new char[] { '(', ')', '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (tmp.Length > 1)
            {
                phoneNum = tmp[1];
            }
            if (tmp.Length > 2)
            {
                phoneNum += tmp[2];
            }
            return phoneNum.Trim();
        }

        /// <summary>Create HL7 version 2.5.1 and lab specific result using the provided parameters.</summary>
        /// <returns>True if the results were successfully coverted to HL7 format; false if there are errors.</returns>
        /// <param name="r">LabResult object containing lab order results.</param>
        /// <param name="acctid">Account ID number for the patient.</param>
        /// <param name="admin">Administrative object for database connections.</param>
        /// <param name="provider">Ordering provider details.</param>
        /// <param name="locid">Clinic location ID number.</param>
        /// <param name="errMsgSb">Data structure with error messages.</param>
        /// <param name="msg">HL7 v2.5.1 lab message.</param>
        /// <param name="alAddWrap">Audit log entries for the copied data.</param>
        static public bool createORU_R01(LabResult r, int acctid, NORMETOAdmin admin, Employee provider,
            int locid, out StringBuilder errMsgSb, out string msg, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Both out strings are cleared first so every return path leaves them defined; msg
            // stays null when the method returns false.
            errMsgSb = null;
            msg = null;
            bool fail = false;
            // Create modular HL7 v2.5.1 message
            ORU_R01 oru = new ORU_R01();
            // Create segment
            createMSH_ORU_R01(oru, admin, locid);

            // Create optional software vendor segment, if provided
            if (r.SoftwareVendor != null) createSFT(oru, r.SoftwareVendor);

            // Create patient result group (demographics, orders group)
            ORU_R01_PATIENT_RESULT pr = oru.GetPATIENT_RESULT(0);

            // Create patient segment of pr message
            createPID(pr.PATIENT, acctid, admin, out alAddWrap);

            // A separate Lab Result audit entry with a Copy action is merged into the wrapper that
            // createPID started, so the caller gets one wrapper covering both demographics and
            // results.
            AuditLog_RecordAction.AddWrapper alAddWrap2 = null;
            AuditLog_RecordAction al = new AuditLog_RecordAction(acctid, null, false, NORMETOAdmin.DataType.LabResult, NORMETOAdmin.DataActionType.None);
            al.description = "Lab Result";

            alAddWrap2 = new AuditLog_RecordAction.AddWrapper(al);
            AuditLog_RecordAction.convertAndAdd2(alAddWrap2, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 Message");
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrap2);

            // Create master order group within patient demographics segment (ORDER_OBSERVATION)
            // Note that in v2.5.1 this contains the INVESTIGATION_OBSERVATION instead OBSERVATION
            if (r.ObservationRequests != null)
            {
                // One pass per observation request; tmpCount also becomes the OBR and SPM set-ID
                // base.
                for (int tmpCount = 0; tmpCount < r.ObservationRequests.Count; tmpCount++)
                {
                    // Passing the current repetition count as the index makes NHapi append a new
                    // ORDER_OBSERVATION, so each request starts its own repetition.
                    ORU_R01_ORDER_OBSERVATION po = pr.GetORDER_OBSERVATION(pr.ORDER_OBSERVATIONRepetitionsUsed);
                    // Create order obrigation (ORC) master group
                    if (r.OrderRequest != null)
                    {
                        // The same OrderRequest supplies the ORC for every observation request.
                        bool orcSuccess = createORC_Full(po, r.OrderRequest.Provider, r.OrderRequest.Facility, ref errMsgSb);
                        if (!orcSuccess)
                        {
                            fail = true;
                            // fail is set only here. It skips the OBR, results and specimen for
                            // this request and later suppresses encoding.
                            continue;
                        }
                    }
                    // Create ORDER_OBSERVATION from LabResult object
                    ObservationRequest o = r.ObservationRequests[tmpCount];
                    // createOBR defaults missing objects on o and may build its provider from the
                    // employee passed in.
                    createOBR(po, tmpCount, o, provider);

                    if ((o.Results != null) && (o.Results.Count > 0))
                    {
                        // Create first observation, which also includes first comment element
                        createOBX(po.OBSERVATION, 0, o.Results[0]);
                        // Create additional observations, as necessary (no comment elements)
                        for (int k = 1; k < o.Results.Count; k++)
                        {
                            // Each result after the first is written into another newly appended
                            // ORDER_OBSERVATION, with set ID k+1.
                            ORU_R01_ORDER_OBSERVATION poobx = pr.GetORDER_OBSERVATION(pr.ORDER_OBSERVATIONRepetitionsUsed);
                            createOBX(poobx.OBSERVATION, k, o.Results[k]);
                        }
                    }
                    // An HL7Exception while adding the specimen is swallowed, so the message is
                    // still encoded without that SPM.
                    try
                    {
                        if (o.Specimen != null)
                        {
                            // The specimen also goes into a newly appended ORDER_OBSERVATION
                            // repetition.
                            ORU_R01_ORDER_OBSERVATION pospm = pr.GetORDER_OBSERVATION(pr.ORDER_OBSERVATIONRepetitionsUsed);
                            createSPM(pospm.SPECIMEN, tmpCount, o.Specimen);
                        }
                    }
                    catch (NHapi.Base.HL7Exception)
                    {
                    }
                } // End of order_observation/investigation_observation
            }

            // Encode the message
            if (!fail)
                msg = new NHapi.Base.Parser.PipeParser().Encode(oru);

            // True exactly when msg was produced.
            return !fail;
        }

        /// <summary>Convert from HL7 message to internal data structure.</summary>
        /// <returns>Processed HL7 results.</returns>
        /// <param name="oru_r01">HL7 message containing a lab result.</param>
        static public LabResult createLabResult(string oru_r01)
        {
            // On any exception, each exception in the inner chain is shown in its own Windows
            // Forms message box, and null is returned.
            try
            {
                // Parse the message
                NHapi.Base.Parser.PipeParser pp = new NHapi.Base.Parser.PipeParser();
                // Reads only the structure name first, so a message of the wrong type is rejected
                // before a full parse.
                string meststr = pp.GetMessageStructure(oru_r01);
                if (meststr != "ORU_R01") 
                {
                    throw new InvalidOperationException("Expected ORU^R01 message for laboratory result.");
                }
                NHapi.Base.Model.IMessage m = pp.Parse(oru_r01);
                ORU_R01 oru = m as ORU_R01;
                // Only the first PATIENT_RESULT is read; any later ones are ignored.
                ORU_R01_PATIENT_RESULT pr = oru.GetPATIENT_RESULT(0);

                // Populate LabResult with patient demographics
                LabResult r = new LabResult();
                r.Patient = new PersonType();
                r.Patient.Name = new NameType();
                // Name, identifier and race are taken from repetition 0 of their fields.
                r.Patient.Name.Prefix = pr.PATIENT.PID.GetPatientName(0).PrefixEgDR.Value;
                r.Patient.Name.FamilyName = pr.PATIENT.PID.GetPatientName(0).FamilyName.Surname.Value;
                r.Patient.Name.GivenName = pr.PATIENT.PID.GetPatientName(0).GivenName.Value;
                r.Patient.Name.SecondNameOrInitial = pr.PATIENT.PID.GetPatientName(0).SecondAndFurtherGivenNamesOrInitialsThereof.Value;
                r.Patient.Name.Suffix = pr.PATIENT.PID.GetPatientName(0).SuffixEgJRorIII.Value;
                r.Patient.Name.NameTypeCode = pr.PATIENT.PID.GetPatientName(0).NameTypeCode.Value;
                r.Patient.ID = pr.PATIENT.PID.GetPatientIdentifierList(0).IDNumber.Value;
                r.Patient.IDType = pr.PATIENT.PID.GetPatientIdentifierList(0).IdentifierTypeCode.Value;
                r.Patient.AssigningAuthority = convertDesignator(pr.PATIENT.PID.GetPatientIdentifierList(0).AssigningAuthority);
                // convDate returns null for an empty or unparseable time, and then
                // DateOfBirthSpecified stays false.
                Nullable<DateTime> tdob = convDate(pr.PATIENT.PID.DateTimeOfBirth);
                if (tdob.HasValue) 
                {
                    r.Patient.DateOfBirth = tdob.Value;
                    r.Patient.DateOfBirthSpecified = true;
                }
                r.Patient.Gender = pr.PATIENT.PID.AdministrativeSex.Value;
                r.Patient.Race = convertCode(pr.PATIENT.PID.GetRace(0));

                // Comments from all patient NTE segments are merged in order. Notes stays null
                // when none have text.
                for (int tmpCount = 0; tmpCount < pr.PATIENT.NTERepetitionsUsed; tmpCount++)
                {
                    List<string> comments = convertNotes(pr.PATIENT.GetNTE(tmpCount));
                    if (comments.Count > 0) 
                    {
                        if (r.Patient.Notes == null) r.Patient.Notes = new List<string>();
                        r.Patient.Notes.AddRange(comments);
                    }
                }

                // Each ORDER_OBSERVATION repetition becomes one ObservationRequest, added in
                // message order.
                for (int tmpCount = 0; tmpCount < pr.ORDER_OBSERVATIONRepetitionsUsed; tmpCount++)
                {
                    // Convert order obligation (ORC/OBR/OBX segments)
                    ObservationRequest o = new ObservationRequest();
                    ORU_R01_ORDER_OBSERVATION oo = pr.GetORDER_OBSERVATION(tmpCount);
                    // The object created on the line above is replaced by the one convertOBR
                    // builds.
                    o = convertOBR(oo.OBR);
                    o.OrderNumber = convertIdentifier(oo.ORC.PlacerOrderNumber);
                    o.FillerOrderNumber = convertIdentifier(oo.ORC.FillerOrderNumber);
                    o.PlacerGroupNumber = convertIdentifier(oo.ORC.PlacerGroupNumber);
                    o.Results = new List<ObservationResult>();

                    // r.OrderRequest is rebuilt on every pass, so after the loop it holds the ORC
                    // data of the last order group.
                    r.OrderRequest = new LabResultOrderRequest();
                    r.OrderRequest.Provider = new ProviderType();
                    r.OrderRequest.Provider.Provider = convertName(oo.ORC.GetOrderingProvider(0));
                    // createFacility(null) supplies an empty facility with Address, Phone and
                    // AssigningAuthority already allocated for the fields below.
                    r.OrderRequest.Facility = createFacility(null);
                    NHapi.Model.V251.Datatype.XON fac = oo.ORC.GetOrderingFacilityName(0);
                    r.OrderRequest.Facility.ID = fac.OrganizationIdentifier.Value;
                    r.OrderRequest.Facility.IDType = fac.IdentifierTypeCode.Value;
                    r.OrderRequest.Facility.Name = fac.OrganizationName.Value;
                    NHapi.Model.V251.Datatype.XAD addy = oo.ORC.GetOrderingFacilityAddress(0);
                    r.OrderRequest.Facility.Address.Street = addy.StreetAddress.StreetOrMailingAddress.Value;
                    r.OrderRequest.Facility.Address.OtherDesignation = addy.OtherDesignation.Value;
                    r.OrderRequest.Facility.Address.City = addy.City.Value;
                    r.OrderRequest.Facility.Address.State = addy.StateOrProvince.Value;
                    r.OrderRequest.Facility.Address.Zip = addy.ZipOrPostalCode.Value;
                    string tadr = r.OrderRequest.Facility.Address.Street + ", " + r.OrderRequest.Facility.Address.City + ", " + r.OrderRequest.Facility.Address.State + " " + r.OrderRequest.Facility.Address.Zip;
                    // With street, city, state and zip all empty, tadr is ", ,  ", which trims to
                    // ", ,", so Text stays unset. Otherwise Text reads like "S, C, ST Z".
                    if (tadr.Trim() != ", ,") r.OrderRequest.Facility.Address.Text = tadr;
                    r.OrderRequest.Facility.Address.Country = addy.Country.Value;
                    r.OrderRequest.Facility.Address.CountyParishCode = addy.CountyParishCode.Value;
                    r.OrderRequest.Facility.AssigningAuthority = convertDesignator(fac.AssigningAuthority);
                    r.OrderRequest.Facility.Phone = new PhoneType();
                    r.OrderRequest.Facility.Phone.AreaCode = oo.ORC.GetOrderingFacilityPhoneNumber(0).AreaCityCode.Value;
                    r.OrderRequest.Facility.Phone.Number = oo.ORC.GetOrderingFacilityPhoneNumber(0).TelephoneNumber.Value;

                    // Convert observations
                    o.Results.Add(convertOBX(oo.OBSERVATION.OBX));
                    try
                    {
                        // Further results are read from structures named "OBX2". An HL7Exception
                        // ends this step and keeps the results gathered so far.
                        int reps = oo.OBSERVATION.currentReps("OBX2");
                        for (int i = 0; i < reps; i++)
                        {
                            IStructure s = oo.OBSERVATION.GetStructure("OBX2", i);
                            o.Results.Add(convertOBX((OBX)s));
                        }
                    }
                    catch (NHapi.Base.HL7Exception)
                    {
                    }

                    // Convert comments
                    List<string> comments = new List<string>();
                    // Notes from the order group come first, then notes from the observation
                    // group.
                    for (int i = 0; i < oo.NTERepetitionsUsed; i++)
                    {
                        comments.AddRange(convertNotes(oo.GetNTE(i)));
                    }
                    for (int i = 0; i < oo.OBSERVATION.NTERepetitionsUsed; i++)
                    {
                        comments.AddRange(convertNotes(oo.OBSERVATION.GetNTE(i)));
                    }
                    if (comments.Count > 0) 
                    {
                        if (o.Notes == null) o.Notes = new List<string>();
                        o.Notes.AddRange(comments);
                    }

                    // Convert specimen to data
                    o.Specimen = convertSPM(oo.SPECIMEN.SPM);

                    if (r.ObservationRequests == null) r.ObservationRequests = new List<ObservationRequest>();
                    r.ObservationRequests.Add(o);
                }

                // Vendor data is filled in only when the first SFT has a product name or binary
                // ID; otherwise SoftwareVendor stays unset.
                SFT sft = oru.GetSFT(0);
                if (!string.IsNullOrEmpty(sft.SoftwareProductName.Value) ||
                    !string.IsNullOrEmpty(sft.SoftwareBinaryID.Value))
                {
                    r.SoftwareVendor = new LabResultSoftwareVendor();
                    r.SoftwareVendor.ID = oru.GetSFT(0).SoftwareBinaryID.Value;
                    Nullable<DateTime> tinst = convDate(oru.GetSFT(0).SoftwareInstallDate);
                    if (tinst.HasValue) 
                    {
                        r.SoftwareVendor.InstallDate = tinst.Value;
                        r.SoftwareVendor.InstallDateSpecified = true;
                    }
                    r.SoftwareVendor.OrgName = oru.GetSFT(0).SoftwareVendorOrganization.OrganizationName.Value;
                    r.SoftwareVendor.ProductName = oru.GetSFT(0).SoftwareProductName.Value;
                    r.SoftwareVendor.ReleaseNumber = oru.GetSFT(0).SoftwareCertifiedVersionOrReleaseNumber.Value;
                }
                return r;
            }
            catch (Exception e)
            {
                // For debugging purposes, show the exceptions that are stored in inner exceptions
                for (Exception e2 = e; e2 != null; e2 = e2.InnerException)
                {
                    // Walks from the outer exception through each InnerException, one dialog per
                    // level.
                    System.Windows.Forms.MessageBox.Show(e2.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Maps one OBX segment to an ObservationResult. Each date gets its Specified flag only
        /// when convDate returns a value. The observation value is read by its runtime data type.
        /// Performing organization fields are copied from OBX name and address, and the director
        /// comes from convertName.
        /// </summary>
        static private ObservationResult convertOBX(OBX obx)
        {
            ObservationResult o = new ObservationResult();
            Nullable<DateTime> tstart = convDate(obx.DateTimeOfTheAnalysis);
            if (tstart.HasValue) 
            {
                o.AnalysisTime = tstart.Value;
                o.AnalysisTimeSpecified = true;
            }
            if (obx.AbnormalFlagsRepetitionsUsed > 0) 
            {
                // l starts null and receives items through ValneVo.Add. If every flag is empty,
                // AbnormalFlags is set to null.
                List<HL7_ID> l = null;
                for (int i = 0; i < obx.AbnormalFlagsRepetitionsUsed; i++)
                {
                    NHapi.Model.V251.IS tmp = obx.GetAbnormalFlags(i);
                    if (string.IsNullOrEmpty(tmp.Value))
                        continue;
                    HL7_ID newItem = new HL7_ID();
                    newItem.value = tmp.Value;
                    ValneVo.Add(ref l, newItem);
                }
                o.AbnormalFlags = l;
            }
            o.ObsID = convertCode(obx.ObservationIdentifier);
            o.ObsSubID = obx.ObservationSubID.Value;
            Nullable<DateTime> tdt = convDate(obx.DateTimeOfTheObservation);
            if (tdt.HasValue) 
            {
                o.ObsTime = tdt.Value;
                o.ObsTimeSpecified = true;
            }
            o.Units = convertCode(obx.Units);
            o.ReferenceRange = obx.ReferencesRange.Value;
            o.Status = obx.ObservationResultStatus.Value;
            o.ValueType = obx.ValueType.Value;
            IType t = obx.GetObservationValue(0).Data;
            // A plain primitive gives its raw value.
            if (t is NHapi.Base.Model.AbstractPrimitive)
            {
                o.Value = ((NHapi.Base.Model.AbstractPrimitive)t).Value;
            } 
            else if (t is NHapi.Model.V251.Datatype.SN)
            {
                NHapi.Model.V251.Datatype.SN sn = (NHapi.Model.V251.Datatype.SN)t;
                // The four SN parts are joined with spaces and trimmed. Comparator ">" with number
                // "5" and nothing else gives "> 5".
                o.Value = (sn.Comparator.Value + " " + sn.Num1.Value + " " + sn.SeparatorSuffix.Value + " " + sn.Num2.Value).Trim();
            }
            else if (t is NHapi.Model.V251.Datatype.CWE)
            {
                // For a coded CWE value only the text is kept, not the code.
                o.Value = ((NHapi.Model.V251.Datatype.CWE)t).Text.Value;
            }
            else 
            {
                o.Value = t.ToString();
            }

            o.PerformingOrg = new OrganizationType();
            o.PerformingOrg.ID = obx.PerformingOrganizationName.OrganizationIdentifier.Value;
            o.PerformingOrg.IDType = obx.PerformingOrganizationName.IdentifierTypeCode.Value;
            o.PerformingOrg.Name = obx.PerformingOrganizationName.OrganizationName.Value;
            o.PerformingOrg.Address = new AddressType();
            o.PerformingOrg.Address.Street = obx.PerformingOrganizationAddress.StreetAddress.StreetOrMailingAddress.Value;
            o.PerformingOrg.Address.OtherDesignation = obx.PerformingOrganizationAddress.OtherDesignation.Value;
            o.PerformingOrg.Address.City = obx.PerformingOrganizationAddress.City.Value;
            o.PerformingOrg.Address.State = obx.PerformingOrganizationAddress.StateOrProvince.Value;
            o.PerformingOrg.Address.Zip = obx.PerformingOrganizationAddress.ZipOrPostalCode.Value;
            string adr = o.PerformingOrg.Address.Street + ", " + o.PerformingOrg.Address.City + ", " + o.PerformingOrg.Address.State + " " + o.PerformingOrg.Address.Zip;
            // The same empty-address rule as for the ordering facility: ", ," after trimming
            // leaves Text unset.
            if (adr.Trim() != ", ,") o.PerformingOrg.Address.Text = adr;
            o.PerformingOrg.Address.Country = obx.PerformingOrganizationAddress.Country.Value;
            o.PerformingOrg.Address.CountyParishCode = obx.PerformingOrganizationAddress.CountyParishCode.Value;
            o.PerformingOrg.Address.Type = obx.PerformingOrganizationAddress.AddressType.Value;
            o.PerformingOrg.AssigningAuthority = convertDesignator(obx.PerformingOrganizationName.AssigningAuthority);
            o.PerformingOrgDirector = convertName(obx.PerformingOrganizationMedicalDirector);

            return o;
        }

        /// <summary>
        /// Builds the request from the OBR alone: first ordering provider, observation start and
        /// end, result status with its change time, every reason for study, service ID and specimen
        /// action code. RelevantClinicalInformation is an ST, so the ST overload of convertCode
        /// fills only ClinicalInfo.Name.
        /// </summary>
        static private ObservationRequest convertOBR(OBR obr)
        {
            ObservationRequest o = new ObservationRequest();
            o.Provider = new ProviderType();
            o.Provider.Provider = convertName(obr.GetOrderingProvider(0));
            o.ClinicalInfo = convertCode(obr.RelevantClinicalInformation);
            Nullable<DateTime> tstart = convDate(obr.ObservationDateTime);
            if (tstart.HasValue)
            {
                o.ObsTime = tstart.Value;
                o.ObsTimeSpecified = true;
            }
            Nullable<DateTime> tend = convDate(obr.ObservationEndDateTime);
            if (tend.HasValue)
            {
                o.ObsTimeEnd = tend.Value;
                o.ObsTimeEndSpecified = true;
            }
            o.Status = obr.ResultStatus.Value;
            Nullable<DateTime> trdt = convDate(obr.ResultsRptStatusChngDateTime);
            if (trdt.HasValue)
            {
                o.StatusTime = trdt.Value;
                o.StatusTimeSpecified = true;
            }
            if (obr.ReasonForStudyRepetitionsUsed > 0)
            {
                o.reasonsForStudy = new List<HL7CodeType>();
                // All reason repetitions are converted together with the CE overload of
                // convertCode, keeping their order.
                o.reasonsForStudy.AddRange(Array.ConvertAll(obr.GetReasonForStudy(), new Converter<NHapi.Model.V251.Datatype.CE, HL7CodeType>(convertCode)));
            }
            o.ServiceID = convertCode(obr.UniversalServiceIdentifier);
            o.SpecimenActionCode = obr.SpecimenActionCode.Value;
            return o;
        }

        /// <summary>
        /// Copies the three HD parts: namespace, universal ID and universal ID type.
        /// </summary>
        static private AssigningAuthority convertDesignator(NHapi.Model.V251.Datatype.HD designator)
        {
            AssigningAuthority a = new AssigningAuthority();
            a.NamespaceID = designator.NamespaceID.Value;
            a.UID = designator.UniversalID.Value;
            a.UIDType = designator.UniversalIDType.Value;
            return a;
        }

        static private EntityIdentifier convertIdentifier(NHapi.Model.V251.Datatype.EI entityId)
        {
            EntityIdentifier i = new EntityIdentifier();
            i.EntityID = entityId.EntityIdentifier.Value;
            // TypeName is the NHapi name of the datatype, not a value read from the message.
            i.EntityIDType = entityId.TypeName;
            i.NamespaceID = entityId.NamespaceID.Value;
            i.UID = entityId.UniversalID.Value;
            i.UIDType = entityId.UniversalIDType.Value;
            return i;
        }

        /// <summary>
        /// CE carries no coding-system versions, so those HL7CodeType fields stay unset.
        /// </summary>
        static private HL7CodeType convertCode(NHapi.Model.V251.Datatype.CE ce)
        {
            HL7CodeType h = new HL7CodeType();
            h.Name = ce.Text.Value;
            h.Code = ce.Identifier.Value;
            h.CodingSystem = ce.NameOfCodingSystem.Value;
            h.AlternateName = ce.AlternateText.Value;
            h.AlternateCode = ce.AlternateIdentifier.Value;
            h.AlternateCodingSystem = ce.NameOfAlternateCodingSystem.Value;
            return h;
        }

        /// <summary>
        /// Plain text has no code parts, so only Name is set.
        /// </summary>
        static private HL7CodeType convertCode(NHapi.Model.V251.ST st)
        {
            HL7CodeType h = new HL7CodeType();
            h.Name = st.Value;
            return h;
        }

        /// <summary>
        /// The CWE version also copies both coding-system version IDs.
        /// </summary>
        static private HL7CodeType convertCode(NHapi.Model.V251.Datatype.CWE cwe)
        {
            HL7CodeType h = new HL7CodeType();
            h.Name = cwe.Text.Value;
            h.Code = cwe.Identifier.Value;
            h.CodingSystem = cwe.NameOfCodingSystem.Value;
            h.CodingSystemVersion = cwe.CodingSystemVersionID.Value;
            h.AlternateName = cwe.AlternateText.Value;
            h.AlternateCode = cwe.AlternateIdentifier.Value;
            h.AlternateCodingSystem = cwe.NameOfAlternateCodingSystem.Value;
            h.AlternateCodingSystemVersion = cwe.AlternateCodingSystemVersionID.Value;
            return h;
        }

        /// <summary>
        /// Returns comment repetitions in order and skips empty ones; it returns an empty list,
        /// never null.
        /// </summary>
        static private List<string> convertNotes(NHapi.Model.V251.Segment.NTE nte)
        {
            List<string> l = new List<string>();
            for (int i = 0; i < nte.CommentRepetitionsUsed; i++)
            {
                NHapi.Model.V251.Datatype.FT val = nte.GetComment(i);
                if (string.IsNullOrEmpty(val.Value))
                    continue;
                l.Add(val.Value);
            }
            return l;
        }

        /// <summary>
        /// Always allocates Address and PhoneNumber, even though no field of them is filled here.
        /// FamilyName comes from the surname component and Surname from the own-surname component.
        /// </summary>
        static private PersonType convertName(NHapi.Model.V251.Datatype.XCN xcn)
        {
            PersonType p = new PersonType();
            p.Address = new AddressType();
            p.PhoneNumber = new PhoneType();
            p.Name = new NameType();
            p.Name.NameTypeCode = xcn.NameTypeCode.Value;
            p.Name.FamilyName = xcn.FamilyName.Surname.Value;
            p.Name.GivenName = xcn.GivenName.Value;
            p.Name.SecondNameOrInitial = xcn.SecondAndFurtherGivenNamesOrInitialsThereof.Value;
            p.Name.Prefix = xcn.PrefixEgDR.Value;
            p.Name.Suffix = xcn.SuffixEgJRorIII.Value;
            p.Name.Surname = xcn.FamilyName.OwnSurname.Value;
            p.ID = xcn.IDNumber.Value;
            p.IDType = xcn.IdentifierTypeCode.Value;
            p.AssigningAuthority = convertDesignator(xcn.AssigningAuthority);
            return p;
        }

        /// <summary>
        /// Returns null when the specimen type has neither a code nor an alternate code, or when
        /// reading throws an HL7Exception. Otherwise conditions and reject reasons go through the
        /// CWE converter, and the collection range start and end are set only when they parse.
        /// </summary>
        static private LabResultSpecimen convertSPM(NHapi.Model.V251.Segment.SPM specimen)
        {
            try
            {
                HL7CodeType h = convertCode(specimen.SpecimenType);
                if (string.IsNullOrEmpty(h.Code) && string.IsNullOrEmpty(h.AlternateCode))
                    return null;

                LabResultSpecimen r = new LabResultSpecimen();
                r.ID = h;
                if (specimen.SpecimenConditionRepetitionsUsed > 0)
                {
                    r.Conditions = new List<HL7CodeType>();
                    r.Conditions.AddRange(Array.ConvertAll(specimen.GetSpecimenCondition(), new Converter<NHapi.Model.V251.Datatype.CWE, HL7CodeType>(convertCode)));
                }
                if (specimen.SpecimenRejectReasonRepetitionsUsed > 0)
                {
                    r.RejectReasons = new List<HL7CodeType>();
                    r.RejectReasons.AddRange(Array.ConvertAll(specimen.GetSpecimenRejectReason(), new Converter<NHapi.Model.V251.Datatype.CWE, HL7CodeType>(convertCode)));
                }
                Nullable<DateTime> xtmp = convDate(specimen.SpecimenCollectionDateTime.RangeStartDateTime);
                if (xtmp.HasValue)
                {
                    r.CollectionDateTimeStart = xtmp.Value;
                    r.CollectionDateTimeStartSpecified = true;
                }
                xtmp = convDate(specimen.SpecimenCollectionDateTime.RangeEndDateTime);
                if (xtmp.HasValue)
                {
                    r.CollectionDateTimeEnd = xtmp.Value;
                    r.CollectionDateTimeEndSpecified = true;
                }
                r.Quality = convertCode(specimen.SpecimenQuality);
                r.Appropriateness = convertCode(specimen.SpecimenAppropriateness);
                return r;
            }
            catch (NHapi.Base.HL7Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns null for an empty time. GetAsDate yields DateTime.MinValue for an empty field,
        /// and that value is mapped to null.
        /// </summary>
        static private Nullable<DateTime> convDate(NHapi.Model.V251.Datatype.TS time)
        {
            DateTime d;
            Nullable<DateTime> n;
            try
            {
                d = time.Time.GetAsDate();
                n = (d != DateTime.MinValue) ? new Nullable<DateTime>(d) : new Nullable<DateTime>();
            }
            catch (NHapi.Base.HL7Exception)
            {
                // Runs only when NHapi could not read the value. An empty raw value gives null.
                if (!string.IsNullOrEmpty(time.Time.Value))
                {
                    string fix = time.Time.Value;
                    int i = fix.IndexOfAny("+-".ToCharArray());
                    // An offset without a colon is replaced by GMTOffset formatted with a colon.
                    // An offset of -500 becomes "-05:00", which the zzz specifier accepts.
                    if ((i != -1) && (fix.IndexOf(':') == -1))
                    {
                        string ofs = time.Time.GMTOffset.ToString("+00:00;-00:00");
                        fix = fix.Substring(0, i) + ofs;
                    }
                    // Needs a full date and time to seconds followed by an offset. Any other shape
                    // goes to the component fallback.
                    if (DateTime.TryParseExact(fix, "yyyyMMddHHmmsszzz", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d))
                    {
                        n = new Nullable<DateTime>(d);
                    }
                    else
                    {
                        // Rebuilds the date from NHapi's parsed year through second values, which
                        // drops the offset.
                        n = new Nullable<DateTime>(new DateTime(time.Time.Year, time.Time.Month, time.Time.Day, time.Time.Hour, time.Time.Minute, time.Time.Second));
                    }
                }
                else
                {
                    n = new Nullable<DateTime>();
                }
            }
            return n;
        }

        static public string getGender(char sex)
        {
            // Matches the sex character against the Text of each gender entry and returns that
            // entry's Code, or "U" when nothing matches.
            foreach (SelectableItem sitem in SelectableItem.gendercodes)
                if (sitem.Text.Equals(sex.ToString()))
                    return sitem.Code;
            return "U";
        }

        static public string getGenderDisplay(char sex)
        {
            // The reverse lookup: matches the character against each Code and returns its Text, or
            // "Unknown".
            foreach (SelectableItem sitem in SelectableItem.gendercodes)
                if (sitem.Code.Equals(sex.ToString()))
                    return sitem.Text;
            return "Unknown";
        }

        static public string getRaceDisplay(string race)
        {
            // Expects display text, not a code. The input comes back unchanged only when it equals
            // some race item's Text exactly; otherwise the result is empty.
            if (Array.Exists<SelectableItem>(SelectableItem.getRaceArr(), item => item.Text == race))
                return race;
            return string.Empty;
        }

        static public string getEthnicityDisplay(string ethnicity)
        {
            SelectableItem tmpSelectableItem = new SelectableItem(null, ethnicity);
            // Searches the description-sorted ethnicity list with a text comparer and returns the
            // stored Text of the first match, or an empty string.
            SelectableItem tmp = ValneVo.SearchList_GetFirstMatching(tmpSelectableItem, SelectableItem.getEthnicityDescSortedList(), SelectableItem.CompareText());
            if (tmp != null)
                return tmp.Text;
            return string.Empty;
        }

        static public void createPV1(IMessage message)
        {
            // Retrieves the PV1 structure without setting any field.
            PV1 pv1 = (PV1)message.GetStructure("PV1");
        }

        static public void createEVN(IMessage message)
        {
            EVN evn = (EVN)message.GetStructure("EVN");
            // A single space is the only value this method writes to EVN.
            evn.EventTypeCode.Value = " ";
        }

        static public void createAL1(IMessage message)
        {
            // Like createPV1, this only retrieves the structure.
            AL1 al1 = (AL1)message.GetStructure("AL1");
        }

        static public void createDG1(IMessage message)
        {
            DG1 dg1 = (DG1)message.GetStructure("DG1");
        }


        /// <summary>
        /// An A04 message is built on the ADT_A05 structure, with ADT^A04 and structure name
        /// "ADT_A04" written into MSH. It reads the static admin, locid and acctid, so those must
        /// be set first. Segments are filled in the order MSH, EVN, PID, PV1, AL1, DG1.
        /// </summary>
        static public string createADT_A04(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            ADT_A05 adt_a05 = new ADT_A05();
            createMSH(adt_a05, "ADT", "A04", "ADT_A04", admin, locid);
            createEVN(adt_a05);
            createPID(adt_a05, acctid, admin, out alAddWrap);
            createPV1(adt_a05);
            createAL1(adt_a05);
            createDG1(adt_a05);
            return new NHapi.Base.Parser.PipeParser().Encode(adt_a05);
        }

        /// <summary>
        /// Same steps as createADT_A04, with trigger A05 in the header.
        /// </summary>
        static public string createADT_A05(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            ADT_A05 adt_a05 = new ADT_A05();
            createMSH(adt_a05, "ADT", "A05", "ADT_A05", admin, locid);
            createEVN(adt_a05);
            createPID(adt_a05, acctid, admin, out alAddWrap);
            createPV1(adt_a05);
            createAL1(adt_a05);
            createDG1(adt_a05);
            return new NHapi.Base.Parser.PipeParser().Encode(adt_a05);
        }

        /// <summary>
        /// Works on the HL7 v2.3 ED type. It returns false when ed or fileWrap is null or
        /// fileWrap.file is null. Otherwise it Base64-decodes Data2 into fileWrap.data. Malformed
        /// Base64 makes Convert.FromBase64String throw instead of returning false.
        /// </summary>
        public static bool getFileFromED(NHapi.Model.V23.Datatype.ED ed, FileWrapper fileWrap)
        {
            if (!((ed != null) && (fileWrap != null)) || (fileWrap.file == null))
                return false;
            // this client has HL7 version 2.3.1 attachments
            if ((ed.Data2 != null) && (ed.Data2.Value != null))
            {
                fileWrap.data = Convert.FromBase64String(ed.Data2.Value);
                return true;
            }
            return false;
        }

        // container hl7 2.3.1
        // can contain attachments for image (xr) or ccd
        public static bool decodeCcdFromContainerMsg(string containerHl72xMsg, out string ccdMsg)
        {
            // Decodes the outer Base64 text, finds the OBX segments and takes the first one whose
            // fifth field contains "Content-ID:" followed by newLineStr. Everything after that
            // marker is Base64-decoded and unzipped into ccdMsg. Returns false at the first step
            // that yields nothing.
            ccdMsg = null;
            if (string.IsNullOrEmpty(containerHl72xMsg)) return false;

            string hl72xMsg = null;
            if (!NORMETOString.DecodeFromBase64(containerHl72xMsg, out hl72xMsg)) return false;

            List<int> obxIndexes = NORMETOString.AllIndexesOf(hl72xMsg, "OBX");
            if (!ValneVo.NotNullOrEmpty(obxIndexes)) return false;

            List<int> idxList = new List<int>();
            // Marks segment starts: two uppercase letters, then an uppercase letter or digit, then
            // '|'. Stopping at Length - 3 keeps i + 3 inside the string.
            for (int i = 0; i < hl72xMsg.Length - 3; i++)
                if ((Char.IsUpper(hl72xMsg[i]))
                    && (Char.IsUpper(hl72xMsg[i + 1]))
                    && ((Char.IsUpper(hl72xMsg[i + 2])) || (Char.IsDigit(hl72xMsg[i + 2])))
                    && (hl72xMsg[i + 3] == '|'))
                    idxList.Add(i);

            if (!ValneVo.NotNullOrEmpty(idxList)) return false;

            string attachmentStr = null;
            for (int index = 0; index < obxIndexes.Count; index++)
            {
                // The segment runs from this OBX to the first segment start after it, or to the
                // end of the text.
                int? nextIndexNull = null;
                for (int tmpCount = 0; tmpCount < idxList.Count; tmpCount++)
                {
                    if (idxList[tmpCount] <= obxIndexes[index])
                        continue;
                    nextIndexNull = idxList[tmpCount];
                    break;
                }

                string candidateSegStr = null;
                if (nextIndexNull.HasValue)
                    candidateSegStr = hl72xMsg.Substring(obxIndexes[index], nextIndexNull.Value - obxIndexes[index]);
                else
                    candidateSegStr = hl72xMsg.Substring(obxIndexes[index]);
                if (string.IsNullOrEmpty(candidateSegStr)) continue;
                List<int> verticalBarIndexes = NORMETOString.AllIndexesOf(candidateSegStr, "|");
                if (!ValneVo.NotNullOrEmpty(verticalBarIndexes)) continue;
                // With bars at positions 0 to 5 in "OBX|1|ED|X|1|payload|", the text between bar 4
                // and bar 5 is "payload", the observation value.
                if (verticalBarIndexes.Count < 5) continue;
                string candidateVal = null;
                if (verticalBarIndexes.Count >= 6)
                    candidateVal = candidateSegStr.Substring(verticalBarIndexes[4] + 1, (verticalBarIndexes[5] - verticalBarIndexes[4] - 1));
                else
                {
                    // When bar 4 is the last character, nothing follows it and the segment is
                    // skipped.
                    if ((verticalBarIndexes[4] + 1) >= (candidateSegStr.Length)) continue;
                    candidateVal = candidateSegStr.Substring(verticalBarIndexes[4] + 1);
                }
                if (string.IsNullOrEmpty(candidateVal)) continue;

                // first crude check
                int contentId = candidateVal.IndexOf("Content-ID:");
                if (contentId < 0) continue;
                string overwriteCand = candidateVal.Substring(contentId);
                if (string.IsNullOrEmpty(overwriteCand)) continue;
                int newLineOffset = overwriteCand.IndexOf(newLineStr);
                if (newLineOffset < 0) continue;
                // The attachment is everything after the marker, to the end of the field.
                attachmentStr = overwriteCand.Substring(newLineOffset + newLineStr.Length);
                break;
            }

            if (string.IsNullOrEmpty(attachmentStr)) return false;
            // now we have something, need to decode it
            string decoded1 = null;
            // The attachment goes through Base64 and then CNIGZip.UnZip; an empty unzip result
            // counts as failure.
            if (!NORMETOString.DecodeFromBase64(attachmentStr, out decoded1)) return false;
            byte[] outBa = null;
            ccdMsg = CNIGZip.UnZip(decoded1, out outBa, true);
            if (string.IsNullOrEmpty(ccdMsg)) return false;

            return true;
        }

        /// <summary>HL7 attachment messages are base 64 encoded.</summary>
        /// <param name="encoded">The base 64 string to be decoded.</param>
        /// <returns>The decoded message</returns>
        public static string MessageDecode(string encoded)
        {
            // Decodes Base64 and reads the bytes as UTF-8 text.
            try
            {
                byte[] bytes = Convert.FromBase64String(encoded);
                return System.Text.Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e)
            {
                // Any failure, bad Base64 or null input included, is rethrown as a general
                // Exception with the original kept as InnerException.
                throw new Exception("Message could not be Decoded base64", e);
            }
        }
    }
}
