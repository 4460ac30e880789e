/*
 * Builds static lookup tables at run time that describe HL7 segment fields and their components.
 * Each table maps a readable name to an HL7FieldType made from a segment tag, a position, a count,
 * a flag character and, for composite fields, a nested component table or a list of them.
 * SetupFieldDictionary fills the component tables first and then the master table fieldDict, whose
 * entries receive those tables as constructor arguments. Every field stays null until that method
 * has run, so it must be called before any lookup.
 */
using System.Collections.Generic;
using System.Text;

namespace CYDERO
{
    /// <summary>
    /// All state sits in public static fields that any code can read or replace. Each table is a
    /// Dictionary keyed by readable text. A Dictionary&lt;string, T&gt; created without a comparer
    /// matches keys ordinally and case-sensitively, so a caller must pass the exact key, spaces and
    /// punctuation included. Editing a key's text therefore changes what existing lookups find.
    /// </summary>
    public static class HL7FieldDictionary
    {
        /// <summary>
        /// Filled with the six OBX value-type tables in Add order. Index 0 is
        /// obxValueDataTypeHdFieldDict, then come the TS, TX, NM and CWE tables, and index 5 is
        /// obxValueDataTypeXadFieldDict. Both OBX Observation Value entries in fieldDict receive
        /// this list. Code that picks a table by index depends on that order: a new value type
        /// appended at the end leaves the existing indexes as they are, while one inserted earlier
        /// shifts every later index by one.
        /// </summary>
        public static List<Dictionary<string, HL7FieldType>> obxObservationValueDictList;

        //Dictionaries for field types

        public static Dictionary<string, HL7FieldType> compositeField;

        /// <summary>
        /// Three components, all flagged 'o'. identifierField and obxValueDataTypeHdFieldDict have
        /// the same keys and positions but flag Universal ID and Universal ID Type 'r', so choose
        /// the copy whose flags fit the field being described.
        /// </summary>
        public static Dictionary<string, HL7FieldType> hierarchicalDesignator; //HD

        /// <summary>
        /// A single entry, Numeric at position 1 with flag 'r'. It is attached with count 1 to PID
        /// Birth Order and to both PID_PHIN Multiple Birth Indicator and PID_PHIN Birth Order,
        /// while plain PID Multiple Birth Indicator attaches no table.
        /// </summary>
        public static Dictionary<string, HL7FieldType> numericFieldDict; //NM

        /// <summary>
        /// Sixteen components: location parts at positions 1 to 8, then address parts whose
        /// positions continue from 9 to 16 instead of restarting at 1. RXA Administered-at Location
        /// is the one fieldDict entry that attaches it, with a count of 16.
        /// </summary>
        public static Dictionary<string, HL7FieldType> locationWithAddressVariation2; //XAD

        /// <summary>
        /// Time at 1 and Degree of Precision at 2. Entries that nest it pass count 2, except
        /// nameWithDateAndLocationField's Start and End DateTime and the six OBR date-time fields,
        /// which pass 1. obxValueDataTypeTsFieldDict is a separate Dictionary with the same two
        /// entries, so an edit to one is not seen through the other.
        /// </summary>
        public static Dictionary<string, HL7FieldType> timeStampFieldDict; //TS

        /// <summary>
        /// Twenty-three components. Attached with count 23 by ORC Entered By and Ordering Provider,
        /// RXA Administering Provider, QRD Who Subject Filter and TXA fields 5, 9, 10 and 11. The
        /// OBR Collector Identifier, Ordering Provider and Result Copies To entries attach it with
        /// count 1.
        /// </summary>
        public static Dictionary<string, HL7FieldType> extendedCompositeIDNumberAndNameFieldDict; //XCN

        /// <summary>
        /// Twelve components. PID and PID_PHIN Home and Business Phone Number, IN1 Insurance
        /// Company Phone Number and NK1 Phone Number attach it with count 12, while OBR Order
        /// Callback Phone Number attaches it with count 1.
        /// </summary>
        public static Dictionary<string, HL7FieldType> extendedTelecommunicationNumber; //XTN

        /// <summary>
        /// Five surname components, all 'o'. Its only users are the Family Name component of
        /// extendedCompositeIDNumberAndNameFieldDict and the Last component of nameExtFieldDict,
        /// both passing count 5, its entry count.
        /// </summary>
        public static Dictionary<string, HL7FieldType> familyNameFieldDict; //FN

        /// <summary>
        /// Fourteen name components whose Last entry nests familyNameFieldDict. PID and PID_PHIN
        /// Patient Name and Mother's Maiden Name, and NK1 Name, attach it with count 14.
        /// </summary>
        public static Dictionary<string, HL7FieldType> nameExtFieldDict; // XPN

        /// <summary>
        /// Fourteen address components whose first entry nests streetAddressFieldDict. IN1
        /// Insurance Company Address, IN1 Insured's Address and NK1 Address attach it with count
        /// 14.
        /// </summary>
        public static Dictionary<string, HL7FieldType> addressExtFieldDict; //XAD

        /// <summary>
        /// One entry, Street or Mailing Address at position 1; its only use is as the nested table
        /// of addressExtFieldDict's Street Address.
        /// </summary>
        public static Dictionary<string, HL7FieldType> streetAddressFieldDict;

        /// <summary>
        /// Element 0 of obxObservationValueDictList. It has the same keys, positions and flags as
        /// identifierField, but is a distinct Dictionary.
        /// </summary>
        public static Dictionary<string, HL7FieldType> obxValueDataTypeHdFieldDict;

        /// <summary>
        /// Element 1 of obxObservationValueDictList, holding the same two entries as
        /// timeStampFieldDict in a separate Dictionary.
        /// </summary>
        public static Dictionary<string, HL7FieldType> obxValueDataTypeTsFieldDict;

        /// <summary>
        /// Element 2 of obxObservationValueDictList: a single Text Data entry at position 1.
        /// </summary>
        public static Dictionary<string, HL7FieldType> obxValueDataTypeTxFieldDict;

        /// <summary>
        /// Element 3 of obxObservationValueDictList: a single Numeric Value entry flagged 'o',
        /// while numericFieldDict flags its one entry 'r'. Code that reads the flag treats the two
        /// differently.
        /// </summary>
        public static Dictionary<string, HL7FieldType> obxValueDataTypeNmFieldDict;

        /// <summary>
        /// Element 4 of obxObservationValueDictList, with nine components. The first six match
        /// codedEntryFieldDict in key, position and flag. Positions 7 to 9 add the two
        /// coding-system version IDs and Original Text, which codedEntryFieldDict lacks.
        /// </summary>
        public static Dictionary<string, HL7FieldType> obxValueDataTypeCweFieldDict;

        /// <summary>
        /// Element 5 of obxObservationValueDictList: fourteen components with the same keys and
        /// positions as addressExtFieldDict, except that its Street Address nests no table.
        /// </summary>
        public static Dictionary<string, HL7FieldType> obxValueDataTypeXadFieldDict;

        /// <summary>
        /// Four components, all flagged 'r'. Attached with count 4 by MSH and MSH_PHIN Message
        /// Profile Identifier, ORC Placer and Filler Order Number and TXA fields 12 to 15. OBR
        /// Placer and Filler Order Number attach it with count 1.
        /// </summary>
        public static Dictionary<string, HL7FieldType> entityIdentifierFieldDict; //EI

        /// <summary>
        /// Ten components, used by PV1 and PV1_PHIN Visit Number with count 10.
        /// </summary>
        public static Dictionary<string, HL7FieldType> visitFieldDict; //CX

        /// <summary>
        /// Six components, all 'o', with one instance serving many fields. In fieldDict every entry
        /// that attaches it passes count 6 except the OBR entries, which pass 1.
        /// compositeQuantityWithUnitsField's Units and moneyAndChargeCodeField's Charge Code nest
        /// it with count 1. obxValueDataTypeCweFieldDict is a separate, longer table.
        /// </summary>
        public static Dictionary<string, HL7FieldType> codedEntryFieldDict; //CWE

        /// <summary>
        /// Three components, all 'r'; MSH and MSH_PHIN Message Type attach it with count 3.
        /// </summary>
        public static Dictionary<string, HL7FieldType> messageTypeFieldDict; //MSG

        /// <summary>
        /// Attached with count 3 to the four MSH application and facility fields, MSH_PHIN fields
        /// 2, 3 and 5, and EVN and EVN_PHIN Event Facility.
        /// </summary>
        public static Dictionary<string, HL7FieldType> identifierField; //HD

        public static Dictionary<string, HL7FieldType> patientIdFieldDict; //CX << Currently unused.

        /// <summary>
        /// Ten components, and the only component table whose entries carry the segment tag "pid"
        /// instead of null.
        /// </summary>
        public static Dictionary<string, HL7FieldType> internalPatientIdFieldDict; //CX

        /// <summary>
        /// Thirteen components, attached only by PD1 Primary Care Provider with count 13.
        /// </summary>
        public static Dictionary<string, HL7FieldType> physicianFieldDict; //XCN

        /// <summary>
        /// Eight location components at positions 1 to 8; Bed Status, Building and Floor are
        /// flagged 'n'.
        /// </summary>
        public static Dictionary<string, HL7FieldType> patientLocationField; //PL

        /// <summary>
        /// Two entries, Code and Description, both flagged 'n'.
        /// </summary>
        public static Dictionary<string, HL7FieldType> dischargeToLocationField;

        /// <summary>
        /// Two entries, Transfer Reason Code and Transfer Reason Text, both flagged 'n', with the
        /// same layout as dischargeToLocationField.
        /// </summary>
        public static Dictionary<string, HL7FieldType> transferReasonField;

        /// <summary>
        /// Three components, with only Description flagged 'r'. AL1 Allergy Code attaches it with
        /// count 3.
        /// </summary>
        public static Dictionary<string, HL7FieldType> allergyCodeField;

        /// <summary>
        /// Four components whose keys and positions match entityIdentifierFieldDict.
        /// </summary>
        public static Dictionary<string, HL7FieldType> procedureIdentiferField; //EI

        /// <summary>
        /// Three entries whose keys embed an Assigning Authority prefix, all flagged 'o'.
        /// </summary>
        public static Dictionary<string, HL7FieldType> assigningAuthorityField;

        /// <summary>
        /// Fourteen name components. GT1 Guarantor Name attaches it with count 6.
        /// </summary>
        public static Dictionary<string, HL7FieldType> nameField; //XPN

        /// <summary>
        /// Only the first six name keys, at positions 1 to 6, with Degree flagged 'n' and the rest
        /// 'o'.
        /// </summary>
        public static Dictionary<string, HL7FieldType> aliasNameField;

        public static Dictionary<string, HL7FieldType> addressField; //XAD

        /// <summary>
        /// Fourteen components, all 'o'. PID and PID_PHIN Patient Address attach it with count 14.
        /// </summary>
        public static Dictionary<string, HL7FieldType> patientAddressField;

        /// <summary>
        /// Eight components, all flagged 'n'. GT1 Guarantor Organization attaches it with count 8.
        /// </summary>
        public static Dictionary<string, HL7FieldType> organizationField; //XON

        /// <summary>
        /// Two components, Job Code and Job Class, both 'n'. GT1 Job Code attaches it with count 2.
        /// </summary>
        public static Dictionary<string, HL7FieldType> jobCodeField; //JCC

        /// <summary>
        /// Two components, both 'n'. GT1 Guarantor Financial Class attaches it with count 2.
        /// </summary>
        public static Dictionary<string, HL7FieldType> financialClassField; //FC

        /// <summary>
        /// Five components; only ID at position 1 is flagged 'r'.
        /// </summary>
        public static Dictionary<string, HL7FieldType> insuranceCompanyIdField; //CX

        /// <summary>
        /// Nine address components, with positions 1 to 5 flagged 'o' and 6 to 9 flagged 'n'.
        /// </summary>
        public static Dictionary<string, HL7FieldType> insuranceCompanyAddressField;

        /// <summary>
        /// Three components; Date and Source are flagged 'n'. IN1 Authorization Information
        /// attaches it with count 3.
        /// </summary>
        public static Dictionary<string, HL7FieldType> authorizationInfoField; //AUI

        /// <summary>
        /// Employer ID and Employer Name, both 'o'. IN2 Insured's Employee ID and Name attaches it
        /// with count 2.
        /// </summary>
        public static Dictionary<string, HL7FieldType> employerIdAndNameField; //EI

        /// <summary>
        /// Type, Amount Type and Amount, all 'n'. IN2 Room Coverage Type/Amount and Policy
        /// Type/Amount attach it with count 3.
        /// </summary>
        public static Dictionary<string, HL7FieldType> typeAmountField; //SR

        /// <summary>
        /// Quantity and Units. OBR Collection Volume attaches it with count 1, while QRD Quantity
        /// Limited Request and timeQuantityField's Quantity pass 2.
        /// </summary>
        public static Dictionary<string, HL7FieldType> compositeQuantityWithUnitsField; //CQ

        /// <summary>
        /// Monetary Amount and Charge Code, both flagged 'r', where Charge Code nests
        /// codedEntryFieldDict.
        /// </summary>
        public static Dictionary<string, HL7FieldType> moneyAndChargeCodeField; //MO

        /// <summary>
        /// Eleven components, all flagged 'r'; only Start and End DateTime nest a table.
        /// </summary>
        public static Dictionary<string, HL7FieldType> nameWithDateAndLocationField;

        /// <summary>
        /// Seven components, all 'o'. IN1 Insurance Company Contact Person and Name of Insured
        /// attach it with count 7; MRG Prior Patient Name attaches it with count 1.
        /// </summary>
        public static Dictionary<string, HL7FieldType> extendedPersonNameField; //XPN

        /// <summary>
        /// Six components. MRG fields 1 to 6 attach it with count 1 and IN1 Insurance Company ID
        /// with count 6.
        /// </summary>
        public static Dictionary<string, HL7FieldType> extendedCompositeIdWithCheckDigitField; //CX

        /// <summary>
        /// Nine components, the ninth nesting hierarchicalDesignator with count 3.
        /// </summary>
        public static Dictionary<string, HL7FieldType> compositeIdNumberAndNameField; //CX

        /// <summary>
        /// Ten components. QRF When Quantity-Timing Qualifier attaches it with count 10.
        /// </summary>
        public static Dictionary<string, HL7FieldType> timeQuantityField; //TQ

        /// <summary>
        /// Fifteen components. TXA Authentication Person - Time Stamp attaches it with count 15.
        /// </summary>
        public static Dictionary<string, HL7FieldType> performingPersonTimeStampField; //PPN

        /// <summary>
        /// Ten components. MSH Sending and Receiving Responsible Organization and IN1 Insurance
        /// Company Name attach it with count 10.
        /// </summary>
        public static Dictionary<string, HL7FieldType> extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict; //XON

        /// <summary>
        /// Master table of segment fields. Most keys are a segment label, a space and the field
        /// name, such as PID Patient Name, and variant labels like PID_PHIN pair with tags like
        /// pid_phin. Each value's first argument is the lowercase segment tag and its second the
        /// field's position, restarting at 1 in every segment. Because all segments share this one
        /// Dictionary, a key must be unique across all of them, which the segment label in the key
        /// provides.
        /// </summary>
        public static Dictionary<string, HL7FieldType> fieldDict;

        /// <summary>
        /// Builds every table from scratch. Each field is assigned a new Dictionary before its Add
        /// calls, so a repeat call replaces all tables instead of throwing on duplicate keys;
        /// references taken to the previous instances keep pointing at the old tables. Order
        /// matters: a table passed to an HL7FieldType constructor must already be filled, because
        /// the argument is whatever the static field holds at that moment, which is null on a first
        /// call. Dictionary.Add throws ArgumentException on a repeated key, so a new entry needs a
        /// name not yet used in its table.
        /// </summary>
        public static void SetupFieldDictionary()
        {
            #region dictionaries

            //composite
            compositeField = new Dictionary<string, HL7FieldType>();
            // Each entry's position equals the number in its name, from 1 to 8, and all are
            // flagged 'o'. timeQuantityField's Interval and Order Sequencing attach this table
            // with count 8, its entry count, so adding a Component 9 leaves those counts at 8
            // unless they are edited too.
            compositeField.Add("Component 1", new HL7FieldType(null, 1, 1, 'o'));
            compositeField.Add("Component 2", new HL7FieldType(null, 2, 1, 'o'));
            compositeField.Add("Component 3", new HL7FieldType(null, 3, 1, 'o'));
            compositeField.Add("Component 4", new HL7FieldType(null, 4, 1, 'o'));
            compositeField.Add("Component 5", new HL7FieldType(null, 5, 1, 'o'));
            compositeField.Add("Component 6", new HL7FieldType(null, 6, 1, 'o'));
            compositeField.Add("Component 7", new HL7FieldType(null, 7, 1, 'o'));
            compositeField.Add("Component 8", new HL7FieldType(null, 8, 1, 'o'));

            //EI
            entityIdentifierFieldDict = new Dictionary<string, HL7FieldType>();
            // Inside the component tables, an entry that nests nothing passes 1 as its third
            // argument, and every larger value there comes with a nested table. For example,
            // extendedCompositeIDNumberAndNameFieldDict's Family Name passes 5 together with
            // familyNameFieldDict.
            entityIdentifierFieldDict.Add("Entity Identifier", new HL7FieldType(null, 1, 1, 'r'));
            entityIdentifierFieldDict.Add("Namespace ID", new HL7FieldType(null, 2, 1, 'r'));
            entityIdentifierFieldDict.Add("Universal ID", new HL7FieldType(null, 3, 1, 'r'));
            entityIdentifierFieldDict.Add("Universal ID Type", new HL7FieldType(null, 4, 1, 'r'));

            //HD
            hierarchicalDesignator = new Dictionary<string, HL7FieldType>();
            // Filled before every table that nests it: extendedCompositeIDNumberAndNameFieldDict,
            // internalPatientIdFieldDict, locationWithAddressVariation2,
            // extendedCompositeIdWithCheckDigitField, compositeIdNumberAndNameField,
            // performingPersonTimeStampField and the XON table all pass it as a constructor
            // argument further down. Moving this block below any of them would hand that
            // constructor null on a first call, or the previous call's dictionary on a later one.
            hierarchicalDesignator.Add("Namespace ID", new HL7FieldType(null, 1, 1, 'o'));
            hierarchicalDesignator.Add("Universal ID", new HL7FieldType(null, 2, 1, 'o'));
            hierarchicalDesignator.Add("Universal ID Type", new HL7FieldType(null, 3, 1, 'o'));

            //NM
            numericFieldDict = new Dictionary<string, HL7FieldType>();
            numericFieldDict.Add("Numeric", new HL7FieldType(null, 1, 1, 'r'));

            //FN
            familyNameFieldDict = new Dictionary<string, HL7FieldType>();
            // Filled here, above the XCN and XPN tables that pass it into their constructors. If
            // these lines moved below them, those constructors would receive null on the first
            // call, or the dictionary left by a previous call.
            familyNameFieldDict.Add("Surname", new HL7FieldType(null, 1, 1, 'o'));
            familyNameFieldDict.Add("Own Surname Prefix", new HL7FieldType(null, 2, 1, 'o'));
            familyNameFieldDict.Add("Own Surname", new HL7FieldType(null, 3, 1, 'o'));
            familyNameFieldDict.Add("Surname Prefix From Partner", new HL7FieldType(null, 4, 1, 'o'));
            familyNameFieldDict.Add("Surname From Partner", new HL7FieldType(null, 5, 1, 'o'));

            //TS
            timeStampFieldDict = new Dictionary<string, HL7FieldType>();
            // Filled before nameWithDateAndLocationField, timeQuantityField,
            // performingPersonTimeStampField and the many fieldDict date-time entries that pass
            // it, since each of those constructors receives whatever this field holds when it
            // runs.
            timeStampFieldDict.Add("Time", new HL7FieldType(null, 1, 1, 'o'));
            timeStampFieldDict.Add("Degree of Precision", new HL7FieldType(null, 2, 1, 'o'));

            //XCN
            extendedCompositeIDNumberAndNameFieldDict = new Dictionary<string, HL7FieldType>();
            extendedCompositeIDNumberAndNameFieldDict.Add("ID Number", new HL7FieldType(null, 1, 1, 'o'));
            // Family Name carries a count of 5, the size of familyNameFieldDict, while Given Name
            // and the later plain components pass 1. This table therefore has two nested tables,
            // at positions 2 and 9, and the second, hierarchicalDesignator, passes count 3.
            extendedCompositeIDNumberAndNameFieldDict.Add("Family Name", new HL7FieldType(null, 2, 5, 'o', familyNameFieldDict));
            extendedCompositeIDNumberAndNameFieldDict.Add("Given Name", new HL7FieldType(null, 3, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Second and Further Given Names or Intitials", new HL7FieldType(null, 4, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Suffix", new HL7FieldType(null, 5, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Prefix", new HL7FieldType(null, 6, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Degree", new HL7FieldType(null, 7, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Source Table", new HL7FieldType(null, 8, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Assigning Authority", new HL7FieldType(null, 9, 3, 'o', hierarchicalDesignator));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Type Code", new HL7FieldType(null, 10, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Identifier Check Digit", new HL7FieldType(null, 11, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Check Digit Scheme", new HL7FieldType(null, 12, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Identifier Type Code", new HL7FieldType(null, 13, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Assigning Facility", new HL7FieldType(null, 14, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Representation Code", new HL7FieldType(null, 15, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Context", new HL7FieldType(null, 16, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Validity Range", new HL7FieldType(null, 17, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Name Assembly Order", new HL7FieldType(null, 18, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Effective Date", new HL7FieldType(null, 19, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Expiration Date", new HL7FieldType(null, 20, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Professional Suffix", new HL7FieldType(null, 21, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Assigning Jurisdiction", new HL7FieldType(null, 22, 1, 'o'));
            extendedCompositeIDNumberAndNameFieldDict.Add("Assigning Agency or Department", new HL7FieldType(null, 23, 1, 'o'));

            //XTN
            extendedTelecommunicationNumber = new Dictionary<string, HL7FieldType>();
            extendedTelecommunicationNumber.Add("Telephone Number", new HL7FieldType(null, 1, 1, 'o'));
            extendedTelecommunicationNumber.Add("Telecommunication Use Code", new HL7FieldType(null, 2, 1, 'o'));
            extendedTelecommunicationNumber.Add("Telecommunication Equipment Type", new HL7FieldType(null, 3, 1, 'o'));
            extendedTelecommunicationNumber.Add("Email Address", new HL7FieldType(null, 4, 1, 'o'));
            extendedTelecommunicationNumber.Add("Country Code", new HL7FieldType(null, 5, 1, 'o'));
            extendedTelecommunicationNumber.Add("Area Code", new HL7FieldType(null, 6, 1, 'o'));
            extendedTelecommunicationNumber.Add("Local Number", new HL7FieldType(null, 7, 1, 'o'));
            extendedTelecommunicationNumber.Add("Extension", new HL7FieldType(null, 8, 1, 'o'));
            extendedTelecommunicationNumber.Add("Any Text", new HL7FieldType(null, 9, 1, 'o'));
            extendedTelecommunicationNumber.Add("Extension Prefix", new HL7FieldType(null, 10, 1, 'o'));
            extendedTelecommunicationNumber.Add("Speed Dial Code", new HL7FieldType(null, 11, 1, 'o'));
            extendedTelecommunicationNumber.Add("Unformatted Telephone number", new HL7FieldType(null, 12, 1, 'o'));

            //XPN
            nameExtFieldDict = new Dictionary<string, HL7FieldType>();
            // Last nests familyNameFieldDict with count 5, so in this table the surname is a group
            // of five subcomponents, while First through Professional Suffix are single values.
            nameExtFieldDict.Add("Last", new HL7FieldType(null, 1, 5, 'o', familyNameFieldDict));
            nameExtFieldDict.Add("First", new HL7FieldType(null, 2, 1, 'o'));
            nameExtFieldDict.Add("Middle", new HL7FieldType(null, 3, 1, 'o'));
            nameExtFieldDict.Add("Prefix", new HL7FieldType(null, 4, 1, 'o'));
            nameExtFieldDict.Add("Suffix", new HL7FieldType(null, 5, 1, 'o'));
            nameExtFieldDict.Add("Degree", new HL7FieldType(null, 6, 1, 'o'));
            // Name Type Code is the one component flagged 'r' in this table; every other entry is
            // 'o'.
            nameExtFieldDict.Add("Name Type Code", new HL7FieldType(null, 7, 1, 'r'));
            nameExtFieldDict.Add("Name Representation Code", new HL7FieldType(null, 8, 1, 'o'));
            nameExtFieldDict.Add("Name Context", new HL7FieldType(null, 9, 1, 'o'));
            nameExtFieldDict.Add("Name Validity Range", new HL7FieldType(null, 10, 1, 'o'));
            nameExtFieldDict.Add("Name Assembly Order", new HL7FieldType(null, 11, 1, 'o'));
            nameExtFieldDict.Add("Effective Date", new HL7FieldType(null, 12, 1, 'o'));
            nameExtFieldDict.Add("Expiration Date", new HL7FieldType(null, 13, 1, 'o'));
            nameExtFieldDict.Add("Professional Suffix", new HL7FieldType(null, 14, 1, 'o'));

            //XAD
            streetAddressFieldDict = new Dictionary<string, HL7FieldType>();
            // Filled immediately before addressExtFieldDict because that table's first entry
            // passes this dictionary to its constructor.
            streetAddressFieldDict.Add("Street or Mailing Address", new HL7FieldType(null, 1, 1, 'o'));

            addressExtFieldDict = new Dictionary<string, HL7FieldType>();
            // Street Address nests streetAddressFieldDict and passes count 1, which is also that
            // table's size; the remaining thirteen components are plain with count 1.
            addressExtFieldDict.Add("Street Address", new HL7FieldType(null, 1, 1, 'o', streetAddressFieldDict));
            addressExtFieldDict.Add("Other Designation", new HL7FieldType(null, 2, 1, 'o'));
            addressExtFieldDict.Add("City", new HL7FieldType(null, 3, 1, 'o'));
            addressExtFieldDict.Add("State or Province", new HL7FieldType(null, 4, 1, 'o'));
            addressExtFieldDict.Add("Zip or Postal Code", new HL7FieldType(null, 5, 1, 'o'));
            addressExtFieldDict.Add("Country", new HL7FieldType(null, 6, 1, 'o'));
            addressExtFieldDict.Add("Address Type", new HL7FieldType(null, 7, 1, 'o'));
            addressExtFieldDict.Add("Other Geographic Designation", new HL7FieldType(null, 8, 1, 'o'));
            addressExtFieldDict.Add("County-Parish Code", new HL7FieldType(null, 9, 1, 'o'));
            addressExtFieldDict.Add("Cencus Tract", new HL7FieldType(null, 10, 1, 'o'));
            addressExtFieldDict.Add("Address Representation Code", new HL7FieldType(null, 11, 1, 'o'));
            addressExtFieldDict.Add("Address Validity Range", new HL7FieldType(null, 12, 1, 'o'));
            addressExtFieldDict.Add("Effective Date", new HL7FieldType(null, 13, 1, 'o'));
            addressExtFieldDict.Add("Expiration Date", new HL7FieldType(null, 14, 1, 'o'));

            //OBX Value Types
            obxValueDataTypeHdFieldDict = new Dictionary<string, HL7FieldType>();
            // The six OBX value-type tables are built as separate Dictionary objects even where
            // their content matches another table, so edits made to them do not reach fields that
            // attach timeStampFieldDict, identifierField or addressExtFieldDict.
            obxValueDataTypeHdFieldDict.Add("Namespace ID", new HL7FieldType(null, 1, 1, 'o'));
            obxValueDataTypeHdFieldDict.Add("Universal ID", new HL7FieldType(null, 2, 1, 'r'));
            obxValueDataTypeHdFieldDict.Add("Universal ID Type", new HL7FieldType(null, 3, 1, 'r'));

            obxValueDataTypeTsFieldDict = new Dictionary<string, HL7FieldType>();
            obxValueDataTypeTsFieldDict.Add("Time", new HL7FieldType(null, 1, 1, 'o'));
            obxValueDataTypeTsFieldDict.Add("Degree of Precision", new HL7FieldType(null, 2, 1, 'o'));

            obxValueDataTypeTxFieldDict = new Dictionary<string, HL7FieldType>();
            obxValueDataTypeTxFieldDict.Add("Text Data", new HL7FieldType(null, 1, 1, 'o'));

            obxValueDataTypeNmFieldDict = new Dictionary<string, HL7FieldType>();
            obxValueDataTypeNmFieldDict.Add("Numeric Value", new HL7FieldType(null, 1, 1, 'o'));

            obxValueDataTypeCweFieldDict = new Dictionary<string, HL7FieldType>();
            obxValueDataTypeCweFieldDict.Add("Identifier", new HL7FieldType(null, 1, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Text", new HL7FieldType(null, 2, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Name of Coding System", new HL7FieldType(null, 3, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Alternate Identifier", new HL7FieldType(null, 4, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Alternate Text", new HL7FieldType(null, 5, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Name of Alternate Coding System", new HL7FieldType(null, 6, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Coding System Version ID", new HL7FieldType(null, 7, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Alternate Coding System Version ID", new HL7FieldType(null, 8, 1, 'o'));
            obxValueDataTypeCweFieldDict.Add("Original Text", new HL7FieldType(null, 9, 1, 'o'));

            obxValueDataTypeXadFieldDict = new Dictionary<string, HL7FieldType>();
            obxValueDataTypeXadFieldDict.Add("Street Address", new HL7FieldType(null, 1, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Other Designation", new HL7FieldType(null, 2, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("City", new HL7FieldType(null, 3, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("State or Province", new HL7FieldType(null, 4, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Zip or Postal Code", new HL7FieldType(null, 5, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Country", new HL7FieldType(null, 6, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Address Type", new HL7FieldType(null, 7, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Other Geographic Designation", new HL7FieldType(null, 8, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("County-Parish Code", new HL7FieldType(null, 9, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Cencus Tract", new HL7FieldType(null, 10, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Address Representation Code", new HL7FieldType(null, 11, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Address Validity Range", new HL7FieldType(null, 12, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Effective Date", new HL7FieldType(null, 13, 1, 'o'));
            obxValueDataTypeXadFieldDict.Add("Expiration Date", new HL7FieldType(null, 14, 1, 'o'));

            // The list is filled only after all six value-type tables exist, so each Add stores a
            // reference to a table built in this call. The list itself must exist before
            // fieldDict's OBX and OBX_PHIN Observation Value entries pass it.
            obxObservationValueDictList = new List<Dictionary<string, HL7FieldType>>();
            obxObservationValueDictList.Add(obxValueDataTypeHdFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeTsFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeTxFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeNmFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeCweFieldDict);
            obxObservationValueDictList.Add(obxValueDataTypeXadFieldDict);

            //CX
            visitFieldDict = new Dictionary<string, HL7FieldType>();
            // ID Number at position 1 and Identifier Type Code at 5 are the two entries flagged
            // 'r'. Assigning Authority at 4 is a plain entry here, while
            // internalPatientIdFieldDict nests hierarchicalDesignator at that same position.
            visitFieldDict.Add("ID Number", new HL7FieldType(null, 1, 1, 'r'));
            visitFieldDict.Add("Check Digit", new HL7FieldType(null, 2, 1, 'o'));
            visitFieldDict.Add("Check Digit Scheme", new HL7FieldType(null, 3, 1, 'o'));
            visitFieldDict.Add("Assigning Authority", new HL7FieldType(null, 4, 1, 'o'));
            visitFieldDict.Add("Identifier Type Code", new HL7FieldType(null, 5, 1, 'r'));
            visitFieldDict.Add("Assigning Facility", new HL7FieldType(null, 6, 1, 'o'));
            visitFieldDict.Add("Effective Date", new HL7FieldType(null, 7, 1, 'o'));
            visitFieldDict.Add("Expiration Date", new HL7FieldType(null, 8, 1, 'o'));
            visitFieldDict.Add("Assigning Jurisdiction", new HL7FieldType(null, 9, 1, 'o'));
            visitFieldDict.Add("Assigning Facility2", new HL7FieldType(null, 10, 1, 'o'));

            //CWE
            codedEntryFieldDict = new Dictionary<string, HL7FieldType>();
            // Only six components, ending at Name of Alternate Coding System. It must be filled
            // before compositeQuantityWithUnitsField and moneyAndChargeCodeField, which nest it
            // further down, and before every fieldDict entry that passes it.
            codedEntryFieldDict.Add("Identifier", new HL7FieldType(null, 1, 1, 'o'));
            codedEntryFieldDict.Add("Text", new HL7FieldType(null, 2, 1, 'o'));
            codedEntryFieldDict.Add("Name of Coding System", new HL7FieldType(null, 3, 1, 'o'));
            codedEntryFieldDict.Add("Alternate Identifier", new HL7FieldType(null, 4, 1, 'o'));
            codedEntryFieldDict.Add("Alternate Text", new HL7FieldType(null, 5, 1, 'o'));
            codedEntryFieldDict.Add("Name of Alternate Coding System", new HL7FieldType(null, 6, 1, 'o'));

            //MSG
            messageTypeFieldDict = new Dictionary<string, HL7FieldType>();
            messageTypeFieldDict.Add("Message Code", new HL7FieldType(null, 1, 1, 'r'));
            messageTypeFieldDict.Add("Trigger Event", new HL7FieldType(null, 2, 1, 'r'));
            messageTypeFieldDict.Add("Message Structure", new HL7FieldType(null, 3, 1, 'r'));

            //HD
            identifierField = new Dictionary<string, HL7FieldType>();
            // Same keys and positions as hierarchicalDesignator but a separate Dictionary whose
            // last two entries carry 'r'. The MSH, MSH_PHIN, EVN and EVN_PHIN fields nest this
            // table, not hierarchicalDesignator.
            identifierField.Add("Namespace ID", new HL7FieldType(null, 1, 1, 'o'));
            identifierField.Add("Universal ID", new HL7FieldType(null, 2, 1, 'r'));
            identifierField.Add("Universal ID Type", new HL7FieldType(null, 3, 1, 'r'));

            //CX
            internalPatientIdFieldDict = new Dictionary<string, HL7FieldType>();
            // Each entry passes "pid" as the segment tag where other component tables pass null.
            // Because PID and PID_PHIN Internal Patient ID both attach this one table, the
            // components reached from the PID_PHIN entry also carry "pid", not "pid_phin".
            internalPatientIdFieldDict.Add("Patient ID", new HL7FieldType("pid", 1, 1, 'r'));
            internalPatientIdFieldDict.Add("Check Digit", new HL7FieldType("pid", 2, 1, 'o'));
            internalPatientIdFieldDict.Add("Check Digit Scheme", new HL7FieldType("pid", 3, 1, 'o'));
            // Assigning Authority nests hierarchicalDesignator with count 3. That table is filled
            // near the top of the method, so the reference passed here is the one built in this
            // call.
            internalPatientIdFieldDict.Add("Assigning Authority", new HL7FieldType("pid", 4, 3, 'o', hierarchicalDesignator));
            internalPatientIdFieldDict.Add("Identifier Type Code", new HL7FieldType("pid", 5, 1, 'r'));
            internalPatientIdFieldDict.Add("Assigning Facility", new HL7FieldType("pid", 6, 1, 'o'));
            internalPatientIdFieldDict.Add("Effective Date", new HL7FieldType("pid", 7, 1, 'o'));
            internalPatientIdFieldDict.Add("Expiration Date", new HL7FieldType("pid", 8, 1, 'o'));
            internalPatientIdFieldDict.Add("Assigning Jurisdiction", new HL7FieldType("pid", 9, 1, 'o'));
            internalPatientIdFieldDict.Add("Assinging Facility", new HL7FieldType("pid", 10, 1, 'o'));

            //XCN
            physicianFieldDict = new Dictionary<string, HL7FieldType>();
            // Doctor ID and Last Name carry 'r', positions 3 to 6 carry 'o' and positions 7 to 13
            // carry 'n'. Unlike extendedCompositeIDNumberAndNameFieldDict, Last Name here is a
            // plain entry with no nested family-name table.
            physicianFieldDict.Add("Doctor ID", new HL7FieldType(null, 1, 1, 'r'));
            physicianFieldDict.Add("Last Name", new HL7FieldType(null, 2, 1, 'r'));
            physicianFieldDict.Add("First Name", new HL7FieldType(null, 3, 1, 'o'));
            physicianFieldDict.Add("Middle Name", new HL7FieldType(null, 4, 1, 'o'));
            physicianFieldDict.Add("Suffix", new HL7FieldType(null, 5, 1, 'o'));
            physicianFieldDict.Add("Prefix", new HL7FieldType(null, 6, 1, 'o'));
            physicianFieldDict.Add("Degree", new HL7FieldType(null, 7, 1, 'n'));
            physicianFieldDict.Add("Source Table", new HL7FieldType(null, 8, 1, 'n'));
            physicianFieldDict.Add("Assigning Authority", new HL7FieldType(null, 9, 1, 'n'));
            physicianFieldDict.Add("Name Type", new HL7FieldType(null, 10, 1, 'n'));
            physicianFieldDict.Add("Check Digit", new HL7FieldType(null, 11, 1, 'n'));
            physicianFieldDict.Add("Check Digit Scheme", new HL7FieldType(null, 12, 1, 'n'));
            physicianFieldDict.Add("Identifier Type", new HL7FieldType(null, 13, 1, 'n'));

            //PL
            patientLocationField = new Dictionary<string, HL7FieldType>();
            //PL1
            patientLocationField.Add("Point of Service Location", new HL7FieldType(null, 1, 1, 'o'));
            //PL2
            patientLocationField.Add("Patient Room", new HL7FieldType(null, 2, 1, 'o'));
            //PL3
            patientLocationField.Add("Patient Bed", new HL7FieldType(null, 3, 1, 'o'));
            //PL4
            patientLocationField.Add("Facility ID", new HL7FieldType(null, 4, 1, 'o'));
            //PL5
            patientLocationField.Add("Bed Status", new HL7FieldType(null, 5, 1, 'n'));
            //PL6
            patientLocationField.Add("Location Type", new HL7FieldType(null, 6, 1, 'o'));
            //PL7
            patientLocationField.Add("Building", new HL7FieldType(null, 7, 1, 'n'));
            //PL8
            patientLocationField.Add("Floor", new HL7FieldType(null, 8, 1, 'n'));

            //DLD
            dischargeToLocationField = new Dictionary<string, HL7FieldType>();
            dischargeToLocationField.Add("Code", new HL7FieldType(null, 1, 1, 'n'));
            dischargeToLocationField.Add("Description", new HL7FieldType(null, 2, 1, 'n'));

            //DLD
            transferReasonField = new Dictionary<string, HL7FieldType>();
            transferReasonField.Add("Transfer Reason Code", new HL7FieldType(null, 1, 1, 'n'));
            transferReasonField.Add("Transfer Reason Text", new HL7FieldType(null, 2, 1, 'n'));

            //AL1
            allergyCodeField = new Dictionary<string, HL7FieldType>();
            allergyCodeField.Add("Identifier", new HL7FieldType(null, 1, 1, 'o'));
            allergyCodeField.Add("Description", new HL7FieldType(null, 2, 1, 'r'));
            allergyCodeField.Add("Name of Coding System", new HL7FieldType(null, 3, 1, 'o'));

            /*
             * 5.4.2.1.1
             * <namespace ID (IS)> ^ <universal ID (ST)> ^ <universal ID type (ID)>
             */
            assigningAuthorityField = new Dictionary<string, HL7FieldType>();
            // The first two keys put a colon after Assigning Authority and the third does not, so
            // a lookup must use each key's exact text.
            assigningAuthorityField.Add("Assigning Authority: Namespace ID", new HL7FieldType(null, 1, 1, 'o'));
            assigningAuthorityField.Add("Assigning Authority: Universal ID", new HL7FieldType(null, 2, 1, 'o'));
            assigningAuthorityField.Add("Assigning Authority Universal ID Type", new HL7FieldType(null, 3, 1, 'o'));

            //EI
            procedureIdentiferField = new Dictionary<string, HL7FieldType>();
            // Differs from entityIdentifierFieldDict only in flags: positions 2 to 4 are 'o' here
            // and 'r' there, while Entity Identifier is 'r' in both.
            procedureIdentiferField.Add("Entity Identifier", new HL7FieldType(null, 1, 1, 'r'));
            procedureIdentiferField.Add("Namespace ID", new HL7FieldType(null, 2, 1, 'o'));
            procedureIdentiferField.Add("Universal ID", new HL7FieldType(null, 3, 1, 'o'));
            procedureIdentiferField.Add("Universal ID Type", new HL7FieldType(null, 4, 1, 'o'));

            //XPN
            nameField = new Dictionary<string, HL7FieldType>();
            // Repeats nameExtFieldDict's fourteen keys, positions and flags, but its Last entry is
            // plain with count 1 rather than nesting familyNameFieldDict.
            nameField.Add("Last", new HL7FieldType(null, 1, 1, 'o'));
            nameField.Add("First", new HL7FieldType(null, 2, 1, 'o'));
            nameField.Add("Middle", new HL7FieldType(null, 3, 1, 'o'));
            nameField.Add("Prefix", new HL7FieldType(null, 4, 1, 'o'));
            nameField.Add("Suffix", new HL7FieldType(null, 5, 1, 'o'));
            nameField.Add("Degree", new HL7FieldType(null, 6, 1, 'o'));
            nameField.Add("Name Type Code", new HL7FieldType(null, 7, 1, 'r'));
            nameField.Add("Name Representation Code", new HL7FieldType(null, 8, 1, 'o'));
            nameField.Add("Name Context", new HL7FieldType(null, 9, 1, 'o'));
            nameField.Add("Name Validity Range", new HL7FieldType(null, 10, 1, 'o'));
            nameField.Add("Name Assembly Order", new HL7FieldType(null, 11, 1, 'o'));
            nameField.Add("Effective Date", new HL7FieldType(null, 12, 1, 'o'));
            nameField.Add("Expiration Date", new HL7FieldType(null, 13, 1, 'o'));
            nameField.Add("Professional Suffix", new HL7FieldType(null, 14, 1, 'o'));

            //XPN
            aliasNameField = new Dictionary<string, HL7FieldType>();
            aliasNameField.Add("Last", new HL7FieldType(null, 1, 1, 'o'));
            aliasNameField.Add("First", new HL7FieldType(null, 2, 1, 'o'));
            aliasNameField.Add("Middle", new HL7FieldType(null, 3, 1, 'o'));
            aliasNameField.Add("Prefix", new HL7FieldType(null, 4, 1, 'o'));
            aliasNameField.Add("Suffix", new HL7FieldType(null, 5, 1, 'o'));
            aliasNameField.Add("Degree", new HL7FieldType(null, 6, 1, 'n'));

            //XAD
            addressField = new Dictionary<string, HL7FieldType>();
            addressField.Add("Address Line 1", new HL7FieldType(null, 1, 1, 'o'));
            addressField.Add("Address Line 2", new HL7FieldType(null, 2, 1, 'o'));
            addressField.Add("City", new HL7FieldType(null, 3, 1, 'o'));
            addressField.Add("State", new HL7FieldType(null, 4, 1, 'o'));
            addressField.Add("Zip", new HL7FieldType(null, 5, 1, 'o'));
            addressField.Add("Country", new HL7FieldType(null, 6, 1, 'n'));
            addressField.Add("Type", new HL7FieldType(null, 7, 1, 'n'));
            addressField.Add("Other Geographic", new HL7FieldType(null, 8, 1, 'n'));
            addressField.Add("County/Parish", new HL7FieldType(null, 9, 1, 'n'));

            //XON
            organizationField = new Dictionary<string, HL7FieldType>();
            // Every entry here is flagged 'n', as is the GT1 Guarantor Organization entry that
            // nests this table.
            organizationField.Add("Name", new HL7FieldType(null, 1, 1, 'n'));
            organizationField.Add("Name Type Code", new HL7FieldType(null, 2, 1, 'n'));
            organizationField.Add("ID Number", new HL7FieldType(null, 3, 1, 'n'));
            organizationField.Add("Check Digit", new HL7FieldType(null, 4, 1, 'n'));
            organizationField.Add("Check Digit Scheme", new HL7FieldType(null, 5, 1, 'n'));
            organizationField.Add("Assigning Authority", new HL7FieldType(null, 6, 1, 'n'));
            organizationField.Add("Identifier Type Code", new HL7FieldType(null, 7, 1, 'n'));
            organizationField.Add("Assigning Facility", new HL7FieldType(null, 8, 1, 'n'));

            //JCC
            jobCodeField = new Dictionary<string, HL7FieldType>();
            jobCodeField.Add("Job Code", new HL7FieldType(null, 1, 1, 'n'));
            jobCodeField.Add("Job Class", new HL7FieldType(null, 2, 1, 'n'));

            //FC
            financialClassField = new Dictionary<string, HL7FieldType>();
            financialClassField.Add("Financial Class", new HL7FieldType(null, 1, 1, 'n'));
            financialClassField.Add("Effective Date", new HL7FieldType(null, 2, 1, 'n'));

            //CX
            insuranceCompanyIdField = new Dictionary<string, HL7FieldType>();
            insuranceCompanyIdField.Add("ID", new HL7FieldType(null, 1, 1, 'r'));
            insuranceCompanyIdField.Add("Code Identifying the Check Digit Scheme Employed", new HL7FieldType(null, 2, 1, 'o'));
            insuranceCompanyIdField.Add("Assigning Authority", new HL7FieldType(null, 3, 1, 'o'));
            insuranceCompanyIdField.Add("Identifier Type Code", new HL7FieldType(null, 4, 1, 'o'));
            insuranceCompanyIdField.Add("Assigning Facility", new HL7FieldType(null, 5, 1, 'o'));

            //XAD
            patientAddressField = new Dictionary<string, HL7FieldType>();
            patientAddressField.Add("Address Line 1", new HL7FieldType(null, 1, 1, 'o'));
            patientAddressField.Add("Address Line 2", new HL7FieldType(null, 2, 1, 'o'));
            patientAddressField.Add("City", new HL7FieldType(null, 3, 1, 'o'));
            patientAddressField.Add("State", new HL7FieldType(null, 4, 1, 'o'));
            patientAddressField.Add("Zip", new HL7FieldType(null, 5, 1, 'o'));
            patientAddressField.Add("Country", new HL7FieldType(null, 6, 1, 'o'));
            patientAddressField.Add("Type", new HL7FieldType(null, 7, 1, 'o'));
            patientAddressField.Add("Other Geographic Designation", new HL7FieldType(null, 8, 1, 'o'));
            patientAddressField.Add("County-Parish Code", new HL7FieldType(null, 9, 1, 'o'));
            patientAddressField.Add("Cencus Tract", new HL7FieldType(null, 10, 1, 'o'));
            patientAddressField.Add("Address Representation Code", new HL7FieldType(null, 11, 1, 'o'));
            patientAddressField.Add("Address Validity Range", new HL7FieldType(null, 12, 1, 'o'));
            patientAddressField.Add("Effective Date", new HL7FieldType(null, 13, 1, 'o'));
            patientAddressField.Add("Expiration Date", new HL7FieldType(null, 14, 1, 'o'));

            //XAD
            insuranceCompanyAddressField = new Dictionary<string, HL7FieldType>();
            insuranceCompanyAddressField.Add("Street Address", new HL7FieldType(null, 1, 1, 'o'));
            insuranceCompanyAddressField.Add("Other Designation", new HL7FieldType(null, 2, 1, 'o'));
            insuranceCompanyAddressField.Add("City", new HL7FieldType(null, 3, 1, 'o'));
            insuranceCompanyAddressField.Add("State or Province", new HL7FieldType(null, 4, 1, 'o'));
            insuranceCompanyAddressField.Add("Zip or Postal Code", new HL7FieldType(null, 5, 1, 'o'));
            // This table has no Country entry, so Address Type sits at position 6 here rather than
            // 7 as in the fourteen-entry address tables. From this entry on, the flags change to
            // 'n'.
            insuranceCompanyAddressField.Add("Address Type", new HL7FieldType(null, 6, 1, 'n'));
            insuranceCompanyAddressField.Add("Other Geographic Designation", new HL7FieldType(null, 7, 1, 'n'));
            insuranceCompanyAddressField.Add("Country/Parish Code", new HL7FieldType(null, 8, 1, 'n'));
            insuranceCompanyAddressField.Add("Cencus Tract", new HL7FieldType(null, 9, 1, 'n'));

            //AUI
            authorizationInfoField = new Dictionary<string, HL7FieldType>();
            authorizationInfoField.Add("Authorization Number", new HL7FieldType(null, 1, 1, 'o'));
            authorizationInfoField.Add("Date", new HL7FieldType(null, 2, 1, 'n'));
            authorizationInfoField.Add("Source", new HL7FieldType(null, 3, 1, 'n'));

            //EI
            employerIdAndNameField = new Dictionary<string, HL7FieldType>();
            employerIdAndNameField.Add("Employer ID", new HL7FieldType(null, 1, 1, 'o'));
            employerIdAndNameField.Add("Employer Name", new HL7FieldType(null, 2, 1, 'o'));

            //SR
            typeAmountField = new Dictionary<string, HL7FieldType>();
            typeAmountField.Add("Type", new HL7FieldType(null, 1, 1, 'n'));
            typeAmountField.Add("Amount Type", new HL7FieldType(null, 2, 1, 'n'));
            typeAmountField.Add("Amount", new HL7FieldType(null, 3, 1, 'n'));

            //PL
            locationWithAddressVariation2 = new Dictionary<string, HL7FieldType>();
            // Positions 1 to 8 hold the location components. Each is 'o' except Facility below.
            locationWithAddressVariation2.Add("Point of Care", new HL7FieldType(null, 1, 1, 'o'));
            locationWithAddressVariation2.Add("Room", new HL7FieldType(null, 2, 1, 'o'));
            locationWithAddressVariation2.Add("Bed", new HL7FieldType(null, 3, 1, 'o'));
            // Facility is the only entry in this table flagged 'r' and the only one that nests a
            // table, hierarchicalDesignator with count 3.
            locationWithAddressVariation2.Add("Facility", new HL7FieldType(null, 4, 3, 'r', hierarchicalDesignator));
            locationWithAddressVariation2.Add("Location Status", new HL7FieldType(null, 5, 1, 'o'));
            locationWithAddressVariation2.Add("Patient Location Type", new HL7FieldType(null, 6, 1, 'o'));
            locationWithAddressVariation2.Add("Building", new HL7FieldType(null, 7, 1, 'o'));
            locationWithAddressVariation2.Add("Floor", new HL7FieldType(null, 8, 1, 'o'));
            //XAD
            locationWithAddressVariation2.Add("Street Address", new HL7FieldType(null, 9, 1, 'o'));
            // The address components continue the numbering at 10 after Street Address at 9. A
            // consumer indexing components by position finds address parts at 9 to 16, not at 1 to
            // 8.
            locationWithAddressVariation2.Add("Other Designation", new HL7FieldType(null, 10, 1, 'o'));
            locationWithAddressVariation2.Add("City", new HL7FieldType(null, 11, 1, 'o'));
            locationWithAddressVariation2.Add("State or Province", new HL7FieldType(null, 12, 1, 'o'));
            locationWithAddressVariation2.Add("Zip or Postal Code", new HL7FieldType(null, 13, 1, 'o'));
            locationWithAddressVariation2.Add("Country", new HL7FieldType(null, 14, 1, 'o'));
            locationWithAddressVariation2.Add("Address Type", new HL7FieldType(null, 15, 1, 'o'));
            locationWithAddressVariation2.Add("Other Geographic Designation", new HL7FieldType(null, 16, 1, 'o'));

            //CQ
            compositeQuantityWithUnitsField = new Dictionary<string, HL7FieldType>();
            compositeQuantityWithUnitsField.Add("Quantity", new HL7FieldType(null, 1, 1, 'r'));
            // Units nests codedEntryFieldDict with count 1, one of the two places where that
            // six-entry table is nested inside a component table, both passing a count below its
            // size; the other is moneyAndChargeCodeField's Charge Code.
            compositeQuantityWithUnitsField.Add("Units", new HL7FieldType(null, 2, 1, 'r', codedEntryFieldDict));

            //MO
            moneyAndChargeCodeField = new Dictionary<string, HL7FieldType>();
            moneyAndChargeCodeField.Add("Monetary Amount", new HL7FieldType(null, 1, 1, 'r'));
            moneyAndChargeCodeField.Add("Charge Code", new HL7FieldType(null, 2, 1, 'r', codedEntryFieldDict));

            //PL
            nameWithDateAndLocationField = new Dictionary<string, HL7FieldType>();
            // All eleven entries are 'r'. Start and End DateTime nest timeStampFieldDict with
            // count 1 rather than the 2 used by most date-time fields that nest it.
            nameWithDateAndLocationField.Add("Name", new HL7FieldType(null, 1, 1, 'r'));
            nameWithDateAndLocationField.Add("Start DateTime", new HL7FieldType(null, 2, 1, 'r', timeStampFieldDict));
            nameWithDateAndLocationField.Add("End DateTime", new HL7FieldType(null, 3, 1, 'r', timeStampFieldDict));
            nameWithDateAndLocationField.Add("Point of Care", new HL7FieldType(null, 4, 1, 'r'));
            nameWithDateAndLocationField.Add("Room", new HL7FieldType(null, 5, 1, 'r'));
            nameWithDateAndLocationField.Add("Bed", new HL7FieldType(null, 6, 1, 'r'));
            nameWithDateAndLocationField.Add("Facility", new HL7FieldType(null, 7, 1, 'r'));
            nameWithDateAndLocationField.Add("Location Status", new HL7FieldType(null, 8, 1, 'r'));
            nameWithDateAndLocationField.Add("Patient Location Type", new HL7FieldType(null, 9, 1, 'r'));
            nameWithDateAndLocationField.Add("Building", new HL7FieldType(null, 10, 1, 'r'));
            nameWithDateAndLocationField.Add("Floor", new HL7FieldType(null, 11, 1, 'r'));

            //XPN
            extendedPersonNameField = new Dictionary<string, HL7FieldType>();
            extendedPersonNameField.Add("Family Name", new HL7FieldType(null, 1, 1, 'o'));
            extendedPersonNameField.Add("Given Name", new HL7FieldType(null, 2, 1, 'o'));
            extendedPersonNameField.Add("Middle Initial or Name", new HL7FieldType(null, 3, 1, 'o'));
            extendedPersonNameField.Add("Suffix", new HL7FieldType(null, 4, 1, 'o'));
            extendedPersonNameField.Add("Prefix", new HL7FieldType(null, 5, 1, 'o'));
            extendedPersonNameField.Add("Degree", new HL7FieldType(null, 6, 1, 'o'));
            extendedPersonNameField.Add("Name Type Code", new HL7FieldType(null, 7, 1, 'o'));

            //CX
            extendedCompositeIdWithCheckDigitField = new Dictionary<string, HL7FieldType>();
            // Assigning Authority and Assigning Facility both nest hierarchicalDesignator but pass
            // count 1, whereas every other table that nests it passes 3.
            extendedCompositeIdWithCheckDigitField.Add("ID Number", new HL7FieldType(null, 1, 1, 'o'));
            extendedCompositeIdWithCheckDigitField.Add("Check Digit", new HL7FieldType(null, 2, 1, 'o'));
            extendedCompositeIdWithCheckDigitField.Add("Check Digit Scheme ID", new HL7FieldType(null, 3, 1, 'o'));
            extendedCompositeIdWithCheckDigitField.Add("Assigning Authority", new HL7FieldType(null, 4, 1, 'o', hierarchicalDesignator));
            extendedCompositeIdWithCheckDigitField.Add("Identifier Type Code", new HL7FieldType(null, 5, 1, 'o'));
            extendedCompositeIdWithCheckDigitField.Add("Assigning Facility", new HL7FieldType(null, 6, 1, 'o', hierarchicalDesignator));

            //CX
            compositeIdNumberAndNameField = new Dictionary<string, HL7FieldType>();
            // Same nine keys, positions, counts and flags as the first nine entries of
            // performingPersonTimeStampField, which continues this layout to fifteen entries.
            compositeIdNumberAndNameField.Add("ID Number", new HL7FieldType(null, 1, 1, 'o'));
            compositeIdNumberAndNameField.Add("Family Name", new HL7FieldType(null, 2, 1, 'o'));
            compositeIdNumberAndNameField.Add("Given Name", new HL7FieldType(null, 3, 1, 'o'));
            compositeIdNumberAndNameField.Add("Middle Initial or Name", new HL7FieldType(null, 4, 1, 'o'));
            compositeIdNumberAndNameField.Add("Suffix", new HL7FieldType(null, 5, 1, 'o'));
            compositeIdNumberAndNameField.Add("Prefix", new HL7FieldType(null, 6, 1, 'o'));
            compositeIdNumberAndNameField.Add("Degree", new HL7FieldType(null, 7, 1, 'o'));
            compositeIdNumberAndNameField.Add("Source Table", new HL7FieldType(null, 8, 1, 'o'));
            compositeIdNumberAndNameField.Add("Assigning Authority", new HL7FieldType(null, 9, 3, 'o', hierarchicalDesignator));

            //TQ
            timeQuantityField = new Dictionary<string, HL7FieldType>();
            // Five of the ten components nest tables: Quantity (compositeQuantityWithUnitsField,
            // count 2), Interval and Order Sequencing (compositeField, count 8), and Start and End
            // Date-Time (timeStampFieldDict, count 2). All three of those tables must already be
            // filled, so this block has to stay after them.
            timeQuantityField.Add("Quantity", new HL7FieldType(null, 1, 2, 'o', compositeQuantityWithUnitsField));
            timeQuantityField.Add("Interval", new HL7FieldType(null, 2, 8, 'o', compositeField));
            timeQuantityField.Add("Duration", new HL7FieldType(null, 3, 1, 'o'));
            timeQuantityField.Add("Start Date-Time", new HL7FieldType(null, 4, 2, 'o', timeStampFieldDict));
            timeQuantityField.Add("End Date-Time", new HL7FieldType(null, 5, 2, 'o', timeStampFieldDict));
            timeQuantityField.Add("Priority", new HL7FieldType(null, 6, 1, 'o'));
            timeQuantityField.Add("Condition", new HL7FieldType(null, 7, 1, 'o'));
            timeQuantityField.Add("Text", new HL7FieldType(null, 8, 1, 'o'));
            timeQuantityField.Add("Conjunction", new HL7FieldType(null, 9, 1, 'o'));
            timeQuantityField.Add("Order Sequencing", new HL7FieldType(null, 10, 8, 'o', compositeField));



            //PPN
            performingPersonTimeStampField = new Dictionary<string, HL7FieldType>();
            performingPersonTimeStampField.Add("ID Number", new HL7FieldType(null, 1, 1, 'o'));
            performingPersonTimeStampField.Add("Family Name", new HL7FieldType(null, 2, 1, 'o'));
            performingPersonTimeStampField.Add("Given Name", new HL7FieldType(null, 3, 1, 'o'));
            performingPersonTimeStampField.Add("Middle Initial or Name", new HL7FieldType(null, 4, 1, 'o'));
            performingPersonTimeStampField.Add("Suffix", new HL7FieldType(null, 5, 1, 'o'));
            performingPersonTimeStampField.Add("Prefix", new HL7FieldType(null, 6, 1, 'o'));
            performingPersonTimeStampField.Add("Degree", new HL7FieldType(null, 7, 1, 'o'));
            performingPersonTimeStampField.Add("Source Table", new HL7FieldType(null, 8, 1, 'o'));
            performingPersonTimeStampField.Add("Assigning Authority", new HL7FieldType(null, 9, 3, 'o', hierarchicalDesignator));
            performingPersonTimeStampField.Add("Name Type Code", new HL7FieldType(null, 10, 1, 'o'));
            performingPersonTimeStampField.Add("Identifier Check Digit", new HL7FieldType(null, 11, 1, 'o'));
            performingPersonTimeStampField.Add("Code Identifying the Check Digit Scheme Employed", new HL7FieldType(null, 12, 1, 'o'));
            performingPersonTimeStampField.Add("Identifier Type Code", new HL7FieldType(null, 13, 1, 'o'));
            performingPersonTimeStampField.Add("Assigning Facility", new HL7FieldType(null, 14, 3, 'o', hierarchicalDesignator));
            // Position 15 adds a nested time stamp with count 2 after the fourteen identity
            // components. Positions 9 and 14 each nest hierarchicalDesignator with count 3.
            performingPersonTimeStampField.Add("Date-Time Action Performed", new HL7FieldType(null, 15, 2, 'o', timeStampFieldDict));

            //XON
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict = new Dictionary<string, HL7FieldType>();
            // Assigning Authority at 6 and Assigning Facility at 8 nest hierarchicalDesignator
            // with count 3; the other eight entries are plain and flagged 'o'.
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Organization Name", new HL7FieldType(null, 1, 1, 'o'));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Organization Name Type Code", new HL7FieldType(null, 2, 1, 'o'));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("ID Number", new HL7FieldType(null, 3, 1, 'o'));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Check Digit", new HL7FieldType(null, 4, 1, 'o'));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Check Digit Scheme", new HL7FieldType(null, 5, 1, 'o'));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Assigning Authority", new HL7FieldType(null, 6, 3, 'o', hierarchicalDesignator));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Identifier Type Code", new HL7FieldType(null, 7, 1, 'o'));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Assigning Facility", new HL7FieldType(null, 8, 3, 'o', hierarchicalDesignator));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Name Representation Code", new HL7FieldType(null, 9, 1, 'o'));
            extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict.Add("Organization Identifier", new HL7FieldType(null, 10, 1, 'o'));










            #endregion


            #region Main Dictionary

            // Created after all component tables so that every table argument passed below refers
            // to a Dictionary filled in this call.
            fieldDict = new Dictionary<string, HL7FieldType>();

            //MSH
            fieldDict.Add("MSH Encoding Characters", new HL7FieldType("msh", 1, 1, 'r'));
            // The four application and facility fields at positions 2 to 5 each nest
            // identifierField with count 3, its size; they differ only in key and position.
            fieldDict.Add("MSH Sending Application", new HL7FieldType("msh", 2, 3, 'o', identifierField));
            fieldDict.Add("MSH Sending Facility", new HL7FieldType("msh", 3, 3, 'o', identifierField));
            fieldDict.Add("MSH Receiving Application", new HL7FieldType("msh", 4, 3, 'o', identifierField));
            fieldDict.Add("MSH Receiving Facility", new HL7FieldType("msh", 5, 3, 'o', identifierField));
            fieldDict.Add("MSH Date-Time of Message", new HL7FieldType("msh", 6, 1, 'r'));
            fieldDict.Add("MSH Security", new HL7FieldType("msh", 7, 1, 'o'));
            // Message Type nests messageTypeFieldDict with count 3. Like Encoding Characters,
            // Date-Time of Message and fields 9 to 11, it is flagged 'r'.
            fieldDict.Add("MSH Message Type", new HL7FieldType("msh", 8, 3, 'r', messageTypeFieldDict));
            fieldDict.Add("MSH Message Control ID", new HL7FieldType("msh", 9, 1, 'r'));
            fieldDict.Add("MSH Processing ID", new HL7FieldType("msh", 10, 1, 'r'));
            fieldDict.Add("MSH Version ID", new HL7FieldType("msh", 11, 1, 'r'));
            fieldDict.Add("MSH Sequence Number", new HL7FieldType("msh", 12, 1, 'o'));
            fieldDict.Add("MSH Continuation Pointer", new HL7FieldType("msh", 13, 1, 'o'));
            fieldDict.Add("MSH Accept Acknowledgement Type", new HL7FieldType("msh", 14, 1, 'o'));
            fieldDict.Add("MSH Application Acknowledgement Type", new HL7FieldType("msh", 15, 1, 'o'));
            fieldDict.Add("MSH Country Code", new HL7FieldType("msh", 16, 1, 'o'));
            fieldDict.Add("MSH Character Set", new HL7FieldType("msh", 17, 1, 'o'));
            fieldDict.Add("MSH Principal Language of Message", new HL7FieldType("msh", 18, 1, 'o'));
            fieldDict.Add("MSH Alternate Character Set Handling Scheme", new HL7FieldType("msh", 19, 1, 'o'));
            // Positions 20 to 22 are the only MSH entries with counts above 3: 4 for the entity
            // identifier and 10 for the two organization fields, each equal to the nested table's
            // size.
            fieldDict.Add("MSH Message Profile Identifier", new HL7FieldType("msh", 20, 4, 'o', entityIdentifierFieldDict));
            fieldDict.Add("MSH Sending Responsible Organization", new HL7FieldType("msh", 21, 10, 'o', extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict));
            fieldDict.Add("MSH Receiving Responsible Organization", new HL7FieldType("msh", 22, 10, 'o', extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict));

            //MSH PHIN
            fieldDict.Add("MSH_PHIN Encoding Characters", new HL7FieldType("msh_phin", 1, 1, 'r'));
            // MSH_PHIN repeats MSH for positions 1 to 20 under the tag msh_phin, with three
            // differences: Sending Facility is flagged 'r', Receiving Application is plain with
            // count 1, and there are no entries for positions 21 and 22.
            fieldDict.Add("MSH_PHIN Sending Application", new HL7FieldType("msh_phin", 2, 3, 'o', identifierField));
            fieldDict.Add("MSH_PHIN Sending Facility", new HL7FieldType("msh_phin", 3, 3, 'r', identifierField));
            fieldDict.Add("MSH_PHIN Receiving Application", new HL7FieldType("msh_phin", 4, 1, 'o'));
            fieldDict.Add("MSH_PHIN Receiving Facility", new HL7FieldType("msh_phin", 5, 3, 'o', identifierField));
            fieldDict.Add("MSH_PHIN Date-Time of Message", new HL7FieldType("msh_phin", 6, 1, 'r'));
            fieldDict.Add("MSH_PHIN Security", new HL7FieldType("msh_phin", 7, 1, 'o'));
            fieldDict.Add("MSH_PHIN Message Type", new HL7FieldType("msh_phin", 8, 3, 'r', messageTypeFieldDict));
            fieldDict.Add("MSH_PHIN Message Control ID", new HL7FieldType("msh_phin", 9, 1, 'r'));
            fieldDict.Add("MSH_PHIN Processing ID", new HL7FieldType("msh_phin", 10, 1, 'r'));
            fieldDict.Add("MSH_PHIN Version ID", new HL7FieldType("msh_phin", 11, 1, 'r'));
            fieldDict.Add("MSH_PHIN Sequence Number", new HL7FieldType("msh_phin", 12, 1, 'o'));
            fieldDict.Add("MSH_PHIN Continuation Pointer", new HL7FieldType("msh_phin", 13, 1, 'o'));
            fieldDict.Add("MSH_PHIN Accept Acknowledgement Type", new HL7FieldType("msh_phin", 14, 1, 'o'));
            fieldDict.Add("MSH_PHIN Application Acknowledgement Type", new HL7FieldType("msh_phin", 15, 1, 'o'));
            fieldDict.Add("MSH_PHIN Country Code", new HL7FieldType("msh_phin", 16, 1, 'o'));
            fieldDict.Add("MSH_PHIN Character Set", new HL7FieldType("msh_phin", 17, 1, 'o'));
            fieldDict.Add("MSH_PHIN Principal Language of Message", new HL7FieldType("msh_phin", 18, 1, 'o'));
            fieldDict.Add("MSH_PHIN Alternate Character Set Handling Scheme", new HL7FieldType("msh_phin", 19, 1, 'o'));
            fieldDict.Add("MSH_PHIN Message Profile Identifier", new HL7FieldType("msh_phin", 20, 4, 'o', entityIdentifierFieldDict));

            //EVN
            fieldDict.Add("EVN Event Type Code", new HL7FieldType("evn", 1, 1, 'o'));
            // Event Facility at 7 is the only EVN entry that nests a table. EVN_PHIN below has the
            // same entries, except that its Event Facility is flagged 'r' instead of 'o'.
            fieldDict.Add("EVN Date-Time of Event", new HL7FieldType("evn", 2, 1, 'r'));
            fieldDict.Add("EVN Date-Time Planned Event", new HL7FieldType("evn", 3, 1, 'o'));
            fieldDict.Add("EVN Event Reason Code", new HL7FieldType("evn", 4, 1, 'o'));
            fieldDict.Add("EVN Operator ID", new HL7FieldType("evn", 5, 1, 'o'));
            fieldDict.Add("EVN Event Occurred", new HL7FieldType("evn", 6, 1, 'o'));
            fieldDict.Add("EVN Event Facility", new HL7FieldType("evn", 7, 3, 'o', identifierField));

            //EVN PHIN
            fieldDict.Add("EVN_PHIN Event Type Code", new HL7FieldType("evn_phin", 1, 1, 'o'));
            fieldDict.Add("EVN_PHIN Date-Time of Event", new HL7FieldType("evn_phin", 2, 1, 'r'));
            fieldDict.Add("EVN_PHIN Date-Time Planned Event", new HL7FieldType("evn_phin", 3, 1, 'o'));
            fieldDict.Add("EVN_PHIN Event Reason Code", new HL7FieldType("evn_phin", 4, 1, 'o'));
            fieldDict.Add("EVN_PHIN Operator ID", new HL7FieldType("evn_phin", 5, 1, 'o'));
            fieldDict.Add("EVN_PHIN Event Occurred", new HL7FieldType("evn_phin", 6, 1, 'o'));
            fieldDict.Add("EVN_PHIN Event Facility", new HL7FieldType("evn_phin", 7, 3, 'r', identifierField));

            //PID
            fieldDict.Add("PID Seg ID", new HL7FieldType("pid", 1, 1, 'r'));
            // PID entries run from position 1 to 39 without gaps. PID_PHIN below reuses those
            // positions with the same counts, flags and tables except for three entries.
            fieldDict.Add("PID External Patient ID", new HL7FieldType("pid", 2, 6, 'o'));
            // Internal Patient ID passes count 10 with internalPatientIdFieldDict. Patient Name
            // and Mother's Maiden Name below nest nameExtFieldDict with count 14.
            fieldDict.Add("PID Internal Patient ID", new HL7FieldType("pid", 3, 10, 'r', internalPatientIdFieldDict));
            fieldDict.Add("PID Alternate Patient ID", new HL7FieldType("pid", 4, 6, 'o'));
            fieldDict.Add("PID Patient Name", new HL7FieldType("pid", 5, 14, 'r', nameExtFieldDict));
            fieldDict.Add("PID Mother's Maiden Name", new HL7FieldType("pid", 6, 14, 'o', nameExtFieldDict));
            fieldDict.Add("PID Date of Birth", new HL7FieldType("pid", 7, 1, 'r'));
            fieldDict.Add("PID Sex", new HL7FieldType("pid", 8, 1, 'o'));
            fieldDict.Add("PID Patient Alias", new HL7FieldType("pid", 9, 6, 'o'));
            fieldDict.Add("PID Race", new HL7FieldType("pid", 10, 6, 'o', codedEntryFieldDict));
            // Patient Address nests patientAddressField, not addressExtFieldDict. Both have
            // fourteen entries, but patientAddressField uses short key names for its first seven
            // components.
            fieldDict.Add("PID Patient Address", new HL7FieldType("pid", 11, 14, 'o', patientAddressField));
            fieldDict.Add("PID County Code", new HL7FieldType("pid", 12, 1, 'o'));
            fieldDict.Add("PID Home Phone Number", new HL7FieldType("pid", 13, 12, 'o', extendedTelecommunicationNumber));
            fieldDict.Add("PID Business Phone Number", new HL7FieldType("pid", 14, 12, 'o', extendedTelecommunicationNumber));
            fieldDict.Add("PID Language", new HL7FieldType("pid", 15, 1, 'o'));
            fieldDict.Add("PID Marital Status", new HL7FieldType("pid", 16, 1, 'o'));
            fieldDict.Add("PID Religion", new HL7FieldType("pid", 17, 1, 'o'));
            fieldDict.Add("PID Patient Account Number", new HL7FieldType("pid", 18, 6, 'o'));
            fieldDict.Add("PID SSN", new HL7FieldType("pid", 19, 1, 'o'));
            fieldDict.Add("PID Driver's License Number", new HL7FieldType("pid", 20, 1, 'o'));
            fieldDict.Add("PID Mother's Identifier", new HL7FieldType("pid", 21, 1, 'o'));
            fieldDict.Add("PID Ethnic Group", new HL7FieldType("pid", 22, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("PID Birth Place", new HL7FieldType("pid", 23, 1, 'o'));
            fieldDict.Add("PID Multiple Birth Indicator", new HL7FieldType("pid", 24, 1, 'o'));
            fieldDict.Add("PID Birth Order", new HL7FieldType("pid", 25, 1, 'o', numericFieldDict));
            fieldDict.Add("PID Citizenship", new HL7FieldType("pid", 26, 1, 'o'));
            fieldDict.Add("PID Veterans Military Status", new HL7FieldType("pid", 27, 1, 'o'));
            fieldDict.Add("PID Nationality", new HL7FieldType("pid", 28, 1, 'o'));
            fieldDict.Add("PID Patient Death Date and Time", new HL7FieldType("pid", 29, 1, 'o'));
            fieldDict.Add("PID Patient Death Indicator", new HL7FieldType("pid", 30, 1, 'o'));
            fieldDict.Add("PID Identity Unknown Indicator", new HL7FieldType("pid", 31, 1, 'o'));
            fieldDict.Add("PID Identity Reliability Code", new HL7FieldType("pid", 32, 1, 'o'));
            fieldDict.Add("PID Last Update Date-Time", new HL7FieldType("pid", 33, 1, 'o'));
            fieldDict.Add("PID Last Update Facility", new HL7FieldType("pid", 34, 1, 'o'));
            fieldDict.Add("PID Species Code", new HL7FieldType("pid", 35, 1, 'o'));
            fieldDict.Add("PID Breed Code", new HL7FieldType("pid", 36, 1, 'o'));
            fieldDict.Add("PID Strain", new HL7FieldType("pid", 37, 1, 'o'));
            fieldDict.Add("PID Production Class Code", new HL7FieldType("pid", 38, 1, 'o'));
            fieldDict.Add("PID Tribal Citizenship", new HL7FieldType("pid", 39, 1, 'o'));


            //PID PHIN
            fieldDict.Add("PID_PHIN Seg ID", new HL7FieldType("pid_phin", 1, 1, 'o'));
            // PID_PHIN differs from PID in three entries: Seg ID is flagged 'o' rather than 'r',
            // Date of Birth is 'o' rather than 'r', and Multiple Birth Indicator nests
            // numericFieldDict.
            fieldDict.Add("PID_PHIN External Patient ID", new HL7FieldType("pid_phin", 2, 6, 'o'));
            // Points at the same internalPatientIdFieldDict as PID Internal Patient ID, so a
            // change to that table affects both segments.
            fieldDict.Add("PID_PHIN Internal Patient ID", new HL7FieldType("pid_phin", 3, 10, 'r', internalPatientIdFieldDict));
            fieldDict.Add("PID_PHIN Alternate Patient ID", new HL7FieldType("pid_phin", 4, 6, 'o'));
            fieldDict.Add("PID_PHIN Patient Name", new HL7FieldType("pid_phin", 5, 14, 'r', nameExtFieldDict));
            fieldDict.Add("PID_PHIN Mother's Maiden Name", new HL7FieldType("pid_phin", 6, 14, 'o', nameExtFieldDict));
            fieldDict.Add("PID_PHIN Date of Birth", new HL7FieldType("pid_phin", 7, 1, 'o'));
            fieldDict.Add("PID_PHIN Sex", new HL7FieldType("pid_phin", 8, 1, 'o'));
            fieldDict.Add("PID_PHIN Patient Alias", new HL7FieldType("pid_phin", 9, 6, 'o'));
            fieldDict.Add("PID_PHIN Race", new HL7FieldType("pid_phin", 10, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("PID_PHIN Patient Address", new HL7FieldType("pid_phin", 11, 14, 'o', patientAddressField));
            fieldDict.Add("PID_PHIN County Code", new HL7FieldType("pid_phin", 12, 1, 'o'));
            fieldDict.Add("PID_PHIN Home Phone Number", new HL7FieldType("pid_phin", 13, 12, 'o', extendedTelecommunicationNumber));
            fieldDict.Add("PID_PHIN Business Phone Number", new HL7FieldType("pid_phin", 14, 12, 'o', extendedTelecommunicationNumber));
            fieldDict.Add("PID_PHIN Language", new HL7FieldType("pid_phin", 15, 1, 'o'));
            fieldDict.Add("PID_PHIN Marital Status", new HL7FieldType("pid_phin", 16, 1, 'o'));
            fieldDict.Add("PID_PHIN Religion", new HL7FieldType("pid_phin", 17, 1, 'o'));
            fieldDict.Add("PID_PHIN Patient Account Number", new HL7FieldType("pid_phin", 18, 6, 'o'));
            fieldDict.Add("PID_PHIN SSN", new HL7FieldType("pid_phin", 19, 1, 'o'));
            fieldDict.Add("PID_PHIN Driver's License Number", new HL7FieldType("pid_phin", 20, 1, 'o'));
            fieldDict.Add("PID_PHIN Mother's Identifier", new HL7FieldType("pid_phin", 21, 1, 'o'));
            fieldDict.Add("PID_PHIN Ethnic Group", new HL7FieldType("pid_phin", 22, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("PID_PHIN Birth Place", new HL7FieldType("pid_phin", 23, 1, 'o'));
            fieldDict.Add("PID_PHIN Multiple Birth Indicator", new HL7FieldType("pid_phin", 24, 1, 'o', numericFieldDict));
            fieldDict.Add("PID_PHIN Birth Order", new HL7FieldType("pid_phin", 25, 1, 'o', numericFieldDict));
            fieldDict.Add("PID_PHIN Citizenship", new HL7FieldType("pid_phin", 26, 1, 'o'));
            fieldDict.Add("PID_PHIN Veterans Military Status", new HL7FieldType("pid_phin", 27, 1, 'o'));
            fieldDict.Add("PID_PHIN Nationality", new HL7FieldType("pid_phin", 28, 1, 'o'));
            fieldDict.Add("PID_PHIN Patient Death Date and Time", new HL7FieldType("pid_phin", 29, 1, 'o'));
            fieldDict.Add("PID_PHIN Patient Death Indicator", new HL7FieldType("pid_phin", 30, 1, 'o'));
            fieldDict.Add("PID_PHIN Identity Unknown Indicator", new HL7FieldType("pid_phin", 31, 1, 'o'));
            fieldDict.Add("PID_PHIN Identity Reliability Code", new HL7FieldType("pid_phin", 32, 1, 'o'));
            fieldDict.Add("PID_PHIN Last Update Date-Time", new HL7FieldType("pid_phin", 33, 1, 'o'));
            fieldDict.Add("PID_PHIN Last Update Facility", new HL7FieldType("pid_phin", 34, 1, 'o'));
            fieldDict.Add("PID_PHIN Species Code", new HL7FieldType("pid_phin", 35, 1, 'o'));
            fieldDict.Add("PID_PHIN Breed Code", new HL7FieldType("pid_phin", 36, 1, 'o'));
            fieldDict.Add("PID_PHIN Strain", new HL7FieldType("pid_phin", 37, 1, 'o'));
            fieldDict.Add("PID_PHIN Production Class Code", new HL7FieldType("pid_phin", 38, 1, 'o'));
            fieldDict.Add("PID_PHIN Tribal Citizenship", new HL7FieldType("pid_phin", 39, 1, 'o'));

            //PD1
            fieldDict.Add("PD1 Living Dependency", new HL7FieldType("pd1", 1, 1, 'o'));
            fieldDict.Add("PD1 Living Arrangement", new HL7FieldType("pd1", 2, 1, 'o'));
            fieldDict.Add("PD1 Primary Care Facility", new HL7FieldType("pd1", 3, 1, 'o'));
            // Primary Care Provider nests physicianFieldDict with count 13, and Publicity Code at
            // 11 nests codedEntryFieldDict with count 6; all other PD1 entries are plain.
            fieldDict.Add("PD1 Primary Care Provider", new HL7FieldType("pd1", 4, 13, 'o', physicianFieldDict));
            fieldDict.Add("PD1 Student Indicator", new HL7FieldType("pd1", 5, 1, 'o'));
            fieldDict.Add("PD1 Handicap", new HL7FieldType("pd1", 6, 1, 'o'));
            fieldDict.Add("PD1 Living Will", new HL7FieldType("pd1", 7, 1, 'o'));
            fieldDict.Add("PD1 Organ Donor", new HL7FieldType("pd1", 8, 1, 'o'));
            fieldDict.Add("PD1 Separate Bill", new HL7FieldType("pd1", 9, 1, 'o'));
            fieldDict.Add("PD1 Duplicate Patient", new HL7FieldType("pd1", 10, 1, 'o'));
            fieldDict.Add("PD1 Publicity Code", new HL7FieldType("pd1", 11, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("PD1 Protection Indicator", new HL7FieldType("pd1", 12, 1, 'o'));
            // Protection Indicator Effective Date is the one entry in this method flagged 'c'.
            // Every other flag here is 'r', 'o' or 'n', apart from the GT1 entry built without a
            // flag.
            fieldDict.Add("PD1 Protection Indicator Effective Date", new HL7FieldType("pd1", 13, 1, 'c'));
            fieldDict.Add("PD1 Place of Worship", new HL7FieldType("pd1", 14, 1, 'o'));
            fieldDict.Add("PD1 Advance Directive Code", new HL7FieldType("pd1", 15, 1, 'o'));
            fieldDict.Add("PD1 Immunization Registry Status", new HL7FieldType("pd1", 16, 1, 'o'));
            fieldDict.Add("PD1 Immunization Registry Status Effective Date", new HL7FieldType("pd1", 17, 1, 'o'));
            fieldDict.Add("PD1 Publicity Code Effective Date", new HL7FieldType("pd1", 18, 1, 'o'));
            fieldDict.Add("PD1 Military Branch", new HL7FieldType("pd1", 19, 1, 'o'));
            fieldDict.Add("PD1 Military Rank", new HL7FieldType("pd1", 20, 1, 'o'));
            fieldDict.Add("PD1 Military Status", new HL7FieldType("pd1", 21, 1, 'o'));

            //MRG
            fieldDict.Add("MRG Prior Patient Identifier List", new HL7FieldType("mrg", 1, 1, 'r', extendedCompositeIdWithCheckDigitField));
            // All six MRG identifier fields nest extendedCompositeIdWithCheckDigitField with count
            // 1. Prior Patient Identifier List, at position 1, is the only one flagged 'r'.
            fieldDict.Add("MRG Prior Alternate Patient ID", new HL7FieldType("mrg", 2, 1, 'o', extendedCompositeIdWithCheckDigitField));
            fieldDict.Add("MRG Prior Patient Account Number", new HL7FieldType("mrg", 3, 1, 'o', extendedCompositeIdWithCheckDigitField));
            fieldDict.Add("MRG Prior Patient ID", new HL7FieldType("mrg", 4, 1, 'o', extendedCompositeIdWithCheckDigitField));
            fieldDict.Add("MRG Prior Visit Number", new HL7FieldType("mrg", 5, 1, 'o', extendedCompositeIdWithCheckDigitField));
            fieldDict.Add("MRG Prior Alternate Visit ID", new HL7FieldType("mrg", 6, 1, 'o', extendedCompositeIdWithCheckDigitField));
            // Prior Patient Name nests extendedPersonNameField with count 1, not with its
            // seven-entry size as the IN1 name fields do.
            fieldDict.Add("MRG Prior Patient Name", new HL7FieldType("mrg", 7, 1, 'o', extendedPersonNameField));

            //PV1
            fieldDict.Add("PV1 Set ID", new HL7FieldType("pv1", 1, 1, 'r'));
            // PV1 entries cover positions 1 to 52. Set ID, Visit Number and Admit Date-Time are
            // the only ones flagged 'r'.
            fieldDict.Add("PV1 Patient Class", new HL7FieldType("pv1", 2, 1, 'o'));
            fieldDict.Add("PV1 Patient Location", new HL7FieldType("pv1", 3, 8, 'o'));
            fieldDict.Add("PV1 Admission Type", new HL7FieldType("pv1", 4, 1, 'o'));
            fieldDict.Add("PV1 Pre-admit Number", new HL7FieldType("pv1", 5, 1, 'o'));
            fieldDict.Add("PV1 Prior Patient Location", new HL7FieldType("pv1", 6, 1, 'o'));
            fieldDict.Add("PV1 Attending Doctor", new HL7FieldType("pv1", 7, 13, 'o'));
            fieldDict.Add("PV1 Referring Doctor", new HL7FieldType("pv1", 8, 13, 'o'));
            fieldDict.Add("PV1 Consulting Doctor", new HL7FieldType("pv1", 9, 13, 'o'));
            fieldDict.Add("PV1 Hospital Service", new HL7FieldType("pv1", 10, 1, 'o'));
            fieldDict.Add("PV1 Temporary Location", new HL7FieldType("pv1", 11, 1, 'o'));
            fieldDict.Add("PV1 Pre-admit Test Indicator", new HL7FieldType("pv1", 12, 1, 'o'));
            fieldDict.Add("PV1 Re-admission Indicator", new HL7FieldType("pv1", 13, 1, 'o'));
            fieldDict.Add("PV1 Admission Source", new HL7FieldType("pv1", 14, 1, 'o'));
            fieldDict.Add("PV1 Ambulatory Status", new HL7FieldType("pv1", 15, 1, 'o'));
            fieldDict.Add("PV1 VIP Indicator", new HL7FieldType("pv1", 16, 1, 'o'));
            fieldDict.Add("PV1 Admitting Doctor", new HL7FieldType("pv1", 17, 13, 'o'));
            fieldDict.Add("PV1 Patient Type", new HL7FieldType("pv1", 18, 1, 'o'));
            // Visit Number is the only PV1 entry that nests a table: visitFieldDict, with count
            // 10.
            fieldDict.Add("PV1 Visit Number", new HL7FieldType("pv1", 19, 10, 'r', visitFieldDict));
            fieldDict.Add("PV1 Financial Class", new HL7FieldType("pv1", 20, 1, 'o'));
            fieldDict.Add("PV1 Charge Price Indicator", new HL7FieldType("pv1", 21, 1, 'o'));
            fieldDict.Add("PV1 Courtesy Code", new HL7FieldType("pv1", 22, 1, 'o'));
            fieldDict.Add("PV1 Credit Rating", new HL7FieldType("pv1", 23, 1, 'o'));
            fieldDict.Add("PV1 Contract Code", new HL7FieldType("pv1", 24, 1, 'o'));
            fieldDict.Add("PV1 Contract Effective Date", new HL7FieldType("pv1", 25, 1, 'o'));
            fieldDict.Add("PV1 Contract Amount", new HL7FieldType("pv1", 26, 1, 'o'));
            fieldDict.Add("PV1 Contract Period", new HL7FieldType("pv1", 27, 1, 'o'));
            fieldDict.Add("PV1 Interest Code", new HL7FieldType("pv1", 28, 1, 'o'));
            fieldDict.Add("PV1 Transfer to Bad Debt Code", new HL7FieldType("pv1", 29, 1, 'o'));
            fieldDict.Add("PV1 Transfer to Bad Debt Date", new HL7FieldType("pv1", 30, 1, 'o'));
            fieldDict.Add("PV1 Bad Debt Agency Code", new HL7FieldType("pv1", 31, 1, 'o'));
            fieldDict.Add("PV1 Bad Debt Transfer Amount", new HL7FieldType("pv1", 32, 1, 'o'));
            fieldDict.Add("PV1 Bad Debt Recover Amount", new HL7FieldType("pv1", 33, 1, 'o'));
            fieldDict.Add("PV1 Delete Account Indicator", new HL7FieldType("pv1", 34, 1, 'o'));
            fieldDict.Add("PV1 Delete Account Date", new HL7FieldType("pv1", 35, 1, 'o'));
            fieldDict.Add("PV1 Discharge Disposition", new HL7FieldType("pv1", 36, 1, 'o'));
            fieldDict.Add("PV1 Discharge to Location", new HL7FieldType("pv1", 37, 2, 'o'));
            fieldDict.Add("PV1 Diet Type", new HL7FieldType("pv1", 38, 1, 'o'));
            fieldDict.Add("PV1 Servicing Facility", new HL7FieldType("pv1", 39, 1, 'o'));
            fieldDict.Add("PV1 Bed Status", new HL7FieldType("pv1", 40, 1, 'o'));
            fieldDict.Add("PV1 Account Status", new HL7FieldType("pv1", 41, 1, 'o'));
            fieldDict.Add("PV1 Pending Location", new HL7FieldType("pv1", 42, 1, 'o'));
            fieldDict.Add("PV1 Prior Temporary Location", new HL7FieldType("pv1", 43, 1, 'o'));
            fieldDict.Add("PV1 Admit Date-Time", new HL7FieldType("pv1", 44, 1, 'r'));
            fieldDict.Add("PV1 Discharge Date-Time", new HL7FieldType("pv1", 45, 1, 'o'));
            fieldDict.Add("PV1 Current Patient Balance", new HL7FieldType("pv1", 46, 1, 'o'));
            fieldDict.Add("PV1 Total Charges", new HL7FieldType("pv1", 47, 1, 'o'));
            fieldDict.Add("PV1 Total Adjustment", new HL7FieldType("pv1", 48, 1, 'o'));
            fieldDict.Add("PV1 Total Payments", new HL7FieldType("pv1", 49, 1, 'o'));
            fieldDict.Add("PV1 Alternate Visit ID", new HL7FieldType("pv1", 50, 1, 'o'));
            fieldDict.Add("PV1 Visit Indicator", new HL7FieldType("pv1", 51, 1, 'o'));
            fieldDict.Add("PV1 Other Healthcare Provider", new HL7FieldType("pv1", 52, 1, 'o'));

            //PV1 PHIN
            fieldDict.Add("PV1_PHIN Set ID", new HL7FieldType("pv1_phin", 1, 1, 'r'));
            // PV1_PHIN matches PV1 entry for entry in position, count, flag and nested table,
            // differing only in the key label and the pv1_phin tag. An edit to one block is not
            // reflected in the other.
            fieldDict.Add("PV1_PHIN Patient Class", new HL7FieldType("pv1_phin", 2, 1, 'o'));
            fieldDict.Add("PV1_PHIN Patient Location", new HL7FieldType("pv1_phin", 3, 8, 'o'));
            fieldDict.Add("PV1_PHIN Admission Type", new HL7FieldType("pv1_phin", 4, 1, 'o'));
            fieldDict.Add("PV1_PHIN Pre-admit Number", new HL7FieldType("pv1_phin", 5, 1, 'o'));
            fieldDict.Add("PV1_PHIN Prior Patient Location", new HL7FieldType("pv1_phin", 6, 1, 'o'));
            fieldDict.Add("PV1_PHIN Attending Doctor", new HL7FieldType("pv1_phin", 7, 13, 'o'));
            fieldDict.Add("PV1_PHIN Referring Doctor", new HL7FieldType("pv1_phin", 8, 13, 'o'));
            fieldDict.Add("PV1_PHIN Consulting Doctor", new HL7FieldType("pv1_phin", 9, 13, 'o'));
            fieldDict.Add("PV1_PHIN Hospital Service", new HL7FieldType("pv1_phin", 10, 1, 'o'));
            fieldDict.Add("PV1_PHIN Temporary Location", new HL7FieldType("pv1_phin", 11, 1, 'o'));
            fieldDict.Add("PV1_PHIN Pre-admit Test Indicator", new HL7FieldType("pv1_phin", 12, 1, 'o'));
            fieldDict.Add("PV1_PHIN Re-admission Indicator", new HL7FieldType("pv1_phin", 13, 1, 'o'));
            fieldDict.Add("PV1_PHIN Admission Source", new HL7FieldType("pv1_phin", 14, 1, 'o'));
            fieldDict.Add("PV1_PHIN Ambulatory Status", new HL7FieldType("pv1_phin", 15, 1, 'o'));
            fieldDict.Add("PV1_PHIN VIP Indicator", new HL7FieldType("pv1_phin", 16, 1, 'o'));
            fieldDict.Add("PV1_PHIN Admitting Doctor", new HL7FieldType("pv1_phin", 17, 13, 'o'));
            fieldDict.Add("PV1_PHIN Patient Type", new HL7FieldType("pv1_phin", 18, 1, 'o'));
            fieldDict.Add("PV1_PHIN Visit Number", new HL7FieldType("pv1_phin", 19, 10, 'r', visitFieldDict));
            fieldDict.Add("PV1_PHIN Financial Class", new HL7FieldType("pv1_phin", 20, 1, 'o'));
            fieldDict.Add("PV1_PHIN Charge Price Indicator", new HL7FieldType("pv1_phin", 21, 1, 'o'));
            fieldDict.Add("PV1_PHIN Courtesy Code", new HL7FieldType("pv1_phin", 22, 1, 'o'));
            fieldDict.Add("PV1_PHIN Credit Rating", new HL7FieldType("pv1_phin", 23, 1, 'o'));
            fieldDict.Add("PV1_PHIN Contract Code", new HL7FieldType("pv1_phin", 24, 1, 'o'));
            fieldDict.Add("PV1_PHIN Contract Effective Date", new HL7FieldType("pv1_phin", 25, 1, 'o'));
            fieldDict.Add("PV1_PHIN Contract Amount", new HL7FieldType("pv1_phin", 26, 1, 'o'));
            fieldDict.Add("PV1_PHIN Contract Period", new HL7FieldType("pv1_phin", 27, 1, 'o'));
            fieldDict.Add("PV1_PHIN Interest Code", new HL7FieldType("pv1_phin", 28, 1, 'o'));
            fieldDict.Add("PV1_PHIN Transfer to Bad Debt Code", new HL7FieldType("pv1_phin", 29, 1, 'o'));
            fieldDict.Add("PV1_PHIN Transfer to Bad Debt Date", new HL7FieldType("pv1_phin", 30, 1, 'o'));
            fieldDict.Add("PV1_PHIN Bad Debt Agency Code", new HL7FieldType("pv1_phin", 31, 1, 'o'));
            fieldDict.Add("PV1_PHIN Bad Debt Transfer Amount", new HL7FieldType("pv1_phin", 32, 1, 'o'));
            fieldDict.Add("PV1_PHIN Bad Debt Recover Amount", new HL7FieldType("pv1_phin", 33, 1, 'o'));
            fieldDict.Add("PV1_PHIN Delete Account Indicator", new HL7FieldType("pv1_phin", 34, 1, 'o'));
            fieldDict.Add("PV1_PHIN Delete Account Date", new HL7FieldType("pv1_phin", 35, 1, 'o'));
            fieldDict.Add("PV1_PHIN Discharge Disposition", new HL7FieldType("pv1_phin", 36, 1, 'o'));
            fieldDict.Add("PV1_PHIN Discharge to Location", new HL7FieldType("pv1_phin", 37, 2, 'o'));
            fieldDict.Add("PV1_PHIN Diet Type", new HL7FieldType("pv1_phin", 38, 1, 'o'));
            fieldDict.Add("PV1_PHIN Servicing Facility", new HL7FieldType("pv1_phin", 39, 1, 'o'));
            fieldDict.Add("PV1_PHIN Bed Status", new HL7FieldType("pv1_phin", 40, 1, 'o'));
            fieldDict.Add("PV1_PHIN Account Status", new HL7FieldType("pv1_phin", 41, 1, 'o'));
            fieldDict.Add("PV1_PHIN Pending Location", new HL7FieldType("pv1_phin", 42, 1, 'o'));
            fieldDict.Add("PV1_PHIN Prior Temporary Location", new HL7FieldType("pv1_phin", 43, 1, 'o'));
            fieldDict.Add("PV1_PHIN Admit Date-Time", new HL7FieldType("pv1_phin", 44, 1, 'r'));
            fieldDict.Add("PV1_PHIN Discharge Date-Time", new HL7FieldType("pv1_phin", 45, 1, 'o'));
            fieldDict.Add("PV1_PHIN Current Patient Balance", new HL7FieldType("pv1_phin", 46, 1, 'o'));
            fieldDict.Add("PV1_PHIN Total Charges", new HL7FieldType("pv1_phin", 47, 1, 'o'));
            fieldDict.Add("PV1_PHIN Total Adjustment", new HL7FieldType("pv1_phin", 48, 1, 'o'));
            fieldDict.Add("PV1_PHIN Total Payments", new HL7FieldType("pv1_phin", 49, 1, 'o'));
            fieldDict.Add("PV1_PHIN Alternate Visit ID", new HL7FieldType("pv1_phin", 50, 1, 'o'));
            fieldDict.Add("PV1_PHIN Visit Indicator", new HL7FieldType("pv1_phin", 51, 1, 'o'));
            fieldDict.Add("PV1_PHIN Other Healthcare Provider", new HL7FieldType("pv1_phin", 52, 1, 'o'));

            //PV2 PHIN
            fieldDict.Add("PV2_PHIN Prior Pending Locations", new HL7FieldType("pv2_phin", 1, 1, 'o'));
            // PV2 appears here only in PHIN form, covering positions 1 to 49, all flagged 'o'.
            fieldDict.Add("PV2_PHIN Accommodation Code", new HL7FieldType("pv2_phin", 2, 1, 'o'));
            // Admit Reason is the one PV2_PHIN entry that nests a table: codedEntryFieldDict, with
            // count 6.
            fieldDict.Add("PV2_PHIN Admit Reason", new HL7FieldType("pv2_phin", 3, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("PV2_PHIN Transfer Reason", new HL7FieldType("pv2_phin", 4, 2, 'o'));
            fieldDict.Add("PV2_PHIN Patient Valuables", new HL7FieldType("pv2_phin", 5, 1, 'o'));
            fieldDict.Add("PV2_PHIN Patient Valuables Location", new HL7FieldType("pv2_phin", 6, 1, 'o'));
            fieldDict.Add("PV2_PHIN Visit User Code", new HL7FieldType("pv2_phin", 7, 1, 'o'));
            fieldDict.Add("PV2_PHIN Expected Admit Date", new HL7FieldType("pv2_phin", 8, 1, 'o'));
            fieldDict.Add("PV2_PHIN Expected Discharge Date", new HL7FieldType("pv2_phin", 9, 1, 'o'));
            fieldDict.Add("PV2_PHIN Estimated Length of Inpatient Stay", new HL7FieldType("pv2_phin", 10, 1, 'o'));
            fieldDict.Add("PV2_PHIN Actual Length of Inpatient Stay", new HL7FieldType("pv2_phin", 11, 1, 'o'));
            fieldDict.Add("PV2_PHIN Visit Description", new HL7FieldType("pv2_phin", 12, 1, 'o'));
            fieldDict.Add("PV2_PHIN Referral Source Code", new HL7FieldType("pv2_phin", 13, 1, 'o'));
            fieldDict.Add("PV2_PHIN Previous Service Date", new HL7FieldType("pv2_phin", 14, 1, 'o'));
            fieldDict.Add("PV2_PHIN Employment Illness Related Indicator", new HL7FieldType("pv2_phin", 15, 1, 'o'));
            fieldDict.Add("PV2_PHIN Purge Status Code", new HL7FieldType("pv2_phin", 16, 1, 'o'));
            fieldDict.Add("PV2_PHIN Purge Status Date", new HL7FieldType("pv2_phin", 17, 1, 'o'));
            fieldDict.Add("PV2_PHIN Special Program Code", new HL7FieldType("pv2_phin", 18, 1, 'o'));
            fieldDict.Add("PV2_PHIN Retention Indicator", new HL7FieldType("pv2_phin", 19, 1, 'o'));
            fieldDict.Add("PV2_PHIN Expected Number of Insurance Plans", new HL7FieldType("pv2_phin", 20, 1, 'o'));
            fieldDict.Add("PV2_PHIN Visit public staticity Code", new HL7FieldType("pv2_phin", 21, 1, 'o'));
            fieldDict.Add("PV2_PHIN Visit Protection Indicator", new HL7FieldType("pv2_phin", 22, 1, 'o'));
            fieldDict.Add("PV2_PHIN Clinic Organization Name", new HL7FieldType("pv2_phin", 23, 1, 'o'));
            fieldDict.Add("PV2_PHIN Patient Status Code", new HL7FieldType("pv2_phin", 24, 1, 'o'));
            fieldDict.Add("PV2_PHIN Visit Priority Code", new HL7FieldType("pv2_phin", 25, 1, 'o'));
            fieldDict.Add("PV2_PHIN Previous Treatment Date", new HL7FieldType("pv2_phin", 26, 1, 'o'));
            fieldDict.Add("PV2_PHIN Expected Discharge Disposition", new HL7FieldType("pv2_phin", 27, 1, 'o'));
            fieldDict.Add("PV2_PHIN Signature on File Date", new HL7FieldType("pv2_phin", 28, 1, 'o'));
            fieldDict.Add("PV2_PHIN First Similar Illness Date", new HL7FieldType("pv2_phin", 29, 1, 'o'));
            fieldDict.Add("PV2_PHIN Patient Charge Adjustment Code", new HL7FieldType("pv2_phin", 30, 1, 'o'));
            fieldDict.Add("PV2_PHIN Recurring Service Code", new HL7FieldType("pv2_phin", 31, 1, 'o'));
            fieldDict.Add("PV2_PHIN Billing Media Cache", new HL7FieldType("pv2_phin", 32, 1, 'o'));
            fieldDict.Add("PV2_PHIN Expected Surgery Date and Time", new HL7FieldType("pv2_phin", 33, 1, 'o'));
            fieldDict.Add("PV2_PHIN Military Partnership Code", new HL7FieldType("pv2_phin", 34, 1, 'o'));
            fieldDict.Add("PV2_PHIN Military Non-Availability Code", new HL7FieldType("pv2_phin", 35, 1, 'o'));
            fieldDict.Add("PV2_PHIN Newborn Baby Indicator", new HL7FieldType("pv2_phin", 36, 1, 'o'));
            fieldDict.Add("PV2_PHIN Baby  Detained Indicator", new HL7FieldType("pv2_phin", 37, 1, 'o'));
            fieldDict.Add("PV2_PHIN Mode of Arrival Code", new HL7FieldType("pv2_phin", 38, 1, 'o'));
            fieldDict.Add("PV2_PHIN Recreational Drug Use Code", new HL7FieldType("pv2_phin", 39, 1, 'o'));
            fieldDict.Add("PV2_PHIN Admission Level of Care Code", new HL7FieldType("pv2_phin", 40, 1, 'o'));
            fieldDict.Add("PV2_PHIN Precaution Code", new HL7FieldType("pv2_phin", 41, 1, 'o'));
            fieldDict.Add("PV2_PHIN Patient Condition Code", new HL7FieldType("pv2_phin", 42, 1, 'o'));
            fieldDict.Add("PV2_PHIN Living Will Code", new HL7FieldType("pv2_phin", 43, 1, 'o'));
            fieldDict.Add("PV2_PHIN Organ Donor Code", new HL7FieldType("pv2_phin", 44, 1, 'o'));
            fieldDict.Add("PV2_PHIN Advance Directive Code", new HL7FieldType("pv2_phin", 45, 1, 'o'));
            fieldDict.Add("PV2_PHIN Patient Status Effective Date", new HL7FieldType("pv2_phin", 46, 1, 'o'));
            fieldDict.Add("PV2_PHIN Expected LOA Return Date-Time", new HL7FieldType("pv2_phin", 47, 1, 'o'));
            fieldDict.Add("PV2_PHIN Expected Pre-admission Testing Date-Time", new HL7FieldType("pv2_phin", 48, 1, 'o'));
            fieldDict.Add("PV2_PHIN Notify Clergy Code", new HL7FieldType("pv2_phin", 49, 1, 'o'));

            //AL1
            fieldDict.Add("AL1 Set ID - AL1", new HL7FieldType("al1", 1, 1, 'r'));
            // The AL1 set ID key reads Set ID - AL1, unlike the plain Set ID in PV1, OBX, DG1 and
            // most other segments, so a lookup must use this exact text.
            fieldDict.Add("AL1 Allergy Type", new HL7FieldType("al1", 2, 1, 'r'));
            // Allergy Code nests allergyCodeField with count 3. Set ID, Allergy Type and Allergy
            // Code are the AL1 entries flagged 'r'.
            fieldDict.Add("AL1 Allergy Code", new HL7FieldType("al1", 3, 3, 'r', allergyCodeField));
            fieldDict.Add("AL1 Allergy Severity", new HL7FieldType("al1", 4, 1, 'o'));
            fieldDict.Add("AL1 Allergy Reaction", new HL7FieldType("al1", 5, 1, 'o'));
            fieldDict.Add("AL1 Identification Date", new HL7FieldType("al1", 6, 1, 'o'));

            //OBX
            fieldDict.Add("OBX Set ID", new HL7FieldType("obx", 1, 1, 'r'));
            // Value Type is a plain entry. The Observation Value entry that follows passes
            // obxObservationValueDictList instead of one table, together with a count of 0.
            fieldDict.Add("OBX Value Type", new HL7FieldType("obx", 2, 1, 'r'));
            fieldDict.Add("OBX Observation Identifier", new HL7FieldType("obx", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("OBX Observation Sub-ID", new HL7FieldType("obx", 4, 1, 'r'));
            //The observation value's data type varies, so it refers to the list of OBX value type dictionaries.
            fieldDict.Add("OBX Observation Value", new HL7FieldType("obx", 5, 0, 'r', obxObservationValueDictList));

            // Units, Observation Identifier and Observation Method nest codedEntryFieldDict with
            // count 6. The remaining OBX fields from 7 to 19 are plain, and Observation Result
            // Status is the one flagged 'r' among them.
            fieldDict.Add("OBX Units", new HL7FieldType("obx", 6, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("OBX References Range", new HL7FieldType("obx", 7, 1, 'o'));
            fieldDict.Add("OBX Abnormal Flags",new HL7FieldType("obx",8,1,'o'));
            fieldDict.Add("OBX Probability",new HL7FieldType("obx",9,1,'o'));
            fieldDict.Add("OBX Nature of Abnormal Test",new HL7FieldType("obx",10,1,'o'));
            fieldDict.Add("OBX Observation Result Status",new HL7FieldType("obx",11,1,'r'));
            fieldDict.Add("OBX Effective Date of Reference Range",new HL7FieldType("obx",12,1,'o'));
            fieldDict.Add("OBX User Defined Access Checks",new HL7FieldType("obx",13,1,'o'));
            fieldDict.Add("OBX Date-Time of the Observation",new HL7FieldType("obx",14,1,'o'));
            fieldDict.Add("OBX Producer's ID",new HL7FieldType("obx",15,1,'o'));
            fieldDict.Add("OBX Responsible Observer",new HL7FieldType("obx",16,1,'o'));
            fieldDict.Add("OBX Observation Method", new HL7FieldType("obx", 17, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("OBX Equipment Instance Identifier",new HL7FieldType("obx",18,1,'o'));
            fieldDict.Add("OBX Date-Time of the Analysis",new HL7FieldType("obx",19,1,'o'));


            //OBX PHIN
            fieldDict.Add("OBX_PHIN Set ID", new HL7FieldType("obx_phin", 1, 1, 'o'));
            // OBX_PHIN differs from OBX in flags only: Set ID, Observation Sub-ID and Observation
            // Value are 'o' here and 'r' in OBX.
            fieldDict.Add("OBX_PHIN Value Type", new HL7FieldType("obx_phin", 2, 1, 'r'));
            fieldDict.Add("OBX_PHIN Observation Identifier", new HL7FieldType("obx_phin", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("OBX_PHIN Observation Sub-ID", new HL7FieldType("obx_phin", 4, 1, 'o'));

            // Count 0 with the shared obxObservationValueDictList, as in OBX. The list's six
            // tables hold 3, 2, 1, 1, 9 and 14 entries, and no one size is given here.
            fieldDict.Add("OBX_PHIN Observation Value", new HL7FieldType("obx_phin", 5, 0, 'o', obxObservationValueDictList));

            fieldDict.Add("OBX_PHIN Units", new HL7FieldType("obx_phin", 6, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("OBX_PHIN References Range", new HL7FieldType("obx_phin", 7, 1, 'o'));
            fieldDict.Add("OBX_PHIN Abnormal Flags", new HL7FieldType("obx_phin", 8, 1, 'o'));
            fieldDict.Add("OBX_PHIN Probability", new HL7FieldType("obx_phin", 9, 1, 'o'));
            fieldDict.Add("OBX_PHIN Nature of Abnormal Test", new HL7FieldType("obx_phin", 10, 1, 'o'));
            fieldDict.Add("OBX_PHIN Observation Result Status", new HL7FieldType("obx_phin", 11, 1, 'r'));
            fieldDict.Add("OBX_PHIN Effective Date of Reference Range", new HL7FieldType("obx_phin", 12, 1, 'o'));
            fieldDict.Add("OBX_PHIN User Defined Access Checks", new HL7FieldType("obx_phin", 13, 1, 'o'));
            fieldDict.Add("OBX_PHIN Date-Time of the Observation", new HL7FieldType("obx_phin", 14, 1, 'o'));
            fieldDict.Add("OBX_PHIN Producer's ID", new HL7FieldType("obx_phin", 15, 1, 'o'));
            fieldDict.Add("OBX_PHIN Responsible Observer", new HL7FieldType("obx_phin", 16, 1, 'o'));
            fieldDict.Add("OBX_PHIN Observation Method", new HL7FieldType("obx_phin", 17, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("OBX_PHIN Equipment Instance Identifier", new HL7FieldType("obx_phin", 18, 1, 'o'));
            fieldDict.Add("OBX_PHIN Date-Time of the Analysis", new HL7FieldType("obx_phin", 19, 1, 'o'));


            //DG1
            fieldDict.Add("DG1 Set ID", new HL7FieldType("dg1", 1, 1, 'r'));
            // DG1 and DG1_PHIN below have identical positions, counts, flags and nested tables.
            // Only Diagnosis Code nests a table, codedEntryFieldDict with count 6, and Set ID,
            // Diagnosis Code and Diagnosis Type are flagged 'r'.
            fieldDict.Add("DG1 Diagnosis Coding Method", new HL7FieldType("dg1", 2, 1, 'o'));
            fieldDict.Add("DG1 Diagnosis Code", new HL7FieldType("dg1", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("DG1 Diagnosis Description", new HL7FieldType("dg1", 4, 1, 'o'));
            fieldDict.Add("DG1 Diagnosis Date and Time", new HL7FieldType("dg1", 5, 1, 'o'));
            fieldDict.Add("DG1 Diagnosis Type", new HL7FieldType("dg1", 6, 1, 'r'));
            fieldDict.Add("DG1 Major Diagnostic Category (MDB)", new HL7FieldType("dg1", 7, 1, 'o'));
            fieldDict.Add("DG1 Diagnostic Related Group", new HL7FieldType("dg1", 8, 1, 'o'));
            fieldDict.Add("DG1 DRG Approval Indicator", new HL7FieldType("dg1", 9, 1, 'o'));
            fieldDict.Add("DG1 DRG Group Review Code", new HL7FieldType("dg1", 10, 1, 'o'));
            fieldDict.Add("DG1 Outlier Type", new HL7FieldType("dg1", 11, 1, 'o'));
            fieldDict.Add("DG1 Outlier Days", new HL7FieldType("dg1", 12, 1, 'o'));
            fieldDict.Add("DG1 Outlier Cost", new HL7FieldType("dg1", 13, 1, 'o'));
            fieldDict.Add("DG1 Grouper Version and Type", new HL7FieldType("dg1", 14, 1, 'o'));
            fieldDict.Add("DG1 Diagnosis Priority", new HL7FieldType("dg1", 15, 1, 'o'));
            fieldDict.Add("DG1 Diagnosing Clinician", new HL7FieldType("dg1", 16, 1, 'o'));
            fieldDict.Add("DG1 Diagnosis Classification", new HL7FieldType("dg1", 17, 1, 'o'));
            fieldDict.Add("DG1 Confidential Indicator", new HL7FieldType("dg1", 18, 1, 'o'));
            fieldDict.Add("DG1 Attestation Date/Time", new HL7FieldType("dg1", 19, 1, 'o'));
            fieldDict.Add("DG1 Diagnosis Identifier", new HL7FieldType("dg1", 20, 1, 'o'));
            fieldDict.Add("DG1 Diagnosis Action Code", new HL7FieldType("dg1", 21, 1, 'o'));


            //DG1 PHIN
            fieldDict.Add("DG1_PHIN Set ID", new HL7FieldType("dg1_phin", 1, 1, 'r'));
            fieldDict.Add("DG1_PHIN Diagnosis Coding Method", new HL7FieldType("dg1_phin", 2, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Code", new HL7FieldType("dg1_phin", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("DG1_PHIN Diagnosis Description", new HL7FieldType("dg1_phin", 4, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Date and Time", new HL7FieldType("dg1_phin", 5, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Type", new HL7FieldType("dg1_phin", 6, 1, 'r'));
            fieldDict.Add("DG1_PHIN Major Diagnostic Category (MDB)", new HL7FieldType("dg1_phin", 7, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnostic Related Group", new HL7FieldType("dg1_phin", 8, 1, 'o'));
            fieldDict.Add("DG1_PHIN DRG Approval Indicator", new HL7FieldType("dg1_phin", 9, 1, 'o'));
            fieldDict.Add("DG1_PHIN DRG Group Review Code", new HL7FieldType("dg1_phin", 10, 1, 'o'));
            fieldDict.Add("DG1_PHIN Outlier Type", new HL7FieldType("dg1_phin", 11, 1, 'o'));
            fieldDict.Add("DG1_PHIN Outlier Days", new HL7FieldType("dg1_phin", 12, 1, 'o'));
            fieldDict.Add("DG1_PHIN Outlier Cost", new HL7FieldType("dg1_phin", 13, 1, 'o'));
            fieldDict.Add("DG1_PHIN Grouper Version and Type", new HL7FieldType("dg1_phin", 14, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Priority", new HL7FieldType("dg1_phin", 15, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosing Clinician", new HL7FieldType("dg1_phin", 16, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Classification", new HL7FieldType("dg1_phin", 17, 1, 'o'));
            fieldDict.Add("DG1_PHIN Confidential Indicator", new HL7FieldType("dg1_phin", 18, 1, 'o'));
            fieldDict.Add("DG1_PHIN Attestation Date/Time", new HL7FieldType("dg1_phin", 19, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Identifier", new HL7FieldType("dg1_phin", 20, 1, 'o'));
            fieldDict.Add("DG1_PHIN Diagnosis Action Code", new HL7FieldType("dg1_phin", 21, 1, 'o'));


            //PR1 PHIN
            fieldDict.Add("PR1_PHIN Set ID - PR1_PHIN", new HL7FieldType("pr1_phin", 1, 1, 'r'));
            // PR1 appears only in PHIN form, and its set ID key repeats the label after a dash.
            // Set ID, Procedure Code and Procedure Date/Time are flagged 'r', and Procedure Code
            // alone nests a table.
            fieldDict.Add("PR1_PHIN Procedure Coding Method", new HL7FieldType("pr1_phin", 2, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure Code", new HL7FieldType("pr1_phin", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("PR1_PHIN Procedure Description", new HL7FieldType("pr1_phin", 4, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure Date/Time", new HL7FieldType("pr1_phin", 5, 1, 'r'));
            fieldDict.Add("PR1_PHIN Procedure Funtional Type", new HL7FieldType("pr1_phin", 6, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure Minutes", new HL7FieldType("pr1_phin", 7, 1, 'o'));
            fieldDict.Add("PR1_PHIN Anesthesiologist", new HL7FieldType("pr1_phin", 8, 1, 'o'));
            fieldDict.Add("PR1_PHIN Anesthesia Code", new HL7FieldType("pr1_phin", 9, 1, 'o'));
            fieldDict.Add("PR1_PHIN Anesthesia Minutes", new HL7FieldType("pr1_phin", 10, 1, 'o'));
            fieldDict.Add("PR1_PHIN Surgeon", new HL7FieldType("pr1_phin", 11, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure Practitioner", new HL7FieldType("pr1_phin", 12, 1, 'o'));
            fieldDict.Add("PR1_PHIN Consent Code", new HL7FieldType("pr1_phin", 13, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure Priority", new HL7FieldType("pr1_phin", 14, 1, 'o'));
            fieldDict.Add("PR1_PHIN Associated Diagnosis Code", new HL7FieldType("pr1_phin", 15, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure Code Modifier", new HL7FieldType("pr1_phin", 16, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure DRG Type", new HL7FieldType("pr1_phin", 17, 1, 'o'));
            fieldDict.Add("PR1_PHIN Tissue Type Code", new HL7FieldType("pr1_phin", 18, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure Identifier", new HL7FieldType("pr1_phin", 19, 1, 'o'));
            fieldDict.Add("PR1_PHIN Procedure Action Code", new HL7FieldType("pr1_phin", 20, 1, 'o'));


            //GT1
            fieldDict.Add("GT1 Set ID", new HL7FieldType("gt1", 1, 1, 'r'));
            // Set ID, Guarantor Name and Guarantor Relationship are the GT1 entries flagged 'r';
            // the rest are 'o' or 'n', apart from Guarantor Employment Status.
            fieldDict.Add("GT1 Guarantor Number", new HL7FieldType("gt1", 2, 1, 'o'));
            // Guarantor Name nests nameField, the fourteen-entry name table without a nested
            // surname, and passes count 6.
            fieldDict.Add("GT1 Guarantor Name", new HL7FieldType("gt1", 3, 6, 'r', nameField));
            fieldDict.Add("GT1 Guarantor Spouse Name", new HL7FieldType("gt1", 4, 1, 'n'));
            // Guarantor Address and Guarantor Employer Address both nest addressField, the
            // short-key address table, with count 9.
            fieldDict.Add("GT1 Guarantor Address", new HL7FieldType("gt1", 5, 9, 'o', addressField));
            fieldDict.Add("GT1 Guarantor Phone Number - Home", new HL7FieldType("gt1", 6, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Phone Number - Business", new HL7FieldType("gt1", 7, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Date of Birth", new HL7FieldType("gt1", 8, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Sex", new HL7FieldType("gt1", 9, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Type", new HL7FieldType("gt1", 10, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Relationship", new HL7FieldType("gt1", 11, 1, 'r'));
            fieldDict.Add("GT1 Guarantor SSN", new HL7FieldType("gt1", 12, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Date-Begin", new HL7FieldType("gt1", 13, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Date-End", new HL7FieldType("gt1", 14, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Priority", new HL7FieldType("gt1", 15, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Employer Name", new HL7FieldType("gt1", 16, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Employer Address", new HL7FieldType("gt1", 17, 9, 'o', addressField));
            fieldDict.Add("GT1 Guarantor Employer Phone", new HL7FieldType("gt1", 18, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Employee ID Number", new HL7FieldType("gt1", 19, 1, 'o'));
            // The only entry built with three arguments, leaving out the flag character. It
            // compiles only because HL7FieldType offers a matching overload or a default for that
            // parameter, and the flag it then gets is decided there.
            fieldDict.Add("GT1 Guarantor Employment Status", new HL7FieldType("gt1", 20, 1));
            // Guarantor Organization, Job Code and Guarantor Financial Class nest tables whose
            // entries are all 'n', and these fieldDict entries are flagged 'n' too.
            fieldDict.Add("GT1 Guarantor Organization", new HL7FieldType("gt1", 21, 8, 'n', organizationField));
            fieldDict.Add("GT1 Guarantor Billing Hold Flag", new HL7FieldType("gt1", 22, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Credit Rating Code", new HL7FieldType("gt1", 23, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Death Date/Time", new HL7FieldType("gt1", 24, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Death Indicator", new HL7FieldType("gt1", 25, 1, 'n'));
            fieldDict.Add("GT1 Gurantor Charge Adjustment Code", new HL7FieldType("gt1", 26, 1, 'n'));
            fieldDict.Add("GT1 Guarantor House Annual Income", new HL7FieldType("gt1", 27, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Household Size", new HL7FieldType("gt1", 28, 1, 'n'));
            fieldDict.Add("GT1 Guarantor or Employer ID Number", new HL7FieldType("gt1", 29, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Marital Status Code", new HL7FieldType("gt1", 30, 1, 'o'));
            fieldDict.Add("GT1 Guarantor Hire Effective Date", new HL7FieldType("gt1", 31, 1, 'n'));
            fieldDict.Add("GT1 Employment Stop Date", new HL7FieldType("gt1", 32, 1, 'n'));
            fieldDict.Add("GT1 Living Dependency", new HL7FieldType("gt1", 33, 1, 'n'));
            fieldDict.Add("GT1 Ambulatory Status", new HL7FieldType("gt1", 34, 1, 'n'));
            fieldDict.Add("GT1 Citizenship", new HL7FieldType("gt1", 35, 1, 'o'));
            fieldDict.Add("GT1 Primary Language", new HL7FieldType("gt1", 36, 1, 'o'));
            fieldDict.Add("GT1 Living Arrangement", new HL7FieldType("gt1", 37, 1, 'n'));
            fieldDict.Add("GT1 public staticity Indicator", new HL7FieldType("gt1", 38, 1, 'o'));
            fieldDict.Add("GT1 Protection Indicator", new HL7FieldType("gt1", 39, 1, 'o'));
            fieldDict.Add("GT1 Student Indicator", new HL7FieldType("gt1", 40, 1, 'o'));
            fieldDict.Add("GT1 Religion", new HL7FieldType("gt1", 41, 1, 'o'));
            fieldDict.Add("GT1 Mother's Maiden Name", new HL7FieldType("gt1", 42, 1, 'o'));
            fieldDict.Add("GT1 Nationality", new HL7FieldType("gt1", 43, 1, 'o'));
            fieldDict.Add("GT1 Ethnic Group", new HL7FieldType("gt1", 44, 1, 'n'));
            fieldDict.Add("GT1 Contact Person Name", new HL7FieldType("gt1", 45, 1, 'n'));
            fieldDict.Add("GT1 Contact Person Phone", new HL7FieldType("gt1", 46, 1, 'n'));
            fieldDict.Add("GT1 Contact Reason", new HL7FieldType("gt1", 47, 1, 'n'));
            fieldDict.Add("GT1 Contact Relatioshipship", new HL7FieldType("gt1", 48, 1, 'n'));
            fieldDict.Add("GT1 Job Title", new HL7FieldType("gt1", 49, 1, 'n'));
            fieldDict.Add("GT1 Job Code", new HL7FieldType("gt1", 50, 2, 'n', jobCodeField));
            fieldDict.Add("GT1 Guarantor Employer Organization Name", new HL7FieldType("gt1", 51, 1, 'n'));
            fieldDict.Add("GT1 Handicap", new HL7FieldType("gt1", 52, 1, 'n'));
            fieldDict.Add("GT1 Job Status", new HL7FieldType("gt1", 53, 1, 'n'));
            fieldDict.Add("GT1 Guarantor Financial Class", new HL7FieldType("gt1", 54, 2, 'n', financialClassField));
            fieldDict.Add("GT1 Guarantor Race", new HL7FieldType("gt1", 55, 1, 'o'));


            //IN1
            fieldDict.Add("IN1 Set ID", new HL7FieldType("in1", 1, 1, 'r'));
            // IN1 nests more distinct tables than any other segment in fieldDict: coded entries,
            // the check-digit CX table, the XON table, addressExtFieldDict,
            // extendedPersonNameField, extendedTelecommunicationNumber, authorizationInfoField and
            // timeStampFieldDict.
            fieldDict.Add("IN1 Insurance Plan ID", new HL7FieldType("in1", 2, 6, 'r', codedEntryFieldDict));
            // Insurance Company ID nests extendedCompositeIdWithCheckDigitField with count 6. Set
            // ID, Insurance Plan ID and Insurance Company ID are the IN1 entries flagged 'r'.
            fieldDict.Add("IN1 Insurance Company ID", new HL7FieldType("in1", 3, 6, 'r', extendedCompositeIdWithCheckDigitField));
            fieldDict.Add("IN1 Insurance Company Name", new HL7FieldType("in1", 4, 10, 'o', extendedCompositeNameAndIdentificationNumberForOrganizationsFieldDict));
            fieldDict.Add("IN1 Insurance Company Address", new HL7FieldType("in1", 5, 14, 'o', addressExtFieldDict));
            fieldDict.Add("IN1 Insurance Company Contact Person", new HL7FieldType("in1", 6, 7, 'o', extendedPersonNameField));
            fieldDict.Add("IN1 Insurance Company Phone Number", new HL7FieldType("in1", 7, 12, 'o', extendedTelecommunicationNumber));
            fieldDict.Add("IN1 Group Number", new HL7FieldType("in1", 8, 1, 'o'));
            fieldDict.Add("IN1 Group Name", new HL7FieldType("in1", 9, 1, 'o'));
            fieldDict.Add("IN1 Insured's Group Employer ID", new HL7FieldType("in1", 10, 1, 'o'));
            fieldDict.Add("IN1 Insured's Group Employer Name", new HL7FieldType("in1", 11, 1, 'o'));
            fieldDict.Add("IN1 Plan Effective Date/Time", new HL7FieldType("in1", 12, 1, 'o'));
            fieldDict.Add("IN1 Plan Expiration Date", new HL7FieldType("in1", 13, 1, 'o'));
            fieldDict.Add("IN1 Authorization Information", new HL7FieldType("in1", 14, 3, 'o', authorizationInfoField));
            fieldDict.Add("IN1 Plan Type", new HL7FieldType("in1", 15, 1, 'o'));
            fieldDict.Add("IN1 Name of Insured", new HL7FieldType("in1", 16, 7, 'o', extendedPersonNameField));
            fieldDict.Add("IN1 Insured's Relationship to Patient", new HL7FieldType("in1", 17, 6, 'o', codedEntryFieldDict));
            // Insured's Date of Birth nests timeStampFieldDict with count 2, while Plan Effective
            // Date/Time and Plan Expiration Date stay plain.
            fieldDict.Add("IN1 Insured's Date of Birth", new HL7FieldType("in1", 18, 2, 'o', timeStampFieldDict));
            fieldDict.Add("IN1 Insured's Address", new HL7FieldType("in1", 19, 14, 'o', addressExtFieldDict));
            fieldDict.Add("IN1 Assignment of Benefits", new HL7FieldType("in1", 20, 1, 'o'));
            fieldDict.Add("IN1 Coordination of Benefits", new HL7FieldType("in1", 21, 1, 'o'));
            fieldDict.Add("IN1 Coordination of Benefits Policy", new HL7FieldType("in1", 22, 1, 'o'));
            fieldDict.Add("IN1 Notice of Admission Code", new HL7FieldType("in1", 23, 1, 'o'));
            fieldDict.Add("IN1 Notice of Admission Date", new HL7FieldType("in1", 24, 1, 'o'));
            fieldDict.Add("IN1 Report Eligibility Code", new HL7FieldType("in1", 25, 1, 'o'));
            fieldDict.Add("IN1 Report Eligibility Date", new HL7FieldType("in1", 26, 1, 'o'));
            fieldDict.Add("IN1 Release Information Code", new HL7FieldType("in1", 27, 1, 'o'));
            fieldDict.Add("IN1 Pre-admit Certification", new HL7FieldType("in1", 28, 1, 'o'));
            fieldDict.Add("IN1 Verification Date/Time", new HL7FieldType("in1", 29, 1, 'o'));
            fieldDict.Add("IN1 Verification By", new HL7FieldType("in1", 30, 1, 'o'));
            fieldDict.Add("IN1 Type of Agreement Code", new HL7FieldType("in1", 31, 1, 'o'));
            fieldDict.Add("IN1 Billing Status", new HL7FieldType("in1", 32, 1, 'o'));
            fieldDict.Add("IN1 Lifetime Reserve Days", new HL7FieldType("in1", 33, 1, 'o'));
            fieldDict.Add("IN1 Delay Before Life Reserve Day", new HL7FieldType("in1", 34, 1, 'o'));
            fieldDict.Add("IN1 Company Plan Code", new HL7FieldType("in1", 35, 1, 'o'));
            fieldDict.Add("IN1 Policy Number", new HL7FieldType("in1", 36, 1, 'o'));
            fieldDict.Add("IN1 Policy Deductible", new HL7FieldType("in1", 37, 1, 'o'));
            fieldDict.Add("IN1 Policy Limit - Maximum Amount", new HL7FieldType("in1", 38, 1, 'o'));
            fieldDict.Add("IN1 Policy Limit - Maximum Days", new HL7FieldType("in1", 39, 1, 'o'));
            fieldDict.Add("IN1 Room Rate - Semi-public static", new HL7FieldType("in1", 40, 1, 'o'));
            fieldDict.Add("IN1 Room Rate - public static", new HL7FieldType("in1", 41, 1, 'o'));
            fieldDict.Add("IN1 Insured's Employment Status", new HL7FieldType("in1", 42, 1, 'o'));
            fieldDict.Add("IN1 Insured's Sex", new HL7FieldType("in1", 43, 1, 'o'));
            fieldDict.Add("IN1 Insured's Employer Address", new HL7FieldType("in1", 44, 1, 'o'));
            fieldDict.Add("IN1 Verification Address", new HL7FieldType("in1", 45, 1, 'o'));
            fieldDict.Add("IN1 Prior Insurance Plan ID", new HL7FieldType("in1", 46, 1, 'o'));
            fieldDict.Add("IN1 Coverage Type", new HL7FieldType("in1", 47, 1, 'o'));
            fieldDict.Add("IN1 Handicap", new HL7FieldType("in1", 48, 1, 'o'));
            fieldDict.Add("IN1 Insured's ID Number", new HL7FieldType("in1", 49, 1, 'o'));
            fieldDict.Add("IN1 Signature Code", new HL7FieldType("in1", 50, 1, 'o'));
            fieldDict.Add("IN1 Signature Code Date", new HL7FieldType("in1", 51, 1, 'o'));
            fieldDict.Add("IN1 Insured Birth Place", new HL7FieldType("in1", 52, 1, 'o'));
            fieldDict.Add("IN1 VIP Indicator", new HL7FieldType("in1", 53, 1, 'o'));


            //IN2
            fieldDict.Add("IN2 Insured's Employee ID", new HL7FieldType("in2", 1, 1, 'o'));
            // IN2 nests tables only at Insured's Employee ID and Name (3) and the two type/amount
            // fields (28 and 29). Most IN2 entries from position 4 onward are flagged 'n'.
            fieldDict.Add("IN2 Insured's SSN", new HL7FieldType("in2", 2, 1, 'o'));
            fieldDict.Add("IN2 Insured's Employee ID and Name", new HL7FieldType("in2", 3, 2, 'o', employerIdAndNameField));
            fieldDict.Add("IN2 Employer Information Data", new HL7FieldType("in2", 4, 1, 'n'));
            fieldDict.Add("IN2 Mail Claim Party", new HL7FieldType("in2", 5, 1, 'n'));
            fieldDict.Add("IN2 Medicare Health Insurance Card Number", new HL7FieldType("in2", 6, 1, 'n'));
            fieldDict.Add("IN2 Medicaid Case Name", new HL7FieldType("in2", 7, 1, 'n'));
            fieldDict.Add("IN2 Medicaid Case Number", new HL7FieldType("in2", 8, 1, 'n'));
            fieldDict.Add("IN2 Champus Sponsor Name", new HL7FieldType("in2", 9, 1, 'n'));
            fieldDict.Add("IN2 Champus ID Number", new HL7FieldType("in2", 10, 1, 'n'));
            fieldDict.Add("IN2 Dependent of Champus Recipient", new HL7FieldType("in2", 11, 1, 'n'));
            fieldDict.Add("IN2 Champus Organization", new HL7FieldType("in2", 12, 1, 'n'));
            fieldDict.Add("IN2 Champus Station", new HL7FieldType("in2", 13, 1, 'n'));
            fieldDict.Add("IN2 Champus Service", new HL7FieldType("in2", 14, 1, 'n'));
            fieldDict.Add("IN2 Champus Rank/Grade", new HL7FieldType("in2", 15, 1, 'n'));
            fieldDict.Add("IN2 Champus Status", new HL7FieldType("in2", 16, 1, 'n'));
            fieldDict.Add("IN2 Champus Retire Date", new HL7FieldType("in2", 17, 1, 'n'));
            fieldDict.Add("IN2 Champus Non-Avail Cert on File", new HL7FieldType("in2", 18, 1, 'n'));
            fieldDict.Add("IN2 Baby Coverage", new HL7FieldType("in2", 19, 1, 'n'));
            fieldDict.Add("IN2 Combine Baby Bill", new HL7FieldType("in2", 20, 1, 'n'));
            fieldDict.Add("IN2 Blood Deductible", new HL7FieldType("in2", 21, 1, 'n'));
            fieldDict.Add("IN2 Special Coverage Approval Number", new HL7FieldType("in2", 22, 1, 'n'));
            fieldDict.Add("IN2 Special Coverage Approval Title", new HL7FieldType("in2", 23, 1, 'n'));
            fieldDict.Add("IN2 Non-Covered Insurance Code", new HL7FieldType("in2", 24, 1, 'n'));
            fieldDict.Add("IN2 Payor ID", new HL7FieldType("in2", 25, 1, 'n'));
            fieldDict.Add("IN2 Payor Sub ID", new HL7FieldType("in2", 26, 1, 'n'));
            fieldDict.Add("IN2 Eligibility Source", new HL7FieldType("in2", 27, 1, 'n'));
            // Room Coverage Type/Amount and Policy Type/Amount share typeAmountField with count 3,
            // and, like that table's own entries, they are flagged 'n'.
            fieldDict.Add("IN2 Room Coverage Type/Amount", new HL7FieldType("in2", 28, 3, 'n', typeAmountField));
            fieldDict.Add("IN2 Policy Type/Amount", new HL7FieldType("in2", 29, 3, 'n', typeAmountField));
            fieldDict.Add("IN2 Daily Deductible", new HL7FieldType("in2", 30, 1, 'n'));
            fieldDict.Add("IN2 Living Dependency", new HL7FieldType("in2", 31, 1, 'n'));
            fieldDict.Add("IN2 Ambulatory Status", new HL7FieldType("in2", 32, 1, 'n'));
            fieldDict.Add("IN2 Citizenship", new HL7FieldType("in2", 33, 1, 'o'));
            fieldDict.Add("IN2 Primary Language", new HL7FieldType("in2", 34, 1, 'o'));
            fieldDict.Add("IN2 Living Arrangment", new HL7FieldType("in2", 35, 1, 'n'));
            fieldDict.Add("IN2 public staticity Indicator", new HL7FieldType("in2", 36, 1, 'o'));
            fieldDict.Add("IN2 Protection Indicator", new HL7FieldType("in2", 37, 1, 'o'));
            fieldDict.Add("IN2 Student Indicator", new HL7FieldType("in2", 38, 1, 'o'));
            fieldDict.Add("IN2 Religion", new HL7FieldType("in2", 39, 1, 'o'));
            fieldDict.Add("IN2 Mother's Maiden Name", new HL7FieldType("in2", 40, 1, 'o'));
            fieldDict.Add("IN2 Nationality", new HL7FieldType("in2", 41, 1, 'o'));
            fieldDict.Add("IN2 Ethnic Group", new HL7FieldType("in2", 42, 1, 'n'));
            fieldDict.Add("IN2 Marital Status", new HL7FieldType("in2", 43, 1, 'o'));
            fieldDict.Add("IN2 Insured Employment Start", new HL7FieldType("in2", 44, 1, 'n'));
            fieldDict.Add("IN2 Insured Employment Stop", new HL7FieldType("in2", 45, 1, 'n'));
            fieldDict.Add("IN2 Job Title", new HL7FieldType("in2", 46, 1, 'o'));
            fieldDict.Add("IN2 Job", new HL7FieldType("in2", 47, 1, 'n'));
            fieldDict.Add("IN2 Job Status", new HL7FieldType("in2", 48, 1, 'n'));
            fieldDict.Add("IN2 Employer Contact Person", new HL7FieldType("in2", 49, 1, 'n'));
            fieldDict.Add("IN2 Employer Contact Phone", new HL7FieldType("in2", 50, 1, 'n'));
            fieldDict.Add("IN2 Employer Contact Reason", new HL7FieldType("in2", 51, 1, 'n'));
            fieldDict.Add("IN2 Insured Contact Person", new HL7FieldType("in2", 52, 1, 'n'));
            fieldDict.Add("IN2 Insured Contact Phone", new HL7FieldType("in2", 53, 1, 'n'));
            fieldDict.Add("IN2 Insured Contact Reason", new HL7FieldType("in2", 54, 1, 'n'));
            fieldDict.Add("IN2 Relationship to Patient Start Date", new HL7FieldType("in2", 55, 1, 'n'));
            fieldDict.Add("IN2 Relationship to Patient Stop Date", new HL7FieldType("in2", 56, 1, 'n'));
            fieldDict.Add("IN2 Insurance Company Contact Reason", new HL7FieldType("in2", 57, 1, 'n'));
            fieldDict.Add("IN2 Insurance Company Contact Phone", new HL7FieldType("in2", 58, 1, 'n'));
            fieldDict.Add("IN2 Policy Scope", new HL7FieldType("in2", 59, 1, 'n'));
            fieldDict.Add("IN2 Policy Source", new HL7FieldType("in2", 60, 1, 'n'));
            fieldDict.Add("IN2 Patient Member Number", new HL7FieldType("in2", 61, 1, 'n'));
            fieldDict.Add("IN2 Guarantor Relation to Insured", new HL7FieldType("in2", 62, 1, 'n'));
            fieldDict.Add("IN2 Insured Home Phone Number", new HL7FieldType("in2", 63, 1, 'o'));
            fieldDict.Add("IN2 Insured Employer Phone Number", new HL7FieldType("in2", 64, 1, 'o'));
            fieldDict.Add("IN2 Military Handicapped Program Code", new HL7FieldType("in2", 65, 1, 'n'));
            fieldDict.Add("IN2 Suspend Flag", new HL7FieldType("in2", 66, 1, 'n'));
            fieldDict.Add("IN2 Copay Limit Flag", new HL7FieldType("in2", 67, 1, 'n'));
            fieldDict.Add("IN2 Stop Loss Limit Flag", new HL7FieldType("in2", 68, 1, 'n'));
            fieldDict.Add("IN2 Insured Organization Name and ID", new HL7FieldType("in2", 69, 1, 'n'));
            fieldDict.Add("IN2 Insured Employer Organization Name/ID", new HL7FieldType("in2", 70, 1, 'n'));
            fieldDict.Add("IN2 Race", new HL7FieldType("in2", 71, 1, 'o'));
            fieldDict.Add("IN2 Patient Relationship to Insured", new HL7FieldType("in2", 72, 1, 'n'));


            //NK1
            fieldDict.Add("NK1 Set ID", new HL7FieldType("nk1", 1, 1, 'r'));
            // Set ID, Name and Relationship carry 'r'. Name nests nameExtFieldDict with count 14,
            // Address nests addressExtFieldDict with 14 and Phone Number nests
            // extendedTelecommunicationNumber with 12, while Business Phone Number stays plain.
            fieldDict.Add("NK1 Name", new HL7FieldType("nk1", 2, 14, 'r', nameExtFieldDict));
            fieldDict.Add("NK1 Relationship", new HL7FieldType("nk1", 3, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("NK1 Address", new HL7FieldType("nk1", 4, 14, 'o', addressExtFieldDict));
            fieldDict.Add("NK1 Phone Number", new HL7FieldType("nk1", 5, 12, 'o', extendedTelecommunicationNumber));
            fieldDict.Add("NK1 Business Phone Number", new HL7FieldType("nk1", 6, 1, 'o'));
            fieldDict.Add("NK1 Contact Role", new HL7FieldType("nk1", 7, 1, 'o'));
            fieldDict.Add("NK1 Start Date", new HL7FieldType("nk1", 8, 1, 'o'));
            fieldDict.Add("NK1 End Date", new HL7FieldType("nk1", 9, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin - Associated Parties Job Title", new HL7FieldType("nk1", 10, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin - Associated Parties Job Code", new HL7FieldType("nk1", 11, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin - Associated Parties Employeee Number", new HL7FieldType("nk1", 12, 1, 'o'));
            fieldDict.Add("NK1 Organization Name", new HL7FieldType("nk1", 13, 1, 'o'));
            fieldDict.Add("NK1 Marital Status", new HL7FieldType("nk1", 14, 1, 'o'));
            fieldDict.Add("NK1 Administrative Sex", new HL7FieldType("nk1", 15, 1, 'o'));
            fieldDict.Add("NK1 DateTime of Birth", new HL7FieldType("nk1", 16, 1, 'o'));
            fieldDict.Add("NK1 Living Dependency", new HL7FieldType("nk1", 17, 1, 'o'));
            fieldDict.Add("NK1 Ambulatory Status", new HL7FieldType("nk1", 18, 1, 'o'));
            fieldDict.Add("NK1 Citizenship", new HL7FieldType("nk1", 19, 1, 'o'));
            fieldDict.Add("NK1 Primary Language", new HL7FieldType("nk1", 20, 1, 'o'));
            fieldDict.Add("NK1 Living Arrangement", new HL7FieldType("nk1", 21, 1, 'o'));
            fieldDict.Add("NK1 public staticity Code", new HL7FieldType("nk1", 22, 1, 'o'));
            fieldDict.Add("NK1 Protection Indicator", new HL7FieldType("nk1", 23, 1, 'o'));
            fieldDict.Add("NK1 Student Indicator", new HL7FieldType("nk1", 24, 1, 'o'));
            fieldDict.Add("NK1 Religion", new HL7FieldType("nk1", 25, 1, 'o'));
            fieldDict.Add("NK1 Mothers Maiden Name", new HL7FieldType("nk1", 26, 1, 'o'));
            fieldDict.Add("NK1 Nationality", new HL7FieldType("nk1", 27, 1, 'o'));
            fieldDict.Add("NK1 Ethnic Group", new HL7FieldType("nk1", 28, 1, 'o'));
            fieldDict.Add("NK1 Contact Reason", new HL7FieldType("nk1", 29, 1, 'o'));
            fieldDict.Add("NK1 Contact Persons Name", new HL7FieldType("nk1", 30, 1, 'o'));
            fieldDict.Add("NK1 Contact Persons Telephone Number", new HL7FieldType("nk1", 31, 1, 'o'));
            fieldDict.Add("NK1 Contact Persons Address", new HL7FieldType("nk1", 32, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin Partys Identifiers", new HL7FieldType("nk1", 33, 1, 'o'));
            fieldDict.Add("NK1 Job Status", new HL7FieldType("nk1", 34, 1, 'o'));
            fieldDict.Add("NK1 Race", new HL7FieldType("nk1", 35, 1, 'o'));
            fieldDict.Add("NK1 Handicap", new HL7FieldType("nk1", 36, 1, 'o'));
            fieldDict.Add("NK1 Contact Person Social Security Number", new HL7FieldType("nk1", 37, 1, 'o'));
            fieldDict.Add("NK1 Next of Kin Birth Place", new HL7FieldType("nk1", 38, 1, 'o'));
            fieldDict.Add("NK1 VIP Indicator", new HL7FieldType("nk1", 39, 1, 'o'));


            //ORC
            fieldDict.Add("ORC Order Control", new HL7FieldType("orc", 1, 1, 'r'));
            // Order Control and Filler Order Number are the ORC entries flagged 'r'. Placer and
            // Filler Order Number nest entityIdentifierFieldDict with count 4.
            fieldDict.Add("ORC Placer Order Number", new HL7FieldType("orc", 2, 4, 'o', entityIdentifierFieldDict));
            fieldDict.Add("ORC Filler Order Number", new HL7FieldType("orc", 3, 4, 'r', entityIdentifierFieldDict));
            fieldDict.Add("ORC Placer Group Number", new HL7FieldType("orc", 4, 1, 'o'));
            fieldDict.Add("ORC Order Status", new HL7FieldType("orc", 5, 1, 'o'));
            fieldDict.Add("ORC Response Flag", new HL7FieldType("orc", 6, 1, 'o'));
            fieldDict.Add("ORC Quantity-Timing", new HL7FieldType("orc", 7, 1, 'o'));
            fieldDict.Add("ORC Parent", new HL7FieldType("orc", 8, 1, 'o'));
            fieldDict.Add("ORC DateTime of Transaction", new HL7FieldType("orc", 9, 1, 'o'));
            // Entered By and Ordering Provider nest the twenty-three-component XCN table with
            // count 23, while Verified By between them is plain.
            fieldDict.Add("ORC Entered By", new HL7FieldType("orc", 10, 23, 'o', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("ORC Verified By", new HL7FieldType("orc", 11, 1, 'o'));
            fieldDict.Add("ORC Ordering Provider", new HL7FieldType("orc", 12, 23, 'o', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("ORC Enterers Location", new HL7FieldType("orc", 13, 1, 'o'));
            fieldDict.Add("ORC Call Back Phone Number", new HL7FieldType("orc", 14, 1, 'o'));
            fieldDict.Add("ORC Order Effective DateTime", new HL7FieldType("orc", 15, 1, 'o'));
            fieldDict.Add("ORC Order Control Code Reason", new HL7FieldType("orc", 16, 1, 'o'));
            fieldDict.Add("ORC Entering Organization", new HL7FieldType("orc", 17, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("ORC Entering Device", new HL7FieldType("orc", 18, 1, 'o'));
            fieldDict.Add("ORC Action By", new HL7FieldType("orc", 19, 1, 'o'));
            fieldDict.Add("ORC Advanced Beneficiary Notice Code", new HL7FieldType("orc", 20, 1, 'o'));
            fieldDict.Add("ORC Ordering Facility Name", new HL7FieldType("orc", 21, 1, 'o'));
            fieldDict.Add("ORC Ordering Facility Address", new HL7FieldType("orc", 22, 1, 'o'));
            fieldDict.Add("ORC Ordering Facility Phone Number", new HL7FieldType("orc", 23, 1, 'o'));
            fieldDict.Add("ORC Ordering Provider Address", new HL7FieldType("orc", 24, 1, 'o'));
            fieldDict.Add("ORC Order Status Modifier", new HL7FieldType("orc", 25, 1, 'o'));
            fieldDict.Add("ORC Advanced Beneficiary Notice Override Reason", new HL7FieldType("orc", 26, 1, 'o'));
            fieldDict.Add("ORC Fillers Expected Availability DateTime", new HL7FieldType("orc", 27, 1, 'o'));
            fieldDict.Add("ORC Confidentiality Code", new HL7FieldType("orc", 28, 1, 'o'));
            fieldDict.Add("ORC Order Type", new HL7FieldType("orc", 29, 1, 'o'));
            fieldDict.Add("ORC Enterer Authorization Mode", new HL7FieldType("orc", 30, 1, 'o'));
            fieldDict.Add("ORC Parent Universal Service Identifier", new HL7FieldType("orc", 31, 1, 'o'));


            //OBR
            fieldDict.Add("OBR Set ID", new HL7FieldType("obr", 1, 1, 'o'));
            // All OBR entries are flagged 'o', and every OBR entry that nests a table passes count
            // 1, whatever that table's size.
            fieldDict.Add("OBR Placer Order Number", new HL7FieldType("obr", 2, 1, 'o', entityIdentifierFieldDict));
            fieldDict.Add("OBR Filler Order Number", new HL7FieldType("obr", 3, 1, 'o', entityIdentifierFieldDict));
            fieldDict.Add("OBR Universal Service ID", new HL7FieldType("obr", 4, 1, 'o', codedEntryFieldDict));
            fieldDict.Add("OBR Priority-OBR ID", new HL7FieldType("obr", 5, 1, 'o'));
            fieldDict.Add("OBR Requested DateTime", new HL7FieldType("obr", 6, 1, 'o', timeStampFieldDict));
            fieldDict.Add("OBR Observation DateTime", new HL7FieldType("obr", 7, 1, 'o', timeStampFieldDict));
            fieldDict.Add("OBR Observation End DateTime", new HL7FieldType("obr", 8, 1, 'o', timeStampFieldDict));
            fieldDict.Add("OBR Collection Volume", new HL7FieldType("obr", 9, 1, 'o', compositeQuantityWithUnitsField));
            fieldDict.Add("OBR Collector Identifier", new HL7FieldType("obr", 10, 1, 'o', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("OBR Specimen Action Code", new HL7FieldType("obr", 11, 1, 'o'));
            fieldDict.Add("OBR Danger Code", new HL7FieldType("obr", 12, 1, 'o'));
            fieldDict.Add("OBR Relevant Clinical Info", new HL7FieldType("obr", 13, 1, 'o'));
            fieldDict.Add("OBR Specimen Received DateTime", new HL7FieldType("obr", 14, 1, 'o', timeStampFieldDict));
            fieldDict.Add("OBR Specimen Source", new HL7FieldType("obr", 15, 1, 'o'));
            fieldDict.Add("OBR Ordering Provider", new HL7FieldType("obr", 16, 1, 'o', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("OBR Order Callback Phone Number", new HL7FieldType("obr", 17, 1, 'o', extendedTelecommunicationNumber));
            fieldDict.Add("OBR Placer Field 1", new HL7FieldType("obr", 18, 1, 'o'));
            fieldDict.Add("OBR Placer Field 2", new HL7FieldType("obr", 19, 1, 'o'));
            fieldDict.Add("OBR Filler Field 1", new HL7FieldType("obr", 20, 1, 'o'));
            fieldDict.Add("OBR Filler Field 2", new HL7FieldType("obr", 21, 1, 'o'));
            // From position 22 to 45 the keys carry no OBR prefix, for example Procedure Code or
            // Quantity-Timing, so they are looked up by the bare name. The obr tag in the value
            // still records the segment.
            fieldDict.Add("Results Rpt-Status Change DateTime", new HL7FieldType("obr", 22, 1, 'o', timeStampFieldDict));
            fieldDict.Add("Charge to Practice", new HL7FieldType("obr", 23, 1, 'o')); //< This field is unspecified in the datatype.
            fieldDict.Add("Diagnostic Serv Sect ID", new HL7FieldType("obr", 24, 1, 'o'));
            fieldDict.Add("Results Status", new HL7FieldType("obr", 25, 1, 'o'));
            fieldDict.Add("Parent Result", new HL7FieldType("obr", 26, 1, 'o'));
            fieldDict.Add("Quantity-Timing", new HL7FieldType("obr", 27, 1, 'o'));
            fieldDict.Add("Result Copies To", new HL7FieldType("obr", 28, 1, 'o', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("Parent Number", new HL7FieldType("obr", 29, 1, 'o'));
            fieldDict.Add("Transportation Mode", new HL7FieldType("obr", 30, 1, 'o'));
            fieldDict.Add("Reason for Study", new HL7FieldType("obr", 31, 1, 'o', codedEntryFieldDict));
            fieldDict.Add("Principal Result Interpreter", new HL7FieldType("obr", 32, 1, 'o'));
            fieldDict.Add("Assistant Result Interpreter", new HL7FieldType("obr", 33, 1, 'o'));
            fieldDict.Add("Technician", new HL7FieldType("obr", 34, 1, 'o'));
            fieldDict.Add("Transcriptionist", new HL7FieldType("obr", 35, 1, 'o'));
            fieldDict.Add("Scheduled DateTime", new HL7FieldType("obr", 36, 1, 'o', timeStampFieldDict));
            fieldDict.Add("Number of Sample Containers", new HL7FieldType("obr", 37, 1, 'o'));
            fieldDict.Add("Transport Logistics of Collected Sample", new HL7FieldType("obr", 38, 1, 'o', codedEntryFieldDict));
            fieldDict.Add("Collector's Comment", new HL7FieldType("obr", 39, 1, 'o', codedEntryFieldDict));
            fieldDict.Add("Transport Arrangement Responsibility", new HL7FieldType("obr", 40, 1, 'o', codedEntryFieldDict));
            fieldDict.Add("Transport Arranged", new HL7FieldType("obr", 41, 1, 'o'));
            fieldDict.Add("Escort Required", new HL7FieldType("obr", 42, 1, 'o'));
            fieldDict.Add("Planned Patient Transport Comment", new HL7FieldType("obr", 43, 1, 'o', codedEntryFieldDict));
            fieldDict.Add("Procedure Code", new HL7FieldType("obr", 44, 1, 'o', codedEntryFieldDict));
            fieldDict.Add("Procedure Code Modifier", new HL7FieldType("obr", 45, 1, 'o', codedEntryFieldDict));
            

            //RXA
            fieldDict.Add("RXA Give Sub-ID Counter", new HL7FieldType("rxa", 1, 1, 'r'));
            // Give Sub-ID Counter, Administration Sub-ID Counter, Start of Administration,
            // Administered Code and Administered Amount are the RXA entries flagged 'r'.
            fieldDict.Add("RXA Administration Sub-ID Counter", new HL7FieldType("rxa", 2, 1, 'r'));
            fieldDict.Add("RXA DateTime Start of Administration", new HL7FieldType("rxa", 3, 2, 'r', timeStampFieldDict));
            fieldDict.Add("RXA DateTime End of Administration", new HL7FieldType("rxa", 4, 2, 'o', timeStampFieldDict));
            fieldDict.Add("RXA Administered Code", new HL7FieldType("rxa", 5, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("RXA Administered Amount", new HL7FieldType("rxa", 6, 1, 'r'));
            fieldDict.Add("RXA Administered Units", new HL7FieldType("rxa", 7, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("RXA Administered Dosage Form", new HL7FieldType("rxa", 8, 1, 'o'));
            fieldDict.Add("RXA Administered Notes", new HL7FieldType("rxa", 9, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("RXA Administering Provider", new HL7FieldType("rxa", 10, 23, 'o', extendedCompositeIDNumberAndNameFieldDict));
            // Administered-at Location nests locationWithAddressVariation2 with count 16, a table
            // whose address parts continue at positions 9 to 16.
            fieldDict.Add("RXA Administered-at Location", new HL7FieldType("rxa", 11, 16, 'o', locationWithAddressVariation2));
            fieldDict.Add("RXA Administered Per Time Unit", new HL7FieldType("rxa", 12, 1, 'o'));
            fieldDict.Add("RXA Administered Strength", new HL7FieldType("rxa", 13, 1, 'o'));
            fieldDict.Add("RXA Administered Strength Units", new HL7FieldType("rxa", 14, 1, 'o'));
            fieldDict.Add("RXA Substance Lot Number", new HL7FieldType("rxa", 15, 1, 'o'));
            fieldDict.Add("RXA Substance Expiration Date", new HL7FieldType("rxa", 16, 2, 'o', timeStampFieldDict));
            fieldDict.Add("RXA Substance Manufacturer Name", new HL7FieldType("rxa", 17, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("RXA Substance Refusal Reason", new HL7FieldType("rxa", 18, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("RXA Indication", new HL7FieldType("rxa", 19, 1, 'o'));
            fieldDict.Add("RXA Completion Status", new HL7FieldType("rxa", 20, 1, 'o'));
            fieldDict.Add("RXA Action Code", new HL7FieldType("rxa", 21, 1, 'o'));
            fieldDict.Add("RXA System Entry DateTime", new HL7FieldType("rxa", 22, 1, 'o'));
            fieldDict.Add("RXA Administered Drug Strength Volume", new HL7FieldType("rxa", 23, 1, 'o'));
            fieldDict.Add("RXA Administered Drug Strength Volumne Units", new HL7FieldType("rxa", 24, 1, 'o'));
            fieldDict.Add("RXA Administered Barcode Identifier", new HL7FieldType("rxa", 25, 1, 'o'));
            fieldDict.Add("RXA Pharmacy Order Type", new HL7FieldType("rxa", 26, 1, 'o'));

            
            //RXR
            fieldDict.Add("RXR Route", new HL7FieldType("rxr", 1, 6, 'r', codedEntryFieldDict));
            // Route is the only RXR entry flagged 'r'. Route and Administration Site nest
            // codedEntryFieldDict with count 6.
            fieldDict.Add("RXR Administration Site", new HL7FieldType("rxr", 2, 6, 'o', codedEntryFieldDict));
            fieldDict.Add("RXR Administration Device", new HL7FieldType("rxr", 3, 1, 'o'));
            fieldDict.Add("RXR Administration Method", new HL7FieldType("rxr", 4, 1, 'o'));
            fieldDict.Add("RXR Routing Instruction", new HL7FieldType("rxr", 5, 1, 'o'));
            fieldDict.Add("RXR Administration Site Modifier", new HL7FieldType("rxr", 6, 1, 'o'));


            //ACC
            fieldDict.Add("ACC Accident Date/Time", new HL7FieldType("acc", 1, 1, 'o'));
            // Accident Code is the one ACC entry flagged 'r', and positions 7 to 11 are flagged
            // 'n'.
            fieldDict.Add("ACC Accident Code", new HL7FieldType("acc", 2, 1, 'r'));
            fieldDict.Add("ACC Accident Location", new HL7FieldType("acc", 3, 1, 'o'));
            fieldDict.Add("ACC Auto Accident State", new HL7FieldType("acc", 4, 1, 'o'));
            fieldDict.Add("ACC Accident Job Related Indicator", new HL7FieldType("acc", 5, 1, 'o'));
            fieldDict.Add("ACC Accident Death Indicator", new HL7FieldType("acc", 6, 1, 'o'));
            fieldDict.Add("ACC Entered By", new HL7FieldType("acc", 7, 1, 'n'));
            fieldDict.Add("ACC Accident Description", new HL7FieldType("acc", 8, 1, 'n'));
            fieldDict.Add("ACC Brought in By", new HL7FieldType("acc", 9, 1, 'n'));
            fieldDict.Add("ACC Police Notified Indicator", new HL7FieldType("acc", 10, 1, 'n'));
            fieldDict.Add("ACC Accident Address", new HL7FieldType("acc", 11, 1, 'n'));


            //FHS
            fieldDict.Add("FHS File Encoding Characters", new HL7FieldType("fhs", 1, 1, 'r'));
            // FHS and the BHS block below share one shape: eleven plain entries, with position 1
            // flagged 'r' and the rest 'o'.
            fieldDict.Add("FHS File Sending Application", new HL7FieldType("fhs", 2, 1, 'o'));
            fieldDict.Add("FHS File Sending Facility", new HL7FieldType("fhs", 3, 1, 'o'));
            fieldDict.Add("FHS File Receiving Application", new HL7FieldType("fhs", 4, 1, 'o'));
            fieldDict.Add("FHS File Receiving Facility", new HL7FieldType("fhs", 5, 1, 'o'));
            fieldDict.Add("FHS Date/Time of File Creation", new HL7FieldType("fhs", 6, 1, 'o'));
            fieldDict.Add("FHS File Security", new HL7FieldType("fhs", 7, 1, 'o'));
            fieldDict.Add("FHS File Name/ID", new HL7FieldType("fhs", 8, 1, 'o'));
            fieldDict.Add("FHS File Header Comment", new HL7FieldType("fhs", 9, 1, 'o'));
            fieldDict.Add("FHS File Control ID", new HL7FieldType("fhs", 10, 1, 'o'));
            fieldDict.Add("FHS Reference File Control ID", new HL7FieldType("fhs", 11, 1, 'o'));


            //BHS
            fieldDict.Add("BHS Batch Encoding Characters", new HL7FieldType("bhs", 1, 1, 'r'));
            fieldDict.Add("BHS Batch Sending Application", new HL7FieldType("bhs", 2, 1, 'o'));
            fieldDict.Add("BHS Batch Sending Facility", new HL7FieldType("bhs", 3, 1, 'o'));
            fieldDict.Add("BHS Batch Receiving Application", new HL7FieldType("bhs", 4, 1, 'o'));
            fieldDict.Add("BHS Batch Receiving Facility", new HL7FieldType("bhs", 5, 1, 'o'));
            fieldDict.Add("BHS Batch Creation Date/Time", new HL7FieldType("bhs", 6, 1, 'o'));
            fieldDict.Add("BHS Batch Security", new HL7FieldType("bhs", 7, 1, 'o'));
            fieldDict.Add("BHS Batch Name/ID/Type", new HL7FieldType("bhs", 8, 1, 'o'));
            fieldDict.Add("BHS Batch Comment", new HL7FieldType("bhs", 9, 1, 'o'));
            fieldDict.Add("BHS Batch Control ID", new HL7FieldType("bhs", 10, 1, 'o'));
            fieldDict.Add("BHS Batch Reference Batch Control ID", new HL7FieldType("bhs", 11, 1, 'o'));


            //BTS
            fieldDict.Add("BTS Batch Message Count", new HL7FieldType("bts", 1, 1, 'o'));
            // BTS and FTS hold only plain entries flagged 'o'. The BTS Batch Totals key ends with
            // a space, which a lookup must include.
            fieldDict.Add("BTS Batch Comment", new HL7FieldType("bts", 2, 1, 'o'));
            fieldDict.Add("BTS Batch Totals ", new HL7FieldType("bts", 3, 1, 'o'));


            //FTS
            fieldDict.Add("FTS File Batch Count", new HL7FieldType("fts", 1, 1, 'o'));
            fieldDict.Add("FTS File Trailer Comment", new HL7FieldType("fts", 2, 1, 'o'));


            //QRD
            fieldDict.Add("QRD Query Date-Time", new HL7FieldType("qrd", 1, 2, 'r', timeStampFieldDict));
            // QRD fields 1 to 4 and 7 to 10 are flagged 'r'. Query Date-Time and Deferred Response
            // Date-Time nest timeStampFieldDict with count 2, and Quantity Limited Request nests
            // compositeQuantityWithUnitsField with count 2.
            fieldDict.Add("QRD Query Format Code", new HL7FieldType("qrd", 2, 1, 'r'));
            fieldDict.Add("QRD Query Priority", new HL7FieldType("qrd", 3, 1, 'r'));
            fieldDict.Add("QRD Query ID", new HL7FieldType("qrd", 4, 1, 'r'));
            fieldDict.Add("QRD Deferred Response Type", new HL7FieldType("qrd", 5, 1, 'o'));
            fieldDict.Add("QRD Deferred Response Date-Time", new HL7FieldType("qrd", 6, 2, 'o', timeStampFieldDict));
            fieldDict.Add("QRD Quantity Limited Request", new HL7FieldType("qrd", 7, 2, 'r', compositeQuantityWithUnitsField));
            // Who Subject Filter nests the XCN table with count 23. What Subject Filter and What
            // Department Data Code nest codedEntryFieldDict with count 6.
            fieldDict.Add("QRD Who Subject Filter", new HL7FieldType("qrd", 8, 23, 'r', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("QRD What Subject Filter", new HL7FieldType("qrd", 9, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("QRD What Department Data Code", new HL7FieldType("qrd", 10, 6, 'r', codedEntryFieldDict));
            fieldDict.Add("QRD What Data Code Value Qual.", new HL7FieldType("qrd", 11, 1, 'o'));
            fieldDict.Add("QRD Query Results Level", new HL7FieldType("qrd", 12, 1, 'o'));


            //QRF
            fieldDict.Add("QRF Where Subject Filter", new HL7FieldType("qrf", 1, 1, 'r'));
            // Where Subject Filter is the one QRF entry flagged 'r'. The two When Data date-times
            // nest timeStampFieldDict with count 2.
            fieldDict.Add("QRF When Data Start Date-Time", new HL7FieldType("qrf", 2, 2, 'o', timeStampFieldDict));
            fieldDict.Add("QRF When Data End Date-Time", new HL7FieldType("qrf", 3, 2, 'o', timeStampFieldDict));
            fieldDict.Add("QRF What User Qualifier", new HL7FieldType("qrf", 4, 1, 'o'));
            fieldDict.Add("QRF Other QRY Subject Filter", new HL7FieldType("qrf", 5, 1, 'o'));
            fieldDict.Add("QRF Which Date-Time Qualifier", new HL7FieldType("qrf", 6, 1, 'o'));
            fieldDict.Add("QRF Which Date-Time Status Qualifier", new HL7FieldType("qrf", 7, 1, 'o'));
            fieldDict.Add("QRF Date-Time Selection Qualifier", new HL7FieldType("qrf", 8, 1, 'o'));
            // When Quantity-Timing Qualifier nests timeQuantityField with count 10 and reaches two
            // further levels. compositeQuantityWithUnitsField, compositeField and
            // timeStampFieldDict sit under it, and codedEntryFieldDict sits under
            // compositeQuantityWithUnitsField.
            fieldDict.Add("QRF When Quantity-Timing Qualifier", new HL7FieldType("qrf", 9, 10, 'o', timeQuantityField));
            fieldDict.Add("QRF Search Confidence Threshold", new HL7FieldType("qrf", 10, 1, 'o'));


            //TXA
            fieldDict.Add("TXA Set ID", new HL7FieldType("txa", 1, 1, 'r'));
            // Set ID, Document Type, Unique Document Number and Document Completion Status are the
            // TXA entries flagged 'r'.
            fieldDict.Add("TXA Document Type", new HL7FieldType("txa", 2, 1, 'r'));
            fieldDict.Add("TXA Document Content Presentation", new HL7FieldType("txa", 3, 1, 'o'));
            fieldDict.Add("TXA Activity Date-Time", new HL7FieldType("txa", 4, 2, 'o', timeStampFieldDict));
            fieldDict.Add("TXA Primary Activity Provider Code-Name", new HL7FieldType("txa", 5, 23, 'o', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("TXA Origination Date-Time", new HL7FieldType("txa", 6, 2, 'o', timeStampFieldDict));
            fieldDict.Add("TXA Transcription Date-Time", new HL7FieldType("txa", 7, 2, 'o', timeStampFieldDict));
            fieldDict.Add("TXA Edit Date-Time", new HL7FieldType("txa", 8, 2, 'o', timeStampFieldDict));
            fieldDict.Add("TXA Originator Code-Name", new HL7FieldType("txa", 9, 23, 'o', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("TXA Assigned Document Authenticator", new HL7FieldType("txa", 10, 23, 'o', extendedCompositeIDNumberAndNameFieldDict));
            fieldDict.Add("TXA Transcriptionist Code-Name", new HL7FieldType("txa", 11, 23, 'o', extendedCompositeIDNumberAndNameFieldDict));
            // Fields 12 to 15 nest entityIdentifierFieldDict with count 4, the same table and
            // count that MSH Message Profile Identifier uses.
            fieldDict.Add("TXA Unique Document Number", new HL7FieldType("txa", 12, 4, 'r', entityIdentifierFieldDict));
            fieldDict.Add("TXA Parent Document Number", new HL7FieldType("txa", 13, 4, 'o', entityIdentifierFieldDict));
            fieldDict.Add("TXA Placer Order Number", new HL7FieldType("txa", 14, 4, 'o', entityIdentifierFieldDict));
            fieldDict.Add("TXA Filler Order Number", new HL7FieldType("txa", 15, 4, 'o', entityIdentifierFieldDict));
            fieldDict.Add("TXA Unique Document File Name", new HL7FieldType("txa", 16, 1, 'o'));
            fieldDict.Add("TXA Document Completion Status", new HL7FieldType("txa", 17, 1, 'r'));
            fieldDict.Add("TXA Document Confidentiality Status", new HL7FieldType("txa", 18, 1, 'o'));
            fieldDict.Add("TXA Document Availability Status", new HL7FieldType("txa", 19, 1, 'o'));
            fieldDict.Add("TXA Document Storage Status", new HL7FieldType("txa", 20, 1, 'o'));
            fieldDict.Add("TXA Document Change Reason", new HL7FieldType("txa", 21, 1, 'o'));
            // Authentication Person - Time Stamp nests performingPersonTimeStampField with count
            // 15. Its components therefore include hierarchicalDesignator twice and a nested time
            // stamp at position 15.
            fieldDict.Add("TXA Authentication Person - Time Stamp", new HL7FieldType("txa", 22, 15, 'o', performingPersonTimeStampField));
            fieldDict.Add("TXA Distributed Copies (Code-Name of Recipients)", new HL7FieldType("txa", 23, 1, 'o')); // varies


            //NTE
            fieldDict.Add("NTE Set ID", new HL7FieldType("nte", 1, 1, 'r'));
            // NTE has three plain entries, and only Set ID is flagged 'r'.
            fieldDict.Add("NTE Source of Comment", new HL7FieldType("nte", 2, 1, 'o'));
            fieldDict.Add("NTE Comment", new HL7FieldType("nte", 3, 1, 'o')); //varies


            #endregion




        }








    }
}
