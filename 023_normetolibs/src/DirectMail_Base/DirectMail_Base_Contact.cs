/*
 * Models a direct-mail contact (email address, fax number, name parts and company) that persists
 * through the NORMETOObject SQL layer. A lazily built, name-sorted column list drives reads
 * through setMemberFromSqlValue and writes through getDerivedSqlValues, and
 * getSqlSelectIdColumnInfo locates a row by its creation time and insert guid. getDescription
 * renders a display name, and static helpers classify an address as email or fax. Other helpers
 * build or refresh a five-column DataTable that resolves each recipient address against
 * Contact_Small entries or contact lists, using cached comparers. ListContainer loads contacts,
 * optionally only those modified since a given time.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Text;

using normeto.opti.utilities;

//**********  Do not change namespace
namespace normeto.libs.DirectMail_Base
{
    /// <summary>
    /// Every data field is marked XmlIgnore, so XML serialization carries none of them, while
    /// binary serialization keeps all but the cached formatted fax number.
    /// </summary>
    [Serializable]
    public class DirectMail_Base_Contact : NORMETOObject
    {
        #region Member Declarations
            [XmlIgnore]
            public string email_address;
            [XmlIgnore]
            public string fax_number;
            [NonSerialized]
            [XmlIgnore]
            public string fax_number_formatted;

            [XmlIgnore]
            public string last_name;
            [XmlIgnore]
            public string first_name;
            [XmlIgnore]
            public string middle_name;
            [XmlIgnore]
            public string prefix_name;
            [XmlIgnore]
            public string suffix_name;
            [XmlIgnore]
            public string company_name;

            /// <summary>
            /// Lets Description show text for a contact that has no positive id; it is false by
            /// default, so such a contact otherwise describes itself as an empty string.
            /// </summary>
            [XmlIgnore]
            public bool isTemporary = false;
        #endregion

        #region Constructor
        public DirectMail_Base_Contact() :
            base(RensaFen.DatabaseLocation.Local, null)
        {}
        #endregion

        #region Property - Formatted Fax Number
        [XmlIgnore]
        public string Fax_number_formatted
        {
            // Computed once from fax_number through NORMETOString.getNumericStr, with a null
            // result stored as an empty string so the work isn't repeated; an instance that has
            // already been read keeps that value even if fax_number changes later. Because the
            // backing field is NonSerialized, a binary-deserialized object computes it again.
            get
            {
                if (this.fax_number_formatted == null)
                {
                    this.fax_number_formatted = NORMETOString.getNumericStr(this.fax_number);
                    if (this.fax_number_formatted == null)
                        this.fax_number_formatted = "";
                }

                return this.fax_number_formatted;
            }
        }
        #endregion


        //********************  Start SQL section

            #region Overridden Base Property - TableName
            [XmlIgnore]
            public override string TableName
            {
                get { return "kno2_contact"; }
            }
            #endregion

            #region Static Property - SqlColumnListStatic
            [NonSerialized]
            [XmlIgnore]
            private static bool sqlColumnList_isInit = false;
            [NonSerialized]
            [XmlIgnore]
            private static readonly object sqlColumnList_lockObj = new object();

            [NonSerialized]
            [XmlIgnore]
            private static List<SqlColumn> sqlColumnList;

            /// <summary>
            /// Built once: the base columns plus this class's eight columns, sorted by name, with
            /// any column named xml removed. Every instance shares this one list, so anything that
            /// modifies it changes the columns for all contacts.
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
                            if (!sqlColumnList_isInit)    //recheck condition inside lock
                            {
                                sqlColumnList = new List<SqlColumn>();
                                

                                //1. Copy fields from base class
                                sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);

                                //now add columns specific to this class
                                sqlColumnList.AddRange(
                                    new List<SqlColumn>(
                                        new SqlColumn[] {
                                            new SqlColumn("email_address", SqlColumn.DataType.String),
                                            new SqlColumn("fax_number", SqlColumn.DataType.String),
                                            new SqlColumn("last_name", SqlColumn.DataType.String),
                                            new SqlColumn("first_name", SqlColumn.DataType.String),
                                            new SqlColumn("middle_name", SqlColumn.DataType.String),
                                            new SqlColumn("prefix_name", SqlColumn.DataType.String),
                                            new SqlColumn("suffix_name", SqlColumn.DataType.String),
                                            new SqlColumn("company_name", SqlColumn.DataType.String)
                                        }
                                    )
                                );

                                //**** Need to sort before using RemoveAllMatching function
                                ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                                //remove the xml column from this list
                                ValneVo.RemoveAllMatching(new SqlColumn("xml"), sqlColumnList, SqlColumn.CompareName());

                                // The flag is set last, after sorting and removal, so the unlocked
                                // check at the top skips building only once the list is finished.
                                sqlColumnList_isInit = true;
                            }
                        }
                    }

                    return sqlColumnList;
                }
            }
            #endregion

            #region Overridden Base Property - SqlColumnList
            [XmlIgnore]
            public override List<SqlColumn> SqlColumnList
            {
                // Every instance returns the same static list, so the base SQL code sees identical
                // columns for all contacts.
                get { return DirectMail_Base_Contact.SqlColumnListStatic; }
            }
            #endregion

            #region Overridden Base Method - setMemberFromSqlValue
            /// <summary>
            /// Called for each column read from SQL. Each of the eight contact columns is cast to
            /// string, which keeps a null as null and throws InvalidCastException for a non-string
            /// value. Any other name, such as id or created_datetime, goes to
            /// setBaseMemberFromSqlValue.
            /// </summary>
            public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
            {
                switch (col.name)
                {
                    case "email_address":
                        this.email_address = (string) colVal.value;
                        break;
                    case "fax_number":
                        this.fax_number = (string) colVal.value;
                        break;
                    case "last_name":
                        this.last_name = (string) colVal.value;
                        break;
                    case "first_name":
                        this.first_name = (string) colVal.value;
                        break;
                    case "middle_name":
                        this.middle_name = (string) colVal.value;
                        break;
                    case "prefix_name":
                        this.prefix_name = (string) colVal.value;
                        break;
                    case "suffix_name":
                        this.suffix_name = (string) colVal.value;
                        break;
                    case "company_name":
                        this.company_name = (string) colVal.value;
                        break;
                    default:
                        this.setBaseMemberFromSqlValue(col, colVal);
                        break;
                }
            }
            #endregion

            #region Overridden Base Method - getDerivedSqlValues
            /// <summary>
            /// Adds this class's column values to queryCondColl, creating it when null so the
            /// caller's ref receives the new collection. Email and fax are added for Insert, Update
            /// and for a Select without an id, where they are the values an existence check matches
            /// on. The five name parts and company are added only for Insert and Update. Example: a
            /// Select with idNotIncluded adds two conditions, an Insert adds eight, and any other
            /// action adds none.
            /// </summary>
            public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, 
                bool forceAll, bool idNotIncluded)
            {
                //this function gets all column values pertinent to this derived class except for the id column (handled in base class method)

                SqlColumn col = null;

                if (queryCondColl == null)
                    queryCondColl = new SqlQueryConditionCollection();


                //**** using member of base class
                if ( (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded)   //included when no id_ we are doing check for existance of record
                      || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) 
                      || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
                {
                    // Each column is looked up by name with the same CompareName comparer that
                    // ordered SqlColumnListStatic.
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("email_address"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.email_address)));

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("fax_number"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.fax_number)));
                }

                if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) 
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_name"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.last_name)));

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("first_name"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.first_name)));

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("middle_name"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.middle_name)));

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("prefix_name"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.prefix_name)));

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("suffix_name"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.suffix_name)));

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("company_name"), this.SqlColumnList, SqlColumn.CompareName());
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.company_name)));
                }
            }
            #endregion

                #region Overridden Base Method - getSqlSelectIdColumnInfo
                /// <summary>
                /// Replaces both ref collections rather than adding to them: the select returns
                /// only the id column and filters on this object's createdDateTime and
                /// sqlInsertGuid together, so the row is found by that pair rather than by the id
                /// being looked up.
                /// </summary>
                public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
                {
                    //each derived class must define this function as unique id for select statement to ensure uniqueness
                    //FROM NORMETOObject: must provide SqlColumnCollection of 1 to n elements that define the members to use to create search condition 
                    //for this object record (createdDateTime or something
                    //similar + either sqlInsertGuid or sqlId + others if desired but not necessary)


                    SqlColumn col = null;

                    colColl = new SqlColumnCollection();	//only select "id"
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
                    colColl.setColumn(col);


                    condColl = new SqlQueryConditionCollection();           //where create datetime of this obj and insert guid of this obj

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.createdDateTime)));

                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.sqlInsertGuid)));
                }
                #endregion
        //********************  End SQL section
        
 
        #region  Operator overrides
        public override void Copy(NORMETOObject source)
        {
            // A source that isn't a DirectMail_Base_Contact is ignored without error; a matching
            // one is copied including its id and not as a partial clone.
            if (source == null || !(source is DirectMail_Base_Contact))
                return;

            this.Copy((DirectMail_Base_Contact)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            // Same type check as above, but both flags are forwarded unchanged to the typed
            // overload.
            if (source == null || !(source is DirectMail_Base_Contact))
                return;

            this.Copy((DirectMail_Base_Contact)source, copyId, partialClone);
        }


        /// <summary>
        /// Copies the eight contact fields, then lets BaseCopy apply copyId and partialClone to the
        /// base members; isTemporary and the cached formatted fax keep this object's own values.
        /// </summary>
        public virtual void Copy(DirectMail_Base_Contact source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
			
			//class specific
            this.email_address = source.email_address;
            this.fax_number = source.fax_number;

            this.last_name = source.last_name;
            this.first_name = source.first_name;
            this.middle_name = source.middle_name;
            this.prefix_name = source.prefix_name;
            this.suffix_name = source.suffix_name;
            this.company_name = source.company_name;

            //Call Base Class Copy function
            this.BaseCopy(source, copyId, partialClone);
        }
        #endregion
        
        #region Overridden GetHashCode(), Equals()
        /// <summary>
        /// The hash comes from the base members alone; the eight contact fields compared in Equals
        /// don't contribute to it.
        /// </summary>
        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is DirectMail_Base_Contact) ) return false;

            return this.Equals((DirectMail_Base_Contact)obj);
        }

        public bool Equals(DirectMail_Base_Contact other)
        {
            if (other == null) return false;

            return DirectMail_Base_Contact.Equals(this, other);
        }

        /// <summary>
        /// Nulls are handled first, then the eight fields are compared with Object.Equals, which
        /// for strings is ordinal and treats two nulls as equal. Only when all of them match does
        /// the base comparison decide the result.
        /// </summary>
        public static bool Equals(DirectMail_Base_Contact a, DirectMail_Base_Contact b)
        {
            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;

            if (!Object.Equals(a.email_address, b.email_address)) return false;
            if (!Object.Equals(a.fax_number, b.fax_number)) return false;

            if (!Object.Equals(a.last_name, b.last_name)) return false;
            if (!Object.Equals(a.first_name, b.first_name)) return false;
            if (!Object.Equals(a.middle_name, b.middle_name)) return false;
            if (!Object.Equals(a.prefix_name, b.prefix_name)) return false;
            if (!Object.Equals(a.suffix_name, b.suffix_name)) return false;
            if (!Object.Equals(a.company_name, b.company_name)) return false;

            return NORMETOObject.Equals(a, b);      //must be called as static as modeled above
        }
        #endregion

        #region Property - Id
        /// <summary>
        /// Reports 0 for a contact with no id, so 0 also stands for an unsaved contact; a stored id
        /// is returned as is.
        /// </summary>
        [XmlIgnore]
        public long Id 
        { 
            get 
            {
                if (!id.HasValue)
                    return 0;

                return id.Value;
            }
        }
        #endregion

        #region Property - Description
        [XmlIgnore]
        public string Description
        {
            get
            {
                // A contact whose id is missing, zero or negative describes itself as an empty
                // string unless isTemporary is set.
                if ((!this.id.HasValue || this.id.Value < 1) && !this.isTemporary)
                    return "";
                else
                    return this.getDescription();
            }
        }
        #endregion
        #region Method - getDescription
        /// <summary>
        /// Builds a display name from prefix and last name separated by a space, then a comma and
        /// space before the first of first, middle and suffix that is present, with later ones
        /// joined by single spaces. The company goes in parentheses when anything precedes it.
        /// Example: prefix Dr, last Smith, first Ann, middle B, suffix Jr, company Acme gives "Dr
        /// Smith, Ann B Jr (Acme)". Company alone gives "Acme", first name alone gives ", Ann", and
        /// no parts at all gives BLANK.
        /// </summary>
        public string getDescription()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (!String.IsNullOrEmpty(this.prefix_name))
                sb.Append(this.prefix_name);

            if (!String.IsNullOrEmpty(this.last_name))
            {
                if (sb.Length > 0)  //previous name prefix included so add space
                    sb.Append(" ");

                sb.Append(this.last_name);
            }

            // Tracks whether the comma before the given-name parts has been written, so only the
            // first of first, middle and suffix receives it.
            bool isNamePartOfAddedLast = false;
            if (!String.IsNullOrEmpty(this.first_name))
            {
                if (!isNamePartOfAddedLast)
                {
                    sb.Append(", ");
                    isNamePartOfAddedLast = true;
                }

                sb.Append(this.first_name);
            }

            if (!String.IsNullOrEmpty(this.middle_name))
            {
                if (!isNamePartOfAddedLast)
                {
                    sb.Append(", ");
                    isNamePartOfAddedLast = true;
                }
                else
                    sb.Append(" ");

                sb.Append(this.middle_name);
            }

            if (!String.IsNullOrEmpty(this.suffix_name))
            {
                if (!isNamePartOfAddedLast)
                {
                    sb.Append(", ");
                    isNamePartOfAddedLast = true;
                }
                else
                    sb.Append(" ");

                sb.Append(this.suffix_name);
            }

            if (!String.IsNullOrEmpty(this.company_name))
            {
                bool appendParen = (sb.Length > 0);
                if (appendParen) sb.Append(" (");
                sb.Append(this.company_name);
                if (appendParen) sb.Append(")");
            }


            // The result is never empty: a contact with every part empty shows BLANK, which
            // Description passes through for saved or temporary contacts.
            if (sb.Length < 1)
                sb.Append("BLANK");

            return sb.ToString();
        }
        #endregion

        #region Static Methods - isEmailAddress, isFaxNumber
        /// <summary>
        /// Any non-empty string containing @ counts, so "a@" qualifies; there is no further format
        /// check.
        /// </summary>
        public static bool isEmailAddress(string value)
        {
            if (String.IsNullOrEmpty(value))
                return false;

            return value.Contains("@");
        }

        /// <summary>
        /// Null or empty input is rejected before either NORMETOString helper runs. The fill and
        /// refresh methods try this only after isEmailAddress fails, so an address containing @ is
        /// never treated as a fax number there.
        /// </summary>
        public static bool isFaxNumber(string value)
        {
            if (String.IsNullOrEmpty(value))
                return false;

            //1. Remove any non-alphaNumeric chars
            string valuePrime = NORMETOString.getAlphaNumericStr(value);

            //2. Now check whether resulting char string contains all numeric digits
            return !String.IsNullOrEmpty(valuePrime) && NORMETOString.containsOnlyNumeric(valuePrime);
        }
        #endregion

        #region Static Methods - getEmptyContactTable...
        /// <summary>
        /// Creates an empty table named AddressTable. Its five columns hold the raw address, the
        /// resolved contact id, the contact object typed as T, its description and an Add or Edit
        /// marker, and fill and refresh write exactly these column names.
        /// </summary>
        public static DataTable get_existingMessage_toOrFrom_dt<T>() where T : DirectMail_Base_Contact, new()
        {
            DataTable dt = new DataTable("AddressTable");

            DataColumn dcol1 = new DataColumn("Address",typeof(string));       //typeof(String) works too
            DataColumn dcol2 = new DataColumn("ContactId",typeof(long));
            DataColumn dcol3 = new DataColumn("ContactObj",typeof(T));
            DataColumn dcol4 = new DataColumn("ContactDesc",typeof(string));
            DataColumn dcol5 = new DataColumn("AddEdit",typeof(string));

            dt.Columns.Add(dcol1);
            dt.Columns.Add(dcol2);
            dt.Columns.Add(dcol3);
            dt.Columns.Add(dcol4);
            dt.Columns.Add(dcol5);

            return dt;
        }

        /// <summary>
        /// Clears dt and adds one row per non-empty address, in list order, duplicates included; a
        /// null or empty addressList leaves dt empty. contactSmallList, contact_emailSorted_list
        /// and contact_faxSorted_list are searched with Contact_Small.CompareAddress,
        /// CompareEmailAddress and CompareFaxNumber respectively.
        /// </summary>
        public static void fill_existingMessage_toOrFrom_dt<T>(DataTable dt, List<string> addressList, List<Contact_Small> contactSmallList, List<T> contact_emailSorted_list, List<T> contact_faxSorted_list)
            where T : DirectMail_Base_Contact, new()
        {
            if (dt == null) return;
            dt.Rows.Clear();

            if (!ValneVo.NotNullOrEmpty(addressList)) return;

            DataRow row = null;
            Contact_Small contactSmall = null;
            T contactEmail = null;
            T contactObj = null;

            foreach (string address in addressList)
            {
                if (String.IsNullOrEmpty(address)) continue;

                //1. Check small contacts first as these are temporary contacts entered by a user
                if(contactSmall == null) contactSmall = new Contact_Small();
                // One probe object is reused across iterations with only its address changed,
                // since the address is the only field the comparer reads.
                contactSmall.address = address;
                Contact_Small contactSmallFound = ValneVo.SearchList_GetFirstMatching<Contact_Small>(contactSmall, contactSmallList, Contact_Small.CompareAddress());
                // A Contact_Small entry wins over a stored contact with the same address. Its row
                // leaves ContactId and ContactObj unset, so those columns hold DBNull.
                if (contactSmallFound != null)
                {
                    row = dt.NewRow();
                    row["Address"] = address;
                    row["ContactDesc"] = contactSmallFound.description;
                    row["AddEdit"] = "Add";         //cannot edit small contacts so color as Add to get total red color and no edit button

                    dt.Rows.Add(row);
                }
                else
                {
                    //2. Process real contacts
                    contactEmail = new T();
                    contactObj = null;

                    // The probe carries the address as an email first. For a fax number a fresh
                    // probe holding only fax_number is made, and CompareFaxNumber compares through
                    // Fax_number_formatted, so numbers that differ only in what getNumericStr
                    // drops still match.
                    contactEmail.email_address = address;
                    if (isEmailAddress(address))
                        contactObj = ValneVo.SearchList_GetFirstMatching<T>(contactEmail, contact_emailSorted_list, CompareEmailAddress());
                    else if (isFaxNumber(address))
                    {
                        contactEmail = new T();
                        contactEmail.fax_number = address;
                        contactObj = ValneVo.SearchList_GetFirstMatching<T>(contactEmail, contact_faxSorted_list, CompareFaxNumber());
                    }

                    // An address that is neither email nor fax also ends here, as a probe with
                    // only email_address set.
                    if (contactObj == null) contactObj = contactEmail;    //if no match was found keep the contact holding just the address

                    row = dt.NewRow();
                    row["Address"] = address;
                    row["ContactId"] = (contactObj.id.HasValue && contactObj.id.Value > 0) ? contactObj.id.Value : 0;  //ContactId column should preserve the id when shown because we will use the id value in a filter expression versus having to get the obj from the id first
                    row["ContactObj"] = contactObj;
                    // An unmatched probe shows text here only if it has a positive id or
                    // isTemporary is set; otherwise Description yields an empty string, which
                    // refresh treats as a row to resolve again.
                    row["ContactDesc"] = contactObj.Description;
                    row["AddEdit"] = (contactObj != null) ? "Edit" : "Add";

                    dt.Rows.Add(row);
                }
            }


        }

        /// <summary>
        /// Re-resolves in place the rows that lack an address or a description, and leaves rows
        /// that have both untouched. Contact_Small rows and already resolved rows therefore keep
        /// their values, while previously unmatched addresses are looked up again against the
        /// current lists. Rows are visited from last to first, and none are added or removed.
        /// </summary>
        public static void refresh_existingMessage_toOrFrom_dt<T>(DataTable dt, List<T> contact_emailSorted_list, List<T> contact_faxSorted_list) 
            where T : DirectMail_Base_Contact, new()
        {
            if (dt == null) return;

            if (dt.Rows == null || dt.Rows.Count < 1) return;


            T contactEmail = null;
            T contactObj = null;

            for (int r = dt.Rows.Count - 1; r >= 0; r--)
            {
                DataRow row = dt.Rows[r];
                string address = EvvoNixRow.getStringValueForColumn(row, "Address");
                string description = EvvoNixRow.getStringValueForColumn(row, "ContactDesc");

                if (!String.IsNullOrEmpty(address) && !String.IsNullOrEmpty(description))
                    continue;

                // A row without an address is reset to a new empty T with ContactId 0 and AddEdit
                // set to Add.
                if (String.IsNullOrEmpty(address))
                {
                    row["ContactId"] = 0;
                    T contactEmpty = new T();
                    row["ContactObj"] = contactEmpty;
                    row["ContactDesc"] = contactEmpty.Description; //set to almost empty contact
                    row["AddEdit"] = "Add";
                }
                else
                {
                    contactEmail = new T();
                    contactObj = null;

                    contactEmail.email_address = address;
                    if (isEmailAddress(address))
                        contactObj = ValneVo.SearchList_GetFirstMatching<T>(contactEmail, contact_emailSorted_list, CompareEmailAddress());
                    else if (isFaxNumber(address))
                    {
                        contactEmail = new T();
                        contactEmail.fax_number = address;
                        contactObj = ValneVo.SearchList_GetFirstMatching<T>(contactEmail, contact_faxSorted_list, CompareFaxNumber());
                    }

                    if (contactObj == null) contactObj = contactEmail;            //preserve contactEmail to contactObj if No match found

                    row["Address"] = address;
                    row["ContactId"] = (contactObj.id.HasValue && contactObj.id.Value > 0) ? contactObj.id.Value : 0;
                    row["ContactObj"] = contactObj;
                    row["ContactDesc"] = contactObj.Description;
                    // AddEdit follows whether the resolved contact's id has a value, so a matched
                    // stored contact gives Edit and a probe without an id gives Add.
                    row["AddEdit"] = (contactObj.id.HasValue) ? "Edit" : "Add";
                }
            }


        }
        #endregion

        #region Static Methods - Comparer Stuff


        [NonSerialized]
        [XmlIgnore]
        private static IComparer<DirectMail_Base_Contact> EmailAddressComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<DirectMail_Base_Contact> FaxNumberComparer = null;

        /// <summary>
        /// Both comparers are created on first request and the same instances are returned
        /// afterwards; being static, they are shared by every search in this class.
        /// </summary>
        public static IComparer<DirectMail_Base_Contact> CompareEmailAddress()
        {
            if (EmailAddressComparer == null)
                EmailAddressComparer = new ComparerClasses.CompareEmailAddress();

            return EmailAddressComparer;
        }

        public static IComparer<DirectMail_Base_Contact> CompareFaxNumber()
        {
            if (FaxNumberComparer == null)
                FaxNumberComparer = new ComparerClasses.CompareFaxNumber();

            return FaxNumberComparer;
        }

        public class ComparerClasses
        {
            public class CompareEmailAddress : IComparer<DirectMail_Base_Contact>
            {
                public int Compare(DirectMail_Base_Contact a, DirectMail_Base_Contact b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by email_address alone through NORMETOString.CompareNormal, so no other
                /// field breaks ties and two contacts with the same email compare as 0.
                /// </summary>
                public static int CompareStatic(DirectMail_Base_Contact a, DirectMail_Base_Contact b)
                {
                    //use Normal string comparison on email so email addresses are always sorted alphabetically
                    int c = NORMETOString.CompareNormal().Compare(a.email_address, b.email_address);

                    return c;
                }
            }

            public class CompareFaxNumber : IComparer<DirectMail_Base_Contact>
            {
                public int Compare(DirectMail_Base_Contact a, DirectMail_Base_Contact b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the cached Fax_number_formatted values, so calling it also fills that
                /// cache on both contacts.
                /// </summary>
                public static int CompareStatic(DirectMail_Base_Contact a, DirectMail_Base_Contact b)
                {
                    return NORMETOString.CompareNormal().Compare(a.Fax_number_formatted, b.Fax_number_formatted);
                }
            }


        }
        #endregion


        /// <summary>
        /// Generic over T, so one container type serves every subclass of DirectMail_Base_Contact
        /// that has a parameterless constructor.
        /// </summary>
        public abstract class ListContainer<T> : NORMETOObjectListContainer<T> where T : DirectMail_Base_Contact, new()
        {
            public ListContainer() :
                base(RensaFen.DatabaseLocation.Local, null, null)
            {}

            /// <summary>
            /// Requests every column of the shared column list. With a date, a condition keeps only
            /// rows whose last_modified_datetime is at or after it; with null, no condition is
            /// added. The return value and the effect of forRefresh come from sqlSelect.
            /// </summary>
            public bool select(DateTime? lastModifiedDate_greaterThanOrEqualTo = null, bool forRefresh = false)
            {
                SqlColumn col = null;

                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(DirectMail_Base_Contact.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

                if (lastModifiedDate_greaterThanOrEqualTo != null)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_modified_datetime"), DirectMail_Base_Contact.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lastModifiedDate_greaterThanOrEqualTo.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                }

                return this.sqlSelect(null, colColl, condColl, forRefresh);
            }
        }

    }
}
