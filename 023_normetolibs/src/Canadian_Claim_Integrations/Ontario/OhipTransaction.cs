/*
 * Turns invoices into OHIP claim transactions, checks them and renders them as claim text.
 * createOhipClaim reads the clinic's OHIP settings, the patient and the invoice lines, passes each
 * line through verifyTrans and builds a health service code table plus a subscriber person
 * segment. verifyFields then checks the finished claim and marks it Error or Pending, and
 * getTransString writes a header line followed by one item line per table row. updateStatus and
 * updateClaimTrans change a stored or existing claim afterwards. The transaction keeps its
 * OHIP-specific base segment in one field, read through both BaseSegment and BaseSegmentOHIP.
 */
using normeto.opti.uts;
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Xml.Serialization;
using static normeto.libs.AuditLog_RecordAction;
using normeto.opti.aims;
using System.Security.Permissions;
using System.Security.Principal;
using VelteRix;

namespace normeto.libs.Canadian_Claim_Integrations.Ontario
{
    public class OhipTransaction : hLinkTransaction
    {
        #region variables

        /// <summary>
        /// Backing store for both BaseSegment and BaseSegmentOHIP; the constructor fills it with a
        /// fresh OhipBaseSegment, so a new transaction never starts with it null.
        /// </summary>
        private OhipBaseSegment baseSegment;

        /// <summary>
        /// Cached comparer instance, created the first time CompareTransactionLocid is called and
        /// reused after that.
        /// </summary>
        [NonSerialized]
        private static IComparer<OhipTransaction> OhipTransactionLocidComparer;

        [NonSerialized]
        private static IComparer<OhipTransaction> TransactionProvULIComparer;

        [NonSerialized]
        private static IComparer<OhipTransaction> TransactionLocidAndProvUliComparer;

        /// <summary>
        /// Only an OhipBaseSegment replaces the local field; any other segment type still goes to
        /// the base class, but this getter keeps returning the previous OHIP segment.
        /// </summary>
        public override hLinkBaseSegment BaseSegment
        {
            get
            {
                return baseSegment;
            }
            set
            {
                if (value is OhipBaseSegment) baseSegment = (OhipBaseSegment)value;
                base.BaseSegment = value;
            }
        }
        //added because of a circular reference warning
        public OhipBaseSegment BaseSegmentOHIP
        {
            get
            {
                return baseSegment;
            }
            set
            {
                // Unlike the BaseSegment setter, this one does not pass the value on to
                // base.BaseSegment.
                baseSegment = value;
            }
        }
        //keep BaseSegmentOHIP out of XML serialization
        public bool ShouldSerializeBaseSegmentOHIP()
        {
            // Returning false for every instance means XmlSerializer never writes this property.
            return false;
        }


        #endregion

        #region Getters

        /// <summary>
        /// Each of these three factories returns one shared comparer per type, so the same object
        /// is handed out on every call after the first.
        /// </summary>
        public static IComparer<OhipTransaction> CompareTransactionLocid()
        {
            if (OhipTransactionLocidComparer == null) OhipTransactionLocidComparer = new CompareLocid();
            return OhipTransactionLocidComparer;
        }

        public static IComparer<OhipTransaction> CompareOhipTransactionProvULI()
        {
            if (TransactionProvULIComparer == null) TransactionProvULIComparer = new CompareProvULI();
            return TransactionProvULIComparer;
        }

        public static IComparer<OhipTransaction> CompareOhipTransactionLocidAndProvUli()
        {
            if (TransactionLocidAndProvUliComparer == null) TransactionLocidAndProvUliComparer = new CompareTransactionLocidAndProvUli();
            return TransactionLocidAndProvUliComparer;
        }

        public class CompareLocid : IComparer<OhipTransaction>
        {
            public int Compare(OhipTransaction a, OhipTransaction b)
            {
                return OhipTransaction.CompareLocid.CompareStatic(a, b);
            }

            /// <summary>
            /// Orders purely by the Locid of each base segment; a null BaseSegment on either side
            /// throws.
            /// </summary>
            public static int CompareStatic(OhipTransaction a, OhipTransaction b)
            {
                int lc = a.BaseSegment.Locid.CompareTo(b.BaseSegment.Locid);
                return lc;
            }
        }

        public class CompareProvULI : IComparer<OhipTransaction>
        {
            public int Compare(OhipTransaction a, OhipTransaction b)
            {
                return CompareStatic(a, b);
            }

            /// <summary>
            /// Missing ULIs sort first: null or empty on both sides is equal, empty against
            /// non-empty is -1; otherwise the comparison ignores case, so "a12345" and "A12345" are
            /// equal.
            /// </summary>
            public static int CompareStatic(OhipTransaction a, OhipTransaction b)
            {
                if (string.IsNullOrEmpty(a.BaseSegment.ProviderULI))
                {
                    if (string.IsNullOrEmpty(b.BaseSegment.ProviderULI))
                        return 0;

                    return -1;
                }

                if (string.IsNullOrEmpty(b.BaseSegment.ProviderULI))
                    return 1;

                int lc = string.Compare(a.BaseSegment.ProviderULI, b.BaseSegment.ProviderULI, StringComparison.InvariantCultureIgnoreCase);
                return lc;
            }
        }

        public class CompareTransactionLocidAndProvUli : IComparer<OhipTransaction>
        {
            public int Compare(OhipTransaction a, OhipTransaction b)
            {
                return CompareStatic(a, b);
            }

            /// <summary>
            /// Sorts by location first and uses the provider ULI only to break ties, e.g. two
            /// claims at the same Locid are ordered by ULI, while different Locids never look at
            /// the ULI.
            /// </summary>
            public static int CompareStatic(OhipTransaction a, OhipTransaction b)
            {
                int lc = CompareLocid.CompareStatic(a, b);

                if (lc != 0) return lc;

                return CompareProvULI.CompareStatic(a, b);
            }
        }

        #endregion

        #region updateStatus
        /// <summary>
        /// Loads the stored OHIP claim by its id, sets the new status and saves it back under the
        /// claim's own location id; an unknown id only shows a message.
        /// </summary>
        public static void updateStatus(string transID, TransStatus status)
        {
            OhipTransaction trans = (OhipTransaction)NORMETOAdmin.Admin.getCanadaTrans(NORMETOAdmin.CadType.Ohip, transID);
            if (trans == null)
            {
                MessageBox.Show("Claim #" + transID + " does not exist in the database.");
                return;
            }
            trans.Status = status;
            NORMETOAdmin.Admin.saveCanadaTrans(NORMETOAdmin.CadType.Ohip, trans, trans.baseSegment.Locid);
        }

        /// <summary>
        /// The invoice's XML carries the linked OHIP claim id under the "ohip" key; when it is
        /// missing or empty the user is told and nothing is saved.
        /// </summary>
        public static void updateStatus(int invoiceid, TransStatus status)
        {
            AddWrapper ret = null;
            Invoice inv = NORMETOAdmin.Admin.getInvoice(invoiceid, out ret);
            string ohip = CNIcomponent.getStrFromXML(inv.xml, "ohip");
            if (string.IsNullOrEmpty(ohip))
                MessageBox.Show("Cannot Find Claim for Invoice: " + invoiceid.ToString());
            else
                updateStatus(ohip, status);
        }

        #endregion

        #region Serializers

        public OhipTransaction()
        {

            // Lists are created here so callers such as createOhipClaim can add person segments
            // and getTransString can read PersonSegments[0] without a null check.
            this.PersonSegments = new List<hLinkPersonSegment>();
            this.SupportingTextCrossReferenceNumbers = new List<string>();
            this.CreateDate = DateTime.Now;
            this.baseSegment = new OhipBaseSegment();
            this.Status = TransStatus.Pending;
            //assign string type variables a value, because null strings will not serialize
            Type t = typeof(OhipTransaction);
            // Only properties of the transaction itself whose type is string are filled;
            // BaseSegment is not a string property, so the strings inside the base segment are
            // left as they are.
            System.Reflection.PropertyInfo[] properties = t.GetProperties();
            foreach(System.Reflection.PropertyInfo prop in properties)
            {
                if(prop.PropertyType == Type.GetType("System.String") && prop.GetValue(this, null) == null)
                {
                    prop.SetValue(this, "", null);
                }
            }
        }

        public override string ToString()
        {
            StringBuilder returnValue = new StringBuilder();
            // actionCodes and actionTypes are parallel arrays: the index of the matching code
            // selects the display text, and with no match the result is an empty string.
            for (int i = 0; i < actionCodes.Length; i++)
            {
                if (actionCodes[i] == ActionCode)
                {
                    returnValue.Append(actionTypes[i]);
                    break;
                }
            }

            return returnValue.ToString();
        }

        public OhipTransaction Clone()
        {
            // The copy is made by a serialize/deserialize round trip, so only what the serializer
            // writes carries over to the new object.
            string serial = NORMETOAdmin.Serialize<OhipTransaction>(this);
            OhipTransaction transaction = NORMETOAdmin.Deserialize<OhipTransaction>(serial, true);
            return transaction;
        }
        #endregion

        #region Gateway Methods

        /// <summary>
        /// Renders a flag as the single-character "Y"/"N" form.
        /// </summary>
        private string getBool(bool value)
        {
            return value ? "Y" : "N";
        }

        public string getTransString(int segmentSeq, OHIP ohip)
        {
            // SegmentSeq and TransType are overwritten with fixed values on every call, whatever
            // segmentSeq is passed in.
            SegmentSeq = 1;
            TransType = "CIP1";
            string actChar = "";
            // Maps the action in the opposite direction to ToString, from the display text in
            // actionTypes to its code in actionCodes.
            for (int i = 0; i < actionTypes.Length; i++)
            {
                if (actionTypes[i] == ActionCode) actChar = actionCodes[i];
            }
            StringBuilder ret = new StringBuilder();
            // The first person segment is the subscriber added by createOhipClaim; its birth date
            // goes into the header, and an empty list throws here.
            var p = PersonSegments[0];
            int hlSum = baseSegment.HealthServiceCodes.Rows.Count;
            int num = 0;
            // Header line first, then items, each line ended with CRLF.
            ret.Append(ohip.Claim1Header(SubmitterPrefix, "H", BaseSegment.RecipientULI, BaseSegmentOHIP.VersionCode, p.Birthdate,
                                       this.BaseSegment.ChartNumber, BaseSegment.PayToCode, BaseSegment.PayToULI, BaseSegment.ReferralULI, BaseSegmentOHIP.MasterNum, this.BaseSegment.OrigEncounterDate, "",
                                       this.BaseSegment.PaperSupportIndicator.ToString(), this.BaseSegment.LocationCode)).Append("\r\n");

            for (int j = 0; j < hlSum; j++)
            {
                // Row columns follow the table built in createOhipClaim: 0 is the service code, 1
                // the diagnosis code, 3 the charge amount; column 2 (fee modifiers) is not
                // written.
                DataRow hl = BaseSegmentOHIP.HealthServiceCodes.Rows[j];
                // The charge amount is turned back into digits only, e.g. "$45.50" becomes "4550";
                // num is passed by reference so ClaimItems can update it across rows.
                ret.Append(ohip.ClaimItems("HE", "T", hl[0].ToString(), " ", SetAmountToNum(hl[3].ToString()), "01", this.BaseSegment.ServiceStartDate, hl[1].ToString(),
                    "", "", true, ref num)).Append("\r\n");

            }
            return ret.ToString();
        }

        /// <summary>
        /// strips the decimal point and the currency symbols from an amount
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string SetAmountToNum(string data)
        {
            // Only the symbols are removed, no padding is added: "45.5" becomes "455" and "$45.50"
            // becomes "4550".
            data = data.Replace(".", "");
            data = data.Replace("$", "");
            data = data.Replace(BasicUtilities.currency_symbol, "");
            return data.Trim();
        }

        //Luhn formula
        static string calcCheckDigit(string numberToCheck)
        {
            try
            {
                // Digits are read right to left, and mod alternates 0,1,0,... so the rightmost
                // digit uses row 0 of TableA, the next row 1, and so on.
                int[] intArray = new int[numberToCheck.Length];
                int sum = 0;
                int mod = 0;
                //starting at the end of the string move towards the front
                for (int i = numberToCheck.Length - 1; i >= 0; i--)
                {
                    int y = int.Parse(new string(numberToCheck[i], 1));
                    sum += intArray[numberToCheck.Length - 1 - i] = hLinkBatch.TableA[mod][y];
                    //flip mod between 1 and 0
                    mod = 1 - mod;

                }
                // The sum's last digit selects the check digit from TableB.
                int totalIndex = sum % 10;
                string total = hLinkBatch.TableB[totalIndex].ToString();
                return total;
            }
            catch (Exception)
            {
                // Any non-digit character makes int.Parse throw; the empty string returned then
                // never equals a check digit, so isCheckDigitValid reports false.
                MessageBox.Show("Health Card Number is not formatted correctly");
                return "";
            }
        }

        public static bool isCheckDigitValid(string value)
        {
            // Dashes and spaces are removed first, so "1234-567-890" and "1234567890" are checked
            // the same way.
            value = value.Replace("-", "");
            value = value.Replace(" ", "");
            if (value.Length < 10) return false;
            // The tenth character is the check digit; everything else, including any characters
            // after it, is what the digit is calculated from, e.g. "1234567890" checks "0" against
            // "123456789".
            string checkDigit = value.Substring(9, 1);
            string numberToCheck = value.Remove(9, 1);
            if (checkDigit != calcCheckDigit(numberToCheck))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public static bool verifyProviderULI(string value)
        {
            // Rejects null or empty input; otherwise a value is refused only when it is both not
            // six characters long after trimming and contains no digit anywhere.
            if (string.IsNullOrEmpty(value) || (value.Trim().Length != 6 && !Regex.IsMatch(value, "[0-9]")))
                return false;
            return true;
        }

        private DateTime? readDate(string val)
        {
            // An empty string gives null; any other text must be exactly yyyyMMdd or ParseExact
            // throws FormatException, and a null argument also throws.
            if (val != "")
            {
                DateTime temp = DateTime.ParseExact(val, "yyyyMMdd", CultureInfo.InvariantCulture);
                String test = temp.ToString("yyyy-MM-dd");

                return temp;
            }
            return null;

        }

        //This function was created to atleast atempt claims that were created before JL0 Error numbers were allowed to pass to claims
        public static OhipTransaction createOhipClaim(NORMETOAdmin admin, Patient pat, Invoice selectedItem, bool autoClaim)
        {
            AddWrapper acct = null;
            // The patient is looked up from the invoice's account only when the caller did not
            // pass one.
            if (pat == null) pat = admin.getPatient(selectedItem.acctid, out acct);
            // The next free OHIP claim number; it becomes this claim's TransID below.
            int inc = admin.getCanadaTransNumber(NORMETOAdmin.CadType.Ohip);

            // Saved OHIP settings act as the template for the new claim; without them no claim can
            // be built.
            OhipBaseSegment baseSegment = (OhipBaseSegment)admin.getCanadaSettings(NORMETOAdmin.CadType.Ohip);
            if (baseSegment == null)
            {
                MessageBox.Show("Missing settings requirements within Admin->E-Claims->Manage Canadian Claims");
                return null;
            }
            //get the default mxml for this appointment's location
            baseSegment.get_Mxml(selectedItem.locid);
            baseSegment.Locid = selectedItem.locid;

            // Health number and version code come from the patient's first policy; dashes are
            // stripped from the number so it can be check-digit validated later.
            string healthNum = pat.getMemberID(0).Replace("-", "");   //patient policy member info
            string versionCode = pat.getPolGroupNum(0);

            Employee emp = admin.getEmployee(selectedItem.empid);
            string skillCode = "";
            // An optician gets "OPTC" and a doctor "56"; an employee that is neither, or is
            // missing, leaves the skill code empty as a fallback used only if the settings have
            // none.
            if (emp != null)
            {
                if (emp.optician) skillCode = "OPTC";
                else if (emp.doctor) skillCode = "56";
            }

            OhipTransaction ohip = null;

            List<int> entries = new List<int>();
            bool billingIncremented = false;
            // Column order matters: getTransString reads service code, diagnosis and charge amount
            // by position 0, 1 and 3.
            DataTable dt = new DataTable();
            dt.TableName = "HealthServiceCodes";
            dt.Columns.Add("Service_Code", typeof(string)).ColumnName = "Service Code";
            dt.Columns.Add("Diag_Code", typeof(string)).ColumnName = "Diagnosis Code";
            dt.Columns.Add("Fee_Mods", typeof(string)).ColumnName = "Fee Mods";
            dt.Columns.Add("Charge_Amt", typeof(string)).ColumnName = "Charge Amount";
            bool erMsgFound = false;
            string erMsgs = "";
            long insAmt = 0;
            int cadInsid = admin.getCADInsid(NORMETOAdmin.CadType.Ohip);
            // Lines are only collected for an invoice that is not voided and not already sent to
            // OHIP.
            if (!selectedItem.isVoided())
            {
                if (!selectedItem.SentToCAD(NORMETOAdmin.CadType.Ohip))
                {
                    for (int i = 0; i < selectedItem.trans.Count; i++)
                    {
                        string[] cols = new string[4];
                        Trans t = selectedItem.trans[i];

                        string[] diags = t.getDiagCodes(selectedItem);

                        // verifyTrans returns false both for lines that are simply skipped and for
                        // lines with errors; errors accumulate across all lines and are shown
                        // together below.
                        if (!verifyTrans(t, diags, cadInsid, ref erMsgFound, ref erMsgs)) 
                            continue;
                            

                        // An "AMD" line adds no row but sets billingIncremented, which later
                        // forces facility number "0000".
                        if (t.bc.Equals("AMD"))
                        {
                            billingIncremented = true;
                            continue;
                        }

                        cols[0] = t.Code;
                        cols[1] = diags[0];
                        cols[2] = t.getValue("j");
                        // ins_bal is held in cents with at least two digits, e.g. 4550 becomes
                        // "45.50" and then gets the currency symbol in front.
                        cols[3] = t.ins_bal.ToString().Insert(t.ins_bal.ToString().Length - 2, ".").Insert(0, BasicUtilities.currency_symbol);
                        dt.Rows.Add(cols);
                        insAmt += t.ins_bal;
                    }
                }
            }

            // Any line error cancels the whole claim, even when other lines were valid.
            if (erMsgFound)
            {
                MessageBox.Show(erMsgs);
                return null;
            }

            if (!selectedItem.SentToCAD(NORMETOAdmin.CadType.Ohip) && dt.Rows.Count > 0)
            {
                ohip = new OhipTransaction();
                ohip.Acctid = selectedItem.acctid;
                ohip.ActionCode = "Add";
                ohip.CreateDate = DateTime.Now;
                ohip.Id = 0;
                ohip.Status = TransStatus.Pending;
                // Post-increment: the claim takes the current number fetched above.
                ohip.TransID = inc++;
                //assign chart num, service start date, claimed amount
                ohip.BaseSegment.ChartNumber = selectedItem.invoice.ToString();
                hLinkPersonSegment subscriber = new hLinkPersonSegment();
                subscriber.Address1 = pat.patient_address1;
                subscriber.Address2 = pat.patient_address2;
                if (pat.birthday != null)
                    subscriber.Birthdate = pat.birthday.Value;
                subscriber.City = pat.patient_city;
                subscriber.FirstName = pat.patient_first_name;
                subscriber.Gender = pat.patient_sex.ToString();
                subscriber.MiddleName = pat.patient_middle_name;
                subscriber.PostalCode = pat.patient_zip;
                subscriber.ProvinceCode = pat.patient_state;
                subscriber.Surname = pat.patient_last_name;
                ohip.PersonSegments.Add(subscriber);
                if (baseSegment != null)
                {
                    // The "HE" default is written into the loaded settings object itself and then
                    // copied to the claim.
                    if (string.IsNullOrEmpty(baseSegment.SubmitterPrefix)) baseSegment.SubmitterPrefix = "HE";
                    ohip.BaseSegment.FacilityNum = baseSegment.FacilityNum;
                    ohip.BaseSegment.FuncCenter = baseSegment.FuncCenter;
                    ohip.BaseSegment.LocationCode = baseSegment.LocationCode.ToUpper();
                    ohip.BaseSegment.SkillCode = baseSegment.SkillCode;
                    if (ohip.BaseSegment.SkillCode == "" || ohip.BaseSegment.SkillCode == null)
                        ohip.BaseSegment.SkillCode = skillCode;

                    ohip.SubmitterPrefix = baseSegment.SubmitterPrefix;
                    ohip.SourceCode = baseSegment.SourceCode;
                    ohip.BaseSegment.Locid = selectedItem.locid;
                    ohip.BaseSegmentOHIP.MasterNum = baseSegment.BusinessArrangement;
                    if (ohip.BaseSegmentOHIP.MasterNum == null) ohip.BaseSegmentOHIP.MasterNum = "";
                    // Payee is fixed to the single character "P", matching the one-character limit
                    // in verifyFields.
                    ohip.BaseSegment.PayToULI = "P";
                    ohip.BaseSegment.PayToCode = baseSegment.PayToCode;
                }
                else ohip.BaseSegment.SkillCode = skillCode;

                // Employee-level values for source code, facility number and provider number
                // override the settings copied above when the employee has a non-empty mapped
                // value.
                if (emp != null && !string.IsNullOrEmpty(admin.getCadEmpValue(emp.CAD_DistrictCode, NORMETOAdmin.CadType.Ohip)))
                    ohip.SourceCode = admin.getCadEmpValue(emp.CAD_DistrictCode, NORMETOAdmin.CadType.Ohip);

                if (emp != null && !string.IsNullOrEmpty(admin.getCadEmpValue(emp.CAD_FacilityNum, NORMETOAdmin.CadType.Ohip)))
                    ohip.BaseSegment.FacilityNum = admin.getCadEmpValue(emp.CAD_FacilityNum, NORMETOAdmin.CadType.Ohip);

                if (emp != null && !string.IsNullOrEmpty(admin.getCadEmpValue(emp.CAD_ProviderNum, NORMETOAdmin.CadType.Ohip)))
                    ohip.BaseSegment.ProviderULI = admin.getCadEmpValue(emp.CAD_ProviderNum, NORMETOAdmin.CadType.Ohip);

                // Set after the employee overrides so it always wins when an AMD line was present.
                if (billingIncremented) ohip.BaseSegment.FacilityNum = "0000";
                ohip.BaseSegment.ServiceStartDate = selectedItem.date.Value;
                ohip.BaseSegment.RecipientULI = healthNum;
                ohip.BaseSegmentOHIP.VersionCode = versionCode.ToUpper();
                ohip.BaseSegment.Calls = 1;
                ohip.BaseSegment.EncounterNum = 1;
                // Assigning the table also serializes it into DtXML through the HealthServiceCodes
                // setter, so the rows are kept with the claim.
                ohip.BaseSegmentOHIP.HealthServiceCodes = dt;
                // Total of the insured balances of all rows added, in cents, formatted for
                // display.
                ohip.BaseSegment.ClaimedAmount = NORMETOAdmin.displayMoney(insAmt, false);
            }

            // A null claim with no errors means the invoice was already sent, voided or had no
            // usable lines.
            if (ohip == null && !erMsgFound)
            {
                MessageBox.Show("Either claims has already been submitted, or no able transactions to claim.");
            }
            else return ohip;

            return null;
        }

        public static bool verifyTrans(Trans trans, string[] diags, int cadInsid, ref bool erMsgFound, ref string erMsgs)
        {
            // Lines billed to another insurer, voided lines and returns are skipped silently
            // without recording an error.
            if (trans.insid != cadInsid) return false;
            if (trans.isVoid())
            {
                return false;
            }
            if (trans.isReturn())
            {
                return false;
            }
            // The remaining checks all run, so one line can add several messages; erMsgFound is
            // shared with the caller and may already be true from earlier lines.
            if (trans.ins_bal == 0)
            {
                erMsgs = erMsgs + trans.Code + ": Insurance Balance cannot be Zero \n";
                erMsgFound = true;
            }
            if (trans.Code.Length != 5)
            {
                erMsgs = erMsgs + trans.Code + ": Procedure Code does not meet the necessary format requirements \n";
                erMsgFound = true;
            }
            else
            {
                // Splits the five-character code into positions 1 and 5 and positions 2 to 4,
                // checks each part against a pattern and adds the format message when the test
                // fails.
                string numeric = trans.Code.Substring(0, 1) + trans.Code.Substring(4, 1);
                string alpha = trans.Code.Substring(1, 1) + trans.Code.Substring(2, 1) + trans.Code.Substring(3, 1);
                if (!(!Regex.IsMatch(numeric, "[0-9]") && !Regex.IsMatch(alpha, "[a-zA-Z]")) || trans.Code.Length != 5)
                {
                    erMsgs = erMsgs + trans.Code + ": Procedure Code does not meet the necessary format requirements \n";
                    erMsgFound = true;
                }
            }
            if (diags.Length == 0)
            {
                erMsgs = erMsgs + trans.Code + ": Diagnosis Code with a Pointer is needed \n";
                erMsgFound = true;
            }

            // With erMsgFound already true from an earlier line, every later line also returns
            // false here, even one that passes its own checks.
            if (!erMsgFound) return true;

            return false;
        }

        public bool verifyFields(bool saveToErrField)
        {
            OhipTransaction ohip = this;
            string errors = "";

            if (ohip.baseSegment.VersionCode != null)
            {
                if (ohip.baseSegment.VersionCode.Length > 2) errors += "Version Code exceeds allowed 2 character limit\n";
            }
            // An empty PersonSegments list throws here.
            hLinkPersonSegment sub = ohip.PersonSegments[0];//will ALWAYS be subscriber
            DateTime? dob = sub.Birthdate;
            // Today's date is taken to mean the birth date was never set.
            if (sub.Birthdate == DateTime.Today) errors += "Missing Patient Date of Birth\n";
            // An empty health number or one whose tenth character fails the check digit
            // calculation is rejected.
            if (ohip.baseSegment.RecipientULI == "" || !isCheckDigitValid(ohip.baseSegment.RecipientULI)) errors += "Invalid Patients Health Number\n";
            if (ohip.baseSegment.RecipientULI.Length > 10) errors += "Patients Health Number exceeds allowed 10 character limit\n";
            if (ohip.baseSegment.ProviderULI == "" || !verifyProviderULI(ohip.baseSegment.ProviderULI)) errors += "Invalid Provider ULI\n";
            if (!string.IsNullOrEmpty(ohip.baseSegment.ProviderULI) && ohip.baseSegment.ProviderULI.Length > 6) errors += "Provider ULI exceeds allowed 6 character limit\n";
            if (ohip.baseSegment.ReferralULI != "" && !verifyProviderULI(ohip.baseSegment.ReferralULI)) errors += "Invalid Referral ULI\n";
            if (ohip.baseSegment.ReferralULI.Length > 6) errors += "Referral ULI exceeds allowed 6 character limit\n";
            if (ohip.baseSegment.PayToULI == "") errors += "Missing Payee\n";
            if (ohip.baseSegment.PayToULI.Length > 1) errors += "Payee exceeds allowed 1 character limit\n";

            if (ohip.baseSegment.SkillCode == "") errors += "Missing Speciality Code.\n";
            if (ohip.baseSegment.SkillCode.Length != 2) errors += "Speciality Code must be 2 characters\n";
            if (ohip.baseSegment.PayToCode == "") errors += "Missing Payment Program\n";
            if (ohip.baseSegment.PayToCode.Length > 3) errors += "PayMent Program exceeds allowed 3 character limit\n";
            if (ohip.baseSegment.FacilityNum == "") errors += "Missing Facility Number.\n";
            // Calls must be positive, and the encounter number must lie between 1 and Calls, e.g.
            // Calls 1 with EncounterNum 1 passes, EncounterNum 2 fails.
            if (!(ohip.baseSegment.Calls > 0)) errors += "Calls should be 1 or more.\n";
            try
            {
                if (ohip.baseSegment.EncounterNum == 0 || ohip.baseSegment.EncounterNum > ohip.baseSegment.Calls)
                    errors += "Encounter number should be greater than 0 and less than number of Calls.\n";
            }
            catch (Exception)
            {

            }


            // With saveToErrField the messages go onto the claim instead of a dialog, so batch
            // callers can keep the claim marked as Error.
            if (errors.Trim() != "")
            {
                if (!saveToErrField) MessageBox.Show(errors);
                else
                {
                    ohip.Status = TransStatus.Error;
                    ohip.BaseSegment.InterceptReason = errors;
                }
                return false;
            }
            else
            {
                // A claim that passes is always reset to Pending, even if it was in Error before.
                ohip.Status = TransStatus.Pending;
                return true;
            }
        }

        public bool updateClaimTrans(NORMETOAdmin admin, Invoice inv, Invoice inv2)
        {
            // Lines from both invoices are combined into one claim; diagnosis codes for all of
            // them, including those from inv2, are looked up against inv.
            List<Trans> trans = new List<Trans>();  //concatenate the two lists
            trans.AddRange(inv.trans);
            trans.AddRange(inv2.trans);
            DataTable dt = new DataTable();
            dt.TableName = "HealthServiceCodes";
            dt.Columns.Add("Service_Code", typeof(string)).ColumnName = "Service Code";
            dt.Columns.Add("Diag_Code", typeof(string)).ColumnName = "Diagnosis Code";
            dt.Columns.Add("Fee_Mods", typeof(string)).ColumnName = "Fee Mods";
            dt.Columns.Add("Charge_Amt", typeof(string)).ColumnName = "Charge Amount";
            bool erMsgFound = false;
            string erMsgs = "";
            long insAmt = 0;
            int cadInsid = admin.getCADInsid(NORMETOAdmin.CadType.Ohip);
            for (int i = 0; i < trans.Count; i++)
            {
                string[] cols = new string[4];
                Trans t = trans[i];
                string[] diags = t.getDiagCodes(inv);
                // This path has no AMD handling and no void or already-sent invoice check; only
                // verifyTrans decides which lines go in.
                if (!verifyTrans(t, diags, cadInsid, ref erMsgFound, ref erMsgs)) 
                    continue;
                cols[0] = t.Code;
                cols[1] = diags[0];
                cols[2] = t.getValue("j");
                cols[3] = t.ins_bal.ToString().Insert(t.ins_bal.ToString().Length - 2, ".").Insert(0, BasicUtilities.currency_symbol);
                dt.Rows.Add(cols);
                insAmt += t.ins_bal;
            }

            // On any error the existing table and claimed amount are left untouched and false is
            // returned.
            if (erMsgFound)
            {
                MessageBox.Show(erMsgs);
                return false;
            }

            // Both the total and the table are replaced together, and the table setter refreshes
            // DtXML as well.
            baseSegment.ClaimedAmount = NORMETOAdmin.displayMoney(insAmt, false);
            baseSegment.HealthServiceCodes = dt;
            return true;
        }

        #endregion
    }
}
