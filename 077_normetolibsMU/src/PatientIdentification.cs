/*
 * Holds a patient's identifying fields (account id, name parts, birth date, sex) together with its
 * Patient entity, and provides comparers for sorting such records. Each static Compare accessor
 * creates its comparer on first call and returns that same instance afterwards. Each comparer
 * class forwards Compare to a static CompareStatic, which lets the combined name comparer reuse
 * the single-field ones.
 */
using normeto.opti.utilities;
using System.Collections.Generic;
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
    public class PatientIdentification
    {
        public int acctid;
        public string firstName;
        public string middleName;
        public string lastName;
        /// <summary>
        /// dateOfBirth and sex are nullable, and none of the comparers here read them.
        /// </summary>
        public DateTime? dateOfBirth;
        public char? sex;

        /// <summary>
        /// Reference to the matching entity; no comparer uses it.
        /// </summary>
        public Patient patientEntity;

        // Comparers

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<PatientIdentification> AcctidComparer;

        /// <summary>
        /// Cached comparer instances, one per accessor, filled on first use. Because they are
        /// static, every PatientIdentification shares them.
        /// </summary>
        [NonSerialized]
        private static IComparer<PatientIdentification> LastNameComparer;

        [NonSerialized]
        private static IComparer<PatientIdentification> FirstNameComparer;

        [NonSerialized]
        private static IComparer<PatientIdentification> MiddleNameComparer;

        [NonSerialized]
        private static IComparer<PatientIdentification> LastFirstMiddleNameComparer;

        /// <summary>
        /// Stores each argument as given, with no checks.
        /// </summary>
        public PatientIdentification(int acctid, string firstName, string middleName, string lastName, DateTime? dateOfBirth, char? sex, Patient patientEntity)
        {
            this.acctid = acctid;
            this.firstName = firstName;
            this.middleName = middleName;
            this.lastName = lastName;
            this.dateOfBirth = dateOfBirth;
            this.sex = sex;
            this.patientEntity = patientEntity;
        }

        /// <summary>
        /// Lazy creation without a lock: two threads calling at once may each create an instance,
        /// and either may stay cached. The comparers hold no fields, so both order the same way.
        /// </summary>
        public static IComparer<PatientIdentification> CompareAcctid()
        {
            if (PatientIdentification.AcctidComparer == null)
                PatientIdentification.AcctidComparer = new PatientIdentification.ComparerClasses.CompareAcctid();

            return PatientIdentification.AcctidComparer;
        }

        public static IComparer<PatientIdentification> CompareLastName()
        {
            if (PatientIdentification.LastNameComparer == null)
                PatientIdentification.LastNameComparer = new PatientIdentification.ComparerClasses.CompareLastName();

            return PatientIdentification.LastNameComparer;
        }

        public static IComparer<PatientIdentification> CompareFirstName()
        {
            if (PatientIdentification.FirstNameComparer == null)
                PatientIdentification.FirstNameComparer = new PatientIdentification.ComparerClasses.CompareFirstName();

            return PatientIdentification.FirstNameComparer;
        }

        public static IComparer<PatientIdentification> CompareMiddleName()
        {
            if (PatientIdentification.MiddleNameComparer == null)
                PatientIdentification.MiddleNameComparer = new PatientIdentification.ComparerClasses.CompareMiddleName();

            return PatientIdentification.MiddleNameComparer;
        }

        public static IComparer<PatientIdentification> CompareLastFirstMiddleName()
        {
            if (PatientIdentification.LastFirstMiddleNameComparer == null)
                PatientIdentification.LastFirstMiddleNameComparer = new PatientIdentification.ComparerClasses.CompareLastFirstMiddleName();

            return PatientIdentification.LastFirstMiddleNameComparer;
        }

        public class ComparerClasses
        {
            public ComparerClasses()
            {
            }

            public class CompareAcctid : IComparer<PatientIdentification>
            {
                public int Compare(PatientIdentification a, PatientIdentification b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by acctid with int.CompareTo, so 3 sorts before 12. A null a or b throws
                /// NullReferenceException when its field is read.
                /// </summary>
                public static int CompareStatic(PatientIdentification a, PatientIdentification b)
                {
                    return a.acctid.CompareTo(b.acctid);
                }
            }

            public class CompareLastName : IComparer<PatientIdentification>
            {
                public int Compare(PatientIdentification a, PatientIdentification b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(PatientIdentification a, PatientIdentification b)
                {
                    // String.Compare with no options is culture-sensitive; a null name sorts
                    // before any non-null one, and two nulls compare equal.
                    return String.Compare(a.lastName, b.lastName);
                }
            }

            public class CompareFirstName : IComparer<PatientIdentification>
            {
                public int Compare(PatientIdentification a, PatientIdentification b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(PatientIdentification a, PatientIdentification b)
                {
                    return String.Compare(a.firstName, b.firstName);
                }
            }

            public class CompareMiddleName : IComparer<PatientIdentification>
            {
                public int Compare(PatientIdentification a, PatientIdentification b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(PatientIdentification a, PatientIdentification b)
                {
                    return String.Compare(a.middleName, b.middleName);
                }
            }

            public class CompareLastFirstMiddleName : IComparer<PatientIdentification>
            {
                public int Compare(PatientIdentification a, PatientIdentification b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Order is last name, then middle name, then first name. Example: both last names
                /// "B", middle names "X" and "Y", first names "Z" and "A"; the middle names decide,
                /// so the first record sorts first even though its first name comes later.
                /// </summary>
                public static int CompareStatic(PatientIdentification a, PatientIdentification b)
                {
                    int compareVal = CompareLastName.CompareStatic(a, b);
                    if (compareVal != 0)
                        return compareVal;

                    compareVal = CompareMiddleName.CompareStatic(a, b);
                    if (compareVal != 0)
                        return compareVal;

                    return CompareFirstName.CompareStatic(a, b);
                }
            }
        }
    }
}
