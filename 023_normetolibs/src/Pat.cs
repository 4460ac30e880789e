/*
 * Carries a patient's identifying, contact, balance and HL7 update data as public fields, and
 * provides reusable comparers for sorting patients by account id or by name. Instances are filled
 * through the long constructors or copied from a Patient by fromPatient. Each Compare… factory
 * creates its comparer on the first call, keeps it in a static field and returns that same
 * instance afterwards. The nested comparer classes expose static CompareStatic methods, so the
 * combined name comparer can chain the single-field ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using System.Collections;

namespace normeto.libs
{
    public class Pat
    {
        public int acctid;
        public bool active;
        public Nullable<DateTime> birthday;
        public int eppointid;
        public int familyid;
        public string patient_address1;
        public string patient_first_name;
        public string patient_last_name;
        public string patient_middle_name;
        public string patient_nickname;
        public string patient_suffix;
        public string patient_title;
        public char patient_sex;
        public string phone;
        public string ssn;
        public long balance;
        public Nullable<DateTime> lastexam;
        public bool updated;
        public int locid;
        /// <summary>
        /// Set only by the longer constructor; fromPatient and the shorter constructor leave it at
        /// the default char value '\0'.
        /// </summary>
        public char updateTypeHL7;
        public Nullable<DateTime> updateDateHL7;
        public int mergedAcctid;
        public long ins_balance;
        public bool invalid;
        public string eyecareLeadersHl7PatId;

        /// <summary>
        /// These comparer caches start null and are filled lazily by the matching Compare… factory
        /// methods; they are static, so every Pat shares them.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<Pat> AcctidComparer;
        [NonSerialized]
        private static IComparer<Pat> LastNameComparer;
        [NonSerialized]
        private static IComparer<Pat> FirstNameComparer;
        [NonSerialized]
        private static IComparer<Pat> MiddleNameComparer;
        [NonSerialized]
        private static IComparer<Pat> LastFirstMiddleNameComparer;

        /// <summary>
        /// Leaves every field at its default: numbers zero, flags false, strings and dates null.
        /// </summary>
        public Pat()
        { }

        /// <summary>
        /// Copies the nineteen arguments into the matching fields; patient_sex, mergedAcctid,
        /// invalid, eyecareLeadersHl7PatId and the HL7 fields keep their defaults.
        /// </summary>
        public Pat(int acctid, int familyid, string patient_title, string patient_last_name,
                    string patient_first_name, string patient_middle_name, string patient_suffix,
                    Nullable<DateTime> birthday, string ssn, string patient_nickname, string phone, bool active, bool updated,
                    string patient_address1, int _eppointid, long _balance, Nullable<DateTime> _last_exam, int _locid, long _ins_balance)
        {
            this.familyid = familyid; this.patient_title = patient_title; this.patient_last_name = patient_last_name;
            this.patient_first_name = patient_first_name; this.patient_middle_name = patient_middle_name; this.patient_suffix = patient_suffix;
            this.birthday = birthday; this.ssn = ssn; this.acctid = acctid;
            this.patient_nickname = patient_nickname; this.phone = phone;
            this.active = active; this.updated = updated;
            this.patient_address1 = patient_address1; this.eppointid = _eppointid;
            this.balance = _balance; this.lastexam = _last_exam;
            this.locid = _locid; this.ins_balance = _ins_balance;
        }
        /// <summary>
        /// Runs the nineteen-argument constructor first, then adds the HL7 update type and date.
        /// </summary>
        public Pat(int acctid, int familyid, string patient_title, string patient_last_name,
                    string patient_first_name, string patient_middle_name, string patient_suffix,
                    Nullable<DateTime> birthday, string ssn, string patient_nickname, string phone, bool active, bool updated,
                    string patient_address1, int _eppointid, long _balance, Nullable<DateTime> _last_exam, int _locid, long _ins_balance,
                    char _updateTypeHL7, Nullable<DateTime> _updateDateHL7)
            : this(acctid, familyid, patient_title, patient_last_name, patient_first_name, patient_middle_name, patient_suffix,
                 birthday, ssn, patient_nickname, phone, active, updated, patient_address1, _eppointid, _balance,
                 _last_exam, _locid, _ins_balance)
        {
            this.updateTypeHL7 = _updateTypeHL7;
            this.updateDateHL7 = _updateDateHL7;
        }

        /// <summary>
        /// Returns null for a null Patient; otherwise maps its fields, taking phone from
        /// patient_home_phone and familyid from family_id, and leaves the HL7 fields unset because
        /// it calls the shorter constructor.
        /// </summary>
        public static Pat fromPatient(Patient p)
        {
            if (p == null)
                return null;
            else
                return new Pat(p.acctid, p.family_id, p.patient_title, p.patient_last_name, p.patient_first_name, p.patient_middle_name, p.patient_suffix,
                                 p.birthday, p.ssn, p.patient_nickname, p.patient_home_phone, p.active, p.updated, p.patient_address1, p.eppointid, p.balance,
                                     p.last_exam, p.locid, p.ins_balance);
        }

        /// <summary>
        /// Returns the shared account-id comparer, creating it on the first call; later calls get
        /// the same instance.
        /// </summary>
        public static IComparer<Pat> CompareAcctid()
        {
            if (AcctidComparer == null)
                AcctidComparer = new ComparerClasses.CompareAcctid();
            return AcctidComparer;
        }

        public static IComparer<Pat> CompareLastName()
        {
            if (LastNameComparer == null)
                LastNameComparer = new ComparerClasses.CompareLastName();
            return LastNameComparer;
        }

        public static IComparer<Pat> CompareFirstName()
        {
            if (FirstNameComparer == null)
                FirstNameComparer = new ComparerClasses.CompareFirstName();
            return FirstNameComparer;
        }

        public static IComparer<Pat> CompareMiddleName()
        {
            if (MiddleNameComparer == null)
                MiddleNameComparer = new ComparerClasses.CompareMiddleName();
            return MiddleNameComparer;
        }

        public static IComparer<Pat> CompareLastFirstMiddleName()
        {
            if (LastFirstMiddleNameComparer == null)
                LastFirstMiddleNameComparer = new ComparerClasses.CompareLastFirstMiddleName();
            return LastFirstMiddleNameComparer;
        }




        /// <summary>
        /// Groups the IComparer implementations; each delegates Compare to its static
        /// CompareStatic, so callers can use either form.
        /// </summary>
        public class ComparerClasses
        {
            /// <summary>
            /// Orders by acctid numerically, so accounts 5 and 9 compare negative; neither argument
            /// may be null because the field is read directly.
            /// </summary>
            public class CompareAcctid : IComparer<Pat>
            {
                public int Compare(Pat a, Pat b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Pat a, Pat b)
                {
                    return (a.acctid.CompareTo(b.acctid));
                }
            }

            public class CompareLastName : IComparer<Pat>
            {
                public int Compare(Pat a, Pat wleB)
                {
                    return CompareStatic(a, wleB);
                }
                /// <summary>
                /// String.Compare is culture-sensitive and case-sensitive and ranks a null string
                /// before any non-null one, so patients without a last name sort first.
                /// </summary>
                public static int CompareStatic(Pat a, Pat b)
                {
                    return String.Compare(a.patient_last_name, b.patient_last_name);
                }
            }

            public class CompareFirstName : IComparer<Pat>
            {
                public int Compare(Pat a, Pat b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Pat a, Pat b)
                {
                    return String.Compare(a.patient_first_name, b.patient_first_name);
                }
            }

            public class CompareMiddleName : IComparer<Pat>
            {
                public int Compare(Pat a, Pat b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Pat a, Pat b)
                {
                    return String.Compare(a.patient_middle_name, b.patient_middle_name);
                }
            }

            public class CompareLastFirstMiddleName : IComparer<Pat>
            {
                public int Compare(Pat a, Pat b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Compares last name, then middle name, then first name, and returns at the first
                /// non-zero result; for two Smiths with middle names Ann and Bob, the middle names
                /// give a negative result and the first names are never compared.
                /// </summary>
                public static int CompareStatic(Pat a, Pat b)
                {
                    int retVal = ComparerClasses.CompareLastName.CompareStatic(a, b);
                    if (retVal != 0)
                        return retVal;
                    retVal = ComparerClasses.CompareMiddleName.CompareStatic(a, b);
                    if (retVal != 0)
                        return retVal;
                    return ComparerClasses.CompareFirstName.CompareStatic(a, b);

                }
            }
        }
    }


}
