/*
 * Employee holds a staff record stored as an employees table row whose xml column carries most
 * settings as short-keyed XML elements. Loading runs through setMemberFromSqlValue, which fills
 * the column-backed members and passes a non-empty xml column to getValuesFromXml. writeXML
 * produces the matching XML for saving, so the two methods must agree on every key. Permission
 * checks parse the comma-separated tabs and adminPages strings on each call, and master_admin
 * overrides them. Equals, Copy and the two XML methods each list the members by hand, so they are
 * kept in step field by field. Static helpers build display strings, DataTables, comparers and
 * ComboBox selections from employee lists.
 */
namespace normeto.libs
{
    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using normeto.opti.utilities;
    using ZenviBex;

    /// <summary>
    /// ICloneable is met by a shallow MemberwiseClone and IContact by getProName. The static SQL
    /// column cache is marked NonSerialized and XmlIgnore, so only the instance fields take part in
    /// serialization.
    /// </summary>
    [Serializable]
    public class Employee : NORMETOObject, ICloneable, SelectEmployees_Interfaces.IContact
    {
        /// <summary>
        /// Hides the inherited empid with new, but both accessors go straight to base.empid, so
        /// code typed as the base class and code typed as Employee read and write one value.
        /// </summary>
        new public int empid
        {
            get
            {
                return base.empid;
            }
            set
            {
                base.empid = value;
            }
        }

        /// <summary>
        /// Filled from the active column or a constructor argument, not from the XML, so
        /// getValuesFromXml leaves it as it was.
        /// </summary>
        public bool active;
        public string address;
        /// <summary>
        /// Filled only from the last_updated column; writeXML does not store it, yet Equals and
        /// Copy both include it.
        /// </summary>
        public DateTime? last_updated;
        /// <summary>
        /// Comma-separated integers parsed by getInts; getAdminTasks looks for the value 15 in
        /// them.
        /// </summary>
        public string adminPages;
        public string as_passwd;
        public string as_user;
        public string bc;
        public string champus;
        public string city;
        public string dea;
        public string taxonomy;
        public bool doctor;
        public string email;
        public int eppointid;
        public string first;
        public string homeph;
        public string initials;
        public string last;
        public string liscnum;
        public string ma;
        public bool master_admin;
        public string mc;
        public string npi;
        public bool optician;
        public string other1;
        public string other2;
        /// <summary>
        /// Held in plain form in memory; writeXML stores it encrypted under key AA, and
        /// getValuesFromXml decrypts it back.
        /// </summary>
        public string password;
        public string postscript;
        public string customName;
        /// <summary>
        /// Comma-separated integers, returned parsed by getReports.
        /// </summary>
        public string reports;
        public string sig_on_file;
        public string state;

        /// <summary>
        /// Neither getValuesFromXml nor writeXML touches this flag; Copy and Equals include it.
        /// </summary>
        public bool enableCDS;

        /// <summary>
        /// These three are stored inverted in the XML under dsCrInv, dsMkPay and exportPat, so a
        /// false stored flag means the action is allowed.
        /// </summary>
        public bool allowCreateInvoices;
        public bool allowMakePayments;
        public bool allowExportOfPats;
        /// <summary>
        /// Comma-separated integer codes; getTabVisible grants a right when its code appears here.
        /// For codes 18, 22 to 25 and 27 the callers negate the result, so listing one of those
        /// codes takes a right away instead of granting one.
        /// </summary>
        public string tabs;

        public string taxid;
        public string upin;
        public string workph;
        public string zip;
        public string vspPhone;
        public string vspTaxID;
        public string userguid;
        public string scheduleText;
        public string hieuser;
        public string hiepass;
        /// <summary>
        /// Filled from the last_login_datetime column; IContact_LastLoginDateTime_Str does not use
        /// it.
        /// </summary>
        public DateTime? lastLoginDateTime;
        /// <summary>
        /// Kept in the XML under the key ralnedorLogOut and read back with getIntFromXML.
        /// </summary>
        public int customLogoutTime;
        public string notes;
        public string middle;
        public string nameType;
        public bool disableCDS;
        public bool schedAppts;
        public bool schedEmpViewLimitedToSelf;

        public bool enableUserTimeClock;
        public bool disableTimeClockNotification;
        public bool editTimeClock;
        public bool timeClockInOnSignIn;
        public bool timeClockOutOnSignOut;

        public bool ralnedorMsgShowNotification;
        public bool ralnedorMsgAllowSend;
        public bool ralnedorMsgIMDontPlaySound;

        public string ellkayProgenityAcctNum;
        public bool ellkayProgenityDontShowNotification;

        public bool eclImwEnabledForUser;
        public bool eclImwDontShowNotification;

        public bool mi7EnabledForUser;
        public bool mi7DontShowNotification;
        /// <summary>
        /// Set only from the mi7_hl7_provider_id column in setMemberFromSqlValue; it has no XML
        /// key.
        /// </summary>
        public string mi7Hl7ProviderId;

        /// <summary>
        /// An int rather than a bool, read and written through the XML int helpers.
        /// </summary>
        public int directMail_enabledForUser;
        public bool directMail_dontShowNotification;

        public bool kno2_enabledForUser;
        public bool kno2_dontShowNotification;
        public bool kno2_includeRolodexContacts;
        /// <summary>
        /// Stored as one serialized string under kno2_addressList. Copy and Clone hand over the
        /// same list instance rather than a new list.
        /// </summary>
        public List<Kno2_Address> kno2Integration_addressList;

        public int apiUser;

        public SocCcdUploadOption socCcdUploadOption;
        public bool socCcdUploadOption_onlyWhenRecComplete;

        public bool hideShowAppt;
        public bool useSigOnRx;
        public string CAD_ProviderNum;
        public string CAD_FacilityNum;
        public string CAD_DistrictCode;
        public bool changelog_ViewChanges;
        public bool require2Factor;
        public string secretKey;
    	public int claimsProvider;
    	/// <summary>
    	/// Filled as a byte array from the signature column and compared through
    	/// NORMETOArray.ArrayEquals in Equals.
    	/// </summary>
    	public byte[] signature;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static bool sqlColumnList_isInit = false;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// getListFromRowValColl casts each column's enumInt to this enum, so the members'
        /// positions fix their integer values (Empid 0 through Mi7Hl7ProviderId 5). Reordering them
        /// would change how incoming columns are matched. The Description texts hold the matching
        /// column names.
        /// </summary>
        public enum SqlTableFields
        {
            [Description("empid")]
            Empid,
            [Description("xml")]
            Xml,
            [Description("active")]
            Active,
            [Description("last_updated")]
            LastUpdated,
            [Description("signature")]
            Signature,
            [Description("mi7_hl7_provider_id")]
            Mi7Hl7ProviderId,

        }

        /// <summary>
        /// getEmergencyEmployee gives its record this empid; being above zero, primaryKeyIsSet
        /// counts it as set.
        /// </summary>
        public const int emergmencyEmpid = 99999;

        /// <summary>
        /// A separate literal from the one TableName returns, so the two stay equal only if both
        /// are edited together.
        /// </summary>
        public static string tableName = "employees";

        /// <summary>
        /// Sets only empid. Every other member keeps its type default, so strings are null and
        /// flags false, unlike the parameterless constructor, which fills the strings with empty
        /// text.
        /// </summary>
        public Employee(int empid)
        {
            this.empid = empid;
        }

        /// <summary>
        /// A bare record (empid 0, no other data) for use as a search key.
        /// </summary>
        public static Employee createLevel1()
        {
            return new Employee(0);
        }

        /// <summary>
        /// Defaults for a new record: empid 0, which primaryKeyIsSet treats as unsaved, and first
        /// and last "NONE", which ToString shows as "NONE". ralnedorMsgShowNotification starts true and
        /// ralnedorMsgAllowSend false.
        /// </summary>
        public Employee()
            : this(0,
                  "NONE",
                  "NONE",
                  false,
                  "",
                  "",
                  "",
                  "",
                  "",
                  "",
                  "",
                  "",
                  "",
                  "",
                  "",
                  "",
                  false,
                  "",
                  "",
                  "",
                  false,
                  "",
                  "",
                  "",
                  "",
                  "",
                  "",
                  false,
                  false,
                  "",
                  "",
                  "",
                  "",
                  0,
                  "",
                  "",
                  "",
                  "152W00000X",
                  "",
                  "",
                  "",
                  "",
                  false, //editTimeClock
                  true, //ralnedorMsgDontShowNotification
                  false, //ralnedorMsgDontAllowSend
                  0,
                  false,//hideShowAppt
                  false,//useSigOnRx
                  false,//require2Factor
                  "",//secretKey
				  0) //claimsProvider
        {
        }

        /// <summary>
        /// Builds a record from the empid, xml and active columns. xml must be assigned before
        /// getValuesFromXml runs, because that method parses this.xml. active is taken from the
        /// argument because the XML does not carry it.
        /// </summary>
        public Employee(int _empid, string xml, bool _active)
        {
            this.empid = _empid;
            this.active = _active;
            this.xml = xml;
            getValuesFromXml();
        }

        /// <summary>
        /// Assigns each argument to its member in order. Members with no parameter here, such as
        /// enableCDS, the three allow flags and the integration settings, keep their defaults of
        /// false, null or zero.
        /// </summary>
        public Employee(int _empid,
                        string _first,
                        string _last,
                        bool _dr,
                        string address,
                        string city,
                        string state,
                        string zip,
                        string email,
                        string homeph,
                        string workph,
                        string initials,
                        string upin,
                        string dea,
                        string sig_on_file,
                        string bc,
                        bool optician,
                        string mc,
                        string ma,
                        string liscnum,
                        bool schedAppts,
                        string _taxid,
                        string _postscript,
                        string _adminPages,
                        string _reports,
                        string _tabs,
                        string _password,
                        bool _active,
                        bool _master,
                        string _npi,
                        string _champus,
                        string _other1,
                        string _other2,
                        int _eppointid,
                        string _as_user,
                        string _as_passwd,
                        string _usergui,
                        string _taxonomy,
                        string _schedName,
                        string _hieuser,
                        string _hiepass,
                        string _customName,
                        bool editTimeClock,
                        bool ralnedorMsgDontShowNotification,
                        bool ralnedorMsgDontAllowSend,
                        int _customLogoutTime,
                        bool _hideShowAppt,
                        bool _useSig,
                        bool _require2Factor,
                        string _secretKey,
                        int _claimsProvider)
        {
            this.empid = _empid;
            this.first = _first;
            this.last = _last;
            this.doctor = _dr;
            this.address = address;
            this.city = city;
            this.state = state;
            this.zip = zip;
            this.email = email;
            this.homeph = homeph;
            this.workph = workph;
            this.initials = initials;
            this.upin = upin;
            this.dea = dea;
            this.sig_on_file = sig_on_file;
            this.bc = bc;
            this.optician = optician;
            this.mc = mc;
            this.ma = ma;
            this.liscnum = liscnum;
            this.schedAppts = schedAppts;
            this.taxid = _taxid;
            this.postscript = _postscript;
            this.adminPages = _adminPages;
            this.reports = _reports;
            this.tabs = _tabs;
            this.password = _password;
            this.active = _active;
            this.master_admin = _master;
            this.npi = _npi;
            this.champus = _champus;
            this.other1 = _other1;
            this.other2 = _other2;
            this.eppointid = _eppointid;
            this.as_user = _as_user;
            this.as_passwd = _as_passwd;
            // _usergui goes into userguid and _schedName into scheduleText.
            this.userguid = _usergui;
            this.taxonomy = _taxonomy;
            this.scheduleText = _schedName;
            this.hieuser = _hieuser;
            this.hiepass = _hiepass;
            this.customName = _customName;
            this.editTimeClock = editTimeClock;
            // Both ralnedorMsg arguments land unchanged in ralnedorMsgShowNotification and
            // ralnedorMsgAllowSend; only the XML read and write negate these flags.
            this.ralnedorMsgShowNotification = ralnedorMsgDontShowNotification;
            this.ralnedorMsgAllowSend = ralnedorMsgDontAllowSend;
            this.customLogoutTime = _customLogoutTime;
            this.hideShowAppt = _hideShowAppt;
            this.useSigOnRx = _useSig;
            this.require2Factor = _require2Factor;
            this.secretKey = _secretKey;
            this.claimsProvider = _claimsProvider;

        }

        /// <summary>
        /// Overwrites the XML-backed members from this.xml, one element key per member, using the
        /// same keys writeXML emits. active, last_updated, lastLoginDateTime, signature,
        /// mi7Hl7ProviderId and enableCDS are not read here and keep their current values.
        /// </summary>
        public void getValuesFromXml()
        {
            this.last = CNIcomponent.getStrFromXML(this.xml, "b");
            this.first = CNIcomponent.getStrFromXML(this.xml, "c");
            this.doctor = CNIcomponent.getBoolFromXML(this.xml, "d");
            this.address = CNIcomponent.getStrFromXML(this.xml, "e");
            this.city = CNIcomponent.getStrFromXML(this.xml, "f");
            this.zip = CNIcomponent.getStrFromXML(this.xml, "g");
            this.email = CNIcomponent.getStrFromXML(this.xml, "h");
            this.homeph = CNIcomponent.getStrFromXML(this.xml, "i");
            this.workph = CNIcomponent.getStrFromXML(this.xml, "j");
            this.state = CNIcomponent.getStrFromXML(this.xml, "k");
            this.initials = CNIcomponent.getStrFromXML(this.xml, "l");
            this.upin = CNIcomponent.getStrFromXML(this.xml, "m");
            this.dea = CNIcomponent.getStrFromXML(this.xml, "n");
            this.sig_on_file = CNIcomponent.getStrFromXML(this.xml, "o");
            this.bc = CNIcomponent.getStrFromXML(this.xml, "p");
            this.optician = CNIcomponent.getBoolFromXML(this.xml, "q");
            this.mc = CNIcomponent.getStrFromXML(this.xml, "r");
            this.ma = CNIcomponent.getStrFromXML(this.xml, "s");
            this.liscnum = CNIcomponent.getStrFromXML(this.xml, "t");
            this.schedAppts = CNIcomponent.getBoolFromXML(this.xml, "u");
            this.taxid = CNIcomponent.getStrFromXML(this.xml, "v");
            this.postscript = CNIcomponent.getStrFromXML(this.xml, "w");
            this.adminPages = CNIcomponent.getStrFromXML(this.xml, "x");
            this.reports = CNIcomponent.getStrFromXML(this.xml, "y");
            this.tabs = CNIcomponent.getStrFromXML(this.xml, "z");
            // A non-empty AA element is treated as encrypted and passed through
            // NORMETOAdmin.decrypt. Otherwise the password is read in plain form from element A.
            // writeXML always emits an AA element.
            string pwd = CNIcomponent.getStrFromXML(this.xml, "AA");
            if (!string.IsNullOrEmpty(pwd))
                this.password = NORMETOAdmin.decrypt(pwd);
            else//for backwards comp
                this.password = CNIcomponent.getStrFromXML(this.xml, "A");
            this.master_admin = CNIcomponent.getBoolFromXML(this.xml, "B");
            this.npi = CNIcomponent.getStrFromXML(this.xml, "C");
            this.champus = CNIcomponent.getStrFromXML(this.xml, "D");
            this.other1 = CNIcomponent.getStrFromXML(this.xml, "E");
            this.other2 = CNIcomponent.getStrFromXML(this.xml, "F");
            this.eppointid = CNIcomponent.getIntFromXML(this.xml, "G");
            this.as_user = CNIcomponent.getStrFromXML(this.xml, "H");
            this.as_passwd = CNIcomponent.getStrFromXML(this.xml, "I");
            this.disableCDS = CNIcomponent.getBoolFromXML(this.xml, "J");
            this.vspPhone = CNIcomponent.getStrFromXML(this.xml, "vsp4");
            this.vspTaxID = CNIcomponent.getStrFromXML(this.xml, "vsp5");
            this.userguid = CNIcomponent.getStrFromXML(this.xml, "user-gui");
            this.taxonomy = CNIcomponent.getStrFromXML(this.xml, "taxonomy");
            this.scheduleText = CNIcomponent.getStrFromXML(this.xml, "schedText");
            this.hieuser = CNIcomponent.getStrFromXML(this.xml, "hieUser");
            this.hiepass = CNIcomponent.getStrFromXML(this.xml, "hiePass");
            this.customName = CNIcomponent.getStrFromXML(this.xml, "cName");
            this.editTimeClock = CNIcomponent.getBoolFromXML(this.xml, "edTC");
            this.disableTimeClockNotification = CNIcomponent.getBoolFromXML(this.xml, "dsTCNotify");
            this.timeClockInOnSignIn = CNIcomponent.getBoolFromXML(this.xml, "tciosi");
            this.timeClockOutOnSignOut = CNIcomponent.getBoolFromXML(this.xml, "tcooso");
            this.enableUserTimeClock = CNIcomponent.getBoolFromXML(this.xml, "enUserTC");
            // The stored keys are disable flags, so each value is negated: if the getter yields
            // false for dsCrInv, allowCreateInvoices becomes true.
            this.allowCreateInvoices = !CNIcomponent.getBoolFromXML(this.xml, "dsCrInv");
            this.allowMakePayments = !CNIcomponent.getBoolFromXML(this.xml, "dsMkPay");
            this.schedEmpViewLimitedToSelf = CNIcomponent.getBoolFromXML(this.xml, "schedEmpViewLimitedToSelf");
            // The logout time lives under ralnedorLogOut rather than a key named after the member,
            // matching writeXML.
            this.customLogoutTime = CNIcomponent.getIntFromXML(this.xml, "ralnedorLogOut");
            this.notes = CNIcomponent.getStrFromXML(this.xml, "notes");
            this.middle = CNIcomponent.getStrFromXML(this.xml, "middle");
            this.nameType = CNIcomponent.getStrFromXML(this.xml, "nameType");
            this.allowExportOfPats = !CNIcomponent.getBoolFromXML(this.xml, "exportPat");
            this.ralnedorMsgShowNotification = !CNIcomponent.getBoolFromXML(this.xml, "ralnedorMsgShowNot");
            this.ralnedorMsgAllowSend = !CNIcomponent.getBoolFromXML(this.xml, "ralnedorMsgAllowSend");
            this.ralnedorMsgIMDontPlaySound = CNIcomponent.getBoolFromXML(this.xml, "ralnedorMsgIMDontPlaySound");
            this.eclImwEnabledForUser = CNIcomponent.getBoolFromXML(this.xml, "eclImwEnabledForUser");
            this.eclImwDontShowNotification = CNIcomponent.getBoolFromXML(this.xml, "eclImwDontShowNotification");
            this.mi7EnabledForUser = CNIcomponent.getBoolFromXML(this.xml, "mi7EnabledForUser");
            this.mi7DontShowNotification = CNIcomponent.getBoolFromXML(this.xml, "mi7DontShowNotification");
            this.directMail_enabledForUser = CNIcomponent.getIntFromXML(this.xml, "directMail_enabledForUser");
            this.directMail_dontShowNotification = CNIcomponent.getBoolFromXML(this.xml, "directMail_dontShowNotification");
            this.kno2_enabledForUser = CNIcomponent.getBoolFromXML(this.xml, "kno2_enabledForUser");
            this.kno2_dontShowNotification = CNIcomponent.getBoolFromXML(this.xml, "kno2_dontShowNotification");
            this.kno2_includeRolodexContacts = CNIcomponent.getBoolFromXML(this.xml, "kno2_includeRolodexContacts");
            string kno2AddressList = CNIcomponent.getStrFromXML(this.xml, "kno2_addressList");
            // The address list is kept as a serialized string nested inside one XML element.
            // writeXML serializes it with NORMETOAdmin.Serialize under the same key.
            this.kno2Integration_addressList = NORMETOAdmin.Deserialize<List<Kno2_Address>>(kno2AddressList, true);
            this.hideShowAppt = CNIcomponent.getBoolFromXML(this.xml, "hideApptLog");
            this.useSigOnRx = CNIcomponent.getBoolFromXML(this.xml, "useSig");
            this.CAD_DistrictCode = CNIcomponent.getStrFromXML(this.xml, "cadDistC");
            this.CAD_FacilityNum = CNIcomponent.getStrFromXML(this.xml, "cadFacNum");
            this.CAD_ProviderNum = CNIcomponent.getStrFromXML(this.xml, "cadProvNum");
            // The stored int is cast straight to the enum: 0 is Disable, 1 Automatically and 2
            // Prompt. A value outside that range is kept as an unnamed enum value without error.
            this.socCcdUploadOption = (SocCcdUploadOption)CNIcomponent.getIntFromXML(this.xml, "socCcdUploadOption");
            this.socCcdUploadOption_onlyWhenRecComplete = CNIcomponent.getBoolFromXML(this.xml, "socCcdUploadOption_onlyWhenRecComplete");
            this.changelog_ViewChanges = CNIcomponent.getBoolFromXML(this.xml, "changelog_ViewChanges");
            this.require2Factor = CNIcomponent.getBoolFromXML(this.xml, "req2Factor");
            this.secretKey = CNIcomponent.getStrFromXML(this.xml, "secretKey");
            this.claimsProvider = CNIcomponent.getIntFromXML(this.xml, "claimsProv");
        }

        /// <summary>
        /// Written to the XML as its underlying int, so the member order fixes the stored numbers.
        /// </summary>
        public enum SocCcdUploadOption
        {
            Disable,
            Automatically,
            Prompt,
        }

        #region factoryEquals
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        /// <summary>
        /// Routes any Employee through the typed overload; null and other types give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is Employee)) return false;
            return this.Equals((Employee)obj);
        }

        public bool Equals(Employee other)
        {
            if (other == null) return false;
            // Binds to the static Equals(Employee, Employee) below, not to object.Equals, because
            // both arguments are typed Employee.
            return Equals(this, other);
        }

        /// <summary>
        /// Compares each member with object.Equals, which compares boxed values and strings by
        /// value, so null and empty text count as different. The kno2 list goes through
        /// ValneVo.ListEquals, the signature through NORMETOArray.ArrayEquals, and the base class
        /// members are checked last. Two nulls are equal; one null is not.
        /// </summary>
        public static bool Equals(Employee a, Employee b)
        {
            if (a == null && b == null) return true;
            // Reaching here with a null means exactly one side is null.
            if (a == null || (a != null && b == null)) return false;

            if (!object.Equals(a.active, b.active)) return false;
            if (!object.Equals(a.address, b.address)) return false;
            if (!object.Equals(a.last_updated, b.last_updated)) return false;
            if (!object.Equals(a.adminPages, b.adminPages)) return false;
            if (!object.Equals(a.as_passwd, b.as_passwd)) return false;
            if (!object.Equals(a.as_user, b.as_user)) return false;
            if (!object.Equals(a.bc, b.bc)) return false;
            if (!object.Equals(a.champus, b.champus)) return false;
            if (!object.Equals(a.city, b.city)) return false;
            if (!object.Equals(a.dea, b.dea)) return false;
            if (!object.Equals(a.taxonomy, b.taxonomy)) return false;
            if (!object.Equals(a.doctor, b.doctor)) return false;
            if (!object.Equals(a.email, b.email)) return false;
            if (!object.Equals(a.eppointid, b.eppointid)) return false;
            if (!object.Equals(a.first, b.first)) return false;
            if (!object.Equals(a.homeph, b.homeph)) return false;
            if (!object.Equals(a.initials, b.initials)) return false;
            if (!object.Equals(a.last, b.last)) return false;
            if (!object.Equals(a.liscnum, b.liscnum)) return false;
            if (!object.Equals(a.ma, b.ma)) return false;
            if (!object.Equals(a.master_admin, b.master_admin)) return false;
            if (!object.Equals(a.mc, b.mc)) return false;
            if (!object.Equals(a.npi, b.npi)) return false;
            if (!object.Equals(a.optician, b.optician)) return false;
            if (!object.Equals(a.other1, b.other1)) return false;
            if (!object.Equals(a.other2, b.other2)) return false;
            if (!object.Equals(a.password, b.password)) return false;
            if (!object.Equals(a.postscript, b.postscript)) return false;
            if (!object.Equals(a.customName, b.customName)) return false;
            if (!object.Equals(a.reports, b.reports)) return false;
            if (!object.Equals(a.sig_on_file, b.sig_on_file)) return false;
            if (!object.Equals(a.state, b.state)) return false;
            if (!object.Equals(a.enableCDS, b.enableCDS)) return false;
            if (!object.Equals(a.allowCreateInvoices, b.allowCreateInvoices)) return false;
            if (!object.Equals(a.allowMakePayments, b.allowMakePayments)) return false;
            if (!object.Equals(a.allowExportOfPats, b.allowExportOfPats)) return false;
            if (!object.Equals(a.tabs, b.tabs)) return false;
            if (!object.Equals(a.taxid, b.taxid)) return false;
            if (!object.Equals(a.upin, b.upin)) return false;
            if (!object.Equals(a.workph, b.workph)) return false;
            if (!object.Equals(a.zip, b.zip)) return false;
            if (!object.Equals(a.vspPhone, b.vspPhone)) return false;
            if (!object.Equals(a.vspTaxID, b.vspTaxID)) return false;
            if (!object.Equals(a.userguid, b.userguid)) return false;
            if (!object.Equals(a.scheduleText, b.scheduleText)) return false;
            if (!object.Equals(a.hieuser, b.hieuser)) return false;
            if (!object.Equals(a.hiepass, b.hiepass)) return false;
            if (!object.Equals(a.lastLoginDateTime, b.lastLoginDateTime)) return false;
            if (!object.Equals(a.customLogoutTime, b.customLogoutTime)) return false;
            if (!object.Equals(a.notes, b.notes)) return false;
            if (!object.Equals(a.middle, b.middle)) return false;
            if (!object.Equals(a.nameType, b.nameType)) return false;
            if (!object.Equals(a.disableCDS, b.disableCDS)) return false;
            if (!object.Equals(a.schedAppts, b.schedAppts)) return false;
            if (!object.Equals(a.schedEmpViewLimitedToSelf, b.schedEmpViewLimitedToSelf)) return false;
            if (!object.Equals(a.enableUserTimeClock, b.enableUserTimeClock)) return false;
            if (!object.Equals(a.disableTimeClockNotification, b.disableTimeClockNotification)) return false;
            if (!object.Equals(a.editTimeClock, b.editTimeClock)) return false;
            if (!object.Equals(a.timeClockInOnSignIn, b.timeClockInOnSignIn)) return false;
            if (!object.Equals(a.timeClockOutOnSignOut, b.timeClockOutOnSignOut)) return false;
            if (!object.Equals(a.ralnedorMsgShowNotification, b.ralnedorMsgShowNotification)) return false;
            if (!object.Equals(a.ralnedorMsgAllowSend, b.ralnedorMsgAllowSend)) return false;
            if (!object.Equals(a.ralnedorMsgIMDontPlaySound, b.ralnedorMsgIMDontPlaySound)) return false;
            if (!object.Equals(a.eclImwEnabledForUser, b.eclImwEnabledForUser)) return false;
            if (!object.Equals(a.eclImwDontShowNotification, b.eclImwDontShowNotification)) return false;
            if (!object.Equals(a.mi7EnabledForUser, b.mi7EnabledForUser)) return false;
            if (!object.Equals(a.mi7DontShowNotification, b.mi7DontShowNotification)) return false;
            if (!object.Equals(a.mi7Hl7ProviderId, b.mi7Hl7ProviderId)) return false;
            if (!object.Equals(a.directMail_enabledForUser, b.directMail_enabledForUser)) return false;
            if (!object.Equals(a.directMail_dontShowNotification, b.directMail_dontShowNotification)) return false;
            if (!object.Equals(a.kno2_enabledForUser, b.kno2_enabledForUser)) return false;
            if (!object.Equals(a.kno2_dontShowNotification, b.kno2_dontShowNotification)) return false;
            if (!object.Equals(a.kno2_includeRolodexContacts, b.kno2_includeRolodexContacts)) return false;
            if (!ValneVo.ListEquals(a.kno2Integration_addressList, b.kno2Integration_addressList)) return false;
            if (!object.Equals(a.socCcdUploadOption, b.socCcdUploadOption)) return false;
            if (!object.Equals(a.socCcdUploadOption_onlyWhenRecComplete, b.socCcdUploadOption_onlyWhenRecComplete)) return false;
            if (!object.Equals(a.hideShowAppt, b.hideShowAppt)) return false;
            if (!object.Equals(a.useSigOnRx, b.useSigOnRx)) return false;
            if (!object.Equals(a.CAD_ProviderNum, b.CAD_ProviderNum)) return false;
            if (!object.Equals(a.CAD_FacilityNum, b.CAD_FacilityNum)) return false;
            if (!object.Equals(a.CAD_DistrictCode, b.CAD_DistrictCode)) return false;
            if (!object.Equals(a.changelog_ViewChanges, b.changelog_ViewChanges)) return false;
            if (!object.Equals(a.require2Factor, b.require2Factor)) return false;
            if (!object.Equals(a.secretKey, b.secretKey)) return false;
            if (!object.Equals(a.claimsProvider, b.claimsProvider)) return false;
            if (!NORMETOArray.ArrayEquals(a.signature, b.signature, false)) return false;

            // Only when every Employee member has matched does the base comparison decide the
            // result.
            return NORMETOObject.Equals(a, b);
        }
        #endregion

        /// <summary>
        /// A null or non-Employee source is ignored silently. Otherwise the id is copied as well,
        /// and partialClone is false.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is Employee)) return;

            Copy((Employee)source, true, false);
        }

        /// <summary>
        /// Same guard as above, forwarding the caller's flags unchanged.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Employee)) return;

            Copy((Employee)source, copyId, partialClone);
        }

        /// <summary>
        /// Assigns the listed members from source. Reference members are assigned by reference, so
        /// the kno2 address list ends up shared between both objects. BaseCopy then handles the
        /// base members, with copyId and partialClone passed on.
        /// </summary>
        public virtual void Copy(Employee source, bool copyId, bool partialClone)
        {
            if (source == null) return;

            this.active = source.active;
            this.address = source.address;
            this.last_updated = source.last_updated;
            this.adminPages = source.adminPages;
            this.as_passwd = source.as_passwd;
            this.as_user = source.as_user;
            this.bc = source.bc;
            this.champus = source.champus;
            this.city = source.city;
            this.dea = source.dea;
            this.taxonomy = source.taxonomy;
            this.doctor = source.doctor;
            this.email = source.email;
            this.eppointid = source.eppointid;
            this.first = source.first;
            this.homeph = source.homeph;
            this.initials = source.initials;
            this.last = source.last;
            this.liscnum = source.liscnum;
            this.ma = source.ma;
            this.master_admin = source.master_admin;
            this.mc = source.mc;
            this.npi = source.npi;
            this.optician = source.optician;
            this.other1 = source.other1;
            this.other2 = source.other2;
            this.password = source.password;
            this.postscript = source.postscript;
            this.customName = source.customName;
            this.reports = source.reports;
            this.sig_on_file = source.sig_on_file;
            this.state = source.state;
            this.enableCDS = source.enableCDS;
            this.allowCreateInvoices = source.allowCreateInvoices;
            this.allowMakePayments = source.allowMakePayments;
            this.allowExportOfPats = source.allowExportOfPats;
            this.tabs = source.tabs;
            this.taxid = source.taxid;
            this.upin = source.upin;
            this.workph = source.workph;
            this.zip = source.zip;
            this.vspPhone = source.vspPhone;
            this.vspTaxID = source.vspTaxID;
            this.userguid = source.userguid;
            this.scheduleText = source.scheduleText;
            this.hieuser = source.hieuser;
            this.hiepass = source.hiepass;
            this.lastLoginDateTime = source.lastLoginDateTime;
            this.customLogoutTime = source.customLogoutTime;
            this.notes = source.notes;
            this.middle = source.middle;
            this.nameType = source.nameType;
            this.disableCDS = source.disableCDS;
            this.schedAppts = source.schedAppts;
            this.schedEmpViewLimitedToSelf = source.schedEmpViewLimitedToSelf;
            this.enableUserTimeClock = source.enableUserTimeClock;
            this.disableTimeClockNotification = source.disableTimeClockNotification;
            this.editTimeClock = source.editTimeClock;
            this.timeClockInOnSignIn = source.timeClockInOnSignIn;
            this.timeClockOutOnSignOut = source.timeClockOutOnSignOut;
            this.ralnedorMsgShowNotification = source.ralnedorMsgShowNotification;
            this.ralnedorMsgAllowSend = source.ralnedorMsgAllowSend;
            this.ralnedorMsgIMDontPlaySound = source.ralnedorMsgIMDontPlaySound;
            this.eclImwEnabledForUser = source.eclImwEnabledForUser;
            this.eclImwDontShowNotification = source.eclImwDontShowNotification;
            this.mi7EnabledForUser = source.mi7EnabledForUser;
            this.mi7DontShowNotification = source.mi7DontShowNotification;
            this.mi7Hl7ProviderId = source.mi7Hl7ProviderId;
            this.directMail_enabledForUser = source.directMail_enabledForUser;
            this.directMail_dontShowNotification = source.directMail_dontShowNotification;
            this.kno2_enabledForUser = source.kno2_enabledForUser;
            this.kno2_dontShowNotification = source.kno2_dontShowNotification;
            this.kno2_includeRolodexContacts = source.kno2_includeRolodexContacts;
            this.kno2Integration_addressList = source.kno2Integration_addressList;
            this.socCcdUploadOption = source.socCcdUploadOption;
            this.socCcdUploadOption_onlyWhenRecComplete = source.socCcdUploadOption_onlyWhenRecComplete;
            this.hideShowAppt = source.hideShowAppt;
            this.useSigOnRx = source.useSigOnRx;
            this.CAD_ProviderNum = source.CAD_ProviderNum;
            this.CAD_FacilityNum = source.CAD_FacilityNum;
            this.CAD_DistrictCode = source.CAD_DistrictCode;
            this.changelog_ViewChanges = source.changelog_ViewChanges;
            this.require2Factor = source.require2Factor;
            this.secretKey = source.secretKey;
            this.claimsProvider = source.claimsProvider;

            base.BaseCopy(source, copyId, partialClone);
        }

        #region ICloneable Members
        /// <summary>
        /// MemberwiseClone makes a shallow copy: value fields are duplicated, but the kno2 address
        /// list and the signature array are the same instances in both objects.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region SqlHandler interface

        /// <summary>
        /// Returns its own literal rather than the static tableName field.
        /// </summary>
        public override string TableName
        {
            get { return "employees"; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                return Employee.SqlColumnListStatic;
            }
        }

        /// <summary>
        /// Builds the column list once under sqlColumnList_lockObj and returns the same list
        /// instance on every later call, so a caller that changes the list changes it for every
        /// Employee. The list is sorted by name with SqlColumn.CompareName, the comparer
        /// ListContainer.select uses to look columns up.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                lock (sqlColumnList_lockObj)
                {
                    // Checked inside the lock, so two threads arriving together cannot both build
                    // the list.
                    if (sqlColumnList_isInit == false)
                    {
                        sqlColumnList = new List<SqlColumn>();
                        sqlColumnList.AddRange(new List<SqlColumn>()
                        {
                            new SqlColumn("empid", SqlColumn.DataType.Int32),
                            new SqlColumn("xml", SqlColumn.DataType.String),
                            new SqlColumn("active", SqlColumn.DataType.Bool),
                            new SqlColumn("last_updated", SqlColumn.DataType.DateTime),
                            new SqlColumn("insert_guid", SqlColumn.DataType.String),
                            new SqlColumn("last_login_datetime", SqlColumn.DataType.DateTime),
                            new SqlColumn("signature", SqlColumn.DataType.String),
                        });
                        ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                        sqlColumnList_isInit = true;
                    }
                }
                return sqlColumnList;
            }
        }

        /// <summary>
        /// Holds one identifier of type Id built from the inherited locid; empid is not part of it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> identList = new List<NORMETOObjectIdentifier>();
                identList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.locid));
                return identList;
            }
        }

        /// <summary>
        /// Dispatches by column name. getValuesFromXml sets none of the members filled by the other
        /// named cases, so the xml column can arrive before or after them. Values must match the
        /// casts: for example, an active value that is null or not a bool makes the unboxing throw.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "active":
                    active = (bool)colVal.value;
                    break;
                case "last_updated":
                    last_updated = (DateTime?)colVal.value;
                    break;
                case "last_login_datetime":
                    lastLoginDateTime = (DateTime?)colVal.value;
                    break;
                case "signature":
                    signature = (byte[])colVal.value;
                    break;
                case "mi7_hl7_provider_id":
                    this.mi7Hl7ProviderId = (string)colVal.value;
                    break;
                case "xml":
                    // A null or empty xml leaves the XML-backed members as they were instead of
                    // clearing them.
                    xml = (string)colVal.value;
                    if (!string.IsNullOrEmpty(xml))
                        getValuesFromXml();
                    break;
                default:
                    // Every other column name, including empid and insert_guid from the column
                    // list, goes to setBaseMemberFromSqlValue.
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Zero, as set by the parameterless constructor and createLevel1, and any negative empid
        /// count as unsaved.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return this.empid > 0;
        }

        /// <summary>
        /// Left empty; the XML text is parsed by getValuesFromXml, which setMemberFromSqlValue and
        /// the xml constructor call.
        /// </summary>
        protected override void deserialize<T>(string xml)
        {
        }
        #endregion


        /// <summary>
        /// Parses adminPages again on every call; getInts sets the parsing rules.
        /// </summary>
        public virtual int[] getAdminPages()
        {
            return getInts(this.adminPages);
        }

        public virtual bool getChangeSchedColors()
        {
            return getTabVisible(12);
        }

        /// <summary>
        /// Tab 18 works as a denial. A non-admin whose tabs contain 18 gets false; without 18 the
        /// result is true. The master_admin check comes first because getTabVisible returns true
        /// for admins, which the negation would turn into false.
        /// </summary>
        public bool getPrintRxandMedRec()
        {
            if (this.master_admin) return true;
            return !getTabVisible(18);
        }

        public virtual bool getChangeSecurity()
        {
            return getTabVisible(10);
        }

        public virtual bool getDeleteRecurringApts()
        {
            return getTabVisible(13);
        }

        public virtual bool getDeleteInventory()
        {
            return getTabVisible(14);
        }

        public virtual bool getDeleteMedRec()
        {
            return getTabVisible(16);
        }

        public bool getViewAllTasks()
        {
            return getTabVisible(20);
        }

        public virtual bool getChangeMedRecInfo()
        {
            return getTabVisible(15);
        }

        public virtual bool getEditInvoices()
        {
            return getTabVisible(8);
        }

        public virtual bool getEditAdminWizard()
        {
            return getTabVisible(21);
        }

        /// <summary>
        /// Tab 22 is a denial code. For a master admin getTabVisible gives true, so the left side
        /// is false and the master_admin term restores true. A non-admin with tabs "22" gets false;
        /// with tabs "3" the result is true.
        /// </summary>
        public bool getSaveChangesToAppts()
        {
            return !getTabVisible(22) || this.master_admin;
        }

        /// <summary>
        /// Denial code 23, resolved the same way as getSaveChangesToAppts.
        /// </summary>
        public bool getDeleteAppts()
        {
            return !getTabVisible(23) || this.master_admin;
        }

        /// <summary>
        /// Denial codes 24 here and 25 and 27 below follow the same pattern: listing the code
        /// removes the right, except for master admins.
        /// </summary>
        public bool getMergePat()
        {
            return !getTabVisible(24) || this.master_admin;
        }

        public bool getSetPatientInactive()
        {
            return !getTabVisible(25) || this.master_admin;
        }

        public bool getViewAnyEmployeesReport()
        {
            return !getTabVisible(27) || this.master_admin;
        }

        public virtual bool getEditMedRecsTemplates()
        {
            return getTabVisible(11);
        }

        public virtual bool getEditMedRecords()
        {
            return getTabVisible(17);
        }

        public virtual bool getEditCDS()
        {
            return getTabVisible(19);
        }

        /// <summary>
        /// Splits on commas and parses each piece with int.Parse. Null or empty text gives an empty
        /// array. Spaces around a number are accepted, so "3, 5" gives 3 and 5. An empty piece as
        /// in "3,,5", or a non-number, throws FormatException, which reaches every permission
        /// getter that calls this.
        /// </summary>
        private int[] getInts(string temp)
        {
            if (string.IsNullOrEmpty(temp))
            {
                return new int[0];
            }
            string[] tempArray = temp.Split(',');
            int[] newArray = new int[tempArray.Length];
            for (int t = 0; t < tempArray.Length; t++)
            {
                newArray[t] = int.Parse(tempArray[t]);
            }
            return newArray;
        }

        public virtual bool getPatPage()
        {
            return getTabVisible(0);
        }

        public virtual bool getRecPage()
        {
            return getTabVisible(6);
        }

        public string ProName
        {
            get { return getProName(); }
        }

        /// <summary>
        /// Joins first and last with a space and appends ", " plus postscript when postscript is
        /// non-empty. First "Ann", last "Lee" and postscript "OD" give "Ann Lee, OD". With first
        /// empty the result is "Lee", because the leading space is trimmed. With both names empty
        /// and postscript "OD" the result is ", OD".
        /// </summary>
        public virtual string getProName()
        {
            string temp = "";

            if (this.first != null && !this.first.Equals(""))
            {
                temp = this.first;
            }
            if (this.last != null && !this.last.Equals(""))
            {
                temp += " " + this.last;
                temp = temp.Trim();
            }
            if (this.postscript != null && !this.postscript.Equals(""))
            {
                return (temp + ", " + this.postscript);
            }
            return temp;
        }

        public virtual int[] getReports()
        {
            return getInts(this.reports);
        }

        public virtual bool getSchedPage()
        {
            return getTabVisible(3);
        }

        public virtual int[] getTabs()
        {
            return getInts(this.tabs);
        }

        /// <summary>
        /// Master admins see every tab. Otherwise tabs is parsed afresh on every call and scanned
        /// for val, and null tabs gives false. For tabs "0,3,6", val 3 returns true and val 12
        /// returns false.
        /// </summary>
        private bool getTabVisible(int val)
        {
            if (this.master_admin) return true;
            if (this.tabs != null)
            {
                int[] tabs = getInts(this.tabs);
                for (int t = 0; t < tabs.Length; t++)
                    if (tabs[t] == val)
                        return true;
            }
            return false;
        }

        public virtual bool getTaskPage()
        {
            return getTabVisible(2);
        }

        public virtual bool getVoidInvoices()
        {
            return getTabVisible(9);
        }

        /// <summary>
        /// Tab 26 restricts rather than grants. The result is true only for a non-admin whose tabs
        /// contain 26; a master admin gets false even though getTabVisible returns true for them.
        /// </summary>
        public virtual bool getCantSellItemsAtZero()
        {
            return (getTabVisible(26)
                    && !this.master_admin);
        }

        /// <summary>
        /// Master admins pass. Anyone else needs 15 in adminPages; empty adminPages gives false,
        /// and malformed text throws through getInts.
        /// </summary>
        public bool getAdminTasks()
        {
            if (this.master_admin) return true;

            int[] adminList = this.getAdminPages();
            if (adminList == null || adminList.Length == 0) return false;

            for (int a = 0; a < adminList.Length; a++)
            {
                if (adminList[a] == 15)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Each shorter overload passes false for the flags it lacks.
        /// </summary>
        public virtual string ToString(bool title)
        {
            return ToString(title, false);
        }

        public virtual string ToString(bool title, bool suffix)
        {
            return ToString(title, suffix, false);
        }

        /// <summary>
        /// Builds "Last, First" by default, or "First Last" when firstlast is set, with the prefix
        /// "Dr. " when title is set and doctor is true. Null first or last names are replaced by
        /// empty strings on the object itself, so calling this changes the record. A doctor with
        /// title true, last "Lee" and first "Ann" gives "Dr. Lee, Ann"; with suffix set and
        /// postscript "OD" it gives "Dr. Lee, Ann OD".
        /// </summary>
        public virtual string ToString(bool title, bool suffix, bool firstlast)
        {
            string temp = "";

            if (title)
            {
                if (this.doctor)
                {
                    temp += "Dr. ";
                }
            }
            if (this.last == null)
            {
                this.last = "";
            }
            if (this.first == null)
            {
                this.first = "";
            }
            if (firstlast)
                temp += this.first + " " + this.last;
            else
            {
                // With an empty last name only the first name is used, so no leading ", " appears.
                if (!this.last.Equals(""))
                    temp += this.last + ", " + this.first;
                else
                    temp += this.first;

            }

            // The suffix branch appends without trimming. A null or empty postscript therefore
            // leaves a trailing space, and with firstlast and an empty last name the space between
            // the names also stays.
            if (suffix)
                return temp + " " + this.postscript;
            else
                return temp.Trim();

        }

        /// <summary>
        /// The "NONE"/"NONE" defaults of the parameterless constructor print as "NONE". Otherwise
        /// customName wins, and failing that the name is formatted as "Last, First" with the "Dr. "
        /// title only for doctors. A doctor with no customName, last "Lee" and first "Ann" prints
        /// "Dr. Lee, Ann".
        /// </summary>
        public override string ToString()
        {
            if (string.Equals(this.first, "NONE") && string.Equals(this.last, "NONE"))
                return "NONE";

            if (this.customName != null && !this.customName.Equals(""))
                return this.customName;
            else
                return ToString(this.doctor, false);
        }

        /// <summary>
        /// Emits one makexml element per XML-backed member, using the same keys getValuesFromXml
        /// reads, and concatenates them without adding a wrapping element here. Element A gets a
        /// fresh Guid on each call, so two calls on an unchanged object produce different text.
        /// </summary>
        public virtual string writeXML()
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append(CNIcomponent.makexml(this.last, "b"));
            str.Append(CNIcomponent.makexml(this.first, "c"));
            str.Append(CNIcomponent.makexml(this.doctor, "d"));
            str.Append(CNIcomponent.makexml(this.address, "e"));
            str.Append(CNIcomponent.makexml(this.city, "f"));
            str.Append(CNIcomponent.makexml(this.zip, "g"));
            str.Append(CNIcomponent.makexml(this.email, "h"));
            str.Append(CNIcomponent.makexml(this.homeph, "i"));
            str.Append(CNIcomponent.makexml(this.workph, "j"));
            str.Append(CNIcomponent.makexml(this.state, "k"));
            str.Append(CNIcomponent.makexml(this.initials, "l"));
            str.Append(CNIcomponent.makexml(this.upin, "m"));
            str.Append(CNIcomponent.makexml(this.dea, "n"));
            str.Append(CNIcomponent.makexml(this.sig_on_file, "o"));
            str.Append(CNIcomponent.makexml(this.bc, "p"));
            str.Append(CNIcomponent.makexml(this.optician, "q"));
            str.Append(CNIcomponent.makexml(this.mc, "r"));
            str.Append(CNIcomponent.makexml(this.ma, "s"));
            str.Append(CNIcomponent.makexml(this.liscnum, "t"));
            str.Append(CNIcomponent.makexml(this.schedAppts, "u"));
            str.Append(CNIcomponent.makexml(this.taxid, "v"));
            str.Append(CNIcomponent.makexml(this.postscript, "w"));
            str.Append(CNIcomponent.makexml(this.adminPages, "x"));
            str.Append(CNIcomponent.makexml(this.reports, "y"));
            str.Append(CNIcomponent.makexml(this.tabs, "z"));
            str.Append(CNIcomponent.makexml(System.Guid.NewGuid().ToString(), "A"));
            // The password is written only in encrypted form, under AA.
            str.Append(CNIcomponent.makexml(NORMETOAdmin.encrypt(this.password), "AA"));
            str.Append(CNIcomponent.makexml(this.master_admin, "B"));
            str.Append(CNIcomponent.makexml(this.npi, "C"));
            str.Append(CNIcomponent.makexml(this.champus, "D"));
            str.Append(CNIcomponent.makexml(this.other1, "E"));
            str.Append(CNIcomponent.makexml(this.other2, "F"));
            str.Append(CNIcomponent.makexml(this.eppointid, "G"));
            str.Append(CNIcomponent.makexml(this.as_user, "H"));
            str.Append(CNIcomponent.makexml(this.as_passwd, "I"));
            str.Append(CNIcomponent.makexml(this.disableCDS, "J"));
            str.Append(CNIcomponent.makexml(this.vspPhone, "vsp4"));
            str.Append(CNIcomponent.makexml(this.vspTaxID, "vsp5"));
            str.Append(CNIcomponent.makexml(this.userguid, "user-gui"));
            str.Append(CNIcomponent.makexml(this.taxonomy, "taxonomy"));
            str.Append(CNIcomponent.makexml(this.scheduleText, "schedText"));
            str.Append(CNIcomponent.makexml(this.hieuser, "hieUser"));
            str.Append(CNIcomponent.makexml(this.hiepass, "hiePass"));
            str.Append(CNIcomponent.makexml(this.customName, "cName"));
            str.Append(CNIcomponent.makexml(this.editTimeClock, "edTC"));
            str.Append(CNIcomponent.makexml(this.disableTimeClockNotification, "dsTCNotify"));
            str.Append(CNIcomponent.makexml(this.timeClockInOnSignIn, "tciosi"));
            str.Append(CNIcomponent.makexml(this.timeClockOutOnSignOut, "tcooso"));
            str.Append(CNIcomponent.makexml(this.enableUserTimeClock, "enUserTC"));
            // The allow flags are written negated as disable flags, mirroring the negation on
            // read, so a round trip keeps their values.
            str.Append(CNIcomponent.makexml(!this.allowCreateInvoices, "dsCrInv"));
            str.Append(CNIcomponent.makexml(!this.allowMakePayments, "dsMkPay"));
            str.Append(CNIcomponent.makexml(!this.allowExportOfPats, "exportPat"));
            str.Append(CNIcomponent.makexml(this.customLogoutTime, "ralnedorLogOut"));
            str.Append(CNIcomponent.makexml(this.schedEmpViewLimitedToSelf, "schedEmpViewLimitedToSelf"));
            str.Append(CNIcomponent.makexml(this.notes, "notes"));
            str.Append(CNIcomponent.makexml(this.middle, "middle"));
            str.Append(CNIcomponent.makexml(this.nameType, "nameType"));
            // The ralnedorMsg flags are negated on both write and read, so the stored key means the
            // opposite of the member.
            str.Append(CNIcomponent.makexml(!this.ralnedorMsgShowNotification, "ralnedorMsgShowNot"));
            str.Append(CNIcomponent.makexml(!this.ralnedorMsgAllowSend, "ralnedorMsgAllowSend"));
            str.Append(CNIcomponent.makexml(this.ralnedorMsgIMDontPlaySound, "ralnedorMsgIMDontPlaySound"));
            str.Append(CNIcomponent.makexml(this.eclImwEnabledForUser, "eclImwEnabledForUser"));
            str.Append(CNIcomponent.makexml(this.eclImwDontShowNotification, "eclImwDontShowNotification"));
            str.Append(CNIcomponent.makexml(this.mi7EnabledForUser, "mi7EnabledForUser"));
            str.Append(CNIcomponent.makexml(this.mi7DontShowNotification, "mi7DontShowNotification"));
            str.Append(CNIcomponent.makexml(this.directMail_enabledForUser, "directMail_enabledForUser"));
            str.Append(CNIcomponent.makexml(this.directMail_dontShowNotification, "directMail_dontShowNotification"));
            str.Append(CNIcomponent.makexml(this.kno2_enabledForUser, "kno2_enabledForUser"));
            str.Append(CNIcomponent.makexml(this.kno2_dontShowNotification, "kno2_dontShowNotification"));
            str.Append(CNIcomponent.makexml(this.kno2_includeRolodexContacts, "kno2_includeRolodexContacts"));
            str.Append(CNIcomponent.makexml(this.hideShowAppt, "hideApptLog"));
            str.Append(CNIcomponent.makexml(this.useSigOnRx, "useSig"));
            str.Append(CNIcomponent.makexml(NORMETOAdmin.Serialize(this.kno2Integration_addressList), "kno2_addressList"));
            str.Append(CNIcomponent.makexml(this.CAD_DistrictCode, "cadDistC"));
            str.Append(CNIcomponent.makexml(this.CAD_FacilityNum, "cadFacNum"));
            str.Append(CNIcomponent.makexml(this.CAD_ProviderNum, "cadProvNum"));
            // Written as the enum's int value; getValuesFromXml casts it back.
            str.Append(CNIcomponent.makexml((int)this.socCcdUploadOption, "socCcdUploadOption"));
            str.Append(CNIcomponent.makexml(this.socCcdUploadOption_onlyWhenRecComplete, "socCcdUploadOption_onlyWhenRecComplete"));
            str.Append(CNIcomponent.makexml(this.changelog_ViewChanges, "changelog_ViewChanges"));
            str.Append(CNIcomponent.makexml(this.require2Factor, "req2Factor"));
            str.Append(CNIcomponent.makexml(this.secretKey, "secretKey"));
            str.Append(CNIcomponent.makexml(this.claimsProvider, "claimsProv"));

            return str.ToString();
        }

        /// <summary>
        /// Returns the Google.Authenticator library's check of userInput against the given secret,
        /// with false as the third argument. A new authenticator is created on each call.
        /// </summary>
        public static bool is2FactorValid(string secretkey, string userInput)
        {
            Google.Authenticator.TwoFactorAuthenticator TwoFacAuth = new Google.Authenticator.TwoFactorAuthenticator();
            return TwoFacAuth.ValidateTwoFactorPIN(secretkey, userInput, false);
        }

        /// <summary>
        /// Same check as is2FactorValid, but against the secret from
        /// NORMETOAdmin.Admin.getAdminSecretKey instead of an employee's own secretKey.
        /// </summary>
        public static bool is2FactorValidMaster(string userInput)
        {
            Google.Authenticator.TwoFactorAuthenticator TwoFacAuth = new Google.Authenticator.TwoFactorAuthenticator();
            return TwoFacAuth.ValidateTwoFactorPIN(NORMETOAdmin.Admin.getAdminSecretKey(), userInput, false);
        }

        /// <summary>
        /// A non-positive empid yields empty text without searching. Otherwise the first employee
        /// in emps with that empid is formatted with ToString, and no match gives "Unknown " plus
        /// the id, for example "Unknown 42". emps must not be null when empid is positive.
        /// </summary>
        public static string getEmpString(Employee[] emps, int empid)
        {
            if (empid <= 0) return "";
            for (int i = 0; i < emps.Length; i++)
                if (emps[i].empid == empid)
                    return emps[i].ToString();
            return "Unknown " + empid.ToString();
        }

        /// <summary>
        /// Falls back to ToString, which may itself return customName or "NONE".
        /// </summary>
        public string getSchedName()
        {
            if ((null != this.scheduleText) && !this.scheduleText.Equals(""))
                return this.scheduleText;
            return this.ToString();
        }

        /// <summary>
        /// Starts from the parameterless constructor's defaults and overrides the names, initials,
        /// customName and empid. tabs "6" grants tab 6, which getRecPage checks, and master_admin
        /// stays false. The result is returned typed as object, so callers must cast it.
        /// </summary>
        public static object getEmergencyEmployee()
        {
            Employee emp = new Employee();
            emp.last = "Emergency";
            emp.first = "ACCESS";
            emp.tabs = "6";
            emp.initials = "EmergencyA";
            emp.customName = "Emergency ACCESS";
            emp.empid = emergmencyEmpid;
            return emp;
        }

        /// <summary>
        /// Applies the single-box overload to every box in the list except ignoreComboBox, matched
        /// by reference; a null list does nothing.
        /// </summary>
        public static void selectEmployee(List<System.Windows.Forms.ComboBox> comboBoxList, System.Windows.Forms.ComboBox ignoreComboBox, int empid)
        {
            if (comboBoxList == null) return;

            foreach (System.Windows.Forms.ComboBox comboBox in comboBoxList)
            {
                if (ignoreComboBox != null && comboBox == ignoreComboBox)
                    continue;

                selectEmployee(comboBox, empid);
            }
        }

        /// <summary>
        /// Leaves the box untouched when its selected Employee already has this empid. Otherwise it
        /// selects the first Employee item with that empid. Items that are not Employee are
        /// skipped, and if none matches the current selection stays.
        /// </summary>
        public static void selectEmployee(System.Windows.Forms.ComboBox comboBox, int empid)
        {
            if (comboBox.SelectedItem != null && comboBox.SelectedItem is Employee)
            {
                if (((Employee)comboBox.SelectedItem).empid.Equals(empid))
                    return;
            }

            foreach (object item in comboBox.Items)
            {
                if (item is Employee && ((Employee)item).empid.Equals(empid))
                {
                    comboBox.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Loads Employee rows through the base list container, set to the local database location.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<Employee>
        {
            public ListContainer()
                : base(RensaFen.DatabaseLocation.Local, null)
            {
            }

            /// <summary>
            /// Returns false without querying when locidList is null or empty. A null colColl is
            /// replaced by a collection over a list taken from SqlColumnListStatic. The locid
            /// values become one IN condition, so the query asks for rows whose locid is any listed
            /// id, and the result is whatever sqlSelect reports.
            /// </summary>
            public bool select(SqlColumnCollection colColl, List<int> locidList, ThreadWrapper bwWrap)
            {
                if (!ValneVo.NotNullOrEmpty(locidList)) return false;

                if (colColl == null)
                    colColl = new SqlColumnCollection(ValneVo.getNewList(Employee.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                SqlColumn thisCol = null;
                // The column is looked up by name with the same comparer the static list was
                // sorted with.
                thisCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),
                                                              Employee.SqlColumnListStatic,
                                                              SqlColumn.CompareName());
                // The ints are converted to objects because the condition value is an object list.
                List<object> objList = ValneVo.convertListToListOfObject(locidList);
                condColl.setColumn(
                    new SqlQueryCondition(
                        new SqlColumnValue(thisCol, objList), SqlQueryCondition.Operator.In));
                return this.sqlSelect(null, colColl, condColl, false, bwWrap);
            }
        }

        #region additional compare methods
        /// <summary>
        /// Creates the comparer on first use and hands out that one instance afterwards; the same
        /// pattern serves each Compare factory below.
        /// </summary>
        public static System.Collections.Generic.IComparer<Employee> CompareEmpid()
        {
            if (EmpidComparer == null)
                EmpidComparer = new ComparerClasses.CompareEmpid_Helper();
            return EmpidComparer;
        }

        [NonSerialized]
        private static IComparer<Employee> EmpidComparer = null;

        public static System.Collections.Generic.IComparer<Employee> CompareFirstName()
        {
            if (FirstNameComparer == null)
                FirstNameComparer = new ComparerClasses.CompareFirstName_Helper();
            return FirstNameComparer;
        }

        [NonSerialized]
        private static IComparer<Employee> FirstNameComparer = null;

        public static System.Collections.Generic.IComparer<Employee> CompareLastName()
        {
            if (LastNameComparer == null)
                LastNameComparer = new ComparerClasses.CompareLastName_Helper();
            return LastNameComparer;
        }

        [NonSerialized]
        private static IComparer<Employee> LastNameComparer = null;

        /// <summary>
        /// Orders by the doctor flag, false before true, so an ascending sort puts non-doctors
        /// first.
        /// </summary>
        public static System.Collections.Generic.IComparer<Employee> CompareIsDoctor()
        {
            if (IsDoctorComparer == null)
                IsDoctorComparer = new ComparerClasses.CompareIsDoctor();
            return IsDoctorComparer;
        }

        [NonSerialized]
        private static IComparer<Employee> IsDoctorComparer = null;

        public static System.Collections.Generic.IComparer<Employee> CompareIsOptician()
        {
            if (IsOpticianComparer == null)
                IsOpticianComparer = new ComparerClasses.CompareIsOptician();
            return IsOpticianComparer;
        }

        [NonSerialized]
        private static IComparer<Employee> IsOpticianComparer = null;

        public static System.Collections.Generic.IComparer<Employee> CompareTaxonomy()
        {
            if (TaxonomyComparer == null)
                TaxonomyComparer = new ComparerClasses.CompareTaxonomy();
            return TaxonomyComparer;
        }

        [NonSerialized]
        private static IComparer<Employee> TaxonomyComparer = null;

        public static System.Collections.Generic.IComparer<Employee> CompareMi7Hl7ProviderId()
        {
            if (Mi7Hl7ProviderIdComparer == null)
                Mi7Hl7ProviderIdComparer = new ComparerClasses.CompareMi7Hl7ProviderId();
            return Mi7Hl7ProviderIdComparer;
        }

        public class ComparerClasses
        {
            public class CompareEmpid_Helper : IComparer<Employee>
            {
                public int Compare(Employee empA, Employee empB)
                {
                    return CompareEmpid_Helper.CompareStatic(empA, empB);
                }

                /// <summary>
                /// Ascending by empid; neither argument may be null, because both are dereferenced.
                /// </summary>
                public static int CompareStatic(Employee empA, Employee empB)
                {
                    return empA.empid.CompareTo(empB.empid);
                }
            }

            public class CompareFirstName_Helper : IComparer<Employee>
            {
                public int Compare(Employee empA, Employee empB)
                {
                    return CompareFirstName_Helper.CompareStatic(empA, empB);
                }

                /// <summary>
                /// Null and empty first names are equal to each other and sort before any non-empty
                /// name. Non-empty names use string.CompareTo, which compares by the current
                /// culture. For example, "" sorts before "Ann", and "Ann" before "Bob".
                /// </summary>
                public static int CompareStatic(Employee empA, Employee empB)
                {
                    if (string.IsNullOrEmpty(empA.first))
                    {
                        if (string.IsNullOrEmpty(empB.first))
                            return 0;
                        return -1;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(empB.first))
                            return 1;
                        return empA.first.CompareTo(empB.first);
                    }
                }
            }

            public class CompareLastName_Helper : IComparer<Employee>
            {
                public int Compare(Employee empA, Employee empB)
                {
                    return CompareLastName_Helper.CompareStatic(empA, empB);
                }

                /// <summary>
                /// Same rule as the first-name comparer, applied to last.
                /// </summary>
                public static int CompareStatic(Employee empA, Employee empB)
                {
                    if (string.IsNullOrEmpty(empA.last))
                    {
                        if (string.IsNullOrEmpty(empB.last))
                            return 0;
                        return -1;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(empB.last))
                            return 1;
                        return empA.last.CompareTo(empB.last);
                    }
                }
            }

            public class CompareIsDoctor : IComparer<Employee>
            {
                public int Compare(Employee empA, Employee empB)
                {
                    return CompareIsDoctor.CompareStatic(empA, empB);
                }

                public static int CompareStatic(Employee empA, Employee empB)
                {
                    return empA.doctor.CompareTo(empB.doctor);
                }
            }

            public class CompareIsOptician : IComparer<Employee>
            {
                public int Compare(Employee empA, Employee empB)
                {
                    return CompareIsOptician.CompareStatic(empA, empB);
                }

                /// <summary>
                /// Orders by the optician flag, false before true.
                /// </summary>
                public static int CompareStatic(Employee empA, Employee empB)
                {
                    return empA.optician.CompareTo(empB.optician);
                }
            }

            public class CompareTaxonomy : IComparer<Employee>
            {
                public int Compare(Employee empA, Employee empB)
                {
                    return CompareTaxonomy.CompareStatic(empA, empB);
                }

                /// <summary>
                /// Same empty-first rule, applied to taxonomy.
                /// </summary>
                public static int CompareStatic(Employee empA, Employee empB)
                {
                    if (string.IsNullOrEmpty(empA.taxonomy))
                    {
                        if (string.IsNullOrEmpty(empB.taxonomy))
                            return 0;
                        return -1;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(empB.taxonomy))
                            return 1;
                        return empA.taxonomy.CompareTo(empB.taxonomy);
                    }
                }
            }

            
            public class CompareMi7Hl7ProviderId : IComparer<Employee>
            {
                public int Compare(Employee a, Employee b)
                {
                    return CompareMi7Hl7ProviderId.CompareStatic(a, b);
                }

                public static int CompareStatic(Employee a, Employee b)
                {
                    // Delegates to NORMETOString.CompareNormal, so null handling and ordering
                    // follow that comparer.
                    return NORMETOString.CompareNormal().Compare(a.mi7Hl7ProviderId, b.mi7Hl7ProviderId);
                }
            }


        }

        [NonSerialized]
        private static IComparer<Employee> Mi7Hl7ProviderIdComparer = null;
        #endregion

        #region dataUtil
        /// <summary>
        /// Wraps each employee in a Record, passing empid as the last argument. A null or empty
        /// array gives an empty list, never null.
        /// </summary>
        public static List<Record> ToRecords(Employee[] empArr)
        {
            List<Record> recList = new List<Record>();

            if (NORMETOArray.NotNullOrEmpty(empArr))
            {
                foreach (Employee emp in empArr)
                    recList.Add(new Record(null, emp, null, emp.empid));
            }

            return recList;
        }

        /// <summary>
        /// Uses "None" as the label of the optional first row.
        /// </summary>
        public static System.Data.DataTable getDT(List<Employee> empList, bool addNone)
        {
            return getDT(empList, addNone, "None");
        }

        /// <summary>
        /// Builds a three-column table keyed on Empid. Employees with empid below 1 or an empty
        /// getProName are skipped, so the optional none row with Empid 0 never collides with a real
        /// row. Because Empid is the primary key, two listed employees with the same empid make
        /// Rows.Add throw a ConstraintException.
        /// </summary>
        public static System.Data.DataTable getDT(List<Employee> empList, bool addNone, string noneName)
        {
            System.Data.DataTable dt = new System.Data.DataTable("EmployeeTable");

            DataColumn idCol = new DataColumn("Empid", typeof(int));
            DataColumn empCol = new DataColumn("EmpObj", typeof(Employee));
            DataColumn nameCol = new DataColumn("EmpName", typeof(string));

            dt.Columns.Add(idCol);
            dt.Columns.Add(empCol);
            dt.Columns.Add(nameCol);

            DataColumn[] keys = new DataColumn[] { idCol };
            dt.PrimaryKey = keys;

            if (ValneVo.NotNullOrEmpty(empList))
            {
                foreach (Employee emp in empList)
                {
                    if (emp.empid < 1 || string.IsNullOrEmpty(emp.getProName()))
                        continue;

                    DataRow row = dt.NewRow();
                    row["Empid"] = emp.empid;
                    row["EmpObj"] = emp;
                    row["EmpName"] = emp.getProName();
                    dt.Rows.Add(row);
                }
            }

            if (addNone)
            {
                DataRow row = dt.NewRow();
                row["Empid"] = 0;
                row["EmpObj"] = null;
                row["EmpName"] = noneName;
                // Inserted at index 0 after the loop, so it heads the table ahead of the employee
                // rows.
                dt.Rows.InsertAt(row, 0);
            }

            return dt;
        }
        
        /// <summary>
        /// Returns the first employee in list order with empid of at least 1 and the doctor flag
        /// set, or null when none qualifies or the list is null or empty.
        /// </summary>
        public static Employee getFirstDoctor(List<Employee> empList)
        {
            if (!ValneVo.NotNullOrEmpty(empList))
                return null;

            foreach (Employee emp in empList)
            {
                if (emp.empid < 1 || !emp.doctor)
                    continue;

                return emp;
            }
            return null;
        }
        
        /// <summary>
        /// Walks the list in order and returns the first doctor with empid of at least 1 whose npi
        /// passes validNpi; doctors with an invalid npi are passed over. npi receives the
        /// normalized value from validNpi. tin is set only when getNumericStr of taxid has exactly
        /// 9 characters; otherwise it stays null, while the employee and npi are still returned.
        /// With no match both outs stay null.
        /// </summary>
        public static Employee getFirstDoctorWithValidNpi(List<Employee> empList, out string npi, out string tin)
        {
            npi = null;
            tin = null;

            if (!ValneVo.NotNullOrEmpty(empList))
                return null;

            foreach (Employee emp in empList)
            {
                if (emp.empid < 1 || !emp.doctor)
                    continue;

                //check this employee's npi
                string temp = null;
                bool ok = emp.validNpi(out temp);
                if (!ok) continue;
                npi = temp;

                //if we got an npi.. grab the tin
                if (!string.IsNullOrEmpty(emp.taxid) && NORMETOString.containsNumeric(emp.taxid))
                {
                    string temp2 = NORMETOString.getNumericStr(emp.taxid);
                    if (!string.IsNullOrEmpty(temp2) && temp2.Length == 9)
                        tin = temp2;
                }

                return emp;
            }
            return null;
        }

        //Validate NPI
        public bool validNpi()
        {
            // Convenience form that discards the normalized number.
            string npi = null;
            return this.validNpi(out npi);
        }

        /// <summary>
		///  NPI is a 10 digit numeric value.
        /// The digits of the stored NPI must number exactly 10.
        /// </summary>
        public bool validNpi(out string npi)
        {
            npi = null;
            // Text with no digit is rejected before extraction. Otherwise the result of
            // getNumericStr must be exactly 10 characters, and only then is it returned through
            // npi, which stays null on every failure.
            if (string.IsNullOrEmpty(this.npi) || !NORMETOString.containsNumeric(this.npi))
                return false;

            string temp = NORMETOString.getNumericStr(this.npi);
            if (string.IsNullOrEmpty(temp) || temp.Length != 10)
                return false;
            
            npi = temp;
            return true;
        }
        #endregion


        #region SelectEmployees_Interfaces.IContact
        /// <summary>
        /// Shows getProName, so a postscript appears after a comma.
        /// </summary>
        public string IContact_Name_Str
        {
            get
            {
                return this.getProName();
            }
        }

        public string IContact_Type_Str
        {
            get
            {
                return "Employee";
            }
        }

        /// <summary>
        /// Always empty, even when lastLoginDateTime holds a value.
        /// </summary>
        public string IContact_LastLoginDateTime_Str
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Returns false with a null list when the collection is null or not ready. Each row
        /// becomes a new Employee from the parameterless constructor, so first and last start as
        /// "NONE", and its columns are matched through their enumInt cast to SqlTableFields. A row
        /// that is not ready, or a column without its data type, enum value or name, throws
        /// ApplicationException and abandons the whole call. An empty row list gives false with an
        /// empty, non-null list.
        /// </summary>
        public static bool getListFromRowValColl(RowValueCollection rowValColl, out List<Employee> empList)
        {
            empList = null;
            if (rowValColl == null || !rowValColl.ready()) return false;

            empList = new List<Employee>();

            foreach (var rowVal in rowValColl.rowValueList)
            {
                if (!rowVal.ready()) throw new ApplicationException();

                Employee emp = new Employee();
                for (int n = 0; n < rowVal.colValueList.Count; n++)
                {
                	var colVal = rowVal.colValueList[n];
                	if (!colVal.dataType.HasValue || !colVal.enumInt.HasValue || string.IsNullOrEmpty(colVal.name)) throw new ApplicationException();
                	var NameFields = (SqlTableFields)(colVal.enumInt.Value);
                	switch (NameFields)
                	{
                	case SqlTableFields.Empid:
                		// The value must be a boxed int; any other type makes the unboxing throw.
                		emp.empid = (int)colVal.value;
                		break;
                	// The xml and last_updated values are passed over without being applied, so
                	// these employees carry only what the remaining cases set.
                	case SqlTableFields.Xml:
                		break;
                	case SqlTableFields.LastUpdated:
                		break;
                	case SqlTableFields.Signature:
                		emp.sig_on_file = (string)colVal.value;
                		break;
                	}

                }
                empList.Add(emp);
            }

            // True only when at least one row was read.
            return empList.Count > 0;
        }
    }
}
