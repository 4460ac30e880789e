/*
 * Models a patient record. The ordinary columns of the patients table are held as fields. Many
 * further account, billing and insurance values live in the xml string and are read and written
 * through short letter keys derived from the pfields and ifields enums. Reads fill the object
 * through setMemberFromSqlValue or getListFromRowValColl, and writes take their values from
 * getBaseSqlValues and getDerivedSqlValues; an inserted row's acctid is found again by the
 * insert_guid and created_datetime the insert stored. ListContainer builds the select conditions,
 * including a loose name search. The remaining methods format names, addresses and phones for
 * display, compare patients field by field with a change log, and wire WinForms text boxes that
 * share one static delete flag.
 */
namespace normeto.libs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Management;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using static IxdeLor;
    using Newtonsoft.Json;
    using normeto.opti.utilities;

    /// <summary>
    /// Fields are public and can be set directly without raising PropertyChanged; only the wrapping
    /// properties raise it. The xml string, acctid, locid, lastModifiedDateTime and the insert guid
    /// and created time used below are members of NORMETOObject, and the class reads and writes
    /// them as its own.
    /// </summary>
    [Serializable]
    public class Patient : NORMETOObject, IComparable<Patient>, I_AuditLog_Data, I_ObjectReflection, INotifyPropertyChanged
    {
        /// <summary>
        /// Each Description is a column name in the patients table. getListFromRowValColl casts a
        /// column value's enumInt straight to this enum, so the ordinals must line up with the
        /// numbers that fill enumInt, and inserting a member in the middle shifts every later one.
        /// selectNameMisspellMatching takes the first name, last name and birthday column names
        /// from these descriptions through MeldeVo.GetEnumDescription.
        /// </summary>
        public enum SqlTableFields
        {
            [System.ComponentModel.Description("acctid")]
            Acctid,
            [System.ComponentModel.Description("family_id")]
            FamilyId,
            [System.ComponentModel.Description("patient_last_name")]
            LastName,
            [System.ComponentModel.Description("patient_first_name")]
            FirstName,
            [System.ComponentModel.Description("patient_middle_name")]
            MiddleName,
            [System.ComponentModel.Description("patient_address1")]
            Address1,
            [System.ComponentModel.Description("patient_address2")]
            Address2,
            [System.ComponentModel.Description("patient_city")]
            City,
            [System.ComponentModel.Description("patient_state")]
            State,
            [System.ComponentModel.Description("patient_zip")]
            Zip,
            [System.ComponentModel.Description("patient_sex")]
            Sex,
            [System.ComponentModel.Description("patient_suffix")]
            Suffix,
            [System.ComponentModel.Description("patient_title")]
            Title,
            [System.ComponentModel.Description("patient_home_phone")]
            HomePhone,
            [System.ComponentModel.Description("patient_work_phone")]
            WorkPhone,
            [System.ComponentModel.Description("patient_nickname")]
            Nickname,
            [System.ComponentModel.Description("ssn")]
            SSN,
            [System.ComponentModel.Description("birthday")]
            Birthday,
            [System.ComponentModel.Description("balance")]
            Balance,
            [System.ComponentModel.Description("xml")]
            XML,
            /// <summary>
            /// getListFromRowValColl accepts this column but stores nothing for it.
            /// </summary>
            [System.ComponentModel.Description("day")]
            Day,
            [System.ComponentModel.Description("ins_balance")]
            InsuranceBalance,
            [System.ComponentModel.Description("last_update")]
            LastUpdate,
            [System.ComponentModel.Description("active")]
            Active,
            [System.ComponentModel.Description("recall_type")]
            RecallType,
            [System.ComponentModel.Description("eppointid")]
            EAppointmentId,
            [System.ComponentModel.Description("ws_updated")]
            WebServerUpdated,
            [System.ComponentModel.Description("last_exam")]
            LastExam,
            [System.ComponentModel.Description("last_paid")]
            LastPaid,
            [System.ComponentModel.Description("last_frame")]
            LastFrame,
            [System.ComponentModel.Description("last_cl")]
            LastContactLens,
            [System.ComponentModel.Description("locid")]
            LocId,
            [System.ComponentModel.Description("patient_name_type")]
            NameType,
            [System.ComponentModel.Description("patient_countyparish_code")]
            CountyParishCode,
            [System.ComponentModel.Description("last_update_date_hl7")]
            LastUpdateDateHL7,
            [System.ComponentModel.Description("last_update_type_hl7")]
            LastUpdateTypeHL7,
            [System.ComponentModel.Description("last_update_mergedacct_hl7")]
            LastUpdateMergedAcctHL7,
            [System.ComponentModel.Description("deathIndicator")]
            DeathIndicator,
            [System.ComponentModel.Description("deathDateTime")]
            DeathDateTime,
            [System.ComponentModel.Description("hl7OptinIndicator")]
            HL7OptInIndicator,
            [System.ComponentModel.Description("hl7OptinDateTime")]
            HL7OptInDateTime,            
            [System.ComponentModel.Description("authusers")]
            AuthUsers,
            [System.ComponentModel.Description("update_ccd_hl7")]
            UpdateCcdHl7,
            [System.ComponentModel.Description("patient_hl7_xml")]
            PatientHl7Xml,
            [System.ComponentModel.Description("patient_birth_time")]
            PatientBirthTime,
            [System.ComponentModel.Description("is_test_patient")]
            IsTestPatient,
            [System.ComponentModel.Description("eyecare_leaders_hl7_patient_id")]
            EyecareLeadersHl7PatientId,
            [System.ComponentModel.Description("mi7_hl7_patient_id")]
            MI7Hl7PatientId,
        }


        /// <summary>
        /// Each member's ordinal becomes an xml key through getPattern: 0 to 25 give 'a' to 'z', 26
        /// to 51 give 'A' to 'Z', and 52 on give a doubled capital. So billing_city (5) is "f",
        /// addressSame (36) is "K" and cellPhone (64) is "MM". The letter keys used directly
        /// elsewhere in this class, such as "n", "LL" or "UU", are these same keys, so changing an
        /// ordinal renames a stored key.
        /// </summary>
        public enum pfields
        {
            billing_last_name,
            billing_first_name,
            billing_middle_initial,
            billing_address1,
            billing_address2,
            billing_city,
            billing_state,
            billing_zipcode,
            /// <summary>
            /// The jump to 9 leaves "i" outside this enum; billing_suffix is "j" and billing_title
            /// is "k".
            /// </summary>
            billing_suffix = 9,
            billing_title,
            /// <summary>
            /// Key "n". The members that follow are billing_workph "o", marital_status "p",
            /// Employer "q", occupation "r" and patient_referal_last_name "s".
            /// </summary>
            billing_homeph = 13,
            billing_workph,
            marital_status,
            Employer,
            occupation,
            patient_referal_last_name,
            /// <summary>
            /// Key "u", which getPrimaryDrEmpid reads as an int.
            /// </summary>
            empid = 20,
            /// <summary>
            /// The first uppercase key, "A". The next three are "B", "C" and "D"; getReferral reads
            /// "D" before any other referral key.
            /// </summary>
            sendStatements = 26,
            appply_finance_charges,
            courtesy_disc,
            source,
            /// <summary>
            /// Key "I". patient_other_phone follows as "J" and addressSame as "K", the flag that
            /// switches getBillingInfo, getBillInfoVals and the guarantor getters to the billing
            /// values.
            /// </summary>
            Professional_Referral = 34,
            patient_other_phone,
            addressSame,
            /// <summary>
            /// Key "N".
            /// </summary>
            alert_comments = 39,
            /// <summary>
            /// Key "W". getSig_On_File reads it as a date and setSigOnFile writes it.
            /// </summary>
            sig_on_file = 48,
            /// <summary>
            /// The first doubled key, "AA". Each later member steps the letter: news_letter is
            /// "BB", ins_notes "CC", and so on to pref_contact "LL", cellPhone "MM" and dl "NN".
            /// </summary>
            Email_Address = 52,
            news_letter,
            ins_notes,
            chkEmployed,
            chkFulltime,
            chkParttime,
            parents_misc,
            HIPPA_SIG,
            Photo_Card_type,
            misc2,
            notes_on_Status_Page,
            pref_contact,
            cellPhone,
            dl,
            onlineUserName,
            onlinePassword,
            declinedEmail,
            primaryCareDoc,
            /// <summary>
            /// Keys "SS", "TT" and "UU" for these three. getGuarantorSex, getGuarantorBirthday and
            /// getGuarantorSSN read them.
            /// </summary>
            billing_sex,
            billing_birthday,
            billing_ssn,
            /// <summary>
            /// Key "VV", the last key that the change log in Equals(Patient, ref StringBuilder)
            /// lists.
            /// </summary>
            pronoun,
            pronunciation,
            chkDoNotSMS,
            // Set by the online-scheduling sync (036) on the patients it creates (keys "XX".."ZZ").
            patReferredType,
            Email,
            TextMessage
        }

        /// <summary>
        /// Each member's ordinal is a field letter, from 'a' for insid to 'z' for p_startDateTime.
        /// It is appended to a slot letter 'a'-'l', so slot 2's copay is "cd". All 26 letters are
        /// in use, so the members after p_startDateTime give keys past 'z'. Reordering the members renames
        /// stored keys.
        /// </summary>
        public enum ifields
        {
            insid,
            patient_id,
            policy_group,
            copay,
            /// <summary>
            /// Field letter "e". getIsPrimary treats a true value here as the patient not being the
            /// insured on that slot, and the insured getters then read the slot's own p_ values
            /// instead of the patient's.
            /// </summary>
            p_primary_on_account,
            p_name,
            p_address,
            p_city,
            p_state,
            p_zip,
            p_ph,
            p_bd,
            p_sex,
            p_employer,
            p_InsRelation,
            p_sig,
            p_ssn,
            /// <summary>
            /// Field letter "r", written by setInsuredAcctid and read by getInsuredAcctid.
            /// </summary>
            acctid,
            auth_expire_date,
            auth_number,
            /// <summary>
            /// Field letter "u". getInsID, getInsCopay and getInsDetails prefer this plan id over
            /// insid ("a") when it is non-zero.
            /// </summary>
            insplanid,
            notes,
            p_allot,
            p_allotEff,
            p_allotExp,
            p_startDateTime,
            // Added by the kiosk (002): a slot's last change date and the further insurance
            // questions it asks, then its markers. They come after the 26 stored fields, so their
            // keys ('{' and on) take no letter of the stored ones.
            ins_last_change_date,
            SaveImagesRequests,
            NUMBEROFINSURANCES,
            INSURANCECOMPANY,
            WORKSCHEDULE,
            POINTOFCONTACT,
            POINTOFCONTACTPHONENUMBER,
            ASSIGNSBENEFITSTO,
            POLICYHOLDERSEMPLOYERPHONENUM,
            POLICYHOLDERSEMPLOYERADDRESS,
            SPACE,
            None
        }

        /// <summary>
        /// Positions in NORMETOAdmin.readPatientDefaults(), in the order of the patient defaults
        /// page (adminPage_def.page_values[0]): 0 Title, 1 City, 2 State, 3 Marital Status,
        /// 5 Employer, 6 Pro Referral, 7 Other Referral, 13 Ins Tabs, 20 ZipCode.
        /// </summary>
        public enum fields
        {
            patTitle = 0,
            patient_city = 1,
            Patient_State = 2,
            maritalStatus = 3,
            employer = 5,
            referralFromOffice = 6,
            typeReferralFromOffice = 7,
            insPicWhichScreen = 13,
            Patient_Zip = 20
        }

        public enum PREFTYPE
        {
            HomePhone,
            WorkPhone,
            CellPhone,
            OtherPhone,
            TextMessage,
            Eamil
        }

        /// <summary>
        /// Loads lists of patients from the local database. Each select builds a
        /// SqlQueryConditionCollection from columns found in SqlColumnListStatic and hands it to
        /// the base sqlSelect.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<Patient>
        {
            public ListContainer()
                : base(normeto.opti.utilities.RensaFen.DatabaseLocation.Local, null)
            {
            }

            /// <summary>
            /// Runs the default setup first, then records whether audit logging is skipped for this
            /// container.
            /// </summary>
            public ListContainer(bool ignoreAuditLog) : this()
            {
                this.ignoreAuditLog = ignoreAuditLog;
            }

            /// <summary>
            /// A null column collection means every column of SqlColumnListStatic. An acctid adds a
            /// condition on acctid, and a lastModifiedDT adds last_update &gt;= that time joined
            /// with And. Results are ordered by last_update descending, newest first, on every
            /// call. With both filters null the query has no condition besides the ordering.
            /// </summary>
            public bool select(SqlColumnCollection colColl, int? acctid, DateTime? lastModifiedDT, bool forRefresh, normeto.opti.utilities.ThreadWrapper bwWrap)
            {
                if (colColl == null) colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
                
                SqlQueryConditionCollection queryCondCollection = new SqlQueryConditionCollection();
                SqlColumn col = null;

                if (acctid != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));
                }

                if (lastModifiedDT != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_update"), SqlColumnListStatic, SqlColumn.CompareName());
                    queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lastModifiedDT.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And, 0), SqlQueryCondition.ConjunctionOperator.And);
                }

                // The ordering is added after the filters whether or not any filter was set.
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_update"), SqlColumnListStatic, SqlColumn.CompareName());
                queryCondCollection.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn> { col }, "desc", 0));

                return this.sqlSelect(null, colColl, queryCondCollection, forRefresh, bwWrap);
            }

            /// <summary>
            /// Selects by a list of account ids with an In condition. A null or empty list returns
            /// false before any query is built, and the select is never a refresh.
            /// </summary>
            public bool select(SqlColumnCollection colColl, List<int> acctidList, normeto.opti.utilities.ThreadWrapper bwWrap)
            {
                if (!ValneVo.NotNullOrEmpty(acctidList)) return false;

                if (colColl == null) colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));

                SqlQueryConditionCollection queryCondCollection = new SqlQueryConditionCollection();
                SqlColumn col = null;

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
                // The ints are converted to a list of objects for the In value of SqlColumnValue.
                var acctidValueList = ListUtil.convertListToListOfObject<object>((System.Collections.IEnumerable)acctidList);
                queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctidValueList), SqlQueryCondition.Operator.In));

                return this.sqlSelect(null, colColl, queryCondCollection, false, bwWrap);
            }

            /// <summary>
            /// Looks for patients whose name may be misspelled but whose birthday matches. First
            /// name, last name and date of birth are all required, and any missing one returns
            /// false. Two alternatives are built: loose first-name patterns with the exact last
            /// name, or the exact first name with loose last-name patterns. The birthday condition
            /// is added after both. addAL is negated before it reaches sqlSelect.
            /// </summary>
            public bool selectNameMisspellMatching(SqlColumnCollection colColl, string firstName, string lastName, DateTime? dateOfBirth, bool addAL, normeto.opti.utilities.ThreadWrapper bwWrap)
            {
                // Cleared before the argument checks, so even the early return leaves it null.
                alAddWrapList = null;

                if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) || dateOfBirth == null) return false;

                if (colColl == null) colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));

                SqlQueryConditionCollection queryCondCollection = new SqlQueryConditionCollection();
                SqlColumn col_firstname = new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.FirstName), 3, SqlColumn.DataType.String);
                SqlColumn col_lastname = new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.LastName), 2, SqlColumn.DataType.String);
                // csn, rn, cn and vn are counters passed as the index list of each condition. In
                // the first block rn and cn stay 0 while vn numbers the alternatives. vn starts at
                // -1 and is post-incremented, so the initial-letter pattern carries -1 and later
                // patterns carry 0, 1, 2 and so on.
                int csn = 0, rn = 0, cn = 0, vn = -1;

                // The first pattern is the first letter followed by %, so "Ann" gives "A%". Each
                // pattern is its own Or alternative, and the group is joined to the rest with And.
                queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col_firstname, firstName[0] + "%"), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or),
                                              SqlQueryCondition.ConjunctionOperator.And,
                                              new List<int?> { csn, rn, cn, vn++ });

                // A one-letter first name gets only the initial-letter pattern.
                if (firstName.Length > 1)
                {
                    // Each character in turn is replaced by %, which in LIKE matches any run of
                    // characters. For "Ann", i=0 gives "%nn", i=1 gives "A%n" and i=2 gives "An%".
                    for (int i = 0; i < firstName.Length; i++)
                    {
                        StringBuilder firstNameSb = new StringBuilder();
                        if (i > 0) firstNameSb.Append(firstName.Substring(0, i));
                        firstNameSb.Append("%");
                        if (i + 1 < firstName.Length) firstNameSb.Append(firstName.Substring(i + 1, firstName.Length - i - 1));

                        queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col_firstname, firstNameSb.ToString()), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or),
                                                      SqlQueryCondition.ConjunctionOperator.And,
                                                      new List<int?> { csn, rn, cn, vn++ });
                    }

                    // Adds each adjacent letter pair wrapped in %, so "Ann" gives "%An%" and
                    // "%nn%".
                    if (firstName.Length >= 2)
                    {
                        for (int i = 0; i < firstName.Length; i++)
                        {
                            // A pair needs a following character, so the loop ends at the last
                            // position, where Substring(i, 2) would throw.
                            if (!(i + 1 < firstName.Length)) break;

                            StringBuilder firstNameSb = new StringBuilder();
                            firstNameSb.Append("%");
                            firstNameSb.Append(firstName.Substring(i, 2));
                            firstNameSb.Append("%");

                            queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col_firstname, firstNameSb.ToString()), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or),
                                                           SqlQueryCondition.ConjunctionOperator.And,
                                                           new List<int?> { csn, rn, cn, vn++ });
                        }
                    }
                }

                // The exact last name closes the first alternative. Its list is {0, 0, 0}: rn++ is
                // a post-increment, so the list gets 0 and rn becomes 1.
                queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col_lastname, lastName), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                                              SqlQueryCondition.ConjunctionOperator.And,
                                              new List<int?> { csn, rn, rn++ });

                // An Or separator condition at rn = 1 opens the second alternative. Its list is
                // {0, 1}, rn then becomes 2, and the following rn++ makes it 3, so the second
                // block's conditions carry rn 3.
                queryCondCollection.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or, true, rn), new List<int?> { csn, rn++ });
                rn++;
                cn = 0;

                // The second alternative starts with the exact first name at cn 0. cn then moves
                // to 1 and vn restarts at -1, so the last-name patterns are numbered the same way
                // as the first-name ones.
                queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col_firstname, firstName), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                                              SqlQueryCondition.ConjunctionOperator.And,
                                              new List<int?> { csn, rn, cn });
                cn++;
                vn = -1;

                // Same loose patterns as for the first name, built from the last name. "Li" gives
                // "L%", then "%i" and "L%" from the wildcard loop, then "%Li%" from the pair loop.
                queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col_lastname, lastName[0] + "%"), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or),
                                              SqlQueryCondition.ConjunctionOperator.And,
                                              new List<int?> { csn, rn, cn, vn++ });

                if (lastName.Length > 1)
                {
                    for (int i = 0; i < lastName.Length; i++)
                    {
                        StringBuilder lastNameSb = new StringBuilder();
                        if (i > 0) lastNameSb.Append(lastName.Substring(0, i));
                        lastNameSb.Append("%");
                        if (i + 1 < lastName.Length) lastNameSb.Append(lastName.Substring(i + 1, lastName.Length - i - 1));

                        queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col_lastname, lastNameSb.ToString()), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or),
                                                      SqlQueryCondition.ConjunctionOperator.And,
                                                      new List<int?> { csn, rn, cn, vn++ });
                    }

                    if (lastName.Length >= 2)
                    {
                        for (int i = 0; i < lastName.Length; i++)
                        {
                            if (!(i + 1 < lastName.Length)) break;

                            StringBuilder lastNameSb = new StringBuilder();
                            lastNameSb.Append("%");
                            lastNameSb.Append(lastName.Substring(i, 2));
                            lastNameSb.Append("%");

                            queryCondCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(col_lastname, lastNameSb.ToString()), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or),
                                                           SqlQueryCondition.ConjunctionOperator.And,
                                                           new List<int?> { csn, rn, cn, vn++ });
                        }
                    }
                }

                // The birthday is cut to midnight, so the time part of the argument plays no role.
                // This condition carries no index list and is added after both name blocks.
                if (dateOfBirth != null)
                {
                    DateTime tempDOB = new DateTime(dateOfBirth.Value.Year, dateOfBirth.Value.Month, dateOfBirth.Value.Day, 0, 0, 0, 0);
                    queryCondCollection.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.Birthday), tempDOB, 17, SqlColumn.DataType.DateTime));
                }

                return this.sqlSelect(null, colColl, queryCondCollection, false, null, !addAL, false, bwWrap);
            }
        }

        #region Variables
        public bool active;
        /// <summary>
        /// Read and written as long with no scaling in this class; the balance column is typed
        /// Int64.
        /// </summary>
        public long balance;
        public DateTime? birthday;
        public DateTime? last_exam;
        public DateTime? last_paid;
        public DateTime? last_cl;
        public DateTime? last_frame;
        /// <summary>
        /// Held only in memory. No column in SqlColumnListStatic maps to it, and Copy and the
        /// Equals methods skip it.
        /// </summary>
        private DateTime? lastModified_OnlineFormsHistory;
        public int eppointid;
        public int family_id;
        public long ins_balance;
        public string patient_address1;
        public string patient_address2;
        public string patient_city;
        public string patient_first_name;
        public string patient_home_phone;
        public string patient_last_name;
        public string patient_middle_name;
        public string patient_nickname;
        /// <summary>
        /// A single char. getListFromRowValColl falls back to 'U' when the column value is null or
        /// neither a char nor a string.
        /// </summary>
        public char patient_sex;
        public string patient_state;
        public string patient_suffix;
        public string patient_title;
        public string patient_work_phone;
        public string patient_zip;
        public int recall_type;
        public string ssn;
        public bool updated;
        public string ws_updated;
        /// <summary>
        /// Mapped to the ws_updated column on both read and write.
        /// </summary>
        public DateTime? wsLastUpdateDateTime;
        public string[] reportVals;
        /// <summary>
        /// Filled by the fullest constructor and by getListFromRowValColl from
        /// last_update_type_hl7; getDerivedSqlValues does not write it.
        /// </summary>
        public char updateTypeHL7;
        public DateTime? updateDateHL7;
        /// <summary>
        /// Only getListFromRowValColl fills this, from last_update_mergedacct_hl7.
        /// </summary>
        public int mergedAcctid;
        public string givenNamesOther; //Not Saved as a Column in Patients Table. present only in the XML
        /// <summary>
        /// Only getListFromRowValColl fills this, from patient_hl7_xml.
        /// </summary>
        public string patientHl7Xml;
        /// <summary>
        /// A null or non-char column value gives '\0' on read. getNameType maps only a space to
        /// 'L'.
        /// </summary>
        public char nameType;
        /// <summary>
        /// getValuesFromXml fills this field, country, phoneNumberType and primaryCommDevice from
        /// xml keys; no column carries them.
        /// </summary>
        public string addressType;
        public string countyParishCode;
        public string country;
        public string phoneNumberType;
        public string primaryCommDevice;
        /// <summary>
        /// The death and opt-in values come in through getListFromRowValColl and the 32-argument
        /// constructor's parameters. getDerivedSqlValues writes none of them.
        /// </summary>
        public bool deathIndicator;
        public DateTime? deathDateTime;
        /// <summary>
        /// Read from and written to the authusers column, and compared by the static Equals.
        /// </summary>
        public string authusers;
        /// <summary>
        /// getValuesFromXml fills this, publicityType and publicityEffectiveDate from the xml keys
        /// pubEnabled, pubType and pubEffectDate.
        /// </summary>
        public bool publicityIndicator;
        public string publicityType;
        public DateTime? publicityEffectiveDate;
        public bool protectionIndicator;
        public string protectionType;
        public DateTime? protectionEffectiveDate;
        public bool hl7OptinIndicator;
        public DateTime? hl7OptinDateTime;
        public string immzRegistryStatusType;
        public DateTime? immzRegistryStatusEffectiveDate;
        /// <summary>
        /// Filled from the xml keys mothersFirst and mothersMaiden by getValuesFromXml, and exposed
        /// through Mothers_First_Name and Mothers_Maiden_Name.
        /// </summary>
        public string mothersFirstName;
        public string mothersMaidenName;
        /// <summary>
        /// Read from and written to patient_birth_time, a Time column.
        /// </summary>
        public DateTime? birthTime;
        public string multipleBirth;
        public string birthOrder;
        public string birthName;
        /// <summary>
        /// Deserialized from the contactInfo xml key by getValuesFromXml. getContactInfo builds its
        /// own list on each call and does not touch this field.
        /// </summary>
        public List<ContactInfo> contactInfoList;
        public List<Identification> identList;
        /// <summary>
        /// Cache for PatientInsurances, built by getPatientInsurances. As a NonSerialized field it
        /// is not carried by binary serialization; the getter rebuilds it from xml when it is null.
        /// </summary>
        [NonSerialized] private List<PatientInsurance> patientInsurances;
        public bool isTestPatient;
        private string eyecareLeadersHl7PatientId;
        private string mi7Hl7PatientId;

        [NonSerialized][XmlIgnore] private static bool sqlColumnList_isInit = false;
        [NonSerialized][XmlIgnore] private static readonly object sqlColumnList_lockObj = new object();

        [NonSerialized][XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        /// <summary>
        /// Shared by every text box wired to the static handlers below. KeyDown sets it for Back or
        /// Delete, and the TextChanged handlers skip their formatting while it is true. Because it
        /// is static, a key pressed in one box affects the next change in any other.
        /// </summary>
        public static bool delete;
        /// <summary>
        /// The same name that TableName returns.
        /// </summary>
        public static string tableName = "patients";
        #endregion

        #region Properties
        /// <summary>
        /// Raises PropertyChanged. The SQL code and the Equals methods use the raw birthday field.
        /// </summary>
        public DateTime? Birthday
        {
            get { return birthday; }
            set { birthday = value; OnPropertyChanged("Birthday"); }
        }
        public DateTime? LastModified_OnlineFormsHistory
        {
            get { return lastModified_OnlineFormsHistory; }
            set {
                lastModified_OnlineFormsHistory = value;
                OnPropertyChanged("LastModified_OnlineFormsHistory");
            }
        }
        public string Patient_Address1
        {
            get { return patient_address1; }
            set { patient_address1 = value; OnPropertyChanged("Patient_Address1"); }
        }
        public string Patient_Address2
        {
            get { return patient_address2; }
            set { patient_address2 = value; OnPropertyChanged("Patient_Address2"); }
        }
        public string Patient_City
        {
            get { return patient_city; }
            set { patient_city = value; ; OnPropertyChanged("Patient_City"); }
        }
        public string Patient_First_Name
        {
            get { return patient_first_name; }
            set { patient_first_name = value; OnPropertyChanged("Patient_First_Name"); }
        }
        public string Patient_Home_Phone
        {
            // Null, empty and the blank masks recognised by phoneIsBlank all come back as "", so
            // "(   )    -     " reads as empty. getDerivedSqlValues writes through this getter, so
            // a blank mask is stored as "".
            get { if (string.IsNullOrEmpty(patient_home_phone)) return string.Empty; else if (phoneIsBlank(patient_home_phone)) return ""; else return patient_home_phone; }
            set { patient_home_phone = value; OnPropertyChanged("Patient_Home_Phone"); }
        }
        public string Patient_Last_Name
        {
            get { return patient_last_name; }
            set { patient_last_name = value; OnPropertyChanged("Patient_Last_Name"); }
        }
        public string Patient_Middle_Name
        {
            get { return patient_middle_name; }
            set { patient_middle_name = value; OnPropertyChanged("Patient_Middle_Name"); }
        }
        /// <summary>
        /// Only the first character survives. The getter gives 'M' for "Marie" and a space when the
        /// name is empty, and the setter replaces the whole middle name with that one character.
        /// getDerivedSqlValues writes this char to the Char-typed middle-name column and
        /// setMemberFromSqlValue reads it back through this setter, so a stored patient has at most
        /// a one-letter middle name.
        /// </summary>
        public char PatientMiddleInitial
        {
            get { if (!string.IsNullOrEmpty(patient_middle_name)) return patient_middle_name[0]; else return ' '; }
            set { patient_middle_name = value.ToString(); OnPropertyChanged("PatientMiddleInitial"); }
        }
        /// <summary>
        /// This getter and the ones for state, suffix, title and zip map null to "".
        /// getDerivedSqlValues writes through them, so those columns receive "" instead of null.
        /// </summary>
        public string PatientNickname
        {
            get { if (string.IsNullOrEmpty(patient_nickname)) return string.Empty; else return patient_nickname; }
            set { patient_nickname = value; OnPropertyChanged("PatientNickname"); }
        }
        public char Patient_Sex
        {
            get { return patient_sex; }
            set { patient_sex = value; OnPropertyChanged("Patient_Sex"); }
        }
        public string Patient_State
        {
            get { if (string.IsNullOrEmpty(patient_state)) return string.Empty; else return patient_state; }
            set { patient_state = value; OnPropertyChanged("Patient_State"); }
        }
        public string PatientSuffix
        {
            get { if (string.IsNullOrEmpty(patient_suffix)) return string.Empty; else return patient_suffix; }
            set { patient_suffix = value; OnPropertyChanged("PatientSuffix"); }
        }
        public string PatientTitle
        {
            get { if (string.IsNullOrEmpty(patient_title)) return string.Empty; else return patient_title; }
            set { patient_title = value; OnPropertyChanged("PatientTitle"); }
        }
        public string Patient_Work_Phone
        {
            // Same blank-mask rule as Patient_Home_Phone.
            get { if (string.IsNullOrEmpty(patient_work_phone)) return string.Empty; else if (phoneIsBlank(patient_work_phone)) return string.Empty; else return patient_work_phone; }
            set { patient_work_phone = value; OnPropertyChanged("Patient_Work_Phone"); }
        }
        /// <summary>
        /// Reads through getCellPhone, formatted by NORMETOAdmin.displayPh, but the setter stores the
        /// value unformatted under "MM".
        /// </summary>
        public string Patient_Cell_Phone
        {
            get { return getCellPhone(); }
            set { setPatValue(pfields.cellPhone, value); OnPropertyChanged("Patient_Cell_Phone"); }
        }
        public string Patient_Zip
        {
            get { if (string.IsNullOrEmpty(patient_zip)) return string.Empty; else return patient_zip; }
            set { patient_zip = value; OnPropertyChanged("Patient_Zip"); }
        }
        /// <summary>
        /// Uses display text in both directions. The getter turns the stored code into text through
        /// getMaritalStatus. The setter stores the Code of the SelectableItem.maritalstatus entry
        /// whose Text equals the value.
        /// </summary>
        public string Patient_Marital_Status
        {
            get
            {
                return getMaritalStatus();
            }
            set
            {
                StringBuilder sb = new StringBuilder("");
                // Text with no exact, case-sensitive match stores an empty string under key "p".
                SelectableItem tempSelectableItem = ((IEnumerable<SelectableItem>)SelectableItem.maritalstatus).ToList().FirstOrDefault(s => s.Text == value);
                if (tempSelectableItem != null)
                    sb.Append(tempSelectableItem.Code);
                setPatValue(pfields.marital_status, sb.ToString());

                OnPropertyChanged("Patient_Marital_Status");
            }
        }

        public string Patient_Email_Address
        {
            // Key "AA", the same value getEmailAddress returns.
            get { return getValue(pfields.Email_Address); }
            set { setPatValue(pfields.Email_Address, value); OnPropertyChanged("Patient_Email_Address"); }
        }
        /// <summary>
        /// Raises no PropertyChanged, unlike the name and address properties; the same holds for
        /// the two mother's-name properties.
        /// </summary>
        public string SSN
        {
            get { return ssn; }
            set { ssn = value; }
        }
        public string Mothers_First_Name
        {
            get { return mothersFirstName; }
            set { mothersFirstName = value; }
        }
        public string Mothers_Maiden_Name
        {
            get { return mothersMaidenName; }
            set { mothersMaidenName = value; }
        }
        /// <summary>
        /// Returns the cached list when present and otherwise builds it from xml. Once built, later
        /// xml changes are not reflected until getPatientInsurances is called again.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public List<PatientInsurance> PatientInsurances { get => patientInsurances == null ? getPatientInsurances() : patientInsurances; }

        public string EyecareLeadersHl7PatientId { get => eyecareLeadersHl7PatientId; set => eyecareLeadersHl7PatientId = value; }
        public string Mi7Hl7PatientId { get => mi7Hl7PatientId; set => mi7Hl7PatientId = value; }

        #endregion Properties

        public Patient()
        {

        }
        /// <summary>
        /// Sets only the account id.
        /// </summary>
        public Patient(int acctid) {
            this.acctid = acctid;
        }
        /// <summary>
        /// Builds a partial patient with no account id; acctid keeps its default.
        /// </summary>
        public Patient(string firstName, string lastName, DateTime? dob, string ssn, string zip)
        {
            this.patient_first_name = firstName;
            this.patient_last_name = lastName;
            this.birthday = dob;
            this.ssn = ssn;
            this.patient_zip = zip;
        }

		/// <summary>
		/// Forwards to the fullest constructor with '\0' and null for the HL7 update type and date,
		/// 'L' as nameType and an empty county code. The nameType, county code, death and opt-in
		/// arguments passed here are not used.
		/// </summary>
		public Patient(int acctid, int family_id, string patient_last_name, string patient_first_name, string patient_middle_name, string patient_address1, string patient_address2, string patient_city, string patient_state, string patient_zip, char patient_sex, string patient_suffix, string patient_title, string patient_home_phone, string patient_work_phone, string patient_nickname, string social_security, DateTime? birthday, string xml, long balance, long ins_balance, int recall_type, int _eppointid, DateTime? _last_updated, DateTime? _ws_updated, int _locid, char _nameType, string _countyParishCode, bool _deathIndicator, DateTime? _deathDateTime, bool _hl7OptinIndicator, DateTime? _hl7OptinDateTime)
            : this(acctid, family_id, patient_last_name, patient_first_name, patient_middle_name, patient_address1, patient_address2, patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone, patient_nickname, social_security, birthday, xml, balance, ins_balance, recall_type, _eppointid, _last_updated, _ws_updated, _locid, '\0', null, 'L', string.Empty)
        {

        }

        /// <summary>
        /// Copies a subset of Pat. Address2, city, state, zip, sex and xml are not taken, and
        /// pat.phone becomes the home phone. getValuesFromXml is not called.
        /// </summary>
        public Patient(Pat pat)
        {
            this.family_id = pat.familyid;
            this.patient_title = pat.patient_title;
            this.patient_last_name = pat.patient_last_name;
            this.patient_first_name = pat.patient_first_name;
            this.patient_middle_name = pat.patient_middle_name;
            this.patient_suffix = pat.patient_suffix;
            this.birthday = pat.birthday;
            this.ssn = pat.ssn;
            this.acctid = pat.acctid;
            this.patient_nickname = pat.patient_nickname;
            this.patient_home_phone = pat.phone;
            this.active = pat.active;
            this.updated = pat.updated;
            this.patient_address1 = pat.patient_address1;
            this.eppointid = pat.eppointid;
            this.balance = pat.balance;
            this.last_exam = pat.lastexam;
            this.locid = pat.locid;
            this.ins_balance = pat.ins_balance;
        }

        /// <summary>
        /// Assigns every argument, then runs getValuesFromXml, so the xml-only fields match the xml
        /// passed in. xml must be assigned before that call.
        /// </summary>
        public Patient(int acctid, int family_id, string patient_last_name, string patient_first_name, string patient_middle_name, string patient_address1, string patient_address2, string patient_city, string patient_state, string patient_zip, char patient_sex, string patient_suffix, string patient_title, string patient_home_phone, string patient_work_phone, string patient_nickname, string social_security, DateTime? birthday, string xml, long balance, long ins_balance, int recall_type, int _eppointid, DateTime? _last_updated, DateTime? _ws_updated, int _locid, char _updateTypeHL7, DateTime? _updateDateHL7, char _nameType, string _countyParishCode)
        {
            this.acctid = acctid;
            this.patient_last_name = patient_last_name;
            this.patient_first_name = patient_first_name;
            this.patient_middle_name = patient_middle_name;
            this.patient_address1 = patient_address1;
            this.patient_address2 = patient_address2;
            this.patient_city = patient_city;
            this.patient_state = patient_state;
            this.patient_zip = patient_zip;
            this.patient_sex = patient_sex;
            this.patient_suffix = patient_suffix;
            this.patient_title = patient_title;
            this.patient_home_phone = patient_home_phone;
            this.patient_work_phone = patient_work_phone;
            this.patient_nickname = patient_nickname;
            this.ssn = social_security;
            this.birthday = birthday;
            this.family_id = family_id;
            this.xml = xml;
            this.balance = balance;
            this.ins_balance = ins_balance;
            this.recall_type = recall_type;
            this.eppointid = _eppointid;
            this.lastModifiedDateTime = _last_updated;
            this.wsLastUpdateDateTime = _ws_updated;
            this.locid = _locid;
            this.updateTypeHL7 = _updateTypeHL7;
            this.updateDateHL7 = _updateDateHL7;
            this.nameType = _nameType;
            this.countyParishCode = _countyParishCode;
            getValuesFromXml();
        }

        /// <summary>
        /// Takes no xml, so getValuesFromXml is not run and the xml-derived fields keep their
        /// defaults.
        /// </summary>
        public Patient(int acctid, int family_id, string _patient_title, string patient_last_name, string patient_first_name, string patient_middle_name, string _patient_suffix, DateTime? _birthday, string _ssn, string _patient_nickname, string _patient_home_phone, bool _active, bool _updated, string _patient_address1, int _eappointid, long _balance, DateTime? _last_exam, int _locid, long _ins_balance, string _patient_address2, string _patient_city, string _patient_state, string _patient_zip)
        {
            this.acctid = acctid;
            this.family_id = family_id;
            this.patient_title = _patient_title;
            this.patient_last_name = patient_last_name;
            this.patient_first_name = patient_first_name;
            this.patient_middle_name = patient_middle_name;
            this.patient_suffix = _patient_suffix;
            this.birthday = _birthday;
            this.ssn = _ssn;
            this.patient_nickname = _patient_nickname;
            this.patient_home_phone = _patient_home_phone;
            this.active = _active;
            this.updated = _updated;
            this.patient_address1 = _patient_address1;
            this.eppointid = _eappointid;
            this.balance = _balance;
            this.last_exam = _last_exam;
            this.locid = _locid;
            this.ins_balance = _ins_balance;
            this.patient_address2 = _patient_address2;
            this.patient_city = _patient_city;
            this.patient_state = _patient_state;
            this.patient_zip = _patient_zip;
        }

        #region NORMETOObject Methods and Properties
        /// <summary>
        /// A patient is identified by acctid alone.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Acctid, this.acctid));
                return idList;
            }
        }

        public override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }

        /// <summary>
        /// Null and non-Patient objects are unequal; other patients go through the static
        /// field-by-field Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            Patient patObj = obj as Patient;
            if (patObj == null) return false;
            else return Equals(patObj);
        }

        public bool Equals(Patient other)
        {
            if ((object)other == null) return false;
            return Equals(this, other);
        }

        /// <summary>
        /// Patient does not overload ==, so these null checks compare references. The patient
        /// fields are compared first, then the base members through NORMETOObject.Equals.
        /// </summary>
        public static bool Equals(Patient a, Patient b)
        {
            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;

            // Fields are compared in a fixed order and the first difference returns false.
            // string.Equals is ordinal, so "doe" and "Doe" differ and null differs from "".
            // Nullable dates go through object.Equals, where two nulls are equal.
            if (a.family_id != b.family_id) return false;
            else if (!string.Equals(a.patient_last_name, b.patient_last_name)) return false;
            else if (!string.Equals(a.patient_first_name, b.patient_first_name)) return false;
            else if (!string.Equals(a.patient_middle_name, b.patient_middle_name)) return false;
            else if (!string.Equals(a.patient_address1, b.patient_address1)) return false;
            else if (!string.Equals(a.patient_address2, b.patient_address2)) return false;
            else if (!string.Equals(a.patient_city, b.patient_city)) return false;
            else if (!string.Equals(a.patient_state, b.patient_state)) return false;
            else if (!string.Equals(a.patient_zip, b.patient_zip)) return false;
            else if (a.patient_sex != b.patient_sex) return false;
            else if (!string.Equals(a.patient_suffix, b.patient_suffix)) return false;
            else if (!string.Equals(a.patient_title, b.patient_title)) return false;
            else if (!string.Equals(a.patient_home_phone, b.patient_home_phone)) return false;
            else if (!string.Equals(a.patient_work_phone, b.patient_work_phone)) return false;
            else if (!string.Equals(a.patient_nickname, b.patient_nickname)) return false;
            else if (!string.Equals(a.ssn, b.ssn)) return false;
            else if (!object.Equals(a.birthday, b.birthday)) return false;
            else if (!a.balance.Equals(b.balance)) return false;
            else if (!string.Equals(a.xml, b.xml)) return false;
            else if (!a.ins_balance.Equals(b.ins_balance)) return false;
            else if (!a.active.Equals(b.active)) return false;
            else if (!a.recall_type.Equals(b.recall_type)) return false;
            else if (!a.eppointid.Equals(b.eppointid)) return false;            
            else if (!object.Equals(a.last_exam, b.last_exam)) return false;
            else if (!object.Equals(a.last_paid, b.last_paid)) return false;
            else if (!object.Equals(a.last_frame, b.last_frame)) return false;
            else if (!object.Equals(a.last_cl, b.last_cl)) return false;
            else if (!a.nameType.Equals(b.nameType)) return false;
            else if (!string.Equals(a.countyParishCode, b.countyParishCode)) return false;
            else if (!string.Equals(a.authusers, b.authusers)) return false;
            else if (!object.Equals(a.birthTime, b.birthTime)) return false;
            else if (!a.isTestPatient.Equals(b.isTestPatient)) return false;

            return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// A non-Patient source is ignored without error. The id is copied and the copy is not
        /// partial.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is Patient)) return;
            this.Copy((Patient)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Patient)) return;
            this.Copy((Patient)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the patient fields, then lets BaseCopy handle the base members using the copyId
        /// and partialClone choices. xml and acctid are not among the fields assigned here.
        /// </summary>
        public virtual void Copy(Patient source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            this.family_id = source.family_id;
            this.patient_last_name = source.patient_last_name;
            this.patient_first_name = source.patient_first_name;
            this.patient_middle_name = source.patient_middle_name;
            this.patient_address1 = source.patient_address1;
            this.patient_address2 = source.patient_address2;
            this.patient_city = source.patient_city;
            this.patient_state = source.patient_state;
            this.patient_zip = source.patient_zip;
            this.patient_sex = source.patient_sex;
            this.patient_suffix = source.patient_suffix;
            this.patient_title = source.patient_title;
            this.patient_home_phone = source.patient_home_phone;
            this.patient_work_phone = source.patient_work_phone;
            this.patient_nickname = source.patient_nickname;
            this.ssn = source.ssn;
            this.birthday = source.birthday;
            this.balance = source.balance;
            this.ins_balance = source.ins_balance;
            this.active = source.active;
            this.recall_type = source.recall_type;
            this.eppointid = source.eppointid;
            this.wsLastUpdateDateTime = source.wsLastUpdateDateTime;
            this.last_exam = source.last_exam;
            this.last_paid = source.last_paid;
            this.last_frame = source.last_frame;
            this.last_cl = source.last_cl;
            this.nameType = source.nameType;
            this.countyParishCode = source.countyParishCode;
            this.authusers = source.authusers;
            this.birthTime = source.birthTime;
            this.isTestPatient = source.isTestPatient;

            this.eyecareLeadersHl7PatientId = source.eyecareLeadersHl7PatientId;
            this.mi7Hl7PatientId = source.mi7Hl7PatientId;

            this.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Joins the non-empty parts, putting a separator only between parts that are present: a
        /// space before address2, ", " before city and state, and a space before zip. With only
        /// city and zip set the result is "city zip"; with nothing set it is "".
        /// </summary>
        public string getFullAddressStr()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(patient_address1)) sb.Append(this.patient_address1);
            if (!string.IsNullOrEmpty(patient_address2))
            {
                if (sb.Length > 0) sb.Append(" ");
                sb.Append(this.patient_address2);
            }
            if (!string.IsNullOrEmpty(patient_city))
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(this.patient_city);
            }
            if (!string.IsNullOrEmpty(patient_state))
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(this.patient_state);
            }
            if (!string.IsNullOrEmpty(patient_zip))
            {
                if (sb.Length > 0) sb.Append(" ");
                sb.Append(this.patient_zip);
            }

            return sb.ToString();
        }

        public override string TableName { get { return "patients"; } }

        /// <summary>
        /// Built once, lazily, with a check before and another after taking the lock, so concurrent
        /// first calls build it only once. The list is sorted with SqlColumn.CompareName, the
        /// comparer every lookup in this class passes to SearchList_GetFirstMatching. The same List
        /// instance goes to every caller, so callers must not change it.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // The middle-name column is typed Char. Birthday and the last_*
                            // columns are Date, while last_update, ws_updated and created_datetime
                            // keep a time. insert_guid and created_datetime let an inserted row be
                            // found again.
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]
                            {
                                new SqlColumn("acctid", SqlColumn.DataType.Int32),
                                new SqlColumn("family_id", SqlColumn.DataType.Int32),
                                new SqlColumn("patient_last_name", SqlColumn.DataType.String),
                                new SqlColumn("patient_first_name", SqlColumn.DataType.String),
                                new SqlColumn("patient_middle_name", SqlColumn.DataType.Char),
                                new SqlColumn("patient_address1", SqlColumn.DataType.String),
                                new SqlColumn("patient_address2", SqlColumn.DataType.String),
                                new SqlColumn("patient_city", SqlColumn.DataType.String),
                                new SqlColumn("patient_state", SqlColumn.DataType.String),
                                new SqlColumn("patient_zip", SqlColumn.DataType.String),
                                new SqlColumn("patient_sex", SqlColumn.DataType.Char),
                                new SqlColumn("patient_suffix", SqlColumn.DataType.String),
                                new SqlColumn("patient_title", SqlColumn.DataType.String),
                                new SqlColumn("patient_home_phone", SqlColumn.DataType.String),
                                new SqlColumn("patient_work_phone", SqlColumn.DataType.String),
                                new SqlColumn("patient_nickname", SqlColumn.DataType.String),
                                new SqlColumn("ssn", SqlColumn.DataType.String),
                                new SqlColumn("birthday", SqlColumn.DataType.Date),
                                new SqlColumn("balance", SqlColumn.DataType.Int64),
                                new SqlColumn("xml", SqlColumn.DataType.String),
                                new SqlColumn("ins_balance", SqlColumn.DataType.Int64),
                                new SqlColumn("last_update", SqlColumn.DataType.DateTime),
                                new SqlColumn("active", SqlColumn.DataType.Bool),
                                new SqlColumn("recall_type", SqlColumn.DataType.Int32),
                                new SqlColumn("eppointid", SqlColumn.DataType.Int32),
                                new SqlColumn("ws_updated", SqlColumn.DataType.DateTime),
                                new SqlColumn("last_exam", SqlColumn.DataType.Date),
                                new SqlColumn("last_paid", SqlColumn.DataType.Date),
                                new SqlColumn("last_frame", SqlColumn.DataType.Date),
                                new SqlColumn("last_cl", SqlColumn.DataType.Date),
                                new SqlColumn("locid", SqlColumn.DataType.Int32),
                                new SqlColumn("patient_name_type", SqlColumn.DataType.Char),
                                new SqlColumn("patient_countyparish_code", SqlColumn.DataType.String),
                                new SqlColumn("authusers", SqlColumn.DataType.String),
                                new SqlColumn("patient_birth_time", SqlColumn.DataType.Time),
                                new SqlColumn("insert_guid", SqlColumn.DataType.String),
                                new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("is_test_patient", SqlColumn.DataType.Bool)
                            }));

                            // The flag is set only after the list is filled and sorted.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

        /// <summary>
        /// Maps one read column onto a field by its name. Names not listed here, such as acctid,
        /// insert_guid and created_datetime, fall through to setBaseMemberFromSqlValue. Each cast
        /// expects the value type the reader produced, and unboxing a null into an int, long, char
        /// or bool field throws.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "family_id":
                    this.family_id = (int)colVal.value;
                    break;
                case "patient_last_name":
                    this.patient_last_name = (string)colVal.value;
                    break;
                case "patient_first_name":
                    this.patient_first_name = (string)colVal.value;
                    break;
                case "patient_middle_name":
                    // Goes through PatientMiddleInitial, so the middle name becomes a
                    // one-character string and PropertyChanged fires.
                    this.PatientMiddleInitial = (char)colVal.value;
                    break;
                case "patient_address1":
                    this.patient_address1 = (string)colVal.value;
                    break;
                case "patient_address2":
                    this.patient_address2 = (string)colVal.value;
                    break;
                case "patient_city":
                    this.patient_city = (string)colVal.value;
                    break;
                case "patient_state":
                    this.patient_state = (string)colVal.value;
                    break;
                case "patient_zip":
                    this.patient_zip = (string)colVal.value;
                    break;
                case "patient_sex":
                    this.patient_sex = (char)colVal.value;
                    break;
                case "patient_suffix":
                    this.patient_suffix = (string)colVal.value;
                    break;
                case "patient_title":
                    this.patient_title = (string)colVal.value;
                    break;
                case "patient_home_phone":
                    this.patient_home_phone = (string)colVal.value;
                    break;
                case "patient_work_phone":
                    this.patient_work_phone = (string)colVal.value;
                    break;
                case "patient_nickname":
                    this.patient_nickname = (string)colVal.value;
                    break;
                case "ssn":
                    this.ssn = (string)colVal.value;
                    break;
                case "birthday":
                    this.birthday = (DateTime?)colVal.value;
                    break;
                case "balance":
                    this.balance = (long)colVal.value;
                    break;
                case "xml":
                    this.xml = (string)colVal.value;
                    break;
                case "ins_balance":
                    this.ins_balance = (long)colVal.value;
                    break;
                // The last_update column fills the base lastModifiedDateTime.
                case "last_update":
                    this.lastModifiedDateTime = (DateTime?)colVal.value;
                    break;
                case "active":
                    this.active = (bool)colVal.value;
                    break;
                case "recall_type":
                    this.recall_type = (int)colVal.value;
                    break;
                case "eppointid":
                    this.eppointid = (int)colVal.value;
                    break;
                case "ws_updated":
                    this.wsLastUpdateDateTime = (DateTime?)colVal.value;
                    break;
                case "last_exam":
                    this.last_exam = (DateTime?)colVal.value;
                    break;
                case "last_paid":
                    this.last_paid = (DateTime?)colVal.value;
                    break;
                case "last_frame":
                    this.last_frame = (DateTime?)colVal.value;
                    break;
                case "last_cl":
                    this.last_cl = (DateTime?)colVal.value;
                    break;
                case "locid":
                    this.locid = (int)colVal.value;
                    break;
                case "patient_name_type":
                    // Tolerates null or a non-char value by storing '\0'; most other cases here
                    // cast directly.
                    if (colVal.value != null && colVal.value is char)
                        this.nameType = (char)colVal.value;
                    else
                        this.nameType = '\0';
                    break;
                case "patient_countyparish_code":
                    this.countyParishCode = (string)colVal.value;
                    break;
                case "authusers":
                    this.authusers = (string)colVal.value;
                    break;
                case "patient_birth_time":
                    this.birthTime = (DateTime?)colVal.value;
                    break;
                case "is_test_patient":
                    this.isTestPatient = (bool)colVal.value;
                    break;
                case "eyecare_leaders_hl7_patient_id":
                    this.eyecareLeadersHl7PatientId = (string)colVal.value;
                    break;
                case "mi7_hl7_patient_id":
                    this.mi7Hl7PatientId = (string)colVal.value;
                    break;
                default:
                    this.setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// Adds the acctid condition only for Select and Insert, and only when acctid is at least
        /// 1. idNotIncluded then tells getDerivedSqlValues whether the id was added. This method
        /// adds no condition for Update or Delete.
        /// </summary>
        public override void getBaseSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
        {
            idNotIncluded = true;
            bool primaryKeyIsSet = true;
            if (this.acctid < 1) primaryKeyIsSet = false;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) ||
                 sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) && primaryKeyIsSet)
            {
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
                if (col != null)
                {
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.acctid)));
                    idNotIncluded = false;
                }
            }
        }

        /// <summary>
        /// Two independent blocks. The first runs for an insert, or for a select that carried no
        /// id. An insert gets a fresh insert_guid and created_datetime; a select matches on the
        /// guid and created time already on the object, which finds the row that was just inserted.
        /// The second block runs for insert and update and writes the patient columns.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
            DateTime? now = null;

            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) ||
                 sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                SqlColumn col = null;

                // Guid.NewGuid formatted without its dashes gives 32 hexadecimal characters.
                if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) this.sqlInsertGuid = Guid.NewGuid().ToString().Replace("-", string.Empty);
                // For a select, an object with no guid skips the insert_guid condition; the
                // created_datetime condition below is still added and may carry null.
                if (!string.IsNullOrEmpty(this.sqlInsertGuid))
                {
                    col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.sqlInsertGuid)));
                }

                if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
                {
                    // now is read once and reused for last_update below, so both times stamped by
                    // an insert are equal.
                    if (now == null) now = NORMETOClock.getNow();
                    this.createdDateTime = now;
                }

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.createdDateTime)));
            }

            // Insert and update write the same column set. The id goes in only through
            // getBaseSqlValues, and only for an insert.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {

                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("family_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.family_id)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_last_name"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.patient_last_name)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_first_name"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.patient_first_name)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_middle_name"), SqlColumnList, SqlColumn.CompareName());
                // Writes the one-character PatientMiddleInitial, a space when there is no middle
                // name.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.PatientMiddleInitial)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_address1"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.patient_address1)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_address2"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.patient_address2)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_city"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.patient_city)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_state"), SqlColumnList, SqlColumn.CompareName());
                // State, zip, suffix, title, both phones and the nickname are written through
                // their properties, so nulls become "" and blank phone masks become "". Names,
                // addresses, city and ssn are written as they are.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.Patient_State)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_zip"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.Patient_Zip)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_sex"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.patient_sex)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_suffix"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.PatientSuffix)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_title"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.PatientTitle)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_home_phone"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.Patient_Home_Phone)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_work_phone"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.Patient_Work_Phone)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_nickname"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.PatientNickname)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ssn"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.ssn)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("birthday"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.birthday)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("balance"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.balance)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("xml"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.xml)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ins_balance"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.ins_balance)));

                // Every insert or update stamps last_update with the current time, replacing the
                // value held on the object.
                if (now == null) now = NORMETOClock.getNow();
                this.lastModifiedDateTime = now;

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_update"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.lastModifiedDateTime)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("active"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.active)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("recall_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.recall_type)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("eppointid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.eppointid)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("ws_updated"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.wsLastUpdateDateTime)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_exam"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.last_exam)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_paid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.last_paid)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_frame"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.last_frame)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_cl"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.last_cl)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.locid)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_name_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.nameType)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_countyparish_code"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.countyParishCode)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("authusers"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.authusers)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("patient_birth_time"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.birthTime)));
            }
        }

        /// <summary>
        /// Describes the lookup that recovers a new row's acctid: select acctid where insert_guid
        /// and created_datetime equal the values getDerivedSqlValues set during the insert. Both
        /// collections are replaced, not extended.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            colColl = new SqlColumnCollection();
            SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
            colColl.setColumn(col);

            condColl = new SqlQueryConditionCollection();
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.sqlInsertGuid)));
            col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.createdDateTime)));
        }

        /// <summary>
        /// Ids start at 1. Zero or a negative id means not yet saved, the same test
        /// getBaseSqlValues applies.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return this.acctid > 0;
        }

        /// <summary>
        /// Takes the first returned row. If that row carries column values, the whole object is
        /// refreshed from it; otherwise only its acctid is taken, and only when it is positive. A
        /// null or empty container leaves this object unchanged.
        /// </summary>
        protected override void sqlSelectId_setId<T>(NORMETOObjectListContainer<T> listCont)
        {
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return;

            T listCont_Patient = listCont.list[0];
            if (ValneVo.NotNullOrEmpty(listCont_Patient.colValNameSortedList))
                this.copyFromRefresh(listCont_Patient);
            else if (listCont_Patient.acctid > 0) this.acctid = listCont_Patient.acctid;
        }
        #endregion

        #region Serialize/Deserialize Methods
        protected override void deserialize<T>(string xml)
        {
        }
        #endregion

        /// <summary>
        /// Reads the xml-only demographics from fixed keys and overwrites each field on every call.
        /// The identification and contact lists are deserialized only when their key has text, so
        /// an absent key leaves an earlier list in place rather than clearing it.
        /// </summary>
        public void getValuesFromXml()
        {
            this.givenNamesOther = CNIcomponent.getStrFromXML(xml, "givenNamesOther");
            this.addressType = CNIcomponent.getStrFromXML(xml, "addressType");
            this.country = CNIcomponent.getStrFromXML(xml, "country");
            this.phoneNumberType = CNIcomponent.getStrFromXML(xml, "phoneNumType");
            this.primaryCommDevice = CNIcomponent.getStrFromXML(xml, "primCommDevice");
            this.publicityIndicator = CNIcomponent.getBoolFromXML(xml, "pubEnabled");
            this.publicityType = CNIcomponent.getStrFromXML(xml, "pubType");
            this.publicityEffectiveDate = CNIcomponent.getDateFromXML(xml, "pubEffectDate");
            this.protectionType = CNIcomponent.getStrFromXML(xml, "protType");
            this.protectionEffectiveDate = CNIcomponent.getDateFromXML(xml, "protEffectDate");
            this.immzRegistryStatusType = CNIcomponent.getStrFromXML(xml, "immzRegStatus");
            this.immzRegistryStatusEffectiveDate = CNIcomponent.getDateFromXML(xml, "immzRegEffectDate");
            this.mothersFirstName = CNIcomponent.getStrFromXML(xml, "mothersFirst");
            this.mothersMaidenName = CNIcomponent.getStrFromXML(xml, "mothersMaiden");
            this.multipleBirth = CNIcomponent.getStrFromXML(xml, "multipleBirth");
            this.birthOrder = CNIcomponent.getStrFromXML(xml, "birthOrder");
            this.birthName = CNIcomponent.getStrFromXML(xml, "birthName");

            string identXml = CNIcomponent.getStrFromXML(xml, "ident");
            if (!string.IsNullOrEmpty(identXml))
                this.identList = NORMETOAdmin.XmlDeserializeFromString<List<Identification>>(identXml);

            string contactInfoXml = CNIcomponent.getStrFromXML(xml, "contactInfo");
            if (!string.IsNullOrEmpty(contactInfoXml))
                this.contactInfoList = NORMETOAdmin.XmlDeserializeFromString<List<ContactInfo>>(contactInfoXml);
        }

        /// <summary>
        /// True only when address1, first name and last name each equal the billing values under
        /// keys "d", "b" and "a". Any exception from the xml reads gives false.
        /// </summary>
        public virtual bool address_Same()
        {
            try
            {
                return string.Equals(patient_address1, CNIcomponent.getStrFromXML(xml, "d"))
                    && string.Equals(patient_first_name, CNIcomponent.getStrFromXML(xml, "b"))
                    && string.Equals(patient_last_name, CNIcomponent.getStrFromXML(xml, "a"));
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region Element Specific Methods
        /// <summary>
        /// Rebuilds through the 32-argument constructor, which chains to the fullest one and so
        /// also runs getValuesFromXml. That chain sets nameType to 'L' and the county code to
        /// empty; the lines below restore the county code, the test flag and active. Values outside
        /// the constructor, such as the last_* dates, birth time and the HL7 ids, are not carried
        /// over.
        /// </summary>
        public virtual Patient Clone()
        {
            Patient toreturn = new Patient(this.acctid, this.family_id, this.patient_last_name, this.patient_first_name, this.patient_middle_name, this.patient_address1, this.patient_address2, this.patient_city, this.patient_state, this.patient_zip, this.patient_sex, this.patient_suffix, this.patient_title, this.patient_home_phone, this.patient_work_phone, this.patient_nickname, this.ssn, this.birthday, this.xml, this.balance, this.ins_balance, this.recall_type, this.eppointid, this.lastModifiedDateTime, this.wsLastUpdateDateTime, this.locid, this.nameType, this.countyParishCode, this.deathIndicator, this.deathDateTime, this.hl7OptinIndicator, this.hl7OptinDateTime);

            // set properties that wont get cloned to the right values:
            toreturn.countyParishCode = this.countyParishCode;
            toreturn.isTestPatient = this.isTestPatient;
            toreturn.active = this.active;
            return toreturn;
        }
        /// <summary>
        /// Same comparison as Equals(p, ref changesSb), with the change text discarded.
        /// </summary>
        public bool Equals2(Patient p)
        {
            System.Text.StringBuilder changesSb = null;
            return Equals(p, ref changesSb);
        }
        /// <summary>
        /// Compares every tracked field without stopping, so the builder collects all differences.
        /// Each difference appends getChangeString(name, this value, p value), which prints p's
        /// value first. With city "B" here and "A" in p the text is ';city ("A" to "B")', so p
        /// stands for the earlier state. A null p returns false with nothing appended.
        /// </summary>
        public bool Equals(Patient p, ref System.Text.StringBuilder changesSb)
        {
            bool toReturn = true;
            if (changesSb == null) changesSb = new System.Text.StringBuilder();
            if (p == null) { toReturn = false; return toReturn; }

            if (!p.acctid.Equals(acctid))
            {
                changesSb.Append(getChangeString("acctid", acctid, p.acctid)); toReturn = false;
            }
            if (!string.Equals(patient_last_name, p.patient_last_name))
            {
                changesSb.Append(getChangeString("last_name", patient_last_name, p.patient_last_name)); toReturn = false;
            }
            if (!string.Equals(patient_first_name, p.patient_first_name))
            {
                changesSb.Append(getChangeString("first_name", patient_first_name, p.patient_first_name)); toReturn = false;
            }
            if (!string.Equals(patient_middle_name, p.patient_middle_name))
            {
                changesSb.Append(getChangeString("middle_name", patient_middle_name, p.patient_middle_name)); toReturn = false;
            }
            if (!string.Equals(patient_address1, p.patient_address1))
            {
                changesSb.Append(getChangeString("address1", patient_address1, p.patient_address1)); toReturn = false;
            }
            if (!string.Equals(patient_address2, p.patient_address2))
            {
                changesSb.Append(getChangeString("address2", patient_address2, p.patient_address2)); toReturn = false;
            }
            if (!string.Equals(patient_city, p.patient_city))
            {
                changesSb.Append(getChangeString("city", patient_city, p.patient_city)); toReturn = false;
            }
            if (!string.Equals(patient_state, p.patient_state))
            {
                changesSb.Append(getChangeString("state", patient_state, p.patient_state)); toReturn = false;
            }
            if (!string.Equals(patient_zip, p.patient_zip))
            {
                changesSb.Append(getChangeString("zip", patient_zip, p.patient_zip)); toReturn = false;
            }
            if (!patient_sex.Equals(p.patient_sex))
            {
                changesSb.Append(getChangeString("sex", patient_sex, p.patient_sex)); toReturn = false;
            }
            if (!string.Equals(patient_suffix, p.patient_suffix))
            {
                changesSb.Append(getChangeString("suffix", patient_suffix, p.patient_suffix)); toReturn = false;
            }
            if (!string.Equals(patient_title, p.patient_title))
            {
                changesSb.Append(getChangeString("title", patient_title, p.patient_title)); toReturn = false;
            }
            // Phones that differ only as two blank masks, or only in trailing spaces, are not
            // reported: "(555) 123-4567 " and "(555) 123-4567" count as equal.
            if (!string.Equals(patient_home_phone, p.patient_home_phone))
            {
                if (!phoneIsBlank(patient_home_phone) || !phoneIsBlank(p.patient_home_phone))
                {
                    if (!TrimEnd(patient_home_phone).Equals(TrimEnd(p.patient_home_phone)))
                    {
                        changesSb.Append(getChangeString("home_phone", patient_home_phone, p.patient_home_phone)); toReturn = false;
                    }
                }
            }
            if (!string.Equals(patient_work_phone, p.patient_work_phone))
            {
                if (!phoneIsBlank(patient_work_phone) || !phoneIsBlank(p.patient_work_phone))
                {
                    if (!TrimEnd(patient_work_phone).Equals(TrimEnd(p.patient_work_phone)))
                    {
                        changesSb.Append(getChangeString("work_phone", patient_work_phone, p.patient_work_phone)); toReturn = false;
                    }
                }
            }
            if (!string.Equals(patient_nickname, p.patient_nickname))
            {
                changesSb.Append(getChangeString("nickname", patient_nickname, p.patient_nickname)); toReturn = false;
            }
            if (!string.Equals(ssn, p.ssn))
            {
                // One pairing of empty SSN masks counts as equal: "   -  -" on this object with "-
                // -" on p. The reverse pairing is still reported.
                if (!(ssn != null && ssn.ToString().Equals("   -  -") && p.ssn != null && p.ssn.ToString().Equals("-  -")))
                {
                    changesSb.Append(getChangeString("ssn", ssn, p.ssn)); toReturn = false;
                }
            }
            if (!object.Equals(birthday, p.birthday))
            {
                changesSb.Append(getChangeString("birthday", birthday, p.birthday)); toReturn = false;
            }
            if (!object.Equals(birthTime, p.birthTime))
            {
                changesSb.Append(getChangeString("birth_time", birthTime, p.birthTime)); toReturn = false;
            }
            if (!family_id.Equals(p.family_id))
            {
                changesSb.Append(getChangeString("family_id", family_id, p.family_id)); toReturn = false;
            }
            if (!isTestPatient.Equals(p.isTestPatient))
            {
                changesSb.Append(getChangeString("is_test_patient", isTestPatient, p.isTestPatient)); toReturn = false;
            }
            // When the raw xml strings differ the result is false even if none of the listed keys
            // changed; the listed keys only decide which lines go into the change text. The keys
            // are the pfields letters, and no insurance slot key is among them.
            if (!string.Equals(xml, p.xml))
            {
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "a"), CNIcomponent.getStrFromXML(p.xml, "a"))) changesSb.Append(getChangeString("billing_last_name", CNIcomponent.getStrFromXML(xml, "a"), CNIcomponent.getStrFromXML(p.xml, "a")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "b"), CNIcomponent.getStrFromXML(p.xml, "b"))) changesSb.Append(getChangeString("billing_first_name", CNIcomponent.getStrFromXML(xml, "b"), CNIcomponent.getStrFromXML(p.xml, "b")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "c"), CNIcomponent.getStrFromXML(p.xml, "c"))) changesSb.Append(getChangeString("billing_middle_initial", CNIcomponent.getStrFromXML(xml, "c"), CNIcomponent.getStrFromXML(p.xml, "c")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "d"), CNIcomponent.getStrFromXML(p.xml, "d"))) changesSb.Append(getChangeString("billing_address1", CNIcomponent.getStrFromXML(xml, "d"), CNIcomponent.getStrFromXML(p.xml, "d")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "e"), CNIcomponent.getStrFromXML(p.xml, "e"))) changesSb.Append(getChangeString("billing_address2", CNIcomponent.getStrFromXML(xml, "e"), CNIcomponent.getStrFromXML(p.xml, "e")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "f"), CNIcomponent.getStrFromXML(p.xml, "f"))) changesSb.Append(getChangeString("billing_city", CNIcomponent.getStrFromXML(xml, "f"), CNIcomponent.getStrFromXML(p.xml, "f")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "g"), CNIcomponent.getStrFromXML(p.xml, "g"))) changesSb.Append(getChangeString("billing_state", CNIcomponent.getStrFromXML(xml, "g"), CNIcomponent.getStrFromXML(p.xml, "g")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "h"), CNIcomponent.getStrFromXML(p.xml, "h"))) changesSb.Append(getChangeString("billing_zip", CNIcomponent.getStrFromXML(xml, "h"), CNIcomponent.getStrFromXML(p.xml, "h")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "j"), CNIcomponent.getStrFromXML(p.xml, "j"))) changesSb.Append(getChangeString("billing_suffix", CNIcomponent.getStrFromXML(xml, "j"), CNIcomponent.getStrFromXML(p.xml, "j")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "k"), CNIcomponent.getStrFromXML(p.xml, "k"))) changesSb.Append(getChangeString("billing_title", CNIcomponent.getStrFromXML(xml, "k"), CNIcomponent.getStrFromXML(p.xml, "k")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "n"), CNIcomponent.getStrFromXML(p.xml, "n"))) changesSb.Append(getChangeString("billing_home_phone", CNIcomponent.getStrFromXML(xml, "n"), CNIcomponent.getStrFromXML(p.xml, "n")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "o"), CNIcomponent.getStrFromXML(p.xml, "o"))) changesSb.Append(getChangeString("billing_work_phone", CNIcomponent.getStrFromXML(xml, "o"), CNIcomponent.getStrFromXML(p.xml, "o")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "SS"), CNIcomponent.getStrFromXML(p.xml, "SS"))) changesSb.Append(getChangeString("billing_sex", CNIcomponent.getStrFromXML(xml, "SS"), CNIcomponent.getStrFromXML(p.xml, "SS")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "TT"), CNIcomponent.getStrFromXML(p.xml, "TT"))) changesSb.Append(getChangeString("billing_birhday", CNIcomponent.getStrFromXML(xml, "TT"), CNIcomponent.getStrFromXML(p.xml, "TT")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "p"), CNIcomponent.getStrFromXML(p.xml, "p"))) changesSb.Append(getChangeString("marital_status", CNIcomponent.getStrFromXML(xml, "p"), CNIcomponent.getStrFromXML(p.xml, "p")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "q"), CNIcomponent.getStrFromXML(p.xml, "q"))) changesSb.Append(getChangeString("employer", CNIcomponent.getStrFromXML(xml, "q"), CNIcomponent.getStrFromXML(p.xml, "q")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "r"), CNIcomponent.getStrFromXML(p.xml, "r"))) changesSb.Append(getChangeString("occupation", CNIcomponent.getStrFromXML(xml, "r"), CNIcomponent.getStrFromXML(p.xml, "r")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "s"), CNIcomponent.getStrFromXML(p.xml, "s"))) changesSb.Append(getChangeString("referal_last_name", CNIcomponent.getStrFromXML(xml, "s"), CNIcomponent.getStrFromXML(p.xml, "s")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "u"), CNIcomponent.getStrFromXML(p.xml, "u"))) changesSb.Append(getChangeString("primary_doctor", CNIcomponent.getStrFromXML(xml, "u"), CNIcomponent.getStrFromXML(p.xml, "u")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "A"), CNIcomponent.getStrFromXML(p.xml, "A"))) changesSb.Append(getChangeString("send_statements", CNIcomponent.getStrFromXML(xml, "A"), CNIcomponent.getStrFromXML(p.xml, "A")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "B"), CNIcomponent.getStrFromXML(p.xml, "B"))) changesSb.Append(getChangeString("apply_finance_charges", CNIcomponent.getStrFromXML(xml, "B"), CNIcomponent.getStrFromXML(p.xml, "B")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "C"), CNIcomponent.getStrFromXML(p.xml, "C"))) changesSb.Append(getChangeString("courtesy", CNIcomponent.getStrFromXML(xml, "C"), CNIcomponent.getStrFromXML(p.xml, "C")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "D"), CNIcomponent.getStrFromXML(p.xml, "D"))) changesSb.Append(getChangeString("referrals", CNIcomponent.getStrFromXML(xml, "D"), CNIcomponent.getStrFromXML(p.xml, "D")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "I"), CNIcomponent.getStrFromXML(p.xml, "I"))) changesSb.Append(getChangeString("professional_referral", CNIcomponent.getStrFromXML(xml, "I"), CNIcomponent.getStrFromXML(p.xml, "I")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "J"), CNIcomponent.getStrFromXML(p.xml, "J"))) changesSb.Append(getChangeString("other_phone", CNIcomponent.getStrFromXML(xml, "J"), CNIcomponent.getStrFromXML(p.xml, "J")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "K"), CNIcomponent.getStrFromXML(p.xml, "K"))) changesSb.Append(getChangeString("address_same", CNIcomponent.getStrFromXML(xml, "K"), CNIcomponent.getStrFromXML(p.xml, "K")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "N"), CNIcomponent.getStrFromXML(p.xml, "N"))) changesSb.Append(getChangeString("alert_comments", CNIcomponent.getStrFromXML(xml, "N"), CNIcomponent.getStrFromXML(p.xml, "N")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "W"), CNIcomponent.getStrFromXML(p.xml, "W"))) changesSb.Append(getChangeString("sig_on_file", CNIcomponent.getStrFromXML(xml, "W"), CNIcomponent.getStrFromXML(p.xml, "W")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "AA"), CNIcomponent.getStrFromXML(p.xml, "AA"))) changesSb.Append(getChangeString("email_address", CNIcomponent.getStrFromXML(xml, "AA"), CNIcomponent.getStrFromXML(p.xml, "AA")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "BB"), CNIcomponent.getStrFromXML(p.xml, "BB"))) changesSb.Append(getChangeString("news_letter", CNIcomponent.getStrFromXML(xml, "BB"), CNIcomponent.getStrFromXML(p.xml, "BB")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "CC"), CNIcomponent.getStrFromXML(p.xml, "CC"))) changesSb.Append(getChangeString("insurance_notes", CNIcomponent.getStrFromXML(xml, "CC"), CNIcomponent.getStrFromXML(p.xml, "CC")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "DD"), CNIcomponent.getStrFromXML(p.xml, "DD"))) changesSb.Append(getChangeString("employed", CNIcomponent.getStrFromXML(xml, "DD"), CNIcomponent.getStrFromXML(p.xml, "DD")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "EE"), CNIcomponent.getStrFromXML(p.xml, "EE"))) changesSb.Append(getChangeString("fulltime", CNIcomponent.getStrFromXML(xml, "EE"), CNIcomponent.getStrFromXML(p.xml, "EE")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "FF"), CNIcomponent.getStrFromXML(p.xml, "FF"))) changesSb.Append(getChangeString("parttime", CNIcomponent.getStrFromXML(xml, "FF"), CNIcomponent.getStrFromXML(p.xml, "FF")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "GG"), CNIcomponent.getStrFromXML(p.xml, "GG"))) changesSb.Append(getChangeString("parents", CNIcomponent.getStrFromXML(xml, "GG"), CNIcomponent.getStrFromXML(p.xml, "GG")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "HH"), CNIcomponent.getStrFromXML(p.xml, "HH"))) changesSb.Append(getChangeString("hippa_sig", CNIcomponent.getStrFromXML(xml, "HH"), CNIcomponent.getStrFromXML(p.xml, "HH")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "II"), CNIcomponent.getStrFromXML(p.xml, "II"))) changesSb.Append(getChangeString("check_card_type", CNIcomponent.getStrFromXML(xml, "II"), CNIcomponent.getStrFromXML(p.xml, "II")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "JJ"), CNIcomponent.getStrFromXML(p.xml, "JJ"))) changesSb.Append(getChangeString("misc", CNIcomponent.getStrFromXML(xml, "JJ"), CNIcomponent.getStrFromXML(p.xml, "JJ")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "KK"), CNIcomponent.getStrFromXML(p.xml, "KK"))) changesSb.Append(getChangeString("notes", CNIcomponent.getStrFromXML(xml, "KK"), CNIcomponent.getStrFromXML(p.xml, "KK")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "LL"), CNIcomponent.getStrFromXML(p.xml, "LL"))) changesSb.Append(getChangeString("pref_contact", CNIcomponent.getStrFromXML(xml, "LL"), CNIcomponent.getStrFromXML(p.xml, "LL")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "MM"), CNIcomponent.getStrFromXML(p.xml, "MM"))) changesSb.Append(getChangeString("cell_phone", CNIcomponent.getStrFromXML(xml, "MM"), CNIcomponent.getStrFromXML(p.xml, "MM")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "NN"), CNIcomponent.getStrFromXML(p.xml, "NN"))) changesSb.Append(getChangeString("dl", CNIcomponent.getStrFromXML(xml, "NN"), CNIcomponent.getStrFromXML(p.xml, "NN")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "ident"), CNIcomponent.getStrFromXML(p.xml, "ident"))) changesSb.Append(getChangeString("ident", CNIcomponent.getStrFromXML(xml, "ident"), CNIcomponent.getStrFromXML(p.xml, "ident")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "contactInfo"), CNIcomponent.getStrFromXML(p.xml, "contactInfo"))) changesSb.Append(getChangeString("contact_info", CNIcomponent.getStrFromXML(xml, "contactInfo"), CNIcomponent.getStrFromXML(p.xml, "contactInfo")));
                if (!string.Equals(CNIcomponent.getStrFromXML(xml, "VV"), CNIcomponent.getStrFromXML(p.xml, "VV"))) changesSb.Append(getChangeString("pronoun", CNIcomponent.getStrFromXML(xml, "VV"), CNIcomponent.getStrFromXML(p.xml, "VV")));
                toReturn = false;
            }
            if (!object.Equals(this.nameType, p.nameType))
            {
                changesSb.Append(getChangeString("name_type", this.nameType, p.nameType)); toReturn = false;
            }
            // A null and an empty county code are not reported as a change.
            if ((!string.IsNullOrEmpty(this.countyParishCode) || !string.IsNullOrEmpty(p.countyParishCode)) && !string.Equals(this.countyParishCode, p.countyParishCode))
            {
                changesSb.Append(getChangeString("county/parish_code", this.countyParishCode, p.countyParishCode)); toReturn = false;
            }
            if (!this.locid.Equals(p.locid))
            {
                changesSb.Append(getChangeString("locid", this.locid, p.locid)); toReturn = false;
            }
            if (!deathIndicator.Equals(p.deathIndicator))
            {
                changesSb.Append(getChangeString("death_indicator", deathIndicator, p.deathIndicator)); toReturn = false;
            }
            // Death and opt-in dates are compared only when both sides have one, so a date present
            // on only one side adds no change line.
            if(deathDateTime != null && p.deathDateTime != null) { 
                if (!deathDateTime.Equals(p.deathDateTime))
                {
                    changesSb.Append(getChangeString("death_date", deathDateTime, p.deathDateTime)); toReturn = false;
                }
            }
            if (!hl7OptinIndicator.Equals(p.hl7OptinIndicator))
            {
                changesSb.Append(getChangeString("hl7_optin_indicator", hl7OptinIndicator, p.hl7OptinIndicator)); toReturn = false;
            }
            if(hl7OptinDateTime != null && p.hl7OptinDateTime != null) { 
                if (!hl7OptinDateTime.Equals(p.hl7OptinDateTime))
                {
                    changesSb.Append(getChangeString("hl7_optin_date", hl7OptinDateTime, p.hl7OptinDateTime)); toReturn = false;
                }
            }
            return toReturn;
        }
        /// <summary>
        /// Null becomes "", so the phone comparisons can call Equals on the result.
        /// </summary>
        public static string TrimEnd(string temp)
        {

            if (temp == null) return "";
            return temp.TrimEnd();
        }
        /// <summary>
        /// Gives ";field" when both values are null, and otherwise ';field ("old" to "new")', with
        /// the oldObj argument printed first and a null printed as empty text. An empty field name
        /// gives "". For example getChangeString("zip", "2", "1") gives ';zip ("1" to "2")'.
        /// </summary>
        public static string getChangeString<T>(string fieldName, T newObj, T oldObj)
        {
            if (string.IsNullOrEmpty(fieldName)) return string.Empty;
            StringBuilder toReturn = new StringBuilder(";" + fieldName);
            if (newObj == null && oldObj == null) return toReturn.ToString();
            else
            {
                toReturn.Append(" (\"").Append(((oldObj != null) ? oldObj.ToString() : string.Empty)).Append("\" to \"").Append(((newObj != null) ? newObj.ToString() : string.Empty)).Append("\")");
                return toReturn.ToString();
            }
        }
        /// <summary>
        /// Recognises null, empty, the exact mask "(   )    -     ", and any string that trims to
        /// "(   )    -". A partly typed number is not blank.
        /// </summary>
        public static bool phoneIsBlank(string temp)
        {
            if (string.IsNullOrEmpty(temp)) return true;
            if (temp.Equals("(   )    -     ") || temp.Trim().Equals("(   )    -")) return true;
            return false;
        }
        public virtual int getAcctid()
        {
            return acctid;
        }
        /// <summary>
        /// Takes the area code from the first non-blank of home, cell, other and work phone, in
        /// that order, and returns "" when all are blank. The cell and other phones arrive already
        /// formatted by NORMETOAdmin.displayPh.
        /// </summary>
        public virtual string getAreaCode()
        {
            if (!phoneIsBlank(patient_home_phone)) return getAreaCode(patient_home_phone);
            string cellPH = getCellPhone();
            if (!phoneIsBlank(cellPH)) return getAreaCode(cellPH);
            string otherPH = getOtherPhone();
            if (!phoneIsBlank(otherPH)) return getAreaCode(otherPH);
            if (!phoneIsBlank(patient_work_phone)) return getAreaCode(patient_work_phone);
            return string.Empty;
        }
        /// <summary>
        /// Needs at least 10 characters, punctuation included. It strips one leading "(" and
        /// returns the next three characters, so "(555) 123-4567" and "5551234567" both give "555",
        /// while "123-4567" is too short and gives "".
        /// </summary>
        public static string getAreaCode(string temp)
        {
            if (temp == null || temp.Length < 10) return "";
            if (temp.StartsWith("("))
            {
                temp = temp.Substring(1);
            }
            try
            {
                return temp.Substring(0, 3);
            }
            catch (Exception)
            {
                return "";
            }
        }
        public virtual string getLocalPhoneNumber()
        {
            return getLocalPhoneNumber(patient_home_phone);
        }
        /// <summary>
        /// Keeps only the digits, then returns the last seven of a ten-digit number or all of a
        /// seven-digit one; any other digit count gives "". "(555) 123-4567" gives "1234567".
        /// </summary>
        public static string getLocalPhoneNumber(string temp)
        {
            if (temp != null)
            {
                temp = Patient.getNum(temp);
                if (temp.Length == 10)
                {
                    temp = temp.Substring(3, 7);
                    return temp;
                }
                else if (temp.Length == 7)
                {
                    temp = temp.Substring(0, 7);
                    return temp;
                }
            }
            return "";
        }
        /// <summary>
        /// num must not be null; getLocalPhoneNumber checks for null before calling.
        /// </summary>
        static string getNum(string num)
        {
            char[] arrayCh = num.ToCharArray();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < arrayCh.Length; i++)
            {
                if (Char.IsDigit(arrayCh[i])) sb.Append(arrayCh[i]);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Area code of the billing home phone, key "n".
        /// </summary>
        public virtual string getBillAreaCode()
        {
            return getAreaCode(getValue("n"));
        }
        /// <summary>
        /// Returns the age in years, with a fraction for the part of the current birthday year
        /// already passed. Someone whose 30th birthday was 73 days ago, in a 365-day year, gets 30
        /// + 73/365 ≈ 30.2. A null birthday returns null, and a birthday in the future gives a
        /// negative value.
        /// </summary>
        public double? getAge()
        {
            if (birthday == null)
                return null;

            DateTime today = DateTime.Today;

            // Calculate the age.
            int age = today.Year - birthday.Value.Year;

            // Go back to the year in which the person was born in case of a leap year
            DateTime birthday2 = birthday.Value.AddYears(age);
            // If this year's birthday is still ahead, step back a year so birthday2 is the last
            // birthday passed. AddYears turns a 29 February birthday into 28 February in other
            // years.
            if (birthday2 > today)
            {
                birthday2 = birthday2.AddYears(-1);
                age--;
            }

            // daysBetween is 365 or 366, depending on whether the year after the last birthday
            // spans a 29 February.
            DateTime newDate = birthday2.AddYears(1);
            double daysBetween = (newDate - birthday2).Days;
            double daysPassed = (today - birthday2).Days;

            double toReturn = age + (daysPassed / daysBetween);
            return toReturn;
        }
        /// <summary>
        /// When the "K" flag is not set, the result is getPatientInfo(true) with the patient's own
        /// name and address. When it is set, the billing name from getBillName is used, falling
        /// back to the patient name, together with the billing address keys "d" to "h". In both
        /// cases the wrapper returned is the one getInfo builds.
        /// </summary>
        public virtual string getBillingInfo(out AuditLog_RecordAction.AddWrapper alAddWrap)

        {
            if (!CNIcomponent.getBoolFromXML(xml, "K"))
            {
                return getPatientInfo(true, out alAddWrap);
            }
            string name = getBillName(out alAddWrap);
            if (name == null || name.Equals("")) { AuditLog_RecordAction.AddWrapper alAddWrapTemp; name = getName(out alAddWrapTemp); }
            string addr1 = CNIcomponent.getStrFromXML(xml, "d");
            string addr2 = CNIcomponent.getStrFromXML(xml, "e");
            string city = CNIcomponent.getStrFromXML(xml, "f");
            string state = CNIcomponent.getStrFromXML(xml, "g");
            string zip = CNIcomponent.getStrFromXML(xml, "h");
            return getInfo(acctid, name, addr1, addr2, city, state, zip, out alAddWrap);
        }

        /// <summary>
        /// Returns six strings: name, address1, address2, city, state and zip. They come from the
        /// patient when "K" is not set and from the billing keys when it is. Its own audit wrapper,
        /// for a demographics query, is made only while the audit log is enabled; wrappers from the
        /// inner getName calls are discarded.
        /// </summary>
        public string[] getBillInfoVals(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction alAction = new AuditLog_RecordAction(acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                alAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                alAction.description = "Patient Demographics";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(alAction);
            }


            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
            if (!CNIcomponent.getBoolFromXML(xml, "K"))
            {
                return new string[] { this.getName(out alAddWrapTemp), patient_address1, patient_address2, patient_city, patient_state, patient_zip };
            }
            string name = getBillName(out alAddWrapTemp);
            if (name == null || name.Equals("")) { AuditLog_RecordAction.AddWrapper alAddWrapTemp2; name = getName(out alAddWrapTemp2); }
            string addr1 = CNIcomponent.getStrFromXML(xml, "d");
            string addr2 = CNIcomponent.getStrFromXML(xml, "e");
            string city = CNIcomponent.getStrFromXML(xml, "f");
            string state = CNIcomponent.getStrFromXML(xml, "g");
            string zip = CNIcomponent.getStrFromXML(xml, "h");
            return new string[] { name, addr1, addr2, city, state, zip };
        }

        /// <summary>
        /// Builds the billing name from key "k" title, "a" last, "b" first, "c" middle initial and
        /// "j" suffix, in forward order, so the parts "Ms", "Jane", "Q", "Doe" give "Ms Jane Q
        /// Doe".
        /// </summary>
        public virtual string getBillName(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getName(acctid, getValue("k"), getValue("a"), getValue("b"), getValue("c"), getValue("j"), null, true, out alAddWrap);
        }
        public virtual string getBillPhoneNum()
        {
            return getPhoneNum(getValue("n"));
        }
        public virtual char getCharValue(string pattern)
        {
            return CNIcomponent.getCharFromXML(xml, pattern);
        }
        public virtual DateTime? getDateValue(string pattern)
        {
            return CNIcomponent.getDateFromXML(xml, pattern);
        }
        public virtual float getFloatValue(string pattern)
        {
            return CNIcomponent.getFloatFromXML(xml, pattern);
        }

        /// <summary>
        /// This getter and the guarantor getters below return "" unless the "K" flag is set, and
        /// only then read the billing keys.
        /// </summary>
        public string getGuarantorName(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            return getBillName(out alAddWrap);
        }
        public string getGuarantorAddress1()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            return CNIcomponent.getStrFromXML(xml, "d");
        }
        public string getGuarantorAddress2()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            return CNIcomponent.getStrFromXML(xml, "e");
        }
        public string getGuarantorCity()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            return CNIcomponent.getStrFromXML(xml, "f");
        }
        public string getGuarantorState()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            return CNIcomponent.getStrFromXML(xml, "g");
        }
        public string getGuarantorZip()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            return CNIcomponent.getStrFromXML(xml, "h");
        }
        /// <summary>
        /// A blank phone mask comes back as "".
        /// </summary>
        public string getGuarantorHomePH()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            string toreturn = CNIcomponent.getStrFromXML(xml, "n");
            if (phoneIsBlank(toreturn)) return "";
            return toreturn;
        }
        public string getGuarantorWorkPH()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            string toreturn = CNIcomponent.getStrFromXML(xml, "o");
            if (phoneIsBlank(toreturn)) return "";
            return toreturn;
        }
        public string getGuarantorSex()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            return CNIcomponent.getStrFromXML(xml, "SS");
        }
        public string getGuarantorBirthday()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            string tempDt = CNIcomponent.getStrFromXML(xml, "TT");
            // The raw stored string is returned, and only when NORMETOAdmin.readDate can parse it.
            if (!string.IsNullOrEmpty(tempDt) && NORMETOAdmin.readDate(tempDt) != null) return tempDt;
            return "";
        }
        public string getGuarantorSSN()
        {
            if (!CNIcomponent.getBoolFromXML(xml, "K")) return "";
            return CNIcomponent.getStrFromXML(xml, "UU");
        }

        /// <summary>
        /// Deserializes a new list from the contactInfo key on each call and returns null when the
        /// key is empty. The contactInfoList field is not updated.
        /// </summary>
        public List<ContactInfo> getContactInfo()
        {
            string temp = CNIcomponent.getStrFromXML(xml, "contactInfo");
            if (!string.IsNullOrEmpty(temp))
                return NORMETOAdmin.XmlDeserializeFromString<List<ContactInfo>>(temp);
            else
                return null;
        }

        public List<Identification> getIdentification()
        {
            string temp = CNIcomponent.getStrFromXML(xml, "ident");
            if (!string.IsNullOrEmpty(temp))
                return NORMETOAdmin.XmlDeserializeFromString<List<Identification>>(temp);
            else
                return null;
        }

        /// <summary>
        /// Same block with the date-of-birth line hidden.
        /// </summary>
        public static string getInfo(int acctid, string name, string addr1, string addr2, string city, string state, string zip, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getInfo(acctid, name, addr1, addr2, city, state, zip, true, null, out alAddWrap);
        }
        /// <summary>
        /// Builds a block of lines joined by CRLF: the name, an optional DOB line, the address
        /// lines that are present, then "city, state zip". A missing name, city or state is
        /// replaced by fixed placeholder text, and a zip of "0" is dropped. With name "Doe, Jane",
        /// address1 "A1", city "C", state "ST" and zip "0" the result is "Doe, Jane\r\nA1\r\nC, ST
        /// " with a trailing space. The audit wrapper is made only for acctid above 0 while the
        /// audit log is enabled.
        /// </summary>
        public static string getInfo(int acctid, string name, string addr1, string addr2, string city, string state, string zip, bool hidedob, DateTime? dob, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (acctid > 0)
            {
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction alAction = new AuditLog_RecordAction(acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                    alAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    alAction.description = "Patient Demographics";
                    alAddWrap = new AuditLog_RecordAction.AddWrapper(alAction);
                }
            }
            StringBuilder sb = new StringBuilder();

            if (name == null || name.Equals("")) name = "No Name Available";
            sb.Append(name).Append("\r\n");

            if (!hidedob)
            {
                sb.Append("DOB: ");

                // In "M/d/yyyy" the slash is the current culture's date separator.
                if (dob != null)
                    sb.Append(((DateTime)dob).ToString("M/d/yyyy"));
                else
                    sb.Append("Unknown");

                sb.Append("\r\n");
            }

            if (!string.IsNullOrEmpty(addr1))
                sb.Append(addr1).Append("\r\n");

            if (!string.IsNullOrEmpty(addr2))
                sb.Append(addr2).Append("\r\n");

            if (city == null || city.Equals("")) city = "'No City Found'";
            sb.Append(city).Append(", ");
            if (state == null || state.Equals("")) state = "'No State Found'";
            sb.Append(state);
            if (zip == null || zip.Equals("") || zip.Equals("0")) zip = "";

            sb.Append(" ").Append(zip);

            return sb.ToString();
        }
        /// <summary>
        /// Always ends with a space: address1, a space, then address2 and a space when address2 is
        /// present. Two empty parts give " ".
        /// </summary>
        public string getAddressLine1()
        {
            string addr1 = this.patient_address1;

            if (addr1 == null || addr1.Equals(""))
            {
                addr1 = "";
            }
            string addr2 = this.patient_address2;
            if (addr2 == null || addr2.Equals(""))
            {
                addr2 = "";
            }
            else
            {
                addr2 = new StringBuilder().Append(addr2).Append(' ').ToString();
            }
            return new StringBuilder().Append(addr1).Append(' ').Append(addr2).ToString();
        }
        /// <summary>
        /// Always contains ", " and the space before the zip, so all-empty parts give ",  "; a zip
        /// of "0" is left out.
        /// </summary>
        public string getAddressLine2()
        {
            string city = this.patient_city;
            if (city == null || city.Equals(""))
            {
                city = "";
            }
            string state = this.patient_state;
            if (state == null || state.Equals(""))
            {
                state = "";
            }
            string zip = this.patient_zip;
            if (zip == null || zip.Equals(""))
            {
                zip = "";
            }
            if (zip.Equals("0"))
            {
                zip = "";
            }
            return new StringBuilder().Append(city).Append(", ").Append(state).Append(' ').Append(zip).ToString();
        }
        /// <summary>
        /// getAddressLine1 and getAddressLine2 run together, relying on the trailing space after
        /// the address parts as the only separator.
        /// </summary>
        public string getAddress1Line()
        {
            string addr1 = this.patient_address1;

            if (addr1 == null || addr1.Equals(""))
            {
                addr1 = "";
            }
            string addr2 = this.patient_address2;
            if (addr2 == null || addr2.Equals(""))
            {
                addr2 = "";
            }
            else
            {
                addr2 = new StringBuilder().Append(addr2).Append(' ').ToString();
            }

            string city = this.patient_city;
            if (city == null || city.Equals(""))
            {
                city = "";
            }
            string state = this.patient_state;
            if (state == null || state.Equals(""))
            {
                state = "";
            }
            string zip = this.patient_zip;
            if (zip == null || zip.Equals(""))
            {
                zip = "";
            }
            if (zip.Equals("0"))
            {
                zip = "";
            }
            return new StringBuilder().Append(addr1).Append(' ').Append(addr2).Append(city).Append(", ").Append(state).Append(' ').Append(zip).ToString();
        }

        /// <summary>
        /// Scans the 12 slots 'a' to 'l' and returns the member id (slot + "b") of the first slot
        /// whose plan id ("u") or insurance id ("a") equals insid. A zero plan id is not compared,
        /// and "" means no slot matched.
        /// </summary>
        public virtual string getInsID(int insid)
        {
            for (int i = 0; i < 12; i++)
            {
                char ch = (char)('a' + i);
                int temp = getIntValue(ch + "u");
                if (temp != 0)
                    if (temp == insid) return getValue(ch + "b");
                if (getIntValue(ch + "a") == insid) return getValue(ch + "b");
            }
            return "";
        }
        /// <summary>
        /// Returns every matching slot index in ascending order, testing the insurance id and the
        /// plan id alike.
        /// </summary>
        public virtual int[] getInsuranceIndex(int insid)
        {
            List<int> index = new List<int>();
            for (int i = 0; i < 12; i++)
            {
                char ch = (char)('a' + i);
                if (getIntValue(ch + "a") == insid || getIntValue(ch + "u") == insid) index.Add(i);
            }
            return index.ToArray();
        }
        public virtual int getIntValue(string pattern)
        {
            return CNIcomponent.getIntFromXML(xml, pattern);
        }
        /// <summary>
        /// Resolves the value stored under "p". It is tried first as a code in
        /// SelectableItem.maritalstatus, which gives that entry's Text. Failing that, a single
        /// letter is mapped by the switch below, with any other single letter giving "Unknown".
        /// Longer unmatched text is returned unchanged, and an empty value stays "".
        /// </summary>
        public virtual string getMaritalStatus()
        {
            string toreturn = getValue(pfields.marital_status);

            if (!string.IsNullOrEmpty(toreturn))
            {
                int index = SelectableObject.getIndex(SelectableItem.maritalstatus, toreturn);
                if (index > -1)
                    return SelectableItem.maritalstatus[index].Text;
            }
            if (toreturn.Length == 1)
            {
                switch (toreturn.ToUpper())
                {
                    case "S":
                        return "Single";
                    case "M":
                        return "Married";
                    case "X":
                        return "Seperated";
                    case "D":
                        return "Divorced";
                    case "W":
                        return "Widowed";
                    default:
                        return "Unknown";
                }
            }
            return toreturn;
        }

        /// <summary>
        /// Prefers the slot's plan id and falls back to its insurance id when the plan id is 0.
        /// </summary>
        public int getInsuranceNameWithPlan(int index)
        {
            int ret = getInsurancePlanId(index);
            if (ret != 0)
                return ret;
            return getInsuranceId(index);

        }

        /// <summary>
        /// Does the same thing as getName(false);
        /// </summary>
        /// <returns></returns>
        public virtual string getName(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return this.getName(false, out alAddWrap);
        }

        /// <summary>
        /// True Get the name in the order Last Name, First Name Middle Name
        /// False Get the name in the order First Name, Last Name Suffix
        /// </summary>
        /// <returns></returns>
        public static string getName(Pat pat, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getName(pat, true, false, out alAddWrap);
        }

        /// <summary>
        /// True Get the name in the order Last Name, First Name Middle Name
        /// False Get the name in the order First Name, Last Name Suffix
        /// </summary>
        /// <returns></returns>
        public static string getName(Pat pat, bool lf, bool hidenickname, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // In the first-last branch the check uses tempNick but the text appended is
            // pat.patient_nickname. This overload never creates an audit wrapper and does not trim
            // its result.
            alAddWrap = null;
            string tempNick = pat.patient_nickname;
            if (hidenickname) tempNick = "";

            if (lf)
            {
                return getName(pat.acctid, pat.patient_last_name, pat.patient_first_name, pat.patient_middle_name, pat.patient_suffix, tempNick, out alAddWrap);
            }
            else
            {
                string tempPat = new StringBuilder().Append(pat.patient_first_name).Append(" ").Append(pat.patient_last_name).Append(" ").Append(pat.patient_suffix).ToString();
                if (tempNick != null && !tempNick.Equals(""))
                {
                    tempPat = new StringBuilder().Append(tempPat).Append(" (").Append(pat.patient_nickname).Append(')').ToString();
                }
                return tempPat;
            }
        }

        /// <summary>
        /// True Get the name in the order First Name Middle Name Last Name Suffix
        /// False Get the name in the order Last Name, First Name Middle Name
        /// </summary>
        /// <returns></returns>
        public virtual string getName(bool forward, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passes no title.
            return getName(acctid, null, patient_last_name, patient_first_name, patient_middle_name, patient_suffix, patient_nickname, forward, out alAddWrap);
        }

        /// <summary>
        /// True Get the name in the order First Name Middle Name Last Name Suffix
        /// False Get the name in the order Last Name, First Name Middle Name
        /// </summary>
        /// <returns></returns>
        public virtual string getName(bool forward, bool removeNickname, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // removeNickname matters only for the last-first form; the forward form never shows a
            // nickname.
            string nickname = patient_nickname;
            if (removeNickname)
            {
                nickname = null;
            }
            return getName(acctid, null, patient_last_name, patient_first_name, patient_middle_name, patient_suffix, nickname, forward, out alAddWrap);
        }

        public static string getName(int acctid, string last, string first, string middle, string suffix, string nickname, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getName(acctid, null, last, first, middle, suffix, nickname, out alAddWrap);
        }

        public static string getName(int acctid, string title, string last, string first, string middle, string suffix, string nickname, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getName(acctid, title, last, first, middle, suffix, nickname, false, out alAddWrap);
        }

        public static string getName(int acctid, string title, string last, string first, string middle, string suffix, string nickname, bool forward, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // The audit record is skipped when the current process has the one excluded name, and
            // otherwise is made only while the audit log is enabled.
            if (System.Diagnostics.Process.GetCurrentProcess()?.ProcessName != "GarteLixKiosk" &&
                AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction alAction = new AuditLog_RecordAction(acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                alAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                alAction.description = "Patient Demographics";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(alAction);
            }
            // Forward order ignores the nickname: title "Dr", first "Jane", middle "Q", last "Doe"
            // and suffix "Jr" give "Dr Jane Q Doe Jr".
            if (forward)
            {
                StringBuilder nameSB = new StringBuilder();

                // A title is dropped when first is exactly " ", even if the title itself has text.
                if (!string.IsNullOrEmpty(title) && !string.Equals(first, " "))
                {
                    nameSB.Append(title).Append(" ");
                }
                if (first != null)
                {
                    nameSB.Append(first).Append(" ");
                }
                if (!string.IsNullOrEmpty(middle) && !middle.Equals(" "))
                {
                    nameSB.Append(middle).Append(" ");
                }
                if (last != null)
                {
                    nameSB.Append(last).Append(" ");
                }
                if (!string.IsNullOrEmpty(suffix) && !suffix.Equals(" "))
                {
                    nameSB.Append(suffix).Append(" ");
                }
                // Each appended part brings a trailing space, which TrimEnd removes. The
                // placeholder is returned only when nothing at all was appended.
                if (nameSB.ToString().Length == 0)
                {
                    return "No Name Available";
                }
                else
                    return nameSB.ToString().TrimEnd();

            }
            else
            {
                // Last-first order: the same parts with nickname "JJ" give "Dr Doe, Jane Q (JJ)
                // Jr". A last name that is empty but not null still appends ", ", so a name with
                // no other parts trims to "," instead of the placeholder.
                StringBuilder nameSB = new StringBuilder();

                if (!string.IsNullOrEmpty(title) && !title.Equals(" "))
                {
                    nameSB.Append(title).Append(" ");
                }

                if (last != null)
                {
                    nameSB.Append(last).Append(", ");
                }
                if (first != null)
                {
                    nameSB.Append(first).Append(" ");
                }
                if (!string.IsNullOrEmpty(middle) && !middle.Equals(" "))
                {
                    nameSB.Append(middle).Append(" ");
                }
                if (!string.IsNullOrEmpty(nickname))
                {
                    nameSB.Append("(").Append(nickname).Append(") ");
                }
                if (!string.IsNullOrEmpty(suffix) && !suffix.Equals(" "))
                {
                    nameSB.Append(suffix).Append(" ");
                }
                if (nameSB.ToString().Length == 0)
                {
                    return "No Name Available";
                }
                else
                    return nameSB.ToString().TrimEnd();
            }
        }

        /// <summary>
        /// Get name, address1, address2, city, state, zip
        /// </summary>
        /// <returns></returns>
        public virtual string getPatientInfo(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The inner getName wrapper is discarded; the wrapper returned comes from getInfo.
            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
            return getInfo(acctid, getName(out alAddWrapTemp), patient_address1, patient_address2, patient_city, patient_state, patient_zip, out alAddWrap);
        }
        /// <summary>
        /// False - name is in last then first format e.g. Doe, John
        /// True - name is in first then last format e.g. John Doe
        /// </summary>
        /// <returns></returns>
        public virtual string getPatientInfo(bool backwards, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
            return getInfo(acctid, getName(backwards, out alAddWrapTemp), patient_address1, patient_address2, patient_city, patient_state, patient_zip, out alAddWrap);
        }
        /// <summary>
        /// False - name is in last then first format e.g. Doe, John
        /// True - name is in first then last format e.g. John Doe
        /// </summary>
        /// <returns></returns>
        public virtual string getPatientInfo(bool backwards, bool hidenickname, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
            return getInfo(acctid, getName(backwards, hidenickname, out alAddWrapTemp), patient_address1, patient_address2, patient_city, patient_state, patient_zip, out alAddWrap);
        }
        /// <summary>
        /// False - name is in last then first format e.g. Doe, John
        /// True - name is in first then last format e.g. John Doe
        /// </summary>
        /// <returns></returns>
        public virtual string getPatientInfo(bool backwards, bool hidenickname, bool hidedob, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
            return getInfo(acctid, getName(backwards, hidenickname, out alAddWrapTemp), patient_address1, patient_address2, patient_city, patient_state, patient_zip, hidedob, birthday, out alAddWrap);
        }
        /// <summary>
        /// Key slot + "o", the relation field of that insurance slot.
        /// </summary>
        public virtual string getPatientRelation(int index)
        {
            char ch = (char)('a' + index);
            return getValue(ch + "o");
        }
        /// <summary>
        /// Get the phonenumber of the patient
        /// </summary>
        /// <returns></returns>
        public virtual string getPhoneNum()
        {
            // Same phone order as getAreaCode(). Cell and other phones are already formatted by
            // NORMETOAdmin.displayPh before they are reduced here.
            if (!phoneIsBlank(patient_home_phone)) return getPhoneNum(patient_home_phone);
            string cellPH = getCellPhone();
            if (!phoneIsBlank(cellPH)) return getPhoneNum(cellPH);
            string otherPH = getOtherPhone();
            if (!phoneIsBlank(otherPH)) return getPhoneNum(otherPH);
            if (!phoneIsBlank(patient_work_phone)) return getPhoneNum(patient_work_phone);
            return string.Empty;
        }

        /// <summary>
        /// Cuts at the first carriage return and removes parentheses, spaces and hyphens. Ten or
        /// more characters drop the first three and put a hyphen after the next three, so "(555)
        /// 123-4567" gives "123-4567". Four to nine characters get a hyphen after three, so
        /// "1234567" gives "123-4567". Three or fewer characters come back as they are, and other
        /// characters such as dots are kept.
        /// </summary>
        public static string getPhoneNum(string temp)
        {
            string tempToReturn = "";
            try
            {
                if (temp == null) { return ""; }
                if (temp.IndexOf('\r') != -1)
                {
                    temp = temp.Substring(0, temp.IndexOf('\r'));
                }

                temp = temp.Replace("(", "").Replace(" ", "").Replace(")", "").Replace("-", "");

                if (temp.Length == 0)
                {
                    return "";
                }
                else if (temp.Length >= 10)
                {
                    tempToReturn = new StringBuilder().Append(temp.Substring(3, 3)).Append("-").Append(temp.Substring(6)).ToString();
                }
                else if (temp.Length > 3)
                {
                    tempToReturn = new StringBuilder().Append(temp.Substring(0, 3)).Append("-").Append(temp.Substring(3)).ToString();
                }
                else
                {
                    tempToReturn = temp;
                }

            }
            catch (Exception)
            {
                tempToReturn = "";
            }
            return tempToReturn;
        }
        /// <summary>
        /// Every xml read in this class that returns text goes through here. A null result, or the
        /// empty date mask "/  /", becomes "", so this method never returns null.
        /// </summary>
        public virtual string getValue(string pattern)
        {
            string toreturn = CNIcomponent.getStrFromXML(xml, pattern);
            if (toreturn == null || toreturn.Equals("/  /"))
            {
                return "";
            }
            return toreturn;
        }
        /// <summary>
        /// When the slot's "e" flag is not set, the patient is the insured and the patient's own
        /// values are returned; otherwise the slot's stored value is returned, here slot + "f". The
        /// following insured getters use the same rule.
        /// </summary>
        public virtual string getInsuredName(int index, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (getIsPrimary(index)) return this.getName(out alAddWrap);
            char ch = (char)('a' + index);
            return getValue(ch + "f");
        }
        public virtual string getInsuredEmployer(int index)
        {
            if (getIsPrimary(index)) return getEmployer();
            char ch = (char)('a' + index);
            return getValue(ch + "n");
        }
        public virtual string getInsuredAddress(int index)
        {
            if (getIsPrimary(index)) return patient_address1;
            char ch = (char)('a' + index);
            return getValue(ch + "g");
        }
        public virtual string getInsuredCity(int index)
        {
            if (getIsPrimary(index)) return patient_city;
            char ch = (char)('a' + index);
            return getValue(ch + "h");
        }
        public virtual string getInsuredState(int index)
        {
            if (getIsPrimary(index)) return patient_state;
            char ch = (char)('a' + index);
            return getValue(ch + "i");
        }
        public virtual string getInsuredZip(int index)
        {
            if (getIsPrimary(index)) return patient_zip;
            char ch = (char)('a' + index);
            return getValue(ch + "j");
        }
        public virtual string getInsuredPhone(int index)
        {
            // For the patient, this gives "(" + area code + ")" + local part, built from the first
            // non-blank phone, so "(555) 123-4567" becomes "(555)123-4567".
            if (getIsPrimary(index)) return "(" + getAreaCode() + ")" + getPhoneNum();
            char ch = (char)('a' + index);
            string toreturn = getValue(ch + "k");
            if (phoneIsBlank(toreturn)) return "";
            return toreturn;
        }
        public virtual string getInsuredDOB(int index)
        {
            // A short date string in the current culture, or "" with no birthday.
            if (getIsPrimary(index)) return (birthday != null ? birthday.Value.ToShortDateString() : string.Empty);
            char ch = (char)('a' + index);
            return getValue(ch + "l");
        }
        public virtual string getInsuredSex(int index)
        {
            if (getIsPrimary(index)) return patient_sex.ToString();
            char ch = (char)('a' + index);
            string toreturn = getValue(ch + "m");
            // An empty insured sex becomes "U".
            if (string.IsNullOrEmpty(toreturn)) return "U";
            return toreturn;
        }
        /// <summary>
        /// Checks the DD, EE and FF flags in that order, and the first one set wins.
        /// </summary>
        public virtual string getPatientEmploymentStatus()
        {
            if (CNIcomponent.getBoolFromXML(xml, "DD")) return "Employed";
            if (CNIcomponent.getBoolFromXML(xml, "EE")) return "Full-Time Student";
            if (CNIcomponent.getBoolFromXML(xml, "FF")) return "Part-Time Student";
            return "Other";
        }
        /// <summary>
        /// Slot 0 is 'a', so slot 3's insurance id is read from key "da".
        /// </summary>
        public virtual int getInsuranceId(int index)
        {
            char ch = (char)('a' + index);
            return getIntValue(ch + "a");
        }
        public virtual int getInsurancePlanId(int index)
        {
            char ch = (char)('a' + index);
            return getIntValue(ch + "u");
        }
        /// <summary>
        /// Collects the positive insurance and plan ids of all 12 slots into one sorted list. The
        /// list stays null when no slot has a positive id.
        /// </summary>
        public List<int> getInsuranceIdList()
        {
            List<int> acctid_ins = null;
            for (int i = 0; i < 12; i++)
            {
                int insid = getInsuranceId(i);
                if (insid > 0)
                    ValneVo.InsertIntoSortedList(ref acctid_ins, insid, NORMETOInt.CompareNormal());
                int insPlanid = getInsurancePlanId(i);
                if (insPlanid > 0)
                    ValneVo.InsertIntoSortedList(ref acctid_ins, insPlanid, NORMETOInt.CompareNormal());
            }
            return acctid_ins;
        }
        /// <summary>
        /// Always 12 entries in slot order with zeros kept, so a position is its slot number.
        /// getPatientInsurances builds one PatientInsurance per entry.
        /// </summary>
        public List<int> getInsuranceIdListIndexBased()
        {
            List<int> acctid_ins = new List<int>();
            for (int i = 0; i < 12; i++)
            {
                int insid = getInsuranceId(i);
                acctid_ins.Add(insid);
            }
            return acctid_ins;
        }
        /// <summary>
        /// Without phoneonly, returns the stored "LL" text as it is. With phoneonly: empty gives
        /// "Unknown"; "Email" is replaced by the first non-blank phone kind in home, cell, other,
        /// work order, or "" if there is none; "Text Message" gives "Cell Phone"; anything else is
        /// returned unchanged.
        /// </summary>
        public string getPrefType(bool phoneonly = false)
        {
            string toreturn = getValue("LL");
            if (!phoneonly) return toreturn;
            else
            {
                if (string.IsNullOrEmpty(toreturn)) return ("Unknown");
                else if (toreturn.Equals("Email"))
                {
                    if (!phoneIsBlank(patient_home_phone)) return ("Home Phone");
                    string cellPH = getCellPhone();
                    if (!phoneIsBlank(cellPH)) return ("Cell Phone");
                    string otherPH = getOtherPhone();
                    if (!phoneIsBlank(otherPH)) return ("Other Phone");
                    if (!phoneIsBlank(patient_work_phone)) return ("Work Phone");
                    return string.Empty;
                }
                else if (string.Equals("Text Message", toreturn))
                    return ("Cell Phone");
                else
                    return toreturn;
            }
        }
        /// <summary>
        /// Shows the contact detail for the stored preference, prefixed with "*" when star is set.
        /// The phone choices map to the matching number and "Text Message" to the cell phone. Any
        /// other preference gives "(area) local" without the star when phoneonly is set, and
        /// otherwise the email address for "Email" and "" for the rest.
        /// </summary>
        public string getPrefInfo(bool star, bool phoneonly)
        {
            string addStar = "";
            if (star) addStar = "*";

            string prefer = getValue("LL");
            if (prefer.Equals("Home Phone"))
                return (addStar + NORMETOAdmin.displayPh(patient_home_phone, true));
            else if (prefer.Equals("Work Phone"))
                return (addStar + NORMETOAdmin.displayPh(patient_work_phone, true));
            else if (prefer.Equals("Cell Phone") || prefer.Equals("Text Message"))
                return (addStar + getCellPhone());
            else if (prefer.Equals("Other Phone"))
                return (addStar + getOtherPhone());
            else if (phoneonly) return "(" + getAreaCode() + ") " + getPhoneNum();
            else if (prefer.Equals("Email"))
                return (addStar + getEmailAddress());
            else
                return string.Empty;
        }
        public string getInsNotes()
        {
            return getValue("CC");
        }
        public string getReferral()
        {
            return getReferral(null);
        }
        /// <summary>
        /// Returns the first non-empty of keys "D", "I" and "s". A non-empty "I" is replaced by
        /// proName when proName is non-empty.
        /// </summary>
        public string getReferral(string proName)
        {
            string toreturn = getValue("D");

            if (toreturn != null && !toreturn.Equals("")) return toreturn;

            toreturn = getValue("I");
            if (toreturn != null && !toreturn.Equals(""))
                if (proName == null || proName.Equals(""))
                    return toreturn;
                else
                    return proName;

            toreturn = getValue("s");
            if (toreturn != null && !toreturn.Equals(""))
                return toreturn;
            return "";
        }
        public string getOccupation()
        {
            return getValue("r");
        }
        public string getEmailAddress()
        {
            return getValue("AA");
        }
        /// <summary>
        /// Key "J", formatted by NORMETOAdmin.displayPh.
        /// </summary>
        public string getOtherPhone()
        {
            return NORMETOAdmin.displayPh(getValue("J"), true);
        }
        public string getCellPhone()
        {
            return NORMETOAdmin.displayPh(getValue("MM"), true);

        }
        public string getMisc2()
        {
            return getValue("JJ");
        }
        /// <summary>
        /// Key "A", read as a single char.
        /// </summary>
        public char getSendStatements()
        {
            return CNIcomponent.getCharFromXML(xml, "A");
        }
        public char getNewsLetter()
        {
            return CNIcomponent.getCharFromXML(xml, "BB");
        }
        /// <summary>
        /// Key "W", read as a date and formatted by NORMETOAdmin.displayDate.
        /// </summary>
        public string getSig_On_File()
        {
            return NORMETOAdmin.displayDate(getDateValue("W"));
        }
        public string getHipaa_Sig()
        {
            return NORMETOAdmin.displayDate(getDateValue("HH"));
        }
        public int getCourtesyDisc()
        {
            return getIntValue("C");
        }
        public char getApplyFinance()
        {
            return CNIcomponent.getCharFromXML(xml, "B");
        }
        public string getGroupId(int insnum)
        {
            return getValue(((char)('a' + insnum)) + "c");
        }
        /// <summary>
        /// Returns the slot's signature value (slot + "p") only when its "e" flag is set, that is
        /// when the patient is not the insured; otherwise "". index + 97 is the same slot letter as
        /// 'a' + index.
        /// </summary>
        public virtual string getInsSigDate(int index)
        {
            if (CNIcomponent.getBoolFromXML(xml, (char)(index + 97) + "e"))
            {
                return (getValue((char)(index + 97) + "p"));
            }
            return "";
        }
        public string getEmployer()
        {
            return getValue("q");
        }
        public string getMemberID(int index)
        {
            char ch = (char)('a' + index);
            return getValue(ch + "b");
        }
        public string getPolGroupNum(int index)
        {
            char ch = (char)('a' + index);
            return getValue(ch + "c");
        }
        /// <summary>
        /// True when the slot's "e" flag is not set. The insured getters use this to choose between
        /// the patient's own data and the slot's p_ values.
        /// </summary>
        public bool getIsPrimary(int index)
        {
            char ch = (char)('a' + index);
            return !CNIcomponent.getBoolFromXML(xml, ch + "e");
        }
        /// <summary>
        /// Each setter in this group writes one slot field through CNIcomponent.updateXML. The key
        /// is the slot letter 'a' + index followed by the field letter from ifields; index 11 gives
        /// 'l', the last slot any reader in this class scans.
        /// </summary>
        public virtual void setIns(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "a", value);
        }
        public virtual void setInsId(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "b", value);
        }
        public virtual void setInsPolicyGroupNumber(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "c", value);
        }
        public virtual void setInsCoPayment(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "d", value);
        }
        public virtual void setNotPrimary(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "e", value);
        }
        public virtual void setInsuredName(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "f", value);
        }
        public virtual void setInsuredAddress(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "g", value);
        }
        public virtual void setInsuredCity(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "h", value);
        }
        public virtual void setInsuredState(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "i", value);
        }
        public virtual void setInsuredZip(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "j", value);
        }
        public virtual void setInsuredPhone(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "k", value);
        }
        public virtual void setInsuredDOB(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "l", value);
        }
        public virtual void setInsuredSex(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "m", value);
        }
        public virtual void setInsuredEmployer(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "n", value);
        }
        public virtual void setInsuredRelation(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "o", value);
        }
        public void setInsuredSig(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "p", value);
        }
        public void setInsuredSsn(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "q", value);
        }
        // Insurance Methods
        public virtual void setIns2(int index, string value)
        {
            // This second group writes the same keys as setIns and the setters after it, but
            // through CNIcomponent.updateXMLIns instead of updateXML.
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "a", value);
        }
        public virtual void setInsId2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "b", value);
        }
        public virtual void setInsPolicyGroupNumber2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "c", value);
        }
        public virtual void setInsCoPayment2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "d", value);
        }
        public virtual void setNotPrimary2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "e", value);
        }
        public virtual void setInsuredName2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "f", value);
        }
        public virtual void setInsuredAddress2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "g", value);
        }
        public virtual void setInsuredCity2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "h", value);
        }
        public virtual void setInsuredState2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "i", value);
        }
        public virtual void setInsuredZip2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "j", value);
        }
        public virtual void setInsuredPhone2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "k", value);
        }
        public virtual void setInsuredDOB2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "l", value);
        }
        public virtual void setInsuredSex2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "m", value);
        }
        public virtual void setInsuredEmployer2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "n", value);
        }
        public virtual void setInsuredRelation2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "o", value);
        }
        public void setInsuredSig2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "p", value);
        }
        public void setInsuredSsn2(int index, string value)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXMLIns(xml, ch + "q", value);
        }
        // end Insurance Method
        public string getInsuredSSN(int index)
        {
            char ch = (char)('a' + index);
            return getValue(ch + "q");
        }
        /// <summary>
        /// Bool overload of setNotPrimary for key slot + "e"; CNIcomponent.updateXML decides how
        /// the bool is written.
        /// </summary>
        public void setNotPrimaryOnAcct(int index, bool val)
        {
            char ch = (char)('a' + index);
            xml = CNIcomponent.updateXML(xml, ch + "e", val);
        }
        /// <summary>
        /// Null and empty both store "" under slot + "r".
        /// </summary>
        public void setInsuredAcctid(int index, string acctid)
        {
            char ch = (char)('a' + index);
            if (acctid != "" && acctid != null)
            {
                xml = CNIcomponent.updateXML(xml, ch + "r", acctid);
            }
            else
            {
                xml = CNIcomponent.updateXML(xml, ch + "r", "");
            }
        }
        public string getInsuredAcctid(int index)
        {
            char ch = (char)('a' + index);
            return getValue(ch + "r");
        }
        public void setSigOnFile(string value)
        {
            xml = CNIcomponent.updateXML(xml, "W", value);
        }
        public void setHIPAASig(string value)
        {
            xml = CNIcomponent.updateXML(xml, "HH", value);

        }
        /// <summary>
        /// The key is "vspid_" plus the slot letter, so slot 1 reads "vspid_b".
        /// </summary>
        public string getVspId(int index)
        {
            char ch = (char)('a' + index);
            return getValue("vspid_" + ch);
        }
        /// <summary>
        /// For each Insurance, finds the first of the 12 slots whose plan id, or insurance id when
        /// the plan id is 0, equals its insid, and reads that slot's copay ("d") as money. An
        /// insurance with no matching slot keeps 0, and a null array gives an empty one. The slot
        /// ids are read again for every insurance.
        /// </summary>
        public long[] getInsCopay(Insurance[] ins)
        {
            if (ins == null) return new long[] { };
            long[] toreturn = new long[ins.Length];

            for (int i = 0; i < ins.Length; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    char ch = (char)('a' + j);
                    int temp = getIntValue(ch + "u");
                    if (temp == 0)
                        temp = getIntValue(ch + "a");
                    if (temp == 0)
                        continue;
                    if (ins[i].insid == temp)
                    {
                        toreturn[i] = CNIcomponent.getMoneyFromXML(xml, ch + "d");
                        break;
                    }
                }
            }
            return toreturn;
        }
        public int getPrimaryDrEmpid()
        {
            return getIntValue("u");
        }
        /// <summary>
        /// Orders by last name, then first name, using culture-sensitive string.CompareTo. other
        /// must not be null, and this instance's last and first names must not be null.
        /// </summary>
        public int CompareTo(Patient other)
        {
            int toreturn = this.patient_last_name.CompareTo(other.patient_last_name);
            if (toreturn != 0) return toreturn;
            return this.patient_first_name.CompareTo(other.patient_first_name);
        }
        /// <summary>
        /// Stores "Y" or "N". getBoolValue treats anything but "Y" as false, including "y" and an
        /// absent key.
        /// </summary>
        public void setPatValue(pfields type, bool val)
        {
            if (val) setPatValue(type, "Y");
            else setPatValue(type, "N");
        }
        public bool getBoolValue(pfields type)
        {
            return "Y".Equals(getValue(type));
        }
        public void setPatValue(pfields type, string val)
        {
            string pattern = getPattern(type);
            xml = CNIcomponent.updateXML(xml, pattern, val);
        }
        /// <summary>
        /// For example ins_notes is 54, so c = 'A' + 2 = 'C' and the key is "CC".
        /// </summary>
        public static string getPattern(pfields type)
        {
            if ((int)type < 26)
                return (((char)('a' + (int)type)).ToString());

            else if ((int)type < 52)
            {
                return (((char)('A' + ((int)type - 26))).ToString());
            }
            else
            {
                char c = (char)('A' + ((int)type - 52));
                return (((char)(c)).ToString() + ((char)(c)).ToString());
            }
        }
        public string getValue(pfields type)
        {
            string pattern = getPattern(type);
            return getValue(pattern);
        }

        /// <summary>
        /// The key is the slot letter (insnum + 97, so 'a' for slot 0) followed by the field
        /// letter, so slot 0's plan id is "au".
        /// </summary>
        public void setPatientInsValue(ifields type, int insnum, string val)
        {
            string pattern = ((char)(insnum + 97)).ToString() + getInsPattern(type);
            xml = CNIcomponent.updateXML(xml, pattern, val);
        }
        public void setPatientInsValue(ifields type, int insnum, bool val)
        {
            string pattern = ((char)(insnum + 97)).ToString() + getInsPattern(type);
            xml = CNIcomponent.updateXML(xml, pattern, val);
        }
        /// <summary>
        /// Removes the key through CNIcomponent.removeXML instead of storing an empty value.
        /// </summary>
        public void removePatientInsValue(Patient.ifields type, int insnum)
        {
            string pattern = ((char)(insnum + 97)).ToString() + getInsPattern(type);
            xml = CNIcomponent.removeXML(xml, pattern);
        }
        /// <summary>
        /// Builds one string for all 12 slots. Each slot begins with "||i||" and lists every
        /// ifields value of that slot, markers included, joined by " - ". Empty values still take
        /// their place, so positions line up with enum order.
        /// </summary>
        public static string getInsFromPat(Patient pat)
        {
            StringBuilder toreturn = new StringBuilder("");
            int numOfIns = 12;
            // Enum.GetValues returns the members in ascending value order, so each slot's values
            // follow ifields order, with None last.
            System.Array enumList = Enum.GetValues(typeof(ifields));
            for (int i = 0; i < numOfIns; i++)
            {
                toreturn.Append("||" + i.ToString() + "||");
                for (int j = 0; j < enumList.Length; j++)
                {
                    if (j != 0) toreturn.Append(" - ");
                    toreturn.Append(pat.getValue(Patient.getInsPattern((ifields)enumList.GetValue(j), i)));
                }
            }
            return toreturn.ToString();
        }
        /// <summary>
        /// Same content as getInsFromPat, as one string per slot without the "||i||" prefix.
        /// </summary>
        public static List<string> getInsListFromPat(Patient pat)
        {
            List<string> toreturn = new List<string>();
            int numOfIns = 12;
            System.Array enumList = Enum.GetValues(typeof(ifields));
            for (int i = 0; i < numOfIns; i++)
            {
                StringBuilder insSB = new StringBuilder("");
                for (int j = 0; j < enumList.Length; j++)
                {
                    if (j != 0) insSB.Append(" - ");

                    insSB.Append(pat.getValue(
                        Patient.getInsPattern((ifields)enumList.GetValue(j), i)));
                }
                toreturn.Add(insSB.ToString());
            }
            return toreturn;
        }
        /// <summary>
        /// Non-zero insurance ids in slot order. Duplicates are kept and plan ids are not included.
        /// </summary>
        public static int[] getPatientsInsids(Patient p)
        {
            List<int> toreturn = new List<int>();
            for (int j = 0; j < 12; j++)
            {
                int insid = p.getInsuranceId(j);
                if (insid != 0) toreturn.Add(insid);
            }
            return toreturn.ToArray();

        }

        /// <summary>
        /// Builds one PatientInsurance per slot from the xml and caches the list. Only properties
        /// marked with FieldTypeAttribute are filled; the attribute's FieldType is read as the
        /// ifields member whose slot value goes into that property.
        /// </summary>
        public List<PatientInsurance> getPatientInsurances()
        {
            // The cache is replaced on every call, so PatientInsurances returns this new list
            // afterwards.
            patientInsurances = new List<PatientInsurance>();
            var insuranceIdIndex = getInsuranceIdListIndexBased();
            if (ValneVo.NotNullOrEmpty(insuranceIdIndex))
            {
                for (int i = 0; i < insuranceIdIndex.Count; i++)
                {
                    PatientInsurance pi = new PatientInsurance();
                    pi.Index = i;
                    var props = pi.GetType().GetProperties();
                    foreach (var pr in props)
                    {
                        if (Attribute.IsDefined(pr, typeof(FieldTypeAttribute)))
                        {
                            var type = (Patient.ifields)pr.GetCustomAttribute<FieldTypeAttribute>().FieldType;
                            object val = getPatientInsValue(type, i);
                            // Values arrive as strings, so a property of another type needs
                            // conversion. An empty string is passed to SetValue as null.
                            if (val.GetType() != pr.PropertyType)
                            {
                                if (val is string && string.IsNullOrEmpty((string)val))
                                    val = null;
                                else
                                {
                                    // A bool property accepts "1" or "0" through int parsing, and
                                    // any non-zero number counts as true. Other text, such as
                                    // "True", falls through to Convert.ChangeType below.
                                    if (pr.PropertyType == typeof(bool) && int.TryParse((string)val, out int itemp)) //This happens if the type of value is bool and val contains "1" or "0"
                                        val = Convert.ToBoolean(itemp);
                                    else if (pr.PropertyType == typeof(DateTime?) || pr.PropertyType == typeof(DateTime))
                                    {
                                        try
                                        {
                                            // The as-cast yields a value only when val already
                                            // holds a DateTime; otherwise this property is skipped
                                            // and keeps its default.
                                            if ((val as DateTime?).HasValue)
                                                val = Convert.ToDateTime(val);
                                            else
                                                continue;
                                        }
                                        catch (Exception)
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // A failed conversion skips that property; the loop
                                            // carries on with the next one.
                                            val = Convert.ChangeType(val, pr.PropertyType);
                                        }
                                        catch (Exception)
                                        {
                                            continue;
                                        }
                                    }
                                }
                            }

                            pr.SetValue(pi, val);
                        }
                    }
                    this.patientInsurances.Add(pi);
                }
            }
            return this.patientInsurances;
        }

        /// <summary>
        /// Writes every FieldTypeAttribute property of each cached PatientInsurance back to its
        /// slot as text, with null written as "". When no cache exists the getter first builds one
        /// from the current xml. Values are written with ToString, so they follow each type's
        /// default formatting.
        /// </summary>
        public void setPatientInsurances()
        {
            for (int i = 0; i < PatientInsurances.Count; i++)
            {
                var pi = PatientInsurances[i];
                var props = pi.GetType().GetProperties();
                foreach (var pr in props)
                {
                    if (Attribute.IsDefined(pr, typeof(FieldTypeAttribute)))
                    {
                        var type = ((ifields)pr.GetCustomAttribute<FieldTypeAttribute>().FieldType);
                        var val = pr.GetValue(pi);
                        if (val == null) val = "";
                        this.setPatientInsValue(type, i, val.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Nested form: 12 lists, one per slot, each holding one entry per ifields member.
        /// </summary>
        public static List<List<string>> getInsListOfListFromPat(Patient pat)
        {
            List<List<string>> toreturn = new List<List<string>>();
            int numOfIns = 12;
            System.Array enumList = Enum.GetValues(typeof(ifields));
            for (int i = 0; i < numOfIns; i++)
            {
                List<string> temp = new List<string>();
                for (int j = 0; j < enumList.Length; j++)
                    temp.Add(pat.getValue(
                        Patient.getInsPattern((ifields)enumList.GetValue(j), i)));
                toreturn.Add(temp);
            }
            return toreturn;
        }
        /// <summary>
        /// Copies every ifields value of all 12 slots. Empty source values are written as "" rather
        /// than removed.
        /// </summary>
        public static void copyInsFromPatToPat(Patient copyFrom, Patient copyTo)
        {
            int numOfIns = 12;
            System.Array enumList = Enum.GetValues(typeof(ifields));
            for (int i = 0; i < numOfIns; i++)
            {
                for (int j = 0; j < enumList.Length; j++)
                {
                    copyTo.setPatientInsValue((ifields)enumList.GetValue(j), i,
                        copyFrom.getValue(getInsPattern((ifields)enumList.GetValue(j), i)));
                }
            }
        }
        public string getPatientInsValue(ifields type, int insnum)
        {
            return getPatientInsValue(type, insnum, false);
        }
        public string getPatientInsValue(ifields type, int insnum, bool dontReturnNull)
        {
            // The same key getInsPattern(type, insnum) builds.
            string pattern = ((char)(insnum + 97)).ToString() + getInsPattern(type);

            string toreturn = getValue(pattern);
            if (dontReturnNull && (toreturn == null))
                toreturn = string.Empty;
            return toreturn;
        }
        public static string getInsPattern(ifields type)
        {
            return (((char)(97 + (int)type)).ToString());

        }
        /// <summary>
        /// The field comes first and the slot second; slot 1's patient_id is "bb".
        /// </summary>
        public static string getInsPattern(ifields type, int insnum)
        {
            return ((char)(97 + insnum)) + getInsPattern(type);
        }
        /// <summary>
        /// Wires the four phone handlers onto a text box. Calling it twice on the same box attaches
        /// each handler twice.
        /// </summary>
        public static void setTextBoxPhone(TextBox tb)
        {
            tb.Enter += new EventHandler(Patient_home_phone_Enter);
            tb.KeyDown += new KeyEventHandler(Patient_home_phone_KeyDown);
            tb.LostFocus += new EventHandler(Patient_home_phone_Leave);
            tb.TextChanged += new EventHandler(Patient_home_phone_TextChanged);
        }

        /// <summary>
        /// An empty box gets an opening parenthesis with the caret after it.
        /// </summary>
        public static void Patient_home_phone_Enter(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Text.Equals(""))
            {
                tb.Text = "(";
                tb.Select(1, 0);
            }
        }
        /// <summary>
        /// KeyDown fires before the TextChanged caused by the same key, so the flag is already set
        /// when the change arrives. KeyData includes modifiers, so Ctrl+Back does not set it.
        /// </summary>
        public static void Patient_home_phone_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData.Equals(Keys.Back) || e.KeyData.Equals(Keys.Delete))
            {
                delete = true;
            }
            else
            {
                delete = false;
            }
        }
        /// <summary>
        /// A box holding only "(" is cleared on leaving.
        /// </summary>
        public static void Patient_home_phone_Leave(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Text.Equals("("))
            {
                tb.Text = "";
            }
        }
        /// <summary>
        /// Reformats only while the box has focus and the last key was not Back or Delete, using
        /// the caret position after the typed character. Typing 5551234567 into an empty box: Enter
        /// gives "(", at caret 4 "(555" becomes "(555) ", at caret 9 "(555) 123" becomes "(555)
        /// 123-", and the result ends as "(555) 123-4567".
        /// </summary>
        public static void Patient_home_phone_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Focused && !(delete))
            {
                string text = tb.Text;
                int index = tb.SelectionStart;
                switch (index)
                {
                    // Caret at 0 means the parenthesis was typed over, so it is put back in front.
                    case 0:
                        if (text.Length > 1)
                        {
                            tb.Text = new StringBuilder().Append('(').Append(text.Substring(1)).ToString();
                        }
                        else
                        {
                            tb.Text = "(";
                        }
                        tb.Select(1, 0);
                        break;
                    case 1:
                        if (!(text.StartsWith("(")))
                        {
                            tb.Text = new StringBuilder().Append('(').Append(text).ToString();
                            tb.Select(2, 0);
                        }
                        else
                        {
                            tb.Select(1, 0);
                        }
                        break;
                    // With the caret after three area-code digits, ") " is appended, or the
                    // character at position 4 is replaced by ')' when text already follows.
                    case 4:
                        if (text.Length > 4)
                        {
                            tb.Text = new StringBuilder().Append(text.Substring(0, 4)).Append(')').Append(text.Substring(5)).ToString();
                        }
                        else
                        {
                            tb.Text = new StringBuilder().Append(text).Append(") ").ToString();
                        }
                        tb.Select(6, 0);
                        break;
                    // With the caret after the exchange digits, a hyphen is appended and the caret
                    // moves past it.
                    case 9:
                        if (text.Length > 9)
                        {
                            tb.Text = new StringBuilder().Append(text.Substring(0, 8)).Append('-').Append(text.Substring(9)).ToString();
                        }
                        else
                        {
                            tb.Text = new StringBuilder().Append(text).Append('-').ToString();
                        }
                        tb.Select(10, 0);
                        break;
                    default:
                        tb.Select(index, 0);
                        break;
                }
            }

        }
        /// <summary>
        /// Adds a hyphen when the text reaches 3 or 6 characters, so "123" becomes "123-" and
        /// "123-45" becomes "123-45-", with the caret moved to the end.
        /// </summary>
        public static void ssn_TextChanged(object sender, EventArgs e)
        {
            if (delete) return;
            TextBox tb = (TextBox)sender;
            string text = tb.Text;
            if (text.Length == 3 || text.Length == 6)
                text += "-";
            else return;
            tb.Text = text;
            tb.Select(text.Length, 0);
        }
        /// <summary>
        /// Capitalises the first letter only when the whole text is lower case, so "doe" becomes
        /// "Doe" while "mcDoe" is left alone.
        /// </summary>
        public static void capitalizeLetter(object sender, EventArgs e)
        {
            string t = ((Control)sender).Text;
            if (t.Length == 0) return;
            if (t.Equals(t.ToLower()))
                ((Control)sender).Text = t.Substring(0, 1).ToUpper()
                   + t.Substring(1);

        }
        /// <summary>
        /// Adds "/" at 2 and 5 characters, so "12" becomes "12/" and "12/34" becomes "12/34/", with
        /// the caret moved to the end.
        /// </summary>
        public static void dob_TextChanged(object sender, EventArgs e)
        {
            if (delete) return;
            TextBox tb = (TextBox)sender;
            string text = tb.Text;
            if (text.Length == 2 || text.Length == 5)
                text += "/";
            else return;
            tb.Text = text;
            tb.Select(text.Length, 0);
        }
        /// <summary>
        /// Only a space maps to 'L'. The '\0' that a null column read produces is returned as it
        /// is.
        /// </summary>
        public char getNameType()
        {
            if (this.nameType != ' ') return this.nameType;
            return 'L';
        }
        /// <summary>
        /// Stops at the first difference. acctid, the three name parts and the five address parts
        /// must match exactly. A phone is compared only when this object's phone is not blank,
        /// ignoring trailing spaces, so a phone cleared here is not a difference. The listed
        /// billing keys and every ifields value of slots 0 to 8 must also match; slots 9 to 11 and
        /// other xml keys are not compared.
        /// </summary>
        public bool LinkedEquals(Patient old_pat)
        {
            if (old_pat == null)
            {
                return false;
            }
            else if (!old_pat.acctid.Equals(acctid))
            {
                return false;
            }
            else if (!string.Equals(patient_last_name, old_pat.patient_last_name))
            {
                return false;
            }
            else if (!string.Equals(patient_first_name, old_pat.patient_first_name))
            {
                return false;
            }
            else if (!string.Equals(patient_middle_name, old_pat.patient_middle_name))
            {
                return false;
            }
            else if (!string.Equals(patient_address1, old_pat.patient_address1))
            {
                return false;
            }
            else if (!string.Equals(patient_address2, old_pat.patient_address2))
            {
                return false;
            }
            else if (!string.Equals(patient_city, old_pat.patient_city))
            {
                return false;
            }
            else if (!string.Equals(patient_state, old_pat.patient_state))
            {
                return false;
            }
            else if (!string.Equals(patient_zip, old_pat.patient_zip))
            {
                return false;
            }

            else
            {
                #region Checking Fields
                if (!string.Equals(patient_home_phone, old_pat.patient_home_phone))
                {
                    if (!phoneIsBlank(this.patient_home_phone))
                    {
                        if (!TrimEnd(this.patient_home_phone).Equals(TrimEnd(old_pat.patient_home_phone)))
                            return false;
                    }
                }
                if (!string.Equals(patient_work_phone, old_pat.patient_work_phone))
                {
                    if (!phoneIsBlank(patient_work_phone))
                    {
                        if (!TrimEnd(patient_work_phone).Equals(TrimEnd(old_pat.patient_work_phone)))
                            return false;
                    }
                }
                if (!string.Equals(getValue(pfields.billing_address1), old_pat.getValue(pfields.billing_address1))) return false;
                if (!string.Equals(getValue(pfields.billing_address2), old_pat.getValue(pfields.billing_address2))) return false;
                if (!string.Equals(getValue(pfields.billing_city), old_pat.getValue(pfields.billing_city))) return false;
                if (!string.Equals(getValue(pfields.billing_first_name), old_pat.getValue(pfields.billing_first_name))) return false;
                if (!string.Equals(getValue(pfields.billing_last_name), old_pat.getValue(pfields.billing_last_name))) return false;
                if (!string.Equals(getValue(pfields.billing_state), old_pat.getValue(pfields.billing_state))) return false;
                if (!string.Equals(getValue(pfields.billing_zipcode), old_pat.getValue(pfields.billing_zipcode))) return false;
                if (!string.Equals(getValue(pfields.billing_sex), old_pat.getValue(pfields.billing_sex))) return false;
                System.Array ifieldsArray = Enum.GetValues(typeof(ifields));
                // Only the first nine slots, 0 to 8, are compared.
                for (int i = 0; i < 9; i++)
                {
                    for (int j = 0; j < ifieldsArray.Length; j++)
                        if (!string.Equals(this.getPatientInsValue((ifields)ifieldsArray.GetValue(j), i), old_pat.getPatientInsValue((ifields)ifieldsArray.GetValue(j), i)))
                            return false;
                }
                return true;
                #endregion Checking Fields
            }
        }
        /// <summary>
        /// Returns label and text entries in pairs: "Ins Notes" and the notes when present, then a
        /// slot name and that slot's details for each slot that produced text. Slot i uses
        /// ins_names[i], and only as many slots as there are names are read. An empty array means
        /// three slots named Primary, Secondary and Tertiary.
        /// </summary>
        public static string[] getInsDetails(Patient p, string[] ins_names, Insurance[] ins)
        {
            string xml = p.xml;
            if (ins_names.Length == 0) ins_names = new string[] { "Primary", "Secondary", "Tertiary" };

            List<string> toReturn = new List<string>();
            if (!string.IsNullOrEmpty(p.getValue(pfields.ins_notes)))
            {
                toReturn.Add("Ins Notes");
                toReturn.Add(p.getValue(pfields.ins_notes) + "\r\n");
            }
            for (int i = 0; i < ins_names.Length; i++)
            {
                StringBuilder insSb = new StringBuilder();
                // A non-zero plan id chooses the insurance. If that id is not in ins, the slot
                // still goes on to the ID, group and copay lines; only in the insid branch does a
                // missing insurance skip the slot.
                string updatedInsid = p.getPatientInsValue(ifields.insplanid, i);
                int tempInsid = 0;
                if (!string.IsNullOrEmpty(updatedInsid) && int.TryParse(updatedInsid, out tempInsid) && tempInsid != 0)
                {
                    Insurance tempIns = getInsurance(ins, tempInsid);
                    if (tempIns != null) insSb.Append(tempIns.ToString()).Append("  ").Append(tempIns.Phone).AppendLine();
                }
                else
                {
                    int insid = p.getInsuranceId(i);
                    Insurance tempIns = getInsurance(ins, insid);
                    if (tempIns != null) { insSb.Append(tempIns.ToString()).Append("  ").Append(tempIns.Phone).AppendLine(); }
                    else
                        continue;
                }

                string patientID = p.getPatientInsValue(ifields.patient_id, i);
                if (!string.IsNullOrEmpty(patientID))
                {
                    insSb.Append("ID: ").Append(patientID).AppendLine();
                }
                string policyGroup = p.getPatientInsValue(ifields.policy_group, i);// GRP#
                if (!string.IsNullOrEmpty(policyGroup))
                {
                    insSb.Append("GRP: ").Append(policyGroup).AppendLine();
                }
                string copay = p.getPatientInsValue(ifields.copay, i);
                // A copay of "0" or "0.00" counts as none.
                if (!string.IsNullOrEmpty(copay) && !(copay.Equals("0") || copay.Equals("0.00")))
                {
                    insSb.Append("Copay: ").Append(copay).AppendLine();
                }
                // A "1" in p_primary_on_account adds the stored policy holder's name and birth
                // date.
                if (p.getPatientInsValue(Patient.ifields.p_primary_on_account, i).Equals("1"))
                {
                    insSb.Append("Primary on Account: ").Append(p.getPatientInsValue(Patient.ifields.p_name, i)).Append(" ").Append(p.getPatientInsValue(Patient.ifields.p_bd, i)).AppendLine();

                }
                if (insSb.Length != 0)
                {
                    toReturn.Add(ins_names[i]);
                    toReturn.Add(insSb.ToString());
                }
            }
            return toReturn.ToArray();
        }
        /// <summary>
        /// Linear search returning the first match or null; ins must not be null.
        /// </summary>
        private static Insurance getInsurance(Insurance[] ins, int insid)
        {
            for (int i = 0; i < ins.Length; i++)
                if (ins[i].insid == insid) return ins[i];
            return null;
        }
        /// <summary>
        /// Returns the patient data in a DataTable.
        /// </summary>
        /// <param name="patientList"></param>
        /// <param name="addNone"></param>
        /// <param name="noneName"></param>
        /// <returns></returns>
        public static DataTable getDataTableForList(List<Patient> patientList, bool addNone, string noneName)
        {
            // Each row gets Acctid, the last-first display name, "name (acctid)" such as "Doe,
            // Jane (42)", and the Patient object. With addNone, a row with Acctid -1 and the given
            // label, or "None", is inserted first, and its Patient cell is left empty.
            DataTable dt = new DataTable("PatientTable");

            DataColumn dc_acctid = new DataColumn("Acctid", typeof(Int32));
            DataColumn dc_name = new DataColumn("Name", typeof(string));
            DataColumn dc_namepluseAcctid = new DataColumn("NameAcctid", typeof(string));
            DataColumn dc_pat = new DataColumn("Patient", typeof(Patient));

            dt.Columns.Add(dc_acctid);
            dt.Columns.Add(dc_name);
            dt.Columns.Add(dc_namepluseAcctid);
            dt.Columns.Add(dc_pat);

            if (ValneVo.NotNullOrEmpty(patientList))
            {
                foreach (Patient p in patientList)
                {
                    DataRow dr = dt.NewRow();
                    dr["Acctid"] = p.acctid;

                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    // Any audit wrapper this getName call builds is discarded here.
                    string name = p.getName(out alAddWrap);
                    dr["Name"] = name;
                    StringBuilder sb = new StringBuilder();
                    if (!string.IsNullOrEmpty(name)) sb.Append(name);
                    if (p.acctid > 0)
                    {
                        if (sb.Length > 0) sb.Append(" ");
                        sb.Append("(").Append(p.acctid).Append(")");
                    }
                    dr["NameAcctid"] = sb.ToString();
                    dr["Patient"] = p;

                    dt.Rows.Add(dr);
                }
            }

            if (addNone)
            {
                DataRow dr = dt.NewRow();
                dr["Acctid"] = -1;
                dr["Name"] = !string.IsNullOrEmpty(noneName) ? noneName : "None";
                dr["NameAcctid"] = !string.IsNullOrEmpty(noneName) ? noneName : "None";

                // InsertAt 0 puts the placeholder first even though the patient rows were added
                // before it.
                dt.Rows.InsertAt(dr, 0);
            }

            return dt;
        }
        /// <summary>
        /// Builds one Patient per row by mapping each column value's enumInt to SqlTableFields. A
        /// null or unready collection gives false and a null list. A row that is not ready, or a
        /// column missing its type, enum number or name, throws. Returns true only when at least
        /// one patient was built.
        /// </summary>
        public static bool getListFromRowValColl(RowValueCollection rowValColl, out List<Patient> patList)
        {
            patList = null;
            if (rowValColl == null || !rowValColl.ready()) return false;

            patList = new List<Patient>();
            foreach (RowValue rv in rowValColl.rowValueList)
            {
                if (!rv.ready()) throw new Exception();

                Patient p = new Patient();

                // noXML becomes true when the xml column has text, and only then does
                // getValuesFromXml run after the row.
                bool noXML = false;

                for (int j = 0; j < rv.colValueList.Count; j++)
                {
                    SqlColumnValue currColValue = rv.colValueList[j];
                    if (!(currColValue.dataType != null && currColValue.enumInt != null) || string.IsNullOrEmpty(currColValue.name))
                        throw new Exception();

                    SqlTableFields enumCurr = (SqlTableFields)currColValue.enumInt.Value;
                    switch (enumCurr)
                    {
                        case SqlTableFields.Acctid:
                            p.acctid = (int)currColValue.value;
                            break;
                        case SqlTableFields.FamilyId:
                            p.family_id = (int)currColValue.value;
                            break;
                        case SqlTableFields.LastName:
                            p.patient_last_name = (string)currColValue.value;
                            break;
                        case SqlTableFields.FirstName:
                            p.patient_first_name = (string)currColValue.value;
                            break;
                        case SqlTableFields.MiddleName:
                            p.patient_middle_name = (string)currColValue.value;
                            break;
                        case SqlTableFields.Address1:
                            p.patient_address1 = (string)currColValue.value;
                            break;
                        case SqlTableFields.Address2:
                            p.patient_address2 = (string)currColValue.value;
                            break;
                        case SqlTableFields.City:
                            p.patient_city = (string)currColValue.value;
                            break;
                        case SqlTableFields.State:
                            p.patient_state = (string)currColValue.value;
                            break;
                        case SqlTableFields.Zip:
                            p.patient_zip = (string)currColValue.value;
                            break;
                        // A string sex value keeps its first character; null or any other type
                        // gives 'U'.
                        case SqlTableFields.Sex:
                            if (currColValue.value != null)
                            {
                                if (currColValue.value is char)
                                    p.patient_sex = (char)currColValue.value;
                                else if (currColValue.value is string)
                                    p.patient_sex = ((string)currColValue.value)[0];
                                else
                                    p.patient_sex = 'U';
                            }
                            else
                                p.patient_sex = 'U';
                            break;
                        case SqlTableFields.Suffix:
                            p.patient_suffix = (string)currColValue.value;
                            break;
                        case SqlTableFields.Title:
                            p.patient_title = (string)currColValue.value;
                            break;
                        case SqlTableFields.HomePhone:
                            p.patient_home_phone = (string)currColValue.value;
                            break;
                        case SqlTableFields.WorkPhone:
                            p.patient_work_phone = (string)currColValue.value;
                            break;
                        case SqlTableFields.Nickname:
                            p.patient_nickname = (string)currColValue.value;
                            break;
                        case SqlTableFields.SSN:
                            p.ssn = (string)currColValue.value;
                            break;
                        case SqlTableFields.Birthday:
                            p.birthday = (DateTime?)currColValue.value;
                            break;
                        case SqlTableFields.Balance:
                            p.balance = (Int64)currColValue.value;
                            break;
                        case SqlTableFields.XML:
                            p.xml = (string)currColValue.value;
                            if (!string.IsNullOrEmpty(p.xml)) noXML = true;
                            break;
                        case SqlTableFields.Day:
                            break;
                        case SqlTableFields.InsuranceBalance:
                            p.ins_balance = (Int64)currColValue.value;
                            break;
                        // A missing or non-DateTime value becomes null instead of failing the
                        // cast.
                        case SqlTableFields.LastUpdate:
                            bool isDTValue = true;
                            if (currColValue.value == null) isDTValue = false;
                            else if (!(currColValue.value is DateTime?)) isDTValue = false;
                            p.lastModifiedDateTime = isDTValue ? (DateTime?)currColValue.value : null;
                            break;
                        case SqlTableFields.Active:
                            p.active = (bool)currColValue.value;
                            break;
                        case SqlTableFields.RecallType:
                            p.recall_type = (int)currColValue.value;
                            break;
                        case SqlTableFields.EAppointmentId:
                            p.eppointid = (int)currColValue.value;
                            break;
                        case SqlTableFields.WebServerUpdated:
                            isDTValue = true;
                            if (currColValue.value == null) isDTValue = false;
                            else if (!(currColValue.value is DateTime?)) isDTValue = false;
                            p.wsLastUpdateDateTime = isDTValue ? (DateTime?)currColValue.value : null;
                            break;
                        case SqlTableFields.LastExam:
                            p.last_exam = (DateTime?)currColValue.value;
                            break;
                        case SqlTableFields.LastPaid:
                            p.last_paid = (DateTime?)currColValue.value;
                            break;
                        case SqlTableFields.LastFrame:
                            p.last_frame = (DateTime?)currColValue.value;
                            break;
                        case SqlTableFields.LastContactLens:
                            p.last_cl = (DateTime?)currColValue.value;
                            break;
                        case SqlTableFields.LocId:
                            p.locid = (int)currColValue.value;
                            break;
                        case SqlTableFields.NameType:
                            p.nameType = (char)currColValue.value;
                            break;
                        case SqlTableFields.CountyParishCode:
                            p.countyParishCode = (string)currColValue.value;
                            break;
                        case SqlTableFields.LastUpdateDateHL7:
                            p.updateDateHL7 = (DateTime?)currColValue.value;
                            break;
                        case SqlTableFields.LastUpdateTypeHL7:
                            p.updateTypeHL7 = (char)currColValue.value;
                            break;
                        case SqlTableFields.LastUpdateMergedAcctHL7:
                            p.mergedAcctid = (int)currColValue.value;
                            break;
                        case SqlTableFields.DeathIndicator:
                            p.deathIndicator = (bool)currColValue.value;
                            break;
                        case SqlTableFields.DeathDateTime:
                            p.deathDateTime = (DateTime?)currColValue.value;
                            break;
                        case SqlTableFields.HL7OptInIndicator:
                            p.hl7OptinIndicator = (bool)currColValue.value;
                            break;
                        case SqlTableFields.HL7OptInDateTime:
                            p.hl7OptinDateTime = (DateTime?)currColValue.value;
                            break;
                        case SqlTableFields.PatientHl7Xml:
                            p.patientHl7Xml = (string)currColValue.value;
                            break;
                        case SqlTableFields.EyecareLeadersHl7PatientId:
                            p.EyecareLeadersHl7PatientId = (string)currColValue.value;
                            break;
                        case SqlTableFields.MI7Hl7PatientId:
                            p.Mi7Hl7PatientId = (string)currColValue.value;
                            break;
                    }
                }

                // Runs after all columns are read, so it sees the final xml.
                if (noXML) p.getValuesFromXml();

                patList.Add(p);
            }

            return patList.Count > 0 ? true : false;
        }
        /// <summary>
        /// Comparers for sorting and searching patient lists. Each one exposes a static
        /// CompareStatic that the combined comparer reuses.
        /// </summary>
        private class ComparerClasses
        {
            public class CompareAcctid : IComparer<Patient>
            {
                public int Compare(Patient a, Patient b)
                {
                    return Patient.ComparerClasses.CompareAcctid.CompareStatic(a, b);
                }

                public static int CompareStatic(Patient a, Patient b)
                {
                    // Both patients must be non-null.
                    return a.acctid.CompareTo(b.acctid);
                }
            }
            public class CompareLastName : IComparer<Patient>
            {
                public int Compare(Patient a, Patient wleB)
                {
                    return Patient.ComparerClasses.CompareLastName.CompareStatic(a, wleB);
                }

                public static int CompareStatic(Patient a, Patient b)
                {
                    // Case-insensitive and culture-sensitive; a null name sorts before any string.
                    return String.Compare(a.patient_last_name, b.patient_last_name, true);
                }
            }
            public class CompareFirstName : IComparer<Patient>
            {
                public int Compare(Patient a, Patient b)
                {
                    return Patient.ComparerClasses.CompareFirstName.CompareStatic(a, b);
                }

                public static int CompareStatic(Patient a, Patient b)
                {
                    return String.Compare(a.patient_first_name, b.patient_first_name, true);
                }
            }
            public class CompareMiddleName : IComparer<Patient>
            {
                public int Compare(Patient a, Patient b)
                {
                    return Patient.ComparerClasses.CompareMiddleName.CompareStatic(a, b);
                }

                public static int CompareStatic(Patient a, Patient b)
                {
                    // Prefers the givenNamesOther xml key and falls back to the middle-name field.
                    // This reads the xml key, not the givenNamesOther field.
                    string middle_a = a.getValue("givenNamesOther");
                    if (string.IsNullOrEmpty(middle_a)) middle_a = a.patient_middle_name;
                    string middle_b = b.getValue("givenNamesOther");
                    if (string.IsNullOrEmpty(middle_b)) middle_b = b.patient_middle_name;
                    return String.Compare(middle_a, middle_b, true);
                }
            }
            public class CompareLastFirstMiddleName : IComparer<Patient>
            {
                public int Compare(Patient a, Patient b)
                {
                    return Patient.ComparerClasses.CompareLastFirstMiddleName.CompareStatic(a, b);
                }

                /// <summary>
                /// Last, then first, then middle name, each compared without regard to case.
                /// </summary>
                public static int CompareStatic(Patient a, Patient b)
                {
                    int toReturn = Patient.ComparerClasses.CompareLastName.CompareStatic(a, b);
                    if (toReturn != 0) return toReturn;
                    toReturn = Patient.ComparerClasses.CompareFirstName.CompareStatic(a, b);
                    if (toReturn != 0) return toReturn;
                    return Patient.ComparerClasses.CompareMiddleName.CompareStatic(a, b);
                }
            }
            public class CompareEyecareLeadersHl7PatientId : IComparer<Patient>
            {
                public int Compare(Patient a, Patient b)
                {
                    return Patient.ComparerClasses.CompareEyecareLeadersHl7PatientId.CompareStatic(a, b);
                }

                public static int CompareStatic(Patient a, Patient b)
                {
                    // Both ids are compared with NORMETOString.CompareNormal.
                    return NORMETOString.CompareNormal().Compare(a.EyecareLeadersHl7PatientId, b.EyecareLeadersHl7PatientId);
                }
            }
            public class CompareMi7Hl7PatientId : IComparer<Patient>
            {
                public int Compare(Patient a, Patient b)
                {
                    return Patient.ComparerClasses.CompareMi7Hl7PatientId.CompareStatic(a, b);
                }

                public static int CompareStatic(Patient a, Patient b)
                {
                    return NORMETOString.CompareNormal().Compare(a.Mi7Hl7PatientId, b.Mi7Hl7PatientId);
                }
            }
        }

        /// <summary>
        /// Comparer singletons created on first request. The comparers hold no state; creation
        /// takes no lock.
        /// </summary>
        [NonSerialized]static IComparer<Patient> AcctidComparer;
        [NonSerialized]static IComparer<Patient> LastNameComparer;
        [NonSerialized]static IComparer<Patient> FirstNameComparer;
        [NonSerialized]static IComparer<Patient> MiddleNameComparer;
        [NonSerialized]static IComparer<Patient> LastFirstMiddleNameComparer;
        [NonSerialized]static IComparer<Patient> EyecareLeadersHl7PatientIdComparer;
        [NonSerialized]static IComparer<Patient> Mi7Hl7PatientIdComparer;

        public static IComparer<Patient> CompareAcctid()
        {
            if (Patient.AcctidComparer == null) Patient.AcctidComparer = new Patient.ComparerClasses.CompareAcctid();
            return Patient.AcctidComparer;
        }
        public static IComparer<Patient> CompareLastName()
        {
            if (Patient.LastNameComparer == null) Patient.LastNameComparer = new Patient.ComparerClasses.CompareLastName();
            return Patient.LastNameComparer;
        }
        public static IComparer<Patient> CompareFirstName()
        {
            if (Patient.FirstNameComparer == null) Patient.FirstNameComparer = new Patient.ComparerClasses.CompareFirstName();
            return Patient.FirstNameComparer;
        }
        public static IComparer<Patient> CompareMiddleName()
        {
            if (Patient.MiddleNameComparer == null) Patient.MiddleNameComparer = new Patient.ComparerClasses.CompareMiddleName();
            return Patient.MiddleNameComparer;
        }
        public static IComparer<Patient> CompareLastFirstMiddleName()
        {
            if (Patient.LastFirstMiddleNameComparer == null) Patient.LastFirstMiddleNameComparer = new Patient.ComparerClasses.CompareLastFirstMiddleName();
            return Patient.LastFirstMiddleNameComparer;
        }
        public static IComparer<Patient> CompareEyecareLeadersHl7PatientId()
        {
            if (Patient.EyecareLeadersHl7PatientIdComparer == null) Patient.EyecareLeadersHl7PatientIdComparer = new Patient.ComparerClasses.CompareEyecareLeadersHl7PatientId();
            return Patient.EyecareLeadersHl7PatientIdComparer;
        }
        public static IComparer<Patient> CompareMi7Hl7PatientId()
        {
            if (Patient.Mi7Hl7PatientIdComparer == null) Patient.Mi7Hl7PatientIdComparer = new Patient.ComparerClasses.CompareMi7Hl7PatientId();
            return Patient.Mi7Hl7PatientIdComparer;
        }

        /// <summary>
        /// Trims the new patient's home and work phones in place before comparing, so the caller's
        /// object changes; old_pat is not trimmed. Returns true when either phone, the cell ("MM"),
        /// the other phone ("J") or the preferred contact ("LL") differs, and false when either
        /// patient is null.
        /// </summary>
        public static bool changesToCommunication(Patient pat, Patient old_pat)
        {
            if (pat == null || old_pat == null) return false;
            if (pat.patient_home_phone != null) pat.patient_home_phone = pat.patient_home_phone.Trim();
            if (pat.patient_work_phone != null) pat.patient_work_phone = pat.patient_work_phone.Trim();
            if (!string.Equals(pat.patient_home_phone, old_pat.patient_home_phone)) return true;
            if (!string.Equals(pat.patient_work_phone, old_pat.patient_work_phone)) return true;
            if (!string.Equals(pat.getValue(pfields.cellPhone), old_pat.getValue(pfields.cellPhone))) return true;
            if (!string.Equals(pat.getValue(pfields.patient_other_phone), old_pat.getValue(pfields.patient_other_phone))) return true;
            if (!string.Equals(pat.getValue(pfields.pref_contact), old_pat.getValue(pfields.pref_contact))) return true;
            return false;
        }
        #endregion

        #region Audit Log Methods

        public AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType, NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection condColl, object preDataObj, object postDataObj)
        {
            if (!AuditLog_Status.auditLogIsEnabled()) return null;

            return null;
        }
        /// <summary>
        /// Describes a multi-select of patient demographics and lets
        /// NORMETOObject.setAuditLogForMultiSelect fill the rest from the conditions. Returns null
        /// while the audit log is disabled.
        /// </summary>
        public AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl)
        {
            if (!AuditLog_Status.auditLogIsEnabled()) return null;

            AuditLog_RecordAction toReturn = new AuditLog_RecordAction(true);

            toReturn.dataType = NORMETOAdmin.DataType.Patient;

            toReturn.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });

            NORMETOObject.setAuditLogForMultiSelect(toReturn, condColl);
            return toReturn;
        }

        #endregion Audit Log Methods

        /// <summary>
        /// Gets the last four (4) digits of the patient's SSN
        /// </summary>
        /// <returns>the last 4 digits of the patient's Ssn as a string</returns>
        public string getLast4SSN()
        {
            // The empty mask "-  -" counts as no SSN. "123-45-6789" gives "6789", and a value of
            // four or fewer characters is returned whole.
            if (string.IsNullOrEmpty(ssn) || ssn.Equals("-  -"))
                return "";
            else if (ssn.Length > 4)
                return ssn.Substring(ssn.Length - 4);
            else
                return ssn;
        }

        #region IxdeLor
        public void correctObjectReflection(ObjectReflection objReflection)
        {
        }

        public bool dontGenerateSubForXmlField()
        {
            return false;
        }

        public List<string> getIgnoreFieldNameList()
        {
            return null;
        }
        #endregion IxdeLor

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every caller in this class passes the property name explicitly, so the CallerMemberName
        /// default never applies. No event is raised when there are no subscribers.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }


}
