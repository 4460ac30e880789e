/*
 * Copies data from a parsed HL7Message into import wrapper objects, picked by the data types the
 * caller requests. Locations and employees come from SIU_S12 messages. Patient demographics,
 * attending doctor, guardians, next of kin and insurance slots come from ADT_A01, ADT_A08 and
 * SIU_S12 messages, and contact lens and spectacle prescriptions from the two ADT types.
 * Appointments come from SIU_S12, and insurance companies and plans from IN1 segments.
 * importFromHl7Msg runs each requested block in a fixed order against one dataObj, which must have
 * the wrapper type that block expects; many values are written only when they differ from the
 * stored ones, and the wrappers' save flags are raised when they do. The importMethod given to the
 * constructor picks which external id fields are filled and how appointments and lens types are
 * read, while RxTracker helps choose one of three prescription slots inside the stored XML.
 */
using static normeto.libs.NORMETOAdmin;
using CYDERO;
using VelteRix;
using normeto.libs.Import;
using static normeto.libs.EyecareLeadersSystem;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace normeto.libs.HL7
{
    using Import = normeto.libs.Import.Import;

    /// <summary>
    /// Apart from importMethod the class keeps no state: importFromHl7Msg holds all its working
    /// data in locals and writes results only into the objects passed to it. One instance can
    /// therefore be reused for many messages that share an import method.
    /// </summary>
    public class Hl7ImportDataWrapper
    {
        /// <summary>
        /// Selects method-specific behaviour throughout importFromHl7Msg: which external id fields
        /// (the mi7… or eclImw… ones) receive message ids, how appointment actions and timing are
        /// read, and how contact lens type codes are derived. Left at None, the insurance block
        /// reports a fatal item for any company or plan record it has to create, and the
        /// appointment block still creates appointment wrappers but copies no reason, timing,
        /// action or resource data into them.
        /// </summary>
        public normeto.libs.Import.Import.ImportMethod importMethod = normeto.libs.Import.Import.ImportMethod.None;

        /// <summary>
        /// The value is fixed for the life of the instance and is compared with Equals against
        /// specific enum members in many branches, so it must match the source that produced the
        /// messages.
        /// </summary>
        public Hl7ImportDataWrapper(normeto.libs.Import.Import.ImportMethod importMethod)
        {
            this.importMethod = importMethod;
        }

        /// <summary>
        /// Reads hl7Msg and writes the requested data into dataObj in the order Location, Employee,
        /// Patient, Appointment, Insurance; a block runs only when its DataType is in dataTypeList
        /// and first checks that dataObj has the wrapper type it needs. Returns false for a null
        /// argument, a wrong wrapper type, a null patient or a missing prescription set, and leaves
        /// any writes made before that point in place. Otherwise it returns true, even when
        /// per-segment fatal or non-fatal items were added to errorTracker, so callers must inspect
        /// errorTracker as well. A missing appointment or resource id throws instead. nowDateTime
        /// is used only as the fallback for a missing or unreadable message timestamp.
        /// </summary>
        public bool importFromHl7Msg(Object dataObj, List<normeto.libs.Import.Import.DataType> dataTypeList, HL7Message hl7Msg, DateTime nowDateTime, ref NORMETOErrorTracker errorTracker)
        {
            // Shared builder for error text. Each error path assigns a fresh instance instead of
            // clearing the old one, so text from one error never carries into the next message.
            StringBuilder sb = null;
            // Holds the outcome of both null checks so that a call with both arguments null logs
            // two specific messages before the single generic one and the return.
            bool fatalError = false;

            // Each failed check writes its message both to the log and to errorTracker as a fatal
            // item; the method does not return yet, so the hl7Msg check still runs.
            if (dataObj == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("dataObj is null");

                NORMETOLog.printToLog(sb.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                fatalError = true;
            }

            // Checked separately from dataObj so each missing argument gets its own message.
            if (hl7Msg == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("hl7Msg is null");

                NORMETOLog.printToLog(sb.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                fatalError = true;
            }

            // In the worst case three messages are recorded: dataObj is null, hl7Msg is null, and
            // then parameter is invalid. The return happens before any wrapper is touched.
            if (fatalError)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("parameter is invalid");

                NORMETOLog.printToLog(sb.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                return false;
            }

            // Message date from the MSH header. Every block resets and re-reads it, so at any
            // moment it reflects only the block currently running; in the patient block it selects
            // the demographic MedComp set that receives race, ethnicity and language.
            DateTime? importedGenericDateTimeNullable = null; //dataTime for all data types, Import Only

            // Scratch string reused for ids and, in the patient block, for each PID value in turn;
            // its content is only meaningful right after the read that assigned it.
            String idStr = null;

            // Scratch parsed date, reused for the birth date and for each insurance date before
            // that date is compared with the stored one.
            DateTime? importedDateTimeNullable = null;

            // Holds the raw MSH date-time text before it is parsed, not a message type; it is
            // reassigned in each block.
            String msgTypeStr = null;
            // Segment count used to gate the Location, Practitioner, Visit and PID reads. Zero
            // means the message lacks that segment, and the block leaves the matching wrapper
            // fields as they were.
            int size = 0;

            // Location import. Because every block checks the type of the same dataObj, data types
            // that need different wrapper classes (location, employee, patient, insurance
            // collection) cannot be requested together; the second check fails and the call
            // returns false. Patient and Appointment can be combined, since both use
            // PatientDataWrapper.
            if (ValneVo.Contains(dataTypeList, Import.DataType.Location))
            {
                // A wrong wrapper type ends the whole call with false.
                if (!(dataObj is LocationDataWrapper))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("dataObj is not PatientDataWrapper");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                    return false;
                }

                // From here on the block writes straight into the caller's wrapper.
                LocationDataWrapper locDataWrap = (LocationDataWrapper)dataObj; //Import Only

                // Unlike the patient block, a missing NORMETOLocation is created instead of being
                // an error, so the wrapper leaves this block with a Location object even when the
                // message is not SIU_S12 and nothing else gets filled in.
                if (locDataWrap.Location == null) locDataWrap.Location = new NORMETOLocation();

                //////////////
                //Get MSH Data
                //////////////
                importedGenericDateTimeNullable = null;
                // Reads the message date-time from the MSH header. With an empty field, or text
                // that does not parse as yyyyMMddHHmmss, the value stays empty and the next line
                // falls back to nowDateTime.
                msgTypeStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.MsgHeader, null, new int?[] { (int)HL7SegmentHeader.Field.DtTmOfMessage }, null);
                if (!String.IsNullOrEmpty(msgTypeStr)) importedGenericDateTimeNullable = DateTimeHelpers.Parse(msgTypeStr, "yyyyMMddHHmmss");
                // After this the MSH date is guaranteed to have a value for the rest of the block.
                if (!importedGenericDateTimeNullable.HasValue) importedGenericDateTimeNullable = nowDateTime;

                ////////////
                //MSGTYPE_A*
                ////////////            
                if (hl7Msg.msgType.Equals(HL7Message.MessageType.SIU_S12))
                {
                    // Location is read only from SIU_S12 messages. Other types leave the wrapper
                    // with just the empty NORMETOLocation.
                    size = hl7Msg.getSegmentCount(HL7SegmentType.SegmentType.Location);
                    // The count only gates the reads; the values themselves come from
                    // getFieldValue calls that pass no segment index.
                    if (size > 0)
                    {
                        // Both values come from the FacilityId field: its Id component becomes the
                        // wrapper's idStr and its Name component becomes the location name.
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Location, null, new int?[] { (int)HL7SegmentHeader.Field.FacilityId, (int)HL7SegmentHeader.IdField.Id }, null);
                        String locName = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Location, null, new int?[] { (int)HL7SegmentHeader.Field.FacilityId, (int)HL7SegmentHeader.LocationField.Name }, null);

                        // idStr on the wrapper is set for every import method; only the mi7 method
                        // also copies the id onto the location's mi7Hl7LocationId.
                        locDataWrap.idStr = idStr;
                        if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7)) locDataWrap.location.mi7Hl7LocationId = idStr;
                        // The name is overwritten even when the message leaves it empty.
                        locDataWrap.Location.name = locName;
                    }
                }
            }

            // Employee import, shaped like the location block: a dataObj that is not an
            // EmployeeDataWrapper returns false, a missing Employee is created, and only SIU_S12
            // messages with a Practitioner segment supply data.
            if (ValneVo.Contains(dataTypeList, Import.DataType.Employee))
            {
                if (!(dataObj is EmployeeDataWrapper))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("dataObj is not PatientDataWrapper");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                    return false;
                }

                // The cast is guaranteed by the type check just above.
                EmployeeDataWrapper empDataWrap = (EmployeeDataWrapper)dataObj; //Import Only

                // A missing Employee is created so the name writes further down always have a
                // target.
                if (empDataWrap.Emp == null) empDataWrap.Emp = new Employee();

                //////////////
                //Get MSH Data
                //////////////
                importedGenericDateTimeNullable = null;
                // Same MSH timestamp read and nowDateTime fallback as in the location block.
                msgTypeStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.MsgHeader, null, new int?[] { (int)HL7SegmentHeader.Field.DtTmOfMessage }, null);
                if (!String.IsNullOrEmpty(msgTypeStr)) importedGenericDateTimeNullable = DateTimeHelpers.Parse(msgTypeStr, "yyyyMMddHHmmss");
                if (!importedGenericDateTimeNullable.HasValue) importedGenericDateTimeNullable = nowDateTime;

                ////////////
                //MSGTYPE_A*
                ////////////            
                if (hl7Msg.msgType.Equals(HL7Message.MessageType.SIU_S12))
                {
                    // Reads from the Practitioner segment's ProviderName field; its Id component
                    // becomes idStr and its name components become the last, first and middle
                    // names.
                    size = hl7Msg.getSegmentCount(HL7SegmentType.SegmentType.Practitioner);
                    if (size > 0)
                    {
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Practitioner, null, new int?[] { (int)HL7SegmentHeader.Field.ProviderName, (int)HL7SegmentHeader.IdField.Id }, null);
                        // Each name part is a separate component of the same ProviderName field.
                        String empLastName = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Practitioner, null, new int?[] { (int)HL7SegmentHeader.Field.ProviderName, (int)HL7SegmentHeader.NymField.FamilyName }, null);
                        String empFirstName = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Practitioner, null, new int?[] { (int)HL7SegmentHeader.Field.ProviderName, (int)HL7SegmentHeader.NymField.GivenName }, null);
                        String empMidName = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Practitioner, null, new int?[] { (int)HL7SegmentHeader.Field.ProviderName, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);

                        empDataWrap.idStr = idStr;
                        // As with locations, only the mi7 method copies the id into the record
                        // itself (mi7Hl7ProviderId). The three names are overwritten even when the
                        // message leaves them empty.
                        if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7)) empDataWrap.emp.mi7Hl7ProviderId = idStr;
                        empDataWrap.Emp.last = empLastName;
                        empDataWrap.Emp.first = empFirstName;
                        empDataWrap.Emp.middle = empMidName;
                    }
                }
            }

            // Patient import. It needs a PatientDataWrapper whose pat is already set.
            // Demographics, attending doctor, guardians, next of kin and insurance slots are read
            // from ADT_A01, ADT_A08 and SIU_S12 messages; prescriptions are read only from the two
            // ADT types.
            if (ValneVo.Contains(dataTypeList, Import.DataType.Patient))
            {
                if (!(dataObj is PatientDataWrapper))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("dataObj is not PatientDataWrapper");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                    return false;
                }

                // The same cast is repeated in the appointment block, which works on the same
                // wrapper.
                PatientDataWrapper patDataWrap = (PatientDataWrapper)dataObj; //Import Only
                // Every later step writes into pat or reads stored insurance values from it, so a
                // missing patient returns false here rather than being created as the location and
                // employee blocks do.
                if (patDataWrap.pat == null)
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("patDataWrap.pat is null");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                    return false;
                }

                //////////////
                //Get MSH Data
                //////////////
                importedGenericDateTimeNullable = null;
                // The fallback on the next lines guarantees the date has a value, which the .Value
                // access when choosing the demographic MedComp set relies on.
                msgTypeStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.MsgHeader, null, new int?[] { (int)HL7SegmentHeader.Field.DtTmOfMessage }, null);
                if (!String.IsNullOrEmpty(msgTypeStr)) importedGenericDateTimeNullable = DateTimeHelpers.Parse(msgTypeStr, "yyyyMMddHHmmss");
                if (!importedGenericDateTimeNullable.HasValue) importedGenericDateTimeNullable = nowDateTime;

                //////////////
                //MSGTYPE_A*
                //////////////            
                if (hl7Msg.msgType.Equals(HL7Message.MessageType.ADT_A01) || hl7Msg.msgType.Equals(HL7Message.MessageType.ADT_A08) || hl7Msg.msgType.Equals(HL7Message.MessageType.SIU_S12))
                {
                    // Attending doctor lookup, driven by the Visit segment's AttDoctor field.
                    size = hl7Msg.getSegmentCount(HL7SegmentType.SegmentType.Visit);
                    if (size > 0)
                    {
                        //Find active doctor
                        String npiStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Visit, null, new int?[] { (int)HL7SegmentHeader.Field.AttDoctor, (int)HL7SegmentHeader.IdField.Id }, null);
                        String empLastName = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Visit, null, new int?[] { (int)HL7SegmentHeader.Field.AttDoctor, (int)HL7SegmentHeader.NymField.FamilyName }, null);
                        // The Id component is treated as the doctor's NPI and the two name
                        // components as a fallback key.
                        String empFirstName = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.Visit, null, new int?[] { (int)HL7SegmentHeader.Field.AttDoctor, (int)HL7SegmentHeader.NymField.GivenName }, null);

                        // Normalised copies used for matching. They stay null when the raw field
                        // is empty, and a null copy switches off that way of matching.
                        String npiStrNumOnly = null; //data
                        String empLastNameAlphaOnly = null; //data
                        String empFirstNameAlphaOnly = null; //data

                        // The message NPI and each employee's NPI both go through getNumericStr,
                        // and the names both go through getAlphaNumericStr with the same flags, so
                        // each pair is compared in the same normalised form.
                        if (!String.IsNullOrEmpty(npiStr)) npiStrNumOnly = NORMETOString.getNumericStr(npiStr);
                        if (!String.IsNullOrEmpty(empLastName)) empLastNameAlphaOnly = NORMETOString.getAlphaNumericStr(empLastName, true, false);
                        if (!String.IsNullOrEmpty(empFirstName)) empFirstNameAlphaOnly = NORMETOString.getAlphaNumericStr(empFirstName, true, false);


                        // The employee list is scanned only when there is an NPI or both a last
                        // and a first name; a last name alone is not enough to search.
                        if (!String.IsNullOrEmpty(npiStrNumOnly) || (!String.IsNullOrEmpty(empLastNameAlphaOnly) && !String.IsNullOrEmpty(empFirstNameAlphaOnly)))
                        {
                            // The two boolean arguments are passed through to getEmployees
                            // unchanged; the scan then filters the result itself.
                            List<Employee> empArr = Admin.AppDataCont.getEmployees(false, false);
                            if (ValneVo.NotNullOrEmpty(empArr))
                            {
                                // Scans in list order and stops at the first doctor that matches,
                                // so when two doctors share a name the earlier one in the list
                                // wins.
                                foreach (Employee emp in empArr)
                                {
                                    // Employees without the doctor flag are never candidates,
                                    // whatever their NPI or name.
                                    if (!emp.doctor) continue;

                                    Boolean isMatch = false;

                                    // NPI match comes first. An employee with no NPI is compared
                                    // as null, which never equals a non-empty message NPI.
                                    if (!String.IsNullOrEmpty(npiStrNumOnly))
                                    {
                                        String npiDataStr = null;
                                        if (!String.IsNullOrEmpty(emp.npi)) npiDataStr = NORMETOString.getNumericStr(emp.npi);

                                        isMatch = String.Equals(npiStrNumOnly, npiDataStr);
                                    }

                                    // The name match is tried when the NPI gave no match, so a
                                    // message NPI that fits no one can still be matched by exact
                                    // first and last name. Both names must be present in the
                                    // message and both must equal the employee's normalised names.
                                    if (!isMatch && !String.IsNullOrEmpty(empLastNameAlphaOnly) && !String.IsNullOrEmpty(empFirstNameAlphaOnly))
                                    {
                                        String lastAlphaDataStr = null;
                                        if (!String.IsNullOrEmpty(emp.last)) lastAlphaDataStr = NORMETOString.getAlphaNumericStr(emp.last, true, false);
                                        String firstAlphaDataStr = null;
                                        if (!String.IsNullOrEmpty(emp.first)) firstAlphaDataStr = NORMETOString.getAlphaNumericStr(emp.first, true, false);

                                        // Both halves must match; the same last name with a
                                        // different first name is not a match.
                                        isMatch = String.Equals(empLastNameAlphaOnly, lastAlphaDataStr) && String.Equals(empFirstNameAlphaOnly, firstAlphaDataStr);
                                    }

                                    if (!isMatch)
                                    {
                                        continue;
                                    }

                                    // When no doctor matches, attendingDoctor_emp keeps whatever
                                    // it held before; it is not cleared.
                                    patDataWrap.attendingDoctor_emp = emp;

                                    break;
                                }
                            }
                        }
                    }
                }

                if (hl7Msg.msgType.Equals(HL7Message.MessageType.ADT_A01) || hl7Msg.msgType.Equals(HL7Message.MessageType.ADT_A08) || hl7Msg.msgType.Equals(HL7Message.MessageType.SIU_S12))
                {
                    // PID demographics. Each field below is assigned from the message without a
                    // change check, so a field absent from the PID overwrites the stored value
                    // with whatever getFieldValue returns for it.
                    size = hl7Msg.getSegmentCount(HL7SegmentType.SegmentType.PID);
                    if (size > 0)
                    {
                        // Marks the patient for saving as soon as a PID segment exists, whether or
                        // not any value actually differs from the stored one.
                        patDataWrap.pat_save = true;

                        // idStr is reused for each PID field in turn; each assignment uses it
                        // before the next read overwrites it.
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.PidName, (int)HL7SegmentHeader.NymField.FamilyName }, null);
                        patDataWrap.pat.patient_last_name = idStr;

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.PidName, (int)HL7SegmentHeader.NymField.GivenName }, null);
                        patDataWrap.pat.patient_first_name = idStr;

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.PidName, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);
                        patDataWrap.pat.patient_middle_name = idStr;
                        // The middle initial is the first character of the middle name, or a space
                        // when there is no middle name.
                        if (!String.IsNullOrEmpty(idStr)) patDataWrap.pat.PatientMiddleInitial = idStr[0];
                        else patDataWrap.pat.PatientMiddleInitial = ' ';

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Mothers, (int)HL7SegmentHeader.NymField.FamilyName }, null);
                        // Mother's maiden name uses the FamilyName component of the Mothers field.
                        patDataWrap.pat.mothersMaidenName = idStr;

                        importedDateTimeNullable = null;
                        // importedDateTimeNullable is reset first so that a length matching
                        // neither format leaves it null.
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.DOB }, null);
                        if (!String.IsNullOrEmpty(idStr))
                        {
                            // Eight characters parse as yyyyMMdd and fourteen as yyyyMMddHHmmss.
                            // Any other length, such as a twelve-character value with hours and
                            // minutes only, leaves the parsed value null, and that null is stored,
                            // clearing the birthday.
                            if (idStr.Length == 8) importedDateTimeNullable = DateTimeHelpers.Parse(idStr, "yyyyMMdd");
                            else if (idStr.Length == 14) importedDateTimeNullable = DateTimeHelpers.Parse(idStr, "yyyyMMddHHmmss");
                            // An eight- or fourteen-character value that does not parse is also
                            // stored as null.
                            patDataWrap.pat.birthday = importedDateTimeNullable;
                        }
                        else patDataWrap.pat.birthday = null;

                        // Sex accepts exactly M or F, compared case-sensitively; any other
                        // non-empty code becomes U, and an empty field also stores U.
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Sex }, null);
                        if (!String.IsNullOrEmpty(idStr))
                        {
                            Char pat_sex = 'U';
                            if (idStr.Equals("M")) pat_sex = 'M';
                            else if (idStr.Equals("F")) pat_sex = 'F';
                            //idStr.Equals("U") is already handled by initial init;

                            patDataWrap.pat.patient_sex = pat_sex;
                        }
                        else patDataWrap.pat.patient_sex = 'U';

                        // The five address parts come from the components of the single Address
                        // field.
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.Street }, null);
                        patDataWrap.pat.patient_address1 = idStr;

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.OtherDesignation }, null);
                        patDataWrap.pat.patient_address2 = idStr;

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.City }, null);
                        patDataWrap.pat.patient_city = idStr;

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.StateOrProvice }, null);
                        patDataWrap.pat.patient_state = idStr;

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.Zip }, null);
                        patDataWrap.pat.patient_zip = idStr;

                        // Home and cell phones take the AnyText component of the Phone and Phone2
                        // fields.
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Phone, (int)HL7SegmentHeader.PhoneField.AnyText }, null);
                        patDataWrap.pat.Patient_Home_Phone = idStr;

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Phone2, (int)HL7SegmentHeader.PhoneField.AnyText }, null);
                        patDataWrap.pat.Patient_Cell_Phone = idStr;

                        // The email is read from the Email field with the same AnyText component
                        // index and stored through setPatValue rather than a typed property.
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Email, (int)HL7SegmentHeader.PhoneField.AnyText }, null);
                        patDataWrap.pat.setPatValue(Patient.pfields.Email_Address, idStr);

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.BusinessPhone, (int)HL7SegmentHeader.PhoneField.AnyText }, null);
                        // Work phone comes from the BusinessPhone field, also through its AnyText
                        // component.
                        patDataWrap.pat.patient_work_phone = idStr;

                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.MaritalStatus, (int)HL7SegmentHeader.IdField.Id }, null);
                        if (!String.IsNullOrEmpty(idStr))
                        {
                            // Marital status mapping: S, M, D and W pass through, L becomes X, any
                            // other non-empty code becomes U, and an empty field stores an empty
                            // string.
                            String pat_maritalStatusStr = "U";
                            if (idStr.Equals("S")) pat_maritalStatusStr = "S";
                            else if (idStr.Equals("M")) pat_maritalStatusStr = "M";
                            else if (idStr.Equals("L")) pat_maritalStatusStr = "X";
                            else if (idStr.Equals("D")) pat_maritalStatusStr = "D";
                            else if (idStr.Equals("W")) pat_maritalStatusStr = "W";

                            patDataWrap.pat.setPatValue(Patient.pfields.marital_status, pat_maritalStatusStr);
                        }
                        else patDataWrap.pat.setPatValue(Patient.pfields.marital_status, String.Empty);

                        // SSN is copied as the whole field, with no component index or
                        // reformatting.
                        idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Ssn }, null);
                        patDataWrap.pat.ssn = idStr;

                        // Race, ethnicity and spoken language are stored in a MedComp set, written
                        // only for a patient with a positive acctid or when ignoreAcctid is set;
                        // otherwise these three values are not touched.
                        if (patDataWrap.acctid > 0 || patDataWrap.ignoreAcctid)
                        {
                            // The set is chosen by the MSH date, or by nowDateTime when the header
                            // had none.
                            MedComp set = patDataWrap.getSetToSaveBestMedComp(importedGenericDateTimeNullable.Value);

                            idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Ethinic }, null);
                            if (!String.IsNullOrEmpty(idStr))
                            {
                                // Race code mapping: the explicitly listed codes pass through
                                // unchanged, 5 maps to 2131-1, 6 maps to ASKU, and any other
                                // non-empty value becomes UNK; the result is then looked up in the
                                // race code list.
                                String code = "UNK";
                                if (idStr.Equals("1002-5")) code = "1002-5"; //Indian
                                else if (idStr.Equals("2028-9")) code = "2028-9"; //Asian
                                else if (idStr.Equals("2054-5")) code = "2054-5"; //Black
                                else if (idStr.Equals("2076-8")) code = "2076-8"; //Pacific islander
                                else if (idStr.Equals("5")) code = "2131-1";
                                else if (idStr.Equals("2106-3")) code = "2106-3"; //White
                                else if (idStr.Equals("6")) code = "ASKU";
                                else if (idStr.Equals("2131-1")) code = "2131-1";

                                // A throwaway item carrying only the code, used as the search key.
                                SelectableItem dummyRace = new SelectableItem();
                                ((SelectableObject)dummyRace).Code = code;
                                // Only a code present in the sorted race list is written; when
                                // nothing matches, both stored keys stay as they were rather than
                                // being removed.
                                SelectableItem matchingRace = ValneVo.SearchList_GetFirstMatching(dummyRace, SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                                if (matchingRace != null)
                                {
                                    // The item's display text goes under key -29 and its code
                                    // under key -29r, so the two keys always change together.
                                    set.xml = CNIcomponent.updateXML(set.xml, ((int)-29).ToString(), matchingRace.Text);
                                    set.xml = CNIcomponent.updateXML(set.xml, ((int)-29).ToString() + "r", ((SelectableObject)matchingRace).Code);
                                }
                            }
                            else
                            {
                                // An empty race field removes both keys, clearing any race stored
                                // before.
                                set.xml = CNIcomponent.removeXML(set.xml, ((int)-29).ToString());
                                set.xml = CNIcomponent.removeXML(set.xml, ((int)-29).ToString() + "r");
                            }

                            idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.Language }, null);
                            if (!String.IsNullOrEmpty(idStr))
                            {
                                // The Language field feeds the ethnicity list: H maps to 2135-2, N
                                // to 2186-5, and any other non-empty value to U, which is written
                                // only if U exists in that list.
                                String codeWebCare = "U";
                                if (idStr.Equals("H")) codeWebCare = "2135-2";
                                else if (idStr.Equals("N")) codeWebCare = "2186-5";

                                SelectableItem dummyEthnicity = new SelectableItem();
                                ((SelectableObject)dummyEthnicity).Code = codeWebCare;
                                // Same lookup pattern as race, against the ethnicity code list.
                                SelectableItem matchingEthnicity = ValneVo.SearchList_GetFirstMatching(dummyEthnicity, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                                if (matchingEthnicity != null)
                                {
                                    // Same text-and-code pairing as race, under keys -30 and -30r.
                                    set.xml = CNIcomponent.updateXML(set.xml, ((int)-30).ToString(), matchingEthnicity.Text);
                                    set.xml = CNIcomponent.updateXML(set.xml, ((int)-30).ToString() + "r", ((SelectableObject)matchingEthnicity).Code);
                                }
                            }
                            else
                            {
                                // Only an empty Language field clears the stored ethnicity.
                                set.xml = CNIcomponent.removeXML(set.xml, ((int)-30).ToString());
                                set.xml = CNIcomponent.removeXML(set.xml, ((int)-30).ToString() + "r");
                            }

                            idStr = hl7Msg.getFieldValue(HL7SegmentType.SegmentType.PID, null, new int?[] { (int)HL7SegmentHeader.Field.SpokenLanguage }, null);
                            if (!String.IsNullOrEmpty(idStr))
                            {
                                // Spoken language codes are mapped to lower-case three-letter
                                // codes, ENG to eng, FRE to fra and so on. An unmapped code leaves
                                // codeCcd null, so keys -44 and -44r are neither updated nor
                                // removed.
                                String codeCcd = null;
                                if (idStr.Equals("ENG")) codeCcd = "eng";
                                else if (idStr.Equals("FRE")) codeCcd = "fra";
                                else if (idStr.Equals("GER")) codeCcd = "deu";
                                else if (idStr.Equals("ITL")) codeCcd = "ita";
                                else if (idStr.Equals("JAP")) codeCcd = "jpn";
                                else if (idStr.Equals("POR")) codeCcd = "por";
                                else if (idStr.Equals("RUS")) codeCcd = "rus";
                                else if (idStr.Equals("SPA")) codeCcd = "spa";

                                if (!String.IsNullOrEmpty(codeCcd))
                                {
                                    SelectableItem dummyLang = new SelectableItem();
                                    ((SelectableObject)dummyLang).Code = codeCcd;
                                    // Looked up in the language code list with the same code
                                    // comparer as race and ethnicity.
                                    SelectableItem matchingLang = ValneVo.SearchList_GetFirstMatching(dummyLang, SelectableItem.getLanguageCodeSortedList(), SelectableItem.CompareCode());
                                    if (matchingLang != null)
                                    {
                                        set.xml = CNIcomponent.updateXML(set.xml, ((int)-44).ToString(), matchingLang.Text);
                                        set.xml = CNIcomponent.updateXML(set.xml, ((int)-44).ToString() + "r", ((SelectableObject)matchingLang).Code);
                                    }
                                }
                            }
                            else
                            {
                                // Only an empty SpokenLanguage field clears the stored language.
                                set.xml = CNIcomponent.removeXML(set.xml, ((int)-44).ToString());
                                set.xml = CNIcomponent.removeXML(set.xml, ((int)-44).ToString() + "r");
                            }
                        }
                    }

                    // Guardian (GT1) rows are merged into authUser_dt. A null table skips both
                    // this pass and the next-of-kin pass; an empty table simply means every
                    // guardian becomes a new row.
                    if (patDataWrap.authUser_dt != null)
                    {
                        // Segment indexes let each GT1 be read individually with
                        // getFieldValue_bySegIndex.
                        List<int> segIndexList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.GuardianInfo); //for GT1
                        if (ValneVo.NotNullOrEmpty(segIndexList))
                        {
                            foreach (int segIndex in segIndexList)
                            {
                                // The last name path goes one component deeper (FamilyName, then
                                // XpnField.FamilyName), while first and middle names use a single
                                // component.
                                String lastAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.GuardianName, (int)HL7SegmentHeader.NymField.FamilyName, (int)HL7SegmentHeader.XpnField.FamilyName }, null);
                                String firstAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.GuardianName, (int)HL7SegmentHeader.NymField.GivenName }, null);

                                // A guardian without both names is skipped with a non-fatal item,
                                // because the row match below needs both names.
                                if (String.IsNullOrEmpty(lastAlphaStr) || String.IsNullOrEmpty(firstAlphaStr))
                                {
                                    sb = new StringBuilder();
                                    sb.Append("GT1(" + segIndex + "): NonFatal ERROR: first or last name is missing");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Nonfatal);
                                    continue;
                                }

                                DataRow ii_dr = null;
                                // Looks for an existing row with the same First and Last text,
                                // compared exactly. The loop does not stop at a hit, so with
                                // duplicate rows the last matching one in the table is used.
                                if (EvvoNixTable.NotNullOrEmpty(patDataWrap.authUser_dt))
                                {
                                    for (int i = 0; i < patDataWrap.authUser_dt.Rows.Count; i++)
                                    {
                                        DataRow arr_dr = patDataWrap.authUser_dt.Rows[i];

                                        if (String.Equals(EvvoNixRow.getStringValueForColumn(arr_dr, "First"), firstAlphaStr) && String.Equals(EvvoNixRow.getStringValueForColumn(arr_dr, "Last"), lastAlphaStr))
                                        {
                                            ii_dr = arr_dr;
                                        }
                                    }
                                }

                                // An unmatched guardian becomes a new row, which alone is enough
                                // to set authUser_save.
                                if (ii_dr == null)
                                {
                                    ii_dr = patDataWrap.authUser_dt.NewRow();

                                    patDataWrap.authUser_dt.Rows.Add(ii_dr);
                                    patDataWrap.authUser_save = true;
                                }

                                // Last and First are assigned without a change check: a matched
                                // row already holds these values, and a new row needs them.
                                ii_dr["Last"] = lastAlphaStr;
                                ii_dr["First"] = firstAlphaStr;

                                // Each remaining column is written only when it differs from the
                                // row, and each such write sets authUser_save, so an unchanged
                                // guardian leaves the flag as it was.
                                String strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.GuardianName, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Middle"), strOne)) { ii_dr["Middle"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.Street }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Address1"), strOne)) { ii_dr["Address1"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.OtherDesignation }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Address2"), strOne)) { ii_dr["Address2"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.City }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "City"), strOne)) { ii_dr["City"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.StateOrProvice }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "State"), strOne)) { ii_dr["State"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Address, (int)HL7SegmentHeader.AddrField.Zip }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Zip"), strOne)) { ii_dr["Zip"] = strOne; patDataWrap.authUser_save = true; }
                                // Phone and Phone2 are read as whole fields, without a component
                                // index, unlike the patient's own phones.
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Phone }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Phone"), strOne)) { ii_dr["Phone"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.GuardianInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Phone2 }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Phone2"), strOne)) { ii_dr["Phone2"] = strOne; patDataWrap.authUser_save = true; }
                            }
                        }
                    }

                    if (patDataWrap.authUser_dt != null)
                    {
                        // Next of kin (NK1) use the same merge into the same table. A person
                        // listed as both guardian and next of kin with identical names ends up in
                        // one row holding the NK1 values, since this pass runs second.
                        List<int> segIndexList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.NextOfKin); //for NK1
                        if (ValneVo.NotNullOrEmpty(segIndexList))
                        {
                            foreach (int segIndex in segIndexList)
                            {
                                // Same deeper last-name path as for guardians, using the NameNk1
                                // field.
                                String lastAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.NameNk1, (int)HL7SegmentHeader.NymField.FamilyName, (int)HL7SegmentHeader.XpnField.FamilyName }, null);
                                String firstAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.NameNk1, (int)HL7SegmentHeader.NymField.GivenName }, null);

                                // Both names are required here too, for the same row-matching
                                // reason.
                                if (String.IsNullOrEmpty(lastAlphaStr) || String.IsNullOrEmpty(firstAlphaStr))
                                {
                                    sb = new StringBuilder();
                                    sb.Append("NK1(" + segIndex + "): NonFatal ERROR: first or last name is missing");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Nonfatal);
                                    continue;
                                }

                                DataRow ii_dr = null;
                                if (EvvoNixTable.NotNullOrEmpty(patDataWrap.authUser_dt))
                                {
                                    for (int i = 0; i < patDataWrap.authUser_dt.Rows.Count; i++)
                                    {
                                        DataRow arr_dr = patDataWrap.authUser_dt.Rows[i];

                                        if (String.Equals(EvvoNixRow.getStringValueForColumn(arr_dr, "First"), firstAlphaStr) && String.Equals(EvvoNixRow.getStringValueForColumn(arr_dr, "Last"), lastAlphaStr))
                                        {
                                            ii_dr = arr_dr;
                                        }
                                    }
                                }

                                if (ii_dr == null)
                                {
                                    ii_dr = patDataWrap.authUser_dt.NewRow();

                                    patDataWrap.authUser_dt.Rows.Add(ii_dr);
                                    patDataWrap.authUser_save = true;
                                }

                                ii_dr["Last"] = lastAlphaStr;
                                ii_dr["First"] = firstAlphaStr;

                                String strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.NameNk1, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Middle"), strOne)) { ii_dr["Middle"] = strOne; patDataWrap.authUser_save = true; }
                                // NK1 addresses come from the NameAddress field rather than
                                // Address.
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.NameAddress, (int)HL7SegmentHeader.AddrField.Street }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Address1"), strOne)) { ii_dr["Address1"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.NameAddress, (int)HL7SegmentHeader.AddrField.OtherDesignation }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Address2"), strOne)) { ii_dr["Address2"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.NameAddress, (int)HL7SegmentHeader.AddrField.City }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "City"), strOne)) { ii_dr["City"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.NameAddress, (int)HL7SegmentHeader.AddrField.StateOrProvice }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "State"), strOne)) { ii_dr["State"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.NameAddress, (int)HL7SegmentHeader.AddrField.Zip }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Zip"), strOne)) { ii_dr["Zip"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Phone }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Phone"), strOne)) { ii_dr["Phone"] = strOne; patDataWrap.authUser_save = true; }
                                strOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.NextOfKin, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Phone2 }, null);
                                if (!String.Equals(EvvoNixRow.getStringValueForColumn(ii_dr, "Phone2"), strOne)) { ii_dr["Phone2"] = strOne; patDataWrap.authUser_save = true; }
                            }
                        }
                    }

                    // Insurance slots on the patient, one per IN1 segment.
                    List<int> insSegIndexList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.InsuranceInfo);
                    if (ValneVo.NotNullOrEmpty(insSegIndexList))
                    {
                        // Both arrays are sized to the IN1 count and filled by loop position i. A
                        // segment skipped by an error leaves its position null, and a company
                        // found without a plan leaves the plan position null.
                        patDataWrap.insDataWrapArr = new InsuranceDataWrapper[insSegIndexList.Count];
                        patDataWrap.insPlanDataWrapArr = new InsurancePlanDataWrapper[patDataWrap.insDataWrapArr.Length];

                        for (int i = 0; i < insSegIndexList.Count; i++)
                        {
                            int insSegIndex = insSegIndexList[i];

                            String companyIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.HlInsCompany, (int)HL7SegmentHeader.IdField.Id }, null);
                            // The company name is read from the Id component of InsCompanyName,
                            // and is used only for the missing-name check in this block.
                            String companyNameStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCompanyName, (int)HL7SegmentHeader.IdField.Id }, null);
                            String planIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PlanIdFiUsage, (int)HL7SegmentHeader.IdField.Id }, null);
                            String planNameStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PlanIdFiUsage, (int)HL7SegmentHeader.IdField.TextDescription }, null);

                            // A missing company id is fatal for this segment only; the loop moves
                            // on to the next IN1.
                            if (String.IsNullOrEmpty(companyIdStr))
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: missing Company ID");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                continue;
                            }

                            // A missing company name is reported but processing continues, since
                            // the match uses only the id.
                            if (String.IsNullOrEmpty(companyNameStr))
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): NON-FATAL ERROR: missing Company Name");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Nonfatal);
                            }

                            // The company must already be present in patDataWrap.insDataWrapColl,
                            // searched by id; nothing is created here.
                            InsuranceDataWrapper dummyInsDataWrap = new InsuranceDataWrapper(null, companyIdStr);
                            InsuranceDataWrapper insDataWrap = ValneVo.SearchList_GetFirstMatching(dummyInsDataWrap, patDataWrap.insDataWrapColl.insDataWrapList, InsuranceDataWrapper.CompareIdStr());
                            // Stored even when null, so the array position shows the segment had
                            // no matching company.
                            patDataWrap.insDataWrapArr[i] = insDataWrap;

                            if (insDataWrap == null)
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: matching InsuranceDataWrap not found");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                continue;
                            }

                            // A company wrapper without its record, or with an insid below 1 while
                            // ignoreInsid is off, is fatal for this segment.
                            if (insDataWrap.ins == null)
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: matching InsuranceDataWrap.ins is null");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                continue;
                            }

                            if (insDataWrap.ins.insid < 1 && !patDataWrap.ignoreInsid)
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: matching InsuranceDataWrap.ins.insid is invalid");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                continue;
                            }

                            // The plan is optional: an empty plan id or a plan not found under the
                            // company leaves insPlanDataWrap null, and the stored insplanid is
                            // then cleared further down.
                            InsurancePlanDataWrapper insPlanDataWrap = null;

                            if (!String.IsNullOrEmpty(planIdStr))
                            {
                                InsurancePlanDataWrapper dummyInsPlanDataWrap = new InsurancePlanDataWrapper(null, planIdStr, null);
                                // Plans are searched only within the matched company's
                                // planDataWrapList.
                                insPlanDataWrap = ValneVo.SearchList_GetFirstMatching(dummyInsPlanDataWrap, insDataWrap.planDataWrapList, InsurancePlanDataWrapper.CompareIdStr());
                                patDataWrap.insPlanDataWrapArr[i] = insPlanDataWrap;

                                // A plan that is found must have a record and, unless ignoreInsid
                                // is set, an insid of at least 1; otherwise the whole segment is
                                // skipped.
                                if (insPlanDataWrap != null)
                                {
                                    if (insPlanDataWrap.insPlan == null)
                                    {
                                        sb = new StringBuilder();
                                        sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: matching InsurancePlanDataWrap.insPlan is null");

                                        NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                        continue;
                                    }

                                    if (insPlanDataWrap.insPlan.insid < 1 && !patDataWrap.ignoreInsid)
                                    {
                                        sb = new StringBuilder();
                                        sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: matching InsurancePlanDataWrap.insPlan.insid is invalid");

                                        NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                        continue;
                                    }
                                }
                            }

                            ///////////////////
                            //Get Ins Set Index
                            ///////////////////
                            String setIndex = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.SetId }, null);
                            // SetId in the message is 1-based and becomes a 0-based slot. An empty
                            // SetId keeps -1, and text that fails to parse becomes 0 through
                            // TryParse; both are below 1 and fall back to the loop position.
                            Int32 setIndexInt32 = -1;
                            if (!String.IsNullOrEmpty(setIndex)) int.TryParse(setIndex, out setIndexInt32);

                            // Examples: SetId 2 gives slot 1; the third IN1 with no SetId gives
                            // slot 2. Two segments naming the same SetId write into the same slot,
                            // the later one winning.
                            int? setIndexForSet = i;
                            if (setIndexInt32 >= 1) setIndexForSet = setIndexInt32 - 1;

                            // Records the slot on the company wrapper so it knows which patient
                            // insurance positions refer to it.
                            ValneVo.Add(ref insDataWrap.patInsIndexList, setIndexForSet.Value);

                            // Each slot field below is compared with its stored value and written
                            // only on a difference, except p_primary_on_account, which is set
                            // without a comparison.
                            String latestValueStr = insDataWrap.ins.insid.ToString();
                            String oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.insid, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.insid, setIndexForSet.Value, latestValueStr);
                            }

                            // Without a plan the new value is null, so the stored plan id is
                            // replaced whenever NORMETOString.Equals reports a difference from it.
                            latestValueStr = null;
                            if (insPlanDataWrap != null) latestValueStr = insPlanDataWrap.insPlan.insid.ToString();
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.insplanid, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.insplanid, setIndexForSet.Value, latestValueStr);
                            }

                            // PolicyNum is stored in the slot's policy_group field.
                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PolicyNum }, null);
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.policy_group, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.policy_group, setIndexForSet.Value, latestValueStr);
                            }

                            // Dates are compared as dates, not text: the message gives yyyyMMdd
                            // and the slot stores MM/dd/yyyy, so the same day in both formats
                            // causes no write.
                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PolicyEffective }, null);
                            importedDateTimeNullable = DateTimeHelpers.Parse(latestValueStr, "yyyyMMdd");
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_allotEff, setIndexForSet.Value);
                            DateTime? oldValueDateTimeNullable = DateTimeHelpers.Parse(oldValueStr, "MM/dd/yyyy");
                            if (DateTimeHelpers.CompareDateNullable().Compare(importedDateTimeNullable, oldValueDateTimeNullable) != 0)
                            {
                                latestValueStr = String.Empty;
                                if (importedDateTimeNullable.HasValue) latestValueStr = importedDateTimeNullable.Value.ToString("MM/dd/yyyy");
                                // A changed date is written back as MM/dd/yyyy, or as an empty
                                // string when the message value did not parse, which clears the
                                // stored date.
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_allotEff, setIndexForSet.Value, latestValueStr);
                            }

                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PolicyExpiration }, null);
                            importedDateTimeNullable = DateTimeHelpers.Parse(latestValueStr, "yyyyMMdd");
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_allotExp, setIndexForSet.Value);
                            oldValueDateTimeNullable = DateTimeHelpers.Parse(oldValueStr, "MM/dd/yyyy");
                            if (DateTimeHelpers.CompareDateNullable().Compare(importedDateTimeNullable, oldValueDateTimeNullable) != 0)
                            {
                                latestValueStr = String.Empty;
                                if (importedDateTimeNullable.HasValue) latestValueStr = importedDateTimeNullable.Value.ToString("MM/dd/yyyy");
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_allotExp, setIndexForSet.Value, latestValueStr);
                            }

                            // Every mapped slot is flagged primary on account.
                            patDataWrap.pat.setPatientInsValue(Patient.ifields.p_primary_on_account, setIndexForSet.Value, true);

                            // Same deeper last-name path as the guardian and next-of-kin names.
                            String lastAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.Insured, (int)HL7SegmentHeader.NymField.FamilyName, (int)HL7SegmentHeader.XpnField.FamilyName }, null);
                            String firstAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.Insured, (int)HL7SegmentHeader.NymField.GivenName }, null);
                            String midAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.Insured, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);
                            StringBuilder sb_name = new StringBuilder();
                            // Builds the insured name as Last, First Middle. With only a first
                            // name the result begins with a comma and space; with neither last nor
                            // first it stays empty, and the empty value clears a stored name.
                            if (!String.IsNullOrEmpty(lastAlphaStr) || !String.IsNullOrEmpty(firstAlphaStr))
                            {
                                if (!String.IsNullOrEmpty(lastAlphaStr)) sb_name.Append(lastAlphaStr);
                                sb_name.Append(", ");
                                if (!String.IsNullOrEmpty(firstAlphaStr)) sb_name.Append(firstAlphaStr);
                                if (!String.IsNullOrEmpty(midAlphaStr)) sb_name.Append(" ").Append(midAlphaStr);
                            }
                            latestValueStr = sb_name.ToString();
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_name, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_name, setIndexForSet.Value, latestValueStr);
                            }

                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsRelation2Id }, null);
                            // SPO gives relation 1; every other value, including an empty one,
                            // gives 3.
                            Int32 currRelationInt = 3;
                            if (String.Equals(latestValueStr, "SPO")) currRelationInt = 1;

                            Int32 prevRelationInt = -1;
                            Int32.TryParse(patDataWrap.pat.getPatientInsValue(Patient.ifields.p_name, setIndexForSet.Value), out prevRelationInt);

                            if (currRelationInt != prevRelationInt)
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_InsRelation, setIndexForSet.Value, latestValueStr);
                            }

                            // Insured birth date, compared and stored like the policy dates.
                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsDobFirst }, null);
                            importedDateTimeNullable = DateTimeHelpers.Parse(latestValueStr, "yyyyMMdd");
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_bd, setIndexForSet.Value);
                            oldValueDateTimeNullable = DateTimeHelpers.Parse(oldValueStr, "MM/dd/yyyy");
                            if (DateTimeHelpers.CompareDateNullable().Compare(importedDateTimeNullable, oldValueDateTimeNullable) != 0)
                            {
                                latestValueStr = String.Empty;
                                if (importedDateTimeNullable.HasValue) latestValueStr = importedDateTimeNullable.Value.ToString("MM/dd/yyyy");
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_bd, setIndexForSet.Value, latestValueStr);
                            }

                            // Street and other designation are joined with one space; either may
                            // be missing without leaving a stray space, and both missing give an
                            // empty address.
                            StringBuilder sb_add = new StringBuilder();
                            String addressStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.Street }, null);
                            String address2Str = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.OtherDesignation }, null);
                            if (!String.IsNullOrEmpty(addressStr))
                            {
                                if (sb_add.Length > 0) sb_add.Append(" ");
                                sb_add.Append(addressStr);
                            }
                            if (!String.IsNullOrEmpty(address2Str))
                            {
                                if (sb_add.Length > 0) sb_add.Append(" ");
                                sb_add.Append(address2Str);
                            }
                            latestValueStr = sb_add.ToString();
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_address, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_address, setIndexForSet.Value, latestValueStr);
                            }

                            // City, state and zip are copied one to one, each with its own change
                            // check.
                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.City }, null);
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_city, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_city, setIndexForSet.Value, latestValueStr);
                            }

                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.StateOrProvice }, null);
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_state, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_state, setIndexForSet.Value, latestValueStr);
                            }

                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.Zip }, null);
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_zip, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_zip, setIndexForSet.Value, latestValueStr);
                            }

                            // GrpIdNum is stored in the slot's patient_id field.
                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.GrpIdNum }, null);
                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.patient_id, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.patient_id, setIndexForSet.Value, latestValueStr);
                            }

                            latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsPatSex }, null);
                            // Only M or F is kept; any other value, including lower case, is
                            // stored as empty.
                            if (!String.Equals(latestValueStr, "M") && !String.Equals(latestValueStr, "F")) latestValueStr = String.Empty;

                            oldValueStr = patDataWrap.pat.getPatientInsValue(Patient.ifields.p_sex, setIndexForSet.Value);
                            if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                patDataWrap.pat.setPatientInsValue(Patient.ifields.p_sex, setIndexForSet.Value, latestValueStr);
                            }
                        }
                    }
                }

                // Prescriptions are imported from Z01/Z02/Z03 segments only for ADT_A01 and
                // ADT_A08, and only for a patient with a positive acctid or with ignoreAcctid set.
                if ((hl7Msg.msgType.Equals(HL7Message.MessageType.ADT_A01) || hl7Msg.msgType.Equals(HL7Message.MessageType.ADT_A08)) && (patDataWrap.acctid > 0 || patDataWrap.ignoreAcctid))
                {
                    // Z01 segments start a prescription; Z02 segments carry contact lens eye data
                    // and Z03 segments spectacle eye data. Each list holds message segment
                    // indexes, used to find the eye segments that directly follow a Z01.
                    List<int> z01SegList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.RxInfo);
                    List<int> z02SegList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.RxOd);
                    List<int> z03SegList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.RxOs);

                    if (ValneVo.NotNullOrEmpty(z01SegList))
                    {
                        // Each Z01 is handled independently; an error in one skips only that
                        // prescription.
                        for (int i = 0; i < z01SegList.Count; i++)
                        {
                            // Declared inside the loop so every Z01 starts with no slot chosen.
                            RxTracker rxTracker = null;

                            int segIndex = z01SegList[i];
                            // Collects a text summary of this prescription: for each non-empty
                            // field a label line and a tab-indented value line, with a dashed
                            // separator before each eye.
                            StringBuilder sb_z01_important = new StringBuilder();

                            String msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.TypeOfRx }, null);
                            String rxTypeStr = msgStrOne;
                            // A Z01 without a type is skipped with a fatal item.
                            if (String.IsNullOrEmpty(msgStrOne))
                            {
                                sb = new StringBuilder();
                                sb.Append("Z01(" + segIndex + "): FATAL ERROR: prescription type field has no value");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                continue;
                            }

                            sb_z01_important.Append("Prescription Type: ").Append(Environment.NewLine);
                            sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);

                            String prescriptionIdStr = null;

                            // A type containing Contact, case-sensitive, takes the contact lens
                            // path; a type exactly equal to Spectacle takes the spectacle path;
                            // any other type is passed over without an error.
                            if (msgStrOne.Contains("Contact"))
                            {
                                // The Rx date is required and must parse as yyyyMMdd, because it
                                // selects the MedComp set that receives the prescription.
                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.RxDate }, null);
                                if (String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb = new StringBuilder();
                                    sb.Append("Z01(" + segIndex + "): FATAL ERROR: Rx Date field has no value");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                    continue;
                                }

                                DateTime? importedContactRxMedCompDateTimeNullable = DateTimeHelpers.Parse(msgStrOne, "yyyyMMdd");
                                if (!importedContactRxMedCompDateTimeNullable.HasValue)
                                {
                                    sb = new StringBuilder();
                                    sb.Append("Z01(" + segIndex + "): FATAL ERROR: Rx Date field is invalid");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                    continue;
                                }

                                /////////////////////
                                //setType must be Rx
                                /////////////////////
                                MedComp set = patDataWrap.getSetToSaveBestMedCompRx(importedContactRxMedCompDateTimeNullable.Value);
                                // With no set to write into, the whole call returns false; slots,
                                // guardians and demographics set earlier in this call stay changed
                                // on the wrapper.
                                if (set == null)
                                {
                                    sb = new StringBuilder();

                                    NORMETOLog.printToLog(sb.ToString());
                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                                    return false;
                                }

                                // clXmlStr is the CL element of the set, holding up to three lens
                                // prescriptions under CL0, CL1 and CL2.
                                String clXmlStr = CNIcomponent.getStrFromXML(set.xml, "CL");
                                List<RxTracker> clListForCreation = null;

                                // Builds one tracker per slot from the current XML: its index, the
                                // prescription id stored under ID, and whether the slot element
                                // has any content.
                                for (int j = 0; j < 3; j++)
                                {
                                    String rx_xml1 = CNIcomponent.getStrFromXML(set.xml, "CL");
                                    String rx_xml2 = CNIcomponent.getStrFromXML(rx_xml1, "CL" + j.ToString());
                                    RxTracker rxTracker_new = new RxTracker(j, CNIcomponent.getStrFromXML(rx_xml2, "ID"), !String.IsNullOrEmpty(rx_xml2));
                                    ValneVo.Add(ref clListForCreation, rxTracker_new);
                                }

                                // A second list built from clListForCreation and sorted by
                                // prescription id, used for the id lookup; clListForCreation keeps
                                // slot order for choosing a free slot.
                                List<RxTracker> clListForSearch = ValneVo.getNewList(clListForCreation);
                                ValneVo.Sort(ref clListForSearch, RxTracker.ComparePrescriptionId());

                                // Default slot: the first empty one in slot order. Example: CL0
                                // and CL1 filled and CL2 empty gives slot 2.
                                for (int j = 0; j < clListForCreation.Count; j++)
                                {
                                    RxTracker rxTracker_check = clListForCreation[j];
                                    if (!rxTracker_check.populated)
                                    {
                                        rxTracker = rxTracker_check;
                                        break;
                                    }
                                }
                                // When all three slots are in use, slot 0 is overwritten.
                                if (rxTracker == null) rxTracker = clListForCreation[0];

                                prescriptionIdStr = msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.PrescriptionId }, null);
                                if (!String.IsNullOrEmpty(prescriptionIdStr))
                                {
                                    RxTracker dummy = new RxTracker();
                                    dummy.prescriptionId = prescriptionIdStr;
                                    RxTracker match = ValneVo.SearchList_GetFirstMatching(dummy, clListForSearch, RxTracker.ComparePrescriptionId());
                                    // A prescription id already stored in some slot wins over the
                                    // default, so sending the same prescription again updates that
                                    // slot in place instead of filling a new one.
                                    if (match != null) rxTracker = match;
                                }
                                // The chosen tracker takes the message id, possibly empty, and the
                                // search list is re-sorted to stay in id order.
                                if (!String.Equals(prescriptionIdStr, rxTracker.prescriptionId))
                                {
                                    rxTracker.prescriptionId = prescriptionIdStr;

                                    ValneVo.Sort(ref clListForSearch, RxTracker.ComparePrescriptionId());
                                }
                                rxTracker.populated = true;

                                // Edits start from the chosen slot's existing XML, so keys the
                                // message does not set keep their stored values.
                                String clOneXmlStr = CNIcomponent.getStrFromXML(clXmlStr, "CL" + rxTracker.index);

                                // The ID key is written even when the message id is empty, which
                                // clears a stored id.
                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, "ID", msgStrOne);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Prescription ID: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                // Referring doctor, entry date, Rx date, expiry date, comments,
                                // style, usage and material go into the summary text only; none of
                                // them is written to the CL XML.
                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ReferringDoctor }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Provider: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.DateEntered }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Date Entered: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.RxDate }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Rx Date: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ExDate }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Expiration Date: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Comments }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Comments: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Style }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Style: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Usage }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Usage: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Material }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Material: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                // Holds the Name of the last valid eye segment processed, which
                                // later feeds the lens type detection.
                                String eyeStr = null;

                                int? eyeSegIndex = null;
                                // Searches z02SegList for segIndex + 1, the segment position right
                                // after this Z01. A -1 result or an empty out value means no eye
                                // segments are read for this prescription, which then keeps only
                                // its ID and type codes.
                                int eyeSegIndexIndex = ValneVo.SearchList_GetFirstMatching(segIndex + 1, z02SegList, NORMETOInt.CompareNormal(), false, out eyeSegIndex, -1);
                                if (eyeSegIndexIndex != -1 && eyeSegIndex.HasValue)
                                {
                                    //for od and os
                                    List<int> eyeSegGroupList = null;
                                    // Starting at the list position held in eyeSegIndex, collects
                                    // Z02 indexes while each is exactly one more than the
                                    // previous, so the group ends at the first gap.
                                    for (int j = eyeSegIndex.Value; j < z02SegList.Count; j++)
                                    {
                                        if (j != eyeSegIndex.Value)
                                        {
                                            // Example: a Z01 at 10 and Z02 segments at 11, 12 and
                                            // 15 give a group of 11 and 12; 15 belongs to a later
                                            // Z01.
                                            if (z02SegList[j] - 1 != z02SegList[j - 1])
                                            {
                                                break;
                                            }
                                        }

                                        ValneVo.Add(ref eyeSegGroupList, z02SegList[j]);
                                    }

                                    if (ValneVo.NotNullOrEmpty(eyeSegGroupList))
                                    {
                                        // Usually one OD and one OS segment, but the loop accepts
                                        // any run length.
                                        for (int j = 0; j < eyeSegGroupList.Count; j++)
                                        {
                                            int eyeSegIndexOne = eyeSegGroupList[j];
                                            sb_z01_important.Append("--------------------------------").Append(Environment.NewLine);

                                            String eyeTypeStr = null;

                                            // The eye code decides the XML key prefix for
                                            // everything read from this segment.
                                            msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Eye }, null);
                                            if (!String.IsNullOrEmpty(msgStrOne))
                                            {
                                                eyeTypeStr = msgStrOne;
                                                sb_z01_important.Append("Eye: ").Append(Environment.NewLine);
                                                sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                            }

                                            // An eye value other than OD or OS is reported as
                                            // fatal, but only that eye segment is skipped; the
                                            // other eye and the slot are still written.
                                            if (String.IsNullOrEmpty(eyeTypeStr) || (!eyeTypeStr.Equals("OD") && !eyeTypeStr.Equals("OS")))
                                            {
                                                sb = new StringBuilder();
                                                sb.Append("Z02(" + segIndex + "): FATAL ERROR: eye field is empty or value is invalid");

                                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                            }
                                            else
                                            {
                                                // The lens name goes to the SERIES key and also
                                                // becomes eyeStr, so with both eyes present the
                                                // later segment's name drives type detection.
                                                eyeStr = msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Name }, null);
                                                // XML keys are the eye code plus a suffix, such as
                                                // OD_SERIES and OS_SERIES, so OD and OS values sit
                                                // side by side in the same slot.
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_SERIES").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Name: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Manufacturer }, null);
                                                // Each stored value is written even when empty,
                                                // clearing that eye's stored value for the key.
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_MANUFACTURER").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Brand: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Tint }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_TINT").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Color: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                // Packaging, Center, R2, W2, R3, W3, Base,
                                                // Multifocal, LOD GUID and Balance go only into the
                                                // summary and have no XML key.
                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Packaging }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Packaging: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                // Sphere, cylinder, axis, add and segment height use
                                                // the same key pattern: eye code plus suffix.
                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Sphere }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_SPHERE").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Sphere: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Cylinder }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_CYLINDER").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Cylinder: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Axis }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_AXIS").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Axis: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Add }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_ADD").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Add: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.SegHt }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_SEG_HT").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Seg Height: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Center }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Center: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.CenterThickness }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_CENT_THICK").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Thickness: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                // Base curve and second curve are stored under
                                                // BASE_CURVE and 2ND_CURVE for contact lenses only;
                                                // the spectacle path does not store base curve.
                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.BaseCurve }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_BASE_CURVE").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("BC: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.SecondaryBaseCurve }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_2ND_CURVE").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("BC2: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Diameter }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_DIAMETER").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Diameter: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Oz }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_OZ").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("OZ: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.R2 }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("R2: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.W2 }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("W2: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.R3 }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("R3: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.W3 }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("W3: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Prism }, null);
                                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, (eyeTypeStr + "_PRISM").ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Prism: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Base }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Base: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Multifocal }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Multifocal: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.LodGuid }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("LOD GUID: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOd, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Balance }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Balance: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Lens type codes stored as i1 and i2 in the slot; 2 and 4 remain
                                // when nothing below changes them.
                                int clTypeInt32_1 = 2;
                                int clTypeInt32_2 = 4;

                                // Upper-cased copies so the keyword checks do not depend on case;
                                // both are checked for empty before Contains is called.
                                String clTypeGenericStrUpper = NORMETOString.ToUpper(rxTypeStr);
                                String clNameStrUpper = NORMETOString.ToUpper(eyeStr);
                                // The mi7 method stores 1 and 0 whatever the type and name say.
                                if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7))
                                {
                                    clTypeInt32_1 = 1;
                                    clTypeInt32_2 = 0;
                                }
                                else
                                {
                                    // Other methods: the prescription type sets i1 to 1 when it
                                    // contains soft or to 2 when it contains hard.
                                    if (!String.IsNullOrEmpty(clTypeGenericStrUpper))
                                    {
                                        if (clTypeGenericStrUpper.Contains(NORMETOString.ToUpper("soft"))) clTypeInt32_1 = 1;
                                        else if (clTypeGenericStrUpper.Contains(NORMETOString.ToUpper("hard"))) clTypeInt32_1 = 2;
                                    }

                                    // The lens name, when present, can override i1 (ortho-k 3,
                                    // rigid 2, disposable 0). Example: type Soft Contact and name
                                    // Daily Disposable Toric first give 1 from soft, then 0 from
                                    // disposable.
                                    if (!String.IsNullOrEmpty(clNameStrUpper))
                                    {
                                        if (clNameStrUpper.Contains(NORMETOString.ToUpper("ortho-k"))) clTypeInt32_1 = 3; //OrthoK
                                        else if (clNameStrUpper.Contains(NORMETOString.ToUpper("rigid"))) clTypeInt32_1 = 2; //HardGas
                                        else if (clNameStrUpper.Contains(NORMETOString.ToUpper("disposable"))) clTypeInt32_1 = 0; //Disposable

                                        // i2 comes from the first rule that matches, in order, so
                                        // a name containing both multi and toric gets 4 rather
                                        // than 3 or 1. In the earlier example, Daily Disposable
                                        // Toric has toric but not multi and gets 1.
                                        if (clNameStrUpper.Contains(NORMETOString.ToUpper("gas")) && clNameStrUpper.Contains(NORMETOString.ToUpper("perm"))) clTypeInt32_2 = 5; //PermeableGas
                                        else if (clNameStrUpper.Contains(NORMETOString.ToUpper("multi")) && clNameStrUpper.Contains(NORMETOString.ToUpper("toric"))) clTypeInt32_2 = 4; //MultiFocalToric
                                        else if (clNameStrUpper.Contains(NORMETOString.ToUpper("multi")) && clNameStrUpper.Contains(NORMETOString.ToUpper("focal"))) clTypeInt32_2 = 3; //MultiFocal
                                        else if (clNameStrUpper.Contains(NORMETOString.ToUpper("bifocal"))) clTypeInt32_2 = 2; //Bifocal
                                        else if (clNameStrUpper.Contains(NORMETOString.ToUpper("toric"))) clTypeInt32_2 = 1; //Toric
                                        else if (clNameStrUpper.Contains(NORMETOString.ToUpper("sphere"))) clTypeInt32_2 = 0; //Sphere
                                    }
                                }

                                // Both codes are written on every contact prescription,
                                // overwriting what the slot held.
                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, "i1", clTypeInt32_1.ToString());
                                clOneXmlStr = CNIcomponent.updateXML(clOneXmlStr, "i2", clTypeInt32_2.ToString());

                                // The edited slot goes back into the CL element and the CL element
                                // back into set.xml, so a later Z01 that gets the same set sees
                                // this slot as populated.
                                clXmlStr = CNIcomponent.updateXML(clXmlStr, "CL" + rxTracker.index.ToString(), clOneXmlStr);
                                // set.xml is replaced only when the rebuilt CL text is non-empty.
                                if (!String.IsNullOrEmpty(clXmlStr)) set.xml = CNIcomponent.updateXML(set.xml, "CL", clXmlStr);
                            }
                            else if (msgStrOne.Equals("Spectacle"))
                            {
                                // The spectacle path mirrors the contact path, using the SP
                                // element, slots SP0 to SP2, Z03 eye segments and numbered XML
                                // keys.
                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.RxDate }, null);
                                if (String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb = new StringBuilder();
                                    sb.Append("Z01(" + segIndex + "): FATAL ERROR: Rx Date field has no value");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                    continue;
                                }

                                DateTime? importedSpectRxMedCompDateTimeNullable = DateTimeHelpers.Parse(msgStrOne, "yyyyMMdd");
                                if (!importedSpectRxMedCompDateTimeNullable.HasValue)
                                {
                                    sb = new StringBuilder();
                                    sb.Append("Z01(" + segIndex + "): FATAL ERROR: Rx Date field is invalid");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                    continue;
                                }

                                /////////////////////
                                //setType must be Rx
                                /////////////////////
                                MedComp set = patDataWrap.getSetToSaveBestMedCompRx(importedSpectRxMedCompDateTimeNullable.Value);
                                if (set == null)
                                {
                                    sb = new StringBuilder();

                                    NORMETOLog.printToLog(sb.ToString());
                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                                    return false;
                                }

                                // spXmlStr is the SP element of the set, holding up to three
                                // spectacle prescriptions.
                                String spXmlStr = CNIcomponent.getStrFromXML(set.xml, "SP");
                                List<RxTracker> spListForCreation = null;

                                for (int j = 0; j < 3; j++)
                                {
                                    String rx_xml1 = CNIcomponent.getStrFromXML(set.xml, "SP");
                                    String rx_xml2 = CNIcomponent.getStrFromXML(rx_xml1, "SP" + j.ToString());
                                    // In spectacle slots the prescription id is read from key -1
                                    // instead of ID.
                                    RxTracker rxTracker_new = new RxTracker(j, CNIcomponent.getStrFromXML(rx_xml2, "-1"), !String.IsNullOrEmpty(rx_xml2));
                                    ValneVo.Add(ref spListForCreation, rxTracker_new);
                                }

                                List<RxTracker> spListForSearch = ValneVo.getNewList(spListForCreation);
                                ValneVo.Sort(ref spListForSearch, RxTracker.ComparePrescriptionId());

                                // Same slot choice as for contacts: first empty slot, else slot 0,
                                // unless the id already exists in a slot.
                                for (int j = 0; j < spListForCreation.Count; j++)
                                {
                                    RxTracker rxTracker_check = spListForCreation[j];
                                    if (!rxTracker_check.populated)
                                    {
                                        rxTracker = rxTracker_check;
                                        break;
                                    }
                                }
                                if (rxTracker == null) rxTracker = spListForCreation[0];

                                prescriptionIdStr = msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.PrescriptionId }, null);
                                if (!String.IsNullOrEmpty(prescriptionIdStr))
                                {
                                    RxTracker dummy = new RxTracker();
                                    dummy.prescriptionId = prescriptionIdStr;
                                    RxTracker match = ValneVo.SearchList_GetFirstMatching(dummy, spListForSearch, RxTracker.ComparePrescriptionId());
                                    if (match != null) rxTracker = match;
                                }
                                // Same id update and re-sort as in the contact path.
                                if (!String.Equals(prescriptionIdStr, rxTracker.prescriptionId))
                                {
                                    rxTracker.prescriptionId = prescriptionIdStr;

                                    ValneVo.Sort(ref spListForSearch, RxTracker.ComparePrescriptionId());
                                }

                                // Unlike the contact path, the id key is written at the end of
                                // this branch, after the eye values.
                                String spOneXmlStr = CNIcomponent.getStrFromXML(spXmlStr, "SP" + rxTracker.index);
                                rxTracker.populated = true;

                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Prescription ID: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ReferringDoctor }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Provider: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.DateEntered }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Date Entered: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.RxDate }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Rx Date: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ExDate }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Expiration Date: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Comments }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Comments: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Style }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Style: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Usage }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Usage: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxInfo, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Material }, null);
                                if (!String.IsNullOrEmpty(msgStrOne))
                                {
                                    sb_z01_important.Append("Material: ").Append(Environment.NewLine);
                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                }

                                // Same consecutive-run search as for contacts, but over
                                // z03SegList.
                                int? eyeSegIndex = null;
                                int eyeSegIndexIndex = ValneVo.SearchList_GetFirstMatching(segIndex + 1, z03SegList, NORMETOInt.CompareNormal(), false, out eyeSegIndex, -1);
                                if (eyeSegIndexIndex != -1 && eyeSegIndex.HasValue)
                                {
                                    //for od and os
                                    List<int> eyeSegGroupList = null;
                                    for (int j = eyeSegIndex.Value; j < z03SegList.Count; j++)
                                    {
                                        if (j != eyeSegIndex.Value)
                                        {
                                            if (z03SegList[j] - 1 != z03SegList[j - 1])
                                            {
                                                break;
                                            }
                                        }

                                        ValneVo.Add(ref eyeSegGroupList, z03SegList[j]);
                                    }

                                    if (ValneVo.NotNullOrEmpty(eyeSegGroupList))
                                    {
                                        for (int j = 0; j < eyeSegGroupList.Count; j++)
                                        {
                                            int eyeSegIndexOne = eyeSegGroupList[j];
                                            // OS values are stored ten keys above OD values.
                                            // Example: sphere goes to 1 for OD and 11 for OS;
                                            // cylinder 2 and 12, axis 3 and 13, vertical prism 4
                                            // and 14, horizontal prism 5 and 15, add 6 and 16,
                                            // segment height 7 and 17.
                                            int eyeShiftInt32 = 0;

                                            sb_z01_important.Append("--------------------------------").Append(Environment.NewLine);

                                            String eyeTypeStr = null;

                                            msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Eye }, null);
                                            if (!String.IsNullOrEmpty(msgStrOne))
                                            {
                                                eyeTypeStr = msgStrOne;
                                                sb_z01_important.Append("Eye: ").Append(Environment.NewLine);
                                                sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                            }

                                            // As in the contact path, a bad eye code skips only
                                            // this eye segment.
                                            if (String.IsNullOrEmpty(eyeTypeStr) || (!eyeTypeStr.Equals("OD") && !eyeTypeStr.Equals("OS")))
                                            {
                                                sb = new StringBuilder();
                                                sb.Append("Z03(" + segIndex + "): FATAL ERROR: eye field is empty or value is invalid");

                                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                            }
                                            else
                                            {
                                                if (eyeTypeStr.Equals("OS"))
                                                {
                                                    eyeShiftInt32 += 10;
                                                }

                                                // PrescriptionOrder and PrescriptionRefraction go
                                                // into the summary under the labels Color and
                                                // Balance and are not stored in the XML.
                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.PrescriptionOrder }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Color: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.PrescriptionRefraction }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Balance: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                // Each numbered key is written even when the message
                                                // value is empty.
                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Sphere }, null);
                                                spOneXmlStr = CNIcomponent.updateXML(spOneXmlStr, (1 + eyeShiftInt32).ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Sphere: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Cylinder }, null);
                                                spOneXmlStr = CNIcomponent.updateXML(spOneXmlStr, (2 + eyeShiftInt32).ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Cylinder: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Axis }, null);
                                                spOneXmlStr = CNIcomponent.updateXML(spOneXmlStr, (3 + eyeShiftInt32).ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Axis: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.Add }, null);
                                                spOneXmlStr = CNIcomponent.updateXML(spOneXmlStr, (6 + eyeShiftInt32).ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Add: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.SegHt }, null);
                                                spOneXmlStr = CNIcomponent.updateXML(spOneXmlStr, (7 + eyeShiftInt32).ToString(), msgStrOne);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("Seg Height: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                // Base curve is summary-only in the spectacle path.
                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.BaseCurve }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    sb_z01_important.Append("BC: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                // Horizontal prism and its base are joined with a
                                                // space into one value. Example: prism 2 and base BI
                                                // give 2 BI; a base without a prism gives a leading
                                                // space; neither gives an empty string, which still
                                                // overwrites the stored key.
                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.HPrism }, null);
                                                String prismHStr = "";
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    prismHStr = msgStrOne;
                                                    sb_z01_important.Append("Prism H: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.BaseH }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    prismHStr = prismHStr + ' ' + msgStrOne;
                                                    sb_z01_important.Append("Base H: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                spOneXmlStr = CNIcomponent.updateXML(spOneXmlStr, (5 + eyeShiftInt32).ToString(), prismHStr);

                                                // Vertical prism and base are joined the same way
                                                // and stored under key 4, or 14 for OS.
                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.VPrism }, null);
                                                String prismVStr = "";
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    prismVStr = msgStrOne;
                                                    sb_z01_important.Append("Prism V: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                msgStrOne = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.RxOs, eyeSegIndexOne, new int?[] { (int)HL7SegmentHeader.Field.BaseV }, null);
                                                if (!String.IsNullOrEmpty(msgStrOne))
                                                {
                                                    prismVStr = prismVStr + ' ' + msgStrOne;
                                                    sb_z01_important.Append("Base V: ").Append(Environment.NewLine);
                                                    sb_z01_important.Append("\t\t").Append(msgStrOne).Append(Environment.NewLine);
                                                }

                                                spOneXmlStr = CNIcomponent.updateXML(spOneXmlStr, (4 + eyeShiftInt32).ToString(), prismVStr);
                                            }
                                        }
                                    }
                                }

                                // Stored even when empty, so a message without an id clears the id
                                // of the slot it writes into.
                                spOneXmlStr = CNIcomponent.updateXML(spOneXmlStr, "-1", prescriptionIdStr);

                                spXmlStr = CNIcomponent.updateXML(spXmlStr, "SP" + rxTracker.index.ToString(), spOneXmlStr);
                                // set.xml is replaced only when the rebuilt SP text is non-empty.
                                if (!String.IsNullOrEmpty(spXmlStr)) set.xml = CNIcomponent.updateXML(set.xml, "SP", spXmlStr);
                            }
                        }
                    }
                }
            }

            // Appointment import on the same PatientDataWrapper as the patient block; only SIU_S12
            // messages are read, and importMethod decides which fields are copied.
            if (ValneVo.Contains(dataTypeList, Import.DataType.Appointment))
            {
                if (!(dataObj is PatientDataWrapper))
                {
                    sb = new StringBuilder();

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                    return false;
                }

                PatientDataWrapper patDataWrap = (PatientDataWrapper)dataObj; //Import Only
                // A null patient ends the call with false, as in the patient block.
                if (patDataWrap.pat == null)
                {
                    sb = new StringBuilder();

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);

                    return false;
                }

                //////////////
                //MSGTYPE_A*
                //////////////            
                if (hl7Msg.msgType.Equals(HL7Message.MessageType.SIU_S12))
                {
                    // Appointment segments are looked up by index so each can be read
                    // individually.
                    List<int> segIndexList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.Appointment);
                    if (ValneVo.NotNullOrEmpty(segIndexList))
                    {
                        for (int i = 0; i < segIndexList.Count; i++)
                        {
                            int segIndex = segIndexList[i];

                            // The collection is created lazily, in Import mode, the first time an
                            // appointment segment is seen.
                            if (patDataWrap.apptDataWrapColl == null) patDataWrap.apptDataWrapColl = new AppointmentDataWrapperCollection(Import.Mode.Import); //Import Only

                            // Every appointment segment must carry an Eid id; a segment without it
                            // throws a plain Exception that ends the call and leaves earlier
                            // writes in place.
                            idStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.Eid, (int)HL7SegmentHeader.IdField.Id }, null);
                            if (String.IsNullOrEmpty(idStr))
                            {
                                throw new Exception();
                            }

                            // Finds the wrapper with this id or creates one with an empty
                            // Schedule, marks it for saving and inserts it into the list with the
                            // same comparer the search uses.
                            AppointmentDataWrapper dummyApptDataWrap = new AppointmentDataWrapper(null, idStr);
                            AppointmentDataWrapper currApptDataWrap = ValneVo.SearchList_GetFirstMatching(dummyApptDataWrap, patDataWrap.apptDataWrapColl.apptDataWrapList, AppointmentDataWrapper.CompareIdStr());
                            if (currApptDataWrap == null)
                            {
                                currApptDataWrap = new AppointmentDataWrapper(patDataWrap.apptDataWrapColl, idStr);
                                currApptDataWrap.Appt = new Schedule();

                                currApptDataWrap.shouldSave = true;
                                ValneVo.InsertIntoSortedList(ref patDataWrap.apptDataWrapColl.apptDataWrapList, currApptDataWrap, AppointmentDataWrapper.CompareIdStr());
                            }

                            ///////////////////////////
                            //important for msg parsing
                            ///////////////////////////
                            if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7)) currApptDataWrap.Appt.mi7Hl7ApptId = idStr;
                            else if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare)) currApptDataWrap.Appt.eclImwVisitId = idStr;

                            // The eclImw method needs an AppointmentData object before its reason,
                            // resource and action fields are compared, so one is created when
                            // missing.
                            if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare))
                            {
                                if (currApptDataWrap.appt.eclImwApptData == null) currApptDataWrap.appt.eclImwApptData = new AppointmentData();
                            }
                            else if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7))
                            {
                                // For mi7 the sub-message type sets the action: S12 create; S14,
                                // S15 and S16 update, with S16 also marking the appointment
                                // cancelled; S17 delete. Other sub-types leave apptAction as it
                                // was.
                                if (hl7Msg.subMsgType.Equals(HL7Message.SubMessageType.SIU_S12))
                                {
                                    currApptDataWrap.apptAction = AppointmentDataWrapper.AppointmentActionType.Create;
                                }
                                else if (hl7Msg.subMsgType.Equals(HL7Message.SubMessageType.SIU_S14) || hl7Msg.subMsgType.Equals(HL7Message.SubMessageType.SIU_S15) || hl7Msg.subMsgType.Equals(HL7Message.SubMessageType.SIU_S16))
                                {
                                    currApptDataWrap.apptAction = AppointmentDataWrapper.AppointmentActionType.Update;

                                    if (hl7Msg.subMsgType.Equals(HL7Message.SubMessageType.SIU_S16)) currApptDataWrap.appt.cancelled = true;
                                }
                                else if (hl7Msg.subMsgType.Equals(HL7Message.SubMessageType.SIU_S17))
                                {
                                    currApptDataWrap.apptAction = AppointmentDataWrapper.AppointmentActionType.Delete;
                                }
                            }

                            ///////////////////////////
                            //Normal operation
                            ///////////////////////////                        
                            if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7))
                            {
                                // mi7 copies reason text and code without a change check and
                                // without setting shouldSave.
                                String apptTypeDescriptionStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptReason, (int)HL7SegmentHeader.IdField.TextDescription }, null);
                                currApptDataWrap.Appt.mi7ApptTypeDescription = apptTypeDescriptionStr;

                                String apptTypeCodeStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptReason, (int)HL7SegmentHeader.IdField.Id }, null);
                                currApptDataWrap.Appt.mi7ApptTypeCode = apptTypeCodeStr;
                            }
                            else if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare))
                            {
                                // eclImw compares reason code and text with the stored values and
                                // flags the wrapper only on a difference.
                                String typeCodeStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptReason, (int)HL7SegmentHeader.IdField.Id }, null);
                                if (!String.Equals(typeCodeStr, currApptDataWrap.appt.eclImwApptData.ApptReason.CodeStr))
                                {
                                    currApptDataWrap.appt.eclImwApptData.ApptReason.CodeStr = typeCodeStr;
                                    currApptDataWrap.shouldSave = true;
                                }

                                String descriptionStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptReason, (int)HL7SegmentHeader.IdField.TextDescription }, null);
                                if (!String.Equals(descriptionStr, currApptDataWrap.appt.eclImwApptData.ApptReason.Text))
                                {
                                    currApptDataWrap.appt.eclImwApptData.ApptReason.Text = descriptionStr;
                                    currApptDataWrap.shouldSave = true;
                                }
                            }

                            if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare))
                            {
                                DateTime? startDateTime = null;
                                int? activeDuration = null;

                                /////////////
                                //activeTime
                                /////////////                            
                                String activeTimeStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptTimingQuantity, (int)HL7SegmentHeader.ApptField.ActiveTimeInt }, null);
                                // An unparseable or missing active time gives 0 through TryParse
                                // and is ignored; a positive value goes into duration at once and
                                // may be replaced further down.
                                Int32 activeTimeInt32 = -1;
                                Int32.TryParse(activeTimeStr, out activeTimeInt32);
                                if (activeTimeInt32 > 0) currApptDataWrap.Appt.duration = activeTimeInt32;

                                //////////////
                                //activeUnits
                                //////////////
                                String activeUnitsStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptTimingQuantity, (int)HL7SegmentHeader.ApptField.ActiveUnits }, null);

                                String startTimeStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptTimingQuantity, (int)HL7SegmentHeader.ApptField.StartTime }, null);
                                // Start and stop times are read as yyyyMMddHHmmss; either may be
                                // missing.
                                DateTime? startTimeDt = DateTimeHelpers.Parse(startTimeStr, "yyyyMMddHHmmss");

                                String stopTimeStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptTimingQuantity, (int)HL7SegmentHeader.ApptField.StopTime }, null);
                                DateTime? stopTimeDt = DateTimeHelpers.Parse(stopTimeStr, "yyyyMMddHHmmss");

                                // Without a start time no date or derived duration is produced,
                                // and the duration later falls back to 15 minutes.
                                if (startTimeDt.HasValue)
                                {
                                    // Only the start is converted to local time; the duration uses
                                    // the raw start and stop, so it does not depend on the
                                    // conversion.
                                    startDateTime = startTimeDt.Value.ToLocalTime(); //from utc to local

                                    // Duration in whole minutes from stop minus start. Example:
                                    // 09:00 to 09:30 gives 30. A stop at or before the start gives
                                    // a value below 1, which the next checks treat as unusable.
                                    if (stopTimeDt.HasValue) activeDuration = (int)(stopTimeDt.Value - startTimeDt.Value).TotalMinutes; //should be in minutes either way
                                    // When the stop gave no usable duration, a positive active
                                    // time is used, but only when its units text is exactly
                                    // minutes.
                                    if ((!activeDuration.HasValue || activeDuration.Value < 1) && activeTimeInt32 > 0 && String.Equals(activeUnitsStr, "minutes")) activeDuration = activeTimeInt32;

                                    if (stopTimeDt.HasValue && activeDuration.HasValue) stopTimeDt = startTimeDt.Value.AddMinutes(activeDuration.Value);
                                }

                                DateTime? startDate = null;
                                // Seconds are dropped from both the new and stored start so that a
                                // difference in seconds alone does not trigger a save.
                                if (startDateTime.HasValue) startDate = new DateTime(startDateTime.Value.Year, startDateTime.Value.Month, startDateTime.Value.Day, startDateTime.Value.Hour, startDateTime.Value.Minute, 0);

                                DateTime? curStartTime = currApptDataWrap.appt.getStartTime();
                                if (curStartTime.HasValue) curStartTime = new DateTime(curStartTime.Value.Year, curStartTime.Value.Month, curStartTime.Value.Day, curStartTime.Value.Hour, curStartTime.Value.Minute, 0);

                                // A new appointment with no stored start differs from any parsed
                                // start, so it is written and flagged.
                                if (DateTimeHelpers.CompareDateTimeNullable().Compare(startDate, curStartTime) != 0)
                                {
                                    currApptDataWrap.appt.date = startDate;
                                    currApptDataWrap.shouldSave = true;
                                }

                                // With no usable duration the appointment gets 15 minutes.
                                if (!activeDuration.HasValue || activeDuration.Value < 1) activeDuration = 15;
                                // Compared with the stored duration, which may already hold the
                                // active time written earlier in this pass.
                                if (!activeDuration.Value.Equals(currApptDataWrap.appt.duration))
                                {
                                    currApptDataWrap.appt.duration = activeDuration.Value;
                                    currApptDataWrap.shouldSave = true;
                                }

                                String apptActionStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptActionCode }, null);

                                // Action defaults to Create with no eclImw action, and an empty or
                                // unrecognised code keeps those defaults. Cancelled and Deleted
                                // mean Delete; Rescheduled, Arrived and Complete mean Update;
                                // Booked keeps Create.
                                AppointmentDataWrapper.AppointmentActionType apptAction = AppointmentDataWrapper.AppointmentActionType.Create;
                                AppointmentAction apptActionEclImw = AppointmentAction.None;
                                if (!String.IsNullOrEmpty(apptActionStr))
                                {
                                    if (apptActionStr.Equals("Booked")) apptActionEclImw = AppointmentAction.Booked;
                                    else if (apptActionStr.Equals("Cancelled"))
                                    {
                                        apptAction = AppointmentDataWrapper.AppointmentActionType.Delete;
                                        apptActionEclImw = AppointmentAction.Cancelled;
                                    }
                                    else if (apptActionStr.Equals("Rescheduled"))
                                    {
                                        apptAction = AppointmentDataWrapper.AppointmentActionType.Update;
                                        apptActionEclImw = AppointmentAction.Rescheduled;
                                    }
                                    else if (apptActionStr.Equals("Deleted"))
                                    {
                                        apptAction = AppointmentDataWrapper.AppointmentActionType.Delete;
                                        apptActionEclImw = AppointmentAction.Deleted;
                                    }
                                    else if (apptActionStr.Equals("Arrived"))
                                    {
                                        apptAction = AppointmentDataWrapper.AppointmentActionType.Update;
                                        apptActionEclImw = AppointmentAction.Arrived;
                                    }
                                    else if (apptActionStr.Equals("Complete"))
                                    {
                                        apptAction = AppointmentDataWrapper.AppointmentActionType.Update;
                                        apptActionEclImw = AppointmentAction.Complete;
                                    }
                                }
                                // apptAction is set on every pass, while the stored
                                // eclImwApptAction changes, and raises shouldSave, only on a
                                // difference.
                                currApptDataWrap.apptAction = apptAction;

                                if (!apptActionEclImw.Equals(currApptDataWrap.appt.eclImwApptAction))
                                {
                                    currApptDataWrap.appt.eclImwApptAction = apptActionEclImw;
                                    currApptDataWrap.shouldSave = true;
                                }
                            }
                        }
                    }

                    // eclImw only: Resource segments add location and attending, referring and
                    // admitting doctors to appointments.
                    if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare))
                    {
                        List<int> screSegIndexList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.Resource);
                        if (ValneVo.NotNullOrEmpty(screSegIndexList))
                        {
                            for (int i = 0; i < screSegIndexList.Count; i++)
                            {
                                int segIndex = screSegIndexList[i];

                                if (patDataWrap.apptDataWrapColl == null) patDataWrap.apptDataWrapColl = new AppointmentDataWrapperCollection(Import.Mode.Import); //Import Only

                                // The resource id is searched in the same appointment list, so the
                                // data lands on the appointment from the Appointment segments only
                                // when both carry the same id; otherwise a new appointment wrapper
                                // is created. A missing id throws as for appointments.
                                idStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AppointmentResourceId, (int)HL7SegmentHeader.IdField.Id }, null);
                                if (String.IsNullOrEmpty(idStr))
                                {
                                    throw new Exception();
                                }

                                AppointmentDataWrapper dummyApptDataWrap = new AppointmentDataWrapper(null, idStr);
                                AppointmentDataWrapper currApptDataWrap = ValneVo.SearchList_GetFirstMatching(dummyApptDataWrap, patDataWrap.apptDataWrapColl.apptDataWrapList, AppointmentDataWrapper.CompareIdStr());
                                if (currApptDataWrap == null)
                                {
                                    currApptDataWrap = new AppointmentDataWrapper(patDataWrap.apptDataWrapColl, idStr);
                                    currApptDataWrap.Appt = new Schedule();

                                    currApptDataWrap.shouldSave = true;
                                    ValneVo.InsertIntoSortedList(ref patDataWrap.apptDataWrapColl.apptDataWrapList, currApptDataWrap, AppointmentDataWrapper.CompareIdStr());
                                }

                                // Needed here too, since a wrapper created by this loop has no
                                // AppointmentData yet.
                                if (currApptDataWrap.appt.eclImwApptData == null) currApptDataWrap.appt.eclImwApptData = new AppointmentData();

                                String locIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ResourceLocation, (int)HL7SegmentHeader.IdField.Id }, null);
                                // Each value is compared with the stored one and written, with
                                // shouldSave raised, only when it differs; an empty message value
                                // therefore clears a stored one.
                                if (!String.Equals(locIdStr, currApptDataWrap.appt.eclImwApptData.AssignedPatientLocation.FacilityExternalId)) { currApptDataWrap.appt.eclImwApptData.AssignedPatientLocation.FacilityExternalId = locIdStr; currApptDataWrap.shouldSave = true; }
                                String locNameStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ResourceLocation, (int)HL7SegmentHeader.IdField.TextDescription }, null);
                                if (!String.Equals(locNameStr, currApptDataWrap.appt.eclImwApptData.AssignedPatientLocation.FacilityName)) { currApptDataWrap.appt.eclImwApptData.AssignedPatientLocation.FacilityName = locNameStr; currApptDataWrap.shouldSave = true; }

                                // Attending, referring and admitting doctors each store an id and
                                // three name parts from their own field.
                                String attDocIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AttendingDoctor, (int)HL7SegmentHeader.IdField.Id }, null);
                                if (!String.Equals(attDocIdStr, currApptDataWrap.appt.eclImwApptData.AttendingDoctor.UniqueIdentifier)) { currApptDataWrap.appt.eclImwApptData.AttendingDoctor.UniqueIdentifier = attDocIdStr; currApptDataWrap.shouldSave = true; }
                                String attDocLastStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AttendingDoctor, (int)HL7SegmentHeader.NymField.FamilyName }, null);
                                if (!String.Equals(attDocLastStr, currApptDataWrap.appt.eclImwApptData.AttendingDoctor.LastName)) { currApptDataWrap.appt.eclImwApptData.AttendingDoctor.LastName = attDocLastStr; currApptDataWrap.shouldSave = true; }
                                String attDocFirstStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AttendingDoctor, (int)HL7SegmentHeader.NymField.GivenName }, null);
                                if (!String.Equals(attDocFirstStr, currApptDataWrap.appt.eclImwApptData.AttendingDoctor.FirstName)) { currApptDataWrap.appt.eclImwApptData.AttendingDoctor.FirstName = attDocFirstStr; currApptDataWrap.shouldSave = true; }
                                String attDocMidStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AttendingDoctor, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);
                                if (!String.Equals(attDocMidStr, currApptDataWrap.appt.eclImwApptData.AttendingDoctor.MiddleName)) { currApptDataWrap.appt.eclImwApptData.AttendingDoctor.MiddleName = attDocMidStr; currApptDataWrap.shouldSave = true; }

                                String refDocIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ReferringDoctor, (int)HL7SegmentHeader.IdField.Id }, null);
                                if (!String.Equals(refDocIdStr, currApptDataWrap.appt.eclImwApptData.ReferringDoctor.UniqueIdentifier)) { currApptDataWrap.appt.eclImwApptData.ReferringDoctor.UniqueIdentifier = refDocIdStr; currApptDataWrap.shouldSave = true; }
                                String refDocLastStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ReferringDoctor, (int)HL7SegmentHeader.NymField.FamilyName }, null);
                                if (!String.Equals(refDocLastStr, currApptDataWrap.appt.eclImwApptData.ReferringDoctor.LastName)) { currApptDataWrap.appt.eclImwApptData.ReferringDoctor.LastName = refDocLastStr; currApptDataWrap.shouldSave = true; }
                                String refDocFirstStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ReferringDoctor, (int)HL7SegmentHeader.NymField.GivenName }, null);
                                if (!String.Equals(refDocFirstStr, currApptDataWrap.appt.eclImwApptData.ReferringDoctor.FirstName)) { currApptDataWrap.appt.eclImwApptData.ReferringDoctor.FirstName = refDocFirstStr; currApptDataWrap.shouldSave = true; }
                                String refDocMidStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.ReferringDoctor, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);
                                if (!String.Equals(refDocMidStr, currApptDataWrap.appt.eclImwApptData.ReferringDoctor.MiddleName)) { currApptDataWrap.appt.eclImwApptData.ReferringDoctor.MiddleName = refDocMidStr; currApptDataWrap.shouldSave = true; }

                                String admDocIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AdmittingDoctor, (int)HL7SegmentHeader.IdField.Id }, null);
                                if (!String.Equals(admDocIdStr, currApptDataWrap.appt.eclImwApptData.AdmittingDoctor.UniqueIdentifier)) { currApptDataWrap.appt.eclImwApptData.AdmittingDoctor.UniqueIdentifier = admDocIdStr; currApptDataWrap.shouldSave = true; }
                                String admDocLastStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AdmittingDoctor, (int)HL7SegmentHeader.NymField.FamilyName }, null);
                                if (!String.Equals(admDocLastStr, currApptDataWrap.appt.eclImwApptData.AdmittingDoctor.LastName)) { currApptDataWrap.appt.eclImwApptData.AdmittingDoctor.LastName = admDocLastStr; currApptDataWrap.shouldSave = true; }
                                String admDocFirstStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AdmittingDoctor, (int)HL7SegmentHeader.NymField.GivenName }, null);
                                if (!String.Equals(admDocFirstStr, currApptDataWrap.appt.eclImwApptData.AdmittingDoctor.FirstName)) { currApptDataWrap.appt.eclImwApptData.AdmittingDoctor.FirstName = admDocFirstStr; currApptDataWrap.shouldSave = true; }
                                String admDocMidStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Resource, segIndex, new int?[] { (int)HL7SegmentHeader.Field.AdmittingDoctor, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);
                                if (!String.Equals(admDocMidStr, currApptDataWrap.appt.eclImwApptData.AdmittingDoctor.MiddleName)) { currApptDataWrap.appt.eclImwApptData.AdmittingDoctor.MiddleName = admDocMidStr; currApptDataWrap.shouldSave = true; }
                            }
                        }
                    }
                    else if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7))
                    {
                        // mi7 reads timing only from the first Appointment segment and applies it
                        // to the first wrapper in apptDataWrapList.
                        List<int> rgwSegIndexList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.Appointment);
                        if (ValneVo.NotNullOrEmpty(rgwSegIndexList))
                        {
                            int rgwSegIndex = rgwSegIndexList[0];

                            if (patDataWrap.apptDataWrapColl == null) patDataWrap.apptDataWrapColl = new AppointmentDataWrapperCollection(Import.Mode.Import); //Import Only

                            AppointmentDataWrapper currApptDataWrap = ValneVo.getValueAtIndex(patDataWrap.apptDataWrapColl.apptDataWrapList, 0); //at this point we ignore errors, so this could be null, that's fine
                            if (currApptDataWrap == null)
                            {
                                //do nothing
                            }
                            else
                            {
                                String startTimeStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, rgwSegIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptTimingQuantity, (int)HL7SegmentHeader.ApptField.StartTime }, null);
                                // A start time that is missing or does not parse leaves the
                                // appointment's date, time and duration untouched.
                                DateTime? startTimeDt = DateTimeHelpers.Parse(startTimeStr, "yyyyMMddHHmmss");

                                if (!startTimeDt.HasValue)
                                {
                                    //do nothing
                                }
                                else
                                {
                                    // The start is split into a date at midnight and a time
                                    // carried on the DateTime.MinValue day. Example: a start at
                                    // 14:35:20 gives the date at 00:00 and time 14:35 on the
                                    // minimum day, seconds dropped.
                                    currApptDataWrap.Appt.date = new DateTime(startTimeDt.Value.Year, startTimeDt.Value.Month, startTimeDt.Value.Day, 0, 0, 0);
                                    currApptDataWrap.Appt.time = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, startTimeDt.Value.Hour, startTimeDt.Value.Minute, 0);

                                    String activeTimeStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.Appointment, rgwSegIndex, new int?[] { (int)HL7SegmentHeader.Field.ApptTimingQuantity, (int)HL7SegmentHeader.ApptField.ActiveTimeInt }, null);
                                    Int32 activeTimeInt32 = -1;
                                    Int32.TryParse(activeTimeStr, out activeTimeInt32);

                                    // Date and time are written without raising shouldSave; only a
                                    // positive active time sets duration and the flag.
                                    if (activeTimeInt32 < 1)
                                    {
                                        //do nothing
                                    }
                                    else
                                    {
                                        currApptDataWrap.Appt.duration = activeTimeInt32;

                                        currApptDataWrap.shouldSave = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Insurance company and plan import into an InsuranceDataWrapperCollection. Its mode
            // decides the behaviour: GetIds creates wrappers for unknown companies and plans,
            // while Import only updates wrappers that already exist.
            if (ValneVo.Contains(dataTypeList, Import.DataType.Insurance))
            {
                if (!(dataObj is InsuranceDataWrapperCollection))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: ").Append("dataObj is not InsuranceDataWrapperCollection");

                    NORMETOLog.printToLog(sb.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);

                    return false;
                }

                // The collection's mode is read per segment below; a mode other than GetIds or
                // Import skips every segment.
                InsuranceDataWrapperCollection insDataWrapColl = (InsuranceDataWrapperCollection)dataObj; //Import Only

                ////////////////////////////
                //MSGTYPE_A* handled already
                ////////////////////////////

                //////////////
                //MSGTYPE_SIU
                //////////////  
                List<int> insSegIndexList = hl7Msg.getSegmentIndexes(HL7SegmentType.SegmentType.InsuranceInfo);
                // Every IN1 segment is processed in order, independently of the patient block's
                // slot mapping.
                if (ValneVo.NotNullOrEmpty(insSegIndexList))
                {
                    for (int i = 0; i < insSegIndexList.Count; i++)
                    {
                        int insSegIndex = insSegIndexList[i];
                        if (insDataWrapColl.mode.Equals(Import.Mode.GetIds))
                        {
                            String companyIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.HlInsCompany, (int)HL7SegmentHeader.IdField.Id }, null);
                            String companyNameStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCompanyName, (int)HL7SegmentHeader.IdField.Id }, null);
                            String planIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PlanIdFiUsage, (int)HL7SegmentHeader.IdField.Id }, null);
                            String planNameStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PlanIdFiUsage, (int)HL7SegmentHeader.IdField.TextDescription }, null);

                            // As in the patient block, a missing company id skips the segment and
                            // a missing name is only reported.
                            if (String.IsNullOrEmpty(companyIdStr))
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: missing Company ID");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                continue;
                            }

                            if (String.IsNullOrEmpty(companyNameStr))
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): NON-FATAL ERROR: missing Company Name");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Nonfatal);
                            }

                            InsuranceDataWrapper dummyInsDataWrap = new InsuranceDataWrapper(null, companyIdStr);
                            InsuranceDataWrapper currInsDataWrap = ValneVo.SearchList_GetFirstMatching(dummyInsDataWrap, insDataWrapColl.insDataWrapList, InsuranceDataWrapper.CompareIdStr());
                            // An unknown company id gets a new wrapper, marked for saving and
                            // inserted with the same id comparer used for the search.
                            if (currInsDataWrap == null)
                            {
                                currInsDataWrap = new InsuranceDataWrapper(insDataWrapColl, companyIdStr);

                                currInsDataWrap.shouldSave = true;
                                ValneVo.InsertIntoSortedList(ref insDataWrapColl.insDataWrapList, currInsDataWrap, InsuranceDataWrapper.CompareIdStr());
                            }

                            InsurancePlanDataWrapper currInsPlanDataWrap = null;
                            // A plan id, when present, is found or created under that company in
                            // the same way.
                            if (!String.IsNullOrEmpty(planIdStr))
                            {
                                InsurancePlanDataWrapper dummyInsPlanDataWrap = new InsurancePlanDataWrapper(null, planIdStr, null);
                                currInsPlanDataWrap = ValneVo.SearchList_GetFirstMatching(dummyInsPlanDataWrap, currInsDataWrap.planDataWrapList, InsurancePlanDataWrapper.CompareIdStr());
                                if (currInsPlanDataWrap == null)
                                {
                                    currInsPlanDataWrap = new InsurancePlanDataWrapper(currInsDataWrap, planIdStr, null);

                                    currInsPlanDataWrap.shouldSave = true;
                                    ValneVo.InsertIntoSortedList(ref currInsDataWrap.planDataWrapList, currInsPlanDataWrap, InsurancePlanDataWrapper.CompareIdStr());
                                }
                            }

                            ////////////////////////////////
                            //Update companyInfo anyway
                            //important for msg parsing only
                            //If it's from patient mode, then
                            //these vars aren't database pre-
                            //populated. This is only the case
                            //for patient mode
                            ////////////////////////////////
                            if (currInsDataWrap.ins == null)
                            {
                                currInsDataWrap.ins = new Insurance();
                                // A newly created company record gets the message name and the
                                // current method's external company id field. Any other method
                                // reports a fatal item and skips the plan step for this segment.
                                currInsDataWrap.ins.setInsValue(Insurance.ifields.name, 1, companyNameStr);

                                if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare)) currInsDataWrap.ins.EclImwInsCompId = currInsDataWrap.idStr;
                                else if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7)) currInsDataWrap.ins.Mi7InsCompId = currInsDataWrap.idStr;
                                else
                                {
                                    sb = new StringBuilder();
                                    sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: no specified insurance ID to set for this import method");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                    continue;
                                }
                            }

                            //////////////////////////////////
                            //Update companyPlan anyway
                            //important for msg parsing only
                            ////////////////////////////////
                            if (currInsPlanDataWrap != null && currInsPlanDataWrap.insPlan == null)
                            {
                                // A new plan record stores the plan name and both the company and
                                // plan external ids for the current method; other methods get a
                                // fatal item.
                                currInsPlanDataWrap.insPlan = new Insurance();
                                currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.ansi_PlanName, 1, planNameStr);

                                if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare))
                                {
                                    currInsPlanDataWrap.insPlan.EclImwInsCompId = currInsDataWrap.idStr;
                                    currInsPlanDataWrap.insPlan.EclImwInsPlanId = currInsPlanDataWrap.idStr;
                                }
                                else if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7))
                                {
                                    currInsPlanDataWrap.insPlan.Mi7InsCompId = currInsDataWrap.idStr;
                                    currInsPlanDataWrap.insPlan.Mi7InsPlanId = currInsPlanDataWrap.idStr;
                                }
                                else
                                {
                                    sb = new StringBuilder();
                                    sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: no specified insurance ID to set for this import method");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                }
                            }
                        }
                        else if (insDataWrapColl.mode.Equals(Import.Mode.Import))
                        {
                            // Import mode reads the same ids, but a company or plan that is not
                            // already present is a fatal item and the segment is skipped.
                            String companyIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.HlInsCompany, (int)HL7SegmentHeader.IdField.Id }, null);
                            String companyNameStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCompanyName, (int)HL7SegmentHeader.IdField.Id }, null);
                            String planIdStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PlanIdFiUsage, (int)HL7SegmentHeader.IdField.Id }, null);
                            String planNameStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.PlanIdFiUsage, (int)HL7SegmentHeader.IdField.TextDescription }, null);

                            if (String.IsNullOrEmpty(companyIdStr))
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: missing Company ID");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                continue;
                            }

                            if (String.IsNullOrEmpty(companyNameStr))
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): NON-FATAL ERROR: missing Company Name");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Nonfatal);
                            }

                            InsuranceDataWrapper dummyInsDataWrap = new InsuranceDataWrapper(null, companyIdStr);
                            InsuranceDataWrapper currInsDataWrap = ValneVo.SearchList_GetFirstMatching(dummyInsDataWrap, insDataWrapColl.insDataWrapList, InsuranceDataWrapper.CompareIdStr());
                            if (currInsDataWrap == null)
                            {
                                sb = new StringBuilder();
                                sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: failed to find matching InsuranceDataWrap");

                                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                continue;
                            }

                            InsurancePlanDataWrapper currInsPlanDataWrap = null;
                            if (!String.IsNullOrEmpty(planIdStr))
                            {
                                InsurancePlanDataWrapper dummyInsPlanDataWrap = new InsurancePlanDataWrapper(null, planIdStr, null);
                                currInsPlanDataWrap = ValneVo.SearchList_GetFirstMatching(dummyInsPlanDataWrap, currInsDataWrap.planDataWrapList, InsurancePlanDataWrapper.CompareIdStr());
                                if (currInsPlanDataWrap == null)
                                {
                                    sb = new StringBuilder();
                                    sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: failed to find matching InsurancePlanDataWrap");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                    continue;
                                }
                            }

                            //////////////////////////////////
                            //Update companyInfo anyway
                            //important for msg parsing only
                            //If it's from patient mode, then
                            //these vars aren't database pre-
                            //populated. This is only the case
                            //for patient mode
                            //////////////////////////////////
                            if (currInsDataWrap.ins == null)
                            {
                                // Records are still created when a found wrapper has none, in the
                                // same way as in GetIds mode.
                                currInsDataWrap.ins = new Insurance();
                                currInsDataWrap.ins.setInsValue(Insurance.ifields.name, 1, companyNameStr);

                                if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare)) currInsDataWrap.ins.EclImwInsCompId = currInsDataWrap.idStr;
                                else if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7)) currInsDataWrap.ins.Mi7InsCompId = currInsDataWrap.idStr;
                                else
                                {
                                    sb = new StringBuilder();
                                    sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: no specified insurance ID to set for this import method");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                    continue;
                                }
                            }

                            //////////////////////////////////
                            //Update companyPlan anyway
                            //important for msg parsing only
                            ////////////////////////////////// 
                            if (currInsPlanDataWrap != null && currInsPlanDataWrap.insPlan == null)
                            {
                                currInsPlanDataWrap.insPlan = new Insurance();
                                currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.ansi_PlanName, 1, planNameStr);

                                if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare))
                                {
                                    currInsPlanDataWrap.insPlan.EclImwInsCompId = currInsDataWrap.idStr;
                                    currInsPlanDataWrap.insPlan.EclImwInsPlanId = currInsPlanDataWrap.idStr;
                                }
                                else if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7))
                                {
                                    currInsPlanDataWrap.insPlan.Mi7InsCompId = currInsDataWrap.idStr;
                                    currInsPlanDataWrap.insPlan.Mi7InsPlanId = currInsPlanDataWrap.idStr;
                                }
                                else
                                {
                                    sb = new StringBuilder();
                                    sb.Append("IN1(" + insSegIndex + "): FATAL ERROR: no specified insurance ID to set for this import method");

                                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.Fatal);
                                    continue;
                                }
                            }

                            //////////////
                            //Ins company
                            //////////////
                            String latestValueStr = companyNameStr;
                            // The company name is replaced only by a non-empty value, so an IN1
                            // without a name never blanks a stored one.
                            String oldValueStr = currInsDataWrap.ins.getInsValue(1, Insurance.ifields.name);
                            if (!String.IsNullOrEmpty(latestValueStr) && !NORMETOString.Equals(latestValueStr, oldValueStr, true))
                            {
                                currInsDataWrap.ins.setInsValue(Insurance.ifields.name, 1, companyNameStr);
                                currInsDataWrap.shouldSave = true;
                            }

                            // With no plan, address, contact and phone go to the company record;
                            // with a plan they go to the plan record instead and the company gets
                            // only its name. Unlike the name, these fields are written even when
                            // the message leaves them empty.
                            if (currInsPlanDataWrap == null)
                            {
                                ///////////
                                //Ins addr
                                ///////////
                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.Street }, null);
                                // Each field is compared with NORMETOString.Equals and shouldSave
                                // is raised only on a write.
                                oldValueStr = currInsDataWrap.ins.getInsValue(1, Insurance.ifields.addr);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsDataWrap.ins.setInsValue(Insurance.ifields.addr, 1, latestValueStr);
                                    currInsDataWrap.shouldSave = true;
                                }

                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.OtherDesignation }, null);
                                oldValueStr = currInsDataWrap.ins.getInsValue(1, Insurance.ifields.address2);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsDataWrap.ins.setInsValue(Insurance.ifields.address2, 1, latestValueStr);
                                    currInsDataWrap.shouldSave = true;
                                }

                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.City }, null);
                                oldValueStr = currInsDataWrap.ins.getInsValue(1, Insurance.ifields.city);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsDataWrap.ins.setInsValue(Insurance.ifields.city, 1, latestValueStr);
                                    currInsDataWrap.shouldSave = true;
                                }

                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.StateOrProvice }, null);
                                oldValueStr = currInsDataWrap.ins.getInsValue(1, Insurance.ifields.state);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsDataWrap.ins.setInsValue(Insurance.ifields.state, 1, latestValueStr);
                                    currInsDataWrap.shouldSave = true;
                                }

                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.Zip }, null);
                                oldValueStr = currInsDataWrap.ins.getInsValue(1, Insurance.ifields.zip);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsDataWrap.ins.setInsValue(Insurance.ifields.zip, 1, latestValueStr);
                                    currInsDataWrap.shouldSave = true;
                                }

                                ////////////////
                                //Ins Contact 1
                                ////////////////
                                String contactLastAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCoContactPerson, (int)HL7SegmentHeader.NymField.FamilyName, (int)HL7SegmentHeader.XpnField.FamilyName }, null);
                                String contactFirstAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCoContactPerson, (int)HL7SegmentHeader.NymField.GivenName }, null);
                                String contactMidAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCoContactPerson, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);

                                // The contact is built as Last, First Middle and compared only
                                // when a last or first name is present; otherwise the stored
                                // contact is left alone.
                                if (!String.IsNullOrEmpty(contactLastAlphaStr) || !String.IsNullOrEmpty(contactFirstAlphaStr))
                                {
                                    StringBuilder sb_name = new StringBuilder();
                                    if (!String.IsNullOrEmpty(contactLastAlphaStr)) sb_name.Append(contactLastAlphaStr);
                                    sb_name.Append(", ");
                                    if (!String.IsNullOrEmpty(contactFirstAlphaStr)) sb_name.Append(contactFirstAlphaStr);
                                    if (!String.IsNullOrEmpty(contactMidAlphaStr)) sb_name.Append(" ").Append(contactMidAlphaStr);

                                    latestValueStr = sb_name.ToString();
                                    oldValueStr = currInsDataWrap.ins.getInsValue(1, Insurance.ifields.contact);
                                    if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                    {
                                        currInsDataWrap.ins.setInsValue(Insurance.ifields.contact, 1, sb_name.ToString());
                                        currInsDataWrap.shouldSave = true;
                                    }
                                }

                                ////////////
                                //Ins Phone
                                ////////////
                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCoPhoneNum, (int)HL7SegmentHeader.PhoneField.PhoneNumber }, null);
                                // The phone uses the PhoneNumber component, while the patient
                                // phones use AnyText.
                                oldValueStr = currInsDataWrap.ins.getInsValue(1, Insurance.ifields.phone);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsDataWrap.ins.setInsValue(Insurance.ifields.phone, 1, latestValueStr);
                                    currInsDataWrap.shouldSave = true;
                                }
                            }
                            else
                            {
                                ////////////
                                //Plan Name
                                ////////////
                                latestValueStr = planNameStr;
                                // The plan name, like the company name, is replaced only by a
                                // non-empty value.
                                oldValueStr = currInsPlanDataWrap.insPlan.getInsValue(1, Insurance.ifields.ansi_PlanName);
                                if (!String.IsNullOrEmpty(latestValueStr) && !NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.ansi_PlanName, 1, planNameStr);
                                    currInsPlanDataWrap.shouldSave = true;
                                }

                                //////////
                                //Ins addr
                                //////////
                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.Street }, null);
                                // Plan address, contact and phone follow the same rules as the
                                // company branch but raise the plan wrapper's shouldSave.
                                oldValueStr = currInsPlanDataWrap.insPlan.getInsValue(1, Insurance.ifields.addr);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.addr, 1, latestValueStr);
                                    currInsPlanDataWrap.shouldSave = true;
                                }

                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.OtherDesignation }, null);
                                oldValueStr = currInsPlanDataWrap.insPlan.getInsValue(1, Insurance.ifields.address2);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.address2, 1, latestValueStr);
                                    currInsPlanDataWrap.shouldSave = true;
                                }

                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.City }, null);
                                oldValueStr = currInsPlanDataWrap.insPlan.getInsValue(1, Insurance.ifields.city);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.city, 1, latestValueStr);
                                    currInsPlanDataWrap.shouldSave = true;
                                }

                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.StateOrProvice }, null);
                                oldValueStr = currInsPlanDataWrap.insPlan.getInsValue(1, Insurance.ifields.state);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.state, 1, latestValueStr);
                                    currInsPlanDataWrap.shouldSave = true;
                                }

                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsAddress, (int)HL7SegmentHeader.AddrField.Zip }, null);
                                oldValueStr = currInsPlanDataWrap.insPlan.getInsValue(1, Insurance.ifields.zip);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.zip, 1, latestValueStr);
                                    currInsPlanDataWrap.shouldSave = true;
                                }

                                ////////////////
                                //Ins Contact 1
                                ////////////////
                                String contactLastAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCoContactPerson, (int)HL7SegmentHeader.NymField.FamilyName, (int)HL7SegmentHeader.XpnField.FamilyName }, null);
                                String contactFirstAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCoContactPerson, (int)HL7SegmentHeader.NymField.GivenName }, null);
                                String contactMidAlphaStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCoContactPerson, (int)HL7SegmentHeader.NymField.SecondOrFurtherGivenName }, null);

                                if (!String.IsNullOrEmpty(contactLastAlphaStr) || !String.IsNullOrEmpty(contactFirstAlphaStr))
                                {
                                    StringBuilder sb_name = new StringBuilder();
                                    if (!String.IsNullOrEmpty(contactLastAlphaStr)) sb_name.Append(contactLastAlphaStr);
                                    sb_name.Append(", ");
                                    if (!String.IsNullOrEmpty(contactFirstAlphaStr)) sb_name.Append(contactFirstAlphaStr);
                                    if (!String.IsNullOrEmpty(contactMidAlphaStr)) sb_name.Append(" ").Append(contactMidAlphaStr);

                                    latestValueStr = sb_name.ToString();
                                    oldValueStr = currInsPlanDataWrap.insPlan.getInsValue(1, Insurance.ifields.contact);
                                    if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                    {
                                        currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.contact, 1, sb_name.ToString());
                                        currInsPlanDataWrap.shouldSave = true;
                                    }
                                }

                                ////////////
                                //Ins Phone
                                ////////////
                                latestValueStr = hl7Msg.getFieldValue_bySegIndex(HL7SegmentType.SegmentType.InsuranceInfo, insSegIndex, new int?[] { (int)HL7SegmentHeader.Field.InsCoPhoneNum, (int)HL7SegmentHeader.PhoneField.PhoneNumber }, null);
                                oldValueStr = currInsPlanDataWrap.insPlan.getInsValue(1, Insurance.ifields.phone);
                                if (!NORMETOString.Equals(latestValueStr, oldValueStr, true))
                                {
                                    currInsPlanDataWrap.insPlan.setInsValue(Insurance.ifields.phone, 1, latestValueStr);
                                    currInsPlanDataWrap.shouldSave = true;
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no block returned early; per-segment items recorded in errorTracker do
            // not change this result.
            return true;
        }

        //comparer for the sake of sort and searching by msz when trying to identify set values
        public class RxTracker
        {
            ///////////
            //Comparers
            ///////////

            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<RxTracker> IndexComparer;
            /// <summary>
            /// Comparer instances created on first request and reused afterwards, one per sort
            /// order.
            /// </summary>
            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<RxTracker> PrescriptionIdComparer;

            ///////////
            //Variables
            ///////////
            public int index;
            /// <summary>
            /// Prescription id read from the slot XML (key ID for contact slots, key -1 for
            /// spectacle slots) or taken from the message; lookup and sorting by
            /// ComparePrescriptionId use it.
            /// </summary>
            public String prescriptionId;
            /// <summary>
            /// True when the slot's XML is non-empty, or once the slot has been chosen for a
            /// prescription; empty slots are preferred when a slot is picked.
            /// </summary>
            public Boolean populated;

            /// <summary>
            /// Empty tracker used as a search key holding only a prescription id.
            /// </summary>
            public RxTracker()
            {

            }

            /// <summary>
            /// index is the slot number, 0 to 2, appended to CL or SP to name the slot element.
            /// </summary>
            public RxTracker(int index, String prescriptionId, Boolean populated)
            {
                this.index = index;
                this.prescriptionId = prescriptionId;
                this.populated = populated;
            }

            /// <summary>
            /// Returns the shared index comparer, creating it on first use.
            /// </summary>
            public static System.Collections.Generic.IComparer<RxTracker> CompareIndex()
            {
                if (IndexComparer == null)
                    IndexComparer = new ComparerClasses.CompareIndex();
                return IndexComparer;
            }

            /// <summary>
            /// Returns the shared prescription id comparer, creating it on first use; the same
            /// instance serves both Sort and the lookup.
            /// </summary>
            public static IComparer<RxTracker> ComparePrescriptionId()
            {
                if (PrescriptionIdComparer == null) PrescriptionIdComparer = new ComparerClasses.ComparePrescriptionId();
                return PrescriptionIdComparer;
            }

            /// <summary>
            /// Holds the two IComparer implementations; each delegates to a static CompareStatic so
            /// callers can also compare without an instance.
            /// </summary>
            public class ComparerClasses
            {

                public class CompareIndex : IComparer<RxTracker>
                {
                    public int Compare(RxTracker a, RxTracker b)
                    {
                        return CompareStatic(a, b);
                    }

                    /// <summary>
                    /// Ascending by slot index.
                    /// </summary>
                    public static int CompareStatic(RxTracker a, RxTracker b)
                    {
                        return a.index.CompareTo(b.index);
                    }
                }

                public class ComparePrescriptionId : IComparer<RxTracker>
                {
                    public int Compare(RxTracker a, RxTracker b)
                    {
                        return CompareStatic(a, b);
                    }

                    /// <summary>
                    /// Orders by prescriptionId through NORMETOString.CompareNormal; sorting and
                    /// lookup use this one comparer, which keeps them consistent.
                    /// </summary>
                    public static int CompareStatic(RxTracker a, RxTracker b)
                    {
                        return NORMETOString.CompareNormal().Compare(a.prescriptionId, b.prescriptionId);
                    }
                }
            }
        }
    }
}
