/*
 * Holds the string keys as constants nested in HL7Segment, with one static class per segment and a
 * _PHIN class for each profile variant that has keys of its own. A key for a whole field carries
 * its segment's name as a prefix, such as "MSH Version ID" or "MSH_PHIN Version ID". A key for a
 * component is bare and repeats verbatim across classes, so EVN.Universal_ID and
 * MSH_PHIN.Universal_ID are the same string. Because the members are const, their values are
 * compiled into every caller, so another assembly sees a changed value only after it is rebuilt.
 */
namespace CYDERO
{
    /// <summary>
    /// The field and component keys of HL7FieldDictionary, by segment, for addField and
    /// setFieldValueType.
    /// </summary>
    public partial class HL7Segment
    {
        /// <summary>
        /// Three field keys carry the "DG1_PHIN" prefix. Identifier, NameOfCodingSystem and Text
        /// are bare keys, the same strings that PD1, PV2_PHIN, RXR, OBX and other classes declare.
        /// </summary>
        public static class DG1_PHIN
        {
            public const string Diagnosis_Code = "DG1_PHIN Diagnosis Code";
            public const string Diagnosis_Type = "DG1_PHIN Diagnosis Type";
            public const string Identifier = "Identifier";
            /// <summary>
            /// The member name runs its words together, but the value is spaced; the value, not the
            /// member name, is the key.
            /// </summary>
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Set_ID = "DG1_PHIN Set ID";
            public const string Text = "Text";
        }

        /// <summary>
        /// EVN and EVN_PHIN declare the same five member names. The two field keys differ only in
        /// their prefix, for example "EVN Event Facility" against "EVN_PHIN Event Facility", and
        /// the three component keys are identical. Switching a caller between the classes therefore
        /// changes only the field keys.
        /// </summary>
        public static class EVN
        {
            public const string Date_Time_Of_Event = "EVN Date-Time of Event";
            public const string Event_Facility = "EVN Event Facility";
            public const string Namespace_ID = "Namespace ID";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
        }

        public static class EVN_PHIN
        {
            public const string Date_Time_Of_Event = "EVN_PHIN Date-Time of Event";
            public const string Event_Facility = "EVN_PHIN Event Facility";
            /// <summary>
            /// This is the same string as EVN.Namespace_ID, MSH.Namespace_ID and TXA.Namespace_ID,
            /// so a bare component key alone does not tell which segment it belongs to.
            /// </summary>
            public const string Namespace_ID = "Namespace ID";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
        }

        /// <summary>
        /// MSH holds 26 keys: 15 prefixed field keys and 11 bare component keys.
        /// Receiving_Application, both acknowledgement types, Assigning_Authority,
        /// Identifier_Type_Code and the Organization and Responsible_Organization keys have no
        /// counterpart in MSH_PHIN, so code that uses them stops compiling if it is moved to
        /// MSH_PHIN.
        /// </summary>
        public static class MSH
        {
            public const string Accept_Acknowledgement_Type = "MSH Accept Acknowledgement Type";
            public const string Application_Acknowledgement_Type = "MSH Application Acknowledgement Type";
            public const string Assigning_Authority = "Assigning Authority";
            public const string Date_Time_Of_Message = "MSH Date-Time of Message";
            public const string Encoding_Characters = "MSH Encoding Characters";
            public const string Entity_Identifier = "Entity Identifier";
            public const string Identifier_Type_Code = "Identifier Type Code";
            /// <summary>
            /// Message_Code, Trigger_Event and Message_Structure are bare keys. In HL7 v2.5 they
            /// are the three components of the message type field, whose own key is Message_Type.
            /// </summary>
            public const string Message_Code = "Message Code";
            public const string Message_Control_ID = "MSH Message Control ID";
            public const string Message_Profile_Identifier = "MSH Message Profile Identifier";
            public const string Message_Structure = "Message Structure";
            public const string Message_Type = "MSH Message Type";
            public const string Namespace_ID = "Namespace ID";
            public const string Organization_Identifier = "Organization Identifier";
            public const string Organization_Name = "Organization Name";
            public const string Processing_ID = "MSH Processing ID";
            public const string Receiving_Application = "MSH Receiving Application";
            public const string Receiving_Facility = "MSH Receiving Facility";
            public const string Receiving_Responsible_Organization = "MSH Receiving Responsible Organization";
            public const string Sending_Application = "MSH Sending Application";
            public const string Sending_Facility = "MSH Sending Facility";
            public const string Sending_Responsible_Organization = "MSH Sending Responsible Organization";
            public const string Trigger_Event = "Trigger Event";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
            public const string Version_ID = "MSH Version ID";
        }

        /// <summary>
        /// MSH_PHIN holds 17 keys, each named as in MSH. Ten are field keys with the "MSH_PHIN"
        /// prefix, and seven are the same component strings that MSH uses. It has
        /// Sending_Application but no Receiving_Application.
        /// </summary>
        public static class MSH_PHIN
        {
            public const string Date_Time_Of_Message = "MSH_PHIN Date-Time of Message";
            public const string Encoding_Characters = "MSH_PHIN Encoding Characters";
            public const string Entity_Identifier = "Entity Identifier";
            public const string Message_Code = "Message Code";
            public const string Message_Control_ID = "MSH_PHIN Message Control ID";
            public const string Message_Profile_Identifier = "MSH_PHIN Message Profile Identifier";
            public const string Message_Structure = "Message Structure";
            public const string Message_Type = "MSH_PHIN Message Type";
            public const string Namespace_ID = "Namespace ID";
            public const string Processing_ID = "MSH_PHIN Processing ID";
            public const string Receiving_Facility = "MSH_PHIN Receiving Facility";
            public const string Sending_Application = "MSH_PHIN Sending Application";
            public const string Sending_Facility = "MSH_PHIN Sending Facility";
            public const string Trigger_Event = "Trigger Event";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
            public const string Version_ID = "MSH_PHIN Version ID";
        }

        /// <summary>
        /// NK1 holds five field keys (Address, Name, Phone_Number, Relationship and Set_ID, each
        /// valued "NK1 ..."). The other twenty are bare keys for the parts of a name, address,
        /// phone number and coded relationship.
        /// </summary>
        public static class NK1
        {
            /// <summary>
            /// Address is the field key, while Address_Type and Street_Address below are
            /// components; in the value, only the "NK1" prefix tells the two kinds apart.
            /// </summary>
            public const string Address = "NK1 Address";
            public const string Address_Type = "Address Type";
            public const string Area_Code = "Area Code";
            public const string City = "City";
            public const string Country = "Country";
            public const string Email_Address = "Email Address";
            public const string First = "First";
            public const string Identifier = "Identifier";
            public const string Last = "Last";
            public const string Local_Number = "Local Number";
            public const string Middle = "Middle";
            public const string Name = "NK1 Name";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Name_Type_Code = "Name Type Code";
            public const string Other_Designation = "Other Designation";
            public const string Phone_Number = "NK1 Phone Number";
            public const string Relationship = "NK1 Relationship";
            public const string Set_ID = "NK1 Set ID";
            /// <summary>
            /// NK1 uses "State or Province" and "Zip or Postal Code", whereas PID uses "State" and
            /// "Zip", so the same address part has a different key in each class.
            /// </summary>
            public const string State_or_Province = "State or Province";
            public const string Street_Address = "Street Address";
            public const string Surname = "Surname";
            public const string Telecommunication_Equipment_Type = "Telecommunication Equipment Type";
            public const string Telecommunication_Use_Code = "Telecommunication Use Code";
            public const string Text = "Text";
            public const string Zip_or_Postal_Code = "Zip or Postal Code";
        }

        /// <summary>
        /// OBX holds 22 keys: prefixed field keys plus bare components for coded values, alternate
        /// codes, numeric values and time. Observation_Method is the only member that OBX_PHIN
        /// lacks.
        /// </summary>
        public static class OBX
        {
            public const string Alternate_Identifier = "Alternate Identifier";
            public const string Alternate_Text = "Alternate Text";
            public const string Date_Time_of_the_Observation = "OBX Date-Time of the Observation";
            public const string Identifier = "Identifier";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Name_of_Alternate_Coding_System = "Name of Alternate Coding System";
            public const string Namespace_ID = "Namespace ID";
            public const string Numeric_Value = "Numeric Value";
            public const string Observation_Identifier = "OBX Observation Identifier";
            public const string Observation_Method = "OBX Observation Method";
            public const string Observation_Result_Status = "OBX Observation Result Status";
            public const string Observation_Sub_ID = "OBX Observation Sub-ID";
            public const string Observation_Value = "OBX Observation Value";
            public const string Original_Text = "Original Text";
            public const string Set_ID = "OBX Set ID";
            public const string Text = "Text";
            public const string Text_Data = "Text Data";
            public const string Time = "Time";
            /// <summary>
            /// Here Units is a field key valued "OBX Units", whereas QRD.Units is the bare "Units",
            /// so the two members share a name but hold different strings.
            /// </summary>
            public const string Units = "OBX Units";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
            public const string Value_Type = "OBX Value Type";
        }

        /// <summary>
        /// OBX_PHIN matches OBX member for member except Observation_Method. Its field values carry
        /// "OBX_PHIN" where OBX has "OBX", and its component values are identical to OBX's.
        /// </summary>
        public static class OBX_PHIN
        {
            public const string Alternate_Identifier = "Alternate Identifier";
            public const string Alternate_Text = "Alternate Text";
            public const string Date_Time_of_the_Observation = "OBX_PHIN Date-Time of the Observation";
            public const string Identifier = "Identifier";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Name_of_Alternate_Coding_System = "Name of Alternate Coding System";
            public const string Namespace_ID = "Namespace ID";
            public const string Numeric_Value = "Numeric Value";
            public const string Observation_Identifier = "OBX_PHIN Observation Identifier";
            public const string Observation_Result_Status = "OBX_PHIN Observation Result Status";
            public const string Observation_Sub_ID = "OBX_PHIN Observation Sub-ID";
            public const string Observation_Value = "OBX_PHIN Observation Value";
            public const string Original_Text = "Original Text";
            public const string Set_ID = "OBX_PHIN Set ID";
            public const string Text = "Text";
            public const string Text_Data = "Text Data";
            public const string Time = "Time";
            public const string Units = "OBX_PHIN Units";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
            public const string Value_Type = "OBX_PHIN Value Type";
        }

        /// <summary>
        /// ORC declares Family_Name and Surname, and also Identifier and ID_Number, as separate
        /// bare keys with distinct values. Choosing the member therefore chooses which component
        /// key is used.
        /// </summary>
        public static class ORC
        {
            public const string Assigning_Authority = "Assigning Authority";
            public const string Entered_By = "ORC Entered By";
            public const string Entering_Organization = "ORC Entering Organization";
            public const string Entity_Identifier = "Entity Identifier";
            public const string Family_Name = "Family Name";
            public const string Filler_Order_Number = "ORC Filler Order Number";
            public const string Given_Name = "Given Name";
            public const string ID_Number = "ID Number";
            public const string Identifier = "Identifier";
            public const string Identifier_Type_Code = "Identifier Type Code";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Name_Type_Code = "Name Type Code";
            public const string Namespace_ID = "Namespace ID";
            /// <summary>
            /// Order_Control and the other field keys here use the "ORC" prefix.
            /// TXA.Placer_Order_Number is "TXA Placer Order Number", so it is a different key from
            /// ORC.Placer_Order_Number.
            /// </summary>
            public const string Order_Control = "ORC Order Control";
            public const string Ordering_Provider = "ORC Ordering Provider";
            public const string Placer_Order_Number = "ORC Placer Order Number";
            /// <summary>
            /// This is the same string, spelling included, as
            /// RXA.Second_and_Further_Given_Names_or_Intitials.
            /// </summary>
            public const string Second_and_Further_Given_Names_or_Intitials = "Second and Further Given Names or Intitials";
            public const string Surname = "Surname";
            public const string Text = "Text";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
        }

        /// <summary>
        /// PD1 holds three prefixed field keys, each paired with its own Effective_Date field key,
        /// plus the three bare coded-value components.
        /// </summary>
        public static class PD1
        {
            public const string Identifier = "Identifier";
            public const string Immunization_Registry_Status = "PD1 Immunization Registry Status";
            public const string Immunization_Registry_Status_Effective_Date = "PD1 Immunization Registry Status Effective Date";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Protection_Indicator = "PD1 Protection Indicator";
            public const string Protection_Indicator_Effective_Date = "PD1 Protection Indicator Effective Date";
            public const string Publicity_Code = "PD1 Publicity Code";
            public const string Publicity_Code_Effective_Date = "PD1 Publicity Code Effective Date";
            public const string Text = "Text";
        }

        /// <summary>
        /// PID is the largest set, with 44 keys: 14 prefixed "PID" and 30 bare components covering
        /// name, address, phone, identifier and coded-value parts. Its counterpart of Set_ID is
        /// named Seg_ID and valued "PID Seg ID".
        /// </summary>
        public static class PID
        {
            /// <summary>
            /// The member name and value differ here: the value is "Local Number", the same string
            /// as NK1.Local_Number.
            /// </summary>
            public const string Local_Pone_Number = "Local Number";
            public const string Address_Line_1 = "Address Line 1";
            public const string Address_Line_2 = "Address Line 2";
            public const string Area_Code = "Area Code";
            public const string Assigning_Authority = "Assigning Authority";
            public const string Birth_Order = "PID Birth Order";
            public const string City = "City";
            public const string Country = "Country";
            public const string County_Parish_Code = "County-Parish Code";
            public const string Date_of_Birth = "PID Date of Birth";
            public const string Email_Address = "Email Address";
            public const string Ethnic_Group = "PID Ethnic Group";
            public const string First = "First";
            public const string Home_Phone_Number = "PID Home Phone Number";
            public const string Identifier = "Identifier";
            public const string Identifier_Type_Code = "Identifier Type Code";
            public const string Internal_Patient_ID = "PID Internal Patient ID";
            public const string Last = "Last";
            public const string Middle = "Middle";
            public const string Mothers_Maiden_Name = "PID Mother's Maiden Name";
            public const string Multiple_Birth_Indicator = "PID Multiple Birth Indicator";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Name_Type_Code = "Name Type Code";
            public const string Namespace_ID = "Namespace ID";
            public const string Numeric = "Numeric";
            public const string Patient_Address = "PID Patient Address";
            public const string Patient_Death_Date_and_Time = "PID Patient Death Date and Time";
            public const string Patient_Death_Indicator = "PID Patient Death Indicator";
            /// <summary>
            /// Patient_ID carries no "PID" prefix and holds the same string in PID and PID_PHIN.
            /// </summary>
            public const string Patient_ID = "Patient ID";
            public const string Patient_Name = "PID Patient Name";
            public const string Prefix = "Prefix";
            public const string Race = "PID Race";
            public const string Seg_ID = "PID Seg ID";
            public const string Sex = "PID Sex";
            public const string State = "State";
            public const string Suffix = "Suffix";
            public const string Surname = "Surname";
            public const string Telecommunication_Equipment_Type = "Telecommunication Equipment Type";
            public const string Telecommunication_Use_Code = "Telecommunication Use Code";
            public const string Text = "Text";
            public const string Type = "Type";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
            public const string Zip = "Zip";
        }

        /// <summary>
        /// PID_PHIN holds 32 keys. Compared with PID, it has no phone, email or telecommunication
        /// keys, no Birth_Order, Multiple_Birth_Indicator, Country or Numeric, and no Namespace_ID
        /// or Universal_ID pair, but it adds Entity_Identifier.
        /// </summary>
        public static class PID_PHIN
        {
            public const string Address_Line_1 = "Address Line 1";
            public const string Address_Line_2 = "Address Line 2";
            public const string Assigning_Authority = "Assigning Authority";
            public const string City = "City";
            public const string County_Parish_Code = "County-Parish Code";
            public const string Date_of_Birth = "PID_PHIN Date of Birth";
            public const string Entity_Identifier = "Entity Identifier";
            public const string Ethnic_Group = "PID_PHIN Ethnic Group";
            public const string First = "First";
            public const string Identifier = "Identifier";
            public const string Identifier_Type_Code = "Identifier Type Code";
            public const string Internal_Patient_ID = "PID_PHIN Internal Patient ID";
            public const string Last = "Last";
            public const string Middle = "Middle";
            public const string Mothers_Maiden_Name = "PID_PHIN Mother's Maiden Name";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Name_Type_Code = "Name Type Code";
            public const string Patient_Address = "PID_PHIN Patient Address";
            public const string Patient_Death_Date_and_Time = "PID_PHIN Patient Death Date and Time";
            public const string Patient_Death_Indicator = "PID_PHIN Patient Death Indicator";
            public const string Patient_ID = "Patient ID";
            public const string Patient_Name = "PID_PHIN Patient Name";
            public const string Prefix = "Prefix";
            public const string Race = "PID_PHIN Race";
            public const string Seg_ID = "PID_PHIN Seg ID";
            public const string Sex = "PID_PHIN Sex";
            public const string State = "State";
            public const string Suffix = "Suffix";
            public const string Surname = "Surname";
            public const string Text = "Text";
            public const string Type = "Type";
            public const string Zip = "Zip";
        }

        /// <summary>
        /// PV1 and PV2 have only a PHIN class. Five of PV1_PHIN's seven keys are prefixed, and
        /// ID_Number and Identifier_Type_Code are the bare components that ORC and RXA also
        /// declare.
        /// </summary>
        public static class PV1_PHIN
        {
            public const string Admit_Date_Time = "PV1_PHIN Admit Date-Time";
            public const string Discharge_Disposition = "PV1_PHIN Discharge Disposition";
            public const string ID_Number = "ID Number";
            public const string Identifier_Type_Code = "Identifier Type Code";
            public const string Patient_Class = "PV1_PHIN Patient Class";
            public const string Set_ID = "PV1_PHIN Set ID";
            public const string Visit_Number = "PV1_PHIN Visit Number";
        }

        /// <summary>
        /// PV2_PHIN holds one field key, Admit_Reason, plus the three coded-value components that
        /// DG1_PHIN and RXR also use.
        /// </summary>
        public static class PV2_PHIN
        {
            public const string Admit_Reason = "PV2_PHIN Admit Reason";
            public const string Identifier = "Identifier";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Text = "Text";
        }

        /// <summary>
        /// QRD holds nine field keys prefixed "QRD" and nine bare ones. Units and Time are bare
        /// here, unlike OBX.Units.
        /// </summary>
        public static class QRD
        {
            public const string Alternate_Identifier = "Alternate Identifier";
            public const string Family_Name = "Family Name";
            public const string Given_Name = "Given Name";
            public const string Identifier = "Identifier";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Quantity_Limited_Request = "QRD Quantity Limited Request";
            /// <summary>
            /// QRD and QRF spell the value "Date-Time", while the member names drop the hyphen; the
            /// key is the value.
            /// </summary>
            public const string Query_DateTime = "QRD Query Date-Time";
            public const string Query_Format_Code = "QRD Query Format Code";
            public const string Query_ID = "QRD Query ID";
            public const string Query_Priority = "QRD Query Priority";
            public const string Query_Results_Level = "QRD Query Results Level";
            public const string Surname = "Surname";
            public const string Text = "Text";
            public const string Time = "Time";
            public const string Units = "Units";
            public const string What_Department_Data_Code = "QRD What Department Data Code";
            public const string What_Subject_Filter = "QRD What Subject Filter";
            public const string Who_Subject_Filter = "QRD Who Subject Filter";
        }

        /// <summary>
        /// QRF holds four "QRF" field keys plus the bare Time, the same string as the Time members
        /// of OBX, OBX_PHIN, QRD, RXA and TXA.
        /// </summary>
        public static class QRF
        {
            public const string Other_QRY_Subject_Filter = "QRF Other QRY Subject Filter";
            public const string Time = "Time";
            public const string When_Data_End_DateTime = "QRF When Data End Date-Time";
            public const string When_Data_Start_DateTime = "QRF When Data Start Date-Time";
            public const string Where_Subject_Filter = "QRF Where Subject Filter";
        }

        /// <summary>
        /// RXA holds 32 keys, half of them prefixed "RXA". The bare half covers a provider's name
        /// and identifier parts, coded values, a facility and time, and repeats the strings that
        /// ORC uses for the same parts.
        /// </summary>
        public static class RXA
        {
            public const string Action_Code = "RXA Action Code";
            public const string Administered_Amount = "RXA Administered Amount";
            public const string Administered_Code = "RXA Administered Code";
            public const string Administered_Notes = "RXA Administered Notes";
            public const string Administered_Units = "RXA Administered Units";
            public const string Administered_at_Location = "RXA Administered-at Location";
            public const string Administering_Provider = "RXA Administering Provider";
            public const string Administration_Sub_ID_Counter = "RXA Administration Sub-ID Counter";
            public const string Assigning_Authority = "Assigning Authority";
            public const string Completion_Status = "RXA Completion Status";
            /// <summary>
            /// Unlike the QRD and QRF keys, these two values write "DateTime" with no hyphen, so
            /// they must be used exactly as declared.
            /// </summary>
            public const string DateTime_End_of_Administration = "RXA DateTime End of Administration";
            public const string DateTime_Start_of_Administration = "RXA DateTime Start of Administration";
            public const string Facility = "Facility";
            public const string Family_Name = "Family Name";
            public const string Give_Sub_ID_Counter = "RXA Give Sub-ID Counter";
            public const string Given_Name = "Given Name";
            public const string ID_Number = "ID Number";
            public const string Identifier = "Identifier";
            public const string Identifier_Type_Code = "Identifier Type Code";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Name_Type_Code = "Name Type Code";
            public const string Namespace_ID = "Namespace ID";
            public const string Second_and_Further_Given_Names_or_Intitials = "Second and Further Given Names or Intitials";
            public const string Substance_Expiration_Date = "RXA Substance Expiration Date";
            public const string Substance_Lot_Number = "RXA Substance Lot Number";
            public const string Substance_Manufacturer_Name = "RXA Substance Manufacturer Name";
            public const string Substance_Refusal_Reason = "RXA Substance Refusal Reason";
            public const string Surname = "Surname";
            public const string Text = "Text";
            public const string Time = "Time";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
        }

        /// <summary>
        /// RXR holds two field keys, Route and Administration_Site, plus the three bare coded-value
        /// components.
        /// </summary>
        public static class RXR
        {
            public const string Administration_Site = "RXR Administration Site";
            public const string Identifier = "Identifier";
            public const string NameOfCodingSystem = "Name of Coding System";
            public const string Route = "RXR Route";
            public const string Text = "Text";
        }

        /// <summary>
        /// TXA holds eight field keys prefixed "TXA" and five bare ones: Entity_Identifier,
        /// Namespace_ID, Time and the Universal_ID pair.
        /// </summary>
        public static class TXA
        {
            public const string Document_Completion_Status = "TXA Document Completion Status";
            public const string Document_Confidentiality_Status = "TXA Document Confidentiality Status";
            public const string Document_Content_Presentation = "TXA Document Content Presentation";
            public const string Document_Type = "TXA Document Type";
            public const string Entity_Identifier = "Entity Identifier";
            public const string Namespace_ID = "Namespace ID";
            public const string Origination_Date_Time = "TXA Origination Date-Time";
            public const string Placer_Order_Number = "TXA Placer Order Number";
            public const string Set_ID = "TXA Set ID";
            public const string Time = "Time";
            public const string Unique_Document_Number = "TXA Unique Document Number";
            public const string Universal_ID = "Universal ID";
            public const string Universal_ID_Type = "Universal ID Type";
        }
    }
}
