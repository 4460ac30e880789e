/*
 * Builds, when SetupFieldDictionary runs, a lookup catalogue of HL7 v2 segment fields. Each field
 * is keyed by a readable name such as "PID Patient Name" and mapped to a FieldType holding a
 * segment tag, a position, a count, a one-letter code and, for composite fields, a nested
 * dictionary of components. Small component dictionaries are created first and published through
 * public static fields, then attached by reference to entries of the flat fieldDict, so one
 * instance can back many fields. Until the method is called the static fields are null; calling it
 * again builds fresh instances for every field it assigns.
 */
using System.Collections.Generic;

namespace HL7_Messages
{
    /// <summary>
    /// Static holder for the field tables. It has no constructor logic, so nothing is populated
    /// until a caller invokes SetupFieldDictionary; any read of these fields before that call sees
    /// null, and a NullReferenceException follows on the first lookup.
    /// </summary>
    public static class FieldDictionary
    {
        /// <summary>
        /// Holds six component dictionaries in a fixed order (HD, TS, TX, NM, CWE, XAD, at indexes
        /// 0 to 5). A List carries no keys, so the index is the only thing that tells one data-type
        /// layout from another. Inserting or reordering entries in SetupFieldDictionary shifts
        /// every later index for any reader that picks a layout by position.
        /// </summary>
        public static List<Dictionary<string, FieldType>> obxObservationValueDictList;

        /// <summary>
        /// Component layout with three entries, all coded 'o'. It is attached by reference to the
        /// XCN "Assigning Authority" component and to the "Facility" component of
        /// locationWithAddressVariation2, so changing it changes both.
        /// </summary>
        public static Dictionary<string, FieldType> hierarchicalDesignator;
        public static Dictionary<string, FieldType> numericFieldDict;

        /// <summary>
        /// Sixteen-entry location layout used by "RXA Administered-at Location", whose count
        /// argument of 16 matches the number of entries built for it.
        /// </summary>
        public static Dictionary<string, FieldType> locationWithAddressVariation2;
        public static Dictionary<string, FieldType> timeStampFieldDict;

        /// <summary>
        /// Twenty-three-entry layout shared by "ORC Entered By", "ORC Ordering Provider" and "RXA
        /// Administering Provider"; each of those passes 23 as its count, equal to the entries
        /// added to this dictionary.
        /// </summary>
        public static Dictionary<string, FieldType> extendedCompositeIDNumberAndNameFieldDict;

        public static Dictionary<string, FieldType> extendedTelecommunicationNumber;
        public static Dictionary<string, FieldType> familyNameFieldDict;

        public static Dictionary<string, FieldType> nameExtFieldDict;
        public static Dictionary<string, FieldType> addressExtFieldDict;
        public static Dictionary<string, FieldType> streetAddressFieldDict;

        public static Dictionary<string, FieldType> obxValueDataTypeHdFieldDict;
        public static Dictionary<string, FieldType> obxValueDataTypeTsFieldDict;
        public static Dictionary<string, FieldType> obxValueDataTypeTxFieldDict;
        public static Dictionary<string, FieldType> obxValueDataTypeNmFieldDict;
        public static Dictionary<string, FieldType> obxValueDataTypeCweFieldDict;
        public static Dictionary<string, FieldType> obxValueDataTypeXadFieldDict;

        public static Dictionary<string, FieldType> entityIdentifierFieldDict;
        public static Dictionary<string, FieldType> visitFieldDict;    //pv1
        public static Dictionary<string, FieldType> codedEntryFieldDict;

        public static Dictionary<string, FieldType> messageTypeFieldDict;   //msh
        public static Dictionary<string, FieldType> identifierField;   //msh, evn
        /// <summary>
        /// No statement in SetupFieldDictionary assigns this field, so it stays null after setup,
        /// unlike internalPatientIdFieldDict, which is the table the PID.3 entries actually
        /// reference.
        /// </summary>
        public static Dictionary<string, FieldType> patientIdFieldDict;     //pid
        public static Dictionary<string, FieldType> internalPatientIdFieldDict;     //pid
        public static Dictionary<string, FieldType> physicianFieldDict;     //pid
        public static Dictionary<string, FieldType> patientLocationField;   //pv1
        public static Dictionary<string, FieldType> dischargeToLocationField;   //pv1
        public static Dictionary<string, FieldType> transferReasonField;        //pv1

        public static Dictionary<string, FieldType> allergyCodeField;   //al1

        public static Dictionary<string, FieldType> procedureIdentiferField;     //pr1

        public static Dictionary<string, FieldType> assigningAuthorityField;    //gt1
        public static Dictionary<string, FieldType> nameField;  //gt1
        public static Dictionary<string, FieldType> aliasNameField; //gt1
        public static Dictionary<string, FieldType> addressField;   //gt1
        public static Dictionary<string, FieldType> patientAddressField;   //pid
        public static Dictionary<string, FieldType> organizationField;  //gt1
        public static Dictionary<string, FieldType> jobCodeField;   //gt1
        public static Dictionary<string, FieldType> financialClassField;    //gt1

        public static Dictionary<string, FieldType> insuranceCompanyIdField;    //in1
        public static Dictionary<string, FieldType> insuranceCompanyAddressField;   //in1
        public static Dictionary<string, FieldType> authorizationInfoField; //in1

        public static Dictionary<string, FieldType> employerIdAndNameField; //in2

        public static Dictionary<string, FieldType> typeAmountField; //in2

        /// <summary>
        /// The flat top-level table. Keys carry the segment name as a prefix ("MSH ...", "PID_PHIN
        /// ...", "GT1 ..."), which keeps them unique across segments that reuse the same field
        /// titles; Dictionary.Add throws ArgumentException on a repeated key, so a new entry must
        /// not duplicate an existing name exactly, including case and spacing.
        /// </summary>
        public static Dictionary<string, FieldType> fieldDict;

        /// <summary>
        /// Fills every table in one pass, in dependency order. Leaf component dictionaries come
        /// first, then composites that embed them, then the OBX data-type list, and fieldDict last.
        /// A table must already be assigned before it is passed to a FieldType constructor. Moving
        /// a block below its first use would hand null to that constructor on the first call, and
        /// the previous call's stale instance on later calls. The method returns nothing; results
        /// are read through the static fields.
        /// </summary>
        public static void SetupFieldDictionary()
        {

            //----------------------------------------------------------Relational Field (DTs)--------------------------------------------------
            entityIdentifierFieldDict = new Dictionary<string, FieldType>();
            // Pattern used throughout: the FieldType arguments are a segment tag (null for
            // reusable component tables), a position running 1, 2, 3 in Add order, a count, a
            // one-letter code, and optionally a nested table. The position argument carries the
            // sequence explicitly, so code should not rely on Dictionary enumeration order, which
            // .NET does not document as insertion order.
            entityIdentifierFieldDict.Add("Entity Identifier", new FieldType(null, 1, 1, 'r'));
            entityIdentifierFieldDict.Add("Namespace ID", new FieldType(null, 2, 1, 'r'));
            entityIdentifierFieldDict.Add("Universal ID", new FieldType(null, 3, 1, 'r'));
            entityIdentifierFieldDict.Add("Universal ID Type", new FieldType(null, 4, 1, 'r'));

            // Same three component names as identifierField and obxValueDataTypeHdFieldDict
            // further down, but a separate instance with every entry coded 'o'. The other two code
            // positions 2 and 3 as 'r'. Editing one of these tables does not affect the others.
            hierarchicalDesignator = new Dictionary<string, FieldType>();
            hierarchicalDesignator.Add("Namespace ID", new FieldType(null, 1, 1, 'o'));
            hierarchicalDesignator.Add("Universal ID", new FieldType(null, 2, 1, 'o'));
            hierarchicalDesignator.Add("Universal ID Type", new FieldType(null, 3, 1, 'o'));


            // Single-entry table attached to "PID Multiple Birth Indicator" and "PID Birth Order"
            // and their PID_PHIN twins. Those entries pass a count of 1, matching its one entry.
            numericFieldDict = new Dictionary<string, FieldType>();
            numericFieldDict.Add("Numeric", new FieldType(null, 1, 1, 'r'));

            // Five-entry family-name layout. It is embedded by reference in both the XCN "Family
            // Name" component and the XPN "Last" component, each with a count of 5, so adding or
            // removing an entry here changes the size both parents describe without updating those
            // counts.
            familyNameFieldDict = new Dictionary<string, FieldType>();
            familyNameFieldDict.Add("Surname", new FieldType(null, 1, 1, 'o'));
            familyNameFieldDict.Add("Own Surname Prefix", new FieldType(null, 2, 1, 'o'));
            familyNameFieldDict.Add("Own Surname", new FieldType(null, 3, 1, 'o'));
            familyNameFieldDict.Add("Surname Prefix From Partner", new FieldType(null, 4, 1, 'o'));
            familyNameFieldDict.Add("Surname From Partner", new FieldType(null, 5, 1, 'o'));

            // Two-entry timestamp layout reused by "RXA DateTime Start of Administration", "RXA
            // DateTime End of Administration" and "RXA Substance Expiration Date", each with a
            // count of 2 that matches its entries.
            timeStampFieldDict = new Dictionary<string, FieldType>();
            timeStampFieldDict.Add("Time", new FieldType(null, 1, 1, 'o'));
            timeStampFieldDict.Add("Degree of Precision", new FieldType(null, 2, 1, 'o'));

            //-------------------------------------Extended Composite ID Number and Name Repeating Field (XCN) --------------------------------
            extendedCompositeIDNumberAndNameFieldDict = new Dictionary<string, FieldType>();
            // Positions 1 to 23 are assigned consecutively; the entry count here (23) is the
            // number passed as the count wherever this table is attached in fieldDict.
            extendedCompositeIDNumberAndNameFieldDict.Add("ID Number", new FieldType(null, 1, 1, 'o'));
            // Nested table inside a component table: the count of 5 equals the entries of
            // familyNameFieldDict, which must already be built at this point, as it is above.
            extendedCompositeIDNumberAndNameFieldDict.Add("Family Name", new FieldType(null, 2, 5, 'o', familyNameFieldDict));
            extendedCompositeIDNumberAndNameFieldDict.Add("Given Name", new FieldType(null, 3, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Second and Further Given Names or Intitials", new FieldType(null, 4, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Suffix", new FieldType(null, 5, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Prefix", new FieldType(null, 6, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Degree", new FieldType(null, 7, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Source Table", new FieldType(null, 8, 1, 'o'));
            // Count 3 matches the three entries of hierarchicalDesignator; this is the second
            // nesting level, since the XCN table is itself attached to ORC and RXA fields.
            extendedCompositeIDNumberAndNameFieldDict.Add("Assigning Authority", new FieldType(null, 9, 3, 'o', hierarchicalDesignator));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Type Code", new FieldType(null, 10, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Identifier Check Digit", new FieldType(null, 11, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Check Digit Scheme", new FieldType(null, 12, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Identifier Type Code", new FieldType(null, 13, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Assigning Facility", new FieldType(null, 14, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Representation Code", new FieldType(null, 15, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Context", new FieldType(null, 16, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Validity Range", new FieldType(null, 17, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Assembly Order", new FieldType(null, 18, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Effective Date", new FieldType(null, 19, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Expiration Date", new FieldType(null, 20, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Professional Suffix", new FieldType(null, 21, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Assigning Jurisdiction", new FieldType(null, 22, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Assigning Agency or Department", new FieldType(null, 23, 1, 'o'));

            // Twelve-entry telecom layout shared by the PID and PID_PHIN home and business phone
            // entries and by "NK1 Phone Number", all passing 12 as count.
            extendedTelecommunicationNumber = new Dictionary<string, FieldType>();
            extendedTelecommunicationNumber.Add("Telephone Number", new FieldType(null, 1, 1, 'o'));
            extendedTelecommunicationNumber.Add("Telecommunication Use Code", new FieldType(null, 2, 1, 'o'));
            extendedTelecommunicationNumber.Add("Telecommunication Equipment Type", new FieldType(null, 3, 1, 'o'));
            extendedTelecommunicationNumber.Add("Email Address", new FieldType(null, 4, 1, 'o'));
            extendedTelecommunicationNumber.Add("Country Code", new FieldType(null, 5, 1, 'o'));
            extendedTelecommunicationNumber.Add("Area Code", new FieldType(null, 6, 1, 'o'));
            extendedTelecommunicationNumber.Add("Local Number", new FieldType(null, 7, 1, 'o'));
            extendedTelecommunicationNumber.Add("Extension", new FieldType(null, 8, 1, 'o'));
            extendedTelecommunicationNumber.Add("Any Text", new FieldType(null, 9, 1, 'o'));
            extendedTelecommunicationNumber.Add("Extension Prefix", new FieldType(null, 10, 1, 'o'));
            extendedTelecommunicationNumber.Add("Speed Dial Code", new FieldType(null, 11, 1, 'o'));
            extendedTelecommunicationNumber.Add("Unformatted Telephone number", new FieldType(null, 12, 1, 'o'));

            //------------------------------------------------- Name Extended Field (XPN) -------------------------------------------
            nameExtFieldDict = new Dictionary<string, FieldType>();
            // Unlike nameField (the GT1 name table), whose "Last" component is a plain entry, this
            // table nests familyNameFieldDict under "Last" with a count of 5. So the PID, PID_PHIN
            // and NK1 name fields that attach this table get the deeper layout.
            nameExtFieldDict.Add("Last", new FieldType(null, 1, 5, 'o', familyNameFieldDict));
            nameExtFieldDict.Add("First", new FieldType(null, 2, 1, 'o'));
            nameExtFieldDict.Add("Middle", new FieldType(null, 3, 1, 'o'));
            nameExtFieldDict.Add("Prefix", new FieldType(null, 4, 1, 'o'));
            nameExtFieldDict.Add("Suffix", new FieldType(null, 5, 1, 'o'));
            nameExtFieldDict.Add("Degree", new FieldType(null, 6, 1, 'o'));
            // Position 7 is the only entry in this table coded 'r'; every other component is 'o'.
            nameExtFieldDict.Add("Name Type Code", new FieldType(null, 7, 1, 'r'));
            nameExtFieldDict.Add("Name Representation Code", new FieldType(null, 8, 1, 'o'));
            nameExtFieldDict.Add("Name Context", new FieldType(null, 9, 1, 'o'));
            nameExtFieldDict.Add("Name Validity Range", new FieldType(null, 10, 1, 'o'));
            nameExtFieldDict.Add("Name Assembly Order", new FieldType(null, 11, 1, 'o'));
            nameExtFieldDict.Add("Effective Date", new FieldType(null, 12, 1, 'o'));
            nameExtFieldDict.Add("Expiration Date", new FieldType(null, 13, 1, 'o'));
            nameExtFieldDict.Add("Professional Suffix", new FieldType(null, 14, 1, 'o'));

            //-------------------------------------------------------------- Street Address Agregation
            streetAddressFieldDict = new Dictionary<string, FieldType>();
            // One-entry table built before addressExtFieldDict because the next block passes it
            // into that table's first component.
            streetAddressFieldDict.Add("Street or Mailing Address", new FieldType(null, 1, 1, 'o'));

            //--------------------------------------------------------- Address Extended Field (XAD) -------------------------------------------
            addressExtFieldDict = new Dictionary<string, FieldType>();
            // The nested street table gives position 1 a count of 1, equal to
            // streetAddressFieldDict's single entry. The otherwise identical
            // obxValueDataTypeXadFieldDict below has no nested table on its first component.
            addressExtFieldDict.Add("Street Address", new FieldType(null, 1, 1, 'o', streetAddressFieldDict));
            addressExtFieldDict.Add("Other Designation", new FieldType(null, 2, 1, 'o'));
            addressExtFieldDict.Add("City", new FieldType(null, 3, 1, 'o'));
            addressExtFieldDict.Add("State or Province", new FieldType(null, 4, 1, 'o'));
            addressExtFieldDict.Add("Zip or Postal Code", new FieldType(null, 5, 1, 'o'));
            addressExtFieldDict.Add("Country", new FieldType(null, 6, 1, 'o'));
            addressExtFieldDict.Add("Address Type", new FieldType(null, 7, 1, 'o'));
            addressExtFieldDict.Add("Other Geographic Designation", new FieldType(null, 8, 1, 'o'));
            addressExtFieldDict.Add("County-Parish Code", new FieldType(null, 9, 1, 'o'));
            addressExtFieldDict.Add("Cencus Tract", new FieldType(null, 10, 1, 'o'));
            addressExtFieldDict.Add("Address Representation Code", new FieldType(null, 11, 1, 'o'));
            addressExtFieldDict.Add("Address Validity Range", new FieldType(null, 12, 1, 'o'));
            addressExtFieldDict.Add("Effective Date", new FieldType(null, 13, 1, 'o'));
            addressExtFieldDict.Add("Expiration Date", new FieldType(null, 14, 1, 'o'));

            //---------------------------------------------Individual Data Types within OBX (OBX.5) -------------------------------------
            //HD
            obxValueDataTypeHdFieldDict = new Dictionary<string, FieldType>();
            // OBX HD layout, index 0 of obxObservationValueDictList. The entries match
            // identifierField in names, positions and codes but are a separate instance.
            obxValueDataTypeHdFieldDict.Add("Namespace ID", new FieldType(null, 1, 1, 'o'));
            obxValueDataTypeHdFieldDict.Add("Universal ID", new FieldType(null, 2, 1, 'r'));
            obxValueDataTypeHdFieldDict.Add("Universal ID Type", new FieldType(null, 3, 1, 'r'));

            //TS
            obxValueDataTypeTsFieldDict = new Dictionary<string, FieldType>();
            // OBX TS layout, index 1 of the list; the same two entries as timeStampFieldDict, held
            // as a separate dictionary.
            obxValueDataTypeTsFieldDict.Add("Time", new FieldType(null, 1, 1, 'o'));
            obxValueDataTypeTsFieldDict.Add("Degree of Precision", new FieldType(null, 2, 1, 'o'));

            //TX
            obxValueDataTypeTxFieldDict = new Dictionary<string, FieldType>();
            // OBX TX layout, index 2 of the list, with a single text component.
            obxValueDataTypeTxFieldDict.Add("Text Data", new FieldType(null, 1, 1, 'o'));

            //NM
            obxValueDataTypeNmFieldDict = new Dictionary<string, FieldType>();
            // OBX NM layout, index 3 of the list, with a single numeric component.
            obxValueDataTypeNmFieldDict.Add("Numeric Value", new FieldType(null, 1, 1, 'o'));

            //CWE
            obxValueDataTypeCweFieldDict = new Dictionary<string, FieldType>();
            // OBX CWE layout, index 4 of the list: nine components. The first six have the same
            // names and positions as codedEntryFieldDict, followed by the version and
            // original-text components at 7 to 9.
            obxValueDataTypeCweFieldDict.Add("Identifier", new FieldType(null, 1, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Text", new FieldType(null, 2, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Name of Coding System", new FieldType(null, 3, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Alternate Identifier", new FieldType(null, 4, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Alternate Text", new FieldType(null, 5, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Name of Alternate Coding System", new FieldType(null, 6, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Coding System Version ID", new FieldType(null, 7, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Alternate Coding System Version ID", new FieldType(null, 8, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Original Text", new FieldType(null, 9, 1, 'o'));

            //XAD
            obxValueDataTypeXadFieldDict = new Dictionary<string, FieldType>();
            // OBX XAD layout, index 5 of the list: fourteen components in the same order as
            // addressExtFieldDict, but with no nested street table on position 1.
            obxValueDataTypeXadFieldDict.Add("Street Address", new FieldType(null, 1, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Other Designation", new FieldType(null, 2, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("City", new FieldType(null, 3, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("State or Province", new FieldType(null, 4, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Zip or Postal Code", new FieldType(null, 5, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Country", new FieldType(null, 6, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Address Type", new FieldType(null, 7, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Other Geographic Designation", new FieldType(null, 8, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("County-Parish Code", new FieldType(null, 9, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Cencus Tract", new FieldType(null, 10, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Address Representation Code", new FieldType(null, 11, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Address Validity Range", new FieldType(null, 12, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Effective Date", new FieldType(null, 13, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Expiration Date", new FieldType(null, 14, 1, 'o'));

            // Built after all six OBX tables exist, because List.Add stores the current reference.
            // The insertion order here fixes the indexes 0 to 5 (HD, TS, TX, NM, CWE, XAD). The
            // entry sizes by index are 3, 2, 1, 1, 9 and 14.
            obxObservationValueDictList = new List<Dictionary<string, FieldType>>();
            obxObservationValueDictList.Add(obxValueDataTypeHdFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeTsFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeTxFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeNmFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeCweFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeXadFieldDict);

            visitFieldDict = new Dictionary<string, FieldType>();
            // Ten-entry table attached to "PV1_PHIN Visit Number" with a count of 10. Positions 1
            // and 5 are coded 'r'; the rest are 'o'.
            visitFieldDict.Add("ID Number", new FieldType(null, 1, 1, 'r'));
            visitFieldDict.Add("Check Digit", new FieldType(null, 2, 1, 'o'));
            visitFieldDict.Add("Check Digit Scheme", new FieldType(null, 3, 1, 'o'));
            // Position 4 is stored as a flat entry; no hierarchicalDesignator table is nested
            // here, unlike the XCN "Assigning Authority" component.
            visitFieldDict.Add("Assigning Authority", new FieldType(null, 4, 1, 'o'));//higherarchic designator
            visitFieldDict.Add("Identifier Type Code", new FieldType(null, 5, 1, 'r'));
            visitFieldDict.Add("Assigning Facility", new FieldType(null, 6, 1, 'o'));
            visitFieldDict.Add("Effective Date", new FieldType(null, 7, 1, 'o'));
            visitFieldDict.Add("Expiration Date", new FieldType(null, 8, 1, 'o'));
            visitFieldDict.Add("Assigning Jurisdiction", new FieldType(null, 9, 1, 'o'));
            // Keys must differ within one dictionary, so position 10 uses a name distinct from
            // position 6; giving both the same key would make Add throw ArgumentException during
            // setup.
            visitFieldDict.Add("Assigning Facility2", new FieldType(null, 10, 1, 'o'));

            codedEntryFieldDict = new Dictionary<string, FieldType>();
            // Six-entry coded-element layout. It is the most widely shared table, attached to PID
            // and PID_PHIN race and ethnic group, PD1 publicity code, PV2_PHIN admit reason, OBX
            // and OBX_PHIN identifier, units and method, DG1_PHIN and PR1_PHIN codes, NK1
            // relationship, and several RXA and RXR fields, each with a count of 6. A change here
            // alters all of them at once.
            codedEntryFieldDict.Add("Identifier", new FieldType(null, 1, 1, 'o'));
            codedEntryFieldDict.Add("Text", new FieldType(null, 2, 1, 'o'));
            codedEntryFieldDict.Add("Name of Coding System", new FieldType(null, 3, 1, 'o'));
            codedEntryFieldDict.Add("Alternate Identifier", new FieldType(null, 4, 1, 'o'));
            codedEntryFieldDict.Add("Alternate Text", new FieldType(null, 5, 1, 'o'));
            codedEntryFieldDict.Add("Name of Alternate Coding System", new FieldType(null, 6, 1, 'o'));



            //--------------------------------------EventType----------------------------------------------
            messageTypeFieldDict = new Dictionary<string, FieldType>();
            // Three components, all 'r', attached to "MSH Message Type" and "MSH_PHIN Message
            // Type" with a count of 3.
            messageTypeFieldDict.Add("Message Code", new FieldType(null, 1, 1, 'r'));
            messageTypeFieldDict.Add("Trigger Event", new FieldType(null, 2, 1, 'r'));
            messageTypeFieldDict.Add("Message Structure", new FieldType(null, 3, 1, 'r'));

            identifierField = new Dictionary<string, FieldType>();
            // Shared by the sending and receiving application and facility entries of MSH and
            // MSH_PHIN and by the EVN and EVN_PHIN event facility entries, each passing 3 as
            // count; only the first component is 'o'.
            identifierField.Add("Namespace ID", new FieldType(null, 1, 1, 'o'));
            identifierField.Add("Universal ID", new FieldType(null, 2, 1, 'r'));
            identifierField.Add("Universal ID Type", new FieldType(null, 3, 1, 'r'));

            internalPatientIdFieldDict = new Dictionary<string, FieldType>();//---PID.3
            // Unlike the other component tables, which pass null as the segment tag, every entry
            // here is tagged "pid". The table is attached to both "PID Internal Patient ID" and
            // "PID_PHIN Internal Patient ID", so the PID_PHIN parent reaches components that carry
            // the "pid" tag.
            internalPatientIdFieldDict.Add("Patient ID", new FieldType("pid", 1, 1, 'r'));
            internalPatientIdFieldDict.Add("Check Digit", new FieldType("pid", 2, 1, 'o'));
            internalPatientIdFieldDict.Add("Check Digit Scheme", new FieldType("pid", 3, 1, 'o'));
            // A third nesting level: entityIdentifierFieldDict (four entries, hence count 4) sits
            // inside this table, which itself sits inside the PID.3 entries of fieldDict.
            internalPatientIdFieldDict.Add("Assigning Authority", new FieldType("pid", 4, 4, 'o', entityIdentifierFieldDict));
            internalPatientIdFieldDict.Add("Identifier Type Code", new FieldType("pid", 5, 1, 'r'));
            internalPatientIdFieldDict.Add("Assigning Facility", new FieldType("pid", 6, 1, 'o'));
            internalPatientIdFieldDict.Add("Effective Date", new FieldType("pid", 7, 1, 'o'));
            internalPatientIdFieldDict.Add("Expiration Date", new FieldType("pid", 8, 1, 'o'));
            internalPatientIdFieldDict.Add("Assigning Jurisdiction", new FieldType("pid", 9, 1, 'o'));
            internalPatientIdFieldDict.Add("Assinging Facility", new FieldType("pid", 10, 1, 'o'));

            //--------------------------------------------PID.14 --------------------------------------------
            physicianFieldDict = new Dictionary<string, FieldType>();
            // Thirteen-entry provider layout attached to "PD1 Primary Care Provider" with a count
            // of 13. Positions 1 and 2 are 'r', 3 to 6 are 'o', and 7 to 13 carry the code 'n'.
            physicianFieldDict.Add("Doctor ID", new FieldType(null, 1, 1, 'r'));
            physicianFieldDict.Add("Last Name", new FieldType(null, 2, 1, 'r'));
            physicianFieldDict.Add("First Name", new FieldType(null, 3, 1, 'o'));
            physicianFieldDict.Add("Middle Name", new FieldType(null, 4, 1, 'o'));
            physicianFieldDict.Add("Suffix", new FieldType(null, 5, 1, 'o'));
            physicianFieldDict.Add("Prefix", new FieldType(null, 6, 1, 'o'));
            physicianFieldDict.Add("Degree", new FieldType(null, 7, 1, 'n'));
            physicianFieldDict.Add("Source Table", new FieldType(null, 8, 1, 'n'));
            physicianFieldDict.Add("Assigning Authority", new FieldType(null, 9, 1, 'n'));
            physicianFieldDict.Add("Name Type", new FieldType(null, 10, 1, 'n'));
            physicianFieldDict.Add("Check Digit", new FieldType(null, 11, 1, 'n'));
            physicianFieldDict.Add("Check Digit Scheme", new FieldType(null, 12, 1, 'n'));
            physicianFieldDict.Add("Identifier Type", new FieldType(null, 13, 1, 'n'));

            patientLocationField = new Dictionary<string, FieldType>();
            // Eight-entry location layout. Its entry count equals the count of 8 given to
            // "PV1_PHIN Patient Location", though that entry is built without a nested table.
            patientLocationField.Add("Point of Service Location", new FieldType(null, 1, 1, 'o'));
            patientLocationField.Add("Patient Room", new FieldType(null, 2, 1, 'o'));
            patientLocationField.Add("Patient Bed", new FieldType(null, 3, 1, 'o'));
            patientLocationField.Add("Facility ID", new FieldType(null, 4, 1, 'o'));
            patientLocationField.Add("Bed Status", new FieldType(null, 5, 1, 'n'));
            patientLocationField.Add("Location Type", new FieldType(null, 6, 1, 'o'));   //OID_0306
            patientLocationField.Add("Building", new FieldType(null, 7, 1, 'n'));   //OID_0307
            patientLocationField.Add("Floor", new FieldType(null, 8, 1, 'n'));   //OID_0308

            dischargeToLocationField = new Dictionary<string, FieldType>();
            // Two entries, both coded 'n'; the size matches the count of 2 on "PV1_PHIN Discharge
            // to Location".
            dischargeToLocationField.Add("Code", new FieldType(null, 1, 1, 'n'));     //OID_0112
            dischargeToLocationField.Add("Description", new FieldType(null, 2, 1, 'n'));

            transferReasonField = new Dictionary<string, FieldType>();
            // Two entries, both coded 'n'; the size matches the count of 2 on "PV2_PHIN Transfer
            // Reason".
            transferReasonField.Add("Transfer Reason Code", new FieldType(null, 1, 1, 'n'));
            transferReasonField.Add("Transfer Reason Text", new FieldType(null, 2, 1, 'n'));

            //----------------------------------------AL1 --------------------------------------------------
            allergyCodeField = new Dictionary<string, FieldType>();
            // Three entries attached to "AL1 Allergy Code" with a count of 3. Position 2 is the
            // one coded 'r', while the identifier at position 1 is 'o'.
            allergyCodeField.Add("Identifier", new FieldType(null, 1, 1, 'o'));
            allergyCodeField.Add("Description", new FieldType(null, 2, 1, 'r'));
            allergyCodeField.Add("Name of Coding System", new FieldType(null, 3, 1, 'o'));

            //--------------------------------- PID, PV1 ------------------------------------
            assigningAuthorityField = new Dictionary<string, FieldType>();
            // Keys here embed the parent name ("Assigning Authority: ..."), unlike the other
            // component tables, so a caller looking these up must use the full prefixed strings
            // exactly as written.
            assigningAuthorityField.Add("Assigning Authority: Namespace ID", new FieldType(null, 1, 1, 'o'));
            assigningAuthorityField.Add("Assigning Authority: Universal ID", new FieldType(null, 2, 1, 'o'));
            assigningAuthorityField.Add("Assigning Authority Universal ID Type", new FieldType(null, 3, 1, 'o'));

            //--------------------------------- PR1.3--------------------------------------
            procedureIdentiferField = new Dictionary<string, FieldType>();
            // Four entries with the same names as entityIdentifierFieldDict. Only position 1 is
            // 'r' here, whereas that table codes all four as 'r'.
            procedureIdentiferField.Add("Entity Identifier", new FieldType(null, 1, 1, 'r'));
            procedureIdentiferField.Add("Namespace ID", new FieldType(null, 2, 1, 'o'));
            procedureIdentiferField.Add("Universal ID", new FieldType(null, 3, 1, 'o'));
            procedureIdentiferField.Add("Universal ID Type", new FieldType(null, 4, 1, 'o'));

            //--------------------------------- 'GT1'-------------------------------------
            nameField = new Dictionary<string, FieldType>();
            // Fourteen-entry name layout attached to "GT1 Guarantor Name". Unlike
            // nameExtFieldDict, the "Last" component is a flat entry with a count of 1 and no
            // nested family-name table.
            nameField.Add("Last", new FieldType(null, 1, 1, 'o'));
            nameField.Add("First", new FieldType(null, 2, 1, 'o'));
            nameField.Add("Middle", new FieldType(null, 3, 1, 'o'));
            nameField.Add("Prefix", new FieldType(null, 4, 1, 'o'));
            nameField.Add("Suffix", new FieldType(null, 5, 1, 'o'));
            nameField.Add("Degree", new FieldType(null, 6, 1, 'o'));
            nameField.Add("Name Type Code", new FieldType(null, 7, 1, 'r'));
            nameField.Add("Name Representation Code", new FieldType(null, 8, 1, 'o'));
            nameField.Add("Name Context", new FieldType(null, 9, 1, 'o'));
            nameField.Add("Name Validity Range", new FieldType(null, 10, 1, 'o'));
            nameField.Add("Name Assembly Order", new FieldType(null, 11, 1, 'o'));
            nameField.Add("Effective Date", new FieldType(null, 12, 1, 'o'));
            nameField.Add("Expiration Date", new FieldType(null, 13, 1, 'o'));
            nameField.Add("Professional Suffix", new FieldType(null, 14, 1, 'o'));

            aliasNameField = new Dictionary<string, FieldType>();
            // Six-entry short name layout. Positions 1 to 5 are 'o' and position 6 is 'n'.
            aliasNameField.Add("Last", new FieldType(null, 1, 1, 'o'));
            aliasNameField.Add("First", new FieldType(null, 2, 1, 'o'));
            aliasNameField.Add("Middle", new FieldType(null, 3, 1, 'o'));
            aliasNameField.Add("Prefix", new FieldType(null, 4, 1, 'o'));
            aliasNameField.Add("Suffix", new FieldType(null, 5, 1, 'o'));
            aliasNameField.Add("Degree", new FieldType(null, 6, 1, 'n'));

            addressField = new Dictionary<string, FieldType>();
            // Nine-entry address layout attached to both "GT1 Guarantor Address" and "GT1
            // Guarantor Employer Address" with a count of 9. Positions 6 to 9 are coded 'n'.
            addressField.Add("Address Line 1", new FieldType(null, 1, 1, 'o'));
            addressField.Add("Address Line 2", new FieldType(null, 2, 1, 'o'));
            addressField.Add("City", new FieldType(null, 3, 1, 'o'));
            addressField.Add("State", new FieldType(null, 4, 1, 'o'));
            addressField.Add("Zip", new FieldType(null, 5, 1, 'o'));
            addressField.Add("Country", new FieldType(null, 6, 1, 'n'));
            addressField.Add("Type", new FieldType(null, 7, 1, 'n'));
            addressField.Add("Other Geographic", new FieldType(null, 8, 1, 'n'));
            addressField.Add("County/Parish", new FieldType(null, 9, 1, 'n'));

            //--------------------------------- GT1 18'-------------------------------------
            organizationField = new Dictionary<string, FieldType>();
            // Eight entries, all coded 'n', attached to "GT1 Guarantor Organization", which passes
            // 8 as count and is also coded 'n'.
            organizationField.Add("Name", new FieldType(null, 1, 1, 'n'));
            organizationField.Add("Name Type Code", new FieldType(null, 2, 1, 'n'));
            organizationField.Add("ID Number", new FieldType(null, 3, 1, 'n'));
            organizationField.Add("Check Digit", new FieldType(null, 4, 1, 'n'));
            organizationField.Add("Check Digit Scheme", new FieldType(null, 5, 1, 'n'));
            organizationField.Add("Assigning Authority", new FieldType(null, 6, 1, 'n'));
            organizationField.Add("Identifier Type Code", new FieldType(null, 7, 1, 'n'));
            organizationField.Add("Assigning Facility", new FieldType(null, 8, 1, 'n'));

            //--------------------------------- GT1 50'-------------------------------------
            jobCodeField = new Dictionary<string, FieldType>();
            // Two entries attached to "GT1 Job Code" with a count of 2.
            jobCodeField.Add("Job Code", new FieldType(null, 1, 1, 'n'));
            jobCodeField.Add("Job Class", new FieldType(null, 2, 1, 'n'));

            //--------------------------------- GT1 54-------------------------------------
            financialClassField = new Dictionary<string, FieldType>();
            // Two entries attached to "GT1 Guarantor Financial Class" with a count of 2.
            financialClassField.Add("Financial Class", new FieldType(null, 1, 1, 'n'));
            financialClassField.Add("Effective Date", new FieldType(null, 2, 1, 'n'));

            //--------------------------------- IN1 3-------------------------------------
            insuranceCompanyIdField = new Dictionary<string, FieldType>();
            // Five-entry identifier layout; position 1 is the only 'r' entry.
            insuranceCompanyIdField.Add("ID", new FieldType(null, 1, 1, 'r'));
            insuranceCompanyIdField.Add("Code Identifying the Check Digit Scheme Employed", new FieldType(null, 2, 1, 'o'));
            insuranceCompanyIdField.Add("Assigning Authority", new FieldType(null, 3, 1, 'o'));
            insuranceCompanyIdField.Add("Identifier Type Code", new FieldType(null, 4, 1, 'o'));
            insuranceCompanyIdField.Add("Assigning Facility", new FieldType(null, 5, 1, 'o'));

            //--------------------------------- PID 11'-------------------------------------
            patientAddressField = new Dictionary<string, FieldType>();
            patientAddressField.Add("Address Line 1", new FieldType(null, 1, 1, 'o'));
            patientAddressField.Add("Address Line 2", new FieldType(null, 2, 1, 'o'));
            patientAddressField.Add("City", new FieldType(null, 3, 1, 'o'));
            patientAddressField.Add("State", new FieldType(null, 4, 1, 'o'));
            patientAddressField.Add("Zip", new FieldType(null, 5, 1, 'o'));
            patientAddressField.Add("Country", new FieldType(null, 6, 1, 'o'));
            patientAddressField.Add("Type", new FieldType(null, 7, 1, 'o'));
            patientAddressField.Add("Other Geographic Designation", new FieldType(null, 8, 1, 'o'));
            patientAddressField.Add("County-Parish Code", new FieldType(null, 9, 1, 'o'));
            patientAddressField.Add("Cencus Tract", new FieldType(null, 10, 1, 'o'));
            patientAddressField.Add("Address Representation Code", new FieldType(null, 11, 1, 'o'));
            patientAddressField.Add("Address Validity Range", new FieldType(null, 12, 1, 'o'));
            patientAddressField.Add("Effective Date", new FieldType(null, 13, 1, 'o'));
            patientAddressField.Add("Expiration Date", new FieldType(null, 14, 1, 'o'));

            //--------------------------------- IN1 4'-------------------------------------
            insuranceCompanyAddressField = new Dictionary<string, FieldType>();
            // Nine-entry address layout: positions 1 to 5 are 'o' and 6 to 9 are 'n'. The order
            // differs from addressExtFieldDict after position 5, so positions here cannot be read
            // by that table's numbering.
            insuranceCompanyAddressField.Add("Street Address", new FieldType(null, 1, 1, 'o'));
            insuranceCompanyAddressField.Add("Other Designation", new FieldType(null, 2, 1, 'o'));
            insuranceCompanyAddressField.Add("City", new FieldType(null, 3, 1, 'o'));
            insuranceCompanyAddressField.Add("State or Province", new FieldType(null, 4, 1, 'o'));
            insuranceCompanyAddressField.Add("Zip or Postal Code", new FieldType(null, 5, 1, 'o'));
            insuranceCompanyAddressField.Add("Address Type", new FieldType(null, 6, 1, 'n'));
            insuranceCompanyAddressField.Add("Other Geographic Designation", new FieldType(null, 7, 1, 'n'));
            insuranceCompanyAddressField.Add("Country/Parish Code", new FieldType(null, 8, 1, 'n'));
            insuranceCompanyAddressField.Add("Cencus Tract", new FieldType(null, 9, 1, 'n'));

            //--------------------------------- IN1 14'-------------------------------------
            authorizationInfoField = new Dictionary<string, FieldType>();
            // Three entries; position 1 is 'o' and positions 2 and 3 are 'n'.
            authorizationInfoField.Add("Authorization Number", new FieldType(null, 1, 1, 'o'));
            authorizationInfoField.Add("Date", new FieldType(null, 2, 1, 'n'));
            authorizationInfoField.Add("Source", new FieldType(null, 3, 1, 'n'));

            //--------------------------------- IN2 3-------------------------------------
            employerIdAndNameField = new Dictionary<string, FieldType>();
            // Two entries attached to "IN2 Insured's Employee ID and Name" with a count of 2.
            employerIdAndNameField.Add("Employer ID", new FieldType(null, 1, 1, 'o'));
            employerIdAndNameField.Add("Employer Name", new FieldType(null, 2, 1, 'o'));

            //--------------------------------- IN2 28,29-------------------------------------
            typeAmountField = new Dictionary<string, FieldType>();
            // Three entries, all 'n', shared by "IN2 Room Coverage Type/Amount" and "IN2 Policy
            // Type/Amount", each with a count of 3.
            typeAmountField.Add("Type", new FieldType(null, 1, 1, 'n'));
            typeAmountField.Add("Amount Type", new FieldType(null, 2, 1, 'n'));
            typeAmountField.Add("Amount", new FieldType(null, 3, 1, 'n'));

            //--------------------------------- RXA 11'-------------------------------------
            locationWithAddressVariation2 = new Dictionary<string, FieldType>();
            // Built late in the method but still before fieldDict, because "RXA Administered-at
            // Location" attaches it. Sixteen positions in all, with hierarchicalDesignator nested
            // at position 4.
            locationWithAddressVariation2.Add("Point of Care", new FieldType(null, 1, 1, 'o'));
            locationWithAddressVariation2.Add("Room", new FieldType(null, 2, 1, 'o'));
            locationWithAddressVariation2.Add("Bed", new FieldType(null, 3, 1, 'o'));
            // The only component in this table coded 'r'; its count of 3 matches the three entries
            // of hierarchicalDesignator, assigned far above.
            locationWithAddressVariation2.Add("Facility", new FieldType(null, 4, 3, 'r', hierarchicalDesignator));
            locationWithAddressVariation2.Add("Location Status", new FieldType(null, 5, 1, 'o'));
            locationWithAddressVariation2.Add("Patient Location Type", new FieldType(null, 6, 1, 'o'));
            locationWithAddressVariation2.Add("Building", new FieldType(null, 7, 1, 'o'));
            locationWithAddressVariation2.Add("Floor", new FieldType(null, 8, 1, 'o'));
            locationWithAddressVariation2.Add("Street Address", new FieldType(null, 9, 1, 'o'));
            locationWithAddressVariation2.Add("Other Designation", new FieldType(null, 10, 1, 'o'));
            locationWithAddressVariation2.Add("City", new FieldType(null, 11, 1, 'o'));
            locationWithAddressVariation2.Add("State or Province", new FieldType(null, 12, 1, 'o'));
            locationWithAddressVariation2.Add("Zip or Postal Code", new FieldType(null, 13, 1, 'o'));
            locationWithAddressVariation2.Add("Country", new FieldType(null, 14, 1, 'o'));
            locationWithAddressVariation2.Add("Address Type", new FieldType(null, 15, 1, 'o'));
            locationWithAddressVariation2.Add("Other Geographic Designation", new FieldType(null, 16, 1, 'o'));

            //---------------------------------------------Field Dictionary--------------------------------
            fieldDict = new Dictionary<string, FieldType>();

            //---------------------------------------------msh Segment--------------------------------
            fieldDict.Add("MSH Encoding Characters", new FieldType("msh", 1, 1, 'r'));
            // From here on the segment tag is a lowercase segment name ("msh"). Together with the
            // position it places each entry within a segment, while the key prefix keeps keys
            // unique across segments.
            fieldDict.Add("MSH Sending Application", new FieldType("msh", 2, 3, 'o', identifierField));//higherarchic designator
            fieldDict.Add("MSH Sending Facility", new FieldType("msh", 3, 3, 'o', identifierField));//higherarchic designator
            fieldDict.Add("MSH Receiving Application", new FieldType("msh", 4, 1, 'o'));
            fieldDict.Add("MSH Receiving Facility", new FieldType("msh", 5, 3, 'o', identifierField));
            fieldDict.Add("MSH Date-Time of Message", new FieldType("msh", 6, 1, 'r'));
            fieldDict.Add("MSH Security", new FieldType("msh", 7, 1, 'o'));
            // Nested table with count 3; messageTypeFieldDict has exactly three entries, all 'r',
            // and the parent is also 'r'.
            fieldDict.Add("MSH Message Type", new FieldType("msh", 8, 3, 'r', messageTypeFieldDict));
            fieldDict.Add("MSH Message Control ID", new FieldType("msh", 9, 1, 'r'));
            fieldDict.Add("MSH Processing ID", new FieldType("msh", 10, 1, 'r'));
            fieldDict.Add("MSH Version ID", new FieldType("msh", 11, 1, 'r'));
            fieldDict.Add("MSH Sequence Number", new FieldType("msh", 12, 1, 'o'));
            fieldDict.Add("MSH Continuation Pointer", new FieldType("msh", 13, 1, 'o'));
            fieldDict.Add("MSH Accept Acknowledgement Type", new FieldType("msh", 14, 1, 'o'));
            fieldDict.Add("MSH Application Acknowledgement Type", new FieldType("msh", 15, 1, 'o'));
            fieldDict.Add("MSH Country Code", new FieldType("msh", 16, 1, 'o'));
            fieldDict.Add("MSH Character Set", new FieldType("msh", 17, 1, 'o'));
            fieldDict.Add("MSH Principal Language of Message", new FieldType("msh", 18, 1, 'o'));
            fieldDict.Add("MSH Alternate Character Set Handling Scheme", new FieldType("msh", 19, 1, 'o'));
            // The last MSH position, 20, nests entityIdentifierFieldDict with a count of 4,
            // matching that table's four entries.
            fieldDict.Add("MSH Message Profile Identifier", new FieldType("msh", 20, 4, 'o', entityIdentifierFieldDict));

            //---------------------------------------------msh_phin Segment---------------------------
            fieldDict.Add("MSH_PHIN Encoding Characters", new FieldType("msh_phin", 1, 1, 'r'));
            // The MSH_PHIN block repeats the MSH positions 1 to 20 under distinct keys and the tag
            // "msh_phin". Most entries are identical; the sending facility at position 3 is the
            // case where the code letter differs.
            fieldDict.Add("MSH_PHIN Sending Application", new FieldType("msh_phin", 2, 3, 'o', identifierField));//higherarchic designator
            // Coded 'r' here but 'o' in the plain MSH block, so lookups by "MSH" versus "MSH_PHIN"
            // keys can return different codes for the same position.
            fieldDict.Add("MSH_PHIN Sending Facility", new FieldType("msh_phin", 3, 3, 'r', identifierField)); //higherarchic designator
            fieldDict.Add("MSH_PHIN Receiving Application", new FieldType("msh_phin", 4, 1, 'o'));
            fieldDict.Add("MSH_PHIN Receiving Facility", new FieldType("msh_phin", 5, 3, 'o', identifierField));
            fieldDict.Add("MSH_PHIN Date-Time of Message", new FieldType("msh_phin", 6, 1, 'r'));
            fieldDict.Add("MSH_PHIN Security", new FieldType("msh_phin", 7, 1, 'o'));
            fieldDict.Add("MSH_PHIN Message Type", new FieldType("msh_phin", 8, 3, 'r', messageTypeFieldDict));
            fieldDict.Add("MSH_PHIN Message Control ID", new FieldType("msh_phin", 9, 1, 'r'));
            fieldDict.Add("MSH_PHIN Processing ID", new FieldType("msh_phin", 10, 1, 'r'));
            fieldDict.Add("MSH_PHIN Version ID", new FieldType("msh_phin", 11, 1, 'r'));
            fieldDict.Add("MSH_PHIN Sequence Number", new FieldType("msh_phin", 12, 1, 'o'));
            fieldDict.Add("MSH_PHIN Continuation Pointer", new FieldType("msh_phin", 13, 1, 'o'));
            fieldDict.Add("MSH_PHIN Accept Acknowledgement Type", new FieldType("msh_phin", 14, 1, 'o'));
            fieldDict.Add("MSH_PHIN Application Acknowledgement Type", new FieldType("msh_phin", 15, 1, 'o'));
            fieldDict.Add("MSH_PHIN Country Code", new FieldType("msh_phin", 16, 1, 'o'));
            fieldDict.Add("MSH_PHIN Character Set", new FieldType("msh_phin", 17, 1, 'o'));
            fieldDict.Add("MSH_PHIN Principal Language of Message", new FieldType("msh_phin", 18, 1, 'o'));
            fieldDict.Add("MSH_PHIN Alternate Character Set Handling Scheme", new FieldType("msh_phin", 19, 1, 'o'));
            fieldDict.Add("MSH_PHIN Message Profile Identifier", new FieldType("msh_phin", 20, 4, 'o', entityIdentifierFieldDict));

            //---------------------------------------------evn Segment--------------------------------
            fieldDict.Add("EVN Event Type Code", new FieldType("evn", 1, 1, 'o'));
            fieldDict.Add("EVN Date-Time of Event", new FieldType("evn", 2, 1, 'r'));
            fieldDict.Add("EVN Date-Time Planned Event", new FieldType("evn", 3, 1, 'o'));
            fieldDict.Add("EVN Event Reason Code", new FieldType("evn", 4, 1, 'o'));
            fieldDict.Add("EVN Operator ID", new FieldType("evn", 5, 1, 'o'));
            fieldDict.Add("EVN Event Occurred", new FieldType("evn", 6, 1, 'o'));
            fieldDict.Add("EVN Event Facility", new FieldType("evn", 7, 3, 'o', identifierField));//higherarchic designator

            //---------------------------------------------evn_phin Segment---------------------------
            fieldDict.Add("EVN_PHIN Event Type Code", new FieldType("evn_phin", 1, 1, 'o'));
            fieldDict.Add("EVN_PHIN Date-Time of Event", new FieldType("evn_phin", 2, 1, 'r'));
            fieldDict.Add("EVN_PHIN Date-Time Planned Event", new FieldType("evn_phin", 3, 1, 'o'));
            fieldDict.Add("EVN_PHIN Event Reason Code", new FieldType("evn_phin", 4, 1, 'o'));
            fieldDict.Add("EVN_PHIN Operator ID", new FieldType("evn_phin", 5, 1, 'o'));
            fieldDict.Add("EVN_PHIN Event Occurred", new FieldType("evn_phin", 6, 1, 'o'));
            // Same position and nested table as "EVN Event Facility" but coded 'r' rather than
            // 'o'.
            fieldDict.Add("EVN_PHIN Event Facility", new FieldType("evn_phin", 7, 3, 'r', identifierField));//higherarchic designator

            //---------------------------------------------pid Segment---------------------------
            fieldDict.Add("PID Seg ID", new FieldType("pid", 1, 1, 'r'));
            // Count 6 with no nested table, so the count here describes size alone and gives no
            // component names to look up.
            fieldDict.Add("PID External Patient ID", new FieldType("pid", 2, 6, 'o'));  //---PID.2    //CX
            // Count 10 equals the ten entries of internalPatientIdFieldDict; this is the PID entry
            // whose components carry the "pid" tag themselves.
            fieldDict.Add("PID Internal Patient ID", new FieldType("pid", 3, 10, 'r', internalPatientIdFieldDict));  //---PID.3    //CX
            fieldDict.Add("PID Alternate Patient ID", new FieldType("pid", 4, 6, 'o'));   //---PID.4    //CX
            // Attaches nameExtFieldDict (14 entries, count 14), which in turn nests
            // familyNameFieldDict under "Last", giving the patient name three levels of lookup.
            fieldDict.Add("PID Patient Name", new FieldType("pid", 5, 14, 'r', nameExtFieldDict));  //---PID.5    //XPN
            fieldDict.Add("PID Mother's Maiden Name", new FieldType("pid", 6, 14, 'o', nameExtFieldDict));  //---PID.6    //XPN
            fieldDict.Add("PID Date of Birth", new FieldType("pid", 7, 1, 'r'));  //---PID.7    //TS  OID9
            fieldDict.Add("PID Sex", new FieldType("pid", 8, 1, 'o')); //---PID.8    //IS   OID1,or "F", "M", "O", "A", "U", "N"
            fieldDict.Add("PID Patient Alias", new FieldType("pid", 9, 6, 'o'));  //---PID.9    //XPN
            fieldDict.Add("PID Race", new FieldType("pid", 10, 6, 'o', codedEntryFieldDict)); //---PID.10     //CE  OID3
            fieldDict.Add("PID Patient Address", new FieldType("pid", 11, 14, 'o', patientAddressField));    //---PID.11     //XAD OID10
            fieldDict.Add("PID County Code", new FieldType("pid", 12, 1, 'o'));   //---PID.12     //IS
            fieldDict.Add("PID Home Phone Number", new FieldType("pid", 13, 12, 'o', extendedTelecommunicationNumber));  //---PID.13   //XTN
            fieldDict.Add("PID Business Phone Number", new FieldType("pid", 14, 12, 'o', extendedTelecommunicationNumber));  //--PID.14     //XTN
            fieldDict.Add("PID Language", new FieldType("pid", 15, 1, 'o'));  //--PID.15    //CE,
            fieldDict.Add("PID Marital Status", new FieldType("pid", 16, 1, 'o'));  //--PID.16    //IS, OID 2
            fieldDict.Add("PID Religion", new FieldType("pid", 17, 1, 'o'));  //--PID.17    //CE,
            fieldDict.Add("PID Patient Account Number", new FieldType("pid", 18, 6, 'o'));  //--PID.18    //CX     OID4
            fieldDict.Add("PID SSN", new FieldType("pid", 19, 1, 'o'));      //--PID.19    //ST
            fieldDict.Add("PID Driver's License Number", new FieldType("pid", 20, 1, 'o')); //--PID.20   //DLN
            fieldDict.Add("PID Mother's Identifier", new FieldType("pid", 21, 1, 'o'));  //-PID.21    //CX: OID_0007
            fieldDict.Add("PID Ethnic Group", new FieldType("pid", 22, 6, 'o', codedEntryFieldDict));  //--PID.22    //CE: OID_0005
            fieldDict.Add("PID Birth Place", new FieldType("pid", 23, 1, 'o'));   //--PID.23    //ST
            // Multiple birth indicator and birth order both attach the one-entry numericFieldDict
            // with a count of 1, the same instance in both.
            fieldDict.Add("PID Multiple Birth Indicator", new FieldType("pid", 24, 1, 'o', numericFieldDict));  //--PID.24    //ID: y or null
            fieldDict.Add("PID Birth Order", new FieldType("pid", 25, 1, 'o', numericFieldDict));  //--PID.25    //NM
            fieldDict.Add("PID Citizenship", new FieldType("pid", 26, 1, 'o'));    //--PID.26    //CE: OID_0171
            fieldDict.Add("PID Veterans Military Status", new FieldType("pid", 27, 1, 'o'));  //--PID.27   //CE: OID_0172
            fieldDict.Add("PID Nationality", new FieldType("pid", 28, 1, 'o'));  //--PID.28    //CE
            fieldDict.Add("PID Patient Death Date and Time", new FieldType("pid", 29, 1, 'o'));  //--PID.29    //TS
            fieldDict.Add("PID Patient Death Indicator", new FieldType("pid", 30, 1, 'o'));    //--PID.30    //ID: OID_0136
            fieldDict.Add("PID Identity Unknown Indicator", new FieldType("pid", 31, 1, 'o'));   //--PID.31    //ID: OID_0136
            fieldDict.Add("PID Identity Reliability Code", new FieldType("pid", 32, 1, 'o'));   //--PID.32    //OID 445
            fieldDict.Add("PID Last Update Date-Time", new FieldType("pid", 33, 1, 'o'));  //--PID.33    //TS
            fieldDict.Add("PID Last Update Facility", new FieldType("pid", 34, 1, 'o'));   //--PID.34    //HD-I.1: OID_0362
            fieldDict.Add("PID Species Code", new FieldType("pid", 35, 1, 'o'));   //--PID.35    //CE I.2
            fieldDict.Add("PID Breed Code", new FieldType("pid", 36, 1, 'o')); //--PID.36    //CE
            fieldDict.Add("PID Strain", new FieldType("pid", 37, 1, 'o'));  //--PID.37    //ST
            fieldDict.Add("PID Production Class Code", new FieldType("pid", 38, 1, 'o'));  //--PID.38    //CE: OID_0429
            fieldDict.Add("PID Tribal Citizenship", new FieldType("pid", 39, 1, 'o')); //--PID.39    //CWE: OID 171 OMB

            //---------------------------------------------pid_phin Segment---------------------------
            fieldDict.Add("PID_PHIN Seg ID", new FieldType("pid_phin", 1, 1, 'o'));
            fieldDict.Add("PID_PHIN External Patient ID", new FieldType("pid_phin", 2, 6, 'o'));  //---PID.2    //CX
            fieldDict.Add("PID_PHIN Internal Patient ID", new FieldType("pid_phin", 3, 10, 'r', internalPatientIdFieldDict));  //---PID.3    //CX
            fieldDict.Add("PID_PHIN Alternate Patient ID", new FieldType("pid_phin", 4, 6, 'o'));   //---PID.4    //CX
            fieldDict.Add("PID_PHIN Patient Name", new FieldType("pid_phin", 5, 14, 'r', nameExtFieldDict));  //---PID.5    //XPN
            fieldDict.Add("PID_PHIN Mother's Maiden Name", new FieldType("pid_phin", 6, 14, 'o', nameExtFieldDict));  //---PID.6    //XPN
            fieldDict.Add("PID_PHIN Date of Birth", new FieldType("pid_phin", 7, 1, 'o'));  //---PID.7    //TS  OID9
            fieldDict.Add("PID_PHIN Sex", new FieldType("pid_phin", 8, 1, 'o')); //---PID.8    //IS   OID1: "F", "M ,blank, "O", "A", "U", "N"
            fieldDict.Add("PID_PHIN Patient Alias", new FieldType("pid_phin", 9, 6, 'o'));  //---PID.9    //XPN
            fieldDict.Add("PID_PHIN Race", new FieldType("pid_phin", 10, 6, 'o', codedEntryFieldDict)); //---PID.10     //CE  OID3
            fieldDict.Add("PID_PHIN Patient Address", new FieldType("pid_phin", 11, 14, 'o', patientAddressField));    //---PID.11     //XAD OID10
            fieldDict.Add("PID_PHIN County Code", new FieldType("pid_phin", 12, 1, 'o'));   //---PID.12     //IS
            fieldDict.Add("PID_PHIN Home Phone Number", new FieldType("pid_phin", 13, 12, 'o', extendedTelecommunicationNumber));  //---PID.13   //XTN
            fieldDict.Add("PID_PHIN Business Phone Number", new FieldType("pid_phin", 14, 12, 'o', extendedTelecommunicationNumber));  //--PID.14     //XTN
            fieldDict.Add("PID_PHIN Language", new FieldType("pid_phin", 15, 1, 'o'));  //--PID.15    //CE,
            fieldDict.Add("PID_PHIN Marital Status", new FieldType("pid_phin", 16, 1, 'o'));  //--PID.16    //IS, OID 2
            fieldDict.Add("PID_PHIN Religion", new FieldType("pid_phin", 17, 1, 'o'));  //--PID.17    //CE,
            fieldDict.Add("PID_PHIN Patient Account Number", new FieldType("pid_phin", 18, 6, 'o'));  //--PID.18    //CX     OID4
            fieldDict.Add("PID_PHIN SSN", new FieldType("pid_phin", 19, 1, 'o'));      //--PID.19    //ST
            fieldDict.Add("PID_PHIN Driver's License Number", new FieldType("pid_phin", 20, 1, 'o'));       //--PID.20   //DLN
            fieldDict.Add("PID_PHIN Mother's Identifier", new FieldType("pid_phin", 21, 1, 'o'));  //-PID.21    //CX: OID_0007
            fieldDict.Add("PID_PHIN Ethnic Group", new FieldType("pid_phin", 22, 6, 'o', codedEntryFieldDict));  //--PID.22    //CE: OID_0005
            fieldDict.Add("PID_PHIN Birth Place", new FieldType("pid_phin", 23, 1, 'o'));   //--PID.23    //ST
            fieldDict.Add("PID_PHIN Multiple Birth Indicator", new FieldType("pid_phin", 24, 1, 'o', numericFieldDict));  //--PID.24    //ID: y or null
            fieldDict.Add("PID_PHIN Birth Order", new FieldType("pid_phin", 25, 1, 'o', numericFieldDict));  //--PID.25    //NM
            fieldDict.Add("PID_PHIN Citizenship", new FieldType("pid_phin", 26, 1, 'o'));    //--PID.26    //CE: OID_0171
            fieldDict.Add("PID_PHIN Veterans Military Status", new FieldType("pid_phin", 27, 1, 'o'));  //--PID.27   //CE: OID_0172
            fieldDict.Add("PID_PHIN Nationality", new FieldType("pid_phin", 28, 1, 'o'));  //--PID.28    //CE
            fieldDict.Add("PID_PHIN Patient Death Date and Time", new FieldType("pid_phin", 29, 1, 'o'));  //--PID.29    //TS
            fieldDict.Add("PID_PHIN Patient Death Indicator", new FieldType("pid_phin", 30, 1, 'o'));    //--PID.30    //ID: OID_0136
            fieldDict.Add("PID_PHIN Identity Unknown Indicator", new FieldType("pid_phin", 31, 1, 'o'));   //--PID.31    //ID: OID_0136
            fieldDict.Add("PID_PHIN Identity Reliability Code", new FieldType("pid_phin", 32, 1, 'o'));   //--PID.32    //OID 445
            fieldDict.Add("PID_PHIN Last Update Date-Time", new FieldType("pid_phin", 33, 1, 'o'));  //--PID.33    //TS
            fieldDict.Add("PID_PHIN Last Update Facility", new FieldType("pid_phin", 34, 1, 'o'));   //--PID.34    //HD-I.1: OID_0362
            fieldDict.Add("PID_PHIN Species Code", new FieldType("pid_phin", 35, 1, 'o'));   //--PID.35    //CE I.2
            fieldDict.Add("PID_PHIN Breed Code", new FieldType("pid_phin", 36, 1, 'o')); //--PID.36    //CE
            fieldDict.Add("PID_PHIN Strain", new FieldType("pid_phin", 37, 1, 'o'));    //--PID.37    //ST
            fieldDict.Add("PID_PHIN Production Class Code", new FieldType("pid_phin", 38, 1, 'o'));  //--PID.38    //CE: OID_0429
            fieldDict.Add("PID_PHIN Tribal Citizenship", new FieldType("pid_phin", 39, 1, 'o')); //--PID.39    //CWE: OID 171 OMB


            //--------------------------------------------------pd1 Segment--------------------------------------
            fieldDict.Add("PD1 Living Dependency", new FieldType("pd1", 1, 1, 'o'));
            // PD1 positions 1 to 21; only positions 4 and 11 attach nested tables.
            fieldDict.Add("PD1 Living Arrangement", new FieldType("pd1", 2, 1, 'o'));
            fieldDict.Add("PD1 Primary Care Facility", new FieldType("pd1", 3, 1, 'o'));
            // Count 13 matches the thirteen entries of physicianFieldDict attached here.
            fieldDict.Add("PD1 Primary Care Provider", new FieldType("pd1", 4, 13, 'o', physicianFieldDict));
            fieldDict.Add("PD1 Student Indicator", new FieldType("pd1", 5, 1, 'o'));
            fieldDict.Add("PD1 Handicap", new FieldType("pd1", 6, 1, 'o'));
            fieldDict.Add("PD1 Living Will", new FieldType("pd1", 7, 1, 'o'));
            fieldDict.Add("PD1 Organ Donor", new FieldType("pd1", 8, 1, 'o'));
            fieldDict.Add("PD1 Separate Bill", new FieldType("pd1", 9, 1, 'o'));
            fieldDict.Add("PD1 Duplicate Patient", new FieldType("pd1", 10, 1, 'o'));
            fieldDict.Add("PD1 Publicity Code", new FieldType("pd1", 11, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("PD1 Protection Indicator", new FieldType("pd1", 12, 1, 'o'));
            // One of the few entries coded 'c'; the code letters used in fieldDict are 'r', 'o',
            // 'n' and 'c'.
            fieldDict.Add("PD1 Protection Indicator Effective Date", new FieldType("pd1", 13, 1, 'c'));
            fieldDict.Add("PD1 Place of Worship", new FieldType("pd1", 14, 1, 'o'));
            fieldDict.Add("PD1 Advance Directive Code", new FieldType("pd1", 15, 1, 'o'));
            fieldDict.Add("PD1 Immunization Registry Status", new FieldType("pd1", 16, 1, 'o'));
            fieldDict.Add("PD1 Immunization Registry Status Effective Date", new FieldType("pd1", 17, 1, 'o'));
            fieldDict.Add("PD1 Publicity Code Effective Date", new FieldType("pd1", 18, 1, 'o'));
            fieldDict.Add("PD1 Military Branch", new FieldType("pd1", 19, 1, 'o'));
            fieldDict.Add("PD1 Military Rank", new FieldType("pd1", 20, 1, 'o'));
            fieldDict.Add("PD1 Military Status", new FieldType("pd1", 21, 1, 'o'));

            //------------------------------------------------mrg Segment--------------------------------------------
            fieldDict.Add("MRG Prior Patient Identifier List", new FieldType("mrg", 1, 1, 'c'));
            fieldDict.Add("MRG Prior Alternate Patient ID", new FieldType("mrg", 2, 1, 'n'));
            fieldDict.Add("MRG Prior Patient Account Number", new FieldType("mrg", 3, 1, 'c'));
            fieldDict.Add("MRG Prior Patient ID", new FieldType("mrg", 4, 1, 'n'));
            fieldDict.Add("MRG Prior Visit Number", new FieldType("mrg", 5, 1, 'n'));
            fieldDict.Add("MRG Prior Alternate Visit ID", new FieldType("mrg", 6, 1, 'n'));
            fieldDict.Add("MRG Prior Patient Name", new FieldType("mrg", 7, 1, 'n'));

            //------------------------------------------------pv1_phin Segment---------------------------------------------------------------
            fieldDict.Add("PV1_PHIN Set ID", new FieldType("pv1_phin", 1, 1, 'r'));  //---PV1.1
            fieldDict.Add("PV1_PHIN Patient Class", new FieldType("pv1_phin", 2, 1, 'o')); //---PV1.2
            fieldDict.Add("PV1_PHIN Patient Location", new FieldType("pv1_phin", 3, 8, 'o')); //---PV1.3
            fieldDict.Add("PV1_PHIN Admission Type", new FieldType("pv1_phin", 4, 1, 'o'));  //---PV1.4
            fieldDict.Add("PV1_PHIN Pre-admit Number", new FieldType("pv1_phin", 5, 1, 'o'));  //---PV1.5
            fieldDict.Add("PV1_PHIN Prior Patient Location", new FieldType("pv1_phin", 6, 1, 'o'));  //---PV1.6
            fieldDict.Add("PV1_PHIN Attending Doctor", new FieldType("pv1_phin", 7, 13, 'o'));  //---PV1.7
            fieldDict.Add("PV1_PHIN Referring Doctor", new FieldType("pv1_phin", 8, 13, 'o'));  //---PV1.8
            fieldDict.Add("PV1_PHIN Consulting Doctor", new FieldType("pv1_phin", 9, 13, 'o'));  //---PV1.9
            fieldDict.Add("PV1_PHIN Hospital Service", new FieldType("pv1_phin", 10, 1, 'o'));  //---PV1.10
            fieldDict.Add("PV1_PHIN Temporary Location", new FieldType("pv1_phin", 11, 1, 'o'));  //---PV1.11
            fieldDict.Add("PV1_PHIN Pre-admit Test Indicator", new FieldType("pv1_phin", 12, 1, 'o'));  //---PV1.12
            fieldDict.Add("PV1_PHIN Re-admission Indicator", new FieldType("pv1_phin", 13, 1, 'o'));
            fieldDict.Add("PV1_PHIN Admission Source", new FieldType("pv1_phin", 14, 1, 'o'));
            fieldDict.Add("PV1_PHIN Ambulatory Status", new FieldType("pv1_phin", 15, 1, 'o'));
            fieldDict.Add("PV1_PHIN VIP Indicator", new FieldType("pv1_phin", 16, 1, 'o'));
            fieldDict.Add("PV1_PHIN Admitting Doctor", new FieldType("pv1_phin", 17, 13, 'o'));
            fieldDict.Add("PV1_PHIN Patient Type", new FieldType("pv1_phin", 18, 1, 'o'));
            // Count 10 equals visitFieldDict's ten entries; this is the only PV1_PHIN entry with a
            // nested table.
            fieldDict.Add("PV1_PHIN Visit Number", new FieldType("pv1_phin", 19, 10, 'r', visitFieldDict));
            fieldDict.Add("PV1_PHIN Financial Class", new FieldType("pv1_phin", 20, 1, 'o'));
            fieldDict.Add("PV1_PHIN Charge Price Indicator", new FieldType("pv1_phin", 21, 1, 'o'));
            fieldDict.Add("PV1_PHIN Courtesy Code", new FieldType("pv1_phin", 22, 1, 'o'));
            fieldDict.Add("PV1_PHIN Credit Rating", new FieldType("pv1_phin", 23, 1, 'o'));
            fieldDict.Add("PV1_PHIN Contract Code", new FieldType("pv1_phin", 24, 1, 'o'));
            fieldDict.Add("PV1_PHIN Contract Effective Date", new FieldType("pv1_phin", 25, 1, 'o'));
            fieldDict.Add("PV1_PHIN Contract Amount", new FieldType("pv1_phin", 26, 1, 'o'));
            fieldDict.Add("PV1_PHIN Contract Period", new FieldType("pv1_phin", 27, 1, 'o'));
            fieldDict.Add("PV1_PHIN Interest Code", new FieldType("pv1_phin", 28, 1, 'o'));
            fieldDict.Add("PV1_PHIN Transfer to Bad Debt Code", new FieldType("pv1_phin", 29, 1, 'o'));
            fieldDict.Add("PV1_PHIN Transfer to Bad Debt Date", new FieldType("pv1_phin", 30, 1, 'o'));
            fieldDict.Add("PV1_PHIN Bad Debt Agency Code", new FieldType("pv1_phin", 31, 1, 'o'));
            fieldDict.Add("PV1_PHIN Bad Debt Transfer Amount", new FieldType("pv1_phin", 32, 1, 'o'));
            fieldDict.Add("PV1_PHIN Bad Debt Recover Amount", new FieldType("pv1_phin", 33, 1, 'o'));
            fieldDict.Add("PV1_PHIN Delete Account Indicator", new FieldType("pv1_phin", 34, 1, 'o'));
            fieldDict.Add("PV1_PHIN Delete Account Date", new FieldType("pv1_phin", 35, 1, 'o'));
            fieldDict.Add("PV1_PHIN Discharge Disposition", new FieldType("pv1_phin", 36, 1, 'o'));
            // Count 2 with no nested table; the two-entry dischargeToLocationField has the same
            // size but is not attached here.
            fieldDict.Add("PV1_PHIN Discharge to Location", new FieldType("pv1_phin", 37, 2, 'o')); //---PV1.37     
            fieldDict.Add("PV1_PHIN Diet Type", new FieldType("pv1_phin", 38, 1, 'o'));
            fieldDict.Add("PV1_PHIN Servicing Facility", new FieldType("pv1_phin", 39, 1, 'o'));
            fieldDict.Add("PV1_PHIN Bed Status", new FieldType("pv1_phin", 40, 1, 'o'));
            fieldDict.Add("PV1_PHIN Account Status", new FieldType("pv1_phin", 41, 1, 'o'));
            fieldDict.Add("PV1_PHIN Pending Location", new FieldType("pv1_phin", 42, 1, 'o'));
            fieldDict.Add("PV1_PHIN Prior Temporary Location", new FieldType("pv1_phin", 43, 1, 'o'));
            fieldDict.Add("PV1_PHIN Admit Date-Time", new FieldType("pv1_phin", 44, 1, 'r'));
            fieldDict.Add("PV1_PHIN Discharge Date-Time", new FieldType("pv1_phin", 45, 1, 'o'));
            fieldDict.Add("PV1_PHIN Current Patient Balance", new FieldType("pv1_phin", 46, 1, 'o'));
            fieldDict.Add("PV1_PHIN Total Charges", new FieldType("pv1_phin", 47, 1, 'o'));
            fieldDict.Add("PV1_PHIN Total Adjustment", new FieldType("pv1_phin", 48, 1, 'o'));
            fieldDict.Add("PV1_PHIN Total Payments", new FieldType("pv1_phin", 49, 1, 'o'));
            fieldDict.Add("PV1_PHIN Alternate Visit ID", new FieldType("pv1_phin", 50, 1, 'o'));
            fieldDict.Add("PV1_PHIN Visit Indicator", new FieldType("pv1_phin", 51, 1, 'o'));
            fieldDict.Add("PV1_PHIN Other Healthcare Provider", new FieldType("pv1_phin", 52, 1, 'o'));

            //------------------------------------------pv2_phin Segment-------------------------------------------------------------
            fieldDict.Add("PV2_PHIN Prior Pending Locations", new FieldType("pv2_phin", 1, 1, 'o'));  //---PV2.1
            fieldDict.Add("PV2_PHIN Accommodation Code", new FieldType("pv2_phin", 2, 1, 'o'));  //--PV2.2
            // PV2_PHIN positions 1 to 49. Position 3 attaches codedEntryFieldDict with a count of
            // 6; the rest are flat and 'o'.
            fieldDict.Add("PV2_PHIN Admit Reason", new FieldType("pv2_phin", 3, 6, 'o', codedEntryFieldDict));  //--PV2.3
            fieldDict.Add("PV2_PHIN Transfer Reason", new FieldType("pv2_phin", 4, 2, 'o'));  //--PV2.4
            fieldDict.Add("PV2_PHIN Patient Valuables", new FieldType("pv2_phin", 5, 1, 'o'));  //--PV2.5
            fieldDict.Add("PV2_PHIN Patient Valuables Location", new FieldType("pv2_phin", 6, 1, 'o'));  //-PV2.6
            fieldDict.Add("PV2_PHIN Visit User Code", new FieldType("pv2_phin", 7, 1, 'o'));  //-PV2.7
            fieldDict.Add("PV2_PHIN Expected Admit Date", new FieldType("pv2_phin", 8, 1, 'o'));  //-PV2.8
            fieldDict.Add("PV2_PHIN Expected Discharge Date", new FieldType("pv2_phin", 9, 1, 'o'));  //-PV2.9
            fieldDict.Add("PV2_PHIN Estimated Length of Inpatient Stay", new FieldType("pv2_phin", 10, 1, 'o'));  //-PV2.10
            fieldDict.Add("PV2_PHIN Actual Length of Inpatient Stay", new FieldType("pv2_phin", 11, 1, 'o'));  //-PV2.11
            fieldDict.Add("PV2_PHIN Visit Description", new FieldType("pv2_phin", 12, 1, 'o')); //-PV2.12
            fieldDict.Add("PV2_PHIN Referral Source Code", new FieldType("pv2_phin", 13, 1, 'o')); //-PV2.13
            fieldDict.Add("PV2_PHIN Previous Service Date", new FieldType("pv2_phin", 14, 1, 'o'));//-PV2.14
            fieldDict.Add("PV2_PHIN Employment Illness Related Indicator", new FieldType("pv2_phin", 15, 1, 'o')); //-PV2.15
            fieldDict.Add("PV2_PHIN Purge Status Code", new FieldType("pv2_phin", 16, 1, 'o')); //-PV2.16
            fieldDict.Add("PV2_PHIN Purge Status Date", new FieldType("pv2_phin", 17, 1, 'o')); //-PV2.17
            fieldDict.Add("PV2_PHIN Special Program Code", new FieldType("pv2_phin", 18, 1, 'o')); //-PV2.18
            fieldDict.Add("PV2_PHIN Retention Indicator", new FieldType("pv2_phin", 19, 1, 'o')); //-PV2.19
            fieldDict.Add("PV2_PHIN Expected Number of Insurance Plans", new FieldType("pv2_phin", 20, 1, 'o')); //-PV2.20
            fieldDict.Add("PV2_PHIN Visit public staticity Code", new FieldType("pv2_phin", 21, 1, 'o')); //-PV2.21
            fieldDict.Add("PV2_PHIN Visit Protection Indicator", new FieldType("pv2_phin", 22, 1, 'o')); //-PV2.22
            fieldDict.Add("PV2_PHIN Clinic Organization Name", new FieldType("pv2_phin", 23, 1, 'o')); //-PV2.23
            fieldDict.Add("PV2_PHIN Patient Status Code", new FieldType("pv2_phin", 24, 1, 'o')); //-PV2.24
            fieldDict.Add("PV2_PHIN Visit Priority Code", new FieldType("pv2_phin", 25, 1, 'o')); //-PV2.25
            fieldDict.Add("PV2_PHIN Previous Treatment Date", new FieldType("pv2_phin", 26, 1, 'o')); //-PV2.26
            fieldDict.Add("PV2_PHIN Expected Discharge Disposition", new FieldType("pv2_phin", 27, 1, 'o')); //-PV2.27
            fieldDict.Add("PV2_PHIN Signature on File Date", new FieldType("pv2_phin", 28, 1, 'o')); //-PV2.28
            fieldDict.Add("PV2_PHIN First Similar Illness Date", new FieldType("pv2_phin", 29, 1, 'o')); //-PV2.29
            fieldDict.Add("PV2_PHIN Patient Charge Adjustment Code", new FieldType("pv2_phin", 30, 1, 'o')); //-PV2.30
            fieldDict.Add("PV2_PHIN Recurring Service Code", new FieldType("pv2_phin", 31, 1, 'o')); //-PV2.31
            fieldDict.Add("PV2_PHIN Billing Media Cache", new FieldType("pv2_phin", 32, 1, 'o')); //-PV2.32
            fieldDict.Add("PV2_PHIN Expected Surgery Date and Time", new FieldType("pv2_phin", 33, 1, 'o')); //-PV2.33
            fieldDict.Add("PV2_PHIN Military Partnership Code", new FieldType("pv2_phin", 34, 1, 'o')); //-PV2.34
            fieldDict.Add("PV2_PHIN Military Non-Availability Code", new FieldType("pv2_phin", 35, 1, 'o')); //-PV2.35
            fieldDict.Add("PV2_PHIN Newborn Baby Indicator", new FieldType("pv2_phin", 36, 1, 'o')); //-PV2.36
            fieldDict.Add("PV2_PHIN Baby  Detained Indicator", new FieldType("pv2_phin", 37, 1, 'o')); //-PV2.37
            fieldDict.Add("PV2_PHIN Mode of Arrival Code", new FieldType("pv2_phin", 38, 1, 'o')); //-PV2.38
            fieldDict.Add("PV2_PHIN Recreational Drug Use Code", new FieldType("pv2_phin", 39, 1, 'o')); //-PV2.39
            fieldDict.Add("PV2_PHIN Admission Level of Care Code", new FieldType("pv2_phin", 40, 1, 'o')); //-PV2.40
            fieldDict.Add("PV2_PHIN Precaution Code", new FieldType("pv2_phin", 41, 1, 'o')); //-PV2.41
            fieldDict.Add("PV2_PHIN Patient Condition Code", new FieldType("pv2_phin", 42, 1, 'o')); //-PV2.42
            fieldDict.Add("PV2_PHIN Living Will Code", new FieldType("pv2_phin", 43, 1, 'o')); //-PV2.43
            fieldDict.Add("PV2_PHIN Organ Donor Code", new FieldType("pv2_phin", 44, 1, 'o')); //-PV2.44
            fieldDict.Add("PV2_PHIN Advance Directive Code", new FieldType("pv2_phin", 45, 1, 'o')); //-PV2.45
            fieldDict.Add("PV2_PHIN Patient Status Effective Date", new FieldType("pv2_phin", 46, 1, 'o')); //-PV2.46
            fieldDict.Add("PV2_PHIN Expected LOA Return Date-Time", new FieldType("pv2_phin", 47, 1, 'o')); //-PV2.47
            fieldDict.Add("PV2_PHIN Expected Pre-admission Testing Date-Time", new FieldType("pv2_phin", 48, 1, 'o')); //-PV2.48
            fieldDict.Add("PV2_PHIN Notify Clergy Code", new FieldType("pv2_phin", 49, 1, 'o')); //-PV2.49

            //------------------------------------------------al1 Segment--------------------------------------------
            fieldDict.Add("AL1 Set ID - AL1", new FieldType("al1", 1, 1, 'r'));
            fieldDict.Add("AL1 Allergy Type", new FieldType("al1", 2, 1, 'r'));
            fieldDict.Add("AL1 Allergy Code", new FieldType("al1", 3, 3, 'r', allergyCodeField));
            fieldDict.Add("AL1 Allergy Severity", new FieldType("al1", 4, 1, 'o'));
            fieldDict.Add("AL1 Allergy Reaction", new FieldType("al1", 5, 1, 'o'));
            fieldDict.Add("AL1 Identification Date", new FieldType("al1", 6, 1, 'o'));

            //------------------------------------------------obx Segment--------------------------------------------
            fieldDict.Add("OBX Set ID", new FieldType("obx", 1, 1, 'r'));
            fieldDict.Add("OBX Value Type", new FieldType("obx", 2, 1, 'r'));
            fieldDict.Add("OBX Observation Identifier", new FieldType("obx", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("OBX Observation Sub-ID", new FieldType("obx", 4, 1, 'r'));
            // Passes the List of six OBX tables instead of a single dictionary, with a count of 0.
            // Which table applies is left to the caller, which can pick it by list index (0 HD, 1
            // TS, 2 TX, 3 NM, 4 CWE, 5 XAD); the obx_phin entry shares the same list instance.
            fieldDict.Add("OBX Observation Value", new FieldType("obx", 5, 0, 'r', obxObservationValueDictList));
            fieldDict.Add("OBX Units", new FieldType("obx", 6, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("OBX References Range", new FieldType("obx", 7, 1, 'o'));
            fieldDict.Add("OBX Abnormal Flags", new FieldType("obx", 8, 1, 'o'));
            fieldDict.Add("OBX Probability", new FieldType("obx", 9, 1, 'o'));
            fieldDict.Add("OBX Nature of Abnormal Test", new FieldType("obx", 10, 1, 'o'));
            fieldDict.Add("OBX Observation Result Status", new FieldType("obx", 11, 1, 'r'));
            fieldDict.Add("OBX Effective Date of Reference Range", new FieldType("obx", 12, 1, 'o'));
            fieldDict.Add("OBX User Defined Access Checks", new FieldType("obx", 13, 1, 'o'));
            fieldDict.Add("OBX Date-Time of the Observation", new FieldType("obx", 14, 1, 'o'));
            fieldDict.Add("OBX Producer's ID", new FieldType("obx", 15, 1, 'o'));
            fieldDict.Add("OBX Responsible Observer", new FieldType("obx", 16, 1, 'o'));
            fieldDict.Add("OBX Observation Method", new FieldType("obx", 17, 6, 'o', codedEntryFieldDict));

            /*
                Equipment instance identifier is a unique
                ID for a specific piece of equipment (analyzer, etc.) that produced a result.
                This is intended for use in conjunction with workstation log-on to bring equipment trouble shooting
                information into the clinical record of patients (e.g. was there an error event associated
                with the result, had the device been serviced recently, was proper temperature maintained
                during the analysis, and the validation of the instrument).
                This field should be populated for all tests executed by automated instrumentation. The results populated in
                the OBX-5 Observation Value field may be a coded value. As such, the values may not reference the
                instrument.
                Without the equipment identifier you cant know the maintenance schedule, the location, or other
                characteristics that might be associated with a measurement. This uniquely identifies the instrument.
            */
            fieldDict.Add("OBX Equipment Instance Identifier", new FieldType("obx", 18, 1, 'o'));

            /*
                Analysis date/times identify the time/date range of results acquisition. The start time is when the
                measurement is acquired, the end time is included to give the acquisition duration for the measurement. This
                field should be populated for all tests executed by automated instrumentation.
            */
            fieldDict.Add("OBX Date-Time of the Analysis", new FieldType("obx", 19, 1, 'o'));


            //---------------------------------------------------obx_phin Segment-----------------------------------------
            fieldDict.Add("OBX_PHIN Set ID", new FieldType("obx_phin", 1, 1, 'o'));
            fieldDict.Add("OBX_PHIN Value Type", new FieldType("obx_phin", 2, 1, 'r'));
            fieldDict.Add("OBX_PHIN Observation Identifier", new FieldType("obx_phin", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("OBX_PHIN Observation Sub-ID", new FieldType("obx_phin", 4, 1, 'o'));
            // Same List instance and count 0 as "OBX Observation Value"; only the tag and code
            // letter differ.
            fieldDict.Add("OBX_PHIN Observation Value", new FieldType("obx_phin", 5, 0, 'o', obxObservationValueDictList));
            fieldDict.Add("OBX_PHIN Units", new FieldType("obx_phin", 6, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("OBX_PHIN References Range", new FieldType("obx_phin", 7, 1, 'o'));
            fieldDict.Add("OBX_PHIN Abnormal Flags", new FieldType("obx_phin", 8, 1, 'o'));
            fieldDict.Add("OBX_PHIN Probability", new FieldType("obx_phin", 9, 1, 'o'));
            fieldDict.Add("OBX_PHIN Nature of Abnormal Test", new FieldType("obx_phin", 10, 1, 'o'));
            fieldDict.Add("OBX_PHIN Observation Result Status", new FieldType("obx_phin", 11, 1, 'r'));
            fieldDict.Add("OBX_PHIN Effective Date of Reference Range", new FieldType("obx_phin", 12, 1, 'o'));
            fieldDict.Add("OBX_PHIN User Defined Access Checks", new FieldType("obx_phin", 13, 1, 'o'));
            fieldDict.Add("OBX_PHIN Date-Time of the Observation", new FieldType("obx_phin", 14, 1, 'o'));
            fieldDict.Add("OBX_PHIN Producer's ID", new FieldType("obx_phin", 15, 1, 'o'));
            fieldDict.Add("OBX_PHIN Responsible Observer", new FieldType("obx_phin", 16, 1, 'o'));
            fieldDict.Add("OBX_PHIN Observation Method", new FieldType("obx_phin", 17, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("OBX_PHIN Equipment Instance Identifier", new FieldType("obx_phin", 18, 1, 'o'));
            fieldDict.Add("OBX_PHIN Date-Time of the Analysis", new FieldType("obx_phin", 19, 1, 'o'));

            //-----------------------------------------------------dg1_phin Segment----------------------------------------------
            fieldDict.Add("DG1_PHIN Set ID", new FieldType("dg1_phin", 1, 1, 'r'));
            fieldDict.Add("DG1_PHIN Diagnosis Coding Method", new FieldType("dg1_phin", 2, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Code", new FieldType("dg1_phin", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("DG1_PHIN Diagnosis Description", new FieldType("dg1_phin", 4, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Date and Time", new FieldType("dg1_phin", 5, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Type", new FieldType("dg1_phin", 6, 1, 'r'));
            fieldDict.Add("DG1_PHIN Major Diagnostic Category (MDB)", new FieldType("dg1_phin", 7, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnostic Related Group", new FieldType("dg1_phin", 8, 1, 'o'));
            fieldDict.Add("DG1_PHIN DRG Approval Indicator", new FieldType("dg1_phin", 9, 1, 'o'));
            fieldDict.Add("DG1_PHIN DRG Group Review Code", new FieldType("dg1_phin", 10, 1, 'o'));
            fieldDict.Add("DG1_PHIN Outlier Type", new FieldType("dg1_phin", 11, 1, 'o'));
            fieldDict.Add("DG1_PHIN Outlier Days", new FieldType("dg1_phin", 12, 1, 'o'));
            fieldDict.Add("DG1_PHIN Outlier Cost", new FieldType("dg1_phin", 13, 1, 'o'));
            fieldDict.Add("DG1_PHIN Grouper Version and Type", new FieldType("dg1_phin", 14, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Priority", new FieldType("dg1_phin", 15, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosing Clinician", new FieldType("dg1_phin", 16, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Classification", new FieldType("dg1_phin", 17, 1, 'o'));
            fieldDict.Add("DG1_PHIN Confidential Indicator", new FieldType("dg1_phin", 18, 1, 'o'));
            fieldDict.Add("DG1_PHIN Attestation Date/Time", new FieldType("dg1_phin", 19, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Identifier", new FieldType("dg1_phin", 20, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Action Code", new FieldType("dg1_phin", 21, 1, 'o'));

            //----------------------------------------------------pr1_phin Segment----------------------------------------------
            fieldDict.Add("PR1_PHIN Set ID - PR1_PHIN", new FieldType("pr1_phin", 1, 1, 'r')); //PR1.1
            fieldDict.Add("PR1_PHIN Procedure Coding Method", new FieldType("pr1_phin", 2, 1, 'o'));  //PR1.2
            fieldDict.Add("PR1_PHIN Procedure Code", new FieldType("pr1_phin", 3, 6, 'r', codedEntryFieldDict));  //PR1.3
            fieldDict.Add("PR1_PHIN Procedure Description", new FieldType("pr1_phin", 4, 1, 'o'));  //PR1.4
            fieldDict.Add("PR1_PHIN Procedure Date/Time", new FieldType("pr1_phin", 5, 1, 'r'));//PR1.5
            fieldDict.Add("PR1_PHIN Procedure Funtional Type", new FieldType("pr1_phin", 6, 1, 'o'));  //PR1.6
            fieldDict.Add("PR1_PHIN Procedure Minutes", new FieldType("pr1_phin", 7, 1, 'o')); //PR1.7
            fieldDict.Add("PR1_PHIN Anesthesiologist", new FieldType("pr1_phin", 8, 1, 'o')); //PR1.8
            fieldDict.Add("PR1_PHIN Anesthesia Code", new FieldType("pr1_phin", 9, 1, 'o'));  //PR1.9
            fieldDict.Add("PR1_PHIN Anesthesia Minutes", new FieldType("pr1_phin", 10, 1, 'o')); //PR1.10
            fieldDict.Add("PR1_PHIN Surgeon", new FieldType("pr1_phin", 11, 1, 'o')); //PR1.11
            fieldDict.Add("PR1_PHIN Procedure Practitioner", new FieldType("pr1_phin", 12, 1, 'o')); //PR1.12
            fieldDict.Add("PR1_PHIN Consent Code", new FieldType("pr1_phin", 13, 1, 'o')); //PR1.13
            fieldDict.Add("PR1_PHIN Procedure Priority", new FieldType("pr1_phin", 14, 1, 'o')); //PR1.14
            fieldDict.Add("PR1_PHIN Associated Diagnosis Code", new FieldType("pr1_phin", 15, 1, 'o')); //PR1.15
            fieldDict.Add("PR1_PHIN Procedure Code Modifier", new FieldType("pr1_phin", 16, 1, 'o'));  //PR1.16
            fieldDict.Add("PR1_PHIN Procedure DRG Type", new FieldType("pr1_phin", 17, 1, 'o'));//PR1.17
            fieldDict.Add("PR1_PHIN Tissue Type Code", new FieldType("pr1_phin", 18, 1, 'o'));//PR1.18
            fieldDict.Add("PR1_PHIN Procedure Identifier", new FieldType("pr1_phin", 19, 1, 'o'));//PR1.19
            fieldDict.Add("PR1_PHIN Procedure Action Code", new FieldType("pr1_phin", 20, 1, 'o'));//PR1.20

            //-------------------------------------------------gt1 Segment---------------------------------
            fieldDict.Add("GT1 Set ID", new FieldType("gt1", 1, 1, 'r')); //gt1.1
            fieldDict.Add("GT1 Guarantor Number", new FieldType("gt1", 2, 1, 'o'));  //gt1.2
            // Attaches nameField (14 entries) with a count of 6, so in this case the count does
            // not equal the nested table's size.
            fieldDict.Add("GT1 Guarantor Name", new FieldType("gt1", 3, 6, 'r', nameField));//gt1.3
            fieldDict.Add("GT1 Guarantor Spouse Name", new FieldType("gt1", 4, 1, 'n')); //GT1.4
            // Count 9 equals addressField's nine entries; the employer address at position 17
            // shares the same instance.
            fieldDict.Add("GT1 Guarantor Address", new FieldType("gt1", 5, 9, 'o', addressField)); //GT1.5
            fieldDict.Add("GT1 Guarantor Phone Number - Home", new FieldType("gt1", 6, 1, 'o'));  //GT1.6
            fieldDict.Add("GT1 Guarantor Phone Number - Business", new FieldType("gt1", 7, 1, 'o')); //GT1.7
            fieldDict.Add("GT1 Guarantor Date of Birth", new FieldType("gt1", 8, 1, 'o')); //GT1.8
            fieldDict.Add("GT1 Guarantor Sex", new FieldType("gt1", 9, 1, 'o'));  //GT1.9
            fieldDict.Add("GT1 Guarantor Type", new FieldType("gt1", 10, 1, 'n'));//GT1.10
            fieldDict.Add("GT1 Guarantor Relationship", new FieldType("gt1", 11, 1, 'r'));//GT1.11
            fieldDict.Add("GT1 Guarantor SSN", new FieldType("gt1", 12, 1, 'o'));   //--GT1.12
            fieldDict.Add("GT1 Guarantor Date-Begin", new FieldType("gt1", 13, 1, 'n'));   //GT1.13
            fieldDict.Add("GT1 Guarantor Date-End", new FieldType("gt1", 14, 1, 'n')); //-GT1.14
            fieldDict.Add("GT1 Guarantor Priority", new FieldType("gt1", 15, 1, 'n')); //--GT1.15
            fieldDict.Add("GT1 Guarantor Employer Name", new FieldType("gt1", 16, 1, 'o')); //--GT1.16
            fieldDict.Add("GT1 Guarantor Employer Address", new FieldType("gt1", 17, 9, 'o', addressField)); //GT1.17
            fieldDict.Add("GT1 Guarantor Employer Phone", new FieldType("gt1", 18, 1, 'o')); //--GT1.18
            fieldDict.Add("GT1 Guarantor Employee ID Number", new FieldType("gt1", 19, 1, 'o'));//--GT1.19

            // The only call in the method using the three-argument FieldType constructor; no code
            // letter is passed, so this entry gets whatever default that constructor sets.
            fieldDict.Add("GT1 Guarantor Employment Status", new FieldType("gt1", 20, 1));//--GT1.20

            // Nests the eight-entry organizationField with a count of 8, coded 'n' like every
            // component inside it.
            fieldDict.Add("GT1 Guarantor Organization", new FieldType("gt1", 21, 8, 'n', organizationField)); //GT1.21
            fieldDict.Add("GT1 Guarantor Billing Hold Flag", new FieldType("gt1", 22, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Credit Rating Code", new FieldType("gt1", 23, 1, 'n')); //-GT1.23
            fieldDict.Add("GT1 Guarantor Death Date/Time", new FieldType("gt1", 24, 1, 'n'));  //-GT1.24
            fieldDict.Add("GT1 Guarantor Death Indicator", new FieldType("gt1", 25, 1, 'n')); //-GT1.25
            fieldDict.Add("GT1 Gurantor Charge Adjustment Code", new FieldType("gt1", 26, 1, 'n')); //-GT1.26
            fieldDict.Add("GT1 Guarantor House Annual Income", new FieldType("gt1", 27, 1, 'n')); //GT1.27
            fieldDict.Add("GT1 Guarantor Household Size", new FieldType("gt1", 28, 1, 'n')); //-GT1.28
            fieldDict.Add("GT1 Guarantor or Employer ID Number", new FieldType("gt1", 29, 1, 'o')); //-GT1.29
            fieldDict.Add("GT1 Guarantor Marital Status Code", new FieldType("gt1", 30, 1, 'o')); //--GT1.30
            fieldDict.Add("GT1 Guarantor Hire Effective Date", new FieldType("gt1", 31, 1, 'n'));    //GT1.31
            fieldDict.Add("GT1 Employment Stop Date", new FieldType("gt1", 32, 1, 'n'));    //GT1.32
            fieldDict.Add("GT1 Living Dependency", new FieldType("gt1", 33, 1, 'n')); //--GT1.33
            fieldDict.Add("GT1 Ambulatory Status", new FieldType("gt1", 34, 1, 'n')); //--GT1.34
            fieldDict.Add("GT1 Citizenship", new FieldType("gt1", 35, 1, 'o')); //GT1.35
            fieldDict.Add("GT1 Primary Language", new FieldType("gt1", 36, 1, 'o')); //GT1.36
            fieldDict.Add("GT1 Living Arrangement", new FieldType("gt1", 37, 1, 'n'));//GT1.37
            fieldDict.Add("GT1 public staticity Indicator", new FieldType("gt1", 38, 1, 'o'));
            fieldDict.Add("GT1 Protection Indicator", new FieldType("gt1", 39, 1, 'o'));
            fieldDict.Add("GT1 Student Indicator", new FieldType("gt1", 40, 1, 'o'));
            fieldDict.Add("GT1 Religion", new FieldType("gt1", 41, 1, 'o'));
            fieldDict.Add("GT1 Mother's Maiden Name", new FieldType("gt1", 42, 1, 'o'));
            fieldDict.Add("GT1 Nationality", new FieldType("gt1", 43, 1, 'o'));
            fieldDict.Add("GT1 Ethnic Group", new FieldType("gt1", 44, 1, 'n')); //-GT1.44
            fieldDict.Add("GT1 Contact Person Name", new FieldType("gt1", 45, 1, 'n'));//GT1.45
            fieldDict.Add("GT1 Contact Person Phone", new FieldType("gt1", 46, 1, 'n')); //-GT1.46
            fieldDict.Add("GT1 Contact Reason", new FieldType("gt1", 47, 1, 'n'));  //-GT1.47
            fieldDict.Add("GT1 Contact Relatioshipship", new FieldType("gt1", 48, 1, 'n')); //-GT1.48
            fieldDict.Add("GT1 Job Title", new FieldType("gt1", 49, 1, 'n')); //-GT1.49
            // Position 50 nests jobCodeField (two entries, count 2); the next entries continue at
            // 51 rather than skipping positions for the components.
            fieldDict.Add("GT1 Job Code", new FieldType("gt1", 50, 2, 'n', jobCodeField)); //-GT1.50, 51, 52, 53
            fieldDict.Add("GT1 Guarantor Employer Organization Name", new FieldType("gt1", 51, 1, 'n'));   //-GT1.54
            fieldDict.Add("GT1 Handicap", new FieldType("gt1", 52, 1, 'n')); //-GT1.55
            fieldDict.Add("GT1 Job Status", new FieldType("gt1", 53, 1, 'n'));  //-GT1.56
            // Position 54 nests financialClassField with a count of 2, matching its two entries.
            fieldDict.Add("GT1 Guarantor Financial Class", new FieldType("gt1", 54, 2, 'n', financialClassField));    //GT1.57
            fieldDict.Add("GT1 Guarantor Race", new FieldType("gt1", 55, 1, 'o')); //-GT1.58

            //------------------------------------------------------in1_phin Segment------------------------------------------
            fieldDict.Add("IN1_PHIN Set ID", new FieldType("in1_phin", 1, 1, 'r'));
            fieldDict.Add("IN1_PHIN Insurance Plan ID", new FieldType("in1_phin", 2, 1, 'r'));
            fieldDict.Add("IN1_PHIN Insurance Company ID", new FieldType("in1_phin", 3, 1, 'r'));
            fieldDict.Add("IN1_PHIN Insurance Company Name", new FieldType("in1_phin", 4, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insurance Company Address", new FieldType("in1_phin", 5, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insurance Company Contact Person", new FieldType("in1_phin", 6, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insurance Company Phone Number", new FieldType("in1_phin", 7, 1, 'o'));
            fieldDict.Add("IN1_PHIN Group Number", new FieldType("in1_phin", 8, 1, 'o'));
            fieldDict.Add("IN1_PHIN Group Name", new FieldType("in1_phin", 9, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's Group Employer ID", new FieldType("in1_phin", 10, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's Group Employer Name", new FieldType("in1_phin", 11, 1, 'o'));
            fieldDict.Add("IN1_PHIN Plan Effective Date/Time", new FieldType("in1_phin", 12, 1, 'o'));
            fieldDict.Add("IN1_PHIN Plan Expiration Date", new FieldType("in1_phin", 13, 1, 'o'));
            fieldDict.Add("IN1_PHIN Authorization Information", new FieldType("in1_phin", 14, 1, 'o'));
            fieldDict.Add("IN1_PHIN Plan Type", new FieldType("in1_phin", 15, 1, 'o'));
            fieldDict.Add("IN1_PHIN Name of Insured", new FieldType("in1_phin", 16, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's Relationship to Patient", new FieldType("in1_phin", 17, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's Date of Birth", new FieldType("in1_phin", 18, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's Address", new FieldType("in1_phin", 19, 1, 'o'));
            fieldDict.Add("IN1_PHIN Assignment of Benefits", new FieldType("in1_phin", 20, 1, 'o'));
            fieldDict.Add("IN1_PHIN Coordination of Benefits", new FieldType("in1_phin", 21, 1, 'o'));
            fieldDict.Add("IN1_PHIN Coordination of Benefits Policy", new FieldType("in1_phin", 22, 1, 'o'));
            fieldDict.Add("IN1_PHIN Notice of Admission Code", new FieldType("in1_phin", 23, 1, 'o'));
            fieldDict.Add("IN1_PHIN Notice of Admission Date", new FieldType("in1_phin", 24, 1, 'o'));
            fieldDict.Add("IN1_PHIN Report Eligibility Code", new FieldType("in1_phin", 25, 1, 'o'));
            fieldDict.Add("IN1_PHIN Report Eligibility Date", new FieldType("in1_phin", 26, 1, 'o'));
            fieldDict.Add("IN1_PHIN Release Information Code", new FieldType("in1_phin", 27, 1, 'o'));
            fieldDict.Add("IN1_PHIN Pre-admit Certification", new FieldType("in1_phin", 28, 1, 'o'));
            fieldDict.Add("IN1_PHIN Verification Date/Time", new FieldType("in1_phin", 29, 1, 'o'));
            fieldDict.Add("IN1_PHIN Verification By", new FieldType("in1_phin", 30, 1, 'o'));
            fieldDict.Add("IN1_PHIN Type of Agreement Code", new FieldType("in1_phin", 31, 1, 'o'));
            fieldDict.Add("IN1_PHIN Billing Status", new FieldType("in1_phin", 32, 1, 'o'));
            fieldDict.Add("IN1_PHIN Lifetime Reserve Days", new FieldType("in1_phin", 33, 1, 'o'));
            fieldDict.Add("IN1_PHIN Delay Before Life Reserve Day", new FieldType("in1_phin", 34, 1, 'o'));
            fieldDict.Add("IN1_PHIN Company Plan Code", new FieldType("in1_phin", 35, 1, 'o'));
            fieldDict.Add("IN1_PHIN Policy Number", new FieldType("in1_phin", 36, 1, 'o'));
            fieldDict.Add("IN1_PHIN Policy Deductible", new FieldType("in1_phin", 37, 1, 'o'));
            fieldDict.Add("IN1_PHIN Policy Limit - Maximum Amount", new FieldType("in1_phin", 38, 1, 'o'));
            fieldDict.Add("IN1_PHIN Policy Limit - Maximum Days", new FieldType("in1_phin", 39, 1, 'o'));
            fieldDict.Add("IN1_PHIN Room Rate - Semi-public static", new FieldType("in1_phin", 40, 1, 'o'));
            fieldDict.Add("IN1_PHIN Room Rate - public static", new FieldType("in1_phin", 41, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's Employment Status", new FieldType("in1_phin", 42, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's Sex", new FieldType("in1_phin", 43, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's Employer Address", new FieldType("in1_phin", 44, 1, 'o'));
            fieldDict.Add("IN1_PHIN Verification Address", new FieldType("in1_phin", 45, 1, 'o'));
            fieldDict.Add("IN1_PHIN Prior Insurance Plan ID", new FieldType("in1_phin", 46, 1, 'o'));
            fieldDict.Add("IN1_PHIN Coverage Type", new FieldType("in1_phin", 47, 1, 'o'));
            fieldDict.Add("IN1_PHIN Handicap", new FieldType("in1_phin", 48, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured's ID Number", new FieldType("in1_phin", 49, 1, 'o'));
            fieldDict.Add("IN1_PHIN Signature Code", new FieldType("in1_phin", 50, 1, 'o'));
            fieldDict.Add("IN1_PHIN Signature Code Date", new FieldType("in1_phin", 51, 1, 'o'));
            fieldDict.Add("IN1_PHIN Insured Birth Place", new FieldType("in1_phin", 52, 1, 'o'));
            fieldDict.Add("IN1_PHIN VIP Indicator", new FieldType("in1_phin", 53, 1, 'o'));

            //-----------------------------------------------------------in2 Segment-----------------------------------
            fieldDict.Add("IN2 Insured's Employee ID", new FieldType("in2", 1, 1, 'o'));
            fieldDict.Add("IN2 Insured's SSN", new FieldType("in2", 2, 1, 'o')); //IN2.2
            // Nests employerIdAndNameField with a count of 2 equal to its two entries.
            fieldDict.Add("IN2 Insured's Employee ID and Name", new FieldType("in2", 3, 2, 'o', employerIdAndNameField)); //IN2.3~~IN2.4
            fieldDict.Add("IN2 Employer Information Data", new FieldType("in2", 4, 1, 'n'));
            fieldDict.Add("IN2 Mail Claim Party", new FieldType("in2", 5, 1, 'n'));
            fieldDict.Add("IN2 Medicare Health Insurance Card Number", new FieldType("in2", 6, 1, 'n'));  //IN2.6
            fieldDict.Add("IN2 Medicaid Case Name", new FieldType("in2", 7, 1, 'n')); //IN2.7
            fieldDict.Add("IN2 Medicaid Case Number", new FieldType("in2", 8, 1, 'n')); //IN2.8
            fieldDict.Add("IN2 Champus Sponsor Name", new FieldType("in2", 9, 1, 'n'));  //IN2.9
            fieldDict.Add("IN2 Champus ID Number", new FieldType("in2", 10, 1, 'n')); //IN2.10
            fieldDict.Add("IN2 Dependent of Champus Recipient", new FieldType("in2", 11, 1, 'n')); //IN2.11
            fieldDict.Add("IN2 Champus Organization", new FieldType("in2", 12, 1, 'n'));   //IN2.12
            fieldDict.Add("IN2 Champus Station", new FieldType("in2", 13, 1, 'n')); //IN2.13
            fieldDict.Add("IN2 Champus Service", new FieldType("in2", 14, 1, 'n'));  //IN2.14
            fieldDict.Add("IN2 Champus Rank/Grade", new FieldType("in2", 15, 1, 'n'));    //IN2.15
            fieldDict.Add("IN2 Champus Status", new FieldType("in2", 16, 1, 'n'));  //IN2.16
            fieldDict.Add("IN2 Champus Retire Date", new FieldType("in2", 17, 1, 'n'));   //IN2.17
            fieldDict.Add("IN2 Champus Non-Avail Cert on File", new FieldType("in2", 18, 1, 'n'));   //IN2.18
            fieldDict.Add("IN2 Baby Coverage", new FieldType("in2", 19, 1, 'n'));   //IN2.19
            fieldDict.Add("IN2 Combine Baby Bill", new FieldType("in2", 20, 1, 'n'));  //IN2.20
            fieldDict.Add("IN2 Blood Deductible", new FieldType("in2", 21, 1, 'n'));   //IN2.21
            fieldDict.Add("IN2 Special Coverage Approval Number", new FieldType("in2", 22, 1, 'n'));   //IN2.22
            fieldDict.Add("IN2 Special Coverage Approval Title", new FieldType("in2", 23, 1, 'n')); //IN2.23
            fieldDict.Add("IN2 Non-Covered Insurance Code", new FieldType("in2", 24, 1, 'n'));    //IN2.24
            fieldDict.Add("IN2 Payor ID", new FieldType("in2", 25, 1, 'n'));    //IN2.25
            fieldDict.Add("IN2 Payor Sub ID", new FieldType("in2", 26, 1, 'n')); //IN2.26
            fieldDict.Add("IN2 Eligibility Source", new FieldType("in2", 27, 1, 'n'));  //IN2.27
            // Positions 28 and 29 both attach the same typeAmountField instance with a count of 3.
            fieldDict.Add("IN2 Room Coverage Type/Amount", new FieldType("in2", 28, 3, 'n', typeAmountField));  //IN2.28 ~ 2.30
            fieldDict.Add("IN2 Policy Type/Amount", new FieldType("in2", 29, 3, 'n', typeAmountField));   //IN2.29 ~ 2.31
            fieldDict.Add("IN2 Daily Deductible", new FieldType("in2", 30, 1, 'n'));   //IN2.32

            fieldDict.Add("IN2 Living Dependency", new FieldType("in2", 31, 1, 'n'));  //IN2.34

            fieldDict.Add("IN2 Ambulatory Status", new FieldType("in2", 32, 1, 'n')); //IN2.35

            fieldDict.Add("IN2 Citizenship", new FieldType("in2", 33, 1, 'o'));
            fieldDict.Add("IN2 Primary Language", new FieldType("in2", 34, 1, 'o'));
            fieldDict.Add("IN2 Living Arrangment", new FieldType("in2", 35, 1, 'n'));   //IN2.38~
            fieldDict.Add("IN2 public staticity Indicator", new FieldType("in2", 36, 1, 'o'));
            fieldDict.Add("IN2 Protection Indicator", new FieldType("in2", 37, 1, 'o'));
            fieldDict.Add("IN2 Student Indicator", new FieldType("in2", 38, 1, 'o'));
            fieldDict.Add("IN2 Religion", new FieldType("in2", 39, 1, 'o'));
            fieldDict.Add("IN2 Mother's Maiden Name", new FieldType("in2", 40, 1, 'o'));
            fieldDict.Add("IN2 Nationality", new FieldType("in2", 41, 1, 'o'));
            fieldDict.Add("IN2 Ethnic Group", new FieldType("in2", 42, 1, 'n'));
            fieldDict.Add("IN2 Marital Status", new FieldType("in2", 43, 1, 'o'));
            fieldDict.Add("IN2 Insured Employment Start", new FieldType("in2", 44, 1, 'n'));
            fieldDict.Add("IN2 Insured Employment Stop", new FieldType("in2", 45, 1, 'n'));
            fieldDict.Add("IN2 Job Title", new FieldType("in2", 46, 1, 'o'));
            fieldDict.Add("IN2 Job", new FieldType("in2", 47, 1, 'n'));
            fieldDict.Add("IN2 Job Status", new FieldType("in2", 48, 1, 'n'));
            fieldDict.Add("IN2 Employer Contact Person", new FieldType("in2", 49, 1, 'n'));
            fieldDict.Add("IN2 Employer Contact Phone", new FieldType("in2", 50, 1, 'n'));
            fieldDict.Add("IN2 Employer Contact Reason", new FieldType("in2", 51, 1, 'n'));
            fieldDict.Add("IN2 Insured Contact Person", new FieldType("in2", 52, 1, 'n'));
            fieldDict.Add("IN2 Insured Contact Phone", new FieldType("in2", 53, 1, 'n'));
            fieldDict.Add("IN2 Insured Contact Reason", new FieldType("in2", 54, 1, 'n')); //IN2.54

            fieldDict.Add("IN2 Relationship to Patient Start Date", new FieldType("in2", 55, 1, 'n'));  //IN2.55

            fieldDict.Add("IN2 Relationship to Patient Stop Date", new FieldType("in2", 56, 1, 'n')); //IN2.56
            fieldDict.Add("IN2 Insurance Company Contact Reason", new FieldType("in2", 57, 1, 'n')); //IN2.57
            fieldDict.Add("IN2 Insurance Company Contact Phone", new FieldType("in2", 58, 1, 'n')); //IN2.58
            fieldDict.Add("IN2 Policy Scope", new FieldType("in2", 59, 1, 'n')); //IN2.59
            fieldDict.Add("IN2 Policy Source", new FieldType("in2", 60, 1, 'n')); //IN2.60
            fieldDict.Add("IN2 Patient Member Number", new FieldType("in2", 61, 1, 'n')); //IN2.61
            fieldDict.Add("IN2 Guarantor Relation to Insured", new FieldType("in2", 62, 1, 'n')); //IN2.62
            fieldDict.Add("IN2 Insured Home Phone Number", new FieldType("in2", 63, 1, 'o'));
            fieldDict.Add("IN2 Insured Employer Phone Number", new FieldType("in2", 64, 1, 'o'));
            fieldDict.Add("IN2 Military Handicapped Program Code", new FieldType("in2", 65, 1, 'n')); //IN2.65
            fieldDict.Add("IN2 Suspend Flag", new FieldType("in2", 66, 1, 'n')); //IN2.66
            fieldDict.Add("IN2 Copay Limit Flag", new FieldType("in2", 67, 1, 'n')); //IN2.67
            fieldDict.Add("IN2 Stop Loss Limit Flag", new FieldType("in2", 68, 1, 'n')); //IN2.68
            fieldDict.Add("IN2 Insured Organization Name and ID", new FieldType("in2", 69, 1, 'n'));   //IN2.69
            fieldDict.Add("IN2 Insured Employer Organization Name/ID", new FieldType("in2", 70, 1, 'n')); //IN2.70
            fieldDict.Add("IN2 Race", new FieldType("in2", 71, 1, 'o'));
            fieldDict.Add("IN2 Patient Relationship to Insured", new FieldType("in2", 72, 1, 'n'));   //IN2.72

            //--------------------------------------------------------nk1 Segment--------------------------------------------------
            fieldDict.Add("NK1 Set ID", new FieldType("nk1", 1, 1,'r' ));
            
            // NK1 positions 1 to 39. Name, relationship, address and phone attach nested tables
            // with counts of 14, 6, 14 and 12, each matching the attached table's entry count.
            fieldDict.Add("NK1 Name", new FieldType("nk1", 2, 14, 'r', nameExtFieldDict));
            
            //OID_0063
            fieldDict.Add("NK1 Relationship", new FieldType("nk1", 3, 6, 'r', codedEntryFieldDict));
            
            // Attaches addressExtFieldDict, so the NK1 address nests streetAddressFieldDict under
            // its first component, unlike the PID address, which uses patientAddressField.
            fieldDict.Add("NK1 Address", new FieldType("nk1", 4, 14, 'o', addressExtFieldDict));
            fieldDict.Add("NK1 Phone Number", new FieldType("nk1", 5, 12, 'o', extendedTelecommunicationNumber));
            fieldDict.Add("NK1 Business Phone Number", new FieldType("nk1", 6, 1, 'o'));
            fieldDict.Add("NK1 Contact Role", new FieldType("nk1", 7, 1, 'o'));
            fieldDict.Add("NK1 Start Date", new FieldType("nk1", 8, 1, 'o'));
            fieldDict.Add("NK1 End Date", new FieldType("nk1", 9, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin - Associated Parties Job Title", new FieldType("nk1", 10, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin - Associated Parties Job Code", new FieldType("nk1", 11, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin - Associated Parties Employeee Number", new FieldType("nk1", 12, 1, 'o'));
            fieldDict.Add("NK1 Organization Name", new FieldType("nk1", 13, 1, 'o'));
            fieldDict.Add("NK1 Marital Status", new FieldType("nk1", 14, 1, 'o'));
            fieldDict.Add("NK1 Administrative Sex", new FieldType("nk1", 15, 1, 'o'));
            fieldDict.Add("NK1 DateTime of Birth", new FieldType("nk1", 16, 1, 'o'));
            fieldDict.Add("NK1 Living Dependency", new FieldType("nk1", 17, 1, 'o'));
            fieldDict.Add("NK1 Ambulatory Status", new FieldType("nk1", 18, 1, 'o'));
            fieldDict.Add("NK1 Citizenship", new FieldType("nk1", 19, 1, 'o'));
            fieldDict.Add("NK1 Primary Language", new FieldType("nk1", 20, 1, 'o'));
            fieldDict.Add("NK1 Living Arrangement", new FieldType("nk1", 21, 1, 'o'));
            fieldDict.Add("NK1 public staticity Code", new FieldType("nk1", 22, 1, 'o'));
            fieldDict.Add("NK1 Protection Indicator", new FieldType("nk1", 23, 1, 'o'));
            fieldDict.Add("NK1 Student Indicator", new FieldType("nk1", 24, 1, 'o'));
            fieldDict.Add("NK1 Religion", new FieldType("nk1", 25, 1, 'o'));
            fieldDict.Add("NK1 Mothers Maiden Name", new FieldType("nk1", 26, 1, 'o'));
            fieldDict.Add("NK1 Nationality", new FieldType("nk1", 27, 1, 'o'));
            fieldDict.Add("NK1 Ethnic Group", new FieldType("nk1", 28, 1, 'o'));
            fieldDict.Add("NK1 Contact Reason", new FieldType("nk1", 29, 1, 'o'));
            fieldDict.Add("NK1 Contact Persons Name", new FieldType("nk1", 30, 1, 'o'));
            fieldDict.Add("NK1 Contact Persons Telephone Number", new FieldType("nk1", 31, 1, 'o'));
            fieldDict.Add("NK1 Contact Persons Address", new FieldType("nk1", 32, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin Partys Identifiers", new FieldType("nk1", 33, 1, 'o'));
            fieldDict.Add("NK1 Job Status", new FieldType("nk1", 34, 1, 'o'));
            fieldDict.Add("NK1 Race", new FieldType("nk1", 35, 1, 'o'));
            fieldDict.Add("NK1 Handicap", new FieldType("nk1", 36, 1, 'o'));
            fieldDict.Add("NK1 Contact Person Social Security Number", new FieldType("nk1", 37, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin Birth Place", new FieldType("nk1", 38, 1, 'o'));
            fieldDict.Add("NK1 VIP Indicator", new FieldType("nk1", 39, 1, 'o'));

            //-------------------------------------orc Segment--------------------------------
            fieldDict.Add("ORC Order Control", new FieldType("orc", 1, 1, 'r')); //ORC.1
            // Placer and filler order numbers share entityIdentifierFieldDict with a count of 4;
            // the filler number at position 3 is 'r' and the placer number 'o'.
            fieldDict.Add("ORC Placer Order Number", new FieldType("orc", 2, 4, 'o', entityIdentifierFieldDict)); //ORC.2   //EI
            fieldDict.Add("ORC Filler Order Number", new FieldType("orc", 3, 4, 'r', entityIdentifierFieldDict)); //ORC.3   //EI

            fieldDict.Add("ORC Placer Group Number", new FieldType("orc", 4, 1, 'o')); //ORC.4  OID-321
            
            //OID-215: Order status is an intended aid for Placer Applications.
            //The Placer Application may or may not know the Fillers Order Status codes, therefore
            //the Placer application may receive Order Statuses (coded values) that it does not recognize or know where to place the order in its
            //order management system hierarchy.
            //
            //This field contains a code sent from the Filler to the Placer.
            //The field has limited significance for the Filler
            fieldDict.Add("ORC Order Status", new FieldType("orc", 5, 1, 'o')); //ORC.5  OID-215
            
            fieldDict.Add("ORC Response Flag", new FieldType("orc", 6, 1, 'o')); //ORC.6
            fieldDict.Add("ORC Quantity-Timing", new FieldType("orc", 7, 1, 'o')); //ORC.7: Quantity and timing
            fieldDict.Add("ORC Parent", new FieldType("orc", 8, 1, 'o')); //ORC.8
            fieldDict.Add("ORC DateTime of Transaction", new FieldType("orc", 9, 1, 'o')); //ORC.9   //date & time order was placed
            // Count 23 equals the entries of extendedCompositeIDNumberAndNameFieldDict. Through
            // that table this entry also reaches familyNameFieldDict and hierarchicalDesignator.
            fieldDict.Add("ORC Entered By", new FieldType("orc", 10, 23, 'o', extendedCompositeIDNumberAndNameFieldDict)); //ORC.10   //XCN
            fieldDict.Add("ORC Verified By", new FieldType("orc", 11, 1, 'o')); //ORC.11
            fieldDict.Add("ORC Ordering Provider", new FieldType("orc", 12, 23, 'o', extendedCompositeIDNumberAndNameFieldDict)); //ORC.12   //XCN
            fieldDict.Add("ORC Enterers Location", new FieldType("orc", 13, 1, 'o')); //ORC.13
            fieldDict.Add("ORC Call Back Phone Number", new FieldType("orc", 14, 1, 'o')); //ORC.14
            fieldDict.Add("ORC Order Effective DateTime", new FieldType("orc", 15, 1, 'o')); //ORC.15   OID-517
            fieldDict.Add("ORC Order Control Code Reason", new FieldType("orc", 16, 1, 'o')); //ORC.16 OID-0615
            
            fieldDict.Add("ORC Entering Organization", new FieldType("orc", 17, 1, 'o')); //ORC.17

            fieldDict.Add("ORC Entering Device", new FieldType("orc", 18, 1, 'o')); //ORC.18   //program used to generate an order
            fieldDict.Add("ORC Action By", new FieldType("orc", 19, 1, 'o')); //ORC.19   //who approved an order
            
            fieldDict.Add("ORC Advanced Beneficiary Notice Code", new FieldType("orc", 20, 1, 'o')); //ORC.20 OID-339
            
            fieldDict.Add("ORC Ordering Facility Name", new FieldType("orc", 21, 1, 'o')); //ORC.21
            fieldDict.Add("ORC Ordering Facility Address", new FieldType("orc", 22, 1, 'o')); //ORC.22
            fieldDict.Add("ORC Ordering Facility Phone Number", new FieldType("orc", 23, 1, 'o')); //ORC.23
            
            fieldDict.Add("ORC Ordering Provider Address", new FieldType("orc", 24, 1, 'o')); //ORC.24

            fieldDict.Add("ORC Order Status Modifier", new FieldType("orc", 25, 1, 'o')); //ORC.25 OID-1473
            fieldDict.Add("ORC Advanced Beneficiary Notice Override Reason", new FieldType("orc", 26, 1, 'o')); //ORC.26 OID-1474
            
            fieldDict.Add("ORC Fillers Expected Availability DateTime", new FieldType("orc", 27, 1, 'o')); //ORC.27 OID-1475
            
            fieldDict.Add("ORC Confidentiality Code", new FieldType("orc", 28, 1, 'o')); //ORC.28 OID/1519    
            fieldDict.Add("ORC Order Type", new FieldType("orc", 29, 1, 'o')); //ORC.29, OID/456/282
            fieldDict.Add("ORC Enterer Authorization Mode", new FieldType("orc", 30, 1, 'o')); //ORC.30 OID-64
            
            //HL7-2.7
            fieldDict.Add("ORC Parent Universal Service Identifier", new FieldType("orc", 31, 1, 'o')); //ORC.31

            /*--------------------------------------------------------rxa Segment--------------------------------*/
            fieldDict.Add("RXA Give Sub-ID Counter", new FieldType("rxa", 1, 1, 'r'));
            // RXA positions 1 to 26; positions 1, 2, 3, 5 and 6 are 'r'.
            fieldDict.Add("RXA Administration Sub-ID Counter", new FieldType("rxa", 2, 1, 'r'));
            // Start, end and expiration timestamps all nest the same timeStampFieldDict instance
            // with a count of 2.
            fieldDict.Add("RXA DateTime Start of Administration", new FieldType("rxa", 3, 2, 'r', timeStampFieldDict)); //TS
            fieldDict.Add("RXA DateTime End of Administration", new FieldType("rxa", 4, 2, 'o', timeStampFieldDict)); //TS
            fieldDict.Add("RXA Administered Code", new FieldType("rxa", 5, 6, 'r', codedEntryFieldDict));//CE
            fieldDict.Add("RXA Administered Amount", new FieldType("rxa", 6, 1, 'r')); //NM
            fieldDict.Add("RXA Administered Units", new FieldType("rxa", 7, 6, 'o', codedEntryFieldDict));//CE
            fieldDict.Add("RXA Administered Dosage Form", new FieldType("rxa", 8, 1, 'o'));
            fieldDict.Add("RXA Administered Notes", new FieldType("rxa", 9, 6, 'o', codedEntryFieldDict));//CE
            fieldDict.Add("RXA Administering Provider", new FieldType("rxa", 10, 23, 'o', extendedCompositeIDNumberAndNameFieldDict));//XCN
            // Count 16 equals the sixteen entries of locationWithAddressVariation2, whose position
            // 4 nests hierarchicalDesignator in turn.
            fieldDict.Add("RXA Administered-at Location", new FieldType("rxa", 11, 16, 'o', locationWithAddressVariation2));//POL

            fieldDict.Add("RXA Administered Per Time Unit", new FieldType("rxa", 12, 1, 'o'));
            fieldDict.Add("RXA Administered Strength", new FieldType("rxa", 13, 1, 'o')); //NM
            fieldDict.Add("RXA Administered Strength Units", new FieldType("rxa", 14, 1, 'o')); //CE
            fieldDict.Add("RXA Substance Lot Number", new FieldType("rxa", 15, 1, 'o')); //ST //OID-287
            fieldDict.Add("RXA Substance Expiration Date", new FieldType("rxa", 16, 2, 'o', timeStampFieldDict)); //TS
            fieldDict.Add("RXA Substance Manufacturer Name", new FieldType("rxa", 17, 6, 'o', codedEntryFieldDict)); //CE
            fieldDict.Add("RXA Substance Refusal Reason", new FieldType("rxa", 18, 6, 'o', codedEntryFieldDict)); //CE
            fieldDict.Add("RXA Indication", new FieldType("rxa", 19, 1, 'o'));//CWE
            fieldDict.Add("RXA Completion Status", new FieldType("rxa", 20, 1, 'o'));
            fieldDict.Add("RXA Action Code", new FieldType("rxa", 21, 1, 'o'));//ID
            fieldDict.Add("RXA System Entry DateTime", new FieldType("rxa", 22, 1, 'o'));
            fieldDict.Add("RXA Administered Drug Strength Volume", new FieldType("rxa", 23, 1, 'o'));
            fieldDict.Add("RXA Administered Drug Strength Volumne Units", new FieldType("rxa", 24, 1, 'o'));
            fieldDict.Add("RXA Administered Barcode Identifier", new FieldType("rxa", 25, 1, 'o'));
            fieldDict.Add("RXA Pharmacy Order Type", new FieldType("rxa", 26, 1, 'o'));

            //-----------------------------------rxr Segment--------------------------------
            fieldDict.Add("RXR Route", new FieldType("rxr", 1, 6, 'r', codedEntryFieldDict)); //CE
            fieldDict.Add("RXR Administration Site", new FieldType("rxr", 2, 6, 'o', codedEntryFieldDict)); //CE
            fieldDict.Add("RXR Administration Device", new FieldType("rxr", 3, 1, 'o')); //CE
            fieldDict.Add("RXR Administration Method", new FieldType("rxr", 4, 1, 'o')); //CE
            fieldDict.Add("RXR Routing Instruction", new FieldType("rxr", 5, 1, 'o'));
            fieldDict.Add("RXR Administration Site Modifier", new FieldType("rxr", 6, 1, 'o'));//CWE

            //---------------------------------------------Acc Segment---------
            fieldDict.Add("ACC Accident Date/Time", new FieldType("acc", 1, 1, 'o'));
            fieldDict.Add("ACC Accident Code", new FieldType("acc", 2, 1, 'r'));//ce
            fieldDict.Add("ACC Accident Location", new FieldType("acc", 3, 1, 'o'));//st
            fieldDict.Add("ACC Auto Accident State", new FieldType("acc", 4, 1, 'o'));//ce
            fieldDict.Add("ACC Accident Job Related Indicator", new FieldType("acc", 5, 1, 'o'));//id
            fieldDict.Add("ACC Accident Death Indicator", new FieldType("acc", 6, 1, 'o')); //id
            fieldDict.Add("ACC Entered By", new FieldType("acc", 7, 1, 'n')); //XCN
            fieldDict.Add("ACC Accident Description", new FieldType("acc", 8, 1, 'n'));
            fieldDict.Add("ACC Brought in By", new FieldType("acc", 9, 1, 'n')); //CE, oid 74
            fieldDict.Add("ACC Police Notified Indicator", new FieldType("acc", 10, 1, 'n')); //ID, oid 136
            fieldDict.Add("ACC Accident Address", new FieldType("acc", 11, 1, 'n'));
            //---------------------------------------------fhs & bhs Segment---------
            /*---fhs -> File Header Segment---*/
            fieldDict.Add("FHS File Encoding Characters", new FieldType("fhs", 1, 1, 'r'));
            fieldDict.Add("FHS File Sending Application", new FieldType("fhs", 2, 1, 'o'));
            fieldDict.Add("FHS File Sending Facility", new FieldType("fhs", 3, 1, 'o'));
            fieldDict.Add("FHS File Receiving Application", new FieldType("fhs", 4, 1, 'o'));
            fieldDict.Add("FHS File Receiving Facility", new FieldType("fhs", 5, 1, 'o'));
            fieldDict.Add("FHS Date/Time of File Creation", new FieldType("fhs", 6, 1, 'o'));
            fieldDict.Add("FHS File Security", new FieldType("fhs", 7, 1, 'o'));
            fieldDict.Add("FHS File Name/ID", new FieldType("fhs", 8, 1, 'o'));
            fieldDict.Add("FHS File Header Comment", new FieldType("fhs", 9, 1, 'o'));
            fieldDict.Add("FHS File Control ID", new FieldType("fhs", 10, 1, 'o'));
            fieldDict.Add("FHS Reference File Control ID", new FieldType("fhs", 11, 1, 'o'));
            /*---bhs -> Batch Header Segment ---*/
            fieldDict.Add("BHS Batch Encoding Characters", new FieldType("bhs", 1, 1, 'r'));
            fieldDict.Add("BHS Batch Sending Application", new FieldType("bhs", 2, 1, 'o'));
            fieldDict.Add("BHS Batch Sending Facility", new FieldType("bhs", 3, 1, 'o'));
            fieldDict.Add("BHS Batch Receiving Application", new FieldType("bhs", 4, 1, 'o'));
            fieldDict.Add("BHS Batch Receiving Facility", new FieldType("bhs", 5, 1, 'o'));
            fieldDict.Add("BHS Batch Creation Date/Time", new FieldType("bhs", 6, 1, 'o'));
            fieldDict.Add("BHS Batch Security", new FieldType("bhs", 7, 1, 'o'));
            fieldDict.Add("BHS Batch Name/ID/Type", new FieldType("bhs", 8, 1, 'o'));
            fieldDict.Add("BHS Batch Comment", new FieldType("bhs", 9, 1, 'o'));
            fieldDict.Add("BHS Batch Control ID", new FieldType("bhs", 10, 1, 'o'));
            fieldDict.Add("BHS Batch Reference Batch Control ID", new FieldType("bhs", 11, 1, 'o'));
            /*---bts -> Batch Trailer Segment ---*/
            fieldDict.Add("BTS Batch Message Count", new FieldType("bts", 1, 1, 'o'));
            fieldDict.Add("BTS Batch Comment", new FieldType("bts", 2, 1, 'o'));
            fieldDict.Add("BTS Batch Totals ", new FieldType("bts", 3, 1, 'o'));
            /*---fts -> File Trailer Segment ---*/
            fieldDict.Add("FTS File Batch Count", new FieldType("fts", 1, 1, 'o'));
            fieldDict.Add("FTS File Trailer Comment", new FieldType("fts", 2, 1, 'o'));
            
        }


    }
}
