/*
 * Holds one insurance coverage entry for a patient as a bindable object. Each setter except Index
 * raises PropertyChanged with its own property name, so bound views refresh when a value changes.
 * Most properties carry a FieldType attribute that pairs them with a Patient.ifields value. Name
 * is filled lazily from the insurance lookup keyed by Insid. Clone produces a shallow copy for
 * editing or comparison.
 */
using normeto.opti.utilities;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace normeto.libs
{
    public class PatientInsurance : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Index is the only property whose setter raises no PropertyChanged, so a bound view will
        /// not notice a changed position.
        /// </summary>
        public int Index { get { return index; } set { index = value; } }

        /// <summary>
        /// An Insid of zero turns off the Name lookup below, so zero works as "no insurance chosen"
        /// for display purposes.
        /// </summary>
        [FieldType(Patient.ifields.insid)]
        public int Insid { get { return insid; } set { insid = value; OnPropertyChanged(); } }

        /// <summary>
        /// When name is null or empty and insid is nonzero, the getter asks
        /// NORMETOAdmin.Admin.getInsurance for the record and caches its Name; for example, insid 5
        /// with no name triggers one lookup, then later reads return the cached text. If the lookup
        /// returns null, nothing is stored and the next read tries again. Filling the cache raises
        /// no PropertyChanged, and changing Insid does not clear an already cached name.
        /// </summary>
        public string Name { get { if (string.IsNullOrEmpty(name) && insid != 0) { Insurance ins = NORMETOAdmin.Admin.getInsurance(insid); if (ins != null) name = ins.Name; } return name; } set { name = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_startDateTime)]
        public DateTime? StartDateTime { get { return startDateTime; } set { startDateTime = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.insplanid)]
        public int Plan_ID { get { return plan_ID; } set { plan_ID = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.patient_id)]
        public string Patient_ID { get { return patient_ID; } set { patient_ID = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.policy_group)]
        public string Policy_Group { get { return policy_Group; } set { policy_Group = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.copay)]
        public string Copay { get { return copay; } set { copay = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.auth_number)]
        public string Authorization { get { return authorization; } set { authorization = value; OnPropertyChanged(); } }

        /// <summary>
        /// Authorization_Expiration, Allotment_Effective and Allotment_Expiration are kept as
        /// strings, unlike StartDateTime and Insured_DOB, so no date parsing or validation happens
        /// here.
        /// </summary>
        [FieldType(Patient.ifields.auth_expire_date)]
        public string Authorization_Expiration { get { return authorization_Expiration; } set { authorization_Expiration = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_allot)]
        public string Allotment_Amount { get { return allotment_Amount; } set { allotment_Amount = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_allotEff)]
        public string Allotment_Effective { get { return allotment_Effective; } set { allotment_Effective = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_allotExp)]
        public string Allotment_Expiration { get { return allotment_Expiration; } set { allotment_Expiration = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.notes)]
        public string Notes { get { return notes; } set { notes = value; OnPropertyChanged(); } }

        /// <summary>
        /// PrimaryOnAccount is a plain flag on this entry; nothing in this class enforces that only
        /// one insurance on an account has it set.
        /// </summary>
        [FieldType(Patient.ifields.p_primary_on_account)]
        public bool PrimaryOnAccount { get { return primaryOnAccount; } set { primaryOnAccount = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.acctid)]
        public int Acctid { get { return acctid; } set { acctid = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_name)]
        public string Insured_Name { get { return insured_Name; } set { insured_Name = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_address)]
        public string Insured_Address { get { return insured_Address; } set { insured_Address = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_city)]
        public string Insured_City { get { return insured_City; } set { insured_City = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_state)]
        public string Insured_State { get { return insured_State; } set { insured_State = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_zip)]
        public string Insured_Zip { get { return insured_Zip; } set { insured_Zip = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_ph)]
        public string Insured_Phone { get { return insured_Phone; } set { insured_Phone = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_bd)]
        public DateTime? Insured_DOB { get { return insured_DOB; } set { insured_DOB = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_sex)]
        public string Insured_Sex { get { return insured_Sex; } set { insured_Sex = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_employer)]
        public string Insured_Employer { get { return insured_Employer; } set { insured_Employer = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_InsRelation)]
        public string Insured_Relationship { get { return insured_Relationship; } set { insured_Relationship = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_sig)]
        public string Insured_Signature { get { return insured_Signature; } set { insured_Signature = value; OnPropertyChanged(); } }

        [FieldType(Patient.ifields.p_ssn)]
        public string Insured_SSN { get { return insured_SSN; } set { insured_SSN = value; OnPropertyChanged(); } }
        #endregion

        #region Constructors
        public PatientInsurance()
        {
        }

        /// <summary>
        /// Every argument goes through its property setter, so the notification path runs. No
        /// handler can be attached yet, so no event is seen. Index and Name are not parameters;
        /// Name resolves from Insid on first read. Arguments must be supplied in the declared
        /// order. Several adjacent strings share a type, so swapped values compile silently.
        /// </summary>
        public PatientInsurance(int insid, DateTime? startDateTime, int pland_ID, string patient_ID, string policy_Group, string copay, string authorization, string authorization_Expiration, string allotment_Amount, string allotment_Effective, string allotment_Expiration, string notes, bool primaryOnAccount, int acctid, string insured_Name, string insured_Address, string insured_City, string insured_State, string insured_Zip, string insured_Phone, DateTime? insured_DOB, string insured_Sex, string insured_Employer, string insured_Relationship, string insured_Signature, string insured_SSN)
        {
            Insid = insid;
            StartDateTime = startDateTime;
            Plan_ID = pland_ID;
            Patient_ID = patient_ID;
            Policy_Group = policy_Group;
            Copay = copay;
            Authorization = authorization;
            Authorization_Expiration = authorization_Expiration;
            Allotment_Amount = allotment_Amount;
            Allotment_Effective = allotment_Effective;
            Allotment_Expiration = allotment_Expiration;
            Notes = notes;
            PrimaryOnAccount = primaryOnAccount;
            Acctid = acctid;
            Insured_Name = insured_Name;
            Insured_Address = insured_Address;
            Insured_City = insured_City;
            Insured_State = insured_State;
            Insured_Zip = insured_Zip;
            Insured_Phone = insured_Phone;
            Insured_DOB = insured_DOB;
            Insured_Sex = insured_Sex;
            Insured_Employer = insured_Employer;
            Insured_Relationship = insured_Relationship;
            Insured_Signature = insured_Signature;
            Insured_SSN = insured_SSN;
        }
        #endregion

        #region Base implementation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills name with the calling member, so the Copay setter reports "Copay"
        /// without passing it explicitly; an explicit argument would override that.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            // The null-conditional call skips raising when no handler is subscribed, which is the
            // case throughout construction.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public PatientInsurance Clone()
        {
            // MemberwiseClone copies every field, including the cached name and the
            // compiler-generated delegate behind PropertyChanged, so the copy raises events to the
            // same subscribers as the original. Strings and nullable DateTime values cannot be
            // changed in place, so edits to the copy do not affect the original.
            return (PatientInsurance)this.MemberwiseClone();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Position of this entry in whatever list holds it; it is set only through Index and never
        /// raises a change event.
        /// </summary>
        private int index;
        private int insid;
        /// <summary>
        /// Cache for the insurance name; empty or null means "not looked up yet" whenever insid is
        /// nonzero.
        /// </summary>
        private string name;
        private DateTime? startDateTime;
        private int plan_ID;
        private string patient_ID;
        private string policy_Group;
        private string copay;
        private string authorization;
        private string authorization_Expiration;
        private string allotment_Amount;
        private string allotment_Effective;
        private string allotment_Expiration;
        private string notes;
        /// <summary>
        /// Backing value for PrimaryOnAccount; defaults to false for objects built with the empty
        /// constructor.
        /// </summary>
        private bool primaryOnAccount;
        private int acctid;
        private string insured_Name;
        private string insured_Address;
        private string insured_City;
        private string insured_State;
        private string insured_Zip;
        private string insured_Phone;
        /// <summary>
        /// Nullable so that an unknown date of birth stays null instead of DateTime.MinValue.
        /// </summary>
        private DateTime? insured_DOB;
        private string insured_Sex;
        private string insured_Employer;
        private string insured_Relationship;
        private string insured_Signature;
        private string insured_SSN;
        #endregion
    }
}
