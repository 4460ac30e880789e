/*
 * Declares three plain data holders with public fields and no behavior. FamilyName2 splits a
 * surname into own and partner-derived parts with their prefixes. CompositeQuantityWithUnits pairs
 * a quantity kept as a string with a CodedEntry for its units. ExtendedCompositeIdNumberAndName
 * combines an ID number, a FamilyName2, given and other name parts, a HierarchicDesignator as
 * assigning authority, and nullable effective and expiration dates.
 */
using System;

namespace CYDERO
{
    public class FamilyName2
    {
        public string surname;
        public string ownSurnamePrefix;
        public string ownSurname;
        public string surnamePrefixFromPartner;
        public string surnameFromPartner;
    }

    public class CompositeQuantityWithUnits
    {
        public string quantity;
        public CodedEntry units;
    }

    public class ExtendedCompositeIdNumberAndName
    {
        public string idNumber;
        public FamilyName2 familyName;
        public string givenName;
        public string middleName;
        public string suffix;
        public string prefix;
        public string degree;
        public string sourceTable;
        public HierarchicDesignator assigningAuthority;
        public string nameTypeCode;
        public string identifierCheckDigit;
        public string checkDigitScheme;
        public string identifierTypeCode;
        public string assigningFacility;
        public string nameRepresentationCode;
        public string nameContext;
        public string nameValidityRnage;
        public string nameAssemblyOrder;
        public DateTime? effectiveDate;
        public DateTime? expirationDate;
        public string professionalSuffix;
        public string assigningJurisdiction;
        public string assigningAgencyOrDepartment;
    }
}
