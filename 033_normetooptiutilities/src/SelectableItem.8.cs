/*
 * Supplies fixed code-and-label vocabularies as static members of the partial SelectableItem
 * class: identifier type codes, eye sites, data types, order types, priorities and statuses,
 * dosing times and units, medication dose forms, and two sets of administration routes. Each array
 * property has no backing field and builds a new array of new SelectableItem instances on every
 * read, so nothing is shared between callers. The dose forms and the NCIT routes also have a
 * code-ordered list that is built once under a lock from one read of the property, passed through
 * ValneVo.Sort with CompareCode(), and then returned to every later caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.opti.utilities
    {
    public partial class SelectableItem : SelectableObject, ICloneable
        {
        /// <summary>
        /// Identifier type codes paired with display labels, 85 entries in all, each created with
        /// the two-argument constructor.
        /// </summary>
        public static SelectableItem[] typecode
            {
            // There is no backing field, so each read constructs the array and every item again. A
            // caller may reorder or edit what it receives without affecting anyone else, but those
            // edits are gone on the next read, and a loop that reads this property repeatedly pays
            // for 85 new items each time.
            get
                {
                // The entries are only roughly alphabetical (DFN comes after DI, and JHN comes
                // before IND), so code that needs a strict order must sort the result itself. The
                // "NNxxx" entry is stored as that literal text, and nothing here replaces the xxx
                // with a country code.
                return new SelectableItem[]
                        {
                        new SelectableItem("AM", "American Express"),
                        new SelectableItem("AN", "Account number"),
                        new SelectableItem("ANON", "Anonymous identifier"),
                        new SelectableItem("ANC" , "Account number Creditor"),
                        new SelectableItem("AND" , "Account number debitor"),
                        new SelectableItem("ANT", "Temporary Account Number"),
                        new SelectableItem("APRN", "Advanced Practice Registered Nurse number"),
                        new SelectableItem("BA", "Bank Account Number"),
                        new SelectableItem("BC", "Bank Card Number"),
                        new SelectableItem("BR", "Birth registry number"),
                        new SelectableItem("BRN", "Breed Registry Number"),
                        new SelectableItem("CC", "Cost Center number"),
                        new SelectableItem("CY", "County number"),
                        new SelectableItem("DDS", "Dentist license number"),
                        new SelectableItem("DEA", "Drug Enforcement Administration registration number"),
                        new SelectableItem("DI", "Diners Club card"),
                        new SelectableItem("DFN", "Drug Furnishing or prescriptive authority Number"),
                        new SelectableItem("DL", "Drivers license number"),
                        new SelectableItem("DN", "Doctor number"),
                        new SelectableItem("DPM", "Podiatrist license number"),
                        new SelectableItem("DO", "Osteopathic License number"),
                        new SelectableItem("DR", "Donor Registration Number"),
                        new SelectableItem("DS", "Discover Card"),
                        new SelectableItem("EI", "Employee number"),
                        new SelectableItem("EN", "Employer number"),
                        new SelectableItem("FI", "Facility ID"),
                        new SelectableItem("GI", "Guarantor internal identifier"),
                        new SelectableItem("GL", "General ledger number"),
                        new SelectableItem("GN", "Guarantor external identifier"),
                        new SelectableItem("HC", "Health Card Number"),
                        new SelectableItem("JHN", "Jurisdictional health number (Canada)"),
                        new SelectableItem("IND", "Indigenous/Aboriginal"),
                        new SelectableItem("LI", "Labor and industries number"),
                        new SelectableItem("LN", "License number"),
                        new SelectableItem("LR", "Local Registry ID"),
                        new SelectableItem("MA", "Patient Medicaid number"),
                        new SelectableItem("MB", "Member Number"),
                        new SelectableItem("MC", "Patient\"s Medicare number"),
                        new SelectableItem("MCD", "Practitioner Medicaid number"),
                        new SelectableItem("MCN", "Microchip Number"),
                        new SelectableItem("MCR", "Practitioner Medicare number"),
                        new SelectableItem("MD", "Medical License number"),
                        new SelectableItem("MI", "Military ID number"),
                        new SelectableItem("MR", "Medical record number"),
                        new SelectableItem("MRT", "Temporary Medical Record Number"),
                        new SelectableItem("MS", "MasterCard"),
                        new SelectableItem("NE", "National employer identifier"),
                        new SelectableItem("NH", "National Health Plan Identifier"),
                        new SelectableItem("NI", "National unique individual identifier"),
                        new SelectableItem("NII", "National Insurance Organization Identifier"),
                        new SelectableItem("NIIP", "National Insurance Payor Identifier (Payor)"),
                        new SelectableItem("NNxxx", "National Person Identifier where the xxx is the ISO table 3166 3-character (alphabetic) country code"),
                        new SelectableItem("NP", "Nurse practitioner number"),
                        new SelectableItem("NPI", "National provider identifier"),
                        new SelectableItem("OD", "Optometrist license number"),
                        new SelectableItem("PA", "Physician Assistant number"),
                        new SelectableItem("PCN", "Penitentiary/correctional institution Number"),
                        new SelectableItem("PE", "Living Subject Enterprise Number"),
                        new SelectableItem("PEN", "Pension Number"),
                        new SelectableItem("PI", "Patient internal identifier"),
                        new SelectableItem("PN", "Person number"),
                        new SelectableItem("PNT", "Temporary Living Subject Number"),
                        new SelectableItem("PPN", "Passport number"),
                        new SelectableItem("PRC", "Permanent Resident Card Number"),
                        new SelectableItem("PRN", "Provider number"),
                        new SelectableItem("PT", "Patient external identifier"),
                        new SelectableItem("QA", "QA number"),
                        new SelectableItem("RI", "Resource identifier"),
                        new SelectableItem("RPH", "Pharmacist license number"),
                        new SelectableItem("RN", "Registered Nurse Number"),
                        new SelectableItem("RR", "Railroad Retirement number"),
                        new SelectableItem("RRI", "Regional registry ID"),
                        new SelectableItem("SL", "State license"),
                        new SelectableItem("SN", "Subscriber Number"),
                        new SelectableItem("SR", "State registry ID"),
                        new SelectableItem("SS", "Social Security number"),
                        new SelectableItem("TAX", "Tax ID number"),
                        new SelectableItem("TN", "Treaty Number/ (Canada)"),
                        new SelectableItem("U", "Unspecified identifier"),
                        new SelectableItem("UPIN", "Medicare/CMS (formerly HCFA)s Universal Physician Identification numbers"),
                        new SelectableItem("VN", "Visit number"),
                        new SelectableItem("VS", "VISA"),
                        new SelectableItem("WC", "WIC identifier"),
                        new SelectableItem("WCN", "Workers Comp Number"),
                        new SelectableItem("XX", "Organization identifier")
                        };
                }
            }

        /// <summary>
        /// Three eye-site codes, rebuilt on every read. "OD" also appears in typecode with a
        /// different label, so a code on its own does not show which list it came from.
        /// </summary>
        public static SelectableItem[] sites
            {
            get
                {
                return new SelectableItem[]
                        {
                        new SelectableItem("OS", "Left Eye"),
                        new SelectableItem("OD", "Right Eye"),
                        new SelectableItem("OU", "Both Eyes")
                        };
                }
            }


        /// <summary>
        /// Data-type codes with short labels, four entries, rebuilt on every read in the same way
        /// as the other vocabularies.
        /// </summary>
        public static SelectableItem[] cdctype
            {
            get
                {
                return new SelectableItem[]
                        {
                        new SelectableItem("SN", "Numeric"),
                        new SelectableItem("ST", "String"),
                        new SelectableItem("TX", "Text"),
                        new SelectableItem("TS", "Formatted Time String")
                        };
                }
            }


        /// <summary>
        /// Order type choices whose code is the first word of the label, so the code "Laboratory"
        /// displays as "Laboratory Order". The third code contains a slash, which any consumer that
        /// splits or escapes on '/' has to allow for.
        /// </summary>
        public static SelectableItem[] ordertype
            {
            get
                {
                return new SelectableItem[]
                        {
                        new SelectableItem("Medication", "Medication Order"),
                        new SelectableItem("Laboratory", "Laboratory Order"),
                        new SelectableItem("Radiology/Imaging", "Radiology/Imaging Order"),
                        };
                }
            }

        /// <summary>
        /// Priority codes, mostly single letters, plus "PRN", which also appears in times. The two
        /// lists are separate arrays, so equal codes in them are distinct instances.
        /// </summary>
        public static SelectableItem[] orderpriority
            {
            get
                {
                return new SelectableItem[]
                        {
                        new SelectableItem("PRN", "As needed"),
                        new SelectableItem("A", "ASAP"),
                        new SelectableItem("C", "Callback"),
                        new SelectableItem("P", "Preop"),
                        new SelectableItem("R", "Routine"),
                        new SelectableItem("S", "Stat"),
                        };
                }
            }

        /// <summary>
        /// Order status codes in the order written here, not sorted by code, with the single-letter
        /// "A" last. Because every read yields new instances, items taken from two different reads
        /// are never the same reference, even when their codes match.
        /// </summary>
        public static SelectableItem[] orderstatus
            {
            get
                {
                return new SelectableItem[]
                        {
                        new SelectableItem("ER", "Error, order not found"),
                        new SelectableItem("SC", "Pending/in process, scheduled"),
                        new SelectableItem("IP", "Pending/in process, unspecified"),
                        new SelectableItem("RP", "Order has been replaced"),
                        new SelectableItem("CM", "Order is completed"),
                        new SelectableItem("HD", "Order is on hold"),
                        new SelectableItem("CA", "Order was canceled"),
                        new SelectableItem("DC", "Order was discontinued"),
                        new SelectableItem("A", "Some, but not all, results available"),
                        };
                }
            }


        /// <summary>
        /// Dosing frequency abbreviations followed by time units. The first nine entries use the
        /// abbreviation as both code and label. The last six pair a lowercase singular code such as
        /// "minute" with a capitalized plural label such as "Minutes", so a lookup by code must use
        /// the lowercase form, not the label.
        /// </summary>
        public static SelectableItem[] times
            {
            get
                {
                return new SelectableItem[]
                        {
                        new SelectableItem("PRN", "PRN"),
                        new SelectableItem("QID", "QID"),
                        new SelectableItem("TID", "TID"),
                        new SelectableItem("BID", "BID"),
                        new SelectableItem("QD", "QD"),
                        new SelectableItem("AM", "AM"),
                        new SelectableItem("PM", "PM"),
                        new SelectableItem("HS", "HS"),
                        new SelectableItem("QOD", "QOD"),
                        new SelectableItem("minute", "Minutes"),
                        new SelectableItem("hour", "Hours"),
                        new SelectableItem("day", "Days"),
                        new SelectableItem("week", "Weeks"),
                        new SelectableItem("month", "Months"),
                        new SelectableItem("year", "Years"),
                        };
                }
            }


        /// <summary>
        /// Medication dose forms keyed by codes made of C followed by digits, listed in
        /// alphabetical order of label rather than of code. For example, AEROSOL (C42887) is first,
        /// while DRUG DELIVERY SYSTEM (C17423) comes much later. Every entry uses the
        /// three-argument constructor with the same dotted string as its third argument.
        /// </summary>
        public static SelectableItem[] medforms
            {
            get
                {
                // The array is rebuilt on every read, so getMedformsCodeSortedList reads this
                // property once and keeps the list built from that read instead of calling the
                // property again.
                return new SelectableItem[]
                {
                //We add 2.16.840.1.113883.3.26.1 to make sure that the form voc-version are in these forms and makes
                //it unic.   Only used for CodeSystemName 

                new SelectableItem("C42887", "AEROSOL", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42888", "AEROSOL, FOAM", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42960", "AEROSOL, METERED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42971", "AEROSOL, POWDER", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42889", "AEROSOL, SPRAY", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42892", "BAR, CHEWABLE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42890", "BEAD", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C43451", "BEAD, IMPLANT, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42891", "BLOCK", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C25158", "CAPSULE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42895", "CAPSULE, COATED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42896", "CAPSULE, COATED PELLETS", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42917", "CAPSULE, COATED, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42902", "CAPSULE, DELAYED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42904", "CAPSULE, DELAYED RELEASE PELLETS", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42916", "CAPSULE, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42928", "CAPSULE, FILM COATED, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42936", "CAPSULE, GELATIN COATED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42954", "CAPSULE, LIQUID FILLED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C45414", "CEMENT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42678", "CIGARETTE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60884", "CLOTH", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60891", "CONCENTRATE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42900", "CONE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42919", "CORE, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C28944", "CREAM", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60897", "CREAM, AUGMENTED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42901", "CRYSTAL", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C45415", "CULTURE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47890", "DIAPHRAGM", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C43525", "DISC", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42679", "DOUCHE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42763", "DRESSING", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C17423", "DRUG DELIVERY SYSTEM", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42912", "ELIXIR", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42913", "EMULSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42915", "ENEMA", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42929", "EXTRACT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60926", "FIBER, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42932", "FILM", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42920", "FILM, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42984", "FILM, SOLUBLE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60927", "FOR SOLUTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60928", "FOR SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60929", "FOR SUSPENSION, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42933", "GAS", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42934", "GEL", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42906", "GEL, DENTIFRICE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60930", "GEL, METERED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C48193", "GENERATOR", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42937", "GLOBULE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C45416", "GRAFT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42938", "GRANULE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42903", "GRANULE, DELAYED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42909", "GRANULE, EFFERVESCENT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42939", "GRANULE, FOR SOLUTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42940", "GRANULE, FOR SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42921", "GRANULE, FOR SUSPENSION, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42941", "GUM", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42894", "GUM, CHEWING", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42978", "GUM, RESIN", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42942", "IMPLANT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42944", "INHALANT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60931", "INJECTABLE, LIPOSOMAL", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42946", "INJECTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42914", "INJECTION, EMULSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42950", "INJECTION, LIPID COMPLEX", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42974", "INJECTION, POWDER, FOR SOLUTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42976", "INJECTION, POWDER, FOR SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42977", "INJECTION, POWDER, FOR SUSPENSION, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42959", "INJECTION, POWDER, LYOPHILIZED, FOR LIPOSOMAL SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42957", "INJECTION, POWDER, LYOPHILIZED, FOR SOLUTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42958", "INJECTION, POWDER, LYOPHILIZED, FOR SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42956", "INJECTION, POWDER, LYOPHILIZED, FOR SUSPENSION, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42945", "INJECTION, SOLUTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42899", "INJECTION, SOLUTION, CONCENTRATE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42995", "INJECTION, SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42926", "INJECTION, SUSPENSION, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42951", "INJECTION, SUSPENSION, LIPOSOMAL", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42988", "INJECTION, SUSPENSION, SONICATED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60933", "INSERT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42922", "INSERT, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47915", "INTRAUTERINE DEVICE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42947", "IRRIGANT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42948", "JELLY", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47916", "KIT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C45413", "LINER, DENTAL", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42949", "LINIMENT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42952", "LIPSTICK", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42953", "LIQUID", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60934", "LIQUID, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C29167", "LOTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60957", "LOTION, AUGMENTED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60958", "LOTION/SHAMPOO", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42955", "LOZENGE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C29269", "MOUTHWASH", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42965", "OIL", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42966", "OINTMENT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60984", "OINTMENT, AUGMENTED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47887", "PACKING", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42967", "PASTE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42907", "PASTE, DENTIFRICE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60985", "PASTILLE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42968", "PATCH", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42923", "PATCH, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42911", "PATCH, EXTENDED RELEASE, ELECTRICALLY CONTROLLED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42969", "PELLET", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42943", "PELLET, IMPLANTABLE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42918", "PELLETS, COATED, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C25394", "PILL", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42970", "PLASTER", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47913", "POULTICE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42972", "POWDER", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42908", "POWDER, DENTIFRICE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42973", "POWDER, FOR SOLUTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42975", "POWDER, FOR SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42961", "POWDER, METERED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60988", "RING", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42979", "RINSE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42980", "SALVE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42981", "SHAMPOO", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42982", "SHAMPOO, SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42983", "SOAP", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42986", "SOLUTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42898", "SOLUTION, CONCENTRATE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42987", "SOLUTION, FOR SLUSH", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60994", "SOLUTION, GEL FORMING / DROPS", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42935", "SOLUTION, GEL FORMING, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60992", "SOLUTION/ DROPS", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47912", "SPONGE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42989", "SPRAY", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42962", "SPRAY, METERED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42990", "SPRAY, SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42991", "STICK", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47914", "STRIP", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42993", "SUPPOSITORY", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42924", "SUPPOSITORY, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42994", "SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42925", "SUSPENSION, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60995", "SUSPENSION/ DROPS", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47889", "SUTURE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47898", "SWAB", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42996", "SYRUP", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42998", "TABLET", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42893", "TABLET, CHEWABLE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42897", "TABLET, COATED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C60997", "TABLET, COATED PARTICLES", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42905", "TABLET, DELAYED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42997", "TABLET, DELAYED RELEASE PARTICLES", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42910", "TABLET, EFFERVESCENT", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42927", "TABLET, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42931", "TABLET, FILM COATED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42930", "TABLET, FILM COATED, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C61004", "TABLET, FOR SOLUTION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C61005", "TABLET, FOR SUSPENSION", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42964", "TABLET, MULTILAYER", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42963", "TABLET, MULTILAYER, EXTENDED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42999", "TABLET, ORALLY DISINTEGRATING", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C61006", "TABLET, ORALLY DISINTEGRATING, DELAYED RELEASE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42985", "TABLET, SOLUBLE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C42992", "TABLET, SUGAR COATED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47892", "TAMPON", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C47897", "TAPE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C43000", "TINCTURE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C43001", "TROCHE", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C43002", "UNASSIGNED", "2.16.840.1.113883.3.26.1"),
                new SelectableItem("C43003", "WAFER", "2.16.840.1.113883.3.26.1")
                           
               };
            }
            }

        /// <summary>
        /// Returns the dose forms arranged by ValneVo.Sort with CompareCode(). The list is built
        /// the first time this method runs, and the same list object is returned on every later
        /// call. Because that instance is shared by all callers, a caller that adds, removes or
        /// reorders entries changes what every later caller sees.
        /// </summary>
        public static List<SelectableItem> getMedformsCodeSortedList()
            {
            //Best practices thread safety
            //https://www.codeproject.com/Articles/104238/How-To-Make-Instance-Initializers-Thread-Safe-in-C
            if (!medformsCodeSortedList_isInit)
                {
                // Only one thread at a time can build the list. Threads that found the flag unset
                // at the outer check wait here.
                lock (medformsCodeSortedList_lockObj)
                    {
                    // The flag is checked again inside the lock, so a thread that waited while
                    // another thread finished building does not build and sort a second list and
                    // replace the one already handed out.
                    if (!medformsCodeSortedList_isInit)
                        {
                        // Reads the medforms property exactly once, so the cached list is based on
                        // a single freshly built array.
                        medformsCodeSortedList = NORMETOArray.ToList(medforms);
                        // The list is passed by ref, so the call may reorder it in place or assign
                        // a different list to the field. Either way, the field holds the result
                        // once the call returns.
                        ValneVo.Sort(ref medformsCodeSortedList, CompareCode());
                        // The flag is set only after the list has been assigned and sorted, so the
                        // outer check skips the lock only once the finished list is in place.
                        medformsCodeSortedList_isInit = true;
                        }
                    }
                }
            // This line is reached only after the flag is true, either through the fast path or
            // after the locked block. The returned list is therefore the one built and sorted
            // above, and it is returned without locking on later calls.
            return medformsCodeSortedList;
            }


        /// <summary>
        /// Administration route codes, all sharing one dotted third argument, as the inline note
        /// records. Codes are short abbreviations such as "PO" for Oral and "IV" for Intravenous.
        /// Several of them also mean something else elsewhere in this class: "NP" and "SL" appear
        /// in typecode, and "SC" and "IP" appear in orderstatus. A code therefore has to be read
        /// together with the list it came from.
        /// </summary>
        public static SelectableItem[] medroutes
            {
            get
                {
                // The entries are not sorted by code or by label, and the list ends with "OTH" as
                // a catch-all, so a consumer that shows them in order gets that entry last.
                return new SelectableItem[]
                    {
                    //It is 2.16.840.1.113883.12.162

                    new SelectableItem("IO", "Intraocular", "2.16.840.1.113883.12.162"),
                    new SelectableItem("OP", "Ophthalmic", "2.16.840.1.113883.12.162"),
                    new SelectableItem("PO", "Oral", "2.16.840.1.113883.12.162"),
                    new SelectableItem("AP", "Apply Externally", "2.16.840.1.113883.12.162"),
                    new SelectableItem("B", "Buccal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("DT", "Dental", "2.16.840.1.113883.12.162"),
                    new SelectableItem("ET", "Endotrachial Tube", "2.16.840.1.113883.12.162"),
                    new SelectableItem("EP", "Epidural", "2.16.840.1.113883.12.162"),
                    new SelectableItem("GTT", "Gastrostomy Tube", "2.16.840.1.113883.12.162"),
                    new SelectableItem("GU", "GU Irrigant", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IMR", "Immerse (Soak) Body Part", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IH", "Inhalation", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IA", "Intra-arterial", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IB", "Intrabursal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IC", "Intracardiac", "2.16.840.1.113883.12.162"),
                    new SelectableItem("ICV", "Intracervical (uterus)", "2.16.840.1.113883.12.162"),
                    new SelectableItem("ID", "Intradermal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IHA", "Intrahepatic Artery", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IM", "Intramuscular", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IN", "Intranasal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IP", "Intraperitoneal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IS", "Intrasynovial", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IT", "Intrathecal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IU", "Intrauterine", "2.16.840.1.113883.12.162"),
                    new SelectableItem("IV", "Intravenous", "2.16.840.1.113883.12.162"),
                    new SelectableItem("MTH", "Mouth/Throat", "2.16.840.1.113883.12.162"),
                    new SelectableItem("MM", "Mucous Membrane", "2.16.840.1.113883.12.162"),
                    new SelectableItem("NS", "Nasal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("NP", "Nasal Prongs", "2.16.840.1.113883.12.162"),
                    new SelectableItem("NG", "Nasogastric", "2.16.840.1.113883.12.162"),
                    new SelectableItem("NT", "Nasotrachial Tube", "2.16.840.1.113883.12.162"),
                    new SelectableItem("OT", "Otic", "2.16.840.1.113883.12.162"),
                    new SelectableItem("PF", "Perfusion", "2.16.840.1.113883.12.162"),
                    new SelectableItem("RM", "Rebreather Mask", "2.16.840.1.113883.12.162"),
                    new SelectableItem("PR", "Rectal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("SD", "Soaked Dressing", "2.16.840.1.113883.12.162"),
                    new SelectableItem("SC", "Subcutaneous", "2.16.840.1.113883.12.162"),
                    new SelectableItem("SL", "Sublingual", "2.16.840.1.113883.12.162"),
                    new SelectableItem("TP", "Topical", "2.16.840.1.113883.12.162"),
                    new SelectableItem("TRA", "Tracheostomy", "2.16.840.1.113883.12.162"),
                    new SelectableItem("TD", "Transdermal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("TL", "Translingual", "2.16.840.1.113883.12.162"),
                    new SelectableItem("UR", "Urethral", "2.16.840.1.113883.12.162"),
                    new SelectableItem("VG", "Vaginal", "2.16.840.1.113883.12.162"),
                    new SelectableItem("VM", "Ventimask", "2.16.840.1.113883.12.162"),
                    new SelectableItem("WND", "Wound", "2.16.840.1.113883.12.162"),
                    new SelectableItem("OTH", "Other/Miscellaneous", "2.16.840.1.113883.12.162")
                    };
                }
            }

        /// <summary>
        /// Eight administration routes whose codes are C followed by digits, all sharing a dotted
        /// third argument that differs from the one in medroutes. Each label ends in " - NCIT",
        /// which keeps an entry such as "Oral - NCIT" distinguishable from the "Oral" in medroutes
        /// when both lists are shown together.
        /// </summary>
        public static SelectableItem[] routeOfAdministrationNcit
            {
            get
                {
                // The entries are not in code order (C38238, then C28161, then C38284), so the
                // code-ordered view is available only through
                // getRouteOfAdministrationNcitCodeSortedList.
                return new SelectableItem[]
                    {
                    new SelectableItem("C38238", "Intradermal - NCIT", "2.16.840.1.113883.6.88"),
                    new SelectableItem("C28161", "Intramuscular - NCIT", "2.16.840.1.113883.6.88"),
                    new SelectableItem("C38284", "Nasal - NCIT", "2.16.840.1.113883.6.88"),
                    new SelectableItem("C38276", "Intravenous - NCIT", "2.16.840.1.113883.6.88"),
                    new SelectableItem("C38288", "Oral - NCIT", "2.16.840.1.113883.6.88"),
                    new SelectableItem("C38676", "Percutaneous - NCIT", "2.16.840.1.113883.6.88"),
                    new SelectableItem("C38299", "Subcutaneous - NCIT", "2.16.840.1.113883.6.88"),
                    new SelectableItem("C38305", "Transdermal - NCIT", "2.16.840.1.113883.6.88"),
                    };
                }
            }

        /// <summary>
        /// Uses the same lazy, locked, one-time build as getMedformsCodeSortedList, but applied to
        /// routeOfAdministrationNcit with its own flag, lock object and cached field. Building one
        /// of the two lists therefore never waits on the other. The eight items are returned as one
        /// shared list, so changes a caller makes to it persist for all later calls.
        /// </summary>
        public static List<SelectableItem> getRouteOfAdministrationNcitCodeSortedList()
            {
            //Best practices thread safety
            //https://www.codeproject.com/Articles/104238/How-To-Make-Instance-Initializers-Thread-Safe-in-C
            if (!routeOfAdministrationNcitCodeSortedList_isInit)
                {
                // Serializes the first build so that threads racing on an unset flag do not each
                // sort their own list.
                lock (routeOfAdministrationNcitCodeSortedList_lockObj)
                    {
                    // The second check lets a thread that waited for the lock return the list
                    // another thread has just finished, instead of rebuilding it.
                    if (!routeOfAdministrationNcitCodeSortedList_isInit)
                        {
                        // Takes a single fresh read of routeOfAdministrationNcit as the source of
                        // the cached list.
                        routeOfAdministrationNcitCodeSortedList = NORMETOArray.ToList(routeOfAdministrationNcit);
                        // The list is passed by ref, so the field ends up holding whatever list
                        // the call leaves in it, whether it was reordered in place or replaced.
                        ValneVo.Sort(ref routeOfAdministrationNcitCodeSortedList, CompareCode());
                        // The flag is set only after the sort has completed, so the unlocked outer
                        // check never skips the build while the list is still incomplete.
                        routeOfAdministrationNcitCodeSortedList_isInit = true;
                        }
                    }
                }
            // The flag is always true at this point, so the cached list has already been built and
            // sorted by this call or an earlier one.
            return routeOfAdministrationNcitCodeSortedList;
            }

        }
    }
