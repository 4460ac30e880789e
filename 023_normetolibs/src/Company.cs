/*
 * Holds one company's settings. A few core values (name, phone, passwords, tax id, sales tax,
 * employee codes, security level) are plain constructor arguments. The rest are packed into one
 * tagged string through the base-class helpers getXML-side makexml and read-side
 * getStrFromXML/getBoolFromXML/getIntFromXML/getDateFromXML. One public constructor reads that
 * string back using the same tag names that getXML writes. The other public constructor takes the
 * values as arguments. Several values can differ per location: they live in a nested string keyed
 * "s" plus the location id, and the getters fall back to the company-level value for ids below 2.
 * Equals compares the core fields plus the whole getXML output.
 */
using System;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.opti.uts;
using System.Collections.Generic;

namespace normeto.libs
{
    /// <summary>
    /// Summary description for Company.
    /// </summary>
    public class Company : CNIcomponent
    {
        public string address;
        public bool hcfa_form_zero;
        public string limitedEmp;
        public DateTime? lockOutDate;
        public string mastEmp;
        public string medgroup;
        public string mpassword;
        public string name;
        public int over_disc;
        public string password;
        public string phone;
        public string regEmp;
        public bool resetPastDue;
        public int security_access;
        /// <summary>
        /// Company-level sales tax. getSTax returns it for location ids below 2 and whenever a
        /// location has no usable nonzero override.
        /// </summary>
        private int stax = 0;
        /// <summary>
        /// Private, so it is written only by the constructors and setTaxid, and read through
        /// getTaxID and getPlainTaxId.
        /// </summary>
        private string taxid;
        public int user_logging = 1;
        public bool useLockOut;
        public int days_edit_recs;
        /// <summary>
        /// Street, city, state and zip. The XML constructor fills them through setAddress from tags
        /// k, l, m and n, and getAddress joins them.
        /// </summary>
        public string address1, city, state, zipcode;
        public string xml;
        public bool deleteRslip = false;
        public bool saveLocal = false;
        public bool promptInventory;
        public string titleInfo;
        public string barInfo;
        public bool setMedRecDocToZero = false;
        public bool setNewRSlip = false;
        public bool ignoreLastExam = false;
        public bool batchSecondayIns = false;
        /// <summary>
        /// The XML constructor replaces a stored 0 with 300, so a company loaded that way never has
        /// a zero value here.
        /// </summary>
        public int logOutTime;
        public bool hLinkEnabled = false;
        public bool ohipEnabled;
        public bool mhsalEnabled;
        public bool vspEnabled = false;
        public bool setSigToToday;
        public bool trackMU;
        public bool transferInvoice;
        public bool transferLinked;
        public bool useNewDrugRX;
        public bool useIns5010;
        public bool useExternalPicEditor;
        public bool keepOldTemplates;
        public bool paymentsRequireCategory;
        public bool writeoffRequiresCategory;
        public string currency;
        public string ansisiteid;
        public string ansireceiver;
        public string ansireceiverid;
        public string ansiprefix;
        public InsAddress ansiPayTo;
        public string locSpecAnsi;
        /// <summary>
        /// Persisted as its integer value under tag EHI_Vender, so reordering or inserting members
        /// would change what stored numbers mean. Normal (0) is also the fallback for any value of
        /// 0 or below.
        /// </summary>
        public enum EHI_venders { Normal, Availity, GatewayEDI, EClaimsInc};
        public EHI_venders ehivender = EHI_venders.Normal;
        public int labelMarginLeft;
        public int labelMarginTop;
        public bool hideFrameUPC;
        /// <summary>
        /// Not written by getXML. The XML constructor sets it to true exactly when an MUfrom date
        /// was stored.
        /// </summary>
        public bool useMUdates;
        public DateTime? MUfrom;
        public DateTime? MUto;
        public bool noEmpidOnInvoice;
        public bool multiLocation = false;
        /// <summary>
        /// Persisted as an integer under tag pdm and cast back without a range check, so member
        /// order must stay fixed. A missing tag reads as 0, which is merge_patient_loc.
        /// </summary>
        public enum pastdue_multiloc { merge_patient_loc, separate, merge_last_invoice, seperate_ignore, merge_patient_loc_with_pay_locs, merge_last_invoice_with_pay_loc};
        public pastdue_multiloc pastduetype = pastdue_multiloc.merge_patient_loc;
        public bool hideClaimsAddWarning;
        public int defaultRFP;
        public bool useCmsFontSize;
        public bool printNJ;
        public bool addCorNoteOnPrintRx;
        public bool alwaysDisplayRecall, neverDisplayRecall;
        public bool allSignedInChk;
        public bool reqButtNewMedRec;
        public bool rec_scroll_f9;
        public bool promptEditCMS1500;
        public bool autoInvoiceToPayment;
        public bool useApexEdi;
        public string apexUser;
        public string apexPass;
        /// <summary>
        /// Nested location-keyed string for sales tax overrides, read by getSTax with keys like
        /// "s3". An entry starting with "*" forces a zero tax for that location.
        /// </summary>
        public string staxXML;
        /// <summary>
        /// Nested location-keyed string for a second tax. Unlike stax there is no company-level
        /// fallback, so absent entries give 0.
        /// </summary>
        public string stax2XML;
        /// <summary>
        /// Nested location-keyed string of per-location tax ids, consulted by getTaxID for location
        /// ids of 2 and above.
        /// </summary>
        public string taxidXML;
        public bool useZirMed;
        public string zirmedUser;
        public string zirmedPass;
        public string zirmedFTPPass;
        public bool newArra;
        public bool promptPQRS;
        public bool useICD10 = false;
        /// <summary>
        /// Substituted by the XML constructor when the CUR tag is missing or empty.
        /// </summary>
        public const string defaultCurrency = "USD";
        public bool emergencyAccess;
        public string npi;
        /// <summary>
        /// Nested location-keyed string read by getPlace. There is no company-level fallback.
        /// </summary>
        public string placeOfServiceXML;
        /// <summary>
        /// Nested location-keyed string read by getGroupNPI. When it is non-empty it replaces npi
        /// for every location id of 2 or above, even where that location has no entry.
        /// </summary>
        public string groupNPIXML;
        public string ansiLocPrefix;

        public bool use0212;
        public bool promptUploadMedRec;
        public bool enableTimeClock;
        public bool enableUpdateLinked;
        public bool hideMedRecComplete;
        public bool defaultMedRecComplete;
        public bool removeRoomAssignments;

        public bool useTriz;
        public bool useTrizGroupNPI;
        public string trizUser;        
        public string trizPassword;    
        public string trizFTPPassword;    
        public string trizGroupNPI;

        /// <summary>
        /// These two flags are stored inverted. The tag holds the negated value, and both the XML
        /// constructor and getXML flip it, so a missing tag means the flag is true.
        /// </summary>
        public bool ralnedorMsgAllowSendEmp;
        public bool ralnedorMsgAllowSendComp;
        public bool renWriteOff;

        public string hl7FacilityTypeCode;

        /// <summary>
        /// The XML constructor keeps stored values only in the range 1 to 120 and uses 60
        /// otherwise.
        /// </summary>
        public int mailMsgRefreshRate;
        public int imMsgRefreshRate;

        public bool sSNonOnlinePatForm;
        public bool turnOffMessaging;
        public bool turnOffSignIn;

        public bool promptAlerts;
        public string countryCode;
        public bool noSTaxOnCopay;
        public bool sTaxOnCMS;
        public bool expandMedHis;

        public bool promptClosing;
        public bool turnOffOnAutoLogout;
        public bool promptNoDiags;
        public bool promptNoCPT;
        /// <summary>
        /// Nested location-keyed strings read by getCMSBox32 and getCMSBox33 for location ids above
        /// 1.
        /// </summary>
        public string box32;
        public string box33;
        public bool allowBillFrameFreeText;        
        /// <summary>
        /// Nested location-keyed string read by getGroupBillingNPI, with the same no-fallback rule
        /// as groupNPIXML.
        /// </summary>
        public string billGroupNPIxml;
        public bool chkNoPromptSignOut;

        public bool disableCreditTransferPrompt;
        public bool allowDayOfServiceDifferent;
        public bool addApptTypeToRecordDropdown;
        public bool uploadCLRX_FTC;

        public string zirmedGroupNPI;

        public bool chkCLSig;
        public bool chkCLSig_Prompt;
        public bool chkCLPrint2;
        public bool chkUploadFTCdisplay;

        public bool recPage_ignore_searchText;

        public bool chkCLOrderStatusDoNotUpdate;

        /// <summary>
        /// Resolves the sales tax for a location. Ids below 2 always use stax. For other ids the
        /// "s"+locid entry wins when it parses to a nonzero long, "*" forces 0, and anything else
        /// falls back to stax. With stax 5: entry "7" gives 7, "*" gives 0, and "0", "abc" or no
        /// entry give 5.
        /// </summary>
        public long getSTax(int locid)
        {
            if (locid < 2) return stax;

            if (!string.IsNullOrEmpty(staxXML))
            {
                string s = getStrFromXML(staxXML, "s" + locid);
                // The "*" marker is checked before parsing because it is the only way to express a
                // real zero: a parsed 0 falls through to the company default.
                if (!String.IsNullOrEmpty(s) && s.StartsWith("*")) return 0;
                long r = 0;
                // long.TryParse leaves r at 0 on null or unparsable text, which sends those cases
                // to the fallback below.
                long.TryParse(s, out r);
                if (r != 0) return r;                
            }                        
            return stax;
        }

        /// <summary>
        /// Resolves the second tax for a location. There is no company-level value, so every case
        /// that is not a parsed nonzero entry returns 0.
        /// </summary>
        public long getSTax2(int locid)
        {
            // Location ids below 2 are mapped to 1, so the main location reads its second tax from
            // key "s1", unlike getSTax, which never reads an entry for it.
            if (locid < 2) locid = 1;

            if(!String.IsNullOrEmpty(stax2XML))
            {
                string s = getStrFromXML(stax2XML, "s" + locid);
                // A missing, empty or "*" entry all mean 0 here.
                if (String.IsNullOrEmpty(s) || s.StartsWith("*")) return 0;

                long r = 0;
                long.TryParse(s, out r);
                if (r != 0) return r;
            }            
            return 0;
        }

        /// <summary>
        /// The only way to change the private taxid after construction.
        /// </summary>
        public void setTaxid(string val)
        {
            taxid = val;
        }
        /// <summary>
        /// Returns the per-location tax id when one is stored for locid of 2 or above, otherwise
        /// the company taxid. For example, locid 3 with taxidXML empty returns taxid.
        /// </summary>
        public string getTaxID(int locid)
        {
            if (locid < 2) return taxid;
            if (taxidXML != null && !taxidXML.Equals(""))
            {
                string val = getStrFromXML(taxidXML, "s" + locid);
                if (!String.IsNullOrEmpty(val)) return val;
            }
            return taxid;
        }

        /// <summary>
        /// Gives the tax id in plain form, or null. The value must contain a numeric character, and
        /// after NORMETOString.getNumericStr it must be exactly 9 characters long.
        /// </summary>
        public string getPlainTaxId(int locid)
        {
            string s = getTaxID(locid);
            if (string.IsNullOrEmpty(s) || !normeto.opti.utilities.NORMETOString.containsNumeric(s)) return null;
            s = normeto.opti.utilities.NORMETOString.getNumericStr(s);
            // Any length other than 9 after reduction is rejected, so callers get either null or a
            // 9-character string.
            if (string.IsNullOrEmpty(s) || s.Length != 9) return null;
            return s;
        }

        /// <summary>
        /// Ids below 2 and an empty groupNPIXML use npi. Otherwise the nested entry is returned as
        /// is, which may be null or empty for a location with no entry.
        /// </summary>
        public string getGroupNPI(int locid)
        {
            if (locid < 2) return npi;
            if (!string.IsNullOrEmpty(groupNPIXML)) return getStrFromXML(groupNPIXML, "s" + locid);
            return npi;
        }

        /// <summary>
        /// Same resolution as getGroupNPI but reads billGroupNPIxml, so billing and group NPIs can
        /// differ per location.
        /// </summary>
        public string getGroupBillingNPI(int locid)
        {
            if (locid < 2) return npi;
            if (!string.IsNullOrEmpty(billGroupNPIxml)) return getStrFromXML(billGroupNPIxml, "s" + locid);
            return npi;
        }
        /// <summary>
        /// Plain form of getGroupNPI. It returns null unless the reduced value is exactly 10
        /// characters long.
        /// </summary>
        public string getPlainGroupNPI(int locid)
        {
            string s = getGroupNPI(locid);
            if (string.IsNullOrEmpty(s) || !normeto.opti.utilities.NORMETOString.containsNumeric(s)) return null;
            s = normeto.opti.utilities.NORMETOString.getNumericStr(s);
            if (string.IsNullOrEmpty(s) || s.Length != 10) return null;
            return s;
        }

        /// <summary>
        /// Returns a new nested string with the "s"+locid entry set to val. The caller must store
        /// the result, since strings are immutable. A null input starts from an empty string.
        /// </summary>
        public static string setLocVal(string stxxml, int locid, string val)
        {
            if (stxxml == null) stxxml = "";
            return updateXML(stxxml, "s" + locid, val);
        }

        /// <summary>
        /// Static read of one location entry, using the same "s"+locid key that setLocVal writes,
        /// for example "s4" for locid 4.
        /// </summary>
        public static string getLocVal(string stxxml, int locid)
        {
            return getStrFromXML(stxxml, "s" + locid);
        }

        /// <summary>
        /// Parameterless construction is private, so outside code must use one of the two public
        /// constructors.
        /// </summary>
        private Company()
        {
        }

        /// <summary>
        /// Builds a company from its core values plus the tagged settings string. Each option is
        /// read by its tag, and a missing tag yields the helper's default. A few values get
        /// explicit defaults or range checks. Tag names here must stay in step with getXML, or
        /// saved settings will not load back.
        /// </summary>
        public Company(string _name, string _address, string _phone, string _password,
                         string _taxid, string _medgroup, string _mpassword, int _over_disc, int _stax,
                         string _regEmp, string _limitedEmp, string _masterEmp, int _logging, int _security_level,
                         bool _hcfa_zero, string xml, string _npi)
        {
            this.name = _name;
            this.phone = _phone;
            this.address = _address;
            this.password = _password;
            this.taxid = _taxid;
            this.medgroup = _medgroup;
            this.mpassword = _mpassword;
            this.over_disc = _over_disc;
            this.stax = _stax;
            this.regEmp = _regEmp;
            this.limitedEmp = _limitedEmp;
            this.mastEmp = _masterEmp;
            this.security_access = _security_level;
            hcfa_form_zero = _hcfa_zero;
            npi = _npi;
            // Tag names are short, partly single letters. They are part of the stored format and
            // must match the ones getXML writes.
            resetPastDue = getBoolFromXML(xml, "checkPay");
            useLockOut = getBoolFromXML(xml, "b");
            lockOutDate = getDateFromXML(xml, "c");
            days_edit_recs = getIntFromXML(xml, "d");
            // A stored 0 (or missing tag) becomes 3.
            if (days_edit_recs == 0) days_edit_recs = 3;
            titleInfo = getStrFromXML(xml, "e");
            barInfo = getStrFromXML(xml, "f");
            promptInventory = getBoolFromXML(xml, "g");
            saveLocal = getBoolFromXML(xml, "h");
            setMedRecDocToZero = getBoolFromXML(xml, "i");
            setNewRSlip = getBoolFromXML(xml, "j");
            deleteRslip = getBoolFromXML(xml, "o");
            ignoreLastExam = getBoolFromXML(xml, "p");
            batchSecondayIns = getBoolFromXML(xml, "q");
            logOutTime = getIntFromXML(xml, "r");
            if (logOutTime == 0) logOutTime = 300;
            setSigToToday = getBoolFromXML(xml, "s");
            transferInvoice = getBoolFromXML(xml, "transInv");
            transferLinked = getBoolFromXML(xml, "transLink");
            useNewDrugRX = getBoolFromXML(xml, "newDrugRX");
            useIns5010 = getBoolFromXML(xml, "I5010");
            useExternalPicEditor = getBoolFromXML(xml, "ExternalEditor");
            keepOldTemplates = getBoolFromXML(xml, "TemplateVersions");
            paymentsRequireCategory = getBoolFromXML(xml, "paymentsRequireCategory");
            writeoffRequiresCategory = getBoolFromXML(xml, "writeoffRequiresCategory");
            currency = getStrFromXML(xml,"CUR");
            // Empty or missing currency becomes defaultCurrency, so currency is never empty after
            // this constructor.
            if (String.IsNullOrEmpty(currency)) currency = defaultCurrency;
            ansisiteid = getStrFromXML(xml, "ANSIsite");
            // The ANSI text fields are normalized from null to String.Empty, so later code can use
            // them without null checks.
            if (String.IsNullOrEmpty(ansisiteid)) ansisiteid = String.Empty;
            ansireceiver = getStrFromXML(xml, "ANSIrcvr");
            if (String.IsNullOrEmpty(ansireceiver)) ansireceiver = String.Empty;
            ansireceiverid = getStrFromXML(xml, "ANSIrcvid");
            if (String.IsNullOrEmpty(ansireceiverid)) ansireceiverid = String.Empty;
            ansiprefix = getStrFromXML(xml, "ANSIprefix");
            if (String.IsNullOrEmpty(ansiprefix)) ansiprefix = String.Empty;
            // The pay-to address is stored as a serialized InsAddress inside the settings string.
            // An empty value gives a blank InsAddress, so ansiPayTo is never null after this
            // constructor.
            string ansiRcvAddy = getStrFromXML(xml, "ANSIPayTo");
            if (String.IsNullOrEmpty(ansiRcvAddy)) ansiPayTo = new InsAddress();
            else
            {
                // A value that fails to deserialize is logged with its text and replaced by a
                // blank address instead of failing the whole load.
                try { ansiPayTo = NORMETOAdmin.Deserialize<InsAddress>(ansiRcvAddy);  }
                catch (Exception) { Logger.Write("Bad Pay To " + ansiRcvAddy); ansiPayTo = new InsAddress(); }
            }
            locSpecAnsi = getStrFromXML(xml, "LocSpecANSI");
            if (String.IsNullOrEmpty(locSpecAnsi)) locSpecAnsi = String.Empty;
            // Only positive values are cast to the enum, so 0, negative or missing values all give
            // Normal.
            int vender = getIntFromXML(xml, "EHI_Vender");
            if (vender > 0) ehivender = (EHI_venders)vender;
            else ehivender = EHI_venders.Normal;
            labelMarginLeft = getIntFromXML(xml,"marginLeft");
            labelMarginTop = getIntFromXML(xml, "marginTop");
            hideFrameUPC = getBoolFromXML(xml, "hideFUPC");
            noEmpidOnInvoice = getBoolFromXML(xml,"noEmpOnInv");
            multiLocation = getBoolFromXML(xml,"multiLoc");
            pastduetype = (pastdue_multiloc)getIntFromXML(xml,"pdm");
            hideClaimsAddWarning = getBoolFromXML(xml, "hideClaimWarn");
            defaultRFP = getIntFromXML(xml, "defRFP");           
            useCmsFontSize = getBoolFromXML(xml,"useCMS");
            // The nested location strings are normalized from null to "" so the per-location
            // getters and getXML see a string.
            staxXML = getStrFromXML(xml, "stax");
            if (staxXML == null) staxXML = "";
            stax2XML = getStrFromXML(xml, "stax2");
            if (stax2XML == null) stax2XML = "";
            taxidXML = getStrFromXML(xml, "taxid");
            if (taxidXML == null) taxidXML = "";
            groupNPIXML = getStrFromXML(xml, "grpNPI");
            if (groupNPIXML == null) groupNPIXML = "";
            ansiLocPrefix = getStrFromXML(xml, "ansilocprfx");
            if (String.IsNullOrEmpty(ansiLocPrefix)) ansiLocPrefix = String.Empty;
            // The address parts are stored as four separate tags and applied together through
            // setAddress.
            setAddress(getStrFromXML(xml, "k"), getStrFromXML(xml, "l"), getStrFromXML(xml, "m"), getStrFromXML(xml, "n"));
            hLinkEnabled = getBoolFromXML(xml, "hlink");
            ohipEnabled = getBoolFromXML(xml, "ohip");
            mhsalEnabled = getBoolFromXML(xml, "mhsal");
            vspEnabled = getBoolFromXML(xml, "vspEnabled");
            MUfrom = getDateFromXML(xml, "MUfrom");
            // useMUdates is derived from whether MUfrom was stored, not read from its own tag.
            useMUdates = MUfrom.HasValue;
            MUto = getDateFromXML(xml, "MUto");
            printNJ = getBoolFromXML(xml, "printNJ");
            addCorNoteOnPrintRx = getBoolFromXML(xml, "addCorNoteOnPrintRx");
            alwaysDisplayRecall = getBoolFromXML(xml, "dispRec");
            neverDisplayRecall = getBoolFromXML(xml, "nevDispRec");
            allSignedInChk = getBoolFromXML(xml, "allSignIn");
            reqButtNewMedRec = getBoolFromXML(xml, "reqButtMedRec");
            zirmedUser = getStrFromXML(xml, "ZirMedUser");
            zirmedPass = getStrFromXML(xml, "ZirMedPass");
            zirmedFTPPass = getStrFromXML(xml, "ZirMedFTPPass");
            useZirMed = getBoolFromXML(xml, "useZirMed");            
            rec_scroll_f9 = getBoolFromXML(xml, "scrollf9");
            promptEditCMS1500 = getBoolFromXML(xml, "promptEdit");
            autoInvoiceToPayment = getBoolFromXML(xml, "autoGO2payment");
            useApexEdi = getBoolFromXML(xml, "apex");
            apexUser = getStrFromXML(xml, "apexUser");
            apexPass = getStrFromXML(xml, "apexPass");
            newArra = getBoolFromXML(xml, "newArra");
            promptPQRS = getBoolFromXML(xml, "PQRS");
            emergencyAccess = getBoolFromXML(xml, "emerg");
            placeOfServiceXML = getStrFromXML(xml, "placeLoc");
            use0212 = getBoolFromXML(xml, "0212");
            enableTimeClock = getBoolFromXML(xml, "enTC");
            enableUpdateLinked = getBoolFromXML(xml, "enUL");
            useICD10 = getBoolFromXML(xml, "icd10");
            promptUploadMedRec = getBoolFromXML(xml, "uplodMR");
            hideMedRecComplete = getBoolFromXML(xml, "hideMRComplete");
            defaultMedRecComplete = getBoolFromXML(xml, "defaultMRComplete");
            removeRoomAssignments = getBoolFromXML(xml, "removeRoom");

            useTriz = getBoolFromXML(xml, "useTriz");
            trizUser = getStrFromXML(xml, "trizUser");
            trizPassword = getStrFromXML(xml, "trizPass");
            trizFTPPassword = getStrFromXML(xml, "trizFTPPass");
            trizGroupNPI = getStrFromXML(xml, "trizGNPI");
            useTrizGroupNPI = getBoolFromXML(xml, "useTrizGNPI");

            // Negated because the stored tag holds the opposite sense, matching the negation in
            // getXML.
            ralnedorMsgAllowSendEmp = !getBoolFromXML(xml, "ralnedorMsgAllowSendEmp");
            ralnedorMsgAllowSendComp = !getBoolFromXML(xml, "ralnedorMsgAllowSendComp");
            renWriteOff = getBoolFromXML(xml, "renWriteOff");

            hl7FacilityTypeCode = getStrFromXML(xml, "hl7FacilityType");
            // The local variable shadows the field, hence the this. qualifier on the assignment.
            // For example 0 or 150 gives 60, and 45 is kept.
            int mailMsgRefreshRate = getIntFromXML(xml, "mailMsgRefreshRate");
            if (mailMsgRefreshRate > 0 && mailMsgRefreshRate <= 120)
                this.mailMsgRefreshRate = mailMsgRefreshRate;
            else
                this.mailMsgRefreshRate = 60;

            // Same clamp as the mail rate: only 1 to 120 is kept, and anything else becomes 60.
            int imMsgRefreshRate = getIntFromXML(xml, "imMsgRefreshRate");
            if (imMsgRefreshRate > 0 && imMsgRefreshRate <= 120)
                this.imMsgRefreshRate = imMsgRefreshRate;
            else
                this.imMsgRefreshRate = 60;

            sSNonOnlinePatForm = getBoolFromXML(xml, "ssnOff");
            turnOffMessaging = getBoolFromXML(xml, "ToMess");
            promptAlerts = getBoolFromXML(xml, "promptAlerts");
            countryCode = getStrFromXML(xml, "countryCode");
            noSTaxOnCopay = getBoolFromXML(xml, "noStaxOnCopay");
            sTaxOnCMS = getBoolFromXML(xml, "sTaxOnCMS");
            expandMedHis = getBoolFromXML(xml, "expandMedHis");
            promptClosing = getBoolFromXML(xml, "promptClosing");
            turnOffOnAutoLogout = getBoolFromXML(xml, "turnOffALO");
            promptNoDiags = getBoolFromXML(xml, "promptNoDiags");
            promptNoCPT = getBoolFromXML(xml,"promptNoCPT");
            box32 = getStrFromXML(xml, "box32");
            box33 = getStrFromXML(xml, "box33");
            allowBillFrameFreeText = getBoolFromXML(xml, "allowBillFrameFreeText");
            billGroupNPIxml = getStrFromXML(xml, "billgroupnpixml");
            turnOffSignIn = getBoolFromXML(xml, "turnOffSI");
            chkNoPromptSignOut = getBoolFromXML(xml, "noPromptSO");

            disableCreditTransferPrompt = getBoolFromXML(xml, "disableCreditTransferPrompt");
            allowDayOfServiceDifferent = getBoolFromXML(xml, "allowDayOfServiceDifferent");
            addApptTypeToRecordDropdown = getBoolFromXML(xml, "addApptTypeToRecordDropdown");
            zirmedGroupNPI = getStrFromXML(xml, "zirmedGNPI");
            uploadCLRX_FTC = getBoolFromXML(xml, "uploadFTC");

            chkCLSig = getBoolFromXML(xml, "clSig");
            chkCLSig_Prompt = getBoolFromXML(xml, "clSigPrompt");
            chkCLPrint2 = getBoolFromXML(xml, "clPrint2");
            chkUploadFTCdisplay = getBoolFromXML(xml, "uploadFTCdisp");

            recPage_ignore_searchText = getBoolFromXML(xml, "recIgnoreSearch");

            chkCLOrderStatusDoNotUpdate = getBoolFromXML(xml, "clorderDNU");      
        }

        /// <summary>
        /// Builds a company directly from values, for example from edited settings, without parsing
        /// a tagged string. Arguments are copied to fields as given, with no defaults or range
        /// checks. Fields without a matching parameter keep their declared initial values. The
        /// trailing parameters are optional so callers that do not pass them still compile.
        /// </summary>
        public Company(string _name, string _address, string _phone, string _password,
                        string _taxid, string _medgroup, string _mpassword, int _over_disc, int _stax,
                        string _regEmp, string _limitedEmp, string _masterEmp, int _user_logging, int _security_access,
                        bool _hcfa_form_zero, bool _resetPastDue, bool _useLockOut, DateTime? _lockOutDate,
                        int _days_edit_recs, string _title_info, string _bar_info, bool _promptInventory,
                        bool _saveLocal, bool _setMedRecDocToZero, bool _setNewRSlip, bool _deleteRslip, bool _ignoreLastExam,
                        bool _batchSecondayIns, int _logOutTime, bool _setSigToToday, bool _transferInvoice, bool _transferLinked,
                        bool _useNewDrugRX,int _labelMarginLeft, int _labelMarginTop, bool _hideFrameUPC, bool _noEmpidOnInvoice,
                        bool _multiLocation, bool _useIns5010, bool _useExternal, pastdue_multiloc _pastduemulti, EHI_venders _ehivender,
                        bool _payReqCat, bool _woffReqCat, string _currency, string _ansisiteid, string _ansireceiver, string _ansireceiverid,
                        bool _hideClaimsAddWarning, int _defaultRFP, bool _useCmsFontSize, string _staxXML, string _taxidXML, bool _printNJ, bool _addCorNoteOnPrintRx,bool _keepOldTemplates,
                        bool _alwaysDisplayRecall, bool _neverDisplayRecall, bool _allSignedInChk, bool _reqButtNewMedRec, bool _useZirMed, string _ZirMedUser, string _ZirMedPass,
                        bool _rec_scroll_f9, bool _promptEditCMS1500, bool _autoInvoiceToPayment, bool _useApex, string _apexUser, string _apexPass,bool _useNewArra, bool _promptPQRS,bool _emergenecyAccess, string _npi,string _placeOfService, bool _use0212,
                        bool enableTimeClock,bool enableUpdateLinked, bool _useicd10, bool _promptUploadMedRec, bool _hideMRComplete, bool _defaultMedRecComplete, bool _removeRoomAssignments,
                        bool ralnedorMsgDontAllowSendEmp, bool ralnedorMsgDontAllowSendComp, bool renWriteOff,string _locGroupNPI, bool _sSNonOnlinePatForm,
                        bool _turnOffMessaging, bool _promptAlerts, bool _insPaysCopay, bool _staxOnCMS, bool _expandMedHis,
                        bool _promptClosing, bool _turnOffAutLogOff, bool _promptNoDiags, string _box32, string _box33, bool _promptNoCPT, bool _allowBillFrameFreeText,
                        string _billgroupnpixml, bool _turnOffSignIn, bool _chkNoPromptSignOut, string _stax2XML,
                        bool _allowDayOfServiceDifferent, bool _addApptTypeToRecordDropdown, string _zirmedGroupNPI="",
                        bool _uploadCLRX_FTC=false, bool _chkCLSig=false, bool _chkCLSigPrompt=false, string _zirmedFTPPass = "",
                        bool _chkCLPrint2=false, bool _chkuploadFTCdisplay = false,
                        bool _recPage_ignore_searchText = false, bool _chkCLOrderStatusDoNotUpdate = false)
        {
            this.name = _name;
            this.phone = _phone;
            this.address = _address;
            this.password = _password;
            this.taxid = _taxid;
            this.medgroup = _medgroup;
            this.mpassword = _mpassword;
            this.over_disc = _over_disc;
            this.stax = _stax;
            this.regEmp = _regEmp;
            this.limitedEmp = _limitedEmp;
            this.mastEmp = _masterEmp;
            this.security_access = _security_access;
            this.hcfa_form_zero = _hcfa_form_zero;
            this.resetPastDue = _resetPastDue;
            this.useLockOut = _useLockOut;
            this.lockOutDate = _lockOutDate;
            this.days_edit_recs = _days_edit_recs;
            this.titleInfo = _title_info;
            this.barInfo = _bar_info;
            this.promptInventory = _promptInventory;
            this.saveLocal = _saveLocal;
            this.setMedRecDocToZero = _setMedRecDocToZero;
            this.setNewRSlip = _setNewRSlip;
            this.deleteRslip = _deleteRslip;
            this.ignoreLastExam = _ignoreLastExam;
            this.batchSecondayIns = _batchSecondayIns;
            this.logOutTime = _logOutTime;
            this.setSigToToday = _setSigToToday;
            this.transferInvoice = _transferInvoice;
            this.transferLinked = _transferLinked;
            this.useNewDrugRX = _useNewDrugRX;
            this.useIns5010 = _useIns5010;
            this.paymentsRequireCategory = _payReqCat;
            this.writeoffRequiresCategory = _woffReqCat;
            this.useExternalPicEditor = _useExternal;
            this.keepOldTemplates = _keepOldTemplates;
            this.currency = _currency;
            this.ansisiteid = _ansisiteid;
            this.ansireceiver = _ansireceiver; 
            this.ansireceiverid = _ansireceiverid;
            this.ehivender = _ehivender;
            this.labelMarginLeft = _labelMarginLeft;
            this.labelMarginTop = _labelMarginTop;
            this.hideFrameUPC = _hideFrameUPC;
            this.noEmpidOnInvoice = _noEmpidOnInvoice;
            this.multiLocation = _multiLocation;
            this.pastduetype = _pastduemulti;
            this.hideClaimsAddWarning = _hideClaimsAddWarning;
            this.defaultRFP = _defaultRFP;
            this.useCmsFontSize = _useCmsFontSize;
            this.staxXML = _staxXML;
            this.stax2XML = _stax2XML;
            this.taxidXML = _taxidXML;
            this.printNJ = _printNJ;
            this.addCorNoteOnPrintRx = _addCorNoteOnPrintRx;
            this.alwaysDisplayRecall = _alwaysDisplayRecall;
            this.neverDisplayRecall = _neverDisplayRecall;
            this.allSignedInChk = _allSignedInChk;
            this.reqButtNewMedRec = _reqButtNewMedRec;
            this.useZirMed = _useZirMed;
            this.zirmedUser = _ZirMedUser;
            this.zirmedPass = _ZirMedPass;
            this.zirmedFTPPass = _zirmedFTPPass;
            this.rec_scroll_f9 = _rec_scroll_f9;
            this.promptEditCMS1500 = _promptEditCMS1500;
            this.autoInvoiceToPayment = _autoInvoiceToPayment;
            this.useApexEdi = _useApex;
            this.apexUser = _apexUser;
            this.apexPass = _apexPass;
            this.newArra = _useNewArra;
            this.promptPQRS = _promptPQRS;
            this.emergencyAccess = _emergenecyAccess;
            this.npi = _npi;
            this.placeOfServiceXML = _placeOfService;
            this.use0212 = _use0212;
            this.enableTimeClock = enableTimeClock;
            this.enableUpdateLinked = enableUpdateLinked;
            this.useICD10 = _useicd10;
            this.promptUploadMedRec = _promptUploadMedRec;
            this.hideMedRecComplete=_hideMRComplete;
            this.defaultMedRecComplete=_defaultMedRecComplete;
            this.removeRoomAssignments = _removeRoomAssignments;
            this.ralnedorMsgAllowSendEmp = ralnedorMsgDontAllowSendEmp;
            this.ralnedorMsgAllowSendComp = ralnedorMsgDontAllowSendComp;
            this.renWriteOff = renWriteOff;
            this.groupNPIXML = _locGroupNPI;
            this.sSNonOnlinePatForm = _sSNonOnlinePatForm;
            this.turnOffMessaging = _turnOffMessaging; 
            this.promptAlerts = _promptAlerts;
            this.noSTaxOnCopay = _insPaysCopay;
            this.sTaxOnCMS = _staxOnCMS;
            this.expandMedHis = _expandMedHis;
            this.promptClosing = _promptClosing;
            this.turnOffOnAutoLogout = _turnOffAutLogOff;
            this.promptNoDiags = _promptNoDiags;
            this.box32 = _box32;
            this.box33 = _box33;
            this.promptNoCPT = _promptNoCPT;
            this.allowBillFrameFreeText = _allowBillFrameFreeText;
            this.billGroupNPIxml = _billgroupnpixml;
            this.turnOffSignIn = _turnOffSignIn;
            this.chkNoPromptSignOut = _chkNoPromptSignOut;
            this.allowDayOfServiceDifferent = _allowDayOfServiceDifferent;
            this.addApptTypeToRecordDropdown = _addApptTypeToRecordDropdown;
            this.zirmedGroupNPI = _zirmedGroupNPI;
            this.uploadCLRX_FTC = _uploadCLRX_FTC;

            this.chkCLSig = _chkCLSig;
            this.chkCLSig_Prompt = _chkCLSigPrompt;
            this.chkCLPrint2 = _chkCLPrint2;
            this.chkUploadFTCdisplay = _chkuploadFTCdisplay;

            this.recPage_ignore_searchText = _recPage_ignore_searchText;

            this.chkCLOrderStatusDoNotUpdate = _chkCLOrderStatusDoNotUpdate;
        }

        /// <summary>
        /// Joins the structured address parts as street on one line, then "city, state zip" on the
        /// next. Null parts simply drop out of the concatenation.
        /// </summary>
        public String getAddress()
        {
            return this.address1 + System.Environment.NewLine + this.city + ", " + this.state + " " + this.zipcode;
        }

        /// <summary>
        /// Sets all four address parts together. getXML writes them back under tags k to n.
        /// </summary>
        public void setAddress(String address, String city, String state, String zip)
        {
            this.address1 = address;
            this.city = city;
            this.state = state;
            this.zipcode = zip;
        }

        /// <summary>
        /// Two companies are equal when the core fields and the full getXML output match. Any
        /// non-Company argument, including null, is unequal.
        /// </summary>
        public override bool Equals(Object o)
        {
            if (!(o is Company))
            {
                return false;
            }
            else
            {
                Company obj = (Company)o;

                // just for when you are deploying user data set
                try
                {
                    // Normalizes this instance's tax strings from null to "", which changes this
                    // object as a side effect of comparing.
                    if (staxXML == null) staxXML = "";
                    if (stax2XML == null) stax2XML = "";

                    // String fields are compared with instance Equals, so a null field on this
                    // object throws. That exception is caught below and reported as unequal.
                    if (!name.Equals(obj.name) || !phone.Equals(obj.phone) || !address.Equals(obj.address) ||
                        !password.Equals(obj.password) ||
                        !taxid.Equals(obj.taxid) || !medgroup.Equals(obj.medgroup) ||
                        !mpassword.Equals(obj.mpassword) || over_disc != obj.over_disc ||
                        stax != obj.stax || !regEmp.Equals(obj.regEmp) ||
                        !limitedEmp.Equals(obj.limitedEmp) || !mastEmp.Equals(obj.mastEmp) ||
                        security_access != obj.security_access || hcfa_form_zero != obj.hcfa_form_zero ||
                        !getXML().Equals(obj.getXML()) || !npi.Equals(obj.npi))
                        return false;
                }
                catch (Exception)
                {
                    // Any exception during the comparison, such as a null string field, makes the
                    // objects compare as unequal rather than failing.
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Serializes every tagged setting into one string using makexml for each value and tag.
        /// Tags must match those read by the XML constructor. The core constructor fields are not
        /// included here and travel separately. Virtual, so a subclass can extend the stored set.
        /// </summary>
        public virtual string getXML()
        {
            StringBuilder sb = new StringBuilder(makexml(resetPastDue, "checkPay"));
            sb.Append(makexml(useLockOut, "b")).Append(makexml(lockOutDate, "c"));
            sb.Append(makexml(days_edit_recs, "d")).Append(makexml(titleInfo, "e")).Append(makexml(barInfo, "f"));
            sb.Append(makexml(promptInventory, "g")).Append(makexml(saveLocal, "h")).Append(makexml(setMedRecDocToZero, "i"));
            sb.Append(makexml(setNewRSlip, "j")).Append(makexml(address1, "k")).Append(makexml(city, "l"));
            sb.Append(makexml(state, "m")).Append(makexml(zipcode, "n")).Append(makexml(deleteRslip, "o"));
            sb.Append(makexml(ignoreLastExam, "p")).Append(makexml(batchSecondayIns, "q")).Append(makexml(logOutTime, "r")).Append(makexml(setSigToToday, "s"));
            sb.Append(makexml(hLinkEnabled, "hlink")).Append(makexml(ohipEnabled, "ohip")).Append(makexml(mhsalEnabled, "mhsal")).Append(makexml(vspEnabled, "vspEnabled"))
                .Append(makexml(transferInvoice, "transInv")).Append(makexml(transferLinked, "transLink")).Append(makexml(useNewDrugRX, "newDrugRX"));
            sb.Append(makexml(labelMarginLeft,"marginLeft")).Append(makexml(labelMarginTop,"marginTop")).Append(makexml(hideFrameUPC,"hideFUPC"));
            // ansiPayTo is itself XML-serialized and then wrapped under ANSIPayTo. The XML
            // constructor reverses this with Deserialize.
            sb.Append(makexml(useIns5010, "I5010")).Append(makexml(currency, "CUR")).Append(makexml(ansisiteid, "ANSIsite"))
                .Append(makexml(ansireceiver, "ANSIrcvr")).Append(makexml(ansireceiverid, "ANSIrcvid")).Append(makexml(ansiprefix, "ANSIprefix"))
                .Append(makexml(NORMETOAdmin.XmlSerializeToString(ansiPayTo), "ANSIPayTo")).Append(makexml(locSpecAnsi,"LocSpecANSI"));            
            sb.Append(makexml(MUfrom, "MUfrom")).Append(makexml(MUto, "MUto")).Append(makexml(noEmpidOnInvoice, "noEmpOnInv"))
                .Append(makexml(multiLocation, "multiLoc")).Append(makexml((int)pastduetype,"pdm"));            
            // Enum values are written as integers, which is why both enum declarations must keep
            // their member order.
            sb.Append(makexml(useExternalPicEditor, "ExternalEditor")).Append(makexml(keepOldTemplates, "TemplateVersions")).Append(makexml((int)ehivender, "EHI_Vender"));     
            sb.Append(makexml(paymentsRequireCategory, "paymentsRequireCategory"));
            sb.Append(makexml(writeoffRequiresCategory, "writeoffRequiresCategory"));
            sb.Append(makexml(hideClaimsAddWarning, "hideClaimWarn")).Append(makexml(defaultRFP, "defRFP")).Append(makexml(useCmsFontSize, "useCMS")).Append(makexml(staxXML, "stax")).Append(makexml(taxidXML,"taxid"));            
            sb.Append(makexml(printNJ, "printNJ")).Append(makexml(addCorNoteOnPrintRx, "addCorNoteOnPrintRx"));            
            sb.Append(makexml(alwaysDisplayRecall, "dispRec")).Append(makexml(neverDisplayRecall, "nevDispRec"));            
            sb.Append(makexml(allSignedInChk, "allSignIn"));            
            sb.Append(makexml(reqButtNewMedRec, "reqButtMedRec"));            
            sb.Append(makexml(useZirMed, "useZirMed")).Append(makexml(zirmedUser, "ZirMedUser")).Append(makexml(zirmedPass, "ZirMedPass")).Append(makexml(zirmedFTPPass, "ZirMedFTPPass"));
            sb.Append(makexml(rec_scroll_f9, "scrollf9"));
            sb.Append(makexml(promptEditCMS1500, "promptEdit"));           
            sb.Append(makexml(autoInvoiceToPayment, "autoGO2payment"));          
            sb.Append(makexml(useApexEdi, "apex")).Append(makexml(apexUser, "apexUser")).Append(makexml(apexPass,"apexPass"));          
            sb.Append(makexml(newArra, "newArra")).Append(makexml(promptPQRS, "PQRS")).Append(makexml(emergencyAccess, "emerg")).Append(makexml(placeOfServiceXML,"placeLoc"));            
            sb.Append(makexml(use0212, "0212"));            
            sb.Append(makexml(enableTimeClock, "enTC"));
            sb.Append(makexml(enableUpdateLinked, "enUL"));

            sb.Append(makexml(use0212, "0212")).Append(makexml(useICD10, "icd10")).Append(makexml(promptUploadMedRec,"uplodMR"));
            sb.Append(makexml(hideMedRecComplete, "hideMRComplete"));
            sb.Append(makexml(defaultMedRecComplete, "defaultMRComplete"));
            sb.Append(makexml(removeRoomAssignments, "removeRoom"));

            sb.Append(makexml(useTriz, "useTriz")).Append(makexml(trizUser, "trizUser")).Append(makexml(trizPassword, "trizPass")).Append(makexml(trizFTPPassword, "trizFTPPass")).Append(makexml(trizGroupNPI, "trizGNPI")).Append(makexml(useTrizGroupNPI, "useTrizGNPI"));

            // Written negated, so the stored tag means the opposite of the field. The XML
            // constructor negates again on load.
            sb.Append(makexml(!ralnedorMsgAllowSendEmp, "ralnedorMsgAllowSendEmp")).Append(makexml(!ralnedorMsgAllowSendComp, "ralnedorMsgAllowSendComp"));
            sb.Append(makexml(renWriteOff, "renWriteOff"));

            sb.Append(makexml(hl7FacilityTypeCode, "hl7FacilityType"));
            sb.Append(makexml(mailMsgRefreshRate, "mailMsgRefreshRate"));
            sb.Append(makexml(imMsgRefreshRate, "imMsgRefreshRate"));

            sb.Append(makexml(groupNPIXML, "grpNPI"));
            sb.Append(makexml(ansiLocPrefix,"ansilocprfx"));
            sb.Append(makexml(sSNonOnlinePatForm, "ssnOff"));
            sb.Append(makexml(turnOffMessaging, "ToMess"));
            sb.Append(makexml(promptAlerts, "promptAlerts"));
            sb.Append(makexml(countryCode, "countryCode"));
            sb.Append(makexml(noSTaxOnCopay, "noStaxOnCopay"));
            sb.Append(makexml(sTaxOnCMS, "sTaxOnCMS"));
            sb.Append(makexml(expandMedHis, "expandMedHis"));
            sb.Append(makexml(promptClosing, "promptClosing"));
            sb.Append(makexml(turnOffOnAutoLogout, "turnOffALO"));
            sb.Append(makexml(promptNoDiags, "promptNoDiags"));
            sb.Append(makexml(promptNoCPT, "promptNoCPT"));
            sb.Append(makexml(box32, "box32"));
            sb.Append(makexml(box33, "box33"));
            sb.Append(makexml(allowBillFrameFreeText, "allowBillFrameFreeText"));
            sb.Append(makexml(billGroupNPIxml, "billgroupnpixml"));
            sb.Append(makexml(turnOffSignIn, "turnOffSI"));
            sb.Append(makexml(chkNoPromptSignOut, "noPromptSO"));
            sb.Append(makexml(disableCreditTransferPrompt, "disableCreditTransferPrompt"));
            sb.Append(makexml(stax2XML, "stax2"));
            sb.Append(makexml(allowDayOfServiceDifferent, "allowDayOfServiceDifferent"));
            sb.Append(makexml(addApptTypeToRecordDropdown, "addApptTypeToRecordDropdown"));
            sb.Append(makexml(zirmedGroupNPI, "zirmedGNPI"));
            sb.Append(makexml(uploadCLRX_FTC, "uploadFTC"));
            sb.Append(makexml(chkCLSig, "clSig"));
            sb.Append(makexml(chkCLSig_Prompt, "clSigPrompt"));
            sb.Append(makexml(chkCLPrint2, "clPrint2"));
            sb.Append(makexml(chkUploadFTCdisplay, "uploadFTCdisp"));

            sb.Append(makexml(recPage_ignore_searchText, "recIgnoreSearch"));

            sb.Append(makexml(chkCLOrderStatusDoNotUpdate, "clorderDNU"));

            return sb.ToString();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Binds the combo box to the enum member names, so its items are plain strings in
        /// declaration order.
        /// </summary>
        public static void loadEHIVenders(ComboBox cb)
        {
            cb.DataSource = Enum.GetNames(typeof(normeto.libs.Company.EHI_venders));
        }

        /// <summary>
        /// Parses the selected item's text back into the enum. An item must be selected, since a
        /// null SelectedItem cannot be converted.
        /// </summary>
        public static Company.EHI_venders getSelectedEHIVender(ComboBox cb)
        {
            return (Company.EHI_venders)Enum.Parse(typeof(normeto.libs.Company.EHI_venders), cb.SelectedItem.ToString());
        }

        /// <summary>
        /// Converts the enum value to its name so it matches a string item loaded by
        /// loadEHIVenders.
        /// </summary>
        public static void setSelectedEHIVender(ComboBox cb, Company.EHI_venders value)
        {
            cb.SelectedItem = Enum.GetName(typeof(normeto.libs.Company.EHI_venders), value);
        }

        /// <summary>
        /// Selects by raw text, which has effect only when the text equals one of the enum names in
        /// the list.
        /// </summary>
        public static void setSelectedEHIVender(ComboBox cb, String value)
        {
            cb.SelectedItem = value;
        }

        /// <summary>
        /// Returns the place-of-service entry for the location, with no company-level fallback and
        /// no remapping of locid.
        /// </summary>
        public string getPlace(int locid)
        {
            return getLocVal(placeOfServiceXML, locid);
        }

        /// <summary>
        /// Returns a display name for the company country. An empty code is treated as "US".
        /// Otherwise the text is looked up in SelectableItem.country, and an unknown code gives an
        /// empty string.
        /// </summary>
        public string getCountryText()
        {
            string ccode;
            if (string.IsNullOrEmpty(countryCode)) ccode = "US";
            else ccode = normeto.opti.utilities.SelectableItem.getText(normeto.opti.utilities.SelectableItem.country, countryCode);
            if (ccode == null) ccode = String.Empty;
            return ccode;
        }

        /// <summary>
        /// Parses the location-specific ANSI pay-to string into parallel lists: location ids and
        /// five-field address arrays (street 1, street 2, city, state, zip). A record is the id and
        /// five fields, each followed by "|+|". Records are separated by "|^%^|" directly after the
        /// last field's "|+|". For example "2|+|a|+||+|c|+|d|+|e|+||^%^|4|+|..." gives id 2 with
        /// fields a, "", c, d, e, then goes on to id 4.
        /// </summary>
        public static void splitSpecLocANSIString(string ansi, out List<int> ids, out List<string[]> texts)
        {
            ids = new List<int>();
            texts = new List<string[]>();

            // Empty or null input returns the two empty lists, never null.
            if (String.IsNullOrEmpty(ansi)) return;

            int beg = 0, end = 0, nextid = -1;
            do
            {
                // Finds the end of the id text. A missing delimiter gives -1, and the Substring
                // below then throws.
                end = ansi.IndexOf("|+|", beg);
                // Parsing stops at the first record whose id text is not an integer, and any
                // records after it are ignored.
                if (int.TryParse(ansi.Substring(beg, end-beg),out nextid))
                {
                    ids.Add(nextid);
                    string[] addrs = new string[5];
                    for (int i=0; i < addrs.Length; i++)
                    {
                        // end points at the "|+|" after the previous value, so IndexOf finds that
                        // same delimiter and +3 skips past it. This is why an empty field such as
                        // "|+||+|" reads as "".
                        beg = ansi.IndexOf("|+|",end) + 3;
                        end = ansi.IndexOf("|+|", beg);
                        addrs[i] = ansi.Substring(beg, end - beg);
                        
                    }
                    texts.Add(addrs);
                    // Looks for the record separator anywhere after the last field. If none is
                    // found, beg stays -1 and the loop ends. Otherwise +8 skips the
                    // eight-character "|+||^%^|" to the next id.
                    beg = ansi.IndexOf("|+||^%^|", end);
                    if (beg != -1) beg += 8;
                }
                else beg = -1;
            } while (beg != -1);
        }

        /// <summary>
        /// Returns the pay-to address for a location: a new InsAddress built from that location's
        /// parsed fields when its id appears in locSpecAnsi, otherwise the company ansiPayTo.
        /// </summary>
        public InsAddress getLocSpecANSIInsAddress(int locid)
        {
            // The fallback is the ansiPayTo instance itself, not a copy, so changes made by the
            // caller affect the company's address.
            InsAddress retAdd = ansiPayTo;
            List<int> ids;
            List<string[]> addrs;
            splitSpecLocANSIString(locSpecAnsi, out ids, out addrs);
            if (ids.Contains(locid))
            {
                retAdd = new InsAddress();
                // With duplicate ids, IndexOf picks the first matching record. The five fields map
                // by position to street 1, street 2, city, state and zip.
                int idy = ids.IndexOf(locid);
                retAdd.Street1 = addrs[idy][0];
                retAdd.Street2 = addrs[idy][1];
                retAdd.City = addrs[idy][2];
                retAdd.State = addrs[idy][3];
                retAdd.Zip = addrs[idy][4];
            }
            return retAdd;
        }

        /// <summary>
        /// For location ids above 1 with a non-empty box32 entry, that entry is used. Otherwise the
        /// text is the company name and a newline, followed by the free-text address.
        /// </summary>
        public string getCMSBox32(int locid)
        {
            if (locid > 1)
            {
                string box32loc = getLocVal(box32, locid);
                if (!String.IsNullOrEmpty(box32loc)) return box32loc;
            }
            // A null name is skipped entirely, including its newline. A company with neither name
            // nor address yields an empty string.
            StringBuilder sb = new StringBuilder();
            if (name != null) sb.Append(name).Append(Environment.NewLine);
            if (!String.IsNullOrEmpty(address)) sb.Append(address);
            return sb.ToString();
        }

        /// <summary>
        /// Same rules as getCMSBox32 but reads the box33 entries, so the two boxes can differ per
        /// location while sharing the same company fallback text.
        /// </summary>
        public string getCMSBox33(int locid)
        {
            if (locid > 1)
            {
                string box33loc = getLocVal(box33, locid);
                if (!String.IsNullOrEmpty(box33loc)) return box33loc;
            }
            StringBuilder sb = new StringBuilder();
            if (name != null) sb.Append(name).Append(Environment.NewLine);
            if (!String.IsNullOrEmpty(address)) sb.Append(address);
            return sb.ToString();
        }

        /// <summary>
        /// Splits the single phone field into a list through NORMETOString.getPhoneNumberList.
        /// </summary>
        public List<string> getPhoneNumberList()
        {
            return NORMETOString.getPhoneNumberList(this.phone);
        }


    }
}
