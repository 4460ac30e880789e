using System;

namespace CYDERO
{
    /// <summary>
    /// Field and component positions (1-based, as HL7Message.getFieldValue takes them) of the
    /// segments that the HL7 import reads. Where HL7 v2.5 defines the field, its number is used;
    /// the Z01 (prescription), Z02 (contact-lens eye) and Z03 (spectacle eye) segments and the
    /// fields past the standard ones are the layout this program reads. A name shared by several
    /// segments has one position in all of them.
    /// </summary>
    public static class HL7SegmentHeader
    {
        public enum Field
        {
            // MSH
            DtTmOfMessage = 7,

            // LOC
            FacilityId = 1,

            // STF
            ProviderName = 3,

            // PV1
            AttDoctor = 7,

            // PID (NK1 and GT1 read Address, Phone and Phone2 at the same positions)
            PidName = 5,
            Mothers = 6,
            DOB = 7,
            Sex = 8,
            Address = 11,
            Phone = 13,
            BusinessPhone = 14,
            Language = 15,
            SpokenLanguage = 15,
            MaritalStatus = 16,
            Ssn = 19,
            Ethinic = 22,
            Phone2 = 40,
            Email = 41,

            // NK1
            NameNk1 = 2,
            NameAddress = 4,

            // GT1
            GuardianName = 3,

            // IN1
            SetId = 1,
            PlanIdFiUsage = 2,
            HlInsCompany = 3,
            InsCompanyName = 4,
            InsAddress = 5,
            InsCoContactPerson = 6,
            InsCoPhoneNum = 7,
            GrpIdNum = 8,
            PolicyEffective = 12,
            PolicyExpiration = 13,
            Insured = 16,
            InsRelation2Id = 17,
            InsDobFirst = 18,
            PolicyNum = 36,
            InsPatSex = 43,

            // SCH
            Eid = 2,
            ApptReason = 7,
            ApptTimingQuantity = 11,
            ApptActionCode = 25,

            // AIP
            AppointmentResourceId = 3,
            ResourceLocation = 13,
            AttendingDoctor = 14,
            ReferringDoctor = 15,
            AdmittingDoctor = 16,

            // Z01
            TypeOfRx = 1,
            PrescriptionId = 2,
            RxDate = 3,
            ExDate = 4,
            DateEntered = 5,
            Style = 6,
            Usage = 7,
            Material = 8,
            Comments = 9,

            // Z02 and Z03
            Eye = 1,
            Name = 2,
            PrescriptionOrder = 2,
            Manufacturer = 3,
            PrescriptionRefraction = 3,
            Tint = 4,
            Packaging = 5,
            Sphere = 6,
            Cylinder = 7,
            Axis = 8,
            Add = 9,
            SegHt = 10,
            Center = 11,
            CenterThickness = 12,
            BaseCurve = 13,
            SecondaryBaseCurve = 14,
            Diameter = 15,
            Oz = 16,
            R2 = 17,
            W2 = 18,
            R3 = 19,
            W3 = 20,
            Prism = 21,
            HPrism = 21,
            Base = 22,
            BaseH = 22,
            Multifocal = 23,
            VPrism = 23,
            LodGuid = 24,
            BaseV = 24,
            Balance = 25,
        }

        /// <summary>Components of a coded or identifier field (CE, CX, EI, XCN).</summary>
        public enum IdField
        {
            Id = 1,
            TextDescription = 2,
        }

        /// <summary>Components of a person name (XPN).</summary>
        public enum NymField
        {
            FamilyName = 1,
            GivenName = 2,
            SecondOrFurtherGivenName = 3,
        }

        /// <summary>Sub-components of the family name component of an XPN (FN).</summary>
        public enum XpnField
        {
            FamilyName = 1,
        }

        /// <summary>Components of an address (XAD).</summary>
        public enum AddrField
        {
            Street = 1,
            OtherDesignation = 2,
            City = 3,
            StateOrProvice = 4,
            Zip = 5,
        }

        /// <summary>Components of a telephone field (XTN); the number is also its first component.</summary>
        public enum PhoneField
        {
            AnyText = 1,
            PhoneNumber = 1,
        }

        /// <summary>Components of a location (PL): the facility name after the identifier.</summary>
        public enum LocationField
        {
            Name = 2,
        }

        /// <summary>Components of the appointment timing (TQ).</summary>
        public enum ApptField
        {
            ActiveTimeInt = 1,
            ActiveUnits = 2,
            StartTime = 4,
            StopTime = 5,
        }
    }
}
